/*
 * Plays a level-up animation that loops until the player taps its collider, then plays out the
 * ending, awards 5 stars and hands control back to whichever button registered itself through
 * SetHandler. Start requests an ad video between levels and clears isEnd. Update drives the loop,
 * the tap checks and the final hand-off.
 */
using UnityEngine;

public class LevelUpScript : MonoBehaviour {

	private GAFMovieClip gafAnimation;

	private bool isEnd;

	private ButtonClickHandler handler;

	// Use this for initialization
	void Start () {
		AdMobManager.GetInstance ().ShowVidoeBetweenLVL ();
		gafAnimation = GetComponent<GAFMovieClip> ();
		isEnd = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Frames 52 to 164 form the idle loop; once a tap sets isEnd, the jump back is skipped and
		// play runs on to frame 172.
		if(gafAnimation.getCurrentFrameNumber()==164 && !isEnd)
			gafAnimation.setCurrentFrameNumber(52);
		if(gafAnimation.getCurrentFrameNumber()==172){
			GameBussinesManager.Instance().IncreaseStars(5);
			// The handler's OnClick runs the menu or replay action that opened this screen, and
			// then the level-up object hides itself.
			if(handler != null){
				ChallengeManager.Instance().isLevelUp = false;
				handler.OnClick();
				gameObject.SetActive(false);
			}
		}
		if (Input.touchCount > 0){
			switch(Input.GetTouch(0).phase){
			case TouchPhase.Began:
				OnTouchBegan(Input.GetTouch(0));
				break;
			case TouchPhase.Ended:
				OnTouchEnded(Input.GetTouch(0));
				break;
			case TouchPhase.Moved:
				OnTouchMoved(Input.GetTouch(0));
				break;
			case TouchPhase.Stationary:
				OnTouchStay(Input.GetTouch(0));
				break;
			}
		}
		CloseButtonHandler ();
	}
	
	void OnTouchBegan(Touch touch){
		Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		if(collider2D == Physics2D.OverlapPoint(touchPos)){
			gafAnimation.setCurrentFrameNumber(165);
			isEnd = true;
		}
	}
	void OnTouchEnded(Touch touch){}
	void OnTouchMoved(Touch touch){}
	void OnTouchStay(Touch touch){}
	
	private void CloseButtonHandler(){
		if (Input.GetMouseButtonDown(0)){
			Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPos = new Vector2(wp.x, wp.y);
			if(collider2D == Physics2D.OverlapPoint(touchPos)){
				gafAnimation.setCurrentFrameNumber(165);
				isEnd = true;
			}
		}
	}

	public void SetHandler(ButtonClickHandler handler){
		this.handler = handler;
	}
}
