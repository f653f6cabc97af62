using System;
using VisitorCount.Services.Interfaces;
using Xamarin.Forms;

namespace VisitorCount.ViewModels
{
    public class CounterViewModel : BaseViewModel
    {
        private IDataService _dataService;

        /// <summary>
        /// Create a ViewModel for interacting with a counter
        /// </summary>
        /// <param name="dataService">A service to make data retrival and saving easier</param>
        public CounterViewModel(IDataService dataService)
        {
            _dataService = dataService;
            _dataService.CountChanged += (s, e) =>
            {
                // Count is computed from the service on each read, so this event is the only way
                // bound views learn that the value changed.
                RaisePropertyChanged(nameof(Count));
            };
        }

        /// <summary>
        /// The current counter value.
        /// </summary>
        public string Count
        {
            get
            {
                // "N0" adds group separators and no decimals for the current culture, e.g. 12345
                // shows as "12,345".
                return _dataService.Count.ToString("N0");
            }
        }

        /// <summary>
        /// Increments the counter value.
        /// </summary>
        public Command IncrementCountCommand
        {
            get
            {
                // Each read of the property builds a new Command, so a binding gets whatever
                // instance exists when it reads.
                return new Command(async () =>
                {
                    // The command does not update Count itself; the display refreshes through the
                    // service's CountChanged event.
                    await _dataService.IncrementCounterAsync();
                });
            }
        }

        /// <summary>
        /// Decrements the counter value
        /// </summary>
        public Command DecrementCountCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _dataService.DecrementCounterAsync();
                });
            }
        }
    }
}
