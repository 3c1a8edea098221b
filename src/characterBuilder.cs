using UnityEngine;



/// <summary>
/// Dresses a character from saved outfit data: loads the prefab, tints and UV-shifts each body slot
/// on the texture atlas, then instantiates accessories into sockets. Shared state fields carry
/// values between helper calls, so calls must not interleave.
/// </summary>
public class characterBuilder : MonoBehaviour {
	
	private Transform character; 
	
	private CharacterStats savedInfo; 
	
	private CharacterSocketHandler socketHandler; 



	/// <summary>
	/// Written by GetOffset and read by the next SetUVAndColor or UV loop; a slot name GetOffset
	/// does not match leaves the previous slot's values in place.
	/// </summary>
	private float xOffset; 
	private float yOffset; 
	private int noColor = 7; 

	private Transform currentSlot; 
	private Material currentMaterial;
	private Texture currentTexture;  
	private int equipmentIndex;

	private int colorSk;
	private int colorS; 
	private int colorP; 

	/// <summary>
	/// Returns the new instance. An invalid archetype is only logged, and the build still carries
	/// on, so a failed Resources.Load then fails at Instantiate.
	/// </summary>
	public Transform build (string archetype, CharacterStats cs, string mode)
	{
		savedInfo = cs; 
		// Must run before any getEquipment call below, which reads the equipment loaded here.
		cs.loadEquipmentForArchetype(archetype); 

		if (!isValidArchetype(archetype))
		{
			Debug.Log("Recieved invalid character archetype: " + archetype + ". Please use \"H\", \"M\" or \"L\""); 
		}// END VALIDATE INPUT ////

		object _character; 
		// Menu mode loads the bare archetype prefab; any other mode loads the in-game prefab,
		// whose name is the archetype plus "PlayerCharacter".
		if (mode == "menu")
		{
			_character = Resources.Load("Packages/Characters/"+ archetype, typeof(Transform)); 
		}else
		{
			_character = Resources.Load("Packages/Characters/"+ archetype + "PlayerCharacter", typeof(Transform)); 
		}
		character = Instantiate(_character as Transform, new Vector3(0,0,0),Quaternion.identity) as Transform;  

		socketHandler = character.GetComponent<CharacterSocketHandler>(); 
		colorS = savedInfo.getSecondaryColor();
		colorP = savedInfo.getPrimaryColor();
		colorSk = savedInfo.getSkinColor(archetype); 
		noColor = 7; // white
		currentSlot = character.Find("jersey"); 
		currentMaterial = Resources.Load("Materials/D_Primary") as Material; 
		// The jersey alone uses a per-archetype atlas; the other slots share the common atlas.
		currentTexture = Resources.Load("Textures/Atlas_" + archetype) as Texture; 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		// Sets xOffset/yOffset for the jersey; SetUVAndColor must follow before the next GetOffset
		// overwrites them.
		GetOffset(archetype,currentSlot.name,equipmentIndex);

	
		// Edits the UVs of this instance's own copy of the mesh, so the shift never lands on the
		// mesh asset; unbuild subtracts the same offsets from the copy.
		SetUVAndColor(currentSlot , xOffset, yOffset,currentMaterial,currentTexture,colorP);
		currentSlot = character.Find("pants"); 
		currentMaterial = Resources.Load("Materials/D_Secondary") as Material; 
		currentTexture = Resources.Load("Textures/Atlas") as Texture; 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		GetOffset(archetype,currentSlot.name,equipmentIndex);		
		SetUVAndColor(currentSlot , xOffset, yOffset,currentMaterial,currentTexture,colorS);
		
		currentSlot = character.Find("shoes"); 
		currentMaterial = Resources.Load("Materials/D_Shoes") as Material;
		currentTexture = Resources.Load("Textures/Atlas") as Texture; 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		GetOffset(archetype,currentSlot.name,equipmentIndex);
		// Shoes always take the colour code 7, which GetColorCode maps to white, so the atlas
		// shows untinted.
		SetUVAndColor(currentSlot , xOffset, yOffset,currentMaterial,currentTexture,noColor);


		currentSlot = character.Find("skin"); 
		currentMaterial = Resources.Load("Materials/Skin_Player") as Material; 
		currentTexture = Resources.Load("Textures/Atlas") as Texture; 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		GetOffset(archetype,currentSlot.name,equipmentIndex);
		// Skin gets a tint but no UV shift, because SetUVAndColor skips slots named "skin".
		SetUVAndColor(currentSlot , xOffset, yOffset,currentMaterial,currentTexture,colorSk);

									//----------- Most Equipment ---------------///
		
		// Building Helmet
		equipmentIndex =  savedInfo.getEquipment("helmet",archetype);
		// A negative index means nothing is equipped in this slot, and the item is skipped.
		if(equipmentIndex >= 0)
		{
			currentMaterial = Resources.Load("Materials/D_Secondary") as Material;
			currentTexture = Resources.Load("Textures/Atlas") as Texture;    
			Transform helmetInstance = loadModel(equipmentIndex, "helmet", archetype, currentMaterial, currentTexture,colorS) as Transform;
			socketHandler.setHelmetItem (helmetInstance,archetype); // make the socket send it to the right socket. 
		}// END BUILDING HELMET
		
		// Building Visor
		equipmentIndex =  savedInfo.getEquipment("visor",archetype);
		// The visor is skipped when the helmet index is 7, matching the rule in loadModel where
		// slot 7 keeps its own model.
		if(equipmentIndex >= 0 && savedInfo.getEquipment("helmet",archetype) != 7)
		{
			currentMaterial = Resources.Load("Materials/D_Shoes") as Material;
			currentTexture = Resources.Load("Textures/Atlas") as Texture;
			Transform visorInstance = loadModel(equipmentIndex, "visor", archetype, currentMaterial, currentTexture,colorS) as Transform;
			socketHandler.setVisorItem (visorInstance,archetype);
		}// END BUILDING VISOR

		// Building Shoulderpads
		equipmentIndex =  savedInfo.getEquipment("shoulder",archetype);
		if(equipmentIndex >= 0){
			currentMaterial = Resources.Load("Materials/D_Shoes") as Material;
			currentTexture = Resources.Load("Textures/Atlas") as Texture;    
			// Both shoulders load the same package, one instance per socket, so left and right are
			// separate objects.
			Transform RShouldInstance = loadModel(equipmentIndex, "accessories", archetype, currentMaterial, currentTexture,noColor) as Transform;
			socketHandler.setRShoulderItem (RShouldInstance,archetype);
			
			Transform LShouldInstance = loadModel(equipmentIndex, "accessories", archetype, currentMaterial, currentTexture,noColor) as Transform;
			socketHandler.setLShoulderItem (LShouldInstance,archetype);
		}// END BUILDING SHOULDERPADS

		// Building Necklace
		equipmentIndex =  savedInfo.getEquipment("neck",archetype);
		if(equipmentIndex >= 0){
			currentMaterial = Resources.Load("Materials/D_Shoes") as Material;
			currentTexture = Resources.Load("Textures/Atlas") as Texture;    
			Transform neckInstance = loadModel(equipmentIndex, "accessories", archetype, currentMaterial, currentTexture,noColor) as Transform;
			socketHandler.setNeckItem (neckInstance,archetype);
		}// END BUILDING NECKLACE

		// Building Left Wristband
		equipmentIndex =  savedInfo.getEquipment("wristL",archetype);
		if(equipmentIndex >= 0){
			currentMaterial = Resources.Load("Materials/D_Shoes") as Material;
			currentTexture = Resources.Load("Textures/Atlas") as Texture;    
			Transform _LWristInstance = loadModel(equipmentIndex, "accessories", archetype, currentMaterial, currentTexture,noColor) as Transform;
			socketHandler.setLWristItem (_LWristInstance,archetype);
		}// END BUILDING LEFT WRIST BAND
		
		// Building Right Wristband
		equipmentIndex =  savedInfo.getEquipment("wristR",archetype);
		if(equipmentIndex >= 0){
			currentMaterial = Resources.Load("Materials/D_Shoes") as Material;
			currentTexture = Resources.Load("Textures/Atlas") as Texture;    
			Transform _RWristInstance = loadModel(equipmentIndex, "accessories", archetype, currentMaterial, currentTexture,noColor) as Transform;
			socketHandler.setRWristItem (_RWristInstance,archetype);
		}// END BUILDING RIGHT WRIST BAND
		
		
		
		return character; 
	}// End Build

