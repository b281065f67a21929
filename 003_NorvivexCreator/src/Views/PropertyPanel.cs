using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Northwoods.Go;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The docking panel of the properties. Like the other docking panels it is a form (the
    /// main window's ActiveWindow names it when its tab is active); it hosts a
    /// <see cref="PropertyPanelPanel"/>, whose grid, node chooser and locking it passes on.
    /// </summary>
    public class PropertyPanel : Form
    {
        private readonly PropertyPanelPanel panel;

        public PropertyPanel()
        {
            Text = "Properties";
            Icon = Global.GetAppIcon();
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;

            panel = new PropertyPanelPanel { Dock = DockStyle.Fill };
            Controls.Add(panel);

            // The grid follows the selection of the main window's current drawing.
            TrackView(IDEForm.Instance.CurrentView);
            IDEForm.Instance.CurrentViewChanged += OnCurrentViewChanged;
        }

        private void OnCurrentViewChanged(object sender, GraphViewEventArgs args)
        {
            TrackView(args.View);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                IDEForm.Instance.CurrentViewChanged -= OnCurrentViewChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>The hosted panel.</summary>
        public PropertyPanelPanel Panel
        {
            get { return panel; }
        }

        /// <summary>The property grid, for callers that refresh it directly.</summary>
        public PropertyGrid Grid
        {
            get { return panel.Grid; }
        }

        public bool DoOldObjectPruning
        {
            get { return panel.DoOldObjectPruning; }
            set { panel.DoOldObjectPruning = value; }
        }

        public bool ShowDebugButtons
        {
            get { return panel.ShowDebugButtons; }
            set { panel.ShowDebugButtons = value; }
        }

        public bool IsSelectedItem(AbstractNode node)
        {
            return panel.IsSelectedItem(node);
        }

        public void RefreshPropertyGrid()
        {
            panel.RefreshPropertyGrid();
        }

        public void RefreshPropertyGrid(AbstractNode node)
        {
            panel.RefreshPropertyGrid(node);
        }

        public void SetPanelLock(AbstractNode node, bool locked)
        {
            panel.SetPanelLock(node, locked);
        }

        public void SetSelectedObject(object obj)
        {
            panel.SetSelectedObject(obj);
        }

        public void TrackView(GraphView view)
        {
            panel.TrackView(view);
        }

        /// <summary>Shows the object (a node, panel object or custom control) in the grid.</summary>
        public void ShowManagedObject(object obj)
        {
            panel.SetSelectedObject(obj);
        }

        /// <summary>
        /// When the view's primary selection is lost, the grid follows the view's new primary
        /// selection, or empties when nothing is selected.
        /// </summary>
        public void NodeLostSelection(GoView view, GoSelectionEventArgs evt)
        {
            object primary = view != null && view.Selection != null ? view.Selection.Primary : null;
            panel.SetSelectedObject(primary);
        }
    }
}
