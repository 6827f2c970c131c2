/*
 * Keeps one persistent ad controller. On its first Awake it starts the AdMob SDK and Unity Ads,
 * shows a banner chosen by the inspector size and position, preloads an interstitial and hooks the
 * AdMob rewarded-video events. Interstitial and rewarded requests try AdMob first and fall back to
 * Unity Ads when nothing is loaded, while ShowUnityAd uses the reverse order. Unity Ads rewarded
 * results go through HandleShowResult to the menu or gameplay screen named by GameManager.AdFor,
 * which callers set before asking for an ad.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake on the first instance; any later AdsManager sees it non-null and destroys
    /// itself.
    /// </summary>
    private static AdsManager instance = null;

    [SerializeField]
    private string BannerAdId;

    [SerializeField]
    private string InterstitialAdId;

    [SerializeField]
    private string RewardedVideoId;

    [SerializeField]
    private string UnityAdId;     

    public BannerSize Banner_Size;
    public BannerAt Banner_Position;

    private BannerView AdmobBanner;
    private InterstitialAd AdmobInterstitial;
    private NativeExpressAdView NativeSmallView;
    private NativeExpressAdView NativeLargeView;
    private RewardBasedVideoAd rewardBasedVideo;

    #region Initializer

    public static AdsManager Instance
    {
        get
        {
            // Creates a holder object when none exists; AddComponent runs Awake right away, so the
            // new component registers itself and does the full SDK setup before the getter
            // returns.
            if (instance == null)
            {
                instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            }

            return instance;
        }

    }

    private void Awake()
    {
        if (instance)
        {
            // Destroying the whole object keeps a second copy from starting the SDKs and
            // requesting ads again, for example when a scene with its own AdsManager is reloaded.
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            // Persisting across scene loads keeps the banner, the loaded interstitial and the
            // event subscriptions alive when the menu and play scenes switch.
            DontDestroyOnLoad(gameObject);
            MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");

            // Exactly one branch matches each of the four size and position combinations, so one
            // banner is created and shown at startup.
            if(Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top)
            {
                Debug.Log("Simple top");
                ShowBannerAtTop();
            }
            else if(Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("Simple Bottom");
                ShowBannerAtBottom();
            }
            else if(Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                Debug.Log("smart top");
                ShowSmartBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("smart Bottom");
                ShowSmartBannerAtBottom();
            }

            // Preloading here lets the first ShowInterstitial call find an AdMob ad already loaded
            // instead of falling through to Unity Ads.
            InitInterstitial();
            InitUnity();

            // RewardBasedVideoAd.Instance is shared, so only the surviving instance attaches the
            // handlers below, and it does so once.
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

            RequestRewardBasedVideo();
        }
    }

    #endregion

    #region Banner

    public void InitSmartBannerAtTop()
    {
        // Each Init call builds a new BannerView and overwrites AdmobBanner, so a later Hide acts
        // only on the most recent banner.
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }

    public void InitSmartBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }

    public void InitBannerAtTop()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }

    public void InitBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }

    public void ShowSmartBannerAtTop()
    {
        // Each Show method creates and requests a banner first, so calling one again replaces the
        // banner rather than moving the existing one.
        InitSmartBannerAtTop();
        AdmobBanner.Show();
    }

    public void ShowSmartBannerAtBottom()
    {
        InitSmartBannerAtBottom();
        AdmobBanner.Show();
    }

    public void ShowBannerAtTop()
    {
        InitBannerAtTop();
        AdmobBanner.Show();
    }

    public void ShowBannerAtBottom()
    {
        InitBannerAtBottom();
        AdmobBanner.Show();
    }

    public void HideBanner()
    {
        // AdmobBanner is null until one of the Init or Show banner methods has run, so calling
        // this earlier throws.
        AdmobBanner.Hide();
    }

    #endregion

    #region Interstitial

    //Init Interstitial
    public void InitInterstitial()
    {
        // Replaces any previous interstitial object with a fresh one and starts loading it;
        // ShowInterstitial calls this again whenever it finds nothing loaded.
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobInterstitial.LoadAd(request);
    }

    //Show Interstitial
    public void ShowInterstitial()
    {
        // When AdMob has no ad ready, a new request is started for next time and the Unity Ads
        // default placement is shown if it is ready; when neither is ready, nothing appears.
        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }
        else
        {
            InitInterstitial();
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }
    #endregion
    #region NativeView

    

    #endregion
    #region RewardedVideo

    private void RequestRewardBasedVideo()
    {

        AdRequest request = new AdRequest.Builder().Build();
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Undoes the audio pause that ShowRewardedVideoAd sets when the AdMob video closes.
        AudioListener.pause = false;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "User rewarded with: " + amount.ToString() + " " + type);
        // Records the reward in shared game state after logging the type and amount from the
        // Reward args.
        GameManager.isAds= true;
    }

    public void ShowRewardedVideoAd()
    {
        
        // With no AdMob video loaded, the Unity Ads rewarded placement is shown instead, and its
        // outcome arrives in HandleShowResult.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            // All audio is paused while the AdMob video plays, until it is closed.
            AudioListener.pause = true;
        }
        else
        {
            this.RequestRewardBasedVideo();

            ShowUnityRewardedAd();
            
        }
    }

    public event EventHandler<EventArgs> OnAdLoaded;

    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    public event EventHandler<EventArgs> OnAdOpening;

    public event EventHandler<EventArgs> OnAdStarted;

    public event EventHandler<EventArgs> OnAdClosed;

    public event EventHandler<Reward> OnAdRewarded;

    public event EventHandler<EventArgs> OnAdLeavingApplication;

    #endregion

    #region UnityAds

    /// <summary>
    /// Chosen in the inspector and read only in Awake to pick the startup banner; Smart maps to
    /// AdSize.SmartBanner and Simple to AdSize.Banner.
    /// </summary>
    public enum BannerSize
    {
        Smart,
        Simple   
    };

    public enum BannerAt
    {
        Top,
        Bottom
    };

    public void InitUnity()
    {
        // The guard keeps repeated calls from initialising Unity Ads a second time.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(UnityAdId);
        }
    }

    public void ShowUnityAd()
    {
        // Prefers Unity Ads and falls back to a loaded AdMob interstitial only when Unity Ads is
        // not ready, the reverse of ShowInterstitial.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }
        else if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();

        }
    }

    public void ShowUnityRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        // The callback lets HandleShowResult grant or refuse the reward after the ad ends.
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
        // Both screens are looked up on each result because they live in different scenes; the one
        // named by GameManager.AdFor must exist in the active scene, otherwise the call on it
        // throws.
        Play_UI pui = (Play_UI) FindObjectOfType(typeof(Play_UI));
        MainUI mui = (MainUI) FindObjectOfType(typeof(MainUI));
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // AdFor is "Main" or "Play" as set by the RewardedAds methods; any other value,
                // such as the empty default, only logs.
                if (GameManager.AdFor.Equals("Main"))
                {
                    mui.GotCoin();
                    GameManager.isAds = true;
                }
                if (GameManager.AdFor.Equals("Play"))
                {
                    pui.GotCoin();
                    GameManager.isAds = true;
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                if (GameManager.AdFor.Equals("Main"))
                {
                    // A skip grants nothing; the screen just shows its skip notice.
                    mui.AdsSkip();
                   
                }
                if (GameManager.AdFor.Equals("Play"))
                {
                    pui.AdsSkip();
                    
                }
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (GameManager.AdFor.Equals("Main"))
                {
                    // A failed show is reported to the screen as a connection problem.
                    mui.CheckConnection();

                }
                if (GameManager.AdFor.Equals("Play"))
                {
                    pui.CheckConnection();

                }
                break;
        }
    }

    #endregion
}
