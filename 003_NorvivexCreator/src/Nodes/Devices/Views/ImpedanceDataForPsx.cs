namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// An impedance sweep of one output of a PowerShare-X amplifier: for each measured line the
    /// frequency, the impedance magnitude and its variance. The project file keeps 128 lines.
    /// </summary>
    public class ImpedanceDataForPsx
    {
        public const int LineCount = 128;

        /// <summary>
        /// The amplifier output the sweep belongs to.
        /// </summary>
        public int Channel;

        public double[] Frequency = new double[LineCount];

        public double[] Magnitude = new double[LineCount];

        public double[] Variance = new double[LineCount];
    }
}
