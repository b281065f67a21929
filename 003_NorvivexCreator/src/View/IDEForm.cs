/*
 * Main window of the editor, a partial form class that hosts the project graph tab, the docked
 * side panels and the menus. The panels have to be built by CreateWindows before
 * CreateDockingWindows registers them with the docking manager, which in turn has to exist before
 * the layout, tab and offset methods run. Static change flags record unsaved position and data
 * edits, and every change to them rebuilds the title through the overridden Text property. Window
 * geometry and docking layout are turned into strings so they can be stored and restored.
 * OnClosing leaves online mode, asks to save, stores window info and disconnects connected ESP
 * devices, in that order.
 */
using Norvivex.Creator.General;
using IDE.Menus;
using Norvivex.Creator.Presets;
using Norvivex.Creator.ParameterSets;
using Norvivex.Creator.Groups;
using Norvivex.Creator.Timers;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IDE.WinControls;
using IDE.CommandBars;
using IDE.MenuUtility;

using System.Collections;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Text;
using Northwoods.Go;
using System.Resources;
using Microsoft.Win32;
using System.IO;

using Norvivex.Creator.Controller;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Models;
using Norvivex.Creator.Boards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Scan;
using Norvivex.Creator.Xml;
using Norvivex.Creator.Controls;

using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using AppCommon;

namespace Norvivex.Creator.View
{
	public partial class IDEForm : System.Windows.Forms.Form
	{
        #region Public Const Values

		#region Public Const Value
		public const int	InputPartID_Base			= 1;
		public const int	OutputPartID_Base			= 65;
		public const int	GPIPartID_Base				= 130;
		public const int	OtherPartID_Base			= 150;

		public const int	Device_Base					= 500000;

		/// <summary>
		/// Each ratio is the reciprocal of the other (0.8 × 1.25 = 1.0), so applying one and then
		/// the other returns the original scale.
		/// </summary>
		public const float	ViewToZoomRatio				= 0.8f;
		public const float	ZoomToViewRatio				= 1.25f;
		#endregion

		#region Position Info
		/// <summary>
		/// Single-character codes for docking positions and panels; the plain positions use capital
		/// letters, the panels lowercase letters.
		/// </summary>
		public const string 	POSITION_NULL			= " ";
		public const string 	POSITION_LEFT			= "L";
		public const string 	POSITION_RIGHT			= "R";
		public const string 	POSITION_BOTTOM			= "B";
		public const string 	POSITION_TOP			= "T";
		public const string 	POSITION_FREE			= "N";
		public const string 	POSITION_DEVICE			= "a"; //Device List
		public const string 	POSITION_PROJECT		= "b"; //Project Directory
		public const string 	POSITION_PROPERTY		= "c"; //Properties
		public const string 	POSITION_PRESET			= "d"; //Presets
		public const string 	POSITION_PARAMETER	    = "e"; //ParameterSets
		public const string 	POSITION_GROUP		    = "f"; //Groups
		public const string 	POSITION_TIMER		    = "g"; //Timers
		public const string 	POSITION_SCAN		    = "h"; //Scan
		public const string 	POSITION_LOG		    = "i"; //Logs
		#endregion

		#region Public Const Int
		private const int 	ID_MENU_NEW				= 0;
		private const int	ID_MENU_OPEN			= 1;
		private const int 	ID_MENU_RECENT_FILES	= 2;
		private const int 	ID_MENU_EXIT			= 3;
		private const int 	ID_MENU_UNDO			= 4;
		private const int 	ID_MENU_REDO			= 5;
		private const int 	ID_MENU_CUT				= 6;
		private const int 	ID_MENU_COPY			= 7;
		private const int 	ID_MENU_PASTE			= 8;
		private const int 	ID_MENU_DELETE			= 9;
		private const int 	ID_MENU_SELECTALL		= 10;
		private const int 	ID_MENU_FIX_ITEMS		= 11;
		private const int 	ID_MENU_ALIGN_LEFT		= 12;
		private const int 	ID_MENU_ALIGN_HORIZONTALCENTER = 13;
		private const int 	ID_MENU_ALIGN_RIGHT		= 14;
		private const int 	ID_MENU_ALIGN_TOPS		= 15;
		private const int 	ID_MENU_ALIGN_VERTICALCENTER = 16;
		private const int 	ID_MENU_ALIGN_BOTTOMS	= 17;
		private const int 	ID_MENU_SET_MAIN_ESP	= 18;
		private const int 	ID_MENU_SCAN			= 19;
		private const int 	ID_MENU_PROPERTIES		= 20;
		private const int 	ID_MENU_COPYPARAMETER	= 21;
		private const int 	ID_MENU_PASTEPARAMETER	= 22;
		private const int 	ID_MENU_SYSTEMMUTE	    = 23;
		#endregion

