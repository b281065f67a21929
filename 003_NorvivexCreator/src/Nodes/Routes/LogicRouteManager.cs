/*
 * Tracks the links between LogicRouteRx master blocks and the LogicRouteTx peer blocks that name a
 * master through their "peerNodeID" property, across every NetworkNode in the project. Three
 * dictionaries index masters by node ID, masters by owning DSP, and peer lists by master node ID.
 * They are rebuilt after a project read or merge and kept current from IDEForm's NodeAdded and
 * NodeRemoved events. Event handlers copy the master's name, per-channel labels and channel count
 * onto its peers, and send peer edits back to the master. A paste runs as Start, Register, End so
 * that peer IDs are remapped to the newly pasted masters before registration, and the "Logic
 * Routes" palette category is rebuilt for the current ESP view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

using Northwoods.Go;

using TreeNode = System.Windows.Forms.TreeNode;
using TreeNodeCollection = System.Windows.Forms.TreeNodeCollection;

namespace Norvivex.Creator.Nodes.Routes
{
    /// <summary>
    /// Singleton that owns all logic-route bookkeeping; the private constructor leaves Instance as
    /// the only way to obtain it.
    /// </summary>
    class LogicRouteManager
    {
        /// <summary>
        /// Text of the tree node that is removed and prepended again under LogicCategoryName each
        /// time the palette is refreshed; GetCollection finds both nodes by exact text.
        /// </summary>
        public const string LogicRouteCategoryName = "Logic Routes";
        public const string LogicCategoryName = "Logic/Control";
        static LogicRouteManager instance;
        /// <summary>
        /// The first read creates the manager and later reads return the same object, so any caller
        /// can reach it without setup.
        /// </summary>
        public static LogicRouteManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new LogicRouteManager();
                return instance;
            }
        }

        // Rx blocks indexed by their parentDSP
        Dictionary<NetworkNode, List<LogicRouteRx>> dspToRxListHash = new Dictionary<NetworkNode, List<LogicRouteRx>>();
        // Rx block indexed by their nodeIDs
        Dictionary<string, LogicRouteRx> rxHash = new Dictionary<string, LogicRouteRx>();
        // list of Tx blocks, indexed by LogicRx NodeIDs
        Dictionary<string, List<LogicRouteTx>> rxToTxListHash = new Dictionary<string, List<LogicRouteTx>>();

        #region LogicRoute.CS Implementation
        // used during paste - maps old Rx NodeID to new Rx memeber
        Dictionary<string, LogicRouteRx> logicMasterHash;
        // used during paste - the list of new Rx members
        List<LogicRouteRx> mergeMasters;
        // used during paste - the list of new Tx members
        List<LogicRouteTx> mergePeers;

        /// <summary>
        /// When true, NameAlreadyInUse answers false for every proposal. The manager sets it around
        /// its own label copies (master to peer, peer to master) and during table rebuilds and
        /// pastes, so a peer that legitimately carries its master's name is not reported as a
        /// conflict.
        /// </summary>
        bool nameAlreadyVetted = false;

        /// <summary>
        /// Set while master labels are pushed to peers, and while a removed master's peers are
        /// being deleted, so that the handlers fired by those changes return at once instead of
        /// re-entering.
        /// </summary>
        bool preventReentry = false;
        public bool TempSuppressLinkRemovalFromLogicOut = false;
        #endregion LogicRoute.CS Implementation

        /// <summary>
        /// Private so that Instance is the only way to create the manager.
        /// </summary>
        private LogicRouteManager()
        {
        }

        #region Project/Node Setup
        /// <summary>
        /// Both Initialize methods remove each handler before adding it, so calling this more than
        /// once still leaves exactly one subscription per handler.
        /// </summary>
        public void ConfirmExistence()
        {
            // just a hook so we can call this to cause the
            // singleton to be created
            // something must call Instance to cause this...
            InitializeProjectEvents();
            InitializeNodeEvents();
        }

        /// <summary>
        /// Full rebuild after a project is read: the old indexes are cleared, every Rx and Tx in
        /// every NetworkNode is registered again, and only then are node events reattached.
        /// </summary>
        public void DoPostReadInitialization()
        {
            ClearTables();
            List<NetworkNode> dsps = IDEForm.Instance.GetAbstractNodes<NetworkNode>();
            ConstructHashtablesPostRead(dsps);
            DumpTables();
            // Events were detached by DoPreReadAction, so nodes created during the read were not
            // registered one at a time; reattaching after the rebuild keeps AddMaster from adding
            // the same node ID to rxHash twice.
            InitializeNodeEvents();
        }

        /// <summary>
        /// Paired with DoPostReadInitialization, which re-subscribes the node events after the
        /// rebuild.
        /// </summary>
        public void DoPreReadAction()
        {
            UninitializeNodeEvents();
        }

        /// <summary>
        /// Paired with DoPostMergeAction, which re-subscribes the node events after the merged
        /// nodes are indexed.
        /// </summary>
        public void DoPreMergeAction()
        {
            UninitializeNodeEvents();
        }

        /// <summary>
        /// Unlike a read, the tables are not cleared here, so merged masters are added next to the
        /// existing ones and any name clash with them is renamed by ConstructHashtablesPostRead.
        /// </summary>
        public void DoPostMergeAction(List<AbstractNode> modelDeviceList)
        {
            // Entries that are not NetworkNode become null through "as";
            // ConstructHashtablesPostRead skips null entries.
            List<NetworkNode> dsps = modelDeviceList.Cast<object>().Select(obj => obj as NetworkNode).ToList();
            ConstructHashtablesPostRead(dsps);
            InitializeNodeEvents();
        }

        public List<NetworkNode> GetViableTargetDSPs(LogicRouteTx tx)
        {
            List<NetworkNode> viableDsps = IDEForm.Instance.GetAbstractNodes<NetworkNode>();
            // Nodes with no expansionCardManager are removed from the result. They are first
            // copied into their own list so that viableDsps is not modified while Where is still
            // enumerating it.
            var v2Parents = viableDsps.Where(nn => nn.expansionCardManager == null).ToList();
            foreach (var parent in v2Parents)
            {
                viableDsps.Remove(parent);
            }

            return viableDsps;
        }

        public List<NetworkNode> GetViableTargetDSPs(LogicRouteRx rx)
        {
            List<NetworkNode> viableDsps = IDEForm.Instance.GetAbstractNodes<NetworkNode>();
            var v2Parents = viableDsps.Where(nn => nn.expansionCardManager == null).ToList();
            foreach (var parent in v2Parents)
            {
                viableDsps.Remove(parent);
            }

            return viableDsps;
        }

        /// <summary>
        /// Project and view events are not removed by UninitializeNodeEvents, so they stay attached
        /// across reads and merges.
        /// </summary>
        protected void InitializeProjectEvents()
        {
            IDEForm.Instance.ProjectFileNew -= OnProjectFileNew;
            IDEForm.Instance.ProjectFileNew += OnProjectFileNew;
            IDEForm.Instance.CurrentViewChanged -= OnCurrentViewChanged;
            IDEForm.Instance.CurrentViewChanged += OnCurrentViewChanged;
        }

        /// <summary>
        /// Remove-then-add keeps exactly one subscription per handler however many times this runs.
        /// </summary>
        protected void InitializeNodeEvents()
        {
            IDEForm.Instance.NodeAdded -= OnNodeAdded;
            IDEForm.Instance.NodeRemoved -= OnNodeRemoved;

            IDEForm.Instance.NodeAdded += OnNodeAdded;
            IDEForm.Instance.NodeRemoved += OnNodeRemoved;
        }

        protected void UninitializeNodeEvents()
        {
            IDEForm.Instance.NodeAdded -= OnNodeAdded;
            IDEForm.Instance.NodeRemoved -= OnNodeRemoved;
        }
        #endregion Project/Node Setup

        #region Private Functions (Pre/Post Read Handling + Tables Support)
        /// <summary>
        /// Two passes: every Rx must be in rxHash before any Tx is registered, because RegisterTx
        /// looks up its master there. In the first pass each Rx is compared with the masters
        /// already indexed, so for two masters both named "Pump" the first keeps its name and the
        /// second is renamed to the first free "Logic Route N".
        /// </summary>
        void ConstructHashtablesPostRead(List<NetworkNode> dsps)
        {
            // dsps cannot be null, there is at least 1 in the collection...
            foreach (NetworkNode dsp in dsps)
            {
                // 1. All the LRRx are contained in the LRRx collection
                if (dsp != null)
                    foreach (LogicRouteRx rx in dsp.GetAbstractNodes<LogicRouteRx>())
                    {
                        // FIX ANY COPY FORWARD NAMING PROBLEMS as you go along...
                        if (NameAlreadyInUse(rx.LabelString))
                        {
                            // NameAlreadyInUse has just reported a clash, so the Rx takes a
                            // generic name such as "Logic Route 1"; its peers pick up that name in
                            // the second pass.
                            string newName = GetGloballyUniqueGenericName();
                            rx.LabelString = newName;
                        }
                        // false skips the per-node table dump and palette rebuild; a single
                        // refresh happens later.
                        AddMaster(rx, false);
                    }
            }
            // so we don't vet at project open...
            nameAlreadyVetted = true;
            // nameAlreadyVetted stays true for the whole Tx pass, so copying master names onto
            // peers is not treated as a conflict; the finally resets it even if a registration
            // throws.
            try
            {
                // 2. Now find all the LRRx's peers, link them...
                foreach (NetworkNode dsp in dsps)
                {
                    if (dsp != null)
                        foreach (LogicRouteTx tx in dsp.GetAbstractNodes<LogicRouteTx>())
                        {
                            // PERFORM ANY SUBSTITUTIONS IF NODE IDs have CHANGED...
                            // this allows us to copy objects from one file to another file...

                            CreatorProperty peerNodeIDProp = tx.GetProperty("peerNodeID");
                            // A Tx without this property, with an empty ID, or with an ID not in
                            // rxHash is still passed to AddPeer below, and RegisterTx then skips
                            // it.
                            if (peerNodeIDProp != null)
                            {
                                string oldPeerID = peerNodeIDProp.GetValue().ToString();
                                if (!oldPeerID.Equals(String.Empty) && rxHash.ContainsKey(oldPeerID))
                                {
                                    LogicRouteRx peerRx = rxHash[oldPeerID];
                                    string newPeerID = peerRx.NodeID;
                                    string newPeerLabel = peerRx.LabelString;
                                    if (!oldPeerID.Equals(newPeerID))
                                    {
                                        peerNodeIDProp.SetValue(newPeerID);
                                    }
                                    // Carries over any rename from the first pass: a master
                                    // renamed to "Logic Route 1" gives that name to each of its
                                    // peers here.
                                    if (!tx.LabelString.Equals(newPeerLabel))
                                    {
                                        tx.LabelString = newPeerLabel;
                                    }
                                }
                            }
                            // AddPeer attaches the Tx's label and property handlers even when its
                            // master could not be resolved.
                            AddPeer(tx, false);
                        }
                }
            }
            finally
            {
                nameAlreadyVetted = false;
            }
        }

        /// <summary>
        /// Links one Tx to its master. The first Tx of a master creates its list and calls
        /// RegisterRx, which indexes the master under its DSP and subscribes its per-channel label
        /// changes, so that mirroring only runs for masters that have at least one peer. The Tx is
        /// then brought to the master's channel count, name and per-channel labels.
        /// </summary>
        void RegisterTx(LogicRouteTx tx)
        {
            // 1. What is its master NodeID?
            CreatorProperty peerNodeIDProp = tx.GetProperty("peerNodeID");
            // A Tx without a peerNodeID property is left unlinked.
            if (peerNodeIDProp == null) return;
            string peerNodeID = peerNodeIDProp.GetValue().ToString();
            // can't derive much, can't talk much
            if (peerNodeID.Equals(string.Empty) || peerNodeID.Equals("000000"))
                return;
            // 2. Establish the Rx -> Tx List
            if (!rxHash.ContainsKey(peerNodeID))
            {
                // The master must already be in rxHash; this is why ConstructHashtablesPostRead
                // adds all masters before any peer.
                Console.WriteLine("In LogicRouteManager.RegisterTx - the peer Rx is not known.");
                return;
            }
            List<LogicRouteTx> txs;
            if (!rxToTxListHash.ContainsKey(peerNodeID))
            {
                txs = new List<LogicRouteTx>();
                rxToTxListHash.Add(peerNodeID, txs);
                RegisterRx(peerNodeID);
            }
            txs = rxToTxListHash[peerNodeID];
            txs.Add(tx);
            if (!rxHash.ContainsKey(peerNodeID))
                return;
            // Give this Tx the right number of ports and labels...
            LogicRouteRx rx = rxHash[peerNodeID];
            // Example: a master with 4 channels and a new Tx with 2 gives SetChannelCount(4), so
            // every master channel has a matching Tx port.
            int channelCt = rx.GetChannelCount();
            if (tx.GetChannelCount() != channelCt)
            {
                tx.SetChannelCount(channelCt);
            }
            if (!rx.LabelString.Equals(tx.LabelString))
            {
                // The previous flag value is restored rather than cleared, so a caller that
                // already set it, such as ConstructHashtablesPostRead, keeps its setting.
                bool save = nameAlreadyVetted;
                nameAlreadyVetted = true;
                tx.LabelString = rx.LabelString;
                nameAlreadyVetted = save;
            }
            // Copies label1..labelN from the master onto this Tx only; MirrorPeerLabel handles
            // later single-channel edits for all peers.
            MirrorPeerLabels(rx, tx);
            // the block's graphical (label) don't always reflect
            // the property label values (esp in ports from 283-agile)
            // this is a hack...
            tx.UpdateBlockLabelText();
        }

        /// <summary>
        /// Removes one Tx from its master's list. When the last Tx leaves, UnRegisterRx drops the
        /// master from the DSP index and from per-channel mirroring and deletes the now empty list;
        /// the master itself stays in rxHash.
        /// </summary>
        void UnRegisterTx(LogicRouteTx tx)
        {
            // 1. What is its master NodeID?
            CreatorProperty peerNodeIDProp = tx.GetProperty("peerNodeID");
            if (peerNodeIDProp == null) return;
            string peerNodeID = peerNodeIDProp.GetValue().ToString();
            // can't derive much, can't talk much
            if (peerNodeID.Equals(string.Empty) || peerNodeID.Equals("000000"))
                return;
            // 2. Update the Rx -> Tx List
            if (!rxToTxListHash.ContainsKey(peerNodeID))
                return;
            // Only the list entry is touched; the Tx's own label and property handlers are removed
            // by OnNodeRemoved.
            List<LogicRouteTx> txs = rxToTxListHash[peerNodeID];
            if (txs.Contains(tx))
            {
                txs.Remove(tx);
                if (txs.Count == 0)
                    if (rxHash.ContainsKey(peerNodeID))
                    {
                        LogicRouteRx rx = rxHash[peerNodeID];
                        UnRegisterRx(rx);
                    }

            }
        }

        /// <summary>
        /// Adds the master to the list of its OwnerDSP. A new list is created already holding the
        /// master, and the Contains check below stops that same master from being added a second
        /// time.
        /// </summary>
        void RegisterRx(string rxNodeID)
        {
            if (!rxHash.ContainsKey(rxNodeID))
            {
                Console.WriteLine("ERROR: In LarMgr.RegisterRx - LogicRouteRx is not a known device");
                return;
            }
            List<LogicRouteRx> rxs;
            LogicRouteRx rx = rxHash[rxNodeID];
            NetworkNode dsp = rx.OwnerDSP;
            if (!dspToRxListHash.ContainsKey(dsp))
            {
                rxs = new List<LogicRouteRx>();
                rxs.Add(rx);
                dspToRxListHash.Add(dsp, rxs);
            }
            rxs = dspToRxListHash[dsp];
            if (!rxs.Contains(rx))
            {
                rxs.Add(rx);
            }
            // Per-channel label mirroring is subscribed here, not in AddMaster, so it starts when
            // the master gets its first Tx.
            RegisterForMasterPropertyChanges(rx);
            DumpTables();
        }

        /// <summary>
        /// Undoes RegisterRx and also deletes every Tx of this master from its document.
        /// OnNodeRemoved calls this with preventReentry set, so if removing a Tx raises
        /// NodeRemoved, that handler returns early and txs is not changed while the loop below
        /// walks it.
        /// </summary>
        void UnRegisterRx(LogicRouteRx rx)
        {
            UnRegisterForMasterPropertyChanges(rx);
            NetworkNode dsp = rx.OwnerDSP;
            if (dspToRxListHash.ContainsKey(dsp))
            {
                List<LogicRouteRx> rxs = dspToRxListHash[dsp];
                if (!rxs.Contains(rx))
                {
                    Console.WriteLine("In LAR.UnRegisterRx - unmatched Rx in dspToRxListHash");
                }
                else
                {
                    rxs.Remove(rx);
                }
                // An empty DSP list is removed so that dspToRxListHash holds only DSPs with linked
                // masters.
                if (rxs.Count <= 0)
                {
                    dspToRxListHash.Remove(dsp);
                }
            }
            else
            {
                Console.WriteLine("In LAR.UnRegisterRx - ownerDSP not in dspToRxListHash");
            }
            if (rxToTxListHash.ContainsKey(rx.NodeID))
            {
                List<LogicRouteTx> txs = rxToTxListHash[rx.NodeID];
                foreach (LogicRouteTx tx in txs)
                {
                    // When called from UnRegisterTx the list is already empty, so no Tx is deleted
                    // on that path.
                    RemoveLogicRoute(tx);
                }
                txs.Clear();
                rxToTxListHash.Remove(rx.NodeID);
                DumpTables("After Remove Rx");
                return;
            }
            else
            {
                Console.WriteLine("In LAR.UnRegisterRx - rx not in rxToTxListHash");
            }
        }

        /// <summary>
        /// Removes a route block from the GraphDoc of its owning DSP's composite view; if the
        /// owner, view or document is missing it does nothing. Exceptions from the removal are
        /// caught and only logged.
        /// </summary>
        static void RemoveLogicRoute(AbstractNode routeNode)
        {
            NetworkNode dsp = routeNode.OwnerDSP;
            if (dsp == null)
                return;
            CompositeView cv = dsp.CompositeView;
            if (cv == null)
                return;

            GraphDoc gd = cv.Document as GraphDoc;
            if (gd == null)
                return;
            if (gd.Contains(routeNode))
            {
                try // until we figure out why remove below throws an exception and why it thinks that collection was modified
                {
                    gd.Remove(routeNode);
                }
                catch
                {
                    Console.WriteLine("LogicRoute: On Document.Remove, exception thrown and caught, (and ignored, for now...)");
                }
            }
            else
            {
                Console.WriteLine("LogicRoute: On Document.Remove, no CompositeView, cannot remove");
            }
        }

        /// <summary>
        /// Inner lists are emptied before the dictionaries are cleared; handlers already attached
        /// to the nodes are left as they are.
        /// </summary>
        void ClearTables()
        {
            // we only need to clear these, as everything else is a reference built on them.
            rxHash.Clear();
            foreach (string s in rxToTxListHash.Keys)
            {
                List<LogicRouteTx> txs = rxToTxListHash[s];
                txs.Clear();
            }
            rxToTxListHash.Clear();
            foreach (NetworkNode nn in dspToRxListHash.Keys)
            {
                List<LogicRouteRx> rxs = dspToRxListHash[nn];
                rxs.Clear();
            }
            dspToRxListHash.Clear();
        }

        /// <summary>
        /// Console diagnostic of the three indexes, called after most table changes.
        /// </summary>
        void DumpTables()
        {
            DumpTables(string.Empty);
        }

        /// <summary>
        /// Tx lists whose master is missing from rxHash are counted but not listed, and DSPs whose
        /// master list is empty are skipped.
        /// </summary>
        void DumpTables(string msg)
        {
            Console.WriteLine("\n\n---------------------");
            Console.WriteLine("Logic Route Tables: " + msg);
            int cnt = rxHash.Count;
            Console.WriteLine(" Rx Hash has [" + cnt + "] member(s)");
            foreach (string nodeID in rxHash.Keys)
            {
                LogicRouteRx rx = rxHash[nodeID];
                Console.WriteLine("\t[" + nodeID + "] = " + rx.LabelString +
                    " of parent <" + rx.OwnerDSP.LabelString + ">");
            }
            cnt = rxToTxListHash.Count;
            Console.WriteLine(" Rx To Tx List Hash has [" + cnt + "] member(s)");
            foreach (string nodeID in rxToTxListHash.Keys)
            {
                if (rxHash.ContainsKey(nodeID))
                {
                    LogicRouteRx mRx = rxHash[nodeID];
                    Console.WriteLine("\t[" + nodeID + "] = " + mRx.LabelString +
                        " of parent <" + mRx.OwnerDSP.LabelString + ">");

                    foreach (LogicRouteTx tx in rxToTxListHash[nodeID])
                    {
                        Console.WriteLine("\t\t[" + tx.NodeID + "] = " + tx.LabelString);
                    }
                    
                }
            }
            cnt = dspToRxListHash.Count;
            Console.WriteLine(" DSP Hash has [" + cnt + "] member(s)");
            foreach (NetworkNode dsp in dspToRxListHash.Keys)
            {
                List<LogicRouteRx> rxs = dspToRxListHash[dsp];
                if (rxs != null && rxs.Count > 0)
                {
                    Console.WriteLine("\t" + dsp.LabelString + " [" + dsp.NodeID + "]:");
                    foreach (LogicRouteRx rx in rxs)
                    {
                        Console.WriteLine("\t\t" + rx.LabelString + " [" + rx.NodeID + "]");
                    }
                }
            }

        }

        /// <summary>
        /// A new project starts with empty indexes; node events are reattached in case a read or
        /// merge left them detached.
        /// </summary>
        void OnProjectFileNew(object sender, EventArgs e)
        {
            ClearTables();
            InitializeNodeEvents();
        }

        /// <summary>
        /// Every Register helper below removes its handler before adding it, so registering one
        /// node twice leaves a single subscription.
        /// </summary>
        void RegisterForChannelCountChanges(LogicRouteRx rx)
        {
            rx.ChannelCountChanged -= OnChannelCountChanged;
            rx.ChannelCountChanged += OnChannelCountChanged;
        }

        void UnRegisterForChannelCountChanges(LogicRouteRx rx)
        {
            rx.ChannelCountChanged -= OnChannelCountChanged;
        }

        void RegisterForMasterLabelChanges(LogicRouteRx rx)
        {
            rx.LabelValueChanged -= OnMasterLabelChanged;
            rx.LabelValueChanged += OnMasterLabelChanged;
        }

        void UnRegisterForMasterLabelChanges(LogicRouteRx rx)
        {
            rx.LabelValueChanged -= OnMasterLabelChanged;
        }

        void RegisterForMasterPropertyChanges(LogicRouteRx rx)
        {
            rx.PropertyValueChanged -= OnMasterPropertyValueChanged;
            rx.PropertyValueChanged += OnMasterPropertyValueChanged;
        }

        void UnRegisterForMasterPropertyChanges(LogicRouteRx rx)
        {
            rx.PropertyValueChanged -= OnMasterPropertyValueChanged;
        }

        void RegisterForPeerLabelChanges(LogicRouteTx tx)
        {
            tx.LabelValueChanged -= OnPeerLabelChanged;
            tx.LabelValueChanged += OnPeerLabelChanged;
        }

        void UnRegisterForPeerLabelChanges(LogicRouteTx tx)
        {
            tx.LabelValueChanged -= OnPeerLabelChanged;
        }

        void RegisterForPeerPropertyChanges(LogicRouteTx tx)
        {
            tx.PropertyValueChanged -= OnPeerPropertyValueChanged;
            tx.PropertyValueChanged += OnPeerPropertyValueChanged;
        }

        void UnRegisterForPeerPropertyChanges(LogicRouteTx tx)
        {
            tx.PropertyValueChanged -= OnPeerPropertyValueChanged;
            
        }
        #endregion Private Functions

        #region Event Handlers
        /// <summary>
        /// Resizes the master body first, then moves each Tx to the master's count: growing from 4
        /// to 6 channels calls BumpChannelCount(6), shrinking from 6 to 3 calls
        /// ReduceChannelCount(3). An equal count goes to the Reduce branch. The property grid is
        /// refreshed so the new count shows at once.
        /// </summary>
        void OnChannelCountChanged(object sender, EventArgs e)
        {
            LogicRouteRx rx = sender as LogicRouteRx;
            if (rx == null)
                return;
            rx.SetBodyWidth();
            if (!rxToTxListHash.ContainsKey(rx.NodeID))
                return;
            int masterChannelCnt = rx.GetChannelCount();
            foreach (LogicRouteTx tx in rxToTxListHash[rx.NodeID])
            {
                int txChannelCnt = tx.GetChannelCount();
                if (masterChannelCnt > txChannelCnt)
                    tx.BumpChannelCount(masterChannelCnt);
                else
                    tx.ReduceChannelCount(masterChannelCnt);
                tx.SetBodyWidth();
            }
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
            DumpTables();
        }

        /// <summary>
        /// Pushes a master's new name to every Tx. If a peer rename raises OnPeerLabelChanged, that
        /// writes the same name back to the master, and preventReentry makes this handler return
        /// when it fires again. A master with no peers still refreshes the palette so its entry
        /// shows the new name.
        /// </summary>
        void OnMasterLabelChanged(
            object sender, CreatorPropertyEventArgs args)
        {
            if (preventReentry)
                return;
            LogicRouteRx rx = sender as LogicRouteRx;
            if (rx == null)
                return;
            if (!args.Property.Name.Contains("label"))
                return;
            if (!rxToTxListHash.ContainsKey(rx.NodeID))
            {
                UpdateSpToolkitWithLogicRoutes();
                return;
            }
            try
            {
                // Both flags are cleared, not restored, in the finally below.
                preventReentry = true;
                nameAlreadyVetted = true;
                string newLabel = rx.LabelString;
                foreach (LogicRouteTx tx in rxToTxListHash[rx.NodeID])
                {
                    tx.LabelString = newLabel;
                }
                UpdateSpToolkitWithLogicRoutes();
            }
            finally
            {
                preventReentry = false;
                nameAlreadyVetted = false;
            }
        }

        /// <summary>
        /// Handles the indexed "labelN" properties. "label" is removed and the rest parsed:
        /// "label3" gives 3, so palette label index 2 changes and channel 3 is mirrored to peers.
        /// "label" alone gives "", and a name like "labelText" fails to parse; both leave 0 and are
        /// ignored.
        /// </summary>
        void OnMasterPropertyValueChanged(
            object sender, CreatorPropertyEventArgs args)
        {
            string propertyName = args.Property.Name;
            if (!propertyName.Contains("label"))
                return;

            int chanCt; // must be an indexable property
            int.TryParse(propertyName.Replace("label", string.Empty), out chanCt);
            if (chanCt < 1)
                return;
            LogicRouteRx rx = sender as LogicRouteRx;
            string newLabel = args.NewValue.ToString();
            if (rx != null)
            {
                rx.UpdateLabel(chanCt - 1, newLabel);
                MirrorPeerLabel(rx, chanCt, newLabel);
            }
        }

        /// <summary>
        /// A rename made on a Tx is copied to its master, which then passes it on to the other
        /// peers through OnMasterLabelChanged. The flag is set so the Tx name, already equal to the
        /// new master name, is not treated as a clash, and it is restored afterwards.
        /// </summary>
        void OnPeerLabelChanged(
            object sender, CreatorPropertyEventArgs args)
        {
            LogicRouteTx tx = sender as LogicRouteTx;
            // we only care if Tx actually has a master
            if (tx == null)
                return;
            if (!args.Property.Name.Contains("label"))
                return;
            bool save = nameAlreadyVetted;
            try
            {
                nameAlreadyVetted = true;
                LogicRouteRx rx = GetMasterRx(tx);
                if (rx == null)
                    return;
                string newRxLabel = args.NewValue.ToString();
                rx.LabelString = newRxLabel;
            }
            finally
            {
                nameAlreadyVetted = save;
            }
        }

        /// <summary>
        /// Sends a per-channel label edit on a Tx back to the master's property of the same name.
        /// Setting the master triggers OnMasterPropertyValueChanged, which writes the label to
        /// every peer including this one; when this handler runs again the value already matches
        /// and the equality check ends the round trip.
        /// </summary>
        void OnPeerPropertyValueChanged(
            object sender, CreatorPropertyEventArgs args)
        {
            string propertyName = args.Property.Name;
            if (!propertyName.Contains("label"))
                return;

            int chanCt; // must be an indexable property
            int.TryParse(propertyName.Replace("label", string.Empty), out chanCt);
            if (chanCt < 1)
                return;
            LogicRouteTx tx = sender as LogicRouteTx;
            if (tx == null)
                return;
            string newLabel = args.NewValue.ToString();
            LogicRouteRx rx = GetMasterRx(tx);
            if (rx == null)
                return;
            CreatorProperty prop = rx.GetProperty(propertyName);
            if (prop == null)
                return;
            if (prop.GetValue().ToString().Equals(newLabel))
                return;
            prop.SetValue(newLabel);
        }

        /// <summary>
        /// Copies every label1..labelN of the master onto one Tx, setting a Tx property only when
        /// its value differs. Property names are one-based while UpdateLabel is zero-based, so
        /// "label1" updates index 0.
        /// </summary>
        void MirrorPeerLabels(LogicRouteRx rx, LogicRouteTx tx)
        {
            if (!rxToTxListHash.ContainsKey(rx.NodeID))
                return;
            // for every labelN in rx ...
            string baseMsg = "label";
            // The bound is read on each pass, so it always follows the master's current channel
            // count.
            for (int nn = 1; nn <= rx.GetChannelCount(); nn++)
            {
                CreatorProperty rxLabelX = rx.GetProperty(baseMsg + nn);
                if (rxLabelX != null)
                {
                    string labelValue = rxLabelX.GetValue().ToString();
                    CreatorProperty txPeerLabelX = tx.GetProperty(baseMsg + nn);
                    if (txPeerLabelX != null)
                    {
                        if (!txPeerLabelX.GetValue().ToString().Equals(labelValue))
                        {
                            txPeerLabelX.SetValue(labelValue);
                        }
                    }
                    tx.UpdateLabel(nn - 1, labelValue);
                }
            }
        }

        /// <summary>
        /// channelIndex is the one-based suffix of the "labelN" property; UpdateLabel receives
        /// channelIndex - 1. Unlike MirrorPeerLabels, the value is set on each Tx without comparing
        /// it first.
        /// </summary>
        void MirrorPeerLabel(LogicRouteRx rx, int channelIndex, string label)
        {
            if (!rxToTxListHash.ContainsKey(rx.NodeID))
                return;
            string baseMsg = "label";
            foreach (LogicRouteTx tx in rxToTxListHash[rx.NodeID])
            {
                CreatorProperty txPeerLabelX = tx.GetProperty(baseMsg + channelIndex);
                if (txPeerLabelX != null)
                {
                    txPeerLabelX.SetValue(label);
                }
                tx.UpdateLabel(channelIndex - 1, label);
            }
        }

        /// <summary>
        /// A master is indexed as soon as it is added. A Tx is deferred while a paste is open
        /// (mergePeers not null), because its peerNodeID still holds the node ID of the Rx it was
        /// copied from.
        /// </summary>
        void OnNodeAdded(object sender, GraphDocEventArgs args)
        {
            if (args == null || args.Node == null)
                return;
            if (args.Node is LogicRouteRx)
            {
                LogicRouteRx rx = args.Node as LogicRouteRx;
                AddMaster(rx);
                return;
            }
            if (args.Node is LogicRouteTx)
            {
                LogicRouteTx tx = args.Node as LogicRouteTx;
                if (mergePeers != null)
                {
                    // this registration must be deferred until all
                    // nodeIDs are known (including its peer)
                    RegisterPeerOnPasteNetworkNodes(tx);
                    return;
                }
                AddPeer(tx);
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the node ID is already in rxHash, so each master may be added
        /// only once per table lifetime. Only name and channel-count handlers are attached here;
        /// per-channel label mirroring waits for the first Tx.
        /// </summary>
        void AddMaster(LogicRouteRx rx, bool requireTreeUpdate = true)
        {
            rxHash.Add(rx.NodeID, rx);
            RegisterForMasterLabelChanges(rx);
            RegisterForChannelCountChanges(rx);
            if (requireTreeUpdate)
            {
                DumpTables();
                UpdateSpToolkitWithLogicRoutes();
            }
            rx.CustomizeAppearance();
        }

        /// <summary>
        /// requireTreeUpdate is false during bulk rebuilds, which skips the per-node dump and
        /// palette rebuild.
        /// </summary>
        void AddPeer(LogicRouteTx tx, bool requireTreeUpdate = true)
        {
            RegisterTx(tx);
            RegisterForPeerLabelChanges(tx);
            RegisterForPeerPropertyChanges(tx);
            if (requireTreeUpdate)
            {
                DumpTables();
                UpdateSpToolkitWithLogicRoutes();
            }
            tx.CustomizeAppearance();
        }

        /// <summary>
        /// Removing a master first deletes all of its peers through UnRegisterRx with
        /// preventReentry set, then drops it from rxHash and detaches its handlers. The palette
        /// lists masters only, so it is rebuilt only when a master goes.
        /// </summary>
        void OnNodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (preventReentry)
                return;
            if (args == null || args.Node == null)
                return;
            bool removedRx = false;
            if (args.Node is LogicRouteRx)
            {
                LogicRouteRx rx = (LogicRouteRx)args.Node;
                // this can happen on remove rx, when the peers are removed
                preventReentry = true;
                UnRegisterRx(rx);
                preventReentry = false;
                rxHash.Remove(rx.NodeID);
                UnRegisterForMasterLabelChanges(rx);
                UnRegisterForChannelCountChanges(rx);
                DumpTables();
                removedRx = true;
            }
            else if (args.Node is LogicRouteTx)
            {
                LogicRouteTx tx = (LogicRouteTx)args.Node;

                UnRegisterTx(tx);
                UnRegisterForPeerLabelChanges(tx);
                UnRegisterForPeerPropertyChanges(tx);
                DumpTables();
            }
            if (removedRx)
                UpdateSpToolkitWithLogicRoutes();
        }
        #endregion Event Handlers

        #region ESTABLISHING MASTER TO PEER RELATIONSHIP
        /// <summary>
        /// Returns null for an unknown node ID.
        /// </summary>
        public LogicRouteRx GetRxFromNodeId(string nodeId)
        {
            if (rxHash.ContainsKey(nodeId))
                return rxHash[nodeId];
            return null;
        }

        // Linking support...
        public LogicRouteRx GetMasterRx(LogicRouteTx tx)
        {
            // Resolves a Tx to its master through peerNodeID; null when the property is missing,
            // holds "000000", or names no master in rxHash.
            if (tx == null)
                return null;
            CreatorProperty peerNodeIDProp = tx.GetProperty("peerNodeID");
            if (peerNodeIDProp == null)
                return null;
            string peerNodeID = peerNodeIDProp.GetValue().ToString();
            if (peerNodeID.Equals("000000"))
                return null;
            if (!rxHash.Keys.Contains(peerNodeID))
            {
                return null;
            }
            LogicRouteRx rx = rxHash[peerNodeID];
            return rx;
        }

        /// <summary>
        /// Tries "Logic Route 1", "Logic Route 2", and so on, returning the first that
        /// NameAlreadyInUse does not report: with 1 and 2 taken it returns "Logic Route 3". While
        /// nameAlreadyVetted is true every proposal passes, so the result is "Logic Route 1".
        /// </summary>
        public string GetGloballyUniqueGenericName()
        {
            int n = 1;
            string uniqueName = "Logic Route " + (n++);
            while (NameAlreadyInUse(uniqueName))
                uniqueName = "Logic Route " + (n++);
            Console.WriteLine("In GetGloballyUniqueGenericName - returning " + uniqueName);
            return uniqueName;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against every indexed master and, during a paste, the
        /// masters registered for that paste.
        /// </summary>
        public bool NameAlreadyInUse(string proposal)
        {
            if (nameAlreadyVetted)
                return false;
            if (rxHash.Values.Any(rx => rx.LabelString.Equals(proposal)))
                return true;
            if (mergeMasters != null &&
                mergeMasters.Any(rx => rx.LabelString.Equals(proposal)))
                return true;
            return false;
        }

        /// <summary>
        /// True once RegisterTx has created a Tx list for this master; UnRegisterRx removes the
        /// list again.
        /// </summary>
        public bool HasPeers(LogicRouteRx rx)
        {
            return (rxToTxListHash.ContainsKey(rx.NodeID));
        }

        /// <summary>
        /// Finds what feeds channel txIndex of a Tx: the master's top port at that index is looked
        /// up, and the node on the far side of a link whose port is bottom-aligned is returned.
        /// Only the first link is examined, since both branches end the loop after it; when nothing
        /// matches, node stays null and nodeIndex stays -1.
        /// </summary>
        public void GetSourceNodeAndPortIndex(LogicRouteTx tx, int txIndex,
            out AbstractNode node, out int nodeIndex)
        {
            node = null;
            nodeIndex = -1;
            LogicRouteRx rx = GetMasterRx(tx);
            if (rx == null)
                return;
            NodePort masterPortX = rx.GetTopPort(txIndex);
            if (masterPortX == null)
                return;
            foreach (GraphLink gl in masterPortX.Links)
            {
                // find this port's matching port in source node
                if (gl.FromNodePort.PortAlign == PortAlign.BOTTOM)
                {
                    node = gl.FromAbstractNode;
                    nodeIndex = gl.FromNodePort.Index;
                    return;
                }
                if (gl.ToNodePort.PortAlign == PortAlign.BOTTOM)
                {
                    node = gl.ToAbstractNode;
                    nodeIndex = gl.ToNodePort.Index;
                }
                return;
            }
        }

        /// <summary>
        /// The reverse lookup for a master: over every Tx of this master and every link on its
        /// bottom port rxIndex, the node on the far side whose port is top-aligned is collected.
        /// Other LogicRouteRx are skipped. The two lists always start empty rather than null and
        /// are filled in step, so nodes[i] goes with nodeIndices[i].
        /// </summary>
        public void GetSourceNodesAndPortIndices(
            LogicRouteRx rx, int rxIndex,
            out List<AbstractNode> nodes, out List<int> nodeIndices)
        {
            nodes = new List<AbstractNode>();
            nodeIndices = new List<int>();
            if (rx == null)
                return;
            if (!rxToTxListHash.ContainsKey(rx.NodeID))
                return;
            foreach (LogicRouteTx tx in rxToTxListHash[rx.NodeID])
            {
                NodePort p = tx.GetBottomPort(rxIndex);
                if (p != null)
                {
                    foreach (GraphLink gl in p.Links)
                    {
                        AbstractNode node = null;
                        int nodeIndex = -1;
                        if (gl.FromNodePort != null &&
                            gl.FromNodePort.PortAlign == PortAlign.TOP)
                        {
                            node = gl.FromAbstractNode;
                            nodeIndex = gl.FromNodePort.Index;
                        }
                        else if (gl.ToNodePort != null &&
                            gl.ToNodePort.PortAlign == PortAlign.TOP)
                        {
                            node = gl.ToAbstractNode;
                            nodeIndex = gl.ToNodePort.Index;
                        }
                        if (node != null && !(node is LogicRouteRx))
                        {
                            nodes.Add(node);
                            nodeIndices.Add(nodeIndex);
                        }
                    }
                }
            }
        }

        #endregion ESTABLISHING MASTER TO PEER RELATIONSHIP

        #region Merge
        /// <summary>
        /// Opens a paste. Required order: Start, then RegisterMasterOnPasteNetworkNodes for each
        /// pasted Rx, while pasted Tx are collected by OnNodeAdded, then EndPasteNetworkNodes.
        /// </summary>
        public void StartPasteNetworkNodes()
        {
            logicMasterHash = new Dictionary<string, LogicRouteRx>();
            mergeMasters = new List<LogicRouteRx>();
            mergePeers = new List<LogicRouteTx>();
        }

        /// <summary>
        /// Ignored unless a paste is open; an oldNodeID registered twice makes Dictionary.Add
        /// throw.
        /// </summary>
        public void RegisterMasterOnPasteNetworkNodes(string oldNodeID, LogicRouteRx rx)
        {
            if (logicMasterHash == null || mergeMasters == null)
                return;
            logicMasterHash.Add(oldNodeID, rx);
            mergeMasters.Add(rx);
        }

        public void RegisterPeerOnPasteNetworkNodes(LogicRouteTx tx)
        {
            if (mergePeers == null)
                return;
            mergePeers.Add(tx);
        }

        // must be called before NodeAdded event handlers complete, since they rely on
        // the peer nodeIDs being correct in peer objects rather than in the Register code...
        public void EndPasteNetworkNodes()
        {
            // pass over all the peers and remap their master rx labels
            // hack to prevent name conflict when logic rx-s are merged/copied forward
            nameAlreadyVetted = true;
            // Each deferred Tx whose old peer ID is in logicMasterHash is moved to the new
            // master's node ID and name, then registered. A Tx whose old ID is not in the map
            // keeps it, so a Tx pasted without its master links to an existing master with that ID
            // if there is one. mergePeers is enumerated directly, so StartPasteNetworkNodes must
            // come first.
            try
            {
                foreach (LogicRouteTx tx in mergePeers)
                {
                    CreatorProperty peerNodeIDProp = tx.GetProperty("peerNodeID");
                    if (peerNodeIDProp != null)
                    {
                        string oldPeerID = peerNodeIDProp.GetValue().ToString();
                        if (!oldPeerID.Equals(string.Empty) && logicMasterHash.ContainsKey(oldPeerID))
                        {
                            LogicRouteRx peerRx = logicMasterHash[oldPeerID];
                            if (peerRx != null)
                            {
                                string newPeerID = peerRx.NodeID;
                                string newPeerLabel = peerRx.LabelString;
                                peerNodeIDProp.SetValue(newPeerID);
                                tx.LabelString = newPeerLabel;
                            }
                        }
                    }
                    AddPeer(tx);
                }
            }
            finally
            {
                nameAlreadyVetted = false;
            }
            // Clearing these returns OnNodeAdded to registering Tx immediately and stops
            // NameAlreadyInUse from checking the pasted masters.
            mergeMasters = null;
            mergePeers = null;
            logicMasterHash = null;
        }

        #endregion Merge

        #region Shared Logic OUT Support
        /// <summary>
        /// Sets a port label rectangle 16 wide by 10 tall starting at port.Left - 4. Top ports put
        /// it 4 below the block body top; bottom ports put it 18 above the port, so a port at Left
        /// 100, Y 200 gives (96, 182, 16, 10). Ports with any other alignment are left unchanged.
        /// </summary>
        public void SetSuitableLabelBounds(NodePort port, string newLabelText, AbstractNode block)
        {
            NodePortLabel lbl = new NodePortLabel();
            lbl.Text = newLabelText;
            var wid = 10f;
            float top = block.BodyLocation.Y;
            float btm = 0f;
            if (port.PortAlign == PortAlign.TOP)
            {
                btm = block.Bottom;
            }
            else if (port.PortAlign == PortAlign.BOTTOM)
            {
                btm = port.Location.Y;
            }
            // Under 33 units of body height the labels may not fit; the case is only logged and
            // the bounds are still set.
            if (btm - top < 33)
            {
                Console.WriteLine("In SetSuitableLabelBounds: block not yet expanded to accommodate labels!");
            }
            if(port.PortAlign == PortAlign.TOP)
            {
                port.Label.Bounds = 
                    new RectangleF(port.Left - 4, top + 4, 16, wid);
            }
            else if (port.PortAlign == PortAlign.BOTTOM)
            {
                port.Label.Bounds = 
                    new RectangleF(port.Left - 4, btm - 8 - wid, 16, wid);
            }
            Console.WriteLine("\nIn SetSuitableLabelBounds: " + port.Label.Bounds);
            Console.WriteLine("\t\tblock top: " + top);
            Console.WriteLine("\t\tblock bottom: " + btm);
        }
        #endregion Shared Logic OUT Support

        #region MOVED FROM LOGIC OUT SHARED OBJECT
        /// <summary>
        /// The composite view and DSP last shown; the palette is rebuilt for currentDsp.
        /// </summary>
        GraphView currentView;
        NetworkNode currentDsp;
        /// <summary>
        /// Whether the Logic Routes tree node was expanded before its last removal, so the rebuilt
        /// node opens the same way.
        /// </summary>
        bool expandTree;

        /// <summary>
        /// A repeat of the same view does nothing. The project view clears the state, so palette
        /// refreshes stop until a composite view with a DSP is shown again; other view types leave
        /// the state unchanged.
        /// </summary>
        void OnCurrentViewChanged(
            object sender, GraphViewEventArgs args)
        {
            if (currentView != null && currentView == args.View)
                return;

            if (args.View is ProjectView)
            {
                currentView = null;
                currentDsp = null;
                return;
            }
            CompositeView cv = args.View as CompositeView;
            if (cv == null)
                return;
            NetworkNode dsp = cv.CompositeNode;
            if (dsp == null)
                return;
            // new dsp and possibly new LogicRoutes
            currentView = args.View;
            currentDsp = dsp;
            UpdateSpToolkitWithLogicRoutes();
        }

        /// <summary>
        /// Only an ESP gets a palette, and a null currentDsp fails the type test. The new category
        /// is built before the old one is removed, and removal records expandTree, which
        /// UpdateSpListTreeView then uses.
        /// </summary>
        public void UpdateSpToolkitWithLogicRoutes()
        {
            if (!(currentDsp is ESP))
                return;
            TreeNodeInfo tnii = CreateTreeInfoForDspCategory(currentDsp);
            RemoveExistingLogicRouteCategory(currentDsp);
            UpdateSpListTreeView(currentDsp, tnii);
        }

        /// <summary>
        /// Creates a Tx in dsp for the master whose name exactly matches dropString, taking the
        /// first match found in rxHash. The Tx gets the master's name, channel count and node ID
        /// and is placed 24 to the right of the master: a master at (100, 50), 80 wide, gives (204,
        /// 50). It is returned even when no document was available to add it to.
        /// </summary>
        public LogicRouteTx DragLogicRouteFromPalette(
            NetworkNode dsp, string dropString)
        {
            NetworkNode masterDSP = null;
            LogicRouteRx masterRx = null;
            string itemName = dropString;

            foreach (LogicRouteRx rx in rxHash.Values)
            {
                if (rx.LabelString.Equals(itemName))
                {
                    masterRx = rx;
                    masterDSP = rx.OwnerDSP;
                    break;
                }
            }
            if (masterDSP == null)
            {
                Console.WriteLine("In DragLogicRouteFromPalette: No LogicRouteRx matches item name");
                return null;
            }

            // OK, this is different, we need to get the CompositeView of the current
            // DSP, Create a new LogicRouteTx, set its owner and location, and add it
            // directly to the GraphDoc
            CompositeView cv = dsp.CompositeView;
            GraphDoc gd = null;
            if (cv != null)
                gd = cv.Document as GraphDoc;

            NodeInfo ni = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(
                "Norvivex.Creator.Nodes.LogicRouteTx", 0);
            Point ptLoc = new Point(
                (int)(masterRx.Location.X + masterRx.Width + 24f),
                (int)masterRx.Location.Y);
            // Sets the bottom port count on the node info before creation, so the Tx is built with
            // one bottom port per master channel.
            ni.BottomPortInfo.Count = masterRx.GetChannelCount();

            LogicRouteTx tx = (LogicRouteTx)AbstractNode.CreateInstance(ni, dsp);
            // Lets the Tx take the master's name without it being reported as already in use.
            nameAlreadyVetted = true;
            tx.LabelString = itemName;
            nameAlreadyVetted = false;
            tx.OwnerDSP = dsp;
            tx.Location = ptLoc;
            // must set tx properties BEFORE setting channel count
            // since CreatePort requires the Properties exist, so ...
            tx.SetChannelCount(masterRx.GetChannelCount());
            CreatorProperty prop = tx.GetProperty("peerNodeID");
            if (prop != null)
            {
                prop.SetValue(masterRx.NodeID);
            }

            Console.WriteLine("LAR: Create new LogicRouteTx block. Set owner, location.");
            if (gd != null)
            {
                gd.Add(tx, false);
                Console.WriteLine("LAR: Add LogicRouteTx block [" + tx.NodeID + "] to CompositeView");
            }
            else
            {
                Console.WriteLine("ARM: On Document.Add, no CompositeView yet, cannot add to Document");
            }

            return tx;
        }

        /// <summary>
        /// Builds the palette category: a "New Logic Route" action that creates a LogicRouteRx
        /// comes first, followed by one entry per indexed master from all DSPs, each creating a
        /// LogicRouteTx named after its master. Only the master entries are sorted, so the action
        /// stays at the top.
        /// </summary>
        TreeNodeInfo CreateTreeInfoForDspCategory(NetworkNode dsp)
        {
            // first node is always the category node
            TreeNodeInfo tnii = new TreeNodeInfo();
            tnii.Text = LogicRouteCategoryName;
            tnii.Image = "Images\\Tree\\category_LR.bmp";

            // first child is always the action by which 
            // new items of this category can be added by the user
            TreeNodeInfo actionTnii = new TreeNodeInfo();
            actionTnii.Text = "New Logic Route";
            actionTnii.TypeNumber = 0;
            actionTnii.NodeClassName = "Norvivex.Creator.Nodes.LogicRouteRx";
            actionTnii.Image = "Images\\Tree\\node_Logic.bmp";
            tnii.AddChildInfo(actionTnii);

            // the rest are usage instances, sorted by Text alphabetically.
            List<TreeNodeInfo> tnis = new List<TreeNodeInfo>();

            foreach (var item in rxHash.Values)
            {
                actionTnii = ConvertLogicRxToTreeNodeInfo(item);
                actionTnii.Image = "Images\\Tree\\node_Logic.bmp";
                tnis.Add(actionTnii);
            }
            if (tnis.Count > 0)
            {
                // Copied into an array so Array.Sort can order the entries with
                // Comparators.NodeText.
                TreeNodeInfo[] tniArr = new TreeNodeInfo[tnis.Count];
                for (int jj = 0; jj < tnis.Count; jj++)
                {
                    tniArr[jj] = tnis[jj];
                }
                Array.Sort(tniArr, Norvivex.Creator.General.Comparators.NodeText);

                foreach (var item in tniArr)
                {
                    tnii.AddChildInfo(item);
                }
            }

            return tnii;
        }

        /// <summary>
        /// Picks the tree for the DSP kind, testing Inferno, then Redline, then ESP, and removes
        /// "Logic Routes" under "Logic/Control", first saving its expanded state. If either node is
        /// missing, nothing is removed and expandTree keeps its earlier value.
        /// </summary>
        void RemoveExistingLogicRouteCategory(NetworkNode dsp)
        {
            CreatorTreeView tv = null;
            if (dsp.IsInferno())
                tv = IDEForm.Instance.NodeListPanel.TreeViewInfSpList;
            else if (dsp.IsRedline())
                tv = IDEForm.Instance.NodeListPanel.TreeViewRlSpList;
            else if (dsp is ESP)
                tv = IDEForm.Instance.NodeListPanel.TreeViewSpList;
            if (tv == null)
                return;
            TreeNode tn;
            TreeNodeCollection tnc =
                GetCollection(tv.Nodes, LogicCategoryName, out tn);
            if (tnc == null)
                return;
            tnc =
                GetCollection(tnc, LogicRouteCategoryName, out tn);
            if (tn != null)
            {
                expandTree = tn.IsExpanded;
                tnc.Remove(tn);
            }
        }

        /// <summary>
        /// Searches only the given level for the first node whose text matches exactly. Returns its
        /// children and passes the node out, or null for both when there is no match.
        /// </summary>
        static TreeNodeCollection GetCollection(
            TreeNodeCollection col,
            string target, out TreeNode parentTn)
        {
            parentTn = null;
            foreach (TreeNode tn in col)
            {
                if (tn == null) continue;
                if (tn.Text.Equals(target))
                {
                    parentTn = tn;
                    return tn.Nodes;
                }
            }
            return null;
        }

        /// <summary>
        /// Prepends the rebuilt category under "Logic/Control" in the tree for the DSP kind, using
        /// the same Inferno, Redline, ESP order as the removal. The configuration tree info only
        /// confirms that one of the kinds matched.
        /// </summary>
        void UpdateSpListTreeView(NetworkNode dsp, TreeNodeInfo dtn)
        {
            if (dtn == null)
                return;
            TreeNodeInfo tnii = null;
            CreatorTreeView ctv = null;
            NodeListPanel nlp = IDEForm.Instance.NodeListPanel;
            if (dsp.IsInferno())
            {
                tnii = IDEForm.Instance.ProjectConfiguration.InfSpListTreeInfo;
                ctv = nlp.TreeViewInfSpList;
            }
            else if (dsp.IsRedline())
            {
                tnii = IDEForm.Instance.ProjectConfiguration.RlSpListTreeInfo;
                ctv = nlp.TreeViewRlSpList;
            }
            else if (dsp is ESP)
            {
                tnii = IDEForm.Instance.ProjectConfiguration.SpListTreeInfo;
                ctv = nlp.TreeViewSpList;
            }
            if (tnii == null)
                return;
            TreeNode tn;
            TreeNodeCollection tnc =
                GetCollection(ctv.Nodes, LogicCategoryName, out tn);
            if (tnc == null)
                return;
            if (dsp.IsInferno())
                nlp.PrependInfSpListTreeSubView(tnc, dtn, expandTree);
            else if (dsp.IsRedline())
                nlp.PrependRlSpListTreeSubView(tnc, dtn, expandTree);
            else if (dsp is ESP)
                nlp.PrependSpListTreeSubView(tnc, dtn, expandTree);
        }

        /// <summary>
        /// Palette entry for one master: the text is the master's name, and the class name makes
        /// using the entry create a LogicRouteTx.
        /// </summary>
        static TreeNodeInfo ConvertLogicRxToTreeNodeInfo(LogicRouteRx rx)
        {
            return new TreeNodeInfo()
            {
                Text = rx.LabelString,
                TypeNumber = 0,
                NodeClassName = "Norvivex.Creator.Nodes.LogicRouteTx"
            };
        }
        #endregion MOVED FROM LOGIC OUT SHARED OBJECT
    }
}
