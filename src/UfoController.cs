/*
 * Every 2 seconds it picks a random target within 3.5 units of the origin in x and y and up to 10
 * units ahead in z, and moves toward it each frame.
 */
using UnityEngine;

public class UfoController : MonoBehaviour {

   private static readonly float END_TIME = 2;
   private float currentTime;
   private Vector3 nextPos;
	// Use this for initialization
	void Start () {
      nextPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
      currentTime += Time.deltaTime;
      if (currentTime > END_TIME) {
            nextPos = new Vector3(
               Random.Range(-3.5f, 3.5f),
               Random.Range(-3.5f, 3.5f),
               Random.Range(transform.position.z, transform.position.z+10));
            currentTime = 0;
      }
         // The step is 1 unit per frame, not scaled by delta time.
         transform.position = Vector3.MoveTowards(transform.position, nextPos, 1.0f);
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
