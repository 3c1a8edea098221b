using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//this manager is used currenlty in the advanced equipment menu, I don't want to lose it because I am a coding noob
public class ShelfManager : MonoBehaviour {
	
	/// <summary>
	/// Loader must push the 8 shelves before initialPlacement pops 8. Popping an empty stack
	/// throws.
	/// </summary>
	Stack<shelf> shelfBag = new Stack<shelf>();
	shelf[] activeShelves = new shelf[8];
	private Transform shelfWithBar;
	float shelfHeight = .85f;
	private CameraMover cam;

	public struct shelf{
		public Transform graphic;
		public int shelfNumber;
	}

	void Start () {
		// Adding CameraMover runs its Awake immediately, which builds the product shelves.
		cam = Camera.mainCamera.gameObject.AddComponent<CameraMover> ();
	}

	//mostly just calls things in the object not constantly updated
	public void pseudoUpdate(){
		
		cam.pseudoUpdate ();
		
	}

	//calls the camera to move up
	public void swipeUp(){
		cam.moveUp();
	}

	//calls the camera to move down
	public void swipeDown(){
		cam.moveDown ();
	}

	//calls the camera to move right on current shelf
	public void swipeRight(){
		cam.moveRight();
	}

	//calls the camera to move left on current shelf
	public void swipeLeft(){
		cam.moveLeft();
	}

	//sets things up
	public void initialization ()
	{
		Loader ();
		initialPlacement ();
	}

	//moves the first shelf down so they are in line intially after loading
	void initialPlacement ()
	{
		for (int i = 0; i < 8; i++) {
			activeShelves[i] = shelfBag.Pop ();
			// Each shelf is raised by 0.85 times its slot and pushed 1 unit back.
			activeShelves[i].graphic.position += new Vector3 (0, i * shelfHeight, 1);
		}

	}
	
	//loads all the shelves
	void Loader ()
	{
		Transform shelf;
		shelf shlf;
		for (int i = 0; i < 8; i ++) {
			shelf=Resources.Load("store/shelf",typeof(Transform)) as Transform;
			shlf = new ShelfManager.shelf();
			// Every shelf is the same prefab turned 90 degrees about y, so the reversed pop order
			// does not matter.
			shlf.graphic=Instantiate(shelf,new Vector3(0,0,0),Quaternion.Euler(0,90,0)) as Transform;
			shelfBag.Push(shlf);
		}
	}

}
