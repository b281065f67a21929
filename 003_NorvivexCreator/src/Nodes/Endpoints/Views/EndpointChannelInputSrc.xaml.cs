/*
 * A WPF user control that selects the input source for one endpoint channel. It exposes an index,
 * a label and a SmartNode input source as dependency properties for binding. Index is only stored:
 * nothing here reacts to its changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for EndpointChannelInputSrc.xaml
    /// </summary>
    public partial class EndpointChannelInputSrc : UserControl
    {
        public EndpointChannelInputSrc()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int),
                typeof(EndpointChannelInputSrc), new PropertyMetadata(0));

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so Label defaults to null rather than to a text value.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string),
                typeof(EndpointChannelInputSrc));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// InputSource starts at the input source enum's _A member.
        /// </summary>
        public static DependencyProperty InputSourceProperty = DependencyProperty.Register("InputSource",
                typeof(SmartNode.EndpointInputSourceType), typeof(EndpointChannelInputSrc),
                new FrameworkPropertyMetadata(SmartNode.EndpointInputSourceType._A));

        public SmartNode.EndpointInputSourceType InputSource
        {
            get { return (SmartNode.EndpointInputSourceType)GetValue(InputSourceProperty); }
            set { SetValue(InputSourceProperty, value); }
        }
    }
}
