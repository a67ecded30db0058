/*
 * Menu button for the results screen: a tap or click on its collider plays a sound, nudges the
 * button down and either opens the pending level-up screen or goes straight to the store scene.
 * The Escape key takes the store path directly. When the level-up screen is shown, this script
 * registers as its handler, so LevelUpScript calls OnClick after its animation ends.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour, ButtonClickHandler {

	public GameObject gui;

	public GameObject levelUp;
	public LevelUpScript levelUpScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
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
		if (Input.GetKeyDown(KeyCode.Escape)){
			OnClick();
		}
	}
	
	void OnTouchBegan(Touch touch){
		Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		if(collider2D == Physics2D.OverlapPoint(touchPos))
			onMenu ();
	}
	void OnTouchEnded(Touch touch){}
	void OnTouchMoved(Touch touch){}
	void OnTouchStay(Touch touch){}
	
	private void CloseButtonHandler(){
		// The mouse check runs only when no touch is active, so it never runs while a touch is
		// down.
		if (Input.GetMouseButtonDown(0) && Input.touchCount == 0){
			Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPos = new Vector2(wp.x, wp.y);
			if(collider2D == Physics2D.OverlapPoint(touchPos))
				onMenu ();
		}
	}

	private void onMenu(){
		GameController.PlaySound(gameObject);
		// Moves the button 0.1 world units down; nothing here moves it back.
		transform.position = new Vector3 (transform.position.x, transform.position.y - 0.1f, transform.position.z);
		if(ChallengeManager.Instance().isLevelUp){
			gui.SetActive(false);
			levelUp.SetActive(true);
			levelUpScript.SetHandler(this);
			ChallengeManager.Instance().isLevelUp = false;
			gameObject.SetActive(false);
		}else
			OnClick();
	}

	public void OnClick(){
		GameController.Instance ().reset ();
		GameController.Instance().ClearBonuses();
		Application.LoadLevel ("StoreScene");
	}
}
