/*
 * Caches the BoxCollider2D on the same object. When the first touch begins, it converts the
 * touch's screen position to a world point and compares the collider found there with its own.
 */
using UnityEngine;

public class VKButton : MonoBehaviour {

    BoxCollider2D mCollider;

    void Start () {
        mCollider = this.GetComponent<BoxCollider2D>();
    }
    
    // Update is called once per frame
    void Update () {
  	    if (Input.touchCount > 0)
		    switch(Input.GetTouch(0).phase){
		    	case TouchPhase.Began:
		    		OnTouchBegan(Input.GetTouch(0));
		    		break;
		    }
    }

    void OnTouchBegan(Touch touch){
		Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
		Vector2 touchPos = new Vector2(wp.x, wp.y);

        // Skipped when the object has no BoxCollider2D.
        if (mCollider)
        {
            Collider2D touchedCollider = Physics2D.OverlapPoint(touchPos);
            
            if (mCollider == touchedCollider)
            {

            }
        }
    }

}
