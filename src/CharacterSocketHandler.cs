/*
 * Attaches equipment transforms to bone sockets on a character and places them by archetype. Each
 * setter stores the item and reparents it to its socket. For "H", "M" or "L" it then moves the
 * item to a fixed offset from the socket. Right-side pieces also get a negative x scale, so one
 * model serves both sides. changeitemLayer later moves the attached items onto one layer, so the
 * setters must run before it.
 */
using UnityEngine;

public class CharacterSocketHandler : MonoBehaviour {
	
	public Transform lShoulderSocket, rShoulderSocket, lWristSocket, rWristSocket, headSocket;
	Transform lShoulderItem, rShoulderItem, lWristItem, rWristItem, helmet, visor, neckItem;
	
	public void setLShoulderItem(Transform item, string archetype){
		lShoulderItem = item;
		// Reparenting keeps the world position, so the offset below is applied in world space and
		// does not turn with the socket.
		lShoulderItem.parent = lShoulderSocket;
		switch(archetype){
			// Any other archetype leaves the item parented at its current world position, with no
			// offset.
			case "H": 
				lShoulderItem.position = lShoulderSocket.position + new Vector3(0,-0.1f,0.05f); 
				break;
			case "M":
				lShoulderItem.position = lShoulderSocket.position + new Vector3(0.1f,-0.05f,0.02f); 
				break;
			case "L":
				// The yaw is added to whatever local rotation the item has after reparenting, so
				// placing the same item twice turns it by 80 degrees.
				lShoulderItem.localEulerAngles += new Vector3(0,-40,0);
				lShoulderItem.position = lShoulderSocket.position + new Vector3(0,0.01f,0); 
				break;
			default:
				break;
		}
	}
	
	public void setRShoulderItem(Transform item, string archetype){
		rShoulderItem = item;
		rShoulderItem.parent = rShoulderSocket;
		switch(archetype){
			case "H":
				// The negative x scale mirrors the shoulder mesh for the right side; for "L" it is
				// also shrunk to 0.8.
				rShoulderItem.localScale = new Vector3(-1,1,1);
				rShoulderItem.position = rShoulderSocket.position + new Vector3(0,-0.1f,0.05f); 
				break;
			case "M":
				rShoulderItem.localScale = new Vector3(-1,1,1);
				rShoulderItem.position = rShoulderSocket.position + new Vector3(-0.1f,-0.05f,0.02f); 
				break;
			case "L":
				rShoulderItem.localScale = new Vector3(-0.8f,0.8f,0.8f);
				rShoulderItem.localEulerAngles += new Vector3(0,-40,0);
				rShoulderItem.position = rShoulderSocket.position + new Vector3(0,0.01f,0);
				break;
			default:
				break;
		}	
	}
	
	public void setLWristItem(Transform item, string archetype){
		lWristItem = item;
		lWristItem.parent = lWristSocket;
		
		switch(archetype){
			case "H":
				lWristItem.position = lWristSocket.position + new Vector3(-0.255f,-0.255f, 0.115f);
				break;
			case "M":
				lWristItem.position = lWristSocket.position + new Vector3(-0.240f,-0.240f, 0.09f);
				break;
			case "L":
				lWristItem.position = lWristSocket.position + new Vector3(-0.200f,-0.230f, 0.03f);
				break;
			default:
				break;
		}
		
		
	}
	
	public void setRWristItem(Transform item, string archetype){
		rWristItem = item;
		rWristItem.parent = rWristSocket;
		switch(archetype){
			case "H":
				// Right wrists are mirrored the same way; "M" and "L" are also scaled down, to
				// 0.71 and 0.5.
				rWristItem.localScale = new Vector3(-1,1,1);
				// These offsets match the left wrist's offsets with x negated.
				rWristItem.position = rWristSocket.position + new Vector3(0.255f,-0.255f, 0.115f);
				break;
			case "M":
				rWristItem.localScale = new Vector3(-0.710f,0.710f,0.710f);
				rWristItem.position = rWristSocket.position + new Vector3(0.24f,-0.24f, 0.09f);
				break;
			case "L":
				rWristItem.localScale = new Vector3(-0.5f,0.5f,0.5f);
				rWristItem.position = rWristSocket.position + new Vector3(0.2f,-0.23f, 0.03f);
				break;
			default:
				break;
		}
	}
	
	public void setVisorItem(Transform item, string archetype){
		visor = item;
		// Visor, helmet and neck items all hang off the head socket, so they move with the head.
		visor.parent = headSocket;
		switch(archetype){
			case "H":
				visor.position = headSocket.position + new Vector3(0, 0f, 0.2805f);
				break;
			case "M":
				visor.position = headSocket.position + new Vector3(0, -0.0401f, 0.217f);
				break;
			case "L":
				visor.position = headSocket.position + new Vector3(0, -0.006f, 0.172f);
				break;
			default:
				break;
		}
		
	}
	
	public void setHelmetItem(Transform item, string archetype){
		helmet = item;
		helmet.parent = headSocket;
		switch(archetype){
			case "H":
				helmet.position = headSocket.position;
				break;
			case "M":
				// Helmet offsets are written per component; "H" sits exactly on the socket.
				helmet.position = new Vector3(headSocket.position.x, headSocket.position.y - 0.03f, headSocket.position.z-0.05f);
				break;
			case "L":
				helmet.position = new Vector3(headSocket.position.x, headSocket.position.y - 0.01f, headSocket.position.z-0.05f);
				break;
			default:
				break;
		}
		
	}
	
	public void setNeckItem(Transform item, string archetype){
		neckItem = item;
		neckItem.parent = headSocket;
		switch(archetype){
			case "H":
				neckItem.position = headSocket.position + new Vector3(0, -0.15f, -0.1f);
				break;
			case "M":
				neckItem.position = headSocket.position + new Vector3(0, -0.25f, -0.15f);
				break;
			case "L":
				neckItem.position = headSocket.position + new Vector3(0, -0.23f, -0.1f);
				break;
			default:
				break;
		}
		
	} 
	
	public void changeitemLayer(int layerId){
		
		// The helmet is read without a null check, so setHelmetItem must have run before this.
		helmet.gameObject.layer = layerId;  
		
		if(neckItem != null){
			neckItem.gameObject.layer = layerId;
		}	
		
		// Both shoulders are updated whenever the left one is set, so the right shoulder must also
		// be set by then.
		if(lShoulderItem != null){ 
			lShoulderItem.gameObject.layer = layerId;
			rShoulderItem.gameObject.layer = layerId;
			
		}
		
		if(lWristItem != null){
			lWristItem.gameObject.layer = layerId;
			
		}
		if(rWristItem != null){ 
			rWristItem.gameObject.layer = layerId;
		}
		
		
		
		
	}
}
