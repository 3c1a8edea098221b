/*
 * Runs the loading screen: SetSplash shows either a plain splash or the stats panel, sets the load
 * texture and rescales every GUITexture and GUIText in the scene for the device. setStats writes
 * the star count and its rank and moves the star icon beside the number.
 */
using UnityEngine;

public class LoadCycle : MonoBehaviour {
	
	public GUITexture self;
	public GUITexture splash;
	public GUITexture loadStats;
	public GUIText rankText;
	public GUIText starText;
	public GUITexture star;
	
	private Font font2;
	private Material font2M;
	private Font font1;
	private Material font1M;
	private LoadScene l;
	private Texture load4;
	
	private float starX = -106f;
	

	//Set to 'True' if coming from game completion, otherwise leave as 'False'
	public void SetSplash(bool trophiesOn) {
		if(trophiesOn) {
		splash.enabled = false;
		loadStats.enabled = true;
		rankText.enabled = true;
		starText.enabled = true;
		star.enabled = true;
		}
		else {
		splash.enabled = true;
		loadStats.enabled = false;
		rankText.enabled = false;
		starText.enabled = false;
		star.enabled = false;
		}
		
		
	load4 =  Resources.Load("GUI/Load/Load_4", typeof(Texture)) as Texture;
	self.texture = load4;
	SetDevice();
	}
	
	public void setStats(int stars, int maxStars) {
	starText.text = stars.ToString();
	rankText.text = GetRank(stars);
	moveStar();
	
	}
	
	private string GetRank(int stars) {
		// Ranks step every 80 stars: 170 falls between 160 and 239, giving 2ND STRING; 400 or more
		// gives PRO BOWL.
		if(stars < 80 )
			return "ROOKIE";
		else if(stars < 160)
			return "SCOUT TEAM";
		else if(stars < 240)
			return "2ND STRING";
		else if(stars < 320)
			return "STARTER";
		else if(stars < 400)
			return "HALL OF FAME";
		else
			return "PRO BOWL";
	}
	
	
	//will move the star next to the number counter
	private void moveStar() {
		// Each digit past the first moves the star 22.5 left: "123" gives 2 * 22.5 = 45.
		float offset = (starText.text.Length -1)*22.5f;
		print(offset);
		star.pixelInset = new Rect(this.starX-offset,star.pixelInset.y,star.pixelInset.width,star.pixelInset.height);
	}

	void SetDevice() {

float aspect = ToolBox.SetDevice();
			
		GUITexture[] textures = FindObjectsOfType(typeof(GUITexture)) as GUITexture[];
	for(int i=0;i<textures.Length;i++) {
		textures[i] = ToolBox.DrinkMe(textures[i],aspect);
		}
		GUIText[] texts = FindObjectsOfType(typeof(GUIText)) as GUIText[];
		for(int i=0;i<texts.Length;i++) {
			texts[i] = ToolBox.ScaleFont(texts[i],aspect);
		}
		
		string aspectS = ToolBox.GetAspectRatioString();
		// Only 16x9 and 16x10 change the field of view; other ratios keep the camera as set.
		if(aspectS == "16x9") {
		Camera.main.fieldOfView = 27.5f;
		}
		else if(aspectS == "16x10") {
		splash.pixelInset = new Rect(splash.pixelInset.x*1.07f,splash.pixelInset.y*1.07f,splash.pixelInset.width*1.07f,splash.pixelInset.height*1.07f);
		
		Camera.main.fieldOfView = 29f;
		}
		
	// starX is scaled only here, so moveStar uses the scaled value only if SetSplash ran first.
	starX*=aspect;
}	

}
