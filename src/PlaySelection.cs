/*
 * Runs the play-selection screen: a horizontal row of game tiles plus up to 20 play sockets, each
 * textured with its play's star count or a locked image. FalseStart must run first; it wires the
 * sibling PlayHandler and GUIHandler, fills the socket and tile arrays, scales the layout for the
 * device and loads the stars. Taps and swipes change selectedGame and set graphicSlide, so
 * pseudoUpdate eases the tile row toward the new game while onNewGameSelection re-textures the
 * sockets. Tapping an unlocked socket spawns a Loader for that play, and leaving saves the viewed
 * game for next time.
 */
using UnityEngine;

public class PlaySelection : MonoBehaviour {

	private UnityEngine.Object[] GAMES;
	private UnityEngine.Object[] Plays;
	private UnityEngine.Object[] PlayNums;
	private UnityEngine.Object guides;

	public GUITexture p00;
	public GUITexture p01;
	public GUITexture p02;
	public GUITexture p03;
	public GUITexture p04;
	public GUITexture p05;
	public GUITexture p06;
	public GUITexture p07;
	public GUITexture p08;
	public GUITexture p09;
	public GUITexture p10;
	public GUITexture p11;
	public GUITexture p12;
	public GUITexture p13;
	public GUITexture p14;
	public GUITexture p15;
	public GUITexture p16;
	public GUITexture p17;
	public GUITexture p18;
	public GUITexture p19;
	public GUITexture back;
	public GUITexture bg;
	public GUITexture bgMask;
	public GUITexture game0;
	public GUITexture game1;
	public GUITexture game2;
	public GUITexture game3;
	public GUITexture game4;
	public Texture locked;

	public GUITexture qt1;
	public GUITexture qt2;
	public GUITexture qt3;
	public GUITexture qt4;

	private PlayHandler plays;
	private GUIHandler GUIH;

	private GUITexture[] playSockets = new GUITexture[20];
	private GUITexture[] games = new GUITexture[5];

	/// <summary>
	/// This is the number of games with star data; it bounds swiping and sets how many rows Loader
	/// reads into stars.
	/// </summary>
	private int gameCount = 4;

	private int selectedGame;
	// change this if a new game is added
	private int[,] stars = new int [4,20];

	/// <summary>
	/// Set whenever selectedGame changes; pseudoUpdate clears it once the row reaches its target.
	/// </summary>
	private bool graphicSlide;

	/// <summary>
	/// These are base sizes in pixels; SetDevice multiplies them by the device factor.
	/// </summary>
	private float gameWidth = 114;
	private float gameHeight = 111;
	private float gameSpacing = 10;

	private Vector2 gameInitialPosition = new Vector2(50,-288);
	/// <summary>
	/// Horizontal offset of the whole tile row; at 0, game 0 sits at gameInitialPosition.
	/// </summary>
	private float gamePositionModifier;
	/// <summary>
	/// Slide speed in pixels per second, set to a third of the screen width, e.g. 320 on a 960-wide
	/// screen.
	/// </summary>
	private int gameTranslationSpeed;

	/// <summary>
	/// While this is false, pseudoUpdate leaves the tile rectangles untouched.
	/// </summary>
	private bool display;

	/// <summary>
	/// Acts as the initializer and must be called before any other method, because every other path
	/// uses the arrays and components set here.
	/// </summary>
	public void FalseStart () {
		
		plays = GetComponent<PlayHandler>();
		GUIH  = GetComponent<GUIHandler>();

		playSockets[ 0] = p00;
		playSockets[ 1] = p01;
		playSockets[ 2] = p02;
		playSockets[ 3] = p03;
		playSockets[ 4] = p04;
		playSockets[ 5] = p05;
		playSockets[ 6] = p06;
		playSockets[ 7] = p07;
		playSockets[ 8] = p08;
		playSockets[ 9] = p09;
		playSockets[10] = p10;
		playSockets[11] = p11;
		playSockets[12] = p12;
		playSockets[13] = p13;
		playSockets[14] = p14;
		playSockets[15] = p15;
		playSockets[16] = p16;
		playSockets[17] = p17;
		playSockets[18] = p18;
		playSockets[19] = p19;

		games[0] = game0;
		games[1] = game1;
		games[2] = game2;
		games[3] = game3;
		games[4] = game4;

		gameTranslationSpeed = Screen.width/3;

		SetDevice ();

		short g = 5; // num of games
		Object[] list = new Object[5];
		Object[] list1 = new Object[5];
		for(short i = 0; i < g; i++){
			string s = "GUI/PlaySelection/Game/"+i.ToString();
			list[i] = Resources.Load(s);
		}
		for(short i = 0; i < 5; i++){
			string s = "GUI/PlaySelection/PlayGraphic/"+i.ToString();
			list1[i] = Resources.Load(s);
		}

		GAMES = list;
		// Loader fills and returns the same array, creating any missing save keys along the way.
		stars = plays.Loader(gameCount,stars);

		// Registers last viewed game from the save file
		if(PlayerPrefs.HasKey("PlaceInMenu") && selectedGame == 0){
			selectedGame = PlayerPrefs.GetInt("PlaceInMenu");
			graphicSlide = true;
		}
	}

