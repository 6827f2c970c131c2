// Stand-in for the Google Mobile Ads SDK (AdMob): no network; a load fills at once and a shown ad
// is printed and used up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Initialize does nothing in this stub, whereas the SDK starts its ad services here.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize { name = "Banner" };
        public static readonly AdSize SmartBanner = new AdSize { name = "SmartBanner" };
        public string name;
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        AdSize size;
        AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.size = size;
            this.position = position;
        }

        /// <summary>
        /// LoadAd does nothing here, whereas a real BannerView loads an ad and displays it once
        /// loaded; in this stub the banner appears only through Show.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Debug.Log("AdMob banner shown: " + size.name + " at " + position);
        }

        public void Hide()
        {
            Debug.Log("AdMob banner hidden: " + size.name + " at " + position);
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("AdMob interstitial shown");
            loaded = false;
        }
    }

    public class NativeExpressAdView
    {
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>The shared rewarded video; nothing in the project calls LoadAd on it, so it is never loaded.</summary>
    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
            Debug.Log("AdMob rewarded video shown");
        }
    }
}
