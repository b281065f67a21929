using System;
using System.Windows.Forms;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// A track bar whose value moves in steps of StepSize: a value the user drags to is rounded
    /// to the nearest step (counted from the minimum).
    /// </summary>
    public class IncrementalTrackBar : TrackBar
    {
        private int stepSize = 1;

        public int StepSize
        {
            get { return stepSize; }
            set { stepSize = Math.Max(1, value); }
        }

        protected override void OnScroll(EventArgs e)
        {
            if (stepSize > 1)
            {
                int offset = Value - Minimum;
                int snapped = Minimum + (int)Math.Round(offset / (double)stepSize) * stepSize;
                snapped = Math.Max(Minimum, Math.Min(Maximum, snapped));
                if (snapped != Value)
                    Value = snapped;
            }
            base.OnScroll(e);
        }
    }
}
