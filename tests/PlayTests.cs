/*
 * Plays single downs frame by frame and checks the defender's aim, launch and speed, the blockers,
 * the carrier, the tackle and its scoring, and the pause and replay buttons. Play starts a
 * session, lets the lobby load, optionally overrides the heavy package's combined bonus, and loads
 * the scene directly. Until and At then step 0.02 s frames until a condition or a level time is
 * reached. Emitted returns the textures of the emitters that are currently emitting, which is how
 * the tests see Hut, Hike, Offsides and Touchdown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A play through the example's scenes: 1_0 the run, 1_1 the passing play, 1_2 the pass and grapple.
// The defender stands at (0,0,-10) and shows at about (480,181); a drag from 480 150 down to 480 20
// aims him straight up the field. Pause is at 40 600, replay at 920 600; in the options overlay
// Select is at 590 200, Menu at 370 200 and sound at 590 405.
public class PlayTests
{
	const string Launch = "swipe 480 150 480 20";

	/// <summary>Reaches the lobby (which picks the heavy player), then loads the play directly.</summary>
	static void Play(string scene, string combinedBonus = null)
	{
		Session.Start("wait 2");
		if(combinedBonus != null)
			PlayerPrefs.SetString("HCombinedBonusStats", combinedBonus);
		Host.LoadScene(scene);
	}

	/// <summary>Frame by frame until done (at most 30 s of frames).</summary>
	static void Until(System.Func<bool> done)
	{
		// 1500 frames of 0.02 s make the 30 s limit.
		for(int frame = 0; !done() && frame < 1500; frame++)
			Session.Do("wait 0.02");
		Assert.True(done());
	}

	static void At(float seconds)
	{
		// Uses the scene's own clock, which restarts at every load.
		Until(() => Time.timeSinceLevelLoad >= seconds);
	}

	static GameObject Defender { get { return GameObject.FindWithTag("character"); } }
	static CharacterStatus Status { get { return Defender.GetComponent<CharacterStatus>(); } }
	static PlayerStats[] Players { get { return (PlayerStats[])Object.FindObjectsOfType(typeof(PlayerStats)); } }

	static string[] Emitted()
	{
		return ((ParticleEmitter[])Object.FindObjectsOfType(typeof(ParticleEmitter))).Where(e => e.emit)
			.Select(e => e.renderer.material.mainTexture.name).ToArray();
	}

	/// <summary>The play has ended and handed over to scoring: through Load towards the AnnouncerScene.</summary>
	static void Scored(string wait)
	{
		// Either scene is accepted, since the dump can land during the Load scene or after it.
		Assert.Matches("scene: (Load|AnnouncerScene)\n", Session.Do(wait + "\nscreen"));
	}

	static float DistanceTo(PlayerStats p)
	{
		return Vector3.Distance(Defender.transform.position, p.transform.position);
	}

	[Fact]
	public void FromTheLobbyAPlayCountsDownHikesAndItsLinebackerWaitsTwoSeconds()
	{
		string play = Session.Start("wait 2\ntap 480 75\nwait 1\nswipe 700 100 200 100\nwait 1\ntap 295 505\nwait 0.1\nscreen");
		Assert.Contains("scene: 1_0", play);
		Assert.Contains("btnPause", play);
		Assert.Contains("btnReplay", play);
		// The first Hut appears after 2 s, and a second Hut and then Hike appear by 4.1 s.
		At(1.9f);
		Assert.Empty(Emitted());
		At(2.1f);
		Assert.Equal(new[] { "Hut" }, Emitted());
		At(4.1f);
		Assert.Equal(new[] { "Hut", "Hut", "Hike" }, Emitted());
		PlayerStats back = Players[0], linebacker = Players[2];
		// The back waits at z 4 until after the hike and is moving by 5.2 s.
		Assert.Equal(4f, back.transform.position.z);
		At(5.2f);
		Assert.True(back.transform.position.z < 3.9f);
		At(6);
		// The linebacker stands still from 6 s to 7.2 s, then moves more than one unit by 8.6 s.
		float held = linebacker.transform.position.z;
		At(7.2f);
		Assert.Equal(held, linebacker.transform.position.z);
		At(8.6f);
		Assert.True(linebacker.transform.position.z > held + 1);
	}

	[Fact]
	public void DragInTheBoxAimsWithTheArrowAndTheReleaseLaunches()
	{
		Play("1_0");
		// A drag that starts away from the defender neither aims nor moves him.
		Session.Do("wait 5.1\nswipe 300 150 100 150");
		Assert.Null(GameObject.Find("ArrowBody(Clone)"));
		Assert.Equal(-10f, Defender.transform.position.z);
		// Stepping the touch by hand exposes the state between Moved and Ended: he is aimed along
		// the arrow but not yet moving.
		Host.Touch(TouchPhase.Began, new Vector2(480, 150));
		Host.Step();
		Host.Touch(TouchPhase.Moved, new Vector2(600, 100));
		Host.Step();
		Assert.NotNull(GameObject.Find("ArrowBody(Clone)"));
		Assert.InRange(Defender.transform.rotation.eulerAngles.y, 290, 330);
		Assert.Equal(-10f, Defender.transform.position.z);
		Host.Touch(TouchPhase.Ended, new Vector2(600, 100));
		Session.Do("wait 0.5");
		Assert.Null(GameObject.Find("ArrowBody(Clone)"));
		// Once released, he runs forward (z rises) toward negative x, the side a rightward drag
		// points to.
		Assert.True(Defender.transform.position.z > -9 && Defender.transform.position.x < -2);
	}

	[Fact]
	public void TwoSwipesCorrectTheRunThirdIsIgnoredCameraFollowsAndLeavingTheFieldFails()
	{
		Play("1_0");
		Session.Do("wait 5.1\n" + Launch);
		float[] turns = new[] { "swipe 400 200 600 200", "swipe 480 300 480 100", "swipe 480 100 480 300" }
			.Select(s => { Session.Do(s); return Mathf.Round(Defender.transform.rotation.eulerAngles.y); }).ToArray();
		Assert.Equal(new float[] { 90, 180, 180 }, turns);
		Session.Do("wait 2");
		// The camera trails between 4.3 and 5.7 units behind on z.
		Assert.InRange(Camera.main.transform.position.z - Defender.transform.position.z, -5.7f, -4.3f);
		Assert.False(Status.failed);
		Session.Do("wait 2");
		// Heading toward −z, he leaves the field past −31.8 and the play fails.
		Assert.True(Defender.transform.position.z < -31.8f);
		Assert.True(Status.failed);
		Scored("wait 3.2");
		Assert.Equal(1, PlayerPrefs.GetInt("failed"));
	}

	[Fact]
	public void ABlockerMakesTheStandingDefenderStumbleUntilTheAllowanceIsSpentThenBothFall()
	{
		// The allowance is 10 stumbles plus half of the strength bonus and the speed stat (heavy: 6).
		foreach(var c in new[] { new { bonus = (string)null, stumbles = 13 }, new { bonus = "4 0 0", stumbles = 15 } }) {
			Play("1_0", c.bonus);
			Session.Do("wait 0.1");
			PlayerStats guard = Players[1];
			int contacts = 0;
			// The defender is never launched, so the guard keeps pushing until the play fails. The
			// default allowance is 10 + (0 + 6) / 2 = 13 stumbles; with a strength bonus of 4 it
			// is 10 + (4 + 6) / 2 = 15.
			for(int frame = 0; !Status.failed && frame < 1500; frame++) {
				float d = DistanceTo(guard);
				if(d >= 0.85f && d < 1.5f)
					contacts++;
				Session.Do("wait 0.02");
			}
			// The count is one more than the allowance, and after that last contact both players
			// lose their animation.
			Assert.Equal(c.stumbles + 1, contacts);
			Assert.False(Defender.animation.enabled);
			Assert.False(guard.animation.enabled);
			Scored("wait 3.1");
			Assert.Equal("1_0 1", PlayerPrefs.GetString("LastPlay") + " " + PlayerPrefs.GetInt("failed"));
		}
	}

	[Fact]
	public void LaunchSpeedIsTwoPlusAQuarterOfTheSpeedStatPlusFiveTimesTheDragShareAtMostSeven()
	{
		// The drag share is the distance from the defender's screen point to the last moved touch,
		// held to 30..164 pixels, over 215; the speed stat adds the third field of the combined bonus.
		foreach(var c in new[] { new { bonus = (string)null, drag = Launch, speed = 2 + 6 / 4f + 5 * (181.4f - 46) / 215 },
			new { bonus = "0 0 6", drag = "swipe 480 140 480 190", speed = 2 + 12 / 4f + 5 * 30 / 215f },
			new { bonus = "0 0 20", drag = Launch, speed = 7f } }) {
			Play("1_0", c.bonus);
			Session.Do("wait 5.1\n" + c.drag);
			float z = Defender.transform.position.z;
			for(int frame = 0; frame < 50; frame++)
				Session.Do("wait 0.02");
			// Over 50 frames of 0.02 s, one second, the distance covered equals the speed. By
			// default that is 2 + 1.5 + 5 × 135.4 / 215 ≈ 6.65. With speed 12 and a 50 px drag
			// held to 30, it is 2 + 3 + 0.70 = 5.70. A speed of 26 hits the cap of 7.
			Assert.InRange(Defender.transform.position.z - z, c.speed - 0.05f, c.speed + 0.05f);
		}
	}

	[Fact]
	public void ReachingTheCarrierTacklesHimAndTheWinSavesItsScoreAndUnlocksTheNext()
	{
		Play("1_0");
		Session.Do("wait 5.1\n" + Launch);
		Until(() => Status.tackled);
		// A plain tackle happens within 1.5 units of the back, shows no action lines and keeps
		// normal time.
		Assert.True(DistanceTo(Players[0]) < 1.5f);
		Assert.DoesNotContain("GUI_Ingame", Session.Do("wait 0.3\nscreen"));
		Assert.Equal(1f, Time.timeScale);
		float t = 0;
		// Records the last level time seen in 1_0 before scoring takes over.
		Until(() => {
			if(Application.loadedLevelName != "1_0")
				return true;
			t = Time.timeSinceLevelLoad;
			return false;
		});
		Assert.InRange(PlayerPrefs.GetFloat("time"), t - 5, t - 4.97f);
		// A first plain tackle saves not failed, style B, 0 yards, rank 2, 2 stars and a best of
		// 2, and opens play 1_1 at 0.
		Assert.Equal("1_0 0 B 0 2 2 2 0", AfterPlayTests.Prefs("LastPlay", "failed", "style", "yards", "rank", "Star_Count", "play_1_0", "play_1_1"));
	}

	[Fact]
	public void ATapWithinASecondBeforeContactMakesASpecialTackleWithActionLinesAndSlowMotionThatEnds()
	{
		Play("1_0");
		Session.Do("wait 5.1\n" + Launch);
		// The tap comes once the carrier is 6 units away, inside the last second before contact.
		Until(() => DistanceTo(Players[0]) <= 6);
		Session.Do("tap 480 400");
		Until(() => Status.tackled);
		Assert.Matches("GUI_Ingame +480 +320 +0 +0  actionLines", Session.Do("wait 0.2\nscreen"));
		// Slow motion is on after the tackle and back to normal within 1.5 s.
		Assert.True(Time.timeScale < 1);
		Session.Do("wait 1.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Status.failed);
		Scored("wait 3");
		Assert.Equal(0, PlayerPrefs.GetInt("failed"));
	}

	[Fact]
	public void OnlyATapAfterTheLaunchAndWithinASecondOfContactCountsAsSpecial()
	{
		// Launched 7.6 s in, the defender meets the carrier 0.85 s later: a tap just before the launch is within the second.
		foreach(string early in new[] { "wait 7.6\ntap 480 400\n" + Launch, "wait 5.1\n" + Launch + "\ntap 480 400" }) {
			Play("1_0");
			// In the second case the tap comes right after the launch, more than a second before
			// contact.
			Session.Do(early);
			Until(() => Status.tackled);
			Assert.DoesNotContain("actionLines", Session.Do("wait 0.2\nscreen"));
		}
	}

	[Fact]
	public void PausingWhileTheTackleShakesTheCameraStopsOnlyTheShake()
	{
		Play("1_0");
		Session.Do("wait 5.1\n" + Launch);
		Until(() => Status.tackled);
		Session.Do("wait 0.1");
		Assert.NotNull(Camera.main.GetComponent<CameraShudder>());
		// Pause removes only the shake component; the main camera itself stays.
		Session.Do("tap 40 600\nwait 0.1");
		Assert.NotNull(Camera.main);
		Assert.Null(Camera.main.GetComponent<CameraShudder>());
	}

	[Fact]
	public void AReplayedPlayDressesTheDefenderInTheSameJersey()
	{
		Play("1_0");
		PlayerPrefs.SetInt("H_jersey", 1);
		float[] cells = new float[2];
		for(int i = 0; i < 2; i++) {
			// Each pass replays through 920 600, and the jersey's first UV is read from the
			// freshly loaded model.
			Session.Do("wait 0.5\ntap 920 600\nwait 0.2");
			cells[i] = Defender.transform.Find("jersey").GetComponent<SkinnedMeshRenderer>().sharedMesh.uv[0].x;
		}
		Assert.Equal(new[] { 0.125f, 0.125f }, cells);
	}

	[Fact]
	public void APlayerWhoBrushedPastTheDefenderAndCatchesTheBallFarAwayIsNotTackled()
	{
		// Aimed up and right, the defender brushes past the receiver waiting at his catch point, then runs on.
		Play("1_1");
		PlayerStats receiver = Players[1];
		Session.Do("wait 7\nswipe 480 150 350 51");
		Until(() => DistanceTo(receiver) < 1.5f);
		Until(() => receiver.hasBall);
		Session.Do("wait 0.1");
		// After the catch he has already moved beyond 1.5 units, so the earlier brush does not
		// count as a tackle.
		Assert.True(DistanceTo(receiver) > 1.5f);
		Assert.False(Status.tackled);
	}

	[Fact]
	public void ABreakOnTheRouteOfAPlayerWhoIsNotGrapplingIsPassed()
	{
		// The tackle meets one after his grapple broke; the linebacker, who never grappled, at his first waypoint.
		Play("1_2");
		waypointInstructions after = GameObject.Find("tackleEnd").GetComponent<waypointInstructions>();
		// Moves the end's waypoint to z −9 and sets it to break the grapple there; the tackle
		// finishes near that point, free.
		after.transform.position = new Vector3(3, 0, -9);
		after.breakGrapple = true;
		PlayerStats tackle = Players[2], end = Players[3];
		Session.Do("wait 12");
		Assert.InRange(tackle.transform.position.z, -9.5f, -7.5f);
		Assert.False(tackle.isGrappling() || end.isGrappling());

		Play("1_0");
		GameObject.Find("hold").GetComponent<waypointInstructions>().breakGrapple = true;
		PlayerStats linebacker = Players[2];
		Session.Do("wait 6.5");
		Assert.True(linebacker.transform.position.z > -1);
	}

	[Fact]
	public void CrossingTheLineBeforeTheHikeIsOffside()
	{
		Play("1_0");
		// A launch at 0.2 s comes well before the hike, so it is offside.
		Session.Do("wait 0.2\n" + Launch + "\nwait 2");
		Assert.True(Status.failed);
		Assert.Contains("Offsides", Emitted());
		Assert.Equal(5f, ((ParticleEmitter[])Object.FindObjectsOfType(typeof(ParticleEmitter))).Single(e => e.emit && e.renderer.material.mainTexture.name == "Offsides").minSize);
		float z = Defender.transform.position.z;
		// The defender is stopped at the line, between z 0 and 0.5.
		Assert.InRange(z, 0, 0.5f);
		Scored("wait 3.2");
		// Offside fails with no stars and leaves play 1_1 locked.
		Assert.Equal("1 0 -1", AfterPlayTests.Prefs("failed", "Star_Count", "play_1_1"));
	}

	[Fact]
	public void PassingPlayCountsDownThenThrowsToTheReceiverWaitingAtHisCatchPoint()
	{
		Play("1_1");
		PlayerStats qb = Players[0], receiver = Players[1];
		Assert.Matches("CountDownText +420 +581 +96 +24  \"00'0[12]\"", Session.Do("wait 7\nscreen"));
		At(8);
		float waiting = receiver.transform.position.z;
		At(8.9f);
		// The receiver waits at his catch point while the quarterback still holds the ball.
		Assert.True(qb.hasBall && !receiver.hasBall);
		Assert.Equal(waiting, receiver.transform.position.z);
		// The countdown runs out as FAILED, the ball reaches the receiver, and he then runs toward
		// −z.
		Assert.Contains("\"FAILED\"", Session.Do("wait 0.7\nscreen"));
		Assert.True(receiver.hasBall && !qb.hasBall);
		Session.Do("wait 1");
		Assert.True(receiver.transform.position.z < waiting - 1.5f);
	}

	[Fact]
	public void TheQuarterbackPassesTheTackleGrapplesTheEndWhoJoinsAndTheGrappleBreaksAtItsWaypoint()
	{
		Play("1_2");
		PlayerStats qb = Players[0], back = Players[1], tackle = Players[2], end = Players[3];
		Session.Do("wait 7");
		Assert.True(back.hasBall && !qb.hasBall);
		// By 7 s the back has the ball, and the tackle holds the end, who is submissive, about one
		// unit away.
		Assert.True(tackle.isGrappling() && end.isGrappling() && end.isSubmissive());
		Assert.InRange(Vector3.Distance(tackle.transform.position, end.transform.position), 0.9f, 1.1f);
		Session.Do("wait 3");
		// By 10 s the grapple has broken at its waypoint, and the end then runs up the field.
		Assert.False(tackle.isGrappling() || end.isGrappling());
		float z = end.transform.position.z;
		Session.Do("wait 1");
		Assert.True(end.transform.position.z > z + 1);
	}

	[Fact]
	public void TheCarrierPassingTheGoalLineLosesThePlay()
	{
		Play("1_2");
		PlayerStats back = Players[1];
		// He reaches z −15.6 while the play is still open and stops short of −16; the Touchdown
		// call follows, and the play counts as failed.
		Until(() => back.transform.position.z <= -15.6f);
		Assert.False(Status.failed || Status.tackled);
		Session.Do("wait 1");
		Assert.True(back.transform.position.z > -16);
		Session.Do("wait 1.5");
		Assert.Contains("Touchdown", Emitted());
		Scored("wait 0.7");
		Assert.Equal("1_2 1", PlayerPrefs.GetString("LastPlay") + " " + PlayerPrefs.GetInt("failed"));
	}

	[Fact]
	public void PauseOpensTheOptionsAndFreezesSoundTogglesSelectResumesMenuGoesToTheLobby()
	{
		Play("1_0");
		Transform back = Players[0].transform;
		// Pausing at 5.5 s shows the play's title and freezes the back for the following second.
		string paused = Session.Do("wait 5.5\ntap 40 600\nscreen");
		Assert.Contains("\"GAME 1  /  QT1  /  PLAY 1\"", paused);
		Assert.DoesNotContain("btnPause", paused);
		float z = back.position.z;
		Session.Do("wait 1");
		Assert.Equal(z, back.position.z);
		Assert.Matches("BtnSFX .* off\n", Session.Do("tap 590 405\nwait 0.4\nscreen"));
		Assert.Equal("off", PlayerPrefs.GetString("sfxOn"));
		// The sound toggle also mutes the crowd on the camera's SoundManager.
		Assert.True(Camera.main.GetComponent<SoundManager>().crowd.mute);
		string resumed = Session.Do("tap 590 200\nwait 0.6\nscreen");
		Assert.Contains("btnPause", resumed);
		Assert.DoesNotContain("BtnSelect", resumed);
		// Select resumes play, and the back covers more than 0.8 units in 0.6 s.
		Assert.True(back.position.z < z - 0.8f);
		Session.Do("tap 40 600\ntap 370 200");
		// Menu leaves true:1 for the lobby, which opens play selection on that game, as in the
		// true:3 toast rule.
		Assert.Equal("true:1", PlayerPrefs.GetString("fromGame"));
		Assert.Contains("scene: menu", Session.Do("wait 0.2\nscreen"));
	}

	[Fact]
	public void ReplayReloadsThePlayThroughTheLoadScene()
	{
		Play("1_2");
		// Replay passes through Load and reloads 1_2 with a fresh level clock within 0.1 s.
		Assert.Contains("scene: Load", Session.Do("wait 3\ntap 920 600\nscreen"));
		Assert.Contains("scene: 1_2", Session.Do("wait 0.1\nscreen"));
		Assert.True(Time.timeSinceLevelLoad < 0.2f);
		Assert.Equal("1_2", PlayerPrefs.GetString("LastPlay"));
	}
}
