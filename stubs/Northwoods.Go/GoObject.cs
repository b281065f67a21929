// Stands in for the GoDiagram library's types of the same names (GoObject, GoGroup, GoHandle,
// GoCopyDictionary): a small diagram object model written from the designer's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Northwoods.Go
{
    /// <summary>
    /// A rectangular diagram object. It lives either at the top level of a layer or inside a
    /// group; every property change is reported to the document so views repaint and the undo
    /// manager records it.
    /// </summary>
    [Serializable]
    public class GoObject
    {
        // Spots: points on an object's bounds. The handle ids 32 (top middle) and 128 (bottom
        // middle) are the ones the designer passes to CreateResizeHandle.
        internal const int NoSpot = 0;
        public const int MiddleCenter = 1;
        public const int TopLeft = 2;
        public const int TopRight = 4;
        public const int BottomRight = 8;
        public const int BottomLeft = 16;
        public const int MiddleTop = 32;
        public const int MiddleRight = 64;
        public const int MiddleBottom = 128;
        public const int MiddleLeft = 256;

        // Subhints of GoLayer.ChangedObject raised by GoObject itself.
        internal const int ChangedBounds = 1001;
        internal const int ChangedVisible = 1003;
        internal const int ChangedSelectable = 1004;
        internal const int ChangedMovable = 1005;
        internal const int ChangedResizable = 1007;
        internal const int ChangedDeletable = 1009;
        internal const int ChangedAutoRescales = 1013;

        private RectangleF myBounds = new RectangleF(0, 0, 10, 10);
        private GoGroup myParent;
        [NonSerialized] private GoLayer myLayer;
        private bool myVisible = true;
        private bool mySelectable = true;
        private bool myMovable = true;
        private bool myResizable = true;
        private bool myReshapable = true;
        private bool myDeletable = true;
        private bool myCopyable = true;
        private bool myEditable;
        private bool myPrintable = true;
        private bool myAutoRescales = true;
        private bool myResizesRealtime;

        public GoObject()
        {
        }

        // ---- place in the document ----

        public GoGroup Parent
        {
            get { return myParent; }
        }

        internal void SetParent(GoGroup g)
        {
            myParent = g;
        }

        internal void SetLayer(GoLayer layer)
        {
            myLayer = layer;
            OnLayerChanged(layer);
        }

        /// <summary>Called after the object (or its top-level group) enters or leaves a layer.</summary>
        protected virtual void OnLayerChanged(GoLayer layer)
        {
        }

        public GoLayer Layer
        {
            get { return myParent != null ? myParent.Layer : myLayer; }
        }

        public GoDocument Document
        {
            get
            {
                GoLayer l = Layer;
                return l != null ? l.Document : null;
            }
        }

        /// <summary>The view that owns this object's layer, for objects in a view layer.</summary>
        public GoView View
        {
            get
            {
                GoLayer l = Layer;
                return l != null ? l.View : null;
            }
        }

        public bool IsTopLevel
        {
            get { return myParent == null; }
        }

        public GoObject TopLevelObject
        {
            get
            {
                GoObject o = this;
                while (o.Parent != null) o = o.Parent;
                return o;
            }
        }

        /// <summary>The nearest enclosing node (this object when it is a node itself).</summary>
        public GoObject ParentNode
        {
            get
            {
                GoObject o = this;
                while (o != null && !(o is GoNode)) o = o.Parent;
                return o ?? TopLevelObject;
            }
        }

        internal bool IsChildOf(GoObject other)
        {
            for (GoGroup g = myParent; g != null; g = g.Parent)
                if (g == other) return true;
            return false;
        }

        /// <summary>Removes the object from its group or layer.</summary>
        public void Remove()
        {
            if (myParent != null) myParent.Remove(this);
            else if (myLayer != null) myLayer.Remove(this);
        }

        /// <summary>
        /// Takes the object out of its group or layer before it is put somewhere else; its links
        /// are kept when it stays in the same document.
        /// </summary>
        internal void DetachFor(GoDocument destination)
        {
            GoDocument doc = Document;
            bool dropLinks = doc != null && doc != destination;
            if (myParent != null) myParent.Detach(this, dropLinks);
            else if (myLayer != null) myLayer.Detach(this, dropLinks);
        }

        // ---- geometry ----

        public virtual RectangleF Bounds
        {
            get { return myBounds; }
            set
            {
                RectangleF old = myBounds;
                if (value.Width < 0) value.Width = 0;
                if (value.Height < 0) value.Height = 0;
                if (old == value) return;
                myBounds = value;
                Changed(ChangedBounds, 0, null, old, 0, null, value);
                OnBoundsChanged(old);
            }
        }

        /// <summary>Sets the bounds without notifications (used while undoing and by groups).</summary>
        internal void SetBoundsQuietly(RectangleF r)
        {
            myBounds = r;
        }

        protected virtual void OnBoundsChanged(RectangleF old)
        {
            if (myParent != null) myParent.OnChildBoundsChanged(this, old);
        }

        public float Left
        {
            get { return Bounds.X; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(value, b.Y, b.Width, b.Height); }
        }

        public float Top
        {
            get { return Bounds.Y; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(b.X, value, b.Width, b.Height); }
        }

        public float Right
        {
            get { return Bounds.Right; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(value - b.Width, b.Y, b.Width, b.Height); }
        }

        public float Bottom
        {
            get { return Bounds.Bottom; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(b.X, value - b.Height, b.Width, b.Height); }
        }

        public float Width
        {
            get { return Bounds.Width; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(b.X, b.Y, value, b.Height); }
        }

        public float Height
        {
            get { return Bounds.Height; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(b.X, b.Y, b.Width, value); }
        }

        public SizeF Size
        {
            get { return Bounds.Size; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(b.Location, value); }
        }

        /// <summary>Top-left corner.</summary>
        public PointF Position
        {
            get { return Bounds.Location; }
            set { RectangleF b = Bounds; Bounds = new RectangleF(value, b.Size); }
        }

        public PointF Center
        {
            get { return GetSpotLocation(MiddleCenter); }
            set { SetSpotLocation(MiddleCenter, value); }
        }

        /// <summary>The point that users think of as where the object is; the top-left corner by default.</summary>
        public virtual PointF Location
        {
            get { return Position; }
            set { Position = value; }
        }

        internal PointF GetSpotLocation(int spot)
        {
            RectangleF b = Bounds;
            switch (spot)
            {
                case TopLeft: return new PointF(b.X, b.Y);
                case TopRight: return new PointF(b.Right, b.Y);
                case BottomRight: return new PointF(b.Right, b.Bottom);
                case BottomLeft: return new PointF(b.X, b.Bottom);
                case MiddleTop: return new PointF(b.X + b.Width / 2, b.Y);
                case MiddleRight: return new PointF(b.Right, b.Y + b.Height / 2);
                case MiddleBottom: return new PointF(b.X + b.Width / 2, b.Bottom);
                case MiddleLeft: return new PointF(b.X, b.Y + b.Height / 2);
                default: return new PointF(b.X + b.Width / 2, b.Y + b.Height / 2);
            }
        }

        /// <summary>Moves the object so that the given spot lands on the point.</summary>
        public void SetSpotLocation(int spot, PointF p)
        {
            PointF cur = GetSpotLocation(spot);
            RectangleF b = Bounds;
            Bounds = new RectangleF(b.X + p.X - cur.X, b.Y + p.Y - cur.Y, b.Width, b.Height);
        }

        /// <summary>Where a move to newLoc really puts the object's Location (no constraint by default).</summary>
        public virtual PointF ComputeMove(PointF origLoc, PointF newLoc)
        {
            return newLoc;
        }

        /// <summary>Moves the object as a user drag does.</summary>
        internal void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            Location = ComputeMove(origLoc, newLoc);
        }

        /// <summary>Resizes the object as dragging the given handle does.</summary>
        internal void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle)
        {
            float l = origRect.X, t = origRect.Y, r = origRect.Right, b = origRect.Bottom;
            if ((whichHandle & (TopLeft | BottomLeft | MiddleLeft)) != 0) l = Math.Min(newPoint.X, r - 1);
            if ((whichHandle & (TopRight | BottomRight | MiddleRight)) != 0) r = Math.Max(newPoint.X, l + 1);
            if ((whichHandle & (TopLeft | TopRight | MiddleTop)) != 0) t = Math.Min(newPoint.Y, b - 1);
            if ((whichHandle & (BottomLeft | BottomRight | MiddleBottom)) != 0) b = Math.Max(newPoint.Y, t + 1);
            Bounds = new RectangleF(l, t, r - l, b - t);
        }

        internal virtual bool ContainsPoint(PointF p)
        {
            RectangleF b = Bounds;
            b.Inflate(0.5f, 0.5f);
            return b.Contains(p);
        }

        /// <summary>The bounds plus whatever the object paints outside them (pen width, shadows).</summary>
        internal virtual RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            rect.Inflate(2, 2);
            return rect;
        }

        // ---- permissions ----

        public virtual bool Visible
        {
            get { return myVisible; }
            set { bool old = myVisible; if (old != value) { myVisible = value; Changed(ChangedVisible, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        /// <summary>Visible itself and inside visible groups.</summary>
        internal bool CanView()
        {
            for (GoObject o = this; o != null; o = o.Parent)
                if (!o.Visible) return false;
            return true;
        }

        public virtual bool Selectable
        {
            get { return mySelectable; }
            set { bool old = mySelectable; if (old != value) { mySelectable = value; Changed(ChangedSelectable, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual bool Movable
        {
            get { return myMovable; }
            set { bool old = myMovable; if (old != value) { myMovable = value; Changed(ChangedMovable, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual bool Resizable
        {
            get { return myResizable; }
            set { bool old = myResizable; if (old != value) { myResizable = value; Changed(ChangedResizable, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual bool Reshapable
        {
            get { return myReshapable; }
            set { myReshapable = value; }
        }

        public virtual bool Deletable
        {
            get { return myDeletable; }
            set { bool old = myDeletable; if (old != value) { myDeletable = value; Changed(ChangedDeletable, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        public virtual bool Copyable
        {
            get { return myCopyable; }
            set { myCopyable = value; }
        }

        public virtual bool Editable
        {
            get { return myEditable; }
            set { myEditable = value; }
        }

        public virtual bool Printable
        {
            get { return myPrintable; }
            set { myPrintable = value; }
        }

        /// <summary>Whether the object scales its parts when its group is resized.</summary>
        public virtual bool AutoRescales
        {
            get { return myAutoRescales; }
            set { bool old = myAutoRescales; if (old != value) { myAutoRescales = value; Changed(ChangedAutoRescales, 0, old, RectangleF.Empty, 0, value, RectangleF.Empty); } }
        }

        /// <summary>Whether a resize drag updates the object continuously rather than at mouse-up.</summary>
        public virtual bool ResizesRealtime
        {
            get { return myResizesRealtime; }
            set { myResizesRealtime = value; }
        }

        internal bool CanSelect() { return Selectable; }

        /// <summary>Movable, and the document allows moving.</summary>
        public virtual bool CanMove()
        {
            GoDocument d = Document;
            return Movable && (d == null || d.AllowMove);
        }

        public virtual bool CanResize() { return Resizable; }
        public virtual bool CanReshape() { return Reshapable; }
        public virtual bool CanDelete() { return Deletable; }
        public virtual bool CanCopy() { return Copyable; }
        internal bool CanEdit() { return Editable; }

        // ---- painting ----

        public static RectangleF NullRect
        {
            get { return new RectangleF(); }
        }

        /// <summary>Whether the object draws a gray shadow below and to the right of itself.</summary>
        public virtual bool Shadowed { get; set; }

        public virtual void Paint(Graphics g, GoView view)
        {
        }

        /// <summary>Repaints the object in every view that shows it.</summary>
        public void InvalidateViews()
        {
            GoLayer l = Layer;
            if (l == null) return;
            if (l.Document != null) l.Document.UpdateViews();
            else if (l.View != null) l.View.Invalidate();
        }

        // ---- selection ----

        /// <summary>The object that gets the selection handles when this object is selected.</summary>
        public virtual GoObject SelectionObject
        {
            get { return this; }
        }

        public virtual void OnGotSelection(GoSelection sel)
        {
            GoObject so = SelectionObject ?? this;
            so.AddSelectionHandles(sel, this);
        }

        public virtual void OnLostSelection(GoSelection sel)
        {
            GoObject so = SelectionObject ?? this;
            so.RemoveSelectionHandles(sel);
        }

        /// <summary>Eight resize handles when the object can be resized, otherwise one bounding outline.</summary>
        public virtual void AddSelectionHandles(GoSelection sel, GoObject selectedObj)
        {
            RemoveSelectionHandles(sel);
            if (!CanResize())
            {
                sel.CreateBoundingHandle(this, selectedObj);
                return;
            }
            foreach (int spot in new[] { TopLeft, TopRight, BottomRight, BottomLeft, MiddleTop, MiddleRight, MiddleBottom, MiddleLeft })
                sel.CreateResizeHandle(this, selectedObj, GetSpotLocation(spot), spot, true);
        }

        public virtual void RemoveSelectionHandles(GoSelection sel)
        {
            sel.RemoveHandles(this);
        }

        // ---- user input ----

        public virtual bool OnSingleClick(GoInputEventArgs evt, GoView view) { return false; }
        public virtual bool OnDoubleClick(GoInputEventArgs evt, GoView view) { return false; }
        public virtual bool OnContextClick(GoInputEventArgs evt, GoView view) { return false; }

        public virtual string GetToolTip(GoView view)
        {
            return null;
        }

        /// <summary>Starts in-place editing (text objects do this).</summary>
        public virtual void DoBeginEdit(GoView view)
        {
        }

        // ---- changes and undo ----

        /// <summary>
        /// Reports a property change: the document raises GoLayer.ChangedObject with this subhint,
        /// so views repaint and the undo manager records old and new values.
        /// </summary>
        protected virtual void Changed(int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            GoLayer layer = Layer;
            if (layer == null) return;
            if (layer.Document != null)
                layer.Document.RaiseChanged(GoLayer.ChangedObject, subhint, this, oldI, oldVal, oldRect, newI, newVal, newRect);
            else if (layer.View != null)
                layer.View.Invalidate();
        }

        /// <summary>Puts back the old (undo) or new (redo) value of a change this object reported.</summary>
        public virtual void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedBounds: Bounds = e.GetRect(undo); break;
                case ChangedVisible: Visible = (bool)e.GetValue(undo); break;
                case ChangedSelectable: Selectable = (bool)e.GetValue(undo); break;
                case ChangedMovable: Movable = (bool)e.GetValue(undo); break;
                case ChangedResizable: Resizable = (bool)e.GetValue(undo); break;
                case ChangedDeletable: Deletable = (bool)e.GetValue(undo); break;
                case ChangedAutoRescales: AutoRescales = (bool)e.GetValue(undo); break;
            }
        }

        // ---- copying ----

        /// <summary>A copy of the object, not in any layer or group.</summary>
        public GoObject Copy()
        {
            return CopyObject(new GoCopyDictionary());
        }

        /// <summary>
        /// Copies the object once per copy operation: a shallow clone whose place in the document
        /// is cleared. Groups copy their children, links are reconnected to copied ports.
        /// </summary>
        public virtual GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoObject copy = (GoObject)MemberwiseClone();
            copy.myParent = null;
            copy.myLayer = null;
            env[this] = copy;
            return copy;
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }

    /// <summary>
    /// Map from original objects to their copies during one copy operation.
    /// </summary>
    public class GoCopyDictionary : Hashtable
    {
        public GoCopyDictionary()
        {
        }

        /// <summary>The copy of obj, made now if it was not copied yet.</summary>
        internal GoObject Copy(GoObject obj)
        {
            if (obj == null) return null;
            return obj.CopyObject(this);
        }
    }

    /// <summary>
    /// An object holding child objects. Moving the group moves its children; its bounds cover
    /// them.
    /// </summary>
    [Serializable]
    public class GoGroup : GoObject, IEnumerable<GoObject>
    {
        internal const int InsertedObject = 1051;
        internal const int RemovedObject = 1052;

        private List<GoObject> myChildren = new List<GoObject>();
        [NonSerialized] private bool myInitializing;

        public GoGroup()
        {
        }

        public int Count
        {
            get { return myChildren.Count; }
        }

        public bool Contains(GoObject obj)
        {
            return obj != null && obj.Parent == this;
        }

        public virtual void Add(GoObject obj)
        {
            if (obj == null || obj.Parent == this) return;
            obj.DetachFor(Document);
            myChildren.Add(obj);
            obj.SetParent(this);
            Changed(InsertedObject, 0, null, RectangleF.Empty, myChildren.Count - 1, obj, obj.Bounds);
            DoLayoutChildren(obj);
            UpdateBounds();
        }

        /// <summary>Adds obj just behind (painted before) the child before; at the back when before is not a child.</summary>
        public void InsertBefore(GoObject before, GoObject obj)
        {
            Add(obj);
            if (obj == null || obj.Parent != this) return;
            myChildren.Remove(obj);
            int i = before != null ? myChildren.IndexOf(before) : -1;
            myChildren.Insert(i < 0 ? 0 : i, obj);
        }

        /// <summary>Adds obj just in front of (painted after) the child after; at the front when after is not a child.</summary>
        public void InsertAfter(GoObject after, GoObject obj)
        {
            Add(obj);
            if (obj == null || obj.Parent != this) return;
            myChildren.Remove(obj);
            int i = after != null ? myChildren.IndexOf(after) : -1;
            myChildren.Insert(i < 0 ? myChildren.Count : i + 1, obj);
        }

        public virtual void Remove(GoObject obj)
        {
            Detach(obj, true);
        }

        /// <summary>Takes a child out; with dropLinks (it leaves the document) the links at its ports go too.</summary>
        internal void Detach(GoObject obj, bool dropLinks)
        {
            if (obj == null || obj.Parent != this) return;
            GoDocument doc = Document;
            if (doc != null)
            {
                if (dropLinks) GoLayer.RemoveLinksOf(doc, obj);
                foreach (GoView v in doc.Views) v.OnObjectRemoved(obj);
            }
            int index = myChildren.IndexOf(obj);
            myChildren.RemoveAt(index);
            obj.SetParent(null);
            Changed(RemovedObject, index, obj, obj.Bounds, 0, null, RectangleF.Empty);
            UpdateBounds();
        }

        /// <summary>A snapshot of the children, safe to loop over while changing the group.</summary>
        public GoObject[] CopyArray()
        {
            return myChildren.ToArray();
        }

        public GoCollectionEnumerator GetEnumerator()
        {
            return new GoCollectionEnumerator(myChildren.ToArray());
        }

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Whether the group is still being built, so child changes don't re-layout it.</summary>
        public bool Initializing
        {
            get { return myInitializing; }
            set { myInitializing = value; }
        }

        /// <summary>Arranges the children after one of them changed; nothing by default.</summary>
        public virtual void LayoutChildren(GoObject childchanged)
        {
        }

        /// <summary>The union of the visible children's bounds.</summary>
        internal RectangleF ComputeBounds()
        {
            bool any = false;
            RectangleF r = Bounds;
            foreach (GoObject c in myChildren)
            {
                if (!c.Visible) continue;
                r = any ? RectangleF.Union(r, c.Bounds) : c.Bounds;
                any = true;
            }
            return r;
        }

        [NonSerialized] private bool myMovingChildren;
        [NonSerialized] private bool myLayingOut;

        internal void OnChildBoundsChanged(GoObject child, RectangleF old)
        {
            if (myMovingChildren || myLayingOut) return;
            DoLayoutChildren(child);
            UpdateBounds();
        }

        /// <summary>
        /// Runs LayoutChildren once: the children it moves don't start it again, and the group's
        /// bounds are recomputed when it is done.
        /// </summary>
        private void DoLayoutChildren(GoObject child)
        {
            if (myInitializing || myLayingOut) return;
            myLayingOut = true;
            try
            {
                LayoutChildren(child);
            }
            finally
            {
                myLayingOut = false;
            }
        }

        /// <summary>Recomputes the group's bounds from its children without moving them.</summary>
        protected void UpdateBounds()
        {
            if (myMovingChildren || myLayingOut || myChildren.Count == 0) return;
            RectangleF nb = ComputeBounds();
            RectangleF old = base.Bounds;
            if (nb == old) return;
            SetBoundsQuietly(nb);
            Changed(ChangedBounds, 0, null, old, 0, null, nb);
            if (Parent != null) Parent.OnChildBoundsChanged(this, old);
        }

        /// <summary>
        /// Moving the group moves every child by the same offset; resizing scales the children
        /// that AutoRescale.
        /// </summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            RectangleF nb = base.Bounds;
            if (myChildren.Count > 0)
            {
                myMovingChildren = true;
                try
                {
                    float sx = old.Width > 0 ? nb.Width / old.Width : 1;
                    float sy = old.Height > 0 ? nb.Height / old.Height : 1;
                    bool resized = old.Size != nb.Size;
                    foreach (GoObject c in myChildren)
                    {
                        RectangleF cb = c.Bounds;
                        if (resized && c.AutoRescales)
                            c.Bounds = new RectangleF(nb.X + (cb.X - old.X) * sx, nb.Y + (cb.Y - old.Y) * sy, cb.Width * sx, cb.Height * sy);
                        else if (resized)
                        {
                            PointF oc = new PointF(cb.X + cb.Width / 2 - old.X, cb.Y + cb.Height / 2 - old.Y);
                            c.Bounds = new RectangleF(nb.X + oc.X * sx - cb.Width / 2, nb.Y + oc.Y * sy - cb.Height / 2, cb.Width, cb.Height);
                        }
                        else
                            c.Bounds = new RectangleF(cb.X + nb.X - old.X, cb.Y + nb.Y - old.Y, cb.Width, cb.Height);
                    }
                }
                finally
                {
                    myMovingChildren = false;
                }
                if (old.Size != nb.Size)
                {
                    DoLayoutChildren(null);
                    UpdateBounds();
                }
            }
            if (Parent != null) Parent.OnChildBoundsChanged(this, old);
        }

        internal override bool ContainsPoint(PointF p)
        {
            foreach (GoObject c in myChildren)
                if (c.Visible && c.ContainsPoint(p)) return true;
            return false;
        }

        /// <summary>The front-most visible child (or grandchild) at the point.</summary>
        internal GoObject PickObject(PointF p, bool selectableOnly)
        {
            for (int i = myChildren.Count - 1; i >= 0; i--)
            {
                GoObject c = myChildren[i];
                if (!c.Visible) continue;
                GoGroup g = c as GoGroup;
                if (g != null)
                {
                    GoObject inner = g.PickObject(p, selectableOnly);
                    if (inner != null) return inner;
                    continue;
                }
                if (c.ContainsPoint(p) && (!selectableOnly || c.CanSelect())) return c;
            }
            if (ContainsPoint(p) && (!selectableOnly || CanSelect())) return this;
            return null;
        }

        public override void Paint(Graphics g, GoView view)
        {
            foreach (GoObject c in myChildren.ToArray())
                if (c.Visible) c.Paint(g, view);
        }

        internal override RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            foreach (GoObject c in myChildren)
                rect = RectangleF.Union(rect, c.ExpandPaintBounds(c.Bounds, view));
            return rect;
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case InsertedObject:
                    if (undo) Remove((GoObject)e.NewValue); else Add((GoObject)e.NewValue);
                    return;
                case RemovedObject:
                    if (undo) Add((GoObject)e.OldValue); else Remove((GoObject)e.OldValue);
                    return;
                case ChangedBounds:
                    // A group's bounds follow its children, whose own changes are undone one by one.
                    SetBoundsQuietly(e.GetRect(undo));
                    return;
            }
            base.ChangeValue(e, undo);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            object done = env[this];
            if (done != null) return (GoObject)done;
            GoGroup copy = (GoGroup)base.CopyObject(env);
            copy.myChildren = new List<GoObject>();
            foreach (GoObject c in myChildren)
            {
                GoObject cc = env.Copy(c);
                copy.myChildren.Add(cc);
                cc.SetParent(copy);
            }
            return copy;
        }
    }

    /// <summary>
    /// A small square drawn by a view to show a selected object; resize handles can be dragged.
    /// </summary>
    public class GoHandle : GoObject
    {
        internal GoHandle()
        {
            Selectable = false;
            Size = new SizeF(6, 6);
        }

        /// <summary>The object this handle resizes.</summary>
        internal GoObject HandledObject { get; set; }

        /// <summary>The selected object the handle belongs to.</summary>
        internal GoObject SelectedObject { get; set; }

        /// <summary>Which spot of HandledObject the handle drags; NoSpot for an outline.</summary>
        internal int HandleID { get; set; }

        internal bool Filled { get; set; } = true;

        /// <summary>An outline handle draws a rectangle around the object instead of a square.</summary>
        internal bool IsOutline { get; set; }

        internal void Paint(Graphics g, GoView view, Color color)
        {
            if (IsOutline)
            {
                RectangleF b = HandledObject.Bounds;
                using (Pen p = new Pen(color, 2 / Math.Max(view.DocScale, 0.1f)))
                    g.DrawRectangle(p, b.X - 1, b.Y - 1, b.Width + 2, b.Height + 2);
                return;
            }
            RectangleF r = Bounds;
            float s = 6 / Math.Max(view.DocScale, 0.1f);
            r = new RectangleF(r.X + r.Width / 2 - s / 2, r.Y + r.Height / 2 - s / 2, s, s);
            if (Filled)
                using (Brush b = new SolidBrush(color)) g.FillRectangle(b, r);
            using (Pen p = new Pen(Filled ? Color.Black : color, 1 / Math.Max(view.DocScale, 0.1f)))
                g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>Resize handles are picked with a little slack around the square.</summary>
        internal bool Hit(PointF p, float scale)
        {
            if (IsOutline || HandleID == NoSpot) return false;
            float s = 8 / Math.Max(scale, 0.1f);
            PointF c = Center;
            return Math.Abs(p.X - c.X) <= s / 2 && Math.Abs(p.Y - c.Y) <= s / 2;
        }
    }
}
