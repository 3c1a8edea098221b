/*
 * Drives the options overlay. On Awake it uses the scene name to decide whether it runs inside a
 * play or in the menu, shows its buttons with the music and SFX states read from PlayerPrefs, then
 * rescales them through ToolBox. Taps come in through tapped or inGameTapped and all go to
 * hitTest. hitTest toggles and saves the two settings and has SoundManager or GUIHandler reapply
 * sound. On close it unpauses the play or returns the menu to the lobby, then destroys its own
 * GameObject. Update clears a short debounce flag so that one held touch cannot flip a setting
 * repeatedly.
 */
using UnityEngine;

/// <summary>
/// Options overlay used both in the "menu" scene and in play scenes. In a play scene it talks to
/// InGameButtons and SoundManager; in the menu scene it talks to GUIHandler.
/// </summary>
public class OptionsMenu : MonoBehaviour {

	public GUITexture backSettings;
	public GUITexture BtnMusic;
	public GUITexture BtnMenu;
	public GUITexture BtnSFX;
	public GUITexture BtnSelect;
	public GUIText gameText;

	/// <summary>
	/// These mirror the "musicOn" and "sfxOn" PlayerPrefs strings: displaySettingsMenu loads them
	/// and hitTest flips them.
	/// </summary>
	private bool musicOn;
	private bool sfxOn;

	public Texture on;
	public Texture off;

	private InGameButtons buttons;
	private SoundManager sounds;
	private bool inGame;
	
	private GUIHandler guiH;

	/// <summary>
	/// This is a debounce flag, set after a music or SFX toggle and cleared by Update after 15
	/// frames; while it is set, both toggle buttons ignore taps.
	/// </summary>
	private bool justHit;
	private string loadedLevel;

	private int timer;

	// Use this for initialization
	void Awake () {
		timer = 0;

		// Any scene other than "menu" counts as in-game. Its name is expected to be
		// "<game>_<play>", and the first character kept in loadedLevel picks the game, with "0"
		// meaning practice.
		if(Application.loadedLevelName == "menu"){
			inGame = false;
			guiH = Camera.main.GetComponent<GUIHandler>();
		}else{
			inGame = true;
			loadedLevel = Application.loadedLevelName[0].ToString();
			buttons = GameObject.Find ("Overseer").GetComponent<InGameButtons>();
			sounds = Camera.main.GetComponent<SoundManager>();
		}
		// displaySettingsMenu runs first, on the references assigned in the scene; SetDevice then
		// replaces each GUI field with what ToolBox returns for the device value.
		displaySettingsMenu ();
		SetDevice ();
	}

	public void inGameTapped(Vector2 touch){
		hitTest (touch);
	}

	public void tapped (Vector2 touch)
	{
		hitTest (touch);
	}

	/// <summary>
	/// The close button is checked first and returns at once because the object is destroyed there.
	/// The music, SFX and menu checks are separate ifs, so one touch can reach more than one of
	/// them.
	/// </summary>
	private void hitTest(Vector2 touch){
		if (BtnSelect.HitTest (touch)) {
			if(inGame){
				GameController.paused = false;
				hideSettingsMenu ();
				buttons.show ();
				sounds.PlayPing();
				Destroy (this.gameObject);
			}else{
				guiH.setOptionsOff();
				hideSettingsMenu ();
				guiH.AssignMenuState("lobby");
				guiH.PlayPing();
				Destroy (this.gameObject);
			}
			return;
		}
		if(BtnMusic.HitTest (touch)){
			print ("justHit = "+justHit);
			if(!justHit){
				musicOn = !musicOn;
				if(musicOn){
					BtnMusic.texture = on;
					PlayerPrefs.SetString("musicOn","on"); PlayerPrefs.Save();
				}else{
					BtnMusic.texture = off;
					PlayerPrefs.SetString("musicOn","off"); PlayerPrefs.Save();
				}
				if(inGame){
					sounds.SetSound();
					sounds.PlayPing();
				}else{
					guiH.SetSound();
					guiH.PlayPing();
				}
				// Once this is set, an SFX hit in the same touch is also ignored.
				justHit = true;
			}
		}
		if(BtnSFX.HitTest (touch)){
			print ("justHit = "+justHit);
			if(!justHit){
				sfxOn = !sfxOn;
				if(sfxOn)
				{
					BtnSFX.texture = on;
					PlayerPrefs.SetString("sfxOn","on"); PlayerPrefs.Save();
				}else{
					BtnSFX.texture = off;
					PlayerPrefs.SetString("sfxOn","off"); PlayerPrefs.Save();
				}
				if(inGame){
					sounds.SetSound();
					sounds.PlayPing();
				}else{
					guiH.SetSound();
					guiH.PlayPing();
				}
				justHit = true;
			}
		}
		// This only runs in a play. It records "true:" plus the scene's first character under
		// "fromGame", unpauses, and asks a new Loader instance to load the lobby; this overlay is
		// not destroyed here.
		if(BtnMenu.HitTest (touch) && inGame){
			string game = Application.loadedLevelName[0].ToString();
			PlayerPrefs.SetString("fromGame","true:" + game);
			GameController.paused = false;
			Transform loader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
			loader.GetComponent<LoadScene>().loadLobby();
			sounds.PlayPing();
		}
	}

