using System;
using System.Drawing;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Text of a block (title, label, status lines, port labels) with its own tooltip and the
    /// wrapping and trimming settings that the blocks use.
    /// </summary>
    public class NodeText : GoText
    {
        /// <summary>Tooltip of the text; empty shows none.</summary>
        public string tooltipText = string.Empty;

        public NodeText()
            : this(8)
        {
        }

        public NodeText(float fontSize)
        {
            FontSize = fontSize;
            Selectable = false;
            Editable = false;
            StringTrimming = StringTrimming.EllipsisCharacter;
        }

        /// <summary>Whether the text breaks into lines at WrappingWidth.</summary>
        public bool Wrapping { get; set; }

        public float WrappingWidth { get; set; }

        public override string GetToolTip(GoView view)
        {
            return string.IsNullOrEmpty(tooltipText) ? null : tooltipText;
        }
    }

    /// <summary>
    /// The body (box) of a block, between its title and its label, with the ports on its edges.
    /// </summary>
    public class Body : GoRectangle
    {
        public Body()
        {
            Selectable = false;
            Brush = Brushes.White;
            Pen = Pens.Black;
        }
    }
}
