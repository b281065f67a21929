using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The crossover module: splits its input into 2, 3 or 4 bands (active 2/3/4-way) or into a
    /// high and a low output of one band (mono crossover). Each band has a filter type and
    /// frequency on each side ("lowType"/"lowFreq", "mid1Type1".."mid1Freq2", ..,
    /// "highType"/"highFreq"), polarity and mute; "link1".. ties the edges of neighbouring bands.
    /// </summary>
    public class Crossover : SPModuleNode
    {
        public const int TYPE_ACTIVE_2WAY = 0;
        public const int TYPE_ACTIVE_3WAY = 1;
        public const int TYPE_ACTIVE_4WAY = 2;
        public const int TYPE_MONO_CROSSOVER = 3;

        /// <summary>The filters of a band edge: family and slope in dB/oct.</summary>
        public enum FilterType
        {
            [Description("Butterworth 6")] Butterworth6,
            [Description("Butterworth 12")] Butterworth12,
            [Description("Butterworth 18")] Butterworth18,
            [Description("Butterworth 24")] Butterworth24,
            [Description("Butterworth 36")] Butterworth36,
            [Description("Butterworth 48")] Butterworth48,
            [Description("Bessel 12")] Bessel12,
            [Description("Bessel 18")] Bessel18,
            [Description("Bessel 24")] Bessel24,
            [Description("Bessel 36")] Bessel36,
            [Description("Bessel 48")] Bessel48,
            [Description("Linkwitz-Riley 12")] LinkwitzRiley12,
            [Description("Linkwitz-Riley 18")] LinkwitzRiley18,
            [Description("Linkwitz-Riley 24")] LinkwitzRiley24,
            [Description("Linkwitz-Riley 36")] LinkwitzRiley36,
            [Description("Linkwitz-Riley 48")] LinkwitzRiley48,
        }

        public const string PROP_LINK = "link";
        public const string PROP_LOW_TYPE = "lowType";
        public const string PROP_LOW_FREQ = "lowFreq";
        public const string PROP_LOW_POLARITY = "lowPolarity";
        public const string PROP_LOW_MUTE = "lowMute";
        public const string PROP_MID1_TYPE1 = "mid1Type1";
        public const string PROP_MID1_TYPE2 = "mid1Type2";
        public const string PROP_MID1_FREQ1 = "mid1Freq1";
        public const string PROP_MID1_FREQ2 = "mid1Freq2";
        public const string PROP_MID1_POLARITY = "mid1Polarity";
        public const string PROP_MID1_MUTE = "mid1Mute";
        public const string PROP_MID2_TYPE1 = "mid2Type1";
        public const string PROP_MID2_TYPE2 = "mid2Type2";
        public const string PROP_MID2_FREQ1 = "mid2Freq1";
        public const string PROP_MID2_FREQ2 = "mid2Freq2";
        public const string PROP_MID2_POLARITY = "mid2Polarity";
        public const string PROP_MID2_MUTE = "mid2Mute";
        public const string PROP_HIGH_TYPE = "highType";
        public const string PROP_HIGH_FREQ = "highFreq";
        public const string PROP_HIGH_POLARITY = "highPolarity";
        public const string PROP_HIGH_MUTE = "highMute";

        public Crossover() : base()
        {
        }

        /// <summary>The netlist text of a filter: family ("But", "Bes", "Lin") and slope, for example "Lin24".</summary>
        public static string SerializeFilterTypeToNetListString(FilterType type)
        {
            string name = type.ToString();
            string family = name.StartsWith("Butterworth") ? "But" : name.StartsWith("Bessel") ? "Bes" : "Lin";
            return family + name.Substring(name.IndexOfAny("0123456789".ToCharArray()));
        }

        public static FilterType DeserializeFilterTypeFromNetListString(string text)
        {
            foreach (FilterType type in Enum.GetValues(typeof(FilterType)))
            {
                if (SerializeFilterTypeToNetListString(type) == text)
                    return type;
            }
            throw new FormatException("Unknown crossover filter type \"" + text + "\"");
        }

        /// <summary>Fills freqs with count frequencies from min to max, evenly on a log or a linear scale.</summary>
        public void GenerateFreqs(float min, float max, bool isLogScale, int count, double[] freqs)
        {
            for (int i = 0; i < count; i++)
            {
                double t = count > 1 ? (double)i / (count - 1) : 0.0;
                freqs[i] = isLogScale ? min * Math.Pow(max / (double)min, t) : min + (max - min) * t;
            }
        }

        /// <summary>Writes the summed response levels of the form's graph to the log (a debugging aid of the form).</summary>
        public void DumpGraphData(double[] levels)
        {
            StringBuilder sb = new StringBuilder("Crossover " + LabelString + " graph levels:");
            foreach (double level in levels)
                sb.Append(' ').Append(level.ToString("0.00"));
            ApplicationLog.Debug("Crossover", sb.ToString());
        }

        /// <summary>Writes the band settings that the form's graph is calculated from to the log.</summary>
        public void DumpCalculatedData(AbstractForm form)
        {
            StringBuilder sb = new StringBuilder("Crossover " + LabelString + " type " + TypeNumber + ":");
            foreach (CreatorProperty prop in Properties)
                sb.Append(' ').Append(prop.Name).Append('=').Append(prop.GetValue());
            ApplicationLog.Debug("Crossover", sb.ToString());
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new CrossoverForm(this);
        }

        /// <summary>The filter settings of the same names follow the channel's speaker equalizer (its bandpass).</summary>
        public void RegisterForPeqUpdates(HybridSpeakerEQ peq)
        {
            peq.PropertyValueChanged += (sender, args) => HybridSpeakerEQ.FollowProperty(this, args, HybridSpeakerEQ.BandpassPropertyNames);
        }

        /// <summary>
        /// A new crossover starts with the edges of neighbouring bands together: the lower edge of
        /// each band takes the upper edge of the band below (a mono crossover splits at one
        /// frequency).
        /// </summary>
        public void InitializePropertyValue()
        {
            string[] lowerEdges;
            string[] upperEdges;
            switch (TypeNumber)
            {
                case TYPE_ACTIVE_3WAY:
                    upperEdges = new[] { PROP_LOW_FREQ, PROP_MID1_FREQ2 };
                    lowerEdges = new[] { PROP_MID1_FREQ1, PROP_HIGH_FREQ };
                    break;
                case TYPE_ACTIVE_4WAY:
                    upperEdges = new[] { PROP_LOW_FREQ, PROP_MID1_FREQ2, PROP_MID2_FREQ2 };
                    lowerEdges = new[] { PROP_MID1_FREQ1, PROP_MID2_FREQ1, PROP_HIGH_FREQ };
                    break;
                default:
                    upperEdges = new[] { PROP_LOW_FREQ };
                    lowerEdges = new[] { PROP_HIGH_FREQ };
                    break;
            }
            for (int i = 0; i < upperEdges.Length; i++)
            {
                CreatorProperty upper = GetProperty(upperEdges[i]);
                CreatorProperty lower = GetProperty(lowerEdges[i]);
                if (upper != null && lower != null && !Equals(upper.GetValue(), lower.GetValue()))
                    lower.SetValue(upper.GetValue());
            }
        }
    }
}
