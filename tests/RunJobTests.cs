using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test per job of a run: the example's scenes driven by a player's taps and fingers,
/// checked on what the player sees or what is saved.
/// </summary>
public class RunJobTests
{
	private const string Start = "scene GameScene\nclick 240 400\n";

	/// <summary>Into the corner, clear of everything, then the parachute as soon as it shows.</summary>
	private const string SafeLanding = "touch 460 20 100\nuntil OpenUpButton\nclick OpenUpButton\nuntil WellDoneScene\n";

	/// <summary>
	/// A finger on the nearest NAME ahead of the bunny (the middle of those at its depth), moved
	/// every 5 frames as a player chases it, until done or the run ends.
	/// </summary>
	private static void Chase(Host host, string name, Func<bool> done)
	{
		while (Application.loadedLevelName == "GameScene" && !done())
		{
			float z = Play.Find("Bunny").transform.position.z;
			List<Vector3> ahead = Engine.SceneObjects.Where(o => o.name == name && o.activeInHierarchy && o.transform.position.z > z).Select(o => o.transform.position).ToList();
			if (ahead.Count == 0)
			{
				host.Run("frames 5");
				continue;
			}
			float near = ahead.Min(p => p.z);
			List<Vector3> row = ahead.Where(p => p.z < near + 1).ToList();
			Vector3 v = Camera.main.WorldToViewportPoint(row.Aggregate(Vector3.zero, (a, b) => a + b) / row.Count);
			host.Run("touch " + (int)(v.x * 480) + " " + (int)(v.y * 800) + " 4");
		}
	}

	private static int Number(string label)
	{
		return int.Parse(Play.Text(label));
	}

	[Fact]
	public void TapStartsTheFallFromThePlacesHeight()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("key_body", 1);
		PlayerPrefs.SetInt("place_1", 1);
		PlayerPrefs.SetInt("tutor", 1);
		// The owned City (2500 high) with shirt level 1 (2000): the jump is from 2000.
		host.Run("click SecondPlaceButton\nframes 15\nclick LevelDialogPlay\nframes 15\nclick BonusDialogPlay\nframes 15");
		Assert.NotNull(Play.Find("TapText"));
		// The jump takes a second (30 frames), then 0.4 a frame.
		host.Run("click 240 400\nframes 300");
		int height = Number("HeightLabel");
		Assert.InRange(height, 1870, 1900);
		Assert.Null(Play.Find("TapText"));
		// The ball goes down a 9-unit bar with the camera, 10 behind the bunny.
		Assert.Equal(4.5f - 9f * (1990 - height) / 2000, Play.Find("TrackBall").transform.position.y, 0.05f);
		Assert.Equal(2000f / 1050 * 90, Play.Find("Land").transform.localScale.x, 0.01f);
		Assert.Equal("City", Play.Find("Land").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void FingerAndJoystickSteer()
	{
		Host host = Play.Launch();
		host.Run(Start + "frames 40\ntouch 80 400 30");
		Assert.Equal(-2.8f, Play.Find("Bunny").transform.position.x, 0.05f);
		// After the control button the joystick steers: a full drag down (on its rim), 3.5 a second.
		host.Run("click ControlButton\nframes 1\ntouch 120 100 30");
		Assert.NotNull(Play.Find("Joystick"));
		Assert.InRange(Play.Find("Bunny").transform.position.y, -3.6f, -3.4f);
	}

	[Fact]
	public void CarrotsInARowRaiseTheMultiplierAMissResetsIt()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("key_head", 1);
		host.Run(Start + "frames 40");
		Chase(host, "Carrot(Clone)", () => Number("PointsLabel") >= 10);
		// Two carrots, a miss, then two rhombi of four: 2 + 4 + 1 (the fifth in a row) + 3 x 2. Two
		// lives, so the duck on the way does not end the run.
		Assert.Equal("13", Play.Text("PointsLabel"));
		Assert.Equal(2, GameController.Instance().xFactor);
		// Away into the corner: the next carrots pass by.
		host.Run("touch 460 20 120");
		Assert.Equal(1, GameController.Instance().xFactor);
	}

	[Fact]
	public void GoldenCarrotsCountTenPointsAMissedOneCostsAStar()
	{
		Host host = Play.Launch();
		host.Run(Start + "frames 40");
		// The first golden carrot (at 700) is taken, the second (at 450) missed.
		Chase(host, "GoldenCarrot(Clone)", () => Number("HeightLabel") < 600);
		host.Run(SafeLanding + "frames 60");
		Assert.Equal("1", Play.Text("GoldenCountResult"));
		Assert.Equal("10", Play.Text("GoldenResult"));
		Assert.Equal("100", Play.Text("LifesResult"));
		Assert.NotNull(Play.Find("Star2"));
		Assert.Null(Play.Find("Star3"));
	}

