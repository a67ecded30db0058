/*
 * Plays the example game through Play.Launch and scripted host.Run strings (scene, click by name
 * or screen point, touch, frames, until), then checks the result through Play.Find, Play.Text,
 * PlayerPrefs and the log text that Run returns. PlayerPrefs are seeded after Launch and before
 * the first Run, so the scripted steps read them. NearLevelUp and ToParachute are shared by the
 * challenge test and the video test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each of the other jobs: challenges, the store (item levels, skins, places,
/// conversion), videos, the rate dialog, the tutorial and sound, played through the example's
/// scenes.
/// </summary>
public class StoreJobTests
{
	/// <summary>A run steered to the corner, down to where the parachute button appears.</summary>
	const string ToParachute = "scene GameScene\nclick 240 400\ntouch 460 20 100\nuntil OpenUpButton";

	/// <summary>
	/// A player at challenge level 1 with conditions 2 and 3 done and 2500 m fallen in earlier
	/// runs: the next run's fall reaches the 3000 m of condition 1.
	/// </summary>
	static Host NearLevelUp()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("challenge_level", 1);
		// Done keys count from zero: done_1 and done_2 are conditions 2 and 3 of the summary
		// above, which leaves condition 1 to be saved as done_0 by the run.
		PlayerPrefs.SetInt("challenge_1_done_1", 1);
		PlayerPrefs.SetInt("challenge_1_done_2", 1);
		PlayerPrefs.SetFloat("challenge_2_condition_1", 2500);
		return host;
	}

	[Fact]
	public void ConditionDoneInRunShowsBannerSavesItAndLevelsUp()
	{
		Host host = NearLevelUp();
		host.Run(ToParachute);
		Assert.NotNull(Play.Find("ChallengeDoneBanner"));
		// Any value from 100 up passes, so a fall that goes past 3000 m still counts.
		Assert.True(PlayerPrefs.GetInt("challenge_1_percent_0") >= 100);
		Assert.Equal(1, PlayerPrefs.GetInt("challenge_1_done_0"));
		// With conditions 0, 1 and 2 all saved as done, the level moves from 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("challenge_level"));
	}

	[Fact]
	public void BuyNextShirtLevelThenNotEnoughCarrots()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("carrots", 1000);
		// A tab switch closes the open helmet dialog; the shirt's row opens its own.
		host.Run("click StoreRow2\nframes 15\nclick StoreTabBody\nclick StoreRow2\nframes 15");
		Assert.Equal("Shirt 2 level", Play.Text("BuyDialogTitle"));
		host.Run("click BuyDialogBuy\nframes 15");
		// The 1000 seeded carrots drop to 0, so this level costs exactly 1000 and leaves nothing
		// for row 3.
		Assert.Equal("0", Play.Text("Carrots"));
		Assert.NotNull(Play.Find("StoreRow2Bought"));
		// The level titled 2 is saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("key_body"));
		host.Run("click StoreRow3\nframes 15\nclick BuyDialogBuy\nframes 15");
		Assert.NotNull(Play.Find("NotEnoughDialog"));
		Assert.Null(Play.Find("StoreRow3Bought"));
	}

	[Fact]
	public void BoughtSkinIsWornAndItsAnimationPlaysInRun()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("carrots", 300);
		host.Run("click Skin3\nframes 15\nclick StoreTabBody");
		// A tab switch closes the skin dialog, just as it closes the buy dialog in the shirt test.
		Assert.Null(Play.Find("SkinDialog"));
		host.Run("click StoreTabHead\nclick Skin2\nframes 15\nclick SkinDialogBuy\nframes 15");
		// All 300 seeded carrots go on skin 2.
		Assert.Equal("0", Play.Text("Carrots"));
		Assert.NotNull(Play.Find("Skin2Worn"));
		Assert.Null(Play.Find("Skin1Worn"));
		Assert.Contains("    Head [Red]\n", host.Run("scene GameScene\nscreen"));
	}

	[Fact]
	public void BuyPlaceThenTutorialThenBonusDialogThenRunThere()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("stars", 10);
		host.Run("click SecondPlaceButton\nframes 15");
		Assert.Equal("City", Play.Text("LevelDialogName"));
		Assert.Equal("10", Play.Text("LevelDialogPrice"));
		host.Run("click LevelDialogPlay\nframes 15");
		// 10 stars minus the price of 10 leaves 0.
		Assert.Equal("0", Play.Text("Stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("place_1"));
		const string play = "click SecondPlaceButton\nframes 15\nclick LevelDialogPlay\nframes 15";
		// The first play of the bought place goes to TutorialScene, and only a second try from the
		// store stops at BonusDialog.
		host.Run(play);
		Assert.Equal("TutorialScene", Application.loadedLevelName);
		host.Run("scene StoreScene\n" + play);
		Assert.NotNull(Play.Find("BonusDialog"));
		host.Run("click BonusDialogPlay\nuntil GameScene");
		Assert.Equal("City", Play.Find("Land").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void ConvertStarsToCarrots()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("stars", 25);
		host.Run("click ConvertMore\nclick ConvertMore\nclick ConvertMore");
		// Three clicks give 20 stars for 4000 carrots, which is 200 each, and 25 − 20 leaves the 5
		// checked below.
		Assert.Equal("20", Play.Text("ConvertStars"));
		Assert.Equal("4000", Play.Text("ConvertCarrots"));
		host.Run("click ConvertButton\nframes 1");
		Assert.Equal("4000", Play.Text("Carrots"));
		Assert.Equal("5", Play.Text("Stars"));
		Assert.Equal(4000, PlayerPrefs.GetInt("carrots"));
	}

	[Fact]
	public void VideoBetweenLevelsVideoForStarsQuestionVideo()
	{
		Host host = NearLevelUp();
		PlayerPrefsX.SetBool("tutor", true);
		string output = host.Run(ToParachute + "\nclick OpenUpButton\nuntil MenuButton\nclick MenuButton\nclick LevelUp\nuntil StoreScene");
		Assert.Contains("AdColony video shown: YOUR_ADCOLONY_LEVEL_ZONE_ID", output);
		int stars = PlayerPrefs.GetInt("stars");
		host.Run("touch VideoButton");
		// The reward is measured from the count after the level-up run, so it adds 5 whatever that
		// run earned.
		Assert.Equal(stars + 5, PlayerPrefs.GetInt("stars"));
		output = host.Run("click FirstPlaceButton\nframes 15\nclick LevelDialogPlay\nframes 15\nclick BonusDialogQuestion");
		Assert.Contains("AdColony video shown: YOUR_ADCOLONY_QUESTION_ZONE_ID", output);
	}

	[Fact]
	public void RateOpensStorePageCancelQuits()
	{
		Host host = Play.Launch();
		string output = host.Run("click RateButton");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.highbunny", output);
		Assert.Null(Play.Find("RateDialog"));
		Assert.False(host.Finished);
		// Relaunch for the cancel path; Finished turns true only after Application.Quit is logged.
		host = Play.Launch();
		Assert.Contains("Application.Quit", host.Run("click CancelButton"));
		Assert.True(host.Finished);
	}

	[Fact]
	public void TutorialStagesPauseParachuteEndsItTapBanksCarrots()
	{
		Host host = Play.Launch();
		host.Run("scene TutorialScene\nclick 240 400");
		int[] heights = { 2950, 2850, 2550, 2350, 1400 };
		for (int n = 1; n <= 5; n++)
		{
			host.Run("until Stage" + n + "\nframes 5");
			string height = Play.Text("HeightLabel");
			Assert.Equal(0f, Time.timeScale);
			// The label may read up to 15 below the listed height, so stage 1 passes for any value
			// from 2935 to 2950.
			Assert.InRange(int.Parse(height), heights[n - 1] - 15, heights[n - 1]);
			host.Run("click 240 400\nframes 5");
			Assert.Null(Play.Find("Stage" + n));
			// A changed label shows that the fall went on after the tap.
			Assert.NotEqual(height, Play.Text("HeightLabel"));
		}
		host.Run("until OpenUpButton\nclick OpenUpButton\nuntil ParachuteTutor");
		Assert.Equal(0f, Time.timeScale);
		int carrots = GameController.Instance().currentCarrotCount;
		host.Run("click 240 400\nuntil GameScene");
		Assert.True(carrots > 0);
		// The count is read before the tap, and the saved total must match it.
		Assert.Equal(carrots, PlayerPrefs.GetInt("carrots"));
	}

	[Fact]
	public void SoundOffIsSavedAndEverySoundFollows()
	{
		Host host = Play.Launch();
		string output = host.Run("click StoreTabBody\nclick SoundButton\nclick StoreTabBody");
		// Only the first tab click logs a sound; after sound is turned off, neither SoundButton
		// nor the second tab click logs one.
		Assert.Equal("Scene: StoreScene\nSound: StoreTabBody\n", output);
		Assert.Equal("Sound: off", Play.Text("SoundLabel"));
		// A default of 1 means a missing key would fail this check.
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		host.Run("scene GameScene\nclick 240 400\nframes 10");
		Assert.False(Play.Find("Carrot(Clone)").GetComponent<AudioSource>().enabled);
	}
}
