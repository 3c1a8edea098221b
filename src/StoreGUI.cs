/*
 * Runs the store screen. Awake rescales every GUITexture and GUIText for the device, then
 * initialize must run to fetch the sibling components, the CameraMover, the archetype and the
 * shelf icons before hitTest or UpdateGUI is used. Touches on buttons buy, equip, unequip or
 * preview the static currentProduct, and the arrows and icons change the shelf through
 * CameraMover. Items are paid for with in-game cash through moneyData, while cash packs go through
 * IABAndroid and are credited when addMoney is called. Every equip change writes a per-slot stat
 * string to PlayerPrefs and recomputes the archetype's combined bonus.
 */
using UnityEngine;

public class StoreGUI : MonoBehaviour
{

	/// <summary>
	/// Static, so the product selected elsewhere is seen here, and almost every method reads it; if
	/// it is still null, UpdateGUI's catch absorbs the exception.
	/// </summary>
	public static ProductInfo currentProduct;
	
	
	//Various Scripts
	private characterBuilder builder;
	private CharacterStats CS;
	private moneyData money;
	
	
	public string _ = "GUITEXTURES";
	public string __ = "ICONS";
	public string ____ = "TEXT";
	public string ___ = "TEXTURES";
	
	//Interface Textures
	public GUITexture topBar;
	public GUITexture moneyBar;
	public GUITexture btnCancel;
	public GUITexture btnPreview;
	public GUITexture btnActive;
	public GUITexture popUp;

	public GUITexture carrotUp;
	public GUITexture carrotDown;

	public GUITexture iconHelmet;
	public GUITexture iconJersey;
	public GUITexture iconPants;
	public GUITexture iconShoes;
	public GUITexture iconAccess;
	public GUITexture iconMoney;
	
	//Interface Texts
	public GUIText playerMoney;
	public GUIText priceText;
	public GUIText stat0;
	public GUIText stat1;
	public GUIText popUpText;
	public GUIText itemName;
	
	
	//Button Display Textures
	public Texture buy;
	public Texture unEquip;
	public Texture equip;
	public Texture preview;
	public Texture stopPreview;

	
	
	//fonts and stuff
	private Font bigFont;
	private Material bigFontMat;
	private Font smallFont;
	private Material smallFontMat;
	

	/// <summary>
	/// Holds "buy", "own" or "unequip"; buttonStates sets it and PressedActive reads it to choose
	/// the action.
	/// </summary>
	private string activeState;
	/// <summary>
	/// Index into icon, from 0 (money) to 5 (helmet); up and down clamp it to that range.
	/// </summary>
	private int shelfIndex = 5;

	/// <summary>
	/// Indexed like shelfIndex, and iconScale places a higher index higher on screen.
	/// </summary>
	private GUITexture[] icon = new GUITexture[6];
	
	private bool previewOn;
	/// <summary>
	/// Preview character built by BuildClone; tempEquip keeps the slot's previous id so
	/// DestroyClone can put it back.
	/// </summary>
	private Transform clone;
	private string archetype;
	private int tempEquip;
	
	
	/// <summary>
	/// Base layout values in pixels; setDevice multiplies all of them except MoneyM by the device
	/// factor before first use.
	/// </summary>
	private float moneyX = -106f;
	private float IconX = 25f;
	private float IconY = 20f;
	private float IconSpacing = 85f;
	private float IconHeight = 77f;
	private float IconWidth = 85f;
	private float MoneyM = 22.5f;
	
	private bool popUpActive;
	public bool dismisable;

	public AudioSource ping;
	private string soundOn;
	
	
	// MONETIZATION STUFF
	private const string smallCash = "com.quaveria.linebacker.smallcash"; // Android...
	private const string mediumCash  = "com.quaveria.linebacker.mediumcash"; 
	private const string massiveCash = "com.quaveria.linebacker.massivecash";
	/// <summary>
	/// Set by PurchaseMoney and read later by addMoney, so the credit always matches the last pack
	/// requested.
	/// </summary>
	private string currentProductAppStoreID;

	private bool init = false;
	
