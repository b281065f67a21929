// Stands in for the GoDiagram library's printing members of GoView (Print, PrintPreview,
// PrintShowDialog, PrintPreviewShowDialog, PrintDocumentPage, PrintDecoration), written from
// the designer's calls over System.Drawing.Printing.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public partial class GoView
    {
        private int myPrintPage;
        private readonly System.Collections.Generic.HashSet<PrintDocument> myPrintDocuments = new System.Collections.Generic.HashSet<PrintDocument>();

        /// <summary>Printer units (hundredths of an inch) per document unit; 1 prints at screen size.</summary>
        private const float PrintScale = 1f;

        private PrintDocument MakePrintDocument()
        {
            PrintDocument pd = new PrintDocument();
            pd.DocumentName = Document.Name;
            pd.PrintPage += PrintDocumentPage;
            return pd;
        }

        /// <summary>Asks for a printer and prints the document over as many pages as it needs.</summary>
        public virtual void Print()
        {
            using (PrintDocument pd = MakePrintDocument())
                if (PrintShowDialog(pd) != DialogResult.Cancel) pd.Print();
        }

        public virtual void PrintPreview()
        {
            using (PrintDocument pd = MakePrintDocument())
                PrintPreviewShowDialog(pd);
        }

        protected virtual DialogResult PrintShowDialog(PrintDocument pd)
        {
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = pd;
                dlg.UseEXDialog = true;
                dlg.AllowSomePages = false;
                return dlg.ShowDialog(this);
            }
        }

        protected virtual void PrintPreviewShowDialog(PrintDocument pd)
        {
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                dlg.Document = pd;
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Prints one page: the document's bounds are cut into pages of the margin size at
        /// PrintScale, printed left to right then top to bottom, each followed by PrintDecoration.
        /// </summary>
        protected void PrintDocumentPage(object sender, PrintPageEventArgs e)
        {
            // Each print job (also one after a cancelled preview) starts again at the first page.
            PrintDocument pd = sender as PrintDocument;
            if (pd != null && myPrintDocuments.Add(pd)) pd.BeginPrint += (s, a) => myPrintPage = 0;

            RectangleF docBounds = Document.ComputeBounds();
            docBounds.Inflate(4, 4);
            Rectangle margins = e.MarginBounds;
            float scale = PrintScale;
            float pageW = margins.Width / scale, pageH = margins.Height / scale;
            int hmax = Math.Max(1, (int)Math.Ceiling(docBounds.Width / pageW));
            int vmax = Math.Max(1, (int)Math.Ceiling(docBounds.Height / pageH));
            int page = myPrintPage;
            int h = page % hmax, v = page / hmax;

            // Mono's printer graphics place text 100/72 too far from the page's corner, so a page
            // for the printer is drawn first on a bitmap of 300 dots an inch, as the preview draws it.
            Bitmap sheet = pd != null && !pd.PrintController.IsPreview ? new Bitmap(e.PageBounds.Width * 3, e.PageBounds.Height * 3) : null;
            sheet?.SetResolution(100, 100);
            Graphics g = sheet != null ? Graphics.FromImage(sheet) : e.Graphics;
            if (sheet != null)
            {
                g.Clear(Color.White);
                g.ScaleTransform(3, 3);
            }
            RectangleF area = new RectangleF(docBounds.X + h * pageW, docBounds.Y + v * pageH, pageW, pageH);
            var state = g.Save();
            g.SetClip(margins);
            g.TranslateTransform(margins.X, margins.Y);
            g.ScaleTransform(scale, scale);
            g.TranslateTransform(-area.X, -area.Y);
            IsPrinting = true;
            try
            {
                foreach (GoLayer l in Document.Layers) l.Paint(g, this, area);
            }
            finally
            {
                IsPrinting = false;
                g.Restore(state);
            }
            PrintDecoration(g, e, h, hmax, v, vmax);
            if (sheet != null)
            {
                g.Dispose();
                e.Graphics.DrawImage(sheet, e.PageBounds);
                sheet.Dispose();
            }

            myPrintPage++;
            e.HasMorePages = myPrintPage < hmax * vmax;
            if (!e.HasMorePages) myPrintPage = 0;
        }

        /// <summary>Draws the page's position ("page 2 of 4") under the bottom margin.</summary>
        protected virtual void PrintDecoration(Graphics g, PrintPageEventArgs e, int hpnum, int hpmax, int vpnum, int vpmax)
        {
            int total = hpmax * vpmax;
            if (total <= 1) return;
            string text = "page " + (vpnum * hpmax + hpnum + 1) + " of " + total;
            using (Font f = new Font(FontFamily.GenericSansSerif, 8f))
                g.DrawString(text, f, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Bottom + 4);
        }
    }
}
