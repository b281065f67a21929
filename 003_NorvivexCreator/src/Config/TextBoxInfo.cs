/*
 * Describes a text box's text, colours, font size, visibility and editability. Parse fills a new
 * instance from an XML element's attributes on top of the defaults the constructor sets.
 */
using System.Drawing;
using System.Globalization;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    public class TextBoxInfo
    {
        #region Constructors.
        /// <summary>
        /// Defaults are visible, black text on a transparent background, not editable, size 10 and
        /// no text; Parse keeps each default the element does not override.
        /// </summary>
        public TextBoxInfo()
        {
            Visible = true;
            TextColor = Color.Black;
            BackColor = Color.Transparent;
            Text = null;
            Editable = false;
            FontSize = 10;
        }
        #endregion

        #region Properties.

        public Color BackColor { get; set; }
        public bool Editable { get; set; }
        public float FontSize { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public bool Visible { get; set; }

        #endregion

        #region Public Static Method.

        /// <summary>
        /// Returns null for a null node and the defaults when the node has no attributes. Names are
        /// matched after lower-casing, so TextColor and textcolor are the same attribute, and
        /// unknown names are ignored. bool.Parse and float.Parse throw on malformed values.
        /// </summary>
        public static TextBoxInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            TextBoxInfo toolInfo = new TextBoxInfo();

            if (xmlNode.Attributes == null)
            {
                return toolInfo;
            }

            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                switch (attribute.Name.ToLower())
                {
                    case "text":
                        toolInfo.Text = attribute.Value;
                        break;
                    case "textcolor":
                        toolInfo.TextColor = attribute.Value.ToColor();
                        break;
                    case "backcolor":
                        toolInfo.BackColor = attribute.Value.ToColor();
                        break;
                    case "editable":
                        toolInfo.Editable = bool.Parse(attribute.Value);
                        break;
                    case "fontsize":
                        // float.Parse uses the invariant culture, so "10.5" reads the same whatever
                        // the system's decimal separator is.
                        toolInfo.FontSize = float.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "visible":
                        toolInfo.Visible = bool.Parse(attribute.Value);
                        break;
                    default:
                        break;
                }
            }

            return toolInfo;
        }

        #endregion
    }
}
