using UnityEngine;

public class BoxController : MonoBehaviour {
    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        transform.Rotate(Vector3.forward * Time.deltaTime * 100 + Vector3.right * Time.deltaTime * 100 + Vector3.up * Time.deltaTime * 100);
        // Removed once the camera has passed it, i.e. the camera's z exceeds its own.
        if (Camera.main.transform.position.z > transform.position.z) {
            Destroy(gameObject);
        }
    }
}
