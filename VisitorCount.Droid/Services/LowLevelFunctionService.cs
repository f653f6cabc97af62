/*
 * Changes the window of the activity held in MainActivity.Context, cast to an Android Activity, to
 * set or clear the keep-screen-on flag and to tint the status bar. Keep-screen errors are passed
 * to AnalyticsService.TrackErrorInternal rather than to the caller.
 */
using VisitorCount.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace VisitorCount.Droid.Services
{
    public class LowLevelFunctionService : ILowLevelFunctionService
    {
        public void SetKeepScreenOn(bool active)
        {
            try
            {
                // Any exception, including a failed cast of MainActivity.Context, is reported, and
                // the flag may stay unchanged.
                if (active) ((Android.App.Activity)MainActivity.Context).Window?.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
                else ((Android.App.Activity)MainActivity.Context).Window?.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
            }
            catch (System.Exception exception)
            {
                AnalyticsService.TrackErrorInternal(exception);
            }
        }

        public void SetStatusBarColor(Color color)
        {
            // Window.SetStatusBarColor exists only from API 21, so older versions leave the bar
            // unchanged. There is no try block here, so a failed cast or a null Window throws to
            // the caller.
            if ((int)Android.OS.Build.VERSION.SdkInt > 20)
            {
                ((Android.App.Activity)MainActivity.Context).Window.SetStatusBarColor(color.ToAndroid());
            }
        }
    }
}
