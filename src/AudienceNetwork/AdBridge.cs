/*
 * Declares callback delegate types for four ad kinds (ad view, interstitial, native and rewarded
 * video). Each kind has a public pair that takes nothing or an error string, and a non-public pair
 * of the same shapes with an int uniqueId added first. One more public callback, the native
 * handler's validation, takes a bool. A second block of the same namespace adds the
 * IAdSettingsBridge interface and an AdSize enum.
 */
namespace AudienceNetwork
{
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
    /// This enum is separate from GoogleMobileAds.Api.AdSize, which is the AdSize that Program and
    /// AdsManager import and use.
    /// </summary>
    public enum AdSize
    {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250
    }
}
