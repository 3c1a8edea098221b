/*
 * Carries a scene change through the scene named Load: each load method stores the target in
 * nextScene and opens Load, and this object, kept across loads, finishes the jump in Update. After
 * a play named game_play it builds the next play name or returns to the menu, optionally showing
 * trophies first.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	private string lastPlay;
	private string nextScene;
	public bool trophiesOn = false;
	private int maxStars;
	
	private bool set = false;
	private float delay = 0f;
	private int tally = 1;
		
	// Use this for initialization
		void Awake () {
		// Survives the switch into Load so nextScene is still set when Update runs there.
		DontDestroyOnLoad (transform.gameObject);	
		set = false;
		}

	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName == "Load") {
		LoadCycle loadSplash = GameObject.Find("load_4").GetComponent<LoadCycle>();	
		// delay stays 0 until set, so this branch runs once; afterwards delay lies half a second
		// ahead and the load waits for it.
		if(trophiesOn && delay == 0) {
			if(!set) {
			delay = Time.time+.5f;
			trophyCase();
			loadSplash.setStats(this.tally,this.maxStars);
			loadSplash.SetSplash(this.trophiesOn);
			set = true;
			}
			
		}
		else if(delay == 0){
		loadSplash.SetSplash(this.trophiesOn);	
		this.trophiesOn = false;
		}
		
		
		// With no trophies delay is 0, so the next scene loads on the first frame in Load; the
		// object then removes itself.
		if(Time.time > delay) {
			delay = 0;
			Application.LoadLevel(nextScene);
			Destroy(gameObject);
		}
		}
	}
	public void reload() {
	nextScene = Application.loadedLevelName;
	PlayerPrefs.SetString("LastPlay",nextScene);
	Application.LoadLevel("Load");
	}	
	
	public void loadNextScene() {
	lastPlay = Application.loadedLevelName;

	setNextScene();
	Application.LoadLevel("Load");
	}

	public void loadNextSceneFromAnnouncers() {
	lastPlay = PlayerPrefs.GetString("LastPlay");
	setNextScene();
	Application.LoadLevel("Load");
	}	
	
	public void loadPlay(string level) {
	nextScene = level;
	Application.LoadLevel("Load");
	}
	
	public void loadLastPlay() {
	nextScene = PlayerPrefs.GetString("LastPlay");
	Application.LoadLevel("Load");
	}
	
	
	public void loadAnnouncers() {
	PlayerPrefs.SetString("LastPlay",Application.loadedLevelName);
	nextScene = "AnnouncerScene";
	Application.LoadLevel("Load");
	trophiesOn = true;
	}

	//used to load the lobby/main menu
	public void loadLobby(){ 
		nextScene = "menu";
		Application.LoadLevel("Load");
	}
	
	public void loadStore(){ nextScene = "Store";
	Application.LoadLevel("Load");
	}
	
	private void setNextScene() {
	int lastLen = lastPlay.Length;
	char[] cArray;
	
	string gamenum = string.Empty;
	string playnum = string.Empty;
	
	cArray = lastPlay.ToCharArray();

	int i = 0;
	// Reads up to the first underscore; lastPlay must contain one, or the index runs past the end
	// and throws.
	for(; cArray[i].ToString() != "_"; i++)
	{
	gamenum+=cArray[i].ToString();
	}
	i++;
	for(; i<lastLen; i++) {
	playnum+=cArray[i].ToString();
	}
	
	// Example: "2_5" gives game 2 and play 5, and nextPlayFinder then sets nextScene to "2_6".
	int game = int.Parse(gamenum);
	int play = int.Parse(playnum);
	
	nextPlayFinder(game,play);
	
	}
	
	private void trophyCase() {
	this.tally = PlayerPrefs.GetInt("Star_Count");
	Vector3 pos;
	
	GameObject[] trophies = loadTrophies(this.tally);
	foreach(GameObject t in trophies) {
	pos = GameObject.Find("TrophySocket"+t.name).transform.position;
	Instantiate(t,pos, Quaternion.identity);
	}
	}
	
	//changes the material of the trophy prefabs into the correct material
	private GameObject[] loadTrophies(int stars) {
		//new array to hold the trophies we will be returning
		System.Collections.Generic.List<GameObject> trophyArray = new System.Collections.Generic.List<GameObject>();
		
		for(int i = 0; i < 6; i++)
		{
			trophyArray.Add(Resources.Load("trophies/"+i.ToString(), typeof(GameObject)) as GameObject);
			// Integer division gives the lit trophies: 170 stars gives 170 / 80 = 2, so trophies 0
			// and 1 get metal and 2 to 5 the ghost material.
			if((stars/80)<(i+1))
				trophyArray[i].renderer.material = Resources.Load("Materials/Trophy_Ghost") as Material;
			else if(i==0||i==3) 
				trophyArray[i].renderer.material = Resources.Load("Materials/Trophy_Bronze") as Material;
			else if(i==1||i==4) 
				trophyArray[i].renderer.material = Resources.Load("Materials/Trophy_Silver") as Material;
			else
				trophyArray[i].renderer.material = Resources.Load("Materials/Trophy_Gold") as Material;
		}
		return trophyArray.ToArray();
	}
	
	private void nextPlayFinder(int game, int play) {
	if(GameWasFinished(game, play))
	{
	PlayerPrefs.SetString("fromGame", "completed:"+game.ToString()); 	
	nextScene = "menu";
	}
	else if(game==0)
	{
		play += 1;
		nextScene = game.ToString()+"_"+play.ToString();
	}
	else
	{
	play+=1;
	nextScene = game.ToString()+"_"+play.ToString();
		
	}
	
	}
	
	/// <summary>
	/// Game 0 ends after play 6 and every other game after play 19; then nextScene becomes menu and
	/// fromGame records the game.
	/// </summary>
	private bool GameWasFinished(int game, int play) {
	//being in L0 and on play 6? ... you missed.
	//being in L1 and on play 19? ... you missed :D
	if(game==0 && play==6)
	return true;
	if(game>0 &&play==19)
	return true;
	return false;
	
	}
}
