#region Using directives

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Views;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;
#endregion



namespace Norvivex.Creator.General
{
    /// <summary>
    /// The main form of the IDE application.
    /// </summary>
    public partial class IDEForm : Form
    {
        /// <summary>
        /// Show a summary of the selected DSP devices in the information panel of the status bar.
        /// </summary>
        public void UpdateStatusBarOfDSPInfo()
        {
            if (tabControlMain == null || tabControlMain.SelectedTab == null)
            {
                return;
            }

            string describeEsp(ESP node)
            {
                string text = "\"" + node.LabelString + "\"";
                // Only DSPx1 and DSPx4 add a DSP count; any other type shows the label alone.
                if (node.DspType == NetworkNode.DSPType.DSPx1)
                {
                    text += ": 1 DSP";
                }
                else if (node.DspType == NetworkNode.DSPType.DSPx4)
                {
                    text += ": 4 DSPs";
                }
                return text;
            }

            string info = "";
            // A tab whose Tag is not a GraphView, or a view of another kind, leaves info empty,
            // which clears the panel.
            Views.GraphView view = tabControlMain.SelectedTab.Tag as Views.GraphView;
            if (view != null)
            {
                if (view is ESPView)
                {
                    if ((view as Views.CompositeView).CompositeNode is ESP esp)
                    {
                        info += describeEsp(esp) + " Selected";
                    }
                }
                else if (view is GonzoView)
                {
                    if ((view as Views.CompositeView).CompositeNode is Gonzo gonzo)
                    {
                        info += "\"" + gonzo.LabelString + "\" Selected";
                    }
                }
                else if (view is Views.ProjectView)
                {
                    NetworkNode[] selectedNodes = view.Selection.OfType<NetworkNode>().ToArray();
                    List<string> parts = new List<string>();

                    // one matching node is shown by its label, several by their count
                    void addSelectionPart(Func<NetworkNode, bool> predicate, string pluralName, bool isEsp)
                    {
                        int count = selectedNodes.Count(predicate);
                        if (count == 1)
                        {
                            NetworkNode first = selectedNodes.First(predicate);
                            if (isEsp)
                            {
                                // A single ESP match is shown with its DSP count; the pattern
                                // match guards the cast.
                                if (first is ESP selectedEsp)
                                {
                                    parts.Add(describeEsp(selectedEsp));
                                }
                            }
                            else
                            {
                                parts.Add("\"" + first.LabelString + "\"");
                            }
                        }
                        else if (count > 1)
                        {
                            parts.Add(count + " " + pluralName);
                        }
                    }

                    // The five groups are added in this fixed order, so the text lists EXs, then
                    // ESPs, then PMs, PSs and PSXs. Each group gives its own part, for example "2
                    // EXs and \"Amp1\" Selected".
                    addSelectionPart(x => x is ESP && x.IsInferno(), "EXs", true);
                    addSelectionPart(x => x is ESP && !x.IsInferno(), "ESPs", true);
                    addSelectionPart(x => x is Gonzo && x.IsPowerMatch, "PMs", false);
                    addSelectionPart(x => x is Gonzo && x.IsSummitD, "PSs", false);
                    addSelectionPart(x => x is Gonzo && x.IsPowerShareX, "PSXs", false);

                    // When nodes are selected but none matches a group, parts is empty and the
                    // text is just " Selected". With no NetworkNode selected it reads "No DSPs
                    // Selected".
                    if (selectedNodes.Length == 0)
                    {
                        info += "No DSPs";
                    }
                    else
                    {
                        info += string.Join(" and ", parts);
                    }
                    info += " Selected";
                }
            }
            _statusBarEx.SetEspInformationState(info);
        }

        /// <summary>
        /// Show a text about sending FIR coefficient data in the information panel of the status bar.
        /// </summary>
        /// <param name="text">The text to show</param>
        public void UpdateStatusBarOfSendCoeffData_FIR(string text)
        {
            _statusBarEx.SetEspInformationState(text);
        }

        /// <summary>
        /// Show the selected zoom value in the status bar.
        /// </summary>
        private void UpdateStatusBarOfZoom()
        {
            string zoom = "";
            if (_comboBoxZoom.SelectedItem != null)
            {
                zoom = _comboBoxZoom.SelectedItem.ToString();
            }
            _statusBarEx.SetZoomState(zoom);
        }

