/*
 * Window for a Shure receiver or transmitter node that relays user actions from its child controls
 * out as window events: connect, identify, launch app, channel button and test button. Each relay
 * puts the window in as sender and passes channel event data on unchanged. An action whose event
 * has no subscribers is ignored.
 */
using System;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for ShureReceiverTransmitterWindow.xaml
    /// </summary>
    public partial class ShureReceiverTransmitterWindow : StandardSPModuleNodeWindow
    {
        /// <summary>
        /// The base constructor sets DataContext and Subtitle from vm before InitializeComponent
        /// runs, so the XAML bindings find the view model at once.
        /// </summary>
        public ShureReceiverTransmitterWindow(IWindowedViewModel vm) : base(vm)
        {
            InitializeComponent();
        }

        private void ConnectClicked(object sender, EventArgs args)
        {
            if (ConnectionRequested != null)
                ConnectionRequested(this, EventArgs.Empty);
        }

        private void IdentifyClicked(object sender, EventArgs args)
        {
            if (IdentificationRequested != null)
                IdentificationRequested(this, EventArgs.Empty);
        }

        private void LaunchAppClicked(object sender, EventArgs args)
        {
            if (LaunchAppRequested != null)
                LaunchAppRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Forwards the same ShureButtonPressedEventArgs instance, so Channel and IsPressed reach
        /// subscribers exactly as the list control built them.
        /// </summary>
        private void OnChannelButtonClicked(object sender, ShureButtonPressedEventArgs args)
        {
            if (ButtonPressed != null)
                ButtonPressed(this, args);
        }

        private void OnTestButtonClicked(object sender, ShureButtonPressedEventArgs args)
        {
            if (TestButtonPressed != null)
                TestButtonPressed(this, args);
        }

        public event EventHandler<ShureButtonPressedEventArgs> ButtonPressed;

        public event EventHandler ConnectionRequested;

        public event EventHandler IdentificationRequested;

        public event EventHandler LaunchAppRequested;

        public event EventHandler<ShureButtonPressedEventArgs> TestButtonPressed;
    }
}
