// Stand-in for the Facebook Unity SDK: Init completes at once and calls back, app events print what they would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Facebook.Unity {
    public delegate void InitDelegate();

    public static class FB {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Unlike the SDK's Init, no onHideUnity or authResponse argument is taken and no app ID is
        /// read.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null) {
            IsInitialized = true;
            Console.WriteLine("Facebook: Init");
            onInitComplete?.Invoke();
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) {
            if (!IsInitialized) throw new InvalidOperationException("Facebook: LogAppEvent before FB.Init");
            var value = valueToSum.HasValue ? " " + valueToSum.Value.ToString(CultureInfo.InvariantCulture) : "";
            var args = parameters == null || parameters.Count == 0 ? "" : " {" + string.Join(", ",
                parameters.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))) + "}";
            Console.WriteLine("Facebook: LogAppEvent " + logEvent + value + args);
        }
    }
}
