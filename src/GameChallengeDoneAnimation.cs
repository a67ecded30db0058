/*
 * Hides the object on the frame after OnEndAnimation sets the flag, clearing the flag for the next
 * use.
 */
using UnityEngine;

public class GameChallengeDoneAnimation : MonoBehaviour {

   private bool isEnd;

	void Update () {

      if (isEnd) {
         gameObject.SetActive(false);
         isEnd = false;
      }
	}

   void OnEndAnimation() {
      isEnd = true;
   }
}
