/*
 * Tests UI and small visual behaviours by building objects, stepping or running the engine and
 * checking scale, colour, text, sprite names and positions. They cover press-scaled buttons at
 * zero time scale, tab buttons, eased and instant gauges with warnings, sprite-drawn numbers, a
 * coin counter with its reward sound, rotating tips, frame animations, page dots, a drag carousel,
 * an enlarged scrollbar handle, draw order by depth, transform tracking, unlock pops, minimap
 * pins, outlines, skybox rotation, colour cycles, lamp culling, focus raycasts and delayed
 * removal. Small helpers at the top build pointer events and compare colours loosely.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class UiTests : GameTest
{
    static Sprite Sp(string n) => new Sprite { name = n };
    /// <summary>
    /// The event has a horizontal drag delta dx and a screen position (x, y), and is always marked
    /// as dragging; no EventSystem is passed.
    /// </summary>
    static PointerEventData Ev(float dx = 0, float x = 0, float y = 0) => new PointerEventData(null) { delta = new Vector2(dx, 0), position = new Vector2(x, y), dragging = true };
    /// <summary>
    /// Colours count as near when their summed r, g and b differences are under 0.1, ignoring
    /// alpha. Example: (0.5, 0, 0) against (0.55, 0, 0.02) sums to 0.07 and passes.
    /// </summary>
    static bool Near(Color a, Color b) => Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) < 0.1f;

    [Fact]
    public void ButtonGrowsWhilePressedEvenPaused()
    {
        // The time scale is 0, yet 0.4 s of pressing takes the reading to 1.1, so the tween must
        // run on unscaled time.
        var b = Add<ButtonScaleTween>("Btn"); Time.timeScale = 0;
        b.OnPointerDown(Ev()); Engine.Run(0.4f);
        Assert.Equal(1.1f, Sc(b), 3);
        b.OnPointerUp(Ev()); Engine.Run(0.4f);
        Assert.Equal(1f, Sc(b), 3);
        // Leaving the button while it is held returns it to 1, as releasing does.
        b.OnPointerDown(Ev()); Engine.Run(0.4f); b.OnPointerExit(Ev()); Engine.Run(0.4f);
        Assert.Equal(1f, Sc(b), 3);
    }

    [Fact]
    public void TabButtonShowsChosenAndRedDot()
    {
        var t = Add<Image>("Tab").gameObject.AddComponent<ThreeStateButton>();
        // hideNomalImage makes the chosen state clear the tab's own Image colour.
        t.selectedObj = Make("Sel"); t.redPoint = Add<Image>("Red"); t.hideNomalImage = true;
        t.SetChoosed(true);
        Assert.True(t.selectedObj.activeSelf); Assert.False(t.redPoint.enabled); Assert.Equal(Color.clear, t.GetComponent<Image>().color);
        t.SetChoosed(false);
        Assert.False(t.selectedObj.activeSelf); Assert.True(t.redPoint.enabled); Assert.Equal(Color.white, t.GetComponent<Image>().color);
        // SetResPoint and SetLight act on the red dot's GameObject active flag, while SetChoosed
        // sets the Image component's enabled flag.
        t.SetResPoint(false); Assert.False(t.redPoint.gameObject.activeSelf);
        t.SetLight(true); Assert.True(t.redPoint.gameObject.activeSelf);
    }

    static ImageSlot Gauge()
    {
        // Init(100, 80) gives a maximum of 100 and a target of 80. The warning band covers fill
        // 0.8 to 1.
        var s = Add<ImageSlot>("Gauge"); s.text = Add<Text>("T"); s.currentImage = Add<Image>("Fill");
        s.warningImage = Add<Image>("Warn"); s.warningFillValue = new Vector2(0.8f, 1f); s.warningTween = Tw("warn", true);
        s.Init(100, 80); return s;
    }

    [Fact]
    public void GaugeEasesToValueAndWarnsNearFull()
    {
        // maxDelataSpeed 1 lets fill rise about 1 per second. After 0.2 s it is near 0.2, inside
        // 0.1 to 0.3, and it reaches 0.5 by 0.6 s.
        var s = Gauge(); s.maxDelataSpeed = 1; Engine.Step();
        s.FreshInfo(50); Engine.Run(0.2f);
        Assert.InRange(s.currentImage.fillAmount, 0.1f, 0.3f);
        Engine.Run(0.4f);
        // The text reads value/target plus t. Fill 0.5 lies below the 0.8 band, so the warning
        // image reads 0.
        Assert.Equal(0.5f, s.currentImage.fillAmount, 3); Assert.Equal("50/80t", s.text.text); Assert.Equal(0f, Sc(s.warningImage));
        // At a fast rate, value 90 gives fill 0.9, inside the band. The warning image reads 1 at
        // once, but the tween reads 0 at 0.1 s and 1 only by 0.6 s.
        s.maxDelataSpeed = 100; s.FreshInfo(90); Engine.Run(0.1f);
        Assert.Equal(1f, Sc(s.warningImage)); Assert.Equal(0f, Sc(s.warningTween));
        Engine.Run(0.5f);
        Assert.Equal(1f, Sc(s.warningTween));
        s.targetPoleImage = Add<Image>("TargetPole"); s.currentPoleImage = Add<Image>("Pole"); s.targetPoleEndLocalPosition = new Vector3(100, 0, 0);
        // The target pole lands at 80 / 100 of the end x 100, which is 80. The current pole starts
        // at 0.
        s.Init(100, 80);
        Assert.Equal(80f, s.targetPoleImage.rectTransform.localPosition.x, 3); Assert.Equal(0f, s.currentPoleImage.rectTransform.localPosition.x, 3);
    }

    [Fact]
    public void WarnsAfterTwoSecondsOnLevelTwo_HidesWarningOutsideRange()
    {
        User.nowlevel = 2;
        var s = Gauge(); Engine.Step();
        // 150 is above the maximum of 100, so fill holds at 1. On level 2 the tween still reads 0
        // at 1.5 s and 1 by 2.5 s.
        s.FreshInfo(150); Engine.Run(1.5f);
        Assert.Equal(1f, s.currentImage.fillAmount); Assert.Equal(1f, Sc(s.warningImage)); Assert.Equal(0f, Sc(s.warningTween));
        Engine.Run(1f);
        Assert.Equal(1f, Sc(s.warningTween));
        // Fill 0.1 lies outside the 0.8 to 1 band, so the warning hides.
        s.FreshInfo(10); Engine.Run(0.1f);
        Assert.Equal(0f, Sc(s.warningImage));
    }

    [Fact]
    public void InstantGaugeSetsTextFillAndWarning()
    {
        // integeter makes the text drop the fraction, so 12.7 shows as 12.
        var s = Add<ImageSlot1>("Gauge"); s.text = Add<Text>("T"); s.currentImage = Add<Image>("Fill"); s.integeter = true;
        s.warningImage = Add<Image>("Warn"); s.warningFillValue = new Vector2(0.8f, 1f);
        s.targetPoleImage = Add<Image>("TargetPole"); s.currentPoleImage = Add<Image>("Pole"); s.targetPoleEndLocalPosition = new Vector3(120, 0, 0);
        s.Init(120, 30); Assert.Equal("0/30t", s.text.text); Assert.Equal(0f, s.currentPercent);
        // The target pole is at 30 / 120 of the end x 120, which is 30.
        Assert.Equal(30f, s.targetPoleImage.rectTransform.localPosition.x, 3); Assert.Equal(0f, s.currentPoleImage.rectTransform.localPosition.x, 3);
        s.FreshInfo(12.7f);
        // Fill is set at once, without easing: 12.7 / 120 ≈ 0.106.
        Assert.Equal("12/30t", s.text.text); Assert.Equal(12.7f / 120, s.currentImage.fillAmount, 4);
        Engine.Step(); Assert.Equal(0f, Sc(s.warningImage));
        // 110 / 120 ≈ 0.917 falls inside the 0.8 to 1 band, so the warning shows after one step.
        s.FreshInfo(110); Engine.Step(); Assert.Equal(1f, Sc(s.warningImage));
    }

    static ImageNumberFont Font(bool right)
    {
        var d = Add<ImageNumberFontData>("Data");
        // Each digit sprite is named after its digit, so reading the sprite names back gives the
        // text shown.
        d.numberSpriteArray = new List<Sprite>(Array.ConvertAll("0123456789".ToCharArray(), c => Sp(c.ToString())));
        d.dotSpriteArray = new List<Sprite> { Sp(".") }; d.dollarSpriteArray = new List<Sprite> { Sp("$") };
        var f = Add<ImageNumberFont>("Num"); f.fontData = d; f.fillinfoFromRight = right;
        // Five slots, each with an Image and a minimum width of 30, are created before GetItems
        // runs.
        for (int i = 0; i < 5; i++) { var e = Make("E", f.transform); Add<Image>("I", e.transform); e.AddComponent<LayoutElement>().minWidth = 30; }
        f.GetItems(); return f;
    }
    static string Drawn(ImageNumberFont f)
    {
        string s = "";
        // Sprite names of the active slots are joined in child order, which reads back the drawn
        // string.
        for (int i = 0; i < f.elements.Length; i++) if (f.elements[i].activeSelf) s += f.elementImages[i].sprite.name;
        return s;
    }

    [Fact]
    public void NumberDrawnWithDigitSpritesRightAligned()
    {
        var f = Font(true); f.limitWidth = 90;
        f.SetText("$1.5");
        // $1.5 uses four of the five slots, and right-aligned the first slot is hidden. Four
        // glyphs of width 30 make 120, over limitWidth 90, giving a reading of 90 / 120 = 0.75.
        Assert.Equal("$1.5", Drawn(f)); Assert.False(f.elements[0].activeSelf); Assert.Equal(0.75f, Sc(f), 3);
        // Leading zeros are dropped: 0042 draws as 42.
        f.SetText("0042"); Assert.Equal("42", Drawn(f));
    }

    [Fact]
    public void LeftAlignTrimsLeadingZeros_PlainTextHidesSprites()
    {
        var f = Font(false);
        // Left-aligned, the 7 of 007 stays in slot 2, its place in the string, with both zero
        // slots hidden. A lone 0 is still drawn.
        f.SetText("007"); Assert.Equal("7", Drawn(f)); Assert.True(f.elements[2].activeSelf);
        f.SetText("0"); Assert.Equal("0", Drawn(f));
        // Once normalText is set, the number goes to that Text and no sprite slot stays active.
        f.normalText = Add<Text>("Plain"); f.SetText("42");
        Assert.Equal("42", f.normalText.text); Assert.Equal("", Drawn(f));
    }

    /// <summary>
    /// The Text is assigned between Off and On, so the counter already holds it when On is called.
    /// </summary>
    static moneyShow Counter() { var m = Off<moneyShow>("Coins"); m.text = Add<Text>("T"); return On(m); }

    [Fact]
    public void CoinCounterCountsToNewMoney()
    {
        var m = Counter(); int a = User.money;
        Assert.Equal(a.ToString(), m.text.text); Assert.Empty(MasterAudio.PlayedSounds);
        // 1 s after a gain of 1000 the count is part way. By 1.7 s it is exact, and the GetReward
        // sound has played once.
        User.money = a + 1000; Engine.Run(1f);
        Assert.InRange(int.Parse(m.text.text), a + 1, a + 999);
        Engine.Run(0.7f);
        Assert.Equal((a + 1000).ToString(), m.text.text); Assert.Equal(new[] { "GetReward" }, MasterAudio.PlayedSounds);
        User.money = a; Engine.Run(0.7f);
        // Money drops back, then the counter is turned off and on again mid-count; it still
        // settles on the current amount.
        m.gameObject.SetActive(false); Engine.Step(); m.gameObject.SetActive(true); Engine.Run(1.2f);
        Assert.Equal(a.ToString(), m.text.text);
    }

    [Fact]
    public void CoinCounterKeepsCountingWhilePaused()
    {
        // TimeManager.scale is 0, but a gain of 50 is still fully counted within 2 s.
        TimeManager.scale = 0; var m = Counter(); int a = User.money;
        User.money = a + 50; Engine.Run(2f);
        Assert.Equal((a + 50).ToString(), m.text.text);
    }

    [Fact]
    public void TipTextRotatesAndFadesIn()
    {
        var t = Add<Text>("Tip"); var c = t.gameObject.AddComponent<ChangeText>(); c.strs = new[] { "a", "b", "c" };
        // The first step shows one of strs with alpha near 0. Alpha reaches 1 by 0.6 s, and 1.5 s
        // later the next entry shows, wrapping from index 2 to 0.
        Engine.Step(); int i = Array.IndexOf(c.strs, t.text);
        Assert.True(i >= 0); Assert.True(t.color.a < 0.1f);
        Engine.Run(0.6f); Assert.Equal(1f, t.color.a); Assert.Equal(c.strs[i], t.text);
        Engine.Run(1.5f); Assert.Equal(c.strs[(i + 1) % 3], t.text);
    }

    static FrameImageAnimation Frames(int n)
    {
        // Frames switch every 0.11 s. Each frame is a child transform, and Shown reads its local x
        // scale: 1 means shown, 0 hidden.
        var a = Off<FrameImageAnimation>("Anim"); a.frameInterval = 0.11f;
        for (int i = 0; i < n; i++) a.frames.Add(Make("F" + i, a.transform).transform);
        return On(a);
    }
    static string Shown(FrameImageAnimation a) => string.Concat(a.frames.ConvertAll(f => f.localScale.x.ToString()));

    [Fact]
    public void FramesShowOneAtATime()
    {
        var a = Frames(3); Engine.Step();
        Assert.Equal("100", Shown(a));
        Engine.Run(0.1f); Assert.Equal("010", Shown(a));
        Engine.Run(0.2f); Assert.Equal("001", Shown(a));
    }

    [Fact]
    public void NoFramesDisables_RealTimeRunsWhilePaused_BadIndexHidesAll()
    {
        // With time scale 0, the game-time animation stays on frame 0 while the ignoreTimeScale
        // one advances. An animation with no frames disables itself.
        var none = Frames(0); var game = Frames(2); var real = Frames(2); real.ignoreTimeScale = true;
        Engine.Step(); Time.timeScale = 0; Engine.Run(0.1f);
        Assert.False(none.enabled); Assert.Equal("10", Shown(game)); Assert.Equal("01", Shown(real));
        // Index 5 is past the two frames, so every frame is hidden.
        game.SetFrameIndex(5); Assert.Equal("00", Shown(game));
    }

    [Fact]
    public void PageDotsMarkCurrentPage()
    {
        var sel = Add<PageSelect>("Pages"); sel.maxPage = 3; sel.nowPage = 1;
        var p = Off<PagePoint1>("Dots"); p.selector = sel; p.choosePoint = Sp("on"); p.noChoosePoint = Sp("off"); On(p);
        Engine.Run(0.15f);
        // maxPage 3 creates three dots named point0 to point2, and dot 2 sits at anchored x 20.
        Assert.Equal(3, p.transform.childCount); Assert.Equal("point2", p.points[2].name);
        Assert.Equal(20f, p.points[2].rectTransform.anchoredPosition.x);
        Assert.Equal("offonoff", string.Concat(p.points.ConvertAll(i => i.sprite.name)));
        // nowPage 1 marks the middle dot on. Setting 2 moves the mark to the last dot after one
        // step.
        sel.nowPage = 2; Engine.Step();
        Assert.Equal("offoffon", string.Concat(p.points.ConvertAll(i => i.sprite.name)));
    }

    static SelectType2 Carousel(bool loop = false, float restX = 0)
    {
        // The content rect starts at restX, with three pages and looping off unless asked.
        var s = Off<SelectType2>("Pages"); s.rectTransfrom = Make("Content").AddComponent<RectTransform>(); s.maxPage = 3; s.isLoop = loop;
        s.rectTransfrom.anchoredPosition = new Vector2(restX, 0);
        return On(s);
    }
    /// <summary>
    /// Pointer down, drag and end drag all get the same delta dx.
    /// </summary>
    static void Flick(SelectType2 s, float dx) { s.OnPointerDown(Ev(dx)); s.OnDrag(Ev(dx)); s.OnEndDrag(Ev(dx)); }

    [Fact]
    public void FlickTurnsPageAndEasesIntoPlace()
    {
        var s = Carousel(); s.showPointIndex = 0;
        // Target points lie at world x 0, 100 and 200, and one item is placed among them.
        for (int i = 0; i < 3; i++) { var p = Make("P" + i).AddComponent<RectTransform>(); p.position = new Vector3(100 * i, 0, 0); s.itemTransformTargetPoints.Add(p); }
        s.itemTransforms.Add(Make("Item").AddComponent<RectTransform>()); Engine.Step();
        s.OnPointerDown(Ev(-100)); s.OnDrag(Ev(-100));
        // A drag of -100 moves the content to -187.5, which is -100 times 1.875.
        Assert.Equal(-187.5f, s.rectTransfrom.anchoredPosition.x, 2);
        s.OnEndDrag(Ev(-100)); Assert.Equal(1, s.nowPage);
        Engine.Run(2f);
        // After 2 s on page 1, the content rests at -1280 and the item at x 200.
        Assert.Equal(-1280f, s.rectTransfrom.anchoredPosition.x, 1); Assert.Equal(200f, s.itemTransforms[0].position.x, 1);
        // While dragging, with the content at 384, the item sits at x 60.
        s.draging = true; s.rectTransfrom.anchoredPosition = new Vector2(384, 0); Engine.Step();
        Assert.Equal(60f, s.itemTransforms[0].position.x, 1);
    }

    [Fact]
    public void ClampsAtFirstPage_SlowDragKeepsPage_LoopPassesEnd()
    {
        var s = Carousel(); Engine.Step();
        // On the first page without looping, a flick to the right stays on page 0. A slow -10 drag
        // also keeps the page.
        Flick(s, 100); Assert.Equal(0, s.nowPage);
        Flick(s, -10); Assert.Equal(0, s.nowPage);
        var l = Carousel(true); Engine.Step();
        // With looping, the same flick goes on to page -1.
        Flick(l, 100); Assert.Equal(-1, l.nowPage);
        var r = Carousel(false, -1000); Engine.Step();
        // Starting at rest x -1000, a -10 flick still leaves page 0.
        Flick(r, -10); Assert.Equal(0, r.nowPage);
    }

    [Fact]
    public void BigHandleFollowsAndDrivesScrollbar()
    {
        var bar = Add<Scrollbar>("Bar"); var rt = bar.gameObject.AddComponent<RectTransform>(); rt.sizeDelta = new Vector2(300, 20);
        var h = Add<Image>("Handle", Make("Area", rt).transform); bar.handleRect = h.rectTransform; bar.value = 1;
        var a = Off<ScrollbarAdjust>("Adjust"); a.scrollbar = bar; a.scrollBarRect = rt; a.handle = h.rectTransform; On(a);
        Engine.Step();
        var c = a.targetCloneHandle;
        // The original handle is hidden and an ExpandScrollArea child is added. A clone handle
        // takes its place, at x 120 for value 1.
        Assert.False(h.enabled); Assert.NotNull(h.transform.parent.Find("ExpandScrollArea")); Assert.True(c.GetComponent<Image>().enabled);
        Assert.Equal(120f, c.anchoredPosition.x, 2);
        // A press at x -300 clamps to the left end, giving value 0 and the clone at -120.
        a.OnPointerDown(Ev(0, -300, 50)); Engine.Step();
        Assert.Equal(0f, bar.value, 3); Assert.Equal(new Vector2(-120, 0), c.anchoredPosition);
        a.OnDrag(Ev(0, 30)); Engine.Step();
        // Dragging to x 30 across the range -120 to 120 gives (30 + 120) / 240 = 0.625.
        Assert.Equal(0.625f, bar.value, 3);
        a.OnPointerUp(Ev(0, 30)); bar.value = 1; Engine.Step();
        // After release, setting the value back to 1 returns the clone to 120.
        Assert.Equal(120f, c.anchoredPosition.x, 2);
    }

    static string Order(Transform t) { string s = ""; for (int i = 0; i < t.childCount; i++) s += t.GetChild(i).name; return s; }

    [Fact]
    public void ChildrenDrawnFarthestFirst()
    {
        var p = Add<ChangeOrderByZ>("Stack");
        foreach (int z in new[] { 1, 5, 3 }) Make("z" + z, p.transform).transform.localPosition = new Vector3(0, 0, z);
        Engine.Run(0.15f);
        // Children at z 1, 5 and 3 are reordered so the largest z comes first.
        Assert.Equal("z5z3z1", Order(p.transform));
        // The last child (z1) moves to z 9 and becomes first after one step.
        p.transform.GetChild(2).localPosition = new Vector3(0, 0, 9); Engine.Step();
        Assert.Equal("z1z5z3", Order(p.transform));
    }

    [Fact]
    public void TrackerFollowsTargetOnChosenAxes()
    {
        var g = Make("Target").transform; g.position = new Vector3(10, 5, 2); g.rotation = Quaternion.Euler(0, 90, 0);
        var t = Add<TransformTrack>("Follower"); t.Reset(); t.targetTrackPositionTransform = t.targetTrackRotationTransform = g;
        // Flag (1, 0, 1) copies only x and z, so target (10, 5, 2) gives (10, 0, 2). The yaw of 90
        // is copied as well.
        t.trackPositionFlag = new Vector3(1, 0, 1);
        Engine.Step();
        Assert.Equal(new Vector3(10, 0, 2), t.transform.position); Assert.Equal(90f, t.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void LocalSpaceEasesAtSlowSpeed()
    {
        // The target is at local x 10 under a parent at x 50. In local space the follower uses 10,
        // not the world value 60.
        var g = Make("Target", Make("A").transform).transform; g.parent.position = new Vector3(50, 0, 0); g.localPosition = new Vector3(10, 0, 0);
        var t = Add<TransformTrack>("Follower", Make("B").transform); t.Reset();
        t.targetTrackPositionTransform = g; t.trackPositionUseLocalSpace = true; t.positionLerpSpeed = 10;
        // At lerp speed 10 the first step covers a fifth of the way (2 of 10), and 2 s reaches 10.
        Engine.Step(); Assert.Equal(2f, t.transform.localPosition.x, 3);
        Engine.Run(2f); Assert.Equal(10f, t.transform.localPosition.x, 2);
    }

    [Fact]
    public void UnlockIconsPopAndSpringBack()
    {
        var u = Off<UnlockAnimate>("Unlock"); u.list = new Transform[3];
        // All three icons start at 2.
        for (int i = 0; i < 3; i++) { u.list[i] = Make("I" + i).transform; u.list[i].localScale = Vector3.one * 2; }
        On(u); Engine.Step(); u.shake(); Engine.Step();
        // Right after shake the first icon still reads 2 while the others read 1. The first falls
        // below 1.5 within 0.1 s, and by 0.7 s the first two are back at 2.
        Assert.Equal(2f, Sc(u.list[0])); Assert.Equal(1f, Sc(u.list[1])); Assert.Equal(1f, Sc(u.list[2]));
        Engine.Run(0.1f); Assert.True(Sc(u.list[0]) < 1.5f);
        Engine.Run(0.6f); Assert.Equal(2f, Sc(u.list[0]), 3); Assert.Equal(2f, Sc(u.list[1]), 3);
    }

    static MiniMapPoint Point(string n, Vector3 at)
    {
        // Makes a Target-type minimap point whose icon Image sits at the given position.
        var p = Off<MiniMapPoint>(n); p.type = MiniMapPoint.MiniPointType.Target; p.inMiniMapUI = Add<Image>("Icon"); p.inMiniMapUI.transform.position = at;
        return On(p);
    }

    [Fact]
    public void PinFollowsMatchingMinimapIcon()
    {
        Add<MiniMap>("Map"); var a = Point("TargetA", new Vector3(50, 60, 0)); Point("TargetB", Vector3.one);
        // keyWord A matches TargetA but not TargetB, and alwayTrack keeps the pin following.
        var pin = Off<MiniMapPointTrack>("Pin"); pin.keyWord = "A"; pin.targetMapType = MiniMapPoint.MiniPointType.Target; pin.alwayTrack = true;
        pin.currentTransform = pin.gameObject.AddComponent<RectTransform>(); pin.transform.position = new Vector3(0, 0, 5); On(pin);
        Engine.Step();
        // The pin takes the icon's x and y and keeps its own z of 5, then follows the icon when it
        // moves.
        Assert.Equal(new Vector3(50, 60, 5), pin.transform.position);
        a.inMiniMapUI.transform.position = new Vector3(70, 80, 0); Engine.Step();
        Assert.Equal(new Vector3(70, 80, 5), pin.transform.position);
    }

    [Fact]
    public void MissingMapOrPartsDoNothing()
    {
        // No MiniMap exists, and the tab has no red dot or Image. The pin keeps its position,
        // selection still works, and no errors are logged.
        var pin = Add<MiniMapPointTrack>("Pin"); pin.transform.position = new Vector3(1, 2, 3);
        var tab = Add<ThreeStateButton>("Tab"); tab.selectedObj = Make("Sel");
        Engine.Step(); tab.SetChoosed(true); tab.SetResPoint(true);
        Assert.Equal(new Vector3(1, 2, 3), pin.transform.position); Assert.True(tab.selectedObj.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void OutlinesAddCopiesInEffectColour()
    {
        var t = Add<Text>("Label"); t.text = "A"; t.resizeTextForBestFit = true; t.resizeTextMaxSize = 41; t.cachedTextGenerator.fontSizeUsedForBestFit = 20;
        var o = t.gameObject.AddComponent<BestFitOutline>(); o.effectDistance = new Vector2(2, 2); o.effectColor = Color.red;
        var v = t.vertices;
        // One glyph has 4 vertices; 20 means four outline copies plus the original. The copies
        // come first: v[0] is v[16] moved by (1, 1), in red.
        Assert.Equal(20, v.Count); Assert.Equal(v[16].position + new Vector3(1, 1, 0), v[0].position); Assert.Equal(255, v[0].color.r);
        var n = Add<Text>("Label2"); n.text = "A"; var no = n.gameObject.AddComponent<NicerOutline>();
        // NicerOutline gives one glyph 36 vertices, nine sets of 4.
        Assert.Equal(36, n.vertices.Count);
        int d = n.verticesDirtyCount;
        // Setting (1, -1) does not mark the vertices dirty.
        no.effectDistance = new Vector2(1, -1); Assert.Equal(d, n.verticesDirtyCount);
        no.effectDistance = new Vector2(900, -1); no.effectColor = Color.blue;
        // x 900 is stored as 600. The distance and colour changes together mark the vertices dirty
        // twice.
        Assert.Equal(600f, no.effectDistance.x); Assert.Equal(d + 2, n.verticesDirtyCount);
    }

    [Fact]
    public void SkyboxSpinsOnRealTimeAndIsRestored()
    {
        var m = new Material(); m.SetFloat("_Rotation", 30);
        var s = Off<SkyBoxRotation>("Sky"); s.skyBoxMaterial = m; On(s);
        // With time scale 0, the rotation still gains 5 in 1 s, wrapped into 0 to 360.
        Engine.Step(); float r = m.GetFloat("_Rotation");
        Time.timeScale = 0; Engine.Run(1f);
        Assert.Equal(Mathf.Repeat(r + 5, 360), m.GetFloat("_Rotation"), 2);
        // Destroying the object puts the material back to its starting 30.
        Object.Destroy(s.gameObject); Engine.Step();
        Assert.Equal(30f, m.GetFloat("_Rotation"));
    }

    [Fact]
    public void DoorCyclesRedGreenYellow()
    {
        var r = Add<MeshRenderer>("Door"); r.gameObject.AddComponent<ColorDoor>(); Engine.Step();
        var m = r.material;
        // Every 0.3 s the door colour moves through red, green and yellow and back to red, each at
        // half brightness.
        foreach (var c in new[] { Color.red, Color.green, Color.yellow, Color.red }) { Engine.Run(0.3f); Assert.True(Near(c * 0.5f, m.color)); }
    }

    [Fact]
    public void LightCyclesAndReturns()
    {
        var l = Add<Light>("Lamp"); l.gameObject.AddComponent<LightChange>(); Engine.Step();
        // Every 0.5 s the light goes red, green, blue, then back through green to red.
        foreach (var c in new[] { Color.red, Color.green, Color.blue, Color.green, Color.red }) { Engine.Run(0.5f); Assert.True(Near(c, l.color)); }
    }

    [Fact]
    public void SignPulsesToHalfWhiteAndBack()
    {
        var p = Add<MeshRenderer>("Sign").gameObject.AddComponent<Pai>(); Engine.Step();
        // The sign reaches half white at 0.8 s and full white again by 1.6 s.
        Engine.Run(0.8f); Assert.True(Near(Color.white * 0.5f, p.mat.color));
        Engine.Run(0.8f); Assert.True(Near(Color.white, p.mat.color));
    }

    [Fact]
    public void LampProjectorOnlyWhileVisible()
    {
        var l = Off<LampCull>("Lamp"); l.light = Add<Projector>("P"); On(l); Engine.Step();
        // The projector starts off and then follows the visibility messages.
        Assert.False(l.light.enabled);
        l.SendMessage("OnBecameVisible"); Assert.True(l.light.enabled);
        l.SendMessage("OnBecameInvisible"); Assert.False(l.light.enabled);
    }

    [Fact]
    public void FocusMovesToRayHitAndStaysOnMiss()
    {
        var d = Off<DynamicDOF>("Dof"); d.origin = Make("Eye").transform; d.target = Make("Focus"); On(d);
        var wall = Add<BoxCollider>("Wall"); wall.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        // The eye looks along +z. The unit wall at z 10 has its near face at 9.5, so the focus
        // moves to the hit point.
        Assert.Equal(new Vector3(0, 0, 9.5f), d.target.transform.position);
        wall.transform.position = new Vector3(50, 0, 10); Engine.Step();
        // With the wall off the ray, the focus stays at the last hit.
        Assert.Equal(new Vector3(0, 0, 9.5f), d.target.transform.position);
    }

    [Fact]
    public void ObjectRemovedAfterDelay()
    {
        var g = Add<DelayDistroy>("Smoke");
        Engine.Run(9.9f); Assert.True(g != null);
        // The object is still there at 9.9 s and gone by 10.1 s.
        Engine.Run(0.2f); Assert.True(g == null);
    }
}
