/*
 * Keeps the player's cash balance in PlayerPrefs, together with running totals of bought cash and
 * of bought cash already spent. Awake loads all three values, and every change writes all three
 * back at once.
 */
using UnityEngine;

public class moneyData : MonoBehaviour
{

	private int currentCash;

    private int purchasedCash;
    private int spentPurchasedCash;

	private void Awake()
	{
		// Only currentCash is checked, because initCash always writes all three keys together,
		// starting at 300.
		if (!PlayerPrefs.HasKey ("currentCash")) 
		{
			initCash();		
		}// End PlayerPrefs check 

		currentCash = PlayerPrefs.GetInt("currentCash");
        purchasedCash = PlayerPrefs.GetInt("purchasedCash");
        spentPurchasedCash = PlayerPrefs.GetInt("spentPurchasedCash");
	}// End Awake 

	public bool spendCash( int spentCash)
	{
		// Spending the exact balance is allowed and leaves zero.
		if (spentCash <= currentCash)
		{
			// IAP Refund Detection
            int nonSpentPurchases = purchasedCash - spentPurchasedCash;
            if(nonSpentPurchases > 0)
            {
                if (nonSpentPurchases > spentCash)
                {
                    spentPurchasedCash += spentCash;
                }
                else
                {
                    spentPurchasedCash += nonSpentPurchases;
                }                
            }

			currentCash -= spentCash; 
			saveCashData();
			return true; // Sucess
		}// End sufficient Funds check 

		return false; // insuffficient funds 
	}// End spendCash

	private void saveCashData()
	{
		PlayerPrefs.SetInt("currentCash",currentCash);
        PlayerPrefs.SetInt("purchasedCash", purchasedCash);
        PlayerPrefs.SetInt("spentPurchasedCash", spentPurchasedCash);
        PlayerPrefs.Save ();
	}// End save cashData 

	private void initCash()
	{
		PlayerPrefs.SetInt("currentCash",300);
		PlayerPrefs.SetInt("purchasedCash", 0 );
        PlayerPrefs.SetInt("spentPurchasedCash", 0);
		PlayerPrefs.Save ();
	}// End inicash 
	
	public string getFormattedCashString()
	{
		return "$ " + currentCash.ToString();
	}	

	public string getCashString()
	{
		return getFormattedCashString();
	}// End getCash

	public int getCurrentCash()
	{
		return currentCash;
	}// End return currentCast 
	
	public void addCash (int earnedCash)
	{
		print ("!ADDD!!!!!!");
		currentCash += earnedCash; 
		saveCashData(); 
	}

    public void addPurchasedCash(int _Cash)
    {
        // Bought cash raises both the balance and the bought total, so spendCash can count it down
        // later.
        currentCash += _Cash; 
        purchasedCash += _Cash;
        saveCashData();
    }

}// End Class 
