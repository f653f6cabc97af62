/*
 * Starts the app: it builds the service container, shows the main page, and on each start and
 * resume applies the saved keep-screen-on setting and the status bar colour on the UI thread, then
 * asks the review service to prompt. The container has to exist before any of these steps, because
 * every later step resolves its services through Ioc.
 */
using System.Threading;

using VisitorCount.Services.Interfaces;
using VisitorCount.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VisitorCount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // The container is set up before MainPage is created, so anything resolved while the
            // page is built finds its registrations.
            Ioc.Initialise();

            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
            // Runs off the UI thread so start-up is not held up by the review prompt; the window is
            // changed on the UI thread, as Android allows no other.
            ThreadPool.QueueUserWorkItem(async _ =>
            {
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    Ioc.Resolve<ILowLevelFunctionService>().SetKeepScreenOn(Ioc.Resolve<ISettingsService>().KeepScreenOn);
                    // The resource key must be present in the application resources and hold a
                    // Color, or this lookup or cast throws.
                    Ioc.Resolve<ILowLevelFunctionService>().SetStatusBarColor((Color)Current.Resources["counter_background_top"]);
                });

                // The prompt is awaited only after the UI work finishes, so the screen flag and
                // colour are set first.
                await Ioc.Resolve<IReviewService>().PromptForReview();
            });
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            // Resume repeats the start-up work, so the setting is read again and the review prompt
            // gets another chance on every resume.
            ThreadPool.QueueUserWorkItem(async _ =>
            {
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    Ioc.Resolve<ILowLevelFunctionService>().SetKeepScreenOn(Ioc.Resolve<ISettingsService>().KeepScreenOn);
                    Ioc.Resolve<ILowLevelFunctionService>().SetStatusBarColor((Color)Current.Resources["counter_background_top"]);
                });

                await Ioc.Resolve<IReviewService>().PromptForReview();
            });
        }
    }
}
