    /*
     * Stands in for a real analytics backend by writing each tracker event to a debug-level log
     * instead of sending it anywhere. Each method logs the event name plus, where present, the
     * level, interstitial total, consent flag, duration or xpromo entry name; trigger strings are
     * not included in any message. It holds no state beyond its logger, so calls can come in any
     * order.
     */
    using DesperateDevs.Logging;

    public class DebugTracker : ITracker
    {
        /// <summary>
        /// The logger is named after the class's full type name, so its output can be filtered
        /// apart from the other trackers' loggers.
        /// </summary>
        private readonly Logger _logger = fabl.GetLogger(typeof(DebugTracker).FullName);

        public void TrackCompleteAllLevels(int level)
        {
            _logger.Debug("TrackCompleteAllLevels : " + level);
        }

        public void TrackLevelComplete(int level)
        {
            _logger.Debug("TrackLevelComplete : " + level);
        }

        public void TrackRetry(int level)
        {
            _logger.Debug("TrackRetry : " + level);
        }

        public void TrackSkip(int level)
        {
            _logger.Debug("TrackSkip : " + level);
        }

        public void TrackXpromo(XpromoEntry entry)
        {
            // Reads entry.Name, so a null entry throws here instead of logging.
            _logger.Debug("TrackXpromo " + entry.Name);
        }

        public void TrackInterstitials10()
        {
            _logger.Debug("TrackInterstitials10");
        }

        public void TrackInterstitial25()
        {
            _logger.Debug("TrackInterstitial25");
        }

        public void TrackInterstitials100()
        {
            _logger.Debug("TrackInterstitials100");
        }

        public void TrackInterstitialShow(string trigger, int total)
        {
            // Total is the running interstitial count that TrackingService computes before the
            // call, e.g. 10 on the tenth show.
            _logger.Debug("TrackInterstitialShow - total: " + total);
        }

        public void TrackInterstitialClick(string trigger)
        {
            _logger.Debug("TrackInterstitialClick");
        }

        public void TrackInterstitialFail(string trigger)
        {
            _logger.Debug("TrackInterstitialFail");
        }

        public void TrackRewardedVideoShow(string trigger)
        {
            _logger.Debug("TrackRewardedVideoShow");
        }

        public void TrackRewardedVideoComplete(string trigger)
        {
            _logger.Debug("TrackRewardedVideoComplete");
        }

        public void TrackRewardedVideoClick(string trigger)
        {
            _logger.Debug("TrackRewardedVideoClick");
        }

        public void TrackRewardedVideoFail(string trigger)
        {
            _logger.Debug("TrackRewardedVideoFail");
        }

        public void SetGdprConsent(bool consent)
        {
            _logger.Debug("SetGdprConsent - consent: " + consent);
        }

        public void TrackSessionStart()
        {
            _logger.Debug("TrackSessionStart");
        }

        public void TrackSessionEnd(int duration)
        {
            _logger.Debug("TrackSessionEnd - duration: " + duration);

        }
    }
