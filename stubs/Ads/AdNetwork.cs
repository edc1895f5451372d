// Plain stand-in of the ad network that AdsController talks to: it shows nothing, keeps the ads asked for,
// and reports a rewarded video as watched to the end unless a test sets nextVideoResult.
using System;
using System.Collections.Generic;

public static class AdNetwork
{
    public enum Result { Finished, Skipped, Failed }

    public static readonly List<string> shown = new List<string>();
    public static Result nextVideoResult = Result.Finished;

    public static void ShowInterstitial(string placement) { shown.Add(placement); }

    public static void ShowRewardedVideo(Action<Result> onDone)
    {
        shown.Add("rewardedVideo");
        onDone(nextVideoResult);
    }
}