	string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";	
	
	/// <summary>
	/// Key prefixes summed by UpdateCombinedStats; they must match the ids GetSaveIdFromType and
	/// AccessoriesID return, or that slot is left out of the total.
	/// </summary>
	string AllSaveIds = "Helmet FaceMask Jersey Pants Shoes AccessoriesWrist AccessoriesNeck AccessoriesVisor AccessoriesShoulder";
	
	void Awake(){
		setDevice();
	}
	
	public void initialize(){
	
		soundOn = PlayerPrefs.GetString("sfxOn");
	
		// MONTIZATION STUFF
		GameObject.Find("IABAndroidEventListener").GetComponent<IABAndroidEventListener>().setStoreGUI(this);
	
		CS = gameObject.GetComponent<CharacterStats>();
		builder = gameObject.GetComponent<characterBuilder>();
		money = gameObject.GetComponent<moneyData>();
		
		cameraM = (CameraMover)Camera.main.GetComponent(typeof(CameraMover));

		archetype = PlayerPrefs.GetString("Current_Player");		
		CS.loadEquipmentForArchetype(archetype);
		
		
		icon[5] = iconHelmet;
		icon[4] = iconJersey;
		icon[3] = iconPants;
		icon[2] = iconShoes;
		icon[1] = iconAccess;
		icon[0] = iconMoney;
		
		// This first UpdateGUI call also starts billing through the init flag.
		UpdateGUI();
		popUp.enabled = false;
		popUpText.enabled = false;
		popUpActive = false;
	}
	
	private CameraMover cameraM;
	/// <summary>
	/// Returns true only when a button handled the touch. Icon taps, popup taps and touches while
	/// the camera is moving all return false, so StoreInputHandler may still read the gesture as a
	/// swipe.
	/// </summary>
	public bool hitTest(Vector2 touch){
		if(!cameraM.GetMoving()){
			
			
			if(!popUpActive){
				if(btnActive.HitTest(touch)){	
					PressedActive();
					// Saved at once so a purchase or equip is written to disk straight after the
					// press.
					PlayerPrefs.Save();
					PlayPing();
					return true;					
				}else if(btnPreview.HitTest(touch)){
					PressedPreview();
					PlayPing();
					return true;
				}else if(btnCancel.HitTest(touch)){
					PressedCancel();
					PlayerPrefs.Save();
					PlayPing();
					return true;
				}else if(carrotUp.HitTest(touch) == true){
					cameraM.moveUp();
					up();
					DestroyClone();
					UpdateGUI();
					PlayPing();
					return true;
					
				}else if(carrotDown.HitTest(touch) == true){
					cameraM.moveDown();
					down();
					DestroyClone();
					UpdateGUI();
					PlayPing();
					return true;
				}else{ //HIT DETECTION FOR STORE SHELVES
					
					// The loop does not stop at a hit, so if icons overlapped the last one hit
					// would win.
					for(int i=0;i<6;i++){
						
						if(icon[i].HitTest(touch) == true){
							PlayPing();
							DestroyClone();
							shelfIndex = i;
							cameraM.setIndex(shelfIndex);
						}
					}
					return false;
				}
					}else{
						// ActivatePopUp leaves dismisable as it is, so the connecting popup closes
						// on a touch only if the flag is already true.
						if(dismisable){
							PlayPing();
							dismisable = false;
							DismissPopUp();
						}
						return false;
					}
		}
		return false;
	}
	
