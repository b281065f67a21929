using System.Collections.Generic;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// A speaker's excursion filter: second-order sections (biquads) read from its ExcursionIIR
    /// elements, in file order.
    /// </summary>
    public class ExcursionIIRInfo
    {
        public class SOS
        {
            public double B0 { get; set; }
            public double B1 { get; set; }
            public double B2 { get; set; }
            public double A1 { get; set; }
            public double A2 { get; set; }
        }

        public List<SOS> SecondOrderSections { get; } = new List<SOS>();

        /// <summary>
        /// Adds one section from the b0, b1, b2, a1 and a2 attributes; a missing one is 0.
        /// </summary>
        public void ParseSOS(XmlNode xmlNode)
        {
            if (null == xmlNode || null == xmlNode.Attributes)
            {
                return;
            }
            SOS sos = new SOS();
            foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
            {
                if (xmlAttr.Name.EqualsIgnoreCase("b0"))
                {
                    sos.B0 = double.Parse(xmlAttr.Value);
                }
                else if (xmlAttr.Name.EqualsIgnoreCase("b1"))
                {
                    sos.B1 = double.Parse(xmlAttr.Value);
                }
                else if (xmlAttr.Name.EqualsIgnoreCase("b2"))
                {
                    sos.B2 = double.Parse(xmlAttr.Value);
                }
                else if (xmlAttr.Name.EqualsIgnoreCase("a1"))
                {
                    sos.A1 = double.Parse(xmlAttr.Value);
                }
                else if (xmlAttr.Name.EqualsIgnoreCase("a2"))
                {
                    sos.A2 = double.Parse(xmlAttr.Value);
                }
            }
            SecondOrderSections.Add(sos);
        }
    }
}
