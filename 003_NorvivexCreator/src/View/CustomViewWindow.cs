using System.Windows.Forms;
using System.Drawing;
using Northwoods.Go;
using System.Runtime.Serialization;   // SerializationInfo, StreamingContext
using Norvivex.Creator.General;
using Norvivex.Creator.Customs;

namespace Norvivex.Creator.View
{
	public partial class CustomViewWindow : GraphViewWindow
	{
		
		/// <summary>
		/// 一応public同士としてフィールドを使用していますが
		/// KeyDownイベントからView.XXみたいな使い方をされたくないんで
		/// set/get作っておいた方がよいかと。
		/// </summary>
		public override System.Windows.Forms.KeyEventHandler KeyPressHandler
		{
			get { return keypress; }
			set { keypress = value; }
		} 

		private System.Windows.Forms.KeyEventHandler keypress = null;
		// used for reporting cursor position to UI
		private int mouseX;
		private int mouseY;

		// create and initialize the GoView within the GraphViewWindow
		private void InitializeExtra()
		{
			// 地味に重要
			View.FixView = true;

			// Solid white, fully opaque.
			this.View.BackColor = Color.FromArgb(255,255,255,255);

			this.KeyPreview = true;
			// TopMost keeps this window above other windows in the application.
			this.TopMost = true;
		} 
		
		// set the view's selection to contain only this object
		public void SelectOnly(GoObject obj)
		{
			GoSelection s = View.Selection;
			s.Clear();
			s.Extend(obj);
			// After Clear and Extend the selection holds only obj, so at most one object is shown.
			foreach(GoObject o in s)
			{
				CustomControl customCtrl = o as CustomControl;
				if(customCtrl != null)
				{
					IDEForm.App.PropertiesPanel.ShowManagedObject(customCtrl);
				}
			}

			this.Show();
			this.BringToFront();
			this.Activate();
		}

		#region Override methods
		
		public override void View_MouseMove(object sender, MouseEventArgs e)
		{
			// Position relative to the document origin, not the window, so the cursor readout
			// follows scrolling.
			this.mouseX = e.X - this.View.Origin.X;
			this.mouseY = e.Y - this.View.Origin.Y;

			TellDrawingCursor(this.mouseX + ", " + this.mouseY);
		}


		public override void TellDrawingCursor(string msg)
		{
		}

		#endregion
	}
}
