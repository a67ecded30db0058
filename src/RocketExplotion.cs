/*
 * Plays the explosion sound once on start, after enabling or disabling the audio source per the
 * sound setting; onDestroy removes the object.
 */
using UnityEngine;

public class RocketExplotion : MonoBehaviour {

	// Use this for initialization
	void Start () {
      CheckAudio();
      audio.Play();
	}

   private void CheckAudio() {
      if (GameController.Instance().sound && !audio.enabled) {
         audio.enabled = true;
      } else if (!GameController.Instance().sound) {
         audio.enabled = false;
      }
   }
   void onDestroy() {
      Destroy(gameObject);
   }
}
