/*
 * Unit tests for scene-editing and UI-setup MonoBehaviours, run on the shared GameTest harness
 * that builds game objects, steps frames and records log messages. Each test builds a small
 * hierarchy, calls the context-menu or public method under test and asserts positions, references,
 * labels or logs. A few helpers build recurring fixtures: ground colliders, buttons with child
 * graphics, sprite lists, a grid and a road-level designer. Tests that depend on Awake or
 * end-of-frame work call Engine.Step or build the component inactive through Off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorToolTests : GameTest
{
    /// <summary>
    /// Compares with Unity's Vector3 equality, which tolerates tiny float error, so results such as
    /// 130 * 3 or a transformed position still match.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) => Assert.True(e == a, e + " != " + a);
    // A context-menu method, whatever its access.
    static void Menu(object o, string m) => o.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, null);
    /// <summary>
    /// Places a new object at height zero, optionally under parent p.
    /// </summary>
    static Transform At(float x, float z, Transform p = null) { var t = Make("p", p).transform; t.position = new Vector3(x, 0, z); return t; }
    /// <summary>
    /// A 10x1x10 box centred half a unit below top, so its upper face is at height top;
    /// Ground(0.5f) spans y 0 to 0.5.
    /// </summary>
    static BoxCollider Ground(float top, float x = 0) { var b = Add<BoxCollider>("g"); b.size = new Vector3(10, 1, 10); b.transform.position = new Vector3(x, top - 0.5f, 0); return b; }
    static T Off<T>(Action<T> wire) where T : Component
    {
        // The object stays inactive while the component is added and wired, so Awake and OnEnable
        // run on activation and already see the fields set by wire.
        var g = Make(typeof(T).Name); g.SetActive(false); var c = g.AddComponent<T>(); wire(c); g.SetActive(true); return c;
    }
    // A button whose Text and Image fields get their own child graphics.
    static T Btn<T>(Transform p) where T : Component
    {
        var b = Add<T>("b", p);
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image)) f.SetValue(b, Make(f.Name, b.transform).AddComponent(f.FieldType));
        return b;
    }
    /// <summary>
    /// Every sprite has a 64x32 rect, so icon tests expect sizeDelta (64, 32), which is the
    /// sprite's native size.
    /// </summary>
    static List<Sprite> Icons(int n) => Enumerable.Range(0, n).Select(i => Sprite.Create(null, new Rect(0, 0, 64, 32), Vector2.zero)).ToList();

    [Fact]
    public void ScalesLocalPositionChildrenStay()
    {
        // The new local position is expected to be the component-wise product of the current one
        // and anchorValue: (2,3,4) times (1,0,0.5) gives (2,0,2).
        var a = Add<AnchorLocalPosition>("a", At(1, 1)); a.transform.localPosition = new Vector3(2, 3, 4); a.anchorValue = new Vector3(1, 0, 0.5f);
        var c = Make("c", a.transform).transform; c.position = new Vector3(5, 5, 5);
        a.SetToAnchorPositionWithoutChangeChildren();
        // The child's world position must be unchanged, so the move is undone on the children.
        Near(new Vector3(2, 0, 2), a.transform.localPosition); Near(new Vector3(5, 5, 5), c.position);
    }

    [Fact]
    public void FillsCoinButtonLabels()
    {
        var b = Btn<BuyCashButton>(null); b.AddCoin = 500; b.price = 0.99f;
        b.FillInfo();
        // The price is expected with a dollar sign and two decimals.
        Assert.Equal("500", b.addText.text); Assert.Equal("$0.99", b.priceText.text);
    }

    [Fact]
    public void FillsShopButtons()
    {
        var s = Add<Shop>("shop"); var bs = Enumerable.Range(0, 3).Select(i => Btn<BuyCashButton>(s.transform)).ToList();
        // Moving the last button to the front checks that GetCashButtons follows sibling order,
        // not creation order.
        bs[2].transform.SetAsFirstSibling();
        s.hotCount = 1; s.itemsPurchaseKey = new() { "k0", "k1", "k2" }; s.itemsPurchasePrice = new() { 1, 2, 3.5f };
        s.itemsAddCoinCount = new() { 10, 20, 30 }; s.cashButtonsIcons = Icons(3);
        s.GetCashButtons(); s.FillInfos();
        // Data index i goes to the i-th button in hierarchy order: bs[2] gets k0 and bs[1], third
        // in order, gets 3.5 and 30.
        Assert.Equal(new[] { bs[2], bs[0], bs[1] }, s.cashButtons);
        Assert.Equal("k0", bs[2].key); Assert.Equal("$3.50", bs[1].priceText.text); Assert.Equal("30", bs[1].addText.text);
        Assert.Equal(new Vector2(64, 32), bs[0].icon.rectTransform.sizeDelta);
        // With hotCount 1, only the last of the three buttons is expected to show its hot image.
        Assert.Equal(new[] { false, false, true }, s.cashButtons.Select(b => b.hotImage.gameObject.activeSelf));
    }

    [Fact]
    public void FillsFirstPurchaseButtons()
    {
        var f = Add<FirstPurchaseFill>("f"); var it = Enumerable.Range(0, 2).Select(i => Btn<FirstPurchaseItem>(f.transform)).ToList();
        // After the reorder it[0] is second in sibling order, so it gets the second entries: b,
        // 4.5 and y.
        it[1].transform.SetAsFirstSibling();
        f.itemsPurchaseKey = new() { "a", "b" }; f.itemsPurchasePrice = new() { 0.99f, 4.5f }; f.headerInfo = new() { "x", "y" }; f.cashButtonsIcons = Icons(2);
        f.GetCashButtons(); f.FillInfos();
        Assert.Equal("b", it[0].purchaseId); Assert.Equal(4.5f, it[0].price);
        Assert.Equal("$4.50", it[0].priceText.text); Assert.Equal("y", it[0].addText.text);
        Assert.Equal(new Vector2(64, 32), it[0].icon.rectTransform.sizeDelta);
    }

    [Fact]
    public void PaintsTextureRed()
    {
        var c = Add<ChnageTexture>("c"); c.texture = new Texture2D(2, 3);
        c.setPix();
        Assert.All(c.texture.GetPixels(), p => Assert.Equal(Color.red, p));
        // applyCount checks that the pixels are applied once after all are set, not once per
        // pixel.
        Assert.Equal(1, c.texture.applyCount);
    }

    [Fact]
    public void DeletesAllTrees()
    {
        // One Tree is nested under forest, so the deletion must reach children as well as root
        // objects.
        Make("Tree"); Make("Tree", Make("forest").transform); Make("Rock");
        Menu(Add<Dontde>("d"), "sas");
        Assert.Null(GameObject.Find("Tree")); Assert.NotNull(GameObject.Find("Rock"));
    }

    [Fact]
    public void FindsComponentsAndFiltersNames()
    {
        var root = Make("root").transform; var road = Make("RoadA", root).transform;
        foreach (var n in new[] { "LampX", "LampBroken", "Pole" }) Add<Light>(n, road);
        Add<Light>("LampY", Make("House", root).transform);
        var s = Add<GameObjectSelector>("s"); s.root = root; s.targetTypeName = "Light";
        s.SearchType();
        // All four lights under root are found, wherever they sit in the hierarchy.
        Assert.Equal(4, s.results.Count);
        s.parentKeyWords = new[] { "Road" }; s.selfExceptWords = new[] { "Broken" }; s.selfExpectWords = new[] { "Lamp" };
        // The three filters cut in turn: LampY fails the parent word Road, LampBroken hits the
        // except word and Pole lacks the expected word Lamp.
        s.CullObjectName();
        Assert.Equal(new[] { "LampX" }, s.results.Select(c => c.name));
    }

    [Fact]
    public void NoRootKeepsResultsAndParentlessItemsStay()
    {
        var s = Add<GameObjectSelector>("s"); s.results.Add(Add<Light>("Lamp"));
        // With no root set, SearchType is expected to leave the existing results as they are.
        s.SearchType();
        s.parentKeyWords = new[] { "Road" }; s.selfExceptWords = new[] { "" }; s.selfExpectWords = new string[0];
        // The light has no parent, and the test expects it to survive the parent filter and the
        // other word lists.
        s.CullObjectName();
        Assert.Single(s.results);
    }

    [Fact]
    public void RecordsChangedColour()
    {
        var g = Add<GetColorData>("c"); g.nowColor = new Color(1, 0.5f, 0);
        // Calling twice with the same colour adds only one line, so a repeat of the previous
        // colour isn't recorded again.
        g.GetColor(); g.GetColor();
        // Channels are written as 0 to 255 integers; 0.5 becomes 127, so the fraction is dropped.
        Assert.Equal("255,127,0,255\n", g.colordata);
    }

    static GridSetPosition Grid(out Transform root)
    {
        root = Make("root").transform;
        // Five children on a 2x2 grid, so the fifth child runs past one layer.
        for (int i = 0; i < 5; i++) Make("c" + i, root);
        var g = Add<GridSetPosition>("g"); g.targetRoot = root; g.columnCount = 2; g.rowCount = 2;
        g.offset = new Vector3(10, 5, 20); g.startPosition = new Vector3(1, 0, 0); g.executeInEditModeFlag = true;
        return g;
    }

    [Fact]
    public void LaysChildrenOnGrid()
    {
        // One step lets the edit-mode update lay out the children.
        Grid(out var root); Engine.Step();
        // Child 1 is the second column: x = 1 + 10. Child 2 starts the second row: z = 20. Child 4
        // starts the next layer: y = 5.
        Near(new Vector3(11, 0, 0), root.GetChild(1).localPosition);
        Near(new Vector3(1, 0, 20), root.GetChild(2).localPosition);
        Near(new Vector3(1, 5, 0), root.GetChild(4).localPosition);
        // A child added later is laid out on the next step: index 5 is column 2 of the second
        // layer, so (11, 5, 0).
        Make("n", root); Engine.Step();
        Near(new Vector3(11, 5, 0), root.GetChild(5).localPosition);
    }

    [Fact]
    public void FlagOffOrNoRootLaysNothing()
    {
        var g = Grid(out var root); g.executeInEditModeFlag = false; Engine.Step();
        Near(Vector3.zero, root.GetChild(1).localPosition);
        // A missing targetRoot must report that no sort is needed.
        g.targetRoot = null; Assert.False(g.CheckNeedSortPosition());
    }

    [Fact]
    public void FitsLayoutElementToImage()
    {
        var g = Make("e"); g.AddComponent<Image>().rectTransform.sizeDelta = new Vector2(100.7f, 50);
        var le = g.AddComponent<LayoutElement>(); var a = g.AddComponent<LayoutElementAdjust>(); a.rectAdjustValue = new Vector2(10, 5);
        a.Reset();
        // The image width 100.7 plus 10 is expected as 110, so the fraction is dropped before the
        // adjust value is added; all four size fields get the same pair.
        Assert.Equal(new[] { 110f, 55, 110, 55 }, new[] { le.minWidth, le.minHeight, le.preferredWidth, le.preferredHeight });
        var b = Add<LayoutElementAdjust>("x"); var l2 = b.gameObject.AddComponent<LayoutElement>();
        b.Reset();
        // Without an Image the LayoutElement keeps Unity's unset value of -1.
        Assert.Equal(-1f, l2.minWidth);
    }

    [Fact]
    public void CutsRandomLevel()
    {
        var lc = Add<LevelCreator>("lc"); lc.number = 4; lc.startpoint = Make("start").transform;
        var ms = Enumerable.Range(0, 6).Select(i => At(i * 10, 0).gameObject).ToList(); var fs = Enumerable.Range(0, 3).Select(i => Make("f")).ToList();
        lc.missionlist = ms.ToList(); lc.finallist = fs.ToList();
        Menu(lc, "CreartLevel");
        // Of six missions four are kept and of three finals one is kept; the others are destroyed,
        // so their references compare equal to null.
        Assert.Equal(4, ms.Count(m => m != null)); Assert.Equal(1, fs.Count(f => f != null));
        var p = lc.startpoint.position;
        // The start point must land at the x of one of the removed missions; its height is
        // expected to be 2.5.
        Assert.Contains(p.x, Enumerable.Range(0, 6).Where(i => ms[i] == null).Select(i => i * 10f));
        Assert.Equal(2.5f, p.y, 4);
    }

    [Fact]
    public void PlacesSpawnMarkersOnTerrain()
    {
        Ground(0.5f);
        var mp = Add<MakePositions>("mp"); mp.transform.position = new Vector3(0, 10, 0); mp.layer = 1; mp.num = 3; mp.region = 4;
        mp.randomPosition = Engine.MakePrefab("m"); mp.randomPosition.AddComponent<OnTerrain>().layer = 1;
        mp.makePositions();
        Assert.Equal(3, mp.positions.Count);
        // Markers fall within region on x and z around the creator and are parented to it.
        Assert.All(mp.positions, p => Assert.True(Mathf.Abs(p.position.x) <= 4 && Mathf.Abs(p.position.z) <= 4 && p.parent == mp.transform));
        mp.setOnterrain();
        // Over a ground whose top is at 0.5, setOnterrain is expected to bring each marker to
        // height 1, and setSelfOnTerrain does the same for the creator.
        Assert.All(mp.positions, p => Assert.Equal(1f, p.position.y, 4));
        mp.setSelfOnTerrain();
        Assert.Equal(1f, mp.transform.position.y, 4);
        var list = mp.positions.ToList(); mp.clearPositions();
        // Cleared markers are destroyed, not only removed from the list.
        Assert.Empty(mp.positions); Assert.All(list, p => Assert.True(p == null));
    }

    [Fact]
    public void BelowGroundLiftsAndNoGroundLeavesObject()
    {
        Ground(0.5f);
        var o = Add<OnTerrain>("o"); o.layer = 1; o.transform.position = new Vector3(0, -5, 0);
        o.setOnTerrain();
        // An object below the ground is expected at height 0, so it is lifted even from
        // underneath.
        Assert.Equal(0f, o.transform.position.y, 4);
        o.transform.position = new Vector3(50, 0, 0); o.setOnTerrain();
        // At x = 50 the ray misses the 10-unit ground, so an error is logged and the position is
        // left as it was.
        Assert.Contains(Debug.messages, m => m.StartsWith("Error: "));
        Near(new Vector3(50, 0, 0), o.transform.position);
        var g = Add<OnGround>("og"); g.layer = 1; g.transform.position = new Vector3(50, 0, 0); g.transform.rotation = Quaternion.Euler(30, 0, 0);
        g.setGround();
        // OnGround with no ground below keeps its rotation.
        Assert.Equal(30f, g.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void SwapsMaterialsAndLampsDayNight()
    {
        Material day = new Material(), night = new Material(), other = new Material();
        var root = Make("root").transform; var road = Make("MapRoad", root).transform;
        var r = Add<MeshRenderer>("m", road); r.sharedMaterials = new[] { day, other };
        var h = Add<MeshRenderer>("h", Make("House", root).transform); h.sharedMaterials = new[] { day };
        var lamp = Add<Light>("lamp", road); Add<Light>("sun", road).type = LightType.Directional;
        var m = Add<MaterialReplace>("mr"); m.root = root; m.parentKeyStr = "Road"; m.dayMaterialList = new() { day }; m.nightMaterialList = new() { night };
        m.SearchChildrenTargetType(); m.SearchChildrenPointLightTargetType();
        // Only renderers under a parent whose name contains Road are collected, and only
        // non-directional lights, so the sun is skipped.
        Assert.Equal(new[] { r }, m.mapRendererList); Assert.Equal(new[] { lamp }, m.mapPointLightList);
        m.TogglePointLightOff(); m.ChangeToNight();
        // Night swaps only the materials listed as day; the other slot and the House renderer keep
        // theirs, and point lamps come on even after TogglePointLightOff.
        Assert.Equal(new[] { night, other }, r.sharedMaterials); Assert.Same(day, h.sharedMaterials[0]); Assert.True(lamp.gameObject.activeSelf);
        m.ChangeToDay();
        Assert.Same(day, r.sharedMaterials[0]); Assert.False(lamp.gameObject.activeSelf);
    }

    [Fact]
    public void AlignsToGroundKeepingYaw()
    {
        Ground(0.5f);
        var o = Add<OnGround>("o"); o.layer = 1; o.transform.position = new Vector3(0, 3, 0); o.transform.rotation = Quaternion.Euler(30, 45, 0);
        o.setGround();
        // On flat ground the up axis becomes world up while the 45-degree yaw is kept.
        Near(Vector3.up, o.transform.up); Assert.Equal(45f, o.transform.eulerAngles.y, 2);
    }

    static RoadMapCreator Designer()
    {
        // The loader is expected to load this resource by path, so it is registered before the
        // designer is built.
        var t = Engine.MakePrefab("0Road"); t.AddComponent<Map>().mapDatas = new[] { new MapData { inMap = new(0, 1), outRotate = new[] { 0f }, outMap = new[] { new Vector2(0, 1) } } };
        Resources.Register("RoadMapData/0Road", t);
        // Each tile prefab gets exactly one difficulty flag from k, so easy, medium and hard pools
        // each hold one name.
        GameObject T(string n, int k) { var m = Engine.MakePrefab(n).AddComponent<Map>(); m.easy = k == 0; m.medium = k == 1; m.hard = k == 2; return m.gameObject; }
        var ld = Add<RoadMapLoader>("ld"); ld.maps = new[] { T("e", 0), T("m", 1), T("h", 2) }; ld.startMap = T("S", 0); ld.endMap = T("E", 0);
        return Off<RoadMapCreator>(c =>
        {
            // autoCreat is off and the lists are set while inactive, so Awake builds nothing and
            // finds the lists ready.
            c.autoCreat = false; c.mapLoader = ld; c.easyCount = 2; c.mediumCount = 1;
            c.mapsName = new(); c.mapsPosition = new(); c.mapsAnlge = new(); c.stopsActive = new();
        });
    }

    [Fact]
    public void DesignsRandomRoadLevel()
    {
        var c = Designer();
        Menu(c, "CrearWorld");
        // easyCount 2 and mediumCount 1 give two easy tiles and one medium in random order, hence
        // the sort.
        Assert.Equal(new[] { "e", "e", "m" }, c.mapsName.OrderBy(n => n));
        Assert.Equal(new[] { false, false, false }, c.stopsActive);
        // Tiles sit 130 apart along z after the start tile, so the end tile follows at 130 * 4 =
        // 520.
        for (int i = 0; i < 3; i++) Near(new Vector3(0, 0, 130 * (i + 1)), c.mapsPosition[i]);
        Near(Vector3.zero, c.startMapPosition); Near(new Vector3(0, 0, 520), c.endMapPosition);
        // The end tile is turned 180 degrees about y; BestTime is expected to be 39 for this
        // layout.
        Assert.Equal(180f, c.endMapAngle.y, 2); Assert.Equal(39f, c.BestTime);
    }

    [Fact]
    public void SavesEndPointAndClearsBuiltLevel()
    {
        var c = Designer();
        // SaveEndPosition is expected to read the object named FinalPointLoad.
        var f = Make("FinalPointLoad").transform; f.position = new Vector3(5, 0, 6); f.rotation = Quaternion.Euler(0, 90, 0);
        c.SaveEndPosition();
        Near(f.position, c.endPosition); Assert.Equal(90f, c.endRotation.y, 2);
        // Destroy takes effect at the end of the frame, so the step is needed before the child
        // count is checked.
        Menu(c, "CrearWorld"); c.ClearInstantiateLevel(); Engine.Step();
        Assert.Empty(c.loadmap); Assert.Equal(0, c.transform.childCount);
    }

    [Fact]
    public void LogsWhetherTestPointIsInLot()
    {
        // The two corners bound a square from (0,0) to (10,10), so (5,5) is inside and (20,0)
        // outside.
        var p = Off<ParkingLotControl>(c => { c.entrance = c.exit = c.transform; c.rangeLimit = new[] { At(0, 0), At(10, 10) }; c.testRange = At(5, 5).gameObject; });
        p.TestParkingAreaRange();
        p.testRange.transform.position = new Vector3(20, 0, 0); p.TestParkingAreaRange();
        Assert.Equal(new[] { "TestParkingAreaRange True", "TestParkingAreaRange False" }, Debug.messages.Where(m => m.StartsWith("TestP")));
    }

    [Fact]
    public void CollectsAndStepsFrames()
    {
        var a = Add<FrameImageAnimation>("a"); a.framesParent = Make("f").transform;
        for (int i = 0; i < 3; i++) Make("k" + i, a.framesParent);
        a.framesParent.GetChild(2).SetAsFirstSibling();
        a.GetFrames();
        // Frames are taken in sibling order.
        Assert.Equal(new[] { "k2", "k0", "k1" }, a.frames.Select(f => f.name));
        a.NextFrameState();
        // After one step only the second frame has scale 1 and the others are shrunk to 0.
        Assert.Equal(new[] { 0f, 1, 0 }, a.frames.Select(f => f.localScale.x));
    }

    [Fact]
    public void SetsUpDigitSlots()
    {
        var d = Add<ImageNumberFontData>("d"); d.numberSpriteArray = "5307214968".Select(ch => new Sprite { name = ch + "" }).ToList();
        // Sorting by name puts the shuffled digit sprites in order 0 to 9.
        d.SortNumberSprite();
        var f = Add<ImageNumberFont>("f"); f.fontData = d;
        for (int i = 0; i < 3; i++) { var e = Make("x" + i, f.transform); e.AddComponent<LayoutElement>().minWidth = 10; Add<Image>("img", e.transform); }
        f.GetItems();
        Assert.Equal("0123456789", string.Concat(f.fontData.numberSpriteArray.Select(s => s.name)));
        // GetItems renames the children Element1 onward, numbered from one, and keeps their
        // LayoutElements in the same order.
        Assert.Equal(new[] { "Element1", "Element2", "Element3" }, f.elements.Select(e => e.name));
        Assert.Same(f.elements[2].GetComponent<LayoutElement>(), f.layoutElements[2]);
    }

    [Fact]
    public void SnapsPassengerToGround()
    {
        // The trigger box is higher, at 0.8, but is ignored, so the snap uses the solid ground at
        // 0.3.
        Ground(0.3f); Ground(0.8f, 0).isTrigger = true;
        var n = Add<NPCPersonControl>("n"); n.groundLayer = 1; n.transform.position = new Vector3(0, 1, 0);
        n.SetTOGround();
        Near(new Vector3(0, 0.35f, 0), n.transform.position);
    }

    [Fact]
    public void ResetFillsReferences()
    {
        var b = Make("btn"); var button = b.AddComponent<Button>(); var rp = Add<Image>("RedPoint", b.transform); var sel = Make("SelectedImage", b.transform);
        var t = b.AddComponent<ThreeStateButton>(); t.Reset();
        // Reset finds the Button on the object and the children named RedPoint and SelectedImage.
        Assert.True(t._button == button && t.redPoint == rp && t.selectedObj == sel);
        var tt = Add<TransformTrack>("tt"); tt.Reset();
        Assert.True(tt.currentPositionTransform == tt.transform && tt.currentRotationTransform == tt.transform);
        var sb = Add<Scrollbar>("sb"); sb.handleRect = Make("h", sb.transform).AddComponent<RectTransform>();
        var sa = sb.gameObject.AddComponent<ScrollbarAdjust>(); sa.Reset();
        Assert.True(sa.scrollbar == sb && sa.handle == sb.handleRect && sa.scrollBarRect == sb.transform);
        var au = Add<AudioSource>("au"); var sv = au.gameObject.AddComponent<SoundVolumeCheck>(); sv.Reset();
        Assert.Same(au, sv.targetAudioSource);
        var li = Add<Light>("li"); var nc = li.gameObject.AddComponent<NightPointLightChecker>(); nc.Reset();
        Assert.Same(li, nc.targetLight);
        var sm = Add<ScreenSleepManager>("x"); Menu(sm, "Reset");
        var ss = Add<Screenshot>("y"); Menu(ss, "Reset");
        // Both Reset methods rename their game object after the class.
        Assert.Equal("ScreenSleepManager Screenshot", sm.name + " " + ss.name);
    }

    [Fact]
    public void HidesObjectsForOneFrame()
    {
        var s = Add<Screenshot>("shot"); GameObject a = Make("hud"), b = Make("off"); b.SetActive(false);
        // The list holds an already inactive object and a null entry, which must be tolerated.
        s.disableGameObject = new List<GameObject> { a, b, null };
        s.GetScreenShot();
        Assert.False(a.activeSelf);
        Engine.Step();
        // After one frame only the objects hidden by the shot come back; b, off beforehand, stays
        // off.
        Assert.True(a.activeSelf); Assert.False(b.activeSelf);
    }

    [Fact]
    public void OneKeptScreenshotFileNameAndLocation()
    {
        var s1 = Add<Screenshot>("one"); var s2 = Add<Screenshot>("two");
        Engine.RegisterScene("Lot", () => { }); Application.LoadLevel("Lot"); Engine.Step(); Engine.Step();
        // After the scene loads, only the first Screenshot survives and becomes the shared
        // instance, renamed after the class.
        Assert.True(s1 != null && s2 == null); Assert.Equal("Screenshot", s1.name); Assert.Same(s1, Screenshot.instance);
        // The file name starts with the active scene name and the year, followed by a dash.
        Assert.StartsWith("Lot" + DateTime.Now.Year + "-", Screenshot.GetFileName());
        // Before any location is saved, the stored location defaults to Application.dataPath.
        Assert.Equal(Application.dataPath, Screenshot.GetPreFileLocation());
        Screenshot.SaveFileLocationHistroy("/x");
        Assert.Equal("/x", Screenshot.GetPreFileLocation());
    }
}
