// Stand-in for the ads and billing SDK (not rebuilt): interstitials are logged until they are
// closed for good; billing answers unpaid and never calls BuySucceeded, unless a test's own call
// has set payForTests.
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
}

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static readonly SDKManager instance = new SDKManager();
    bool interstitialsClosed;
    public static bool payForTests;

    public static SDKManager Instance() { return instance; }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (!interstitialsClosed) Debug.Log("Ad: " + type);
    }

    public void CloseAdMobeInterstitialAllTheTime() { interstitialsClosed = true; }

    public void BillItem(SDKComponent item, string key)
    {
        Debug.Log("Billing: " + key + (payForTests ? " paid by a test" : " unpaid"));
        if (payForTests) item.BuySucceeded();
    }
}
