// The example's GameScene and TutorialScene: the run, built from code as Unity's scene and prefabs
// would hold it (the host's part). Both scenes share one builder; the tutorial adds its stages and
// the parachute's overlay. Names that commands reach are unique among active objects (README).
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static class GameScenes
{
	/// <summary>The camera's half-height in world units; half-width is 0.6 of it (480 x 800).</summary>
	public const float ViewSize = 7f;

	public static void Register()
	{
		Engine.RegisterScene("GameScene", () => Build(false));
		Engine.RegisterScene("TutorialScene", () => Build(true));
	}

	/// <summary>
	/// Builds the run. Roots are made inactive, wired, then activated, so that Awake and OnEnable
	/// find their fields set, as in a loaded Unity scene (the stand-in also holds activation back
	/// until a scene's builder ends).
	/// </summary>
	private static void Build(bool tutorial)
	{
		List<GameObject> roots = new List<GameObject>();

		// The main camera follows the bunny along z (PlayerControll); CameraShake starts disabled.
		GameObject cameraObject = Obj("Main Camera", null, 0, 0, -10, false);
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = ViewSize;
		CameraShake shake = cameraObject.AddComponent<CameraShake>();
		shake.camTransform = cameraObject.transform;
		shake.enabled = false;
		roots.Add(cameraObject);

		// The HUD rides with the camera, a unit in front of it.
		GameObject hud = Obj("HUD", cameraObject, 0, 0, 1);
		TextMesh points = Label("PointsLabel", hud, -2.5f, 6.3f, "0");
		TextMesh height = Label("HeightLabel", hud, 2.5f, 6.3f, "0");
		TextMesh tapText = Label("TapText", hud, 0, -2, "Tap to start");

		GameObject trackBar = Obj("TrackBar", hud, 3.9f, 0);
		TrackBarController track = trackBar.AddComponent<TrackBarController>();
		track.track = Sprite("Track", trackBar);
		track.ball = Sprite("TrackBall", trackBar, 0, 4.5f);

		GameControllButton controlButton = Button("ControlButton", hud, -3.4f, -6.2f, 1.2f, 1.2f).gameObject.AddComponent<GameControllButton>();

		// The joystick (its area: a circle of radius world units) and the camera that shows it.
		GameObject joystickCamera = Obj("JoystickCamera", hud, 0, 0, 0, false);
		// Its centre is the screen pixel (120, 160); a finger 60 pixels off is a full drag.
		GameObject joystickObject = Sprite("Joystick", hud, -2.1f, -4.2f, 0, false);
		CNJoystick joystick = joystickObject.AddComponent<CNJoystick>();
		joystick.radius = 1.05f;

		// Pause: the button, its PauseControllre, and (GameScene only) the panel with replay.
		BoxCollider2D pauseBox = Button("PauseButton", hud, 3.4f, -6.2f, 1.2f, 1.2f);
		PauseControllre pauseControllre = pauseBox.gameObject.AddComponent<PauseControllre>();
		GamePauseButton pauseButton = pauseBox.gameObject.AddComponent<GamePauseButton>();
		pauseButton.pauseControllre = pauseControllre;
		if (!tutorial)
		{
			GameObject panel = Sprite("PausePanel", hud, 0, 0, 0, false);
			Label("PausedText", panel, 0, 2, "Paused");
			GameReplayButton replay = Button("ReplayButton", panel, 0, 0, 2, 1).gameObject.AddComponent<GameReplayButton>();
			replay.camera = camera;
			pauseButton.pausePanel = panel;
		}

		// The parachute's button: a 3D collider in the ray of a tap (OpenUpButtonScript raycasts).
		GameObject openUp = Sprite("OpenUpButton", hud, 0, -6.2f, 0, false);
		BoxCollider openUpBox = openUp.AddComponent<BoxCollider>();
		openUpBox.size = new Vector3(2.4f, 1.2f, 0.5f);
		openUpBox.isTrigger = true;
		Label("OpenUpText", openUp, 0, 0, "Open parachute");
		OpenUpButtonScript openUpScript = openUp.AddComponent<OpenUpButtonScript>();

		GameObject banner = Sprite("ChallengeDoneBanner", hud, 0, 3, 0, false);
		Label("ChallengeDoneText", banner, 0, 0, "Challenge done!");
		banner.AddComponent<GameChallengeDoneAnimation>();
		AnimationEvents.OnEnable(banner, 2f, "OnEndAnimation");

		GameObject tutor = null;
		if (tutorial)
		{
			tutor = Sprite("ParachuteTutor", hud, 0, 0, 0, false);
			Label("ParachuteTutorText", tutor, 0, 0, "Safe landing! Tap to keep your carrots and play");
			GameObject tutorialObject = Obj("Tutorial", hud);
			TutorialScript tutorialScript = tutorialObject.AddComponent<TutorialScript>();
			tutorialScript.mButton = pauseButton;
			tutorialScript.stages = new List<GameObject>();
			string[] hints =
			{
				"You are falling! Tap to go on",
				"Hold a finger where the bunny should fly",
				"Collect carrots: every fifth raises the multiplier",
				"Dodge ducks, rockets and anvils",
				"Open the parachute when its button appears",
			};
			for (int i = 0; i < hints.Length; i++)
			{
				GameObject stage = Sprite("Stage" + (i + 1), tutorialObject, 0, 1, 0, false);
				Label("Stage" + (i + 1) + "Text", stage, 0, 0, hints[i]);
				tutorialScript.stages.Add(stage);
			}
			// Placed by hand, as the tutorial's stages tell: carrots in the bunny's way below the
			// third stage and a duck to dodge below the fourth (ObjectGenerator starts far lower).
			GameObject course = Obj("TutorialCourse", null, 0, 0, -2530, false);
			for (int i = 0; i < 10; i++)
			{
				Carrot(course, 0, 0, 4 * i, "TutorialCarrot" + (i + 1));
			}
			GameObject duck = Duck("TutorialDuck", course);
			duck.transform.localPosition = new Vector3(0, 0, 200);
			roots.Add(course);
		}

		// The airplane the bunny jumps from (PlayerControll puts it at the start height).
		GameObject plane = Sprite("Plane", null, 0, 0, 0, false);
		roots.Add(plane);

		// The bunny: its collider, animators, magnet, balloon slots, contact listener, parachute,
		// collapse animation, and the generator that spawns ahead of its depth.
		GameObject bunny = Sprite("Bunny", null, 0, -8, -1000, false);
		bunny.tag = "bunny";
		bunny.AddComponent<Animator>();
		AnimationEvents.OnBool(bunny, "start", 1f, "EndJump");
		AnimationEvents.OnBool(bunny, "isDamage", 0.5f, "isDamage");
		CharacterController characterController = bunny.AddComponent<CharacterController>();
		characterController.radius = 0.5f;
		characterController.height = 1f;
		characterController.isTrigger = true;
		GameObject head = Sprite("Head", bunny, 0, 0.6f);
		GameObject bag = Sprite("Bag", bunny, 0, -0.3f, 0.1f);

		GameObject magnet = Obj("Magnet", bunny, 0, 0, 0, false);
		magnet.tag = "magnet";
		Trigger(magnet, 4f);

		GameObject baloonsObject = Obj("Baloons", bunny, 0, 1.2f);
		BaloonsScript baloons = baloonsObject.AddComponent<BaloonsScript>();
		baloons.baloons = Row("BaloonSlot", baloonsObject, 3, 0, false);

		GameObject contact = Obj("BunnyContact", bunny);
		contact.AddComponent<ContactListener>();
		Trigger(contact, 0.5f);

		GameObject parachute = Sprite("Parachute", bunny, 0, 1.5f, 0, false);
		ParashootController parashoot = parachute.AddComponent<ParashootController>();
		parashoot.tutor = tutor;
		AnimationEvents.OnEnable(parachute, 1f, "isParachute");
		openUpScript.parashoot = parachute;

		GameObject collapse = Sprite("BunnyCollapse", bunny, 0, 0, 0, false);
		BunnyCollapseScript collapseScript = collapse.AddComponent<BunnyCollapseScript>();
		collapseScript.gameObjectList = new List<GameObject> { head, bag };
		collapseScript.mainObj = bunny;
		AnimationEvents.OnEnable(collapse, 1f, "Dead");

		if (tutorial)
		{
			bunny.AddComponent<TutorialPlayerControll>();
		}
		PlayerControll player = bunny.AddComponent<PlayerControll>();
		player.joystick = joystick;
		player.label = points;
		player.magneet = magnet;
		player.heigth = height;
		player.tapText = tapText;
		player.plane = plane;
		player.joystickCamera = joystickCamera;
		player.bunnyCollapse = collapse;
		player.openUpButton = openUp;
		player.challengeAnimation = banner;
		player.shake = shake;
		player.animationHead = head.AddComponent<Animator>();
		player.animationBag = bag.AddComponent<Animator>();
		player.baloonsScript = baloons;
		player.mButton = controlButton;

		GameObject generatorObject = Obj("ObjectGenerator", bunny);
		Generator(generatorObject.AddComponent<ObjectGenerator>());
		roots.Add(bunny);

		// The land at the bottom, sized by the height, with one material per place.
		GameObject land = Obj("Land", null, 0, 0, 0, false);
		land.AddComponent<Renderer>();
		LandLogic landLogic = land.AddComponent<LandLogic>();
		landLogic.materials = new List<Material> { new Material("Island"), new Material("City"), new Material("Space") };
		roots.Add(land);

		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}

	/// <summary>A trigger sphere of radius r on go.</summary>
	private static SphereCollider Trigger(GameObject go, float r)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = r;
		sphere.isTrigger = true;
		return sphere;
	}

	/// <summary>A prefab root: built inactive, marked a template, then active for its copies.</summary>
	private static GameObject Prefab(string name, string tag)
	{
		GameObject go = Sprite(name, null, 0, 0, 0, false);
		if (tag != null)
		{
			go.tag = tag;
		}
		return go;
	}

	private static GameObject Done(GameObject prefab)
	{
		prefab.MarkPrefab();
		prefab.SetActive(true);
		return prefab;
	}

	/// <summary>A carrot (CarrotLogic) under parent, or a carrot prefab.</summary>
	private static GameObject Carrot(GameObject parent, float x, float y, float z, string name = "Carrot")
	{
		GameObject carrot = Sprite(name, parent, x, y, z, parent != null);
		carrot.tag = "carrot";
		carrot.AddComponent<Animator>();
		carrot.AddComponent<AudioSource>();
		Trigger(carrot, 0.6f);
		carrot.AddComponent<CarrotLogic>();
		AnimationEvents.OnBool(carrot, "isDestroy", 0.3f, "onDestroy");
		return carrot;
	}

	/// <summary>A carrot pattern: a CarrotGroupGameObject whose children are carrots.</summary>
	private static GameObject Group(string name, List<Vector3> places)
	{
		GameObject group = Obj(name, null, 0, 0, 0, false);
		for (int i = 0; i < places.Count; i++)
		{
			Carrot(group, places[i].x, places[i].y, places[i].z, name + "Carrot" + (i + 1));
		}
		group.AddComponent<CarrotGroupGameObject>();
		return Done(group);
	}

	/// <summary>Builds every prefab ObjectGenerator names, once each.</summary>
	private static void Generator(ObjectGenerator generator)
	{
		generator.myObjects = Done(Carrot(null, 0, 0, 0));

		GameObject golden = Prefab("GoldenCarrot", "golden_carrot");
		golden.AddComponent<Animator>();
		golden.AddComponent<AudioSource>();
		Trigger(golden, 0.6f);
		golden.AddComponent<GoldenCarrotLogic>();
		AnimationEvents.OnBool(golden, "isDestroy", 0.3f, "onDestroy");
		generator.goldenCarrot = Done(golden);

		generator.duck = Done(Duck("Duck", null));

		GameObject anvil = Prefab("Anvil", "nya");
		Trigger(anvil, 0.8f);
		anvil.AddComponent<NyaLogic>();
		generator.anvil = Done(anvil);

		GameObject explosion = Prefab("RocketExplotion", null);
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<RocketExplotion>();
		AnimationEvents.OnEnable(explosion, 0.5f, "onDestroy");
		Done(explosion);

		GameObject rocket = Prefab("Rocket", "rocket");
		rocket.AddComponent<AudioSource>();
		Trigger(rocket, 1f);
		rocket.AddComponent<RocketLogic>();
		GameObject rocketArea = Obj("RocketArea", rocket);
		Trigger(rocketArea, 1f);
		RocketAreaScript rocketAreaScript = rocketArea.AddComponent<RocketAreaScript>();
		rocketAreaScript.rocket = rocket;
		rocketAreaScript.explotion = explosion;
		NearMiss(rocket);
		generator.rocket = Done(rocket);

		GameObject magneet = Prefab("MagnetBonus", "magneet_bonus");
		Trigger(magneet, 1f);
		magneet.AddComponent<MagneetLogic>();
		magneet.AddComponent<MagneetContactScript>();
		generator.magneet = Done(magneet);

		// A helicopter: the near zone (tag heli_blades, shakes) and its deadly "blades".
		GameObject helicopter = Prefab("Helicopter", "heli_blades");
		Trigger(helicopter, 3f);
		helicopter.AddComponent<HelicopterGameObject>();
		GameObject blades = Sprite("blades", helicopter, 0, 0.5f);
		blades.tag = "heli_blades";
		BoxCollider bladesBox = blades.AddComponent<BoxCollider>();
		bladesBox.size = new Vector3(4f, 1f, 1.5f);
		bladesBox.isTrigger = true;
		generator.helicopter = Done(helicopter);

		GameObject baloon = Prefab("Baloon", "Baloon");
		Trigger(baloon, 1f);
		generator.baloon = Done(baloon);

		GameObject missile = Prefab("HomingMissile", "homing_missile");
		missile.AddComponent<AudioSource>();
		// Small: it homes until 10 units away, so only a bunny that keeps moving escapes it.
		Trigger(missile, 0.4f);
		missile.AddComponent<HomingRocketController>();
		generator.homingMissile = Done(missile);

		GameObject box = Prefab("RiddlerBox", "Riddler box");
		Trigger(box, 1f);
		box.AddComponent<BoxController>();
		generator.box = Done(box);

		GameObject flock = Obj("Flock", null, 0, 0, 0, false);
		flock.AddComponent<FlockController>();
		for (int i = 0; i < 3; i++)
		{
			GameObject stork = Sprite("Stork" + (i + 1), flock, 0, -1.5f * i, 2f * i);
			stork.tag = "Stork";
			Trigger(stork, 1f);
		}
		generator.flock = Done(flock);

		GameObject portal = Prefab("Portal", "portal");
		Trigger(portal, 1f);
		generator.portal = Done(portal);

		GameObject ufo = Prefab("Ufo", "ufo");
		ufo.AddComponent<AudioSource>();
		Trigger(ufo, 1f);
		ufo.AddComponent<UfoController>();
		generator.ufo = Done(ufo);

		// Carrot patterns, local places around the group's position, spread along z.
		List<Vector3> arrow = new List<Vector3>
		{
			new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 3), new Vector3(-0.8f, 0.8f, 3),
			new Vector3(1.6f, 1.6f, 6), new Vector3(-1.6f, 1.6f, 6),
		};
		generator.carrotGroup1 = Group("CarrotGroup1", arrow);
		List<Vector3> line = new List<Vector3>();
		for (int i = 0; i < 6; i++)
		{
			line.Add(new Vector3(0, 0, 3 * i));
		}
		generator.carrotGroup2 = Group("CarrotGroup2", line);
		// A lemniscate (figure eight) over 200 units; ObjectGenerator anchors it at (1, 9).
		List<Vector3> eight = new List<Vector3>();
		for (int i = 0; i < 20; i++)
		{
			float t = 2 * Mathf.PI * i / 20;
			float d = 1 + Mathf.Sin(t) * Mathf.Sin(t);
			eight.Add(new Vector3(3 * Mathf.Cos(t) / d - 1, 3 * Mathf.Sin(t) * Mathf.Cos(t) / d - 9, 10 * i));
		}
		generator.LemniscateGroup = Group("LemniscateGroup", eight);
		// Four sticks: horizontal, vertical and the two diagonals, 5 carrots 2 units apart in z.
		Vector2[] directions = { new Vector2(1, 0), new Vector2(0, 1), new Vector2(0.7f, 0.7f), new Vector2(0.7f, -0.7f) };
		generator.carrotSticks = new List<GameObject>();
		for (int s = 0; s < 4; s++)
		{
			List<Vector3> stick = new List<Vector3>();
			for (int i = 0; i < 5; i++)
			{
				stick.Add(new Vector3(directions[s].x * (i - 2), directions[s].y * (i - 2), 2 * i));
			}
			generator.carrotSticks.Add(Group("CarrotSticks" + (s + 1), stick));
		}
	}

	/// <summary>
	/// A duck: the body (tag duck), its hit area (DuckAreaScript) and a near-miss zone (collapse);
	/// under parent, or inactive for a prefab.
	/// </summary>
	private static GameObject Duck(string name, GameObject parent)
	{
		GameObject duck = Sprite(name, parent, 0, 0, 0, parent != null);
		duck.tag = "duck";
		duck.AddComponent<AudioSource>();
		Trigger(duck, 0.8f);
		duck.AddComponent<DuckLogic>();
		GameObject duckArea = Sprite("DuckArea", duck);
		duckArea.AddComponent<Animator>();
		duckArea.AddComponent<AudioSource>();
		Trigger(duckArea, 0.8f);
		duckArea.AddComponent<DuckAreaScript>().mainObject = duck;
		AnimationEvents.OnBool(duckArea, "isDead", 0.5f, "onDead");
		NearMiss(duck);
		return duck;
	}

	/// <summary>A near-miss zone (tag collapse): passing close shakes the camera (a dodge).</summary>
	private static void NearMiss(GameObject hazard)
	{
		GameObject zone = Obj("NearMiss", hazard);
		zone.tag = "collapse";
		Trigger(zone, 2.5f);
	}
}
