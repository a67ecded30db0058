/*
 * Replay button on the results screen: a click on its collider plays a sound, waits 0.3 seconds
 * and then either shows the pending level-up screen, registering itself as that screen's handler,
 * or resets the game and swaps the results GUI for the bonus dialog.
 */
using UnityEngine;
using System.Collections;

public class ReplayButtonScript : MonoBehaviour, ButtonClickHandler {

	public GameObject gui;
	public GameObject levelUp;
	public LevelUpScript levelUpScript;
	public GameObject bonusDialog;
	public GameObject menuButton;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			if(collider2D == Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
				StartCoroutine(Click());
		}
	}

	IEnumerator Click ()
	{
		GameController.PlaySound(gameObject);
		yield return new WaitForSeconds (0.3f);
		onReplay ();
	}

	private void onReplay(){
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

	/// <summary>
	/// Also reached from LevelUpScript once its animation ends; it hides this button and the menu
	/// button so that neither stays on screen behind the bonus dialog.
	/// </summary>
	public void OnClick(){
		GameController.Instance ().ClearBonuses ();
		GameController.Instance().reset();
		gui.SetActive (false);
		bonusDialog.SetActive (true);
		gameObject.SetActive (false);
		menuButton.SetActive (false);
	}
}