        public Views.ProjectView ProjectView { get; private set; }
        /// <summary>
        /// Add ProjectView to tabControl, and initialize LabelPropagationMenu
        /// </summary>
        private void InitProjectView()
        {
            // The label propagation menu is built only on the first call; later calls dispose the
            // old project view and replace it.
            if (ProjectView == null)
            {
                InitLabelPropagationMenu();
            }

            // be sure we only have one project view
            if (ProjectView != null)
            {
                ProjectView.Dispose();
            }

            ProjectView = new Views.ProjectView();
            ProjectView.Text = "Project View";
            // Each new project view's document gets its own Changed handler; the disposed view's
            // handler is not removed here.
            ProjectView.GraphDoc.Changed += GraphDoc_Changed;
            AddGraphView(ProjectView);
        }

        /// <summary>
        /// The <see cref="Views.GraphView"/> that is currently presented
        /// </summary>
        public Views.GraphView CurrentView { get; private set; }

        /// <summary>
        /// The <see cref="NetworkNode"/> of the <see cref="CurrentView"/> when it is a <see cref="Views.CompositeView"/>,
        /// otherwise <see langword="null"/>.
        /// </summary>
        /// <returns></returns>
        public NetworkNode CompositeViewNode
        {
            get
            {
                if (CurrentView is Views.CompositeView view)
                {
                    return view.CompositeNode;
                }
                return null;
            }
        }

        /// <summary>
        /// Refresh the device list tree for the <see cref="CurrentView"/>.
        /// </summary>
        /// <param name="changeCurrView"></param>
        /// <param name="isDanteIO"></param>
        public void RefreshTreeView(bool changeCurrView = true, bool isDanteIO = false)
        {
            if (_nodeListPanel != null)
            {
                if (CurrentView is Views.ProjectView)
                {
                    // update all in TreeView
                    _nodeListPanel.ChangeDeviceListTree(changeCurrView);
                }
                else if (CurrentView is ESPView)
                {
                    // Redline and Inferno trees also get Dante and AV endpoint entries; a plain
                    // ESP tree does not.
                    if ((CurrentView as ESPView).IsRedline)
                    {
                        // update just Redline
                        _nodeListPanel.SetRedlineTree(changeCurrView);
                        UpdateNodeListPanelWithDante(changeCurrView, isDanteIO);
                    }
                    else if ((CurrentView as ESPView).IsInferno)
                    {
                        // update just Inferno
                        _nodeListPanel.SetInfernoTree(changeCurrView);
                        UpdateNodeListPanelWithDante(changeCurrView, isDanteIO);
                    }
                    else
                    {
                        // update just ESP
                        _nodeListPanel.SetEspTree();
                    }
                }
                else if (CurrentView is GonzoView)
                {
                    // clear all
                    _nodeListPanel.ClearSpListTree(false, true);
                }
                // update Device List TreeView
                _nodeListPanelContent.FullTitle = _nodeListPanel.Title;
            }
        }

        /// <summary>
        /// Change the <see cref="CurrentView"/> to appropriate presented view, and refresh all related GUI elements.
        /// </summary>
        /// <param name="currentView">Target view to present in this form</param>
        /// <remarks>
        /// PROCESS: This function performs steps below.
        /// 1. Change the CurrentView
        /// 2. Refresh ZoomCombo box and the status bar
        /// 3. Call UpdateMyWindow()
        /// 4. Refresh Device List TreeView
        /// </remarks>
        public void ChangeCurrentView(Views.GraphView currentView)
        {
            // Everything that depends on a view change runs only when the view actually changes.
            // UpdateMyWindow and the CurrentViewChanged event run on every call.
            if (CurrentView != currentView)
            {
                CurrentView = currentView;
                if (currentView.IsInIde)
                {
                    // A zoom value not yet in the list is typed into the combo box and applied
                    // first, so it can be selected on the next line.
                    if (!_comboBoxZoom.Items.Contains(CurrentView.CurrentZoom))
                    {
                        // Make sure we have this value as an option
                        _comboBoxZoom.Text = CurrentView.CurrentZoom;
                        UpdateZoom();
                    }

                    _comboBoxZoom.SelectedItem = CurrentView.CurrentZoom;
                }
                CurrentView.Refresh();
                TabPage page = FindTabPage(CurrentView);
                // The tab is selected only when it differs, so a view that gains focus does not
                // reselect its own tab.
                if (tabControlMain.SelectedTab != page)
                {
                    tabControlMain.SelectedTab = page;
                }

                RefreshTreeView();

                if (_comboBoxZoom != null && currentView.IsInIde)
                    _comboBoxZoom.SelectedItem = currentView.CurrentZoom;

                ReloadOverview();
            }
            UpdateMyWindow();
            if (CurrentViewChanged != null)
            {
                CurrentViewChanged(this, new GraphViewEventArgs(CurrentView));
            }
        }

