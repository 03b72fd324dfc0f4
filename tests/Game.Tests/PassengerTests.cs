using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = NPCPersonControl.NPCPersonState;

public class PassengerTests : GameTest
{
    static Transform P(float x, float y, float z) { var t = Make("Point").transform; t.position = new Vector3(x, y, z); return t; }

    static NPCPersonControl Person(bool prefab = false)
    {
        var g = prefab ? Engine.MakePrefab("Guest") : Make("Guest");
        var p = g.AddComponent<NPCPersonControl>();
        p.animator = g.AddComponent<Animator>();
        p.characterController = g.AddComponent<CharacterController>();
        return p;
    }

    // A bus stop of a level: spots at x 3.., passenger prefab, park area at the car, door path on the ParkCube.
    static GetOnBusNode Stop(int people)
    {
        var rule = LevelTests.Level();
        var cam = rule.followCamera = Add<CarFollowCamera>("Cam");
        cam.followView = Make("Chase");
        cam.views.Add(Make("RecieveGoods"));
        var bus = Add<BusContainer>("Bus");
        bus.peoplePrefabLoader = bus.gameObject.AddComponent<PeoplePrefabLoader>();
        bus.peoplePrefabLoader.dancePeoplePrefabList.Add(Person(true));
        rule.userCar.transform.Find("ParkCube").gameObject.AddComponent<BusRoadInfo>().list = new[] { P(2, 0, 0) };
        var n = Add<GetOnBusNode>("Stop");
        n.waitPeopleCount = people;
        n.peoplePositions = n.gameObject.AddComponent<PeoplePositions>();
        for (int i = 0; i < people; i++) n.peoplePositions.emptyGetInPosition.Add(P(3 + i, 0, 0));
        n.parkArea = Add<ParkArea>("Area", n.transform);
        var t = LevelTests.Spot(n.parkArea);
        n.parkArea.center = t[0];
        n.parkArea.Sides = t[1..];
        n.nextNodes = new MissionNode[] { Add<MissionNode>("Next") };
        Tw("OpenBusDoor");
        Tw("MobileControl").SetHide();
        return n;
    }

    static UITween Tween(string n) => UnityEngine.Object.FindObjectsOfType<UITween>().First(t => t.tweenName == n);

    // A passenger rig with police and people beside a "ParkArea" under one stop, after its Init.
    static DancePeople Rig()
    {
        var stop = Make("Stop").transform;
        Make("ParkArea", stop);
        var d = Add<DancePeople>("Rig", stop);
        Add<Animator>("police", d.transform);
        Add<Animator>("people", d.transform);
        Engine.Run(0.12f);
        return d;
    }

    [Fact]
    public void StopPlacesPassengersAndShowsParkArea()
    {
        var n = Stop(2);
        n.MissionInit();
        Assert.False(n.parkArea.gameObject.activeSelf);
        n.MissionStart();
        Assert.True(n.parkArea.gameObject.activeSelf);
        Assert.Contains(n.transform, CarParkGameRule.single.ingameMission.mainTarget);
        Assert.Equal(2, n.getInList.Count);
        Assert.Empty(n.peoplePositions.emptyGetInPosition);
        Assert.Equal(n.peoplePositions.usedGetInPositionList.Select(t => t.position), n.getInList.Select(p => p.transform.position));
        Assert.All(n.getInList, p => Assert.Equal("Guest(Clone)", p.name));
    }

    [Fact]
    public void ParkedBusBoardsEveryPassengerThenCompletes()
    {
        var n = Stop(2);
        var rule = CarParkGameRule.single;
        n.MissionInit();
        n.MissionStart();
        Engine.Run(2.1f);
        Assert.False(rule.userCar.canControl || rule.decreaseTime || Tween("OpenBusDoor").isShow);
        Assert.Equal("RecieveGoods", rule.followCamera.nowViewName);
        Assert.Same(n.getInList[0], BusContainer.singleton.inbusPersons[0]);
        Engine.Run(6f);
        Assert.Equal(n.getInList, BusContainer.singleton.inbusPersons);
        Assert.All(n.getInList, p => Assert.False(p.gameObject.activeSelf));
        Assert.All(n.getInList, p => Assert.Equal(-1f, p.transform.position.y, 2));
        Assert.All(n.getInList, p => Assert.Equal("IdleStand", p.animator.currentState));
        Assert.Equal(2, MasterAudio.PlayedSounds.Count(s => s == "Door"));
        Assert.True(rule.userCar.canControl && n.nextNodes[0].isActive);
    }

    [Fact]
    public void SinglePassengerBoardsThenCompletes()
    {
        var n = Stop(1);
        n.MissionInit();
        n.MissionStart();
        Engine.Run(8f);
        Assert.Equal(n.getInList, BusContainer.singleton.inbusPersons);
        Assert.True(CarParkGameRule.single.userCar.canControl && n.nextNodes[0].isActive);
    }

