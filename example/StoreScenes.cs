// The example's StoreScene and WellDoneScene, built from code: the host's part, standing in for the
// scenes Unity's editor would hold. Every tappable object has its own cell of a 6 x 10 grid of
// one world unit (x -2.5 .. 2.5, y 4.5 .. -4.5; camera orthographic size 5 at 480 x 800), so no
// two colliders overlap and Physics2D.OverlapPoint always finds the one meant.
// Objects whose scripts read their fields in Awake or OnEnable are built inactive, wired, and only
// then activated.
using System.Collections.Generic;
using UnityEngine;

public static class StoreScenes
{
	public static void Register()
	{
		Engine.RegisterScene("StoreScene", BuildStore);
		Engine.RegisterScene("WellDoneScene", BuildWellDone);
	}

	// StoreScene
	// y  4.5  tabs Head Body Bag | SoundButton | VideoButton | VKButton
	// y  3.5  item level rows 1..3 | Carrots and Stars labels
	// y  2.5  skin slots 1..n
	// y  1.5  place buttons First Second Third
	// y  0.5  conversion: more, less, convert | its labels
	// y -0.5  rate dialog: rate, cancel
	// y -1.5  dialogs: LevelDialogPlay LevelDialog SkinDialogBuy SkinDialog BuyDialogBuy BuyDialog
	// y -2.5  bonus dialog: question, play, close
	// y -3.5  bonus dialog: the bonuses
	// y -4.5  the "not enough" dialog (text only)
	static void BuildStore()
	{
		SceneKit.MainCamera();

		TextMesh carrots = SceneKit.Label("Carrots", null, 1.5f, 3.5f);
		TextMesh stars = SceneKit.Label("Stars", null, 2.5f, 3.5f);

		// Dialogs first: the store's scripts point at them.
		GameObject notEnough = SceneKit.Label("NotEnoughDialog", null, 0, -4.5f, "Not enough carrots").gameObject;
		notEnough.SetActive(false);

		GameObject bonusDialog = BuildBonusDialog().gameObject;
		DialogBuyScript buyDialog = BuildBuyDialog();
		DialogBuySkin skinDialog = BuildSkinDialog();
		DialogLevelScript levelDialog = BuildLevelDialog(bonusDialog);

		// Item levels.
		GameObject storeItems = SceneKit.Obj("StoreItems", null, 0, 0, 0, false);
		StoreItemsScript items = storeItems.AddComponent<StoreItemsScript>();
		items.headTab = SceneKit.Button("StoreTabHead", storeItems, -2.5f, 4.5f, 0.8f, 0.8f);
		items.bodyTab = SceneKit.Button("StoreTabBody", storeItems, -1.5f, 4.5f, 0.8f, 0.8f);
		items.bagTab = SceneKit.Button("StoreTabBag", storeItems, -0.5f, 4.5f, 0.8f, 0.8f);
		items.rows = new List<BoxCollider2D>();
		items.labels = new List<TextMesh>();
		items.boughtMarks = new List<GameObject>();
		for (int i = 0; i < GameBussinesManager.Instance().storeItems.Count; i++)
		{
			string name = "StoreRow" + (i + 1);
			BoxCollider2D row = SceneKit.Button(name, storeItems, -2.5f + i, 3.5f, 0.8f, 0.8f);
			items.rows.Add(row);
			items.labels.Add(SceneKit.Label(name + "Label", row.gameObject, 0, 0));
			items.boughtMarks.Add(SceneKit.Sprite(name + "Bought", row.gameObject, 0, 0.3f, 0, false));
		}
		items.carrotsLabel = carrots;
		items.starsLabel = stars;
		items.dialogBuy = buyDialog.gameObject;

		// Colour skins: as many slots as the longest list of skins.
		ClothesList clothes = GameBussinesManager.Instance().clothesList;
		int skinCount = Mathf.Max(clothes.clothing_head.Count, Mathf.Max(clothes.clothing_body.Count, clothes.clothing_bag.Count));
		GameObject skinsObject = SceneKit.Obj("Skins", null, 0, 0, 0, false);
		SkinsScript skins = skinsObject.AddComponent<SkinsScript>();
		skins.slots = new List<BoxCollider2D>();
		skins.labels = new List<TextMesh>();
		skins.wornMarks = new List<GameObject>();
		skins.headSprites = Blanks(clothes.clothing_head.Count);
		skins.bodySprites = Blanks(clothes.clothing_body.Count);
		skins.bagSprites = Blanks(clothes.clothing_bag.Count);
		for (int i = 0; i < skinCount; i++)
		{
			string name = "Skin" + (i + 1);
			BoxCollider2D slot = SceneKit.Button(name, skinsObject, -2.5f + i, 2.5f, 0.8f, 0.8f);
			skins.slots.Add(slot);
			skins.labels.Add(SceneKit.Label(name + "Label", slot.gameObject, 0, 0));
			skins.wornMarks.Add(SceneKit.Sprite(name + "Worn", slot.gameObject, 0, 0.3f, 0, false));
		}
		skins.dialogBuySkin = skinDialog;
		skinDialog.skinsScript = skins;

		// Places.
		AddPlaceButton<FirstPlaceButton>("FirstPlaceButton", -2.5f, levelDialog);
		AddPlaceButton<SecondPlaceButton>("SecondPlaceButton", -1.5f, levelDialog);
		AddPlaceButton<ThirdPlaceButton>("ThirdPlaceButton", -0.5f, levelDialog);

		// Stars to carrots.
		GameObject conversionObject = SceneKit.Obj("Conversion", null, 0, 0, 0, false);
		СonversionStarsToCarrots conversion = conversionObject.AddComponent<СonversionStarsToCarrots>();
		conversion.increaseButton = SceneKit.Button("ConvertMore", conversionObject, -2.5f, 0.5f, 0.8f, 0.8f);
		conversion.decreaseButton = SceneKit.Button("ConvertLess", conversionObject, -1.5f, 0.5f, 0.8f, 0.8f);
		conversion.convertButton = SceneKit.Button("ConvertButton", conversionObject, -0.5f, 0.5f, 0.8f, 0.8f);
		conversion.starsCout = SceneKit.Label("ConvertStars", conversionObject, 0.5f, 0.5f);
		conversion.result = SceneKit.Label("ConvertCarrots", conversionObject, 1.5f, 0.5f);

		// Sound, video for stars, VK.
		BoxCollider2D soundButton = SceneKit.Button("SoundButton", null, 0.5f, 4.5f, 0.8f, 0.8f, false);
		soundButton.gameObject.AddComponent<SoundButton>().label = SceneKit.Label("SoundLabel", soundButton.gameObject, 0, -0.3f);
		BoxCollider2D videoButton = SceneKit.Button("VideoButton", null, 1.5f, 4.5f, 0.8f, 0.8f, false);
		videoButton.gameObject.AddComponent<VideoShowButton>();
		SceneKit.Label("VideoButtonLabel", videoButton.gameObject, 0, -0.3f, "Stars for a video");
		BoxCollider2D vkButton = SceneKit.Button("VKButton", null, 2.5f, 4.5f, 0.8f, 0.8f, false);
		vkButton.gameObject.AddComponent<VKButton>();

		// The rate dialog is up when the store opens; while it is, the VK button's collider is off.
		GameObject rateObject = SceneKit.Obj("RateDialog", null, 0, -0.5f, 0, false);
		SceneKit.Label("RateText", rateObject, 1, 0, "Rate the game?");
		RateDialog rate = rateObject.AddComponent<RateDialog>();
		rate.rateButton = SceneKit.Button("RateButton", rateObject, -1.5f, 0, 0.8f, 0.8f);
		rate.cancelButton = SceneKit.Button("CancelButton", rateObject, -0.5f, 0, 0.8f, 0.8f);
		rate.button = vkButton.gameObject;

		// Each dialog hides the others when it opens; index 4 is the "not enough" dialog.
		buyDialog.dialogs = new List<GameObject> { skinDialog.gameObject, levelDialog.gameObject, bonusDialog, rateObject, notEnough };
		skinDialog.dialogs = new List<GameObject> { buyDialog.gameObject, levelDialog.gameObject, bonusDialog, rateObject, notEnough };
		levelDialog.dialogs = new List<GameObject> { buyDialog.gameObject, skinDialog.gameObject, bonusDialog, rateObject, notEnough };

		storeItems.SetActive(true);
		skinsObject.SetActive(true);
		conversionObject.SetActive(true);
		soundButton.gameObject.SetActive(true);
		videoButton.gameObject.SetActive(true);
		vkButton.gameObject.SetActive(true);
		rateObject.SetActive(true);
	}

