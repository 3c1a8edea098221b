/*
 * Drives the lobby with taps and swipes and checks the camera position, the saved choices and
 * settings, and the play selection that the screen command lists. LobbyTests walks the main flows:
 * moving between lobby, gym and store, editing and selecting a player package, the options
 * overlay, paging the games, and the toasts shown after a game. LobbyRuleTests pins down their
 * edges: where swatches are hit, the star thresholds for rank and trophies, when a toast appears
 * and which plays can start. Each test seeds PlayerPrefs right after Session.Start.
 */
using UnityEngine;
using Xunit;

// The lobby jobs through the example's scenes. Taps at the rects that `screen` prints:
// lobby Play 480 75, Settings 65 65, carrots 55 325 / 905 325; gym carrot 905 465, packages H/M/L at
// 314/480/646 320; gym2 toggle 800 515, Cancel 580 80, Select 800 80, swatch rows y 420/310/200 from x 430
// in 54 px steps; options music 370 405, sound 590 405, Select 590 200; play selection back 65 590.
public class LobbyTests
{
	/// <summary>
	/// The left carrot swings the camera to the gym, and 1.5 s covers the move.
	/// </summary>
	const string ToGym = "wait 2\ntap 55 325\nwait 1.5\n";

	static string Socket(int i)
	{
		// Sockets sit five to a row, 130 px apart starting at x 295, with each row 90 px above the
		// last starting at y 505; socket 6 is at 295 + 130 = 425 and 505 − 90 = 415.
		return "tap " + (295 + 130 * (i % 5)) + " " + (505 - 90 * (i / 5)) + "\n";
	}

	/// <summary>Runs the commands and reports whether the scene was asked to load (it loads, or is logged unregistered).</summary>
	static bool Asked(string level, string commands)
	{
		string screen = null;
		// A level missing from the build cannot load, so its request shows only as a log line
		// naming it; either that line or the scene in the dump counts.
		string log = Session.Logged(() => screen = Session.Do(commands + "\nscreen"));
		return screen.Contains("scene: " + level + "\n") || log.Contains("Level '" + level + "'");
	}

	[Fact]
	public void NavigationMovesTheCameraBetweenLobbyGymAndEquipment()
	{
		string gym = Session.Start(ToGym + "screen");
		Assert.Contains("carrotLobby", gym);
		Assert.DoesNotContain("btnPlay", gym);
		Assert.True(Camera.main.transform.position == GameObject.Find("nodeGym").transform.position);
		string lobby = Session.Do("tap 905 465\nwait 1.5\nscreen");
		Assert.Contains("btnPlay", lobby);
		Assert.True(Camera.main.transform.position == GameObject.Find("nodeLobby").transform.position);
		Assert.Contains("carrotLobby", Session.Do("swipe 200 300 700 300\nwait 1.5\nscreen"));
		// The first left swipe goes from the gym to the lobby, and the second from the lobby to
		// Store.
		Assert.True(Asked("Store", "swipe 700 300 200 300\nwait 1.5\nswipe 700 300 200 300\nwait 2"));
	}

	[Fact]
	public void GymShowsAPackageChangesColoursCancelsAndSelects()
	{
		Session.Start();
		PlayerPrefs.SetInt("Star_Count", 100);
		PlayerPrefs.SetInt("M_equipmentBonus_str", 2);
		PlayerPrefs.SetString("HCombinedBonusStats", "1 2 5");
		PlayerPrefs.SetString("MCombinedBonusStats", "2 0 1");
		string gym2 = Session.Do(ToGym + "tap 480 320\nwait 1\nscreen");
		foreach(string shown in new[] { "  M\n", "Rank_1", "Trophies1", "  Stats\n" })
			Assert.Contains(shown, gym2);
		Assert.Matches("statStrength .* stat12\nstatAgility .* stat8\nstatSpeed .* stat9\n", gym2);
		string colours = Session.Do("tap 800 515\nwait 0.2\nscreen");
		Assert.Contains("  Colors\n", colours);
		Assert.DoesNotContain("statStrength", colours);
		// The hits fit column = (x − 430) / 54 rounded down: 600 gives primary 3, 710 gives
		// secondary 5, and 800 gives column 6, which the skin row saves as 15 (column + 9).
		Session.Do("tap 600 420\nwait 0.2\ntap 710 310\nwait 0.2\ntap 800 200\nwait 0.2");
		Assert.Equal(new[] { 3, 5, 15 }, new[] { PlayerPrefs.GetInt("Primary_Color"), PlayerPrefs.GetInt("Secondary_Color"), PlayerPrefs.GetInt("M_SkinColor") });
		Color jersey = GameObject.Find("M(Clone)").transform.Find("jersey").renderer.material.color;
		Assert.Equal(Camera.main.GetComponent<characterBuilder>().GetColorCode(3).ToString(), jersey.ToString());
		// Cancel returns to the gym and restores the M defaults of 7, 0 and 13.
		Assert.Contains("carrotLobby", Session.Do("tap 580 80\nwait 1\nscreen"));
		Assert.Equal(new[] { 7, 0, 13 }, new[] { PlayerPrefs.GetInt("Primary_Color"), PlayerPrefs.GetInt("Secondary_Color"), PlayerPrefs.GetInt("M_SkinColor") });
		// Selecting package L saves it as Current_Player, returns to the lobby and spawns its
		// model.
		Assert.Contains("btnPlay", Session.Do("tap 646 320\nwait 1\ntap 800 80\nwait 1.5\nscreen"));
		Assert.Equal("L", PlayerPrefs.GetString("Current_Player"));
		Assert.NotNull(GameObject.Find("L(Clone)"));
	}

