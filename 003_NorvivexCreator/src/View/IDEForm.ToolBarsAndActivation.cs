/*
 * Sets up the main window's toolbar and keeps its edit buttons and tab colors in step with the
 * active graph view, and also handles startup and new-project resets. InitializeToolBars loads the
 * icons, creates every toolbar item with its handler and shortcut, builds the zoom combo box and
 * fills three lists: items allowed while online, undo/redo, and m_ArrayToolBarItems.
 * OnCurrentViewActivateChanged reads the current view's active state, recolors the tab control and
 * walks m_ArrayToolBarItems to enable or disable the clipboard and undo buttons. OnLoad opens a
 * start-up file or falls back to a new project. CallNewProject resets the project view, panels,
 * undo data and clipboard, while OnNewProject and ShowSaveCheckDialog first offer to save unsaved
 * changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Northwoods.Go;
using Northwoods.Go.Layout;
using IDE.APIs;
using IDE.TypeDefines;
using IDE.Documents;
using IDE.CommandBars;
using IDE.WinControls;
using Norvivex.Creator.View.ViewDocument;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Setting;
using Norvivex.Creator.Dialogs;
using Norvivex.Teeth.Text;

namespace Norvivex.Creator.View
{
	// Make IDEForm class available for other programs!

	public partial class IDEForm : System.Windows.Forms.Form
	{
		#region IDE.ITabbedDocumentsWindow Ä¡È¯ÇÔ¼ö .. GSLIDE¿¡¼­ »ç¿ëµÇ´Â ÇÔ¼öÀÎ°Í °°À½.

		/// <summary>
		/// Maps a toolbar item back to its enum value by object identity, not by text or image, so
		/// it only recognises the exact instances stored in the fields. Items not in the chain,
		/// such as mainESP, dspPower, the window buttons and the parameter items, also come back as
		/// ItemisUnknown.
		/// </summary>
		public ToolBarItemType GetToolBarItemType(IDE.CommandBars.ToolBarItem Item)
		{
			ToolBarItemType type = ToolBarItemType.ItemisUnknown;

			// Testing for null first matters: ReferenceEquals(null, null) is true, so before
			// InitializeToolBars has filled the fields, a null Item would otherwise match the
			// first unset field and be reported as Item_NewFile.
			if( Item == null)
				type = ToolBarItemType.ItemisUnknown;
			else if( object.ReferenceEquals(newFile,Item))
				type = ToolBarItemType.Item_NewFile;
			else if( object.ReferenceEquals(openFile,Item))
				type = ToolBarItemType.Item_OpenFile;
			else if( object.ReferenceEquals(saveFile,Item))
				type = ToolBarItemType.Item_SaveFile;
			else if( object.ReferenceEquals(export,Item))
				type = ToolBarItemType.Item_Export;
			else if( object.ReferenceEquals(cut,Item))
				type = ToolBarItemType.Item_Cut;
			else if( object.ReferenceEquals(copy,Item))
				type = ToolBarItemType.Item_Copy;
			else if( object.ReferenceEquals(paste,Item))
				type = ToolBarItemType.Item_Paste;
			else if( object.ReferenceEquals(undo,Item))
				type = ToolBarItemType.Item_Undo;
			else if( object.ReferenceEquals(redo,Item))
				type = ToolBarItemType.Item_Redo;
			else if( object.ReferenceEquals(zoomin,Item))
				type = ToolBarItemType.Item_ZoomIn;
			else if( object.ReferenceEquals(zoomout,Item))
				type = ToolBarItemType.Item_ZoomOut;
			else if( object.ReferenceEquals(grid,Item))
				type = ToolBarItemType.Item_Grid;
			else if( object.ReferenceEquals(wire,Item))
				type = ToolBarItemType.Item_Write;
			else if( object.ReferenceEquals(fixitem,Item))
				type = ToolBarItemType.Item_FixItem;
			else if( object.ReferenceEquals(scan,Item))
				type = ToolBarItemType.Item_Scan;
            else if (object.ReferenceEquals(mute, Item))
                type = ToolBarItemType.Item_Mute;
            else if (object.ReferenceEquals(connect, Item))
                type = ToolBarItemType.Item_Connect;
            else if (object.ReferenceEquals(temperature, Item))
                type = ToolBarItemType.Item_Temperature;

			return type;
		}

		/// <summary>
		/// Must run before GetToolBarItemType or ChangeActivateToolBars give useful results,
		/// because it assigns the item fields and fills the lists they read.
		/// </summary>
		public void InitializeToolBars()
		{
			standardToolBar = new ToolBarEx();

			// make image list
			this.myImageList.ImageSize = new System.Drawing.Size(24,24);
			this.myImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			// The paths are relative, so they resolve against the process's current directory, and
			// the Icon constructor throws if a file is missing there.
			myImageList.Images.Add(new Icon( "../icons/File.New.ico"));//0
			myImageList.Images.Add(new Icon("../icons/File.Open.ico"));//1
			myImageList.Images.Add(new Icon("../icons/File.Save.ico"));//2
			myImageList.Images.Add(new Icon("../icons/Edit.Cut.ico"));//3
			myImageList.Images.Add(new Icon("../icons/Edit.Copy.ico"));//4
			myImageList.Images.Add(new Icon("../icons/Edit.Paste.ico"));//5
			myImageList.Images.Add(new Icon("../icons/Edit.Undo.ico"));//6
			myImageList.Images.Add(new Icon("../icons/Edit.Redo.ico"));//7
			myImageList.Images.Add(new Icon("../icons/View.ZoomIn.ico"));//8
			myImageList.Images.Add(new Icon("../icons/View.ZoomOut.ico"));//9
			myImageList.Images.Add(new Icon("../icons/View.ShowGrid.ico"));//10
			myImageList.Images.Add(new Icon("../icons/View.HiddenWires.ico"));//11
			myImageList.Images.Add(new Icon("../icons/Edit.Fix.ico"));//12
			myImageList.Images.Add(new Icon("../icons/Tool.Scan.ico"));//13
            myImageList.Images.Add(new Icon("../icons/muteoff.ico"));//14
            myImageList.Images.Add(new Icon("../icons/Tool.MuteAll.ico"));//15
            myImageList.Images.Add(new Icon("../icons/Tool.ConnectOn.ico"));//16
            myImageList.Images.Add(new Icon("../icons/Tool.ConnectOff.ico"));//17
            myImageList.Images.Add(new Icon("../icons/Tool.dsp.ico"));//18
            myImageList.Images.Add(new Icon("../icons/device.ico"));//19
            myImageList.Images.Add(new Icon("../icons/project.ico"));//20
            myImageList.Images.Add(new Icon("../icons/presets.ico"));//21
            myImageList.Images.Add(new Icon("../icons/parametersets.ico"));//22
            myImageList.Images.Add(new Icon("../icons/groups.ico"));//23
            myImageList.Images.Add(new Icon("../icons/timer.ico"));//24
            myImageList.Images.Add(new Icon("../icons/Tool.Scan.ico"));//25

			// make tool button item
			newFile = new ToolBarItem(myImageList.Images[0], new EventHandler(OnNewProject), Keys.N|Keys.Control, "New Project");
			// Each item takes an image, a click handler, a keyboard shortcut and tooltip text, in
			// that order.
			openFile = new ToolBarItem(myImageList.Images[1], new EventHandler(this.OnFileOpen), Keys.O|Keys.Control, "Open File");
			saveFile = new ToolBarItem(myImageList.Images[2], new EventHandler(this.OnFileSave), Keys.S|Keys.Control, "Save File");
			// Export has no image and is never added to standardToolBar. It still goes into
			// m_ArrayToolBarItems, so GetToolBarItemType can name it.
			export = new ToolBarItem(null, new EventHandler(this.OnExport), Keys.E|Keys.Control, "Export");
			// This one separator instance is added to the toolbar several times below to split the
			// button groups.
			ToolBarItem tbitem0 = new ToolBarItem();
			tbitem0.Style = ToolBarItemStyle.Separator;

			cut = new ToolBarItem(myImageList.Images[3], new EventHandler(this.editCutMenuItem_Click), Keys.X|Keys.Control, "Cut");
			copy = new ToolBarItem(myImageList.Images[4], new EventHandler(this.editCopyMenuItem_Click), Keys.C|Keys.Control, "Copy");
			paste = new ToolBarItem(myImageList.Images[5], new EventHandler(this.editPasteMenuItem_Click), Keys.V|Keys.Control, "Paste");

			undo = new ToolBarItem(myImageList.Images[6], new EventHandler(this.editUndoMenuItem_Click), Keys.Z|Keys.Control, "Undo");
			redo = new ToolBarItem(myImageList.Images[7], new EventHandler(this.editRedoMenuItem_Click), Keys.Y|Keys.Control, "Redo");

			zoomin	 = new ToolBarItem(myImageList.Images[8], new EventHandler(this.ViewZoomIn),Keys.None, "Zoom In");
			zoomout	 = new ToolBarItem(myImageList.Images[9], new EventHandler(this.ViewZoomOut),Keys.None, "Zoom Out");
			grid = new ToolBarItem(myImageList.Images[ID_MENU_SELECTALL], new EventHandler(this.ToggleGrid),Keys.None, "Show Grid");
			wire = new ToolBarItem(myImageList.Images[ID_MENU_FIX_ITEMS], new EventHandler(this.controlWire),Keys.None, "Hidden Wires mode");
			fixitem  = new ToolBarItem(myImageList.Images[ID_MENU_ALIGN_LEFT], new EventHandler(this.FixedObject),Keys.None, "Fix Items");
			// Fix Items is created and placed on the toolbar, but it starts hidden.
			fixitem.Visible = false;
            scan = new ToolBarItem(myImageList.Images[ID_MENU_ALIGN_HORIZONTALCENTER], new EventHandler(this.OnScanButton), Keys.None, "Scan");
			mute = new ToolBarItem(myImageList.Images[ID_MENU_ALIGN_RIGHT], new EventHandler(this.OnSystemMute), Keys.None, "System Mute");

            connect = new ToolBarItem(myImageList.Images[ID_MENU_ALIGN_VERTICALCENTER], new EventHandler(this.OnConnectButton), Keys.None, "Go on-line");
            temperature = new ToolBarItem(null, new EventHandler(this.OnTemperature), Keys.None, "Temperature");

            // Set Main ESP gets no image and is left off standardToolBar. It only appears in
            // m_ArrayToolBarItems.
            mainESP = new ToolBarItem(null, new EventHandler(this.OnSetMainESP), Keys.None, "Set Main ESP");//ÀÌ°Ç toolbar¿¡¼­ »©³õÀ½.
            dspPower = new ToolBarItem(myImageList.Images[ID_MENU_SET_MAIN_ESP], new EventHandler(this.OnDSPPower), Keys.None, "DSP Resources");
            w_devices = new ToolBarItem(myImageList.Images[ID_MENU_SCAN], new EventHandler(OnWindowDevices), Keys.None, "Device List Window");
            w_projects = new ToolBarItem(myImageList.Images[ID_MENU_PROPERTIES], new EventHandler(OnWindowProjects), Keys.None, "Project Directory Window");
            w_presets = new ToolBarItem(myImageList.Images[ID_MENU_PROPERTIES], new EventHandler(OnWindowPresets), Keys.None, "Presets");
            w_paramsets = new ToolBarItem(myImageList.Images[ID_MENU_SCAN], new EventHandler(OnWindowParamsets), Keys.None, "Parameter Sets");
            w_groups = new ToolBarItem(myImageList.Images[ID_MENU_SYSTEMMUTE], new EventHandler(OnWindowGroups), Keys.None, "Groups");
            // The timer and scan-window buttons pick their images by literal indexes 24 and 25,
            // the last two icons loaded above.
            w_timers = new ToolBarItem(myImageList.Images[24], new EventHandler(OnWindowTimers), Keys.None, "Timer");
            w_scan = new ToolBarItem(myImageList.Images[25], new EventHandler(OnWindowScan), Keys.None, "Scan Window");

			// The copy/paste-parameter items have neither image nor text. They are hidden below
			// and only carry their Ctrl+G and Ctrl+R shortcuts.
			copyparameter = new ToolBarItem(null, new EventHandler(this.editCopyParameterMenuItem_Click), Keys.G|Keys.Control, null);
			pasteparameter= new ToolBarItem(null, new EventHandler(this.editPasteParameterMenuItem_Click), Keys.R|Keys.Control,null);
			propertydialog= new ToolBarItem(null, new EventHandler(this.OnPropertyDialogCall), Keys.Enter|Keys.Alt, "CallPropertyDialog");
			projectInfomation = new ToolBarItem(null, new EventHandler(this.OnProjectInfo), Keys.I|Keys.Control, "ProjectInfomation");

			// Undo and redo are built with Ctrl+Z and Ctrl+Y and then have those shortcuts removed
			// and are hidden. Their enabled state is still tracked by ChangeActivateToolBars.
			undo.Shortcut = (Keys.None);
			redo.Shortcut = (Keys.None);

			undo.Visible = false;
			redo.Visible = false;
			copyparameter.Visible = false;
			pasteparameter.Visible = false;
			projectInfomation.Visible = false;
			propertydialog.Visible = false;

			// Items in this list stay usable while m_OnlineMode is set. ChangeActivateToolBars
			// checks membership for the five clipboard/undo items. None of those five is listed,
			// so in online mode all of them end up disabled.
			m_MapOnlineRunAbleShortCut.Add(saveFile);
			m_MapOnlineRunAbleShortCut.Add(copyparameter);
			m_MapOnlineRunAbleShortCut.Add(pasteparameter);
			m_MapOnlineRunAbleShortCut.Add(zoomin);
			m_MapOnlineRunAbleShortCut.Add(zoomout);
			m_MapOnlineRunAbleShortCut.Add(connect);
			m_MapOnlineRunAbleShortCut.Add(scan);
			m_MapOnlineRunAbleShortCut.Add(grid);
			m_MapOnlineRunAbleShortCut.Add(wire);
			m_MapOnlineRunAbleShortCut.Add(dspPower);
			m_MapOnlineRunAbleShortCut.Add(projectInfomation);
		

			// Undo and redo are the only two entries in the module-focused list.
			m_MapSPModuleFocusedRunAbleShortCut.Add(undo);
			m_MapSPModuleFocusedRunAbleShortCut.Add(redo);

			
	
			// The preset percentages run from 50% to 800%. Because the DropDown style lets the
			// user type other values, ZoomBoxChanged is wired to Validated as well as
			// SelectedIndexChanged.
			zoomBox = new TextComboBox();
			zoomBox.Items.Add("50%");
			zoomBox.Items.Add("60%");
			zoomBox.Items.Add("70%");
			zoomBox.Items.Add("80%");
			zoomBox.Items.Add("90%");
			zoomBox.Items.Add("100%");
			zoomBox.Items.Add("125%");
			zoomBox.Items.Add("150%");
			zoomBox.Items.Add("200%");
			zoomBox.Items.Add("250%");
			zoomBox.Items.Add("300%");
			zoomBox.Items.Add("350%");
			zoomBox.Items.Add("400%");
			zoomBox.Items.Add("500%");
			zoomBox.Items.Add("600%");
			zoomBox.Items.Add("800%");
			
			zoomBox.DropDownStyle = ComboBoxStyle.DropDown;
			zoomBox.Size = new Size(80,zoomBox.Size.Height);
			zoomBox.SelectedIndexChanged += new EventHandler(this.ZoomBoxChanged);
			zoomBox.Validated += new EventHandler(this.ZoomBoxChanged);
			zoomBox.KeyUp += new KeyEventHandler(this.ZoomBox_KeyUp);
			zoomBox.LostFocus += new EventHandler(this.ZoomBox_LostFocus);

			// ini state in onlint to sync..
			// must have DSP Info..
			mute.Enabled = false;
			// Mute and DSP Resources start disabled, before any online state is known.
			dspPower.Enabled = false;

			// Wraps the zoom combo box as a toolbar item so it can sit between the zoom buttons
			// and the next separator.
			ToolBarItem comboitem = new ToolBarItem(ToolBarItemStyle.Combobox, zoomBox);

			// Toolbar order: file buttons, clipboard, zoom buttons and combo, grid/wire/fix,
			// connect and scan, mute and DSP, then the preset, parameter-set, group and timer
			// windows.
			standardToolBar.Items.Add(newFile);
			standardToolBar.Items.Add(openFile);
			standardToolBar.Items.Add(saveFile);
			standardToolBar.Items.Add(tbitem0);

            // copy paste
			standardToolBar.Items.Add(cut);
			standardToolBar.Items.Add(copy);
			standardToolBar.Items.Add(paste);
			standardToolBar.Items.Add(tbitem0);

            // zoom in out
			standardToolBar.Items.Add(zoomin);
			standardToolBar.Items.Add(zoomout);
			standardToolBar.Items.Add(comboitem); // zoom in-out
			standardToolBar.Items.Add(tbitem0);//1
            
            standardToolBar.Items.Add(grid);
		    standardToolBar.Items.Add(wire);
			standardToolBar.Items.Add(fixitem);
			standardToolBar.Items.Add(tbitem0);//2

            // netwrok conection status
			standardToolBar.Items.Add(connect);
			standardToolBar.Items.Add(scan);
			standardToolBar.Items.Add(tbitem0);//3
            
            // On Line Runtime
            standardToolBar.Items.Add(mute);
			standardToolBar.Items.Add(dspPower);
            standardToolBar.Items.Add(tbitem0);//4
            
            // Windows 
            standardToolBar.Items.Add(w_presets);
            standardToolBar.Items.Add(w_paramsets);
            standardToolBar.Items.Add(w_groups);
            standardToolBar.Items.Add(w_timers);
			
			// This disabled blank item separates the visible buttons from the hidden shortcut-only
			// items that follow.
			ToolBarItem tbitem = new ToolBarItem((string)null);
			tbitem.Enabled = false;
			standardToolBar.Items.Add(tbitem);

			standardToolBar.Items.Add(tbitem);
			standardToolBar.Items.Add(copyparameter	);
			standardToolBar.Items.Add(pasteparameter);
			standardToolBar.Items.Add(projectInfomation);
			standardToolBar.Items.Add(propertydialog);


			// add toolbars...
   			reBar.Region = new Region(new Rectangle(0,0,620,64));
			reBar.Bands.Add(standardToolBar);
			this.Controls.Add(this.reBar);
			
			// ChangeActivateToolBars visits every entry but only acts on cut, copy, paste, undo
			// and redo. The others are listed so the collection holds the items that carry
			// shortcuts.
			m_ArrayToolBarItems.Add(copy);
			m_ArrayToolBarItems.Add(newFile);
			m_ArrayToolBarItems.Add(openFile);
			m_ArrayToolBarItems.Add(saveFile);
			m_ArrayToolBarItems.Add(cut);
			m_ArrayToolBarItems.Add(paste);
			m_ArrayToolBarItems.Add(undo);
			m_ArrayToolBarItems.Add(redo);
			m_ArrayToolBarItems.Add(zoomin);
			m_ArrayToolBarItems.Add(zoomout);
			m_ArrayToolBarItems.Add(grid);
			m_ArrayToolBarItems.Add(wire);
			m_ArrayToolBarItems.Add(connect);
			m_ArrayToolBarItems.Add(scan);
			m_ArrayToolBarItems.Add(fixitem);
			m_ArrayToolBarItems.Add(mute);
			m_ArrayToolBarItems.Add(export);
			m_ArrayToolBarItems.Add(temperature);
			m_ArrayToolBarItems.Add(mainESP);
			m_ArrayToolBarItems.Add(dspPower);
			m_ArrayToolBarItems.Add(copyparameter	);
			m_ArrayToolBarItems.Add(pasteparameter);	
			m_ArrayToolBarItems.Add(propertydialog);	
			m_ArrayToolBarItems.Add(projectInfomation);	


		}
	#endregion
		#region Windows µð ÀÚÀÎ »ý¼º ÄÚµå 
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IDEForm));
			this.tbc = new Crownwood.DotNetMagic.Controls.TabControl();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// tbc
			// 
			this.tbc.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tbc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tbc.ButtonActiveColor = System.Drawing.SystemColors.ControlText;
			this.tbc.ButtonInactiveColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.tbc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbc.ForeColor = System.Drawing.Color.LightCyan;
			this.tbc.Location = new System.Drawing.Point(0, 0);
			this.tbc.Name = "tbc";
			this.tbc.OfficeDockSides = false;
			this.tbc.PositionTop = true;
			this.tbc.Size = new System.Drawing.Size(892, 613);
			this.tbc.TabIndex = 2;
			this.tbc.TextColor = System.Drawing.Color.LightCyan;
			this.tbc.TextInactiveColor = System.Drawing.Color.Black;
			this.tbc.TextTips = true;
			this.tbc.Click += new System.EventHandler(this.tbc_Click);
			this.tbc.SelectionChanging += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tbc_SelectionChanging);
			this.tbc.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tbc_SelectionChanged);
			this.tbc.ClosePressed += new System.EventHandler(this.OnRemoveTabPage);
			// 
			// comboBox1
			// 
			this.comboBox1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.comboBox1.ItemHeight = 16;
			this.comboBox1.Location = new System.Drawing.Point(240, 264);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(121, 18);
			this.comboBox1.TabIndex = 3;
			this.comboBox1.Text = "comboBox1";
			// 
			// IDEForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 16);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(892, 613);
			this.Controls.Add(this.tbc);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "IDEForm";
			this.Text = "ControlSpace Designer";
			this.ResumeLayout(false);

		}
		#endregion

	

		//------------------------------------------------------------------------------------
		private void tbc_Click(object sender, System.EventArgs e)
		{
			// A click on the tab strip hands keyboard focus back to the graph view in the selected
			// tab.
			SetFocusCurrentView();
		}
		/// <summary>
		/// Changes the appearance of the View, since it has become the current View.
		/// </summary>
		public void OnCurrentViewActivateChanged()
		{
			// When there is no current graph view, neither the tab colors nor the buttons change.
			GraphView view = GetCurrentGraphView();
			if( view != null)
			{
				bool isActive = view.IsActive();
				ChangeActivateTabControl(isActive);
				ChangeActivateToolBars(isActive);
			}
		}
		/// <summary>
		/// Works out each edit button's state in three steps: an inactive view disables all five;
		/// online mode permits only listed items, which rules out all five; otherwise the view
		/// decides. Undo example: with 3 undo entries and index 0, undo is off (0 is not &gt; 0)
		/// and redo is on (0 &lt; 2). At index 2, undo is on and redo is off (2 &lt; 2 fails).
		/// </summary>
		private void ChangeActivateToolBars(bool isActive)
		{
			ToolBarItem item;
			bool enable;
			GraphView view;
			foreach( object node in m_ArrayToolBarItems)
			{
				item = (ToolBarItem)node;
				if( item == cut || item == copy || item == paste || item == undo || item == redo)
				{
					if( isActive)
					{
						enable = true;
						if( m_OnlineMode)
							enable = m_MapOnlineRunAbleShortCut.Contains(item);
						if( enable)
						{
							view = GetCurrentGraphView();
							if( item == cut)
								enable = view.CanEditCut();
							else if( item == copy)
								enable = view.CanEditCopy();
							else if( item == paste)
								enable = view.CanEditPaste() || AppProject.Instance.ClipBoard != null;
							else if( item == undo)
								enable = m_ArrayUndoList.Count > 0 && m_iNowUndoCountIndex > 0;
							else if( item == redo)
								enable = m_iNowUndoCountIndex >= 0 && m_iNowUndoCountIndex < m_ArrayUndoList.Count-1;
						}
					}
					else
					{
						enable = false;
					}
					// The property is only written when the state actually changes, which avoids
					// redundant updates on every activation change.
					if(item.Enabled != enable)
						item.Enabled = enable;
				}
			}						
		}
		/// <summary>
		/// An active view gets a dark tab background, blue selected-tab text and gainsboro inactive
		/// text. An inactive view gets the inactive-border background with black text on all pages.
		/// </summary>
		private void ChangeActivateTabControl(bool isActive)
		{
			Color backColor;
			Color foreColor;
			Color inforecolor;
			if( isActive)
			{
				backColor = SystemColors.ControlDarkDark;
				foreColor = Color.Blue;
				inforecolor = Color.Gainsboro;

			}
			else
			{
				backColor = SystemColors.InactiveBorder;
				foreColor = Color.Black;
				inforecolor = Color.Black;
			}

			tbc.BackColor = backColor;
			foreach (Crownwood.DotNetMagic.Controls.TabPage tabpage in tbc.TabPages)
			{
				tabpage.SelectTextColor = foreColor;
				tabpage.InactiveTextColor =inforecolor;
			}
		}
	
		/// <summary>
		/// If a start-up path was set, this opens it once. An IOException shows a warning and
		/// starts a new project instead. Other exceptions are not caught here.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			if (DefaultFilePath != null && DefaultFilePath.Length > 0)
			{
				// Both flags are cleared before the file is opened.
				SetPositionFlag(false);
				SetChangeFlag(false);
				try
				{
					OnFileOpen(null, null, DefaultFilePath);
				}
				catch (System.IO.IOException ex)
				{
					MessageBox.Show(ex.Message, "IO Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					OnNewProject(null, null);
				}
				finally
				{
					// The path is cleared in finally whether or not the open succeeded, so it is
					// never used twice.
					DefaultFilePath = null;
				}
			}
			this.Activate();
			SetFocusCurrentView();
		}

		private void SetFocusCurrentView()
		{
			SetFocusCurrentView(false);
		}
		/// <summary>
		/// When editingOnly is true, focus only moves if the selected view is editing. When it is
		/// false, any GraphViewWindow tab gets activated and focused.
		/// </summary>
		private void SetFocusCurrentView(bool editingOnly)
		{
			if( tbc.SelectedTab != null && tbc.SelectedTab.Control is GraphViewWindow)
			{
				GraphViewWindow window = tbc.SelectedTab.Control as GraphViewWindow;
				if( window.View != null)
				{
					if( !editingOnly || (editingOnly && window.View.IsEditing))
					{
						window.Activate();
						window.View.Focus();
					}
				}
			}
		}
		//-----------------------------------
		private void InitializeStatusBar()
		{
			// The status bar is created and added to the form's controls.
			sbEx = new StatusBarEx();
			this.Controls.Add(this.sbEx);
		}
		/// <summary>
		/// Creates and populates a new project, and puts it
		/// into its own project contextual view window.
		/// </summary>
		public void CallNewProject()
		{
			// The caller's change-flag lock state is saved so the finally block can restore it
			// exactly. During the reset the flag stays locked, so the rebuild itself is not
			// recorded as a user change.
			bool isFlagLocked = IsLockedChangeFlag();
			try
			{
				LockChangeFlag();
				// Shutdown threads
				CreatorTcpClient.Shutdown();
				// AppProject =앱프로젝트 인스턴스 호출
				AppProject.Instance.Info = new ProjectInfo();
				// ProjectPanel = 프로젝트 패널 인스턴스 호출
				InitializeProjectPanel();
				// The tabs are cleared and the old project document is emptied before a fresh
				// ProjectViewWindow replaces it in the first tab page.
				ClearTabPage();
				
				if( m_ProjectView != null)
					m_ProjectView.Doc.Clear();

				m_ProjectView = new ProjectViewWindow();
				tbc.TabPages[0].Control = m_ProjectView;
				m_ProjectView.Show();
				m_ProjectView.View.UpdateFormInfo (m_ProjectView.Doc);
				ViewZoomToFit(null,null);
			
				InitializeProjectPanel();

				AppProject.Instance.InitAppProject();
				
				ClearUndoData();
				PushNowData();

				// Dropping the clipboard stops data from the previous project being pasted. It
				// also turns off the clipboard condition that ChangeActivateToolBars uses to
				// enable paste.
				if( AppProject.Instance.ClipBoard != null)
					AppProject.Instance.ClipBoard = null;
				SetESPInfo(null);
				SetStatusZoom(100);
				App.PresetPanel.ClearLabelName();
				isFixed = false;
				SetFocusCurrentView();
			}
			finally
			{
				// This restores the lock state captured at entry rather than always unlocking, so
				// a caller that already held the lock keeps it.
				if( isFlagLocked)
					LockChangeFlag();
				else
					UnLockChangeFlag();
			}
			// The flags are cleared after the lock is restored, leaving the new project marked as
			// unchanged.
			SetPositionFlag(false);
			SetChangeFlag(false);
			// Initialize default temperature setting
			AppProject.Instance.InitializeTemperatureDataToDefault();
			
			// Forces a collection and waits for finalizers so the discarded project's objects are
			// released before the new project is used.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		
		}
		/// <summary>
		/// Only prompts when the change state is above zero. No discards the changes, Cancel
		/// aborts, and Yes aborts too if CallFileSaveAs returns false. In every other case a new
		/// project is created.
		/// </summary>
		protected void OnNewProject(object sender, System.EventArgs evt)
		{
			if (this.GetChangeFlagState() > 0)
			{
				DialogResult result = MessageBox.Show(this, "Save changes to document?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				switch (result) 
				{
					case DialogResult.No:   break;
					case DialogResult.Cancel: return;
					case DialogResult.Yes: 
						if (!this.CallFileSaveAs()) return;
						break;
				}
			}
			this.CallNewProject();
		}
		

		/// <summary>
		/// Forwards with a null path. OnLoad uses the same three-argument overload with
		/// DefaultFilePath.
		/// </summary>
		public void OnFileOpen(object sender, System.EventArgs evt)
		{
			OnFileOpen(sender, evt, null);
		}

		/// <summary>
		/// Returns Yes when nothing has changed, so callers treat "no changes" the same as a
		/// successful save. A failed or cancelled Save As turns a Yes answer into Cancel, and No is
		/// returned as chosen.
		/// </summary>
		public DialogResult ShowSaveCheckDialog()
		{
			DialogResult result = DialogResult.Yes;// save the file..
			if (this.GetChangeFlagState() > 0)
			{
				result = MessageBox.Show(this, "Save changes to document?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				switch (result) 
				{
					case DialogResult.No:   break;
					case DialogResult.Cancel: break;
					case DialogResult.Yes: 
						if (!this.CallFileSaveAs()) result = DialogResult.Cancel;
						break;
				}
			}
			return result;
		}

	}
}
