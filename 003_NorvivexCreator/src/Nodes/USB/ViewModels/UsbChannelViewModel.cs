/*
 * Exposes one channel's "muteN" and "levelN" node properties to WPF bindings, where N is the
 * channel number. Each getter and setter looks the property up again, so a missing property reads
 * as false or 0 and writes to it are dropped. The view model listens to the node's
 * PropertyValueChanged and raises PropertyChanged for Mute or Level when the matching property
 * changes, so bound controls refresh. It does so whether the change came from this setter or from
 * elsewhere.
 */
using System;
using System.ComponentModel;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.USB.ViewModels
{
    /// <summary>
    /// One audio channel of a USB card block in its window: the mute of the channel ("muteN") and,
    /// where the block has one, its level ("levelN"), read from and written to the node's
    /// properties.
    /// </summary>
    public class UsbChannelViewModel : INotifyPropertyChanged
    {
        private readonly AbstractNode _node;

        public UsbChannelViewModel(AbstractNode node, int channel)
        {
            _node = node;
            Channel = channel;
            _node.PropertyValueChanged += OnPropertyValueChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// From 1.
        /// </summary>
        public int Channel { get; private set; }

        public string Name { get { return "Channel " + Channel; } }

        public bool HasLevel
        {
            // Checked by name only: channel 2 has a level if the node holds "level2".
            get { CreatorProperty property; return _node.TryGetProperty("level" + Channel, out property); }
        }

        public bool Mute
        {
            get
            {
                CreatorProperty property;
                // The && short-circuits, so a missing property yields false without reading a
                // Value.
                return _node.TryGetProperty("mute" + Channel, out property) && Convert.ToBoolean(property.Value);
            }
            set
            {
                CreatorProperty property;
                // No PropertyChanged is raised here; it arrives through OnPropertyValueChanged
                // once the node reports the change.
                if (_node.TryGetProperty("mute" + Channel, out property))
                {
                    property.SetValue(value);
                }
            }
        }

        public double Level
        {
            get
            {
                CreatorProperty property;
                return _node.TryGetProperty("level" + Channel, out property) ? Convert.ToDouble(property.Value) : 0;
            }
            set
            {
                CreatorProperty property;
                if (_node.TryGetProperty("level" + Channel, out property))
                {
                    property.SetValue(value);
                }
            }
        }

        private void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Names are compared exactly, so channel 1 reacts to "mute1" but not to "mute10".
            if (args.Property.Name == "mute" + Channel)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Mute)));
            }
            else if (args.Property.Name == "level" + Channel)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Level)));
            }
        }
    }
}
