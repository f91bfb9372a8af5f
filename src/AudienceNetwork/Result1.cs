/// <summary>
/// Unity stores enum fields as their integer values, so reordering these changes saved data.
/// </summary>
public enum Behavior
{
    idle,
    walk,
    run,
    wander,
    attack,
    dead
}

public enum RenderBillBoardType
{
    Normal,
    Horizontal,
    Vertical
}

namespace AudienceNetwork
{
    /// <summary>
    /// The External variants take a uniqueId before the same arguments as their public
    /// counterparts.
    /// </summary>
    public delegate void FBAdViewBridgeCallback();

    public delegate void FBAdViewBridgeErrorCallback(string error);

    delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);

    delegate void FBAdViewBridgeExternalCallback(int uniqueId);

    public delegate void FBInterstitialAdBridgeCallback();

    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);

    delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

    public delegate void FBNativeAdBridgeCallback();

    public delegate void FBNativeAdBridgeErrorCallback(string error);

    delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

    delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

    /// <summary>
    /// The flag reports whether validation succeeded.
    /// </summary>
    public delegate void FBNativeAdHandlerValidationCallback(bool success);

    public delegate void FBRewardedVideoAdBridgeCallback();

    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

    delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);

    delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);

    interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);

        void setUrlPrefix(string urlPrefix);
    }
}

namespace AudienceNetwork
{
    /// <summary>
    /// Each name encodes the banner height: 50, 90 or 250.
    /// </summary>
    public enum AdSize
    {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250
    }
}

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    public enum NativeAdType
    {
        CustomTemplate
    }
}

namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    /// <summary>
    /// A failed load is reported through OnAdFailedToLoad and not as a return value.
    /// </summary>
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }

    /// <summary>
    /// Images and text are read by asset key. GetAvailableAssetNames lists the keys this ad
    /// provides.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }

    /// <summary>
    /// CreateInterstitialAd binds the ad unit id that a later LoadAd requests for.
    /// </summary>
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }

    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }

    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// The overloads place the view either at an AdPosition anchor or at explicit x, y
        /// coordinates.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