        #endregion
        #region Event Handlers

        /// <summary>
        /// Static event, so handlers stay attached to the type rather than to a single form
        /// instance.
        /// </summary>
        public static event ConnectChangedEventHandler ConnectChanged;

        #endregion
        #region Public Values

		public string				DefaultFilePath;

		public int					NUMBER_SAMPLES	= 1;
		public int					DELAY_MEMORIES	= 50; // milliseconds

		private static System.Resources.ResourceManager rm = null;
		private static System.Resources.ResourceManager rmToolBarItems = null;
		private static System.Resources.ResourceManager rmImages = null;
		private static ImageList myImageList;

        #endregion

        #region Form Items
		private ToolBarEx standardToolBar;
		private TextComboBox zoomBox;
		private ReBar reBar;
		public NodeList m_NodeList;
		public ProjectDirectoryPanel m_ProjectDirectory;
		public GraphViewWindow m_ProjectView;
		private PresetPanel m_PresetPanel;
		private GroupsPanelForm m_GroupsPanel;
		private TimerPanel m_TimerPanel;
		private ParameterSetPanel m_parameterSetPanel;
		private Crownwood.DotNetMagic.Controls.TabControl tbc;
		private ComboBox comboBox1;
		private StatusBarEx sbEx;
		private PasswdForm m_PasswdForm;
		private ScanWindow m_scanWindow;
		public DockingManager				dm;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_DeviceList;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_ProjectDirectory;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_Properties;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_Presets;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_ParameterSets;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_Groups;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_Timers;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_Scan;
		public Crownwood.DotNetMagic.Docking.Content	m_Content_Logs;

		private System.Windows.Forms.Form myOverviewForm;
		private Northwoods.Go.GoOverview myOverview;
		private GraphNodeForm myGraphNodeForm;

        #endregion

        #region ToolBar Items

		#region Standard
		private ToolBarItem copy;
		private ToolBarItem newFile;
		private ToolBarItem openFile;
		private ToolBarItem saveFile;
		private ToolBarItem cut;
		private ToolBarItem paste;
		private ToolBarItem undo;
		private ToolBarItem redo;
		#endregion

		#region View
		private ToolBarItem zoomin;
		private ToolBarItem zoomout;
		private ToolBarItem grid;
		private ToolBarItem wire;
		#endregion
		
		#region Tools
		private ToolBarItem connect;
		private ToolBarItem scan;
		private ToolBarItem fixitem;
		private ToolBarItem mute;
		private ToolBarItem export;
		private ToolBarItem temperature;
		private ToolBarItem mainESP;
		private ToolBarItem dspPower;
		#endregion
		
		#region Windows
		private ToolBarItem w_devices;
		private ToolBarItem w_projects;
		private ToolBarItem w_presets;
		private ToolBarItem w_paramsets;
		private ToolBarItem w_groups;
		private ToolBarItem w_timers;
		private ToolBarItem w_scan;
		#endregion

		#region Dedicated properties
		private ToolBarItem copyparameter;
		private ToolBarItem pasteparameter;
		private ToolBarItem propertydialog;
		private ToolBarItem projectInfomation;
        #endregion

        #endregion

        private System.ComponentModel.IContainer components;

        #region Membar Function

		/// <summary>
		/// Returns only the file-name part of the open document's location, or "" when no project
		/// panel, document or location is available.
		/// </summary>
		public string GetFileTitle()
		{
			if(ProjectPanel == null || ProjectPanel.Doc == null || ProjectPanel.Doc.Location == null || ProjectPanel.Doc.Location == "")
			{
				return "";
			}
			return GetLastArea(this.ProjectPanel.Doc.Location);
		}
		/// <summary>
		/// Takes the text after the last backslash, e.g. "C:\proj\show.xml" gives "show.xml"; a
		/// string without backslashes comes back unchanged.
		/// </summary>
		public string GetLastArea(string strFullPath)
		{
			if(strFullPath == null)
			{
				return "";
			}
			string[] strSplit = strFullPath.Split('\\');
			if(strSplit.Length == 0)
			{
				return "";
			}
			return strSplit[strSplit.Length -1 ];
		}
		/// <summary>
		/// Builds the document part of the window title: "Untitled" or the file name, plus "*"
		/// whenever any change flag is set. For example, with only the position flag set (state 1),
		/// "show.xml" becomes "show.xml*".
		/// </summary>
		public string GetPreTitle()
		{
			string strTitle;
			if(ProjectPanel == null || ProjectPanel.Doc == null || ProjectPanel.Doc.Location == null || ProjectPanel.Doc.Location == "")
			{
				strTitle = "Untitled";
			}
			else
			{
				strTitle = GetLastArea(this.ProjectPanel.Doc.Location);
			}

			switch(GetChangeFlagState() > 0)
			{
				case true:
					strTitle += "*";
					break;
				case false:
					strTitle += "";
					break;
			}

			return strTitle;
        }

