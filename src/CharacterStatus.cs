/*
 * Drives a player-controlled character's state each frame in a tackling game. An outside caller
 * invokes pseudoUpdate, which runs statusChecker to pick a status string, passes it to the
 * animation handler and then advances the mover. statusChecker handles failure and leaving the
 * field first, with game over requested two seconds later. Once tackled is set it runs the tackle
 * sequence; otherwise it scans the players given through catchPlayers. Touching a ball carrier who
 * isn't passing starts a tackle, while bumping anyone else spends a stumble from an allowance, and
 * once that runs out both ragdoll and the run fails.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterStatus : MonoBehaviour {

    private bool practice;

    private string status;

	private bool special;

    private CharAnimHandler animHandler;

    private CharacterMovement mover;

    private GameController controller;

    private ParticleHandler particles;

    private Vector3 lastPosition = new Vector3();

    private string archetype; //M for midfield and L for linemen, anything else is treated as a full-back

    private PlayerStats[] players;

    private PlayerStats ballCarrier;

    private bool specialAvailable;

    private float specialStart = 0.0f;

    private bool specialTimerActivated = false;

    private bool startSpecial;

    //Statuses and stats
    private bool statusOverride;

	/// <summary>
	/// Static, so every instance shares it; Start resets it and tackle sets it when the tackle is a
	/// special one.
	/// </summary>
	public static bool specialTackled = false;

    public bool tackled;

    /// <summary>
    /// Time the tackle began; 0 means not yet recorded, and tackle sets it on its first call.
    /// </summary>
    private float tackleTime;

    /// <summary>
    /// Time failure or leaving bounds was first seen; 0 means unset, and game over is requested
    /// once two seconds have passed it.
    /// </summary>
    private float endTime;

    private bool shudderAdded;

    private float tackledPosition;

    private bool stumbled;

    /// <summary>
    /// Set by activateSpecial; a tackle whose first frame runs before this time becomes a special
    /// tackle.
    /// </summary>
    private float canSpecialTackleUntil;

    private bool gameStart;

    private AiHandler aiHandler;

    private SoundManager sounds;

    private GameObject inGameGUI;

    private Transform overseer;

    public bool failed;

    private float delay;

    /// <summary>
    /// While Time.time is below this, pseudoUpdate forces the stumble animation whatever
    /// statusChecker chose.
    /// </summary>
    private float stumbleRelease = 0.0f;

    /// <summary>
    /// 0 before the tackle hits, 1 after its first frame, 2 once the delay has passed and the
    /// character has stopped.
    /// </summary>
    private int tackleStage = 0;

    private List<PlayerStats> playersInProximity = new List<PlayerStats>();

    private Vector3 bonusDirection = new Vector3(0, 0.5f, 0);

    /// <summary>
    /// Once inBounds clears this it stays false, so the character counts as out of bounds on every
    /// later frame.
    /// </summary>
    private bool NotOffsides = true;

    /// <summary>
    /// Number of bumps into players without the ball that become stumbles before the next one
    /// ragdolls; Start raises it by half of PullStrength.
    /// </summary>
    private int stumbleAllowance = 10;

    //General statuses
    private Texture actionLines;

    private GUITexture inGameActionLines;

    private Color actionAlpha;

    private bool specialTackle;

	/// <summary>
	/// Adds the first space-separated number in the current player's CombinedBonusStats preference
	/// (0 if the key is absent) to their _Speed preference (0 if unset). For example "4 2 7" with
	/// speed 6 gives 10. A non-numeric first entry makes int.Parse throw.
	/// </summary>
	private int PullStrength () {
		int statIncrease = 0;

        string currentPlayer = PlayerPrefs.GetString("Current_Player");
        if (PlayerPrefs.HasKey(currentPlayer + "CombinedBonusStats"))
        {
			string[] combinedStats = PlayerPrefs.GetString(currentPlayer+"CombinedBonusStats").Split(' ');
            statIncrease = int.Parse(combinedStats[0]);
        }

        int moveSpeed = PlayerPrefs.GetInt(currentPlayer   +"_Speed");

        return statIncrease + moveSpeed;
	}

    /// <summary>
    /// Finds collaborators by scene name and on this object, so Overseer, GUI_Ingame and a main
    /// camera carrying a SoundManager must exist.
    /// </summary>
    void Start () {

        bonusDirection = new Vector3(0, 0.5f, 0);
        specialTackled = false;

        actionLines = Resources.Load("GUI/actionLines", typeof(Texture)) as Texture;


        inGameGUI = GameObject.Find("GUI_Ingame");

		sounds = Camera.main.GetComponent<SoundManager> ();

        aiHandler = GameObject.Find("Overseer").GetComponent<AiHandler>();

        overseer = GameObject.Find("Overseer").transform;

		controller = GameObject.Find ("Overseer").GetComponent<GameController> ();

		animHandler = GetComponent<CharAnimHandler>();

		mover = GetComponent<CharacterMovement>();

        sounds.CallAudio("done");

        // The same Current_Player string PullStrength uses as a key prefix; tackle compares it
        // with "M" and "L".
        archetype = PlayerPrefs.GetString("Current_Player");

        int increaseBurstSpeed = PullStrength();

        // Integer division: a PullStrength of 10 or 11 both add 5, giving an allowance of 15.
        stumbleAllowance += increaseBurstSpeed / 2;
	}
	
	public void pseudoUpdate () {

        // Order matters: statusChecker settles the status, the stumble override may replace it,
        // then animation and movement act on the final value.
        statusChecker();

        //Making character galopp on stumble
        if (stumbleRelease > Time.time) {
            status = "stumble1";
        }

        animHandler.catchAnimationState(status);

        // Copied after statusChecker, so inBounds sees the previous frame's value.
        gameStart = aiHandler.gameStarted;

        mover.pseudoUpdate();
	}

    void statusChecker () {
        if (failed) {

            // endTime records the first failed frame; boos play every frame and game over is
            // requested on each frame after two seconds. Failing does not return, so the bounds
            // check still runs.
            if (endTime == 0) {    
                endTime = Time.time;
            }
            sounds.CallAudio ("boos");
            if (Time.time > endTime + 2.0f) {
                sounds.CallAudio ("boos");
                controller.setGameOver();
            }
        }

        // Leaving the field also sets failed and ends the frame's checks here.
        if (!inBounds()) {
			
			if (endTime == 0) {    
				endTime = Time.time;
			}			
			status = "idle";
			mover.Stop();

            failed = true;
            
            sounds.CallAudio("boos");
			if (Time.time > endTime + 2.0f) { 
				controller.setGameOver();
			}

			return;
		}

        // Once tackled, the proximity scan stops and tackle runs every frame.
        if (tackled){
			tackle();
            return;
        }
        proximityChecker();

        reactToPlayersInProximity();

        Vector3 currentPosition = transform.position;

        // A position unchanged since the previous frame means the character is standing still,
        // shown as crouched.
        if (currentPosition == lastPosition) {
            status = "crouched";
            lastPosition = currentPosition;
            return;
        }
        lastPosition = currentPosition;

        status = "running";
    }

    void tackle() {

        if (tackleTime == 0) {
            tackleTime = Time.time;
        }
        
        // Runs only on the first frame, because shudderAdded is false then and the stage moves to
        // 1.
        if (tackleStage == 0) {
            
            iPhoneUtils.Vibrate();

            if (Time.time < canSpecialTackleUntil) {
                specialTackle = true;
            }
            if (specialTackle) {
                specialTackled = true;
                status = "specialTackle";
            }
            else {
                status = "tackle";
            }
            MonoBehaviour.print("specialTackle" + specialTackle);

            tackledPosition = transform.position.z;

            sounds.CallAudio("tackle");
            // Ragdolls the ball carrier using the upward bonus direction.
            ballCarrier.ragdoll(this, bonusDirection);

            if (!shudderAdded) {
                if (specialTackle) {
					specialTackled = true;
					Camera.mainCamera.gameObject.GetComponent<CameraFollow>().actionCamera(ballCarrier.transform);

                    // For special tackles, a GUITexture showing the action lines is added to the
                    // GUI object; its colour is kept in actionAlpha so the alpha can be faded
                    // later.
                    inGameActionLines = inGameGUI.AddComponent<GUITexture>();
                    inGameActionLines.texture = actionLines;
                    inGameActionLines.pixelInset = new Rect(Screen.width / 2, Screen.height / 2, 0, 0);
                    actionAlpha = inGameActionLines.color;
                    inGameActionLines.color = actionAlpha;
                }
                sounds.CallAudio("cheer");
                tackleStage++;
                shudderAdded = true;
                Camera.mainCamera.gameObject.AddComponent<CameraShudder>();
            }
            
            sounds.CallAudio("cheer");

        }

        if (Time.time > (tackleTime + 0.12f) && tackleStage == 1) { // Clean tackle, just tackled the character....

            if (specialTackle) {
                mover.MoveToward(ballCarrier);
                // Runs every frame after 0.12 seconds until the delay check; GameController sets the
                // time scale back to 1 at the start of each frame, so the slow motion runs at 0.6.
                Time.timeScale -= 0.4f;
                actionAlpha.a+=-6 * Time.deltaTime;
                inGameActionLines.color = actionAlpha;
            }
            sounds.CallAudio("cheer");
        }
        else if(tackleStage == 1 && specialTackle) {
            actionAlpha.a -= 3 * Time.deltaTime;
            inGameActionLines.color = actionAlpha;
        }
        // Delay before the character stops: for special tackles 0.15 s for M, 0.5 s for L and 1 s
        // otherwise; ordinary tackles use 0.3 s.
        if (specialTackle){
            MonoBehaviour.print("archetype is" + archetype);
            if (archetype == "M") {
                delay = 0.15f;
            }
            else if(archetype == "L") {
                delay = 0.5f;
            }
            else {
                delay = 1.0f;
            }
        }
        else
        {
            delay = 0.3f;
        }

        if (Time.time > tackleTime + delay) {
            // Restores normal time. A special tackle by M ragdolls, any other tackle idles; stage
            // 2 makes this repeat each frame until game over, two seconds after the tackle.
            if (tackleStage == 1 || tackleStage ==2) {
				Time.timeScale = 1.0f;
                sounds.CallAudio("cheer");
                if (archetype == "M" && specialTackle) {
                    animHandler.ragdoll();
                }
                else {
                    status = "idle";				
                }
				mover.Stop();
				tackleStage = 2;
            }
        }

        if(Time.time > tackleTime + 2.0f && tackleStage == 2) {
            controller.setGameOver();
        }

    }

    /// <summary>
    /// Returns the z recorded on the tackle's first frame, or 0 when not tackled.
    /// </summary>
    public float getTacklePosition() {
        if (tackled) {
            MonoBehaviour.print("character positon " + tackledPosition);
            return tackledPosition;
        }
        return 0;
    }

    bool inBounds () {

        // Before the game starts, being past the Overseer on z is offside: Offsides particles
        // appear three units above the character (unless already failed) and NotOffsides latches
        // false. Otherwise the field is x from -42 to 38 and z from -31.8 to 48, exclusive.
        if (!NotOffsides) {
            return false;
        }

        if (!gameStart) {
			if(transform.position.z > overseer.position.z) {
                if (!failed) {
					particles = GameObject.Find("Overseer").GetComponent<ParticleHandler>();
                    particles.SetEmitter ("Offsides", transform.position + new Vector3(0,3,0));
                }
                NotOffsides = false;
				return false;
			}
		}

        if (transform.position.x > -42 && transform.position.x < 38){
            if (transform.position.z > -31.8f && transform.position.z < 48) {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// The list is refilled every frame with the players close by.
    /// </summary>
    void proximityChecker () {
        float proximityRange = 1.5f;

        playersInProximity.Clear();
        foreach (PlayerStats currentPlayer in players) {

            if (Vector3.Distance(currentPlayer.transform.position, transform.position) < proximityRange) {
                playersInProximity.Add(currentPlayer);
            }

        }
    }

    void reactToPlayersInProximity() {

        float proximityRange = 1.5f;


        // A non-passing carrier marks a tackle but the loop goes on; statusChecker runs tackle
        // next frame.
        foreach (PlayerStats currentPlayer in playersInProximity) {
            if (currentPlayer.hasBall && !currentPlayer.isPassing()) {
                ballCarrier = currentPlayer;
                tackled = true;
            }


            float distance = Vector3.Distance(currentPlayer.transform.position, this.transform.position);

            // Within 0.85, only hit sounds play and the scan ends. Otherwise one stumble is spent
            // pushing away for half a second, and with none left both players ragdoll and the run
            // fails. Each of these returns, so one bump is handled per frame.
            if (distance < proximityRange && !currentPlayer.hasBall) {
            	
                sounds.CallAudio("bodyHits");

                if (distance < 0.85f) {
                    sounds.CallAudio("bodyHits");
                    return;
                }

                if (stumbleAllowance > 0) {
                    stumbleRelease = Time.time + 0.5f;
                    mover.moveAwayFrom(currentPlayer);
                    mover.stumble();
                    stumbled = true;
                    sounds.CallAudio("bodyHits");
                    stumbleAllowance--;
                    return;
                }

                animHandler.ragdoll();
                mover.Stop();
                currentPlayer.ragdoll(this, bonusDirection);
                failed = true;
                return;
            }
        }
    }

    #region Special Stuffs
    /// <summary>
    /// Opens a one-second window in which a tackle's first frame becomes special.
    /// </summary>
    public void activateSpecial ()
    {
        canSpecialTackleUntil = Time.time + 1.0f;
    }
    #endregion


    #region Catchers
    public void catchPlayers (PlayerStats[] _players) {
        players = _players;
    }

    /// <summary>
    /// statusChecker overwrites status on most frames, so a value set here may last only until the
    /// next pseudoUpdate.
    /// </summary>
    public void catchStatus (string _status) {
        status = _status;
    }
    #endregion

    #region Accessors
    public bool hasSpecial ()
    {
        return specialAvailable;
    }
    #endregion
}
