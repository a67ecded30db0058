using UnityEngine;

public class MagneetContactScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

   /// <summary>
   /// Lower-case name, so Unity never calls it as OnDestroy; it runs only if invoked by name.
   /// </summary>
   void onDestroy() {
      Destroy(gameObject);
   }
}
