using UnityEngine;

public class FlockController : MonoBehaviour {

	// Use this for initialization
	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {
      transform.Translate(-Vector3.up * Time.deltaTime * 2);

      // Removed once the camera is 50 units past it along z.
      if (Camera.main.transform.position.z > transform.position.z+50) {
         Destroy(gameObject);
      }
	}
}
