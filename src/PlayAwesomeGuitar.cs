using UnityEngine;

public class PlayAwesomeGuitar : MonoBehaviour {

	public AudioClip music;

	// Use this for initialization
	void Start () {
		// Needs an AudioSource on the same object.
		audio.clip = music;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