    [Fact]
    public void BoardingMissionCompleteGivesControlBack()
    {
        var n = Stop(1);
        var rule = CarParkGameRule.single;
        var gas = Add<RCCUIController>("Gas");
        gas.OnPointerDown(null);
        n.MissionInit();
        n.MissionStart();
        rule.ChangeCameraTo("RecieveGoods");
        rule.decreaseTime = false;
        Engine.Run(0.5f);
        n.MissionComplete();
        Assert.True(Tween("MobileControl").isShow);
        Assert.Empty(rule.ingameMission.mainTarget);
        Assert.Equal("", rule.followCamera.nowViewName);
        Assert.True(rule.followCamera.followView.activeSelf && rule.decreaseTime && n.nextNodes[0].isActive);
        Engine.Run(0.5f);
        Assert.Equal(0f, gas.input);
    }

    [Fact]
    public void PassengerWalksPathThenIdles()
    {
        var p = Person();
        int s = 0, e = 0;
        p.WalkToTarget(new[] { P(0, 0, 2), P(2, 0, 2) }, () => s++, () => e++);
        Assert.Equal(1, s);
        Assert.Equal(State.Walk, p.state);
        Assert.Equal("IdleWalk", p.animator.currentState);
        Engine.Run(1f);
        Assert.Equal(1f, p.transform.position.z, 1);
        Assert.Equal(Vector3.forward, p.transform.forward);
        Assert.Equal(0, e);
        Engine.Run(3f);
        Assert.Equal(1, e);
        Assert.Equal(State.Idle, p.state);
        Assert.InRange(Vector3.Distance(p.transform.position, new Vector3(2, 0, 2)), 0f, 0.5f);
    }

    [Fact]
    public void PassengerBoardsOrLeavesBus()
    {
        LevelTests.Level().userCar.transform.position = new Vector3(5, 0, 0);
        var p = Person();
        p.idleGuestuerNames = new[] { "Wave" };
        p.GetOffCarOver();
        Engine.Step();
        Assert.Equal("Wave", p.animator.currentState);
        Assert.Equal(90f, p.transform.eulerAngles.y, 3);
        p.PlayAnimation("Sit");
        Assert.Equal("Sit", p.animator.currentState);
        p.GetOnCarOver();
        Assert.Equal("UphillWalk", p.animator.currentState);
        Engine.Run(0.4f);
        Assert.True(p.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(p.gameObject.activeSelf);
    }

    [Fact]
    public void PassengerGreetsByChance()
    {
        var p = Person();
        p.playAudioRate = 1;
        p.PlayHelloWithRandom();
        p.PlayByeAudio();
        Assert.Empty(MasterAudio.PlayedSounds);
        p.helloAudio = new[] { "Hi" };
        p.byeAudio = new[] { "Bye" };
        p.PlayHelloWithRandom();
        p.PlayByeAudio();
        p.playAudioRate = 0;
        p.PlayHelloWithRandom();
        p.PlayByeAudio();
        Assert.Equal(new[] { "Hi", "Bye" }, MasterAudio.PlayedSounds);
    }

    [Fact]
    public void StopAndResumePassenger()
    {
        var p = Person();
        p.WalkToTarget(new[] { P(0, 0, 10) });
        p.DisableControl();
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, p.transform.position);
        p.EnableControl();
        Engine.Run(0.5f);
        var z = p.transform.position.z;
        Assert.True(z > 0.4f && p.characterController.enabled);
        p.InitState();
        Engine.Run(0.5f);
        Assert.Equal(z, p.transform.position.z);
        Assert.Equal(State.Idle, p.state);
        Assert.False(p.walkToTarget);
    }

    [Fact]
    public void SpotsHandedOutOnce()
    {
        var pp = Add<PeoplePositions>("Spots");
        var a = P(1, 0, 0);
        pp.emptyGetInPosition.AddRange(new[] { a, P(2, 0, 0) });
        pp.emptyGetOffPosition.Add(a);
        Assert.NotSame(pp.RandomGetInPosition(), pp.RandomGetInPosition());
        Assert.Null(pp.RandomGetInPosition());
        Assert.Equal(2, pp.usedGetInPositionList.Count);
        Assert.Same(a, pp.RandomGetOffPosition());
        Assert.Null(pp.RandomGetOffPosition());
        Assert.Equal(new[] { a }, pp.usedGetOffPositionList);
    }

    [Fact]
    public void BusHandsOutRandomPassenger()
    {
        var bus = Add<BusContainer>("Bus");
        Assert.Same(bus, BusContainer.singleton);
        var all = new[] { Person(), Person() };
        bus.inbusPersons.AddRange(all);
        var x = bus.GetRandomInBusPerson();
        Assert.Contains(x, all);
        Assert.Equal(all.Where(p => p != x), bus.inbusPersons);
    }

