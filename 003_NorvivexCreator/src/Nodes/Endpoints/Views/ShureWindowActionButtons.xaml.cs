/*
 * Expander that holds a Shure window's action buttons. It has Connected, Identify and
 * ShowLaunchAppButton flags that XAML can bind to, and a LaunchAppRequested event that the owning
 * window can relay.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for ShureWindowActionButtons.xaml
    /// </summary>
    public partial class ShureWindowActionButtons : Expander
    {
        /// <summary>
        /// All three flags default to true through PropertyMetadata, so each reads true until an
        /// owner sets it.
        /// </summary>
        public static readonly DependencyProperty ConnectedProperty = DependencyProperty.Register(nameof(Connected), typeof(bool), typeof(ShureWindowActionButtons), new PropertyMetadata(true));
        public static readonly DependencyProperty IdentifyProperty = DependencyProperty.Register(nameof(Identify), typeof(bool), typeof(ShureWindowActionButtons), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowLaunchAppButtonProperty = DependencyProperty.Register(nameof(ShowLaunchAppButton), typeof(bool), typeof(ShureWindowActionButtons), new PropertyMetadata(true));

        public bool Connected { get => (bool)GetValue(ConnectedProperty); set => SetValue(ConnectedProperty, value); }
        public bool Identify { get => (bool)GetValue(IdentifyProperty); set => SetValue(IdentifyProperty, value); }
        public bool ShowLaunchAppButton { get => (bool)GetValue(ShowLaunchAppButtonProperty); set => SetValue(ShowLaunchAppButtonProperty, value); }

        public event EventHandler LaunchAppRequested;

        public ShureWindowActionButtons()
        {
            InitializeComponent();
        }

        private void LaunchAppClicked(object sender, RoutedEventArgs args)
        {
            // The inner button's RoutedEventArgs are replaced by EventArgs.Empty and the expander
            // becomes the sender, so subscribers cannot tell which element was clicked.
            if (LaunchAppRequested != null)
                LaunchAppRequested(this, EventArgs.Empty);
        }
    }
}
