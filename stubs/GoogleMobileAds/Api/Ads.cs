// Stand-in for the Google Mobile Ads interstitial and rewarded ads. An ad loads when asked (an
// empty ad unit id fails); Show plays a loaded ad at once, a rewarded ad pays its reward, then it
// closes; one show per load.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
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

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (!loaded && OnAdFailedToLoad != null)
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[ad] " + adUnitId + " shown");
            Played();
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        protected virtual void Played()
        {
        }
    }

    public class RewardedAd : InterstitialAd
    {
        public event EventHandler<EventArgs> OnUserEarnedReward;

        public RewardedAd(string adUnitId) : base(adUnitId)
        {
        }

        protected override void Played()
        {
            if (OnUserEarnedReward != null) OnUserEarnedReward(this, EventArgs.Empty);
        }
    }
}
