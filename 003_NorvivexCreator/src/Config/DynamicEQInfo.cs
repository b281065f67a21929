/*
 * Parse builds the settings object from an XML element, and the private constructor makes Parse
 * the only way to create one from outside this class.
 */
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// A speaker's dynamic EQ settings, read from the attributes of its DynamicEQ element.
    /// </summary>
    public class DynamicEQInfo
    {
        public double CalibrationDefaultGain { get; private set; }
        public double Threshold { get; private set; }

        private DynamicEQInfo()
        {
        }

        public static DynamicEQInfo Parse(XmlNode xmlNode)
        {
            // A missing element gives null rather than an object, so callers must check for null.
            if (null == xmlNode)
            {
                return null;
            }
            DynamicEQInfo info = new DynamicEQInfo();
            if (null != xmlNode.Attributes)
            {
                // Names match in any case and other attributes are skipped; an absent attribute
                // leaves its value at 0.
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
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
