/*
 * Shows the dialog for one island place, where the player can buy it with stars or play it once
 * owned. ShowDialog sets GameBussinesManager.currentPlace, fills the name, height and price texts,
 * swaps the button sprite and lays out a set of obstacle sprites for that place. Update checks
 * clicks on the close and play colliders, and each click acts 0.3 seconds later after a sound.
 * Buying spends stars, saves the key given to ShowDialog as owned and flags the matching place
 * button. Playing an owned place loads the tutorial scene once and otherwise opens bonusDialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogLevelScript : MonoBehaviour {


	private Animator animator;

	private BoxCollider2D closeCollider;

	public BoxCollider2D playButtonCollider;

	public SpriteRenderer spriteRenderer;

	public Sprite spriteBought;

	public Sprite spritePlay;

	private Vector3 scale;

	private float scaleHeight;

	private float startHeight;

	public TextMesh heightText;

	public TextMesh moneyText;

	public TextMesh nameText;

	private bool isClosed = false;

	/// <summary>
	/// Public and overwritten by every ShowDialog call; it decides whether the play button buys the
	/// place or plays it.
	/// </summary>
	public bool isBought = false;

	/// <summary>
	/// PlayerPrefsX key under which ownership of the shown place is saved when it is bought.
	/// </summary>
	private string key;

	public List<GameObject> dialogs;

	public List<GameObject> obstacles;

	public List<Sprite> sprites;

	public GameObject moneyFrame;

	public GameObject bonusDialog;


	// Use this for initialization
	void Start () {
		
		closeCollider = GetComponent<BoxCollider2D>();
		
		animator = GetComponent<Animator> ();

		isClosed = false;

		// Start runs only once, before the first Update after the first activation, so after the
		// first ShowDialog it runs with currentPlace already set and writes matching texts.
		GameController.Instance ().SetHealth (GameBussinesManager.Instance ().GetLifesCount ());

		heightText.text = GameBussinesManager.Instance().placeList.island_place[GameBussinesManager.Instance().currentPlace].height_max+" m";
		moneyText.text = GameBussinesManager.Instance().placeList.island_place[GameBussinesManager.Instance().currentPlace].price.ToString();

	}

	void OnEnable()
	{
		DissmisAll ();
	}

	/// <summary>
	/// Activates the first count obstacles. count must not exceed obstacles.Count.
	/// </summary>
	void ShowObstacles(int count)
	{
		for (int i = 0; i < count; i++) {
			obstacles[i].SetActive(true);
		}
	}


	void DissmissObstacles()
	{
		for (int i = 0; i < obstacles.Count; i++) {
			obstacles[i].SetActive(false);
		}
	}


	// Update is called once per frame
	void Update () {
		
		CloseButtonHandler ();

		if (isClosed) 
		{
			gameObject.SetActive (false);
			isClosed = false;
		}
	}

	void DissmisAll()
	{
		foreach (GameObject item in dialogs) {
			item.SetActive(false);
		}
	}


	void onClose()
	{
		isClosed = true;
	}



	
	IEnumerator CloseClick()
	{
		GameController.PlaySound (gameObject);

		yield return new WaitForSeconds(0.3f);

		gameObject.SetActive (false);
	}
	
	
	IEnumerator Click()
	{
		GameController.PlaySound (gameObject);
		
		yield return new WaitForSeconds(0.3f);

		if (isBought) {
			gameObject.SetActive (false);
			// The flag is saved before the scene loads, so the tutorial loads only the first time
			// an owned place is played; later plays open bonusDialog.
			if (!PlayerPrefsX.GetBool("tutor", false)) {
				PlayerPrefsX.SetBool("tutor", true);
				Application.LoadLevel("TutorialScene");
			}
			else
			{
				bonusDialog.SetActive(true);
			}
		}
		else
		{
			// The place is affordable when its price does not exceed the star count, so an exact
			// balance buys it.
			if(GameBussinesManager.Instance().placeList.island_place[GameBussinesManager.Instance().currentPlace].price <= GameBussinesManager.Instance().GetStarsCount())
			{
				GameBussinesManager.Instance().DecreaseStars(GameBussinesManager.Instance().placeList.island_place[GameBussinesManager.Instance().currentPlace].price);
				
				PlayerPrefsX.SetBool(key, true);
				
				isBought = true;

				// Deactivating does not end this coroutine step; the statements below still run,
				// because the coroutine would stop only at a later yield.
				gameObject.SetActive (false);

				DissmisAll();

				// Places 1 and 2 also set a static flag on their buttons; place 0 has no such flag
				// here.
				if(GameBussinesManager.Instance().currentPlace == 1)
				{
					SecondPlaceButton.isBought = true;
				}

				if(GameBussinesManager.Instance().currentPlace == 2)
				{
					ThirdPlaceButton.isBought = true;
				}
			}		
			else
			{
				DissmisAll();
				DissmissObstacles();
				gameObject.SetActive (false);
			}
		}


		


	}
	
	void CloseButtonHandler()
	{
		if(Input.GetMouseButtonDown(0))
		{
			
			// Convert the mouse coords to world coords
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// cast the world vector into a vector2
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );
			
			// compare collider objects with the collider in position "pos"
			if ( closeCollider == Physics2D.OverlapPoint( pos ))
			{ 				
					StartCoroutine(CloseClick());
			}

			if ( playButtonCollider == Physics2D.OverlapPoint( pos ) ) 
			{
				StartCoroutine(Click());
			}
		}
	}



	public void ShowDialog(int i, bool isBought, string key)
	{
		this.isBought = isBought;

		// Activating before the texts are filled triggers OnEnable's DissmisAll now; the changes
		// below apply to the already active object.
		gameObject.SetActive(true);

		GameBussinesManager.Instance ().currentPlace = i;

		heightText.text = GameBussinesManager.Instance().placeList.island_place[GameBussinesManager.Instance().currentPlace].height_max+" m";

		nameText.text = GameBussinesManager.Instance ().placeList.island_place [GameBussinesManager.Instance ().currentPlace].name;

		if (isBought) 
		{
			spriteRenderer.sprite = spritePlay;

			moneyFrame.SetActive(false);
		} 
		else 
		{
			spriteRenderer.sprite = spriteBought;

			moneyFrame.SetActive(true);

			moneyText.text = GameBussinesManager.Instance().placeList.island_place[GameBussinesManager.Instance().currentPlace].price.ToString();
		}

		this.key = key;


		// Clearing first keeps obstacles from an earlier place from staying visible when this
		// place shows fewer.
		DissmissObstacles ();

		// Each place re-skins the first two obstacles and shows a larger set: place 0 shows 4,
		// place 1 shows 6 and place 2 shows 8. This needs at least 8 obstacles and 4 sprites; any
		// other place shows none.
		switch (GameBussinesManager.Instance ().currentPlace)
		{
			case 0:
				SpriteRenderer r = obstacles[0].GetComponent<SpriteRenderer>();
				r.sprite = sprites[0];
				r = obstacles[1].GetComponent<SpriteRenderer>();
				r.sprite = sprites[1];
				ShowObstacles(4);
				break;

			case 1:
				r = obstacles[0].GetComponent<SpriteRenderer>();
				r.sprite = sprites[2];
				r = obstacles[1].GetComponent<SpriteRenderer>();
				r.sprite = sprites[1];
				ShowObstacles(6);
				break;

			case 2:
				r = obstacles[0].GetComponent<SpriteRenderer>();
				r.sprite = sprites[2];
				r = obstacles[1].GetComponent<SpriteRenderer>();
				r.sprite = sprites[3];
				ShowObstacles(8);
				break;
		}

	}

}