	static void AddPlaceButton<T>(string name, float x, DialogLevelScript levelDialog) where T : PlaceButton
	{
		BoxCollider2D button = SceneKit.Button(name, null, x, 1.5f, 0.8f, 0.8f, false);
		button.gameObject.AddComponent<T>().dialogLevel = levelDialog;
		button.gameObject.SetActive(true);
	}

	/// <summary>The item level dialog: its own collider closes it.</summary>
	static DialogBuyScript BuildBuyDialog()
	{
		GameObject root = SceneKit.Button("BuyDialog", null, 2.5f, -1.5f, 0.8f, 0.8f, false).gameObject;
		DialogBuyScript dialog = root.AddComponent<DialogBuyScript>();
		dialog.buyCollider = SceneKit.Button("BuyDialogBuy", root, -1, 0, 0.8f, 0.8f);
		dialog.titleLabel = SceneKit.Label("BuyDialogTitle", root, -2, -1);
		dialog.priceLabel = SceneKit.Label("BuyDialogPrice", root, -2, -1.3f);
		dialog.valueLabel = SceneKit.Label("BuyDialogValue", root, -2, -1.6f);
		dialog.spriteRenderer = SceneKit.Sprite("BuyDialogImage", root, -3, -1).GetComponent<SpriteRenderer>();
		dialog.sprite1 = SceneKit.Blank;
		dialog.sprite2 = SceneKit.Blank;
		// The life icons are off until a helmet's dialog turns them on.
		dialog.life1 = SceneKit.Sprite("BuyDialogLife1", root, -4, -1, 0, false);
		dialog.life2 = SceneKit.Sprite("BuyDialogLife2", root, -4, -1.3f, 0, false);
		dialog.life3 = SceneKit.Sprite("BuyDialogLife3", root, -4, -1.6f, 0, false);
		return dialog;
	}

