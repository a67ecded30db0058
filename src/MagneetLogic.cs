using UnityEngine;

public class MagneetLogic : MonoBehaviour {

   // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
      // Spins 100 degrees per second about all three axes at once.
      transform.Rotate(
         Vector3.forward * Time.deltaTime * 100 +
         Vector3.right * Time.deltaTime * 100 +
         Vector3.up * Time.deltaTime * 100);
	}

   void OnTriggerEnter(Collider collider) {
      if (collider.gameObject.tag == "bunny") {
         // The magnet is removed on contact.
         Destroy(gameObject);
      }
   }
}
