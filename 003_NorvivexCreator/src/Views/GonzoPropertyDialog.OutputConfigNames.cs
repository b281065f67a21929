using System.Text.RegularExpressions;

namespace Norvivex.Creator.Views
{
    public partial class GonzoPropertyDialog
    {
        /// <summary>Names like "outputConfig3" (most amplifiers) and "output3Config" (Summit-D).</summary>
        private static readonly Regex OutputConfigPropPattern = new Regex(@"^output(?:Config(\d+)|(\d+)Config)$");

        /// <summary>
        /// The name of a channel's output configuration property (channel 1-based): Summit-D
        /// names it "output{n}Config", the other amplifiers "outputConfig{n}".
        /// </summary>
        public static string GetOutputConfigPropName(bool isSummitD, int channel)
        {
            return isSummitD ? string.Format("output{0}Config", channel) : string.Format("outputConfig{0}", channel);
        }

        /// <summary>Whether the property name is a channel's output configuration, in either spelling.</summary>
        public static bool IsOutputConfigProp(string propName)
        {
            return propName != null && OutputConfigPropPattern.IsMatch(propName);
        }

        /// <summary>The 1-based channel of an output configuration property's name, or 0 for another name.</summary>
        public static int ExtractChannelIndex(string propName)
        {
            if (propName == null)
            {
                return 0;
            }
            Match match = OutputConfigPropPattern.Match(propName);
            if (!match.Success)
            {
                return 0;
            }
            string digits = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
            int channel;
            return int.TryParse(digits, out channel) ? channel : 0;
        }
    }
}
