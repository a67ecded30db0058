using UnityEngine;

public class ParashootController : MonoBehaviour {

   public GameObject tutor;

   /// <summary>
   /// Called by the parachute's animation event; it marks a safe landing before leaving the
   /// scene.
   /// </summary>
   void isParachute() {
		GameController.Instance().isSafeLanding = true;
		if(Application.loadedLevelName != "TutorialScene")
			AutoFade.LoadLevel("WellDoneScene", 0.5f, 0.5f, Color.white);
		else
		{
			// Tutor code path
            tutor.SetActive(true);
            // Freezes the game while the tutorial overlay shows; Update restores the time scale on
            // click.
            Time.timeScale = 0.0f;

		}
   }

   void Update() {
      // Update still runs while timeScale is 0, so this click check keeps working.
      if (tutor != null && tutor.activeSelf) {
         if (Input.GetMouseButtonDown(0)) {
            Time.timeScale = 1.0f;
            // Banks the carrot count into the total before reset clears the round state.
            GameController.Instance().totalPoints +=
               GameController.Instance().currentCarrotCount;
            GameBussinesManager.Instance().IncreaseCarrots(GameController.Instance().totalPoints);
            GameController.Instance().reset();
            AutoFade.LoadLevel("GameScene", 0.5f, 0.5f, Color.white);
            tutor.SetActive(false);
         }
      }
   }
}
