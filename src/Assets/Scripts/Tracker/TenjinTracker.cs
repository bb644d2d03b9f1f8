    /// <summary>
    /// Forwards a subset of tracker events to a Tenjin instance obtained from the API key in the
    /// constructor. The forwarded events are the 25 and 100 interstitial milestones, interstitial
    /// and rewarded clicks, and session start, which connects the instance. Consent maps to Tenjin
    /// opt-in or opt-out; the remaining interface methods have empty bodies, so those events are
    /// not sent to Tenjin.
    /// </summary>
    public class TenjinTracker : ITracker
    {
        /// <summary>
        /// Assigned once in the constructor; every sending method goes through this shared
        /// instance.
        /// </summary>
        private readonly BaseTenjin _tracker;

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
        }

        public void TrackInterstitials10()
        {
        }

        public void TrackInterstitial25()
        {
            _tracker.SendEvent("25_inters");
        }

        public void TrackInterstitials100()
        {
            _tracker.SendEvent("100_inters");
        }

        public void TrackInterstitialShow(string trigger, int total)
        {
        }

        public void TrackInterstitialClick(string trigger)
        {
            // Only the interstitial click passes the trigger along; the rewarded click sends its
            // event name alone.
            _tracker.SendEvent("interclick", trigger);
        }

        public void TrackInterstitialFail(string trigger)
        {
        }

        public void TrackRewardedVideoShow(string trigger)
        {
        }

        public void TrackRewardedVideoComplete(string trigger)
        {
        }

        public void TrackRewardedVideoClick(string trigger)
        {
            _tracker.SendEvent("rewardedclick");
        }

        public void TrackRewardedVideoFail(string trigger)
        {
        }

        public void SetGdprConsent(bool consent)
        {
            if (consent)
            {
                _tracker.OptIn();
            }
            else
            {
                _tracker.OptOut();
            }
        }

        public void TrackSessionStart()
        {
            // Connect is the only call made at session start; there is no matching call at session
            // end.
            _tracker.Connect();
        }

        public void TrackSessionEnd(int duration)
        {
        }

        public TenjinTracker(string tenjinApiKey)
        {
            _tracker = Tenjin.getInstance(tenjinApiKey);
        }
    }
