// Stand-in for the Zallalin ads and billing SDK: it answers unpaid (no purchase completes, no rewarded ad is ready) unless a test's own call on the stand-in API completes one.
using UnityEngine;

public class ZallalinSDK : MonoBehaviour
{
    const string PurchaseCountKey = "ZallalinSDK_PurchaseCount";
    const string InterstitialOffKey = "ZallalinSDK_InterstitialOff";
    const string BannerOffKey = "ZallalinSDK_BannerOff";

    ZallalinComponent buyer;
    string pendingProductId;
    ZallalinComponent watcher;
    bool rewardAdReady;
    int purchaseSerial;

    public static ZallalinSDK Instance() { return LiveInstance<ZallalinSDK>.Get(true); }

    // ---- billing ----

    /// <summary>Starts a purchase: the caller and product are remembered; nothing completes here.</summary>
    public void BillItem(ZallalinComponent caller, string productId)
    {
        buyer = caller;
        pendingProductId = productId;
        purchaseSerial++;
        Debug.Log("ZallalinSDK: purchase of " + productId + " started, waiting for the store");
    }

    /// <summary>The store reported a completed purchase: count it, then tell the buyer once.</summary>
    public void OnBuy()
    {
        if (pendingProductId == null) return;
        ZallalinComponent caller = buyer;
        buyer = null;
        pendingProductId = null;
        PlayerPrefs.SetInt(PurchaseCountKey, TotalPurchaseCount() + 1);
        PlayerPrefs.Save();
        if (caller != null) caller.BuySucceeded();
    }

    public void onTransactionsRestoredEvent(bool success)
    {
        Debug.Log("ZallalinSDK: transactions restored: " + success);
    }

    public int TotalPurchaseCount()
    {
        return PlayerPrefs.GetInt(PurchaseCountKey, 0);
    }

    // ---- ads ----

    public void CloseAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt(InterstitialOffKey, 1);
        PlayerPrefs.Save();
    }

    public void CloseAdMobeBannerAllTheTime()
    {
        PlayerPrefs.SetInt(BannerOffKey, 1);
        PlayerPrefs.Save();
    }

    /// <summary>True while interstitial ads are on; false once they were removed for good.</summary>
    public bool isAdmobInterstitialOpen
    {
        get { return PlayerPrefs.GetInt(InterstitialOffKey, 0) == 0; }
    }

    public bool IsRewardAdReady()
    {
        return rewardAdReady;
    }

    /// <summary>Asks for a rewarded ad: the caller is remembered; no reward is given here.</summary>
    public void WatchRewardAd(ZallalinComponent caller)
    {
        watcher = caller;
        Debug.Log("ZallalinSDK: rewarded ad requested");
    }

    // ---- stand-in API ----

    /// <summary>stand-in API: only a test's own call. The product of the purchase started last, or null.</summary>
    public string PendingProductId { get { return pendingProductId; } }

    /// <summary>stand-in API: only a test's own call. Whether a rewarded ad was asked for and not yet earned.</summary>
    public bool HasPendingReward { get { return watcher != null; } }

    /// <summary>
    /// stand-in API: only a test's own call. The store completes the pending purchase: Unibill's
    /// purchase-complete event is raised (the game forwards it to OnBuy), and if nothing forwarded it,
    /// OnBuy runs here; either way the count rises by one and the buyer's BuySucceeded runs once.
    /// Returns false when no purchase was pending.
    /// </summary>
    public bool CompletePendingPurchase()
    {
        if (pendingProductId == null) return false;
        int serial = purchaseSerial;
        Unibiller.CompletePurchase(pendingProductId);
        if (pendingProductId != null && serial == purchaseSerial) OnBuy();
        return true;
    }

    /// <summary>stand-in API: only a test's own call. Makes a rewarded ad ready (or not).</summary>
    public void SetRewardAdReady(bool ready)
    {
        rewardAdReady = ready;
    }

    /// <summary>
    /// stand-in API: only a test's own call. The pending rewarded ad earns its reward: the caller's
    /// OnRewardAdCompleted runs once. Returns false when no live caller was waiting.
    /// </summary>
    public bool EarnPendingReward()
    {
        ZallalinComponent caller = watcher;
        watcher = null;
        if (caller == null) return false;
        caller.OnRewardAdCompleted();
        return true;
    }
}
