/*
 * Tests the garage scene: the looping car, paint and wheel carousels; buying cars with coins or
 * real money; upgrades; unlocking items by coins or rewarded ad; tabs, tips and the daily bonus;
 * plus the legacy item list, the coin bar and leaving the shop. Build wires a Garage the way the
 * inspector would, hides every tween, activates the garage and runs one frame. Tests then call
 * public handlers and read results from the saved user record, tween visibility (Shown), the
 * widget managers and the SDK fake. Purchases and ad rewards stay pending on the fake until a test
 * completes them. Dispose fails any test during which a script message threw.
 */
using System;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using EW = eeGames.Widget;
using MW = milaTor.Widget;

public class GarageTests : GameTest
{
    // No script message may have thrown during the test.
    public override void Dispose()
    {
        // Errors are captured before the engine reset. The assertion runs after base.Dispose so
        // the save file is deleted even when it fails.
        var e = string.Join("|", Engine.errors);
        base.Dispose();
        Assert.Equal("", e);
    }

    // Counts the messages it receives.
    class Rec : MonoBehaviour
    {
        /// <summary>
        /// Shared by every message, so a test reads one running total.
        /// </summary>
        public int n;
        /// <summary>
        /// The unlock dialog's OnBuy sends this message to the object that requested it.
        /// </summary>
        void Buy() => n++;
        void ChangeColor() => n++;
        void FreashPartyBusSurface() => n++;
    }

