/*
 * A WPF user control for one endpoint output channel, exposing its label, gain visibility and a
 * SmartNode output gain level as dependency properties. The constructor builds the visual tree and
 * then hooks a notifier on Index. Each change to a positive Index appends that number to the Name
 * and Tag of four named child elements. With the default Index of 0, the markup names stay as they
 * are.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for EndpointChannelOutput.xaml
    /// </summary>
    public partial class EndpointChannelOutput : UserControl
    {
        /// <summary>
        /// Kept as a field so the notifier stays referenced alongside the control.
        /// </summary>
        private PropertyChangeNotifier indexNotifier;
        public EndpointChannelOutput()
        {
            InitializeComponent();
            ModifyControlInfo();
        }

        private void ModifyControlInfo()
        {
            indexNotifier = new PropertyChangeNotifier(this, IndexProperty);
            indexNotifier.ValueChanged += (o, e) =>
            {
                // Values of 0 or below are skipped. Changing Index from 2 to 5 turns
                // OutputGainCombobox2 into OutputGainCombobox5, because the base name is reapplied
                // rather than the current name.
                if (Index > 0)
                {
                    UpdateControlNamesToIndex(Index);
                }
            };
        }

        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int),
                typeof(EndpointChannelOutput), new PropertyMetadata(0));

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string),
                typeof(EndpointChannelOutput), new PropertyMetadata("Channel"));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty GainVisibilityProperty = DependencyProperty.Register("GainVisibility", typeof(Visibility),
                typeof(EndpointChannelOutput), new PropertyMetadata(Visibility.Visible));

        public Visibility GainVisibility
        {
            get { return (Visibility)GetValue(GainVisibilityProperty); }
            set { SetValue(GainVisibilityProperty, value); }
        }

        /// <summary>
        /// GainLevel starts at the output gain enum's _0dB member.
        /// </summary>
        public static DependencyProperty GainLevelProperty = DependencyProperty.Register("GainLevel",
        typeof(SmartNode.EndpointOutputGainType), typeof(EndpointChannelOutput),
        new FrameworkPropertyMetadata(SmartNode.EndpointOutputGainType._0dB));

        public SmartNode.EndpointOutputGainType GainLevel
        {
            get { return (SmartNode.EndpointOutputGainType)GetValue(GainLevelProperty); }
            set { SetValue(GainLevelProperty, value); }
        }

        /// <summary>
        /// Covers the grid, group box, sub panel and output gain combobox. Any element not listed
        /// here keeps its markup name.
        /// </summary>
        private void UpdateControlNamesToIndex(int index)
        {
            SetNameAndTag(EndpointGrid, "EndpointGrid", index);
            SetNameAndTag(EndpointGroupBox, "EndpointGroupBox", index);
            SetNameAndTag(SubPanel, "SubPanel", index);
            SetNameAndTag(OutputGainCombobox, "OutputGainCombobox", index);
        }

        private void SetNameAndTag(FrameworkElement ctrl, string baseName, int index)
        {
            ctrl.Name = baseName + index;
            ctrl.Tag = baseName + index;
        }
    }
}
