/*
 * Master-detail page whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#nullable enable
namespace VisitorCount.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Builds the controls declared in the paired XAML.
        /// </summary>
        public MainPage() => InitializeComponent();
    }
}
