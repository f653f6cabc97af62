/*
 * Backs the flyout menu. It has commands that set or reset the counter through IDataService, a
 * keep-screen-on switch that both saves the setting and applies it to the window, and links to the
 * store page and the support mail. Each command getter builds a new Command on every read.
 */
using System;
using VisitorCount.Properties;
using VisitorCount.Services.Interfaces;
using Xamarin.Forms;

namespace VisitorCount.ViewModels
{
    public class MainPageFlyoutViewModel : BaseViewModel
    {
        private IDataService _dataService;
        private ISettingsService _settingsService;
        private ILowLevelFunctionService _lowLevelFunctionService;
        private IReviewService _reviewService;
        private IAnalyticsService _analyticsService;

        public MainPageFlyoutViewModel(IDataService dataService, ISettingsService settingsService, ILowLevelFunctionService lowLevelFunctionService, IReviewService reviewService, IAnalyticsService analyticsService)
        {
            _dataService = dataService;
            _settingsService = settingsService;
            _lowLevelFunctionService = lowLevelFunctionService;
            _reviewService = reviewService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Asks for a number and sets the counter to it; any other answer, or Cancel, leaves it.
        /// </summary>
        public Command SetCounter_Command
        {
            get
            {
                return new Command(async () =>
                {
                    var answer = await Application.Current.MainPage.DisplayPromptAsync(Resources.UI_Flyout_Counter_SetValue, Resources.UI_Flyout_Counter_SetValue_Message, Resources.UI_Dialog_OK, Resources.UI_Dialog_Cancel, keyboard: Keyboard.Numeric);
                    // Cancel gives null, which TryParse rejects just like empty text. A number
                    // beyond the int range also fails and leaves the count unchanged.
                    if (int.TryParse(answer, out var value))
                        await _dataService.SetCounterAsync(value);
                });
            }
        }

        public Command ResetCounter_Command
        {
            get
            {
                return new Command(async () =>
                {
                    await _dataService.ResetCounterAsync();
                });
            }
        }

        /// <summary>
        /// Whether the screen is kept on; a change is saved and applied at once.
        /// </summary>
        public bool KeepScreenOn
        {
            get
            {
                // Read from the settings file on every get, so the switch shows the saved state
                // after a restart.
                return _settingsService.KeepScreenOn;
            }
            set
            {
                // The value is saved first, then applied to the window, then raised so the switch
                // redraws. A failed save is only reported, so the window still changes.
                _settingsService.KeepScreenOn = value;
                _lowLevelFunctionService.SetKeepScreenOn(value);
                RaisePropertyChanged();
            }
        }

        public Command RateApp_Command
        {
            get
            {
                // The method group is passed straight through, so the command opens the store page
                // with no question asked.
                return new Command(_reviewService.OpenStorePage);
            }
        }

        /// <summary>
        /// Opens a new mail to support, with the app's version in its subject.
        /// </summary>
        public Command EmailUs_Command
        {
            get
            {
                return new Command(() =>
                {
                    // The version is formatted into the subject and escaped, so "Visitor Count
                    // 1.0" becomes Visitor%20Count%201.0.
                    var subject = Uri.EscapeDataString(string.Format(Resources.Support_EmailSubject, _analyticsService.GetAppVersion()));
                    Device.OpenUri(new Uri($"mailto:{Resources.Support_EmailAddress}?subject={subject}"));
                });
            }
        }
    }
}
