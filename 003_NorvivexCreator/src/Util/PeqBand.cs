using System.ComponentModel;

using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// One band of a parametric EQ as a PEQ settings file (*.peq) holds it. A deleted band is a
    /// place of a variable PEQ that has no band.
    /// </summary>
    public class PeqBand
    {
        /// <summary>An empty band: a flat PEQ band at 1 kHz.</summary>
        public PeqBand()
            : this(0.0, 1000.0, 1.0, false, false, ParametricEQ.BandType.PEQ, ParametricEQ.CutType._6dBOct)
        {
        }

        public PeqBand(double gain, double frequency, double qbw, bool bypass, bool bypassBackup,
            ParametricEQ.BandType type, ParametricEQ.CutType cutOff)
        {
            Gain = gain;
            Frequency = frequency;
            Qbw = qbw;
            Bypass = bypass;
            BypassBackup = bypassBackup;
            Type = type;
            CutOff = cutOff;
        }

        public static PeqBand MakeDeletedBand()
        {
            return new PeqBand { IsDeleted = true };
        }

        public double Gain { get; set; }
        public double Frequency { get; set; }
        public double Qbw { get; set; }
        public bool Bypass { get; set; }
        public bool BypassBackup { get; set; }
        public ParametricEQ.BandType Type { get; set; }
        public ParametricEQ.CutType CutOff { get; set; }
        public bool IsDeleted { get; private set; }

        /// <summary>The slope as the cut property shows it, e.g. "-12dB/oct".</summary>
        public string GetCutString()
        {
            return TypeDescriptor.GetConverter(typeof(ParametricEQ.CutType)).ConvertToString(CutOff);
        }
    }
}
