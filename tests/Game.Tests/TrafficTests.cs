/*
 * Tests NPC traffic against small scenes: helpers build Curvy spline points along z, NPC cars with
 * a Rigidbody and one wheel, and box colliders. Each test then steps or runs the engine and checks
 * positions, targets, speeds and states. They cover following a spline, linking between spline
 * ends, slowing for barriers, stopping on hits and exit triggers, speed near the player, mission
 * nodes that release the NPC, road-point cars, and spawning and fitting parked cars.
 */
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
    // Control points of one spline along z, at x.
    static CurvySplineSegment[] Spline(string name, float x, params float[] zs)
    {
        // Points are named from the spline name plus their index (Road0, Road1, ...) in the order
        // of zs. Each sits at (x, 0, z), so index order matches distance along z.
        var s = Make(name).transform;
        var p = new CurvySplineSegment[zs.Length];
        for (int i = 0; i < zs.Length; i++)
        {
            p[i] = Add<CurvySplineSegment>(name + i, s);
            p[i].transform.position = new Vector3(x, 0, zs[i]);
        }
        return p;
    }

    /// <summary>
    /// The NPC stands at (0, 0, z) with a Rigidbody and one child wheel. target may be null, which
    /// the missing-target and StartRun tests rely on.
    /// </summary>
    static NPCCarGuider Npc(float z, CurvySplineSegment target = null, string name = "NPC")
    {
        var g = Make(name);
        g.transform.position = new Vector3(0, 0, z);
        g.AddComponent<Rigidbody>();
        var c = g.AddComponent<NPCCarGuider>();
        // Exactly one wheel is given, so tests can read wheels[0] after driving.
        c.wheels = new[] { Make("Wheel", g.transform).transform };
        c.target = target;
        return c;
    }

    /// <summary>
    /// Solid boxes act as ground, walls and road; trigger boxes act as zones such as exit and
    /// player-overlap areas.
    /// </summary>
    static BoxCollider Box(string name, Vector3 pos, Vector3 size, bool trigger = false)
    {
        var b = Add<BoxCollider>(name);
        b.transform.position = pos;
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    [Fact]
    public void NpcDrivesAlongSplineOnGround()
    {
        // Points sit at z 0, 20 and 40, and the car aims at the middle one. The car is lifted to y
        // 3 above a ground box whose top face is at y 0 (centre -0.5, height 1).
        var p = Spline("Road", 0, 0, 20, 40);
        var car = Npc(0, p[1]);
        car.transform.position = new Vector3(0, 3, 0);
        // groundLayer is a bit mask: 1 << 8 = 256 selects layer 8, which the ground box gets on
        // the next line.
        car.groundLayer = 1 << 8;
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 200)).gameObject.layer = 8;
        Engine.Step();
        car.speed = 10;
        Engine.Run(2f);
        Assert.Equal(0f, car.transform.position.y, 3);
        // The 14 to 16 window is below the 20 units that 2 s at a constant 10 would cover. The car
        // has not yet reached p[1] at z 20, yet the next assert expects target to be p[2] already.
        Assert.InRange(car.transform.position.z, 14f, 16f);
        Assert.Same(p[2], car.target);
        Assert.Equal(10f, car.nowSpeed);
        // A wheel rotation other than identity shows the wheel turned while the car moved.
        Assert.NotEqual(Quaternion.identity, car.wheels[0].localRotation);
    }

    [Fact]
    public void SplineEndsBarriersAndMissingTarget()
    {
        // A ends at z 40 and B starts at z 45, a separate spline 5 units on. TrafficPointInfo on
        // A's last point marks where A links onward.
        var a = Spline("A", 0, 0, 40);
        var b = Spline("B", 0, 45, 80);
        a[1].gameObject.AddComponent<TrafficPointInfo>();
        // The car is 2 units short of A's end. One step moves its target to B's first point, and
        // getNextPoint stays true, so it carries on forward along B.
        var car = Npc(38, a[1]);
        Engine.Step();
        Assert.Same(b[0], car.target);
        Assert.True(car.getNextPoint);
        // A second car close to B's last point has no TrafficPointInfo to follow, and it ends
        // paused.
        var end = Npc(78, b[1], "Other");
        Engine.Step();
        Assert.Equal(NPCCarGuider.NpcCarState.pause, end.state);
        car.target = b[1];
        car.speed = car.nowSpeed = 10;
        // The ray is a child of the car. The wall, a 0.5 box 0.7 ahead, is on layer 9, which
        // barrierLayer 1 << 9 = 512 selects.
        car.ray = Make("Ray", car.transform).transform;
        car.barrierLayer = 1 << 9;
        Box("Wall", car.transform.position + new Vector3(0, 0, 0.7f), Vector3.one * 0.5f).gameObject.layer = 9;
        Engine.Step();
        // With the barrier ahead, a single step lowers nowSpeed from 10 to 9.4.
        Assert.Equal(9.4f, car.nowSpeed, 3);
        // Clearing target pauses the car on the next step.
        car.target = null;
        Engine.Step();
        Assert.Equal(NPCCarGuider.NpcCarState.pause, car.state);
    }

    [Fact]
    public void LinkedSplineDirectionFollowsTheDrawnPoint()
    {
        // A ends at z 40. B (x 10) and C (x 20) both run from z 45 to 80, so their first and last
        // points lie at the same distances.
        var a = Spline("A", 0, 0, 40);
        var b = Spline("B", 10, 45, 80);
        var c = Spline("C", 20, 45, 80);
        var end = a[1].gameObject.AddComponent<TrafficPointInfo>();
        var start = a[0].gameObject.AddComponent<TrafficPointInfo>();
        // The step runs before nextSegments is assigned, so the list below replaces whatever the
        // step built. Both infos share that one list instance.
        Engine.Step();
        end.nextSegments = start.nextSegments = new System.Collections.Generic.List<CurvySplineSegment> { b[0], c[1] };
        var cars = new System.Collections.Generic.List<NPCCarGuider>();
        // Twenty pairs give many random picks. Cars at z 38 head for A's end; cars at z 2 with
        // getNextPoint false head back toward A's start.
        for (int i = 0; i < 20; i++)
        {
            cars.Add(Npc(38, a[1], "Ahead" + i));
            var back = Npc(2, a[0], "Back" + i);
            back.getNextPoint = false;
            cars.Add(back);
        }
        Engine.Step();
        // Each car must drive forward exactly when it picked b[0], B's first point, and backward
        // when it picked c[1], C's last point.
        foreach (var car in cars)
            Assert.Equal(car.target == b[0], car.getNextPoint);
    }

    [Fact]
    public void StartRunPicksSegmentTowardEndPoint()
    {
        // Points lie at z 0, 20, 40 and 60. The NPC at z 18 has no target, and EndPoint lies ahead
        // at z 100.
        var p = Spline("Road", 0, 0, 20, 40, 60);
        var end = Make("EndPoint").transform;
        end.position = new Vector3(0, 0, 100);
        var car = Npc(18);
        car.state = NPCCarGuider.NpcCarState.pause;
        car.speed = 5;
        // From pause, StartRun picks p[1] (z 20, the nearest point) and drives forward toward
        // EndPoint. It sets state run and resets speed from 5 to 0.
        car.StartRun();
        Assert.Same(p[1], car.target);
        Assert.True(car.getNextPoint);
        Assert.Equal(NPCCarGuider.NpcCarState.run, car.state);
        Assert.Equal(0f, car.speed);
        // With EndPoint behind at z -100, the nearest point stays p[1] but getNextPoint becomes
        // false: EndPoint's side picks the direction.
        end.position = new Vector3(0, 0, -100);
        car.StartRun();
        Assert.Same(p[1], car.target);
        Assert.False(car.getNextPoint);
    }

    [Fact]
    public void RigidbodyHitStopsNpcForFiveSeconds()
    {
        // The target is the single point of a spline at z 100.
        var car = Npc(0, Spline("Road", 0, 100)[0]);
        car.gameObject.AddComponent<BoxCollider>();
        Engine.Step();
        car.nowSpeed = 8;
        var wall = Box("Wall", car.transform.position, Vector3.one);
        Engine.Step();
        Assert.Equal(NPCCarGuider.NpcCarState.run, car.state); // no rigidbody
        // The kinematic wall is moved away for one step and then back. The next step therefore
        // sees a new contact, now with a Rigidbody present.
        wall.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        wall.transform.position += Vector3.up * 5;
        Engine.Step();
        wall.transform.position = car.transform.position;
        Engine.Step();
        Assert.Equal(0f, car.nowSpeed);
        Assert.Equal(NPCCarGuider.NpcCarState.hit, car.state);
        // The state is still hit after 4.9 s and is run again after 5.1 s in all, so the stop
        // lasts about five seconds.
        Engine.Run(4.9f);
        Assert.Equal(NPCCarGuider.NpcCarState.hit, car.state);
        Engine.Run(0.2f);
        Assert.Equal(NPCCarGuider.NpcCarState.run, car.state);
    }

    [Fact]
    public void NpcLeftBehindIsRemoved()
    {
        // The car starts inside two trigger boxes, one of them named CarMainTrigger.
        var car = Npc(0);
        car.gameObject.AddComponent<BoxCollider>();
        var other = Box("Other", Vector3.zero, Vector3.one, true);
        var main = Box("CarMainTrigger", Vector3.zero, Vector3.one, true);
        Engine.Step();
        // Leaving the trigger named Other keeps the car. Leaving CarMainTrigger destroys it, and
        // Unity's overloaded == then compares the car equal to null.
        other.transform.position = Vector3.up * 50;
        Engine.Step();
        Assert.True(car != null);
        main.transform.position = Vector3.up * 50;
        Engine.Step();
        Assert.True(car == null);
    }

    [Fact]
    public void ExitTriggerStopsNpc()
    {
        var car = Npc(0, Spline("Road", 0, 100)[0]);
        // The car's collider is on a child Body object, not on the car root.
        Make("Body", car.transform).AddComponent<BoxCollider>();
        Engine.Step();
        car.speed = car.nowSpeed = 10;
        // The second NPC in the same 4-unit exit trigger differs from car by having no target and
        // zero speeds, and it is not marked stopped.
        var o = Npc(0, null, "Other");
        Make("Body", o.transform).AddComponent<BoxCollider>();
        Box("Exit", Vector3.zero, Vector3.one * 4, true).gameObject.AddComponent<NPCExitTrigger>();
        Engine.Step();
        Assert.False(o.stoped);
        Assert.True(car.stoped);
        Assert.Equal(NPCCarGuider.NpcCarState.pause, car.state);
        // z stays the same over 1 s, so the stopped car no longer moves despite speed 10.
        var z = car.transform.position.z;
        Engine.Run(1f);
        Assert.Equal(z, car.transform.position.z);
    }

    [Fact]
    public void TrafficMovesOnlyNearPlayer()
    {
        // Level returns the player object, which is used below to move the player away from the
        // NPC.
        var user = Level();
        var car = Npc(10);
        var sc = car.gameObject.AddComponent<NPCSpeedControl>();
        sc.nPCCarGuider = car;
        Engine.Run(0.1f);
        // Near the player, speed reads 10 after 0.1 s and 20 by 0.3 s. After the player moves to z
        // -50, it falls to 15 within 0.5 s.
        Assert.Equal(10f, car.speed, 3);
        Engine.Run(0.2f);
        Assert.Equal(20f, car.speed);
        user.transform.position = new Vector3(0, 0, -50);
        Engine.Run(0.5f);
        Assert.Equal(15f, car.speed, 3);
    }

    [Fact]
    public void NodeReleasesNpcAndCompletes()
    {
        Level();
        Spline("Road", 0, 0, 20, 40);
        Make("EndPoint").transform.position = new Vector3(0, 0, 100);
        // The NPC is set as the rule's NPCCar, which is the car the node acts on. It waits paused
        // at z 18 on a road toward EndPoint at z 100.
        var car = CarParkGameRule.single.NPCCar = Npc(18);
        car.state = NPCCarGuider.NpcCarState.pause;
        var node = Add<NPCStartRunNode>("Node");
        var next = Add<MissionNode>("Next");
        node.nextNodes = new[] { next };
        // With autoRun on, MissionStart alone runs the car, deactivates the node and activates
        // next.
        node.autoRun = true;
        node.MissionStart();
        Assert.Equal(NPCCarGuider.NpcCarState.run, car.state);
        Assert.False(node.isActive);
        Assert.True(next.isActive);
    }

    [Fact]
    public void PlayerTriggerStartsNpcOnce()
    {
        var user = Level();
        Spline("Road", 0, 0, 20, 40);
        Make("EndPoint").transform.position = new Vector3(0, 0, 100);
        var car = CarParkGameRule.single.NPCCar = Npc(18);
        // The node's trigger box sits at y 30, apart from the player. car.Pause after MissionStart
        // leaves the car paused whatever the start did.
        var node = Box("Node", Vector3.up * 30, Vector3.one, true).gameObject.AddComponent<NPCStartRunNode>();
        node.MissionStart();
        car.Pause();
        // The player gets a child collider so it can overlap the node's trigger.
        Make("Body", user.transform).AddComponent<BoxCollider>();
        Engine.Step();
        Assert.Equal(NPCCarGuider.NpcCarState.pause, car.state);
        user.transform.position = Vector3.up * 30;
        Engine.Step();
        Assert.Equal(NPCCarGuider.NpcCarState.run, car.state);
        // After the first release, calling StartRun on the node again leaves the paused car
        // paused.
        car.Pause();
        node.StartRun();
        Assert.Equal(NPCCarGuider.NpcCarState.pause, car.state);
    }

    [Fact]
    public void SplineEndLinksNearestOtherSpline()
    {
        // A ends at z 40. B starts 20 units on along the same line, while C starts at (5, 44),
        // sqrt(25 + 16) ≈ 6.4 away, so C is nearer.
        var a = Spline("A", 0, 0, 40);
        Spline("B", 0, 60, 90);
        var c = Spline("C", 5, 44, 70);
        var info = a[1].gameObject.AddComponent<TrafficPointInfo>();
        // The stale entry a[0] is replaced: after the step the list holds only c[0].
        info.nextSegments.Add(a[0]);
        Engine.Step();
        Assert.Equal(new[] { c[0] }, info.nextSegments);
        Assert.Same(c[0], info.GetNextTarget());
        // With two entries GetNextTarget picks at random; 50 calls are expected to return both
        // entries.
        info.nextSegments.Add(a[0]);
        var seen = new System.Collections.Generic.HashSet<CurvySplineSegment>();
        for (int i = 0; i < 50; i++) seen.Add(info.GetNextTarget());
        Assert.Equal(2, seen.Count);
    }

    [Fact]
    public void AICarFollowsRoadPoints()
    {
        // Points are created disabled, so Unity calls none of their per-frame methods and only the
        // AICar acts.
        RoadPoint Point(float x, float z)
        {
            var p = Add<RoadPoint>("P");
            p.enabled = false;
            p.transform.position = new Vector3(x, 0, z);
            return p;
        }
        var rb = Make("AI").AddComponent<Rigidbody>();
        rb.mass = 1000;
        var ai = rb.gameObject.AddComponent<AICar>();
        ai.point = Point(0, 5);
        ai.point.next = Point(30, 5);
        Engine.Run(0.5f);
        // next of ai.point is null, so the car has moved on to the second point, whose next was
        // never set.
        Assert.Null(ai.point.next);
        Assert.InRange(ai.transform.eulerAngles.y, 15f, 40f);
        // Horizontal speed is exactly 10, while gravity gives a falling y velocity.
        Assert.Equal(10f, new Vector3(rb.velocity.x, 0, rb.velocity.z).magnitude, 3);
        Assert.True(rb.velocity.y < 0);
        // With no point to follow, the rotation stays the same over a step.
        ai.point = null;
        var r = ai.transform.rotation;
        Engine.Step();
        Assert.Equal(r, ai.transform.rotation);
    }

    [Fact]
    public void OverlappingRoadPointsMerge()
    {
        // A (trigger) and B (solid) overlap at the origin, and B links on to C. After one step A
        // has taken over C as next, and all three are destroyed.
        var a = Add<RoadPoint>("A");
        a.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var b = Add<RoadPoint>("B");
        b.gameObject.AddComponent<BoxCollider>();
        var c = b.next = Add<RoadPoint>("C");
        Engine.Step();
        Assert.Same(c, a.next);
        Assert.Same(c, b.next);
        Assert.True(a == null && b == null && c == null);
    }

    [Fact]
    public void PointSpawnsParkedCarOnGround()
    {
        // The point sits at (3, 2, 4) under Lot, turned to yaw 90. Zone and Road are both on layer
        // 8, which the point's groundLayer selects.
        var lot = Make("Lot").transform;
        var pt = Spot(lot);
        pt.transform.eulerAngles = new Vector3(0, 90, 0);
        Box("Zone", new Vector3(3, 1.5f, 4), Vector3.one, true).gameObject.layer = 8;
        Box("Road", new Vector3(3, 1, 4), Vector3.one).gameObject.layer = 8;
        Engine.Run(0.1f);
        // After 0.1 s the point is still Lot's only child, so the spawn has not happened yet.
        Assert.Equal(1, lot.childCount);
        Engine.Run(0.2f);
        // Unity names an instance of the prefab Parked "Parked(Clone)". It is spawned under Lot,
        // and the point is removed.
        var car = lot.Find("Parked(Clone)");
        Assert.True(pt == null);
        // The car lands at y 1.5, the top of the Road box (centre 1, half height 0.5), at the
        // point's x and z. Its yaw of 90 copies the point's.
        Assert.True((new Vector3(3, 1.5f, 4) - car.position).magnitude < 0.01f);
        Assert.Equal(90f, car.eulerAngles.y, 3);
    }

    /// <summary>
    /// Builds a loader holding one parked-car prefab and a creator point at (3, 2, 4), optionally
    /// under lot, with ground mask 1 &lt;&lt; 8.
    /// </summary>
    static BarrierCarRandomCreatorPoint Spot(Transform lot)
    {
        var loader = Add<BarrierCarLoader>("Loader");
        loader.barrierCarPrefabs.Add(Engine.MakePrefab("Parked").AddComponent<RandomBarrierCar>());
        var pt = Add<BarrierCarRandomCreatorPoint>("Point", lot);
        pt.barrierCarLoader = loader;
        pt.groundLayer = 1 << 8;
        pt.transform.position = new Vector3(3, 2, 4);
        return pt;
    }

    [Fact]
    public void NoDelayOrMenuSpawnsAtOnce()
    {
        var pt = Spot(null);
        // Calling CreateBarrierCar directly spawns at once and leaves the point in place.
        pt.CreateBarrierCar();
        Assert.True(pt != null);
        Assert.Equal(1f, GameObject.Find("Parked(Clone)").transform.position.y, 3); // no ground: lowest point
        Object.Destroy(GameObject.Find("Parked(Clone)"));
        // With createdWithDelay 0, the next step spawns a car and removes the point.
        pt.createdWithDelay = 0;
        Engine.Step();
        Assert.True(pt == null && GameObject.Find("Parked(Clone)") != null);
    }

    [Fact]
    public void ParkedCarFitsParkingArea()
    {
        var car = Add<RandomBarrierCar>("Parked");
        car.transform.eulerAngles = new Vector3(0, 90, 0);
        car.currentLength = 4;
        // The car is turned to yaw 90 with length 4, and an area of 10 puts it at x -3. A second
        // call with length 0 leaves x at -3.
        car.AdjustParkingAreaBarrierCarPosition(10f);
        Assert.Equal(-3f, car.transform.position.x, 3);
        car.currentLength = 0;
        car.AdjustParkingAreaBarrierCarPosition(10f);
        Assert.Equal(-3f, car.transform.position.x, 3);
    }
}
