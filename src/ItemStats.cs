/*
 * Holds an item's inspector-set shop data, stats and two model variants behind getters; getName
 * returns this field, which hides the inherited object name.
 */
using UnityEngine;

public class ItemStats : MonoBehaviour {
public string name;
public string slot;
public string package;
public int price;
public int str;
public int agi;
public int spd;
public Transform highModel;
public Transform lowModel;
	
	public Transform getHigh(){ return highModel;}
	public Transform getLow(){ return lowModel;}
	
	public string getName() {return name;}
	public string getSlot() {return slot;}
	public string getPackage() {return package;}
	public int getPrice() {return price;}
	
	public int getStr(){return str;}
	public int getAgi(){return agi;}
	public int getSpd(){return spd;}
}
