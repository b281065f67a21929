// Stands in for the GoDiagram library's types of the same names (IGoGraphPart, IGoPort, IGoLink,
// GoPort, GoGeneralNodePort, GoStroke, GoLink, GoLabeledLink, GoPortLinkEnumerator and their
// enums): ports and the links between them, written from the designer's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Northwoods.Go
{
    /// <summary>
    /// Only six port styles are defined in this stub; GoDiagram's GoPortStyle has more, such as
    /// Diamond, Plus and PlusTimes.
    /// </summary>
    public enum GoPortStyle
    {
        None,
        Object,
        Ellipse,
        Triangle,
        Rectangle,
        Times,
    }

    public enum GoStrokeStyle
    {
        Line,
        Bezier,
        RoundedLine,
        RoundedLineWithJumpOvers,
        RoundedLineWithJumpGaps,
    }

    /// <summary>How a link's stroke follows a moving port: recomputed, or its points scaled and turned with the ends.</summary>
    public enum GoLinkAdjustingStyle
    {
        /// <summary>
        /// Only Calculate and Scale are defined in this stub; GoDiagram's GoLinkAdjustingStyle also
        /// has Stretch and End. GoLink.OnPortChanged below reroutes any style other than Scale as
        /// Calculate.
        /// </summary>
        Calculate,
        Scale,
    }

    /// <summary>Something that takes part in a graph (node, port, link).</summary>
    public interface IGoGraphPart
    {
        GoObject GoObject { get; }
    }

    public interface IGoPort : IGoGraphPart
    {
        GoObject Node { get; }
        GoPortLinkEnumerator Links { get; }
        GoPortLinkEnumerator SourceLinks { get; }
        GoPortLinkEnumerator DestinationLinks { get; }
        int LinksCount { get; }
        void AddSourceLink(IGoLink link);
        void AddDestinationLink(IGoLink link);
        void RemoveLink(IGoLink link);
        bool CanLinkFrom();
        bool CanLinkTo();
        bool IsValidLink(IGoPort toPort);
        bool IsLinked(IGoPort p);
        void OnLinkChanged(IGoLink l, int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect);
    }

    public interface IGoLink : IGoGraphPart, IGoIdentifiablePart
    {
        IGoPort FromPort { get; set; }
        IGoPort ToPort { get; set; }
        GoObject FromNode { get; }
        GoObject ToNode { get; }
        void Unlink();
        void OnPortChanged(IGoPort port, int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect);
    }

    /// <summary>Walks a snapshot of a port's links; usable in foreach.</summary>
    public class GoPortLinkEnumerator : IEnumerator<IGoLink>, IEnumerable<IGoLink>
    {
        private readonly IGoLink[] myLinks;
        private int myIndex = -1;

        internal GoPortLinkEnumerator(IGoLink[] links)
        {
            myLinks = links ?? new IGoLink[0];
        }

        public IGoLink Current
        {
            get { return myIndex >= 0 && myIndex < myLinks.Length ? myLinks[myIndex] : null; }
        }

        object IEnumerator.Current { get { return Current; } }

        public bool MoveNext()
        {
            if (myIndex < myLinks.Length) myIndex++;
            return myIndex < myLinks.Length;
        }

        public void Reset() { myIndex = -1; }
        public void Dispose() { }

        public GoPortLinkEnumerator GetEnumerator()
        {
            return new GoPortLinkEnumerator(myLinks);
        }

        IEnumerator<IGoLink> IEnumerable<IGoLink>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A port on a node. Links leave it (destination links, this port is their FromPort) and
    /// arrive at it (source links, this port is their ToPort); when the port moves its links
    /// are rerouted.
    /// </summary>
    [Serializable]
    public class GoPort : GoShape, IGoPort
    {
        internal const int ChangedStyle = 1601;
        internal const int ChangedPortObject = 1602;

        private List<IGoLink> mySourceLinks = new List<IGoLink>();
        private List<IGoLink> myDestinationLinks = new List<IGoLink>();
        private GoPortStyle myStyle = GoPortStyle.Ellipse;
        private GoObject myPortObject;

        public GoPort()
        {
            Size = new SizeF(8, 8);
            Brush = Brushes.Black;
            IsValidFrom = true;
            IsValidTo = true;
            IsValidSelfNode = false;
            IsValidDuplicateLinks = false;
            Selectable = false;
        }

        public GoObject GoObject { get { return this; } }

        /// <summary>The node the port belongs to.</summary>
        public GoObject Node { get { return Parent != null ? ParentNode : this; } }

        public GoPortStyle Style
        {
            get { return myStyle; }
            set { GoPortStyle old = myStyle; if (old != value) { myStyle = value; Changed(ChangedStyle, (int)old, null, RectangleF.Empty, (int)value, null, RectangleF.Empty); } }
        }

        /// <summary>With style Object, the object drawn in the port's bounds.</summary>
        public GoObject PortObject
        {
            get { return myPortObject; }
            set { GoObject old = myPortObject; if (old != value) { myPortObject = value; Changed(ChangedPortObject, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public bool IsValidFrom { get; set; }
        public bool IsValidTo { get; set; }
        internal bool IsValidSelfNode { get; set; }
        internal bool IsValidDuplicateLinks { get; set; }

        public GoPortLinkEnumerator Links
        {
            get
            {
                List<IGoLink> all = new List<IGoLink>(mySourceLinks);
                foreach (IGoLink l in myDestinationLinks) if (!all.Contains(l)) all.Add(l);
                return new GoPortLinkEnumerator(all.ToArray());
            }
        }

        public GoPortLinkEnumerator SourceLinks { get { return new GoPortLinkEnumerator(mySourceLinks.ToArray()); } }
        public GoPortLinkEnumerator DestinationLinks { get { return new GoPortLinkEnumerator(myDestinationLinks.ToArray()); } }
        public int LinksCount
        {
            get
            {
                int n = mySourceLinks.Count;
                foreach (IGoLink l in myDestinationLinks) if (!mySourceLinks.Contains(l)) n++;
                return n;
            }
        }

        /// <summary>Records a link that arrives at this port.</summary>
        public virtual void AddSourceLink(IGoLink link)
        {
            if (link != null && !mySourceLinks.Contains(link)) mySourceLinks.Add(link);
        }

        /// <summary>Records a link that leaves this port.</summary>
        public virtual void AddDestinationLink(IGoLink link)
        {
            if (link != null && !myDestinationLinks.Contains(link)) myDestinationLinks.Add(link);
        }

        public virtual void RemoveLink(IGoLink link)
        {
            mySourceLinks.Remove(link);
            myDestinationLinks.Remove(link);
        }

        public virtual bool CanLinkFrom()
        {
            return IsValidFrom && CanView();
        }

        public virtual bool CanLinkTo()
        {
            return IsValidTo && CanView();
        }

        public bool IsLinked(IGoPort p)
        {
            foreach (IGoLink l in myDestinationLinks) if (l.ToPort == p) return true;
            foreach (IGoLink l in mySourceLinks) if (l.FromPort == p) return true;
            return false;
        }

        /// <summary>Whether a new link from this port to toPort is allowed.</summary>
        public virtual bool IsValidLink(IGoPort toPort)
        {
            if (toPort == null || toPort == this) return false;
            // Unlike GoDiagram, this stub never checks whether the new link would form a cycle
            // that the document's ValidCycle setting forbids. It only checks the from/to flags,
            // links within one node, and duplicate links.
            if (!CanLinkFrom() || !toPort.CanLinkTo()) return false;
            if (!IsValidSelfNode && toPort.Node == Node) return false;
            if (!IsValidDuplicateLinks)
                foreach (IGoLink l in myDestinationLinks)
                    if (l.ToPort == toPort) return false;
            return true;
        }

        /// <summary>Called when one of this port's links changes; nothing by default.</summary>
        public virtual void OnLinkChanged(IGoLink l, int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            base.OnBoundsChanged(old);
            RectangleF nb = Bounds;
            foreach (IGoLink l in Links)
                l.OnPortChanged(this, ChangedBounds, 0, null, old, 0, null, nb);
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF r = Bounds;
            Pen pen = Pen;
            Brush brush = Brush;
            switch (myStyle)
            {
                case GoPortStyle.None:
                    return;
                case GoPortStyle.Object:
                    if (myPortObject != null && myPortObject != this)
                    {
                        RectangleF keep = myPortObject.Bounds;
                        myPortObject.SetBoundsQuietly(r);
                        myPortObject.Paint(g, view);
                        myPortObject.SetBoundsQuietly(keep);
                    }
                    return;
                case GoPortStyle.Ellipse:
                    if (brush != null) g.FillEllipse(brush, r);
                    if (pen != null) g.DrawEllipse(pen, r.X, r.Y, r.Width, r.Height);
                    return;
                case GoPortStyle.Rectangle:
                    if (brush != null) g.FillRectangle(brush, r);
                    if (pen != null) g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                    return;
                case GoPortStyle.Triangle:
                {
                    // Points right, the direction the signal flows from inputs to outputs.
                    PointF[] pts = { new PointF(r.X, r.Y), new PointF(r.Right, r.Y + r.Height / 2), new PointF(r.X, r.Bottom) };
                    if (brush != null) g.FillPolygon(brush, pts);
                    if (pen != null) g.DrawPolygon(pen, pts);
                    return;
                }
                case GoPortStyle.Times:
                {
                    Pen p = pen ?? Pens.Black;
                    g.DrawLine(p, r.X, r.Y, r.Right, r.Bottom);
                    g.DrawLine(p, r.X, r.Bottom, r.Right, r.Y);
                    return;
                }
            }
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedStyle: Style = (GoPortStyle)e.GetInt(undo); return;
                case ChangedPortObject: PortObject = (GoObject)e.GetValue(undo); return;
            }
            base.ChangeValue(e, undo);
        }

        /// <summary>A copy without links; copied links connect themselves to copied ports.</summary>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoPort p = (GoPort)base.CopyObject(env);
            p.mySourceLinks = new List<IGoLink>();
            p.myDestinationLinks = new List<IGoLink>();
            if (myPortObject == this) p.myPortObject = p;
            return p;
        }
    }

    /// <summary>A port of a general node, with an optional text label next to it.</summary>
    [Serializable]
    public class GoGeneralNodePort : GoPort
    {
        private GoText myLabel;

        public GoGeneralNodePort()
        {
            Style = GoPortStyle.Triangle;
            Pen = Pens.Black;
        }

        /// <summary>The label shown beside the port (added to the port's node when set).</summary>
        public GoText Label
        {
            get
            {
                if (myLabel == null)
                {
                    myLabel = new GoText();
                    myLabel.Selectable = false;
                }
                return myLabel;
            }
            set { myLabel = value; }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoGeneralNodePort p = (GoGeneralNodePort)base.CopyObject(env);
            if (myLabel != null) p.myLabel = myLabel.Parent != null ? (GoText)env.Copy(myLabel) : (GoText)myLabel.CopyObject(env);
            return p;
        }
    }

    /// <summary>
    /// A line through a list of points. Moving it moves all points; its bounds cover them.
    /// </summary>
    [Serializable]
    public class GoStroke : GoShape
    {
        internal const int ChangedPoints = 1701;
        internal const int ChangedStyle = 1702;
        internal const int ChangedArrows = 1703;
        private const float ArrowLength = 10, ArrowWidth = 8;

        private List<PointF> myPoints = new List<PointF>();
        private GoStrokeStyle myStyle = GoStrokeStyle.Line;
        private bool myToArrow;
        private bool mySettingPoints;

        public GoStroke()
        {
            Brush = null;
            Pen = Pens.Black;
        }

        public GoStrokeStyle Style
        {
            get { return myStyle; }
            set { GoStrokeStyle old = myStyle; if (old != value) { myStyle = value; Changed(ChangedStyle, (int)old, null, RectangleF.Empty, (int)value, null, RectangleF.Empty); } }
        }

        /// <summary>
        /// Only the arrowhead at the to-end exists in this stub, drawn at a fixed size; GoDiagram's
        /// GoStroke also has FromArrow and properties for the arrowheads' shape and size.
        /// </summary>
        public bool ToArrow
        {
            get { return myToArrow; }
            set { if (myToArrow != value) { myToArrow = value; Changed(ChangedArrows, 0, null, RectangleF.Empty, 0, null, RectangleF.Empty); } }
        }

        public int PointsCount { get { return myPoints.Count; } }

        public PointF GetPoint(int i) { return myPoints[i]; }

        public void SetPoint(int i, PointF p)
        {
            PointF[] old = myPoints.ToArray();
            myPoints[i] = p;
            PointsChanged(old);
        }

        public void SetPoints(PointF[] points)
        {
            PointF[] old = myPoints.ToArray();
            myPoints = new List<PointF>(points ?? new PointF[0]);
            PointsChanged(old);
        }

        public void ClearPoints()
        {
            SetPoints(new PointF[0]);
        }

        private void PointsChanged(PointF[] old)
        {
            mySettingPoints = true;
            try
            {
                base.Bounds = ComputePointsBounds();
            }
            finally
            {
                mySettingPoints = false;
            }
            Changed(ChangedPoints, 0, old, RectangleF.Empty, 0, myPoints.ToArray(), RectangleF.Empty);
        }

        internal void PaintWith(Graphics g, Pen pen)
        {
            PaintStroke(g, pen);
        }

        private RectangleF ComputePointsBounds()
        {
            if (myPoints.Count == 0) return new RectangleF(Position, SizeF.Empty);
            float l = myPoints[0].X, t = myPoints[0].Y, r = l, b = t;
            foreach (PointF p in myPoints)
            {
                l = Math.Min(l, p.X); t = Math.Min(t, p.Y);
                r = Math.Max(r, p.X); b = Math.Max(b, p.Y);
            }
            return new RectangleF(l, t, r - l, b - t);
        }

        /// <summary>Moving or resizing the stroke maps every point into the new bounds.</summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            if (!mySettingPoints && myPoints.Count > 0)
            {
                RectangleF nb = Bounds;
                float sx = old.Width > 0 ? nb.Width / old.Width : 1;
                float sy = old.Height > 0 ? nb.Height / old.Height : 1;
                for (int i = 0; i < myPoints.Count; i++)
                    myPoints[i] = new PointF(nb.X + (myPoints[i].X - old.X) * sx, nb.Y + (myPoints[i].Y - old.Y) * sy);
            }
            base.OnBoundsChanged(old);
        }

        public PointF FromArrowEndPoint { get { return myPoints.Count > 0 ? myPoints[0] : Position; } }
        public PointF FromArrowAnchorPoint { get { return myPoints.Count > 1 ? myPoints[1] : FromArrowEndPoint; } }
        public PointF ToArrowEndPoint { get { return myPoints.Count > 0 ? myPoints[myPoints.Count - 1] : Position; } }
        public PointF ToArrowAnchorPoint { get { return myPoints.Count > 1 ? myPoints[myPoints.Count - 2] : ToArrowEndPoint; } }

        /// <summary>Picks points within a few units of a segment.</summary>
        internal override bool ContainsPoint(PointF p)
        {
            float slack = 3 + (Pen != null ? Pen.Width / 2 : 0);
            for (int i = 0; i + 1 < myPoints.Count; i++)
                if (DistanceToSegment(p, myPoints[i], myPoints[i + 1]) <= slack) return true;
            return false;
        }

        private static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float len2 = dx * dx + dy * dy;
            float t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2));
            float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }

        internal override RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            float w = ArrowWidth + (Pen != null ? Pen.Width : 1) + 4;
            rect.Inflate(w, w);
            return rect;
        }

        public override void Paint(Graphics g, GoView view)
        {
            PaintStroke(g, Pen);
        }

        /// <summary>Draws the line (and arrowheads) with the given pen.</summary>
        protected void PaintStroke(Graphics g, Pen pen)
        {
            if (pen == null || myPoints.Count < 2) return;
            PointF[] pts = myPoints.ToArray();
            if (myStyle == GoStrokeStyle.Bezier && (pts.Length - 1) % 3 == 0)
                g.DrawBeziers(pen, pts);
            else if (myStyle == GoStrokeStyle.Line || myStyle == GoStrokeStyle.Bezier)
                g.DrawLines(pen, pts);
            else
            {
                bool jumps = myStyle == GoStrokeStyle.RoundedLineWithJumpOvers || myStyle == GoStrokeStyle.RoundedLineWithJumpGaps;
                List<PointF[]> under = jumps ? StrokesBelow() : null;
                using (GraphicsPath path = RoundedPath(pts, 6, under, myStyle == GoStrokeStyle.RoundedLineWithJumpGaps))
                    g.DrawPath(pen, path);
            }
            if (myToArrow) PaintArrow(g, pen, ToArrowAnchorPoint, ToArrowEndPoint, ArrowLength, ArrowWidth);
        }

        /// <summary>The points of the links painted before this one in the same layer (the ones it jumps over).</summary>
        private List<PointF[]> StrokesBelow()
        {
            List<PointF[]> result = new List<PointF[]>();
            GoObject me = TopLevelObject;
            GoLayer layer = me.Layer;
            if (layer == null) return result;
            foreach (GoObject o in layer.CopyArray())
            {
                if (o == me) break;
                GoStroke s = o as GoStroke ?? (o is GoLabeledLink ? ((GoLabeledLink)o).RealLink : null);
                if (s != null && o is IGoLink && o.Visible && s.myPoints.Count > 1) result.Add(s.myPoints.ToArray());
            }
            return result;
        }

        private const float JumpRadius = 4;

        /// <summary>
        /// The polyline with its corners cut by small arcs; where it crosses a stroke in under it
        /// hops over it with a half circle, or leaves a gap.
        /// </summary>
        private static GraphicsPath RoundedPath(PointF[] pts, float radius, List<PointF[]> under, bool gaps)
        {
            GraphicsPath path = new GraphicsPath();
            PointF prev = pts[0];
            for (int i = 1; i < pts.Length - 1; i++)
            {
                PointF a = pts[i - 1], c = pts[i], b = pts[i + 1];
                float la = Distance(a, c), lb = Distance(c, b);
                float r = Math.Min(radius, Math.Min(la, lb) / 2);
                if (r <= 0.5f) { AddLine(path, prev, c, under, gaps); prev = c; continue; }
                PointF p1 = Toward(c, a, r), p2 = Toward(c, b, r);
                AddLine(path, prev, p1, under, gaps);
                path.AddBezier(p1, c, c, p2);
                prev = p2;
            }
            AddLine(path, prev, pts[pts.Length - 1], under, gaps);
            return path;
        }

        private static void AddLine(GraphicsPath path, PointF from, PointF to, List<PointF[]> under, bool gaps)
        {
            float len = Distance(from, to);
            List<float> hits = new List<float>();
            if (under != null && len > 4 * JumpRadius)
                foreach (PointF[] s in under)
                    for (int k = 0; k + 1 < s.Length; k++)
                    {
                        float t;
                        if (Crossing(from, to, s[k], s[k + 1], out t) && t * len > 2 * JumpRadius && (1 - t) * len > 2 * JumpRadius) hits.Add(t * len);
                    }
            if (hits.Count == 0)
            {
                path.AddLine(from, to);
                return;
            }
            hits.Sort();
            float ux = (to.X - from.X) / len, uy = (to.Y - from.Y) / len;
            PointF cur = from;
            float last = float.MinValue;
            foreach (float d in hits)
            {
                if (d - last < 2 * JumpRadius) continue;
                last = d;
                PointF before = new PointF(from.X + ux * (d - JumpRadius), from.Y + uy * (d - JumpRadius));
                PointF after = new PointF(from.X + ux * (d + JumpRadius), from.Y + uy * (d + JumpRadius));
                path.AddLine(cur, before);
                if (gaps)
                    path.StartFigure();
                else
                {
                    // A half circle on the left-hand side of the direction of travel.
                    float angle = (float)(Math.Atan2(uy, ux) * 180 / Math.PI);
                    PointF center = new PointF(from.X + ux * d, from.Y + uy * d);
                    path.AddArc(center.X - JumpRadius, center.Y - JumpRadius, 2 * JumpRadius, 2 * JumpRadius, angle + 180, 180);
                }
                cur = after;
            }
            path.AddLine(cur, to);
        }

        /// <summary>Whether segments ab and cd cross; t is where along ab (0..1).</summary>
        private static bool Crossing(PointF a, PointF b, PointF c, PointF d, out float t)
        {
            t = 0;
            float rx = b.X - a.X, ry = b.Y - a.Y, sx = d.X - c.X, sy = d.Y - c.Y;
            float den = rx * sy - ry * sx;
            if (Math.Abs(den) < 1e-6f) return false;
            float qx = c.X - a.X, qy = c.Y - a.Y;
            t = (qx * sy - qy * sx) / den;
            float u = (qx * ry - qy * rx) / den;
            return t > 0 && t < 1 && u > 0 && u < 1;
        }

        private static float Distance(PointF a, PointF b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        private static PointF Toward(PointF from, PointF to, float d)
        {
            float len = Distance(from, to);
            if (len == 0) return from;
            return new PointF(from.X + (to.X - from.X) * d / len, from.Y + (to.Y - from.Y) * d / len);
        }

        private static void PaintArrow(Graphics g, Pen pen, PointF anchor, PointF end, float length, float width)
        {
            float len = Distance(anchor, end);
            if (len == 0) return;
            float ux = (end.X - anchor.X) / len, uy = (end.Y - anchor.Y) / len;
            PointF b = new PointF(end.X - ux * length, end.Y - uy * length);
            PointF[] tri = { end, new PointF(b.X - uy * width / 2, b.Y + ux * width / 2), new PointF(b.X + uy * width / 2, b.Y - ux * width / 2) };
            using (Brush br = new SolidBrush(pen.Color)) g.FillPolygon(br, tri);
        }

        /// <summary>A selected stroke shows a small handle at each point.</summary>
        public override void AddSelectionHandles(GoSelection sel, GoObject selectedObj)
        {
            RemoveSelectionHandles(sel);
            foreach (PointF p in myPoints)
                sel.CreateResizeHandle(this, selectedObj, p, NoSpot, true);
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedPoints:
                    myPoints = new List<PointF>((PointF[])e.GetValue(undo));
                    mySettingPoints = true;
                    try { base.Bounds = ComputePointsBounds(); }
                    finally { mySettingPoints = false; }
                    return;
                case ChangedStyle: Style = (GoStrokeStyle)e.GetInt(undo); return;
                case ChangedBounds:
                    // Point changes carry the geometry; a plain move is undone through the points it moved.
                    if (e.OldRect.Size == e.NewRect.Size && e.OldRect.Location != e.NewRect.Location)
                        break;
                    return;
            }
            base.ChangeValue(e, undo);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoStroke s = (GoStroke)base.CopyObject(env);
            s.myPoints = new List<PointF>(myPoints);
            return s;
        }
    }

    /// <summary>
    /// A stroke between two ports. Its points are recomputed whenever a port moves or the link
    /// is connected to another port.
    /// </summary>
    [Serializable]
    public class GoLink : GoStroke, IGoLink
    {
        // Subhints for a change of the link's ports; ports see them in OnLinkChanged.
        internal const int ChangedFromPort = 1709;
        internal const int ChangedToPort = 1710;

        private IGoPort myFromPort;
        private IGoPort myToPort;
        private int myPartID = -1;
        private bool myOrthogonal;

        public GoLink()
        {
            Selectable = true;
            Resizable = false;
            ToArrow = false;
        }

        public GoObject GoObject { get { return this; } }

        /// <summary>The labeled link that owns this stroke, if any; ports record that object as their link.</summary>
        internal IGoLink AbstractLink
        {
            get { return (Parent as IGoLink) ?? this; }
        }

        public int PartID
        {
            get { return myPartID; }
            set { myPartID = value; }
        }

        public GoLinkAdjustingStyle AdjustingStyle { get; set; }

        public bool Orthogonal
        {
            get { return myOrthogonal; }
            set { if (myOrthogonal != value) { myOrthogonal = value; CalculateStroke(); } }
        }

        public IGoPort FromPort
        {
            get { return myFromPort; }
            set
            {
                IGoPort old = myFromPort;
                if (old == value) return;
                IGoLink me = AbstractLink;
                if (myRegistered && old != null) old.RemoveLink(me);
                myFromPort = value;
                if (myRegistered && value != null) value.AddDestinationLink(me);
                Changed(ChangedFromPort, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                if (old != null) old.OnLinkChanged(me, ChangedFromPort, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                if (value != null) value.OnLinkChanged(me, ChangedFromPort, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                CalculateStroke();
            }
        }

        public IGoPort ToPort
        {
            get { return myToPort; }
            set
            {
                IGoPort old = myToPort;
                if (old == value) return;
                IGoLink me = AbstractLink;
                if (myRegistered && old != null) old.RemoveLink(me);
                myToPort = value;
                if (myRegistered && value != null) value.AddSourceLink(me);
                Changed(ChangedToPort, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                if (old != null) old.OnLinkChanged(me, ChangedToPort, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                if (value != null) value.OnLinkChanged(me, ChangedToPort, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                CalculateStroke();
            }
        }

        [NonSerialized] private bool myRegistered;

        /// <summary>
        /// Ports list a link only while it is in a layer: entering a layer records it at both
        /// ports, leaving takes it out again (the link keeps its ports, so undo can put it back).
        /// </summary>
        internal void SetRegistered(bool registered)
        {
            if (registered == myRegistered) return;
            myRegistered = registered;
            IGoLink me = AbstractLink;
            if (registered)
            {
                if (myFromPort != null) myFromPort.AddDestinationLink(me);
                if (myToPort != null) myToPort.AddSourceLink(me);
                CalculateStroke();
            }
            else
            {
                if (myFromPort != null) myFromPort.RemoveLink(me);
                if (myToPort != null) myToPort.RemoveLink(me);
            }
        }

        protected override void OnLayerChanged(GoLayer layer)
        {
            SetRegistered(layer != null);
        }

        public GoObject FromNode { get { return myFromPort != null ? myFromPort.Node : null; } }
        public GoObject ToNode { get { return myToPort != null ? myToPort.Node : null; } }

        /// <summary>Disconnects the link from both ports.</summary>
        public void Unlink()
        {
            FromPort = null;
            ToPort = null;
        }

        /// <summary>
        /// A port moved. An orthogonal route keeps its bends' x and follows the ports; with
        /// AdjustingStyle Scale a stroke of more than two points keeps its shape; otherwise the
        /// route is recomputed.
        /// </summary>
        public void OnPortChanged(IGoPort port, int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            if (myFromPort == null || myToPort == null) return;
            PointF a = LinkPoint(myFromPort), b = LinkPoint(myToPort);
            if (myOrthogonal && PointsCount == 6)
            {
                float mx = GetPoint(2).X;
                SetPoints(new[] { a, new PointF(a.X + StubDirection(myFromPort) * Stub, a.Y), new PointF(mx, a.Y), new PointF(mx, b.Y), new PointF(b.X + StubDirection(myToPort) * Stub, b.Y), b });
            }
            else if (AdjustingStyle == GoLinkAdjustingStyle.Scale && PointsCount > 2)
                ScaleStroke(a, b);
            else
                CalculateStroke();
        }

        /// <summary>Moves, scales and turns all points together so the ends land on a and b.</summary>
        private void ScaleStroke(PointF a, PointF b)
        {
            PointF p0 = GetPoint(0), pn = GetPoint(PointsCount - 1);
            double vx = pn.X - p0.X, vy = pn.Y - p0.Y, wx = b.X - a.X, wy = b.Y - a.Y;
            double vlen = Math.Sqrt(vx * vx + vy * vy);
            PointF[] pts = new PointF[PointsCount];
            for (int i = 0; i < pts.Length; i++)
            {
                PointF p = GetPoint(i);
                double dx = p.X - p0.X, dy = p.Y - p0.Y;
                if (vlen < 0.001)
                {
                    pts[i] = new PointF((float)(a.X + dx), (float)(a.Y + dy));
                    continue;
                }
                // Multiplying by w / v as complex numbers scales and rotates in one step.
                double cr = (wx * vx + wy * vy) / (vlen * vlen), ci = (wy * vx - wx * vy) / (vlen * vlen);
                pts[i] = new PointF((float)(a.X + dx * cr - dy * ci), (float)(a.Y + dx * ci + dy * cr));
            }
            pts[0] = a;
            pts[pts.Length - 1] = b;
            SetPoints(pts);
        }

        /// <summary>Recomputes the route from the ports (dropping any bends set by hand).</summary>
        public void UpdateRoute()
        {
            CalculateStroke();
        }

        /// <summary>
        /// Routes the link from the FromPort's link point to the ToPort's: straight, as a
        /// right-angled path when Orthogonal, or as a curve for the Bezier style.
        /// </summary>
        internal void CalculateStroke()
        {
            if (myFromPort == null || myToPort == null) return;
            PointF a = LinkPoint(myFromPort), b = LinkPoint(myToPort);
            PointF[] pts;
            if (myOrthogonal)
            {
                // End, a short stub out of each port's side, and two bends halfway between.
                PointF a1 = new PointF(a.X + StubDirection(myFromPort) * Stub, a.Y);
                PointF b1 = new PointF(b.X + StubDirection(myToPort) * Stub, b.Y);
                float mx = (a1.X + b1.X) / 2;
                pts = new[] { a, a1, new PointF(mx, a.Y), new PointF(mx, b.Y), b1, b };
            }
            else if (Style == GoStrokeStyle.Bezier)
            {
                float dx = Math.Max(20, Math.Abs(b.X - a.X) / 2);
                pts = new[] { a, new PointF(a.X + dx, a.Y), new PointF(b.X - dx, b.Y), b };
            }
            else
                pts = new[] { a, b };
            SetPoints(pts);
        }

        private const float Stub = 10;

        /// <summary>+1 when the port sits on the right half of its node, -1 on the left half.</summary>
        private static float StubDirection(IGoPort p)
        {
            GoObject port = p.GoObject, node = p.Node;
            return node == null || node == port || port.Center.X >= node.Center.X ? 1 : -1;
        }

        /// <summary>Links attach at the port's center.</summary>
        private static PointF LinkPoint(IGoPort p)
        {
            return p.GoObject.Center;
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedFromPort: FromPort = (IGoPort)e.GetValue(undo); return;
                case ChangedToPort: ToPort = (IGoPort)e.GetValue(undo); return;
            }
            base.ChangeValue(e, undo);
        }

        /// <summary>A copy connected to the copies of its ports, when those were copied in the same operation.</summary>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoLink l = (GoLink)base.CopyObject(env);
            l.myFromPort = null;
            l.myToPort = null;
            l.myRegistered = false;
            l.myPartID = -1;
            if (myFromPort != null) l.FromPort = env[myFromPort.GoObject] as IGoPort;
            if (myToPort != null) l.ToPort = env[myToPort.GoObject] as IGoPort;
            return l;
        }
    }

    /// <summary>
    /// A link with optional labels at its ends and middle. The ports record the labeled link
    /// itself, so enumerating a port's links gives these objects.
    /// </summary>
    [Serializable]
    public class GoLabeledLink : GoGroup, IGoLink
    {
        private GoLink myLink;
        private GoObject myMidLabel;
        private int myPartID = -1;
        [NonSerialized] private Pen myHighlightPen;

        public GoLabeledLink()
        {
            myLink = new GoLink();
            Add(myLink);
            Resizable = false;
        }

        public GoObject GoObject { get { return this; } }

        public GoLink RealLink { get { return myLink; } }

        public int PartID
        {
            get { return myPartID; }
            set { myPartID = value; }
        }

        public virtual IGoPort FromPort { get { return myLink.FromPort; } set { myLink.FromPort = value; } }
        public virtual IGoPort ToPort { get { return myLink.ToPort; } set { myLink.ToPort = value; } }
        public GoObject FromNode { get { return myLink.FromNode; } }
        public GoObject ToNode { get { return myLink.ToNode; } }
        public void Unlink() { myLink.Unlink(); }

        public void OnPortChanged(IGoPort port, int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            myLink.OnPortChanged(port, subhint, oldI, oldVal, oldRect, newI, newVal, newRect);
        }

        protected override void OnLayerChanged(GoLayer layer)
        {
            myLink.SetRegistered(layer != null);
        }

        public GoStrokeStyle Style { get { return myLink.Style; } set { myLink.Style = value; } }
        public bool Orthogonal { get { return myLink.Orthogonal; } set { myLink.Orthogonal = value; } }
        public Pen Pen { get { return myLink.Pen; } set { myLink.Pen = value; } }
        public GoLinkAdjustingStyle AdjustingStyle { get { return myLink.AdjustingStyle; } set { myLink.AdjustingStyle = value; } }

        /// <summary>The wider pen drawn under the link while it is selected in the view being painted.</summary>
        public Pen HighlightPen
        {
            get { return myHighlightPen; }
            set { myHighlightPen = value; InvalidateViews(); }
        }

        /// <summary>
        /// Only the middle label exists in this stub; GoDiagram's GoLabeledLink also has FromLabel
        /// and ToLabel, placed at the link's ends.
        /// </summary>
        public GoObject MidLabel { get { return myMidLabel; } set { SetLabel(ref myMidLabel, value); } }

        private void SetLabel(ref GoObject field, GoObject value)
        {
            if (field == value) return;
            if (field != null) Remove(field);
            field = value;
            if (value != null) Add(value);
            LayoutChildren(null);
        }

        public override GoObject SelectionObject { get { return myLink; } }

        /// <summary>Keeps the labels at the start, middle and end of the line.</summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            if (myLink == null || myLink.PointsCount < 2) return;
            if (myMidLabel != null)
            {
                int n = myLink.PointsCount;
                PointF a = myLink.GetPoint((n - 1) / 2), b = myLink.GetPoint(n / 2);
                if (n % 2 == 0) { a = myLink.GetPoint(n / 2 - 1); b = myLink.GetPoint(n / 2); }
                myMidLabel.Center = new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);
            }
        }

        internal override bool ContainsPoint(PointF p)
        {
            return myLink.ContainsPoint(p) || (myMidLabel != null && myMidLabel.Visible && myMidLabel.ContainsPoint(p));
        }

        public override void Paint(Graphics g, GoView view)
        {
            // In this stub the highlight is drawn only while the link is selected in the view
            // being painted and HighlightPen is set. In GoDiagram it follows the Highlight and
            // HighlightWhenSelected properties, which this stub does not have.
            if (myHighlightPen != null && view != null && !view.IsPrinting && view.Selection.Contains(this)) myLink.PaintWith(g, myHighlightPen);
            base.Paint(g, view);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoLabeledLink l = (GoLabeledLink)base.CopyObject(env);
            l.myLink = (GoLink)env[myLink];
            l.myMidLabel = myMidLabel == null ? null : (GoObject)env[myMidLabel];
            l.myPartID = -1;
            return l;
        }
    }
}
