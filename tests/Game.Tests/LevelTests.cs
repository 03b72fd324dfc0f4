/*
 * Drives the parking level's gameplay through small scripted scenes and checks the results. It
 * covers menus and level icons, the mission node chain, win and loss with their money, stars and
 * unlocks, checkpoints, car placement, arrows, park spots, star timers, the revive panel and the
 * tip pause. Static helpers build each scene. Level sets User.nowlevel and adds the player car,
 * mission list and rule, while Node, Trig and Spot add nodes and trigger volumes that later car
 * moves pass through. Tests advance time with Engine.Step or Engine.Run, then read back fields,
 * Time.timeScale, played sounds and the messages collected by Rx.
 */
using System;
using System.Collections.Generic;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    // Records the notifications and messages it gets.
    public class Rx : MonoBehaviour
    {
        /// <summary>
        /// Names in arrival order; tests compare the whole list, so a repeated or missing delivery
        /// fails them.
        /// </summary>
        public List<string> got = new List<string>();
        /// <summary>
        /// Set by ParkOK to the object sent with it; the park-spot tests expect the player's
        /// ParkCube child here.
        /// </summary>
        public GameObject parked;
        /// <summary>
        /// Nothing here calls these private handlers; they are reached by name through observer
        /// registrations and messages, so each name must match the one posted exactly.
        /// </summary>
        void OutSide() => got.Add("OutSide");
        void ParkComplete() => got.Add("ParkComplete");
        void GoodAdd() => got.Add("GoodAdd");
        void GoodChange() => got.Add("GoodChange");
        void BusPeopleGoInOver() => got.Add("BusPeopleGoInOver");
        /// <summary>
        /// The object argument is ignored; only the fact that the message arrived is recorded.
        /// </summary>
        void EnterMessage(GameObject g) => got.Add("EnterMessage");
        void ParkOK(GameObject g) => parked = g;
    }

    /// <summary>
    /// Registers one new Rx on the default NotificationCenter for every given name; called with no
    /// names it returns an Rx that hears nothing.
    /// </summary>
    internal static Rx Listen(params string[] names)
    {
        var r = Add<Rx>("Rx");
        foreach (var n in names) NotificationCenter.DefaultCenter.AddObserver(r, n);
        return r;
    }

    /// <summary>
    /// Reads level n's stored data through Main's singleton, so stars and unlocks written by a win
    /// can be checked after the fact.
    /// </summary>
    static GDELevelDataData Lv(int n) => Main.Singleton().GetNowLevelData(n);

    // A level scene: player car with body and ParkCube, mission list, the rule of level n.
    internal static CarParkGameRule Level(int n = 1)
    {
        // User.nowlevel is static, so each call replaces the level left by an earlier test or
        // call.
        User.nowlevel = n;
        var car = Make("UserCar");
        // Tests later reach this object only as rule.userCar, so the rule has to find it from the
        // scene on its own.
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        car.AddComponent<RCCCarControllerV2>();
        // A child trigger named ParkCube; park spots report this child, not the car root, as the
        // parked object.
        Add<BoxCollider>("ParkCube", car.transform).isTrigger = true;
        Add<InGameMission>("Mission").missionInfos = new List<string> { "Park", "Go" };
        // Added last, once the car and mission list already exist.
        return Add<CarParkGameRule>("Rule");
    }

    /// <summary>
    /// Creates a node named after its type at p, with the given successors as nextNodes.
    /// </summary>
    static T Node<T>(Vector3 p, params MissionNode[] next) where T : MissionNode
    {
        var n = Add<T>(typeof(T).Name);
        n.transform.position = p;
        n.nextNodes = next;
        // Only guide points get a child View and a trigger collider here; other node types that
        // need a view (SetCarPositionNode) have it set by the test.
        if (n is GuidePointNode g)
        {
            g.view = Make("View", n.transform);
            n.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }
        return n;
    }

    /// <summary>
    /// A trigger volume four units wide, centred on p and holding component T, so Drive to p puts
    /// the car inside it.
    /// </summary>
    internal static T Trig<T>(Vector3 p) where T : Component
    {
        var c = Add<T>(typeof(T).Name);
        c.transform.position = p;
        var b = c.gameObject.AddComponent<BoxCollider>();
        b.isTrigger = true;
        b.size = Vector3.one * 4;
        return c;
    }

    /// <summary>
    /// Teleports the rule's car to (x, 0, z) and runs one step so trigger enter and exit events can
    /// fire.
    /// </summary>
    static void Drive(CarParkGameRule r, float x, float z = 0) { r.userCar.transform.position = new Vector3(x, 0, z); Engine.Step(); }
    /// <summary>
    /// A plain collider with no rigidbody, used to show that a trigger reacts only to the player
    /// car and not to any object placed in it.
    /// </summary>
    static void Stone(Vector3 p) { Add<BoxCollider>("Stone").transform.position = p; Engine.Step(); }

    // Parking triggers under area: centre (4x4) at its origin, side 1 at x 2.5, the others far off.
    internal static ParkTriger[] Spot(Component area)
    {
        // The ParkInfo prefab is registered under Resources so a spot can spawn its progress bar;
        // Bar then finds that spawned copy.
        var pi = Engine.MakePrefab("ParkInfo").AddComponent<ParkInfo>();
        pi.bar = pi.gameObject.AddComponent<Image>();
        Resources.Register("ParkInfo", pi.gameObject);
        var t = new ParkTriger[5];
        for (int i = 0; i < 5; i++)
        {
            // The triggers are children of area, so their positions are relative to it.
            t[i] = Add<ParkTriger>("T" + i, area.transform);
            var b = t[i].gameObject.AddComponent<BoxCollider>();
            b.isTrigger = true;
            // Trigger 0 is the centre, 4x2x4 at the area origin; side i sits at x = 10i - 7.5,
            // giving 2.5, 12.5, 22.5 and 32.5.
            if (i == 0) b.size = new Vector3(4, 2, 4);
            else t[i].transform.position = new Vector3(10 * i - 7.5f, 0, 0);
        }
        return t;
    }

    /// <summary>
    /// The first active ParkInfo in the scene, or null once the spot has removed or hidden its bar.
    /// </summary>
    static ParkInfo Bar => Object.FindObjectOfType<ParkInfo>();

    /// <summary>
    /// Builds the revive panel prefab with price and time texts and an animation, registers it
    /// where WidgetManager loads it from, pushes the widget and returns the live instance's panel
    /// rather than the prefab's.
    /// </summary>
    static SaveMePanel SaveMe()
    {
        var pf = Engine.MakePrefab("SaveMe");
        var p = pf.AddComponent<SaveMePanel>();
        p.coinPriceText = Add<Text>("Price", pf.transform);
        p.timeText = Add<Text>("Time", pf.transform);
        p.uiAnimation = pf.AddComponent<UiAnimation>();
        Resources.Register("Widgets/SaveMePanel", pf);
        WidgetManager.Instance.Push(WidgetName.SaveMePanel);
        return WidgetManager.Instance.GetWidget(WidgetName.SaveMePanel).GetComponent<SaveMePanel>();
    }

    /// <summary>
    /// Tests use a null widget here to tell that the panel has been popped.
    /// </summary>
    static bool SaveMeShown => WidgetManager.Instance.GetWidget(WidgetName.SaveMePanel) != null;

    [Fact]
    public void PanelShowsAndHides()
    {
        // With no tweens, Show and Hide scale the panel to one and zero; once a tween is listed,
        // they drive the tween instead and the scale stays at the zero left by the earlier Hide.
        var p = Add<LevelAndScenePanelControl>("Panel");
        p.uitween = new UITween[0];
        p.Show();
        Assert.True(p.isShow);
        Assert.Equal(Vector3.one, p.transform.localScale);
        p.Hide();
        Assert.False(p.isShow);
        Assert.Equal(Vector3.zero, p.transform.localScale);
        var t = Add<UITween>("Tween");
        p.uitween = new[] { t };
        p.Hide();
        Assert.False(t.isShow);
        p.Show();
        Assert.True(t.isShow);
        Assert.Equal(Vector3.zero, p.transform.localScale);
    }

    [Fact]
    public void LevelListShowsLocksAndStars()
    {
        // Two stars on level 1, so its icon should light the first two star images and not the
        // third.
        Lv(1).nowStars = 2;
        var pf = Engine.MakePrefab("Icon");
        var ic = pf.AddComponent<LevelIcon>();
        ic.levelText = Add<Text>("N", pf.transform);
        ic.lockimage = Add<Image>("Lock", pf.transform);
        ic.star = Add<Image>("Stars", pf.transform);
        ic.stars = new[] { Add<Image>("S", ic.star.transform), Add<Image>("S", ic.star.transform), Add<Image>("S", ic.star.transform) };
        var s = Add<LevelSelect>("Select");
        s.maker = s.gameObject.AddComponent<LevelListMaker>();
        s.maker.levelIconPrefab = pf;
        Engine.Step();
        var icons = Object.FindObjectsOfType<LevelIcon>();
        // The list maker is expected to create 40 icons from the single prefab.
        Assert.Equal(40, icons.Length);
        var one = Array.Find(icons, i => i.level == 1);
        var two = Array.Find(icons, i => i.level == 2);
        Assert.False(one.islock || one.lockimage.enabled);
        Assert.True(one.levelText.enabled);
        Assert.Equal("1", one.levelText.text);
        Assert.Equal(new[] { true, true, false }, Array.ConvertAll(one.stars, i => i.enabled));
        // Level 2 is locked: lock image on, number hidden and the star group scaled to zero.
        Assert.True(two.islock && two.lockimage.enabled);
        Assert.False(two.levelText.enabled);
        Assert.Equal(Vector3.zero, two.star.transform.localScale);
    }

    [Fact]
    public void IconStartsUnlockedLevelOnly()
    {
        // A marker load name shows whether a click started a load; the locked click must leave it
        // and User.nowlevel at 1, the unlocked one loads "ingameDay" with level 7.
        Loading.loadName = "x";
        var ic = Add<LevelIcon>("Icon");
        ic.level = 7;
        ic.islock = true;
        ic.OnClick();
        Assert.Equal("x", Loading.loadName);
        Assert.Equal(1, User.nowlevel);
        ic.islock = false;
        ic.OnClick();
        Assert.Equal("ingameDay", Loading.loadName);
        Assert.Equal(7, User.nowlevel);
        // Both clicks play the click sound, locked or not.
        Assert.Equal(new[] { "Menu_Click01", "Menu_Click01" }, MasterAudio.PlayedSounds);
    }

    [Fact]
    public void BackGoesToGarage()
    {
        Loading.loadName = "x";
        Add<LevelSelect>("Select").Back();
        Assert.Equal("Garage", Loading.loadName);
    }

    [Fact]
    public void ChainRunsNodesInTurnToSuccess()
    {
        // NodeStart is active after one step but hands over to the guide point only after a
        // further 0.12 s; driving to the point at z 40 then clears the main targets and
        // SuccessNode wins at once.
        var rule = Level();
        var win = Node<SuccessNode>(Vector3.zero);
        var cp = Node<GuidePointNode>(new Vector3(0, 0, 40), win);
        var start = Node<NodeStart>(Vector3.zero, cp);
        Engine.Step();
        Assert.True(start.isActive);
        Assert.False(cp.isActive || cp.view.activeSelf);
        Engine.Run(0.12f);
        Assert.True(cp.isActive && cp.view.activeSelf);
        Assert.False(start.isActive || win.isActive || rule.iswin);
        Assert.Contains(cp.transform, rule.ingameMission.mainTarget);
        Drive(rule, 0, 40);
        Assert.Empty(rule.ingameMission.mainTarget);
        Assert.True(rule.iswin);
        Assert.False(rule.userCar.canControl);
        // A level 1 win leaves 2120 money and three stars and unlocks level 2; a level 2 win in
        // the next test leaves 2140.
        Assert.Equal(2120, User.money);
        Assert.Equal(3, Lv(1).nowStars);
        Assert.True(Lv(2).isunlcok);
    }

    [Fact]
    public void SuccessNodeWinsLevel()
    {
        var rule = Level(2);
        Node<SuccessNode>(Vector3.zero).MissionStart();
        Assert.True(rule.iswin);
        Assert.Equal(2140, User.money);
        Assert.True(Lv(3).isunlcok);
    }

    [Fact]
    public void TimeRunOutLosesAndLateWinIgnored()
    {
        var rule = Level();
        // Level 1 starts with 125 s; running 126 s in 0.5 s steps brings it to exactly zero, not
        // below, and takes control away.
        Assert.Equal(125f, rule.time);
        Engine.Run(126f, 0.5f);
        Assert.Equal(0f, rule.time);
        Assert.False(rule.iswin || rule.userCar.canControl);
        // A success after the loss must change nothing: no win, no money and no unlock.
        Node<SuccessNode>(Vector3.zero).MissionStart();
        Assert.False(rule.iswin);
        Assert.Equal(2000, User.money);
        Assert.False(Lv(2).isunlcok);
    }

    [Fact]
    public void StarsKeptBestThievesAndFreeModeCash()
    {
        // Rule a finishes with 60 s left and b with 30 s left; level 1 ends with two stars and
        // 2240 money.
        var a = Level();
        a.time = 60;
        a.CheckMission();
        var b = Add<CarParkGameRule>("R2");
        b.time = 30;
        b.CheckMission();
        Assert.Equal(2, Lv(1).nowStars);
        Assert.Equal(2240, User.money);
        var c = Add<CarParkGameRule>("R3");
        // One uncaught thief blocks the win; in free mode a checkpoint entry followed by OnResult
        // wins anyway, adding 1000, with the stored stars left at two.
        c.ThiefNum = 1;
        c.CheckMission();
        Assert.False(c.iswin);
        PlayerPrefs.SetInt("IsFreeMode", 1);
        c.OnFreeModeCheckPointEnter();
        c.OnResult();
        Assert.True(c.iswin);
        Assert.Equal(3240, User.money);
        Assert.Equal(2, Lv(1).nowStars);
        // With no time left, a checkpoint entry and CheckMission still give no win and no money.
        var d = Add<CarParkGameRule>("R4");
        d.time = 0;
        d.OnFreeModeCheckPointEnter();
        d.CheckMission();
        Assert.False(d.iswin);
        Assert.Equal(3240, User.money);
    }

    [Fact]
    public void CheckpointShownAsNextTarget()
    {
        var rule = Level();
        // Built inactive so the view, minimap point and renderer exist before the node's
        // components wake on SetActive(true); isOther makes it red and lists it under othertarget,
        // not mainTarget.
        var g = Make("CP");
        g.SetActive(false);
        var n = g.AddComponent<GuidePointNode>();
        n.isOther = true;
        n.view = Make("View", g.transform);
        var mp = n.view.AddComponent<MiniMapPoint>();
        var r = n.view.AddComponent<MeshRenderer>();
        g.SetActive(true);
        Assert.Equal(Color.red, mp.uiColor);
        Assert.Equal(Color.red, r.material.GetColor("_Color"));
        n.MissionInit();
        Assert.False(n.view.activeSelf);
        n.MissionStart();
        Assert.True(n.view.activeSelf);
        Assert.Contains(n.transform, rule.ingameMission.othertarget);
        Assert.Empty(rule.ingameMission.mainTarget);
    }

    [Fact]
    public void ReachCheckpointRewardsOnceWhenActive()
    {
        // Free mode is set before the level is built.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        var rule = Level();
        var rx = Add<Rx>("Route");
        var next = Node<GuidePointNode>(new Vector3(0, 0, 90));
        var cp = Node<GuidePointNode>(new Vector3(0, 0, 40), next);
        cp.transform.SetParent(rx.transform);
        cp.gameObject.AddComponent<GuideNodeReward>().eatEffect = Engine.MakePrefab("Fx");
        Engine.Step();
        // Nothing has started cp yet, so driving onto it must do nothing: next stays inactive and
        // no sound plays.
        Drive(rule, 0, 40);
        Assert.False(next.isActive);
        Assert.Empty(MasterAudio.PlayedSounds);
        // Moves off first so the later move back onto cp is a fresh trigger entry.
        Drive(rule, 0);
        cp.MissionStart();
        Drive(rule, 0, 40);
        // The reward effect spawns at the checkpoint, one "Checkpoint" sound plays, cp switches
        // off and next starts, and the rule counts one checkpoint and stores z 40.
        Assert.Equal(new Vector3(0, 0, 40), GameObject.Find("Fx(Clone)").transform.position);
        Assert.Equal(new[] { "Checkpoint" }, MasterAudio.PlayedSounds);
        Assert.False(cp.isActive || cp.view.activeSelf);
        Assert.True(next.isActive);
        Assert.Equal(1, rule.freeModeCheckPointNumber);
        Assert.Equal(new Vector3(0, 0, 40), rule.storedPosition);
        // The Route parent gets EnterMessage only after a further 0.12 s, not on entry.
        Assert.Empty(rx.got);
        Engine.Run(0.12f);
        Assert.Equal(new[] { "EnterMessage" }, rx.got);
        Assert.Equal(1000, rule.freeModeCashReward_Total);
    }

    [Fact]
    public void PlacesPlayerCarAtNode()
    {
        // The node lifts the car 3 above its own position, so (5, 0, 9) gives (5, 3, 9), copies
        // the 90 degree yaw, zeroes the velocity and disables wheel colliders; after 0.04 s the
        // wheels return and the next SuccessNode wins.
        var rule = Level();
        var w = Add<WheelCollider>("Wheel", rule.userCar.transform);
        var rb = rule.userCar.GetComponent<Rigidbody>();
        rb.velocity = Vector3.one;
        var n = Node<SetCarPositionNode>(new Vector3(5, 0, 9), Node<SuccessNode>(Vector3.zero));
        n.transform.eulerAngles = new Vector3(0, 90, 0);
        n.view = Make("View", n.transform);
        n.MissionInit();
        n.MissionStart();
        Assert.False(n.view.activeSelf);
        Engine.Step();
        Assert.Equal(new Vector3(5, 3, 9), rule.userCar.transform.position);
        Assert.Equal(90f, rule.userCar.transform.eulerAngles.y, 3);
        Assert.Equal(Vector3.zero, rb.velocity);
        Assert.False(w.enabled || rule.iswin);
        Engine.Run(0.04f);
        Assert.True(w.enabled && rule.iswin);
    }

    [Fact]
    public void NpcCarPlacedAndFreeModePoseStored()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        var rule = Level();
        // With isNPC the node moves and activates the rule's NPC car at its own position without
        // the lift, hands over to its next node at once and, in free mode, stores the player's
        // position (1, 0, 2).
        var npc = Make("NPC");
        npc.SetActive(false);
        rule.NPCCar = npc.AddComponent<NPCCarGuider>();
        var n = Node<SetCarPositionNode>(new Vector3(5, 0, 9), Node<GuidePointNode>(Vector3.zero));
        n.isNPC = true;
        n.view = Make("View", n.transform);
        rule.userCar.transform.position = new Vector3(1, 0, 2);
        n.MissionStart();
        Engine.Step();
        Assert.True(npc.activeSelf);
        Assert.Equal(new Vector3(5, 0, 9), npc.transform.position);
        Assert.False(n.isActive);
        Assert.True(n.nextNodes[0].isActive);
        Assert.Equal(new Vector3(1, 0, 2), rule.storedPosition);
    }

    [Fact]
    public void NearestTargetByFlatDistance()
    {
        // Empty lists give null. Height is ignored, so "high" at z 10 beats z 20 and z 30 despite
        // y 100; with the flag true, far is returned although high in the main list is nearer.
        var m = Add<InGameMission>("Mission");
        var self = Make("Car").transform;
        Transform P(float y, float z) { var t = Make("P").transform; t.position = new Vector3(0, y, z); return t; }
        Assert.Null(m.GetNearestTarget(self, false));
        Assert.Null(m.GetNearestTarget(self, true));
        var far = P(0, 30);
        var high = P(100, 10);
        m.mainTarget.AddRange(new[] { far, high, P(0, 20) });
        Assert.Same(high, m.GetNearestTarget(self, false));
        m.othertarget.Add(far);
        Assert.Same(far, m.GetNearestTarget(self, true));
    }

    [Fact]
    public void HitsCountOnlyInNoHitZone()
    {
        // Hits outside a no-hit zone are ignored; inside one, player and NPC hits count
        // separately.
        var m = Add<InGameMission>("Mission");
        m.AddHit();
        m.AddNpcHit();
        Assert.Equal(0, m.totalHitTimes + m.npcHitTimes);
        m.isInCanNotHitTrigger = true;
        m.AddHit();
        m.AddNpcHit();
        m.AddNpcHit();
        Assert.Equal(1, m.totalHitTimes);
        Assert.Equal(2, m.npcHitTimes);
    }

    [Fact]
    public void TaskMessageText()
    {
        var m = Add<InGameMission>("Mission");
        m.missionInfos = new List<string> { "Park", "Go" };
        // Task numbers are 1-based, so task 1 reads missionInfos[0].
        Assert.Equal("TASK1 Park", m.FailInfo(1));
        Assert.Equal("TASK2 Go", m.SucceedInfo(2));
    }

    [Fact]
    public void ArrowPointsToTargetOrHides()
    {
        // The arrow sits on the target and faces the look target in the flat plane, so x 100 gives
        // yaw 90 at scale one. It is hidden at x 19 and x 5001, when show is false, and when
        // lookTarget is null.
        var a = Add<MissionArrow>("Arrow");
        a.target = Make("Car").transform;
        a.target.position = Vector3.up;
        a.lookTarget = Make("Goal").transform;
        a.arrowMat = new Material();
        void At(float x) { a.lookTarget.position = new Vector3(x, 9, 0); Engine.Step(); }
        At(100);
        Assert.Equal(Vector3.up, a.transform.position);
        Assert.Equal(90f, a.transform.eulerAngles.y, 3);
        Assert.Equal(Vector3.one, a.transform.localScale);
        Assert.Equal(20f, a.angleOffset.z, 3);
        a.ChangeColor(Color.green);
        Assert.Equal(Color.green, a.arrowMat.GetColor("_Color"));
        At(19);
        Assert.Equal(Vector3.zero, a.transform.localScale);
        At(5001);
        Assert.Equal(Vector3.zero, a.transform.localScale);
        a.show = false;
        At(100);
        Assert.Equal(Vector3.zero, a.transform.localScale);
        a.show = true;
        At(100);
        a.lookTarget = null;
        Engine.Step();
        Assert.Equal(Vector3.zero, a.transform.localScale);
    }

    [Fact]
    public void PassCheckpointChecksMission()
    {
        // The stone leaves the checkpoint standing; the car destroys it, yet with a thief left
        // there is no win, and a second checkpoint reached after ThiefNum is cleared wins.
        var rule = Level();
        rule.ThiefNum = 1;
        var a = Trig<CarPassCheck>(new Vector3(0, 0, 20));
        Stone(a.transform.position);
        Assert.True(a);
        Drive(rule, 0, 20);
        Assert.False(a || rule.iswin);
        rule.ThiefNum = 0;
        Trig<CarPassCheck>(new Vector3(0, 0, 40));
        Drive(rule, 0, 40);
        Assert.True(rule.iswin);
    }

    [Fact]
    public void FinishWinsLevel()
    {
        var rule = Level();
        // The finish ignores the stone and wins only when the car arrives.
        Trig<EndTriger>(new Vector3(0, 0, 20));
        Stone(new Vector3(0, 0, 20));
        Assert.False(rule.iswin);
        Drive(rule, 0, 20);
        Assert.True(rule.iswin);
    }

    [Fact]
    public void LeavingAreaPostsOutSide()
    {
        // Registered before the level is built, so the rule's own start-up posts would also be
        // seen.
        var rx = Listen("OutSide");
        var rule = Level();
        Trig<OutSideTriger>(new Vector3(0, 0, 20));
        Stone(new Vector3(0, 0, 20));
        Assert.Empty(rx.got);
        Drive(rule, 0, 20);
        Assert.Equal(new[] { "OutSide" }, rx.got);
    }

    [Fact]
    public void ParkStillInSpotForTwoSeconds()
    {
        var rule = Level();
        // The area hangs under an object named Lot; PreviewSpotHasNoBar differs only in its
        // parent's name.
        var area = Add<ParkArea>("Area", Make("Lot").transform);
        var rx = area.gameObject.AddComponent<Rx>();
        var t = Spot(area);
        area.center = t[0];
        area.Sides = t[1..];
        // The car starts at the origin inside the centre trigger; after 1 s the bar shows between
        // 0.4 and 0.5 of the hold.
        Engine.Run(1f);
        Assert.InRange(Bar.bar.fillAmount, 0.4f, 0.5f);
        // Leaving for x 20 removes the bar.
        Drive(rule, 20);
        Assert.Null(Bar);
        Drive(rule, 0);
        // Any velocity resets the timer to zero, and so does touching side 1 at x 2.5 from x 2.
        rule.userCar.GetComponent<Rigidbody>().velocity = Vector3.right;
        Engine.Step();
        Assert.Equal(0f, area.time);
        rule.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Engine.Run(1f);
        Drive(rule, 2);
        Assert.Equal(0f, area.time);
        Drive(rule, 0);
        // 1.9 s is not enough; 0.2 s more crosses two seconds, the spot succeeds, sends ParkOK
        // with the ParkCube and removes the bar.
        Engine.Run(1.9f);
        Assert.False(area.succeed);
        Assert.NotNull(Bar);
        Engine.Run(0.2f);
        Assert.True(area.succeed);
        Assert.Same(t[0].target.gameObject, rx.parked);
        Assert.Equal("ParkCube", rx.parked.name);
        Assert.Null(Bar);
    }

    [Fact]
    public void PreviewSpotHasNoBar()
    {
        Level();
        // Under this parent name no bar appears, but the spot still succeeds after 2.1 s in total.
        var area = Add<ParkArea>("Area", Make("MissionPointLoad(Clone)").transform);
        var t = Spot(area);
        area.center = t[0];
        area.Sides = t[1..];
        Engine.Run(1f);
        Assert.Null(Bar);
        Engine.Run(1.1f);
        Assert.True(area.succeed);
    }

    [Fact]
    public void NotifyingSpotPostsParkComplete()
    {
        var rule = Level();
        // Succeeds like ParkArea, but ParkComplete is seen only one second after success.
        var area = Add<ParkArea2>("Area", Make("Lot").transform);
        var rx = area.gameObject.AddComponent<Rx>();
        NotificationCenter.DefaultCenter.AddObserver(rx, "ParkComplete");
        var t = Spot(area);
        area.center = t[0];
        area.Sides = t[1..];
        // The assigned bar is expected out of the active scene once the car touches a side.
        area.bar = Add<ParkInfo>("Bar");
        Engine.Run(1f);
        Drive(rule, 2);
        Assert.Equal(0f, area.time);
        Assert.Null(Bar);
        Drive(rule, 0);
        Engine.Run(2.1f);
        Assert.True(area.succeed);
        Assert.Equal("ParkCube", rx.parked.name);
        Engine.Run(1f);
        Assert.Equal(new[] { "ParkComplete" }, rx.got);
    }

    [Fact]
    public void StarTargetsFollowTimeLeft()
    {
        var rule = Level();
        // The clock is frozen, so only the test's own assignments change rule.time; the tweens
        // named ShowStar1 to ShowStar3 start hidden.
        rule.decreaseTime = false;
        var tw = new UITween[3];
        for (int i = 0; i < 3; i++)
        {
            tw[i] = Add<UITween>("Star");
            tw[i].tweenName = "ShowStar" + (i + 1);
            tw[i].SetHide();
        }
        var s = Add<ShowUIStarsContr>("Stars");
        s.carParkGameRule = rule;
        s.StarText = Add<Text>("Text");
        Engine.Step();
        // With 125 s left the text reads 01:15; at 70 s it reads 00:50 with only the third star
        // shown; at 20 s it reads 00:25 with the first two shown as well.
        Assert.Equal("01:15", s.StarText.text);
        rule.time = 70;
        Engine.Run(1.1f);
        Assert.Equal("00:50", s.StarText.text);
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(tw, t => t.isShow));
        rule.time = 20;
        Engine.Run(1f);
        Assert.Equal("00:25", s.StarText.text);
        Assert.True(tw[0].isShow && tw[1].isShow);
        // Stars are placed between startPoint at x 400 and endPoint at 0: 80, 160 and 240 are one,
        // two and three fifths of that span.
        s.startPoint = Add<RectTransform>("A");
        s.startPoint.anchoredPosition = new Vector2(400, 0);
        s.endPoint = Add<RectTransform>("B");
        s.Stars = new[] { Add<Image>("1"), Add<Image>("2"), Add<Image>("3") };
        s.FreshStar();
        Assert.Equal(new[] { 80f, 160f, 240f }, Array.ConvertAll(s.Stars, i => Mathf.Round(i.rectTransform.anchoredPosition.x)));
    }

    [Fact]
    public void ReviveCountdownPopsPanelThenCallsBack()
    {
        // Opening the panel freezes time and shows the price; after 1.1 s the countdown reads 3,
        // and by 5.1 s the timeout callback has run once and the panel is gone. A paused panel
        // neither times out nor closes.
        int over = 0;
        var p = SaveMe();
        p.SetWaitSaveMe(300, null, () => over++);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("300", p.coinPriceText.text);
        Engine.Run(1.1f);
        Assert.Equal("3", p.timeText.text);
        Engine.Run(4f);
        Assert.Equal(1, over);
        Assert.False(SaveMeShown);
        var q = SaveMe();
        q.SetWaitSaveMe(300, null, () => over++);
        q.Pause();
        Engine.Run(6f);
        Assert.Equal(1, over);
        Assert.True(SaveMeShown);
    }

    [Fact]
    public void ReviveWithCoinsOnlyWhenAffordable()
    {
        // A price of 2001 against 2000 coins refuses the purchase and keeps the panel; at exactly
        // 2000 it spends it all, calls back once, restores time scale 1 and closes.
        int ok = 0;
        var p = SaveMe();
        p.SetWaitSaveMe(2001, () => ok++);
        p.OnCashBuy();
        Assert.Equal(0, ok);
        Assert.Equal(2000, User.money);
        Assert.True(SaveMeShown);
        p.coinPrice = 2000;
        p.OnCashBuy();
        Assert.Equal(1, ok);
        Assert.Equal(0, User.money);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(SaveMeShown);
    }

    [Fact]
    public void TipPausesUntilClickAfterOneSecond()
    {
        // The tip freezes time on its first step; a click within its first second is ignored, and
        // a click after 1.1 s destroys it and restores the time scale.
        var tip = Add<Tip>("Tip");
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        Input.PressMouseButton(0);
        Engine.Run(0.5f);
        Assert.True(tip);
        Engine.Run(0.6f);
        Input.PressMouseButton(0);
        Engine.Step();
        Assert.False(tip);
        Assert.Equal(1f, Time.timeScale);
    }
}
