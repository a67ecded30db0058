/*
 * Lets the player trade stars for carrots in steps of 10 stars for 2000 carrots. The increase and
 * decrease buttons change the step count shown in the two texts. Convert applies the trade through
 * GameBussinesManager and resets the count. Update greys out decrease and convert while the count
 * is zero.
 */
using UnityEngine;

public class СonversionStarsToCarrots : MonoBehaviour {
	public BoxCollider2D increaseButton;
	public BoxCollider2D decreaseButton;
	public BoxCollider2D convertButton;

	public TextMesh result;
	public TextMesh starsCout;

	private SpriteRenderer increaseRenderer;
	private SpriteRenderer decreaseRenderer;
	private SpriteRenderer convertRenderer;
	
	private int increaseNum;
	private int oldNum;

	// Use this for initialization
	void Start () {
		increaseRenderer = increaseButton.gameObject.GetComponent<SpriteRenderer> ();
		decreaseRenderer = decreaseButton.gameObject.GetComponent<SpriteRenderer> ();
		convertRenderer = convertButton.gameObject.GetComponent<SpriteRenderer> ();
		Reset ();
	}
	
	// Update is called once per frame
	void Update () {
		// A touch is used when one is present; the mouse path runs only when there are no touches.
		if (Input.touchCount > 0){
			switch(Input.GetTouch(0).phase){
			case TouchPhase.Began:
				OnTouchBegan(Input.GetTouch(0));
				break;
			}
		}else
			ButtonsHandler ();

		// oldNum holds the last count the colours were set for, so they change only when the count
		// does; Reset sets it to -1, so the first Update always applies them.
		if (oldNum != increaseNum) {
			if(increaseNum <=0){
				decreaseRenderer.color = Color.gray;
				convertRenderer.color = Color.gray;
			}else{
				decreaseRenderer.color = Color.white;
				convertRenderer.color = Color.white;
			}
			oldNum = increaseNum;
		}
	}

	void ButtonsHandler(){
		
		//handle mousedown if mouse is present
		if(Input.GetMouseButtonDown(0)){
			Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			ClickHandler(wp);
		}
	}
	
	void OnTouchBegan(Touch touch){
		Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
		ClickHandler(wp);
	}

	void Reset(){
		result.text = "0";
		starsCout.text = "0";
		increaseNum = 0;
		oldNum = -1;
	}

	void ClickHandler (Vector3 wp)
	{
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		if(increaseButton == Physics2D.OverlapPoint(touchPos)){
			increaseNum++;
			// Reverts the step if the stars cannot cover it; e.g. with 25 stars a third step needs
			// 30, so the count stays at 2.
			if(GameBussinesManager.Instance().GetStarsCount() < increaseNum * 10){
				increaseNum --;
			}
			Calculate();
		}else if(decreaseButton == Physics2D.OverlapPoint(touchPos)){
			increaseNum--;
			if(increaseNum<=0){
				increaseNum = 0;
			}
			Calculate();
		}else if(convertButton == Physics2D.OverlapPoint(touchPos)){
			GameBussinesManager.Instance().IncreaseCarrots(increaseNum*2000);
			GameBussinesManager.Instance().DecreaseStars(increaseNum*10);
			Reset();
		}

	}

	private void Calculate(){
		starsCout.text =(increaseNum*10).ToString();
		result.text = (increaseNum*2000).ToString();
	}
}
