/*
 * A purchasable offer. ClickBuy asks the SDK to bill the item key. On success the callback adds
 * AddCoin to the user's money, turns off interstitial ads if removeAd is set, and destroys the
 * offer object so it cannot be bought again in this scene.
 */
using UnityEngine;

public class SpecialOffer : ZallalinComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd = false;


    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Singleton().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if(removeAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        Destroy(gameObject);
    }
}
