/*
 * A persistent singleton that decides whether first-purchase offer buttons are shown and grants a
 * one-time first-purchase reward. The first instance survives scene loads and subscribes to
 * Unibiller's purchase-complete event; later copies destroy themselves. After each completed
 * purchase it waits one second, then checks the reward and refreshes every
 * FirstPurchaseCheckButton.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using ZenmerexGames.Rateme;
using milaTor.Widget;
public class FirstPurchaseSingleton : MonoBehaviour 
{
    public UnityEvent firstShowAction = new UnityEvent();

    public int requireLevelCount = 3;

    //Singlton
    private static FirstPurchaseSingleton _instance = null;
    public static FirstPurchaseSingleton instance
    {
        get
        {
            return _instance;
        }
    }
    [ContextMenu("CheckButtonState")]
    public bool CheckButtonState()
    {
        bool state = false;
        // The buttons show only after at least requireLevelCount played levels and with no
        // purchase yet. With the default of 3, they stay hidden after 2 levels and appear after 3
        // until the first purchase.
        if (RatemeLevelHandler.PlayedLevelCount() < requireLevelCount)
            state = false;
        else
            state = true;
        if (state && ZallalinSDK.Instance().TotalPurchaseCount() != 0)
            state = false;
        Debug.Log(this.GetType() + " --> Check State : " + state);
        return state;
    }
    void Start()
    {
        if (_instance)
        {
            // A duplicate is removed before it can subscribe, so onPurchased is registered only
            // once.
            DestroyImmediate(gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            Unibiller.onPurchaseCompleteEvent += onPurchased;
        }
    }
    void onPurchased(PurchaseEvent e)
    {
        DOVirtual.DelayedCall(1f, () =>
         {
             CheckCheckFirstShowAction();
             FirstPurchaseCheckButton.CheckAllButtonState();
         });
    }
    public void CheckCheckFirstShowAction()
    {
        // The "FirstPurchaseReward" flag in PlayerPrefs stops the reward from being granted twice
        // while it stays set.
        if (PlayerPrefs.GetInt("FirstPurchaseReward", 0) == 0 && ZallalinSDK.Instance().TotalPurchaseCount() != 0)
        {
            GetFirstPurchaseReward();
            PlayerPrefs.SetInt("FirstPurchaseReward", 1);
        }
    }
    public void GetFirstPurchaseReward()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            wSingleton<WidgetManager>.Instance.Push(WidgetName.FirstPuechaseTipPanel);
            FirstPurchaseTipW widget = wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel) as FirstPurchaseTipW;
            // The tip panel is pushed after 0.5 seconds, and its animation starts one second after
            // that.
            DOVirtual.DelayedCall(1, () =>
            {
                widget.PlayAnim();
            });
            if (firstShowAction != null)
                firstShowAction.Invoke();
        });
    }
}
