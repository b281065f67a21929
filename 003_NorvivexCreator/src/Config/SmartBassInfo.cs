/*
 * Builds SmartBass settings from an XML element's attributes through the static Parse, the only
 * way to create one, since the constructor is private.
 */
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// A speaker's SmartBass settings, read from the attributes of its SmartBass element.
    /// </summary>
    public class SmartBassInfo
    {
        public double CalibrationDefaultGain { get; private set; }
        public double Threshold { get; private set; }

        private SmartBassInfo()
        {
        }

        public static SmartBassInfo Parse(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                // A null element gives null, not an object holding zeros, so callers must check
                // the result.
                return null;
            }
            SmartBassInfo info = new SmartBassInfo();
            if (null != xmlNode.Attributes)
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    // Names match ignoring case and other attributes are skipped; a missing value
                    // stays 0, and double.Parse throws on text that is not a number in the current
                    // culture.
                    if (xmlAttr.Name.EqualsIgnoreCase("calibrationDefaultGain"))
                    {
                        info.CalibrationDefaultGain = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("threshold"))
                    {
                        info.Threshold = double.Parse(xmlAttr.Value);
                    }
                }
            }
            return info;
        }
    }
}
