/*
 * Shows tutorial stages one at a time as the camera moves: crossing a height threshold reveals the
 * stage and pauses play, and the next mouse press hides it and resumes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialScript : MonoBehaviour {

    public List<GameObject> stages;
    public GamePauseButton mButton;
    private List<int> heights;
    private int iterator;
    bool isStop;
	// Use this for initialization
	void Start () {
		heights = new List<int>();
        heights.Add(2950);
        heights.Add(2850);
        heights.Add(2550);
        heights.Add(2350);
        heights.Add(1400);
	}
	
	// Update is called once per frame
	void Update () {
        if (iterator >= stages.Count){
            return;
        }
        if(Input.GetMouseButtonDown(0) && isStop)
        {
            // The first stage pauses and resumes through the pause button instead of setting
            // timeScale.
            if (iterator == 0)
            {
                mButton.Click();
            }
            else
            {
                Time.timeScale = 1f;
            }
            stages[iterator].SetActive(false);
            isStop = false;
            iterator++;
        }
		else if(heights[iterator] > -Camera.main.transform.position.z && isStop == false){
            if (iterator == 0)
            {
                mButton.Click();
            }
            else
            {
                Time.timeScale = 0f;
            }
			stages[iterator].SetActive(true);
            isStop = true;
		}
	}
}
