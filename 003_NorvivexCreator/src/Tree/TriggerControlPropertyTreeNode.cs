/*
 * Builds the tree entry of one numbered trigger of a logic block and keeps its children in step
 * with the block's links. CreateInstance picks the trigger property from the input mode and index,
 * then calls the private constructor. For a digital trigger only, the constructor adds the mode
 * line and the ON/OFF pair and subscribes to link changes on the ON and OFF properties. Link
 * changes on the trigger property itself go through the overridden base handlers and refresh the
 * mode line. Link changes on ON or OFF refresh the pair, and these refreshes are skipped once the
 * tree view has been disposed.
 */
using System;
using System.Drawing;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// Tree entry of one trigger (control input) of a logic block: the trigger property with its
    /// links, the ON and OFF snapshot properties below it while either has a link, and the mode
    /// of a discrete link. The trigger property follows the input mode: digital{n},
    /// digitalUpDown{n}, analog{n} or analogNegative{n}.
    /// </summary>
    public class TriggerControlPropertyTreeNode : CreatorPropertyTreeNode
    {
        /// <summary>
        /// The 1-based trigger number appended to every property name this entry looks up.
        /// </summary>
        private readonly int controlIndex;
        /// <summary>
        /// ON and OFF child nodes, null while neither the ON nor the OFF property has a link.
        /// </summary>
        private CreatorTreeNode onTreeNode;
        private CreatorTreeNode offTreeNode;
        /// <summary>
        /// The mode line, null while the first link of the trigger property is not discrete.
        /// </summary>
        private CreatorTreeNode modeTreeNode;

        private TriggerControlPropertyTreeNode(CreatorProperty ownerProperty, int controlIndex, GPI.InputMode mode)
            : base(ownerProperty, true)
        {
            this.controlIndex = controlIndex;
            InputMode = mode;
            // Non-digital triggers, or a property not owned by a logic block, get no children and
            // no subscriptions; InputMode is still recorded.
            if (OwnerLogicNode == null || mode != GPI.InputMode.Digital)
                return;

            // The order of these two calls does not matter: ON and OFF are inserted at positions 0
            // and 1 and the mode line is appended, so it ends up after them.
            UpdateModeTreeNode();
            UpdateOnOffTreeNodes();
            // OnOffProperties drops missing properties, so only those that exist are watched.
            foreach (CreatorProperty property in OnOffProperties())
            {
                property.RemotePropertyAdded += OnOnOffLinksChanged;
                property.RemotePropertyRemoved += OnOnOffLinksChanged;
                property.RemotePanelObjectAdded += OnOnOffPanelLinksChanged;
                property.RemotePanelObjectRemoved += OnOnOffPanelLinksChanged;
            }
        }

        /// <summary>The entry of trigger controlIndex (from 1); null when the block has no such trigger.</summary>
        public static new CreatorTreeNode CreateInstance(LogicModuleNode ownerNode, int controlIndex, GPI.InputMode mode)
        {
            // Trigger numbers start at 1, so an index of 0 or a negative index yields null.
            if (ownerNode == null || controlIndex < 1)
                return null;
            // For example, Analog mode with index 3 looks up "analog3". DigitalUp and DigitalDown
            // share the digitalUpDown names.
            CreatorProperty property = ownerNode.GetProperty(TriggerPropertyName(mode) + controlIndex);
            // A property hidden from the tree gets no entry.
            if (property == null || !property.BrowsableTree)
                return null;
            return new TriggerControlPropertyTreeNode(property, controlIndex, mode);
        }

        private static string TriggerPropertyName(GPI.InputMode mode)
        {
            switch (mode)
            {
                case GPI.InputMode.DigitalUp:
                case GPI.InputMode.DigitalDown:
                    return "digitalUpDown";
                case GPI.InputMode.Analog:
                    return "analog";
                case GPI.InputMode.AnalogNegative:
                    return "analogNegative";
            }
            // Digital, and any mode not listed above, uses the block's digital property name.
            return LogicModuleNode.PropDigital;
        }

        public GPI.InputMode InputMode { get; private set; }

        /// <summary>
        /// Hides the base class's ControlIndex with the index given at creation.
        /// </summary>
        public new int ControlIndex
        {
            get { return controlIndex; }
        }

        private LogicModuleNode OwnerLogicNode
        {
            get { return OwnerProperty != null ? OwnerProperty.OwnerObject as LogicModuleNode : null; }
        }

        private CreatorProperty[] OnOffProperties()
        {
            return new[]
            {
                OwnerLogicNode.GetProperty(RoutableLogicNode.PropDigitalOn + controlIndex),
                OwnerLogicNode.GetProperty(RoutableLogicNode.PropDigitalOff + controlIndex),
            }.Where(p => p != null).ToArray();
        }

        private bool TreeIsGone
        {
            // A node not yet placed in a tree (TreeView null) counts as present; only a disposed
            // view stops the refreshes.
            get { return TreeView != null && TreeView.IsDisposed; }
        }

        protected override void OnRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            // The base handling runs first, then the mode line is rebuilt, since the first link
            // may have changed.
            base.OnRemotePropertyAdded(sender, args);
            UpdateModeTreeNode();
        }

        protected override void OnRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            base.OnRemotePropertyRemoved(sender, args);
            UpdateModeTreeNode();
        }

        protected override void OnRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            base.OnRemotePanelObjectAdded(sender, args);
            UpdateModeTreeNode();
        }

        protected override void OnRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            base.OnRemotePanelObjectRemoved(sender, args);
            UpdateModeTreeNode();
        }

        private void OnOnOffLinksChanged(object sender, RemotePropertyEventArgs args)
        {
            if (!TreeIsGone)
                UpdateOnOffTreeNodes();
        }

        private void OnOnOffPanelLinksChanged(object sender, RemotePanelObjectEventArgs args)
        {
            if (!TreeIsGone)
                UpdateOnOffTreeNodes();
        }

        /// <summary>ON and OFF show while either has a link.</summary>
        private void UpdateOnOffTreeNodes()
        {
            if (InputMode != GPI.InputMode.Digital || OwnerLogicNode == null)
                return;
            CreatorProperty on = OwnerLogicNode.GetProperty(RoutableLogicNode.PropDigitalOn + controlIndex);
            CreatorProperty off = OwnerLogicNode.GetProperty(RoutableLogicNode.PropDigitalOff + controlIndex);
            // If either property is missing, any existing ON/OFF nodes are left as they are.
            if (on == null || off == null)
                return;
            // One link on either side is enough: a linked ON with an unlinked OFF still shows both
            // nodes.
            if (on.HasRemote() || off.HasRemote())
            {
                // Each node is created once and kept across later refreshes while a link remains.
                if (onTreeNode == null)
                {
                    onTreeNode = new CreatorPropertyTreeNode(on, true) { Text = "ON", AllowContextMenu = false, ForeColor = SystemColors.ControlText };
                    Nodes.Insert(0, onTreeNode);
                }
                if (offTreeNode == null)
                {
                    offTreeNode = new CreatorPropertyTreeNode(off, true) { Text = "OFF", AllowContextMenu = false, ForeColor = SystemColors.ControlText };
                    Nodes.Insert(1, offTreeNode);
                }
            }
            else
            {
                if (onTreeNode != null)
                    onTreeNode.Remove();
                if (offTreeNode != null)
                    offTreeNode.Remove();
                onTreeNode = null;
                offTreeNode = null;
            }
        }

        /// <summary>The mode of the first discrete link: active high, active low or toggle.</summary>
        private void UpdateModeTreeNode()
        {
            if (TreeIsGone || InputMode != GPI.InputMode.Digital || OwnerProperty == null)
                return;
            // Property links are read before panel-object links, and only the first one counts.
            // For example, a first SNAPSHOT link followed by a DISCRETE_HI link shows no mode
            // line.
            LinkType linkType = OwnerProperty.GetRemoteProperties().Select(r => r.LinkType)
                .Concat(OwnerProperty.GetRemotePanelObjects().Select(r => r.LinkType))
                .FirstOrDefault();
            string text = null;
            switch (linkType)
            {
                case LinkType.DISCRETE_HI:
                    text = "Mode: \"Active Hi.\"";
                    break;
                case LinkType.DISCRETE_LO:
                    text = "Mode: \"Active Lo.\"";
                    break;
                case LinkType.DISCRETE_TOGGLE:
                    text = "Mode: \"Toggle\"";
                    break;
            }
            // The old mode line is always removed and a new one appended, so it stays the last
            // child.
            if (modeTreeNode != null)
            {
                modeTreeNode.Remove();
                modeTreeNode = null;
            }
            if (text != null)
            {
                modeTreeNode = new CreatorTreeNode(text) { ForeColor = Color.BlueViolet };
                Nodes.Add(modeTreeNode);
            }
        }
    }
}
