using System.ComponentModel;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// One channel of a Shure device in the channel list: its state, LED and button, which the
    /// data adapters set from the node's properties.
    /// </summary>
    public class ShureChannelViewModel : INotifyPropertyChanged
    {
        private ShureChannelState _state = ShureChannelState.Unknown;
        private bool _led;
        private bool _buttonPressed;

        public ShureChannelViewModel(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The channel number, from 1.
        /// </summary>
        public int Index { get; private set; }

        public string Name { get; private set; }

        public ShureChannelState State
        {
            get { return _state; }
            set { if (_state != value) { _state = value; OnPropertyChanged(nameof(State)); } }
        }

        public bool Led
        {
            get { return _led; }
            set { if (_led != value) { _led = value; OnPropertyChanged(nameof(Led)); } }
        }

        public bool ButtonPressed
        {
            get { return _buttonPressed; }
            set { if (_buttonPressed != value) { _buttonPressed = value; OnPropertyChanged(nameof(ButtonPressed)); } }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
