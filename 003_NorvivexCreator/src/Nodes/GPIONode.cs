using System.Drawing;
using Norvivex.Creator.Nodes.Logic;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Base of the general purpose input and output blocks of a DSP (GPI, GPO): each sits in a
    /// GPIO slot of its DSP (SlotIndex, from 0) and shows the slot's activity as an LED in the
    /// block, in LevelColor.
    /// </summary>
    public abstract class GPIONode : LogicModuleNode
    {
        public static readonly SizeF LedSize = new SizeF(6, 6);

        protected GPIONode() : base()
        {
            SlotIndex = 0;
            AllowAddToTimer = false;
        }

        /// <summary>The GPIO slot of the DSP that the block stands for.</summary>
        public int SlotIndex { get; set; }

        /// <summary>Where the LED is drawn.</summary>
        protected abstract PointF GetLedLocation();

        public override AbstractNode CreateCopyNode()
        {
            GPIONode node = base.CreateCopyNode() as GPIONode;
            if (node != null)
                node.SlotIndex = SlotIndex;
            return node;
        }

        /// <summary>Draws the activity LED: a white ring filled with LevelColor.</summary>
        public override void Paint(Graphics g, Northwoods.Go.GoView view)
        {
            base.Paint(g, view);
            PointF pt = GetLedLocation();
            using (Pen backgroundPen = new Pen(Color.White, 8))
                g.DrawEllipse(backgroundPen, new RectangleF(pt, LedSize));
            using (Pen pen = new Pen(LevelColor, 6))
                g.DrawEllipse(pen, new RectangleF(new PointF(pt.X + 1, pt.Y + 1), new SizeF(LedSize.Width - 2, LedSize.Height - 2)));
        }
    }
}
