/*
 * Shows a control panel in a window whose right-click menu is rebuilt each time it opens. The menu
 * has two fixed entries, Save and Name Panel, followed by whatever items the panel object adds.
 * Save asks for an .xml path, has the panel write itself there, then reports the file to the model
 * facade. Name Panel renames both the panel and the window title. Any other item's text is kept as
 * the type of widget to place.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.CustomControlPanels;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// The window that shows a Control Panel.
	/// </summary>
	internal class CP_Form : Form
	{
		ContextMenuStrip	widgetContextMenuStrip; //contect menu
		CP_Object			panelObject;			//the cp that we represent
		string				widgetType;			//the widget we are putting on the Control Panel
		
		public CP_Form(CP_Object panelObj)
		{
			panelObject = panelObj;
			
			widgetContextMenuStrip = new ContextMenuStrip();
			widgetContextMenuStrip.Opening += new CancelEventHandler(wcms_Opening);
			widgetContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(wcms_ItemClicked);
			this.ContextMenuStrip = widgetContextMenuStrip;
		}
		
		private void wcms_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{	
			Control	widget = widgetContextMenuStrip.SourceControl; 
			
			// Clearing first stops items from an earlier opening from piling up, and adding the
			// fixed entries before LoadContextMenu keeps them at the top.
			widgetContextMenuStrip.Items.Clear();
			widgetContextMenuStrip.Items.Add("Save");
			widgetContextMenuStrip.Items.Add("Name Panel");
			panelObject.LoadContextMenu(widgetContextMenuStrip.Items);
		}

		private void wcms_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			Control	widget = widgetContextMenuStrip.SourceControl; 

			if ( e.ClickedItem == null) return;

			string menuItemText = e.ClickedItem.Text;
			// Items are told apart only by exact text, so a panel-supplied item whose text is
			// "Save" or "Name Panel" would land in these branches rather than become a widget
			// type.
			if ( menuItemText == "Save" ) {
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.Filter = "ControlPanelFiles (*.xml)|*.xml";
				
				DialogResult result = saveFileDialog.ShowDialog(this);
				// Cancelling the dialog leaves without saving or notifying the facade.
				if (result != DialogResult.OK) return;

				string fileName;
				fileName = saveFileDialog.FileName;
						
				panelObject.SavePanel(fileName);	
				// The facade is told only after SavePanel returns, so a save that throws is never
				// reported.
				Model_Facade.Instance.OnSkinSaved(fileName, panelObject);
			}
			else if ( menuItemText == "Name Panel" ) {
				RenameDialog dialog = new RenameDialog();
				dialog.SetOldName(this.Name);

				if (dialog.ShowDialog() == DialogResult.OK) {
					panelObject.Name = dialog.newName;
					this.Text = dialog.newName;
				}
				// Forms shown with ShowDialog are not disposed on close, so the dialog is released
				// here whether or not it was confirmed.
				dialog.Dispose();
			}
			else {
				//add the widget
				widgetType = menuItemText;
			}
		}
	}
}