        #endregion

        #region Public Defined

		/// <summary>
		/// Produces "Normal", "Maximized" or "Minimized", the names SetIDEFormState accepts.
		/// </summary>
		public string GetIDEFormState()
		{
			return WindowState.ToString();
		}
		/// <summary>
		/// Null turns into " ", which no case matches, so it falls through to default and gives
		/// Normal. "Minimized" also restores to Normal, so a stored state never reopens the form
		/// minimized.
		/// </summary>
		public void SetIDEFormState(string strData)
		{
			if(strData == null)
			{
				strData = " ";
			}
			switch(strData)
			{
				default:
				case "Normal":
					WindowState = FormWindowState.Normal;
					break;
				case "Maximized":
					WindowState = FormWindowState.Maximized;
					break;
				case "Minimized":
					WindowState = FormWindowState.Normal;
					break;
			}
		}
		public static string m_strBackName;

		protected WindowManager m_WindowManager;

		int m_iUndoCountMax;
		public void SetUndoCountMax(int iUndoCount)
		{
			m_iUndoCountMax = iUndoCount;
		}
		public int GetUndoCountMax()
		{
			return m_iUndoCountMax;
		}
		#region Iconic Area

		/// <summary>
		/// Must run before FormalizeFromNowProjectNode or GetWindowManager is used, because until
		/// then m_WindowManager is null.
		/// </summary>
		public void InitializeIconicArea()
		{
			m_WindowManager = new WindowManager();

			m_WindowManager.Initialize(160, 32);
		}
		public void FormalizeFromNowProjectNode()
		{
			m_WindowManager.FormalizeFromNowProjectNode();
		}
		public WindowManager GetWindowManager()
		{
			return m_WindowManager;
		}
        #endregion
        #region Window Configuraion

		public WindowContent m_AreaLeft;
		public WindowContent m_AreaTop;
		public WindowContent m_AreaRight;
		public WindowContent m_AreaBottom;
		public Hashtable m_MapContentWindowTypeFormContent;
		public Hashtable m_MapContentShowPositionIndex;
		public ArrayList m_ArrayContentList;
		public ArrayList m_ArrayLastShowPosition;
		public Rectangle m_LastShowNormalPosition;

		private ArrayList m_MapOnlineRunAbleShortCut;
		private ArrayList m_MapSPModuleFocusedRunAbleShortCut;
		private ArrayList m_ArrayToolBarItems;
		private string m_strRealName;
		public bool m_bCallBase;
        private Temperature m_Temperature;
        private MenuItemEx m_TemperatureMenuItem;
        private SetMainESPForm mainESPForm;
        private string firmUpaterExeName = "Norvivex_FW_Updater_Installer.exe";
        private string networkSetupExeName = "Norvivex_ESP_IPAddressSetupTool.exe";
		private bool m_bLockZoomChange;
        private AboutBoxForm aboutBoxForm;

        public bool m_OnlineMode;
		public int m_OnlineActiveMode;

