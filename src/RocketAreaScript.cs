/*
 * When the bunny enters this trigger, it spawns the explosion 2 units further along z from this
 * area and hides the rocket.
 */
using UnityEngine;

public class RocketAreaScript : MonoBehaviour {

   public GameObject explotion;
   public GameObject rocket;
	// Use this for initialization
	void Start () {
	
	}

   void OnTriggerEnter(Collider collider) {
      if (collider.gameObject.tag == "bunny") {
         Instantiate(explotion,
            new Vector3(
               transform.position.x,
               transform.position.y,
               transform.position.z+2),
               Quaternion.identity);
         rocket.SetActive(false);
      }
   }

   
}
