using UnityEngine;

/// <summary>
/// Place 1, bought with stars. DialogLevelScript sets isBought when it buys the place.
/// </summary>
public class SecondPlaceButton : PlaceButton {

	public static bool isBought = false;

	private static readonly string KEY = "place_1";

	// Use this for initialization
	void Start () {
		isBought = PlayerPrefsX.GetBool(KEY, false);
	}

	protected override int Place()
	{
		return 1;
	}

	protected override bool IsBought()
	{
		return isBought;
	}

	protected override string Key()
	{
		return KEY;
	}
}
