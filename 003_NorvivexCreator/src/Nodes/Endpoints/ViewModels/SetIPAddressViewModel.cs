/*
 * Holds the three address strings of the set-IP-address dialog exactly as entered. Every set
 * raises PropertyChanged for that property, even when the value is unchanged, and no format check
 * is made here.
 */
using System.ComponentModel;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// The values of the set-IP-address dialog.
    /// </summary>
    public class SetIPAddressViewModel : INotifyPropertyChanged
    {
        private string _ipAddress;
        private string _subnetMask;
        private string _gateway;

        public event PropertyChangedEventHandler PropertyChanged;

        public string IPAddress { get { return _ipAddress; } set { _ipAddress = value; OnPropertyChanged(nameof(IPAddress)); } }

        public string SubnetMask { get { return _subnetMask; } set { _subnetMask = value; OnPropertyChanged(nameof(SubnetMask)); } }

        public string Gateway { get { return _gateway; } set { _gateway = value; OnPropertyChanged(nameof(Gateway)); } }

        /// <summary>
        /// Raises the event only when a listener is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
