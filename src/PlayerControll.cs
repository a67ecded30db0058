using UnityEngine;
using System.Collections;

public class PlayerControll : MonoBehaviour{

	public CNJoystick joystick;
	public TextMesh label;
	public GameObject magneet;
	public TextMesh heigth;
	public TextMesh tapText;
	public GameObject plane;
	private float speed = 3.5f;
	public GameObject joystickCamera;
	public GameObject bunnyCollapse;
	public GameObject openUpButton;
	public GameObject challengeAnimation;
    public CameraShake shake;
	private float delta = DEF_SPEED;
	private Animator anim;
	public Animator animationHead;
	public Animator animationBag;
	private Vector3 totalMove;
	private Vector3 targetPos = Vector3.zero;
	private float currentTime = 0F;
	private float magneetTime = 0F;
	private float deadTime = 0;
	
	private int count = 1;
	
	private static readonly float END_TIME = 4f; 
	private static readonly float MAGNEET_END_TIME = 5f; 
	private static readonly float DEF_SPEED = 0.4f; 
	private static readonly float ANVIL_SPEED = 0.8f; 
	private static readonly float END_DEAD_TIME = 1f; 
	private bool diedFromFall = false;
	private bool diedFromObstacle = false;
	private float shift = 0f;
	private bool startGame = false;
	private bool tapped = false;
	private bool moveCenter = false;
    private CharacterController characterController;
    
    private int currentHeight;
    private int parashootStartH;
    private int parashootEndtH;
	
	private int dodgeCount;
	
	private float challengeHeight;
	public BaloonsScript baloonsScript;
	private int baloonCount;
	public GameControllButton mButton;

    void Start()
	{
		if(Application.loadedLevelName != "TutorialScene")
		{
			Init();
		}
		else
		{
			InitTutorial();
		}
    }
	
	void Init()
	{
		GameController.Instance().SetHealth(GameBussinesManager.Instance().GetLifesCount());
		
		ChallengeManager.Instance().isChange = false;
		diedFromFall = false;
        diedFromObstacle = false;
		GameController.Instance().SetGoldenCarrotDestroyed(false);
		anim = GetComponent<Animator>();
		characterController = GetComponent<CharacterController>();
		RenderSettings.fogEndDistance = GameBussinesManager.Instance().GetCurrentHeight();
		transform.position = new Vector3(0, -8f, -1f * GameBussinesManager.Instance().GetCurrentHeight());
		plane.transform.position = new Vector3(0, 0f, -1f * GameBussinesManager.Instance().GetCurrentHeight());
		
		anim.Play(GameBussinesManager.Instance().clothesList.clothing_body[GameBussinesManager.Instance().currentBodySkin].animation);
		animationHead.Play(GameBussinesManager.Instance().clothesList.clothing_head[GameBussinesManager.Instance().currentHeadSkin].animation);
		animationBag.Play(GameBussinesManager.Instance().clothesList.clothing_bag[GameBussinesManager.Instance().currentBagSkin].animation);
		
		shift = 0f;
		startGame = false;
        moveCenter = false;
		challengeHeight = 0f;
        
		currentHeight = -GameBussinesManager.Instance().GetCurrentHeight();
		
		parashootStartH = GameBussinesManager.Instance().getCurrentStartParashootHeight();
		parashootEndtH = GameBussinesManager.Instance().getCurrentEndParashootHeight();
		
		dodgeCount = PlayerPrefs.GetInt("dodgeCount", 0);
		
        
        
        oldHeight = PlayerPrefs.GetFloat(GameBussinesManager.Instance().challengesList.challenges[1].first_condition, 0f);
        
        targetPos.z = transform.position.z;
	}
	
