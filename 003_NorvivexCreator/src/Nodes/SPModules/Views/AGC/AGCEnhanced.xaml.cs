/*
 * Builds a window that shows one control panel per channel and links each panel's meters, hold
 * indicator and per-channel settings to the view model with two-way bindings. The constructor sets
 * the data context and node first, then builds the panels and sizes the scrolling area to fit up
 * to four of them. The two UpdateRateUpDown overloads find a panel's cut-rate and boost-rate
 * spinners by name and pass their values to SetUpdownProperty, which picks the display precision
 * and step. The remaining handlers give mouse-wheel stepping to the total-gain slider, make Enter
 * commit a text box, drag the window from its title bar, and scroll the panel strip sideways.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views.AGC
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using Norvivex.Creator.Nodes.Endpoints.Views;
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.Nodes.SPModules.ViewModels.AGC;
    using Norvivex.Creator.Properties;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// Interaction logic for the AGCEnhanced GUI.
    /// </summary>
    public partial class AGCEnhanced : StandardSPModuleNodeWindow
    {
        private const int agcPanelMaxCount = 4;

        /// <summary>
        /// View model passed to the constructor; it is also the data context, so the bindings built
        /// below and the cut/boost rate lookups both read from it.
        /// </summary>
        private AGCEnhancedViewModel MyViewModel;
        /// <summary>
        /// Node owned by the view model; read for its channel count when sizing, and for the
        /// current rate properties when one changes.
        /// </summary>
        private Norvivex.Creator.Nodes.AGCEnhanced Node;
        /// <summary>
        /// Width of one channel panel, taken from the first panel created and used to size the
        /// scrolling area.
        /// </summary>
        private double agcEnhancedPanelWidth;
        /// <summary>
        /// Horizontal padding added to the scrolling area's width; set in InitializeGUIComponents.
        /// </summary>
        private int pad;
        /// <summary>
        /// Set when a wheel event reaches ScrollViewer_OnMouseWheel from a GroupBox, so the same
        /// event does not also scroll the panel strip when it reaches the outer element.
        /// </summary>
        private bool _groupBoxFilter;

        /// <summary>
        /// Initializes a new instance of the <see cref="AGCEnhanced" /> class.
        /// </summary>
        /// <param name="viewModel">the View Model.</param>
        public AGCEnhanced(AGCEnhancedViewModel viewModel)
        {
            this.InitializeComponent();
            // The data context must be set before the panels are built, because every binding in
            // InitializeMeterPanel uses it as its source.
            this.DataContext = viewModel;
            this.MyViewModel = viewModel;
            // Node must be assigned before InitializeGUIComponents, which reads its channel count
            // to size the panel area.
            this.Node = viewModel.Node;
            this.InitializeGUIComponents();
        }

        /// <summary>
        /// Method the initializes the Graphical User Interface
        /// </summary>
        private void InitializeGUIComponents()
        {
            // Panels are built first because this step also records agcEnhancedPanelWidth, which
            // the width calculation below needs.
            this.InitializeMeterPanel();
            // 12 per channel matches the 6-pixel margin on each side of every panel, plus 12 more;
            // e.g. 3 channels give 12*3+12 = 48, while more than 4 channels use a fixed 60.
            this.pad = this.MyViewModel.ChannelCount <= 4 ? 12 * this.Node.ChannelCount + 12 : 60;
            // Fits all panels for up to four channels and otherwise exactly four; e.g. a 200-pixel
            // panel with 3 channels gives 200*3+48 = 648, and with 6 channels 200*4+60 = 860.
            double minWidth = this.MyViewModel.ChannelCount <= 4 ? this.agcEnhancedPanelWidth * this.Node.ChannelCount + this.pad : this.agcEnhancedPanelWidth * 4 + this.pad;
            this.ScrollingPanel.Width = minWidth;

            // Setting Values for first use
            this.LevelMeter.Value = this.LevelMeter.Maximum;
            // The meter is driven to its maximum and then back to its minimum, so it starts at the
            // minimum after passing through both ends of its range.
            this.LevelMeter.Value = this.LevelMeter.Minimum;
        }

        //Method to add Panels to the GUI
        private void InitializeMeterPanel()
        {
            // Channel numbers are 1-based: they form the property keys such as "cutRate1", while
            // the meter collections are indexed from zero with index - 1.
            for (int index = 1; index <= this.MyViewModel.ChannelCount; index++)
            {
                AGCEnhancedPanel panel = new AGCEnhancedPanel
                {
                    Margin = new Thickness(6),
                    Name = "AGCEnhancedPanel" + index,
                    Label = "Channel" + index,
                    Index = index,
                };

                if (index == 1)
                {
                    // Only the first panel is measured; every panel is the same control, so its
                    // width stands for all of them.
                    this.agcEnhancedPanelWidth = panel.InputGrid.Width;
                    this.agcEnhancedPanelWidth = panel.InputGroupBox.Width;
                }

                {
                    // Meter and hold bindings index the view model's per-channel collections, so
                    // channel 1 reads Hold[0], InputMeter[0] and GainMeter[0].
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("Hold[" + (index - 1) + "]"),
                        Mode = BindingMode.TwoWay
                    };
                    panel.SetBinding(AGCEnhancedPanel.HoldVisibilityProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("InputMeter[" + (index - 1) + "]"),
                        Mode = BindingMode.TwoWay
                    };
                    panel.SetBinding(AGCEnhancedPanel.LevelMeterValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("GainMeter[" + (index - 1) + "]"),
                        Mode = BindingMode.TwoWay
                    };
                    panel.SetBinding(AGCEnhancedPanel.GainMeterValueProperty, binding);
                }

                {
                    // Settings bindings go through PropertyDictionary with the channel number
                    // appended to the key and are converted by DoubleConverter; channel 2's
                    // threshold binds to "PropertyDictionary[activityThreshold2].Value".
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[activityThreshold" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.ThresholdValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[targetMin" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.TargetMinValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[targetMax" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.TargetMaxValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[cutRate" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.CutRateValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[cutRange" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.CutRangeValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[cutHold" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.CutHoldValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[boostRate" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.BoostRateValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[boostRange" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.BoostRangeValueProperty, binding);
                }
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[boostHold" + index + "].Value"),
                        Mode = BindingMode.TwoWay,
                        Converter = new DoubleConverter()
                    };
                    panel.SetBinding(AGCEnhancedPanel.BoostHoldValueProperty, binding);
                }
                {
                    // Bypass is bound without a converter, unlike the numeric settings above.
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[bypass" + index + "].Value"),
                        Mode = BindingMode.TwoWay
                    };
                    panel.SetBinding(AGCEnhancedPanel.BypassedProperty, binding);
                }

                // Speech Mode Visibility Mode
                {
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("PropertyDictionary[speechMode" + index + "].Value"),
                        Mode = BindingMode.TwoWay
                    };
                    panel.SetBinding(AGCEnhancedPanel.IsVadOnProperty, binding);
                }

                // VAD visibility
                {
                    // All panels bind to the same view-model property, so VAD visibility is not
                    // set per channel.
                    Binding binding = new Binding
                    {
                        Source = this.DataContext,
                        Path = new PropertyPath("VadVisibility"),
                        Mode = BindingMode.TwoWay
                    };
                    panel.SetBinding(AGCEnhancedPanel.VadVisibilityProperty, binding);
                }
                // The panel must be added before UpdateRateUpDown, which looks it up by position
                // in AGCEnhancedPanelArea.Children.
                this.AGCEnhancedPanelArea.Children.Add(panel);
                this.UpdateRateUpDown(index);
            }
        }

        /// <summary>
        /// updates the RateUpDown control when channelcount is changed.
        /// </summary>
        /// <param name="channelIndex">>channelIndex</param>
        public void UpdateRateUpDown(int channelIndex)
        {
            // channelIndex is 1-based and must name a panel already added; the panel at
            // Children[channelIndex - 1] must contain spinners named "CutRateUpDown" and
            // "BoostRateUpDown".
            double value = this.MyViewModel.GetCutRate(channelIndex);
            var CutRateUpDown = (DoubleUpDown)((AGCEnhancedPanel)this.AGCEnhancedPanelArea.Children[channelIndex - 1]).FindName("CutRateUpDown");
            this.SetUpdownProperty(CutRateUpDown, value);
            value = this.MyViewModel.GetBoostRate(channelIndex);
            var BoostRateUpDown = (DoubleUpDown)((AGCEnhancedPanel)this.AGCEnhancedPanelArea.Children[channelIndex - 1]).FindName("BoostRateUpDown");
            this.SetUpdownProperty(BoostRateUpDown, value);
        }

        /// <summary>
        /// updates the RateUpDown control when roporty value is chenges.
        /// </summary>
        /// <param name="rateProperty">property of rate</param>
        /// <param name="channelIndex">>channelIndex</param>
        public void UpdateRateUpDown(CreatorProperty rateProperty, int channelIndex)
        {
            // Only the property's name prefix is checked; the value itself is read again from the
            // node under "cutRate" or "boostRate" plus channelIndex, and nothing changes if the
            // node has no such property.
            if (rateProperty.Name.StartsWith("cutRate"))
            {
                if (this.Node.TryGetProperty("cutRate" + channelIndex, out CreatorProperty rate))
                {
                    // The cast unboxes, so the property must hold a boxed double.
                    double value = (double)rate.GetValue();
                    var CutRateUpDown = (DoubleUpDown)((AGCEnhancedPanel)this.AGCEnhancedPanelArea.Children[channelIndex - 1]).FindName("CutRateUpDown");
                    this.SetUpdownProperty(CutRateUpDown, value);
                }
            }
            else if (rateProperty.Name.StartsWith("boostRate"))
            {
                if (this.Node.TryGetProperty("boostRate" + channelIndex, out CreatorProperty rate))
                {
                    double value = (double)rate.GetValue();
                    var BoostRateUpDown = (DoubleUpDown)((AGCEnhancedPanel)this.AGCEnhancedPanelArea.Children[channelIndex - 1]).FindName("BoostRateUpDown");
                    this.SetUpdownProperty(BoostRateUpDown, value);
                }
            }
        }

        /// <summary>
        ///  Set up/Down property based on what value is.
        /// </summary>
        /// <param name="updownControl"></param>
        /// <param name="value"></param>
        public void SetUpdownProperty(DoubleUpDown updownControl, double value)
        {
            // 100 and above show whole numbers and step by 1, smaller values show one decimal and
            // step by 0.1; e.g. 100 gives "F0" with a step of 1.0, and 99.5 gives "F1" with a step
            // of 0.1.
            updownControl.FormatString = (value >= 100) ? "F0" : "F1";
            updownControl.Increment = (value >= 100) ? 1.0 : 0.1;
        }

        private void TotalGainMaxSlider_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel event moves the slider by one SmallChange whatever the size of Delta, and
            // a Delta of 0 counts as an upward step.
            if (e.Delta >= 0)
            {
                this.TotalGainMaxSlider.Value = this.TotalGainMaxSlider.Value + this.TotalGainMaxSlider.SmallChange;
            }
            else
            {
                this.TotalGainMaxSlider.Value = this.TotalGainMaxSlider.Value - this.TotalGainMaxSlider.SmallChange;
            }
        }

        private void TextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Enter pushes the text into the bound source at once, without waiting for the
            // binding's own update trigger; other keys and unbound text boxes are left as they
            // are.
            if (e.Key == Key.Return)
            {
                TextBox textBox = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;

                BindingExpression b = BindingOperations.GetBindingExpression(textBox, prop);
                if (b != null)
                {
                    b.UpdateSource();
                }
            }
        }

        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button held down, which holds here because it runs
            // from a left-button-down handler.
            this.DragMove();
        }

        private void ScrollViewer_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //let the original panel handle the event
            if (e.Source is AGCEnhancedPanel)
            {
                return;
            }

            //let the original panel handle the event
            if (e.Source is ScrollViewer && !(e.OriginalSource is Rectangle || e.OriginalSource is Border))
            {
                return;
            }

            // When a GroupBox handles the event, the flag keeps that pass and the next
            // non-GroupBox pass from scrolling, so a wheel event over a group box never moves the
            // strip.
            if (sender is GroupBox box)
            {
                this._groupBoxFilter = true;
            }

            if (!this._groupBoxFilter)
            {
                // Wheel up moves the strip 100 pixels left and wheel down moves it 100 pixels
                // right, whatever the size of Delta.
                var delta = (e.Delta >= 0) ? -100 : 100; // scroll a fixed pixel offset per wheel step
                this.ScrollingPanel.ScrollToHorizontalOffset(this.ScrollingPanel.HorizontalOffset + delta);
            }
            else
            {
                //reset the filter since there are no more events
                //left to handle in this tunnel.
                if (sender is not GroupBox)
                {
                    // Only a non-GroupBox sender clears the flag, so the next unrelated wheel
                    // event can scroll again.
                    this._groupBoxFilter = false;
                }
            }
        }
    }
}
