/*
 * Counts duck and rocket contacts toward the second condition of challenge 1. The count is saved
 * in PlayerPrefs under that condition's key, and the challenge condition is marked complete once
 * the count reaches its target.
 */
using UnityEngine;

public class ContactListener : MonoBehaviour {

   public int count;
   private ChallengeManager challengeManager;
   void Start()
   {
      challengeManager = ChallengeManager.Instance();
      count = PlayerPrefs.GetInt(GameBussinesManager.Instance().challengesList.
         challenges[1].second_condition, 0);

      // The listener only runs on level 1.
      if (challengeManager.GetCurrentLevel() != 1) {
         gameObject.SetActive(false);
      }
   }

   void Update()
   {
      if (count >= GameBussinesManager.Instance().challengesList.challenges[1].
         second_condition_value)
      {
         // This call repeats every frame once the target is reached.
         challengeManager.SetCompleteChallengeCondition(1);
      }
   }
   
   void OnTriggerEnter(Collider myCollider) {
      if (myCollider.gameObject.tag == "duck") {
         count++;
         PlayerPrefs.SetInt(GameBussinesManager.Instance().challengesList.
                     challenges[1].second_condition, count);
      }
      if (myCollider.gameObject.tag == "rocket") {
         count++;
         PlayerPrefs.SetInt(GameBussinesManager.Instance().challengesList.
                     challenges[1].second_condition, count);
      }
   }
}
