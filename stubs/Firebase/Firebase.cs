// Stand-in for the Firebase SDK (app, Analytics, Crashlytics): initialization completes at once, analytics prints what it would send.
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase {
    public enum DependencyStatus { Available, UnavailableOther }

    public sealed class FirebaseApp {
        static FirebaseApp _default;

        public string Name { get; private set; }

        public static FirebaseApp DefaultInstance {
            get { return _default ?? (_default = new FirebaseApp { Name = "[DEFAULT]" }); }
        }

        /// <summary>
        /// Always reports Available at once, while the SDK's check can take time, try to fix Google
        /// Play services on Android and return other statuses.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() {
            Console.WriteLine("Firebase: CheckAndFixDependencies " + DependencyStatus.Available);
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics {
    public sealed class Parameter {
        public string Name { get; private set; }
        public object Value { get; private set; }

        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }
    }

    public static class FirebaseAnalytics {
        public const string EventAddToWishlist = "add_to_wishlist";
        public const string EventViewItem = "view_item";
        public const string ParameterContent = "content";
        public const string ParameterContentType = "content_type";
        public const string ParameterCurrency = "currency";
        public const string ParameterValue = "value";

        static bool _collectionEnabled = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled) {
            _collectionEnabled = enabled;
            Console.WriteLine("Firebase: SetAnalyticsCollectionEnabled " + (enabled ? "true" : "false"));
        }

        public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, long parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, double parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }

        // Events logged while collection is disabled are dropped, as the SDK does.
        public static void LogEvent(string name, params Parameter[] parameters) {
            if (!_collectionEnabled) return;
            var args = parameters.Length == 0 ? "" : " {" + string.Join(", ", parameters.Select(p => p.Name + "=" +
                (p.Value is double d ? d.ToString("G7", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture)))) + "}";
            Console.WriteLine("Firebase: LogEvent " + name + args);
        }
    }
}

namespace Firebase.Crashlytics {
    public static class Crashlytics {
        static bool _enabled = true;

        public static bool IsCrashlyticsCollectionEnabled {
            get { return _enabled; }
            set { _enabled = value; System.Console.WriteLine("Firebase: Crashlytics collection " + (value ? "enabled" : "disabled")); }
        }
    }
}
