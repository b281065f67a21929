/*
 * Builds a menu tree from XML. Each element's attributes set text, shortcut, image path, radio,
 * checked, enabled and visible flags, a method name and a command type. Nested Menu elements
 * become child items by recursive Parse. Items default to visible and enabled, with the other
 * flags false and the strings null.
 */
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Norvivex.LegoLib.Util;
using static Norvivex.Creator.General.IDEForm;

namespace Norvivex.Creator.Config
{
    public class MenuInfo
    {
        /// <summary>
        /// Without a commandType attribute this keeps CommandType's zero value.
        /// </summary>
        private CommandType commandType;

        public string Text { get; private set; }
        public Shortcut Shortcut
        {          get { return shortcut; }        }
        /// <summary>
        /// Defaults to Shortcut.None, which is 0, when the shortcut attribute is absent.
        /// </summary>
        private Shortcut shortcut;
        public string Image { get; private set; }
        public bool Radio { get; private set; }
        public bool Checked { get; private set; }
        public bool Enabled { get; private set; }
        public bool Visible { get; private set; }
        public string Method { get; private set; }
        public CommandType CommandType
        {
            get
            {
                return commandType;
            }
        }

        private readonly List<MenuInfo> items = new List<MenuInfo>();

        /// <summary>
        /// A fresh array each call, so callers cannot add or remove children.
        /// </summary>
        public MenuInfo[] MenuItems
        {
            get
            {
                return items.ToArray();
            }
        }

        private MenuInfo()
        {
            Visible = true;
            Enabled = true;
            Method = null;
            Checked = false;
            Radio = false;
            Image = null;
            Text = null;
        }

        public static MenuInfo Parse(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                return null;
            }
            MenuInfo menuInfo = new MenuInfo();
            //attributes
            if (null != xmlNode.Attributes)
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    if (xmlAttr.Name.EqualsIgnoreCase("text"))
                    {
                        menuInfo.Text = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("shortcut"))
                    {
                        // Enum.Parse is case-sensitive and needs a Shortcut member name such as
                        // "CtrlS", or a numeric value. Other text throws ArgumentException.
                        menuInfo.shortcut = (Shortcut)System.Enum.Parse(typeof(Shortcut), xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("imagePath"))
                    {
                        menuInfo.Image = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("checked"))
                    {
                        // bool.Parse throws FormatException for anything other than "true" or
                        // "false", in any case.
                        menuInfo.Checked = bool.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("radio"))
                    {
                        menuInfo.Radio = bool.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("enabled"))
                    {
                        menuInfo.Enabled = bool.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("visible"))
                    {
                        menuInfo.Visible = bool.Parse(xmlAttr.Value);
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("method"))
                    {
                        menuInfo.Method = xmlAttr.Value;
                    }
                    else if (xmlAttr.Name.EqualsIgnoreCase("commandType"))
                    {
                        // CommandType is the enum reached through the static import of IDEForm,
                        // parsed by the same case-sensitive rule as the shortcut.
                        menuInfo.commandType = (CommandType)System.Enum.Parse(typeof(CommandType), xmlAttr.Value);
                    }
                }
            }
            //children
            foreach (XmlNode childNode in xmlNode)
            {
                // Only children named Menu become items; other child nodes are ignored. Parse
                // returns null only for a null node, so the check below only guards.
                if (childNode.Name.EqualsIgnoreCase("Menu"))
                {
                    MenuInfo child = Parse(childNode);
                    if (null != child)
                    {
                        menuInfo.items.Add(child);
                    }
                }
            }
            return menuInfo;
        }
    }
}
