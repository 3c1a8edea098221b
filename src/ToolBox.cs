/*
 * Static helpers for dice, vectors, arrays, screen scaling and raycasts. The screen helpers work
 * as a chain: SetDevice classifies the aspect ratio and returns a width modifier, which DrinkMe
 * uses to scale GUITexture insets and ScaleFont uses to pick smaller fonts. GetAspectRatioString
 * uses the same ratio bands to build the resource folder from which SnapSize loads textures for
 * that aspect. The raycast and angle helpers take world or screen positions and return raw hits or
 * absolute angles.
 */
using UnityEngine;
using System.Collections.Generic;

//methods to help coding life along the way.
static class ToolBox {
	
	#region testing

	public static string isWorking()
	{
		return "toolbox is working";
	}
	#endregion

	#region shortform

	/// <summary>
	/// Integer Random.Range excludes its maximum, so each die yields 1 to 6 and the sum 2 to 12.
	/// </summary>
	public static int Roll2D6() { return Random.Range(1,7) + Random.Range(1,7); }
	public static int RollD20() { return Random.Range(1,21); }
	public static int RollD8() { return Random.Range(1,9); }
	public static int RollD6() { return Random.Range(1,7); }

	#endregion

	#region vector math

	public static Vector3 getDirection(Vector3 from, Vector3 to)
	{
		return (to - from).normalized;
	}

	public static bool rightLeft(Vector3 point, Transform trans) {
		
		//this is not very useful since trans is existential and won't provide a point of reference.
		Vector3 relativePoint = trans.InverseTransformPoint(point);
		float refvalue = 0f;
		
		// True when the point lies on the positive local x side of trans, after
		// InverseTransformPoint converts it into trans's local space.
		if (relativePoint.x > refvalue) {
			return true;
		}
		else {
			return false;
		}
	}

	public static float quadraticDecay(Transform origin, Transform point) {

		return 0;
	}
	#endregion
	
	#region Randomization, Balancing and List operations
	
	/// <summary>
	/// Returns five values: 9–12, two of 6–8, 2–5 and 1–12, since the integer maximum is exclusive.
	/// </summary>
	public static List<int> ShuffleBag_2D6() {
		List<int> result = new List<int>();
		result.Add(Random.Range(9,13));
		result.Add(Random.Range(6,9));
		result.Add(Random.Range(6,9));
		result.Add(Random.Range(2,6));
		result.Add(Random.Range(1,13));
		
		return result;
		
	}
	#endregion

	#region swipes

	public static Vector2 swipeDirection(Vector2 begin, Vector2 end)
	{
		
		return (end - begin).normalized;
				
	}

	#endregion

	#region arrays
	/// <summary>
	/// Sorts in place and returns the same array. Every name must parse as an integer from 0 to
	/// Length-1, or int.Parse or the swap throws. Each index gets up to two swaps, each sending the
	/// object at i to the slot its name gives.
	/// </summary>
	public static GameObject[] sortGameObjectArrayByName(GameObject[] jumbledArray) {
		for(int x=jumbledArray.Length, i = 0; i<x; i++) {
			
			if(int.Parse(jumbledArray[i].name) != i)

				swapGameObjectsInArray(i, int.Parse(jumbledArray[i].name), jumbledArray);

			if(int.Parse(jumbledArray[i].name) != i)
				
				swapGameObjectsInArray(i, int.Parse(jumbledArray[i].name), jumbledArray);

		}
		
		return jumbledArray;
		
	}
	public static GameObject[] swapGameObjectsInArray(int toBeSwapped, int toBeSwappedWith, GameObject[] item) {
		GameObject tempItem = item[toBeSwappedWith];
		
		item[toBeSwappedWith] = item[toBeSwapped]; 
		item[toBeSwapped] = tempItem;
		
		return item;
	}
		
	#endregion
	
	#region Iphone resolution Helpers

