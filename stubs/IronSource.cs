// Stand-in for the IronSource ads SDK. There is no ad network here: a loaded interstitial is ready
// until shown, a banner loads at once, a rewarded video is always available and plays to its end.
// Every call prints one line.
using System;

public class IronSourceError { }

public class IronSourcePlacement { }

public static class IronSourceAdUnits
{
    public const string INTERSTITIAL = "interstitial";
    public const string REWARDED_VIDEO = "rewardedVideo";
    public const string BANNER = "banner";
}

public enum IronSourceBannerPosition { TOP, BOTTOM }

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize SMART = new IronSourceBannerSize();
}

public static class IronSourceEvents
{
    public static event Action onInterstitialAdClosedEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onBannerAdLoadedEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;

    internal static void InterstitialClosed() => onInterstitialAdClosedEvent?.Invoke();
    internal static void InterstitialShowFailed() => onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError());
    internal static void RewardedVideoEnded() => onRewardedVideoAdEndedEvent?.Invoke();
    internal static void RewardedVideoRewarded() => onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement());
    internal static void BannerLoaded() => onBannerAdLoadedEvent?.Invoke();
}

public class IronSource
{
    public static readonly IronSource Agent = new IronSource();
    bool interstitialReady;

    static void Say(string line) => Console.WriteLine("ads: " + line);

    /// <summary>
    /// The app key is ignored here, while the SDK uses it to identify the app.
    /// </summary>
    public void init(string appKey, params string[] adUnits) => Say("init " + string.Join(",", adUnits));
    public void setUserId(string userId) => Say("user id " + userId);
    public void shouldTrackNetworkState(bool track) => Say("track network " + track);

    public void loadInterstitial()
    {
        interstitialReady = true;
        Say("interstitial loaded");
    }

    public bool isInterstitialReady()
    {
        Say("interstitial ready " + interstitialReady);
        return interstitialReady;
    }

    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            Say("interstitial show failed");
            IronSourceEvents.InterstitialShowFailed();
            return;
        }
        interstitialReady = false;
        Say("interstitial shown and closed");
        IronSourceEvents.InterstitialClosed();
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        Say("banner loaded " + position);
        IronSourceEvents.BannerLoaded();
    }

    public void displayBanner() => Say("banner shown");
    public void hideBanner() => Say("banner hidden");
    public void destroyBanner() => Say("banner destroyed");

    public bool isRewardedVideoAvailable()
    {
        Say("rewarded video available True");
        return true;
    }

    /// <summary>
    /// Both events fire inside this call, ended before rewarded, so their handlers run before
    /// showRewardedVideo returns; the SDK raises them later, from the ad's own callbacks.
    /// </summary>
    public void showRewardedVideo()
    {
        Say("rewarded video played");
        IronSourceEvents.RewardedVideoEnded();
        IronSourceEvents.RewardedVideoRewarded();
    }
}
