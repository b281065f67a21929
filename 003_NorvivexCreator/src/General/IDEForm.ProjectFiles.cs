using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Norvivex.Creator.Config;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Net;
using IDE.Menus;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;

using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The main window's project file work (new, open, open a model, save) done through the
    /// project file serializer and deserializer, and the making of device nodes from the
    /// configuration's node definitions.
    /// </summary>
    public partial class IDEForm : Form
    {
        #region Project files

        private const string ProjectFileFilter = "CSDesigner Project Files (*.cdp)|*.cdp|All files (*.*)|*.*";

        // Open also offers the older project files and the server files, which the reader takes too.
        private const string OpenFileFilter = "CSDesigner Project Files (*.cdp)|*.cdp|Old CSDesigner Project Files (*.dmp)|" +
                                              "*.dmp|CSDesigner Server Files (*.css)|*.css|All files (*.*)|*.*";

        // The digest that a file without a password carries (see ProjectFileSerializer.SerializeProjectInfoTo).
        private const string NoPasswordDigest = "d47674ac2c7e54972b55dccb0338e717";

        /// <summary>
        /// Empties the project: every tab and its nodes go, a new project view takes their place,
        /// and the panel objects start again from the configuration.
        /// </summary>
        private void DoFileNew()
        {
            ClearProject();
            ProjectParamSets.Initialize(ProjectConfiguration.ParameterSetInfo);
            ProjectGroups.Initialize(ProjectConfiguration.GroupInfo);
            RCProjectGroups.Initialize(ProjectConfiguration.RCGroupInfo);
            ProjectTimers.Initialize(ProjectConfiguration.TimerInfo);
            ProjectPanelLists.Initialize(ProjectConfiguration.PanelListInfo);
            ProjectFileNew?.Invoke(this, EventArgs.Empty);
            UpdateTitle();
            UpdateAllCommandState();
        }

        private void ClearProject()
        {
            OpeningNewFile = true;
            try
            {
                while (tabControlMain.TabPages.Count > 0)
                {
                    // RemovedTabPage takes the view's nodes out of its document and disposes it.
                    tabControlMain.TabPages.RemoveAt(tabControlMain.TabPages.Count - 1);
                }
                CurrentView = null;
                ProjectView = null;
                InitProjectView();
                ChangeCurrentView(ProjectView);

                ProjectParamSets.Clear();
                ProjectGroups.Clear();
                RCProjectGroups.Clear();
                ProjectTimers.Clear();
                ProjectPanelLists.Clear();

                IncludesESP = false;
                // A new project shows the blocks' logic I/O and has real-time EQ off; a file read
                // next sets both from its own settings.
                LogicVisibleGlobal = true;
                LogicVisibleSp = true;
                AvailableRealtimeEQ = false;
                ProjectFileFullName = null;
                ProjectInformation = new ProjectInformation();
                nodeIDService.ClearThePool();
                ClearUndoManager();
            }
            finally
            {
                OpeningNewFile = false;
            }
            dirtyFlag = false;
        }

        /// <summary>
        /// Opens a project file (asking for one when none is given): the project is emptied, then
        /// the file's Project element is read into it. False when no file was read (the question
        /// about unsaved changes, the dialog or the password was cancelled) and the open project
        /// stays.
        /// </summary>
        public bool DoFileOpen(string fileName)
        {
            if (ShowSaveCheckDialog() == DialogResult.Cancel)
            {
                return false;
            }
            if (fileName == null)
            {
                using (var dialog = new OpenFileDialog { Filter = OpenFileFilter, Title = "CSDesigner", RestoreDirectory = true })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    fileName = dialog.FileName;
                }
            }

            var document = new XmlDocument();
            document.Load(fileName);
            XmlNode projectNode = document["Project"];

            // A project of the older format (a "project" element, version up to OLD_LAST_VERSION)
            // is converted into the current format first, and the converted file is read.
            double version;
            if (projectNode == null || !double.TryParse(projectNode.Attributes["version"]?.Value, out version) || version <= Global.OLD_LAST_VERSION)
            {
                FileConverters.ProjectFileConverter.Convert(fileName, DSP_PROJECT_FILE_CONVERT);
                document.Load(DSP_PROJECT_FILE_CONVERT);
                projectNode = document["Project"];
            }

            // A file with a password opens only when the password is given; otherwise the open
            // project stays as it is.
            string password = projectNode["ProjectInfo"]?["Password"]?.Attributes["md5"]?.Value;
            if (!string.IsNullOrEmpty(password) && password != NoPasswordDigest)
            {
                using (var loginDialog = new LoginDialog("Enter Password", password))
                {
                    if (loginDialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }

            ClearProject();
            IsFileOpenActive = true;
            LoadingFileVersionObj = FileVersion.Parse(projectNode.Attributes["version"]?.Value);
            try
            {
                ProjectFileDeserializer.DeserializeProject(projectNode);
            }
            finally
            {
                IsFileOpenActive = false;
                LoadingFileVersionObj = null;
            }

            ProjectFileFullName = fileName;
            Registry.AddRecentFile(fileName);
            ClearUndoManager();
            dirtyFlag = false;
            UpdateTitle();
            ProjectFileOpened?.Invoke(this, EventArgs.Empty);
            DeclareProjectContentChanged();
            UpdateAllCommandState();
            return true;
        }

        /// <summary>
        /// Adds the devices of a model (a saved project) to the open project; onComplete is told
        /// whether a model was read.
        /// </summary>
        public void DoModelOpen(string fileName, Action<bool> onComplete)
        {
            if (fileName == null)
            {
                using (var dialog = new OpenFileDialog { Filter = ProjectFileFilter, Title = "Open Model", RestoreDirectory = true })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        onComplete?.Invoke(false);
                        return;
                    }
                    fileName = dialog.FileName;
                }
            }

            var document = new XmlDocument();
            document.Load(fileName);
            XmlNode projectNode = document["Project"];

            var modelDevices = new List<AbstractNode>();
            LoadingFileVersionObj = FileVersion.Parse(projectNode.Attributes["version"]?.Value);
            try
            {
                ProjectFileDeserializer.DeserializeModel(projectNode, modelDevices);
            }
            finally
            {
                LoadingFileVersionObj = null;
            }

            DirtyFlag = true;
            ModelFileOpened?.Invoke(this, EventArgs.Empty);
            DeclareProjectContentChanged();
            UpdateAllCommandState();
            onComplete?.Invoke(true);
        }

        /// <summary>
        /// Writes the project to fileName, asking for a name when saveAs is set or there is none.
        /// </summary>
        public void DoFileSave(string fileName, bool saveAs)
        {
            if (saveAs || string.IsNullOrEmpty(fileName))
            {
                using (var dialog = new SaveFileDialog { Filter = ProjectFileFilter, Title = "CSDesigner", DefaultExt = "cdp", FileName = fileName ?? string.Empty })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    fileName = dialog.FileName;
                }
            }

            using (var writer = new XmlTextWriter(fileName, Encoding))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                ProjectFileSerializer.SerializeProject(writer);
                writer.WriteEndDocument();
            }

            ProjectFileFullName = fileName;
            Registry.AddRecentFile(fileName);
            dirtyFlag = false;
            UpdateTitle();
        }

        /// <summary>
        /// Asks whether the open project's unsaved changes are saved before it is closed, as the
        /// older main window asked. Yes saves it (under a name asked for when it has none), No
        /// drops the changes; Cancel, or a save given no name, answers Cancel and the project
        /// stays. Without unsaved changes nothing is asked (Yes).
        /// </summary>
        public DialogResult ShowSaveCheckDialog()
        {
            if (!DirtyFlag)
            {
                return DialogResult.Yes;
            }
            DialogResult result = MessageBox.Show(this, "Save changes to document?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                DoFileSave(ProjectFileFullName, false);
                if (DirtyFlag)
                {
                    result = DialogResult.Cancel;
                }
            }
            return result;
        }

        /// <summary>
        /// Compares the version of the file being read (this program's, when none is) with a
        /// version number such as 4.4006: below zero when the file is older.
        /// </summary>
        public int CompareVersionTo(double version)
        {
            double fileVersion = LoadingFileVersionObj != null ? LoadingFileVersionObj.ToDouble() : ProjectConfiguration.ApplicationInfo.Version;
            return fileVersion.CompareTo(version);
        }

        public void ClearUndoManager()
        {
            foreach (TabPage page in tabControlMain.TabPages)
            {
                if (page.Tag is Views.GraphView view && view.GraphDoc != null && view.GraphDoc.UndoManager != null)
                {
                    view.GraphDoc.UndoManager.Clear();
                }
            }
        }

        #endregion

        #region Device nodes

        /// <summary>
        /// A node of the named class made from the configuration's definition for the type
        /// number; null when the configuration has no such definition.
        /// </summary>
        private T CreateDeviceNode<T>(string className, int typeNumber) where T : AbstractNode
        {
            NodeInfo nodeInfo = ProjectConfiguration.NodesInfo.GetNodeInfo(className, typeNumber);
            return AbstractNode.CreateInstance(nodeInfo, null) as T;
        }

        /// <summary>
        /// The Inferno processors have their own node classes; every other processor type is an ESP.
        /// </summary>
        public ESP CreateESP(DeviceTypes deviceType, int typeNumber)
        {
            switch (deviceType)
            {
                case DeviceTypes.IN1280:
                    return CreateDeviceNode<ESP>(typeof(Ex1280).FullName, typeNumber);
                case DeviceTypes.IN12AE:
                    return CreateDeviceNode<ESP>(typeof(Ex12AEC).FullName, typeNumber);
                case DeviceTypes.IN440C:
                    return CreateDeviceNode<ESP>(typeof(Ex440c).FullName, typeNumber);
                case DeviceTypes.INF128:
                    return CreateDeviceNode<ESP>(typeof(InfernoEsp).FullName, typeNumber);
                default:
                    return CreateDeviceNode<ESP>(typeof(ESP).FullName, typeNumber);
            }
        }

        public Gonzo CreateGonzo(int typeNumber)
        {
            return CreateDeviceNode<Gonzo>(typeof(Gonzo).FullName, typeNumber);
        }

        public Frank CreateFrank(int typeNumber)
        {
            return CreateDeviceNode<Frank>(typeof(Frank).FullName, typeNumber);
        }

        public Ccxd CreateCcxd(int typeNumber, BetaconMode mode)
        {
            Ccxd ccxd = CreateDeviceNode<Ccxd>(typeof(Ccxd).FullName, typeNumber);
            if (ccxd != null)
            {
                ccxd.SetBetaconMode(mode);
            }
            return ccxd;
        }

        public Technic CreateTechnic()
        {
            return CreateDeviceNode<Technic>(typeof(Technic).FullName, 0);
        }

        public Duplo CreateDuplo()
        {
            return CreateDeviceNode<Duplo>(typeof(Duplo).FullName, 0);
        }

        public AVTransceiver CreateExUc()
        {
            return CreateDeviceNode<AVTransceiver>(typeof(AVTransceiver).FullName, 0);
        }

        public AVDecoder CreateExUhdRx()
        {
            return CreateDeviceNode<AVDecoder>(typeof(AVDecoder).FullName, 0);
        }

        /// <summary>
        /// A variable PEQ with bandCount bands, made from its definition of the given type.
        /// </summary>
        public VariablePEQ CreateVariablePEQ(int typeNumber, int bandCount)
        {
            NodeInfo nodeInfo = ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(VariablePEQ).FullName, typeNumber);
            return AbstractNode.CreateVariableInstance(nodeInfo, null, bandCount) as VariablePEQ;
        }

        #endregion

        #region Scan and retrieval

        /// <summary>
        /// Scans the network and brings the devices found into the project (ScanInfoController
        /// adds them and fills the scan panel).
        /// </summary>
        private void Scan()
        {
            new ScanInfoController().ScanNetwork(false, getProjectAddresses(), scanInfo =>
            {
                DeclareProjectContentChanged();
                UpdateAllCommandState();
            }, true);
        }

        /// <summary>
        /// Scans for the devices that hold a stored design; FinalizeFindDownload lets the user pick
        /// one and fetches the design.
        /// </summary>
        private void FindDownload(FindDownloadDelegate onComplete)
        {
            string[] projectAddresses = getProjectAddresses();
            new ScanInfoController().ScanNetwork(true, projectAddresses, scanInfo => FinalizeFindDownload(scanInfo, projectAddresses, onComplete));
        }

        /// <summary>
        /// Keeps one main device after a project is read: among the processors (the networked
        /// amplifiers when there is none), ordered by address, as the scan does.
        /// </summary>
        public void ReAssignMainDevice()
        {
            NetworkNode[] candidates = GetAbstractNodes<ESP>().Cast<NetworkNode>().ToArray();
            if (candidates.Length == 0)
            {
                candidates = GetAbstractNodes<Gonzo>().Where(gonzo => gonzo.IsNetworked).Cast<NetworkNode>().ToArray();
            }
            if (candidates.Length == 0)
            {
                return;
            }
            Array.Sort(candidates, Comparators.ESPAddress);
            ScanInfoController.SetMainDevice(candidates.Where(device => device.IsMainESP).ToList(), candidates);
        }

        /// <summary>
        /// Reports a resource calculation that could not run (status -1: no netlist or no result).
        /// </summary>
        private void CheckCodeOfCalcESPResources(int status, ESP esp)
        {
            if (status == -1)
            {
                MessageBox.Show(this, "The DSP resources of " + esp.GetDeviceTypeString() + " [" + esp.LabelString + "] could not be calculated.",
                    "DSP Resources", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region View menu texts

        // The hidden-wire commands whose wires are currently shown.
        private readonly HashSet<CommandType> shownHiddenWires = new HashSet<CommandType>();

        private void SetViewHiddenWiresText(CommandType type)
        {
            MenuItemEx item = FindMenuItem(type);
            if (item == null)
            {
                return;
            }
            string kind = type == CommandType.VIEW_HIDDEN_WIRES_AUDIO ? "Audio " : type == CommandType.VIEW_HIDDEN_WIRES_LOGIC ? "Logic " : string.Empty;
            item.Text = (shownHiddenWires.Contains(type) ? "Hide Hidden " : "Show Hidden ") + kind + "Wires";
        }

        private void SetViewShowGridText()
        {
            MenuItemEx item = FindMenuItem(CommandType.VIEW_SHOW_GRID);
            if (item != null && CurrentView != null)
            {
                item.Text = CurrentView.GridStyle == Northwoods.Go.GoViewGridStyle.None ? "Show &Grid" : "Hide &Grid";
            }
        }

        #endregion

        #region Cursor and the older callers' names

        public static void SetWaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void SetDefaultCursor()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The tool bar's undo and redo buttons, as the older edit forms name them.
        /// </summary>
        public enum ToolBarItemType
        {
            Item_Unknown,
            Item_Undo,
            Item_Redo
        }

        public ToolBarItemType GetToolBarItemType(IDE.CommandBars.ToolBarItem item)
        {
            if (item != null && item == FindToolBarItem(CommandType.EDIT_UNDO))
            {
                return ToolBarItemType.Item_Undo;
            }
            if (item != null && item == FindToolBarItem(CommandType.EDIT_REDO))
            {
                return ToolBarItemType.Item_Redo;
            }
            return ToolBarItemType.Item_Unknown;
        }

        /// <summary>
        /// Finds the tool bar item whose menu command's shortcut has the pressed key as its key
        /// (the shortcut's low 7 bits, without Ctrl or Shift).
        /// </summary>
        public bool GetKeyHandler(ref IDE.CommandBars.ToolBarItem item, Keys pressKey)
        {
            foreach (KeyValuePair<CommandType, System.Windows.Forms.MenuItem> pair in menuItemMap)
            {
                if (pair.Value.Shortcut != Shortcut.None && ((int)pair.Value.Shortcut & 0x7F) == (int)pressKey && toolBarItemMap.ContainsKey(pair.Key))
                {
                    item = toolBarItemMap[pair.Key];
                    return item != null;
                }
            }
            return false;
        }

        public void ShowErrorData(int code, string title, string message, string detail)
        {
            MessageBox.Show(this, message + (string.IsNullOrEmpty(detail) ? string.Empty : "\n\n" + detail), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Monitor mode and Dante settings of the start

        /// <summary>
        /// Monitor mode only watches a running system: the project tabs other than the project view
        /// are closed and the window goes online through FindDownload when asked.
        /// </summary>
        public void DoMonitorModeInitialization()
        {
            HideTabs();
            UpdateAllCommandState();
        }

        private void HideTabs()
        {
            foreach (TabPage page in tabControlMain.TabPages.ToList())
            {
                if (page.Tag != ProjectView)
                {
                    tabControlMain.TabPages.Remove(page);
                }
            }
        }

        /// <summary>
        /// The power-on subscription properties of the listener streams are shown only with
        /// dynamic routing on.
        /// </summary>
        public void SetDantePowerOnPropertyVisibility(bool visible)
        {
            foreach (ListenerStream stream in GetAbstractNodes<ListenerStream>())
            {
                CreatorProperty property = stream.GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION);
                if (property != null)
                {
                    property.Browsable = visible;
                }
            }
            RefreshPropertyGrid();
        }

        private void RestartDanteSubsystem(bool showErrors, bool refill)
        {
            ShutdownDanteSubsystem();
            ReviveDanteSubsystem(showErrors);
            if (refill)
            {
                DanteNetworkMngr.RefillDanteQueue();
            }
        }

        #endregion
    }
}
