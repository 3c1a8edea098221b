/*
 * Creates store product models from Resources by category and index, each placed at the origin
 * with its own rotation and scale. grabProduct picks the loader from the category string. Unknown
 * categories and specialMoves return the noProduct reference instead of a new instance. Helmets,
 * jerseys and pants are tinted by colorReference from ProductManager.primaryColor, while shoes,
 * accessories and money keep their prefab colours.
 */
using UnityEngine;

public class loader : MonoBehaviour {
	
	/// <summary>
	/// The field initializer copies the static CameraMover.shelfIndex once, when the component is
	/// created, so later changes to the static are not seen here.
	/// </summary>
	private int shelf = CameraMover.shelfIndex;
	
	/// <summary>
	/// Returned as-is for categories with no model, so every such caller gets this same shared
	/// object.
	/// </summary>
	public Transform noProduct;
	
	
	/// <summary>
	/// Each category loads "Store/Products/&lt;folder&gt;/&lt;index&gt;", so helmet 3 loads
	/// Store/Products/Helmets/3. The folder names are not the category strings (Helmets, Jersey,
	/// Accessories), so a new category needs both a case here and its own folder.
	/// </summary>
	public Transform grabProduct(string slot, int index){
		switch(slot){
			case "helmet":
				return helmet(index);
			case "jersey":		
				return jersey(index);
			case "pants":
				return pants(index);
			case "shoes":
				return shoes(index);
			case "accessories":
				return accessories(index);
			case "money":
				return money(index);
			case "specialMoves":
				return special(index);
			default:
				return noProduct;
		}
	}
	
	private Transform helmet(int index){
		Transform prefab = Resources.Load("Store/Products/Helmets/"+index.ToString(), typeof(Transform)) as Transform;
		// Rotations differ per category, and uniform scales range from 0.1 for jerseys and pants
		// up to 2.2 for helmets, so each prefab must be authored for the scale its loader applies.
		Transform instance = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.Euler(-10f, -40f, 0f)) as Transform;
		instance.localScale = new Vector3(2.2f,2.2f,2.2f);
		// The tint is set only on the renderer of the root object, so renderers on child objects
		// keep their own material colours.
		instance.renderer.material.color = colorReference(ProductManager.primaryColor);
		return instance;
	}
	
	private Transform jersey(int index){
		Transform prefab = Resources.Load("Store/Products/Jersey/"+index.ToString(), typeof(Transform)) as Transform;
		Transform instance = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.Euler(0f, -135f, 0f)) as Transform;
		instance.localScale = new Vector3(0.1f,0.1f,0.1f);
		instance.renderer.material.color = colorReference(ProductManager.primaryColor);
		return instance;
	}
	
	private Transform pants(int index){
		Transform prefab = Resources.Load("Store/Products/Pants/"+index.ToString(), typeof(Transform)) as Transform;
		Transform instance = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.Euler(-64f, 45f, 0f)) as Transform;
		instance.localScale = new Vector3(0.1f,0.1f,0.1f);
		instance.renderer.material.color = colorReference(ProductManager.primaryColor);
		return instance;
	}
	
	private Transform shoes(int index){
		Transform prefab = Resources.Load("Store/Products/Shoes/"+index.ToString(), typeof(Transform)) as Transform;
		Transform instance = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.Euler(30f, 135f, 0f)) as Transform;
		instance.localScale = new Vector3(0.8f,0.8f,0.8f);
		
		return instance;
	}
	
	private Transform accessories(int index){
		Transform prefab = Resources.Load("Store/Products/Accessories/"+index.ToString(), typeof(Transform)) as Transform;
		Transform instance = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.Euler(15f, -135f, 0f)) as Transform;
		instance.localScale = new Vector3(1f,1f,1f);
		return instance;
	}
	
	private Transform money(int index){
		Transform prefab = Resources.Load("Store/Products/Money/"+index.ToString(), typeof(Transform)) as Transform;
		// Money is the one category placed off the origin, one unit lower.
		Transform instance = Instantiate(prefab, new Vector3(0, -1f, 0), Quaternion.Euler(0f, 0f, 0f)) as Transform;
		instance.localScale = new Vector3(1f,1f,1f);
		return instance;
	}
	
	private Transform special(int index){
		return noProduct;
	}
	
	
	/// <summary>
	/// Maps a palette index from 0 to 17 to a Color whose components run from 0 to 1. Indices 9 to
	/// 17 follow the inline comments from bright beige down to very dark brown, so the table's
	/// order has meaning and new colours belong at the end.
	/// </summary>
	private Color colorReference(int colorIndex){
		switch(colorIndex){
			case 0:
				//red
				return new Color(1f, 0f, 0f);
			case 1:
				//orange
				return new Color(0.98f, 0.53f, 0f);
			case 2:
				//green
				return new Color(0.3f, 0.55f, 0f);
			case 3:
				//cyan
				return new Color(0f, 1f, 1f);
			case 4:
				//blue
				return new Color(0.38f, 0.42f, 1f);
			case 5:
				//purple
				return new Color(0.81f, 0.08f, 1f);
			case 6:
				//camo
				return new Color(0.79f, 0.49f, 0.21f);
			case 7:
				//---- White -----
				return new Color(1f, 1f, 1f);
			case 8:
				//---- Dark -----
				return new Color(0.32f, 0.32f, 0.32f);
			case 9:
				//	---- Bright Beige -----
				return new Color(0.98f, 0.88f, 0.84f);

			case 10:
				//	---- Beige -----
				return new Color(0.98f, 0.83f, 0.82f);
			case 11:
				//	---- Moderate Beige -----
				return new Color(1f, 0.86f, 0.75f);
			 case 12:
				//	---- More Beige -----
				return new Color(0.88f, 0.71f, 0.52f);
			 case 13:
				//	---- Even More Beige -----
				return new Color(0.84f, 0.58f, 0.37f);
			  case 14:
				//	---- Yeah More Beige -----
				return new Color(0.6f, 0.38f, 0.26f);
			case 15:
				//	---- more Beige, really tho -----
				return new Color(0.6f, 0.47f, 0.39f);
			case 16:
				//	---- Dark Dark Brown -----
				return new Color(0.47f, 0.28f, 0.23f);

			case 17:
				//	---- DARK DARK DARK Brown -----
				return new Color(0.21f, 0.15f, 0.12f);
				
			default:
					return new Color(255f, 0f, 0f);
		}
		
	}
}
