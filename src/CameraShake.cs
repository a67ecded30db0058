/*
 * Jitters the camera around its position on enable until shake, starting at 1, runs out, then puts
 * it at x and y zero and disables itself.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
   public Transform camTransform;
   public float shake;
   public float shakeAmount = 0.2f;
   public float decreaseFactor = 1;
   private float step;

   private Vector2 originalPos;
  
   private float end = 1;
   // Use this for initialization
   void OnEnable()
   {
      shakeAmount = 0.2f;
      shake = 1;
      originalPos = camTransform.position;
   }

   void Update()
   {
      // Paused frames with zero delta time do nothing.
      if(Time.deltaTime != 0)
      if (shake > 0)
      {
         camTransform.position = new Vector3(originalPos.x + Random.insideUnitSphere.x * shakeAmount,
                                             originalPos.y + Random.insideUnitSphere.y * shakeAmount,
                                             camTransform.position.z);
         shake -= Time.deltaTime * decreaseFactor;
         // Each frame keeps 59/60 of the amount, so 0.2 becomes about 0.197 after one frame.
         shakeAmount -= shakeAmount  / 60;
         
      }
      else
      {
         shake = 0;
         camTransform.position = new Vector3(0, 0, camTransform.position.z);
         enabled = false;
      }
   }

}
