/*
 * Sets up the flyout page's XAML controls, then binds them to a view model obtained from Ioc.
 */
using VisitorCount.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VisitorCount.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPageFlyout : ContentPage
    {
        public MainPageFlyout()
        {
            InitializeComponent();

            BindingContext = Ioc.Resolve<MainPageFlyoutViewModel>();
        }
    }
}
