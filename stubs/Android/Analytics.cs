// Stand-in for Firebase Analytics and App Center (Analytics, Crashes), which send to services that
// can't be reached here: each screen, event and error is printed instead.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
        {
            Console.WriteLine($"Firebase screen: {screenName}");
        }

        public void LogEvent(string name, Bundle parameters)
        {
            // Firebase drops an event whose name is not letters, digits and underscores.
            if (Regex.IsMatch(name, "^[A-Za-z0-9_]+$"))
                Console.WriteLine($"Firebase event: {name}");
        }
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        // App Center sends nothing before it is started.
        internal static bool Started { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Started = true;
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (AppCenter.Started)
                Console.WriteLine($"App Center event: {name}" + (properties == null ? "" : $" ({string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"))})"));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception)
        {
            if (AppCenter.Started)
                Console.WriteLine($"App Center error: {exception.GetType().Name}: {exception.Message}");
        }
    }
}