	public void UpdateGUI(){
		
		if(!init){
			IABAndroid.init(key);
			IABAndroid.startCheckBillingAvailableRequest();
			init = true;
		}
		
		try{	
			// Labels are checked in order: equipped, purchased, cash pack, then plain price. An
			// owned helmet that is not worn shows PURCHASED.
			if((currentProduct.wasPurchased() == true) && (isEquipped() == true)){
				priceText.text = "EQUIPPED";
			}else if((currentProduct.wasPurchased() == true) && (isEquipped() == false)){
				priceText.text = "PURCHASED";
			}else if(currentProduct.getType() == "money"){
				priceText.text = "$" + currentProduct.price + " CASH";
			}else{
				priceText.text = "$ " + currentProduct.price;
			}
			
			stat0.text = currentProduct.getStat0();
			stat1.text = currentProduct.getStat1();
			iconScale();
			buttonStates();
			playerMoney.text = money.getCashString();
			ScaleMoneyBar();
			updateName();
		}catch{
			print("Try Again");
		}
		
		
	}
	private void iconScale(){
		
		for(int i=0; i<6; i++){

			if(i != shelfIndex){
				// Unselected icons shrink to 70%, and the selected one keeps full size with its
				// offset pulled to 60% in x and 70% in y.
				icon[i].pixelInset = new Rect(IconX, IconY + (i * IconSpacing), IconWidth * 0.70f, IconHeight * 0.70f);
			}else{
				icon[i].pixelInset = new Rect(IconX * 0.6f, (IconY * 0.7f) + (i * IconSpacing), IconWidth, IconHeight);
			}
			
		}
	}
	private void updateName(){
		itemName.text = currentProduct.getName();
	}
	
	private void buttonStates(){
		
		
		
		if((currentProduct.wasPurchased()) == true && (isEquipped() == false)){
			btnActive.texture = equip;
			activeState = "own";
		}else if((currentProduct.wasPurchased()) == true && (isEquipped() == true)){
			btnActive.texture = unEquip;
			activeState = "unequip";
		}else{
			btnActive.texture = buy;
			activeState = "buy";
		}		
		
		if(currentProduct.getType() == "money"){
			btnPreview.enabled = false;
		}else{
			btnPreview.enabled = true;
		}
	}	
	
	public void up(){
		// Adds one and caps at 5: 4 becomes 5, and 5 goes to 6, then back to 5.
		if(shelfIndex < 6){
			shelfIndex += 1;
			if(shelfIndex >= 5){
				shelfIndex = 5;
			}
			iconScale();
		}
	}	
	public void down(){
		
		if(shelfIndex > 0){
			shelfIndex -= 1;
			if(shelfIndex <= 0){
				shelfIndex = 0;
			}
			iconScale();
		}	
	}
	
	private void ScaleMoneyBar(){
		// Shifts the bar left by MoneyM for each character past three. A 5-character string gives
		// tempX = 2 × 22.5 = 45 and x = moneyX − 45.
		float tempX = ((playerMoney.text.Length - 3) * MoneyM);
		moneyBar.pixelInset = new Rect(moneyX - tempX, moneyBar.pixelInset.y, moneyBar.pixelInset.width, moneyBar.pixelInset.height);
	}
	
	private void PressedActive(){
		
		// Each branch ends in UpdateGUI so the button texture and activeState follow the new
		// state.
		if(activeState == "buy"){
			if(currentProduct.getType() == "money"){
				PurchaseMoney();
			}else{
				PurchaseItem();
			}				
				
			UpdateGUI();
		}else if(activeState == "own"){
			
			EquipItem();
			UpdateGUI();
		}else{
			
			UnequipItem();
			UpdateGUI();
		}
	}
	
	private void PressedPreview(){
		if(currentProduct.getType() != "money"){
			if(previewOn == false){
				previewOn = true;
				btnPreview.texture = stopPreview;
				// Hides the shelf model while the preview character shows; DestroyClone makes it
				// active again.
				currentProduct.gameObject.active = false;
				BuildClone();

			}else if(previewOn == true){
				
				DestroyClone();
			}	
		}
	}
	
	private void PressedCancel(){
			DestroyClone();
			
			CameraMover.shelfIndex = 6;
			
			Transform loader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
			loader.GetComponent<LoadScene>().loadLobby();
	}
	
	private void PurchaseItem(){
		if(money.spendCash(currentProduct.getCost()) == true){
			print("has enough money");
			// The ownership key is "<type>_<id>", such as helmet_3 set to 1. EquipItem then equips
			// the item and updates the stats.
			PlayerPrefs.SetInt(currentProduct.getType() + "_" + currentProduct.getId(), 1);
			currentProduct.purchased = true;
			
			//Auto Equip
			EquipItem();
		
		}else{
			print("not enought money");
			string status = "YOU DON'T HAVE ENOUGH CASH \n GO TO THE CASH SHELF TO BUY MORE";
			dismisable = true;
			ActivatePopUp(status);
		}
	}
	
