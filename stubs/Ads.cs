// Plain stand-ins for the ad SDKs the game calls, which can't be had here: Google Mobile Ads
// (banners and interstitials), Unity Ads (rewarded video) and AppLovin. No network is reached: a
// loaded Google ad is ready at once, an interstitial closes as soon as it is shown, a Unity Ads
// video is ready once initialized and is watched to the end, and no AppLovin ad is ever ready.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { TopLeft, TopRight, BottomLeft, BottomRight }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    /// <summary>A banner in a corner of the screen; the host's screen lists the banners shown.</summary>
    public class BannerView
    {
        public static readonly List<BannerView> shown = new List<BannerView>();
        public readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

        public void LoadAd(AdRequest request) => loaded = true;

        public void Show()
        {
            if (loaded && !shown.Contains(this)) shown.Add(this);
        }

        public void Hide() => shown.Remove(this);
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback?.Invoke(ShowResult.Finished);
    }
}

public static class AppLovin
{
    public static bool IsIncentInterstitialReady() => false;

    public static void ShowRewardedInterstitial() { }
}
