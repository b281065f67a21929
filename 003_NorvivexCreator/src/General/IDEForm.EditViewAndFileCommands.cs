using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Northwoods.Go;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.View;
using Norvivex.Creator.Views;

using GraphView = Norvivex.Creator.Views.GraphView;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The main window's edit, view and file commands on the current drawing (cut, copy, paste,
    /// duplicate, parameters, undo and redo, z-order, alignment, zoom, grid, print, export,
    /// project information), its edit clipboards, and the members that the older views, forms
    /// and project code reach it by.
    /// </summary>
    public partial class IDEForm : Form
    {
        #region Edit clipboards

        /// <summary>
        /// What Cut and Copy put aside; the block whose parameters were copied.
        /// </summary>
        public EditClipboard EditClipboard { get; } = new EditClipboard();

        /// <summary>
        /// What a duplicate pastes, so duplicating leaves the edit clipboard as it is.
        /// </summary>
        public EditClipboard DupClipboard { get; } = new EditClipboard();

        #endregion

        #region Edit commands

        /// <summary>
        /// The current drawing takes the edit commands unless a label is being edited in it.
        /// </summary>
        private GraphView EditableView
        {
            get { return CurrentView != null && CurrentView.EditControl == null ? CurrentView : null; }
        }

        public void OnEditCut(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null || IsOnline || !view.CanCommandCut())
            {
                return;
            }
            view.EditCopy();
            view.OnCutCommand(sender, args);
            UpdateEditCommandState();
        }

        public void OnEditCopy(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null || IsOnline || !view.CanCommandCopy())
            {
                return;
            }
            view.EditCopy();
            view.OnCopyCommand(sender, args);
            UpdateEditCommandState();
        }

        public void OnEditPaste(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null || IsOnline || !view.CanCommandPaste())
            {
                return;
            }
            if (view is LogicView logicView)
            {
                logicView.EditPaste();
            }
            else
            {
                view.OnPasteCommand(sender, args);
            }
            UpdateEditCommandState();
        }

        /// <summary>
        /// A copy of the selection pasted into the same drawing.
        /// </summary>
        public void OnEditDuplicate(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null || IsOnline || !view.CanCommandCopy())
            {
                return;
            }
            if (view is LogicView logicView)
            {
                logicView.Copy(true);
                logicView.Paste(true);
            }
            else
            {
                view.EditCopy();
                view.OnCopyCommand(sender, args);
                view.OnPasteCommand(sender, args);
            }
            UpdateEditCommandState();
        }

        public void OnEditDelete(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null || IsOnline)
            {
                return;
            }
            view.CommandDelete();
            UpdateEditCommandState();
        }

        public void OnEditSelectAll(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view != null && view.CanCommandSelectAll())
            {
                view.SelectAll();
            }
        }

        /// <summary>
        /// The parameters of the one selected block are kept for Paste Parameters.
        /// </summary>
        public void OnEditCopyParameters(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null || !view.CanCommandCopyParameter())
            {
                return;
            }
            foreach (AbstractNode node in view.Selection.OfType<AbstractNode>())
            {
                node.CopyParameterMenuItem_Click(sender, args);
                EditClipboard.SetCopyParameterBase(node);
            }
            UpdateEditCommandState();
        }

        public void OnEditPasteParameters(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null || !view.CanCommandPasteParameter())
            {
                return;
            }
            foreach (AbstractNode node in view.Selection.OfType<AbstractNode>().ToList())
            {
                node.PasteParameterMenuItem_Click(sender, args);
            }
            DirtyFlag = true;
        }

        public void OnEditUndo(object sender, EventArgs args)
        {
            if (EditableView != null && !IsOnline)
            {
                Undo();
            }
        }

        public void OnEditRedo(object sender, EventArgs args)
        {
            if (EditableView != null && !IsOnline)
            {
                Redo();
            }
        }

        public void OnEditBringToFront(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null)
            {
                return;
            }
            foreach (AbstractNode node in view.Selection.OfType<AbstractNode>().Where(node => node.CanToggleZOrder()).ToList())
            {
                node.BringToFront();
            }
        }

        public void OnEditSendToBack(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            if (view == null)
            {
                return;
            }
            foreach (AbstractNode node in view.Selection.OfType<AbstractNode>().Where(node => node.CanToggleZOrder()).ToList())
            {
                node.SendToBack();
            }
        }

        public void OnEditAlignLeftSides(object sender, EventArgs args) { EditableView?.AlignLeftSides(); }
        public void OnEditAlignHorizontalCenters(object sender, EventArgs args) { EditableView?.AlignHorizontalCenters(); }
        public void OnEditAlignRightSides(object sender, EventArgs args) { EditableView?.AlignRightSides(); }
        public void OnEditAlignTops(object sender, EventArgs args) { EditableView?.AlignTops(); }
        public void OnEditAlignVerticalCenters(object sender, EventArgs args) { EditableView?.AlignVerticalCenters(); }
        public void OnEditAlignBottoms(object sender, EventArgs args) { EditableView?.AlignBottoms(); }

        #endregion

        #region Undo history of the older callers

        // The older window kept snapshots of the whole project; the drawings now record their
        // changes in their documents' GraphUndoManager, and these members walk that history.
        private int m_iUndoCountMax = 20;

        private GoUndoManager CurrentUndoManager
        {
            get { return (CurrentView ?? ProjectView)?.Document?.UndoManager; }
        }

        /// <summary>
        /// The changes made since the last step become one undo step (nothing while online or
        /// while a form holds the steps back).
        /// </summary>
        public void PushNowData()
        {
            GoUndoManager undoManager = CurrentUndoManager;
            if (IsOnline || IsLockedPushData() || undoManager == null)
            {
                return;
            }
            undoManager.StartTransaction();
            undoManager.FinishTransaction("Change");
            UpdateEditUndoRedoCommandState();
        }

        /// <summary>
        /// A step without changes is never recorded, so the last step always differs from the one
        /// before; only the command states are brought up to date.
        /// </summary>
        public void CheckLastPushDataIsUnique()
        {
            UpdateEditUndoRedoCommandState();
        }

        /// <summary>
        /// The older callers drop the last snapshot to push a fresh one in its place; the changes
        /// since the last step are still pending and go into the step that PushNowData closes.
        /// </summary>
        public void PopBack_UndoList()
        {
            UpdateEditUndoRedoCommandState();
        }

        public int GetUndoListCount()
        {
            return CurrentUndoManager?.AllEdits.Count ?? 0;
        }

        public int GetUndoListCurrentIndex()
        {
            return CurrentUndoManager?.UndoEditIndex ?? -1;
        }

        public void Undo()
        {
            GoDocument document = CurrentView?.Document;
            if (document != null && document.UndoManager != null && document.UndoManager.CanUndo())
            {
                document.Undo();
                DirtyFlag = true;
            }
            UpdateEditUndoRedoCommandState();
        }

        public void Redo()
        {
            GoDocument document = CurrentView?.Document;
            if (document != null && document.UndoManager != null && document.UndoManager.CanRedo())
            {
                document.Redo();
                DirtyFlag = true;
            }
            UpdateEditUndoRedoCommandState();
        }

        public void SetUndoCountMax(int iUndoCount)
        {
            m_iUndoCountMax = iUndoCount;
        }

        public int GetUndoCountMax()
        {
            return m_iUndoCountMax;
        }

        #endregion

        #region View commands

        // The older views give zoom in percent of 125 per unit of DocScale.
        private const float ViewToZoomRatio = 0.8f;

        /// <summary>
        /// Zoom in and out step through the zoom box's list.
        /// </summary>
        public void OnViewZoomIn(object sender, EventArgs args)
        {
            if (CurrentView != null && _comboBoxZoom.SelectedIndex + 1 < _comboBoxZoom.Items.Count)
            {
                _comboBoxZoom.SelectedIndex = _comboBoxZoom.SelectedIndex + 1;
            }
        }

        public void OnViewZoomOut(object sender, EventArgs args)
        {
            if (CurrentView != null && _comboBoxZoom.SelectedIndex > 0)
            {
                _comboBoxZoom.SelectedIndex = _comboBoxZoom.SelectedIndex - 1;
            }
        }

        public void OnViewZoomNormal(object sender, EventArgs args)
        {
            if (EditableView != null)
            {
                CurrentView.CurrentZoom = "100%";
                ChangeZoomIndications();
            }
        }

        public void OnViewZoomToFit(object sender, EventArgs args)
        {
            EditableView?.ZoomToFit();
        }

        /// <summary>
        /// The grid of the current drawing goes off, or comes back as dots.
        /// </summary>
        public void OnViewShowGrid(object sender, EventArgs args)
        {
            if (CurrentView == null)
            {
                return;
            }
            CurrentView.GridStyle = CurrentView.GridStyle == GoViewGridStyle.None ? GoViewGridStyle.Dot : GoViewGridStyle.None;
            SetViewShowGridText();
        }

        public void OnViewWireStyleLine(object sender, EventArgs args) { DoViewWireStyle(WireStyleType.Line); }
        public void OnViewWireStyleOrthogonalRoundedLineWithJumpOvers(object sender, EventArgs args) { DoViewWireStyle(WireStyleType.OrthogonalRoundedLineWithJumpOvers); }
        public void OnViewWireStyleOrthogonalRoundedLine(object sender, EventArgs args) { DoViewWireStyle(WireStyleType.OrthogonalRoundedLine); }
        public void OnViewWireStyleOrthogonalLine(object sender, EventArgs args) { DoViewWireStyle(WireStyleType.OrthogonalLine); }
        public void OnViewWireStyleBezier(object sender, EventArgs args) { DoViewWireStyle(WireStyleType.Bezier); }

        /// <summary>
        /// The zoom box shows the current drawing's zoom.
        /// </summary>
        public void ChangeZoomIndications()
        {
            if (CurrentView != null && _comboBoxZoom != null)
            {
                UpdateZoomExternal(CurrentView.CurrentZoom);
                UpdateStatusBarOfZoom();
            }
        }

        /// <summary>
        /// Zooms the current drawing to fScale percent of the older views' scale.
        /// </summary>
        public void SetStatusZoom(float fScale)
        {
            if (CurrentView == null)
            {
                return;
            }
            CurrentView.DocScale = fScale * ViewToZoomRatio / 100.0f;
            CurrentView.SetLastScale(fScale);
            ChangeZoomIndications();
        }

        public GoView GetCurrentGoView()
        {
            return CurrentView;
        }

        private bool? lastCurrentViewActive;

        /// <summary>
        /// Called as a drawing paints: when the current drawing gains or loses the focus, the edit
        /// commands follow.
        /// </summary>
        public void OnCurrentViewActivateChanged()
        {
            if (CurrentView == null || lastCurrentViewActive == CurrentView.IsActive)
            {
                return;
            }
            lastCurrentViewActive = CurrentView.IsActive;
            UpdateEditCommandState();
        }

        public void EnableToolBarEditButtons(GoView view)
        {
            if (view != null && view == CurrentView)
            {
                UpdateEditCommandState();
            }
        }

        /// <summary>
        /// The property panel follows the drawing's selection; no drawing empties it.
        /// </summary>
        public void SetPropertiesView(GoView view)
        {
            if (_propertyPanel == null)
            {
                return;
            }
            if (view is GraphView graphView)
            {
                _propertyPanel.TrackView(graphView);
            }
            else
            {
                _propertyPanel.SetSelectedObject(null);
            }
        }

        /// <summary>
        /// Enter on a drawing opens the form of the one selected block.
        /// </summary>
        public void OnModuleDialogCall(object sender, EventArgs args)
        {
            GraphView view = EditableView;
            AbstractNode node = view?.Selection.Primary as AbstractNode;
            if (node != null && view.Selection.Count == 1 && node.CanOpen())
            {
                node.Open();
            }
        }

        public void SetESPInfoSingle(ESP CurrentESP)
        {
            SetESPInfo(CurrentESP == null ? null : new ArrayList { CurrentESP });
        }

        public void SetESPInfo(ArrayList ArrayCurrentESP)
        {
            _statusBarEx.SetStatusESPInfo(ArrayCurrentESP);
        }

        /// <summary>
        /// DSP Resources needs one selected processor, or a processor's drawing.
        /// </summary>
        public void DSPPowerEnableControl(ArrayList l_ArraySelection)
        {
            ChangeCommandEnableState(CommandType.TOOLS_DSP_RESOURCES, (l_ArraySelection != null && l_ArraySelection.Count == 1) || CurrentView is ESPView);
        }

        #endregion

        #region File commands

        private static bool HasPrinter()
        {
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("Printer is not installed.", "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        public void OnFilePrint(object sender, EventArgs args)
        {
            if (CurrentView != null && HasPrinter())
            {
                CurrentView.Print();
            }
        }

        public void OnFilePrintPreview(object sender, EventArgs args)
        {
            if (CurrentView != null && HasPrinter())
            {
                CurrentView.PrintPreview();
            }
        }

        public void OnFilePageSetup(object sender, EventArgs args)
        {
            if (CurrentView != null && HasPrinter())
            {
                CurrentView.PrinterSetting();
            }
        }

        public void OnFileExit(object sender, EventArgs args)
        {
            Close();
        }

        public void OnFileProjectInformation(object sender, EventArgs args)
        {
            using (var form = new ProjectInfoForm())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Writes the project as CSV: the devices, then the groups, parameter sets and timers
        /// with their members, each level one column further right.
        /// </summary>
        public void OnFileExport(object sender, EventArgs args)
        {
            using (var dialog = new SaveFileDialog { RestoreDirectory = true, Filter = "ExportFiles (*.csv)|*.csv" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    File.WriteAllText(dialog.FileName, ExportCsv(), Encoding);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Error export graph as a file");
                }
            }
        }

        public string ExportCsv()
        {
            var csv = new StringBuilder("\"Project\"\r\n,\"Devices\"\r\n");
            foreach (NetworkNode device in GetAbstractNodes<NetworkNode>())
            {
                csv.Append(",,").Append(device.TitleString).Append(",\"").Append(device.LabelString).Append("\"\r\n");
                foreach (AbstractNode node in GetAbstractNodes().Where(node => node.OwnerDSP == device))
                {
                    csv.Append(",,,").Append(node.TitleString).Append(",\"").Append(node.LabelString).Append("\"\r\n");
                }
            }
            ExportPanelObjects(csv, "Groups", "Group", ProjectGroups);
            ExportPanelObjects(csv, "Parameter Set", "Parameter Set", ProjectParamSets);
            ExportPanelObjects(csv, "Timers", "Timer", ProjectTimers);
            return csv.ToString();
        }

        private static void ExportPanelObjects(StringBuilder csv, string section, string kind, IEnumerable panelObjects)
        {
            csv.Append(",\"").Append(section).Append("\"\r\n");
            foreach (Norvivex.Creator.PanelObjects.PanelObject panelObject in panelObjects)
            {
                AbstractNode[] members = panelObject.GetRemoteOwners().OfType<AbstractNode>().ToArray();
                if (members.Length == 0)
                {
                    continue;
                }
                csv.Append(",,").Append(kind).Append(",\"").Append(panelObject.LabelString).Append("\"\r\n");
                foreach (AbstractNode node in members)
                {
                    csv.Append(",,,").Append(node.TitleString).Append(",\"").Append(node.LabelString).Append("\"\r\n");
                }
            }
        }

        public string GetFileTitle()
        {
            return string.IsNullOrEmpty(ProjectFileFullName) ? string.Empty : Path.GetFileName(ProjectFileFullName);
        }

        public void ChangeTitile()
        {
            UpdateTitle();
        }

        #endregion

        #region Project panel of the older callers

        /// <summary>
        /// The project drawing as the older code reaches it: its view, its document and its
        /// devices.
        /// </summary>
        public class ProjectPanelInfo
        {
            private readonly GraphView view;

            public ProjectPanelInfo(GraphView view)
            {
                this.view = view;
            }

            public static implicit operator ProjectPanelInfo(GraphViewWindow window)
            {
                return new ProjectPanelInfo(window?.View);
            }

            public GraphView View
            {
                get { return view ?? Instance.ProjectView; }
            }

            public GraphDoc Doc
            {
                get { return View?.Doc; }
            }

            public AbstractNode[] GetDevicesList()
            {
                return GetDevicesList(null);
            }

            /// <summary>
            /// The top-level blocks of the project drawing of the type (or a subclass); all of
            /// them for no type.
            /// </summary>
            public AbstractNode[] GetDevicesList(Type ofType)
            {
                return Doc == null ? new AbstractNode[0] : Doc.OfType<AbstractNode>().Where(node => ofType == null || ofType.IsInstanceOfType(node)).ToArray();
            }
        }

        private ProjectPanelInfo projectPanelInfo;

        public ProjectPanelInfo m_ProjectView
        {
            get { return projectPanelInfo ?? (projectPanelInfo = new ProjectPanelInfo(null)); }
            set { projectPanelInfo = value; }
        }

        public ProjectPanelInfo ProjectPanel
        {
            get { return m_ProjectView; }
        }

        /// <summary>
        /// A processor's drawing goes when the processor is deleted.
        /// </summary>
        public void OnDeleteESPView(ESP esp)
        {
            RemoveGraphView(FindCompositeView(esp));
        }

        /// <summary>
        /// The tabs of device drawings whose device has left the project close.
        /// </summary>
        public void FormalizeFromNowProjectNode()
        {
            foreach (TabPage page in tabControlMain.TabPages.ToList())
            {
                if (page.Tag is CompositeView view && view.CompositeNode != null && view.CompositeNode.Document == null)
                {
                    RemoveGraphView(view);
                }
            }
        }

        /// <summary>
        /// Whether the main processor is connected (the first one flagged main decides).
        /// </summary>
        public bool CheckMainESPConnectedState()
        {
            NetworkNode main = GetMainESP().FirstOrDefault();
            return main != null && main.IsConnected;
        }

        /// <summary>
        /// A new edit part ID: above every ID the project's blocks hold and every one handed out.
        /// </summary>
        public static int GetUsableUniqPartID(IGoIdentifiablePart part)
        {
            // Before the window has its tabs there are no blocks to look at.
            int highest = Instance.tabControlMain == null ? 0 : Instance.GetAbstractNodesUnsorted().Select(node => node.PartID).DefaultIfEmpty(0).Max();
            lastPartID = Math.Max(lastPartID, highest) + 1;
            return lastPartID;
        }

        private static int lastPartID;

        #endregion

        #region Tabs, panels and window state of the older callers

        public Crownwood.DotNetMagic.Docking.Content m_Content_DeviceList
        {
            get { return _nodeListPanelContent; }
        }

        private Views.PresetPanel presetPanel;

        public Views.PresetPanel PresetPanel
        {
            get { return presetPanel ?? (presetPanel = new Views.PresetPanel()); }
        }

        public Views.PresetPanel GetPrimaryPresetPanel()
        {
            return PresetPanel;
        }

        public static ResourceManager GeneralResources { get; } = new ResourceManager(typeof(IDEForm));

        /// <summary>
        /// A custom panel's window shows in a tab of its own (index is the older tab order and
        /// is not kept).
        /// </summary>
        public void AddTabPage(int index, GraphViewWindow window)
        {
            window.TopLevel = false;
            window.FormBorderStyle = FormBorderStyle.None;
            window.Dock = DockStyle.Fill;
            TabPage page = CreateTabPage();
            page.Title = window.Doc?.Name ?? window.Text;
            page.Tag = window.View;
            page.Controls.Add(window);
            tabControlMain.TabPages.Add(page);
        }

        public void RemoveTabPage(GraphViewWindow window)
        {
            TabPage page = tabControlMain.TabPages.FirstOrDefault(tab => tab.Controls.Contains(window));
            if (page != null)
            {
                tabControlMain.TabPages.Remove(page);
            }
        }

        public void HighlightTab(Customs.Custom custom)
        {
            TabPage page = tabControlMain.TabPages.FirstOrDefault(tab => tab.Tag is GoView view && view.Document?.Name == custom.Name);
            if (page != null)
            {
                tabControlMain.SelectedTab = page;
            }
        }

        public string GetStringGeometry(string strTarget)
        {
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            switch (strTarget)
            {
                case "Width": return bounds.Width.ToString();
                case "Height": return bounds.Height.ToString();
                case "X": return bounds.X.ToString();
                case "Y": return bounds.Y.ToString();
            }
            return string.Empty;
        }

        public void SetStringGeometry(string strTarget, int iValue)
        {
            switch (strTarget)
            {
                case "Width": Width = iValue; break;
                case "Height": Height = iValue; break;
                case "X": Left = iValue; break;
                case "Y": Top = iValue; break;
            }
        }

        public string GetIDEFormState()
        {
            return WindowState.ToString();
        }

        /// <summary>
        /// A minimized window comes back as normal.
        /// </summary>
        public void SetIDEFormState(string strData)
        {
            WindowState = strData == "Maximized" ? FormWindowState.Maximized : FormWindowState.Normal;
        }

        /// <summary>
        /// The docking layout as XML text, as the window state keeps it.
        /// </summary>
        public string GetIDEFormWindowsString()
        {
            using (var ms = new MemoryStream())
            using (var writer = new XmlTextWriter(ms, Encoding))
            {
                _dockingManager.SaveConfigToXml(writer);
                writer.Flush();
                return Encoding.GetString(ms.ToArray());
            }
        }

        public bool SetIDEFormWindowsString(string strDataBuffer)
        {
            using (var reader = new XmlTextReader(new StringReader(strDataBuffer.TrimStart('\uFEFF'))))
            {
                DoLoadWindowSetting(Bounds, reader);
            }
            return true;
        }

        public void ToDefaultSetting_SubWindowState()
        {
            OnWindowLoadToDefault(this, EventArgs.Empty);
        }

        #endregion
    }
}