	private void PurchaseMoney(){
		
		// Picks the pack id from the price text; any other price leaves currentProductAppStoreID
		// at its earlier value.
		switch(currentProduct.appStorePrice.ToString()){
			case "0.99":
				currentProductAppStoreID = smallCash;
				break;
			case "1.99":
				currentProductAppStoreID = mediumCash;
				break;
			case "7.99":
				currentProductAppStoreID = massiveCash;
				break;
		}
		
		ActivatePopUp("CONNECTING TO ANDROID MARKET");
		IABAndroid.purchaseProduct(currentProductAppStoreID);
		
		
	}
	
	/// <summary>
	/// Credits 1000, 2500 or 12000 for the small, medium or massive pack; an unset or other id adds
	/// nothing.
	/// </summary>
	public void addMoney(){
		
		Debug.Log(currentProductAppStoreID + " Whut?!");
		
		switch(currentProductAppStoreID){
			case smallCash:
				money.addPurchasedCash(1000);
				break;
			case mediumCash:
				money.addPurchasedCash(2500);
				break;
			case massiveCash:
				money.addPurchasedCash(12000);
				break;
		}
		
	}
	

		
	private void EquipItem(){
		
		if(notAccessory()){
			CS.setEquipment(currentProduct.getType(), archetype, currentProduct.getId());
		}else{
			string slot = getAccessorySlot();
			// A wrist accessory fills both wrists, so wristR and wristL get the same id.
			if(slot == "wrists"){
				CS.setEquipment("wristR", archetype, currentProduct.getId());
			CS.setEquipment("wristL", archetype, currentProduct.getId());
			}else{
				CS.setEquipment(slot, archetype, currentProduct.getId());
			}
		}
		AdjustStats();
	}
	
	
	
	private void UnequipItem(){
		print("unequip " + currentProduct.getType());
		
		
		if(notAccessory()){
			// Non-accessory slots are cleared with 0, while accessory slots are cleared with -1.
			CS.setEquipment(currentProduct.getType(), archetype, 0);
		}else{
			string slot = getAccessorySlot();
			
			if(slot == "wrists"){
			CS.setEquipment("wristR", archetype, -1);
			CS.setEquipment("wristL", archetype, -1);
			}else{
				CS.setEquipment(slot, archetype, -1);
			}
		}
		AdjustStats();
	}
	
	/// <summary>
	/// While popUpActive is true, hitTest ignores every button.
	/// </summary>
	public void ActivatePopUp(string status){
		popUpActive = true;
		popUp.enabled = true;
		popUpText.enabled = true;
		popUpText.text = status;
	}
	public void DismissPopUp(){
		popUpActive = false;
		popUp.enabled = false;
		popUpText.enabled = false;
	}
	
	
	
	
	/// <summary>
	/// For wrist items only wristR is compared, because this class always writes both wrists
	/// together.
	/// </summary>
	private bool isEquipped(){
		
		if(notAccessory()){
			if(currentProduct.getId() == CS.getEquipment(currentProduct.getType(), archetype)){
				
				return true;
			}else{
				
				return false;
			}	
		}else{
			string slot = getAccessorySlot();
			
			if(slot == "wrists"){
				if(currentProduct.getId() == CS.getEquipment("wristR", archetype)){
				return true;
				}else{
				return false;
				}
			}else{
				if(currentProduct.getId() == CS.getEquipment(slot, archetype)){
				return true;
				}else{
				return false;
				}
			}
					
		}
	}
	

	
	/// <summary>
	/// Recurses through every child so the whole preview model moves to the layer, not just its
	/// root.
	/// </summary>
	private void SetLayerRecursively(Transform obj, int newLayer){
     obj.gameObject.layer = newLayer;
     
     foreach(Transform child in obj.transform){
         SetLayerRecursively(child, newLayer);
     }
 	}
	
