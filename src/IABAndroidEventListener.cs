using UnityEngine;

/// <summary>
/// The store's billing listener: hears IABAndroid's purchase results and hands them to the StoreGUI.
/// </summary>
public class IABAndroidEventListener : MonoBehaviour
{
	private StoreGUI gui;
	
	void Awake(){
		IABAndroid.purchaseSucceededEvent += purchaseSucceeded;
		IABAndroid.purchaseFailedEvent += purchaseFailed;
	}
	
	public void setStoreGUI(StoreGUI storeGUI){
		gui = storeGUI;
	}
	
	//a listener left behind by an earlier store scene stops listening
	private bool gone(){
		if(this == null || gui == null){
			IABAndroid.purchaseSucceededEvent -= purchaseSucceeded;
			IABAndroid.purchaseFailedEvent -= purchaseFailed;
			return true;
		}
		return false;
	}
	
	private void purchaseSucceeded(string productId){
		if(gone())
			return;
		gui.addMoney();
		gui.UpdateGUI();
		gui.DismissPopUp();
	}
	
	private void purchaseFailed(string error){
		if(gone())
			return;
		Debug.Log("purchase failed: " + error);
		gui.DismissPopUp();
	}
}
