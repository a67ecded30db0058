/*
 * Makes a duck hazard cost the bunny health on contact and starts the animator's death state.
 * onDead then sets a flag, and the next Update restores the starting sprite and deactivates
 * mainObject.
 */
using UnityEngine;

public class DuckAreaScript : MonoBehaviour {
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    private bool isDestroy = false;
    private Sprite sprite;

    public GameObject mainObject;

    // Use this for initialization
    private void Start() {
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        sprite = spriteRenderer.sprite;
    }

    private void OnEnable() {
        // On the first activation OnEnable runs before Start, when animator is still null.
        if (animator != null) {
            animator.SetBool("isDead", false);
        }
    }

    // Update is called once per frame
    private void Update() {
        if (isDestroy) {
            // The sprite captured in Start is put back before mainObject is switched off, so it
            // shows again the next time it is enabled.
            spriteRenderer.sprite = sprite;
            isDestroy = false;
            mainObject.SetActive(false);
        }
        CheckAudio();
    }

    private void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.tag == "bunny") {
            GameController.Instance().DecreaseHealth();
            animator.SetBool("isDead", true);
        }
    }

    private void CheckAudio() {
        if (GameController.Instance().sound && !audio.enabled) {
            audio.enabled = true;
        } else if (!GameController.Instance().sound) {
            audio.enabled = false;
        }
    }

    private void onDead() {
        isDestroy = true;
    }
}
