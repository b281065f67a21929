using System.Collections.Generic;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// One amplifier model of Amplifiers.xml: its name and its analog gains (dB) for
    /// high- and low-impedance outputs.
    /// </summary>
    public class AmplifierInfo
    {
        public string Name { get; private set; }
        public double AnalogGain { get; private set; }
        public double AnalogGainLoZ { get; private set; }

        public static AmplifierInfo Parse(XmlNode xmlNode)
        {
            AmplifierInfo info = new AmplifierInfo();
            if (null != xmlNode.Attributes)
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    if (xmlAttr.Name.EqualsIgnoreCase("name"))
                    {
                        info.Name = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("analogGain"))
                    {
                        info.AnalogGain = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("analogGainLoZ"))
                    {
                        info.AnalogGainLoZ = double.Parse(xmlAttr.Value);
                    }
                }
            }
            return info;
        }
    }

    /// <summary>
    /// The Amplifier elements under the Amplifiers root.
    /// </summary>
    public class AmplifiersInfo
    {
        public List<AmplifierInfo> AmplifierList { get; } = new List<AmplifierInfo>();

        public static AmplifiersInfo Parse(XmlNode xmlNode)
        {
            AmplifiersInfo info = new AmplifiersInfo();
            foreach (XmlNode childNode in xmlNode)
            {
                if (childNode.Name.EqualsIgnoreCase("Amplifier"))
                {
                    info.AmplifierList.Add(AmplifierInfo.Parse(childNode));
                }
            }
            return info;
        }
    }
}