	/// <summary>
	/// Sets the game and starts the slide, but leaves the socket textures to the next
	/// onNewGameSelection call, e.g. from displayPlaySelectionMenu.
	/// </summary>
	public void catchGame(int _game){
		selectedGame = _game;
		graphicSlide = true;
	}

	public void swipe (bool swipedRight){
		
		if(swipedRight){
			nextGame();
		}else{
			prevGame();
		}
	}

	public void tapped (Vector2 touch){

		// Practice (game 0) has only seven sockets, while the other games use all twenty;
		// LoadLevel itself refuses locked plays.
		if(selectedGame == 0){
			for(int i = 0; i < 7; i++){
				if(playSockets[i].HitTest (touch)){
					GUIH.PlayPing();
					LoadLevel (i, selectedGame);
				}
			}
		}else{
			for(int i = 0; i < 20; i++){
				if(playSockets[i].HitTest (touch)){
					GUIH.PlayPing();
					LoadLevel (i, selectedGame);
				}
			}
		}
		

		if(back.HitTest(touch)){
			GUIH.AssignMenuState("lobby");
			GUIH.PlayPing();
			hidePlaySelectionMenu ();
		}
		// Only game0 to game3 respond to taps, matching gameCount; game4 is drawn but cannot be
		// selected here.
		if(game0.HitTest (touch)){
			selectedGame = 0;
			graphicSlide = true;
			onNewGameSelection();
			GUIH.PlayPing();
		}
		if(game1.HitTest (touch)){
			selectedGame = 1;
			graphicSlide = true;
			onNewGameSelection();
			GUIH.PlayPing();
		}
		if(game2.HitTest (touch)){
			selectedGame = 2;
			graphicSlide = true;	
			onNewGameSelection();
			GUIH.PlayPing();
		}
		if(game3.HitTest (touch)){
			selectedGame = 3;
			graphicSlide = true;
			onNewGameSelection();
			GUIH.PlayPing();
		}
	}

	private void nextGame(){
		
		// Clamped at gameCount - 1, so swiping past the last game does nothing, as does swiping
		// back past the first.
		if(selectedGame < gameCount -1){
			selectedGame++;
			graphicSlide = true;
			onNewGameSelection();
		}
	}

	private void prevGame(){
		if(selectedGame > 0 ){
			selectedGame--;
			graphicSlide = true;
			onNewGameSelection();
		}
	}
	
	/// <summary>
	/// Steps are scaled by Time.deltaTime. The row moves toward target = -(gameWidth + gameSpacing)
	/// × selectedGame, e.g. -(114 + 10) × 2 = -248 for game 2 at unscaled size, and snaps exactly
	/// onto the target once it is within 10 pixels.
	/// </summary>
	public void pseudoUpdate(){
		if(graphicSlide){
			float target = (-gameWidth+-gameSpacing)*selectedGame;
			print("SPM "+target);
			if(gamePositionModifier != target){
				if(gamePositionModifier > target){
					gamePositionModifier -= gameTranslationSpeed*Time.deltaTime;
				}else{
					gamePositionModifier += gameTranslationSpeed*Time.deltaTime;
				}
			}

			short hopDist = 10;
			// The distance is truncated to short, so any gap below 10, fractional ones included,
			// ends the slide.
			short delta = (short)Mathf.Abs(gamePositionModifier - target);

			if(delta < hopDist){
				gamePositionModifier = target;
				graphicSlide = false;
			}


		}
		if(display){
			for(int i = 0; i < 5; i++){
				// The selected tile is full size and moved left by a tenth of its width. The
				// others are 80% size and raised by a tenth of the height. That keeps every tile
				// centred at slot x + 0.4 × width and on the same vertical middle.
				if(i == selectedGame){ // at most, only 1 game will be full size
					games[i].pixelInset = new Rect(
						gameInitialPosition.x - gameWidth*0.1f + ((gameWidth+gameSpacing)*i + gamePositionModifier),
						gameInitialPosition.y,
						gameWidth,
						gameHeight);
				}else{
					games[i].pixelInset = new Rect(
						gameInitialPosition.x + ((gameWidth+gameSpacing)*i + gamePositionModifier),
						gameInitialPosition.y + gameHeight*0.2f/2,
						gameWidth*0.8f,
						gameHeight*0.8f);
				}
			}
		}
	}

