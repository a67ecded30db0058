using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Lazy singleton holding the game's data, read from Resources/json on creation, and the player's
/// saved state: carrots, stars, item levels, bought items and worn skins. Every change is written
/// to PlayerPrefs at once.
/// </summary>
public class GameBussinesManager {
	private static GameBussinesManager _instance;

	private static readonly string CARROTS_KEY = "carrots";
	private static readonly string STARS_KEY = "stars";
	private static readonly string CURRENT_HEAD_KEY = "key_head";
	private static readonly string CURRENT_BODY_KEY = "key_body";
	private static readonly string CURRENT_PARACHUTE_KEY = "key_parachute";
	private static readonly string HEAD_SKIN_KEY = "skin_head";
	private static readonly string BODY_SKIN_KEY = "skin_body";
	private static readonly string BAG_SKIN_KEY = "skin_bag";

	public ChallengesList challengesList;
	public LevelList levelList;
	public ClothesList clothesList;
	public PlaceList placeList;

	/// <summary>
	/// One per level row; row i holds whether level i of the helmet, shirt and backpack is bought.
	/// </summary>
	public List<StoreItem> storeItems;

	/// <summary>
	/// Set by the place dialog; not saved.
	/// </summary>
	public int currentPlace;

	/// <summary>
	/// Set by the store row that opens the buy dialog.
	/// </summary>
	public int currentListPosition;

	public int currentHeadSkin { get; private set; }
	public int currentBodySkin { get; private set; }
	public int currentBagSkin { get; private set; }

	private int carrots;
	private int stars;
	private int headItemLevel;
	private int bodyItemLevel;
	private int bagItemLevel;

	public static GameBussinesManager Instance() {
		if (_instance == null) {
			_instance = new GameBussinesManager();
		}
		return _instance;
	}

	private GameBussinesManager() {
		challengesList = JsonConvert.DeserializeObject<ChallengesList>(LoadText("json/challenges"));
		levelList = JsonConvert.DeserializeObject<LevelList>(LoadText("json/levels"));
		clothesList = JsonConvert.DeserializeObject<ClothesList>(LoadText("json/clothes"));
		placeList = JsonConvert.DeserializeObject<PlaceList>(LoadText("json/places"));

		carrots = PlayerPrefs.GetInt(CARROTS_KEY, 0);
		stars = PlayerPrefs.GetInt(STARS_KEY, 0);
		headItemLevel = PlayerPrefs.GetInt(CURRENT_HEAD_KEY, 0);
		bodyItemLevel = PlayerPrefs.GetInt(CURRENT_BODY_KEY, 0);
		bagItemLevel = PlayerPrefs.GetInt(CURRENT_PARACHUTE_KEY, 0);
		currentHeadSkin = PlayerPrefs.GetInt(HEAD_SKIN_KEY, 0);
		currentBodySkin = PlayerPrefs.GetInt(BODY_SKIN_KEY, 0);
		currentBagSkin = PlayerPrefs.GetInt(BAG_SKIN_KEY, 0);

		storeItems = new List<StoreItem>();
		for (int i = 0; i < levelList.levels_head.Count; i++) {
			storeItems.Add(new StoreItem(i));
		}
	}

	private static string LoadText(string path) {
		TextAsset asset = Resources.Load(path) as TextAsset;
		return asset.text;
	}

	public int GetCarrotsCout() {
		return carrots;
	}

	public void IncreaseCarrots(int count) {
		carrots += count;
		PlayerPrefs.SetInt(CARROTS_KEY, carrots);
	}

	public void DecreaseCarrots(int count) {
		carrots -= count;
		PlayerPrefs.SetInt(CARROTS_KEY, carrots);
	}

	public int GetStarsCount() {
		return stars;
	}

	public void IncreaseStars(int count) {
		stars += count;
		PlayerPrefs.SetInt(STARS_KEY, stars);
	}

	public void DecreaseStars(int count) {
		stars -= count;
		PlayerPrefs.SetInt(STARS_KEY, stars);
	}

	public void SetHeadItemLevel(int level) {
		headItemLevel = level;
		PlayerPrefs.SetInt(CURRENT_HEAD_KEY, level);
	}

	public void SetBodyItemLevel(int level) {
		bodyItemLevel = level;
		PlayerPrefs.SetInt(CURRENT_BODY_KEY, level);
	}

