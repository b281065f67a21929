/*
 * Binds a Shure microphone node to its window. Preset, mute, LED, LED segment and identify values
 * are read from and written to the node directly, and Connect and Disconnect call the node's
 * connection methods. Connect raises ConnectionSuccessful or ConnectionFailed from the node's
 * result. A ShureConnected change notification that finds the node newly disconnected raises
 * ConnectionLost. Label changes on the node become a DeviceLabelString notification plus
 * DeviceLabelStringChanged.
 */
using System;
using System.ComponentModel;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// The view model of a Shure ceiling or table microphone window: the node's preset, mute and
    /// LED settings and its connection, with events for the window's connection messages.
    /// </summary>
    public class ShureMicViewModel : BaseViewModel, IWindowedViewModel
    {
        private readonly ShureMic _node;
        private bool _wasConnected;

        public ShureMicViewModel(ShureMic node)
        {
            _node = node;
            // Seeded from the node, so the first ShureConnected notification is compared with the
            // real starting state rather than false.
            _wasConnected = node.IsConnected;
            node.LabelValueChanged += (sender, args) =>
            {
                NotifyPropertyChanged(nameof(DeviceLabelString));
                DeviceLabelStringChanged?.Invoke(this, EventArgs.Empty);
            };
            // The view model listens to its own notifications, so ConnectionLost depends only on a
            // ShureConnected notification being raised; the node is not polled here.
            PropertyChanged += OnPropertyChanged;
        }

        public event EventHandler ConnectionFailed;
        public event EventHandler ConnectionSuccessful;
        public event EventHandler ConnectionLost;
        public event EventHandler DeviceLabelStringChanged;

        public string DeviceLabelString { get { return _node.LabelString; } }

        public void ShowHelp()
        {
            if (!string.IsNullOrWhiteSpace(_node.HelpPage))
            {
                HelpFileManager.ShowHelp(IDEForm.Instance, _node.HelpPage);
            }
        }

        public bool ShureConnected { get { return _node.IsConnected; } }

        public int Preset
        {
            get { return _node.DevicePreset; }
            set { _node.DevicePreset = value; }
        }

        public bool DeviceMute
        {
            get { return _node.DeviceMute; }
            set { _node.DeviceMute = value; }
        }

        public bool LedState
        {
            get { return _node.LedState; }
            set { _node.LedState = value; }
        }

        /// <summary>
        /// Segment numbers 1 to 4 are passed unchanged to the node, one property per segment.
        /// </summary>
        public bool LedSegState1 { get { return _node.GetLedSegmentState(1); } set { _node.SetLedSegmentState(1, value); } }
        public bool LedSegState2 { get { return _node.GetLedSegmentState(2); } set { _node.SetLedSegmentState(2, value); } }
        public bool LedSegState3 { get { return _node.GetLedSegmentState(3); } set { _node.SetLedSegmentState(3, value); } }
        public bool LedSegState4 { get { return _node.GetLedSegmentState(4); } set { _node.SetLedSegmentState(4, value); } }

        public bool Identify
        {
            get { return _node.Identify; }
            set { _node.Identify = value; }
        }

        /// <summary>
        /// Connects to the microphone and reports the result through the events.
        /// </summary>
        public void Connect()
        {
            // Only the bool returned by InitializeConnection chooses the event; a failed attempt
            // raises ConnectionFailed and never ConnectionLost.
            if (_node.InitializeConnection())
            {
                ConnectionSuccessful?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                ConnectionFailed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Disconnect()
        {
            // None of the connection events is raised here.
            _node.InitializeDisconnection();
        }

        /// <summary>
        /// A connection that drops on its own (not through Disconnect) is reported as lost.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName != nameof(ShureConnected))
            {
                return;
            }
            bool connected = _node.IsConnected;
            // Only a true-to-false step raises the event: connected then disconnected fires once,
            // and a second disconnected notification fires nothing because _wasConnected is
            // already false.
            if (_wasConnected && !connected)
            {
                ConnectionLost?.Invoke(this, EventArgs.Empty);
            }
            _wasConnected = connected;
        }
    }
}
