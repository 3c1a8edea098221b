using UnityEngine;
using System;
using System.Linq;
using System.Timers;

public class GUIHandler : MonoBehaviour
{

    bool clean;
    string menuState;  
    string lastOne;
    MenuCameraControl menuController;
    PlaySelection PlaySelectionMenu;
    Transform settingsMenu;
    CharacterStats CharacterS;
    moneyData Money;
    characterBuilder builder;

    Rect[] PrimaryColors = new Rect[9];
	Rect[] SecondaryColors = new Rect[9];
	Rect[] SkinColors = new Rect[9];

	float swatchX = 430;
	float primaryY = 190;
	float secondaryY = 298;
	float skinY = 406;
	float swatchSize = 54;
	float moneyX = -106;
	float minSwipe= 40;
	float MoneyM = 22.5f;

    public GUITexture btnPlay;
    public GUITexture btnSettings;
    public GUITexture carrotL;
    public GUITexture carrotR;
    public GUITexture carrotLobby;
    public GUITexture moneyBar;
    public GUIText cash;
    public GUITexture banner;
    public GUITexture DSPlayer;

    public GUITexture DSHelmet;

    public string __;
    public GameObject Heavy;
    public GameObject Medium;
    public GameObject Light;
    public GameObject Lobby;
    public GameObject Wall;

    public string _;
    public GUITexture backDropStats;
    public GUITexture TitleCard;
    public GUITexture RankCard;
    public GUITexture statStrength;
    public GUITexture statAgility;
    public GUITexture statSpeed;
    public GUITexture trophies;
    public GUITexture StatsColors;
    public GUITexture DropArrow;

    public Texture Stats;
    public Texture Colors;

    public GUITexture btnSelect;
    public GUITexture btnCancel;
    public GUITexture btnToggle;
    public Texture colorBtn;
    public Texture statsBtn;

    public Transform spawnSocket;
    float modifier;


    bool colorOn;
    string currentType;
    Transform clone;
    Transform cloneHelmet;
    Quaternion cloneRot;

    public string ___;
    public AudioSource music;
    public AudioSource button;
    Vector2 begin;
    bool cloneOn;

    float aspectRatio;


    Transform hitObject;
    int tempPColor;
    int tempSColor;
    int tempSkColor;
    string tempCurrentType;
    bool optionsOn;
    int gameNumber;
    bool isTrophyToast;
    bool isGameToast;
    ToastNotification trophyToast;
    ToastNotification toast;
    int game;
    bool trophyToastCreated = false;
    bool gameToastCreated = false;
    int earnedTrophy;


    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        menuState = "lobby";
        PlaySelectionMenu = GetComponent<PlaySelection>();
        PlaySelectionMenu.FalseStart();
        menuController = GetComponent<MenuCameraControl>();
        CharacterS = GetComponent<CharacterStats>();
        builder = GetComponent<characterBuilder>();
        Money = GetComponent<moneyData>();
        cash.text = Money.getCashString();

        Lobby.renderer.materials[2].color = builder.GetColorCode(CharacterS.getPrimaryColor());
        Lobby.renderer.materials[5].color = builder.GetColorCode(CharacterS.getSecondaryColor());
        Wall.renderer.materials[5].color = builder.GetColorCode(CharacterS.getPrimaryColor());
        SetSound();
        