		/// <summary>
		/// Saves the docking layout as ASCII bytes and widens each byte into one char, so
		/// SetIDEFormWindowsString can reverse it byte for byte. The first tab is selected while
		/// the layout is saved, and afterwards the selection is set back from the selectedTabIndex
		/// field, not from the tab control's previous index.
		/// </summary>
		public string GetIDEFormWindowsString()
		{
			string strDataBuffer = "";
			byte[] strData;
			int iBackup = selectedTabIndex;
			tbc.SelectedIndex = 0;
			try
			{
				strData = dm.SaveConfigToArray(System.Text.Encoding.ASCII);
				for (int i = 0; i < strData.Length; i++)
				{
					try
					{
						strDataBuffer += (char)strData[i];
					}
					catch
					{
					}
				}
			}
			catch
			{
				try
				{
					strData = dm.SaveConfigToArray(System.Text.Encoding.ASCII);
					for (int i = 0; i < strData.Length; i++)
					{
						try
						{
							strDataBuffer += (char)strData[i];
						}
						catch
						{
						}
					}
				}
				catch
				{
				}


			}
			
			tbc.SelectedIndex = iBackup;
			return strDataBuffer;
		}
		/// <summary>
		/// Narrows each char back to one byte, which reverses GetIDEFormWindowsString. The string
		/// must not be null. Errors from loading the layout are not caught here, so the method
		/// returns true or throws.
		/// </summary>
		public bool SetIDEFormWindowsString(string strDataBuffer)
		{
			byte[] strData = new byte[strDataBuffer.Length];
			for (int i = 0; i < strDataBuffer.Length; i++)
			{
				strData[i] = (byte)strDataBuffer[i];
			}
			dm.LoadConfigFromArray(strData);

			return true;
		}

        #endregion

        #endregion
        #region Public Defined

		private string XmlTempFile;
		private string CabTempFile;
		
		#region Main Menu

		private Hashtable m_MapMenu;

        #endregion

        #region Undo Buffer

		private ArrayList m_ArrayUndoList;

		private int m_iNowUndoCountIndex = 0;

		private bool m_bUndoRedo = false;

        #endregion

        #region Windows Info
		private int selectedTabIndex;
		/// <summary>
		/// Keeps m_LastShowNormalPosition in step with the form's real bounds, so GetStringGeometry
		/// can report the last normal placement even after the window is maximized. Keys other than
		/// the four listed are ignored.
		/// </summary>
		public void SetStringGeometry(string strTarget,int iValue)
		{
			switch(strTarget)
			{
				case "Width":
					m_LastShowNormalPosition.Width = iValue;
					this.Width = iValue;
					break;
				case "Height":
					m_LastShowNormalPosition.Height= iValue;
					this.Height = iValue;
					break;
				case "X":
					m_LastShowNormalPosition.X = iValue;
					this.Left = iValue;
					break;
				case "Y":
					m_LastShowNormalPosition.Y = iValue;
					this.Top = iValue;
					break;
			}
		}
		/// <summary>
		/// Mirrors SetStringGeometry and returns "" for an unknown key.
		/// </summary>
		public string GetStringGeometry(string strTarget)
		{
			switch(strTarget)
			{
				case "Width":
					return m_LastShowNormalPosition.Width.ToString();
				case "Height":
					return m_LastShowNormalPosition.Height.ToString();
				case "X":
					return m_LastShowNormalPosition.X.ToString();
				case "Y":
					return m_LastShowNormalPosition.Y.ToString();
			}
			return "";
		}
		#endregion

		#region Working Flags
		private bool isFixed;
		bool adminMode;
		
		public static bool IsLockedChangeFlag()
		{
			return m_bLockChangeFlag;
		}
		public static void LockChangeFlag()
		{
			m_bLockChangeFlag = true;
		}
		public static void UnLockChangeFlag()
		{
			m_bLockChangeFlag = false;
		}
		/// <summary>
		/// Combines the two flags as bits: 1 for a position change and 2 for a data change, giving
		/// 0 to 3, e.g. both set gives 3. Callers only test for a value greater than zero.
		/// </summary>
		public static int GetChangeFlagState()
		{
			int iFlag=0;
			if(m_bChangePosition)
			{
				iFlag += 1;
			}
			if(m_bChangeData)
			{
				iFlag += 2;
			}
			return iFlag;
		}
		#endregion
        #endregion

        #region Private Methods

        public static IDEForm App
        {
            get
            {
                return mainForm;
            }
        }