        /// <summary>
        /// Update the device list panel with the Dante devices and the AV endpoints.
        /// </summary>
        /// <param name="changeCurrView"></param>
        /// <param name="isDanteIO"></param>
        public void UpdateNodeListPanelWithDante(bool changeCurrView = true, bool isDanteIO = false)
        {
            if (changeCurrView)
            {
                Instance.DanteNetworkMngr.UpdateSpToolkitWithDante(false, false);
            }
            else if (!changeCurrView & isDanteIO)
            {
                Instance.DanteNetworkMngr.UpdateSpToolkitWithDante(false, true);
            }
            
            // add new AV endpoint nodes to Device Panel tree
            AVDecoderEndpoint.UpdateSpToolkitWithAVEndpoints();
        }

        /// <summary>
        /// Update fixed view status of all of graph nodes on all of <see cref="Crownwood.DotNetMagic.Controls.TabControl"/>
        /// to the value of <see cref="IsOnline"/>.
        /// </summary>
        private void UpdateGraphViewState()
        {
            bool isOnline = IsOnline;
            foreach (var tabPage in tabControlMain.TabPages)
            {
                // Tab pages whose Tag is not a GraphView are left as they are.
                if (tabPage.Tag is Views.GraphView view)
                {
                    view.SetFixView(isOnline);
                }
            }
        }

        /// <summary>
        /// Callback function for <see cref="Northwoods.Go.GoDrawingTool.GotSelection"/> event.
        /// </summary>
        private void ObjectGotSelection(object sender, GoSelectionEventArgs args)
        {
            // Selection events from views other than the current one are ignored, so the status
            // bar always describes the current view.
            if (CurrentView != sender)
            {
                return;
            }
            ActiveWindow = this;
            UpdateEditCommandState();
            UpdateToolsCommandState();

            // set text of the information panel of status bar
            UpdateStatusBarOfDSPInfo();

            // The port event is raised before the node event, and only for a NodePort.
            if (args.GoObject is NodePort && NodePortGotSelection != null)
            {
                NodePortGotSelection(sender, args);
            }

            if (NodeGotSelection != null)
            {
                NodeGotSelection(this, new GraphViewEventArgs(sender as Views.GraphView));
            }
        }

        /// <summary>
        /// Callback function for <see cref="Northwoods.Go.GoDrawingTool.LostSelection"/> event.
        /// </summary>
        private void ObjectLostSelection(object sender, GoSelectionEventArgs args)
        {
            // Like the got-selection handler, but ActiveWindow is left unchanged.
            if (CurrentView != sender)
            {
                return;
            }

            UpdateEditCommandState();
            UpdateToolsCommandState();

            // set text of the information panel of status bar
            UpdateStatusBarOfDSPInfo();

            if (args.GoObject is NodePort && NodePortLostSelection != null)
            {
                NodePortLostSelection(sender, args);
            }

            if (NodeLostSelection != null)
            {
                NodeLostSelection(this, new GraphViewEventArgs(sender as Views.GraphView));
            }
        }

        /// <summary>
        /// Make <see cref="Views.GraphView"/> object enable.
        /// The new object can accept GUI events from user,
        /// but is not presented because of invisible mode.
        /// </summary>
        private void ShowGraphView(Views.GraphView view)
        {
            if (view == null)
            {
                return;
            }
            // Only views that have a tab page are enabled; a view with no tab is ignored.
            if (FindTabPage(view) != null) // makes sure went have the tab somewhere
            {
                view.Enabled = true;
            }
        }

