/*
 * Draws a voltage reading right-aligned in a five-character field, followed by a "V" unit and a
 * small "Peak" or "RMS" tag. Setting VoltValue also sets Text and repaints at once, while changing
 * IsPeak only invalidates.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Forms = System.Windows.Forms;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    public class GonzoVoltLabel : System.Windows.Forms.Label
    {
        private string voltValue = "---";

        [Description("VoltValue"), Category("Appearance")]
        public string VoltValue
        {
            get { return voltValue; }
            set
            {
                voltValue = value;
                Text = voltValue;
                Refresh();
            }
        }

        private bool isPeak = true;
        [Description("IsPeak"), Category("Appearance")]
        public bool IsPeak
        {
            get { return isPeak; }
            set
            {
                isPeak = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (VoltValue == null)
                return;

            int length = VoltValue.Length;
            if(length > 5)
            {
                // Readings longer than five characters are shown as "999.9" instead.
                VoltValue = "999.9";
                length = 5;
            }

            // Each missing character shifts the text 6 pixels right, so a 3-character value starts
            // at 2 + 6 * 2 = 14 and lines up before the "V" at 31.
            int x = 2 + 6 * (5 - length);
            e.Graphics.DrawString(VoltValue, Font, new SolidBrush(ForeColor), x, 0);
            e.Graphics.DrawString("V", Font, new SolidBrush(ForeColor), 31, 0);
            // The tag uses a 5.7-point font of the same family, drawn 6 pixels lower.
            e.Graphics.DrawString(IsPeak ? "Peak" : "RMS", new Font(Font.FontFamily, 5.7f), new SolidBrush(ForeColor), 38, 6);
        }
    }
}
