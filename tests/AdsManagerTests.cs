/*
 * Checks through the captured log that the AdMob banner shows at start and hides on request, that
 * a second interstitial request yields a Unity ad, and that AdsManager.Instance is the scene's
 * AdsManager.
 */
using UnityEngine;
using Xunit;

public class AdsManagerTests : GameTest
{
    [Fact]
    public void BannerAtStartThenInterstitialFallsBackToUnityAds()
    {
        Assert.Contains("Simple Bottom\nAdMob banner shown: Banner at Bottom", log.ToString());
        AdsManager ads = AdsManager.Instance;
        ads.HideBanner();
        Assert.Contains("AdMob banner hidden: Banner at Bottom", log.ToString());

        ads.ShowInterstitial();
        ads.ShowInterstitial();
        ads.ShowUnityAd();
        Assert.EndsWith("AdMob interstitial shown\nUnity ad shown\nUnity ad shown\n", log.ToString());
        Assert.Same(Find<AdsManager>(), ads);
    }
}
