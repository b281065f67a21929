/*
 * A WPF user control for one endpoint channel. It exposes its label, phantom power state, input
 * gain level and the visibility of the phantom and gain parts as dependency properties for
 * binding. After InitializeComponent builds the visual tree, the constructor attaches a handler to
 * a notifier on the Index property. From then on, each change to a positive Index writes that
 * number as a suffix into the Name and Tag of five named child elements. With the default Index of
 * 0, the names from the markup stay as they are.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for EndpointChannelEx.xaml
    /// </summary>
    public partial class EndpointChannelEx : UserControl
    {
        /// <summary>
        /// Held in a field so the notifier stays referenced for as long as the control is.
        /// </summary>
        private PropertyChangeNotifier indexNotifier;
        public EndpointChannelEx()
        {
            InitializeComponent();
            ModifyControlInfo();
        }

        private void ModifyControlInfo()
        {
            indexNotifier = new PropertyChangeNotifier(this, IndexProperty);
            indexNotifier.ValueChanged += (o, e) =>
            {
                // Zero and negative values leave the markup names unchanged. Index 3, for example,
                // turns EndpointGrid into EndpointGrid3.
                if (Index > 0)
                {
                    UpdateControlNamesToIndex(Index);
                }
            };
        }

        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int),
                typeof(EndpointChannelEx), new PropertyMetadata(0));

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// Label defaults to "Channel" until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string),
                typeof(EndpointChannelEx), new PropertyMetadata("Channel"));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty PhantomPowerProperty = DependencyProperty.Register("PhantomPower",
                typeof(bool), typeof(EndpointChannelEx), new PropertyMetadata(false));

        public bool PhantomPower
        {
            get { return (bool)GetValue(PhantomPowerProperty); }
            set { SetValue(PhantomPowerProperty, value); }
        }

        public static readonly DependencyProperty PhantomVisibilityProperty = DependencyProperty.Register("PhantomVisibility",
                typeof(Visibility), typeof(EndpointChannelEx), new PropertyMetadata(Visibility.Visible));

        public Visibility PhantomVisibility
        {
            get { return (Visibility)GetValue(PhantomVisibilityProperty); }
            set { SetValue(PhantomVisibilityProperty, value); }
        }

        /// <summary>
        /// GainLevel holds a SmartNode input gain enum value and starts at its _0dB member.
        /// </summary>
        public static DependencyProperty GainLevelProperty = DependencyProperty.Register("GainLevel",
        typeof(SmartNode.EndpointInputGainType), typeof(EndpointChannelEx),
        new FrameworkPropertyMetadata(SmartNode.EndpointInputGainType._0dB));

        public SmartNode.EndpointInputGainType GainLevel
        {
            get { return (SmartNode.EndpointInputGainType)GetValue(GainLevelProperty); }
            set { SetValue(GainLevelProperty, value); }
        }

        public static readonly DependencyProperty GainVisibilityProperty = DependencyProperty.Register("GainVisibility", typeof(Visibility),
                typeof(EndpointChannelEx), new PropertyMetadata(Visibility.Visible));

        public Visibility GainVisibility
        {
            get { return (Visibility)GetValue(GainVisibilityProperty); }
            set { SetValue(GainVisibilityProperty, value); }
        }

        /// <summary>
        /// Covers the grid, group box, sub panel, gain combobox and phantom power button. The calls
        /// are independent of each other, so their order has no effect.
        /// </summary>
        private void UpdateControlNamesToIndex(int index)
        {
            SetNameAndTag(EndpointGrid, "EndpointGrid", index);
            SetNameAndTag(EndpointGroupBox, "EndpointGroupBox", index);
            SetNameAndTag(SubPanel, "SubPanel", index);
            SetNameAndTag(GainCombobox, "GainCombobox", index);
            SetNameAndTag(PhantomPowerButton, "PhantomPowerButton", index);
        }

        /// <summary>
        /// Writes the same string to Name and Tag: base "GainCombobox" with index 2 gives
        /// "GainCombobox2" for both. The suffix is always added to the base name, so a later index
        /// replaces it rather than stacking on it.
        /// </summary>
        private void SetNameAndTag(FrameworkElement ctrl, string baseName, int index)
        {
            ctrl.Name = baseName + index;
            ctrl.Tag = baseName + index;
        }
    }
}
