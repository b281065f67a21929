using System;
using System.Collections.Generic;
using System.Globalization;

namespace Norvivex.Creator.Nodes.Devices
{
    /// <summary>
    /// The DSP resources that the resource calculator reports for a processor's netlist: the
    /// DSP use and the delay memory use, in percent. The calculator's result file holds the DSP
    /// use on its first line and the delay use on its second (ESP passes the lines joined by ';').
    /// </summary>
    public class DSPPowerInfo
    {
        public double DspMeter { get; private set; }

        public double DelayMeter { get; private set; }

        /// <summary>
        /// Reads the two values from the result lines; a line may hold the bare number or a name
        /// before it ("DSP=87.5", "Delay: 12"). Null when either value is missing or no number.
        /// </summary>
        public static DSPPowerInfo Deserialize(string result)
        {
            if (string.IsNullOrEmpty(result))
                return null;

            var values = new List<double>();
            foreach (var line in result.Split(';'))
            {
                var text = line.Trim();
                if (text.Length == 0)
                    continue;
                var separator = text.LastIndexOfAny(new[] { '=', ':', ' ', '\t' });
                if (separator >= 0)
                    text = text.Substring(separator + 1).Trim();
                if (text.EndsWith("%"))
                    text = text.Substring(0, text.Length - 1);
                double value;
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return null;
                values.Add(value);
                if (values.Count == 2)
                    break;
            }

            if (values.Count < 2)
                return null;
            return new DSPPowerInfo { DspMeter = values[0], DelayMeter = values[1] };
        }
    }
}