        if (!PlayerPrefs.HasKey("Star_Count"))
        {
            PlayerPrefs.SetInt("Star_Count", 0);
        }
        aspectRatio=ToolBox.GetAspectRatio();
        SetDevice();
        CheckForToast(); // NO STARTUP STUFF AFTER THIS

    }

    // Update is called once per frame
    void Update()
    {
        if (isGameToast && !gameToastCreated)
        {   menuState = "empty";
            
            gameToastCreated = true;
            GameToastNotification();
        }

        if (isTrophyToast && !isGameToast && !trophyToastCreated)
        {   menuState = "empty";
            trophyToastCreated = true;
            TrophyToastNotification();
        }
		if(menuState=="playSelect")
		{
			PlaySelectionMenu.displayPlaySelectionMenu();
			PlaySelectionMenu.pseudoUpdate();
		}

        menuController.pseudoUpdate();

        if (menuController.CamerasMoving())
        {
            if (!clean)
                Cleaner();

        }
        else
        {

            if (menuState != lastOne)
            {

                if (!clean)
                    Cleaner();

                SetMenuState();


            }

        }

        if (!menuController.CamerasMoving() && Input.touchCount > 0)  
        {
            if (isGameToast && gameToastCreated)
            {

                if (toast.CanBeDismissed())
                {
                    isGameToast = false;
                    toast.Dismiss();
                    if (!isTrophyToast)
                        IntoPlaySelectionFromGame();

                }
                
                return;
            }

            if (isTrophyToast && !isGameToast && trophyToastCreated)
            {

                if (trophyToast.CanBeDismissed())
                {
                    isTrophyToast = false;
                    trophyToast.Dismiss();
                    IntoPlaySelectionFromGame();
                }

                return;

            }
            Touch thisTouch = Input.GetTouch(0);
            if (thisTouch.phase == TouchPhase.Began)
            {
                begin = thisTouch.position;


            }

            if (thisTouch.phase == TouchPhase.Moved && cloneOn == true)
            {
                cloneRotation(thisTouch);
                
            }
            if (thisTouch.phase == TouchPhase.Ended)
            {
                

                Vector2 end = thisTouch.position;
                float distance = Vector2.Distance(begin, end);

                if (distance > minSwipe)
                {
                    swipeHandler(begin, end);
                }
                else
                {
                    tapHandler(end);
                }
            }
        }
    }

    void tapHandler(Vector2 touch)
    {

        print("tapped");
        switch (menuState)
        {
            case "lobby":
                if (!optionsOn)
                {
                    if (btnPlay.HitTest(touch))
                    {
                        PressedPlay();
                        PlayPing();
                    }
                    else if (btnSettings.HitTest(touch))
                    {
                        PressedSettings();
                        PlayPing();
                    }
                    else if (carrotL.HitTest(touch))
                    {
                        menuState = "gym";
                        menuController.setDestination("gym", 2);
                        PlayPing();
                    }
                    else if (carrotR.HitTest(touch))
                    {
                        menuState = "equip";
                        menuController.setDestination("equip", 2);
                        PlayPing();
    				}
				}
                break;

            case "gym":
                Vector3 touchPoint = new Vector3(touch.x, touch.y, 0);
                Ray ray = camera.ScreenPointToRay(touchPoint);
                if (carrotLobby.HitTest(touch))
                {
                    PlayPing();
                    menuState = "lobby";
                    menuController.setDestination("lobby", 2);
                }


                RaycastHit hit;
                if (Physics.Raycast(ray.origin, ray.direction, out hit))
                {
                    print("raycastHit");
                    hitObject = hit.collider.transform;


                    switch (hitObject.gameObject.tag)
                    {
                        case "colliderHeavy":
                            menuState = "gym2";
                            menuController.setDestination("gymH", 7);
                            PlayPing();
                            break;
                        case "colliderMedium":
                            menuState = "gym2";
                            menuController.setDestination("gymM", 7);
                            PlayPing();
                            break;
                        case "colliderLight":
                            menuState = "gym2";
                            menuController.setDestination("gymL", 7);
                            PlayPing();
                            break;
                    }


                }

                break;

            case "gym2":
                if (btnSelect.HitTest(touch))
                {
                    PressedSelect();
                    PlayPing();
                }
                else if (btnCancel.HitTest(touch))
                {
                    PressedCancel();
                    PlayPing();
                }
                else if (btnToggle.HitTest(touch))
                {
                    PressedToggle();
                    PlayPing();
                }
                else if (colorOn == true && StatsColors.HitTest(touch))
                {
                    touch.y = Mathf.Abs(Screen.height - touch.y);
                    int touchedColor = SwatchHitTest(touch);
                    if (touchedColor != 99)
                    {
                        PlayPing();
                        ChangeColor(touchedColor);
                    }
                    
                }
                break;
            case "playSelect":
                PlaySelectionMenu.tapped(touch);
                break;
            case "options":
                settingsMenu.GetComponent<OptionsMenu>().tapped(touch);
                break;
        }

    }

    void swipeHandler(Vector2 begin, Vector3 end)
    {
        print("swiped");
        bool swipedRight = false;

        if (begin.x == 0 && begin.y == 0)  //so it can also be called by capping with methods
            end = new Vector3(begin.x, begin.y, 0);
        if (begin.x > end.x)
            swipedRight = true;

        if (menuState == "playSelect")
        {
            PlaySelectionMenu.swipe(swipedRight);
        }
        else
            SetTarget(swipedRight);

    }

    public void SetTarget(bool swipedRight) //swipedRight is determined by starting point versus ending point
    {
        print("set target " + menuState + "swipedright" + swipedRight);


        switch (menuState)
        {

            case "lobby":
                if (swipedRight == true)
                {
                    menuState = "equip";
                    menuController.setDestination("equip", 2);
                }
                else
                {
                    menuState = "gym";
                    menuController.setDestination("gym", 2);
                }
                break;

            case "gym":
                if (swipedRight == true)
                {
                    menuState = "lobby";
                    menuController.setDestination("lobby", 2);
                }
                break;
            case "equip":
                if (swipedRight == false)
                {
                    menuState = "lobby";
                    menuController.setDestination("lobby", 2);
                }
                break;
            default:
                break;
        }
    }

    public void SetMenuState()   //Called after camera is moved, as it builds next menu for display
    {
        switch (menuState)
        {
            case "lobby":
                BuildLobby();
                break;


            case "gym":
                BuildGym();

                break;

            case "gym2":
                BuildGym2();


                break;
            case "equip":
                BuildEquip2();
                break;

            case "playSelect":
                PlaySelectionMenu.displayPlaySelectionMenu();
                break;
            case "options":
                settingsMenu = Instantiate(Resources.Load("GUI/Options", typeof(Transform)) as Transform, new Vector3(.5f, .5f, 1), Quaternion.identity) as Transform;
                break;
            case "empty":
                break;

            default:
                break;
        }

        clean = false;
        lastOne = menuState;

    }


    void BuildLobby()
    {



        this.cash.enabled = true;
        cash.text = Money.getCashString();
        btnPlay.enabled = true;
        btnSettings.enabled = true;
        carrotL.enabled = true;
        carrotR.enabled = true;
        moneyBar.enabled = true;
        banner.enabled = true;
        DSHelmet.enabled = true;
        DSPlayer.enabled = true;
        ScaleMoneyBar();
        SetSkinColor();

        currentType = GetCurrentPlayer();
        if (currentType == "No_Player")  
        {
            PlayerPrefs.SetString("Current_Player", "H");
            currentType = "H";
            print("no player selected");

        }

        clone = builder.build(currentType, CharacterS, "menu");

        if (aspectRatio <= 1.4f) {
        	clone.transform.position = Camera.main.transform.position + new Vector3(6.7f, -2.4f, 2.3f * aspectRatio);
        }
        else {
             clone.transform.position = Camera.main.transform.position + new Vector3(6.7f, -2f, 2.3f * aspectRatio);
        }

        if(aspectRatio <=1.4f) {
        	clone.localScale=new Vector3(1/aspectRatio*1.6f,1/aspectRatio*1.6f,1/aspectRatio*1.6f);
        }
		else 
		{
			clone.localScale=new Vector3(1/aspectRatio*1.6f,1/aspectRatio*1.6f,1/aspectRatio*1.6f);
		}
        clone.transform.rotation= spawnSocket.transform.rotation;
        clone.gameObject.AddComponent<RotateScript>();
       SetLayerRecursively(clone, 9);
        Transform Helmet = Resources.Load("Packages/helmet/StoreHelmet", typeof(Transform)) as Transform;

        if(aspectRatio <=1.4f) {
        	cloneHelmet = Instantiate(Helmet, Camera.main.transform.position + new Vector3(9.2f, -1.4f, -3.1f * aspectRatio),
            spawnSocket.transform.rotation) as Transform;
        }
        else {
        	cloneHelmet = Instantiate(Helmet, Camera.main.transform.position + new Vector3(9.2f, -1.4f, -3.1f * aspectRatio),
            spawnSocket.transform.rotation) as Transform;
        }

        cloneHelmet.renderer.material.color=builder.GetColorCode(CharacterS.getSecondaryColor());
        SetLayerRecursively(cloneHelmet, 9);
        cloneHelmet.gameObject.AddComponent<RotateScript>();
        cloneHelmet.gameObject.GetComponent<RotateScript>().speed = 30;




    }

    void BuildGym()
    {
        moneyBar.enabled = true;
        cash.enabled = true;
        cash.text = Money.getCashString();
        ScaleMoneyBar();
        carrotLobby.enabled = true;
        SetSkinColor();
    }


    void BuildGym2() //This is where we spawn the new character that we might build before we know for sure that we are buying it
    {

        tempCurrentType = currentType;

        backDropStats.enabled = true;
        StatsColors.enabled = true;
        StatsColors.texture = Stats;
        DropArrow.enabled = true;
        btnSelect.enabled = true;
        btnCancel.enabled = true;
        btnToggle.texture = colorBtn;
        btnToggle.enabled = true;
        statStrength.enabled = true;
        statAgility.enabled = true;
        statSpeed.enabled = true;
        RankCard.enabled = true;
        TitleCard.enabled = true;
        
        trophies.enabled = true;
        cash.enabled = false;
        moneyBar.enabled = false;

        
        float xaxis = swatchX;
        for (int index = 0; index <= PrimaryColors.Length - 1; index++)
        {

            PrimaryColors[index] = new Rect(xaxis, primaryY, swatchSize, swatchSize);
            xaxis += swatchSize;
         
        }

		xaxis=swatchX;
		for(int index = 0; index <=SecondaryColors.Length-1; index++ )
		{
			
			SecondaryColors[index]= new Rect(xaxis, secondaryY, swatchSize, swatchSize);
			xaxis+=swatchSize;
			
		}

		xaxis=swatchX;
		for(int index = 0; index <=SkinColors.Length-1; index++ )
		{
			
			SkinColors[index]= new Rect(xaxis, skinY, swatchSize, swatchSize);
			xaxis+=swatchSize;
			
		}
        switch (hitObject.gameObject.tag)
        {
            case "colliderHeavy":
                currentType = "H";
                break;
            case "colliderMedium":
                currentType = "M";

                break;
            case "colliderLight":
                currentType = "L";

                break;
        }


            

        TitleCard.texture = Resources.Load("GUI/Titles/" + currentType) as Texture;
        tempPColor = CharacterS.getPrimaryColor();

		
        tempSColor = CharacterS.getSecondaryColor();
        tempSkColor = CharacterS.getSkinColor(currentType);

        cloneOn= true;

        clone = builder.build(currentType, CharacterS, "menu");

        clone.transform.position = spawnSocket.transform.position;
        clone.transform.rotation = spawnSocket.transform.rotation;
        SetLayerRecursively(clone, 9);
        cloneRot = (clone.transform.rotation);

        int strength = CharacterS.getStats(currentType, "strength") + PlayerPrefs.GetInt(currentType + "_equipmentBonus_str");
        int agility = CharacterS.getStats(currentType, "agility") + PlayerPrefs.GetInt(currentType + "_equipmentBonus_agi");
        int speed = CharacterS.getStats(currentType, "speed") + PlayerPrefs.GetInt(currentType + "_equipmentBonus_spd");

        strength = strength + PullStrength();
        agility = agility + PullAgility();
        speed = speed + PullSpeed();

        statStrength.texture = Resources.Load("GUI/statBar/stat" + strength) as Texture;
        statSpeed.texture = Resources.Load("GUI/statBar/stat" + speed) as Texture;
        statAgility.texture = Resources.Load("GUI/statBar/stat" + agility) as Texture;
        trophies.texture = Resources.Load("GUI/trophies/Trophies" + trophieCount(CharacterS.getStars())) as Texture;
        RankCard.texture = Resources.Load("GUI/ranks/Rank_" + rankCount(CharacterS.getStars())) as Texture;

    }


    void BuildEquip2()
    {

			#if UNITY_ANDROID
			Transform loader = Instantiate(Resources.Load("AndroidLoader", typeof(Transform)) as Transform, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
			loader.GetComponent<LoadScene>().loadStore();
			#else
            Transform loader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
            loader.GetComponent<LoadScene>().loadStore();
			#endif
    }



    void PressedPlay()
    {
        menuState = "playSelect";
    }
    void PressedSettings()
    {
        optionsOn = true;
        menuState = "options";

    }

    void PressedSelect()    //The Select button in the Gym 2 Menu,
    {
        cloneOn = false;
        colorOn = false;
        PlayerPrefs.SetString("Current_Player", currentType);
        PlayerPrefs.Save();
        menuState = "lobby";
        menuController.setDestination("lobby", 2);
    }
    void PressedToggle()        //Swapping between color view and stats view
    {
        colorOn = !colorOn;
        if (colorOn == true)
        {
            statStrength.enabled = false;
            statAgility.enabled = false;
            statSpeed.enabled = false;
            btnToggle.texture = statsBtn;
            StatsColors.texture = Colors;

        }
        else
        {
            statStrength.enabled = true;
            statAgility.enabled = true;
            statSpeed.enabled = true;
            btnToggle.texture = colorBtn;
            StatsColors.texture = Stats;
        }

    }

    void PressedCancel()
    {
        CharacterS.setPrimaryColor(tempPColor);
        CharacterS.setSecondaryColor(tempSColor);
        CharacterS.setSkinColor(currentType, tempSkColor);
        Lobby.renderer.materials[2].color = builder.GetColorCode(CharacterS.getPrimaryColor());
        Lobby.renderer.materials[5].color = builder.GetColorCode(CharacterS.getSecondaryColor());
        Wall.renderer.materials[5].color = builder.GetColorCode(CharacterS.getPrimaryColor());
        cloneOn = false;
        currentType = tempCurrentType;
        colorOn = false;
        menuState = "gym";
        menuController.setDestination("gym", 7);
    }
    int SwatchHitTest(Vector2 hit) {
		
		if(hit.y >=PrimaryColors[1].y && hit.y <= (PrimaryColors[1].y + swatchSize))
		{
			for(int index = 0; index < PrimaryColors.Length; index++)
			{
				if(hit.x >=PrimaryColors[index].x && hit.x <=PrimaryColors[index].x + swatchSize )
				{
					return index;
				}
			}
		}
		else if(hit.y >=SecondaryColors[1].y && hit.y <= (SecondaryColors[1].y + swatchSize)){
			for(int index = 0; index < SecondaryColors.Length; index++)
			{
				if(hit.x >=SecondaryColors[index].x && hit.x <=SecondaryColors[index].x + swatchSize )
				{
					return (index+9);
				}
			}
		}
		else if(hit.y >=SkinColors[1].y && hit.y <= (SkinColors[1].y + swatchSize))
		{
			for(int index = 0; index < SkinColors.Length; index++)
			{
				if(hit.x >=SkinColors[index].x && hit.x <=SkinColors[index].x + swatchSize )
				{
					return (index+18);
				}
			}
		}
		
		return 99;
	}

    int PullStrength()
    {
        int strengthBonus = 0;
        string nameHolder = currentType;
        if (PlayerPrefs.HasKey(nameHolder + "CombinedBonusStats"))
        {
            string[] combo = PlayerPrefs.GetString(nameHolder + "CombinedBonusStats").Split(' ');
            strengthBonus = (int)Mathf.Ceil(int.Parse(combo[0]));
        }
        return strengthBonus;

    }
    int PullAgility()
    {
        int agilityBonus = 0;
        string nameHolder = currentType;
        if (PlayerPrefs.HasKey(nameHolder + "CombinedBonusStats"))
        {
            string[] combo = PlayerPrefs.GetString(nameHolder + "CombinedBonusStats").Split(' ');
            agilityBonus = (int)Mathf.Ceil(int.Parse(combo[1]));
        }
        return agilityBonus;

    }
    int PullSpeed()
    {
        int speedBonus = 0;
        string nameHolder = currentType;
        print(nameHolder);
        if (PlayerPrefs.HasKey(nameHolder + "CombinedBonusStats"))
        {
            string[] combo = PlayerPrefs.GetString(nameHolder + "CombinedBonusStats").Split(' ');
            print(combo[2]);
            speedBonus = (int)Mathf.Ceil(int.Parse(combo[2]));
        }
        return speedBonus;

    }

    private string pullStarCountForGame(int game)
    {
        int count = 0;
        for (int i = 0; i < 20; i++)
        {
            string key = "play_" + game.ToString() + "_" + i.ToString();
            count += (PlayerPrefs.GetInt(key));
        }

        return count.ToString();
    }

    void CheckForToast()
    {

        if (!PlayerPrefs.HasKey("fromGame"))
        {
            try
            {
                print(" fromGame is incorrect or has no value: " + PlayerPrefs.GetString("fromGame"));
                Debug.Log(" fromGame is incorrect or has no value: " + PlayerPrefs.GetString("fromGame"));
            }
            catch
            {
                PlayerPrefs.SetString("fromGame", "empty");
                print(" fromGame is incorrect or has no value: " + PlayerPrefs.GetString("fromGame"));
                Debug.Log(" fromGame is incorrect or has no value: could not retrieve string from key");
            }
        }

        string[] compound = PlayerPrefs.GetString("fromGame").Split(new char[] { ':' });


        if (game > 3)
            game = 3;

		isTrophyToast= ActivateTrophyToast(PlayerPrefs.GetInt("Star_Count"));
        
        if (compound[0] == "empty")    //Not coming from anywhere
        {
            
            return;

        }
        else if (compound[0] == "completed")
        {

            game = int.Parse(compound[1]);
			isGameToast=ActivateGameToast();


        }
        else if (compound[0] == "true")        //Coming from game, fromGame key is "true followed by game number"
        {

            game = int.Parse(compound[1]);
			IntoPlaySelectionFromGame();
        }

        
    }


    private bool ActivateTrophyToast(int _stars)
    {
         
        if (!PlayerPrefs.HasKey("HighestTrophy")) {
             PlayerPrefs.SetInt("HighestTrophy",-1);
             return false;
         }
        earnedTrophy = trophieCount(_stars)-1;
        print(_stars);
        print(earnedTrophy);
        if (earnedTrophy > PlayerPrefs.GetInt("HighestTrophy")) {
            PlayerPrefs.SetInt("HighestTrophy", earnedTrophy);
            return true;
        }
        return false;
    }


    private bool ActivateGameToast()
    {
         string key="game"+ game.ToString();
         if(PlayerPrefs.HasKey(key)) {
             if (PlayerPrefs.GetString(key)=="paidOut") {
                 return false;
             } 
             else {
                 PlayerPrefs.SetString(key,"paidOut");
                 return true;
             }
         } 
         else {
             PlayerPrefs.SetString(key,"paidOut");
             return true;
         }
     }

	void IntoPlaySelectionFromGame() {
		
		PlaySelectionMenu.catchGame(game);
        PlayerPrefs.SetString("fromGame", " ");
        menuState = "playSelect";
	}

    void TrophyToastNotification()
    {


        Transform newToast = Instantiate(Resources.Load("GUI/ToastNotification", typeof(Transform))) as Transform;
        trophyToast = newToast.GetComponent<ToastNotification>();
        Money.addCash(150);
        trophyToast.SetText("YOU'VE EARNED A TROPHY! : ");
        trophyToast.TrophyToast(earnedTrophy );

    }

    void GameToastNotification()
    {
        Transform newToast = Instantiate(Resources.Load("GUI/ToastNotification", typeof(Transform))) as Transform;
        toast = newToast.GetComponent<ToastNotification>();
        int dollarValue = (game * 110) + 50;
        Money.addCash(dollarValue);
        string returnString = " ";
        if (game > 0) {
            string stars = pullStarCountForGame(game);
            returnString = " CONGRATULATIONS!: \n GAME " + game.ToString() + " COMPLETE! \n COMPLETION BONUS $" + dollarValue.ToString() + "\n" + stars + "/80 STARS";
        }
        else
             returnString = " CONGRATULATIONS!: \n YOU HAVE COMPLETED PRACTICE! \n COMPLETION BONUS $" + dollarValue.ToString();
        toast.SetText(returnString);
        PlayerPrefs.SetString("game" + game.ToString(), "paidOut");
    }


    public void AssignMenuState(string target) //called by menuController to nuke the camera on the Lobby
    {
        menuState = target;
    }

    void SetLayerRecursively(Transform obj, int newLayer)
    {

        obj.gameObject.layer = newLayer;
        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively(child, newLayer);
        }
    }

    int trophieCount(int stars)
    {
        if (stars < 80)
            return 0;
        else if (stars < 160)
            return 1;
        else if (stars < 240)
            return 2;
        else if (stars < 320)
            return 3;
        else if (stars < 400)
            return 4;
        else if (stars < 480)
            return 5;
        else
            return 6;
    }
    int rankCount(int stars)
    {
        if (stars < 80)
            return 0;
        else if (stars < 160)
            return 1;
        else if (stars < 240)
            return 2;
        else if (stars < 320)
            return 3;
        else if (stars < 400)
            return 4;
        else return 5;
    }

    void ChangeColor(int color)
    {
        if (color < 9)
        {
            CharacterS.setPrimaryColor(color);
            RebuildClone();
        }
        else if (color >= 9 && color < 18)
        {
			CharacterS.setSecondaryColor(color-9);
            RebuildClone();
        }
        else
        {
			CharacterS.setSkinColor(currentType, color-9);
            RebuildClone();
        }
        print("secondary color " + CharacterS.getSecondaryColor());
        Lobby.renderer.materials[2].color = builder.GetColorCode(CharacterS.getPrimaryColor());
        Lobby.renderer.materials[5].color = builder.GetColorCode(CharacterS.getSecondaryColor());
        Wall.renderer.materials[5].color = builder.GetColorCode(CharacterS.getPrimaryColor());
    }

    void SetSkinColor()     //Changes the Heavy/Medium/Light package skin intreface
    {
        int skinColor = CharacterS.getSkinColor("H");
        Heavy.renderer.materials[0].color = builder.GetColorCode(skinColor);
        Heavy.renderer.materials[2].color = builder.GetColorCode(skinColor);
        skinColor = CharacterS.getSkinColor("M");
        Medium.renderer.materials[1].color = builder.GetColorCode(skinColor);
        Medium.renderer.materials[2].color = builder.GetColorCode(skinColor);
        skinColor = CharacterS.getSkinColor("L");
        Light.renderer.materials[2].color = builder.GetColorCode(skinColor);
        Light.renderer.materials[3].color = builder.GetColorCode(skinColor);


    }

    void RebuildClone()
    {
        builder.unbuild(currentType, CharacterS, clone);
        Destroy(clone.gameObject);
        clone = builder.build(currentType, CharacterS, "menu");
        clone.transform.position = spawnSocket.transform.position;
        clone.transform.rotation = cloneRot;
        SetLayerRecursively(clone, 9);

    }

    void cloneRotation(Touch thisTouch) //We rotate the clone across the Y axis in Gym2 menu
    {
        clone.transform.Rotate(new Vector3(0, -thisTouch.deltaPosition.x, 0), Space.World);
        cloneRot = clone.transform.rotation;

    }


    string GetCurrentPlayer()   //returns string representing the current packages, or "No_Player" if none is set
    {
        if (PlayerPrefs.HasKey("Current_Player"))
        {
            return PlayerPrefs.GetString("Current_Player");
        }
        else
            return "No_Player";
    }

    void Cleaner() //Called before SetMenuState, lastOne is the "old" menuState
    {
        switch (lastOne)
        {
            case "lobby":
                btnPlay.enabled = false;
                btnSettings.enabled = false;
                carrotL.enabled = false;
                carrotR.enabled = false;
                moneyBar.enabled = false;
                carrotR.enabled = false;
                cash.enabled = false;
                carrotL.enabled = false;
                banner.enabled = false;
                DSHelmet.enabled = false;
                DSPlayer.enabled = false;
                builder.unbuild(currentType, CharacterS, clone);
                Destroy(clone.gameObject);
                Destroy(cloneHelmet.gameObject);
                break;

            case "gym":
                cash.enabled = false;
                moneyBar.enabled = false;
                carrotLobby.enabled = false;

                break;

            case "gym2":
                backDropStats.enabled = false;
                btnSelect.enabled = false;
                btnCancel.enabled = false;
                btnToggle.enabled = false;
                TitleCard.enabled = false;
                RankCard.enabled = false;
                statStrength.enabled = false;
                statAgility.enabled = false;
                statSpeed.enabled = false;
                btnToggle.enabled = false;
                builder.unbuild(currentType, CharacterS, clone);
                Destroy(clone.gameObject);
                
                trophies.enabled = false;
                StatsColors.enabled = false;
                DropArrow.enabled = false;
                break;


            case "equip":
                break;

            default:
                break;
        }

        clean = true;
    }

	public void setOptionsOff() {
		optionsOn= false;
	}
	
	public void SetSound()
	{
		if(!PlayerPrefs.HasKey("musicOn"))
		{
			print("no music key");
			PlayerPrefs.SetString("musicOn","on");
			PlayerPrefs.SetString("sfxOn","on");
		}
			
		
		if(PlayerPrefs.GetString("musicOn")=="on")
			this.music.mute=false;

		else
			this.music.mute=true;
		
		if(PlayerPrefs.GetString("sfxOn")=="on")
			this.button.mute=false;
		else
			this.button.mute=true;
	
	}
	
	public void PlayPing()		//This is for the button PING
			
	{
		button.Play();
	}
	private void ScaleMoneyBar()
	{
		float holder=(cash.text.Length-3)*(MoneyM);
		moneyBar.pixelInset = new Rect(moneyX-holder, moneyBar.pixelInset.y, moneyBar.pixelInset.width, moneyBar.pixelInset.height);
	}

    //device size handling begins here
    void SetDevice() {
        modifier = ToolBox.SetDevice();
        GUITexture[] guiTexturesInScene = FindObjectsOfType(typeof(GUITexture)) as GUITexture[];
        for (int i = 0; i < guiTexturesInScene.Length; i++) {
            guiTexturesInScene[i] = ToolBox.DrinkMe(guiTexturesInScene[i], modifier);
        }

        swatchX *= modifier;
        primaryY *= modifier;
        secondaryY *= modifier;
        skinY *= modifier;
        swatchSize *= modifier;
        minSwipe *= modifier;
        MoneyM *= modifier;
        moneyX *= modifier;
        spawnSocket.transform.localPosition = new Vector3(spawnSocket.transform.localPosition.x * aspectRatio,
                            spawnSocket.transform.localPosition.y, spawnSocket.transform.localPosition.z);

        GUIText[] guiTextInScene = FindObjectsOfType(typeof(GUIText)) as GUIText[];
        for (int i = 0; i < guiTextInScene.Length; i++) {
            guiTextInScene[i] = ToolBox.ScaleFont(guiTextInScene[i], modifier);
        }

        string aspectRatioName = ToolBox.GetAspectRatioString();
 
        if (aspectRatioName == "16x9") {
            primaryY -= (50 * modifier);
            secondaryY -= (50 * modifier);
            skinY -= (50 * modifier);
            DropArrow.pixelInset = new Rect(DropArrow.pixelInset.x * .9f, DropArrow.pixelInset.y * .9f, DropArrow.pixelInset.width, DropArrow.pixelInset.height);
            carrotL.pixelInset = new Rect(carrotL.pixelInset.x * .88f, carrotL.pixelInset.y * .88f, carrotL.pixelInset.width * .88f, carrotL.pixelInset.height * .88f);
            carrotR.pixelInset = new Rect(carrotR.pixelInset.x * .88f, carrotR.pixelInset.y * .88f, carrotR.pixelInset.width * .88f, carrotR.pixelInset.height * .88f);
            carrotLobby.pixelInset = new Rect(carrotLobby.pixelInset.x * .88f, carrotLobby.pixelInset.y * .88f, carrotLobby.pixelInset.width * .88f, carrotLobby.pixelInset.height * .88f);
            moneyBar.pixelInset = new Rect(moneyBar.pixelInset.x, moneyBar.pixelInset.y * .95f, moneyBar.pixelInset.width * .95f, moneyBar.pixelInset.height * .95f);
            cash.pixelOffset = new Vector2(cash.pixelOffset.x, cash.pixelOffset.y * .95f);
            DSPlayer.pixelInset = new Rect(DSPlayer.pixelInset.x * .6f, DSPlayer.pixelInset.y * .6f, DSPlayer.pixelInset.width * .6f, DSPlayer.pixelInset.height * .6f);
            DSHelmet.pixelInset = new Rect(DSHelmet.pixelInset.x * .8f, DSHelmet.pixelInset.y * .8f, DSHelmet.pixelInset.width * .8f, DSHelmet.pixelInset.height * .8f);

        }
        else if (aspectRatioName == "16x10") {
            primaryY -= (32 * modifier);
            secondaryY -= (32 * modifier);
            skinY -= (32 * modifier);
            MoneyM *= .7f;

            DropArrow.pixelInset = new Rect(DropArrow.pixelInset.x * .9f, DropArrow.pixelInset.y * .9f, DropArrow.pixelInset.width, DropArrow.pixelInset.height);
            carrotL.pixelInset = new Rect(carrotL.pixelInset.x * .83f, carrotL.pixelInset.y * .83f, carrotL.pixelInset.width * .83f, carrotL.pixelInset.height * .83f);
            carrotR.pixelInset = new Rect(carrotR.pixelInset.x * .83f, carrotR.pixelInset.y * .83f, carrotR.pixelInset.width * .83f, carrotR.pixelInset.height * .83f);
            carrotLobby.pixelInset = new Rect(carrotLobby.pixelInset.x * .83f, carrotLobby.pixelInset.y * .83f, carrotLobby.pixelInset.width * .83f, carrotLobby.pixelInset.height * .83f);
            moneyBar.pixelInset = new Rect(moneyBar.pixelInset.x, moneyBar.pixelInset.y * .95f, moneyBar.pixelInset.width * .95f, moneyBar.pixelInset.height * .95f);
            cash.pixelOffset = new Vector2(cash.pixelOffset.x, cash.pixelOffset.y * .95f);

            btnSelect.pixelInset = new Rect(btnSelect.pixelInset.x, btnSelect.pixelInset.y + (15 * modifier), btnSelect.pixelInset.width, btnSelect.pixelInset.height);
            btnToggle.pixelInset = new Rect(btnToggle.pixelInset.x, btnToggle.pixelInset.y + (15 * modifier), btnToggle.pixelInset.width, btnToggle.pixelInset.height);
            btnCancel.pixelInset = new Rect(btnCancel.pixelInset.x, btnCancel.pixelInset.y + (15 * modifier), btnCancel.pixelInset.width, btnCancel.pixelInset.height);

            DSPlayer.pixelInset = new Rect(DSPlayer.pixelInset.x * .8f, DSPlayer.pixelInset.y * .8f, DSPlayer.pixelInset.width * .8f, DSPlayer.pixelInset.height * .8f);
            DSHelmet.pixelInset = new Rect(DSHelmet.pixelInset.x * .8f, DSHelmet.pixelInset.y * .8f, DSHelmet.pixelInset.width * .8f, DSHelmet.pixelInset.height * .8f);
        }
        else if (aspectRatioName == "4x3") {
            primaryY += (42 * modifier);
            secondaryY += (42 * modifier);
            skinY += (42 * modifier);
            spawnSocket.transform.localPosition -= new Vector3(0, .1f, 0);

           

            DropArrow.pixelInset = new Rect(DropArrow.pixelInset.x, DropArrow.pixelInset.y * 1.1f, DropArrow.pixelInset.width, DropArrow.pixelInset.height);
            carrotL.pixelInset = new Rect(carrotL.pixelInset.x, carrotL.pixelInset.y * 1.35f, carrotL.pixelInset.width, carrotL.pixelInset.height);
            carrotR.pixelInset = new Rect(carrotR.pixelInset.x, carrotR.pixelInset.y * 1.35f, carrotR.pixelInset.width, carrotR.pixelInset.height);
            carrotLobby.pixelInset = new Rect(carrotLobby.pixelInset.x * 1.35f, carrotLobby.pixelInset.y * 1.35f, carrotLobby.pixelInset.width * 1.35f, carrotLobby.pixelInset.height * 1.35f);
        }

    }



}
