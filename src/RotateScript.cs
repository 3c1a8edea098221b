using UnityEngine;

/// <summary>
/// Turns its object about the vertical axis by speed degrees a second.
/// </summary>
public class RotateScript : MonoBehaviour {
	
	public float speed = 30;
	
	void Update () {
		transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0), Space.World);
	}
}
