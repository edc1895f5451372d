using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Character2Tests : Scene
{
    /// <summary>
    /// Lock 1 is the current one, which matches the imageLockNo of 1 the tools get. LEVEL_NO is
    /// static, so it is set here rather than kept from an earlier test.
    /// </summary>
    static ToolLockCount Unlocked(GameObject tool)
    {
        var lk = Managers(tool, Obj("next"));
        lk.globalLockNo = 1;
        Constants.LEVEL_NO = 0;
        return lk;
    }

    /// <summary>
    /// Keeps x and tweens only y, e.g. Slide(meter, -800, 0, true) moves the meter from -800 up to
    /// 0. With play false the tween waits for a script to start it, and a PlayReverse at factor 0
    /// lands on fromY in its first update.
    /// </summary>
    static void Slide(GameObject go, float fromY, float toY, bool play)
    {
        TweenPosition tw = Tween<TweenPosition>(go);
        tw.from = new Vector3(go.transform.localPosition.x, fromY, 0);
        tw.to = new Vector3(tw.from.x, toY, 0);
        tw.enabled = play;
    }

    static float Z(GameObject go) => go.transform.localRotation.eulerAngles.z;

    /// <summary>
    /// The child's Box collider is on only when on is true, so the tweezer children on the pieces
    /// start with it off.
    /// </summary>
    static void Tweezer(GameObject parent, bool on = false) => Box(Obj("tweezer", parent, "TrayTweezerTag"), 50, true).GetComponent<BoxCollider2D>().enabled = on;

    static GameObject TweezerTray(out ToolLockCount lk)
    {
        GameObject tray = Obj("trayTweezer", null, "TrayTweezerTag");
        Tweezer(tray, true);
        lk = Touch(tray);
        return tray;
    }

    static ToolLockCount Touch(GameObject tray)
    {
        var lk = Unlocked(tray);
        var t = tray.AddComponent<TouchTools>();
        t.GameManager = lk.gameObject;
        t.imageLockNo = 1;
        t.returnPosition = tray.transform.localPosition;
        return lk;
    }

    [Fact]
    public void J19_TweezerFourPiecesNextTool()
    {
        Left<TweezerCollisionScript>("count", 3);
        GameObject tray = TweezerTray(out var lk), nose = Obj("nose");
        var pieces = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Pieces sit at x -225, -75, 75 and 225 on y 300. Child 0 is inNose and child 1 the
            // tweezer, which is how the asserts read them by index.
            var p = pieces[i] = Box(Obj("piece" + i, nose, "TweezerCollideTag", i * 150 - 225, 300));
            Obj("inNose", p);
            Tweezer(p);
            Slide(p, 300, 700, false);
            var s = p.AddComponent<TweezerCollisionScript>();
            s.imageChangePath = "pulled"; s.trayTweezer = tray;
        }
        Host.Run(Time.deltaTime);
        foreach (var p in pieces)
        {
            // Only the fourth pulled piece raises the lock. After it, the tray has lost its tag
            // and every piece has slid up to 700.
            Assert.Equal(1, lk.globalLockNo);
            Drop(tray, p.transform.position.x, 300);
            Host.Run(1f);
        }
        Assert.Equal(2, lk.globalLockNo);
        Assert.Equal("Untagged", tray.tag);
        foreach (var p in pieces)
        {
            Assert.Equal(700f, p.transform.localPosition.y);
            Assert.False(Img(p).enabled || Img(p.transform.GetChild(0).gameObject).enabled);
            Assert.Equal("pulled", Img(p.transform.GetChild(1).gameObject).sprite.name);
        }
    }

    [Fact]
    public void J20_TweezerTwoBugsNextTool()
    {
        Left<TweezerBugCollisionScript>("count", 1);
        GameObject tray = TweezerTray(out var lk), nose = Obj("nose");
        var bugs = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Bugs sit at x -150 and 150, and each tweezerPosAfterGrab is straight above its bug
            // at y 700, where the bug must end.
            var b = bugs[i] = Box(Obj("bug" + i, nose, "TweezerCollideTag", i * 300 - 150, 300));
            Tweezer(b);
            b.AddComponent<Animator>();
            var s = b.AddComponent<TweezerBugCollisionScript>();
            s.trayTweezer = tray; s.tweezerPosAfterGrab = new Vector3(i * 300 - 150, 700, 0);
        }
        Host.Run(Time.deltaTime);
        foreach (var b in bugs)
        {
            Assert.Equal(1, lk.globalLockNo);
            Drop(tray, b.transform.position.x, 300);
            Host.Run(2f);
            Assert.False(Img(b).enabled || b.GetComponent<Animator>().enabled);
            Assert.Equal(700f, b.transform.localPosition.y);
        }
        Assert.Equal(2, lk.globalLockNo);
        Assert.Equal("Untagged", tray.tag);
    }

    [Fact]
    public void J21_BpFastTapResetsSevenSlowTapsMachineBack()
    {
        var lk = Unlocked(Obj("trayBp"));
        GameObject meter = Obj("BP_meter"), arrow = Obj("arrow", meter), slow = Obj("slowDown"), cuff = Obj("bp", null, "TrayBpTag");
        slow.SetActive(false);
        Obj("pressed", cuff);
        Slide(meter, -800, 0, true);
        meter.AddComponent<BpAnimationScript>().arrow = arrow;
        var bp = cuff.AddComponent<BpPointerDownScript>();
        bp.BP_meter = meter; bp.slowDownGO = slow;
        Host.Run(1f);
        // Each tap comes 0.4 s after the last, slow enough to move the needle one arrowStep of 25
        // down.
        void Taps(int n) { for (int i = 0; i < n; i++) { Host.Run(0.4f); bp.PointerDown(); bp.PointerUp(); } }
        Taps(6);
        Host.Run(0.12f);
        // 6 × -25 = -150, read after 0.12 s so that the last 0.1 s rotation has ended.
        Assert.Equal(-150f, Z(arrow), 2);
        // This tap comes only 0.12 s after the sixth, which is too fast: the warning shows and the
        // cuff is untagged at once.
        bp.PointerDown();
        Assert.True(slow.activeSelf);
        Assert.Equal("Untagged", cuff.tag);
        // After 2.1 s the warning is gone, the needle is at 0 and the tag is back, so the count
        // starts over: six slow taps leave the lock at 1 and the seventh ends it.
        Host.Run(2.1f);
        Assert.False(slow.activeSelf || Z(arrow) != 0);
        Assert.Equal("TrayBpTag", cuff.tag);
        Taps(6);
        Host.Run(1.2f);
        Assert.Equal(1, lk.globalLockNo);
        Taps(1);
        // BPMachine_Back waits 0.5 s, plays the meter back toward -800, waits 0.5 s more and
        // unlocks. 1.6 s covers both the unlock and the slide.
        Host.Run(1.6f);
        Assert.Equal(2, lk.globalLockNo);
        Assert.Equal(-800f, meter.transform.localPosition.y);
    }

    [Fact]
    public void J22_SuckerEdgeWallDirtPopupBack()
    {
        var lk = Unlocked(Obj("traySucker"));
        GameObject popup = Obj("suckerPopup"), bg = Obj("transBg"), d1 = Obj("noseDirt1"), d2 = Obj("noseDirt2");
        Slide(popup, -1000, 0, true);
        GameObject sucker = Box(Obj("sucker", popup, "NotMove", -219, -368), 50, true), wall = Box(Obj("wall", popup, x: -300, y: 300));
        // Both colliders are solid, not triggers, so touching the wall counts as a collision, not
        // a trigger.
        sucker.GetComponent<BoxCollider2D>().isTrigger = wall.GetComponent<BoxCollider2D>().isTrigger = false;
        var tool = sucker.AddComponent<SuckerTouchTool>();
        wall.AddComponent<SuckerCollisionWithWall>();
        Box(Obj("collider1", popup, x: 300)).AddComponent<SuckerCollisionWithBox>();
        GameObject dirt = Box(Obj("dirt", popup, y: 300));
        Tween<TweenScale>(dirt).to = Vector3.zero;
        var sd = dirt.AddComponent<SuckerDirtCollisionScript>();
        sd.suckerDirt1NoseGO = d1; sd.suckerDirt2NoseGO = d2;
        var st = new GameObject("traySuckerPopup").AddComponent<SuckerTouchToolTray>();
        st.suckerPopup = popup; st.TransBg = bg;
        Host.Run(1.1f);
        Host.Pointer(300, 0);
        tool.BeginDrag();
        Host.Run(0.2f);
        Assert.Equal(-86f, Z(sucker));
        // Dragging onto the wall at (-300, 300) sends the sucker back: it is still NotMove and at
        // its start y of -368.
        Host.Pointer(-300, 300);
        tool.Drag();
        Host.Run(0.2f);
        Assert.Equal("NotMove", sucker.tag);
        Assert.Equal(-368f, sucker.transform.localPosition.y);
        // Dropped on the dirt at y 300, the sucker is tagged SuckerStopTag at once and both nose
        // dirt images hide.
        Drop(sucker, 0, 300);
        Assert.Equal("SuckerStopTag", sucker.tag);
        Assert.False(Img(d1).enabled || Img(d2).enabled);
        // MoveBackSuckerPopup takes 1.5 s to reverse the popup, hide the background and unlock.
        // 2.1 s also lets the popup reach -1000.
        Host.Run(2.1f);
        Assert.False(Img(bg).enabled);
        Assert.Equal(2, lk.globalLockNo);
        Assert.Equal(0f, dirt.transform.localScale.x);
        Assert.Equal(-1000f, popup.transform.localPosition.y);
    }

    [Fact]
    public void J22_SuckerChar2FourPiecesFinalScene()
    {
        Left<SuckerCollisionChar2Script>("count", 3);
        Managers();
        Exit.stopAtLoading = false;
        GameObject popup = Obj("suckerPopup"), bg = Obj("transBg"), nose = Obj("nose");
        Slide(popup, -1000, 0, true);
        // The tray sucker waits at (0, -300). The pieces sit at x -225, -75, 75 and 225 on y 0,
        // and each carries a dirt child that is gone by the checks below.
        GameObject sucker = Box(Obj("traySucker", null, "TraySuckerTag", 0, -300), 50, true);
        sucker.AddComponent<TouchTools4>();
        var pieces = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var p = pieces[i] = Box(Obj("piece" + i, nose, "SuckerStopTag", i * 150 - 225));
            Obj("dirt", p);
            Tween<TweenRotation>(p);
            var s = p.AddComponent<SuckerCollisionChar2Script>();
            s.position = p.transform.localPosition; s.scaleOut = s.scalePos = 0.3f; s.SuckerGO = popup; s.TransBg = bg;
        }
        Host.Run(Time.deltaTime);
        foreach (var p in pieces)
        {
            Drop(sucker, p.transform.position.x, 0);
            Host.Run(3f);
            Assert.False(Img(p).enabled);
            Assert.Equal(0, p.transform.childCount);
        }
        var fade = Object.FindObjectOfType<Fade>().GetComponent<Image>();
        // After the fourth piece the fade is on at full alpha and stopAtLoading is set, which was
        // preset to false. The scene request comes only within the next 1.5 s.
        Assert.True(fade.enabled && fade.crossFadeAlpha == 1f && Exit.stopAtLoading);
        Assert.False(Img(bg).enabled || Host.SceneAsked != null);
        Host.Run(1.5f);
        Assert.Equal("FinalScene", Host.SceneAsked);
    }

    [Fact]
    public void J23_TrimmerTwoHairsFallNextTool()
    {
        Left<HairMachineCollisionScript>("count", 1);
        Constants.CHAR_NO = 1;
        // With the SFX setting on, Sound.trimmer is expected to play during the trim.
        MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
        GameObject bottom = Obj("bottomTray", null, "Untagged", 0, -300);
        GameObject machine = Box(Obj("trayMachine", bottom, "TrayMachineTag"), 50, true);
        var buzz = Obj("buzz", machine).AddComponent<ParticleSystem>();
        Tween<TweenPosition>(machine);
        var lk = Unlocked(machine);
        var tt = machine.AddComponent<TouchTools5>();
        tt.GameManager = lk.gameObject; tt.imageLockNo = 1;
        var hairs = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var h = hairs[i] = Box(Obj("machineHair" + (i + 1), null, "MachineCollideTag", i * 400 - 200, 200), 50, true);
            Obj("hint", h);
            Tween<TweenRotation>(h);
            h.AddComponent<HairMachineCollisionScript>().bottomTrayGO = bottom;
        }
        Host.Run(Time.deltaTime);
        foreach (var h in hairs)
        {
            Assert.Equal(1, lk.globalLockNo);
            Drop(machine, h.transform.position.x, 200);
            Host.Run(1f);
            // One second after the drop the trimmer and the buzz particles play. 2.5 s later both
            // have stopped, the hint is off and the hair falls with gravityScale 3.
            Assert.True(Sound.trimmer.isPlaying && buzz.isPlaying);
            Host.Run(2.5f);
            Assert.False(Sound.trimmer.isPlaying || buzz.isPlaying || Img(h.transform.GetChild(0).gameObject).enabled);
            Assert.Equal(3f, h.GetComponent<Rigidbody2D>().gravityScale);
        }
        Assert.Equal(2, lk.globalLockNo);
        Assert.Equal("Untagged", machine.tag);
    }

    [Fact]
    public void J24_InjectionTwoSpotsShrinkNextTool()
    {
        InjectionCollisionScript.count = 1; // a spot done before the player left
        GameObject tray = Obj("trayInjection", null, "TrayInjectionTag", -8), face = Obj("face");
        // The moving syringe at (5, 39) in the tray stays hidden until a drop, and its handle
        // starts at y -33.
        GameObject moving = Box(Obj("movingInjection", tray, "TrayInjectionTag", 5, 39), 50, true), handle = Obj("handle", moving, y: -33);
        moving.SetActive(false);
        var lk = Unlocked(tray);
        var it = tray.AddComponent<InjectionTouchTools>();
        it.GameManager = lk.gameObject; it.movingInjection = moving; it.imageLockNo = 1;
        var spots = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var s = spots[i] = Box(Obj("injectionDirt" + (i + 1), face, "InjectionCollideTag", 400, i * 400));
            Obj("hint", s);
            s.AddComponent<InjectionCollisionScript>();
        }
        var pd = Obj("syringeTap").AddComponent<InjectionPointerDown>();
        pd.TrayInjectionGO = tray; pd.movingInjectioGO = moving; pd.handle = handle; pd.dirt1 = spots[0]; pd.dirt2 = spots[1];
        Host.Run(Time.deltaTime);
        foreach (var s in spots)
        {
            Assert.Equal(1, lk.globalLockNo);
            Drop(tray, 400, s.transform.position.y);
            Host.Run(0.3f);
            // The tap comes 0.3 s after the drop. 0.5 s later the handle has been pushed from -33
            // to -68 and the spot has shrunk to 0, and 0.5 s after that the syringe hides.
            pd.PointerDown();
            Host.Run(0.5f);
            Assert.Equal(-68f, handle.transform.localPosition.y);
            Assert.Equal(0f, s.transform.localScale.x);
            Host.Run(0.5f);
            Assert.False(moving.activeSelf);
        }
        Assert.Equal(2, lk.globalLockNo);
        Assert.Equal("Untagged", tray.tag);
    }

    [Fact]
    public void J25_StethSixBeatsBackNextTool()
    {
        GameObject bottom = Obj("bottomTray", null, "Untagged", 0, -300), ecg = Obj("ecg", null, "Untagged", 0, 1000);
        GameObject steth = Box(Obj("traySteth", bottom, "TraySethTag"), 50, true);
        Obj("moving", steth);
        var lk = Touch(steth);
        Slide(ecg, 1000, 500, false);
        var line = Img(Obj("line", ecg));
        line.fillAmount = 0;
        Tween<TweenScale>(Obj("heart", ecg));
        GameObject chest = Box(Obj("chest", null, "SethCollideTag", 0, 200));
        Obj("hint", chest);
        var sc = chest.AddComponent<StethCollisionScript>();
        sc.EcgGO = ecg; sc.bottomTray = bottom;
        Host.Run(Time.deltaTime);
        Drop(steth, 0, 200);
        int beats = 0;
        float last = 0;
        // 350 steps of 0.02 s run for 7 s. A beat is counted each time fillAmount falls below its
        // last value, as the line, which starts empty, restarts.
        for (int i = 0; i < 350; i++)
        {
            Host.Run(Time.deltaTime);
            if (line.fillAmount < last) beats++;
            last = line.fillAmount;
            // Step 99 is the 100th step, 2 s after the drop, when the panel that waited at 1000
            // must be fully down at 500.
            if (i == 99) Assert.Equal(500f, ecg.transform.localPosition.y);
        }
        Assert.Equal(6, beats);
        Assert.Equal(2, lk.globalLockNo);
        Assert.Equal(1000f, ecg.transform.localPosition.y);
        Assert.Same(bottom.transform, steth.transform.parent);
    }
}
