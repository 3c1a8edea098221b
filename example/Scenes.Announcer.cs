// After a play: "AnnouncerScene" (the results screen with the two announcers) and the practice
// objects that the play builder adds to each practice scene 0_<play> (the tutorial slides and the
// practice result screen).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterAnnouncer()
	{
		Host.RegisterScene("AnnouncerScene", Announcer);
	}

	/// <summary>
	/// The results screen puts moneyData and AnnouncerGUI on one object. Its three result lines sit
	/// 50 pixels apart (y 290, 240, 190), and the replay, menu and next buttons are 260 pixels
	/// apart along the bottom.
	/// </summary>
	static void Announcer()
	{
		MainCamera(new Vector3(0, 1, -10));
		GameObject gui = Build.Obj("AnnouncerGUI");
		gui.AddComponent<moneyData>();
		AnnouncerGUI a = gui.AddComponent<AnnouncerGUI>();
		a.behindGUI = Build.Gui("behindGUI", 0, 0, 960, 640, true, gui.transform);
		a.starsTexture = Build.Gui("starsTexture", 330, 330, 300, 60, true, gui.transform);
		a.gameText = Build.Text("gameText", 300, 560, "", true, gui.transform);
		a.timeText = Build.Text("timeText", 520, 290, "", true, gui.transform);
		a.yardsText = Build.Text("yardsText", 520, 240, "", true, gui.transform);
		a.moneyText = Build.Text("moneyText", 520, 190, "", true, gui.transform);
		a.btnReplay = Build.Gui("btnReplay", 120, 40, 200, 90, true, gui.transform);
		a.btnMenu = Build.Gui("btnMenu", 380, 40, 200, 90, true, gui.transform);
		a.btnNext = Build.Gui("btnNext", 640, 40, 200, 90, true, gui.transform);
		a.button = gui.AddComponent<AudioSource>();

		GameObject handler = Build.Obj("AnnouncerHandler");
		AnnouncerHandler h = handler.AddComponent<AnnouncerHandler>();
		// The two announcers stand either side of the centre at x -2 and 2, each with its own
		// Animation. The handler's own AudioSource serves as its current clip player.
		h.announcerS = Build.Obj("announcerS", new Vector3(-2, 0, 0), handler.transform);
		h.announcerS.AddComponent<Animation>();
		h.announcerF = Build.Obj("announcerF", new Vector3(2, 0, 0), handler.transform);
		h.announcerF.AddComponent<Animation>();
		h.currentClip = handler.AddComponent<AudioSource>();
	}

	/// <summary>The tutorial slides (PracticeText) and the practice result screen (GUI_Practice).</summary>
	static partial void AddPractice(int play)
	{
		// The tutorial slides are built enabled, so they are what shows first in a practice scene.
		// Its next and start textures are kept as textures rather than separate GUI objects.
		GameObject text = Build.Obj("PracticeText");
		PracticeGUI p = text.AddComponent<PracticeGUI>();
		p.back = Build.Gui("back", 0, 0, 960, 640, true, text.transform);
		p.tutorial = Build.Gui("tutorial", 130, 150, 700, 440, true, text.transform);
		p.btnStart = Build.Gui("btnStart", 760, 30, 180, 90, true, text.transform);
		p.next = Build.Tex("next");
		p.start = Build.Tex("start");

		// The practice result screen is built with every element disabled, so it draws nothing at
		// first. Its button row matches the announcer screen's x positions but sits at y 150.
		GameObject menu = Build.Obj("GUI_Practice");
		PracticeMenuGUI m = menu.AddComponent<PracticeMenuGUI>();
		m.behindGUI = Build.Gui("behindGUI", 0, 0, 960, 640, false, menu.transform);
		m.gameText = Build.Text("gameText", 380, 560, "", false, menu.transform);
		m.moneyText = Build.Text("moneyText", 380, 300, "", false, menu.transform);
		m.btnReplay = Build.Gui("btnReplay", 120, 150, 200, 90, false, menu.transform);
		m.btnMenu = Build.Gui("btnMenu", 380, 150, 200, 90, false, menu.transform);
		m.btnNext = Build.Gui("btnNext", 640, 150, 200, 90, false, menu.transform);
	}
}
