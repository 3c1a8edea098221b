using UnityEngine;

public class PracticeGUI : MonoBehaviour {

	public GUITexture btnStart;
	public GUITexture tutorial;		// the tutorial slide
	public GUITexture back;
	public Texture next;
	public Texture start;
	
	private SoundManager sounds;
	private string PlayNumber;		// the Play Number from the name of the level
	private int slide;				// which slide the tutorial is on
	private bool PracticeActive;
    // Use this for initialization
	void Start () 
	{
		SetDevice ();

		PracticeActive = true;
		GameController.paused = true;

		// The play number is the third character of the scene name, so only single-digit play
		// numbers are supported.
		PlayNumber = Application.loadedLevelName [2].ToString ();
		slide = 1;		// slide 1
		// fetch the first slide
		tutorial.texture = Resources.Load ("GUI/Practice/"+(PlayNumber)+"_"+(1)) as Texture;
		btnStart.texture = next;
		sounds = Camera.main.GetComponent<SoundManager> ();

		// verify if there is a second slide, if not then set the button to start
		if ((Resources.Load ("GUI/Practice/" + (PlayNumber) + "_" + (slide + 1)) as Texture) == null) 
		{
			btnStart.texture = start;
		}

	}

	// checks button taps
	public void ButtonCheck (Vector2 touch)
	{
		// if the button is pressed
		if (btnStart.HitTest (touch)) 
		{
			sounds.PlayPing ();
			// check if a the next slide is not null
			if ((Resources.Load ("GUI/Practice/" + (PlayNumber) + "_" + (slide + 1)) as Texture) != null) 
			{
				// fetch the next slide
				tutorial.texture = Resources.Load ("GUI/Practice/"+(PlayNumber)+"_"+(slide+1)) as Texture;
				slide++;
				// check if the next of the next slide is null. If it is then make the button say start
				if( (Resources.Load("GUI/Practice/" + (PlayNumber) + "_" + (slide + 1)) as Texture) == null)
				{btnStart.texture = start;}
			} 
			// if it is the last slide then unpause game and destroy the objects
			else 
			{
				// Unpausing and destroying the tutorial objects happens only after the last slide
				// is dismissed.
				GameController.paused = false;
				PracticeActive = false;
				Destroy ();
			}
		}
	}

	void Destroy ()
	{
		Destroy (btnStart.gameObject);
		Destroy (tutorial.gameObject);
		Destroy (back.gameObject);
		Destroy (this.gameObject);
	}

	public bool GetPracticeActive ()
	{return PracticeActive;}

	// function to set correct size for different screen size
	private void SetDevice ()
	{
		float yscale = ToolBox.SetDevice();

		tutorial = ToolBox.DrinkMe (tutorial, yscale);
		btnStart = ToolBox.DrinkMe (btnStart, yscale);
		back = ToolBox.DrinkMe (back, yscale);
		string aspectRatioString = ToolBox.GetAspectRatioString ();

		if (aspectRatioString == "16x9")
		{
			// On 16x9 screens the slide is shrunk a further 5% in position and size.
			tutorial.pixelInset = new Rect(tutorial.pixelInset.x*0.95f, tutorial.pixelInset.y*0.95f, tutorial.pixelInset.width*0.95f, tutorial.pixelInset.height*0.95f);
		}
	}
}
