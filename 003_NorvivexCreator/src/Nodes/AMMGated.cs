/*
 * Models one gated mixer block in the graph editor. Its channel count decides how many per-channel
 * properties, input ports, direct-out ports and trigger or action slots exist. New channels are
 * cloned from the channel 1 properties, and removed channels are deleted. The link type and link
 * ID, or the wiring back to a CRR node, decide which other AMMGated nodes share nom limit,
 * designated output and group mute values. Property edits arrive in OnPropertyValueChanged, which
 * dispatches to the resize, relink and sync helpers. Serialization writes one header group plus
 * one brace group per channel, and deserialization reads them back in the same order.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Views;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A VariableNode whose property set, port layout and netlist shape all follow ChannelCount.
    /// Most behaviour starts in OnPropertyValueChanged, which reacts to an edit by rebuilding
    /// properties and ports, or by copying values to the other nodes found through link ID or CRR
    /// wiring.
    /// </summary>
    public class AMMGated : VariableNode
    {
        #region Constants
        /// <summary>
        /// The first four left ports come before the channel inputs. InitializePortVisibility
        /// treats left port i as a channel input when 4 &lt;= i &lt; ChannelCount + 4.
        /// LeftPropNamePortOffset is set to this same number so that inputLabel1 lines up with left
        /// port 4.
        /// </summary>
        public const int ReservedLeftPorts = 4;
        /// <summary>
        /// Right port 0 is the main output and right port 1 is the Sum/Chain port. Direct outs
        /// start at index 2, so channel 1 drives right port 2 and channel 3 drives right port 4 in
        /// UpdatePortShape.
        /// </summary>
        public const int ReservedRightPorts = 2;
        /// <summary>
        /// Upper bound used in two places: MakeProperties pre-builds this many direct-out label
        /// properties, and the link ID handler resyncs this many group mute states.
        /// </summary>
        public const int MaxChannels = 32;

        /// <summary>
        /// Per-channel property names are these prefixes followed by the 1-based channel number,
        /// such as "inputMute3" or "threshold12". UpdateChannelProperties builds channels 2 and up
        /// by cloning the channel 1 property of each prefix.
        /// </summary>
        public const string PROP_INPUT_LABEL = "inputLabel";
        public const string PROP_INPUT_PRIORITY = "inputPriority";
        public const string PROP_INPUT_LEVEL = "inputLevel";
        public const string PROP_INPUT_MUTE = "inputMute";
        public const string PROP_INPUT_MUTE_GROUP = "inputMuteGroup";
        public const string PROP_THRESHOLD = "threshold";
        public const string PROP_AUTO_THRESHOLD = "autoThreshold";
        public const string PROP_BYPASS = "bypass";
        public const string PROP_DIRECT_OUTPUT = "directOutput";
        public const string PROP_LOW_FREQ = "lowFreq";
        public const string PROP_HIGH_FREQ = "hiFreq";
        public const string PROP_RMS_AVG = "rmsAvg";
        public const string PROP_DUCKER_DEPTH = "duckerDepth";
        public const string PROP_GATE_DEPTH = "gateDepth";
        public const string PROP_ATTACK = "attack";
        public const string PROP_HOLD = "hold";
        public const string PROP_DECAY = "decay";
        public const string PROP_NOM_GAIN = "nomGain";

        /// <summary>
        /// Output label properties are this prefix plus the 1-based right port index plus one.
        /// outName2 labels the Sum/Chain port, and outName3 onwards label the direct outs.
        /// </summary>
        public const string PROP_OUTPUT_LABEL = "outName";
        public const string PROP_OUTPUT_LEVEL = "outputLevel";
        public const string PROP_OUTPUT_MUTE = "outputMute";
        public const string PROP_OUTPUT_NOM_ATTENUATION = "outputNomAttenuation";
        public const string PROP_OUTPUT_NOM_LIMIT = "outputNomLimit";
        /// <summary>
        /// Saved copy of the nom limit that Port_OnLinkRemoved writes back when a CRR Sum link goes
        /// away. The nom limit handler refreshes it on every change made in Standalone or
        /// Master/Slave mode, and in CRR mode only when no combined nodes are found.
        /// </summary>
        public const string PROP_VIRGIN_NOM_LIMIT = "virginNomLimit";
        /// <summary>
        /// Holds one of four string forms: "None", "Last Mic Hold", "Ch.N", or "device;label;Ch.N"
        /// naming a channel on another node. The serializer turns the last form into
        /// "&lt;nodeID&gt;_N".
        /// </summary>
        public const string PROP_OUTPUT_DESIGNATED = "outputDesignated";

        /// <summary>
        /// The ATS settings below exist once per node rather than once per channel, and they are
        /// written in the header group of the netlist after the link ID.
        /// </summary>
        public const string PROP_ATS_ATTACK = "atsAttack";
        public const string PROP_ATS_RELEASE = "atsRelease";
        public const string PROP_ATS_MARGIN = "atsMargin";
        public const string PROP_ATS_SOURCE = "atsSource";
        public const string PROP_ATS_SENSITIVITY = "atsSensitivity";
        public const string PROP_ATS_LOW_FREQ_ = "atsLowFreq";
        public const string PROP_ATS_HIGH_FREQ = "atsHiFreq";
        public const string PROP_ATS_SLOPE = "atsSlope";
        public const string PROP_ATS_FILTER = "atsFilter";

        /// <summary>
        /// Backing property of ChannelCount. Trigger and action counts are kept at one more than
        /// this value.
        /// </summary>
        public const string PROP_CHANNEL_COUNT = "channelCount";
        /// <summary>
        /// Group mute state properties are this prefix plus a group number, such as
        /// "groupMuteState4". The mute handlers keep each one equal on every node returned by
        /// FindLinkedAmms.
        /// </summary>
        public const string PROP_GROUP_MUTE_STATE = "groupMuteState";
        /// <summary>
        /// Backing property of LinkType. Changes pass through OnBeforePropertyValueChange, where
        /// CRR can be refused, and then through the link-type branch of OnPropertyValueChanged.
        /// </summary>
        public const string PROP_LINK_TYPE = "ammLinkType";
        public const string PROP_LINK_ID = "ammLinkId";
        /// <summary>
        /// Backing property of HasDirectOuts. It is made read-only while online, and its value
        /// decides whether right ports 2 and up can be shown.
        /// </summary>
        public const string PROP_DIRECT_OUTS = "directOuts";
        /// <summary>
        /// Stores the NodeID of the CRR found when the Sum input was connected. Removal code can
        /// then still find that CRR after the link is gone, through FindNodeFromID.
        /// Port_OnLinkRemoved clears it at the end of every link removal.
        /// </summary>
        public const string PROP_CONNECTED_NODE_ID = "connectedNodeId";
        /// <summary>
        /// Port label text compared with both ends of links. A node in CRR mode reacts only to
        /// links landing on its left port labelled Sum, and a Master's right port 1 is relabelled
        /// to this text.
        /// </summary>
        public const string PORT_SUM = "Sum";
        public const string PORT_CHAIN = "Chain";
        /// <summary>
        /// Display value of the designated "last mic hold" choice. It is written to the netlist as
        /// "LMH" and read back from "LMH".
        /// </summary>
        public const string LAST_MIC_HOLD = "Last Mic Hold";
        public const string NONE = "None";
        /// <summary>
        /// Prefix of designated channel strings such as "Ch.5". It is stripped when serializing, so
        /// "Ch.5" goes out as "5" and "5" comes back as "Ch.5".
        /// </summary>
        public const string CH = "Ch.";

        public const int OUTPUT_NOMLIMIT_DEFAULT_COUNT = 3;
        /// <summary>
        /// Prefix of default channel labels and display names. Channel 3 gets the label "Mic 3" and
        /// display names such as "Mic 3 Gain".
        /// </summary>
        public const string DEFAULT_LABEL_HEADER = "Mic ";

        /// <summary>
        /// Used only by DeserializePropertyValueFromNetList, which maps "S" to Standalone for a
        /// property of this type and throws on any other text.
        /// </summary>
        public enum Link
        {
            Standalone,
            Linked
        }

        /// <summary>
        /// Held 0-based and written 1-based: Priority3 has value 2 and goes out as "3", and "3"
        /// reads back as (3 - 1) = Priority3.
        /// </summary>
        public enum AMMGatedPriorityOptions
        {
            Priority1,
            Priority2,
            Priority3,
            Priority4,
            Priority5
        }

        /// <summary>
        /// None is 0 and GrN is N, so casting to int gives the group number directly. Gr4 becomes
        /// 4, which addresses the property "groupMuteState4" in the mute handlers.
        /// </summary>
        public enum AMMGatedMuteGroupOptions
        {
            None,
            Gr1,
            Gr2,
            Gr3,
            Gr4,
            Gr5,
            Gr6,
            Gr7,
            Gr8,
            Gr9,
            Gr10,
            Gr11,
            Gr12,
            Gr13,
            Gr14,
            Gr15,
            Gr16,
            Gr17,
            Gr18,
            Gr19,
            Gr20,
            Gr21,
            Gr22,
            Gr23,
            Gr24,
            Gr25,
            Gr26,
            Gr27,
            Gr28,
            Gr29,
            Gr30,
            Gr31,
            Gr32
        }

        /// <summary>
        /// Written as "I" or "A". Choosing Input makes the ATS sensitivity property read-only in
        /// SetSensitivityEnable.
        /// </summary>
        public enum AtsSource
        {
            Input,
            AmbientInput
        }

        /// <summary>
        /// Written by removing "dB" from the enum name, so dB12 goes out as "12". It reads back as
        /// the string "12dB/oct".
        /// </summary>
        public enum AtsSlope
        {
            dB6,
            dB12
        }

        /// <summary>
        /// Decides how settings are shared. Master and Slave nodes group by equal non-zero link ID.
        /// CRR nodes group through the CRR feeding their Sum input. Standalone shares nothing. In
        /// the netlist the values are T, M, S and C.
        /// </summary>
        public enum AmmLinkType
        {
            Standalone,
            Master,
            Slave,
            CRR
        }

        /// <summary>
        /// Link ID choices. A link ID of 0 never forms a group in FindGatedAmmsOfSameLinkId, and
        /// ChangeToMaster or ChangeToSlave replace "0" with "1".
        /// </summary>
        public enum AMMGatedLinkIdOptions
        {
            Id0,
            Id1,
            Id2,
            Id3,
            Id4,
            Id5,
            Id6,
            Id7,
            Id8
        }

        public enum AMMGatedDesignatedOptions
        {
            None,
            Ch1,
            Ch2,
            Ch3,
            Ch4,
            Ch5,
            Ch6,
            Ch7,
            Ch8,
            Ch9,
            Ch10,
            Ch11,
            Ch12,
            Ch13,
            Ch14,
            Ch15,
            Ch16,
            Ch17,
            Ch18,
            Ch19,
            Ch20,
            Ch21,
            Ch22,
            Ch23,
            Ch24,
            Ch25,
            Ch26,
            Ch27,
            Ch28,
            Ch29,
            Ch30,
            Ch31,
            Ch32,
            LastMicHold
        }


        /// <summary>
        /// Static brush and font shared by every instance to draw the link-mode letter and the link
        /// ID in Paint.
        /// </summary>
        private static readonly SolidBrush BlackBrush = new SolidBrush(Color.Black);
        private static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
        #endregion

        #region Variables
        /// <summary>
        /// While true, UpdateLeftPorts and UpdateRightPorts return at once. It is raised around
        /// trigger/action count changes so that the port layout is recomputed once afterwards, not
        /// part way through.
        /// </summary>
        private bool skipUpdatePortObjectBounds = false;

        /// <summary>
        /// Snapshot of one logic link made by BackupLogicLinks. It holds the label text and owner
        /// node of both ends plus a detached shallow copy of the link, which is enough for
        /// RestoreLogicLinks to find new ports by label and reattach the copy.
        /// </summary>
        public class LogicIOInfo
        {
            public string FromPortLabel { get; set; }
            public AbstractNode FromParentNode { get; set; }
            public string ToPortLabel { get; set; }
            public AbstractNode ToParentNode { get; set; }
            public GraphLink Link { get; set; }
        }

        // <FromPortLabel, <FromParentNode Instance, ToPortLabel, ToParentNode Instance, New GraphLink>>[]
        private Dictionary<string, List<LogicIOInfo>> TopPortInfo = new Dictionary<string, List<LogicIOInfo>>();

        // <FromPortLabel, <FromParentNode Instance, ToPortLabel, ToParentNode Instance, GraphLink>>
        private Dictionary<string, List<LogicIOInfo>> BottomPortInfo = new Dictionary<string, List<LogicIOInfo>>();
        #endregion

        #region Constructors
        /// <summary>
        /// Tells the base class how to name port labels. Left labels come from inputLabel
        /// properties offset past the four reserved ports, and right labels come from outName
        /// properties. Both link-state flags start false.
        /// </summary>
        public AMMGated() : base()
        {
            IsLinkConnected = false;
            AllowAddToTimer = false;
            LeftPropNamePrefix = PROP_INPUT_LABEL;
            LeftPropNamePortOffset = ReservedLeftPorts;
            RightPropNamePrefix = PROP_OUTPUT_LABEL;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The second index "15" is handled here and every other index goes to the base class. The
        /// netlist value is parsed and written to the matching property. Returns false only when
        /// that property is missing or the value does not parse. A missing second property still
        /// returns true.
        /// </summary>
        public override bool UpdateModuleProperty(string netListVal, string netListIndex1, string netListIndex2, string netListIndex3)
        {
            // setting virgin nom limit when deserialize
            if ("15".Equals(netListIndex2))
            {
                CreatorProperty prop1 = FindProperty(netListIndex1, netListIndex2, null);
                if (prop1 == null)
                {
                    return false;
                }

                object netListVal1 = DeserializePropertyValueFromNetList(prop1, netListVal);
                if (netListVal1 == null)
                {
                    return false;
                }
                else
                {
                    // The four false flags followed by true are passed unchanged by every
                    // netlist-driven write in this method, here and for the second property.
                    prop1.SetValue(netListVal1, false, false, false, true);
                }

                // The same raw netlist value is also parsed for the property with second index "3"
                // under the same first index, so both properties end up with it. The value is
                // skipped if it fails to parse for that property.
                CreatorProperty prop2 = FindProperty(netListIndex1, "3", null);
                if (prop2 == null)
                    return true;

                object netListVal2 = DeserializePropertyValueFromNetList(prop2, netListVal);
                if (netListVal2 != null)
                    prop2.SetValue(netListVal2, false, false, false, true);

                return true;
            }

            return base.UpdateModuleProperty(netListVal, netListIndex1, netListIndex2, netListIndex3);
        }

        // Used to tell whether direct outputs are enabled
        public bool HasDirectOuts
        {
            // Reads directOuts as a bool. If the property is absent, the getter returns false and
            // the setter does nothing, so that node never shows direct-out ports.
            get
            {
                if (TryGetProperty(PROP_DIRECT_OUTS, out CreatorProperty prop))
                {
                    return Convert.ToBoolean(prop.Value);
                }

                return false;
            }
            set
            {
                if (TryGetProperty(PROP_DIRECT_OUTS, out CreatorProperty prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Falls back to Standalone when the linkType property does not exist. Port visibility,
        /// height, badge drawing and all link logic then treat the node as unlinked.
        /// </summary>
        public AmmLinkType LinkType
        {
            get
            {
                if (TryGetProperty(PROP_LINK_TYPE, out CreatorProperty prop))
                {
                    return (AmmLinkType)prop.Value;
                }

                return AmmLinkType.Standalone;
            }
            set
            {
                if (TryGetProperty(PROP_LINK_TYPE, out CreatorProperty prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Returns the link ID as text. An absent property gives an empty string, which
        /// int.TryParse in FindGatedAmmsOfSameLinkId rejects, so such a node groups with nothing.
        /// </summary>
        public string LinkId
        {
            get
            {
                if (TryGetProperty(PROP_LINK_ID, out CreatorProperty prop))
                {
                    return prop.Value.ToString();
                }

                return string.Empty;
            }
            set
            {
                if (TryGetProperty(PROP_LINK_ID, out CreatorProperty prop))
                {
                    prop.Value = value;
                }
            }
        }

        // Used to tell how many programmable channels there are
        public int ChannelCount
        {
            // Returns 0 when channelCount is missing. With 0 channels no channel ports are shown,
            // no direct outs are shown, and serialization writes no channel groups.
            get
            { 
                if(TryGetProperty(PROP_CHANNEL_COUNT, out CreatorProperty prop))
                {
                    return Convert.ToInt32(prop.Value);
                }

                return 0;
            }
            // After storing the count, sets both trigger and action counts to one more than it,
            // then rebuilds visibility, width and bounds once. For example, 8 channels give 9
            // triggers and 9 actions.
            set
            {
                if (TryGetProperty(PROP_CHANNEL_COUNT, out CreatorProperty prop))
                {
                    prop.Value = value;
                }

                // no port updates when the channel count is changed
                skipUpdatePortObjectBounds = true;

                // The skip flag is held across both assignments, so any UpdateLeftPorts or
                // UpdateRightPorts call they cause returns early. InitializePortVisibility and
                // SyncSizeForcibly below then lay the ports out once.
                TriggerCount = value + 1;
                ActionCount = value + 1;

                skipUpdatePortObjectBounds = false;

                InitializePortVisibility();
                CalculateWidthForLogicVisibility();
                SyncSizeForcibly();
            }
        }
        #endregion

        #region Variable subnode
        /// <summary>
        /// Processes node properties and makes them available to the PropertyPanel
        /// </summary>
        protected override void InitializeSubNode()
        {
            // "Mute" becomes the prefix of trigger display names built in UpdateTriggerProperties,
            // such as "Mute Active 2". The trigger count is set to ChannelCount + 1 with port
            // updates suppressed, before the base class initializes.
            TriggerPropertyPrefix = "Mute";
            skipUpdatePortObjectBounds = true;
            TriggerCount = ChannelCount + 1;
            skipUpdatePortObjectBounds = false;
            
            base.InitializeSubNode();

            InitializePortVisibility();

            // Removing each handler before adding it keeps repeated initialization from attaching
            // it twice, so OnNodeRemoved and OnLogicVisibilityChanged each run once per event.
            NodeRemoved -= OnNodeRemoved;
            NodeRemoved += OnNodeRemoved;

            LogicVisibilityChanged -= OnLogicVisibilityChanged;
            LogicVisibilityChanged += OnLogicVisibilityChanged;

            // Applies the right-port spacing and the ATS read-only states from the property values
            // that are current when the subnode is set up.
            SetBasePortSpacing(LinkType);
            SetSensitivityEnable();
            SetFilterPropEnable();
        }

        // Creates and returns the subnode form
        protected override Forms.AbstractForm CreateNodeForm()
        {
            return new AMMGatedForm(this);
        }

        protected override List<AbstractNode> GetRelatedNodes_Labels(Views.GraphDoc graphDoc)
        {
            // The label-related node list comes from the AutoMicMix helper, so both node types
            // return the same set for a given document.
            return AutoMicMix.RelatedNodes_Labels(graphDoc);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each online/offline switch refreshes the open form's level meter, meter panel and both
        /// link dropdowns. It also locks directOuts while online, the same condition that disables
        /// the context menu toggle in CreateContextMenu.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            if (NodeForm != null)
            {
                NodeForm.UpdateLevelMeter();

                // form related process
                if (NodeForm is AMMGatedForm AmmForm)
                {
                    AmmForm.InitializeMeterPanel(online);
                    AmmForm.UpdateLinkTypeDropDown();
                    AmmForm.UpdateLinkIdDropDown();
                }
            }
            // GetProperty is dereferenced directly, so this line expects the directOuts property
            // to exist on every instance.
            GetProperty(PROP_DIRECT_OUTS).ReadOnly = online;
        }

        // adding or removing action properties when the action count is changed
        protected override void UpdateActionProperties(int oldActionCount, int newActionCount)
        {
            if (oldActionCount == newActionCount)
            {
                return;
            }

            // case if the old value is bigger than the new value
            if (oldActionCount > newActionCount)
            {
                // Each of the four action property families is checked separately, so a slot that
                // lacks one family still loses the others.
                for (int i = oldActionCount; i > newActionCount; i--)
                {
                    if (TryGetProperty($"{PropActionState}{i}", out CreatorProperty prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropActionLabel}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropActionProperty}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropActionPortLabel}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                }

                return;
            }

            // adding the properties
            string firstPortLabel = "actionProperty2";
            // Templates: actionState and actionLabel clone from slot 1, while actionProperty and
            // actionPortLabel clone from slot 2. At i = 2 those two already exist and are skipped.
            var actionProperty = GetProperty(firstPortLabel);

            string actionStateLabel = "actionState1";
            var actionState = GetProperty(actionStateLabel);

            string actionLabelFirst = "actionLabel1";
            var actionLabel = GetProperty(actionLabelFirst);

            string firstActionPortLabelString = "actionPortLabel2";
            var actionPortLabel = GetProperty(firstActionPortLabelString);
            for (int i = 2; i <= newActionCount; i++)
            {
                int index = i - 1;
                if (actionProperty != null)
                {
                    string newPortLabel = $"{PropActionProperty}{i}";
                    if (GetProperty(newPortLabel) == null)
                    {
                        var newPortInfo = actionProperty.Info.Clone(firstPortLabel, newPortLabel);
                        {
                            // different between the firstPortLabel value and the newPortLabel
                            newPortInfo.Value = actionProperty.Value.ToString().Replace("1", index.ToString());

                            newPortInfo.DisplayName = $"{ActionPropertyPrefix} {i}";
                            // NetListIndex2 holds the slot number, so each cloned action property
                            // addresses its own netlist slot. Clones without it keep the
                            // template's index.
                            newPortInfo.NetListIndex2 = i.ToString();
                        }
                        var newProperty = NodeProperty.CreateInstance(this, newPortInfo);
                        if (newProperty != null)
                        {
                            this.AddClonedProperty(newProperty);
                            this.RebindPropertyEvents(newProperty);
                        }
                    }
                }

                if (actionState != null)
                {
                    string newActionState = $"{PropActionState}{i}";
                    if (GetProperty(newActionState) == null)
                    {
                        var newActionState2Info = actionState.Info.Clone(actionStateLabel, newActionState);
                        {
                            newActionState2Info.DisplayName = $"{ActionPropertyPrefix} State {i}";
                            newActionState2Info.NetListIndex2 = i.ToString();
                        }
                        var newActionStateX = NodeProperty.CreateInstance(this, newActionState2Info);
                        if (newActionStateX != null)
                        {
                            this.AddClonedProperty(newActionStateX);
                            this.RebindPropertyEvents(newActionStateX);
                        }
                    }
                }

                if (actionLabel != null)
                {
                    string actionLabelString = $"{PropActionLabel}{i}";
                    if (GetProperty(actionLabelString) == null)
                    {
                        var actionLabelInfo = actionLabel.Info.Clone(actionLabelFirst, actionLabelString);
                        {
                            actionLabelInfo.DisplayName = $"{ActionPropertyPrefix} Label {i}";
                        }
                        var actionLabelX = NodeProperty.CreateInstance(this, actionLabelInfo);
                        if (actionLabelX != null)
                        {
                            this.AddClonedProperty(actionLabelX);
                            this.RebindPropertyEvents(actionLabelX);
                        }
                    }
                }

                if (actionPortLabel != null)
                {
                    string actionPortLabelString = $"{PropActionPortLabel}{i}";
                    if (GetProperty(actionPortLabelString) == null)
                    {
                        var actionPortLabelInfo = actionPortLabel.Info.Clone(firstActionPortLabelString, actionPortLabelString);
                        var actionPortLabelX = NodeProperty.CreateInstance(this, actionPortLabelInfo);
                        if (actionPortLabelX != null)
                        {
                            // update the value which is different between actionPortLabelInfo and firstActionPortLabelString
                            if (int.TryParse(actionPortLabelInfo.Value.ToString(), out int temp))
                            {
                                actionPortLabelX.Value = i - 1;
                            }

                            this.AddClonedProperty(actionPortLabelX);
                            this.RebindPropertyEvents(actionPortLabelX);
                        }
                    }
                }
            }
        }

        // adding or removing trigger properties when the trigger count is changed
        protected override void UpdateTriggerProperties(int oldTriggerCount, int newTriggerCount)
        {
            if (oldTriggerCount == newTriggerCount)
            {
                return;
            }

            // case if the old value is bigger than the new value
            if (oldTriggerCount > newTriggerCount)
            {
                for (int i = oldTriggerCount; i > newTriggerCount; i--)
                {
                    if (TryGetProperty($"{PropDigital}{i}", out CreatorProperty prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropDigitalOn}{i}", out prop))
                    {
                        // Only the digital ON/OFF properties are subscribed when they are created,
                        // so only they are unsubscribed before removal.
                        UnsubscribeProperty(prop);
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropDigitalOff}{i}", out prop))
                    {
                        UnsubscribeProperty(prop);
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerLabel}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerProperty}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerCondition}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerThresholdBool}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerThresholdInt}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerThresholdDouble}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerIncrement}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerOverride}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerState}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                    if (TryGetProperty($"{PropTriggerPortLabel}{i}", out prop))
                    {
                        Properties.Remove(prop);
                    }
                }

                return;
            }

            // adding the properties
            string firstPortLabel = "digital1";
            var digital = GetProperty(firstPortLabel);

            string digitalOnLabel = "digitalON1";
            var digitalOn = GetProperty(digitalOnLabel);
            string digitalOffLabel = "digitalOFF1";
            var digitalOff = GetProperty(digitalOffLabel);

            string labelString = "label1";
            var label = GetProperty(labelString);

            string triggerPropertyString = "triggerProperty2";
            var triggerProperty = GetProperty(triggerPropertyString);

            string conditionStringFirst = "triggerCondition1";
            var triggerCondition = GetProperty(conditionStringFirst);

            string triggerThresholdBoolString = "triggerThresholdBoolean1";
            var triggerThresholdBool = GetProperty(triggerThresholdBoolString);

            string triggerThresholdDoubleString = "triggerThresholdDouble1";
            var triggerThresholdDouble = GetProperty(triggerThresholdDoubleString);

            string triggerThresholdIntString = "triggerThresholdInteger1";
            var triggerThresholdInt = GetProperty(triggerThresholdIntString);

            string triggerIncrementString = "triggerIncrement1";
            var triggerIncrement = GetProperty(triggerIncrementString);

            string triggerOverrideString = "triggerOverride1";
            var triggerOverride = GetProperty(triggerOverrideString);

            string triggerStateString = "triggerState1";
            var triggerState = GetProperty(triggerStateString);

            string firstTriggerPortLabel = "triggerPortLabel2";
            var triggerPortLabel = GetProperty(firstTriggerPortLabel);
            for (int i = 2; i <= newTriggerCount; i++)
            {
                int index = i - 1;
                if (digital != null)
                {
                    string digitalLabelString = $"{PropDigital}{i}";
                    if (GetProperty(digitalLabelString) == null)
                    {
                        var newDigitalInfo = digital.Info.Clone(firstPortLabel, digitalLabelString);
                        {
                            // Display numbering is one below the slot number here and for the
                            // ON/OFF and label names: slot 3 shows as "Mute Active 2". The trigger
                            // state display name further down uses the slot number itself.
                            newDigitalInfo.DisplayName = $"{TriggerPropertyPrefix} Active {index}";
                        }
                        var newDigital = TriggerControlProperty.CreateInstance(this, newDigitalInfo);
                        if (newDigital != null)
                        {
                            this.AddClonedProperty(newDigital);

                            this.RebindPropertyEvents(newDigital);
                        }
                    }
                }

                if (digitalOn != null)
                {
                    string digitalLabelString = $"{PropDigitalOn}{i}";
                    if (GetProperty(digitalLabelString) == null)
                    {
                        var newDigitalOnInfo = digitalOn.Info.Clone(digitalOnLabel, digitalLabelString);
                        {
                            newDigitalOnInfo.DisplayName = $"{TriggerPropertyPrefix} Active ON {index}";
                        }
                        var newDigitalOn = NodeProperty.CreateInstance(this, newDigitalOnInfo);
                        if (newDigitalOn != null)
                        {
                            this.AddClonedProperty(newDigitalOn);
                            this.RebindPropertyEvents(newDigitalOn);
                            // These clones are also subscribed, matching the unsubscribe done when
                            // their slot is removed.
                            this.SubscribeProperty(newDigitalOn);
                        }
                    }
                }

                if (digitalOff != null)
                {
                    string digitalLabelString = $"{PropDigitalOff}{i}";
                    if (GetProperty(digitalLabelString) == null)
                    {
                        var newDigitalOffInfo = digitalOff.Info.Clone(digitalOffLabel, digitalLabelString);
                        {
                            newDigitalOffInfo.DisplayName = $"{TriggerPropertyPrefix} Active OFF {index}";
                        }
                        var newDigitalOff = NodeProperty.CreateInstance(this, newDigitalOffInfo);
                        if (newDigitalOff != null)
                        {
                            this.AddClonedProperty(newDigitalOff);
                            this.RebindPropertyEvents(newDigitalOff);
                            this.SubscribeProperty(newDigitalOff);
                        }
                    }
                }

                if (label != null)
                {
                    string labelString2 = $"{PropTriggerLabel}{i}";
                    if (GetProperty(labelString2) == null)
                    {
                        var newLabelInfo = label.Info.Clone(labelString, labelString2);
                        {
                            newLabelInfo.DisplayName = $"{TriggerPropertyPrefix} Label {index}";
                        }
                        var newLabel = NodeProperty.CreateInstance(this, newLabelInfo);
                        if (newLabel != null)
                        {
                            this.AddClonedProperty(newLabel);
                            this.RebindPropertyEvents(newLabel);
                        }
                    }
                }

                if (triggerPortLabel != null)
                {
                    string portLabelString = $"{PropTriggerPortLabel}{i}";
                    if (GetProperty(portLabelString) == null)
                    {
                        var newTriggerProperyInfo2 = triggerPortLabel.Info.Clone(firstTriggerPortLabel, portLabelString);
                        var newTriggerPropery2 = NodeProperty.CreateInstance(this, newTriggerProperyInfo2);
                        if (newTriggerPropery2 != null)
                        {
                            // update the value which is different between newTriggerProperyInfo2 and firstTriggerPortLabel
                            if (int.TryParse(newTriggerProperyInfo2.Value.ToString(), out int temp))
                            {
                                // Same rule as for action port labels: trigger port label N gets N
                                // - 1 when the cloned value is numeric.
                                newTriggerPropery2.Value = i - 1;
                            }

                            AddClonedProperty(newTriggerPropery2);
                            RebindPropertyEvents(newTriggerPropery2);
                        }
                    }
                }

                if (triggerProperty != null)
                {
                    string triggerProperyString = $"{PropTriggerProperty}{i}";
                    if (GetProperty(triggerProperyString) == null)
                    {
                        var newTriggerProperyInfo = triggerProperty.Info.Clone(triggerPropertyString, triggerProperyString);
                        {
                            // different between the firstPortLabel value and the newPortLabel value
                            newTriggerProperyInfo.Value = triggerProperty.Value.ToString().Replace("1", index.ToString());
                        }
                        var newTriggerPropery = NodeProperty.CreateInstance(this, newTriggerProperyInfo);
                        if (newTriggerPropery != null)
                        {
                            this.AddClonedProperty(newTriggerPropery);
                            this.RebindPropertyEvents(newTriggerPropery);
                        }
                    }
                }

                if (triggerCondition != null)
                {
                    string triggerConditionString = $"{PropTriggerCondition}{i}";
                    if (GetProperty(triggerConditionString) == null)
                    {
                        var newTriggerConditionInfo = triggerCondition.Info.Clone(conditionStringFirst, triggerConditionString);
                        var newTriggerConditon = NodeProperty.CreateInstance(this, newTriggerConditionInfo);
                        if (newTriggerConditon != null)
                        {
                            this.AddClonedProperty(newTriggerConditon);
                            this.RebindPropertyEvents(newTriggerConditon);
                        }
                    }
                }

                if (triggerThresholdBool != null)
                {
                    string triggerThresholdBoolStringX = $"{PropTriggerThresholdBool}{i}";
                    if (GetProperty(triggerThresholdBoolStringX) == null)
                    {
                        var tiggerThresholdBoolInfo = triggerThresholdBool.Info.Clone(triggerThresholdBoolString, triggerThresholdBoolStringX);
                        var triggerThresholdBoolQ = NodeProperty.CreateInstance(this, tiggerThresholdBoolInfo);
                        if (triggerThresholdBoolQ != null)
                        {
                            AddClonedProperty(triggerThresholdBoolQ);
                            RebindPropertyEvents(triggerThresholdBoolQ);
                        }
                    }
                }

                if (triggerThresholdDouble != null)
                {
                    string thresholdDoubpleStingX = $"{PropTriggerThresholdDouble}{i}";
                    if (GetProperty(thresholdDoubpleStingX) == null)
                    {
                        var triggerThresholdDoubleInfo = triggerThresholdDouble.Info.Clone(triggerThresholdDoubleString, thresholdDoubpleStingX);
                        var triggerThresholdDoubleX = NodeProperty.CreateInstance(this, triggerThresholdDoubleInfo);
                        if (triggerThresholdDoubleX != null)
                        {
                            AddClonedProperty(triggerThresholdDoubleX);
                            RebindPropertyEvents(triggerThresholdDoubleX);
                        }
                    }
                }

                if (triggerThresholdInt != null)
                {
                    string triggerThresholdIntS = $"{PropTriggerThresholdInt}{i}";
                    if (GetProperty(triggerThresholdIntS) == null)
                    {
                        var triggerThresholdIntInfo = triggerThresholdInt.Info.Clone(triggerThresholdIntString, triggerThresholdIntS);
                        var triggerThresholdIntX = NodeProperty.CreateInstance(this, triggerThresholdIntInfo);
                        if (triggerThresholdIntX != null)
                        {
                            AddClonedProperty(triggerThresholdIntX);
                            RebindPropertyEvents(triggerThresholdIntX);
                        }
                    }
                }

                if (triggerIncrement != null)
                {
                    string triggerIncement2 = $"{PropTriggerIncrement}{i}";
                    if (GetProperty(triggerIncement2) == null)
                    {
                        var newTriggerIncrementInfo = triggerIncrement.Info.Clone(triggerIncrementString, triggerIncement2);
                        var newTrggerIncrement = NodeProperty.CreateInstance(this, newTriggerIncrementInfo);
                        if (newTrggerIncrement != null)
                        {
                            AddClonedProperty(newTrggerIncrement);
                            RebindPropertyEvents(newTrggerIncrement);
                        }
                    }
                }

                if (triggerOverride != null)
                {
                    string triggerOverrideString3 = $"{PropTriggerOverride}{i}";
                    if (GetProperty(triggerOverrideString3) == null)
                    {
                        var newTriggerOverrideInfo = triggerOverride.Info.Clone(triggerOverrideString, triggerOverrideString3);
                        var newTriggerOverride = NodeProperty.CreateInstance(this, newTriggerOverrideInfo);
                        if (newTriggerOverride != null)
                        {
                            AddClonedProperty(newTriggerOverride);
                            RebindPropertyEvents(newTriggerOverride);
                        }
                    }
                }

                if (triggerState != null)
                {
                    string triggerStateString2 = $"{PropTriggerState}{i}";
                    if (GetProperty(triggerStateString2) == null)
                    {
                        var newTriggerStateInfo = triggerState.Info.Clone(triggerStateString, triggerStateString2);
                        {
                            newTriggerStateInfo.DisplayName = $"{TriggerPropertyPrefix} Trigger State {i}";
                        }
                        var newTriggerState = NodeProperty.CreateInstance(this, newTriggerStateInfo);
                        if (newTriggerState != null)
                        {
                            this.AddClonedProperty(newTriggerState);
                            this.RebindPropertyEvents(newTriggerState);
                        }
                    }
                }
            }
        }

        // Hide / show channel ports and direct out ports
        public void InitializePortVisibility()
        {
            // Keeps the visibility changes and link clearing below out of undo history. The flag
            // is reset after the height is recomputed at the end.
            if (Document != null)
            {
                Document.SkipsUndoManager = true;
            }

            if (LeftPorts == null || RightPorts == null)
            {
                return;
            }

            for (int i = 0; i < LeftPorts.Count; i++)
            {
                if (LeftPorts.Count > i)
                {
                    // Reserved left ports by mode. Standalone shows only port 0. Master shows 0, 1
                    // and 2. Slave shows 0 to 3. CRR shows 0 and 3. Channel ports 4.. are shown up
                    // to ChannelCount + 3, so 2 channels show ports 4 and 5 and hide port 6
                    // onward.
                    bool isVisible = i < ReservedLeftPorts || i < ChannelCount + ReservedLeftPorts;
                    if (i < ReservedLeftPorts)
                    {
                        isVisible &= LinkType != AmmLinkType.Standalone;

                        if (i == 0)
                        {
                            isVisible = true;
                        }

                        if (i == 1 || i == 2)
                        {
                            isVisible &= LinkType != AmmLinkType.CRR;
                        }

                        if (i == 3)
                        {
                            isVisible &= LinkType == AmmLinkType.Slave || LinkType == AmmLinkType.CRR;
                        }
                    }

                    var port = LeftPorts[i];
                    port.Visible = isVisible;
                    port.Printable = isVisible;

                    // disconnect the port in case it's hidden
                    if (!isVisible)
                    {
                        // Hiding a port also drops its links, so no connection remains on a port
                        // the user cannot see or reach.
                        port.ClearLinks();
                    }

                    var portLabel = port.Label;
                    if (portLabel != null)
                    {
                        portLabel.Visible = isVisible;
                        portLabel.Printable = isVisible;
                    }
                }
            }

            for (int i = 0; i < RightPorts.Count; i++)
            {
                if (RightPorts.Count > i)
                {
                    // Right ports: port 0 is always shown, and port 1 only in a linked mode. Port
                    // i >= 2 needs direct outs enabled and i < ChannelCount + 2. For example, 4
                    // channels with direct outs show ports 2 to 5 and hide 6 onward.
                    bool isVisible = (i < ReservedRightPorts || HasDirectOuts) && i < ChannelCount + ReservedRightPorts;
                    if (i == 0)
                    {
                        isVisible = true;
                    }

                    if (i == 1)
                    {
                        isVisible &= LinkType != AmmLinkType.Standalone;
                    }

                    var port = RightPorts[i];
                    port.Visible = isVisible;
                    port.Printable = isVisible;

                    // disconnect the port in case it's hidden
                    if (!isVisible)
                    {
                        port.ClearLinks();
                    }

                    // Right port i is labelled by outName(i + 1), so the grid hides exactly the
                    // label properties whose ports are hidden.
                    var property = GetProperty(PROP_OUTPUT_LABEL + (i + 1));
                    if (property != null)
                    {
                        property.Browsable = isVisible;
                    }

                    var portLabel = RightPorts[i].Label;
                    if (portLabel != null)
                    {
                        portLabel.Visible = isVisible;
                        portLabel.Printable = isVisible;
                    }
                }
            }

            // Port bounds are refreshed before Height, and CalculateBodyHeight adds badge room in
            // linked modes.
            UpdatePortObjectsBounds();

            Height = CalculateBodyHeight();

            if (Document != null)
            {
                Document.SkipsUndoManager = false;
            }
        }

        /// <summary>
        /// After the base drawing, linked modes get a letter 20 units in from the body's
        /// bottom-right corner: M, S or C. Master and Slave also draw their link ID near the
        /// top-right. Standalone draws nothing extra.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            Point p = new Point((int)Body.Right - 20, (int)Body.Bottom - 20);
            Point p2 = new Point((int)Body.Right - 20, (int)Body.Top + 4);
            var type = LinkType;
            if (type == AmmLinkType.Master || type == AmmLinkType.Slave || type == AmmLinkType.CRR)
            {
                string letter = "";
                if (type == AmmLinkType.Master)
                {
                    letter = "M";
                }
                else if (type == AmmLinkType.Slave)
                {
                    letter = "S";
                }
                else if (type == AmmLinkType.CRR)
                {
                    letter = "C";
                }

                g.DrawString(letter, DefaultFont, BlackBrush, p);

                if (type != AmmLinkType.CRR)
                {
                    // The link ID text is read through GetProperty, so this drawing path needs the
                    // linkId property.
                    g.DrawString(GetProperty(PROP_LINK_ID).GetValue().ToString(), DefaultFont, BlackBrush, p2);
                }
            }
        }

        /// <summary>
        /// Linked modes add 22 to the base height, so a base of 120 becomes 142, leaving room for
        /// the badge Paint draws at the bottom.
        /// </summary>
        protected override float CalculateBodyHeight()
        {
            float height = base.CalculateBodyHeight();

            var type = LinkType;
            if (type == AmmLinkType.Master || type == AmmLinkType.Slave || type == AmmLinkType.CRR)
            {
                return height + 22;
            }

            return height;
        }

        public override void UpdatePortShape()
        {
            // Right port 0 takes its muted look from outputMute. The cast needs the property to
            // hold a bool.
            ChangePortMute(PortAlign.RIGHT, 0, (bool)this[PROP_OUTPUT_MUTE]);

            // Direct outs mirror their channel's mute: inputMute1 drives right port 2 and
            // inputMuteN drives port N + 1. Without direct outs only the main output is updated.
            if (HasDirectOuts)
            {
                for (int i = 0; i < ChannelCount; i++)
                {
                    ChangePortMute(PortAlign.RIGHT, i + ReservedRightPorts, (bool)this[PROP_INPUT_MUTE + (i + 1)]);
                }
            }
        }

        /// <summary>
        /// The incoming definitions carry one direct-out label template, outName3. It is taken out
        /// and replaced by 32 labels, outName3 to outName34, with values "1" to "32" and names
        /// "Direct Out N Label", before the base builds the collection.
        /// </summary>
        protected override CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            List<CreatorPropertyInfo> nodePropertyList = new List<CreatorPropertyInfo>(nodePropertyInfoList);
            // First throws if no outName3 definition is supplied, so the node's property
            // definitions must include that template.
            var templateOutPortLabelProp = nodePropertyList.First(p => string.Equals(p.Name, PROP_OUTPUT_LABEL + 3));
            nodePropertyList.Remove(templateOutPortLabelProp);

            List<CreatorPropertyInfo> outLabelProps = new List<CreatorPropertyInfo> { templateOutPortLabelProp };
            for (int i = 1; i < MaxChannels; i++)
            {
                // For i = 1 the clone is named outName4, and for i = 31 it is outName34, giving 32
                // entries including the template.
                CreatorPropertyInfo prop = templateOutPortLabelProp.Clone(PROP_OUTPUT_LABEL + 3, PROP_OUTPUT_LABEL + (2 + i + 1));
                outLabelProps.Add(prop);
            }

            for (int i = 0; i < outLabelProps.Count; i++)
            {
                var outLabelProp = outLabelProps[i];
                outLabelProp.DisplayName = $"Direct Out {i + 1} Label";
                outLabelProp.Value = $"{i + 1}";
                // If channelCount is not yet present, ChannelCount returns 0 and every direct-out
                // label starts hidden. InitializePortVisibility later sets Browsable from the
                // actual port visibility.
                outLabelProp.Browsable = i < ChannelCount;
            }

            nodePropertyList.AddRange(outLabelProps);

            return base.MakeProperties(nodePropertyList.ToArray());
        }

        protected override void UpdateLeftPorts()
        {
            // While the skip flag is raised during count changes, the base port update is skipped
            // on both sides.
            if (skipUpdatePortObjectBounds)
                return;

            base.UpdateLeftPorts();
        }

        protected override void UpdateRightPorts()
        {
            if (skipUpdatePortObjectBounds)
                return;

            base.UpdateRightPorts();
        }

        /// <summary>
        /// Shortens every left and right port label to 70% of the configured body width. A body 200
        /// wide allows labels up to 140, as measured by TrimLabel.
        /// </summary>
        public void TrimPortLabels()
        {
            foreach (var port in LeftPorts)
            {
                port.Label.Text = TrimLabel(port.Label.Text, (int)(NodeInfo.BodyInfo.Size.Width * 0.7));
            }
            foreach (var port in RightPorts)
            {
                port.Label.Text = TrimLabel(port.Label.Text, (int)(NodeInfo.BodyInfo.Size.Width * 0.7));
            }
        }

        /// <summary>
        /// Set true only while Port_OnLinkConnected runs UpdateOutputDesignated, and false again
        /// right after.
        /// </summary>
        public bool IsLinkConnected { get; set; }
        /// <summary>
        /// Traces a new link's source back to a CRR, either directly or through an AudioRouteTx and
        /// its peer Rx. CRR syncing runs only if this node is in CRR mode, the link landed on its
        /// Sum port, and the CRR port label is one listed in CRR.PortLabelsOfCrrLinked.
        /// </summary>
        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkConnected(sender, args);

            var targetPort = args.OwnerPort;
            NodePort fromPort = args.Link.FromNodePort;
            AbstractNode FromAbstractNode = args.Link.FromAbstractNode;

            // When the Sum of CRR type AMM is connected, update the Max Nom Limit of the other AMMs connected to the CRR's same port, and also make their Sum connecting ports the same
            Tuple<CRR, string> crrLabelTuple = new Tuple<CRR, string>(null, null);
            // Sources that are neither a CRR nor an AudioRouteTx leave both tuple items null, and
            // the label test then decides whether CRR syncing runs.
            if (FromAbstractNode is CRR crr)
            {
                crrLabelTuple = new Tuple<CRR, string>(crr, fromPort.Label.Text);
            }
            else if(FromAbstractNode is AudioRouteTx txNode)
            {
                crrLabelTuple = FindCrrConnectedToAudioRouteTx(txNode);
            }

            if (LinkType == AmmLinkType.CRR && targetPort.Label.Text.Equals(PORT_SUM) && CRR.PortLabelsOfCrrLinked.Contains(crrLabelTuple.Item2))
            {
                var crrNode = crrLabelTuple.Item1;

                // The CRR's ID is kept so removal handlers can reach it later, even when the path
                // through the Tx no longer leads to it.
                GetProperty(PROP_CONNECTED_NODE_ID).SetValue(crrNode.NodeID);

                UpdateLinkIdInCRRMode(crrNode);
                
                // The nom limit maximum is recomputed for every linked CRR port label, not only
                // the one this link came from, and the CRR then updates its own attached nodes.
                foreach (var portLabel in CRR.PortLabelsOfCrrLinked)
                {
                    UpdateMaxNomLimitInCRRMode(crrNode, portLabel);
                }

                crrNode.UpdateMaxNomLimitOfAmmConnectedToCrr();
            }

            if (NodeForm is AMMGatedForm form)
            {
                form.UpdateLinkIdDropDown();
            }

            // The flag is raised only around this call, so code reached from it can tell that a
            // connection is being processed.
            IsLinkConnected = true;
            UpdateOutputDesignated();
            IsLinkConnected = false;
        }

        public void UpdateLinkIdInCRRMode(CRR crr)
        {
            // The derived ID goes through SetValue, so the link ID branch of
            // OnPropertyValueChanged runs for it.
            string newLinkId = CreateLinkIdInCRRMode(crr);
            GetProperty(PROP_LINK_ID).SetValue(newLinkId);
        }

        /// <summary>
        /// Builds "rcGroup-lowestRoom" from the CRR. Among the bracketed room combinations, the
        /// first one containing roomNumber wins. For example, rcGroupNumber 2, roomNumber 3 and
        /// "[1,3,4]" give "2-1". No matching combination leaves "0".
        /// </summary>
        private static string CreateLinkIdInCRRMode(CRR crr)
        {
            string result = "0";

            int rcNumber = (int)crr.GetProperty("rcGroupNumber").GetValue();
            int roomNumber = (int)crr.GetProperty("roomNumber").GetValue();
            string roomCombine = CRR.GetCombineRoomBrackets(crr.GetProperty("roomCombine").GetValue().ToString());

            foreach (string room in Utility.GetStringEnclosedInBrackets(roomCombine, new string[2] { "[", "]" }))
            {
                // get int[] of rooms that make up the combo from strings like ( [ 1,2,3,4,5 ] )
                int[] roomArr = room.Split(',').Select(int.Parse).ToArray();
                List<int> rooms = new List<int>();
                rooms.AddRange(roomArr);

                // Only the first combination that contains the room is used, and later
                // combinations are never checked.
                if (rooms.Contains(roomNumber))
                {
                    // if this is one of the rooms that make up the combo, add its rc number to the list of rc numbers
                    result = rcNumber + "-" + rooms.Min();
                    break;
                }
            }

            return result;
        }

        // For use when disconnecting links from LeftPorts
        public bool IsLinkRemoved { get; set; }

        /// <summary>
        /// Runs with IsLinkRemoved raised, so the CRR helpers treat this node as already detached.
        /// If the link removed from this node's Sum port came from a CRR, directly or via Tx, the
        /// remaining CRR nodes are re-limited. This node then gets its own maximum back, link ID
        /// "0", and the saved virgin nom limit.
        /// </summary>
        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkRemoved(sender, args);

            IsLinkRemoved = true;

            NodePort fromPort = args.OwnerPort;
            AbstractNode FromAbstractNode = args.Link.FromAbstractNode;
            if (FromAbstractNode is AudioRouteTx txNode)
            {
                // If the Tx path no longer reaches a CRR, the CRR is looked up by the ID stored in
                // connectedNodeId when the link was made.
                FromAbstractNode = FindCrrConnectedToAudioRouteTx(txNode).Item1;
                if (FromAbstractNode == null)
                {
                    string crrId = GetProperty(PROP_CONNECTED_NODE_ID).GetValue().ToString();
                    FromAbstractNode = IDEForm.Instance.FindNodeFromID(crrId);
                }
            }

            // source of link (one end) of CRR is released
            if (FromAbstractNode is CRR crr && fromPort.Label.Text.Equals(PORT_SUM))
            {
                foreach (var portLabel in CRR.PortLabelsOfCrrLinked)
                {
                    UpdateMaxNomLimitInCRRMode(crr, portLabel);
                }
                // This node's maximum returns to its own channel count, for example 8, after the
                // shared group total no longer applies.
                UpdateMaxNomLimit(this, ChannelCount);
                GetProperty(PROP_LINK_ID).SetValue("0");

                // restore value before connection
                GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue(GetPropertyValue(PROP_VIRGIN_NOM_LIMIT));

                if (NodeForm is AMMGatedForm form)
                {
                    // The form's designated list is rebuilt for this node alone, and the current
                    // value is selected again from the property.
                    form.CreateMultiItems(new List<AMMGated> { this });

                    // In this case, the cached Designated value cannot be used
                    form.SelectDesignatedDropDown(GetProperty(PROP_OUTPUT_DESIGNATED).GetValue().ToString());

                    form.UpdateLinkIdDropDown();
                }
            }

            // Runs for every removed link, CRR or not, and refreshes designated dropdowns on this
            // node and on all Master/Slave nodes.
            UpdateOutputDesignated();

            // connected node id must be reset when connection of CRR is disconnected
            GetProperty(PROP_CONNECTED_NODE_ID).SetValue("");

            IsLinkRemoved = false;
        }

        /// <summary>
        /// Sets each listed node's form nom limit range to the summed channel count of the whole
        /// list. Nodes with 4, 8 and 8 channels each get a maximum of 20. Nodes without an open
        /// form are skipped, and an empty list returns at once.
        /// </summary>
        public void UpdateMaxNomLimit(List<AMMGated> amms)
        {
            if (amms.Count == 0) return;

            int totalNumberOfChannels = GetTotalNumOfChannels(amms);
            foreach (var amm in amms)
            {
                if (amm.NodeForm is AMMGatedForm form)
                {
                    form.UpdateOutputNOMLimitRange(totalNumberOfChannels);
                }
            }
        }

        /// <summary>
        /// Same as above with the maximum given by the caller rather than summed.
        /// </summary>
        public void UpdateMaxNomLimit(List<AMMGated> amms, int newMaximum)
        {
            if (amms.Count == 0) return;

            foreach (var amm in amms)
            {
                if (amm.NodeForm is AMMGatedForm form)
                {
                    form.UpdateOutputNOMLimitRange(newMaximum);
                }
            }
        }

        /// <summary>
        /// Sets one node's form maximum, and does nothing when that node has no open AMMGatedForm.
        /// </summary>
        public void UpdateMaxNomLimit(AMMGated amm, int newMaximum)
        {
            if (amm.NodeForm is AMMGatedForm form)
            {
                form.UpdateOutputNOMLimitRange(newMaximum);
            }
        }

        /// <summary>
        /// Sums channel counts over the Master/Slave nodes sharing this node's non-zero link ID,
        /// including this node when it qualifies. With no match, such as in Standalone or with ID
        /// "0", it returns this node's own count.
        /// </summary>
        public int GetTotalNumOfChannelsWithSameLinkId()
        {
            var gatedAmmsOfSameLinkId = FindGatedAmmsOfSameLinkId(this, true);
            if (gatedAmmsOfSameLinkId.Count != 0)
            {
                return GetTotalNumOfChannels(gatedAmmsOfSameLinkId);
            }
            else
            {
                return ChannelCount;
            }
        }

        public int GetTotalNumOfChannels(List<AMMGated> amms)
        {
            // Plain sum of ChannelCount values: 0 for an empty list, and 12 for nodes with 4 and 8
            // channels.
            return amms.Sum(amm => amm.ChannelCount);
        }

        public List<AMMGated> FindGatedAmmsOfMasterSlaveType()
        {
            // Scans every node GetAbstractNodes returns and keeps the AMMGated nodes in Master or
            // Slave mode, whatever their link ID.
            var result = IDEForm.Instance.GetAbstractNodes().OfType<AMMGated>().Where
                ( amm => amm.LinkType == AmmLinkType.Master || amm.LinkType == AmmLinkType.Slave ).ToList();

            return result;
        }

        /// <summary>
        /// Collects Master/Slave nodes whose link ID text equals the target's. This happens only
        /// when the target's ID parses to a non-zero integer, so "0" or "" give an empty list. With
        /// includeThis false the target itself is left out.
        /// </summary>
        public List<AMMGated> FindGatedAmmsOfSameLinkId(AMMGated target, bool includeThis)
        {
            List<AMMGated> result = new List<AMMGated>();

            var nodes = IDEForm.Instance.GetAbstractNodes();
            foreach (var node in nodes)
            {
                if (node is AMMGated amm)
                {
                    if (amm.LinkType == AmmLinkType.Master || amm.LinkType == AmmLinkType.Slave)
                    {
                        if (int.TryParse(target.LinkId, out int linkId))
                        {
                            if (includeThis)
                            {
                                if (linkId != 0 && amm.LinkId == target.LinkId)
                                {
                                    result.Add(amm);
                                }
                            }
                            else
                            {
                                if (linkId != 0 && target != amm && amm.LinkId == target.LinkId)
                                {
                                    result.Add(amm);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Copies an outputNomLimit or outputDesignated value from this node to every other node
        /// with the same link ID and refreshes their form controls. Other property names change
        /// nothing.
        /// </summary>
        private void UpdatePropertyOfSameLinkId(CreatorProperty prop)
        {
            var ammOfSameLinkId = FindGatedAmmsOfSameLinkId(this, false);
            foreach (var amm in ammOfSameLinkId)
            {
                if (prop.Name.StartsWith(PROP_OUTPUT_NOM_LIMIT))
                {
                    amm.GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue(prop.Value);

                    if (amm.NodeForm is AMMGatedForm form)
                    {
                        form.UpdateOutputNOMLimitNumeric();
                    }
                }
                else if (prop.Name.StartsWith(PROP_OUTPUT_DESIGNATED))
                {
                    amm.GetProperty(PROP_OUTPUT_DESIGNATED).SetValue(prop.Value);

                    if (amm.NodeForm is AMMGatedForm form)
                    {
                        form.UpdateOutputDesignatedDropDown();
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure a link ID exists by turning "0" into "1", then sets the group maximum to the
        /// group's total channels. Each member takes the Master's nom limit. Without a Master, this
        /// node's nom limit is set to the group total, so 4 + 8 channels give 12.
        /// </summary>
        private void ChangeToSlave()
        {
            var linkIdProp = GetProperty(PROP_LINK_ID);
            if (linkIdProp.Value.ToString().Equals("0"))
            {
                linkIdProp.SetValue("1");
            }

            var gatedAmmsOfSameLinkId = FindGatedAmmsOfSameLinkId(this, true);
            UpdateMaxNomLimit(gatedAmmsOfSameLinkId);

            var masterAmm = gatedAmmsOfSameLinkId.FirstOrDefault(amm => amm.LinkType == AmmLinkType.Master);

            foreach (var amm in gatedAmmsOfSameLinkId)
            {
                if (masterAmm != null)
                {
                    // The Master's value is unboxed as double, so the nom limit property must hold
                    // a double here.
                    var value = (double)masterAmm.GetProperty(PROP_OUTPUT_NOM_LIMIT).GetValue();
                    amm.GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue(value);
                }
                else
                {
                    GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue((double)GetTotalNumOfChannels(gatedAmmsOfSameLinkId));
                }
            }
        }

        /// <summary>
        /// Makes sure a link ID exists, refreshes the group maximum, then either raises an
        /// untouched nom limit to the group total or pushes this node's nom limit to every other
        /// member. For example, 8 channels with nom limit 8 in a group of 8 + 4 become 12.
        /// </summary>
        private void ChangeToMaster()
        {
            var linkIdProp = GetProperty(PROP_LINK_ID);
            if (linkIdProp.Value.ToString().Equals("0"))
            {
                linkIdProp.SetValue("1");
            }

            var gatedAmmsOfSameLinkId = FindGatedAmmsOfSameLinkId(this, true);
            UpdateMaxNomLimit(gatedAmmsOfSameLinkId);

            // heeding the next three cases, if the default value (same to the number of channels) is assigned, the maximum possible number is assigned to it
            // 1. there's nothing in same linkId
            // 2. there's no master other than me in same linkId
            // 3. there's an unsolicited master, but the master's value is the same as the number of its channels
            if (int.Parse(GetProperty(PROP_OUTPUT_NOM_LIMIT).GetValue().ToString()) == ChannelCount)
            {
                GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue((double)GetTotalNumOfChannels(gatedAmmsOfSameLinkId));
            }
            else
            {
                foreach (var amm in gatedAmmsOfSameLinkId)
                {
                    // 'this' is the same as 'amm' variable in a loop
                    if (amm == this) continue;

                    amm.GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue(GetProperty(PROP_OUTPUT_NOM_LIMIT).GetValue());
                }
            }
        }

        /// <summary>
        /// Refreshes the maximum of the nodes left in the old group, excluding this one, then
        /// resets this node's maximum and nom limit to its own channel count and its link ID to
        /// "0".
        /// </summary>
        private void ChangeToStandard()
        {
            var gatedAmmsOfSameLinkId = FindGatedAmmsOfSameLinkId(this, false);
            UpdateMaxNomLimit(gatedAmmsOfSameLinkId);

            UpdateMaxNomLimit(this, ChannelCount);

            GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue((double)ChannelCount);
            GetProperty(PROP_LINK_ID).SetValue("0");
        }

        /// <summary>
        /// Relabels right port 1 as "Sum" for Master and "Chain" otherwise, and shows it only in a
        /// linked mode. outName2 is rebuilt as a hidden property with that label and put back at
        /// the same collection index, then the port label is refreshed from it.
        /// </summary>
        private void UpdateSumChainPortConfiguration(AmmLinkType linkType)
        {
            var port = RightPorts[1];
            var portLabel = linkType == AmmLinkType.Master ? PORT_SUM : PORT_CHAIN;
            var visible = linkType != AmmLinkType.Standalone;

            // ReservedRightPorts is 2, so this is outName2, the label property of right port 1.
            var property = GetProperty($"{PROP_OUTPUT_LABEL}{ReservedRightPorts}");
            var index = Properties.IndexOf(property);
            var newInfo = property.Info.Clone();
            {
                newInfo.Value = portLabel;
                newInfo.Browsable = false;
                newInfo.DisplayName = $"{portLabel} Output Label";
            }
            property = MakeProperty(newInfo);
            // Removing and inserting at the same index keeps the property's position in the
            // collection.
            Properties.RemoveAt(index);
            Properties.Insert(index, property);
            UpdatePortLabelFromPropertyChange(property);

            port.Visible = visible;
            port.Printable = visible;
            port.Label.Visible = visible;
            port.Label.Printable = visible;
        }

        /// <summary>
        /// Follows this node's Sum input back to a CRR and its port label. It then gathers the
        /// CRR-mode nodes fed from that label on every CRR that GetCombinedCrrs returns. The result
        /// is empty when no CRR is found.
        /// </summary>
        public List<AMMGated> FindGatedAmmsCombineCrrsSameLinkPort(AMMGated targetAmm)
        {
            List<AMMGated> connectedAmms = new List<AMMGated>();
            var crrLabelTuple = FindCrrConnectedToSumInPort(targetAmm);
            var crrNode = crrLabelTuple.Item1;
            if (crrNode != null)
            {
                var combinedCrrs = crrNode.GetCombinedCrrs();
                connectedAmms = FindGatedAmmsConnectedToCrrLinkPort(combinedCrrs, crrLabelTuple.Item2);
            }

            return connectedAmms;
        }

        /// <summary>
        /// Smallest nom limit among the nodes, or 0 for an empty list. Limits 6, 4 and 8 give 4.
        /// Each value is unboxed as double.
        /// </summary>
        public double GetMinOfNomLimit(List<AMMGated> connectedAmms)
        {
            double result = 0;
            if (0 < connectedAmms.Count)
            {
                result = connectedAmms.Min(amm => (double)amm.GetProperty(PROP_OUTPUT_NOM_LIMIT).GetValue());
            }

            return result;
        }

        /// <summary>
        /// For each CRR, the first right port with the given label is followed. A link ending on a
        /// Sum port adds the target if it is in CRR mode. A link into an AudioRouteRx adds the
        /// CRR-mode nodes reached through that Rx's peer transmitters.
        /// </summary>
        public List<AMMGated> FindGatedAmmsConnectedToCrrLinkPort(List<CRR> crrs, string linkPortLabel)
        {
            List<AMMGated> result = new List<AMMGated>();
            foreach (var crr in crrs)
            {
                var rightPort = crr.GetRightPorts().FirstOrDefault(port => port.Label.Text.Equals(linkPortLabel));
                if (rightPort != null)
                {
                    foreach (GraphLink link in rightPort.Links)
                    {
                        var node = link.ToAbstractNode;
                        var toPort = (NodePort)link.ToPort;
                        if (node is AMMGated amm && toPort.Label.Text.Equals(PORT_SUM))
                        {
                            AMMGated gatedAmmNode = node as AMMGated;
                            if (gatedAmmNode.LinkType == AmmLinkType.CRR)
                            {
                                result.Add(gatedAmmNode);
                            }
                        }
                        else if (node is AudioRouteRx rxNode)
                        {
                            result.AddRange(FindGatedAmmsConnectedToAudioRouteRx(rxNode));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks from an Rx to each of its peer Tx nodes. On each Tx right port it takes the first
        /// link ending on an AMMGated Sum port, and keeps that node only if it is in CRR mode and
        /// not in the middle of a link removal.
        /// </summary>
        public List<AMMGated> FindGatedAmmsConnectedToAudioRouteRx(AudioRouteRx rxNode)
        {
            List<AMMGated> result = new List<AMMGated>();

            //eg.    |  gated1 --------|      |---- audioroutetx --- audioroutrerx ----| ---- audrioroutetx --xxxxx|
            //       |  gated2 --------| --- CRR1                                      CRR3 ---- audrioroutetx2 --ooo|
            //       |  CRR2   --------|      |---- audioroutetx --- audioroutrerx ----| ---- audrioroutetx --xxxxx| 
            //       |  CRR2   --------|---------- audioroutetx3 --- audioroutrerx2 -- | ---- audrioroutetx --xxxxx|
            //(audioroutetxs of both tx1 and rx1 are numbered from top to bottom in graph)

            var connectedTxNodes = rxNode.GetPeerTxes();

            foreach(var txNode in connectedTxNodes)
            {
                var sumRightPort = txNode.GetRightPorts();
                foreach(var rightPort in sumRightPort)
                {
                    var links = rightPort.Links.OfType<GraphLink>();
                    // Only the first matching link per Tx right port is considered, so other
                    // AMMGated Sum links on that port are not collected.
                    var targetLink = links.FirstOrDefault(txLink =>
                       txLink.ToAbstractNode is AMMGated && txLink.ToNodePort.Label.Text.Equals(PORT_SUM));
                    if(targetLink != null)
                    {
                        AMMGated connectedAmmGated = targetLink.ToAbstractNode as AMMGated;
                        if (connectedAmmGated != null 
                            && connectedAmmGated.LinkType == AmmLinkType.CRR && !connectedAmmGated.IsLinkRemoved)
                        {
                            result.Add(connectedAmmGated);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Recomputes the maximum for CRR-mode nodes on one CRR port label across the CRR's rc
        /// group. For example, nodes of 4 and 8 channels each get 12. During a removal the group is
        /// fetched with false, and this node's maximum returns to its own channel count. Otherwise
        /// it is fetched with true.
        /// </summary>
        public void UpdateMaxNomLimitInCRRMode(CRR crr, string linkLabel)
        {
            List<AMMGated> connectedAmms = new List<AMMGated>();
            if (IsLinkRemoved)
            {
                var crrsInSameRcGroup = CRR.GetCrrsInSameRcGroup(crr, false);
                if (crrsInSameRcGroup.Count > 0) connectedAmms = FindGatedAmmsConnectedToCrrLinkPort(crrsInSameRcGroup, linkLabel);

                var totalNumberOfChannels = GetTotalNumOfChannels(connectedAmms);

                UpdateMaxNomLimit(connectedAmms, totalNumberOfChannels);

                UpdateMaxNomLimit(this, ChannelCount);
            }
            else
            {
                var crrsInSameRcGroup = CRR.GetCrrsInSameRcGroup(crr, true);
                if (crrsInSameRcGroup.Count > 0) connectedAmms = FindGatedAmmsConnectedToCrrLinkPort(crrsInSameRcGroup, linkLabel);

                var totalNumberOfChannels = GetTotalNumOfChannels(connectedAmms);

                UpdateMaxNomLimit(connectedAmms, totalNumberOfChannels);
            }
        }

        /// <summary>
        /// Looks at links into the node's left port labelled Sum. The first link from a CRR port
        /// whose label is listed is returned with that label. A link from an AudioRouteTx returns
        /// the result of tracing that Tx, even when that result is (null, null).
        /// </summary>
        public Tuple<CRR, string> FindCrrConnectedToSumInPort(AMMGated amm)
        {
            NodePort sumInPort = amm.LeftPorts.FirstOrDefault(port => port.Label.Text.Equals(PORT_SUM));
            if(sumInPort == null)
            {
                return new Tuple<CRR, string>(null, null);
            }

            foreach (GraphLink link in sumInPort.Links)
            {
                if (link.FromPort is NodePort)
                {
                    var fromNode = link.FromAbstractNode;
                    var fromPort = link.FromNodePort;
                    if (fromNode is CRR crr)
                    {
                        string linkPortLabel = CRR.PortLabelsOfCrrLinked.FirstOrDefault(label => label.Equals(fromPort.Label.Text));
                        // The loop moves on to the next link when the CRR port's label is not one
                        // of CRR.PortLabelsOfCrrLinked.
                        if (crr == null || string.IsNullOrEmpty(linkPortLabel)) continue;
                        return new Tuple<CRR, string>(crr, linkPortLabel);
                    }
                    else if(fromNode is AudioRouteTx txNode)
                    {
                        if (txNode == null) continue;
                        return FindCrrConnectedToAudioRouteTx(txNode);
                    }
                }
            }

            return new Tuple<CRR, string>(null, null);          
        }

        /// <summary>
        /// Goes from a Tx to its peer Rx and returns the first link into any Rx left port that
        /// comes from a listed CRR port label. It returns (null, null) when the Tx has no peer or
        /// nothing matches.
        /// </summary>
        public Tuple<CRR, string> FindCrrConnectedToAudioRouteTx(AudioRouteTx txNode)
        {
            AudioRouteRx rxNode = txNode.PeerRx;
            if (rxNode == null)
                return new Tuple<CRR, string>(null, null);

            var connectedPorts = rxNode.GetLeftPorts();
            foreach (var connectedPort in connectedPorts)
            {
                foreach (GraphLink link in connectedPort.Links)
                {
                    if (link.FromPort is NodePort)
                    {
                        var fromNode = link.FromAbstractNode;
                        var fromPort = link.FromNodePort;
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

        /// <summary>
        /// For link IDs 1 to 8, gathers the Master/Slave nodes whose ID parses to that number and
        /// resets their form maximum to the group's total channel count. int.Parse expects every
        /// such link ID to be numeric text.
        /// </summary>
        private void UpdateMaxNomLimitOfAllLinkIDs()
        {
            var gatedAmmsOfMasterSlaveType = FindGatedAmmsOfMasterSlaveType();
            List<AMMGated> gatedAmmsOfSameLinkId = new List<AMMGated>();
            for (int i = 1; i <= 8; i++)
            {
                gatedAmmsOfSameLinkId.Clear();
                gatedAmmsOfSameLinkId.AddRange(gatedAmmsOfMasterSlaveType.Where(amm => int.Parse(amm.LinkId) == i));
                UpdateMaxNomLimit(gatedAmmsOfSameLinkId);
            }
        }

        /// <summary>
        /// Refreshes the designated dropdown on this node and on all Master/Slave nodes. During a
        /// link removal it also finds the CRR stored in connectedNodeId. For each linked CRR port
        /// label it rebuilds the choices in every remaining node's form and selects that node's
        /// current value again.
        /// </summary>
        public void UpdateOutputDesignated()
        {
            if (NodeForm != null && NodeForm is AMMGatedForm thisForm)
            {
                thisForm.UpdateOutputDesignatedDropDown();
            }

            var gatedAmmsOfMasterSlaveType = FindGatedAmmsOfMasterSlaveType();
            foreach (var amm in gatedAmmsOfMasterSlaveType)
            {
                if (amm.NodeForm is AMMGatedForm form)
                {
                    form.UpdateOutputDesignatedDropDown();
                }
            }

            if (IsLinkRemoved)
            {
                string crrId = GetProperty(PROP_CONNECTED_NODE_ID).GetValue().ToString();
                // If the stored ID no longer resolves to a CRR, for example after the connect-time
                // ID was cleared, the removal-specific refresh is skipped.
                if (!(IDEForm.Instance.FindNodeFromID(crrId) is CRR crr))
                    return;

                List<AMMGated> ammsConnectedToCrrLinkPort = new List<AMMGated>();
                var crrsInSameRcGroup = CRR.GetCrrsInSameRcGroup(crr, false);
                foreach (var portLabel in CRR.PortLabelsOfCrrLinked)
                {
                    if (crrsInSameRcGroup.Count > 0) ammsConnectedToCrrLinkPort = FindGatedAmmsConnectedToCrrLinkPort(crrsInSameRcGroup, portLabel);
                    foreach (var amm in ammsConnectedToCrrLinkPort)
                    {
                        if (amm.NodeForm is AMMGatedForm form)
                        {
                            form.CreateMultiItems(ammsConnectedToCrrLinkPort);
                            form.SelectDesignatedDropDown(amm.GetProperty(PROP_OUTPUT_DESIGNATED).GetValue().ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refuses a change of link type to CRR on an InfernoEsp whose SupportsConferenceRoomRouter
        /// is false. Setting args.Cancel marks the new value as refused, and every other property
        /// passes through unchanged.
        /// </summary>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);

            if (args == null || args.Property == null)
            {
                return;
            }

            if (args.Property.Name.Equals(PROP_LINK_TYPE))
            {
                if (OwnerDSP is InfernoEsp espDevice)
                {
                    if (!espDevice.SupportsConferenceRoomRouter && (AmmLinkType)args.NewValue == AmmLinkType.CRR)
                    {
                        args.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches property changes by name. Trigger and action counts skip the base handler and
        /// are handled in their own branches. The else-if chain means only the first matching
        /// branch runs. Afterwards the form's link ID dropdown is always refreshed.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
            {
                return;
            }

            if (!args.Property.Name.Equals(PropTriggerCount) && !args.Property.Name.Equals(PropActionCount))
            {
                base.OnPropertyValueChanged(sender, args);
            }

            // Update trimmed port labels (exclude trigger ports which do not show labels)
            if (args.Property.Name.StartsWith(PROP_INPUT_LABEL) || args.Property.Name.StartsWith(PROP_OUTPUT_LABEL))
            {
                TrimPortLabels();
            }

            // Change the port color based on Mute unless the muting was propagated elsewhere
            else if (args.Property.Name == PROP_OUTPUT_MUTE)
            {
                // Port shapes are redrawn only when the event asks for it through
                // RefreshPortShape.
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }
            }

            // Mapping Input Mute Group property
            else if (args.Property.Name.StartsWith(PROP_INPUT_MUTE_GROUP))
            {
                // The channel suffix is what remains after the prefix, so "inputMuteGroup5" gives
                // "5", which addresses inputMute5.
                string channelNumString = args.Property.Name.Replace(PROP_INPUT_MUTE_GROUP, string.Empty);

                // currentMuteGroup item has been selected from dropdown
                var currentMuteGroup = args.NewValue;
                var previousMuteGroup = args.OldValue;

                var linkedAmms = FindLinkedAmms();
                // When the channel leaves a group (new value None) or moves between groups, the
                // old group's state is recomputed from the channels still muted in it and written
                // to every linked node. Moving from Gr2 to Gr3 recomputes group 2.
                if (currentMuteGroup.Equals(AMMGatedMuteGroupOptions.None)
                    || !previousMuteGroup.Equals(AMMGatedMuteGroupOptions.None))
                {
                    int grpI = (int)previousMuteGroup;
                    bool isMuteChecked = IsGroupMuteOn(grpI);
                    foreach (var amm in linkedAmms)
                    {
                        if (amm.GetProperty(PROP_GROUP_MUTE_STATE + "" + grpI) != null)
                        {
                            amm.SetPropertyValue(PROP_GROUP_MUTE_STATE + "" + grpI, isMuteChecked);
                        }
                    }
                }

                // set mute group checkbox
                if (!currentMuteGroup.Equals(AMMGatedMuteGroupOptions.None))
                {
                    var grpI = (int)currentMuteGroup;

                    // if current member of mute group is the first, which means the group just become existed
                    if (IsFirstMemberInMuteGroup(grpI))
                    {
                        foreach (var amm in linkedAmms)
                        {
                            amm.SetPropertyValue(PROP_GROUP_MUTE_STATE + "" + grpI, IsGroupMuteOn(grpI));
                        }
                    }
                    // set mute value with the value of the group mute checkbox
                    else
                    {
                        var channelMute = GetProperty(PROP_INPUT_MUTE + "" + channelNumString);
                        if (channelMute != null)
                        {
                            // Online, the channel mute is written through SetValue with the same
                            // flag set used for netlist writes. Offline it goes through
                            // SetPropertyValue.
                            if (IDEForm.Instance.IsOnline)
                            {
                                channelMute.SetValue(GetGroupMuteState(grpI), false, false, false, true);
                            }
                            else
                            {
                                SetPropertyValue(PROP_INPUT_MUTE + "" + channelNumString, GetGroupMuteState(grpI));
                            }
                        }
                    }
                }
            }

            // 1. When a mute value of amm is changed, check if the value of the channel's mute group has to be assigned to
            // all the amms which are linked with this amm
            // 2. check the checkbox next to the dropdown of mute group
            else if (args.Property.Name.StartsWith(PROP_INPUT_MUTE))
            {
                // Every inputMuteGroupN name also starts with "inputMute". The mute-group branch
                // must therefore stay above this one, so this branch only ever sees inputMuteN.
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }

                // "inputMute5" gives "5", so the channel's group is read from inputMuteGroup5, and
                // GetProperty must find it.
                string channelNumString = args.Property.Name.Replace(PROP_INPUT_MUTE, string.Empty);
                var muteGroup = GetProperty(PROP_INPUT_MUTE_GROUP + channelNumString).GetValue();
                if (!muteGroup.Equals(AMMGatedMuteGroupOptions.None))
                {
                    var linkedAmms = FindLinkedAmms();
                    foreach (var amm in linkedAmms)
                    {
                        // Writes the channel's new mute into the group state on every linked node,
                        // this one included. Muting channel 5 while it is in Gr2 sets
                        // groupMuteState2 to true on all of them.
                        amm.SetPropertyValue(PROP_GROUP_MUTE_STATE + "" + (int)muteGroup, GetPropertyValue(PROP_INPUT_MUTE + "" + channelNumString));
                    }
                }
            }

            // Mapping Group Mute property
            else if (args.Property.Name.StartsWith(PROP_GROUP_MUTE_STATE))
            {
                // A group state change fans out: each channel on each linked node whose mute group
                // number equals the group gets its mute set to the new value. Checking
                // groupMuteState3 mutes every Gr3 channel.
                int grpnum = int.Parse(args.Property.Name.Replace(PROP_GROUP_MUTE_STATE, ""));
                var linkedAmms = FindLinkedAmms();
                foreach (var amm in linkedAmms)
                {
                    for (int i = 1; i <= amm.ChannelCount; i++)
                    {
                        if ((int)amm.GetPropertyValue(PROP_INPUT_MUTE_GROUP + "" + i) == grpnum)
                        {
                            amm.SetPropertyValue(PROP_INPUT_MUTE + "" + i, args.NewValue);
                        }
                    }
                }
            }
            else if (args.Property.Name.Equals(PROP_CHANNEL_COUNT))
            {
                int oldValue = Convert.ToInt32(args.OldValue);
                int newValue = Convert.ToInt32(args.NewValue);

                // Logic links are detached and saved by port label before properties and ports
                // change. They are reattached by label afterwards, so links on ports that survive
                // the resize come back and links on removed ports are dropped.
                BackupLogicLinks(true);
                UpdateChannelProperties(oldValue, newValue);
                InitializePortVisibility();
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
                RestoreLogicLinks();

                //resize node 
                OnResized(EventArgs.Empty);
            }
            else if (args.Property.Name.StartsWith(PROP_OUTPUT_DESIGNATED))
            {
                // apply value to all gated amms of same link id
                if (LinkType == AmmLinkType.Master || LinkType == AmmLinkType.Slave)
                {
                    // Master and Slave copy the designated value across their link ID group. CRR
                    // copies it to the nodes combined through the CRR, except during a link
                    // removal. Standalone only refreshes dropdowns.
                    UpdatePropertyOfSameLinkId(args.Property);
                }
                // apply value to all gated amms being combined with crrs of same port
                else if (LinkType == AmmLinkType.CRR)
                {
                    if (!IsLinkRemoved)
                    {
                        var ammOfCombinedCrrs = FindGatedAmmsCombineCrrsSameLinkPort(this);
                        foreach (var amm in ammOfCombinedCrrs)
                        {
                            amm.GetProperty(PROP_OUTPUT_DESIGNATED).SetValue(args.Property.Value);
                        }
                    }
                }
                else
                {
                    UpdateOutputDesignated();
                }
            }
            else if (args.Property.Name.StartsWith(PROP_OUTPUT_NOM_LIMIT))
            {
                // Standalone stores each new nom limit as the virgin value that CRR disconnection
                // restores later.
                if (LinkType == AmmLinkType.Standalone)
                {
                    GetProperty(PROP_VIRGIN_NOM_LIMIT).SetValue(args.NewValue);
                }
                // in case of changing nom limit value of linked amm, nom limit value of other linked amms are changed
                else if (LinkType == AmmLinkType.Slave || LinkType == AmmLinkType.Master)
                {
                    // Master and Slave copy the new limit to the whole link ID group and keep it
                    // as the virgin value too.
                    UpdatePropertyOfSameLinkId(args.Property);
                    GetProperty(PROP_VIRGIN_NOM_LIMIT).SetValue(args.NewValue);
                }
                // sync value in case of CRR
                else if (LinkType == AmmLinkType.CRR)
                {
                    // In CRR mode nothing is synced during a removal. When connected, the value is
                    // copied to the other combined nodes. Only with no combined nodes is it kept
                    // as the virgin value.
                    if (!IsLinkRemoved)
                    {
                        var connectedAmms = FindGatedAmmsCombineCrrsSameLinkPort(this);
                        if (0 < connectedAmms.Count)
                        {
                            foreach (var amm in connectedAmms)
                            {
                                if (amm != this)
                                {
                                    amm.GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue(args.Property.Value);
                                }
                            }
                        }
                        else
                        {
                            GetProperty(PROP_VIRGIN_NOM_LIMIT).SetValue(args.NewValue);
                        }
                    }
                }
            }
            else if (args.Property.Name.Equals(PROP_DIRECT_OUTS) || args.Property.Name.Equals(PROP_LINK_TYPE))
            {
                // Both direct-out and link-type changes change which ports are visible, so
                // visibility, width and drawing are redone before the branches specific to each
                // property.
                InitializePortVisibility();
                CalculateWidthForLogicVisibility();
                InvalidateViews();

                if (args.Property.Name.Equals(PROP_DIRECT_OUTS))
                {
                    if (NodeForm is AMMGatedForm form)
                    {
                        form.UpdateDirectOutputsButtons();
                    }
                }

                if (args.Property.Name.Equals(PROP_LINK_TYPE))
                {
                    // when link type is changed to other option from CRR
                    if ((AmmLinkType)args.OldValue == AmmLinkType.CRR)
                    {
                        GetProperty(PROP_LINK_ID).SetValue("0");

                        // find list of amms connected to the same link label of same crr group
                        List<AMMGated> ammsConnectedToCrrLinkPort = new List<AMMGated>();
                        var crrLabelTuple = FindCrrConnectedToSumInPort(this);
                        if (crrLabelTuple.Item1 != null)
                        {
                            var crrsInSameRcGroup = CRR.GetCrrsInSameRcGroup(crrLabelTuple.Item1, true);
                            if (crrsInSameRcGroup != null)
                            {
                                ammsConnectedToCrrLinkPort = FindGatedAmmsConnectedToCrrLinkPort(crrsInSameRcGroup, crrLabelTuple.Item2);
                            }
                        }

                        if (0 < ammsConnectedToCrrLinkPort.Count)
                        {
                            UpdateMaxNomLimit(ammsConnectedToCrrLinkPort);
                            foreach (var amm in ammsConnectedToCrrLinkPort)
                            {
                                if (amm.NodeForm != null)
                                {
                                    amm.UpdateOutputDesignated();
                                }
                            }
                        }

                        UpdateMaxNomLimit(this, ChannelCount);

                        // set numt value in case Standard link type is selected
                        if ((AmmLinkType)args.NewValue == AmmLinkType.Standalone)
                        {
                            GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue(ChannelCount);
                        }
                    }

                    // Right port 1 is relabelled before links are cleared and before the
                    // mode-specific syncing below.
                    UpdateSumChainPortConfiguration((AmmLinkType)args.NewValue);

                    // case of changing master mic to other type, remove chained cables with
                    // other connected master mic chained port
                    if ((AmmLinkType)args.OldValue == AmmLinkType.Master || (AmmLinkType)args.NewValue == AmmLinkType.Master)
                    {
                        RightPorts[1].ClearLinks();
                    }
                    // link ID change
                    if ((AmmLinkType)args.OldValue == AmmLinkType.Standalone || (AmmLinkType)args.OldValue == AmmLinkType.CRR)
                    {
                        if ((AmmLinkType)args.NewValue == AmmLinkType.Slave)
                        {
                            ChangeToSlave();
                        }
                    }
                    if ((AmmLinkType)args.OldValue == AmmLinkType.Standalone || (AmmLinkType)args.OldValue == AmmLinkType.CRR)
                    {
                        if ((AmmLinkType)args.NewValue == AmmLinkType.Master)
                        {
                            ChangeToMaster();
                        }
                    }
                    if ((AmmLinkType)args.OldValue == AmmLinkType.Slave || (AmmLinkType)args.OldValue == AmmLinkType.Master)
                    {
                        if ((AmmLinkType)args.NewValue == AmmLinkType.Standalone)
                        {
                            ChangeToStandard();
                        }
                    }
                    // Entering CRR mode while already wired to a CRR recomputes the limits,
                    // derives the link ID from the CRR, and then sets every combined node to the
                    // smallest nom limit among them. Limits 8, 6 and 12 all become 6.
                    if ((AmmLinkType)args.NewValue == AmmLinkType.CRR)
                    {
                        var crrLabelTuple = FindCrrConnectedToSumInPort(this);
                        if (crrLabelTuple.Item1 != null)
                        {
                            UpdateMaxNomLimitInCRRMode(crrLabelTuple.Item1, crrLabelTuple.Item2);
                            UpdateLinkIdInCRRMode(crrLabelTuple.Item1);

                            // sync nom_limit of newly connected amm
                            var connectedAmms = FindGatedAmmsCombineCrrsSameLinkPort(this);
                            double minOfNomLimitOfConnectedAmms = GetMinOfNomLimit(connectedAmms);
                            foreach (var amm in connectedAmms)
                            {
                                amm.GetProperty(PROP_OUTPUT_NOM_LIMIT).SetValue(minOfNomLimitOfConnectedAmms);
                            }
                        }
                        // if the AMM is disconnected from the CRR's sum in port, set the value back to the original
                        else
                        {
                            // Entering CRR mode with nothing on the Sum input clears the link ID
                            // and limits this node to its own channel count.
                            GetProperty(PROP_LINK_ID).SetValue("0");
                            UpdateMaxNomLimit(this, ChannelCount);
                        }
                    }
                    UpdateOutputDesignated();

                    // Spacing and size follow the new mode only after all syncing, so the final
                    // layout matches the final set of visible ports.
                    SetBasePortSpacing((AmmLinkType)args.NewValue);
                    SyncSizeForcibly();
                }

                IDEForm.Instance.RefreshPropertyGrid();
            }
            // link ID change
            else if (args.Property.Name.Equals(PROP_LINK_ID))
            {
                // A new link ID reruns the sync for the current mode. Group mute states are then
                // recomputed for the new set of linked nodes, all link ID maxima are refreshed,
                // and the designated dropdowns are updated.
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
                else if (LinkType == AmmLinkType.CRR)
                {
                    var crrLabelTuple = FindCrrConnectedToSumInPort(this);
                    if (crrLabelTuple.Item1 != null)
                    {
                        UpdateMaxNomLimitInCRRMode(crrLabelTuple.Item1, crrLabelTuple.Item2);
                    }
                }

                var linkedAmms = FindLinkedAmms();
                // Covers groups 1 to 32, matching Gr1 to Gr32. Linked nodes without a given
                // groupMuteState property are skipped for that group.
                for (int i = 1; i <= MaxChannels; i++)
                {
                    bool isChecked = IsGroupMuteOn(i);
                    foreach (var amm in linkedAmms)
                    {
                        var property = amm.GetProperty(PROP_GROUP_MUTE_STATE + i);
                        if (property != null)
                        {
                            property.SetValue(isChecked);
                        }
                    }
                }

                UpdateMaxNomLimitOfAllLinkIDs();

                UpdateOutputDesignated();
            }
            else if (args.Property.Name.Equals(PropTriggerCount))
            {
                // reset all trigger condition properties on new trigger count
                for (int i = 0; i < TriggerCount; i++)
                {
                    // Trigger numbering here is i + 1, so slots 1 to TriggerCount are all reset to
                    // EqualTo with a true boolean threshold.
                    if (TryGetProperty($"{PropTriggerCondition}{i + 1}", out CreatorProperty triggerCondition))
                    {
                        triggerCondition.SetValue(TriggerCondition.EqualTo);
                    }
                    if (TryGetProperty($"{ PropTriggerThresholdBool}{i + 1}", out CreatorProperty thresholdBool))
                    {
                        thresholdBool.SetValue(true);
                    }
                }

                // initialize new trigger states
                TriggerStates = new List<bool>(TriggerCount);
                // TriggerStates is rebuilt with one false entry per trigger, for example 9 entries
                // for 8 channels.
                for (int i = 0; i < TriggerCount; i++)
                {
                    TriggerStates.Add(false);
                }

                int oldTriggerCount = (int)args.OldValue;
                int newTriggerCount = (int)args.NewValue;
                UpdateTriggerProperties(oldTriggerCount, newTriggerCount);
                // Ports change with layout updates suppressed, and the open form is closed because
                // it was built for the old count.
                skipUpdatePortObjectBounds = true;
                UpdateTriggerPorts(oldTriggerCount, newTriggerCount);
                skipUpdatePortObjectBounds = false;

                if (NodeForm != null)
                {
                    NodeForm.Close();
                }

                IDEForm.Instance.DeclareNodeLocked(this);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            else if (args.Property.Name.Equals(PropActionCount))
            {
                int oldActionCount = (int)args.OldValue;
                int newActionCount = (int)args.NewValue;
                UpdateActionProperties(oldActionCount, newActionCount);
                // Same sequence as for triggers: properties first, then ports with layout
                // suppressed, then the form is closed and the grid refreshed.
                skipUpdatePortObjectBounds = true;
                UpdateActionPorts(oldActionCount, newActionCount);
                skipUpdatePortObjectBounds = false;

                if (NodeForm != null)
                {
                    NodeForm.Close();
                }

                IDEForm.Instance.DeclareNodeLocked(this);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            else if (args.Property.Name.Equals(PROP_ATS_SOURCE))
            {
                // Changing the ATS source or filter only toggles which related properties are
                // read-only.
                SetSensitivityEnable();
            }
            else if (args.Property.Name.Equals(PROP_ATS_FILTER))
            {
                SetFilterPropEnable();
            }
            else if (args.Property.Name.Equals(PropTriggerLabel))
            {
                SyncSizeForcibly();
            }

            if (NodeForm is AMMGatedForm form2)
            {
                form2.UpdateLinkIdDropDown();
            }
        }

        /// <summary>
        /// For top ports and then bottom ports, each link with a target is copied shallowly into a
        /// LogicIOInfo, grouped by the port's label text, and the original is detached from both
        /// ports and removed. Ports are keyed by label, so a label must be unique on its side for
        /// its links to be stored.
        /// </summary>
        private void BackupLogicLinks(bool clearLinks)
        {
            //backup top side link info --------------
            TopPortInfo.Clear();
            BottomPortInfo.Clear();
            foreach (var outerPort in TopPorts)
            {
                List<LogicIOInfo> linkInfo = new List<LogicIOInfo>();
                var linkEnumerator = outerPort.Links.GetEnumerator();
                while (linkEnumerator.MoveNext())
                {
                    var link = (GraphLink)linkEnumerator.Current;
                    if (link.ToPort != null)
                    {
                        var newLink = link.CreateShallowCopy();
                        linkInfo.Add(new LogicIOInfo
                        {
                            FromPortLabel = link.FromNodePort.Label != null ? link.FromNodePort.Label.Text : "",
                            FromParentNode = link.FromNodePort.ParentNode,
                            ToPortLabel = link.ToNodePort.Label != null ? link.ToNodePort.Label.Text : "",
                            ToParentNode = link.ToNodePort.ParentNode,
                            Link = newLink
                        });

                        link.FromNodePort = null;
                        link.ToNodePort = null;
                        link.Remove();
                    }
                }

                // Only ports that had at least one link get an entry. With clearLinks set,
                // anything still attached to such a port is cleared afterwards.
                if (!TopPortInfo.ContainsKey(outerPort.Label.Text) && 0 < linkInfo.Count)
                {
                    TopPortInfo[outerPort.Label.Text] = linkInfo;

                    if (clearLinks)
                    {
                        outerPort.ClearLinks();
                    }
                }
            }

            //backup bottom side link info --------------
            foreach (var outerPort in BottomPorts)
            {
                List<LogicIOInfo> linkInfo = new List<LogicIOInfo>();
                var linkEnumerator = outerPort.Links.GetEnumerator();
                while (linkEnumerator.MoveNext())
                {
                    var link = (GraphLink)linkEnumerator.Current;
                    if (link.ToPort != null)
                    {
                        var newLink = link.CreateShallowCopy();
                        linkInfo.Add(new LogicIOInfo
                        {
                            FromPortLabel = link.FromNodePort.Label != null ? link.FromNodePort.Label.Text : "",
                            FromParentNode = link.FromNodePort.ParentNode,
                            ToPortLabel = link.ToNodePort.Label != null ? link.ToNodePort.Label.Text : "",
                            ToParentNode = link.ToNodePort.ParentNode,
                            Link = newLink
                        });

                        link.FromNodePort = null;
                        link.ToNodePort = null;
                        link.Remove();
                    }
                }

                if (!BottomPortInfo.ContainsKey(outerPort.Label.Text) && 0 < linkInfo.Count)
                {
                    BottomPortInfo[outerPort.Label.Text] = linkInfo;

                    if (clearLinks)
                    {
                        outerPort.ClearLinks();
                    }
                }
            }
        }

        /// <summary>
        /// Reattaches saved links by label. The end on this node is matched to a current port on
        /// the same side. The far end is matched on the other node's opposite side. A link returns
        /// only if that node still exists and both ports are found. Both maps are cleared
        /// afterwards, so unmatched links are dropped.
        /// </summary>
        public void RestoreLogicLinks()
        {
            foreach (var outerPort in TopPorts)
            {
                if (TopPortInfo.ContainsKey(outerPort.Label.Text))
                {
                    foreach (var linkInfo in TopPortInfo[outerPort.Label.Text])
                    {
                        // This node was the source: its top port label finds the new from-port,
                        // and the target node's bottom ports supply the to-port.
                        if (linkInfo.FromParentNode == this)
                        {
                            var toParentNode = linkInfo.ToParentNode;
                            if (toParentNode != null
                                && IDEForm.Instance.FindNodeFromID(toParentNode.NodeID) != null)
                            {
                                var fromPort = TopPorts.FirstOrDefault(
                                    topPort => (topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.FromPortLabel));

                                var toPort = toParentNode.GetBottomPorts().FirstOrDefault(
                                    bottomPort => (bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.ToPortLabel));

                                if (fromPort != null && toPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                        else
                        {
                            // This node was the target: the peer's bottom port is the source and
                            // this node's top port is the destination.
                            var fromParentNode = linkInfo.FromParentNode;
                            if (fromParentNode != null
                                && IDEForm.Instance.FindNodeFromID(fromParentNode.NodeID) != null)
                            {
                                var toPort = TopPorts.FirstOrDefault(
                                    topPort => (topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.ToPortLabel));

                                var fromPort = fromParentNode.GetBottomPorts().FirstOrDefault(
                                    bottomPort => (bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.FromPortLabel));

                                if (fromPort != null && toPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                    }
                }
            }

            foreach (var outerPort in BottomPorts)
            {
                if (BottomPortInfo.ContainsKey(outerPort.Label.Text))
                {
                    foreach (var linkInfo in BottomPortInfo[outerPort.Label.Text])
                    {
                        // Bottom-port links mirror the top-port case, pairing this node's bottom
                        // ports with the other node's top ports.
                        if (linkInfo.FromParentNode == this)
                        {
                            var toParentNode = linkInfo.ToParentNode;
                            if (toParentNode != null
                                && IDEForm.Instance.FindNodeFromID(toParentNode.NodeID) != null)
                            {
                                var fromPort = BottomPorts.FirstOrDefault(
                                    bottomPort => (bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.FromPortLabel));

                                var toPort = toParentNode.GetTopPorts().FirstOrDefault(
                                    topPort => (topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.ToPortLabel));

                                if (fromPort != null && toPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                        else
                        {
                            var fromParentNode = linkInfo.FromParentNode;
                            if (fromParentNode != null
                                && IDEForm.Instance.FindNodeFromID(fromParentNode.NodeID) != null)
                            {
                                var toPort = BottomPorts.FirstOrDefault(
                                    bottomPort => (bottomPort.Label != null ? bottomPort.Label.Text : "").Equals(linkInfo.ToPortLabel));

                                var fromPort = fromParentNode.GetTopPorts().FirstOrDefault(
                                    topPort => (topPort.Label != null ? topPort.Label.Text : "").Equals(linkInfo.FromPortLabel));

                                if (fromPort != null && toPort != null)
                                {
                                    linkInfo.Link.FromNodePort = fromPort;
                                    linkInfo.Link.ToNodePort = toPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                    }
                }
            }

            TopPortInfo.Clear();
            BottomPortInfo.Clear();
        }

        /// <summary>
        /// Starts with this node and adds Master/Slave peers with the same link ID, or CRR-combined
        /// nodes, skipping duplicates. A Standalone node returns only itself.
        /// </summary>
        public List<AMMGated> FindLinkedAmms()
        {
            List<AMMGated> ammGateds = new List<AMMGated>();
            ammGateds.Add(this);    // include me

            if (LinkType == AmmLinkType.Master || LinkType == AmmLinkType.Slave)
            {
                ammGateds.AddRange
                    (
                        FindGatedAmmsOfSameLinkId(this, false).Where(ammGated => !ammGateds.Contains(ammGated))
                    );
            }
            else if (LinkType == AmmLinkType.CRR)
            {
                ammGateds.AddRange
                    (
                        FindGatedAmmsCombineCrrsSameLinkPort(this).Where(ammGated => !ammGateds.Contains(ammGated))
                    );
            }

            return ammGateds;
        }

        /// <summary>
        /// True when any linked node has groupMuteStateN set. The value is unboxed as bool, so the
        /// property must exist on each linked node.
        /// </summary>
        private bool GetGroupMuteState(int targetGrpIdx)
        {
            var linkedAmms = FindLinkedAmms();
            return linkedAmms.Any(ammGated => (bool)ammGated.GetPropertyValue(PROP_GROUP_MUTE_STATE + "" + targetGrpIdx));
        }

        /// <summary>
        /// True as soon as any channel on any linked node is assigned to the group and muted. False
        /// when the group has no muted member or no member at all.
        /// </summary>
        private bool IsGroupMuteOn(int targetGrpIdx)
        {
            var linkedAmms = FindLinkedAmms();
            foreach (var amm in linkedAmms)
            {
                for (int i = 1; i <= amm.ChannelCount; i++)
                {
                    if ((int)amm.GetPropertyValue(PROP_INPUT_MUTE_GROUP + "" + i) == targetGrpIdx
                        && (bool)amm.GetProperty(PROP_INPUT_MUTE + "" + i).GetValue())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Counts channels across linked nodes assigned to the group. It runs after the channel's
        /// new group is stored, so that channel counts itself. A count of 0 or 1 means it is the
        /// first member.
        /// </summary>
        private bool IsFirstMemberInMuteGroup(int grp)
        {
            var linkedAmms = FindLinkedAmms();
            var SelectedItemgrpCount = 0;
            foreach (var amm in linkedAmms)
            {
                for (int i = 1; i <= amm.ChannelCount; i++)
                {
                    if ((int)amm.GetProperty(PROP_INPUT_MUTE_GROUP + "" + i).GetValue() == grp)
                    {
                        SelectedItemgrpCount++;
                    }
                }
            }
            return (SelectedItemgrpCount <= 1);
        }

        private void SetSensitivityEnable()
        {
            var atsSourcePro = GetProperty(PROP_ATS_SOURCE);
            // Sensitivity is read-only exactly when the ATS source is Input, and editable for
            // AmbientInput.
            GetProperty(PROP_ATS_SENSITIVITY).ReadOnly = ((AtsSource)atsSourcePro.GetValue()).Equals(AtsSource.Input);
        }

        private void SetFilterPropEnable()
        {
            var atsFilterProp = GetProperty(PROP_ATS_FILTER);
            // Turning the ATS filter off makes high frequency, low frequency and slope read-only.
            // Turning it on makes them editable again.
            bool isFilterEnable = (bool)atsFilterProp.GetValue();

            GetProperty(PROP_ATS_HIGH_FREQ).ReadOnly = !isFilterEnable;
            GetProperty(PROP_ATS_LOW_FREQ_).ReadOnly = !isFilterEnable;
            GetProperty(PROP_ATS_SLOPE).ReadOnly = !isFilterEnable;
        }

        private void SetBasePortSpacing(AmmLinkType newVal)
        {
            // Passes 0 for Standalone, 1 for Master, and 2 for Slave and CRR as the spacing
            // argument, starting at right port index ReservedRightPorts.
            switch (newVal)
            {
                case AmmLinkType.Standalone:
                    SetPortSpacing(PortAlign.RIGHT, ReservedRightPorts, 0);
                    break;

                case AmmLinkType.Master:
                    SetPortSpacing(PortAlign.RIGHT, ReservedRightPorts, 1);
                    break;

                case AmmLinkType.Slave:
                case AmmLinkType.CRR:
                    SetPortSpacing(PortAlign.RIGHT, ReservedRightPorts, 2); 
                    break;
            }
        }

        // adding or removing properties according to the number of channels
        private void UpdateChannelProperties(int previousChannelCount, int newLeftChannels)
        {
            // adding left channel properties
            if (newLeftChannels > previousChannelCount && GetProperty(PROP_INPUT_LEVEL + newLeftChannels) == null)
            {
                // general
                string firstLabelString = "inputLabel1";
                var labelPro = GetProperty(firstLabelString);

                string firstPriorityString = "inputPriority1";
                var priorityPro = GetProperty(firstPriorityString);

                string firstLevelString = "inputLevel1";
                var levelPro = GetProperty(firstLevelString);

                string firstInputMuteGroupString = "inputMuteGroup1";
                var inputMuteGroup = GetProperty(firstInputMuteGroupString);

                string firstMuteString = "inputMute1";
                var mutePro = GetProperty(firstMuteString);

                // atl subgroup
                string firstThresholdString = "threshold1";
                var thresholdPro = GetProperty(firstThresholdString);

                string firstAutoThresholdString = "autoThreshold1";
                var autoThresholdPro = GetProperty(firstAutoThresholdString);

                string firstBypassString = "bypass1";
                var bypassPro = GetProperty(firstBypassString);

                string firstDirectOutString = "directOutput1";
                var directOutPro = GetProperty(firstDirectOutString);

                string firstLowFreqString = "lowFreq1";
                var fisrtLowFreqPro = GetProperty(firstLowFreqString);

                string firstHiFreqString = "hiFreq1";
                var firstHiFreqPro = GetProperty(firstHiFreqString);

                string firstRmsAvgString = "rmsAvg1";
                var firstRmsAvgPor = GetProperty(firstRmsAvgString);

                string firstDuckerDepthString = "duckerDepth1";
                var firstDuckerDepthPro = GetProperty(firstDuckerDepthString);

                string firstGateDepthString = "gateDepth1";
                var firstGateDepthPro = GetProperty(firstGateDepthString);

                string firstAttackString = "attack1";
                var firstAttackPro = GetProperty(firstAttackString);

                string firstHoldString = "hold1";
                var firstHoldPro = GetProperty(firstHoldString);

                string firstDecayString = "decay1";
                var firstDecayPro = GetProperty(firstDecayString);

                string firstGainString = "nomGain1";
                var firstGainPro = GetProperty(firstGainString);
                
                // gated subgroup
                string firstGroupMuteState = PROP_GROUP_MUTE_STATE + 1;
                var groupMuteState1 = GetProperty(firstGroupMuteState);

                // Channels that already have a property keep it. Only missing ones are cloned, so
                // values on existing channels survive a grow.
                for (int i = 1; i <= newLeftChannels; i++)
                {
                    // general
                    string labelString = PROP_INPUT_LABEL + i;
                    if (GetProperty(labelString) == null)
                    {
                        var labelInfo = labelPro.Info.Clone(firstLabelString, labelString);
                        {
                            labelInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Label";
                            labelInfo.Value = $"{DEFAULT_LABEL_HEADER}{i}";
                            // NetListIndex1 holds the channel number, so each cloned channel
                            // property addresses its own channel in the netlist.
                            labelInfo.NetListIndex1 = i.ToString();
                        }
                        var labelProp = NodeProperty.CreateInstance(this, labelInfo);
                        if (labelProp != null)
                        {
                            AddClonedProperty(labelProp);
                            RebindPropertyEvents(labelProp);
                        }
                    }

                    string priorityString = PROP_INPUT_PRIORITY + i;
                    if (GetProperty(priorityString) == null)
                    {
                        var priorityInfo = priorityPro.Info.Clone(firstPriorityString, priorityString);
                        {
                            priorityInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Priority";
                            priorityInfo.NetListIndex1 = i.ToString();
                        }
                        var priorityProp = NodeProperty.CreateInstance(this, priorityInfo);
                        if (priorityProp != null)
                        {
                            AddClonedProperty(priorityProp);
                            RebindPropertyEvents(priorityProp);
                        }
                    }

                    string levelString = PROP_INPUT_LEVEL + i;
                    if (GetProperty(levelString) == null)
                    {
                        var levelInfo = levelPro.Info.Clone(firstLevelString, levelString);
                        {
                            levelInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Gain";
                            levelInfo.NetListIndex1 = i.ToString();
                        }
                        var levelProp = NodeProperty.CreateInstance(this, levelInfo);
                        if (levelProp != null)
                        {
                            AddClonedProperty(levelProp);
                            RebindPropertyEvents(levelProp);
                        }
                    }

                    string inputMuteGrpString = PROP_INPUT_MUTE_GROUP + i;
                    if (GetProperty(inputMuteGrpString) == null)
                    {
                        var inputMuteInfo = inputMuteGroup.Info.Clone(firstInputMuteGroupString, inputMuteGrpString);
                        {
                            inputMuteInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Mute Group";
                            inputMuteInfo.NetListIndex1 = i.ToString();
                        }
                        var inputMuteProp = NodeProperty.CreateInstance(this, inputMuteInfo);
                        if (inputMuteProp != null)
                        {
                            AddClonedProperty(inputMuteProp);
                            RebindPropertyEvents(inputMuteProp);
                        }
                    }

                    string muteString = PROP_INPUT_MUTE + i;
                    if (GetProperty(muteString) == null)
                    {
                        var muteInfo = mutePro.Info.Clone(firstMuteString, muteString);
                        {
                            muteInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Mute";
                            muteInfo.NetListIndex1 = i.ToString();
                        }
                        var muteProp = NodeProperty.CreateInstance(this, muteInfo);
                        if (muteProp != null)
                        {
                            AddClonedProperty(muteProp);
                            RebindPropertyEvents(muteProp);
                        }
                    }

                    // atl subgroup
                    string thresholdString = PROP_THRESHOLD + i;
                    if (GetProperty(thresholdString) == null)
                    {
                        var thresholdInfo = thresholdPro.Info.Clone(firstThresholdString, thresholdString);
                        {
                            thresholdInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Threshold";
                            thresholdInfo.NetListIndex1 = i.ToString();
                        }
                        var thresholdProp = NodeProperty.CreateInstance(this, thresholdInfo);
                        if (thresholdProp != null)
                        {
                            AddClonedProperty(thresholdProp);
                            RebindPropertyEvents(thresholdProp);
                        }
                    }

                    string autoThresholdString = PROP_AUTO_THRESHOLD + i;
                    if (GetProperty(autoThresholdString) == null)
                    {
                        var autoThresholdInfo = autoThresholdPro.Info.Clone(firstAutoThresholdString, autoThresholdString);
                        {
                            autoThresholdInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Auto Threshold";
                            autoThresholdInfo.NetListIndex1 = i.ToString();
                        }
                        var autoThresholdProp = NodeProperty.CreateInstance(this, autoThresholdInfo);
                        if (autoThresholdProp != null)
                        {
                            AddClonedProperty(autoThresholdProp);
                            RebindPropertyEvents(autoThresholdProp);
                        }
                    }

                    string bypassString = PROP_BYPASS + i;
                    if (GetProperty(bypassString) == null)
                    {
                        var bypassInfo = bypassPro.Info.Clone(firstBypassString, bypassString);
                        {
                            bypassInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Bypass";
                            bypassInfo.NetListIndex1 = i.ToString();
                        }
                        var bypassProp = NodeProperty.CreateInstance(this, bypassInfo);
                        if (bypassProp != null)
                        {
                            AddClonedProperty(bypassProp);
                            RebindPropertyEvents(bypassProp);
                        }
                    }

                    string directOutString = PROP_DIRECT_OUTPUT + i;
                    if (GetProperty(directOutString) == null)
                    {
                        var directOutInfo = directOutPro.Info.Clone(firstDirectOutString, directOutString);
                        {
                            directOutInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Direct";
                            directOutInfo.NetListIndex1 = i.ToString();
                        }
                        var directOutProp = NodeProperty.CreateInstance(this, directOutInfo);
                        if (directOutProp != null)
                        {
                            AddClonedProperty(directOutProp);
                            RebindPropertyEvents(directOutProp);
                        }
                    }

                    string lowFreqString = PROP_LOW_FREQ + i;
                    if (GetProperty(lowFreqString) == null)
                    {
                        var lowFreqInfo = fisrtLowFreqPro.Info.Clone(firstLowFreqString, lowFreqString);
                        {
                            lowFreqInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Low Pass";
                            lowFreqInfo.NetListIndex1 = i.ToString();
                        }
                        var lowFreqProp = NodeProperty.CreateInstance(this, lowFreqInfo);
                        if (lowFreqProp != null)
                        {
                            AddClonedProperty(lowFreqProp);
                            RebindPropertyEvents(lowFreqProp);
                        }
                    }

                    string hiFreqString = PROP_HIGH_FREQ + i;
                    if (GetProperty(hiFreqString) == null)
                    {
                        var hiFreqInfo = firstHiFreqPro.Info.Clone(firstHiFreqString, hiFreqString);
                        {
                            hiFreqInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} High Pass";
                            hiFreqInfo.NetListIndex1 = i.ToString();
                        }
                        var hiFreqProp = NodeProperty.CreateInstance(this, hiFreqInfo);
                        if (hiFreqProp != null)
                        {
                            AddClonedProperty(hiFreqProp);
                            RebindPropertyEvents(hiFreqProp);
                        }
                    }

                    string rmsAvgString = PROP_RMS_AVG + i;
                    if (GetProperty(rmsAvgString) == null)
                    {
                        var rmsAvgInfo = firstRmsAvgPor.Info.Clone(firstRmsAvgString, rmsAvgString);
                        {
                            rmsAvgInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} RMS Avg";
                            rmsAvgInfo.NetListIndex1 = i.ToString();
                        }
                        var rmsAvgProp = NodeProperty.CreateInstance(this, rmsAvgInfo);
                        if (rmsAvgProp != null)
                        {
                            AddClonedProperty(rmsAvgProp);
                            RebindPropertyEvents(rmsAvgProp);
                        }
                    }

                    string duckerString = PROP_DUCKER_DEPTH + i;
                    if (GetProperty(duckerString) == null)
                    {
                        var duckerInfo = firstDuckerDepthPro.Info.Clone(firstDuckerDepthString, duckerString);
                        {
                            duckerInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Duck Depth";
                            duckerInfo.NetListIndex1 = i.ToString();
                        }
                        var duckerProp = NodeProperty.CreateInstance(this, duckerInfo);
                        if (duckerProp != null)
                        {
                            AddClonedProperty(duckerProp);
                            RebindPropertyEvents(duckerProp);
                        }
                    }

                    string gateString = PROP_GATE_DEPTH + i;
                    if (GetProperty(gateString) == null)
                    {
                        var gateInfo = firstGateDepthPro.Info.Clone(firstGateDepthString, gateString);
                        {
                            gateInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Gate Depth";
                            gateInfo.NetListIndex1 = i.ToString();
                        }
                        var gateProp = NodeProperty.CreateInstance(this, gateInfo);
                        if (gateProp != null)
                        {
                            AddClonedProperty(gateProp);
                            RebindPropertyEvents(gateProp);
                        }
                    }

                    string attackString = PROP_ATTACK + i;
                    if (GetProperty(attackString) == null)
                    {
                        var attackInfo = firstAttackPro.Info.Clone(firstAttackString, attackString);
                        {
                            attackInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Attack";
                            attackInfo.NetListIndex1 = i.ToString();
                        }
                        var attackProp = NodeProperty.CreateInstance(this, attackInfo);
                        if (attackProp != null)
                        {
                            AddClonedProperty(attackProp);
                            RebindPropertyEvents(attackProp);
                        }
                    }

                    string holdString = PROP_HOLD + i;
                    if (GetProperty(holdString) == null)
                    {
                        var holdInfo = firstHoldPro.Info.Clone(firstHoldString, holdString);
                        {
                            holdInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Hold";
                            holdInfo.NetListIndex1 = i.ToString();
                        }
                        var holdProp = NodeProperty.CreateInstance(this, holdInfo);
                        if (holdProp != null)
                        {
                            AddClonedProperty(holdProp);
                            RebindPropertyEvents(holdProp);
                        }
                    }

                    string decayString = PROP_DECAY + i;
                    if (GetProperty(decayString) == null)
                    {
                        var decayInfo = firstDecayPro.Info.Clone(firstDecayString, decayString);
                        {
                            decayInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Decay";
                            decayInfo.NetListIndex1 = i.ToString();
                        }
                        var decayProp = NodeProperty.CreateInstance(this, decayInfo);
                        if (decayProp != null)
                        {
                            AddClonedProperty(decayProp);
                            RebindPropertyEvents(decayProp);
                        }
                    }

                    string gainString = PROP_NOM_GAIN + i;
                    if (GetProperty(gainString) == null)
                    {
                        var gainInfo = firstGainPro.Info.Clone(firstGainString, gainString);
                        {
                            gainInfo.DisplayName = $"{DEFAULT_LABEL_HEADER}{i} Nom Gain";
                            gainInfo.NetListIndex1 = i.ToString();
                        }
                        var gainProp = NodeProperty.CreateInstance(this, gainInfo);
                        if (gainProp != null)
                        {
                            AddClonedProperty(gainProp);
                            RebindPropertyEvents(gainProp);
                        }
                    }

                    // gated subgroup
                    string muteStateString = PROP_GROUP_MUTE_STATE + i;
                    if (i != newLeftChannels && GetProperty(muteStateString) == null)
                    {
                        var muteStateInfo = groupMuteState1.Info.Clone(firstGroupMuteState, muteStateString);
                        {
                            muteStateInfo.DisplayName = $"Mute Group {i} Mute";
                        }
                        var muteStateProp = NodeProperty.CreateInstance(this, muteStateInfo);
                        if (muteStateProp != null)
                        {
                            AddClonedProperty(muteStateProp);
                            RebindPropertyEvents(muteStateProp);
                        }
                    }
                }
            }
            // removing left channel properties
            else if (newLeftChannels < previousChannelCount)
            {
                for (int i = previousChannelCount; i > newLeftChannels; i--)
                {
                    // normal props
                    Properties.Remove(GetProperty(PROP_INPUT_LABEL + i));
                    Properties.Remove(GetProperty(PROP_INPUT_PRIORITY + i));
                    Properties.Remove(GetProperty(PROP_INPUT_LEVEL + i));
                    Properties.Remove(GetProperty(PROP_INPUT_MUTE_GROUP + i));
                    Properties.Remove(GetProperty(PROP_INPUT_MUTE + i));
                    Properties.Remove(GetProperty(PROP_THRESHOLD + i));
                    Properties.Remove(GetProperty(PROP_AUTO_THRESHOLD + i));
                    Properties.Remove(GetProperty(PROP_BYPASS + i));
                    Properties.Remove(GetProperty(PROP_DIRECT_OUTPUT + i));
                    Properties.Remove(GetProperty(PROP_LOW_FREQ + i));
                    Properties.Remove(GetProperty(PROP_HIGH_FREQ + i));
                    Properties.Remove(GetProperty(PROP_RMS_AVG + i));
                    Properties.Remove(GetProperty(PROP_DUCKER_DEPTH + i));
                    Properties.Remove(GetProperty(PROP_GATE_DEPTH + i));
                    Properties.Remove(GetProperty(PROP_ATTACK + i));
                    Properties.Remove(GetProperty(PROP_HOLD + i));
                    Properties.Remove(GetProperty(PROP_DECAY + i));
                    Properties.Remove(GetProperty(PROP_NOM_GAIN + i));

                    // gated props
                    if (i >= newLeftChannels)
                    {
                        Properties.Remove(GetProperty(PROP_GROUP_MUTE_STATE + i));
                    }
                }

                // in case that the number of channels is decreased in the channel setting pane
                // the number of nom limit of this amm is decreased to new decreased value of the number of channels.
                Properties.Remove(GetProperty(PROP_GROUP_MUTE_STATE + newLeftChannels));
                var nomLimitProp = GetProperty(PROP_OUTPUT_NOM_LIMIT);
                int nomLimitVal = int.Parse(nomLimitProp.GetValue().ToString());
                
                // The nom limit is capped at the new channel count. Going from 8 to 4 channels
                // with nom limit 6 sets it to 4, while a limit of 3 is left alone.
                if (newLeftChannels < nomLimitVal)
                {
                    nomLimitProp.SetValue((double)newLeftChannels);
                }
            }

            // ChannelCount already holds the new value here, so 6 channels give 7 triggers.
            TriggerCount = ChannelCount + 1;

            // The ESP default label map is refreshed for this node unless label propagation is
            // already running on that device.
            if (OwnerDSP is ESP espDevice
                && espDevice.LabelPropagationManager != null
                && !espDevice.LabelPropagationManager.IsPropagating)
            {
                espDevice.LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
        }

        /// <summary>
        /// Adds one toggle item whose text and action depend on whether direct outs are currently
        /// on. It is disabled while online. A node without a view gets no menu.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
            {
                return null;
            }

            var menu = base.CreateContextMenu(fromGraphView);

            var directOutItem = HasDirectOuts
                ? new IDE.Menus.MenuItemEx("Disable Direct Outputs", SetDisableOfDirectOuts, Shortcut.None)
                : new IDE.Menus.MenuItemEx("Enable Direct Outputs", SetEnableOfDirectOuts, Shortcut.None);

            menu.MenuItems.Add(directOutItem);
            directOutItem.Enabled = !IDEForm.Instance.IsOnline;

            return menu;
        }

        public override bool CanAddToGroup(Group group)
        {
            if (!base.CanAddToGroup(group))
            {
                return false;
            }

            // Inspects the current view's selection, not the node being added. Every AMMGated in
            // the selection must share the channel count of the first one, and a selection without
            // any AMMGated passes.
            AMMGated[] ammGateds = IDEForm.Instance.CurrentView.Selection.OfType<AMMGated>().ToArray();
            if (ammGateds.Length < 1)
            {
                return true;
            }

            var baseAmmGated = ammGateds[0];
            if (baseAmmGated == null)
            {
                return true;
            }

            int baseChannelCount = baseAmmGated.ChannelCount;
            if (ammGateds.Any(otherAmmGated => otherAmmGated.ChannelCount != baseChannelCount))
            {
                return false;
            }

            return true;
        }

        private void SetEnableOfDirectOuts(object sender, EventArgs args)
        {
            EnableDirectOuts(true);
        }

        private void SetDisableOfDirectOuts(object sender, EventArgs args)
        {
            EnableDirectOuts(false);
        }

        private void EnableDirectOuts(bool enabled)
        {
            // Does nothing when the state is unchanged. Otherwise it writes the property, then
            // refreshes port visibility, port mute shapes and bounds.
            if (HasDirectOuts == enabled)
            {
                return;
            }
            HasDirectOuts = enabled;
            InitializePortVisibility();
            UpdatePortShape();
            SyncSizeForcibly();
        }

        /// <summary>
        /// Copies only properties that allow copying, or trigger labels when labelCopy is set. On
        /// an ESP it skips nodeID. Channel count, direct outs, link type, link ID and
        /// trigger/action counts are never copied, so the target keeps its own structure.
        /// </summary>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            if (fromCol == null)
            {
                return;
            }

            foreach (CreatorProperty fromProp in fromCol)
            {
                CreatorProperty toProp = GetProperty(fromProp.Name);

                if (toProp == null || !(toProp.AllowCopy || toProp.Name == PropTriggerLabel & labelCopy))
                {
                    continue;
                }

                if (OwnerDSP is ESP && toProp.Name == "nodeID")
                {
                    continue;
                }

                if (fromProp.Name.StartsWith(PROP_INPUT_MUTE_GROUP))
                {
                    // A source mute group value at or above this node's channel count is replaced
                    // by None on the source property itself before CopyFrom runs.
                    if ((int)fromProp.Value >= ChannelCount)
                    {
                        fromProp.SetValue(AMMGatedMuteGroupOptions.None);
                    }
                }
                else
                {
                    if (fromProp.Name.Equals(PROP_CHANNEL_COUNT)
                        || fromProp.Name.Equals(PROP_DIRECT_OUTS)
                        || fromProp.Name.Equals(PROP_LINK_TYPE)
                        || fromProp.Name.Equals(PROP_LINK_ID)
                        || fromProp.Name.Equals(PropTriggerCount)
                        || fromProp.Name.Equals(PropActionCount))
                    {
                        continue;
                    }

                    if (fromProp.Name.Equals(PROP_LINK_ID))
                    {
                        fromProp.ReadOnly = toProp.ReadOnly;
                    }
                }

                toProp.CopyFrom(fromProp);
            }
        }

        /// <summary>
        /// Asks for a new channel count. If the node belongs to a parameter set, group or timer,
        /// the user must confirm first, and cancelling leaves everything unchanged. The count is
        /// then applied inside one undo transaction named "Change Channel Count".
        /// </summary>
        protected override void AskForChannelCount(object sender, EventArgs args)
        {
            var askPortCount = new Forms.PortCountRequest(NodeInfo, true);
            {
                askPortCount.InputCount = ChannelCount;
            }
            var dlgRes = askPortCount.ShowDialog();

            if (dlgRes == DialogResult.OK)
            {
                if (IDEForm.Instance.IsNodeInParameterSet(this)
                    || IDEForm.Instance.IsNodeInGroup(this)
                    || IDEForm.Instance.IsNodeInTimer(this))
                {
                    var dr = MessageBox.Show("Changing the channel count will remove this block from parameter sets, groups, and timers. Would you like to continue?", "Confirm Change", MessageBoxButtons.OKCancel);

                    // cancel asking for the channel count
                    if (dr == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                IDEForm.Instance.ProjectView.GraphDoc.UndoManager.StartTransaction();

                // apply the new value after asking
                ChannelCount = askPortCount.InputCount;

                if (IDEForm.Instance.ProjectView.GraphDoc.UndoManager != null)
                {
                    IDEForm.Instance.ProjectView.GraphDoc.UndoManager.FinishTransaction("Change Channel Count");
                }
            }
        }

        /// <summary>
        /// NodeRemoved fires for any node, so only this node's own removal is handled. The maxima
        /// of its former link ID peers and the designated lists are refreshed first, then the node
        /// closes and disposes, which detaches this handler.
        /// </summary>
        private void OnNodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (args.Node != this)
            {
                return;
            }

            // update max_nom_limit of all link ids
            var gatedAmmsOfSameLinkId = FindGatedAmmsOfSameLinkId(this, false);
            UpdateMaxNomLimit(gatedAmmsOfSameLinkId);

            // set default value of OutputDesignated
            UpdateOutputDesignated();
            Close();
            Dispose();
        }

        public override void Dispose()
        {
            NodeRemoved -= OnNodeRemoved;

            base.Dispose();
        }

        private void OnLogicVisibilityChanged(object sender, LogicVisibilityChangedEventArgs e)
        {
            // Toggling logic visibility can change the width rule in
            // CalculateWidthForLogicVisibility, so bounds are forced to match afterwards.
            CalculateWidthForLogicVisibility();
            SyncSizeForcibly();
        }

        private void CalculateWidthForLogicVisibility()
        {
            // In a linked mode with logic visible and more than four channels, the body width is
            // the computed width plus 10. In every other case the default width is set.
            var type = LinkType;
            if (type == AmmLinkType.Master || type == AmmLinkType.Slave || type == AmmLinkType.CRR)
            {
                if (LogicVisible && ReservedLeftPorts < ChannelCount)
                {
                    Body.Width = CalculateBodyWidth() + 10;
                }
                else
                {
                    SetBodyWidth();
                }
            }
            else
            {
                SetBodyWidth();
            }
        }

        /// <summary>
        /// Grows the frame bounds by the first port on each side. A 100×200 frame with side ports 8
        /// wide and top/bottom ports 6 tall becomes 116×212, shifted 8 left and 6 up. Each side
        /// must have a port at index 0.
        /// </summary>
        public void SyncSizeForcibly()
        {
            var currentBounds = GetFrameBounds();
            currentBounds.X -= GetLeftPort(0).Width;
            currentBounds.Y -= GetTopPort(0).Height;
            currentBounds.Width += GetLeftPort(0).Width + GetRightPort(0).Width;
            currentBounds.Height += GetTopPort(0).Height + GetBottomPort(0).Height;

            ChangeBoundsForcibly(currentBounds);
        }

        // Load Setup
        public override void PostLoadSetup()
        {
            base.PostLoadSetup();

            // After loading, width and the ATS read-only flags are recomputed from the loaded
            // values.
            CalculateWidthForLogicVisibility();
            SetSensitivityEnable();
            SetFilterPropEnable();
        }
        #endregion

        #region Serialization
        public override string GetNetListNodeName()
        {
            return "GATED_AMM";
        }

        protected override string GetNetListTitle()
        {
            // Removes spaces, hyphens and plus signs from the title, so "Gated AMM-1+" becomes
            // "GatedAMM1". A null title is returned as null.
            var title = TitleString;
            if (title != null)
            {
                title = title.Replace(" ", "");
                title = title.Replace("-", "");
                title = title.Replace("+", "");
            }
            return title;
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // Builds "key=GATED_AMM{N,O|F}:{18 header values}" followed by one ":{17 values}"
            // group per channel. Two channels with direct outs give "GATED_AMM{2,O}:{…}:{…}:{…}".
            // DeserializeNetList reads the values back in exactly this order.
            string key = GetNetListKey();
            string type = GetNetListNodeName();

            type += "{" + ChannelCount + "," + (HasDirectOuts ? "O" : "F") + "}";    // number of channels is in the front brackets
            type += ":{";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_OUTPUT_LEVEL)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_OUTPUT_MUTE)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_OUTPUT_NOM_ATTENUATION)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_OUTPUT_NOM_LIMIT)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_OUTPUT_DESIGNATED)) + ",";
            // Link type, link ID, direct outs and virgin nom limit are read from this node's own
            // Properties, while the other values come from the collection passed in.
            type += SerializePropertyValueToNetList(FindProperty(Properties, PROP_LINK_TYPE)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(Properties, PROP_LINK_ID)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_ATTACK)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_RELEASE)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_MARGIN)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_SOURCE)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_SENSITIVITY)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_LOW_FREQ_)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_HIGH_FREQ)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_SLOPE)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATS_FILTER)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(Properties, PROP_DIRECT_OUTS)) + ",";
            type += SerializePropertyValueToNetList(FindProperty(Properties, PROP_VIRGIN_NOM_LIMIT));
            type += "}";

            // ChannelCount, not the passed collection, sets how many channel groups are written,
            // so each channel's properties must exist in that collection.
            for (int i = 1; i <= ChannelCount; i++)                                                 // as many {}s as the number of channels are followed
            {
                type += ":";
                type += "{";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_INPUT_PRIORITY + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_INPUT_LEVEL + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_INPUT_MUTE + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_INPUT_MUTE_GROUP + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_THRESHOLD + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_AUTO_THRESHOLD + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_DIRECT_OUTPUT + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_LOW_FREQ + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_HIGH_FREQ + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_RMS_AVG + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_DUCKER_DEPTH + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_GATE_DEPTH + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATTACK + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_HOLD + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_DECAY + i)) + ",";
                type += SerializePropertyValueToNetList(FindProperty(properties, PROP_NOM_GAIN + i));
                type += "}";
            }

            // Before returning, the string is parsed back into the passed collection, and only
            // then is the key added in front.
            DeserializeNetList(properties, type);
            return key + "=" + type;
        }

        /// <summary>
        /// For the properties in the list below, returns the node index plus
        /// "&gt;index1&gt;index2=value". Index1 "3", index2 "5" and value v give
        /// "&lt;node&gt;&gt;3&gt;5=v". Any other property gets one "&gt;i" entry per i from 1 to
        /// InputCount - 1, joined by ';'. A property with neither index gives "".
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return "";
            }

            if (property.NetListIndex1 == null && property.NetListIndex2 == null)
            {
                return "";
            }

            string nodeIndex = SerializeNetList();

            // these properties are the testing-input-props
            bool isProperty = 
                // general
                Regex.IsMatch(property.Name, @"^inputPriority[0-9]+$")
                || Regex.IsMatch(property.Name, @"^inputLevel[0-9]+$")
                || Regex.IsMatch(property.Name, @"^inputMute[0-9]+$")
                || Regex.IsMatch(property.Name, @"^inputMuteGroup[0-9]+$")

                // atl subgroup
                || Regex.IsMatch(property.Name, @"^threshold[0-9]+$")
                || Regex.IsMatch(property.Name, @"^autoThreshold[0-9]+$")
                || Regex.IsMatch(property.Name, @"^bypass[0-9]+$")
                || Regex.IsMatch(property.Name, @"^directOutput[0-9]+$")
                || Regex.IsMatch(property.Name, @"^lowFreq[0-9]+$")
                || Regex.IsMatch(property.Name, @"^hiFreq[0-9]+$")
                || Regex.IsMatch(property.Name, @"^rmsAvg[0-9]+$")
                || Regex.IsMatch(property.Name, @"^duckerDepth[0-9]+$")
                || Regex.IsMatch(property.Name, @"^gateDepth[0-9]+$")
                || Regex.IsMatch(property.Name, @"^attack[0-9]+$")
                || Regex.IsMatch(property.Name, @"^hold[0-9]+$")
                || Regex.IsMatch(property.Name, @"^decay[0-9]+$")
                || Regex.IsMatch(property.Name, @"^nomGain[0-9]+$")

                // gated subgroup
                || property.Name.Equals(PROP_OUTPUT_LEVEL)
                || property.Name.Equals(PROP_OUTPUT_MUTE)
                || property.Name.Equals(PROP_OUTPUT_NOM_ATTENUATION)
                || property.Name.Equals(PROP_OUTPUT_NOM_LIMIT)
                || property.Name.Equals(PROP_OUTPUT_DESIGNATED)
                || property.Name.Equals(PROP_ATS_ATTACK)
                || property.Name.Equals(PROP_ATS_RELEASE)
                || property.Name.Equals(PROP_ATS_MARGIN)
                || property.Name.Equals(PROP_ATS_SOURCE)
                || property.Name.Equals(PROP_ATS_SENSITIVITY)
                || property.Name.Equals(PROP_ATS_LOW_FREQ_)
                || property.Name.Equals(PROP_ATS_HIGH_FREQ)
                || property.Name.Equals(PROP_ATS_SLOPE)
                || property.Name.Equals(PROP_ATS_FILTER)

                // links
                || property.Name.Equals(PROP_LINK_TYPE)
                || property.Name.Equals(PROP_LINK_ID)

                // hidden props
                || property.Name.Equals(PROP_DIRECT_OUTS)
                || property.Name.Equals(PROP_VIRGIN_NOM_LIMIT);

            if (isProperty)
            {
                if (property.NetListIndex1 != null)
                {
                    nodeIndex += ">" + property.NetListIndex1;
                }
                if (property.NetListIndex2 != null)
                {
                    nodeIndex += ">" + property.NetListIndex2;
                }
                if (val != null)
                {
                    nodeIndex += "=" + SerializePropertyValueToNetList(property, val);
                }
            }
            else
            {
                string sendBackValues = "";
                // Each entry is "<node>>i>index2=value;" when index1 is set. The final ';' is
                // removed, and an empty result leaves the plain node index.
                for (int i = 1; i < InputCount; i++)
                {
                    if (property.NetListIndex1 != null)
                    {
                        sendBackValues += SerializeNetList();
                        sendBackValues += ">" + i;
                    }

                    if (property.NetListIndex2 != null)
                    {
                        sendBackValues += ">" + property.NetListIndex2;
                    }
                    if (val != null)
                    {
                        sendBackValues += "=" + SerializePropertyValueToNetList(property, val) + ";";
                    }
                }

                if (sendBackValues.Length > 0)
                {
                    nodeIndex = sendBackValues.Remove(sendBackValues.Length - 1, 1);
                }
            }

            return nodeIndex;
        }

        /// <summary>
        /// Maps values to netlist codes. Designated "None" stays "None", "Last Mic Hold" becomes
        /// "LMH", "Ch.5" becomes "5", and a "device;label;Ch.N" value becomes "&lt;nodeID&gt;_N".
        /// ATS source becomes I/A, priority goes out 1-based, slope loses "dB", "Gr7" becomes "7",
        /// direct output becomes S/R, and link type becomes T/M/S/C.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return "";
            }

            string name = property.Name;
            string result = "";
            // label prop merged
            if (name.StartsWith(PROP_OUTPUT_DESIGNATED))
            {
                if (property.GetValue().ToString().Equals(NONE))
                {
                    result = NONE;
                }
                else if (property.GetValue().ToString().Equals(LAST_MIC_HOLD))
                {
                    result = "LMH";
                }
                else if(property.GetValue().ToString().StartsWith(CH))
                {
                    result = property.GetValue().ToString().Replace(CH, "");
                }
                else
                {
                    result = SerializeDesignated(property.GetValue().ToString());
                }
            }
            else if (name.StartsWith(PROP_ATS_SOURCE))
            {
                // ATS source, direct output and link type use the val argument, while the
                // designated, priority, slope and mute group branches read the property's current
                // value.
                switch ((AtsSource)val)
                {
                    case AtsSource.Input:
                        result = "I";
                        break;

                    case AtsSource.AmbientInput:
                        result = "A";
                        break;

                    default:
                        result = "I";
                        break;
                }
            }
            else if (property.GetValue().GetType() == typeof(AMMGatedPriorityOptions))
            {
                result = ((int)property.GetValue() + 1).ToString();
            }
            else if (property.GetValue().GetType() == typeof(AtsSlope))
            {
                result = property.GetValue().ToString().Replace("dB", "");
            }
            else if (name.StartsWith(PROP_INPUT_MUTE_GROUP))
            {
                if (property.GetValue().ToString().Equals(NONE))
                {
                    result = NONE;
                }
                else
                {
                    result = property.GetValue().ToString().Replace("Gr", "");
                }
            }
            else if (name.StartsWith(PROP_DIRECT_OUTPUT))
            {
                result = ((bool)val) ? "S" : "R";
            }
            else if (name.StartsWith(PROP_LINK_TYPE))
            {
                var type = (AmmLinkType)val;
                if (type == AmmLinkType.Standalone)
                {
                    result = "T";
                } 
                else if (type == AmmLinkType.Master)
                {
                    result = "M";
                }
                else if (type ==  AmmLinkType.Slave)
                {
                    result = "S";
                }
                else if (type == AmmLinkType.CRR)
                {
                    result = "C";
                }
            }
            else
            {
                result = base.SerializePropertyValueToNetList(property, val);
            }

            return result;
        }

        private string SerializeDesignated(string designatedProp)
        {
            // Expects exactly "device;label;Ch.N". "Dev;Mixer;Ch.3" becomes "<ID of the AMMGated
            // labelled Mixer on device Dev>_3". With no matching node the ID part is empty, giving
            // "_3".
            string[] words = designatedProp.Split(';');
            string nodeId = GetNodeId(words[0], words[1]);
            string channelNumber = words[2].Replace(CH, "");

            return nodeId + "_" + channelNumber;
        }

        private string GetNodeId(string devname, string label)
        {
            // Returns the first AMMGated whose owner device label and own label both match, or an
            // empty string.
            var nodes = IDEForm.Instance.GetAbstractNodes<AMMGated>(-1);

            foreach (var node in nodes)
            {
                if (node.OwnerDSP != null && node.OwnerDSP.LabelString.Equals(devname) && node.LabelString.Equals(label))
                {
                    return node.NodeID;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Drops everything before the first "{", splits the rest on ':' and strips one outer brace
        /// from each part. Part 0 holds "N,O|F", part 1 holds the 18 header values, and part i + 1
        /// holds channel i's 17 values. The node's current ChannelCount decides how many channel
        /// parts are read.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            var keyAndVals = propValuesNetList.Split(':');
            for (int i = 0; i < keyAndVals.Length; i++)
            {
                if (keyAndVals[i].StartsWith("{"))
                {
                    keyAndVals[i] = keyAndVals[i].Remove(0, 1);                             // removing { }
                }
                if (keyAndVals[i].EndsWith("}"))
                {
                    keyAndVals[i] = keyAndVals[i].Remove(keyAndVals[i].Length - 1, 1);
                }
            }

            int n;
            string[] vals;
            CreatorProperty prop;

            // n advances once per property, so the assignment order here must match the write
            // order in SerializeNetList exactly.
            n = 0;                                                                          // second batch of properties
            vals = keyAndVals[1].Split(',');

            prop = FindProperty(properties, PROP_OUTPUT_LEVEL);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_OUTPUT_MUTE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_OUTPUT_NOM_ATTENUATION);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_OUTPUT_NOM_LIMIT);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_OUTPUT_DESIGNATED);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            // As in serialization, link type, link ID, direct outs and virgin nom limit are
            // written to this node's own Properties rather than to the passed collection.
            prop = FindProperty(Properties, PROP_LINK_TYPE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(Properties, PROP_LINK_ID);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_ATTACK);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_RELEASE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_MARGIN);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_SOURCE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_SENSITIVITY);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_LOW_FREQ_);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_HIGH_FREQ);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_SLOPE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(properties, PROP_ATS_FILTER);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(Properties, PROP_DIRECT_OUTS);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            prop = FindProperty(Properties, PROP_VIRGIN_NOM_LIMIT);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

            for (int i = 1; i <= ChannelCount; i++)
            {
                n = 0;                                                                          // other batches of properties
                vals = keyAndVals[i + 1].Split(',');

                prop = FindProperty(properties, PROP_INPUT_PRIORITY + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_INPUT_LEVEL + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_INPUT_MUTE + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_INPUT_MUTE_GROUP + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_THRESHOLD + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_AUTO_THRESHOLD + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_BYPASS + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_DIRECT_OUTPUT + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_LOW_FREQ + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_HIGH_FREQ + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_RMS_AVG + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_DUCKER_DEPTH + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_GATE_DEPTH + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_ATTACK + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_HOLD + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_DECAY + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;

                prop = FindProperty(properties, PROP_NOM_GAIN + i);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[n])); n++;
            }
        }

        /// <summary>
        /// Reverses the netlist codes. "LMH" becomes "Last Mic Hold", a value of one or two
        /// characters such as "12" becomes "Ch.12", and anything longer is resolved as
        /// "&lt;nodeID&gt;_N". "6" or "6.0" become "6dB/oct". "3" becomes Priority3. Unknown codes
        /// for Link, ATS source, slope, direct output or link type throw an Exception naming the
        /// property and value.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property == null || netListVal == null)
            {
                return null;
            }

            string name = property.Name;
            if (name.StartsWith(PROP_OUTPUT_DESIGNATED))
            {
                if (netListVal.Equals(NONE))
                {
                    return NONE;
                }
                if (netListVal.Equals("LMH"))
                {
                    return LAST_MIC_HOLD;
                }
                // Any one- or two-character value is read as a channel number, which is why "None"
                // and "LMH" are checked first.
                if (netListVal.Length <= 2)
                {
                    return CH + netListVal;
                }
                return DeserializeDesignated(netListVal);
            }
            else if (property.PropertyType == typeof(Link))
            {
                if (netListVal == "S")
                {
                    return Link.Standalone;
                }
                throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
            }
            else if (property.PropertyType == typeof(AtsSource))
            {
                switch (netListVal)
                {
                    case "I":
                        return AtsSource.Input;

                    case "A":
                        return AtsSource.AmbientInput;

                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }
            else if (property.PropertyType == typeof(AtsSlope))
            {
                switch (netListVal)
                {
                    case "6.0":
                    case "6":
                        return "6dB/oct";

                    case "12.0":
                    case "12":
                        return "12dB/oct";

                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }
            else if (property.PropertyType == typeof(AMMGatedPriorityOptions))
            {
                return (AMMGatedPriorityOptions)(int.Parse(netListVal) - 1);
            }
            else if (name.StartsWith(PROP_INPUT_MUTE_GROUP))
            {
                // Mute group values come back as raw text such as "7", and "None" stays "None".
                if (netListVal == NONE)
                {
                    return NONE;
                }

                return netListVal;
            }
            else if (name.StartsWith(PROP_DIRECT_OUTPUT))
            {
                switch (netListVal)
                {
                    case "S":
                        return true;

                    case "R":
                        return false;

                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }
            else if (property.PropertyType == typeof(AmmLinkType))
            {
                switch (netListVal)
                {
                    case "T":
                        return AmmLinkType.Standalone;
                    case "M":
                        return AmmLinkType.Master;
                    case "S":
                        return AmmLinkType.Slave;
                    case "C":
                        return AmmLinkType.CRR;
                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }

            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }

        private string DeserializeDesignated(string designatedProp)
        {
            // Reverses SerializeDesignated: "<nodeID>_3" becomes "Device;Label;Ch.3" using the
            // node FindNodeFromID returns for that ID.
            string[] words = designatedProp.Split('_');
            var node = IDEForm.Instance.FindNodeFromID(words[0]);
            var channelNumber = words[1];

            return node.OwnerDSP.LabelString + ";" + node.LabelString + ";" + CH + channelNumber;
        }
        #endregion
    }
}
