/*
 * Shows replay and pause buttons scaled to the device aspect and maps a screen position to a
 * command string, playing a sound on each accepted press. setPaused stops or resumes game time
 * along with the shared static pause flag.
 */
using UnityEngine;

public class InGameButtons : MonoBehaviour {
	
	public GUITexture btnReplay;
	public GUITexture btnPause;
	public 	bool paused = false;
	public	bool specialAvailable = false;   

    // button presses
	private float lastPress;
	private SoundManager sounds;
	
	private float pressDelay = 0.5f;
	private int currentFrame;
	
	// Use this for initialization
	void Start () {
		SetDevice();
		show();
		sounds = Camera.main.GetComponent<SoundManager>();
	}
	
	void Update() {
		currentFrame+=1;
	}
	
	public string touchHandler(Vector2 touch) {
		//touch interface (using hit tests)
		if(lastPress + pressDelay < Time.time) {
		if(btnReplay.HitTest(touch)) {
		lastPress = Time.time;
		sounds.PlayPing();
		return "reload";
		}
        else if(btnPause.HitTest(touch)) {
		lastPress = Time.time;
		sounds.PlayPing();
		return "pause";
		}
		                                     
            }
		return "noInstructions";
		
	}

	public void hide() {
	btnReplay.enabled=false;   
	btnPause.enabled=false;
	}
	
	public void show() {
	btnReplay.enabled=true;
	btnPause.enabled=true;
	}
	
void SetDevice() {
	
	float aspect = ToolBox.SetDevice();
	

		
	btnPause = ToolBox.DrinkMe(btnPause,aspect);
	btnReplay = ToolBox.DrinkMe(btnReplay,aspect);
	}
	
	public void setPaused() {
		
		if(!paused) {
		Time.timeScale = 0;
		GameController.paused = true;
		hide();
		}
		
		else if(paused){
		Time.timeScale = 1;
		GameController.paused = false;
		show();
		}
	}
    
}
