using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dialog for choosing the bonuses of the next run before it starts. Bonus i toggles
/// GameController.Instance().activeBonuses[i], which ObjectGenerator reads when the run begins.
/// </summary>
public class DialogBonusScript : MonoBehaviour {

	/// <summary>
	/// One collider per bonus slot, matched by index with activeBonuses and with marks.
	/// </summary>
	public List<BoxCollider2D> bonuses;

	/// <summary>
	/// Shown while bonus i is chosen.
	/// </summary>
	public List<GameObject> marks;

	public BoxCollider2D playButton;

	/// <summary>
	/// The "?" button: the question video.
	/// </summary>
	public BoxCollider2D questionButton;

	/// <summary>
	/// Shown again when the dialog is closed without playing (the result screen's buttons, which
	/// the replay button hid). Empty in the store.
	/// </summary>
	public List<GameObject> showOnClose = new List<GameObject>();

	private BoxCollider2D closeCollider;


	// Use this for initialization
	void Start () {
		// The close area is this object's own collider.
		closeCollider = GetComponent<BoxCollider2D>();
	}


	void OnEnable()
	{
		ShowBonuses ();
	}


	// Update is called once per frame
	void Update () {
		CloseButtonHandler ();
	}


	void ShowBonuses()
	{
		for (int i = 0; i < marks.Count; i++) {
			marks[i].SetActive(GameController.Instance ().activeBonuses[i]);
		}
	}


	IEnumerator CloseClick()
	{
		GameController.PlaySound (gameObject);

		yield return new WaitForSeconds(0.3f);

		foreach (GameObject item in showOnClose) {
			item.SetActive(true);
		}

		gameObject.SetActive (false);
	}


	IEnumerator Click()
	{
		GameController.PlaySound (playButton.gameObject);

		yield return new WaitForSeconds(0.3f);

		Application.LoadLevel ("GameScene");
	}


	void CloseButtonHandler()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Convert the mouse coords to world coords
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// cast the world vector into a vector2
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );

			Collider2D touched = Physics2D.OverlapPoint( pos );

			if ( closeCollider == touched )
			{
				StartCoroutine(CloseClick());
			}

			if ( playButton == touched )
			{
				StartCoroutine(Click());
			}

			if ( questionButton == touched )
			{
				GameController.PlaySound (questionButton.gameObject);
				AdMobManager.GetInstance().ShowVideoInQuestion();
			}

			for (int i = 0; i < bonuses.Count; i++) {
				if ( bonuses[i] == touched )
				{
					GameController.PlaySound (bonuses[i].gameObject);
					GameController.Instance ().activeBonuses[i] = !GameController.Instance ().activeBonuses[i];
					ShowBonuses ();
				}
			}
		}
	}
}
