/*
 * Command handlers for the IDE form's File, Edit, View, Zoom, Format, Window, Help, scan and
 * online-mode actions, most of which pass the work to the current GraphView or GoView. Loading a
 * project runs while the change flag and the push-data flag are locked; the old state of each lock
 * is saved first and put back afterwards. The load then rebuilds ESP views, port shapes and
 * presets, and starts a fresh undo history. Many handlers do nothing while a label is being edited
 * or while the current view is not active. The online-mode helpers connect to each ESP device in
 * turn to check IP uniqueness, firmware, DSP resources and GUIDs, and report the result as an
 * integer code or as an m_OnlineActiveMode value picked through dialogs.
 */
namespace Norvivex.Creator.View
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Printing;
	using System.IO;

	using Crownwood.DotNetMagic.Controls;
	using Crownwood.DotNetMagic.Docking;
	using Crownwood.DotNetMagic.Common;

	using Northwoods.Go;
	using Northwoods.Go.Layout;

	using Norvivex.Creator.General;
	using Norvivex.Creator.Nodes;
	using Norvivex.Creator.Presets;
	using Norvivex.Creator.FileIO;
	using Norvivex.Creator.Net.TCP;
	using Norvivex.Creator.Scan;
	using Norvivex.Creator.IDE.WinControls;

	using Utility = MenuUtility.Utility;
	using RU = Norvivex.Creator.Resources.ResourceUtility;
	using Norvivex.Creator.Shape;
	using Norvivex.Creator.Link;

	using Norvivex.Creator.Nodes.EditForm;

	using System.Net;
	using System.Net.Sockets;
	
	using Norvivex.Creator.DSP;
	using Northwoods.Go.Tool;

	/// <summary>
	/// IDE application.
	/// </summary>
	public partial class IDEForm : System.Windows.Forms.Form
	{
		#region File Members
		/// <summary>
		/// ファイルオープン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="evt"></param>
		/// <param name="fileName"></param>
		public	void	OnFileOpen(object sender, EventArgs evt,string fileName)
		{
			// Both lock states are saved before locking, so the finally block can put back exactly
			// what the caller had rather than always unlocking.
			bool	bLock = this.IsLockedChangeFlag();
			bool	bPushLock	= AppMain.GetMainForm().IsLockedPushData();

			try
			{
				// Locking keeps the many model changes made during loading from setting the change
				// flag or pushing undo data one by one.
				this.LockChangeFlag();
				AppMain.GetMainForm().LockPushData();

				GraphViewWindow newview = ProjectViewWindow.Open(this, fileName);
				// A null view means the open did not complete, so the current project and tabs
				// stay as they are. The finally block still restores both locks, and the undo
				// reset after it is skipped, because the return happens inside the try.
				if (newview == null) {
					return;
				}

				LoadingProgressDialog.Instance.ShowProgressDialog();
				CreatorTcpClient.Shutdown();

				// The old tab content is cleared before the new project view takes over the first
				// tab page.
				ClearTabPage();
				this.m_ProjectView = newview;

				this.tbc.TabPages[0].Control	=	this.m_ProjectView;
				this.m_ProjectView.Show();
				InitializeProjectPanel();
				UpdateProjectPanel();
				// Each ESP node in the loaded document builds its own view here, because the port
				// adjustment and preset replay further down work on those views' documents.
				foreach(AbstractNode node in this.m_ProjectView.View.Doc.Nodes)
				{
					if(node is ESP)
					{
						(node as ESP).MakeESPView();
					}
				}
				// When the loaded project has a password, adminMode is cleared before OnModeAdmin
				// runs, so the mode handler starts from the non-admin state.
				if(!AppProject.Instance.PasswdIsEmpty)
				{
					adminMode	=	false;
					OnModeAdmin(null, null);
				}
				this.m_ProjectView.View.UpdateFormInfo(this.m_ProjectView.Doc);
				this.AdjustEspPortShape();
				this.RegistPreset();
				AppProject.Instance.ReCallFailedAddremoteEvent();
				this.SetStatusZoom(100);
				this.SetFocusCurrentView();
			}
			finally
			{
				if(bPushLock)
				{
					AppMain.GetMainForm().LockPushData();
				}
				else
				{
					AppMain.GetMainForm().UnLockPushData();
				}
				if(bLock)
				{
					this.LockChangeFlag();
				}
				else
				{
					this.UnLockChangeFlag();
				}
				LoadingProgressDialog.Instance.Close();
			}

			// This runs only after a successful open. It drops the undo history of the previous
			// project and pushes the loaded state as the new baseline; a leftover clipboard entry
			// is discarded, and both flags are cleared so the fresh project does not show as
			// modified.
			this.ClearUndoData();
			this.PushNowData();
			if(AppProject.Instance.ClipBoard != null)
			{
				AppProject.Instance.ClipBoard	=	null;
			}

			this.SetPositionFlag(false);
			this.SetChangeFlag(false);
		}	
		
		//ver0.5
		protected	void	AdjustEspPortShape()
		{
			// Visits every node inside every ESP's document. Input and Output nodes rebuild their
			// port shape directly, and any other node replays each of its property names against
			// its active bank, so the ports match the loaded values.
			foreach(AbstractNode node in this.m_ProjectView.View.Doc.Nodes)
			{
				if(node != null && node is ESP)
				{
					foreach(GoObject link in (node as ESP).Doc.GetEnumerator())
					{
						if(link != null && link is AbstractNode)
						{
							AbstractNode	_node	=	link as AbstractNode;
							if(_node is Input)
							{
								(_node as Input).UpdatePortShape();
							}
							else if(_node is Output)
							{
								(_node as Output).UpdatePortShape();
							}
							else
							{
								foreach(string prop in _node.PropertyNames)
								{
									_node.UpdatePortOnPropChange(_node.ActiveBank.Name, prop);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The current node state is snapshotted first and restored by the last Flashback, so
		/// replaying the presets leaves the diagram as it was loaded.
		/// </summary>
		protected	void	RegistPreset()
		{
			Preset	preset	=	new Preset();
			preset.Memorize(AbstractNode.GetProjectNodes());

			foreach(Preset pre in AppProject.Instance.Presets)
			{
				if(pre != null)
				{
					// Each preset is applied to the live nodes and then captured again as a new
					// Preset with the same index. Index is 1-based while the store is 0-based, so
					// a preset with Index 3 goes into slot 2.
					pre.Flashback();
					AbstractNode[]	target	=	AbstractNode.GetProjectNodes();
					Preset	storePre		=	new Preset(pre.Index, target);
					AppProject.Instance.StorePreset(storePre.Index-1, storePre);
					// The group snap info is copied from the new snapshot back into the old preset
					// object, and the old name is copied onto the stored slot, so neither is lost
					// when the slot is replaced.
					storePre.CopyGroupSnapInfoTo(pre);

					string	name	=	String.Copy(pre.Name);
					AppProject.Instance.SetPresetName(storePre.Index-1, name);
				}
			}

			preset.Flashback();
		}
	
		protected	void	OnFileSave(Object sender, EventArgs evt)
		{
			if (this.m_ProjectView != null) 
			{
				// The position and change flags are set to the inverse of the result, so a failed
				// save leaves the project marked as modified.
				bool bSuccess = this.m_ProjectView.Save();
				
				this.SetPositionFlag(!bSuccess);
				this.SetChangeFlag(!bSuccess);
			}
		}

		private	bool	OnClosingSaveAs()
		{
			// Returns false when no project is open, so a close-time caller sees "not saved".
			bool	res	=	false;
			if (this.m_ProjectView != null) 
			{
				res	=	this.m_ProjectView.SaveAs();
				
				this.SetPositionFlag(!res);
				this.SetChangeFlag(!res);
			}

			return res;
		}

		public	void	OnFileSaveAs(Object sender, EventArgs evt)
		{
			if (this.m_ProjectView != null) 
			{
				bool res	=	this.m_ProjectView.SaveAs();
				this.SetPositionFlag(!res);
				this.SetChangeFlag(!res);
			}
		}

		public	bool	CallFileSaveAs()
		{
			// Unlike OnClosingSaveAs, this returns true when no project view exists, so a caller
			// goes on as if the save succeeded.
			bool res	=	true;
			if (this.m_ProjectView != null) 
			{
				res	=	this.m_ProjectView.SaveAs();
				this.SetChangeFlag(!res);
				this.SetPositionFlag(!res);
			}

			return res;
		}

		protected	void	OnExport(Object sender, EventArgs evt)
		{
			this.DoExport();
		}

		protected	void	OnProjectInfo(Object sender, EventArgs evt)
		{
			if (this.m_ProjectView != null) 
			{
				this.m_ProjectView.ShowProjectInfo();
			}
		}

		// メッセージ
		public void ShowPrinterErrorDialog(string text)
		{
			MessageBox.Show(text, @"ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return;
		}

		protected void OnFilePrint(object sender, System.EventArgs evt)
		{
			// Every print command checks for installed printers first and shows a message instead
			// of opening the print, setup or preview dialogs.
			if(PrinterSettings.InstalledPrinters.Count == 0)
			{
				// プリンターがインストールされていない
				this.ShowPrinterErrorDialog(@"Printer is not installed.");
				return;
			}

			// The GraphView cast yields null for any other GoView type, and then nothing is
			// printed.
			GraphView graphView = this.GetCurrentGoView() as GraphView;
			if(graphView != null)
			{
				graphView.Print();
			}
		}

		// プリンタ設定ボタン
		public void OnFilePrinterSetting(object Sender, EventArgs evt)
		{
			if(PrinterSettings.InstalledPrinters.Count == 0)
			{
				// プリンターがインストールされていない
				this.ShowPrinterErrorDialog(@"Printer is not installed.");
				return;
			}
			GraphView graphView = this.GetCurrentGoView() as GraphView;
			if(graphView != null)
			{
				graphView.PrinterSetting();
			}
		}

		protected void OnFilePrintPreview(object sender, System.EventArgs evt)
		{
			if(PrinterSettings.InstalledPrinters.Count == 0)
			{
				// プリンターがインストールされていない
				this.ShowPrinterErrorDialog(@"Printer is not installed.");
				return;
			}

			GraphView graphView = this.GetCurrentGoView() as GraphView;
			if(graphView != null)
			{
				graphView.PrintPreview();
			}
		}

		protected void OnFileExit(object sender, System.EventArgs evt)
		{
			this.Close();
		}
		#endregion

		#region Edit Members
		protected void editUndoMenuItem_Click(object sender, System.EventArgs evt)
		{
			// Undo and redo are ignored during in-place label editing and when the current view is
			// not active.
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			this.Undo();
		}

		protected void editRedoMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			this.Redo();
		}

		protected void editCopyParameterMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			// Copy Parameter is sent to every selected AbstractNode, one at a time, through that
			// node's own menu handler.
			GraphView	view	= GetCurrentGraphView();

			foreach(GoObject obj in view.Selection)
			{
				if(obj is AbstractNode)
				{
					(obj as AbstractNode).CopyParameterMenuItem_Click(null, null);
				}
			}
		}

		protected void editPasteParameterMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			GraphView	view	= GetCurrentGraphView();

			foreach(GoObject obj in view.Selection)
			{
				if(obj is AbstractNode)
				{
					(obj as AbstractNode).PasteParameterMenuItem_Click(null, null);
				}
			}
		}

		protected void editCutMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			// OnCutCommand on the GraphView runs before the library's EditCut, so the GraphView
			// handles the selection before the library removes it.
			GoView	view	=	this.GetCurrentGoView();
			if (view != null) 
			{
				(view as GraphView).OnCutCommand(null, null);
				view.EditCut();
			}
		}

		protected void editCopyMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				// During label editing only the text selected in the in-place TextBox is copied;
				// the true argument keeps that text on the clipboard after the application exits.
				GraphView	view	=	GetCurrentGraphView();

				string	targetText	=	(view.EditControl.GetControl(view) as TextBox).SelectedText;
				Clipboard.SetDataObject(targetText, true);
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}
			else
			{
				GoView	view	=	this.GetCurrentGoView();
				if (view != null) 
				{
					// For a normal copy the library's EditCopy runs first and the GraphView's own
					// copy handler runs after it, the reverse of the order used for cut.
					view.EditCopy();
					(view as GraphView).OnCopyCommand(null, null);
				}
			}
		}

		protected void editPasteMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}
			else
			{
				// Paste goes only through the GraphView's OnPasteCommand; the library's EditPaste
				// is not called here.
				GoView	view	=	this.GetCurrentGoView();
				if (view != null) 
				{
					(view as GraphView).OnPasteCommand(null, null);
				}
			}
		}

		protected void editDeleteMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			GoView	view	=	this.GetCurrentGoView();
			if (view != null) 
			{
				// Deleting marks the project as modified, and the other edit commands here do not
				// set that flag themselves.
				view.EditDelete();
				SetChangeFlag(true);
			}
		}

		protected void editSelectAllMenuItem_Click(object sender, System.EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			GoView	view	=	this.GetCurrentGoView();
			if (view != null) 
			{
				view.SelectAll();
			}
		}
		#endregion

		#region View Members
		protected void ViewZoomIn(object sender, EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}

			// Zoom in and zoom out check only for label editing, not for an active view, before
			// stepping the zoom.
			this.ChangeStatus_Zoom(true);
		}

		protected void ViewZoomOut(object sender, EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}

			this.ChangeStatus_Zoom(false);
		}

		protected void ViewZoomNormal(object sender, EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}
			this.SetStatusZoom(100);
		}

		protected void ViewZoomToFit(object sender, EventArgs evt)
		{
			if(IsLabelEditing()){
				return;
			}
			else if(!this.IsCurrentViewIsActive())
			{
				return;
			}

			// The change flag is locked only while fitting, so a zoom does not mark the project as
			// modified.
			bool	bLock = this.IsLockedChangeFlag();
			try
			{
				this.LockChangeFlag();

				GraphView view = this.GetCurrentGraphView();
				if (view != null) 
				{
					view.ZoomToFit();
				}
			}
			finally
			{
				if(bLock)
				{
					this.LockChangeFlag();
				}
				else
				{
					this.UnLockChangeFlag();
				}
			}
		}
		#endregion

		#region Zoom Member
		public	void	ZoomBoxChanged(Object sender, EventArgs e)
		{
			// The handler returns at once while m_bLockZoomChange is set.
			if(this.m_bLockZoomChange){
				return;
			}

			GraphView	view	= GetCurrentGraphView();

			float	val;
			string	str			= String.Copy(this.zoomBox.Text);

			// The entered text has its percent sign removed and is parsed as a float. The first
			// and last items of the drop-down list serve as the allowed minimum and maximum. For
			// example, with a list running from 10% to 400%, typing "500%" gives 500, which is
			// clamped to 400, and the box is rewritten as "400%".
			str	=	str.Replace("%", "");

			try
			{
				val		= float.Parse(str);

				//the zoomBox value below the minimum zoom value
				string	Min_str	= this.zoomBox.Items[0].ToString();
				Min_str	=	Min_str.Replace("%", "");
				string	Max_str	= this.zoomBox.Items[this.zoomBox.Items.Count-1].ToString();
				Max_str	=	Max_str.Replace("%", "");

				float	min = float.Parse(Min_str);
				float	max = float.Parse(Max_str);

				if(min > val)
				{
					val = min;
					this.zoomBox.Text = val.ToString() + "%";
				}
				else if(max < val)
				{
					val = max;
					this.zoomBox.Text = val.ToString() + "%";
				}

				str	= val.ToString();
			}
			catch (Exception) 
			{
				// Text that does not parse, or an empty item list, puts back the current zoom:
				// DocScale times ZoomToViewRatio times 100, rounded to a whole percent, with no
				// zoom change applied.
				val = view.DocScale * ZoomToViewRatio * 100.0f;
				this.zoomBox.Text = string.Format("{0:0}", val) + "%";
				return;
			}

			// str holds the clamped value, so the zoom applied always matches the text shown in
			// the box.
			this.SetStatusZoom(float.Parse(str));
		}
		#endregion

		#region Overview Member
		protected void ViewOverview(object sender, EventArgs evt)
		{
			GoView	view	=	this.GetCurrentGoView();
			if (view != null) 
			{
				ShowOverview(view);
			}
		}

		public GoOverview ShowOverview(GoView view)
		{
			bool	bLock = this.IsLockedChangeFlag();
			try
			{
				this.LockChangeFlag();
				// The overview window is built only once, as a 200 by 200 form owned by this form
				// and filled by a GoOverview. Later calls reuse it and only point it at the given
				// view.
				if (myOverviewForm == null) 
				{
					GoOverview overview = new GoOverview();
					overview.BackColor = view.BackColor;

					System.Windows.Forms.Form dia = new System.Windows.Forms.Form();
					dia.Text = "Overview";
					overview.Dock = System.Windows.Forms.DockStyle.Fill;
					dia.Controls.Add(overview);
					dia.Size = new Size(200, 200);
					dia.ShowInTaskbar = false;
					dia.Owner = this;
					myOverviewForm = dia;
					myOverview = overview;

					myOverviewForm.Closed += new EventHandler(overview_Closed);
				}

				// Observed is assigned on every call, so the reused overview follows whichever
				// view was passed in last.
				myOverview.Observed = view;
				myOverviewForm.Show();
				// The window is centred on the virtual screen each time it is shown, which also
				// moves it back if it was dragged away.
				myOverviewForm.Location = new Point(SystemInformation.VirtualScreen.Width / 2 - myOverviewForm.Width / 2, SystemInformation.VirtualScreen.Height / 2 - myOverviewForm.Height / 2);

				return myOverview;
			}
			finally
			{
				if(bLock)
				{
					this.LockChangeFlag();
				}
				else
				{
					this.UnLockChangeFlag();
				}
			}
		}

		protected void overview_Closed(object sender, EventArgs evt)
		{
			// Clearing both fields when the window closes makes the next ShowOverview call build a
			// new form.
			if (sender == myOverviewForm) 
			{
				myOverviewForm = null;
				myOverview = null;
			}
		}
		#endregion

		#region NodeProperties Member
		protected void viewPropertiesMenuItem_Click(object sender, System.EventArgs evt)
		{
			GoView	view	=	this.GetCurrentGoView();
			if ((view != null) && view.Document is GraphDoc) 
			{
				// Properties are not shown when there is no primary selection or when the primary
				// selection is a link.
				GoObject obj = view.Selection.Primary;
				if (obj == null) 
				{
					return;
				}
				if (obj is GraphLink)
				{
					return;
				}

				this.ShowProperties(view);
			}
		}

		public GraphNodeForm ShowProperties(GoView view)
		{
			// Returns the myGraphNodeForm field as it stands, without using the view argument.
			return	myGraphNodeForm;
		}

		protected void OnPropertiesClosed(object sender, EventArgs evt)
		{
		}
		#endregion

		#region Format Member
		protected void FormatAlignLefts(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				// Each Format handler passes the current selection's alignment or sizing to the
				// matching GraphView method and does nothing when no GraphView is current.
				view.AlignLeftSides();
			}
		}

		protected void FormatAlignHorizontalCenters(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.AlignHorizontalCenters();
			}
		}

		protected void FormatAlignRights(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.AlignRightSides();
			}
		}

		protected void FormatAlignTops(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.AlignTops();
			}
		}

		protected void FormatAlignVerticalCenters(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.AlignVerticalCenters();
			}
		}

		protected void FormatAlignBottoms(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.AlignBottoms();
			}
		}

		protected void FormatSameSizeWidths(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.MakeWidthsSame();
			}
		}

		protected void FormatSameSizeHeights(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.MakeHeightsSame();
			}
		}

		protected void formatSameSizeBothMenuItem_Click(object sender, System.EventArgs evt)
		{
			GraphView	view	=	this.GetCurrentGraphView();
			if (view != null) 
			{
				view.MakeSizesSame();
			}
		}
		#endregion

		#region Window member functions
		public void windowCascadeMenuItem_Click(object sender, System.EventArgs evt)
		{
			this.LayoutMdi(MdiLayout.Cascade);
		}
	
		public void windowTileHorizontallyMenuItem_Click(object sender, System.EventArgs evt)
		{
			this.LayoutMdi(MdiLayout.TileHorizontal);
		}

		public void windowTileVerticallyMenuItem_Click(object sender, System.EventArgs evt)
		{
			this.LayoutMdi(MdiLayout.TileVertical);
		}
		#endregion

		
		#region Help member functions
		public void helpAboutMenuItem_Click(object sender, System.EventArgs evt)
		{
			// The About form is created on first use and reused after that, shown modally each
			// time.
			if(aboutBoxForm == null)
			{
				aboutBoxForm = new AboutBoxForm();
			}
			aboutBoxForm.ShowDialog();
		}
		#endregion


		//ver0.5
		#region Myoriginal member functions
		protected void FixedObject(Object sender, EventArgs evt)
		{
			// Fixing is refused while any ESP in the project is connected to its device; otherwise
			// the isFixed toggle is applied to every tab's view.
			AbstractNode[] devices = App.ProjectPanel.GetDevicesList(typeof(ESP));
			foreach(AbstractNode device in devices)
			{
				ESP esp	= device as ESP;
				if(esp.IsConnectedToDevice)
				{
					return;
				}
			}

			isFixed = !isFixed;

			FixedObjectAllView(isFixed);
		}

		protected void FixedObjectAllView(bool bFix)
		{
			bool	bLock = this.IsLockedChangeFlag();
			try
			{
				this.LockChangeFlag();
				// The control of every tab page is cast to GraphViewWindow, and SetFixView is
				// called on its view while the change flag is locked.
				for(int	index=0;index<this.tbc.TabPages.Count;index++)
				{
					((GraphViewWindow)(this.tbc.TabPages[index].Control)).View.SetFixView(bFix);
				}
			}
			finally
			{
				if(bLock)
				{
					this.LockChangeFlag();
				}
				else
				{
					this.UnLockChangeFlag();
				}
			}
		}

		protected void ToggleGrid(Object sender, EventArgs evt)
		{
			bool	bLock = this.IsLockedChangeFlag();
			try
			{
				this.LockChangeFlag();

				GoView	view	=	this.GetCurrentGoView();
				if (view == null) 
				{
					return;
				}
				// The grid cycles None to Line to Dot and back to None. Line is drawn in light
				// grey, Dot in a different colour, and None keeps the last colour.
				if (view.GridStyle == GoViewGridStyle.Line)
				{
					view.GridColor	= Color.FromArgb(100, 0, 200);
					view.GridStyle	= GoViewGridStyle.Dot;
				}
				else if(view.GridStyle == GoViewGridStyle.None)
				{
					view.GridColor = Color.FromArgb(200, 200, 200);
					view.GridStyle	= GoViewGridStyle.Line;
				}
				else if(view.GridStyle == GoViewGridStyle.Dot)
				{
					view.GridStyle	= GoViewGridStyle.None;
				}
			}
			finally
			{
				if(bLock)
				{
					this.LockChangeFlag();
				}
				else
				{
					this.UnLockChangeFlag();
				}
			}
		}

		protected void controlWire(Object sender, EventArgs evt)
		{
			bool	bLock = this.IsLockedChangeFlag();
			try
			{
				this.LockChangeFlag();

				GraphView	view	=	this.GetCurrentGraphView();
				if (view == null) 
				{
					return;
				}

				// changeWire true means the links are currently hidden. In that case every
				// GraphLink is made visible, editable, selectable and deletable, and the flag then
				// flips to false with linking allowed again. When changeWire is false, every link
				// is hidden and locked, and new linking is turned off.
				foreach(GoObject obj in view.Document)
				{
					GraphLink link	= obj	as	GraphLink;
					if(link != null)
					{
						if (view.changeWire) 
						{
							link.Visible		= true;
							link.Editable		= true;
							link.Selectable		= true;
							link.Deletable		= true;
						}
						else
						{
							link.Visible		= false;
							link.Editable		= false;
							link.Selectable		= false;
							link.Deletable		= false;
						}
					}
				}
				if (view.changeWire) 
				{
					view.changeWire	= false;
					view.AllowLink	=	true;
				}
				else
				{
					view.changeWire = true;
					view.AllowLink	=	false;
				}
			}
			finally
			{
				if(bLock)
				{
					this.LockChangeFlag();
				}
				else
				{
					this.UnLockChangeFlag();
				}
			}
		}
		#endregion

		//ver0.5RC3
		#region Scan member functions
		/// <summary>
		/// スキャンボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="evt"></param>
		public	void	OnScanButton(object sender, EventArgs evt)
		{
			// As with FixedObject, a scan is refused while any ESP is connected to its device.
			this.SetFocusCurrentView(true);

			AbstractNode[] devices = App.ProjectPanel.GetDevicesList(typeof(ESP));
			foreach(AbstractNode device in devices)
			{
				ESP esp	= device as ESP;
				if(esp.IsConnectedToDevice)
				{
					return;
				}
			}

			bool	bLock = AppMain.GetMainForm().IsLockedPushData();
			try
			{
				// The push-data lock is held during the scan, so the device changes it makes do
				// not push undo entries one by one. The undo history is then reset with the
				// scanned state as its baseline.
				AppMain.GetMainForm().LockPushData();

				Scanner	scanner	= Scanner.Instance;
				scanner.ClearDevicesCash();
				scanner.ScanDevices();
			}
			finally
			{
				if(bLock)
				{
					AppMain.GetMainForm().LockPushData();
				}
				else
				{
					AppMain.GetMainForm().UnLockPushData();
				}
			}

			AppMain.GetMainForm().ClearUndoData();
			AppMain.GetMainForm().PushNowData();
		}

		public	bool	CheckCompatibility()
		{
			// ESPs are checked one at a time and the first incompatible one makes the result
			// false. A device whose IP address already appeared is skipped, while devices with a
			// null IPAddress are always checked.
			AbstractNode[] devices = App.ProjectPanel.GetDevicesList(typeof(ESP));
			ArrayList	ipList	=	new ArrayList();

			foreach(AbstractNode device in devices)
			{
				ESP esp	= device as ESP;
				if(esp.IPAddress != null)
				{
					if(ipList.Contains(esp.IPAddress))
					{
						continue;
					}
					else
					{
						ipList.Add(esp.IPAddress);
					}
				}

				if(!esp.CheckCompatibility())
				{
					return	false;
				}
			}

			return	true;
		}
		#endregion

		//ver0.6
		#region OnlineMode
		private	int		EspGuidIntegrityCheck()
		{
			// Returns 1 when the project GUID is empty or online data has changed (a new GUID is
			// made first), or when the connected devices report different GUIDs. Returns 0 when
			// the devices agree with the project GUID. Returns -1 when not in online mode or when
			// a connection fails.
			AbstractNode[] devices = App.ProjectPanel.GetDevicesList(typeof(ESP));
			string	guid	= "";
			if(m_OnlineMode)
			{
				if((AppProject.Instance.GUID=="") || (m_bOnlineChangeData == true))
				{
					AppProject.Instance.makeGuid();
					return 1;
				}
				foreach(AbstractNode device in devices)
				{
					ESP esp	= device as ESP;
					// Only ESPs that are not already connected are queried; each one is connected,
					// asked for its GUID, and disconnected again. The first GUID received becomes
					// the reference for the rest.
					if(!esp.IsConnectedToDevice)
					{
					    esp.ConnectToDevice();

						if(!esp.IsConnectedToDevice)
						{
							return	-1;
						}

						string	onLine_guid	=esp.ReceiveGUID();
						esp.DisconnectFromDevice();

						if(guid == "")
						{
							guid	= onLine_guid;
						}

						if(guid != onLine_guid)
						{
							return	1;
						}
					}
				}
				if(AppProject.Instance.GUID == guid)
				{
					return	0;
				}

				return	1;
			}

			return	-1;
		}

		/// <summary>
		/// LoadDialog to show onlineModel mode setting and if change online model to offline
		/// after go to setting controsSpace unit
		/// </summary>
		private	void	ToOnLineSettingDialog()
		{
			// The mode is reset to 0 first, so every path that returns early leaves a defined
			// value. Yes gives 1; No opens a second dialog, where Yes gives 4 and No gives 2; any
			// other answer gives 0.
			m_OnlineActiveMode	= 0;
			SelectOnlineDialog	selectDialog	= new SelectOnlineDialog();
			DialogResult	retVal	= selectDialog.ShowDialog();

			if(retVal == DialogResult.Yes)
			{
				m_OnlineActiveMode = 1;			// Upload all, save changes to file
				return;
			}
			else if(retVal == DialogResult.No)
			{
				SelectUploadDialog	uploadDialog	= new SelectUploadDialog();
				DialogResult	uploadResult	= uploadDialog.ShowDialog();

				if(uploadResult == DialogResult.Yes)
				{
					m_OnlineActiveMode	= 4;		//upload to DSP+flash
				}
				else if(uploadResult == DialogResult.No)
				{
					m_OnlineActiveMode	= 2;		//upload to DSP
				}
				else
				{
					m_OnlineActiveMode	=	0;
				}

				if(m_OnlineActiveMode != 0)
				{
					// Choosing 2 or 4 still needs the save check to pass; cancelling it sets the
					// mode back to 0.
					if(this.ShowSaveCheckDialog() == DialogResult.Cancel)
					{
						m_OnlineActiveMode = 0;
						return;
					}
				}
			}
			else
			{
				m_OnlineActiveMode	= 0;				// Do nothing.
			}
		}

		/// <summary>
		///  LoadDialog to show online model mode changed to offline
		/// </summary>
		private	void	ToOffLineSettingDialog()
		{
			m_OnlineActiveMode	= 0;

			// The offline dialog maps Yes to 1, No to 3, and Cancel or close to 0.
			string title	= "Settings have been changed. The ESP-88 will not return to these new settings when powered up unless they are stored to FLASH. Would you like the currently running settings stored to FLASH?";
			DialogResult	retVal	= MessageBox.Show(title, "Settings have changed", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if(retVal == DialogResult.Yes)
			{
				m_OnlineActiveMode = 1;			// Upload all, save changes to file
				return;
			}
			else if(retVal == DialogResult.No)
			{
				m_OnlineActiveMode = 3;			// Upload all, discard changes to file
				return;
			}
			else
			{
				m_OnlineActiveMode	= 0;		// Do nothing.
			}
		}


		

		private	bool	IpAddressDupCheck()
		{
			AbstractNode[] nodeList	=	AbstractNode.GetProjectNodes();

			foreach(AbstractNode a_node in nodeList)
			{
				// Duplo nodes are always compared, using their "IPAddress" property. An ESP takes
				// part only when its DownLoadCheckFlag is set, whether it is the node being
				// checked or the node compared with. The first match returns true, and a node is
				// never compared with itself.
				if(a_node is Duplo)
				{
					string	ip	= (string)(a_node as Duplo)["IPAddress"];
					foreach(AbstractNode b_node in nodeList)
					{
						if(a_node != b_node)
						{
							if(b_node is Duplo)
							{
								if(ip == (string)(b_node as Duplo)["IPAddress"])
								{
									return	true;
								}
							}
							else if(b_node is ESP)
							{
								if(((b_node as ESP).DownLoadCheckFlag)
									&& (ip == (b_node as ESP).IPAddress))
								{
									return	true;
								}
							}
						}
					}
				}

				if((a_node is ESP) 
					&& ((a_node as ESP).DownLoadCheckFlag))
				{
					string	ip	= (a_node as ESP).IPAddress;
					foreach(AbstractNode b_node in nodeList)
					{
						if(a_node != b_node)
						{
							if(b_node is Duplo)
							{
								if(ip == (string)(b_node as Duplo)["IPAddress"])
								{
									return	true;
								}
							}
							else if(b_node is ESP)
							{
								if(((b_node as ESP).DownLoadCheckFlag)
									&& (ip == (b_node as ESP).IPAddress))
								{
									return	true;
								}
							}
						}
					}
				}
			}

			return	false;
		}

		/// <summary>
		/// error check when set as online mode,if false no error
		/// </summary>
		/// <returns></returns>
		private	int	beforCheckOnline()
		{
			// Result codes: -1 means not online or a device could not be connected, 1 means
			// duplicate IP addresses, 2 means firmware mismatch, 3 means a DSP resource or memory
			// problem or a declined ID warning, and 0 means every marked ESP passed.
			if(!m_OnlineMode)
			{
				return	-1;
			}

			if(IpAddressDupCheck())
			{
				MessageBox.Show("Device IPAddress repeat", "Online Error ", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return	1;
			}

			AbstractNode[] devices = App.ProjectPanel.GetDevicesList(typeof(ESP));
			foreach(AbstractNode device in devices)
			{
				ESP esp	= (ESP)device;
				// Only ESPs marked with DownLoadCheckFlag are connected and checked, and they are
				// checked in order, stopping at the first failure.
				if(esp.DownLoadCheckFlag)
				{
					if(!esp.IsConnectedToDevice)
					{
						esp.ConnectToDevice();
					}

					if(!esp.IsConnectedToDevice)
					{
						return	-1;
					}

					try
					{
						if(!esp.CheckEspFirmwareVersion())
						{
							App.ShowErrorData(-2, "Connection Failure", "ESP-88 Firmware Version Miss Match.", null);
							return	2;
						}

						// The resource calculation is run before its exit code is read, and a
						// non-zero exit code or a non-zero memory check result both return 3.
						esp.executeCalcEspResources( 0 );
						if(esp.DspPower.exitCode != 0)
						{
							return 3;
						}
						// DSPメモリオーバーチェック応答
						if(esp.checkDSPMemory() != 0)
						{
							return	3;
						}

						// Cc16がDB/Config_version違うときメッセージだしてスルー
						if(esp.TechnicIdCheck())
						{
							// When TechnicIdCheck reports an ID mismatch the user is asked whether
							// to send anyway; only Yes lets the check go on to the next device.
							DialogResult result = MessageBox.Show("CC-16 ID Missmatch! Send To ESP-88? ", "Online Warning[" + (string)esp["Name"] + "]", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
							if ( result == DialogResult.Yes ){
							}else if ( result == DialogResult.No ){
								return 3;
							}else{
								return 3;
							}
						}
					}
					finally
					{
						// The device is disconnected whatever the checks return, even if it was
						// already connected before this method ran.
						esp.DisconnectFromDevice();
					}
				}
			}

			return	0;
		}
		#endregion
	}
}
