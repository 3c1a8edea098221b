/*
 * Spawns one-shot particle effects. SetEmitter clones the emitter template at a given position,
 * picks its size and texture from a command name, and turns emission on; the start cue also plays
 * a matching sound through SoundManager. Start keeps the template itself from emitting.
 */
using UnityEngine;

public class ParticleHandler : MonoBehaviour {

	public ParticleEmitter self;
	private SoundManager sounds;
	private float stage = 1;

	// Use this for initialization
	void Start () {
		sounds = Camera.main.GetComponent<SoundManager>();
		self.emit = false;
	}

	/// <summary>
	/// An unrecognised command still spawns and emits a clone, using the template's own size and
	/// texture.
	/// </summary>
	public void SetEmitter(string command, Vector3 placement){

		ParticleEmitter a = Instantiate(self, placement, transform.rotation) as ParticleEmitter; 

		if(command == "Start"){
			a.minSize = 4;
			a.maxSize = 4;
			a.renderer.material.mainTexture = RunStart();
		}else if(command == "Tackle"){
			a.minSize = 3;
			a.maxSize = 3;
			a.renderer.material.mainTexture = RunTackle();
		}else if(command == "Hit"){
			a.minSize = 3;
			a.maxSize = 3;
			a.renderer.material.mainTexture = RunHit();
		}else if(command == "Offsides"){
			a.minSize = 5;
			a.maxSize = 5;
			a.renderer.material.mainTexture = RunOffSides();
		}else if(command == "Touchdown"){
			a.minSize = 5;
			a.maxSize = 5;
			a.renderer.material.mainTexture = RunTouchdown();
		}
		Emit (a);
		
	}

	/// <summary>
	/// stage cycles 1→2→3→1: two calls play "hut", and the third plays "hike" and resets the count.
	/// </summary>
	private Texture RunStart(){
		if(stage < 3){
			stage++;
			sounds.CallAudio("hut");
			return Resources.Load("SFX/Hut") as Texture;
		}

		stage = 1;
		sounds.CallAudio("hike");
		return Resources.Load("SFX/Hike") as Texture;
	}

	private Texture RunTackle(){
		// Random.value lies in [0,1], so luck <= 1 picks the first texture about half the time.
		float luck = Random.value*2;

		if(luck <= 1){
			return Resources.Load("SFX/Boom") as Texture;
		}else{
			return Resources.Load("SFX/Slam") as Texture;
		}
	}

	private Texture RunHit(){
		float luck = Random.value*2;

		if(luck <= 1){
			return Resources.Load("SFX/Oomph") as Texture;
		}else{
			return Resources.Load("SFX/Slam") as Texture;
		}
	}

	private Texture RunOffSides(){
		return Resources.Load("SFX/Offsides") as Texture;
	}
	private Texture RunTouchdown(){
		return Resources.Load("SFX/Touchdown") as Texture;
	}

	private void Emit(ParticleEmitter c){
		c.emit = true;
	}
}
