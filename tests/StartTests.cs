/*
 * Tests the start of the game: the pre-splash timer with its saved sound flags, and a full run of
 * the Example assembly's entry point whose console output is captured and searched.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests : Scene
{
    [Fact]
    public void J1_PreSplashSavesSoundOnAndAsksForSplashAfterFiveSeconds()
    {
        new GameObject("PreSplash").AddComponent<PreSplashManager>();
        // At 4.9 s no scene has been asked for; 0.2 s later the flags are saved and SplashScreen
        // is requested.
        Host.Run(4.9f);
        Assert.Null(Host.SceneAsked);
        Host.Run(0.2f);
        Assert.True(MyUtils.GetBool(Constants.KEY_SOUND));
        Assert.True(MyUtils.GetBool(Constants.SFX_KEY_SOUND));
        Assert.Equal("SplashScreen", Host.SceneAsked);
    }

    [Fact]
    public void J35_TheStartGoesFromPreSplashToStorySceneForLevelOne()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // The console writer is restored in finally, even if the entry point throws, so later
        // output is not lost.
        try { Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new string[0] }); }
        finally { Console.SetOut(console); }
        string text = output.ToString();
        Assert.Contains("Pre-splash asks for: SplashScreen", text);
        Assert.Contains("CHAR_NO: 1", text);
        Assert.Contains("Ads shown: 1", text);
        Assert.Contains("Scene asked for: StoryScene", text);
    }
}
