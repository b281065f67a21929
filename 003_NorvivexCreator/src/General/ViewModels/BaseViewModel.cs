using System.ComponentModel;

namespace Norvivex.Creator.General.ViewModels
{
    /// <summary>
    /// Base of the WPF view models: raises PropertyChanged for the bindings.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
