/*
 * Buy button for an in-app item: ClickBuy hands itself and key to the SDK, and BuySucceeded adds
 * AddCoin to the user's money and, if removeAd is set, turns off interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : ZallalinComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd ;
    public Text addText;

    //價格
    public float price;
    public Text priceText;
    //買現金的圖片
    public Image icon;
    //廣告背景
    public Image hotImage;

    // Use this for initialization
    void Start()
    {

    }

    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Singleton().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }

    }

    [ContextMenu("FillInfo")]
    public void FillInfo() {
        addText.text = AddCoin.ToString();
        // Editor helper; the price shows two decimals, so 0.99 becomes $0.99.
        priceText.text = "$"+price.ToString("f2");
    }
}
