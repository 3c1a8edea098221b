using UnityEngine;
using System.Collections;

public class AnnouncerHandler : MonoBehaviour {
	int current;
	public int number;

	public GameObject announcerS;
	public GameObject announcerF;

	public AudioSource currentClip;

	// Use this for initialization
	IEnumerator Start () {
		yield return 0;

		int failed = PlayerPrefs.GetInt("failed");

		PlayAnnouncers(failed);
	}

	/// <summary>
	/// 1 plays a random negative reaction (clips 1-10); 0 plays a positive one, with animations
	/// offset by 18.
	/// </summary>
	public void PlayAnnouncers(int condition) {
		switch (condition){
		case 1:
			// Random.Range with ints excludes the upper bound, so this yields 1 to 10.
			current = RandomRange(1,11);
			announcerS.animation.Play(current.ToString());
			announcerF.animation.Play(current.ToString());
			currentClip.clip = Resources.Load("AnnouncerSounds/Negative/"+current) as AudioClip;
			if (PlayerPrefs.GetString("sfxOn") == "on") {
				currentClip.Play ();
			}
			toIdle ();
			break;
			
		case 0:
			
			current = RandomRange(1,11);
			
			// A roll of 6 recurses to play another reaction; current then holds that roll, so this
			// call carries on with the same reaction and 6 is never played.
			if (current==6) {
				PlayAnnouncers(0);
			}
			
			announcerS.animation.Play((current+18).ToString());
			announcerF.animation.Play((current+18).ToString());

			currentClip.clip = Resources.Load("AnnouncerSounds/Positive/"+current) as AudioClip;
			if (PlayerPrefs.GetString("sfxOn") == "on") {
				currentClip.Play ();
			}
			toIdle ();
			break;
			
		}
	}

	int RandomRange(int from, int to) {
		return Random.Range(from,to);
	}

	void toIdle () {
		// Queued with CompleteOthers so idle follows the reaction clip.
		announcerS.animation.CrossFadeQueued("idle", .5f, QueueMode.CompleteOthers);
		announcerF.animation.CrossFadeQueued("idle", .5f, QueueMode.CompleteOthers);		
	}
}
