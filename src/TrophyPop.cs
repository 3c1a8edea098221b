/*
 * Spawns a trophy model chosen by index at a fixed world position, gives it a material and a
 * rotation component, and puts it on a layer for a separate camera. Dismiss destroys both the
 * model and this holder, so PopTrophy must run first or trophy is null.
 */
using UnityEngine;

public class TrophyPop : MonoBehaviour {
	private Transform trophy;
	/// <summary>
	/// Fixed world position where every trophy model is spawned.
	/// </summary>
	private Vector3 trophySocket = new Vector3(-4.3f, 3.74f, -9.45f);
	
	
	public void PopTrophy(int trophyEarned)
	{
		LoadGraphics(trophyEarned);
		trophy.gameObject.AddComponent<RotateScript>();
		trophy.gameObject.layer = 9; //show only on toast camera
	}
	public void Dismiss()
	{
		Destroy(trophy.gameObject);
		Destroy(gameObject);
	}
	private void LoadGraphics(int trophyEarned) {
		
		// The prefab path is the index itself, so each index needs a matching "trophies/<index>"
		// resource.
		Transform resource = Resources.Load( ("trophies/" + trophyEarned.ToString()), typeof(Transform)) as Transform;
		trophy = Instantiate(resource, trophySocket, Quaternion.identity) as Transform;
		trophy.renderer.material = LoadMaterial(trophyEarned);
		
	}
	
	private Material LoadMaterial(int trophyEarned) {
		Material mat;
		// Indices 0 and 3 map to bronze, 1 and 4 to silver, and 2, 5 and all others to gold, so
		// only the model differs between the two sets.
		switch(trophyEarned) {
			
		case 0:
			mat = Resources.Load("Materials/Trophy_Bronze",typeof(Material)) as Material;
			break;
		case 1:
			mat = Resources.Load("Materials/Trophy_Silver",typeof(Material)) as Material;
			break;
		case	2:
			mat = Resources.Load("Materials/Trophy_Gold",typeof(Material)) as Material;
			break;
		case	3:
			mat = Resources.Load("Materials/Trophy_Bronze",typeof(Material)) as Material;
			break;
		case	4:
			mat = Resources.Load("Materials/Trophy_Silver",typeof(Material)) as Material;
			break;
		case	5:
			mat = Resources.Load("Materials/Trophy_Gold",typeof(Material)) as Material;
			break;
		default:
			mat = Resources.Load("Materials/Trophy_Gold",typeof(Material)) as Material;
			break;
		}
		return mat;
	}
}
