using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example program as a user does: a fresh phone with its own prefs file, typed commands.
/// </summary>
static class Session
{
	/// <summary>A fresh phone, with the game's statics as a new process has them.</summary>
	public static string Start(string commands = "")
	{
		GameController.paused = false;
		CharacterStatus.specialTackled = false;
		CameraMover.shelfIndex = 6;
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
		Phone.Start(960, 640, prefs);
		return Do(commands);
	}

	/// <summary>Runs the action and returns what the scripts logged meanwhile.</summary>
	public static string Logged(System.Action run)
	{
		TextWriter err = System.Console.Error;
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		try {
			run();
		}
		finally {
			System.Console.SetError(err);
		}
		return log.ToString();
	}

	/// <summary>Runs the commands (one a line) and returns what they print.</summary>
	public static string Do(string commands)
	{
		StringWriter output = new StringWriter();
		foreach(string line in commands.Split('\n'))
			Phone.Run(line, output);
		return output.ToString();
	}
}
