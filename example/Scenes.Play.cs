// The play scenes "<game>_<play>" (game 0 = practice, plays 0-6; games 1-3, plays 0-19) and the prefabs
// a play loads: the in-game player characters with their aiming arrows, the ball indicator and the
// passing countdown. Every play is one of three layouts (play number mod 3), all on one field: the line of
// scrimmage at z 0 (the Overseer), the defender 10 behind it, the offense running toward -z.
//   0  a run: the running back carries the ball; a guard's route crosses the defender's start;
//      a linebacker waits 2 s at his first waypoint.
//   1  a passing play: the quarterback drops back and counts down 3 s, then passes to the receiver
//      who waits for the ball at his catch point.
//   2  a pass and a grapple: the quarterback passes at once to the running back; a tackle grapples
//      with the defensive end, who joins him at their shared waypoint, and pushes him to the grapple
//      waypoint, where the grapple breaks.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterPlay()
	{
		for(int game = 0; game < 4; game++)
			for(int play = 0; play < (game == 0 ? 7 : 20); play++) {
				int g = game, p = play;
				Host.RegisterScene(g + "_" + p, () => Play(g, p));
			}
		foreach(string archetype in new[] { "H", "M", "L" }) {
			string a = archetype;
			Host.RegisterPrefab("Packages/Characters/" + a + "PlayerCharacter", () => PlayerCharacter(a));
		}
		Host.RegisterPrefab("GUI/Ball_Indicator", () => Build.Obj("Ball_Indicator"));
		Host.RegisterPrefab("GUI/CountDown", CountDownPrefab);
	}

	static void Play(int game, int play)
	{
		GameObject cam = MainCamera(new Vector3(0, 5, -15)).gameObject;
		cam.AddComponent<CameraFollow>();
		SoundManager sounds = cam.AddComponent<SoundManager>();
		sounds.sfxSource = cam.AddComponent<AudioSource>();
		sounds.ping = cam.AddComponent<AudioSource>();
		sounds.ping.clip = Clip("ping");
		sounds.crowd = cam.AddComponent<AudioSource>();
		sounds.ready = Clip("ready");
		sounds.pass = Clip("pass");
		sounds.hutSound = Clip("hut");
		sounds.hikeSound = Clip("hike");
		sounds.footballBlocking = Clip("blocking");
		sounds.soccerRunDownField = Clip("runDownField");
		sounds.bodyHitsSounds = new[] { Clip("bodyHit") };
		sounds.crowdCheerSounds = new[] { Clip("cheer") };
		sounds.crowdBooSounds = new[] { Clip("boo") };
		sounds.gruntSounds = new[] { Clip("grunt") };
		Build.Tagged("SwipeGraphic", "swiping", new Vector3(0, 0, 5.2f), cam.transform);

		GameObject overseer = Build.Obj("Overseer");
		overseer.AddComponent<GameController>();
		overseer.AddComponent<AiHandler>();
		overseer.AddComponent<GameplayInputManager>();
		InGameButtons buttons = overseer.AddComponent<InGameButtons>();
		buttons.btnPause = Build.Gui("btnPause", 10, 570, 60, 60);
		buttons.btnReplay = Build.Gui("btnReplay", 890, 570, 60, 60);
		overseer.AddComponent<LevelManager>();
		overseer.AddComponent<characterBuilder>();
		overseer.AddComponent<CharacterStats>();
		GameObject emitter = Build.Obj("Emitter");
		Build.Render(emitter);
		emitter.AddComponent<Mover>();
		overseer.AddComponent<ParticleHandler>().self = emitter.AddComponent<ParticleEmitter>();
		overseer.AddComponent<ScoreTracker>().overseer = overseer;

		Build.Render(Build.Obj("Endzone", new Vector3(0, 0, -20)));
		Build.Obj("GUI_Ingame");
		GameObject field = Build.Model("Field");
		field.transform.position = new Vector3(-2, -0.5f, 8);
		Build.Box(field, new Vector3(80, 1, 80));
		field.AddComponent<UvMover>();
		football ball = Build.Tagged("Football", "football", new Vector3(0, 1, 3), null).AddComponent<football>();

		if(play % 3 == 0)
			RunLayout(ball);
		else if(play % 3 == 1)
			PassLayout(ball);
		else
			GrappleLayout(ball);
		if(game == 0)
			AddPractice(play);
	}

	static void RunLayout(football ball)
	{
		PlayerStats back = Player("RunningBack", 0, 4, false, ball);
		back.hasBall = true;
		Route(back, Waypoint("0", 0, -1), Waypoint("1", 5, -8), Waypoint("2", 5, -25));
		foreach(Transform wp in new[] { back.waypoint0, back.waypoint1, back.waypoint2 })
			wp.tag = "tbWaypoints";
		back.gameObject.AddComponent<WaypointLineRender>().TB = true;
		Route(Player("Guard", -6, 1, false, ball), Waypoint("block", 0.5f, -10), Waypoint("guardEnd", 0.5f, -25));
		waypointInstructions hold = Waypoint("hold", -4, -2);
		hold.waitForSeconds = true;
		hold.waitTime = 2;
		Route(Player("Linebacker", -4, -4, true, ball), hold, Waypoint("lbEnd", -4, 3));
	}

	static void PassLayout(football ball)
	{
		PlayerStats qb = Player("Quarterback", 0, 2, false, ball);
		qb.hasBall = true;
		PlayerStats receiver = Player("Receiver", 6, 2, false, ball);
		waypointInstructions drop = Waypoint("drop", 0, 4);
		drop.throwCountdown = true;
		drop.count = 3;
		drop.reciever = receiver;
		Route(qb, drop);
		waypointInstructions spot = Waypoint("catch", 6, -4);
		spot.catchBall = true;
		Route(receiver, spot, Waypoint("receiverEnd", 6, -25));
	}

	static void GrappleLayout(football ball)
	{
		PlayerStats qb = Player("Quarterback", 0, 2, false, ball);
		qb.hasBall = true;
		PlayerStats back = Player("RunningBack", -3, 3, false, ball);
		waypointInstructions handOff = Waypoint("handOff", 0, 3.5f);
		handOff.passBall = true;
		handOff.reciever = back;
		Route(qb, handOff);
		Route(back, Waypoint("cut", -4, -3), Waypoint("backEnd", -4, -25));
		PlayerStats tackle = Player("Tackle", 3, 0.5f, false, ball);
		PlayerStats end = Player("DefensiveEnd", 3, -4, true, ball);
		waypointInstructions grapple = Waypoint("grapple", 3, -1);
		grapple.grapple = true;
		grapple.grappler1 = tackle;
		grapple.grappler2 = end;
		grapple.hasGrappleWaypoint = true;
		grapple.grappleWaypoint = Waypoint("push", 3, -6);
		grapple.grappleWaypoint.breakGrapple = true;
		Route(tackle, grapple, Waypoint("tackleEnd", 3, -25));
		Route(end, grapple, Waypoint("endEnd", 3, 6));
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static waypointInstructions Waypoint(string name, float x, float z)
	{
		return Build.Obj(name, new Vector3(x, 0, z)).AddComponent<waypointInstructions>();
	}

	static void Route(PlayerStats player, params waypointInstructions[] route)
	{
		player.waypoint0 = route[0].transform;
		player.waypoint1 = route.Length > 1 ? route[1].transform : null;
		player.waypoint2 = route.Length > 2 ? route[2].transform : null;
	}

	/// <summary>An AI player: offense faces -z and crouches on the line, defense faces +z.</summary>
	static PlayerStats Player(string name, float x, float z, bool defense, football ball)
	{
		GameObject go = Build.Tagged(name, "Player", new Vector3(x, 0, z));
		go.transform.localEulerAngles = new Vector3(0, defense ? 0 : 180, 0);
		foreach(string slot in new[] { "jersey", "pants", "shoes", "skin" })
			Build.Slot(slot, go.transform);
		go.transform.Find("jersey").gameObject.AddComponent<MeshMover>();
		Rig(go.transform);
		go.AddComponent<Animation>();
		go.AddComponent<AnimHandler>();
		PlayerStats ps = go.AddComponent<PlayerStats>();
		ps.Defense = defense;
		ps.onScrimmageCrouch = !defense;
		ps.ball = ball;
		ps.ballSocket = Build.Obj("ballSocket", new Vector3(0.3f, 1, 0.3f), go.transform).transform;
		ps.grappleSocket = Build.Obj("grappleSocket", new Vector3(0, 0, 1), go.transform).transform;
		return ps;
	}

	/// <summary>The bones AnimHandler and CharAnimHandler look up; those marked * carry a Rigidbody.</summary>
	static void Rig(Transform root)
	{
		const string arm = "pelvis/spine1/spine2/spine3/";
		foreach(string bone in new[] { "pelvis*", "pelvis/L_thigh*", "pelvis/L_thigh/L_knee*", "pelvis/R_thigh*",
			"pelvis/R_thigh/R_knee*", "pelvis/spine1", "pelvis/spine1/spine2*", arm.TrimEnd('/'),
			arm + "L_clavicle", arm + "L_clavicle/L_shoulder*", arm + "L_clavicle/L_shoulder/L_elbow*",
			arm + "R_clavicle", arm + "R_clavicle/R_shoulder*", arm + "R_clavicle/R_shoulder/R_elbow*",
			arm + "neck1", arm + "neck1/neck2*" }) {
			string path = bone.TrimEnd('*');
			int slash = path.LastIndexOf('/');
			GameObject b = Build.Obj(path.Substring(slash + 1), slash < 0 ? root : root.Find(path.Substring(0, slash)));
			if(bone.EndsWith("*"))
				b.AddComponent<Rigidbody>();
		}
	}

	/// <summary>The defender the player steers: a menu character with the rig, the play scripts and the arrows.</summary>
	static GameObject PlayerCharacter(string archetype)
	{
		GameObject root = Character(archetype);
		root.name = archetype + "PlayerCharacter";
		Rig(root.transform);
		root.AddComponent<Animation>();
		root.AddComponent<CharacterStatus>();
		root.AddComponent<CharAnimHandler>();
		root.AddComponent<CharacterMovement>();
		ArrowHandler arrow = root.AddComponent<ArrowHandler>();
		arrow.prefab1 = Build.Obj("ArrowHead");
		Build.Model("ArrowTip1", arrow.prefab1.transform);
		arrow.prefab2 = Build.Obj("ArrowBody");
		Build.Model("ArrowBody1", arrow.prefab2.transform);
		arrow.prefab3 = Build.Model("CircleBase");
		return root;
	}

	static GameObject CountDownPrefab()
	{
		GameObject root = Build.Obj("CountDown");
		CountDown countDown = root.AddComponent<CountDown>();
		countDown.back = Build.Gui("CountDownBack", 400, 560, 160, 60, true, root.transform);
		countDown.self = Build.Text("CountDownText", 420, 605, "", true, root.transform);
		countDown.tabRed = Build.Tex("tabRed");
		countDown.tabBlue = Build.Tex("tabBlue");
		return root;
	}
}
