using UnityEngine;
using System.Collections.Generic;

public class BunnyCollapseScript : MonoBehaviour {

   public List<GameObject> gameObjectList;
   public GameObject mainObj;
	// Use this for initialization
	void Start () {
	
	}

   /// <summary>
   /// Each activation hides every listed child and makes the main sprite fully transparent.
   /// </summary>
   void OnEnable() {
      foreach (GameObject obj in gameObjectList) {
         obj.SetActive(false);
      }
      mainObj.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
   }
	
	// Update is called once per frame
	void Update () {
	
	}

   /// <summary>
   /// Called by an animation event; it ends the game by setting health to zero.
   /// </summary>
   void Dead() {
      GameController.Instance().SetHealth(0);

   }
}
