/*
 * Reads the first touch each frame and routes it when it ends. StoreGUI.hitTest gets it first, and
 * only if no button takes it and it moved at least 30 pixels is it treated as a swipe, which
 * changes shelves through ShelfManager and StoreGUI. ShelfManager is added and set up in Awake and
 * ticked by pseudoUpdate every frame, with or without a touch.
 */
using UnityEngine;

public class StoreInputHandler : MonoBehaviour {
	
	private ShelfManager shelfManager;
	
	private StoreGUI gui;
	
	private Touch initialTouch;
	
	
	void Awake(){
		shelfManager = gameObject.AddComponent<ShelfManager>();
		shelfManager.initialization();
		
	}
	
	// Use this for initialization
	void Start () {
		gui = gameObject.GetComponent<StoreGUI>();
					
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0 ){
			catchInput();
		}
		shelfManager.pseudoUpdate();
	}
	
	//Gets the user input
	private void catchInput(){
		Touch t = Input.GetTouch(0);

		if(t.phase == TouchPhase.Began){
		  // Kept from the Began phase so the Ended phase can measure the drag.
		  initialTouch = t;
		}
		
		if(t.phase == TouchPhase.Ended){
			float yDiff = Mathf.Abs(t.position.y - initialTouch.position.y);
			float xDiff = Mathf.Abs(t.position.x - initialTouch.position.x);
			
			
			if(gui.hitTest(t.position)){
				return;	
			}
			
			float limDragLen = 30f;
			// Horizontal plus vertical distance: 20 up and 5 across make 25, which is below 30, so
			// the touch is ignored.
			if(yDiff + xDiff < limDragLen){
				return;	
			}
				if(yDiff > xDiff){
					if(gui.isPreviewOn()){
						gui.DestroyClone();
					}
					
					// An upward drag calls swipeDown and lowers shelfIndex.
					if(t.position.y > initialTouch.position.y){
						shelfManager.swipeDown();
						gui.down();
					}else{
						shelfManager.swipeUp();
						gui.up();
						
					}
				}else{
					if(gui.isPreviewOn()){
						gui.DestroyClone();
					}
					if(t.position.x > initialTouch.position.x){
						shelfManager.swipeLeft();
					}else{
						shelfManager.swipeRight();
						
					}
				}
				
				
		}
		
	}
}
