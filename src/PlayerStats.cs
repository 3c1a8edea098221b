/*
 * Runs one scripted football player through a play. The owner calls vectorBuilder and move:
 * vectorBuilder steers toward up to five waypoint transforms and carries out the string
 * instruction that the reached waypoint's waypointInstructions returns, and move turns and
 * advances the player or its grapple group. Two shared strings drive everything: instructions
 * picks the action in followInstructions, and status picks the movement in move and is forwarded
 * to AnimHandler. Grapples link two or three PlayerStats, where the non-submissive one moves the
 * whole group. Passing hands the football to a receiver through football.setRecieverAndThrow.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStats : MonoBehaviour {

	/// <summary>
	/// Fetched in Start only for non-dummies, so it stays null for practice dummies; calls on it
	/// are guarded by !practiceDummy or reached through such a guard.
	/// </summary>
	private AnimHandler AnimHand;
	public bool practiceDummy;
	public string archetype;
	public bool onScrimmageCrouch;
	public bool Defense;
	public Transform ballSocket;
	public Transform grappleSocket;
	public football ball;

	//movement variables
	
	private Vector3 mDir;
	/// <summary>
	/// Units per second along transform.forward while running; at 2.0 and 60 frames per second a
	/// frame moves about 0.033.
	/// </summary>
	public float moveSpeed = 2.0f;
	/// <summary>
	/// Scales the unit direction toward the grapple waypoint, so the whole grapple group moves this
	/// many units per second.
	/// </summary>
	public float grappleMoveSpeed = 1.50F;

	/// <summary>
	/// Set by ragdoll; once set, passingPlay returns immediately, freezing the quarterback's
	/// countdown.
	/// </summary>
	private bool tackled;
	/// <summary>
	/// While true, move skips forward motion and, outside the crouch, quarterback and grapple
	/// statuses, forces status to idle.
	/// </summary>
	private bool waiting;
	private PlayerStats partner;
	public Transform waypoint0;
	public Transform waypoint1;
	public Transform waypoint2;
	public Transform waypoint3;
	public Transform waypoint4;
	/// <summary>
	/// Set by getNextWaypoint once the index passes 4 or a waypoint field is missing;
	/// determineHeading then idles the player.
	/// </summary>
	private bool endOfWaypoints;
	/// <summary>
	/// A zero vector means unset, so getWaypoint seeds it from waypoint0; a waypoint placed exactly
	/// at the origin is read the same way.
	/// </summary>
	private Vector3 waypointPosition;
	private short currentWaypoint;
	public bool hasBall;
	public bool passing;
	/// <summary>
	/// Starts null, which followInstructions matches to no case, so it behaves like noInstructions
	/// until a waypoint supplies a command.
	/// </summary>
	private string instructions;
	private string status = "running";
	private Transform BallIndicator;
	private Transform countDown;
	private bool timerOn;
	/// <summary>
	/// Seconds copied from the waypoint by instructionsFollowUp, used by both timed waits and the
	/// pass countdown.
	/// </summary>
	private float waitTime;
	private bool timerActive;
	/// <summary>
	/// Absolute Time.timeSinceLevelLoad at which timer() reports completion.
	/// </summary>
	private float timeRelease;
	/// <summary>
	/// Toggled on every running frame, so relativeRotation runs only on alternate frames.
	/// </summary>
	private bool rot;

	//grappling
	private PlayerStats grapplePartner;
	/// <summary>
	/// The first addMeToGrapple call fills grapplePartner; any later call becomes thirdGrappler.
	/// </summary>
	private bool grapplePartnerSet;
	private PlayerStats thirdGrappler;
	private Vector3 thirdPartyGrappleSocket;
	private bool submissive;
	private bool grappleInitiated;
	/// <summary>
	/// Flipped in sign by grappleJitter; scaled by 0.5 its length is about 0.707 units per second.
	/// </summary>
	private Vector3 grappleDirection = new Vector3(1,0,-1);
	private waypointInstructions grappleWaypoint;
	private bool hasGrappleWaypoint;
	private float rotateY;
	Quaternion rotates;

	
	//passing game
	PlayerStats reciever;

	
	private List<PlayerStats> extraGrapplers = new List<PlayerStats>();

	/// <summary>
	/// Seeds the heading from waypoint0 and, for a player that starts with the ball, spawns the
	/// indicator and hands the ball to this player.
	/// </summary>
	public void Start () 
	{
		if(waypoint0 != null)mDir =  waypoint0.position;

		if(!practiceDummy)AnimHand = gameObject.GetComponent<AnimHandler>();
		if(AnimHand == null && !practiceDummy)Debug.LogError("Make sure object: " + gameObject.name + " has an animation controller");

        if (hasBall)
        {
            // The indicator floats at y = 4 above the player and is parented so it follows the
            // player.
            BallIndicator = Instantiate(Resources.Load("GUI/Ball_Indicator", typeof(Transform)) as Transform,
			                                    new Vector3(transform.position.x, 4, transform.position.z), Quaternion.identity) as Transform;
            BallIndicator.parent = transform;
			ball.setRecieverAndThrow(this);
        }
	}
	
	/// <summary>
	/// Called per frame by the owner; while grappling, heading and instructions are skipped, except
	/// a timed grapple, which must keep checking its timer; otherwise a grappling player only moves
	/// through grappleMovement and grappleJitter.
	/// </summary>
	public void vectorBuilder()
	{
		if(status != "grappling")determineHeading();//determine vector for animation calc
		else if(instructions != "grappleForSeconds")return;
		// Also entered while grappling under grappleForSeconds, because its timer is polled inside
		// followInstructions.
		if(instructions != "noInstructions")followInstructions();

        if (!practiceDummy) AnimHand.catchAnimationState(status);
	}

	private void followInstructions()
	{
		// Both grapple and waitForGrapple lead to grapple(), which switches between the two
		// strings depending on grappleInitiated.
		switch(instructions)
		{

			case "pass":
				pass();
				break;

			case "recieve":
				wait();
				break;
			
			case "break":
				grappleEnd();
				break;

			case "grapple":
				grapple();
				break;

			case "waitForGrapple":
				grapple();
				break;

			case "passingPlay":
				passingPlay();
				break;

			case "waitForSeconds":
				waitForSeconds();
				break;

			case "grappleForSeconds":
				grappleForSeconds();
				break;

			case "joinGrapple":
				joinGrapple();
				break;

		}
	}


	private void determineHeading()
	{
			// Refreshes the target every frame; getWaypoint advances the index and reads the
			// waypoint's instructions on arrival.
			if(!endOfWaypoints){
			mDir = getWaypoint();
			mDir.y = 0;
		}
		
		else{waiting = true; status = "idle";}

	}
		
	private void wait()
	{
		// A receiver without the ball holds still; catchBall clears waiting when the throw
		// arrives.
		if(!hasBall) waiting = true;
	}

	private void waitForSeconds()
	{
		waiting = true;
		// The first call only arms the timer; on completion deactivateTimer clears instructions
		// and the player resumes running.
		if(timer())
		{
			deactivateTimer();
			waiting = false;
			status = "running";
		}
	}

	bool timer()
	{
		// The arming call always returns false, so even a zero wait lasts at least one more call.
		if(!timerActive){initiateTimer(); return false;}

		if(Time.timeSinceLevelLoad >= timeRelease)
		{
			deactivateTimer();
			return true;
			
		}else return false;
	}

	void initiateTimer()
	{
		timerActive = true;
		// Example: waitTime 3 armed at 10.5 s releases at the first call at or after 13.5 s.
		timeRelease = Time.timeSinceLevelLoad + waitTime;
	}

	void deactivateTimer()
	{
		timerActive = false;
		// Clearing instructions here ends whichever timed instruction armed the timer.
		instructions = "noInstructions";
	}

	private void passingPlay()
	{
		if(tackled)return;
		waiting = true;
		status = "QB_snap";

		// reciever must already be set by the passingPlay follow-up from the waypoint.
		transform.LookAt(reciever.transform);

		// The countdown object is created once per player; timerOn is never reset, so a second
		// passingPlay reuses the countdown that DestroyMe marked as failed.
		if(!timerOn)
		{
			countDown = Instantiate(Resources.Load("GUI/CountDown", typeof(Transform)) as Transform,
			                        						new Vector3(0,0,0), Quaternion.identity) as Transform;
			timerOn = true;
		}

		if(timer())
		{
			countDown.GetComponent<CountDown>().DestroyMe();
			pass();
			waiting = false;
			status = "QB_pass";
		}
		else
		{
			// Passes the remaining seconds to the on-screen CountDown every frame until the timer
			// fires.
			float countDownTime = timeRelease - Time.timeSinceLevelLoad;
			countDown.GetComponent<CountDown>().setTime(countDownTime);
		}
	}
	
	public void move()
	{
		if(status == "running" && !waiting)
		{
			// rot is checked before it toggles, so turning happens only on every second running
			// frame.
			if(rot)relativeRotation();
			rot = !rot;
			transform.position += transform.forward * (moveSpeed * Time.deltaTime);
		}
		// Only the dominant grappler moves the group; submissive partners are carried along by its
		// offsets.
		if(status == "grappling" && !submissive)grappleMovement();
		// The listed statuses keep their own animation while waiting; any other status becomes
		// idle.
		if(waiting && status != "crouched" && status != "QB_crouch" && status != "QB_snap" && status != "QB_handOff" && status != "QB_pass" && status != "grappling" && status != "waitForGrapple") status = "idle";

        if (!practiceDummy) passAnimationState();
	}

	private void relativeRotation()
	{
		// Turn rate is 128 per second, raised to 720 when the angle is 45 or more or the target is
		// behind.
		float rotateSpeed = 128 * Time.deltaTime;

		Vector3 destinationLocal = transform.InverseTransformPoint(mDir); 
		float angle = ToolBox.getLookAtAngle(new Vector3(0f, 0f, 0f), destinationLocal);
		if (angle >= 45 || destinationLocal.z < 0) rotateSpeed = 720 * Time.deltaTime;
		// Turns only when the angle exceeds 30, the target is behind, or it is within 5 units; for
		// example, an angle of 40 with positive local z turns at 128 per second.
		if ((angle > 30 || destinationLocal.z < 0) || Vector3.Distance(destinationLocal, new Vector3(0,0,0)) < 5)
		{
			Quaternion look;
			if ( right(destinationLocal) ){
				look = Quaternion.Euler(0f, rotateSpeed, 0f);
				transform.rotation = look * transform.rotation;
			}else{
				look = Quaternion.Euler(0f, -rotateSpeed, 0.0f);
				transform.rotation = look * transform.rotation;
			}
		}else return;

	}
	
	private bool right(Vector3 destinationLocal)
	{
		// A positive local x means the target lies to the right, giving a positive yaw step.
		if (destinationLocal.x > 0) return true;
		else return false;
	}

	/// <summary>
	/// Until grappleInitiated is set, the player parks on waitForGrapple; after that the
	/// instruction returns to grapple and the dominant side moves and jitters the group.
	/// </summary>
	private void grapple()
	{
		if(!grappleInitiated)
		{
			instructions = "waitForGrapple";
			return;
		}
		else
		{
			if(instructions == "waitForGrapple") instructions = "grapple";
		}

		if(submissive) return;
		grappleMovement();
		grappleJitter();
		status = "grappling";

	}

	private void grappleForSeconds()
	{
		// The first call starts the grapple and returns, so the timer is armed on the next call.
		if(!grappleInitiated)
		{
			grappleInitialization();
			return;
		}
		if(submissive)return;
		if(!timer())
		{
			status = "grappling";
			grappleMovement();
			grappleJitter();
		}else
		{
			grappleEnd();
		}
	}

	public void grappleInitialization()
	{
		transform.LookAt(grapplePartner.transform.position);
		grapplePartner.transform.LookAt(transform.position);
		// Clearing mDir stops waypoint steering during the grapple.
		mDir *= 0;
		// The partner is made submissive before being snapped to grappleSocket.
		grapplePartner.demandSubmission();
		positionSubmissivePlayer();
		status = "grappling";
		grappleInitiated = true;

        rotateY = transform.rotation.y;
        if (Defense == true)
        {
            if ((transform.rotation.y > 80f && transform.rotation.y < 180f))
            {
                rotateY = 80f;
            }

            else if ((transform.rotation.y < -80f) ||
					(transform.rotation.y > 180f && transform.rotation.y < 360f))
            {
                rotateY = 280f;
            }
            else
            {
                rotateY = transform.rotation.y;
            }



            rotates.eulerAngles = new Vector3(0f, rotateY, 0f);
            transform.rotation = rotates;
            transform.LookAt(grapplePartner.transform.position);
        }
        else{

			transform.LookAt(grapplePartner.transform.position);
			grapplePartner.transform.LookAt(transform.position);
        }
        
	}

	public void grappleJitter()  
	{
		// Random.Range with ints returns 1 to 3, so each frame has a 1 in 3 chance of reversing
		// direction.
		if(Random.Range(1,4) == 3)grappleDirection *= -1; 

		
		// Every member gets the same offset, so the group's shape is kept while it shuffles.
		transform.position += grappleDirection * 0.5f * Time.deltaTime;
		grapplePartner.transform.position += grappleDirection * 0.5f * Time.deltaTime;
		if(thirdGrappler)thirdGrappler.transform.position += grappleDirection * 0.5f * Time.deltaTime;
	}

	private void grappleEnd()
	{
		// Partners are released before this player resets its own instruction and status.
		if(grapplePartner)grapplePartner.reinstateIndependance();
		if(thirdGrappler)thirdGrappler.reinstateIndependance();

		instructions = "noInstructions";
		vectorBuilder();
		grappleInitiated = false;
		status = "running";
	}

	public bool isGrappling()
	{
		if(status == "grappling") return true;
		else return false;
	}

	void getGrappleWaypointInstructions()
	{
		// Chains to the next grapple waypoint on arrival, or ends the grapple when the waypoint
		// says to break.
		if(grappleWaypoint.hasGrappleWaypoint) grappleWaypoint = grappleWaypoint.getGrappleWaypoint();
		else if(grappleWaypoint.breakGrapple) grappleEnd();
	}

	/// <summary>
	/// Clears this player's own instruction and heading so that only the dominant grappler drives
	/// movement.
	/// </summary>
	public void demandSubmission()
	{
		instructions = "noInstructions";
		submissive = true;
		grappleInitiated = true;
		status = "grappling";
		mDir *= 0;
	}

	public void reinstateIndependance()
	{
		vectorBuilder();
		submissive = false;
		instructions = "noInstructions";
		status = "running";

	}

	private void positionSubmissivePlayer()
	{
		grapplePartner.transform.position = grappleSocket.position;
	}

	private void grappleMovement()
	{

		if(!hasGrappleWaypoint)return;
		// Within 0.5 units the waypoint counts as reached.
		if(Vector3.Distance(transform.position, grappleWaypoint.transform.position) > 0.5)
		{
			Vector3 direction = ToolBox.getDirection(transform.position, grappleWaypoint.transform.position);
			direction *= grappleMoveSpeed * Time.deltaTime;
			
			transform.position += direction;
			grapplePartner.transform.position += direction;
			if(thirdGrappler)thirdGrappler.transform.position += direction;
				
		}else getGrappleWaypointInstructions();
	}

	public void joinGrapple()
	{
		// Hands this player to the non-submissive grappler, which decides whether it becomes the
		// partner or the third member.
		grapplePartner.addMeToGrapple(this);
	}

	public void addMeToGrapple(PlayerStats _grappler)
	{
		// The first joiner becomes the partner, and this player starts the grapple from its own
		// side.
		if(!grapplePartnerSet)
		{
			grapplePartnerSet = true;
			status = "grappling";
			grapplePartner = _grappler;
			grappleInitialization();
		}else
		{
			thirdGrappler = _grappler;
			bool left = ToolBox.rightLeft(thirdGrappler.transform.position, transform); //true left, false right
			thirdPartyGrappleSocket = getThirdPartyGrappleSocket(left);
			thirdGrappler.transform.position = thirdPartyGrappleSocket;
			thirdGrappler.demandSubmission();
			// The third player faces the partner when on the same team as this player, otherwise
			// it faces this player.
			if(thirdGrappler.getTeam() == Defense) thirdGrappler.transform.LookAt(grapplePartner.transform.position);
			else thirdGrappler.transform.LookAt(transform.position);
		}
	}


	Vector3 getThirdPartyGrappleSocket(bool _left)
	{
		Vector3 socket = new Vector3(0,0,0);
		// Example: players 4 apart put the socket 2 units along the line between them and 1.5
		// units to the chosen side.
		float halfDistance = Vector3.Distance(transform.position, grapplePartner.transform.position)/2;
		Vector3 direction = ToolBox.getDirection(transform.position, grapplePartner.transform.position);
		if(_left)socket = transform.position + (direction*halfDistance) + (transform.right*1.5f);
		else socket = transform.position + (direction*halfDistance) - (transform.right*1.5f);
		return socket;
	}

	private void pass()
	{
		// hasBall is cleared before the throw, and the indicator is removed if present.
		hasBall = false;

        if (BallIndicator != null)
		{
			DestroyIndicator();
		}
		
		ballPass();
	}

	public void catchBall()
	{
        // A player who already has the ball ignores the catch; otherwise the player resumes
        // running at once.
        if (!hasBall)
        {
            hasBall = true;
            BallIndicator = Instantiate(Resources.Load("GUI/Ball_Indicator", typeof(Transform)) as Transform,
                                        new Vector3(transform.position.x, 4, transform.position.z), Quaternion.identity) as Transform;
            BallIndicator.parent = transform;
            waiting = false;
            instructions = "noInstructions";
            status = "running";

            vectorBuilder();
        }
	}

	private void ballPass()
	{
		ball.setRecieverAndThrow(reciever);
	}

	public Transform getBallSocket()
	{
		return ballSocket;
	}

	private Vector3 getWaypoint()
	{
		// Arrival radius, in units.
		float buffer = 1;

		if(waypointPosition == new Vector3(0,0,0))waypointPosition = waypoint0.position;

		float distanceToWaypoint = Vector3.Distance(transform.position, waypointPosition);
		if(distanceToWaypoint < buffer)
		{
			if(gameObject.name == "4" && endOfWaypoints)waiting = true;
			// Instructions are read for the waypoint just reached, before the index advances.
			getWaypointInstructions();
			return getNextWaypoint();}
		else return waypointPosition;
	}

	private void getWaypointInstructions()
	{
		Transform currentWaypointGO;

		switch(currentWaypoint)
		{
			case 0: currentWaypointGO = waypoint0;
				break;
			case 1: currentWaypointGO = waypoint1;
				break;
			case 2: currentWaypointGO = waypoint2;
				break;
			case 3: currentWaypointGO = waypoint3;
				break;
			case 4: currentWaypointGO = waypoint4;
				break;
			// An index past 4 falls back to waypoint0.
			default: currentWaypointGO = waypoint0;
				break;
		}

		// A missing waypoint transform leaves the current instructions unchanged.
		if(!currentWaypointGO)return;
		waypointInstructions instructionScript = currentWaypointGO.GetComponent<waypointInstructions>();

		instructions = instructionScript.getInstructions(this);

		if(instructions == "pass"){instructionsFollowUp("pass", instructionScript);}
		if(instructions == "grapple")instructionsFollowUp("grapple", instructionScript);
		if(instructions == "waitForSeconds")instructionsFollowUp("waitForseconds", instructionScript);
		if(instructions == "grappleForSeconds")instructionsFollowUp("grappleForSeconds", instructionScript);
		if(instructions == "passingPlay")instructionsFollowUp("passingPlay", instructionScript);
		if(instructions == "joinGrapple")instructionsFollowUp("joinGrapple", instructionScript);
	}

	private void instructionsFollowUp(string instruction, waypointInstructions instructor)
	{
		// Branches on the instructions field, which holds the same values as the first argument
		// apart from letter case.
		switch(instructions)
		{
			case "pass":
				reciever = instructor.getReciever();
				break;
			case "grapple":
				grapplePartner = instructor.getGrapplePartner(this);
				if(instructor.hasGrappleWaypoint)
				{
					hasGrappleWaypoint = true;
					grappleWaypoint = instructor.getGrappleWaypoint();
				}
				break;
			case "waitForSeconds":
				waitTime = instructor.getWaitTime();
				break;
			case "grappleForSeconds":
				grapplePartner = instructor.getGrapplePartner(this);
				waitTime = instructor.getWaitTime();
				break;
			case "passingPlay":
				waitTime = instructor.getPassCountdown();
				reciever = instructor.getReciever();
				break;
			case "joinGrapple":
				grapplePartner = instructor.getNonSubmissiveGrappler();
				break;
		}
	}
	
	private Vector3 getNextWaypoint()
	{
		// The index advances first; past 4, endOfWaypoints is set and the previous position is
		// returned.
		currentWaypoint ++;
		
		// Reading .position on an unassigned waypoint field throws; the catch ends the route and
		// returns the zero vector.
		try{

			switch(currentWaypoint)
			{
			case 1: waypointPosition = waypoint1.position;
				break;
			case 2: waypointPosition = waypoint2.position;
				break;
			case 3: waypointPosition = waypoint3.position;
				break;
			case 4: waypointPosition = waypoint4.position;
				break;
			default: endOfWaypoints = true;
				break;
			}
			return waypointPosition;
		}catch{endOfWaypoints = true;}
		return new Vector3(0,0,0);
	}
	
//game event invokers:
	
	public void scrimmage()
	{
		// Crouchers take QB_crouch when holding the ball and crouched otherwise; everyone else
		// idles until hike.
		waiting = true;
		if(onScrimmageCrouch){
			if(hasBall){status = "QB_crouch";}
			else status = "crouched";}
		else status = "idle";
	}

	public void ifTackleOccurred()
	{
		status = "idle";
	}
	
	public void hike()
	{
		waiting = false;
		status = "running";
	}

	public void setTag()
	{
		if(Defense)gameObject.tag = "defense";
		else gameObject.tag = "offense";
	}


	/// <summary>
	/// The direction points from the tackler to this player; the ball carrier plays the tackled
	/// animation and anyone else ragdolls.
	/// </summary>
	public void ragdoll(CharacterStatus linebacker, Vector3 bonus)
	{
		Vector3 tacklerDirection = ToolBox.getDirection(linebacker.transform.position, transform.position);
	
		waiting = true;
		tackled = true;

        
		DestroyIndicator();
		

		if(hasBall && !practiceDummy)AnimHand.tackled(tacklerDirection);
		else if(!practiceDummy)AnimHand.ragdoll();
	}

	
	public void setWait(bool trueFalse)
	{
		waiting = trueFalse;
	}

	public bool isSubmissive()
	{
		return submissive;
	}

	public bool isPassing()
	{
		return passing;
	}

	public bool getTeam()
	{
		return Defense;
	}

	public string getArchetype()
	{
		return archetype;
	}

	public AnimHandler getAnimHand()
	{
		return AnimHand;
	}

	public void passAnimationState()
	{
		AnimHand.catchAnimationState(status);
	}

    public void DestroyIndicator()
    {

        // Safe to call repeatedly; it does nothing once there is no indicator.
        if (BallIndicator != null)Destroy(BallIndicator.gameObject);
    }
}
