// Stand-in for the ads SDK behind AdsManager: no ad is shown. Rewarded videos are available
// while online and a shown one finishes; interstitials close at once and are skipped after
// no-ads; AdEvents.RewardAdAvailability is raised when availability changes.
using System;
using Core.Utils;
using UnityEngine;

namespace Core.Ads
{
    public class AdEvents
    {
        public delegate void AvailabilityDelegate(bool available);

        public static event AvailabilityDelegate RewardAdAvailability;
        public static void SendRewardAdAvailabilityEvent(bool available)
        {
            if (RewardAdAvailability != null)
            {
                RewardAdAvailability(available);
            }
        }
    }

    public class AdsManager : MonoSingleton<AdsManager>
    {
        public enum BannerPosition
        {
            TOP,
            BOTTOM
        }

        public enum VideoResult
        {
            Finished,
            Failed,
            FailedNoInternet
        }

        private bool m_noAds;
        private bool m_available;

        protected override void Init()
        {
            m_available = Online();
        }

        protected override void Update()
        {
            base.Update();
            if (Online() != m_available)
            {
                m_available = !m_available;
                ServiceLog.Record("Ads: rewarded videos available " + m_available);
                AdEvents.SendRewardAdAvailabilityEvent(m_available);
            }
        }

        private static bool Online()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public bool CanShowUserRequestedAd(string location)
        {
            return Online();
        }

        public void ShowUserRequestedAd(Action<VideoResult> callback, string location)
        {
            VideoResult result = Online() ? VideoResult.Finished : VideoResult.FailedNoInternet;
            ServiceLog.Record("Ads: rewarded video " + location + " " + result);
            callback(result);
        }

        public void TryToShowInterstitial(string location, Action onComplete)
        {
            ServiceLog.Record("Ads: interstitial " + location + (m_noAds ? " skipped, no ads" : " shown and closed"));
            onComplete();
        }

        public void LoadInterstitial()
        {
            ServiceLog.Record("Ads: interstitial loaded");
        }

        public void SetBannerPosition(BannerPosition position)
        {
            ServiceLog.Record("Ads: banner at " + position);
        }

        public void EnableBannerAds(bool enable)
        {
            ServiceLog.Record("Ads: banners " + (enable && !m_noAds ? "on" : "off"));
        }

        public void LockScreen()
        {
            ServiceLog.Record("Ads: screen locked");
        }

        public void OnPurchasedNoAds()
        {
            m_noAds = true;
            ServiceLog.Record("Ads: no ads from now on");
        }

        public void SetConsent(bool consent)
        {
            ServiceLog.Record("Ads: consent " + consent);
        }
    }
}
