/*
 * Tests the driving UI and car helpers. It covers the forward/reverse pedal, the brake and turn
 * back lights, the driver's steering animation, the gauges, and the dashboard's headlights,
 * signals and horns. It also covers the cabin view, touch pedal ramping, the text dashboard, saved
 * paint and wheel textures, the follow camera distance, and getting into and out of a car. Dash
 * wires a full dashboard, Lamp puts a BackLight sprite under a car, and Listen records the ride
 * notifications. Bus builds a PartyBus on an inactive object so its fields are set before it
 * wakes. Input comes from CrossPlatformInputManager, simulated keys and direct calls.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class DrivingTests : GameTest
{
    /// <summary>
    /// An ImageSlot with maxSlot 1 under p.
    /// </summary>
    static ImageSlot Slot(Transform p) { var s = Add<ImageSlot>("Slot", p); s.maxSlot = 1; return s; }

    /// <summary>
    /// Two frame children, half a second per frame.
    /// </summary>
    static FrameImageAnimation Blink(string n, Transform p)
    {
        var a = Add<FrameImageAnimation>(n, p);
        a.frameInterval = 0.5f;
        for (int i = 0; i < 2; i++) a.frames.Add(Make(n + i, a.transform).transform);
        return a;
    }

    /// <summary>
    /// Creates under the dashboard every object, light, slot and audio source these tests read; the
    /// both-sides animation and the horns are added only by the tests that need them.
    /// </summary>
    static VehicleDetailControl Dash()
    {
        var d = Add<VehicleDetailControl>("Dash");
        var t = d.transform;
        d.highbeam = Make("High", t); d.lowbeam = Make("Low", t);
        d.headLightNone = Make("Off", t); d.headLightDash = Make("Icon", t);
        d.lowbeamLight = Add<Light>("LowLight", t); d.highbeamLight = Add<Light>("HighLight", t);
        d.leftTurnWarningAnimation = Blink("L", t); d.rightTurnWarningAnimation = Blink("R", t);
        d.speedSlot = Slot(t); d.engineRmpSlot = Slot(t);
        d.turnWarningAudioSource = Add<AudioSource>("Tick", t);
        return d;
    }

    // Shown icons and lit lights: N(one) L(ow) H(igh) icons, l h beam lights.
    static string Beam(VehicleDetailControl d) =>
        (d.headLightNone.activeSelf ? "N" : "") + (d.lowbeam.activeSelf ? "L" : "") + (d.highbeam.activeSelf ? "H" : "")
        + (d.lowbeamLight.gameObject.activeSelf ? "l" : "") + (d.highbeamLight.gameObject.activeSelf ? "h" : "");

    static bool On(Component c) => c.gameObject.activeSelf;

    /// <summary>
    /// A red BackLight sprite under car (at the root when car is null) with darkAlpha 0.2; isRight
    /// marks which turn direction it answers.
    /// </summary>
    static SpriteRenderer Lamp(Transform car, bool right)
    {
        var s = Add<SpriteRenderer>("Lamp", car);
        s.color = Color.red;
        var b = s.gameObject.AddComponent<BackLight>();
        b.isRight = right;
        b.darkAlpha = 0.2f;
        return s;
    }

    /// <summary>
    /// Receives the ride notifications by method name and keeps the last kind and the RideCar entry
    /// of its data.
    /// </summary>
    class Rec : MonoBehaviour
    {
        public string got; public object by;
        void RideCar(NotificationCenter.Notification n) { got = "ride"; by = n.data["RideCar"]; }
        void UnRideCar(NotificationCenter.Notification n) { got = "unride"; by = n.data["RideCar"]; }
    }

    static Rec Listen()
    {
        var r = Add<Rec>("Rec");
        NotificationCenter.DefaultCenter.AddObserver(r, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(r, "UnRideCar");
        return r;
    }

    [Fact]
    public void PedalSwitchesForwardAndReverse()
    {
        // One step must reset the pedal's axis value from -1 to 1, show D white and grey out R;
        // OnDown flips it to -1 and swaps the colours.
        var c = Add<DirCtrl>("Dir");
        c.button = Add<AxisTouchButton>("Pedal");
        c.button.axisValue = -1;
        c.dButton = Add<Image>("D"); c.rButton = Add<Image>("R");
        Engine.Step();
        Assert.Equal(1f, c.button.axisValue);
        Assert.Equal(Color.white, c.dButton.color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), c.rButton.color);
        c.OnDown();
        Assert.Equal(-1f, c.button.axisValue);
        Assert.Equal(Color.white, c.rButton.color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), c.dButton.color);
    }

    [Fact]
    public void BrakeLightsUpThenFadesToNightDark()
    {
        // At night, holding Jump first sets alpha to 0.1 and raises darkAlpha from 0.2 to 0.8. Two
        // seconds later alpha is 1, and two seconds after release it fades back to 0.8.
        User.isDayTime = false;
        var l = Lamp(Add<RCCCarControllerV2>("Car").transform, false);
        CrossPlatformInputManager.SetButton("Jump", true);
        Engine.Step();
        Assert.Equal(0.1f, l.color.a, 3);
        Assert.Equal(0.8f, l.GetComponent<BackLight>().darkAlpha, 3);
        Engine.Run(2f);
        Assert.Equal(1f, l.color.a, 2);
        CrossPlatformInputManager.SetButton("Jump", false);
        Engine.Run(2f);
        Assert.Equal(0.8f, l.color.a, 2);
    }

    [Fact]
    public void TurnSideLightsAndUncontrollableCarStaysDark()
    {
        // Driving while steering right lights the right lamp fully and keeps the left at 0.2;
        // steering left swaps them. After canControl is false, Jump must not light the car's
        // lamps, while the loose lamp with no car parent ends at alpha 1.
        var car = Add<RCCCarControllerV2>("Car");
        var left = Lamp(car.transform, false);
        var right = Lamp(car.transform, true);
        var loose = Lamp(null, false);
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Engine.Run(2f);
        Assert.Equal(1f, right.color.a, 2);
        Assert.Equal(0.2f, left.color.a, 2);
        CrossPlatformInputManager.SetAxis("Horizontal", -1);
        Engine.Run(2f);
        Assert.Equal(1f, left.color.a, 2);
        Assert.Equal(0.2f, right.color.a, 2);
        car.canControl = false;
        CrossPlatformInputManager.SetButton("Jump", true);
        Engine.Run(2f);
        Assert.Equal(0.2f, left.color.a, 2);
        Assert.Equal(1f, loose.color.a, 2);
    }

    [Fact]
    public void DriverTurnsWithSteering()
    {
        // Steering 0.5, -0.5 and 0 must put the driver's animator in DriveTurnRight, DriveTurnLeft
        // and IdleDrive, one step each.
        var a = Add<Animator>("Driver");
        a.gameObject.AddComponent<DriverMan>();
        CrossPlatformInputManager.SetAxis("Horizontal", 0.5f);
        Engine.Step();
        Assert.Equal("DriveTurnRight", a.currentState);
        CrossPlatformInputManager.SetAxis("Horizontal", -0.5f);
        Engine.Step();
        Assert.Equal("DriveTurnLeft", a.currentState);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Engine.Step();
        Assert.Equal("IdleDrive", a.currentState);
    }

    [Fact]
    public void GaugesShowSpeedAndCappedReverseRpm()
    {
        // With speedScale 2, speed 30 shows 60 and 5000 RPM shows 5000. In reverse (motorInput -1)
        // the RPM gauge is capped, so 5000 reads 3500, while 2000, under the cap, reads unchanged.
        var car = Level();
        var f = Add<FirstRPMInfo>("Rpm");
        f.userCar = car; f.speedScale = 2;
        f.speedSlot = Slot(null); f.engineRmpSlot = Slot(null);
        car.speed = 30; car.EngineRPM = 5000;
        Engine.Step();
        Assert.Equal(60f, f.speedSlot.currentSlot);
        Assert.Equal(5000f, f.engineRmpSlot.currentSlot);
        car.motorInput = -1;
        Engine.Step();
        Assert.Equal(3500f, f.engineRmpSlot.currentSlot);
        car.EngineRPM = 2000;
        Engine.Step();
        Assert.Equal(2000f, f.engineRmpSlot.currentSlot);
    }

    [Fact]
    public void InitSetsUpDashboardForUserCar()
    {
        // With OpenLight saved as 1 at night, one step must give the dashboard the car Level
        // returns, gauge targets 120 and 7000, beam intensities 1.2 and 2, and the low beam on.
        // The preset Left flag must not show the left signal.
        PlayerPrefs.SetInt("OpenLight", 1);
        User.isDayTime = false;
        var d = Dash();
        d.currentWarningFlag = WarningFlag.Left;
        var car = Level();
        car.maxspeed = 120;
        Engine.Step();
        Assert.Same(car, d.userCar);
        Assert.Equal(120f, d.speedSlot.targetSlot);
        Assert.Equal(7000f, d.engineRmpSlot.targetSlot);
        Assert.Equal(1.2f, d.lowbeamLight.intensity, 3);
        Assert.Equal(2f, d.highbeamLight.intensity, 3);
        Assert.Equal("Ll", Beam(d));
        Assert.False(On(d.leftTurnWarningAnimation));
    }

    [Fact]
    public void GaugesWheelAndSignalSoundAfterWin()
    {
        // After a second at speed 50 with the wheel angle at 90, the gauge reads 50 and the
        // wheel's local z is 330. A left signal starts the tick sound, and once the game rule
        // reports a win the next step stops it.
        var d = Dash();
        d.vehicleSteeringWheel = Make("Wheel", d.transform).transform;
        var car = Level();
        car.speed = 50; car.SteeringWheenAngleDegree = 90;
        Engine.Run(1f);
        Assert.Equal(50f, d.speedSlot.currentSlot);
        Assert.Equal(330f, d.vehicleSteeringWheel.localEulerAngles.z, 1);
        d.OnToggleWarning(1);
        Assert.True(d.turnWarningAudioSource.isPlaying);
        CarParkGameRule.instance.iswin = true;
        Engine.Step();
        Assert.False(d.turnWarningAudioSource.isPlaying);
    }

    /// <summary>
    /// Three horn sources and a horn button; which one sounds follows the current car's name.
    /// </summary>
    static AudioSource[] Horns(VehicleDetailControl d)
    {
        d.hornButton = Add<Button>("Horn");
        return d.carHorns = new[] { Add<AudioSource>("H1"), Add<AudioSource>("H2"), Add<AudioSource>("H3") };
    }

    [Fact]
    public void HornOfCurrentCarLoopsWhileHeld()
    {
        // For car2 only the second horn plays and loops while held; releasing clears the loop.
        User.nowcar = "car2";
        var d = Dash();
        var h = Horns(d);
        Level();
        Engine.Step();
        d.HornButtonDown();
        Engine.Step();
        Assert.True(h[1].isPlaying && h[1].loop);
        Assert.False(h[0].isPlaying || h[2].isPlaying);
        d.HornButtonUP();
        Engine.Step();
        Assert.False(h[1].loop);
    }

    [Fact]
    public void HornIndexClampedAndReadAgainOnInit()
    {
        // car9 has no ninth horn, so the index must be clamped to the last one, h[2]. After the
        // car changes to car1, Init must read it again so the first horn plays.
        User.nowcar = "car9";
        var d = Dash();
        var h = Horns(d);
        Level();
        Engine.Step();
        d.HornButtonDown();
        Engine.Step();
        Assert.True(h[2].isPlaying);
        User.nowcar = "car1";
        d.Init(HeadlightState.None, WarningFlag.None);
        d.HornButtonDown();
        Engine.Step();
        Assert.True(h[0].isPlaying);
    }

    [Fact]
    public void LeftSignalBlinksThenSameButtonTurnsOff()
    {
        var d = Dash();
        Level();
        Engine.Step();
        var l = d.leftTurnWarningAnimation;
        // Frame 1 is set beforehand, yet switching the left signal on must show frame 0 (scale
        // one) and hide frame 1 (scale zero), with the tick looping. Toggling 1 again sets the
        // flag to None, hides both signals and stops the tick.
        l.SetFrameIndex(1);
        d.OnToggleWarning(1);
        Assert.True(On(l));
        Assert.False(On(d.rightTurnWarningAnimation));
        Assert.Equal(Vector3.one, l.frames[0].localScale);
        Assert.Equal(Vector3.zero, l.frames[1].localScale);
        Assert.True(d.turnWarningAudioSource.isPlaying && d.turnWarningAudioSource.loop);
        d.OnToggleWarning(1);
        Assert.Equal(WarningFlag.None, d.currentWarningFlag);
        Assert.False(On(l) || On(d.rightTurnWarningAnimation));
        Assert.False(d.turnWarningAudioSource.isPlaying);
    }

    [Fact]
    public void HazardsAndRightFollowedByEveryDashboard()
    {
        var a = Dash();
        var b = Dash();
        b.bothTurnWarningAnimation = Blink("B", b.transform);
        Level();
        Engine.Step();
        // A toggle on one dashboard must reach the other. Warning 3 sets Both: b shows its
        // both-sides animation instead of left and right, while a, which has none, shows left and
        // right. Warning 2 then leaves only the right signal on every dashboard.
        a.OnToggleWarning(3);
        Assert.Equal(WarningFlag.Both, b.currentWarningFlag);
        Assert.True(On(a.leftTurnWarningAnimation) && On(a.rightTurnWarningAnimation));
        Assert.True(On(b.bothTurnWarningAnimation));
        Assert.False(On(b.leftTurnWarningAnimation) || On(b.rightTurnWarningAnimation));
        a.OnToggleWarning(2);
        Assert.True(On(b.rightTurnWarningAnimation));
        Assert.False(On(b.leftTurnWarningAnimation) || On(b.bothTurnWarningAnimation) || On(a.leftTurnWarningAnimation));
    }

    [Fact]
    public void HeadlightsCycleNoneLowHigh()
    {
        var d = Dash();
        Level();
        // After one step the lights are off; each OnNextHeadLight moves None to Low to High and
        // back to None, every icon with its matching light.
        Engine.Step();
        Assert.Equal("N", Beam(d));
        d.OnNextHeadLight();
        Assert.Equal("Ll", Beam(d));
        d.OnNextHeadLight();
        Assert.Equal("Hh", Beam(d));
        d.OnNextHeadLight();
        Assert.Equal("N", Beam(d));
    }

    [Fact]
    public void NightForcesLowBeamOnlyWhenRequired()
    {
        // At night the level starts with the low beam; once requirdHeadLightInNightTime is false,
        // Init with None must keep the lights off.
        User.isDayTime = false;
        var d = Dash();
        Level();
        Engine.Step();
        Assert.Equal("Ll", Beam(d));
        User.requirdHeadLightInNightTime = false;
        d.Init(HeadlightState.None, WarningFlag.None);
        Assert.Equal("N", Beam(d));
    }

    [Fact]
    public void CabinViewHidesBody()
    {
        // The cabin view hides each listed body renderer and shows the compartment; leaving it
        // reverses both.
        var d = Add<VehicleDetailControl>("Dash");
        var body = Add<MeshRenderer>("Body");
        d.bodyMeshRendererList.Add(body);
        d.targetCompartment = Make("Cabin").transform;
        d.targetCompartment.gameObject.SetActive(false);
        d.ToggleFirstCameraView(true);
        Assert.False(body.enabled);
        Assert.True(On(d.targetCompartment));
        d.ToggleFirstCameraView(false);
        Assert.True(body.enabled);
        Assert.False(On(d.targetCompartment));
    }

    [Fact]
    public void TouchPedalRampsAndClamps()
    {
        // While pressed, input rises three units per second (0.6 after 0.2 s) and clamps at 1.
        // After release it falls at the same rate (0.7 after 0.1 s) and clamps at 0.
        var p = Add<RCCUIController>("Gas");
        Engine.Step();
        p.OnPointerDown(null);
        Engine.Run(0.2f);
        Assert.Equal(0.6f, p.input, 3);
        Engine.Run(1f);
        Assert.Equal(1f, p.input);
        p.OnPointerUp(null);
        Engine.Run(0.1f);
        Assert.Equal(0.7f, p.input, 3);
        Engine.Run(1f);
        Assert.Equal(0f, p.input);
    }

    [Fact]
    public void DashboardTextShowsRpmSpeedAndGear()
    {
        // Labels are rounded: 2345.6 shows 2346 and 40.4 shows 40. An unset gear shows 1, and gear
        // -1 shows R.
        var s = Add<RCCUIDashboardDisplay>("Board");
        var i = s.GetComponent<RCCDashboardInputs>();
        s.RPMLabel = Add<Text>("Rpm"); s.KMHLabel = Add<Text>("Kmh"); s.GearLabel = Add<Text>("Gear");
        i.RPM = 2345.6f; i.KMH = 40.4f;
        Engine.Step();
        Assert.Equal("2346", s.RPMLabel.text);
        Assert.Equal("40", s.KMHLabel.text);
        Assert.Equal("1", s.GearLabel.text);
        i.Gear = -1;
        Engine.Step();
        Assert.Equal("R", s.GearLabel.text);
    }

    /// <summary>
    /// Registers a 1x1 texture as CarTex/&lt;n&gt; for the bus to load and returns it for identity
    /// checks.
    /// </summary>
    static Texture Tex(string n) { var t = new Texture2D(1, 1); Resources.Register("CarTex/" + n, t); return t; }

    /// <summary>
    /// The object stays inactive while canfresh and the materials are set, so the components find
    /// them when it becomes active.
    /// </summary>
    static PartyBus Bus(bool canfresh)
    {
        var g = Make("Bus");
        g.SetActive(false);
        g.AddComponent<RCCCarControllerV2>();
        var b = g.AddComponent<PartyBus>();
        b.canfresh = canfresh;
        b.body = new Material(); b.wheel = new Material();
        g.SetActive(true);
        return b;
    }

    [Fact]
    public void CarWearsSavedPaintWheelsAndUpgrades()
    {
        // Saved level 2 and paint 2 must give the body Paint2, the wheels Wheel1, a steering angle
        // of 31 and a top speed of 36 straight away. The two temp notifications then apply
        // temppaint and tempwheel.
        var c = Rec<GDECarData>("car1");
        c.nowLevel = 2;
        c.nowpaint = Rec<GDEItemData>("car1_Paint2");
        Texture p2 = Tex("car1_Paint2"), w1 = Tex("car1_Wheel1"), p3 = Tex("car1_Paint3"), w2 = Tex("car1_Wheel2");
        var b = Bus(true);
        var car = b.GetComponent<RCCCarControllerV2>();
        Assert.Same(p2, b.body.GetTexture("_MainTex"));
        Assert.Same(w1, b.wheel.GetTexture("_MainTex"));
        Assert.Equal(31f, car.steerAngle);
        Assert.Equal(36f, car.maxspeed);
        c.temppaint = Rec<GDEItemData>("car1_Paint3");
        c.tempwheel = Rec<GDEItemData>("car1_Wheel2");
        NotificationCenter.DefaultCenter.PostNotification(null, "FreashPartyBusSurface_Temp_Color");
        NotificationCenter.DefaultCenter.PostNotification(null, "FreashPartyBusSurface_Temp_Wheel");
        Assert.Same(p3, b.body.GetTexture("_MainTex"));
        Assert.Same(w2, b.wheel.GetTexture("_MainTex"));
    }

    [Fact]
    public void CanFreshOffLeavesCarAlone()
    {
        // With canfresh off, neither the notification nor a direct call sets a texture, and the
        // steering angle stays 40.
        Tex("car1_Paint1"); Tex("car1_Wheel1");
        var b = Bus(false);
        NotificationCenter.DefaultCenter.PostNotification(null, "FreashPartyBusSurface");
        b.FreashPartyBusSurface_Temp_Color();
        Assert.Null(b.body.GetTexture("_MainTex"));
        Assert.Null(b.wheel.GetTexture("_MainTex"));
        Assert.Equal(40f, b.GetComponent<RCCCarControllerV2>().steerAngle);
    }

    [Fact]
    public void FollowDistanceRaisedToMinimum()
    {
        // A distance scale under the info's 1.5 is raised to it; a larger value such as 2 is kept.
        var cam = Add<CarFollowCamera>("Cam");
        cam.distanceScale = 0.5f;
        Level();
        Add<DistanceScaleInfo>("Info").targetScale = 1.5f;
        Engine.Step();
        Assert.Equal(1.5f, cam.distanceScale);
        cam.distanceScale = 2;
        Engine.Step();
        Assert.Equal(2f, cam.distanceScale);
    }

    [Fact]
    public void KeysRideAndLeaveAfterFade()
    {
        // V with nobody at the door plays nothing. After Man is added and a step runs, V plays
        // Ride and keeps the car unusable for a 0.6 s fade, then usable. It also posts RideCar
        // with the door in the data. C later posts UnRideCar and makes the car unusable.
        var car = Add<VehicleController>("Car");
        var t = Add<GoUpTriger>("Door");
        t.car = car.gameObject;
        t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var r = Listen();
        Input.PressKey(KeyCode.V);
        Engine.Step();
        Assert.Empty(MasterAudio.PlayedSounds);
        Add<BoxCollider>("Man");
        Engine.Step();
        Input.PressKey(KeyCode.V);
        Engine.Step();
        Assert.Contains("Ride", MasterAudio.PlayedSounds);
        Assert.False(car.isCanUse);
        Engine.Run(0.6f);
        Assert.True(car.isCanUse);
        Assert.Equal("ride", r.got);
        Assert.Same(t, r.by);
        Engine.Run(0.6f);
        Input.PressKey(KeyCode.C);
        Engine.Run(0.6f);
        Assert.False(car.isCanUse);
        Assert.Equal("unride", r.got);
    }

    [Fact]
    public void RideTrigerSeatsAndLeavesCarWithoutController()
    {
        // The seat's havePeople follows Man entering and moving away to x 9. With nobody there V
        // plays nothing, while C still posts UnRideCar from the seat for a car without a
        // controller.
        var t = Add<RideTriger>("Seat");
        t.car = Make("Car");
        t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var man = Add<BoxCollider>("Man");
        var r = Listen();
        Engine.Step();
        Assert.True(t.havePeople);
        man.transform.position = new Vector3(9, 0, 0);
        Engine.Step();
        Assert.False(t.havePeople);
        Input.PressKey(KeyCode.V);
        Engine.Run(0.6f);
        Assert.Empty(MasterAudio.PlayedSounds);
        Input.PressKey(KeyCode.C);
        Engine.Run(0.6f);
        Assert.Equal("unride", r.got);
        Assert.Same(t, r.by);
    }
}
