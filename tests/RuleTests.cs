using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, branch by branch: the carrot multiplier, stars, the challenge
/// conditions, purchases short of balance, the conversion bounds, the bonuses a run starts with,
/// and a fall without the parachute.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// A new launch with the saved challenge level and more prefs, before the singletons read them.
	/// Level 3 where a test is not about challenges: no condition of it is met by the carrots.
	/// </summary>
	private static Host Start(int level, params (string key, int value)[] prefs)
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("challenge_level", level);
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		return host;
	}

	private static bool Done(int level, int i)
	{
		return PlayerPrefsX.GetBool("challenge_" + level + "_done_" + i, false);
	}

	private static int Count(string name)
	{
		return Engine.SceneObjects.Count(o => o.name == name && o.activeInHierarchy);
	}

	[Fact]
	public void MultiplierStepsOnFifthCarrotThenEveryFourthCapsAtSixAndResets()
	{
		Start(3);
		GameController game = GameController.Instance();
		int[] factors = new int[26];
		bool beenBeforeFive = false;
		for (int n = 1; n <= 25; n++)
		{
			game.IncreaseCarrot();
			factors[n] = game.xFactor;
			beenBeforeFive |= n < 17 && game.xFactorBeen;
		}
		Assert.Equal(new[] { 1, 1, 1, 1, 2, 2, 2, 2, 3 }, factors.Skip(1).Take(9));
		Assert.Equal(new[] { 3, 4, 4, 5, 5, 6, 6, 6, 6 }, new[] { 12, 13, 16, 17, 20, 21, 22, 24, 25 }.Select(n => factors[n]));
		// The carrot that steps still counts at the old rate: 5*1 + 4*2 + 4*3 + 4*4 + 4*5 + 4*6.
		Assert.Equal(85, game.currentCarrotCount);
		Assert.False(beenBeforeFive);
		Assert.True(game.xFactorBeen);

		game.ResetXFactor();
		for (int n = 1; n <= 5; n++)
		{
			Assert.Equal(1, game.xFactor);
			game.IncreaseCarrot();
		}
		Assert.Equal(90, game.currentCarrotCount);
		Assert.Equal(2, game.xFactor);
	}

	[Theory]
	[InlineData(false, false, 0, true, 3)]
	[InlineData(true, false, 0, true, 2)]
	[InlineData(false, true, 2, false, 0)]
	[InlineData(false, false, 1, false, 1)]
	public void StarsForGoldenIntactAliveFullHealthAndSafeLanding(bool goldenMissed, bool dead, int hits, bool safe, int stars)
	{
		Start(3, ("key_head", 1));
		GameController game = GameController.Instance();
		game.SetGoldenCarrotDestroyed(goldenMissed);
		game.isDead = dead;
		for (int i = 0; i < hits; i++)
		{
			game.DecreaseHealth();
		}
		game.isSafeLanding = safe;
		game.calculateStars();
		Assert.Equal(stars, game.stars);
	}

	/// <summary>
	/// Each case sets a run's state at challenge level "level" and ends it as the game does
	/// (carrots through IncreaseCarrot, then calculateStars); only condition "done" is met.
	/// </summary>
	[Theory]
	[InlineData(0, "carrots 30", 0)]
	[InlineData(0, "three stars", 2)]
	[InlineData(1, "no anvil", 2)]
	[InlineData(1, "anvil passed", -1)]
	[InlineData(2, "streak 20", 0)]
	[InlineData(2, "broken streak", -1)]
	[InlineData(2, "count 40 golden intact", 1)]
	[InlineData(2, "count 30 duck anvil", 2)]
	[InlineData(3, "critical", 0)]
	[InlineData(3, "balloons 2", 1)]
	[InlineData(3, "balloons 3", -1)]
	[InlineData(3, "helicopter place 1", 2)]
	[InlineData(4, "three stars", 2)]
	[InlineData(4, "carrots 50 place 1", 1)]
	[InlineData(4, "carrots 50", -1)]
	[InlineData(5, "golden 5", 0)]
	[InlineData(5, "no anvil place 1", 1)]
	[InlineData(5, "critical", -1)]
	[InlineData(5, "critical x5", 2)]
	public void ChallengeConditionsInIncreaseCarrotAndCalculateStars(int level, string run, int done)
	{
		Start(level, ("key_body", 1), ("goldencarrotscount", run == "golden 5" ? 5 : 4));
		GameController game = GameController.Instance();
		game.isAnvilDestroyed = run == "anvil passed" || run.EndsWith("duck anvil");
		GameBussinesManager.Instance().currentPlace = run.EndsWith("place 1") ? 1 : 0;
		game.baloonCount = run == "balloons 2" ? 2 : run == "balloons 3" ? 3 : 0;
		game.isCriticalLanding = run.StartsWith("critical");
		game.isSafeLanding = run == "three stars";
		game.isDuckDead = run.EndsWith("duck anvil");
		// "count N": the run's carrots; "carrots N": one carrot brings them to N; "streak N": N in
		// one multiplier streak.
		string[] words = run.Split(' ');
		int value = words.Length > 1 && int.TryParse(words[1], out int v) ? v : 0;
		int carrots = words[0] == "count" ? 0 : value;
		game.currentCarrotCount = words[0] == "count" ? value : words[0] == "carrots" ? value - 1 : 0;
		if (run == "broken streak")
		{
			// 24 carrots' worth in two streaks, of 11 and 13.
			for (int n = 1; n <= 17; n++)
			{
				if (n == 9)
				{
					game.ResetXFactor();
				}
				game.IncreaseCarrot();
			}
		}
		// Carrots one at a time: the condition is met on the carrot that reaches the value.
		while (game.currentCarrotCount < carrots || run == "critical x5" && !game.xFactorBeen)
		{
			Assert.False(Done(level, 0) || Done(level, 1));
			game.IncreaseCarrot();
		}
		game.calculateStars();
		for (int i = 0; i < 3; i++)
		{
			Assert.True(Done(level, i) == (i == done), "condition " + i);
		}
		if (level == 5)
		{
			Assert.Equal(done == 0 ? 100 : 80, PlayerPrefs.GetInt("challenge_5_percent_0"));
		}
	}

	[Fact]
	public void ConditionDoneOnceSignalsOnceAndThreeDoneLevelUp()
	{
		Start(0);
		ChallengeManager challenges = ChallengeManager.Instance();
		challenges.SetCompleteChallengeCondition(1);
		Assert.True(challenges.isChange);
		Assert.True(Done(0, 1));
		challenges.isChange = false;
		challenges.SetCompleteChallengeCondition(1);
		Assert.False(challenges.isChange);

		challenges.SetCompleteChallengeCondition(0);
		challenges.CheckChallenge();
		Assert.Equal(0, challenges.GetCurrentLevel());
		Assert.False(challenges.isLevelUp);

		challenges.SetCompleteChallengeCondition(2);
		challenges.CheckChallenge();
		Assert.Equal(1, PlayerPrefs.GetInt("challenge_level"));
		Assert.True(challenges.isLevelUp);
		Assert.False(Done(1, 0) || Done(1, 1) || Done(1, 2));
		challenges.isChange = false;
		challenges.SetCompleteChallengeCondition(1);
		Assert.True(challenges.isChange);
		Assert.True(Done(1, 1));
	}

	/// <summary>One short of the price: nothing bought, the balance kept.</summary>
	[Theory]
	[InlineData("carrots", 799, "click Skin3\nframes 15\nclick SkinDialogBuy", "hemlet_robocop", true)]
	[InlineData("stars", 19, "click ThirdPlaceButton\nframes 15\nclick LevelDialogPlay", "place_2", false)]
	public void PurchaseShortOfBalance(string balance, int amount, string clicks, string savedKey, bool notEnough)
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt(balance, amount);
		host.Run(clicks + "\nframes 15");
		Assert.Equal(amount, PlayerPrefs.GetInt(balance));
		Assert.Equal(amount.ToString(), Play.Text(balance == "carrots" ? "Carrots" : "Stars"));
		Assert.False(PlayerPrefs.HasKey(savedKey));
		Assert.Equal(notEnough, Play.Find("NotEnoughDialog") != null);
		Assert.Null(Play.Find("BuyDialog") ?? Play.Find("SkinDialog") ?? Play.Find("LevelDialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("skin_head"));
		Assert.False(ThirdPlaceButton.isBought);
	}

	[Fact]
	public void ConversionStepsStayWithinTheStarsAndNotBelowZero()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("stars", 19);
		PlayerPrefs.SetInt("carrots", 7);
		host.Run("click ConvertLess\nclick ConvertLess\nclick ConvertMore\nclick ConvertMore");
		Assert.Equal("10", Play.Text("ConvertStars"));
		Assert.Equal("2000", Play.Text("ConvertCarrots"));
		host.Run("click ConvertLess\nclick ConvertLess");
		Assert.Equal("0", Play.Text("ConvertCarrots"));
		host.Run("click ConvertMore\nclick ConvertButton\nframes 1");
		Assert.Equal(9, PlayerPrefs.GetInt("stars"));
		Assert.Equal(2007, PlayerPrefs.GetInt("carrots"));
		Assert.Equal("0", Play.Text("ConvertStars"));
	}

	/// <summary>
	/// Backpack level 3 (min 60, max 500): the open button shows below 500 m; never opened, the
	/// fall kills below 60 m with the lives still full, and the lost screen shows no lives.
	/// </summary>
	[Fact]
	public void FallWithoutParachuteKillsAtTheBackpacksMinimum()
	{
		Host host = Start(3, ("key_parachute", 2));
		GameController game = GameController.Instance();
		host.Run("scene GameScene\nclick 240 400\ntouch 460 20 100\nuntil OpenUpButton");
		Assert.InRange(int.Parse(Play.Text("HeightLabel")), 498, 500);
		while (!game.isDead)
		{
			Assert.True(game.GetHealth() > 0 && int.Parse(Play.Text("HeightLabel")) >= 60);
			host.Run("frames 1");
		}
		Assert.InRange(int.Parse(Play.Text("HeightLabel")), 59, 60);
		Assert.False(game.isSafeLanding);
		host.Run("until WellDoneScene 60\nframes 1");
		Assert.NotNull(Play.Find("LostPanel"));
		Assert.Null(Play.Find("WonPanel"));
		Assert.Equal("0", Play.Text("LifesResult"));
	}

	/// <summary>
	/// Bonuses 0-4 as the bonus dialog leaves them, read when the run's generator starts (place 0):
	/// golden carrots every 125 instead of 250, a riddler box, a second magnet, 3-4 balloons, and
	/// the shield.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BonusesChosenShapeTheRun(bool chosen)
	{
		Host host = Start(3);
		GameController game = GameController.Instance();
		for (int i = 0; i < 5; i++)
		{
			game.activeBonuses[i] = chosen;
		}
		host.Run("scene GameScene\nframes 1");
		Assert.Equal(chosen ? 1 : 0, game.protectPoints);
		Assert.Equal(chosen ? 1 : 0, Count("RiddlerBox(Clone)"));
		Assert.Equal(chosen ? 2 : 1, Count("MagnetBonus(Clone)"));
		int balloons = Count("Baloon(Clone)");
		Assert.True(chosen ? balloons >= 3 : balloons == 0, balloons + " balloons");
		host.Run("click 240 400\nuntil GoldenCarrot(Clone) 300");
		Assert.Equal(chosen ? -825f : -700f, Play.Find("GoldenCarrot(Clone)").transform.position.z);
	}
}
