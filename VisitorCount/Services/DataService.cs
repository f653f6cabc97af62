/*
 * Keeps the visitor count in memory and mirrors each change to a small local file through
 * LocalFiles, then raises CountChanged so listeners can refresh. Increment, decrement and reset
 * all go through SetCounterAsync, so the save and the event happen in one place.
 */
using System;
using System.Threading.Tasks;
using VisitorCount.Services.Interfaces;

namespace VisitorCount.Services
{
    /// <summary>
    /// Holds the counter value, loaded when the service is created and saved on every change.
    /// </summary>
    public class DataService : IDataService
    {
        private const string CountFile = "count";

        private IAnalyticsService _analyticsService;

        public DataService(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
            // A missing file gives 0; an unreadable one is reported to analytics and also gives 0.
            Count = LocalFiles.Load(CountFile, 0, analyticsService);
        }

        public event EventHandler CountChanged;

        public int Count { get; private set; }

        public async Task IncrementCounterAsync()
        {
            await SetCounterAsync(Count + 1);
            // Only increments are tracked, and only after the new count is set, saved and
            // announced.
            _analyticsService.TrackEvent("Visit Added");
        }

        public Task DecrementCounterAsync()
        {
            return SetCounterAsync(Count - 1);
        }

        public Task ResetCounterAsync()
        {
            return SetCounterAsync(0);
        }

        public Task SetCounterAsync(int value)
        {
            // Runs synchronously. A decrement from 0 gives -1, and a failed save is only reported,
            // so the in-memory count still changes.
            Count = value;
            LocalFiles.Save(CountFile, value, _analyticsService);
            CountChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
    }
}
