// Stands in for the GoDiagram library's types of the same names (GoDocument, GoLayer,
// GoLayerCollection, GoChangedEventArgs, the collections and enumerators): written from the
// designer's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    public delegate void GoChangedEventHandler(object sender, GoChangedEventArgs e);

    /// <summary>An object with a document-wide number (nodes, links, comments).</summary>
    public interface IGoIdentifiablePart
    {
        int PartID { get; set; }
    }

    /// <summary>
    /// Holds the diagram: layers of objects. Every change is announced through Changed, which
    /// the views use to repaint and the undo manager uses to record edits.
    /// </summary>
    [Serializable]
    public class GoDocument : IEnumerable<GoObject>
    {
        // Document hints. The object hints (902 inserted, 903 removed, 901 changed) are on GoLayer.
        internal const int ChangedName = 100;
        internal const int ChangedModified = 201;

        private static int myNextDocumentID;

        private string myName = "";
        private bool myIsModified;
        private bool mySkipsUndoManager;
        private bool myMaintainsPartID;
        private int myLastPartID = -1;
        private int myUserFlags;
        private readonly GoLayerCollection myLayers;
        private GoLayer myLinksLayer;
        [NonSerialized] private GoUndoManager myUndoManager;
        [NonSerialized] private List<GoView> myViews = new List<GoView>();
        [NonSerialized] private GoChangedEventHandler myChanged;

        public GoDocument()
        {
            myLayers = new GoLayerCollection(this);
            myLinksLayer = myLayers.Default;
        }

        /// <summary>Numbers documents as they are made, for default names.</summary>
        protected static int NextDocumentID()
        {
            return System.Threading.Interlocked.Increment(ref myNextDocumentID);
        }

        public static RectangleF NullRect
        {
            get { return new RectangleF(); }
        }

        public event GoChangedEventHandler Changed
        {
            add { myChanged += value; }
            remove { myChanged -= value; }
        }

        public string Name
        {
            get { return myName; }
            set
            {
                string old = myName;
                if (old == value) return;
                myName = value;
                RaiseChanged(ChangedName, 0, null, 0, old, NullRect, 0, value, NullRect);
            }
        }

        public virtual bool IsModified
        {
            get { return myIsModified; }
            set
            {
                bool old = myIsModified;
                if (old == value) return;
                myIsModified = value;
                bool skip = mySkipsUndoManager;
                mySkipsUndoManager = true;
                try { RaiseChanged(ChangedModified, 0, null, 0, old, NullRect, 0, value, NullRect); }
                finally { mySkipsUndoManager = skip; }
            }
        }

        /// <summary>When set, changes are not recorded by the undo manager.</summary>
        public bool SkipsUndoManager
        {
            get { return mySkipsUndoManager; }
            set { mySkipsUndoManager = value; }
        }

        public int UserFlags
        {
            get { return myUserFlags; }
            set { myUserFlags = value; }
        }

        public bool IsReadOnly { get; set; }

        /// <summary>When false, no object of the document can be moved (GoObject.CanMove).</summary>
        public bool AllowMove { get; set; } = true;

        /// <summary>When true, objects that enter the document get a unique PartID if they have none (-1).</summary>
        public bool MaintainsPartID
        {
            get { return myMaintainsPartID; }
            set
            {
                myMaintainsPartID = value;
                if (value)
                    foreach (GoObject o in this) AssignPartIDs(o);
            }
        }

        private void AssignPartIDs(GoObject obj)
        {
            IGoIdentifiablePart part = obj as IGoIdentifiablePart;
            if (part != null)
            {
                if (part.PartID == -1) part.PartID = ++myLastPartID;
                else if (part.PartID > myLastPartID) myLastPartID = part.PartID;
            }
            GoGroup g = obj as GoGroup;
            if (g != null)
                foreach (GoObject c in g.CopyArray()) AssignPartIDs(c);
        }

        internal void OnObjectEntered(GoObject obj)
        {
            if (myMaintainsPartID) AssignPartIDs(obj);
        }

        // ---- layers and objects ----

        public GoLayerCollection Layers
        {
            get { return myLayers; }
        }

        public GoLayer DefaultLayer
        {
            get { return myLayers.Default; }
        }

        /// <summary>The layer that new links go to; the default layer unless set.</summary>
        public GoLayer LinksLayer
        {
            get { return myLinksLayer; }
            set { if (value != null) myLinksLayer = value; }
        }

        /// <summary>Adds a top-level object: links to LinksLayer, everything else to the default layer.</summary>
        public virtual void Add(GoObject obj)
        {
            if (obj == null) return;
            if (obj is IGoLink) LinksLayer.Add(obj);
            else DefaultLayer.Add(obj);
        }

        public virtual void Remove(GoObject obj)
        {
            if (obj == null) return;
            if (obj.Parent != null) obj.Parent.Remove(obj);
            else if (obj.Layer != null && obj.Layer.Document == this) obj.Layer.Remove(obj);
        }

        public bool Contains(GoObject obj)
        {
            return obj != null && obj.Document == this;
        }

        /// <summary>Removes every object from every layer.</summary>
        public virtual void Clear()
        {
            foreach (GoObject o in CopyArray())
                if (o.Document == this) Remove(o);
        }

        /// <summary>Adds a copy of obj with its Location at loc and returns the copy.</summary>
        public virtual GoObject AddCopy(GoObject obj, PointF loc)
        {
            if (obj == null) return null;
            GoObject c = obj.Copy();
            c.Location = loc;
            Add(c);
            return c;
        }

        /// <summary>Every top-level object of all layers, back to front.</summary>
        public GoObject[] CopyArray()
        {
            List<GoObject> all = new List<GoObject>();
            foreach (GoLayer l in myLayers) all.AddRange(l.CopyArray());
            return all.ToArray();
        }

        /// <summary>Every top-level object, layer by layer, back to front (a snapshot).</summary>
        public GoLayerCollectionObjectEnumerator GetEnumerator()
        {
            return new GoLayerCollectionObjectEnumerator(CopyArray());
        }

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>The union of the bounds of all visible objects; empty when there are none.</summary>
        internal RectangleF ComputeBounds()
        {
            bool any = false;
            RectangleF r = RectangleF.Empty;
            foreach (GoObject o in this)
            {
                if (!o.CanView()) continue;
                r = any ? RectangleF.Union(r, o.Bounds) : o.Bounds;
                any = true;
            }
            return r;
        }

        /// <summary>
        /// Adds copies of the objects, moved by offset, and returns the copies. Links are copied
        /// only with both their ports.
        /// </summary>
        internal IGoCollection CopyFromCollection(IGoCollection coll, bool copyableOnly, SizeF offset)
        {
            GoCopyDictionary env = new GoCopyDictionary();
            GoCollection result = new GoCollection();
            List<GoObject> links = new List<GoObject>();
            foreach (GoObject o in coll)
            {
                GoObject top = o.TopLevelObject;
                if (copyableOnly && !top.CanCopy()) continue;
                if (top is IGoLink) { links.Add(top); continue; }
                if (env.Contains(top)) continue;
                GoObject c = env.Copy(top);
                c.Position = new PointF(c.Position.X + offset.Width, c.Position.Y + offset.Height);
                Add(c);
                result.Add(c);
            }
            foreach (GoObject l in links)
            {
                IGoLink link = (IGoLink)l;
                if (link.FromPort == null || link.ToPort == null) continue;
                if (env[link.FromPort.GoObject] == null || env[link.ToPort.GoObject] == null) continue;
                GoObject c = env.Copy(l);
                Add(c);
                result.Add(c);
            }
            return result;
        }

        // ---- views ----

        internal void AddView(GoView v)
        {
            if (myViews == null) myViews = new List<GoView>();
            if (!myViews.Contains(v)) myViews.Add(v);
        }

        internal void RemoveView(GoView v)
        {
            if (myViews != null) myViews.Remove(v);
        }

        internal GoView[] Views
        {
            get { return myViews == null ? new GoView[0] : myViews.ToArray(); }
        }

        /// <summary>Repaints every view showing this document.</summary>
        public void UpdateViews()
        {
            foreach (GoView v in Views) v.Invalidate();
        }

        public void InvalidateViews()
        {
            UpdateViews();
        }

        // ---- changes ----

        /// <summary>
        /// Announces a change to the Changed handlers and to the undo manager (unless
        /// SkipsUndoManager), and marks the document modified.
        /// </summary>
        public virtual void RaiseChanged(int hint, int subhint, object obj, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            GoChangedEventArgs e = new GoChangedEventArgs(this, hint, subhint, obj, oldI, oldVal, oldRect, newI, newVal, newRect);
            if (hint != ChangedModified) IsModified = true;
            OnChanged(e);
        }

        protected virtual void OnChanged(GoChangedEventArgs e)
        {
            GoUndoManager um = UndoManager;
            if (um != null && !mySkipsUndoManager) um.DocumentChanged(this, e);
            if (myChanged != null) myChanged(this, e);
        }

        /// <summary>Puts back the old (undo) or new (redo) state of a change.</summary>
        public virtual void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.Hint)
            {
                case GoLayer.InsertedObject:
                case GoLayer.RemovedObject:
                {
                    GoLayer layer = (e.OldValue as GoLayer) ?? DefaultLayer;
                    GoObject obj = e.GoObject;
                    if (obj == null) return;
                    bool add = (e.Hint == GoLayer.InsertedObject) != undo;
                    if (add) layer.Add(obj); else layer.Remove(obj);
                    return;
                }
                case GoLayer.ChangedObject:
                    if (e.GoObject != null) e.GoObject.ChangeValue(e, undo);
                    return;
                case ChangedName:
                    Name = (string)e.GetValue(undo);
                    return;
            }
        }

        // ---- undo ----

        public virtual GoUndoManager UndoManager
        {
            get { return myUndoManager; }
            set
            {
                if (myUndoManager == value) return;
                if (myUndoManager != null) myUndoManager.RemoveDocument(this);
                myUndoManager = value;
                if (value != null) value.AddDocument(this);
            }
        }

        /// <summary>True while the undo manager is putting back an edit.</summary>
        public bool IsUndoing { get { return UndoManager != null && UndoManager.IsUndoing; } }

        public virtual bool CanUndo()
        {
            return UndoManager != null && UndoManager.CanUndo();
        }

        public virtual bool CanRedo()
        {
            return UndoManager != null && UndoManager.CanRedo();
        }

        public virtual void Undo()
        {
            if (UndoManager != null) UndoManager.Undo();
            UpdateViews();
        }

        public virtual void Redo()
        {
            if (UndoManager != null) UndoManager.Redo();
            UpdateViews();
        }

        public virtual bool StartTransaction()
        {
            return UndoManager != null && UndoManager.StartTransaction();
        }

        public virtual bool FinishTransaction(string tname)
        {
            return UndoManager != null && UndoManager.FinishTransaction(tname);
        }

        internal bool AbortTransaction()
        {
            return UndoManager != null && UndoManager.AbortTransaction();
        }
    }

    /// <summary>
    /// An ordered list of top-level objects, painted back to front. A layer belongs to a
    /// document or, for handles and other view-only objects, to a view.
    /// </summary>
    [Serializable]
    public class GoLayer : IEnumerable<GoObject>
    {
        // Hints the document raises for its objects; the designer's handlers test these numbers.
        internal const int ChangedObject = 901;
        public const int InsertedObject = 902;
        public const int RemovedObject = 903;

        private readonly List<GoObject> myObjects = new List<GoObject>();
        private readonly GoDocument myDocument;
        [NonSerialized] private readonly GoView myView;

        internal GoLayer(GoDocument doc, GoView view)
        {
            myDocument = doc;
            myView = view;
        }

        public GoDocument Document { get { return myDocument; } }
        internal GoView View { get { return myView; } }

        public int Count { get { return myObjects.Count; } }

        public bool Contains(GoObject obj)
        {
            return obj != null && obj.IsTopLevel && obj.Layer == this;
        }

        /// <summary>Puts a top-level object at the front of this layer, taking it out of any group or other layer.</summary>
        public virtual void Add(GoObject obj)
        {
            if (obj == null || Contains(obj)) return;
            obj.DetachFor(myDocument);
            myObjects.Add(obj);
            obj.SetLayer(this);
            if (myDocument != null)
            {
                myDocument.OnObjectEntered(obj);
                myDocument.RaiseChanged(InsertedObject, 0, obj, 0, this, obj.Bounds, myObjects.Count - 1, this, obj.Bounds);
            }
            else if (myView != null) myView.Invalidate();
        }

        public virtual void Remove(GoObject obj)
        {
            if (obj == null) return;
            if (!Contains(obj))
            {
                if (obj.Parent != null && obj.Layer == this) obj.Parent.Remove(obj);
                return;
            }
            Detach(obj, true);
        }

        /// <summary>Takes a top-level object out; with dropLinks (it leaves the document) the links at its ports go too.</summary>
        internal void Detach(GoObject obj, bool dropLinks)
        {
            if (!Contains(obj)) return;
            if (myDocument != null)
            {
                if (dropLinks) RemoveLinksOf(myDocument, obj);
                foreach (GoView v in myDocument.Views) v.OnObjectRemoved(obj);
            }
            int index = myObjects.IndexOf(obj);
            myObjects.RemoveAt(index);
            obj.SetLayer(null);
            if (myDocument != null)
                myDocument.RaiseChanged(RemovedObject, 0, obj, index, this, obj.Bounds, 0, this, obj.Bounds);
            else if (myView != null) myView.Invalidate();
        }

        /// <summary>Removing a node (or a port) from a document removes the links at its ports too.</summary>
        internal static void RemoveLinksOf(GoDocument doc, GoObject obj)
        {
            if (obj is IGoLink) return;
            List<GoObject> links = new List<GoObject>();
            CollectPortLinks(obj, links);
            foreach (GoObject l in links)
                if (l.Document == doc) doc.Remove(l);
        }

        private static void CollectPortLinks(GoObject o, List<GoObject> links)
        {
            IGoPort p = o as IGoPort;
            if (p != null)
                foreach (IGoLink l in p.Links)
                    if (!links.Contains(l.GoObject)) links.Add(l.GoObject);
            GoGroup g = o as GoGroup;
            if (g != null)
                foreach (GoObject c in g) CollectPortLinks(c, links);
        }

        /// <summary>Moves a top-level object in front of (front) or behind all others in the layer.</summary>
        public void MoveToFront(GoObject obj, bool front)
        {
            if (!Contains(obj)) return;
            myObjects.Remove(obj);
            if (front) myObjects.Add(obj); else myObjects.Insert(0, obj);
            if (myDocument != null) myDocument.UpdateViews();
            else if (myView != null) myView.Invalidate();
        }

        /// <summary>Puts a top-level object of this layer just in front of dest (painted after it); with no dest, first (at the back).</summary>
        public void MoveAfter(GoObject dest, GoObject obj)
        {
            if (!Contains(obj) || obj == dest) return;
            myObjects.Remove(obj);
            int i = dest != null && Contains(dest) ? myObjects.IndexOf(dest) + 1 : 0;
            myObjects.Insert(i, obj);
            if (myDocument != null) myDocument.UpdateViews();
            else if (myView != null) myView.Invalidate();
        }

        public GoObject[] CopyArray()
        {
            return myObjects.ToArray();
        }

        public GoCollectionEnumerator GetEnumerator()
        {
            return new GoCollectionEnumerator(myObjects.ToArray());
        }

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Paints the visible objects that reach into the clip rectangle (document coordinates).</summary>
        internal void Paint(System.Drawing.Graphics g, GoView view, RectangleF clipRect)
        {
            foreach (GoObject o in myObjects.ToArray())
            {
                // A control object always places (or hides) its control, even when out of sight.
                if (o is GoControl) { o.Paint(g, view); continue; }
                if (!o.Visible) continue;
                if (!o.ExpandPaintBounds(o.Bounds, view).IntersectsWith(clipRect)) continue;
                o.Paint(g, view);
            }
        }

        /// <summary>The front-most object at the point: a group's innermost child that contains it.</summary>
        internal GoObject PickObject(PointF p, bool selectableOnly)
        {
            for (int i = myObjects.Count - 1; i >= 0; i--)
            {
                GoObject o = myObjects[i];
                if (!o.Visible) continue;
                GoGroup g = o as GoGroup;
                if (g != null)
                {
                    GoObject inner = g.PickObject(p, false);
                    if (inner == null) continue;
                    if (!selectableOnly) return inner;
                    for (GoObject s = inner; s != null; s = s.Parent)
                        if (s.CanSelect()) return s;
                    continue;
                }
                if (o.ContainsPoint(p) && (!selectableOnly || o.CanSelect())) return o;
            }
            return null;
        }
    }

    /// <summary>The ordered layers of a document, back to front.</summary>
    [Serializable]
    public class GoLayerCollection : IEnumerable<GoLayer>
    {
        private readonly List<GoLayer> myLayers = new List<GoLayer>();
        private readonly GoDocument myDocument;
        private readonly GoLayer myDefault;

        internal GoLayerCollection(GoDocument doc)
        {
            myDocument = doc;
            myDefault = new GoLayer(doc, null);
            myLayers.Add(myDefault);
        }

        public GoLayer Default { get { return myDefault; } }

        public GoLayer CreateNewLayerBefore(GoLayer dest)
        {
            GoLayer l = new GoLayer(myDocument, null);
            int i = dest == null ? 0 : myLayers.IndexOf(dest);
            myLayers.Insert(Math.Max(0, i), l);
            return l;
        }

        /// <summary>Puts moving just behind dest (painted before it).</summary>
        public void MoveBefore(GoLayer dest, GoLayer moving)
        {
            if (moving == null || moving == dest || !myLayers.Contains(moving)) return;
            myLayers.Remove(moving);
            int i = dest == null ? 0 : myLayers.IndexOf(dest);
            myLayers.Insert(Math.Max(0, i), moving);
            myDocument.UpdateViews();
        }

        public IEnumerator<GoLayer> GetEnumerator() { return new List<GoLayer>(myLayers).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// One change of a document or of one of its objects; also the undoable edit that puts the
    /// old or new value back.
    /// </summary>
    public class GoChangedEventArgs : EventArgs, IGoUndoableEdit
    {
        internal GoChangedEventArgs(GoDocument doc, int hint, int subhint, object obj, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            Document = doc;
            Hint = hint;
            SubHint = subhint;
            Object = obj;
            OldInt = oldI;
            OldValue = oldVal;
            OldRect = oldRect;
            NewInt = newI;
            NewValue = newVal;
            NewRect = newRect;
        }

        internal GoChangedEventArgs(GoChangedEventArgs e)
            : this(e.Document, e.Hint, e.SubHint, e.Object, e.OldInt, e.OldValue, e.OldRect, e.NewInt, e.NewValue, e.NewRect)
        {
        }

        public GoDocument Document { get; private set; }
        public int Hint { get; set; }
        public int SubHint { get; set; }
        public object Object { get; set; }
        public GoObject GoObject { get { return Object as GoObject; } }
        internal int OldInt { get; set; }
        public object OldValue { get; set; }
        internal RectangleF OldRect { get; set; }
        internal int NewInt { get; set; }
        public object NewValue { get; set; }
        internal RectangleF NewRect { get; set; }

        public object GetValue(bool undo) { return undo ? OldValue : NewValue; }
        public int GetInt(bool undo) { return undo ? OldInt : NewInt; }
        internal RectangleF GetRect(bool undo) { return undo ? OldRect : NewRect; }

        public string PresentationName
        {
            get { return "Change " + Hint + "." + SubHint; }
        }

        public bool CanUndo() { return Document != null; }
        public bool CanRedo() { return Document != null; }

        public void Undo()
        {
            if (Document != null) Document.ChangeValue(this, true);
        }

        public void Redo()
        {
            if (Document != null) Document.ChangeValue(this, false);
        }

        /// <summary>Forgets the change; undoing or redoing it afterwards does nothing.</summary>
        public void Clear()
        {
            Document = null;
            Object = null;
            OldValue = null;
            NewValue = null;
        }

        public override string ToString()
        {
            return PresentationName + " " + Object;
        }
    }

    /// <summary>A set of objects, kept in the order they were added.</summary>
    public interface IGoCollection : IEnumerable<GoObject>
    {
        int Count { get; }
        bool IsEmpty { get; }
        void Add(GoObject obj);
        void Remove(GoObject obj);
        bool Contains(GoObject obj);
        void Clear();
        GoObject[] CopyArray();
        new GoCollectionEnumerator GetEnumerator();
    }

    [Serializable]
    public class GoCollection : IGoCollection
    {
        private readonly List<GoObject> myItems = new List<GoObject>();

        public GoCollection()
        {
        }

        public virtual int Count { get { return myItems.Count; } }
        public virtual bool IsEmpty { get { return myItems.Count == 0; } }

        public virtual void Add(GoObject obj)
        {
            if (obj != null && !myItems.Contains(obj)) myItems.Add(obj);
        }

        public virtual void Remove(GoObject obj)
        {
            myItems.Remove(obj);
        }

        public virtual bool Contains(GoObject obj)
        {
            return obj != null && myItems.Contains(obj);
        }

        public virtual void Clear()
        {
            myItems.Clear();
        }

        internal void AddRange(IEnumerable<GoObject> objs)
        {
            foreach (GoObject o in objs) Add(o);
        }

        public GoObject[] CopyArray()
        {
            return myItems.ToArray();
        }

        public GoCollectionEnumerator GetEnumerator()
        {
            return new GoCollectionEnumerator(myItems.ToArray());
        }

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal List<GoObject> Items { get { return myItems; } }
    }

    /// <summary>
    /// Walks a snapshot of objects, so the collection may change during the walk; it can also be
    /// used directly in foreach.
    /// </summary>
    public class GoCollectionEnumerator : IEnumerator<GoObject>, IEnumerable<GoObject>
    {
        private readonly GoObject[] myItems;
        private int myIndex = -1;

        internal GoCollectionEnumerator(GoObject[] items)
        {
            myItems = items ?? new GoObject[0];
        }

        public GoObject Current
        {
            get { return myIndex >= 0 && myIndex < myItems.Length ? myItems[myIndex] : null; }
        }

        object IEnumerator.Current { get { return Current; } }

        public bool MoveNext()
        {
            if (myIndex < myItems.Length) myIndex++;
            return myIndex < myItems.Length;
        }

        public void Reset()
        {
            myIndex = -1;
        }

        public void Dispose()
        {
        }

        public GoCollectionEnumerator GetEnumerator()
        {
            GoCollectionEnumerator e = (GoCollectionEnumerator)MemberwiseClone();
            e.myIndex = -1;
            return e;
        }

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Walks the top-level objects of all layers of a document.</summary>
    public class GoLayerCollectionObjectEnumerator : GoCollectionEnumerator
    {
        internal GoLayerCollectionObjectEnumerator(GoObject[] items) : base(items)
        {
        }

        public new GoLayerCollectionObjectEnumerator GetEnumerator()
        {
            GoLayerCollectionObjectEnumerator e = (GoLayerCollectionObjectEnumerator)MemberwiseClone();
            e.Reset();
            return e;
        }
    }
}
