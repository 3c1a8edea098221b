// The store: "Store" (OverSeer with StoreGUI, StoreInputHandler and the stats/builder/money scripts, the
// billing listener, the camera that ShelfManager turns into the shelf camera) and the prefabs it loads:
// the shelf and the products of the six shelves, as many as ProductManager.productCount gives.
using UnityEngine;

public static partial class Scenes
{
	// Per shelf: folder, type, the stat its items raise (0 speed, 1 agility, 2 strength) and the item names.
	static readonly string[][] Shelves = {
		new[] { "Helmets", "helmet", "2", "CLASSIC", "ROOKIE", "BRUISER", "STRIPE", "BLITZ", "TITAN", "IRON", "GLADIATOR", "CHROME", "LEGEND" },
		new[] { "Jersey", "jersey", "1", "HOME", "AWAY", "RETRO", "MESH", "FLAME", "STAR", "CAMO", "ALL-PRO" },
		new[] { "Pants", "pants", "0", "PRACTICE", "GAME DAY", "STRIPED", "PADDED", "LIGHTNING", "SLICK", "TIGER", "ALL-PRO" },
		new[] { "Shoes", "shoes", "0", "CLEATS", "RUNNERS", "SPIKES", "HIGH TOPS", "BLAZERS", "ROCKETS" },
		new[] { "Accessories", "accessories", "1", "WRISTBANDS", "SHACKLES", "CUFFS", "COWBOY COLLAR", "NECK ROLL", "SHOULDER PADS", "VISOR", "VISOR", "VISOR" },
	};

	static partial void RegisterStore()
	{
		Host.RegisterScene("Store", Store);
		Host.RegisterPrefab("store/shelf", () => Build.Model("shelf"));
		foreach(string[] shelf in Shelves)
			for(int i = 3; i < shelf.Length; i++) {
				string[] s = shelf;
				string name = shelf[i];
				int id = i - 3;
				Host.RegisterPrefab("Store/Products/" + s[0] + "/" + id, () => {
					ProductInfo p = Product(id, s[1], name, 100 * (id + 1));
					// One point a step in the shelf's stat, and every third item a point in the next one too.
					float[] stats = new float[3];
					stats[int.Parse(s[2])] = (id + 1) / 2;
					stats[(int.Parse(s[2]) + 1) % 3] = id / 3;
					p.spd = stats[0];
					p.agi = stats[1];
					p.str = stats[2];
					return p.gameObject;
				});
			}
		string[] cash = { "STACK OF CASH", "BAG OF CASH", "VAULT OF CASH" };
		int[] amount = { 1000, 2500, 12000 };
		float[] appStorePrice = { 0.99f, 1.99f, 7.99f };
		for(int i = 0; i < 3; i++) {
			int id = i;
			Host.RegisterPrefab("Store/Products/Money/" + id, () => {
				ProductInfo p = Product(id, "money", cash[id], amount[id]);
				p.appStorePrice = appStorePrice[id];
				return p.gameObject;
			});
		}
	}

	static ProductInfo Product(int id, string type, string name, int price)
	{
		ProductInfo p = Build.Model(id.ToString()).AddComponent<ProductInfo>();
		p.id = id;
		p.type = type;
		p.name = name;
		p.price = price;
		return p;
	}

	static void Store()
	{
		MainCamera(new Vector3(0, 0, 0));
		GameObject overSeer = Build.Obj("OverSeer");
		StoreGUI gui = overSeer.AddComponent<StoreGUI>();
		overSeer.AddComponent<StoreInputHandler>();
		overSeer.AddComponent<CharacterStats>();
		overSeer.AddComponent<characterBuilder>();
		overSeer.AddComponent<moneyData>();
		gui.ping = overSeer.AddComponent<AudioSource>();
		gui.ping.clip = new AudioClip { name = "ping" };
		Build.Obj("IABAndroidEventListener").AddComponent<IABAndroidEventListener>();

		gui.topBar = Build.Gui("topBar", 0, 570, 960, 70);
		gui.moneyBar = Build.Gui("moneyBar", -106, 575, 150, 60);
		gui.moneyBar.transform.position = new Vector3(1, 0, 0);
		gui.btnCancel = Build.Gui("btnCancel", 10, 575, 120, 60);
		gui.btnPreview = Build.Gui("btnPreview", 560, 15, 180, 70);
		gui.btnActive = Build.Gui("btnActive", 760, 15, 180, 70);
		gui.carrotUp = Build.Gui("carrotUp", 440, 500, 80, 60);
		gui.carrotDown = Build.Gui("carrotDown", 440, 110, 80, 60);
		// iconScale lays the shelf icons out from the bottom: money, accessories, shoes, pants, jersey, helmet.
		gui.iconMoney = Build.Gui("iconMoney", 25, 20, 60, 54);
		gui.iconAccess = Build.Gui("iconAccess", 25, 105, 60, 54);
		gui.iconShoes = Build.Gui("iconShoes", 25, 190, 60, 54);
		gui.iconPants = Build.Gui("iconPants", 25, 275, 60, 54);
		gui.iconJersey = Build.Gui("iconJersey", 25, 360, 60, 54);
		gui.iconHelmet = Build.Gui("iconHelmet", 15, 439, 85, 77);
		gui.popUp = Build.Gui("popUp", 180, 170, 600, 300);

		gui.itemName = Build.Text("itemName", 380, 625);
		gui.playerMoney = Build.Text("playerMoney", 840, 620);
		gui.stat0 = Build.Text("stat0", 700, 400);
		gui.stat1 = Build.Text("stat1", 700, 370);
		gui.priceText = Build.Text("priceText", 400, 90);
		gui.popUpText = Build.Text("popUpText", 220, 360);

		gui.buy = Build.Tex("buy");
		gui.equip = Build.Tex("equip");
		gui.unEquip = Build.Tex("unEquip");
		gui.preview = Build.Tex("preview");
		gui.stopPreview = Build.Tex("stopPreview");
		gui.btnPreview.texture = gui.preview;
	}
}
