using System;
using System.Globalization;
using System.IO;
using VisitorCount.Services.Interfaces;

namespace VisitorCount.Services
{
    /// <summary>
    /// Keeps each saved value in a small file of its own in the app's local data folder. A failure to
    /// read or save is reported to analytics, and a load then gives the fallback.
    /// </summary>
    internal static class LocalFiles
    {
        public static T Load<T>(string name, T fallback, IAnalyticsService analyticsService)
        {
            try
            {
                var path = PathOf(name);
                if (!File.Exists(path))
                    return fallback;
                return (T)Convert.ChangeType(File.ReadAllText(path), typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                analyticsService.TrackError(exception);
                return fallback;
            }
        }

        public static void Save(string name, object value, IAnalyticsService analyticsService)
        {
            try
            {
                File.WriteAllText(PathOf(name), Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            catch (Exception exception)
            {
                analyticsService.TrackError(exception);
            }
        }

        private static string PathOf(string name)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VisitorCount");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }
    }
}
