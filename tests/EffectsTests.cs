/*
 * Drives effect components through simulated frames with Host.Run and checks what each one shows:
 * image alpha and enabled state for fades, sprite sequences for blinks and expressions, and
 * position, scale and rotation for motion scripts. Each test builds its objects with the Scene
 * helpers, adds one component, and sets the fields an Inspector would set. It then advances time
 * in steps chosen to land just before and just after an expected change. Frames reduces a run to a
 * short trace of sprite changes, so a whole animation can be compared as one string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : Scene
{
    // Runs frame by frame, noting each change of the image: its sprite's name, or "off".
    static string Frames(Image img, float seconds)
    {
        List<string> seen = new List<string>();
        // The loop count is seconds divided by the frame step, so the trace covers the whole span
        // at the same step the components see.
        for (int i = 0; i < seconds / Time.deltaTime; i++)
        {
            Host.Run(Time.deltaTime);
            // A disabled image is recorded as "off" whatever its sprite is.
            string s = img.enabled ? img.sprite.name : "off";
            // Only changes are kept, so a sprite shown for many frames appears once. For example,
            // off, then eye1 for three frames, then eye2 gives "off eye1 eye2".
            if (seen.Count == 0 || seen[seen.Count - 1] != s) seen.Add(s);
        }
        return string.Join(" ", seen);
    }

    static GameObject Hidden(string name)
    {
        GameObject go = Obj(name);
        // Starting hidden makes "off" the first entry of every trace.
        Img(go).enabled = false;
        return go;
    }

    [Fact]
    public void J32_Fade()
    {
        GameObject go = Obj("fade");
        Fade fade = go.AddComponent<Fade>();
        fade.delayFadeInStart = true;
        Image img = Img(go);
        // With the delayed start, the image stays opaque until about 1 s and then targets alpha 0.
        // It stays enabled until about 3 s and is off by 3.1 s.
        Host.Run(0.9f);
        Assert.True(img.enabled);
        Assert.Equal(1f, img.crossFadeAlpha);
        Host.Run(0.2f);
        Assert.Equal(0f, img.crossFadeAlpha);
        Host.Run(1.8f);
        Assert.True(img.enabled);
        Host.Run(0.2f);
        Assert.False(img.enabled);

        // FadeIn and FadeOut act at once, with no frame needed. The image is then switched off
        // within 1.1 s of FadeOut.
        fade.FadeIn();
        Assert.True(img.enabled);
        Assert.Equal(1f, img.crossFadeAlpha);
        fade.FadeOut();
        Assert.Equal(0f, img.crossFadeAlpha);
        Host.Run(1.1f);
        Assert.False(img.enabled);

        // FadeInFadeOut holds alpha 1 for up to 0.9 s, then fades. It disables the image between
        // 0.9 s and 1.6 s.
        fade.FadeInFadeOut();
        Assert.True(img.enabled);
        Assert.Equal(1f, img.crossFadeAlpha);
        Host.Run(0.9f);
        Assert.Equal(0f, img.crossFadeAlpha);
        Assert.True(img.enabled);
        Host.Run(0.7f);
        Assert.False(img.enabled);
    }

    [Fact]
    public void J32_EyeCloseAnim()
    {
        // CHAR_NO is static and picks the character folder. With 2, the sprite path is
        // eyesLocation1 + 2 + eyesLocation2 + frame, for example Eyes/Char2/eye1.
        Constants.CHAR_NO = 2;
        GameObject go = Hidden("eyes");
        EyeCloseAnim eyes = go.AddComponent<EyeCloseAnim>();
        eyes.eyesLocation1 = "Eyes/Char";
        eyes.eyesLocation2 = "/eye";
        string blink = "Eyes/Char2/eye1 Eyes/Char2/eye2 Eyes/Char2/eye3 off";
        // 4 s holds two full blinks, each of three frames and each ending hidden.
        Assert.Equal("off " + blink + " " + blink, Frames(Img(go), 4f));
    }

    [Fact]
    public void J32_EyeCloseAnimSplash()
    {
        GameObject go = Hidden("eyes");
        EyeCloseAnimSplash eyes = go.AddComponent<EyeCloseAnimSplash>();
        eyes.eyesLocation = "Splash/eye";
        // With delay 1 s, three blinks fit into 3 s.
        eyes.delay = 1f;
        string blink = "Splash/eye1 Splash/eye2 Splash/eye3 off";
        Assert.Equal("off " + blink + " " + blink + " " + blink, Frames(Img(go), 3f));
    }

    [Fact]
    public void J32_ExpressionsScreen2()
    {
        Constants.CHAR_NO = 3;
        GameObject go = Hidden("face");
        ExpressionsScreen2 face = go.AddComponent<ExpressionsScreen2>();
        // Both expressions share the prefix Face/C. With CHAR_NO 3, the frames are Face/C3/smile1
        // to smile6 and Face/C3/sad1 to sad6.
        face.smileFaceLoacation1 = face.sadFaceLoacation1 = "Face/C";
        face.smileFaceLoacation2 = "/smile";
        face.sadFaceLoacation2 = "/sad";
        // One frame lets the component start before an expression is requested.
        Host.Run(Time.deltaTime);
        face.SmileExpression(1f);
        // Replace expands each S to the full path, so the expected trace is frames 1 to 6, back to
        // 1, then hidden. The 0.5f request runs its sequence within 2.1 s instead of 2.6 s.
        Assert.Equal("off S1 S2 S3 S4 S5 S6 S5 S4 S3 S2 S1 off".Replace("S", "Face/C3/smile"), Frames(Img(go), 2.6f));
        face.SadExpression(0.5f);
        Assert.Equal("off S1 S2 S3 S4 S5 S6 S5 S4 S3 S2 S1 off".Replace("S", "Face/C3/sad"), Frames(Img(go), 2.1f));
    }

    [Fact]
    public void J32_LoadingScript()
    {
        GameObject go = Hidden("drop");
        go.transform.localScale = Vector3.zero;
        LoadingScript drop = go.AddComponent<LoadingScript>();
        drop.initialPos = new Vector3(0, 100, 0);
        drop.finalPos = new Vector3(0, -100, 0);
        drop.delay = 2f;
        drop.time = 1f;
        // At 0.3 s the drop is shown at initialPos y = 100 while its scale grows from 0. By 0.7 s
        // the scale has reached 1.
        Host.Run(0.3f);
        Assert.True(Img(go).enabled);
        Assert.Equal(100f, go.transform.localPosition.y);
        Assert.InRange(go.transform.localScale.x, 0.1f, 0.9f);
        Host.Run(0.4f);
        Assert.Equal(1f, go.transform.localScale.x, 3);
        // At 1.2 s it lies between the two ends, moving from 100 toward -100.
        Host.Run(0.5f);
        Assert.InRange(go.transform.localPosition.y, -90f, 90f);
        // At 1.8 s it is at finalPos, hidden and scaled to 0. By 2.3 s it is shown again at
        // initialPos, so the cycle repeats.
        Host.Run(0.6f);
        Assert.False(Img(go).enabled);
        Assert.Equal(0f, go.transform.localScale.x);
        Assert.Equal(-100f, go.transform.localPosition.y, 3);
        Host.Run(0.5f);
        Assert.True(Img(go).enabled);
        Assert.Equal(100f, go.transform.localPosition.y);
    }

    [Fact]
    public void J32_LookAtMouse()
    {
        GameObject go = Obj("eye", null, "Untagged", 100, 100);
        LookAtMouse eye = go.AddComponent<LookAtMouse>();
        eye.mainCamera = Camera.main;
        eye.maxDistance = 20f;
        // The pointer at (400, 500) is 300 right and 400 up from the eye's start (100, 100), a
        // 3-4-5 direction. Every frame the eye must stay within maxDistance 20 of its start.
        Host.Pointer(400, 500);
        for (int i = 0; i < 100; i++)
        {
            Host.Run(Time.deltaTime);
            Assert.InRange((go.transform.position - new Vector3(100, 100, 0)).magnitude, 0.5f, 20.001f);
        }
        // After 100 frames the eye rests 20 along that direction: 100 + 20 * 0.6 = 112 and 100 +
        // 20 * 0.8 = 116.
        Assert.Equal(112f, go.transform.position.x, 1);
        Assert.Equal(116f, go.transform.position.y, 1);
        // This pointer is about 11.2 from the start, inside 20, so it is reached exactly. The eye
        // is held back only when the pointer is farther than maxDistance.
        Host.Pointer(95, 110);
        Host.Run(2f);
        Assert.Equal(95f, go.transform.position.x, 1);
        Assert.Equal(110f, go.transform.position.y, 1);
    }

    [Fact]
    public void J32_SkeletonPositionFix()
    {
        GameObject go = Obj("skeleton", Obj("body", null, "Untagged", 40, 40));
        go.AddComponent<SkeletonPositionFix>();
        // The position is reset to (7, 8) before each of two frames, and both times it ends at
        // (-0.15, -0.9). The result therefore does not build up over frames.
        for (int i = 0; i < 2; i++)
        {
            go.transform.position = new Vector3(7, 8, 0);
            Host.Run(Time.deltaTime);
            Assert.Equal(-0.15f, go.transform.position.x, 4);
            Assert.Equal(-0.9f, go.transform.position.y, 4);
        }
    }

    [Fact]
    public void J32_HintManager()
    {
        GameObject hand = Hidden("hand"), parent = Obj("tray", null, "Untagged", 50, 50);
        HintManager hint = hand.AddComponent<HintManager>();
        Host.Run(Time.deltaTime);
        // The hand is given tray as parent and moves from local (0, 0, 0) to (100, 0, 0). Before
        // about 2 s it stays hidden and unparented.
        hint.HintAnimation(parent, new Vector3(0, 0, 0), new Vector3(100, 0, 0));
        Host.Run(1.9f);
        Assert.False(Img(hand).enabled);
        Assert.Null(hand.transform.parent);
        Host.Run(0.2f);
        Assert.True(Img(hand).enabled);
        Assert.Equal(parent.transform, hand.transform.parent);
        // Rotation rises to 25 degrees by 2.5 s while the hand moves. By 3.3 s its world position
        // is tray (50, 50) plus local (100, 0), which is (150, 50).
        Assert.InRange(hand.transform.localRotation.eulerAngles.z, 1f, 24f);
        Host.Run(0.4f);
        Assert.Equal(25f, hand.transform.localRotation.eulerAngles.z);
        Assert.InRange(hand.transform.localPosition.x, 1f, 99f);
        Host.Run(0.8f);
        Assert.Equal(150f, hand.transform.position.x, 3);
        Assert.Equal(50f, hand.transform.position.y, 3);
    }

    [Fact]
    public void J32_TrayAnimation()
    {
        // Effects are switched on through the pref so that popIn can play.
        MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
        Managers();
        GameObject tray = Obj("tray", null, "Untagged", 0, -200);
        TweenPosition tween = Tween<TweenPosition>(tray);
        // The tween starts disabled with from at y = -200. TrayInAnimation brings the tray to y =
        // 0, and TrayOutAnimation returns it to from and leaves the tween disabled.
        tween.from = new Vector3(0, -200, 0);
        TrayAnimation trays = new GameObject("trays").AddComponent<TrayAnimation>();
        Host.Run(Time.deltaTime);
        trays.TrayInAnimation(tray);
        Assert.True(Sound.popIn.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(0f, tray.transform.localPosition.y);
        // Stopping popIn makes the next isPlaying check show that the out animation plays it
        // again.
        Sound.popIn.Stop();
        trays.TrayOutAnimation(tray);
        Assert.True(Sound.popIn.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(-200f, tray.transform.localPosition.y);
        Assert.False(tween.enabled);
    }
}
