/*
 * Tumbles the object at 100 degrees per second on each axis, and once the camera passes it, hides
 * it and sets isAnvilDestroyed.
 */
using UnityEngine;

public class NyaLogic : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
      transform.Rotate(
         Vector3.forward * Time.deltaTime * 100 +
         Vector3.right * Time.deltaTime * 100 +
         Vector3.up * Time.deltaTime * 100);

      if (Camera.main.transform.position.z > transform.position.z) {
         gameObject.SetActive(false);
         GameController.Instance().isAnvilDestroyed = true;
      }
	}
}
