/*
 * Each frame reads the parent AnimHandler's tackle flag; while set, it puts the root object at
 * ground height on the character's x, 0.75 ahead on z.
 */
using UnityEngine;

public class MeshMover : MonoBehaviour {
	
	bool tackled;
	AnimHandler animHandler;
	Transform player;
	
	void Start () {
		animHandler = transform.parent.GetComponent<AnimHandler>();
	}
	
	void Update () {
		tackled = animHandler.tackle;
		if(tackled){
			player = GameObject.FindWithTag("character").transform;
			moveParent();
		}
	}
	
	void moveParent(){
		transform.root.position = new Vector3(player.position.x,0,player.position.z + .75f);
	}
}
