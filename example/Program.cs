// The host program: does the engine's part on the phone. It registers the scenes and prefabs it
// builds (Scenes), opens the first scene "intro", and turns typed commands into touches and frames.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads "--screen WxH" and "--prefs file" from the arguments. A flag that is the last argument
	/// is ignored, because the loop needs a following value. For example, "--screen 1136x640" sets
	/// width 1136 and height 640; otherwise the screen is 960x640 and prefs go to playerprefs.txt.
	/// </summary>
	public static int Main(string[] args)
	{
		int width = 960, height = 640;
		string prefs = "playerprefs.txt";
		for(int i = 0; i + 1 < args.Length; i++) {
			if(args[i] == "--screen") {
				string[] wh = args[++i].Split('x');
				width = int.Parse(wh[0]);
				height = int.Parse(wh[1]);
			}
			else if(args[i] == "--prefs")
				prefs = args[++i];
		}
		Phone.Start(width, height, prefs);
		string line;
		// Runs one command per input line until input ends or Run returns false. PlayerPrefs are
		// then saved either way.
		while((line = Console.ReadLine()) != null && Phone.Run(line, Console.Out)) {
		}
		PlayerPrefs.Save();
		return 0;
	}
}

/// <summary>
/// The phone the game runs on: screen, touches and frames, driven by typed commands.
/// </summary>
public static class Phone
{
	public const int SwipeFrames = 4;

	/// <summary>
	/// The host is reset before the screen and prefs file are set. Scenes must be registered before
	/// "intro" can be loaded by name.
	/// </summary>
	public static void Start(int width, int height, string prefsFile)
	{
		Host.Reset();
		Host.SetScreen(width, height);
		Host.PrefsFile = prefsFile;
		Scenes.Register();
		Host.LoadScene("intro");
	}

	/// <summary>Runs one command; false when the program should end.</summary>
	public static bool Run(string line, TextWriter output)
	{
		// Words are split on spaces and tabs with empties dropped, so a blank line does nothing
		// and keeps the program running.
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0)
			return true;
		switch(w[0]) {
		case "tap":
			Tap(F(w[1]), F(w[2]));
			break;
		case "swipe":
			Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
			break;
		case "wait":
			Wait(F(w[1]));
			break;
		case "screen":
			ShowScreen(output);
			break;
		case "prefs":
			foreach(string p in Host.AllPrefs())
				output.WriteLine(p);
			break;
		case "quit":
			return false;
		default:
			output.WriteLine("unknown command: " + w[0]);
			break;
		}
		// Any command, even an unknown one, ends the program if the game asked to quit during its
		// frames.
		return !Host.QuitRequested;
	}

	static float F(string s)
	{
		// Invariant culture makes "1.5" parse the same on every locale.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A tap takes two frames: touch down, then lift at the same point.
	/// </summary>
	public static void Tap(float x, float y)
	{
		Host.Touch(TouchPhase.Began, new Vector2(x, y));
		Host.Step();
		Host.Touch(TouchPhase.Ended, new Vector2(x, y));
		Host.Step();
	}

	/// <summary>
	/// A swipe takes SwipeFrames + 2 frames. With 4, t runs 0.2, 0.4, 0.6, 0.8, so a swipe from 0,0
	/// to 100,0 moves through x 20, 40, 60, 80 and ends at 100.
	/// </summary>
	public static void Swipe(float x1, float y1, float x2, float y2)
	{
		Host.Touch(TouchPhase.Began, new Vector2(x1, y1));
		Host.Step();
		for(int i = 1; i <= SwipeFrames; i++) {
			float t = i / (float)(SwipeFrames + 1);
			Host.Touch(TouchPhase.Moved, new Vector2(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t));
			Host.Step();
		}
		Host.Touch(TouchPhase.Ended, new Vector2(x2, y2));
		Host.Step();
	}

	/// <summary>
	/// Steps one frame per FrameTime until the time is reached. Zero or negative seconds run no
	/// frame.
	/// </summary>
	public static void Wait(float seconds)
	{
		for(float t = 0; t < seconds; t += Host.FrameTime)
			Host.Step();
	}

	/// <summary>
	/// Lists only enabled GUI elements with their screen rects rounded to whole pixels. Text is
	/// quoted with newlines written as \n so each element stays on one line.
	/// </summary>
	public static void ShowScreen(TextWriter output)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		foreach(GUIElement e in UnityEngine.Object.FindObjectsOfType(typeof(GUIElement)) as GUIElement[]) {
			if(!e.enabled)
				continue;
			Rect r = e.GetScreenRect();
			GUITexture t = e as GUITexture;
			GUIText s = e as GUIText;
			output.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture,
				"{0,-22} {1,6:0} {2,6:0} {3,6:0} {4,6:0}  {5}{6}", e.name, r.x, r.y, r.width, r.height,
				t != null && t.texture != null ? t.texture.name : "",
				s != null ? "\"" + (s.text ?? "").Replace("\n", "\\n") + "\"" : ""));
		}
	}
}
