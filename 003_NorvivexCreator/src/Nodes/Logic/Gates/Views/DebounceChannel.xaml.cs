/*
 * Defines a user control for one channel of a debounce settings view. It exposes the channel Index
 * and its on and off delays as dependency properties. The OnDelay and OffDelay setters clamp
 * values to the range 100 to 6000 before storing them. A notifier on IndexProperty relabels and
 * renames the child controls whenever the index changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Norvivex.Creator.Nodes.Logic.Gates.Views
{
    /// <summary>
    /// Interaction logic for DebounceChannel.xaml
    /// </summary>
    public partial class DebounceChannel : UserControl
    {
        #region Declarations
        /// <summary>
        /// Defaults to 0 until a channel number is assigned. Each change is picked up by the
        /// notifier created in ModifyControlInfo.
        /// </summary>
        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(DebounceChannel), new PropertyMetadata(0));
        private const int MaxDelay = 6000;
        private const int MinDelay = 100;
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
        public static readonly DependencyProperty OnDelayProperty =
            DependencyProperty.Register("OnDelay", typeof(int), typeof(DebounceChannel), new PropertyMetadata(0));
        public int OnDelay
        {
            get { return (int)GetValue(OnDelayProperty); }
            set 
            {
                // For example, 7000 is stored as 6000 and 50 is stored as 100, while values from
                // 100 to 6000 are stored unchanged. The clamp runs only in this setter, so a
                // direct SetValue call stores its value as given.
                if (value > MaxDelay)
                    value = MaxDelay;
                else if (value < MinDelay)
                    value = MinDelay;
                SetValue(OnDelayProperty, value); 
            }
        }
        public static readonly DependencyProperty OffDelayProperty =
            DependencyProperty.Register("OffDelay", typeof(int), typeof(DebounceChannel), new PropertyMetadata(0));
        public int OffDelay
        {
            get { return (int)GetValue(OffDelayProperty); }
            set 
            { 
                if (value > MaxDelay)
                    value = MaxDelay;
                else if (value < MinDelay)
                    value = MinDelay;
                SetValue(OffDelayProperty, value); 
            }
        }
        #endregion

        public DebounceChannel()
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
            // For example, Index 3 gives the label text "Ch. 3" and the names LabelIndex3,
            // SpinnerOn3 and SpinnerOff3.
            LabelIndex.Content = $"Ch. {Index}";
            LabelIndex.Name = $"LabelIndex{Index}";
            SpinnerOn.Name = $"SpinnerOn{Index}";
            SpinnerOff.Name = $"SpinnerOff{Index}";
        }
        #endregion
    }
}
