using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using IDE.Menus;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public class AMM : VariableNode
    {
        #region Properties
        /// <summary>
        /// Mute-group choices for each input channel. None is 0 and GrN has the value N, so casting
        /// a choice to int gives the group number that is appended to the groupMuteState property
        /// name, e.g. Gr2 maps to groupMuteState2.
        /// </summary>
        public enum AmmMuteGroupOptions
        {
            None, Gr1, Gr2, Gr3, Gr4, Gr5, Gr6, Gr7, Gr8, Gr9, Gr10,
            Gr11, Gr12, Gr13, Gr14, Gr15, Gr16, Gr17, Gr18, Gr19, Gr20,
            Gr21, Gr22, Gr23, Gr24, Gr25, Gr26, Gr27, Gr28, Gr29, Gr30, Gr31, Gr32
        };

        /// <summary>
        /// Per-channel priority. Values run from 0 to 4 in memory, but the net list stores them
        /// shifted up by one, so Priority1 is written as "1".
        /// </summary>
        public enum AmmPriorityOptions
        {
            Priority1, Priority2, Priority3, Priority4, Priority5
        };

        /// <summary>
        /// Link mode of the node. Its integer value is what the net list stores, and it decides
        /// which reserved ports are shown, whether the body gets an extra 12 units of height and
        /// which nodes FindLinkedAmms returns.
        /// </summary>
        public enum AmmLinkType
        {
            Standalone,
            Master,
            Slave,
            CRR,
        };

        /// <summary>
        /// Left ports 0 to 2 are reserved link ports and channel inputs start at left index 3; on
        /// the right, index 0 is the main output, index 1 is the Sum/Chain port and direct outputs
        /// start at index 2.
        /// </summary>
        public const int ReservedLeftPorts = 3;
        public const int ReservedRightPorts = 2;
        /// <summary>
        /// Upper bound for channels, for the cloned direct-out label properties built in
        /// MakeProperties, and for the group indexes swept when the link id changes.
        /// </summary>
        public const int MaxChannels = 32;
        /// <summary>
        /// Port label text that the CRR searches look for on a node's left input and that
        /// UpdateSumChainPortConfiguration puts on right port 1 for a Master.
        /// </summary>
        public const string PortSum = "Sum";
        public const string PortChain = "Chain";
        public const string PropAttack = "attack";
        public const string PropBypassAll = "bypassAll";
        public const string PropChannelCount = "channelCount";
        public const string PropDecay = "decay";
        public const string PropDirectOuts = "directOuts";
        public const string PropHold = "hold";
        public const string PropInputBypass = "inputBypass";
        public const string PropInputLabel = "inputLabel";
        public const string PropInputLevel = "inputLevel";
        public const string PropInputMute = "inputMute";
        /// <summary>
        /// Property names ending in a 1-based channel or group number are built by appending that
        /// number to these prefixes, e.g. "inputMute" + 3 gives "inputMute3".
        /// </summary>
        public const string PropInputMuteGroup = "muteGroup";
        public const string PropGroupMuteState = "groupMuteState";
        public const string PropInputPriority = "inputPriority";
        public const string PropInputRmsAvg = "inputRmsAvg";
        public const string PropLinkType = "ammLinkType";
        public const string PropLinkId = "ammLinkId";
        public const string PropOutputLabel = "outName";
        public const string PropOutputLevel = "outputLevel";
        public const string PropOutputMute = "outputMute";
        public const string PropOutputRmsAvg = "outputRmsAvg";
        public const string PropOutputSlope = "outputSlope";
        public const string PropConnectedNodeId = "connectedNodeId";
        /// <summary>
        /// Prefix for default input labels and display names of generated channel properties, e.g.
        /// channel 5 gets the label "Mic 5" and a gain entry shown as "Mic 5 Gain".
        /// </summary>
        public const string DEFAULT_LABEL_HEADER = "Mic ";

        /// <summary>
        /// Shared by every instance and used only by Paint to draw the link-state letter and link
        /// id.
        /// </summary>
        private static readonly SolidBrush BlackBrush = new SolidBrush(Color.Black);
        private static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
        #endregion

        #region Constructors
        /// <summary>
        /// Timers cannot take this node, and input label properties map onto left ports shifted by
        /// the three reserved ports, so "inputLabel1" belongs to left port 3.
        /// </summary>
        public AMM() : base()
        {
            AllowAddToTimer = false;

            this.LeftPropNamePrefix = PropInputLabel;
            this.LeftPropNamePortOffset = ReservedLeftPorts;

            this.RightPropNamePrefix = PropOutputLabel;
        }

        /// <summary>
        /// Gets the nodes related to labels.
        /// </summary>
        protected override List<AbstractNode> GetRelatedNodes_Labels(GraphDoc graphDoc)
        {
            // Label-related nodes are looked up through AutoMicMix and not through this class.
            return AutoMicMix.RelatedNodes_Labels(graphDoc);
        }
        #endregion

        #region Class Members
        /// <summary>
        /// Snapshots of logic links keyed by port label text, written by BackupLogicLinks and read
        /// and cleared by RestoreLogicLinks; they are empty between those two calls.
        /// </summary>
        private Dictionary<string, List<LogicIOInfo>> TopPortInfo = new Dictionary<string, List<LogicIOInfo>>();
        private Dictionary<string, List<LogicIOInfo>> BottomPortInfo = new Dictionary<string, List<LogicIOInfo>>();

        /// <summary>
        /// Holds what is needed to rebuild one logic link after the ports are rebuilt: both end
        /// labels, both owning nodes, and a shallow copy of the link that can be reattached to new
        /// ports.
        /// </summary>
        public class LogicIOInfo
        {
            public string FromPortLabel { get; set; }
            public AbstractNode FromParentNode { get; set; }
            public string ToPortLabel { get; set; }
            public AbstractNode ToParentNode { get; set; }
            public GraphLink Link { get; set; }
        }
        #endregion

        #region Inherited
        /// <summary>
        /// Reads the "channelCount" property and gives 0 when the property is absent. The setter
        /// changes nothing when the property is missing.
        /// </summary>
        public int ChannelCount
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropChannelCount, out prop))
                {
                    return Convert.ToInt32(prop.Value);
                }
                return 0;
            }
            set
            {
                // Change numbers of channels.
                CreatorProperty prop;
                if (TryGetProperty(PropChannelCount, out prop))
                {
                    prop.Value = value;
                    // One extra trigger and action beyond the channel count, e.g. 8 channels give
                    // TriggerCount 9 and ActionCount 9.
                    this.TriggerCount = value + 1;
                    this.ActionCount = value + 1;

                    // Port visibility, body width and the forced bounds are recomputed in that
                    // order, because width and bounds rely on which ports are visible.
                    InitializePortVisibility();
                    CalculateWidthForLogicVisibility();
                    SyncSizeForcibly();
                }
            }
        }

        /// <summary>
        /// False when the "directOuts" property is absent; the setter only stores the value, and
        /// EnableDirectOuts handles the port layout that goes with it.
        /// </summary>
        public bool HasDirectOuts
        {
            get
            {
                CreatorProperty prop;
                return TryGetProperty(PropDirectOuts, out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropDirectOuts, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Gets linkType.
        /// </summary>
        public AmmLinkType LinkType
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLinkType, out prop))
                {
                    // The stored value is cast straight to the enum, so it must already hold an
                    // AmmLinkType and not, for example, a string.
                    return (AmmLinkType)prop.Value;
                }
                return AmmLinkType.Standalone;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLinkType, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Gets linkId.
        /// </summary>
        public string LinkId
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLinkId, out prop))
                {
                    // In Master/Slave mode the id is a whole number such as "2", with "0" meaning
                    // no link; in CRR mode UpdateLinkIdInCRRMode writes a "group-room" value such
                    // as "7-1".
                    return prop.Value.ToString();
                }
                return string.Empty;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLinkId, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Set to true only for the length of Port_OnLinkRemoved, so that searches made while a
        /// link is being removed (FindAmmsConnectedToAudioRouteRx) leave this node out.
        /// </summary>
        public bool IsLinkRemoved
        {
            get;
            private set;
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            // When an editor form is open, its meter, input mode, link-type and link-id controls
            // are refreshed to match the new online state.
            var form = this.NodeForm as AMMForm;
            if (form != null)
            {
                form.UpdateLevelMeter();
                form.UpdateInputModeControls();
                form.UpdateLinkTypeDropDown();
                form.UpdateLinkIdDropDown();
            }
            // While online, direct outputs and link type are read-only; both properties must exist
            // here, since GetProperty's result is used without a null check.
            GetProperty(PropDirectOuts).ReadOnly = online;
            GetProperty(PropLinkType).ReadOnly = online;

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
        }

        public override void UpdatePortShape()
        {
            // Right port 0 reflects the output mute, and when direct outputs are on, direct out i
            // at right index i+2 reflects "inputMute" i+1, e.g. channel 1 is shown on right port
            // 2.
            ChangePortMute(PortAlign.RIGHT, 0, (bool)this[PropOutputMute]);

            if (this.HasDirectOuts)
            {
                for (int i = 0; i < ChannelCount; ++i)
                {
                    ChangePortMute(PortAlign.RIGHT, i + ReservedRightPorts, (bool)this[PropInputMute + (i + 1)]);
                }
            }
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new AMMForm(this);
        }
        protected override void InitializeSubNode()
        {
            // The trigger prefix is set before base.InitializeSubNode runs so that later display
            // names such as "Mute Active 1" use it.
            this.TriggerPropertyPrefix = "Mute";
            base.InitializeSubNode();

            this.InitializePortVisibility();
            // Removing the handler before adding it keeps exactly one subscription if
            // InitializeSubNode runs more than once on the same node.
            this.LogicVisibilityChanged -= OnLogicVisibilityChanged;
            this.LogicVisibilityChanged += OnLogicVisibilityChanged;

            // When the node belongs to a DSP that is not an InfernoEsp and debug mode is off, the
            // link-type property is hidden from the property grid.
            if (OwnerDSP != null && !(OwnerDSP as InfernoEsp != null)
                && !AppMain.DebugMode
                && TryGetProperty(PropLinkType, out CreatorProperty linkType))
            {
                linkType.Browsable = false;
            }

            // Port spacing follows the stored link type so a loaded node starts with the right
            // reserved-port layout.
            SetBasePortSpacing(LinkType);
        }

        /// <summary>
        /// Sets every channel's mute group, from 1 to ChannelCount, back to None.
        /// </summary>
        private void ResetMuteGroupProperty()
        {
            for (int i = 1; i <= this.ChannelCount; ++i)
            {
                string muteGroup = PropInputMuteGroup + i;
                this.GetProperty(muteGroup).SetValue(AmmMuteGroupOptions.None);
            }
        }

        /// <summary>
        /// Returns this node first and then, without repeats, the nodes that share mute groups with
        /// it: Master/Slave nodes with the same link id, or CRR-mode nodes behind combined CRRs. A
        /// Standalone node gives a list holding only itself.
        /// </summary>
        public List<AMM> FindLinkedAmms()
        {
            List<AMM> amms = new List<AMM>();
            amms.Add(this);

            if (LinkType == AmmLinkType.Master || LinkType == AmmLinkType.Slave)
            {
                // FindAmmOfSameLinkId with includeThis false never returns this node, and the
                // Contains filter also skips any node already added.
                amms.AddRange(FindAmmOfSameLinkId(this, false).Where(amm => !amms.Contains(amm)));
            }
            else if (LinkType == AmmLinkType.CRR)
            {
                amms.AddRange(FindAmmsCombineCrrsSameLinkPort(this).Where(amm => !amms.Contains(amm)));
            }

            return amms;
        }

        /// <summary>
        /// Find all same-type AMMs that are combined with each other within given AMM's combine rooms.
        /// (i.e. They are AMMs that are located behind CRRs which are combined with each other.)
        /// </summary>
        /// <param name="targetAmm">The reference AMM.</param>
        /// <returns>A list contains AMMs that belongs to the same combine rooms.</returns>
        public List<AMM> FindAmmsCombineCrrsSameLinkPort(AMM targetAmm)
        {
            // Stays empty when no CRR feeds the target's Sum input.
            List<AMM> amms = new List<AMM>();

            // AMM may link to CRR directly or through AudioRouteTx(behind CrrToSspCondenser).
            Tuple<CRR, string> sumPortConnection = FindCrrConnectedToSumInPort(targetAmm);
            var connectedCrr = sumPortConnection.Item1;

            if (connectedCrr != null)
            {
                List<CRR> combinedCrrs = connectedCrr.GetCombinedCrrs();
                // The CRR's link-port label is reused on every combined CRR, so only nodes fed
                // from the same-named port of each room are collected; the target itself can be
                // among them.
                amms = FindAmmsConnectedToCrrLinkPort(combinedCrrs, sumPortConnection.Item2);
            }

            return amms;
        }

        /// <summary>
        /// Find all AMMs which are located behind crrs and connecting on given port.
        /// </summary>
        /// <param name="crrs">The CRR nodes to find.</param>
        /// <param name="linkPortLabel">Name of port where AMM is connected.</param>
        /// <returns>AMMs connects to given ports of given CRRs.</returns>
        public List<AMM> FindAmmsConnectedToCrrLinkPort(List<CRR> crrs, string linkPortLabel)
        {
            List<AMM> connectedAmms = new List<AMM>();

            foreach (var crr in crrs)
            {
                // Only the first right port whose label equals the link-port label is followed; a
                // CRR without such a port is skipped.
                var linkPort = crr.GetRightPorts().FirstOrDefault(port => port.Label.Text.Equals(linkPortLabel));
                if (linkPort == null) continue;

                foreach (GraphLink link in linkPort.Links)
                {
                    AbstractNode targetNode = link.ToAbstractNode;
                    NodePort targetPort = link.ToPort as NodePort;

                    // A direct link counts only when it ends on the node's Sum input and that node
                    // is in CRR mode.
                    if (targetNode is AMM && targetPort.Label.Text.Equals(PortSum))
                    {
                        var amm = targetNode as AMM;
                        if (amm.LinkType == AmmLinkType.CRR)
                        {
                            connectedAmms.Add(amm);
                        }
                    }
                    else if (targetNode is AudioRouteRx)
                    {
                        // When the CRR port feeds an AudioRouteRx, the search continues from the
                        // Tx nodes paired with it to the nodes they feed.
                        var rxNode = targetNode as AudioRouteRx;
                        connectedAmms.AddRange(FindAmmsConnectedToAudioRouteRx(rxNode));
                    }
                }
            }

            return connectedAmms;
        }

        /// <summary>
        /// Find AMM Nodes that connected to given AudioRouteRx.
        /// </summary>
        /// <param name="rxNode">The AudioRouteRx to find.</param>
        /// <returns>AMM Nodes that connected from AudioRouteRx.</returns>
        public List<AMM> FindAmmsConnectedToAudioRouteRx(AudioRouteRx rxNode)
        {
            List<AMM> connectedAmms = new List<AMM>();

            // For each paired Tx and each of its right ports, only the first link that ends on a
            // node's Sum input is used.
            foreach (var tx in rxNode.GetPeerTxes())
            {
                foreach (var txRightPort in tx.GetRightPorts())
                {
                    var txLink = txRightPort.Links.OfType<GraphLink>().FirstOrDefault(link => link.ToAbstractNode is AMM && link.ToNodePort.Label.Text.Equals(PortSum));
                    if (txLink != null)
                    {
                        var amm = txLink.ToAbstractNode as AMM;
                        // Nodes in the middle of link removal are left out, so a node losing its
                        // link no longer counts as part of the combined rooms.
                        if (amm != null && amm.LinkType == AmmLinkType.CRR && !amm.IsLinkRemoved)
                        {
                            connectedAmms.Add(amm);
                        }
                    }
                }
            }
            return connectedAmms;
        }

        public Tuple<CRR, string> FindCrrConnectedToSumInPort(AMM amm)
        {
            // The Sum input is found by label on the node's left ports; without one the result is
            // a pair of nulls.
            var sumPort = amm.LeftPorts.FirstOrDefault(port => port.Label.Text.Equals(PortSum));
            if (sumPort == null)
            {
                return new Tuple<CRR, string>(null, null);
            }

            foreach (var link in sumPort.Links)
            {
                GraphLink graphLink = (GraphLink)link;
                // Links whose source is not a NodePort are skipped, because the port label check
                // below needs one.
                if (!(graphLink.FromPort is NodePort))
                {
                    continue;
                }

                AbstractNode fromNode = graphLink.FromAbstractNode;
                var fromPort = graphLink.FromNodePort;
                if (fromNode is CRR)
                {
                    CRR crr = fromNode as CRR;

                    // A CRR only counts when the source port's label is one of
                    // CRR.PortLabelsOfCrrLinked; otherwise the next link is tried.
                    string linkPortLabel = CRR.PortLabelsOfCrrLinked.FirstOrDefault(label => label.Equals(fromPort.Label.Text));
                    if (crr == null || string.IsNullOrEmpty(linkPortLabel))
                    {
                        continue;
                    }

                    return new Tuple<CRR, string>(crr, linkPortLabel);
                }
                else if (fromNode is AudioRouteTx)
                {
                    // The first link from an AudioRouteTx decides the result, even if that route
                    // leads to no CRR, in which case nulls come back.
                    if (fromNode is AudioRouteTx txNode)
                    {
                        return FindCrrConnectedToAudioRouteTx(txNode);
                    }
                }
            }

            return new Tuple<CRR, string>(null, null);
        }

        public Tuple<CRR, string> FindCrrConnectedToAudioRouteTx(AudioRouteTx txNode)
        {
            // Follows the Tx to its paired Rx and looks for the first link coming into any Rx left
            // port from a CRR link port; a Tx without a paired Rx gives nulls.
            AudioRouteRx rxNode = txNode.PeerRx;
            if (rxNode == null)
            {
                return new Tuple<CRR, string>(null, null);
            }

            foreach (var port in rxNode.GetLeftPorts())
            {
                foreach (var link in port.Links)
                {
                    var graphLink = (GraphLink)link;
                    // The pattern match both tests and binds the source port, so links from
                    // non-NodePort sources are skipped.
                    if (graphLink.FromPort is NodePort fromPort)
                    {

                        AbstractNode fromNode = graphLink.FromAbstractNode;
                        if (fromNode is CRR crr)
                        {
                            string linkPortLabel = CRR.PortLabelsOfCrrLinked.FirstOrDefault(label => label.Equals(fromPort.Label.Text));
                            if (crr != null && !string.IsNullOrEmpty(linkPortLabel))
                            {
                                return new Tuple<CRR, string>(crr, linkPortLabel);
                            }
                        }
                    }
                }
            }

            return new Tuple<CRR, string>(null, null);
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // Without a view there is no menu at all.
            if (View == null)
                return null;

            ContextMenu menu = base.CreateContextMenu(fromGraphView);
            // The single menu entry switches direct outputs to the opposite of the current state.
            MenuItemEx setDirectOutsItem = HasDirectOuts
                ? new MenuItemEx("Disable Direct Outputs", SetDisableOfDirectOuts, Shortcut.None)
                : new MenuItemEx("Enable Direct Outputs", SetEnableOfDirectOuts, Shortcut.None);
            menu.MenuItems.Add(setDirectOutsItem);

            // Forbids setting on online state.
            setDirectOutsItem.Enabled = !IDEForm.Instance.IsOnline;

            return menu;
        }

        private void SetEnableOfDirectOuts(object sender, EventArgs args)
        {
            EnableDirectOuts(true);
        }

        private void SetDisableOfDirectOuts(object sender, EventArgs args)
        {
            EnableDirectOuts(false);
        }

        /// <summary>
        /// Does nothing when the state already matches; otherwise it stores the flag, then redoes
        /// port visibility, port mute shapes and bounds so new direct-out ports show at once and
        /// hidden ones lose their links.
        /// </summary>
        private void EnableDirectOuts(bool enabled)
        {
            if (HasDirectOuts == enabled)
            {
                return;
            }
            HasDirectOuts = enabled;

            InitializePortVisibility();
            UpdatePortShape();
            SyncSizeForcibly();
        }

        protected override CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            // Replaces the single direct-out label entry of the template with a fixed set of 32,
            // named "outName3" to "outName34", placed at the end of the list.
            List<CreatorPropertyInfo> allProps = new List<CreatorPropertyInfo>(nodePropertyInfoList);

            // Move the output label of the template back to the end.
            CreatorPropertyInfo template = allProps.First(p => string.Equals(p.Name, PropOutputLabel + 3));
            allProps.Remove(template);

            List<CreatorPropertyInfo> outputLabelProperties = new List<CreatorPropertyInfo>() { template };

            // Insert the properties of additional orders.
            for (int i = 1; i < MaxChannels; ++i)
            {
                // Each clone is renamed from "outName3" to "outName" + (i+3), so i = 1 gives
                // "outName4" and i = 31 gives "outName34".
                CreatorPropertyInfo clone = template.Clone(PropOutputLabel + 3, PropOutputLabel + (2 + i + 1));
                outputLabelProperties.Add(clone);
            }
            for (int i = 0; i < outputLabelProperties.Count; ++i)
            {
                CreatorPropertyInfo outputProperty = outputLabelProperties[i];
                // Entry k (1-based) is shown as "Direct Out k Label", takes "k" as its default
                // value and is shown only for k ≤ ChannelCount; if the channel-count property is
                // not yet present, ChannelCount is 0 and all entries are hidden.
                outputProperty.DisplayName = string.Format("Direct Out {0} Label", i + 1);
                outputProperty.Value = (i + 1).ToString();
                outputProperty.Browsable = i < ChannelCount;
            }

            allProps.AddRange(outputLabelProperties);

            return base.MakeProperties(allProps.ToArray());
        }

        /// <summary>
        /// Copies property values from properties that are connected.
        /// </summary>
        /// <param name="fromCol">The properties to copy from.</param>
        /// <param name="labelCopy">Value whether this is called by label propagation.</param>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            // Copies values from another property set by name, keeping this node's shape settings;
            // a null source does nothing.
            if (fromCol == null) return;

            foreach (CreatorProperty fromProperty in fromCol)
            {
                CreatorProperty toProperty = GetProperty(fromProperty.Name);
                if (toProperty == null) continue;

                // Ignore if to be copied property and not allow to copy label property.
                if (!(toProperty.AllowCopy || (toProperty.Name == PropTriggerLabel && labelCopy))) continue;
                // Link destination ignores nodeID
                if (this.OwnerDSP as ESP != null && toProperty.Name == "nodeID") continue;

                // Resets mute groups that exceed the channel count.
                if (fromProperty.Name.StartsWith(PropInputMuteGroup))
                {
                    // A mute-group value whose number is not below this node's channel count is
                    // set to None on the source property before copying, e.g. with 4 channels a
                    // source Gr4 arrives as None.
                    if ((int)fromProperty.Value >= this.ChannelCount)
                    {
                        fromProperty.SetValue(AmmMuteGroupOptions.None);
                    }
                }

                // Keeps channel-count and direct out enabled state.
                else if (fromProperty.Name.Equals(PropChannelCount)
                    || fromProperty.Name.Equals(PropDirectOuts)
                    || fromProperty.Name.Equals(PropLinkType)
                    || fromProperty.Name.Equals(PropLinkId)
                    || fromProperty.Name.Equals(PropTriggerCount)
                    || fromProperty.Name.Equals(PropActionCount))
                {
                    continue;
                }

                toProperty.CopyFrom(fromProperty);
            }
        }

        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);

            // After the base handler, the only check made here is on link type changes.
            if (args == null || args.Property == null) { return; }

            if (args.Property.Name.Equals(PropLinkType))
            {
                InfernoEsp infernoEsp = OwnerDSP as InfernoEsp;
                // Switching to CRR is cancelled on an InfernoEsp that lacks conference-room-router
                // support; other owners are not checked here.
                if (infernoEsp != null
                    && !infernoEsp.SupportsConferenceRoomRouter
                    && (AmmLinkType)args.NewValue == AmmLinkType.CRR)
                {
                    args.Cancel = true;
                    return;
                }
            }
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null) { return; }

            // When triggerCount or actionCount changes, the state is changed for Trigger or Action
            // node so no need to calling an event in the base class method for those properties
            if (!args.Property.Name.Equals(PropTriggerCount) && !args.Property.Name.Equals(PropActionCount))
            {
                base.OnPropertyValueChanged(sender, args);
            }

            CreatorProperty prop = args.Property;

            if (args.Property.Name.StartsWith(PropInputLabel) || args.Property.Name.StartsWith(PropOutputLabel))
            {
                // Any input or output label change re-trims every port label to fit the body
                // width.
                TrimPortLabels();
            }
            else if (prop.Name.Equals(PropOutputMute))
            {
                // The port shape is redrawn only when the event asks for it.
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }
            }
            else if (prop.Name.Equals(PropChannelCount))
            {
                // Growing or shrinking channels rebuilds ports, so logic links are first
                // snapshotted and detached, the channel properties and port visibility are
                // updated, and then the links are re-attached by label; links whose port label no
                // longer exists are dropped.
                int oldVal = Convert.ToInt32(args.OldValue);
                int newVal = Convert.ToInt32(args.NewValue);

                BackupLogicLinks(true);

                UpdateChannelProperties(oldVal, newVal);
                InitializePortVisibility();

                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();

                RestoreLogicLinks();

                OnResized(EventArgs.Empty);
            }
            else if (prop.Name.Equals(PropDirectOuts) || prop.Name.Equals(PropLinkType))
            {
                // Direct-out and link-type changes both alter which ports are shown and how wide
                // the body is.
                InitializePortVisibility();
                CalculateWidthForLogicVisibility();
                InvalidateViews();

                if (prop.Name.Equals(PropLinkType))
                {
                    var newValue = (AmmLinkType)args.NewValue;

                    // Right port 1 is relabeled for the new mode and its links cleared, since a
                    // Sum link and a Chain link do not carry over between modes.
                    UpdateSumChainPortConfiguration(newValue);
                    var portOfChainOrSum = RightPorts[1];
                    portOfChainOrSum.ClearLinks();

                    // Spacing is reset before the link id is adjusted, so the reserved ports are
                    // laid out for the new mode.
                    SetBasePortSpacing(newValue);

                    if ((AmmLinkType)args.OldValue == AmmLinkType.Master || (AmmLinkType)args.NewValue == AmmLinkType.Master) RightPorts[1].ClearLinks();

                    // Only these transitions adjust the id: from Standalone or CRR to Slave or
                    // Master, a "0" id becomes "1", and from Slave or Master to Standalone it
                    // becomes "0". Master to Slave and the reverse, or CRR to Standalone, leave it
                    // as it is here.
                    if (((AmmLinkType)args.OldValue == AmmLinkType.Standalone || (AmmLinkType)args.OldValue == AmmLinkType.CRR) && (AmmLinkType)args.NewValue == AmmLinkType.Slave)
                        ChangeToSlave();

                    else if (((AmmLinkType)args.OldValue == AmmLinkType.Standalone || (AmmLinkType)args.OldValue == AmmLinkType.CRR) && (AmmLinkType)args.NewValue == AmmLinkType.Master)
                        ChangeToMaster();

                    else if (((AmmLinkType)args.OldValue == AmmLinkType.Slave || (AmmLinkType)args.OldValue == AmmLinkType.Master) && (AmmLinkType)args.NewValue == AmmLinkType.Standalone)
                        ChangeToStandard();

                    // In CRR mode the id is taken from the CRR feeding the Sum input, e.g. "7-1";
                    // with none connected it falls back to "0".
                    if ((AmmLinkType)args.NewValue == AmmLinkType.CRR)
                    {
                        var connectedSumCrr = FindCrrConnectedToSumInPort(this);
                        if (connectedSumCrr.Item1 != null)
                        {
                            UpdateLinkIdInCRRMode(connectedSumCrr.Item1);
                        }
                        else
                        {
                            GetProperty(PropLinkId).SetValue("0");
                        }
                    }



                    // The body height differs between Standalone and the linked modes, so the
                    // bounds are forced to the new size.
                    SyncSizeForcibly();
                }

                IDEForm.Instance.RefreshPropertyGrid();
            }
            else if (args.Property.Name.StartsWith(PropInputMute))
            {
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }

                // The channel suffix is recovered from the property name, e.g. "inputMute3" gives
                // "3", which then names "muteGroup3".
                string idx = args.Property.Name.Replace(PropInputMute, string.Empty);

                object muteGroup = GetProperty(PropInputMuteGroup + idx).GetValue();

                // For a grouped channel, the new mute value is written to groupMuteState N, where
                // N is the group's enum value; that change is then spread by the group-mute-state
                // branch below.
                if (!muteGroup.Equals(AmmMuteGroupOptions.None))
                {
                    var clusteredAmms = FindLinkedAmms();

                    foreach (var amm in clusteredAmms)
                    {
                        SetPropertyValue(PropGroupMuteState + (int)muteGroup, GetPropertyValue(PropInputMute + idx));
                    }
                }
            }
            else if (args.Property.Name.StartsWith(PropInputMuteGroup))
            {
                // Recovers the channel suffix, e.g. "muteGroup3" gives "3".
                string idx = args.Property.Name.Replace(PropInputMuteGroup, "");
                object newGroupVal = args.NewValue;
                object oldGroupVal = args.OldValue;

                var clusteredAmms = FindLinkedAmms();

                // Unassign inputmute to group
                if (newGroupVal.Equals(AmmMuteGroupOptions.None)
                    || !oldGroupVal.Equals(AmmMuteGroupOptions.None))
                {
                    var oldGroupIdx = (int)oldGroupVal;
                    bool isGroupMuteOn = IsGroupMuteOn(oldGroupIdx);

                    foreach (var amm in clusteredAmms)
                    {
                        // Nodes with no state property for that index are skipped, e.g. a None
                        // group (index 0) has no groupMuteState0.
                        if (amm.GetProperty(PropGroupMuteState + oldGroupIdx) != null)
                        {
                            amm.SetPropertyValue(PropGroupMuteState + oldGroupIdx, isGroupMuteOn);
                        }
                    }
                }

                // Assign inputmute to group
                if (!newGroupVal.Equals(AmmMuteGroupOptions.None))
                {
                    var grpIdx = (int)newGroupVal;


                    // The count includes this channel, so at most one match means this channel
                    // alone forms the group and its own mute sets the group state.
                    if (IsFirstMemberInMuteGroup(grpIdx))
                    {
                        foreach (var amm in clusteredAmms)
                        {
                            amm.SetPropertyValue(PropGroupMuteState + grpIdx, IsGroupMuteOn(grpIdx));
                        }
                    }
                    else if (GetProperty(PropInputMute + idx) is CreatorProperty inputMute)
                    {
                        // Joining an existing group makes this input take the group's current
                        // state; online the value is set through the flagged SetValue overload,
                        // offline through SetPropertyValue.
                        if (IDEForm.Instance.IsOnline)
                        {
                            inputMute.SetValue(GetGroupMuteState(grpIdx), false, false, false, true);
                        }
                        else
                        {
                            SetPropertyValue(PropInputMute + idx, GetGroupMuteState(grpIdx));
                        }
                    }

                }
            }
            else if (args.Property.Name.StartsWith(PropGroupMuteState))
            {
                // The group number comes from the property name, e.g. "groupMuteState2" gives 2,
                // and every channel of every linked node assigned to that group takes the new mute
                // value.
                int grpIdx = int.Parse(args.Property.Name.Replace(PropGroupMuteState, ""));

                var clusteredAmms = FindLinkedAmms();
                foreach (var amm in clusteredAmms)
                {
                    for (int i = 0; i < amm.ChannelCount; ++i)
                    {
                        if ((int)amm.GetPropertyValue((PropInputMuteGroup + (i + 1))) == grpIdx)
                        {
                            amm.SetPropertyValue(PropInputMute + (i + 1), args.NewValue);
                        }
                    }
                }
            }
            else if (args.Property.Name.Equals(PropTriggerCount))
            {
                // Trigger states are rebuilt as TriggerCount false entries before the properties
                // and ports are resized.
                this.TriggerStates = new List<bool>(this.TriggerCount);
                for (int i = 0; i < this.TriggerCount; ++i)
                {
                    this.TriggerStates.Add(false);
                }
                int previousTriggerCount = (int)args.OldValue;
                int newTriggerCount = (int)args.NewValue;

                UpdateTriggerProperties(previousTriggerCount, newTriggerCount);
                UpdateTriggerPorts(previousTriggerCount, newTriggerCount);

                // An open form is closed because its controls were built for the old count.
                if (NodeForm != null)
                {
                    NodeForm.Close();
                }
                IDEForm.Instance.DeclareNodeLocked(this);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            else if (args.Property.Name.Equals(PropActionCount))
            {
                int previousActionCount = (int)args.OldValue;
                int newActionCount = (int)args.NewValue;

                // Action properties are added or removed first, then the ports follow.
                UpdateActionProperties(previousActionCount, newActionCount);
                UpdateActionPorts(previousActionCount, newActionCount);

                if (NodeForm != null)
                {
                    NodeForm.Close();
                }
                IDEForm.Instance.DeclareNodeLocked(this);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            else if (args.Property.Name.Equals(PropLinkId))
            {
                // A new id means a new cluster: the mode rules are reapplied and every group state
                // from 1 to 32 is recomputed over the new linked set and pushed to each member
                // that has that state property.
                InvalidateViews();

                if (LinkType == AmmLinkType.Slave)
                {
                    ChangeToSlave();
                }
                else if (LinkType == AmmLinkType.Master)
                {
                    ChangeToMaster();
                }
                else if (LinkType == AmmLinkType.Standalone)
                {
                    ChangeToStandard();
                }

                List<AMM> linkedAmms = FindLinkedAmms();
                for (int groupIdx = 1; groupIdx <= MaxChannels; ++groupIdx)
                {
                    bool isGroupMuteOn = IsGroupMuteOn(groupIdx);
                    foreach (var amm in linkedAmms)
                    {
                        var chainedAmmMuteState = amm.GetProperty(PropGroupMuteState + groupIdx);
                        if (chainedAmmMuteState != null) chainedAmmMuteState.SetValue(isGroupMuteOn);
                    }
                }
            }
            else if (args.Property.Name.Equals(PropTriggerLabel))
            {
                this.SyncSizeForcibly();
            }

            // Every handled change ends by refreshing the link-id drop-down of an open editor
            // form.
            if (NodeForm is AMMForm ammForm)
            {
                ammForm.UpdateLinkIdDropDown();
            }
        }

        /// <summary>
        /// Copies every top and bottom logic link into TopPortInfo/BottomPortInfo keyed by port
        /// label, then detaches and removes the originals. Only the first port with a given label
        /// is stored, and ports with no links add no entry.
        /// </summary>
        private void BackupLogicLinks(bool clearLinks)
        {
            this.TopPortInfo.Clear();
            this.BottomPortInfo.Clear();

            foreach (NodePort port in this.TopPorts)
            {
                List<LogicIOInfo> infoList = new List<LogicIOInfo>();
                GoPortLinkEnumerator links = port.Links;
                foreach (IGoLink item in links)
                {
                    // Links without a destination port are not recorded or removed.
                    if (item.ToPort != null)
                    {
                        var link = (GraphLink)item;
                        // The shallow copy is what RestoreLogicLinks reattaches; the original is
                        // detached from both ports and removed from the document.
                        var shallowLink = link.CreateShallowCopy();
                        infoList.Add(new LogicIOInfo
                        {
                            FromPortLabel = link.FromNodePort.Label != null ? link.FromNodePort.Label.Text : "",
                            FromParentNode = link.FromNodePort.ParentNode,
                            ToPortLabel = link.ToNodePort.Label != null ? link.ToNodePort.Label.Text : "",
                            ToParentNode = link.ToNodePort.ParentNode,
                            Link = shallowLink
                        });

                        // Must break link between ports before removing link.
                        link.FromNodePort = null;
                        link.ToNodePort = null;
                        link.Remove();
                    }
                }

                if (!this.TopPortInfo.ContainsKey(port.Label.Text) && 0 < infoList.Count)
                {
                    this.TopPortInfo[port.Label.Text] = infoList;
                    // With clearLinks true, anything still on the port after the copies is cleared
                    // too.
                    if (clearLinks) port.ClearLinks();
                }
            }

            foreach (NodePort port in this.BottomPorts)
            {
                List<LogicIOInfo> infoList = new List<LogicIOInfo>();
                GoPortLinkEnumerator links = port.Links;
                foreach (IGoLink item in links)
                {
                    if (item.ToPort != null)
                    {
                        var link = (GraphLink)item;
                        var shallowLink = link.CreateShallowCopy();
                        infoList.Add(new LogicIOInfo
                        {
                            FromPortLabel = link.FromNodePort.Label != null ? link.FromNodePort.Label.Text : "",
                            FromParentNode = link.FromNodePort.ParentNode,
                            ToPortLabel = link.ToNodePort.Label != null ? link.ToNodePort.Label.Text : "",
                            ToParentNode = link.ToNodePort.ParentNode,
                            Link = shallowLink
                        });

                        // Must break link between ports before removing link.
                        link.FromNodePort = null;
                        link.ToNodePort = null;
                        link.Remove();
                    }
                }

                if (!this.BottomPortInfo.ContainsKey(port.Label.Text) && 0 < infoList.Count)
                {
                    this.BottomPortInfo[port.Label.Text] = infoList;
                    if (clearLinks) port.ClearLinks();
                }
            }
        }

        /// <summary>
        /// Reattaches each saved link to the port now carrying the saved label, on this node and on
        /// the other end's node; links whose other node is no longer found by ID, or whose label is
        /// missing, are dropped. Both snapshots are cleared at the end.
        /// </summary>
        public void RestoreLogicLinks()
        {
            foreach (NodePort port in this.TopPorts)
            {
                if (this.TopPortInfo.ContainsKey(port.Label.Text))
                {
                    foreach (var linkInfo in this.TopPortInfo[port.Label.Text])
                    {
                        // A link that started from this node ran from this top port to a bottom
                        // port of the other node; otherwise it ran from the other node's bottom
                        // port into this top port.
                        if (linkInfo.FromParentNode == this)
                        {
                            var toParentNode = linkInfo.ToParentNode;
                            // The other node must still exist in the project, checked through its
                            // NodeID.
                            if (toParentNode != null && IDEForm.Instance.FindNodeFromID(toParentNode.NodeID) != null)
                            {
                                var fromPort = this.TopPorts.FirstOrDefault(topPort => ((topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.FromPortLabel)));
                                var toPort = toParentNode.GetBottomPorts().FirstOrDefault(bottomPort => ((bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.ToPortLabel)));
                                if (fromPort != null && toPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    // The copy goes back into the graph document's logic layer,
                                    // not into the layer it came from.
                                    this.View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                        else
                        {
                            var fromParentNode = linkInfo.FromParentNode;
                            if (fromParentNode != null && IDEForm.Instance.FindNodeFromID(fromParentNode.NodeID) != null)
                            {
                                var toPort = this.TopPorts.FirstOrDefault(topPort => ((topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.ToPortLabel)));
                                var fromPort = fromParentNode.GetBottomPorts().FirstOrDefault(bottomPort => ((bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.FromPortLabel)));
                                if (toPort != null && fromPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    this.View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                    }
                }
            }

            foreach (NodePort port in this.BottomPorts)
            {
                // Bottom ports mirror the top-port case: outgoing links go to the other node's top
                // ports, incoming ones come from them.
                if (this.BottomPortInfo.ContainsKey(port.Label.Text))
                {
                    foreach (var linkInfo in this.BottomPortInfo[port.Label.Text])
                    {
                        if (linkInfo.FromParentNode == this)
                        {
                            var toParentNode = linkInfo.ToParentNode;
                            if (toParentNode != null && IDEForm.Instance.FindNodeFromID(toParentNode.NodeID) != null)
                            {
                                var fromPort = this.BottomPorts.FirstOrDefault(bottomPort => ((bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.FromPortLabel)));
                                var toPort = toParentNode.GetTopPorts().FirstOrDefault(topPort => ((topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.ToPortLabel)));
                                if (fromPort != null && toPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    this.View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                        else
                        {
                            var fromParentNode = linkInfo.FromParentNode;
                            if (fromParentNode != null && IDEForm.Instance.FindNodeFromID(fromParentNode.NodeID) != null)
                            {
                                var toPort = this.BottomPorts.FirstOrDefault(bottomPort => ((bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.ToPortLabel)));
                                var fromPort = fromParentNode.GetTopPorts().FirstOrDefault(topPort => ((topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.FromPortLabel)));
                                if (toPort != null && fromPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    this.View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                    }
                }
            }

            this.TopPortInfo.Clear();
            this.BottomPortInfo.Clear();
        }

        /// <summary>
        /// A Slave with id "0" is given "1" so it joins a link group; the lookup that follows does
        /// not change anything.
        /// </summary>
        private void ChangeToSlave()
        {
            CreatorProperty ammId = GetProperty(PropLinkId);
            if (ammId.Value.ToString().Equals("0"))
            {
                ammId.SetValue("1");
            }

            AMM masterAMM = FindAmmOfSameLinkId(this, true).FirstOrDefault(amm => amm.LinkType == AmmLinkType.Master);
        }


        /// <summary>
        /// A Master with id "0" is given "1" as well.
        /// </summary>
        private void ChangeToMaster()
        {
            CreatorProperty ammId = GetProperty(PropLinkId);
            if (ammId.Value.ToString().Equals("0"))
            {
                ammId.SetValue("1");
            }

            List<AMM> connectedGrps = FindAmmOfSameLinkId(this, true);
        }

        /// <summary>
        /// Standalone always means link id "0".
        /// </summary>
        private void ChangeToStandard()
        {
            GetProperty(PropLinkId).SetValue("0");
        }

        /// <summary>
        /// Relabels right port 1 as "Sum" for a Master and as "Chain" for every other mode, and
        /// shows the port only when the mode is not Standalone.
        /// </summary>
        private void UpdateSumChainPortConfiguration(AmmLinkType linkType)
        {
            const string standaloneText = PortSum;
            const string masterOrSlaveText = PortChain;

            var port = this.RightPorts[1];
            var labelStr = linkType == AmmLinkType.Master ? standaloneText : masterOrSlaveText;
            bool portVisibility = linkType != AmmLinkType.Standalone;

            CreatorProperty labelProp = GetProperty(PropOutputLabel + 2);

            // Re-builds property with label and unvisibility.
            int index = this.Properties.IndexOf(labelProp);
            CreatorPropertyInfo info = labelProp.Info.Clone();
            info.Value = labelStr;
            info.Browsable = false;
            info.DisplayName = string.Format("{0} Output Label", labelStr);
            labelProp = MakeProperty(info);
            this.Properties.RemoveAt(index);
            this.Properties.Insert(index, labelProp);

            // Change port text that related with the type of LinkMode.
            UpdatePortLabelFromPropertyChange(labelProp);

            port.Visible = portVisibility;
            port.Printable = portVisibility;
            port.Label.Visible = portVisibility;
            port.Label.Printable = portVisibility;
        }

        /// <summary>
        /// True as soon as any channel of any linked node that belongs to the group is muted, e.g.
        /// group 2 with one muted member out of three gives true.
        /// </summary>
        private bool IsGroupMuteOn(int targetGrpIdx)
        {
            var linkedAmms = FindLinkedAmms();

            foreach (var linkedAmm in linkedAmms)
            {
                for (int i = 1; i <= linkedAmm.ChannelCount; ++i)
                {
                    int grp = (int)linkedAmm.GetPropertyValue(PropInputMuteGroup + i);
                    bool inputMuteState = (bool)linkedAmm.GetProperty(PropInputMute + i).GetValue();
                    if (grp == targetGrpIdx && inputMuteState)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Scans every project node for Master or Slave nodes whose link id equals the target's, as
        /// text. The target id must parse as an integer and not be 0, so a CRR-style id such as
        /// "7-1" or an id "0" gives an empty list. includeThis decides whether the target itself
        /// may appear.
        /// </summary>
        public List<AMM> FindAmmOfSameLinkId(AMM target, bool includeThis)
        {
            var ammsOfSameId = new List<AMM>();
            var abstractNodes = IDEForm.Instance.GetAbstractNodes();

            foreach (var node in abstractNodes)
            {
                AMM amm = node as AMM;
                if (amm != null && (amm.LinkType == AmmLinkType.Master || amm.LinkType == AmmLinkType.Slave))
                {
                    int id;
                    if (int.TryParse(target.LinkId, out id))
                    {
                        if (includeThis && id != 0)
                        {
                            if (amm.LinkId == target.LinkId)
                                ammsOfSameId.Add(amm);
                        }
                        else if (!includeThis)
                        {
                            if (id != 0 && target != amm && amm.LinkId == target.LinkId)
                                ammsOfSameId.Add(amm);
                        }
                    }
                }
            }

            return ammsOfSameId;
        }

        /// <summary>
        /// Counts, across the linked nodes, the channels assigned to group grp; a count of zero or
        /// one means the caller's channel is the only member.
        /// </summary>
        private bool IsFirstMemberInMuteGroup(int grp)
        {
            List<AMM> linkedAmms = this.FindLinkedAmms();

            int matchCount = 0;
            foreach (var amm in linkedAmms)
            {
                for (int i = 1; i <= amm.ChannelCount; i++)
                {
                    if ((int)amm.GetProperty(PropInputMuteGroup + i).GetValue() == grp)
                        matchCount++;
                }
            }

            return matchCount <= 1;
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Records which CRR a newly connected link comes from: the source node itself, or the CRR
        /// behind the AudioRouteTx's paired Rx.
        /// </summary>
        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkConnected(sender, args);

            NodePort inputPort = args.OwnerPort;
            NodePort fromPort = args.Link.FromNodePort;
            AbstractNode fromNode = args.Link.FromAbstractNode;

            Tuple<CRR, string> crrInfo = new Tuple<CRR, string>(null, null);
            if (fromNode is CRR)
            {
                crrInfo = new Tuple<CRR, string>(fromNode as CRR, fromPort.Label.Text);
            }
            else if (fromNode is AudioRouteTx)
            {
                if (fromNode is AudioRouteTx txNode)
                {
                    crrInfo = FindCrrConnectedToAudioRouteTx(txNode);
                }
            }

            // Only a CRR-mode node taking the link on its Sum input from a CRR link port stores
            // the CRR's NodeID and takes a CRR-style link id.
            if (this.LinkType == AmmLinkType.CRR && inputPort.Label.Text.Equals(PortSum) && CRR.PortLabelsOfCrrLinked.Contains(crrInfo.Item2))
            {
                var crr = crrInfo.Item1;
                GetProperty(PropConnectedNodeId).SetValue(crr.NodeID);
                UpdateLinkIdInCRRMode(crr);
            }

            if (NodeForm is AMMForm ammForm)
            {
                ammForm.UpdateLinkIdDropDown();
            }
        }

        /// <summary>
        /// IsLinkRemoved is true for the length of this handler so searches made here leave this
        /// node out.
        /// </summary>
        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkRemoved(sender, args);
            this.IsLinkRemoved = true;

            NodePort portToRemove = args.OwnerPort;
            AbstractNode fromNode = args.Link.FromAbstractNode;
            if (fromNode is AudioRouteTx)
            {
                var txNode = fromNode as AudioRouteTx;
                // For a link from an AudioRouteTx, the CRR is looked up through the route; if that
                // fails, the stored connected-node id is used instead.
                fromNode = FindCrrConnectedToAudioRouteTx(txNode).Item1;
                if (fromNode == null)
                {
                    string connectedNodeId = GetProperty(PropConnectedNodeId).GetValue().ToString();
                    fromNode = IDEForm.Instance.FindNodeFromID(connectedNodeId);
                }
            }

            // Losing a CRR link on the Sum input resets the link id to "0".
            if (fromNode is CRR && portToRemove.Label.Text.Equals(PortSum))
            {
                GetProperty(PropLinkId).SetValue("0");
                if (NodeForm is AMMForm ammForm)
                {
                    ammForm.UpdateLinkIdDropDown();
                }
            }

            // The stored connected-node id is cleared for any removed link, not only Sum links.
            GetProperty(PropConnectedNodeId).SetValue("");


            this.IsLinkRemoved = false;
        }
        #endregion

        /// <summary>
        /// Standalone passes 1 to the left-side spacing call, while the linked modes pass 0 to both
        /// sides.
        /// </summary>
        private void SetBasePortSpacing(AmmLinkType newVal)
        {
            switch (newVal)
            {
                case AmmLinkType.Standalone:
                    SetPortSpacing(PortAlign.LEFT, ReservedLeftPorts, 1);
                    SetPortSpacing(PortAlign.RIGHT, ReservedRightPorts, 0);
                    break;
                case AmmLinkType.Master:
                case AmmLinkType.Slave:
                case AmmLinkType.CRR:
                    SetPortSpacing(PortAlign.LEFT, ReservedLeftPorts, 0);
                    SetPortSpacing(PortAlign.RIGHT, ReservedRightPorts, 0);
                    break;
                default:
                    break;
            }
        }

        #region Shape
        /// <summary>
        /// Shows or hides each port and its label from the channel count, direct-output flag and
        /// link type, clears links on hidden ports, and resizes the body; undo recording is off
        /// while this runs.
        /// </summary>
        public void InitializePortVisibility()
        {
            if (this.Document != null)
            {
                this.Document.SkipsUndoManager = true;
            }

            if (this.LeftPorts is null || this.RightPorts is null)
            {
                return;
            }

            for (int i = 0; i < LeftPorts.Count; i++)
            {
                if (LeftPorts.Count > i)
                {
                    // For left ports the first test reduces to i < ChannelCount + 3; reserved
                    // ports are then narrowed: ports 0 and 1 only for Master or Slave, port 2 only
                    // for Slave or CRR. With 4 channels as a Slave, left ports 0 to 6 are shown.
                    bool visible = i < ReservedLeftPorts || i < ChannelCount + ReservedLeftPorts;
                    if (i < ReservedLeftPorts)
                    {
                        visible &= LinkType != AmmLinkType.Standalone;
                        if (i == 0 || i == 1)
                        {
                            visible &= LinkType == AmmLinkType.Master || LinkType == AmmLinkType.Slave;
                        }

                        if (i == 2)
                        {
                            visible &= LinkType == AmmLinkType.Slave || LinkType == AmmLinkType.CRR;
                        }
                    }

                    NodePort port = LeftPorts[i];
                    port.Visible = visible;
                    port.Printable = visible;
                    if (!visible)
                    {
                        // A hidden port drops its links, so turning channels or modes off deletes
                        // the wiring on those ports.
                        port.ClearLinks();
                    }

                    NodePortLabel portLabel = port.Label;
                    if (portLabel != null)
                    {
                        portLabel.Visible = visible;
                        portLabel.Printable = visible;
                    }
                }
            }

            for (int i = 0; i < RightPorts.Count; i++)
            {
                if (RightPorts.Count > i)
                {
                    // Right ports 0 and 1 are always candidates and direct outs only when enabled,
                    // all limited to ChannelCount + 2; port 1 is also hidden for Standalone. With
                    // 4 channels and direct outs on, right ports 0 to 5 are shown.
                    bool visible = (i < ReservedRightPorts || HasDirectOuts) && i < ChannelCount + ReservedRightPorts;
                    if (i == 1)
                    {
                        visible &= LinkType != AmmLinkType.Standalone;
                    }

                    NodePort port = RightPorts[i];
                    port.Visible = visible;
                    port.Printable = visible;
                    if (!visible)
                    {
                        port.ClearLinks();
                    }

                    // Right port i uses label property "outName" i+1, so its grid entry is hidden
                    // or shown with the port.
                    var directOutlabelProperty = GetProperty(PropOutputLabel + (i + 1));
                    if (directOutlabelProperty != null)
                    {
                        directOutlabelProperty.Browsable = visible;
                    }

                    NodePortLabel portLabel = port.Label;
                    if (portLabel != null)
                    {
                        portLabel.Visible = visible;
                        portLabel.Printable = visible;
                    }
                }
            }

            // Apply Port Call-Out Changes
            this.UpdatePortObjectsBounds();

            // Height is recomputed after the ports change so it fits the visible ports and the
            // link-state row.
            Height = CalculateBodyHeight();

            if (this.Document != null)
            {
                this.Document.SkipsUndoManager = false;
            }
        }

        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            // The mode letter goes 20 units in from the body's bottom-right corner and the link id
            // near its top-right corner.
            Point linkStateLocation = new Point((int)Body.Right - 20, (int)Body.Bottom - 20);
            Point linkIdLocation = new Point((int)Body.Right - 20, (int)Body.Top + 4);

            if (LinkType == AmmLinkType.Master || LinkType == AmmLinkType.Slave || LinkType == AmmLinkType.CRR)
            {
                string linkStateLetter = "";
                if (LinkType == AmmLinkType.Master)
                {
                    linkStateLetter = "M";
                }
                else if (LinkType == AmmLinkType.Slave)
                {
                    linkStateLetter = "S";
                }
                else if (LinkType == AmmLinkType.CRR)
                {
                    linkStateLetter = "C";
                }
                g.DrawString(linkStateLetter, DefaultFont, BlackBrush, linkStateLocation);
                // CRR ids are not drawn; only Master and Slave show their number.
                if (LinkType != AmmLinkType.CRR)
                {
                    g.DrawString(GetProperty(PropLinkId).GetValue().ToString(), DefaultFont, BlackBrush, linkIdLocation);
                }
            }
        }

        protected override float CalculateBodyHeight()
        {
            // Link state height is added only when type is master, slave or CRR
            float height = base.CalculateBodyHeight();
            // The extra 12 units of height make room for the mode letter drawn by Paint.
            const float LinkStateOffset = 12f;
            if (LinkType == AmmLinkType.Master || LinkType == AmmLinkType.Slave || LinkType == AmmLinkType.CRR)
            {
                height += LinkStateOffset;
            }

            return height;
        }

        public void UpdateLinkIdInCRRMode(CRR crr)
        {
            string newLinkId = CreateLinkIdInCRRMode(crr);
            GetProperty(PropLinkId).SetValue(newLinkId);
        }

        /// <summary>
        /// Builds "rcGroupNumber-smallest room" from the first bracketed room group that holds the
        /// CRR's own room, or "0" if none does. With group number 7, room 3 and combined groups
        /// [1,3] and [2], the group [1,3] matches and gives "7-1".
        /// </summary>
        private static string CreateLinkIdInCRRMode(CRR crr)
        {
            string newLinkId = "0";
            int currentCrrUuid = (int)crr.GetProperty("rcGroupNumber").GetValue();
            int currentRoomNumber = (int)crr.GetProperty("roomNumber").GetValue();

            foreach (var elements in CRR.GetCombineRoomBrackets(crr.GetProperty("roomCombine").GetValue().ToString()).GetStringEnclosedInBrackets("[", "]"))
            {
                // Each element must parse as an integer, or int.Parse throws.
                var convertedElements = elements.Split(',').Select(int.Parse).ToArray();

                List<int> roomNumberList = new List<int>();
                roomNumberList.AddRange(convertedElements);

                if (roomNumberList.Contains(currentRoomNumber))
                {
                    newLinkId = currentCrrUuid + "-" + roomNumberList.Min();
                    break;
                }
            }

            return newLinkId;
        }
        #endregion

        #region Overridable Methods
        public void TrimPortLabels()
        {
            // Each port label is trimmed to 70% of the body width set in NodeInfo, e.g. a width of
            // 100 allows 70.
            this.LeftPorts.ForEach(port => port.Label.Text = this.TrimLabel(port.Label.Text, (int)(this.NodeInfo.BodyInfo.Size.Width * 0.7)));
            this.RightPorts.ForEach(port => port.Label.Text = this.TrimLabel(port.Label.Text, (int)(this.NodeInfo.BodyInfo.Size.Width * 0.7)));
        }

        /// <summary>
        /// Toggling logic visibility can change the body width, so the size is synced as well.
        /// </summary>
        private void OnLogicVisibilityChanged(object sender, LogicVisibilityChangedEventArgs e)
        {
            this.CalculateWidthForLogicVisibility();
            this.SyncSizeForcibly();
        }

        private bool GetGroupMuteState(int targetGrpIdx)
        {
            // True when any linked node has the state property for the group set to true.
            return FindLinkedAmms().Any(amm => (bool)amm.GetPropertyValue(PropGroupMuteState + targetGrpIdx));
        }

        private void CalculateWidthForLogicVisibility()
        {
            // Only linked Master/Slave nodes with logic showing and more than 4 channels get 10
            // units of extra width over the computed body width; all others use the standard
            // width.
            if ((this.LinkType == AmmLinkType.Master || this.LinkType == AmmLinkType.Slave) && this.LogicVisible == true && this.ChannelCount > 4)
            {
                const float PADDING = 10;
                float initialWidth = this.CalculateBodyWidth();
                this.Body.Width = initialWidth + PADDING;
            }
            else
            {
                this.SetBodyWidth();
            }
        }

        /// <summary>
        /// Forces the node bounds to the frame plus the first port's size on each side: left and
        /// top widths shift the origin, and all four are added to the size.
        /// </summary>
        public void SyncSizeForcibly()
        {
            RectangleF rect = GetFrameBounds();
            rect.X -= GetLeftPort(0).Width;
            rect.Y -= GetTopPort(0).Height;
            rect.Width += GetLeftPort(0).Width + GetRightPort(0).Width;
            rect.Height += GetTopPort(0).Height + GetBottomPort(0).Height;

            this.ChangeBoundsForcibly(rect);
        }

        public override void PostLoadSetup()
        {
            // After loading, the width is recomputed because it depends on link type, logic
            // visibility and channel count.
            base.PostLoadSetup();

            this.CalculateWidthForLogicVisibility();
        }

        private void UpdateChannelProperties(int previousChannelCount, int newLeftChannels)
        {
            // Adds new input properties
            if (newLeftChannels > previousChannelCount && GetProperty(PropInputLabel + newLeftChannels) == null)
            {
                string InputLabelName = PropInputLabel + 1;
                var inputLabelProperty = GetProperty(InputLabelName);

                string InputLevelName = PropInputLevel + 1;
                var inputLevelProperty = GetProperty(InputLevelName);

                string MuteGroupName = PropInputMuteGroup + 1;
                var muteGroupProperty = GetProperty(MuteGroupName);

                string InputMuteName = PropInputMute + 1;
                var inputMuteProperty = GetProperty(InputMuteName);

                string InputPriorityName = PropInputPriority + 1;
                var inputPriorityNameProperty = GetProperty(InputPriorityName);

                string InputBypassName = PropInputBypass + 1;
                var inputBypassName = GetProperty(InputBypassName);

                string GroupMuteStateName = PropGroupMuteState + 1;
                var groupMuteStateProperty = GetProperty(GroupMuteStateName);

                // Every channel up to the new count is checked and only missing properties are
                // created, so a channel that already has a property keeps it.
                for (int index = 1; index <= newLeftChannels; index++)
                {
                    string tempName = PropInputLevel + index;
                    if (GetProperty(tempName) == null)
                    {
                        CreatorPropertyInfo info = inputLevelProperty.Info.Clone(InputLevelName, tempName);
                        info.DisplayName = DEFAULT_LABEL_HEADER + index + " Gain";
                        // The channel number becomes the net-list index of each generated
                        // property.
                        info.NetListIndex1 = index.ToString();
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    tempName = PropInputMuteGroup + index;
                    if (GetProperty(tempName) == null)
                    {
                        CreatorPropertyInfo info = muteGroupProperty.Info.Clone(MuteGroupName, tempName);
                        info.DisplayName = DEFAULT_LABEL_HEADER + index + " Mute Group";
                        info.NetListIndex1 = index.ToString();
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    tempName = PropInputMute + index;
                    if (GetProperty(tempName) == null)
                    {
                        CreatorPropertyInfo info = inputMuteProperty.Info.Clone(InputMuteName, tempName);
                        info.DisplayName = DEFAULT_LABEL_HEADER + index + " Mute";
                        info.NetListIndex1 = index.ToString();
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    tempName = PropInputPriority + index;
                    if (GetProperty(tempName) == null)
                    {
                        CreatorPropertyInfo info = inputPriorityNameProperty.Info.Clone(InputPriorityName, tempName);
                        info.DisplayName = DEFAULT_LABEL_HEADER + index + " Priority";
                        info.NetListIndex1 = index.ToString();
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    tempName = PropInputBypass + index;
                    if (GetProperty(tempName) == null)
                    {
                        CreatorPropertyInfo info = inputBypassName.Info.Clone(InputBypassName, tempName);
                        info.DisplayName = DEFAULT_LABEL_HEADER + index + " Bypass";
                        info.NetListIndex1 = index.ToString();
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    // Label is on the bottom, so it should be done last
                    tempName = PropInputLabel + index;
                    if (GetProperty(tempName) == null)
                    {
                        CreatorPropertyInfo info = inputLabelProperty.Info.Clone(InputLabelName, tempName);
                        info.DisplayName = DEFAULT_LABEL_HEADER + index + " Label";
                        info.Value = DEFAULT_LABEL_HEADER + index;
                        info.NetListIndex1 = index.ToString();
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    tempName = PropGroupMuteState + index;
                    // Group mute states are created only for indexes below the new count. Growing
                    // from 4 to 6 channels adds states 4 and 5, and shrinking back removes 6, 5
                    // and then 4, so N channels keep states 1 to N-1.
                    if (index != newLeftChannels && GetProperty(tempName) == null)
                    {
                        CreatorPropertyInfo info = groupMuteStateProperty.Info.Clone(GroupMuteStateName, tempName);
                        info.DisplayName = "Mute Group " + index + " Mute";
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }
                }
            }
            // Removes input properties
            else if (newLeftChannels < previousChannelCount)
            {
                // Removal runs from the highest channel down to new count + 1, dropping each
                // channel's six properties and its group mute state.
                for (int index = previousChannelCount; index > newLeftChannels; index--)
                {
                    this.Properties.Remove(GetProperty(PropInputLevel + index));
                    this.Properties.Remove(GetProperty(PropInputMuteGroup + index));
                    this.Properties.Remove(GetProperty(PropInputMute + index));
                    this.Properties.Remove(GetProperty(PropInputPriority + index));
                    this.Properties.Remove(GetProperty(PropInputBypass + index));
                    this.Properties.Remove(GetProperty(PropInputLabel + index));
                    if (index >= newLeftChannels)
                    {
                        this.Properties.Remove(GetProperty(PropGroupMuteState + index));
                    }
                }
                // The state at the new count itself is also removed, keeping the N-1 rule.
                this.Properties.Remove(GetProperty(PropGroupMuteState + newLeftChannels));
            }

            // Update default-label map.
            if (this.OwnerDSP as ESP != null && (this.OwnerDSP as ESP).LabelPropagationManager != null && !(this.OwnerDSP as ESP).LabelPropagationManager.IsPropagating)
            {
                (this.OwnerDSP as ESP).LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
        }

        protected override void AskForChannelCount(object sender, EventArgs args)
        {
            // The dialog opens with the current count; on OK, a node in a parameter set, group or
            // timer asks for confirmation first.
            PortCountRequest dialog = new PortCountRequest(this.NodeInfo, true)
            {
                InputCount = ChannelCount
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (IDEForm.Instance.IsNodeInParameterSet(this) || IDEForm.Instance.IsNodeInGroup(this) || IDEForm.Instance.IsNodeInTimer(this))
                {
                    DialogResult result = MessageBox.Show("Changing the channel count will remove this block from parameter sets, groups, and timers. Would you like to continue?", "Confirm Change", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.Cancel) { return; }
                }

                // The count change is wrapped in one undo transaction so the property, port and
                // link changes undo as one step.
                IDEForm.Instance.ProjectView.GraphDoc.UndoManager.StartTransaction();

                this.ChannelCount = dialog.InputCount;

                if (IDEForm.Instance.ProjectView.GraphDoc.UndoManager != null)
                {
                    IDEForm.Instance.ProjectView.GraphDoc.UndoManager.FinishTransaction("Change Channel Count");
                }
            }
        }

        protected override void UpdateActionProperties(int oldActionCount, int newActionCount)
        {
            if (oldActionCount == newActionCount)
            {
                return;
            }
            else if (oldActionCount > newActionCount)
            {
                // Shrinking removes the state, label, property and port-label entries of each
                // action above the new count.
                for (int idx = oldActionCount; idx > newActionCount; --idx)
                {
                    if (TryGetProperty(PropActionState + idx, out CreatorProperty actionStateProp))
                    {
                        Properties.Remove(actionStateProp);
                    }
                    if (TryGetProperty(PropActionLabel + idx, out CreatorProperty actionLabelProp))
                    {
                        Properties.Remove(actionLabelProp);
                    }
                    if (TryGetProperty(PropActionProperty + idx, out CreatorProperty actionPropertyProp))
                    {
                        Properties.Remove(actionPropertyProp);
                    }
                    if (TryGetProperty(PropActionPortLabel + idx, out CreatorProperty actionPortLabelProp))
                    {
                        Properties.Remove(actionPortLabelProp);
                    }
                }
            }
            else
            {
                // Templates for growth: the property and port-label entries come from action 2,
                // the state and label entries from action 1.
                string actionPropertyPropName = PropActionProperty + 2;
                CreatorProperty actionPropertyProp = GetProperty(actionPropertyPropName);
                string actionStatePropName = PropActionState + 1;
                CreatorProperty actionStateProp = GetProperty(actionStatePropName);
                string actionLabelPropName = PropActionLabel + 1;
                CreatorProperty actionLabelProp = GetProperty(actionLabelPropName);
                string actionPortLabelPropName = PropActionPortLabel + 2;
                CreatorProperty actionPortLabelProp = GetProperty(actionPortLabelPropName);

                for (int idx = 2; idx <= newActionCount; ++idx)
                {
                    int triggeredPortNum = idx - 1;
                    string tempName;

                    if (actionPropertyProp != null)
                    {
                        tempName = PropActionProperty + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = actionPropertyProp.Info.Clone(actionPropertyPropName, tempName);
                            // Every "1" in the template value is replaced by idx-1, so a template
                            // value "inputMute1" would become "inputMute3" for action 4.
                            newPropInfo.Value = actionPropertyProp.Value.ToString().Replace("1", triggeredPortNum.ToString());
                            newPropInfo.DisplayName = ActionPropertyPrefix + " " + idx;
                            newPropInfo.NetListIndex2 = idx.ToString();
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (actionStateProp != null)
                    {
                        tempName = PropActionState + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = actionStateProp.Info.Clone(actionStatePropName, tempName);
                            newPropInfo.DisplayName = ActionPropertyPrefix + " State " + idx;
                            newPropInfo.NetListIndex2 = idx.ToString();
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (actionLabelProp != null)
                    {
                        tempName = PropActionLabel + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = actionLabelProp.Info.Clone(actionLabelPropName, tempName);
                            newPropInfo.DisplayName = ActionPropertyPrefix + " Label " + idx;
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (actionPortLabelProp != null)
                    {
                        tempName = PropActionPortLabel + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = actionPortLabelProp.Info.Clone(actionPortLabelPropName, tempName);
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                // If the template's port label is numeric, the new one is set to
                                // idx-1, e.g. 3 for action 4.
                                if (int.TryParse(newPropInfo.Value.ToString(), out int result))
                                {
                                    newProp.Value = idx - 1;
                                }
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                }
            }
        }

        protected override void UpdateTriggerProperties(int oldTriggerCount, int newTriggerCount)
        {
            if (oldTriggerCount == newTriggerCount)
            {
                return;
            }
            else if (oldTriggerCount > newTriggerCount)
            {
                // Shrinking removes every trigger-related property above the new count; the
                // digital on/off properties are unsubscribed before removal.
                for (int idx = oldTriggerCount; idx > newTriggerCount; --idx)
                {
                    if (TryGetProperty(PropDigital + idx, out CreatorProperty digitalProp))
                    {
                        Properties.Remove(digitalProp);
                    }
                    if (TryGetProperty(PropDigitalOn + idx, out CreatorProperty digitalOnProp))
                    {
                        UnsubscribeProperty(digitalOnProp);
                        Properties.Remove(digitalOnProp);
                    }
                    if (TryGetProperty(PropDigitalOff + idx, out CreatorProperty digitalOffProp))
                    {
                        UnsubscribeProperty(digitalOffProp);
                        Properties.Remove(digitalOffProp);
                    }
                    if (TryGetProperty(PropTriggerLabel + idx, out CreatorProperty triggerLabelProp))
                    {
                        Properties.Remove(triggerLabelProp);
                    }
                    if (TryGetProperty(PropTriggerProperty + idx, out CreatorProperty triggerPropertyProp))
                    {
                        Properties.Remove(triggerPropertyProp);
                    }
                    if (TryGetProperty(PropTriggerCondition + idx, out CreatorProperty triggerConditionProp))
                    {
                        Properties.Remove(triggerConditionProp);
                    }
                    if (TryGetProperty(PropTriggerThresholdBool + idx, out CreatorProperty triggerThresholdBoolProp))
                    {
                        Properties.Remove(triggerThresholdBoolProp);
                    }
                    if (TryGetProperty(PropTriggerThresholdInt + idx, out CreatorProperty triggerThresholdIntProp))
                    {
                        Properties.Remove(triggerThresholdIntProp);
                    }
                    if (TryGetProperty(PropTriggerThresholdDouble + idx, out CreatorProperty triggerThresholdDoubleProp))
                    {
                        Properties.Remove(triggerThresholdDoubleProp);
                    }
                    if (TryGetProperty(PropTriggerIncrement + idx, out CreatorProperty triggerIncrementProp))
                    {
                        Properties.Remove(triggerIncrementProp);
                    }
                    if (TryGetProperty(PropTriggerOverride + idx, out CreatorProperty triggerOverrideProp))
                    {
                        Properties.Remove(triggerOverrideProp);
                    }
                    if (TryGetProperty(PropTriggerState + idx, out CreatorProperty triggerPortStateProp))
                    {
                        Properties.Remove(triggerPortStateProp);
                    }
                    if (TryGetProperty(PropTriggerPortLabel + idx, out CreatorProperty triggerPortLabelProp))
                    {
                        Properties.Remove(triggerPortLabelProp);
                    }
                }
            }
            else
            {
                // Templates mostly come from trigger 1, but the property and port-label entries
                // come from trigger 2.
                string digitalPropName = PropDigital + 1;
                CreatorProperty digitalProp = GetProperty(digitalPropName);
                string digitalOnPropName = PropDigitalOn + 1;
                CreatorProperty digitalOnProp = GetProperty(digitalOnPropName);
                string digitalOffPropName = PropDigitalOff + 1;
                CreatorProperty digitalOffProp = GetProperty(digitalOffPropName);
                string triggerLabelPropName = PropTriggerLabel + 1;
                CreatorProperty triggerLabelProp = GetProperty(triggerLabelPropName);
                string triggerPropertyPropName = PropTriggerProperty + 2;
                CreatorProperty triggerPropertyProp = GetProperty(triggerPropertyPropName);
                string triggerConditionPropName = PropTriggerCondition + 1;
                CreatorProperty triggerConditionProp = GetProperty(triggerConditionPropName);
                string triggerThresholdBoolPropName = PropTriggerThresholdBool + 1;
                CreatorProperty triggerThresholdBoolProp = GetProperty(triggerThresholdBoolPropName);
                string triggerThresholdDoubleName = PropTriggerThresholdDouble + 1;
                CreatorProperty triggerThresholdDoubleProp = GetProperty(triggerThresholdDoubleName);
                string triggerThresholdIntPropName = PropTriggerThresholdInt + 1;
                CreatorProperty triggerThresholdIntProp = GetProperty(triggerThresholdIntPropName);
                string triggerIncrementPropName = PropTriggerIncrement + 1;
                CreatorProperty triggerIncrementProp = GetProperty(triggerIncrementPropName);
                string triggerOverridePropName = PropTriggerOverride + 1;
                CreatorProperty triggerOverrideProp = GetProperty(triggerOverridePropName);
                string triggerPortStatePropName = PropTriggerState + 1;
                CreatorProperty triggerPortStateProp = GetProperty(triggerPortStatePropName);
                string triggerPortLabelPropName = PropTriggerPortLabel + 2;
                CreatorProperty triggerPortLabelProp = GetProperty(triggerPortLabelPropName);

                for (int idx = 2; idx <= newTriggerCount; ++idx)
                {
                    int triggeredPortNum = idx - 1;
                    string tempName;

                    if (digitalProp != null)
                    {
                        tempName = PropDigital + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = digitalProp.Info.Clone(digitalPropName, tempName);
                            // Display names count the triggered port from 1 while idx starts at 2,
                            // so trigger 2 is shown as "Mute Active 1".
                            info.DisplayName = TriggerPropertyPrefix + " Active " + triggeredPortNum;
                            TriggerControlProperty newProp = TriggerControlProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents(newProp);
                            }
                        }
                    }
                    if (digitalOnProp != null)
                    {
                        tempName = PropDigitalOn + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = digitalOnProp.Info.Clone(digitalOnPropName, tempName);
                            info.DisplayName = TriggerPropertyPrefix + " Active ON " + triggeredPortNum;
                            NodeProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents(newProp);
                                // New digital on/off properties are subscribed, matching the
                                // unsubscribe done when they are removed.
                                SubscribeProperty(newProp);
                            }
                        }
                    }
                    if (digitalOffProp != null)
                    {
                        tempName = PropDigitalOff + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = digitalOffProp.Info.Clone(digitalOffPropName, tempName);
                            info.DisplayName = TriggerPropertyPrefix + " Active OFF " + triggeredPortNum;
                            NodeProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents(newProp);
                                SubscribeProperty(newProp);
                            }
                        }
                    }
                    if (triggerLabelProp != null)
                    {
                        tempName = PropTriggerLabel + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = triggerLabelProp.Info.Clone(triggerLabelPropName, tempName);
                            info.DisplayName = TriggerPropertyPrefix + " Label " + idx;
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (triggerPortLabelProp != null)
                    {
                        tempName = PropTriggerPortLabel + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = triggerPortLabelProp.Info.Clone(triggerPortLabelPropName, tempName);
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                // A numeric port label becomes idx-1, as with actions.
                                if (int.TryParse(newPropInfo.Value.ToString(), out int result))
                                {
                                    newProp.Value = idx - 1;
                                }
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (triggerPropertyProp != null)
                    {
                        tempName = PropTriggerProperty + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = triggerPropertyProp.Info.Clone(triggerPropertyPropName, tempName);
                            // Every "1" in the template value becomes the triggered port number,
                            // as with action properties.
                            newPropInfo.Value = triggerPropertyProp.Value.ToString().Replace("1", triggeredPortNum.ToString());
                            NodeProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents(newProp);
                            }
                        }
                    }
                    if (triggerConditionProp != null)
                    {
                        tempName = PropTriggerCondition + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = triggerConditionProp.Info.Clone(triggerConditionPropName, tempName);
                            NodeProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents(newProp);
                            }
                        }
                    }
                    if (triggerThresholdBoolProp != null)
                    {
                        tempName = PropTriggerThresholdBool + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = triggerThresholdBoolProp.Info.Clone(triggerThresholdBoolPropName, tempName);
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (triggerThresholdDoubleProp != null)
                    {
                        tempName = PropTriggerThresholdDouble + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = triggerThresholdDoubleProp.Info.Clone(triggerThresholdDoubleName, tempName);
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (triggerThresholdIntProp != null)
                    {
                        tempName = PropTriggerThresholdInt + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = triggerThresholdIntProp.Info.Clone(triggerThresholdIntPropName, tempName);
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (triggerIncrementProp != null)
                    {
                        tempName = PropTriggerIncrement + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = triggerIncrementProp.Info.Clone(triggerIncrementPropName, tempName);
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (triggerOverrideProp != null)
                    {
                        tempName = PropTriggerOverride + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo info = triggerOverrideProp.Info.Clone(triggerOverridePropName, tempName);
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, info);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                    if (triggerPortStateProp != null)
                    {
                        tempName = PropTriggerState + idx;
                        if (GetProperty(tempName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = triggerPortStateProp.Info.Clone(triggerPortStatePropName, tempName);
                            newPropInfo.DisplayName = TriggerPropertyPrefix + " Trigger State " + idx;
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);
                                RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a further rule to the base check: all currently selected nodes of this type must
        /// have the same channel count. With no such selection the answer is true.
        /// </summary>
        public override bool CanAddToGroup(Group group)
        {
            bool canAddToGroup = base.CanAddToGroup(group);
            if (canAddToGroup)
            {
                AMM[] ammsSelected = IDEForm.Instance.CurrentView.Selection.OfType<AMM>().ToArray();
                if (ammsSelected.Length < 1)
                {
                    return true;
                }

                var ammRef = ammsSelected[0];

                if (ammRef == null)
                {
                    return true;
                }

                int numberOfChannels = ammRef.ChannelCount;
                foreach (var amm in ammsSelected)
                {
                    if (amm.ChannelCount != numberOfChannels)
                    {
                        canAddToGroup = false;
                        break;
                    }
                }
            }
            return canAddToGroup;
        }

        /// <summary>
        /// Reads trigger 1's boolean threshold, inverts it and writes the result to every trigger,
        /// e.g. true on trigger 1 sets all triggers to false.
        /// </summary>
        public void InvertTriggerConditions()
        {
            if (TryGetProperty(PropTriggerThresholdBool + 1, out CreatorProperty triggerThresholdBoolInstance))
            {
                bool newTriggerThresholdValue = !Convert.ToBoolean(triggerThresholdBoolInstance.Value);
                SetTriggerBoolThreshold(newTriggerThresholdValue);
            }
        }

        public void SetTriggerBoolThreshold(bool threshold)
        {
            // Trigger indexes are 1-based in property names; triggers without the property are
            // skipped.
            for (int triggerIndex = 0; triggerIndex < TriggerCount; ++triggerIndex)
            {
                if (TryGetProperty(string.Concat(PropTriggerThresholdBool, triggerIndex + 1), out CreatorProperty triggerThresholdBoolInstance))
                {
                    triggerThresholdBoolInstance.SetValue(threshold);
                }
            }
        }
        #endregion

        #region Net List
        /// <summary>
        /// Parses text such as "AMM2{4,O}:{...}:{...}": the name is dropped, groups are split on
        /// ':' and their braces removed. Group 0 gives the channel count, group 1 the master values
        /// and group 1+n channel n.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) return;

            // Remove the node name before the first "{".
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            // tokenize per channel
            string[] tokenChannel = propValuesNetList.Split(':');

            // trim out "{" and "}"
            for (int i = 0; i < tokenChannel.Length; i++)
            {
                if (tokenChannel[i].StartsWith("{"))
                {
                    tokenChannel[i] = tokenChannel[i].Remove(0, 1);
                }
                if (tokenChannel[i].EndsWith("}"))
                {
                    tokenChannel[i] = tokenChannel[i].Remove(tokenChannel[i].Length - 1, 1);
                }
            }

            // channel count
            if (TryGetProperty(PropChannelCount, out CreatorProperty prop))
            {
                string[] token = tokenChannel[0].Split(',');
                // The channel count is set first, so the channel loop below runs over the new
                // count and its properties exist.
                prop.SetValue(int.Parse(token[0]));
            }


            // master ramp channel
            int count = 0;
            // Master values come in a fixed order: output level, mute, slope, attack, hold, decay,
            // input RMS, output RMS, bypass-all, then link type and link id.
            string[] sliderValues = tokenChannel[1].Split(',');
            prop = FindProperty(properties, PropOutputLevel);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropOutputMute);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropOutputSlope);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropAttack);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropHold);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropDecay);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropInputRmsAvg);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropOutputRmsAvg);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            prop = FindProperty(properties, PropBypassAll);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            count++;
            // Link type and link id are set on this node's own properties, and only when the text
            // has enough fields, so a shorter master group leaves them unchanged.
            prop = FindProperty(this.Properties, PropLinkType);
            if (sliderValues.Length > count)
            {
                prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            }
            count++;
            prop = FindProperty(this.Properties, PropLinkId);
            if (sliderValues.Length > count)
            {
                prop.SetValue(DeserializePropertyValueFromNetList(prop, sliderValues[count]));
            }
            count++;
            for (int channel = 1; channel <= this.ChannelCount; channel++)
            {
                int countPerChannel = 0;
                // Each channel group holds level, mute, priority, bypass and mute group in that
                // order.
                string[] tokenToken = tokenChannel[1 + channel].Split(',');
                prop = FindProperty(properties, PropInputLevel + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, tokenToken[countPerChannel]));
                countPerChannel++;
                prop = FindProperty(properties, PropInputMute + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, tokenToken[countPerChannel]));
                countPerChannel++;
                prop = FindProperty(properties, PropInputPriority + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, tokenToken[countPerChannel]));
                countPerChannel++;
                prop = FindProperty(properties, PropInputBypass + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, tokenToken[countPerChannel]));
                countPerChannel++;
                prop = FindProperty(properties, PropInputMuteGroup + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, tokenToken[countPerChannel]));
            }
        }

        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            // Priority text is decreased by one, so "3" gives Priority3; link type text is the
            // enum number; mute-group text is returned as a string, "None" or the bare group
            // number.
            if (property.PropertyType == typeof(AmmPriorityOptions))
                return ((AmmPriorityOptions)int.Parse(netListVal) - 1);
            else if (property.PropertyType == typeof(AmmLinkType))
                return (AmmLinkType)int.Parse(netListVal);
            else if (property.Name.StartsWith(PropInputMuteGroup))
            {
                if (netListVal == "None") return "None";
                return netListVal;
            }
            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }

        public override string GetNetListNodeName()
        {
            return "AMM2";
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string netListKey = GetNetListKey();

            string retVal = GetNetListNodeName();
            // The header group holds the channel count and "O" or "F" for direct outputs on or
            // off.
            retVal += "{" + ChannelCount + "," + ((HasDirectOuts) ? "O" : "F") + "}";

            retVal += ":" + "{";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropOutputLevel)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropOutputMute)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropOutputSlope)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropAttack)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropHold)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropDecay)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropInputRmsAvg)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropOutputRmsAvg)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(properties, PropBypassAll)) + ",";
            // When serializing for a parameter set, link type and id are read from this node's own
            // properties.
            retVal += SerializePropertyValueToNetList(FindProperty(OwnerDSP.IsSerializingNetlistForParamSet ? this.Properties : properties, PropLinkType)) + ",";
            retVal += SerializePropertyValueToNetList(FindProperty(OwnerDSP.IsSerializingNetlistForParamSet ? this.Properties : properties, PropLinkId));
            retVal += "}";

            for (int i = 1; i <= ChannelCount; i++)
            {
                retVal += ":";
                retVal += "{";
                retVal += SerializePropertyValueToNetList(FindProperty(properties, PropInputLevel + i)) + ",";
                retVal += SerializePropertyValueToNetList(FindProperty(properties, PropInputMute + i)) + ",";
                retVal += SerializePropertyValueToNetList(FindProperty(properties, PropInputPriority + i)) + ",";
                retVal += SerializePropertyValueToNetList(FindProperty(properties, PropInputBypass + i)) + ",";
                retVal += SerializePropertyValueToNetList(FindProperty(properties, PropInputMuteGroup + i));
                retVal += "}";
            }

            // The built text is parsed back into the given collection before the keyed result is
            // returned.
            DeserializeNetList(properties, retVal);
            return netListKey + "=" + retVal;
        }

        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            object propVal = property.GetValue();
            // The reverse of DeserializePropertyValueFromNetList: priority is written plus one,
            // link type as its number, mute group as "None" or with "Gr" removed, e.g. Gr12
            // becomes "12".
            if (propVal.GetType() == typeof(AmmPriorityOptions))
                return (((int)propVal) + 1).ToString();
            else if (propVal.GetType() == typeof(AmmLinkType))
                return ((int)propVal).ToString();
            else if (property.Name.StartsWith(PropInputMuteGroup))
            {
                if (property.GetValue().ToString().Equals("None"))
                    return "None";
                return property.GetValue().ToString().Replace("Gr", "");
            }
            else
                return base.SerializePropertyValueToNetList(property, val);
        }

        protected override string GetNetListTitle()
        {
            // Spaces, hyphens and plus signs are removed from the title, e.g. "Mic Mix-1+" gives
            // "MicMix1"; a null title stays null.
            var tempName = this.TitleString;
            tempName = tempName?.Replace(" ", "");
            tempName = tempName?.Replace("-", "");
            tempName = tempName?.Replace("+", "");

            return tempName;
        }
        #endregion
    }
}
