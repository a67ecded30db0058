using UnityEngine;

/// <summary>
/// Place 0, owned from the start.
/// </summary>
public class FirstPlaceButton : PlaceButton {

	protected override int Place()
	{
		return 0;
	}

	protected override bool IsBought()
	{
		return true;
	}

	protected override string Key()
	{
		return "place_0";
	}
}