	public void SetBagItemLevel(int level) {
		bagItemLevel = level;
		PlayerPrefs.SetInt(CURRENT_PARACHUTE_KEY, level);
	}

	public void SetCurrentHeadSkin(int skin) {
		currentHeadSkin = skin;
		PlayerPrefs.SetInt(HEAD_SKIN_KEY, skin);
	}

	public void SetCurrentBodySkin(int skin) {
		currentBodySkin = skin;
		PlayerPrefs.SetInt(BODY_SKIN_KEY, skin);
	}

	public void SetCurrentBagSkin(int skin) {
		currentBagSkin = skin;
		PlayerPrefs.SetInt(BAG_SKIN_KEY, skin);
	}

	/// <summary>
	/// The helmet level's lives.
	/// </summary>
	public int GetLifesCount() {
		return levelList.levels_head[headItemLevel].life;
	}

	/// <summary>
	/// The jump height: the shirt level's height, capped by the current place's maximum.
	/// </summary>
	public int GetCurrentHeight() {
		return Mathf.Min(levelList.levels_body[bodyItemLevel].height, placeList.island_place[currentPlace].height_max);
	}

	/// <summary>
	/// The backpack level's max_height: the parachute can be opened below it.
	/// </summary>
	public int getCurrentStartParashootHeight() {
		return levelList.levels_bag[bagItemLevel].max_height;
	}

	/// <summary>
	/// The backpack level's min_height: falling below it without a parachute is fatal.
	/// </summary>
	public int getCurrentEndParashootHeight() {
		return levelList.levels_bag[bagItemLevel].min_height;
	}
}

/// <summary>
/// Whether one level of the helmet, shirt and backpack is bought, saved at once. Level 0 is
/// owned from the start.
/// </summary>
public class StoreItem {
	private string hemletKey;
	private string bodyKey;
	private string bagKey;

	private bool isBoughtHemlet;
	private bool isBoughtBody;
	private bool isBoughtBag;

	public StoreItem(int position) {
		hemletKey = "bought_hemlet_" + position;
		bodyKey = "bought_body_" + position;
		bagKey = "bought_bag_" + position;
		isBoughtHemlet = PlayerPrefsX.GetBool(hemletKey, position == 0);
		isBoughtBody = PlayerPrefsX.GetBool(bodyKey, position == 0);
		isBoughtBag = PlayerPrefsX.GetBool(bagKey, position == 0);
	}

	public bool GetIsBoughtHemlet() {
		return isBoughtHemlet;
	}

	public void SetIsBoughtHemlet(bool isBought) {
		isBoughtHemlet = isBought;
		PlayerPrefsX.SetBool(hemletKey, isBought);
	}

	public bool GetIsBoughtBody() {
		return isBoughtBody;
	}

	public void SetIsBoughtBody(bool isBought) {
		isBoughtBody = isBought;
		PlayerPrefsX.SetBool(bodyKey, isBought);
	}

	public bool GetIsBoughtBag() {
		return isBoughtBag;
	}

	public void SetIsBoughtBag(bool isBought) {
		isBoughtBag = isBought;
		PlayerPrefsX.SetBool(bagKey, isBought);
	}
}

// The data in Resources/json; field names are the files' keys.

public class ChallengesList {
	public List<Challenge> challenges;
}

/// <summary>
/// A challenge level's three conditions. The *_condition strings are PlayerPrefs keys under which
/// the scripts keep progress that spans runs.
/// </summary>
public class Challenge {
	public string first_condition;
	public int first_condition_value;
	public string second_condition;
	public int second_condition_value;
	public int second_condition_value_next;
	public int third_condition_value;
}

public class LevelList {
	public List<HeadLevel> levels_head;
	public List<BodyLevel> levels_body;
	public List<BagLevel> levels_bag;
}

public class HeadLevel {
	public int price;
	public int life;
}

public class BodyLevel {
	public int price;
	public int height;
}

public class BagLevel {
	public int price;
	public int min_height;
	public int max_height;
}

public class ClothesList {
	public List<Сlothes> clothing_head;
	public List<Сlothes> clothing_body;
	public List<Сlothes> clothing_bag;
}

/// <summary>
/// A colour skin; animation is the bunny animator's state that shows it.
/// </summary>
public class Сlothes {
	public string name;
	public string discription;
	public int price;
	public string animation;
}

public class PlaceList {
	public List<Place> island_place;
}

public class Place {
	public string name;
	public int price;
	public int height_max;
}