        /// <summary>
        /// Make <see cref="Views.GraphView"/> object disable.
        /// The object can not accept GUI events from user,
        /// and is not presented by other invisible method.
        /// </summary>
        private void HideGraphView(Views.GraphView view)
        {
            if (view == null)
            {
                return;
            }
            // Only views that have a tab page are disabled; a view with no tab is ignored.
            if (FindTabPage(view) != null) // makes sure went have the tab somewhere
            {
                view.Enabled = false;
            }
        }

        /// <summary>
        /// Add a <see cref="Views.GraphView"/> object to the tab control as a new tab page.
        /// </summary>
        /// <param name="view">A target object to be added</param>
        private void AddGraphView(Views.GraphView view)
        {
            if (view == null)
            {
                return;
            }

            // When we add a GraphView we are "in the IDE"
            view.IsInIde = true;

            // add GUI event handlers for the GraphView
            view.ObjectGotSelection += ObjectGotSelection;
            view.ObjectLostSelection += ObjectLostSelection;
            view.GotFocus += GraphViewGotFocus;

            // Add Node Add/Remove handlers to the doc
            GraphDoc gd = view.Document as GraphDoc;
            if (gd != null)
            {
                gd.NodeAdded += OnNodeAdded;
                gd.NodeRemoved += OnNodeRemoved;
            }

            // The tab keeps the view in its Tag; FindTabPage, FindCompositeView and the status bar
            // all find the view through it.
            var page = CreateTabPage();

            page.ToolTip = view.GetToolTip();
            page.Icon = view.GetIcon();
            page.Title = view.Text;
            page.Tag = view;
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            tabControlMain.TabPages.Add(page);
        }
        /// <summary>
        /// Add event handlers to a <see cref="Nodes.Logic.Views.LogicView"/> object.
        /// </summary>
        /// <param name="view">A target object to be added</param>
        public void InitializeLogicView(Nodes.Logic.Views.LogicView view)
        {
            if (view == null)
            {
                return;
            }

            // add GUI event handlers for the GraphView
            view.ObjectGotSelection += ObjectGotSelection;
            view.ObjectLostSelection += ObjectLostSelection;
            view.GotFocus += GraphViewGotFocus;
        }

        /// <summary>
        /// Remove a <see cref="Views.GraphView"/> object from the tab control as a new tab page.
        /// </summary>
        /// <param name="view">A target object to be removed</param>
        private void RemoveGraphView(Views.GraphView view)
        {
            if (view == null)
            {
                return;
            }
            // remove GUI event handlers for the GraphView
            view.ObjectGotSelection -= ObjectGotSelection;
            view.ObjectLostSelection -= ObjectLostSelection;

            // remove Node Add/Remove handlers to the doc
            GraphDoc gd = view.Document as GraphDoc;
            if (gd != null)
            {
                gd.NodeAdded -= OnNodeAdded;
                gd.NodeRemoved -= OnNodeRemoved;
            }

            TabPage page = FindTabPage(view);
            if (page != null)
            {
                tabControlMain.TabPages.Remove(page);
                // Focus returns to the tab control only when some tab page is left.
                if (tabControlMain.TabPages.Count > 0)
                {
                    tabControlMain.Focus();
                }
            }
        }