	[Fact]
	public void OptionsOverlayTogglesAndSavesSoundThenCloses()
	{
		string options = Session.Start("wait 2\ntap 65 65\nwait 0.2\nscreen");
		Assert.Contains("BtnSelect", options);
		Assert.DoesNotContain("BtnMenu", options);
		Assert.DoesNotContain("btnPlay", options);
		// Each toggle saves on or off; with both off, both sources are muted, and turning music
		// back on unmutes the guitar.
		string off = Session.Do("tap 370 405\nwait 0.4\ntap 590 405\nwait 0.4\nscreen");
		Assert.Matches("BtnMusic .* off\n", off);
		Assert.Matches("BtnSFX .* off\n", off);
		Assert.Equal("off off", PlayerPrefs.GetString("musicOn") + " " + PlayerPrefs.GetString("sfxOn"));
		Assert.True(GameObject.Find("PlayAwesomeGuitar").GetComponent<AudioSource>().mute);
		Assert.True(Camera.main.GetComponent<AudioSource>().mute);
		Assert.Matches("BtnMusic .* on\n", Session.Do("tap 370 405\nwait 0.4\nscreen"));
		Assert.False(GameObject.Find("PlayAwesomeGuitar").GetComponent<AudioSource>().mute);
		string lobby = Session.Do("tap 590 200\nwait 0.2\nscreen");
		Assert.Contains("btnPlay", lobby);
		Assert.DoesNotContain("backSettings", lobby);
	}

