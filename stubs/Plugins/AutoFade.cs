// Stand-in for AutoFade, a community script (not its code): LoadLevel loads the level once the
// fade-out time has passed, in scaled time as the original's coroutine counts it; calls made while
// a fade runs (until the fade-in time after the load) are ignored, as in the original. No drawing.
using UnityEngine;

public static class AutoFade
{
	private static bool fading;

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (fading)
		{
			return;
		}
		fading = true;
		Engine.After(fadeOutTime, () =>
		{
			Application.LoadLevel(levelName);
			Engine.After(fadeInTime, () => fading = false);
		});
	}

	internal static void ResetState()
	{
		fading = false;
	}
}
