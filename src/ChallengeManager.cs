using UnityEngine;

/// <summary>
/// Lazy singleton for the challenge levels: each level has three conditions, and once all three
/// are done the level goes up by one. The level and each condition's state are kept in
/// PlayerPrefs.
/// </summary>
public class ChallengeManager {
	private static ChallengeManager _instance;

	private static readonly string LEVEL_KEY = "challenge_level";

	/// <summary>
	/// Set when a condition is done for the first time; the run shows the banner and clears it.
	/// </summary>
	public bool isChange;

	/// <summary>
	/// Set when the level goes up; the results screen plays the level-up animation and clears it.
	/// </summary>
	public bool isLevelUp;

	public static ChallengeManager Instance() {
		if (_instance == null) {
			_instance = new ChallengeManager();
		}
		return _instance;
	}

	private ChallengeManager() {
		isChange = false;
		isLevelUp = false;
	}

	public int GetCurrentLevel() {
		return PlayerPrefs.GetInt(LEVEL_KEY, 0);
	}

	/// <summary>
	/// Marks condition i (0 to 2) of the current level done. Repeats change nothing.
	/// </summary>
	public void SetCompleteChallengeCondition(int i) {
		string key = DoneKey(GetCurrentLevel(), i);
		if (!PlayerPrefsX.GetBool(key, false)) {
			PlayerPrefsX.SetBool(key, true);
			isChange = true;
		}
	}

	/// <summary>
	/// Saves the progress of condition i of the current level.
	/// </summary>
	public void SetPercentChallengeCondition(int i, int percent) {
		PlayerPrefs.SetInt("challenge_" + GetCurrentLevel() + "_percent_" + i, percent);
	}

	/// <summary>
	/// Once the three conditions of the current level are done, moves to the next level, whose
	/// conditions have keys of their own and so start undone.
	/// </summary>
	public void CheckChallenge() {
		int level = GetCurrentLevel();
		for (int i = 0; i < 3; i++) {
			if (!PlayerPrefsX.GetBool(DoneKey(level, i), false)) {
				return;
			}
		}
		PlayerPrefs.SetInt(LEVEL_KEY, level + 1);
		isLevelUp = true;
	}

	private static string DoneKey(int level, int i) {
		return "challenge_" + level + "_done_" + i;
	}
}