	private void BuildClone(){
		//---Override curent equipment with store item
		if(notAccessory()){
			// Remembers the current id before setTempEquipment swaps in the store item, so
			// DestroyClone can put it back.
			tempEquip = CS.getEquipment(currentProduct.getType(), archetype);
			print("hold tempEquip as " + tempEquip);

			print(currentProduct.getType() + " for " + archetype + " is set to " + currentProduct.getId());
			CS.setTempEquipment(currentProduct.getType(), archetype, currentProduct.getId());	
		}else{
			string slot = getAccessorySlot();
			
			if(slot == "wrists"){
				tempEquip = CS.getEquipment("wristR", archetype);
				
				print("hold tempEquip as " + tempEquip);
				
				CS.setTempEquipment("wristR", archetype, currentProduct.getId());	
				CS.setTempEquipment("wristL", archetype, currentProduct.getId());	
			}else{
				tempEquip = CS.getEquipment(slot, archetype);
				print("hold tempEquip as " + tempEquip);
				CS.setTempEquipment(slot, archetype, currentProduct.getId());
			}
					
		}
		
		
		// Built 8.38 units ahead of and 1.39 below the main camera, turned by RotateScript, with
		// every part on layer 9.
		clone = builder.build(archetype, CS, "menu");
		clone.transform.position = Camera.main.transform.position + new Vector3(0.0f,-1.39f,8.38f);
		clone.gameObject.AddComponent<RotateScript>();
		
		SetLayerRecursively(clone,9);
	}

	/// <summary>
	/// With no clone, this only resets the preview button and shows the product again. Equipment is
	/// restored from tempEquip only when a clone existed and the product is not owned, so a
	/// purchased item stays equipped.
	/// </summary>
	public void DestroyClone(){
		if(clone != null){
			builder.unbuild(archetype, CS, clone);
			Destroy(clone.gameObject);
		}
		btnPreview.texture = preview;
		currentProduct.gameObject.active = true;
		previewOn = false;
		
		//---Reset to correct Build
		if(clone != null && currentProduct.wasPurchased() == false){
			
			print("undo Preview settings");
			CS.setEquipment(currentProduct.getType(), archetype, tempEquip);	
			
			
			if(notAccessory()){
				CS.setEquipment(currentProduct.getType(), archetype, tempEquip);
			}else{
				
				string slot = getAccessorySlot();
			
				if(slot == "wrists"){
					CS.setEquipment("wristR", archetype, tempEquip);	
					CS.setEquipment("wristL", archetype, tempEquip);	
				}else{
					print("UNEQUIP OTHER ACCESSORY. tempEquip = " + tempEquip);
					CS.setEquipment(slot, archetype, tempEquip);	
				}
						
			}
		}
	}
	
