/*
 * A channel grid whose toggle button raises Clicked, unless the control is in test configuration,
 * where clicks are swallowed. IsButtonPressed exposes the toggle's current state to the parent
 * list.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for ShureMutableChannelControl.xaml
    /// </summary>
    public partial class ShureMutableChannelControl : Grid
    {
        public static readonly DependencyProperty UseTestConfigurationProperty = DependencyProperty.Register(nameof(UseTestConfiguration), typeof(bool), typeof(ShureMutableChannelControl));
        public static readonly DependencyProperty ShowGPOProperty = DependencyProperty.Register(nameof(ShowGPO), typeof(bool), typeof(ShureMutableChannelControl));

        private void ButtonClicked(object sender, EventArgs args)
        {
            // With UseTestConfiguration true the click is not forwarded, so the parent list raises
            // no ButtonPressed for it.
            if (!UseTestConfiguration && Clicked != null)
                Clicked(this, EventArgs.Empty);
        }

        public bool UseTestConfiguration { get => (bool)GetValue(UseTestConfigurationProperty); set => SetValue(UseTestConfigurationProperty, value); }
        public bool ShowGPO { get => (bool)GetValue(ShowGPOProperty); set => SetValue(ShowGPOProperty, value); }
        public event EventHandler Clicked;

        /// <summary>
        /// Reads the ButtonToggle element directly, so it reflects the state at the time it is
        /// read.
        /// </summary>
        public bool IsButtonPressed => ButtonToggle.ButtonPressed;

        public ShureMutableChannelControl()
        {
            InitializeComponent();
        }
    }
}
