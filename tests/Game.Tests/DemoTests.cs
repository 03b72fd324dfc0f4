/*
 * Tests the sample controllers that read CnInputManager axes and buttons. A four-way mover and a
 * third-person mover read the stick relative to the main camera's view, and a touchpad turns an
 * origin. A 2D platformer latches its jump into the next step, a kill zone reloads its scene,
 * clicks fell terrain trees, and a script looks up components by type name. Cam builds the main
 * camera that the camera-relative tests need; Land and Click set up the tree-felling tests.
 */
using CnControls;
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityStandardAssets.Copy._2D;
using Xunit;

public class DemoTests : GameTest
{
    static Camera Cam(Vector3 pos, float yaw = 0f)
    {
        var c = Add<Camera>("Cam");
        c.tag = "MainCamera";
        c.transform.position = pos;
        c.transform.eulerAngles = new Vector3(0, yaw, 0);
        return c;
    }

    /// <summary>
    /// Vectors within 0.01 count as equal; on failure the actual position is shown.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 0.01f, got.ToString());

    [Fact]
    public void FourWayMovesOneUnitPerSecond()
    {
        // Stick (0.3, 0.9) must move one unit along z in a second, following only the larger axis;
        // (0.3, 0.3) moves along x, and zero input leaves the hero where it was.
        Cam(Vector3.zero);
        var t = Add<FourWayController>("Hero").transform;
        CnInputManager.SetAxis("Horizontal", 0.3f);
        CnInputManager.SetAxis("Vertical", 0.9f);
        Engine.Run(1f);
        Near(new Vector3(0, 0, 1), t.position);
        CnInputManager.SetAxis("Vertical", 0.3f); // a tie goes to right
        Engine.Run(1f);
        Near(new Vector3(1, 0, 1), t.position);
        CnInputManager.SetAxis("Horizontal", 0f);
        CnInputManager.SetAxis("Vertical", 0f);
        Engine.Run(1f);
        Near(new Vector3(1, 0, 1), t.position);
    }

    [Fact]
    public void TurnedCameraMapsStickToItsView()
    {
        // With the camera yawed 90 degrees, forward on the stick must move the hero along world
        // +x.
        Cam(Vector3.zero, 90f);
        var t = Add<FourWayController>("Hero").transform;
        CnInputManager.SetAxis("Vertical", 1f);
        Engine.Run(1f);
        Near(new Vector3(1, 0, 0), t.position);
    }

    [Fact]
    public void TouchpadRotatesOrigin()
    {
        // One second of full horizontal input must turn the origin 15 degrees about y.
        var o = Make("Origin").transform;
        Add<RotateCamera>("Pad").OriginTransform = o;
        CnInputManager.SetAxis("Horizontal", 1f);
        Engine.Run(1f);
        Assert.Equal(15f, o.eulerAngles.y, 1);
    }

    [Fact]
    public void ThirdPersonMovesCameraRelativeWithGravity()
    {
        // Speed 2 with the camera yawed 90: horizontal input moves along -z and turns the hero to
        // face back, while y drops 9.81 every second even with no input (9.81, 19.62, 29.43).
        // Forward input then moves it along +x and turns it to face right.
        Cam(Vector3.zero, 90f);
        var t = Add<ThidPersonExampleController>("Hero").transform;
        t.GetComponent<ThidPersonExampleController>().MovementSpeed = 2;
        CnInputManager.SetAxis("Horizontal", 1f);
        Engine.Run(1f);
        Near(new Vector3(0, -9.81f, -2), t.position);
        Near(Vector3.back, t.forward);
        CnInputManager.SetAxis("Horizontal", 0f);
        Engine.Run(1f);
        Near(new Vector3(0, -19.62f, -2), t.position);
        Near(Vector3.back, t.forward);
        CnInputManager.SetAxis("Vertical", 1f);
        Engine.Run(1f);
        Near(new Vector3(2, -29.43f, -2), t.position);
        Near(Vector3.right, t.forward);
    }

    [Fact]
    public void JumpIsLatchedForOneFixedStep()
    {
        // Jump held with horizontal 0.5: the first step shows no jump, the second shows it with
        // move 0.5, and the third clears it, so the press reaches the character once.
        var ch = Make("Hero").AddComponent<PlatformerCharacter2D>();
        ch.gameObject.AddComponent<Platformer2DUserControl>();
        CnInputManager.SetAxis("Horizontal", 0.5f);
        CnInputManager.SetButton("Jump", true);
        Engine.Step();
        Assert.False(ch.lastJump);
        Engine.Step();
        Assert.True(ch.lastJump);
        Assert.Equal(0.5f, ch.lastMove);
        Engine.Step();
        Assert.False(ch.lastJump);
    }

