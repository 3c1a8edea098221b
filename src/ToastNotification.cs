/*
 * Shows a toast whose header and body come from one colon-separated string, scaled to the screen
 * on Awake. It can also spawn a rotating trophy. Callers poll CanBeDismissed before Dismiss, which
 * removes any trophy too.
 */
using UnityEngine;

public class ToastNotification : MonoBehaviour{

	public GUIText Header;
	public GUIText Content;
	public GUITexture Banner;
	private bool isTrophyToast = false;
	private TrophyPop trophy;
	private float delay;

	private void Awake ()
	{
		DeviceScale();
	}
	public void SetText(string text)
	{
		// Dismissal opens half a second after the text is set; if SetText never runs, delay stays
		// zero and dismissal is allowed at once.
		delay = Time.time + 0.5f;
		try{
			// Text with no colon sets only Header, then index 1 throws and the catch logs it; any
			// parts after a second colon are dropped.
			string[] splitToast = text.Split(':'); //first string is header, second is body
			Header.text = splitToast[0];
			Content.text = splitToast[1];	
			
		}catch {
			Debug.Log(" Toast notification recieved invalid string");
			print (string.Empty);
	
		}
	}
	public void TrophyToast(int Stars)
	{
		isTrophyToast = true;
		
		Banner.gameObject.layer = 0;		//change the layer so GUI dosen't render it
		// The spawned TrophyPop is kept in trophy so Dismiss can tear it down with the toast.
		Transform trophyPop = Instantiate(Resources.Load("GUI/TrophyPop", typeof(Transform)) as Transform, new Vector3(0.5f,0.5f,-0.5f), Quaternion.identity) as Transform;
		trophy = trophyPop.gameObject.GetComponent<TrophyPop>();
		trophy.PopTrophy(Stars);
		
		
	}
	public bool CanBeDismissed()
	{
		if(Time.time > delay)
			return true;
		else
			return false;
	}
	public void Dismiss()
	{
		if(isTrophyToast)
			trophy.Dismiss();
		Destroy(gameObject);
	}

	private void DeviceScale()
	{	
		float modifier = ToolBox.SetDevice();
		Banner = ToolBox.DrinkMe(Banner, modifier);
		Header = ToolBox.ScaleFont(Header, modifier);
		Content = ToolBox.ScaleFont(Content, modifier);

	}
}
