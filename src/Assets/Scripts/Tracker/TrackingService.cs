    /// <summary>
    /// Passes each call to every tracker in the order given to the constructor. A tracker that
    /// throws stops the ones after it from getting the call.
    /// </summary>
    public class TrackingService
    {
        /// <summary>
        /// Public and never set here; whoever creates the service must assign it.
        /// </summary>
        public static TrackingService Instance;

        readonly Contexts _contexts;
        private readonly ITracker[] _tracker;

        public void TrackAllLevelsCompleted(int level)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackCompleteAllLevels(level);
            }
        }

        public void TrackLevelComplete(int level)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackLevelComplete(level);
            }
        }

        public void TrackSkipLevel(int level)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackSkip(level);
            }
        }

        public void TrackRetryLevel(int level)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackRetry(level);
            }
        }

        public void TrackXpromo(XpromoEntry entry)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackXpromo(entry);
            }
        }

        public void TrackInterstitialShow(string trigger)
        {
            // Takes the stored count, adds one, and saves it back in the app context before any
            // tracker is called. The first show gives total 1, and the tenth gives 10.
            var total = _contexts.app.interstitialsSeen.Value + 1;
            _contexts.app.ReplaceInterstitialsSeen(total);

            // Equality checks fire each milestone only once, on the exact show that reaches it. If
            // the stored count skips past 10, 25 or 100, that milestone is never sent.
            if (total == 10)
            {
                foreach (var tracker in _tracker)
                {
                    tracker.TrackInterstitials10();
                }
            }
            

            if (total == 25)
            {
                foreach (var tracker in _tracker)
                {
                    tracker.TrackInterstitial25();

                }
            }

            if (total == 100)
            {
                foreach (var tracker in _tracker)
                {
                    tracker.TrackInterstitials100();
                }
            }
            
            // The milestone events go out before the show event for the same impression.
            foreach (var tracker in _tracker)
            {
                tracker.TrackInterstitialShow(trigger, total);
            }
        }

        public void TrackInterstitialClick(string trigger)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackInterstitialClick(trigger);
            }
        }

        public void TrackInterstitialFail(string trigger)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackInterstitialFail(trigger);
            }
        }

        public void TrackRewardedVideoShow(string trigger)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackRewardedVideoShow(trigger);
            }
        }

        public void TrackRewardedVideoComplete(string trigger)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackRewardedVideoComplete(trigger);
            }
        }

        public void TrackRewardedVideoClick(string trigger)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackRewardedVideoClick(trigger);
            }
        }

        public void TrackRewardedVideoFail(string trigger)
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackRewardedVideoFail(trigger);
            }
        }

        public void TrackSessionStart()
        {
            foreach (var tracker in _tracker)
            {
                tracker.TrackSessionStart();
            }
        }

        /// <summary>
        /// Name as it stands; callers must use this spelling.
        /// </summary>
        public void TracKSessionEnd(int duration)
        {
            foreach (var tracker in _tracker) 
            {
                tracker.TrackSessionEnd(duration);
            }
        }

        /// <summary>
        /// The trackers are stored as given, with no null check. An empty array makes every call do
        /// nothing, but interstitial shows still increase the count.
        /// </summary>
        public TrackingService(Contexts contexts, params ITracker[] tracker)
        {
            _contexts = contexts;
            _tracker = tracker;
        }

        public void SetGdprConsent(bool consent)
        {
            foreach (var tracker in _tracker)
            {
                tracker.SetGdprConsent(consent);
            }
        }
    }
