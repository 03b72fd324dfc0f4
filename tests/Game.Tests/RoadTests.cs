/*
 * Builds road layouts, tiles, parking lots, gates, random props and ground placement in small
 * scenes and checks where things end up. Helpers register rotation tables and tile prefabs under
 * Resources and wire a component on an inactive object before activating it. Two internal types
 * are reached by reflection, with fields set by name and enum values converted. Tests step or run
 * the engine, then compare positions, yaw angles, clone names, layers and which objects survive.
 * Random tests seed UnityEngine.Random and loop over seeds, so they check that outcomes occur
 * rather than one particular draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class RoadTests : GameTest
{
    /// <summary>
    /// Grid directions used in the tables: N is +z and E is +x.
    /// </summary>
    static readonly Vector2 N = new Vector2(0, 1), E = new Vector2(1, 0);

    /// <summary>
    /// Unity's Vector3 == tolerates tiny float error, so positions are compared without exact
    /// equality.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) => Assert.True(e == a, e + " != " + a);
    /// <summary>
    /// One table row: entering from i, the tile turns by r and leads out toward o.
    /// </summary>
    static MapData D(Vector2 i, float r, Vector2 o) => new MapData { inMap = i, outRotate = new[] { r }, outMap = new[] { o } };
    // The rotation table a tile reads from Resources "RoadMapData/<n>".
    static void Table(string n, params MapData[] d) { var g = Engine.MakePrefab(n); g.AddComponent<Map>().mapDatas = d; Resources.Register("RoadMapData/" + n, g); }
    static Map Tile(string n) => Engine.MakePrefab(n).AddComponent<Map>();
    static List<Map> Tiles(string p, int n) => Enumerable.Range(0, n).Select(i => Tile(p + i)).ToList();
    /// <summary>
    /// A tile prefab with a child set as its bus stop.
    /// </summary>
    static Map Stop(string n) { var m = Tile(n); m.busStop = Make("stop", m.transform).transform; return m; }
    static Transform At(float x, float z) { var t = Make("p").transform; t.position = new Vector3(x, 0, z); return t; }

    // A scene object: wired while inactive, then activated (Awake).
    static T Scene<T>(Action<T> wire, Transform p = null) where T : Component
    {
        var g = Make(typeof(T).Name, p); g.SetActive(false);
        var c = g.AddComponent<T>(); wire(c); g.SetActive(true); return c;
    }

    /// <summary>
    /// Adds a component type that can only be reached by name from the Game assembly.
    /// </summary>
    static MonoBehaviour Internal(string type, GameObject g) => (MonoBehaviour)g.AddComponent(Type.GetType(type + ", Game"));
    /// <summary>
    /// Sets a public field by name, converting an int to the field's enum type when needed, so
    /// positionType can be given as 0 or 1.
    /// </summary>
    static void Set(object o, string f, object v) { var fi = o.GetType().GetField(f); fi.SetValue(o, fi.FieldType.IsEnum ? Enum.ToObject(fi.FieldType, v) : v); }
    /// <summary>
    /// A 10x10 box of height h whose top face is at height top; with top 0.3 and h 1 the centre
    /// sits at -0.2.
    /// </summary>
    static BoxCollider Ground(float top, string name = "g", float h = 1)
    {
        var b = Add<BoxCollider>(name); b.size = new Vector3(10, h, 10); b.transform.position = new Vector3(0, top - h / 2, 0); return b;
    }

    [Fact]
    public void BuildsFourSeasonsTenSecondsApart()
    {
        // The only row keeps the road heading north, so every tile lands on the z axis, 130 apart.
        Table("0Road", D(N, 0, N));
        // The start tile carries a parking lot whose entrance and exit are the tile itself.
        var lot = Tile("S"); var pl = lot.gameObject.AddComponent<ParkingLotControl>(); pl.entrance = pl.exit = lot.transform;
        var r = Scene<NewRoadCreater>(c =>
        {
            c.springMapList = Tiles("a", 3); c.summerMapList = Tiles("b", 3); c.autumnMapList = Tiles("c", 3); c.winterMapList = Tiles("d", 3);
            c.resourceMapList = new List<Map>(); c.loadMapList = new List<Map>(); c.Start = lot; c.End = Tile("E"); c.RoadWall = Engine.MakePrefab("Wall");
        });
        var l = r.loadMapList;
        // Right after activation the list holds the start and one tile; after 15 s it holds 3, and
        // after 135 s it holds 14: the start, twelve season tiles and a last tile at 13 x 130.
        Assert.Equal(2, l.Count);
        Engine.Run(15, 1f);
        Assert.Equal(3, l.Count);
        Engine.Run(120, 1f);
        Assert.Equal(14, l.Count);
        Assert.Equal(Vector3.zero, l[0].transform.position);
        Assert.Same(l[0].GetComponent<ParkingLotControl>(), r.startParkingLot);
        // Each season's three tiles fill slots 1-3, 4-6, 7-9 and 10-12, in any order within the
        // season.
        for (int s = 0; s < 4; s++)
            Assert.Equal(Enumerable.Range(0, 3).Select(i => "abcd"[s] + "" + i), l.Skip(1 + 3 * s).Take(3).Select(m => m.name).OrderBy(x => x));
        Near(new Vector3(0, 0, 13 * 130), l[13].transform.position);
        // The last tile and the wall both face back at yaw 180.
        Assert.Equal(180f, l[13].transform.eulerAngles.y, 2);
        Assert.Equal(180f, GameObject.Find("Wall(Clone)").transform.eulerAngles.y, 2);
        Assert.Empty(Engine.errors);
    }

    /// <summary>
    /// Two spring tiles only; NewRoadCreater2 builds its whole route during activation.
    /// </summary>
    static NewRoadCreater2 Road2() => Scene<NewRoadCreater2>(c =>
    {
        c.springMapList = Tiles("a", 2); c.resourceMapList = new List<Map>(); c.loadMapList = new List<Map>(); c.Start = Tile("S"); c.End = Tile("E");
    });

    [Fact]
    public void BuildsRouteAtOnce()
    {
        // From N the tile turns 90 and leads east, and from E it turns 90 and stays east, so tile
        // 1 sits at (0, 0, 130) and tile i at x = (i - 1) x 130 along z 130.
        Table("0Road", D(N, 90, E), D(E, 90, E));
        var l = Road2().loadMapList;
        Assert.Equal(10, l.Count);
        Assert.Equal("S(Clone)", l[0].name);
        for (int i = 1; i <= 9; i++) Near(new Vector3((i - 1) * 130, 0, 130), l[i].transform.position);
        // Within each pair 1-2, 3-4, 5-6 and 7-8 the two tiles differ, so the two spring tiles
        // alternate.
        for (int p = 0; p < 4; p++) Assert.NotEqual(l[1 + 2 * p].name, l[2 + 2 * p].name);
        Assert.Equal(270f, l[9].transform.eulerAngles.y, 2);
    }

    [Fact]
    public void ClearRoadRemovesTilesAndResetsGrid()
    {
        Table("0Road", D(N, 0, N));
        var r = Road2();
        // ClearRoad destroys the children (seen after a step), empties loadMapList and resets
        // nowVec, so CreatRoad starts over with the first tile back at z 130.
        r.ClearRoad(); Engine.Step();
        Assert.Equal(0, r.transform.childCount); Assert.Empty(r.loadMapList); Assert.Equal(Vector2.zero, r.nowVec);
        r.CreatRoad();
        Near(new Vector3(0, 0, 130), r.loadMapList[1].transform.position);
        // With auotoCreat false nothing is built on activation; CreatStart adds only the start,
        // which ClearRoad then removes.
        var r1 = Scene<NewRoadCreater>(c => { c.auotoCreat = false; c.Start = Tile("S"); c.resourceMapList = new List<Map>(); c.loadMapList = new List<Map>(); });
        r1.CreatStart(); r1.ClearRoad(); Engine.Step();
        Assert.Equal(0, r1.transform.childCount); Assert.Empty(r1.loadMapList);
    }

    /// <summary>
    /// The loader has maps A and B only, so of the saved names B, A and X only B and A appear
    /// between start and end. B goes to z 130 turned 90 with its stop off, A to z 260 with its stop
    /// kept, the start to (1, 0, 0) and the end to z 390 turned 180.
    /// </summary>
    static RoadMapCreator Level(bool auto)
    {
        var ld = Add<RoadMapLoader>("loader");
        ld.maps = new[] { Stop("A").gameObject, Stop("B").gameObject }; ld.startMap = Tile("S").gameObject; ld.endMap = Tile("E").gameObject;
        return Scene<RoadMapCreator>(c =>
        {
            c.autoCreat = auto; c.mapLoader = ld; c.mapsName = new List<string> { "B", "A", "X" };
            c.mapsPosition = new List<Vector3> { new(0, 0, 130), new(0, 0, 260), default };
            c.mapsAnlge = new List<Vector3> { new(0, 90, 0), default, default };
            c.stopsActive = new List<bool> { false, true, true };
            c.startMapPosition = new(1, 0, 0); c.endMapPosition = new(0, 0, 390); c.endMapAngle = new(0, 180, 0);
        });
    }

    [Fact]
    public void BuildsSavedLevel()
    {
        var l = Level(true).loadmap;
        Engine.Step();
        Assert.Equal(new[] { "S(Clone)", "B(Clone)", "A(Clone)", "E(Clone)" }, l.Select(m => m.name));
        Near(new Vector3(1, 0, 0), l[0].transform.position);
        Near(new Vector3(0, 0, 130), l[1].transform.position);
        Assert.Equal(90f, l[1].transform.eulerAngles.y, 2);
        Assert.True(l[1].busStop == null); Assert.True(l[2].busStop != null);
        Assert.Equal(180f, l[3].transform.eulerAngles.y, 2);
    }

    [Fact]
    public void BuildsOnlyOnceInPlay()
    {
        var c = Level(false);
        // Without autoCreat nothing is built; a second CreatLevel keeps the first tiles and leaves
        // four children.
        Assert.Empty(c.loadmap);
        c.CreatLevel(); var first = c.loadmap[1];
        c.CreatLevel(); Engine.Step();
        Assert.True(first != null); Assert.Same(first, c.loadmap[1]); Assert.Equal(4, c.transform.childCount);
    }

    [Fact]
    public void TileKeepsOnlyTheSeasonVariant()
    {
        // Season index 2 keeps only child "2" active; the tile joins static batching only after
        // 0.2 s, not on activation.
        SceneChanger.index = 2;
        var m = Scene<Map>(c => { for (int i = 0; i < 4; i++) Make(i + "", c.transform); });
        Assert.DoesNotContain(m.gameObject, StaticBatchingUtility.combined);
        Engine.Run(0.2f);
        Assert.Contains(m.gameObject, StaticBatchingUtility.combined);
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => m.transform.Find(i + "").gameObject.activeSelf));
    }

    [Fact]
    public void TurnsTileToARandomExit()
    {
        // Entering from N the table offers yaw 0 leading N or yaw 90 leading E; over seeds 0 to 9
        // both must occur, with outMapVec matching the chosen yaw.
        Table("0Road", new MapData { inMap = N, outRotate = new[] { 0f, 90f }, outMap = new[] { N, E } });
        var m = Add<Map>("t"); var seen = new HashSet<float>();
        for (int s = 0; s < 10; s++)
        {
            Random.InitState(s); m.ChooseRotateRandom(N);
            float y = Mathf.Round(m.transform.eulerAngles.y); seen.Add(y);
            Assert.Equal(y == 0 ? N : E, m.outMapVec);
        }
        Assert.Equal(new HashSet<float> { 0, 90 }, seen);
    }

    [Fact]
    public void UnknownEntryKeepsTileAnd90TilesUseTheirTable()
    {
        // An entry with no row (E against a table for N) leaves yaw and outMapVec as they were;
        // is90 tiles read RoadMapData/90Road instead of 0Road.
        Table("0Road", D(N, 90, E)); Table("90Road", D(N, 270, -E));
        var m = Add<Map>("t"); m.outMapVec = N;
        m.ChooseRotateRandom(E);
        Assert.Equal(0f, m.transform.eulerAngles.y, 2); Assert.Equal(N, m.outMapVec);
        m.is90 = true; m.ChooseRotateRandom(N);
        Assert.Equal(270f, m.transform.eulerAngles.y, 2); Assert.Equal(-E, m.outMapVec);
    }

    [Fact]
    public void RemovesBusStop()
    {
        var m = Add<Map>("t"); m.busStop = Make("stop", m.transform).transform;
        m.DestoryBusStop(); Engine.Step();
        Assert.Equal(0, m.transform.childCount);
        // A second call after the stop is gone must log no error.
        m.DestoryBusStop(); Engine.Step();
        Assert.Empty(Engine.errors);
    }

    static ParkingLotControl Lot() => Scene<ParkingLotControl>(c =>
    {
        c.entrance = Add<MiniMapPoint>("in", c.transform).transform; c.exit = Add<MiniMapPoint>("out", c.transform).transform;
        c.entranceDoorTrigger = Add<DoorTrigger>("d1", c.transform); c.exitDoorTrigger = Add<DoorTrigger>("d2", c.transform);
        // Read as corner pairs: (10,10) with (0,0) covers x and z 0 to 10, and (20,0) with
        // (30,-10) covers x 20 to 30 and z -10 to 0. The fifth point has no partner, and (100,100)
        // counts as outside.
        c.rangeLimit = new[] { At(10, 10), At(0, 0), At(20, 0), At(30, -10), At(100, 100) };
    });

    [Fact]
    public void IconsHiddenThenRemovedWhenGateOpens()
    {
        var c = Lot(); var ip = c.entrance.GetComponent<MiniMapPoint>(); var op = c.exit.GetComponent<MiniMapPoint>();
        // Both minimap icons start disabled; once the entrance gate opens, the entrance icon is
        // destroyed and the exit icon stays.
        Assert.False(ip.enabled || op.enabled);
        Engine.Step();
        Assert.True(ip != null);
        c.entranceDoorTrigger.inOpenFlag = true; Engine.Step();
        Assert.True(ip == null); Assert.True(op != null);
        Assert.True(c.IsParkAreaInParkingLot(At(25, -5)));
    }

    [Fact]
    public void ToggleOffDisablesGatesAndRangeUsesCornerPairs()
    {
        var c = Lot(); var ip = c.entrance.GetComponent<MiniMapPoint>();
        // Turning the gates off disables the lot and both triggers and removes the entrance icon,
        // after which ToggleEntranceMiniMapPoint reports false.
        c.ToggleDoorTrigger(false); Engine.Step();
        Assert.False(c.enabled || c.entranceDoorTrigger.enabled || c.exitDoorTrigger.enabled);
        Assert.True(ip == null); Assert.False(c.ToggleEntranceMiniMapPoint(true));
        c.ToggleDoorTrigger(true);
        Assert.True(c.enabled && c.exitDoorTrigger.enabled);
        Assert.True(c.IsParkAreaInParkingLot(At(5, 5)));
        Assert.False(c.IsParkAreaInParkingLot(At(15, 5)));
        Assert.False(c.IsParkAreaInParkingLot(At(100, 100)));
    }

    // A gate at the origin, the user car far away moving at 5, a hidden "Gate" tween.
    static (DoorTrigger, RCCCarControllerV2, UITween) Gate()
    {
        var car = Add<RCCCarControllerV2>("car"); car.gameObject.AddComponent<BoxCollider>();
        car.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(5, 0, 0); car.transform.position = new Vector3(50, 0, 0);
        Add<CarParkGameRule>("rule");
        var tw = Scene<UITween>(t => { t.tweenName = "Gate"; t.startHidden = true; });
        var d = Add<DoorTrigger>("door"); var b = d.gameObject.AddComponent<BoxCollider>(); b.isTrigger = true; b.size = Vector3.one * 4;
        // Open and close share the tween name "Gate", so the same tween shows on entry and hides
        // on exit.
        d.targetLayerName = "Default"; d.openDoorName = d.closeDoorName = "Gate";
        return (d, car, tw);
    }

    static void Drive(Component car, float x) { car.transform.position = new Vector3(x, 0, 0); Engine.Step(); }

    [Fact]
    public void OpensForCarAndCapsSpeed()
    {
        var (d, car, tw) = Gate();
        Drive(car, 0);
        Assert.True(d.inOpenFlag && tw.isShow);
        // The car's speed is capped from 5 to 2.
        Assert.Equal(2f, car.Rigidbody.velocity.magnitude, 3);
        Drive(car, 50);
        Assert.False(d.inOpenFlag || tw.isShow);
    }

    [Fact]
    public void IgnoresDisabledGateAndOtherObjects()
    {
        var (d, car, tw) = Gate();
        // Drives in and back out and reports whether the gate reacted, leaving the car outside for
        // the next case.
        bool Opens() { Drive(car, 0); bool o = d.inOpenFlag || tw.isShow; Drive(car, 50); return o; }
        d.enabled = false; Assert.False(Opens());
        // A disabled gate, a car renamed "bus", and a car on layer 8 instead of Default each leave
        // the gate shut.
        d.enabled = true; car.name = "bus"; Assert.False(Opens());
        car.name = "car"; car.gameObject.layer = 8; Assert.False(Opens());
        car.gameObject.layer = 0; Assert.True(Opens());
        // A collider without the car controller still opens the gate through openDoorTweens when
        // openDoorName is empty, but its speed is not capped.
        var other = Add<BoxCollider>("car2"); other.gameObject.AddComponent<Rigidbody>().velocity = Vector3.one * 5;
        d.openDoorName = ""; d.openDoorTweens = new[] { tw };
        Drive(other, 0);
        Assert.True(d.inOpenFlag && tw.isShow);
        Assert.Equal(5f, other.attachedRigidbody.velocity.x, 3);
    }

    /// <summary>
    /// Creates n inactive children of p named p0, p1 and so on.
    /// </summary>
    static List<GameObject> Points(Transform p, int n) => Enumerable.Range(0, n).Select(i => { var g = Make("p" + i, p); g.SetActive(false); return g; }).ToList();

    [Fact]
    public void PicksOneStopPoint()
    {
        // One of the three points is renamed CarStartPoint and moved to the scene root, and the
        // picker is left with no children.
        var r = Scene<RandomStopPosition>(c => c.stopPoints = Points(c.transform, 3), Make("level").transform);
        Engine.Step();
        var s = GameObject.Find("CarStartPoint");
        Assert.Null(s.transform.parent);
        Assert.Equal(0, r.transform.childCount);
    }

    [Fact]
    public void LastPointCanBePickedAndAwakeFlag()
    {
        int last = 0;
        for (int s = 0; s < 10; s++)
        {
            // Over seeds 0 to 9 the last of two points must be picked at least once, so the random
            // range reaches the final index.
            Random.InitState(s);
            var r = Add<RandomStopPosition>("r"); var p = Points(r.transform, 2);
            r.stopPoints = p.ToList(); r.RandomStopPoint();
            if (p[1].name == "CarStartPoint") last++;
        }
        Assert.True(last > 0);
        // With initInAwake the pick happens on activation, before any step.
        var a = Scene<RandomStopPosition>(c => { c.initInAwake = true; c.stopPoints = Points(c.transform, 1); });
        Assert.True(a.transform.childCount == 0 && GameObject.Find("CarStartPoint") != null);
    }

    [Fact]
    public void KeepsRandomSubset()
    {
        // keepCount 2 of five leaves exactly two alive; a keepCount larger than the list, with a
        // null entry, keeps "y" and logs no error.
        var r = Scene<RandomDestroy>(c => { c.keepCount = 2; c.targetList = Enumerable.Range(0, 5).Select(i => Make("x" + i)).ToList(); });
        var all = r.targetList.ToList();
        var k = Scene<RandomDestroy>(c => { c.keepCount = 9; c.targetList = new List<GameObject> { Make("y"), null }; });
        Engine.Step();
        Assert.Equal(2, all.Count(g => g != null));
        Assert.NotNull(GameObject.Find("y")); Assert.Empty(Engine.errors);
    }

    static RandomSkin Skin(MeshRenderer rd, Material src, params Material[] l) => Scene<RandomSkin>(c =>
    {
        c.sourceMaterial = src; c.targetMaterialList = l.ToList(); c.targetRendererList = new List<Renderer> { rd };
    });

    [Fact]
    public void SwapsSourceForRandomMaterial()
    {
        Material src = new Material(), keep = new Material(), a = new Material(), b = new Material();
        var rd = Add<MeshRenderer>("car"); rd.sharedMaterials = new[] { src, keep };
        // Only the slot holding the source material is swapped; the second slot keeps its own
        // material.
        Skin(rd, src, a, b); Engine.Step();
        var m = rd.sharedMaterials;
        Assert.Contains(m[0], new[] { a, b }); Assert.Same(keep, m[1]);
    }

    [Fact]
    public void NextSkinReplacesTheLastUsed()
    {
        Material src = new Material(), a = new Material(), b = new Material();
        var rd = Add<MeshRenderer>("car"); rd.sharedMaterials = new[] { src };
        var rd2 = Add<MeshRenderer>("car2"); rd2.sharedMaterials = new[] { src };
        var s = Skin(rd, src, a); s.targetRendererList.Add(rd2); Engine.Step();
        // RandomSkip replaces the material applied last, not sourceMaterial, on every listed
        // renderer.
        s.targetMaterialList = new List<Material> { b }; s.RandomSkip();
        Assert.Same(b, rd.sharedMaterials[0]); Assert.Same(b, rd2.sharedMaterials[0]);
    }

    // Resources "Skin/Tree": season 1 holds "Pine" with the given density.
    static void TreeSkin(float density)
    {
        var sk = Engine.MakePrefab("Tree").AddComponent<ItemSkin>();
        sk.skinList = new[] { new ItemSkinMember(), new ItemSkinMember { skinList = new[] { Engine.MakePrefab("Pine") }, density = density } };
        Resources.Register("Skin/Tree", sk.gameObject);
    }

    [Fact]
    public void GarageSwapsPlaceholderForSeasonItem()
    {
        // Season index 1 selects the Pine list; two steps after Garage loads, the placeholder is
        // replaced by a Pine with its position, scale and parent, and the placeholder itself is
        // removed.
        TreeSkin(1); SceneChanger.index = 1;
        Engine.RegisterScene("Garage", () =>
        {
            var t = Add<ItemSkin>("ph", Make("props").transform).transform; t.position = new Vector3(3, 0, 4); t.localScale = Vector3.one * 2;
        });
        Application.LoadLevel("Garage"); Engine.Step(); Engine.Step();
        var g = GameObject.Find("Pine(Clone)").transform;
        Near(new Vector3(3, 0, 4), g.position); Near(Vector3.one * 2, g.localScale);
        Assert.Equal("props", g.parent.name); Assert.Null(GameObject.Find("ph"));
    }

    [Fact]
    public void ZeroDensityRemovesAndOtherScenesKeepPlaceholder()
    {
        // Density 0 removes the placeholder without spawning anything; outside Garage it survives
        // its first step and goes only once ChangeSkin is called.
        TreeSkin(0); Random.InitState(1);
        var ph = Add<ItemSkin>("ph"); Engine.Step();
        Assert.True(ph != null);
        ph.ChangeSkin(1); Engine.Step();
        Assert.True(ph == null); Assert.Null(GameObject.Find("Pine(Clone)"));
    }

    [Fact]
    public void PlaceholderBecomesPrefab()
    {
        var p = Make("p").transform;
        // The copy takes the placeholder's place under p at its position, leaving p with one
        // child.
        Scene<Replace>(c => { c.replaceObj = Engine.MakePrefab("Rock"); c.transform.position = new Vector3(1, 2, 3); }, p);
        Engine.Step();
        Assert.Equal(1, p.childCount);
        Assert.Equal("Rock(Clone)", p.GetChild(0).name); Near(new Vector3(1, 2, 3), p.GetChild(0).position);
    }

    [Fact]
    public void DropsCopyAndKeepsOriginal()
    {
        var p = Make("p").transform; var r = Add<ReplacePrefab>("x", p);
        r.prefab = Engine.MakePrefab("Rock"); r.transform.position = new Vector3(1, 2, 3);
        // The original stays and the copy becomes p's second child at the same position.
        r.ReplaceObj();
        Assert.Equal(2, p.childCount); Near(new Vector3(1, 2, 3), p.GetChild(1).position);
    }

    [Fact]
    public void PutsObjectAndChildrenOnGround()
    {
        // By default the change runs on activation and reaches the children too, putting both on
        // layer 8.
        var s = Scene<SetGameObjectLayer>(c => Make("kid", c.transform));
        Assert.Equal(8, s.gameObject.layer); Assert.Equal(8, s.transform.GetChild(0).gameObject.layer);
    }

    [Fact]
    public void StartFlagAndUnknownLayer()
    {
        // With initInAwake false the change waits for the first step; "Water" is Unity's built-in
        // layer 4, and an unknown name leaves the layer unchanged.
        var s = Scene<SetGameObjectLayer>(c => { c.initInAwake = false; c.targetlayerName = "Water"; });
        Assert.Equal(0, s.gameObject.layer);
        Engine.Step();
        Assert.Equal(4, s.gameObject.layer);
        s.targetlayerName = "Nope"; s.SetToTargetLayer();
        Assert.Equal(4, s.gameObject.layer);
    }

    [Fact]
    public void SnapsOntoGround()
    {
        // The ground's top is at 0.3; the object starting at height 1 ends at 0.35, and the stored
        // groundPosiiton matches where it ended.
        Ground(0.3f);
        var g = Make("o"); g.SetActive(false); g.transform.position = new Vector3(1, 1, 1);
        var s = Internal("SetGroundPosition", g); Set(s, "groundLayer", (LayerMask)1); Set(s, "setTOGroundInAwake", true);
        g.SetActive(true);
        Near(new Vector3(1, 0.35f, 1), g.transform.position);
        Near(g.transform.position, (Vector3)s.GetType().GetField("groundPosiiton").GetValue(s));
    }

    [Fact]
    public void TriggersCountOnlyWhenNamedGround()
    {
        var t = Ground(0.8f, "roof"); t.isTrigger = true; Ground(0.2f);
        // The static overload is called from height 1 with distance 1 and all layers. The trigger
        // is skipped (0.2 from the solid ground) until it is named RoofGround (0.8); at x 50
        // nothing is hit and y 0 comes back.
        var get = Type.GetType("SetGroundPosition, Game").GetMethod("GetGroundPosition", new[] { typeof(Vector3), typeof(float), typeof(int) });
        Func<float, float> at = x => ((Vector3)get.Invoke(null, new object[] { new Vector3(x, 1, 0), 1f, ~0 })).y;
        Assert.Equal(0.2f, at(0), 4);
        t.name = "RoofGround";
        Assert.Equal(0.8f, at(0), 4);
        Assert.Equal(0f, at(50), 4);
    }

    static MonoBehaviour Example(float x, float y, Action<MonoBehaviour> wire)
    {
        var g = Make("o"); g.SetActive(false); g.transform.position = new Vector3(x, y, 0);
        // setTOGroundStart defers the snap to the first step after activation, hence the Step.
        var s = Internal("SetGroundPositionExample", g); Set(s, "groundLayer", (LayerMask)1); Set(s, "setTOGroundStart", true); wire(s);
        g.SetActive(true); Engine.Step(); return s;
    }

    [Fact]
    public void SnapsAndAlignsKeepingYaw()
    {
        Ground(0.3f);
        // Tilted 30 on x and yawed 45: after snapping, up points straight up while the 45 degree
        // yaw is kept.
        var s = Example(0, 1, e => { Set(e, "setUpDirection", true); e.transform.rotation = Quaternion.Euler(30, 45, 0); });
        Near(new Vector3(0, 0.35f, 0), s.transform.position);
        Near(Vector3.up, s.transform.up);
        Assert.Equal(45f, s.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void HeightFilterTriggersAndReGroundingUnderneath()
    {
        // Starting at 0.5, positionType 1 lands on the ground below (0.25) and positionType 0 on
        // the "hi" slab above (0.85); neither result uses the trigger named Ground at 1.2.
        Ground(0.2f); Ground(0.8f, "hi", 0.2f); Ground(1.2f, "Ground").isTrigger = true;
        Assert.Equal(0.25f, Example(0, 0.5f, e => Set(e, "positionType", 1)).transform.position.y, 4);
        Assert.Equal(0.85f, Example(0, 0.5f, e => Set(e, "positionType", 0)).transform.position.y, 4);
        // At x 50 slab p carries its own SetGroundPosition; with checkGroudObject the object
        // starting at 1.1 ends at 0.2, below p's starting top of 1.0.
        Ground(0).transform.position += Vector3.right * 50;
        var p = Ground(1, "p", 0.2f); p.transform.position += Vector3.right * 50;
        Set(Internal("SetGroundPosition", p.gameObject), "groundLayer", (LayerMask)1);
        Assert.Equal(0.2f, Example(50, 1.1f, e => Set(e, "checkGroudObject", true)).transform.position.y, 4);
    }

    [Fact]
    public void StoresAndRestoresPose()
    {
        var t = Make("a").transform; t.position = new Vector3(1, 2, 3); t.rotation = Quaternion.Euler(0, 90, 0);
        // Copies position and rotation from t onto u.
        var i = new TransformInfo(); i.SaveInfo(t);
        var u = Make("b").transform; i.LoadInfo(u);
        Near(t.position, u.position); Assert.True(Quaternion.Angle(t.rotation, u.rotation) < 0.01f);
    }

    [Fact]
    public void LampLitOnlyAtNight()
    {
        User.isDayTime = false;
        // At night the light is switched on during activation; a CheckPointLight notification
        // posted in daytime switches it off.
        var c = Scene<NightPointLightChecker>(n => { n.targetLight = n.gameObject.AddComponent<Light>(); n.targetLight.enabled = false; });
        Assert.True(c.targetLight.enabled);
        User.isDayTime = true;
        NotificationCenter.DefaultCenter.PostNotification(null, "CheckPointLight");
        Assert.False(c.targetLight.enabled);
    }
}
