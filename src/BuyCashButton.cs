/*
 * Starts an in-app purchase for key through SDKManager. When BuySucceeded is called back, it adds
 * AddCoin to the user's money and, if removeAd is set, turns interstitial ads off.
 */
using UnityEngine;

public class BuyCashButton : SDKComponent
{
	public string key;
	public int AddCoin;
	public bool removeAd;
	void Start ()
	{
		
	}

	public void ClickBuy ()
	{
		SDKManager.Instance ().BillItem (this, key);
	}

	public override void BuySucceeded ()
	{
		Main.Sington ().GetUserData ().money += AddCoin;

		Debug.Log ("BuyOK");
		if (removeAd) {
			SDKManager.Instance ().CloseAdMobeInterstitialAllTheTime ();
		}
	}
}
