using UnityEngine;

public class CameraShudder : MonoBehaviour {
	
	private float startTime;
	private float runTime = 0.5f;
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameController.paused){
			Destroy(this);
		}
		// Each axis gets a random step of -0.10 to 0.10 units, doubled below, so the camera moves
		// up to 0.2 per frame.
		Vector3 pos = new Vector3( Random.Range(-10,11)*0.01f, Random.Range(-10,11)*0.01f, 0);
		transform.position += pos*2;
		// Only this component is removed after runTime; the camera object stays where the last
		// offset left it.
		if( Time.time >= startTime + runTime ){
			Destroy(this);	
		}
	}
}
