/*
 * Adds up the strength, agility and speed bonuses of the equipped items and stores the totals for
 * the current player archetype in PlayerPrefs. catchCameraMover must supply the CameraMover before
 * setCurrentEquipmentBonus runs, because each equipped slot's stats come from it as a
 * space-separated string. A slot with no saved id reads as -1 and adds nothing.
 */
using UnityEngine;

public class equipmentBonusCalculator : MonoBehaviour {
	
	private string archetype;
	
	private string saveID = "equipmentBonus";
	
	/// <summary>
	/// Split on spaces into PlayerPrefs keys, one per slot, and each key is read as an int item id.
	/// </summary>
	private string itemSlotIDs = "helmet jersey pants shoes shoulder facemask visor neck wristL";
	private CameraMover shelves;

	public void setCurrentEquipmentBonus(){
		archetype = PlayerPrefs.GetString("Current_Player");
		float str = 0f, agi = 0f, spd = 0f;
		string[] itemIds = itemSlotIDs.Split(' ');
		
		int id;
		string[] readout;
		foreach(string slot in itemIds){
			id = PlayerPrefs.GetInt(slot, -1);
			if(id > -1){
				// The stats string needs at least three space-separated integers in the order
				// strength, agility, speed, so "2 0 1" adds 2, 0 and 1; int.Parse throws on
				// anything else.
				readout = shelfProductRequest(slot, id).Split(' ');
				str += int.Parse(readout[0]);
				agi += int.Parse(readout[1]);
				spd += int.Parse(readout[2]);
			}
		}
		
		print("You gear provides the following bonuses: str " + str + ", agi " + agi + " spd " + spd);
		SaveData(str, agi, spd);
	}
	
	private string shelfProductRequest(string slot, int saveIndex){
		int shelfIndex = slotToShelf(slot);
		int productIndex = saveIndexToProductIndex(shelfIndex, saveIndex);
		return shelves.getProductStats(shelfIndex, saveIndex);
	}
	
	/// <summary>
	/// Several slots share a shelf, and any unknown slot name falls back to 5, the jersey shelf.
	/// </summary>
	private int slotToShelf(string itemSlot){
		switch(itemSlot){
			case "helmet":
				return 6;
			case "facemask":
				return 6;
			case "jersey":
				return 5;
			case "pants":
				return 4;
			case "shoes":
				return 3;
			case "shoulder":
				return 2;
			case "visor":
				return 2;
			case "neck":
				return 2;
			case "wristL":
				return 2;
			default:
				return 5;
		}
	}
	
	private int saveIndexToProductIndex(int shelfIndex, int saveIndex){
		int inProductIndex = shelfIndex;
		switch(inProductIndex){
			case 1:
				if(saveIndex == 1){
					return 1;
				}else{
					return 1;
				}
			default:
				return 1;
		}
	}
	
	private void SaveData(float _str, float _agi, float _spd){
		// Keys take the form "<archetype>_equipmentBonus_str", so each archetype read from
		// Current_Player keeps its own totals.
		string section = archetype + "_" + saveID;
		
		PlayerPrefs.SetFloat(section + "_str", _str);
		PlayerPrefs.SetFloat(section + "_agi", _agi);
		PlayerPrefs.SetFloat(section + "_spd", _spd);
		
	}
	
	public void catchCameraMover(CameraMover _cameraMover){
		shelves = _cameraMover;
	}
}
