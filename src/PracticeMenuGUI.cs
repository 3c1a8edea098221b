/*
 * Shows the end-of-practice result panel and handles its buttons. Each pseudoUpdate call reads the
 * failed flag from PlayerPrefs, redraws the background and texts, and passes a new single touch to
 * tapHandler. On success it credits a fixed reward once through moneyData, then animates the
 * earned amount followed by the running cash total; on failure it shows zero and hides the next
 * button. The practice number is parsed from the LastPlay preference, and each button spawns a
 * Loader prefab whose LoadScene replays, returns to the lobby or loads the next scene.
 */
using UnityEngine;

public class PracticeMenuGUI : MonoBehaviour {

	// buttons
	public GUITexture btnReplay;
	public GUITexture btnMenu;
	public GUITexture btnNext;
	public GUITexture behindGUI;

	// texts
	public GUIText gameText;
	public GUIText moneyText;

	// game and play variables
	private int gameNumberInt;
	private int playNumberInt;

    // scripts
	private SoundManager sounds;
	private OptionsMenu optionsMenu;
	private ScoreOverlord scoreOverlord;
	private PlayHandler playHandler;
	private moneyData Money;

    // variables used for tallying and feedback
	private int failed;
	private bool tallyed;
	private float moneyEarned;
	private float moreMoney;
	private float totalMoney;
	/// <summary>
	/// The reward credited on success, which is also the count-up rate per second, so each tally
	/// takes about one second.
	/// </summary>
	private float earned = 10;
	private int currentCash;
	/// <summary>
	/// Counts success-path calls; the total-cash tally starts once it reaches 90.
	/// </summary>
	private int timer;
	private bool added;
	
	// Use this for initialization
	void Start () 
	{
		sounds = Camera.main.GetComponent<SoundManager> ();
		// currentCash is read before any reward is added, so totalMoney is that value plus earned.
		Money = gameObject.AddComponent<moneyData> ();
		currentCash = Money.getCurrentCash ();

		optionsMenu = GetComponent<OptionsMenu> ();
		playHandler = GetComponent<PlayHandler> ();
		SetDevice ();
		added = false;

	}

	// called from PlayHandler after score is updated
	public void pseudoUpdate ()
	{
		// failed = 0 success, failed = 1 fail
		failed = PlayerPrefs.GetInt ("failed");
		updateGUI ();
		DisplayMenu ();

		if (Input.touchCount == 1) 
		{
			// Only the Began phase of a lone touch is handled, so holding a finger does not repeat
			// taps.
			if (Input.GetTouch (0).phase == TouchPhase.Began) 
			{
				Vector2 tapPosition = Input.GetTouch (0).position;
				tapHandler (tapPosition);
			}
		} 
	}

	// unlock play based on games passed
	private void UnlockNextLevel (int game, int play)
	{
		// Example: game 2, play 3 writes the key "play _2_4" with value 0.
		string preferences = "play _" + game + "_" + (play + 1);
		PlayerPrefs.SetInt (preferences, 0);
	}

    // update the behind gui based on fail/win state
	private void updateGUI ()
	{
		UpdateGame ();
		if (failed == 1)
		{
			behindGUI.texture = Resources.Load("GUI/Backgrounds/Back_Practice_Fail") as Texture;
			gameText.enabled = true;
			moneyText.text = "EARNED $0";

		}
		else
		{
			behindGUI.texture = Resources.Load("GUI/Backgrounds/Back_Practice_Success") as Texture;
			gameText.enabled = true;

			// add money obtained from winning the game
			if (added == false)
			{
				// updateGUI runs on every call, so added keeps the reward from being credited more
				// than once.
				Money.addCash((int)earned);	// add the money earned from winning
				added = true;
			}

			print (currentCash+"<>---||---<>");
			totalMoney = currentCash + earned;
			timer++;

			tallyScore();			

		}
	}