    // The Garage scene as the inspector wires it, after its first frame.
    static Garage Build()
    {
        // Created before the garage so they exist on its first frame. Tween names must match the
        // group names the garage shows and hides, because Shown looks them up by name.
        Add<FirstPurchaseSingleton>("FirstPurchase");
        Add<TopBarW>("TopBar");
        Dialog();
        foreach (var n in "CarLock UpgradeButton OnlyMoney PaintBanner WheelBanner BuyCarBanner UpgardeBanner".Split(' '))
            Tw(n);
        var go = Make("Garage");
        // Inactive until every field is wired; it is activated after the tweens are hidden.
        go.SetActive(false);
        var g = go.AddComponent<Garage>();
        g.busSpace = Make("BusSpace").transform;
        // Every public Text, Image or Button field gets a new object named after the field, so
        // tests can read e.g. carNeedMoney.text.
        foreach (var f in typeof(Garage).GetFields())
            if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image) || f.FieldType == typeof(Button))
                f.SetValue(g, Make(f.Name).AddComponent(f.FieldType));
        g.paintButton = Tab("Paint"); g.wheelButton = Tab("Wheel"); g.upgredeButton = Tab("Upgrade"); g.buyCarButton = Tab("BuyCar");
        // Each control shares its scroller with the garage's field and gets a cell prefab and a
        // back reference to the garage.
        var bc = g.CarControl = Add<BuyCarControl>("CarControl");
        bc.scroller = g.buyCarScroller = Add<EnhancedScroller>("CarScroller");
        bc.cellViewPrefab = Prefab<BuyCarItemView>(0); bc.garage = g;
        var pc = g.paintItemControl = Add<PaintItemControl>("PaintControl");
        pc.scroller = g.paintScroller = Add<EnhancedScroller>("PaintScroller");
        pc.cellViewPrefab = Prefab<CarItemsView>(CarItemsView.ItemType.paint); pc.garage = g;
        var wc = g.wheelControl = Add<WheelItemControl>("WheelControl");
        wc.scroller = g.wheelScroller = Add<EnhancedScroller>("WheelScroller");
        wc.cellViewPrefab = Prefab<CarItemsView>(CarItemsView.ItemType.wheel); wc.garage = g;
        // This also hides the dialog's tween, so Shown and Open reflect only what the garage
        // itself opens.
        foreach (var t in UnityEngine.Object.FindObjectsOfType<UITween>()) t.SetHide();
        go.SetActive(true);
        // The first frame builds eight cars and one show object per car under busSpace.
        Engine.Step();
        return g;
    }

    /// <summary>
    /// Cell template with a view image and a lock child. For a CarItemsView the type is set. For a
    /// BuyCarItemView a gift child is added and the type argument is not used.
    /// </summary>
    static EnhancedScrollerCellView Prefab<T>(CarItemsView.ItemType type) where T : EnhancedScrollerCellView
    {
        var c = Add<T>("Cell");
        var view = Add<Image>("View", c.transform);
        var lk = Make("Lock", c.transform);
        if (c is CarItemsView i) { i.view = view; i.lockObj = lk; i.type = type; }
        if (c is BuyCarItemView b) { b.view = view; b.lockObj = lk; b.giftImage = Make("Gift", c.transform); }
        Engine.MakePrefab(c.gameObject);
        return c;
    }

    static ThreeStateButton Tab(string name, Transform parent = null)
    {
        // choosed and the Selected child are what the tests check.
        var b = Add<ThreeStateButton>(name, parent);
        b._button = b.gameObject.AddComponent<Button>();
        b.selectedObj = Make("Selected", b.transform);
        return b;
    }

    static WatchAdToUnlockItem Dialog()
    {
        // A RectTransform is added so a test can set anchoredPosition; the tween name is the one
        // Open measures through the dialog's scale.
        var d = Make("UnlockDialog").AddComponent<RectTransform>().gameObject.AddComponent<WatchAdToUnlockItem>();
        d.gameObject.AddComponent<UITween>().tweenName = "WatchAdToUnlockItem";
        d.info = Add<Text>("Info", d.transform);
        d.itembuyText = Add<Text>("Price", d.transform);
        d.buttonimage = Add<Image>("Ad", d.transform);
        d.noad = Resources.Load<Sprite>("noad");
        d.havead = Resources.Load<Sprite>("havead");
        return d;
    }

    static ItemBuyButton Tile(ItemBuyButton.ItemType type, string item = null)
    {
        // Legacy tile; the lock starts inactive, and if a key is given its item is loaded from the
        // game data record.
        var b = Add<ItemBuyButton>("Tile");
        b.type = type;
        b.button = b.gameObject.AddComponent<Image>();
        b.paintColor = Add<Image>("Color", b.transform);
        b.carlock = Add<Image>("Lock", b.transform);
        b.carlock.gameObject.SetActive(false);
        b.needmoney = Add<Text>("Price", b.transform);
        if (item != null) b.LoadData(Rec<GDEItemData>(item));
        return b;
    }

    static Coins CoinBar()
    {
        var c = Add<Coins>("Coins");
        c.text = Add<Text>("Text", c.transform);
        c.addButton = Add<Button>("Add", c.transform);
        c.addButtonImage = c.addButton.gameObject.AddComponent<Image>();
        c.bg = c.gameObject.AddComponent<Image>();
        c.normalSprite = Resources.Load<Sprite>("normal");
        c.disableAddButtonSprite = Resources.Load<Sprite>("disabled");
        return c;
    }

    static Rec Observe(string name)
    {
        // Registered for the notification named like its message, so n counts each post.
        var r = Add<Rec>(name);
        NotificationCenter.DefaultCenter.AddObserver(r, name);
        return r;
    }

    static ZallalinSDK Sdk => ZallalinSDK.Instance();
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// The name must belong to a tween Build created; otherwise Array.Find returns null and reading
    /// isShow throws.
    /// </summary>
    static bool Shown(string n) => Array.Find(UnityEngine.Object.FindObjectsOfType<UITween>(), t => t.tweenName == n).isShow;
    static bool Open()
    {
        // 0.4 s lets the dialog's tween finish; a scale above 0.5 counts as open.
        Engine.Run(0.4f);
        return Find<WatchAdToUnlockItem>().transform.localScale.x > 0.5f;
    }
    static bool Played(string s) => MasterAudio.PlayedSounds.Contains(s);
    /// <summary>
    /// The index is the visible slot, not the data index: after JumpTo(3), slot 2 shows item 3.
    /// </summary>
    static CarItemsView Cell(EnhancedScroller s, int i) => (CarItemsView)s.activeCellViews[i];
    static BuyCarItemView CarCell(Garage g, int i) => (BuyCarItemView)g.buyCarScroller.activeCellViews[i];
    static bool Widget(EW.WidgetName n) => EW.WidgetManager.Instance.GetWidget(n) != null;

    [Fact]
    public void OpensOnSavedCar()
    {
        // "car3" maps to index 2. Only that show is active, the buy-car tab is selected, and after
        // 0.2 s the centre slot 2 shows car 2.
        User.nowcar = "car3";
        var g = Build();
        Assert.Equal(8, g.cars.Count);
        Assert.Equal(8, g.busSpace.childCount);
        Assert.StartsWith("Bus3", g.carShows[2].name);
        Assert.Equal(2, g.nowCar);
        Assert.True(g.carShows.TrueForAll(c => c.activeSelf == (c == g.carShows[2])));
        Assert.True(g.buyCarButton.choosed && Shown("BuyCarBanner"));
        Engine.Run(0.2f);
        Assert.Equal(2, CarCell(g, 2).number);
    }

    [Fact]
    public void UnknownSavedCarFallsBackToFirst()
    {
        // An unknown saved name selects car 0.
        User.nowcar = "nosuch";
        var g = Build();
        Assert.Equal(0, g.nowCar);
        Assert.True(g.carShows[0].activeSelf);
    }

    [Fact]
    public void FillsLoopingCarousels()
    {
        // 24 cells for 8 cars. Slot 0 sits two slots left of the centred car 0 and wraps to car 6,
        // the locked gift car. Paint slot 0 is owned and slot 1 is locked.
        var g = Build();
        Engine.Run(0.2f);
        Assert.Equal(24, g.buyCarScroller.NumberOfCells);
        var gift = CarCell(g, 0);
        Assert.Equal(6, gift.number);
        Assert.True(gift.lockObj.activeSelf && gift.giftImage.activeSelf);
        Assert.Equal("7", gift.view.overrideSprite.name);
        Assert.False(CarCell(g, 2).lockObj.activeSelf || CarCell(g, 2).giftImage.activeSelf);
        Assert.Equal(15, g.paintScroller.NumberOfCells);
        Assert.Equal(g.cars[0].paint_list[1].paintcolor, Cell(g.paintScroller, 1).view.color);
        Assert.True(Cell(g.paintScroller, 1).lockObj.activeSelf);
        Assert.False(Cell(g.paintScroller, 0).lockObj.activeSelf);
        Assert.Equal("Wheel2", Cell(g.wheelScroller, 1).view.overrideSprite.name);
        g.paintItemControl.JumpTo(3);
        Assert.Equal(3, Cell(g.paintScroller, 2).number);
    }

    [Fact]
    public void PicksCarFromCarousel()
    {
        var g = Build();
        Engine.Run(0.2f);
        // The click does not switch at once: the car changes only after the carousel snaps (0.3
        // s), and then the paint and wheel carousels reload for car2.
        CarCell(g, 3).OnClick();
        Assert.Equal(0, g.nowCar);
        Engine.Run(0.3f);
        Assert.Equal(1, g.nowCar);
        Assert.Equal(1, CarCell(g, 2).number);
        Assert.True(g.carShows[1].activeSelf && !g.carShows[0].activeSelf);
        Assert.Equal("3000", g.carNeedMoney.text);
        Assert.Equal("car2_Paint1", Cell(g.paintScroller, 0)._data.Key);
        Assert.Equal("car2_Wheel1", Cell(g.wheelScroller, 0)._data.Key);
    }

    [Fact]
    public void ShowsSelectedCarPage()
    {
        var g = Build();
        Engine.Run(0.2f);
        // One drag of 113 moves one car: 0 → 1. A drag of 5 × 113 gives 1 → 6, the gift car. A
        // drag of 2 × 113 gives 6 → 8, which wraps to 0.
        g.buyCarScroller.EndDrag(113f);
        Assert.Equal(1, g.nowCar);
        Assert.True(Shown("CarLock") && !Shown("OnlyMoney") && Shown("UpgradeButton"));
        Assert.True(g.cashBuyCarButton.gameObject.activeSelf && g.realMoneyBuyCarButton.gameObject.activeSelf);
        Assert.False(g.claimCarButton.gameObject.activeSelf);
        Assert.Equal(new[] { "3000", "$1.99", "400" }, new[] { g.carNeedMoney.text, g.CarNeedRealMoneyText.text, g.upDateNeedMoney.text });
        // Stat bars are expected at the car's stats over 70 (speed) and 60 (handling); the level
        // bar is empty at level 0.
        Assert.Equal(32f / 70, g.speedLevel.fillAmount, 4);
        Assert.Equal(47f / 70, g.speedMaxLevel2.fillAmount, 4);
        Assert.Equal(42f / 60, g.handlMaxLevel.fillAmount, 4);
        Assert.Equal(0f, g.levelImage.fillAmount);
        g.buyCarScroller.EndDrag(5 * 113f);
        Assert.Equal(6, g.nowCar);
        Assert.True(g.claimCarButton.gameObject.activeSelf && !g.cashBuyCarButton.gameObject.activeSelf && !g.realMoneyBuyCarButton.gameObject.activeSelf);
        g.buyCarScroller.EndDrag(2 * 113f);
        Assert.True(g.nowCar == 0 && !Shown("CarLock") && Shown("OnlyMoney"));
    }

    [Fact]
    public void BuysCarWithCoins()
    {
        var g = Build();
        User.money = 5000;
        // 5000 − 3000 for car2 leaves 2000, with no info window.
        g.BuyCarDragEnd(1);
        g.BuyCar();
        Assert.Equal(2000, User.money);
        Assert.True(g.cars[1].isunlcok && Played("Buy") && !Shown("CarLock"));
        Assert.Null(Find<InfoWindowsCtrl>());
    }

    [Fact]
    public void ShortOfCashPromptsShop()
    {
        var g = Build();
        User.money = 100;
        g.BuyCarDragEnd(1);
        // 100 coins cannot pay 3000, so an info box offers the shop. Its OK opens the eeGames shop
        // widget, and the coin upgrade is refused the same way.
        g.BuyCar();
        Assert.Equal("Not enough cash!\nDo you want to buy some?", Find<InfoWindowsCtrl>().message.text);
        Find<InfoWindowsCtrl>().okButton.onClick.Invoke();
        Assert.True(Widget(EW.WidgetName.ShopPanle));
        g.OnClickUpdate();
        Assert.NotNull(Find<InfoWindowsCtrl>());
        Find<InfoWindowsCtrl>().cancelButton.onClick.Invoke();
        var c = Cell(g.paintScroller, 1);
        c.OnClick();
        // Short of coins for the paint, the dialog gives way to an info box and cancel brings it
        // back. OK there opens the milaTor shop. Nothing is bought and money stays 100.
        Find<WatchAdToUnlockItem>().OnBuy();
        Assert.False(Open());
        Find<InfoWindowsCtrl>().cancelButton.onClick.Invoke();
        Assert.True(Open());
        Find<WatchAdToUnlockItem>().OnBuy();
        Find<InfoWindowsCtrl>().okButton.onClick.Invoke();
        Assert.NotNull(MW.WidgetManager.Instance.GetWidget(MW.WidgetName.ShopPanle));
        Assert.True(!g.cars[1].isunlcok && g.cars[1].nowLevel == 0 && !c._data.isunlcok);
        Assert.Equal(100, User.money);
    }

    [Fact]
    public void BuysCarWithRealMoney()
    {
        var g = Build();
        g.BuyCarDragEnd(1);
        // After 0.5 s the product "buycar_2" is pending, and the car unlocks only when the
        // purchase completes. The same button on the now-owned car buys the full upgrade to level
        // 5 and hides the upgrade button.
        g.OnRealMoneyBuy();
        Engine.Run(0.5f);
        Assert.Equal("buycar_2", Sdk.PendingProductId);
        Assert.False(g.cars[1].isunlcok);
        Assert.True(Sdk.CompletePendingPurchase());
        Assert.True(g.cars[1].isunlcok && Played("Buy") && !Shown("CarLock"));
        g.OnRealMoneyBuy();
        Sdk.CompletePendingPurchase();
        Assert.Equal(5, g.cars[1].nowLevel);
        Assert.True(Played("upgrade") && !Shown("UpgradeButton"));
    }

    [Fact]
    public void GiftCarClaimOpensOffer()
    {
        var g = Build();
        // Claiming the gift car opens the first-purchase offer and does not unlock it.
        g.BuyCarDragEnd(6);
        g.OnGiftCarClaim();
        Assert.True(Widget(EW.WidgetName.FirstPurchasePanel));
        Assert.False(g.cars[6].isunlcok);
    }

    [Fact]
    public void UpgradesWithCoins()
    {
        var g = Build();
        // One coin upgrade of car1: 2000 − 200 = 1800. The level bar shows 1/5 = 0.2 and speed
        // rises to 33/70.
        g.OnClickUpdate();
        Assert.Equal(1800, User.money);
        Assert.Equal(1, g.cars[0].nowLevel);
        Assert.True(Played("upgrade"));
        Assert.Equal(0.2f, g.levelImage.fillAmount, 4);
        Assert.Equal(33f / 70, g.speedLevel.fillAmount, 4);
    }

    [Fact]
    public void FreeUpgradeStep()
    {
        var g = Build();
        // This path raises the level without spending coins.
        g.OnUpgarde();
        Assert.Equal(1, g.cars[0].nowLevel);
        Assert.Equal(2000, User.money);
        Assert.True(Played("upgrade"));
    }

    [Fact]
    public void CapAtFive_CoinPathUnchecked()
    {
        var g = Build();
        // From level 4, one call reaches 5 and hides the upgrade button; at 5 a further call
        // changes nothing and plays no sound.
        g.cars[0].nowLevel = 4;
        g.OnUpgarde();
        Assert.False(Shown("UpgradeButton"));
        MasterAudio.PlayedSounds.Clear();
        g.OnUpgarde();
        Assert.Equal(5, g.cars[0].nowLevel);
        Assert.Empty(MasterAudio.PlayedSounds);
        g.OnClickUpdate();
        Assert.Equal(6, g.cars[0].nowLevel);
    }

    [Fact]
    public void FullUpgradeAdGrantsNothing()
    {
        var g = Build();
        g.OnFullUpdate();
        Assert.True(Sdk.HasPendingReward);
        Assert.True(Sdk.EarnPendingReward());
        Assert.Equal(0, g.cars[0].nowLevel);
        Assert.Equal(2000, User.money);
    }

    [Fact]
    public void SwitchesTabs()
    {
        var g = Build();
        // An owned current paint 3 puts the paint carousel's centre slot 2 on it. The wheel tab
        // centres on Wheel1, a locked wheel opens the dialog, and the upgrade tab closes it.
        var p3 = g.cars[0].paint_list[2];
        p3.isunlcok = true;
        g.cars[0].nowpaint = p3;
        g.paintButton._button.onClick.Invoke();
        Assert.True(Shown("PaintBanner") && !Shown("BuyCarBanner") && !Shown("WheelBanner") && !Shown("UpgardeBanner"));
        Assert.True(g.paintButton.choosed && !g.buyCarButton.choosed);
        Assert.Equal("car1_Paint3", Cell(g.paintScroller, 2)._data.Key);
        g.wheelButton._button.onClick.Invoke();
        Assert.True(Shown("WheelBanner") && !Shown("PaintBanner") && g.wheelButton.choosed && !g.paintButton.choosed);
        Assert.Equal("car1_Wheel1", Cell(g.wheelScroller, 2)._data.Key);
        Cell(g.wheelScroller, 3).OnClick();
        Assert.True(Open());
        g.upgredeButton._button.onClick.Invoke();
        Assert.True(Shown("UpgardeBanner") && g.upgredeButton.choosed && !Open());
        g.buyCarButton._button.onClick.Invoke();
        Assert.True(Shown("BuyCarBanner") && !Shown("UpgardeBanner") && g.buyCarButton.choosed);
    }

    [Fact]
    public void PreviewsPaintAndWheel()
    {
        var g = Build();
        var r = Observe("FreashPartyBusSurface");
        // Dragging previews a locked paint. nowpaint holds the preview and temppaint the owned
        // paint to restore, and the dialog shows a price of 900. Clicking slot 4 goes back to
        // Paint1 and closes the dialog. Drag, click and wheel jump each post the surface refresh,
        // for 3 in total.
        g.paintScroller.EndDrag(113f);
        var car = g.cars[0];
        Assert.Equal("car1_Paint4", car.nowpaint.Key);
        Assert.Equal("car1_Paint1", car.temppaint.Key);
        Assert.True(Played("Paint") && r.n == 1 && Open());
        Assert.Equal("900", Find<WatchAdToUnlockItem>().itembuyText.text);
        Cell(g.paintScroller, 4).OnClick();
        Assert.Equal("car1_Paint1", car.nowpaint.Key);
        Assert.False(Open());
        Cell(g.wheelScroller, 3).OnClick_Jump();
        Engine.Run(0.3f);
        Assert.Equal("car1_Wheel4", car.nowwheel.Key);
        Assert.Equal("car1_Wheel1", car.tempwheel.Key);
        Assert.True(Played("WheelUpdate") && r.n == 3);
    }

    [Fact]
    public void UnlocksPaintWithCoins()
    {
        var g = Build();
        var c = Cell(g.paintScroller, 1);
        // 2000 − 300 leaves 1700; the cell's lock hides and the dialog closes.
        c.OnClick();
        Find<WatchAdToUnlockItem>().OnBuy();
        Assert.Equal(1700, User.money);
        Assert.True(c._data.isunlcok && !c.lockObj.activeSelf && Played("Buy"));
        Assert.False(Open());
    }

    [Fact]
    public void UnlocksPaintByAd()
    {
        var g = Build();
        var c = Cell(g.paintScroller, 1);
        c.OnClick();
        var d = Find<WatchAdToUnlockItem>();
        // With no ad ready, an info box without a cancel button appears and no reward is pending.
        // Once an ad is ready, the unlock waits for the earned reward and coins are untouched.
        d.OnWatchAd();
        var box = Find<InfoWindowsCtrl>();
        Assert.Equal("No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", box.message.text);
        Assert.False(box.cancelButton.gameObject.activeSelf || Sdk.HasPendingReward);
        Sdk.SetRewardAdReady(true);
        d.OnWatchAd();
        Assert.False(c._data.isunlcok);
        Assert.True(Sdk.EarnPendingReward());
        Assert.True(c._data.isunlcok && !c.lockObj.activeSelf && Played("Buy"));
        Assert.False(Open());
        Assert.Equal(2000, User.money);
    }

    [Fact]
    public void UnlockDialogAnswersLatestRequest()
    {
        var d = Dialog();
        d.GetComponent<UITween>().SetHide();
        d.GetComponent<RectTransform>().anchoredPosition = Vector2.one;
        var a = Add<Rec>("a");
        var b = Add<Rec>("b");
        // Two requests before a frame: the dialog shows the later one's price 600 and recentres to
        // zero. Its button sprite switches from noad to havead on the next step after an ad
        // becomes ready. OnBuy answers only b.
        WatchAdToUnlockItem.AddInfo(a.gameObject, "Unlock?", "300", "Buy", "Watch");
        WatchAdToUnlockItem.AddInfo(b.gameObject, "Unlock?", "600", "Buy", "Watch");
        Engine.Step();
        Assert.True(Open());
        Assert.Equal(Vector2.zero, d.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal("600", d.itembuyText.text);
        Assert.Same(d.noad, d.buttonimage.sprite);
        Sdk.SetRewardAdReady(true);
        Engine.Step();
        Assert.Same(d.havead, d.buttonimage.sprite);
        d.OnBuy();
        Assert.Equal((0, 1), (a.n, b.n));
        Assert.False(Open());
    }

    [Fact]
    public void DrivesChosenCar()
    {
        Loading.loadName = null;
        var g = Build();
        var panel = Add<LevelAndScenePanelControl>("LevelPanel");
        panel.uitween = new UITween[0];
        var r = Observe("FreashPartyBusSurface");
        Engine.Step();
        // Play saves car2, reverts the locked paint preview to Paint1, shows the level panel and
        // posts one refresh. In free mode it also sets level 2 and loads "ingameDay".
        g.cars[1].isunlcok = true;
        g.BuyCarDragEnd(1);
        Cell(g.paintScroller, 1).OnClick();
        r.n = 0;
        g.Play();
        Assert.Equal("car2_Paint1", g.cars[1].nowpaint.Key);
        Assert.Equal("car2", User.nowcar);
        Assert.True(panel.isShow && r.n == 1);
        PlayerPrefs.SetInt("IsFreeMode", 1);
        g.Play();
        Assert.Equal(2, User.nowlevel);
        Assert.Equal("ingameDay", Loading.loadName);
    }

    [Fact]
    public void DailyBonusOnFirstVisitOfDay()
    {
        Build();
        // The bonus panel appears between 1.9 and 2.1 s. After a reset, a second build with the
        // same save shows none.
        Engine.Run(1.9f);
        Assert.False(Widget(EW.WidgetName.DailyPanel));
        Engine.Run(0.2f);
        Assert.True(Widget(EW.WidgetName.DailyPanel));
        Engine.Reset();
        Build();
        Engine.Run(2.1f);
        Assert.False(Widget(EW.WidgetName.DailyPanel));
    }

    [Fact]
    public void FirstPurchaseTip()
    {
        PurchaseTests.Levels(3);
        var prefab = Add<GarageTip>("Tip");
        prefab.targetButton = Tab("Target", prefab.transform);
        Resources.Register("Garege_Tip1", prefab.gameObject);
        // The registered tip prefab appears between 0.9 and 1.1 s and records ShowGarageTip1. Its
        // button selects the target tab, opens the offer and removes the tip.
        Build();
        Engine.Run(0.9f);
        Assert.Null(Find<GarageTip>());
        Engine.Run(0.2f);
        var tip = Find<GarageTip>();
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));
        tip.targetButton._button.onClick.Invoke();
        Engine.Step();
        Assert.True(tip.targetButton.choosed);
        Assert.True(Widget(EW.WidgetName.FirstPurchasePanel));
        Assert.Null(Find<GarageTip>());
    }

    [Fact]
    public void TipNeedsOfferAndEmptyStack()
    {
        var g = Build();
        // Without the setup above no tip is recorded, and with a widget on the stack a direct call
        // records none either.
        Engine.Run(1.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowGarageTip1"));
        EW.WidgetManager.Instance.Push(EW.WidgetName.ShopPanle);
        g.ShowGarageTip1();
        Assert.Equal(0, PlayerPrefs.GetInt("ShowGarageTip1"));
    }

    [Fact]
    public void FirstPurchaseUnlocksFirstTwoCars()
    {
        var g = Build();
        var offer = Add<FirstPurchaseItem>("Offer");
        offer.gameObject.AddComponent<Button>();
        offer.purchaseId = "first_1";
        // The garage's reward handler runs only when the first purchase completes, unlocking cars
        // 0 and 1 and no others.
        offer.purchaseReward.AddListener(g.firstPurchaseReward);
        Engine.Step();
        offer.GetComponent<Button>().onClick.Invoke();
        Engine.Run(0.5f);
        Assert.False(g.cars[1].isunlcok);
        Assert.True(Sdk.CompletePendingPurchase());
        Assert.True(g.cars[0].isunlcok && g.cars[1].isunlcok && !g.cars[2].isunlcok);
    }

    [Fact]
    public void BuildsLegacyItemList()
    {
        var list = Add<ItemListCtrl>("List");
        list.plane = Make("Plane", list.transform).AddComponent<RectTransform>();
        list.copyobj = Tile(ItemBuyButton.ItemType.paint).gameObject;
        var car = Rec<GDECarData>("car1");
        Engine.Step();
        Assert.False(list.copyobj.activeSelf);
        // Building twice still leaves five children after a step, since Unity destroys the first
        // set's objects at frame end. A locked tile is grey with price 300; an owned tile is
        // white.
        list.CreatList(car.paint_list);
        list.CreatList(car.paint_list);
        Engine.Step();
        Assert.Equal(5, list.plane.childCount);
        var locked = list.list[1].GetComponent<ItemBuyButton>();
        Assert.True(locked.carlock.gameObject.activeSelf);
        Assert.Equal("300", locked.needmoney.text);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), locked.button.color);
        var own = list.list[0].GetComponent<ItemBuyButton>();
        Assert.False(own.carlock.gameObject.activeSelf);
        Assert.Equal(Color.white, own.button.color);
        Assert.Equal("Wheel2", Tile(ItemBuyButton.ItemType.wheel, "car1_Wheel2").paintColor.sprite.name);
    }

    [Fact]
    public void BuysLegacyItemWithCoins()
    {
        var t = Tile(ItemBuyButton.ItemType.paint, "car1_Paint2");
        var r = Observe("ChangeColor");
        // The box shows price 300 and an ad button. OK pays 2000 − 300 = 1700, unlocks the tile
        // and posts ChangeColor once.
        t.OnClick();
        var box = Find<InfoWindowsCtrl>();
        Assert.Equal("300", box.priceText.text);
        Assert.True(box.watchAdButton.gameObject.activeSelf && Played("Menu_Click01"));
        box.okButton.onClick.Invoke();
        Assert.Equal(1700, User.money);
        Assert.True(t.data.isunlcok && !t.carlock.gameObject.activeSelf && Played("Buy") && r.n == 1);
    }

    [Fact]
    public void ShortOfCoinsGoesToShop_AdUnlocksFree()
    {
        User.money = 100;
        var w = Tile(ItemBuyButton.ItemType.wheel, "car1_Wheel2");
        w.OnClick();
        // The ad path unlocks the wheel only once the reward is earned. With 100 coins the paint's
        // OK shows a "Not enough coins!" box, whose OK loads Shop after 2.1 s.
        Find<InfoWindowsCtrl>().watchAdButton.onClick.Invoke();
        Assert.False(w.data.isunlcok);
        Assert.True(Sdk.EarnPendingReward());
        Assert.True(w.data.isunlcok && !w.carlock.gameObject.activeSelf);
        var t = Tile(ItemBuyButton.ItemType.paint, "car1_Paint2");
        t.OnClick();
        Find<InfoWindowsCtrl>().okButton.onClick.Invoke();
        Assert.StartsWith("Not enough coins!", Find<InfoWindowsCtrl>().message.text);
        Assert.False(t.data.isunlcok);
        Assert.Equal(100, User.money);
        Find<InfoWindowsCtrl>().okButton.onClick.Invoke();
        Engine.Run(2.1f);
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void ShowsCoinsAndOpensShop()
    {
        User.money = 1234567;
        Engine.RegisterScene("Shop", () => CoinBar());
        var c = CoinBar();
        Engine.Run(0.1f);
        // Money is shown with thousands separators and refreshed within 0.5 s. In the Shop scene
        // the new bar disables its add button and uses the disabled sprite.
        Assert.Equal("1,234,567", c.text.text);
        Assert.True(c.addButton.enabled && c.addButtonImage.enabled);
        Assert.Same(c.normalSprite, c.bg.sprite);
        User.money = 5;
        Engine.Run(0.5f);
        Assert.Equal("5", c.text.text);
        c.OnShop();
        Engine.Run(2.1f);
        Assert.Equal("Shop", Application.loadedLevelName);
        var s = Find<Coins>();
        Engine.Step();
        Assert.False(s.addButton.enabled || s.addButtonImage.enabled);
        Assert.Same(s.disableAddButtonSprite, s.bg.sprite);
    }

    [Fact]
    public void LeavesShop()
    {
        ChangeScene.lastSceneName = "Garage";
        // Coming from Garage, Back goes through the Loading scene with loadName set; from any
        // other scene it loads that scene directly.
        Add<Shop>("Shop").Back();
        Assert.Equal("Garage", Loading.loadName);
        Engine.Run(2.1f);
        Assert.Equal("Loading", Application.loadedLevelName);
        ChangeScene.lastSceneName = "SceneSelect";
        Add<Shop>("Shop").Back();
        Engine.Run(2.1f);
        Assert.Equal("SceneSelect", Application.loadedLevelName);
    }
}
