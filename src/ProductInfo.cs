using UnityEngine;

public class ProductInfo : MonoBehaviour {

	public float spd;
	public float agi;
	public float str;
	public bool purchased;
	public string type;
	public int id;
	public string name;
    public int price=100;
	public float appStorePrice=0.99f;
	string stat0=" ";
	string stat1=" ";

	void Awake(){

		// Money items show the store price instead of stats.
		if (type == "money") {
			stat0="FROM APP STORE";
			stat1="FOR $"+appStorePrice.ToString();
		} else{
		
			// stat0 takes the first nonzero stat in the order speed, agility, strength, and stat1
			// takes the next. With all three set, strength overwrites agility in stat1.
			if(spd!=0){
				stat0="SPEED +"+spd.ToString();
				if(agi!=0)
					stat1="AGILITY +"+agi.ToString();
				if(str!=0)
					stat1="STRENGTH+"+str.ToString();
			}
			if(agi!=0 && spd==0){
				stat0="AGILITY +"+agi.ToString();
				if(str!=0)
					stat1="STRENGTH +"+str.ToString();
			}
			if(str!=0 && agi==0 && spd==0)
				stat0="STRENGTH +"+str.ToString();
		}

        purchased = initializePurchase(); //set's the purchased status if prefs already has it
	}

    public bool initializePurchase() //set's the purchased status if prefs already has it
    {
        // Ownership is stored per product under "type_id", with 1 meaning owned.
        string productKey = type + "_" + id; //string used for the prefs key

        if (PlayerPrefs.HasKey(productKey)) //set it if it already has it
        {
            if (PlayerPrefs.GetInt(productKey) == 1)
                return true;
            else
                return false;
        }
        else if (type == "visor" || type == "accessories" || type == "money") //set it false if it's an accessory, visor or money
        {
            PlayerPrefs.SetInt(productKey, 0);
            return false;
        }
        else if (id != 0) //set it as false if it's not a default item
        {
            PlayerPrefs.SetInt(productKey, 0);
            return false;
        }
        else //lastly set it as true so the default item is owned
        {
            PlayerPrefs.SetInt(productKey, 1);
            return true;
        }
    }

	public int getCost(){
		return price;
	}
    //lots of getters and setters mostly for the store

	public string getStat0(){
		return stat0; //mushed together stat for first word in GUI
	}

	public string getStat1(){
		return stat1; //same as stat0
	}
	public bool wasPurchased(){
		return purchased; //returns true if player owns it already
	}
	public void setPurchased(bool wasPurchased){
		purchased = wasPurchased;
	}
    public int getId() {
        return id; //returns the product id (unique to the product)
    }
    public string getType (){
        return type; //returns the string type. ex - helmet
    }
    public string getName(){
        return name; //returns the string name of product
    }

	public string getStats(){
		// The order is strength, agility, speed, which differs from the display order.
		return str.ToString()+" "+agi.ToString()+" "+spd.ToString();
	}
}
