using UnityEngine;

/// <summary>
/// Pauses and resumes the run through PauseControllre. TutorialScript calls Click too, to stop the
/// fall at its first stage.
/// </summary>
public class GamePauseButton : MonoBehaviour {

	public PauseControllre pauseControllre;

	/// <summary>
	/// Shown while paused (it holds the GameReplayButton). The tutorial has none.
	/// </summary>
	public GameObject pausePanel;

	private bool isPaused = false;

	// Update is called once per frame
	void Update () {
		// Update runs while Time.timeScale is 0, so the same tap resumes the run.
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );

			if ( collider2D == Physics2D.OverlapPoint( pos ))
			{
				GameController.PlaySound (gameObject);
				Click ();
			}
		}
	}

	/// <summary>
	/// Toggles at once: no WaitForSeconds, as scaled time stands still while paused.
	/// </summary>
	public void Click()
	{
		isPaused = !isPaused;

		if (isPaused) {
			pauseControllre.SendMessage("Pause");
		} else {
			pauseControllre.SendMessage("Play");
		}

		if (pausePanel != null) {
			pausePanel.SetActive(isPaused);
		}
	}
}
