/*
 * Runs the garage screen, where the player picks, buys, paints, re-wheels and upgrades a car.
 * Awake builds cars from the Car schema records and one showcase model per car in the same order,
 * so nowCar indexes both lists. Scroller drags, tab clicks and notifications change nowCar or the
 * current car's parts and then call FreashPage, which re-syncs the visible model, lock panel, buy
 * buttons, stat bars and prices. Cash purchases deduct user money directly, while real-money
 * purchases go through ZallalinSDK and come back in BuySucceeded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using eeGames.Widget;
using DG.Tweening;
using GameDataEditor;

public class Garage : ZallalinComponent
{
    /// <summary>
    /// Index of the selected car into both cars and carShows; every handler reads the current car
    /// through it.
    /// </summary>
    public int nowCar;
    public Transform busSpace;
    public Transform ccamera;
    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();
    public Text carNeedMoney;

    public Image speedLevel;
    public Image speedMaxLevel;
    public Image handlLevel;
    public Image handlMaxLevel;

    public Image speedLevel2;
    public Image speedMaxLevel2;
    public Image handlLevel2;
    public Image handlMaxLevel2;

    public Image levelImage;

    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;

    /// <summary>
    /// Whether the CarLock tween is currently shown, so FreashPage calls Show or Hide only when the
    /// state changes.
    /// </summary>
    private bool isnowPageLock;

    static TweenCallback hk;

    public void Awake()
    {
        // Cars keep the order of the returned keys; if no key matches the user's nowcar, nowCar
        // keeps its previous value.
        List<string> keys = Main.Singleton().GetKeysBySchema("Car");
        for (int i = 0; i < keys.Count; i++)
        {
            GameDataEditor.GDECarData car;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(keys[i], out car);
            cars.Add(car);
        }
        for(int i = 0;i < cars.Count;i ++)
        {
            GameObject carShow = (GameObject)Instantiate(Resources.Load("ShowBus/"+cars[i].toshow));
            // Passing false keeps the prefab's local position, rotation and scale under busSpace
            // instead of preserving its world pose.
            carShow.transform.SetParent(busSpace, false);
            
            carShows.Add(carShow);
            if (cars[i].Key == Main.Singleton().GetUserData().nowcar)
                nowCar = i;
        }
    }
    public EnhancedScroller buyCarScroller;
    public EnhancedScroller paintScroller;
    public EnhancedScroller wheelScroller;

	void Start () {

        // BuyCarClick also calls FreashPage, which leaves the buy-car tab selected on entry.
        FreashPage();
        BuyCarClick();
        // ChangeColor, ChangeWheel and FreashPage match methods of this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");

        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;

        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgradeClick);
        buyCarButton._button.onClick.AddListener(BuyCarClick);

        // The car scroller jumps to the nowCar chosen in Awake 0.1 s after Start rather than
        // immediately.
        Invoke("JumpToNowCar", 0.1f);
        DOVirtual.DelayedCall(2f, delegate {

            if (DailyBonusControl.TodayIsFirstEnterGame())
            {
                FindObjectOfType<TopBarW>().OnDailyClick();
            }
        });

        // The tip counter only rises when ShowGarageTip1 finds no widget open, so a blocked tip is
        // tried again on a later visit, while the first-purchase button check passes, until it has
        // shown once.
        if(PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState())
        {
            Invoke("ShowGarageTip1", 1f);
        }
    }

    void JumpToNowCar()
    {
        CarControl.JumpTo(nowCar);
    }

    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            GameObject garageTip = (GameObject)Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
        }
    }

    /// <summary>
    /// A car drag makes the landed index the current car, then refreshes the page and rebuilds the
    /// paint and wheel lists for that car with FreshView(true).
    /// </summary>
    public void BuyCarDragEnd(int i)
    {
        nowCar = i;
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }
    /// <summary>
    /// Looks up the paint at index i in the current car's list. If the active cell view in slot 3,
    /// or else slot 2, holds it, that cell is marked as a paint item and clicked. activeCellViews
    /// must hold at least four cells.
    /// </summary>
    public void PaintDragEnd(int i)
    {
        GameDataEditor.GDEItemData paint = cars[nowCar].paint_list[i];

        if ((paintScroller.activeCellViews[3] as CarItemsView)._data.Key == paint.Key)
        {
            (paintScroller.activeCellViews[3] as CarItemsView).type = CarItemsView.ItemType.paint;
            (paintScroller.activeCellViews[3] as CarItemsView).OnClick();
        }
        else if ((paintScroller.activeCellViews[2] as CarItemsView)._data.Key == paint.Key)
        {
            (paintScroller.activeCellViews[2] as CarItemsView).type = CarItemsView.ItemType.paint;
            (paintScroller.activeCellViews[2] as CarItemsView).OnClick();
        }
        FreashPage();
    }
    /// <summary>
    /// Same as PaintDragEnd, for the wheel scroller and wheel_list.
    /// </summary>
    public void WheelDragEnd(int i)
    {
        GameDataEditor.GDEItemData wheel = cars[nowCar].wheel_list[i];

        if ((wheelScroller.activeCellViews[3] as CarItemsView)._data.Key == wheel.Key)
        {
            (wheelScroller.activeCellViews[3] as CarItemsView).type = CarItemsView.ItemType.wheel;
            (wheelScroller.activeCellViews[3] as CarItemsView).OnClick();
        }
        else if ((wheelScroller.activeCellViews[2] as CarItemsView)._data.Key == wheel.Key)
        {
            (wheelScroller.activeCellViews[2] as CarItemsView).type = CarItemsView.ItemType.wheel;
            (wheelScroller.activeCellViews[2] as CarItemsView).OnClick();
        }
        FreashPage();
    }

    /// <summary>
    /// Linear search by key for the equipped paint; returns 0, the first paint, when no entry
    /// matches.
    /// </summary>
    public int GetNowPaintNumber()
    {
        for (int i = 0; i < cars[nowCar].paint_list.Count; i++)
        {
            if (cars[nowCar].paint_list[i].Key == cars[nowCar].nowpaint.Key)
            {
                return i;
            }
        }
        return 0;
    }
    public int GetNowWheelNumber()
    {
        Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
        for (int i = 0; i < cars[nowCar].wheel_list.Count; i++)
        {
            Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
            if (cars[nowCar].wheel_list[i].Key == cars[nowCar].nowwheel.Key)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Bills the current car's buycarkeykey; the result arrives in BuySucceeded, which acts on
    /// whichever car is current at that time.
    /// </summary>
    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, GetNowCar().buycarkeykey);
    }
    /// <summary>
    /// One callback serves two purchases: a locked current car is unlocked, and an unlocked one is
    /// raised to the maximum level 5.
    /// </summary>
    public override void BuySucceeded()
    {
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            cars[nowCar].nowLevel = 5;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
    }

    /// <summary>
    /// Both modes first revert locked previews and save the car key. Story mode then opens the
    /// level and scene panel, while free mode forces nowlevel 2 and loads ingameDay directly.
    /// </summary>
    public void Play()
    {  
        if (!ModeInfo.GetSingleton().IsInFreeMode())
        {

            CheckCarSurface();
            Main.Singleton().GetUserData().nowcar = GetNowCar().Key;
            LevelAndScenePanelControl.instance.Show();
        }
        else
        {
            CheckCarSurface();
            Main.Singleton().GetUserData().nowcar = GetNowCar().Key;
            Main.Singleton().GetUserData().nowlevel = 2;
            Loading.LoadScene("ingameDay", "Loading");
        }
    }

    /// <summary>
    /// If either equipped part is still locked, both paint and wheel fall back to the unlocked
    /// picks kept in temppaint and tempwheel, so an unlocked part is reverted too when the other
    /// one is locked. The surface refresh is posted either way.
    /// </summary>
    public void CheckCarSurface()
    {
        if (!cars[nowCar].nowpaint.isunlcok || !cars[nowCar].nowwheel.isunlcok)
        {
            cars[nowCar].nowpaint = cars[nowCar].temppaint;
            cars[nowCar].nowwheel = cars[nowCar].tempwheel;
        }
        

        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }
    /// <summary>
    /// The sender must be a CarItemsView. A different item, compared by reference, becomes nowpaint
    /// even when locked, but only unlocked items are kept in temppaint, the fallback used by
    /// CheckCarSurface.
    /// </summary>
    void ChangeColor(NotificationCenter.Notification note)
    {
        if (GetNowCar().nowpaint != ((CarItemsView)(note.sender))._data)
        {
            MasterAudio.PlaySound("Paint");
            if (((CarItemsView)(note.sender))._data.isunlcok)
            {
                GetNowCar().temppaint = ((CarItemsView)(note.sender))._data;
            }
            GetNowCar().nowpaint = ((CarItemsView)(note.sender))._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }
    /// <summary>
    /// Same rule as ChangeColor for wheels, with tempwheel as the fallback.
    /// </summary>
    void ChangeWheel(NotificationCenter.Notification note)
    {
        if (GetNowCar().nowwheel != ((CarItemsView)(note.sender))._data)
        {
            MasterAudio.PlaySound("WheelUpdate");
            if (((CarItemsView)(note.sender))._data.isunlcok)
            {
                GetNowCar().tempwheel = ((CarItemsView)(note.sender))._data;
            }
            GetNowCar().nowwheel = ((CarItemsView)(note.sender))._data;
            
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }

    public GameDataEditor.GDECarData GetNowCar()
    {
        return cars[nowCar];
    }
    public void OnGiftCarClaim()
    {
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }

    /// <summary>
    /// Rebuilds the whole page from cars[nowCar]: it hides every showcase model except the current
    /// one, shows the lock panel with gift or buy buttons for locked cars, hides the upgrade button
    /// at level 5, and fills the stat bars and prices.
    /// </summary>
    public void FreashPage()
    {
        CarControl.freshData();
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);
        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            // A buycarneedrealmoney of "gift" marks a gift car: only the claim button is shown,
            // and it opens the first-purchase offer through OnGiftCarClaim.
            if(cars[nowCar].buycarneedrealmoney == "gift")
            {
                claimCarButton.gameObject.SetActive(true);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);
            }
            else
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(true);
                realMoneyBuyCarButton.gameObject.SetActive(true);
            }
            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
            // ResetCamera is posted on every refresh of a locked car.
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }
        upDateNeedMoney.text = string.Empty + cars[nowCar].upDateMoney;
        if(cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }

        // Bars show the current and maximum (level 5) stats over fixed scales of 70 for speed and
        // 60 for handling. For example, speed 40, speedAdd 4 and level 2 give 48/70 ≈ 0.69 current
        // and 60/70 ≈ 0.86 maximum.
        float tempSpeed = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float tempSpeedM = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;
        float tempHand = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float tempHandM = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;

        speedLevel.fillAmount = tempSpeed / 70;
        speedMaxLevel.fillAmount = tempSpeedM / 70;
        handlLevel.fillAmount = tempHand / 60;
        handlMaxLevel.fillAmount = tempHandM / 60;

        speedLevel2.fillAmount = tempSpeed / 70;
        speedMaxLevel2.fillAmount = tempSpeedM / 70;
        handlLevel2.fillAmount = tempHand / 60;
        handlMaxLevel2.fillAmount = tempHandM / 60;

        // The float divisor makes level 3 fill 0.6 instead of being cut to 0 by integer division.
        levelImage.fillAmount = cars[nowCar].nowLevel / 5f;

        carNeedMoney.text = string.Empty + cars[nowCar].money;
        CarNeedRealMoneyText.text = "$" + GetNowCar().buycarneedrealmoney;

        // A cash price of 0 shows the OnlyMoney tween.
        if(cars[nowCar].money == 0)
        {
            UITween.ShowTween("OnlyMoney");
        }
        else
        {
            UITween.HideTween("OnlyMoney");
        }
    }

    /// <summary>
    /// Only logs the current car's fullUpdatekey and requests a reward ad.
    /// </summary>
    public void OnFullUpdate()
    {
        Debug.Log(GetNowCar().fullUpdatekey);
        ZallalinSDK.Instance().WatchRewardAd(this);
    }
    public override void OnRewardAdCompleted()
    {
    }
    /// <summary>
    /// Raises the level by one for free, never past 5.
    /// </summary>
    public void OnUpgarde()
    {
        if (cars[nowCar].nowLevel < 5)
        {
            cars[nowCar].nowLevel ++;
            FreashPage(); 
            MasterAudio.PlaySound("upgrade");
        }
    }
    /// <summary>
    /// Deducts upDateMoney and raises the level when money covers it, an equal amount included.
    /// Otherwise it opens an info window, passing "GoShop", the name of the method below.
    /// </summary>
    public void OnClickUpdate()
    {
        if (Main.Singleton().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Singleton().GetUserData().money-=cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage(); 
            MasterAudio.PlaySound("upgrade");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you want to buy some?","GoShop");

        }
    }

    /// <summary>
    /// Same check, deduction and level rise as OnClickUpdate.
    /// </summary>
    void UpgradeYes()
    {
        if (Main.Singleton().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Singleton().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop");

        }
    }


    /// <summary>
    /// Buys with cash when money is at least the price: for example, money 500 and price 500 leaves
    /// 0 and unlocks the car. Otherwise the same GoShop prompt opens.
    /// </summary>
    public void BuyCar()
    {
        if (Main.Singleton().GetUserData().money >= cars[nowCar].money)
        {
            Main.Singleton().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop");
        }
    }

    /// <summary>
    /// Same as BuyCar.
    /// </summary>
    void BuyCarYes()
    {
        if (Main.Singleton().GetUserData().money >= cars[nowCar].money)
        {
            Main.Singleton().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop");
        }

    }
    /// <summary>
    /// Opens the shop widget for the not-enough-cash prompt.
    /// </summary>
    void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.ShopPanle);
    }

    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;

    /// <summary>
    /// Shows only the paint banner and selects only the paint tab. It then scrolls to the equipped
    /// paint and refreshes the active cells before PaintDragEnd inspects them, which re-applies
    /// that paint.
    /// </summary>
    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        int jump = GetNowPaintNumber();
        paintItemControl.JumpTo(jump);
        paintScroller.RefreshActive();
        PaintDragEnd(jump);
    }
    /// <summary>
    /// Wheel counterpart of PaintClick.
    /// </summary>
    public void WheelClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        int jump = GetNowWheelNumber();
        wheelControl.JumpTo(jump);
        wheelScroller.RefreshActive();
        WheelDragEnd(jump);
    }
    /// <summary>
    /// Besides switching to the upgrade tab, closes any open WatchAdToUnlockItem info.
    /// </summary>
    public void UpgradeClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);
        WatchAdToUnlockItem.CloseInfo();
    }
    public void BuyCarClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);
        FreashPage();
        WatchAdToUnlockItem.CloseInfo();
    }


    public BuyCarControl CarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelControl;


    public Button cashBuyCarButton;
    public Button realMoneyBuyCarButton;
    public Button claimCarButton;

    public Text CarNeedRealMoneyText;

    /// <summary>
    /// Unlocks the first two cars in key order without refreshing the page.
    /// </summary>
    public void firstPurchaseReward() {
        cars[0].isunlcok = true;
        cars[1].isunlcok = true;
    }
}