        /// <summary>
        /// Find the <see cref="Views.CompositeView"/> from the tab pages having the <see cref="NetworkNode"/>
        /// equal to target <see cref="NetworkNode"/> object.
        /// </summary>
        /// <param name="cnode">the target <see cref="NetworkNode"/> object to be found</param>
        /// <returns>the found <see cref="Views.CompositeView"/>, or <see langword="null"/> if not found</returns>
        private Norvivex.Creator.Views.CompositeView FindCompositeView(Norvivex.Creator.Nodes.NetworkNode cnode)
        {
            if (cnode == null)
            {
                return null;
            }

            // The first tab whose composite view shows this node is returned; other matching tabs
            // are never reached.
            foreach (TabPage page in TabPages)
            {
                if (page.Tag is Views.CompositeView tabView && tabView.CompositeNode == cnode)
                {
                    return tabView;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes a focused <see cref="Views.GraphView"/> the current view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void GraphViewGotFocus(object sender, EventArgs args)
        {
            GraphView view = sender as GraphView;
            if (view == null)
            {
                return;
            }

            // Focusing any graph view makes this form active and the view current.
            ActiveWindow = this;
            ChangeCurrentView(view);
        }



        /// <summary>
        /// Callback function for 
        /// <see cref="Views.GraphDoc.NodeAdded"/> event.
        /// </summary>
        private void OnNodeAdded(object sender, GraphDocEventArgs args)
        {
            if (args == null || args.Node == null)
                return;

            AbstractNode node = args.Node;

            if (node is ESP)
            {
                ESP esp = (ESP)node;
                AddESPNode(ref esp);
            }
            else if (node is Gonzo)
            {
                Gonzo gonzo = (Gonzo)node;
                AddGonzoNode(ref gonzo);
            }
            
            // update shared property(e.g. Tuning for Redline`s) when changed
            node.LabelValueChanged += OnLabelChanged;

            // Got to update the device status panel as well
            if (DeviceStatusPanel != null)
            {
                // Only network and smart nodes get a row in the device status panel.
                if (node is NetworkNode || node is SmartNode)
                {
                    DeviceStatusPanel.UpdateRow(node as NetworkDevice);
                }
            }

            if (NetworkedNodeAdded != null)
            {
                // Gonzo nodes count as networked only when IsNetworked is set; ESP, Duplo, Frank,
                // Ccxd and SmartNode nodes always do.
                if (node is Gonzo && (node as Gonzo).IsNetworked ||
                    node is ESP || node is Duplo || node is Frank || node is Ccxd || node is SmartNode)
                {
                    NetworkedNodeAdded(this, new GraphDocEventArgs(node));
                }
            }

            // On undo, a deletable IO node is added back to the expansion card manager
            // of its owning ESP to keep it up to date.
            if ((sender as GraphDoc).IsUndoing && node is IONode && node.Deletable)
            {
                IONode ioNode = node as IONode;
                ((ESP)node.OwnerDSP).expansionCardManager.AddStream(ioNode);
            }

            if (NodeAdded != null)
            {
                NodeAdded(this, new GraphDocEventArgs(node));
            }

            // Update Z-index
            node.ZIndex = node.Layer.Count - 1;
        }

        // Link a node (fromLast) to another node (to) upstream. 
        // Given the two nodes' input port count, it will add the 
        // replicatedNode to be linked in a 1-1 fashion until it
        // fails to find a suitable port (e.g. no more unlinked ports)
        private void LinkPipelineStep<T, W>(Views.GonzoView view, int i, T[] addFrom, int fromPort,
                                            W[] linkTo, int toPort)
                                            where T : AbstractNode
                                            where W : AbstractNode
        {
            // The step is skipped when index i lies past the end of either array, so arrays of
            // different lengths are linked only up to the shorter one.
            if (i >= addFrom.Length || i >= linkTo.Length)
            {
                return;
            }
            T fromLast = addFrom[i];
            W alreadyLinked = linkTo[i];
            // The new node must be in the document before it is linked to the node already there.
            view.Document.Add(fromLast);

            linkNodes.GenericNodeLink(fromLast, alreadyLinked, fromPort, toPort);
            // Only port 0 on each side of the new node is marked as a valid single link.
            fromLast.GetLeftPort(0).IsValidSingleLink = true;
            fromLast.GetRightPort(0).IsValidSingleLink = true;
        }

        /// <summary>
        /// Add a <see cref="Views.GonzoView"/> object to the tab control as a new tab page.
        /// </summary>
        /// <param name="gnz">The node presented by the new view</param>
        public void AddGonzoView(Gonzo gnz)
        {
            GonzoView view = new GonzoView(gnz);
            view.Text = gnz.LabelString;
            AddGraphView(view);
        }
        /// <summary>
        /// Add a <see cref="Views.ESPView"/> object to the tab control as a new tab page.
        /// </summary>
        private void AddESPNode(ref ESP esp)
        {
            // The project is declared changed only the first time an ESP is added; later ESPs
            // leave IncludesESP set and do nothing here.
            if (IncludesESP == false)
            {
                IncludesESP = true;
                DeclareProjectContentChanged();
            }

            // Whether the ESP has a composite view decides if an expansion card manager is
            // created, populated and post-read initialized below.
            bool isComposite = esp != null && esp.CompositeView != null;

            if (isComposite)
            {
                // Create Expansion Card manager before populating other nodes
                esp.CreateExpansionCardManager();
            }
            else if (esp.expansionCardManager == null)
            {
                // A new ESP (from the device list) has no cards yet: the device type of its
                // definition (read first, as the getter caches it) sets up its expansion card
                // manager and slots.
                var deviceType = esp.DeviceType;
                esp.SetUpDeviceTypeInfo();
            }
            if (!isComposite)
            {
                // A new ESP's serial ports get their blocks, which join its view below.
                esp.CreateSerialNodes();
            }

            ESPView view = new ESPView(esp);
            view.Text = esp.LabelString;
            AddGraphView(view);

            // The order is fixed: the manager was created before the view, the slots are populated
            // with the cards first, and only then are the input, output and control nodes added
            // below. BypassAecPostRead stays true until all IO is in the document.
            if (isComposite && esp.expansionCardManager != null)
            {
                // Populate will add the cards first. Then add all the other IO
                esp.expansionCardManager.PopulateSlots();
                esp.expansionCardManager.BypassAecPostRead = true;
                esp.DoPostReadInitialization();
                esp.PostDeleteUndoAction();
            }

            foreach (IONode node in esp.GetInputNodes())
            {
                // A node already in the document is skipped, so calling this for an ESP whose view
                // document holds some nodes does not add them twice. A null node passes this test
                // and reaches Document.Add.
                if (node == null || view.Document.Contains(node) == false)
                {
                    // A Surround node with PinIndex above 0 is never added here; of a Surround
                    // input, only pin 0 goes into the document.
                    if (!(node is Surround && (node as Surround).PinIndex > 0))
                    {
                        view.Document.Add(node);
                    }
                }
            }

            // Outputs are added ordered by PortIndex, then PinIndex, so their document order is
            // fixed whatever order GetOutputNodes returns them in. Inputs are added in the order
            // given.
            foreach (IONode node in esp.GetOutputNodes().OrderBy(x => x.PortIndex).ThenBy(x => x.PinIndex))
            {
                if (node == null || view.Document.Contains(node) == false)
                {
                    view.Document.Add(node);
                }
            }

            // Adds the other ESP Nodes
            foreach (GPI node in esp.GetGPINodes())
            {
                if (node != null)
                {
                    view.Document.Add(node);
                }
            }

            foreach (GPO node in esp.GetGPONodes())
            {
                if (node != null)
                {
                    view.Document.Add(node);
                }
            }

            foreach (Serialin node in esp.GetSerialinNodes())
            {
                if (node != null)
                {
                    view.Document.Add(node);
                }
            }

            foreach (Serialout node in esp.GetSerialoutNodes())
            {
                if (node != null)
                {
                    view.Document.Add(node);
                }
            }

            // if we have expansion cards, we need to wait for them to
            // add their IO before registering ourselves, then afterwards
            // we clear the undo stack to start over.
            if (esp.expansionCardManager != null)
            {
                if (isComposite)
                {
                    esp.ClearUndoStack();
                    esp.expansionCardManager.BypassAecPostRead = false;
                    // Only initialize AEC streams after new complex has been read and added to Document
                    if (esp.expansionCardManager.aecStreamManager != null)
                    {
                        esp.expansionCardManager.aecStreamManager.DoPostReadInitialization();
                    }
                }
            }
            else
            {
                // If there are no expansion cards, we can register our mods yet
                esp.RegisterForMetaChanges();
                if (isComposite)
                {
                    esp.PostDeleteUndoAction();
                }
            }

            // Create label propagation manager
            esp.CreateLabelPropagationManager();
            // The undo stack is cleared last, so building the device leaves nothing to undo, even
            // when it was already cleared above.
            esp.ClearUndoStack();
        }
    }
}
