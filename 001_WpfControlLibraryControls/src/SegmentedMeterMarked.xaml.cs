/*
 * A variant of the segmented meter that draws a marker at MarkLevel instead of sizing an overlay
 * from Value. Bands are built the same way: a PropertyChangeNotifier on SegmentItems clears and
 * refills stepsGrid and recomputes total whenever a new collection is assigned. The constructor
 * subscribes before it sets the defaults. A change to MarkLevel, Minimum or Maximum runs
 * MarkLevelChanged, which moves markerRect down from the top by the share of the range above the
 * mark. Value is clamped and stored but drives no layout here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;

namespace WpfControlLibrary.Controls
{
    public partial class SegmentedMeterMarked : UserControl
    {
        public static readonly DependencyProperty MarkLevelProperty =
          DependencyProperty.Register("MarkLevel", typeof(double), typeof(SegmentedMeterMarked), new PropertyMetadata(default(double), MarkLevelPropertyChanged));

        public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(double), typeof(SegmentedMeterMarked), new PropertyMetadata(default(double)));

        public static readonly DependencyProperty MaximumProperty =
          DependencyProperty.Register("Maximum", typeof(double), typeof(SegmentedMeterMarked), new PropertyMetadata(100.0, MarkLevelPropertyChanged));

        public static readonly DependencyProperty MinimumProperty =
          DependencyProperty.Register("Minimum", typeof(double), typeof(SegmentedMeterMarked), new PropertyMetadata(0.0, MarkLevelPropertyChanged));

        public static readonly DependencyProperty SegmentItemsProperty =
          DependencyProperty.Register("SegmentItems", typeof(IEnumerable<SegmentBar>), typeof(SegmentedMeterMarked), new PropertyMetadata(null));

        /// <summary>
        /// With layoutGrid Height 200, Minimum 0, Maximum 100 and MarkLevel 30, top is 200 * 0.7 -
        /// 2 = 138. MarkLevel at Maximum gives -2, which Math.Max raises to 0. With no bands (total
        /// 0), the marker stays at top 0.
        /// </summary>
        private void MarkLevelChanged()
        {
            double top = 0;

            if (this.total != 0)
            {
                top = Math.Max(0, (this.layoutGrid.Height *
                            (1 - ((this.MarkLevel - this.Minimum) / Math.Abs((this.Maximum - this.Minimum)))))
                            - 2); //矩形相差2px才可以与水位线对齐
            }

            this.markerRect.Margin = new Thickness(0, top, 0, 0);
        }
        /// <summary>
        /// Three properties share this callback, so a range change also moves the marker, using the
        /// MarkLevel already stored.
        /// </summary>
        private static void MarkLevelPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SegmentedMeterMarked segmentControl)
                segmentControl.MarkLevelChanged();
        }

        /// <summary>
        /// Public read of the sum of band lengths, reset and summed again on each SegmentItems
        /// change.
        /// </summary>
        public int total { get; private set; } = 0;

        public double MarkLevel
        {
            get => (double)this.GetValue(MarkLevelProperty);
            // Clamps against the current range only. A later range change does not clamp a stored
            // MarkLevel again, and bindings or SetValue skip this setter.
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
                this.SetValue(MarkLevelProperty, value);
            }
        }
        public double Value
        {
            get => (double)this.GetValue(ValueProperty);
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

        // Held for the control's lifetime so the SegmentItems handler stays subscribed.
        private PropertyChangeNotifier segmentItemsNotifier;


        public SegmentedMeterMarked()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(SegmentedMeter_Loaded);

            PropertyChangeNotifier notifier = this.segmentItemsNotifier = new PropertyChangeNotifier(this, SegmentItemsProperty);
            notifier.ValueChanged += (o, e) => {

                // Clearing first means a new collection replaces the old bands rather than adding
                // to them.
                this.stepsGrid.Children.Clear();
                this.stepsGrid.RowDefinitions.Clear();
                total = 0;

                if (this.SegmentItems is not null && this.SegmentItems.Any())
                {
                    foreach (SegmentBar stepsItem in this.SegmentItems)
                    {
                        total += stepsItem.Length;

                        // Each band's height share is its Length over total. The default lengths
                        // 2, 8, 24 and 66 sum to 100.
                        RowDefinition rowDefinition = new RowDefinition { Height = new GridLength(stepsItem.Length, GridUnitType.Star) };
                        this.stepsGrid.RowDefinitions.Add(rowDefinition);

                        Grid grid = new Grid();
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        grid.Background = stepsItem.Brush;

                        // Index picks the row. A repeated Index puts two bands in one row and
                        // leaves another row empty. An Index past the last row lands in the last
                        // row, because the WPF Grid clamps it.
                        Grid.SetRow(grid, stepsItem.Index);
                        this.stepsGrid.Children.Add(grid);
                    }
                }
            };

            // Runs after the subscription so the default bands reach stepsGrid.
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

        private void SegmentedMeter_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }

    /// <summary>
    /// One band of a meter. Length is its star weight and its part of total, Index is its row in
    /// the band grid, and Brush is its fill.
    /// </summary>
    public struct SegmentBar
    {
        public int Length { get; set; }
        public int Index { get; set; }
        public Brush Brush { get; set; }
    }
}
