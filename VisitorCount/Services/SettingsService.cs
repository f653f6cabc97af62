/*
 * Every get reads the file again and every set writes it, with no cache, so a read right after a
 * write sees the new value. A missing or unreadable file reads as false or 0.
 */
using VisitorCount.Services.Interfaces;

namespace VisitorCount.Services
{
    /// <summary>
    /// The app's settings, each read from and saved to its own file at once.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        private IAnalyticsService _analyticsService;

        public SettingsService(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

        public bool KeepScreenOn
        {
            // nameof makes the property name the file name, beside the counter's "count" file.
            get { return LocalFiles.Load(nameof(KeepScreenOn), false, _analyticsService); }
            set { LocalFiles.Save(nameof(KeepScreenOn), value, _analyticsService); }
        }

        public int OpenCount
        {
            get { return LocalFiles.Load(nameof(OpenCount), 0, _analyticsService); }
            set { LocalFiles.Save(nameof(OpenCount), value, _analyticsService); }
        }
    }
}