	/// <summary>
	/// Recolours a pre-placed offense character. It sets colours on the shared O_ materials
	/// themselves, so every renderer using them changes at once.
	/// </summary>
	public void buildO (Transform CurrentOffense,string archetype,int OffenseColorP, int OffenseColorS)
	{
		colorP = OffenseColorP;
		colorS = OffenseColorS;  
		character = CurrentOffense;
		socketHandler = character.GetComponent<CharacterSocketHandler>(); 

		currentSlot = character.Find("jersey"); 
		currentMaterial = Resources.Load("Materials/O_Primary") as Material; 
		currentTexture = Resources.Load("Textures/Atlas_" + archetype) as Texture; 
	
		// Changing a loaded Material asset changes it for all users and, in the editor, can
		// persist in the asset.
		currentMaterial.color = GetColorCode(OffenseColorP);
		currentMaterial.mainTexture = currentTexture;
	
		currentSlot = character.Find("pants"); 
		currentMaterial = Resources.Load("Materials/O_Secondary") as Material; 
		currentMaterial.color = GetColorCode(OffenseColorS);
	
		
		currentSlot = character.Find("skin"); 
		// GetRandomSkin must run first, because it sets colorSk, which the SetUVAndColor call
		// below uses.
		currentMaterial = GetRandomSkin();
		currentTexture = Resources.Load("Textures/Atlas") as Texture; 
		equipmentIndex = 1;
		// currentSlot.ToString() gives the object name plus its type, not "skin", so GetOffset
		// matches no case and keeps the prior offsets; the UVs are then still skipped, because
		// SetUVAndColor checks .name.
		GetOffset(archetype,currentSlot.ToString(),equipmentIndex);
		SetUVAndColor(currentSlot , xOffset, yOffset,currentMaterial,currentTexture,colorSk);
		
		currentMaterial = Resources.Load("Materials/O_Secondary") as Material; 
		currentMaterial.color = GetColorCode(OffenseColorS);

		
	}// end build offense
	
