/*
 * Moves a duck upward while spinning it, hides it once the camera is 50 units past it in z, and
 * matches its audio to the sound setting.
 */
using UnityEngine;

public class DuckLogic : MonoBehaviour {

   private float sign;
   private bool isDestroy;
	// Use this for initialization
	void Start () {
      // The integer overload excludes the max and returns -1 or 0, which map to -1 and 1.
      sign = Random.Range(-1, 1);
      if(sign >= 0)
      {
         sign = 1.0f;
      }else
      {
         sign = -1.0f;
      }
	}
	
	// Update is called once per frame
	void Update () {
      transform.Translate(Vector3.up * Time.deltaTime * 3);
      transform.Rotate(Vector3.forward * sign * Time.deltaTime * Random.Range(50, 60));
      if (Camera.main.transform.position.z > transform.position.z + 50) {
         isDestroy = true;
      }

      if (isDestroy) {
         isDestroy = false;
         gameObject.SetActive(false);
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
