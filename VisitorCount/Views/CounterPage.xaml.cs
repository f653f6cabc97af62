/*
 * Xamarin.Forms page that takes its view model and analytics service from Ioc when constructed,
 * then reports the "Counter" screen name each time it is shown.
 */
using VisitorCount.Services.Interfaces;
using VisitorCount.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VisitorCount.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CounterPage : ContentPage
    {
        private IAnalyticsService _analyticsService;

        public CounterPage()
        {
            InitializeComponent();
            BindingContext = Ioc.Resolve<CounterViewModel>();
            _analyticsService = Ioc.Resolve<IAnalyticsService>();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so navigating back to the page reports the screen again.
            _analyticsService.SetScreen("Counter");
        }
    }
}
