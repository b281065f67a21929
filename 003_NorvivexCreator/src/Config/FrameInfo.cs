/*
 * Reads a frame's normal, selected and inactive-selected colors from attributes of one XML
 * element, converting each with StringUtil.ToColor. A null node gives null; any color whose
 * attribute is absent stays Transparent.
 */
using System.Xml;
using System.Drawing;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    public class FrameInfo
    {
        public Color InactiveSelectedColor { get; set; }
        public Color NormalColor { get; set; }
        public Color SelectedColor { get; set; }

        public FrameInfo()
        {
            SelectedColor = Color.Transparent;
            NormalColor = Color.Transparent;
            InactiveSelectedColor = Color.Transparent;
        }

        public static FrameInfo Parse(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                return null;
            }
            FrameInfo frameInfo = new FrameInfo();
            // An element without an attribute collection returns the all-transparent defaults. The
            // braces that follow only form a scope block.
            if (null == xmlNode.Attributes) return frameInfo;
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    // Names match case-insensitively, unknown attributes are ignored, and
                    // conversion failures come from StringUtil.ToColor.
                    if (xmlAttr.Name.EqualsIgnoreCase("normalColor"))
                    {
                        frameInfo.NormalColor = StringUtil.ToColor(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("selectedColor"))
                    {
                        frameInfo.SelectedColor = StringUtil.ToColor(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("inactiveSelectedColor"))
                    {
                        frameInfo.InactiveSelectedColor = StringUtil.ToColor(xmlAttr.Value);
                    }
                }
            }
            return frameInfo;
        }

    }
}
