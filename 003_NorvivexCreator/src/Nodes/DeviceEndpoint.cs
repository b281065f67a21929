/*
 * Mirrors a paired SmartNode through a hidden logic node, keeping named CreatorProperties in step
 * in both directions and converting them to and from the netlist text exchanged with the DSP.
 * GetNetListNodeName turns TypeNumber into a node name; that name picks which property group
 * UpdateCousinWithProperties syncs and which layout DeserializeNetList parses. SerializeNetList
 * picks its layout from the cousin's TitleString, then feeds the string it built back through
 * DeserializeNetList before adding the key prefix. SerializeNetListTriggerActionLink turns digital
 * trigger properties into trigger, action and link-table entries. A cousin that implements
 * ISerializeForDeviceEndpoint takes over value conversion and the netlist ID, and the sync and
 * serialize paths depend on SmartNodeEquivalent having been set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Norvivex.Creator.Properties;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using static Norvivex.Creator.Net.Dante.DanteEnums;
using Norvivex.Creator.Net.Dante.Views;
using Norvivex.Creator.Net.Dante.Viewmodels;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// class to encapsulate the behavior of a device endpoint node
    /// </summary>
    public sealed class DeviceEndpoint : LogicModuleNode, IPanelValidator, DeviceEndpointGpo.IGPOWatcher
    {
        /// <summary>
        /// Property keys looked up with TryGetProperty on both this node and the cousin.
        /// SyncPropertyValues pairs properties only by identical name, so both sides must use the
        /// same key. Per-channel keys get a 1-based channel suffix, so channel 2's gain is
        /// "inputGain2".
        /// </summary>
        public const string PropInputGain = "inputGain";
        public const string PropPhantomPower = "phantomPwr";
        public const string PropInputSource2 = "inputSource2";
        public const string PropOutputGain = "outputGain";
        public const string PropControlIpAddress = "controlIpAddress";
        public const string PropDeviceMute = "deviceMute";
        // Shure properties
        public const string PropShurePreset = "preset";
        /// <summary>
        /// LED colour and flash settings are appended in this order after preset and mute in the
        /// _Shure record. DeserializeNetList reads them back from comma positions 3 to 6 of that
        /// record, so the write order and the read order must stay the same.
        /// </summary>
        public const string PropLedMuteColor = "ledMuteColor";
        public const string PropLedUnmuteColor = "ledUnmuteColor";
        public const string PropLedMuteFlash = "ledMuteFlashing";
        public const string PropLedUnmuteFlash = "ledUnmuteFlashing";

        // Atnd properties
        public const string PropSignalLevel = "signalLevel";
        /// <summary>
        /// Bounds every per-channel loop in the sync, serialize and deserialize helpers. Each
        /// DeserializeNetList branch that carries a channel count overwrites it from the parsed
        /// text before looping.
        /// </summary>
        public const string PropChannelCount = "channelCount";
        /// <summary>
        /// Holds a DanteMic.DanteMicGainType, written to the netlist by SerializeAtndGain and read
        /// back by DeserializeAtndGain.
        /// </summary>
        public const string PropDeviceGain = "gain";
        public const string PropLowCut = "lowCut";
        /// <summary>
        /// In the _Atnd layout these are single device-level flags. The MXWAPTNodeName layout
        /// instead appends a channel number, so it reads keys like "redLed2".
        /// </summary>
        public const string PropGreenLed = "greenLed";
        public const string PropRedLed = "redLed";
        // BMW properties
        public const string PropSubscriptionInfo = "storedSubs";
        /// <summary>
        /// Both subscription properties hold comma-separated integers, which StoredTxSubsList and
        /// StoredRxSubsList parse.
        /// </summary>
        public const string PropSubscriptionInfoRx = "storedSubsRx";
        /// <summary>
        /// A value below 1 means no beam preset. IsValid rejects that case, and SerializeNetList
        /// writes DefaultPresetFwValue in its place.
        /// </summary>
        public const string PropBmwPreset = "currentPreset";
        public const string PropBmwStandby = "standbyState";
        public const string PropBmwStandbyDelay = "standbyDelay";
        /// <summary>
        /// Written quoted as the first field of the BmwNodeName and EX-UC records. UpdateCousin_Bmw
        /// copies it only from the cousin into this node, never the other way.
        /// </summary>
        public const string PropDanteIpAddress = "ipAddress";

        // BMW Class-D netlist names
        private const string BmwNodeName = "MSA";

        // MXWAPT Class-D netlist names
        private const string MXWAPTNodeName = "SHUREMICMXW";

        // ULXD4 Class-D netlist names
        private const string ULXD4NodeName = "SHUREMICULXD";

        // EX-UC Class-D netlist names
        private const string EXUCNodeName = "EXUC";

        // BMW Standby behavior
        private const int BmwStandbyNow = 30000;
        /// <summary>
        /// The two wire values for the standby flag: true is written as BmwStandbyNow (30000) and
        /// false as BmwStandbyWake (31000). On read, only an exact 30000 gives true, so 31000, any
        /// other number or unparsable text all read as false.
        /// </summary>
        private const int BmwStandbyWake = 31000;

        // BMW beam preset defaults
        private const int DefaultPresetFwValue = 99;
        /// <summary>
        /// The wire value 99 and the property value -1 stand for the same "no preset" state.
        /// Serializing turns any preset below 1 into 99, and deserializing turns 99 back into -1,
        /// so a stored 0 returns as -1 after a round trip.
        /// </summary>
        private const int DefaultPresetCsdValue = -1;

        /// <summary>
        /// One-shot 500 ms timer started from smartNodeCousin_PropertyValueChanged. When it
        /// elapses, UpdateCousinGain_Shure copies the per-channel input gains from the cousin into
        /// this node.
        /// </summary>
        private System.Timers.Timer gainPropertyTimer;

        /// <summary>
        /// Routing window
        /// </summary>
        private DanteOfflineSelection drs;

        /// <summary>
        /// the digital streams on this endpoint
        /// </summary>
        private DigitalStream imbeddedDanteRx;
        /// <summary>
        /// Label changes on either stream are routed through dar_LabelValueChanged into this node's
        /// LabelString.
        /// </summary>
        private DigitalStream imbeddedDanteTx;

        /// <summary>
        /// the smart device matching this endpoint
        /// </summary>
        private SmartNode smartNodeCousin;

        /// <summary>
        /// Is this device endpoint SO IP Addressable?
        /// </summary>
        public override bool IsSoIPAddressable
        {
            // Fixed to false for every endpoint of this type, whatever TypeNumber holds.
            get
            {
                return false;
            }
        }
        /// <summary>
        /// IP Address of device this endpoint refers to
        /// </summary>
        public string ControlIpAddress
        {
            get
            {
                // Reads the value with Convert.ToString. When the device type defines no such
                // property, the result is an empty string.
                CreatorProperty prop;
                if (TryGetProperty(PropControlIpAddress, out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            set
            {
                // If the property is not defined, the assignment is silently dropped. The
                // ControlIpAddress writes in DeserializeNetList therefore have no effect on types
                // without it.
                CreatorProperty prop;
                if (TryGetProperty(PropControlIpAddress, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// mute the device if true
        /// </summary>
        public bool DeviceMute
        {
            get
            {
                CreatorProperty prop;
                // The short-circuit makes a missing property read as false. A null value also
                // reads as false, because Convert.ToBoolean(null) returns false.
                return TryGetProperty(PropDeviceMute, out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropDeviceMute, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        public bool LedState
        {
            get
            {
                CreatorProperty prop;
                // The literal "ledState" must match the key used in UpdateCousin_Shure,
                // SerializeNetList and DeserializeNetList, since no constant ties these together.
                return TryGetProperty("ledState", out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty("ledState", out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Returns 0 when the property is missing. SerializeNetList appends this number directly as
        /// field 1 of the _Shure record, without passing it through
        /// SerializePropertyValueToNetList.
        /// </summary>
        public int DevicePreset
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropShurePreset, out prop))
                {
                    // Convert.ToInt32 accepts a boxed number or a numeric string. Any other text
                    // throws FormatException here.
                    return Convert.ToInt32(prop.Value);
                }
                return 0;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropShurePreset, out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// SerializeNetList appends this text as-is between commas. DeserializeNetList can only
        /// recover it at the same position if it holds no comma, colon or brace.
        /// </summary>
        public string LedMuteColor
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedMuteColor, out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedMuteColor, out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Sits in the field right after LedMuteColor in the _Shure record, which
        /// DeserializeNetList reads as comma position 4.
        /// </summary>
        public string LedUnmuteColor
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedUnmuteColor, out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedUnmuteColor, out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Read back from comma position 5. Like the colours, it is appended without quoting.
        /// </summary>
        public string LedMuteFlashing
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedMuteFlash, out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedMuteFlash, out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Read back from comma position 6, the last LED field before ledState.
        /// </summary>
        public string LedUnmuteFlashing
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedUnmuteFlash, out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLedUnmuteFlash, out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Uses the literal key "deviceID". It is appended unquoted after the quoted IP in the
        /// wireless records, and DeserializeNetList strips quote and backslash characters when
        /// reading it back.
        /// </summary>
        public string DeviceId
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty("deviceID", out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;

            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty("deviceID", out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// the smart node matching this endpoint
        /// </summary>
        public SmartNode SmartNodeEquivalent
        {
            // Replacing the cousin first detaches all four handlers from the old node, so its
            // events stop reaching this endpoint. The new value is then dereferenced for
            // subscription, so it must not be null.
            get { return smartNodeCousin; }
            set
            {
                if (smartNodeCousin != null)
                {
                    smartNodeCousin.PropertyValueChanged -= new CreatorPropertyEventHandler(smartNodeCousin_PropertyValueChanged);
                    smartNodeCousin.TriggerOn -= new EventHandler(smartNodeCousin_TriggerOn);
                    smartNodeCousin.TriggerOnUp -= new EventHandler(smartNodeCousin_TriggerOnUp);
                    smartNodeCousin.TriggerOff -= new EventHandler(smartNodeCousin_TriggerOff);
                }
                smartNodeCousin = value;
                smartNodeCousin.PropertyValueChanged += new CreatorPropertyEventHandler(smartNodeCousin_PropertyValueChanged);
                smartNodeCousin.TriggerOn += new EventHandler(smartNodeCousin_TriggerOn);
                smartNodeCousin.TriggerOnUp += new EventHandler(smartNodeCousin_TriggerOnUp);
                smartNodeCousin.TriggerOff += new EventHandler(smartNodeCousin_TriggerOff);
                // Pulls values with updateSelf true, so at pairing time the cousin's values
                // overwrite this node's wherever both define the same property.
                UpdateCousinWithProperties(true);
            }
        }

        /// <summary>
        /// channel count
        /// </summary>
        public int ChannelCount
        {
            get
            {
                // Returns 0 when the property is missing, which makes every channel loop run zero
                // times.
                CreatorProperty prop;
                if (TryGetProperty(PropChannelCount, out prop))
                {
                    return Convert.ToInt32(prop.Value);
                }
                return 0;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropChannelCount, out prop))
                {
                    prop.SetValue(value);
                }
            }
        }

        /// <summary>
        /// device low cut filter
        /// </summary>
        public bool DeviceLowCut
        {
            get
            {
                CreatorProperty prop;
                return TryGetProperty(PropLowCut, out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropLowCut, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// device phantom power
        /// </summary>
        public bool DevicePhantomPower
        {
            get
            {
                CreatorProperty prop;
                return TryGetProperty(PropPhantomPower, out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropPhantomPower, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// device green led
        /// </summary>
        public bool DeviceGreenLed
        {
            get
            {
                CreatorProperty prop;
                return TryGetProperty(PropGreenLed, out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropGreenLed, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// device red led
        /// </summary>
        public bool DeviceRedLed
        {
            get
            {
                CreatorProperty prop;
                return TryGetProperty(PropRedLed, out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropRedLed, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// device remote mode
        /// </summary>
        public bool DeviceMode
        {
            get
            {
                CreatorProperty prop;
                return TryGetProperty("remoteMode", out prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty("remoteMode", out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// device gain
        /// </summary>
        public DanteMic.DanteMicGainType DeviceGain
        {
            // A missing property reads as _30dB, the same fallback DeserializeAtndGain uses for
            // unknown text. The stored value must convert with Convert.ToInt32.
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropDeviceGain, out prop))
                {
                    return (DanteMic.DanteMicGainType)Convert.ToInt32(prop.Value);
                }
                return DanteMic.DanteMicGainType._30dB;
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(PropDeviceGain, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// tx subscription
        /// </summary>
        public string StoredTxSubscriptions
        {
            // Empty when the property is missing, which StoredTxSubsList turns into an empty
            // array.
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropSubscriptionInfo, out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            set
            {
                // Only when the property exists: after storing, the owning ESP (if OwnerDSP is
                // one) recounts its used channels, and then DanteNetworkManager is asked to
                // subscribe the device to this endpoint. The order matters because the channel
                // count is refreshed before the subscription request goes out.
                CreatorProperty prop;
                if (TryGetProperty(PropSubscriptionInfo, out prop))
                {
                    prop.Value = value;
                    ESP esp = OwnerDSP as ESP;
                    if (esp != null)
                    {
                        esp.UpdateUsedDanteChannels();
                    }
                    DanteNetworkManager.Instance.SubscribeDeviceToEndpoint(this);
                }
            }
        }

        /// <summary>
        /// rx subscription
        /// </summary>
        public string StoredRxSubscriptions
        {
            get
            {
                CreatorProperty prop;
                if (TryGetProperty(PropSubscriptionInfoRx, out prop))
                {
                    return Convert.ToString(prop.Value);
                }
                return string.Empty;
            }
            set
            {
                // Mirrors the Tx setter, but asks DanteNetworkManager for the opposite direction,
                // SubscribeEndpointToDevice.
                CreatorProperty prop;
                if (TryGetProperty(PropSubscriptionInfoRx, out prop))
                {
                    prop.Value = value;
                    ESP esp = OwnerDSP as ESP;
                    if (esp != null)
                    {
                        esp.UpdateUsedDanteChannels();
                    }
                    DanteNetworkManager.Instance.SubscribeEndpointToDevice(this);
                }
            }
        }

        public int[] StoredTxSubsList
        {
            get
            {
                // Trims, splits on commas, and keeps only tokens that parse as int. For example,
                // "3, 5,,x,7" gives [3,5,7]: " 5" parses because int.TryParse allows surrounding
                // whitespace, while the empty token and "x" are dropped. An empty property gives
                // an empty array.
                string[] items = StoredTxSubscriptions.Trim().Split(',');
                var subs = new List<int>();
                foreach (var itx in items)
                {
                    int result;
                    if (!string.IsNullOrEmpty(itx) && int.TryParse(itx, out result))
                    {
                        subs.Add(result);
                    }
                }
                return subs.ToArray();
            }
        }

        public int[] StoredRxSubsList
        {
            get
            {
                // Same parsing rule as StoredTxSubsList, applied to the Rx subscription string.
                string[] items = StoredRxSubscriptions.Trim().Split(',');
                var subs = new List<int>();
                foreach (var itx in items)
                {
                    int result;
                    if (!string.IsNullOrEmpty(itx) && int.TryParse(itx, out result))
                    {
                        subs.Add(result);
                    }
                }
                return subs.ToArray();
            }
        }

        /// <summary>
        /// the digital stream matching this endpoint
        /// </summary>
        public DigitalStream ImbeddedDanteTx
        {
            // The setter subscribes to the new stream's LabelValueChanged. Assigning null stores
            // null and subscribes nothing.
            get { return imbeddedDanteTx; }
            set
            {
                imbeddedDanteTx = value;
                if (imbeddedDanteTx != null)
                {
                    imbeddedDanteTx.LabelValueChanged += dar_LabelValueChanged;
                }
            }
        }

        /// <summary>
        /// the digital stream matching this endpoint
        /// </summary>
        public DigitalStream ImbeddedDanteRx
        {
            get { return imbeddedDanteRx; }
            set
            {
                imbeddedDanteRx = value;
                if (imbeddedDanteRx != null)
                {
                    imbeddedDanteRx.LabelValueChanged += dar_LabelValueChanged;
                }
            }
        }

        /// <summary>
        /// an endpoint
        /// </summary>
        public DeviceEndpoint()
            : base()
        {
            // Sets the backing field to null through the property, so no label handler is
            // attached. The flags that follow keep the node out of renaming, copying, display and
            // printing, which matches CreateContextMenu throwing.
            ImbeddedDanteTx = null;
            AllowRename = false;
            Copyable = false;
            Visible = false;
            Printable = false;

            // The timer must exist before any cousin event arrives, because
            // smartNodeCousin_PropertyValueChanged only starts it when the field is non-null.
            InitializeGainPropertyTimer();

            // Don't show the DSP tree form button in context menus
            SupportsTreeForm = false;

            // Don't show the Logic Hiding checkbox in context menus
            SupportsLogicHiding = false;
        }

        private void InitializeGainPropertyTimer()
        {
            // A 500 ms one-shot (AutoReset false) whose Elapsed is marshalled through the IDE
            // form. Each call creates a new Timer object and replaces the field.
            gainPropertyTimer = new System.Timers.Timer(500.0);
            gainPropertyTimer.AutoReset = false;
            gainPropertyTimer.SynchronizingObject = IDEForm.Instance;
            gainPropertyTimer.Elapsed += new System.Timers.ElapsedEventHandler(GainPropertyTimer_Elapsed);
        }

        /// <summary>
        /// Checks if the current node configuration is valid for a panel.
        /// </summary>
        /// <param name="targetType">The <see cref="AssignTargetType"/> that the config must support</param>
        /// <param name="errorText">The error text to display if invalid</param>
        /// <returns>True if the node configuration is supported</returns>
        public bool IsValid(AssignTargetType targetType, out string errorText)
        {
            // Only a BmwNodeName endpoint whose currentPreset is below 1 fails. A preset read back
            // as -1 from wire value 99 is rejected, with text naming "parameter set" for
            // AssignTargetType.ParameterSet and "timer" for any other target.
            errorText = "";
            CreatorProperty preset;

            // Special requirements for the Lego MSA12x
            if (GetNetListNodeName() == BmwNodeName && TryGetProperty(PropBmwPreset, out preset) && (int)preset.GetValue() < 1)
            {
                errorText = string.Format("The MSA12X node can't be added to a {0} without a beam preset selected.", targetType == AssignTargetType.ParameterSet ? "parameter set" : "timer");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set the state of a Shure LED segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="state"></param>
        public void SetLedSegmentState(int index, bool state)
        {
            CreatorProperty prop;
            // The index is appended directly to the key, so callers pass 1-based channel numbers:
            // index 2 addresses "ledSegState2".
            if (TryGetProperty(string.Concat("ledSegState", index), out prop))
            {
                prop.SetValue(state);
            }
        }

        /// <summary>
        /// Retrieve the state of a Shure LED segment
        /// </summary>
        /// <param name="index"></param>
        public bool GetLedSegmentState(int index)
        {
            CreatorProperty prop;
            // A missing segment property reads as false, the same value
            // SerializeAnalogNetlistShure writes ("F") when the property is absent.
            return TryGetProperty(string.Concat("ledSegState", index), out prop) && Convert.ToBoolean(prop.Value);
        }

        /// <summary>
        /// On timer, do whatever it is we want to do
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GainPropertyTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // SynchronizingObject marshals Elapsed onto the UI thread of the IDE main form.
            if (gainPropertyTimer != null)
            {
                // After stopping, only the gain properties are pulled from the cousin. The full
                // property sync has already run from smartNodeCousin_PropertyValueChanged.
                gainPropertyTimer.Stop();
            }
            UpdateCousinGain_Shure(true);
        }

        private void smartNodeCousin_TriggerOff(object sender, EventArgs e)
        {
            // Only IntEventArgs carry the channel index. Any other event args are ignored, so no
            // trigger test runs for them.
            IntEventArgs ie = e as IntEventArgs;
            if (ie != null)
            {
                TestTriggerOff(ie.Index);
            }
        }

        private void smartNodeCousin_TriggerOnUp(object sender, EventArgs e)
        {
            IntEventArgs ie = e as IntEventArgs;
            if (ie != null)
            {
                TestTriggerOnUp(ie.Index);
            }
        }

        private void smartNodeCousin_TriggerOn(object sender, EventArgs e)
        {
            // The cousin's TriggerOn event maps to TestTriggerOnDown, while TriggerOnUp and
            // TriggerOff map to their same-named tests.
            IntEventArgs ie = e as IntEventArgs;
            if (ie != null)
            {
                TestTriggerOnDown(ie.Index);
            }
        }

        private void smartNodeCousin_PropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Any cousin property change pulls every synced value into this node. The gain timer
            // then adds a second, gain-only pull about 500 ms later.
            UpdateCousinWithProperties(true);
            // Queue a last minute update of the gain property in case this node doesn't process it during save.
            if (gainPropertyTimer != null)
            {
                // When the timer is not counting, a new one is created before Start. This also
                // covers the case where the previous one-shot has already elapsed and left itself
                // disabled.
                if (gainPropertyTimer.Enabled == false)
                {
                    InitializeGainPropertyTimer();
                }
                gainPropertyTimer.Start();
            }
        }

        /// <summary>
        /// Get or create the routing selection window
        /// </summary>
        /// <returns></returns>
        private DanteOfflineSelection GetDanteRoutingSelectionWindow()
        {
            // The window is cached in drs until its Closed event clears the field. Without a
            // cousin no window is built and null is returned, which OpenDanteRoutingWindow checks
            // for.
            if (drs != null)
            {
                return drs;
            }

            if (SmartNodeEquivalent is null)
            {
                return null;
            }

            // The viewmodel receives OwnerDSP cast with as, so it gets null when the owner is not
            // an ESP.
            DanteInfoOfflineViewmodel viewmodel = new DanteInfoOfflineViewmodel(OwnerDSP as ESP, this);

            drs = new DanteOfflineSelection(viewmodel);
            drs.Closed += new EventHandler(drs_Closed);
            // Setting the WPF window's owner to the IDE form's handle ties the window to the
            // WinForms main form. EnableModelessKeyboardInterop lets keyboard input reach a WPF
            // window shown from a WinForms application.
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(drs);
            wih.Owner = IDEForm.Instance.Handle;
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(drs);
            return drs;
        }

        /// <summary>
        /// Methods to load and dislay routing window
        /// </summary>
        public void OpenDanteRoutingWindow()
        {
            // ShowDialog blocks until the window closes, and by then drs_Closed has already
            // cleared the cached reference.
            DanteOfflineSelection view = GetDanteRoutingSelectionWindow();
            if (view is null)
            {
                return;
            }
            view.ShowDialog();
            view.Activate();
        }

        /// <summary>
        /// Open the equivalent SmartNode
        /// </summary>
        public override void Open()
        {
            // Opening delegates to the cousin. An unpaired endpoint does nothing.
            if (smartNodeCousin != null)
            {
                smartNodeCousin.Open();
            }
        }

        private void drs_Closed(object sender, EventArgs e)
        {
            // Clearing the field forces a fresh window on the next open, since a closed WPF window
            // cannot be shown again.
            drs = null;
        }

        /// <summary>
        /// Close the routing window
        /// </summary>
        public override void Close()
        {
            // Does nothing when no routing window is open.
            drs?.Close();
        }

        /// <summary>
        /// DeserializeSignalQuery
        /// </summary>
        /// <param name="netList"></param>
        public void DeserializeSignalQuery(string netList)
        {
            //clear out extra stuff in the netList string
            netList = netList.Replace("\n", "");
            // After newline, carriage return and NUL characters are removed, the reply is split on
            // single spaces and token i goes to "signalLevel(i+1)". For "12 -3 x 40", levels 1, 2
            // and 4 become 12, -3 and 40, and level 3 keeps its value. A double space yields an
            // empty token that still uses up an index.
            netList = netList.Replace("\r", "");
            netList = netList.Replace("\0", "");

            //get the channel levels
            string[] netArr = netList.Trim().Split(' ');
            for (int i = 0; i < netArr.Length; i++)
            {
                int lvl;
                CreatorProperty prop;
                if (int.TryParse(netArr[i], out lvl) && TryGetProperty(PropSignalLevel + (i + 1), out prop))
                {
                    prop.SetValue(lvl);
                }
            }
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // When paired, a local change is pushed to the cousin (updateSelf false) and the
            // cousin raises both change notifications. When unpaired, a storedSubs change still
            // makes the owning ESP recount its used channels.
            base.OnPropertyValueChanged(sender, args);
            if (smartNodeCousin != null)
            {
                SyncPropertyValues(args.Property.Name, false);
                smartNodeCousin.NotifyPropertyChanged(args);
                smartNodeCousin.NotifyPropertyChanged();
            }
            else if (args.Property.Name.Equals(PropSubscriptionInfo))
            {
                ESP esp = OwnerDSP as ESP;
                if (esp != null)
                {
                    esp.UpdateUsedDanteChannels();
                }
            }
        }

        private void UpdateCousinWithProperties(bool updateSelf = false)
        {
            // If the cousin supplies its own list of endpoint property names, exactly those are
            // synced and the per-device switch is skipped. A null list falls through to the
            // switch.
            var names = SmartNodeEquivalent.GetDeviceEndpointPropertyNames();
            if (names != null)
            {
                foreach (var propName in names)
                {
                    SyncPropertyValues(propName, updateSelf);
                }
                return;
            }

            // The helper is chosen by node name. For example, TypeNumber 12 gives BmwNodeName and
            // UpdateCousin_Bmw, while any TypeNumber not mapped in GetNetListNodeName gives
            // "ENDPOINT" and reaches UpdateCousin_Norvivex.
            switch (GetNetListNodeName())
            {
                case "SHUREMIC":
                    UpdateCousin_Shure(updateSelf);
                    break;
                case "AUDIOTECHNICA":
                    UpdateCousin_Atnd(updateSelf);
                    break;
                case BmwNodeName:
                    UpdateCousin_Bmw(updateSelf);
                    break;
                case MXWAPTNodeName:
                    UpdateCousin_MXWAPT(updateSelf);
                    break;
                case ULXD4NodeName:
                    UpdateCousin_ULXD4(updateSelf);
                    break;
                case EXUCNodeName:
                    UpdateCousin_EXUC(updateSelf);
                    break;
                default:
                    UpdateCousin_Norvivex(updateSelf);
                    break;
            }
        }

        private void SyncPropertyValues(string propName, bool updateSelf)
        {
            CreatorProperty prop;
            CreatorProperty cousinProp;

            // Nothing happens unless a cousin is set and both nodes define a property under this
            // exact name. Properties that exist on only one side are skipped without error.
            if (smartNodeCousin != null
                            && TryGetProperty(propName, out prop)
                            && smartNodeCousin.TryGetProperty(propName, out cousinProp))
            {
                // When the values differ, updateSelf true copies cousin to this node and false
                // copies this node to the cousin, using SetValue on the receiving side.
                if (prop.Value != cousinProp.Value)
                {
                    if (updateSelf)
                    {
                        prop.SetValue(cousinProp.Value);
                    }
                    else
                    {
                        cousinProp.SetValue(prop.Value);
                    }
                }
            }
        }

        private void UpdateCousin_Norvivex(bool updateSelf = false)
        {
            // For ChannelCount 2 and TypeNumber 2, the sync order is inputGain1, phantomPwr1,
            // outputGain1, inputGain2, phantomPwr2, outputGain2. For TypeNumber 1, the single
            // unsuffixed inputSource2 is synced once per channel.
            for (int i = 0; i < ChannelCount; i++)
            {
                string chanNum = (i + 1).ToString();

                SyncPropertyValues(PropInputGain + chanNum, updateSelf);
                SyncPropertyValues(PropPhantomPower + chanNum, updateSelf);

                // EPINF Legacy Driver. Special case...
                if (TypeNumber == 1)
                {
                    SyncPropertyValues(PropInputSource2, updateSelf);
                }
                // GPO Legacy Driver. Special case...
                else if (TypeNumber == 2)
                {
                    SyncPropertyValues(PropOutputGain + chanNum, updateSelf);
                }
            }

            // Action and trigger states use their own counts and the same 1-based suffix, for
            // example actionState1 up to ActionCount.
            for (int i = 0; i < ActionCount; i++)
            {
                string actionNum = (i + 1).ToString();
                SyncPropertyValues(PropActionState + actionNum, updateSelf);
            }

            for (int i = 0; i < TriggerCount; i++)
            {
                string triggerNum = (i + 1).ToString();
                SyncPropertyValues(PropTriggerState + triggerNum, updateSelf);
            }

            // Only ECO12X has this property (SN8200 has redundant property PropDeviceMute)
            SyncPropertyValues(PropDeviceMute, updateSelf);
        }


        /// <summary>
        /// Syncs only the per-channel input gains. This is the narrower sync that the gain timer
        /// runs.
        /// </summary>
        private void UpdateCousinGain_Shure(bool updateSelf = false)
        {
            for (int i = 0; i < ChannelCount; i++)
            {
                string chanNum = (i + 1).ToString();
                SyncPropertyValues(PropInputGain + chanNum, updateSelf);
            }
        }

        /// <summary>
        /// Per channel it syncs the LED segment state and input gain, then the device-level mute,
        /// preset, LED and ledState properties. These match the fields written by the _Shure
        /// serializer branch.
        /// </summary>
        private void UpdateCousin_Shure(bool updateSelf = false)
        {
            for (int i = 0; i < ChannelCount; i++)
            {
                string chanNum = (i + 1).ToString();
                SyncPropertyValues("ledSegState" + chanNum, updateSelf);
                SyncPropertyValues(PropInputGain + chanNum, updateSelf);
            }
            SyncPropertyValues(PropControlIpAddress, updateSelf);
            SyncPropertyValues(PropDeviceMute, updateSelf);
            SyncPropertyValues(PropControlIpAddress, updateSelf);
            SyncPropertyValues(PropShurePreset, updateSelf);
            SyncPropertyValues(PropLedMuteColor, updateSelf);
            SyncPropertyValues(PropLedUnmuteColor, updateSelf);
            SyncPropertyValues(PropLedMuteFlash, updateSelf);
            SyncPropertyValues(PropLedUnmuteFlash, updateSelf);
            SyncPropertyValues("ledState", updateSelf);
        }

        /// <summary>
        /// Syncs device-level flags and gain only, with no channel loop, because the _Atnd record
        /// carries one value of each.
        /// </summary>
        private void UpdateCousin_Atnd(bool updateSelf = false)
        {
            SyncPropertyValues("remoteMode", updateSelf);
            SyncPropertyValues(PropDeviceGain, updateSelf);
            SyncPropertyValues(PropDeviceMute, updateSelf);
            SyncPropertyValues(PropLowCut, updateSelf);
            SyncPropertyValues(PropPhantomPower, updateSelf);
            SyncPropertyValues(PropGreenLed, updateSelf);
            SyncPropertyValues(PropRedLed, updateSelf);
        }

        /// <summary>
        /// When pushing from this node (updateSelf false), only currentPreset reaches the cousin.
        /// When pulling, the IP address, preset and both standby values are copied in.
        /// </summary>
        private void UpdateCousin_Bmw(bool updateSelf = false)
        {
            // Cousin cannot update IP Address
            if (updateSelf)
            {
                SyncPropertyValues(PropDanteIpAddress, updateSelf);
            }
            SyncPropertyValues(PropBmwPreset, updateSelf);
            // Don't update standby properties if updating from panel
            if (updateSelf)
            {
                SyncPropertyValues(PropBmwStandby, updateSelf);
                SyncPropertyValues(PropBmwStandbyDelay, updateSelf);
            }
        }

        /// <summary>
        /// Syncs the IP and deviceID first, then six per-channel properties in the same order
        /// SerializeShureWirelessNetlist writes them for the MXWAPT titles.
        /// </summary>
        private void UpdateCousin_MXWAPT(bool updateSelf = false)
        {
            SyncPropertyValues(PropControlIpAddress, updateSelf);
            SyncPropertyValues("deviceID", updateSelf);

            for (int i = 0; i < ChannelCount; i++)
            {
                string chanNum = (i + 1).ToString();
                SyncPropertyValues("txAvailable" + chanNum, updateSelf);
                SyncPropertyValues("txStatus" + chanNum, updateSelf);
                SyncPropertyValues(PropInputGain + chanNum, updateSelf);
                SyncPropertyValues(PropTriggerState + chanNum, updateSelf);
                SyncPropertyValues("ledStatus" + chanNum, updateSelf);
                SyncPropertyValues(PropRedLed + chanNum, updateSelf);
            }
        }

        /// <summary>
        /// Syncs the same identity fields as UpdateCousin_MXWAPT, but only two values per channel,
        /// matching the shorter wireless record.
        /// </summary>
        private void UpdateCousin_ULXD4(bool updateSelf = false)
        {
            SyncPropertyValues(PropControlIpAddress, updateSelf);
            SyncPropertyValues("deviceID", updateSelf);

            for (int i = 0; i < ChannelCount; i++)
            {
                string chanNum = (i + 1).ToString();
                SyncPropertyValues("txStatus" + chanNum, updateSelf);
                SyncPropertyValues(PropTriggerState + chanNum, updateSelf);
            }
        }

        /// <summary>
        /// Syncs only the selected camera index, keyed by the AVTransceiver constant so both nodes
        /// share the name.
        /// </summary>
        private void UpdateCousin_EXUC(bool updateSelf = false)
        {
            SyncPropertyValues(AVTransceiver.PROP_SELECTED_CAMERA_INDEX, updateSelf);
        }

        public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // The constructor sets Visible to false, so this node is never offered a context menu.
            // The throw makes any such request fail loudly.
            throw new NotSupportedException("This class is never visible to the user.  This context menu should not be accessible.  Did you cause a bug?");
        }

        protected override void OnSetPropertiesForDante(object sender, EventArgs args)
        {
            // Reacts by asking DanteNetworkManager to subscribe the device to this endpoint, the
            // same call the Tx subscription setter makes.
            DanteNetworkManager.Instance.SubscribeDeviceToEndpoint(this);
        }
        private void OnStoreSubs(object sender, EventArgs args)
        {
            // Recounts the ESP's used channels before opening the modal routing window, so the
            // window is built against current channel use.
            ESP esp = OwnerDSP as ESP;
            if (esp != null)
            {
                esp.UpdateUsedDanteChannels();
            }
            OpenDanteRoutingWindow();
        }

        /// <summary>
        /// Is this an Rx and Tx channel or just a tx?
        /// </summary>
        public bool HasRxAndTx
        {
            get
            {
                // True when CarrierCardHelper reports more than one port alignment for this
                // TypeNumber. That decides whether dar_LabelValueChanged strips a direction
                // suffix.
                return 1 < CarrierCardHelper.GetPortAligns(TypeNumber).Count();
            }
        }

        /// <summary>
        /// Cohnect sets the label using a rx/tx trailer so subtract that for the node label
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void dar_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // For an Rx/Tx type, a stream label such as "Lobby Rx" becomes "Lobby". The suffix is
            // removed only when preceded by a space and only when HasRxAndTx is true. LabelString
            // is assigned only when the result differs.
            string label = args.NewValue.ToString();
            if (HasRxAndTx)
            {
                int ind = label.Length;
                if (label.EndsWith(" Rx") || label.EndsWith(" Tx"))
                {
                    label = label.Substring(0, ind - 3);
                }
            }
            if (!LabelString.Equals(label))
            {
                LabelString = label;
            }
        }

        /// <summary>
        /// Serialize DanteMicGainType to string
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string SerializeAtndGain(DanteMic.DanteMicGainType type)
        {
            // Only the three known gains have text. Any other value writes "0.0", which
            // DeserializeAtndGain reads back as _30dB.
            switch (type)
            {
                case DanteMic.DanteMicGainType._30dB:
                    return "30.0";
                case DanteMic.DanteMicGainType._40dB:
                    return "40.0";
                case DanteMic.DanteMicGainType._50dB:
                    return "50.0";
                default:
                    return "0.0";
            }
        }

        /// <summary>
        /// Deserialize string to DanteMicGainType
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static DanteMic.DanteMicGainType DeserializeAtndGain(string val)
        {
            // Matches exact text only, so "40" without ".0" and any unknown string both fall back
            // to _30dB.
            switch (val)
            {
                case "30.0": return DanteMic.DanteMicGainType._30dB;
                case "40.0": return DanteMic.DanteMicGainType._40dB;
                case "50.0": return DanteMic.DanteMicGainType._50dB;
                default: return DanteMic.DanteMicGainType._30dB;
            }
        }

        /// <summary>
        /// Deserialize value into a EPINFInputGainType
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SmartNode.EPINFInputGainType DeserializeEpINFInputGainTypeToNetListString(string value)
        {
            // NetListEnumValueAttribute.FindByNetListValue returns the enum member whose netlist
            // attribute matches the text. Text with no match returns _0dB.
            return (SmartNode.EPINFInputGainType)NetListEnumValueAttribute.FindByNetListValue(typeof(SmartNode.EPINFInputGainType), value,
                SmartNode.EPINFInputGainType._0dB);
        }

        /// <summary>
        /// Deserialize value into a EPINFInputGainType2
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SmartNode.EPINFInputGainType2 DeserializeEpINFInputGainType2ToNetListString(string value)
        {
            // Same lookup against EPINFInputGainType2. Unmatched text gives its _0dB member.
            return (SmartNode.EPINFInputGainType2)NetListEnumValueAttribute.FindByNetListValue(typeof(SmartNode.EPINFInputGainType2), value,
                SmartNode.EPINFInputGainType2._0dB);
        }

        /// <summary>
        /// Deserialize value into a EndpointInputGainType
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SmartNode.EndpointInputGainType DeserializeEpInputGainTypeToNetListString(string value)
        {
            // Same lookup for EndpointInputGainType. This is the enum used for every TypeNumber
            // other than 3, 6 and 8 in the ENDPOINT branch.
            return (SmartNode.EndpointInputGainType)NetListEnumValueAttribute.FindByNetListValue(typeof(SmartNode.EndpointInputGainType), value,
                SmartNode.EndpointInputGainType._0dB);
        }

        /// <summary>
        /// Deserialize value into a EndpointInputSourceType
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SmartNode.EndpointInputSourceType DeserializeEpInputSourceToNetListString(string value)
        {
            // Falls back to _A when the text matches no EndpointInputSourceType member.
            return (SmartNode.EndpointInputSourceType)NetListEnumValueAttribute.FindByNetListValue(typeof(SmartNode.EndpointInputSourceType), value,
                SmartNode.EndpointInputSourceType._A);
        }

        /// <summary>
        /// Deserialize value into a EndpointOutputGainType
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SmartNode.EndpointOutputGainType DeserializeEpOutputGainTypeToNetListString(string value)
        {
            // Read only for TypeNumber 2 outputs. Unmatched text gives _0dB.
            return (SmartNode.EndpointOutputGainType)NetListEnumValueAttribute.FindByNetListValue(typeof(SmartNode.EndpointOutputGainType), value,
                SmartNode.EndpointOutputGainType._0dB);
        }

        /// <summary>
        /// Serialize an enum to the string netlist format
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string SerializeEnumToNetList(Enum type)
        {
            // Returns the enum member's netlist attribute text, or an empty string when there is
            // none. The as cast yields null if the stored value is not a string.
            return NetListEnumValueAttribute.Get(type, string.Empty) as string;
        }

        /// <summary>
        /// Retrieves the property value of the property passed in based on the netListVal
        /// </summary>
        /// <param name="netListVal">NetList value to be deserialized to the property</param>
        /// <returns>property value based on netlist</returns>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            // A cousin implementing ISerializeForDeviceEndpoint decides every value. Otherwise the
            // property type is checked first, then the standby property by name, and everything
            // else goes to the base conversion.
            var ser = SmartNodeEquivalent as ISerializeForDeviceEndpoint;
            if (ser != null)
            {
                return ser.DeserializePropertyValueFromNetList(property, netListVal);
            }

            if (property.PropertyType == typeof(DanteMic.DanteMicGainType))
            {
                return DeserializeAtndGain(netListVal);
            }
            else if (property.PropertyType == typeof(SmartNode.EPINFInputGainType))
            {
                return DeserializeEpINFInputGainTypeToNetListString(netListVal);
            }
            else if (property.PropertyType == typeof(SmartNode.EPINFInputGainType2))
            {
                return DeserializeEpINFInputGainType2ToNetListString(netListVal);
            }
            else if (property.Name == PropBmwStandby)
            {
                // If TryParse fails, result stays 0, so "30000" gives true while "31000", "" or
                // "abc" all give false.
                int result = 0;
                int.TryParse(netListVal, out result);
                return result == BmwStandbyNow;
            }
            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }

        /// <summary>
        /// Deserialize properties to needed values
        /// </summary>
        /// <param name="properties">the properties to be updated</param>
        /// <param name="propValuesNetList">the net list from the DSP</param>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            // A null netlist leaves every property untouched.
            if (propValuesNetList == null)
            {
                return;
            }

            // Splitting on '{' and then removing ':' and '}' from each piece turns
            // NAME{ID}:{v0,v1,...}:{2}:{a,b}:{c,d} into NAME, ID, v0,v1,..., 2, a,b, c,d. Index 0
            // is always the node name, and index 1 is the ID, which every branch skips.
            string[] sections = propValuesNetList.Split(new char[] { '{' });
            for (int s = 0; s < sections.Length; s++)
            {
                sections[s] = sections[s].Replace(":", string.Empty);
                sections[s] = sections[s].Replace("}", string.Empty);
            }
            int secIndex = 0;

            // Note that the input is the string SerializeNetList built before adding the key
            // prefix, so index 0 starts with the bare node name.
            string currDevice = sections[secIndex++];

            if (currDevice == "SHUREMIC")
            {
                string currDeviceStr = sections[secIndex++];

                string[] currVals = sections[secIndex].Split(',');
                // The IP is written quoted, so quote and backslash characters are removed before
                // it is stored.
                ControlIpAddress = currVals[0].Replace("\"", string.Empty);
                ControlIpAddress = ControlIpAddress.Replace("\\", string.Empty);

                CreatorProperty prop;
                if (TryGetProperty(PropDeviceMute, out prop))
                {
                    // The values read here come from fixed comma positions: preset at 1, mute at
                    // 2, LEDs at 3-6, ledState at 7 and trigger at 8. This matches the serializer's
                    // ip, preset, mute, ... order.
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[2]));
                }
                if (TryGetProperty(PropShurePreset, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[1]));
                }
                if (TryGetProperty(PropLedMuteColor, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[3]));
                }
                if (TryGetProperty(PropLedUnmuteColor, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[4]));
                }
                if (TryGetProperty(PropLedMuteFlash, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[5]));
                }
                if (TryGetProperty(PropLedUnmuteFlash, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[6]));
                }
                if (TryGetProperty("ledState", out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[7]));
                }
                if (TryGetProperty("triggerState1", out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[8]));
                }

                // After the device record comes the channel count, then one "gain,segment" section
                // per channel. Only field 0 (gain) is read, and it is stored as the raw string
                // without DeserializePropertyValueFromNetList.
                secIndex++;
                ChannelCount = int.Parse(sections[secIndex]);
                secIndex++;
                for (int i = 0; i < ChannelCount; i++)
                {
                    string chanNum = (i + 1).ToString();
                    currVals = sections[secIndex].Split(',');
                    if (TryGetProperty(PropInputGain + chanNum, out prop))
                    {
                        prop.SetValue(currVals[0]);
                    }
                    secIndex++;
                }
            }
            else if (currDevice == "AUDIOTECHNICA")
            {
                string currDeviceStr = sections[secIndex++];

                // Field 1 holds the trigger state, or "F" written by the serializer, and is not
                // read back. The remaining positions 0 and 2 to 7 match the order SerializeNetList
                // writes.
                string[] currVals = sections[secIndex].Split(',');

                CreatorProperty prop;
                if (TryGetProperty("remoteMode", out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[0]));
                }
                if (TryGetProperty(PropGreenLed, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[2]));
                }
                if (TryGetProperty(PropRedLed, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[3]));
                }
                if (TryGetProperty(PropDeviceGain, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[4]));
                }
                if (TryGetProperty(PropLowCut, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[5]));
                }
                if (TryGetProperty(PropDeviceMute, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[6]));
                }
                if (TryGetProperty(PropPhantomPower, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[7]));
                }
            }
            else if (currDevice == BmwNodeName)
            {
                // Skips the ID section and reads the record as
                // "ip",preset,delay,standbyNumber,O/F. Only fields 1 to 3 are used, so the
                // trailing O/F letter is ignored.
                secIndex++;
                string[] currVals = sections[secIndex].Split(',');
                CreatorProperty prop;
                if (TryGetProperty(PropBmwPreset, out prop))
                {
                    // A wire preset of 99 becomes -1, reversing the DefaultPresetFwValue
                    // substitution SerializeNetList makes.
                    int beamPreset = Convert.ToInt32(DeserializePropertyValueFromNetList(prop, currVals[1]));
                    if (beamPreset == DefaultPresetFwValue)
                    {
                        beamPreset = DefaultPresetCsdValue;
                    }
                    prop.SetValue(beamPreset);
                }
                if (TryGetProperty(PropBmwStandbyDelay, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[2]));
                }
                if (TryGetProperty(PropBmwStandby, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[3]));
                }
            }
            else if (currDevice == MXWAPTNodeName)
            {
                // The record is "ip",deviceId, then a channel count, then six values per channel
                // in the order SerializeShureWirelessNetlist writes for the MXWAPT titles.
                string currDeviceStr = sections[secIndex++];

                string[] currVals = sections[secIndex].Split(',');
                ControlIpAddress = currVals[0].Replace("\"", string.Empty);
                ControlIpAddress = ControlIpAddress.Replace("\\", string.Empty);

                DeviceId = currVals[1].Replace("\"", string.Empty);
                DeviceId = DeviceId.Replace("\\", string.Empty);

                secIndex++;
                ChannelCount = int.Parse(sections[secIndex]);
                secIndex++;
                for (int i = 0; i < ChannelCount; i++)
                {
                    string chanNum = (i + 1).ToString();
                    currVals = sections[secIndex].Split(',');

                    CreatorProperty prop;
                    if (TryGetProperty("txAvailable" + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[0]));
                    }
                    if (TryGetProperty("txStatus" + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[1]));
                    }
                    if (TryGetProperty(PropInputGain + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[2]));
                    }
                    if (TryGetProperty(PropTriggerState + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[3]));
                    }
                    if (TryGetProperty("ledStatus" + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[4]));
                    }
                    if (TryGetProperty(PropRedLed + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[5]));
                    }

                    secIndex++;
                }
            }
            else if (currDevice == ULXD4NodeName)
            {
                // Same identity record as MXWAPTNodeName, followed by two values per channel:
                // txStatus and triggerState.
                string currDeviceStr = sections[secIndex++];

                string[] currVals = sections[secIndex].Split(',');
                ControlIpAddress = currVals[0].Replace("\"", string.Empty);
                ControlIpAddress = ControlIpAddress.Replace("\\", string.Empty);

                DeviceId = currVals[1].Replace("\"", string.Empty);
                DeviceId = DeviceId.Replace("\\", string.Empty);

                secIndex++;
                ChannelCount = int.Parse(sections[secIndex]);
                secIndex++;
                for (int i = 0; i < ChannelCount; i++)
                {
                    string chanNum = (i + 1).ToString();
                    currVals = sections[secIndex].Split(',');

                    CreatorProperty prop;
                    if (TryGetProperty("txStatus" + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[0]));
                    }
                    if (TryGetProperty(PropTriggerState + chanNum, out prop))
                    {
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[1]));
                    }

                    secIndex++;
                }
            }
            else if (currDevice == EXUCNodeName)
            {
                string currDeviceStr = sections[secIndex++];

                CreatorProperty prop;
                // The record is "ip",routing fields,camera,signal. With the default routing text
                // ",,," the camera index sits at comma position 5, and it is written to the
                // cousin's property rather than this node's.
                string[] currVals = sections[secIndex].Split(',');
                if (smartNodeCousin.TryGetProperty(AVTransceiver.PROP_SELECTED_CAMERA_INDEX, out prop))
                {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, currVals[5]));
                }

            }
            else
            {
                // The ENDPOINT layout needs different handling, so the text is re-split on ':'
                // with braces stripped. For NAME{ID}:{{2}:{O}:{F}}:{{1}:{F}}:{{2}:{g,p}:{g,p}}
                // this yields NAMEID, 2, O, F, 1, F, 2, g,p, g,p.
                sections = propValuesNetList.Split(':');
                for (int s = 0; s < sections.Length; s++)
                {
                    sections[s] = sections[s].Replace("{", string.Empty);
                    sections[s] = sections[s].Replace("}", string.Empty);
                }
                secIndex = 0;

                currDevice = sections[secIndex++];
                // Continuing that example, TriggerCount becomes 2 and its two values are skipped,
                // then ActionCount becomes 1 and its one value is skipped, leaving the index on
                // the channel count.
                this.TriggerCount = int.Parse(sections[secIndex++]);

                // skip the values of trigger devices
                for (int i = 0; i < TriggerCount; i++)
                {
                    secIndex++;
                }
                ActionCount = int.Parse(sections[secIndex++]);

                // skip the values of action devices
                for (int i = 0; i < ActionCount; i++)
                {
                    secIndex++;
                }
                ChannelCount = int.Parse(sections[secIndex++]);
                // For TypeNumber 1, the legacy serializer writes ChannelCount + 1 as the count, so
                // one is subtracted here. A legacy count of 2 means one real channel.
                if (1 == TypeNumber)
                {
                    ChannelCount--;
                }
                for (int c = 0; c < ChannelCount; c++)
                {
                    int chanNum = c + 1;
                    string[] currVals = sections[secIndex].Split(',');

                    // The gain enum depends on TypeNumber: 3 uses EPINFInputGainType, 6 or 8 use
                    // EPINFInputGainType2, and every other type uses EndpointInputGainType.
                    if (TryGetProperty(PropInputGain + chanNum, out CreatorProperty inGainProp))
                    {
                        if (3 == TypeNumber)
                        {
                            SmartNode.EPINFInputGainType inputGain = DeserializeEpINFInputGainTypeToNetListString(currVals[0]);
                            inGainProp.SetValue(inputGain);
                        }
                        else if (6 == TypeNumber || 8 == TypeNumber)
                        {
                            SmartNode.EPINFInputGainType2 inputGain = DeserializeEpINFInputGainType2ToNetListString(currVals[0]);
                            inGainProp.SetValue(inputGain);
                        }
                        else
                        {
                            SmartNode.EndpointInputGainType inputGain = DeserializeEpInputGainTypeToNetListString(currVals[0]);
                            inGainProp.SetValue(inputGain);
                        }
                    }

                    if (TryGetProperty(PropPhantomPower + chanNum, out CreatorProperty phantomProp))
                    {
                        // Phantom power goes through DeserializePropertyValueFromNetList and is
                        // then forced to bool with Convert.ToBoolean before it is stored.
                        bool phantomState = Convert.ToBoolean(DeserializePropertyValueFromNetList(phantomProp, currVals[1]));
                        phantomProp.SetValue(phantomState);
                    }
                    secIndex++;
                }
                //EPINF
                if (1 == TypeNumber || 2 == TypeNumber)
                {
                    //GPO Skipping outputCount
                    if (2 == TypeNumber)
                    {
                        secIndex++;
                    }
                    // For TypeNumber 1 with one channel, the sections after the gain are just the
                    // input source, so "2","g,p","src" sets inputSource2 from "src". For
                    // TypeNumber 2, one output-gain section per channel follows the skipped count.
                    for (int c = 0; c < ChannelCount; c++)
                    {
                        int chanNum = c + 1;
                        string[] currVals = sections[secIndex].Split(',');

                        if (1 == TypeNumber)
                        {
                            if (TryGetProperty(PropInputSource2, out var inSrc))
                            {
                                SmartNode.EndpointInputSourceType inputSrc = DeserializeEpInputSourceToNetListString(currVals[0]);
                                inSrc.SetValue(inputSrc);
                            }
                        }
                        else if (2 == TypeNumber)
                        {
                            if (TryGetProperty(PropOutputGain + chanNum, out var outGain))
                            {
                                SmartNode.EndpointOutputGainType outputGain = DeserializeEpOutputGainTypeToNetListString(currVals[0]);
                                outGain.SetValue(outputGain);
                            }
                        }
                        secIndex++;
                    }
                }
            }
        }

        public override string GetNetListNodeName()
        {
            // Maps TypeNumber to the node-name prefix used in the netlist. For example, 9 or 10
            // give "SHUREMIC", 14 gives MXWAPTNodeName, and 3 (unmapped) gives "ENDPOINT".
            if (TypeNumber == 9 || TypeNumber == 10)
            {
                return "SHUREMIC";
            }
            else if (TypeNumber == 4 || TypeNumber == 5 || TypeNumber == 11)
            {
                return "AUDIOTECHNICA";
            }
            else if (TypeNumber == 12)
            {
                return BmwNodeName;
            }
            else if (TypeNumber == 13 || TypeNumber == 14 || TypeNumber == 15)
            {
                return MXWAPTNodeName;
            }
            else if (TypeNumber == 16 || TypeNumber == 17)
            {
                return ULXD4NodeName;
            }
            else if (TypeNumber == 18)
            {
                return EXUCNodeName;
            }
            return "ENDPOINT";
        }

        /// <summary>
        /// Base class for serializing to net list, if the device endpoint doesn't
        /// have any special quirks just leave this alone.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // The prefix comes from TypeNumber via GetNetListNodeName, but the layout below is
            // chosen from the cousin's TitleString. Without a cousin, an empty string is returned.
            StringBuilder def = new StringBuilder(GetNetListNodeName());
            if (SmartNodeEquivalent != null)
            {
                // When the cousin produces the whole entry, it is returned as-is. In that case no
                // key prefix is added and the DeserializeNetList round trip is skipped.
                string mySerialNet = SmartNodeEquivalent.SerializeNetListFor(this, properties);
                if (!string.IsNullOrWhiteSpace(mySerialNet))
                {
                    return mySerialNet;
                }

                string id = SmartNodeEquivalent.GetNetListID();
                string titleString = SmartNodeEquivalent.TitleString;

                // Every layout starts as NAME{ID}:, and that ID brace is the section
                // DeserializeNetList steps over at index 1.
                def.Append("{" + id + "}");
                def.Append(":");

                if (titleString.Equals("MXA310") || titleString.Equals("MXA910"))
                {
                    // The record is written only when mute, IP and ledState all exist. The trigger
                    // field is appended only when triggerState1 exists, which matches the read
                    // side's check before using position 8.
                    if (TryGetProperty(DeviceEndpoint.PropDeviceMute, out var prop) && TryGetProperty(PropControlIpAddress, out var ipAddress) && TryGetProperty("ledState", out var ledState))
                    {
                        def.Append("{");
                        def.Append("\"" + SerializePropertyValueToNetList(ipAddress) + "\",");
                        def.Append(DevicePreset + ",");
                        def.Append(SerializePropertyValueToNetList(prop) + ",");
                        def.Append(LedMuteColor + ",");
                        def.Append(LedUnmuteColor + ",");
                        def.Append(LedMuteFlashing + ",");
                        def.Append(LedUnmuteFlashing + ",");
                        def.Append(SerializePropertyValueToNetList(ledState));

                        if (TryGetProperty("triggerState1", out var triggerProp))
                        {
                            def.Append("," + SerializePropertyValueToNetList(triggerProp));
                        }
                        def.Append("}");
                        def.Append(":");
                        // Appends the per-channel "{n}:{gain,segment}..." block that
                        // DeserializeNetList reads after the device record.
                        def.Append(SerializeAnalogNetlistShure());
                    }
                }
                else if (titleString.Equals("MXWAPT2") || titleString.Equals("MXWAPT4") || titleString.Equals("MXWAPT8") || titleString.Equals("ULXD4D") || titleString.Equals("ULXD4Q"))
                {
                    // The wireless record carries only the quoted IP and the unquoted DeviceId.
                    // The per-channel values follow in SerializeShureWirelessNetlist.
                    if (TryGetProperty(PropControlIpAddress, out var ipAddress))
                    {
                        def.Append("{");
                        def.Append("\"" + SerializePropertyValueToNetList(ipAddress) + "\",");
                        def.Append(DeviceId);
                        def.Append("}");
                        def.Append(":");
                        def.Append(SerializeShureWirelessNetlist(titleString));
                    }
                }
                else if (titleString.Equals("ATND971") || titleString.Equals("ATND8677") || titleString.Equals("ATND8734"))
                {
                    // The record is remoteMode,trigger,green,red,gain,lowCut,mute[,phantom].
                    // Writing "F" when there is no trigger keeps every later field at a fixed
                    // comma position.
                    def.Append("{");
                    def.Append(SerializePropertyValueToNetList(GetProperty("remoteMode")) + ",");
                    CreatorProperty triggerProp = GetProperty("triggerState1");
                    if (triggerProp != null)
                    {
                        def.Append(SerializePropertyValueToNetList(triggerProp) + ",");
                    }
                    else
                    {
                        def.Append("F,");
                    }
                    def.Append(SerializePropertyValueToNetList(GetProperty(PropGreenLed)) + ",");
                    def.Append(SerializePropertyValueToNetList(GetProperty(PropRedLed)) + ",");
                    def.Append(SerializeAtndGain(DeviceGain) + ",");
                    def.Append(SerializePropertyValueToNetList(GetProperty(PropLowCut)) + ",");

                    def.Append(SerializePropertyValueToNetList(GetProperty(PropDeviceMute)));

                    if (TryGetProperty(PropPhantomPower, out var prop))
                    {
                        def.Append("," + SerializePropertyValueToNetList(prop));
                    }
                    def.Append("}");
                }
                else if (titleString.Equals("MSA12X"))
                {
                    // For a preset of -1, the record becomes "ip",99,delay,standby,flag. Standby
                    // is written twice, as 30000/31000 via SerializePropertyValueToNetList and
                    // then as "O"/"F", and only the number is read back.
                    def.Append("{");
                    def.Append("\"" + SerializePropertyValueToNetList(GetProperty(PropDanteIpAddress)) + "\",");
                    int bmwPreset = Convert.ToInt32(GetProperty(PropBmwPreset).Value);
                    if (bmwPreset < 1)
                    {
                        bmwPreset = DefaultPresetFwValue;
                    }
                    def.Append(bmwPreset + ",");
                    def.Append(SerializePropertyValueToNetList(GetProperty(PropBmwStandbyDelay)) + ",");
                    def.Append(SerializePropertyValueToNetList(GetProperty(PropBmwStandby)) + ",");
                    def.Append(((bool)GetProperty(PropBmwStandby).Value) ? "O" : "F");
                    def.Append("}");
                }
                else if (titleString.Equals("EX-UC"))
                {
                    def.Append("{");
                    def.Append("\"" + SerializePropertyValueToNetList(GetProperty(PropDanteIpAddress)) + "\",");
                    // The default ",,," stands for four empty routing fields, so the camera index
                    // still lands at comma position 5 when the cousin is not an AVTransceiver.
                    string routings = ",,,";
                    AVTransceiver transceiver = smartNodeCousin as AVTransceiver;
                    if (transceiver != null)
                    {
                        routings = transceiver.SerializeDanteInAndOutText();
                    }
                    def.Append(routings + ",");
                    def.Append(SerializePropertyValueToNetList(SmartNodeEquivalent.GetProperty(AVTransceiver.PROP_SELECTED_CAMERA_INDEX)) + ",");
                    def.Append(SerializePropertyValueToNetList(SmartNodeEquivalent.GetProperty(AVTransceiver.PROP_SIGNAL_ACTIVE)));
                    def.Append("}");
                }
                else
                {
                    // The default layout is three brace groups (triggers, actions, analog), which
                    // the ':' split in DeserializeNetList walks in that order. Four legacy titles
                    // use the legacy analog block, and every other title uses the _Norvivex one.
                    def.Append("{");
                    def.Append(SerializeVpgiNetlist());
                    def.Append("}");
                    def.Append(":");
                    def.Append("{");
                    def.Append(SerializeVpgoNetlist());
                    def.Append("}");
                    def.Append(":");
                    def.Append("{");
                    if (titleString.Equals("WP22B-D") || titleString.Equals("WP22BU-D") || titleString.Equals("EP22-D") || titleString.Equals("EP40-D"))
                    {
                        def.Append(SerializeAnalogNetlistLegacy());
                    }
                    else
                    {
                        def.Append(SerializeAnalogNetlistNorvivex());
                    }
                    def.Append("}");
                }
                // Deserialize the netlist after serializing out
                DeserializeNetList(properties, def.ToString());
                // The round trip above receives the text without "KEY=", which is why
                // DeserializeNetList can treat the first piece as the node name.
                return GetNetListKey() + "=" + def;
            }

            // Return an empty netlist entry that will not configure a smart node or set a properties.
            return "";
        }
        #region ActionTrigger

        /// <summary>
        /// serializes the netlist strings for an action and a trigger
        /// </summary>
        /// <param name="ownerDsp"></param>
        /// <param name="linkNumber"></param>
        /// <param name="property"></param>
        /// <param name="srcOwnerObjects"></param>
        /// <param name="linktable"></param>
        /// <param name="triggerNumber"></param>
        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber, CreatorProperty property,
            IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet, bool noMT, AddStringItemDelegate action,
            AddStringItemDelegate linktable, AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
        {
            // The while loop runs once for non-discrete link types and twice for discrete ones. On
            // the second pass alternateBool is true, which flips the trigger value and the
            // discrete command polarity.
            LinkType linkType = LinkType.UNKNOWN;
            bool alternateBool = false;

            while (true)
            {
                string propNetList = string.Empty;
                string triggerVal = string.Empty;

                if (Regex.IsMatch(property.Name, "^digitalON[0-9]+$"))
                {
                    // The trailing number picks the trigger state property. For example,
                    // "digitalON3" reads triggerState3's three netlist indexes and builds a quoted
                    // "ID>i1>i2>i3=O" trigger parameter of kind "E".
                    int digitalNumber = int.Parse(property.Name.Replace(DeviceEndpoint.PropDigitalOn, ""));
                    if (TryGetProperty(DeviceEndpoint.PropTriggerState + digitalNumber, out var ui))
                    {
                        string val = "\"" + GetNetListID() + ">" + ui.NetListIndex1 + ">" + ui.NetListIndex2 + ">" +
                            ui.NetListIndex3 + "=O\"";

                        // Collecting information for system trigger calls
                        propNetList += MakeTriggerParam(noMT, val, triggerCount, "E");
                        triggerCount++;
                    }
                }
                else if (Regex.IsMatch(property.Name, "^digitalOFF[0-9]+$"))
                {
                    // The same as the digitalON case, but the trigger compares against "=F".
                    int digitalNumber = int.Parse(property.Name.Replace(DeviceEndpoint.PropDigitalOff, ""));
                    if (TryGetProperty(DeviceEndpoint.PropTriggerState + digitalNumber, out var ui))
                    {
                        string val = "\"" + GetNetListID() + ">" + ui.NetListIndex1 + ">" + ui.NetListIndex2 + ">" +
                            ui.NetListIndex3 + "=F\"";

                        // Collecting information for system trigger calls
                        propNetList += MakeTriggerParam(noMT, val, triggerCount, "E");
                        triggerCount++;
                    }
                }
                else if (Regex.IsMatch(property.Name, "^digital[0-9]+$"))
                {
                    // check for a LinkType
                    if (linkType == LinkType.None)
                    {
                        foreach (RemoteProperty remote in property.GetRemoteProperties())
                        {
                            linkType = remote.LinkType;
                            break;
                        }
                    }
                    if (linkType == LinkType.None)
                    {
                        foreach (RemotePanelObject remoteObj in property.GetRemotePanelObjects())
                        {
                            linkType = remoteObj.LinkType;
                            break;
                        }
                    }

                    if (linkType == LinkType.None)
                    {
                        // With no link type found on either the remote properties or the remote
                        // panel objects, nothing is emitted for this property.
                        return;
                    }

                    // A toggle link produces only the first pass, because a toggle command has no
                    // opposite value for a second trigger.
                    if (alternateBool && linkType == LinkType.DISCRETE_TOGGLE)
                    {
                        return;
                    }

                    int digitalNumber = int.Parse(property.Name.Replace(DeviceEndpoint.PropDigital, string.Empty));
                    bool lo = alternateBool;
                    string val = string.Empty;
                    // On the first pass lo is false and the trigger matches "=O". On the second
                    // pass it matches "=F".
                    if (TryGetProperty(DeviceEndpoint.PropTriggerState + digitalNumber, out var ui))
                    {
                        val = "\"" + GetNetListID() + ">" + ui.NetListIndex1 + ">" + ui.NetListIndex2 + ">" +
                            ui.NetListIndex3 + "=" + (lo ? "F" : "O") + "\"";

                        //collecting information for system trigger calls
                        propNetList += MakeTriggerParam(noMT, val, triggerCount, "E");
                        triggerCount++;
                    }
                }
                else
                {
                    // Any property name outside the three digital patterns returns without
                    // emitting anything.
                    return;
                }

                bool noCommands = false;
                // triggerNumber advances on every pass, so a discrete link uses two consecutive
                // numbers. For ID "EP5", link 12 and triggerNumber 3, the key is "EP5_001203".
                triggerNumber++;
                string logicLink = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");

                string triggerKeyVal = MakeMTTriggerVal(noMT, propNetList, triggerVal);

                string truthKey = logicLink;
                string truthVal = "";
                int propLinkCount = 0;
                // Each source object contributes commands. Nodes supply remote properties, and
                // panel objects supply remote panel objects.
                foreach (var srcPanelObject in srcOwnerObjects)
                {
                    if (srcPanelObject is AbstractNode)
                    {
                        RemoteProperty[] remoteProperties;
                        if (parameterSet != null)
                        {
                            remoteProperties = property.GetRemoteProperties(srcPanelObject);
                        }
                        else
                        {
                            remoteProperties = property.GetRemoteProperties(srcPanelObject);
                        }
                        if (remoteProperties.Length > 0)  //has connection - skip otherwise
                        {
                            foreach (RemoteProperty remoteProperty in remoteProperties)
                            {
                                // A link is considered only when its source node or this endpoint
                                // belongs to ownerDsp. The trigger entry is written once, on the
                                // first such link, after which noCommands stays true.
                                if (remoteProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || this.OwnerDSP == ownerDsp)
                                {
                                    if (!noCommands)
                                    {
                                        trigger(logicLink, triggerKeyVal);
                                        noCommands = true;
                                    }

                                    // The command itself is emitted only when the source node is
                                    // on ownerDsp or is a Duplo.
                                    if (remoteProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || remoteProperty.SrcProperty.OwnerNode is Duplo)
                                    {
                                        string propCommand = "";
                                        // DISCRETE_HI sends alternateBool, DISCRETE_LO sends its
                                        // inverse, toggle sends "T", and a snapshot "level" sends
                                        // its value with "(A)" appended. A DISCRETE_LO link
                                        // therefore sends true on the first pass and false on the
                                        // second.
                                        if (remoteProperty.LinkType == LinkType.DISCRETE_HI && remoteProperty.PropertyType == typeof(Boolean))
                                        {
                                            propCommand += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, alternateBool);
                                        }
                                        else if (remoteProperty.LinkType == LinkType.DISCRETE_LO && remoteProperty.PropertyType == typeof(Boolean))
                                        {
                                            propCommand += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, !alternateBool);
                                        }
                                        else if (remoteProperty.LinkType == LinkType.DISCRETE_TOGGLE && remoteProperty.PropertyType == typeof(Boolean))
                                        {
                                            propCommand += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, "T");
                                        }
                                        else if (remoteProperty.LinkType.IsSnapshot() && remoteProperty.Name == "level")
                                        {
                                            propCommand += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue()) + "(A)";
                                        }
                                        else if (remoteProperty.SrcProperty.OwnerNode is Serialout
                                            && (Regex.IsMatch(remoteProperty.SrcProperty.Name, "^output[0-9]+$") || Regex.IsMatch(remoteProperty.SrcProperty.Name, "^outputOff[0-9]+$")))
                                        {
                                            propCommand += remoteProperty.SrcProperty.OwnerNode.SerializePropertyValueToNetList(remoteProperty, remoteProperty.GetValue());
                                        }
                                        else
                                        {
                                            // Param node encapsulation
                                            propCommand += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue());
                                        }

                                        if (propCommand.Length > 0)
                                        {
                                            // Action keys number from 1 within a pass, across node
                                            // and panel sources together. For example, the second
                                            // command of key K becomes "K_2", and each key is
                                            // added to the comma-separated truthVal.
                                            propLinkCount++;

                                            string truthLink = logicLink + "_" + propLinkCount;
                                            string propVal = "";

                                            // Param node encapsulation
                                            if (remoteProperty.SrcProperty.OwnerNode is Duplo ||
                                                remoteProperty.SrcProperty.OwnerNode is Technic)
                                            {
                                                propVal = propCommand;
                                            }
                                            else
                                            {
                                                propVal =
                                                    remoteProperty.SrcProperty.OwnerNode.GetNetListParamNodeName() +
                                                    "{" + propCommand + "}";
                                            }

                                            action(truthLink, propVal);

                                            if (truthVal.Length > 0)
                                            {
                                                truthVal += ",";
                                            }
                                            truthVal += truthLink;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // pre defined objects
                    else if (srcPanelObject is PanelObject)
                    {
                        PanelObject panelObj = srcPanelObject as PanelObject;
                        RemotePanelObject[] remotePanelObjects;
                        if (parameterSet != null)
                        {
                            remotePanelObjects = property.GetRemotePanelObjects(srcPanelObject as PanelObject);
                        }

                        else
                        {
                            remotePanelObjects = property.GetRemotePanelObjects(srcPanelObject as PanelObject);
                        }
                        if (remotePanelObjects.Length > 0)
                        {
                            foreach (RemotePanelObject remotePanelObj in remotePanelObjects)
                            {
                                // For trigger links outside a parameter set, source parameter sets
                                // and groups that are not in ownerDsp's lists are skipped.
                                if (parameterSet == null)
                                {
                                    PanelObject srcPanObj = remotePanelObj.SrcPanelObject;
                                    if (srcPanObj is ParameterSet)
                                    {
                                        if (!ownerDsp.PSetList.Contains(srcPanObj as ParameterSet))
                                        {
                                            continue;
                                        }
                                    }
                                    else if (srcPanObj is Group)
                                    {
                                        if (!ownerDsp.GroupList.Contains(srcPanObj as Group))
                                        {
                                            continue;
                                        }
                                    }
                                }
                                string propCommand = "";

                                // Discrete links on a group send its mute inside GROUP{...}.
                                // Non-discrete links on Fader or Both groups send its level. Any
                                // other group type yields an empty command, which is skipped.
                                if (remotePanelObj.SrcPanelObject is Group)
                                {
                                    Group group = remotePanelObj.SrcPanelObject as Group;
                                    if (remotePanelObj.LinkType.IsDiscrete())
                                    {
                                        propCommand += "GROUP{";
                                        if (remotePanelObj.LinkType == LinkType.DISCRETE_HI)
                                        {
                                            propCommand += group.SerializeNetList(group.GetProperty("mute"), alternateBool);
                                        }
                                        else if (remotePanelObj.LinkType == LinkType.DISCRETE_LO)
                                        {
                                            propCommand += group.SerializeNetList(group.GetProperty("mute"), !alternateBool);
                                        }
                                        else if (remotePanelObj.LinkType == LinkType.DISCRETE_TOGGLE)
                                        {
                                            propCommand += group.SerializeNetList(group.GetProperty("mute"), "T");
                                        }
                                        propCommand += "}";
                                    }
                                    else if (group.GroupingType == Group.GroupType.Both || group.GroupingType == Group.GroupType.Fader)
                                    {
                                        propCommand += "GROUP{";
                                        propCommand += group.SerializeNetList(group.GetProperty("level"), null);
                                        if (Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$"))
                                        {
                                            if (!alternateBool)
                                            {
                                                // The step is formatted with one decimal. A step of
                                                // 1.5 gives "=1.5(D)" on the first pass and
                                                // "=-1.5(D)" on the second.
                                                propCommand += "=" + ((double)property.LimitProperty.Step).ToString("0.0");
                                            }
                                            else
                                            {
                                                propCommand += "=" + (((double)property.LimitProperty.Step) * -1).ToString("0.0");
                                            }
                                            propCommand += "(D)";
                                        }

                                        propCommand += "}";
                                    }
                                }
                                else
                                {
                                    propCommand += remotePanelObj.SerializeNetList();
                                }

                                if (propCommand.Length > 0)
                                {
                                    if (!noCommands)
                                    {
                                        trigger(logicLink, triggerKeyVal);
                                        noCommands = true;
                                    }

                                    propLinkCount++;

                                    string truthLink = logicLink + "_" + propLinkCount;
                                    string propVal = propCommand;

                                    action(truthLink, propVal);

                                    if (truthVal.Length > 0)
                                    {
                                        truthVal += ",";
                                    }
                                    truthVal += truthLink;
                                }
                            }
                        }
                    }

                }

                // With noMT set, the trigger entry is written even when no source produced a
                // command.
                if (noMT && !noCommands)
                {
                    trigger(logicLink, triggerKeyVal);
                }

                // The link table maps the trigger key to a braced list of its action keys, for
                // example K → "{K_1,K_2}". Nothing is written when there were no commands.
                if (truthVal.Length > 0)
                {
                    truthVal = "{" + truthVal + "}";
                    linktable(truthKey, truthVal);
                }

                // last shot - toggles back to alternateBool value for double truth links
                if (!linkType.IsDiscrete() || alternateBool)
                {
                    break;
                }
                // The second pass reuses linkType, so the link-type lookup is not repeated.
                alternateBool = true;
            }
        }

        #endregion

        public override string GetNetListID()
        {
            // A cousin implementing ISerializeForDeviceEndpoint supplies the ID used in the record
            // prefix and in trigger keys. Otherwise the base ID is used.
            var ser = SmartNodeEquivalent as ISerializeForDeviceEndpoint;
            if (ser != null)
            {
                return ser.GetNetListID();
            }

            return base.GetNetListID();
        }

        /// <summary>
        /// Serializes a property value into net list format
        /// </summary>
        /// <param name="property">the property to serialize</param>
        /// <param name="val">the value to serialize</param>
        /// <returns>Netlist value</returns>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            // A cousin implementing ISerializeForDeviceEndpoint converts every value itself.
            // Otherwise the five endpoint enums go through their netlist attributes and
            // DanteMicGainType through SerializeAtndGain.
            var ser = SmartNodeEquivalent as ISerializeForDeviceEndpoint;
            if (ser != null)
            {
                return ser.SerializePropertyValueToNetList(property, val);
            }

            Type propType = property.PropertyType;
            if (typeof(SmartNode.EPINFInputGainType) == propType || typeof(SmartNode.EPINFInputGainType2) == propType ||
                typeof(SmartNode.EndpointInputGainType) == propType || typeof(SmartNode.EndpointOutputGainType) == propType ||
                typeof(SmartNode.EndpointInputSourceType) == propType)
            {
                return SerializeEnumToNetList((Enum)val);
            }
            else if (propType == typeof(DanteMic.DanteMicGainType))
            {
                return SerializeAtndGain((DanteMic.DanteMicGainType)val);
            }
            else if (property.Name == PropBmwStandby)
            {
                // The property's stored flag picks the output: false writes 31000 and true writes
                // 30000, the pair DeserializePropertyValueFromNetList reads back.
                if (!(bool)property.Value)
                {
                    return BmwStandbyWake.ToString();
                }
                return BmwStandbyNow.ToString();
            }

            return base.SerializePropertyValueToNetList(property, val);
        }

        /// <summary>
        /// Serializes a property to netlist using default formatting.
        /// </summary>
        /// <param name="property">property to be serialized</param>
        /// <returns>Netlist value</returns>
        protected override string SerializePropertyValueToNetList(CreatorProperty property)
        {
            // Uses the property's current Value, so the cousin interface and type rules of the
            // two-argument overload still apply.
            return SerializePropertyValueToNetList(property, property.Value);
        }

        /// <summary>
        /// Serializes the analog properties of the node for the Norvivex devices (non-legacy)
        /// </summary>
        /// <returns></returns>
        private string SerializeAnalogNetlistNorvivex()
        {
            //need extra formatting for inputs - devices with more than one input require a trailer
            StringBuilder builder = new StringBuilder();

            //output device count first
            builder.Append("{" + this.ChannelCount + "}");
            // For ChannelCount 2 this writes "{2}:{g,p}:{g,p}". A missing property leaves its
            // field empty but keeps the comma, and TypeNumber 7 writes empty braces for each
            // channel.
            for (int i = 1; i <= this.ChannelCount; i++)
            {
                builder.Append(":{");
                {
                    if (7 != TypeNumber)
                    { //no input for GPIO
                        if (this.TryGetProperty(PropInputGain + i, out CreatorProperty prop))
                        {
                            builder.Append(this.SerializePropertyValueToNetList(prop));
                        }
                        builder.Append(",");
                        if (this.TryGetProperty(PropPhantomPower + i, out prop))
                        {
                            builder.Append(this.SerializePropertyValueToNetList(prop));
                        }
                    }
                }
                builder.Append("}");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Serializes the analog properties of the node for Legacy devices
        /// </summary>
        /// <returns></returns>
        private string SerializeAnalogNetlistLegacy()
        {
            //need extra formatting for inputs - devices with more than one input require a trailer
            StringBuilder builder = new StringBuilder();
            // For TypeNumber 1 the count is one higher than ChannelCount, the value
            // DeserializeNetList decrements. Each channel's "{gain,phantom}" is followed by an
            // "{inputSource2}" section.
            if (1 == TypeNumber)
            {//EPINF
                builder.Append("{" + (this.ChannelCount + 1) + "}");
            }
            else
            {//GPIO
                builder.Append("{" + this.ChannelCount + "}");
            }

            for (int i = 1; i <= this.ChannelCount; i++)
            {
                builder.Append(":{");
                if (TryGetProperty(PropInputGain + i, out CreatorProperty prop))
                {
                    builder.Append(this.SerializePropertyValueToNetList(prop));
                }
                builder.Append(",");
                if (TryGetProperty(PropPhantomPower + i, out prop))
                {
                    builder.Append(this.SerializePropertyValueToNetList(prop));
                }
                builder.Append("}");

                //EPINF 
                if (1 == TypeNumber)
                {
                    builder.Append(":{");
                    if (TryGetProperty(PropInputSource2, out prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append("}");
                }
            }
            //GPO Skipping input count using extra colon
            if (2 == TypeNumber)
            {
                // The closing brace and the extra opening brace split the analog group into two.
                // After SerializeNetList wraps the block, the ':' split sees the inputs, then a
                // count, then one output gain per channel.
                builder.Append("}:{{" + this.ChannelCount + "}");
                for (int i = 1; i <= this.ChannelCount; i++)
                {
                    builder.Append(":{");
                    if (TryGetProperty(PropOutputGain + i, out CreatorProperty prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append("}");
                }
            }


            return builder.ToString();
        }

        private string SerializeAnalogNetlistShure()
        {
            //need extra formatting for inputs - devices with more than one input require a trailer
            StringBuilder builder = new StringBuilder();
            // For ChannelCount 2 this writes "{2}:{g,s}:{g,s}". A missing segment property writes
            // "F", which keeps the two-field shape.
            builder.Append("{" + this.ChannelCount + "}");

            for (int i = 1; i <= this.ChannelCount; i++)
            {
                builder.Append(":{");
                if (TryGetProperty(PropInputGain + i, out CreatorProperty prop))
                {
                    builder.Append(this.SerializePropertyValueToNetList(prop));
                }
                builder.Append(",");
                if (TryGetProperty("ledSegState" + i, out prop))
                {
                    builder.Append(this.SerializePropertyValueToNetList(prop));
                }
                else
                {
                    builder.Append("F");
                }
                builder.Append("}");
            }

            return builder.ToString();
        }

        private string SerializeShureWirelessNetlist(string typeString)
        {
            //need extra formatting for inputs - devices with more than one input require a trailer
            StringBuilder builder = new StringBuilder();
            // The MXWAPT titles write six comma-separated fields per channel, and every other
            // title writes txStatus,triggerState. These positions are the ones DeserializeNetList
            // indexes.
            builder.Append("{" + this.ChannelCount + "}"); //output device count first

            for (int i = 1; i <= this.ChannelCount; i++)
            {
                builder.Append(":{");

                if (typeString == "MXWAPT2" || typeString == "MXWAPT4" || typeString == "MXWAPT8")
                {
                    if (TryGetProperty("txAvailable" + i, out CreatorProperty prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append(",");
                    if (TryGetProperty("txStatus" + i, out prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append(",");
                    if (TryGetProperty(PropInputGain + i, out prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append(",");
                    if (TryGetProperty(PropTriggerState + i, out prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append(",");
                    if (TryGetProperty("ledStatus" + i, out prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append(",");
                    if (TryGetProperty(PropRedLed + i, out prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                }
                else
                {
                    if (TryGetProperty("txStatus" + i, out CreatorProperty prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                    builder.Append(",");
                    if (TryGetProperty(PropTriggerState + i, out prop))
                    {
                        builder.Append(this.SerializePropertyValueToNetList(prop));
                    }
                }

                builder.Append("}");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Serializes the vPGi devices
        /// </summary>
        /// <returns></returns>
        private string SerializeVpgiNetlist()
        {
            //need extra formatting for inputs - devices with more than one input require a trailer
            StringBuilder builder = new StringBuilder();
            // For TriggerCount 3 and TriggerStates [true], this writes "{3}:{O}:{F}:{F}". Indexes
            // past the end of TriggerStates write "F".
            builder.Append("{" + TriggerCount + "}"); //output device count first
            for (int i = 0; i < TriggerCount; i++)
            {
                builder.Append(":{");

                string val = "F";
                if (i < TriggerStates.Count)
                {
                    val = TriggerStates[i] ? "O" : "F";
                }

                builder.Append(val + "}");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Serializes the vPGo devices
        /// </summary>
        /// <returns></returns>
        private string SerializeVpgoNetlist()
        {
            //need extra formatting for inputs - devices with more than one input require a trailer
            StringBuilder builder = new StringBuilder();
            // Each action slot writes its serialized action state. "F" is written when
            // GetActionStateProperty returns null for that 1-based number.
            builder.Append("{" + ActionCount + "}"); //output device count first
            for (int i = 0; i < ActionCount; i++)
            {
                builder.Append(":{");
                string val = "F";
                CreatorProperty actionState = GetActionStateProperty(i + 1);
                if (actionState != null)
                {
                    val = SerializePropertyValueToNetList(actionState);
                }
                builder.Append(val + "}");
            }
            return builder.ToString();
        }

        #region IGPOWatcher Implementation
        void DeviceEndpointGpo.IGPOWatcher.OnPortLinkConnected(DeviceEndpointGpo.PortLinkArgs args)
        {
            // GPO port link events are passed on only when the cousin implements IGPOWatcher.
            // Otherwise they are dropped.
            var nw = SmartNodeEquivalent as DeviceEndpointGpo.IGPOWatcher;
            if (nw is null)
            {
                return;
            }

            nw.OnPortLinkConnected(args);
        }

        void DeviceEndpointGpo.IGPOWatcher.OnPortLinkRemoved(DeviceEndpointGpo.PortLinkArgs args)
        {
            // Removal follows the same forwarding rule as connection.
            var nw = SmartNodeEquivalent as DeviceEndpointGpo.IGPOWatcher;
            if (nw is null)
            {
                return;
            }

            nw.OnPortLinkRemoved(args);
        }
        #endregion

        /// <summary>
        /// A cousin implementing this interface overrides three things: value reading in
        /// DeserializePropertyValueFromNetList, value writing in SerializePropertyValueToNetList,
        /// and the ID from GetNetListID.
        /// </summary>
        public interface ISerializeForDeviceEndpoint
        {
            object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal);
            string GetNetListID();
            string SerializePropertyValueToNetList(CreatorProperty property, object val);
        }
    }
}
