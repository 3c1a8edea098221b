/*
 * Drives the store as a user would, through typed taps, swipes and waits. Open starts a fresh
 * phone, waits out the intro, swipes from the lobby to the store, runs extra commands and prints
 * the screen and the prefs. Later steps continue that same session through Session.Do or Prefs.
 * Assertions read the printed screen labels and prefs lines, plus a few live objects such as
 * StoreGUI.currentProduct and the previewed character. Each test depends on Session.Start
 * resetting the statics and using a new prefs file.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	// Store taps: Buy/Equip/Unequip 850 50, Preview 650 50, Cancel 70 605, carrots up 480 530 / down 480 140,
	// shelf icons at x 50 from money (y 40) up to helmets in 85 px steps. A left swipe brings the next item,
	// an upward swipe the shelf below.
	const string Buy = "tap 850 50\nwait 0.2\n", Preview = "tap 650 50\nwait 0.2\n", Cancel = "tap 70 605\nwait 0.5\n";
	/// <summary>
	/// Each gesture ends with a wait so the next command sees the finished move.
	/// </summary>
	const string Next = "swipe 600 300 400 300\nwait 1\n", Down = "swipe 600 250 600 450\nwait 1\n";

	// From the start through the lobby: a left swipe there goes to the equipment side, which opens the store.
	static string Open(string commands = "")
	{
		return Session.Start("wait 2\nswipe 700 300 200 300\nwait 1.5\n" + commands + "screen\nprefs");
	}

	/// <summary>
	/// Runs commands in the current session and appends a prefs dump, so the result shows only what
	/// those commands printed.
	/// </summary>
	static string Prefs(string commands)
	{
		return Session.Do(commands + "prefs");
	}

	[Fact]
	public void BrowsingShowsItemsShelvesAndIcons()
	{
		string s = Open();
		Assert.Contains("\"CLASSIC\"", s);
		Assert.Contains("\"EQUIPPED\"", s);
		Assert.Contains("\"$ 300\"", s);
		Assert.Contains("iconHelmet                 15    439     85     77", s);
		Assert.Contains("helmet_0=1", s);
		Assert.Contains("helmet_1=0", s);
		Assert.Contains("accessories_0=0", s);
		Assert.Contains("H_equipmentBonus_str=0", s);
		// The rotation read before and after half a second of waiting must differ, so the shown
		// product keeps turning while time passes.
		float turned = StoreGUI.currentProduct.transform.rotation.y;
		Session.Do("wait 0.5");
		Assert.NotEqual(turned, StoreGUI.currentProduct.transform.rotation.y);
		s = Session.Do(Next + "screen");
		Assert.Contains("\"ROOKIE\"", s);
		Assert.Contains("\"$ 200\"", s);
		Assert.Contains("\"STRENGTH +1\"", s);
		s = Session.Do(Down + "screen");
		Assert.Contains("\"HOME\"", s);
		Assert.Contains("iconJersey                 15    354     85     77", s);
		// After moving down a shelf, the jersey icon is drawn at full size and the helmet icon at
		// the smaller size.
		Assert.Contains("iconHelmet                 25    445     60     54", s);
		s = Session.Do("tap 480 140\nwait 1\nscreen");
		Assert.Contains("\"PRACTICE\"", s);
		s = Session.Do("tap 480 530\nwait 1\nscreen");
		Assert.Contains("\"HOME\"", s);
		// tap 50 125 hits the icon one 85 px step above the cash shelf at y 40; the collar and
		// wrist items that follow show that it is the accessories shelf.
		s = Session.Do("tap 50 125\nwait 4\n" + Next + Next + Next + "screen");
		Assert.Contains("\"COWBOY COLLAR\"", s);
		Assert.Contains("\"AGILITY +2\"", s);
		Assert.Contains("\"STRENGTH +1\"", s);
	}

	[Fact]
	public void BuyingTakesCashEquipsAndRaisesTheStats()
	{
		Open(Next);
		// The first Buy on ROOKIE charges $200 of the $300. A second press unequips the item and
		// zeroes its stats, and a third press equips it again.
		string s = Session.Do(Buy + "screen\nprefs");
		Assert.Contains("\"$ 100\"", s);
		Assert.Contains("\"EQUIPPED\"", s);
		Assert.Contains("unEquip", s);
		Assert.Contains("helmet_1=1", s);
		Assert.Contains("H_helmet=1", s);
		Assert.Contains("HelmetStatsH=1 0 0", s);
		Assert.Contains("HCombinedBonusStats=1 0 0", s);
		s = Session.Do(Buy + "screen\nprefs");
		Assert.Contains("\"PURCHASED\"", s);
		Assert.Contains("H_helmet=0", s);
		Assert.Contains("HelmetStatsH=0 0 0", s);
		Assert.Contains("HCombinedBonusStats=0 0 0", s);
		s = Session.Do(Buy + "screen\nprefs");
		Assert.Contains("\"EQUIPPED\"", s);
		Assert.Contains("H_helmet=1", s);
		Assert.Contains("statStrength              440    380    470     40  stat13", Session.Do(Cancel + "tap 55 325\nwait 1.5\ntap 314 320\nwait 1\nscreen"));
	}

	[Fact]
	public void NotEnoughCashShowsThePopUpUntilATap()
	{
		// After three Next swipes the item costs more than $300, so Buy shows the pop-up and
		// leaves cash and ownership as they were.
		string s = Open(Next + Next + Next + Buy);
		Assert.Contains("\"YOU DON'T HAVE ENOUGH CASH \\n GO TO THE CASH SHELF TO BUY MORE\"", s);
		Assert.Contains("currentCash=300", s);
		Assert.Contains("helmet_3=0", s);
		s = Session.Do("tap 400 300\nwait 0.2\nscreen");
		Assert.DoesNotContain("popUp", s);
		Assert.Contains("\"$ 400\"", s);
	}

	[Fact]
	public void PreviewDressesTheCharacterAndStoppingRestores()
	{
		// Preview on the accessories shelf builds the character with items in both wrist sockets
		// and hides the turning product.
		Open("tap 50 125\nwait 4\n" + Preview);
		Transform character = GameObject.Find("H(Clone)").transform;
		Assert.NotNull(character.Find("lWristSocket/accessories"));
		Assert.NotNull(character.Find("rWristSocket/accessories"));
		Assert.False(StoreGUI.currentProduct.gameObject.active);
		// The second Preview press undoes the preview: the character is gone, the product is shown
		// again and no right-wrist item is saved.
		string s = Session.Do("screen\n" + Preview + "screen\nprefs");
		Assert.Contains("stopPreview", s);
		Assert.Null(GameObject.Find("H(Clone)"));
		Assert.True(StoreGUI.currentProduct.gameObject.active);
		Assert.Contains("H_wristR=-1", s);
		// Swiping to another item during a preview also removes the character.
		Session.Do(Preview + Next);
		Assert.Null(GameObject.Find("H(Clone)"));
		Assert.Contains("H_wristL=-1", Prefs(""));
	}

	[Fact]
	public void CancelReturnsToTheLobbyKeepingTheGear()
	{
		Open(Next + Buy + Down);
		string s = Session.Do(Cancel + "screen\nprefs");
		Assert.Contains("H_helmet=1", s);
		Assert.Contains("scene: menu", s);
		// Cancel sets the camera back to shelf 6, the value Session.Start gives it.
		Assert.Equal(6, CameraMover.shelfIndex);
	}

	[Fact]
	public void CashPurchaseIsAnsweredUnpaid()
	{
		// tap 50 40 opens the cash shelf. Without answerPaidForTest, the billing answer leaves
		// both cash and purchasedCash unchanged.
		string s = Open("tap 50 40\nwait 5\n" + Buy);
		Assert.Contains("\"CONNECTING TO ANDROID MARKET\"", s);
		s = Session.Do("wait 1.5\nscreen\nprefs");
		Assert.DoesNotContain("popUp", s);
		Assert.Contains("\"$ 300\"", s);
		Assert.Contains("purchasedCash=0", s);
	}

	[Fact]
	public void APaidCashPurchaseAddsItsCash()
	{
		Open("tap 50 40\nwait 5\n");
		// Once the answer is set to paid, the first cash item adds 1000, taking $300 to $1300.
		IABAndroid.answerPaidForTest(true);
		string s = Session.Do(Buy + "wait 1.5\nscreen\nprefs");
		Assert.Contains("\"$ 1300\"", s);
		Assert.Contains("purchasedCash=1000", s);
		Assert.Contains("money_0=0", s);
	}

	[Fact]
	public void AccessoriesGoToTheirSlotsAndAllStatsAddUp()
	{
		Open("tap 50 40\nwait 5\n");
		IABAndroid.answerPaidForTest(true);
		string s = Prefs(Next + Next + Buy + "wait 1.5\ntap 50 125\nwait 2\n" + Buy + Next + Next + Next + Next + Buy + Next + Buy
			+ "tap 480 530\nwait 1\n" + Next + Next + Next + Buy);
		Assert.Contains("H_wristL=0", s);
		Assert.Contains("H_wristR=0", s);
		Assert.Contains("H_neck=4", s);
		Assert.Contains("H_shoulder=5", s);
		Assert.Contains("AccessoriesNeckStatsH=1 2 0", s);
		Assert.Contains("AccessoriesShoulderStatsH=1 3 0", s);
		Assert.Contains("H_shoes=3", s);
		Assert.Contains("ShoesStatsH=0 1 2", s);
		// The combined stats are the sum of the slots: neck 1 2 0 + shoulder 1 3 0 + shoes 0 1 2
		// gives 2 6 2.
		Assert.Contains("HCombinedBonusStats=2 6 2", s);
		// Pressing Buy again on the equipped shoulder item clears its slot, so its 1 3 0 drops out
		// and 2 6 2 becomes 1 3 2.
		s = Prefs("tap 50 125\nwait 1\n" + Buy);
		Assert.Contains("H_shoulder=-1", s);
		Assert.Contains("HCombinedBonusStats=1 3 2", s);
	}

	[Fact]
	public void SpendingCountsPurchasedCashAsSpentOnlyUpToWhatWasBought()
	{
		// spentPurchasedCash stays 0 while no cash has been bought. It then goes to 400 and stops
		// at 1000, not 1200, the amount bought.
		Session.Start();
		moneyData money = new GameObject("money").AddComponent<moneyData>();
		Assert.True(money.spendCash(100));
		Assert.Equal(0, PlayerPrefs.GetInt("spentPurchasedCash"));
		money.addCash(50);
		money.addPurchasedCash(1000);
		Assert.True(money.spendCash(400));
		Assert.Equal(400, PlayerPrefs.GetInt("spentPurchasedCash"));
		Assert.True(money.spendCash(800));
		Assert.Equal(1000, PlayerPrefs.GetInt("spentPurchasedCash"));
	}
}