	/// <summary>The skin dialog: its own collider closes it.</summary>
	static DialogBuySkin BuildSkinDialog()
	{
		GameObject root = SceneKit.Button("SkinDialog", null, 0.5f, -1.5f, 0.8f, 0.8f, false).gameObject;
		DialogBuySkin dialog = root.AddComponent<DialogBuySkin>();
		dialog.buyCollider = SceneKit.Button("SkinDialogBuy", root, -1, 0, 0.8f, 0.8f);
		dialog.title = SceneKit.Label("SkinDialogTitle", root, -1, -1);
		dialog.discription = SceneKit.Label("SkinDialogText", root, -1, -1.3f);
		dialog.price = SceneKit.Label("SkinDialogPrice", root, -1, -1.6f);
		dialog.skin = SceneKit.Sprite("SkinDialogImage", root, -2, -1);
		return dialog;
	}

	/// <summary>The place dialog: its own collider closes it; play buys the place or plays it.</summary>
	static DialogLevelScript BuildLevelDialog(GameObject bonusDialog)
	{
		GameObject root = SceneKit.Button("LevelDialog", null, -1.5f, -1.5f, 0.8f, 0.8f, false).gameObject;
		DialogLevelScript dialog = root.AddComponent<DialogLevelScript>();
		dialog.playButtonCollider = SceneKit.Button("LevelDialogPlay", root, -1, 0, 0.8f, 0.8f);
		dialog.spriteRenderer = dialog.playButtonCollider.GetComponent<SpriteRenderer>();
		dialog.spriteBought = new Sprite();
		dialog.spritePlay = new Sprite();
		dialog.nameText = SceneKit.Label("LevelDialogName", root, 0, -1);
		dialog.heightText = SceneKit.Label("LevelDialogHeight", root, 0, -1.3f);
		dialog.moneyFrame = SceneKit.Sprite("LevelDialogPriceFrame", root, 0, -1.6f);
		dialog.moneyText = SceneKit.Label("LevelDialogPrice", dialog.moneyFrame, 0, 0);
		dialog.obstacles = new List<GameObject>();
		for (int i = 0; i < 8; i++)
		{
			dialog.obstacles.Add(SceneKit.Sprite("LevelObstacle" + (i + 1), root, i * 0.3f, -2, 0, false));
		}
		dialog.sprites = Blanks(4);
		dialog.bonusDialog = bonusDialog;
		return dialog;
	}

