/*
 * Models a networked Dante audio device node in the design graph, linking it to a discovered Dante
 * expansion card, a TCP control connection and on-screen status text. Association sets the
 * on-network property and the Dante IP, then pings the device. Ping results and property changes
 * both feed UpdateBottomStatus, which rebuilds the status labels and the device status panel row.
 * Firmware checks look up the associated card, fall back to a match by DSP name, and compare the
 * reported versions against minimums from the project configuration. Netlist serialization turns
 * property names and values into short text commands such as "IG 3 25.0".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using Northwoods.Go;
using System.Drawing;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Properties;
using IDE.Menus;
using Norvivex.Creator.Config.Reader;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.TCP;
using Norvivex.LegoLib;
using Norvivex.Creator.Net.Dante.Views;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Config;
using Norvivex.Creator.Converters;

namespace Norvivex.Creator.Nodes
{
    public class SmartNode : NetworkDevice
    {
        #region Constants

        /// <summary>
        /// Used as the source tag in debug log calls from this class.
        /// </summary>
        private const string MODULE_NAME = "SmartNode";
        /// <summary>
        /// These names are keys for node properties, looked up with TryGetProperty/GetProperty and
        /// compared in OnPropertyValueChanged and SerializeNetList.
        /// </summary>
        public const string Prop_OnNetwork = "onTheNetwork";
        public const string Prop_Identify = "identify";
        public const string Prop_PhantomPower = "phantomPwr";
        public const string Prop_InputCount = "channelCount";
        public const string Prop_ControlIpAddress = "controlIpAddress";

        #endregion

        #region Fields

        /// <summary>
        /// Backing value for IsPingValid, whose setter refreshes the status panel row only when
        /// this value actually changes.
        /// </summary>
        private bool isPingValid;
        /// <summary>
        /// Only the asynchronous path reuses this instance; the synchronous PingIP creates its own
        /// Ping each time.
        /// </summary>
        private Ping ping; // Used to ping devices to see if they are online.

        //
        // Communication
        //
        protected TcpCommunicator TcpComm;
        #endregion

        #region Node Config Group - For Node.cfg file loader (in addition to the "General" node properties)
            /// <summary>
            /// Virtual switches with defaults that subclasses can override to change how the node
            /// takes part in association and Dante property selection.
            /// </summary>
            public virtual bool AutoAssociateToDevice => true;
            public virtual bool ForceDantePropertiesSelectionForParameterSet => false;
            public virtual bool ForceDantePropertiesSelectionForTimer => false;
            /// <summary>
            /// Each member pairs a Description display text with a NetListEnumValue token, and
            /// SerializeEnumToNetList reads that token; for example _neg12dB is written as "-12.0".
            /// </summary>
            [TypeConverter(typeof(DescriptiveEnumTypeConverter))]
            public enum EPINFInputGainType
            {
                [Description("-12 dB")]
                [NetListEnumValue("-12.0")]
                _neg12dB,
                [Description("0 dB")]
                [NetListEnumValue("0.0")]
                _0dB,
                [Description("3 dB")]
                [NetListEnumValue("3.0")]
                _3dB,
                [Description("+15 dB")]
                [NetListEnumValue("15.0")]
                _15dB,
                [Description("+18 dB")]
                [NetListEnumValue("18.0")]
                _18dB,
                [Description("+30 dB")]
                [NetListEnumValue("30.0")]
                _30dB,
                [Description("+33 dB")]
                [NetListEnumValue("33.0")]
                _33dB,
                [Description("+45 dB")]
                [NetListEnumValue("45.0")]
                _45dB
            }
            /// <summary>
            /// A shorter gain set that keeps only the 0, +15, +30 and +45 dB steps of the first
            /// gain enum, with the same token format.
            /// </summary>
            [TypeConverter(typeof(DescriptiveEnumTypeConverter))]
            public enum EPINFInputGainType2
            {
                [Description("0 dB")]
                [NetListEnumValue("0.0")]
                _0dB,
                [Description("+15 dB")]
                [NetListEnumValue("15.0")]
                _15dB,
                [Description("+30 dB")]
                [NetListEnumValue("30.0")]
                _30dB,
                [Description("+45 dB")]
                [NetListEnumValue("45.0")]
                _45dB
            }
            /// <summary>
            /// Endpoint input gains; the explicit switch in
            /// SerializeEndpointInputGainTypeToNetListString returns the same tokens as these
            /// attributes.
            /// </summary>
            [TypeConverter(typeof(DescriptiveEnumTypeConverter))]
            public enum EndpointInputGainType
            {
                [Description("0 dB")]
                [NetListEnumValue("0.0")]
                _0dB,
                [Description("+25 dB")]
                [NetListEnumValue("25.0")]
                _25dB,
                [Description("+40 dB")]
                [NetListEnumValue("40.0")]
                _40dB
            }
            /// <summary>
            /// Endpoint output gain has two steps, written as "0.0" or "10.0" in the netlist.
            /// </summary>
            [TypeConverter(typeof(DescriptiveEnumTypeConverter))]
            public enum EndpointOutputGainType
            {
                [Description("0 dB")]
                [NetListEnumValue("0.0")]
                _0dB,
                [Description("+10 dB")]
                [NetListEnumValue("10.0")]
                _10dB
            }
            /// <summary>
            /// Input source selection; _AB is written as the literal token "A+B".
            /// </summary>
            [TypeConverter(typeof(DescriptiveEnumTypeConverter))]
            public enum EndpointInputSourceType
            {
                [Description("A")]
                [NetListEnumValue("A")]
                _A,
                [Description("B")]
                [NetListEnumValue("B")]
                _B,
                [Description("A+B")]
                [NetListEnumValue("A+B")]
                _AB
            }
            /// <summary>
            /// Hard-coded mapping that matches the attribute tokens; any value outside the three
            /// named members falls through to an empty string.
            /// </summary>
            public static string SerializeEndpointInputGainTypeToNetListString(EndpointInputGainType type)
            {
                switch (type)
                {
                    case EndpointInputGainType._0dB:
                        return "0.0";
                    case EndpointInputGainType._25dB:
                        return "25.0";
                    case EndpointInputGainType._40dB:
                        return "40.0";
                }

                return "";
            }
            /// <summary>
            /// Generic path used by SerializeNetList for any enum value: it reads the
            /// NetListEnumValue token and falls back to an empty string when the member has no such
            /// attribute.
            /// </summary>
            public static string SerializeEnumToNetList(Enum type)
            {
                return NetListEnumValueAttribute.Get(type, string.Empty) as string;
            }
            /// <summary>
            /// Same switch pattern for output gain; an undefined cast value gives "".
            /// </summary>
            public static string SerializeEndpointOutputGainTypeToNetListString(EndpointOutputGainType type)
            {
                switch (type)
                {
                    case EndpointOutputGainType._0dB:
                        return "0.0";
                    case EndpointOutputGainType._10dB:
                        return "10.0";
                }

                return "";
            }
            /// <summary>
            /// Returns "A", "B" or "A+B"; other values give an empty string.
            /// </summary>
            public static string SerializeEndpointInputSourceTypeToNetListString(EndpointInputSourceType type)
            {
                switch (type)
                {
                    case EndpointInputSourceType._A:
                        return "A";
                    case EndpointInputSourceType._B:
                        return "B";
                    case EndpointInputSourceType._AB:
                        return "A+B";
                }

                return "";
            }
        #endregion

        #region Constructors

        /// <summary>
        /// Starts with no control link, allows setting properties, keeps the node out of timers,
        /// uses TCP port 2202 and uses the "Dante" footer layout in UpdateBottomStatus.
        /// </summary>
        public SmartNode()
        {
            Communicator = null;
            AllowSetProperties = true;
            AllowAddToTimer = false;
            IPPort = 2202;
            BottomStatusFooter = "Dante";
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Forces a unique label per node, which matters because label lookups such as
        /// GetCardFromDspName match cards by this name.
        /// </summary>
        public override bool RequiresUniqueName => true;

        /// <summary>
        /// The communicator keeps every response by default; Connect turns that off afterwards when
        /// StoreAllResponses is false.
        /// </summary>
        public override DeviceCommunicator CreateCommunicator()
        {
            return new TcpCommunicator(this) { StoreAllResponses = true };
        }

        /// <summary>
        /// A plain SmartNode reports UNKNOWN and ignores writes, so the device-type checks below
        /// return false unless a subclass overrides this property.
        /// </summary>
        public override DeviceTypes DeviceType
        {
            get { return DeviceTypes.UNKNOWN; }
            protected set { }
        }

        /// <summary>
        /// DHCP display reports the node as "Static" with the control IP address.
        /// </summary>
        public override NetworkDevice.DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
        {
            return new NetworkDevice.DhcpDisplayConfiguration("Static", IPAddress);
        }

        /// <summary>
        /// Builds "port,subscription" pairs joined by semicolons, pairing the used right-side ports
        /// in order with the endpoint's stored receive subscriptions.
        /// </summary>
        public virtual string GetTxSubscribeList(DeviceEndpoint endpoint)
        {
            // Entries in this stored list are matched to ports by position, not by port number.
            int[] txSubsList = endpoint.StoredRxSubsList;
            // Ports labelled "unused" are dropped, so the index below counts only labelled ports.
            var rightPorts = GetRightPorts().Where(port => port.Label.Text != "unused").ToList();
            string str = string.Empty;

            // Only as many pairs as the shorter of the two lists are written, so neither list is
            // read past its end.
            int size = rightPorts.Count() <= txSubsList.Count()
                ? rightPorts.Count()
                : txSubsList.Count();

            // Example: used ports with Index 0 and 2 and a stored list {5, 7, 9} give size 2 and
            // the text "1,5;3,7;", with port numbers shifted to start at 1.
            for (int index = 0; index < size; index++)
            {
                int newPos = rightPorts[index].Index + 1;
                str += newPos + "," + txSubsList[index];
                // The separator test uses the stored list's length, so a trailing ";" appears
                // whenever that list is longer than the number of pairs written.
                if (index < (txSubsList.Length - 1)) { str += ";"; }
            }
            return str;
        }

        /// <summary>
        /// Gets the validation errors for this node
        /// </summary>
        /// <returns>IEnumerable collection of errors</returns>
        public virtual IEnumerable<string> GetErrors(bool fromGoOnline)
        {
            // Base nodes report no validation errors; subclasses return their own list, and
            // fromGoOnline lets them tell a go-online check from other calls.
            return General.Global.EMPTY_STRING_ARRAY;
        }

        /// <summary>
        /// Checks if a device's Dante firmware needs to be verified
        /// to be compatible with the project's minimum required Dante firmware.
        /// </summary>
        /// <returns>True, if a device's Dante firmware needs to be verified, false otherwise</returns>
        public bool IsDanteFWVerifyNeeded()
        {
            // Eight device types need their Dante firmware checked against the project minimum.
            bool isNeeded =
                DeviceType == DeviceTypes.EX4ML ||
                DeviceType == DeviceTypes.EX8ML ||
                DeviceType == DeviceTypes.EXUH ||
                DeviceType == DeviceTypes.EP22D ||
                DeviceType == DeviceTypes.EP40D ||
                DeviceType == DeviceTypes.WP22BD ||
                DeviceType == DeviceTypes.WP22BUD ||
                DeviceType == DeviceTypes.MSA12X;

            return isNeeded;
        }

        /// <summary>
        /// Checks if a device's endpoint firmware needs to be verified
        /// to be compatible with the project's minimum required Endpoint firmware.
        /// </summary>
        /// <returns>True, if a device's Endpoint firmware needs to be verified, false otherwise</returns>
        public bool IsEndpointFWVerifyNeeded()
        {
            bool isNeeded =
                DeviceType == DeviceTypes.EX4ML ||
                DeviceType == DeviceTypes.EX8ML ||
                DeviceType == DeviceTypes.EXUH ||
                DeviceType == DeviceTypes.MSA12X;

            return isNeeded;
        }

        /// <summary>
        /// SmartNode POJO. Used to store data for Dante devices.
        /// </summary>
        public Version DanteFWVersion { get; set; }

        public DanteFirmwareInfo DanteFirmwareInfo { get; set; }

        /// <summary>
        /// Checks if device's Dante firmware is compatible with the project's minimum required Dante firmware.
        /// </summary>
        /// <returns>True, if matched, false otherwise</returns>
        public bool IsMatchedDanteFWCompatibility()
        {
            // Refreshes the card-derived version and the minimum firmware entry before comparing,
            // so the result follows the card's current state.
            SetDanteFirmwareInfo();

            // With no reported version or no configured minimum, the device counts as compatible
            // rather than blocking.
            if (DanteFWVersion == null || DanteFirmwareInfo == null)
            {
                return true;
            }

            return DanteFWVersion.CompareTo(DanteFirmwareInfo.MinRequireFwVersion) >= 0;
        }

        /// <summary>
        /// Works out the Dante firmware version and module family from the associated card, then
        /// fetches the matching minimum-firmware record for this device type and module.
        /// </summary>
        private void SetDanteFirmwareInfo()
        {
            DanteFirmwaresInfo danteFWsInfo = IDEForm.Instance.ProjectConfiguration.DanteFirmwaresInfo;
            // First looks for a card linked by association; the next step falls back to matching
            // the node's label against card DSP names.
            ExpansionCard expansionCard = DanteNetworkManager.Instance.GetDeviceFromNode(this);

            // The fallback runs only when the controller has a network model loaded.
            if (expansionCard == null && DanteNetworkController.Instance.Model != null)
            {
                expansionCard = DanteNetworkController.Instance.Model.GetCardFromDspName(this.LabelString);
            }

            // Without a card, both DanteFWVersion and DanteFirmwareInfo keep whatever values an
            // earlier call left.
            if (expansionCard == null)
            {
                return;
            }

            ModuleType moduleType = ModuleType.None;

            // Cleared here so that a card with unknown version data leaves DanteFWVersion null,
            // which the caller treats as compatible.
            DanteFWVersion = null;

            // Version data is parsed only when the card reports a module model and a product
            // version other than "Unknown"; otherwise the module type stays None.
            if (expansionCard != null &&
                expansionCard.DanteInfo != null &&
                expansionCard.DanteInfo.ModuleModel != null &&
                !expansionCard.DanteInfo.DeviceProductVersion.Equals("Unknown"))
            {
                DanteFWVersion = new Version(expansionCard.DanteInfo.DeviceProductVersion);

                // A model string starting with "Brooklyn-III" does not start with "Brooklyn II"
                // because of the hyphen, so on a node where IsSupportedBK3 is false it is
                // classified by module firmware version in the last branch.
                if (IsSupportedBK3() && expansionCard.DanteInfo.ModuleModel.StartsWith("Brooklyn-III"))
                {
                    moduleType = ModuleType.BrooklynIII;
                }
                else if (expansionCard.DanteInfo.ModuleModel.StartsWith("Brooklyn II"))
                {
                    moduleType = ModuleType.BrooklynII;
                }
                else
                {
                    Version moduleFwV = new Version(expansionCard.DanteInfo.ModuleFirmwareVersion);

                    if (moduleFwV.CompareTo(new Version("4.1.0.0")) >= 0)
                    {
                        moduleType = ModuleType.UltimoX;
                    }
                    else
                    {
                        moduleType = ModuleType.Ultimo;
                    }
                }
            }

            // The lookup key combines this node's device type string with the module type found
            // above, so a None module type is passed through when no version data was read.
            DanteFirmwareInfo = danteFWsInfo.GetFirmwareInfo(GetDeviceTypeString(), moduleType);
        }

        /// <summary>
        /// Only nodes with TypeNumber 8 are treated as able to carry the Brooklyn-III module type.
        /// </summary>
        public bool IsSupportedBK3()
        {
            if (TypeNumber == 8)
                return true;

            return false;
        }

        /// <summary>
        /// Checks if device's endpoint firmware is compatible with the project's minimum required
        /// endpoint firmware.
        /// </summary>
        /// <returns>True, if matched, false otherwise</returns>
        public bool IsMatchedEndpointFWCompatibility()
        {
            // Device types that need no endpoint check count as compatible straight away.
            if (!IsEndpointFWVerifyNeeded())
            {
                return true;
            }

            // Card lookup works as in SetDanteFirmwareInfo: first by association, then by DSP name
            // through the network model.
            ExpansionCard expansionCard = DanteNetworkManager.Instance.GetDeviceFromNode(this);

            if (expansionCard == null && DanteNetworkController.Instance.Model != null)
            {
                expansionCard = DanteNetworkController.Instance.Model.GetCardFromDspName(this.LabelString);
            }

            // The message says "Return false", but a missing card is counted as compatible and the
            // method returns true.
            if (expansionCard == null)
            {
                ApplicationLog.Debug(MODULE_NAME, "Return false because the card information could not be retrieved.");
                return true;
            }

            string cardMode = expansionCard.DanteInfo.ModuleModel;
            string cardIPAdress = expansionCard.DanteInfo.PrimaryIPAddress;
            DanteEnums.CarrierCard cardType = expansionCard.DanteInfo.DeviceProductType;

            // A card that has not yet reported its model, carrier type or primary IP cannot be
            // matched to an endpoint, so it is treated as compatible.
            if (cardMode.Equals("Unknown") ||
               cardType == DanteEnums.CarrierCard.Unknown ||
               cardIPAdress.Equals(string.Empty))
            {
                return true;
            }

            // The card's product type carries a TypeNumber attribute; -1 is passed through when it
            // has none.
            int typeNumber = TypeNumberAttribute.Get(expansionCard.DanteInfo.DeviceProductType, -1);

            SmartNode endpoint =
                IDEForm.Instance.GetEndpointDevice(expansionCard.DanteInfo, typeNumber, cardIPAdress);

            // No endpoint device in the project for this card means there is nothing to compare.
            if (endpoint == null)
            {
                return true;
            }

            // Two endpoint kinds get their version by different means: one from a firmware string,
            // the other from the lowest version across a module stack.
            NorvivexEndpoint norvivexEndpoint = endpoint as NorvivexEndpoint;

            if (norvivexEndpoint != null)
            {
                // An empty firmware string triggers a query to the endpoint; the string is read
                // again right after, so the call only helps if it fills the string before
                // returning.
                if (string.IsNullOrEmpty(norvivexEndpoint.FirmwareString))
                {
                    IDEForm.Instance.SendQueryToEndpoint(norvivexEndpoint.IPAddress, norvivexEndpoint);
                }

                // Still no firmware string after the query means the check is skipped as
                // compatible.
                if (string.IsNullOrEmpty(norvivexEndpoint.FirmwareString))
                {
                    return true;
                }

                EndpointFWVersion = Version.Parse(norvivexEndpoint.FirmwareString);
            }

            BMW bmw = endpoint as BMW;

            if (bmw != null)
            {
                // The stack reports "0.0" when no module version is known yet.
                string cardBMWVersion = bmw.GetMinVersionInStack();

                // Each module is queried for its version, with loop positions 1..ModuleCount
                // mapped to module indexes, and then the stack minimum is read again.
                if (cardBMWVersion.Equals("0.0"))
                {
                    for (int index = 1; index <= bmw.ModuleCount; index++)
                    {
                        int moduleIndex = bmw.GetModuleIndexFromLoopIndex(index);
                        bmw.SendQueryFwVerToBmw(moduleIndex);
                    }

                    cardBMWVersion = bmw.GetMinVersionInStack();
                }

                // FileVersion.Parse turns the stack minimum text into a Version for the comparison
                // below.
                EndpointFWVersion = FileVersion.Parse(cardBMWVersion).Version;
            }

            ApplicationInfo appInfo = IDEForm.Instance.ProjectConfiguration.ApplicationInfo;

            FileVersion endpointMinFWVersion = null;

            // The minimum comes from the application info entry for the endpoint's own device
            // type; other types leave it null.
            switch (endpoint.DeviceType)
            {
                case DeviceTypes.EX4ML:
                    endpointMinFWVersion = appInfo.EX4MLCompatible;
                    break;
                case DeviceTypes.EX8ML:
                    endpointMinFWVersion = appInfo.EX8MLCompatible;
                    break;
                case DeviceTypes.EXUH:
                    endpointMinFWVersion = appInfo.EXUHCompatible;
                    break;
                case DeviceTypes.MSA12X:
                    endpointMinFWVersion = appInfo.MSA12XCompatible;
                    break;
            }

            // Unlike the earlier early exits, a missing minimum or an unread endpoint version is
            // reported as incompatible.
            if (endpointMinFWVersion == null || EndpointFWVersion == null)
            {
                return false;
            }

            return EndpointFWVersion.CompareTo(endpointMinFWVersion.Version) >= 0;
        }

        /// <summary>
        /// SmartNode POJO. Used to store data for endpoints.
        /// </summary>
        public Version EndpointFWVersion { get; set; }

        /// <summary>
        /// Sends an internal notification to the Go graph that this item has changed.  The
        /// Go graph decides if it needs to repaint.
        /// </summary>
        public void NotifyPropertyChanged()
        {
            // Without a view model there is no binding to refresh, so the call does nothing.
            if (NodeViewModel != null)
            {
                NodeViewModel.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// TriggerOn, TriggerOnUp and TriggerOff get an IntEventArgs with the trigger index;
        /// IPAddressChanged fires from the IP setters and the address-index handler.
        /// </summary>
        public event EventHandler TriggerOn;
        public event EventHandler TriggerOnUp;
        public event EventHandler TriggerOff;
        public event EventHandler IPAddressChanged;

        /// <summary>
        /// Raises TriggerOn and then sets the matching state property, e.g. index 3 sets
        /// "triggerState3" to true when the node has that property.
        /// </summary>
        public void RequestTriggerOn(int index)
        {
            var arg = new IntEventArgs() { Index = index };
            if (TriggerOn != null)
            {
                TriggerOn.Invoke(this, arg);
            }

            CreatorProperty property;
            // Nodes without the indexed trigger-state property only raise the event.
            if (TryGetProperty($"triggerState{index}", out property))
            {
                property.SetValue(true);
            }
        }

        /// <summary>
        /// Raises the event only; no trigger-state property is changed here.
        /// </summary>
        public void RequestTriggerOnUp(int index)
        {
            var arg = new IntEventArgs() { Index = index };
            if (TriggerOnUp != null)
            {
                TriggerOnUp.Invoke(this, arg);
            }
        }

        /// <summary>
        /// Mirror of RequestTriggerOn: raises TriggerOff, then clears "triggerState{index}" to
        /// false.
        /// </summary>
        public void RequestTriggerOff(int index)
        {
            var arg = new IntEventArgs() { Index = index };
            if (TriggerOff != null)
            {
                TriggerOff.Invoke(this, arg);
            }

            CreatorProperty property;
            if (TryGetProperty($"triggerState{index}", out property))
            {
                property.SetValue(false);
            }
        }

        /// <summary>
        /// Reads and writes the on-network property; a node without that property reads as not
        /// connected and ignores writes.
        /// </summary>
        public bool DanteConnected
        {
            get
            {
                CreatorProperty danteProperty;

                if (TryGetProperty(Prop_OnNetwork, out danteProperty))
                {
                    return Convert.ToBoolean(danteProperty.Value);
                }

                return false;

            }
            set
            {
                CreatorProperty danteProperty;
                if (TryGetProperty(Prop_OnNetwork, out danteProperty))
                {
                    danteProperty.Value = value;
                }
            }
        }

        /// <summary>
        /// Index of this node's Dante IP address, as worked out by the main form; it prefixes the
        /// choice labels in ResolveNameMatch.
        /// </summary>
        public int VisibleID
        {
            get
            {
                CreatorProperty prop = GetProperty("ipAddress");
                return IDEForm.Instance.GetAddressIndex((string)prop.GetValue());
            }
        }

        /// <summary>
        /// Set to true in OnPropertyValueChanged when the label changes and this event has
        /// subscribers; cleared again by BindToDanteIpAddress and Heartbeat.
        /// </summary>
        public event SmartNodeArgsEventHandler NameChanged;
        protected bool IsNameChanging { get; private set; } = false;

        /// <summary>
        /// Runs the address index through the main form to set the IP first, so that the status
        /// text built last already shows it.
        /// </summary>
        protected override void InitializeSubNode()
        {
            IDEForm.Instance.SetIPAddressFromIndex(this, AddressIndex);
            InitializeDdmProperty();
            UpdateBottomStatus();
        }

        /// <summary>
        /// Resets the node to the first unmanaged domain UUID and the "Ad-hoc" domain name.
        /// </summary>
        public void InitializeDdmProperty()
        {
            CurrentDanteDomainUuid = General.Global.UnmanagedUuids[0];
            CurrentDanteDomainName = "Ad-hoc";
        }

        /// <summary>
        /// Marks the device unreachable before refreshing the status, then clears the on-network
        /// property.
        /// </summary>
        public void Disassociate()
        {
            IsPingValid = false;
            UpdateBottomStatus();
            this.GetProperty(Prop_OnNetwork).SetValue(false);
        }

        /// <summary>
        /// Sets the on-network property, applies the Dante IP and then pings synchronously; PingIP
        /// refreshes the status text itself.
        /// </summary>
        public virtual void Associate(string ipAddress)
        {
            ApplicationLog.Debug("GoalLine", "ASSOCIATE: Associating endpoint " + this.LabelString + " with Dante device");

            GetProperty(Prop_OnNetwork).SetValue(true);
            SetDanteIpAddress(ipAddress);

            PingIP();
        }

        protected string BottomStatusFooter { get; set; }

        /// <summary>
        /// Rebuilds the status text under the node and the Dante domain label, sizing each at 16
        /// units per text line.
        /// </summary>
        public void UpdateBottomStatus()
        {
            if (this.BottomStatus == null)
            {
                return;
            }

            // Fill in the node in the attributed text with the dp name.
            string attrStr = string.Empty;
            bool isMultiline = false;

            // Hidden first; only the "Dante" footer layout shows it again further down.
            DanteDomainStatus.Visible = false;

            // Get the dsp node.
            NetworkNode dspNode = DanteNetworkManager.Instance.GetParentDspOfSmartnode(this);

            // When the node sits under a DSP node, that node's label becomes the first line and
            // the label grows to two lines.
            if (dspNode != null)
            {
                attrStr += dspNode.LabelString + "\n";
                isMultiline = true;
            }

            string ipAddress = (string)GetProperty("ipAddress").GetValue();

            if (ipAddress.Length > 0)
            {
                string[] split = ipAddress.Split('.');

                if (split.Length == 4) // Only display the last octet
                {
                    ipAddress = split[3];
                }
            }

            // "Connected" needs both a successful ping and a live association, giving for example
            // "Connected: 20" in blue; any other case is gray with "Disconnected" written directly
            // before the address text.
            if (IsPingValid && DanteNetworkManager.Instance.IsAssociated(this))
            {
                attrStr += $"Connected: {ipAddress}";

                this.BottomStatus.TextColor = Color.Blue;
                IDEForm.Instance.DeviceStatusPanel.UpdateRow(this);
            }
            else
            {
                attrStr += $"Disconnected{ipAddress}";

                this.BottomStatus.TextColor = Color.Gray;
                IDEForm.Instance.DeviceStatusPanel.UpdateRow(this);
            }

            // For this node kind the on-network property is rewritten from the same test, so it
            // follows the live connection state.
            if (this is BMW)
            {
                bool connected = IsPingValid && DanteNetworkManager.Instance.IsAssociated(this);
                CreatorProperty prop = GetProperty(Prop_OnNetwork);

                if (prop != null)
                {
                    prop.SetValue(connected);
                }
            }

            // Dante footer layout: the status label holds only the DSP and connection lines, and
            // the footer plus any managed domain name go into the separate domain label.
            if (BottomStatusFooter.Equals("Dante"))
            {
                this.BottomStatus.Height = isMultiline ? (16 * 2) : 16;
                this.BottomStatus.Multiline = isMultiline;
                this.BottomStatus.Text = attrStr;

                string footerText = BottomStatusFooter;
                // For a managed domain the label grows to two lines to hold the domain name under
                // the footer.
                bool ddmNetwork = !DanteNetworkController.Instance.IsDdmUnmanaged(CurrentDanteDomainUuid);

                if (ddmNetwork)
                {
                    footerText += "\n" + CurrentDanteDomainName;
                }

                DanteDomainStatus.Visible = true;
                DanteDomainStatus.Height = ddmNetwork ? (16 * 2) : 16;
                DanteDomainStatus.Multiline = ddmNetwork;
                DanteDomainStatus.Text = footerText;
                DanteDomainStatus.TextColor = GetDanteDomainStatusColor();
            }
            else
            {
                // Other footers are appended as an extra line of the status label, so it takes two
                // or three lines and the domain label stays hidden.
                this.BottomStatus.Height = isMultiline ? (16 * 3) : (16 * 2);
                this.BottomStatus.Multiline = true;
                this.BottomStatus.Text = attrStr + "\n" + BottomStatusFooter;
            }

            // Text heights changed above, so the box bounds and bottom ports are laid out again.
            UpdateBoxObjectsBounds();
            UpdateBottomPorts();
        }

        /// <summary>
        /// Stores this node's entry in the shared domain overview dictionary, keyed by NodeID,
        /// either built fresh from a card or refreshed from the existing entry.
        /// </summary>
        public void UpdateDdoInfo(ExpansionCard card)
        {
            // Nothing is recorded while the node is being deleted or when no domain manager
            // connection is active.
            if (IsThisNodeGettingDeleted || !IDEForm.Instance.IsConnectedDDM)
            {
                return;
            }

            Dictionary<string, DanteDomainOverviewInfo> ddoInfoDict = DanteNetworkController.Instance.DdoInfoDict;
            DanteDomainOverviewInfo ddoInfo = null;

            // A card without Dante info cannot build an entry, so the call ends without touching
            // the dictionary.
            if (card != null)
            {
                if (card.DanteInfo == null)
                {
                    return;
                }

                ddoInfo = new DanteDomainOverviewInfo(this, card.DanteInfo);
            }
            else
            {
                // Without a card, the existing entry for this node, if any, is reused.
                ddoInfo = ddoInfoDict.Values.Where(ddo => ddo.NodeID.Equals(this.NodeID)).FirstOrDefault();
            }

            if (ddoInfo != null)
            {
                // Only entries that were already in the dictionary get their domain name and
                // device status refreshed from the node.
                if (card == null) // Not applicable for expansion cards.
                {
                    ddoInfo.UpdateDomainName(this);
                    ddoInfo.UpdateDeviceStatus(this);
                }

                // Replaces an existing entry or adds a new one, so each NodeID has at most one
                // entry.
                if (ddoInfoDict.ContainsKey(ddoInfo.NodeID))
                {
                    ddoInfoDict[ddoInfo.NodeID] = ddoInfo;
                }
                else
                {
                    ddoInfoDict.Add(ddoInfo.NodeID, ddoInfo);
                }
            }
        }


        /// <summary>
        /// Checks if this device is responsive over the network.
        /// </summary>
        /// <returns>True, if online, false otherwise.</returns>
        public bool IsPingValid
        {
            get
            {
                return isPingValid;
            }
            // The status panel row is refreshed only on a real change, so repeated writes of the
            // same result cost nothing.
            set
            {
                if (isPingValid != value)
                {
                    isPingValid = value;
                    IDEForm.Instance.DeviceStatusPanel.UpdateRow(this);
                }
                else
                {
                    isPingValid = value;
                }
            }
        }

        /// <summary>
        /// Try to resolve an asynchronous ping to this device.  Only try once.
        /// </summary>
        /// <param name="defaultPingAddress">The default IP address to use when pinging.</param>
        public void PingIPAsync(string defaultPingAddress)
        {
            // Falls back to the Dante IP when the given address is not a valid IP, and gives up
            // when neither is valid.
            string pingIp = defaultPingAddress;

            if (!Utility.IsValidIpAddressFormat(pingIp))
            {
                pingIp = DanteIpAddress;

                if (!Utility.IsValidIpAddressFormat(pingIp))
                {
                    return;
                }
            }

            // The handler is attached only once, when the shared Ping instance is created, so
            // repeated calls do not stack handlers.
            if (ping == null)
            {
                ping = new Ping();
                ping.PingCompleted += Ping_PingCompleted;
            }

            Console.WriteLine("Start Dante Endpoint Ping  -> + " + this.LabelString + " " + pingIp);

            // Ping.SendAsync throws InvalidOperationException while a previous asynchronous ping
            // on the same instance is still running, so an overlapping request is dropped; the
            // timeout is 5000 ms.
            try
            {
                ping.SendAsync(pingIp, 5000);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Try to resolve an asynchronous ping to this device.
        /// </summary>
        public void PingIPAsync()
        {
            PingIPAsync(IPAddress);
        }

        /// <summary>
        /// Blocking ping used right after association; it does nothing once the device has already
        /// answered.
        /// </summary>
        private void PingIP()
        {
            if (IsPingValid)
            {
                return;
            }

            // For ShureMicBase nodes the control address is skipped by passing an empty string,
            // which fails the format check and leads to the Dante IP.
            string pingIp = (this is ShureMicBase) ? "" : IPAddress;

            if (!Utility.IsValidIpAddressFormat(pingIp))
            {
                pingIp = DanteIpAddress;

                if (!Utility.IsValidIpAddressFormat(pingIp))
                {
                    return;
                }
            }

            // The result sets IsPingValid, then the status text is rebuilt to show it.
            Ping ping = new Ping();
            PingReply reply = ping.Send(pingIp);
            IsPingValid = reply != null && reply.Status == IPStatus.Success;

            UpdateBottomStatus();
        }

        /// <summary>
        /// Completion handler for PingIPAsync; it updates IsPingValid but does not rebuild the
        /// status text.
        /// </summary>
        private void Ping_PingCompleted(object sender, PingCompletedEventArgs e)
        {
            // On an error the previous ping state is kept unchanged.
            if (e.Error != null)
            {
                Console.WriteLine("Ping Error " + e.Error.Message);
                return;
            }

            IsPingValid = (e.Reply.Status == IPStatus.Success);
            Console.WriteLine("End Dante Endpoint Ping  -> " + this.LabelString + " " + this.IPAddress + " " + IsPingValid.ToString());
        }

        public virtual IEnumerable<string> GetDeviceEndpointPropertyNames()
        {
            return null;
        }

        /// <summary>
        /// Binding clears the renaming flag, so ResolveNameMatch no longer treats this node as
        /// mid-rename.
        /// </summary>
        public virtual void BindToDanteIpAddress(string ipAddress)
        {
            this.SetDanteIpAddress(ipAddress);
            IsNameChanging = false;
        }

        /// <summary>
        /// Decides how a discovered Dante device maps to project endpoints of the same type; true
        /// means the user confirmed the dialog, and projectViewEndpoint is set only when an
        /// existing endpoint was chosen.
        /// </summary>
        public static bool ResolveNameMatch(IList<SmartNode> matchingTypeEndpoints, DanteDevice danteDevice, bool isOnline, ref SmartNode projectViewEndpoint)
        {
            // Pending renames win: each renaming endpoint submits its name change and no dialog is
            // shown.
            var changingNameEndpointList = matchingTypeEndpoints.Where(x => x.IsNameChanging);

            if (0 < changingNameEndpointList.Count())
            {
                foreach (SmartNode e in changingNameEndpointList)
                {
                    DanteNetworkManager.Instance.SubmitNameChange(e);
                }

                return false;
            }

            // Display a popup window notifying the user that they need to choose whether
            // to create a new endpoint or associate an old one.
            string[] choices = new string[matchingTypeEndpoints.Count];
            // Choices are filled in the same order as matchingTypeEndpoints, so the dialog's
            // selected index maps straight back to that list.
            int i = 0;

            foreach (SmartNode endpoint in matchingTypeEndpoints)
            {
                string ipAddress = "";

                // Only associated endpoints with a non-empty Dante IP get the "VisibleID : label"
                // form; others show the label alone.
                if (DanteNetworkManager.Instance.IsAssociated(endpoint))
                {
                    ipAddress = (string)endpoint.GetProperty("ipAddress").GetValue();
                }

                if (ipAddress.Length > 0)
                {
                    choices[i++] = endpoint.VisibleID + " : " + endpoint.LabelString;
                }
                else
                {
                    choices[i++] = endpoint.LabelString;
                }
            }

            // The dialog is built in every case, but because of short-circuit evaluation it is
            // shown only when the device is offline and endpoint association is enabled.
            MatchEndpointForm matchEndpointForm = new MatchEndpointForm(danteDevice.DeviceName, danteDevice.GetCarrierCardString());
            matchEndpointForm.SetChoices(choices);

            // Being online, having association disabled or cancelling all return false with
            // projectViewEndpoint left as passed in.
            if (isOnline || !IDEForm.Instance.IsEndpointAssociationEnabled || matchEndpointForm.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            // When the user confirms without choosing to associate, true is returned and
            // projectViewEndpoint keeps its incoming value.
            if (matchEndpointForm.AssociateSelected)
            {
                projectViewEndpoint = matchingTypeEndpoints[matchEndpointForm.SelectedDeviceIndex];
            }

            return true;
        }

        /// <summary>
        /// Clears the renaming flag, like BindToDanteIpAddress.
        /// </summary>
        public void Heartbeat()
        {
            IsNameChanging = false;
        }

        /// <summary>
        /// Reports whether the node is mid-rename; the card is not examined.
        /// </summary>
        public bool ProcessCardLoss(ExpansionCard card)
        {
            return IsNameChanging;
        }

        /// <summary>
        /// Runs the base handling first, then reacts to the property that changed and finally
        /// notifies the view model in every case that gets past the null check.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // Events without a property are ignored, including the final view model notification.
            if (args == null || args.Property == null)
            {
                return;
            }

            if (args.Property.Name.Equals(Prop_OnNetwork) ||
                args.Property.Name.Equals("ipAddress"))
            {
                UpdateBottomStatus();
            }
            else if (args.Property.Name.Equals("label"))
            {
                // The renaming flag is set only when someone listens for NameChanged.
                if (this.NameChanged != null)
                {
                    IsNameChanging = true;
                    this.NameChanged(this, new SmartNodeArgs(this));
                }
            }
            else if (args.Property.Name == "address")
            {
                // A change of the address index recomputes the Dante IP from the current IP, the
                // project gateway mask and the new index.
                string ipAddress = this["ipAddress"] as string;

                if (ipAddress != null && Utility.IsValidIpAddressFormat(ipAddress))
                {
                    // Nothing changes when the current IP is missing or malformed.
                    int addressIndex = (int)args.Property.GetValue();
                    int mask = IDEForm.Instance.NetworkAddress.GatewayMask;
                    string newIPAddress = GatewayManager.Instance.GetIPAddressFromAddressIndex(mask, ipAddress, addressIndex);

                    // IPAddressChanged fires only when the recomputed address actually differs.
                    if (!ipAddress.Equals(newIPAddress))
                    {
                        this["ipAddress"] = newIPAddress;

                        if (this.IPAddressChanged != null)
                        {
                            this.IPAddressChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }

            NotifyPropertyChanged();
        }

        /// <summary>
        /// Applies a new Dante IP and refreshes the domain overview entry; it does nothing when the
        /// address is unchanged or malformed.
        /// </summary>
        public void SetDanteIpAddress(string newIPAddress)
        {
            // Equal addresses stop here, so no index update or IPAddressChanged event happens for
            // a no-op call.
            if (((string)GetProperty("ipAddress").GetValue()).Equals(newIPAddress))
            {
                return;
            }

            // Malformed input is dropped; debug builds show a warning box first.
            if (!Utility.IsValidIpAddressFormat(newIPAddress))
            {
                if (AppMain.DebugMode)
                {
                    MessageBox.Show("WARNING: SetDanteIpAddress: IP badly formed: " + newIPAddress);
                }

                return;
            }

            // The setter also updates the address index property and raises IPAddressChanged.
            DanteIpAddress = newIPAddress;

            // The card linked to this node, which may be null, decides how UpdateDdoInfo builds
            // its entry.
            ExpansionCard danteCard = DanteNetworkManager.Instance.GetDeviceFromNode(this);
            this.UpdateDdoInfo(danteCard);
        }

        /// <summary>
        /// The control address lives in its own property, separate from the "ipAddress" property
        /// used as the Dante IP; it is empty when the node lacks that property.
        /// </summary>
        public override string IPAddress
        {
            get
            {
                CreatorProperty property;

                if (TryGetProperty(Prop_ControlIpAddress, out property))
                {
                    return Convert.ToString(property.GetValue());
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Malformed values are ignored; a valid value raises IPAddressChanged even when
                // the node has no control address property to store it in.
                if (Utility.IsValidIpAddressFormat(value))
                {
                    CreatorProperty property;

                    if (TryGetProperty(Prop_ControlIpAddress, out property))
                    {
                        property.SetValue(value);
                    }

                    if (IPAddressChanged != null)
                    {
                        IPAddressChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Prefix length of the Dante subnet, taken from the card's subnet mask when a card is
        /// linked, otherwise from the "gatewayMask" property with 24 as the default.
        /// </summary>
        public override int GatewayMask
        {
            get
            {
                if (!UsesIpAddress())
                {
                    return -1;
                }

                // The card's live subnet mask takes priority over the stored property.
                ExpansionCard danteCard = DanteNetworkManager.Instance.GetDeviceFromNode(this);

                if (danteCard != null && danteCard.DanteInfo != null)
                {
                    return GatewayManager.Instance.GetMaskFromAddress(danteCard.DanteInfo.PrimarySubnetmask);
                }
                else
                {
                    int mask = 24;
                    CreatorProperty prop = GetProperty("gatewayMask");

                    if (prop != null)
                    {
                        mask = (int)prop.GetValue();
                    }

                    return mask;
                }
            }
        }

        public bool UsesIpAddress()
        {
            return true;
        }

        /// <summary>
        /// Gateway and MAC address come only from the linked card's Dante info and are empty when
        /// no card is linked.
        /// </summary>
        public override string Gateway
        {
            get
            {
                ExpansionCard danteCard = DanteNetworkManager.Instance.GetDeviceFromNode(this);

                if (danteCard != null && danteCard.DanteInfo != null)
                {
                    return danteCard.DanteInfo.PrimaryGateway;
                }

                return string.Empty;
            }
        }

        public override string MacAddress
        {
            get
            {
                ExpansionCard danteCard = DanteNetworkManager.Instance.GetDeviceFromNode(this);

                if (danteCard != null && danteCard.DanteInfo != null)
                {
                    return danteCard.DanteInfo.MacAddress;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Uniqueness of the common address is checked on the Dante IP and gateway mask; the passed
        /// value is not used.
        /// </summary>
        public override AbstractNode.UniqueCommonAddress ResolveUniquePropCommonAddress(object val)
        {
            return AbstractNode.GenericResolveUniquePropCommonAddress(DanteIpAddress, GatewayMask);
        }

        /// <summary>
        /// Getter reads the "ipAddress" property; the setter keeps the "address" index in step with
        /// it and raises IPAddressChanged.
        /// </summary>
        public virtual string DanteIpAddress
        {
            get
            {
                return Convert.ToString(GetProperty("ipAddress").GetValue());
            }
            set
            {
                // Null or malformed values leave the node unchanged.
                if (!UsesIpAddress() || value == null || !Utility.IsValidIpAddressFormat(value))
                {
                    return;
                }

                // The index is worked out with the project gateway mask, and written only when it
                // differs so that no extra change is raised.
                CreatorProperty property = GetProperty("address");

                if (property != null)
                {
                    int addressIndex = GatewayManager.Instance.GetAddressIndex(IDEForm.Instance.ProjectGatewayMask, value);

                    // If this write reaches OnPropertyValueChanged, the "address" branch may
                    // recompute "ipAddress"; the writes below then set it to the requested value.
                    if ((int)property.GetValue() != addressIndex)
                    {
                        property.SetValue(addressIndex);
                    }
                }

                // Written through the indexer and then again through the property's SetValue,
                // after IPAddressChanged has fired.
                this["ipAddress"] = value;

                if (this.IPAddressChanged != null)
                {
                    this.IPAddressChanged(this, EventArgs.Empty);
                }

                CreatorProperty prop;
                if (TryGetProperty("ipAddress", out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Host index of the node's address; 0 when the node has no "address" property, and writes
        /// are ignored in that case.
        /// </summary>
        public int AddressIndex
        {
            get
            {
                CreatorProperty addressIndexProperty;

                if (TryGetProperty("address", out addressIndexProperty))
                {
                    return (int)addressIndexProperty.GetValue();
                }

                return 0;
            }
            set
            {
                CreatorProperty addressIndexProperty;

                if (TryGetProperty("address", out addressIndexProperty))
                {
                    addressIndexProperty.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Turns one property change into a netlist command: a short code, a 1-based index taken
        /// from the property name's numeric suffix, and the value token.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return string.Empty;
            }

            string propName = property.Name;
            string output = string.Empty;
            string valAsString = string.Empty;

            // Booleans become "1"/"0" and enums become their NetListEnumValue token; any other
            // value type leaves the token empty, e.g. "IG 3 " with a trailing space.
            if (val is bool)
            {
                valAsString = (bool)val ? "1" : "0";
            }
            else if (val is Enum)
            {
                valAsString = SerializeEnumToNetList((Enum)val);
            }

            // Example: "phantomPwr2" set to true gives "PP 2 1"; a suffix that is not a number
            // makes int.Parse throw FormatException.
            if (propName.StartsWith(Prop_PhantomPower))
            {
                string digitsOnly = propName.Replace(Prop_PhantomPower, string.Empty);
                output = "PP";
                // Likewise "inputGain3" with _25dB gives "IG 3 25.0", and outputGain and
                // inputSource use "OG" and "IS" the same way.
                int index = int.Parse(digitsOnly);

                return $"{output} {index} {valAsString}";
            }
            else if (propName.StartsWith("inputGain"))
            {
                int index = int.Parse(propName.Replace("inputGain", string.Empty));
                output = "IG";

                return $"{output} {index} {valAsString}";
            }
            else if (propName.StartsWith("outputGain"))
            {
                int index = int.Parse(propName.Replace("outputGain", string.Empty));
                output = "OG";

                return $"{output} {index} {valAsString}";
            }
            else if (propName.StartsWith("inputSource"))
            {
                int index = int.Parse(propName.Replace("inputSource", string.Empty));
                output = "IS";

                return $"{output} {index} {valAsString}";
            }
            else if (propName.StartsWith(Prop_Identify))
            {
                // Identify has no index, so true gives "ID 1".
                output = "ID";
                return $"{output} {valAsString}";
            }
            else if (propName.StartsWith("actionState"))
            {
                // "actionState" properties use the "WLO" code with their index.
                int index = int.Parse(propName.Replace("actionState", string.Empty));
                output = "WLO";

                return $"{output} {index} {valAsString}";
            }

            // Properties with none of these prefixes produce no command.
            return string.Empty;
        }

        /// <summary>
        /// Creates a context menu appropriate to this node.
        /// </summary>
        /// <returns>The context menu to use.</returns>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // A node not shown in a view gets no context menu.
            if (this.View == null)
            {
                return null;
            }

            ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);
            AddDanteDomainOverviewMenu(contextMenu);

            // Association options are left out in monitor mode; the domain overview entry is
            // always added.
            if (!IDEForm.Instance.IsMonitorMode)
            {
                AddAssociationOptions(contextMenu);
            }

            return contextMenu;
        }


        /// <summary>
        /// Adds the association options to the context menu.
        /// </summary>
        /// <param name="contextMenu">The menu to add the options to.</param>
        public void AddAssociationOptions(ContextMenu contextMenu)
        {
            // Offline nodes get one "Associate" item per unassociated card of the same TypeNumber;
            // associated nodes get a "Break association" item for their card.
            if (!(bool)GetProperty(Prop_OnNetwork).GetValue())
            {
                ExpansionCard[] danteDevices =
                    IDEForm.Instance.DanteNetworkMngr.GetUnassociatedDanteDevices(TypeNumber);

                // With no candidate cards, not even the separator is added.
                if (danteDevices == null || danteDevices.Length == 0)
                {
                    return;
                }

                // Add the seperator.
                contextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));

                // C# gives each foreach iteration its own variable, so each click handler
                // associates the card shown in its own item.
                foreach (ExpansionCard currentCardDevice in danteDevices)
                {
                    // Add the associate option.
                    MenuItemEx menuItem = new MenuItemEx("Associate with Dante device \"" + currentCardDevice.DanteInfo.DeviceName + "\"");
                    menuItem.Click += (s, eArgs) =>
                    {
                        IDEForm.Instance.DanteNetworkMngr.CreateAssociation(this, currentCardDevice);
                    };
                    contextMenu.MenuItems.Add(menuItem);
                }
            }
            else
            {
                // Add the seperator.
                contextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));

                // On this branch the separator is added before the lookup, so it stays even when
                // no linked card is found.
                ExpansionCard danteDevice = IDEForm.Instance.DanteNetworkMngr.GetDeviceFromNode(this);

                if (danteDevice != null)
                {
                    // Add the association breaking option.
                    MenuItemEx breakLinkMenu = new MenuItemEx("Break association to Dante device \"" + danteDevice.DanteInfo.DeviceName + "\"");
                    breakLinkMenu.Click += (s, eArgs) =>
                    {
                        IDEForm.Instance.DanteNetworkMngr.RemoveAssociationWithCancellationCheck(this);
                    };

                    contextMenu.MenuItems.Add(breakLinkMenu);
                }
            }
        }

        public override int IndirectPort { get; set; }
        public override int IPPort { get; set; }

        /// <summary>
        /// Connected only when a communicator exists and reports an open link.
        /// </summary>
        public override bool IsConnected => (Communicator != null && Communicator.IsConnected);

        /// <summary>
        /// The base version sends nothing; device subclasses provide the actual send.
        /// </summary>
        public virtual void SendPropertyParameterToDevice(CreatorProperty property)
        {
            
        }
        /// <summary>
        /// Backed by TcpComm; the setter accepts only TcpCommunicator instances and ignores any
        /// other value.
        /// </summary>
        public override DeviceCommunicator Communicator
        {
            get
            {
                return TcpComm;
            }
            set
            {
                if (value is TcpCommunicator)
                {
                    TcpComm = value as TcpCommunicator;
                }
            }
        }

        /// <summary>
        /// When false, Connect switches each newly created TCP communicator to not keep all
        /// responses.
        /// </summary>
        private bool _storeAllResponses = true;

        public bool StoreAllResponses
        {
            get { return _storeAllResponses; }
            set { _storeAllResponses = value; }
        }

        /// <summary>
        /// Creates a fresh communicator from the factory and opens it; an already open link returns
        /// false without reconnecting, so true means a new connection was made.
        /// </summary>
        public override bool Connect()
        {
            bool connected = false;

            // The existing link is kept as is; no new communicator is created.
            if (Communicator != null && Communicator.IsConnected)
            {
                return connected;
            }

            // The factory creates a new communicator every time, replacing any closed one held
            // before.
            Communicator = NetFactory.Instance.CreateCommunicator(this);

            // Applied before Connect so the setting holds from the first response.
            if (!StoreAllResponses)
            {
                TcpCommunicator tcp = Communicator as TcpCommunicator;
                if (tcp != null) tcp.StoreAllResponses = false;
            }

            // NotifyConnect runs only after a successful connect.
            connected = Communicator.Connect();

            if (connected)
            {
                NotifyConnect();
            }

            return connected;
        }

        /// <summary>
        /// NotifyDisconnect fires only when a link was actually open.
        /// </summary>
        public override void Disconnect()
        {
            if (Communicator != null && Communicator.IsConnected)
            {
                Communicator.Disconnect();
                NotifyDisconnect();
            }

            Communicator = null;
        }
        /// <summary>
        /// Same as Disconnect but without raising the disconnect notification.
        /// </summary>
        public void DisconnectSilent()
        {
            if (Communicator != null && Communicator.IsConnected)
            {
                Communicator.Disconnect();
            }

            Communicator = null;
        }
        /// <summary>
        /// Opens an indirect link through a fresh communicator, unless a link is already open.
        /// </summary>
        public override void ConnectIndirect()
        {
            if (Communicator != null && Communicator.IsConnected)
            {
                return;
            }

            Communicator = NetFactory.Instance.CreateCommunicator(this);
            Communicator.ConnectIndirect();
        }

        /// <summary>
        /// Messages are dropped while not connected; any exception during send closes the link
        /// through Disconnect, which raises the disconnect notification.
        /// </summary>
        public void SendMessage(string message)
        {
            if (Communicator == null || !Communicator.IsConnected)
            {
                return;
            }

            try
            {
                TcpComm.SendMessage(message, false);
            }
            catch (Exception)
            {
                Disconnect();
            }
        }
        /// <summary>
        /// Base nodes contribute no netlist text for a logic module; subclasses override this.
        /// </summary>
        public virtual string SerializeNetListFor(LogicModuleNode context, CreatorPropertyCollection properties)
        {
            return string.Empty;
        }

        /// <summary>
        /// Seven type numbers, 0 to 3 and 6 to 8, are accepted for netlist output.
        /// </summary>
        public bool SupportedByNetlist()
        {
            return
                TypeNumber == 0 ||
                TypeNumber == 1 ||
                TypeNumber == 2 ||
                TypeNumber == 3 ||
                TypeNumber == 6 ||
                TypeNumber == 7 ||
                TypeNumber == 8;
        }

        /// <summary>
        /// Shows the full domain name when the cursor is over the domain label's second line and
        /// that name is wider than the node body; otherwise shows the Dante IP.
        /// </summary>
        public override string GetToolTip(GoView view)
        {
            // The domain text has a second line only for managed domains, as built in
            // UpdateBottomStatus.
            if (DanteDomainStatus != null && DanteDomainStatus.Visible)
            {
                string[] tmp = DanteDomainStatus.Text.Split('\n');

                if (tmp.Length > 1)
                {
                    PointF docPoint = view.ConvertViewToDoc(view.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y)));

                    // The cursor is mapped from screen to document coordinates and tested against
                    // the bottom 16 units of the domain label, which is the height of its second
                    // line.
                    if (docPoint.Y <= DanteDomainStatus.Bottom && docPoint.Y >= (DanteDomainStatus.Bottom - 16))
                    {
                        // Subtracting 8 from the measured width means names only slightly wider
                        // than the body do not get a tooltip.
                        int textWidth = (int)view.CreateGraphics().MeasureString(tmp[1], DanteDomainStatus.Font).Width;

                        // (-8) is to leave some allowance for the font string comparison.
                        if (textWidth - 8 > this.Body.Width)
                        {
                            return tmp[1].Trim();
                        }
                    }
                }
            }

            return "IP Address: " + DanteIpAddress;
        }

        /// <summary>
        /// Base nodes never report unsaved changes; subclasses override this.
        /// </summary>
        public virtual bool HasUnstoredChanges => false;

        /// <summary>
        /// Clears the IPAddressChanged subscribers before base disposal so the event no longer
        /// holds references to them.
        /// </summary>
        public override void Dispose()
        {
            IPAddressChanged = null;
            base.Dispose();
        }     

        #endregion //Overrides

        #region DDM Members

        /// <summary>
        /// Domain UUID and name are stored as node properties; the getters assume the properties
        /// exist, while the setters ignore nodes that lack them.
        /// </summary>
        public string CurrentDanteDomainUuid
        {
            get
            {
                return GetProperty("currentDanteDomainUuid").GetValueString();
            }
            set
            {
                CreatorProperty property;

                if (TryGetProperty("currentDanteDomainUuid", out property))
                {
                    property.Value = value;
                }
            }
        }

        public string CurrentDanteDomainName
        {
            get
            {
                return GetProperty("currentDanteDomainName").GetValueString();
            }
            set
            {
                CreatorProperty property;

                if (TryGetProperty("currentDanteDomainName", out property))
                {
                    property.Value = value;
                }
            }
        }

        /// <summary>
        /// Chooses blue or gray for the domain label from the domain manager state, the domain's
        /// authorization and the ping result.
        /// </summary>
        private Color GetDanteDomainStatusColor()
        {
            Color textColor = Color.Gray;
            DanteNetworkController controller = DanteNetworkController.Instance;

            // With the domain manager active and running and the device reachable, unmanaged
            // domains are blue and managed ones are blue only if the user is authorized for that
            // UUID.
            if (controller.IsDdmUserActive() && controller.DdmState == DDM_States.IsRunning && IsPingValid)
            {
                if (controller.IsDdmUnmanaged(CurrentDanteDomainUuid))
                {
                    textColor = Color.Blue;
                }
                else
                {
                    textColor = controller.IsUserAuthorized(CurrentDanteDomainUuid) ?
                        Color.Blue : Color.Gray;
                }
            }
            else if (IsPingValid)
            {
                // A reachable device while the manager is not running is blue only when a domain
                // manager user is active; unreachable devices are gray.
                textColor = controller.IsDdmUserActive() ? Color.Blue : Color.Gray;
            }
            else
            {
                textColor = Color.Gray;
            }

            return textColor;
        }

        /// <summary>
        /// True when any card in the network model has an owner DSP with a MAC address that equals
        /// this node's MAC; a node with no MAC matches the first such card.
        /// </summary>
        public bool IsMatchedDanteDomain()
        {
            bool matched = false;

            foreach (ExpansionCard currentCardDevice in
                DanteNetworkController.Instance.Model.GetNetworkDeviceList())
            {
                if (currentCardDevice.OwnerDsp?.MacAddress != null)
                {
                    if (string.IsNullOrEmpty(this.MacAddress) ||
                        this.MacAddress.Equals(currentCardDevice.OwnerDsp.MacAddress))
                    {
                        matched = true;
                        break;
                    }
                }
            }

            return matched;
        }

        /// <summary>
        /// Finds this node's Dante device name, then copies the UUID and name of every domain whose
        /// device list contains it.
        /// </summary>
        public void SetCurrentDdmDomain()
        {
            string deviceName = "";

            // Without a linked card, the device name comes from the first usable card whose
            // primary IP equals this node's control IP address; the variable called
            // usableCardIPAddress holds that device name.
            ExpansionCard expansionCard = DanteNetworkManager.Instance.GetDeviceFromNode(this);
            if (expansionCard == null || expansionCard.DanteInfo == null)
            {
                ApplicationLog.Debug(MODULE_NAME, "Unable to retrieve card information.");

               // FirstOrDefault gives null when no usable card matches, which ends the method.
               string usableCardIPAddress = DanteNetworkManager.Instance.GetUsableSmartNodeCards()
                    .Where(d => d.DanteInfo.PrimaryIPAddress.Equals(this.IPAddress))
                    .Select(d => d.DanteInfo.DeviceName).FirstOrDefault();

                if (usableCardIPAddress == null)
                {
                    return;
                }

                deviceName = usableCardIPAddress;
            }
            else
            {
                deviceName = expansionCard.DanteInfo.DeviceName;
            }

            // Dictionary keys are wrapped as "{KEY}" in upper case, so a key "ab12" becomes
            // "{AB12}" before comparing with the stored UUID.
            foreach (KeyValuePair<string, List<string>> entry in DanteNetworkController.Instance.UuidToDeviceNameDic)
            {
                // If the name appears under several domains, the last matching entry in the loop
                // decides the result.
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append("{");
                strBuilder.Append(entry.Key.ToUpper());
                strBuilder.Append("}");
                string uuid = strBuilder.ToString();

                // The UUID and name are written only when they differ, which avoids raising
                // needless property changes.
                if (entry.Value.Contains(deviceName))
                {
                    if (!CurrentDanteDomainUuid.Equals(uuid))
                    {
                        CurrentDanteDomainUuid = uuid;
                    }

                    // The display name is taken from the domain selection dictionary when it has
                    // an entry for this UUID; otherwise only the UUID changes.
                    if (DanteNetworkController.Instance.DanteDomainSelectionDic.ContainsKey(uuid))
                    {
                        SingleDomainInfo info = DanteNetworkController.Instance.DanteDomainSelectionDic[uuid];

                        if (info != null && !CurrentDanteDomainName.Equals(info.DomainName))
                        {
                            CurrentDanteDomainName = info.DomainName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both domain fields; IsDdmDomainEmpty then reports true.
        /// </summary>
        public void ClearDdmDomain()
        {
            CurrentDanteDomainUuid = string.Empty;
            CurrentDanteDomainName = string.Empty;
        }

        /// <summary>
        /// Only the domain name is checked; a node with a UUID but an empty name counts as empty.
        /// </summary>
        public bool IsDdmDomainEmpty()
        {
            return string.IsNullOrEmpty(this.CurrentDanteDomainName);
        }

        #endregion

        #region Ask the users to upgrade the Dante Firmware on EX4ML and EX8

        /// <summary>
        /// Dante firmware v2.x or earlier are considered of the legacy version.
        /// </summary>
        private static readonly FileVersion _legacyDanteVersionCutoff = new FileVersion(2, 0);

        /// <summary>
        /// Check whether an existing board is of the legacy version.
        /// </summary>
        /// <param name="version"> Dante firmware version. </param>
        /// <returns> True, if the given version is of the legacy one. False, otherwise. </returns>
        private static bool IsLegacyDanteVersion(FileVersion version)
        {
            // A null version is never legacy; for example 1.5 is legacy because the 2.0 cutoff is
            // newer than it.
            return (version != null) && _legacyDanteVersionCutoff.IsNewerThan(version);
        }

        /// <summary>
        /// Retrieve DeviceInfo_t object of a card.
        /// </summary>
        /// <param name="deviceInfo"> [OUT] CSWrapper.DeviceInfo_t object of the device card. </param>
        /// <returns> True, if information of the card is available. False, otherwise. </returns>
        public bool TryGetDanteCard(out DanteDevice deviceInfo)
        {
            // The out value is null whenever false is returned.
            deviceInfo = null;
            Norvivex.Creator.ExpansionCards.ExpansionCard card = GetDanteCard();

            if (card == null || card.DanteInfo == null)
            {
                return false;
            }

            deviceInfo = card.DanteInfo;

            return true;
        }

        /// <summary>
        /// Returns the associated card only when it carries Dante info, so callers can read
        /// DanteInfo without another null check.
        /// </summary>
        public ExpansionCard GetDanteCard()
        {
            Norvivex.Creator.ExpansionCards.ExpansionCard expansionCard =
                        DanteNetworkManager.Instance.GetDeviceFromNode(this);

            if (expansionCard != null && expansionCard.DanteInfo != null)
            {
                return expansionCard;
            }

            return null;
        }

        /// <summary>
        /// Check whether there is EX4ML or EX8ML hardware.
        /// </summary>
        /// <param name="currentVersion"> version of Dante firmware used to create hardware in Active Design.</param>
        /// <returns>True, if EX4ML or EX8ML hardware is used to create device, false otherwise. </returns>
        public bool HasLegacyDanteHardware(FileVersion currentVersion)
        {
            DanteDevice deviceInfo;

            // Both a legacy version and a linked card with Dante info are needed; the out value
            // from TryGetDanteCard is not used.
            return IsLegacyDanteVersion(currentVersion) && TryGetDanteCard(out deviceInfo);
        }

        #endregion

        /// <summary>
        /// Tells the node's view model that one property changed, so the bindings of that name
        /// refresh.
        /// </summary>
        public void NotifyPropertyChanged(CreatorPropertyEventArgs args)
        {
            // Passes the event arguments on so the view model can refresh only the bindings for
            // the property named in them.
            if (NodeViewModel != null)
            {
                NodeViewModel.NotifyPropertyChanged(args);
            }
        }
    }
}
