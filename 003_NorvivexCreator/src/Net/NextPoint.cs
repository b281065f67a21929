using System.Drawing;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// The diagram position where a device set places its next new device; the set moves it on
    /// after each placement.
    /// </summary>
    public class NextPoint
    {
        public NextPoint(float x, float y)
        {
            Value = new PointF(x, y);
        }

        public PointF Value { get; set; }
    }
}
