/*
 * Keeps a logic node labelled "<parent label> GPO" in step with a DeviceEndpoint's action
 * properties. The parent is found by stripping " GPO" from the label, in InitializeSubNode,
 * PostLoadSetup or the first property change, whichever finds it first. Assigning ParentEndpoint
 * subscribes to the parent's value, label and removal events, locks the trigger label, copies the
 * parent's action states and reports existing links. Action-property changes then flow both ways
 * by property name, and link connects and removals on this node's ports are forwarded to the
 * parent as PortLinkArgs. The netlist ID and Open both come from the parent, so with no parent
 * they yield an empty ID or do nothing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;

using Northwoods.Go;

using Norvivex.Creator;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;

using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Norvivex.Creator.Nodes
{
    class DeviceEndpointGpo : LogicModuleNode
    {
        #region Private Data

        /// <summary>
        /// Null until a DeviceEndpoint with the matching label has been found.
        /// </summary>
        DeviceEndpoint parentEndpoint;

        #endregion

        #region Public Properties

        public override bool IsSoIPAddressable
        {
            get { return false; }
        }

        public DeviceEndpoint ParentEndpoint 
        {
            get
            {
                return parentEndpoint;
            }

            // Handlers are added on each non-null assignment and none are removed here; assigning
            // null only clears the field.
            set
            {
                parentEndpoint = value;
                if (parentEndpoint != null)
                {

                    // when the parent gpo's value is changed, lets know   
                    parentEndpoint.PropertyValueChanged += new CreatorPropertyEventHandler(parentEndpoint_PropertyValueChanged);
                    parentEndpoint.LabelValueChanged += new CreatorPropertyEventHandler(parentEndpoint_LabelValueChanged);
                    parentEndpoint.NodeRemoved += new GraphDocEventHandler(parentEndpoint_NodeRemoved);

                    // The trigger label belongs to the parent endpoint, so it is made read-only
                    // here.
                    CreatorProperty p = GetProperty(PropTriggerLabel);
                    if (p != null)
                    {
                        p.ReadOnly = true;
                    }

                    GetStateFromParent();

                    // Runs after the state copy, so the parent is told about links that already
                    // existed before it was attached.
                    InitializePortTracking();
                }
            }
        }

        #endregion

        #region Public Methods

        // get state of device properties
        private void GetStateFromParent()
        {
            if (parentEndpoint != null)
            {
                // Action indices are 1-based: with ActionCount 3, actions 1, 2 and 3 are copied.
                for (int i = 1; i <= parentEndpoint.ActionCount; i++)
                {
                    SetActionPropState(i, parentEndpoint.GetActionPropState(i), true);
                }
            }
        }

        // change in the value of the parent endpoint trigger label
        void parentEndpoint_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // The " GPO" suffix must be kept, because the parent lookups find the parent by
            // removing it (parent "Lobby" gives "Lobby GPO").
            LabelString = parentEndpoint.LabelString + " GPO";
        }
        #endregion

        #region Protected Methods

        void parentEndpoint_PropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
             // A parent change is copied only for action properties, and only when this node has a
             // property with the same name.
             if (args.Property.Name.StartsWith(PropActionState) || parentEndpoint.PropertyIsActionProperty(args.Property))
            {
                CreatorProperty prop;
                if (TryGetProperty(args.Property.Name, out prop))
                {
                    prop.SetValue(args.Property.Value);
                }
            }
        }

        void parentEndpoint_NodeRemoved(object sender, GraphDocEventArgs args)
        {

            // Removes this node only when the event comes from the current parent and the node is
            // still in the document.
            if ((sender == ParentEndpoint) && (Document != null) && Document.Contains(this))
            {
                Document.Remove(this);
            }

        }


        /// <summary>
        /// Carries the link details of a port event together with the GPO that raised it, for the
        /// parent's IGPOWatcher callbacks.
        /// </summary>
        public class PortLinkArgs
        {
            public NodePort FromPort { get; private set; }
            public GraphLink Link { get; private set; }
            public DeviceEndpointGpo Owner { get; private set; }
            public NodePort OwnerPort { get; private set; }
            public NodePort ToPort { get; private set; }

            public PortLinkArgs(DeviceEndpointGpo owner, NodePortEventArgs args)
            {
                this.FromPort = args.FromPort;
                this.Link = args.Link;
                this.Owner = owner;
                this.OwnerPort = args.OwnerPort;
                this.ToPort = args.ToPort;
            }
        }

        /// <summary>
        /// SignalWatcherConnected reaches the parent through an `as` cast, so a parent that is not
        /// an IGPOWatcher gets no connect calls.
        /// </summary>
        public interface IGPOWatcher
        {
            void OnPortLinkConnected(PortLinkArgs args);
            void OnPortLinkRemoved(PortLinkArgs args);
        }

        #endregion

        public DeviceEndpointGpo()
        {
            AllowRename = false;
            Copyable = false;
            Deletable = true;
            SupportsTreeForm = false;
            OmitClipboardMenu = true;
            OmitPasteParametersMenu = true;
            OmitParamGroupTimerMenu = true;
        }
        
        #region NetList Serialization

        /// <summary>
        /// Reports the link only when the given end node is a DeviceEndpointGpo; the port passed on
        /// is this node's port.
        /// </summary>
        private void InitializeIfDeviceEndpointGpo(GraphLink gl, NodePort port, GoObject node)
        {
            var gpo = node as DeviceEndpointGpo;
            if (gpo != null)
            {
                SignalWatcherConnected(new NodePortEventArgs(port, gl));
            }
        }

        /// <summary>
        /// Both ends of each link on the top ports are checked, so a link whose two ends are both
        /// GPO nodes is reported twice.
        /// </summary>
        private void InitializePortTracking()
        {
            foreach (var port in GetTopPorts())
            {
                foreach (IGoLink link in port.Links)
                {
                    var gl = link as GraphLink;
                    if (gl != null)
                    {
                        InitializeIfDeviceEndpointGpo(gl, port, gl.FromNodePort.ParentNode);
                        InitializeIfDeviceEndpointGpo(gl, port, gl.ToNodePort.ParentNode);
                    }
                }
            }
        }

        /// <summary>
        /// Looks the parent up through OwnerDSP.View; if no node has the label, the parent stays
        /// null and later lookups try again.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            if (ParentEndpoint == null && OwnerDSP != null)
            {
                // we didn't have our parent set because we're before endpoint devices have been instantiated
                GraphView view = OwnerDSP.View;
                // Replace strips every " GPO" in the label: "Amp GPO" becomes "Amp".
                string targetName = (LabelString.Replace(" GPO", ""));
 
                DeviceEndpoint parent = view.GetNodeWithLabel(targetName) as DeviceEndpoint;
                if (parent != null)
                {
                    ParentEndpoint = parent;
                }
            }
        }

        private void SignalWatcherConnected(NodePortEventArgs args)
        {
            var watcher = ParentEndpoint as IGPOWatcher;
            if (watcher != null)
            {
                watcher.OnPortLinkConnected(new PortLinkArgs(this, args));
            }
        }

        /// <summary>
        /// The base handler runs first, then the parent watcher is told about the new link.
        /// </summary>
        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkConnected(sender, args);
            SignalWatcherConnected(args);
        }

        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkRemoved(sender, args);
            // This is a plain assignment rather than a cast, so the null check only covers a
            // missing parent.
            IGPOWatcher watcher = ParentEndpoint;
            if (watcher != null)
            {
                watcher.OnPortLinkRemoved(new PortLinkArgs(this, args));
            }
        }

        /// <summary>
        /// Scans all DeviceEndpoint nodes in the view, and the first exact label match becomes the
        /// parent. When nothing matches, the miss is written to the console.
        /// </summary>
        public override void PostLoadSetup()
        {
            base.PostLoadSetup();
            if (ParentEndpoint == null && View != null)
            {
                // we didn't have our parent set because we're before endpoint devices have been instantiated 
                string targetName = (LabelString.Replace(" GPO", ""));
                foreach(DeviceEndpoint d in View.GetAbstractNodes<DeviceEndpoint>())
                {
                    if (d.LabelString.Equals(targetName))
                    {
                        ParentEndpoint = d;
                        return;
                    }
                }

                Console.WriteLine("In DeviceEndpointGpo.PostLoadSetup - no endpoint device matches label: " + targetName);
            }
        }

        #endregion

        // value change for this node

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // need parent (if we don't have one) in case of new device endponit
            if (ParentEndpoint == null && View != null)
            {
                string targetName = (LabelString.Replace(" GPO", ""));
                ParentEndpoint = View.GetNodeWithLabel(targetName) as DeviceEndpoint; 
            }

            if (ParentEndpoint == null)
            {
                return;
            }

            // Uses this node's own PropertyIsActionProperty. The parent handler asks the parent
            // instead.
            if (args.Property.Name.StartsWith(PropActionState) || PropertyIsActionProperty(args.Property))
            {
                CreatorProperty prop;
                if (ParentEndpoint.TryGetProperty(args.Property.Name, out prop))
                {
                    prop.SetValue(args.Property.Value);
                }
            }
        }

        /// <summary>
        /// When the main form or the property panel is active, deletion goes through the view's
        /// delete command; otherwise the node deletes itself directly.
        /// </summary>
        protected override void OnMenuDelete(System.Object sender,EventArgs args)
        {
            if (IDEForm.Instance.ActiveWindow == IDEForm.Instance || IDEForm.Instance.ActiveWindow == IDEForm.Instance.PropertyPanel)
            {
                View.CommandDelete();
            }
            else
            {
                Delete();
            }
        }

         #region NetList Serialization

        #region Public Methods

        /// <summary>
        /// Returns the parent's ID so that netlist entries for this node address the parent device;
        /// with no parent the result is empty.
        /// </summary>
        public override string GetNetListID()
        {
            if (parentEndpoint != null)
            {
                return parentEndpoint.GetNetListID();
            }

            return String.Empty;
        }

        #endregion
        #region Public Methods

        public override void Open()
        {
            OpenMaster();
        }

        public void OpenMaster()
        {
            if (parentEndpoint != null)
            {
                parentEndpoint.Open();
            }
        }
        #endregion
    }
    #endregion
}
