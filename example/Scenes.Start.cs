// The first scenes and the shared prefabs: "intro" (the movie), "Load" (the loading screen), the
// Loader that carries a scene change through it, the menu characters, their gear and the trophies.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers builders, not built objects. The scenes, the Loader, the three archetype
	/// characters, ten each of helmet, visor and accessories, the store helmet and six trophies are
	/// all built from code on demand.
	/// </summary>
	static partial void RegisterStart()
	{
		Host.RegisterScene("intro", Intro);
		Host.RegisterScene("Load", Load);
		Host.RegisterPrefab("Loader", () => {
			GameObject loader = Build.Obj("Loader");
			loader.AddComponent<LoadScene>();
			return loader;
		});
		foreach(string archetype in new[] { "H", "M", "L" }) {
			string a = archetype;
			Host.RegisterPrefab("Packages/Characters/" + a, () => Character(a));
		}
		for(int i = 0; i < 10; i++) {
			// Copying the loop counter gives each lambda its own value. Capturing i directly would
			// make every prefab see 10 after the loop.
			string n = i.ToString();
			Host.RegisterPrefab("Packages/helmet/" + n, () => Build.Model("helmet" + n));
			Host.RegisterPrefab("Packages/visor/" + n, () => Build.Model("visor" + n));
			Host.RegisterPrefab("Packages/accessories/" + n, () => Build.Model("accessories" + n));
		}
		Host.RegisterPrefab("Packages/helmet/StoreHelmet", () => Build.Model("StoreHelmet"));
		for(int i = 0; i < 6; i++) {
			string n = i.ToString();
			Host.RegisterPrefab("trophies/" + n, () => Build.Model(n));
		}
	}

	/// <summary>The main camera every scene has.</summary>
	public static Camera MainCamera(Vector3 position)
	{
		// The "MainCamera" tag is what Unity's Camera.main looks up.
		GameObject cam = Build.Tagged("Main Camera", "MainCamera", position);
		return cam.AddComponent<Camera>();
	}

	static void Intro()
	{
		MainCamera(new Vector3(0, 1, -10));
		Build.Obj("Movie").AddComponent<MovieScript>();
	}

	static void Load()
	{
		MainCamera(new Vector3(0, 1, -10));
		// The full-screen load_4 background carries LoadCycle itself. The splash starts shown,
		// while the stats panel, rank and star texts start hidden.
		GUITexture self = Build.Gui("load_4", 0, 0, 960, 640);
		LoadCycle cycle = self.gameObject.AddComponent<LoadCycle>();
		cycle.self = self;
		cycle.splash = Build.Gui("splash", 280, 120, 400, 400);
		cycle.loadStats = Build.Gui("loadStats", 180, 420, 600, 160, false);
		cycle.rankText = Build.Text("rankText", 420, 540, "", false);
		cycle.starText = Build.Text("starText", 240, 540, "", false);
		cycle.star = Build.Gui("star", -106, 500, 48, 48, false);
		// A GUITexture's position is in viewport units and pixelInset is added to it, so the
		// star's x is a quarter of the screen width minus 106. At 960 wide that is 134.
		cycle.star.transform.position = new Vector3(0.25f, 0, 0);
		// Six trophy sockets sit 2 units apart, at x -5, -3, -1, 1, 3 and 5.
		for(int i = 0; i < 6; i++)
			Build.Obj("TrophySocket" + i, new Vector3(-5 + 2 * i, 0, 0));
	}

	/// <summary>A menu character: the body slots that characterBuilder dresses and the gear sockets.</summary>
	static GameObject Character(string archetype)
	{
		// The root is named by the archetype letter. The wrist and shoulder sockets mirror each
		// other across x = 0, with the head socket above them at 1.8.
		GameObject root = Build.Obj(archetype);
		foreach(string slot in new[] { "jersey", "pants", "shoes", "skin" })
			Build.Slot(slot, root.transform);
		CharacterSocketHandler sockets = root.AddComponent<CharacterSocketHandler>();
		sockets.headSocket = Build.Obj("headSocket", new Vector3(0, 1.8f, 0), root.transform).transform;
		sockets.lShoulderSocket = Build.Obj("lShoulderSocket", new Vector3(-0.3f, 1.5f, 0), root.transform).transform;
		sockets.rShoulderSocket = Build.Obj("rShoulderSocket", new Vector3(0.3f, 1.5f, 0), root.transform).transform;
		sockets.lWristSocket = Build.Obj("lWristSocket", new Vector3(-0.4f, 0.9f, 0), root.transform).transform;
		sockets.rWristSocket = Build.Obj("rWristSocket", new Vector3(0.4f, 0.9f, 0), root.transform).transform;
		return root;
	}
}
