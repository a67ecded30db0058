/*
 * Shows the win or lose panel depending on the landing outcome, and shows an interstitial ad on
 * every third start.
 */
using UnityEngine;

public class WelldoneController : MonoBehaviour {
	public GameObject lose;
	public GameObject won;

	// Use this for initialization
	void Start () {
		if(GameController.Instance().isSafeLanding)
			won.SetActive(true);
		else
			lose.SetActive(true);
        // count is static, so the tally carries across scene loads, and it goes back to 0 after
        // each ad.
        count++;
        if (count == 3)
        {
            AdMobManager.GetInstance().ShowInterstitial();
            count = 0;
        }
	}
	
    private static int count = 0;
}
