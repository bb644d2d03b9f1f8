    /*
     * Sends a few events to Unity Analytics as custom events and leaves the level, milestone,
     * click and rewarded-complete methods empty. Consent is applied through Unity's global
     * analytics switches rather than checked in each method.
     */
    using System.Collections.Generic;
    using UnityEngine.Analytics;

    public class UnityTracker : ITracker
    {
        public void TrackCompleteAllLevels(int level)
        {
        }

        public void TrackLevelComplete(int level)
        {
        }

        public void TrackRetry(int level)
        {
        }

        public void TrackSkip(int level)
        {
        }

        public void TrackXpromo(XpromoEntry entry)
        {
            // The entry name is the only parameter, keyed "xpromo" like the event itself.
            Analytics.CustomEvent("xpromo", new Dictionary<string, object>
            {
                {"xpromo", entry.Name},
            });
        }

        public void TrackInterstitials10()
        {
        }

        public void TrackInterstitial25()
        {
        }

        public void TrackInterstitials100()
        {
        }

        public void TrackInterstitialShow(string trigger, int total)
        {
            Analytics.CustomEvent("interstitial_show");
        }

        public void TrackInterstitialClick(string trigger)
        {
        }

        public void TrackInterstitialFail(string trigger)
        {
            Analytics.CustomEvent("interstitial_fail");
        }

        public void TrackRewardedVideoShow(string trigger)
        {
            Analytics.CustomEvent("rewarded_video_show");
        }

        public void TrackRewardedVideoComplete(string trigger)
        {
        }

        public void TrackRewardedVideoClick(string trigger)
        {
        }

        public void TrackRewardedVideoFail(string trigger)
        {
            Analytics.CustomEvent("rewarded_video_fail");
        }

        public void SetGdprConsent(bool consent)
        {
            // Analytics, device stats and performance reporting are switched on or off together
            // with consent; limitUserTracking gets the opposite value, so refusing consent limits
            // tracking.
            Analytics.enabled = consent;
            Analytics.deviceStatsEnabled = consent;
            Analytics.limitUserTracking = !consent;
            UnityEngine.Analytics.PerformanceReporting.enabled = consent;
        }

        public void TrackSessionStart()
        {
            Analytics.CustomEvent("session_start");
        }

        public void TrackSessionEnd(int duration)
        {
            // The duration goes in as the int passed to TrackingService.TrackSessionEnd, under the
            // "duration" key.
            Analytics.CustomEvent("session_end", new Dictionary<string, object>
            {
                {"duration", duration},
            });
        }
    }
