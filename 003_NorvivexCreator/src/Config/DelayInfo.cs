/*
 * Reads an alignment delay from an element's alignmentDelay attribute, matched ignoring case. The
 * value stays 0 when the attribute is missing or not an integer, and a null node yields null.
 */
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
	public class DelayInfo
	{
		DelayInfo()
		{
			this.AlignmentDelay = 0;
		}
		public int AlignmentDelay { get; private set; }
		public static DelayInfo Parse(XmlNode xmlNode)
		{
			if (xmlNode == null)
			{
				return null;
			}
			var info = new DelayInfo();
			if (xmlNode.Attributes != null)
			{
				foreach (XmlAttribute attr in xmlNode.Attributes)
				{
					int alignmentDelay;
					if (StringUtil.EqualsIgnoreCase(attr.Name, "alignmentDelay") && int.TryParse(attr.Value, out alignmentDelay))
					{
						info.AlignmentDelay = alignmentDelay;
					}
				}
			}
			return info;
		}
	}
}
