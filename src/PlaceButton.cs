using UnityEngine;
using System.Collections;

/// <summary>
/// The tap code shared by the three place buttons: a tap opens the place dialog for this button's
/// place. The subclasses say which place, whether it is owned and its saved key.
/// </summary>
public abstract class PlaceButton : MonoBehaviour {

	public DialogLevelScript dialogLevel;

	// Update is called once per frame
	protected void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );

			if ( collider2D == Physics2D.OverlapPoint( pos ))
			{
				StartCoroutine(Click());
			}
		}
	}

	IEnumerator Click()
	{
		GameController.PlaySound (gameObject);

		yield return new WaitForSeconds(0.3f);

		dialogLevel.ShowDialog (Place (), IsBought (), Key ());
	}

	protected abstract int Place();

	protected abstract bool IsBought();

	/// <summary>
	/// The PlayerPrefsX key the dialog saves when the place is bought.
	/// </summary>
	protected abstract string Key();
}
