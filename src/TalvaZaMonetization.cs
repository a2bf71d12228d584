/*
 * Loads and shows Google Mobile Ads banner, interstitial and rewarded video ads, each gated by its
 * Use flag, and forwards ad events to EventSys. Start hooks up the rewarded-video handlers, copies
 * the ad unit keys from MonetizationAsset, then makes the first request for each enabled type.
 * Interstitial and rewarded ads are requested again after each close. The rewarded handlers keep a
 * loaded flag that decides whether a failed load is reported.
 */
using UnityEngine;

using GoogleMobileAds;
using System;

using GoogleMobileAds.Api;

public class TalvaZaMonetization : BroadcasterAndRecieverSingletonPersistent<TalvaZaMonetization>
{
    private string _bannerKey;
    private BannerView _bannerView;
    private InterstitialAd _interstitial;
    private string _interstitialKey;
    public AdPosition BannerAdPosition;
    public MonetizationSettings MonetizationAsset;
    private RewardBasedVideoAd _rewardBasedVideo;
    private string _rewardedVideoKey;
    public bool UseBannerAds;
    public bool UseInterstitialAds;
    public bool UseRewardAds;

    /// <summary>
    /// False until the first rewarded video closes. After that, a failed load raises
    /// OnReloadRewardedVideo instead of OnRewardedVideoNotLoaded.
    /// </summary>
    public bool IsLoadVideoSilent;
    /// <summary>
    /// True from a rewarded load until the video opens or starts; while it is true, load failures
    /// are not reported.
    /// </summary>
    private bool isRewardedVideoLoaded;
    private bool isEventAdded;
    public bool ShowAds = false;

    protected override void Start()
    {
        base.Start();
        // RewardBasedVideoAd.Instance is a shared singleton, so its handlers are attached once
        // here and not in each request.
        if (UseRewardAds)
        {
            _rewardBasedVideo = RewardBasedVideoAd.Instance;
            _rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            _rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            _rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            _rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            _rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            _rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            _rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        }

        // Keys are read before any request because the request methods pass these fields to the
        // SDK; the iOS key fields of the asset are not read here.
        _interstitialKey = MonetizationAsset.InterstitialKey;

        _rewardedVideoKey = MonetizationAsset.RewardVideoKey;

        _bannerKey = MonetizationAsset.BannerKey;

        if (UseInterstitialAds)
            RequestInterstitial();

        if (UseRewardAds)
            RequestRewardBasedVideo();


        if (UseBannerAds)
            RequestBanner(BannerAdPosition);
       
    }

    private void RequestBanner(AdPosition position)
    {


        // Each call destroys the previous BannerView and creates a new one.
        if (_bannerView != null) _bannerView.Destroy();
        _bannerView = new BannerView(_bannerKey, AdSize.SmartBanner, position);

        _bannerView.OnAdLoaded += HandleAdLoaded;
        _bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        _bannerView.OnAdOpening += HandleAdOpened;
        _bannerView.OnAdClosed += HandleAdClosed;
        _bannerView.OnAdLeavingApplication += HandleAdLeftApplication;


        _bannerView.LoadAd(CreateAdRequest());
    }

    protected override void SubscribeToEvents()
    {
        base.SubscribeToEvents();



    }
    public void RequestInterstitial()
    {
        // An interstitial shows once, so the old one is destroyed and a new one loaded each time.
        if (_interstitial != null) _interstitial.Destroy();
        _interstitial = new InterstitialAd(_interstitialKey);


        _interstitial.OnAdLoaded += HandleInterstitialLoaded;
        _interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        _interstitial.OnAdOpening += HandleInterstitialOpened;
        _interstitial.OnAdClosed += HandleInterstitialClosed;
        _interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;


        _interstitial.LoadAd(CreateAdRequest());
    }

    public void RequestRewardBasedVideo()
    {
        // An exception from loading is reported as a failed load.
        try
        {
            _rewardBasedVideo = RewardBasedVideoAd.Instance;

            _rewardBasedVideo.LoadAd(CreateAdRequest(), _rewardedVideoKey);
        }
        catch (Exception)
        {
            HandleRewardBasedVideoFailedToLoad(this, null);
        }
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void ShowInterstitial()
    {
        if (!UseInterstitialAds)
            return;


        // When no interstitial is loaded, the call only starts a new load, so nothing is shown
        // this time.
        if (_interstitial.IsLoaded())
            _interstitial.Show();
        else
            RequestInterstitial();
    }

    public void ShowBannerAd()
    {
        if (!UseBannerAds)
            return;
        // Showing rebuilds the banner through RequestBanner, which destroys the current view and
        // loads a fresh one rather than unhiding it.
        RequestBanner(BannerAdPosition);
    }

    public void HideBannerAd()
    {
        if (!UseBannerAds)
            return;

        // Only hides the current view; the next ShowBannerAd replaces it.
        _bannerView.Hide();
    }

    public void ShowRewardBasedVideo()
    {
        try
        {
            // Any exception here is swallowed, and an unloaded video only triggers a new load.
            if (!UseRewardAds)
                return;


            if (_rewardBasedVideo.IsLoaded())
                _rewardBasedVideo.Show();
            else
                RequestRewardBasedVideo();
        }
        catch (Exception)
        {
        }
    }

    #region Banner Events

    private void HandleAdLoaded(object sender, EventArgs args)
    {
    }

    private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
       
    }

    private void HandleAdOpened(object sender, EventArgs args)
    {
    }

    private void HandleAdClosed(object sender, EventArgs args)
    {
    }

    private void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    #region Interstitial Events

    private void HandleInterstitialLoaded(object sender, EventArgs args)
    {
       
    }

    private void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    private void HandleInterstitialOpened(object sender, EventArgs args)
    {
        EventSys.OnInterstitialOpened.Invoke();
    }

    private void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // The next interstitial starts loading before listeners hear of the close.
        RequestInterstitial();
        EventSys.OnInterstitialClosed.Invoke();
    }

    private void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        // Leaving the app is reported with the same event as a close, but no new interstitial is
        // requested.
        EventSys.OnInterstitialClosed.Invoke();
    }

    #endregion

    #region Video Events

    private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        EventSys.OnRewardedVideoLoaded.Invoke();
        isRewardedVideoLoaded = true;
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Example: after a successful load, a further RequestRewardBasedVideo call whose load
        // fails raises no event, because the flag is still true.
        if (!isRewardedVideoLoaded)
        {
            if (!IsLoadVideoSilent)
                EventSys.OnRewardedVideoNotLoaded.Invoke();
            else
                EventSys.OnReloadRewardedVideo.Invoke();
        }
        
    }

    private void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        isRewardedVideoLoaded = false;
    }

    private void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        isRewardedVideoLoaded = false;
        EventSys.OnShowRewardAd.Invoke();
       
    }
    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // From now on, load failures are sent as reload events; the next video is requested right
        // after the close event.
        IsLoadVideoSilent = true;

        EventSys.OnRewardedAdClose.Invoke();
        RequestRewardBasedVideo();
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Raised by the SDK's reward callback; the reward amount and type in args are not used.
        EventSys.OnRewardedAdSucessfull.Invoke();

    }
    private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        EventSys.OnRewardedAdLeave.Invoke();

    }

    #endregion
}
