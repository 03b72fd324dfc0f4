/*
 * Purchase button for a special offer. ClickBuy bills the item named by key. When BuySucceeded
 * runs, the player gets AddCoin coins, interstitial and banner ads are switched off if removeAd is
 * set, and the SpecialPanel is hidden.
 */
using UnityEngine;


public class SpecialOfferButton : ZallalinComponent
{

    public string key;
    public int AddCoin = 0;

    public bool removeAd;

	public void ClickBuy () {
        ZallalinSDK.Instance().BillItem(this, key);
	}

    public override void BuySucceeded()
    {
        Main.Singleton().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");

        if (removeAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
            ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        }

        UITween.HideTween("SpecialPanel");
    }
}
