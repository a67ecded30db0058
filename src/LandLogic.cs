/*
 * Scales the ground plane in x and z from the current height and picks its material by the
 * currentPlace index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LandLogic : MonoBehaviour {

   private Vector2 scale;
   public static readonly float SCALE_CONST = 1050;
   public List<Material> materials;
	// Use this for initialization
	void Start () {

      // A height of 1050 gives 90 by 130.
      scale = new Vector2(GameBussinesManager.Instance().GetCurrentHeight()/SCALE_CONST*90.0f, GameBussinesManager.Instance().GetCurrentHeight()/SCALE_CONST*130.0f);
      transform.localScale = new Vector3(scale.x, 1, scale.y);
      renderer.material = materials[GameBussinesManager.Instance().currentPlace];

	}
}
