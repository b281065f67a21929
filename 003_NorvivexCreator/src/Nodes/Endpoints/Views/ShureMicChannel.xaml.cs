/*
 * A WPF user control for one microphone channel, showing a signal level meter, a level text box
 * with a slider, and an LED state, all through dependency properties. The constructor builds the
 * visual tree and then attaches two notifier handlers. One renames ten named child elements when
 * Index becomes positive; the other recomputes SignalColor on every change to SignalLevelValue.
 * The colour comes from clamping the level into -99 to 12, scaling it to a 0 to 1 fraction and
 * comparing that with three precomputed thresholds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for ShureMicChannel.xaml
    /// </summary>
    public partial class ShureMicChannel : UserControl
    {
        /// <summary>
        /// These two constants bound the meter scale; their span of 111 is the divisor in
        /// ToPercentRange.
        /// </summary>
        private const double Minimum = -99;
        private const double Maximum = 12;
        /// <summary>
        /// The thresholds are fractions of that scale: -40 gives 59/111 ≈ 0.532, -9 gives 90/111 ≈
        /// 0.811, and -3 gives 96/111 ≈ 0.865.
        /// </summary>
        private static readonly double GreenThreshold = ToPercentRange(-40);
        private static readonly double YellowThreshold = ToPercentRange(-9);
        private static readonly double RedThreshold = ToPercentRange(-3);

        private static readonly Color NoSignal = Colors.White;
        private static readonly Color GreenSignal = Color.FromArgb(0xFF, 0x21, 0xF3, 0x21);
        private static readonly Color YellowSignal = Color.FromArgb(0xFF, 0xFF, 0xF7, 0x80);
        private static readonly Color RedSignal = Colors.Red;
        private PropertyChangeNotifier indexNotifier;
        private PropertyChangeNotifier signalLevelValueNotifier;

        /// <summary>
        /// Maps a level linearly onto the Minimum to Maximum scale without clamping. -99 gives 0
        /// and 12 gives 1; values outside that scale give fractions below 0 or above 1.
        /// </summary>
        private static double ToPercentRange(double value)
        {
            return (value - Minimum) / (Maximum - Minimum);
        }

        public ShureMicChannel()
        {
            InitializeComponent();
            ModifyControlInfo();
        }

        private void ModifyControlInfo()
        {
            indexNotifier = new PropertyChangeNotifier(this, IndexProperty);
            indexNotifier.ValueChanged += (o, e) =>
            {
                if (Index > 0)
                {
                    UpdateControlNamesToIndex(Index);
                }
            };
            // SignalColor keeps its white default until SignalLevelValue first changes, even
            // though a level of 0 itself maps to 99/111 ≈ 0.892, which is in the red band.
            signalLevelValueNotifier = new PropertyChangeNotifier(this, SignalLevelValueProperty);
            signalLevelValueNotifier.ValueChanged += (o, e) =>
            {
                SignalColor = UpdateSignalLevel();
            };
        }

        private SolidColorBrush UpdateSignalLevel()
        {
            // Clamping keeps the fraction within 0 to 1. A level of 20 becomes 12 and gives 1.0
            // (red); -120 becomes -99 and gives 0 (white); -20 gives 79/111 ≈ 0.712 (green). A NaN
            // level stays NaN through Math.Min and Math.Max, fails every comparison and ends up
            // red.
            double percentLevel = ToPercentRange(Math.Max(Minimum, Math.Min(Maximum, SignalLevelValue)));
            return PickSignalColor(percentLevel);
        }

        /// <summary>
        /// Takes an already scaled fraction, not a raw level, and returns a new brush on each call.
        /// Each band includes its lower edge, so a fraction exactly at a threshold takes the higher
        /// colour.
        /// </summary>
        public static SolidColorBrush PickSignalColor(double dValue)
        {
            if (dValue < GreenThreshold)
            {
                return new SolidColorBrush(NoSignal);
            }
            if (dValue < YellowThreshold)
            {
                return new SolidColorBrush(GreenSignal);
            }
            if (dValue < RedThreshold)
            {
                return new SolidColorBrush(YellowSignal);
            }
            return new SolidColorBrush(RedSignal);
        }

        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int),
                typeof(ShureMicChannel), new PropertyMetadata(0));

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string),
                typeof(ShureMicChannel), new PropertyMetadata("Channel"));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// The brush in the metadata is one instance, shared by every control that has not set
        /// SignalColor.
        /// </summary>
        public static readonly DependencyProperty SignalColorProperty = DependencyProperty.Register("SignalColor", typeof(SolidColorBrush),
                typeof(ShureMicChannel), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public SolidColorBrush SignalColor
        {
            get { return (SolidColorBrush)GetValue(SignalColorProperty); }
            set { SetValue(SignalColorProperty, value); }
        }

        public static readonly DependencyProperty SignalLevelValueProperty = DependencyProperty.Register("SignalLevelValue", typeof(double),
                typeof(ShureMicChannel), new PropertyMetadata(0.0));

        public double SignalLevelValue

        {
            get { return (double)GetValue(SignalLevelValueProperty); }
            set { SetValue(SignalLevelValueProperty, value); }
        }

        /// <summary>
        /// The three tab index properties default to int.MaxValue, the same default WPF uses for
        /// TabIndex, so any left unset fall back to tree order.
        /// </summary>
        public static readonly DependencyProperty GainTextTabIndexProperty = DependencyProperty.Register("GainTextTabIndex", typeof(int),
                typeof(ShureMicChannel), new PropertyMetadata(int.MaxValue));

        public int GainTextTabIndex
        {
            get { return (int)GetValue(GainTextTabIndexProperty); }
            set { SetValue(GainTextTabIndexProperty, value); }
        }

        public static readonly DependencyProperty GainFaderTabIndexProperty = DependencyProperty.Register("GainFaderTabIndex", typeof(int),
                typeof(ShureMicChannel), new PropertyMetadata(int.MaxValue));

        public int GainFaderTabIndex
        {
            get { return (int)GetValue(GainFaderTabIndexProperty); }
            set { SetValue(GainFaderTabIndexProperty, value); }
        }

        public static readonly DependencyProperty LedButtonTabIndexProperty = DependencyProperty.Register("LedButtonTabIndex", typeof(int),
                typeof(ShureMicChannel), new PropertyMetadata(int.MaxValue));

        public int LedButtonTabIndex
        {
            get { return (int)GetValue(LedButtonTabIndexProperty); }
            set { SetValue(LedButtonTabIndexProperty, value); }
        }

        public static readonly DependencyProperty GainValueProperty = DependencyProperty.Register("GainValue", typeof(double),
                typeof(ShureMicChannel), new PropertyMetadata(0.0));

        public double GainValue
        {
            get { return (double)GetValue(GainValueProperty); }
            set { SetValue(GainValueProperty, value); }
        }

        public static readonly DependencyProperty LedStateProperty = DependencyProperty.Register("LedState", typeof(bool),
                typeof(ShureMicChannel), new PropertyMetadata(false));

        public bool LedState
        {
            get { return (bool)GetValue(LedStateProperty); }
            set { SetValue(LedStateProperty, value); }
        }

        public static readonly DependencyProperty LedVisibilityProperty = DependencyProperty.Register("LedVisibility", typeof(Visibility),
                typeof(ShureMicChannel), new PropertyMetadata(Visibility.Visible));

        public Visibility LedVisibility
        {
            get { return (Visibility)GetValue(LedVisibilityProperty); }
            set { SetValue(LedVisibilityProperty, value); }
        }

        /// <summary>
        /// Renames all ten elements from their base names, so repeated Index changes never pile up
        /// suffixes. Index 4 gives SliderLevel4, TextBoxLevel4 and so on.
        /// </summary>
        private void UpdateControlNamesToIndex(int index)
        {
            SetNameAndTag(EndpointGrid, "EndpointGrid", index);
            SetNameAndTag(EndpointGroupBox, "EndpointGroupBox", index);
            SetNameAndTag(SubPanel, "SubPanel", index);
            SetNameAndTag(PanelSignal, "PanelSignal", index);
            SetNameAndTag(IndicatorSignal, "IndicatorSignal", index);
            SetNameAndTag(TextBoxLevel, "TextBoxLevel", index);
            SetNameAndTag(TextPanelLevel, "TextPanelLevel", index);
            SetNameAndTag(PanelSlider, "PanelSlider", index);
            SetNameAndTag(SliderLevel, "SliderLevel", index);
            SetNameAndTag(ButtonLedState, "ButtonLedState", index);
        }

        private void SetNameAndTag(FrameworkElement ctrl, string baseName, int index)
        {
            ctrl.Name = baseName + index;
            ctrl.Tag = baseName + index;
        }

        /// <summary>
        /// Enter pushes the text to its binding source at once. Without this, TextBox.Text updates
        /// its source on focus loss unless the binding sets another trigger.
        /// </summary>
        private void LevelTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox textBox = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;
                // A text box without a binding on Text yields null here, and the key is then
                // ignored.
                BindingExpression binding = BindingOperations.GetBindingExpression(textBox, prop);
                if (binding != null) { binding.UpdateSource(); }
            }
        }

        /// <summary>
        /// Each wheel event moves SliderLevel by exactly one SmallChange, whatever the size of
        /// Delta. The slider's own Minimum and Maximum limit the result.
        /// </summary>
        private void LevelTextBox_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A Delta of zero counts as an upward step.
            if (e.Delta >= 0) 
            {
                SliderLevel.Value += SliderLevel.SmallChange;
            }
            else 
            {
                SliderLevel.Value -= SliderLevel.SmallChange;
            }
        }
    }
}
