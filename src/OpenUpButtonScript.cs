/*
 * Opens the parachute on three inputs: a left mouse press, an ended touch, or a double tap. The
 * first two also need the ray through the pointer to hit a collider within 100 units.
 */
using UnityEngine;

public class OpenUpButtonScript : MonoBehaviour {

   public GameObject parashoot;
	// Use this for initialization
	void Start () {
	
	}

   void Click() {
      if (Input.GetMouseButtonDown(0)) {
         Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
         // Any collider within 100 units along the ray counts as a hit.
         if (Physics.Raycast(ray, 100)) {
            parashoot.SetActive(true);
         }
      }
   }

   void OnTouchBegan(Touch touch) {

   }

   void OnTouchEnded(Touch touch) {
      Ray ray = Camera.main.ScreenPointToRay(touch.position);
      if (Physics.Raycast(ray, 100)) {
         parashoot.SetActive(true);
      }
   }
   void OnTouchMoved(Touch touch) {

   }
   void OnTouchStay(Touch touch) {

   }

	// Update is called once per frame
	void Update () {
      if (gameObject.activeSelf) {
         // Each touch is routed by phase; only ended touches act, and the other handlers are
         // empty.
         for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);
            switch (touch.phase) {
               case TouchPhase.Began:
                  this.OnTouchBegan(touch);
                  break;
               case TouchPhase.Ended:
                  OnTouchEnded(touch);
                  break;
               case TouchPhase.Moved:
                  this.OnTouchMoved(touch);
                  break;
               case TouchPhase.Stationary:
                  this.OnTouchStay(touch);
                  break;
            }
         }
         Click();

         // A double tap opens the parachute without a raycast.
         foreach (Touch touch in Input.touches) {
            if (touch.tapCount == 2) {
               parashoot.SetActive(true);
            }
         }
      }
	}
}
