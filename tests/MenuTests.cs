/*
 * Exercises the menu screens: level selection, the settings buttons, the sound prefs, the dress-up
 * flow, a by-value/by-reference printout and analytics around a scene change. Prefs written
 * through MyUtils before a screen starts decide what that screen shows. Host advances time and
 * records each scene request and opened URL. Builders such as Selection, Slide, Tool and DressUp
 * wire objects the way an Inspector would. Each test then sets state, runs frames and checks
 * images, tweens, prefs and the scene asked for.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Scene
{
    // Four level buttons, each holding its lock image (levels[i]); the Inspector leaves them not interactable.
    static SelectionScript Selection(GameObject loading)
    {
        SelectionScript s = new GameObject("Selection").AddComponent<SelectionScript>();
        s.levels = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject button = Obj("level" + (i + 1));
            button.AddComponent<Button>().interactable = false;
            // The lock is a child of its button, so tests reach a button through
            // levels[i].transform.parent.
            s.levels[i] = Obj("lock", button);
        }
        // loading may be null, as in J34, where no level is clicked.
        s.loading_screen = loading;
        return s;
    }

    [Fact]
    public void J2_UnlockedLevelsOpenPopOnceAndLevelClickLoadsStory()
    {
        Constants.CHAR_NO = 1;
        MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
        // Levels 1 and 2 are unlocked. After 1.1 s their locks are hidden and their buttons
        // interactable, while levels 3 and 4 keep the lock and stay non-interactable.
        MyUtils.SetBool(Constants.LEVEL_1_UNLOCK, true);
        MyUtils.SetBool(Constants.LEVEL_2_UNLOCK, true);
        Managers();
        new GameObject("Ads").AddComponent<AdsController>();
        GameObject loading = Obj("loading");
        loading.SetActive(false);
        SelectionScript s = Selection(loading);
        Host.Run(1.1f);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i > 1, Img(s.levels[i]).enabled);
            Assert.Equal(i < 2, s.levels[i].transform.parent.GetComponent<Button>().interactable);
        }
        GameObject button1 = s.levels[0].transform.parent.gameObject;
        // The first visit to level 1 plays a finish particle, gives its button a ping-pong
        // TweenScale and stores LEVEL_1_POP. By 1.5 s the tween is removed.
        Assert.True(Object.FindObjectOfType<ParticlesManager>().finishParticles[0].GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(UITweener.Style.PingPong, button1.GetComponent<TweenScale>().style);
        Assert.True(MyUtils.GetBool(Constants.LEVEL_1_POP));
        Host.Run(0.4f);
        Assert.Null(button1.GetComponent<TweenScale>());
        // A second selection screen starts with LEVEL_1_POP already set and adds no tween, so the
        // pop happens only once.
        SelectionScript next = Selection(loading);
        Host.Run(1.1f);
        Assert.Null(next.levels[0].transform.parent.GetComponent<TweenScale>());

        // LevelClicked(2) plays the tap, shows the fade fully opaque and stores 2 in CHAR_NO.
        // Loading is shown by 0.8 s, and by 4.5 s one ad labelled loading has been shown and
        // StoryScene requested.
        s.LevelClicked(2);
        Image fade = Img(Object.FindObjectOfType<Fade>().gameObject);
        Assert.True(Sound.tap.isPlaying && fade.enabled && fade.crossFadeAlpha == 1);
        Assert.Equal(2, Constants.CHAR_NO);
        Host.Run(0.8f);
        Assert.True(loading.activeSelf);
        Host.Run(3.7f);
        Assert.Equal(new[] { "loading" }, AdNetwork.shown);
        Assert.Equal("StoryScene", Host.SceneAsked);
        s.NurseDressup();
        Host.Run(4.5f);
        Assert.Equal("NurseDressUpScreen", Host.SceneAsked);
    }

    [Fact]
    public void J3_SettingsOpenCloseMusicHomeAndRate()
    {
        MyUtils.SetBool(Constants.KEY_SOUND, true);
        Managers();
        SettingButtonsScript set = new GameObject("Settings").AddComponent<SettingButtonsScript>();
        set.settingBtn = Obj("setting");
        Button b = set.settingBtn.AddComponent<Button>();
        // homeBtn starts at x = -6, the point closing must return it to.
        set.homeBtn = Obj("home", x: -6);
        set.musicBtn = Obj("music");
        set.rateBtn = Obj("rate");
        set.musicOnLocation = "on";
        set.musicOffLocation = "off";
        Host.Run(Time.deltaTime);
        // While the tweens run, about 0.3 s, the setting button is not interactable, so a click
        // mid-animation is refused. Afterwards the tween components are removed.
        set.settingBtnClick();
        Host.Run(0.1f);
        Assert.False(b.interactable);
        Host.Run(0.2f);
        Assert.True(b.interactable);
        Assert.Equal(new Vector3(-8, -131, 0), set.homeBtn.transform.localPosition);
        Assert.Equal(new Vector3(125, 3, 0), set.rateBtn.transform.localPosition);
        Assert.Null(set.rateBtn.GetComponent<TweenPosition>());
        Assert.Null(set.settingBtn.GetComponent<TweenScale>());
        set.settingBtnClick();
        Assert.False(b.interactable);
        Host.Run(0.3f);
        Assert.True(b.interactable);
        Assert.Equal(new Vector3(-6, 0, 0), set.homeBtn.transform.localPosition);
        Assert.Null(set.homeBtn.GetComponent<TweenPosition>());

        Assert.True(Sound.bgMusic.isPlaying);
        // Each click flips KEY_SOUND and the music together. The sprite shows the state a click
        // would switch to: "on" while music is off, "off" while it plays.
        set.MusicBtnClick();
        Assert.False(MyUtils.GetBool(Constants.KEY_SOUND) || Sound.bgMusic.isPlaying);
        Assert.Equal("on", Img(set.musicBtn).sprite.name);
        set.MusicBtnClick();
        Assert.True(MyUtils.GetBool(Constants.KEY_SOUND) && Sound.bgMusic.isPlaying);
        Assert.Equal("off", Img(set.musicBtn).sprite.name);
        // Each navigation button requests its own scene, and rate opens RATE_APP_URL through Host.
        set.HomeButtonClick();
        Assert.Equal("SplashScreen", Host.SceneAsked);
        set.HomeButtonClick2();
        Assert.Equal("SelectionScreen", Host.SceneAsked);
        set.RateButtonClick();
        Assert.Equal(Constants.RATE_APP_URL, Host.UrlOpened);
    }

    [Fact]
    public void J4_MusicAndEffectsFollowTheirPrefs()
    {
        MyUtils.SetBool(Constants.KEY_SOUND, true);
        new GameObject("Sound").AddComponent<SoundController>();
        Host.Run(Time.deltaTime);
        Assert.True(Sound.bgMusic.isPlaying);
        // Only KEY_SOUND is set, so music plays but TapSound stays silent. SFX_KEY_SOUND set
        // afterwards is read when ShowerSound is called, with no restart needed.
        Sound.TapSound();
        Assert.False(Sound.tap.isPlaying);
        MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
        Sound.ShowerSound();
        Assert.True(Sound.shower.isPlaying);
    }

    [Fact]
    public void MusicOffKeepsBackgroundMusicSilent()
    {
        MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
        new GameObject("Sound").AddComponent<SoundController>();
        Host.Run(Time.deltaTime);
        // The reverse case: effects are on and the music pref is unset, so PlayBgMusic plays
        // nothing.
        Sound.PlayBgMusic();
        Assert.False(Sound.bgMusic.isPlaying);
    }

    static void Slide(GameObject panel)
    {
        // from is the current position and to is 300 to the left over 0.5 s, for example 600 to
        // 300.
        TweenPosition t = Tween<TweenPosition>(panel);
        t.from = panel.transform.localPosition;
        t.to = t.from - new Vector3(300, 0, 0);
        t.duration = 0.5f;
    }

    /// <summary>
    /// A 50-unit trigger with a Rigidbody2D, so it can collide while dragged. The digit in the name
    /// picks the sprite: trayDress3 gives Dress/3.
    /// </summary>
    static DressUpTouchTools Tool(string name, GameObject panel, string tag) =>
        Box(Obj(name, panel, tag), 50, true).AddComponent<DressUpTouchTools>();

    static void DressUp(GameObject panel, GameObject dress, GameObject cap)
    {
        DressUpScript d = new GameObject("DressUp").AddComponent<DressUpScript>();
        d.dressPanel = panel;
        d.dress = dress;
        d.cap = cap;
        d.imagePathDress = "Dress/";
        d.imagePathCap = "Cap/";
    }

    [Fact]
    public void J5_DressAndCapDroppedOnNurseUnlockLevel1()
    {
        Obj("fade").AddComponent<Fade>();
        GameObject dressPanel = Obj("dressPanel", x: 600), capPanel = Obj("capPanel", x: 600, y: 100);
        Slide(dressPanel);
        Slide(capPanel);
        DressUpTouchTools tray = Tool("trayDress3", dressPanel, "TrayDressTag"), capTool = Tool("trayCap2", capPanel, "TrayCapTag");
        GameObject dress = Box(Obj("dress", tag: "DressCollideTag"), 100), cap = Box(Obj("cap", tag: "CapCollideTag", y: 100));
        DressCollisionScript dc = dress.AddComponent<DressCollisionScript>();
        dc.imagePath = "Dress/";
        dc.capPanel = capPanel;
        cap.AddComponent<CapCollisionScript>().imagePath = "Cap/";
        DressUp(dressPanel, dress, cap);
        Host.Run(1.5f);
        // A drop at (150, 200) misses the dress, so within 0.3 s the tool is back at local zero
        // with its tag unchanged.
        Drop(tray.gameObject, 150, 200);
        Host.Run(0.3f);
        Assert.Equal(Vector3.zero, tray.transform.localPosition);
        Assert.Equal("TrayDressTag", tray.tag);
        // A drop on the dress sets Dress/3 at once. After 3 s the dress panel is back at 600 and
        // the cap panel has slid to 300.
        Drop(tray.gameObject, 0, 0);
        Assert.Equal("Dress/3", Img(dress).sprite.name);
        Host.Run(3);
        Assert.Equal(600, dressPanel.transform.localPosition.x);
        Assert.Equal(300, capPanel.transform.localPosition.x);
        // Dropping the cap completes the outfit: within 2.6 s level 1 is unlocked and
        // SelectionScreen requested.
        Drop(capTool.gameObject, 0, 100);
        Assert.Equal("Cap/2", Img(cap).sprite.name);
        Host.Run(2.6f);
        Assert.True(MyUtils.GetBool(Constants.LEVEL_1_UNLOCK));
        Assert.Equal("SelectionScreen", Host.SceneAsked);
        // A new DressUpScript applies the stored choices to fresh objects after one frame, so the
        // outfit persists.
        GameObject dress2 = Obj("dress2"), cap2 = Obj("cap2");
        DressUp(dressPanel, dress2, cap2);
        Host.Run(Time.deltaTime);
        Assert.Equal("Dress/3", Img(dress2).sprite.name);
        Assert.Equal("Cap/2", Img(cap2).sprite.name);
    }

    [Fact]
    public void J33_PassByValuePrints()
    {
        // Console output is captured and restored in finally, so a failure cannot leave it
        // redirected for later tests.
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.IO.TextWriter old = Console.Out;
        Console.SetOut(log);
        try
        {
            new GameObject("Pass").AddComponent<PassByRefAndValueScript>();
            Host.Run(Time.deltaTime);
        }
        finally { Console.SetOut(old); }
        // The six lines must appear in this order. RemoveEmptyEntries drops the empty piece left
        // after the final newline.
        Assert.Equal(new[] { "Arr[0] :1", "Array[0] :888", "Array[0] :5", "Array[0] :888", "Array[0] :5", "Arr[0] :888" },
            log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void J34_ScreenStartLogsAndSceneChangeEndsSession()
    {
        // A SelectionScript on its own logs exactly one SelectionScreen event when it starts.
        Selection(null);
        Host.Run(Time.deltaTime);
        Assert.Equal(new[] { "SelectionScreen" }, FlurryAnalytics.events);
        GameObject bug = Obj("bug");
        Obj("splash", bug);
        BugPointerDownScript b = bug.AddComponent<BugPointerDownScript>();
        // The same object serves as all three bugs. Within 3 s the analytics session is ended and
        // FinalScene requested.
        b.bugs = new[] { bug, bug, bug };
        Tween<TweenPosition>(b.CameraScreeObj = Obj("camera"));
        b.TransBg = Obj("bg");
        Obj("fade").AddComponent<Fade>();
        Host.Run(3);
        Assert.True(FlurryAnalytics.sessionEnded);
        Assert.Equal("FinalScene", Host.SceneAsked);
    }
}
