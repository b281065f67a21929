/*
 * Makes the ToggleButtons directly inside layoutGrid act as one choice for an int Orientation. A
 * click sets Orientation from the button's Tag, and any change to Orientation, from a click or
 * from a binding, re-checks only the buttons whose Tag equals the new value. A Tag that is neither
 * an int nor a numeric string counts as −1, the same as the property's default.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for OrientationWidget.xaml
    /// </summary>
    public partial class OrientationWidget
        : UserControl
    {
        #region Dependency properties

        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(
                "Orientation",
                typeof(int),
                typeof(OrientationWidget),
                new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OrientationWidget.OnOrientationPropertyChanged));

        #endregion Dependency properties

        #region Private methods

        /// <summary>
        /// Tags set in XAML arrive as strings, so "2" parses to 2. An int tag passes through; null
        /// or non-numeric text gives −1.
        /// </summary>
        private static int TagToInt(object tag)
        {
            if (tag is int)
                return (int) tag;

            var tagString = tag as string;

            int value;
            if (tagString != null && int.TryParse(tagString, out value))
                return value;

            return -1;
        }

        private void OnButtonClicked(object sender, RoutedEventArgs args)
        {
            var button = sender as ToggleButton;

            if (button == null) return;

            // Setting the property runs OnOrientationPropertyChanged only if the value differs,
            // and that callback updates the checked state of every button.
            this.Orientation = OrientationWidget.TagToInt(button.Tag);
        }

        private static void OnOrientationPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var widget = sender as OrientationWidget;

            if (widget == null) return;

            widget.SyncUIToOrientation();
        }

        private void SyncUIToOrientation()
        {
            var dir = this.Orientation;

            // Only direct children of layoutGrid are considered; ToggleButtons nested deeper are
            // not synced.
            foreach (var toggleButton in this.layoutGrid.Children.OfType<ToggleButton>())
            {
                toggleButton.IsChecked = OrientationWidget.TagToInt(toggleButton.Tag) == dir;
            }
        }

        #endregion Private methods

        #region Constructors

        public OrientationWidget()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public int Orientation
        {
            get { return (int)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        #endregion Properties
    }
}
