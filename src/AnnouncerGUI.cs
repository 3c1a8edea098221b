/*
 * Drives the results screen shown after a play. Start reads the outcome from PlayerPrefs (time,
 * yards, rank, the failed flag and the LastPlay key), scales the GUI for the device and fills the
 * texts and star texture. It also credits the earned cash and decides which buttons show. On
 * success, Update counts the money up on screen: first the play's earnings, then, three seconds
 * after load, the new total. Each frame it routes a single new touch to the buttons, which save
 * prefs and start a loader for replay, the lobby or the next play.
 */
using UnityEngine;

public class AnnouncerGUI : MonoBehaviour {
	string style,levelName;

	public GUITexture btnReplay;
	public GUITexture btnMenu;
	public GUITexture btnNext;
	public GUITexture names;

	public GUITexture behindGUI;
	public GUITexture starsTexture;

	public GUIText gameText;
	public GUIText timeText;
	public GUIText yardsText;
	public GUIText moneyText;

	float earned, time;

	int yards, rank, levelNumber1, levelNumber2;
	public AudioSource button;

	moneyData moneyInfo;
	int gameNumberInt, playNumberInt;
	ScoreOverlord scoreOverlord;

	int failed;

	/// <summary>
	/// tallyed marks that the earnings count-up has finished; moreMoney then counts from
	/// currentCash toward totalMoney.
	/// </summary>
	bool tallyed;
	float moneyEarned;
	float moreMoney, totalMoney;
	int currentCash;

	bool added;

	int bestRank;

	// Use this for initialization
	void Start () {
		added = false;
		moneyInfo = GetComponent<moneyData>();

		style = PlayerPrefs.GetString("style");
		time = PlayerPrefs.GetFloat("time");

		yards = PlayerPrefs.GetInt("yards");
		
		rank = PlayerPrefs.GetInt("rank");
		bestRank = PlayerPrefs.GetInt("play_"+PlayerPrefs.GetString("LastPlay"));

		failed = PlayerPrefs.GetInt("failed");

		currentCash = moneyInfo.getCurrentCash ();

		// Must come before the GUI update and calculateEarned, which both read the game and play
		// numbers parsed here.
		SetGameAndPlay ();
		SetDevice();

		FormatTime();
		FormatYards();
		FormatMoney ();
		updateRankTexture ();
		updateGUI ();

		// currentCash was read before calculateEarned credits the cash, so the total animates up
		// from the old balance.
		earned = calculateEarned();
		totalMoney = currentCash + earned;


		SeeButtons();

	}

	void Update () {
		if (failed == 0) {
			tallyScore ();
		}

		if (Input.touchCount==1)
		{
			if (Input.GetTouch(0).phase==TouchPhase.Began){
				Vector2 touch = Input.GetTouch(0).position;
				tapHandler(touch);
			}
		}

	}

	void FormatTime(){
		float minutes, seconds, hundredths;
		
		// Example: 75.5 seconds gives minutes 1, seconds 15 and hundredths 50, shown as 01'15"50.
		minutes = Mathf.Floor(time/60);
		seconds = Mathf.Floor(time - (minutes*60));
		hundredths = Mathf.Floor((time - Mathf.Floor(time)) * 100);
		
		string fMinutes,fSeconds, fHundredths;
		
		fMinutes = minutes.ToString();
		fSeconds = seconds.ToString();
		fHundredths = hundredths.ToString();
		
		if (minutes < 10f){
			fMinutes = "0" + minutes;
		}
		if (seconds < 10f){
			fSeconds = "0" + seconds;
		}
		if (hundredths < 10f){
			fHundredths = "0" + hundredths;
		}
		
		timeText.text = fMinutes + "'"+ fSeconds+"\""+fHundredths;		
	}	

	void FormatYards(){
		yardsText.text = yards.ToString();
	}

	void FormatMoney(){
		moneyText.text = "$ " + 0;
	}

