/*
 * Moves a ball along a 9-unit vertical bar according to the main camera's z position relative to a
 * start height.
 */
using UnityEngine; 

public class TrackBarController : MonoBehaviour
{
	
	public GameObject ball;
	public GameObject track;
	
	private float startHeight;
	private float scaleHeight;
	
	private static readonly float MAX_BAR_HEIGHT = 9f;	
	
	private float height;

	private SpriteRenderer trackSpriteRenderer;
						
	void Start()
	{
		trackSpriteRenderer = track.GetComponent<SpriteRenderer> ();

		height = 0;
		if (Application.loadedLevelName != "TutorialScene") {
			startHeight = GameBussinesManager.Instance ().GetCurrentHeight();
			scaleHeight = startHeight / MAX_BAR_HEIGHT;
		} else {
			startHeight = 3000;
			scaleHeight = startHeight / MAX_BAR_HEIGHT;
		}
	}
	
	void Update () {	
		// With startHeight 3000, scaleHeight is about 333.3, so camera z of -3000 puts the ball at
		// 4.5 (top) and z of 0 puts it at -4.5 (bottom).
		height = MAX_BAR_HEIGHT / 2 - (Camera.main.transform.position.z + startHeight) / scaleHeight;
		ball.transform.position = new Vector3 (ball.transform.position.x, height, 0);
	}

}
