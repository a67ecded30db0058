/*
 * When the bunny touches the golden carrot, it plays its sound and sets the animator's destroy
 * state. If the camera passes it without that state set, it reports a destroyed carrot to
 * GameController. Deactivation restores the original sprite and clears the flags so the object can
 * be enabled again.
 */
using UnityEngine;

public class GoldenCarrotLogic : MonoBehaviour {
   private GameObject player;
   private Sprite sprite;
   private Animator animator;
   private SpriteRenderer spriteRenderer;
   private bool isMagnet;
   private bool isDestroy;
	// Use this for initialization
	void Start () {
      spriteRenderer = GetComponent<SpriteRenderer>();
      animator = GetComponent<Animator>();
      player = GameObject.FindGameObjectWithTag("bunny");
      // The starting sprite is cached so it can be put back on deactivation.
      sprite = spriteRenderer.sprite;
	}

   void OnEnable() {
      // OnEnable runs before Start on the first enable, when animator is still null.
      if (animator != null) {
         animator.SetBool("isDestroy", false);
      }
   }
	
	// Update is called once per frame
	void Update () {

      CheckAudio();
      if (isMagnet) {
         transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 1.0f);
      }

      if (Camera.main.transform.position.z > transform.position.z && !animator.GetBool("isDestroy")) {
         isDestroy = true;
         GameController.Instance().SetGoldenCarrotDestroyed(true);
      }


      if (isDestroy) {
         spriteRenderer.sprite = sprite;
         isMagnet = false;
         isDestroy = false;
         gameObject.SetActive(false);
         
      }
	}

   void OnTriggerEnter(Collider obj) {
      if (obj.gameObject.tag == "bunny") {
         isMagnet = false;
         audio.Play();
         animator.SetBool("isDestroy", true);
      }
   }
   void onDestroy() {
      isDestroy = true;
   }
   private void CheckAudio() {
      if (GameController.Instance().sound  && !audio.enabled) {
         audio.enabled = true;
      } else if(!GameController.Instance().sound) {
         audio.enabled = false;
      }
   }
}
