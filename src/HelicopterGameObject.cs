/*
 * Destroys the helicopter once the camera is 50 units past it in z. Before that it sets the
 * GameController evade flag from whether the bunny touched it.
 */
using UnityEngine;

public class HelicopterGameObject : MonoBehaviour {

   private GameObject player;
   private bool isPlayerAvage;
   private ChallengeManager challengeManager;
	void Start () {

      challengeManager = ChallengeManager.Instance();
      isPlayerAvage = false;
      player = GameObject.Find("Bunny");
	}
	
	// Update is called once per frame
	void Update () {
      if (Camera.main.transform.position.z-50 > transform.position.z) {
         // The flag stays true only if it was already true and the bunny touched this helicopter;
         // otherwise it becomes false.
         if (isPlayerAvage &&
            GameController.Instance().isHelicopterEvade) {
            GameController.Instance().isHelicopterEvade = true;
         } else {
            GameController.Instance().isHelicopterEvade = false;
         }
         Destroy(gameObject);
      }
	}
   void OnTriggerEnter(Collider myCollider) {
      if (myCollider.gameObject.tag == "bunny") {
         isPlayerAvage = true;
      }
   }
}
