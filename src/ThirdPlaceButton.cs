using UnityEngine;

/// <summary>
/// Place 2, bought with stars. DialogLevelScript sets isBought when it buys the place.
/// </summary>
public class ThirdPlaceButton : PlaceButton {

	public static bool isBought = false;

	private static readonly string KEY = "place_2";

	// Use this for initialization
	void Start () {
		isBought = PlayerPrefsX.GetBool(KEY, false);
	}

	protected override int Place()
	{
		return 2;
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
