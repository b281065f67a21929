/*
 * Parses a tree of I/O card descriptions. Each element's type, displayName and point attributes
 * fill one IOCardInfo, and each nested Card element is parsed the same way into its Cards list.
 * GetRoutingSlotsUsed then finds the point count for one card type among the direct children.
 */
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    public class IOCardInfo
    {
        public string CardType { get; private set; }
        public string DisplayName { get; private set; }
        public int Point { get; private set; }
        private readonly List<IOCardInfo> cards = new List<IOCardInfo>();

        public IOCardInfo[] Cards
        {
            get
            {
                // Returns a new array each call, so callers cannot change the internal list.
                return cards.ToArray();
            }
        }

        private IOCardInfo()
        {
            Point = 0;
            DisplayName = null;
            CardType = null;
        }

        public static IOCardInfo Parse(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                return null;
            }
            IOCardInfo menuInfo = new IOCardInfo();
            //attributes
            if (null != xmlNode.Attributes)
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    if (xmlAttr.Name.EqualsIgnoreCase("type"))
                    {
                        menuInfo.CardType = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("displayName"))
                    {
                        menuInfo.DisplayName = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("point"))
                    {
                        // int.Parse throws FormatException when point is not an integer.
                        menuInfo.Point = int.Parse(xmlAttr.Value);
                    }
                }
            }
            //children
            foreach (XmlNode childNode in xmlNode)
            {
                if (childNode.Name.EqualsIgnoreCase("Card"))
                {
                    // Recursion follows the XML nesting to any depth. Children that are not named
                    // Card are skipped.
                    IOCardInfo child = Parse(childNode);
                    if (null != child)
                    {
                        menuInfo.cards.Add(child);
                    }
                }
            }
            return menuInfo;
        }

        /// <summary>
        /// Return the ammount of Routing Slots Used by this IOCard
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns>slots used</returns>
        public int GetRoutingSlotsUsed(Creator.Nodes.NetworkNode.IOCardType cardType)
        {
            var routingSlotsUsed = 0;
            // Only direct children are searched, and the first match wins. For example, children
            // [A point 2, B point 4] queried for B return 4; no match returns 0.
            var cardsList = cards;
            foreach (var info in cardsList)
            {
                // Enum.Parse is case-sensitive here. It throws when a child's type is not an
                // IOCardType member name, or when the type attribute was missing and CardType is
                // null.
                if ((Creator.Nodes.NetworkNode.IOCardType) (System.Enum.Parse(typeof (Creator.Nodes.NetworkNode.IOCardType),
                                                                              info.CardType)) == cardType)
                {
                    routingSlotsUsed = info.Point;
                    break;
                }
            }
            return routingSlotsUsed;
        }
    }
}
