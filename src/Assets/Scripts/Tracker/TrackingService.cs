    /// <summary>
    /// Fans each game and ad event out to every tracker given to the constructor, calling them one
    /// after another in array order. Beyond the forwarding loops, it only adds an interstitial
    /// counter. Each interstitial show increments a value stored in the Entitas app context and
    /// fires milestone events when the count reaches exactly 10, 25 or 100. Consent changes are
    /// forwarded the same way, and each tracker applies them by its own rules.
    /// </summary>
    public class TrackingService
    {
        /// <summary>
        /// Static handle to a service; nothing in this class assigns it.
        /// </summary>
        public static TrackingService Instance;

        readonly Contexts _contexts;
        /// <summary>
        /// If no trackers are passed, params yields an empty array and every method does nothing.
        /// </summary>
        private readonly ITracker[] _trackers;

        public void TrackAllLevelsCompleted(int level)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackCompleteAllLevels(level);
            }
        }

        public void TrackLevelComplete(int level)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackLevelComplete(level);
            }
        }

        public void TrackSkipLevel(int level)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackSkip(level);
            }
        }

        public void TrackRetryLevel(int level)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackRetry(level);
            }
        }

        public void TrackXpromo(XpromoEntry entry)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackXpromo(entry);
            }
        }

        public void TrackInterstitialShow(string trigger)
        {
            // Needs the app context to already hold an interstitials-seen value; the new total is
            // stored back before any tracker is called.
            var total = _contexts.app.interstitialsSeen.Value + 1;
            _contexts.app.ReplaceInterstitialsSeen(total);

            // Equality checks make each milestone fire only on the show that reaches it: a stored
            // 9 becomes 10 and triggers TrackInterstitials10, while 11 triggers none.
            if (total == 10)
            {
                foreach (var tracker in _trackers)
                {
                    tracker.TrackInterstitials10();
                }
            }
            

            if (total == 25)
            {
                foreach (var tracker in _trackers)
                {
                    tracker.TrackInterstitial25();

                }
            }

            if (total == 100)
            {
                foreach (var tracker in _trackers)
                {
                    tracker.TrackInterstitials100();
                }
            }
            
            // The per-show event runs after any milestone event and receives the updated total,
            // e.g. 25 on the twenty-fifth show.
            foreach (var tracker in _trackers)
            {
                tracker.TrackInterstitialShow(trigger, total);
            }
        }

        public void TrackInterstitialClick(string trigger)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackInterstitialClick(trigger);
            }
        }

        public void TrackInterstitialFail(string trigger)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackInterstitialFail(trigger);
            }
        }

        public void TrackRewardedVideoShow(string trigger)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackRewardedVideoShow(trigger);
            }
        }

        public void TrackRewardedVideoComplete(string trigger)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackRewardedVideoComplete(trigger);
            }
        }

        public void TrackRewardedVideoClick(string trigger)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackRewardedVideoClick(trigger);
            }
        }

        public void TrackRewardedVideoFail(string trigger)
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackRewardedVideoFail(trigger);
            }
        }

        public void TrackSessionStart()
        {
            foreach (var tracker in _trackers)
            {
                tracker.TrackSessionStart();
            }
        }

        public void TrackSessionEnd(int duration)
        {
            foreach (var tracker in _trackers) 
            {
                tracker.TrackSessionEnd(duration);
            }
        }

        public TrackingService(Contexts contexts, params ITracker[] trackers)
        {
            _contexts = contexts;
            _trackers = trackers;
        }

        public void SetGdprConsent(bool consent)
        {
            foreach (var tracker in _trackers)
            {
                tracker.SetGdprConsent(consent);
            }
        }
    }
