/*
 * Exposes an AGC channel's settings and meter readings as dependency properties on a WPF user
 * control, so its XAML and outside bindings can share them. It also commits values that are typed
 * or scrolled into the child controls back to their binding sources. The constructor builds the
 * XAML tree and then watches Index. Each time Index becomes positive, a fixed list of named child
 * elements gets new Name and Tag values ending in that number, so panels with different indexes
 * carry different element names. Keyboard, focus and mouse-wheel handlers push edits from sliders,
 * text boxes and DoubleUpDown boxes to their bindings.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views.AGC
{
    using Norvivex.Creator.Nodes.SPModules.ViewModels;

    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for AGCEnhancedPanel.xaml
    /// </summary>
    public partial class AGCEnhancedPanel : UserControl
    {
        /// <summary>
        /// Notifier that ModifyControlInfo attaches to IndexProperty. It is kept in a field so it
        /// stays reachable from this control after that method returns.
        /// </summary>
        private PropertyChangeNotifier indexNotifier;

        public AGCEnhancedPanel()
        {
            // Must run before ModifyControlInfo because it assigns the named element fields, such
            // as LevelMeter and BypassButton, that the Index handler later renames.
            InitializeComponent();

            // Until Index is set above its default of 0, every element keeps the name it was given
            // in XAML.
            ModifyControlInfo();
        }

        //**************************************
        // DEPENDENCY PROPERTIES
        //**************************************
        #region Dependency Properties

        /// <summary>
        /// Register the Index property.
        /// </summary>
        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(AGCEnhancedPanel), new PropertyMetadata(0));
        
        /// <summary>
        /// Register the Label property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(AGCEnhancedPanel), new PropertyMetadata("Input"));
        
        /// <summary>
        /// Register the HoldVisibility property.
        /// </summary>
        public static readonly DependencyProperty HoldVisibilityProperty = DependencyProperty.Register("HoldVisibility", typeof(bool), typeof(AGCEnhancedPanel), new PropertyMetadata(false));

        /// <summary>
        /// Register the LevelMeterValue property.
        /// </summary>
        public static readonly DependencyProperty LevelMeterValueProperty = DependencyProperty.Register("LevelMeterValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));

        /// <summary>
        /// Register the GainMeterValue property.
        /// </summary>
        public static readonly DependencyProperty GainMeterValueProperty = DependencyProperty.Register("GainMeterValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));

        /// <summary>
        /// Register the ThresholdValue property.
        /// </summary>
        public static readonly DependencyProperty ThresholdValueProperty = DependencyProperty.Register("ThresholdValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the TargetMinValue property.
        /// </summary>
        public static readonly DependencyProperty TargetMinValueProperty = DependencyProperty.Register("TargetMinValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the TargetMaxValue property.
        /// </summary>
        public static readonly DependencyProperty TargetMaxValueProperty = DependencyProperty.Register("TargetMaxValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the CutRateValue property.
        /// </summary>
        public static readonly DependencyProperty CutRateValueProperty = DependencyProperty.Register("CutRateValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the CutRangeValue property.
        /// </summary>
        public static readonly DependencyProperty CutRangeValueProperty = DependencyProperty.Register("CutRangeValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the CutHoldValue property.
        /// </summary>
        public static readonly DependencyProperty CutHoldValueProperty = DependencyProperty.Register("CutHoldValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the BoostRateValue property.
        /// </summary>
        public static readonly DependencyProperty BoostRateValueProperty = DependencyProperty.Register("BoostRateValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the BoostRangeValue property.
        /// </summary>
        public static readonly DependencyProperty BoostRangeValueProperty = DependencyProperty.Register("BoostRangeValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the BoostHoldValue property.
        /// </summary>
        public static readonly DependencyProperty BoostHoldValueProperty = DependencyProperty.Register("BoostHoldValue", typeof(double), typeof(AGCEnhancedPanel), new PropertyMetadata(0.0));
        
        /// <summary>
        /// Register the Bypassed property.
        /// </summary>
        public static readonly DependencyProperty BypassedProperty = DependencyProperty.Register("Bypassed", typeof(bool), typeof(AGCEnhancedPanel), new PropertyMetadata(false));

        /// <summary>
        /// Register the IsVadOn property.
        /// </summary>
        public static readonly DependencyProperty IsVadOnProperty = DependencyProperty.Register("Vad", typeof(bool), typeof(AGCEnhancedPanel), new PropertyMetadata(false));

        /// <summary>
        /// Register the VadVisibility property.
        /// </summary>
        public static readonly DependencyProperty VadVisibilityProperty = DependencyProperty.Register("VadVisibility", typeof(bool), typeof(AGCEnhancedPanel), new PropertyMetadata(true));

        #endregion // Dependency Properties

        //**************************************
        // PROPERTIES
        //**************************************
        #region Properties

        /// <summary>
        /// Gets and sets the Index property.
        /// </summary>
        public int Index
        {
            get
            {
                // The cast cannot fail because the property system only stores values of the
                // registered int type. The default of 0 means the element names are left alone.
                return (int)this.GetValue(IndexProperty);
            }
            set
            {
                // Going through SetValue raises the change that the notifier from
                // ModifyControlInfo reacts to, and a positive value renames the listed elements.
                // Setting the value it already holds produces no change, so the names are not
                // reapplied.
                this.SetValue(IndexProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the Label property.
        /// </summary>
        public string Label
        {
            get
            {
                // Defaults to "Input" when nothing sets it.
                return (string)this.GetValue(LabelProperty);
            }
            set
            {
                this.SetValue(LabelProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the HoldVisibility property.
        /// </summary>
        public bool HoldVisibility
        {
            get
            {
                // This is a bool rather than a Visibility value, and it defaults to false.
                return (bool)this.GetValue(HoldVisibilityProperty);
            }
            set
            {
                this.SetValue(HoldVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the LevelMeterValue property.
        /// </summary>
        public double LevelMeterValue
        {
            get
            {
                // Meter readings such as this one and GainMeterValue default to 0.0 and are stored
                // without clamping or validation at this level.
                return (double)this.GetValue(LevelMeterValueProperty);
            }
            set
            {
                this.SetValue(LevelMeterValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the GainMeterValue property.
        /// </summary>
        public double GainMeterValue
        {
            get
            {
                return (double)this.GetValue(GainMeterValueProperty);
            }
            set
            {
                this.SetValue(GainMeterValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the ThresholdValue property.
        /// </summary>
        public double ThresholdValue
        {
            get
            {
                // ThresholdValue and the target, cut and boost settings below are plain doubles
                // that default to 0.0. None of them registers a coerce or validate callback, so
                // any double, including a negative one, is accepted as given.
                return (double)this.GetValue(ThresholdValueProperty);
            }
            set
            {
                this.SetValue(ThresholdValueProperty, value);
            }
        }
        
        /// <summary>
        /// Gets and sets the TargetMinValue property.
        /// </summary>
        public double TargetMinValue
        {
            get
            {
                return (double)this.GetValue(TargetMinValueProperty);
            }
            set
            {
                this.SetValue(TargetMinValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the TargetMaxValue property.
        /// </summary>
        public double TargetMaxValue
        {
            get
            {
                return (double)this.GetValue(TargetMaxValueProperty);
            }
            set
            {
                this.SetValue(TargetMaxValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the CutRateValue property.
        /// </summary>
        public double CutRateValue
        {
            get
            {
                return (double)this.GetValue(CutRateValueProperty);
            }
            set
            {
                this.SetValue(CutRateValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the CutRangeValue property.
        /// </summary>
        public double CutRangeValue
        {
            get
            {
                return (double)this.GetValue(CutRangeValueProperty);
            }
            set
            {
                this.SetValue(CutRangeValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the CutHoldValue property.
        /// </summary>
        public double CutHoldValue
        {
            get
            {
                return (double)this.GetValue(CutHoldValueProperty);
            }
            set
            {
                this.SetValue(CutHoldValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the BoostRateValue property.
        /// </summary>
        public double BoostRateValue
        {
            get
            {
                return (double)this.GetValue(BoostRateValueProperty);
            }
            set
            {
                this.SetValue(BoostRateValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the BoostRangeValue property.
        /// </summary>
        public double BoostRangeValue
        {
            get
            {
                return (double)this.GetValue(BoostRangeValueProperty);
            }
            set
            {
                this.SetValue(BoostRangeValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the BoostHoldValue property.
        /// </summary>
        public double BoostHoldValue
        {
            get
            {
                return (double)this.GetValue(BoostHoldValueProperty);
            }
            set
            {
                this.SetValue(BoostHoldValueProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the Bypassed property.
        /// </summary>
        public bool Bypassed
        {
            get
            {
                // Defaults to false, so a new panel starts with Bypassed off.
                return (bool)this.GetValue(BypassedProperty);
            }
            set
            {
                this.SetValue(BypassedProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the IsVadOn property.
        /// </summary>
        public bool Vad
        {
            get
            {
                // Backed by IsVadOnProperty, which is registered under the name "Vad" to match
                // this wrapper, so bindings refer to it as Vad, not IsVadOn.
                return (bool)this.GetValue(IsVadOnProperty);
            }
            set
            {
                this.SetValue(IsVadOnProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the VadVisibility property.
        /// </summary>
        public bool VadVisibility
        {
            get
            {
                // Defaults to true, unlike HoldVisibility, which defaults to false.
                return (bool)this.GetValue(VadVisibilityProperty);
            }
            set
            {
                this.SetValue(VadVisibilityProperty, value);
            }
        }

        #endregion // Properties
        
        private void ModifyControlInfo()
        {
            // Observes IndexProperty on this instance only.
            this.indexNotifier = new PropertyChangeNotifier(this, IndexProperty);
            // The anonymous delegate ignores the event's sender and arguments and rereads Index
            // directly.
            this.indexNotifier.ValueChanged +=
                delegate
                    {
                        // Index 0 (the default) and negative values skip renaming. For example,
                        // Index 2 renames LevelMeter to LevelMeter2. Setting Index back to 0
                        // afterwards leaves the names ending in 2.
                        if (this.Index > 0)
                        {
                            this.UpdateControlNamesToIndex(this.Index);
                        }
                    };
        }

        private void Slider_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel events from anything that is not a Slider are ignored.
            Slider sldr = sender as Slider;
            if (sldr == null) return;
            // Any non-negative Delta counts as upward, so a zero delta still increments. With
            // SmallChange 0.5 and Value 10, one notch up gives 10.5 and one notch down gives 9.5,
            // whatever the size of Delta. The Slider coerces the result to its Minimum and
            // Maximum, so repeated scrolling stops at the ends.
            if (e.Delta >= 0)
            {
                sldr.Value += sldr.SmallChange;
            }
            else
            {
                sldr.Value -= sldr.SmallChange;
            }
        }

        /// <summary>
        /// On Return, commits the text to the bound source right away instead of waiting for the
        /// binding's normal update trigger.
        /// </summary>
        private void TextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox txtBox = sender as TextBox;
                // Only the Text binding is pushed, and any other bindings on the box are
                // untouched.
                DependencyProperty dependencyProperty = TextBox.TextProperty;
                BindingExpression binding = BindingOperations.GetBindingExpression(txtBox, dependencyProperty);
                // A TextBox with no Text binding is left as it is.
                if (binding != null)
                {
                    binding.UpdateSource();
                }
            }
        }

        /// <summary>
        /// DoubleUpDown counterpart of TextBox_OnKeyUp: on Return, it writes the box's Value to its
        /// bound source. Senders of any other type are ignored.
        /// </summary>
        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Xceed.Wpf.Toolkit.DoubleUpDown numBox = sender as Xceed.Wpf.Toolkit.DoubleUpDown;
                if (numBox != null)
                {
                    BindingExpression binding = BindingOperations.GetBindingExpression(numBox, Xceed.Wpf.Toolkit.DoubleUpDown.ValueProperty);
                    if (binding != null)
                    {
                        binding.UpdateSource();
                    }
                }
            }
        }

        /// <summary>
        /// Commits the Value binding whenever a DoubleUpDown loses focus, so edits reach the source
        /// even without pressing Return. Combined with UIElement_OnKeyUp, the same value may be
        /// pushed twice, which just writes it again.
        /// </summary>
        private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
        {
            Xceed.Wpf.Toolkit.DoubleUpDown numBox = sender as Xceed.Wpf.Toolkit.DoubleUpDown;
            if (numBox != null)
            {
                BindingExpression binding = BindingOperations.GetBindingExpression(numBox, Xceed.Wpf.Toolkit.DoubleUpDown.ValueProperty);
                if (binding != null)
                {
                    binding.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Gives each listed child a name and tag with index appended. The base names are fixed
        /// strings, so a later Index replaces the old suffix instead of adding to it: Index 2 and
        /// then 5 yields CutRateUpDown5, not CutRateUpDown25.
        /// </summary>
        private void UpdateControlNamesToIndex(int index)
        {
            // Main Grid
            this.SetNameAndTag(this.Panel, "AGCEnhancedPanel", index);
            this.SetNameAndTag(this.InputGrid, "InputGrid", index);
            this.SetNameAndTag(this.InputGroupBox, "InputGroupBox", index);

            // Hold Indicator
            this.SetNameAndTag(this.HoldIndicatorGrid, "HoldIndicatorGrid", index);
            this.SetNameAndTag(this.HoldIndicator, "HoldIndicator", index);

            // Level Meter Area
            this.SetNameAndTag(this.LevelMeter, "LevelMeter", index);
            this.SetNameAndTag(this.GainMeter, "GainMeter", index);

            // Slider Area
            this.SetNameAndTag(this.ThresholdSliderPanel, "ThresholdSliderPanel", index);
            
            // Cut/Boost Area
            this.SetNameAndTag(this.CutBoostGrid, "CutBoostGrid", index);
            // The cut and boost boxes and BypassButton follow the same rule. Their order does not
            // matter, because each element is set on its own.
            this.SetNameAndTag(this.BoostHoldUpDown, "BoostHoldUpDown", index);
            this.SetNameAndTag(this.BoostRangeUpDown, "BoostRangeUpDown", index);
            this.SetNameAndTag(this.BoostRateUpDown, "BoostRateUpDown", index);
            this.SetNameAndTag(this.BypassButton, "BypassButton", index);
            this.SetNameAndTag(this.CutHoldUpDown, "CutHoldUpDown", index);
            this.SetNameAndTag(this.CutRangeUpDown, "CutRangeUpDown", index);
            this.SetNameAndTag(this.CutRateUpDown, "CutRateUpDown", index);

            // Meter Sliders
            this.SetNameAndTag(this.TargetMaxSlider, "TargetMaxSlider", index);
            this.SetNameAndTag(this.TargetMaxTextBox, "TargetMaxTextBox", index);
            this.SetNameAndTag(this.TargetMinSlider, "TargetMinSlider", index);
            this.SetNameAndTag(this.TargetMinTextBox, "TargetMinTextBox", index);
            this.SetNameAndTag(this.ThresholdSlider, "ThresholdSlider", index);
            this.SetNameAndTag(this.ThresholdTextBox, "ThresholdTextBox", index);

            // VAD Button
            this.SetNameAndTag(this.VadButton, "VadButton", index);


        }

        /// <summary>
        /// Writes the same string to Name and Tag. For example, baseName "GainMeter" with index 3
        /// gives "GainMeter3" in both.
        /// </summary>
        private void SetNameAndTag(FrameworkElement ctrl, string baseName, int index)
        {
            ctrl.Name = baseName + index;
            // Tag is typed as object, so code reading it back needs to cast it to string.
            ctrl.Tag = baseName + index;
        }


    }
}