	[Fact]
	public void PlaySelectionBrowsesGamesRemembersAndStartsAPlay()
	{
		Session.Start();
		// PlaceInMenu 1 opens on game 1. A best of 3 on play_1_1 shows as 2-3 (play number, then
		// stars).
		PlayerPrefs.SetInt("PlaceInMenu", 1);
		PlayerPrefs.SetInt("play_1_1", 3);
		string game1 = Session.Do("wait 2\ntap 480 75\nwait 1\nscreen");
		Assert.Matches("p00 .* 1-0\n", game1);
		Assert.Matches("p01 .* 2-3\n", game1);
		Assert.Matches("p19 .* locked\n", game1);
		Assert.Matches("game1 +39 +32 +114 +111", game1);
		Assert.Matches("game2 +39 +32 +114 +111", Session.Do("swipe 700 100 200 100\nwait 1\nscreen"));
		// Two right swipes from game 2 reach practice, which has only p00 to p06.
		string practice = Session.Do("swipe 200 100 700 100\nswipe 200 100 700 100\nwait 1\nscreen");
		Assert.Matches("p06 .* 0-6\n", practice);
		Assert.DoesNotContain("p07", practice);
		// Back resets PlaceInMenu, so the next Play opens on practice, where socket 6 asks for
		// 0_6.
		Assert.Contains("btnPlay", Session.Do("tap 65 590\nwait 0.2\nscreen"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlaceInMenu"));
		Assert.True(Asked("0_6", "tap 480 75\nwait 1\n" + Socket(6) + "wait 0.2"));
	}

	[Fact]
	public void ToastsPayTheCompletionBonusShowTheTrophyAndOpenPlaySelection()
	{
		Session.Start();
		PlayerPrefs.SetString("fromGame", "completed:2");
		PlayerPrefs.SetInt("HighestTrophy", -1);
		PlayerPrefs.SetInt("Star_Count", 85);
		string game = Session.Do("wait 0.2\nscreen");
		Assert.Contains("GAME 2 COMPLETE! \\n COMPLETION BONUS $270", game);
		Assert.DoesNotContain("btnPlay", game);
		// A tap given right away leaves the toast up; taps made after a 0.5 s wait move on.
		Assert.Contains("GAME 2 COMPLETE", Session.Do("tap 900 600\nscreen"));
		string trophy = Session.Do("wait 0.5\ntap 900 600\nwait 0.2\nscreen");
		Assert.Contains("YOU'VE EARNED A TROPHY", trophy);
		GameObject cup = GameObject.Find("0(Clone)");
		Assert.NotNull(cup.GetComponent<RotateScript>());
		Assert.Equal("Trophy_Bronze", cup.renderer.sharedMaterial.name);
		string select = Session.Do("wait 0.5\ntap 900 600\nwait 0.5\nscreen");
		Assert.Contains("back ", select);
		Assert.DoesNotContain("TROPHY", select);
		Assert.Null(GameObject.Find("0(Clone)"));
		// Cash is the starting 300, plus the 270 completion bonus, plus 150 more paid across the
		// toasts; the first trophy index saved is 0.
		Assert.Equal(300 + 270 + 150, PlayerPrefs.GetInt("currentCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("HighestTrophy"));
	}
}

public class LobbyRuleTests
{
	static int[] Colours()
	{
		// These are the colours of package H, which is the player used when none has been chosen.
		return new[] { PlayerPrefs.GetInt("Primary_Color"), PlayerPrefs.GetInt("Secondary_Color"), PlayerPrefs.GetInt("H_SkinColor") };
	}

	[Fact]
	public void SwatchesAreHitOnlyInColourModeInsideTheirRows()
	{
		// Before colour mode is on, a tap on a swatch changes nothing.
		Session.Start("wait 2\ntap 55 325\nwait 1.5\ntap 314 320\nwait 1\ntap 600 420\nwait 0.2");
		Assert.Equal(new[] { 7, 0, 10 }, Colours());
		// In colour mode, 600 370 falls between rows and 425 420 lies left of the first column, so
		// neither tap hits.
		Session.Do("tap 800 515\nwait 0.2\ntap 600 370\nwait 0.2\ntap 425 420\nwait 0.2");
		Assert.Equal(new[] { 7, 0, 10 }, Colours());
		// 430 450 still hits primary column 0, 900 310 hits secondary column 8, and 450 180 hits
		// skin column 0, which is saved as 9.
		Session.Do("tap 430 450\nwait 0.2\ntap 900 310\nwait 0.2\ntap 450 180\nwait 0.2");
		Assert.Equal(new[] { 0, 8, 9 }, Colours());
	}

	[Fact]
	public void RankAndTrophiesFollowTheStarThresholds()
	{
		Session.Start("wait 2\ntap 55 325\nwait 1.5");
		// Each case is stars, then rank, then trophies; at 480 stars a sixth trophy appears while
		// the rank stays at 5.
		foreach(int[] c in new[] { new[] { 79, 0, 0 }, new[] { 80, 1, 1 }, new[] { 399, 4, 4 }, new[] { 400, 5, 5 }, new[] { 480, 5, 6 } }) {
			PlayerPrefs.SetInt("Star_Count", c[0]);
			// Opens package M, dumps gym2, then cancels back to the gym for the next case.
			string gym2 = Session.Do("tap 480 320\nwait 1\nscreen\ntap 580 80\nwait 1");
			Assert.Contains("Rank_" + c[1] + "\n", gym2);
			Assert.Contains("Trophies" + c[2] + "\n", gym2);
		}
	}

	[Fact]
	public void ToastsShowOnlyForANewTrophyOrAnUnpaidGame()
	{
		Session.Start();
		// Stars alone, with no fromGame set, show no toast and leave HighestTrophy at -1.
		PlayerPrefs.SetInt("Star_Count", 85);
		Assert.Contains("btnPlay", Session.Do("wait 1\nscreen"));
		Assert.Equal(-1, PlayerPrefs.GetInt("HighestTrophy"));

		Session.Start();
		PlayerPrefs.SetString("fromGame", "completed:1");
		// A completed game already marked paidOut pays nothing and shows no toast.
		PlayerPrefs.SetString("game1", "paidOut");
		Assert.Contains("btnPlay", Session.Do("wait 1\nscreen"));
		Assert.Equal(300, PlayerPrefs.GetInt("currentCash"));

		Session.Start();
		// true:3 opens play selection on game 3 and then clears the key to a single space.
		PlayerPrefs.SetString("fromGame", "true:3");
		Assert.Matches("game3 +39 +32 +114 +111", Session.Do("wait 2\nscreen"));
		Assert.Equal(" ", PlayerPrefs.GetString("fromGame"));
	}

	[Fact]
	public void OnlyPlaysWithASavedStarCountStart()
	{
		Session.Start();
		PlayerPrefs.SetInt("PlaceInMenu", 2);
		PlayerPrefs.SetInt("play_2_4", 2);
		string game2 = Session.Do("wait 2\ntap 480 75\nwait 1\nscreen");
		// A saved best unlocks that play; p00 of game 2 was never saved, so it is locked.
		Assert.Matches("p04 .* 5-2\n", game2);
		Assert.Matches("p00 .* locked\n", game2);
		// A value of -1 means locked, and 0 means open with no stars.
		Assert.Equal(new[] { 0, 0, -1, -1 }, new[] { PlayerPrefs.GetInt("play_0_19"), PlayerPrefs.GetInt("play_1_0"), PlayerPrefs.GetInt("play_1_1"), PlayerPrefs.GetInt("play_3_0") });
		Assert.Contains("scene: menu", Session.Do("tap 295 505\nwait 0.2\nscreen"));
	}
}
