/*
 * Runs the AI for one play. Start builds the level and collects the PlayerStats of every
 * "Player"-tagged object, naming each object by its index. It hands the resulting array to the
 * scene's CharacterStatus. Each pseudoUpdate call then runs the countdown until the hike, rebuilds
 * vectors for two players in turn, updates the character, moves every player and the ball, and
 * sends everyone to idle on a tackle or failure. Start must run first, since players, character
 * and ball are filled there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AiHandler : MonoBehaviour {

	PlayerStats[] players;
	LevelManager Leveler;
	GameplayInputManager GameplayIM;
	CameraFollow CameraScript;
	ParticleHandler Particles;
	List<PlayerStats> statHolder = new List<PlayerStats>();
	/// <summary>
	/// Seconds after level load at which the ball is hiked; count sets how many countdown effects
	/// come before it.
	/// </summary>
	float hikeTimer=5;
	int count=3;

	short pLength;
	short playerIndex = 0;
	bool tackled;
	public bool gameStarted = false;
	CharacterStatus character;

	football ball;
	// Use this for initialization
	void Start () {
		Leveler = GetComponent<LevelManager>();
		Leveler.BuildPlayer();
		CameraScript = Camera.mainCamera.gameObject.GetComponent<CameraFollow>();
		CameraScript.falseStart();
		GameplayIM = GetComponent<GameplayInputManager>();
		GameplayIM.falseStart();
		Particles = GetComponent<ParticleHandler>();

		GameObject [] TPlayers = GameObject.FindGameObjectsWithTag("Player");
		
		short index=0;
		
		foreach (GameObject go in TPlayers)
		{
			PlayerStats ps = go.GetComponent<PlayerStats>();
			
			ps.scrimmage ();
		
			statHolder.Add(ps);

			ps.setTag();
			go.name = index.ToString();
			index++;
		}

		Leveler.Build();

		players = statHolder.ToArray();
		pLength = (short)players.Length;


		ball = GameObject.FindWithTag("football").GetComponent<football>();

		try {
			character = GameObject.FindWithTag("character").GetComponent<CharacterStatus>();
			character.catchPlayers(players);
		} catch {
			Debug.Log("There needs to be a character in the scene");
		}

	}

	public void pseudoUpdate () {

		if (character.failed)
		{
			goToIdle ();
		}

		if (!gameStarted)
		{
			hike ();
		}
		
		// Two players per call, cycling through the array, so with six players each one is rebuilt
		// every third call.
		players[playerIndex].vectorBuilder();

		updateIndex ();
		players[playerIndex].vectorBuilder();
		updateIndex ();

		character.pseudoUpdate();
		updatePositions();

		ball.pseudoUpdate();
		tackled = character.tackled;

		if (tackled)
		{
			goToIdle ();
		}

	}

	void updatePositions () {
		for (short i=0; i<pLength; i++)
		{
			players[i].move ();
		}
	}

	void updateIndex () {
		playerIndex++;
		if (playerIndex>= pLength)
		{
			playerIndex = 0;
		}
	}

	void hike () {
		if (Time.timeSinceLevelLoad >= hikeTimer)
		{
			gameStarted = true;
			foreach(PlayerStats PS in statHolder)
			{
				PS.hike ();
			}

		}

		// The threshold rises as count falls: with hikeTimer 5 and count 3 the effect fires at 2,
		// 3 and 4 seconds, and the hike branch takes over at 5.
		if (Time.timeSinceLevelLoad >= hikeTimer-count && !gameStarted) {
			Particles.SetEmitter("Start", transform.position);
			count--;
		}
	}

	public void goToIdle () {

		foreach(PlayerStats PS in statHolder)
		{
			PS.ifTackleOccurred();
		}
	}

	public void usedSpecial () {
		character.activateSpecial ();
	}

	public float getBallCarrierPosition () {
		foreach (PlayerStats ps in players) {
			if (ps.hasBall) {
				return ps.transform.position.z;
			}
		}
		// Also returned when the carrier stands at z 0.
		return 0;
	}
}
