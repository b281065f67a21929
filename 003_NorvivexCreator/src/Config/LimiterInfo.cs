/*
 * Holds limiter settings for the peak, RMS and clip stages plus an indicator offset, read from
 * attributes of one XML element. The constructor fills every value with a default, and Parse
 * overwrites only the attributes present, matching names case-insensitively. A null node gives
 * null, and unknown attributes are ignored.
 */
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    public class LimiterInfo
    {
        public double PeakThreshold { get; private set; }
        public double PeakAttack { get; private set; }
        public double PeakRelease { get; private set; }
        public bool PeakEnabled { get; private set; }

        public double RMSThreshold { get; private set; }
        public double RMSAttack { get; private set; }
        public double RMSRelease { get; private set; }

        public double ClipThreshold { get; private set; }
        public bool ClipEnabled { get; private set; }
        public double IndicatorOffset { get; private set; }


        /// <summary>
        /// These defaults apply to any attribute left out. For example, a node with only
        /// peakThreshold="60" yields PeakThreshold 60, PeakAttack 1.5, PeakRelease 100,
        /// RMSThreshold 50, RMSAttack 1000, RMSRelease 2000, peak on and clip off.
        /// </summary>
        private LimiterInfo()
        {
            RMSRelease = 2000;
            RMSAttack = 1000;
            RMSThreshold = 50;
            PeakRelease = 100;
            PeakAttack = 1.5;
            PeakThreshold = 71;
            PeakEnabled = true;
            ClipThreshold = 0.0;
            ClipEnabled = false;
            IndicatorOffset = 0.0;
        }

        public static LimiterInfo Parse(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                return null;
            }
            LimiterInfo limiterInfo = new LimiterInfo();
            //attributes
            if (null != xmlNode.Attributes)
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    if (xmlAttr.Name.EqualsIgnoreCase("peakThreshold"))
                    {
                        // double.Parse follows the current culture's number format, so the decimal
                        // separator in the attribute text must be that culture's. Non-numeric text
                        // throws FormatException.
                        limiterInfo.PeakThreshold = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("peakAttack"))
                    {
                        limiterInfo.PeakAttack = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("peakRelease"))
                    {
                        limiterInfo.PeakRelease = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("peakEnabled"))
                    {
                        // bool.Parse accepts "true" or "false" in any letter case, with
                        // surrounding whitespace allowed. Any other text throws FormatException.
                        limiterInfo.PeakEnabled = bool.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("rmsThreshold"))
                    {
                        limiterInfo.RMSThreshold = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("rmsAttack"))
                    {
                        limiterInfo.RMSAttack = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("rmsRelease"))
                    {
                        limiterInfo.RMSRelease = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("clipThreshold"))
                    {
                        limiterInfo.ClipThreshold = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("clipEnabled"))
                    {
                        limiterInfo.ClipEnabled = bool.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("indicatorOffset"))
                    {
                        limiterInfo.IndicatorOffset = double.Parse(xmlAttr.Value);
                    }
                }
            }

            return limiterInfo;
        }
    }
}
