/*
 * Keeps a set of balloon objects that are switched on one at a time as balloons are collected. On
 * challenge level 4 it also counts every collected balloon toward that challenge's first condition
 * and saves the running total in PlayerPrefs. Start must run before EnableBaloon, because
 * EnableBaloon uses the cached challengeManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaloonsScript : MonoBehaviour {
    public List<GameObject> baloons;
    private int allCount;
    private ChallengeManager challengeManager;

    // Use this for initialization
    private void Start() {
        challengeManager = ChallengeManager.Instance();
        // Only level 4 restores the saved total; on other levels allCount stays 0.
        if (challengeManager.GetCurrentLevel() == 4) {
            allCount = PlayerPrefs.GetInt(GameBussinesManager.Instance().challengesList.challenges[4].first_condition, 0);
        }
    }

    public int GetCount() {
        int count = 0;
        for (int i = 0; i < baloons.Count; i++) {
            if (baloons[i].activeSelf) {
                count++;
            }
        }
        return count;
    }

    public void EnableBaloon(Color color) {
        if (challengeManager.GetCurrentLevel() == 4) {
            allCount++;
            // The cast to float comes before the division so the ratio is not truncated; 3 of 10
            // gives 30 percent.
            int percent = (int) ((float) allCount / GameBussinesManager.Instance().challengesList.challenges[4].first_condition_value * 100);
            ChallengeManager.Instance().SetPercentChallengeCondition(0, percent);
            PlayerPrefs.SetInt(GameBussinesManager.Instance().challengesList.challenges[4].first_condition, allCount);
            if (allCount >= GameBussinesManager.Instance().challengesList.challenges[4].first_condition_value) {
                challengeManager.SetCompleteChallengeCondition(0);
            }
        }
        // This is counted even when every balloon is already active and none gets switched on
        // below.
        GameController.Instance().baloonCount++;
        for (int i = 0; i < baloons.Count; i++) {
            if (!baloons[i].activeSelf) {
                baloons[i].SetActive(true);
                baloons[i].GetComponent<SpriteRenderer>().color = color;
                return;
            }
        }
    }
}
