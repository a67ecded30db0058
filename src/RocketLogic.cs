/*
 * Flies a rocket along local forward at 30 units per second while spinning it around the world z
 * axis at 200 degrees per second, and hides it once the camera passes it.
 */
using UnityEngine;

public class RocketLogic : MonoBehaviour {

   Vector3 vector;
	// Use this for initialization
	void Start () {
      // A yaw of 180 turns the rocket to face back along z.
      transform.eulerAngles = new Vector3(0, 180, 0);
      vector = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
      if (Camera.main.transform.position.z > transform.position.z) {
         gameObject.SetActive(false);
      }
      vector = transform.position;
      transform.RotateAround(vector, new Vector3(0, 0, 1), 200 * Time.deltaTime);
      transform.Translate(Vector3.forward * Time.deltaTime * 30);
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
