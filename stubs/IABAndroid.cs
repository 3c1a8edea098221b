// Stand-in for the Android in-app billing plug-in (IABAndroid). There is no market here: it answers
// unpaid, a second after it is asked, so every purchase ends in a failed result. Only a test's own call
// to answerPaidForTest makes it answer paid.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	
	static bool paid;
	
	public static void answerPaidForTest(bool answerPaid)
	{
		paid = answerPaid;
	}
	
	public static void init(string publicKey)
	{
		paid = false;
		Debug.Log("IABAndroid.init");
	}
	
	public static void startCheckBillingAvailableRequest()
	{
		Debug.Log("IABAndroid: billing check requested");
	}
	
	// The market answers a second after it is asked, as the phone's billing service does after its own screens.
	public static void purchaseProduct(string productId)
	{
		Debug.Log("IABAndroid.purchaseProduct " + productId);
		new GameObject("IABAndroidMarket").AddComponent<Market>().productId = productId;
	}
	
	class Market : MonoBehaviour
	{
		internal string productId;
		float askedAt = Time.time;
		
		void Update()
		{
			if(Time.time < askedAt + 1)
				return;
			Destroy(gameObject);
			Debug.Log("IABAndroid answers " + productId + (paid ? ": paid" : ": unpaid"));
			if(paid) {
				if(purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
			}
			else if(purchaseFailedEvent != null) purchaseFailedEvent("unpaid");
		}
	}
}