    [Fact]
    public void ParkedStopWalksRigThenEnds()
    {
        var rx = LevelTests.Listen("GoodAdd", "BusPeopleGoInOver");
        var door = Tw("OpenBusDoor");
        DancePeople d = Rig(), d2 = Rig();
        var m = Add<BusParkMission>("Mission");
        m.list = new List<DancePeople> { d, d2 };
        Engine.Run(0.12f);
        Assert.Equal(new[] { "GoodAdd" }, rx.got);
        var cube = Make("ParkCube");
        cube.AddComponent<BusRoadInfo>().list = new[] { P(2, 0, 0), P(2, 0, 6) };
        m.gameObject.SendMessage("ParkOK", cube);
        Assert.Equal(Vector3.zero, m.transform.localScale);
        Engine.Run(0.62f);
        Assert.Equal(new Vector3(2, 0, 0), d.transform.position);
        Assert.Null(d.police.currentState);
        Engine.Run(1f);
        Assert.Equal("IdleWalk", d.police.currentState);
        Engine.Step();
        Assert.True(m && door.isShow);
        d.gameObject.SetActive(false);
        Engine.Step();
        Assert.True(m); Assert.Null(d2.police.currentState);
        Engine.Run(2f);
        Assert.Equal("IdleWalk", d2.police.currentState);
        d2.gameObject.SetActive(false);
        Engine.Step();
        Assert.False(m || door.isShow);
        Assert.Equal(new[] { "GoodAdd", "BusPeopleGoInOver" }, rx.got);
    }

    [Fact]
    public void RigWalksToDoorAndBoards()
    {
        var rx = LevelTests.Listen("BusPeopleGoInOver");
        var d = Rig();
        var pts = new[] { P(2, 5, 0), P(2, 0, 4) };
        d.WalkToTarget(pts, false);
        Assert.Equal(new Vector3(2, 0, 0), d.transform.position);
        Assert.Equal(Vector3.forward, d.transform.forward);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(2, 0, 0), d.transform.position);
        d.WalkToTarget(pts);
        Assert.Equal("IdleWalk", d.people.currentState);
        Engine.Run(2.05f);
        Assert.Equal(new Vector3(2, 0, 4), d.transform.position);
        Assert.Equal(new[] { "Door" }, MasterAudio.PlayedSounds);
        Assert.Equal("IdleStand", d.police.currentState);
        Assert.Empty(rx.got);
        Engine.Run(0.55f);
        Assert.False(d.people.gameObject.activeSelf || d.transform.parent.Find("ParkArea").gameObject.activeSelf);
        Assert.Equal(new[] { "BusPeopleGoInOver" }, rx.got);
    }

    [Fact]
    public void CargoCountedInAndOut()
    {
        var rx = LevelTests.Listen("GoodChange");
        var g = LevelTests.Trig<GoodTriger>(Vector3.zero);
        g.transform.SetParent(Make("Truck").transform);
        var good = Add<BoxCollider>("good", g.transform);
        good.transform.position = new Vector3(0, 0, 10);
        g.goods = new[] { good.transform };
        Engine.Step();
        Assert.Null(good.transform.parent);
        Add<BoxCollider>("box").transform.position = Vector3.zero;
        good.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(1, g.totleGoods);
        good.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        Assert.Equal(0, g.totleGoods);
        Assert.Equal(new[] { "GoodChange", "GoodChange" }, rx.got);
    }

    [Fact]
    public void PlaceholderBecomesRandomModel()
    {
        var ld = Add<CharacterLoader>("Loader");
        var cop = Engine.MakePrefab("Cop");
        Make("Badge", cop.transform);
        ld.policePrefabList.Add(cop);
        ld.peoplePrefabList.Add(Engine.MakePrefab("Guy"));
        var stop = Make("Stop").transform;
        foreach (var police in new[] { true, false })
        {
            var g = Make(police ? "A" : "B", stop);
            g.SetActive(false);
            g.transform.position = new Vector3(1, 2, 3);
            g.transform.localScale = Vector3.one * 2;
            g.transform.eulerAngles = new Vector3(0, 90, 0);
            var c = g.AddComponent<CharacterRandom>();
            c.characterLoader = ld;
            c.isPolice = police;
            g.SetActive(true);
        }
        Engine.Step();
        Assert.Equal(2, stop.childCount);
        var a = stop.Find("A");
        Assert.NotNull(a.Find("Badge"));
        Assert.Null(stop.Find("B").Find("Badge"));
        Assert.Equal(new Vector3(1, 2, 3), a.position);
        Assert.Equal(Vector3.one * 2, a.localScale);
        Assert.Equal(90f, a.eulerAngles.y, 3);
    }

    [Fact]
    public void PlaysFixedAnimation()
    {
        var g = Make("Cop");
        var a = g.AddComponent<Animator>();
        g.AddComponent<PoliceAnimatorCtrl>().clipName = "Salute";
        Engine.Step();
        Assert.Equal("Salute", a.currentState);
    }
}
