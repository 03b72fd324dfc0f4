// The game's scenes and prefabs, made in code the way the Unity editor saved them: objects, the game's own components, their references.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Register gives Engine a builder per scene name. Each builder runs only when its scene loads: it
/// creates inactive root objects, adds the game's components, wires references and listeners, and
/// then Make switches the roots on.
/// </summary>
static class Scenes
{
    // Build order: index 0 is the splash, 1 the cover (SplashScreen loads index 1).
    public static readonly string[] Build = { "Splash", "Cover", "Loading", "Garage", "ingameDay", "Shop", "Help", "SceneSelect" };

    /// <summary>
    /// This list holds the roots of the scene being built. Root adds to it and Make clears it and
    /// then activates what it holds.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// These prefabs are made once by Prefabs and referenced by later scene builds.
    /// </summary>
    static GameObject carCell, paintCell, wheelCell, levelIcon, checkpointEffect;

    public static void Register()
    {
        // The lambdas defer building until Engine loads that scene, so each load builds fresh
        // objects.
        Engine.RegisterScene("Splash", () => Make(Splash));
        Engine.RegisterScene("Cover", () => Make(Cover));
        Engine.RegisterScene("Loading", () => Make(LoadingScene));
        Engine.RegisterScene("Garage", () => Make(GarageScene));
        Engine.RegisterScene("ingameDay", () => Make(Level));
        Engine.RegisterScene("Shop", () => Make(ShopScene));
        Engine.RegisterScene("Help", () => Make(Help));
        Engine.RegisterScene("SceneSelect", () => Make(SceneChoice));
        Engine.SetBuildScenes(Build);
        // Prefabs runs last, but it still precedes every scene build, because builders run only on
        // load after Register has returned.
        Prefabs();
    }

    // Scene objects are made inactive, given components and references, then switched on in order
    // (scripts read their fields in Awake).
    static void Make(System.Action build)
    {
        // The list is cleared first so the roots of a previously built scene are not switched on
        // again.
        roots.Clear();
        build();
        // Roots are activated in the order Root created them; in the level, for example, GameRule
        // comes before UserCar.
        foreach (GameObject root in roots)
            root.SetActive(true);
    }

