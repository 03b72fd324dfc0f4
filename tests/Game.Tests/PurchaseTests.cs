using System.IO;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Kind = FirstPurchaseButtonStateCheck.PurchaseType;

public class PurchaseTests : GameTest
{
    class Probe : MonoBehaviour { public int n; void FreashPage() => n++; void SetAllUnchoosed() => n++; }

    static ZallalinSDK Sdk => ZallalinSDK.Instance();
    static bool AdsOn => Sdk.isAdmobInterstitialOpen;
    static bool Pay() => Sdk.CompletePendingPurchase();
    internal static void Levels(int n) { for (int i = 0; i < n; i++) Add<CarParkGameRule>("Rule").OnResult(); }

    static BuyCashButton Coins(int add, bool removeAd = false)
    {
        var b = Add<BuyCashButton>("Coins"); b.key = "coins_1"; b.AddCoin = add; b.removeAd = removeAd; return b;
    }

    [Fact]
    public void CoinPackPaysOutOnlyAfterPurchase()
    {
        int m = User.money;
        Coins(500, true).ClickBuy(); Engine.Step();
        Assert.Equal(m, User.money); Assert.True(AdsOn);
        Assert.True(Pay());
        Assert.Equal(m + 500, User.money); Assert.False(AdsOn);
    }

    [Fact]
    public void CoinPackWithoutRemoveAdFlagKeepsInterstitialAds()
    {
        int m = User.money;
        Coins(100).ClickBuy(); Pay();
        Assert.Equal(m + 100, User.money); Assert.True(AdsOn);
    }

    [Fact]
    public void FreeModeUnlockBoughtSwapsLockAndHidesPanel()
    {
        var c = Off<Cover>("Cover"); c.LockFreemodeImage = Make("Lock"); c.nomalFreemodeImage = Make("Normal");
        c.roadPrefabs = new GameObject[0]; On(c);
        var panel = Tw("FreeModePanel"); Engine.Step();
        c.OnRealMoneyBuy(); Engine.Run(0.5f);
        Assert.Equal("FreeModeKey_6", Sdk.PendingProductId);
        Assert.True(c.LockFreemodeImage.activeSelf); Assert.False(ModeInfo.GetSingleton().UnlockFreeMode()); Assert.Equal(1f, Sc(panel));
        Pay(); Engine.Run(0.5f);
        Assert.True(ModeInfo.GetSingleton().UnlockFreeMode()); Assert.Equal(0f, Sc(panel)); Assert.False(AdsOn);
        Assert.False(c.LockFreemodeImage.activeSelf); Assert.True(c.nomalFreemodeImage.activeSelf);
    }

    [Fact]
    public void OfferItemRewardsOnlyAfterPurchase()
    {
        var it = Add<Button>("Offer").gameObject.AddComponent<FirstPurchaseItem>(); it.purchaseId = "first_purchase_1";
        int n = 0; it.purchaseReward.AddListener(() => n++); Engine.Step();
        it.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("first_purchase_1", Sdk.PendingProductId); Assert.Equal(0, n); Assert.True(AdsOn);
        Pay();
        Assert.Equal(1, n); Assert.False(AdsOn);
    }

    static FirstPurchaseControl Control()
    {
        var f = Off<FirstPurchaseControl>("Offer");
        f.selectType1 = Add<SelectType1>("Pages"); f.selectType1.maxPage = 3;
        f.leftButton = Add<Image>("L").gameObject.AddComponent<Button>(); f.rightButton = Add<Image>("R").gameObject.AddComponent<Button>();
        return On(f);
    }
    static Color Col(Button b) => b.GetComponent<Image>().color;

    [Fact]
    public void RewardsGrantCoinsCarAndMap()
    {
        var sel = Add<SceneSelect>("Maps"); sel.sceneLocks = new[] { Make("L1"), Make("L2") };
        var p = Add<Probe>("Page"); NotificationCenter.DefaultCenter.AddObserver(p, "FreashPage");
        var f = Control(); Engine.Step();
        int m = User.money;
        f.CashReward(1000); f.CarReward(1); f.MapReward(1);
        Assert.Equal(m + 1000, User.money); Assert.True(Rec<GDECarData>("car2").isunlcok);
        Assert.True(Rec<GDESceneDataData>("scene2").isunlcok); Assert.False(sel.sceneLocks[1].activeSelf); Assert.Equal(1, p.n);
    }

