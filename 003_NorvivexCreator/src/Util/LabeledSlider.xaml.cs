using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// Interaction logic for LabeledSlider.xaml
    /// </summary>
    public partial class LabeledSlider : UserControl
    {
        #region Private Fields

        private bool _isThumbDragging = false;

        #endregion

        #region Public Constants

        public const double TickLabelSeparation = 10d;

        #endregion

        #region Public Static readonly

        /// <summary>
        /// The tick labels.
        /// </summary>
        public static readonly DependencyProperty LabelsProperty =
            DependencyProperty.Register("Labels",
            typeof(string[]), typeof(LabeledSlider), new PropertyMetadata(OnLabelsPropertyChanged));

        /// <summary>
        /// The slider orientation.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation",
            typeof(Orientation), typeof(LabeledSlider), new PropertyMetadata(OnLayoutPropertyChanged));

        /// <summary>
        /// The tick line color.
        /// </summary>
        public static readonly DependencyProperty TickColorProperty =
            DependencyProperty.Register("TickColor",
            typeof(Color), typeof(LabeledSlider), new PropertyMetadata(Colors.DarkGray));

        /// <summary>
        /// The ticks placement around the slider.
        /// </summary>
        public static readonly DependencyProperty TickPlacementProperty =
            DependencyProperty.Register("TickPlacement",
            typeof(TickPlacement), typeof(LabeledSlider), new PropertyMetadata(OnLayoutPropertyChanged));

        /// <summary>
        /// The tick coordinates.
        /// </summary>
        public static readonly DependencyProperty TickPositionsProperty =
            DependencyProperty.Register("TickPositions",
            typeof(DoubleCollection), typeof(LabeledSlider));

        /// <summary>
        /// The slider value
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
            typeof(string), typeof(LabeledSlider),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ValuePropertyChanged));


        #endregion

        #region Private Methods

        /// <summary>
        /// Compute absolute difference.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static double AbsDiff(double a, double b)
        {
            return Math.Abs(a - b);
        }

        /// <summary>
        /// Compute individial tick positions from an array of labels.
        /// </summary>
        /// <param name="labels"></param>
        /// <param name="o">tick orientation</param>
        /// <param name="c">tick control</param>
        /// <param name="maxSize">tick max size</param>
        /// <returns></returns>
        private IEnumerable<double> ComputeTickOffset(string[] labels, Orientation o, Control c, double maxSize)
        {
            // A null or empty label set, or zero size, yields no ticks. Callers then see an empty
            // TickPositions.
            if (null == labels || 0 == labels.Length ||
                0d == maxSize)
            {
                //Can't process so bail early.
                yield break;
            }

            // NaN arises when the TickBar size was never set. Any offset divided by it would also
            // be NaN.
            if(double.IsNaN(maxSize))
            {
                //Can't compute meaningful result, so abort.
                yield break;
            }

            // Offsets are scaled into the TickBar's own logical range, 0 to 100 in the XAML, not
            // into pixels.
            double maximum = sliderTicks.Maximum;
            double minimum = sliderTicks.Minimum;

            double total = minimum;

            yield return MakeOffset(total, maxSize, minimum, maximum);

            if (1 == labels.Length)
            {
                yield break;
            }

            // Only half of the first label counts, because the first tick sits at the label's
            // start, not its centre.
            total += ConverterHelper.ComputeLabelSize(labels.First(), o, c) * 0.5d;

            // Middle labels only. The first and last are pinned to Minimum and Maximum.
            foreach (string tick in labels.Skip(1).Take(labels.Length - 2))
            {
                // Each middle label gets the fixed gap before it, then its own width.
                total += TickLabelSeparation;

                double tickOffset =
                    ConverterHelper.ComputeLabelSize(tick, o, c);

                // The tick goes at the centre of its label. For example, total 40 plus half of 20
                // gives 50; with maxSize 200 and Maximum 100 that maps to 25.
                yield return MakeOffset(total + tickOffset * 0.5d, maxSize, minimum, maximum);

                total += tickOffset;
            }

            yield return maximum;
        }

        /// <summary>
        /// Compute bounded offset.
        /// </summary>
        private static double Clamp(double total, double maxSize)
        {
            // Keeps an offset within [0, maxSize].
            return Math.Max(0d, Math.Min(maxSize - 0d, total));
        }

        /// <summary>
        /// Given a label name, return where it is on the screen.
        /// </summary>
        /// <param name="label"></param>
        /// <returns>y = top to bottom, x = left to right</returns>
        private double GetTickScreenPosition(string label)
        {
            if (null == Labels || 0 >= TickPositions.Count)
            {
                return 0.0d;
            }

            int index = Array.IndexOf(Labels, label);

            if (-1 == index)
            {
                return 0d;
            }

            // The label index equals the tick index, since ticks are produced in label order.
            return ScreenSpaceTicks[index];
        }

        /// <summary>
        /// Determine if the slider is vertical.
        /// </summary>
        private bool IsVertical
        {
            get { return Orientation.Vertical == Orientation; }
        }

        /// <summary>
        /// Make a offset that is within min/max. The max is divided by the maxSize to get evenly spaced tick marks.
        /// </summary>
        private static double MakeOffset(double total, double maxSize, double minimum, double maximum)
        {
            return Math.Max(minimum, Math.Min(maximum, total / maxSize * maximum));
        }

        /// <summary>
        /// Compute tick offests for a set of labels in the given orientation.
        /// </summary>
        /// <param name="labels"></param>
        /// <param name="o"></param>
        /// <param name="c"></param>
        /// <param name="maxHeight"></param>
        /// <param name="maxWidth"></param>
        /// <returns></returns>
        private IEnumerable<double> MakeTickPositions(string[] labels, Orientation o, Control c, double maxHeight, double maxWidth)
        {
            // The measured axis must match the orientation: height for vertical, width for
            // horizontal.
            double maxSize = (Orientation.Vertical == o) ? maxHeight : maxWidth;

            // Materialised once so the lazy iterator isn't rerun by each consumer.
            return ComputeTickOffset(labels, o, c, maxSize).ToArray();
        }

        /// <summary>
        /// Label container changed.
        /// </summary>
        private void OnLabelsContainerChanged(object sender, EventArgs args)
        {
            // Label font or size changes alter measured widths, so ticks must be recomputed.
            RebuildTickPositions();
        }

        /// <summary>
        /// Handle the label property changing.
        /// </summary>
        private static void OnLabelsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var typed = sender as LabeledSlider;

            if (null == typed)
            {
                return;
            }

            typed.RebuildTickPositions();
        }

        /// <summary>
        /// Handle the orientation and tick placement property changing.
        /// </summary>
        private static void OnLayoutPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var typed = sender as LabeledSlider;

            if (null == typed)
            {
                return;
            }

            // The grid cells are moved first so the rebuild measures the final layout.
            typed.ReorientControls();
            typed.RebuildTickPositions();
        }

        private void OnThumbDown(object sender, MouseButtonEventArgs args)
        {
            // Only the left button starts a drag.
            if (MouseButton.Left != args.ChangedButton)
            {
                return;
            }

            _isThumbDragging = true;

            // Capture keeps move and up events coming after the pointer leaves the thumb image.
            Mouse.Capture(thumbButton);
        }

        private void OnThumbMove(object sender, MouseEventArgs args)
        {
            if (!_isThumbDragging)
            {
                return;
            }

            // Marked handled so enclosing controls don't also react to the drag.
            args.Handled = true;

            // The position is relative to the slider canvas, the same space as ScreenSpaceTicks.
            Point point = args.GetPosition(slider);

            double mousePosition = IsVertical ? point.Y : point.X;

            UpdateSliderThumb(mousePosition);
        }

        private void OnThumbUp(object sender, MouseButtonEventArgs args)
        {
            if (!_isThumbDragging)
            {
                return;
            }

            _isThumbDragging = false;

            Mouse.Capture(null);
        }

        /// <summary>
        /// Try to pick a label given a position on screen and some labeled ticks.
        /// </summary>
        /// <param name="mouseAt"></param>
        /// <param name="ticks"></param>
        /// <returns>return the array index that is best under the mouse</returns>
        private static int PickStop(double mouseAt, double[] ticks)
        {
            if (0d > mouseAt || 0 == ticks.Length)
            {
                return 0;
            }

            int indexTopmost = ticks.Length - 1;

            if (mouseAt > ticks[indexTopmost])
            {
                return indexTopmost;
            }

            for (int lpc = 0; lpc < ticks.Length; ++lpc)
            {
                double current = ticks[lpc];

                if (mouseAt <= current)
                {
                    if (0 == lpc)
                    {
                        return lpc;
                    }

                    int indexBefore = lpc - 1;

                    // On an exact midpoint, the earlier tick wins.
                    if (AbsDiff(ticks[indexBefore], mouseAt) <= AbsDiff(current, mouseAt))
                    {
                        return indexBefore;
                    }

                    return lpc;
                }
            }

            return indexTopmost;
        }

        /// <summary>
        /// Build tick positions from labels.
        /// </summary>
        public void RebuildTickPositions()
        {
            // Tick positions must exist before the thumb is placed, because placement reads them.
            TickPositions = new DoubleCollection(
                MakeTickPositions(Labels, Orientation, labelsContainer, sliderTicks.Height, sliderTicks.Width));

            UpdateSliderThumb();
        }

        /// <summary>
        /// Reorient a control.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="index"></param>
        /// <param name="isSet"></param>
        /// <param name="action"></param>
        private void ReorientControl(UIElement control, int index, bool isSet, Action<UIElement, int> action)
        {
            int value = isSet ? index : 0;

            action.Invoke(control, value);
        }

        /// <summary>
        /// Reorient the slider layout to reflect the current placement & orientation on the associated dependency props.
        /// </summary>
        private void ReorientControls()
        {
            bool isVertical = Orientation.Vertical == Orientation;

            // Labels and slider swap ends, 0 and 2, while the ticks always stay in the middle at
            // 1.
            int indexOrientationLabels = (TickPlacement.BottomRight == TickPlacement ? 2 : 0);
            int indexOrientationTicks = 1;
            int indexOrientationSlider = 2 - indexOrientationLabels;

            // Vertical puts controls in columns with row 0. Horizontal puts them in rows with
            // column 0.
            ReorientControl(labelsContainer, indexOrientationLabels, isVertical, Grid.SetColumn);
            ReorientControl(labelsContainer, indexOrientationLabels, !isVertical, Grid.SetRow);

            ReorientControl(sliderTicks, indexOrientationTicks, isVertical, Grid.SetColumn);
            ReorientControl(sliderTicks, indexOrientationTicks, !isVertical, Grid.SetRow);

            ReorientControl(slider, indexOrientationSlider, isVertical, Grid.SetColumn);
            ReorientControl(slider, indexOrientationSlider, !isVertical, Grid.SetRow);
        }

        /// <summary>
        /// Convert tick positions from logical [0,Infinity] to screen-space [0, iHeight]
        /// </summary>
        private double[] ScreenSpaceTicks
        {
            get
            {
                double max = IsVertical ? sliderTicks.Height : sliderTicks.Width;

                // Returns an empty array until the TickBar has a usable size.
                if (0d == max || double.IsNaN(max))
                {
                    //Tickbar raised it's layout changed event, but hasn't called
                    //invalidate measure/arrange yet, so control can't render to screen yet.
                    return new double[] { };
                }

                //TickPositions need to be within [0, ActualWidth/ActualHeight] of the slider size for
                // this to work. So ticks defined as [0, 5] won't work with a 100d slider width.

                return TickPositions.Select(x => (x - sliderTicks.Minimum) / (sliderTicks.Maximum) * max).ToArray();
            }
        }

        /// <summary>
        /// Update the thumb based on the value.
        /// </summary>
        private void UpdateSliderThumb()
        {
            UpdateSliderThumb(GetTickScreenPosition(Value));
        }

        /// <summary>
        /// Update the thumb based on the value.
        /// </summary>
        private void UpdateSliderThumb(double newValue)
        {
            // Nothing can be placed before any ticks are built.
            if (0 >= TickPositions.Count)
            {
                return;
            }

            double[] ticks = ScreenSpaceTicks;

            // Any position, including a raw mouse coordinate, is snapped to a stop, so the thumb
            // only rests on ticks.
            int currentTick = PickStop(newValue, ticks);

            double screenPosition = ticks[currentTick];

            if (IsVertical)
            {
                // The thumb is centred on the tick by subtracting half its size. The TickBar
                // margin aligns the canvas with the ticks.
                Canvas.SetTop(thumbButton, (screenPosition + sliderTicks.Margin.Top)
                    - thumbButton.ActualHeight * 0.5d);
            }
            else
            {
                Canvas.SetLeft(thumbButton, (screenPosition + sliderTicks.Margin.Left)
                    - thumbButton.ActualWidth * 0.5d);
            }

            // Setting Value re-enters through ValuePropertyChanged. It settles because WPF raises
            // the callback only when the value actually differs.
            Value = Labels[currentTick];
        }

        /// <summary>
        /// Handle the value property changing to draw the thumb.
        /// </summary>
        private void ValueChanged()
        {
            UpdateSliderThumb();
        }

        /// <summary>
        /// Handle the value dependency property changing.
        /// </summary>
        private static void ValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var typed = sender as LabeledSlider;

            if (null == typed)
            {
                return;
            }

            typed.ValueChanged();
        }

        #endregion

        #region Public Constructors

        public LabeledSlider()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Get/Set the tick labels.
        /// </summary>
        public string[] Labels
        {
            get { return GetValue(LabelsProperty) as string[]; }
            set { SetValue(LabelsProperty, value); }
        }

        /// <summary>
        /// Horizontal or vertical slider?
        /// </summary>
        public Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Get/Set the tick color.
        /// </summary>
        public Color TickColor
        {
            get { return (Color)GetValue(TickColorProperty); }
            set { SetValue(TickColorProperty, value); }
        }

        /// <summary>
        /// Get/Set the side the Tick Bar is placed on.
        /// </summary>
        public TickPlacement TickPlacement
        {
            get { return (TickPlacement)GetValue(TickPlacementProperty); }
            set { SetValue(TickPlacementProperty, value); }
        }

        /// <summary>
        /// Get/Set the tick positions.
        /// </summary>
        public DoubleCollection TickPositions
        {
            get { return GetValue(TickPositionsProperty) as DoubleCollection; }
            set { SetValue(TickPositionsProperty, value); }
        }

        /// <summary>
        /// Set/Get the slider value.
        /// </summary>
        public string Value
        {
            get { return GetValue(ValueProperty) as string; }
            set { SetValue(ValueProperty, value); }
        }

        #endregion
    }
}