	/// <summary>
	/// The bonus dialog (both scenes), inactive: close (its own collider), play, the question video
	/// and one button per bonus ObjectGenerator reads (activeBonuses 0 to 4).
	/// </summary>
	static DialogBonusScript BuildBonusDialog()
	{
		GameObject root = SceneKit.Button("BonusDialog", null, 2.5f, -2.5f, 0.8f, 0.8f, false).gameObject;
		DialogBonusScript dialog = root.AddComponent<DialogBonusScript>();
		dialog.playButton = SceneKit.Button("BonusDialogPlay", root, -1, 0, 0.8f, 0.8f);
		dialog.questionButton = SceneKit.Button("BonusDialogQuestion", root, -2, 0, 0.8f, 0.8f);
		dialog.bonuses = new List<BoxCollider2D>();
		dialog.marks = new List<GameObject>();
		string[] names = { "BonusGolden", "BonusBox", "BonusMagnet", "BonusBalloons", "BonusShield" };
		for (int i = 0; i < names.Length; i++)
		{
			BoxCollider2D bonus = SceneKit.Button(names[i], root, -5 + i, -1, 0.8f, 0.8f);
			dialog.bonuses.Add(bonus);
			dialog.marks.Add(SceneKit.Sprite(names[i] + "Chosen", bonus.gameObject, 0, 0.3f, 0, false));
		}
		return dialog;
	}

	static List<Sprite> Blanks(int n)
	{
		List<Sprite> list = new List<Sprite>();
		for (int i = 0; i < n; i++)
		{
			list.Add(new Sprite());
		}
		return list;
	}

