using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsManagerTests
{
    [Fact]
    public void BannerAtStartThenInterstitialFallsBackToUnityAds()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Engine.Reset();

        AdsManager ads = AdsManager.Instance;
        Assert.Contains("smart top\nAdMob banner shown: SmartBanner at Top", log.ToString());
        ads.HideBanner();
        Assert.Contains("AdMob banner hidden: SmartBanner at Top", log.ToString());
        Assert.True(ads.gameObject.persistent);

        ads.ShowInterstitial();
        ads.ShowInterstitial();
        ads.ShowUnityAd();
        Assert.EndsWith("AdMob interstitial shown\nUnity ad shown\nUnity ad shown\n", log.ToString());
        Assert.Same(ads, AdsManager.Instance);
    }
}