    [Fact]
    public void RightButtonTurnsOfferPage()
    {
        var f = Control(); f.leftButton.GetComponent<Image>().color = Color.black;
        f.rightButton.onClick.Invoke();
        Assert.Equal(1, f.selectType1.nowPage); Assert.Equal(Color.white, Col(f.leftButton)); Assert.Equal(Color.white, Col(f.rightButton));
    }

    [Fact]
    public void OfferPagesStopAtLimitsAndHookOncePerEnable()
    {
        var f = Control();
        f.leftButton.onClick.Invoke();
        Assert.Equal(0, f.selectType1.nowPage); Assert.Equal(Color.black, Col(f.leftButton));
        f.gameObject.SetActive(false); f.gameObject.SetActive(true);
        f.rightButton.onClick.Invoke();
        Assert.Equal(1, f.selectType1.nowPage);
        f.rightButton.onClick.Invoke(); f.rightButton.onClick.Invoke();
        Assert.Equal(2, f.selectType1.nowPage); Assert.Equal(Color.black, Col(f.rightButton));
    }

    [Fact]
    public void OfferShownFromThirdPlayedLevel()
    {
        var s = Add<FirstPurchaseSingleton>("FP");
        for (int i = 0; i < 3; i++)
        {
            Assert.False(s.CheckButtonState());
            var r = LevelTests.Level(); r.iswin = i == 0; r.OnResult(); r.OnResult();
        }
        Assert.True(s.CheckButtonState());
    }

    [Fact]
    public void OfferHiddenBeforeThreeLevelsOrAfterAnyPurchase_SingleInstance()
    {
        var s = Add<FirstPurchaseSingleton>("FP"); Engine.Step();
        Levels(2); Assert.False(s.CheckButtonState());
        Levels(9); Coins(1).ClickBuy(); Assert.True(s.CheckButtonState());
        Pay(); Assert.False(s.CheckButtonState());
        var dup = Add<FirstPurchaseSingleton>("FP2"); Engine.Step();
        Assert.True(dup == null); Assert.Same(s, FirstPurchaseSingleton.instance);
    }

