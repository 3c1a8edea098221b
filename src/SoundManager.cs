/*
 * Plays game sound effects from a string status, reading on/off settings from PlayerPrefs in
 * SetSound before anything can play. Some statuses interrupt whatever is playing on sfxSource,
 * while others wait for it to finish and then pick a random clip from an array.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	
	public AudioSource sfxSource;
	
	public AudioClip ready;
	public AudioClip pass;
	
	public AudioClip hutSound;
	public AudioClip hikeSound;
	
	public AudioClip footballBlocking;
	
	public AudioClip[] bodyHitsSounds;
	
	public AudioClip[] crowdCheerSounds;
	
	public AudioClip[] crowdBooSounds;
	
	public AudioClip[] gruntSounds;
	

	public AudioSource ping;
	public AudioSource crowd;


	public AudioClip soccerRunDownField;

	private OptionsMenu options;

	public string musicOn;
	public string sfxOn;

	public string status;
	
	
	void Awake () {
		SetSound();
		CallAudio("done");
	}
	
	/// <summary>
	/// Plays the ready clip after a two-second wait, only when musicOn is exactly "on".
	/// </summary>
	IEnumerator PlayMusic(){
		
		if(musicOn=="on") {
			yield return new WaitForSeconds(2);
			PrioritySounds(new AudioClip[]{ready});
		}
		
	}
	
	IEnumerator QueueSounds(AudioClip[] sounds){
		
		// Checks again each frame, so the chosen clip never cuts off the one already playing.
		while(sfxSource.isPlaying)
			yield return 0;
		
		// The integer Random.Range excludes its upper bound, so any index in the array can be
		// chosen.
		sfxSource.clip = sounds[Random.Range(0, sounds.Length)];
		sfxSource.Play ();
		CallAudio("done");
	}
	
	void PrioritySounds(AudioClip[] sounds){
	
		// Stopping first lets this sound cut off whatever is playing.
		sfxSource.Stop();
		sfxSource.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
		CallAudio("done");

	}
	

	/// <summary>
	/// Nothing plays unless sfxOn is exactly "on"; "buttons" and any unlisted status play nothing.
	/// </summary>
	public void CallAudio(string status) {
		audio.loop=false;
		
		if(sfxOn=="on") {
			switch (status) {

			case "pass":
				PrioritySounds (new AudioClip[]{pass});
				break;

			case "receive":
				PrioritySounds (new AudioClip[]{ready});
				break;
				
			case "tackle":
				StartCoroutine(QueueSounds(gruntSounds));
				break;
				
			case "blocking":
				PrioritySounds (new AudioClip[]{footballBlocking});
				break;

			case "hut":
				PrioritySounds (new AudioClip[]{hutSound});
				break;

			case "hike":
				PrioritySounds (new AudioClip[]{hikeSound});
				break;

			case "bodyHits":
				StartCoroutine(QueueSounds(bodyHitsSounds));
				break;

			case "cheer":
				StartCoroutine(QueueSounds(crowdCheerSounds));
				break;
				
			case "boos":
				StartCoroutine(QueueSounds(crowdBooSounds));
				break;
				
			case "runDownField":
				PrioritySounds (new AudioClip[]{soccerRunDownField});
				break;

			case "buttons":
				break;
				
			default:
				break;
			}
		}
	}
	
	public void SetSound() {
		
		musicOn = PlayerPrefs.GetString("musicOn");
		sfxOn = PlayerPrefs.GetString("sfxOn");

		// Any stored value other than "on" mutes the crowd source.
		if (sfxOn == "on")
			crowd.mute = false;
		else
			crowd.mute = true;

	}

	public void PlayPing() {
		if(sfxOn=="on") {
			
			ping.Play();
			
		}
	}

}