	/// <summary>
	/// Also credits the cash after a successful play, once per screen, guarded by added.
	/// </summary>
	int calculateEarned () {

		// Example: game 2, play 8 and rank 3 give 2 * 0.2 * 75 + 10 = 40; the 10 is paid even at
		// rank 0.
		float score = playNumberInt/40f;
		earned = gameNumberInt*score*(rank*25) + 10f;

		if (!added && failed == 0) {
			moneyInfo.addCash((int)earned);
			added = true;
		}


		return (int)earned;
	}

	void tallyScore () {

		if (!tallyed) {
		
			behindGUI.texture = Resources.Load("GUI/Backgrounds/Back_PlaySuccessful") as Texture;
			
			if (moneyEarned<earned) {
			
				// Adds earned per second, so the figure reaches its target after about one second
				// of frames and is then clamped.
				moneyEarned+= earned*Time.deltaTime;
				
				if (moneyEarned > earned) {
					moneyEarned = earned;
				}
				
				moneyText.text = "$ " + Mathf.Round(moneyEarned).ToString ();
			}
			
			if (moneyEarned>=earned) {
				moreMoney = currentCash;
				tallyed = true;
			}
		}
		
		// The total stage waits until three seconds after level load and counts at the same rate
		// as the earnings.
		if (tallyed && Time.timeSinceLevelLoad>=3) {
			
			behindGUI.texture = Resources.Load("GUI/Backgrounds/Back_PlaySuccessful_Total") as Texture;
			
			if (moreMoney < totalMoney)
			{
				moreMoney+= earned*Time.deltaTime;
				
				if (moreMoney > totalMoney) {
					moreMoney = totalMoney;
				}

				
				// Amounts of a million or more show in millions to three places, so 1,234,567
				// reads $ 1.235M.
				if (moreMoney>= 1000000f) {
					float div = moreMoney/1000000;
					div = Mathf.Round(div*1000)/1000;
					moneyText.text = "$ " + div.ToString() + "M";
				} else {
					moneyText.text = "$ " + Mathf.Round (moreMoney).ToString ();
				}
			}
			else {
				behindGUI.texture = Resources.Load("GUI/Backgrounds/Back_PlaySuccessful_Total") as Texture;

				if (totalMoney >= 1000000f) {
					float div = totalMoney/1000000;
					div = Mathf.Round(div*1000)/1000;
					moneyText.text = "$ " + div.ToString() + "M";
				} else {
					moneyText.text = "$ " + totalMoney.ToString ();
				}
			}
		}
	}

	void updateRankTexture () {
		starsTexture.texture = Resources.Load ("GUI/Stars/Stars_" + rank) as Texture;
	}

	void updateGUI () {
		UpdateGameText();

		// A failed play hides time and yards and shows zero money, and Update skips the count-up
		// in that case.
		if (failed == 1) {
			behindGUI.texture = Resources.Load("GUI/Backgrounds/Back_PlayFailed") as Texture;

			gameText.enabled = true;
			timeText.enabled = false;
			yardsText.enabled = false;
			moneyText.enabled = true;
			moneyText.text = "$ " + 0;

		} else {

			behindGUI.texture = Resources.Load("GUI/Backgrounds/Back_PlaySuccessful") as Texture;

			gameText.enabled = true;
			timeText.enabled = true;
			yardsText.enabled = true;
			moneyText.enabled = true;

		}


	}

	void SetGameAndPlay () {

		// LastPlay is expected to hold digits, an underscore, then digits. The text before the
		// first underscore is the game and the rest is the zero-based play. Example: 2_7 gives
		// game 2 and play 8.
		string lastPlay = PlayerPrefs.GetString("LastPlay");

		int length = lastPlay.Length;
		char[] cArray;
		
		string game = string.Empty;
		string play = string.Empty;
		
		
		cArray = lastPlay.ToCharArray();
		
		int i = 0;
		while (cArray[i].ToString() != "_"){
			game += cArray[i].ToString();
			i++;
		}

		i++;

		while (i < length){
			play += cArray[i].ToString();
			i++;
		}

		gameNumberInt = int.Parse(game);
		playNumberInt = int.Parse(play) + 1;

	}

