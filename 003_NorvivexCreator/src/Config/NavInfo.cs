/*
 * Holds four navigation levels and a label for each, read from attributes of one XML element.
 * Parse overwrites only the attributes present, matching names case-insensitively, and ignores
 * unknown attributes.
 */
using System;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    public class NavInfo
    {
        public string Level1 { get; private set; }
        public string Level2 { get; private set; }
        public string Level3 { get; private set; }
        public string Level4 { get; private set; }

        public string Label1 { get; private set; }
        public string Label2 { get; private set; }
        public string Label3 { get; private set; }
        public string Label4 { get; private set; }


        /// <summary>
        /// Labels 1 to 4 default to Series, Model, Frequency and Array, and levels default to empty
        /// strings. For example, an element with only level2="X" and label1="Y" gives Level2 "X",
        /// Label1 "Y", Label2 "Model" and the other levels empty.
        /// </summary>
        private NavInfo()
        {
            Label4 = "Array";
            Label3 = "Frequency";
            Label2 = "Model";
            Label1 = "Series";
            Level4 = string.Empty;
            Level3 = string.Empty;
            Level2 = string.Empty;
            Level1 = string.Empty;
        }

        /// <summary>
        /// A null node returns null. A node without attributes returns the defaults unchanged.
        /// Values are stored as given, without checks.
        /// </summary>
        public static NavInfo Parse(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                return null;
            }
            NavInfo navInfo = new NavInfo();
            //attributes
            if (null != xmlNode.Attributes)
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    if (xmlAttr.Name.EqualsIgnoreCase("level1"))
                    {
                        navInfo.Level1 = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("level2"))
                    {
                        navInfo.Level2 = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("level3"))
                    {
                        navInfo.Level3 = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("level4"))
                    {
                        navInfo.Level4 = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("label1"))
                    {
                        navInfo.Label1 = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("label2"))
                    {
                        navInfo.Label2 = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("label3"))
                    {
                        navInfo.Label3 = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("label4"))
                    {
                        navInfo.Label4 = xmlAttr.Value;
                    }
                }
            }
            return navInfo;
        }
    }
}
