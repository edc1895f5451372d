/*
 * Tests for screen-one tools: unlocking, following the pointer, fading dirt by touches, and
 * returning home. Begin resets the shared managers and lock number, Tool<T> builds a tray of any
 * tool script and wires its common fields by reflection, and Target and Rub provide a dirt and one
 * touch on it. Every pointer step is followed by one frame, so collision scripts count the touch
 * before the pointer moves away.
 */
using UnityEngine;
using Xunit;

public class ToolTests : Scene
{
    /// <summary>
    /// Static and shared by all tests in the class; Begin replaces it at the start of each test.
    /// </summary>
    static ToolLockCount lc;

    // A tray tool at (x, 0) with its moving child (tag, trigger box, body; image off).
    static T Tool<T>(string name, string tag, float x = 0, int no = 1) where T : MonoBehaviour, new()
    {
        GameObject tray = Obj(name, null, "Tray", x);
        Img(Box(Obj("move", tray, tag), 50, true)).enabled = false;
        T t = tray.AddComponent<T>();
        // Only fields that T declares as public are set; GetField returns null for the rest, and
        // the ?. skips them.
        foreach (var (f, v) in new (string, object)[] { ("GameManager", lc.gameObject), ("imageLockNo", no), ("returnPosition", new Vector3(x, 0, 0)) })
            typeof(T).GetField(f)?.SetValue(t, v);
        return t;
    }

    static GameObject Target(string tag, float x = 300)
    {
        // A trigger box at (x, 0) whose "spot" child image is expected to be hidden once the
        // target is cleaned.
        GameObject go = Box(Obj("target", null, tag, x));
        Obj("spot", go);
        return go;
    }

    // One touch: the dragged part in over the target, then out.
    static void Rub(MonoBehaviour tool, GameObject at)
    {
        Host.Pointer(at.transform.position.x, 0); tool.gameObject.SendMessage("Drag", null); Host.Run(Time.deltaTime);
        // Moving out to x -500 ends the touch, so the next Rub counts as a new one.
        Host.Pointer(-500, 0); tool.gameObject.SendMessage("Drag", null); Host.Run(Time.deltaTime);
    }

