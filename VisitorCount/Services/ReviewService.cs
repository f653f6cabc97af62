using System;
using System.Threading.Tasks;
using VisitorCount.Properties;
using VisitorCount.Services.Interfaces;
using Xamarin.Forms;

namespace VisitorCount.Services
{
    /// <summary>
    /// Asks the user once to rate the app, and opens its store page.
    /// </summary>
    public class ReviewService : IReviewService
    {
        /// <summary>
        /// The start or resume of the app on which the user is asked; the count goes on past it, so
        /// the question comes only once.
        /// </summary>
        private const int PromptOnOpen = 5;

        // The package name that Properties/AndroidManifest.xml gives.
        private const string StoreAddress = "https://play.google.com/store/apps/details?id=com.companyname.visitorcount";

        private ISettingsService _settingsService;

        public ReviewService(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public Task PromptForReview()
        {
            if (++_settingsService.OpenCount != PromptOnOpen)
                return Task.CompletedTask;

            return Device.InvokeOnMainThreadAsync(async () =>
            {
                if (await Application.Current.MainPage.DisplayAlert(Resources.UI_Review_Title, Resources.UI_Review_Message, Resources.UI_Review_Yes, Resources.UI_Review_No))
                    OpenStorePage();
            });
        }

        public void OpenStorePage()
        {
            Device.OpenUri(new Uri(StoreAddress));
        }
    }
}
