using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.Groups;
using IDE.Menus;
using Northwoods.Go;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// Base for logic blocks whose input and output channel counts can be changed at run time.
	/// Ports, spacing and bank properties follow the counts stored in NodeInfo.
	/// </summary>
	public abstract class VariableNode : LogicModuleNode
	{
        public delegate void ResizedEventHandler(object sender, EventArgs e);
        public event ResizedEventHandler NodeResized;

        //	size of the ellipse at the end of an input or output node
        protected const int EllipseSize = 4;
        //	offset like distance to the ellipse from default position
        protected const int OffsetX = 30;
        //	this allows +3-3 ellipses in y
        protected const int OffsetY = 3;

        #region Creators Overridden

        /// <summary>
        /// Grouping requires the same concrete type and identical left and right port counts.
        /// </summary>
        public override bool IsGroupCompatible(AbstractNode otherNode)
        {
            if (GetType() != otherNode.GetType())
                return false;

            return NodeInfo.LeftPortInfo.Count == otherNode.NodeInfo.LeftPortInfo.Count
                && NodeInfo.RightPortInfo.Count == otherNode.NodeInfo.RightPortInfo.Count;
        }

        public override bool CanAddToGroup(Group group)
        {

            ICreatorObject[] remoteOwners = group.GetRemoteOwnerObjects();

            // The first remote owner is treated as representative of the group. Its port counts
            // must match this node's, except when that owner is a Gain.
            if ( remoteOwners != null && remoteOwners.Length > 0
                && remoteOwners[0] is VariableNode &&
                !(remoteOwners[0] is Gain) ) // exclude GAIN we always want to be able to add gains to this group
            {
                VariableNode otherVariable = (VariableNode)remoteOwners[0];
                if(otherVariable.NodeInfo.LeftPortInfo.Count != NodeInfo.LeftPortInfo.Count ||
                   otherVariable.NodeInfo.RightPortInfo.Count != NodeInfo.RightPortInfo.Count)
                {
                    return false;
                }
            }


            return base.CanAddToGroup(group);
        }

        protected virtual void OnResized(EventArgs e)
        {
            if (NodeResized != null)
            {
                NodeResized(this, e);
            }
        }

        #endregion

        /// <summary>
		///  updates the node's ports and properties count
		///  This node redefines this method to avoid unnecessary recreation of input ports
		/// </summary>
		public virtual void UpdatePortsAndProps(int newLeft, int newRight)
		{
			int oldLeft  = NodeInfo.LeftPortInfo.Count;
			int oldRight = NodeInfo.RightPortInfo.Count;

			// Nothing is rebuilt when both counts are unchanged, so repeated calls with the same
			// counts cause no form close or refresh.
			if (newLeft == oldLeft && newRight == oldRight)
			{
				return;
			}

            //HACK: This will close the node's form if open so that we do not
            //try to update the grid from the form for properties that may have
            //been deleted
            if (NodeForm != null)
            {
                NodeForm.Close();
            }

            // Properties are resized before the port info counts change, so overrides still see
            // the old counts in NodeInfo and get the new ones as arguments.
            UpdatePropertyCount(newLeft, newRight);

            NodeInfo.LeftPortInfo.Count = newLeft;
            NodeInfo.RightPortInfo.Count = newRight;

            // The grid is refreshed after the property count changes. The ports are then rebuilt
            // from the updated NodeInfo counts, so UpdatePortCount must run after the counts are
            // assigned.
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
            UpdatePortCount();
            UpdatePortShape();
            IDEForm.Instance.DeclareNodeLocked(this);

            UpdateChildObjectsBounds();

            // Listeners on NodeResized are told only after ports, shape and child bounds are
            // updated.
            OnResized(EventArgs.Empty);
		}

        /// <summary>
        /// Updates the panel object ports count
        /// Gain uses auto increment and drawing of port shape
        /// </summary>
        protected void UpdatePortCount()
        {
            //	node port count
            int oldLeftCount = LeftPorts.Count;
            // Ports are added or removed only at the end, so existing ports and their links keep
            // their indices. For example, going from 4 to 2 removes ports 3 and then 2.
            int oldRightCount = RightPorts.Count;
            int newLeftCount = NodeInfo.LeftPortInfo.Count;
            int newRightCount = NodeInfo.RightPortInfo.Count;
            // Adding or removing children can move the node's bounds. The location is saved here
            // and restored afterwards so the block does not shift.
            PointF oldNodeLoc = Location;

            if (newLeftCount > oldLeftCount)
            {
                //	incremented the number of ports, we just add non existing ones
                for (int i = oldLeftCount; i < newLeftCount; i++)
                {
                    NodePort inputPort = CreatePort(NodeInfo.LeftPortInfo, i);
                    if (inputPort != null)
                    {
                        LeftPorts.Add(inputPort);
                        Add(inputPort);
                        if (inputPort.Label != null)
                        {
                            Add(inputPort.Label);
                        }

                    }
                }
            }
            else if (newLeftCount < oldLeftCount)
            {
                //	decremented the count, we must remove them
                for (int i = oldLeftCount; i > newLeftCount; i--)
                {
                    //	always remove the last one
                    //	I'm removing the port from the graphical lists here
                    //	but the port is not disposed since we reference it in the
                    //	ports collection property
                    Remove(LeftPorts[i - 1]);
                    Remove(LeftPorts[i - 1].Label);
                    LeftPorts.RemoveAt(i - 1);
                }

                // The spacing table is cut to the new count, keeping the entries for surviving
                // ports and leaving missing ones as zero.
                int[] tmpExtraSpaceTable = new int[newLeftCount];
                if (LeftPortSpacingArray != null)
                {
                    for (int i = 0; i < newLeftCount; i++)
                    {
                        if (LeftPortSpacingArray.Length > i)
                        {
                            tmpExtraSpaceTable[i] = LeftPortSpacingArray[i];
                        }
                    }
                }

                LeftPortSpacingArray = tmpExtraSpaceTable;
            }

            if (newRightCount > oldRightCount)
            {
                //	incremented the number of ports, we just add non existing ones
                for (int i = oldRightCount; i < newRightCount; i++)
                {
                    NodePort outputPort = CreatePort(NodeInfo.RightPortInfo, i);
                    if (outputPort != null)
                    {
                        RightPorts.Add(outputPort);
                        Add(outputPort);
                        if (outputPort.Label != null)
                        {
                            Add(outputPort.Label);
                        }
                    }
                }
            }
            else if (newRightCount < oldRightCount)
            {
                //	decremented the count, we must remove them
                for (int i = oldRightCount; i > newRightCount; i--)
                {
                    //	always remove the last one
                    //	I'm removing the port from the graphical lists here
                    //	but the port is not disposed since we reference it in the
                    //	ports collection property
                    Remove(RightPorts[i - 1]);
                    Remove(RightPorts[i - 1].Label);
                    RightPorts.RemoveAt(i - 1);
                }

                int[] tmpExtraSpaceTable = new int[newRightCount];
                if (RightPortSpacingArray != null)
                {
                    for (int i = 0; i < newRightCount; i++)
                    {
                        if (RightPortSpacingArray.Length > i)
                        {
                            tmpExtraSpaceTable[i] = RightPortSpacingArray[i];
                        }
                    }
                }
                RightPortSpacingArray = tmpExtraSpaceTable;
            }

            Location = oldNodeLoc;

            if ((newLeftCount > oldLeftCount) || (newRightCount > oldRightCount))
            {
                // Labels are reapplied only when ports were added, because new ports do not yet
                // carry the text from their label properties.
                InitializePortLabelsFromProperties();
            }
        }

        /// <summary>
        /// Does nothing by default. Subclasses with per-channel properties override it to match the
        /// new counts.
        /// </summary>
        protected virtual void UpdatePropertyCount(int newLeftCount, int newRightCount)
        {
            
        }

        protected virtual CreatorPropertyCollection MakeBankProperties(int bankIndex, CreatorPropertyInfo[] nodePropInfoList)
        {
            return MakeProperties(nodePropInfoList);
        }

        protected override void CreatePropertyList()
        {
            PropertiesList = MakeProperties(NodeInfo.CreatorPropertyInfoList);

            // no banks
            if(NodeInfo.BankCount == 0)
            {
                return;
            }

            // One bank of properties is made per left port. Ports beyond BankCount reuse the
            // layout of bank 0, so with BankCount 1 and 3 inputs, all three banks use layout 0.
            for (int i = 0; i < NodeInfo.LeftPortInfo.Count; i++)
            {
                CreatorPropertyInfo[] propInfoList = NodeInfo.GetBankPropertyInfoList(i >= NodeInfo.BankCount ? 0 : i);
                CreatorPropertyCollection bankProperties = MakeBankProperties(i, propInfoList);

                PropertiesList.AddRange(bankProperties);

                BankPropertyList.Add(bankProperties);
            }
        }

        /// <summary>
        /// Customize this to allow context menu on this node.
        /// </summary>
        /// <returns> context menu object. </returns>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
            {
                return null;
            }

            ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);
            contextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));
            MenuItem changeChannelCount = new MenuItemEx("Change Channel Count", AskForChannelCount, Shortcut.None);
            contextMenu.MenuItems.Add(changeChannelCount);
            // Channel count can be changed only while offline and with exactly this one object
            // selected.
            changeChannelCount.Enabled = !IDEForm.Instance.IsOnline && View.Selection.Count == 1;
            return contextMenu;
        }

        /// <summary>
        /// This is an overloaded function. User can choose to ask for Channel Count.
        /// </summary>
        public ContextMenu CreateContextMenu(bool fromGraphView, bool allowOption)
        {
            if (View == null)
            {
                return null;
            }

            ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);
            if (allowOption)
            {
                contextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));
                MenuItem changeChannelCount = new MenuItemEx("Change channel count", AskForChannelCount, Shortcut.None);
                contextMenu.MenuItems.Add(changeChannelCount);
                changeChannelCount.Enabled = !IDEForm.Instance.IsOnline && View.Selection.Count == 1;
            }
            return contextMenu;
        }

        protected virtual void AskForChannelCount(object sender, EventArgs args)
        {
            PortCountRequest portCountRequest = new PortCountRequest(NodeInfo, true);
            if(portCountRequest.ShowDialog() == DialogResult.OK)
            {
                // Changing ports alters the node's shape, so the user must confirm when the node
                // belongs to a parameter set, group or timer. Cancel leaves everything unchanged.
                if (IDEForm.Instance.IsNodeInParameterSet(this) || IDEForm.Instance.IsNodeInGroup(this) || IDEForm.Instance.IsNodeInTimer(this))
                {
                    if (MessageBox.Show("Changing the channel count will remove this block from parameter sets, groups, and timers. Would you like to continue?", "Confirm Change", MessageBoxButtons.OKCancel)
                        == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // The resize is wrapped in one undo transaction so it can be undone as a single
                // step.
                IDEForm.Instance.ProjectView.GraphDoc.UndoManager.StartTransaction();
                UpdatePortsAndProps(portCountRequest.InputCount, portCountRequest.OutputCount);
                if (IDEForm.Instance.ProjectView.GraphDoc.UndoManager != null)
                {
                    IDEForm.Instance.ProjectView.GraphDoc.UndoManager.FinishTransaction("Change Channel Count");
                }
            }
        }
    }
}