		/// <summary>
		/// Ignored while the flags are locked. Otherwise the title is rebuilt on every call, even
		/// when the value does not change.
		/// </summary>
		public static void SetPositionFlag(bool bChange)
		{
			if(IsLockedChangeFlag())
			{
				return;
			}
			m_bChangePosition = bChange;
			IDEForm l_TargetForm = AppMain.GetMainForm();
			if(l_TargetForm != null)
			{
				l_TargetForm.ChangeTitile();
			}
		}
		/// <summary>
		/// The title is rebuilt only when the data flag actually flips. The online-change flag is
		/// only ever set to true here and is never cleared by this method.
		/// </summary>
		public static void SetChangeFlag(bool bChanged)
		{
			if(IsLockedChangeFlag())
			{
				return;
			}
			if(m_bChangeData != bChanged)
			{
				m_bChangeData = bChanged;
				IDEForm l_TargetForm = AppMain.GetMainForm();
				if(l_TargetForm != null)
				{
					l_TargetForm.ChangeTitile();
				}
			}
			if(bChanged)
			{
				m_bOnlineChangeData = bChanged;
			}
		}
		/// <summary>
		/// Reassigns Text to itself with m_bCallBase set, so the getter hands back the base text
		/// and the setter recomputes the "name - file" title from the current flags. The flag is
		/// then cleared so later reads return m_strRealName again.
		/// </summary>
		public void ChangeTitile()
		{
			m_bCallBase = true;
			this.Text = this.Text;
			m_bCallBase = false;
		}
		private void IDEForm_TextChanged(object sender, System.EventArgs e)
		{
			m_bCallBase = false;
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// While m_strRealName is set and no title refresh is running, reads return the bare
		/// application name rather than the full caption.
		/// </summary>
		public override System.String Text
		{
			get
			{
				if(m_strRealName != null && !m_bCallBase)
				{
					return m_strRealName;
				}
				return base.Text;
			}

			// Until m_strRealName is set, the value is passed straight to the base class. After
			// that the assigned value is ignored and the caption is rebuilt as m_strRealName + " -
			// " + GetPreTitle(), e.g. "App - show.xml*". The caption is left as it is when
			// XmlTempFile ends with the file name, so XmlTempFile must be non-null by then.
			set
			{
				if(m_strRealName == null)
				{
					m_bCallBase = true;
					base.Text = value;
					return;
				}
				string l_strValue = GetPreTitle();
				if(!XmlTempFile.EndsWith(l_strValue.Replace("*","")))
				{
					m_bCallBase = true;
					base.Text = m_strRealName + " - " + l_strValue;
				}
			}
		}

		/// <summary>
		/// Hands out the image resource manager, which stays null until it is assigned elsewhere.
		/// </summary>
		public static System.Resources.ResourceManager GeneralResources
		{
			get
			{
				return rmImages;
			}
		}

        #endregion

        #region Initialize

		/// <summary>
		/// Does nothing for a null node, and passes null as the last argument to the node's setter.
		/// </summary>
		public static void SetProperty(AbstractNode l_TargetNode,string strBankName,string strPropertyName,object DataValue)
		{
			if(l_TargetNode != null)
			{
				l_TargetNode.SetPropertyValueFromOutSide(strBankName,strPropertyName,DataValue,null);
			}
		}

		/// <summary>
		/// Only the upper bound of the index is checked, so it must be zero or more. Empty preset
		/// slots are skipped.
		/// </summary>
		public static void RecallPresetFromESP(int index)
		{
			if(index < AppProject.Instance.Presets.Length)
			{
				Preset l_TargetPreset = AppProject.Instance.Presets[index];
				if(l_TargetPreset != null)
				{
					l_TargetPreset.Flashback();
				}
			}
		}
		/// <summary>
		/// Cancelling the event suppresses the docking manager's own context menu everywhere.
		/// </summary>
		private void OnDockingManager_ContextMenu(Crownwood.DotNetMagic.Menus.PopupMenu pm, System.ComponentModel.CancelEventArgs cea)
		{
			cea.Cancel = true;
		}
		/// <summary>
		/// Registers each panel in m_ArrayContentList at most once; the Properties content is not
		/// added here. The default layout is then read from DefaultWindowSetting.xml in the startup
		/// folder into a buffer sized to the stream length, and decoded as UTF-8.
		/// </summary>
		public void ToDefaultSetting_SubWindowState_Base()
		{
			if(!m_ArrayContentList.Contains(m_Content_DeviceList))
			{
				m_ArrayContentList.Add(m_Content_DeviceList);
			}
			if(!m_ArrayContentList.Contains(m_Content_ProjectDirectory))
			{
				m_ArrayContentList.Add(m_Content_ProjectDirectory);
			}
			if(!m_ArrayContentList.Contains(m_Content_Presets))
			{
				m_ArrayContentList.Add(m_Content_Presets);
			}
			if(!m_ArrayContentList.Contains(m_Content_ParameterSets))
			{
				m_ArrayContentList.Add(m_Content_ParameterSets);
			}
			if(!m_ArrayContentList.Contains(m_Content_Groups))
			{
				m_ArrayContentList.Add(m_Content_Groups);
			}
			if(!m_ArrayContentList.Contains(m_Content_Timers))
			{
				m_ArrayContentList.Add(m_Content_Timers);
			}
			if(!m_ArrayContentList.Contains(m_Content_Scan))
			{
				m_ArrayContentList.Add(m_Content_Scan);
			}

			System.IO.Stream layoutStream;
			layoutStream =	File.OpenRead(Application.StartupPath + "/DefaultWindowSetting.xml");
			byte[] b	= new byte[layoutStream.Length];
			int	i;
			int	n=0;
			while(true)
			{
				i = layoutStream.ReadByte();
				if(i < 0)
				{
					break;
				}
				b[n] = (byte) i;
				n++;
			}



			System.Text.Encoding enc = System.Text.Encoding.GetEncoding("UTF-8");
			string l_SourceData = enc.GetString(b);
			// The layout file names the device panel "Device List". When the panel carries another
			// name, the text is rewritten so the saved content still matches a registered content
			// title.
			if(m_NodeList.Name != "Device List")
			{
				l_SourceData = l_SourceData.Replace("Content Name=\"Device List\"","Content Name=\"SP Tool Kit\"");
			}
			b = enc.GetBytes(l_SourceData);

            // A layout that fails to load is ignored, leaving the current arrangement as it is;
            // the file is closed in either case.
            try
            {
                dm.LoadConfigFromArray(b);
            }
            catch (Exception)
            {
            }

            layoutStream.Close();
		}
		/// <summary>
		/// After the default layout is loaded, the device list is moved to the top-left corner and
		/// shown.
		/// </summary>
		public void ToDefaultSetting_SubWindowState()
		{
			ToDefaultSetting_SubWindowState_Base();

			m_Content_DeviceList.DisplayLocation = new Point(0,0);
			ShowTargetWindow(m_Content_DeviceList);
		}

		/// <summary>
		/// Only creates and initializes the panels. CreateDockingWindows registers these instances,
		/// so this has to run first. The project view is created as ProjectViewWindow but kept in a
		/// GraphViewWindow field.
		/// </summary>
		public void CreateWindows()
		{
			m_ProjectView = new ProjectViewWindow();
			m_NodeList = new NodeList();
			m_ProjectDirectory = new ProjectDirectoryPanel();
			myGraphNodeForm = new GraphNodeForm();
			m_NodeList.InitializeWindow();
			m_PresetPanel = new PresetPanel();
			m_parameterSetPanel = new ParameterSetPanel();
			m_GroupsPanel = new GroupsPanelForm();
			m_TimerPanel = new TimerPanel();
			m_scanWindow = new ScanWindow();

		}

		/// <summary>
		/// The tab control becomes the inner area and the rebar the outer edge that panels dock
		/// against. The content titles given here are the names that saved layout strings refer to.
		/// </summary>
		public void CreateDockingWindows()
		{
			SuspendLayout();

			dm = new DockingManager(this, Crownwood.DotNetMagic.Common.VisualStyle.IDE);

			dm.InnerControl = this.tbc;
			dm.OuterControl = this.reBar;

			m_Content_DeviceList       = dm.Contents.Add(this.m_NodeList, "Device List");
			m_Content_ProjectDirectory = dm.Contents.Add(this.m_ProjectDirectory, "Project Directory");
			m_Content_Properties       = dm.Contents.Add(this.myGraphNodeForm, "Properties");
			m_Content_Presets          = dm.Contents.Add(this.m_PresetPanel, "Presets");
			m_Content_ParameterSets    = dm.Contents.Add(this.m_parameterSetPanel, "Parameter Sets");
			m_Content_Groups           = dm.Contents.Add(this.m_GroupsPanel, "Groups");
			m_Content_Timers           = dm.Contents.Add(this.m_TimerPanel, "Timers");
			m_Content_Scan             = dm.Contents.Add(this.m_scanWindow, "Scan");

			dm.InactiveTextColor = Color.Black;
			dm.ActiveTextColor = Color.LightCyan;
			dm.ActiveColor = Color.FromArgb(64, 64, 64);
			
			// Icon files are loaded from a path relative to the process working directory, and
			// each one is resized to 16×16 for its tab.
			m_Content_Properties.Icon = new Icon(new Icon("../icons/properties.ico"),16,16);
			m_Content_Presets.Icon = new Icon(new Icon("../icons/Project.ico"),16,16);
			m_Content_ParameterSets.Icon = new Icon(new Icon("../icons/device.ico"),16,16);
			m_Content_Groups.Icon = new Icon(new Icon("../icons/groups.ico"),16,16);
			m_Content_Timers.Icon = new Icon(new Icon("../icons/timer.ico"),16,16);
			m_Content_Scan.Icon = new Icon(new Icon("../icons/Tool.Scan.ico"),16,16);

			ResumeLayout(false);
		}
		/// <summary>
		/// Adds the single "Project View" tab hosting the graph view. When it is the first tab, it
		/// is the one GetIDEFormWindowsString selects while saving.
		/// </summary>
		public void InitialTabPage()
		{
			tbc.ShowClose = true;
			Crownwood.DotNetMagic.Controls.TabPage l_TabPage = new Crownwood.DotNetMagic.Controls.TabPage("Project View",m_ProjectView);
			l_TabPage.SelectTextColor = Color.Blue;
			l_TabPage.InactiveTextColor = Color.Gainsboro;
			tbc.TabPages.Add(l_TabPage);
		}
		/// <summary>
		/// Sets floating sizes of 200×500 for the three tall panels and 500×250 for the five wide
		/// ones, then shows the five wide panels. The device list, project directory and properties
		/// panels are not shown by this method.
		/// </summary>
		public void ControlContentsOffset()
		{
			m_Content_DeviceList.FloatingSize       = new Size(200,500);
			m_Content_ProjectDirectory.FloatingSize = new Size(200,500);
			m_Content_Properties.FloatingSize       = new Size(200,500);
			m_Content_Presets.FloatingSize          = new Size(500,250);
			m_Content_ParameterSets.FloatingSize    = new Size(500,250);
			m_Content_Groups.FloatingSize           = new Size(500,250);
			m_Content_Timers.FloatingSize           = new Size(500,250);
			m_Content_Scan.FloatingSize             = new Size(500,250);

			dm.ShowContent(m_Content_Presets);
			dm.ShowContent(m_Content_ParameterSets);
			dm.ShowContent(m_Content_Groups);
			dm.ShowContent(m_Content_Timers);
			dm.ShowContent(m_Content_Scan);
			dm.ShowContent(m_Content_Scan);
		}
		
		#endregion
        #region Menu Process

		/// <summary>
		/// Builds a menu item and its children recursively from an XML element. Every element must
		/// carry the Name, Shortcut, Icon, Checked, Radio, Enabled and Target attributes, and every
		/// child node must be an element.
		/// </summary>
		public static IDE.Menus.MenuItemEx ProcessMenuItem(XmlElement xmlelement)
		{
			string label	= xmlelement.Attributes["Name"].InnerXml;
			// The escaped "&amp;" is turned back into the plain "&" that marks the mnemonic key in
			// the menu text.
			if(label.IndexOf("&") != -1)
			{
				label = label.Replace("&amp;","&");
			}
			string shortcut	= xmlelement.Attributes["Shortcut"].InnerXml;
			string icon		= xmlelement.Attributes["Icon"].InnerXml;
			string ckd		= xmlelement.Attributes["Checked"].InnerXml;
			string radio	= xmlelement.Attributes["Radio"].InnerXml;
			string enb		= xmlelement.Attributes["Enabled"].InnerXml;
			string lnk		= xmlelement.Attributes["Target"].InnerXml;

			System.Windows.Forms.Shortcut sh = System.Windows.Forms.Shortcut.None;
			// The shortcut text is looked up by reflection as a static field name of the Shortcut
			// enum, e.g. "CtrlS" gives Shortcut.CtrlS. A name that is not a member makes the
			// reflection call throw.
			if(shortcut != "")
			{
				sh  = (System.Windows.Forms.Shortcut)(typeof(System.Windows.Forms.Shortcut).InvokeMember(shortcut, System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.GetField, null, typeof(System.Windows.Forms.Shortcut), new object[0]));
			}
			IDE.Menus.MenuItemEx rb = new IDE.Menus.MenuItemEx(label,new System.EventHandler(SelectMenuItem),sh);
			// Only the top-level "&File" menu gets a popup handler, so its recent-file entries can
			// be filled in each time it opens.
			if(rb.Text == "&File")
				rb.Popup += new EventHandler(SelectRecentMenuItem);
			// If the icon cannot be loaded, the item keeps no icon and construction carries on.
			try
			{
				if(icon != "")
					rb.Icon	= GetIcon(icon);
			}
			catch
			{
			}
			// Only the exact text "True" turns Checked or Radio on, and only "False" turns Enabled
			// off; any other value keeps the default.
			if(ckd == "True")
				rb.Checked = true;
			if(enb == "False")
				rb.Enabled = false;
			if(radio == "True")
				rb.RadioCheck = true;
			
			XmlNodeList ChildNodes = xmlelement.ChildNodes;
			System.Windows.Forms.MenuItem[] rbArray = null;
			if(ChildNodes.Count > 0)
			{
				rbArray = new System.Windows.Forms.MenuItem[ChildNodes.Count];
				int i = 0;
				foreach(XmlElement node in ChildNodes)
				{
					rbArray[i] = ProcessMenuItem(node);
					if(rbArray[i] != null)
						rb.MenuItems.Add(rbArray[i]);
					i++;
				}
            }
			// The Target text is stored on the item for the shared SelectMenuItem handler to use.
			rb.Target = lnk;
			return rb;
		}

        #endregion

		public Norvivex.Creator.Presets.PresetPanel GetPrimaryPresetPanel()
		{
			return m_PresetPanel;
		}

		/// <summary>
		/// The steps run in order: leave online mode, deal with unsaved changes, store window info
		/// and disconnect devices. Cancelling at either prompt stops the later steps.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
            if (m_OnlineMode)
            {
                // Must exit off-line mode first or console/device access will hang upon shutdown in cases where
                // the application cannot connect to the console/device after attempting to cache data.
                //
                string msg = "Must go off-line before exiting.  Go off-line?" + System.Environment.NewLine + System.Environment.NewLine;

                DialogResult ret = MessageBox.Show(msg, "Close", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (ret == DialogResult.Yes)
                {
                    // The connect handler is called with null sender and args, then the mode is
                    // switched to offline.
                    this.OnConnectButton(null, (EventArgs)null);
                    this.modeToOffline();
                }
                else
                {
                    e.Cancel = true;  // Cancel close.
                    base.OnClosing(e);
                    return;
                }

            }

			// Yes saves through OnClosingSaveAs, No discards the changes, and Cancel keeps the
			// form open. When the save fails, the method returns at once without calling the base
			// OnClosing.
			if(GetChangeFlagState() > 0)
			{
				DialogResult dlr = MessageBox.Show(null,"Save changes to document?",this.Text,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning);
				switch(dlr)
				{
					case DialogResult.No:
						break;

					case DialogResult.Cancel:
						e.Cancel = true;
						break;
					
					case DialogResult.Yes:
			            bool ret = this.OnClosingSaveAs();

			            if (!ret)
			            {
				            e.Cancel = true; // Save failed or user cancelled, so don't close
				            return;
			            }

						break;
				}
			}
			if(!e.Cancel)
			{
				// Window placement is written to the registry only when the close goes ahead.
				AppProject.SetRegistry_WindowInfo();
			}
			// Connected ESP devices are disconnected only when the close goes ahead;
			// level monitoring stops first, and only while the socket is still connected.
			AbstractNode[] espNodeList = App.ProjectPanel.GetDevicesList(typeof(ESP));

			foreach (AbstractNode node in espNodeList)
			{
				ESP esp = (ESP)node;
				if (!e.Cancel && esp.IsConnectedToDevice && esp.SOCKET != null)
				{
					if (esp.SOCKET.IsConnected)
					{
						esp.OnStopLevelMonitoring(this, new System.EventArgs());
					}
					disConnectESP(esp, this, e);
				}
			}
			base.OnClosing (e);
		}

		/// <summary>
		/// Accessors for the panels created in CreateWindows. They return null before that method
		/// has run.
		/// </summary>
		public GraphViewWindow ProjectPanel
			{
				get
					{
					return m_ProjectView;
				}
			}

		public Norvivex.Creator.Presets.PresetPanel PresetPanel
			{
				get
					{
					return m_PresetPanel;
				}
			}


		public Norvivex.Creator.ParameterSets.ParameterSetPanel ParameterSetPanel
		{
			get
			{
				return m_parameterSetPanel;
			}
		}

		public Norvivex.Creator.Groups.GroupsPanelForm GroupsPanel
			{
				get
					{
					return m_GroupsPanel;
				}
			}

		public GraphNodeForm PropertiesPanel
			{
				get
					{
					return myGraphNodeForm;
				}
			}

		public ScanWindow ScanWindow
			{
				get
					{
					return m_scanWindow;
				}
			}
    }
}
