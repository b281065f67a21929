using System;
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// The view model of a Shure wireless receiver window (the MXWAPT access point, the ULXD4
    /// receiver): the node's connection and identify state and one channel per receiver channel,
    /// named by its Dante port label, whose state, LED and button follow the node's properties
    /// txStatus, ledStatus and triggerState of that channel through the data adapters.
    /// </summary>
    public class ShureWirelessViewModel : BaseViewModel, IWindowedViewModel
    {
        private readonly ShureMicBase _node;
        private readonly List<ShureMutableMicStateDataAdapter> _states = new List<ShureMutableMicStateDataAdapter>();
        private readonly List<LedChangeDataAdapter> _leds = new List<LedChangeDataAdapter>();
        private readonly List<ButtonPressDataAdapter> _buttons = new List<ButtonPressDataAdapter>();

        /// <summary>
        /// checkAvailable tells whether a transmitter is present on the channel (index from 0).
        /// </summary>
        public ShureWirelessViewModel(ShureMicBase node, CheckAvailableDelegate checkAvailable)
        {
            _node = node;
            // The device's status words are the state names in capitals ("ACTIVE", "MUTE", ...).
            var remapTable = Enum.GetValues(typeof(ShureChannelState)).Cast<ShureChannelState>().ToDictionary(x => x, x => (object)x.ToString().ToUpper());
            DanteEnums.CarrierCardHelper.GetPortLabels(node.TypeNumber, PortAlign.LEFT, out _, out string[] labels);
            Channels = labels.Select((label, i) => new ShureChannelViewModel(i + 1, label.Trim())).ToList();
            foreach (var channel in Channels)
            {
                _states.Add(new ShureMutableMicStateDataAdapter(node, checkAvailable, "txStatus" + channel.Index, remapTable));
                _leds.Add(new LedChangeDataAdapter(node, "ledStatus" + channel.Index, true, false));
                _buttons.Add(new ButtonPressDataAdapter(node, Logic.RoutableLogicNode.PropTriggerState + channel.Index, true, false));
                CreatorProperty property;
                if (node.TryGetProperty("txStatus" + channel.Index, out property))
                {
                    _states[channel.Index - 1].Update(channel, channel.Index - 1, property);
                }
            }
            node.PropertyValueChanged += OnNodePropertyValueChanged;
            node.LabelValueChanged += (sender, args) =>
            {
                NotifyPropertyChanged(nameof(DeviceLabelString));
                DeviceLabelStringChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler DeviceLabelStringChanged;

        public string DeviceLabelString { get { return _node.LabelString; } }

        public List<ShureChannelViewModel> Channels { get; private set; }

        public bool ShureConnected { get { return _node.IsConnected; } }

        public bool Identify { get { return _node.Identify; } }

        public void ShowHelp()
        {
            if (!string.IsNullOrWhiteSpace(_node.HelpPage))
            {
                HelpFileManager.ShowHelp(IDEForm.Instance, _node.HelpPage);
            }
        }

        /// <summary>
        /// The window's Connect: opens the control link, unless it is open.
        /// </summary>
        public void Connect()
        {
            if (!_node.IsConnected)
            {
                _node.InitializeConnection();
            }
        }

        /// <summary>
        /// The window's Identify: the device's identify light is turned on, or off when on.
        /// </summary>
        public void ToggleIdentify()
        {
            _node.EnqueueCommand(ShureMicBase.ShureCommandType.SetIdentify, _node.Identify ? "OFF" : "ON");
        }

        /// <summary>
        /// A channel's test button: the channel's trigger is on while the button is held.
        /// </summary>
        public void SetTrigger(ShureChannelViewModel channel, bool pressed)
        {
            CreatorProperty property;
            if (_node.TryGetProperty(Logic.RoutableLogicNode.PropTriggerState + channel.Index, out property))
            {
                property.SetValue(pressed);
            }
        }

        private void OnNodePropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            for (int i = 0; i < Channels.Count; i++)
            {
                _states[i].Update(Channels[i], i, args.Property);
                _leds[i].Update(Channels[i], args.Property);
                _buttons[i].Update(Channels[i], args.Property);
            }
        }
    }
}
