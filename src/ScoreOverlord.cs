using UnityEngine;

//overarching class, mostly just manages the score
public class ScoreOverlord : MonoBehaviour
{

	public string style;
	private int styleInt=0;
	int angle = 0;
	public float time = 0;
	public float timeScore;
	public float yards=0;
	private float rank = 0;
	public int rankStars=0;
	public int failed = 0;
	private bool specialUsed = false;
	private bool clipped = false;
	private bool touchDown = false;
	private bool tackled = false;
	private bool passed=false;
	ParticleHandler particles;
	float ballCarrierPosition;
	bool inPractice = false;
	float loadDelayLength = 1.0f;
	float delayLoadUntil = 0.0f;

	bool emitted = false;

	void Start(){
		SetGameAndPlay (); //set the game and play based on the loaded scene
		emitted = false;
		if (game == 0) //wierd thing about the tutorial game, so I hard coded this
			inPractice = true;
	}

	int game = 0;
	int play = 0;
	/// <summary>
	/// Checks run in a fixed order: a failed character wins first, then a touchdown by the ball
	/// carrier, then a failure set earlier by playFailed, and last the tutorial rule. A false
	/// result always leaves failed at 1.
	/// </summary>
	bool victory ()
	{


		ballCarrierPosition = GetComponent<AiHandler>().getBallCarrierPosition();
		bool characterFailed = GameObject.FindGameObjectWithTag("character").GetComponent<CharacterStatus>().failed;
		if (characterFailed) {
			failed = 1;
			return false;
		}
		// A ball carrier z below -14.6 counts as being scored upon. The emitted flag makes the
		// touchdown particle fire only once, however often this is called.
		if (ballCarrierPosition < -14.6f) {
			if (!emitted) {
				particles = GameObject.Find ("Overseer").GetComponent<ParticleHandler>();
				particles.SetEmitter("Touchdown",GameObject.FindWithTag("character").transform.position+new Vector3(0,3,0));
				emitted = true;
			}
			
			failed = 1;
			return false;
		}
		if (failed == 1)
			return false;
		// In game 0, play 6 only passes if the special tackle happened.
		if (game == 0 && play ==6) {
			if (CharacterStatus.specialTackled){
				failed = 0;
				return true;
			}
			else{
				failed = 1;
				return false;
			}
		}
		return true;

	}
	/// <summary>
	/// The scene name must be "game_play", e.g. "2_15" gives game 2 and play 15. A name without an
	/// underscore, or with non-digits, makes the loop or int.Parse throw.
	/// </summary>
	void SetGameAndPlay ()
	{
		string current = Application.loadedLevelName;
		int len = current.Length;
		char[] level = current.ToCharArray ();
		string gamestring = string.Empty;
		string playstring = string.Empty;
		
		int i = 0;
		
		for (; ; i++) {
			if (level [i].ToString() == "_")
				break;
			gamestring += level [i].ToString();
		}
		i++;
		
		for (; i < len; i++) {
			
			playstring += level[i].ToString();
		}
		game = int.Parse (gamestring);
		play = int.Parse (playstring);

	}

	public void takeInventory(){
		if (inPractice) { //if it is practice mode we want this function to be a little different
			if (victory ()) {
				saveData ();//save into
				PlayerPrefs.SetString("LastPlay",Application.loadedLevelName);
				GameObject.Find ("GUI_Practice").GetComponent<PracticeMenuGUI> ().pseudoUpdate ();
			} else {
				saveData();
				PlayerPrefs.SetString("LastPlay",Application.loadedLevelName);
				GameObject.Find ("GUI_Practice").GetComponent<PracticeMenuGUI> ().pseudoUpdate();
			}
		} else {
			if (victory ()) { //if they won the play
				getTime (); //all the data stuff like yards, style, time
				getSpecialStatus();
				getYards ();
				calculateRank ();
				saveData (); //save the data
				Transform loader = (Transform)Instantiate (Resources.Load ("Loader", typeof(Transform)) as Transform, new Vector3 (0, 0, 0), Quaternion.identity);
				loader.GetComponent<LoadScene> ().loadAnnouncers ();
			} else { //failed the play, don't load the announcer, but run the other stuff
				// A value of 0 means no delay has started yet. The first failing call schedules
				// loading one second later, and later calls load once that time has passed.
				if(delayLoadUntil==0)  
					delayLoadUntil = Time.time+loadDelayLength; //set the time that loading will occur. this is so we get to see the hit. 
				if(Time.time>delayLoadUntil){ //check if it's time to load
					print("finished delay");
					
					saveData (); //save the data
					Transform loader = (Transform)Instantiate (Resources.Load ("Loader", typeof(Transform)) as Transform, new Vector3 (0, 0, 0), Quaternion.identity);
					loader.GetComponent<LoadScene> ().loadAnnouncers ();
				}
			}
			
		}
		
	}
	void getYards ()
	{
		print ("z position " + transform.position.z);
		// Example: a tackle position of 12.3 with z 10 gives -ceil(2.3) = -3 yards. Positive
		// results are clamped to 0.
		yards = -Mathf.Ceil (GameObject.FindWithTag ("character").GetComponent<CharacterStatus> ().getTacklePosition () - transform.position.z);
		if (yards > 0)
			yards = 0;
	}

	void getSpecialStatus(){
		tackled = true;
		specialUsed = GameObject.FindGameObjectWithTag("character").GetComponent<CharacterStatus>().hasSpecial();
		calculateStyle();
	}

