/*
 * Drives a rigged character either with animation clips or with physics on its bone rigidbodies.
 * Start gathers the bones, then makes them kinematic so that clips control the pose. Other scripts
 * send state strings through catchAnimationState to PlayAnim, which picks a clip, a fade time and
 * a wrap mode. tackleHold and ragdoll hand the pose to physics: they disable the Animation
 * component and let the collected rigidbodies fall under gravity.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharAnimHandler : MonoBehaviour {

	private float startTime;
	private float tackleTime = 0.12f;
	private string specialAbility = "specialAbility";
	
	private bool limp = false;
	private List<Rigidbody> bodies = new List<Rigidbody>();
	private bool usedSpecial;
	private CharacterStatus characterStatus;
	
	// Use this for initialization
	void Start () {
		characterStatus = GetComponent<CharacterStatus>();
		// Bones must be collected before animate() runs, because animate only touches rigidbodies
		// already in the list.
		boneCollector();
		animate();
		
	}
	
	/// <summary>
	/// Unknown strings are only logged, and "special" changes no clip; it just records that the
	/// special was used.
	/// </summary>
	private void PlayAnim(string state){
		switch(state){
		case "crouched":
			animation.CrossFade("crouch", 0.2f);
			animation.wrapMode = WrapMode.Loop;
			break;
		case "running":
			print("running animation");
			animation.CrossFade("run", 0.5f);
			animation.wrapMode = WrapMode.Loop;
			break;
		case "idle":
			animation.CrossFade("idle", 0.5f);
			animation.wrapMode = WrapMode.Loop;
			break;
		case "stumble":
			animation.CrossFade("stumble", 0.1f);
			animation.wrapMode = WrapMode.Once;
			break;
		case "special":
			usedSpecial = true;
			break;
		case "specialTackle":
			print("special animation");
			animation.CrossFade("specialTackle", 0.1f);
			animation.wrapMode = WrapMode.ClampForever;
			break;
		case "idle2":
			animation.CrossFade("idle2", 0.1f);
			animation.wrapMode = WrapMode.Loop;
			break;
		case "idle1":
			animation.CrossFade("idle1", 0.1f);
			animation.wrapMode = WrapMode.Loop;
			break;
		case "tackle":
			print("regular tackle");
			animation.CrossFade("tackle", 0.01f);
			animation.wrapMode = WrapMode.ClampForever;
			break;
		case "stumble1":
			animation.CrossFade("stumble1", 0.1f);
			animation.wrapMode = WrapMode.Loop;
			break;
		default:
			Debug.Log("You are sending invalid string: " + state + " to character animation handler");
			break;
			
		}
	}
	
	
	void tackle(bool special){
		// Only the first tackle records its start time; later calls keep the earlier value while
		// startTime is nonzero.
		if(startTime == 0){
				startTime = Time.time;
			}
		
		if(!special){
			animation.CrossFade("tackle", 0);
			animation.wrapMode = WrapMode.ClampForever;
		}
		else{
			animation.CrossFade("specialTackle", 0);
			animation.wrapMode = WrapMode.ClampForever;
		}
	}
	
	/// <summary>
	/// Returns true once no clip is playing on the Animation component.
	/// </summary>
	bool waitForAnimation(){
		if(!animation.isPlaying){
			return true;
		}
		else return false;
	}
	
	public void catchAnimationState(string s)
    {
        PlayAnim(s);
    }
	
	void animate(){
		limp = false;
		animation.enabled = true;
		foreach(Rigidbody body in bodies){
			body.isKinematic = true;
			body.useGravity = false;
		}
	}
	
	public void tackleHold(){
		limp = true;
		animation.enabled = false;
		foreach(Rigidbody body in bodies){
			body.isKinematic = false;
			body.useGravity = true;
			// Unlike ragdoll, this keeps rotation frozen, so the bodies fall under gravity without
			// tumbling.
			body.freezeRotation = true;
		}
	}
	
	public void ragdoll(){
		limp = true;
		animation.enabled = false;
		foreach(Rigidbody body in bodies){
			body.isKinematic = false;
			body.useGravity = true;
		}
	}
	
	void boneCollector(){
		string rootBone = "pelvis";
		
		// If "pelvis" is missing, Find returns null and reading its rigidbody throws, so the catch
		// retries the same rig under "pelvis1". If "pelvis1" is also missing, the exception leaves
		// this method.
		try{
			bodies.Add(transform.Find(rootBone).rigidbody);
		}
		catch{
			rootBone = "pelvis1";
			bodies.Add(transform.Find(rootBone).rigidbody);	
		}
		
		
		// Every remaining path is relative to whichever root name succeeded, which gives eleven
		// bodies in total.
		bodies.Add(transform.Find(rootBone+"/L_thigh").rigidbody);
		bodies.Add(transform.Find(rootBone+"/R_thigh").rigidbody);
		bodies.Add(transform.Find(rootBone+"/L_thigh/L_knee").rigidbody);
		bodies.Add(transform.Find(rootBone+"/R_thigh/R_knee").rigidbody);
		bodies.Add(transform.Find(rootBone+"/spine1/spine2").rigidbody);
		bodies.Add(transform.Find(rootBone+"/spine1/spine2/spine3/L_clavicle/L_shoulder").rigidbody);
		bodies.Add(transform.Find(rootBone+"/spine1/spine2/spine3/R_clavicle/R_shoulder").rigidbody);
		bodies.Add(transform.Find(rootBone+"/spine1/spine2/spine3/L_clavicle/L_shoulder/L_elbow").rigidbody);
		bodies.Add(transform.Find(rootBone+"/spine1/spine2/spine3/R_clavicle/R_shoulder/R_elbow").rigidbody);
		bodies.Add(transform.Find(rootBone+"/spine1/spine2/spine3/neck1/neck2").rigidbody);
	}
}
