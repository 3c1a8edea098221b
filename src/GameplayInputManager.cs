using UnityEngine;

/// <summary>
/// Turns touch 0 into taps, pre-launch aiming swipes and post-launch direction corrections.
/// </summary>
public class GameplayInputManager : MonoBehaviour {
	
	private CharacterMovement character;
	private CharacterStatus charStatus;
	private GameController controller;
	private InGameButtons inGame;
	private bool preLaunch = true;
	private ArrowHandler arrow;
    private OptionsMenu optionsMenu;
    private PracticeGUI practiceGUI;
	
	//Swiping vars
	private Vector2 touchStart;
	private Vector2 touchEnd;
	private float dragForgiveness;
	
	private bool launched = false;
	private bool usedSpecial = false;
	
	//to refer to our swiping graphic (placeholder)
	private Transform swipingGraphic;
	
	private Vector2 screenSize;
	private bool inPractice;

    void Awake() {
		
        // Only the component on the object named "Overseer" survives.
        if(transform.gameObject.name != "Overseer")
            Destroy(this);

        //calculates specialHitArea
		specialHitAreaHorizontal = Screen.width/3;
		specialHitAreaVertical = Screen.height;
		specialHitArea = new Rect(specialHitAreaHorizontal,0,specialHitAreaHorizontal,specialHitAreaVertical);
		
		// Scenes are named "game_play", so a leading "0" marks practice.
		if(Application.loadedLevelName[0].ToString() == "0") {
			inPractice = true;
		}
	

	}
	
	public void Initialize(GameController _controller) {
		controller = _controller;
	}

	/// <summary>
	/// Must run before any touch reaches the handlers, which use character, arrow, charStatus,
	/// inGame and swipingGraphic.
	/// </summary>
	public void falseStart(){
		character = GameObject.FindGameObjectWithTag("character").GetComponent<CharacterMovement>();
		arrow = character.gameObject.GetComponent<ArrowHandler>();
		charStatus = character.gameObject.GetComponent<CharacterStatus>();
		inGame = this.GetComponent<InGameButtons>();
		if(inPractice) {
			practiceGUI = GameObject.Find("PracticeText").GetComponent<PracticeGUI>();
			
			print(practiceGUI);
		}

		//grab the screensize
        screenSize = ToolBox.deviceScreenSize();
		
		swipingGraphic = GameObject.FindGameObjectWithTag("swiping").transform;
	}
	