	private void Update(){
		if(justHit){
			timer++;
			// The wait is counted in frames rather than seconds, so at 60 fps it lasts a quarter
			// of a second.
			if(timer >= 15){
				print ("done waiting");
				justHit = false;
				timer = 0;
			}
		}
	}

	public	void displaySettingsMenu(){
		backSettings.enabled = true;

		if(inGame){
			BtnMenu.enabled = true;
			gameText.enabled = true;
			updateGameText();
		}else{
			BtnMenu.enabled = false;
			gameText.enabled = false;
		}

		BtnMusic.enabled = true;
		// A missing key reads as an empty string, so a setting counts as off until it has been
		// saved as "on".
		if(PlayerPrefs.GetString("musicOn") == "on"){
			musicOn = true;
			BtnMusic.texture = on;
		}else{
			musicOn = false;
			BtnMusic.texture = off;
		}
		BtnSFX.enabled = true;
		if(PlayerPrefs.GetString("sfxOn") == "on"){
			sfxOn = true;
			BtnSFX.texture = on;
		}else{
			sfxOn = false;
			BtnSFX.texture = off;
		}

		BtnSelect.enabled = true;
	}

	/// <summary>
	/// Splits the scene name at the first '_' into a game number and a zero-based play index. The
	/// name must contain '_' and both parts must parse as integers. For "2_7", prefix is 2 and
	/// suffix is 8, giving "GAME 2  /  QT2  /  PLAY 3"; in practice, "0_4" shows "PRACTICE 5".
	/// </summary>
	public void updateGameText(){
		string s = Application.loadedLevelName;
		int length = s.Length;

		char[] c;
		string begin = string.Empty;
		string end = string.Empty;

		c = s.ToCharArray ();
		int i = 0;
		while(c[i].ToString() != "_"){
			begin+=c[i].ToString();
			i++;
		}
		i++;
		while(i < length){
			end+=c[i].ToString();
			i++;
		}
		int prefix = int.Parse (begin);
		int suffix = int.Parse (end)+1;

		if(inGame){
			if(loadedLevel == "0"){
				gameText.text = "PRACTICE "+suffix;
			}else{
				gameText.text = "GAME "+(prefix)+"  /  QT"+nearestQuarter(suffix)+"  /  PLAY "+nearestFive(suffix);
			}
		}else{
			gameText.enabled = false;
		}
	}

	/// <summary>
	/// Maps a one-based play number to its quarter in blocks of five: 1–5 give 1, 6–10 give 2,
	/// 11–15 give 3, and 16 or more give 4.
	/// </summary>
	private int nearestQuarter(int i){
		if(i < 6){
			return 1;
		}else if(i < 11 && i > 5){
			return 2;
		}else if(i < 16 && i > 10){
			return 3;
		}else if(i > 15){
			return 4;
		}
		return 0;
	}

	/// <summary>
	/// Returns the position within that block of five, e.g. 8 gives 3 and 16 gives 1.
	/// </summary>
	private int nearestFive(int i){
		if(i < 6){
			return i;
		}else if(i < 11 && i > 5){
			return i-5;
		}else if(i < 16 && i > 10){
			return i-10;
		}else if(i > 15){
			return i-15;
		}
		return 0;
	}

	public void hideSettingsMenu(){
		backSettings.enabled = false;
		
		BtnMusic.enabled = false;
		BtnMenu.enabled = false;
		BtnSFX.enabled = false;
		BtnSelect.enabled = false;
		gameText.enabled = false;
	}

	private void SetDevice(){
		float value = ToolBox.SetDevice();

		backSettings = ToolBox.DrinkMe(backSettings,value);
		BtnMusic = ToolBox.DrinkMe(BtnMusic,value);
		BtnMenu = ToolBox.DrinkMe(BtnMenu,value);
		BtnSFX = ToolBox.DrinkMe(BtnSFX,value);
		BtnSelect = ToolBox.DrinkMe(BtnSelect,value);

		gameText = ToolBox.ScaleFont(gameText,value);
	}

	/// <summary>
	/// These return the state as last loaded or toggled; they do not re-read PlayerPrefs.
	/// </summary>
	public bool getMusicOn(){
		return musicOn;
	}

	public bool getSFXOn(){
		return sfxOn;
	}
}