	/// <summary>
	/// Game 0 hides the quarter markers and shows seven practice graphics, "0-0" to "0-6". Other
	/// games show all 20 sockets, each textured by its position within a quarter and its stars. For
	/// example, socket 12 gives nearestFive(13) = 3, and with 2 stars it loads "3-2"; negative
	/// counts use the locked texture.
	/// </summary>
	private void onNewGameSelection(){
		if(selectedGame == 0){
			qt1.enabled = false;
			qt2.enabled = false;
			qt3.enabled = false;
			qt4.enabled = false;

			for(int i = 0; i < 20; i++){
				if(i < 7){
					playSockets[i].texture = Resources.Load("GUI/PlaySelection/PlayGraphic/0-"+i) as Texture;
				}else{
					playSockets[i].enabled = false;
				}
			}
		}else{
			qt1.enabled = true;
			qt2.enabled = true;
			qt3.enabled = true;
			qt4.enabled = true;
			for(int i = 0; i < 20; i++){
				playSockets[i].enabled = true;
				int starCount = stars[selectedGame,i];
				int graphiccode = nearestFive(i+1);
				if(starCount >= 0){
					playSockets[i].texture = Resources.Load ("GUI/PlaySelection/PlayGraphic/"+graphiccode.ToString()+"-"+starCount.ToString()) as Texture;
				}else{
					playSockets[i].texture = locked;
				}
			}
		}

	}

	/// <summary>
	/// Returns a one-based play's position within its block of five: 1–5 stay the same, 6–10 lose
	/// 5, 11–15 lose 10, and 16 or more lose 15.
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

	/// <summary>
	/// Enables every socket and tile; onNewGameSelection then disables or re-textures the sockets
	/// for the current game.
	/// </summary>
	public void displayPlaySelectionMenu(){
		display = true;
		playSockets[0].enabled = true;
		playSockets[1].enabled = true;
		playSockets[2].enabled = true;
		playSockets[3].enabled = true;
		playSockets[4].enabled = true;
		playSockets[5].enabled = true;
		playSockets[6].enabled = true;
		playSockets[7].enabled = true;
		playSockets[8].enabled = true;
		playSockets[9].enabled = true;
		playSockets[10].enabled = true;
		playSockets[11].enabled = true;
		playSockets[12].enabled = true;
		playSockets[13].enabled = true;
		playSockets[14].enabled = true;
		playSockets[15].enabled = true;
		playSockets[16].enabled = true;
		playSockets[17].enabled = true;
		playSockets[18].enabled = true;
		playSockets[19].enabled = true;

		bg.enabled = true;
		bgMask.enabled = true;
		back.enabled = true;
		game0.enabled = true;
		game1.enabled = true;
		game2.enabled = true;
		game3.enabled = true;
		game4.enabled = true;

		onNewGameSelection();
	}

	/// <summary>
	/// Hides every element and stores selectedGame under "PlaceInMenu", which FalseStart reads
	/// back.
	/// </summary>
	private void hidePlaySelectionMenu(){
		display = false;

		playSockets[ 0].enabled = false;
		playSockets[ 1].enabled = false;
		playSockets[ 2].enabled = false;
		playSockets[ 3].enabled = false;
		playSockets[ 4].enabled = false;
		playSockets[ 5].enabled = false;
		playSockets[ 6].enabled = false;
		playSockets[ 7].enabled = false;
		playSockets[ 8].enabled = false;
		playSockets[ 9].enabled = false;
		playSockets[10].enabled = false;
		playSockets[11].enabled = false;
		playSockets[12].enabled = false;
		playSockets[13].enabled = false;
		playSockets[14].enabled = false;
		playSockets[15].enabled = false;
		playSockets[16].enabled = false;
		playSockets[17].enabled = false;
		playSockets[18].enabled = false;
		playSockets[19].enabled = false;

		bg.enabled = false;
		bgMask.enabled = false;
		back.enabled = false;
		qt1.enabled = false;
		qt2.enabled = false;
		qt3.enabled = false;
		qt4.enabled = false;
		game0.enabled = false;
		game1.enabled = false;
		game2.enabled = false;
		game3.enabled = false;
		game4.enabled = false;

		PlayerPrefs.SetInt("PlaceInMenu", selectedGame);
	}
		