    public void pseudoUpdate() {
       //creates the effects of swiping
		SwipeHideShow();
			
        if (Input.touchCount > 0) {
            touchHandler();
        }
    }
    private void touchHandler() {
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began) {
			touchBegan = true;
            TouchBegan(touch);
        }
        // Moved and Ended are ignored unless a Began was seen first, so a touch already down when
        // input starts is dropped.
        if (touch.phase == TouchPhase.Moved && touchBegan)
            TouchMoved(touch);
        if (touch.phase == TouchPhase.Ended && touchBegan) {
		touchBegan = false;
            TouchEnded(touch);
		}
        // A touch the system cancels ends without a tap or a swipe.
        if (touch.phase == TouchPhase.Canceled) {
		touchBegan = false;
		swiping = false;
		}
    }
    private void TouchBegan(Touch touch) {
        touchStart = touch.position;
		//moves the swiping graphic
		swiping = true;

    }
    private void TouchMoved(Touch touch) {
	if(GameController.paused)
	return;
	swiper(touch.position);
     	   if (!character.hasLaunched())
     	   	PreLaunch(touch);
    }
    private void TouchEnded(Touch touch) {
        touchEnd = touch.position;
		swiping = false;
		
        float actualDragDistance = Vector2.Distance(touchStart, touchEnd);

        // Drags up to 1/32 of screen width count as taps; on a 960-wide screen that is 30 pixels.
        float forgiveness = Screen.width/32;
        
        if (actualDragDistance <= forgiveness) {
            tapped(touch);
        }
        else if (actualDragDistance >= forgiveness && arrow.canLaunch()) {
            swipeInput(actualDragDistance,touchStart,touchEnd);
        }
        else if(preLaunch) {
            swipeInput(actualDragDistance,touchStart,touchEnd);
        }
    }
    private void tapped(Touch touch) {
		//if in practice
		if(inPractice) {
			print(practiceGUI);
			// While the practice overlay is up, taps go only to it.
			if(practiceGUI.GetPracticeActive()) {

				practiceGUI.ButtonCheck(touch.position);
				return;
			}
		}
		//if game paused
		if(GameController.paused)
        {
		// optionsMenu is only set once the pause button has opened the menu.
		optionsMenu.inGameTapped(touch.position);        
		}
		//if game unpaused
		else
        {
        InGameButtonCheck(touch.position);
		if(specialHitArea.Contains(touch.position) && character.hasLaunched()) {
			charStatus.activateSpecial();
		}
        }
    }
	
	private void InPractice(Touch touch) {
		//if the practice GUI is on
		if(practiceGUI.GetPracticeActive()) {
		}
		else {
		InGameButtonCheck(touch.position);
		}
	}
	
	private void InPracticePaused() {
	
	}
	
    private void PreLaunch(Touch touch) {
		
		Vector2 moved = new Vector2(touch.position.x,touch.position.y);
		
		// The aim point is clamped to at most 75 pixels above the bottom.
		if(touch.position.y>75f) {
			moved = new Vector2(touch.position.x,75f);
		}
		
		//defines the area relative to the character that allows him to swipe towards the correct direction
		//this rect will define the direction in which the player can swipe to change his direction
		Rect swipingLen = new Rect(Screen.width/3, 0, Screen.width/3, Screen.height/2);
		
		// Aiming only reacts when the swipe started in the bottom-middle box, the middle third
		// wide and half the screen high.
		if(swipingLen.Contains(touchStart)) {
			character.calculate(touchStart,moved);
			arrow.arrowAdjust(touchStart, touchEnd);
			arrow.calculateDist(touch.position);
		}
    }
    
    private void PostLaunch(Touch touch) {
    }
    private void InGamePaused(Touch touch) {
        if (touch.phase == TouchPhase.Ended) {
            optionsMenu.inGameTapped(touch.position);
            return;
        }
    }
  
    private void InGameButtonCheck(Vector2 touch) 
       {
		// inGame returns "noInstructions", so that value and unknown names fall through to
		// default.
		string btn = inGame.touchHandler(touch);
		switch (btn) 
        { 
        case "noInstruction":
        return;
        case "pause" :
			OptionsMenu();
			inGame.hide();
			// Buttons are hidden before pausing so they cannot be hit behind the menu.
			GameController.paused = true;
  		return;
    case "reload":
			   
			   Transform loader =    
			   Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0f,0f,0f), Quaternion.identity) as Transform;
			   loader.GetComponent<LoadScene>().reload();
			   
  		return;
		default:
		return;
		}
        
       }
	 private void OptionsMenu() {
		
		Transform options = Resources.Load("GUI/Options", typeof(Transform)) as Transform;
		options = Instantiate(options, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity) as Transform;
		//setting the reference to the options menu
		optionsMenu = options.gameObject.GetComponent<OptionsMenu>();
		}
		
    private void swipeInput(float actualDragDistance, Vector2 start, Vector2 end) {
		//this number determines the 'speed' of the swipe
		float limit = 280;
        
		float distance = Vector2.Distance(start, end);
		// Launch strength scales with swipe length: a 420-pixel swipe gives 1.5.
		float multiplier = distance/limit;
		
        if (GameController.paused)
            return;
			
        if (!character.hasLaunched() && character.launch(start,multiplier)) {
				arrow.destroyME();
				preLaunch = false;
                return;	
        }
        // After launch, at most two corrections while hasCorrected is below 2.
        if (character.hasCorrected() < 2 && !preLaunch) {
            character.correctDirection(start, end);            
        }
    }
	
	
	//moves the swiper
	void swiper(Vector2 touch) {
		//defines the size on the CHARACTER (not the camera) that corresponds to the swiping graphic
		Vector2 newSize = new Vector2(9.0f,6.0f);
		Vector2 resize;
		// Maps the touch to 0..1 of the screen, then to -4.5..4.5 by -3..3 in the graphic's local
		// space.
		resize.x = touch.x/screenSize.x;
		resize.y = touch.y/screenSize.y;
		
		//no idea what these numbers do, so don't ask, just worship
	newSize.x = -4.5f+newSize.x*resize.x;
	newSize.y = -3.0f+newSize.y*resize.y;
	
	//sets the swiping graphic in the correct position
	swipingGraphic.localPosition = new Vector3(newSize.x,newSize.y,5.2f);
	}
	
	
	void SwipeHideShow() {
	//turns the swiping graphic on/off
		if(swiping) {
			swipingGraphic.gameObject.active=(true);
		}
		else
			swipingGraphic.gameObject.active=(false);
	}
	
	
	//grabbing the object we touched
	private bool hitCharacter = false;
	private Transform hitObject;
	
	private bool touchBegan = false;
	private bool swiping =false;
	
	private float specialHitAreaHorizontal;
	private float specialHitAreaVertical;
	private Rect specialHitArea;
}