	void InitTutorial()
	{
        GameController.Instance().SetHealth(3);
        GameController.Instance().protectPoints = 1;
		
		ChallengeManager.Instance().isChange = false;
		diedFromFall = false;
        diedFromObstacle = false;
		GameController.Instance().SetGoldenCarrotDestroyed(false);
		anim = GetComponent<Animator>();
		characterController = GetComponent<CharacterController>();
		RenderSettings.fogEndDistance = 3000f;
		transform.position = new Vector3(0, -8f, -1f * 3000f);
		plane.transform.position = new Vector3(0, 0f, -1f *3000f);
		
		anim.Play("Robocop");
		animationHead.Play("Robocop");
		animationBag.Play("Robocop");
		
		shift = 0f;
		startGame = false;
        moveCenter = false;
		challengeHeight = 0f;
        
		currentHeight = -3000;
		
		parashootStartH = 1300;
		parashootEndtH = 0;
        
        targetPos.z = transform.position.z;
	}

    void FixedUpdate()
	{
		if(startGame == false)
		{
			delta = 0f;
			if (tapped || Input.touchCount >=1 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) 
			{	
				tapText.gameObject.SetActive(false);
				anim.SetBool("start", true);
				moveCenter = true;
			}
		}
		tapped = false;
		
		if(moveCenter)
		{
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, transform.position.z), 0.3f);
			
			
			if(transform.position.x == 0f)
			{
				if(transform.position.y == 0f)
				{
					moveCenter = false;
				}
			}
		}
		
		
        if(diedFromObstacle == false && diedFromFall == false)
        {
        if(mButton.state == false)
        {
            if(joystick.gameObject.activeSelf)
            {
                joystick.gameObject.SetActive(false);
            }
            
            
            characterController.Move(Vector3.forward * delta * count);
			
			
			
			//touch
			if(Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
					
				// Handle finger movements based on touch phase.
				switch (touch.phase) 
				{
					// Record initial touch position.
					case TouchPhase.Began:
						targetPos.x = Camera.main.ScreenToWorldPoint(	new Vector3(touch.position.x, touch.position.y, 10f)
																	).x;
						targetPos.y = Camera.main.ScreenToWorldPoint(	new Vector3(touch.position.x, touch.position.y, 10f)
																	).y;
						Debug.Log(targetPos);
						break;
				
					case TouchPhase.Moved:
						targetPos.x = Camera.main.ScreenToWorldPoint(	new Vector3(touch.position.x, touch.position.y, 10f)
																	).x;
						targetPos.y = Camera.main.ScreenToWorldPoint(	new Vector3(touch.position.x, touch.position.y, 10f)
																	).y;
						Debug.Log(targetPos);
						break;
				}
				targetPos.z = transform.position.z;
				transform.position = Vector3.MoveTowards( 	transform.position, targetPos, 
															speed *  Time.deltaTime);
			}
			
			
        }
        else
        {
            if(joystick.gameObject.activeSelf == false)
            {
                joystick.gameObject.SetActive(true);
            }
            
            characterController.Move(Vector3.up * totalMove.y * Time.deltaTime * speed +  Vector3.right * totalMove.x * Time.deltaTime * speed + Vector3.forward * delta * count);
			
        }
       
            
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z - 10f);
            shift = transform.position.z - 10;
			if(startGame == true)
			{
				boundCalc();
			}
      
        }
        else if(diedFromObstacle == false && diedFromFall == true)
        {
             characterController.Move(Vector3.forward * delta * count);
        }else if(diedFromObstacle == true && diedFromFall == false)
        {
            shift = shift + 0.4f;
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, shift);
        }
		
		
		heigth.text = ((int)(-1 * transform.position.z)).ToString();
		
		if(anim.GetBool("isAnvil") == false)
		{
			delta = DEF_SPEED - baloonsScript.GetCount() * 0.03f;
		}
	}

	private void boundCalc() 
	{
		float halfWidth = transform.localScale.x/Screen.width;
		float halfHeight = transform.localScale.y/Screen.height;
		
		Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
		pos.x = Mathf.Clamp( pos.x, 		halfWidth	, 1 - halfWidth );
		pos.y = Mathf.Clamp( pos.y, 		halfHeight	, 1 - halfHeight );
		pos.z = 10;
		
		transform.position = Camera.main.ViewportToWorldPoint(pos);
	}
	
	
	
	private void EndJump()
	{
		joystickCamera.SetActive(true);
		delta = DEF_SPEED;
		startGame = true;
	}
	
	
	
	void Awake ()
	{
		joystick.JoystickMovedEvent += JoystickMovedEventHandler;
		joystick.FingerLiftedEvent += StopMoving;
		totalMove = Vector3.zero;
	}
	private void StopMoving ()
	{
		totalMove = Vector3.zero;
	}
   
    void Update()
    {
		// Taps are per frame and a frame may run no FixedUpdate, so the start tap is kept for it.
		tapped |= Input.touchCount >=1 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0);
		challengeHeight = GameBussinesManager.Instance().GetCurrentHeight() + transform.position.z;
		
		if(transform.position.z > -parashootStartH)
		{
			//Critical
			if(ChallengeManager.Instance().GetCurrentLevel() == 3)
			{
				if(transform.position.z + GameBussinesManager.Instance().challengesList.challenges[3].first_condition_value -10 >= 0)
				{
					GameController.Instance().isCriticalLanding = true;
				}
			}
			//Soft LAnding
			if(ChallengeManager.Instance().GetCurrentLevel() == 5)
			{
				if(transform.position.z + GameBussinesManager.Instance().challengesList.challenges[5].third_condition_value -10 >= 0)
				{
					GameController.Instance().isCriticalLanding = true;
				}
			}
			CheckCondition1Challenge2();



            if(anim.GetBool("isAnvil") == false) {
                openUpButton.SetActive(true);
            }else {
                openUpButton.SetActive(false);
            }
		}
		
		
		anvilTimer();
		magneetTimer();
		
		
		//timer no dead = died from fall
		if( DiedFromFall() == true)
		{
			diedFromFall = true;
			deadTime = deadTime + Time.deltaTime;
			if(deadTime >= END_DEAD_TIME)
			{
				deadTime = 0F;
				GameController.Instance().SetHealth(0);
				if(Application.loadedLevelName != "TutorialScene")
				{
			        AutoFade.LoadLevel("WellDoneScene", 0.5f, 0.0f, Color.white);
				}
				else
				{
			        AutoFade.LoadLevel("GameScene", 0.5f, 0.0f, Color.white);
				}
			}
		}
		
		if( DiedFromObstacle () == true)
		{
        if(Application.loadedLevelName != "TutorialScene")
        {
            diedFromObstacle = true;
            deadTime = deadTime + Time.deltaTime;
            if(deadTime >= END_DEAD_TIME)
            {
                deadTime = 0F;
                GameController.Instance().SetHealth(0);
                AutoFade.LoadLevel("WellDoneScene", 0.5f, 0.0f, Color.white);
                
            }
        }else
        {
            GameController.Instance().SetHealth(1);
        }
		}
		
		
		if(transform.position.z >= currentHeight + 1)
		{
			currentHeight ++;
		}
		
		if(Application.loadedLevelName != "TutorialScene")
		{
			ChallengeManager.Instance().CheckChallenge();
        
			if(ChallengeManager.Instance().isChange == true)
			{
				challengeAnimation.SetActive(true);
				ChallengeManager.Instance().isChange = false;
			}
		}
    }
	
	private bool DiedFromFall()
	{
		if(transform.position.z > -parashootEndtH)
		{
			GameController.Instance().isDead = true;
			GameController.Instance().isSafeLanding = false;
			CheckCondition1Challenge2();
			return true;
		}
		return false;
	}

    private float oldHeight = 0;

    void CheckCondition1Challenge2()
    {
        if (ChallengeManager.Instance().GetCurrentLevel() == 1)
        {
            float currentHeigth = challengeHeight + oldHeight;
            PlayerPrefs.SetFloat(GameBussinesManager.Instance().challengesList.challenges[1].first_condition, currentHeigth);

            int resultHeight = (int)((currentHeigth / GameBussinesManager.Instance().challengesList.challenges[1].first_condition_value) * 100);
            ChallengeManager.Instance().SetPercentChallengeCondition(0, resultHeight);

            if (currentHeigth >= GameBussinesManager.Instance().challengesList.challenges[1].first_condition_value)
            {
                ChallengeManager.Instance().SetCompleteChallengeCondition(0);
            }
        }
    }
	
	private bool DiedFromObstacle()
	{
		if(GameController.Instance().GetHealth() <= 0)
		{
			GameController.Instance().isDead = true;
			GameController.Instance().isSafeLanding = false;
			CheckCondition1Challenge2();
			return true;
		}
		return false;
	}
	
	private void anvilTimer()
	{
		if(anim.GetBool("isAnvil") == true)
		{
		currentTime = currentTime + Time.deltaTime;
			if(currentTime >= END_TIME)
			{
			currentTime = 0F;
				setAnvil(false);
			}
		}
	}
	
	private void magneetTimer()
	{
		if(magneet.activeSelf == true)
		{
			magneetTime = magneetTime + Time.deltaTime;
			if(magneetTime >= MAGNEET_END_TIME)
			{
				magneetTime = 0f;
				magneet.SetActive(false);
			}
		}
	}
	
	
	
	public void setAnvil(bool isAnvil)
	{
			anim.SetBool("isAnvil", isAnvil);
			if(isAnvil == true)
			{
				delta = ANVIL_SPEED;
				count = 2;
			}
			else
			{
				delta = DEF_SPEED;
				count = 1;
			}
	}
	
	
	
	void JoystickMovedEventHandler (Vector3 dragVector)
	{
		totalMove = dragVector;	
	}
	
	void FaceMovementDirection (Vector3 direction)
	{
		if (direction.sqrMagnitude > 0.1) {
			transform.up = direction;
		}
	}
	
	
	IEnumerator Wait()
	{
        yield return new WaitForSeconds(0.01f);
        label.text = GameController.Instance().getPoints().ToString();
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag == "carrot")
		{
			StartCoroutine(Wait());
		}
		else if(other.transform.tag == "golden_carrot")
		{
			GameController.Instance().currentGoldenCarrotCount = GameController.Instance().currentGoldenCarrotCount + 1;
			
			if(ChallengeManager.Instance().GetCurrentLevel() == 5)
			{
				PlayerPrefs.SetInt("goldencarrotscount", PlayerPrefs.GetInt("goldencarrotscount", 0) + 1);
			}
			
            label.text = GameController.Instance().getPoints().ToString();
		}
		else if(other.transform.tag == "nya")
		{
			currentTime = 0f;
			setAnvil(true);
			other.gameObject.SetActive(false);
		}
		else if(other.transform.tag == "rocket")
		{
			#if UNITY_ANDROID || UNITY_IPHONE
			Handheld.Vibrate();
			#endif
			
			GameController.Instance().DecreaseHealth();
			anim.SetBool("isDamage", true);

			DecreaseDoudge();
		}else if(other.transform.tag == "duck")
		{
			#if UNITY_ANDROID || UNITY_IPHONE
			Handheld.Vibrate();
			#endif
			
			anim.SetBool("isDamage", true);
			GameController.Instance().isDuckDead = true;

			DecreaseDoudge();
		}else if(other.transform.tag == "magneet_bonus")
		{
			magneetTime = 0f;
			magneet.SetActive(true);
		}else if(other.transform.tag == "collapse")
		{
            
			shake.enabled = true;

            IncreaseDoudge();
		}
        else if(other.gameObject.tag == "heli_blades" && other.transform.name != "blades")
        {
            shake.enabled = true;
        }
        
		else if(other.transform.name == "blades")
		{
			if(other.gameObject.tag == "heli_blades")
			{
				shake.enabled = true;
			}
			
			#if UNITY_ANDROID || UNITY_IPHONE
			Handheld.Vibrate();
			#endif
			
			bunnyCollapse.SetActive(true);
			GameController.Instance().isHeliDead = true;
			
		}else if(other.transform.tag == "Baloon")
		{
			baloonsScript.EnableBaloon(other.GetComponent<SpriteRenderer>().color);
			
			other.gameObject.SetActive(false);
		}
        else if(other.gameObject.tag == "homing_missile")
        {
			#if UNITY_ANDROID || UNITY_IPHONE
			Handheld.Vibrate();
			#endif
			GameController.Instance().DecreaseHealth();
			
            Destroy(other.gameObject);

        }
        else if(other.gameObject.tag == "ufo")
        {
			#if UNITY_ANDROID || UNITY_IPHONE
			Handheld.Vibrate();
			#endif
			GameController.Instance().DecreaseHealth();


            Destroy(other.gameObject);

        }
        else if (other.gameObject.tag == "Riddler box")
        {
            Destroy(other.gameObject);
            
            int randomValue = Random.Range(0, 6);
            
            switch(randomValue)
            {
               case 0:
                baloonsScript.EnableBaloon (Color.white);
                break;
            case 1:
                        if (GameController.Instance().GetHealth() != 3)
                        {
                            GameController.Instance().IncreaseHealth();
                        }
                break;
            case 2:
                magneetTime = 0f;
                magneet.SetActive(true);
                break;
            case 3:
                currentTime = 0f;
                setAnvil(true);
                break;
            case 4:
                GameController.Instance().currentCarrotCount = GameController.Instance().currentCarrotCount + 300;
                GameController.Instance().IncreaseCarrot();
                break;
            case 5:
                GameController.Instance().protectPoints = 1;
                break;
            }
        }
        else if (other.gameObject.tag == "Stork")
        {
			#if UNITY_ANDROID || UNITY_IPHONE
			Handheld.Vibrate();
			#endif
			GameController.Instance().DecreaseHealth();
			
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "portal")
        {
            transform.position = new Vector3(0f, 0f, Random.Range(-GameBussinesManager.Instance().GetCurrentHeight(), -GameBussinesManager.Instance().getCurrentEndParashootHeight()));
            
            Destroy(other.gameObject);
        }
		
	}
	
	
	private void DecreaseDoudge()
	{

        if(ChallengeManager.Instance().GetCurrentLevel() == 1)
		{
			if(shake.enabled == true)
			{
			dodgeCount = dodgeCount - 1;
			PlayerPrefs.SetInt("dodgeCount", dodgeCount);
			int percent = (int)(((float)dodgeCount / GameBussinesManager.Instance().challengesList.challenges[1].second_condition_value) * 100f);
            ChallengeManager.Instance().SetPercentChallengeCondition(1, percent);
			
			if(dodgeCount >= GameBussinesManager.Instance().challengesList.challenges[1].second_condition_value)
			{
				ChallengeManager.Instance().SetCompleteChallengeCondition(1);
			}
			}
		}
		
	}
	
	private void IncreaseDoudge()
	{
		if(ChallengeManager.Instance().GetCurrentLevel() == 1)
		{
			dodgeCount = dodgeCount + 1;
			PlayerPrefs.SetInt("dodgeCount", dodgeCount);
			int percent = (int)(((float)dodgeCount / GameBussinesManager.Instance().challengesList.challenges[1].second_condition_value) * 100f);
            ChallengeManager.Instance().SetPercentChallengeCondition(1, percent);
			
			if(dodgeCount >= GameBussinesManager.Instance().challengesList.challenges[1].second_condition_value)
			{
				ChallengeManager.Instance().SetCompleteChallengeCondition(1);
			}
		}
	}
	
	private void isDamage()
	{
		anim.SetBool("isDamage", false);
	}
}
