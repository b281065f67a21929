using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Docking;
using Norvivex.Creator.Views;
using Norvivex.Creator.PanelObjects.Groups.Views;
using Norvivex.Creator.PanelObjects.ParameterSetLists.Views;
using Norvivex.Creator.PanelObjects.ParameterSets.Views;
using Norvivex.Creator.PanelObjects.RCGroups.Views;
using Norvivex.Creator.PanelObjects.Timers.Views;

using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using Content = Crownwood.DotNetMagic.Docking.Content;

namespace Norvivex.Creator.General
{
    public partial class IDEForm
    {
        private System.ComponentModel.IContainer components = null;

        // The tabbed graph views fill the space the docking panels leave.
        private TabControl tabControlMain;

        // Menu bar and tool bar, filled from the configuration by InitMenu and InitToolBar.
        private IDE.CommandBars.ReBar _commandReBar;
        private IDE.CommandBars.ToolBarEx _toolBar;
        private IDE.WinControls.TextComboBox _comboBoxZoom;
        private IDE.WinControls.TextComboBox _comboBoxDirection;
        private IDE.CommandBars.ToolBarItem _labelDanteDomainSelection;
        private IDE.WinControls.TextComboBox ComboBoxDanteDomainSelectionList;
        private readonly Dictionary<CommandType, MenuItem> menuItemMap = new Dictionary<CommandType, MenuItem>();
        private readonly Dictionary<CommandType, IDE.CommandBars.ToolBarItem> toolBarItemMap = new Dictionary<CommandType, IDE.CommandBars.ToolBarItem>();
        private Norvivex.Creator.Views.StatusBarEx _statusBarEx;

        // Docking panels and the contents that hold them (InitDockingWindow).
        private DockingManager _dockingManager;
        private NodeListPanel _nodeListPanel;
        private PropertyPanel _propertyPanel;
        private ProjectDirectoryPanel _projectDirectoryPanel;
        private ParameterSetPanel _parameterSetPanel;
        private PanelListPanel _panelListPanel;
        private GroupPanel _groupPanel;
        private RCGroupPanel _rcGroupPanel;
        private TimerPanel _timerPanel;
        private DanteDomainOverviewPanel _ddoPanel;
        private DeviceStatusPanel _deviceStatusPanel;
        internal ScanPanel _scanPanel;
        private Content _nodeListPanelContent;
        private Content _projectDirectoryPanelContent;
        private Content _propertyPanelContent;
        private Content _parameterSetPanelContent;
        private Content _groupPanelContent;
        private Content _rcGroupPanelContent;
        private Content _timerPanelContent;
        private Content _danteDomainOverviewContent;
        private Content _deviceStatusContent;
        private Content _panelListPanelContent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlMain = new TabControl();
            this.SuspendLayout();
            //
            // tabControlMain
            //
            this.tabControlMain.Dock = DockStyle.Fill;
            this.tabControlMain.BackColor = SystemColors.ControlDarkDark;
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectionChanged += ChangedSelectTabPage;
            this.tabControlMain.TabPages.Removed += RemovedTabPage;
            //
            // IDEForm
            //
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.tabControlMain);
            this.Name = "IDEForm";
            this.Text = "ControlSpace Designer";
            this.ResumeLayout(false);
        }
    }
}
