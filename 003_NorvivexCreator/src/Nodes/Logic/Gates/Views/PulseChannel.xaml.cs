/*
 * Defines a user control for one channel of a pulse settings view. It exposes the channel Index,
 * the on and off pulse durations, and two flags, SingleMode and ForcedInput, as dependency
 * properties. Both duration setters clamp values to the range 100 to 6000 before storing them.
 * Both flags default to true. A notifier on IndexProperty gives the label and the four editing
 * controls names and text that include the channel number.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Norvivex.Creator.Nodes.Logic.Gates.Views
{
    /// <summary>
    /// Interaction logic for PulseChannel.xaml
    /// </summary>
    public partial class PulseChannel : UserControl
    {
        #region Declarations
        /// <summary>
        /// Defaults to 0. The notifier created in ModifyControlInfo turns each change into a
        /// relabel of the child controls.
        /// </summary>
        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(PulseChannel), new PropertyMetadata(0));
        private const int MaxPulse = 6000;
        private const int MinPulse = 100;
        private PropertyChangeNotifier indexNotifier;
        #endregion

        #region Properties
        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        // All variables are with relation to position within the window only. Not 
        // relational to the group its bound to (ON, or OFF, ETC...)
        public static readonly DependencyProperty PulseOnDurationProperty =
            DependencyProperty.Register("PulseOnDuration", typeof(int), typeof(PulseChannel), new PropertyMetadata(0));
        public int PulseOnDuration
        {
            get { return (int)GetValue(PulseOnDurationProperty); }
            set 
            {
                // For example, 9000 is stored as 6000 and 20 is stored as 100, while values from
                // 100 to 6000 are stored unchanged. The clamp runs only in this setter, so a
                // direct SetValue call stores its value as given.
                if (value > MaxPulse)
                    value = MaxPulse;
                else if (value < MinPulse)
                    value = MinPulse;
                SetValue(PulseOnDurationProperty, value);
            }
        }
        public static readonly DependencyProperty PulseOffDurationProperty =
            DependencyProperty.Register("PulseOffDuration", typeof(int), typeof(PulseChannel), new PropertyMetadata(0));
        public int PulseOffDuration
        {
            get { return (int)GetValue(PulseOffDurationProperty); }
            set 
            {
                // Uses the same limits as PulseOnDuration. For example, 0 is stored as 100.
                if (value > MaxPulse)
                    value = MaxPulse;
                else if (value < MinPulse)
                    value = MinPulse;
                SetValue(PulseOffDurationProperty, value);
            }
        }
        public static readonly DependencyProperty SingleModeProperty =
            DependencyProperty.Register("SingleMode", typeof(bool), typeof(PulseChannel), new PropertyMetadata(true));
        public bool SingleMode
        {
            get { return (bool)GetValue(SingleModeProperty); }
            set { SetValue(SingleModeProperty, value); }
        }
        public static readonly DependencyProperty ForcedInputProperty =
            DependencyProperty.Register("ForcedInput", typeof(bool), typeof(PulseChannel), new PropertyMetadata(true));
        public bool ForcedInput
        {
            get { return (bool)GetValue(ForcedInputProperty); }
            set { SetValue(ForcedInputProperty, value); }
        }
        #endregion

        public PulseChannel()
        {
            InitializeComponent();
            ModifyControlInfo();
        }

        #region Modify Unique Control Information
        private void ModifyControlInfo()
        {
            // The notifier watches IndexProperty itself, so it also reacts to changes that do not
            // go through the Index setter.
            indexNotifier = new PropertyChangeNotifier(this, IndexProperty);
            indexNotifier.ValueChanged += (o, e) =>
            {
                UpdateLabelNames();
            };
        }

        private void UpdateLabelNames()
        {
            // For example, Index 2 gives the label text "Ch. 2" and the names LabelIndex2,
            // SpinnerOn2, SpinnerOff2, CheckboxSingle2 and CheckboxForced2.
            LabelIndex.Content = $"Ch. {Index}";
            LabelIndex.Name = $"LabelIndex{Index}";
            SpinnerOn.Name = $"SpinnerOn{Index}";
            SpinnerOff.Name = $"SpinnerOff{Index}";
            CheckboxSingle.Name = $"CheckboxSingle{Index}";
            CheckboxForced.Name = $"CheckboxForced{Index}";
        }
        #endregion
    }
}
