/*
 * Fills in the results screen after a landing that was not safe. The safe-landing bonus shows 0,
 * while lives, golden carrots and carrots are each turned into points, added to
 * GameController.totalPoints and displayed. It then shows matching life and star icons and credits
 * the points and stars to GameBussinesManager. The scoring mirrors SafeLandingController and
 * reuses its factors.
 */
using UnityEngine;

public class LoseController : MonoBehaviour {

	public GameObject fallingPlayer;
	public GameObject buttons;
	public GameObject gui;

	public TextMesh safeLandingResult;
	public TextMesh lifesResult;
	public TextMesh goldenCarrotResult;
	public TextMesh goldenCarrotCountResult;
	public TextMesh carrotResult;
	public TextMesh carrotCountResult;
	public TextMesh totalResult;

	public GameObject life1;
	public GameObject life2;
	public GameObject life3;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public GameObject vGameObject;

	// Use this for initialization
	void Start () {
		fallingPlayer.SetActive (true);
		gui.SetActive (true);
		buttons.SetActive (true);
		safeLandingResult.text = "0";

		lifesResult.text = (GameController.Instance().GetHealth()*SafeLandingController.HEALTH_FACTOR).ToString();
		goldenCarrotCountResult.text = GameController.Instance().currentGoldenCarrotCount.ToString();
		goldenCarrotResult.text = (GameController.Instance().
		                           currentGoldenCarrotCount * SafeLandingController.GOLDEN_CARROT_FACTOR).ToString();
		carrotCountResult.text = GameController.Instance().currentCarrotCount.ToString();
		carrotResult.text = GameController.Instance().currentCarrotCount.ToString();
		// Points are added onto whatever totalPoints already holds: each carrot counts 1, each
		// golden carrot 10 and each health 100; e.g. 40 carrots, 3 golden carrots and 2 health add
		// 40 + 30 + 200 = 270.
		GameController.Instance().totalPoints += GameController.Instance().currentCarrotCount;
		GameController.Instance().totalPoints += GameController.Instance().currentGoldenCarrotCount* SafeLandingController.GOLDEN_CARROT_FACTOR ;
		GameController.Instance().totalPoints += GameController.Instance().GetHealth()*SafeLandingController.HEALTH_FACTOR ;
		totalResult.text = GameController.Instance().totalPoints.ToString();
		showHealth ();
		showStars ();
		vGameObject.SetActive (false);

		// showStars must run before this line so that calculateStars has already updated
		// GameController.stars.
		GameBussinesManager.Instance ().IncreaseCarrots (GameController.Instance ().totalPoints);
		GameBussinesManager.Instance ().IncreaseStars (GameController.Instance ().stars);

	}
	
	private void showHealth(){
		// The checks are separate, but at most one matches, leaving one icon per remaining life; a
		// health value outside 0 to 2 hides nothing.
		if (GameController.Instance().GetHealth() == 0) {
			life1.SetActive(false);
			life2.SetActive(false);
			life3.SetActive(false);
		} if (GameController.Instance().GetHealth() == 1) {
			life2.SetActive(false);
			life3.SetActive(false);
		} if (GameController.Instance().GetHealth() == 2) {
			life3.SetActive(false);
		}
	}




	private void showStars() {
		GameController.Instance().calculateStars();
		if (GameController.Instance().stars == 0) {
			star1.SetActive(false);
			star2.SetActive(false);
			star3.SetActive(false);
		} if (GameController.Instance().stars == 1) {
			star2.SetActive(false);
			star3.SetActive(false);
		} if (GameController.Instance().stars == 2) {
			star3.SetActive(false);
		}
		
	}

}
