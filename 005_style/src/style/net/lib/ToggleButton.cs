/*
 * A CheckBox drawn as a flat bordered rectangle with a solid bar in it: the bar fills the top half
 * when the box is checked and the bottom half when it is not. Each of the three custom properties
 * stores its value and calls Invalidate, so the control repaints with the new look right away.
 * Clicking does not change Checked, so the owner must set it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace style.net.lib
{
    /// <summary>
    /// Changes only the painting; the CheckBox keeps its Checked state and its events.
    /// </summary>
    public class ToggleButton : CheckBox
    {
        public ToggleButton()
        {
            Enabled = true;
            AutoSize = false;
            // With AutoCheck off, a click raises Click but leaves Checked unchanged, so the owner
            // has to set Checked itself.
            AutoCheck = false;
            // At 15x30 the control is never smaller than a bar of 10 by 11 pixels in each half.
            MinimumSize = new Size(15, 30);
        }

        #region "Public Properties"

        
        private Color onBackColor = SystemColors.Window;
        [Category("Custom Setting")]
        public Color OnBackColor
        {
            get => onBackColor;
            set
            {
                onBackColor = value;
                Invalidate();
            }
        }

        
        private Color onToggleColor = Color.Black;
        [Category("Custom Setting")]
        public Color OnToggleColor
        {
            get => onToggleColor;
            set
            {
                onToggleColor = value;
                Invalidate();
            }
        }

        
        private bool toggleVisible = true;
        [Category("Custom Setting")]
        public bool ToggleVisible
        {
            get { return toggleVisible; }
            set
            {
                toggleVisible = value;
                Invalidate();
            }
        }

        #endregion

        #region "Draw Button"
        /// <summary>
        /// The rectangle is one pixel smaller than the control, so the right and bottom edges of
        /// the 1-pixel outline stay inside the visible area.
        /// </summary>
        private GraphicsPath GetFigurePath()
        {
            var mWidth = Width - 1;
            var mHeight = Height - 1;
            var mainRect = new Rectangle(0, 0, mWidth, mHeight);
            var graphPath = new GraphicsPath();
            graphPath.StartFigure();
            graphPath.AddRectangle(mainRect);
            graphPath.CloseFigure();
            return graphPath;
        }
        #endregion

        #region "Button Paint"
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // With Width 15 and Height 30, the bar is 10 wide and recBoeder is (30-7)/2 = 11 high.
            // It sits at y 2 to 13 when checked and at y 16 to 27 when unchecked.
            int toggleSize = Width - 5;
            int recBoeder = (Height - 7) / 2;

            pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The parent's color is cleared in first, so anything outside the rectangle path
            // blends into the parent.
            pevent.Graphics.Clear(Parent.BackColor);

            if (Checked)
            {
                pevent.Graphics.FillPath(new SolidBrush(onBackColor), GetFigurePath());
                pevent.Graphics.DrawPath(new Pen(onToggleColor, 1), GetFigurePath());
                if (ToggleVisible)
                    pevent.Graphics.FillRectangle(new SolidBrush(onToggleColor), new Rectangle(2, 2, toggleSize, recBoeder));
            }
            else
            {
                pevent.Graphics.FillPath(new SolidBrush(onBackColor), GetFigurePath());
                pevent.Graphics.DrawPath(new Pen(onToggleColor, 1), GetFigurePath());
                if (ToggleVisible)
                    pevent.Graphics.FillRectangle(new SolidBrush(onToggleColor), new Rectangle(2, Height / 2 + 1, toggleSize, recBoeder));
            }
        }

        #endregion
    }
}