	/// <summary>
	/// Opens a play only when its star count is not negative. It passes "&lt;game&gt;_&lt;play&gt;"
	/// to LoadScene.loadPlay, e.g. "2_7" for game 2, socket 7.
	/// </summary>
	private void LoadLevel(int level, int selectedGame){
		if(stars[selectedGame,level] >= 0){
			Transform loader = Instantiate(Resources.Load("Loader", typeof(Transform)) as Transform, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
			loader.GetComponent<LoadScene>().loadPlay(selectedGame+"_"+level);
		}else{
			print("not unlocked yet");
		}
	}

	/// <summary>
	/// Scales tile size, spacing and start position by ToolBox's device factor; a factor of 2, for
	/// example, makes tiles 228 × 222. For the "16x9" and "16x10" aspect strings only, it then
	/// shifts the mask, back button and tile row in y and repositions the quarter markers and
	/// sockets. Any other aspect keeps the scene layout.
	/// </summary>
	private void SetDevice(){
		float value = ToolBox.SetDevice();

		gameHeight *= value;
		gameWidth *= value;
		gameSpacing *= value; 
		gameInitialPosition = new Vector2 (gameInitialPosition.x *value, gameInitialPosition.y*value);

		string aspectRatio = ToolBox.GetAspectRatioString();

		if(aspectRatio == "16x9"){
			bgMask.pixelInset = new Rect (bgMask.pixelInset.x,
			                              bgMask.pixelInset.y+ 50*value,
			                              bgMask.pixelInset.width,
			                              bgMask.pixelInset.height);

			back.pixelInset = new Rect (back.pixelInset.x,
			                              back.pixelInset.y+ 50*value,
			                              back.pixelInset.width,
			                              back.pixelInset.height);

			gameInitialPosition = new Vector2 (gameInitialPosition.x, gameInitialPosition.y + 50*value);

			// At 16x9 only y changes: the markers and sockets keep their x and size, and y is
			// multiplied by 0.44.
			qt1.pixelInset = new Rect (qt1.pixelInset.x,
			                          qt1.pixelInset.y*0.44f,
			                          qt1.pixelInset.width,
			                          qt1.pixelInset.height);

			qt2.pixelInset = new Rect (qt2.pixelInset.x,
			                           qt2.pixelInset.y*0.44f,
			                           qt2.pixelInset.width,
			                           qt2.pixelInset.height);

			qt3.pixelInset = new Rect (qt3.pixelInset.x,
			                           qt3.pixelInset.y*0.44f,
			                           qt3.pixelInset.width,
			                           qt3.pixelInset.height);

			qt4.pixelInset = new Rect (qt4.pixelInset.x,
			                           qt4.pixelInset.y*0.44f,
			                           qt4.pixelInset.width,
			                           qt4.pixelInset.height);

			foreach(GUITexture g in playSockets){
				g.pixelInset = new Rect (g.pixelInset.x,
				                         g.pixelInset.y*0.44f,
				                         g.pixelInset.width,
				                         g.pixelInset.height);
			}
			
		}else if(aspectRatio == "16x10"){
			bgMask.pixelInset = new Rect (bgMask.pixelInset.x,
			                              bgMask.pixelInset.y+ 54*value,
			                              bgMask.pixelInset.width,
			                              bgMask.pixelInset.height);
			back.pixelInset = new Rect (back.pixelInset.x,
			                            Mathf.Ceil(back.pixelInset.y+ 54*value),
			                            back.pixelInset.width,
			                              back.pixelInset.height);

			gameInitialPosition = new Vector2 (gameInitialPosition.x, gameInitialPosition.y + 50*value);
			int size = playSockets.Length;
			// At 16x10 the markers also scale x and size by 0.833, with y multiplied by 0.42; the
			// sockets scale x and size by 0.9 and y by 0.52.
			qt1.pixelInset = new Rect (qt1.pixelInset.x*0.833f,
			                          qt1.pixelInset.y*0.42f,
			                          qt1.pixelInset.width*0.833f,
			                          qt1.pixelInset.height*0.833f);

			qt2.pixelInset = new Rect (qt2.pixelInset.x*0.833f,
			                           qt2.pixelInset.y*0.42f,
			                           qt2.pixelInset.width*0.833f,
			                           qt2.pixelInset.height*0.833f);

			qt3.pixelInset = new Rect (qt3.pixelInset.x*0.833f,
			                           qt3.pixelInset.y*0.42f,
			                           qt3.pixelInset.width*0.833f,
			                           qt3.pixelInset.height*0.833f);

			qt4.pixelInset = new Rect (qt4.pixelInset.x*0.833f,
			                           qt4.pixelInset.y*0.42f,
			                           qt4.pixelInset.width*0.833f,
			                           qt4.pixelInset.height*0.833f);
			for(int i = 0; i < size; i++){
				playSockets[i].pixelInset = new Rect (playSockets[i].pixelInset.x*0.9f,
				                         playSockets[i].pixelInset.y*0.52f,
				                         playSockets[i].pixelInset.width*0.9f,
				                         playSockets[i].pixelInset.height*0.9f);
			}
		}
	}

}
