using UnityEngine;

/// <summary>
/// Holds no fields or behaviour; the explicit constructor does nothing.
/// </summary>
public class TutorialPlayerControll : MonoBehaviour
{
public TutorialPlayerControll() {
}
}
