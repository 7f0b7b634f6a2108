// Stand-in for the AdMob plugin's AndroidAdMob client (banner and interstitial ads): no ad
// service is here, so a banner is made but shows nothing and no interstitial ever loads; a
// rewarded video is shown through AndroidAdMobController.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
    internal GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size) { }
}

public static class AndroidAdMob
{
    public static readonly AdMobClient Client = new AdMobClient();

    public class AdMobClient
    {
        public event Action OnInterstitialLoaded;
        public event Action OnInterstitialOpened;

        public void Init(string bannerUnitId) { }
        public void SetInterstisialsUnitID(string unitId) { }
        public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner(anchor, size); }
        public void LoadInterstitialAd() { }
        public void LoadRewardedVideo() { SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo(); }
        public void ShowRewardedVideo() { SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo(); }
    }
}
