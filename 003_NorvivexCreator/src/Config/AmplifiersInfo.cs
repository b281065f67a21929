using System.Collections.Generic;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// One amplifier model of Amplifiers.xml: its name, its analog gains (dB) for
    /// low-impedance and 70V/100V high-impedance outputs, the offset (dB) that a digital
    /// input adds, and the notes shown for analog and digital inputs. A gain or offset
    /// the model lacks stays null (that impedance or the digital input is not offered).
    /// "analogGain" gives the high-impedance gain of both 70V and 100V.
    /// </summary>
    public class AmplifierInfo
    {
        public string Name { get; private set; }
        public double? AnalogGainLoZ { get; private set; }
        public double? AnalogGain70V { get; private set; }
        public double? AnalogGain100V { get; private set; }
        public double? DigitalOffset { get; private set; }
        public string AnalogNotes { get; private set; }
        public string DigitalNotes { get; private set; }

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
                        info.AnalogGain70V = info.AnalogGain70V ?? double.Parse(xmlAttr.Value);
                        info.AnalogGain100V = info.AnalogGain100V ?? double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("analogGainLoZ"))
                    {
                        info.AnalogGainLoZ = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("analogGain70V"))
                    {
                        info.AnalogGain70V = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("analogGain100V"))
                    {
                        info.AnalogGain100V = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("digitalOffset"))
                    {
                        info.DigitalOffset = double.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("analogNotes"))
                    {
                        info.AnalogNotes = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("digitalNotes"))
                    {
                        info.DigitalNotes = xmlAttr.Value;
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
