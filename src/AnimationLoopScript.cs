using UnityEngine;

public class AnimationLoopScript : MonoBehaviour {

	private GAFMovieClip myAnimation;

	// Use this for initialization
	void Start () {
		myAnimation = GetComponent<GAFMovieClip> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Playback wraps from frame 120 back to 60, so frames 60 to 120 repeat.
		if(myAnimation.getCurrentFrameNumber() == 120)
			myAnimation.setCurrentFrameNumber(60);
	}
}
