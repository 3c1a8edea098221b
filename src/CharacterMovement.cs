/*
 * Moves a launched character straight along its facing, at a speed derived from stored player
 * stats. launch checks where the touch started, computes and caps the speed, and sets the launched
 * flag. After that, some caller must call pseudoUpdate each frame; it restores speed after a
 * stumble and advances the transform. correctDirection, moveAwayFrom and SetCharacterRotation only
 * turn the character, so movement follows whatever facing they leave.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {
	
	private float baseSpeed = 2;
	
	private float actualSpeed;
	private float currentSpeed;
	private float speedModifier =  2;
	private float speedStumbleModifier = 0.6f; 
	private bool recovering;
	
	private float recoverTime;
	
	private bool launched;
	private int corrected = 0;
	
	private float dist;
	private Quaternion rotation;
	
	private bool stop = false;
	
	private Vector3 goal;
	
	private Vector2 begin;
	private Vector2 end;
	
	private Transform player;
	private Camera camera;
	private Vector3 screenPos;
	
	private int screenWidth = 960;
	private int screenHeight = 640;
	
	void Start () {
		player = GameObject.FindWithTag("character").transform;
		camera = Camera.main;
		Vector2 devSize = ToolBox.deviceScreenSize();
		screenHeight = (int) devSize.y;
        screenWidth = (int) devSize.x;
	}
	
	public void calculate(Vector2 begin, Vector2 maths){
		
	}
	
	
	public void SetCharacterRotation(Vector3 facingPoint){
		transform.LookAt(facingPoint);
	}
	
	/// <summary>
	/// Not a Unity message, so the character advances only when another script calls this.
	/// </summary>
	public void pseudoUpdate () {
		//Update recovery time if buffed.
		if(recovering){
			// Once the stumble window has passed, every call sets the speed back to the launch
			// speed.
			if(Time.time >= recoverTime){
				currentSpeed = actualSpeed;
				
			}
		}
		if(launched){
			movement();
		}
    }
	
	
	
	public void correctDirection(Vector2 begin, Vector2 end){
		
		// Only the first two corrections turn the character; later calls change nothing.
		if(corrected < 2){
			RaycastHit dir1 = ToolBox.castRayfromScreen(begin);
			RaycastHit dir2 = ToolBox.castRayfromScreen(end);
			
			Vector3 v1 = dir1.point;
			Vector3 v2 = dir2.point;
			// Flattening both hit points keeps the new facing horizontal.
			v1.y = 0;
			v2.y = 0;
			
			transform.LookAt(transform.position + (v2-v1).normalized*2);
			corrected++;
		}
	}
	
	int PullSpeed(){
		
		int extraSpeedFromStats = 0;
		
		string toMatch = PlayerPrefs.GetString("Current_Player");
		print(toMatch);
		
		if(PlayerPrefs.HasKey(toMatch+"CombinedBonusStats")){
			string temp = PlayerPrefs.GetString(toMatch+"CombinedBonusStats");
			// The bonus record is space-separated and its third field is parsed as extra speed, so
			// it needs at least three fields and that field must be an integer.
			string[] tempArray = temp.Split(' ');
			print(tempArray[2]);
			extraSpeedFromStats = int.Parse(tempArray[2]);
		}
		
		int speedStat = PlayerPrefs.GetInt(toMatch+"_Speed");
		
		return extraSpeedFromStats + speedStat;
	}
	
	
	public bool launch(Vector2 begin, float dragLength){
		float speed = PullSpeed();
		speed = speed/4;
		
		screenPos = camera.WorldToScreenPoint(player.position);
		
		// Accepts a start point only in the middle third of the screen width, with y below half
		// the screen height.
		if((new Rect(Screen.width/3, 0, Screen.width/3, Screen.height/2)).Contains(begin))
		{
			speedModifier = gameObject.GetComponent<ArrowHandler>().getSpeedMod();
			// Example: a stat sum of 8 gives speed 2; with a modifier of 0.5 that is 2 + 2 + 2.5 =
			// 6.5. Any result above 7 is capped at 7.
			actualSpeed = Mathf.Abs(baseSpeed + speed + speedModifier*5);
			if(actualSpeed > 7){
				actualSpeed = 7;
			}
			currentSpeed = actualSpeed;
			launched = true;
			return true;
		}
		else return false;
	}
	
	public void movement(){
		if (!stop){
			transform.position += transform.forward * (currentSpeed * Time.deltaTime);
		}
	}
	
	public void stumble(){
		recoverTime = Time.time + 1;
		// The character runs at 60% of launch speed for one second, then pseudoUpdate restores the
		// full speed.
		currentSpeed = actualSpeed * speedStumbleModifier;
		recovering = true;
	}
	
	public void moveAwayFrom(PlayerStats _player){
		Vector3 distance = transform.position - _player.transform.position;
		distance.y = 0;
		transform.LookAt(transform.position + distance*3);
	}
	
	public void MoveToward(PlayerStats ballCarrier){
		Debug.Log("Fix Facing!!!!!!! ");
	}
	
	public bool hasLaunched(){
		return launched;
	}
	
	public int hasCorrected(){
		return corrected;
	}
	
	public void Stop(){
		stop = true;
	}
}
