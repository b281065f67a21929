/*
 * Builds the form's menus from mainmenu.xml, dispatches menu clicks to form methods, and maps key
 * presses to toolbar items. CreateMainMenu, CreateDropDownMenu and CreateDropDownMenuEx each
 * reload the XML and build items with ProcessMenuItem. CreateMainMenu also records selected
 * sub-items in the main form's m_MapMenu, keyed by menu ID. SelectMenuItem calls, by reflection,
 * the public method named in an item's Target, so the OnMenu* handlers below must keep their names
 * and their (MenuItemEx, EventArgs) signature. GetKeyHandler picks a toolbar item from a pressed
 * key, then blocks it according to the main ESP's connection state and two allow-lists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;
using IDE;
using IDE.Menus;
using IDE.Collections;
using IDE.Documents;
using IDE.Events;
using IDE.CommandBars;

using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PropertyEditings;

namespace Norvivex.Creator.View
{
	public partial class IDEForm : Form
	{
		/// <summary>
		/// Returns the sub-items of the top-level menu whose Name attribute equals menuName. The
		/// file is read again on every call, so edits to mainmenu.xml show up without a restart.
		/// </summary>
		public static MenuItemExCollection CreateDropDownMenu(string menuName)
		{
			
		/*Read menu file*/
			string path = Application.StartupPath+"./mainmenu.xml";
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			// Each child of the root element describes one top-level menu. The foreach below casts
			// every child to XmlElement, so the root is expected to hold only elements.
			XmlNodeList menuLists = doc.DocumentElement.ChildNodes;
			MenuItemEx currentMenu = null;

			foreach(XmlElement child in menuLists)
			{
				// InnerXml returns markup, so an ampersand in the Name attribute comes back as
				// "&amp;" and has to be turned back into "&" before comparing with menuName.
				String text = child.Attributes["Name"].InnerXml;				
				if (text.IndexOf("&")!=-1)
				{
					text = text.Replace("&amp;","&");
				}
				// The comparison keeps the ampersand: to match a Name of "&Edit", menuName must be
				// "&Edit", not "Edit".
				if(text == menuName)
				{
					currentMenu = ProcessMenuItem(child);
					break;
				}
			}
			
			// menuName has to match one of the top-level Name attributes; otherwise currentMenu is
			// still null when it is read here.
			int	count = currentMenu.MenuItems.Count;			
			MenuItemExCollection temp = new MenuItemExCollection();
			for (int i = 0;i < count; i++)
			{
				// The cast needs every sub-item built by ProcessMenuItem to be a MenuItemEx.
				temp.Add((MenuItemEx)currentMenu.MenuItems[i]);
			}
			return temp;
		}
		
		/// <summary>
		/// Same lookup as CreateDropDownMenu, but it returns a plain MenuItem array, with no cast,
		/// for callers that need the base type.
		/// </summary>
		public static MenuItem[] CreateDropDownMenuEx(string menuName)
		{

			/*Read menu file*/
			string path = Application.StartupPath+"./mainmenu.xml";
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			XmlNodeList menuLists = doc.DocumentElement.ChildNodes;
			MenuItemEx currentMenu = null;

			foreach(XmlElement child in menuLists)
			{
				String text = child.Attributes["Name"].InnerXml;				
				if (text.IndexOf("&")!=-1)
				{
					text = text.Replace("&amp;","&");
				}
				if(text == menuName)
				{
					currentMenu = ProcessMenuItem(child);
					break;
				}
			}
			
			int	count = currentMenu.MenuItems.Count;
			MenuItem[] temp = new MenuItem[count];
			for (int i = 0; i < count; i++)
			{
				temp[i]=currentMenu.MenuItems[i];
			}
			return temp;
		}

		/// <summary>
		/// Builds the whole menu bar with one top-level item per XML child, in file order. It then
		/// fills m_MapMenu so that other code can look up these menu items by ID.
		/// </summary>
		public static MenuItem[] CreateMainMenu()
		{
			/*Read menu file*/
			string path = Application.StartupPath+"./mainmenu.xml";
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			XmlNodeList menuLists = doc.DocumentElement.ChildNodes;

			// The array is sized from the child count, so every child must become a menu entry.
			MenuItem[] main = new MenuItem[menuLists.Count];

			int i = 0;
			foreach(XmlElement child in menuLists)
			{
				main[i++] = ProcessMenuItem(child);
			}
			
			// Maps each menu caption in disableMenu to its ID; the first ten use their array index
			// as the ID. Hashtable.Add throws on a duplicate key, so all of these disableMenu
			// entries must be different strings.
			Hashtable table = new Hashtable();
			table.Add(disableMenu[0], Convert.ToInt32(0));
			table.Add(disableMenu[1], Convert.ToInt32(1));
			table.Add(disableMenu[2], Convert.ToInt32(2));
			table.Add(disableMenu[3], Convert.ToInt32(3));
			table.Add(disableMenu[4], Convert.ToInt32(4));
			table.Add(disableMenu[5], Convert.ToInt32(5));
			table.Add(disableMenu[6], Convert.ToInt32(6));
			table.Add(disableMenu[7], Convert.ToInt32(7));
			table.Add(disableMenu[8], Convert.ToInt32(8));
			table.Add(disableMenu[9], Convert.ToInt32(9));
			table.Add(disableMenu[ID_MENU_SELECTALL], ID_MENU_SELECTALL);
			table.Add(disableMenu[ID_MENU_FIX_ITEMS], ID_MENU_FIX_ITEMS);
			table.Add(disableMenu[ID_MENU_ALIGN_LEFT], ID_MENU_ALIGN_LEFT);
			table.Add(disableMenu[ID_MENU_ALIGN_HORIZONTALCENTER], ID_MENU_ALIGN_HORIZONTALCENTER);
			table.Add(disableMenu[ID_MENU_ALIGN_RIGHT], ID_MENU_ALIGN_RIGHT);
			table.Add(disableMenu[ID_MENU_ALIGN_TOPS], ID_MENU_ALIGN_TOPS);
			table.Add(disableMenu[ID_MENU_ALIGN_VERTICALCENTER], ID_MENU_ALIGN_VERTICALCENTER);
			table.Add(disableMenu[ID_MENU_ALIGN_BOTTOMS], ID_MENU_ALIGN_BOTTOMS);
			table.Add(disableMenu[ID_MENU_SET_MAIN_ESP], ID_MENU_SET_MAIN_ESP);
			
			table.Add(disableMenu[ID_MENU_SCAN], ID_MENU_SCAN);
			
			table.Add(disableMenu[ID_MENU_PROPERTIES], ID_MENU_PROPERTIES);
			table.Add(disableMenu[ID_MENU_COPYPARAMETER], ID_MENU_COPYPARAMETER);
			table.Add(disableMenu[ID_MENU_PASTEPARAMETER], ID_MENU_PASTEPARAMETER);
			table.Add(disableMenu[ID_MENU_SYSTEMMUTE], ID_MENU_SYSTEMMUTE);
			
			string strText;
			// Only the direct children of each top-level menu are searched, so a captioned item
			// nested one level deeper is never registered.
			foreach (MenuItem menuItem in main)
			{
				foreach (MenuItem subMenuItem in menuItem.MenuItems)
				{
					if (subMenuItem == null)
					{
						continue;
					}
					if (subMenuItem.Text == null)
					{
						continue;
					}
					// Mnemonic ampersands are stripped before matching; for example, "Select &All"
					// becomes "Select All", which is the form the table keys must use.
					strText = subMenuItem.Text.Replace("&","");
					// Undo and Redo are hidden and lose their shortcut. A separator right after
					// them is hidden as well, so no orphan separator is left at the top of the
					// menu.
					if (strText == "Undo" || strText == "Redo")
					{
						subMenuItem.Shortcut = Shortcut.None;
						subMenuItem.Visible = false;
						if (((subMenuItem.Index + 1) < menuItem.MenuItems.Count) && (menuItem.MenuItems[subMenuItem.Index+1].Text == "-"))
						{
							menuItem.MenuItems[subMenuItem.Index+1].Visible = false;
						}
					}
            
					// When the ID is already in m_MapMenu, the entry is overwritten but the
					// caption stays in the table. Because of that, a later item with the same
					// caption can replace it again, and the early exit below cannot happen.
					if (table.ContainsKey(strText))
					{
						if (!AppMain.GetMainForm().m_MapMenu.ContainsKey(table[strText]))
						{
							AppMain.GetMainForm().m_MapMenu.Add(table[strText], subMenuItem);
							table.Remove(strText);
						}
						else
						{
							AppMain.GetMainForm().m_MapMenu[table[strText]] = subMenuItem;
						}
					}
            
					// Once every caption has been registered, both loops stop early.
					if (table.Count == 0)
						break;
				}
				if (table.Count == 0)
					break;
			}

			// The Properties item is still built and mapped but is never visible in the menu bar.
			if (AppMain.GetMainForm().m_MapMenu.ContainsKey(ID_MENU_PROPERTIES))
			{
				((MenuItem)AppMain.GetMainForm().m_MapMenu[ID_MENU_PROPERTIES]).Visible = false;
			}
			return main;
		}

		public IDE.CommandBars.ToolBarItem GetUndo()
		{
			return this.undo;
		}
		
		public IDE.CommandBars.ToolBarItem GetRedo()
		{
			return this.redo;
		}
		
		/// <summary>
		/// The path is relative, so it resolves against the process's current directory, not the
		/// startup folder.
		/// </summary>
		public static Bitmap GetIcon(String iconName)
		{
			Icon temp = new Icon("../icons/"+iconName+".ico");
			return temp.ToBitmap();
		}

		public static Icon GetToolBarIcon(String iconName)
		{						
			// Reads the icon from the toolbar resource set. ResourceManager.GetObject returns null
			// for an unknown name, and that null is passed on to the caller.
			Icon icon = (Icon)rmToolBarItems.GetObject(iconName);
			return icon;
		}

		public static Bitmap GetToolBarItemImage(String bmName)
		{
			Bitmap original = (Bitmap)rmToolBarItems.GetObject(bmName);
			return original;
		}

		#region Menus Handler

		/// <summary>
		/// Handles a click on a recent-file entry by calling the form's OnFileOpen overload that
		/// takes a path, passing the path from the item's Tag.
		/// </summary>
		private static void SelectRecentFile( object sender, System.EventArgs e )
		{
			if (typeof(MenuItemEx).IsInstanceOfType(sender))
			{
				MenuItemEx menuItem = (MenuItemEx) sender;
				// The "(None)" placeholder has no Tag, so clicking it does nothing.
				if (!(menuItem.Tag is String))
					return;

				Type openHandlerType = typeof(IDEForm);
				// OnFileOpen is found by name and by exact parameter types, so changing that
				// overload's signature makes openHandler null.
				MethodInfo openHandler = openHandlerType.GetMethod("OnFileOpen",new Type[]{typeof(MenuItemEx),typeof(EventArgs),typeof(String)});
				try
				{
					openHandler.Invoke(mainForm,new Object[]{menuItem,e,(String)menuItem.Tag});

				}
				catch (Exception ex)
				{
					// Errors are only traced: a failed open shows nothing to the user.
					Trace.WriteLine("ERROR OCCURRED!! "+(String)menuItem.Tag);
					Trace.WriteLine(ex.StackTrace);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the "&amp;Recent Files" submenu under the sender from the registry list each
		/// time it runs. Paths that no longer exist on disk are left out.
		/// </summary>
		private static void SelectRecentMenuItem(object sender, System.EventArgs e)
		{
			if (typeof(MenuItemEx).IsInstanceOfType(sender))
			{
				MenuItemEx item = (MenuItemEx) sender;
				MenuItemEx menuItem = null;

				foreach (MenuItemEx Child in item.MenuItems)
				{
					// The match is on the exact caption, including the ampersand. If several
					// children match, the last one is used.
					if (Child.Text == "&Recent Files")
					{
						menuItem = Child;
					}
				}
				if (menuItem == null)
				{
					return;
				}
				menuItem.MenuItems.Clear();
				// In online mode the submenu is cleared and then left empty, without even the
				// "(None)" entry.
				if (App.m_OnlineMode)
				{
					return;
				}
				string[] recentFileList = Registry.GetRecentFileList();
				foreach(string strFilePath in recentFileList)
				{
					FileInfo finfoTemp = new FileInfo(strFilePath);
					if (finfoTemp.Exists)
					{
						MenuItemEx itemTemp = new MenuItemEx(finfoTemp.Name, new EventHandler(SelectRecentFile));
						itemTemp.Tag = strFilePath;
						menuItem.MenuItems.Add(itemTemp);
					}
				}
				// A placeholder is added so the submenu never opens empty when no listed file
				// still exists.
				if (menuItem.MenuItems.Count < 1)
				{
					menuItem.MenuItems.Add(new MenuItemEx("(None)", new EventHandler(SelectRecentFile)));
				}
			}
		}
		
		/// <summary>
		/// Generic click dispatcher. It looks up the public IDEForm method named in the item's
		/// Target and calls it on mainForm.
		/// </summary>
		public static void SelectMenuItem( object sender, System.EventArgs e )
		{
			if (typeof(MenuItemEx).IsInstanceOfType(sender))
			{
				MenuItemEx menuItem = (MenuItemEx) sender;
				// The Recent Files parent is filled by SelectRecentMenuItem and has no action of
				// its own.
				if (menuItem.Text == "&Recent Files")
					return;

				Type handlerType = typeof(IDEForm);
				// GetMethod with no binding flags finds only public methods. A Target with no
				// matching public method leaves handler null, and the resulting exception is only
				// traced by the catch below.
				MethodInfo handler = handlerType.GetMethod(menuItem.Target,new Type[]{typeof(MenuItemEx),typeof(EventArgs)});
				try
				{
					handler.Invoke(mainForm,new Object[]{menuItem,e});
				}
				catch (Exception ex)
				{
					Trace.WriteLine("ERROR OCCURRED!! "+menuItem.Text);
					Trace.WriteLine(ex.StackTrace);
				}
			}
		}
		
		public void OnMenuNewFile(MenuItemEx item,System.EventArgs e)
		{
			this.OnNewProject(item, e);
		}
		

		public void OnMenuOpenFile(MenuItemEx item,System.EventArgs e)
		{
			this.OnFileOpen(item, e);
		}
		
		public void OnMenuSaveFile(MenuItemEx item,System.EventArgs e)
		{
			this.OnFileSave(item, e);
		}
		
		public void OnMenuSaveAsFile(MenuItemEx item,System.EventArgs e)
		{
			this.OnFileSaveAs(item, e);
		}
		public void OnMenuExport(MenuItemEx item,System.EventArgs e)
		{
			this.OnExport(item, e);
		}
		
		public void OnMenuProjectInfo(MenuItemEx item,System.EventArgs e)
		{
			this.OnProjectInfo(item, e);
		}

		public void OnMenuPrintFile(MenuItemEx item,System.EventArgs e)
		{
			this.OnFilePrint(item, e);
		}
		
		public void OnMenuPrintPreviewFile(MenuItemEx item,System.EventArgs e)
		{
			this.OnFilePrintPreview(item, e);
		}
		
		public void OnMenuPrinterSetting(MenuItemEx item,System.EventArgs e)
		{
			this.OnFilePrinterSetting(item, e);
		}

		public void OnMenuExitApprication(MenuItemEx item,System.EventArgs e)
		{
			this.Close();
		}

		public void OnMenuUndo(MenuItemEx item,System.EventArgs e)
		{
			this.editUndoMenuItem_Click(item, e);
		}
		
		public void OnMenuRedo(MenuItemEx item,System.EventArgs e)
		{
			this.editRedoMenuItem_Click(item, e);
		}
		
		public void OnMenuCopyParameter(MenuItemEx item,System.EventArgs e)
		{
			// The parameter-copy handler is called with null sender and null args, so it must not
			// depend on either.
			this.editCopyParameterMenuItem_Click(null, null);
		}

		public void OnMenuPasteParameter(MenuItemEx item,System.EventArgs e)
		{
			this.editPasteParameterMenuItem_Click(null, null);
		}
		
		public void OnMenuCut(MenuItemEx item,System.EventArgs e)
		{
			mainForm.editCutMenuItem_Click(item,e);
		}
	
		public void OnMenuCopy(MenuItemEx item,System.EventArgs e)
		{
			mainForm.editCopyMenuItem_Click(item,e);
		}

		public void OnMenuPaste(MenuItemEx item,System.EventArgs e)
		{
			mainForm.editPasteMenuItem_Click(item,e);
		}
		
		public void OnMenuDelete(MenuItemEx item,System.EventArgs e)
		{
			mainForm.editDeleteMenuItem_Click(item,e);
		}
		
		public void OnMenuSelectAll(MenuItemEx item,System.EventArgs e)
		{
			mainForm.editSelectAllMenuItem_Click(item,e);
		}

		public void OnMenuFixItems(MenuItemEx item,System.EventArgs e)
		{
			this.FixedObject(item,e);
		}
	
		public void OnMenuAlignLeft(MenuItemEx item,System.EventArgs e)
		{
			this.FormatAlignLefts(item,e);
		}

		public void OnMenuAlignHorizontal(MenuItemEx item,System.EventArgs e)
		{
			this.FormatAlignHorizontalCenters(item,e);
		}
		
		public void OnMenuAlignRight(MenuItemEx item,System.EventArgs e)
		{
			this.FormatAlignRights(item,e);
		}

		public void OnMenuAlignTops(MenuItemEx item,System.EventArgs e)
		{
			this.FormatAlignTops(item,e);
		}
		
		public void OnMenuAlignVertical(MenuItemEx item,System.EventArgs e)
		{
			this.FormatAlignVerticalCenters(item,e);
		}
	
		public void OnMenuAlignBottoms(MenuItemEx item,System.EventArgs e)
		{
			this.FormatAlignBottoms(item,e);
		}

		public void OnMenuZoomIn(MenuItemEx item,System.EventArgs e)
		{
			this.ViewZoomIn(item,e);
		}
		
		public void OnMenuZoomOut(MenuItemEx item,System.EventArgs e)
		{
			this.ViewZoomOut(item,e);
		}

		public void OnMenuZoomNormal(MenuItemEx item,System.EventArgs e)
		{
			this.ViewZoomNormal(item,e);
		}
		
		public void OnMenuZoomToFit(MenuItemEx item,System.EventArgs e)
		{
			this.ViewZoomToFit(item,e);
		}

		public void OnMenuGrid(MenuItemEx item,System.EventArgs e)
		{
			this.ToggleGrid(item,e);
		}

		public void OnMenuWire(MenuItemEx item,System.EventArgs e)
		{
			mainForm.controlWire(item,e);	
		}

		public void OnMenuOverView(MenuItemEx item,System.EventArgs e)
		{
			this.ViewOverview(item,e);
		}

		public void OnMenuConnect(MenuItemEx item,System.EventArgs e)
		{
			this.OnConnectButton(item,e);
		}
		
		public void OnMenuScan(MenuItemEx item,System.EventArgs e)
		{
			this.OnScanButton(item,e);
		}

		public void OnMenuSystemMute(MenuItemEx item, System.EventArgs e)
		{
			this.OnSystemMute(item, e);
		}

		/// <summary>
		/// The check mark tracks the window. Each time the item is checked, a new Temperature
		/// window is created and attached to the project's temperature data; unchecking closes the
		/// current window.
		/// </summary>
		public void OnMenuTemperature(MenuItemEx item,System.EventArgs e)
		{
			bool showWindow = true;
			item.Checked = !item.Checked;
			// The item is stored so that ChangeMenuItemTemperatureState can update the same menu
			// item later.
			m_TemperatureMenuItem = item;
			if (item.Checked != true)
			{
				m_Temperature.Close();
			}
			else if (item.Checked == showWindow)
			{
				m_Temperature = new Temperature();
				m_Temperature.AttachTemperature(AppProject.Instance.GetTemperature());
				m_Temperature.Show();
			}
		}

		/// <summary>
		/// Keeps the toolbar button and the menu check mark in step. It uses m_TemperatureMenuItem,
		/// which is set only after OnMenuTemperature has run at least once.
		/// </summary>
		public void ChangeMenuItemTemperatureState(bool bShow)
		{
			temperature.Checked = bShow;
			m_TemperatureMenuItem.Checked = temperature.Checked;
		}

		/// <summary>
		/// A new dialog is created for each call and dropped after ShowDialog returns, so no
		/// settings carry over between openings.
		/// </summary>
		public void OnMenuSetMainESP(MenuItemEx item,System.EventArgs e)
		{
			if (mainESPForm==null)
			{
				mainESPForm = new SetMainESPForm();
			}

			mainESPForm.ShowDialog(App,SetMainESPForm.ESP_TYPE.ALL);

			mainESPForm=null;
		}

		/// <summary>
		/// Runs the DSP resource calculation for one ESP and shows a meter. In the project view
		/// this is the first selected ESP; in an ESP view it is that view's ESP.
		/// </summary>
		public void OnMenuDSPPower(MenuItemEx item,System.EventArgs e)
		{
			GraphView gv = GetCurrentGraphView();
			if ( gv is ProjectView )
			{
				if (this.m_ProjectView == null)
				{
					return;
				}
				// Only the first ESP in the selection is measured, because both outcomes below
				// return.
				foreach ( object o in gv.Selection )
				{
					if ( o is ESP )
					{
						ESP esp = (ESP)o;
						esp.executeCalcEspResources(1);								//測定
						// Exit code 100 reports a repeated device IP address, and 0 opens the
						// meter. Any other code returns without showing anything.
						if ( esp.DspPower.exitCode == 100 )
						{
							MessageBox.Show("Device IPAddress repeat","["+(string)esp["Name"]+"]DSP Resources", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else if (esp.DspPower.exitCode == 0 ) 
						{
							DSPMeter meter = new DSPMeter(esp);
							meter.ShowDialog();
						}
						return;
					}
				}
			}
			else if ( gv is ESPView )
			{
				AbstractNode esp = ((ESPView)gv).esp;
				((ESP)esp).executeCalcEspResources(1);								//測定
				if ( ((ESP)esp).DspPower.exitCode == 100 )
				{
					MessageBox.Show("Device IPAddress repeat","["+(string)((ESP)esp)["Name"]+"]DSP Resources", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (((ESP)esp).DspPower.exitCode == 0 ) 
				{
					DSPMeter meter = new DSPMeter((object)esp);
					meter.ShowDialog();
				}
				return;
			}
			// Reached when the current view is neither kind, or when a project view has no ESP
			// selected.
			MessageBox.Show("please select ESP-88","ControlSpace Designer");
		}

		public void OnMenuUpdateFirmware(MenuItemEx item,System.EventArgs e)
		{
			ExecuteFirmUpdater();
		}

		/// <summary>
		/// Starts the firmware updater if its executable exists. A relative path resolves against
		/// the current directory.
		/// </summary>
		public void ExecuteFirmUpdater()
		{
			Process myProcess = new Process();
			myProcess.StartInfo.FileName = firmUpaterExeName;			
			if ( new FileInfo( myProcess.StartInfo.FileName ).Exists ) {
				myProcess.Start();
			}else{
				MessageBox.Show( myProcess.StartInfo.FileName + " is not installed. ", "Update Firmware", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		public void OnNetworkSetup(MenuItemEx item,System.EventArgs e)
		{
			ExecuteNetworkSetup();
		}
		/// <summary>
		/// Same pattern as ExecuteFirmUpdater, using the network setup executable.
		/// </summary>
		public void ExecuteNetworkSetup()
		{
			Process myProcess = new Process();
			myProcess.StartInfo.FileName = networkSetupExeName;
			if ( new FileInfo( myProcess.StartInfo.FileName ).Exists ) {
				myProcess.Start();
			}else{
				MessageBox.Show( myProcess.StartInfo.FileName + " is not installed. ", "Network Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		public void OnMenuTileHorizontally(MenuItemEx item,System.EventArgs e)
		{
			mainForm.windowTileHorizontallyMenuItem_Click(item,e);
		}

		public void OnMenuTileVertically(MenuItemEx item,System.EventArgs e)
		{
			mainForm.windowTileVerticallyMenuItem_Click(item,e);
		}

		/// <summary>
		/// Each OnWindowContentsC* handler toggles one docked pane: a visible pane is hidden, and a
		/// hidden one is shown and brought to the front.
		/// </summary>
		public void OnWindowContentsC1(object item,System.EventArgs e)
		{
			if (m_Content_DeviceList.Visible == true)
			{
				HideTargetWindow(m_Content_DeviceList,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_DeviceList);
				m_Content_DeviceList.BringToFront();
			}
		}

		public void OnWindowContentsC2(object item,System.EventArgs e)
		{
			if (m_Content_ProjectDirectory.Visible == true)
			{
				HideTargetWindow(m_Content_ProjectDirectory,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_ProjectDirectory);
				m_Content_ProjectDirectory.BringToFront();
			}			
		}

		public void OnWindowContentsC3(object item,System.EventArgs e)
		{
			if (m_Content_Properties.Visible == true)
			{
				HideTargetWindow(m_Content_Properties,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_Properties);
				m_Content_Properties.BringToFront();
			}
		}
		
		public void OnWindowContentsC4(object item,System.EventArgs e)
		{
			if (m_Content_Presets.Visible == true)
			{
				HideTargetWindow(m_Content_Presets,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_Presets);
				m_Content_Presets.BringToFront();
			}
		}
		
		public void OnWindowContentsC5(object item,System.EventArgs e)
		{
			if (m_Content_ParameterSets.Visible == true)
			{
				HideTargetWindow(m_Content_ParameterSets,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_ParameterSets);
				m_Content_ParameterSets.BringToFront();
			}			
		}
		
		public void OnWindowContentsC6(object item,System.EventArgs e)
		{
			if (m_Content_Groups.Visible == true)
			{
				HideTargetWindow(m_Content_Groups,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_Groups);
				m_Content_Groups.BringToFront();
			}
		}
		
		public void OnWindowContentsC7(object item,System.EventArgs e)
		{
			if (m_Content_Timers.Visible == true)
			{
				HideTargetWindow(m_Content_Timers,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_Timers);
				m_Content_Timers.BringToFront();
			}
		}
		
		public void OnWindowContentsC8(object item,System.EventArgs e)
		{
			if (m_Content_Scan.Visible == true)
			{
				HideTargetWindow(m_Content_Scan,true,true);
			}
			else
			{
				ShowTargetWindow(m_Content_Scan);
				m_Content_Scan.BringToFront();
			}
		}
		
		public void OnWindowContentsC9(object item,System.EventArgs e)
		{
			if (m_Content_Logs.Visible == true)
			{
				HideTargetWindow(m_Content_Logs,true,true);
			}
			else
			{
				// Unlike the other panes, the log pane is shown without BringToFront.
				ShowTargetWindow(m_Content_Logs);
			}
		}
		
		public void OnShowWindowContents(object item,System.EventArgs e)
		{
			dm.ShowAllContents();
		}
		
		public void OnHideWindowContents(object item,System.EventArgs e)
		{
			dm.HideAllContents();
		}

		/// <summary>
		/// Removes the saved window layout from the registry first, so that the default state
		/// applied next is not replaced by stored values.
		/// </summary>
		public void OnWindowDefaultSettings(object item,System.EventArgs e)
		{
			AppProject.RemoveRegistry_WindowInfo();
			ToDefaultSetting_SubWindowState();
		}

		/// <summary>
		/// Shows the login dialog unless admin mode is already on. OnSetFixProject runs even when
		/// login is cancelled, so the project lock state is refreshed either way.
		/// </summary>
		public void OnModeAdmin(MenuItemEx item,System.EventArgs e)
		{
			if(adminMode)return;
			LoginForm lf=new LoginForm();
			lf.ShowDialog(this.App);
			if(lf.DialogResult==DialogResult.OK){
				adminMode=true;
			}
			OnSetFixProject();
		}

		public void OnModeUser(MenuItemEx item,System.EventArgs e)
		{
			adminMode=false;
			OnSetFixProject();
		}

		public void OnMenuAbout(MenuItemEx item,System.EventArgs e)
		{
			mainForm.helpAboutMenuItem_Click(item,e);
		}
		
		public void OnMenuHelp(MenuItemEx item,System.EventArgs e)
		{
			System.Diagnostics.Process.Start("../help/CSD_help.chm");
		}

		public void Test(MenuItemEx item,System.EventArgs e)
		{
			MessageBox.Show("TEST");		
		}

		#endregion

		#region ToolBar
		/// <summary>
		/// Keeps only the low seven bits of the key value, which drops modifier flags. For example,
		/// Control+S is 0x20000|0x53, which becomes 0x53 (S). A key press therefore matches a
		/// shortcut whatever its modifiers are.
		/// </summary>
		public Keys GetKeyLow(Keys KeyData)
		{
			int intKeyData = (int) KeyData;
			intKeyData &= 0x007F;
			KeyData = (Keys) intKeyData;

			return KeyData;
		}
		/// <summary>
		/// Sets Item to the toolbar item whose shortcut key matches PressKey and returns true when
		/// an allowed item was found. The checks run in order and do not stop at the first match,
		/// so when two shortcuts share the same low key, the later check wins.
		/// </summary>
		public bool GetKeyHandler(ref ToolBarItem Item, Keys PressKey)
		{
			bool ret = false;
			if (PressKey == GetKeyLow(this.newFile.Shortcut))
			{
				Item = this.newFile;
				ret = true;
			}
			if (PressKey == GetKeyLow(this.openFile.Shortcut))
			{
				Item = this.openFile;
				ret = true;
			}
			if (PressKey == GetKeyLow(this.saveFile.Shortcut))
			{
				Item = this.saveFile;
				ret = true;
			}
			if (PressKey == GetKeyLow(this.export.Shortcut))
			{
				Item = this.export;
				ret = true;
			}
			if (PressKey == GetKeyLow(this.cut.Shortcut))
			{
				Item = this.cut;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.copy.Shortcut))
			{
				Item = this.copy;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.paste.Shortcut))
			{
				Item = this.paste;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.undo.Shortcut))
			{
				Item = this.undo;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.redo.Shortcut))
			{
				Item = this.redo;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.zoomin.Shortcut))
			{
				Item = this.zoomin;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.zoomout.Shortcut))
			{
				Item = this.zoomout;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.grid.Shortcut))
			{
				Item = this.grid;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.wire.Shortcut))
			{
				Item = this.wire;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.fixitem.Shortcut))
			{
				Item = this.fixitem;
				ret = true;
			}

			if(PressKey == GetKeyLow(this.scan.Shortcut))
			{
				Item = this.scan;
				ret = true;
			}

			if(PressKey == GetKeyLow(this.mute.Shortcut))
			{
				Item = this.mute;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.connect.Shortcut))
			{
				Item = this.connect;
				ret = true;
			}

			if (PressKey == GetKeyLow(this.temperature.Shortcut))
			{
				Item = this.temperature;
				ret = true;
			}

			if(PressKey == GetKeyLow(this.projectInfomation.Shortcut))
			{
				Item = this.projectInfomation;
				ret = true;
			}
			
			//オンライン動作:Scan、詳細設定以外Run不可
			AbstractNode[]	nodes = AbstractNode.GetProjectNodes();
			ESP esp = null;
			foreach (AbstractNode node in nodes)
			{
				if (node is ESP && ((ESP)node).MainESP)
				{
					esp = (ESP)node;
					break;
				}
			}

			if (esp != null)
			{
				if (esp.IsConnectedToDevice)
				{
					// While the main ESP is connected, only items in m_MapOnlineRunAbleShortCut
					// are allowed.
					if (m_MapOnlineRunAbleShortCut.Contains(Item) == false)
					{
						Item = null;
						ret = false;
					}
				}
				else
				{
					// While the main ESP is not connected, the mute shortcut is blocked.
					if (object.ReferenceEquals(Item, this.mute))
					{
						Item = null;
						ret = false;
					}
				}
			}
			// A final filter applied in every case. It also clears an Item passed in by the caller
			// when no shortcut matched, as long as that item is not in this list.
			if (m_MapSPModuleFocusedRunAbleShortCut.Contains(Item) == false)
			{
				Item = null;
				ret = false;

			}
			return ret;
		}
		#endregion
	}
}
