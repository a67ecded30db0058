using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The store's item levels: three tabs (helmet, shirt, backpack) and one row per level. Levels are
/// bought in order, so a row opens the buy dialog only when it is not bought and the row before it
/// is.
/// </summary>
public class StoreItemsScript : MonoBehaviour {

	public enum Types { HEAD, BODY, BAG }

	/// <summary>
	/// Read by the buy dialogs and SkinsScript.
	/// </summary>
	public static Types currentType = Types.HEAD;

	public BoxCollider2D headTab;

	public BoxCollider2D bodyTab;

	public BoxCollider2D bagTab;

	/// <summary>
	/// Row i is level i of the current type: its collider, its label and its "bought" marker.
	/// </summary>
	public List<BoxCollider2D> rows;

	public List<TextMesh> labels;

	public List<GameObject> boughtMarks;

	public TextMesh carrotsLabel;

	public TextMesh starsLabel;

	/// <summary>
	/// The DialogBuyScript object; it fills itself in OnEnable.
	/// </summary>
	public GameObject dialogBuy;

	/// <summary>
	/// The live store, for MakeChanges.
	/// </summary>
	private static StoreItemsScript instance;


	// Use this for initialization
	void Start () {
		instance = this;
		ShowItems ();
	}

	
	// Update is called once per frame
	void Update () {
		// The balance also changes outside the store's own dialogs (conversion, videos, places).
		ShowBalance ();

		ButtonsHandler ();
	}


	/// <summary>
	/// Called by DialogBuyScript after a purchase.
	/// </summary>
	public static void MakeChanges()
	{
		instance.ShowItems ();
	}


	void ShowBalance()
	{
		carrotsLabel.text = GameBussinesManager.Instance ().GetCarrotsCout ().ToString ();
		starsLabel.text = GameBussinesManager.Instance ().GetStarsCount ().ToString ();
	}


	void ShowItems()
	{
		for (int i = 0; i < rows.Count; i++) {
			labels[i].text = string.Format("{0} {1} level: {2}", ItemName(), i + 1, Price(i));
			boughtMarks[i].SetActive(IsBought(i));
		}

		ShowBalance ();
	}


	string ItemName()
	{
		switch (currentType) {
		case Types.HEAD:
			return "Hemlet";
		case Types.BODY:
			return "Shirt";
		default:
			return "Backpack";
		}
	}


	int Price(int i)
	{
		switch (currentType) {
		case Types.HEAD:
			return GameBussinesManager.Instance ().levelList.levels_head[i].price;
		case Types.BODY:
			return GameBussinesManager.Instance ().levelList.levels_body[i].price;
		default:
			return GameBussinesManager.Instance ().levelList.levels_bag[i].price;
		}
	}


	bool IsBought(int i)
	{
		switch (currentType) {
		case Types.HEAD:
			return GameBussinesManager.Instance ().storeItems[i].GetIsBoughtHemlet();
		case Types.BODY:
			return GameBussinesManager.Instance ().storeItems[i].GetIsBoughtBody();
		default:
			return GameBussinesManager.Instance ().storeItems[i].GetIsBoughtBag();
		}
	}


	void ButtonsHandler()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Convert the mouse coords to world coords
			Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// cast the world vector into a vector2
			Vector2 pos = new Vector2( mouseWorldPos.x, mouseWorldPos.y );

			Collider2D touched = Physics2D.OverlapPoint( pos );

			if (touched == headTab) {
				ChangeType(Types.HEAD, headTab);
			}
			else if (touched == bodyTab) {
				ChangeType(Types.BODY, bodyTab);
			}
			else if (touched == bagTab) {
				ChangeType(Types.BAG, bagTab);
			}

			for (int i = 0; i < rows.Count; i++) {
				// Level 0 is always bought, so i - 1 is a valid index here.
				if (touched == rows[i] && !IsBought(i) && IsBought(i - 1)) {
					StartCoroutine(Click(i));
				}
			}
		}
	}


	void ChangeType(Types type, BoxCollider2D tab)
	{
		GameController.PlaySound (tab.gameObject);
		currentType = type;
		// An open buy dialog shows the old type's item; it would buy the new type's.
		dialogBuy.SetActive (false);
		ShowItems ();
	}


	IEnumerator Click(int i)
	{
		GameController.PlaySound (rows[i].gameObject);

		yield return new WaitForSeconds(0.3f);

		GameBussinesManager.Instance ().currentListPosition = i;
		dialogBuy.SetActive (true);
	}
}
