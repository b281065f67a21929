/*
 * Provides a logic-route receiver node whose channel count drives how many top ports, port labels
 * and "labelN" properties it carries. The count runs from 1 to 16 and is set through its context
 * menu. OnAddChannels reads the new count from a dialog. BumpChannelCount or ReduceChannelCount
 * then runs SetChannelCount, which either clones properties and adds labelled ports through the
 * two private helpers or drops surplus properties. ReduceChannelCount then strips the extra ports
 * itself, and the ChannelCountChanged event is raised. The channelCount field is the shared state:
 * a count of 1 hides the label on port 0, and UpdateBoxObjectsBounds restacks the node's inner
 * parts after each change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

using Northwoods.Go;
using IDE.Menus;
using Newtonsoft.Json.Linq;

using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Receiver end of a logic route; the cut and delete handlers ask LogicRouteManager whether it
    /// has peers before removing it, and link events on its top ports are mirrored onto the
    /// opposite end of the link.
    /// </summary>
    public class LogicRouteRx : RoutableLogicNode
    {
        /// <summary>
        /// Event that the LogicRouteRx will fire when this node is able to change channel count
        /// </summary>
        public event EventHandler ChannelCountChanged;

        private const string PreString = "";

        /// <summary>
        /// Current number of channels; it starts at 1, the single-port state in which port 0 shows
        /// no label. Only SetChannelCount writes it, and OnAddChannels compares against it to
        /// choose between growing and shrinking.
        /// </summary>
        private int channelCount = 1;

        /// <summary>
        /// Always false for this node type.
        /// </summary>
        public override bool IsSoIPAddressable => false;

        public LogicRouteRx() : base() { }

        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber, CreatorProperty property, 
            IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet, bool noMT,
            AddStringItemDelegate action, AddStringItemDelegate linktable, AddStringItemDelegate trigger, 
            ref int triggerCount, ref int triggerNumber)
        {
            // Always throws, so trigger-action link serialization must never be routed through a
            // LogicRouteRx.
            throw new NotSupportedException("This function should never be called on a LogicRouteRx");
        }

        #region Custom Public Methods
        /// <summary>
        /// Updates the port label in the slot specified by the index given
        /// </summary>
        public void UpdateLabel(int portIndex, string newLabel)
        {
            // Port labels run vertically, so the node height is the space available, less these 16
            // pixels; a node 80 high lets the label use 64 pixels.
            const int styleXMargin = 4 + 12;
            // Does nothing when the index is past the last top port or the port has no label, such
            // as port 0 of a single-channel node.
            if (this.TopPorts.Count <= portIndex || this.TopPorts[portIndex].Label == null)
            {
                return;
            }

            int totalHeight = (int)base.Height;
            // A 10-point NodeText is created only to supply the font the text is measured with.
            NodeText w = new NodeText(10f);
            string newString = IDEForm.Instance.TrimLabelToPixels(newLabel, totalHeight - styleXMargin, w.Font);
            // Bounds are computed from the trimmed text before that text is assigned to the label.
            LogicRouteManager.Instance.SetSuitableLabelBounds(this.TopPorts[portIndex], newString, this);
            this.TopPorts[portIndex].Label.Text = newString;
        }

        /// <summary>
        /// Sets the channel count of this node to the specified value. This means that, depending on the size,
        /// it generates new logic ports with labels or deletes already existing ones. This will also polymerize
        /// a node if the count is 1.
        /// 
        /// This function assumes that the node is already decomposed, if it is not, this function should always
        /// be called like so:
        ///     this.Decompose()
        ///     this.SetChannelCount(x)
        ///     this.Polymerize()
        /// </summary>
        public void SetChannelCount(int value)
        {
            int newChannelValue = value,
                oldChannelCount = this.channelCount;

            // A single channel shows no label on port 0, so any existing one is removed from the
            // node and detached from the port before the bounds are recalculated.
            if (newChannelValue == 1)
            {
                if (TopPorts[0].Label != null)
                {
                    this.Remove(TopPorts[0].Label);
                    TopPorts[0].Label = null;
                }
            }

            this.channelCount = newChannelValue;
            // Layout is refreshed after the label removal and the count update, but before a label
            // is restored below.
            UpdateBoxObjectsBounds();
            // Going from 1 to more channels, port 0 needs its label back. If it was deleted, a new
            // vertical label reading "1" is created and added to the node; otherwise the existing
            // one is reused and set to "1" only if it is empty.
            if (oldChannelCount == 1 && newChannelValue != 1 && this.TopPorts[0].Label == null)
            {
                NodePortLabel labelObject = new NodePortLabel
                {
                    Visible = true,
                    Text = "1",
                    TextColor = NodePort.LogicLabelColor
                };
                // load default label because it was deleted when we polymerized
                labelObject.SetVertical();
                TopPorts[0].Label = labelObject;

                LogicRouteManager.Instance.SetSuitableLabelBounds(this.TopPorts[0], labelObject.Text, this);
                this.Add(labelObject);
            }
            else if (oldChannelCount == 1 && newChannelValue != 1 && this.TopPorts[0].Label != null)
            {
                // update if isnt null existing label with default value
                if (TopPorts[0].Label.Text.Equals(string.Empty))
                {
                    TopPorts[0].Label.Text = "1";
                }
                TopPorts[0].Label.SetVertical();
                LogicRouteManager.Instance.SetSuitableLabelBounds(this.TopPorts[0], TopPorts[0].Label.Text, this);
            }

            // The label branches above still run when the count is unchanged; only the property
            // work below is skipped, and so is the grid refresh.
            if (oldChannelCount == newChannelValue)
            {
                return; // no change needed so no need to update properties
            }

            // Growth clones properties first, then adds ports and labels for indices
            // oldChannelCount through newChannelValue-1. For example, going from 2 to 4 adds
            // label3 and label4 and ports 2 and 3, labelled "3" and "4".
            if(newChannelValue > oldChannelCount)
            {
                CreateMatchingProperties(oldChannelCount, newChannelValue);
                CreateMatchingPortLabels(oldChannelCount, newChannelValue);
            }
            else
            {
                // loop until the old value is reached and delete em
                string iterationBase = "label";
                // Shrinking only removes the properties label(new+1) through label(old); going
                // from 4 to 2 removes label3 and label4. The surplus ports are removed afterwards
                // by ReduceChannelCount.
                for (int i = newChannelValue + 1; i <= oldChannelCount; i++)
                {
                    CreatorProperty toRemove = GetProperty(iterationBase + i);
                    if (toRemove != null)
                    {
                        this.Properties.Remove(toRemove);
                    }
                }
            }
            // Refreshes the property grid so added or removed labelN entries appear.
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
        }

        /// <summary>
        /// Raises the count, relying on SetChannelCount to add the ports, then recalculates the
        /// layout again because those ports were added after the layout pass inside
        /// SetChannelCount.
        /// </summary>
        public void BumpChannelCount(int value)
        {
            int newChannelValue = value;
            SetChannelCount(newChannelValue);
            UpdateBoxObjectsBounds();
        }

        /// <summary>
        /// Lowers the count. SetChannelCount drops the properties, then the ports at index
        /// newChannelValue and above are removed from the node with their labels. TopPorts is
        /// rebuilt from the first newChannelValue ports.
        /// </summary>
        public void ReduceChannelCount(int value)
        {
            int oldChannelCount = this.channelCount,
                    newChannelValue = value;
            SetChannelCount(newChannelValue);
            // Records the new count in the top port info, as CreateMatchingPortLabels does when
            // growing.
            this.NodeInfo.TopPortInfo.Count = newChannelValue;

            NodePortCollection portsToRemove = new NodePortCollection(PortAlign.TOP);
            // Collects the ports that stay, indices 0 through newChannelValue-1, before TopPorts
            // is cleared.
            for (int i = 0; i < newChannelValue; i++)
            {
                portsToRemove.Add(TopPorts[i]);
            }
            // Uses oldChannelCount captured before SetChannelCount ran, since channelCount already
            // holds the new value.
            for (int i = newChannelValue; i < oldChannelCount; i++)
            {
                Remove(TopPorts[i].Label);
                Remove(TopPorts[i]);
            }

            // Clearing and refilling leaves TopPorts holding exactly the kept ports, in their
            // original order.
            TopPorts.Clear();
            for (int i = 0; i < portsToRemove.Count; i++)
            {
                TopPorts.Add(portsToRemove[i]);
            }
            UpdateBoxObjectsBounds();
        }

        public int GetChannelCount()
        {
            return this.channelCount;
        }

        /// <summary>
        /// Sets the activity indicator of one top port; indices past the last port are ignored.
        /// </summary>
        public void SetLogicPortActivity(int index, bool active)
        {
            if (this.TopPorts.Count > index)
            {
                this.TopPorts[index].IndicatorActive = active;
            }
        }
        #endregion

        #region Helper Private Methods
        /// <summary>
        /// Assumes that the value is between the old count and the new count -- no error checking so don't do this
        /// </summary>
        private void CreateMatchingPortLabels(int oldCt, int newCt)
        {
            // Ports that already exist at an index are reused; only missing ones are created from
            // the top port info and added to both TopPorts and the node.
            int toCreate = newCt - oldCt;
            PortInfo topPortBase = NodeInfo.TopPortInfo;
            // The top port info count is set to the new total before ports are created from it.
            NodeInfo.TopPortInfo.Count = newCt;
            for (int i = 0, iterationIndex = oldCt; i < toCreate; i++, iterationIndex++)
            {
                NodePort nodePort;
                if (this.TopPorts.Count <= iterationIndex)
                {
                    // TopPorts weren't created in parent, need to create it here
                    nodePort = CreatePort(topPortBase, iterationIndex);
                    this.TopPorts.Add(nodePort);
                    this.Add(nodePort);
                }
                else
                {
                    nodePort = this.TopPorts[iterationIndex];
                }

                /*** NODEPORT LABEL STUFF ***/
                if (nodePort.Label == null)
                {
                    // A port without a label gets a new logic-coloured one, attached through
                    // TopPorts, which at this index holds the same port as nodePort.
                    NodePortLabel loaderLabel = new NodePortLabel
                    {
                        Visible = true,
                        TextColor = NodePort.LogicLabelColor
                    };
                    this.TopPorts[iterationIndex].Label = loaderLabel;
                }

                // Each label is made vertical and numbered one-based from its index, so index 2
                // reads "3"; it is then sized and added to the node.
                if (nodePort.Label != null)
                {
                    nodePort.Label.SetVertical();
                    nodePort.Label.Text = (iterationIndex + 1).ToString();
                    nodePort.Label.TextColor = NodePort.LogicLabelColor;
                    LogicRouteManager.Instance.SetSuitableLabelBounds(this.TopPorts[iterationIndex], nodePort.Label.Text, this);
                    this.Add(nodePort.Label);
                }
                /*** END NODEPORT LABEL STUFF ***/
            }
        }

        /// <summary>
        /// Assumes that newCt > oldCt by definition
        /// </summary>
        private void CreateMatchingProperties(int oldCt, int newCt)
        {
            string preLabel = string.Empty, baseName = "label", firstName = baseName + 1;
            // label1 is the template. Without it nothing is cloned, and the method logs and
            // returns.
            CreatorProperty firstProperty = GetProperty(baseName + 1);
            if (firstProperty == null)
            {
                System.Console.WriteLine("LogicRouteRx.CreateMatchingProperties: Premature call. No properties yet to clone.");
                return;
            }

            // Existing labelN properties are left as they are; only missing ones are created. For
            // example, going from 1 to 3 clones label1 into label2 and label3, with display names
            // where "1" is replaced by "2" and "3".
            for (int i = oldCt + 1; i <= newCt; i++)
            {
                string iterationName = baseName + i, iterationLabel = i.ToString();
                CreatorProperty check = GetProperty(iterationName);
                if (check == null)
                {
                    CreatorPropertyInfo propertyInfo = firstProperty.Info.Clone(firstName, iterationName);
                    propertyInfo.DisplayName = firstProperty.DisplayName.Replace("1", iterationLabel);
                    CreatorProperty property = NodeProperty.CreateInstance(this, propertyInfo);

                    if (property != null)
                    {
                        // preLabel is empty, so each new property's value is just its number, such
                        // as "3".
                        property.SetValue(preLabel + i);
                        AddClonedProperty(property);
                        // Event handlers are rebound on the new property after it joins the
                        // collection.
                        RebindPropertyEvents((NodeProperty)property);
                    }
                    else
                    {
                        System.Console.WriteLine("CreateMatchingProperties: Attempt to CreateInstance of " + iterationName + " failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Creates a context menu with Cut Copy Paste etc options.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // No menu is built for a node that is not in a view.
            if (this.View == null)
            {
                return null;
            }

            ContextMenu contextMenu = new ContextMenu();
            MenuItemEx menuItemRename = new MenuItemEx("Rename", new System.EventHandler(this.OnMenuRename), Shortcut.F2);
            MenuItemEx menuItemDelete = new MenuItemEx("Delete", new System.EventHandler(this.OnMyMenuDelete), Shortcut.Del);

            MenuItemEx menuItemSep1 = new MenuItemEx("-", null, Shortcut.None);

            MenuItemEx menuItemCut = new MenuItemEx("Cut", new System.EventHandler(this.OnMyMenuCut), Shortcut.CtrlX);
            MenuItemEx menuItemCopy = new MenuItemEx("Copy", new System.EventHandler(this.OnMenuCopy), Shortcut.CtrlC);
            MenuItemEx menuItemDuplicate = new MenuItemEx("Duplicate", new System.EventHandler(this.OnMenuDuplicate), Shortcut.CtrlD);

            MenuItemEx menuItemSep2 = new MenuItemEx("-", null, Shortcut.None);

            MenuItemEx menuItemToFront = new MenuItemEx("Bring To Front", new System.EventHandler(this.OnMenuBringToFront), Shortcut.CtrlF);
            MenuItemEx menuItemToBack = new MenuItemEx("Send To Back", new System.EventHandler(this.OnMenuSendToBack), Shortcut.CtrlB);

            MenuItemEx menuItemSep3 = new MenuItemEx("-", null, Shortcut.None);

            // Channel count changes go through OnAddChannels.
            MenuItemEx menuWindowCount = new MenuItemEx("Change Channel Count...", new System.EventHandler(OnAddChannels), Shortcut.None);

            contextMenu.MenuItems.Add(menuItemRename);
            contextMenu.MenuItems.Add(menuItemDelete);

            contextMenu.MenuItems.Add(menuItemSep1);

            contextMenu.MenuItems.Add(menuItemCut);
            contextMenu.MenuItems.Add(menuItemCopy);
            contextMenu.MenuItems.Add(menuItemDuplicate);

            contextMenu.MenuItems.Add(menuItemSep2);

            contextMenu.MenuItems.Add(menuItemToFront);
            contextMenu.MenuItems.Add(menuItemToBack);

            contextMenu.MenuItems.Add(menuItemSep3);
            contextMenu.MenuItems.Add(menuWindowCount);

            menuItemDelete.Icon = Global.GetDeleteIcon().ToBitmap();

            // From the graph view, the view decides whether deletion is allowed; otherwise the
            // node decides.
            bool canDelete = fromGraphView ? this.View.CanCommandDelete() : this.CanDelete();
            menuItemDelete.Enabled = canDelete;

            bool isOnline = IDEForm.Instance.IsOnline;
            // Editing items are disabled while online. The channel count item also requires a
            // selection of at most one object.
            menuItemRename.Enabled = !isOnline;
            menuItemCut.Enabled = !isOnline;
            menuItemCopy.Enabled = !isOnline;
            menuItemDuplicate.Enabled = !isOnline;
            menuWindowCount.Enabled = !IDEForm.Instance.IsOnline && (this.View.ActualSelection == null || this.View.ActualSelection.Count <= 1); //Not currently Online & Single Selected

            return contextMenu;
        }

        protected void OnMyMenuCut(object sender, EventArgs args)
        {
            // Confirmation is asked only when the route manager reports peers; any answer other
            // than Yes cancels the cut and nothing changes.
            if (LogicRouteManager.Instance.HasPeers(this))
            {
                DialogResult res;
                res = MessageBox.Show("Cutting this logic route will delete all\n" +
                    "logic route receivers of the same name.\n\n" +
                    "Continue?", "Remove Logic Route", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res != DialogResult.Yes)
                {
                    return;
                }
            }
            OnMenuCut(sender, args);
        }

        protected void OnMyMenuDelete(object sender, EventArgs args)
        {
            // Same confirmation rule as cut, here guarding the delete.
            if (LogicRouteManager.Instance.HasPeers(this))
            {
                DialogResult res;
                res = MessageBox.Show("Deleting this logic route will delete all\n" +
                    "logic route receivers of the same name.\n\n" +
                    "Continue?", "Remove Logic Route", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res != DialogResult.Yes)
                {
                    return;
                }
            }
            OnMenuDelete(sender, args);
        }

        protected void OnAddChannels(object sender, EventArgs args)
        {
            int beginCount = GetChannelCount(),
                count = beginCount;
            // The spinner is limited to 1 through 16 and starts at the current count. A cancelled
            // dialog leaves count at beginCount, so the method returns without changes.
            using (VariableCountRequest vcr = new VariableCountRequest())
            {
                vcr.Text = "Logic Route";
                vcr.SetLabelLocation(14, 32);
                vcr.SetSpinnerLocation(135, 28);
                vcr.SetSpinnerNumeric(1, 16, beginCount);
                vcr.SetMessage("Number of channels");
                if (vcr.ShowDialog() == DialogResult.OK)
                {
                    count = vcr.GetCount;
                }
            }

            if (beginCount == count)
            {
                return;
            }

            // Growing and shrinking take different paths because only ReduceChannelCount removes
            // ports.
            if (count > beginCount)
            {
                BumpChannelCount(count);
            }
            else
            {
                ReduceChannelCount(count);
            }

            // Subscribers hear of the change only here, after ports and properties have been
            // updated.
            AnnounceChannelCountChanged();
        }

        public void AnnounceChannelCountChanged()
        {
            // Raises ChannelCountChanged only when something has subscribed.
            if (this.ChannelCountChanged != null)
            {
                this.ChannelCountChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Brings a single-channel node's port 0 to its unlabelled state, then recalculates the
        /// layout.
        /// </summary>
        public void CustomizeAppearance()
        {
            // deleting existing label here because it interfered with the updateboxbounds function
            if (this.channelCount == 1)
            {
                if(TopPorts[0].Label != null)
                {
                    this.Remove(TopPorts[0].Label);
                    TopPorts[0].Label = null;
                }
            }
            UpdateBoxObjectsBounds();
        }

        /// <summary>
        /// Override to account for port sizes
        /// </summary>
        protected override void UpdateBoxObjectsBounds()
        {
            // The node's parts are stacked top to bottom, starting past the left port width and
            // below the top port height. With Left 100 and 8-wide left ports, and Top 50 and
            // 10-high top ports, the stack starts at (108, 60).
            float x = this.Left;
            float y = this.Top;
            float w = 0f;
            float h = 0f;

            if (this.LeftPorts.Count > 0)
            {
                w = this.LeftPorts[0].Width;
            }

            // Math.Max keeps the start from moving left of Left (and, below, above Top) if a port
            // size is negative.
            x = Math.Max(x, x + w);

            if (this.TopPorts.Count > 0)
            {
                h = this.TopPorts[0].Height;
            }

            y = Math.Max(y, y + h);

            PointF pt = new PointF(x, y);

            // Each visible part is rounded to the cell grid and placed at pt, and pt then moves to
            // that part's bottom-left for the next part.
            if (this.Title != null && this.Title.Visible == true)
            {
                this.Title.Size = Utility.RoundToCellSize(this.Title.Size);
                this.Title.Bounds = new RectangleF(pt, this.Title.Size);
                pt = new PointF(this.Title.Left, this.Title.Bottom);
            }

            if (this.TopStatus != null && this.TopStatus.Visible == true)
            {
                this.TopStatus.Size = Utility.RoundToCellSize(this.TopStatus.Size);
                this.TopStatus.Bounds = new RectangleF(pt, this.TopStatus.Size);
                pt = new PointF(this.TopStatus.Left, this.TopStatus.Bottom);
            }

            if (this.Body != null && this.Body.Visible == true)
            {
                // Body height comes from CalculateBodyHeight; the log line reports when Size did
                // not pick up the new Height.
                this.Body.Height = CalculateBodyHeight();

                if (this.Body.Size.Height != this.Body.Height)
                {
                    Console.WriteLine("In LogicRouteRx.UpdateBoxObjectsBounds: Height not latched");
                }

                this.Body.Bounds = new RectangleF(pt, Utility.RoundToCellSize(this.Body.Size));
                pt = new PointF(this.Body.Left, this.Body.Bottom);
            }

            if (this.BottomStatus != null && this.BottomStatus.Visible == true)
            {
                this.BottomStatus.Size = Utility.RoundToCellSize(this.BottomStatus.Size);
                this.BottomStatus.Bounds = new RectangleF(pt, this.BottomStatus.Size);
                pt = new PointF(this.BottomStatus.Left, this.BottomStatus.Bottom);
            }

            if (this.Label != null && this.Label.Visible)
            {
                // An inside label sits at the bottom of the body, above the bottom port label
                // height. An outside label follows the stack and is then centred horizontally on
                // the body.
                if (this.Body != null && this.Body.Visible && IsLabelInside)
                {
                    this.Label.Bounds = new RectangleF(
                        new PointF(this.Body.Left, this.Body.Bottom - BottomPortLabelHeight - this.Label.Height),
                        this.Label.Size);
                }
                else
                {
                    this.Label.Size = Utility.RoundToCellSize(this.Label.Size);
                    this.Label.Bounds = new RectangleF(pt, this.Label.Size);
                }

                if (this.Body != null && this.Body.Visible && IsLabelInside == false)
                {
                    // center it so the label always appears above the glyph
                    this.Label.Left += (this.Body.Width - this.Label.Width) / 2;
                }
            }
        }

        /// <summary>
        /// Only links on a top port with both ends set are mirrored; all other links go straight to
        /// base handling.
        /// </summary>
        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            // if the link being connected is attached to one of our top (0/1/2/3) ports
            // we need to change it from being Destination port to Source Port therefore
            // we need to get which port was originally the source
            // base is going to call abstractnode delink which will cause a link downstream
            // to have an incorrect Parent/Has Parent relationship since they have now changed
            // then we call the AddLink on the other port to connect the link properly
            if (this.TopPorts.Contains(args.OwnerPort) && args.FromPort != null && args.ToPort != null)
            {
                if(args.OwnerPort == args.FromPort)
                {
                    args.ToPort.AddSourceLink(args.Link);
                }
                else
                {
                    args.FromPort.AddDestinationLink(args.Link);
                }
            }
            base.Port_OnLinkConnected(sender, args);
        }

        /// <summary>
        /// Removal is mirrored on the opposite port only when the link does not end at a
        /// LogicRouteTx; in that case base handling alone runs.
        /// </summary>
        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            // if the link being deleted is attached to one of our top (0/1/2/3) ports
            // and is different from the type of port it was originally when first added
            // (i.e. if the receiver was the FromPort and sender was the ToPort when attached)
            // the link is also removed from the opposite port so the canvas elements
            // don't get mixed up
            if (this.TopPorts.Contains(args.OwnerPort) && args.FromPort != null 
                && args.ToPort != null && (args.Link.ToAbstractNode is LogicRouteTx) == false)
            {
                // find the opposite port for the link and remove it there
                if (args.OwnerPort == args.FromPort)
                {
                    args.ToPort.RemoveLink(args.Link);
                }
                else
                {
                    args.FromPort.RemoveLink(args.Link);
                }
            }
            base.Port_OnLinkRemoved(sender, args);
        }
        #endregion
    }
}
