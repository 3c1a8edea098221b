// The lobby scene "menu" (GUIHandler, PlaySelection, the gym and its packages) and the overlays it and the
// plays instantiate: GUI/Options, GUI/ToastNotification, GUI/TrophyPop.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterLobby()
	{
		Host.RegisterScene("menu", Menu);
		Host.RegisterPrefab("GUI/Options", Options);
		Host.RegisterPrefab("GUI/ToastNotification", Toast);
		Host.RegisterPrefab("GUI/TrophyPop", () => {
			GameObject pop = Build.Obj("TrophyPop");
			pop.AddComponent<TrophyPop>();
			return pop;
		});
	}

	/// <summary>
	/// Camera nodes one beside the other, all facing +z; the three packages stand 10 units in front of
	/// the gym node, so a tap at x 314, 480 or 646 (y 320) hits heavy, medium or light.
	/// </summary>
	static void Menu()
	{
		Camera cam = MainCamera(new Vector3(0, 2, 0));
		GameObject go = cam.gameObject;
		AudioSource button = go.AddComponent<AudioSource>();
		button.clip = new AudioClip { name = "button" };
		GameObject guitar = Build.Obj("PlayAwesomeGuitar");
		AudioSource music = guitar.AddComponent<AudioSource>();
		guitar.AddComponent<PlayAwesomeGuitar>().music = new AudioClip { name = "menuMusic" };

		MenuCameraControl control = go.AddComponent<MenuCameraControl>();
		control.cam = go.transform;
		control.nodeLobby = Build.Obj("nodeLobby", new Vector3(0, 2, 0)).transform;
		control.nodeGym = Build.Obj("nodeGym", new Vector3(-10, 2, 0)).transform;
		control.nodeEquip2 = Build.Obj("nodeEquip2", new Vector3(10, 2, 0)).transform;
		control.nodeHeavy = Build.Obj("nodeHeavy", new Vector3(-13, 2, 4)).transform;
		control.nodeMedium = Build.Obj("nodeMedium", new Vector3(-10, 2, 4)).transform;
		control.nodeLight = Build.Obj("nodeLight", new Vector3(-7, 2, 4)).transform;
		go.AddComponent<CharacterStats>();
		go.AddComponent<characterBuilder>();
		go.AddComponent<moneyData>();
		go.AddComponent<PlayHandler>();

		GUIHandler gui = go.AddComponent<GUIHandler>();
		gui.music = music;
		gui.button = button;
		gui.spawnSocket = Build.Obj("spawnSocket", new Vector3(-1.5f, -1, 6), go.transform).transform;
		gui.Heavy = Package("Heavy", "colliderHeavy", -13, 3);
		gui.Medium = Package("Medium", "colliderMedium", -10, 3);
		gui.Light = Package("Light", "colliderLight", -7, 4);
		gui.Lobby = Build.Obj("Lobby", new Vector3(0, 0, 15));
		Build.Render(gui.Lobby, 6);
		gui.Wall = Build.Obj("Wall", new Vector3(0, 0, 20));
		Build.Render(gui.Wall, 6);

		// lobby
		gui.banner = Build.Gui("banner", 280, 540, 400, 90, false);
		gui.btnPlay = Build.Gui("btnPlay", 380, 30, 200, 90, false);
		gui.btnSettings = Build.Gui("btnSettings", 20, 20, 90, 90, false);
		gui.carrotL = Build.Gui("carrotL", 20, 280, 70, 90, false);
		gui.carrotR = Build.Gui("carrotR", 870, 280, 70, 90, false);
		gui.DSPlayer = Build.Gui("DSPlayer", 620, 130, 200, 50, false);
		gui.DSHelmet = Build.Gui("DSHelmet", 140, 130, 140, 50, false);
		// money bar and cash hang from the right edge; GUIHandler slides the bar by the cash's length
		gui.moneyBar = Build.Gui("moneyBar", -106, 560, 151, 60, false);
		gui.moneyBar.transform.position = new Vector3(1, 0, 0);
		gui.cash = Build.Text("cash", -130, 605, "", false);
		gui.cash.transform.position = new Vector3(1, 0, 0);
		// gym
		gui.carrotLobby = Build.Gui("carrotLobby", 870, 420, 70, 90, false);
		// gym2: title, rank and trophies on the left; stats or colour swatches on the right
		gui.backDropStats = Build.Gui("backDropStats", 30, 120, 360, 420, false);
		gui.TitleCard = Build.Gui("TitleCard", 50, 460, 320, 60, false);
		gui.RankCard = Build.Gui("RankCard", 50, 380, 150, 60, false);
		gui.trophies = Build.Gui("trophies", 210, 380, 160, 60, false);
		gui.StatsColors = Build.Gui("StatsColors", 420, 170, 510, 290, false);
		gui.statStrength = Build.Gui("statStrength", 440, 380, 470, 40, false);
		gui.statAgility = Build.Gui("statAgility", 440, 300, 470, 40, false);
		gui.statSpeed = Build.Gui("statSpeed", 440, 220, 470, 40, false);
		gui.DropArrow = Build.Gui("DropArrow", 620, 480, 50, 50, false);
		gui.btnToggle = Build.Gui("btnToggle", 700, 480, 200, 70, false);
		gui.btnCancel = Build.Gui("btnCancel", 480, 40, 200, 80, false);
		gui.btnSelect = Build.Gui("btnSelect", 700, 40, 200, 80, false);
		gui.Stats = Build.Tex("Stats");
		gui.Colors = Build.Tex("Colors");
		gui.colorBtn = Build.Tex("colorBtn");
		gui.statsBtn = Build.Tex("statsBtn");

		// play selection: four quarter rows of five sockets, the games strip below (PlaySelection
		// places the games at y -288 from the screen's middle)
		PlaySelection select = go.AddComponent<PlaySelection>();
		select.bg = Build.Gui("bg", 0, 0, 960, 640, false);
		select.bgMask = Build.Gui("bgMask", 0, 0, 960, 160, false);
		select.back = Build.Gui("back", 20, 560, 90, 60, false);
		select.locked = Build.Tex("locked");
		GUITexture[] quarters = new GUITexture[4];
		for(int q = 0; q < 4; q++)
			quarters[q] = Build.Gui("qt" + (q + 1), 120, 470 - 90 * q, 100, 70, false);
		select.qt1 = quarters[0];
		select.qt2 = quarters[1];
		select.qt3 = quarters[2];
		select.qt4 = quarters[3];
		GUITexture[] sockets = new GUITexture[20];
		for(int i = 0; i < 20; i++)
			sockets[i] = Build.Gui("p" + i.ToString("00"), 240 + 130 * (i % 5), 470 - 90 * (i / 5), 110, 70, false);
		select.p00 = sockets[0]; select.p01 = sockets[1]; select.p02 = sockets[2]; select.p03 = sockets[3];
		select.p04 = sockets[4]; select.p05 = sockets[5]; select.p06 = sockets[6]; select.p07 = sockets[7];
		select.p08 = sockets[8]; select.p09 = sockets[9]; select.p10 = sockets[10]; select.p11 = sockets[11];
		select.p12 = sockets[12]; select.p13 = sockets[13]; select.p14 = sockets[14]; select.p15 = sockets[15];
		select.p16 = sockets[16]; select.p17 = sockets[17]; select.p18 = sockets[18]; select.p19 = sockets[19];
		GUITexture[] games = new GUITexture[5];
		for(int i = 0; i < 5; i++) {
			games[i] = Build.Gui("game" + i, 0, 0, 0, 0, false);
			games[i].transform.position = new Vector3(0, 0.5f, 0);
		}
		select.game0 = games[0];
		select.game1 = games[1];
		select.game2 = games[2];
		select.game3 = games[3];
		select.game4 = games[4];
	}

	/// <summary>A gym package: its model with the renderer slots GUIHandler tints, and the collider a tap hits.</summary>
	static GameObject Package(string name, string tag, float x, int materials)
	{
		GameObject package = Build.Tagged(name, tag, new Vector3(x, 2, 10));
		Build.Render(package, materials);
		Build.Box(package, new Vector3(2, 4, 1));
		return package;
	}

	/// <summary>The options overlay, laid out around the point it is instantiated at (the screen's middle).</summary>
	static GameObject Options()
	{
		GameObject root = Build.Obj("Options");
		OptionsMenu menu = root.AddComponent<OptionsMenu>();
		menu.backSettings = Build.Gui("backSettings", -250, -200, 500, 400, false, root.transform);
		menu.BtnMusic = Build.Gui("BtnMusic", -200, 40, 180, 90, false, root.transform);
		menu.BtnSFX = Build.Gui("BtnSFX", 20, 40, 180, 90, false, root.transform);
		menu.BtnMenu = Build.Gui("BtnMenu", -200, -160, 180, 80, false, root.transform);
		menu.BtnSelect = Build.Gui("BtnSelect", 20, -160, 180, 80, false, root.transform);
		menu.gameText = Build.Text("gameText", -200, 170, "", false, root.transform);
		menu.on = Build.Tex("on");
		menu.off = Build.Tex("off");
		return root;
	}

	/// <summary>The toast: a banner with header and body text, around the screen's middle.</summary>
	static GameObject Toast()
	{
		GameObject root = Build.Obj("ToastNotification", new Vector3(0.5f, 0.5f, 0));
		ToastNotification toast = root.AddComponent<ToastNotification>();
		toast.Banner = Build.Gui("Banner", -300, -100, 600, 200, true, root.transform);
		toast.Header = Build.Text("Header", -280, 80, "", true, root.transform);
		toast.Content = Build.Text("Content", -280, 40, "", true, root.transform);
		return root;
	}
}
