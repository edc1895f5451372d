using System.Linq;
using UnityEngine;
using Xunit;

public class Character4Tests : Scene
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the sound setting is on in every test and the
    /// sound asserts can hold.
    /// </summary>
    public Character4Tests() { MyUtils.SetBool(Constants.SFX_KEY_SOUND, true); }

    static Vector3 V(float x, float y) => new Vector3(x, y, 0);
    static void At(Vector3 want, GameObject go) { Assert.Equal(want.x, go.transform.localPosition.x, 2); Assert.Equal(want.y, go.transform.localPosition.y, 2); }
    static GameObject Kid(GameObject go, int i) => go.transform.GetChild(i).gameObject;

    // A drop spot with hidden child images (hint, gel, splash).
    static GameObject Spot(string name, string tag, float x, float y, int kids)
    {
        GameObject s = Box(Obj(name, null, tag, x, y));
        for (int i = 0; i < kids; i++) Img(Obj("kid" + i, s)).enabled = false;
        return s;
    }

    // An unlocked TouchTools tray; its moving child carries the tool's collider.
    static GameObject Tray(ToolLockCount lc, string name, string tag, float x, float y, params GameObject[] hints)
    {
        GameObject t = Obj(name, null, tag, x, y);
        Box(Obj("moving", t, tag), 50, true);
        TouchTools tt = t.AddComponent<TouchTools>();
        // Pads the hints with four nulls and keeps the first four, e.g. one hint gives hint1GO
        // that hint and leaves hint2GO to hint4GO null.
        GameObject[] h = hints.Concat(new GameObject[4]).ToArray();
        tt.GameManager = lc.gameObject; tt.imageLockNo = 1; tt.returnPosition = V(x, y);
        tt.hint1GO = h[0]; tt.hint2GO = h[1]; tt.hint3GO = h[2]; tt.hint4GO = h[3];
        // From lock 1, NextToolEnable makes it 2 and, since 2 ≤ 2 tools, scales nextTool.
        lc.tools = new[] { t, Obj("nextTool") };
        lc.globalLockNo = 1;
        return t;
    }

    [Fact]
    public void J26_BrushZoomsCharacterBrushesAndGoesBack()
    {
        Constants.LEVEL_NO = 40;
        GameObject ch = Obj("char"), spot = Spot("brushSpot", "BrushCollideTag", 0, 0, 1);
        var lc = Managers();
        var tray = Tray(lc, "trayBrush", "TrayBrush", 300, 0, Kid(spot, 0));
        Animator a = Kid(tray, 0).AddComponent<Animator>();
        a.enabled = false;
        var b = spot.AddComponent<BrushCollisionScript>();
        b.Character = ch; b.trayBrush = tray;
        Host.Run(Time.deltaTime);
        Drop(tray, 0, 0);
        // 0.6 s after the drop the character is zoomed to 1.4 and the hint is hidden. 8 s later
        // the zoom is back to 1, the animator is off and the moving child is under the tray.
        Host.Run(0.6f);
        Assert.Equal(1.4f, ch.transform.localScale.x, 3);
        Assert.True(a.enabled);
        Assert.False(Img(Kid(spot, 0)).enabled);
        Host.Run(8f);
        Assert.False(a.enabled);
        Assert.Equal(1f, ch.transform.localScale.x, 3);
        Assert.Equal(tray.transform, a.transform.parent);
        At(V(-168, -5), tray);
        Assert.True(Img(tray).enabled);
        Assert.Equal(2, lc.globalLockNo);
    }

    [Fact]
    public void J27_GelOnFourRashesFadesGelsAndAsksForScreen2()
    {
        Left<GelCollisionScript>("gelCount", 3);
        Constants.LEVEL_NO = 40;
        var lc = Managers();
        // Rashes sit at x -250, -100, 50 and 200 on y 400. Child 0 is the gel shown after a drop,
        // and child 1 is the hint given to the tray.
        var r = Enumerable.Range(1, 4).Select(i => Spot("gelrash" + i, "GelCollideTag", i * 150 - 400, 400, 2)).ToArray();
        var tray = Tray(lc, "trayGel", "TrayGelTag", 185, 6, r.Select(x => Kid(x, 1)).ToArray());
        foreach (var x in r) x.AddComponent<GelCollisionScript>().trayGel = tray;
        new GameObject("gels").AddComponent<GelImageDisable>().GelArray = r;
        Host.Run(Time.deltaTime);
        foreach (var x in r)
        {
            Assert.Null(Host.SceneAsked);
            Drop(tray, x.transform.position.x, 400);
            Host.Run(1f);
            Assert.True(Img(Kid(x, 0)).enabled);
        }
        Host.Run(2f);
        Assert.All(r, x => Assert.Equal(0f, Img(Kid(x, 0)).crossFadeAlpha + Img(x).crossFadeAlpha));
        // LEVEL_NO goes from 40 to 41 along with the request for the second screen.
        Assert.Equal(41, Constants.LEVEL_NO);
        Assert.Equal("Character4_Screen_2", Host.SceneAsked);
    }

    [Fact]
    public void J28_LaserHeldOverFourSpotsFadesThemToTwentyPercent()
    {
        Left<LaserCollisionScript>("laserCount", 3);
        Constants.LEVEL_NO = 41;
        var lc = Managers();
        // Dirt spots sit at x -250, -100, 50 and 200 on y 300, and the tray and every
        // returnPosition are at (100, -200).
        var d = Enumerable.Range(1, 4).Select(i => Spot("laserDirt" + i, "LaserCollideTag", i * 150 - 400, 300, 1)).ToArray();
        var tray = Tray(lc, "trayLaser", "TrayLaserTag", 100, -200, d.Select(x => Kid(x, 0)).ToArray());
        foreach (var x in d)
        {
            var l = x.AddComponent<LaserCollisionScript>();
            l.trayLaser = tray; l.returnPosition = V(100, -200);
        }
        Host.Run(Time.deltaTime);
        var tt = tray.GetComponent<TouchTools>();
        // One drag serves the whole test: the pointer moves from spot to spot, and EndDrag comes
        // only after the last.
        tt.BeginDrag();
        foreach (var x in d)
        {
            Host.Pointer(x.transform.position.x, 300);
            tt.Drag();
            Host.Run(1f);
            Assert.True(Sound.laser.isPlaying);
            Host.Run(3f);
            // Four seconds over a spot fade it to about 20 % alpha, and the range allows a value
            // just under 0.2.
            Assert.InRange(Img(x).color.a, 0.19f, 0.2f);
            Assert.False(Img(Kid(x, 0)).enabled);
        }
        Host.Run(0.5f);
        tt.EndDrag();
        Assert.False(Sound.laser.isPlaying);
        At(V(100, -200), tray);
        Assert.True(Img(tray).enabled);
        Assert.Equal(2, lc.globalLockNo);
    }

    /// <summary>
    /// Run with 1.1 s and with 0.5 s between bone drops, so placement is checked with both slow and
    /// quicker drops.
    /// </summary>
    [Theory, InlineData(1.1f), InlineData(0.5f)]
    public void J29_XrayScreenInEightBonesPlacedByNumberScreenOut(float apart)
    {
        var lc = Managers();
        GameObject outer = Spot("xrayOuter", "XrayCollideTag", 0, 300, 1), screen = Obj("xrayScreen", null, "Untagged", 0, -1000), bg = Obj("transBg");
        Img(bg).enabled = false;
        // Only from is set, so to stays (0, 0, 0), where the screen is 1.6 s after the drop.
        Tween<TweenPosition>(screen).from = V(0, -1000);
        var tray = Tray(lc, "trayXray", "TrayXrayTag", 300, 0);
        var xo = outer.AddComponent<XrayOuterCollisionScript>();
        xo.XrayScreenGO = screen; xo.TransBg = bg;
        var xb = Box(Obj("boneSpot", screen, "XrayBoneCollideTag"), 100).AddComponent<XrayBoneCollisionScript>();
        xb.positions = Enumerable.Range(0, 8).Select(i => V(i * 10, -i * 5)).ToArray();
        xb.XrayScreenGO = screen; xb.TransBg = bg; xb.trayXray = tray; xb.movingXray = Kid(tray, 0);
        var bones = Enumerable.Range(1, 8).Select(i => Box(Obj("bone" + i, null, "TrayXrayTag", i * 60 - 270, -300), 30, true)).ToArray();
        foreach (var g in bones) g.AddComponent<BonesTouchTools>().GameManager = lc.gameObject;
        Host.Run(Time.deltaTime);
        Drop(tray, 0, 300);
        Host.Run(1.6f);
        At(V(0, 0), screen);
        Assert.True(Img(bg).enabled);
        // The bones are dropped from bone 8 down to bone 1 at one point, yet each must end at
        // positions[i] for its own index under the bone spot, e.g. bone 3 at (20, -10).
        foreach (var g in bones.Reverse()) { Drop(g, 0, 0); Host.Run(apart); }
        Host.Run(2f);
        for (int i = 0; i < 8; i++) { Assert.Equal(xb.transform, bones[i].transform.parent); At(xb.positions[i], bones[i]); }
        // After the eighth bone the screen is back at -1000, the background and the moving x-ray
        // are hidden, and the lock is 2.
        At(V(0, -1000), screen);
        Assert.False(Img(bg).enabled);
        Assert.False(xb.movingXray.activeSelf);
        At(V(130, 0), tray);
        Assert.Equal(2, lc.globalLockNo);
    }

    [Fact]
    public void J30_ThreeBugsTappedSplashAndAskForFinalScene()
    {
        Managers();
        GameObject cam = Obj("cameraScreen"), bg = Obj("transBg");
        Tween<TweenPosition>(cam).from = V(0, -800);
        // Bugs sit at x 100, 200 and 300 on y 0, each with a hidden splash child, and every bug
        // script gets all three splashes.
        var bugs = Enumerable.Range(1, 3).Select(i => Spot("bug", "Untagged", i * 100, 0, 1)).ToArray();
        var splashes = bugs.Select(b => Kid(b, 0)).ToArray();
        foreach (var b in bugs)
        {
            b.AddComponent<Animator>();
            var s = b.AddComponent<BugPointerDownScript>();
            s.CameraScreeObj = cam; s.TransBg = bg; s.bugs = splashes;
        }
        Host.Run(Time.deltaTime);
        foreach (var b in bugs)
        {
            Assert.Null(Host.SceneAsked);
            b.GetComponent<BugPointerDownScript>().PointerDown();
            // Two seconds after a tap the splash is on but faded to alpha 0, and the bug's image
            // and collider are off.
            Host.Run(2f);
            Assert.True(Img(Kid(b, 0)).enabled);
            Assert.Equal(0f, Img(Kid(b, 0)).crossFadeAlpha);
            Assert.False(Img(b).enabled || b.GetComponent<BoxCollider2D>().enabled);
        }
        // One second after the third bug, FinalScene is asked for, the camera screen is back at
        // -800 and the analytics session has ended.
        Host.Run(1f);
        Assert.Equal("FinalScene", Host.SceneAsked);
        At(V(0, -800), cam);
        Assert.False(Img(bg).enabled);
        Assert.True(FlurryAnalytics.sessionEnded);
    }

    [Fact]
    public void J31_FinalSceneSmellsBothItemsThenSuccessAndUnlock()
    {
        Left<SmellObjCollisionScript>("smellCount", 1);
        // CHAR_NO 3 selects the third character, index 2 of Characters, and gives c3 in the face
        // sprite paths.
        Constants.CHAR_NO = 3;
        GameObject tray = Obj("tray", null, "Untagged", 0, -600);
        GameObject i1 = Box(Obj("Item1", tray, "SmeelITem1Tag", -121, 23), 50, true), i2 = Box(Obj("Item2", tray, "SmeelITem2Tag", 137, 23), 50, true);
        var lc = Managers(i1, i2);
        new GameObject("ads").AddComponent<AdsController>();
        var tp = Tween<TweenPosition>(tray);
        tp.from = V(0, -600); tp.to = V(0, -300);
        var chars = Enumerable.Range(1, 4).Select(i => Obj("char" + i)).ToArray();
        foreach (var c in chars) c.SetActive(false);
        var f = new GameObject("final").AddComponent<FinalScript>();
        f.Characters = chars; f.trayObj1 = i1; f.trayObj2 = i2; f.tray = tray; f.imageLocation = "Smell/item";
        GameObject[] items = { i1, i2 };
        for (int i = 0; i < 2; i++) { var t = items[i].AddComponent<SmellTouchTools>(); t.GameManager = lc.gameObject; t.imageLockNo = i + 1; }
        GameObject popup = Obj("popup"), bg = Obj("transBg");
        popup.AddComponent<Animator>().enabled = false;
        Img(bg).enabled = false;
        for (int i = 0; i < 3; i++) Obj("p" + i, popup).SetActive(i == 0);
        foreach (string t in new[] { "SmellCollideTag1", "SmellCollideTag2" })
        {
            var s = Box(Obj("nose", null, t, 0, 200)).AddComponent<SmellObjCollisionScript>();
            s.tray = tray; s.FinalPopup = popup; s.TransBg = bg;
        }
        var e = Obj("face").AddComponent<ExpressionsScreen1>();
        e.smileFaceLoacation1 = e.sadFaceLoacation1 = "Face/c"; e.smileFaceLoacation2 = "/smile"; e.sadFaceLoacation2 = "/sad";
        Host.Run(2.1f);
        Assert.Equal(new[] { false, false, true, false }, chars.Select(c => c.activeSelf));
        // Item sprites are named imageLocation plus a number. Substring(10) drops the 10
        // characters of Smell/item, so Item1 must get 1 to 5 and Item2 6 to 10.
        Assert.InRange(int.Parse(Img(i1).sprite.name.Substring(10)), 1, 5);
        Assert.InRange(int.Parse(Img(i2).sprite.name.Substring(10)), 6, 10);
        At(V(0, -300), tray);
        Assert.Equal(1, lc.globalLockNo);
        // 0.3 s after EndDrag1 the face shows smileFaceLoacation1 + CHAR_NO + smileFaceLoacation2,
        // here Face/c3/smile, with the smile sound.
        Drop(i1, 0, 200, "EndDrag1");
        Host.Run(0.3f);
        Assert.StartsWith("Face/c3/smile", Img(e.gameObject).sprite.name);
        Assert.True(Sound.boySmile.isPlaying);
        // 3 s later Item1 is back at (-121, 23) and the lock is 2, which matches Item2's
        // imageLockNo.
        Host.Run(3f);
        At(V(-121, 23), i1);
        Assert.Equal(2, lc.globalLockNo);
        Drop(i2, 0, 200, "EndDrag2");
        Host.Run(0.3f);
        Assert.StartsWith("Face/c3/sad", Img(e.gameObject).sprite.name);
        Assert.True(Sound.boyOuch.isPlaying);
        // 4.2 s after the second smell there is one success interstitial, the tray is down at
        // -600, the popup is up with child 2 active and level 3 is unlocked.
        Host.Run(4.2f);
        Assert.Equal(new[] { "success" }, AdNetwork.shown);
        At(V(0, -600), tray);
        Assert.True(Img(bg).enabled && popup.GetComponent<Animator>().enabled && Kid(popup, 2).activeSelf);
        Assert.True(MyUtils.GetBool(Constants.LEVEL_3_UNLOCK));
        // Each Reload asks for the scene that Host.Scene names: FinalScene for FinalScript and
        // Character4_Screen_2 for RandomNumberGen.
        Host.Scene = "FinalScene";
        f.Reload();
        Assert.Equal("FinalScene", Host.SceneAsked);
        Host.Scene = "Character4_Screen_2";
        new GameObject("bar").AddComponent<RandomNumberGen>().Reload();
        Assert.Equal("Character4_Screen_2", Host.SceneAsked);
    }

    [Fact]
    public void EachCharacterUnlocksItsNextLevel()
    {
        var s = Obj("nose").AddComponent<SmellObjCollisionScript>();
        s.FinalPopup = s.TransBg = s.gameObject;
        s.gameObject.AddComponent<Animator>();
        // Character 2 unlocks level 2, character 3 unlocks level 3 and character 1 unlocks level
        // 4; each key is off before the call and on after.
        foreach ((int c, string key) in new[] { (2, Constants.LEVEL_2_UNLOCK), (3, Constants.LEVEL_3_UNLOCK), (1, Constants.LEVEL_4_UNLOCK) })
        {
            Assert.False(MyUtils.GetBool(key));
            Constants.CHAR_NO = c;
            s.EnablePopupAnimator();
            Assert.True(MyUtils.GetBool(key));
        }
    }
}