    static void Begin(int lockNo = 1)
    {
        lc = Managers();
        // Lock 1 unlocks tools with imageLockNo 1 at once; J6 passes 0 to test the timed unlock.
        lc.globalLockNo = lockNo;
        Constants.LEVEL_NO = 0;
        MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void J6_FirstToolUnlocksAfterOneSecondFollowsPointerShowsHintsAndReturns(bool character2)
    {
        Begin(0);
        TouchTools towel = Tool<TouchTools>("trayTowel", "TowelTag", 40);
        GameObject tray = towel.gameObject, move = tray.transform.GetChild(0).gameObject;
        towel.hint1GO = Obj("hint1"); towel.hint2GO = Obj("hint2");
        Img(towel.hint1GO).enabled = Img(towel.hint2GO).enabled = false;
        lc.tools = new[] { tray };
        if (character2) lc.gameObject.AddComponent<GameManagerCharacter2Screen1>(); else lc.gameObject.AddComponent<GameManagerScreen1>();
        Constants.LEVEL_NO = 10;
        // At 0.9 s the towel is still locked, so a drag leaves it at its home (40, 0, 0) with the
        // moving image hidden.
        Host.Run(0.9f);
        Host.Pointer(300, 200);
        towel.BeginDrag(); towel.Drag();
        Assert.Equal(new Vector3(40, 0, 0), tray.transform.position);
        Assert.False(Img(move).enabled);
        // By 1.1 s the lock has become 1 and the tray is pulsing above scale 1; by 1.6 s it is
        // back to scale one.
        Host.Run(0.2f);
        Assert.Equal(1, lc.globalLockNo);
        Assert.True(tray.transform.localScale.x > 1);
        Host.Run(0.5f);
        Assert.Equal(Vector3.one, tray.transform.localScale);
        towel.BeginDrag(); towel.Drag();
        // Once unlocked, the tray follows the pointer with z 10 and swaps its tray image for the
        // moving image and hints.
        Assert.Equal(new Vector3(300, 200, 10), tray.transform.position);
        Assert.True(Img(move).enabled && !Img(tray).enabled && Img(towel.hint1GO).enabled && Img(towel.hint2GO).enabled);
        towel.EndDrag();
        Host.Run(0.3f);
        Assert.Equal(new Vector3(40, 0, 0), tray.transform.position);
        Assert.True(!Img(move).enabled && Img(tray).enabled && !Img(towel.hint1GO).enabled && !Img(towel.hint2GO).enabled);
    }

    [Fact]
    public void J6_EveryOtherToolScriptDragsItsPartAndReturnsIt()
    {
        Begin();
        InjectionTouchTools injection = Tool<InjectionTouchTools>("trayInjection", "T", 40);
        injection.movingInjection = injection.transform.GetChild(0).gameObject;
        MonoBehaviour[] tools = { Tool<TouchTools2>("t2", "T", 40), Tool<TouchTools3>("t3", "T", 40), Tool<TouchTools4>("t4", "T", 40),
            Tool<TouchTools5>("t5", "T", 40), Tool<BonesTouchTools>("bone", "T", 40), injection, Tool<SmellTouchTools>("smell", "T", SmellTouchTools.returnPosX1) };
        ((TouchTools2)tools[0]).returnPosition = Vector3.zero;
        Host.Run(Time.deltaTime);
        foreach (MonoBehaviour tool in tools)
        {
            // TouchTools2 moves its child rather than the tray, so that child is the part whose
            // position is checked.
            Transform part = tool is TouchTools2 ? tool.transform.GetChild(0) : tool.transform;
            Vector3 home = part.position;
            Host.Pointer(300, 200);
            tool.gameObject.SendMessage("BeginDrag", null); tool.gameObject.SendMessage("Drag", null);
            Assert.Equal(new Vector3(300, 200, 10), part.position);
            tool.gameObject.SendMessage(tool is SmellTouchTools ? "EndDrag1" : "EndDrag", null);
            Host.Run(0.3f);
            // SmellTouchTools ends with EndDrag1 and comes back 23 units above its start; every
            // other tool returns exactly home.
            Assert.Equal(home + new Vector3(0, tool is SmellTouchTools ? 23 : 0, 0), part.position);
            tool.gameObject.SendMessage("ChangeImages", null);
            // ChangeImages leaves the tray image hidden only for Bones, Smell and TouchTools3.
            Assert.Equal(!(tool is BonesTouchTools || tool is SmellTouchTools || tool is TouchTools3), Img(tool.gameObject).enabled);
        }
    }

    [Fact]
    public void J7_RubbingFadesSweatFivePercentATouchThenTowelBackNextTool()
    {
        Begin();
        TouchTools towel = Tool<TouchTools>("trayTowel", "TowelTag");
        TouchTools tissue = Tool<TouchTools>("trayTissue", "TissueTag", -200, 2);
        lc.tools = new[] { towel.gameObject, tissue.gameObject };
        GameObject sweat = Target("TowelCollideTag");
        sweat.AddComponent<TowelCollisionScript>().returnPosition = Vector3.zero;
        Host.Run(Time.deltaTime);
        towel.BeginDrag();
        Rub(towel, sweat);
        Assert.Equal(0.95f, Img(sweat).color.a, 4);
        Assert.True(Sound.tissue.isPlaying);
        int touches = 1;
        // Sweat fades 5% per touch from 1, so it needs about twenty touches; the cap of 30 stops
        // the loop if the collider never turns off.
        while (sweat.GetComponent<BoxCollider2D>().enabled && touches < 30) { Rub(towel, sweat); touches++; }
        Assert.InRange(touches, 21, 22);
        Host.Run(0.3f);
        Assert.False(Img(sweat.transform.GetChild(0).gameObject).enabled);
        Assert.True(Object.FindObjectOfType<ParticlesManager>().finishParticles[0].GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Sound.tissue.isPlaying);
        Assert.Equal(Vector3.zero, towel.transform.position);
        // The towel is back at returnPosition zero with its tray image shown, and the lock has
        // moved on to the tissue (lock 2).
        Assert.True(Img(towel.gameObject).enabled && !Img(towel.transform.GetChild(0).gameObject).enabled);
        Assert.Equal(2, lc.globalLockNo);
    }

    [Fact]
    public void J8_TissueFadesDirtEightPercentATouchThenBackNextTool()
    {
        Begin();
        TouchTools2 tissue = Tool<TouchTools2>("trayTissue", "TissueTag");
        tissue.returnPosition = Vector3.zero;
        lc.tools = new[] { tissue.gameObject, Obj("next") };
        GameObject dirt = Target("TissueCollideTag");
        dirt.AddComponent<DirtCollisionScript>().returnPosition = Vector3.zero;
        Host.Run(Time.deltaTime);
        tissue.BeginDrag();
        Rub(tissue, dirt);
        // Each tissue touch takes 8% off, so one touch leaves 0.92; at most 20 more touches
        // follow.
        Assert.Equal(0.92f, Img(dirt).color.a, 4);
        for (int i = 0; i < 20 && dirt.GetComponent<BoxCollider2D>().enabled; i++) Rub(tissue, dirt);
        Host.Run(0.3f);
        Transform move = tissue.transform.GetChild(0);
        Assert.False(dirt.GetComponent<BoxCollider2D>().enabled);
        Assert.False(Img(dirt.transform.GetChild(0).gameObject).enabled);
        Assert.Equal(Vector3.zero, move.position);
        Assert.False(Img(move.gameObject).enabled);
        Assert.Equal(2, lc.globalLockNo);
    }

    [Fact]
    public void J9_DryerHeldOverHairDriesItThenNextScreen()
    {
        Begin();
        TouchTools dryer = Tool<TouchTools>("trayDryer", "DryerTag");
        EllipsoidParticleEmitter emitter = Obj("emitter", dryer.transform.GetChild(0).gameObject).AddComponent<EllipsoidParticleEmitter>();
        GameObject hair = Target("DryerCollideTag");
        hair.AddComponent<DryerCollisionScript>().returnPosition = Vector3.zero;
        Host.Run(Time.deltaTime);
        dryer.BeginDrag();
        // The emitter starts when the drag begins, before the dryer reaches the hair.
        Assert.True(emitter.emit);
        Host.Pointer(300, 0); dryer.Drag();
        Host.Run(1f);
        // After one second over the hair, alpha lies between 0.7 and 0.8; a further 3.5 s finishes
        // the drying.
        Assert.InRange(Img(hair).color.a, 0.7f, 0.8f);
        Assert.True(Sound.dryer.isPlaying);
        Host.Run(3.5f);
        Assert.False(hair.GetComponent<BoxCollider2D>().enabled);
        Assert.False(Sound.dryer.isPlaying);
        Assert.Equal(Vector3.zero, dryer.transform.position);
        Assert.False(emitter.emit);
        // The "fade" image is fading in; 1.6 s later the level has become 11 and the next scene is
        // requested.
        Assert.Equal(1f, Img(GameObject.Find("fade")).crossFadeAlpha);
        Host.Run(1.6f);
        Assert.Equal(11, Constants.LEVEL_NO);
        Assert.Equal("Character1_Screen_2", Host.SceneAsked);
    }

    [Fact]
    public void Rules_UntaggedToolNeverMovesAndDropWhileTweeningBackIsIgnored()
    {
        Begin();
        TouchTools towel = Tool<TouchTools>("trayTowel", "TowelTag");
        TouchTools untagged = Tool<TouchTools>("trayX", "TowelTag", -200);
        untagged.gameObject.tag = "Untagged";
        GameObject sweat = Target("TowelCollideTag");
        sweat.AddComponent<TowelCollisionScript>();
        Host.Run(Time.deltaTime);
        Host.Pointer(300, 0);
        // An untagged tray ignores the whole gesture: it keeps its position and its tray image.
        untagged.BeginDrag(); untagged.Drag(); untagged.EndDrag();
        Assert.Equal(new Vector3(-200, 0, 0), untagged.transform.position);
        Assert.True(Img(untagged.gameObject).enabled);
        // One frame over the sweat counts one touch (alpha 0.95). The drag started 0.1 s after the
        // drop must not add another, so alpha stays at 0.95.
        towel.BeginDrag(); towel.Drag(); Host.Run(Time.deltaTime); towel.EndDrag();
        Host.Run(0.1f);
        towel.BeginDrag(); towel.Drag(); Host.Run(Time.deltaTime);
        Assert.Equal(0.95f, Img(sweat).color.a, 4);
    }
}
