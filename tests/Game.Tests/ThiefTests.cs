/*
 * Tests the thief-chase level. Builders create robbers with a waypoint route, a road controller
 * over them, trigger boxes and a player car. Tests then advance time and check the animator's
 * "cash" value, movement along waypoints, and the crash sequence with mask, police and camera.
 * They also check CarParkGameRule's catch and miss counts, the reward money and the escape
 * notices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThiefTests : GameTest
{
    static Transform At(string n, float x, float z) { var t = Make(n).transform; t.position = new Vector3(x, 0, z); return t; }

    /// <summary>
    /// The object stays inactive until tag, Animator, CharacterController, skinned mesh, CarCheck
    /// child, route, target and effect are set, so normalRobberMove starts with all of them.
    /// </summary>
    static normalRobberMove Thief(float x, float z, params Transform[] route)
    {
        var g = Make("Thief");
        g.SetActive(false);
        g.tag = "Thief";
        g.transform.position = new Vector3(x, 0, z);
        g.AddComponent<Animator>();
        g.AddComponent<CharacterController>();
        Add<SkinnedMeshRenderer>("Skin", g.transform);
        Make("CarCheck", g.transform);
        var m = g.AddComponent<normalRobberMove>();
        m.RoadPoints = new List<Transform>(route);
        m.targetPosition = Make("Target", g.transform).transform;
        m.effect = Make("Fx", g.transform);
        g.SetActive(true);
        return m;
    }

    /// <summary>
    /// CarChecks starts empty. In StopAndResumeAllRobbers it holds one entry per robber after a
    /// step.
    /// </summary>
    static ThiefRoadContorller Road(params normalRobberMove[] robbers)
    {
        var g = Make("Road");
        g.SetActive(false);
        var c = g.AddComponent<ThiefRoadContorller>();
        c.Robbers = new List<normalRobberMove>(robbers);
        c.CarChecks = new List<GameObject>();
        g.SetActive(true);
        return c;
    }

    static BoxCollider Box(string n, float x, float z, float size = 1)
    {
        var b = Add<BoxCollider>(n);
        b.transform.position = new Vector3(x, 0, z);
        b.size = Vector3.one * size;
        b.isTrigger = true;
        return b;
    }

    /// <summary>
    /// A 2-unit trigger tagged Player with a Rigidbody and RCCCarControllerV2; the default name is
    /// "car1".
    /// </summary>
    static GameObject Player(float x, float z, string name = "car1")
    {
        var b = Box(name, x, z, 2);
        b.tag = "Player";
        b.gameObject.AddComponent<Rigidbody>();
        b.gameObject.AddComponent<RCCCarControllerV2>();
        return b.gameObject;
    }

    [Fact]
    public void ThiefStartsRunningWhenCarArrives()
    {
        var m = Thief(0, 0, At("P", 0, 50));
        Box("Check", 10, 0, 4).gameObject.AddComponent<carchek>().move = m;
        Engine.Step();
        Player(10, 0);
        // A car entering the carchek box sets cash to 1 and makes the robber ready and boosting.
        // The boost ends within 2 s.
        Engine.Run(0.2f);
        Assert.Equal(1, m.anim.GetInteger("cash"));
        Assert.True(m.isReadyToWalk && m.isBoosting);
        Engine.Run(2f);
        Assert.False(m.isBoosting);
    }

    [Fact]
    public void ThiefRunsItsRouteAndStopsPastTheEnd()
    {
        var m = Thief(0, 0, At("P0", 0, 10), At("P1", 0, 20));
        m.moveSpeed = 5;
        Box("P0", 0, 10).gameObject.AddComponent<ThiefRoadPoint>();
        Box("P1", 0, 20).gameObject.AddComponent<ThiefRoadPoint>();
        m.isReadyToWalk = true;
        // At moveSpeed 5 one second moves z to 5, and the effect stays off without a boost. By 7 s
        // the index has passed the last point and the robber stops just short of P1.
        Engine.Run(1f);
        Assert.Equal(5f, m.transform.position.z, 0);
        Assert.False(m.effect.activeSelf);
        Engine.Run(6f);
        Assert.Equal(2, m.RoadPointsIndex);
        Assert.InRange(m.transform.position.z, 19f, 19.6f);
        m.isBoosting = true;
        m.RoadPointsIndex = 1;
        m.transform.position = Vector3.zero;
        Engine.Step();
        // A single boosted step moves 0.3 and turns the effect on.
        Assert.Equal(0.3f, m.transform.position.z, 3);
        Assert.True(m.effect.activeSelf);
    }

    /// <summary>
    /// The robber at (0,5) heads for P1 with the car already overlapping it at (1,5). The crash
    /// mask is hidden first so the test can see the crash show it.
    /// </summary>
    static (normalRobberMove, CarParkGameRule, RCCCarControllerV2) Chase(params normalRobberMove[] more)
    {
        var m = Thief(0, 5, At("P0", 0, 0), At("P1", 0, 20));
        m.RoadPointsIndex = 1;
        var all = new List<normalRobberMove>(more) { m };
        Road(all.ToArray());
        var cam = Add<CarFollowCamera>("Cam");
        cam.views.Add(Make("Camera2")); cam.views.Add(Make("Camera6"));
        var car = Player(1, 5).GetComponent<RCCCarControllerV2>();
        var p = car.gameObject.AddComponent<playCrashAnim>();
        p.policePosition = car.transform;
        p.AnimPrefab = Engine.MakePrefab("Police");
        Add<UITween>("Mask").tweenName = "crashMask";
        UITween.SetTweenHide("crashMask");
        return (m, Add<CarParkGameRule>("GameRule"), car);
    }

    [Fact]
    public void RammingTheLastThiefWinsTheLevel()
    {
        var (m, rule, car) = Chase();
        Engine.Step();
        // The first step shows the mask, moves the car to (-5,0,5), takes control away and plays
        // cashaudio.
        Assert.True(Object.FindObjectOfType<UITween>().isShow);
        Assert.Equal(new Vector3(-5, 0, 5), car.transform.position);
        Assert.False(car.canControl);
        Assert.Contains("cashaudio", MasterAudio.PlayedSounds);
        Engine.Run(1.2f);
        // By 1.2 s hanjiao plays and the robber is hidden and stopped with cash 2. At 1.6 s the
        // Camera2 view is active and a police point exists.
        Assert.Contains("hanjiao", MasterAudio.PlayedSounds);
        Assert.Equal(2, m.anim.GetInteger("cash"));
        Assert.False(m.gameObject.activeSelf);
        Assert.Equal(0f, m.moveSpeed);
        Engine.Run(0.4f);
        Assert.Equal("Camera2", rule.followCamera.nowViewName);
        Assert.NotNull(car.GetComponent<playCrashAnim>().policePoint);
        Engine.Run(2f);
        // By 3.6 s the police point is gone and speed is back to 1. The catch is counted and the
        // level won, and money goes from 2000 to 2120.
        Assert.True(car.GetComponent<playCrashAnim>().policePoint == null);
        Assert.Equal(1, m.moveSpeed);
        Assert.Equal(1, rule.ThiefCatch);
        Assert.True(rule.iswin);
        Assert.Equal(2120, User.money);
    }

    [Fact]
    public void RammingAThiefBeforeItsFirstWaypointCatchesIt()
    {
        var (m, rule, car) = Chase();
        // A robber still on index 0 is caught the same way.
        m.RoadPointsIndex = 0;
        Engine.Run(4f);
        Assert.Equal(new Vector3(-5, 0, 5), car.transform.position);
        Assert.Equal(1, rule.ThiefCatch);
    }

    [Fact]
    public void CatchAfterAnEscapeEndsLost()
    {
        var other = Thief(30, 0, At("Q", 30, 9));
        other.RoadPointsIndex = 1;
        var (m, rule, car) = Chase(other);
        // The extra robber is counted as escaped within the same 4 s. With one caught and one
        // missed, ThiefNum reaches 0 but the level is not won and decreaseTime stays false.
        Engine.Run(4f);
        Assert.Equal(1, rule.ThiefMiss);
        Assert.Equal(1, rule.ThiefCatch);
        Assert.Equal(0, rule.ThiefNum);
        Assert.False(rule.iswin);
        Assert.False(rule.decreaseTime);
    }

    [Fact]
    public void ThiefReachingTargetStopsEveryRobber()
    {
        var m = Thief(0, 0);
        var other = Thief(30, 0);
        Road(m, other);
        Box("Goal", 0, 0).gameObject.AddComponent<TargetThiefCheck>().thief = m.gameObject;
        // A robber on the goal box gets cash 2 and turns to yaw 180, then hides by 1.1 s. The
        // other robber stops with cash still 0.
        Engine.Step();
        Assert.Equal(2, m.anim.GetInteger("cash"));
        Assert.Equal(180f, m.transform.eulerAngles.y, 1);
        Engine.Run(1.1f);
        Assert.False(m.gameObject.activeSelf);
        Assert.Equal(0f, other.moveSpeed);
        Assert.Equal(0, other.anim.GetInteger("cash"));
    }

    /// <summary>
    /// The UI and the exit trigger are each activated only after their fields are set. Both hold
    /// separate camera objects that the tests watch.
    /// </summary>
    static ThiefCameraCheck Escape(out CarParkUICtrl ui)
    {
        Add<CarParkGameRule>("GameRule");
        var g = Make("UI");
        g.SetActive(false);
        ui = g.AddComponent<CarParkUICtrl>();
        ui.ThiefCamera = Make("UICam");
        ui.missinfo = Add<Text>("Info");
        g.SetActive(true);
        var c = Box("Exit", 0, 0, 4);
        c.gameObject.SetActive(false);
        var t = c.gameObject.AddComponent<ThiefCameraCheck>();
        t.ThiefCamera = Make("Cam");
        c.gameObject.SetActive(true);
        return t;
    }

    [Fact]
    public void EscapedThiefShownForFourSeconds()
    {
        var t = Escape(out var ui);
        Thief(0, 0);
        Engine.Step();
        // The first escape shows this message and turns on both cameras for 4 s.
        Assert.Equal("A thief has been escaped!", ui.missinfo.text);
        Assert.True(t.ThiefCamera.activeSelf && ui.ThiefCamera.activeSelf);
        Engine.Run(4f);
        Assert.False(t.ThiefCamera.activeSelf || ui.ThiefCamera.activeSelf);
    }

    [Fact]
    public void LaterEscapeSaysAnother()
    {
        var t = Escape(out var ui);
        Engine.Step();
        // With one miss already counted, the message says "Another".
        CarParkGameRule.single.ThiefMiss = 1;
        t.DoThiefCamera();
        Assert.Equal("Another thief has been escaped!", ui.missinfo.text);
    }

    [Fact]
    public void StopAndResumeAllRobbers()
    {
        var a = Thief(0, 0);
        a.moveSpeed = 4;
        var c = Road(a, Thief(30, 0));
        Engine.Step();
        var skin = a.GetComponentInChildren<SkinnedMeshRenderer>();
        // Stopping zeroes speed and hides the skinned mesh. Running restores the earlier speed of
        // 4. CloseAll and OpenAll switch every CarChecks entry.
        c.StopallRobbers();
        Assert.Equal(0f, a.moveSpeed);
        Assert.False(skin.enabled);
        c.RunAllRobbers();
        Assert.Equal(4f, a.moveSpeed);
        Assert.True(skin.enabled);
        c.CloseAll();
        Assert.False(c.CarChecks[0].activeSelf || c.CarChecks[1].activeSelf);
        c.OpenAll();
        Assert.True(c.CarChecks[0].activeSelf && c.CarChecks[1].activeSelf);
    }

    [Fact]
    public void DollReplacesThiefOnHit()
    {
        var d = Box("Hit", 0, 0).gameObject.AddComponent<dollheck>();
        d.doll = Make("Doll");
        d.thief1 = Add<SkinnedMeshRenderer>("T1"); d.thief2 = Add<SkinnedMeshRenderer>("T2");
        // A non-player box overlapping the trigger leaves the doll hidden. Only the player car
        // swaps in the doll and disables both thief renderers.
        Box("Cone", 0, 0);
        Engine.Step();
        Assert.False(d.doll.activeSelf);
        Player(0, 0);
        Engine.Step();
        Assert.True(d.doll.activeSelf);
        Assert.False(d.thief1.enabled || d.thief2.enabled);
    }
}
