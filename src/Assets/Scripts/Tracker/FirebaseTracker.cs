    /*
     * Sends game and ad events to Firebase Analytics, calling FirebaseAnalytics.LogEvent directly
     * from each method with no consent check of its own. SetGdprConsent handles consent once by
     * turning the SDK's collection flag on or off, so whether events are kept depends on that flag
     * at logging time. Single-value events use the name/parameter/value overload. Ad show and
     * click events use Firebase's view-item event with content, content-type, currency and value
     * parameters, and the content type tells interstitial and rewarded events apart.
     */
    using DesperateDevs.Logging;
    using Firebase.Analytics;

    public class FirebaseTracker : ITracker
    {
        private readonly Logger _logger = fabl.GetLogger(typeof(FirebaseTracker).FullName);

        public void TrackCompleteAllLevels(int level)
        {
            // The level goes in as an int parameter, while the Facebook tracker sends the same
            // event with a string value.
            FirebaseAnalytics.LogEvent("Completed_all_levels", "level", level);
        }

        public void TrackLevelComplete(int level)
        {
            FirebaseAnalytics.LogEvent("level_complete", "level", level);
        }

        public void TrackRetry(int level)
        {
            FirebaseAnalytics.LogEvent("retry_level", "level", level);
        }

        public void TrackSkip(int level)
        {
            FirebaseAnalytics.LogEvent("skip_level", "level", level);

        }

        public void TrackXpromo(XpromoEntry entry)
        {
            // Uses Firebase's predefined add-to-wishlist event and records the xpromo entry name
            // as the content type.
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddToWishlist, FirebaseAnalytics.ParameterContentType, entry.Name);
        }

        public void TrackInterstitials10()
        {
            // Milestone events carry no parameters; the count is part of the event name.
            FirebaseAnalytics.LogEvent("10_inters");
        }

        public void TrackInterstitial25()
        {
            FirebaseAnalytics.LogEvent("25_inters");
        }

        public void TrackInterstitials100()
        {
            FirebaseAnalytics.LogEvent("100_inters");
        }

        public void TrackInterstitialShow(string trigger, int total)
        {
            // A value of 0.01 in USD marks an interstitial impression; the trigger goes in the
            // content parameter and "inters" in the content type.
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewItem,
                new Parameter(FirebaseAnalytics.ParameterContent, trigger),
                new Parameter(FirebaseAnalytics.ParameterContentType, "inters"),
                new Parameter(FirebaseAnalytics.ParameterCurrency, "USD"),
                new Parameter(FirebaseAnalytics.ParameterValue, 0.01f));
        }

        public void TrackInterstitialClick(string trigger)
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewItem,
                new Parameter(FirebaseAnalytics.ParameterContent, trigger),
                new Parameter(FirebaseAnalytics.ParameterContentType, "interclick"),
                new Parameter(FirebaseAnalytics.ParameterCurrency, "USD"),
                new Parameter(FirebaseAnalytics.ParameterValue, 0.1f));
        }

        public void TrackInterstitialFail(string trigger)
        {
            // The trigger goes under the content parameter here, whereas rewarded_video_fail below
            // puts it under the content type.
            FirebaseAnalytics.LogEvent("interstitial_fail", FirebaseAnalytics.ParameterContent, trigger);
        }

        public void TrackRewardedVideoShow(string trigger)
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewItem,
                new Parameter(FirebaseAnalytics.ParameterContent, trigger),
                new Parameter(FirebaseAnalytics.ParameterContentType, "rewarded_video"),
                new Parameter(FirebaseAnalytics.ParameterCurrency, "USD"),
                new Parameter(FirebaseAnalytics.ParameterValue, 0.02f));
        }

        public void TrackRewardedVideoComplete(string trigger)
        {
        }

        public void TrackRewardedVideoClick(string trigger)
        {
            // Rewarded clicks reuse the view-item event and are told apart from shows only by the
            // "rewarded_video_click" content type and the 0.1 value.
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewItem,
                new Parameter(FirebaseAnalytics.ParameterContent, trigger),
                new Parameter(FirebaseAnalytics.ParameterContentType, "rewarded_video_click"),
                new Parameter(FirebaseAnalytics.ParameterCurrency, "USD"),
                new Parameter(FirebaseAnalytics.ParameterValue, 0.1f));
        }

        public void TrackRewardedVideoFail(string trigger)
        {
            FirebaseAnalytics.LogEvent("rewarded_video_fail", FirebaseAnalytics.ParameterContentType, trigger);
        }

        public void SetGdprConsent(bool consent)
        {
            // Affects every later LogEvent call from this class, since none of them checks consent
            // itself.
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(consent);
        }

        public void TrackSessionStart()
        {
            FirebaseAnalytics.LogEvent("session_start");
        }

        public void TrackSessionEnd(int duration)
        {
            FirebaseAnalytics.LogEvent("session_end", "duration", duration);
        }
    }
