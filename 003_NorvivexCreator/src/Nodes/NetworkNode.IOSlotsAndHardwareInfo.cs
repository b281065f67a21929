/*
 * Manages a network device node's I/O hardware model: expansion-card slots and the ports and
 * drawings they produce, GPIO and serial child blocks, linked Technic blocks, and hardware,
 * firmware and Dante details reported by a scanned device. Slot contents live in indexed node
 * properties (PROP_IOSLOT, PROP_GPSLOT, PROP_TECHNICID combined with a 1-based number), and most
 * methods read or write those properties rather than separate fields. Scan results come in through
 * SetHardwareInfo, SetESPAudioIOInfo and SetESPAudioGPIOInfo, which rewrite slot properties
 * between BeginUpdateESPSlots and EndUpdateESPSlots. Child GPI, GPO and Serialin arrays are
 * created lazily and sized from the slot-count properties at first use. Technic IDs 1 to 15 are
 * claimed through the top-port link events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Northwoods.Go;
using Norvivex.LegoLib;
using static Norvivex.Creator.Nodes.NetworkNode;
using System.Windows;

namespace Norvivex.Creator.Nodes
{
    using System.Text.RegularExpressions;
    using static Norvivex.Creator.Net.GatewayManager;

    public abstract partial class NetworkNode : FlexibleNetworkTypeNode, INetListCitizen
    {
        /// <summary>
        /// Set to true on every copy made by CreateCopyNode.
        /// </summary>
        public bool WithinTransaction { get; set; }

        /// <summary>
        /// Returns the first left or right port whose IONode has both the given slot and pin index.
        /// Any other alignment, such as TOP or BOTTOM, returns null, as does a search with no
        /// match.
        /// </summary>
        protected NodePort FindIOPort(PortAlign align, int slotIndex, int pinIndex)
        {
            NodePortCollection ports = null;
            if (align == PortAlign.LEFT)
                ports = LeftPorts;
            else if (align == PortAlign.RIGHT)
                ports = RightPorts;
            else
                return null;

            foreach (NodePort port in ports)
            {
                IONode ioNode = port.IONode;
                if (ioNode != null && ioNode.SlotIndex == slotIndex && ioNode.PinIndex == pinIndex)
                    return port;
            }

            return null;
        }

        /// <summary>
        /// Try-pattern form of the lookup above, so callers can test for the port and use it in one
        /// step.
        /// </summary>
        protected bool FindIOPort(PortAlign align, int slotIndex, int pinIndex, out NodePort port)
        {
            port = FindIOPort(align, slotIndex, pinIndex);
            return (port != null);
        }


        /// <summary>
        /// A device type whose attribute says QueryDevice has no fixed link type, so the node's
        /// installed cards decide it. Any other attribute value is used as it stands.
        /// </summary>
        public static string GetEspAmpLinkClassName(NetworkNode dsp)
        {
            var deviceType = EspAmpLinkTypeAttribute.GetType(dsp.DeviceType);
            return GetEspAmpLinkClassName(deviceType == EspAmpLinkType.QueryDevice ?
                dsp.GetEspAmpLinkType() : deviceType);
        }

        /// <summary>
        /// Both AmpLink and Both map to the AmpLink class. None and any unlisted value give an
        /// empty string, which callers receive as the name.
        /// </summary>
        private static string GetEspAmpLinkClassName(EspAmpLinkType deviceType)
        {
            switch (deviceType)
            {
                case EspAmpLinkType.ESPLink:
                    return typeof(ESPLinkTx).FullName;

                case EspAmpLinkType.AmpLink:
                case EspAmpLinkType.Both:
                    return typeof(AmpLink).FullName;

                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Queries the device to determine the type of EspAmpLink device based on the installed expansion cards.
        /// </summary>
        /// <returns></returns>
        public EspAmpLinkType GetEspAmpLinkType()
        {
            // Does the device have at least one AmpLink IO card?
            var hasAmplinkCard = SearchIOSlots(x => AmpLinkCardTypes.Contains((IOCardType)x));

            // Does the device have at least one ESPLink IO card?
            var hasEspLinkCard = SearchIOSlots(x => PortHelper.IsESPLinkCard((IOCardType)x));

            // AmpLink cards take precedence. AmpLink with ESPLink gives Both, AmpLink alone gives
            // AmpLink, neither gives None, and ESPLink alone gives ESPLink.
            if (hasAmplinkCard)
            {
                return hasEspLinkCard
                    ? EspAmpLinkType.Both
                    : EspAmpLinkType.AmpLink;
            }

            if (!hasEspLinkCard)
            {
                return EspAmpLinkType.None;
            }

            return EspAmpLinkType.ESPLink;
        }

        /// <summary>
        /// Walks slot properties 1 through IO_SLOT_COUNT, skipping empty (null) slots, and stops at
        /// the first card the predicate accepts. With a slot count of 0 the result is false.
        /// </summary>
        private bool SearchIOSlots(Func<object, bool> action)
        {
            // Search all IO slots for the specified action
            for (int i = 1; i <= IO_SLOT_COUNT; i++)
            {
                object card = this[PROP_IOSLOT + i];
                if (card != null && action(card))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Only top ports get the Technic link handlers. They gate new links on a free Technic ID
        /// and keep the ID table and browsable tree in step as links come and go.
        /// </summary>
        public override NodePort CreatePort(PortInfo info, int index)
        {
            var port = base.CreatePort(info, index);
            if (port != null && port.PortAlign == PortAlign.TOP)
            {
                port.BeforeAddLink += OnTopPortBeforeAddLink;
                port.SourceLinkAdded += OnTopPortLinkAdded;
                port.SourceLinkRemoved += OnTopPortLinkRemoved;
            }

            return port;
        }


        /// <summary>
        /// Each guard is repeated in the per-slot overload, so that overload is also safe to call
        /// on its own. Slot indices here are 0-based, unlike the 1-based slot property numbers.
        /// </summary>
        protected void AddSlotModelComponentsToView()
        {
            if (CompositeView == null)
                return;

            if (CompositeView.GraphDoc == null)
                return;

            if (expansionCardManager == null)
                return;

            for (int i = 0; i < IO_SLOT_COUNT; i++)
            {
                AddSlotModelComponentsToView(i);
            }
        }


        protected void AddSlotModelComponentsToView(int slotIndex)
        {
            if (CompositeView == null)
                return;

            if (CompositeView.GraphDoc == null)
                return;

            if (expansionCardManager == null)
                return;


            // An empty slot adds nothing.
            var card = expansionCardManager.GetExpansionCard(slotIndex);
            if (card == null)
                return;

            // Only channel audio cards contribute outline drawings to the graph document. Other
            // cards go straight on to the port-node step.
            var channelAudioCard = card as ChannelAudioCard;
            if (channelAudioCard != null)
            {
                List<GoDrawing> drawings = new List<GoDrawing>();
                channelAudioCard.GetOutlines(drawings);
                foreach (GoDrawing drawing in drawings)
                {
                    CompositeView.GraphDoc.Add(drawing);
                }
            }

            // Port nodes are not added while the node is still being constructed.
            if (!duringConstruction)
                AddSlotPortNodes(slotIndex);
        }



        /// <summary>
        /// The copy comes from the same node info and owner DSP, with update bypass switched on
        /// while properties are copied and switched off again afterwards.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            var copy = AbstractNode.CreateInstance(this.NodeInfo, OwnerDSP);
            if (copy == null)
                return null;
            copy.SetProjectViewUpdateBypassState(true);

            ((copy as NetworkNode)).DeviceType = this.DeviceType;
            ((copy as NetworkNode)).WithinTransaction = true;

            CopyPropertiesTo(copy);
            // Deletable is written only when it differs from the source's value.
            if (this.Deletable != copy.Deletable)
                copy.Deletable = this.Deletable;

            copy.SetProjectViewUpdateBypassState(false);

            return copy;
        }


        protected virtual void UpdateSlotsType(string baseSlotName) { }

        /// <summary>
        /// Adds exactly two digital-network ports on the bottom edge when a network card is
        /// present, and removes every bottom port otherwise. The node's position is then snapped to
        /// the grid from the location saved on entry.
        /// </summary>
        public virtual void UpdateNetworkPorts()
        {
            var orgLoc = this.Location;
            if (expansionCardManager == null)
                return;

            // Do we have network cards?
            if (expansionCardManager.DeviceHasNetworkCard())
            {
                // Two bottom ports already present means the network ports exist. The method
                // returns here without the grid snap at the end.
                if (BottomPorts.Count == 2)
                    return;

                // The ports sit at one third and two thirds of the width. For example, Left 0 and
                // Width 90 put them at x 30 and x 60 on the bottom edge.
                var port0 = new NodePort(PortAlign.BOTTOM, PortKind.DIGITAL_NETWORK)
                {
                    IsValidFrom = true,
                    IsValidTo = true,
                    Location = new System.Drawing.PointF((float)(Left + (Width * 0.333333333f)), Bottom)
                };
                var port1 = new NodePort(PortAlign.BOTTOM, PortKind.DIGITAL_NETWORK)
                {
                    IsValidFrom = true,
                    IsValidTo = true,
                    Location = new System.Drawing.PointF((float)(Left + (Width * 0.666666667f)), Bottom)
                };

                Add(port0);
                Add(port1);

                // Ports are both added to the node and recorded in BottomPorts, then reindexed so
                // they are numbered from 0.
                BottomPorts.Add(port0);
                BottomPorts.Add(port1);

                NodePort.ReindexPorts(BottomPorts, 0, false);
            }
            else
            {
                foreach (var port in BottomPorts)
                {
                    Remove(port);
                }

                BottomPorts.Clear();
            }

            // Example of the snap: RoundToCellSize turns the saved X and Y into grid-aligned
            // values, so adding or removing ports does not leave the node off-grid.
            this.Location = new System.Drawing.PointF((float)Utility.RoundToCellSize(orgLoc.X), (float)Utility.RoundToCellSize(orgLoc.Y));
        }

        /// <summary>
        /// Chooses which GPI node info variant is used: 0 when TypeNumber is 0, 1 for any other
        /// type number, and 2 for an ESP that reports itself as a CSP device. Overrides may return
        /// -1 to suppress the block.
        /// </summary>
        protected virtual int GetGPINodeTypeNumber()
        {
            int retval = TypeNumber == 0 ? 0 : 1;
            var espNode = this as ESP;
            if (espNode != null &&
                    espNode.IsCspDevice())
                retval = 2;

            return retval;
        }

        private GPI CreateGPINode()
        {
            // A -1 from an override means no GPI block is made for this device.
            int typeNum = GetGPINodeTypeNumber();
            if (-1 == typeNum)
                return null;

            // The node info is looked up by the GPI class name and the variant number. The new
            // block is owned by this node and cannot be deleted by the user.
            var node = AbstractNode.CreateInstance(IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(GPI).FullName, typeNum), this) as GPI;
            if (node != null)
            {
                node.Deletable = false;
                return node;
            }

            return null;
        }

        /// <summary>
        /// Same variant rule as for GPI: 0, 1, or 2 for a CSP ESP. Overrides may return -1.
        /// </summary>
        protected virtual int GetGPONodeTypeNumber()
        {
            int retval = TypeNumber == 0 ? 0 : 1;
            var espNode = this as ESP;
            if (espNode != null &&
                    espNode.IsCspDevice())
                retval = 2;

            return retval;
        }

        private GPO CreateGPONode()
        {
            int typeNum = GetGPONodeTypeNumber();
            if (-1 == typeNum)
                return null;

            var node = AbstractNode.CreateInstance(IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(GPO).FullName, typeNum), this) as GPO;
            if (node != null)
            {
                node.Deletable = false;
                return node;
            }

            return null;
        }

        /// <summary>
        /// Serial blocks have only two variants: 0 when this node's TypeNumber is 0, otherwise 1.
        /// </summary>
        private Serialin CreateSerialinNode()
        {
            int typeNum = 0;
            if (TypeNumber != 0)
                typeNum = 1;

            var node = AbstractNode.CreateInstance(IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Serialin).FullName, typeNum), this) as Serialin;
            if (node != null)
            {
                node.Deletable = false;
                return node;
            }

            return null;
        }

        /// <summary>
        /// Mirrors CreateSerialinNode for the output block, using the same 0/1 variant rule and
        /// marking the block non-deletable.
        /// </summary>
        private Serialout CreateSerialoutNode()
        {
            int typeNum = 0;
            if (TypeNumber != 0)
                typeNum = 1;

            var node = AbstractNode.CreateInstance(IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Serialout).FullName, typeNum), this) as Serialout;
            if (node != null)
            {
                node.Deletable = false;
                return node;
            }

            return null;
        }

        /// <summary>
        /// The serial input and output blocks of a new device, one of each for each of its serial
        /// ports (SERIAL_PORT_COUNT); a port that has its blocks keeps them.
        /// </summary>
        public void CreateSerialNodes()
        {
            for (int i = 0; i < SERIAL_PORT_COUNT; i++)
            {
                // Existing blocks at index i are reused, and a new one is created only where the
                // slot is empty. Each block gets its 0-based port index before it is stored.
                Serialin serialin = GetSerialinNodes()[i] ?? CreateSerialinNode();
                Serialout serialout = GetSerialoutNodes()[i] ?? CreateSerialoutNode();
                if (serialin != null)
                {
                    serialin.PortIndex = i;
                    SetSerialin(serialin, i);
                }
                if (serialout != null)
                {
                    serialout.PortIndex = i;
                    SetSerialout(serialout, i);
                }
            }
            // After the serial blocks exist, the card manager resets the serial kernel and
            // restores the default serial layout. A device without serial ports skips this.
            if (expansionCardManager != null && SERIAL_PORT_COUNT > 0)
            {
                expansionCardManager.SetGPSerialKernel();
                expansionCardManager.ResetGPSerialToDefault();
            }
        }

        /// <summary>
        /// Cancels a new top-port link when all fifteen Technic IDs are taken, i.e. when no free ID
        /// is left for the linked Technic.
        /// </summary>
        private void OnTopPortBeforeAddLink(object sender, NodePortEventArgs args)
        {
            if (args == null)
                return;

            args.Cancel = GetUsableTechnicID() == -1;
        }

        private void OnTopPortLinkRemoved(object sender, NodePortEventArgs args)
        {
            if (args == null)
                return;

            if (args.Link == null)
                return;

            // Whichever end of the link is a Technic is refreshed in the browsable tree. If both
            // ends are, the To end is used.
            Technic techNode = null;
            if (args.Link.FromAbstractNode is Technic)
                techNode = args.Link.FromAbstractNode as Technic;
            if (args.Link.ToAbstractNode is Technic)
                techNode = args.Link.ToAbstractNode as Technic;

            if (techNode == null)
                return;

            IDEForm.Instance.DeclareBrowsableTreeChanged(techNode);
        }

        private void OnTopPortLinkAdded(object sender, NodePortEventArgs args)
        {
            if (args == null)
                return;

            if (args.Link == null)
                return;

            Technic techNode = null;
            if (args.Link.FromAbstractNode is Technic)
                techNode = args.Link.FromAbstractNode as Technic;
            if (args.Link.ToAbstractNode is Technic)
                techNode = args.Link.ToAbstractNode as Technic;

            if (techNode == null)
                return;

            // The Technic's stored ID is read as an int and checked against this node's flag for
            // that ID.
            var prop = techNode.GetProperty(Technic.PROP_ID);
            int id = (int)prop.GetValue();

            // When that ID is already claimed, the Technic is moved to the lowest free ID. For
            // example, ID 3 taken and ID 1 free changes the Technic's ID to 1.
            bool prev = (bool)this[PROP_TECHNICID + id];
            if (prev)
            {
                id = GetUsableTechnicID();
                // With no free ID (-1) the method returns without claiming an ID or taking
                // ownership.
                if (id < 1 || id > 15)
                    return;

                prop.SetValue(id);
            }

            // Marks the ID as used and makes this node the Technic's owner before refreshing the
            // tree.
            this[PROP_TECHNICID + id] = true;

            techNode.OwnerDSP = this;
            IDEForm.Instance.DeclareBrowsableTreeChanged(techNode);
        }

        /// <summary>
        /// Expects text like {3,"Main"}. It returns 3 only when the quoted name equals pslname; a
        /// different name, a non-match or a non-numeric selection gives -1.
        /// </summary>
        protected static int ValidateInfoPslValueStandard(string subval, string pslname)
        {
            Regex reg = new Regex("\\{(?<SELECTED>\\d+)\\,\"(?<NAME>.+)\"\\}");

            Match match = reg.Match(subval);
            int pslSelected;
            if (match.Groups["NAME"].Value != pslname
                || !int.TryParse(match.Groups["SELECTED"].Value, out pslSelected))
                return -1;

            return pslSelected;
        }

        /// <summary>
        /// Variant for values without names: {3} gives 3 and pslname is ignored. Text with no
        /// {digits} gives -1.
        /// </summary>
        protected static int ValidateInfoPslValueOptimized_NoNames(string subval, string pslname)
        {
            Regex reg = new Regex("\\{(?<SELECTED>\\d+)\\}");
            Match match = reg.Match(subval);
            int pslSelected;

            if (!int.TryParse(match.Groups["SELECTED"].Value, out pslSelected))
                return -1;

            return pslSelected;
        }

        /// <summary>
        /// Applies one reported parameter-set selection to a panel list. A key like
        /// PSL4{"Scenes"}(4) names list 4, and the number both before and after the name must agree
        /// and the name must be non-empty.
        /// </summary>
        protected static void ParseEspModulesInfoPSLs(string key, string value, ValidateInfoPslValue validator = null)
        {
            if ("PSL" == value)
                return;

            Regex reg = new Regex("PSL(?<NODEID>\\d+)\\{\"(?<PSLNAME>.+)\"\\}\\((?<NODEID2>\\d+)\\)");
            Match match = reg.Match(key);

            int nodeId, node2Id;
            string pslName = match.Groups["PSLNAME"].Value;
            if (!int.TryParse(match.Groups["NODEID"].Value, out nodeId)
                || !int.TryParse(match.Groups["NODEID2"].Value, out node2Id)
                || nodeId != node2Id || string.IsNullOrEmpty(pslName))
                return;

            // The id is the number of the project's panel list.
            PanelList crosspoint = IDEForm.Instance.ProjectPanelLists.FirstOrDefault(p => p.Index == nodeId);
            if (crosspoint == null)
                return;

            // The selection data is whatever follows the last colon in the value. A value with no
            // colon, or one that ends in a colon, is ignored.
            int descriptionIndex = value.LastIndexOf(":");
            if (-1 == descriptionIndex || descriptionIndex + 1 >= value.Length)
                return;

            var data = value.Substring(descriptionIndex + 1);

            // Without a validator the named format {n,"name"} is expected.
            if (validator == null)
                validator = ValidateInfoPslValueStandard;

            int pslSelected = validator(data, pslName);
            if (-1 == pslSelected)
                return;

            // The reported selection is 1-based. Example: data {2,"Scenes"} selects list index 1.
            // SkipDoRecallParameterSet is raised only around this call and lowered again
            // afterwards.
            crosspoint.SkipDoRecallParameterSet = true;
            crosspoint.SetSelectedListIndex(pslSelected - 1, true);
            crosspoint.SkipDoRecallParameterSet = false;
        }



        /// <summary>
        /// Refreshes the Dante firmware details (the PowerShareX path or the card path) and then
        /// compares versions. Missing version or firmware info is treated as compatible.
        /// </summary>
        public bool IsMatchedDanteFWCompatibility()
        {
            if (IsPowerShareX)
                SetDanteFirmwareInfoForPSX();
            else
                SetDanteFirmwareInfo();

            if (DanteFirmwareInfo == null || DanteFWVersion == null)
                return true;

            // Compatible when the device version is at least the minimum. For example, 4.1.0
            // against a minimum of 4.0.2 gives true.
            return DanteFWVersion.CompareTo(DanteFirmwareInfo.MinRequireFwVersion) >= 0;
        }

        public System.Version DanteFWVersion
        {
            get;
            set;
        }

        public DanteFirmwareInfo DanteFirmwareInfo
        {
            get;
            set;
        }

        public void SetDanteFirmwareInfo()
        {
            // The version is cleared first so a stale value cannot survive when the card info is
            // missing or unknown.
            this.DanteFWVersion = null;
            this.UpdateDigitalCardInfo();

            if (this.DigitalCardInfo == null)
                return;

            DanteFirmwaresInfo DFWInfo = IDEForm.Instance.ProjectConfiguration.DanteFirmwaresInfo;
            ModuleType modType = ModuleType.None;
            DanteFirmwareInfo dfwInfo = new DanteFirmwareInfo();

            // The version is parsed and the module type looked up only for a real version string.
            // Empty or unknown versions leave DanteFWVersion null and the module type None.
            if (!string.IsNullOrEmpty(this.DigitalCardInfo.ProductVersion) && !this.DigitalCardInfo.ProductVersion.Equals(NetworkNode.UnkownFirmVersion))
            {
                this.DanteFWVersion = new Version(this.DigitalCardInfo.ProductVersion);
                modType = DFWInfo.GetModuleType(this.DigitalCardInfo.Model);
            }

            // PowerMatch and Inferno devices are looked up by the card's product ID. Other devices
            // use the module type found above.
            if (IsSupportedBK3())
            {
                DanteFirmwareInfo = DFWInfo.GetFirmwareInfo(this.GetDanteFwDeviceType(), DigitalCardInfo.ProductId);
            }
            else
            {
                DanteFirmwareInfo = DFWInfo.GetFirmwareInfo(this.GetDanteFwDeviceType(), modType);
            }
        }

        /// <summary>
        /// Prefers the version recorded for this device's MAC address. The MAC is normalized to
        /// colon-separated lower case, so 00-1D-C1-AA-BB-CC is looked up as 00:1d:c1:aa:bb:cc.
        /// </summary>
        public void SetDanteFirmwareInfoForPSX()
        {
            Version fVer = null;
            try
            {
                if (IDEForm.Instance.PsxDanteFwVers.Count > 0)
                {
                    var macAdd = this.MacAddress.Replace("-", ":").ToLower();

                    if (IDEForm.Instance.PsxDanteFwVers.ContainsKey(macAdd))
                    {
                        fVer = new Version(IDEForm.Instance.PsxDanteFwVers[macAdd]);
                        ApplicationLog.Debug(LabelString, "DanteFWVersion = [" + fVer.ToString() + "]");
                    }
                    else
                    {
                        ApplicationLog.Debug(LabelString, "DanteFWVersion = [NULL]");
                    }
                }

                // When no MAC entry was found, the digital card's product version is used instead.
                if (fVer == null)
                {
                    if ((DigitalCardInfo != null) && (DigitalCardInfo.ProductVersion != null))
                    {
                        fVer = new Version(DigitalCardInfo.ProductVersion);
                        ApplicationLog.Debug(LabelString, "DanteFWVersion (via DigitalCardInfo) = [" + (fVer != null ? fVer.ToString() : "NULL") + "]");
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }

            // Without a version, DanteFWVersion and DanteFirmwareInfo keep their previous values.
            if (fVer == null)
            {
                ApplicationLog.Debug(LabelString, "danteFWVersion could not be obtained.");
                return;
            }

            DanteFWVersion = fVer;

            // PowerShareX lookups always use the UltimoX module type, whatever card info is
            // present.
            DanteFirmwareInfo danteFirmwareInfo = IDEForm.Instance.ProjectConfiguration.DanteFirmwaresInfo.GetFirmwareInfo(this.GetDanteFwDeviceType(), ModuleType.UltimoX);
            if (danteFirmwareInfo == null)
            {
                ApplicationLog.Debug(LabelString, "danteFirmwareInfo could not be obtained.");
                return;
            }
            DanteFirmwareInfo = danteFirmwareInfo;

            // The default cursor is restored only on this fully successful path.
            IDEForm.SetDefaultCursor();
        }

        public bool IsSupportedBK3()
        {
            if (this.IsPowerMatch || this.IsInferno())
                return true;

            return false;
        }

        public DigitalCardInfo DigitalCardInfo
        {
            get;
            set;
        }

        /// <summary>
        /// PowerShareX devices ignore this information. Other devices take the firmware version,
        /// and DSP type follows the address type: ESP gives DSPx1, ESP2 gives DSPx4.
        /// </summary>
        public void SetHardwareInfo(ESPHardwareInfo info)
        {
            if (info == null)
                return;

            if (this.IsPowerShareX)
                return;

            FirmVersion = info.FirmVersion;
            if (info.Address.Type == TargetType.ESP)
                DspType = DSPType.DSPx1;
            else if (info.Address.Type == TargetType.ESP2)
                DspType = DSPType.DSPx4;

            // The leading v is stripped and the rest parsed with invariant culture. For example,
            // v2.050 is 2.05, which is below 2.053, so EQ optimization is forced to MinResources.
            if (double.Parse(info.FirmVersion.Replace("v", ""), CultureInfo.InvariantCulture) < 2.053)
                this.EqOptimization = EQOptimizationType.MinResources;
        }

        /// <summary>
        /// A scan match additionally requires the other device to be a NetworkNode of the same
        /// DeviceType.
        /// </summary>
        public override bool PossibleScanMatch(VersionedNetworkDevice other)
        {
            if (!base.PossibleScanMatch(other))
                return false;

            NetworkNode otherNetworkNode = other as NetworkNode;
            if (otherNetworkNode == null)
                return false;

            if (otherNetworkNode.DeviceType != DeviceType)
                return false;

            return true;
        }

        /// <summary>
        /// Copies reported card types into the 1-based slot properties, unless they already match.
        /// Some legacy layouts of several cards are collapsed into one combined card in slot 1.
        /// </summary>
        public virtual void SetESPAudioIOInfo(ESPAudioIOInfo info)
        {
            if (info == null)
                return;

            if (IsMatchAudioInfo(info))
                return;

            try
            {
                BeginUpdateESPSlots();
                // Only slots present in both the report and this device are written.
                int boundary = Math.Min(info.IOCardTypes.Length, IO_SLOT_COUNT);
                for (int i = 0; i < boundary; i++)
                {
                    // Convert legacy card layouts to the new scheme
                    // Inferno IO Cards conversion

                    if (i == 0 && this is ESP && ((ESP)this).IsInferno())
                    {
                        var InfernoDev = this as Devices.InfernoEsp;
                        bool updated = false;

                        switch (InfernoDev.DeviceType)
                        {
                            case Net.Define.DeviceTypes.INF128:
                            case Net.Define.DeviceTypes.IN1280:
                                // For these Inferno types, the five-card pattern OUT4, OUT4,
                                // IN4_STD, IN4_STD, IN4_STD becomes one ANALOG12_8 in slot 1.
                                // Adding 4 and the loop's own increment resume at index 5, so
                                // properties for slots 2 to 5 are not written.
                                if (info.IOCardTypes[0].Equals(IOCardType.OUT4) && info.IOCardTypes[1].Equals(IOCardType.OUT4) &&
                                    info.IOCardTypes[2].Equals(IOCardType.IN4_STD) && info.IOCardTypes[3].Equals(IOCardType.IN4_STD) && info.IOCardTypes[4].Equals(IOCardType.IN4_STD))
                                {
                                    this[PROP_IOSLOT + (i + 1)] = IOCardType.ANALOG12_8;
                                    i += 4;
                                    updated = true;
                                }
                                break;

                            case Net.Define.DeviceTypes.IN440C:
                                // The IN440C pattern OUT4, empty, IN4_STD, empty, empty becomes
                                // ANALOG4_4 in slot 1, again resuming at index 5.
                                if (info.IOCardTypes[0].Equals(IOCardType.OUT4) && info.IOCardTypes[1].Equals(IOCardType.NOCARD) &&
                                    info.IOCardTypes[2].Equals(IOCardType.IN4_STD) && info.IOCardTypes[3].Equals(IOCardType.NOCARD) && info.IOCardTypes[4].Equals(IOCardType.NOCARD))
                                {
                                    this[PROP_IOSLOT + (i + 1)] = IOCardType.ANALOG4_4;
                                    i += 4;
                                    updated = true;
                                }
                                break;
                        }

                        if (updated)
                            continue;
                    }
                    // Redline IO cards conversion
                    else if (i == 0 && this is ESP && ((ESP)this).IsRedline() && ExpansionCardFactory.Instance.IsVariableAnalog(IOCardType.ANALOG8_8))
                    {
                        if (info.IOCardTypes[0].Equals(IOCardType.IN4_STD) && info.IOCardTypes[1].Equals(IOCardType.OUT4) &&
                            info.IOCardTypes[2].Equals(IOCardType.IN4_STD) && info.IOCardTypes[3].Equals(IOCardType.IN4_STD))
                        {
                            this[PROP_IOSLOT + (i + 1)] = IOCardType.ANALOG12_4;
                            i += 3;
                            continue;
                        }
                        else if (info.IOCardTypes[0].Equals(IOCardType.IN4_STD) && info.IOCardTypes[1].Equals(IOCardType.IN4_STD) &&
                            info.IOCardTypes[2].Equals(IOCardType.IN4_STD) && info.IOCardTypes[3].Equals(IOCardType.IN4_STD))
                        {
                            this[PROP_IOSLOT + (i + 1)] = IOCardType.ANALOG16_0;
                            i += 3;
                            continue;
                        }
                        else if (info.IOCardTypes[0].Equals(IOCardType.IN4_STD) && info.IOCardTypes[1].Equals(IOCardType.OUT4) &&
                            info.IOCardTypes[2].Equals(IOCardType.OUT4) && info.IOCardTypes[3].Equals(IOCardType.OUT4))
                        {
                            this[PROP_IOSLOT + (i + 1)] = IOCardType.ANALOG4_12;
                            i += 3;
                            continue;
                        }
                        else if (info.IOCardTypes[0].Equals(IOCardType.IN4_STD) && info.IOCardTypes[1].Equals(IOCardType.OUT4) &&
                            info.IOCardTypes[2].Equals(IOCardType.IN4_STD) && info.IOCardTypes[3].Equals(IOCardType.OUT4))
                        {
                            this[PROP_IOSLOT + (i + 1)] = IOCardType.ANALOG8_8;
                            i += 3;
                            continue;
                        }
                    }

                    // IN4OUT4_NEW is stored as IN4OUT4. Every other card type is stored unchanged.
                    if (info.IOCardTypes[i].Equals(IOCardType.IN4OUT4_NEW))
                    {
                        this[PROP_IOSLOT + (i + 1)] = IOCardType.IN4OUT4;
                    }
                    else
                    {
                        this[PROP_IOSLOT + (i + 1)] = info.IOCardTypes[i];
                    }
                }
            }
            finally
            {
                // These steps run even if writing a slot throws. Compatibility fixes and clearing
                // of left and right ports happen before EndUpdateESPSlots.
                DoSlotBackwardCompatibility();
                ClearDanglingPorts();
                EndUpdateESPSlots();
            }
        }

        /// <summary>
        /// Left and right ports are cleared only when a card manager exists. Without one the port
        /// collections are left alone.
        /// </summary>
        protected void ClearDanglingPorts()
        {
            if (expansionCardManager != null)
            {
                LeftPorts.Clear();
                RightPorts.Clear();
            }
        }

        // Performs backwards compatibility as necessary to update slot configuration information.
        protected virtual void DoSlotBackwardCompatibility() { }

        public void SetESPAudioGPIOInfo(ESPAudioIOInfo info)
        {
            if (info == null)
                return;

            if (IsMatchAudioGPIOInfo(info))
                return;

            try
            {
                // The Expansion card manager's BeginUpdateESPSlots() method also clears the
                // ports from the node, so this would just go and clear them out again
                if (expansionCardManager == null)
                    BeginUpdateESPSlots();

                // GPIO_SLOT_COUNT entries are read from the report, written to 1-based GP slot
                // properties.
                for (int i = 0; i < GPIO_SLOT_COUNT; i++)
                {
                    this[PROP_GPSLOT + (i + 1)] = info.GPIOCardTypes[i];
                }
            }
            finally
            {
                if (expansionCardManager == null)
                    EndUpdateESPSlots();
            }
        }

        /// <summary>
        /// True only when the address type and DSP type agree: ESP with DSPx1, or ESP2 with DSPx4.
        /// A null info is never a match.
        /// </summary>
        public bool IsMatchHardwareInfo(ESPHardwareInfo info)
        {
            if (info == null)
                return false;

            return (info.Address.Type == TargetType.ESP && DspType == DSPType.DSPx1)
                                || (info.Address.Type == TargetType.ESP2 && DspType == DSPType.DSPx4);
        }

        /// <summary>
        /// Compares every GPIO slot with the report and stops at the first difference. A device
        /// with no GPIO slots always matches a non-null report.
        /// </summary>
        public bool IsMatchAudioGPIOInfo(ESPAudioIOInfo info)
        {
            if (info == null)
                return false;

            for (int i = 0; i < GPIO_SLOT_COUNT; i++)
            {
                GPIOCardType prevType = (GPIOCardType)this[PROP_GPSLOT + (i + 1)];
                GPIOCardType curType = info.GPIOCardTypes[i];
                if (prevType != curType)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Family checks default to false here and are overridden by device classes that belong to
        /// the family.
        /// </summary>
        public virtual bool IsBlueline()
        {
            return false;
        }

        public virtual bool IsRedline()
        {
            return false;
        }

        public virtual bool IsPowerMatch { get { return false; } }

        public virtual bool IsSummitD { get { return false; } }

        public virtual bool IsPowerShareX { get { return false; } }

        public virtual bool IsESP00()
        {
            return false;
        }

        public virtual bool IsTelemetryDevice { get { return false; } }

        public virtual void SetESPMiscInfo(ESPMiscInfo info) { }

        /// <summary>
        /// Looks through every Technic node in the project (the -1 argument) and keeps those whose
        /// owner is this exact node.
        /// </summary>
        public Technic[] GetTechnicList()
        {
            return IDEForm.Instance.GetAbstractNodes<Technic>(-1).Where(technic => technic.OwnerDSP == this)
                    .ToArray();
        }

        /// <summary>
        /// Returns the lowest ID from 1 to 15 whose flag property exists and is false. IDs with no
        /// property are skipped, and -1 means none is free.
        /// </summary>
        public int GetUsableTechnicID()
        {
            for (int i = 1; i <= 15; i++)
            {
                object o = this[PROP_TECHNICID + i];
                if (o != null && !(bool)o)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Searches from the neighbour of currentID in the chosen direction, without wrapping. For
        /// example, current 5 going up with 6 used and 7 free gives 7, and current 15 going up
        /// gives -1 at once.
        /// </summary>
        public int GetUsableTechnicID(int currentID, bool up)
        {
            int pivot = -1;
            int id = currentID;
            if (up)
                id++;
            else
                id--;

            if (id < 1 || id > 15)
                return -1;

            pivot = id;

            while (true)
            {
                object o = this[PROP_TECHNICID + id];
                if (o != null && !(bool)o)
                    return id;

                if (up)
                    id++;
                else
                    id--;

                if (id < 1 || id > 15)
                    return -1;

                if (id == pivot)
                    break;
            }

            return -1;
        }

        /// <summary>
        /// total available IO slots which can have daughter cards
        /// </summary>
        public virtual int IO_SLOT_COUNT
        {
            get
            {
                var prop = this[PROP_IOSLOT_COUNT];
                if (prop is int)
                    return (int)prop;
                return 0;
            }
        }

        /// <summary>
        /// Same rule as IO_SLOT_COUNT: a missing or non-int count gives 0.
        /// </summary>
        public virtual int GPIO_SLOT_COUNT
        {
            get
            {
                var prop = this[PROP_GPSLOT_COUNT];
                if (prop is int)
                    return (int)prop;
                return 0;
            }
        }

        /// <summary>
        /// Same rule: a missing or non-int count gives 0, which also skips the serial kernel setup
        /// in CreateSerialNodes.
        /// </summary>
        public virtual int SERIAL_PORT_COUNT
        {
            get
            {
                var prop = this[PROP_SERIAL_COUNT];
                if (prop is int)
                    return (int)prop;
                return 0;
            }
        }

        /// <summary>
        /// The array is sized from GPIO_SLOT_COUNT at first use and is not resized if the count
        /// changes later. ClearGPIO drops it so the next call sizes it again.
        /// </summary>
        public GPI[] GetGPINodes()
        {
            if (_gpiList == null)
                _gpiList = new GPI[GPIO_SLOT_COUNT];

            return _gpiList;
        }

        /// <summary>
        /// slotIndex is 0-based and must be below the array length fixed at allocation, otherwise
        /// indexing throws IndexOutOfRangeException.
        /// </summary>
        public void SetGPI(GPI gpi, int slotIndex)
        {
            if (_gpiList == null)
                _gpiList = new GPI[GPIO_SLOT_COUNT];

            _gpiList[slotIndex] = gpi;
        }

        public GPO[] GetGPONodes()
        {
            if (_gpoList == null)
                _gpoList = new GPO[GPIO_SLOT_COUNT];

            return _gpoList;
        }

        public void SetGPO(GPO gpo, int slotIndex)
        {
            if (_gpoList == null)
                _gpoList = new GPO[GPIO_SLOT_COUNT];

            _gpoList[slotIndex] = gpo;
        }

        /// <summary>
        /// Drops both arrays without touching blocks already in the drawing. The next get or set
        /// allocates fresh, empty arrays.
        /// </summary>
        public void ClearGPIO()
        {
            _gpiList = null;
            _gpoList = null;
        }

        /// <summary>
        /// Makes the GPI and GPO blocks of each GPIO slot that holds a GPIO card, in the device's
        /// own drawing, and drops those of the slots that hold none.
        /// </summary>
        public void UpdateGPIO()
        {
            // Slots are paired by index, and the loop covers only the shorter of the two arrays.
            GPI[] gpis = GetGPINodes();
            GPO[] gpos = GetGPONodes();
            for (int i = 0; i < gpis.Length && i < gpos.Length; i++)
            {
                object card = this[PROP_GPSLOT + (i + 1)];
                // Only a slot holding exactly GPIOCardType.GPIO counts as having a card. Any other
                // value, or no value, removes the slot's blocks.
                bool hasCard = card is GPIOCardType && (GPIOCardType)card == GPIOCardType.GPIO;
                if (hasCard)
                {
                    // Existing blocks are kept, and only missing ones are created and added to the
                    // drawing.
                    gpis[i] = gpis[i] ?? CreateGPIONode(typeof(GPI).FullName, i) as GPI;
                    gpos[i] = gpos[i] ?? CreateGPIONode(typeof(GPO).FullName, i) as GPO;
                    continue;
                }
                // Blocks of slots without a card are removed from the drawing when a view exists
                // and are always dropped from the arrays.
                foreach (GPIONode node in new GPIONode[] { gpis[i], gpos[i] })
                {
                    if (node != null && CompositeView != null)
                        CompositeView.GraphDoc.Remove(node);
                }
                gpis[i] = null;
                gpos[i] = null;
            }
            if (expansionCardManager != null)
            {
                // The card manager sets up the GP kernel and attributes after the arrays reflect
                // the slots.
                expansionCardManager.SetGPKernel();
                expansionCardManager.SetGPAttributes();
                // The blocks go to their places beside the serial blocks (a device without serial ports has none).
                if (SERIAL_PORT_COUNT > 0)
                {
                    expansionCardManager.ResetGPSerialToDefault();
                }
            }
        }

        /// <summary>The hidden channel blocks of a card stream (those of the given channels), from the device's cards.</summary>
        public object[] GetCompositeChildIONodes(IONode digitalStream, int[] selectedChannelArray)
        {
            return expansionCardManager != null ? expansionCardManager.GetCompositeChildIONodes(digitalStream, selectedChannelArray) : new object[0];
        }

        /// <summary>
        /// Creates type 0 of the named GPIO class, owned by this node, tags it with the 0-based
        /// slot index and adds it to the drawing when a view exists. Returns null if the instance
        /// is not a GPIONode.
        /// </summary>
        private GPIONode CreateGPIONode(string className, int slotIndex)
        {
            GPIONode node = AbstractNode.CreateInstance(className, 0, this) as GPIONode;
            if (node == null)
                return null;
            node.SlotIndex = slotIndex;
            if (CompositeView != null)
                CompositeView.GraphDoc.Add(node);
            return node;
        }

        /// <summary>
        /// Lazily allocated with SERIAL_PORT_COUNT entries on first call. CreateSerialNodes indexes
        /// it per port, so a null entry means that port still needs a block.
        /// </summary>
        public Serialin[] GetSerialinNodes()
        {
            return _serialinList ?? (_serialinList = new Serialin[SERIAL_PORT_COUNT]);
        }
    }
}
