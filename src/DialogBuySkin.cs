/*
 * Shows a purchase dialog for a single clothing skin and buys it with carrots. ShowDialog fills
 * the labels and skin sprite, stores the catalogue index and list position it is given, and
 * activates the object, whose OnEnable hides the dialogs list. Update checks mouse clicks against
 * the close and buy colliders; each click starts a coroutine that plays a sound and acts 0.3
 * seconds later. A purchase spends the price, saves an owned flag under the skin's name through
 * PlayerPrefsX, selects the skin in GameBussinesManager and notifies skinsScript; if the balance
 * is too low, the dialog hides itself and shows dialogs[4].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogBuySkin : MonoBehaviour {
	public TextMesh title;

	public TextMesh discription;

	public TextMesh price;

	private Animator animator;

	private BoxCollider2D closeCollider;

	public BoxCollider2D buyCollider;

	private bool isClosed = false;

	/// <summary>
	/// Static, so it is shared by all instances. ShowDialog clears it and a successful purchase
	/// sets it.
	/// </summary>
	public static bool isBought = false;

	/// <summary>
	/// Index into the current type's clothesList array, used for the price, the saved flag name and
	/// the selected skin.
	/// </summary>
	private int position;

	/// <summary>
	/// Passed unchanged to SkinsScript.ClothesClick together with position.
	/// </summary>
	private int posInList;

	public GameObject skin;


	public List<GameObject> dialogs;

	public SkinsScript skinsScript;

	// Use this for initialization
	void Start () {
		closeCollider = GetComponent<BoxCollider2D>();
		
		animator = GetComponent<Animator> ();
	}


	void OnEnable()
	{
		DissmisAll ();
	}

	
	void DissmisAll()
	{
		foreach (GameObject item in dialogs) {
			item.SetActive(false);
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



	public void ShowDialog(Сlothes item, StoreItemsScript.Types type, Sprite sprite, int pos, int posInlist)
	{
		title.text = item.discription;
		price.text = item.price.ToString();

		// The description comes from StoreItemsScript.currentType, not from the type argument.
		switch (StoreItemsScript.currentType) {
		case StoreItemsScript.Types.HEAD:
			discription.text = "Color theme for hemlet";
			break;
		case StoreItemsScript.Types.BODY:
			discription.text = "Color theme for shirt";
			break;
		case StoreItemsScript.Types.BAG:
			discription.text = "Color theme for backpack";
			break;
		}

		position = pos;

		posInList = posInlist;

		skin.GetComponent<SpriteRenderer> ().sprite = sprite;

		isBought = false;

		// Activation comes last, so OnEnable's DissmisAll runs after the labels and sprite are
		// filled.
		gameObject.SetActive(true);
	}


	IEnumerator Click()
	{
		GameController.PlaySound (gameObject);
		
		yield return new WaitForSeconds(0.3f);
		
		// The type is read after the 0.3 second delay, so it reflects the value current at that
		// moment.
		switch (StoreItemsScript.currentType) {
		case StoreItemsScript.Types.HEAD:
			BuyHemletSkin();
			break;
		case StoreItemsScript.Types.BODY:
			BuyBodySkin();
			break;
		case StoreItemsScript.Types.BAG:
			BuyBagSkin();
			break;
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
			
			if ( buyCollider == Physics2D.OverlapPoint( pos ))
			{
				StartCoroutine(Click());
			}
		}
	}


	IEnumerator CloseClick()
	{
		GameController.PlaySound (gameObject);

		yield return new WaitForSeconds(0.3f);
		
		gameObject.SetActive (false);
	}


	void onClose()
	{
		isClosed = true;
	} 


	void BuyHemletSkin()
	{
		// The test is greater-or-equal, so a balance exactly equal to the price buys the skin.
		if (GameBussinesManager.Instance ().GetCarrotsCout () >= GameBussinesManager.Instance ().clothesList.clothing_head [position].price) {
			GameBussinesManager.Instance().DecreaseCarrots(GameBussinesManager.Instance ().clothesList.clothing_head [position].price);

			// The skin's name serves as the key of its owned flag.
			PlayerPrefsX.SetBool(GameBussinesManager.Instance().clothesList.clothing_head[position].name, true);
			GameBussinesManager.Instance().SetCurrentHeadSkin(position);
			// Runs after the new current skin is set, so skinsScript sees the updated selection.
			skinsScript.ClothesClick(posInList, position);

			isBought = true;
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (false);
			// Index 4 of dialogs is shown when the carrots do not cover the price.
			dialogs[4].SetActive(true);
		}

	}


	void BuyBodySkin()
	{
		// Same flow as BuyHemletSkin, using clothing_body and SetCurrentBodySkin.
		if (GameBussinesManager.Instance ().GetCarrotsCout () >= GameBussinesManager.Instance ().clothesList.clothing_body [position].price) {
			GameBussinesManager.Instance().DecreaseCarrots(GameBussinesManager.Instance ().clothesList.clothing_body [position].price);


			PlayerPrefsX.SetBool(GameBussinesManager.Instance().clothesList.clothing_body[position].name, true);
			GameBussinesManager.Instance().SetCurrentBodySkin(position);
			skinsScript.ClothesClick(posInList, position);

			isBought = true;
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (false);
			dialogs[4].SetActive(true);
		}
		
	}

	
	void BuyBagSkin()
	{
		// Same flow as BuyHemletSkin, using clothing_bag and SetCurrentBagSkin.
		if (GameBussinesManager.Instance ().GetCarrotsCout () >= GameBussinesManager.Instance ().clothesList.clothing_bag [position].price) {
			GameBussinesManager.Instance().DecreaseCarrots(GameBussinesManager.Instance ().clothesList.clothing_bag [position].price);

			PlayerPrefsX.SetBool(GameBussinesManager.Instance().clothesList.clothing_bag[position].name, true);
			GameBussinesManager.Instance().SetCurrentBagSkin(position);
			skinsScript.ClothesClick(posInList, position);
			
			isBought = true;
			gameObject.SetActive (false);

		} else {
			gameObject.SetActive (false);
			dialogs[4].SetActive(true);
		}
		
	}
}
