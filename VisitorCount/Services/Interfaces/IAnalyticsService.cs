/*
 * Reports screens, events and errors to analytics, and gives the app version that the support mail
 * names.
 */
using System;

namespace VisitorCount.Services.Interfaces
{
    public interface IAnalyticsService
    {
        void SetScreen(string screenName);

        void TrackEvent(string eventName);

        void TrackError(Exception exception);

        void TrackErrorOnce(Exception exception);

        string GetAppVersion();
    }
}
