    /*
     * Sends game and ad events to the Facebook SDK as app events, but only after GDPR consent has
     * been given. Every public method wraps its FB.LogAppEvent call in a lambda and hands it to
     * Track. Track drops the lambda while consent is false; otherwise it runs it at once or, if
     * the SDK is not yet initialized, from the FB.Init callback. SetGdprConsent sets the shared
     * consent flag and calls Track with no action, so granting consent starts SDK initialization
     * right away. Ad show events and interstitial clicks are each logged twice with the same fixed
     * value: once as a content view and once as an ad impression or ad click.
     */
    using System;
    using System.Collections.Generic;
    using Facebook.Unity;
    using DesperateDevs.Logging;

    public class FacebookTracker : ITracker
    {
        /// <summary>
        /// Defaults to false, so every event sent before SetGdprConsent(true) is discarded rather
        /// than queued.
        /// </summary>
        private bool _consent;

        private readonly Logger _logger = fabl.GetLogger(typeof(FacebookTracker).FullName);

        public void TrackCompleteAllLevels(int level)
        {
            // The level is sent as a string under the "level" key, unlike session_end, whose
            // duration goes in as an int.
            Track(() => { FB.LogAppEvent("Completed_all_levels", null, new Dictionary<string, object> { { "level", level.ToString() } }); });
        }

        public void TrackLevelComplete(int level)
        {
            Track(() => { FB.LogAppEvent("level_complete", null, new Dictionary<string, object> { { "level", level.ToString() } }); });
        }

        public void TrackRetry(int level)
        {
            Track(() => { FB.LogAppEvent("retry_level", null, new Dictionary<string, object> { { "level", level.ToString() } }); });
        }

        public void TrackSkip(int level)
        {
            Track(() => { FB.LogAppEvent("skip_level", null, new Dictionary<string, object> { { "level", level.ToString() } }); });
        }

        public void TrackXpromo(XpromoEntry entry)
        {
            Track(() =>
            {
                // Uses a standard Facebook event name, with "xpromo" as the content id and the
                // entry's name as the content type.
                FB.LogAppEvent("fb_mobile_add_to_wishlist", null,
                    new Dictionary<string, object>
                    {
                        {"fb_content_id", "xpromo"},
                        {"fb_content_type", entry.Name}
                    });
            });
        }

        public void TrackInterstitials10()
        {
            Track(() =>
            {
                FB.LogAppEvent("fb_mobile_level_achieved", null,
                    new Dictionary<string, object> {{"fb_level", "10_inters"}});
            });
        }

        public void TrackInterstitial25()
        {
            Track(() =>
            {
                FB.LogAppEvent("fb_mobile_achievement_unlocked", null,
                    new Dictionary<string, object>() { { "fb_description", "25_inters" } });
            });
        }

        public void TrackInterstitials100()
        {
            Track(() =>
            {
                FB.LogAppEvent("fb_mobile_complete_registration", null,
                    new Dictionary<string, object>() { { "fb_description", "100_inters" } });
            });
        }

        public void TrackInterstitialShow(string trigger, int total)
        {
            Track(() =>
            {
                // The 0.01 value with a USD currency parameter tags each interstitial impression
                // with a fixed amount; the trigger goes under fb_content_type.
                FB.LogAppEvent("fb_mobile_content_view", 0.01f,
                    new Dictionary<string, object>
                    {
                        {"fb_content_type", trigger},
                        {"fb_content_id", "inters"},
                        {"fb_currency", "USD"}
                    });
            });
            Track(() =>
            {
                FB.LogAppEvent("AdImpression", 0.01f,
                    new Dictionary<string, object>()
                    {
                        {"ad_type", "inters"}
                    });
            });
        }

        public void TrackInterstitialClick(string trigger)
        {

            Track(() =>
            {
                // A click carries 0.1, ten times the impression value, and "interclick" as its
                // content id.
                FB.LogAppEvent("fb_mobile_content_view", 0.1f,
                    new Dictionary<string, object>
                    {
                        {"fb_content_type", trigger},
                        {"fb_content_id", "interclick"},
                        {"fb_currency", "USD"}
                    });
            });
            Track(() =>
            {
                FB.LogAppEvent("AdClick", 0.1f,
                    new Dictionary<string, object>()
                    {
                        {"ad_type", "inters"}
                    });
            });
        }

        public void TrackInterstitialFail(string trigger)
        {
            Track(() =>
            {
                FB.LogAppEvent("interstitial_fail");
            });
        }

        public void TrackRewardedVideoShow(string trigger)
        {
            Track(() =>
            {
                // Rewarded video impressions carry 0.02, twice the interstitial impression value.
                FB.LogAppEvent("fb_mobile_content_view", 0.02f,
                    new Dictionary<string, object>
                    {
                        {"fb_content_type", trigger},
                        {"fb_content_id", "rewarded_video"},
                        {"fb_currency", "USD"}
                    });
            });
            Track(() =>
            {
                FB.LogAppEvent("AdImpression", 0.02f,
                    new Dictionary<string, object>()
                    {
                        {"ad_type", "rewarded_video"}
                    });
            });
        }

        public void TrackRewardedVideoComplete(string trigger)
        {
        }

        public void TrackRewardedVideoClick(string trigger)
        {
            Track(() =>
            {
                // The trigger is attached to the AdClick event itself, since no separate
                // content-view event is sent for rewarded clicks.
                FB.LogAppEvent("AdClick", 0.1f,
                            new Dictionary<string, object>()
                            {
                         {"ad_type", "rewarded_video"},
                         {"fb_content_type", trigger}
                            });
            });
        }

        public void TrackRewardedVideoFail(string trigger)
        {
            Track(() =>
            {
                FB.LogAppEvent("rewarded_video_fail", null,
                            new Dictionary<string, object> { { "fb_content_type", trigger } });
            });
        }

        public void SetGdprConsent(bool consent)
        {
            _consent = consent;
            // Passing null is allowed because Track invokes with ?.; with consent true, this call
            // only makes sure FB.Init runs.
            Track(null);
        }

        private void Track(Action trackAction)
        {
            // Consent is read when Track is called, not when the init callback runs, so an action
            // queued before consent is withdrawn still fires.
            if (_consent)
            {
                if (!FB.IsInitialized)
                {
                    // Each call made before initialization passes its own callback to FB.Init, and
                    // its event is sent only from that callback.
                    FB.Init(() =>
                    {
                        trackAction?.Invoke();
                    });
                }
                else
                {
                    trackAction?.Invoke();
                }
            }
        }

        public void TrackSessionStart()
        {
            Track(() =>
            {
                FB.LogAppEvent("session_start");
            });
        }

        public void TrackSessionEnd(int duration)
        {
            Track(() =>
            {
                FB.LogAppEvent("session_end", null, new Dictionary<string, object> { { "duration", duration } });
            });
        }
    }
