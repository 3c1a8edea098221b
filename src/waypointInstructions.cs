using UnityEngine;

/// <summary>
/// Inspector-set flags on a waypoint; getInstructions returns the first match in a fixed order:
/// pass, receive, passingPlay, grapple, break, wait.
/// </summary>
public class waypointInstructions : MonoBehaviour {
	public bool passBall = false; 
	public bool catchBall = false; 

	public bool throwCountdown = false; 
	public float count = 0; 

	public string _;

	public PlayerStats reciever;

	public string __;

	public bool grapple = false;
	public bool hasGrappleWaypoint = false; 
	/// <summary>
	/// Set once and never reset, so only the first requester ever gets "grapple".
	/// </summary>
	private bool firstGrapplerAssigned = false; // The first grappler is the leader. His partner will always follow him 	
	public PlayerStats grappler1;
	public PlayerStats grappler2;
	public PlayerStats grappler3;

	public bool shoveAndMoveOn = false; // used by knock back 

	public waypointInstructions grappleWaypoint;

	public bool breakGrapple = false; 

	public string ___;

	public bool waitForSeconds = false; 
	public float waitTime; // will be used as a destruct counter for the waypoint 
	

	
	public float getWaitTime()
	{
		return waitTime; 
	}
	
	public float  getPassCountdown ()
	{
		return count; 
	}// End get passcounter SORRY this has to be a float

	public string getInstructions (PlayerStats _requester)
	{
		if (passBall)
			return "pass"; 
		if (catchBall)
		
			return "recieve";
		if (throwCountdown)
			return "passingPlay"; 
		// The first requester becomes grappler1 and every later one gets "joinGrapple".
		if (grapple)
		{
			// if its the first person to grab go with this 
			if (!firstGrapplerAssigned) 
			{
					makeMeFirstGrappler(_requester);
					return "grapple";
			}
			else 
			{
			// if its the follower, go with this 
				return "joinGrapple";
			}
		}// End grapple
		
		if (breakGrapple)
		{
			return "break";
			
		}// End break grapple

		if(waitForSeconds)
		{
			return "waitForSeconds";
		}// End wait 
		
		return "noInstructions";
	}// End get instruction

	public PlayerStats getReciever()
	{
		return reciever; 
	}// End catchpointInstructinons 
	
	// returns the grapple fellow who is not making this call 
	public PlayerStats getGrapplePartner (PlayerStats requester)
	{
		if(requester != grappler1)
			return grappler1;
		return grappler2; 
	}// End Grappler Returner 

	// return the grapple waypoint if this waypoint has one 
	public waypointInstructions getGrappleWaypoint ()
	{
		return grappleWaypoint; 
	}// end get grapple waypoint 

	/// <summary>
	/// Reads the linked waypoint, so grappleWaypoint must be assigned in the inspector.
	/// </summary>
	public PlayerStats getGrapplingFellowUno()
	{
		return grappleWaypoint.grappler1;
	}

	public PlayerStats getGrapplingFellowDos()
	{
		return grappleWaypoint.grappler2;
	}

	// return the offender who is not submissive ( moving towards the grab point )
	public PlayerStats getNonSubmissiveGrappler()
	{
		if(!grappler1.isSubmissive())
			return grappler1;
		return grappler2;
	}


// gets switch out for the person requesting the instructions 
	private void makeMeFirstGrappler(PlayerStats _requester)
	{
		firstGrapplerAssigned = true; 
		PlayerStats t = grappler1; 
		grappler1 = _requester; 

		// dont know which fellow he was, so worry about multiple members here  
		if(_requester == grappler2)
			grappler2 = t; 
		if(_requester == grappler3)
			grappler3 = t; 
				
	}// End GrapplerSwitcher 
}// End class
