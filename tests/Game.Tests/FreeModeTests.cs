/*
 * Tests free mode: the star-gated lock display and its unlock tip, the finish trigger that opens
 * the reward panel and pays the cash total, the wandering thief and its run-over payout, and
 * checkpoint nodes that count checkpoints and store the car pose. Each test builds its scene with
 * a helper (Lock, Finish, Wanderer, Nodes) that wires inspector fields by hand. It then advances
 * time with Engine.Step or Engine.Run and checks results through the rule's single instance and
 * the saved user record. Mode flags are PlayerPrefs keys set before the scene is built, because
 * the components read them when they start.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : GameTest
{
    /// <summary>
    /// Results are read through the rule's static single instance, not through a component
    /// reference the test holds.
    /// </summary>
    static CarParkGameRule Rule => CarParkGameRule.single;

    /// <summary>
    /// One entry per text array and one locked object, so the tests index [0]; the tip object
    /// starts active as Make leaves it.
    /// </summary>
    static FreeModeLockInfo Lock()
    {
        var i = Add<FreeModeLockInfo>("Lock");
        i.destStarNumber = new[] { Add<Text>("D") };
        i.nowStarNumber = new[] { Add<Text>("N") };
        i.nowAndDestStarNumber = new[] { Add<Text>("ND") };
        i.freeModeObj = new[] { Make("Locked") };
        i.tip = Make("Tip");
        return i;
    }

    [Fact]
    public void LockedShowsStarProgress()
    {
        // Three stars on level 1, set before the lock's first frame. With no unlock flag saved,
        // the test expects the lock shown, the tip hidden, goal 30 and the combined text "3/30".
        Main.Singleton().GetNowLevelData(1).nowStars = 3;
        var i = Lock();
        Engine.Step();
        Assert.False(i.tip.activeSelf);
        Assert.True(i.freeModeObj[0].activeSelf);
        Assert.Equal("30", i.destStarNumber[0].text);
        Assert.Equal("3", i.nowStarNumber[0].text);
        Assert.Equal("3/30", i.nowAndDestStarNumber[0].text);
    }

    [Fact]
    public void UnlockedTipOnlyUntilEntered()
    {
        // With FreeModeIsUnLock saved, the locked object hides and the tip shows; once
        // HaveEnteredFreeMode is saved, running Start again hides the tip.
        PlayerPrefs.SetInt("FreeModeIsUnLock", 1);
        var i = Lock();
        Engine.Step();
        Assert.False(i.freeModeObj[0].activeSelf);
        Assert.True(i.tip.activeSelf);
        PlayerPrefs.SetInt("HaveEnteredFreeMode", 1);
        i.Start();
        Assert.False(i.tip.activeSelf);
    }

    static void Finish()
    {
        // Scene for the finish line: free mode on, the reward panel prefab registered so the
        // widget manager can create it, a "Congratulation" tween, a rule, and a trigger box
        // carrying FreeModeSucceedTrigger.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        var p = Engine.MakePrefab("Panel");
        var w = p.AddComponent<FreeModeEndRewardPanelW>();
        w.uiAnimation = p.AddComponent<UiAnimation>();
        w.anims = new[] { Add<GetRewardAnim>("Coin", p.transform) };
        w.particl = new[] { Make("Fx", p.transform) };
        Resources.Register("Widgets/FreeModeEndReewardPanel", p);
        Add<UITween>("Congrats").tweenName = "Congratulation";
        Add<CarParkGameRule>("GameRule");
        var f = Add<BoxCollider>("Finish");
        f.isTrigger = true;
        f.gameObject.AddComponent<FreeModeSucceedTrigger>().triggerLayer = 1;
    }

    [Fact]
    public void FinishPaysRewardThenResult()
    {
        // Timeline: the car overlaps the finish on the first step and the panel starts its
        // animation. After 4.1 s the total is 400000, the tween is hidden and money is still the
        // starting 2000. After another second the panel is popped and money is 2000 + 400000 =
        // 402000.
        Finish();
        Add<BoxCollider>("Car");
        Engine.Step();
        var w = (FreeModeEndRewardPanelW)WidgetManager.Instance.GetWidget(WidgetName.FreeModeEndReewardPanel);
        Assert.True(w.uiAnimation.doPlay);
        Engine.Run(4.1f);
        Assert.Equal(400000, Rule.freeModeCashReward_Total);
        Assert.False(Object.FindObjectOfType<UITween>().isShow);
        Assert.Equal(2000, User.money);
        Engine.Run(1f);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.Equal(402000, User.money);
    }

    [Fact]
    public void OnlyFirstPlayerEntryFinishes()
    {
        // Neither the NPC's child collider nor the collider on layer 5 opens the panel. The car
        // entering, leaving to x = 9 and entering again pushes it once, and the reward is paid
        // once.
        Finish();
        var npc = Make("NPC");
        Add<BoxCollider>("Body", npc.transform);
        Add<BoxCollider>("Ui").gameObject.layer = 5;
        Engine.Step();
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        var car = Add<BoxCollider>("Car");
        Engine.Step();
        car.transform.position = new Vector3(9, 0, 0);
        Engine.Step();
        car.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(1, WidgetManager.Instance.nowStackSize);
        Engine.Run(6f);
        Assert.Equal(400000, Rule.freeModeCashReward_Total);
        Assert.Equal(402000, User.money);
    }

    static FreeModeThief Wanderer(float area)
    {
        // Kept inactive while components and fields are wired, then activated; the check box of
        // side area is the thief's allowed region.
        var g = Make("Thief");
        g.SetActive(false);
        g.AddComponent<Animator>();
        g.AddComponent<CharacterController>();
        var t = g.AddComponent<FreeModeThief>();
        var s = Add<BoxCollider>("CheckCollider", g.transform);
        s.size = Vector3.one * area;
        s.isTrigger = true;
        t.SphereTrigger = s.gameObject;
        t.effect = g.AddComponent<ParticleSystem>();
        t.renderers = new[] { Add<SkinnedMeshRenderer>("Skin", g.transform) };
        g.SetActive(true);
        return t;
    }

    [Fact]
    public void ThiefWandersAndWalksBackIntoItsArea()
    {
        // The box of side 20 spans ±10 around the origin. After 1 s the thief has moved 1.2 along
        // z. Moved to z = 30 it is outside the box, and one second later it has walked 1.2 back:
        // 30 − 1.2 = 28.8.
        var t = Wanderer(20);
        Engine.Run(1f);
        Assert.Equal(1.2f, t.transform.position.z, 1);
        Engine.Run(2.1f);
        // Whatever state the wander has reached by now, the animator's isWork flag must match
        // whether that state is work.
        Assert.Equal(t.state == FreeModeThief.ThiefState.work, t.animator.GetBool("isWork"));
        Assert.NotEqual(FreeModeThief.ThiefState.turn, t.state);
        t.transform.position = new Vector3(0, 0, 30);
        Engine.Run(1f);
        Assert.False(t.isInCheck);
        Assert.Equal(28.8f, t.transform.position.magnitude, 1);
    }

    [Fact]
    public void RunningDownThiefPaysCash()
    {
        // Player-tagged rigidbody car overlaps the thief's collider on the first step. The test
        // expects the cash sound, particles, the reward view and 1000 added to the total, and the
        // thief's renderer and controller switched off. After 5 s the thief is destroyed, which
        // Unity's overloaded == reports as null.
        Add<CarParkGameRule>("GameRule");
        var g = Make("UI");
        g.SetActive(false);
        var ui = g.AddComponent<CarParkUICtrl>();
        ui.rewardView = Make("Cash");
        g.SetActive(true);
        var t = Wanderer(4);
        t.gameObject.AddComponent<BoxCollider>();
        var car = Add<Rigidbody>("Car");
        car.tag = "Player";
        car.gameObject.AddComponent<BoxCollider>();
        Engine.Step();
        Assert.Contains("cashaudio", MasterAudio.PlayedSounds);
        Assert.True(t.effect.isPlaying && ui.rewardView.activeSelf);
        Assert.Equal(1000, Rule.freeModeCashReward_Total);
        Assert.False(t.renderers[0].enabled || t.GetComponent<CharacterController>().enabled);
        Engine.Run(5f);
        Assert.True(t == null);
    }

    static (GuidePointNode, SetCarPositionNode) Nodes(bool free)
    {
        // Car posed at (5,0,7) with yaw 90. One step starts every node, then the guide node
        // completes its mission.
        PlayerPrefs.SetInt("IsFreeMode", free ? 1 : 0);
        var car = Add<RCCCarControllerV2>("Car");
        car.transform.position = new Vector3(5, 0, 7);
        car.transform.eulerAngles = new Vector3(0, 90, 0);
        Add<InGameMission>("Mission");
        var g = Add<GuidePointNode>("Guide");
        g.view = Make("View");
        var s = Add<SetCarPositionNode>("Spawn");
        s.view = Make("View");
        Add<CarParkGameRule>("GameRule");
        Engine.Step();
        g.MissionComplete();
        return (g, s);
    }

    [Fact]
    public void FreeModeCheckpointCountedAndPoseStored()
    {
        // The guide completion counts one checkpoint and stores the car position. Zeroing
        // storedPosition before the spawn node completes shows that node stores the pose too,
        // including yaw 90.
        var (g, s) = Nodes(true);
        Assert.Equal(1, Rule.freeModeCheckPointNumber);
        Assert.Equal(new Vector3(5, 0, 7), Rule.storedPosition);
        Rule.storedPosition = Vector3.zero;
        s.MissionComplete();
        Assert.Equal(new Vector3(5, 0, 7), Rule.storedPosition);
        Assert.Equal(90f, Rule.storedEulerAngles.y, 2);
    }

    [Fact]
    public void StoryModeStoresNothing()
    {
        // With IsFreeMode 0 neither node counts a checkpoint or stores a pose.
        var (g, s) = Nodes(false);
        s.MissionComplete();
        Assert.Equal(0, Rule.freeModeCheckPointNumber);
        Assert.Equal(Vector3.zero, Rule.storedPosition);
    }
}
