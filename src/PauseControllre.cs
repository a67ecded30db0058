/*
 * Pause freezes scaled game time by setting timeScale to 0; Play restores it.
 */
using UnityEngine; 

public class PauseControllre : MonoBehaviour {

	void Play()
	{
		
		Time.timeScale = 1;
	}

	void Pause()
	{
		Time.timeScale = 0;
	}
}
