using UnityEngine;

/* about this file
 * this scrip comes off the character controller and updates the overlord most of the time
 */
public class ScoreTracker : MonoBehaviour {

	/// <summary>
	/// Time is pushed raw every frame since level load. ScoreOverlord's own getTime takes 5 s off
	/// instead.
	/// </summary>
	public float time = 0;
	public int yards = 0;
	
	public bool specialUsed=false;
	public bool clipped=false;
	public bool touchDown=false;
	public bool tackled=false;

	ScoreOverlord scoreOverlord;
	public GameObject overseer;

	// Use this for initialization
	void Start () {
		// The flags are pushed to the overlord only once, at start.
		scoreOverlord = overseer.GetComponent<ScoreOverlord>();
		scoreOverlord.setSpecialUsed (specialUsed);
		scoreOverlord.setClipped(clipped);


		scoreOverlord.setTackled (tackled);
		scoreOverlord.setTouchDown (touchDown);
	}
	void Update(){
		getTime ();
		yardsRun ();
	}
	
	void getTime ()
	{ //record time elapsed from when the camera finished moving
		time = Time.timeSinceLevelLoad;
		scoreOverlord.setTime (time);
	}
	
	void yardsRun ()
	{ //dunno how to get the number of yards so saves it as 0 or puts in 1 for his run 
		// The int yards are scaled by 2.4 inside setYards.
		scoreOverlord.setYards (yards);
	}
}
