/*
 * Drives one pooled carrot. It is collected when it touches the bunny or the drone, and it drifts
 * toward them after entering a magnet or drone-body trigger. It switches itself off after
 * collection or once the camera has passed it. Flags set by triggers and by onDestroy take effect
 * in the next Update, which also keeps the audio source in step with the global sound setting.
 */
using UnityEngine;

public class CarrotLogic : MonoBehaviour {
    private GameObject player;
    private GameObject drone;
    private bool isMagnet;
    private bool isDestroy;
    private bool isDroneMagneet;
    private bool isTake;
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    private Sprite sprite;

    // Use this for initialization
    private void Start() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        sprite = spriteRenderer.sprite;
        player = GameObject.Find("Bunny");
        drone = GameObject.Find("drone");
    }

    private void OnEnable() {
        isMagnet = false;
        isDestroy = false;
        isTake = false;
        isDroneMagneet = false;
        // On the first activation OnEnable runs before Start, so animator may still be unset here.
        if (animator != null) {
            animator.SetBool("isDestroy", false);
        }
    }

    // Update is called once per frame
    private void Update() {
        CheckAudio();
        // A carrot the camera has flown past without being collected resets the X factor; the
        // isDestroy animator flag skips carrots already collected.
        if (Camera.main.transform.position.z > transform.position.z && !animator.GetBool("isDestroy")) {
            GameController.Instance().ResetXFactor();
            isDestroy = true;
        }
        if (isDestroy) {
            isMagnet = false;
            isDestroy = false;
            isDroneMagneet = false;
            isTake = false;
            spriteRenderer.sprite = sprite;
            gameObject.SetActive(false);
        } else if (isMagnet) {
            // Moves at most 1 unit per frame, so the carrot keeps chasing the moving target.
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 1f);
        } else if (isDroneMagneet) {
            transform.position = Vector3.MoveTowards(transform.position, drone.transform.position, 1f);
        }
    }

    private void OnTriggerEnter(Collider obj) {
        if (isDestroy || isTake)
            return;
        if (obj.gameObject.tag == "bunny") {
            isMagnet = false;
            isTake = true;
            GameController.Instance().IncreaseCarrot();
            animator.SetBool("isDestroy", true);
            audio.Play();
        }
        if (obj.gameObject.tag == "drone") {
            isDroneMagneet = false;
            isTake = true;
            GameController.Instance().IncreaseCarrot();
            // Reaching the drone counts as three carrots; the bunny counts as one.
            GameController.Instance().IncreaseCarrot();
            GameController.Instance().IncreaseCarrot();
            animator.SetBool("isDestroy", true);
            audio.Play();
        }
        if (obj.gameObject.tag == "magnet") {
            isMagnet = true;
        }
        if (obj.gameObject.tag == "DroneBody") {
            isDroneMagneet = true;
        }
    }

    private void onDestroy() {
        // Sets the flag so the next Update deactivates the carrot and restores its sprite.
        isDestroy = true;
    }

    private void CheckAudio() {
        if (GameController.Instance().sound && !audio.enabled) {
            audio.enabled = true;
        } else if (!GameController.Instance().sound) {
            audio.enabled = false;
        }
    }
}
