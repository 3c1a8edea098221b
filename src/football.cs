/*
 * Moves a ball toward a receiver's ball socket and then pins it there. setRecieverAndThrow must
 * run before pseudoUpdate, which some other component calls each step.
 */
using UnityEngine;

public class football : MonoBehaviour {

	private PlayerStats reciever;
	private Transform ballSocket; 
	private int throwSpeed = 30; 
	
	private bool thrown = true; 


	public void pseudoUpdate () 
	{		
		// Inside 0.3 units the throw ends, and thrown stays false until the next
		// setRecieverAndThrow.
		if(Vector3.Distance(transform.position , ballSocket.position) < 0.3f)
		{
			thrown = false; 
		} 
		if (thrown)
			flying(); 
		else 
			held(); 
	}// End update 

	private void flying () 
	{
		transform.LookAt(ballSocket);
		Vector3 direction = ToolBox.getDirection(transform.position,ballSocket.position);  
		// With a fixedDeltaTime of 0.02, each call moves 30 * 0.02 = 0.6 times the direction
		// vector.
		transform.position = transform.position + (direction * (throwSpeed * Time.fixedDeltaTime)) ; 

	}// End flying 

	private void held () 
	{
		reciever.catchBall();
		transform.position = ballSocket.position; 
		transform.rotation = ballSocket.rotation; 
	}// End held 

	public void setRecieverAndThrow (PlayerStats _reciever)
	{
		reciever = _reciever; 
		ballSocket = reciever.getBallSocket(); 
		thrown = true; 
	}

}// End Football class 
