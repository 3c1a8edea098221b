/*
 * Drives the game with scripted taps, swipes and waits through Session, then checks what a play
 * leaves behind in PlayerPrefs, in scene objects and in the text that the screen command prints.
 * Tackle, Frames and Until advance the game 0.02 s at a time until a condition holds, so each
 * check runs on the first frame that shows the new state. AfterPlayTests plays real downs from the
 * lobby. AfterPlayRuleTests instead seeds the saved values a play's end would leave, opens
 * AnnouncerScene directly, and calls the private calculateRank through reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// After a play: scoring, the loading screen, the results (announcer) screen and practice, from the start
// through the lobby and real plays. Results: Replay 220 85, Menu 480 85, Next 740 85. Practice tutorial:
// next/start 850 75; practice results: Replay 220 195, Menu 480 195, Next 740 195.
public class AfterPlayTests
{
	const string Launch = "swipe 480 150 480 20";
	/// <summary>
	/// Opens play selection, whose first page is practice, swipes one page on to game 1 and taps
	/// the first socket at 295 505, which lands in scene 1_0.
	/// </summary>
	const string ToGame1Play1 = "wait 2\ntap 480 75\nwait 1\nswipe 700 100 200 100\nwait 1\ntap 295 505\n";
	const string ToPractice = "wait 2\ntap 480 75\nwait 1\n";
	/// <summary>
	/// The first tap shows the last slide and the second tap (start) closes the tutorial so the
	/// play can run.
	/// </summary>
	const string Slides = "wait 0.1\ntap 850 75\ntap 850 75\n";

	static CharacterStatus Status { get { return GameObject.FindWithTag("character").GetComponent<CharacterStatus>(); } }

	/// <summary>
	/// Returns the position of a player holding the ball; the far fallback keeps the distance check
	/// in Tackle false while nobody carries it.
	/// </summary>
	static Vector3 Carrier()
	{
		foreach(PlayerStats p in Object.FindObjectsOfType(typeof(PlayerStats)))
			if(p.hasBall)
				return p.transform.position;
		return new Vector3(0, 0, 100);
	}

	/// <summary>Launches at the hike and runs to the tackle; a special one taps within a second of contact.</summary>
	internal static void Tackle(bool special = false)
	{
		// Waiting 5.1 s lets the hut-hut-hike count finish, so the drag is a launch and not an
		// offside.
		Session.Do("wait 5.1\n" + Launch);
		if(special) {
			// A tap only counts as special within a second of contact, so it waits until the
			// carrier is 6 units away before tapping; both kinds of tackle then wait for the
			// tackle itself.
			Frames(() => Vector3.Distance(Carrier(), Status.transform.position) <= 6);
			Session.Do("tap 480 400");
		}
		Frames(() => Status.tackled);
	}

	/// <summary>Runs frames until done (for at most 20 seconds).</summary>
	static void Frames(System.Func<bool> done)
	{
		// 1000 frames of 0.02 s give the 20 s limit; the assert below fails the test if done never
		// became true.
		for(int i = 0; i < 1000 && !done(); i++)
			Session.Do("wait 0.02");
		Assert.True(done());
	}

	/// <summary>Runs frames until the scene is current and has started, then shows the screen.</summary>
	internal static string Until(string scene)
	{
		// One more frame lets the new scene's start run before the dump, so its texts are already
		// filled in.
		Frames(() => Application.loadedLevelName == scene);
		return Session.Do("wait 0.02\nscreen");
	}

	/// <summary>Whether the announcers' sound is one of the reactions of that mood (Positive, Negative).</summary>
	static bool Reaction(string mood)
	{
		// Uses the first AnnouncerHandler found. The clip matches a mood only if loading its name
		// from that mood's folder yields the same object; a name absent from that folder loads
		// null and gives false.
		AudioClip clip = ((AnnouncerHandler)Object.FindObjectsOfType(typeof(AnnouncerHandler))[0]).currentClip.clip;
		return Resources.Load("AnnouncerSounds/" + mood + "/" + clip.name) == clip;
	}

	internal static string Prefs(params string[] keys)
	{
		string s = "";
		foreach(string k in keys)
			s += (s == "" ? "" : " ") + (k == "style" || k == "LastPlay" ? PlayerPrefs.GetString(k) : PlayerPrefs.GetInt(k).ToString());
		return s;
	}

	[Fact]
	public void AfterAPlayTheLoadScreenShowsStarsRankAndTrophiesOtherwiseThePlainSplash()
	{
		Session.Start(ToGame1Play1);
		// The 250 saved stars plus the 2 from this first tackle on 1_0 make the 252 expected on
		// the load screen.
		PlayerPrefs.SetInt("Star_Count", 250);
		Tackle();
		string load = Until("Load");
		Assert.Matches("starText .* \"252\"\n", load);
		Assert.Matches("rankText .* \"STARTER\"\n", load);
		Assert.DoesNotContain("splash", load);
		string[] metal = { "Bronze", "Silver", "Gold", "Ghost", "Ghost", "Ghost" };
		for(int i = 0; i < 6; i++) {
			GameObject cup = GameObject.Find(i + "(Clone)");
			Assert.Equal(GameObject.Find("TrophySocket" + i).transform.position, cup.transform.position);
			Assert.Equal("Trophy_" + metal[i], cup.renderer.sharedMaterial.name);
		}
		Until("AnnouncerScene");
		// A single touch followed by a single frame catches the Load splash before the replayed
		// 1_0 arrives 0.1 s later.
		Host.Touch(TouchPhase.Began, new Vector2(220, 85));
		Host.Step();
		string splash = Session.Do("screen");
		Assert.Contains("scene: Load", splash);
		Assert.Contains("splash", splash);
		Assert.DoesNotContain("starText", splash);
		Assert.Contains("scene: 1_0", Session.Do("wait 0.1\nscreen"));
	}

	[Fact]
	public void ResultsShowThePlayCountTheCashUpOnceAndLeadToTheNextPlayOrTheLobby()
	{
		Session.Start(ToGame1Play1);
		Tackle();
		string shown = Until("AnnouncerScene") + Session.Do("wait 0.5\nscreen");
		Assert.Contains("\"GAME 1  /  QT1  /  PLAY 1\"", shown);
		Assert.Matches("timeText .* \"00'0[345]\"\\d\\d\"\n", shown);
		Assert.Matches("yardsText .* \"0\"\n", shown);
		Assert.Matches("starsTexture .* Stars_2\n", shown);
		// Cash counts up from a one-digit amount to the 11 earned; the total of 311 is the
		// starting 300 plus 11, and it is saved only once.
		Assert.Matches("moneyText .* \"\\$ [1-9]\"\n", shown);
		Assert.Matches("moneyText .* \"\\$ 11\"\n", Session.Do("wait 1\nscreen"));
		string total = Session.Do("wait 3\nscreen");
		Assert.Matches("moneyText .* \"\\$ 311\"\n", total);
		Assert.Contains("Back_PlaySuccessful_Total", total);
		Assert.Equal(311, PlayerPrefs.GetInt("currentCash"));
		Assert.True(Reaction("Positive"));

		// Next loads 1_1. Launching there 0.2 s in crosses the line before the hike, so this play
		// fails.
		Session.Do("tap 740 85");
		Until("1_1");
		Session.Do("wait 0.2\n" + Launch);
		string failed = Until("AnnouncerScene") + Session.Do("wait 1\nscreen");
		Assert.Contains("Back_PlayFailed", failed);
		Assert.Matches("moneyText .* \"\\$ 0\"\n", failed);
		Assert.DoesNotContain("btnNext", failed);
		Assert.True(Reaction("Negative"));
		string lobby = Session.Do("tap 480 85\nwait 2\nscreen");
		Assert.Matches("game1 +39 +32 +114 +111", lobby);
		Assert.Matches("p01 .* 2-0\n", lobby);
	}

	[Fact]
	public void PracticeSlidesHoldThePlayUntilStartAndTheResultScreenPaysTen()
	{
		string slide = Session.Start(ToPractice + "tap 295 505\nwait 2\nscreen");
		// The first slide is up and the level clock has not moved, so the play is held until start
		// is pressed.
		Assert.Matches("tutorial .* 0_1\n", slide);
		Assert.Matches("btnStart .* next\n", slide);
		Assert.InRange(Time.timeSinceLevelLoad, 0, 0.05f);
		string last = Session.Do("tap 850 75\nscreen");
		Assert.Matches("tutorial .* 0_2\n", last);
		Assert.Matches("btnStart .* start\n", last);
		Assert.DoesNotContain("tutorial", Session.Do("tap 850 75\nwait 0.1\nscreen"));
		Assert.InRange(Time.timeSinceLevelLoad, 0.1f, 0.2f);
		Tackle();
		string earned = Session.Do("wait 2.5\nscreen");
		Assert.Contains("Back_Practice_Success", earned);
		Assert.Contains("\"Practice 1\"", earned);
		Assert.Matches("moneyText .* \"EARNED \\$ [1-9]\"\n", earned);
		// Each practice success pays 10, so the starting 300 becomes 310 and LastPlay 0_0 is saved
		// as not failed.
		Assert.Matches("moneyText .* \"TOTAL \\$ 310\"\n", Session.Do("wait 3\nscreen"));
		Assert.Equal("0_0 0 310", Prefs("LastPlay", "failed", "currentCash"));
		Session.Do("tap 220 195");
		Assert.Matches("tutorial .* 0_1\n", Until("0_0"));
		Session.Do(Slides);
		Tackle();
		Assert.Matches("moneyText .* \"TOTAL \\$ 320\"\n", Session.Do("wait 6\nscreen"));
		Session.Do("tap 740 195");
		Assert.Matches("tutorial .* 1_1\n", Until("0_1"));
	}

	[Fact]
	public void PracticePlaySixPassesOnlyWithASpecialTackleAndFinishingItCompletesPractice()
	{
		Session.Start(ToPractice);
		PlayerPrefs.SetInt("currentCash", 1234000);
		// Socket 6, at 425 415, is 0_6, the last practice play.
		Session.Do("tap 425 415\n" + Slides);
		Tackle(true);
		Assert.Matches("moneyText .* \"TOTAL \\$ 1.234M\"\n", Session.Do("wait 6\nscreen"));
		Session.Do("tap 740 195");
		// Next after the last practice play returns to the lobby with a message instead of loading
		// another play.
		Assert.Contains("YOU HAVE COMPLETED PRACTICE!", Until("menu"));
		Session.Do("wait 0.5\ntap 900 600\nwait 0.5\ntap 425 415\n" + Slides);
		Assert.Equal("0_6", Application.loadedLevelName);
		Tackle();
		string failed = Session.Do("wait 3\nscreen");
		Assert.Contains("Back_Practice_Fail", failed);
		Assert.Matches("moneyText .* \"EARNED \\$0\"\n", failed);
		Assert.DoesNotContain("btnNext", failed);
		Assert.Matches("game0 +39 +32 +114 +111", Session.Do("tap 480 195\nwait 2\nscreen"));
	}
}

public class AfterPlayRuleTests
{
	/// <summary>Opens the results screen for the given LastPlay as a play's end leaves it (failed, rank, best stars).</summary>
	static string Results(string lastPlay, int failed, int rank, int best, string wait = "wait 0.1")
	{
		PlayerPrefs.SetString("LastPlay", lastPlay);
		PlayerPrefs.SetInt("failed", failed);
		PlayerPrefs.SetInt("rank", rank);
		// The play's best star count is kept under play_ followed by the LastPlay id, for example
		// play_1_5.
		PlayerPrefs.SetInt("play_" + lastPlay, best);
		Host.LoadScene("AnnouncerScene");
		return Session.Do(wait + "\nscreen");
	}

	[Fact]
	public void StarsRiseOnlyByTheImprovementOnThePlaysBest()
	{
		Session.Start("wait 2");
		// With a best of 3, a rank-2 tackle changes neither the best nor the 10 stars. Once the
		// best is lowered to 1, the same rank adds only 2 − 1 = 1 star and raises the best to 2.
		PlayerPrefs.SetInt("play_1_0", 3);
		PlayerPrefs.SetInt("Star_Count", 10);
		Host.LoadScene("1_0");
		AfterPlayTests.Tackle();
		AfterPlayTests.Until("AnnouncerScene");
		Assert.Equal("2 3 10", AfterPlayTests.Prefs("rank", "play_1_0", "Star_Count"));
		PlayerPrefs.SetInt("play_1_0", 1);
		Session.Do("tap 220 85");
		AfterPlayTests.Until("1_0");
		AfterPlayTests.Tackle();
		AfterPlayTests.Until("AnnouncerScene");
		Assert.Equal("2 2 11", AfterPlayTests.Prefs("rank", "play_1_0", "Star_Count"));
	}

	[Fact]
	public void TheLastPlayOfAGameUnlocksTheNextGameAndNextReturnsToTheLobbyWithTheCompletionToast()
	{
		Session.Start("wait 2");
		PlayerPrefs.SetInt("play_1_19", 0);
		Host.LoadScene("1_19");
		AfterPlayTests.Tackle();
		AfterPlayTests.Until("AnnouncerScene");
		Assert.Equal("4 0", AfterPlayTests.Prefs("play_1_19", "play_2_0"));
		string lobby = Session.Do("tap 740 85\nwait 0.5\nscreen");
		Assert.Contains("scene: menu", lobby);
		Assert.Contains("GAME 1 COMPLETE!", lobby);
	}

	[Fact]
	public void ResultsTellTheQuarterAndPlayAndShowNextAfterAFailureOnlyWithAnEarlierStar()
	{
		Session.Start("wait 2");
		// There are five plays per quarter: index 4 is QT1 PLAY 5, index 5 is QT2 PLAY 1, and
		// index 12 gives 12 / 5 = 2 and 12 % 5 = 2, each plus one, so QT3 PLAY 3.
		string q1 = Results("1_4", 1, 0, 0);
		Assert.Contains("\"GAME 1  /  QT1  /  PLAY 5\"", q1);
		Assert.Contains("Back_PlayFailed", q1);
		Assert.DoesNotContain("btnNext", q1);
		string q2 = Results("1_5", 1, 0, 2);
		Assert.Contains("\"GAME 1  /  QT2  /  PLAY 1\"", q2);
		Assert.Contains("btnNext", q2);
		Assert.Contains("\"GAME 2  /  QT3  /  PLAY 3\"", Results("2_12", 0, 1, 1));
	}

	[Fact]
	public void ResultsShowTimeAsMinutesSecondsHundredthsAndCashFromAMillionInMillions()
	{
		Session.Start("wait 2");
		PlayerPrefs.SetFloat("time", 75.5f);
		PlayerPrefs.SetInt("currentCash", 1234000);
		string earned = Results("3_19", 0, 4, 0, "wait 1.5");
		Assert.Contains("\"GAME 3  /  QT4  /  PLAY 5\"", earned);
		Assert.Matches("timeText .* \"01'15\"50\"\n", earned);
		Assert.Matches("moneyText .* \"\\$ 160\"\n", earned);
		Assert.Matches("moneyText .* \"\\$ 1.234M\"\n", Session.Do("wait 2\nscreen"));
		Assert.Equal(1234160, PlayerPrefs.GetInt("currentCash"));
	}

	[Fact]
	public void RankStarsFollowTheTimeAndYardsBands()
	{
		Session.Start("wait 2");
		Host.LoadScene("1_0");
		Session.Do("wait 0.1");
		ScoreOverlord score = GameObject.Find("Overseer").GetComponent<ScoreOverlord>();
		// calculateRank is private, so it is invoked by reflection after time and yards are set
		// directly on the scene's ScoreOverlord.
		MethodInfo rank = typeof(ScoreOverlord).GetMethod("calculateRank", BindingFlags.NonPublic | BindingFlags.Instance);
		// time, yards (negative: tackled behind the line), stars
		float[,] bands = { { 5.9f, -1, 4 }, { 6, -3, 3 }, { 7.9f, -1, 3 }, { 8, -1, 2 }, { 5, 0, 2 }, { 6.1f, 0, 1 }, { 9, 0, 1 } };
		// Behind the line, under 6 s gives 4 stars, 6 to 7.9 s gives 3 and 8 s gives 2; at the
		// line, 5 s gives 2 while 6.1 s and 9 s give 1.
		for(int i = 0; i < bands.GetLength(0); i++) {
			score.time = bands[i, 0];
			score.yards = bands[i, 1];
			rank.Invoke(score, null);
			Assert.Equal((int)bands[i, 2], score.rankStars);
		}
	}
}
