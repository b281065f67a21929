/*
 * Paints a text label with its own background fill and border box, then draws the text centered in
 * it. The box is widened and shifted from the text bounds according to the label position and
 * orientation set by the caller. Empty or whitespace text is left to the base class painting.
 */
using System.Drawing;
using Northwoods.Go;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Graph.Links
{
    internal class GoTextBordered : GoText
    {
        internal enum WireLabelPosition
        {
            Start,
            Middle,
            End
        }

        internal enum WireOrientation
        {
            Horizontal,
            Vertical
        }

        public WireLabelPosition LabelPosition { get; set; }

        public WireOrientation Orientation { get; set; }

        /// <summary>
        /// Labels created here cannot be selected by the user in the view.
        /// </summary>
        public GoTextBordered() => Selectable = false;

        /// <summary>
        /// Null when the label is not in a GraphDoc.
        /// </summary>
        public GraphView View => (Document as GraphDoc)?.GraphView;

        public override void Paint(Graphics g, GoView view)
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                base.Paint(g, view);
                return;
            }

            // The box is 20 px wider than the text bounds. For example, bounds at X 100 with width
            // 40 give a box at X 100 with width 60 before the shifts below.
            var rect = new Rectangle((int)Bounds.X, (int)Bounds.Y, (int)Bounds.Width + 20, (int)Bounds.Height);

            // In horizontal orientation, End moves the box 36 px left, so the example lands at X
            // 64. Start moves it 16 px right and Middle 10 px left. In vertical orientation the
            // box always moves 10 px left, with End moving it 16 px up and Start 16 px down.
            if (Orientation == WireOrientation.Horizontal)
            {
                if (LabelPosition == WireLabelPosition.End)
                {
                    rect.X -= 36;
                }
                else if (LabelPosition == WireLabelPosition.Start)
                {
                    rect.X += 16;
                }
                else if (LabelPosition == WireLabelPosition.Middle)
                {
                    rect.X -= 10;
                }
            }
            else
            {
                rect.X -= 10;
                if (LabelPosition == WireLabelPosition.End)
                {
                    rect.Y -= 16;
                }
                else if (LabelPosition == WireLabelPosition.Start)
                {
                    rect.Y += 16;
                }
            }

            if (!TransparentBackground)
            {
                g.FillRectangle(new SolidBrush(BackgroundColor), rect);
            }

            if (Bordered)
            {
                var borderRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                g.DrawRectangle(new Pen(Color.SlateGray, 0.5f), borderRect);
            }

            // Insetting by 1 px keeps the text inside the half-pixel border.
            var textRectangle = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 1, rect.Height - 1);
            var center = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            g.DrawString(Text, Font, new SolidBrush(TextColor), textRectangle, center);
        }
    }
}
