// Stands in for the GoDiagram library's GoOverview: a small view that shows the whole document of
// another view and the part of it on screen, written from the designer's calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    /// <summary>
    /// Shows Observed's document scaled to fit, with a rectangle around the area Observed shows;
    /// clicking or dragging moves that area.
    /// </summary>
    public class GoOverview : GoView
    {
        private GoView myObserved;
        private bool myDragging;

        public GoOverview()
        {
            AllowSelect = AllowMove = AllowResize = AllowDelete = AllowCopy = AllowEdit = AllowLink = AllowInsert = false;
            AllowDrop = false;
        }

        public GoView Observed
        {
            get { return myObserved; }
            set
            {
                if (myObserved == value) return;
                if (myObserved != null) myObserved.PropertyChanged -= ObservedChanged;
                myObserved = value;
                if (value != null)
                {
                    value.PropertyChanged += ObservedChanged;
                    Document = value.Document;
                }
                Fit();
            }
        }

        private void ObservedChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Document") Document = myObserved.Document;
            Fit();
        }

        protected override void OnDocumentChanged(object sender, GoChangedEventArgs e)
        {
            base.OnDocumentChanged(sender, e);
            if (e.Hint == GoLayer.InsertedObject || e.Hint == GoLayer.RemovedObject || e.SubHint == GoObject.ChangedBounds) Fit();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Fit();
        }

        /// <summary>Scales so the document and the observed area both fit.</summary>
        private void Fit()
        {
            if (myObserved == null || ClientSize.Width <= 0 || ClientSize.Height <= 0) return;
            RectangleF b = RectangleF.Union(Document.ComputeBounds(), myObserved.DocExtent);
            if (b.Width <= 0 || b.Height <= 0) return;
            b.Inflate(5, 5);
            DocScale = Math.Min(ClientSize.Width / b.Width, ClientSize.Height / b.Height);
            DocPosition = b.Location;
            Invalidate();
        }

        /// <summary>
        /// The observed area is only painted here and moved through the mouse handlers below,
        /// whereas the library's GoOverview shows it as a separate, draggable overview rectangle
        /// object.
        /// </summary>
        protected override void PaintObjects(bool doc, bool view, Graphics g, RectangleF clipRect)
        {
            base.PaintObjects(doc, false, g, clipRect);
            if (myObserved == null) return;
            RectangleF r = myObserved.DocExtent;
            using (Pen p = new Pen(Color.Magenta, 2 / DocScale))
                g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
        }

        private void CenterObservedAt(Point viewPoint)
        {
            PointF p = ConvertViewToDoc(viewPoint);
            SizeF s = myObserved.DocExtent.Size;
            myObserved.DocPosition = new PointF(p.X - s.Width / 2, p.Y - s.Height / 2);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (myObserved == null || e.Button != MouseButtons.Left) return;
            myDragging = true;
            CenterObservedAt(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (myDragging) CenterObservedAt(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            myDragging = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && myObserved != null) myObserved.PropertyChanged -= ObservedChanged;
            base.Dispose(disposing);
        }
    }
}
