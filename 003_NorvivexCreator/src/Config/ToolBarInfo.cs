/*
 * Builds a tree of entries from XML. ToolBarInfo.Parse reads an element's attributes into one
 * entry and then calls itself for each Item child, so nesting in the XML becomes nesting in Items.
 * Every setter is private, so callers cannot change an entry once it is built.
 */
using System.Collections.Generic;
using static Norvivex.Creator.General.IDEForm;
using Norvivex.LegoLib.Util;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System;

namespace Norvivex.Creator.Config
{
    public class ToolBarInfo
    {
        /// <summary>
        /// Defaults are visible, enabled, unchecked, no shortcut, CommandType.UNKNOWN and null
        /// strings; each is kept for any attribute the element leaves out.
        /// </summary>
        private ToolBarInfo()
        {
            this.CommandType = CommandType.UNKNOWN;
            this.Shortcut = Shortcut.None;
            this.Visible = true;
            this.Enabled = true;
            this.Method = null;
            this.ToolTip = null;
            this.Checked = false;
            this.Image = null;
            this.Text = null;
        }

        public string Text { get; private set; }
        public Shortcut Shortcut { get; private set; }
        public string Image { get; private set; }
        public bool Checked { get; private set; }
        public bool Enabled { get; private set; }
        public bool Visible { get; private set; }
        public string ToolTip { get; private set; }
        public string Method { get; private set; }
        public CommandType CommandType { get; private set; }

        /// <summary>
        /// Filled only by Parse, with children in document order.
        /// </summary>
        private List<ToolBarInfo> items = new List<ToolBarInfo>();

        public ToolBarInfo[] Items
        {
            get
            {
                // Returns a fresh array on each read, so callers cannot add or remove children,
                // though the child objects themselves are shared.
                return items.ToArray();
            }
        }

        /// <summary>
        /// Returns null only for a null node. Unknown attributes and non-Item children are skipped,
        /// and Items nested inside an Item are handled by the recursive call. An exception in any
        /// nested Item aborts parsing of the whole tree.
        /// </summary>
        public static ToolBarInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            ToolBarInfo toolInfo = new ToolBarInfo();

            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attribute.Name, "text"))
                    {
                        toolInfo.Text = attribute.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "shortcut"))
                    {
                        // Enum.Parse without ignoreCase needs the member name in exact case, such
                        // as CtrlS, or a number, and throws ArgumentException for anything else.
                        toolInfo.Shortcut = (Shortcut)Enum.Parse(typeof(Shortcut), attribute.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "imagePath"))
                    {
                        toolInfo.Image = attribute.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "checked"))
                    {
                        toolInfo.Checked = bool.Parse(attribute.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "enabled"))
                    {
                        toolInfo.Enabled = bool.Parse(attribute.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "visible"))
                    {
                        toolInfo.Visible = bool.Parse(attribute.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "toolTip"))
                    {
                        toolInfo.ToolTip = attribute.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "method"))
                    {
                        toolInfo.Method = attribute.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "commandType"))
                    {
                        // The same exact-name rule applies to CommandType; an element without this
                        // attribute keeps UNKNOWN.
                        toolInfo.CommandType = (CommandType)Enum.Parse(typeof(CommandType), attribute.Value);
                    }
                }
            }

            // Text and comment nodes have names such as #text, so only real Item elements are
            // parsed here.
            foreach (XmlNode childNode in xmlNode)
            {
                if (StringUtil.EqualsIgnoreCase(childNode.Name, "Item"))
                {
                    ToolBarInfo tmpToolInfo = ToolBarInfo.Parse(childNode);
                    if (tmpToolInfo != null)
                    {
                        toolInfo.items.Add(tmpToolInfo);
                    }
                }
            }
            return toolInfo;
        }
    }
}
