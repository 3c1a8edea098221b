/*
 * Builds the scene's people through characterBuilder: BuildPlayer spawns the saved current player
 * and tints the endzone, while Build collects every object tagged offense or defense and dresses
 * them. Offense colours depend on the scene name, defense only on the saved player name.
 */
using UnityEngine;


    public class LevelManager : MonoBehaviour {
    
    private Transform playerCharacter; //used to hold a reference to the character just built
    private characterBuilder builder;
    private CharacterStats CharacterS;   
    private PlayerStats PlayerS;
    
    //colors of the current opponents
    private int OffensePrimaryColorCode;
    private int OffenseSecondColorCode;
    private string loadedLevel;
    
    private Transform[] Defense;
    private Transform[] Offense;
    
    private GameObject endzone;

    public void Build() {
        builder = GetComponent<characterBuilder>();
        
       // Fills the Offense and Defense arrays; the loops below read them, so this must come first.
       grabPlayers();    
        //need to initiate the arrays of every guy that needs building
        for(int i = 0; i<Offense.Length;i++)
        {
        if(!Offense[i].GetComponent<PlayerStats>().practiceDummy)
            BuildOffense();
        }

       for(int i =0; i<Defense.Length; i++)
       {
        if(!Defense[i].GetComponent<PlayerStats>().practiceDummy)
            BuildDefense();
       }
        
    }
    public void BuildPlayer() {
	builder = GetComponent<characterBuilder>();
        CharacterS = GetComponent<CharacterStats>();
        string player = PlayerPrefs.GetString("Current_Player");
		
		playerCharacter = builder.build(player, CharacterS, "InGame");
        // Places the character 10 units behind this object on z, at ground height, and tags it so
        // other code can find it by tag.
        playerCharacter.transform.position = new Vector3(transform.position.x, 0f, transform.position.z - 10f);
        playerCharacter.tag = "character";
		
				
		endzone = GameObject.Find("Endzone");
		endzone.renderer.material.color = builder.GetColorCode(CharacterS.getPrimaryColor());
    }   
    
    public void BuildOffense() {
	
	// Only the first character of the scene name picks the colours: for a scene named "2_5" it is
	// "2", giving codes 1 and 1; names starting with anything but 1 to 3 get 0.
	loadedLevel = Application.loadedLevelName[0].ToString();
	
	switch (loadedLevel) {
	case "1":
	OffensePrimaryColorCode = 3;
	OffenseSecondColorCode = 3;
	break;	
	case "2":
	OffensePrimaryColorCode = 1;
	OffenseSecondColorCode = 1;
	break;	
	case "3":
	OffensePrimaryColorCode = 4;
	OffenseSecondColorCode = 4;
	break;
	default:
	OffensePrimaryColorCode = 0;
	OffenseSecondColorCode = 0;
	break;
	}


        for(int i=0; i<Offense.Length;i++) 
		{
            builder.buildO(Offense[i], PlayerPrefs.GetString("Current_Player"), OffensePrimaryColorCode, OffenseSecondColorCode);
        }
    }
    
    public void BuildDefense() {
        for(int i=0; i<Defense.Length;i++) 
		{
            builder.buildD(Defense[i], PlayerPrefs.GetString("Current_Player"));
        }
    }
	
	void grabPlayers() 
	{
		GameObject[] offenseObjects = GameObject.FindGameObjectsWithTag("offense");
		GameObject[] defenseObjects = GameObject.FindGameObjectsWithTag("defense");
		
		Offense = converter(offenseObjects);
		Defense = converter(defenseObjects);
	}
	
	/// <summary>
	/// Keeps the order of the found objects; an empty input gives an empty array, so the build
	/// loops then do nothing.
	/// </summary>
	Transform[] converter(GameObject[] _Array) 
	{
		Transform[] transArray = new Transform[_Array.Length];
		int i = 0;
		foreach(GameObject go in _Array)
		{
			transArray[i] = go.transform;
			i++;
		}
		return transArray;
	}
}
