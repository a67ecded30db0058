/*
 * Shows a purchase dialog for the next level of a head, body or bag item, chosen by
 * StoreItemsScript.currentType and GameBussinesManager.currentListPosition. Each time the object
 * is enabled, it hides the dialogs list and fills the title, price and value labels from the
 * matching levelList entry. Update checks mouse clicks against the close and buy colliders. Either
 * click plays a sound and acts 0.3 seconds later in a coroutine. A buy spends carrots, marks the
 * store item bought, records the item level and calls StoreItemsScript.MakeChanges; if the carrots
 * fall short, the dialog hides itself and shows dialogs[4] instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogBuyScript : MonoBehaviour {
	/// <summary>
	/// Assigned in the Inspector. The close collider, by contrast, is the BoxCollider2D on this
	/// object itself, fetched in Start.
	/// </summary>
	public BoxCollider2D buyCollider;

	public TextMesh titleLabel;

	public TextMesh priceLabel;

	public TextMesh valueLabel;


	public Sprite sprite1;

	public Sprite sprite2;

	public SpriteRenderer spriteRenderer;


	private BoxCollider2D closeCollider;

	/// <summary>
	/// Set only by onClose; Update turns it into a deactivation on its next run and then clears it.
	/// </summary>
	private bool isClosed = false;

	/// <summary>
	/// Ignores further buy clicks after a successful purchase until OnEnable clears it on the next
	/// showing.
	/// </summary>
	private bool isBought = false;


	private Animator animator;

	public GameObject life1;

	public GameObject life2;

	public GameObject life3;

	/// <summary>
	/// Every entry is hidden on enable, and index 4 is the one shown when a purchase cannot be
	/// afforded, so the list needs at least five entries.
	/// </summary>
	public List<GameObject> dialogs;



	// Use this for initialization
	void Start () {

		closeCollider = GetComponent<BoxCollider2D>();
		
		animator = GetComponent<Animator> ();

	}


	void OnEnable()
	{
		DissmisAll ();
		// Runs on every enable, so the labels use the type and list position that are current when
		// the dialog opens.
		InitDialog ();
		isClosed = false;
		isBought = false;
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


	void onClose()
	{
		isClosed = true;
	}


	void InitDialog()
	{
		// A type that matches no case leaves the labels as the previous showing set them.
		switch (StoreItemsScript.currentType) {
		case StoreItemsScript.Types.HEAD:
			ChoisePriceHemlet();
			break;
		case StoreItemsScript.Types.BODY:
			ChoisePriceBody();
			break;
		case StoreItemsScript.Types.BAG:
			ChoisePriceBag();
			break;
		}

	}


	void ChoisePriceHemlet()
	{
		// currentListPosition is zero-based, so position 0 is shown as "Hemlet 1 level".
		string levelString = string.Format("Hemlet {0} level", GameBussinesManager.Instance().currentListPosition + 1);
		string priceString = string.Format("{0}", GameBussinesManager.Instance().levelList.levels_head[GameBussinesManager.Instance().currentListPosition].price);

		titleLabel.text = levelString;
		priceLabel.text = priceString;

		// Only life values 2, 3 and 33 change the icons, turning on one, two or three of them; any
		// other value leaves the icons as the last showing set them.
		switch (GameBussinesManager.Instance().levelList.levels_head[GameBussinesManager.Instance().currentListPosition].life) 
		{
		case 2:
			life1.SetActive(true);
			life2.SetActive(false);
			life3.SetActive(false);
			break;
		case 3:
			life1.SetActive(true);
			life2.SetActive(true);
			life3.SetActive(false);
			break;
		case 33:
			life1.SetActive(true);
			life2.SetActive(true);
			life3.SetActive(true);
			break;
		}


	}


	void ChoisePriceBody()
	{
		string levelString = string.Format("Shirt {0} level", GameBussinesManager.Instance().currentListPosition + 1);
		string priceString = string.Format("{0}", GameBussinesManager.Instance().levelList.levels_body[GameBussinesManager.Instance().currentListPosition].price);
		// For example, a height of 12 is displayed as "12 m".
		string valueString =  string.Format("{0} m", GameBussinesManager.Instance().levelList.levels_body[GameBussinesManager.Instance().currentListPosition].height);

		titleLabel.text = levelString;
		priceLabel.text = priceString;
		valueLabel.text = valueString;

	}


	void ChoisePriceBag()
	{
		string levelString = string.Format("Backpack {0} level", GameBussinesManager.Instance().currentListPosition + 1);
		string priceString = string.Format("{0}", GameBussinesManager.Instance().levelList.levels_bag[GameBussinesManager.Instance().currentListPosition].price);
		// The bag shows min_height in the value label rather than a height field.
		string valueString =  string.Format("{0} m", GameBussinesManager.Instance().levelList.levels_bag[GameBussinesManager.Instance().currentListPosition].min_height);

		titleLabel.text = levelString;
		priceLabel.text = priceString;
		valueLabel.text = valueString;

	}


	IEnumerator CloseClick()
	{
		GameController.PlaySound (gameObject);

		// The close happens 0.3 seconds after the sound starts; deactivating the object then stops
		// any coroutine still running on it.
		yield return new WaitForSeconds(0.3f);

		gameObject.SetActive (false);
	}


	IEnumerator Click()
	{
		GameController.PlaySound (gameObject);
		
		yield return new WaitForSeconds(0.3f);
		
		// The type and list position are read after the delay, so they are the values current at
		// that moment rather than at the click.
		switch (StoreItemsScript.currentType) {
		case StoreItemsScript.Types.HEAD:
			BuyHemlet();
			break;
		case StoreItemsScript.Types.BODY:
			BuyBody();
			break;
		case StoreItemsScript.Types.BAG:
			BuyBag();
			break;
		}



	}
	
	void CloseButtonHandler()
	{
		// Clicks are read only on the frame the left button goes down, and the world point is
		// tested with OverlapPoint, which returns the collider found there.
		if(Input.GetMouseButtonDown(0))
		{
			
			// Convert the mouse coords to world coords
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// cast the world vector into a vector2
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );
			
			// compare collider objects with the collider in position "pos"
			if ( closeCollider == Physics2D.OverlapPoint( pos )){ 
				
				StartCoroutine(CloseClick());
			}

			if ( buyCollider == Physics2D.OverlapPoint( pos ) && !isBought)
			{
				StartCoroutine(Click());
			}
		}
	}


	void BuyHemlet()
	{
	


		// The test is greater-or-equal, so a balance exactly equal to the price is enough to buy.
		if(GameBussinesManager.Instance().GetCarrotsCout() >= GameBussinesManager.Instance().levelList.levels_head[GameBussinesManager.Instance().currentListPosition].price)
		{
			GameBussinesManager.Instance().DecreaseCarrots(GameBussinesManager.Instance().levelList.levels_head[GameBussinesManager.Instance().currentListPosition].price);

			// The store item is looked up with the same list position as the level entry, so
			// storeItems and levels_head are indexed in step.
			GameBussinesManager.Instance().storeItems[GameBussinesManager.Instance().currentListPosition].SetIsBoughtHemlet(true);
			GameBussinesManager.Instance().SetHeadItemLevel(GameBussinesManager.Instance().currentListPosition);

			StoreItemsScript.MakeChanges();

			// Set before deactivating; the next OnEnable resets it.
			isBought = true;

			gameObject.SetActive(false);

		}
		else
		{
			// The dialog hides itself first and then shows the dialog at index 4.
			gameObject.SetActive(false);
			dialogs[4].SetActive(true);
		}
	}



	
	void BuyBody()
	{
		
		// Same flow as BuyHemlet, using levels_body, SetIsBoughtBody and SetBodyItemLevel.
		if(GameBussinesManager.Instance().GetCarrotsCout() >= GameBussinesManager.Instance().levelList.levels_body[GameBussinesManager.Instance().currentListPosition].price)
		{
			GameBussinesManager.Instance().DecreaseCarrots(GameBussinesManager.Instance().levelList.levels_body[GameBussinesManager.Instance().currentListPosition].price);
			
			GameBussinesManager.Instance().storeItems[GameBussinesManager.Instance().currentListPosition].SetIsBoughtBody(true);
			GameBussinesManager.Instance().SetBodyItemLevel(GameBussinesManager.Instance().currentListPosition);
			
			StoreItemsScript.MakeChanges();
			
			isBought = true;
			
			gameObject.SetActive(false);
			
		}
		else
		{
			gameObject.SetActive(false);
			dialogs[4].SetActive(true);
		}
	}



	
	void BuyBag()
	{
		
		// Same flow as BuyHemlet, using levels_bag, SetIsBoughtBag and SetBagItemLevel.
		if(GameBussinesManager.Instance().GetCarrotsCout() >= GameBussinesManager.Instance().levelList.levels_bag[GameBussinesManager.Instance().currentListPosition].price)
		{
			GameBussinesManager.Instance().DecreaseCarrots(GameBussinesManager.Instance().levelList.levels_bag[GameBussinesManager.Instance().currentListPosition].price);
			
			GameBussinesManager.Instance().storeItems[GameBussinesManager.Instance().currentListPosition].SetIsBoughtBag(true);
			GameBussinesManager.Instance().SetBagItemLevel(GameBussinesManager.Instance().currentListPosition);
			
			StoreItemsScript.MakeChanges();
			
			isBought = true;
			
			gameObject.SetActive(false);
			
		}
		else
		{
			gameObject.SetActive(false);
			dialogs[4].SetActive(true);
		}
	}

}
