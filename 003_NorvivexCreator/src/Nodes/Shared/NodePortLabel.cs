/*
 * A non-editable, transparent port label that can be turned upright for ports on the top edge.
 * SetVertical swaps its box size once and turns off auto-resize. Paint then draws the text rotated
 * by hand instead of using the base drawing.
 */
using System.Windows;
using Norvivex.Creator.Properties;
using Newtonsoft.Json;
using System.Drawing;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes.Shared
{
    public class NodePortLabel : NodeText
    {
		public NodePortLabel() :
			base(10)
        {
			this.Text = "";
			this.BackgroundColor = Color.Transparent;
			this.Editable = false;
			this.StringTrimming = StringTrimming.None;
            this.AutoResizes = true;
		}

        public override string ToString()
        {
            return Text;
        }

        /// <summary>Whether the text runs upwards (labels of the ports on the top edge).</summary>
        public bool IsVertical { get; private set; }

        /// <summary>Turns the label upright: its box is turned and the text is drawn upwards.</summary>
        public void SetVertical()
        {
            // Repeat calls return early, so the box is not swapped back.
            if (IsVertical)
                return;
            IsVertical = true;
            // Auto-resize is turned off so the swapped size is not recalculated from the text.
            AutoResizes = false;
            // For example, a 40 by 12 box becomes 12 by 40.
            Size = new SizeF(Height, Width);
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (!IsVertical)
            {
                base.Paint(g, view);
                return;
            }
            RectangleF r = Bounds;
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            // Moves the origin to the bottom-left corner and turns the axes 90 degrees
            // counter-clockwise, so text drawn along x runs up the box. The drawing rectangle
            // therefore uses height and width swapped.
            g.TranslateTransform(r.X, r.Bottom);
            g.RotateTransform(-90);
            using (Brush brush = new SolidBrush(TextColor))
                g.DrawString(Text, Font, brush, new RectangleF(0, 0, r.Height, r.Width), StringFormat.GenericTypographic);
            // Restoring the saved state keeps the rotation from affecting later drawing.
            g.Restore(state);
        }

        public override string GetToolTip(GoView view)
        {
            return tooltipText;
        }
    }
}
