// Stands in for the GoDiagram library's types of the same names (GoShape, GoRectangle,
// GoDrawing, GoText, GoImage, GoNodeIcon, GoNode, GoComment, GoControl): the drawable objects,
// written from the designer's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Northwoods.Go
{
    /// <summary>An object drawn with a pen (outline) and a brush (fill).</summary>
    [Serializable]
    public class GoShape : GoObject
    {
        internal const int ChangedPen = 1101;
        internal const int ChangedBrush = 1102;

        [NonSerialized] private Pen myPen = Pens.Black;
        [NonSerialized] private Brush myBrush;

        public virtual Pen Pen
        {
            get { return myPen; }
            set { Pen old = myPen; if (old != value) { myPen = value; Changed(ChangedPen, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual Brush Brush
        {
            get { return myBrush; }
            set { Brush old = myBrush; if (old != value) { myBrush = value; Changed(ChangedBrush, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        /// <summary>The outline's color; setting it keeps the pen's width and dashes.</summary>
        public Color PenColor
        {
            get { return myPen != null ? myPen.Color : Color.Empty; }
            set
            {
                Pen p = myPen != null ? (Pen)myPen.Clone() : new Pen(value);
                p.Color = value;
                Pen = p;
            }
        }

        internal override RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            float w = (myPen != null ? myPen.Width : 0) + 2;
            rect.Inflate(w, w);
            return rect;
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedPen: Pen = (Pen)e.GetValue(undo); return;
                case ChangedBrush: Brush = (Brush)e.GetValue(undo); return;
            }
            base.ChangeValue(e, undo);
        }
    }

    [Serializable]
    public class GoRectangle : GoShape
    {
        public override void Paint(Graphics g, GoView view)
        {
            RectangleF r = Bounds;
            // This stub always draws the shadow in a fixed translucent gray, offset 4 units,
            // whereas the library takes the shadow's brush and offset from the view's shadow
            // settings.
            if (Shadowed)
                using (Brush s = new SolidBrush(Color.FromArgb(80, Color.Gray))) g.FillRectangle(s, r.X + 4, r.Y + 4, r.Width, r.Height);
            if (Brush != null) g.FillRectangle(Brush, r);
            if (Pen != null) g.DrawRectangle(Pen, r.X, r.Y, r.Width, r.Height);
        }
    }

    /// <summary>A figure drawn from line segments: StartAt begins a figure, LineTo extends it.</summary>
    [Serializable]
    public class GoDrawing : GoShape
    {
        private List<List<PointF>> myFigures = new List<List<PointF>>();
        private bool mySettingPoints;

        public void StartAt(PointF p)
        {
            myFigures.Add(new List<PointF> { p });
            UpdateBoundsFromPoints();
        }

        public void StartAt(float x, float y)
        {
            StartAt(new PointF(x, y));
        }

        public void LineTo(float x, float y)
        {
            LineTo(new PointF(x, y));
        }

        public void LineTo(PointF p)
        {
            if (myFigures.Count == 0) myFigures.Add(new List<PointF>());
            myFigures[myFigures.Count - 1].Add(p);
            UpdateBoundsFromPoints();
        }

        private void UpdateBoundsFromPoints()
        {
            bool any = false;
            float l = 0, t = 0, r = 0, b = 0;
            foreach (List<PointF> f in myFigures)
                foreach (PointF p in f)
                {
                    if (!any) { l = r = p.X; t = b = p.Y; any = true; continue; }
                    l = Math.Min(l, p.X); t = Math.Min(t, p.Y); r = Math.Max(r, p.X); b = Math.Max(b, p.Y);
                }
            if (!any) return;
            mySettingPoints = true;
            try { Bounds = new RectangleF(l, t, r - l, b - t); }
            finally { mySettingPoints = false; }
        }

        /// <summary>Moving or resizing maps the figure points into the new bounds.</summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            if (!mySettingPoints)
            {
                RectangleF nb = Bounds;
                float sx = old.Width > 0 ? nb.Width / old.Width : 1;
                float sy = old.Height > 0 ? nb.Height / old.Height : 1;
                foreach (List<PointF> f in myFigures)
                    for (int i = 0; i < f.Count; i++)
                        f[i] = new PointF(nb.X + (f[i].X - old.X) * sx, nb.Y + (f[i].Y - old.Y) * sy);
            }
            base.OnBoundsChanged(old);
        }

        public override void Paint(Graphics g, GoView view)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                foreach (List<PointF> f in myFigures)
                {
                    path.StartFigure();
                    if (f.Count > 1) path.AddLines(f.ToArray());
                }
                if (Brush != null) g.FillPath(Brush, path);
                if (Pen != null) g.DrawPath(Pen, path);
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoDrawing d = (GoDrawing)base.CopyObject(env);
            d.myFigures = new List<List<PointF>>();
            foreach (List<PointF> f in myFigures) d.myFigures.Add(new List<PointF>(f));
            return d;
        }
    }

    /// <summary>
    /// A piece of text. With AutoResizes its size follows the text, keeping the Alignment spot
    /// where it was; editing in place goes through ComputeEdit.
    /// </summary>
    [Serializable]
    public class GoText : GoObject, IGoIdentifiablePart
    {
        internal const int ChangedText = 1501;
        internal const int ChangedFont = 1502;
        internal const int ChangedAlignment = 1503;
        internal const int ChangedTextColor = 1504;
        internal const int ChangedBackgroundColor = 1505;
        internal const int ChangedTransparentBackground = 1506;
        internal const int ChangedBordered = 1507;

        private static readonly Font theDefaultFont = new Font(FontFamily.GenericSansSerif, 10f);

        private string myText = "";
        private int myPartID = -1;

        /// <summary>A text that stands alone in a document (a note) is numbered like nodes and links.</summary>
        public int PartID
        {
            get { return myPartID; }
            set { myPartID = value; }
        }
        private Font myFont = theDefaultFont;
        private int myAlignment = TopLeft;
        private Color myTextColor = Color.Black;
        private Color myBackgroundColor = Color.White;
        private bool myTransparentBackground = true;
        private bool myBordered;
        private bool myAutoResizes = true;
        private bool myMultiline;

        public GoText()
        {
            Resizable = false;
            Size = Measure();
        }

        public virtual string Text
        {
            get { return myText; }
            set
            {
                string old = myText;
                if (value == null) value = "";
                if (old == value) return;
                myText = value;
                Changed(ChangedText, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                Resize();
            }
        }

        public virtual Font Font
        {
            get { return myFont; }
            set
            {
                Font old = myFont;
                if (value == null || old == value) return;
                myFont = value;
                Changed(ChangedFont, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty);
                Resize();
            }
        }

        public float FontSize
        {
            get { return myFont.Size; }
            set { Font = new Font(myFont.FontFamily, value, myFont.Style); }
        }

        public bool Bold
        {
            get { return myFont.Bold; }
            set { Font = new Font(myFont, value ? myFont.Style | FontStyle.Bold : myFont.Style & ~FontStyle.Bold); }
        }

        /// <summary>The spot kept in place when the text changes size; also the horizontal text alignment.</summary>
        public virtual int Alignment
        {
            get { return myAlignment; }
            set { int old = myAlignment; if (old != value) { myAlignment = value; Changed(ChangedAlignment, old, null, RectangleF.Empty, value, null, RectangleF.Empty); } }
        }

        public virtual Color TextColor
        {
            get { return myTextColor; }
            set { Color old = myTextColor; if (old != value) { myTextColor = value; Changed(ChangedTextColor, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual Color BackgroundColor
        {
            get { return myBackgroundColor; }
            set { Color old = myBackgroundColor; if (old != value) { myBackgroundColor = value; Changed(ChangedBackgroundColor, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual bool TransparentBackground
        {
            get { return myTransparentBackground; }
            set { bool old = myTransparentBackground; if (old != value) { myTransparentBackground = value; Changed(ChangedTransparentBackground, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual bool Bordered
        {
            get { return myBordered; }
            set { bool old = myBordered; if (old != value) { myBordered = value; Changed(ChangedBordered, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public bool Italic
        {
            get { return myFont.Italic; }
            set { Font = new Font(myFont, value ? myFont.Style | FontStyle.Italic : myFont.Style & ~FontStyle.Italic); }
        }

        public bool Underline
        {
            get { return myFont.Underline; }
            set { Font = new Font(myFont, value ? myFont.Style | FontStyle.Underline : myFont.Style & ~FontStyle.Underline); }
        }

        public bool StrikeThrough
        {
            get { return myFont.Strikeout; }
            set { Font = new Font(myFont, value ? myFont.Style | FontStyle.Strikeout : myFont.Style & ~FontStyle.Strikeout); }
        }

        /// <summary>A click on the text when it is already selected starts editing.</summary>
        public bool EditableWhenSelected { get; set; }

        /// <summary>Text that does not fit is cut at the bounds.</summary>
        public bool Clipping { get; set; }

        /// <summary>How text that does not fit is shortened.</summary>
        public StringTrimming StringTrimming { get; set; } = StringTrimming.None;

        public bool AutoResizes
        {
            get { return myAutoResizes; }
            set { myAutoResizes = value; Resize(); }
        }

        public bool Multiline
        {
            get { return myMultiline; }
            set { myMultiline = value; Resize(); }
        }

        private static readonly Bitmap theMeasureBitmap = new Bitmap(1, 1);
        private static readonly Graphics theMeasureGraphics = Graphics.FromImage(theMeasureBitmap);

        private SizeF Measure()
        {
            string t = string.IsNullOrEmpty(myText) ? " " : myText;
            if (!myMultiline) t = t.Replace("\r", "").Replace("\n", " ");
            lock (theMeasureGraphics)
            {
                SizeF s = theMeasureGraphics.MeasureString(t, myFont, PointF.Empty, StringFormat.GenericTypographic);
                return new SizeF((float)Math.Ceiling(s.Width) + 2, (float)Math.Ceiling(s.Height) + 1);
            }
        }

        private void Resize()
        {
            if (!myAutoResizes) return;
            int spot = myAlignment == NoSpot ? TopLeft : myAlignment;
            if (spot > MiddleLeft) spot = TopLeft;
            PointF keep = GetSpotLocation(spot);
            RectangleF b = Bounds;
            SizeF s = Measure();
            if (s == b.Size) return;
            Bounds = new RectangleF(b.Location, s);
            SetSpotLocation(spot, keep);
        }

        /// <summary>The text to store after an in-place edit from oldtext to newtext.</summary>
        public virtual string ComputeEdit(string oldtext, string newtext)
        {
            return newtext;
        }

        /// <summary>
        /// Finishes an in-place edit: the text becomes what ComputeEdit returns. The text that
        /// shows its node's Text (the node's label) is renamed through the node's Text.
        /// </summary>
        internal void DoEdit(GoView view, string oldtext, string newtext)
        {
            string text = ComputeEdit(oldtext, newtext);
            GoNode node = Parent as GoNode;
            if (node != null && node.Text == oldtext)
                node.Text = text;
            else
                Text = text;
        }

        public override void DoBeginEdit(GoView view)
        {
            if (view != null) view.StartTextEdit(this);
        }

        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            if (!CanEdit() || view == null || !view.CanEditObjects()) return false;
            DoBeginEdit(view);
            return true;
        }

        public override bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {
            if (!EditableWhenSelected || !CanEdit() || view == null || !view.CanEditObjects()) return false;
            for (GoObject o = this; o != null; o = o.Parent)
                if (view.Selection.Contains(o) && view.Selection.Count == 1 && view.ClickedSelectedObject)
                {
                    DoBeginEdit(view);
                    return true;
                }
            return false;
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF r = Bounds;
            if (Shadowed)
                using (Brush s = new SolidBrush(Color.FromArgb(80, Color.Gray))) g.FillRectangle(s, r.X + 4, r.Y + 4, r.Width, r.Height);
            if (!myTransparentBackground)
                using (Brush b = new SolidBrush(myBackgroundColor)) g.FillRectangle(b, r);
            if (myBordered) g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
            using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
            using (Brush tb = new SolidBrush(myTextColor))
            {
                sf.Trimming = StringTrimming;
                if (!Clipping) sf.FormatFlags |= StringFormatFlags.NoClip;
                if (!myMultiline) sf.FormatFlags |= StringFormatFlags.NoWrap;
                sf.Alignment = (myAlignment & (TopRight | BottomRight | MiddleRight)) != 0 ? StringAlignment.Far
                    : (myAlignment & (MiddleCenter | MiddleTop | MiddleBottom)) != 0 ? StringAlignment.Center : StringAlignment.Near;
                g.DrawString(myText, myFont, tb, new RectangleF(r.X + 1, r.Y, r.Width, r.Height), sf);
            }
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedText:
                    {
                        // As DoEdit: the text a node shows as its own goes back through the node's Text.
                        string text = (string)e.GetValue(undo);
                        GoNode node = Parent as GoNode;
                        if (node != null && node.Text == Text) node.Text = text;
                        Text = text;
                        return;
                    }
                case ChangedFont: Font = (Font)e.GetValue(undo); return;
                case ChangedAlignment: Alignment = e.GetInt(undo); return;
                case ChangedTextColor: TextColor = (Color)e.GetValue(undo); return;
                case ChangedBackgroundColor: BackgroundColor = (Color)e.GetValue(undo); return;
                case ChangedTransparentBackground: TransparentBackground = (bool)e.GetValue(undo); return;
                case ChangedBordered: Bordered = (bool)e.GetValue(undo); return;
            }
            base.ChangeValue(e, undo);
        }
    }

    /// <summary>A bitmap scaled into the bounds.</summary>
    [Serializable]
    public class GoImage : GoObject
    {
        private Image myImage;

        public virtual Image Image
        {
            get { return myImage; }
            set { myImage = value; Changed(ChangedBounds, 0, null, Bounds, 0, null, Bounds); }
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (myImage != null) g.DrawImage(myImage, Bounds);
        }
    }

    /// <summary>A node's icon; resizing keeps it between MinimumIconSize and MaximumIconSize.</summary>
    [Serializable]
    public class GoNodeIcon : GoImage
    {
        public virtual SizeF MinimumIconSize
        {
            get { return new SizeF(1, 1); }
        }

        public virtual SizeF MaximumIconSize
        {
            get { return new SizeF(1000, 1000); }
        }

        public override RectangleF Bounds
        {
            get { return base.Bounds; }
            set
            {
                SizeF min = MinimumIconSize, max = MaximumIconSize;
                value.Width = Math.Max(min.Width, Math.Min(max.Width, value.Width));
                value.Height = Math.Max(min.Height, Math.Min(max.Height, value.Height));
                base.Bounds = value;
            }
        }
    }

    /// <summary>A graph node: a group of parts (icon, label, ports) with a document-wide PartID.</summary>
    [Serializable]
    public class GoNode : GoGroup, IGoIdentifiablePart, IGoGraphPart
    {
        internal const int ChangedNodeText = 2001;

        private int myPartID = -1;
        private string myText = "";

        /// <summary>Nodes are moved as a whole; resizing is left to parts that allow it.</summary>
        public GoNode()
        {
            Resizable = false;
        }

        public GoObject GoObject { get { return this; } }

        public int PartID
        {
            get { return myPartID; }
            set { myPartID = value; }
        }

        public virtual string Text
        {
            get { return myText; }
            set { string old = myText; if (old != value) { myText = value; Changed(ChangedNodeText, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e.SubHint == ChangedNodeText) { Text = (string)e.GetValue(undo); return; }
            base.ChangeValue(e, undo);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoNode n = (GoNode)base.CopyObject(env);
            n.myPartID = -1;
            return n;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Text) ? base.ToString() : Text;
        }
    }

    /// <summary>A note: text on a filled rectangle.</summary>
    [Serializable]
    public class GoComment : GoGroup, IGoIdentifiablePart
    {
        private int myPartID = -1;
        private GoText myLabel;
        private GoRectangle myBackground;

        public GoComment()
        {
            myBackground = new GoRectangle();
            myBackground.Brush = Brushes.LightYellow;
            myBackground.Pen = Pens.Gray;
            myBackground.Selectable = false;
            myLabel = new GoText();
            myLabel.Multiline = true;
            myLabel.Selectable = false;
            myLabel.Editable = true;
            Add(myBackground);
            Add(myLabel);
        }

        public int PartID
        {
            get { return myPartID; }
            set { myPartID = value; }
        }

        public string Text
        {
            get { return myLabel.Text; }
            set { myLabel.Text = value; }
        }

        /// <summary>Keeps the rectangle a few units around the text.</summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            if (myBackground == null || myLabel == null || childchanged == myBackground) return;
            RectangleF t = myLabel.Bounds;
            t.Inflate(4, 4);
            myBackground.Bounds = t;
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoComment c = (GoComment)base.CopyObject(env);
            c.myLabel = (GoText)env[myLabel];
            c.myBackground = (GoRectangle)env[myBackground];
            c.myPartID = -1;
            return c;
        }
    }

    /// <summary>
    /// Shows a Windows Forms control over its bounds in each view that paints it. The control
    /// is made from ControlType by CreateControl and kept per view.
    /// </summary>
    [Serializable]
    public class GoControl : GoObject
    {
        private Type myControlType;
        [NonSerialized] private Dictionary<GoView, Control> myControls;

        public GoControl()
        {
        }

        public virtual Type ControlType
        {
            get { return myControlType; }
            set { myControlType = value; }
        }

        /// <summary>A new control of ControlType.</summary>
        public virtual Control CreateControl(GoView view)
        {
            if (myControlType == null) return null;
            return (Control)Activator.CreateInstance(myControlType);
        }

        public Control FindControl(GoView view)
        {
            Control c = null;
            if (view != null && myControls != null) myControls.TryGetValue(view, out c);
            return c;
        }

        /// <summary>The control shown in the view, made and added to the view on first use.</summary>
        public Control GetControl(GoView view)
        {
            if (view == null) return null;
            Control c = FindControl(view);
            if (c != null) return c;
            c = CreateControl(view);
            if (c == null) return null;
            if (myControls == null) myControls = new Dictionary<GoView, Control>();
            myControls[view] = c;
            view.Controls.Add(c);
            PlaceControl(view, c);
            return c;
        }

        /// <summary>Ends an in-place edit shown by this control object, keeping what was typed.</summary>
        public virtual void DoEndEdit(GoView view)
        {
            if (view != null && view.EditControl == this) view.StopTextEdit(true);
        }

        /// <summary>Removes and disposes the control of the view.</summary>
        internal void DisposeControl(GoView view)
        {
            Control c = FindControl(view);
            if (c == null) return;
            myControls.Remove(view);
            view.Controls.Remove(c);
            c.Dispose();
        }

        internal void DisposeAllControls()
        {
            if (myControls == null) return;
            foreach (GoView v in new List<GoView>(myControls.Keys)) DisposeControl(v);
        }

        private void PlaceControl(GoView view, Control c)
        {
            Rectangle r = view.ConvertDocToView(Bounds);
            if (c.Bounds != r) c.Bounds = r;
            c.Visible = CanView();
        }

        /// <summary>Painting a control object moves its control over the object's bounds.</summary>
        public override void Paint(Graphics g, GoView view)
        {
            if (view == null || view.IsPrinting)
            {
                RectangleF r = Bounds;
                if (CanView()) g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width, r.Height);
                return;
            }
            Control c = GetControl(view);
            if (c != null) PlaceControl(view, c);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoControl c = (GoControl)base.CopyObject(env);
            c.myControls = null;
            return c;
        }
    }
}