	/// <summary>
	/// Same as buildO, but colours come from savedInfo, so build must have set savedInfo first.
	/// </summary>
	public void buildD (Transform CurrentDefense, string archetype)
	{
		//Only need to set the new charater registered 
		colorS = savedInfo.getSecondaryColor();
		colorP = savedInfo.getPrimaryColor();

		character = CurrentDefense;
		
		socketHandler = character.GetComponent<CharacterSocketHandler>(); 
		
		currentSlot = character.Find("jersey"); 
		currentMaterial = Resources.Load("Materials/D_Primary") as Material; 
		currentTexture = Resources.Load("Textures/Atlas_" + archetype) as Texture; 
		
		currentMaterial.color = GetColorCode(colorP);
		currentMaterial.mainTexture = currentTexture;
		
		currentSlot = character.Find("pants"); 
		currentMaterial = Resources.Load("Materials/D_Secondary") as Material; 
		currentMaterial.color = GetColorCode(colorS);
		
	
		currentSlot = character.Find("skin"); 
		currentMaterial = GetRandomSkin();
		currentTexture = Resources.Load("Textures/Atlas") as Texture; 
		equipmentIndex = 1;
		GetOffset(archetype,currentSlot.ToString(),equipmentIndex);
		SetUVAndColor(currentSlot , xOffset, yOffset,currentMaterial,currentTexture,colorSk);

		currentMaterial = Resources.Load("Materials/D_Secondary") as Material; 
		currentMaterial.color = GetColorCode(colorS);
	}// End Build Defense 