	public static Vector2 deviceScreenSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}
	/// <summary>
	/// Picks a reference resolution from the aspect band and returns Screen.width divided by its
	/// width. Example: 1136x640 gives a ratio of about 1.775, which falls in the 16:9 band, so the
	/// modifier is 1136/960, about 1.18.
	/// </summary>
	public static float SetDevice()
	{
		float aspectRatio = GetAspectRatio();
		
		Vector2 baseResolution = new Vector2(960,640); //this is really where the problem lies

		//iPHone5 = 1.77
		//IPHone3.4 = 1.5
		//iphone1.3 = 1.33

		if(aspectRatio >= 1.77)
		{
			Debug.Log("16:9");
			baseResolution = new Vector2(960,540); 
		}
		else if(aspectRatio >= 1.66 && aspectRatio < 1.77 )
		{
			Debug.Log("16:10");
			baseResolution = new Vector2(960,576); 
		}
		else if(aspectRatio >= 1.5 && aspectRatio < 1.66)
		{
			Debug.Log("3:2");
			baseResolution = new Vector2(960,640); 
		}
		else if(aspectRatio >= 1.33 && aspectRatio < 1.5)
		{
			Debug.Log("4:3");
			baseResolution = new Vector2(960,720); 
		}
		
		else{
			Debug.Log("bad aspect ratio");
			// Ratios under 1.33, such as portrait screens, fall here; the base width then equals
			// Screen.width, so the modifier is 1.
			baseResolution = new Vector2(Screen.width, Screen.height); //flawed but prevents catastrophic failure
		}
		
		float modifier = Screen.width/baseResolution.x;
		Debug.Log("modifier " + modifier);
		return modifier;
	}
	
	public static string GetAspectRatioString()
	{
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		string ratioString;
		
		//iPHone5 = 1.77
		//IPHone3.4 = 1.5
		//iphone1.3 = 1.33
		

		if(aspectRatio >= 1.77)
		{

			ratioString = "16x9"; 
		}
		else if(aspectRatio >= 1.66 && aspectRatio < 1.77 )
		{
			ratioString = "16x10"; 
		}
		else if(aspectRatio >= 1.5 && aspectRatio < 1.66)
		{
			ratioString = "3x2"; 
		}
		else if(aspectRatio >= 1.33 && aspectRatio < 1.5)
		{
			ratioString = "4x3"; 
		}
		
		else{

			ratioString = "bad aspect ratio"; 
		}

		return ratioString;
	}
	public static float GetAspectRatio()
	{
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		Debug.Log("screenW "+Screen.width + " screenH "+ Screen.height + " resulting in " + aspectRatio);
		return aspectRatio;

	}
	/// <summary>
	/// Tagged textures are first swapped for the aspect-specific version, then every inset
	/// component is multiplied by the modifier.
	/// </summary>
	public static GUITexture DrinkMe(GUITexture victim, float modifier) //Alice in Wonderland reference, plz pardon.
	{	

		Debug.Log("DrinkMe " + victim.ToString());
		
		if(victim.tag == "AspectDependant")
		{
			ToolBox.SnapSize(victim);
		}
		
		victim.pixelInset = new Rect(
			victim.pixelInset.x * modifier, 
			victim.pixelInset.y * modifier, 
			victim.pixelInset.width * modifier, 
			victim.pixelInset.height * modifier);
		return victim;
	}
	public static GUITexture SnapSize(GUITexture victim)
	{
		string aspectRatio = GetAspectRatioString();

		// 16x10 screens reuse the 16x9 texture folder.
		if(aspectRatio == "16x10")
			aspectRatio = "16x9";
		
		Vector2 oldTextureSize = new Vector2(victim.pixelInset.width, victim.pixelInset.height);
		victim.texture = Resources.Load("GUI/" + aspectRatio + "/"+ victim.name) as Texture;	
		// Position is scaled by new size over old. Example: an old width of 200 and a new texture
		// width of 100 halves x; the size becomes the texture's own pixel size.
		victim.pixelInset = new Rect(victim.pixelInset.x/(oldTextureSize.x/victim.texture.width), 
									 victim.pixelInset.y/(oldTextureSize.y / victim.texture.height),
			                         victim.texture.width,
			                         victim.texture.height); //this should provide far greater result than scaling. *crosses fingers*
		return victim;
	}
	/// <summary>
	/// Offsets always scale; fonts change only below a 0.9 modifier. At 0.6 or less the 38 and 24
	/// sizes drop to 19 and 12, and between 0.6 and 0.9 they drop to 29 and 18. Other font names
	/// are only logged.
	/// </summary>
	public static GUIText ScaleFont(GUIText victim, float modifier)
	{
		
		victim.pixelOffset = new Vector2( victim.pixelOffset.x * modifier , victim.pixelOffset.y * modifier );
		if(modifier <= 0.6f)
		{
			if (victim.font.name == "Gotham-Ultra38"){
				victim.font = Resources.Load("fonts/Gotham-Ultra19") as Font;
				victim.material =  Resources.Load("fonts/GothamUltra19") as Material;
			}
			else if(victim.font.name == "Gotham-Bold24"){
				victim.font = Resources.Load("fonts/Gotham-Bold12") as Font;
				victim.material = Resources.Load("fonts/GothamBold12") as Material;
			}
			else{
				Debug.Log("FAIL FONT!");
			}
		}
		else if(modifier >= 0.6f && modifier < 0.9f)
		{
			if (victim.font.name == "Gotham-Ultra38"){
				victim.font = Resources.Load("fonts/Gotham-Ultra29") as Font;
				victim.material =  Resources.Load("fonts/GothamUltra29") as Material;
			}
			else if(victim.font.name == "Gotham-Bold24"){
				victim.font = Resources.Load("fonts/Gotham-Bold18") as Font;
				victim.material = Resources.Load("fonts/GothamBold18") as Material;
			}
			else{
				Debug.Log("FAIL FONT!");
			}
		}
		

		
		
		return victim;
	}

	#endregion
	
	#region raycasting etc

	public static RaycastHit castRayfromScreen(Vector2 _touchPosition)
	{
		//when the 'touch' is seen, check to see whether there is an object behind it that we want to select
		Ray ray = Camera.main.ScreenPointToRay(_touchPosition); 
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit)){

			return hit;
						
		}
		else {
			
			Debug.Log("The ray cast via castRayFromScreen did not hit a collider: cast from " + _touchPosition);
			// On a miss the default RaycastHit is returned, so callers must check its collider.
			return hit;
		}
	}
	public static float getLookAtAngle(Vector3 origin, Vector3 point) {
		
		float difX = point.x - origin.x;
		float difZ = point.z - origin.z;

		// When difZ is zero, the division gives an infinity, Atan returns a quarter turn, and the
		// result is 90.
		float aTan = Mathf.Atan(difX/difZ);
		
		float angle = aTan * Mathf.Rad2Deg;		
		return Mathf.Abs(angle);
		
	}
	
	public static float getLookAtRadian(Vector3 origin, Vector3 point){ 
		float difX = point.x - origin.x;
		float difZ = point.z - origin.z;

		float aTan = Mathf.Atan(difX/difZ);
		
		return Mathf.Abs(aTan);

		}

	#endregion
	
}
