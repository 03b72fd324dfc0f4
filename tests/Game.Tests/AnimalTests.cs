/*
 * Tests the animal and dinosaur AI: area spawners that put prefab clones on marker transforms,
 * triggers that turn AI on and off as a box named CarMainTrigger enters or leaves, waypoint
 * walking and running with their animator parameters, fleeing from the user car, one clip per
 * state, swimming found by a probe, and lining up with sloped ground. The builders at the top make
 * what each test needs. Beast adds the controller, the animator and one waypoint per x value.
 * Animal adds legacy clips, Area adds three markers 20 units apart, and each test then steps the
 * engine and checks the resulting state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnimalTests : GameTest
{
    /// <summary>
    /// Adds the AI of type T with the CharacterController and Animator it drives, then one waypoint
    /// per x, in the order given; with no xs no waypoint is added.
    /// </summary>
    static T Beast<T>(GameObject g, params float[] xs) where T : AiBase
    {
        var a = g.AddComponent<T>();
        a.cc = g.AddComponent<CharacterController>();
        a.animator = g.AddComponent<Animator>();
        foreach (var x in xs)
            a.wantPositions.Add(At("W", x));
        return a;
    }

    /// <summary>
    /// Makes a named object at (x, 0, 0), optionally under parent; Area uses the parent so its
    /// markers are children of the area.
    /// </summary>
    static Transform At(string name, float x, Transform parent = null)
    {
        var t = Make(name, parent).transform;
        t.position = Vector3.right * x;
        return t;
    }

    /// <summary>
    /// Builds an AnimalAINpc variant with legacy Animation and clips named walk, run and eat (eat
    /// being the only idle) and with the AI already started, so the clip checks below compare
    /// against these names.
    /// </summary>
    static T Animal<T>(params float[] xs) where T : AnimalAINpc
    {
        var a = Beast<T>(Make("Deer"), xs);
        a.animation = a.gameObject.AddComponent<Animation>();
        a.walkAni = new AnimationClip { name = "walk" };
        a.run = new AnimationClip { name = "run" };
        a.idles = new List<AnimationClip> { new AnimationClip { name = "eat" } };
        a.isStartAI = true;
        return a;
    }

    /// <summary>
    /// A box collider at pos that is a trigger unless told otherwise; the lake and the hill pass
    /// false so they act as solid surfaces.
    /// </summary>
    static BoxCollider Box(string name, Vector3 pos, bool trigger = true)
    {
        var b = Add<BoxCollider>(name);
        b.transform.position = pos;
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// A spawner that wants npcs animals, with markers at x = 0, 20 and 40 parented to it and the
    /// given prefabs as its land list.
    /// </summary>
    static MakePositions Area(int npcs, params GameObject[] prefabs)
    {
        var mp = Add<MakePositions>("Area");
        mp.npsNum = npcs;
        for (int i = 0; i < 3; i++)
            mp.positions.Add(At("M", 20 * i, mp.transform));
        mp.NPCS.AddRange(prefabs);
        return mp;
    }

    /// <summary>
    /// A prefab carrying a DinosaurAINpc with no waypoints; its spawned clones are named with the
    /// usual "(Clone)" suffix, which the name checks rely on.
    /// </summary>
    static GameObject Prefab(string name) => Beast<DinosaurAINpc>(Engine.MakePrefab(name)).gameObject;

    /// <summary>
    /// Checks a spawn: exactly npsNum animals, the first two more than 5 units apart (the markers
    /// are 20 apart, so two on one marker fail), and each within 0.5 of some marker; it needs at
    /// least two animals.
    /// </summary>
    static void OnDistinctMarkers(MakePositions mp, DinosaurAINpc[] d)
    {
        Assert.Equal(mp.npsNum, d.Length);
        Assert.True((d[0].transform.position - d[1].transform.position).magnitude > 5);
        foreach (var a in d)
            Assert.Contains(mp.positions, m => (m.position - a.transform.position).magnitude < 0.5f);
    }

    [Fact]
    public void CarWakesAreaAnimals()
    {
        Level();
        var mp = Area(2, Prefab("Dino"));
        mp.waterNpcs.Add(Prefab("Fish"));
        mp.gameObject.AddComponent<AITrigger>();
        mp.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var car = Box("CarMainTrigger", Vector3.zero);
        Engine.Step();
        var d = Object.FindObjectsOfType<DinosaurAINpc>();
        OnDistinctMarkers(mp, d);
        foreach (var a in d)
            Assert.True(a.name == "Dino(Clone)" && a.isStartAI && a.state == DinosaurStates.walk && a.wantPositions == mp.positions);
        car.transform.position = Vector3.up * 50;
        Engine.Step();
        Assert.True(!d[0].isStartAI && !d[0].gameObject.activeSelf && !d[1].gameObject.activeSelf);
        car.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(2, Object.FindObjectsOfType<DinosaurAINpc>().Length);
    }

    [Fact]
    public void WaterAreaSpawnsWaterAnimals()
    {
        // With isWaterNpc set, a direct setRandomDinosaur call must take its prefab from
        // waterNpcs, not NPCS, with no engine step.
        var mp = Area(1, Prefab("Dino"));
        mp.isWaterNpc = true;
        mp.waterNpcs.Add(Prefab("Fish"));
        mp.setRandomDinosaur();
        Assert.Equal("Fish(Clone)", Object.FindObjectOfType<DinosaurAINpc>().name);
    }

    [Fact]
    public void FlyingAnimalsSpawnAtStart()
    {
        Level();
        var dino = Prefab("Dino");
        // Eight of the nine listed prefabs are Dino, yet a fly area must spawn only Bird clones,
        // each running with AI off.
        var mp = Area(2, dino, dino, dino, dino, dino, dino, dino, dino, Prefab("Bird"));
        mp.isFlyNpc = true;
        Engine.Step();
        var d = Object.FindObjectsOfType<DinosaurAINpc>();
        OnDistinctMarkers(mp, d);
        foreach (var a in d)
            Assert.True(a.name == "Bird(Clone)" && !a.isStartAI && a.state == DinosaurStates.run);
    }

    [Fact]
    public void FlyTriggerSwitchesAi()
    {
        Level();
        var ai = Beast<DinosaurAINpc>(Make("Bird"), 40);
        // The zone turns ai on only while CarMainTrigger overlaps it and off once it leaves; the
        // Other box sits in the zone from the start, and the first check shows it turns nothing
        // on.
        Box("Zone", Vector3.zero).gameObject.AddComponent<flyTrigger>().ai = ai;
        var car = Box("CarMainTrigger", Vector3.up * 50);
        Box("Other", Vector3.zero);
        Engine.Step();
        Assert.False(ai.isStartAI);
        car.transform.position = Vector3.zero;
        Engine.Step();
        Assert.True(ai.isStartAI);
        car.transform.position = Vector3.up * 50;
        Engine.Step();
        Assert.False(ai.isStartAI);
    }

    [Fact]
    public void AnimalWalksThenRunsToWaypoint()
    {
        Level();
        var a = Beast<DinosaurAINpc>(Make("Dino"), 50, 60);
        a.isStartAI = true;
        Engine.Run(1f);
        Assert.Equal(1.05f, a.transform.position.x, 2);
        Assert.Equal(0.1f, a.animator.GetFloat("speed"));
        Assert.True(a.animator.GetBool("iswalk"));
        a.state = DinosaurStates.run;
        Engine.Run(1f);
        Assert.Equal(4.05f, a.transform.position.x, 2);
        Assert.Equal(0.5f, a.animator.GetFloat("speed"));
    }

    [Fact]
    public void ThinkPicksStatesOrIdlesWithOneWaypoint()
    {
        Level();
        var a = Beast<DinosaurAINpc>(Make("Dino"), 50, 60);
        a.isStartAI = true;
        // With a thinkTime of 0.02 the state is chosen again often, so over 100 steps walk, run
        // and idle must all appear and nothing else.
        a.thinkTime = 0.02f;
        var seen = new HashSet<DinosaurStates>();
        for (int i = 0; i < 100; i++) { Engine.Step(); seen.Add(a.state); }
        Assert.Equal(new HashSet<DinosaurStates> { DinosaurStates.walk, DinosaurStates.run, DinosaurStates.idle }, seen);
        // With only one waypoint left, after a 0.1 s lead-in the AI must stay idle: x frozen over
        // the next 0.5 s, speed 0 and iswalk false.
        a.wantPositions.RemoveAt(1);
        Engine.Run(0.1f);
        var x = a.transform.position.x;
        Engine.Run(0.5f);
        Assert.Equal(DinosaurStates.idle, a.state);
        Assert.Equal(x, a.transform.position.x);
        Assert.Equal(0f, a.animator.GetFloat("speed"));
        Assert.False(a.animator.GetBool("iswalk"));
    }

    [Fact]
    public void AnimalFleesFromPlayer()
    {
        Level();
        // The user car gets a trigger collider and the animal starts at x 0.8. In the first step
        // it must switch to escape, move to x 0.878 and play run at speed 1.3; one second later it
        // is no longer dangering, stands near x 3 and plays eat.
        GameObject.Find("UserCar").AddComponent<BoxCollider>().isTrigger = true;
        var a = Animal<AnimalAINpc>(40);
        a.transform.position = new Vector3(0.8f, 0, 0);
        Engine.Step();
        Assert.Equal(DinosaurStates.escape, a.state);
        Assert.Equal(0.878f, a.transform.position.x, 3);
        Assert.Equal("run", a.animation.playingClip);
        Assert.Equal(1.3f, a.animation["run"].speed);
        Engine.Run(1f);
        Assert.False(a.dangering);
        Assert.InRange(a.transform.position.x, 3f, 3.1f);
        Assert.Equal("eat", a.animation.playingClip);
    }

    [Fact]
    public void AnimalPlaysClipPerState()
    {
        Level();
        var a = Animal<AnimalAINpc>(50, 60);
        // Walk, run and idle map to the walk, run and eat clips; a plain run plays at speed 1,
        // while escape and running after leaving water use 1.3.
        Engine.Step();
        Assert.Equal("walk", a.animation.playingClip);
        a.state = DinosaurStates.run;
        Engine.Step();
        Assert.Equal("run", a.animation.playingClip);
        Assert.Equal(1f, a.animation["run"].speed);
        a.state = DinosaurStates.idle;
        Engine.Step();
        Assert.Equal("eat", a.animation.playingClip);
    }

    /// <summary>
    /// Builds the water scene: a water animal with a swim clip, a probe 0.5 above it whose WaterFix
    /// mask has layers 4 and 8 set, and a solid 100 by 1 by 100 lake on layer 4 centred at y -0.5,
    /// so its top is at y 0.
    /// </summary>
    static AnimalAINpcWater Swimmer(out BoxCollider water)
    {
        Level();
        var a = Animal<AnimalAINpcWater>(50, 60);
        a.swim = new AnimationClip { name = "swim" };
        var probe = Make("Probe", a.transform);
        probe.transform.localPosition = Vector3.up * 0.5f;
        probe.AddComponent<WaterFix>().layer = (1 << 4) | (1 << 8);
        water = Box("Lake", Vector3.down * 0.5f, false);
        water.size = new Vector3(100, 1, 100);
        water.gameObject.layer = 4;
        return a;
    }

    [Fact]
    public void RunningAnimalSwimsInWater()
    {
        var a = Swimmer(out _);
        // Running for 0.6 s over the lake must set Inwater and play swim; switching to escape
        // while in water still plays swim.
        a.state = DinosaurStates.run;
        Engine.Run(0.6f);
        Assert.True(a.Inwater);
        Assert.Equal("swim", a.animation.playingClip);
        a.state = DinosaurStates.escape;
        Engine.Step();
        Assert.Equal("swim", a.animation.playingClip);
    }

    [Fact]
    public void WaterProbeRules()
    {
        var a = Swimmer(out var water);
        // Once swimming, moving the lake 10 down must leave Inwater set for the next 0.5 s.
        // Putting the lake back on layer 8 must clear it, after which walk plays and run plays at
        // speed 1.3.
        Engine.Run(0.6f);
        Assert.Equal("swim", a.animation.playingClip);
        water.transform.position = Vector3.down * 10;
        Engine.Run(0.5f);
        Assert.True(a.Inwater);
        water.transform.position = Vector3.down * 0.5f;
        water.gameObject.layer = 8;
        Engine.Run(0.5f);
        Assert.False(a.Inwater);
        Assert.Equal("walk", a.animation.playingClip);
        a.state = DinosaurStates.run;
        Engine.Step();
        Assert.Equal("run", a.animation.playingClip);
        Assert.Equal(1.3f, a.animation["run"].speed);
    }

    [Fact]
    public void StandaloneDinosaurRunsThenIdles()
    {
        var d = Make("Rex");
        var ai = d.AddComponent<DinosaurAI>();
        ai.cc = d.AddComponent<CharacterController>();
        ai.animator = d.AddComponent<Animator>();
        var w = At("W", 50);
        ai.wantPositions.AddRange(new[] { w, w });
        ai.isStartAI = true;
        // The standalone DinosaurAI gets the same waypoint twice and is started with startWalk:
        // after one second x is 3, speed 0.5 and iswalk true. With one waypoint left, ten seconds
        // must bring it to idle with iswalk false and speed 0.
        ai.startWalk();
        Engine.Run(1f);
        Assert.Equal(3f, d.transform.position.x, 2);
        Assert.Equal(0.5f, ai.animator.GetFloat("speed"));
        Assert.True(ai.animator.GetBool("iswalk"));
        ai.wantPositions.RemoveAt(1);
        Engine.Run(10f);
        Assert.Equal(DinosaurStates.idle, ai.state);
        Assert.False(ai.animator.GetBool("iswalk"));
        Assert.Equal(0f, ai.animator.GetFloat("speed"));
    }

    [Fact]
    public void AnimalAlignsToSlopeKeepingYaw()
    {
        var a = Animal<AnimalAINpc>();
        a.layer = 1 << 8;
        a.transform.eulerAngles = new Vector3(0, 45, 0);
        var r = a.transform.rotation;
        // With nothing on layer 8 below, setOnGround must leave the 45 degree rotation unchanged;
        // the hill below is rolled 30 degrees about z and put on the layer the animal's mask
        // selects.
        a.setOnGround();
        Assert.Equal(r, a.transform.rotation);
        var slope = Box("Hill", Vector3.down * 5, false);
        slope.transform.eulerAngles = new Vector3(0, 0, 30);
        slope.gameObject.layer = 8;
        a.setOnGround();
        Assert.True((a.transform.up - slope.transform.up).magnitude < 0.01f);
        // Expected rotation: the 45 degree yaw first, then the tilt from world up onto the hill's
        // up; the check allows 0.1 degree.
        var want = Quaternion.FromToRotation(Vector3.up, slope.transform.up) * Quaternion.Euler(0, 45, 0);
        Assert.True(Quaternion.Angle(want, a.transform.rotation) < 0.1f); // yaw kept about the slope's up
    }
}
