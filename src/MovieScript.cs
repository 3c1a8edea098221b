/*
 * Waits one frame, plays a full-screen movie chosen by aspect ratio, with 16x10 screens reusing
 * the 16x9 file, then spawns a Loader prefab and sends it to the lobby.
 */
using UnityEngine;
using System.Collections;

public class MovieScript : MonoBehaviour {

	bool moviePlayed = false;
	
	IEnumerator Start() 
	{
		

		yield return 0;
		
		string aspectRatioS = ToolBox.GetAspectRatioString();
		
		if(aspectRatioS == "16x10") {
		aspectRatioS = "16x9";
		}
		
		iPhoneUtils.PlayMovie(aspectRatioS+".mp4", Color.black, iPhoneMovieControlMode.CancelOnInput);
		
		Transform loader =   
			   Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0f,0f,0f), Quaternion.identity) as Transform;
			   loader.GetComponent<LoadScene>().loadLobby();
	
		
	}

}