	void UpdateGameText () {
		gameText.text = "GAME " + gameNumberInt + "  /  QT" + nearestQuarter(playNumberInt) +"  /  PLAY " + nearestFive(playNumberInt) ;
	}

	/// <summary>
	/// Groups plays in fives: 1-5 is quarter 1, 6-10 quarter 2, 11-15 quarter 3, 16 and up quarter
	/// 4; play 8 shows QT2.
	/// </summary>
	int nearestQuarter (int i) {
		if (i< 6) {
			return 1;
		} else if (i<11 && i>5) {
			return 2;
		} else if (i<16 && i>10) {
			return 3;
		} else if (i>15) {
			return 4;
		}
		return 0;
	}

	/// <summary>
	/// Gives the play's number within its quarter: 8 gives 3 and 17 gives 2, while values below 6
	/// come back unchanged.
	/// </summary>
	int nearestFive (int i) {
		
		if (i< 6) {
			return i;
		} else if (i<11 && i>5) {
			return i-5;
		} else if (i<16 && i>10) {
			return i-10;
		} else if (i>15){
			return i-15;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Buttons are tested in the order replay, menu, next; next reacts only under the same
	/// condition SeeButtons uses to show it.
	/// </summary>
	public void tapHandler(Vector2 touch){
		if (btnReplay.HitTest(touch)) {
			PlayPing();
			PlayerPrefs.Save();
			Transform loader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0,0,0), Quaternion.identity) as Transform;
			loader.GetComponent<LoadScene>().loadLastPlay();

		} else if (btnMenu.HitTest(touch)) {
			PlayPing();
			PlayerPrefs.Save();

			// Only the first character of LastPlay is read as the game number. It is capped at 3
			// and passed to the lobby as true:N.
			string game = PlayerPrefs.GetString("LastPlay")[0].ToString();
			int gameNumber = int.Parse(game);
			if (gameNumber>3) {
				gameNumber = 3;
			}
			game = gameNumber.ToString();

			PlayerPrefs.SetString("fromGame", "true:"+game);
			Transform loader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0,0,0), Quaternion.identity) as Transform;
			loader.GetComponent<LoadScene>().loadLobby();
			
		} else if (failed==0 || bestRank>0) {
			if (btnNext.HitTest(touch)) {
				PlayPing();
				PlayerPrefs.Save();
				Transform loader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0,0,0), Quaternion.identity) as Transform;
				loader.GetComponent<LoadScene>().loadNextSceneFromAnnouncers();
			}
			
		}
		
	}

	void SeeButtons () {
		btnReplay.enabled = true;
		btnMenu.enabled = true;
		
		print ("bestRank = " + bestRank);
		
		if (failed==0 || bestRank>0) {
			btnNext.enabled = true;
		} else {
			btnNext.enabled = false;
		}
		
	}

	void SetDevice () {

		float deviceRatio = ToolBox.SetDevice();
		// Every GUITexture and GUIText in the scene is rescaled by the device ratio, not only this
		// screen's fields.
		GUITexture[] textures = FindObjectsOfType(typeof(GUITexture)) as GUITexture[];
		for (int i=0; i < textures.Length; i++)
		{
			textures[i] = ToolBox.DrinkMe(textures[i],deviceRatio);
		}

		GUIText[] texts = FindObjectsOfType(typeof(GUIText)) as GUIText[];
		for (int i=0; i < texts.Length; i++)
		{
			texts[i] = ToolBox.ScaleFont(texts[i],deviceRatio);
		}

		string aspectRatio = ToolBox.GetAspectRatioString (); 
		
		// Wider screens then lower the buttons (y times 0.9 for 16x10, 0.8 for 16x9) and shrink
		// the panel, stars and text offsets by 0.9 or 0.85.
		if (aspectRatio=="16x10") {
			btnMenu.pixelInset = new Rect(btnMenu.pixelInset.x, btnMenu.pixelInset.y*.9f, btnMenu.pixelInset.width, btnMenu.pixelInset.height);
			btnNext.pixelInset = new Rect(btnNext.pixelInset.x, btnNext.pixelInset.y*.9f, btnNext.pixelInset.width, btnNext.pixelInset.height);
			btnReplay.pixelInset = new Rect(btnReplay.pixelInset.x, btnReplay.pixelInset.y*.9f, btnReplay.pixelInset.width, btnReplay.pixelInset.height);
			
			behindGUI.pixelInset = new Rect(behindGUI.pixelInset.x*.9f, behindGUI.pixelInset.y*.9f, behindGUI.pixelInset.width*.9f, behindGUI.pixelInset.height*.9f);
			starsTexture.pixelInset = new Rect(starsTexture.pixelInset.x*.9f, starsTexture.pixelInset.y*.9f, starsTexture.pixelInset.width*.9f, starsTexture.pixelInset.height*.9f);
			
			gameText.pixelOffset = new Vector2(gameText.pixelOffset.x*.9f, gameText.pixelOffset.y*.9f);
			timeText.pixelOffset = new Vector2(timeText.pixelOffset.x*.9f, timeText.pixelOffset.y*.9f);
			yardsText.pixelOffset = new Vector2(yardsText.pixelOffset.x*.9f, yardsText.pixelOffset.y*.9f);
			moneyText.pixelOffset = new Vector2(moneyText.pixelOffset.x*.9f, moneyText.pixelOffset.y*.9f);
		} else if (aspectRatio=="16x9") {
			btnMenu.pixelInset = new Rect(btnMenu.pixelInset.x, btnMenu.pixelInset.y*.8f, btnMenu.pixelInset.width, btnMenu.pixelInset.height);
			btnNext.pixelInset = new Rect(btnNext.pixelInset.x, btnNext.pixelInset.y*.8f, btnNext.pixelInset.width, btnNext.pixelInset.height);
			btnReplay.pixelInset = new Rect(btnReplay.pixelInset.x, btnReplay.pixelInset.y*.8f, btnReplay.pixelInset.width, btnReplay.pixelInset.height);
			
			behindGUI.pixelInset = new Rect(behindGUI.pixelInset.x*.85f, behindGUI.pixelInset.y*.85f, behindGUI.pixelInset.width*.85f, behindGUI.pixelInset.height*.85f);
			starsTexture.pixelInset = new Rect(starsTexture.pixelInset.x*.85f, starsTexture.pixelInset.y*.85f, starsTexture.pixelInset.width*.85f, starsTexture.pixelInset.height*.85f);
			
			gameText.pixelOffset = new Vector2(gameText.pixelOffset.x*.85f, gameText.pixelOffset.y*.85f);
			timeText.pixelOffset = new Vector2(timeText.pixelOffset.x*.85f, timeText.pixelOffset.y*.85f);
			yardsText.pixelOffset = new Vector2(yardsText.pixelOffset.x*.85f, yardsText.pixelOffset.y*.85f);
			moneyText.pixelOffset = new Vector2(moneyText.pixelOffset.x*.85f, moneyText.pixelOffset.y*.85f);
		}
	}

	void Cleaner (){
		btnReplay.enabled = false;
		btnMenu.enabled = false;
		
		if (failed==0 || bestRank>0) {
			btnNext.enabled = false;
		}
	}


	void PlayPing () {
		// Sound plays only when the sfxOn pref is exactly "on".
		if (PlayerPrefs.GetString("sfxOn") == "on") {
			button.Play();
		}
	}
}
