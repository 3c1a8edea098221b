/*
 * Draws the aiming arrow for the character and turns a drag into a heading and a speed factor.
 * Start places a ground circle and caches the character's screen position once. arrowAdjust builds
 * the arrow when a touch begins in the right zone. calculateDist then scales and turns the arrow,
 * points the character along it and stores speedMod, which canLaunch and getSpeedMod expose.
 */
using UnityEngine;

public class ArrowHandler : MonoBehaviour {

	Transform arrowHead, arrowBody, arrowBody1, arrowHead1, circleBase;
	
	bool tapped;
	
	GameObject arrowHeadClone;
	GameObject arrowBodyClone;
	GameObject circleBaseClone;

	public GameObject prefab1;
	public GameObject prefab2; 
	public GameObject prefab3;

	bool arrowBuilt;

	float dist;

	Vector2 initialTouch;

	Quaternion rotation;

	Vector2 begin, end;

	bool paused;

	Transform player;
	Camera camera;
	CharacterMovement character;
	Vector3 screenPos;

	float speedMod;

	bool iphone3gs;

	Vector2 characterPosition;

	int screenWidth = 960;
	int screenHeight = 640;


	void Start () {
		// On this device dist is doubled before clamping.
		if (iPhoneSettings.generation == iPhoneGeneration.iPhone3GS) {
			iphone3gs = true;
		}

		player = GameObject.FindWithTag("character").transform;
		camera = Camera.main;
		character = GetComponent<CharacterMovement>();

		Vector2 v = ToolBox.deviceScreenSize();

		screenHeight = (int)v.y;
		screenWidth = (int)v.x;

		setCircle ();

		// Cached once, so every later distance and direction is measured from where the character
		// stood on screen at Start.
		characterPosition = camera.WorldToScreenPoint(player.position);

	}

	public void arrowAdjust (Vector2 begin, Vector2 end){
		screenPos = camera.WorldToScreenPoint(player.position) ;

		// Only a touch that starts in the middle third of the width and the lower half of the
		// screen builds the arrow, and only once.
		if (new Rect(Screen.width/3, 0, Screen.width/3, Screen.height/2).Contains(begin) && !arrowBuilt) {
			arrowBuilt = true;
			createArrow ();
		}


	}
	
	public void SetArrowRotation (Vector2 latestTouch){
	
		// Clamping y keeps the touch at or below the character on screen, so the arrow points
		// forward or sideways but never back.
		if (latestTouch.y > characterPosition.y) {
			latestTouch.y = characterPosition.y;
		}


		Vector2 vec = (characterPosition - latestTouch);

		Vector2 direction = vec.normalized;
		
		// Screen x and y become world x and z; LookAt aims each part along this vector from its
		// own position.
		Vector3 vect3 = new Vector3(direction.x, arrowBody.transform.position.y, direction.y);
		vect3 *= 2;
		
		arrowBody.LookAt(vect3 + arrowBody.position );
		arrowHead.LookAt(vect3 + arrowHead.position);

		character.SetCharacterRotation(vect3 + character.transform.position);

	}

	public void destroyME (){
		Destroy (arrowHeadClone);
		Destroy (arrowBodyClone);
		Destroy (circleBaseClone);
	}
	
	public void calculateDist (Vector2 latestTouch){
		
		// arrowBody1 and arrowHead1 exist only after createArrow.
		if (!arrowBuilt){
			return;
		}

		dist = Vector2.Distance(characterPosition, latestTouch);

		if (iphone3gs) {
			dist *= 2;
		}

		// Clamped to 30..164 pixels and divided by 215: a 100-pixel drag gives div 0.465, body
		// scale 1.395 and tip z 2.79, so speedMod stays between about 0.14 and 0.76.
		if (dist > 164) {
			dist = 164;
		}

		if (dist < 30) {
			dist = 30;
		}

		float div = Mathf.Abs (dist/215);

		arrowBody1.localScale = new Vector3(1, 1, div*3);

		if (arrowBody1.localScale.z < 1) {
			arrowBody1.localScale = new Vector3(1, 1, 1);
		}

		calculatePosition(div*3);

		SetArrowRotation(latestTouch);

		speedMod = div;

	}


	public bool canLaunch () {
		return arrowBuilt;
	}
	
	public float getSpeedMod () {
		return speedMod;
	}

	void calculatePosition (float dist){
		arrowHead1.localPosition = new Vector3 (0, .2f, dist*2);
		if (arrowHead1.localPosition.z < 2f) {
			arrowHead1.localPosition = new Vector3 (0, .2f, 2f);
		}
	}
	
	void updateRotate () {
		
		try {
			arrowHead.rotation = transform.rotation;
			arrowBody.rotation = transform.rotation;
		} catch {
			Debug.Log("there is no arrow");
		}
	}
	
	public void setCircle () {
		
		circleBaseClone = Instantiate(prefab3, transform.position, transform.rotation) as GameObject;
		circleBase = circleBaseClone.transform;
		
		circleBase.position =  new Vector3(circleBase.position.x,  .02f, circleBase.position.z);
	}
	
	
	public void createArrow () {
		arrowBodyClone = Instantiate(prefab2, transform.position, transform.rotation) as GameObject;
		arrowBody = arrowBodyClone.transform;
		arrowBody1 = arrowBody.Find("ArrowBody1");
		
		arrowHeadClone =  Instantiate(prefab1, transform.position, transform.rotation) as GameObject;
		arrowHead = arrowHeadClone.transform;
		arrowHead1 = arrowHead.Find("ArrowTip1");
	}
}
