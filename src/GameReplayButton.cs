/*
 * On a left click over this object's 2D collider, plays a sound, waits 0.3 seconds, resets the
 * game controller and reloads GameScene.
 */
using UnityEngine; 
using System.Collections;

public class GameReplayButton : MonoBehaviour {

	public Camera camera;
	
	void Start () {		
	}

	void Update () {
		CloseButtonHandler ();
	}

	void CloseButtonHandler () {
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 wp = camera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 mousePos = new Vector2(wp.x, wp.y);
			if (collider2D == Physics2D.OverlapPoint(mousePos))
			{
				StartCoroutine(Click());
			}
		}
	}

	public IEnumerator Click () {
		GameController.PlaySound (this.gameObject);


		// WaitForSeconds counts scaled time, so the wait would never end if the game were paused.
		Time.timeScale = 1;
		yield return new WaitForSeconds (.3f);
		onReplay ();
	}

	void onReplay () {
		GameController.Instance ().reset ();

		Application.LoadLevel ("GameScene");

	}

}
