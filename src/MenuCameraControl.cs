/*
 * Flies the cam transform between named menu nodes: setDestination picks the node and speed and
 * sets moving, FixedUpdate steps toward it while moving holds, and CloseEnough snaps onto the node
 * and clears the flag.
 */
using UnityEngine;

public class MenuCameraControl : MonoBehaviour {
	
	public Transform cam;
	
	public Transform nodeLobby;
	public	Transform nodeGym;
	public Transform nodeEquip2;
	public Transform nodeHeavy;
	public Transform nodeMedium;
	public Transform nodeLight;
	
	
	private bool moving = false;
	private Transform destination;
	
	private Transform hitObject;
	public float speed;
	
	void Awake() {
		moving = false;
		setDestination("lobby",2);
		gameObject.transform.position=nodeLobby.position;
	}
	
	public void pseudoUpdate() {
	}
	

	// Update is called once per frame

	void FixedUpdate () {
//check for moving
	if(moving)
		MoveCamera(destination);
	}
	
	
	public void Tapped(Vector2 touch) {
	}

	
	private void MoveCamera(Transform to) {
		//1. check cam is at "to"
		//2. if not , 
		if(!CloseEnough(cam, to)) {
		

		// Position advances at speed per second, while rotation closes five times deltaTime of the
		// remaining gap each step.
		cam.position+=ToolBox.getDirection(cam.position,to.position)*(speed*Time.deltaTime);
		cam.rotation = Quaternion.Slerp(cam.rotation,to.rotation,Time.deltaTime*5f);
		
		}
		
		else {
		//3. else quit
		}
	}
	
	private float DistanceDependantSpeed(float distance) {
		// Short trips get double speed: distance 4 gives 8, distance 10 gives 10.
		if(distance<6)
		return distance*2;
		else 
		return distance;
	}
	
	
	private bool CloseEnough(Transform f, Transform t) {
		float dist = Vector3.Distance(f.position,t.position);
		float rot = Quaternion.Angle(f.rotation, t.rotation);
		// Within 0.3 units and 3 degrees the camera is set exactly onto the node, ending the move.
		if(dist <= .3f && rot <= 3f) {
			cam.position = destination.position;
			cam.rotation = destination.rotation;
			moving = false;
			return true;
		}
		else
			return false;
	}
	
	//setting position for camera to move to
	public void setDestination(string target, int newSpeed) {

		// An unknown target keeps the previous destination but still starts a move toward it.
		switch(target) {
		case "lobby":
		destination = nodeLobby;
		break;
		case "gym":
		destination = nodeGym;
		break;
		case "equip":
		destination = nodeEquip2;
		break;
		case "gymH":
		destination = nodeHeavy;
		break;
		case "gymM":
		destination = nodeMedium;
		break;
		case "gymL":
		destination = nodeLight;
		break;
		}
	moving = true;
	speed = DistanceDependantSpeed(Vector3.Distance(cam.transform.position,destination.transform.position));
	}
	
	public bool CamerasMoving() {
	return moving;
	}
}