	/// <summary>
	/// Assigning renderer.material instantiates a per-renderer copy, so only this slot gets the
	/// tint.
	/// </summary>
	private void SetUVAndColor(Transform currentSlot,float xOffset, float yOffset, Material currentMaterial, Texture currentTexture, int color)
	{
		currentSlot.renderer.material = currentMaterial; 
		currentSlot.renderer.material.mainTexture = currentTexture;
		currentSlot.renderer.material.color = GetColorCode(color); 
		
		SkinnedMeshRenderer skinned = currentSlot.GetComponent<SkinnedMeshRenderer>();
		// Each instance gets its own copy of the shared mesh, so the shifts of several builds do
		// not pile up on the asset.
		Mesh mesh = Instantiate(skinned.sharedMesh) as Mesh;
		skinned.sharedMesh = mesh;
		// mesh.uv returns a copy, which is edited and written back.
		Vector2[] meshUVs = mesh.uv;
		if(currentSlot.name != "skin") // skin is the only guy to not get a uv offset. 
		{
			for (int index = 0; index < meshUVs.Length; index++)
			{
				meshUVs[index] = new Vector2( meshUVs[index].x + xOffset, meshUVs[index].y + yOffset );
			}// End for loop 
		}// end NOT skin 
		
		// Assigns new values.
		mesh.uv = meshUVs;
	}

	// needed for unbuilding sucks there is no way around it. 
	public void unbuild  (string archetype, CharacterStats cs, Transform Character1)
	{
		savedInfo = cs; 
		cs.loadEquipmentForArchetype(archetype); 
		character = Character1; 
		currentSlot = character.Find("jersey"); 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		GetOffset(archetype,currentSlot.name,equipmentIndex);
		revertUVs(currentSlot, xOffset, yOffset); 
		
		currentSlot = character.Find("pants"); 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		GetOffset(archetype,currentSlot.name,equipmentIndex);
		revertUVs(currentSlot, xOffset, yOffset); 
		
		currentSlot = character.Find("shoes"); 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		GetOffset(archetype,currentSlot.name,equipmentIndex);
		revertUVs(currentSlot, xOffset, yOffset); 
		
		currentSlot = character.Find("skin"); 
		equipmentIndex =  savedInfo.getEquipment(currentSlot.name,archetype);
		GetOffset(archetype,currentSlot.name,equipmentIndex);
		revertUVs(currentSlot, xOffset, yOffset); 
	}
	/// <summary>
	/// Subtracts the offsets that SetUVAndColor added. Running it twice, or without an earlier
	/// build, shifts the UVs wrongly.
	/// </summary>
	private void revertUVs(Transform currentSlot, float xOffset, float yOffset)
	{
		Mesh mesh = currentSlot.GetComponent<SkinnedMeshRenderer>().sharedMesh;
		Vector2[] meshUVs = mesh.uv;

		if(currentSlot.name != "skin") // skin never got a uv offset, so nothing to revert
		{
			for (int index = 0; index < meshUVs.Length; index++)
			{
				meshUVs[index] = new Vector2( meshUVs[index].x - xOffset, meshUVs[index].y - yOffset );
			}// End for loop 
		}// end NOT skin 


		// Assigns new values.
		mesh.uv = meshUVs;
	}


