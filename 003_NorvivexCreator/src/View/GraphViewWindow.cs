/*
 * Base MDI child form that shows a GraphView over a GraphDoc. A subclass picks the view type in
 * InitializeView; InitializeComponent then docks that view and sets up its snapping dot grid, so
 * the two must be called in that order. Save, SaveAs, Reload and Open move .csp files through
 * GraphDoc.Store and GraphDoc.Load and record each file in the recent-file list. Several windows
 * can share one document: FindWindows finds them, and the save prompt and document removal happen
 * only when the last such window closes. The device queries list the AbstractNode objects at the
 * document's top level, filtered by type.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using System.Windows.Forms;

using Northwoods.Go;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.View
{
	/// <summary>
	/// Summary for GraphViewWindow.
	/// </summary>
	public class GraphViewWindow : System.Windows.Forms.Form
	{
		public GraphView myView;
		/// <summary>
		/// One cell is 10 by 10 document units. GridSnapDrag Jump makes dragged objects snap to it.
		/// </summary>
		private static float GRID_CELL_SIZE = 10;
		
		public GraphViewWindow Form {
			get { return this; }
		}

		private System.ComponentModel.Container components = null;
		public bool fSystemMute = false;

		// Constructor
		public GraphViewWindow() 
		{
			// The icon is read from IDEForm's resources, so graph windows carry the main form's
			// icon.
			ResourceManager resources = new ResourceManager(typeof(IDEForm));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//overwriten by child class
		public virtual void InitializeView()
		{
			// Subclasses override this to put a different view in myView. InitializeComponent
			// dereferences myView, so it must come after this call.
			myView = new GraphView();
		}

		/// <summary>The key handler of the window; a window with keys of its own overrides it.</summary>
		public virtual System.Windows.Forms.KeyEventHandler KeyPressHandler
		{
			get { return null; }
			set { }
		}

		/// <summary>The mouse moved over the view; a window that shows the cursor position overrides it.</summary>
		public virtual void View_MouseMove(object sender, MouseEventArgs e)
		{
		}

		/// <summary>Shows the cursor position where the window has room for it.</summary>
		public virtual void TellDrawingCursor(string msg)
		{
		}

		public void InitializeComponent()
		{
			this.SuspendLayout();

			this.myView.AllowDrop = true;
			this.myView.BackColor = Color.White;
			this.myView.Dock = DockStyle.Fill;
			this.myView.Name = "myView";
			this.myView.Size = new Size(472, 301);
			this.myView.TabIndex = 0;
			this.myView.Text = "Graph View";
			this.myView.GridStyle = GoViewGridStyle.Dot;
			this.myView.GridColor = Color.FromArgb(100, 0, 200); 
			this.myView.GridPenWidth = 1.0f;
			this.myView.GridCellSize = new SizeF(GRID_CELL_SIZE, GRID_CELL_SIZE);
			this.myView.GridSnapDrag = GoViewSnapStyle.Jump;

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new Size(472, 301);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.myView});
			this.Name = "GraphViewWindow";
			this.Text = "Graph View Child Window";
			this.ResumeLayout(false);
			this.Form.Controls.Add(this.myView);
		}

		public GraphView View
		{
			get { return this.myView; }
		}
		
		public GraphDoc Doc 
		{
			get { return this.myView.Doc; }
		}
		
		// If the document is modified, ask if user wants to save when closing the window,
		// but only if all views of this document are being closed
		// Keep the document if there are other windows for the document
		protected override void OnLeave(EventArgs evt)
		{
			base.OnLeave(evt);
			// Ends any edit still in progress in the view when focus leaves the window.
			this.View.DoEndEdit();
		}

		protected override void OnClosing(CancelEventArgs evt)
		{
			base.OnClosing(evt);
			if (this.Doc.IsModified)
			{
				// This window is still an MDI child while closing, so a count of one means it is
				// the last view of the document. Cancel keeps the window open, Yes saves and
				// cancels the close if saving fails, and No closes without saving.
				IList list = FindWindows(this.MdiParent, this.Doc);
				if (list.Count <= 1)
				{
					String msg = "Save modified graph?\r\n" + this.Doc.Name;
					if (this.Doc.Location != "")
						msg = msg + "\r\n(" + this.Doc.Location + ") ";
					DialogResult res = MessageBox.Show(this.MdiParent, msg, "Closing Modified Graph", MessageBoxButtons.YesNoCancel);
					if (res == DialogResult.Cancel)
					{
						evt.Cancel = true;
						return;
					}
					else if (res == DialogResult.Yes)
					{
						if (!this.Save())
							evt.Cancel = true;
					}
				}
			}
		}

		protected override void OnClosed(EventArgs evt)
		{
			base.OnClosed(evt);

			IList list = FindWindows(this.MdiParent, this.Doc);
			// This is the same last-window test; the document is then removed from GraphDoc's
			// lookup by its location.
			if (list.Count <= 1)
			{
				GraphDoc.RemoveDocument(this.Doc.Location);
			}

			// nothing's selected if there are no windows
			int count = this.MdiParent.MdiChildren.Length;
			// One or no remaining MDI children means nothing is left to show properties for, so
			// the properties view is cleared.
			if (count <= 1)  
				IDEForm.App.SetPropertiesView(null);
		}

		// saving the graph to its file
		public virtual bool Save()
		{
			String s = this.Doc.Location;
			// A document with no location or marked read-only goes to SaveAs instead.
			// FileMode.Create overwrites an existing file. Errors are shown and return false, and
			// the stream is closed in every case.
			if (s != "" && !this.Doc.IsReadOnly)
			{
				FileStream fs = null;
				try
				{
					fs = File.Open(s, FileMode.Create);
					Doc.Store(fs, s);

					// Add the file to recent file list
					Registry.AddRecentFile(s);

				}
				catch (Exception e)
				{
					MessageBox.Show(this, e.Message, "Error saving graph as a file");
					return false;
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}
				return true;
			}
			return SaveAs();  // ask for filename to save with
		}

		// saving as another file
		public virtual bool SaveAs()
		{
			bool r = false;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.RestoreDirectory = true;
			dlg.Filter = "ProjectFiles (*.csp)|*.csp";
			// The suggested name comes from the main form. Cancelling the dialog returns false
			// without writing anything.
			dlg.FileName = AppMain.GetMainForm().GetFileTitle();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string filename = dlg.FileName;
				FileStream fs = null;

				try
				{
					fs = File.Open(filename, FileMode.Create);
					Doc.Store(fs, filename);

					// Add the file to recent file list
					Registry.AddRecentFile(filename);
				}
				catch (Exception e)
				{
					MessageBox.Show(this, e.Message, "Error saving graph as a file");
					System.Console.WriteLine("ERROR SaveAs");
					System.Console.WriteLine(e.StackTrace);
					return false;
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}
				r = true;
			}
			return r;
		}

		// reloads the graph into the view
		public virtual bool Reload()
		{
			String s = this.Doc.Location;
			// An empty location returns true and changes nothing. The file is added to the recent
			// list before it is parsed.
			if (s != "")
			{
				FileStream fs = File.OpenRead(s);
				// Add the file to recent file list
				Registry.AddRecentFile(s);

				GraphDoc oldDoc = this.View.Doc;
				GraphDoc newDoc = null;
				try
				{
					newDoc = GraphDoc.Load(fs, s);
				}
				catch(Exception e)
				{
					MessageBox.Show(this, e.Message, "Error reading graph from a file");
					return false;
				}
				finally
				{
					fs.Close();
				}

				// Every window viewing the old document is pointed at the new one, so all views of
				// the file switch together. If Load returns null, nothing changes and true is
				// still returned.
				if(newDoc != null) {
					IList list = FindWindows(this.MdiParent, oldDoc);
					foreach(object ob in list) {
						GraphViewWindow w = ob as GraphViewWindow;
						if(w != null)
							w.View.Document = newDoc;
					}
				}
			}
			return true;
		}
		
		public static GraphViewWindow Open(Form mdiparent)
		{
            OpenFileDialog dlg = new OpenFileDialog();
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string filename = dlg.FileName;
				// An already-open file is not loaded twice: its first window is reloaded and
				// returned. If the document exists but no window shows it, the method returns
				// null.
				GraphDoc doc = GraphDoc.FindDocument(filename);
				if (doc != null)
				{
					IList list = GraphViewWindow.FindWindows(mdiparent, doc);
					if (list.Count > 0)
					{
						GraphViewWindow w = list[0] as GraphViewWindow;
						if (w.Reload())
						{
							w.Show();
							w.Activate();
						}
						return w;
					}
				}
				else
				{
					Stream s = dlg.OpenFile();
					if (s != null)
					{
						GraphDoc newdoc = null;
						try
						{
							newdoc = GraphDoc.Load(s, filename);
						}
						catch (Exception e)
						{
							MessageBox.Show(mdiparent, e.Message, "Error reading graph from a file");
						}
						finally
						{
							// The recent-file entry is added in finally, so it is recorded even
							// when loading fails.
							s.Close();

							// Add the file to recent file list
							Registry.AddRecentFile(dlg.FileName);
						}

						if (newdoc != null)
						{
							// A newly opened file always gets a plain GraphViewWindow, set up by
							// InitializeView and then InitializeComponent.
							GraphViewWindow newwin = new GraphViewWindow();
							newwin.InitializeView();
							newwin.InitializeComponent();
							newwin.MdiParent = mdiparent;
							newwin.View.Document = newdoc;
							newwin.Show();
							newwin.Activate();
							return newwin;
						}
					}
				}
			}
			return null;
		}

		// Find all MDI child windows viewing a given Document
		public static IList FindWindows(Form mdiparent, GraphDoc doc)
		{
			ArrayList list = new ArrayList();
			Form[] forms = mdiparent.MdiChildren;
			foreach (Form f in forms)
			{
				GraphViewWindow w = f as GraphViewWindow;
				// Documents are compared by reference, so only windows holding the same GraphDoc
				// instance match.
				if (w != null && w.Doc == doc)
					list.Add(w);
			}
			return list;
		}

		public void HighlightObject(int partID) 
		{
			// Only the first top-level AbstractNode with a matching PartID is selected. If none
			// matches, the selection stays empty.
			this.View.Selection.Clear();
			foreach(GoObject o in this.Doc) {
				if(o is AbstractNode) {
					AbstractNode node = o as AbstractNode;
					if(node.PartID == partID) {
						this.View.Selection.Add(node);
						break;
					}
				}
			}
		}
		
		public virtual void ShowProjectInfo() {
			ProjectInfoForm infoForm = new ProjectInfoForm();
			infoForm.ShowDialog(IDEForm.App);
		}
		
		public ESP GetMainESP() {
			AbstractNode[] esps = this.GetDevicesList(typeof(ESP));
			// Returns the first ESP in document order whose IsMainESP is set, or null if there is
			// none.
			foreach(ESP esp in esps) {
				if(esp.IsMainESP)
					return esp;
			}
			return null;
		}

		public AbstractNode[] GetDevicesList() {
			ArrayList ret = new ArrayList();
			foreach(GoObject o in this.Doc) {
				AbstractNode ent = o as AbstractNode;
				if(ent != null)
					ret.Add(ent);
			}
			return (AbstractNode[])ret.ToArray(typeof(AbstractNode));
		}
		
		public AbstractNode[] GetDevicesList(Type ofType) {
			if(ofType == null)
				return GetDevicesList();
			ArrayList ret = new ArrayList();
			foreach(GoObject o in this.Doc) {
				AbstractNode ent = o as AbstractNode;
				if(ent != null) {
					// A node matches when it has exactly the given type or derives from it.
					// Passing an interface type matches no node, because IsSubclassOf is false for
					// interfaces.
					if(ent.GetType() == ofType || ent.GetType().IsSubclassOf(ofType))
						ret.Add((AbstractNode)o);
				}
			}
			return (AbstractNode[])ret.ToArray(typeof(AbstractNode));
		}
		
		public AbstractNode[] GetAllSPModules() {
			ArrayList ret = new ArrayList();
			AbstractNode[] esps = this.GetDevicesList(typeof(ESP));
			// The SP module nodes of all ESPs are joined together, in ESP document order.
			foreach(ESP esp in esps) {
				AbstractNode[] sps = esp.GetSpModuleNodes();
				ret.AddRange(sps);
			}
			return (AbstractNode[])ret.ToArray(typeof(AbstractNode));
		}
	}
}