	void getTime ()
	{ //record time elapsed from when the camera finished moving
		time = Time.timeSinceLevelLoad-5.0f;
	}

	void calculateStyle ()
	{ //function to decid what style/anger they get
		if (specialUsed && tackled) {
			styleInt = 100;
			style = "A";
			return;
		}
		if (specialUsed && clipped) {
			styleInt = 50;
			style = "C";
			return;
		}
		if (!specialUsed && tackled) {
			styleInt = 75;
			style = "B";
			return;
		}
		if (!specialUsed && clipped) {
			styleInt = 25;
			style = "D";
			return;
		}
		styleInt = 0;
		style = "F";

	}
	void calculateRank ()
	{ //takes inputs and computes a ranking of the routine

		float timeS=0.0f;

		// From 6 seconds on the score is (8 - time) / 4, so 6 s gives 0.5, 7 s gives 0.25 and 8 s
		// or more gives 0. Under 6 s the score is the full 1.
		if (time >= 6.0f) {
			timeS=(4-(time - 4.0f))/4;
		}else
			timeS=1.0f;
		if (timeS < 0)
			timeS=0.0f;
		float yds = yards;
		// Any negative yardage counts as a full 1, so 0 yards is the worst yardage score.
		if (yds < 0)
			yds = 1;
		// Example: 7 s and -3 yards give (0.25 + 1) / 2 = 0.625, which is 3 stars.
		rank = (timeS + yds) / 2;
		print(" timeScore "+timeS+" yards " + yds + " with a rank of " + rank );

		// Quarter-wide bands map rank to 1 to 4 stars. A finite rank never yields 0 stars.
		if (rank <= .25)
			rankStars = 1;
		else if (rank > .25 && rank <= .5)
			rankStars = 2;
		else if (rank > .5 && rank <= .75)
			rankStars = 3;
		else if (rank>.75)
			rankStars = 4;
		else
			rankStars = 0;
	}

	//function to check if they lost
	void checkFailed ()
	{
		if (ballCarrierPosition < -14.5f) { //if the guy gets scored upon
			failed = 1; //you lose.
		} else { //else take the player stats and calculate the score
			getTime ();
			calculateStyle ();
			calculateRank ();
			checkPassed (); //pass or fail based on what is returned
		}
	}

	//function to check if you passed or failed based on stats
	void checkPassed ()
	{
		if (rankStars > 0)
			failed = 0;
		else 
			failed = 1;
	}

	//sets the failed from the scentence
	public void playFailed (bool _failed)
	{
		if (_failed)
			failed = 1;
		else
			failed = 0;
	}


	//function to save the data incase I want to somehow measure success. 
	void saveData ()
	{
		//save all the stuff to player prefs to pass the info along
		PlayerPrefs.SetString ("style", style);
		PlayerPrefs.SetFloat ("time",time);
		PlayerPrefs.SetInt ("yards", (int) yards);
		PlayerPrefs.SetInt ("rank", rankStars);
		PlayerPrefs.SetInt ("failed", failed);
		SetStarcount (game, play); //calculates and sets the stars for the level

		// Only a passed play unlocks the next one. Stars are saved either way.
		if (failed == 0) { //if passed, check if a level needs to unlock
			UnlockNextLevel (game, play);
		} else {
			print ("don't unlock");
		}
		
	}

	/// <summary>
	/// The total Star_Count grows only by how much this result beats the best stored for the scene,
	/// so replaying at an equal score adds nothing.
	/// </summary>
	void SetStarcount (int game, int play)
	{
		int toAdd = 0;
		int starCount = 0;
		int check = PlayerPrefs.GetInt ("Star_Count");
		string level = "play_" + Application.loadedLevelName;
		int lastStats = PlayerPrefs.GetInt (level);
		
		if (rankStars >= lastStats) { //set it if it is higher than the last time
			PlayerPrefs.SetInt (level, rankStars);
			toAdd = rankStars - lastStats;
			starCount = toAdd + check;
			PlayerPrefs.SetInt ("Star_Count", starCount);
		}
	}

	/// <summary>
	/// Each game has plays 0 to 19. After play 19 the next game starts at play 0, and games past 3
	/// unlock nothing.
	/// </summary>
	void UnlockNextLevel (int game, int play)
	{
		int nextGame, nextPlay;
		print ("running unlock. game = " + game + " play = " + play);
		if (play == 19) {
			nextGame = game + 1;
			nextPlay = 0;
			
		} else {
			nextGame = game;
			nextPlay = play + 1;
		}
		print ("nextGame = " + nextGame + " nextPlay = " + nextPlay);
		
		if (nextGame < 4) {
			string level = "play_" + nextGame + "_" + nextPlay;
			
			// Only a key holding -1 (locked) is changed. A missing key reads as 0 and is left
			// alone.
			if (PlayerPrefs.GetInt (level) == -1) {
				print ("unlock " + level);
				PlayerPrefs.SetInt (level, 0);
				PlayerPrefs.Save ();
			}
		} else {
			print ("don't unlock anything");
		}
	}
	public void setYards(float y){
		// Incoming yards are scaled by 2.4 before scoring.
		yards = y*2.4f;
	}
	

	public void setTime(float t){
		time = t;
	}
	public void setSpecialUsed(bool su){
		specialUsed = su;
	}
	public void setTackled(bool t){
		tackled = t;
	}
	public void setClipped(bool c){
		clipped = c;
	}
	public void setTouchDown(bool td){
		touchDown = td;
	}
}
