using UnityEngine;
using Xunit;

public class StartTests : Scene
{
    [Fact]
    public void J1_PreSplashSavesSoundOnAndAsksForSplashAfterFiveSeconds()
    {
        new GameObject("PreSplash").AddComponent<PreSplashManager>();
        Host.Run(4.9f);
        Assert.Null(Host.SceneAsked);
        Host.Run(0.2f);
        Assert.True(MyUtils.GetBool(Constants.KEY_SOUND));
        Assert.True(MyUtils.GetBool(Constants.SFX_KEY_SOUND));
        Assert.Equal("SplashScreen", Host.SceneAsked);
    }
}
