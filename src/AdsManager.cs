using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// The one ads manager, kept from the splash screen on: AdMob banners in the four corners, AdMob
/// interstitials over the pause, complete and fail screens, and rewarded video from Unity Ads or
/// else AppLovin.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    // Unity Ads rewarded placement
    public static string zoneId = "rewardedVideo";

    #region Ad ids
    public string admobBannerId;
    public string admobInterstitialId;
    public string unityGameId;
    #endregion

    readonly Dictionary<AdPosition, BannerView> banners = new Dictionary<AdPosition, BannerView>();
    InterstitialAd interstitial;
    string interstitialType;

    void Awake()
    {
        // A second copy, made when the splash scene loads again, removes itself.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        AdsTypeAndDefaultSetting.ClassDefaultSetting();
        Advertisement.Initialize(unityGameId);
        foreach (AdPosition position in new[] { AdPosition.TopLeft, AdPosition.TopRight, AdPosition.BottomLeft, AdPosition.BottomRight })
        {
            banners[position] = new BannerView(admobBannerId, AdSize.Banner, position);
            banners[position].LoadAd(new AdRequest.Builder().Build());
        }
        interstitial = new InterstitialAd(admobInterstitialId);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    #region Banners
    public void ShowAdmobBannerAtTopLeft() { banners[AdPosition.TopLeft].Show(); }
    public void ShowAdmobBannerAtTopRight() { banners[AdPosition.TopRight].Show(); }
    public void ShowAdmobBannerAtBottomLeft() { banners[AdPosition.BottomLeft].Show(); }
    public void ShowAdmobBannerAtBottomRight() { banners[AdPosition.BottomRight].Show(); }
    public void HideAdmobBannerAtTopLeft() { banners[AdPosition.TopLeft].Hide(); }
    public void HideAdmobBannerAtTopRight() { banners[AdPosition.TopRight].Hide(); }
    public void HideAdmobBannerAtBottomLeft() { banners[AdPosition.BottomLeft].Hide(); }
    public void HideAdmobBannerAtBottomRight() { banners[AdPosition.BottomRight].Hide(); }
    #endregion

    #region Interstitials
    public void ShowLevelPauseCompleteQuitAds(string type)
    {
        ShowInterstitial(type);
    }

    public void ShowLevelFailedAds()
    {
        ShowInterstitial("Fail");
    }

    void ShowInterstitial(string type)
    {
        interstitialType = type;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            // No ad to show: report back at once, so the pre-ad panel still closes.
            HandleInterstitialClosed(this, System.EventArgs.Empty);
        }
    }

    void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        if (interstitialType == AdsTypeAndDefaultSetting.Pause)
        {
            AdsTypeAndDefaultSetting.isPause = true;
        }
        else if (interstitialType == AdsTypeAndDefaultSetting.levelcomplete)
        {
            AdsTypeAndDefaultSetting.islevelcomplete = true;
        }
        else
        {
            AdsTypeAndDefaultSetting.islevelFailed = true;
        }
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
    #endregion

    #region Rewarded video
    public void ShowUnityAndApplovinRewardedVideo()
    {
        if (Advertisement.IsReady(zoneId))
        {
            Advertisement.Show(zoneId, new ShowOptions { resultCallback = HandleShowResult });
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    void HandleShowResult(ShowResult result)
    {
        // Only a video watched to the end earns the reward.
        if (result == ShowResult.Finished)
        {
            FindObjectOfType<UIManager_MM>().OnReward();
        }
    }
    #endregion
}
