/*
 * Draws a vertical meter: a stack of coloured bands, with an overlay that covers the part above
 * the current value. A PropertyChangeNotifier watching SegmentItems rebuilds the band grid and the
 * running total of band lengths whenever a new collection is assigned. A Value change runs
 * OnValueChanged, which sizes the overlay from layoutGrid's height, the Minimum–Maximum range and
 * total. The constructor subscribes before it assigns the default bands, so the defaults are
 * drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfControlLibrary.Controls
{
    public partial class SegmentedMeter : UserControl
    {
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value", typeof(double), typeof(SegmentedMeter), new PropertyMetadata(default(double), OnValuePropertyChanged));

        public static readonly DependencyProperty MaximumProperty =
          DependencyProperty.Register("Maximum", typeof(double), typeof(SegmentedMeter), new PropertyMetadata(100.0));

        public static readonly DependencyProperty MinimumProperty =
          DependencyProperty.Register("Minimum", typeof(double), typeof(SegmentedMeter), new PropertyMetadata(0.0));

        public static readonly DependencyProperty SegmentItemsProperty =
          DependencyProperty.Register("SegmentItems", typeof(IEnumerable<SegmentBar>), typeof(SegmentedMeter), new PropertyMetadata(null));

        /// <summary>
        /// The overlay height is the unfilled fraction of layoutGrid. With Height 200, Minimum 0,
        /// Maximum 100 and Value 30, it is 200 * (1 - 0.3) = 140, leaving 60 showing. Value at
        /// Maximum gives 0. While the control is disabled, or when there are no bands, the overlay
        /// spans the whole height.
        /// </summary>
        private void OnValueChanged()
        {
            //高度计算与水位颜色区域相反
            if (this.IsEnabled)
            {
                if (total != 0)
                {
                    // Math.Max keeps the height from going negative if Value lies above Maximum.
                    this.overlayGrid.Height = Math.Max(0, this.layoutGrid.Height
                        * (1 - (this.Value - Minimum)
                            / Math.Abs(this.Maximum - this.Minimum)
                        )
                    );
                }
                else
                {
                    this.overlayGrid.Height = this.layoutGrid.Height;
                }
            }
            else
            {
                this.overlayGrid.Height = this.layoutGrid.Height;
            }
        }

        private static void OnValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SegmentedMeter segmentControl)
                segmentControl.OnValueChanged();
        }

        public double Value
        {
            get => (double)this.GetValue(ValueProperty);
            // Clamps to Minimum, then to Maximum, so if Minimum exceeds Maximum the result is
            // Maximum. Bindings and direct SetValue calls write ValueProperty without passing
            // through this setter.
            set
            {
                if (value < this.Minimum)
                {
                    value = this.Minimum;
                }
                if (value > this.Maximum)
                {
                    value = this.Maximum;
                }
                this.SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Maximum and Minimum have no change callback, so the overlay is recomputed only on the
        /// next Value change.
        /// </summary>
        public double Maximum
        {
            get => (double)this.GetValue(MaximumProperty);
            set => this.SetValue(MaximumProperty, value);
        }

        public double Minimum
        {
            get => (double)this.GetValue(MinimumProperty);
            set => this.SetValue(MinimumProperty, value);
        }

        public IEnumerable<SegmentBar> SegmentItems
        {
            get => (IEnumerable<SegmentBar>)this.GetValue(SegmentItemsProperty);
            set => this.SetValue(SegmentItemsProperty, value);
        }

        private Color segmentColor0 = Color.FromArgb(255, 33, 243, 33);
        private Color segmentColor1 = Color.FromArgb(255, 255, 247, 128);
        private Color segmentColor2 = Color.FromArgb(255, 255, 128, 0);
        private Color segmentColor3 = Colors.Red;

        /// <summary>
        /// Sum of SegmentBar.Length from the last rebuild. OnValueChanged reads it, and zero means
        /// no bands.
        /// </summary>
        private int total = 0;

        private PropertyChangeNotifier segmentsItemsSourcePropertyChange;

        public SegmentedMeter()
        {
            InitializeComponent();
            segmentsItemsSourcePropertyChange = new PropertyChangeNotifier(this, SegmentItemsProperty);
            segmentsItemsSourcePropertyChange.ValueChanged += (o, e) => {
                this.stepsGrid.Children.Clear();
                this.stepsGrid.RowDefinitions.Clear();
                total = 0;

                if (this.SegmentItems is not null && this.SegmentItems.Any())
                {
                    foreach (SegmentBar stepsItem in this.SegmentItems)
                    {
                        this.total = this.total + stepsItem.Length;

                        // Star heights give each band a share of the meter equal to its Length
                        // over the total. With the defaults 2+8+24+66=100, the red band takes the
                        // top 2%.
                        RowDefinition rowDefinition = new RowDefinition { Height = new GridLength(stepsItem.Length, GridUnitType.Star) };
                        this.stepsGrid.RowDefinitions.Add(rowDefinition);

                        Grid grid = new Grid();
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        grid.Background = stepsItem.Brush;

                        // The row comes from Index, not from the order of the collection.
                        Grid.SetRow(grid, stepsItem.Index);
                        this.stepsGrid.Children.Add(grid);
                    }
                }
            };

            // Must come after the subscription above, or the default bands would be stored but
            // never drawn.
            InitializeStepItems();
        }

        public void InitializeStepItems()
        {
            var categoryList = new List<SegmentBar>() {
                new SegmentBar(){Index=0,Length=2,Brush=new SolidColorBrush(segmentColor3)}, //Red
                new SegmentBar(){Index=1,Length=8,Brush=new SolidColorBrush(segmentColor2)},  //Orange
                new SegmentBar(){Index=2,Length=24,Brush=new SolidColorBrush (segmentColor1)},  //Yellow
                new SegmentBar(){Index=3,Length=66,Brush=new SolidColorBrush(segmentColor0)} //Green
            };

            this.SegmentItems = categoryList;
        }
    }
}
