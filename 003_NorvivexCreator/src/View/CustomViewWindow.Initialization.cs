/*
 * Child window that hosts a CustomView in place of a plain GraphView. The constructor runs
 * InitializeView first, then this class's own designer InitializeComponent, then InitializeExtra.
 * Because this class declares its own InitializeComponent, the call here uses that method (size
 * and icon) and not the base class's view-layout method of the same name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Northwoods.Go;

namespace Norvivex.Creator.View
{
	/// <summary>
	/// Summary description for CustomViewWindow.
	/// </summary>
	public partial class CustomViewWindow : GraphViewWindow
	{
		private System.ComponentModel.IContainer components = null;
		
		public CustomViewWindow() 
		{
            InitializeView();
            InitializeComponent();
            InitializeExtra();

			this.View.fProject = true;
			
			// Turning the undo manager off around the rename keeps the document name from becoming
			// an undoable edit.
			Doc.SkipsUndoManager = true;
			Doc.Name = "Custom Control";
			Doc.SkipsUndoManager = false;

			this.DragDrop += new DragEventHandler(this.CustomView_DragDrop);
			this.DragEnter += new DragEventHandler(this.CustomView_DragDrop);
			this.View.SelectionCopied += new EventHandler(View_SelectionCopied);
			this.View.SelectionDeleted += new EventHandler(View_SelectionCopied);
		}
		
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public override void InitializeView() 
		{
            // Must run first in the constructor: Doc reads myView.Doc, so the lines after it need
            // myView to exist.
            myView = new CustomView();
		}
		
		private void CustomView_DragDrop(object sender, DragEventArgs e) {
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(CustomViewWindow));
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CustomViewWindow";
		}
		#endregion
		
		private void View_SelectionCopied(object sender, EventArgs e)
		{
		}

	}
}
