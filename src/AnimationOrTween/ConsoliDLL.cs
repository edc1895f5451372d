/*
 * Declares shared enums and one callback interface used elsewhere in the program: product kinds,
 * ad banner sizes and network ids, ad queue order, analytics choices, store platforms, tween play
 * directions, enable and disable conditions, and Chartboost level, status-bar and click-error
 * codes. Nothing here holds state or logic; the explicit integer values are what any stored or
 * cast number maps to.
 */
using UnityEngine;

public enum ProductType : int
{
    Consumable = 0,
    NonConsumable = 1,
}

/// <summary>
/// Implementers receive the SKU of each purchase outcome, through one method for success and one
/// for failure.
/// </summary>
public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseFailed(string sku);
}


public enum AdmobBannerSize : int
{
    Banner = 1,
    MediumRectangle = 2,
    IABBanner = 3,
    Leaderboard = 4,
    SmartBanner = 5,
}
public enum AdNetworkTypeBanner : int
{

    ADMOBBANNER = 28,
}

public enum NativeAds
{
    ADMOBNATIVEAD = 27,
}

public enum AdNetworkQueueType
{
    RoundRobin = 1,
    Priority = 2,
}

public enum CAAnalytics
{
    FireBaseAnalytics = 1,
    GoogleAnalytics = 2,
    FlurryAnalytics = 3
}

public enum Analytics
{
    NoAnalytics = 0,
    Google = 16,
    Flurry = 17
}

public enum Platform : int
{

    Google = 41,
    Apple = 42,
    Amazon = 43,
}

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}

namespace ChartboostSDK
{
    public enum CBLevelType
    {
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }

    public enum CBStatusBarBehavior
    {
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2
    }

    public enum CBClickError
    {
        UriInvalid = 0,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }

}
