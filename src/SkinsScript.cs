using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The colour skins of StoreItemsScript.currentType, one slot per skin. A tap on an owned skin
/// wears it; a tap on one not owned opens the skin dialog. Skin 0 is always owned; the others once
/// DialogBuySkin has saved their name.
/// </summary>
public class SkinsScript : MonoBehaviour {

	/// <summary>
	/// Slot i shows skin i: its collider (with a SpriteRenderer), its label and its "worn" marker.
	/// Slots past the skins of the current type are hidden.
	/// </summary>
	public List<BoxCollider2D> slots;

	public List<TextMesh> labels;

	public List<GameObject> wornMarks;

	public List<Sprite> headSprites;

	public List<Sprite> bodySprites;

	public List<Sprite> bagSprites;

	public DialogBuySkin dialogBuySkin;

	private StoreItemsScript.Types shownType;


	// Use this for initialization
	void Start () {
		ShowSkins ();
	}
	
	// Update is called once per frame
	void Update () {
		// The tabs belong to StoreItemsScript; follow them.
		if (shownType != StoreItemsScript.currentType) {
			dialogBuySkin.gameObject.SetActive (false);
			ShowSkins ();
		}

		ButtonsHandler ();
	}


	List<Сlothes> Skins()
	{
		switch (StoreItemsScript.currentType) {
		case StoreItemsScript.Types.HEAD:
			return GameBussinesManager.Instance ().clothesList.clothing_head;
		case StoreItemsScript.Types.BODY:
			return GameBussinesManager.Instance ().clothesList.clothing_body;
		default:
			return GameBussinesManager.Instance ().clothesList.clothing_bag;
		}
	}


	List<Sprite> Sprites()
	{
		switch (StoreItemsScript.currentType) {
		case StoreItemsScript.Types.HEAD:
			return headSprites;
		case StoreItemsScript.Types.BODY:
			return bodySprites;
		default:
			return bagSprites;
		}
	}


	int CurrentSkin()
	{
		switch (StoreItemsScript.currentType) {
		case StoreItemsScript.Types.HEAD:
			return GameBussinesManager.Instance ().currentHeadSkin;
		case StoreItemsScript.Types.BODY:
			return GameBussinesManager.Instance ().currentBodySkin;
		default:
			return GameBussinesManager.Instance ().currentBagSkin;
		}
	}


	bool IsOwned(int i)
	{
		return i == 0 || PlayerPrefsX.GetBool (Skins () [i].name, false);
	}


	void ShowSkins()
	{
		shownType = StoreItemsScript.currentType;

		List<Сlothes> skins = Skins ();

		for (int i = 0; i < slots.Count; i++) {
			slots[i].gameObject.SetActive(i < skins.Count);
			if (i < skins.Count) {
				slots[i].GetComponent<SpriteRenderer>().sprite = Sprites()[i];
				ShowLabel(i);
			}
		}

		ClothesClick (CurrentSkin (), CurrentSkin ());
	}


	void ShowLabel(int i)
	{
		Сlothes skin = Skins () [i];

		if (IsOwned (i)) {
			labels[i].text = skin.discription;
		} else {
			labels[i].text = string.Format("{0}: {1}", skin.discription, skin.price);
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

			for (int i = 0; i < slots.Count; i++) {
				if (touched == slots[i]) {
					GameController.PlaySound (slots[i].gameObject);
					SkinClick (i);
				}
			}
		}
	}


	/// <summary>
	/// Slot i shows skin i, so both the list position and the slot are i.
	/// </summary>
	void SkinClick(int i)
	{
		if (IsOwned (i)) {
			switch (StoreItemsScript.currentType) {
			case StoreItemsScript.Types.HEAD:
				GameBussinesManager.Instance ().SetCurrentHeadSkin (i);
				break;
			case StoreItemsScript.Types.BODY:
				GameBussinesManager.Instance ().SetCurrentBodySkin (i);
				break;
			case StoreItemsScript.Types.BAG:
				GameBussinesManager.Instance ().SetCurrentBagSkin (i);
				break;
			}
			ClothesClick (i, i);
		} else {
			dialogBuySkin.ShowDialog (Skins () [i], StoreItemsScript.currentType, Sprites () [i], i, i);
		}
	}


	/// <summary>
	/// Marks the skin at slot posInList as the one worn. Also called by DialogBuySkin after a
	/// purchase, so the bought skin's label loses its price.
	/// </summary>
	public void ClothesClick(int posInList, int position)
	{
		for (int i = 0; i < wornMarks.Count; i++) {
			wornMarks[i].SetActive(i == posInList);
		}

		ShowLabel (posInList);
	}
}
