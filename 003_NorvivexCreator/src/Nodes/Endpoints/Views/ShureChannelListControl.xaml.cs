/*
 * Hosts a list of Shure channels and turns clicks from its child controls into three events of its
 * own. Each event carries the channel view model and the button's pressed state, with this control
 * as sender. Channel buttons identify their channel through DataContext, while test and GPO test
 * buttons identify it through Tag. Bool and string dependency properties such as
 * ShowTestConfiguration, UseTestConfiguration and ShowGPO carry settings in from the owner, and
 * the bool ones start as false.
 */
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for ShureChannelListControl.xaml
    /// </summary>
    public partial class ShureChannelListControl : StackPanel
    {
        /// <summary>
        /// Registered by a literal name rather than nameof, so the string must stay equal to the
        /// CLR property name for XAML to set it.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable<ShureChannelViewModel>), typeof(ShureChannelListControl));

        public IEnumerable<ShureChannelViewModel> ItemsSource { get => GetValue(ItemsSourceProperty) as IEnumerable<ShureChannelViewModel>; set => SetValue(ItemsSourceProperty, value); }

        public static readonly DependencyProperty ShowTestConfigurationProperty = DependencyProperty.Register(nameof(ShowTestConfiguration), typeof(bool), typeof(ShureChannelListControl));

        public bool ShowTestConfiguration { get => (bool)GetValue(ShowTestConfigurationProperty); set => SetValue(ShowTestConfigurationProperty, value); }

        public ShureChannelListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared path for channel buttons. The sender must be a ShureMutableChannelControl whose
        /// DataContext is a ShureChannelViewModel, or the click is dropped silently. The click is
        /// also dropped when the handler has no subscribers, and args is not used.
        /// </summary>
        private void HandleButtonEvent(EventHandler<ShureButtonPressedEventArgs> handler, object sender, EventArgs args)
        {
            var button = sender as ShureMutableChannelControl;
            var channel = button?.DataContext as ShureChannelViewModel;
            if (channel == null || handler == null)
                return;

            // The pressed state is read from the child control at the moment the click is handled.
            handler(this, new ShureButtonPressedEventArgs(channel, button.IsButtonPressed));
        }

        private void OnChannelButtonClicked(object sender, EventArgs args)
        {
            HandleButtonEvent(ButtonPressed, sender, args);
        }

        /// <summary>
        /// Test buttons carry their channel in Tag, not DataContext; a sender that is not a
        /// PressAndHoldButton, or has no channel in Tag, raises nothing.
        /// </summary>
        private void OnTestConfigurationTestButtonClicked(object sender, EventArgs args)
        {
            var button = sender as PressAndHoldButton;
            var channel = button?.Tag as ShureChannelViewModel;
            if (channel == null || TestButtonPressed == null)
                return;

            TestButtonPressed(this, new ShureButtonPressedEventArgs(channel, button.ButtonPressed));
        }

        /// <summary>
        /// Follows the test button path, but raises TestGPOButtonPressed.
        /// </summary>
        private void OnTestConfigurationTestGPOButtonClicked(object sender, EventArgs args)
        {
            var button = sender as PressAndHoldButton;
            var channel = button?.Tag as ShureChannelViewModel;
            if (channel == null || TestGPOButtonPressed == null)
                return;

            TestGPOButtonPressed(this, new ShureButtonPressedEventArgs(channel, button.ButtonPressed));
        }

        /// <summary>
        /// Subscribers receive this list control as sender, not the child button.
        /// </summary>
        public event EventHandler<ShureButtonPressedEventArgs> ButtonPressed;
        public event EventHandler<ShureButtonPressedEventArgs> TestButtonPressed;
        public event EventHandler<ShureButtonPressedEventArgs> TestGPOButtonPressed;

        public static readonly DependencyProperty TestConfigurationLabelProperty = DependencyProperty.Register(nameof(TestConfigurationLabel), typeof(string), typeof(ShureChannelListControl));
        public static readonly DependencyProperty GPOTestConfigurationLabelProperty = DependencyProperty.Register(nameof(GPOTestConfigurationLabel), typeof(string), typeof(ShureChannelListControl));
        public static readonly DependencyProperty UseTestConfigurationProperty = DependencyProperty.Register(nameof(UseTestConfiguration), typeof(bool), typeof(ShureChannelListControl));
        public static readonly DependencyProperty ShowGPOProperty = DependencyProperty.Register(nameof(ShowGPO), typeof(bool), typeof(ShureChannelListControl));

        public string TestConfigurationLabel { get => GetValue(TestConfigurationLabelProperty) as string; set => SetValue(TestConfigurationLabelProperty, value); }
        public string GPOTestConfigurationLabel { get => GetValue(GPOTestConfigurationLabelProperty) as string; set => SetValue(GPOTestConfigurationLabelProperty, value); }
        public bool UseTestConfiguration { get => (bool)GetValue(UseTestConfigurationProperty); set => SetValue(UseTestConfigurationProperty, value); }
        public bool ShowGPO { get => (bool)GetValue(ShowGPOProperty); set => SetValue(ShowGPOProperty, value); }
    }
}
