using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Northwoods.Go;

using Norvivex.LegoLib.Util;
using IDE.Menus;

using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using static Norvivex.Creator.Net.ScanInfoController;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.Timers;
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Norvivex.Creator.Forms;

using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Summary description for Technic.
    /// </summary>
    public class Technic : NetworkDevice, CreatorProperty.ICreatorPropertyCanLinkOverride, 
        CreatorProperty.ISelectorPropHostSplitsPSLs, IIsnOnNetwork, IAdjustableSelector,
        CreatorPropertyTreeNode.IAddLimitPropertyTree, CreatorPropertyTreeNode.IDoubleClickSubnodes, IEditableVolumeLimit
	{
        #region Fields and Events
        private bool removeInProgress;
        public bool DUTResultSet;
        public bool DUTResult;
        private bool _DUTInSnapshotProgramming;
        private bool _DUTInSnapshotProgrammingFlagSet;
        protected ArrayList memberPanelObjs;
        protected ArrayList memberControlObjs;
        private readonly PropertyNodeEditor _propEditor;
        public string DeviceUnderTest = "";

        public event EventHandler ControlRemoteObjectAdded;
        public event EventHandler ControlRemoteObjectRemoved;
        public event EventHandler ControlSelectorChanged;
        public event EventHandler VolumeRemoteObjectAdded;
        public event EventHandler VolumeRemoteObjectRemoved;
        public event EventHandler VolumeRemoteLevelChanged;
        public event EventHandler VolumeRemoteMuteChanged;
        #endregion

        #region Initialize and Dispose
        public Technic() : base()
		{
            // The property editor is tied to the volume property.
            _propEditor = new PropertyNodeEditor(this, PROP_VOLUME);
            TechnicLabels = null;
            IsOnNetwork = false;

            // The panel itself cannot be added to parameter sets, groups or timers.
            AllowAddToParameterSet = false;
            AllowAddToGroup = false;
            AllowAddToTimer = false;

            AllowSetProperties = true;
        }
        public override void Dispose()
        {
            ControlRemoteObjectAdded = null;
            ControlRemoteObjectRemoved = null;
            ControlSelectorChanged = null;
            VolumeRemoteObjectAdded = null;
            VolumeRemoteObjectRemoved = null;
            VolumeRemoteLevelChanged = null;
            VolumeRemoteMuteChanged = null;

            base.Dispose();
        }
        #endregion

        #region Virtual Methods for NetworkDevice
        public override Net.Define.DeviceTypes DeviceType
        {
            get { return Net.Define.DeviceTypes.TECHNIC; }
            // The setter is empty, so this type cannot be changed.
            protected set { }
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);
            UpdateTitleColor();
        }
        #endregion

        #region ISelectorPropHostSplitsPSLs Implementation
        bool CreatorProperty.ISelectorPropHostSplitsPSLs.CanAddRemotePanelObject(CreatorProperty prop, ParameterSet[] psets)
        {
            if (prop.OwnerObject is Technic)
            {
                //V&1.06.29: "In Creator: Tweaked DNP button mechanism so that Technic CC16 Preset Selector only allows
                // 16 Saved Settings to be assigned. If more added, user will get pop-up stating only 16 Presets are allowed."
                // Verify this is consistent with the above statement of limit of defined constant MaxSelectorCount because 
                // PropertyDropAllowed gets called once per PSet when a group of PSets are dragged, and each time it is called,
                // the array "psets" contains only one item. In this case, psets.Length evaluates to 1.
                if ((psets.Length + prop.RemotePanelObjectsCount) > MaxSelectorCount)
                {
                    MessageBox.Show(IDEForm.Instance, "Only " + MaxSelectorCount + " ParameterSets allowed.", "ParameterSet Count Exceeded.",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        NodeProperty CreatorProperty.ISelectorPropHostSplitsPSLs.GetSelectorProp(CreatorProperty prop)
        {
            return GetSelectorProperty();
        }

        bool CreatorProperty.ISelectorPropHostSplitsPSLs.HasValidRemoteObjectCount(CreatorProperty prop)
        {
            int count = prop.RemotePanelObjectsCount;
            // A negative count is rejected as well as one above 16.
            return count >= 0 && count <= MaxSelectorCount;
        }
        #endregion

        #region Custom Methods for Technic
        private const int MaxSelectorCount = 16;
        private void UpdateTitleColor()
        {
            if (IDEForm.Instance.IsOnline)
            {
                if (IsOnNetwork)
                {
                    // While online, a panel that is not on the network gets a gray title. Offline,
                    // every panel shows the normal color.
                    SetTitleBackgroundColor(Color.FromArgb(255, 221, 210, 51));
                }
                else
                {
                    SetTitleBackgroundColor(Color.LightGray);
                }
            }
            else
                SetTitleBackgroundColor(Color.FromArgb(255, 221, 210, 51));
        }
        #endregion

        #region ICreatorPropertyCanLinkOverride Implementation
        bool CreatorProperty.ICreatorPropertyCanLinkOverride.CanLink(CreatorProperty prop, ICreatorObject srcObj)
        {
            if (prop.Name.Equals(PROP_SELECTOR_CONTROL) && !HasSelectorCapacity())
                return false;

            return CcCanLinkDefaultBehavior(prop, srcObj);
        }

        /// <summary>
        /// Technic specific implementation of ICreatorPropertyCanLinkOverride.CanLink(...). Scanner calls this function when a 
        /// module property is being dropped on Technic's module property, however this should be generalized to any rules that 
        /// apply any time these source objects are dropped on the Technic Selector or Volume moduel properties.
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="srcObj"></param>
        /// <returns></returns>
        private static bool CcCanLinkDefaultBehavior(CreatorProperty prop, ICreatorObject srcObj)
        {
            // Controls cannot target MUTE GROUPS.  This check pertains specifically to the _link type_ and is independent
            // of the _source_ being Scanned into the LINK property.
            var group = srcObj as Group;
            // Mute groups are refused whatever property they are dropped on.
            if (group?.GroupingType == Group.GroupType.Mute)
                return false;

            // Secondary bridged Outputs cannot be linked.
            var output = srcObj as Output;
            if (output?.IsSecondaryBridged() ?? false)
                return false;

            // SummitD parameters can't be scanned into Technic controls.
            if (PanelObject.IsSummitDParameter(srcObj))
                return false;

            var pset = srcObj as ParameterSet;
            // && binds tighter than ||. So any non-parameter-set source passes this check, and a
            // parameter set passes only when at most CONTROL_MAX_ASSIGN are linked and it has no
            // SummitD set.
            return pset == null
                   || prop.GetRemotePanelObjects().Length <= Technic.CONTROL_MAX_ASSIGN && !pset.HasSummitDPset();
        }
        #endregion

        #region IsOnNetwork Implementation
        public bool IsOnNetwork { get; set; }
        #endregion

        #region Property Getter and Setter
        public override bool IsConnected
        {
            // The panel counts as connected only through its owning processor.
            get { return OwnerDSP != null && OwnerDSP.IsConnected; }
        }

        /// <summary>
        /// Returns true if Technic in locked state.
        /// </summary>
        /// <returns>True if Technic in locked state, otherwise returns false.</returns>
        public bool IsLocked()
        {
            return (bool)this[PROP_LOCK];
        }
        #endregion

        #region Initialize SubNode
        public void UpdateBottomStatus()
        {
            if (BottomStatus != null)
            {
                BottomStatus.Text = "ID: " + TechnicID;
            }
        }

        protected override void InitializeSubNode()
        {
            TechnicLabels = new TechnicLabels(this, CONTROL_MAX_ASSIGN);
            UpdateBottomStatus();
        }
        #endregion

        #region CreatePort
        public override NodePort CreatePort(PortInfo info, int index)
        {
            NodePort port = base.CreatePort(info, index);
            // Only bottom ports are watched, because the ESP link is made there.
            if(port != null && port.PortAlign == PortAlign.BOTTOM)
            {
                port.SourceLinkRemoved += new NodePortEventHandler(OnBottomPortLinkRemoved);
            }
            return port;
        }
        private void OnBottomPortLinkRemoved(object sender, NodePortEventArgs args)
        {
            if (args == null || args.Link == null)
                return;

            // Find a ESP in link
            ESP esp = null;
            if (args.Link.FromAbstractNode is ESP)
                esp = args.Link.FromAbstractNode as ESP;
            if (args.Link.ToAbstractNode is ESP)
                esp = args.Link.ToAbstractNode as ESP;

            // No ESP ? OK now Technic is not in ESP
            if (esp == null)
                return;

            // The ID is read before OwnerDSP is cleared, because the flag being cleared is keyed
            // by this ID.
            int technicID = (int)GetProperty(PROP_ID).GetValue();

            // Once the link to the ESP is gone, this panel's ID is no longer reserved there.
            // OwnerDSP is then cleared, so IsConnected reports false.
            esp["technicID" + technicID] = false;

            OwnerDSP = null;
        }
        #endregion

        #region Where the Technic really starts!!
        public override string GetToolTip(GoView view)
        {
            string toolTip = this[PROP_ID].ToString();

            if (toolTip != null)
            {
                // CI rework: use default IP addr as tooltip
                toolTip = "ID: " + toolTip;
            }
            return toolTip;
        }
        #endregion

        #region Selector Control Property Modifier
        /// <summary>
        /// Set the selector control property to null
        /// </summary>
        public void ResetSelector()
        {
            CreatorProperty selectorProp = GetProperty(PROP_SELECTOR_CONTROL);
            // The property is cleared only when this panel owns it.
            if (selectorProp != null && selectorProp.OwnerObject == this)
            {
                selectorProp.ClearRemoteObject();
            }
        }

        /// <summary>
        /// Set the Volume control property to null
        /// </summary>
        public void ResetVolume()
        {
            CreatorProperty volumeProp = GetProperty(PROP_VOLUME);
            // As with the selector, the volume property is cleared only when this panel owns it.
            if (volumeProp != null && volumeProp.OwnerObject == this)
            {
                volumeProp.ClearRemoteObject();
            }
        }
        #endregion

        #region NodeForm and patchAfterPSetRecall
        /// <summary>
        /// Technic NodeForm property
        /// </summary>
        public new TechnicForm NodeForm
        {
            get { return base.NodeForm as TechnicForm; }
            set { base.NodeForm = value; }
        }

        public void patchAfterPSetRecall()
        {
            if (NodeForm != null && !NodeForm.IsDisposed)
            {
                NodeForm.PatchAfterPSetRecall();
            }
        }
        #endregion

        #region CreateNodeForm
        protected override AbstractForm CreateNodeForm()
        {
            return new TechnicForm(this);
        }
        #endregion

        #region CreateCopyNode
        public override AbstractNode CreateCopyNode()
        {
            AbstractNode copy = AbstractNode.CreateInstance(NodeInfo, null);

            if (copy == null)
                return null;

            // Values are copied only where copying is allowed, but links are always carried over
            // to the copy.
            foreach (CreatorProperty prop in Properties)
            {
                CreatorProperty copyProp = copy.GetProperty(prop.Name);
                if (copyProp != null)
                {
                    if (copyProp.AllowCopy)
                    {
                        copyProp.CopyFrom(prop);
                    }

                    // Copying Object Links
                    var propRemoteOwnerObjects = prop.GetRemoteOwnerObjects();
                    if (propRemoteOwnerObjects.Length > 0)
                        copyProp.AddRemoteObject(propRemoteOwnerObjects);

                    var propRemotePanelObjects = prop.GetRemotePanelObjects();
                    if (propRemotePanelObjects.Length > 0)
                        copyProp.AddRemoteObject(propRemotePanelObjects);
                }
            }
            return copy;
        }
        #endregion

        #region MakeProperty
        protected override NodeProperty MakeProperty(CreatorPropertyInfo info)
        {
            NodeProperty prop = base.MakeProperty(info);
            // Only the selector and volume properties get link handlers. All other properties stay
            // passive.
            if (prop.Name == PROP_SELECTOR_CONTROL)
            {
                prop.RemotePropertyAdded += OnControlRemotePropertyAdded;
                prop.RemotePropertyRemoved += OnControlRemotePropertyRemoved;
                prop.RemotePanelObjectAdded += OnControlRemotePanelObjectAdded;
                prop.RemotePanelObjectRemoved += OnControlRemotePanelObjectRemoved;
            }else if (prop.Name == PROP_VOLUME)
            {
                prop.RemotePropertyAdded += OnVolumeRemotePropertyAdded;
                prop.RemotePropertyRemoved += OnVolumeRemotePropertyRemoved;
                prop.RemotePanelObjectAdded += OnVolumeRemotePanelObjectAdded;
                prop.RemotePanelObjectRemoved += OnVolumeRemotePanelObjectRemoved;
            }
            return prop;
        }
        #endregion

        #region Property Retrieve
        /// <summary>
        /// Returns Selector Control Property.
        /// </summary>
        /// <returns>NodeProperty of Selector Control Property, otherwise null</returns>
        public NodeProperty GetSelectorControlProperty()
        {
            return GetProperty(PROP_SELECTOR_CONTROL) as NodeProperty;
        }

        /// <summary>
        /// Returns Volume Property.
        /// </summary>
        /// <returns>NodeProperty of Volume Property, otherwise null</returns>
        public NodeProperty GetVolumeProperty()
        {
            return GetProperty(PROP_VOLUME) as NodeProperty;
        }

        /// <summary>
        /// Returns Level Property.
        /// </summary>
        /// <returns>NodeProperty of Level Property, otherwise null.</returns>
        public NodeProperty GetLevelProperty()
        {
            return GetProperty(PROP_LEVEL) as NodeProperty;
        }

        /// <summary>
        /// Returns Mute Property.
        /// </summary>
        /// <returns>NodeProperty of Mute Property, otherwise null</returns>
        public NodeProperty GetMuteProperty()
        {
            return GetProperty(PROP_MUTE) as NodeProperty;
        }

        /// <summary>
        /// Returns Selector Property.
        /// </summary>
        /// <returns>NodeProperty of Selector Property, otherwise null</returns>
        public NodeProperty GetSelectorProperty()
        {
            return GetProperty(PROP_SELECTOR) as NodeProperty;
        }

        public NodeProperty GetSelectorLabelsProperty()
        {
            return GetProperty(PROP_LABELS) as NodeProperty;
        }

        /// <summary>
        /// Get selector label on the label index.
        /// </summary>
        /// <returns></returns>
        public String GetCurrentSelectorLabel()
        {
            // The selector value is used directly as the one-based label position.
            int labelIndex = (int)GetSelectorProperty().GetValue();
            return TechnicLabels.GetSelectorLabel(labelIndex);
        }

        public string[] GetSelectorAllLabels()
        {
            List<string> labels = new List<string>();
            // The positions are one-based, and empty slots are left out. Because of this, a
            // position in the returned array can differ from the selector value.
            for (int i = 1; i <= TechnicLabels.GetSelectorLabels().Length; i++)
            {
                String label = TechnicLabels.GetSelectorLabel(i);
                if (label != "")
                {
                    labels.Add(label);
                }
            }
            return labels.ToArray();
        }
        #endregion

        #region Control Path for Control Property
        /// <summary>
        /// Called when a remote property is added for "selectorControl" property
        /// </summary>
        /// <param name="sender">Object which raise event</param>
        /// <param name="args">Event argumen</param>
        private void OnControlRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
                return;

            NodeProperty ownerProp = args.RemoteProperty.SrcProperty;
            if (ownerProp == null)
                return;

            var owner = ownerProp.OwnerNode;

            if (owner is SSelector ssel)
            {
                if (ownerProp.Name == @"selector")
                {
                    if (GetSelectorControlProperty() == null)
                        return;

                    NodeProperty selectorProp = GetSelectorProperty();
                    if (selectorProp == null)
                        return;

                    // Set NumberLimitProperty max equal to max number of available Selector Channels
                    selectorProp.LimitProperty.SetMaxValue(ssel.ChannelCount);

                    // Attach call back to the channel count changed
                    if (ssel.TryGetProperty("channelCount", out var prop))
                    {
                        // Unsubscribing first keeps the handler attached at most once, even when
                        // the same link is added again.
                        prop.ValueChanged -= RemoteProperty_ChannelCountChanged;
                        prop.ValueChanged += RemoteProperty_ChannelCountChanged;
                    }

                    // Set the text string of selector label equal to name of Selector Channels
                    for (int ch = 0; ch < ssel.ChannelCount; ch++)
                    {
                        string inputChannelName = ssel[@"inLchName" + (ch + 1)] as string;
                        // Only empty label slots take the channel name, so labels typed by the
                        // user are never overwritten here.
                        if (TechnicLabels.GetSelectorLabel(ch + 1).Length == 0)
                        {
                            //CI rework "DefLabelPast" to "LabelPast" due to hard coded default label 
                            TechnicLabels.SetSelectorLabel(ch + 1, inputChannelName);
                        }
                    }
                    // Sync on connect
                    SyncSelectorPropertyToCurrent();
                    // Set the value to selected selector index
                    selectorProp.SetValue(ssel.SelectedIndex);

                    // Attach to callback
                    args.RemoteProperty.RemoteValueChanged += OnRemoteSSelectorChannelChanged;
                }
                else if (new Regex(@"^inLchName[0-9]+$").IsMatch(ownerProp.Name))
                {
                    // Unsubscribing first keeps the handler attached at most once, even when the
                    // same label link is added again.
                    args.RemoteProperty.RemoteValueChanged -= OnRemoteSelectorLabelChanged;
                    args.RemoteProperty.RemoteValueChanged += OnRemoteSelectorLabelChanged;
                }
            }
            else if (owner is GPRC gprc)
            {
                if (ownerProp.Name == @"bgmSrc")
                {
                    if (GetSelectorControlProperty() == null)
                        return;

                    NodeProperty selectorProp = GetSelectorProperty();
                    if (selectorProp == null)
                        return;

                    int bgmCount = (int)gprc[@"bgmCount"];
                    // The range holds one extra slot for "None". With 3 sources the selector
                    // covers 4 values: None, BGM 1, BGM 2 and BGM 3.
                    selectorProp.LimitProperty.SetMaxValue(bgmCount + 1);

                    CreatorProperty bgmCountProp;
                    if (gprc.TryGetProperty("bgmCount", out bgmCountProp))
                    {
                        bgmCountProp.ValueChanged -= RemoteProperty_GprcBgmCountChanged;
                        bgmCountProp.ValueChanged += RemoteProperty_GprcBgmCountChanged;
                    }

                    for (int bgmIndex = 0; bgmIndex < bgmCount + 1; bgmIndex++)
                    {
                        // Source index 0 is the "None" choice, stored in label slot 1. Source n
                        // goes in slot n + 1.
                        string label = bgmIndex == 0 ? @"None" : "BGM " + bgmIndex;
                        if (TechnicLabels.GetSelectorLabel(bgmIndex + 1).Length == 0)
                        {
                            TechnicLabels.SetSelectorLabel(bgmIndex + 1, label);
                        }
                    }

                    SyncSelectorPropertyToCurrent();

                    selectorProp.SetValue(gprc.SelectedBgm + 1);

                    args.RemoteProperty.RemoteValueChanged += OnRemoteGprcBgmChanged;
                }
            }

            if (ControlRemoteObjectAdded != null)
                ControlRemoteObjectAdded(this, EventArgs.Empty);
        }

        private void RemoteProperty_ChannelCountChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null)
                return;
            var ssel = args.Property.OwnerObject as SSelector;
            var prop = args.Property as NodeProperty;
            if (ssel == null || prop == null)
                return;

            // Set NumberLimitProperty max equal to max number of available Selector Channels
            // Set the value to selected selector index
            NodeProperty selectorProp = GetSelectorProperty();
            if (selectorProp == null)
                return;

            if ((int)selectorProp.LimitProperty.Max != ssel.ChannelCount)
            {
                selectorProp.LimitProperty.SetMaxValue(ssel.ChannelCount);
                for (int ch = 0; ch < ssel.ChannelCount; ch++)
                {
                    string inputChannelName = ssel[@"inLchName" + (ch + 1)] as string;
                    if (TechnicLabels.GetSelectorLabel(ch + 1).Length == 0)
                    {
                        TechnicLabels.SetSelectorLabel(ch + 1, inputChannelName ?? "Ch " + (ch + 1));
                    }
                }
            }
            // The remote's selected index is copied without any shift.
            selectorProp.SetValue(ssel.SelectedIndex);
        }

        private void RemoteProperty_GprcBgmCountChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null)
                return;

            var gprc = args.Property.OwnerObject as GPRC;
            var prop = args.Property as NodeProperty;
            if (gprc == null || prop == null)
                return;

            NodeProperty selectorProp = GetSelectorProperty();
            if (selectorProp == null)
                return;

            int bgmCount = (int)gprc[@"bgmCount"];
            // The labels are refilled only when the range actually changed. Labels the user
            // already set are kept, because only empty slots are written.
            if ((int)selectorProp.LimitProperty.Max != bgmCount + 1)
            {
                selectorProp.LimitProperty.SetMaxValue(bgmCount + 1);

                for (int bgmIndex = 0; bgmIndex < bgmCount + 1; bgmIndex++)
                {
                    var label = bgmIndex == 0 ? @"None" : "BGM " + bgmIndex;
                    if (TechnicLabels.GetSelectorLabel(bgmIndex + 1).Length == 0)
                    {
                        TechnicLabels.SetSelectorLabel(bgmIndex + 1, label ?? "BGM " + (bgmIndex + 1));
                    }
                }
            }

            // Source n gives selector n + 1; a selected source at or beyond the new maximum falls
            // back to 0. With bgmCount reduced to 2 (max 3), a selected source of 4 gives 0.
            selectorProp.SetValue((int)selectorProp.LimitProperty.Max <= gprc.SelectedBgm ? 0 : gprc.SelectedBgm + 1);
        }

        /// <summary>
        /// Called when a remote proerty is removed for "selectorControl" property
        /// </summary>
        /// <param name="sender">Object which raise event</param>
        /// <param name="args">Event argument</param>
        private void OnControlRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
                return;

            NodeProperty ownerProp = args.RemoteProperty.SrcProperty;
            if (ownerProp == null)
                return;

            var owner = ownerProp.OwnerNode;
            
            if (owner is SSelector ssel)
            {
                if (ownerProp.Name == @"selector")
                {
                    if (GetSelectorControlProperty() == null)
                        return;

                    NodeProperty selectorProp = GetSelectorProperty();
                    if (selectorProp == null)
                        return;
                    
                    if (ssel.TryGetProperty("channelCount", out var prop))
                    {
                        prop.ValueChanged -= RemoteProperty_ChannelCountChanged;
                    }

                    // Reset NumberLimitProperty to 1 for Selector
                    selectorProp.LimitProperty.SetMaxValue(1);

                    // Reset the value to 1
                    selectorProp.SetValue(1);
                    // The labels are cleared before syncing, so the control property shows the
                    // empty first label.
                    TechnicLabels.ClearSelectorLabels();
                    SyncSelectorPropertyToCurrent();
                    // Attach to remove callback
                    args.RemoteProperty.RemoteValueChanged -= OnRemoteSSelectorChannelChanged;
                }
                else if (new Regex(@"^inLchName[0-9]+$").IsMatch(ownerProp.Name))
                {
                    args.RemoteProperty.RemoteValueChanged -= OnRemoteSelectorLabelChanged;
                }
            }
            else if (owner is GPRC gprc)
            {
                if (ownerProp.Name.Equals(@"bgmSrc"))
                {
                    if (GetSelectorControlProperty() == null)
                        return;

                    NodeProperty selectorProp = GetSelectorProperty();
                    if (selectorProp == null)
                        return;

                    CreatorProperty bgmCountProp;
                    if (gprc.TryGetProperty("bgmCount", out bgmCountProp))
                    {
                        bgmCountProp.ValueChanged -= RemoteProperty_GprcBgmCountChanged;
                    }

                    // Reset NumberLimitProperty to 1 for Selector
                    selectorProp.LimitProperty.SetMaxValue(1);

                    // Reset the value to 1
                    selectorProp.SetValue(1);

                    // Reset the value to "None" on remote object
                    gprc.SelectedBgm = 0;
                    // The remote is put back to no source so that it matches the reset selector.
                    gprc.UpdateSelectedPortIndicator();
                    gprc.GetProperty("bgmSrc").SetValue("None");

                    TechnicLabels.ClearSelectorLabels();
                    SyncSelectorPropertyToCurrent();
                    // Attach to remove callback
                    args.RemoteProperty.RemoteValueChanged -= OnRemoteGprcBgmChanged;
                }
            }

            if (ControlRemoteObjectRemoved != null)
                ControlRemoteObjectRemoved(this, EventArgs.Empty);
        }
        #endregion

        #region Volume Path for Volume Property
        /// <summary>
        /// Called when a remote property is added for "volume" property
        /// </summary>
        /// <param name="sender">Object which raise event</param>
        /// <param name="args">Event argument</param>
        private void OnVolumeRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
                return;

            NodeProperty ownerProp = args.RemoteProperty.SrcProperty;
            if (ownerProp == null)
                return;

            if (ownerProp.Name == PROP_LEVEL)
            {
                NodeProperty volumeProp = GetVolumeProperty();
                if (volumeProp == null)
                    return;

                NodeProperty levelProp = GetLevelProperty();
                if (levelProp == null)
                    return;

                try
                {
                    _lockRemoteLevelPropertyValueChanged = true;
                    levelProp.SetValue(ownerProp.GetValue());

                    //non zero max value for gonzo exclude wrong output levels
                    if (ownerProp.OwnerNode?.OwnerDSP != null && ownerProp.OwnerNode.OwnerDSP is Gonzo && (double)levelProp.LimitProperty.Max > 0)
                        levelProp.LimitProperty.SetMaxValue(0.0);

                    //Convert 'Level' property to 'Volume' property
                    int volume = LevelToVolume(levelProp, volumeProp);

                    //03/12/08 volume level display limit to 2 decimal digits
                    volumeProp.SetValue(volume.ToString("00"));
                }
                finally
                {
                    _lockRemoteLevelPropertyValueChanged = false;
                }

                // CC16 won't receive any block data as the node itself was not sent (CC16 sends only snapshot changes for existing parameters)
                // So in the general case it is not possible to create snapshot link entries for this kind of controls.
                if (args.RemoteProperty.LinkType == LinkType.SNAPSHOT)
                {
                    args.RemoteProperty.LinkType = LinkType.CONTROL;
                }

                //Attach to value changed callback
                args.RemoteProperty.RemoteValueChanged += OnRemotePropertyLevelChanged;
            }
            else if (ownerProp.Name == PROP_MUTE)
            {
                NodeProperty muteProp = GetMuteProperty();
                if (muteProp == null)
                    return;

                try
                {
                    _lockRemoteLevelPropertyValueChanged = true;
                    //Set the value of mute property to ownerProp property
                    muteProp.SetValue(ownerProp.GetValue());
                }
                finally
                {
                    _lockRemoteLevelPropertyValueChanged = false;
                }

                // CC16 won't receive any block data as the node itself was not sent (CC16 sends only snapshot changes for existing parameters)
                // So in the general case it is not possible to create snapshot link entries for this kind of controls.
                if (args.RemoteProperty.LinkType == LinkType.SNAPSHOT)
                {
                    args.RemoteProperty.LinkType = LinkType.CONTROL;
                }

                // Attach to value changed callback
                args.RemoteProperty.RemoteValueChanged += OnRemotePropertyMuteChanged;
            }

            if (VolumeRemoteObjectAdded != null)
                VolumeRemoteObjectAdded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when a remote property is removed from "volume" property
        /// </summary>
        /// <param name="sender">Object which raise event</param>
        /// <param name="args">Event argument</param>
        private void OnVolumeRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
                return;

            NodeProperty ownerProp = args.RemoteProperty.SrcProperty;
            if (ownerProp == null)
                return;

            if (ownerProp.Name == PROP_LEVEL)
            {
                NodeProperty volumeProp = GetVolumeProperty();
                if (volumeProp == null)
                    return;

                NodeProperty levelProp = GetLevelProperty();
                if (levelProp == null)
                    return;

                try
                {
                    _lockRemoteLevelPropertyValueChanged = true;
                    //Set the value of level property to 0
                    levelProp.SetValue(0.0);
                    //Convert 'Level' property to 'Volume' property
                    int volume = LevelToVolume(levelProp, volumeProp);

                    //Set the value of volume property null
                    volumeProp.SetValue(@"");
                }
                finally
                {
                    _lockRemoteLevelPropertyValueChanged = false;
                }

                //Remove Attach to value changed callback
                args.RemoteProperty.RemoteValueChanged -= OnRemotePropertyLevelChanged;
            }
            else if (ownerProp.Name == PROP_MUTE)
            {
                NodeProperty muteProp = GetMuteProperty();
                if (muteProp == null)
                    return;

                try
                {
                    _lockRemoteLevelPropertyValueChanged = true;
                    //Set the value of mute property to false
                    muteProp.SetValue(false);
                }
                finally
                {
                    _lockRemoteLevelPropertyValueChanged = false;
                }

                //Remove Attach to value changed callback
                args.RemoteProperty.RemoteValueChanged -= OnRemotePropertyMuteChanged;
            }

            // removeInProgress guards against re-entry, because each RemoveRemoteProperty below
            // raises this handler again.
            if (args != null && !removeInProgress)
            {
                NodeProperty volumeProp = GetVolumeProperty();
                if (volumeProp == null)
                    return;

                RemoteProperty[] remotes = volumeProp.GetRemoteProperties();
                if (remotes == null || remotes.Length < 1)
                    return;

                // When only mute or hidden tree links remain, the volume control has no visible
                // level left, so all of its remaining links are removed.
                IEnumerable<RemoteProperty> remotes1 = remotes.Where(x => x.BrowsableTree && !x.Name.Equals("mute"));
                if (remotes1 == null || remotes1.Count() < 1)
                {
                    removeInProgress = true;
                    // The loop runs over the array taken before removing, so removing items does
                    // not change the sequence being walked.
                    foreach (var remote in remotes)
                    {
                        volumeProp.RemoveRemoteProperty(remote);
                    }
                    removeInProgress = false;
                }
            }

            if (VolumeRemoteObjectRemoved != null)
                VolumeRemoteObjectRemoved(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when OnControlRemotePanelObjectAdded event is raised for "selectorControl" property.
        /// SelectorControlList(No more than 16 preset selector modules. Groups (or selectors within)
        /// must be associated with 'bypass/on/off mode'-type showforms, which appear as rows of buttons
        /// in Pilothouse. CC16 Preset Selector will recall the selected button in the default row.
        /// </summary>
        /// <param name="sender">Object which raise event</param>
        /// <param name="args">Event argument</param>
        private void OnControlRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
                return;

            PanelObject panelObj = args.RemotePanelObject.SrcPanelObject;
            if (panelObj is Group)
            {
                Group grp = panelObj as Group;
                if (grp.GroupingType == Group.GroupType.Selector)
                {
                    if (GetSelectorControlProperty() == null)
                        return;

                    NodeProperty selectorProp = GetSelectorProperty();
                    if (selectorProp == null)
                        return;

                    var ssel = grp.GetGroupBaseObject() as SSelector;
                    if (ssel == null)
                        return;

                    // Allow editing
                    selectorProp.ReadOnly = false;
                    // Set NumberLimitProperty max equal to max number of available Selector Channels
                    selectorProp.LimitProperty.SetMaxValue(ssel.ChannelCount);

                    // Set the text string of selector label equal to name of Selector Channels
                    for (int ch = 0; ch < ssel.ChannelCount; ch++)
                    {
                        string inputChannelName = ssel[@"inLchName" + (ch + 1)] as string;
                        if (TechnicLabels.GetSelectorLabel(ch + 1).Length == 0)
                        {
                            //CI rework "DefLabelPast" to "LabelPast" due to hard coded default label 
                            TechnicLabels.SetSelectorLabel(ch + 1, inputChannelName);
                        }
                    }
                    // Sync on connect
                    SyncSelectorPropertyToCurrent();
                    // Set the value to selected selector index
                    selectorProp.SetValue(ssel.SelectedIndex);

                    // Attach to callback
                    args.RemotePanelObject.RemoteValueChanged += OnRemotePanelObjPropChanged;
                }
            }
            else
            {
                NodeProperty selectorCtrlProp = GetSelectorControlProperty();
                if (selectorCtrlProp == null)
                    return;

                NodeProperty selectorProp = GetSelectorProperty();
                if (selectorProp == null)
                    return;

                // Set NumberLimitProperty max equal to total number of remote objects
                int remoteObjsCount = selectorCtrlProp.GetRemotePanelObjects().Length;
                // For parameter sets, the range equals the number of linked entries, so 3 sets
                // give selector values 1 to 3.
                selectorProp.LimitProperty.SetMaxValue(remoteObjsCount);

                // Set the text string of selector label equal to name of label of added panel object
                string labelString = panelObj.LabelString;
                // The new entry's label slot is its one-based position. It is filled only when
                // empty.
                if (TechnicLabels.GetSelectorLabel(args.RemoteIndex + 1).Length == 0)
                {
                    TechnicLabels.SetSelectorLabel(args.RemoteIndex + 1, labelString);
                    SyncSelectorPropertyToCurrent();
                }
            }

            // need to watch ParameterSets to know when they are recalled
            if (panelObj is ParameterSet)
            {
                (panelObj as ParameterSet).Recalled += RemoteRecalled;
            }

            if (ControlRemoteObjectAdded != null)
            {
                ControlRemoteObjectAdded(this, EventArgs.Empty);
            }

            if (args.RemotePanelObject != null)
            {
                // Unsubscribing first keeps the label handler attached at most once.
                args.RemotePanelObject.RemoteValueChanged -= OnRemotePanelObjLabelChanged;
                args.RemotePanelObject.RemoteValueChanged += OnRemotePanelObjLabelChanged;
            }
        }

        // called when a parameter set has been recalled
        private void RemoteRecalled(object sender, EventArgs args)
        {
            PanelObject po = sender as PanelObject;
            if (po == null)
                return;

            //If this parameter set has been recalled, then set the selector value for this preset
            RemotePanelObject[] rpos;
            rpos = GetSelectorControlProperty().GetRemotePanelObjects();
            // Selector values are one-based, so the entry at array position 0 maps to selector
            // value 1.
            for (int rpIndex = 1; rpIndex <= rpos.Length; rpIndex++)
            {
                if (rpos[rpIndex - 1].SrcPanelObject == po)
                {
                    GetSelectorProperty().SetValue(rpIndex);
                }
            }
        }

        /// <summary>
        /// Called when OnControlRemotePanelObjectRemoved event is raised for "selectorControl" property
        /// SelectorControlList(No more than 16 preset selector modules. Groups (or selectors within)
        /// must be associated with 'bypass/on/off mode'-type showforms, which appear as rows of buttons
        /// in Pilothouse. CC16 Preset Selector will recall the selected button in the default row.
        /// </summary>
        /// <param name="sender">Object which raise event</param>
        /// <param name="args">Event argument</param>
        private void OnControlRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
                return;

            PanelObject panelObj = args.RemotePanelObject.SrcPanelObject;
            NodeProperty ownerProp = GetSelectorControlProperty();
            if (ownerProp == null)
                return;

            NodeProperty selectorProp = GetSelectorProperty();
            if (selectorProp == null)
                return;

            // Get the remote objects count
            int remoteObjsCount = ownerProp.GetRemotePanelObjects().Length;
            if (remoteObjsCount > 0)
            {
                // Set NumberLimitProperty max equal to total number of remote objects
                selectorProp.LimitProperty.SetMaxValue(remoteObjsCount);

                // Set the text string of selector label
                for (int ind = args.RemoteIndex + 1; ind < remoteObjsCount + 1; ind++)
                {
                    // The labels after the removed entry each move one slot down, and the last
                    // slot is then cleared. For example, removing index 1 with 4 entries left
                    // copies labels 3, 4 and 5 to slots 2, 3 and 4, then clears slot 5.
                    TechnicLabels.SetSelectorLabel(ind, TechnicLabels.GetSelectorLabel(ind + 1));
                }
                TechnicLabels.SetSelectorLabel(remoteObjsCount + 1, "");
            }
            else if (ownerProp.OwnerNode is GPRC)
            {
                // Set NumberLimitProperty max equal to 1 since no remote objects remain
                selectorProp.LimitProperty.SetMaxValue(1);

                // Set Selector Property value to 0 as it's an invalid value
                selectorProp.SetValue(0);

                // Clear all the labels
                TechnicLabels.ClearSelectorLabels();
            }
            else
            {
                // Set NumberLimitProperty max equal to 1 since no remote objects remain
                selectorProp.LimitProperty.SetMaxValue(1);

                // Reset Selector Property value to 1
                selectorProp.SetValue(1);

                // Clear all the labels
                TechnicLabels.ClearSelectorLabels();
            }
            SyncSelectorPropertyToCurrent();

            // need to watch ParameterSets to know when they are recalled
            if (panelObj is ParameterSet)
            {
                (panelObj as ParameterSet).Recalled -= RemoteRecalled;
            }
            if (ControlRemoteObjectRemoved != null)
            {
                ControlRemoteObjectRemoved(this, EventArgs.Empty);
            }
        }
        private void SyncSelectorPropertyToCurrent()
        {
            NodeProperty nodeProperty = GetSelectorControlProperty();
            if (nodeProperty == null)
                return;

            nodeProperty.SetValue(GetCurrentSelectorLabel());
        }
        #endregion

        #region Volume Path for Volume Property
        /// <summary>
        /// Called when OnControlRemotePanelObjectAdded event is raised for "volume" property
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnVolumeRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
                return;

            PanelObject panelObj = args.RemotePanelObject.SrcPanelObject;
            if (panelObj is Group)
            {
                NodeProperty volumeProp = GetVolumeProperty();
                if (volumeProp == null)
                    return;

                NodeProperty levelProp = GetLevelProperty();
                if (levelProp == null)
                    return;

                try
                {
                    _lockRemoteLevelPropertyValueChanged = true;

                    Group grp = panelObj as Group;
                    //set the value of level property equal to level value of remote group
                    levelProp.SetValue(grp["level"]);

                    // Force the max limit to 0dBr if this is a Gonzo group
                    if (grp.IsGonzoGroup() && (double)levelProp.LimitProperty.Max > 0)
                        levelProp.LimitProperty.SetMaxValue(0.0);


                    //Convert 'Level' property to 'Volume' property
                    int volume = LevelToVolume(levelProp, volumeProp);

                    //03/12/08 volume level display limit to 2 decimal digits
                    volumeProp.SetValue(volume.ToString("00"));
                }
                finally
                {
                    _lockRemoteLevelPropertyValueChanged = false;
                }

                //Attach to value changed callback
                args.RemotePanelObject.RemoteValueChanged += OnRemotePanelObjPropChanged;
            }

            if (VolumeRemoteObjectAdded != null)
                VolumeRemoteObjectAdded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when OnControlRemotePanelObjectRemoved event is raised for "volume" property
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnVolumeRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
                return;

            PanelObject panelObj = args.RemotePanelObject.SrcPanelObject;
            if (args.RemotePanelObject.SrcPanelObject is Group)
            {
                NodeProperty volumeProp = GetVolumeProperty();
                if (volumeProp == null)
                    return;

                NodeProperty levelProp = GetLevelProperty();
                if (levelProp == null)
                    return;

                try
                {
                    _lockRemoteLevelPropertyValueChanged = true;
                    //set the value of level property to 0
                    levelProp.SetValue(0.0);
                    //Convert 'Level' property to 'Volume' property
                    int volume = LevelToVolume(levelProp, volumeProp);
                    //Set the value of volume property null
                    volumeProp.SetValue(@"");
                }
                finally
                {
                    _lockRemoteLevelPropertyValueChanged = false;
                }

                //Remove Attach to value changed callback
                args.RemotePanelObject.RemoteValueChanged -= OnRemotePanelObjPropChanged;
            }

            if (VolumeRemoteObjectRemoved != null)
                VolumeRemoteObjectRemoved(this, EventArgs.Empty);
        }
        #endregion

        #region Remote Callback
        /// <summary>
        /// Callback called when the remote value of the level property is changed
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnRemotePropertyLevelChanged(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
                return;

            NodeProperty levelProp = GetLevelProperty();
            if (levelProp != null)
            {
                if (args.RemoteProperty.SrcProperty.Name == PROP_LEVEL)
                {
                    double levels = (double)args.RemoteProperty.SrcProperty.GetValue();
                    double minVal = (double)args.RemoteProperty.LimitProperty.Min;
                    double maxVal = (double)args.RemoteProperty.LimitProperty.Max;
                    // The value is held inside the remote parameter's own range before it is
                    // copied. The four true flags pass the change on as a normal edit.
                    if (levels < minVal)
                        levels = minVal;
                    if (levels > maxVal)
                        levels = maxVal;
                    levelProp.SetValue(levels, true, true, true);
                }
            }

            if (VolumeRemoteLevelChanged != null)
            {
                VolumeRemoteLevelChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Callback called when the value of the mute property is changed
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnRemotePropertyMuteChanged(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
                return;

            NodeProperty muteProp = GetMuteProperty();
            if (muteProp != null)
            {
                if (args.RemoteProperty.SrcProperty.Name == PROP_MUTE)
                {
                    bool val = (bool)args.RemoteProperty.SrcProperty.GetValue();
                    muteProp.SetValue(val);
                }
            }

            if (VolumeRemoteMuteChanged != null)
                VolumeRemoteMuteChanged(this, EventArgs.Empty);
        }

        // Control the event created by setting LABEL value on remote Selector
        /// <summary>
        /// The label string of remote SSelector module is changed
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnRemoteSelectorLabelChanged(object sender, RemotePropertyEventArgs args)
        {
            NodeProperty ownerProperty = args.OwnerObject as NodeProperty;
            // Extract the value string from new value
            String labelString = args.RemoteProperty.SrcProperty.GetValue() as String;
            // Extract the input channel number
            int index = int.Parse(args.RemoteProperty.SrcProperty.Name.Replace(@"inLchName", ""));

            //check whether the property is "selector" property or not?
            if (ownerProperty != null && ownerProperty.Name == PROP_SELECTOR_CONTROL)
            {
                SetSelectorLabel(index, labelString);
            }
        }

        // Control the event created by setting LABEL value on remote CC2,16,64!
        /// <summary>
        /// The label string of panel object is changed like ParameterSet, Group or selector
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnRemotePanelObjLabelChanged(object sender, RemotePanelObjPropEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
                return;

            // Check if the property changed event is for a label
            string name = args.PropertyEventArgs.Property.Name;
            // Only label changes are handled here. Other property changes go to other handlers.
            if (name != @"label") return;
            // Get the owner node for this button
            NodeProperty ownerProperty = args.OwnerObject as NodeProperty;
            if (ownerProperty == null) return;
            RemotePanelObject[] remotePanelObjects = ownerProperty.GetRemotePanelObjects();
            // Find the remote controls location
            int remoteIndex = -1;
            for (int rpIndex = 0; rpIndex < remotePanelObjects.Length; rpIndex++)
            {
                //If a remote control has been modified
                if (remotePanelObjects[rpIndex].SrcPanelObject == args.RemotePanelObject.SrcPanelObject)
                {
                    remoteIndex = rpIndex;
                    break;
                }
            }
            // A source no longer linked to this property is ignored.
            if (remoteIndex == -1) return;
            // New string
            string labelStr = args.RemotePanelObject.SrcPanelObject.LabelString;
            // check whether the property is "selector" property or not?
            if (ownerProperty.Name == PROP_SELECTOR_CONTROL)
            {
                //Update value and display on change
                SetSelectorLabel(remoteIndex + 1, labelStr);
            }
        }

        // Control the event created by setting a new VALUE on selector of Group remote that a CC16 is linked to!
        /// <summary>
        /// When a remote property of Panel Object is changed on CC2, 16,64
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnRemotePanelObjPropChanged(object sender, RemotePanelObjPropEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
                return;

            if (args.PropertyEventArgs.Property.Name == "level") //CC16
            {
                NodeProperty levelProp = GetLevelProperty();
                if (levelProp != null)
                {
                    double levels = (double)args.PropertyEventArgs.Property.GetValue();
                    double minVal = (double)args.PropertyEventArgs.Property.LimitProperty.Min;
                    double maxVal = (double)args.PropertyEventArgs.Property.LimitProperty.Max;
                    // Like the remote property path, the group level is held inside its own range
                    // before it is copied.
                    if (levels < minVal)
                        levels = minVal;
                    if (levels > maxVal)
                        levels = maxVal;
                    levelProp.SetValue(levels, true, true, true);
                }
                if (VolumeRemoteLevelChanged != null)
                    VolumeRemoteLevelChanged(this, EventArgs.Empty);
            }
            else if (args.PropertyEventArgs.Property.Name == "mute") //CC64
            {
                NodeProperty muteProp = GetMuteProperty();
                if (muteProp != null)
                {
                    bool val = (bool)args.PropertyEventArgs.Property.GetValue();
                    muteProp.SetValue(val);
                }
                if (VolumeRemoteMuteChanged != null)
                    VolumeRemoteMuteChanged(this, EventArgs.Empty);
            }
            else if (args.PropertyEventArgs.Property.Name == "selector") //TFP
            {
                Group grp = args.RemotePanelObject.SrcPanelObject as Group;
                if (grp == null) return;
                NodeProperty selectorProp = GetSelectorProperty();
                if (selectorProp == null)
                    return;

                // The group's selector value is copied as it is.
                selectorProp.SetValue(grp.Selector);
            }
        }

        /// <summary>
        /// When the SSelector index is changed
        /// </summary>
        /// <param name="sender">Object which raise the event</param>
        /// <param name="args">Event argument</param>
        private void OnRemoteSSelectorChannelChanged(object sender, RemotePropertyEventArgs args)
        {
            if (args == null)
                return;

            SSelector ssel = args.RemoteProperty.SrcProperty.OwnerNode as SSelector;
            NodeProperty ownerProperty = args.OwnerObject as NodeProperty;
            if (ssel == null || ownerProperty == null)
                return;

            NodeProperty selectorProp = GetSelectorProperty();
            if (selectorProp == null)
                return;

            // The remote's selected index is copied without any shift.
            selectorProp.SetValue(ssel.SelectedIndex);
        }

        private void OnRemoteGprcBgmChanged(object sender, RemotePropertyEventArgs args)
        {
            if (args == null)
                return;

            GPRC gprc = args.RemoteProperty.SrcProperty.OwnerNode as GPRC;
            NodeProperty ownerProperty = args.OwnerObject as NodeProperty;
            if (gprc == null || ownerProperty == null)
                return;

            NodeProperty selectorProp = GetSelectorProperty();
            if (selectorProp == null)
                return;

            int newSelecedBgm;
            // The source text "BGM 3" parses to 3 and gives selector 4. "None", or any text that
            // does not parse, gives selector 1.
            if (int.TryParse((gprc.GetProperty("bgmSrc").GetValue() as String).Replace("BGM ", ""), out newSelecedBgm))
            {
                selectorProp.SetValue(newSelecedBgm + 1);
            }
            else
            {
                selectorProp.SetValue(1);
            }
            gprc.UpdateSelectedPortIndicator();
        }
        #endregion

        #region OnBeforePropertyValueChange
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);
            // A change that is already cancelled is left alone.
            if (args == null || args.Property == null || args.Cancel)
                return;

            //selfcheckup for uniqueness a Technic ID
            if (OwnerDSP != null && args.Property.Name == PROP_ID)
            {
                int technicIDOld = (int)args.OldValue;
                int technicIDNew = (int)args.NewValue;
                // Setting the same ID again needs no check.
                if (technicIDOld == technicIDNew)
                    return;
                // The ID is already registered on the owning processor. A free ID is searched
                // upward when the user raised the value and downward when it was lowered. If none
                // is found (the result is 0 or less), the change is cancelled and the old ID
                // stays.
                if ((bool)OwnerDSP["technicID" + technicIDNew])
                {
                    bool increment = (technicIDOld < technicIDNew);
                    technicIDNew = this.NetworkNode.GetUsableTechnicID(TechnicID, increment);
                    if (technicIDNew > 0)
                    {
                        args.NewValue = technicIDNew;
                        return;
                    }
                    args.Cancel = true;
                    return;
                }
            }
        }
        #endregion

        #region OnPropertyValueChanged
        /// <summary>
        /// Called when the value of NodeProperty owned by Technic class is changed. It does retrieve new value of the NodeProperty & its 
        /// to_string repr & socializes the GUI behavior of the GUI elements wrt the NodeProperty.
        /// <para>
        /// CCBUG - A problem with this design is that the view of the new value is controlled by the table form and the 
        /// algorithm that writes the value to the labels in the form and thus the model cannot decide the representation nor 
        /// semantics of the value. For example certain buttons could allow the NumberLimitProperty to move but not commit the 
        /// value to the model (or do the algorithm of 'uncommitted' values in the Table cell control). The view would need to 
        /// update the value of the model to know the semantics of the value. The model should not be responsibile for advising 
        /// the view what the semantics are as the model does not know what the GUI representation is. CCBUG is resulted in by 
        /// the Version 5 Creator design where the NodeProperty framework does not encapsulate the method to determine the label
        /// and setter functions.
        /// </para>
        /// </summary>
        /// <param name="sender">Object which was changed the property</param>
        /// <param name="args">Event argument</param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            //always call base :)
            base.OnPropertyValueChanged(sender, args);

            if (args == null || args.Property == null)
                return;

            //Check if changed property is ID
            if(args.Property.Name == PROP_ID)
            {
                //do the registration of the new technic ID by ESP
                //one time is not enough - check your trafic in pilothouse ! - 
                //ESP adding not only the technic ID on property change - it allways checks all present Technics on all connectiones DSPs
                if (OwnerDSP != null)
                {
                    int oldID = (int)args.OldValue;
                    int newID = (int)args.NewValue;

                    // The registration flags are kept on the owning processor as "technicID<n>".
                    // Clearing the old flag before setting the new one frees the old ID for other
                    // panels, so changing from 3 to 5 clears technicID3 and sets technicID5.
                    OwnerDSP["technicID" + oldID] = false;
                    OwnerDSP["technicID" + newID] = true;
                }
                
                //Update the bottom status for ID
                UpdateBottomStatus();
                return;
            }

            //Check if changed property is level
            if (args.Property.Name == PROP_LEVEL)
            {
                CreatorProperty volProp = GetVolumeProperty();
                if (volProp == null)
                    return;

                int volume = LevelToVolume(GetLevelProperty(), volProp);

                //03/12/08 volume level display limit to 2 decimal digits
                if (volume > 0)
                    volProp.SetValue(volume.ToString("00"));
                else
                    volProp.SetValue(@"Off");

                // For updating the value on remote object
                if (!this._lockRemoteLevelPropertyValueChanged)
                {
                    //Get all remote properties
                    RemoteProperty[] props = volProp.GetRemoteProperties();
                    for (int i = 0; i < props.Length; i++)
                    {
                        //If is a level property
                        if (props[i].Name == @"level")
                            props[i].SrcProperty.SetValue(args.Property.GetValue()); //Set the value of remote object
                    }
                    //Get all remote panel objects of volume property
                    RemotePanelObject[] rpo = volProp.GetRemotePanelObjects();
                    for (int i = 0; i < rpo.Length; i++)
                    {
                        if (rpo[i].SrcPanelObject is Group) //Check if remote panel object is a group or not
                            rpo[i].SrcPanelObject["level"] = args.Property.GetValue(); //Set the value of remote object
                    }
                }
            }
            //Check if changed property is a selector
            else if (args.Property.Name == PROP_SELECTOR)
            {
                CreatorProperty prop = GetSelectorControlProperty();
                if (prop == null)
                    return;

                // For updating the value on remote object
                int selectorValue = (int)args.Property.GetValue();

                // tell the control selector what the value is
                prop.SetValue(TechnicLabels.GetSelectorLabel(selectorValue));

                //Get all remote properties
                RemoteProperty[] remotes = prop.GetRemoteProperties();
                for (int i = 0; i < remotes.Length; i++)
                {
                    if (remotes[i].SrcProperty.OwnerNode is SSelector)
                    {
                        if (remotes[i].SrcProperty.Name == @"selector")
                            remotes[i].SrcProperty.SetValue(selectorValue);
                    }
                    else if (remotes[i].SrcProperty.OwnerNode is GPRC)
                    {
                        if (remotes[i].SrcProperty.Name == @"bgmSrc")
                        {
                            string newBgmSrc = "None";
                            // Selector value 1 means no background source, and value n + 1 means
                            // "BGM n". So 1 gives "None" and 3 gives "BGM 2".
                            if (selectorValue - 1 > 0) // No need to check else since the default value is what select index zero results in
                            {
                                newBgmSrc = "BGM " + (selectorValue - 1);
                            }
                            remotes[i].SrcProperty.SetValue(newBgmSrc);
                        }
                    }
                }

                //Get all the remote panel objects of control property
                RemotePanelObject[] rpo = prop.GetRemotePanelObjects();

                if (rpo.Length > 0)
                {
                    // Only the first entry is checked for a group. A group sets its own selector
                    // value, while parameter sets are recalled by their one-based position
                    // instead.
                    if (rpo[0].SrcPanelObject is Group)
                    {
                        //This means that there is only one panel object.
                        (rpo[0].SrcPanelObject as Group).Selector = selectorValue;
                    }
                    else
                    {
                        for (int rpIndex = 0; rpIndex < rpo.Length; rpIndex++)
                        {
                            if (rpIndex + 1 == selectorValue)
                            {
                                var rpro = rpo[rpIndex];
                                if (rpro.SrcPanelObject is ParameterSet)
                                {
                                    // args.SendParameter is cleared when actually setting from file on startup and
                                    // when we don't want parameters to be sent - not true when mouse/keyboard interfaced!
                                    (rpro.SrcPanelObject as ParameterSet).DoRecall(!args.SendParameter);
                                }
                                break;
                            }
                        }
                    }
                }

                RaiseControlSelectorChanged();

                //If in online state, then send parameter should be enabled
                if (IDEForm.Instance.IsOnline && args.SendParameter)
                {
                    //Get all the connected ESP
                    List<ESP> nets = IDEForm.Instance.GetConnectedESP();
                    if (nets.Count == 0)
                        return;

                    //Serialize Property to net list
                    String netListStiring = SerializeNetList(args.Property, args.Property.GetValue());
                    // An empty result means there is nothing to send.
                    if (string.IsNullOrEmpty(netListStiring))
                        return;

                    //send parameter requires to the main ESP
                    foreach (ESP net in nets)
                    {
                        //Find main ESP
                        if (net.IsMainESP)
                        {
                            // Only the first main ESP found gets the request. The trailing ";"
                            // ends the netlist statement.
                            net.SendModuleParameterReq(netListStiring + @";");
                            break;
                        }
                    }
                }
            }
            //check if changed Property is "lock"
            else if (args.Property.Name == PROP_LOCK)
            {
                //If in online state, then send parameter should be enabled
                if (IDEForm.Instance.IsOnline && args.SendParameter)
                {
                    //Get all the connected ESP
                    List<ESP> nets = IDEForm.Instance.GetConnectedESP();
                    if (nets.Count == 0)
                        return;

                    //Serialize Property to net list
                    String netListStiring = SerializeNetList(args.Property, args.Property.GetValue());
                    //send parameter requires to the main ESP
                    foreach (ESP net in nets)
                    {
                        //Find main ESP
                        if (net.IsMainESP)
                        {
                            net.SendModuleParameterReq(netListStiring + @";");
                            break;
                        }
                    }
                }
            }
            else if (args.Property.Name == PROP_LABELS)
            {
                String actVal = args.Property.GetValue() as String;
                // A label string equal to the current serialized labels is ignored. Writing it
                // again would raise this same change and repeat without end.
                if (actVal != TechnicLabels.SerializeSelectorLabels() && actVal != null)
                {
                    // es darf nur eine neue labels zeichenkette gesetzt werden,
                    // wenn sich diese auch veraendert hat
                    // sonst kommt es immer und immer wieder zu diesem aufruf :(
                    string[] splits = actVal.Split(',');
                    // At most CONTROL_MAX_ASSIGN (32) labels are taken. Empty items are skipped,
                    // so the existing label at that position is kept, not cleared.
                    int length = Math.Min(splits.Length, CONTROL_MAX_ASSIGN);
                    for (int i = 0; i < length; i++)
                    {
                        if (!splits[i].Equals(String.Empty))
                        {
                            TechnicLabels.SetSelectorLabel(i + 1, splits[i]);
                        }
                    }
                    SyncSelectorPropertyToCurrent();
                }
            }
            //Check if changed property is mute
            else if (args.Property.Name == PROP_MUTE)
            {
                CreatorProperty muteProperty = GetMuteProperty();
                if (muteProperty == null)
                    return;
                CreatorProperty volProp = GetVolumeProperty();
                if (volProp == null)
                    return;

                RemoteProperty[] volRemoteProps = volProp.GetRemoteProperties();
                foreach (var remoteProp in volRemoteProps)
                {
                    if (remoteProp.Name == PROP_LEVEL)
                    {
                        // This is a bit sketchy, the proper way to do this would be to reach into the RemoteProperty and set the mute property there.
                        // Except there is no mute property there... Actually this is the right way, since we're editing the control property.
                        // The way it should be done would be a RouteCtrlMute override :(
                        CreatorProperty remoteMuteProp = remoteProp.SrcProperty.OwnerNode.GetProperty("mute");

                        if(remoteMuteProp != null)
                            remoteMuteProp.SetValue(muteProperty.GetValue(), false, false, false, false);
                    }
                }

                var rpos = volProp.GetRemotePanelObjects();
                foreach (var rpo in rpos)
                {
                    if (rpo.SrcPanelObject is Group)
                    {
                        CreatorProperty remoteMuteProp = rpo.SrcPanelObject.GetProperty("mute");

                        if (remoteMuteProp != null)
                            remoteMuteProp.SetValue(muteProperty.GetValue(), false, false, false, false);
                    }
                }
            }
        }
        #endregion

        #region LevelToVolume calc
        /// <summary>
        /// Convert level to volume
        /// </summary>
        /// <param name="levelProperty">Node Property "Level"</param>
        /// <param name="volumeProperty">Node Property "Volume"</param>
        /// <returns>Integer the new value of the actual volume</returns>
        public static int LevelToVolume(CreatorProperty levelProperty, CreatorProperty volumeProperty)
        {
            VolumeLimitProperty vLimit = levelProperty.LimitProperty as VolumeLimitProperty;
            if (vLimit != null)
            {
                // The level is turned into text and parsed back, so the value must parse as a
                // number.
                return vLimit.LevelToVolume(Double.Parse(levelProperty.GetValue().ToString()));
            }
            // Without a volume limit the result is 0, which the level handler shows as "Off".
            return 0;
        }
        #endregion

        #region ChangeRemoteIndex
        public override void ChangeRemoteIndex(string propName, int oldIndex, int newIndex)
        {
            if (oldIndex == newIndex)
                return;

            CreatorProperty ownerProperty = GetProperty(propName);
            // The links are moved first, and the label list is then moved to match.
            ownerProperty.ChangeRemoteIndex(oldIndex, newIndex);
            int itemCounts = ownerProperty.GetRemotePanelObjects().Length;

            if (propName == PROP_SELECTOR_CONTROL)
            {
                ArrayList tmpLabels = new ArrayList(TechnicLabels.GetSelectorLabels());

                // The labels are reordered the same way as the links. Moving index 0 to index 2
                // turns A,B,C,D into B,C,A,D.
                object tmpItem = tmpLabels[oldIndex];
                tmpLabels.RemoveAt(oldIndex);
                tmpLabels.Insert(newIndex, tmpItem);

                TechnicLabels.SetSelectorLabels(tmpLabels.ToArray(typeof(String)) as String[]);
            }
        }
        #endregion

        #region SelectorCapacity
        /// <summary>
        /// Returns true if there is free space to handle the NumberLimitProperty control selector.
        /// </summary>
        /// <returns></returns>
        public bool HasSelectorCapacity()
        {
            CreatorProperty prop = GetProperty(PROP_SELECTOR_CONTROL);
            if (prop == null)
                return false;
            // The check is strictly less than, so the 16th link is still accepted and the 17th is
            // refused.
            return (prop.GetRemotePanelObjects().Length < MaxSelectorCount);
        }
        #endregion

        #region CreateContextMenu
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {

            if (View == null)
                return null;

            View.RestoreMultiSelect();

            // create new context menu
            ContextMenu menu = new ContextMenu();

            // Create new menu item Open
            MenuItemEx itemOpen = new MenuItemEx("Open", new System.EventHandler(OnMenuOpen), Shortcut.None);

            // Create new menu item Rename
            MenuItemEx itemRename = new MenuItemEx("Rename", new System.EventHandler(OnMenuRename), Shortcut.F2);

            // Create new menu item BulkRename
            MenuItemEx itemBulkRename = new MenuItemEx("Rename Selection...", new System.EventHandler(OnMenuBulkRename), Shortcut.F2);

            // Create new menu item Delete
            MenuItemEx itemDelete = new MenuItemEx("Delete", new System.EventHandler(OnMenuDelete), Shortcut.Del);

            // Create a separator
            MenuItemEx separator = new MenuItemEx("-", null, Shortcut.None);

            // Create new menu item Cut
            MenuItemEx itemCut = new MenuItemEx("Cut", new System.EventHandler(OnMenuCut), Shortcut.CtrlX);

            // Create new menu item Copy
            MenuItemEx itemCopy = new MenuItemEx("Copy", new System.EventHandler(OnMenuCopy), Shortcut.CtrlC);

            // Create new menu item Duplicate
            MenuItemEx itemDuplicate = new MenuItemEx("Duplicate", new System.EventHandler(OnMenuDuplicate), Shortcut.CtrlD);

            // Create a separator
            MenuItemEx separator1 = new MenuItemEx("-", null, Shortcut.None);

            // Create new menu item BringToFront
            MenuItemEx itemBringToFront = new MenuItemEx("Bring To Front", new System.EventHandler(OnMenuBringToFront), Shortcut.CtrlF);

            // Create new menu item SendToBack
            MenuItemEx itemSendToBack = new MenuItemEx("Send To Back", new System.EventHandler(OnMenuSendToBack), Shortcut.CtrlB);

            // Create a separator
            MenuItemEx separator2 = new MenuItemEx("-", null, Shortcut.None);

            // Assign icons
            itemDelete.Icon = Global.GetDeleteIcon().ToBitmap();
            itemCut.Icon = Global.GetCutIcon().ToBitmap();
            itemCopy.Icon = Global.GetCopyIcon().ToBitmap();

            // Now add menu items to context menu
            menu.MenuItems.Add(itemOpen);

            // A single selection offers Rename, and a multiple selection offers bulk rename.
            if (View != null && View.Selection.Count < 2)
                menu.MenuItems.Add(itemRename);
            else
                menu.MenuItems.Add(itemBulkRename);

            menu.MenuItems.Add(itemDelete);
            menu.MenuItems.Add(separator);

            menu.MenuItems.Add(itemCut);
            menu.MenuItems.Add(itemCopy);
            menu.MenuItems.Add(itemDuplicate);
            menu.MenuItems.Add(separator1);

            menu.MenuItems.Add(itemBringToFront);
            menu.MenuItems.Add(itemSendToBack);
            menu.MenuItems.Add(separator2);

            //Determine when add/disable/enable to menu
            bool hasOpen = fromGraphView ? View.CanCommandOpen() : CanOpen();
            bool hasRename = fromGraphView ? View.CanCommandRename() : CanRename();
            bool hasBulkRename = fromGraphView ? View.CanCommandBulkRename() : CanRename();
            bool hasCut = fromGraphView ? View.CanCommandCut() : CanCut();
            bool hasCopy = fromGraphView ? View.CanCommandCopy() : CanCopy();
            bool hasDelete = fromGraphView ? View.CanCommandDelete() : CanDelete();
            bool hasProperties = fromGraphView ? View.CanCommandSetProperties() : CanSetProperties();
            bool hasToggle = fromGraphView ? View.CanCommandToggleZOrder() : CanToggleZOrder();

            // suppress the toggle order when this is part of the Gonzo; needed in flat world
            hasToggle = hasToggle && !(OwnerDSP is Gonzo);

            itemOpen.Enabled = hasOpen;
            itemRename.Enabled = hasRename;
            itemBulkRename.Enabled = hasBulkRename;
            itemCut.Enabled = hasCut;
            itemCopy.Enabled = hasCopy;
            itemDuplicate.Enabled = hasCopy;
            itemDelete.Enabled = hasDelete;
            itemBringToFront.Enabled = hasToggle;
            itemSendToBack.Enabled = hasToggle;

            // Properties editor
            _propEditor.AddToContextMenu(menu, hasProperties);

            // The programming view is shown only in debug mode.
            if (AppMain.DebugMode)
            {
                MenuItemEx separator3 = new MenuItemEx("-", null, Shortcut.None);
                MenuItemEx itemProgramming = new MenuItemEx("For Test: ShowProgramming", new System.EventHandler(OnShowProgramming), Shortcut.None);

                menu.MenuItems.Add(separator3);
                menu.MenuItems.Add(itemProgramming);
            }
            return menu;
        }

        protected void OnShowProgramming(object sender, EventArgs e)
        {
            DebugWindow debug = new DebugWindow();
            debug.Text += " [\"" + LabelString + "\"]";
            debug.DebugString = SerializeProgramming();
            debug.Show();
        }

        public string SerializeProgramming()
        {
            ArrayList deviceList = new ArrayList();
            System.IO.StringWriter programming = null;

            try
            {
                programming = new System.IO.StringWriter(new StringBuilder());

                programming.WriteLine("Programming for " + LabelString);
                programming.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

                // The test state is reset for each processor, so the result for one processor is
                // not carried over to the next.
                foreach (NetworkNode _dsp in IDEForm.Instance.GetAbstractNodes<NetworkNode>(-1))
                {
                    IDEForm.Instance.ResetDeviceUnderTest(_dsp);

                    string result = "";
                    if (SerializeProgrammingForOwnerDSP(_dsp, "  ", out result))
                    {
                        programming.WriteLine("  >>> " + _dsp.LabelString + " <<<");
                        programming.WriteLine(result);
                        deviceList.Add(_dsp);
                    }
                }
                //a little report at the end:
                if (deviceList.Count > 0)
                {
                    programming.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                    programming.WriteLine("Executive Summary - DSPs in programming:");
                    foreach (NetworkNode _dsp in deviceList)
                    {
                        programming.WriteLine("  " + _dsp.LabelString + " IP: " + _dsp.IPAddress);
                    }
                }
                return programming.ToString();
            }
            catch (Exception ex)
            {
                // Any failure is logged, and an empty report is returned.
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (programming != null)
                    programming.Close();
            }
        }
        #endregion

        #region SetProperties
        public override void SetProperties()
        {
            TechnicPropertyDialog dlg = new TechnicPropertyDialog(this);
            dlg.ShowDialog();
            // The dialog is modal, so disposing after ShowDialog runs only once it has closed.
            dlg.Dispose();
        }
        #endregion

        #region SelectorLabel
        public string GetSelectorLabel(int labelIndex)
        {
            return TechnicLabels.GetSelectorLabel(labelIndex);
        }

        public void SetSelectorLabel(int labelIndex, string labelValue)
        {
            string prevLabelValue = TechnicLabels.GetSelectorLabel(labelIndex);
            if(prevLabelValue == labelValue)
            {
                return;
            }
            TechnicLabels.SetSelectorLabel(labelIndex, labelValue);
            // The stored label is read back, and the method stops if the label store left the
            // value unchanged.
            string curLabelValue = TechnicLabels.GetSelectorLabel(labelIndex);
            if(prevLabelValue == curLabelValue)
            {
                return;
            }
            // The selector display is refreshed only when the changed label is the one currently
            // selected. Other slots change without notifying listeners.
            if ((int)GetSelectorProperty().GetValue() != labelIndex)
            {
                return;
            }

            SyncSelectorPropertyToCurrent();
            RaiseControlSelectorChanged();
        }

        private void RaiseControlSelectorChanged()
        {
            NodeProperty prop = GetSelectorControlProperty();
            if (prop == null)
                return;

            if (ControlSelectorChanged != null)
            {
                ControlSelectorChanged(this, new ControlPropertyEventArgs(prop));
            }
        }
        #endregion

        #region SerializeProgrammingForOwnerDSP
        public bool DUTInSnapshotProgramming
        {
            get { return _DUTInSnapshotProgramming; }
            set
            {
                _DUTInSnapshotProgramming = value;
                _DUTInSnapshotProgrammingFlagSet = true;
            }
        }

        public bool DUTInSnapshotProgrammingFlagSet
        {
            get { return _DUTInSnapshotProgrammingFlagSet; }
        }

        public bool SerializeProgrammingForOwnerDSP(NetworkNode dsp, string prefix, out string resultStr)
        {
            resultStr = "";

            if (dsp.NodeID == DeviceUnderTest)
            {
                // On a revisit, true is returned only when a positive result was already recorded.
                // A revisit before any result exists returns false with a note.
                if (DUTResultSet)
                {
                    if (DUTResult)
                    {
                        resultStr = prefix + "Revisit CC16 " + LabelString + " with value " + DUTResult;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    resultStr = prefix + "Revisit CC16 " + LabelString + " but no value set yet";
                    return false;
                }
            }

            // DeviceUnderTest marks this processor as visited. A cycle through linked objects that
            // reaches this method again then returns the stored result instead of recursing.
            DeviceUnderTest = dsp.NodeID;

            bool result = false;
            string lineStart = "  " + prefix;

            System.IO.StringWriter programming = null;

            try
            {
                programming = new System.IO.StringWriter(new StringBuilder());

                // The links are copied into a new array, so this loop is not affected by changes
                // made to the links while it runs.
                ICreatorObject[] remSelObjs = (new ArrayList(GetSelectorControlProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
                if (remSelObjs != null && remSelObjs.Length > 0)
                {
                    foreach (ICreatorObject remoteObj in remSelObjs)
                    {
                        //what about EATs by groups? - they do not link to technic !!!
                        if (remoteObj is ParameterSet)
                        {
                            string tmpResult = "";
                            if ((remoteObj as ParameterSet).SerializeProgrammingForOwnerDSP(dsp, lineStart, out tmpResult))
                            {
                                programming.WriteLine(prefix + " PSet [" + (remoteObj as ParameterSet).Index + "] Included in Technic Selector:");
                                programming.WriteLine(tmpResult);
                                result = true;
                            }
                            else
                            {
                                // memberPanelObjs is created by InitDUT, so InitDUT has to run
                                // before this method. Each object is listed only once, even if
                                // several links reach it.
                                if (!this.memberPanelObjs.Contains(remoteObj))
                                {
                                    this.memberPanelObjs.Add(remoteObj);
                                    programming.WriteLine(prefix + " PSet [" + (remoteObj as ParameterSet).Index + "] Potential Override, but not unless CC16 [" + LabelString + "] is TRUE");
                                }
                                if (tmpResult.Length > 0)
                                {
                                    programming.WriteLine(tmpResult);
                                }
                            }
                        }
                        else if (remoteObj is SSelector)
                        {
                            if ((remoteObj as SSelector).OwnerDSP == dsp)
                            {
                                programming.WriteLine(prefix + "CC16 \"" + LabelString + "\" Selector property is owned by " + dsp.LabelString);
                                result = true;
                            }
                        }
                        else if (remoteObj is GPRC)
                        {
                            if ((remoteObj as GPRC).OwnerDSP == dsp)
                            {
                                programming.WriteLine(prefix + "CC16 \"" + LabelString + "\" Selector property is owned by " + dsp.LabelString);
                                result = true;
                            }
                        }
                        else if (remoteObj is Group)
                        {
                            Group remoteGrp = remoteObj as Group;
                            string tmpResult = "";

                            if (remoteGrp.SerializeProgrammingForOwnerDSP(dsp, lineStart, out tmpResult))
                            {
                                programming.WriteLine(prefix + " Group [" + remoteGrp.Index + "] Included in Technic Selector:");
                                programming.WriteLine(tmpResult);
                                result = true;
                            }
                            else
                            {
                                if (tmpResult.Length > 0)
                                {
                                    programming.WriteLine(tmpResult);
                                }
                            }
                        }
                        else
                        {
                            ApplicationLog.Debug("#### WARNING #### Technic.Selector: " + remoteObj.LabelString);
                        }
                    }
                }

                ICreatorObject[] remObjs = (new ArrayList(GetVolumeProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
                if (remObjs != null && remObjs.Length > 0)
                {
                    foreach (ICreatorObject remoteObj in remObjs)
                    {
                        if (remoteObj is Group)
                        {
                            Group remoteGrp = remoteObj as Group;
                            string tmpResult = "";

                            if (remoteGrp.SerializeProgrammingForOwnerDSP(dsp, lineStart, out tmpResult))
                            {
                                programming.WriteLine(prefix + " Group [" + remoteGrp.Index + "] Included in Technic Volume:");
                                programming.WriteLine(tmpResult);
                                result = true;
                            }
                            else
                            {
                                if (!this.memberPanelObjs.Contains(remoteObj))
                                {
                                    this.memberPanelObjs.Add(remoteObj);
                                    programming.WriteLine(prefix + " Group [" + remoteGrp.Index + "] Potential Override, but not unless CC16 [" + LabelString + "] is TRUE");
                                }
                                if (tmpResult.Length > 0)
                                {
                                    programming.WriteLine(tmpResult);
                                }
                            }
                        }
                        else if (remoteObj is AbstractNode)
                        {
                            if ((remoteObj as AbstractNode).OwnerDSP == dsp)
                            {
                                programming.WriteLine(prefix + "CC16 " + LabelString + " Volume property owned by " + dsp.LabelString);
                                result = true;
                            }
                        }
                        else
                        {
                            ApplicationLog.Debug("#### WARNING #### Technic.Volume: " + remoteObj.LabelString);
                            continue;
                        }
                    }
                }

                // copy forced dut result to output parameter
                resultStr = programming.ToString();

                // set the device under test result for Technic
                SetDUTResult(result);

                // The overriding section is written only when this panel takes part. Every listed
                // member is then forced in through OverrideDutValue.
                if (result && memberPanelObjs != null && memberPanelObjs.Count > 0)
                {
                    // This Technic is a member of the program
                    // Write the ##Overriding section at the end of resultStr output parameter

                    foreach (PanelObject remoteObj in memberPanelObjs)
                    {
                        if (!remoteObj.DUTResult)
                        {
                            // Groups and timers are skipped here, so the group and timer branches
                            // that follow are never reached.
                            if (remoteObj is Group || remoteObj is Timer)
                            {
                                //do nothing - handled within by Technic.X_TO_SRC_rpo calls
                            }
                            else if (remoteObj is ParameterSet)
                            {
                                programming.WriteLine("## Technic [" + LabelString + "] Overriding PSet [" + remoteObj.Index + "]");
                            }
                            else if (remoteObj is Group)
                            {
                                programming.WriteLine("## Technic [" + LabelString + "] Overriding Group [" + remoteObj.Index + "]");
                            }
                            else if (remoteObj is Timer)
                            {
                                programming.WriteLine("## Technic [" + LabelString + "] Overriding Timer [" + remoteObj.Index + "]");
                            }
                        }
                        remoteObj.OverrideDutValue();
                    }
                }

                if (result && memberControlObjs != null && memberControlObjs.Count > 0)
                {
                    foreach (AbstractNode remoteObj in memberControlObjs)
                    {
                        if (remoteObj is Duplo)
                        {
                            Duplo remoteDup = remoteObj as Duplo;
                            if (!remoteDup.DUTResult)
                            {
                                programming.WriteLine("## Technic [" + LabelString + "] Overriding CC64 [" + remoteDup.IPAddress + "]");
                                remoteDup.OverrideDutValue();
                            }
                        }
                        else if (remoteObj is Technic)
                        {
                            Technic remoteTech = remoteObj as Technic;
                            if (!remoteTech.DUTResult)
                            {
                                programming.WriteLine("## Technic [" + LabelString + "] Overriding CC16 [" + remoteTech.LabelString + "]");
                                remoteTech.OverrideDutValue();
                            }
                        }
                    }
                }

                // copy potential override text to output parameter -- after this call, its buffer may be cleared
                if (result)
                {
                    // The output is read again so the override lines written after the first read
                    // are included.
                    resultStr = programming.ToString();
                }

                return result;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                resultStr = "";
                return false;
            }
            finally
            {
                if (programming != null)
                    programming.Close();
            }
        }
        #endregion

        #region SerializeProgrammingDeviceUnderTest methods
        /// <summary>
        /// Called before beginning automated device under test processing
        /// </summary>
        public void InitDUT()
        {
            DeviceUnderTest = "";
            DUTResultSet = false;
            DUTResult = false;
            _DUTInSnapshotProgramming = false;
            _DUTInSnapshotProgrammingFlagSet = false;
            memberPanelObjs = new ArrayList();
            memberControlObjs = new ArrayList();
        }

        /// <summary>
        /// Set the DUT result value for Technic
        /// </summary>
        /// <param name="result"></param>
        public void SetDUTResult(bool result)
        {
            if (DUTResultSet)
            {
                ApplicationLog.Debug("Overwriting DUT result for CC16: " + LabelString);
            }

            // A second call replaces the earlier result, and that is written to the debug log.
            DUTResultSet = true;
            DUTResult = result;
        }

        /// <summary>
        /// Used by other applicable DUT routintes like ParameterSet, Group, and Technic to alert the 
        /// device under test programming that it should be included because it affects the device under test.
        /// </summary>
        /// <returns>Returns a detail string of affecting NetworkNodes</returns>
        public String OverrideDutValue()
        {
            string result = "";

            // An object that is already overridden returns at once. This stops the recursion when
            // members refer back to each other.
            if (DUTResult == true)
            {
                return result;
            }

            // The result is set before the members are visited, so a cycle back to this panel
            // stops at the check above.
            SetDUTResult(true);

            if (memberPanelObjs != null && memberPanelObjs.Count > 0)
            {
                foreach (PanelObject remoteObj in memberPanelObjs)
                {
                    if (remoteObj is ParameterSet)
                    {
                        result += "## Technic [" + LabelString + "] Overriding ParameterSet [" + remoteObj.Index + "]\r\n";
                    }
                    else if (remoteObj is Group)
                    {
                        result += "## Technic [" + LabelString + "] Overriding Group [" + remoteObj.Index + "]\r\n";
                    }
                    else if (remoteObj is Timer)
                    {
                        result += "## Technic [" + LabelString + "] Overriding Timer [" + remoteObj.Index + "]\r\n";
                    }
                    remoteObj.OverrideDutValue();
                }
            }

            if (memberControlObjs != null && memberControlObjs.Count > 0)
            {
                foreach (AbstractNode remoteObj in memberControlObjs)
                {
                    if (remoteObj is Duplo)
                    {
                        result += "## Technic [" + LabelString + "] Overriding CC64 [" + (remoteObj as Duplo).IPAddress + "]\r\n";
                        result += (remoteObj as Duplo).OverrideDutValue();
                    }
                    else if (remoteObj is Technic)
                    {
                        result += "## Technic [" + LabelString + "] Overriding CC16 [" + (remoteObj as Technic).LabelString + "]\r\n";
                        result += (remoteObj as Technic).OverrideDutValue();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Called by Gonzo block structure builder to determine behaviors of block builder methods
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool BasicProgrammingIncludesGroup(Group group)
        {
            ICreatorObject[] selMaps = (new ArrayList(GetSelectorControlProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (selMaps != null && selMaps.Length > 0)
            {
                foreach (ICreatorObject remoteObj in selMaps)
                {
                    if (remoteObj is Group && remoteObj == group)
                    {
                        return true;
                    }
                }
            }

            ICreatorObject[] remoteObjs = (new ArrayList(GetVolumeProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (remoteObjs != null && remoteObjs.Length > 0)
            {
                foreach (ICreatorObject remoteObj in remoteObjs)
                {
                    if (remoteObj is Group && remoteObj == group)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called by Gonzo block structure builder to determine behaviors of block builder methods
        /// </summary>
        /// <param name="paramSet"></param>
        /// <returns></returns>
        public bool BasicProgrammingIncludesParamSet(ParameterSet paramSet)
        {
            ICreatorObject[] selMaps = (new ArrayList(GetSelectorControlProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (selMaps != null && selMaps.Length > 0)
            {
                foreach (ICreatorObject remoteObj in selMaps)
                {
                    if (remoteObj is ParameterSet && remoteObj == paramSet)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called by Gonzo block structure builder to determine behaviors of block builder methods
        /// </summary>
        /// <param name="duplo"></param>
        /// <returns></returns>
        public bool BasicProgrammingIncludesDuplo(Duplo duplo)
        {
            ICreatorObject[] selMaps = (new ArrayList(GetSelectorControlProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (selMaps != null && selMaps.Length > 0)
            {
                foreach (ICreatorObject remoteObj in selMaps)
                {
                    if (remoteObj is Duplo && remoteObj == duplo)
                    {
                        return true;
                    }
                }
            }

            ICreatorObject[] remoteObjs = (new ArrayList(GetVolumeProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (remoteObjs != null && remoteObjs.Length > 0)
            {
                foreach (ICreatorObject remoteObj in remoteObjs)
                {
                    if (remoteObj is Duplo && remoteObj == duplo)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called by Gonzo block structure builder to determine behaviors of block builder methods
        /// </summary>
        /// <param name="ccxd"></param>
        /// <returns></returns>
        public bool BasicProgrammingIncludesCcxd(Ccxd ccxd)
        {
            ICreatorObject[] selMaps = (new ArrayList(GetSelectorControlProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (selMaps != null && selMaps.Length > 0)
            {
                foreach (ICreatorObject remoteObj in selMaps)
                {
                    if (remoteObj is Ccxd && remoteObj == ccxd)
                    {
                        return true;
                    }
                }
            }

            ICreatorObject[] remoteObjs = (new ArrayList(GetVolumeProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (remoteObjs != null && remoteObjs.Length > 0)
            {
                foreach (ICreatorObject remoteObj in remoteObjs)
                {
                    if (remoteObj is Ccxd && remoteObj == ccxd)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool ProgrammingIncludesDSP(NetworkNode dsp)
        {
            //are we already doing this one?
            if (dsp.NodeID == DeviceUnderTest)
            {
                // A revisit returns the stored result instead of walking the links again.
                return (DUTResultSet && DUTResult);
            }

            DeviceUnderTest = dsp.NodeID;

            ICreatorObject[] remoteObjs = (new ArrayList(GetSelectorControlProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (remoteObjs != null && remoteObjs.Length > 0)
            {
                foreach (ICreatorObject remoteObj in remoteObjs)
                {
                    if (remoteObj is ParameterSet)
                    {
                        if ((remoteObj as ParameterSet).ProgrammingIncludesDSP(dsp))
                        {
                            SetDUTResult(true);
                            return true;
                        }
                    }
                    else if (remoteObj is SSelector)
                    {
                        if ((remoteObj as SSelector).OwnerDSP == dsp)
                        {
                            SetDUTResult(true);
                            return true;
                        }
                    }
                    else if (remoteObj is GPRC)
                    {
                        if ((remoteObj as GPRC).OwnerDSP == dsp)
                        {
                            SetDUTResult(true);
                            return true;
                        }
                    }
                    else if (remoteObj is Group)
                    {
                        Group grpRem = remoteObj as Group;
                        if (grpRem.ProgrammingIncludesDSP(dsp))
                        {
                            SetDUTResult(true);
                            return true;
                        }
                    }
                }
            }

            remoteObjs = (new ArrayList(GetVolumeProperty().GetRemoteOwnerObjects())).ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (remoteObjs != null && remoteObjs.Length > 0)
            {
                foreach (ICreatorObject remoteObj in remoteObjs)
                {
                    if (remoteObj is Group)
                    {
                        if ((remoteObj as Group).ProgrammingIncludesDSP(dsp))
                        {
                            SetDUTResult(true);
                            return true;
                        }
                    }
                    else if (remoteObj is AbstractNode)
                    {
                        if ((remoteObj as AbstractNode).OwnerDSP == dsp)
                        {
                            SetDUTResult(true);
                            return true;
                        }
                    }
                }
            }

            // A definite false is recorded, so later revisits do not read an unset result.
            SetDUTResult(false);
            return false;
        }

        public override Boolean CanAddSummitDParameter(ParameterSet pset)
        {
            NodeProperty prop = this.GetSelectorControlProperty(); 
            if (prop == null)
            {
                // A panel without a selector control places no limit.
                return true;
            }
            RemotePanelObject[] rpos = prop.GetRemotePanelObjects();
            if (rpos != null && rpos.Length > 0)
            {
                foreach (RemotePanelObject rpo in rpos)
                {
                    ParameterSet rpPset = rpo.SrcPanelObject as ParameterSet;
                    // A parameter set already on this selector cannot take a SummitD parameter.
                    if (rpPset != null && rpPset == pset)
                    {
                        // Do not allow the SummitD user parameter set to be added from
                        // Technic Selector after it has been administratively allocated.
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Property Getter/Setter
        private TechnicLabels TechnicLabels { get; set; }

        /// <summary>
        /// Returns Technic's ID
        /// </summary>
        public int TechnicID
        {
            get
            {
                object obj = this[PROP_ID];
                // An unset ID is reported as -1.
                return obj != null ? (int)obj : -1;
            }
            set
            {
                if (TechnicID != value)
                    this[PROP_ID] = value;
            }
        }

        /// <summary>
        /// Returns the backlight timeout value in milliseconds. timeout is presented to network as seconds, but in-app as milliseconds
        /// </summary>
        public int LCDBackLightTO
        {
            get
            {
                object obj = this[PROP_LCD_BACKLIGHT_TIMEOUT];
                // The panel stores seconds, but the application uses milliseconds, so 30 becomes
                // 30000. An unset value gives 0.
                return obj != null ? (int)obj * 1000 : 0;
            }
            set
            {
                if(LCDBackLightTO != value)
                    this[PROP_LCD_BACKLIGHT_TIMEOUT] = value / 1000;
            }
        }

        public int Timeout
        {
            get
            {
                object obj = this[PROP_TIMEOUT];
                // As with the backlight timeout, stored seconds are returned as milliseconds, and
                // an unset value gives 0.
                return obj != null ? (int)obj * 1000 : 0;
            }
            set { if(Timeout != value) this[PROP_TIMEOUT] = value / 1000; }
        }

        /// <summary>
        /// The ESP connection is the first bottom port, and this getter assumes that port exists.
        /// </summary>
        public NodePort ESPPort { get { return BottomPorts[0]; } }
        #endregion

        #region Creator Explorer Methods
        public override CreatorTreeNode CreateTreeNode()
        {
            NodeTreeNode node = new NodeTreeNode(this);
            // Add the tree node for the control property
            CreatorTreeNode treeNode = CreateControlPropTreeNode();
            if (treeNode != null)
            {
                node.Nodes.Add(treeNode);
            }
            // Add the tree node for the volume property
            treeNode = CreateVolumePropTreeNode();
            if (treeNode != null)
            {
                node.Nodes.Add(treeNode);
            }
            // Selector and volume get their own tree nodes above, so they are left out of the
            // general property list.
            _propEditor.AddTreeNode(node, GetProperties(),
                delegate(CreatorProperty x) { return x.Name != PROP_SELECTOR_CONTROL && x.Name != PROP_VOLUME; });
            return node;
        }

        public CreatorTreeNode CreateControlPropTreeNode()
        {
            NodeProperty prop = GetSelectorControlProperty();
            if (prop == null)
                return null;

            return prop.CreateTreeNode((AbstractNode)null);
        }

        public CreatorTreeNode CreateVolumePropTreeNode()
        {
            NodeProperty prop = GetVolumeProperty();
            if (prop == null)
                return null;

            return prop.CreateTreeNode((AbstractNode)null);
        }
        #endregion

        #region Firmware Version
        /// <summary>
        /// Returns firmware version string. If firmware version is not set, then returns "unknown"
        /// </summary>
        public string FirmVersion
        {
            get 
            {
                string firmVersion = this[@"firmwareViersion"] as String;
                
                // The key spelling must match the stored property name, so it is left as it
                // stands.
                return firmVersion != null ? firmVersion : "unknown";
            }
            set
            {
                if (value != null)
                    this[@"firmwareViersion"] = value;
            }
        }
        #endregion

        #region NetList support

        public int DummySelectorSet { get; set; }

        public override string GetNetListNodeName()
        {
            return "TECHNIC";
        }

        /// <summary>
        /// Serialize properties to net list format. 
        /// </summary>
        /// <param name="properties">Array list to convert</param>
        /// <returns>string</returns>
        public override string SerializeNetList(CreatorPropertyCollection properties)        
        {            
            String output = GetNetListNodeName();
            /////Param0 {TechnicID}
            String param0 = @"{" + TechnicID + @"}";
            /////Param1 {{"Lab0","Lab1".. "Lab15"}}
            String param1 = @"{";
            param1 += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_LABELS));
            param1 += @"}";
            /////Param2 {Timeout}
            String param2 = @"{" + Timeout + @"}";
            
            // The node line has three brace groups joined by colons, for example
            // TECHNIC={3}:{"A","B"}:{30000}.
            String output1 = param0 + ":" + param1 + ":" + param2; //Parameters combined!
            
            
            output = output + "=" + output1; //Param0+Param1+Param2 are appended to properties list!

            return output;
        }

        /// <summary>
        /// Serialize the given property info to net list format. 
        /// </summary>
        /// <param name="property">Property to convert</param>
        /// <param name="val"></param>
        /// <returns>string</returns>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return "";

            //create new string builder
            String str = "";

            //Check if given property is lock
            if (property.Name == PROP_LOCK && NetworkNode!=null)
            {
                //LOCKPUI{TECHNIC,LinkNumber,TechnicID,BoolLockValue}
                //create new string builder
                str = GetNetListNodeName() + "," + NetworkNode.NetlistID + "," + this.TechnicID + ",";

                //Serialize Property value to net list format and append into the string builder
                str += SerializePropertyValueToNetList(property, val);
                // This writes LOCKPUI{TECHNIC,link,ID,value}.
                str = "LOCKPUI{" + str + "}"; //Param0+Param1+Param2 are appended to properties list!
            }
            //check if selector is changed
            else if (property.Name == PROP_SELECTOR && NetworkNode != null)
            {
                //CHANGEPUI{TECHNIC,LinkNumber,TechnicID,Mode, PSetIndex} - the last paramater for the preset selector index -
                //in the new relase Selector will have another properties for the channel selection, so
                //the mode have to be set to "1" that ESP and module will know that the index is for the preset selection
                //and not for channel selection! For switches in future "2" will set on the mode parameter
                if(!IDEForm.Instance.LockedSendChangePUI)
                {
                    // Mode 1 marks the index as a preset selection, not a channel selection.
                    str = GetNetListNodeName() + "," + NetworkNode.NetlistID + "," + this.TechnicID + ",1,";
                    //Serialize Property value to net list format and append into the string builder
                    str += SerializePropertyValueToNetList(property, val);
                    str = "CHANGEPUI{" + str + "}"; //Param0+Param1+Param2 are appended to properties list!
                }
            }
            else
                str = base.SerializeNetList(property, val);

            return str;
        }

        /// <summary>
        /// Converts object val to string on property property. Note that the object val should be of same type as property
        /// </summary>
        /// <param name="property"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return "";

            //Get property name
            string propName = property.Name;

            //create new string builder
            String str = "";

            //Check if property is labels
            if (propName == PROP_LABELS)
            {
                //{"Lab0","Lab1","Lab2",Lab15"}
                str = SerializeLabelsToNetListString((string)val);
            }
            else
                str = base.SerializePropertyValueToNetList(property, val);

            return str;
        }

        private String SerializeLabelsToNetListString(String val)
        {
            if (val == null)
                return "";
            //create new string builder
            String str = "";

            // Each label becomes a quoted item, so the string A,B is sent as "A","B".
            String[] labels = val.Split(new char[] { ',' });
            for (int i = 0; i < labels.Length; i++)
            {
                if (i > 0)
                    str += ",";
                // Commas inside a label are stored as "$comma$", because the label list itself is
                // comma-separated. They are restored here before quoting, so "A$comma$B" is sent
                // as "A,B".
                labels[i] = labels[i].Replace("$comma$", ",");
                str += "\"" + StringUtil.EscapeDoubleQuote(labels[i]) + "\"";
            }
            return str;
        }

        /// <summary>
        /// TRIGGER, ACTION, LINKTABLE net list serialization for CC16
        /// </summary>
        /// <param name="ownerDSP"></param>
        /// <param name="linkNumber"></param>
        /// <returns></returns>
        public String[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDSP, int linkNumber)
        {
            //Create String Builder for String builder
            StringBuilder sbTrigger = new StringBuilder();
            StringBuilder sbAction = new StringBuilder();
            StringBuilder sbLinktable = new StringBuilder();

            //Switch to fade and offatmin value
            Boolean fade = false, offatmin = false;
            int action = 0;
            int cc16Action = 0;
            ParameterSet ciPset = null;
            // Link numbers from 2001 to 2999 select a project parameter set by position, so 2001
            // is the first set and 2005 is the fifth (index 4). Any other link number leaves
            // ciPset null, and the tables are then built from the panel's live links rather than
            // from a snapshot.
            if(linkNumber > 2000 && linkNumber < 3000)
                ciPset = IDEForm.Instance.ProjectParamSets[linkNumber-2001];

            CreatorProperty selCtrlProp = GetSelectorControlProperty();
            // In snapshot mode the sources come from the snapshot, not from the live links.
            var srcRemObjAL = ciPset != null ? new ArrayList(ciPset.GetSnapshotSrcRemoteOwnerObjects(selCtrlProp)) : new ArrayList(selCtrlProp.GetRemoteOwnerObjects());

            ICreatorObject[] srcRemObjs = srcRemObjAL.ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (srcRemObjs != null && srcRemObjs.Length > 0)
            {
                //Loop from 0 to SrcRemoteArray.Length
                cc16Action = 0;
                foreach (ICreatorObject srcRemObj in srcRemObjs)
                {
                    if (srcRemObj is ParameterSet) //CC16 block for obtaining ParameterSet object as its source object
                    {
                        ParameterSet pset = srcRemObj as ParameterSet;

                        // Parameter sets are written only for the processor that holds them.
                        if (ownerDSP.PSetList.Contains(pset))
                        {
                            RemotePanelObject[] prpos = ciPset != null ? ciPset.GetSnapshotRemotePanelObjects(srcRemObj as PanelObject, selCtrlProp) : selCtrlProp.GetRemotePanelObjects(srcRemObj as PanelObject);

                            // A set with no link in this context is skipped, and no counter is
                            // advanced.
                            if (prpos.Length== 0)
                                continue;

                            // Two counters run here. action numbers only the selector ("S")
                            // entries and is written into the trigger parameters. cc16Action
                            // numbers every entry, selector and volume alike, and keeps the entry
                            // IDs unique.
                            action++;
                            cc16Action++;
                            //Create net list parameters as a String Builder object
                            string netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",S," + action;

                            //Variable for saving TRIGGER output in a String Builder object
                            string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                            string output1 = GetNetListNodeName() + @"{" + netListParams + @"}";

                            sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                            // The link table entry is the first link's own serialized assignment.
                            string appOut = prpos[0].SerializeNetList();
                            int telIndex = 1; // this part is getter/setter
                            string netListTelId = netListPsetId + "_" + telIndex;
                            string paramNodeAppSet = appOut;
                            sbLinktable.Append(netListTelId + @"=" + paramNodeAppSet + @";" + Environment.NewLine);

                            string netListFunId = netListPsetId;
                            string netListParam = @"{" + netListTelId + @"}";
                            sbAction.Append(netListFunId + @"=" + netListParam + @";" + Environment.NewLine);
                        }
                    }
                    else if (srcRemObj is SSelector) //CC16 block for obtaining SSelector object as its source object
                    {
                        SSelector ssel = srcRemObj as SSelector;

                        for (int inChannel = 1; inChannel <= ssel.ChannelCount; inChannel++)
                        {
                            action++;
                            cc16Action++;
                            //Create net list parameters as a String Builder object
                            string netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",S," + action;

                            //Variable for saving TRIGGER output in a String Builder object
                            string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                            string output1 = GetNetListNodeName() + @"{" + netListParams + @"}";

                            // The trigger is written when either the selector's processor or this
                            // panel's processor is the one being serialized. The link table and
                            // action lines are written only when the selector itself lives on that
                            // processor, because that processor carries out the parameter change.
                            if (ssel.OwnerDSP == ownerDSP || OwnerDSP == ownerDSP)
                                sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                            if (ssel.OwnerDSP == ownerDSP)
                            {
                                CreatorProperty tmpProp = ssel.GetProperty("selector");
                                string serSel = ssel.SerializeNetList(tmpProp, null);

                                int telIndex = 1;
                                string netListTelId = netListPsetId + "_" + telIndex;

                                // Each selector channel gets its own entry, which sets the remote
                                // selector to that channel's one-based number. A selector with 4
                                // channels therefore adds 4 trigger entries, numbered 1 to 4.
                                string netListSelPara = serSel + @"=" + inChannel;
                                string paramNodeAppSet = ssel.GetNetListParamNodeName() + @"{" + netListSelPara + @"}";
                                sbLinktable.Append(netListTelId + @"=" + paramNodeAppSet + @";" + Environment.NewLine);

                                string netListFunId = netListPsetId;
                                string netListParam = @"{" + netListTelId + @"}";
                                sbAction.Append(netListFunId + @"=" + netListParam + @";" + Environment.NewLine);
                            }
                        }
                    }
                    else if (srcRemObj is GPRC) //CC16 block for obtaining GPRC object as its source object
                    {
                        GPRC gprc = srcRemObj as GPRC;

                        int bgmCount = (int)gprc["bgmCount"];
                        // The loop runs from 0 to bgmCount inclusive, so it writes bgmCount + 1
                        // entries. Entry 0 sets the source to none, so with bgmCount 3 it writes
                        // entries for 0, 1, 2 and 3.
                        for (int bgmIndex = 0; bgmIndex <= bgmCount; bgmIndex++)
                        {
                            action++;
                            cc16Action++;
                            //Create net list parameters as a String Builder object
                            string netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",S," + action;

                            //Variable for saving TRIGGER output in a String Builder object
                            string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                            string output1 = GetNetListNodeName() + @"{" + netListParams + @"}";

                            if (gprc.OwnerDSP == ownerDSP || OwnerDSP == ownerDSP)
                                sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                            if (gprc.OwnerDSP == ownerDSP)
                            {
                                CreatorProperty tmpProp = gprc.GetProperty("bgmSrc");
                                string serSel = gprc.SerializeNetList(tmpProp, null);

                                int telIndex = 1;
                                string netListTelId = netListPsetId + "_" + telIndex;

                                string netListSelPara = serSel + @"=" + bgmIndex;
                                string paramNodeAppSet = gprc.GetNetListParamNodeName() + @"{" + netListSelPara + @"}";
                                sbLinktable.Append(netListTelId + @"=" + paramNodeAppSet + @";" + Environment.NewLine);

                                string netListFunId = netListPsetId;
                                string netListParam = @"{" + netListTelId + @"}";
                                sbAction.Append(netListFunId + @"=" + netListParam + @";" + Environment.NewLine);
                            }
                        }
                    }
                    else if (srcRemObj is Group)
                    {
                        RemotePanelObject[] prpos = ciPset != null ? ciPset.GetSnapshotRemotePanelObjects(srcRemObj as PanelObject, selCtrlProp) : selCtrlProp.GetRemotePanelObjects(srcRemObj as PanelObject);
                        if (prpos.Length == 0)
                            continue;

                        Group grp = prpos[0].SrcPanelObject as Group;
                        // Only selector-type groups produce entries here. The group's base object
                        // supplies the channel count, and each channel becomes a GROUP selector
                        // assignment.
                        if (grp.GroupingType == Group.GroupType.Selector)
                        {
                            SSelector ssel = grp.GetGroupBaseObject() as SSelector;
                            for (int inChannel = 1; inChannel <= ssel.ChannelCount; inChannel++)
                            {
                                action++;
                                cc16Action++;
                                //Create net list parameters as a String Builder object
                                string netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",S," + action;

                                //Variable for saving TRIGGER output in a String Builder object
                                string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                                string output1 = GetNetListNodeName() + @"{" + netListParams + @"}";

                                sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                                string appOut = "GROUP{";
                                appOut += grp.SerializeNetList(grp.GetProperty("selector"), null) + @"=" + inChannel;
                                appOut += @"}";
                                int telIndex = 1;
                                string netListTelId = netListPsetId + "_" + telIndex;
                                string paramNodeAppSet = appOut;
                                sbLinktable.Append(netListTelId + @"=" + paramNodeAppSet + @";" + Environment.NewLine);

                                string netListFunId = netListPsetId;
                                string netListParam = @"{" + netListTelId + @"}";
                                sbAction.Append(netListFunId + @"=" + netListParam + @";" + Environment.NewLine);
                            }
                        }
                    }
                }
            }
            
            // A snapshot can hold panel properties without any selector entry. In that case one
            // bare selector trigger is still written, so the snapshot has an entry for this panel.
            if (ciPset != null && ciPset.GetRemoteProperties(this).Length>0 && action == 0)
            {
                //These rules are to ensure the formatting of snapshot CC16 CCIs when 'lock' is the only CC16 property being programmed.
                RemoteProperty[] rpList = ciPset.GetRemoteProperties(this);
                bool lockOnly = rpList.Length == 1 && rpList[0].Name.Equals(PROP_LOCK);
                // "Basic" programming -- generated in Technic and Group classes
                action++;
                cc16Action++;
                //Create net list parameters as a String Builder object
                string netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",S," + action;

                //Variable for saving TRIGGER output in a String Builder object
                string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                string output1 = GetNetListNodeName() + @"{" + netListParams + @"}";

                sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                string netListFunId = netListPsetId;
                // When lock is the only snapshot property and the target is an ESP or Gonzo, the
                // literal "PLACEHOLDER" is appended instead of an action line. Callers that split
                // or look up these tables have to allow for that marker.
                if(lockOnly && (ownerDSP is ESP || ownerDSP is Gonzo))
                {
                    //Do not generate the ACTION - the block seems to be ignored by ESP/Gonzo anyway.
                    sbAction.Append("PLACEHOLDER");
                }
                else
                    sbAction.Append(netListFunId + @"=" + @";" + Environment.NewLine);
            }

            CreatorProperty srcRemObjsVolProp = GetVolumeProperty();

            var srcRemObjAL1 = ciPset != null ? new ArrayList(ciPset.GetSnapshotSrcRemoteOwnerObjects(srcRemObjsVolProp)) : new ArrayList(srcRemObjsVolProp.GetRemoteOwnerObjects());

            ICreatorObject[] srcRemObjs1 = srcRemObjAL1.ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            if (srcRemObjs1 != null && srcRemObjs1.Length > 0)
            {
                foreach (ICreatorObject srcRemObj in srcRemObjs1)
                {
                    if (srcRemObj is Group) //CC16 block for obtaining Group object as its source object
                    {
                        // Groups are written only for the processor whose group list contains
                        // them.
                        if (ownerDSP.GroupList.Contains(srcRemObj as Group))
                        {
                            RemotePanelObject[] prpos = ciPset != null ? ciPset.GetSnapshotRemotePanelObjects(srcRemObj as PanelObject, srcRemObjsVolProp) : srcRemObjsVolProp.GetRemotePanelObjects(srcRemObj as PanelObject);
                            if (prpos.Length == 0)
                                continue;

                            Group grp = prpos[0].SrcPanelObject as Group;

                            // Mute and combined groups set fade, while fader and combined groups
                            // produce a volume entry. A combined ("Both") group therefore does
                            // both.
                            if (grp.GroupingType == Group.GroupType.Both || grp.GroupingType == Group.GroupType.Mute)
                            {
                                fade = true;
                            }
                            if (grp.GroupingType == Group.GroupType.Both || grp.GroupingType == Group.GroupType.Fader)
                            {
                                cc16Action++;
                                //Create net list parameters as a String Builder object
                                string netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",V,";

                                // new code to add level into operational file
                                var lprop = ciPset != null ? ciPset.GetRemoteProperty(this, PROP_LEVEL) : GetLevelProperty();
                                // In snapshot mode the range comes from the snapshot's stored
                                // level property, not from the live one.
                                double max = (double)lprop.LimitProperty.Max;
                                double min = (double)lprop.LimitProperty.Min;
                                double step = (double)lprop.LimitProperty.Step;
                                var offAtMinProp = this.GetProperty(PROP_OFFATMINIMUMVOLUME);
                                var offAtMin = (bool) offAtMinProp.GetValue() ? "O" : "F";
                                // The volume trigger carries the level range and the
                                // off-at-minimum flag as ":{max,min,step,flag}". For example, max
                                // 0, min -60, step 0.5 with off-at-minimum set gives
                                // ":{0.0,-60.0,0.5,O}". "F" means the flag is cleared.
                                string extraParam = @":{" + max.ToString("0.0") + "," + min.ToString("0.0") +  "," + step.ToString("0.0") + "," + offAtMin + "}";

                                //Variable for saving TRIGGER output in a String Builder object
                                string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                                string output1 = GetNetListNodeName() + @"{" + netListParams + @"}" + extraParam;

                                sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                                string appOut = "GROUP{" + grp.SerializeNetList(grp.GetProperty("level"), null) + "}";
                                int telIndex = 1;
                                string netListTelId = netListPsetId + "_" + telIndex;
                                string paramNodeAppSet = appOut;
                                sbLinktable.Append(netListTelId + @"=" + paramNodeAppSet + @";" + Environment.NewLine);

                                string netListFunId = netListPsetId;
                                string netListParam = @"{" + netListTelId + @"}";
                                sbAction.Append(netListFunId + @"=" + netListParam + @";" + Environment.NewLine);

                                offatmin = true;
                            }
                        }
                    }
                    else if (srcRemObj is AbstractNode) //CC16 block for obtaining AbstractNode object as its source object
                    {
                        var rProps = ciPset != null ? ciPset.GetSnapshotRemoteProperties(srcRemObj as AbstractNode, srcRemObjsVolProp) : srcRemObjsVolProp.GetRemoteProperties((srcRemObj as AbstractNode));

                        // A node with no linked volume properties is skipped.
                        if (rProps.Length == 0)
                            continue;

                        for (int _propIndex = 0; _propIndex < rProps.Length; _propIndex++)
                        {
                            RemoteProperty rProp = rProps[_propIndex];
                            string extraParam = "";
                            string netListParams = "";
                            string appOut = "";

                            //check if rProp is of type mute property
                            if (Regex.IsMatch(rProp.Name, @"^mute[0-9]*$"))
                            {
                                fade = true;
                            }

                            //check if rProp is of type level property
                            if (rProp.Name == PROP_LEVEL)
                            {
                                netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",V,";
                                var lProp = ciPset != null ? ciPset.GetRemoteProperty(this, PROP_LEVEL) : GetLevelProperty();

                                double max = (double)rProp.LimitProperty.Max;
                                double min = (double)rProp.LimitProperty.Min;
                                double step = (double)rProp.LimitProperty.Step;
                                // The panel's own level limits, when present, override the remote
                                // parameter's limits. This keeps the range sent to the panel the
                                // same as the range shown in the editor.
                                if (lProp != null)
                                {
                                    max = (double)lProp.LimitProperty.Max;
                                    min = (double)lProp.LimitProperty.Min;
                                    step = (double)lProp.LimitProperty.Step;
                                }
                                var offAtMinProp = this.GetProperty(PROP_OFFATMINIMUMVOLUME);
                                var offAtMin = (bool)offAtMinProp.GetValue() ? "O" : "F";
                                extraParam = @":{" + max.ToString("0.0") + "," + min.ToString("0.0") + "," + step.ToString("0.0") + "," + offAtMin + "}";
                                //create net list node parameters string builder

                                appOut = rProp.SrcProperty.OwnerNode.GetNetListParamNodeName() + @"{" + rProp.SrcProperty.OwnerNode.SerializeNetList(rProp, null) + @"}";

                                offatmin = true;
                                cc16Action++;
                                //Variable for saving TRIGGER output in a String Builder object
                                string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                                string output1 = GetNetListNodeName() + @"{" + netListParams + @"}" + extraParam;

                                if (rProp.SrcProperty.OwnerNode.OwnerDSP == ownerDSP || OwnerDSP == ownerDSP)
                                    sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                                // As with the selector, the trigger goes out when either processor
                                // matches, but the link and action entries go out only on the
                                // processor that owns the parameter.
                                if (rProp.SrcProperty.OwnerNode.OwnerDSP == ownerDSP)
                                {
                                    int telIndex = 1;
                                    string netListTelId = netListPsetId + "_" + telIndex;
                                    string paramNodeAppSet = appOut;
                                    sbLinktable.Append(netListTelId + @"=" + paramNodeAppSet + @";" + Environment.NewLine);

                                    string netListFunId = netListPsetId;
                                    string netListParam = @"{" + netListTelId + @"}";
                                    sbAction.Append(netListFunId + @"=" + netListParam + @";" + Environment.NewLine);
                                }
                            }
                        }
                    }
                }
            }

            {
                if (ciPset != null && ciPset.GetRemoteProperties(this).Length > 0)
                {
                    //These rules are to ensure the formatting of snapshot CC16 CCIs when 'lock' is the only CC16 property being programmed.
                    RemoteProperty[] rpList = ciPset.GetRemoteProperties(this);
                    bool lockOnly = rpList.Length == 1 && rpList[0].Name.Equals(PROP_LOCK);

                    // This lock verification is NOT in Group/CC16 because it would have to check multiple CC16s in the same group - CHECK - already done
                    if (!offatmin)
                    {
                        NodeProperty nprop = GetLevelProperty();
                        // The range comes from the live level property, even in snapshot mode.
                        double max = (double)nprop.LimitProperty.Max;
                        double min = (double)nprop.LimitProperty.Min;
                        double step = (double)nprop.LimitProperty.Step;
                        string extraParam = @":{" + max.ToString("0.0") + "," + min.ToString("0.0") + "," + step.ToString("0.0") + "}";
                        cc16Action++;

                        string netListParams = this.NetworkNode.NetlistID + "," + TechnicID + @",V,";
                        //Variable for saving TRIGGER output in a String Builder object
                        string netListPsetId = GetNetListID() + "_" + linkNumber.ToString("0000") + cc16Action.ToString("00");

                        string output1 = GetNetListNodeName() + @"{" + netListParams + @"}" + extraParam;

                        sbTrigger.Append(netListPsetId + @"=" + output1 + @";" + Environment.NewLine);

                        string netListFunId = netListPsetId;
                        if (lockOnly && (ownerDSP is ESP || ownerDSP is Gonzo))
                        {
                            // never generate the CC16 action because ESP ignores it (and CC16 'Lock' is ignored by TPML anyway).
                            sbAction.Append("PLACEHOLDER");
                        }
                        else
                            sbAction.Append(netListFunId + @"=" + @";" + Environment.NewLine);
                    }
                }
                // return string array with trigger, linktable, actions
                return new String[]{sbTrigger.ToString(), sbLinktable.ToString(), sbAction.ToString()};
            }
        }

        #endregion NetList Support

        #region IAddLimitPropertyTree
        VolumePropertyTreeNode CreatorPropertyTreeNode.IAddLimitPropertyTree.MakeVolumePropertyTreeNode(CreatorProperty ownerProperty, object remoteObject)
        {
            return _propEditor.MakeVolumePropertyTreeNode(ownerProperty, remoteObject);
        }

        bool IEditableVolumeLimit.GetIsFromGonzo(CreatorProperty ownerProperty, IVolumeLimit volumeLimit)
        {
            // The Gonzo origin is taken from the limit itself.
            return volumeLimit.ComputeIsFromGonzo();
        }

        bool IEditableVolumeLimit.HideScaledValues(CreatorProperty ownerProperty)
        {
            // Scaled values are always shown for this panel.
            return false;
        }
        #endregion

        #region IDoubleClickSubnodes
        /// <summary>
        /// Only the selector control's child entries can be double-clicked and reordered.
        /// </summary>
        private bool IsDoubleClickProperty(CreatorProperty ownerProperty) { return ownerProperty.Name == PROP_SELECTOR_CONTROL; }
        bool CreatorPropertyTreeNode.IDoubleClickSubnodes.IsDoubleClick(CreatorProperty ownerProperty)
        {
            return IsDoubleClickProperty(ownerProperty);
        }
        bool CreatorPropertyTreeNode.IDoubleClickSubnodes.MovableChildTree(CreatorProperty ownerProperty)
        {
            return IsDoubleClickProperty(ownerProperty);
        }
        #endregion

        #region Readonly Fields
        /// <summary>
        /// Keys whether the level value change is from user interface
        /// </summary>
        private bool _lockRemoteLevelPropertyValueChanged = false;
        /// <summary>
        /// Technic id(1-16)
        /// </summary>
        public static readonly string PROP_ID = @"technicID";
        /// <summary>
        /// Technic volume
        /// </summary>
        public static readonly string PROP_VOLUME = @"volume";
        /// <summary>
        /// Selector control
        /// </summary>
        public static readonly string PROP_SELECTOR_CONTROL = @"selectorControl";
        /// <summary>
        /// Technic level
        /// </summary>
        public static readonly string PROP_LEVEL = @"level";
        /// <summary>
        /// Global parameter for OffAtMinimumVolume
        /// </summary>
        public static readonly string PROP_OFFATMINIMUMVOLUME = @"offAtMinimumVolume";

        /// <summary>
        /// Technic mute
        /// </summary>
        public static readonly string PROP_MUTE = @"mute";
        /// <summary>
        /// Number of selector
        /// </summary>
        public static readonly string PROP_SELECTOR = @"selector";
        /// <summary>
        /// Indicates if the CC-1 is locked
        /// false == unlocked
        /// true == locked
        /// </summary>
        public static readonly string PROP_LOCK = @"lock";
        /// <summary>
        /// Specifies actual labels of Selector Channels
        /// </summary>
        public static readonly string PROP_LABELS = @"labels";
        /// <summary>
        /// Indicates the timeout of Control Panel
        /// </summary>
        //the lock timeout on the control panel
        public static readonly string PROP_TIMEOUT = @"timeout";
        //the backlight timeout on the control panel
        public static readonly string PROP_LCD_BACKLIGHT_TIMEOUT = @"lcdBacklightTO";
        /// <summary>
        /// Label of selector
        /// </summary>
        public static readonly string PROP_SELECTOR_LABEL = @"selectorLabel";
        /// <summary>
        /// Max number of control Line to assign. Note: Changed to 32 from 16 - Max Selector Count (move to somwhere else?)
        /// </summary>
        public static readonly int CONTROL_MAX_ASSIGN = 32;

        #endregion

        /// <summary>
        /// Levels are assumed to go no lower than -60.
        /// </summary>
        public static readonly double LEVEL_MIN_VALUE = -60;

        /// <summary>The panel is reached over TCP, as the other networked controllers are.</summary>
        public override DeviceCommunicator CreateCommunicator()
        {
            return new Norvivex.Creator.Net.TCP.TcpCommunicator(this);
        }
	}
}
