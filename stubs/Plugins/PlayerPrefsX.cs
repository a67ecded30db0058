// Stand-in for PlayerPrefsX, a community script (not its code): bools kept as PlayerPrefs ints 1/0.
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
		return true;
	}

	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue;
	}
}
