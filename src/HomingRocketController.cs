/*
 * Flies a rocket forward at 25 units per second, steering toward the Bunny object while more than
 * 10 units ahead of it in z, and destroys it once the camera passes it.
 */
using UnityEngine;

public class HomingRocketController : MonoBehaviour {
   Vector3 vector;
   private GameObject player;
	// Use this for initialization
	void Start () {
      vector = transform.position;
      player = GameObject.Find("Bunny");
	}

   // Update is called once per frame
	void Update () {
      if (-player.transform.position.z + transform.position.z > 10) {
         transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * 25);
         transform.LookAt(player.transform);
      } else {
         // Within 10 units the rocket stops turning and keeps its last heading.
         transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * 25);
      }
      if (Camera.main.transform.position.z > transform.position.z) {
         Destroy(gameObject);
      }
      CheckAudio();
	}
   private void CheckAudio() {
      if (GameController.Instance().sound && !audio.enabled) {
         audio.enabled = true;
      } else if (!GameController.Instance().sound) {
         audio.enabled = false;
      }
   }
}
