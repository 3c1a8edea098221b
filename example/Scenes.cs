// The scenes and prefabs that the engine would load from the game's assets, built here in code with
// only the objects, components and inspector values that the scripts use. Each part registers its
// own in its file: Scenes.Start.cs, Scenes.Lobby.cs, Scenes.Play.cs, Scenes.Announcer.cs, Scenes.Store.cs.
public static partial class Scenes
{
	public static void Register()
	{
		RegisterStart();
		RegisterLobby();
		RegisterPlay();
		RegisterAnnouncer();
		RegisterStore();
	}

	static partial void RegisterStart();
	static partial void RegisterLobby();
	static partial void RegisterPlay();
	static partial void RegisterAnnouncer();
	static partial void RegisterStore();

	/// <summary>Adds a practice play's tutorial and result objects (PracticeText, GUI_Practice) to scene 0_play.</summary>
	static partial void AddPractice(int play);
}
