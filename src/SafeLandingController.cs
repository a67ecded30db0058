/*
 * Builds the results screen after a safe landing: it activates the landing animation chosen by
 * GameBussinesManager.currentPlace, scores the run and records progress on the first challenge.
 * Start fills every result text, adds a fixed 150-point bonus plus carrot, golden carrot and
 * health points to GameController.totalPoints, shows life and star icons, and credits points and
 * stars to GameBussinesManager. Update reveals the buttons and GUI once the animation reaches
 * frame 45 and checks challenges every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SafeLandingController : MonoBehaviour {

	/// <summary>
	/// Здоровье = 100  очков 1 здоровье
	/// Золотая морковка = 10 очков
	/// </summary>
	public readonly static int HEALTH_FACTOR = 100;
	public readonly static int GOLDEN_CARROT_FACTOR = 10;
	public List<GameObject> animations;
	private GAFMovieClip currentAnimation;
	/// <summary>
	/// Stays true until frame 45 has been seen, so the buttons and GUI are switched on only once.
	/// </summary>
	private bool one = true;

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

	
	private ChallengeManager challengeManager;
	private int safeLandingCount;
	// Use this for initialization
	void Start () {
		challengeManager = ChallengeManager.Instance ();
		// currentPlace must be a valid index into animations; its entry is activated, and its
		// GAFMovieClip is kept for the frame check in Update.
		animations [GameBussinesManager.Instance()
           	.currentPlace].SetActive (true);

		currentAnimation=animations[GameBussinesManager.Instance()
           					.currentPlace].GetComponent<GAFMovieClip>();

		safeLandingResult.text = "150";
		GameController.Instance().totalPoints += 150;
		lifesResult.text = (GameController.Instance().GetHealth()*HEALTH_FACTOR).ToString();
		goldenCarrotCountResult.text = GameController.Instance().currentGoldenCarrotCount.ToString();
		goldenCarrotResult.text = (GameController.Instance().
		                           currentGoldenCarrotCount * GOLDEN_CARROT_FACTOR).ToString();
		carrotCountResult.text = GameController.Instance().currentCarrotCount.ToString();
		carrotResult.text = GameController.Instance().currentCarrotCount.ToString();
		// This uses the same scoring as LoseController plus the 150 bonus; e.g. 40 carrots, 3
		// golden carrots and 3 health give 150 + 40 + 30 + 300 = 520 added to totalPoints.
		GameController.Instance().totalPoints += GameController.Instance().currentCarrotCount;
		GameController.Instance().totalPoints += GameController.Instance().currentGoldenCarrotCount* GOLDEN_CARROT_FACTOR ;
		GameController.Instance().totalPoints += GameController.Instance().GetHealth()*HEALTH_FACTOR ;
		Debug.Log (GameController.Instance().GetHealth());
		totalResult.text = GameController.Instance().totalPoints.ToString();
		showHealth ();
		showStars ();

		// This runs only on challenge level 0. The safe-landing count is kept in PlayerPrefs
		// across sessions, incremented and turned into a percentage of the challenge's
		// second_condition_value; e.g. 3 of 5 gives (3/5)*100 = 60. The float cast avoids integer
		// division, which would give 0 until the target is reached. Counts past the target give
		// values above 100, e.g. 6 of 5 gives 120.
		if (challengeManager.GetCurrentLevel () == 0) {
			safeLandingCount = PlayerPrefs.GetInt ("challenge_1_condition_11" , 0);
			safeLandingCount ++;
			PlayerPrefs.SetInt("challenge_1_condition_11" , safeLandingCount);
			int perscentValue = (int) (((float) safeLandingCount/GameBussinesManager.Instance ().challengesList.challenges[0].second_condition_value)*100);
			ChallengeManager.Instance().SetPercentChallengeCondition (1,perscentValue);
			if (safeLandingCount >= GameBussinesManager.Instance ().challengesList.challenges[0].second_condition_value){
				challengeManager.SetCompleteChallengeCondition(1);
			}
		}

		// Runs after showStars, which recomputes GameController.stars through calculateStars.
		GameBussinesManager.Instance ().IncreaseCarrots (GameController.Instance ().totalPoints);
		GameBussinesManager.Instance ().IncreaseStars (GameController.Instance ().stars);
	}

	private void showHealth(){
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

	// Update is called once per frame
	void Update () {
		if(currentAnimation.getCurrentFrameNumber()==45 && one){
			one = false;
			buttons.SetActive(true);
			gui.SetActive(true);
		}
		ChallengeManager.Instance ().CheckChallenge ();
	}

}
