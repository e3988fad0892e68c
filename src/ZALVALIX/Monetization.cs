using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace ZALVALIX
{
    public enum AdType
    {
        INTERSTITIAL
    }

    /// <summary>
    /// Scene object that loads an interstitial and a rewarded ad, and loads each again after it
    /// closes.
    /// </summary>
    public class Monetization : Singleton<Monetization>
    {
        public string interstitialId;
        public string rewardVideoId;

        private InterstitialAd interstitial;
        private RewardedAd rewardVideo;
        private Action onRewarded;

        public static bool isRewardVideoAvaiable
        {
            get { return instance.rewardVideo.IsLoaded(); }
        }

        private void Start()
        {
            interstitial = new InterstitialAd(interstitialId);
            rewardVideo = new RewardedAd(rewardVideoId);
            interstitial.OnAdFailedToLoad += OnAdFailedToLoad;
            rewardVideo.OnAdFailedToLoad += OnAdFailedToLoad;
            interstitial.OnAdClosed += (sender, args) => interstitial.LoadAd(new AdRequest.Builder().Build());
            rewardVideo.OnAdClosed += (sender, args) => rewardVideo.LoadAd(new AdRequest.Builder().Build());
            rewardVideo.OnUserEarnedReward += (sender, args) => onRewarded();
            interstitial.LoadAd(new AdRequest.Builder().Build());
            rewardVideo.LoadAd(new AdRequest.Builder().Build());
        }

        private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("Ad failed to load: " + args.Message);
        }

        public static void Show(AdType type)
        {
            if (type == AdType.INTERSTITIAL) instance.interstitial.Show();
        }

        /// <summary>
        /// Shows the rewarded ad; onRewarded runs only when its reward is paid.
        /// </summary>
        public static void ShowRewardVideo(Action onRewarded)
        {
            instance.onRewarded = onRewarded;
            instance.rewardVideo.Show();
        }
    }
}
