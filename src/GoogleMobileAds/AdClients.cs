/*
 * Declares the ad-facing enums and the client interfaces for the ad types. IAdLoaderClient reports
 * a failed load or a loaded custom native template ad through events. ICustomNativeTemplateClient
 * exposes assets by key. The interstitial and native-express clients pair create, load, show and
 * destroy calls with events for loading, opening, closing and leaving the application.
 * IMobileAdsClient takes an app id to initialize.
 */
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
        /// <summary>
        /// This is the only native ad type declared here.
        /// </summary>
        CustomTemplate
    }
}

namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }

    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Image assets come back as raw bytes for a key, while text assets are read through
        /// GetText.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        /// <summary>
        /// Reports a click on the named asset, which can be one listed by GetAvailableAssetNames.
        /// </summary>
        void PerformClick(string assetName);

        void RecordImpression();
    }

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
        /// These overloads place the view either at a predefined AdPosition or at explicit x, y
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
