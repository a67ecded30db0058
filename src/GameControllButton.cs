using UnityEngine;

/// <summary>
/// Switches the steering: false steers by finger, true by the joystick. PlayerControll reads state
/// every frame.
/// </summary>
public class GameControllButton : MonoBehaviour {

	public bool state = false;

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );

			if ( collider2D == Physics2D.OverlapPoint( pos ))
			{
				GameController.PlaySound (gameObject);
				state = !state;
			}
		}
	}
}
