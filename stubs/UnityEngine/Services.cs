// Stand-in for Unity's Video player (timed on the player clock), Purchasing product types and Analytics (prints what it would send).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Video {
    public sealed class VideoClip : Object {
        [JsonProperty("length")] double _length;
        VideoClip() { }
        public double length => _length;
    }

    public sealed class VideoPlayer : Behaviour {
        public delegate void EventHandler(VideoPlayer source);
        double _startedAt;
        VideoClip _clip;
        public event EventHandler loopPointReached;
        public VideoClip clip { get => _clip; set { _clip = value; isPlaying = false; } }
        public string url { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is decoded: playback ends on the dspTime clock after the clip's length, or after
        /// one second when there is no clip or its length is zero, and then it stops and raises
        /// loopPointReached.
        /// </summary>
        public double length => clip != null && clip.length > 0 ? clip.length : 1.0;
        public void Play() {
            if (isPlaying || !enabled || !gameObject.activeInHierarchy) return;
            isPlaying = true;
            _startedAt = AudioSettings.dspTime;
        }
        public void Stop() => isPlaying = false;
        void OnDisable() => Stop();
        void Update() {
            if (!isPlaying || AudioSettings.dspTime - _startedAt < length) return;
            _startedAt += length;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.Purchasing {
    public enum ProductType { Consumable, NonConsumable, Subscription }
}

namespace UnityEngine.Analytics {
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics {
        public static bool enabled { get; set; } = true;
        public static bool deviceStatsEnabled { get; set; } = true;
        public static bool limitUserTracking { get; set; }
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null) {
            if (!enabled) return AnalyticsResult.AnalyticsDisabled;
            var data = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(kv => $"{kv.Key}: {kv.Value}")) + "}";
            // The event is only printed, never sent, and the result is Ok whenever analytics is
            // enabled.
            System.Console.WriteLine($"Analytics: {customEventName}{data}");
            return AnalyticsResult.Ok;
        }
    }

    public static class PerformanceReporting {
        public static bool enabled { get; set; } = true;
    }
}
