/*
 * Handles presses on this object: a new first touch on its 2D collider plays a sound and asks the
 * ad manager to show stars for a video.
 */
using UnityEngine;

public class VideoShowButton : MonoBehaviour {
	private BoxCollider2D mCollider;
	// Use this for initialization
	void Start () {
		mCollider = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			switch(touch.phase)
			{
				case TouchPhase.Began:
				OnTouchBegan(touch);
				break;
				default:
				return;
			}
		}
	}

	private void OnTouchBegan (Touch touch){
		Vector3 touchWorldPoint = Camera.main.ScreenToWorldPoint(touch.position);
		Vector2 touchWorldPoint2D = new Vector2(touchWorldPoint.x, touchWorldPoint.y);
		// Only counts when the collider OverlapPoint returns at the touch point is this object's
		// own.
		if(mCollider == Physics2D.OverlapPoint(touchWorldPoint2D))
		{	
			Debug.Log("work");
			GameController.PlaySound (gameObject);
			AdMobManager.GetInstance().ShowStarsForVideo();
		}
	}
}
