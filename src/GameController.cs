using UnityEngine;

/// <summary>
/// Drives one play: forwards input every frame, runs the AI only while unpaused, and hands off to
/// scoring once the play ends.
/// </summary>
public class GameController : MonoBehaviour
{
	public static bool paused = false;
	private AiHandler AI;
	private GameplayInputManager InputManager;
	
	private ScoreOverlord scoreKeeper;
	private SoundManager sounds;
	private float endTime = 0;
	private bool inProgress = true;
	
	// Use this for initialization
void Start()
{
        sounds = Camera.main.GetComponent<SoundManager>();
        scoreKeeper = gameObject.AddComponent<ScoreOverlord>();
        AI = GetComponent<AiHandler>();
        InputManager = GetComponent<GameplayInputManager>();
        InputManager.Initialize(this);
        
    }
 
    // Update is called once per frame
    void Update() {
            //input handler to see about pausing the game and to check for touches
            pause();
            // Once inProgress is false input and AI stop for good and only takeInventory runs each
            // frame.
            if (inProgress)
            {
            //updates
            InputManager.pseudoUpdate();
            if (!paused)    
            {
            AI.pseudoUpdate();
            CheckLost();
            }
            }
            else
            { 
            scoreKeeper.takeInventory();
            }
    }
    void CheckLost()
    {
    float pos = GetComponent<AiHandler>().getBallCarrierPosition();
    // Past -15.6 on the carrier axis counts as a loss; the first crossing stamps endTime, so the
    // play ends about 2 seconds later while the boos keep being requested each frame.
    if(pos<-15.6f)
    {
    //play booing noise
    //send character back to home spot
    GetComponent<AiHandler>().goToIdle();
    //wait 2 seconds
    //bring up score
    if(endTime==0){endTime = Time.time;}
    sounds.CallAudio("boos");
    if(Time.time > endTime + 2){
    inProgress = false;
    }
    }
    }
    void onApplicationPause() {
    pause();
    }
    public void setGameOver()
    {
        inProgress = false;
    }
        // Pauses/unpauses game
    public void pause() {
    // Only applies the static flag to timeScale; callers flip paused themselves.
    if (paused)
        Time.timeScale = 0;   
    else
        Time.timeScale = 1;
    }    
}
