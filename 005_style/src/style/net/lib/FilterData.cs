using System;

namespace style.net.lib
{
    /// <summary>
    /// One filter of the VELRINIX parametric EQ plot: frequency, gain and Q, with its lock and
    /// bypass state. A new filter starts in the deleted state, which draws nothing.
    /// </summary>
    public class FilterData
    {
        public FilterData(int index)
        {
            Index = index;
            Frequency = VELRINIXParametricEQPlotter.DELETED_FREQUENCIES[0];
            Gain = VELRINIXParametricEQPlotter.DELETED_GAIN;
            Q = VELRINIXParametricEQPlotter.DELETED_QS[1];
        }

        public int Index { get; private set; }
        public double Frequency { get; set; }
        public double Gain { get; set; }
        public double Q { get; set; }
        public bool Locked { get; set; }
        public bool Bypassed { get; set; }

        /// <summary>
        /// A filter is in use unless it sits at a deleted frequency with the deleted gain.
        /// </summary>
        public bool Active => IsActiveFilter(Gain, Frequency);

        /// <summary>
        /// Bandwidth in octaves for the filter's Q.
        /// </summary>
        public double BW
        {
            get
            {
                var x = 1.0 / (2.0 * Q);
                return 2.0 / Math.Log(2.0) * Math.Log(x + Math.Sqrt(x * x + 1.0));
            }
        }

        public static bool IsActiveFilter(double gain, double frequency)
        {
            return gain != VELRINIXParametricEQPlotter.DELETED_GAIN
                || Array.IndexOf(VELRINIXParametricEQPlotter.DELETED_FREQUENCIES, frequency) < 0;
        }
    }
}
