using UnityEngine;

public class CameraMover : MonoBehaviour {

	//variables
	private bool moving = false;
	private StoreGUI gui;
	private float shelfHeight = .85f;
	/// <summary>
	/// The index is static, so it keeps the last shelf viewed across store visits. Valid shelves
	/// are 1 to 6.
	/// </summary>
	public static int shelfIndex = 6;
	/// <summary>
	/// Slot 0 is never filled, since shelves are created for indices 1 to 6 only.
	/// </summary>
	ProductManager[] shelves = new ProductManager[7];
	equipmentBonusCalculator bonusCalc;

	void Awake(){
	
		transform.position = new Vector3 (0, 0, 0);
	
		gui = GameObject.Find ("OverSeer").GetComponent<StoreGUI> (); //sets up the store gui plugin

		
		// destination() reads the static shelfIndex, so the camera starts at the last shelf
		// viewed.
		transform.position = destination (); //moves it down to the proper location
		gameObject.AddComponent<loader> ();	//adds the loader plugin
		
		
		//sets up the product managers to manage the different shelves
		
		for (int i = 1; i < 7; i++) {
			shelves [i] = gameObject.AddComponent<ProductManager> ();
			shelfInitializer (i); //tells the products which shelf they are on		
		}

        bonusCalc = gameObject.AddComponent<equipmentBonusCalculator>(); //sets up the bonus calculator
        bonusCalc.catchCameraMover(this); //passes reference of the camera mover to the bonus calculator
            bonusCalc.setCurrentEquipmentBonus();    //sets up the initial bonus
	}

	//constantly checks if it needs to move
	public void pseudoUpdate(){
        shelves[shelfIndex].pseudoUpdate();
        if (moving)
            mover();
    }

    //sets the destination if the user swipes up on the screen
    public void moveUp(){
        if (shelfIndex < 6)
        {
            shelfIndex++;
            shelfHandler();
            moving = true;
        }
    }

	//same but swipes down
	public void moveDown(){
        if (shelfIndex > 1)
        {
            shelfIndex--;
            print("move down. Index is " + shelfIndex);
            shelfHandler();
            moving = true;
        }
        else
            print("other stuff");
    }

	//possibley called by a function for skipping right to a shelf
	public void setIndex(int i){
        // i is zero-based, so setIndex(0) selects shelf 1. It is not range-checked, unlike moveUp
        // and moveDown.
        shelfIndex=i+1;
        shelfHandler();
        moving = true;
    }

	//swiping right or left
	public void moveRight(){
        shelves[shelfIndex].moveRight();
    }
	public void moveLeft(){
        shelves[shelfIndex].moveLeft();
    }

	//this actually loops over every update frame
	void mover(){
		// The step size depends on ToolBox.getDirection and the frame time. Once within 0.05
		// units, the camera snaps exactly to the target.
		transform.position += ToolBox.getDirection (transform.position, destination ()) * Time.deltaTime; //move toward the position and stop at which time I stop loop
		if (Vector3.Distance (destination(), transform.position) < .05f) { //when the camera reaches its destination
			// The current product is passed only once the camera has arrived.
			shelves[shelfIndex].PassCurrentProduct ();//signals which shelf object is in front so we can set script to run if selected
			transform.position=destination();
			moving = false; //stop moving.
		}
	}

	//send the data to the product manager that is currently selected
	void shelfHandler(){
		shelves [shelfIndex].enableShelf ();
	}

	//Initialized the information for the shelves based on their index
	void shelfInitializer(int index){
		shelves [index].shelfProduct = productByShelf(index);
		// Shelf height matches destination(), e.g. shelf 3 sits at y 2.55, where the camera stops.
		shelves [index].height = index * shelfHeight;
		shelves[index].initialization();
		shelves [index].enableShelf ();

	}

	//returns the text for what type of shelf it is
	string productByShelf(int index){
		// Case "0" is never reached from Awake, which starts at index 1.
		switch (index.ToString()) {
		case "0":
			return "special";
		case "1":
			return "money";
		case "2":
			return "accessories";
		case "3":
			return "shoes";
		case "4":
			return "pants";
		case "5":
			return "jersey";
		case "6":
			return "helmet";
		default:
			return "i broke";
		}
	}

	public Vector3 destination ()
	{
		return new Vector3 (0, shelfIndex * shelfHeight, -2.1f);
	}

	public bool GetMoving ()
	{
		return moving;

	}
	public string getProductStats(int shelfIndex, int slot){
		return shelves[shelfIndex].getProductStats(slot);
	}
}
