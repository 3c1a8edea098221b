/*
 * Keeps the camera above and behind the "character"-tagged object. falseStart finds that object
 * and snaps the camera into place. Update needs that target and then closes a fifth of the
 * remaining gap to the offset (0,5,-5) each frame.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraFollow : MonoBehaviour {

	Transform playerCharacter;
	bool actionCam;
	Transform otherPlayer;

	public void falseStart () {
		playerCharacter  = GameObject.FindGameObjectWithTag("character").transform;
		
		transform.position = playerCharacter.transform.position + new Vector3(0, 5, -5);
		transform.LookAt(new Vector3(0,2,0) + playerCharacter.position);
	}

	void Update () {
		Vector3 targetPos = playerCharacter.position + new Vector3(0, 5, -5);
		transform.position += (targetPos - transform.position)/5.0f;
		

	}
	
	public void actionCamera (Transform hitPlayer){
		actionCam = true;
		otherPlayer = hitPlayer;
	}
}
