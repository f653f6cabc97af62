/*
 * Sends screen views, events and errors to App Center and Firebase Analytics on Android, and reads
 * the app's version name. Init must run first. It stores the activity and the Firebase instance in
 * static fields that SetScreen, TrackEvent and TrackEventInternal read, starts App Center with
 * analytics and crash reporting, and records a "Loading" screen and event. Because instance and
 * static methods share this static state, platform code can report through the static Internal
 * variants without an instance. The error methods report only to App Center crash reporting.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Firebase.Analytics;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using VisitorCount.Services.Interfaces;
using Xamarin.Forms.Platform.Android;
using Android.OS;
using Microsoft.AppCenter.Crashes;

namespace VisitorCount.Droid.Services
{
    public class AnalyticsService : IAnalyticsService
    {
        static FormsAppCompatActivity _activity;
        public static void Init(FormsAppCompatActivity context)
        {
            _activity = context;
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(context);

            AppCenter.Start("YOUR_APPCENTER_APP_SECRET",
      typeof(Analytics), typeof(Crashes));
            _firebaseAnalytics.SetCurrentScreen(_activity, "Loading", null);
            Analytics.TrackEvent("Loading");
        }
        static FirebaseAnalytics _firebaseAnalytics;
        public void SetScreen(string screenName)
        {
            _firebaseAnalytics.SetCurrentScreen(_activity, screenName, null);
            // Firebase gets the screen name unchanged, while App Center gets it with spaces
            // removed, so "Visitor List" is tracked as "VisitorList".
            Analytics.TrackEvent(screenName.Replace(" ", ""));
        }
        /// <summary>
        /// A new dictionary is built on every call and attached only to App Center events. Firebase
        /// events are logged with no parameters.
        /// </summary>
        static Dictionary<string, string> GetSystemProperties()
        {
            var d = new Dictionary<string, string>();
            d.Add("Model", Build.Model);
            d.Add("Manufacturer", Build.Manufacturer);
            d.Add("Hardware", Build.Hardware);
            d.Add("Device", Build.Device);
            d.Add("CpuAbi", Build.CpuAbi);
            d.Add("OS", "Android " + Build.VERSION.Release);
            return d;
        }


        public void TrackEvent(string eventName)
        {
            Analytics.TrackEvent(eventName, GetSystemProperties());
            _firebaseAnalytics.LogEvent(eventName.Replace(" ", ""),null);
        }
        public static void TrackEventInternal(string eventName)
        {
            Analytics.TrackEvent(eventName, GetSystemProperties());
            _firebaseAnalytics.LogEvent(eventName.Replace(" ", ""), null);
        }

        public static void TrackErrorInternal(Exception exception)
        {
            Crashes.TrackError(exception);
	    }
        public void TrackError(Exception exception)
        {
            Crashes.TrackError(exception);
        }
        /// <summary>
        /// The flag is static, so only the first call on any instance in the process reports. Later
        /// calls return silently, even for different exceptions.
        /// </summary>
        static bool _once;
        public void TrackErrorOnce(Exception exception)
        {
            if (_once) return;
            _once = true;
            Crashes.TrackError(exception);
        }
        public string GetAppVersion()
        {
            // Any failure in the package lookup is swallowed, and the method then returns
            // "Unknown".
            try
            {
                var context = global::Android.App.Application.Context;
                return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            }
            catch { }
            return "Unknown";
        }
    }
}
