// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service, plain: an ad loads on a
// later frame when it has a unit id, is shown as a line "[ad] KIND", and closes on a later frame.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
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

    /// <summary>
    /// Carries no message in this stub, unlike the plugin's failure arguments, which carry the
    /// reason the load failed.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Empty in this stub; the plugin's Reward carries the reward's Type and Amount.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    /// <summary>The stand-in's own: what banners, interstitials and videos share.</summary>
    public abstract class MobileAd
    {
        readonly string kind;
        protected string adUnitId;
        bool loaded, destroyed;

        protected MobileAd(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Load()
        {
            AdsRunner.Later(() =>
            {
                if (destroyed) return;
                if (string.IsNullOrEmpty(adUnitId))
                {
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
                    return;
                }
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
                Loaded();
            });
        }

        protected virtual void Loaded()
        {
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad] " + kind);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            Opened();
            AdsRunner.Later(() =>
            {
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }

        protected virtual void Opened()
        {
        }

        /// <summary>Releases the ad: it loads and shows no more.</summary>
        public void Destroy()
        {
            destroyed = true;
            loaded = false;
            Destroyed();
        }

        protected virtual void Destroyed()
        {
        }
    }

    /// <summary>A banner shows itself once loaded.</summary>
    public class BannerView : MobileAd
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        protected override void Loaded()
        {
            Console.WriteLine("[ad] banner " + position);
        }

        /// <summary>
        /// Only prints a line and changes no state, while the plugin's Hide takes the banner off
        /// the screen.
        /// </summary>
        public void Hide()
        {
            Console.WriteLine("[ad] banner hidden");
        }

        protected override void Destroyed()
        {
            Console.WriteLine("[ad] banner destroyed");
        }
    }

    public class InterstitialAd : MobileAd
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }

    public class RewardBasedVideoAd : MobileAd
    {
        public RewardBasedVideoAd() : base("rewarded video", null)
        {
        }

        public static RewardBasedVideoAd Instance { get { return AdsRunner.Get().Video; } }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        protected override void Opened()
        {
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            // Pays the reward as the video opens, before any of it is watched; the plugin pays
            // only once the player has watched it, so a video closed early there raises no
            // OnAdRewarded.
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }

    /// <summary>The stand-in's own hidden object, kept across scene loads, that answers on a later frame.</summary>
    public class AdsRunner : MonoBehaviour
    {
        static AdsRunner instance;
        internal readonly RewardBasedVideoAd Video = new RewardBasedVideoAd();

        internal static AdsRunner Get()
        {
            if (instance == null)
            {
                var host = new GameObject("[GoogleMobileAds]");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<AdsRunner>();
            }
            return instance;
        }

        internal static void Later(Action action)
        {
            Get().StartCoroutine(NextFrame(action));
        }

        static IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }
    }
}