	private bool notAccessory(){
		if(currentProduct.getType() != "accessories"){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Accessory ids 0 to 2 are wrists, 3 and 4 are neck, and 5 is shoulder; any other id returns
	/// "wrong".
	/// </summary>
	private string getAccessorySlot(){
		//Need this to
			//equip proper slot on the character
		
		switch(currentProduct.getId()){
			//wrists
			case 0:
				return "wrists";
			case 1:
				return "wrists";
			case 2:
				return "wrists";
			//neck
			case 3:
				return "neck";
			case 4:
				return "neck";
			//shoulder
			case 5:
				return "shoulder";
			default:
				return "wrong";	
		}
	}
	
	public bool isPreviewOn(){
		return previewOn;
	}
	
	public void PlayPing(){
		if(soundOn == "on"){
			ping.Play();
		}
	}
	
	
	/// <summary>
	/// Writes the product's stats under "&lt;SaveId&gt;Stats&lt;archetype&gt;", then re-sums all
	/// slots. Call it after the equipment change, because isEquipped decides between the product's
	/// stats and "0 0 0".
	/// </summary>
	public void AdjustStats(){
		print("STTTAAATTTSSSSSS!!!!!!!!!!!");
		string type = currentProduct.getType();
		string name = currentProduct.getName();
		
		string slot = GetSaveIdFromType(type, name);
		
		slot = slot + "Stats" + archetype;
		
		// An item taken off leaves its slot with no bonus.
		string Stats = isEquipped() ? currentProduct.getStats() : "0 0 0";	
		
		PlayerPrefs.SetString(slot, Stats);
		UpdateCombinedStats();
		PlayerPrefs.Save();
	}
	
	
	//--- I USE THIS TO DECIDE THE PLAYERPREFS ID AS OPPOSED TO CHANGING THE TYPE
	private string GetSaveIdFromType(string type, string name){
		switch(type){
			case "helmet":
				return "Helmet";
			case "faceMask":
				return "FaceMask";
			case "jersey":
				return "Jersey";
			case "pants":
				return "Pants";
			case "shoes":
				return "Shoes";
			case "accessories":
				return AccessoriesID(name);
			default:
				return "error";
		}
	}
	
	//-- I USE THIS TO DECIDE WHICH SLOT THE ACCESSORY GOES IN
	private string AccessoriesID(string name){
		switch(name){
			case "WRISTBANDS":
				return "AccessoriesWrist";
			case "SHACKLES":
				return "AccessoriesWrist";
			case "CUFFS":
				return "AccessoriesWrist";
			
			case "COWBOY COLLAR":
				return "AccessoriesNeck";
			case "NECK ROLL":
				return "AccessoriesNeck";
				
			case "SHOULDER PADS":
				return "AccessoriesShoulder";
			case "VISOR":
				return "AccessoriesVisor";
			default:
				return "error";
		}
	}
	
	
	//-- UPDATES THE COMBINED PLAYER BONUSES
	private void UpdateCombinedStats(){
		
		string[] saveId = AllSaveIds.Split(' ');
		int strCounter = 0;
		int agiCounter = 0;
		int speCounter = 0;
		string commit = " ";
		
		foreach(string name in saveId){
			string tempCombo = name + "Stats" + archetype;
			if(PlayerPrefs.HasKey(tempCombo) == true){
				print(PlayerPrefs.GetString(tempCombo));
				string[] parts = PlayerPrefs.GetString(tempCombo).Split(' ');
			
				strCounter += int.Parse(parts[0]);
				agiCounter += int.Parse(parts[1]);
				speCounter += int.Parse(parts[2]);
			
				commit = strCounter + " " + agiCounter + " " + speCounter;
			}
		}
		
		PlayerPrefs.SetString(archetype + "CombinedBonusStats", commit);
	}
	
	/// <summary>
	/// Passes every GUITexture and GUIText in the scene through ToolBox with the device factor,
	/// then scales the icon layout and moneyX. 16x9 and 16x10 screens get extra spacing and
	/// field-of-view changes.
	/// </summary>
	private void setDevice(){
		float result = ToolBox.SetDevice();
	
		GUITexture[] textures = FindObjectsOfType(typeof(GUITexture)) as GUITexture[];
		for(int i =0;i < textures.Length;i ++){
			textures[i] = ToolBox.DrinkMe(textures[i],result);
		}
		
		GUIText[] texts = FindObjectsOfType(typeof(GUIText)) as GUIText[];
		for(int i =0;i < texts.Length;i ++){
			texts[i] = ToolBox.ScaleFont(texts[i],result);
		}
		
		//SPECIFICS
		IconX *= result;
		IconY *= result;
		IconSpacing *= result;
		IconHeight *= result;
		IconWidth *= result;
		moneyX *= result;
		
		string ratio = ToolBox.GetAspectRatioString();
		if(ratio == "16x9"){
			IconX *= 0.9f;
			IconY *= 0.9f;
			IconSpacing *= 0.77f;
			IconHeight *= 0.9f;
			IconWidth *= 0.9f;
			Camera.main.fieldOfView = 25.4f;
		}else if(ratio == "16x10"){
			IconSpacing *= 0.85f;
			Camera.main.fieldOfView = 27;
		}
		
	}
}
