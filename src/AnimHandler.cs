/*
 * Switches a player's rig between animation and physics. Start gathers the rigidbodies of eleven
 * bones and makes them kinematic so the animation drives them. PlayAnim cross-fades named states,
 * while ragdoll or tackled turn the animation off and hand the bones to gravity and force. The
 * ragdolled flag lets only the first of those two calls release the bones.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimHandler : MonoBehaviour {

	List<Rigidbody> bodies = new List<Rigidbody>();
	bool limp;
	public bool tackle;
	bool ragdolled;


	static Dictionary<string, int> animationInfo;


	void Start () {
		boneCollector();
		animate ();
	}

	/// <summary>
	/// Unknown state strings fall back to looping idle; the QB snap, hand-off and pass states hold
	/// their last frame instead of looping.
	/// </summary>
	void PlayAnim (string state) {
		switch (state) {
		case "crouched":
			animation.CrossFade("crouch", .2f);
			animation.wrapMode = WrapMode.Loop;
			break;
			
		case "running":
			animation.CrossFade("run", .5f);
			animation.wrapMode = WrapMode.Loop;
			break;

		case "grappling":
			animation.CrossFade("grapple", .1f);
			animation.wrapMode = WrapMode.Loop;
			break;

		case "stumble":
			animation.CrossFade("stumble", .1f);
			animation.wrapMode = WrapMode.Loop;
			break;		

		case "idle":
			animation.CrossFade("idle", .5f);
			animation.wrapMode = WrapMode.Loop;
			break;				

		case "QB_crouch":
			animation.CrossFade("QB_onTheLine", .2f);
			animation.wrapMode = WrapMode.Loop;
			break;

		case "QB_snap":
			animation.CrossFade("QB_snap", .2f);
			animation.wrapMode = WrapMode.ClampForever;
			break;
			
		case "QB_handOff":
			animation.CrossFade("QB_handOff", .2f);
			animation.wrapMode = WrapMode.ClampForever;
			break;

		case "QB_pass":
			animation.CrossFade("QB_handOff", .2f);
			animation.wrapMode = WrapMode.ClampForever;
			break;

		default:
			animation.CrossFade("idle", .5f);
			animation.wrapMode = WrapMode.Loop;
			break;
		}
	}

	public void catchAnimationState (string s) {
		PlayAnim (s);
	}

	public void ragdoll () {

		limp = true;
		animation.enabled = false;
        if (!ragdolled)
        {
            foreach (Rigidbody r in bodies)
            {
                r.isKinematic = false;
                r.useGravity = true;
                // A small upward push, unlike the directed force that tackled applies.
                r.AddForce(new Vector3(0, .5f, 0));
                ragdolled = true;
            }
        }
	}
	
	public void tackled (Vector3 hitDirection) {

		limp = true;
		animation.enabled = false;

		if (!ragdolled)
		{
			// A downward y makes the body fall: a hit along (1,0,0) becomes (1,-0.5,0), which with
			// the normal multiplier pushes every bone with (1200,-600,0).
			hitDirection.y = -.5f;

			ragdolled = true;
			tackle = true;

			short multiplier=0;

			// Static flag shared by all characters; a special tackle hits with 1500 instead of
			// 1200.
			if (!CharacterStatus.specialTackled) {
				multiplier = 1200;
			} else {
				multiplier = 1500;
			}
			
			foreach (Rigidbody r in bodies)
			{
				
				print (hitDirection*multiplier);
				
				r.isKinematic = false;
				r.useGravity = true;
				r.AddForce (hitDirection*multiplier); 
			}
		}

	}

	void animate () {
		
		limp = false;
		animation.enabled = true;
		

		
		// Kinematic, gravity-free bones follow the animation until ragdoll or tackled releases
		// them.
		foreach (Rigidbody r in bodies)
		{
			r.isKinematic = true;
			r.useGravity = false;	
		}

	}

	void boneCollector () {
		string rootBone = "pelvis";
		// Find returns null for a missing bone, so .rigidbody throws and the rig is read again
		// under pelvis1; every later path is built from whichever root worked.
		try {
			bodies.Add (transform.Find(rootBone).rigidbody);
		} catch {
			rootBone = "pelvis1";
			bodies.Add (transform.Find(rootBone).rigidbody);
		}
		bodies.Add (transform.Find(rootBone+"/L_thigh").rigidbody);
		bodies.Add (transform.Find(rootBone+"/R_thigh").rigidbody);
		bodies.Add (transform.Find(rootBone+"/L_thigh/L_knee").rigidbody);
		bodies.Add (transform.Find(rootBone+"/R_thigh/R_knee").rigidbody);
		bodies.Add (transform.Find(rootBone+"/spine1/spine2").rigidbody);
		bodies.Add (transform.Find(rootBone+"/spine1/spine2/spine3/L_clavicle/L_shoulder").rigidbody);
		bodies.Add (transform.Find(rootBone+"/spine1/spine2/spine3/R_clavicle/R_shoulder").rigidbody);
		bodies.Add (transform.Find(rootBone+"/spine1/spine2/spine3/L_clavicle/L_shoulder/L_elbow").rigidbody);
		bodies.Add (transform.Find(rootBone+"/spine1/spine2/spine3/R_clavicle/R_shoulder/R_elbow").rigidbody);
		bodies.Add (transform.Find(rootBone+"/spine1/spine2/spine3/neck1/neck2").rigidbody);
	}
}
