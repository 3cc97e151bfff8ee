using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Singleton looked up lazily from the scene; returns null if no AdsManager exists, so callers must
/// tolerate that.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager _instance = null;
    public static AdsManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
            }
            return _instance;
        }
    }
    BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    public bool isNoAds = false;

    public int callAdsCount = 0;

    private void Start()
    {
        // Mediation adapter is initialized before the Mobile Ads SDK so it is registered when the
        // SDK starts.
        GoogleMobileAds.Api.Mediation.AppLovin.AppLovin.Initialize();
        string appId = "YOUR_ADMOB_APP_ID";

        MobileAds.Initialize(appId);

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RequestRewardBasedVideo();

        // With ads switched off at start, neither banner nor interstitial is created, so
        // bannerView and interstitial stay null.
        if (!isNoAds)
        {
            RequestBanner();
            RequestInterstitial();
        }
    }

    private void RequestBanner()
    {
        string _adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(_adUnitId, AdSize.Banner, AdPosition.TopRight);
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// A load can finish after ads were switched off; the banner is destroyed on arrival so it
    /// never stays on screen.
    /// </summary>
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        if(isNoAds)
        {
            bannerView.Destroy();
        }
    }



    /**
     * 
     * 인터스티셜 광고 메서드
     * 
     * 
     */

    /// <summary>
    /// 인터스티셜 광고 로딩
    /// </summary>
    private void RequestInterstitial()
    {
        string _adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Clean up interstitial ad before creating a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Old interstitial is destroyed first so a no-ads state leaves no loaded instance behind.
        if (isNoAds) { return; }

        // Create an interstitial.
        this.interstitial = new InterstitialAd(_adUnitId);

        this.interstitial.OnAdLoaded += HandleOnAdInterstitialLoaded;
        // Closing an interstitial triggers a fresh request, keeping one ready for the next show.
        this.interstitial.OnAdClosed += HandleOnAdClosed;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void HandleOnAdInterstitialLoaded(object sender, System.EventArgs args)
    {
        if(isNoAds)
        {
            interstitial.Destroy();
        }
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        RequestInterstitial();
    }

    /// <summary>
    /// 인터스티셜 광고 보여주기
    /// </summary>
    public void ShowInterstitialCountCall()
    {
        // Shows only on every third call: counts 0 and 1 just increment, the third call resets to
        // 0 and proceeds.
        if(callAdsCount < 2) { callAdsCount++; return;}
        else { callAdsCount = 0; }

        if (isNoAds) { return; }

        // If nothing is loaded yet, a new request is made instead of showing; this call then shows
        // nothing.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }
    public void ShowInterstitial()
    {
        if (isNoAds) { return; }

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }

    /**
     * 
     * 리워드 광고 메서드
     * 
     * 
     */
    private void RequestRewardBasedVideo()
    {
        string _adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, _adUnitId);
    }

    /// <summary>
    /// Shows the loaded video; if none is loaded yet, a new request is made instead of showing.
    /// </summary>
    public void ShowRewardAds(int _num)
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo();
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
    }

    /// <summary>
    /// The rewarded video is one shared instance: a manager that goes with its scene takes its
    /// handlers off it, so each video rewards once.
    /// </summary>
    private void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardBasedVideoClosed;
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    /// <summary>
    /// 광고 제거버전 구입시
    /// </summary>
    public void StopAds()
    {
        Debug.Log("stopAds");
        // Assumes banner and interstitial exist; when ads were off from start these are null.
        bannerView.Destroy();
        interstitial.Destroy();
        UImanager.Instance.btn_noAds.gameObject.SetActive(false);
        
    }

    public void StopBanner()
    {
        // Null check covers the case where the banner was never requested.
        if (bannerView == null) { return; }
        bannerView.Destroy();
    }
}