    static GameObject Root(string name, bool rect = false)
    {
        // A rect root gets a RectTransform from the start; the unlock dialog uses this.
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // The root starts inactive, so components added to it don't wake before all their
        // references are set.
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // Children stay active and wake with their root; worldPositionStays false keeps their
        // local transform values.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component { return Child(name, parent).AddComponent<T>(); }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Builds a clickable child, an Image plus a Button whose onClick calls the handler; Program's
    /// bare "press &lt;object&gt;" invokes this onClick.
    /// </summary>
    static Button Press(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static Toggle Switch(string name, GameObject parent, UnityAction<bool> onChange)
    {
        Toggle t = Add<Toggle>(name, parent);
        // isOn is set before the listener is added, so building the switch doesn't fire the
        // callback.
        t.isOn = true;
        t.onValueChanged.AddListener(onChange);
        return t;
    }

    /// <summary>
    /// startHidden picks the panel's initial state; tweenName is the name Program reports as "panel
    /// &lt;name&gt;".
    /// </summary>
    static UITween Panel(string tweenName, GameObject go, bool hidden)
    {
        UITween t = go.AddComponent<UITween>();
        t.tweenName = tweenName;
        t.startHidden = hidden;
        return t;
    }

    /// <summary>
    /// The coin bar shared by several scenes; its AddCoins button calls the Coins component's own
    /// OnShop.
    /// </summary>
    static Coins CoinsBar(GameObject parent)
    {
        GameObject go = Child("Coins", parent);
        Coins c = go.AddComponent<Coins>();
        c.bg = go.AddComponent<Image>();
        c.text = Label("Count", go);
        c.addButton = Press("AddCoins", go, c.OnShop);
        c.addButtonImage = c.addButton.GetComponent<Image>();
        return c;
    }

    // ---- prefabs (Resources and inspector references), made once ----
    static void Prefabs()
    {
        // MakePrefab plus Resources.Register makes the object loadable under the path "ExitGame".
        GameObject exit = Engine.MakePrefab("ExitGame");
        exit.AddComponent<ExitGame>();
        Resources.Register("ExitGame", exit);
        // The two widget enums are merged into one sorted set, so a name found in both is made
        // only once.
        SortedSet<string> widgetNames = new SortedSet<string>(System.Enum.GetNames(typeof(eeGames.Widget.WidgetName)));
        widgetNames.UnionWith(System.Enum.GetNames(typeof(milaTor.Widget.WidgetName)));
        foreach (string n in widgetNames)
        {
            GameObject w = Engine.MakePrefab(n);
            // Only DailyPanel gets a component; every other widget prefab is an empty object.
            if (n == "DailyPanel")
                w.AddComponent<DailyPanelW>();
            Resources.Register("Widgets/" + n, w);
        }
        // The garage's models, each dressed by its PartyBus in two materials of its own.
        for (int i = 1; i <= 8; i++)
        {
            // This makes Bus1 to Bus8 with car names car1 to car8, registered under ShowBus/Bus1
            // to ShowBus/Bus8.
            PartyBus bus = Engine.MakePrefab("Bus" + i).AddComponent<PartyBus>();
            bus.CarName = "car" + i;
            bus.body = new Material { name = "Bus" + i + "_Body" };
            bus.wheel = new Material { name = "Bus" + i + "_Wheel" };
            Resources.Register("ShowBus/Bus" + i, bus.gameObject);
        }
        // A blank texture for each paint, wheel and board of the game data, named after it.
        GameDataEditor.GDEDataManager.Init("gde_data");
        List<string> items;
        GameDataEditor.GDEDataManager.GetAllDataKeysBySchema("Item", out items);
        foreach (string key in items)
        {
            Dictionary<string, object> item;
            GameDataEditor.GDEDataManager.Get(key, out item);
            // Each item's "resouce" field names its texture, which is registered under
            // CarTex/<resouce> and given the same name so that Worn can report it.
            string resouce = (string)item["resouce"];
            Resources.Register("CarTex/" + resouce, new Texture2D(2, 2) { name = resouce });
        }

        // These cell prefabs become the cellViewPrefab of the garage's car, paint and wheel
        // scroller controls.
        carCell = Engine.MakePrefab("CarCell");
        BuyCarItemView car = carCell.AddComponent<BuyCarItemView>();
        car.view = Add<Image>("Icon", carCell);
        car.lockObj = Child("Lock", carCell);
        car.giftImage = Child("Gift", carCell);
        paintCell = ItemCell("PaintCell", CarItemsView.ItemType.paint);
        wheelCell = ItemCell("WheelCell", CarItemsView.ItemType.wheel);

        levelIcon = Engine.MakePrefab("LevelIcon");
        LevelIcon icon = levelIcon.AddComponent<LevelIcon>();
        icon.levelText = Label("Number", levelIcon);
        icon.lockimage = Add<Image>("Lock", levelIcon);
        icon.star = Add<Image>("Stars", levelIcon);
        // The three star images are children of the Stars image.
        icon.stars = new[] { Add<Image>("Star1", icon.star.gameObject), Add<Image>("Star2", icon.star.gameObject), Add<Image>("Star3", icon.star.gameObject) };

        // An empty object that GuideNodeReward receives as its eatEffect in each checkpoint.
        checkpointEffect = Engine.MakePrefab("CheckpointEffect");

        // The garage's first-purchase tip: a highlighted button that opens the offer.
        GameObject tip = Engine.MakePrefab("Garege_Tip1");
        // The tip's target tab is built inside the tip prefab itself.
        tip.AddComponent<GarageTip>().targetButton = Tab("FirstPurchaseButton", tip);
        Resources.Register("Garege_Tip1", tip);
    }

    static GameObject ItemCell(string name, CarItemsView.ItemType type)
    {
        GameObject go = Engine.MakePrefab(name);
        CarItemsView cell = go.AddComponent<CarItemsView>();
        cell.type = type;
        cell.view = Add<Image>("Icon", go);
        cell.lockObj = Child("Lock", go);
        return go;
    }

    // ---- scenes ----
    static void Splash()
    {
        GameObject root = Root("SplashScreen");
        SplashScreen s = root.AddComponent<SplashScreen>();
        s.splashImage = Add<Image>("Logo", Child("Canvas", root));
        // The logo starts inactive; the one splash entry scales in, shows for 1 s and stays for 1
        // s.
        s.splashImage.gameObject.SetActive(false);
        s.splashAnims = new[] { new SplashScreen.SplashImage { splashSprite = Resources.Load<Sprite>("Logo"), useScale = true, showDuration = 1f, keepDuration = 1f } };
    }

    static void Cover()
    {
        GameObject root = Root("Cover");
        Cover c = root.AddComponent<Cover>();
        GameObject menu = Child("Menu", root);
        // The menu, settings and free-mode panels all start hidden.
        Panel("Cover", menu, true);
        c.LockFreemodeImage = Child("FreeModeLocked", menu);
        c.nomalFreemodeImage = Child("FreeMode", menu);
        // Road prefabs get an empty array, not null.
        c.roadPrefabs = new GameObject[0];
        GameObject setting = Child("Setting", root);
        Panel("Setting", setting, true);
        // The switches call Cover's sound and music handlers; Snapshot reports the resulting
        // volumes.
        c.sound = Switch("Sound", setting, c.OnSound);
        c.music = Switch("Music", setting, c.OnMusic);
        Panel("FreeModePanel", Child("FreeModePanel", root), true);
        CoinsBar(root);
    }

    static void LoadingScene()
    {
        GameObject root = Root("Loading");
        Loading l = root.AddComponent<Loading>();
        l.loading = Add<Image>("Bar", root);
        l.NormalTips = Child("Tips", root);
        l.freeTips = Label("FreeTips", root);
        l.freeTipsList = new[] { "Reach every checkpoint for cash.", "Mind the traffic.", "Brake before the lines.", "Free mode: drive anywhere!" };
        l.info = Label("Info", root);
    }

    static void GarageScene()
    {
        // FirstPurchase is the first root created, so it is switched on before the widget
        // managers, top bar and garage.
        Root("FirstPurchase").AddComponent<FirstPurchaseSingleton>();
        GameObject widgets = Root("Widgets");
        widgets.AddComponent<eeGames.Widget.WidgetManager>();
        widgets.AddComponent<milaTor.Widget.WidgetManager>();
        GameObject top = Root("TopBar");
        top.AddComponent<TopBarW>();
        CoinsBar(top);

        GameObject root = Root("Garage");
        Garage g = root.AddComponent<Garage>();
        g.busSpace = Child("BusSpace", root).transform;
        g.ccamera = Child("Camera", root).transform;
        GameObject info = Child("CarInfo", root);
        g.carNeedMoney = Label("CarPrice", info);
        g.CarNeedRealMoneyText = Label("CarRealPrice", info);
        g.upDateNeedMoney = Label("UpgradePrice", info);
        g.fullDateNeedMoney = Label("FullUpgradePrice", info);
        // Nine images are assigned below as the speed and handling bars (two sets) and the level
        // image.
        Image[] bars = new Image[9];
        for (int i = 0; i < bars.Length; i++)
            bars[i] = Add<Image>("Bar" + i, info);
        g.speedLevel = bars[0]; g.speedMaxLevel = bars[1]; g.handlLevel = bars[2]; g.handlMaxLevel = bars[3];
        g.speedLevel2 = bars[4]; g.speedMaxLevel2 = bars[5]; g.handlLevel2 = bars[6]; g.handlMaxLevel2 = bars[7]; g.levelImage = bars[8];

        GameObject carLock = Child("CarLock", root);
        Panel("CarLock", carLock, true);
        g.cashBuyCarButton = Press("BuyCar", carLock, g.BuyCar);
        g.realMoneyBuyCarButton = Press("BuyCarReal", carLock, g.OnRealMoneyBuy);
        g.claimCarButton = Press("ClaimCar", carLock, g.OnGiftCarClaim);
        Panel("OnlyMoney", Child("OnlyMoney", carLock), true);
        // The Upgrade button carries its own panel and starts shown.
        Panel("UpgradeButton", Press("Upgrade", root, g.OnClickUpdate).gameObject, false);
        Press("Play", root, g.Play);

        GameObject buyBanner = Child("BuyCarBanner", root), paintBanner = Child("PaintBanner", root), wheelBanner = Child("WheelBanner", root);
        // The car banner starts shown and the paint, wheel and upgrade banners start hidden, so
        // the car list is the first view.
        Panel("BuyCarBanner", buyBanner, false);
        Panel("PaintBanner", paintBanner, true);
        Panel("WheelBanner", wheelBanner, true);
        Panel("UpgardeBanner", Child("UpgardeBanner", root), true);
        // Each scroller gets its control on the same object, linked back to the garage and given
        // its cell prefab.
        g.buyCarScroller = Add<EnhancedScroller>("CarScroller", buyBanner);
        g.CarControl = g.buyCarScroller.gameObject.AddComponent<BuyCarControl>();
        g.CarControl.scroller = g.buyCarScroller; g.CarControl.garage = g; g.CarControl.cellViewPrefab = carCell.GetComponent<BuyCarItemView>();
        g.paintScroller = Add<EnhancedScroller>("PaintScroller", paintBanner);
        g.paintItemControl = g.paintScroller.gameObject.AddComponent<PaintItemControl>();
        g.paintItemControl.scroller = g.paintScroller; g.paintItemControl.garage = g; g.paintItemControl.cellViewPrefab = paintCell.GetComponent<CarItemsView>();
        g.wheelScroller = Add<EnhancedScroller>("WheelScroller", wheelBanner);
        g.wheelControl = g.wheelScroller.gameObject.AddComponent<WheelItemControl>();
        g.wheelControl.scroller = g.wheelScroller; g.wheelControl.garage = g; g.wheelControl.cellViewPrefab = wheelCell.GetComponent<CarItemsView>();
        g.buyCarButton = Tab("BuyCarTab", root);
        g.paintButton = Tab("PaintTab", root);
        g.wheelButton = Tab("WheelTab", root);
        g.upgredeButton = Tab("UpgradeTab", root);

        // The unlock dialog is its own root, with a hidden panel and Watch Ad, Buy and Close
        // buttons.
        GameObject dialog = Root("WatchAdToUnlockItem", true);
        Panel("WatchAdToUnlockItem", dialog, true);
        WatchAdToUnlockItem unlock = dialog.AddComponent<WatchAdToUnlockItem>();
        unlock.info = Label("Info", dialog, "Unlock this item?");
        unlock.itembuyText = Label("Price", dialog);
        unlock.buttonimage = Press("WatchAd", dialog, unlock.OnWatchAd).GetComponent<Image>();
        Press("Buy", dialog, unlock.OnBuy);
        Press("Close", dialog, unlock.Close);

        GameObject levels = Root("LevelPanel");
        LevelAndScenePanelControl panel = levels.AddComponent<LevelAndScenePanelControl>();
        // The level panel's only tween starts hidden; its Close button calls panel.Hide.
        panel.uitween = new[] { Panel("LevelPanel", levels, true) };
        LevelSelect select = Add<LevelSelect>("LevelSelect", levels);
        // The page selector and list maker share the LevelSelect object, and the maker gets the
        // same page selector plus the level icon prefab.
        select.pageSelect = select.gameObject.AddComponent<SelectType1>();
        select.maker = select.gameObject.AddComponent<LevelListMaker>();
        select.maker.levelIconPrefab = levelIcon;
        select.maker.pageSelect = select.pageSelect;
        Press("Close", levels, panel.Hide);
    }

    static ThreeStateButton Tab(string name, GameObject parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>();
        // A tab is a ThreeStateButton with its own Button and a "SelectedImage" child.
        ThreeStateButton tab = go.AddComponent<ThreeStateButton>();
        tab._button = go.AddComponent<Button>();
        tab.selectedObj = Child("SelectedImage", go);
        return tab;
    }

    // One level scene for every level: the rule reads UserData.nowlevel; the mission chain places the
    // car, then two checkpoints, then the finish.
    static void Level()
    {
        // The rule's root is created first, so it is activated before the car, mission, camera and
        // UI.
        CarParkGameRule rule = Root("GameRule").AddComponent<CarParkGameRule>();
        GameObject car = Root("UserCar");
        // The car is tagged "Player"; its rigidbody has gravity off, so the transform moves made
        // by Drive aren't undone by falling.
        car.tag = "Player";
        rule.userCar = car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<Rigidbody>().useGravity = false;
        // The car's collider and its ParkCube child are both 2 by 2 by 5 metres.
        car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 5);
        Add<BoxCollider>("ParkCube", car).size = new Vector3(2, 2, 5);
        rule.ingameMission = Root("Mission").AddComponent<InGameMission>();
        rule.ingameMission.missionInfos = new List<string> { "Drive to the checkpoints", "Reach the finish" };
        rule.followCamera = Root("FollowCamera").AddComponent<CarFollowCamera>();
        rule.followCamera.followView = Add<Camera>("ChaseView", rule.followCamera.gameObject).gameObject;
        GameObject ui = Root("UI");
        CarParkUICtrl uiCtrl = ui.AddComponent<CarParkUICtrl>();
        uiCtrl.missinfo = Label("MissionInfo", ui);
        uiCtrl.rewardView = Child("Reward", ui);

        // The chain runs start → place (0,0,0) → Checkpoint1 (0,0,40) → Checkpoint2 (30,0,40) →
        // finish at the same spot, so "drive 0 40" then "drive 30 0" passes through both
        // checkpoints.
        NodeStart start = Root("NodeStart").AddComponent<NodeStart>();
        SetCarPositionNode place = Node<SetCarPositionNode>("StartPoint", Vector3.zero);
        place.view = Child("View", place.gameObject);
        GuidePointNode first = Checkpoint("Checkpoint1", new Vector3(0, 0, 40));
        GuidePointNode second = Checkpoint("Checkpoint2", new Vector3(30, 0, 40));
        SuccessNode finish = Node<SuccessNode>("Finish", new Vector3(30, 0, 40));
        start.nextNodes = new MissionNode[] { place };
        place.nextNodes = new MissionNode[] { first };
        first.nextNodes = new MissionNode[] { second };
        second.nextNodes = new MissionNode[] { finish };
    }

    static T Node<T>(string name, Vector3 position) where T : MissionNode
    {
        GameObject go = Root(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    static GuidePointNode Checkpoint(string name, Vector3 position)
    {
        GuidePointNode node = Node<GuidePointNode>(name, position);
        node.view = Child("Marker", node.gameObject);
        BoxCollider box = node.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // The trigger box is centred on the node, so the car counts as reaching it within 3 m in x
        // and z.
        box.size = new Vector3(6, 10, 6);
        node.gameObject.AddComponent<GuideNodeReward>().eatEffect = checkpointEffect;
        return node;
    }

    static void ShopScene()
    {
        GameObject root = Root("Shop");
        Shop shop = root.AddComponent<Shop>();
        for (int i = 1; i <= 3; i++)
        {
            // The button starts with no handler; ClickBuy is added once the BuyCashButton exists.
            Button button = Press("Cash" + i, root, null);
            BuyCashButton b = button.gameObject.AddComponent<BuyCashButton>();
            button.onClick.AddListener(b.ClickBuy);
            b.addText = Label("Coins", b.gameObject);
            b.priceText = Label("Price", b.gameObject);
            b.icon = Add<Image>("Icon", b.gameObject);
            b.hotImage = Add<Image>("Hot", b.gameObject);
            // cashButtons, cashButtonsIcons and the key, price and coin lists stay parallel by
            // index, so button i sells itemsPurchaseKey[i].
            shop.cashButtons.Add(b);
            shop.cashButtonsIcons.Add(null);
        }
        shop.itemsPurchaseKey.AddRange(new[] { "coins_1", "coins_2", "coins_3" });
        shop.itemsPurchasePrice.AddRange(new[] { 0.99f, 1.99f, 4.99f });
        shop.itemsAddCoinCount.AddRange(new[] { 5000, 12000, 40000 });
        shop.hotCount = 1;
        // FillInfos runs only after all the parallel lists are filled.
        shop.FillInfos();
        Press("Back", root, shop.Back);
        CoinsBar(root);
    }

    static void Help()
    {
        GameObject root = Root("Help");
        Panel("Help", root, true);
        HelpCtrl help = root.AddComponent<HelpCtrl>();
        Press("Back", root, help.OnBack);
        Press("Next", root, help.OnNext);
    }

    static void SceneChoice()
    {
        GameObject root = Root("SceneSelect");
        SceneSelect select = root.AddComponent<SceneSelect>();
        // Four lock objects, Lock1 to Lock4, are created for the scene list.
        select.sceneLocks = new GameObject[4];
        for (int i = 0; i < 4; i++)
            select.sceneLocks[i] = Child("Lock" + (i + 1), root);
    }
}