	/// <summary>
	/// Maps an equipment index to an atlas cell. For the jersey, index 3 gives x 0.375, y 0; index
	/// 9 gives x 0.25, y 0.5. Index 8 is in the high tier, so its x is 0.125.
	/// </summary>
	private void GetOffset(string archetype, string currentSlot, int equipmentIndex)
	{	
		switch (currentSlot)
		{
		case "jersey" : 
			if (equipmentIndex <= 7){
			xOffset = equipmentIndex * 0.125f ;
			yOffset =  0.0f;
			}// End low tier 
			else {
			xOffset = (equipmentIndex - 7) * 0.125f  ;
			yOffset = 0.5f;  	
			}// End high tier 
			break;
		// All archetype branches compute the same thing: x is index times 0.125 and y is 0.
		case "skin" : 	
						if (archetype == ("H")) {
							xOffset = equipmentIndex *  0.125f ;
							yOffset = 0.0f;
						}// End Heavy 
						else if (archetype == ("M")) {
							xOffset = equipmentIndex *  0.125f ;
							yOffset = 0.0f;
						}// End Medium 
						else if (archetype == ("L")) {
							xOffset = equipmentIndex *  0.125f ;
							yOffset = 0.0f;
						}// End Light 
						else 	{	xOffset = equipmentIndex *  0.125f ;
							yOffset = 0.0f;	
						}// End all else 
			break; 
		case "pants" : 
			if (equipmentIndex <= 7){
			xOffset = equipmentIndex * 0.125f ;
			yOffset = 0.0f;
			}// End low tier 
			else{
			xOffset = (equipmentIndex - 7) * 0.125f;
			yOffset = 0.125f;  	
			}// End high tier 
			break; 
		case "helmet" : 
			if (equipmentIndex <= 7) { 
			xOffset = equipmentIndex * 0.125f ;
			yOffset = 0f;
			}// End low tier 
			else {
			xOffset = (equipmentIndex - 7) * 0.125f;
			yOffset = 0.125f;  	
			}// End high tier 
			break;
		// Shoes use a 16-column grid: index 5 gives x 0.3125, and index 17 gives x 0.125, y
		// 0.0625.
		case "shoes" :
			if (equipmentIndex <= 15) 
			{// Low Tier 
			xOffset = equipmentIndex * 0.0625f ;
			yOffset = 0.0f;
			}// End low tier 
			else{// High Tier 
			xOffset = (equipmentIndex - 15) * 0.0625f;
			yOffset = 0.0625f;  	
			}// End high tier 
			break;
		// The case is capitalised, but loadModel passes "accessories", so accessory calls match
		// nothing and keep the earlier offsets.
		case "Accessories" :  
			if (equipmentIndex <= 15){
			xOffset = equipmentIndex * 0.0625f ;
			yOffset = 0.0f;
			}// End low tier 
			else {
			xOffset = (equipmentIndex - 15) * 0.0625f ;
			yOffset = 0.0625f;  	
			}// End high tier 
			break;
			
		}// end switch 
		
		
	}// End getOffset

	/// <summary>
	/// slot picks the model, but trueSlot keeps the original index for the atlas offset, because a
	/// helmet's model is swapped for the face-mask variant.
	/// </summary>
	private Object loadModel (int slot, string item, string archetype, Material currentMaterial, Texture currentTexture, int color  )
	{
		int trueSlot = slot;
		// A helmet other than 7 loads model 0 or 1 by face-mask state; the UV offset still follows
		// the chosen helmet index.
		if(item == "helmet" && slot != 7)  // mask and visor do not work together
		{
			if(savedInfo.getEquipment("faceMask", archetype) == 0)
			{
				slot = 0; 
			}else{
				slot = 1; 
			}
		}
		object Resource = Resources.Load("Packages/" + item + "/" + slot.ToString(),typeof (Transform)); 
		Transform Instance = Instantiate (Resource as Transform, new Vector3(0,0,0),Quaternion.identity) as Transform;
		
		// Scaler gets the remapped slot, not trueSlot.
		Instance = Scaler(item,slot,Instance,archetype); 
		GetOffset(archetype, item, trueSlot); 
		Instance.renderer.material = currentMaterial; 
		Instance.renderer.material.mainTexture = currentTexture;
		Instance.renderer.material.color = GetColorCode(color);
		
		if(item == "helmet")
		{
			// Using .mesh here clones the mesh per instance, so the UV shift does not leak to
			// other helmets.
			Mesh mesh = Instance.GetComponent<MeshFilter>().mesh;
			Vector2[] meshUVs = mesh.uv;
			
			for (int index = 0; index < meshUVs.Length; index++)
			{
				meshUVs[index] = new Vector2( meshUVs[index].x + xOffset, meshUVs[index].y + yOffset );
			}// End for loop 
			// Assigns new values.
			mesh.uv = meshUVs;
		}
		Instance.name = item; 
		return Instance;
	}// End Load model 



