using System.ComponentModel;

namespace Norvivex.Creator.General.ViewModels
{
    /// <summary>
    /// Base of the WPF view models: raises PropertyChanged for the bindings.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no name, every binding of the view model is refreshed.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A node property change refreshes the bindings of that property's name.
        /// </summary>
        public void NotifyPropertyChanged(Norvivex.Creator.Properties.CreatorPropertyEventArgs args)
        {
            NotifyPropertyChanged(args.Property?.Name ?? "");
        }
    }
}
