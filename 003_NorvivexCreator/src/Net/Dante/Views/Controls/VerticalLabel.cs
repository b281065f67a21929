/*
 * Draws VerticalText rotated by RotationAngle degrees about the label's centre by moving the
 * origin there first, then lets the base Label paint its normal Text.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Norvivex.Creator.Net.Dante.Views.Controls
{
    public class VerticalLabel : Label {
        public int RotationAngle { get; set; }
        public string VerticalText { get; set; }

        protected override void OnPaint(PaintEventArgs e) {
            Brush brush = new SolidBrush(ForeColor);
            e.Graphics.TranslateTransform((float)Width / 2, (float)Height / 2);
            e.Graphics.RotateTransform(RotationAngle);
            e.Graphics.DrawString(VerticalText, Font, brush, 0, 0);
            base.OnPaint(e);
        }
    }
}