    static Widget Tip => WidgetManager.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel);

    [Fact]
    public void FirstPurchaseShowsBonusTipOnce()
    {
        var pf = Engine.MakePrefab("Tip"); pf.AddComponent<FirstPurchaseTipW>(); pf.transform.localScale = Vector3.one * 2;
        Resources.Register("Widgets/FirstPuechaseTipPanel", pf);
        Levels(3);
        var s = Add<FirstPurchaseSingleton>("FP"); int n = 0; s.firstShowAction.AddListener(() => n++);
        var btn = Add<FirstPurchaseCheckButton>("Btn");
        Coins(1).ClickBuy(); Engine.Run(2f);
        Assert.Null(Tip); Assert.True(btn.gameObject.activeSelf);
        Pay(); Engine.Run(1.4f);
        Assert.Null(Tip);
        Engine.Run(0.2f);
        Assert.Equal(1, n); Assert.False(btn.gameObject.activeSelf); Assert.Equal(2f, Sc(Tip));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPurchaseReward"));
        Engine.Run(1.6f);
        Assert.Equal(1f, Sc(Tip));
        Coins(1).ClickBuy(); Pay(); Engine.Run(3f);
        Assert.Equal(1, n); Assert.Equal(1, WidgetManager.Instance.nowStackSize);
    }

    [Fact]
    public void OfferButtonHiddenHalfSecondAfterStartWhenOfferClosed()
    {
        Add<FirstPurchaseSingleton>("FP");
        var b = Add<FirstPurchaseCheckButton>("Btn"); Engine.Run(0.4f);
        Assert.True(b.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(b.gameObject.activeSelf);
    }

    static FirstPurchaseButtonStateCheck Entry(Kind k, int n)
    {
        Main.Singleton();
        var e = Add<Button>("Entry").gameObject.AddComponent<FirstPurchaseButtonStateCheck>(); e.type = k; e.number = n;
        Make("BuyButton", e.transform); Make("Special", e.transform); return e;
    }
    static bool Shown(Component e, string child) => e.transform.Find(child).gameObject.activeSelf;
    static bool Live(Component e) => e.GetComponent<Button>().enabled;

    [Fact]
    public void OwnedCarEntryLosesBuyControls()
    {
        var e = Entry(Kind.Car, 0); Engine.Run(1.9f);
        Assert.True(Shown(e, "BuyButton")); Assert.True(Live(e));
        Engine.Run(0.2f);
        Assert.False(Shown(e, "BuyButton")); Assert.False(Live(e));
    }

    [Fact]
    public void OwnedMapHidesSpecial_NotOwnedUnchanged()
    {
        var car = Entry(Kind.Car, 1); var map = Entry(Kind.Map, 0); var map2 = Entry(Kind.Map, 1); Engine.Run(2.1f);
        Assert.True(Shown(car, "BuyButton")); Assert.True(Live(car)); Assert.True(Shown(map2, "Special")); Assert.True(Live(map2));
        Assert.False(Shown(map, "BuyButton")); Assert.False(Shown(map, "Special")); Assert.False(Live(map));
    }

    [Fact]
    public void SpecialOfferPaysThenDisappears()
    {
        var o = Add<SpecialOffer>("Offer"); o.key = "special_offer"; o.AddCoin = 300; o.removeAd = true;
        int m = User.money; o.ClickBuy(); Engine.Step();
        Assert.True(o != null); Assert.Equal(m, User.money);
        Pay(); Engine.Step();
        Assert.True(o == null); Assert.Equal(m + 300, User.money); Assert.False(AdsOn);
    }

    [Fact]
    public void SpecialOfferButtonPaysAndHidesPanel()
    {
        var p = Tw("SpecialPanel"); var b = Add<SpecialOfferButton>("Buy"); b.key = "special_offer"; b.AddCoin = 300; b.removeAd = true;
        int m = User.money; b.ClickBuy(); Engine.Run(0.5f);
        Assert.Equal(1f, Sc(p)); Assert.Equal(m, User.money);
        Pay(); Engine.Run(0.5f);
        Assert.Equal(0f, Sc(p)); Assert.Equal(m + 300, User.money); Assert.False(AdsOn);
        Assert.Equal(1, PlayerPrefs.GetInt("ZallalinSDK_BannerOff"));
    }

    static SpecialOfferTime Clock(float wait)
    {
        var t = Off<SpecialOfferTime>("Clock"); t.waitTime = wait; t.special = Tw("special").gameObject;
        t.remainTime = Add<Text>("R"); t.remainTime2 = Add<Text>("R2"); t.remainShowTime = Add<Text>("RS");
        return On(t);
    }

    [Fact]
    public void BadgeShowsWithCountdownThenHides()
    {
        var t = Clock(0); Engine.Step(); Engine.Step();
        Assert.Equal(1f, Sc(t)); Assert.Equal(1, PlayerPrefs.GetInt("SpecialOfferShowFlag"));
        Assert.Matches("^(29:59|30:00)$", t.remainTime.text); Assert.Equal(t.remainTime.text, t.remainTime2.text);
        t.OnShow(); Engine.Run(0.4f);
        Assert.Equal(1f, Sc(t.special.transform));
        PlayerPrefs.SetString("futureTime_30min", "0"); Engine.Run(0.4f);
        Assert.Equal(0f, Sc(t)); Assert.Equal(0, PlayerPrefs.GetInt("SpecialOfferShowFlag")); Assert.Equal(0f, Sc(t.special.transform));
    }

    [Fact]
    public void HiddenWhileWaiting_TimersSetOnFirstStartOnly()
    {
        var t = Clock(7200); Engine.Step();
        Assert.Equal(0f, Sc(t)); Assert.Matches("^(01:59:59|02:00:00)$", t.remainShowTime.text);
        var u = Clock(60); Engine.Step();
        Assert.Equal(0f, Sc(u)); Assert.Matches("^(01:59:59|02:00:00)$", u.remainShowTime.text);
    }

    [Fact]
    public void LoaderPlacesOfferItemOnce()
    {
        var l = Off<SpecialOfferLoader>("Slot"); var img = l.gameObject.AddComponent<Image>();
        l.specialOfferStoreItemPrefab = Engine.MakePrefab(new GameObject("Item", typeof(RectTransform)));
        ((RectTransform)l.transform).sizeDelta = new Vector2(200, 80);
        On(l); Engine.Step(); l.Init();
        Assert.Equal(1, l.transform.childCount); Assert.Same(l.transform, l.specialOfferItem.transform.parent);
        Assert.Equal(200f, ((RectTransform)l.specialOfferItem.transform).rect.width); Assert.Equal(0f, img.color.a);
    }

    static RemoveAdButton NoAds() => Add<Image>("NoAds").gameObject.AddComponent<RemoveAdButton>();
    static void Up(Component c) { Engine.Step(); ((IPointerUpHandler)c).OnPointerUp(new PointerEventData(null)); }
    static Widget Shop => WidgetManager.Instance.GetWidget(WidgetName.ShopPanle);
    static int Logged => GoogleAnalyticsV4.instance.LoggedEvents.Count;

    [Fact]
    public void RemoveAdsButtonOpensShop()
    {
        var p = Add<Probe>("Tabs"); NotificationCenter.DefaultCenter.AddObserver(p, "SetAllUnchoosed");
        Up(NoAds());
        Assert.NotNull(Shop); Assert.Equal(1, p.n); Assert.Equal(1, Logged);
    }

    [Fact]
    public void SlidesShopInGame_DoesNothingOnceAdsRemoved()
    {
        Application.LoadLevel("ingameDay"); Engine.Step();
        var move = Tw("Shopmove"); move.SetHide();
        Up(NoAds()); Engine.Run(0.4f);
        Assert.NotNull(Shop); Assert.Equal(1f, Sc(move));
        WidgetManager.Instance.Pop();
        Sdk.CloseAdMobeInterstitialAllTheTime();
        var b = NoAds(); Up(b);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), b.GetComponent<Image>().color); Assert.Null(Shop); Assert.Equal(2, Logged);
    }

    [Fact]
    public void BillingForwardsStoreResults()
    {
        Add<UnibillDemo>("Billing"); Add<UnibillDemo>("Billing2"); Engine.Step();
        Assert.Single(Object.FindObjectsOfType<UnibillDemo>());
        int m = User.money;
        Coins(7).ClickBuy(); Pay(); Unibiller.RestoreTransactions(true);
        Assert.Contains("Purchase OK: coins_1", Debug.messages); Assert.Contains("ZallalinSDK: transactions restored: True", Debug.messages);
        Assert.Equal(m + 7, User.money); Assert.Equal(1, Sdk.TotalPurchaseCount());
    }

    [Fact]
    public void WithoutInventoryDeactivates()
    {
        string f = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources", "unibillInventory.json.txt");
        File.Move(f, f + ".off");
        try
        {
            var d = Add<UnibillDemo>("Billing"); Engine.Step();
            Assert.False(d.gameObject.activeSelf); Assert.Contains(Debug.messages, s => s.StartsWith("Error: You must define"));
        }
        finally { File.Move(f + ".off", f); }
    }

    static WatchADsToSkipLevel Skipper()
    {
        var w = Add<WatchADsToSkipLevel>("Skip");
        w.watchADToSkipLevel = Add<Button>("Watch").gameObject.AddComponent<RewardWatchAdButton>();
        Engine.Step(); return w;
    }
    static void Press(WatchADsToSkipLevel w) => w.watchADToSkipLevel.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void RewardedAdSkipsToNextLevel()
    {
        Application.LoadLevel("ingameDay"); Engine.Step(); Loading.loadName = null;
        var w = Skipper(); Time.timeScale = 0;
        Assert.Equal(1f, Sc(w));
        Press(w); Assert.False(Sdk.HasPendingReward);
        Sdk.SetRewardAdReady(true); Press(w);
        Assert.Equal(1, User.nowlevel); Assert.False(Main.Singleton().GetNowLevelData(2).isunlcok);
        Assert.True(Sdk.EarnPendingReward());
        Assert.Equal(2, User.nowlevel); Assert.True(Main.Singleton().GetNowLevelData(2).isunlcok); Assert.Equal(1f, Time.timeScale);
        Assert.Equal("ingameDay", Loading.loadName);
        Engine.Run(1.2f);
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void HiddenWhenNextOpenOrLast_LastGoesToCover()
    {
        var w = Skipper(); Main.Singleton().GetNowLevelData(2).isunlcok = true; Engine.Step();
        Assert.Equal(0f, Sc(w));
        User.nowlevel = 39; Engine.Step();
        Assert.Equal(1f, Sc(w));
        User.nowlevel = 40; Engine.Step();
        Assert.Equal(0f, Sc(w));
        w.SuccessSkipLevel();
        Assert.Equal("Cover", Loading.loadName); Assert.Equal(40, User.nowlevel);
    }
}