	/// <summary>
	/// Codes 0–8 are team colours and 9–17 are skin tones. The default builds Color(255,0,0); Unity
	/// clamps it when displayed, so it shows red.
	/// </summary>
	public Color GetColorCode(int colorCode)
	{
			switch(colorCode)
			{
			case 0:
				return  new Color(1f , 0 , 0);			//Red     
			case 1:
				return new Color(.98f , .53f , 0);		//Orange   
			case 2:
				return new Color(.3f , .55f , 0);		//Green   
			case 3:
				return new Color(0 , 1 , 1);			//Cyan  
			case 4:
				return new Color(.38f , .42f , 1 );		//Blue  
			case 5:
				return new Color(.81f , .08f , 1);		//Purple    
			case 6:
				return new Color(.79f , .49f , .21f );  // Brown     
			case 7:
				return new Color(1 , 1 , 1);			//White
			case 8:				
				return new Color(.32f , .32f , .32f);	// Darke Grey 
					
					
//			SKIN COLORS  ////
			case 9:
			return 		new Color(0.98f , .88f , .84f);//light skin
			
			case 10:
				
			return 		new Color(0.98f , .83f , .82f);//light skin
			
			case 11:
			
			return		new Color(1 , 0.86f , 0.75f);//ligher skin
			
			case 12:

			return		new Color(.88f , 0.71f , 0.52f);//tan skin
			
			case 13:

			return		new Color(.84f , .58f , .37f);//brown skin
			
			case 14:

			return 		new Color(.60f , .38f , .26f);//lightdark brown (more natural)
				

			case 15:

			return 		new Color(.60f , .47f , .39f);//dark skin
			
			case 16:

			return 		new Color(.47f , .28f , .23f);//lightdark brown (more natural)
			
			
			case 17:

			return 		new Color(.21f , .15f , .12f);//lightdark brown (more natural)
			default:
			return		new Color(255 , 0 ,0);	// red 

				
//		SKIN END COLORS ////
			
			}// end switch 
			
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so only 1–3 come up and case 4 is
	/// never reached.
	/// </summary>
	private Material GetRandomSkin()
	{
		int randColor = Random.Range(1,4);
		switch (randColor)
		{
			case 1: 
			colorSk = 14;
			return Resources.Load("Materials/Skin_Brown") as Material;			
			
			case 2:
			colorSk = 16;
			return Resources.Load("Materials/Skin_Dark") as Material;			

			case 3:
			colorSk = 10;
			return Resources.Load("Materials/Skin_Light") as Material;			

			case 4:
			colorSk = 12;
			return Resources.Load("Materials/Skin_Yellow") as Material;			

			default:
			colorSk = 10;
			return Resources.Load("Materials/Skin_Light") as Material;	
		}// End random 
	}	

	/// <summary>
	/// Sets the scale by archetype and item. Accessory slots 0–2 are shoulder pads, 3 the wrists, 4
	/// the neck and 5 the finger; anything else is left unscaled.
	/// </summary>
	private Transform Scaler (string item, int slot, Transform model, string archetype)
	{
		// Scale Helmet
		if (item == "helmet" || item == "visor")
		{
			switch (archetype)
			{
				case "H" : 
				model.localScale = new Vector3(1.12f, 1.12f, 1.12f);
				return model; // skip other checks 	
				
				case "M" : 
				model.localScale = new Vector3(1.06f, 1.06f, 1.06f);
				return model; // skip other checks 	
				
				case "L" : 
				model.localScale = new Vector3(.89f, .89f, .89f);
				return model; // skip other checks 	
			} // End switch
		}// End If Helmet 
		
		// Scale Shoulderpads
		if (item == "accessories" && slot <= 2)
		{
			switch ( archetype)
			{
				case "H" : 
				model.localScale = new Vector3(1f,1f,1f);

				return model; // skip other checks 	
				case "M" : 
				print("scale for medium");
				model.localScale = new Vector3(.71f,.71f,.71f);
				return model; // skip other checks 	
				case "L" : 
				model.localScale = new Vector3(.5f,.5f,.5f);
				return model; // skip other checks 	
				
			} // End switch
		} // scale shoulderpads
		
		// Scale Left and Right wrist 
		if(item == "accessories" && slot == 3)
		{

				switch ( archetype)
				{
					case "H" : 
					model.localScale = new Vector3(1f,1f,1f);
				
				return model; // skip other checks 	
					case "M" : 
					print("scale for medium");
				model.localScale = new Vector3(.85f,.85f,.85f);
				return model; // skip other checks 	
					case "L" : 
					model.localScale = new Vector3(.50f,.50f,.50f);
				return model; // skip other checks 	
				
			} // End switch
		}

		// Scale Necklace 
		if(item == "accessories" && slot == 4)
		{
			
			switch ( archetype)
			{
			case "H" : 
				model.localScale = new Vector3(1f,1f,1f);
				
				return model; // skip other checks 	
			case "M" : 
				print("scale for medium");
				model.localScale = new Vector3(.85f,.85f,.85f);
				return model; // skip other checks 	
			case "L" : 
				model.localScale = new Vector3(.70f,.70f,.70f);
				return model; // skip other checks 	
				
			} // End switch
		}
		
		// Scale Finger 
		if(item == "accessories" && slot == 5)
		{
			
			switch ( archetype)
			{
			case "H" : 
				model.localScale = new Vector3(1f,1f,1f);
				
				return model; // skip other checks 	
			case "M" : 
				print("scale for medium");
				model.localScale = new Vector3(1f,1f,1f);
				return model; // skip other checks 	
			case "L" : 
				model.localScale = new Vector3(.80f,.80f,.80f);
				return model; // skip other checks 	
				
			} // End switch
		}		

		return model; 
	}// end scaler

// used to check input 
	private bool isValidPackage(string package)
	{
		switch(package)
		{
		case "default" : 
		case "characters" : 
			return true; // end valid packages 	
		default : 
			return false; // end not valid packages 	
		}// end of xml checks 
	}// END check package

/* used to check input */ 
	private bool isValidSlot(string slot)
	{
		switch(slot)
		{
		case "Helmet": 
		case "Shoulder": 
		case "Jersey": 
		case "Pants": 
		case "Neck": 
		case "Shoes": 
		case "H" : // Heavy
		case "L" : // Light 
		case "M" : // Medium  	
			return true; // valid 
		default : 
			return false; // invalid 
		} // end of valid checks 
		
	}// END CHECK SLOT 

	private bool isValidArchetype(string archetype)
	{
		switch(archetype)
		{
		case "M" : // middle 
		case "H" : // heavy 
		case "L" : // light 
			return true; // valid 
		default : 
			return false; // invalid 
		} // end of valid checks 
		
	}// END CHECK archetype

}// END CLASS 
