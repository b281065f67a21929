/*
 * Keeps the audio-route block pairs of one owner node in step: each AudioRouteRx is paired with
 * one or more AudioRouteTx peers, and the pairing rests on the Tx's "peerNodeID" property and on
 * the rxList of known Rx blocks. Node add and remove events from IDEForm create, pair, register
 * and tear down these blocks, and they hook link events on route ports and label or property
 * events on upstream blocks. Those handlers copy the name of a source output onto the Rx port it
 * feeds, or reset the port to a default name when the link goes. LinkCreatesCycle is the query
 * side: before a link is accepted it follows links downstream from the affected route and hops
 * from each Rx to its Tx peers, to see whether audio would come back to where it started. CRR,
 * GPRC and AMM sum ports get their own accept or reject rules. The constructor subscribes to
 * events, DoPostReadInitialization must run once a design has been read to rebuild the pairings,
 * and Dispose detaches the node and RC group handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes.Routes
{
    public class AudioRouteManager
    {
        #region Fields

        /// <summary>
        /// When true, the cycle search writes one console line for every link it follows, indented
        /// three spaces more at each recursion level through the preamble argument.
        /// </summary>
        private bool cycleDebugging = false;
        /// <summary>
        /// When true, the add, remove, channel-change and post-read paths print every tracked Rx
        /// through Dump, and adding an unpaired Rx also lists the owner's routes through
        /// DumpOwnerRoutes.
        /// </summary>
        private bool turnOnDebugging = false;
        /// <summary>
        /// While true, OnNodeAdded does not create a Tx peer for a newly added Rx that has no
        /// peers, so the caller is expected to supply the Tx itself; SetConstructingByHand is the
        /// only writer.
        /// </summary>
        private bool constructingByHand = false;
        /// <summary>
        /// The node whose modules this manager looks after: OnNodeAdded ignores nodes with a
        /// different OwnerDSP, and CreateTX, CreateRX and RemoveAudioRoute work on this node's
        /// CompositeView document.
        /// </summary>
        private NetworkNode ownerDSP = null;
        /// <summary>
        /// Mirrors the most recent RCGroup state event; while it is true all four CRR and GPRC loop
        /// checks return false at once, so no RC-based rejection happens.
        /// </summary>
        private bool rcGrpBusy = false;
        /// <summary>
        /// Rx blocks known to this manager, filled by DoPostReadInitialization and OnNodeAdded and
        /// pruned by OnNodeRemoved; GetRxFromNodeId and GetDefaultLabel search only this list, so
        /// an Rx missing from it cannot be paired by id.
        /// </summary>
        private List<AudioRouteRx> rxList = new List<AudioRouteRx>();
        /// <summary>
        /// Visited set for AudioReachesTargetNode, cleared at the start of every LinkCreatesCycle
        /// call; a node is expanded at most once per query, which is what ends the recursion when
        /// the existing graph already loops through blending blocks.
        /// </summary>
        private List<AbstractNode> targetNodes = new List<AbstractNode>();

        /// <summary>
        /// Label texts of CRR output ports that IsAmmSumCrrPort treats as sum ports; the match is
        /// exact and case-sensitive, so a port labelled "AMM sum" would not count.
        /// </summary>
        private static readonly string[] AmmSumCrrPorts = { "AMM Sum", "AMM Sum (Pre-AEC)" };

        #endregion

        #region Construtor

        /// <summary>
        /// Subscriptions happen in this order: node add and remove, label or property changes of
        /// every module node that has output ports, then state changes of each RC group present in
        /// RCProjectGroups at this moment.
        /// </summary>
        public AudioRouteManager(ESP ownerDSP)
        {
            this.ownerDSP = ownerDSP;

            this.RegisterForNodeChanges();
            this.RegisterForLabelChanges();
            // hook up state change event handler for all RCGroups in this project
            foreach (RCGroup rcGroup in IDEForm.Instance.RCProjectGroups)
            {
                // The flag set from this event short-circuits the CRR and GPRC loop checks while a
                // group reports Busy.
                rcGroup.StateChanged += this.OnRCGrpStateChanged;
            }
        }
        /// <summary>
        /// Detaches only the node add and remove handlers; link, label and RC group subscriptions
        /// stay, and RegisterForNodeChanges attaches the node handlers again.
        /// </summary>
        public void UnRegisterForNodeChanges()
        {
            IDEForm.Instance.NodeAdded -= this.OnNodeAdded;
            IDEForm.Instance.NodeRemoved -= this.OnNodeRemoved;
        }
        /// <summary>
        /// Can be called any number of times and leaves one subscription of each handler, because
        /// removing a delegate that is not attached is a no-op for .NET events.
        /// </summary>
        public void RegisterForNodeChanges()
        {
            IDEForm.Instance.NodeAdded -= this.OnNodeAdded;        // remove first to make sure not duplicated
            IDEForm.Instance.NodeRemoved -= this.OnNodeRemoved;
            IDEForm.Instance.NodeAdded += this.OnNodeAdded;
            IDEForm.Instance.NodeRemoved += this.OnNodeRemoved;
        }

        /// <summary>
        /// The flag keeps its value until the next call; while it is true, every unpaired Rx added
        /// under this owner is left without an automatically created Tx.
        /// </summary>
        public void SetConstructingByHand(bool val)
        {
            this.constructingByHand = val;
        }

        /// <summary>
        /// Undoes the constructor's node and RC group subscriptions; the link handlers on route
        /// ports and the label handlers on individual blocks are not touched here.
        /// </summary>
        public void Dispose()
        {
            IDEForm.Instance.NodeAdded -= this.OnNodeAdded;
            IDEForm.Instance.NodeRemoved -= this.OnNodeRemoved;

            // IDEForm's destructor handles removal of RCGrp.StateChanged event handlers, so will cleanup if not hit here
            foreach (RCGroup rcGroup in IDEForm.Instance.RCProjectGroups)
            {
                rcGroup.StateChanged -= this.OnRCGrpStateChanged;
            }
        }

        #endregion

        #region Public Methods - Reading Files

        /// <summary>
        /// Rebuilds the in-memory pairing after a design file is read. Rx blocks go into rxList and
        /// Tx blocks into a local list; each Tx is then paired with the Rx whose NodeID equals its
        /// peerNodeID, Rx port labels are refreshed from their incoming links, and link and label
        /// handlers are attached. It has to run after all of the owner's nodes are loaded, since a
        /// Tx whose Rx is not yet in rxList stays unpaired.
        /// </summary>
        public void DoPostReadInitialization()
        {
            // Only the owner's module nodes are scanned, so routes under other owners are left to
            // their own managers.
            var nodes = this.ownerDSP.GetSpModuleNodes();
            List<AudioRouteTx> txList = new List<AudioRouteTx>();

            foreach (var node in nodes)
            {
                if (node is AudioRouteRx)
                {
                    var rx = node as AudioRouteRx;
                    this.rxList.Add(rx);
                }
                else if (node is AudioRouteTx)
                {
                    var tx = node as AudioRouteTx;
                    txList.Add(tx);

                }

            }

            // This loop runs after both lists are complete, because GetRxFromNodeId can only find
            // an Rx that has already been added to rxList.
            foreach (var tx in txList)
            {
                // set the number of channel
                tx.SetChannelCount(tx.GetRightPorts().Length);

                // locate the peer Rx audio route
                var peerNodeIdProp = tx.GetProperty("peerNodeID");
                // The value is the NodeID of the Rx this Tx was paired with when the design was
                // saved.
                string peerNodeID = peerNodeIdProp.GetValueString();


                // older designs may not have updated the linked master audio route id in the master mixer Tx route,
                // which causes a problem when reading the design; this keeps those designs readable

                if (IDEForm.Instance.audioMasterHash != null)
                {
                    // When the hash gives an Rx for the stored id, the Tx is repointed to that
                    // Rx's NodeID and the property is rewritten, so a later save stores the
                    // corrected id.
                    AudioRouteRx masterMixerRx = IDEForm.Instance.audioMasterHash[peerNodeID];
                    if(masterMixerRx != null)
                    {
                        peerNodeID = masterMixerRx.NodeID;
                        peerNodeIdProp.SetValue(peerNodeID);
                    }
                }

                // Returns the first Rx in rxList with this NodeID, or null.
                var rx = GetRxFromNodeId(peerNodeID);
                if (rx == null)
                {
                    // An unmatched Tx is only logged: it gets no peer, but the label and link
                    // handlers below are still attached to it.
                    Console.WriteLine("In ARM.DoPostRead - no Rx with matching NodeID");
                }
                else
                {
                    // Pairing is set from both sides; LinkCreatesCycle walks Rx to Tx through
                    // GetPeerTxes and Tx to Rx through PeerRx, so both links are needed.
                    rx.AddTx(tx);
                    tx.SetPeerRx(rx);
                }
                // Remove-then-add keeps one subscription even if this method runs more than once
                // for the same Tx.
                tx.LabelValueChanged -= this.tx_LabelValueChanged;
                tx.LabelValueChanged += this.tx_LabelValueChanged;

                // Link events on the Tx output ports reach OnLinkConnected and OnLinkRemoved,
                // which only change labels when the link ends at an Rx.
                this.RegisterForConnectionChangesForTx(tx);
            }

            // Before handling Rx blocks io connections, refresh the port labels from their links
            // unless label propagation is on while going online
            bool isLabelPropagationOn = IDEForm.Instance.GetCurrentLabelPropagationState().Direction != IDEForm.CommandType.TOOLS_LABEL_PROPAGATION_OFF;
            bool isOnboarding = IDEForm.Instance.IsGoingOnline;
            // The refresh below is skipped only when both hold; for example, with propagation off
            // while going online, or propagation on while not going online, the labels are
            // refreshed.
            bool isOnOnboardingWithLablePropOn = isLabelPropagationOn && isOnboarding;
            
            foreach (var rx in rxList)
            {
                // make the number of left ports equal channel count (which came from the file)
                rx.SetChannelCount(rx.GetLeftPorts().Length);

                // When skipped, the Rx left-port labels loaded from the file stay as they are
                // instead of being recomputed from the source blocks.
                if (!isOnOnboardingWithLablePropOn)
                {
                    // set the label of the Rx left ports from their links
                    for(int i=0;i < rx.GetChannelCount(); i++)
                    {
                        // i runs from 0 to the channel count, which was just made equal to the
                        // left-port count, so each left port is visited once.
                        var rxLeftPort = rx.GetLeftPort(i);
                        // Ports with no Label object are skipped, since SetLabelFromLink writes
                        // through the port label text.
                        if(rxLeftPort.Label != null)
                        {
                            foreach (GraphLink link in rxLeftPort.Links)
                            {
                                // If several links enter one port, each rewrites the label in turn
                                // and the last one processed decides the text.
                                SetLabelFromLink(link);
                            }
                        }
                    }

                }
            }

            // Handlers are attached only after every Rx has had its labels refreshed above.
            foreach (var rx in rxList)
            {
                // find the remote links and set names from them
                this.RegisterForConnectionChanges(rx);

                // Remove-then-add avoids a second subscription when the same Rx is processed
                // again.
                rx.LabelValueChanged -= this.rx_LabelValueChanged;
                rx.LabelValueChanged += this.rx_LabelValueChanged;
            }
            // Debug output of every tracked Rx once pairing is done.
            if (this.turnOnDebugging)
            {
                this.Dump("In PostReadInitialization");
            }
        }
        #endregion Public Methods - Reading Files


        #region Block Label and Port Label management

        /// <summary>
        /// Default reset used when an ordinary link leaves an Rx port: the port becomes "Ch N" and
        /// a mono route's port text is coloured white.
        /// </summary>
        private static void ClearLabelFromLink(GraphLink link)
        {
            ClearLabelFromLink(link, "Ch ", Color.White);
        }

        /// <summary>
        /// Resets the Rx port that the link entered to prefix plus its 1-based number; a link into
        /// port index 2 with prefix "Ch " gives "Ch 3". For a mono route the block label is also
        /// rewritten and moved onto port 0, so a BGM reset of a mono route leaves both the block
        /// label and port 0 reading "BGM 1".
        /// </summary>
        private static void ClearLabelFromLink(GraphLink link, string defaultLabelPrefix, Color color)
        {
            // A null link is ignored so OnLinkRemoved can pass whatever the event carries.
            if (link == null)
            {
                return;
            }

            // the sending block will have been set via the link between the two blocks
            var rx = link.ToAbstractNode as AudioRouteRx;
            // Only links that end at an Rx are handled; a removed link into any other block
            // changes nothing.
            if (rx == null)
            {
                return;
            }

            // get the port index
            var index = link.ToNodePort.Index;

            // set the port labels to default (these always exist)
            rx.UpdatePortLabelText(index, defaultLabelPrefix + (index + 1));

            // if mono, set label
            if (rx.GetChannelCount() == 1)
            {
                // Port 0 gets the colour passed in: white from the default overload, black from
                // the BGM reset in OnLinkRemoved.
                rx.SetPortLabelTextColor(0, color);
                // if given prefix, use; if empty, keep existing text
                if (!string.IsNullOrEmpty(defaultLabelPrefix))
                {
                    // With an empty prefix LabelString is left as it was, so the port text set on
                    // the next line is the existing block label.
                    rx.LabelString = defaultLabelPrefix + (index + 1);
                }
                // For mono routes this replaces the "prefix + number" text written above with the
                // block label.
                rx.UpdatePortLabelText(0, rx.LabelString);
                // make tooltip match
                rx.Label.tooltipText = rx.LabelString;

                // hide the block label, the port label shows the text
                if (rx.Label.Visible)
                {
                    // The block label is hidden only when visible, so an already hidden label is
                    // not assigned again.
                    rx.Label.Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns the first "Audio Route N" with N from 1 to 1000 that no Rx in rxList uses as its
        /// LabelString; with "Audio Route 1" and "Audio Route 3" in use it returns "Audio Route 2".
        /// Tx labels and Rx blocks not yet in rxList are not considered.
        /// </summary>
        public string GetDefaultLabel()
        {
            // Names are compared with case-sensitive string equality, so "audio route 1" does not
            // block "Audio Route 1".
            for (int i = 1; i <= 1000; i++)
            {
                string label = "Audio Route " + i;
                if (this.rxList.Any(rx => rx.LabelString.Equals(label)) == false)
                {
                    return label;
                }
            }

            // Reached only when all 1000 numbered names are taken; the result then has a trailing
            // space and no number.
            return "Audio Route ";
        }

        /// <summary>
        /// Works out text that describes the source output of the link and writes it on the Rx port
        /// the link enters. A ListenerStream gives its "labelN" property, where N is the source
        /// port index plus one. An Input gives its block label, or for multi-port inputs the port
        /// label text or port number. Other blocks give "labelN" if set, then port-label text, then
        /// the block label. Empty text leaves the port unchanged.
        /// </summary>
        public void SetLabelFromLink(GraphLink link)
        {
            if (link == null)
            {
                return;
            }

            // the sending block will have been set via the link between the two blocks
            var rx = link.ToAbstractNode as AudioRouteRx;
            // Links into anything other than an Rx are ignored, so this can be hooked to Tx output
            // ports and upstream blocks alike.
            if (rx == null)
            {
                return;
            }

            // get the port that link is to
            int index = link.ToNodePort.Index;

            // get the node and port that link is from
            var fromPort = (NodePort)link.FromPort;
            // The explicit cast passes null through, so this check catches a link with no source
            // port.
            if (fromPort == null)
            {
                return;
            }
            // Used for both block labels and per-port properties below.
            var node = link.FromAbstractNode;
            int srcIndex = fromPort.Index;

            // set the port label
            string labelText = string.Empty;
            // The property name is built from the 1-based source index: source port index 1 gives
            // "label2".
            string propGuide = "label";
            // For a stream the block label assigned next is replaced by the "labelN" property
            // value, so only that value reaches the port.
            if (node is ListenerStream)
            {
                labelText = node.LabelString;
                // stream have label on one side
                propGuide = propGuide + (srcIndex + 1);
                labelText = ((node as ListenerStream).GetProperty(propGuide)).GetValue().ToString();
            }
            else if (node is Input)
            {
                // A single-output Input keeps its block label; with more outputs the source port's
                // own text is used when present.
                var AllNodePorts = node.GetRightPorts();
                var port = fromPort;
                labelText = node.LabelString;
                if (AllNodePorts.Length > 1)
                {
                    if (port.Label != null && !string.IsNullOrEmpty(port.Label.Text))
                    {
                        labelText = port.Label.Text;
                    }
                    else
                    {
                        // Fallback for a multi-output Input port without text: the source port at
                        // index 2 gives "3".
                        labelText = (port.Index + 1).ToString();
                    }
                }
            }
            else
            {
                // Block label is the fallback when neither the property nor the port label
                // supplies text.
                labelText = node.LabelString;
                // other block type have labels on outName or OutLabel
                propGuide = propGuide + (srcIndex + 1);
                // Only a "labelN" property is looked up here; when it exists and holds a value its
                // text wins over the block label.
                var outputPortName = node.GetProperty(propGuide);
                if (outputPortName != null && outputPortName.GetValue() != null)
                {
                    labelText = outputPortName.GetValue().ToString();
                }
                else
                {
                    if (fromPort.Label != null && !string.IsNullOrEmpty(fromPort.Label.Text))      // probaby .txt file or gpio
                    {
                        // The source node supplies the text for a port that carries its own label.
                        labelText = node.GetPortLabelForLinkedAudioRoute(fromPort);
                    }
                }
            }

            // don't do blanks - default is what block name is, so no sense to update
            if (labelText.Equals(string.Empty))
            {
                // An empty result leaves the port text as it was.
                return;
            }

            // Written at the Rx input index the link enters, so a link into Rx port 3 renames only
            // that port.
            rx.UpdatePortLabelText(index, labelText);

            // if mono, set label color
            if (rx.GetChannelCount() == 1)
            {
                // Mono port text turns black once a source is linked, while ClearLabelFromLink's
                // default reset makes it white.
                rx.SetPortLabelTextColor(0, Color.Black);
            }
        }

        #endregion Block Label and Port Label management

        #region Block Cycle Detection

        /// <summary>
        /// Traces port by port unless a blending block is involved; the overload below can force a
        /// node-level trace.
        /// </summary>
        public bool LinkCreatesCycle(AbstractNode fromNode, int fromPortIndex, AbstractNode toNode, int toPortIndex)
        {
            return LinkCreatesCycle(fromNode, fromPortIndex, toNode, toPortIndex, false);
        }

        /// <summary>
        /// Returns true when linking fromNode's output fromPortIndex to toNode's input toPortIndex
        /// would let audio come back to its source. Only links into an Rx and links out of a Tx are
        /// examined; anything else returns false. For a link into an Rx the trace starts at its Tx
        /// peers and looks for the sender. For a link out of a Tx it starts at the destination's
        /// outputs and looks for the Tx's own Rx. checkAllPort makes every output be traced, not
        /// just the matching index.
        /// </summary>
        public bool LinkCreatesCycle(AbstractNode fromNode, int fromPortIndex, AbstractNode toNode, int toPortIndex, bool checkAllPort)
        {
            // Each query starts with an empty visited set; leftover entries from a previous query
            // would hide nodes from the search.
            this.targetNodes.Clear();
            if (this.cycleDebugging)
            {
                Console.WriteLine("LinkCreatesCycle: from " + DebugStr(fromNode) + "[" + fromPortIndex + "] to " + DebugStr(toNode) + "[" + toPortIndex + "]");
            }
            // Audio entering an Rx leaves through its Tx peers, so a loop exists if anything
            // downstream of those peers reaches the sender.
            if (toNode is AudioRouteRx)
            {
                AudioRouteRx route = toNode as AudioRouteRx;
                AudioRouteTx[] rxchilds = route.GetPeerTxes();
                if (fromNode is AudioRouteTx)
                {
                    // Linking a Tx back into its own Rx on the same channel is an immediate loop;
                    // for example, a peer Tx's port 0 linked to the Rx's port 0.
                    if (fromPortIndex == toPortIndex)
                    {
                        AudioRouteTx tx = fromNode as AudioRouteTx;
                        if (rxchilds.Contains(tx))
                        {
                            return true;
                        }
                    }
                    // Tx to Rx: from each peer Tx's output at the target index, the trace looks
                    // for arrival at the sending Tx's own Rx at fromPortIndex, since that is the
                    // channel the sending Tx carries.
                    foreach (var rxChild in rxchilds)
                    {
                        var port = rxChild.GetRightPort(toPortIndex);
                        if (port == null)
                        {
                            continue;
                        }
                        // PeerRx of the sending Tx is the node that must be reached for the new
                        // link to close a loop.
                        if (this.AudioReachesTargetPort(port, (fromNode as AudioRouteTx).PeerRx, fromPortIndex, "   "))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (fromNode is CRR)
                    {
                        // A CRR output labelled as a sum port, linked into an Rx whose first Tx
                        // peer feeds an AMM or AMMGated "Sum" input, is accepted at once without
                        // any tracing.
                        if (IsAmmSumCrrPort(fromNode.GetRightPort(fromPortIndex)))
                        {
                            // CanLinkCrrSumTo checks only the first Tx peer's port 0.
                            if (CanLinkCrrSumTo(route))
                            {
                                return false;
                            }
                        }
                        // If any Tx peer of the Rx already feeds a CRR input, the link counts as a
                        // loop unless IsBothPortsRc accepts the port pair.
                        if (IsCrrConnectionLooping(fromNode, fromPortIndex, route))
                        {
                            return true;
                        }

                    }
                    else if (fromNode is GPRC)
                    {
                        // Same idea for GPRC: a Tx peer feeding a GPRC input rejects the link
                        // unless the pair is RcOut into RcIn.
                        if (IsGprcConnectionLooping(fromNode, fromPortIndex, route))
                        {
                            return true;
                        }

                    }
                    AbstractNode senderNode = fromNode;
                    int senderPortIndex = fromPortIndex;
                    // A blending block can send any input to any output, so a per-channel trace is
                    // not enough and every Tx peer port is traced at node level.
                    bool traceAllPorts = this.BlendingBlock(senderNode);
                    foreach (AudioRouteTx rxChild in rxchilds)
                    {
                        // Either a blending sender or the caller's checkAllPort flag switches to
                        // the node-level trace.
                        if (traceAllPorts || checkAllPort)
                        {
                            foreach (var senderPort in rxChild.GetRightPorts())
                            {
                                if (senderPort == null)
                                {
                                    continue;
                                }
                                if (this.AudioReachesTargetNode(senderPort, senderNode, "   "))
                                {
                                    return true;
                                }
                            }

                            // After the node-level trace of this peer, its per-port trace is
                            // skipped.
                            continue;
                        }

                        // Non-blending senders are taken to pass input N to output N, so only the
                        // peer's output at the Rx channel index is traced.
                        var port = rxChild.GetRightPort(toPortIndex);
                        if (port == null)
                        {
                            continue;
                        }

                        // True when some path enters the sender at the input index equal to its
                        // sending output index.
                        if (this.AudioReachesTargetPort(port, senderNode, senderPortIndex, "   "))
                        {
                            return true;
                        }
                    }

                }
                // No Tx peer led back to the sender, so the link into the Rx is accepted.
                return false;
            }

            // Link out of a Tx: the new path runs from the Tx's Rx, so a loop exists if the
            // destination's outputs lead back to that Rx.
            if (fromNode is AudioRouteTx)
            {
                AudioRouteTx txNode = fromNode as AudioRouteTx;
                var txParent = txNode.PeerRx;
                // An unpaired Tx has no upstream Rx to reach, so no loop is reported.
                if (txParent == null)
                {
                    return false;
                }

                // A Tx into an AMM or AMMGated "Sum" input is accepted without tracing when the
                // Tx's Rx port 0 is fed from a CRR sum port.
                if (toNode is AMMGated || toNode is AMM)
                {
                    var toPort = toNode.GetLeftPort(toPortIndex);
                    if (toPort.Label.Text.Equals("Sum") || toPort.Label.Text.Equals("Sum"))
                    {
                        // CanLinkAmmSumTo looks only at Rx port 0 and the first CRR link found
                        // there.
                        if (CanLinkAmmSumTo(txNode))
                        {
                            return false;
                        }
                    }
                }
                else if (toNode is CRR)
                {
                    // The Rx's own input at fromPortIndex is examined, because the channel this Tx
                    // sends on enters the Rx at that same index.
                    if (IsCrrConnectionLooping(txParent, toNode, fromPortIndex, toPortIndex))
                    {
                        return true;
                    }

                }
                else if (toNode is GPRC)
                {
                    // Same check for a GPRC destination: the GPRC feeding the Rx channel and the
                    // destination input must form an RcOut to RcIn pair.
                    if (IsGprcConnectionLooping(txParent, toNode, fromPortIndex, toPortIndex))
                    {
                        return true;
                    }

                }
                // A blending destination, or checkAllPort, makes every destination output be
                // traced at node level towards the Tx's Rx.
                if (this.BlendingBlock(toNode) || checkAllPort)
                {
                    // broadcast to all root ports
                    foreach (var port in toNode.GetRightPorts())
                    {
                        if (this.AudioReachesTargetNode(port, txParent, "   "))
                        {
                            return true;
                        }
                    }
                    return false;
                }

                // Otherwise only the destination output with the same index is followed; Tx port 1
                // into a non-blending block's input 1 traces that block's output 1 and reports a
                // loop if some path enters the Rx at port 1.
                var port1 = toNode.GetRightPort(toPortIndex);
                if (port1 == null)
                {
                    return false;
                }
                // Matches the Rx at fromPortIndex, the input that feeds this Tx channel.
                return this.AudioReachesTargetPort(port1, txParent, fromPortIndex, "   ");
            }

            if (this.cycleDebugging)
            {
                Console.WriteLine("In AudioRouteManager.LinkCreatesCycle - link not from AudioRouteTx or to AudioRouteRx");
            }
            // Neither end is a route block, so this method finds nothing to check.
            return false;

        }

        /// <summary>
        /// Prefixes "Rx " or "Tx " to the block label for the debug trace; other blocks show only
        /// their label.
        /// </summary>
        private static string DebugStr(AbstractNode node)
        {
            string typestr = "";
            if (node is AudioRouteRx)
            {
                typestr = "Rx ";
            }
            else if (node is AudioRouteTx)
            {
                typestr = "Tx ";
            }
            return typestr + node.LabelString;
        }

        /// <summary>
        /// Depth-first trace that keeps channel identity. For each link leaving startPort it looks
        /// at the node reached and the input index entered, and reports a hit when that is
        /// targetNode at targetPortIndex. A blending node switches to the node-level search over
        /// all its outputs. An Rx hops to each Tx peer at the same index, and any other node
        /// continues from its output with the same index.
        /// </summary>
        private bool AudioReachesTargetPort(NodePort startPort, AbstractNode targetNode, int targetPortIndex, string preamble)
        {
            foreach (GraphLink senderLink in startPort.Links)
            {
                var senderNode = senderLink.ToAbstractNode;
                if (senderNode == null)
                {
                    continue;
                }
                if (this.cycleDebugging)
                {
                    Console.WriteLine(preamble + "AudioReachesTargetPort: from " + DebugStr(senderNode) + "[" + targetPortIndex + "]");
                }
                // The input index on the reached node; non-blending nodes continue from the output
                // with this same index.
                int interPort = senderLink.ToNodePort.Index;
                // A hit needs both the node and the input index to match.
                if (senderNode == targetNode && interPort == targetPortIndex)
                {
                    return true;
                }
                // Past a blending node channel identity is lost, so only reaching the target node
                // in any form counts.
                if (this.BlendingBlock(senderNode))
                {
                    // broadcast to all root ports
                    if (senderNode.GetRightPorts().Any(port => this.AudioReachesTargetNode(port, targetNode, preamble + "   ")))
                    {
                        return true;
                    }
                    continue;
                }

                // An Rx does not pass audio through its own outputs; its channel re-emerges from
                // every Tx peer at the same index.
                if (senderNode is AudioRouteRx)
                {
                    // rx hops along route peer HWIO port matcher
                    foreach (var senderChild in (senderNode as AudioRouteRx).GetPeerTxes())
                    {
                        // Each Tx peer is itself compared against the target, which matters when
                        // the target is a Tx.
                        senderNode = senderChild;
                        if (senderNode == targetNode && interPort == targetPortIndex)
                        {
                            return true;
                        }
                        // The peer's output at the entered index continues the trace.
                        var port = senderChild.GetRightPort(interPort);
                        if (this.AudioReachesTargetPort(port, targetNode, targetPortIndex, preamble + "   "))
                        {
                            return true;
                        }
                    }
                    continue;
                }

                // just follow out correct port at target node
                var port1 = senderNode.GetRightPort(interPort);
                if (port1 == null)
                {
                    continue;
                }
                // Recursion adds three spaces to the debug preamble for each level.
                if (this.AudioReachesTargetPort(port1, targetNode, targetPortIndex, preamble + "   "))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Node-level reachability that ignores port indices, used once a blending block is met.
        /// For each link on startPort it takes the node at the other end, depending on which side
        /// startPort is on, and reports a hit when that node is targetNode. Otherwise it expands
        /// the node once per query through all its outputs, with targetNodes recording the nodes
        /// already expanded.
        /// </summary>
        private bool AudioReachesTargetNode(NodePort startPort, AbstractNode targetNode, string preamble)
        {
            foreach (GraphLink senderLink in startPort.Links)
            {
                AbstractNode senderNode;
                // startPort is the link's source, so the node reached is the link's target.
                if (senderLink.FromPort == startPort)
                {
                    senderNode = senderLink.ToAbstractNode;
                    if (senderNode == null)
                    {
                        continue;
                    }
                    if (this.cycleDebugging)
                    {
                        Console.WriteLine(preamble + "AudioReachesTargetNode: from " + senderNode.LabelString);
                    }
                    if (senderNode == targetNode)
                    {
                        return true;
                    }
                }
                else
                {
                    // We are working the tree backwards, look at the FromPort side
                    senderNode = senderLink.FromAbstractNode;
                    // A link with no source node is skipped.
                    if (senderNode == null)
                    {
                        continue;
                    }
                    if (this.cycleDebugging)
                    {
                        Console.WriteLine(preamble + "AudioReachesTargetNode: from " + senderNode.LabelString);
                    }
                    if (senderNode == targetNode)
                    {
                        return true;
                    }
                }

                // A node already expanded in this query is not searched again, even when reached
                // from a different start port.
                if (this.targetNodes.Contains(senderNode))
                {
                    continue;
                }
                // Marked before recursing, so a loop in the existing graph reaches this check
                // instead of recursing again.
                this.targetNodes.Add(senderNode);

                // Any stops at the first output that leads to the target.
                if (senderNode.GetRightPorts().Any(port => this.AudioReachesTargetNode(port, targetNode, preamble + "   ")))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true for the ten listed block types, which the cycle search treats as able to
        /// send any input to any output and so traces at node level; other blocks are traced
        /// channel by channel.
        /// </summary>
        private bool BlendingBlock(AbstractNode node)
        {
            if (node is MatrixMixer)
            {
                return true;
            }
            if (node is STDMixer)
            {
                return true;
            }
            if (node is Router)
            {
                return true;
            }
            if (node is Crossover)
            {
                return true;
            }
            if (node is CRR)
            {
                return true;
            }
            if (node is GPRC)
            {
                return true;
            }
            if (node is AMM)
            {
                return true;
            }
            if (node is AMMGated)
            {
                return true;
            }
            if (node is AutoMicMix)
            {
                return true;
            }
            if (node is SSelector) // Selector block route trace all ports
            {
                return true;
            }

            // Route blocks are port-matched by design, so they return before the debug check
            // below.
            if (IsViaBlock(node))
            {
                return false;
            }

            // The per-index trace assumes as many outputs as inputs; with debugging on, blocks
            // where the counts differ are reported.
            if (this.cycleDebugging && node.GetRightPorts().Length != node.GetLeftPorts().Length)
            {
                Console.WriteLine("In AudioRouteManager.blendingBlock -  block type ins != outs for " + node.TitleString);
            }
            return false;
        }

        /// <summary>
        /// Rx and Tx blocks carry channels straight through and are excluded from the debug
        /// port-count report.
        /// </summary>
        private static bool IsViaBlock(AbstractNode node)
        {
            return (node is AudioRouteRx || node is AudioRouteTx);
        }

        #endregion Block Cycle Detection

        #region Audio Routing

        /// <summary>
        /// Asks the user for a new channel count between 1 and 32, starting at the current count,
        /// then shrinks or grows the Rx inside one undo transaction. Cancel, a count below 1 or an
        /// unchanged count does nothing; going from 2 to 5 adds 3 channels and going from 4 to 1
        /// removes 3.
        /// </summary>
        public void AddChannelsToAudioRoute(AudioRouteRx rx)
        {
            // Stays -1 when the dialog is not confirmed, which the check below turns into an early
            // return.
            int count = -1;

            int currentRows = rx.GetChannelCount();
            using (var form = new VariableCountRequest())
            {

                // Prep the Count setter
                form.Text = "Audio Route";
                form.SetLabelLocation(14, 32);
                form.SetSpinnerLocation(135, 28);
                // The spinner bounds are 1 and 32 channels, with the current count as the starting
                // value.
                form.SetSpinnerNumeric(1M, 32M, currentRows);
                form.SetMessage("Channels");      // hard coded to same as properties

                // The count is read only when the dialog closes with OK.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    count = form.GetCount;
                }
            }

            // Example: a route with 4 channels where the user keeps 4 returns here with no
            // transaction started.
            if (count < 1 || count == currentRows)
            {
                return;
            }

            // if undo manager, then edit block changes and link creation/destruction under same transaction
            if (rx.View.GraphDoc.UndoManager != null)
            {
                rx.View.GraphDoc.UndoManager.StartTransaction();
            }

            // The difference picks the direction: current 6 and new 2 removes 4 channels.
            if (count < currentRows)
            {
                this.DecrementChannels(rx, currentRows - count);
            }
            else
            {
                this.AugmentChannels(rx, count - currentRows);
            }

            if (rx.View.GraphDoc.UndoManager != null)
            {
                rx.View.GraphDoc.UndoManager.FinishTransaction("Change Channel Count");
            }
        }

        /// <summary>
        /// Lets the Rx create the new ports, then attaches link handlers to the new left ports
        /// only, so existing ports do not get a second subscription. Going from 2 to 5 channels
        /// hooks ports 2, 3 and 4. If the route was mono, port 0 is relabelled from its links,
        /// since in mono form that port carried the block label text.
        /// </summary>
        private void AugmentChannels(AudioRouteRx rx, int numToAdd)
        {
            int currentChannelCount = rx.GetChannelCount();
            // Target count: 2 existing plus 3 added gives 5.
            int newChannelCount = currentChannelCount + numToAdd;

            // let node make ports, update label to default value

            rx.BumpChannelCount(newChannelCount);

            // Existing ports keep their handlers; a port with index below the old count is
            // skipped.
            foreach (var port in rx.GetLeftPorts())
            {
                // only do new ports
                if (port.Index < currentChannelCount)
                {
                    continue;
                }
                port.OnLinkConnected -= this.OnLinkConnected;
                port.OnLinkConnected += this.OnLinkConnected;
                port.OnLinkRemoved -= this.OnLinkRemoved;
                port.OnLinkRemoved += this.OnLinkRemoved;
            }

            // Only a route that was mono before the change needs port 0 recomputed from its
            // source.
            if (currentChannelCount == 1)
            {
                foreach (GraphLink link in rx.GetLeftPort(0).Links)
                {
                    this.SetLabelFromLink(link);
                }
            }

            if (this.turnOnDebugging)
            {
                this.Dump("After Add Channels");
            }
        }

        /// <summary>
        /// Detaches the link handlers from the ports about to go, then lets the Rx drop them. Going
        /// from 4 to 1 unhooks ports 1, 2 and 3. If the result is mono, port 0 is relabelled from
        /// its links.
        /// </summary>
        private void DecrementChannels(AudioRouteRx rx, int numToRemove)
        {
            int currentChannelCount = rx.GetChannelCount();
            int newChannelCount = currentChannelCount - numToRemove;

            // The port array is read before the reduction so the ports being removed can still be
            // reached.
            var ports = rx.GetLeftPorts();
            // i runs over the removed indices only, from the new count up to the old count minus
            // one.
            for (int i = newChannelCount; i < currentChannelCount; ++i)
            {
                ports[i].OnLinkConnected -= this.OnLinkConnected;
                ports[i].OnLinkRemoved -= this.OnLinkRemoved;
            }
            // After this call the Rx has newChannelCount left ports.
            rx.ReduceChannelCount(newChannelCount);

            if (this.turnOnDebugging)
            {
                this.Dump("After Remove Channels");

            }

            // if mono, reset label name

            if (newChannelCount == 1)
            {
                // A route that became mono takes its port 0 text from the block linked to it.
                foreach (GraphLink link in rx.GetLeftPort(0).Links)
                {
                    this.SetLabelFromLink(link);
                }
            }

            if (this.turnOnDebugging)
            {
                this.Dump("After Remove Channels");
            }
        }

        /// <summary>
        /// Returns the first Rx found on any link of the node's output ports, whichever end of the
        /// link the Rx is on, scanning ports and links in order; null if there is none.
        /// </summary>
        public AudioRouteRx LocateRx(AbstractNode node)
        {
            // Only output ports are scanned, so an Rx reached only through the node's inputs is
            // not found.
            foreach (var port in node.GetRightPorts())
            {
                foreach (GraphLink link in port.Links)
                {
                    // An Rx as the link's target is checked before an Rx as its source.
                    if (link.ToAbstractNode is AudioRouteRx)
                    {
                        return (AudioRouteRx)link.ToAbstractNode;
                    }
                    if (link.FromAbstractNode is AudioRouteRx)
                    {
                        return (AudioRouteRx)link.FromAbstractNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Like the general overload, but only scans CRR outputs from the first RCMicsOut port
        /// through the first RCChainOut port, both included; if those are at indexes 3 and 6, ports
        /// 3 to 6 are searched.
        /// </summary>
        public AudioRouteRx LocateRx(CRR crr)
        {
            // Both bounds come from the same lookup on port type, and the loop uses them as an
            // inclusive range.
            int firstIndex = crr.FindFirstIndexByTypeFromRightPorts(CRR.CrrPortType.RCMicsOut);
            int lastIndex = crr.FindFirstIndexByTypeFromRightPorts(CRR.CrrPortType.RCChainOut);
            var ports = crr.GetRightPorts();
            // An empty range, where the first index is after the last, returns null without
            // scanning.
            for (int i = firstIndex; i <= lastIndex; ++i)
            {
                foreach (GraphLink link in ports[i].Links)
                {
                    if (link.ToAbstractNode is AudioRouteRx)
                    {
                        return (AudioRouteRx)link.ToAbstractNode;
                    }
                    if (link.FromAbstractNode is AudioRouteRx)
                    {
                        return (AudioRouteRx)link.FromAbstractNode;
                    }
                }
            }
            return null;
        }

        #endregion Audio Routing

        #region Event Handlers

        #region Node Changed Event Handlers

        /// <summary>
        /// Dispatches on the added node's type. Input blocks get block-label tracking and
        /// ListenerStream blocks get property tracking; other IO nodes get nothing. Other non-route
        /// blocks with outputs get property or block-label tracking. An Rx is registered and, if it
        /// has no peers, may get a new Tx. A Tx is paired either through a PeerRx it already has or
        /// through its peerNodeID.
        /// </summary>
        private void OnNodeAdded(object sender, GraphDocEventArgs args)
        {
            // Events with no node are ignored.
            if (args == null || args.Node == null)
            {
                return;
            }
            // Nodes of other owners are ignored; each owner's manager handles its own.
            if (this.ownerDSP != args.Node.OwnerDSP)
            {
                return;
            }

            var node = args.Node;
            // IO nodes always return inside this branch, whether or not they are tracked.
            if (node is IONode)
            {
                var ioNode = node as IONode;
                // An Input is tracked through its block label, which OnLabelChanged forwards to
                // linked Rx ports.
                if (ioNode is Input)
                {
                    // handle just special case
                    this.RegisterForLabelChanges(ioNode);
                    return;
                }

                // A ListenerStream names its outputs through numbered properties, so its property
                // changes are tracked instead.
                if (ioNode is ListenerStream)
                {
                    // handle just special case
                    this.RegisterForLabelsChanges(ioNode as ListenerStream);
                }
                return;
            }

            // Every remaining node that is not a route block returns inside this branch.
            if (!(node is AudioRouteTx) && !(node is AudioRouteRx))
            {
                // A block with no outputs cannot feed an Rx, so nothing is hooked.
                if (!HasRightPorts(node))
                {
                    return;
                }

                // Blocks with "label1" or "outName1" properties name each output separately;
                // others only have a block label.
                if (HasPortLabelProperties(node))
                {
                    this.RegisterForLabelsChanges(node);
                }
                else
                {
                    this.RegisterForLabelChanges(node);
                }
                return;
            }

            // get the Rx and Tx nodes

            var txNode = args.Node as AudioRouteTx;
            // Exactly one of txNode and rxNode can be non-null past this point.
            var rxNode = args.Node as AudioRouteRx;

            // if we are adding an Rx node
            if (rxNode != null)
            {
                // The tooltip starts out equal to the block label.
                rxNode.Label.tooltipText = rxNode.LabelString;

                // if mono, transfer block label to port label, if in library and not linked yet
                if (rxNode.GetChannelCount() == 1 && !rxNode.PortIsLinked(0))
                {
                    // Moves the block label onto port 0 while the mono route still has no incoming
                    // link.
                    rxNode.TransferBlockLabelToPortLabel();
                }

                // if we are adding a stand alone Rx node (used for read)
                if (!rxNode.HasPeerTxes())
                {
                    // Repeats the owner check for the Rx itself before anything is created or
                    // tracked.
                    if (rxNode.OwnerDSP != this.ownerDSP)
                    {
                        return;
                    }

                    // constructingByHand is set when adding from Library
                    if (!this.constructingByHand && !rxNode.HasBeenPaired)
                    {
                        // CreateTX places the new Tx beside the Rx with the same channel count and
                        // sets its PeerRx; AddTx below registers it on the Rx side, so both
                        // directions are paired.
                        var newTx = this.CreateTX(rxNode);
                        // The created Tx can be deleted on its own; OnNodeRemoved then removes the
                        // Rx once its last peer is gone.
                        newTx.Deletable = true;
                        // copy name from block, not label (which does not propagate)
                        newTx.TitleString = rxNode.TitleString;
                        // Block label is copied as well as the title, so both blocks of the pair
                        // show the same name.
                        newTx.LabelString = rxNode.LabelString;
                        // The tooltip is only reassigned when it differs from the Rx label.
                        if (newTx.Label.tooltipText != rxNode.LabelString)
                        {
                            newTx.Label.tooltipText = rxNode.LabelString;
                        }
                        // copy node id for later lookup when link is added
                        newTx.GetProperty("peerNodeID").SetValue(rxNode.NodeID);
                        // From here the Rx has a peer, so HasPeerTxes is true if this node is
                        // added again.
                        rxNode.AddTx(newTx);
                    }

                    // Only an Rx without peers on arrival is appended to rxList here; one that
                    // already holds peers is not added.
                    this.rxList.Add(rxNode);
                    if (this.turnOnDebugging)
                    {
                        this.DumpOwnerRoutes();
                    }
                }

                // check for remote port labels we need to fetch
                this.RegisterForConnectionChanges(rxNode);

                // Remove-then-add keeps a single subscription if the same Rx is added again.
                rxNode.LabelValueChanged -= this.rx_LabelValueChanged;
                rxNode.LabelValueChanged += this.rx_LabelValueChanged;

                if (this.turnOnDebugging)
                {
                    this.Dump("After Add Rx");
                }

                return;
            }

            // Any other node type that reaches this point is ignored.
            if (txNode == null)
            {
                return;
            }


            // set tx channel count to that of the peer rx
            if (txNode.PeerRx != null)
            {
                // A Tx that already knows its Rx is registered on that Rx; no id lookup is needed.
                rxNode = txNode.PeerRx;
                // Pairing is completed from the Rx side.
                rxNode.AddTx(txNode);

                // if mono, transfer block label to port label, if in library and not linked yet
                // don't do this if the route carries a BGM port
                if (rxNode.GetChannelCount() == 1 && !rxNode.PortIsLinked(0) && !(rxNode.ContainsBgmPort()))
                {
                    // The Tx shows the block label on port 0 while its mono route is unlinked; a
                    // route carrying a BGM port is excluded by the condition.
                    txNode.TransferBlockLabelToPortLabel();
                }

                // Remove-then-add avoids a duplicate subscription.
                txNode.LabelValueChanged -= this.tx_LabelValueChanged;
                txNode.LabelValueChanged += this.tx_LabelValueChanged;

                // Hooks the Tx output ports so later links from them reach the label handlers.
                this.RegisterForConnectionChangesForTx(txNode);
                return;
            }
            // Without a PeerRx the Tx is paired through the stored id; the value is cast straight
            // to string.
            var nodeId = (string)txNode.GetProperty("peerNodeID").GetValue();
            // Only an Rx already in rxList can be found.
            rxNode = this.GetRxFromNodeId(nodeId);
            // With no matching Rx the Tx stays unpaired and gets no handlers here.
            if (rxNode == null)
            {
                return;
            }
            // Title and label follow the Rx so both ends of the route show the same name.
            txNode.TitleString = rxNode.TitleString;
            txNode.LabelString = rxNode.LabelString;
            txNode.Label.tooltipText = txNode.LabelString;
            // Tx outputs are sized to the Rx inputs, so channel N of the Rx leaves on Tx port N.
            txNode.SetChannelCount(rxNode.GetChannelCount());
            // Pairing is set from both sides, as in DoPostReadInitialization.
            txNode.SetPeerRx(rxNode);
            rxNode.AddTx(txNode);

            {
                // synchronize port labels


                var rxLabels = rxNode.GetLeftPorts();
                // Rx port label texts are copied to the Tx ports with the same index; Rx port 1
                // showing "Mic 2" makes Tx port 1 show "Mic 2".
                for (int i = 0; i < rxLabels.Length; ++i)
                {
                    // Rx ports without a Label object leave the Tx port text as it was.
                    if (rxLabels[i].Label != null)
                    {
                        txNode.UpdatePortLabelText(i, rxLabels[i].Label.Text);
                    }
                }
                // Same mono, unlinked and non-BGM condition as the PeerRx branch above.
                if (rxNode.GetChannelCount() == 1 && !rxNode.PortIsLinked(0) && !(rxNode.ContainsBgmPort()))
                {
                    txNode.TransferBlockLabelToPortLabel();
                }
                txNode.LabelValueChanged -= this.tx_LabelValueChanged;
                txNode.LabelValueChanged += this.tx_LabelValueChanged;
            }

            // check for remote port labels we need to fetch
            this.RegisterForConnectionChangesForTx(txNode);

            if (this.turnOnDebugging)
            {
                this.Dump("After Add Tx");
            }
        }

        private void tx_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
        }
        private void rx_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
        }

        /// <summary>
        /// Reverses the subscriptions of OnNodeAdded; unlike OnNodeAdded it has no owner check.
        /// Removing an Rx also removes all its Tx peers from the document. Removing a Tx detaches
        /// it from its Rx and removes the Rx once no peers remain: with two Tx peers, deleting one
        /// keeps the Rx, and deleting the second removes the Rx too.
        /// </summary>
        private void OnNodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (args == null || args.Node == null)
            {
                return;
            }

            var node = args.Node;
            // IO nodes are unhooked by type and always return inside this branch.
            if (node is IONode)
            {
                var ioNode = node as IONode;
                // tie in to any type - if input or listener, check for linked audio routes after property value changed
                if (ioNode is Input)
                {
                    // Drops the block-label handler attached by OnNodeAdded for Input nodes.
                    this.UnRegisterForLabelChanges(ioNode);
                    return;
                }

                if (ioNode is ListenerStream)
                {
                    this.UnRegisterForLabelsChanges(ioNode as ListenerStream);
                }
                return;
            }
            // Non-route blocks are unhooked the same way they were hooked, chosen by whether they
            // have numbered label properties.
            if (!(node is AudioRouteRx) && !(node is AudioRouteTx))
            {
                if (!HasRightPorts(node))
                {
                    return;
                }

                if (HasPortLabelProperties(node))
                {
                    this.UnRegisterForLabelsChanges(node);
                }
                else
                {
                    this.UnRegisterForLabelChanges(node);
                }
                return;
            }

            // get the rx and tx nodes

            var rxNode = args.Node as AudioRouteRx;
            // Removing an Rx takes its whole route with it.
            if (rxNode != null)
            {
                // Each peer Tx is removed from the owner's document if that document still
                // contains it.
                foreach (var txNode in rxNode.GetPeerTxes())
                {
                    this.RemoveAudioRoute(txNode);
                }
                // After this, GetRxFromNodeId can no longer pair a Tx to this Rx.
                this.rxList.Remove(rxNode);
                // Drops the link handlers from the Rx left ports.
                this.UnRegisterForConnectionChanges(rxNode);
                rxNode.LabelValueChanged -= this.rx_LabelValueChanged;
                if (this.turnOnDebugging)
                {
                    this.Dump("After Remove Rx");
                }

                return;
            }

            // Any node that is neither Rx nor Tx has returned before this point.
            var txNode1 = args.Node as AudioRouteTx;
            if (txNode1 == null)
            {
                return;
            }
            // An unpaired Tx has no Rx to update.
            var txParent = txNode1.PeerRx;
            if (txParent == null)
            {
                return;
            }
            // The Rx forgets this peer before its peer count is checked.
            txParent.RemovePeerTx(txNode1);
            // An Rx left with no Tx peers is removed as well.
            if (txParent.GetNumPeers() < 1)
            {
                // Removal happens inside a try/catch in RemoveAudioRoute, so a failure there is
                // logged rather than thrown.
                this.RemoveAudioRoute(txParent);
            }
            txNode1.LabelValueChanged -= this.tx_LabelValueChanged;
            this.UnregisterForConnectionChangesForTx(txNode1);

            if (this.turnOnDebugging)
            {
                this.Dump("After Remove Tx");
            }
        }

        #endregion Node Changed Event Handlers

        /// <summary>
        /// Uses "Ch " as the port label prefix.
        /// </summary>
        public AudioRouteTx CreateTX(AudioRouteRx node)
        {
            return this.CreateTX(node, "Ch ");
        }

        /// <summary>
        /// Builds a Tx from the configured node info with one output per Rx channel, gives it this
        /// owner, places it 24 units right of the Rx and pairs it to the Rx. An Rx at (100, 50)
        /// that is 80 wide gives a Tx at (204, 50). The Tx is added to the owner's document when a
        /// composite view exists and is returned either way.
        /// </summary>
        public AudioRouteTx CreateTX(AudioRouteRx node, string defaultLabelPrefix)
        {
            // Without a composite view there is no document to add the Tx to.
            var comp = this.ownerDSP.CompositeView;
            GraphDoc graphDoc = null;
            if (comp != null)
            {
                graphDoc = comp.Document as GraphDoc;
            }

            // offset from side of node
            var loc = new Point((int)(node.Location.X + node.Width + 24), (int)node.Location.Y);
            // set the block size based on the node
            NodeInfo nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.AudioRouteTx", 0);
            // Right port count is set on the node info before the instance is created from it.
            nodeInfo.RightPortInfo.Count = node.GetChannelCount();

            // The created instance is cast to AudioRouteTx.
            var newTxNode = (AudioRouteTx)AbstractNode.CreateInstance(nodeInfo, this.ownerDSP);
            newTxNode.OwnerDSP = this.ownerDSP;            // must be set before add to group book-keeping
            // Location is the point computed above, level with the Rx.
            newTxNode.Location = loc;
            // Port labels start as prefix plus the 1-based channel number.
            newTxNode.SetChannelCount(node.GetChannelCount(), defaultLabelPrefix);
            // Only the Tx side is paired here; the Rx side is registered by the caller or by
            // OnNodeAdded.
            newTxNode.SetPeerRx(node);
            Console.WriteLine("ARM: Create new AudioRouteTx block. Set owner, location.");

            // When there is no document the Tx exists only as the returned object.
            if (graphDoc != null)
            {
                graphDoc.Add(newTxNode);
                Console.WriteLine("ARM: Add AudioRouteTx block [" + newTxNode.NodeID + "] to CompositeView");
            }
            else
            {
                // The caller still receives the Tx, which is not placed in any document.
                Console.WriteLine("ARM: On Document.Add, no CompositeView yet, cannot add to Document");
            }
            return newTxNode;
        }

        /// <summary>
        /// Uses "Ch " as the port label prefix.
        /// </summary>
        public AudioRouteRx CreateRX(int channelCount, int x, int y)
        {
            return this.CreateRX(channelCount, x, y, "Ch ");
        }

        /// <summary>
        /// Builds an Rx from the configured node info with channelCount inputs at the given
        /// position, gives it this owner and adds it to the owner's document if one exists. The Rx
        /// is not added to rxList by this method.
        /// </summary>
        public AudioRouteRx CreateRX(int channelCount, int x, int y, string defaultLabelPrefix)
        {
            var comp = this.ownerDSP.CompositeView;
            GraphDoc graphDoc = null;
            if (comp != null)
            {
                graphDoc = comp.Document as GraphDoc;
            }

            // Position is used exactly as given.
            var loc = new Point(x, y);

            // set the block size based on the node
            NodeInfo nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.AudioRouteRx", 0);
            // Left port count is set on the node info before the instance is created from it.
            nodeInfo.LeftPortInfo.Count = channelCount;

            // The created instance is cast to AudioRouteRx.
            var newRxNode = (AudioRouteRx)AbstractNode.CreateInstance(nodeInfo, this.ownerDSP);
            newRxNode.OwnerDSP = this.ownerDSP;            // must be set before add to group book-keeping
            newRxNode.Location = loc;
            // Port labels start as prefix plus the 1-based channel number.
            newRxNode.SetChannelCount(channelCount, defaultLabelPrefix);
            Console.WriteLine("ARM: Create new AudioRouteRx block. Set owner, location.");

            // When there is no document the Rx exists only as the returned object.
            if (graphDoc != null)
            {
                graphDoc.Add(newRxNode);
                Console.WriteLine("ARM: Add AudioRouteRx block [" + newRxNode.NodeID + "] to CompositeView");
            }
            else
            {
                Console.WriteLine("ARM: On Document.Add, no CompositeView yet, cannot add to Document");
            }
            return newRxNode;
        }

        /// <summary>
        /// Removes a route block from the owner's document when that document contains it.
        /// Exceptions from the removal are caught and logged, so a failed removal leaves the node
        /// in place without reaching the caller.
        /// </summary>
        private void RemoveAudioRoute(AbstractNode routeNode)
        {
            var comp = this.ownerDSP.CompositeView;
            GraphDoc graphDoc = null;
            if (comp != null)
            {
                graphDoc = comp.Document as GraphDoc;
            }
            // Both conditions are needed; a node that is not in the document reaches the else
            // branch and its message.
            if (graphDoc != null && graphDoc.Contains(routeNode))
            {
                try
                {
                    graphDoc.Remove(routeNode);
                }
                catch
                {
                    // The node stays in the document after a caught exception.
                    Console.WriteLine("AudioRoute: On Document.Remove, exception thrown and caught, (and ignored, for now...)");
                }
            }
            else
            {
                // Also printed when a document exists but does not contain the node.
                Console.WriteLine("AudioRoute: On Document.Remove, no CompositeView, cannot remove");
            }
        }
        /// <summary>
        /// Hooks link connect and remove events on every Rx input port; remove-then-add keeps one
        /// subscription per port.
        /// </summary>
        public void RegisterForConnectionChanges(AudioRouteRx rx)
        {
            foreach (var port in rx.GetLeftPorts())
            {
                port.OnLinkConnected -= this.OnLinkConnected;
                port.OnLinkConnected += this.OnLinkConnected;
                port.OnLinkRemoved -= this.OnLinkRemoved;
                port.OnLinkRemoved += this.OnLinkRemoved;
            }
        }
        /// <summary>
        /// Unhooks the same handlers from every Rx input port.
        /// </summary>
        private void UnRegisterForConnectionChanges(AudioRouteRx rx)
        {
            foreach (var port in rx.GetLeftPorts())
            {
                port.OnLinkConnected -= this.OnLinkConnected;
                port.OnLinkRemoved -= this.OnLinkRemoved;
            }
        }
        /// <summary>
        /// Hooks link connect and remove events on every Tx output port, with remove-then-add.
        /// </summary>
        public void RegisterForConnectionChangesForTx(AudioRouteTx tx)
        {
            foreach (var port in tx.GetRightPorts())
            {
                port.OnLinkConnected -= this.OnLinkConnected;
                port.OnLinkConnected += this.OnLinkConnected;
                port.OnLinkRemoved -= this.OnLinkRemoved;
                port.OnLinkRemoved += this.OnLinkRemoved;
            }
        }
        /// <summary>
        /// Unhooks the same handlers from every Tx output port.
        /// </summary>
        private void UnregisterForConnectionChangesForTx(AudioRouteTx tx)
        {
            foreach (var port in tx.GetRightPorts())
            {
                port.OnLinkConnected -= this.OnLinkConnected;
                port.OnLinkRemoved -= this.OnLinkRemoved;
            }
        }

        /// <summary>
        /// Handles a block-label change on a block without numbered label properties. For each
        /// linked output, the first link that has a target node decides what happens; if that
        /// target is an Rx, the Rx port is relabelled through SetLabelFromLink. A port that first
        /// feeds some other block and then an Rx is not updated.
        /// </summary>
        private void OnLabelChanged(object sender, CreatorPropertyEventArgs args)
        {
            var node = sender as AbstractNode;

            // ignore if node is not visible
            if (node == null || !node.Visible)
            {
                return;
            }

            // Outputs are the only ports that can feed an Rx.
            var ports = node.GetRightPorts();

            if (ports == null || ports.Length == 0)
            {
                return;
            }

            // Unlinked ports are skipped through the Linked check.
            foreach (var port in ports)
            {
                if (port.Linked)
                {
                    AbstractNode node1 = null;
                    GraphLink linkX = null;
                    // Stops at the first link with a target; later links on the same port are not
                    // looked at.
                    foreach (GraphLink link in port.Links)
                    {
                        if (link.ToAbstractNode != null)
                        {
                            node1 = link.ToAbstractNode;
                            linkX = link;
                            break;
                        }
                    }
                    // Relabelling happens only when that first target is an Rx.
                    if (node1 is AudioRouteRx)
                    {
                        this.SetLabelFromLink(linkX);
                    }
                }
            }
        }

        /// <summary>
        /// A new link into an Rx port takes its name from the source; SetLabelFromLink ignores
        /// links that do not end at an Rx.
        /// </summary>
        private void OnLinkConnected(object sender, NodePortEventArgs args)
        {
            var link = args.Link;

            this.SetLabelFromLink(link);
        }

        /// <summary>
        /// Resets the Rx port the link entered: "BGM N" in black when the route's first Tx peer
        /// sends that channel into a GPRC BGM input, otherwise "Ch N" in white.
        /// </summary>
        private void OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            var link = args.Link;

            // The check needs the link's Rx end to still report its Tx peer.
            if (this.IsConnectedToGprcsBgmPort(link))
            {
                // Setting connected port label to "BGM 1"
                ClearLabelFromLink(link, "BGM ", Color.Black);
            }
            else
            {
                // reset the label to default
                ClearLabelFromLink(link);
            }
        }

        /// <summary>
        /// Runs once from the constructor over all of the owner's module nodes; blocks with outputs
        /// get property tracking when they have numbered label properties and block-label tracking
        /// otherwise.
        /// </summary>
        private void RegisterForLabelChanges()
        {
            var nodes = this.ownerDSP.GetAllModuleNodes();

            foreach (SPModuleNode node in nodes)
            {
                // Blocks without outputs cannot feed an Rx and are skipped.
                if (node.GetRightPorts().Length == 0)
                {
                    continue;
                }

                // Same choice as OnNodeAdded makes for blocks added later.
                if (HasPortLabelProperties(node))
                {
                    this.RegisterForLabelsChanges(node);
                }
                else
                {
                    this.RegisterForLabelChanges(node);
                }
            }
        }
        /// <summary>
        /// Property changes go to OnLabelsPropertyValueChanged, which handles "label" and numbered
        /// "labelN" or "outNameN" names.
        /// </summary>
        private void RegisterForLabelsChanges(AbstractNode node)
        {
            node.PropertyValueChanged -= this.OnLabelsPropertyValueChanged;        // remove first to make sure not duplicated
            node.PropertyValueChanged += this.OnLabelsPropertyValueChanged;
        }

        /// <summary>
        /// Undoes RegisterForLabelsChanges.
        /// </summary>
        private void UnRegisterForLabelsChanges(AbstractNode node)
        {
            node.PropertyValueChanged -= this.OnLabelsPropertyValueChanged;
        }

        /// <summary>
        /// Relabels each Rx reached through the first targeted link of each linked output, using
        /// the source's current naming; the blockName argument is not read.
        /// </summary>
        private void DoBlockLabelChanged(AbstractNode node, string blockName)
        {
            var ports = node.GetRightPorts();

            if (ports == null || ports.Length == 0)
            {
                return;
            }

            foreach (var port in ports)
            {

                if (!port.Linked)
                {
                    continue;
                }

                AbstractNode toNode = null;
                NodePort toPort = null;
                GraphLink toLink = null;
                // Only the first link that has a target is taken for each port.
                foreach (GraphLink link in port.Links)
                {
                    if (link.ToAbstractNode != null)
                    {
                        toNode = link.ToAbstractNode;
                        toPort = link.ToPort as NodePort;
                        toLink = link;
                        break;
                    }
                }
                // A link whose target port is not a NodePort is skipped.
                if (toPort != null && toNode is AudioRouteRx)
                {
                    this.SetLabelFromLink(toLink);
                }
            }
        }

        /// <summary>
        /// Reacts to a changed property on a block with numbered port names. A plain "label" change
        /// matters only for an Input whose IsNodeHiding is true, and relabels through
        /// DoBlockLabelChanged. A numbered name is cut to its number: "outName3" gives 3, so port
        /// index 2; the new value is then written straight onto the Rx port that port feeds. Names
        /// whose leftover text is not a positive number, such as "labelColor", are ignored.
        /// </summary>
        private void OnLabelsPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            var node = sender as AbstractNode;
            // Property names decide the path; "label" exactly takes the first branch and never
            // reaches the numbered one.
            var msg = args.Property.Name;

            // Input node has label property instead of output names
            if (msg.Equals("label"))
            {
                // Converted before the type check, so the new value is assumed to be present.
                string newName = args.NewValue.ToString();
                // A plain "label" on a node that is not an Input falls through and does nothing.
                if (node is Input)
                {
                    // An Input with IsNodeHiding false returns without relabelling.
                    if (((node as Input)).IsNodeHiding() == false)
                    {
                        return;
                    }
                    // Every linked output of the Input is refreshed through SetLabelFromLink.
                    this.DoBlockLabelChanged(node, newName);
                    return;
                }

            }

            // blocks with more than one channel will post these names
            else if (msg.Contains("label") || msg.Contains("outName"))
            {
                // When a name contains both words, "label" is removed and the rest must still
                // parse as a number.
                if (msg.Contains("label"))
                {
                    msg = msg.Replace("label", "");
                }
                else
                {
                    msg = msg.Replace("outName", "");
                }

                int channelNumber;
                // TryParse leaves 0 when parsing fails, which the check below rejects.
                Int32.TryParse(msg, out channelNumber);
                // Zero or negative numbers are rejected; "label0" would also end here.
                if (channelNumber < 1)
                {
                    return;
                }

                // Property numbers are 1-based and port indices 0-based.
                int index = channelNumber - 1;

                if (node != null)
                {
                    // if this port not linked, nothing needs to be changed
                    var port = node.GetRightPort(index);
                    // An unlinked or missing output has no Rx to update.
                    if (port == null || !port.Linked)
                    {
                        return;
                    }
                    AudioRouteRx rx;
                    NodePort toPort;
                    // Only the first link from this port that ends at an Rx is updated.
                    if (GetFirstAudioRouteRx(port, out rx, out toPort))
                    {
                        if (toPort == null)
                        {
                            return;
                        }
                        string newName = args.NewValue.ToString();
                        // The property's new value is used as given, without going back through
                        // SetLabelFromLink.
                        rx.UpdatePortLabelText(toPort.Index, newName);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first link from the port whose target is an Rx, returning that Rx and the
        /// entered port; both outputs are null and the result is false when none exists.
        /// </summary>
        private static bool GetFirstAudioRouteRx(NodePort port, out AudioRouteRx rx, out NodePort toPort)
        {
            foreach (GraphLink link in port.Links)
            {
                // Links are tried in the order the port lists them.
                rx = link.ToAbstractNode as AudioRouteRx;
                if (rx != null)
                {
                    toPort = link.ToPort as NodePort;
                    return true;
                }
            }
            // Out parameters must be assigned before returning false.
            rx = null;
            toPort = null;
            return false;
        }

        /// <summary>
        /// Remove-then-add keeps one OnLabelChanged subscription.
        /// </summary>
        private void RegisterForLabelChanges(AbstractNode node)
        {
            // node can have 0 or 1 label property
            node.LabelValueChanged -= this.OnLabelChanged;         // avoid duplicates
            node.LabelValueChanged += this.OnLabelChanged;
        }

        /// <summary>
        /// Undoes the block-label subscription.
        /// </summary>
        private void UnRegisterForLabelChanges(AbstractNode node)
        {
            // node can have 0 or 1 label property
            node.LabelValueChanged -= this.OnLabelChanged;
        }
        #endregion Event Handlers

        #region AudioRouting Utility Methods

        /// <summary>
        /// Linear search of rxList by NodeID; returns the first match or null.
        /// </summary>
        private AudioRouteRx GetRxFromNodeId(string nodeID)
        {
            return this.rxList.FirstOrDefault(rx => rx.NodeID.Equals(nodeID));
        }

        #endregion AudioRouting Utility Methods

        #region Debugging Support

        /// <summary>
        /// Writes the message and then lets each tracked Rx print itself.
        /// </summary>
        private void Dump(string msg)
        {
            System.Console.WriteLine("\n\n" + msg);
            foreach (var rx in this.rxList)
            {
                rx.Dump();
            }

        }

        /// <summary>
        /// Lists every Rx and Tx of the owner with id and channel count, whether or not it is in
        /// rxList, so the two can be compared.
        /// </summary>
        private void DumpOwnerRoutes()
        {
            var nodes = this.ownerDSP.GetSpModuleNodes();

            System.Console.WriteLine("\nVerify Owner Audio Routes");

            foreach (var node in nodes)
            {
                if (node is AudioRouteRx)
                {
                    var rx = node as AudioRouteRx;
                    System.Console.WriteLine("\tRx Audio Route: " + rx.LabelString + " [" + rx.NodeID + "] {" + rx.GetChannelCount() + "} channels");
                }
                else if (node is AudioRouteTx)
                {
                    var tx = node as AudioRouteTx;
                    System.Console.WriteLine("\t\tTx Audio Route: " + tx.LabelString + " [" + tx.NodeID + "] {" + tx.GetChannelCount() + "} channels");
                }
            }

        }
        #endregion Debugging Support

        #region Port label utility methods

        /// <summary>
        /// True when the block has a "label1" or an "outName1" property; OnNodeAdded, OnNodeRemoved
        /// and RegisterForLabelChanges use this to choose property tracking over block-label
        /// tracking.
        /// </summary>
        private static bool HasPortLabelProperties(AbstractNode node)
        {
            if (node.GetProperty("label1") != null)
            {
                return true;
            }
            if (node.GetProperty("outName1") != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A block without outputs cannot feed an Rx, so no label tracking is attached to it.
        /// </summary>
        private static bool HasRightPorts(AbstractNode node)
        {
            var rightPorts = node.GetRightPorts();
            return rightPorts.Length != 0;
        }
        #endregion Port label utility methods

        #region Wideband Crr Sum Audio Blocker methods

        /// <summary>
        /// Null-tolerant: a missing port or missing label counts as not a sum port.
        /// </summary>
        private static bool IsAmmSumCrrPort(NodePort crrPort)
        {
            return crrPort != null && crrPort.Label != null && AmmSumCrrPorts.Contains(crrPort.Label.Text);
        }
        /// <summary>
        /// True when the Tx's Rx has port 0 fed from a CRR output labelled as a sum port.
        /// </summary>
        private static bool CanLinkAmmSumTo(AudioRouteTx tx)
        {
            return IsAmmSumCrrPort(FindConnectedCrrPort(tx));
        }
        /// <summary>
        /// Looks only at the Rx's input port 0 and returns the first CRR output linked there; null
        /// when the Tx is unpaired or no CRR feeds that port.
        /// </summary>
        private static NodePort FindConnectedCrrPort(AudioRouteTx txNode)
        {
            var node = txNode.PeerRx;
            if (node != null)
            {
                // Port 0 is read without a null check, so the Rx is assumed to have at least one
                // channel.
                foreach (GraphLink link in node.GetLeftPort(0).Links)
                {
                    var gprcNode = link.FromAbstractNode;
                    if (gprcNode is CRR)
                    {
                        return link.FromNodePort;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// True when the Rx's first Tx peer sends port 0 into an AMM or AMMGated "Sum" input.
        /// </summary>
        private static bool CanLinkCrrSumTo(AudioRouteRx rx)
        {
            // Null when the Rx has no peers or no such link exists.
            NodePort ammPort = FindConnectedAmmPort(rx);
            if(ammPort == null)
            {
                return false;
            }
            // The match on "Sum" is exact and case-sensitive.
            if (ammPort.Label.Text.Equals("Sum") || ammPort.Label.Text.Equals("Sum"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks only the first Tx peer and only its output port 0; returns the first AMM or
        /// AMMGated input labelled "Sum" that it feeds.
        /// </summary>
        private static NodePort FindConnectedAmmPort(AudioRouteRx rxNode)
        {

            // An Rx with no peers has no outgoing path to check.
            AudioRouteTx[] peerTxes = rxNode.GetPeerTxes();
            if(peerTxes.Length == 0)
            {
                return null;

            }

            // Additional peers are not examined.
            AudioRouteTx txNode = peerTxes[0];
            if (txNode == null)
            {
                return null;
            }

            // Links from output 0 are tried in order; the first matching one wins.
            foreach (GraphLink link in txNode.GetRightPort(0).Links)
            {
                AbstractNode gprcNode = link.ToAbstractNode;
                NodePort gprcToPort = (NodePort)link.ToPort;

                // Both block types accept only an input labelled exactly "Sum".
                if ((gprcNode is AMMGated && gprcToPort.Label.Text.Equals("Sum")) || (gprcNode is AMM && gprcToPort.Label.Text.Equals("Sum")))
                {
                    return link.ToNodePort;
                }
            }
            return null;
        }
        #endregion Wideband Crr Sum Audio Blocker methods

        #region Bgm Port Cycle Detection
        /// <summary>
        /// Decides whether the Rx channel a link enters is sent on to a GPRC BGM input. The link
        /// enters the Rx at index i; the first Tx peer's output i is inspected, and the result is
        /// true when any of its links ends on a GPRC input whose port type is BgmIn. Example: a
        /// link into Rx port 1 checks Tx output 1.
        /// </summary>
        private bool IsConnectedToGprcsBgmPort(GraphLink link)
        {
            // Links that do not end at an Rx are never BGM routes.
            if (!(link.ToAbstractNode is AudioRouteRx))
            {
                return false;
            }
            var rx = link.ToAbstractNode as AudioRouteRx;
            if (rx == null)
            {
                return false;
            }

            // The entered Rx index selects the Tx output that carries the same channel.
            int destPortIndex = link.ToNodePort.Index;
            // Only the first peer is checked below.
            AudioRouteTx[] txes = rx.GetPeerTxes();
            if (txes.Length < 1)
            {
                return false;
            }

            // Further peers are not examined.
            AudioRouteTx tx = txes[0];
            if (tx == null)
            {
                return false;
            }

            // Null when the Tx has no output at this index.
            NodePort txOutPort = tx.GetRightPort(destPortIndex);
            if (txOutPort == null)
            {
                return false;
            }

            // Each link object is cast so its target port can be read.
            List<GraphLink> links = txOutPort.Links.Select(linkObj => linkObj as GraphLink).ToList();

            if (links.Count < 1)
            {
                return false;
            }
            // Keeps only target ports that exist and belong to a GPRC.
            List<NodePort> toPorts =
                links.Select(linkObj => linkObj.ToNodePort).Where(toNodePort => toNodePort != null).ToList()
                    .Where(portObj => portObj.ParentNode is GPRC).ToList();

            // Any BgmIn match among these ports makes the result true.
            foreach (var port in toPorts)
            {
                var gprc = port.ParentNode as GPRC;
                if (gprc != null)
                {
                    var gprcPortInfo = gprc.GetLeftPortInfo(port.Index);
                    // Port info can be missing, in which case the port does not count.
                    if (gprcPortInfo != null && gprcPortInfo.PortType == GPRC.GprcPortType.BgmIn)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks a new link from a Tx into a GPRC. It returns false (not looping) while an RC
        /// group is busy, while any GPRC wizard is showing, or when no GPRC feeds the Rx channel.
        /// Otherwise it returns true unless the GPRC feeding the Rx channel sends from an RcOut
        /// port into an RcIn port of the destination. Any missing port or port info along the way
        /// gives true.
        /// </summary>
        private bool IsGprcConnectionLooping(AudioRouteRx rx, AbstractNode toNode, int fromIndex, int toIndex)
        {
            // GPRC to GPRC connection looping is disabled during onboarding
            if (this.rcGrpBusy)
            {
                return false;
            }

            //GPRC to GPRC connection looping is disabled when GPRC or RC Group wizard is displayed
            var rcGrpWizardOpen = IDEForm.Instance.GetAbstractNodes<GPRC>().Any(gprc => gprc.IsWizardShowing);
            if (rcGrpWizardOpen)
            {
                return false;
            }

            // A destination that is not a GPRC counts as looping.
            var destGprcNode = toNode as GPRC;
            if (destGprcNode == null)
            {
                return true;
            }

            // RX - Block
            var rxLeftPort = rx.GetLeftPort(fromIndex);
            // A missing Rx input at this index counts as looping.
            if (rxLeftPort == null)
            {
                return true;
            }

            // TX - RX 
            var gprcOutLink = rxLeftPort.Links.Cast<GraphLink>().FirstOrDefault(link => (link.FromAbstractNode is GPRC));
            // Falls back to the Rx channel index when the GPRC link has no source port.
            int gprcOutPortIndex = fromIndex;
            // Without a GPRC upstream of the Rx channel there is no GPRC pair to judge, so the
            // link is allowed here and left to the general trace.
            if (gprcOutLink == null)
            {
                // No any GPRC block connected at right side of TX since GPRC might be not added at it's right side.
                // Real GPRC node will be added as a right side node of TX later while inserting GPRC block at in between of TX-RX link.
                return false;
            }
            // Always a GPRC here because of the filter above; the null check keeps the cast
            // explicit.
            var sourceGprcNode = gprcOutLink.FromAbstractNode as GPRC;
            if (sourceGprcNode == null)
            {
                return true;
            }
            // The source port index is taken from the link when available.
            if(gprcOutLink.FromNodePort != null)
            {
                gprcOutPortIndex = gprcOutLink.FromNodePort.Index;
            }

            // The output port is looked up again on the source GPRC by that index.
            var gprcOutPort = sourceGprcNode.GetRightPort(gprcOutPortIndex);

            if (gprcOutPort == null)                     // must be, if in link, but test for null to be sure
            {
                return true;
            }
            // Port info supplies the port type used in the final test.
            var gprcOutPortInfo = sourceGprcNode.GetRightPortInfo(gprcOutPort.Index);

            if (gprcOutPortInfo == null)                           // don't think it would be null at run time
            {
                return true;
            }


            // GPRC - GPRC
            var destGprcInPort = destGprcNode.GetLeftPort(toIndex);

            // A missing destination input counts as looping.
            if (destGprcInPort == null)
            {
                return true;
            }
            // The destination's port type is compared against RcIn below.
            var destGprcInPortInfo = destGprcNode.GetLeftPortInfo(destGprcInPort.Index);
            if (destGprcInPortInfo == null)                          // don't think it would be null at run time
            {
                return true;
            }

            // if we are doing an RC loop, it is valid, other wise signal flow loop is not valid

            if (gprcOutPortInfo.PortType == GPRC.GprcPortType.RcOut && destGprcInPortInfo.PortType == GPRC.GprcPortType.RcIn)
            {
                // An RcOut to RcIn pair is the only combination accepted.
                return false;               // return signifies that new connection is not looping
            }

            // Any other port-type pair counts as looping.
            return true;
        }

        /// <summary>
        /// Checks a new link from a GPRC into an Rx. For every GPRC input fed by any output of any
        /// Tx peer of that Rx, the link counts as looping unless the sender port is RcOut and that
        /// input is RcIn. Unlike the Tx-side check, an open wizard does not relax this one.
        /// </summary>
        private bool IsGprcConnectionLooping(AbstractNode fromNode, int fromPortIndex, AudioRouteRx toRx)
        {
            // GPRC to GPRC connection looping is disabled during onboarding
            if (this.rcGrpBusy)
            {
                return false;
            }

            // All peers and all their outputs are examined, not just the matching channel.
            var peerTxes = toRx.GetPeerTxes();

            foreach (var txNode in peerTxes)
            {
                var allPorts = txNode.GetRightPorts();

                foreach (var port in allPorts)
                {
                    // Only links into a GPRC with a known target port are kept.
                    var allLinks = port.Links.Select(link => link as GraphLink).Where(link => link.ToAbstractNode is GPRC && link.ToNodePort != null);
                    foreach (var link in allLinks)
                    {
                        var destGprcNode = link.ToAbstractNode as GPRC;
                        if (destGprcNode == null)
                        {
                            continue;
                        }

                        var destGprcInPort = link.ToNodePort;

                        if (destGprcInPort == null)
                        {
                            continue;
                        }
                        var destGprcInPortInfo = destGprcNode.GetLeftPortInfo(destGprcInPort.Index);
                        if (destGprcInPortInfo == null)                          // don't think it would be null at run time
                        {
                            continue;
                        }



                        // The sender is the same on every pass; a sender that is not a GPRC makes
                        // each pass skip.
                        var sourceGprcNode = fromNode as GPRC;

                        if (sourceGprcNode == null)
                        {
                            continue;
                        }
                        // Port info for the sending output is read at fromPortIndex.
                        var sourceGprcOutPortInfo = sourceGprcNode.GetRightPortInfo(fromPortIndex);

                        if (sourceGprcOutPortInfo == null)                           // don't think it would be null at run time
                        {
                            continue;
                        }

                        // if we are doing an RC loop, it is valid, other wise signal flow loop is not valid

                        if (sourceGprcOutPortInfo.PortType != GPRC.GprcPortType.RcOut || destGprcInPortInfo.PortType != GPRC.GprcPortType.RcIn)
                        {
                            // One non-RC pairing is enough to reject the link.
                            return true;           // return signifies that new connection is looping
                        }
                    }
                }

            }

            // Reached when every GPRC pairing found is RcOut into RcIn, or when none was found.
            return false;               // return signifies that new connection is not looping
        }

        /// <summary>
        /// Every state event from any subscribed group overwrites the flag, so the last event
        /// received decides it.
        /// </summary>
        private void OnRCGrpStateChanged(object sender, StateChangeEventArgs e)
        {
            // set flag based on state, if busy, true.   Used during onboarding to shortcut
            // detecting RC loop, since RC in various of the states not fully up - avoid segfaults
            this.rcGrpBusy = e.State == RCGroup.RCGrpState.Busy;
        }
        #endregion Bgm Port Cycle Detection

        #region CRR Cycle detection
        /// <summary>
        /// CRR counterpart of the Tx-to-GPRC check. It returns false while an RC group is busy,
        /// while any CRR wizard is showing, or when no CRR feeds the Rx channel. Otherwise it
        /// returns true unless IsBothPortsRc accepts the CRR output feeding the Rx channel together
        /// with the destination CRR input. Missing ports or port info give true.
        /// </summary>
        private bool IsCrrConnectionLooping(AudioRouteRx rx, AbstractNode toNode, int fromIndex, int toIndex)
        {
            // CRR to CRR connection looping is disabled during onboarding
            if (this.rcGrpBusy)
            {
                return false;
            }

            //CRR to CRR connection looping is disabled when CRR wizard is displayed
            var rcGrpWizardOpen = IDEForm.Instance.GetAbstractNodes<CRR>().Any(crr => crr.IsWizardShowing);
            if (rcGrpWizardOpen)
            {
                return false;
            }

            // A destination that is not a CRR counts as looping.
            var destCrrNode = toNode as CRR;
            if (destCrrNode == null)
            {
                return true;
            }

            // RX - Block
            var rxLeftPort = rx.GetLeftPort(fromIndex);
            if (rxLeftPort == null)
            {
                return true;
            }


            // TX - RX 
            var crrOutLink = rxLeftPort.Links.Cast<GraphLink>().FirstOrDefault(link => (link.FromAbstractNode is CRR));
            // Falls back to the Rx channel index when the CRR link has no source port.
            int crrOutPortIndex = fromIndex;
            // Without a CRR upstream of the Rx channel the link is allowed here and left to the
            // general trace.
            if (crrOutLink == null)
            {
                // No any CRR block connected at right side of TX since CRR might be not added at it's right side.
                // Real CRR node will be added as a right side node of TX later while inserting CRR block at in between of TX-RX link.
                return false;
            }
            // Always a CRR here because of the filter above.
            var sourceCrrNode = crrOutLink.FromAbstractNode as CRR;
            if (sourceCrrNode == null)
            {
                return true;
            }
            // The source port index is taken from the link when available.
            if (crrOutLink.FromNodePort != null)
            {
                crrOutPortIndex = crrOutLink.FromNodePort.Index;
            }

            // The output port is looked up again on the source CRR by that index.
            var crrOutPort = sourceCrrNode.GetRightPort(crrOutPortIndex);

            if (crrOutPort == null)                     // must be, if in link, but test for null to be sure
            {
                return true;
            }
            // Port info is needed for the RC test below.
            var crrOutPortInfo = sourceCrrNode.GetRightPortInfo(crrOutPort.Index);

            if (crrOutPortInfo == null)                           // don't think it would be null at run time
            {
                return true;
            }


            // CRR - CRR
            var destCrrInPort = destCrrNode.GetLeftPort(toIndex);

            if (destCrrInPort == null)
            {
                return true;
            }
            // A missing destination port info counts as looping.
            var destCrrInPortInfo = destCrrNode.GetLeftPortInfo(destCrrInPort.Index);
            if (destCrrInPortInfo == null)                          // don't think it would be null at run time
            {
                return true;
            }

            // if we are doing an RC loop, it is valid, other wise signal flow loop is not valid

            if (sourceCrrNode.IsBothPortsRc(crrOutPortInfo, destCrrInPortInfo))                   // they must both be RC
            {
                // An accepted RC pair means the link does not count as looping.
                return false;               // return signifies that new connection is not looping
            }

            // Any other port pair counts as looping.
            return true;
        }

        /// <summary>
        /// CRR counterpart of the GPRC-to-Rx check: for every CRR input fed by any Tx peer output
        /// of the Rx, the link counts as looping unless IsBothPortsRc accepts the sending port
        /// together with that input.
        /// </summary>
        private bool IsCrrConnectionLooping(AbstractNode fromNode, int fromPortIndex, AudioRouteRx toRx)
        {
            // CRR to CRR connection looping is disabled during onboarding
            if (this.rcGrpBusy)
            {
                return false;
            }

            // All peers and all their outputs are examined.
            var peerTxes = toRx.GetPeerTxes();

            foreach (var txNode in peerTxes)
            {
                var allPorts = txNode.GetRightPorts();

                foreach (var port in allPorts)
                {
                    // Only links into a CRR with a known target port are kept.
                    var allLinks = port.Links.Select(link => link as GraphLink).Where(link => link.ToAbstractNode is CRR && link.ToNodePort != null);
                    foreach (var link in allLinks)
                    {

                        var destCrrNode = link.ToAbstractNode as CRR;
                        if (destCrrNode == null)
                        {
                            continue;
                        }

                        var destCrrInPort = link.ToNodePort;
                        if (destCrrInPort == null)
                        {
                            continue;
                        }
                        var destCrrInPortInfo = destCrrNode.GetLeftPortInfo(destCrrInPort.Index);
                        if (destCrrInPortInfo == null)                          // don't think it would be null at run time
                        {
                            continue;
                        }


                        // A sender that is not a CRR makes each pass skip.
                        var sourceCrrNode = fromNode as CRR;

                        if (sourceCrrNode == null)
                        {
                            continue;
                        }
                        // Port info for the sending output is read at fromPortIndex.
                        var sourceCrrOutPortInfo = sourceCrrNode.GetRightPortInfo(fromPortIndex);

                        if (sourceCrrOutPortInfo == null)                           // don't think it would be null at run time
                        {
                            continue;
                        }

                        // if we are doing an RC loop, it is valid, other wise signal flow loop is not valid

                        if (!sourceCrrNode.IsBothPortsRc(sourceCrrOutPortInfo, destCrrInPortInfo))
                        {
                            // One non-RC pairing is enough to reject the link.
                            return true;           // return signifies that new connection is looping
                        }
                    }
                }

            }

            // Reached when every CRR pairing found is an RC pair, or when none was found.
            return false;               // return signifies that new connection is not looping
        }

        #endregion CRR Cycle detection

    }
}
