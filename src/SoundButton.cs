using UnityEngine;

/// <summary>
/// Turns every sound of the game on or off; GameController saves the choice.
/// </summary>
public class SoundButton : MonoBehaviour {

	public TextMesh label;

	// Use this for initialization
	void Start () {
		ShowState ();
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );

			if ( collider2D == Physics2D.OverlapPoint( pos ))
			{
				GameController.Instance().SetSound(!GameController.Instance().GetSound());
				// After the change, so turning sound on is heard and turning it off is not.
				GameController.PlaySound (gameObject);
				ShowState ();
			}
		}
	}

	void ShowState()
	{
		label.text = GameController.Instance ().GetSound () ? "Sound: on" : "Sound: off";
	}
}
