using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The NetworkNode members of the processor and its record of which Dante receive channels
    /// are subscribed, and to what.
    /// </summary>
    public partial class ESP : NetworkNode, ISoIPIOCommunication
    {
        #region Dante receive channels
        /// <summary>One Dante receive channel of the processor: whether it is subscribed, to which transmit channel (0-based) of which device.</summary>
        public struct DanteSubInfo
        {
            public bool ChannelUsed;
            public int TransmitIndex;
            public NetworkNode TxDevice;
        }

        /// <summary>The Dante receive channels of the card, by channel (see UpdateUsedDanteChannels).</summary>
        public DanteSubInfo[] UsedDanteChannels { get; set; }

        /// <summary>Dante channels of the processor's card (Inferno models have more).</summary>
        public virtual int ExpectedDanteChannels
        {
            get { return RedlineDanteChannels; }
        }

        /// <summary>
        /// Rebuilds UsedDanteChannels from the Dante routes that end on this processor: each
        /// receive channel of a route's Rx block takes the transmit channel at the same position
        /// of its Tx block.
        /// </summary>
        public override void UpdateUsedDanteChannels()
        {
            var used = new DanteSubInfo[ExpectedDanteChannels];

            foreach (DanteRx rx in GetAbstractNodes<DanteRx>())
            {
                if (!DanteRouteManager.Instance.IsDarRx(rx))
                    continue;

                DanteTx tx = DanteRouteManager.Instance.GetTxFromNodeId(rx.GetPeerNodeId());
                if (tx == null)
                    continue;

                List<int> rxChannels = rx.GetChannels();
                List<int> txChannels = tx.GetChannels();
                for (int i = 0; i < rxChannels.Count && i < txChannels.Count; i++)
                {
                    int index = rxChannels[i] - 1;
                    if (index < 0 || index >= used.Length)
                        continue;

                    used[index] = new DanteSubInfo { ChannelUsed = true, TransmitIndex = txChannels[i] - 1, TxDevice = tx.OwnerDSP };
                }
            }

            UsedDanteChannels = used;
        }

        /// <summary>The 0-based transmit channel that receive channel arrayIndex is subscribed to.</summary>
        protected override int GetDanteTransmitIndex(int arrayIndex)
        {
            if (UsedDanteChannels == null || arrayIndex < 0 || arrayIndex >= UsedDanteChannels.Length)
                return -1;
            return UsedDanteChannels[arrayIndex].TransmitIndex;
        }

        public override bool HasDanteSubscriptions()
        {
            UpdateUsedDanteChannels();
            return UsedDanteChannels.Any(channel => channel.ChannelUsed);
        }

        /// <summary>
        /// OK when the card's subscriptions are those the design makes (or there is nothing to
        /// compare); otherwise the user is asked.
        /// </summary>
        public override SubscriptionSetUpResult TestSubscriptionsSetUp()
        {
            bool isReady;
            return CompareDanteSubsEsps(out isReady) ? SubscriptionSetUpResult.OK : SubscriptionSetUpResult.QueryUser;
        }
        #endregion

        #region Composite forms and label propagation
        /// <summary>Shows the card's composite form for an input node; false when there is none to show.</summary>
        public bool ShowCompositeInputForm(IONode node)
        {
            return ShowCompositeForm(node);
        }

        /// <summary>Shows the card's composite form for an output node; false when there is none to show.</summary>
        public bool ShowCompositeOutputForm(IONode node)
        {
            return ShowCompositeForm(node);
        }

        private bool ShowCompositeForm(IONode node)
        {
            if (!CanOpen() || expansionCardManager == null)
                return false;
            return expansionCardManager.ShowCompositeForm(node);
        }

        /// <summary>Carries label changes of the processor's blocks along their links (made when the processor is built).</summary>
        public LabelPropagationManager LabelPropagationManager { get; private set; }

        public void CreateLabelPropagationManager()
        {
            LabelPropagationManager = new LabelPropagationManager(this);
        }
        #endregion

        #region NetworkNode members
        public override IOCardType DefaultADATCardTypeIn
        {
            get { return IOCardType.IN8_ADAT; }
        }

        public override IOCardType DefaultAmpLinkCardType
        {
            get { return IOCardType.OUT8_ADAT; }
        }

        public override IOCardType DefaultEspLinkCardType
        {
            get { return IOCardType.OUT8_ADAT; }
        }

        /// <summary>The message target by firmware family: ESP-II, ESP-88F or ESP (Inferno models name their own).</summary>
        protected override TargetType GetMyTargetType()
        {
            switch (DeviceType)
            {
                case DeviceTypes.ESP00:
                    return TargetType.ESP2;
                case DeviceTypes.ESP88F:
                case DeviceTypes.ES88FA:
                case DeviceTypes.E88FAD:
                    return TargetType.ESP88F;
                default:
                    return TargetType.ESP;
            }
        }

        /// <summary>Processors are matched and checked by the scan itself, so a matched one is always kept.</summary>
        public override bool ResolveFailedDevice(ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment)
        {
            return true;
        }

        /// <summary>Only amplifiers have an output configuration.</summary>
        protected override bool UsesOutputConfig()
        {
            return false;
        }

        /// <summary>The processor holds the message terminals whose trigger links it serializes.</summary>
        protected override bool HasTriggers()
        {
            return true;
        }

        /// <summary>The processor takes the project's address table.</summary>
        protected override bool OverrideIPTable()
        {
            return false;
        }

        /// <summary>The processor adds nothing to [MISC] beyond the SELF_ID and PASSWORD lines.</summary>
        protected override string SerializeNetListForMisc()
        {
            return string.Empty;
        }

        /// <summary>The cards in the processor's slots, as the expansion card manager writes them.</summary>
        protected override string SerializeNetListForIOSlots()
        {
            return expansionCardManager != null ? expansionCardManager.SerializeNetListForIOSlots() : string.Empty;
        }

        /// <summary>Writes this processor's netlist to a file (for the resource calculator). False when it cannot be written.</summary>
        protected override bool CreateNetListFileForDSP(string fileName)
        {
            try
            {
                System.IO.File.WriteAllText(fileName, SerializeNetList(Properties));
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Outputs stand in the right-hand column of the composite view, the column of the
        /// serial I/O block, level with the first input.
        /// </summary>
        protected override PointF GetBaseLocationOutput()
        {
            if (IsRedline())
                return new PointF(BaseLocationRedlineSerialio.X, BaseLocationRedlineInput.Y);
            return new PointF(BaseLocationSerialio.X, BaseLocationInput.Y);
        }

        protected override float GetBaseHeightIonode()
        {
            return BASE_HEIGHT_IONODE;
        }
        #endregion

        #region Main processor, telemetry, SoIP
        /// <summary>Whether this processor is the project's main one (its isMainESP property).</summary>
        public override bool IsMainESP
        {
            get
            {
                Norvivex.Creator.Properties.CreatorProperty property;
                return TryGetProperty(PROP_IS_MAINESP, out property) && (bool)property.GetValue();
            }
            set
            {
                Norvivex.Creator.Properties.CreatorProperty property;
                if (TryGetProperty(PROP_IS_MAINESP, out property) && (bool)property.GetValue() != value)
                    property.SetValue(value);
            }
        }

        /// <summary>The link to the telemetry service of a telemetry processor, made the first time it goes online.</summary>
        public TcpTelemetryCommunicator TelemetryCommunicator { get; private set; }

        /// <summary>
        /// Follows the online state with the telemetry link: online, a telemetry processor opens
        /// it (port TELEMETRY_IP_PORT) and asks for its telemetry state, whose answer sets the
        /// cloud ID, telemetry and registration properties; offline the link is closed. The
        /// property grid then shows the state.
        /// </summary>
        public void UpdateTelemetryGUIState()
        {
            bool linkWanted = IsTelemetryDevice && IsOnline && IsConnected;
            if (linkWanted)
            {
                if (TelemetryCommunicator == null)
                    TelemetryCommunicator = new TcpTelemetryCommunicator(this);
                if (!TelemetryCommunicator.IsConnected && TelemetryCommunicator.Connect())
                    TelemetryCommunicator.SendMessage(TcpTelemetryCommunicator.REQ_QUERY);
            }
            else if (TelemetryCommunicator != null && TelemetryCommunicator.IsConnected)
            {
                TelemetryCommunicator.Disconnect();
                return;
            }

            if (IDEForm.Instance != null && IDEForm.Instance.PropertyPanel != null)
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
        }

        /// <summary>
        /// The processor's gains are addressed by SoIP slot and channel when one of its blocks is
        /// SoIP addressable; otherwise by their level.
        /// </summary>
        public bool NeedsIO()
        {
            return GetAbstractNodes<AbstractNode>().Any(node => node.IsSoIPAddressable);
        }
        #endregion

        #region Input and output lists, slots
        /// <summary>Empties the processor's list of input blocks (dspInput).</summary>
        public void ClearInputsList()
        {
            dspInput = new Input[0];
        }

        /// <summary>Empties the processor's list of output blocks (dspOutput).</summary>
        public void ClearOutputsList()
        {
            dspOutput = new Output[0];
        }

        /// <summary>Appends an input block to the processor's list (dspInput).</summary>
        public void AddInputsList(Input input)
        {
            dspInput = (dspInput ?? new Input[0]).Concat(new[] { input }).ToArray();
        }

        /// <summary>Appends an output block to the processor's list (dspOutput).</summary>
        public void AddOutputsList(Output output)
        {
            dspOutput = (dspOutput ?? new Output[0]).Concat(new[] { output }).ToArray();
        }

        /// <summary>Brings the cards, ports and blocks of the slots in line with the slot properties (see UpdateIOSlots).</summary>
        public void UpdateSLOTtoESP()
        {
            UpdateIOSlots();
        }

        /// <summary>
        /// After the cards changed: the routing slots in use are counted again and the ports
        /// numbered again, as after a change of a slot property.
        /// </summary>
        public void UpdateIOCard()
        {
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
            if (expansionCardManager != null)
                ReindexAllPorts();
        }

        /// <summary>Lays out and numbers the ports of every slot in turn, each slot going on from where the one before left off (see IndexSlotPorts).</summary>
        private void IndexAllPorts()
        {
            int inIndex = 0, outIndex = 0;
            for (int slot = 0; slot < IO_SLOT_COUNT; slot++)
                IndexSlotPorts(slot, inIndex, outIndex, out inIndex, out outIndex);
        }
        #endregion

        #region Project file reading
        /// <summary>Creator 4.1: from it on the card ports are no longer aliased (older files are remapped when read).</summary>
        public const double CreatorVersion4_1 = 4.1;

        /// <summary>Creator 5.0: older files leave certain alias audio ports unassigned.</summary>
        public const double CreatorVersion5_0 = 5.0;

        /// <summary>The echo cancellation block read from the project file is the processor's AEC block (the card manager's too).</summary>
        public void DeserializeAECBlock(EchoCancellation block)
        {
            echoCancellationBlock = block;
            if (expansionCardManager != null)
                expansionCardManager.EchoCancellationBlock = block;
        }

        /// <summary>The echo cancellation reference block read from the project file is the processor's (the card manager's too).</summary>
        public void DeserializeAECRefBlock(EchoCancellationRef block)
        {
            echoCancellationRefBlock = block;
            if (expansionCardManager != null)
                expansionCardManager.EchoCancellationRefBlock = block;
        }

        /// <summary>
        /// Before its Dante blocks are read back, an Inferno processor gets the ports that the
        /// saved port indexes name and it lacks: Dante Rx blocks sit at input (left) ports, Dante
        /// Tx blocks at output (right) ports. The port collections are rebuilt once the
        /// processor is in the diagram (RebuildNodePortCollections).
        /// </summary>
        public void AugmentPorts(List<int> danteRxPortIndexes, List<int> danteTxPortIndexes)
        {
            AddPortsUpTo(PortAlign.LEFT, NodeInfo.LeftPortInfo, danteRxPortIndexes);
            AddPortsUpTo(PortAlign.RIGHT, NodeInfo.RightPortInfo, danteTxPortIndexes);
        }

        private void AddPortsUpTo(PortAlign align, Config.PortInfo info, List<int> portIndexes)
        {
            if (info == null || portIndexes.Count == 0)
                return;
            int count = align == PortAlign.LEFT ? GetLeftPorts().Length : GetRightPorts().Length;
            for (int index = count; index <= portIndexes.Max(); index++)
                AddVariablePort(align, CreatePort(info, index));
        }
        #endregion

        #region Outlines and Technic port
        /// <summary>Keeps the card outlines that the expansion card manager drew for the inputs and outputs.</summary>
        public void FillOutlines(List<GoDrawing> inputOutlines, List<GoDrawing> outputOutlines)
        {
            inputCardOutlines = inputOutlines.ToArray();
            outputCardOutlines = outputOutlines.ToArray();
        }

        /// <summary>The port that Technic controllers link to (top ports carry the technician links).</summary>
        public NodePort TechnicPort
        {
            get { return TopPorts[0]; }
        }
        #endregion
    }
}
