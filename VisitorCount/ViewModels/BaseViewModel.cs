/*
 * Lets view models tell bound views that a property's value changed.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace VisitorCount.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called without an argument, it uses the calling member's name.
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