    [Fact]
    public void KillZoneReloadsScene()
    {
        // The scene builder counts its builds. An untagged collider in the zone must not reload;
        // once it is tagged Player, the next step builds the scene a second time under the same
        // name.
        int built = 0;
        Engine.RegisterScene("Level", () => { built++; Add<Restarter>("Zone"); });
        Application.LoadLevel("Level");
        Engine.Step();
        var other = Make("Box").AddComponent<Collider2D>();
        GameObject.Find("Zone").SendMessage("OnTriggerEnter2D", other);
        Engine.Step();
        Assert.Equal(1, built);
        other.tag = "Player";
        GameObject.Find("Zone").SendMessage("OnTriggerEnter2D", other);
        Engine.Step();
        Assert.Equal(2, built);
        Assert.Equal("Level", Application.loadedLevelName);
    }

    [Fact]
    public void ClickFellsNearestTree()
    {
        // Land's box spans z 4.5 to 5.5. From z -6 it is 10.5 away and nothing falls; from z 0 it
        // is 4.5 away, and the click must spawn Falling at (5, 0, 5) while both tree instances
        // stay.
        var terrain = Land(new Vector3(5, 1.5f, 5), new Vector3(1, 3, 1));
        var cam = Cam(new Vector3(5, 1, -6));
        Click();
        Assert.Null(GameObject.Find("Falling(Clone)")); // farther than 10 units
        cam.transform.position = new Vector3(5, 1, 0);
        Click();
        var trees = terrain.terrainData.treeInstances;
        Assert.Equal(2, trees.Length);
        Assert.Equal(0.5f, trees[0].position.x);
        Assert.Equal(6, trees[1].prototypeIndex);
        Near(new Vector3(5, 0, 5), GameObject.Find("Falling(Clone)").transform.position);
    }

    /// <summary>
    /// A terrain with two tree instances, a box collider with the given centre and size for click
    /// rays to hit, and a TerrainChange whose falling prefab is named Falling.
    /// </summary>
    static Terrain Land(Vector3 c, Vector3 size)
    {
        var t = Add<Terrain>("Land");
        t.terrainData = new TerrainData();
        t.terrainData.treeInstances = new[] { new TreeInstance { position = new Vector3(0.5f, 0, 0.5f) }, new TreeInstance { position = new Vector3(0.005f, 0, 0.005f) } };
        var box = t.gameObject.AddComponent<BoxCollider>();
        box.center = c;
        box.size = size;
        Add<TerrainChange>("Fell").FallingTreePrefab = Engine.MakePrefab("Falling");
        return t;
    }

    /// <summary>
    /// Puts the mouse at (640, 360), presses the left button and runs one step so the click is
    /// handled.
    /// </summary>
    static void Click()
    {
        Input.mousePosition = new Vector3(640, 360);
        Input.PressMouseButton(0);
        Engine.Step();
    }

    [Fact]
    public void GroundOrOtherObjectClicksFellNothing()
    {
        var t = Land(new Vector3(5, -0.5f, 5), new Vector3(10, 1, 10));
        var cam = Cam(new Vector3(5, 5, 5));
        cam.transform.eulerAngles = new Vector3(90, 0, 0);
        Click();
        cam.transform.eulerAngles = Vector3.zero;
        cam.transform.position = new Vector3(5, 1, -3);
        Add<BoxCollider>("Rock").transform.position = new Vector3(5, 1, 0);
        Click();
        t.transform.position = new Vector3(0, 2, 0);
        cam.transform.position = new Vector3(5, 7, 5);
        cam.transform.eulerAngles = new Vector3(90, 0, 0);
        Click();
        Assert.Null(GameObject.Find("Falling(Clone)"));
        Assert.Equal(0, t.terrainData.treeInstances[0].prototypeIndex + t.terrainData.treeInstances[1].prototypeIndex);
    }

    [Fact]
    public void FindsComponentsByTypeName()
    {
        // After one step only the active BoxCollider is found, and it is current. With
        // includeInactive set, calling GetComponentList again must also pick up the inactive B.
        var d = Add<DemoScript1>("Root");
        d.targetTypeName = "BoxCollider";
        var a = Make("A", d.transform).AddComponent<BoxCollider>();
        Make("B", d.transform).AddComponent<BoxCollider>().gameObject.SetActive(false);
        Engine.Step();
        Assert.Same(a, d.current);
        Assert.Single(d.list);
        d.includeInactive = true;
        d.GetComponentList();
        Assert.Equal(2, d.list.Count);
    }
}
