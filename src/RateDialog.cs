/*
 * While active, keeps the referenced button's collider off and checks each left click against the
 * rate and cancel colliders.
 */
using UnityEngine;
public class RateDialog : MonoBehaviour{
   public UnityEngine.BoxCollider2D rateButton;
   public UnityEngine.BoxCollider2D cancelButton;
   public GameObject button;
	
	void OnEnable(){
		button.collider2D.enabled = false;
	}
	void OnDisable(){
		button.collider2D.enabled = true;
	}
	
	void Update(){
		if(Input.GetMouseButtonDown(0)){
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// Physics2D.OverlapPoint returns one collider at the click point, compared to each
			// button.
			if(rateButton == Physics2D.OverlapPoint( mouseWorldPos ) ){
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.highbunny");
				this.gameObject.SetActive(false);
			}
			if(cancelButton == Physics2D.OverlapPoint( mouseWorldPos ) ){
				this.gameObject.SetActive(false);
				Application.Quit();
			}
		}
	}
}