	// WellDoneScene
	// y  1.5  LevelUp (inactive; 2 x 2)
	// y  0.5 .. -1  the result labels, lives and stars (ResultGui)
	// y -2.5, -3.5  bonus dialog (inactive)
	// y -4.5  MenuButton, ReplayButton (ResultButtons)
	static void BuildWellDone()
	{
		SceneKit.MainCamera();

		DialogBonusScript bonusDialog = BuildBonusDialog();

		// Shared by both panels: the result labels and the buttons.
		GameObject gui = SceneKit.Obj("ResultGui", null, 0, 0, 0, false);
		TextMesh landing = SceneKit.Label("LandingResult", gui, -2, 0.5f);
		TextMesh lifes = SceneKit.Label("LifesResult", gui, -1, 0.5f);
		TextMesh golden = SceneKit.Label("GoldenResult", gui, 0, 0.5f);
		TextMesh goldenCount = SceneKit.Label("GoldenCountResult", gui, 1, 0.5f);
		TextMesh carrot = SceneKit.Label("CarrotResult", gui, -2, 0);
		TextMesh carrotCount = SceneKit.Label("CarrotCountResult", gui, -1, 0);
		TextMesh total = SceneKit.Label("TotalResult", gui, 0, 0);
		List<GameObject> lives = SceneKit.Row("Life", gui, 3, -0.5f);
		List<GameObject> stars = SceneKit.Row("Star", gui, 3, -1);
		GameObject victory = SceneKit.Sprite("VictoryMark", gui, 2, -0.5f);

		GameObject buttons = SceneKit.Obj("ResultButtons", null, 0, 0, 0, false);
		GameObject menuButton = SceneKit.Button("MenuButton", buttons, -1, -4.5f, 0.8f, 0.8f).gameObject;
		GameObject replayButton = SceneKit.Button("ReplayButton", buttons, 1, -4.5f, 0.8f, 0.8f).gameObject;

		GameObject levelUp = SceneKit.Button("LevelUp", null, 0, 1.5f, 2, 2, false).gameObject;
		levelUp.AddComponent<GAFMovieClip>();
		LevelUpScript levelUpScript = levelUp.AddComponent<LevelUpScript>();

		MenuScript menu = menuButton.AddComponent<MenuScript>();
		menu.gui = gui;
		menu.levelUp = levelUp;
		menu.levelUpScript = levelUpScript;
		ReplayButtonScript replay = replayButton.AddComponent<ReplayButtonScript>();
		replay.gui = gui;
		replay.levelUp = levelUp;
		replay.levelUpScript = levelUpScript;
		replay.bonusDialog = bonusDialog.gameObject;
		replay.menuButton = menuButton;
		// Closing the bonus dialog here brings back what the replay button hid.
		bonusDialog.showOnClose = new List<GameObject> { gui, menuButton, replayButton };

		// Won: the place's landing animation, then at its frame 45 the labels and buttons; the
		// animation then loops its frames 60 to 120.
		GameObject won = SceneKit.Obj("WonPanel", null, 0, 0, 0, false);
		SafeLandingController safe = won.AddComponent<SafeLandingController>();
		safe.animations = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject animation = SceneKit.Sprite("WonAnimation" + (i + 1), won, 0, 2.5f, 0, false);
			animation.AddComponent<GAFMovieClip>();
			animation.AddComponent<AnimationLoopScript>();
			safe.animations.Add(animation);
		}
		safe.buttons = buttons;
		safe.gui = gui;
		safe.safeLandingResult = landing;
		safe.lifesResult = lifes;
		safe.goldenCarrotResult = golden;
		safe.goldenCarrotCountResult = goldenCount;
		safe.carrotResult = carrot;
		safe.carrotCountResult = carrotCount;
		safe.totalResult = total;
		safe.life1 = lives[0];
		safe.life2 = lives[1];
		safe.life3 = lives[2];
		safe.star1 = stars[0];
		safe.star2 = stars[1];
		safe.star3 = stars[2];

		// Lost: the falling bunny, the labels and buttons at once, no victory mark.
		GameObject lose = SceneKit.Obj("LostPanel", null, 0, 0, 0, false);
		LoseController lost = lose.AddComponent<LoseController>();
		lost.fallingPlayer = SceneKit.Sprite("FallingPlayer", lose, 0, 2.5f, 0, false);
		lost.buttons = buttons;
		lost.gui = gui;
		lost.safeLandingResult = landing;
		lost.lifesResult = lifes;
		lost.goldenCarrotResult = golden;
		lost.goldenCarrotCountResult = goldenCount;
		lost.carrotResult = carrot;
		lost.carrotCountResult = carrotCount;
		lost.totalResult = total;
		lost.life1 = lives[0];
		lost.life2 = lives[1];
		lost.life3 = lives[2];
		lost.star1 = stars[0];
		lost.star2 = stars[1];
		lost.star3 = stars[2];
		lost.vGameObject = victory;

		WelldoneController controller = SceneKit.Obj("WelldoneController").AddComponent<WelldoneController>();
		controller.won = won;
		controller.lose = lose;
	}
}
