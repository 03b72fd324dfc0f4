/*
 * One purchasable offer button. Start wires the button's click to OnPurchase, which hands this
 * component and purchaseId to ZallalinSDK. On success, BuySucceeded optionally turns off
 * interstitial ads and then fires purchaseReward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// One purchasable offer button. Billing goes through ZallalinSDK using purchaseId.
/// </summary>
public class FirstPurchaseItem : ZallalinComponent
{
    public float price = 0.0f;
    public Image icon;
    public Text addText;
    public Text priceText;
    public string purchaseId = string.Empty;
    public bool removeAds = true;
    /// <summary>
    /// Reward actions are attached in the inspector and run only after a successful purchase.
    /// </summary>
    public UnityEngine.Events.UnityEvent purchaseReward = new UnityEvent();

    public void Start()
    {
        this.gameObject.GetComponent<Button>().onClick.AddListener(OnPurchase);
    }

    public void OnPurchase()
    {
        ZallalinSDK.Instance().BillItem(this, purchaseId);
    }

    public override void BuySucceeded()
    {
        string log = gameObject.name + "-> purchased _> Removead : " + removeAds;
        Debug.Log(log);

        // removeAds is true by default, so any purchase turns interstitials off unless the
        // inspector clears the flag.
        if (removeAds)
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();

        if (purchaseReward != null)
            purchaseReward.Invoke();

    }
}
