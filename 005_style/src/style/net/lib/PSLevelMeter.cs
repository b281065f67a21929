/*
 * Paints the meter area of a PM8500LevelMeter subclass in three colors: the whole rectangle green,
 * then yellow and red bands reaching down from its top edge.
 */
using System.Drawing;

namespace style.net.lib
{
    public class PSLevelMeter : PM8500LevelMeter
    {
        private static readonly SolidBrush greenBrush = new SolidBrush(Color.FromArgb(0x21, 0xF3, 0x21));
        private static readonly SolidBrush yellowBrush = new SolidBrush(Color.FromArgb(255, 247, 128));
        private static readonly SolidBrush redBrush = new SolidBrush(Color.FromArgb(255, 40, 40));

        public PSLevelMeter()
        {
        }

        protected override void DrawMeter(Graphics g, RectangleF rect)
        {
            var linePointy = CalcDrawHeight(-20);
            var lineDangerous = CalcDrawHeight(-2);
            g.FillRectangle(greenBrush, rect);

            // A band is drawn only when the y returned by CalcDrawHeight lies below rect.Top, and
            // its height is that y minus the top. Red is painted after yellow, so it covers the
            // upper part of the yellow band.
            if (linePointy > rect.Top)
            {
                var yellowRect = rect;
                yellowRect.Height = (float)linePointy - yellowRect.Top;
                g.FillRectangle(yellowBrush, yellowRect);
            }

            if (lineDangerous > rect.Top)
            {
                var redRect = rect;
                redRect.Height = (float)lineDangerous - redRect.Top;
                g.FillRectangle(redBrush, redRect);
            }
        }
    }
}
