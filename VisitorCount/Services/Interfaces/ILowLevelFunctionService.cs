/*
 * Asks the platform to keep the screen on and to colour the status bar.
 */
using Xamarin.Forms;

namespace VisitorCount.Services.Interfaces
{
    public interface ILowLevelFunctionService
    {
        void SetKeepScreenOn(bool active);

        void SetStatusBarColor(Color color);
    }
}
