using Android.App;
using Android.Content;
using Android.OS;
using VisitorCount.Droid.Services;
using VisitorCount.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace VisitorCount.Droid
{
    [Activity(Label = "Visitor Count", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// The running activity, through which LowLevelFunctionService reaches the window.
        /// </summary>
        public static Context Context { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Context = this;
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            // Analytics is set up before anything can report to it.
            AnalyticsService.Init(this);
            DependencyService.Register<IAnalyticsService, AnalyticsService>();
            DependencyService.Register<ILowLevelFunctionService, LowLevelFunctionService>();

            LoadApplication(new App());
        }
    }
}
