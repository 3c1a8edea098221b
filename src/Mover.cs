using UnityEngine;

public class Mover : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	// Rises 0.014 per frame; past y 6 only this script is removed, the object stays.
	gameObject.transform.Translate(0f, .014f, 0f);
	
	if(gameObject.transform.position.y > 6f)
		Destroy(this);
	}
}
