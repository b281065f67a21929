/*
 * Window for a Shure transceiver node that re-raises connect, identify, launch app and channel
 * button actions as its own events, with itself as sender. In place of a plain test event it
 * offers a GPO test event. Actions whose events have no subscribers are dropped.
 */
using System;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for ShureTransceiverWindow.xaml
    /// </summary>
    public partial class ShureTransceiverWindow : StandardSPModuleNodeWindow
    {
        /// <summary>
        /// base(vm) assigns the view model as DataContext and subscribes to its label changes
        /// before the XAML loads.
        /// </summary>
        public ShureTransceiverWindow(IWindowedViewModel vm) : base(vm)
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

        private void OnChannelButtonClicked(object sender, ShureButtonPressedEventArgs args)
        {
            if (ButtonPressed != null)
                ButtonPressed(this, args);
        }

        /// <summary>
        /// Relays a GPO test press with the original channel and pressed state, exposed as
        /// TestGPOPressed.
        /// </summary>
        private void OnTestGPOButtonClicked(object sender, ShureButtonPressedEventArgs args)
        {
            if (TestGPOPressed != null)
                TestGPOPressed(this, args);
        }

        public event EventHandler<ShureButtonPressedEventArgs> ButtonPressed;

        public event EventHandler<ShureButtonPressedEventArgs> TestGPOPressed;

        public event EventHandler ConnectionRequested;

        public event EventHandler IdentificationRequested;

        public event EventHandler LaunchAppRequested;
    }
}
