namespace VisitorCount.Services.Interfaces
{
    public interface ISettingsService
    {
        bool KeepScreenOn { get; set; }

        /// <summary>
        /// How many times the app has started or resumed.
        /// </summary>
        int OpenCount { get; set; }
    }
}
