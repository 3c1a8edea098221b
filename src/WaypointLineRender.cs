/*
 * Draws gray debug lines from this object through its tagged waypoints in name order, every frame,
 * including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode()]

public class WaypointLineRender : MonoBehaviour {
	
	GameObject[] waypointArray;
	public bool TB;
	public bool FB;

	void Start () {

	}
	void Update ()
	{
		fillArray(); 
		try{ 
			// With no waypoints, index 0 throws and the catch logs the object name; one waypoint
			// draws only the first segment.
			int wmax = waypointArray.Length-1; 
			Debug.DrawLine(transform.position, waypointArray[0].transform.position, Color.gray); 
			for(short i = 0; i < wmax; i++){ 
				int index = i+1; 
				Debug.DrawLine(waypointArray[i].transform.position, waypointArray[index].transform.position, Color.gray); 
			} 
		}catch {
			Debug.Log(gameObject.name + " has had an error and/or may be missing waypoints.");
				
		}
	}
	
	
	void fillArray() {
		string tag = "qbWayPoints";
		if( FB )
			tag = "fbWaypoints";
		// TB is checked last, so it wins when both flags are set; with neither, the default tag is
		// used.
		if( TB )
			tag = "tbWaypoints";
		
				// The array is rebuilt and sorted every frame, so waypoints added or renamed show
				// at once.
				GameObject[] waypoints = GameObject.FindGameObjectsWithTag(tag);
		
		//something wrong with how wa order waypoints, this fixes it but should fundamentally not be necesary
		ToolBox.sortGameObjectArrayByName(waypoints); 
		
				waypointArray = waypoints;

		}


}
