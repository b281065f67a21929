/*
 * Handles the part of a network device node that talks to the device, converts times for daylight
 * saving and NTP, reads and writes its network settings, slows or restores level metering as
 * editor forms open and close, and builds its netlist text. SerializeNetList is the main path. It
 * clears the used speaker-info list, then writes the netlist sections in a fixed order. When
 * programming is enabled, it first makes this node the IDE's device under test and fills the IDE's
 * lists, so that SerializeProgramming and the section writers see current data. The text is then
 * passed through NetlistValidation. Shared state includes _netlistID, usedSpeakerInfoList and the
 * useMinimumRate and open-form flags.
 */
namespace Norvivex.Creator.Nodes
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Norvivex.Creator.Config;
    using NetlistValidation = PSXServiceLauncher.NetlistValidation;
    using Norvivex.Creator.ExpansionCards;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Net;
    using Norvivex.Creator.Net.Define;
    using Norvivex.Creator.Nodes.Devices;
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.PanelObjects.Groups;
    using Norvivex.Creator.PanelObjects.ParameterSets;
    using static Norvivex.Creator.PanelObjects.PanelList;
    using Norvivex.Creator.PanelObjects.Timers;
    using Norvivex.Creator.Properties;
    using static Norvivex.Creator.Net.GatewayManager;
    using Norvivex.Creator.Views;
    using Norvivex.LegoLib;

    using Northwoods.Go;

    using System.Text;
    using Norvivex.Creator.Nodes.Logic;
    using Norvivex.Creator.Net.Dante;
    using System.Windows.Forms;

    using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

    public abstract partial class NetworkNode : FlexibleNetworkTypeNode, INetListCitizen
    {
        /// <summary>
        /// Sends CurrentGroupReq and returns whatever SendActionMessage returns, with no null or
        /// error check of its own.
        /// </summary>
        public ActionMessage ReciveCurrentGroupData()
        {
            return SendActionMessage(Command.CurrentGroupReq);
        }

        /// <summary>
        /// Returns null when the node is not connected. Otherwise it sends CobraNetCardInfoReq from
        /// the creator address (target 0) to this device's target type and hardware ID, then parses
        /// the reply into an ESPModulesInfo for this node.
        /// </summary>
        public ESPModulesInfo ReceiveCobraNetCardInfo()
        {
            if (!IsConnected)
            {
                return null;
            }
            Address aFrom = new Address(TargetType.CREATOR, 0);
            Address aTo = new Address(GetMyTargetType(), HardwareID);
            Command myCommand = Command.CobraNetCardInfoReq;
            ActionMessage actionMessageToSend = new ActionMessage(aFrom, aTo, myCommand);
            ActionMessage actionMessageReceived = Communicator.SendMessage(actionMessageToSend);
            // The null and error checks run only when the command expects a response; otherwise
            // the reply, which may be null, goes straight to Parse.
            if (actionMessageToSend.Command.NeedsResponse)
            {
                if (actionMessageReceived == null)
                {
                    throw new Exception();
                }
                if (actionMessageReceived.Command.IsError)
                {
                    throw new Exception(actionMessageReceived.Command.ErrorMessage);
                }
            }
            return ESPModulesInfo.Parse(actionMessageReceived, this);
        }

        /// <summary>
        /// Returns the current local time with any daylight-saving offset removed, converted to UTC
        /// when NTP is enabled. ClearCachedData is called first so that a time zone change made
        /// while the program runs is picked up by the following calls.
        /// </summary>
        protected DateTime NowToUTCLocalTime()
        {
            CultureInfo.CurrentCulture.ClearCachedData();
            var returnedDateTime = DateTime.Now;
            var currDateTime = returnedDateTime;
            // GetDaylightChanges gives this year's daylight-saving window and offset (Delta) for
            // the local zone.
            var daylightData = System.TimeZone.CurrentTimeZone.GetDaylightChanges(returnedDateTime.Year);

            // For a zone without daylight saving, Start is DateTime.MinValue, so the whole
            // adjustment is skipped.
            if (daylightData.Start > DateTime.MinValue)
            {
                var daylightStart = daylightData.Start;

                var daylightEnd = daylightData.End;

                // Start after End means the window wraps over the new year, for example starting
                // in October and ending in March. After the end (say November), the window runs to
                // next year's End. Before it (say February), the window began at last year's
                // Start.
                if (daylightStart > daylightEnd)
                {
                    if (daylightEnd < returnedDateTime)
                    {
                        daylightEnd = System.TimeZone.CurrentTimeZone.GetDaylightChanges(returnedDateTime.Year + 1).End;
                    }
                    else
                    {
                        daylightStart = System.TimeZone.CurrentTimeZone.GetDaylightChanges(returnedDateTime.Year - 1).Start;
                    }
                }

                // The offset is removed only when the time lies strictly inside the window and the
                // local time zone adjusts for daylight saving. Both checks must hold.
                if (daylightStart < returnedDateTime && returnedDateTime < daylightEnd && TimeZoneInfo.Local.SupportsDaylightSavingTime)
                {
                    // Subtracts the offset. For example, 14:00 with a one-hour Delta becomes
                    // 13:00.
                    currDateTime = new DateTime(currDateTime.Ticks - daylightData.Delta.Ticks);
                }
            }
            if (IsNtpEnabled)
            {
                // The adjusted value is handed to ConvertTimeToUtc. The new DateTime built from
                // ticks has an unspecified kind, which that call treats as local time.
                currDateTime = TimeZoneInfo.ConvertTimeToUtc(currDateTime);
            }
            return currDateTime;
        }

        /// <summary>
        /// The reverse of NowToUTCLocalTime for a given time. It uses the same wrap-around window
        /// logic keyed on that time's year, but adds the daylight offset instead of subtracting it.
        /// For example, 13:00 inside a window with a one-hour Delta becomes 14:00. It then converts
        /// to UTC when NTP is enabled.
        /// </summary>
        public DateTime TimeToUTCLocalTime(DateTime time)
        {
            CultureInfo.CurrentCulture.ClearCachedData();
            var returnedDateTime = time;
            var daylightData = System.TimeZone.CurrentTimeZone.GetDaylightChanges(time.Year);

            if (daylightData.Start > DateTime.MinValue)
            {
                var daylightStart = daylightData.Start;

                var daylightEnd = daylightData.End;

                if (daylightStart > daylightEnd)
                {
                    if (daylightEnd < time)
                    {
                        daylightEnd = System.TimeZone.CurrentTimeZone.GetDaylightChanges(time.Year + 1).End;
                    }
                    else
                    {
                        daylightStart = System.TimeZone.CurrentTimeZone.GetDaylightChanges(time.Year - 1).Start;
                    }
                }

                if (daylightStart < time && time < daylightEnd && TimeZoneInfo.Local.SupportsDaylightSavingTime)
                {
                    returnedDateTime = new DateTime(returnedDateTime.Ticks + daylightData.Delta.Ticks);
                }
            }
            if (IsNtpEnabled)
            {
                returnedDateTime = TimeZoneInfo.ConvertTimeToUtc(returnedDateTime);
            }
            return returnedDateTime;
        }

        /// <summary>
        /// A negative value (the -1 default) makes the getter log a banner and ask GatewayManager
        /// to push IDs to all nodes. It then returns _netlistID as it stands after that push, which
        /// stays negative if the push did not set it.
        /// </summary>
        public int NetlistID
        {
            get
            {
                if (_netlistID < 0)
                {
                    Console.WriteLine("\n!!!!!!!!!!!!!!!!!!!!");
                    Console.WriteLine("In NetworkNode.Get NetlistID(), still set to default value of -1");
                    Console.WriteLine("Calling GatewayManager.Instance.pushNetlistIDs() now");
                    Console.WriteLine("!!!!!!!!!!!!!!!!!!!!\n"); 
                    GatewayManager.Instance.PushNetlistIDs();
                }
                return _netlistID;
            }
            set { _netlistID = value; }
        }

        public override int IndirectPort { get; set; }

        /// <summary>
        /// Devices that do not use an IP address always report an empty gateway, and the setter
        /// ignores them. A missing "gateway" property also reads as empty.
        /// </summary>
        public override string Gateway
        {
            get
            {

                if (!UsesIpAddress())
                {
                    return string.Empty;
                }

                string retVal = "";
                var prop = GetProperty("gateway");

                if (prop != null)
                {
                    retVal = (string)prop.GetValue();
                }
                return retVal;
            }
            set
            {
                if (!UsesIpAddress())
                {
                    return;
                }

                var gate = value;
                var prop = GetProperty("gateway");

                // Writes only when the stored text differs, so setting the same gateway again does
                // not call SetValue.
                if (prop != null && !prop.GetValue().ToString().Equals(gate))
                {
                    prop.SetValue(gate);
                }
            }
        }

        /// <summary>
        /// Reads -1 when the VoIP VLAN property is missing. The setter does nothing in that case.
        /// </summary>
        public int VlanVoip
        {
            get
            {
                CreatorProperty prop = GetProperty(PropVoipVlan);
                if (prop != null)
                {
                    return Convert.ToInt32(prop.Value);
                }
                return -1;
            }
            set
            {
                CreatorProperty prop = GetProperty(PropVoipVlan);
                if (prop != null)
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// A missing property reads as false.
        /// </summary>
        public bool UsesDhcpVoip
        {
            get
            {
                CreatorProperty prop = GetProperty(PropVoipDhcp);
                return prop != null && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop = GetProperty(PropVoipDhcp);
                if (prop != null)
                {
                    prop.SetValue(value);
                }
            }
        }

        public string IPAddressVoip
        {
            get
            {
                CreatorProperty prop = GetProperty("ipAddressVoip");
                if (prop != null)
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            // Null or badly formatted addresses are dropped without error, so the previous value
            // stays.
            set
            {
                if (value == null || !Utility.IsValidIpAddressFormat(value))
                {
                    return;
                }
                CreatorProperty prop = GetProperty("ipAddressVoip");
                if (prop != null)
                {
                    prop.SetValue(value);
                }
            }
        }

        public string SubnetMaskVoip
        {
            get
            {
                CreatorProperty prop = GetProperty("subnetMaskVoip");
                if (prop != null)
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            // Unlike IPAddressVoip, the mask is stored without a format check.
            set
            {
                CreatorProperty prop = GetProperty("subnetMaskVoip");
                if (prop != null)
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Unlike Gateway, this works whether or not the device uses an IP address, and it also
        /// skips the write when the value is unchanged.
        /// </summary>
        public string GatewayVoip
        {
            get
            {
                string retVal = "";
                var prop = GetProperty("gatewayVoip");

                if (prop != null)
                {
                    retVal = (string)prop.GetValue();
                }
                return retVal;
            }
            set
            {
                var gate = value;
                var prop = GetProperty("gatewayVoip");

                if (prop != null && !prop.GetValue().ToString().Equals(gate))
                {
                    prop.SetValue(gate);
                }
            }
        }

        /// <summary>
        /// Ports and timeout are read straight from the property indexer with a cast to int.
        /// </summary>
        public override int IPPort
        {
            get { return (int)this[PROP_IP_PORT]; }
        }

        public int ConnectTimeout
        {
            get { return (int)this[PROP_CONNECT_TIMEOUT]; }
        }

        public int LevelMonitorPort
        {
            get { return (int)this[PROP_MONITOR_PORT]; }
        }

        public DSPType DspType
        {
            get { return (DSPType)this[PROP_DSPTYPE]; }
            set { this[PROP_DSPTYPE] = value; }
        }

        /// <summary>
        /// Reads "unknown" when the property is missing or is not a string. The setter ignores
        /// null, so the stored version cannot be cleared through it.
        /// </summary>
        public string EQPresetVersion
        {
            get { return this["eqPresetVersion"] as string ?? "unknown"; }
            set
            {
                if (value == null)
                {
                    return;
                }
                this["eqPresetVersion"] = value;
            }
        }

        /// <summary>
        /// False here; subclasses override it, and MatchesPatchType uses it to pick patches.
        /// </summary>
        public virtual bool IsInferno()
        {
            return false;
        }

        /// <summary>
        /// Subclasses override this to change the number of routing slots a device may use before
        /// it is flagged.
        /// </summary>
        protected virtual int RoutingSlotLimit()
        {
            return 9;
        }

        public int RoutingSlotsUsed
        {
            get { return (int)this[PROP_ROUTING_SLOTS_USED]; }
            // Stores the count, then recolors the title bar. With the default limit of 9, a value
            // of 10 turns the title red (255, 51, 51), and 9 or less restores the node's normal
            // title color.
            set
            {
                this[PROP_ROUTING_SLOTS_USED] = value;
                var maxRoutingSlots = RoutingSlotLimit();
                var color = value > maxRoutingSlots ? Color.FromArgb(255, 51, 51) : NodeInfo.TitleInfo.BackColor;
                Title.BackgroundColor = color;
            }
        }

        /// <summary>
        /// Delegates to the expansion card manager and returns false when the node has none.
        /// </summary>
        public bool SetCompositeFormLocation(IONode block, int x, int y)
        {
            if (expansionCardManager != null)
            {
                return expansionCardManager.SetCompositeFormLocation(block, x, y);
            }

            return false;
        }

        /// <summary>
        /// Recomputes useMinimumRate as a side effect. When an expansion card manager exists, its
        /// open-composite-form flag replaces the node's own flag. The slow rate is allowed only
        /// when no composite forms and no limiter forms are open.
        /// </summary>
        public bool CanUseSlowestRate()
        {
            bool hasCompositeForm = anyCompositeFormsOpen;

            if (expansionCardManager != null)
            {
                hasCompositeForm = expansionCardManager.AnyCompositeFormsOpen;
            }

            useMinimumRate = !hasCompositeForm && !anyLimiterFormsOpen;
            return useMinimumRate;
        }

        /// <summary>
        /// Moves level metering between the normal and the slowest interval. A true hint restores
        /// the normal interval, but only if the slow rate is active. Otherwise it slows down only
        /// when nothing needs live meters: no composite forms open on the manager or the node, no
        /// limiter forms open, and the level monitor has no monitor modules.
        /// </summary>
        public void ConsiderRateChange(bool hintResetToNormal)
        {
            // Without a level monitor there is no interval to change.
            if (_levelMonitor == null)
            {
                return;
            }

            if (hintResetToNormal)
            {
                if (useMinimumRate)
                {
                    useMinimumRate = false;
                    _levelMonitor.ResetMeterInterval();
                }
                return;
            }

            if (useMinimumRate)
            {
                //Already running slow rate
                return;
            }

            if (expansionCardManager != null &&
                    expansionCardManager.AnyCompositeFormsOpen)
            {
                return;
            }

            if (anyCompositeFormsOpen)
            {
                return;
            }

            if (anyLimiterFormsOpen)
            {
                return;
            }

            if (_levelMonitor.ContainsMonitorModules())
            {
                return;
            }

            // The flag is set before the interval changes, so a later true hint knows to reset the
            // interval.
            useMinimumRate = true;
            _levelMonitor.MaximizeMeterInterval();
        }

        public bool AnyCompositeFormsOpen
        {
            get { return anyCompositeFormsOpen; }

            // Acts only on a real change. The new value is passed as the hint, so opening a form
            // (true) restores the normal meter rate and closing one (false) lets
            // ConsiderRateChange decide whether to slow it.
            set
            {
                if (anyCompositeFormsOpen == value)
                {
                    return;
                }
                anyCompositeFormsOpen = value;
                ConsiderRateChange(anyCompositeFormsOpen);
            }
        }

        /// <summary>
        /// Dumps composite form state and logs the combined open flag at debug level.
        /// </summary>
        public void debugFormState()
        {
            dumpCompositeFormState();
            ApplicationLog.Debug(string.Format("Any composite forms not NULL: {0}", AnyCompositeFormsOpen));
        }

        /// <summary>
        /// Reports a form as "Null", "Is Disposed" or "Open", checked in that order.
        /// </summary>
        protected string formStatus(Form form)
        {
            if (form == null)
            {
                return "Null";
            }

            if (form.IsDisposed)
            {
                return "Is Disposed";
            }

            return "Open";
        }

        /// <summary>
        /// Add all the speaker info that is referenced by a limiter module)
        /// When the netlist is serialized, each info object will be serialized
        /// </summary>
        /// <param name="info">Preset that is referenced</param>
        public void AddUsedSpeakerInfo(SpeakerInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Duplicates are skipped, so each speaker info appears once in the [SpeakerEQ]
            // section.
            if (usedSpeakerInfoList.Contains(info))
            {
                return;
            }
            usedSpeakerInfoList.Add(info);
        }

        /// <summary>
        /// Maps a patch target string to a check on this node's device kind. Unknown strings never
        /// match.
        /// </summary>
        private bool MatchesPatchType(string patchType)
        {
            switch (patchType)
            {
                case EX440C_PATCH_TYPE:
                    return this is Ex440c;
                case INFERNO_PATCH_TYPE:
                    return IsInferno();
                case REDLINE_PATCH_TYPE:
                    return IsRedline();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Looks up the NetListPatchAttribute entries on the given enum value's field and takes the
        /// first one whose target device matches this node and whose slot rule accepts i. With no
        /// match, it returns false with an empty patch and zero slots. Otherwise the fragment is
        /// formatted with i and the attribute's slot count is reported.
        /// </summary>
        public bool GetPatch(Enum en, int i, out string patch, out int slotsUsed)
        {
            //NOTE: Attributes are always in ordinal order, that's why FirstOrDefault can work.
            //If it wasn't ordered we would need to use Where & OrderBy to get the most complex attribute
            NetListPatchAttribute att = (en.GetType().GetField(en.ToString()).GetCustomAttributes(typeof(NetListPatchAttribute), true).OfType<NetListPatchAttribute>().
                Where(x => MatchesPatchType(x.TargetDevice) && x.SlotsMatch(i)).FirstOrDefault());
            if (att == null)
            {
                patch = string.Empty;
                slotsUsed = 0;
                return false;
            }
            // A newline goes before every patch after the first, so successive patches land on
            // separate lines. For example, i = 2 with fragment "P{0}" gives a newline followed by
            // "P2", and i = 1 gives "P1" alone.
            patch = (1 < i ? Environment.NewLine : string.Empty) + string.Format(att.Fragment, i);
            slotsUsed = att.SlotsUsed;
            return true;
        }

        /// <summary>
        /// Create master speaker info array
        /// </summary>
        /// <returns></returns>
        private SpeakerInfo[] GetUsedSpeakerInfo()
        {
            if (usedSpeakerInfoList == null)
            {
                // This might get called upon project deserialization.
                // Then this object is null and has not been created.
                return new SpeakerInfo[] { };
            }
            return usedSpeakerInfoList.ToArray();
        }

        /// <summary>
        /// Clears the used speaker info list. This list gets populated during the netlist serializing
        /// and it is used in the Project file annotation. We need to clear it before
        /// serializing the netlist in case anything else got used.
        /// </summary>
        private void ClearUsedSpeakerInfo()
        {
            if (usedSpeakerInfoList == null)
            {
                // This might get called upon project deserialization.
                // Then this object is null and has not been created.
                return;
            }
            usedSpeakerInfoList.Clear();
        }

        //Begin public menu handlers
        protected void OnShowNetList(object sender, EventArgs asrs)
        {
            // Netlist IDs are pushed first so the NetlistID getter does not hit its -1 default
            // during serialization. The full netlist is then shown in a debug window titled with
            // the node's label.
            GatewayManager.Instance.PushNetlistIDs();
            var view = new DebugWindow();
            view.Text += " [\"" + LabelString + "\"]";
            view.DebugString = SerializeNetList(Properties);
            view.Show();
        }

        protected void OnShowProgramming(object sender, EventArgs asrs)
        {
            // Runs the same device-under-test setup that SerializeNetList uses before serializing
            // programming, except for PopulateDeviceCc16Lists. The programming report is shown,
            // and the parameter-set list it fills is discarded.
            GatewayManager.Instance.PushNetlistIDs();
            IDEForm.Instance.ResetDeviceUnderTest(this);
            IDEForm.Instance.PopulatePsetCcLists();
            IDEForm.Instance.PopulatePsetCcListDutInSnapshotProgramming(this);
            var view = new DebugWindow();
            view.Text += " [\"" + LabelString + "\"]";
            List<ParameterSet> deadParameterSets = new List<ParameterSet>();
            view.DebugString = SerializeProgramming(deadParameterSets);
            view.Show();
        }

        /// <summary>
        /// These three log getters ask the IDE form to fetch the named log for this node.
        /// </summary>
        public string GetDebugLog()
        {
            return IDEForm.Instance.ReceiveDebugLog(this);
        }

        public string GetSystemLog()
        {
            return IDEForm.Instance.ReceiveSystemLog(this);
        }

        public string GetSerialLog()
        {
            return IDEForm.Instance.ReceiveSerialLog(this);
        }

        /// <summary>
        /// Only Gonzo nodes supply an alarm log; for any other node, the window opens empty.
        /// </summary>
        protected void OnShowAlarmLog(object sender, EventArgs asrs)
        {
            var view = new DebugWindow();
            view.Text += " [\"" + LabelString + "\"]";
            var cobra = this as Gonzo;
            if (cobra != null)
            {
                view.DebugString = cobra.GetAlarmLog();
            }
            view.Show();
        }

        /// <summary>
        /// When an override returns false, SerializeNetList writes the programming sections as
        /// empty headers.
        /// </summary>
        protected virtual bool WriteNetlistProgramming()
        {
            return true;
        }

        /// <summary>
        /// These four helpers report whether any attached orphaned CC16 includes the given object
        /// in its basic programming; they return false when the list is empty.
        /// </summary>
        private bool AttachedCc16ProgrammingIncludesPSet(ParameterSet pset)
        {
            return attachedOrphanedCC16s.Any(cc16 => cc16.BasicProgrammingIncludesParamSet(pset));
        }

        private bool AttachedCc16ProgrammingIncludesGroup(Group group)
        {
            return attachedOrphanedCC16s.Any(cc16 => cc16.BasicProgrammingIncludesGroup(group));
        }

        private bool AttachedCc16ProgrammingIncludesDuplo(Duplo duplo)
        {
            return attachedOrphanedCC16s.Any(cc16 => cc16.BasicProgrammingIncludesDuplo(duplo));
        }

        private bool AttachedCc16ProgrammingIncludesCcxd(Ccxd ccxd)
        {
            return attachedOrphanedCC16s.Any(cc16 => cc16.BasicProgrammingIncludesCcxd(ccxd));
        }

        /// <summary>
        /// Builds the default Dante soip map labels for the given card type
        /// </summary>
        /// <param name="card_type"></param>
        /// <returns></returns>
        public static InputOutputLabels MakeDefaultDanteSoipLabels(IOCardType card_type)
        {
            // Each default stream carries 8 channels, so label counts are stream counts times 8,
            // numbered from 1. For example, two input streams with tag "D" give "D-Input 1"
            // through "D-Input 16".
            string inputTag = ExpansionCardFactory.Instance.DefaultNetlistLabel(PortAlign.LEFT, card_type).Trim();
            string outputTag = ExpansionCardFactory.Instance.DefaultNetlistLabel(PortAlign.RIGHT, card_type).Trim();
            var inputStreamCount = ExpansionCardFactory.Instance.GetDefaultStreamCount(PortAlign.LEFT, card_type) * 8;
            var outputStreamCount = ExpansionCardFactory.Instance.GetDefaultStreamCount(PortAlign.RIGHT, card_type) * 8;
            var labels = new InputOutputLabels(inputStreamCount, outputStreamCount);
            for (var i = 0; i < inputStreamCount; i++)
            {
                labels.InputLabels[i] = string.Format("{0}-Input {1}", inputTag, i + 1);
            }
            for (var i = 0; i < outputStreamCount; i++)
            {
                labels.OutputLabels[i] = string.Format("{0}-Output {1}", outputTag, i + 1);
            }
            return labels;
        }

        /// <summary>
        /// Null by default; only subclasses with SoIP slots return labels.
        /// </summary>
        public virtual InputOutputLabels GetSoipSlotLabels(int slotIndex)
        {
            return null;
        }

        /// <summary>
        /// Returns any LogicNodes in the comp that meat the following criteria:
        ///     They are not disabled
        ///     They have an outgoing link. 
        /// </summary>
        /// <returns></returns>
        private IEnumerable<RoutableLogicNode> GetLogicSrcNodes()
        {
            // A node counts as linked when any link exists on any of its bottom ports. The query
            // is lazy and is evaluated when the caller enumerates it.
            return this.GetAbstractNodes<RoutableLogicNode>().Where(x => (!x.IsLogicDisabled &&
                x.GetBottomPorts().SelectMany(y => y.Links).FirstOrDefault() != null));
        }

        /// <summary>
        /// Serialize to Xml format. 
        /// <AllScripts>
        ///     <LuaScript Name="234.lua" ExecutionType="terminates" MinimumServiceTime="100">
        ///        <script><![CDATA[
        ///         ...paste the lua script you see in logic view here...
        ///        ]]></script>
        ///     </LuaScript>
        /// </AllScripts>
        /// </summary>
        /// <returns></returns>
        private string SerializeNetListForXml()
        {
            // Regenerates each logic node's Lua script before reading MainScript, so the output
            // matches the current logic graph. Each script is named by the node's netlist ID and
            // placed inside a CDATA block as is.
            var results = new StringBuilder();

            results.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            results.AppendLine("<AllScripts>");

            var nodes = CompositeView.GraphDoc.GetNodes(typeof(LogicNode));
            foreach (LogicNode node in nodes)
            {
                // Null entries from the graph's node array are skipped.
                if (node == null)
                {
                    continue;
                }
                node.GenerateLuaScript();

                var script = node.MainScript;

                results.AppendLine(String.Format("<LuaScript Name=\"{0}.lua\" ExecutionType=\"terminates\" MinimumServiceTime=\"100\">", node.GetNetListID()));
                results.AppendLine("<script><![CDATA[");
                results.AppendLine(script);
                results.AppendLine("]]> </script>");
                results.AppendLine("</LuaScript>");
            }

            results.AppendLine("</AllScripts>");
            return results.ToString();
        }

        /// <summary>
        /// Expects lines of the form "{n,address}" and returns n from the first line whose address
        /// equals the given address. If no line matches, it returns the line count instead. For
        /// example, "{1,a}\n{2,b}" searched for b gives 2.
        /// </summary>
        private static int GetIndexInTable(string addressTable, string ipAddress)
        {
            // ix counts lines read, which gives the no-match return value.
            var ix = 0;
            var lines = addressTable.Split('\n');
            foreach (var line in lines)
            {
                ix++;
                var parts = line.Split(',');
                if (parts.Length > 1 && parts[1].Trim().TrimEnd('}', ';').Trim() == ipAddress)
                {
                    // int.Parse throws if the text before the comma is not a number. Inside
                    // SerializeNetList, that exception is caught and the whole netlist becomes
                    // empty.
                    return int.Parse(parts[0].Replace("{", ""));
                }
            }
            return ix;
        }

        /// <summary>
        /// Writes the IO card section and then the GPIO card section, each only when it is not
        /// empty. Any exception is logged and gives an empty string.
        /// </summary>
        private string SerializeNetListForCards()
        {
            StringWriter writer = null;
            try
            {
                writer = new StringWriter(new StringBuilder());
                string str = SerializeNetListForIOCard();
                if (str.Length > 0)
                {
                    writer.WriteLine(str);
                }
                str = SerializeNetListForGPIOCard();
                if (str.Length > 0)
                {
                    writer.WriteLine(str);
                }
                return writer.ToString();
            }
            catch (Exception exception)
            {
                ApplicationLog.Error(exception);
                return "";
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Builds a human-readable report: a header, the per-kind programming sections, then index
        /// summaries for parameter sets, groups and timers. The list passed in goes to
        /// SerializeProgrammingForTimers. In SerializeNetList, that same list is later handed to
        /// SerializeNetListForParameterSets.
        /// </summary>
        public string SerializeProgramming(List<ParameterSet> parameterSetsReferencedByTimers)
        {
            string retVal = "Programming for " + LabelString + ": " + IPAddress + "\r\n";
            retVal+= "~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n";
            retVal += SerializeProgrammingForParameterSets();
            retVal += SerializeProgrammingForGroups();
            retVal += SerializeProgrammingForTimers(parameterSetsReferencedByTimers);
            retVal += SerializeProgrammingForCC64s();
            retVal+= SerializeProgrammingForCC16s();

            // The programming object lists are created only when both PSetList and GroupList are
            // still null. Each summary below is skipped when its list is null or empty.
            if ((PSetList == null) && (GroupList == null))
            {
                CreateProgrammingObjectLists();
            }

            if ((PSetList != null) && (PSetList.Count > 0))
            {
                retVal += "\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n";
                retVal += "\r\nExecutive Summary for PSets:\r\n";
                foreach (ParameterSet pset in PSetList)
                {
                    retVal+= "  pset [" + pset.Index + "]\r\n";
                }
            }

            if ((GroupList != null) && (GroupList.Count > 0))
            {
                retVal += "\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n";
                retVal += "\r\nExecutive Summary for Groups:\r\n";
                foreach (Group group in GroupList)
                {
                    retVal += "  group [" + group.Index + "]\r\n";
                }
            }

            if ((TimerList != null) && (TimerList.Count > 0))
            {
                retVal += "\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n";
                retVal += "\r\nExecutive Summary for Timers:\r\n";
                foreach (Timer timer in TimerList)
                {
                    retVal += "  timer [" + timer.Index + "]\r\n";
                }
            }

            return retVal;
        }

        /// <summary>
        /// Emits the sections in this order: CARDS, optional OUTPUT_CONFIGURATION and ENDPOINT,
        /// MODULE, CONNECTION, PARAMSET, GROUP, PSL unless ESP00, TRIGGER, ACTION, LINKTABLE,
        /// CREATOR, MISC, TECHNIC, DUPLO, SpeakerEQ, IP_ADDRESS_TABLE, optional XML, LOGICSRCINIT
        /// and PreprocessedInfo. Any exception is logged and an empty string is returned.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // Cleared first, so [SpeakerEQ] lists only speaker infos added after this point in the
            // current serialization.
            ClearUsedSpeakerInfo();
            StringWriter writer = null;
            try
            {
                writer = new StringWriter(new StringBuilder());
                writer.WriteLine("[CARDS]");
                writer.WriteLine(SerializeNetListForCards());
                if (UsesOutputConfig())
                {
                    writer.WriteLine("[OUTPUT_CONFIGURATION]");
                    writer.WriteLine(SerializeNetListForOutputConfiguration());
                    writer.WriteLine();
                }

                // Endpoints are written only for InfernoEsp or Redline devices, and only when the
                // Dante network manager knows at least one smart node.
                if (this is InfernoEsp || IsRedline())
                {
                    if (DanteNetworkManager.Instance.AllSmartNodes.Count > 0)
                    {
                        writer.WriteLine("[ENDPOINT]");
                        writer.WriteLine(SerializeNetListForEndpoints());
                    }
                }

                writer.WriteLine("[MODULE]");

                // Summit D and PowerShareX models get the optimized module writer without names;
                // all others get the standard writer.
                INetListModuleOutput outputGenerator;
                //Summit only models
                if (IsSummitD || IsPowerShareX)
                {
                    outputGenerator = new NetListModuleOutputOptimized_NoNames();
                }
                else
                {
                    outputGenerator = new NetListModuleOutputStandard();
                }

                writer.WriteLine(SerializeNetListForModules(outputGenerator));

                writer.WriteLine("[CONNECTION]");
                writer.WriteLine(SerializeNetListForConnections());
                bool writeProgramming = WriteNetlistProgramming();
                // Without programming, the same section headers are still written with empty
                // bodies, so the section layout stays the same.
                if (!writeProgramming)
                {
                    writer.WriteLine("[PARAMSET]");
                    writer.WriteLine();
                    writer.WriteLine("[GROUP]");
                    writer.WriteLine();
                    if (!IsESP00())
                    {
                        writer.WriteLine("[PSL]");
                        writer.WriteLine();
                    }
                    writer.WriteLine("[TRIGGER]");
                    writer.WriteLine("[ACTION]");
                    writer.WriteLine("[LINKTABLE]");
                }
                else
                {
                    // Make this device the DeviceUnderTest before serializing its programming.
                    // Only one DeviceUnderTest is active at any given point in time.
                    IDEForm.Instance.ResetDeviceUnderTest(this);

                    // SerializeProgramming needs correct psetCcList[] and 
                    // psetCcListDutInSnapshotProgramming values, so populate them first.
                    IDEForm.Instance.PopulatePsetCcLists();
                    IDEForm.Instance.PopulatePsetCcListDutInSnapshotProgramming(this);
                    // Unlike OnShowProgramming, this path also fills the per-device CC16 lists
                    // before serializing.
                    IDEForm.Instance.PopulateDeviceCc16Lists();
                    List<ParameterSet> deadParameterSets = new List<ParameterSet>();
                    // The report text is discarded. The call runs for what it puts into
                    // deadParameterSets and the programming lists, which the next sections read.
                    SerializeProgramming(deadParameterSets);

                    writer.WriteLine("[PARAMSET]");
                    writer.WriteLine(SerializeNetListForParameterSets(deadParameterSets));
                    writer.WriteLine("[GROUP]");
                    writer.WriteLine(SerializeNetListForGroups());
                    if (!IsESP00())
                    {
                        writer.WriteLine("[PSL]");
                        writer.WriteLine();
                    }

                    string[] triggerActionLinktable;
                    string[] paramsetBlock = { "", "", "" };
                    
                    // Each project parameter set returns three strings: trigger, action and
                    // link-table text for this device. They are concatenated per kind in project
                    // order.
                    foreach (ParameterSet peasSet in IDEForm.Instance.ProjectParamSets)
                    {
                        triggerActionLinktable = peasSet.SerializeNetListTriggerActionLinktable(this);
                        if (triggerActionLinktable[0].Length > 0)
                            paramsetBlock[0] += triggerActionLinktable[0];
                        if (triggerActionLinktable[1].Length > 0)
                            paramsetBlock[1] += triggerActionLinktable[1];
                        if (triggerActionLinktable[2].Length > 0)
                            paramsetBlock[2] += triggerActionLinktable[2];
                    }

                    // Loop through all network nodes and collect all combined faders items for LinkTable
                    // We are specifing these fader items a LinkIndexSub=9999
                    string[] combinedFaderBlock = { "", "", "" };
                    
                    // Combined-fader entries come from every network node in the project (argument
                    // -1), all under link sub-index 9999. Entries from this node's Technic and
                    // Duplo objects follow.
                    foreach (var networkNode in IDEForm.Instance.GetAbstractNodes<NetworkNode>(-1))
                    {
                        triggerActionLinktable = networkNode.SerializeNetListTriggerActionLinktable(this, 9999);
                        if (triggerActionLinktable[0].Length > 0)
                            combinedFaderBlock[0] += triggerActionLinktable[0];
                        if (triggerActionLinktable[1].Length > 0)
                            combinedFaderBlock[1] += triggerActionLinktable[1];
                        if (triggerActionLinktable[2].Length > 0)
                            combinedFaderBlock[2] += triggerActionLinktable[2];
                    }

                    triggerActionLinktable = SerializeNetListTriggerActionLinktableForTechnic(this, 9999);
                    if (triggerActionLinktable[0].Length > 0)
                        combinedFaderBlock[0] += triggerActionLinktable[0];
                    if (triggerActionLinktable[1].Length > 0)
                        combinedFaderBlock[1] += triggerActionLinktable[1];
                    if (triggerActionLinktable[2].Length > 0)
                        combinedFaderBlock[2] += triggerActionLinktable[2];

                    triggerActionLinktable = SerializeNetListTriggerActionLinktableForDuplo(this, 9999);
                    if (triggerActionLinktable[0].Length > 0)
                        combinedFaderBlock[0] += triggerActionLinktable[0];
                    if (triggerActionLinktable[1].Length > 0)
                        combinedFaderBlock[1] += triggerActionLinktable[1];
                    if (triggerActionLinktable[2].Length > 0)
                        combinedFaderBlock[2] += triggerActionLinktable[2];

                    // Within each of the three sections, parameter-set text comes before
                    // combined-fader text, and empty parts are skipped.
                    writer.WriteLine("[TRIGGER]");
                    if (paramsetBlock[0].Length > 0)
                        writer.WriteLine(paramsetBlock[0]);
                    if (combinedFaderBlock[0].Length > 0)
                        writer.WriteLine(combinedFaderBlock[0]);

                    writer.WriteLine("[ACTION]");
                    if (paramsetBlock[1].Length > 0)
                        writer.WriteLine(paramsetBlock[1]);
                    if (combinedFaderBlock[1].Length > 0)
                        writer.WriteLine(combinedFaderBlock[1]);

                    writer.WriteLine("[LINKTABLE]");
                    if (paramsetBlock[2].Length > 0)
                        writer.WriteLine(paramsetBlock[2]);
                    // The "(LINKSUB9999,O)" header goes out only when combined-fader link entries
                    // exist, ahead of the entries that use sub-index 9999.
                    if (combinedFaderBlock[2].Length > 0)
                    {
                        writer.WriteLine("(LINKSUB9999,O)");
                        writer.WriteLine(combinedFaderBlock[2]);
                    }
                }

                writer.WriteLine("[CREATOR]");
                writer.WriteLine(SerializeNetListForCreator());
                writer.WriteLine("[MISC]");
                string addressTable = string.Empty;
                var overrideIpTable = OverrideIPTable();
                if (overrideIpTable)
                {
                    addressTable = ReceiveIPAddressTable();
                    NetlistID = GetIndexInTable(addressTable, IPAddress);
                }
                // A device that does not use an IP address always gets SELF_ID=1.
                if (!UsesIpAddress())
                {
                    writer.WriteLine("SELF_ID=" + 1 + ";");
                }
                else
                {
                    writer.WriteLine("SELF_ID=" + NetlistID + ";");
                }
                // The project password is written when it is not empty; otherwise the fixed
                // default string below is written.
                string appPass = IDEForm.Instance.ProjectInformation.Password;
                if (IDEForm.Instance.ProjectInformation.Password.Length > 0)
                {
                    writer.WriteLine("PASSWORD=" + appPass + ";");
                }
                else
                {
                    writer.WriteLine("PASSWORD=d4703f297aedf447c7dd85db46a3d075;");
                }
                writer.WriteLine(SerializeNetListForMisc());
                // As with the programming sections, TECHNIC and DUPLO become empty headers when
                // programming is off.
                if (writeProgramming)
                {
                    writer.WriteLine("[TECHNIC]");
                    writer.WriteLine(SerializeNetListForTechnic());
                    writer.WriteLine("[DUPLO]");

                    //Only Call This once, the Entire Block is Handled In the Function Below
                    writer.WriteLine(SerializeNetListForDuplo());
                }
                else
                {
                    writer.WriteLine("[TECHNIC]");
                    writer.WriteLine();
                    writer.WriteLine("[DUPLO]");
                    writer.WriteLine();
                }
                writer.WriteLine("[SpeakerEQ]");
                // Writes the speaker infos gathered since ClearUsedSpeakerInfo ran at the start.
                writer.WriteLine(SerializeNetListForSpeakerEq(GetUsedSpeakerInfo()));

                writer.WriteLine("[IP_ADDRESS_TABLE]");
                if (!UsesIpAddress())
                {
                    // Non-IP devices get a single fixed table entry, chosen by whether TypeNumber
                    // is 0.
                    if (TypeNumber == 0)
                    {
                        writer.WriteLine("{1,192.168.0.80};");
                    }
                    else
                    {
                        writer.WriteLine("{1,192.168.0.40};");
                    }
                }
                else
                {
                    // The table fetched for the override is reused; otherwise GatewayManager
                    // builds it for this node.
                    if (!overrideIpTable)
                    {
                        addressTable = GatewayManager.Instance.SerializeNetList(this);
                    }

                    writer.WriteLine(addressTable);
                }
                if (IsPowerShareX)
                {
                    // PowerShareX nodes are cast to Gonzo to append their own address-table lines.
                    var pwrShareXNode = this as Gonzo;
                    writer.WriteLine(pwrShareXNode.SerializeNetListForIpAddressTable());
                }
                writer.WriteLine();

                // The XML scripts section appears only when the graph contains logic nodes.
                if (CompositeView.GraphDoc.GetNodes(typeof (LogicNode)).Length > 0)
                {
                    writer.WriteLine("[XML]");
                    writer.WriteLine(SerializeNetListForXml());
                }

                // The LOGICSRCINIT header is written only when at least one linked, enabled logic
                // node gives non-empty init text.
                var logicSrcNodes = GetLogicSrcNodes().ToList();
                if (logicSrcNodes.Count > 0)
                {
                    var logicSrcInitBlockBuilder = new StringBuilder();
                    var logicSrcBlockLineAdded = false;
                    foreach (var node in logicSrcNodes)
                    {
                        var srcInit = node.GetAllSrcInits(9999).Trim();
                        if (!string.IsNullOrEmpty(srcInit))
                        {
                            logicSrcInitBlockBuilder.AppendLine(srcInit);
                            logicSrcBlockLineAdded = true;
                        }
                    }
                    if (logicSrcBlockLineAdded)
                    {
                        writer.WriteLine("[LOGICSRCINIT]");
                        writer.WriteLine(logicSrcInitBlockBuilder.ToString());
                    }
                }



                //see if this device can preprocessed info.  If it can, add a preprocessed info block 
                string info;
                // The device receives everything written so far, so the preprocessed block is
                // derived from the rest of the netlist and is appended after it.
                if (GetPreprocessedInfo(writer.ToString(), out info))
                {
                    writer.WriteLine("[PreprocessedInfo]");
                    writer.WriteLine(info);                            
                }

                // The validated text, not the raw writer output, is what callers receive.
                return NetlistValidation.Validate(writer.ToString());
            }
            catch (Exception exception)
            {
                ApplicationLog.Error(exception);
                return "";
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// This is used for devices that have processed info in the netlist.  It generates the proper
        /// blocks.  For safetys sake, the core of the netlist is passed in.
        /// It returns true when the device has preprocessed info that has to be printed.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual bool GetPreprocessedInfo(string core_netlist, out string info)
        {
            info = string.Empty;
            return false;
        }
    }
}
