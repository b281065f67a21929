using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Northwoods.Go;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The canvas of one amplifier (a Gonzo). Its blocks are the amplifier's own, so nothing
    /// may be dropped on it; it draws the outlines that show which outputs are bridged or
    /// paired, and colours its background by the amplifier's connection and standby state.
    /// </summary>
    public class GonzoView : CompositeView
    {
        /// <summary>Space between an output block and the outline drawn around it.</summary>
        private const float OutlineMargin = 6f;

        /// <summary>
        /// The outlines by group: 1 to 4 cover the output pairs 1-2, 3-4, 5-6 and 7-8;
        /// 5 and 6 cover the output quads 1-4 and 5-8.
        /// </summary>
        private readonly Dictionary<int, GoRectangle> outlines = new Dictionary<int, GoRectangle>();

        public GonzoView(Gonzo gonzo) : base(gonzo) { }

        /// <summary>The amplifier shown, or null when the composite node is of another kind.</summary>
        public new Gonzo CompositeNode
        {
            get { return base.CompositeNode as Gonzo; }
        }

        public override string GetToolTip()
        {
            return CompositeNode != null ? CompositeNode.LabelString : string.Empty;
        }

        /// <summary>
        /// Shows or hides the outline of an output group (1 to 4: a pair, 5 and 6: a quad).
        /// The outline is rebuilt around the outputs' present bounds each time it is shown.
        /// </summary>
        public void SetGroupOutlineVisibility(int group, bool visible)
        {
            if (Document == null)
            {
                return;
            }

            GoRectangle old;
            if (outlines.TryGetValue(group, out old))
            {
                if (Document.Contains(old))
                {
                    Document.Remove(old);
                }
                outlines.Remove(group);
            }

            if (!visible)
            {
                return;
            }

            int first, count;
            if (group >= 1 && group <= 4)
            {
                first = (group - 1) * 2;
                count = 2;
            }
            else if (group == 5 || group == 6)
            {
                first = (group - 5) * 4;
                count = 4;
            }
            else
            {
                return;
            }

            RectangleF? bounds = OutputBounds(first, count);
            if (bounds == null)
            {
                return;
            }

            RectangleF b = bounds.Value;
            b.Inflate(OutlineMargin, OutlineMargin);
            GoRectangle outline = new GoRectangle();
            outline.Bounds = b;
            outline.Brush = null;
            outline.Pen = new Pen(Color.DimGray, 1f) { DashStyle = DashStyle.Dash };
            outline.Selectable = false;
            outline.Deletable = false;
            outline.Copyable = false;
            outlines[group] = outline;
            // The outline has no fill, so the blocks inside stay visible and clickable.
            Document.Add(outline);
        }

        /// <summary>The union of the bounds of count outputs from the 0-based first, or null when none is shown.</summary>
        private RectangleF? OutputBounds(int first, int count)
        {
            Gonzo gonzo = CompositeNode;
            if (gonzo == null || gonzo.gonzoOutput == null)
            {
                return null;
            }

            RectangleF? union = null;
            for (int i = first; i < first + count && i < gonzo.gonzoOutput.Length; i++)
            {
                Output output = gonzo.gonzoOutput[i];
                if (output == null || output.Document != Document)
                {
                    continue;
                }
                union = union == null ? output.Bounds : RectangleF.Union(union.Value, output.Bounds);
            }
            return union;
        }

        /// <summary>The amplifier's blocks are fixed; none may be added.</summary>
        protected override bool CanAdd(Type type)
        {
            return false;
        }

        public override void UpdateBackColor()
        {
            if (!IDEForm.Instance.IsOnline)
            {
                BackColor = GraphView.SystemDefaultColor;
                return;
            }
            if (IDEForm.Instance.IsSystemMute)
            {
                BackColor = GraphView.SystemMuteColor;
                return;
            }

            Gonzo gonzo = CompositeNode;
            if (gonzo == null)
            {
                return;
            }
            if (!gonzo.IsConnected)
            {
                if (gonzo.IsCommunicationLost)
                {
                    // The lost-connection colour stays until the amplifier connects again.
                    BackColor = GraphView.SystemLostConnectionColor;
                    gonzo.IsCommunicationLost = false;
                }
                else if (BackColor != GraphView.SystemLostConnectionColor)
                {
                    BackColor = GraphView.SystemNotConnectedColor;
                }
            }
            else if (gonzo.StandbyIntended || gonzo.IsInAutoStandby)
            {
                // An amplifier in standby passes no audio, as if muted.
                BackColor = GraphView.SystemMuteColor;
            }
            else
            {
                BackColor = GraphView.SystemOnlineColor;
            }
        }
    }
}
