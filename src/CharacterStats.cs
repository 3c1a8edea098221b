/*
 * Keeps per-archetype equipment choices and base stats, plus colors and a star count, in
 * PlayerPrefs under keys such as "H_helmet". The per-archetype values are also cached in a
 * three-slot array. loadEquipmentForArchetype fills an archetype's slot from PlayerPrefs once and
 * writes a default for each missing key, so later reads find it. getEquipment and getStats read
 * only the cache, so they return zeroes until that load has run. setEquipment writes both the
 * cache and PlayerPrefs, while setTempEquipment changes only the cache.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour {
	
	/// <summary>
	/// One entry per archetype, indexed by getArchetypeIndex. Because stats is a struct, the code
	/// writes fields straight into the array element.
	/// </summary>
	private stats[] Characters = new stats[3];
	
	public int primaryColor;
	public int secondaryColor;
	public int stars;
	//0 == Light, 1 == Medium, 2 == Heavy
	
	void Awake (){
		
	}
	
	public void loadEquipmentForArchetype(string archetype){
		short index = getArchetypeIndex(archetype);
		
		// Loading runs once per archetype for this instance; later calls keep the cached values
		// even if PlayerPrefs has changed.
		if(!Characters[index].hasBeenFilled){
			loadStats(archetype, index);
		}
	}
	
	private void loadStats(string archetype, short index){
		// Main slots default to 0 through loadSlot, while visor, shoulder, neck and wrist pieces
		// default to -1 through loadExtra.
		Characters[index].helmet = loadSlot(archetype, "helmet");
		Characters[index].visor = loadExtra(archetype, "visor");
		Characters[index].faceMask = loadSlot(archetype, "faceMask");	
		Characters[index].jersey = loadSlot(archetype, "jersey");			
		Characters[index].pants = loadSlot(archetype, "pants");			
		Characters[index].shoes = loadSlot(archetype, "shoes");			
		Characters[index].shoulder = loadExtra(archetype, "shoulder");
		Characters[index].neck = loadExtra(archetype, "neck");
		Characters[index].wristR = loadExtra(archetype, "wristR");	
		Characters[index].wristL = loadExtra(archetype, "wristL");	
		// The title key is capitalized, unlike the other slot keys; "skin" is not loaded here, so
		// it stays 0 until it is set.
		Characters[index].title = loadSlot(archetype, "Title");
		
		Characters[index].str = loadStat(archetype, "Strength");	
		Characters[index].agi = loadStat(archetype, "Agility");		
		Characters[index].spd = loadStat(archetype, "Speed");			
		
		// The flag is set only after every field has been read, so loadEquipmentForArchetype skips
		// this archetype afterwards.
		Characters[index].hasBeenFilled = true;
		
	}
	
	//return value part that gets stored in PlayerPrefs
	private int loadStat(string archetype, string stat){
		
		// Example: archetype "H" with "Strength" reads "H_Strength"; if that key is absent, 12 is
		// stored and returned.
		string toFind = archetype + "_" + stat;
		
		if(PlayerPrefs.HasKey(toFind)){
			return PlayerPrefs.GetInt(toFind);
		}
		
		else{
			int val = setDefaultStats(archetype, stat);
			PlayerPrefs.SetInt(toFind, val);
			return val;
		}	
	}
	
	//return value part that gets stored in PlayerPrefs
	private int loadSlot(string archetype, string slot){
		
		string toFind = archetype + "_" + slot;
		
		if(PlayerPrefs.HasKey(toFind)){
			return PlayerPrefs.GetInt(toFind);
		}
		
		else{
			// Writing the default creates the key, so the next call takes the HasKey branch.
			PlayerPrefs.SetInt(toFind, 0);
			return 0;
		}	
	}
	
	//return value part that gets stored in PlayerPrefs
	private int loadExtra(string archetype, string slot){
		
		string toFind = archetype + "_" + slot;
		
		if(PlayerPrefs.HasKey(toFind)){
			return PlayerPrefs.GetInt(toFind);
		}
		
		else{
			PlayerPrefs.SetInt(toFind, -1);
			return -1;
		}	
	}
	
	private int setDefaultStats(string archetype, string stat){
		//Heavy Defaults
		if(archetype == "H"){ 
			switch(stat){
			case "Agility": return 6;
			case "Strength": return 12;
			case "Speed": return 6;
			}
			
		}
		
		//Medium Defaults
		if(archetype == "M"){
			switch(stat){
			case "Agility": return 8;
			case "Strength": return 8;
			case "Speed": return 8;
			}
		}
		
		//Light Defaults
		if(archetype == "L"){
			switch(stat){
			case "Agility": return 6;
			case "Strength": return 6;
			case "Speed": return 12;
			}
		}
		
		// Reached for any archetype or stat name not matched above.
		return 10;
	}
	
	private short getArchetypeIndex(string archetype){
		
		// For an unknown archetype it logs and asks the application to quit, but the method still
		// returns. The value then falls to the final branch, 0, the same index as "L".
		if(archetype != "H" && archetype != "L" && archetype != "M"){
			Debug.Log ("You have asked CharacterStats to load an archetype that does not exist... this is akin to me asking you to lay an egg.. it is simply not within your capabilities. Stop being a asshole and just ask for \"H\", \"M\", or \"L\" ");
			Application.Quit();
		}
		
		if(archetype == "H") return 2;
		else if(archetype == "M") return 1;
		else return 0;
	}
	
	public int getStats(string archetype, string stat){
		
		short index = getArchetypeIndex(archetype);
		
		// Stat names here are lowercase, unlike the capitalized names used when loading; any other
		// name returns 10.
		switch(stat){
		case "strength": return Characters[index].str;
		case "agility": return Characters[index].agi;
		case "speed": return Characters[index].spd;
		default: return 10;
		}
		
	}
	
	public void setPrimaryColor(int color){
		primaryColor = color;
		PlayerPrefs.SetInt("Primary_Color", color);
		
	}
	
	public void setSecondaryColor(int color){
		secondaryColor = color;
		PlayerPrefs.SetInt("Secondary_Color", color);
	}
	
	public void setStars(int newStars){
		stars = newStars;
		PlayerPrefs.SetInt("Star_Count", newStars);
	}
	
	public int getStars(){
		if(PlayerPrefs.HasKey("Star_Count")){
			return PlayerPrefs.GetInt("Star_Count");
		}
		else{
			PlayerPrefs.SetInt("Star_Count", 0);
			return 0;
		}
	}
	
	public int getPrimaryColor(){
		if(PlayerPrefs.HasKey("Primary_Color")){
			return PlayerPrefs.GetInt("Primary_Color");
		}
		else{
			PlayerPrefs.SetInt("Primary_Color", 7);
			return 7;
		}
		
	}
	
	public int getSecondaryColor(){
		if(PlayerPrefs.HasKey("Secondary_Color")){
			return PlayerPrefs.GetInt("Secondary_Color");
		}
		else{
			PlayerPrefs.SetInt("Secondary_Color", 0);
			return 0;
		}
		
	}
	
	public void setSkinColor(string archetype, int color){
		short index = getArchetypeIndex(archetype);
		Characters[index].skinColor = color;
		// The cached skinColor is written here, but getSkinColor reads only PlayerPrefs.
		PlayerPrefs.SetInt(archetype + "_" + "SkinColor", color);
	}
	
	public int getSkinColor(string archetype){
		
		
		string toSearch = archetype + "_" + "SkinColor";
		
		if(PlayerPrefs.HasKey(toSearch)){
			return PlayerPrefs.GetInt(toSearch);
		}
		else{
			
			// Defaults are stored only for "H", "M" and "L"; any other archetype gets 9, and
			// nothing is stored.
			switch(archetype){
			case "H": 	PlayerPrefs.SetInt(toSearch, 10);
				return 10;
			case "M": 	PlayerPrefs.SetInt(toSearch, 13);
				return 13;
			case "L": 	PlayerPrefs.SetInt(toSearch, 14);
				return 14;
			default:
				return 9;
			}
		}
		
	}
	
	
	
	public int getEquipment(string slot, string archetype){
		
		
		short index = getArchetypeIndex(archetype);
		
		switch(slot){
		case "jersey": return Characters[index].jersey;
		case "pants": return Characters[index].pants;
		case "shoes": return Characters[index].shoes;
		// "skin" is never loaded from PlayerPrefs, so it reads 0 until setEquipment or
		// setTempEquipment sets it in this instance.
		case "skin": return Characters[index].skin;
		case "shoulder": return Characters[index].shoulder;
		case "helmet": return Characters[index].helmet;
		case "neck": return Characters[index].neck;
		case "wristL": return Characters[index].wristL;
		case "wristR": return Characters[index].wristR;
		case "visor": return Characters[index].visor;
		case "faceMask": return Characters[index].faceMask;
		// Unknown slot names return 99.
		default: return 99;
		}
		
	}
	
	public void setEquipment(string slot, string archetype, int newEquip){
		//concantenate string of variable to set, BY Jersey: "H_jersey", "L_jersey", or "M_jersey"
		//concantenate string of variable to set, BY PANTS: "H_pants", "L_pants", or "M_pants"
		//concantenate string of variable to set, BY Shoulder: "H_shoulder", "L_shoulder", or "M_shoulder"
		//concantenate string of variable to set, BY Helmet: "H_helmet", "L_helmet", or "M_helmet"
		//concantenate string of variable to set, BY Neck: "H_neck", "L_neck", or "M_neck"
		
		string toSet = archetype + "_" + slot;
		
		print("set equipment " + toSet + " to " + newEquip);
		
		// The key is written before the slot is matched, so an unknown slot is still saved to
		// PlayerPrefs even though no cached field changes.
		PlayerPrefs.SetInt(toSet, newEquip);
		
		switch(slot){
		case "jersey":	
			Characters[getArchetypeIndex(archetype)].jersey = newEquip;
			break;
		case "pants": 	
			Characters[getArchetypeIndex(archetype)].pants = newEquip;
			break;
		case "shoes": 	
			Characters[getArchetypeIndex(archetype)].shoes = newEquip;
			break;
		case "skin": 	
			Characters[getArchetypeIndex(archetype)].skin = newEquip;
			break;
		case "shoulder":	
			Characters[getArchetypeIndex(archetype)].shoulder = newEquip;
			break;
		case "helmet":	
			Characters[getArchetypeIndex(archetype)].helmet = newEquip;
			break;
		case "neck":	
			Characters[getArchetypeIndex(archetype)].neck = newEquip;
			break;
		case "wristL":	
			Characters[getArchetypeIndex(archetype)].wristL = newEquip;
			break;
		case "wristR":	
			Characters[getArchetypeIndex(archetype)].wristR = newEquip;
			break;
		case "visor":	
			Characters[getArchetypeIndex(archetype)].visor = newEquip;
			break;
		case "faceMask":	
			Characters[getArchetypeIndex(archetype)].faceMask = newEquip;
			break;
		default:
			return;
		}
	}
	
	public void setTempEquipment(string slot, string archetype, int newEquip){
		//concantenate string of variable to set, BY Jersey: "H_jersey", "L_jersey", or "M_jersey"
		//concantenate string of variable to set, BY PANTS: "H_pants", "L_pants", or "M_pants"
		//concantenate string of variable to set, BY Shoulder: "H_shoulder", "L_shoulder", or "M_shoulder"
		//concantenate string of variable to set, BY Helmet: "H_helmet", "L_helmet", or "M_helmet"
		//concantenate string of variable to set, BY Neck: "H_neck", "L_neck", or "M_neck"
		
		string toSet = archetype + "_" + slot;
		
		print("set Temp equipment " + toSet + " to " + newEquip);
		
		// Uses the same slot mapping as setEquipment, but nothing is written to PlayerPrefs, so
		// the change lives only in this instance's cache.
		switch(slot){
		case "jersey":	
			Characters[getArchetypeIndex(archetype)].jersey = newEquip;
			break;
		case "pants": 	
			Characters[getArchetypeIndex(archetype)].pants = newEquip;
			break;
		case "shoes": 	
			Characters[getArchetypeIndex(archetype)].shoes = newEquip;
			break;
		case "skin": 	
			Characters[getArchetypeIndex(archetype)].skin = newEquip;
			break;
		case "shoulder":	
			Characters[getArchetypeIndex(archetype)].shoulder = newEquip;
			break;
		case "helmet":	
			Characters[getArchetypeIndex(archetype)].helmet = newEquip;
			break;
		case "neck":	
			Characters[getArchetypeIndex(archetype)].neck = newEquip;
			break;
		case "wristL":	
			Characters[getArchetypeIndex(archetype)].wristL = newEquip;
			break;
		case "wristR":	
			Characters[getArchetypeIndex(archetype)].wristR = newEquip;
			break;
		case "visor":	
			Characters[getArchetypeIndex(archetype)].visor = newEquip;
			break;
		case "faceMask":	
			Characters[getArchetypeIndex(archetype)].faceMask = newEquip;
			break;
		default:
			return;
		}
		
	}
	
	
	/// <summary>
	/// A value type holding one archetype's cached slots and stats; hasBeenFilled guards the
	/// one-time load.
	/// </summary>
	private struct stats{
		
		public bool hasBeenFilled;
		
		//Equipment
		public int helmet;
		public int jersey;
		public int pants;
		public int shoes;
		public int shoulder;
		public int wristL;
		public int wristR;
		public int neck;
		
		public int title;
		public int skin;
		
		public int visor;
		public int faceMask;
		
		//Stats
		public int str;
		public int agi;
		public int spd;
		public int skinColor;
		
	};

}