	[Fact]
	public void ADuckTakesTheLastLifeAndTheRunIsLost()
	{
		Host host = Play.Launch();
		host.Run(Start + "frames 40");
		// The run ends high above the ground, where no fall kills.
		Chase(host, "Duck(Clone)", () => Number("HeightLabel") < 600);
		Assert.Equal("WellDoneScene", Application.loadedLevelName);
		Assert.NotNull(Play.Find("FallingPlayer"));
		Assert.Null(Play.Find("WonPanel"));
		Assert.Equal("0", Play.Text("LifesResult"));
	}

	[Fact]
	public void TheMagnetChosenInTheBonusDialogIsPickedUp()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("tutor", 1);
		host.Run("click FirstPlaceButton\nframes 15\nclick LevelDialogPlay\nframes 15\nclick BonusMagnet\nclick BonusShield\nclick BonusDialogPlay\nframes 15\nclick 240 400\nframes 40");
		// The place's magnet and the chosen one. The shield takes a rocket's hit on the way (without
		// it the run ends at 907).
		Assert.Equal(2, Engine.SceneObjects.Count(o => o.name == "MagnetBonus(Clone)"));
		Assert.Null(Play.Find("Magnet"));
		Chase(host, "MagnetBonus(Clone)", () => Play.Find("Magnet") != null);
		Assert.NotNull(Play.Find("Magnet"));
	}

	[Fact]
	public void TheParachuteOpenedInTimeLandsSafely()
	{
		Host host = Play.Launch();
		host.Run(Start + "touch 460 20 100\nuntil OpenUpButton");
		// The button shows once the bunny is below the backpack's start height, 300.
		Assert.InRange(Number("HeightLabel"), 295, 300);
		host.Run("click OpenUpButton\nuntil WellDoneScene\nframes 60");
		Assert.NotNull(Play.Find("WonPanel"));
		Assert.Null(Play.Find("FallingPlayer"));
	}

	[Fact]
	public void PauseHoldsTheFallAndReplayRestarts()
	{
		Host host = Play.Launch();
		host.Run(Start + "frames 60\nclick PauseButton\nframes 1");
		string height = Play.Text("HeightLabel");
		host.Run("frames 30");
		Assert.Equal(height, Play.Text("HeightLabel"));
		Assert.NotNull(Play.Find("PausedText"));
		host.Run("click PauseButton\nframes 10");
		Assert.True(Number("HeightLabel") < int.Parse(height));
		Assert.Null(Play.Find("PausePanel"));
		string output = host.Run("click PauseButton\nclick ReplayButton\nframes 10");
		Assert.Contains("Scene: GameScene", output);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Play.Find("TapText"));
	}

	[Fact]
	public void ResultsArePaidAndSavedAndEveryThirdShowsAnAd()
	{
		Host host = Play.Launch();
		PlayerPrefs.SetInt("key_head", 1);
		PlayerPrefs.SetInt("carrots", 1000);
		string output = host.Run(Start + SafeLanding + "until MenuButton");
		// Landing 150 + two lives 200, no carrots; stars: full health, safe landing.
		Assert.Equal("150", Play.Text("LandingResult"));
		Assert.Equal("200", Play.Text("LifesResult"));
		Assert.Equal("350", Play.Text("TotalResult"));
		Assert.Null(Play.Find("Life3"));
		Assert.Null(Play.Find("Star3"));
		Assert.Equal(1350, PlayerPrefs.GetInt("carrots"));
		Assert.Equal(2, PlayerPrefs.GetInt("stars"));
		// The second and third result screens: the ad comes with the third.
		output += host.Run("scene WellDoneScene\nframes 1");
		Assert.DoesNotContain("Interstitial shown", output);
		Assert.Contains("Interstitial shown", host.Run("scene WellDoneScene\nframes 1"));
	}

	[Fact]
	public void LevelUpFirstThenReplayAndMenu()
	{
		Host host = Play.Launch();
		// Challenge level 0: conditions 0 and 2 done, two safe landings of three.
		PlayerPrefs.SetInt("challenge_0_done_0", 1);
		PlayerPrefs.SetInt("challenge_0_done_2", 1);
		PlayerPrefs.SetInt("challenge_1_condition_11", 2);
		host.Run(Start + SafeLanding + "until MenuButton");
		int stars = PlayerPrefs.GetInt("stars");
		string output = host.Run("click ReplayButton\nframes 10");
		Assert.Contains("AdColony video shown", output);
		Assert.NotNull(Play.Find("LevelUp"));
		Assert.Null(Play.Find("BonusDialog"));
		// A tap ends the animation: +5 stars, then the replay's bonus dialog.
		host.Run("click LevelUp\nframes 10");
		Assert.NotNull(Play.Find("BonusDialog"));
		Assert.Equal(stars + 5, PlayerPrefs.GetInt("stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("challenge_level"));
		host.Run("click BonusDialogPlay\nframes 10");
		Assert.Equal("GameScene", Application.loadedLevelName);
		// This run ends by itself; from its results the menu goes to the store.
		host.Run("click 240 400\nuntil MenuButton\nclick MenuButton\nframes 10");
		Assert.Equal("StoreScene", Application.loadedLevelName);
	}
}