    // tally score after obtaining game win. Simple UI score display
	private void tallyScore ()
	{
		if (tallyed == false) 
		{
			if (moneyEarned < earned)
			{
				// Grows by earned per second and is clamped so the displayed value stops exactly
				// at earned.
				moneyEarned += earned*Time.deltaTime;


				if (moneyEarned > earned) 
				{moneyEarned = earned;}
				
				moneyText.text = "EARNED $ "+Mathf.Round (moneyEarned);
			}
			
			if (moneyEarned >= earned)
			{
				// The total count-up starts from the cash held before the reward.
				moreMoney = currentCash;
				tallyed = true;
			}
		}
		
		if ((tallyed == true) && (timer >= 90))
		{
			if (moreMoney < totalMoney) 
			{
				moreMoney += earned*Time.deltaTime;
				if (moreMoney > totalMoney) 
				{moreMoney = totalMoney;}
				if (moreMoney >= 1000000)
				{
					// Example: 1234567 becomes 1.234567, is rounded to three decimals as 1.235,
					// and is shown as "TOTAL $ 1.235M".
					float million = moreMoney/1000000;
					million = Mathf.Round (million*1000)/1000;
					moneyText.text = "TOTAL $ "+ (million)+"M";
				}
				else 
				{moneyText.text = "TOTAL $ "+Mathf.Round (moreMoney);}
				
				if (moreMoney >= 1000000)
				{
					float million = moreMoney/1000000;
					million = Mathf.Round (million*1000)/1000;
					moneyText.text = "TOTAL $ "+ (million)+"M";
				}
				else 
				{moneyText.text = "TOTAL $ "+Mathf.Round (moreMoney);}
				
			}
			else if (totalMoney >= 1000000)
			{
				float million = totalMoney/1000000;
				million = Mathf.Round (million*1000)/1000;
				moneyText.text = "TOTAL $ "+ (million)+"M";
			}
			else 
			{moneyText.text = "TOTAL $ "+totalMoney;}
		}
	}
		
	private void UpdateGame ()
	{
		// Expects the form game_play; for example, "3_2" gives game 3 and displays Practice 3. A
		// value with no underscore runs the first loop past the end and throws.
		string pref = PlayerPrefs.GetString ("LastPlay");
		int length = pref.Length;
		char[] lastPlayArray;
		string game = string.Empty;
		string play = string.Empty;
		
		lastPlayArray = pref.ToCharArray();
		
		int i = 0;
		for(; lastPlayArray[i].ToString() != "_"; i++)
		{
			game += lastPlayArray[i].ToString();
		}
		i++;
		for(; i < length; i++)
		{
			play += lastPlayArray[i].ToString();
		}
		
		gameNumberInt = int.Parse (game);
		// The stored play number is one less than the number displayed.
		playNumberInt = (int.Parse (play)) +1;
		gameText.text = "Practice " + playNumberInt;
	}

    // button presses
    //--------------------------------------
	public void tapHandler (Vector2 touch)
	{
		// replays the game
		if (btnReplay.HitTest (touch)) 
		{
			sounds.PlayPing();
			Transform levelLoader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform,
			                                    new Vector3(0,0,0), Quaternion.identity) as Transform;
			levelLoader.GetComponent<LoadScene>().loadLastPlay();
		}
		// returns to lobby
		if (btnMenu.HitTest (touch)) 
		{
			sounds.PlayPing();

			PlayerPrefs.Save();
			// Only the first character of LastPlay is taken as the game number.
			string game = PlayerPrefs.GetString("LastPlay")[0].ToString();
			PlayerPrefs.SetString("fromGame","true:"+game);
			Transform levelLoader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform,
			                                    new Vector3(0,0,0), Quaternion.identity) as Transform;
			levelLoader.GetComponent<LoadScene>().loadLobby();
			// Returning here keeps a tap that also falls on the next button from loading a second
			// scene.
			return;
		}
		// play next game
		if (failed == 0) 
		{
			// The next button responds only after a successful practice.
			if (btnNext.HitTest (touch)) 
			{
				sounds.PlayPing ();
				
				Transform levelLoader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform,
				                                    new Vector3(0,0,0), Quaternion.identity) as Transform;
				levelLoader.GetComponent<LoadScene>().loadNextScene();
			}
		}
	}
    //-------------------------------------------

	// display the menu GUI for this menu
	private void DisplayMenu()
	{
		behindGUI.enabled = true;
		btnReplay.enabled = true;
		btnMenu.enabled = true;
		moneyText.enabled = true;
		
		if (failed == 0)
			btnNext.enabled = true;
		else btnNext.enabled = false;
	}

	private void SetDevice ()
	{
		float yscale = ToolBox.SetDevice();

		//all GUITextures and GUITexts must be handled differently, since GUIText scale parameter
		//is not a Vector3, but rather a single value.
		GUITexture[] guiTextures = FindObjectsOfType (typeof(GUITexture)) as GUITexture[];
		for (int i=0; i<guiTextures.Length; i++)
		{
			guiTextures[i] = ToolBox.DrinkMe(guiTextures[i], yscale);
		}
		
		GUIText[] guiTexts = FindObjectsOfType (typeof(GUIText)) as GUIText[];
		for (int i=0; i<guiTexts.Length; i++)
		{
			guiTexts[i] = ToolBox.ScaleFont(guiTexts[i], yscale);
		}
	}
	
	void Cleaner ()
	{
		btnReplay.enabled = false;
		btnMenu.enabled = false;
		// The next button is hidden only when it could have been shown, that is, after a success.
		if (failed == 0) btnNext.enabled = false;
	}
}
