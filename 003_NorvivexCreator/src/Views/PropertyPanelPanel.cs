/*
 * Shows the properties of one graph node or panel object in a PropertyGrid and keeps a drop-down
 * of candidate objects in step with it. Either it tracks a GraphView, where the view's selection
 * and node add/remove events rebuild the list and pick what the grid shows, or, with no view
 * tracked, callers choose the object through SetSelectedObject. DoSetSelectedObject is the shared
 * path for every change of the shown object. Optional pruning swaps PropertyValueChanged
 * subscriptions as the shown object changes. A lock flag and the WPF dispatcher decide when the
 * grid repaints.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

#endregion

namespace Norvivex.Creator.Views
{
    public partial class PropertyPanelPanel : UserControl
    {
        /// <summary>
        /// While true, RefreshPropertyGrid does nothing; only SetPanelLock sets or clears it.
        /// </summary>
        private bool bypassUpdate;

        /// <summary>
        /// Non-null means selection is driven by this view's events and SetSelectedObject is
        /// ignored.
        /// </summary>
        private GraphView _trackedView;

        /// <summary>
        /// When true, DoSetSelectedObject moves the PropertyValueChanged subscription and the
        /// drop-down entry from the old shown object to the new one.
        /// </summary>
        public bool DoOldObjectPruning { get; set; } 

        public PropertyPanelPanel()
        {
            InitializeComponent();

            // Wired after InitializeComponent so the designer's setup raises no selection events.
            this.comboBoxNodes.SelectedIndexChanged += this.comboBoxNodes_SelectedItemChanged;
        }

        private void comboBoxNodes_SelectedItemChanged(object sender, EventArgs e)
        {
            var node = this.comboBoxNodes.SelectedItem as AbstractNode;

            // Ignored while a view is tracked; the Select call below then drives the grid if the
            // node's view is the tracked one.
            SetSelectedObject(node);

            if(node == null || node.View == null)
            {
                return;
            }
            
            node.View.Selection.Select(node);
        }

        public bool IsSelectedItem(AbstractNode node)
        {
            if (this.propertyGrid.SelectedObject == node)
            {
                return true;
            }

            // Falls back to comparing NodeID, so a different instance carrying the same ID still
            // counts as selected.
            var selectedNodeId = "";
            var selectedNode = this.propertyGrid.SelectedObject as AbstractNode;
            if (selectedNode != null)
            {
                selectedNodeId = selectedNode.NodeID;
            }

            var nodeId = node.NodeID;

            return selectedNodeId == nodeId;
        }

        private void DoSetSelectedObject(object obj)
        {
            // Notes, text and ports are not shown; the grid keeps whatever it showed before.
            if(obj is TextNote || obj is GoText)
            {
                return;
            }
            if (obj is NodePort)
            {
                return;
            }

            var currentNode = this.propertyGrid.SelectedObject as AbstractNode;
            var newNode = obj as AbstractNode;
            // A composite stream is shown as the node GetCompositeNode returns, or as itself when
            // that is null.
            if(newNode is CompositeAudioStream)
            {
                var iNode = ((CompositeAudioStream)newNode).GetCompositeNode();
                if(iNode != null)
                {
                    newNode = iNode;
                }
            }

            if (DoOldObjectPruning == true)
            {
                var currentObject = this.propertyGrid.SelectedObject as PanelObject;
                var newObject = obj as PanelObject;
                // Re-selecting what is already shown changes nothing, so it returns before
                // touching subscriptions.
                if (currentNode != null && currentNode == newNode)
                {
                    return;
                }
                if (currentObject != null && currentObject == newObject)
                {
                    return;
                }
                if (currentNode != null)
                {
                    currentNode.PropertyValueChanged -= this.OnPropertyChanged;
                    // An old node is dropped from the list only when it belongs to a view other
                    // than the current one, so nodes of the current view stay listed.
                    if (currentNode.View != null && currentNode.View != IDEForm.Instance.CurrentView && this.comboBoxNodes.Items.Contains(currentNode))
                    {
                        this.comboBoxNodes.Items.Remove(currentNode);
                    }
                }
                else if (currentObject != null)
                {
                    currentObject.PropertyValueChanged -= this.OnPropertyChanged;
                    if (this.comboBoxNodes.Items.Contains(currentObject))
                    {
                        this.comboBoxNodes.Items.Remove(currentObject);
                    }
                }
                if (newNode != null)
                {
                    if (!this.comboBoxNodes.Items.Contains(newNode))
                    {
                        this.comboBoxNodes.Items.Insert(0, newNode);
                    }
                    // Removing before adding keeps a single handler even if this object was
                    // subscribed earlier.
                    newNode.PropertyValueChanged -= this.OnPropertyChanged;
                    newNode.PropertyValueChanged += this.OnPropertyChanged;
                }
                else if (newObject != null)
                {
                    if (!this.comboBoxNodes.Items.Contains(newObject))
                    {
                        this.comboBoxNodes.Items.Insert(0, newObject);
                    }
                    newObject.PropertyValueChanged -= this.OnPropertyChanged;
                    newObject.PropertyValueChanged += this.OnPropertyChanged;
                }
            }

            if(obj is CompositeAudioStream)
            {
                // Here the list and grid get the resolved node rather than the composite stream
                // itself.
                this.comboBoxNodes.SelectedItem = this.comboBoxNodes.Items.Contains(newNode) ? newNode : null;
                this.propertyGrid.SelectedObject = newNode;
                return;
            }
            // Setting SelectedItem can raise SelectedIndexChanged, which re-enters here through
            // comboBoxNodes_SelectedItemChanged when no view is tracked.
            if(obj != null && this.comboBoxNodes.Items.Contains(obj))
            {
                this.comboBoxNodes.SelectedItem = obj;
            }
            else
            {
                this.comboBoxNodes.SelectedItem = null;
            }
            this.propertyGrid.SelectedObject = obj;
        }

        public void RefreshPropertyGrid()
        {
            if (this.bypassUpdate)
                return;
            if (IDEForm.Instance.IsFileOpenActive) return; // Prevents crashes on file open from the grid refresh.
            // BeginInvoke queues the call on the WPF dispatcher thread at Input priority and
            // returns; the lock and file-open checks run again when it executes.
            if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(RefreshPropertyGrid));
                return;
            }
            this.propertyGrid.Refresh();
        }
        public void RefreshPropertyGrid(AbstractNode node)
        {
            // Only the exact instance shown triggers a refresh; an equal NodeID does not.
            if (this.propertyGrid.SelectedObject != node)
                return;

            this.RefreshPropertyGrid();
        }

        public void SetPanelLock(AbstractNode node, bool val)
        {
            // Locking applies only to the node being shown, but unlocking works with any node:
            // lock(A) while A is shown sets the flag, then unlock(B) clears it and repaints once.
            if (val && this.propertyGrid.SelectedObject != node)
                return;

            if (val)
            {
                this.bypassUpdate = true;
                return;
            }

            if (this.bypassUpdate)
            {
                this.bypassUpdate = false;
                // Repaints directly rather than through RefreshPropertyGrid, so no dispatcher hop
                // is taken.
                this.propertyGrid.Refresh();
            }
        }

        private void OnLabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args is null) return;
            if (args.OwnerObject is null) return;
            var index = this.comboBoxNodes.Items.IndexOf(args.OwnerObject);
            if (index < 0) return;
            var val = this.comboBoxNodes.SelectedItem;
            this.comboBoxNodes.BeginUpdate();
            // Removing and reinserting at the same index makes the drop-down show the changed
            // label, and reassigning the saved item restores the selection lost by the removal.
            this.comboBoxNodes.Items.Remove(args.OwnerObject);
            this.comboBoxNodes.Items.Insert(index, args.OwnerObject);
            this.comboBoxNodes.SelectedItem = val;
            this.comboBoxNodes.EndUpdate();
        }

        private void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args is null) return;
            // Only changes flagged for the panel, on the object actually shown, cause a refresh.
            if (args.RefreshPropertyPanel is false) return;
            if (args.OwnerObject is null) return;
            if (Equals(this.propertyGrid.SelectedObject, args.OwnerObject) is false) return;
            RefreshPropertyGrid();
        }

        private void OnSelectionChanged(object sender, EventArgs args)
        {
            this.UpdateSelectionFromTrackedView();
        }

        private void OnSelectionsChanged(object sender, EventArgs args)
        {
            // A node was added or removed, so the list is rebuilt before the selection is re-read.
            this.UpdateComboBoxNodes(this._trackedView);
            this.UpdateSelectionFromTrackedView();
        }

        private void OpenSelectionButton_Click(object sender, EventArgs e)
        {
            var node = this.comboBoxNodes.SelectedItem as AbstractNode;
            if (node == null)
            {
                return;
            }

            // Gonzo nodes switch to the DSP tab instead of opening their own form.
            if (node is Gonzo)
            {
                IDEForm.Instance.SelectDSPTab(node);
                return;
            }

            node.Open();

            int ideFormX = IDEForm.Instance.Location.X;
            int ideFormY = IDEForm.Instance.Location.Y;
            int innerX, innerY;
            IDEForm.Instance.GetInnerControlLocation(out innerX, out innerY);
            // The form is placed at the IDE's location plus the inner control's offset plus (15,
            // 80); with the IDE at (100, 50) and an inner offset of (200, 30) it lands at (315,
            // 160).
            node.SetFormLocation(ideFormX + innerX + 15, ideFormY + innerY + 80);
        }

        private void ProjectTabButton_Click(object sender, EventArgs e)
        {
            IDEForm.Instance.SelectProjectViewTab();
        }

        private void RightClickSelectionButton_Click(object sender, EventArgs e)
        {
            var node = this.comboBoxNodes.SelectedItem as AbstractNode;
            if (node == null)
            {
                return;
            }

            var endpoint = node as DeviceEndpoint;
            if (endpoint != null)
            {
                // An endpoint's menu comes from its embedded Dante receiver, or from its
                // transmitter when there is no receiver; with neither, no menu is shown.
                node = endpoint.ImbeddedDanteRx ?? endpoint.ImbeddedDanteTx;
                if (node == null)
                {
                    return;
                }
            }

            ContextMenu contextMenu = node.CreateContextMenu(true);
            // An empty menu is never shown, and the extra spacing and proxy items are only added
            // to a menu that already has entries.
            if (contextMenu != null && contextMenu.MenuItems.Count > 0)
            {
                if (node.OwnerDspAllowsPortSpacingOptions)
                {
                    node.CreatePortSpacingMenuOptions(contextMenu);
                }
                var esp = node as ESP;
                if (esp != null)
                {
                    esp.CreateShowPSXProxiesMenu(contextMenu);
                }
                // The point is relative to the current view's client area.
                Point p = new Point(100, 100);
                contextMenu.Show(IDEForm.Instance.CurrentView, p);
            }
        }

        private void UpdateSelectionFromTrackedView()
        {
            if (this._trackedView == null)
            {
                return;
            }

            // The primary selection is shown only when exactly one object is selected; zero or
            // several selected clears the grid.
            DoSetSelectedObject(this._trackedView == null || 1 != this._trackedView.Selection.Count ? null : this._trackedView.Selection.Primary);
        }

        public void AddComboBoxObject(object obj)
        {
            // Null and duplicate entries are ignored, so each object is listed and subscribed at
            // most once.
            if (obj == null || this.comboBoxNodes.Items.Contains(obj))
            {
                return;
            }
            this.comboBoxNodes.Items.Add(obj);

            // Only nodes and panel objects get the label handler; other objects are listed without
            // it.
            if (obj is AbstractNode)
            {
                ((AbstractNode)obj).LabelValueChanged += this.OnLabelValueChanged;
            }
            else if (obj is PanelObject)
            {
                ((PanelObject)obj).LabelValueChanged += this.OnLabelValueChanged;
            }
        }

        /// <summary>
        /// Shows or hides the button row, which the designer creates hidden.
        /// </summary>
        public bool ShowDebugButtons
        {
            get
            {
                return this.buttonContainer.Visible;
            }
            set
            {
                this.buttonContainer.Visible = value;
            }
        }

        public void TrackView(GraphView view)
        {
            // Handlers on the old view come off before the field is replaced, so that view no
            // longer drives this panel.
            if (this._trackedView != null)
            {
                if (this._trackedView.GraphDoc != null)
                {
                    this._trackedView.GraphDoc.NodeAdded -= this.OnSelectionsChanged;
                    this._trackedView.GraphDoc.NodeRemoved -= this.OnSelectionsChanged;
                }
                this._trackedView.ObjectGotSelection -= this.OnSelectionChanged;
                this._trackedView.ObjectLostSelection -= this.OnSelectionChanged;
            }

            // Passing null clears the list and stops tracking; the grid keeps its object and
            // SetSelectedObject works again.
            this._trackedView = view;
            // The list and grid are synced before subscribing, so the first events arrive against
            // a current list.
            this.UpdateComboBoxNodes(this._trackedView);
            this.UpdateSelectionFromTrackedView();
            if (this._trackedView != null)
            {
                if (this._trackedView.GraphDoc != null)
                {
                    this._trackedView.GraphDoc.NodeAdded += this.OnSelectionsChanged;
                    this._trackedView.GraphDoc.NodeRemoved += this.OnSelectionsChanged;
                }
                this._trackedView.ObjectGotSelection += this.OnSelectionChanged;
                this._trackedView.ObjectLostSelection += this.OnSelectionChanged;
            }
        }

        public void UpdateComboBoxNodes(GraphView view)
        {
            if (view == null)
            {
                this.UpdateComboBoxNodes(null, null);
                return;
            }
            // The primary selection is passed only when exactly one object is selected and it is
            // an AbstractNode.
            this.UpdateComboBoxNodes(view.GraphDoc.GetNodes(), 1 == view.Selection.Count ? view.Selection.Primary as AbstractNode : null);
        }

        public void UpdateComboBoxNodes(IEnumerable<AbstractNode> selections, AbstractNode selection)
        {
            this.comboBoxNodes.BeginUpdate();
            // Copied into an ArrayList because RemoveComboBoxObject changes Items while this loop
            // runs.
            foreach (object node in new ArrayList(this.comboBoxNodes.Items))
            {
                this.RemoveComboBoxObject(node);
            }
            if (selections != null)
            {
                foreach (AbstractNode node2 in selections)
                {
                    // Hidden nodes are skipped, and SPModuleNode entries are listed only when
                    // enabled.
                    if (node2.Visible)
                    {
                        var item = node2 as SPModuleNode;
                        if (item == null || item.Enable)
                        {
                            this.AddComboBoxObject(node2);
                        }
                    }
                }
                // Ignored while a view is tracked; when selections is null the list is emptied and
                // the grid is left unchanged.
                this.SetSelectedObject(selection);
            }
            this.comboBoxNodes.EndUpdate();
        }

        public void RemoveComboBoxObject(object obj)
        {
            if (obj is null || this.comboBoxNodes.Items.Contains(obj) == false)
            {
                return;
            }
            // Detaches the same label handler AddComboBoxObject attached, so removed objects stop
            // updating the list.
            this.comboBoxNodes.Items.Remove(obj);

            if (obj is AbstractNode)
            {
                ((AbstractNode)obj).LabelValueChanged -= this.OnLabelValueChanged;
            }
            else if (obj is PanelObject)
            {
                ((PanelObject)obj).LabelValueChanged -= this.OnLabelValueChanged;
            }
        }

        /// <summary>
        /// Shows an object chosen outside the drawings (a panel object's tree entry), whatever
        /// view is tracked; the next selection in the view replaces it.
        /// </summary>
        public void ShowManagedObject(object obj)
        {
            this.DoSetSelectedObject(obj);
        }

        public void SetSelectedObject(object obj)
        {
            // Drop-down changes and UpdateComboBoxNodes both come through here, so they cannot
            // change the shown object while a view is tracked.
            if (this._trackedView != null)
            {
                return; // Only changed by the instance's view.
            }

            this.DoSetSelectedObject(obj);
        }
    }
}
