/*
 * Exercises startup and menu behaviour in a simulated engine: the splash sequence, the persistent
 * Main data object and its saved records, the Loading scene and its gauge, scene music, the exit
 * prompt, screen sleep and resolution, and the cover, help and settings screens. Helpers at the
 * top build objects with the fields each component reads. Each test then advances simulated time
 * with Engine.Step or Engine.Run. Afterwards it checks scene names, PlayerPrefs values, User
 * fields and UI state.
 */
using System;
using System.IO;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartupAndMenuTests : GameTest
{
    /// <summary>
    /// Shared by all tests; it supplies the PlayerPrefs keys for free mode and the IsInFreeMode
    /// check.
    /// </summary>
    static readonly ModeInfo Mi = ModeInfo.GetSingleton();
    /// <summary>
    /// The splash test expects this to be an empty string until the first real scene has loaded.
    /// </summary>
    static string Scene => Application.loadedLevelName;

    /// <summary>
    /// Steps once after loading, so the new scene's startup code has run before any assertion.
    /// </summary>
    static void Go(string scene) { Application.LoadLevel(scene); Engine.Step(); }
    /// <summary>
    /// One step after the press lets components that poll input see Escape.
    /// </summary>
    static void Esc() { Input.PressKey(KeyCode.Escape); Engine.Step(); }

    /// <summary>
    /// Returns the x scale of the first UITween with that tweenName; tests read 1 as shown and 0 as
    /// hidden. If no tween matches, Array.Find returns null and this line throws instead of failing
    /// an assertion.
    /// </summary>
    static float Sc(string n) => Array.Find(UnityEngine.Object.FindObjectsOfType<UITween>(), t => t.tweenName == n).transform.localScale.x;

    /// <summary>
    /// Sets every field Cover reads, then activates the object last so it starts with everything in
    /// place. Both toggles start on, so a test can see saved audio settings switch one off.
    /// </summary>
    static Cover MakeCover()
    {
        var c = Off<Cover>("Cover");
        c.LockFreemodeImage = Make("Lock"); c.nomalFreemodeImage = Make("Normal");
        c.roadPrefabs = new[] { Engine.MakePrefab("Road") };
        c.music = Add<Toggle>("Music"); c.sound = Add<Toggle>("Sound"); c.music.isOn = c.sound.isOn = true;
        Tw("Cover", true); Tw("Setting", true); Tw("FreeModePanel", true);
        c.gameObject.SetActive(true); return c;
    }

    /// <summary>
    /// async picks a real asynchronous load; false gives a timed bar lasting keep seconds (see
    /// FreeModeTipsAndTimedBar). The free-mode test expects "last" to be the tip shown.
    /// </summary>
    static Loading Ld(bool async = true, float keep = 0)
    {
        var l = Add<Loading>("Loading"); l.isAsync = async; l.keepTime = keep;
        l.loading = Add<Image>("Bar"); l.NormalTips = Make("Tips"); l.freeTips = Add<Text>("Free");
        l.freeTipsList = new[] { "a", "b", "c", "last" }; return l;
    }

    /// <summary>
    /// The LoadingSlot follows l after delay seconds. This returns the ImageSlot it drives, which
    /// tests read through targetPercent and maxSlot.
    /// </summary>
    static ImageSlot Slot(Loading l, float delay)
    {
        var s = Add<LoadingSlot>("Slot"); s.targetLoading = l; s.delayTime = delay; return s.targetLot = Add<ImageSlot>("Gauge");
    }

    [Fact]
    public void SplashFadesLogosThenOpensFirstScene()
    {
        Engine.SetBuildScenes("Splash", "Cover");
        var p = Make("Canvas").transform;
        var tpl = Add<Image>("Logo", p); tpl.gameObject.SetActive(false);
        var s = Add<SplashScreen>("Splash"); s.splashImage = tpl;
        s.splashAnims = new[] { new SplashScreen.SplashImage { useScale = true }, new SplashScreen.SplashImage() };
        Engine.Run(0.26f);
        // The hidden template stays child 0, followed by one clone per entry in splashAnims. At
        // 0.26 s the first logo is mid fade-in and the second has not begun.
        Assert.Equal(3, p.childCount);
        Image a = p.GetChild(1).GetComponent<Image>(), b = p.GetChild(2).GetComponent<Image>();
        Assert.InRange(a.color.a, 0.3f, 0.9f); Assert.Equal(0f, b.color.a);
        // Timeline: at 1.5 s the useScale logo has faded out at scale 1.1. At 2.0 s the second is
        // fully shown without scaling. At 2.9 s no scene is loaded yet. By 3.1 s the second build
        // scene, Cover, is open.
        Engine.Run(1.24f); Assert.Equal(0f, a.color.a, 2); Assert.Equal(1.1f, a.transform.localScale.x, 2);
        Engine.Run(0.5f); Assert.Equal(1f, b.color.a, 2); Assert.Equal(1f, b.transform.localScale.x);
        Engine.Run(0.9f); Assert.Equal("", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void LogosDoneBeforeLoadStartsStillOpenFirstScene()
    {
        Engine.SetBuildScenes("Splash", "Cover");
        var tpl = Add<Image>("Logo", Make("Canvas").transform); tpl.gameObject.SetActive(false);
        var s = Add<SplashScreen>("Splash"); s.splashImage = tpl;
        // The three durations total 0.3 s, so the logos finish well before the scene change. The
        // load must still open Cover without logging errors.
        s.splashAnims = new[] { new SplashScreen.SplashImage { showDuration = 0.1f, keepDuration = 0.1f, hideDuration = 0.1f } };
        Engine.Run(1.2f);
        Assert.Empty(Engine.errors); Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void MainIsOnePersistentObjectWithData()
    {
        // The first call creates a GameObject named Main, and the same instance survives loading
        // Cover.
        var m = Main.Singleton();
        Assert.Same(m, GameObject.Find("Main").GetComponent<Main>());
        Go("Cover");
        Assert.Same(m, Main.Singleton());
        Assert.Equal(8, m.GetKeysBySchema("Car").Count);
    }

    [Fact]
    public void ReadsRecordsWithSavedValues()
    {
        // Saved values use keys of the form "<record>_<field>"; set before Main is read, they
        // replace the defaults. Fields with no saved value keep their defaults, such as nowcar
        // "car1" and level 2's unlockMoney of 200.
        PlayerPrefs.SetInt("UserData_money", 55); PlayerPrefs.SetInt("level3_nowStars", 2);
        var m = Main.Singleton();
        Assert.Equal(55, m.GetUserData().money); Assert.Equal("car1", m.GetUserData().nowcar);
        var l = m.GetNowLevelData(3);
        Assert.Equal("level3", l.Key); Assert.Equal(2, l.nowStars); Assert.Equal(200, m.GetNowLevelData(2).unlockMoney);
        var keys = m.GetKeysBySchema("LevelData");
        // LevelData keys come back in order, level1 through level40.
        Assert.Equal(40, keys.Count); Assert.Equal("level1", keys[0]); Assert.Equal("level40", keys[39]);
        Assert.True(m.GetGameDate().ContainsKey("scene4"));
    }

    [Fact]
    public void MissingRecordOrSchema()
    {
        var m = Main.Singleton();
        // A level past the data still gives a record keyed "level41", and it is locked. An unknown
        // schema gives null rather than an empty list.
        var l = m.GetNowLevelData(41);
        Assert.Equal("level41", l.Key); Assert.False(l.isunlcok);
        Assert.Null(m.GetKeysBySchema("Nope"));
    }

    [Fact]
    public void SavedFieldsComeBackAfterRestart()
    {
        // A fresh temp file per run keeps other runs' saves out. Calling UseFile again before
        // Engine.Reset reloads from that file, which simulates a restart.
        var f = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        PlayerPrefs.UseFile(f);
        User.money = 777; Main.Singleton().GetNowLevelData(2).isunlcok = true;
        // Set_paint_list saves the reversed order. The unlock flag set afterwards on the first
        // paint item is saved on the item itself.
        var c = Rec<GDECarData>("car2"); c.isunlcok = true; c.paint_list.Reverse(); c.Set_paint_list(); c.paint_list[0].isunlcok = true;
        // Assigning a field writes to PlayerPrefs at once, with no separate save call.
        Assert.Equal(777, PlayerPrefs.GetInt("UserData_money"));
        PlayerPrefs.UseFile(f); Engine.Reset();
        Assert.Equal(777, User.money); Assert.True(Main.Singleton().GetNowLevelData(2).isunlcok);
        c = Rec<GDECarData>("car2");
        Assert.True(c.isunlcok); Assert.Equal("car2_Paint5", c.paint_list[0].Key); Assert.True(c.paint_list[0].isunlcok);
        File.Delete(f);
    }

    [Fact]
    public void ResetRestoresDefaults()
    {
        // Reset_money restores the default of 2000 and saves it, so a fresh read of User also sees
        // 2000.
        var u = User; u.money = 5; u.Reset_money();
        Assert.Equal(2000, u.money); Assert.Equal(2000, User.money);
        var c = Rec<GDECarData>("car2"); c.isunlcok = true; c.nowLevel = 3; c.paint_list.Reverse(); c.Set_paint_list();
        // ResetAll clears the car's fields and also restores the saved paint order, so a fresh
        // read starts with car2_Paint1 again.
        c.ResetAll();
        Assert.False(c.isunlcok); Assert.Equal(0, c.nowLevel);
        c = Rec<GDECarData>("car2");
        Assert.False(c.isunlcok); Assert.Equal("car2_Paint1", c.paint_list[0].Key);
        var l = Main.Singleton().GetNowLevelData(2); l.isunlcok = true; l.Reset_isunlcok();
        Assert.False(l.isunlcok); Assert.False(Main.Singleton().GetNowLevelData(2).isunlcok);
        // ResetAll on a paint item restores its default price of 350 both in memory and in the
        // saved data.
        var it = c.paint_list[1]; it.isunlcok = true; it.money = 1; it.ResetAll();
        Assert.False(it.isunlcok); Assert.Equal(350, it.money); Assert.Equal(350, Rec<GDECarData>("car2").paint_list[1].money);
    }

    [Fact]
    public void LoadSceneGoesThroughLoadingScreen()
    {
        Go("Cover");
        // LoadScene records the target in Loading.loadName but opens the Loading scene only after
        // about a second. ChangeScene.lastSceneName keeps the scene that was left.
        Loading.LoadScene("Garage", "Loading");
        Assert.Equal("Garage", Loading.loadName);
        Engine.Run(0.9f); Assert.Equal("Cover", Scene);
        Engine.Run(0.2f); Assert.Equal("Loading", Scene); Assert.Equal("Cover", ChangeScene.lastSceneName);
    }

    [Fact]
    public void LoadsTargetWithProgressBar()
    {
        // timeScale starts at 0 so the test can check that Loading sets it back to 1 on start.
        Go("Loading"); Time.timeScale = 0; Loading.loadName = "Garage";
        var l = Ld(); Engine.Step();
        Assert.Equal(1f, Time.timeScale); Assert.True(l.NormalTips.activeSelf); Assert.False(l.freeTips.gameObject.activeSelf);
        // For about the first second the bar stays at 0 and nothing loads. At 1.03 s it is partly
        // filled. By 1.23 s Garage is open and the bar reads 1.
        Engine.Run(0.99f); Assert.Equal("Loading", Scene); Assert.Equal(0f, l.loading.fillAmount);
        Engine.Run(0.04f); Assert.InRange(l.loading.fillAmount, 0.2f, 0.8f);
        Engine.Run(0.2f); Assert.Equal("Garage", Scene); Assert.Equal(1f, l.loading.fillAmount);
    }

    [Fact]
    public void FreeModeTipsAndTimedBar()
    {
        // In free mode the free tip text is shown in place of NormalTips, and the asynchronous
        // load still finishes by 1.5 s.
        PlayerPrefs.SetInt(Mi.IsFreeMode, 1); Loading.loadName = "ingameDay";
        var l = Ld(); Engine.Step();
        Assert.Equal("last", l.freeTips.text); Assert.False(l.NormalTips.activeSelf); Assert.True(l.freeTips.gameObject.activeSelf);
        Engine.Run(1.5f); Assert.Equal("ingameDay", Scene);
        Loading.loadName = "Garage";
        // With async off and keep 2, the bar is time-driven: 1 s of 2 reads about 0.5. The scene
        // changes only between 2.0 s and 2.4 s. With keep 1 it changes by 1.6 s.
        l = Ld(false, 2); Engine.Run(1f);
        Assert.Equal(0.5f, l.loading.fillAmount, 1); Assert.Equal("ingameDay", Scene);
        Engine.Run(1.4f); Assert.Equal("Garage", Scene);
        Loading.loadName = "ingameDay";
        Ld(false, 1); Engine.Run(1.6f); Assert.Equal("ingameDay", Scene);
    }

    [Fact]
    public void GaugeFollowsLoadingAfterStart()
    {
        Loading.loadName = "Garage";
        var s = Slot(Ld(), 0.5f);
        // The gauge follows the Loading bar, which is still 0 at 0.9 s even though the 0.5 s delay
        // has passed; maxSlot is 1.
        Engine.Run(0.9f); Assert.Equal(0f, s.targetPercent); Assert.Equal(1f, s.maxSlot);
        Engine.Run(0.3f); Assert.Equal("Garage", Scene); Assert.Equal(1f, s.targetPercent);
    }

    [Fact]
    public void DelayHoldsOnlyAsyncGauge()
    {
        Loading.loadName = "Garage";
        // With asynchronous loading, a 5 s delay holds the gauge at 0 past the end of the load. A
        // timed Loading is followed at once despite the same delay, giving 0.5 after 1 s of 2.
        var s = Slot(Ld(), 5);
        Engine.Run(1.3f); Assert.Equal("Garage", Scene); Assert.Equal(0f, s.targetPercent);
        s = Slot(Ld(false, 2), 5);
        Engine.Run(1f); Assert.Equal(0.5f, s.targetPercent, 1);
    }

    [Fact]
    public void PlaysSceneMusicAfterDelay()
    {
        var pc = MasterAudio.OnlyPlaylistController;
        Add<BGMStayCtrl>("BGM"); Engine.Run(0.06f);
        // Music is still stopped 0.06 s after BGMStayCtrl is added and plays by 0.16 s. The
        // playlist defaults to "Cover".
        Assert.Equal(PlaylistController.PlaylistStates.Stopped, pc.PlaylistState);
        Engine.Run(0.1f);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, pc.PlaylistState); Assert.Equal("Cover", pc.PlaylistName);
    }

    [Fact]
    public void OtherPlaylistIsReplaced()
    {
        // A playlist already playing under another name is swapped for MusicName.
        MasterAudio.StartPlaylist("Garage");
        Add<BGMStayCtrl>("BGM").MusicName = "Night"; Engine.Run(0.2f);
        Assert.Equal("Night", MasterAudio.OnlyPlaylistController.PlaylistName);
    }

    /// <summary>
    /// Registers an object as the "ExitGame" resource and makes sure Main exists before any key is
    /// pressed.
    /// </summary>
    static void ExitPrefab() { Resources.Register("ExitGame", Add<ExitGame>("ExitGame").gameObject); Main.Singleton(); }

    [Fact]
    public void EscapeOpensExitPrompt()
    {
        ExitPrefab(); Go("Cover"); Esc();
        Assert.NotNull(GameObject.Find("ExitGame").GetComponent<ExitGame>());
    }

    [Fact]
    public void NoPromptInGameOrLoadingOrTwice()
    {
        ExitPrefab();
        // Escape opens nothing in ingameDay or Loading. A second press in Cover adds no second
        // prompt. After No closes it, the next press opens a new one.
        Go("ingameDay"); Esc(); Assert.Null(GameObject.Find("ExitGame"));
        Go("Loading"); Esc(); Assert.Null(GameObject.Find("ExitGame"));
        Go("Cover"); Esc(); Esc();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<ExitGame>());
        // The step lets the prompt's destruction take effect before Escape is tested again.
        GameObject.Find("ExitGame").GetComponent<ExitGame>().No(); Engine.Step(); Esc();
        Assert.NotNull(GameObject.Find("ExitGame"));
    }

    [Fact]
    public void YesQuitsNoCloses()
    {
        var e = Add<ExitGame>("ExitGame");
        e.Yes(); Assert.True(Application.quitRequested);
        // Unity's overloaded == treats a destroyed component as null, so e == null is used rather
        // than Assert.Null.
        e.No(); Engine.Step(); Assert.True(e == null);
    }

    [Fact]
    public void MoreGamesClosesPrompt()
    {
        var e = Add<ExitGame>("ExitGame");
        e.ShowMoreGame(); Engine.Step();
        // ShowMoreGame asks the MoreGamesManager singleton exactly once and closes the prompt.
        Assert.Equal(1, ZenmerexGames.Common.Singleton<MoreGamesManager>.GetInstance().shownCount); Assert.True(e == null);
    }

    [Fact]
    public void ScreenAwakeOnlyWithFocus()
    {
        // After one step the second ScreenSleepManager is gone, so only the first reacts. The
        // screen stays awake only while focused and not paused, quitting restores the system
        // setting, and the manager survives loading Cover.
        var a = Add<ScreenSleepManager>("A").gameObject; var b = Add<ScreenSleepManager>("B"); Engine.Step();
        Assert.True(b == null);
        a.SendMessage("OnApplicationFocus", true); Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        a.SendMessage("OnApplicationPause", true); Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        a.SendMessage("OnApplicationPause", false); Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        a.SendMessage("OnApplicationFocus", false); Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        a.SendMessage("OnApplicationFocus", true); a.SendMessage("OnApplicationQuit");
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        Go("Cover"); Assert.True(a != null);
    }

    [Fact]
    public void LowersResolutionToDesignSize()
    {
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        Add<SetScreen>("Screen");
        // Worked example: 1920 × 768 / 1080 ≈ 1365.3. Adding the component gives 1364 × 768, and
        // the next test shows one more Set giving 1365.
        Assert.Equal(1364, Screen.width); Assert.Equal(768, Screen.height);
    }

    [Fact]
    public void ParityTogglesAndOtherModes()
    {
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        Add<SetScreen>("A").Set(); Assert.Equal(1365, Screen.width);
        // The current height of 600 is already below 768, so the width of 1000 is left as it was.
        Screen.width = 1000; Screen.currentResolution = new Resolution { width = 1024, height = 600 };
        Add<SetScreen>("B"); Assert.Equal(1000, Screen.width);
        // SetDesignResolutionScale keeps a 5:3 ratio. A height of 720 gives 1200 wide, and a
        // height of 900 is capped to 768 and 1280 wide. DontSet leaves Screen untouched.
        var s = Off<SetScreen>("C"); s.setType = SetScreen.SetScreenType.SetDesignResolutionScale; Screen.height = 720;
        s.gameObject.SetActive(true); Assert.Equal(1200, Screen.width); Assert.Equal(720, Screen.height);
        Screen.height = 900; s.Set(); Assert.Equal(1280, Screen.width); Assert.Equal(768, Screen.height);
        s.setType = SetScreen.SetScreenType.DontSet; Screen.width = 5; s.Set(); Assert.Equal(5, Screen.width);
    }

    [Fact]
    public void KeptAcrossSceneLoad()
    {
        // The step lets Dontde start before the load. Its object survives Garage, while the plain
        // object is destroyed.
        var d = Add<Dontde>("Keep"); var o = Make("Other"); Engine.Step();
        Go("Garage");
        Assert.True(d != null); Assert.True(o == null);
    }

    [Fact]
    public void HundredBackPressesUnlockAllOnce()
    {
        Add<UnlockAll>("Unlock");
        // The first 99 presses change nothing, and the 100th grants 999999999 money and unlocks
        // level 40. A later press does not grant it again, so money stays at 5.
        for (int i = 0; i < 99; i++) Esc();
        Assert.Equal(2000, User.money);
        Esc();
        Assert.Equal(999999999, User.money); Assert.True(Main.Singleton().GetNowLevelData(40).isunlcok);
        User.money = 5; Esc();
        Assert.Equal(5, User.money);
    }

    [Fact]
    public void CoverShowsMenu()
    {
        // A saved MixerVolume of 0 turns the sound toggle off while music stays on. Free mode
        // starts locked. With isfirstgame at its default a Road clone appears; the next test
        // clears it and none appears.
        PersistentAudioSettings.MixerVolume = 0;
        var c = MakeCover(); Engine.Run(0.5f);
        Assert.True(c.LockFreemodeImage.activeSelf); Assert.False(c.nomalFreemodeImage.activeSelf);
        Assert.NotNull(GameObject.Find("Road(Clone)")); Assert.Equal(1f, Sc("Cover"));
        Assert.False(c.sound.isOn); Assert.True(c.music.isOn);
    }

    [Fact]
    public void FreeModeUnlockByPurchaseOrStars()
    {
        Main.Singleton().isfirstgame = false; PlayerPrefs.SetInt(Mi.FreeModeIsUnLock, 1);
        var c = MakeCover();
        Assert.True(c.nomalFreemodeImage.activeSelf); Assert.False(c.LockFreemodeImage.activeSelf);
        Assert.Null(GameObject.Find("Road(Clone)"));
        // Without the purchase flag, 3 stars on each of levels 1 to 10 unlock free mode. Lowering
        // level1 to 2 stars locks it again.
        PlayerPrefs.SetInt(Mi.FreeModeIsUnLock, 0);
        for (int i = 1; i <= 10; i++) PlayerPrefs.SetInt("level" + i + "_nowStars", 3);
        c.CheckFreeModeIsUnlock(); Assert.True(c.nomalFreemodeImage.activeSelf);
        PlayerPrefs.SetInt("level1_nowStars", 2);
        c.CheckFreeModeIsUnlock(); Assert.True(c.LockFreemodeImage.activeSelf); Assert.False(c.nomalFreemodeImage.activeSelf);
    }

    [Fact]
    public void TogglesSwitchSoundAndMusic()
    {
        var c = MakeCover();
        // Turning sound off zeroes MixerVolume and turning music off zeroes MusicVolume. Turning
        // sound back on restores the mixer to 1 and leaves music at 0.
        c.sound.onValueChanged.AddListener(c.OnSound); c.music.onValueChanged.AddListener(c.OnMusic);
        c.sound.isOn = false; c.music.isOn = false;
        Assert.Equal(0f, PersistentAudioSettings.MixerVolume); Assert.Equal(0f, PersistentAudioSettings.MusicVolume);
        c.sound.isOn = true;
        Assert.Equal(1f, PersistentAudioSettings.MixerVolume); Assert.Equal(0f, PersistentAudioSettings.MusicVolume);
    }

    [Fact]
    public void SettingPanelOpensAndCloses()
    {
        var c = MakeCover();
        // OnSetting toggles the panel. OnCloseSetting called right after opening leaves it hidden,
        // and the next OnSetting shows it again.
        c.OnSetting(); Engine.Run(0.5f); Assert.Equal(1f, Sc("Setting"));
        c.OnSetting(); Engine.Run(0.5f); Assert.Equal(0f, Sc("Setting"));
        c.OnSetting(); c.OnCloseSetting(); Engine.Run(0.5f); Assert.Equal(0f, Sc("Setting"));
        c.OnSetting(); Engine.Run(0.5f); Assert.Equal(1f, Sc("Setting"));
    }

    [Fact]
    public void HelpOpensHelpScene()
    {
        Go("Cover"); MakeCover().OnHelp(); Engine.Run(1.1f);
        Assert.Equal("Help", Scene);
    }

    [Fact]
    public void FirstStoryRunGoesToLevelOne()
    {
        // With no FristTime saved, the first story run loads ingameDay through Loading at level 1,
        // whatever nowlevel was. It leaves free mode and saves FristTime as 1.
        PlayerPrefs.SetInt(Mi.IsFreeMode, 1); User.nowlevel = 7;
        MakeCover().OnPlayer(); Engine.Run(1.1f);
        Assert.Equal("Loading", Scene); Assert.Equal("ingameDay", Loading.loadName); Assert.Equal(1, User.nowlevel);
        Assert.False(Mi.IsInFreeMode()); Assert.Equal(1, PlayerPrefs.GetInt("FristTime")); Assert.False(Main.Singleton().isfirstgame);
    }

    [Fact]
    public void LaterStoryRunGoesToGarage()
    {
        // Once FristTime is saved, the story goes to Garage and nowlevel is kept.
        PlayerPrefs.SetInt("FristTime", 1); User.nowlevel = 7;
        MakeCover().OnPlayer();
        Assert.Equal("Garage", Loading.loadName); Assert.Equal(7, User.nowlevel); Assert.False(Main.Singleton().isfirstgame);
    }

    [Fact]
    public void FreeModeEntersGarage()
    {
        // Entering free mode marks it active and saves both HaveEnteredFreeMode and FirstFree.
        // isFirstFree is true only on this first entry.
        PlayerPrefs.SetInt(Mi.FreeModeIsUnLock, 1);
        MakeCover().OnFreeMode(); Engine.Run(1.1f);
        Assert.Equal("Loading", Scene); Assert.Equal("Garage", Loading.loadName);
        Assert.True(Mi.IsInFreeMode()); Assert.Equal(1, PlayerPrefs.GetInt(Mi.HaveEnteredFreeMode));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstFree")); Assert.True(Main.Singleton().isFirstFree);
    }

    [Fact]
    public void LaterEntryAndLockedPanel()
    {
        PlayerPrefs.SetInt(Mi.FreeModeIsUnLock, 1); PlayerPrefs.SetInt("FirstFree", 1);
        var c = MakeCover(); c.OnFreeMode();
        Assert.False(Main.Singleton().isFirstFree); Assert.True(Mi.IsInFreeMode());
        // While locked, OnFreeMode shows FreeModePanel and changes neither loadName nor the mode.
        // HideFreePanel hides the panel again.
        PlayerPrefs.SetInt(Mi.FreeModeIsUnLock, 0); PlayerPrefs.SetInt(Mi.IsFreeMode, 0); Loading.loadName = "x";
        c.OnFreeMode(); Engine.Run(0.5f);
        Assert.Equal(1f, Sc("FreeModePanel")); Assert.Equal("x", Loading.loadName); Assert.False(Mi.IsInFreeMode());
        c.HideFreePanel(); Engine.Run(0.5f); Assert.Equal(0f, Sc("FreeModePanel"));
    }

    [Fact]
    public void HelpShowsAndNavigates()
    {
        Tw("Help", true); var h = Add<HelpCtrl>("Ctrl");
        Engine.Run(0.5f); Assert.Equal(1f, Sc("Help"));
        // After OnBack, the OnNext that follows does not redirect, and Cover opens. A fresh
        // HelpCtrl's OnNext opens SceneSelect after about a second.
        h.OnBack(); h.OnNext(); Engine.Run(2.1f);
        Assert.Equal("Cover", Scene);
        Add<HelpCtrl>("Ctrl").OnNext(); Engine.Run(1.1f);
        Assert.Equal("SceneSelect", Scene);
    }

    [Fact]
    public void DayNightStartsSavedAndToggles()
    {
        // A saved night setting starts the DayTime tween hidden. Toggling saves isDayTime true and
        // shows it.
        User.isDayTime = false; Tw("DayTime");
        var d = Add<DayAndNightSelect>("DN"); Engine.Step();
        Assert.Equal(0f, Sc("DayTime"));
        d.ToggleDayAndNight(); Engine.Run(0.5f);
        Assert.True(User.isDayTime); Assert.Equal(1f, Sc("DayTime"));
    }

    [Fact]
    public void ToggleIgnoredWhileTweening()
    {
        var t = Tw("DayTime"); var d = Add<DayAndNightSelect>("DN"); Engine.Step();
        // Two toggles in the same frame leave isDayTime false and the tween hidden.
        d.ToggleDayAndNight(); d.ToggleDayAndNight();
        Assert.False(User.isDayTime); Assert.False(t.isShow);
    }

    [Fact]
    public void ControlSchemeChoiceSaved()
    {
        // With nothing saved, mark 0 is shown. Choose3 saves CtrlType 2 and moves the mark to
        // index 2, and a new CtrlChoose restores that mark from the saved value.
        var c = Off<CtrlChoose>("Ctrl"); c.yess = new[] { Make("0"), Make("1"), Make("2") }; c.gameObject.SetActive(true);
        Engine.Step(); Assert.True(c.yess[0].activeSelf); Assert.False(c.yess[1].activeSelf);
        c.Choose3(); Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        Assert.True(c.yess[2].activeSelf); Assert.False(c.yess[0].activeSelf);
        var d = Add<CtrlChoose>("Ctrl2"); d.yess = c.yess; c.yess[2].SetActive(false); Engine.Step();
        Assert.True(c.yess[2].activeSelf);
    }

    [Fact]
    public void HeadlightSettingFlips()
    {
        var b = Add<LightButton>("Light"); b.freash = Make("Mark").transform;
        // Init shows OpenLight as the mark's scale, 0 or 1. Each Click flips the saved value and
        // the scale together.
        b.Init(); Assert.Equal(0f, b.freash.localScale.x);
        b.Click(); Assert.Equal(1, PlayerPrefs.GetInt("OpenLight")); Assert.Equal(1f, b.freash.localScale.x);
        b.Click(); Assert.Equal(0, PlayerPrefs.GetInt("OpenLight")); Assert.Equal(0f, b.freash.localScale.x);
        PlayerPrefs.SetInt("OpenLight", 1); b.Init(); Assert.Equal(1f, b.freash.localScale.x);
    }

    [Fact]
    public void ShowsStarTotal()
    {
        PlayerPrefs.SetInt("level1_nowStars", 3); PlayerPrefs.SetInt("level7_nowStars", 2);
        var s = Add<StarsShow>("Stars"); s.showStars = Add<Text>("T"); Engine.Step();
        // Stars are summed over the levels, 3 + 2 = 5, and shown against 36.
        Assert.Equal("5/36", s.showStars.text);
    }

    /// <summary>
    /// Builds a looping AudioSource that is already playing, so the checks below have something to
    /// silence.
    /// </summary>
    static AudioSource Src() { var a = Add<AudioSource>("Src"); a.loop = true; a.Play(); return a; }

    [Fact]
    public void SilencesSourceWhenSoundOff()
    {
        PersistentAudioSettings.MixerVolume = 0;
        var a = Src(); a.gameObject.AddComponent<SoundVolumeCheck>().targetAudioSource = a; Engine.Step();
        // With MixerVolume 0 at start, the targeted source is stopped, muted, unlooped and given a
        // maxDistance of 0.
        Assert.False(a.isPlaying); Assert.True(a.mute); Assert.False(a.loop); Assert.Equal(0f, a.maxDistance);
    }

    [Fact]
    public void SourceKeptWhileSoundOnOrUnset()
    {
        // targetAudioSource is left unset, yet the check still acts on the AudioSource of its own
        // object. While volume is 1 it leaves the source playing; at 0 it mutes it.
        var a = Src(); var s = a.gameObject.AddComponent<SoundVolumeCheck>(); Engine.Step();
        PersistentAudioSettings.MixerVolume = 1; s.CheckAudioSoundVolume();
        Assert.True(a.isPlaying); Assert.False(a.mute); Assert.True(a.loop);
        PersistentAudioSettings.MixerVolume = 0; s.CheckAudioSoundVolume(); Assert.True(a.mute);
    }
}
