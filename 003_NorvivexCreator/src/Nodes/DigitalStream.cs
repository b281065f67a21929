/*
 * Models a multichannel stream node on the diagram: it holds per-channel ports and per-channel
 * properties, and writes and reads its network settings in the netlist format. When the channel
 * count changes, AddVariablePorts or RemoveVariablePorts reshape the ports,
 * CreateMatchingProperties clones or drops the numbered channel properties, and the StreamCount
 * setter rebuilds the LED position and colour arrays. A private stack of channel lists, filled by
 * Push and walked by GetChannelsOnUndo and GetChannelsOnRedo, lets the card manager restore
 * earlier channel selections. A stream can be attached to a DeviceEndpoint, and it then follows
 * that endpoint's label, trigger-state properties and removal. Layout code stacks the title,
 * status bars, body and label, and leaves room for an icon while IsDar is set.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using static Norvivex.Creator.Net.Dante.DanteEnums;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.Controls;
using Norvivex.Creator.PanelObjects.ParameterSets.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Northwoods.Go;
using Label = System.Windows.Forms.Label;

#endregion

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Base for card and network streams; per-channel properties are named by a prefix plus a
    /// 1-based channel number, so channel 3's label property is "label3".
    /// </summary>
    public class DigitalStream : IONode
    {
        /// <summary>
        /// Prefixes and names of stream properties; the channel ones get the channel number
        /// appended, as in PROP_CHANNEL_LABEL + i.
        /// </summary>
        public static readonly string PROP_LEVEL = "level";
        public static readonly string PROP_MUTE = "mute";
        public static readonly string PROP_BUNDLE = "bundle";
        public static readonly string PROP_BIT_DEPTH = "bitDepth";
        public static readonly string PROP_CHANNEL_LABEL = "label";
        public static readonly string PROP_IS_VARIABLE = "isVariableStream";

        public static int LABEL_MAX_WIDTH_PIXELS_PORT = 66;
        public static int LABEL_MAX_WIDTH_PIXELS_FORM = 75;

        #region Constants

        /// <summary>
        /// LED rows start 4 units down and are 16 apart; the StreamCount setter uses these to fill
        /// _ledLocations.
        /// </summary>
        protected const float LedLocY1 = 4;
        protected const float LedLocStep = 16;

        #endregion

        #region Fields
        protected int _startPortIndex = -1;

        protected int streamCount = 8;
        protected Color[] _levelColors;

        protected float[] _ledLocations;

        /// <summary>
        /// Undo/redo history of channel lists; stackCounter indexes the current entry and is -1
        /// while the stack is empty.
        /// </summary>
        private List<List<int>> channelListStack = new List<List<int>>();
        private int stackCounter = -1;

        protected CobranetSettingDialog _cobraNetSettingDialog = null;

        /// <summary>
        /// Set while the card manager edits or reorders channels, so that ValidateNewLabel lets
        /// duplicate labels through during the edit.
        /// </summary>
        protected bool _editingChannels;

        protected bool goingOffline = false;

        /// <summary>
        /// Endpoint that embeds this stream; it is set through ParentEndpoint, which also hooks the
        /// endpoint's events.
        /// </summary>
        protected DeviceEndpoint parentEndpoint = null;

        public event EventHandler<ChannelCountChangedEventArgs> ChannelCountChanged;

        private bool isDar = false;

        public bool IncludeCardPropertiesInNetList = true;
        public bool IncludeCardPropertiesOnForm = true;
        public bool IncludeCardCommonsInNetList = true;
        public bool IncludeCardCommonsOnForm = true;

        /// <summary>
        /// Horizontal room kept at the left of the body for the 16-pixel icon drawn by DrawLogo
        /// while IsDar is true.
        /// </summary>
        private const int DanteIconSpacer = 20;

        #endregion

        /// <summary>
        /// Latency choice; Standard, Low and Lowest are written to and read from the netlist as
        /// "0", "1" and "2".
        /// </summary>
        [TypeConverter(typeof(CobranetLatencyConverter))]
        public enum Latency
        {
            Standard = 0,
            Low,
            Lowest
        }

        /// <summary>
        /// Bit depth choice; Bit16, Bit20 and Bit24 serialize to "0", "1" and "2", but
        /// deserialization returns the text "16bit", "20bit" or "24bit".
        /// </summary>
        [TypeConverter(typeof(CobranetBitDepthConverter))]
        public enum BitDepth
        {
            Bit16 = 0,
            Bit20,
            Bit24
        }

        /// <summary>
        /// Carries the IONodes added and removed by a channel count change; both lists are
        /// non-null, so handlers can enumerate them at once.
        /// </summary>
        public class ChannelCountChangedEventArgs : EventArgs
        {
            private static readonly IEnumerable<IONode> EMPTY_LIST = new IONode[0];

            /// <summary>
            /// Replaces a null list with a shared empty array; for example, new
            /// ChannelCountChangedEventArgs(x, null) gives a Removed with no items.
            /// </summary>
            private IEnumerable<IONode> EnsureValid(IEnumerable<IONode> value)
            {
                if (value != null)
                {
                    return value;
                }

                return EMPTY_LIST;
            }

            public IEnumerable<IONode> Added { get; private set; }

            public ChannelCountChangedEventArgs(IEnumerable<IONode> added, IEnumerable<IONode> removed)
            {
                Added = EnsureValid(added);
                Removed = EnsureValid(removed);
            }

            public IEnumerable<IONode> Removed { get; private set; }
        }

        protected DigitalStream()
        {
            AllowSetProperties = true;
            StreamCount = 8;
        }

        protected DigitalStream(int streamCount, int startIndex)
        {
            AllowSetProperties = true;
            StreamCount = streamCount;
        }

        protected override void InitializeSubNode()
        {
            UpdatePortShape();
        }

        /// <summary>
        /// The first pin (index 0) and the pin equal to streamCount get a slot-based title ending
        /// in 1 or 2. For example, with SlotIndex 0, streamCount 8 and PinIndex 8, the title is
        /// "SLOT1  " + the title text + "2"; other pins use the base title.
        /// </summary>
        public override string CreateTitleText()
        {
            if (NodeInfo.TitleInfo != null)
            {
                if ((this.PinIndex == 0) || (this.PinIndex == streamCount))
                {
                    int keySet = this.PinIndex == streamCount ? 2 : 1;
                    return string.Concat("SLOT", this.SlotIndex + 1, "  ", NodeInfo.TitleInfo.Text, keySet);
                }
            }

            return base.CreateTitleText();
        }

        /// <summary>
        /// Reads the value of the "cobraNetIpAddress" property as text.
        /// </summary>
        public virtual string GetIPAddress()
        {
            return GetProperty("cobraNetIpAddress").GetValue().ToString();
        }

        public override void SetProperties()
        {
            _cobraNetSettingDialog = new CobranetSettingDialog(this);
            _cobraNetSettingDialog.ShowDialog();

            if (_cobraNetSettingDialog != null || !_cobraNetSettingDialog.IsDisposed)
                _cobraNetSettingDialog.Dispose();
            _cobraNetSettingDialog = null;

            return;
        }

        /// <summary>
        /// Header is "8,8," followed by the six settings fields from
        /// SerializeNetListHeaderProperties.
        /// </summary>
        public virtual string SerializeNetListHeader(CreatorPropertyCollection properties)
        {
            return "8,8," + SerializeNetListHeaderProperties(properties);
        }

        /// <summary>
        /// Joins name, IP, MAC, description, latency and master switch in that order with commas
        /// and closes with "}"; a property that FindProperty does not find still leaves an empty
        /// field, because SerializePropertyValueToNetList returns "" for null.
        /// </summary>
        public virtual string SerializeNetListHeaderProperties(CreatorPropertyCollection properties)
        {
            string netListOut = "";
            netListOut += SerializePropertyValueToNetList(FindProperty(properties, "cobraNetName")) + ",";
            netListOut += SerializePropertyValueToNetList(FindProperty(properties, "cobraNetIpAddress")) + ",";
            netListOut += SerializePropertyValueToNetList(FindProperty(properties, "cobraNetMacAddress")) + ",";
            netListOut += SerializePropertyValueToNetList(FindProperty(properties, "cobraNetSysDescription")) + ",";
            netListOut += SerializePropertyValueToNetList(FindProperty(properties, "cobraNetLatency")) + ",";
            netListOut += SerializePropertyValueToNetList(FindProperty(properties, "cobraNetMasterSwitch")) + "}";
            return netListOut;
        }

        /// <summary>
        /// Converts one property value into its netlist text by property name; names not matched
        /// here fall through to the base class.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return "";
            }

            string name = property.Name;
            string value = "";

            if (name.Equals("cobraNetIpAddress"))
            {
                string ip = property.GetValue().ToString();
                if (ip == "")
                {
                    ip = "0.0.0.0";
                }
                value = ip;
            }
            else if (name.Equals("cobraNetMacAddress"))
            {
                value = property.GetValue().ToString();
            }
            else if (name.Equals("cobraNetLatency"))
            {
                // Here val, not the stored value, is cast to Latency, so the caller must pass a
                // Latency; a value outside the three members leaves the field as "".
                var latency = (Latency)val;
                if (latency == Latency.Standard)
                {
                    value = SerializeLatencyToNetListString(Latency.Standard);
                }
                else if (latency == Latency.Low)
                {
                    value = SerializeLatencyToNetListString(Latency.Low);
                }
                else if (latency == Latency.Lowest)
                {
                    value = SerializeLatencyToNetListString(Latency.Lowest);
                }
            }
            else if (name.Equals("cobraNetName") || name.Equals("cobraNetSysDescription"))
            {
                // Name and description are wrapped in double quotes, e.g. a name Stage becomes
                // "\"Stage\"".
                value = "\"" + property.GetValue().ToString() + "\"";
            }
            else if (name.Equals("cobraNetMasterSwitch"))
            {
                // The master switch is written as "O" for true and "F" for false.
                value = (bool)val ? "O" : "F";
            }
            else if (name.Equals(PROP_BIT_DEPTH))
            {
                // Both the text form ("16bit") and the enum name form ("Bit16") are accepted; any
                // other non-empty text leaves the value as "".
                string bitDepth = property.GetValue().ToString();
                if (bitDepth.Length > 0)
                {
                    if (bitDepth.Equals("16bit") || bitDepth.Equals("Bit16"))
                    {
                        value = SerializeBitDepthToNetListString(BitDepth.Bit16);
                    }
                    else if (bitDepth.Equals("20bit") || bitDepth.Equals("Bit20"))
                    {
                        value = SerializeBitDepthToNetListString(BitDepth.Bit20);
                    }
                    else if (bitDepth.Equals("24bit") || bitDepth.Equals("Bit24"))
                    {
                        value = SerializeBitDepthToNetListString(BitDepth.Bit24);
                    }
                }
                else
                {
                    // An empty bit depth is written as the 16-bit code "0".
                    value = SerializeBitDepthToNetListString(BitDepth.Bit16);
                }
            }
            else
            {
                value = base.SerializePropertyValueToNetList(property, val);
            }

            return value;
        }

        /// <summary>
        /// Maps each Latency member to its netlist digit; any other value gives "".
        /// </summary>
        protected string SerializeLatencyToNetListString(Latency type)
        {
            switch (type)
            {
                case Latency.Standard:
                    return "0";
                case Latency.Low:
                    return "1";
                case Latency.Lowest:
                    return "2";
                default:
                    return "";
            }
        }

        protected string SerializeBitDepthToNetListString(BitDepth type)
        {
            switch (type)
            {
                case BitDepth.Bit16:
                    return "0";
                case BitDepth.Bit20:
                    return "1";
                case BitDepth.Bit24:
                    return "2";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reverses the latency and bit depth encodings and throws on any other digit; every other
        /// property is handed to the base class.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            object value = null;
            if (property.Name.Equals("cobraNetLatency"))
            {
                switch (netListVal)
                {
                    case "0":
                        return Latency.Standard;
                    case "1":
                        return Latency.Low;
                    case "2":
                        return Latency.Lowest;
                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }

            if (property.Name.Equals(PROP_BIT_DEPTH))
            {
                switch (netListVal)
                {
                    case "0":
                        // Bit depth comes back as text, which matches the strings that
                        // SerializePropertyValueToNetList accepts.
                        return "16bit";
                    case "1":
                        return "20bit";
                    case "2":
                        return "24bit";
                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }

            value = base.DeserializePropertyValueFromNetList(property, netListVal);

            return value;
        }

        /// <summary>
        /// Draws a 6x6 white ring with a 7-wide pen, then a 4x4 dot of the given colour one unit
        /// in; Gray is drawn as white.
        /// </summary>
        protected void DrawLED(Graphics g, PointF location, Color color)
        {
            // Draw Backing
            Pen markerPen = new Pen(Brushes.White, 7);
            SizeF markerSize = new SizeF(6, 6);
            g.DrawEllipse(markerPen, new RectangleF(location, markerSize));

            // Draw LED
            markerPen = new Pen(color == Color.Gray ? Color.White : color, 5f);
            markerSize = new SizeF(4, 4);
            location = new PointF(location.X + 1, location.Y + 1);
            g.DrawEllipse(markerPen, new RectangleF(location, markerSize));
        }

        /// <summary>
        /// Asks the owning DSP for the composite child IONodes of the given 1-based channel
        /// numbers.
        /// </summary>
        private object[] GetHiddenChannels(int[] channelArray)
        {
            return OwnerDSP.GetCompositeChildIONodes(this, channelArray);
        }

        public object[] GetHiddenChannels()
        {
            // Asks for every channel, 1 through StreamCount.
            return GetHiddenChannels(Enumerable.Range(1, StreamCount).ToArray());
        }

        /// <summary>
        /// Builds one display key per channel, its label or "Channel N" when the label is empty,
        /// and lets the user pick channels from them.
        /// </summary>
        public object[] SelectSubsetOfHiddenChannels(int maxSelections)
        {
            string[] keyArray = new string[StreamCount];
            for (int i = 1; i <= StreamCount; i++)
            {
                string label = (string)GetProperty(PROP_CHANNEL_LABEL + i).GetValue();
                if (!label.Equals(""))
                {
                    // Labels are passed through TrimLabel with 250 before use as keys.
                    label = TrimLabel(label, 250);
                    keyArray[i - 1] = label;
                }
                else
                {
                    keyArray[i - 1] = "Channel " + i;
                }
            }

            int[] channelArray = ResolveSelections(keyArray, maxSelections);
            return GetHiddenChannels(channelArray);
        }

        /// <summary>
        /// Returns 1-based channel numbers, or null when the dialog is cancelled.
        /// </summary>
        private int[] ResolveSelections(string[] keyArray, int maxSelections)
        {
            // With a single channel and a limit of at least 1, no dialog is shown and the result
            // is just {1}.
            if (keyArray.Length <= maxSelections && keyArray.Length == 1)
            {
                return Enumerable.Range(1, keyArray.Length).ToArray();
            }

            var dialog = new SelectPSetItemsDialog(keyArray) { MaxLimit = maxSelections };
            bool allowOnlyOne = maxSelections == 1;
            if (maxSelections == 1)
            {
                dialog.Text = "Select channel from " + LabelString;
            }
            else
            {
                dialog.Text = "Select channels from " + LabelString;
            }

            if (allowOnlyOne)
            {
                dialog.AllowOnlyOneSelection = true;
            }

            // The dialog is owned by the main IDE form.
            if (dialog.ShowDialog(IDEForm.Instance) == DialogResult.Cancel)
            {
                return null;
            }

            // 1 - Based list.
            return dialog.GetPSetItemsIndexList(true);
        }

        /// <summary>
        /// True limits the choice to one channel; false passes Int32.MaxValue, which lets the user
        /// pick any number of channels.
        /// </summary>
        public object[] SelectSubsetOfHiddenChannels(bool allowOnlyOneSelection)
        {
            return SelectSubsetOfHiddenChannels(allowOnlyOneSelection ? 1 : Int32.MaxValue);
        }

        /// <summary>
        /// Hook for subclasses to add or drop per-channel properties; the base does nothing.
        /// </summary>
        protected virtual void CreateMatchingProperties(int oldChannelCount, int newChannelCount)
        {
        }

        /// <summary>
        /// Setting the count rebuilds _ledLocations and _levelColors at the new size, so earlier
        /// colours are lost and every channel goes back to white.
        /// </summary>
        public virtual int StreamCount
        {
            get
            {
                return this.streamCount;
            }

            set
            {
                streamCount = value;
                _ledLocations = new float[streamCount];

                for (int i = 0; i < streamCount; i++)
                {
                    // Channel i sits at 4 + 16*i; for example, channel index 2 gets y = 36.
                    _ledLocations[i] = LedLocY1 + (i * LedLocStep);
                }

                _levelColors = new Color[streamCount];
                for (int i = 0; i < streamCount; i++)
                {
                    _levelColors[i] = Color.White;
                }
                return;
            }
        }

        /// <summary>
        /// Add one or more ports as needed without recreating the entire node.
        /// </summary>
        public void AddVariablePorts(int oldCount, int newCount)
        {
            // Without node info there is nothing to describe the ports, so the call does nothing.
            if (NodeInfo == null)
            {
                return;
            }

            // Adjust info if needed
            if (NodeInfo.LeftPortInfo != null && NodeInfo.LeftPortInfo.Count > 0)
            {
                NodeInfo.LeftPortInfo.Count = newCount;
                if (NodeInfo.LeftPortInfo.LabelList != null && NodeInfo.LeftPortInfo.LabelList.Length < newCount)
                {
                    // The label list is grown to newCount by copying the existing labels and
                    // naming the rest " Ch N "; for example, 8 labels grown to 10 gets " Ch 9 "
                    // and " Ch 10 ".
                    string[] labelList = new string[newCount];
                    for (int i = 0; i < NodeInfo.LeftPortInfo.LabelList.Length; ++i)
                    {
                        labelList[i] = NodeInfo.LeftPortInfo.LabelList[i];
                    }

                    for (int i = NodeInfo.LeftPortInfo.LabelList.Length; i < newCount; ++i)
                    {
                        labelList[i] = " Ch " + (i + 1) + " ";
                    }

                    NodeInfo.LeftPortInfo.LabelList = labelList;
                }
            }

            if (NodeInfo.RightPortInfo != null && NodeInfo.RightPortInfo.Count > 0)
            {
                NodeInfo.RightPortInfo.Count = newCount;
                if (NodeInfo.RightPortInfo.LabelList != null && NodeInfo.RightPortInfo.LabelList.Length < newCount)
                {
                    string[] labelList = new string[newCount];
                    for (int i = 0; i < NodeInfo.RightPortInfo.LabelList.Length; ++i)
                    {
                        labelList[i] = NodeInfo.RightPortInfo.LabelList[i];
                    }

                    for (int i = NodeInfo.RightPortInfo.LabelList.Length; i < newCount; ++i)
                    {
                        labelList[i] = " Ch " + (i + 1) + " ";
                    }

                    NodeInfo.RightPortInfo.LabelList = labelList;
                }
            }

            // Only ports with index oldCount up to newCount-1 are created, so existing ports and
            // their links stay untouched.
            if (NodeInfo.LeftPortInfo != null && NodeInfo.LeftPortInfo.Count > 0)
            {
                PortInfo portInfo = NodeInfo.LeftPortInfo;
                for (int i = oldCount; i < newCount; i++)
                {
                    NodePort port = CreatePort(portInfo, i);
                    if (port != null)
                    {
                        LeftPorts.Add(port);
                        Add(port);
                        if (port.Label != null)
                        {
                            // Left port labels go 2 units right of the port and 2 below its top,
                            // inside the node.
                            port.Label.Bounds = new RectangleF(port.Right + 2, port.Top + 2, port.Label.Width, port.Label.Height);
                            Add(port.Label);
                        }
                    }
                }
            }

            if (NodeInfo.RightPortInfo != null && NodeInfo.RightPortInfo.Count > 0)
            {
                PortInfo portInfo = NodeInfo.RightPortInfo;
                for (int i = oldCount; i < newCount; i++)
                {
                    NodePort port = CreatePort(portInfo, i);
                    if (port != null)
                    {
                        RightPorts.Add(port);
                        Add(port);
                        if (port.Label != null)
                        {
                            // Right port labels are placed to the left of the port, ending 2 units
                            // before it, so they also sit inside the node.
                            float labelX = port.Left - 2 - port.Label.Width;
                            float labelY = port.Top - 2;
                            port.Label.Bounds = new RectangleF(labelX, labelY, port.Label.Width, port.Label.Height);
                            Add(port.Label);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of AddVariablePorts: it sets the port info counts to newCount and removes
        /// the ports from newCount up to oldCount-1, with their labels.
        /// </summary>
        public void RemoveVariablePorts(int oldCount, int newCount)
        {
            if (NodeInfo == null)
            {
                return;
            }

            // Adjust info if needed
            if (NodeInfo.LeftPortInfo != null && NodeInfo.LeftPortInfo.Count > 0)
            {
                NodeInfo.LeftPortInfo.Count = newCount;
            }

            if (NodeInfo.RightPortInfo != null && NodeInfo.RightPortInfo.Count > 0)
            {
                NodeInfo.RightPortInfo.Count = newCount;
            }

            if (NodeInfo.LeftPortInfo != null && NodeInfo.LeftPortInfo.Count > 0)
            {
                // Walks from the highest index down, so removing an item from LeftPorts does not
                // shift the indices still to be visited.
                for (int i = oldCount - 1; i >= newCount; i--)
                {
                    NodePort port = LeftPorts[i];
                    if (port != null)
                    {
                        if (port.Label != null)
                        {
                            Remove(port.Label);
                        }

                        Remove(port);
                        LeftPorts.Remove(port);
                    }
                }
            }

            if (NodeInfo.RightPortInfo != null && NodeInfo.RightPortInfo.Count > 0)
            {
                for (int i = oldCount - 1; i >= newCount; i--)
                {
                    NodePort port = RightPorts[i];
                    if (port != null)
                    {
                        if (port.Label != null)
                        {
                            Remove(port.Label);
                        }

                        Remove(port);
                        RightPorts.Remove(port);
                    }
                }
            }
        }

        /// <summary>
        /// Refits the node parts after channels have been removed.
        /// </summary>
        public void UpdateWidgetAfterRemoveChannels()
        {
            UpdateBoxObjectsBounds();
        }

        #region Virtual

        /// <summary>
        /// Subclasses may return a position offset for the netlist; the base uses 0.
        /// </summary>
        public virtual int GetNetlistOffset()
        {
            return 0;
        }

        #endregion


        #region Utilities

        /// <summary>
        /// True only when the owning DSP is an ESP whose IsRedline() says so; OwnerIsInferno
        /// follows the same pattern with IsInferno().
        /// </summary>
        protected bool OwnerIsRedline()
        {
            return (OwnerDSP is ESP) && ((ESP)OwnerDSP).IsRedline();
        }

        protected bool OwnerIsInferno()
        {
            return (OwnerDSP is ESP) && ((ESP)OwnerDSP).IsInferno();
        }

        #endregion

        #region Variable Streams

        /// <summary>
        /// A stream counts as embedded exactly while it has a parent endpoint.
        /// </summary>
        public bool IsEmbeddedInDeviceEndpoint => parentEndpoint != null;

        public void OpenEndpointMaster()
        {
            if (parentEndpoint != null)
            {
                parentEndpoint.Open();
            }
        }

        #endregion

        #region Embedded in Device Endpoint

        /// <summary>
        /// Links this stream to its endpoint; setting null only clears the field.
        /// </summary>
        public DeviceEndpoint ParentEndpoint
        {
            get
            {
                return parentEndpoint;
            }

            set
            {
                parentEndpoint = value;
                if (parentEndpoint != null)
                {
                    // Handlers are removed before they are added, so setting the same endpoint
                    // twice does not call each handler twice.
                    parentEndpoint.PropertyValueChanged -= parentEndpoint_PropertyValueChanged;
                    parentEndpoint.LabelValueChanged -= parentEndpoint_LabelValueChanged;
                    parentEndpoint.NodeRemoved -= parentEndpoint_NodeRemoved;

                    parentEndpoint.PropertyValueChanged += parentEndpoint_PropertyValueChanged;
                    parentEndpoint.LabelValueChanged += parentEndpoint_LabelValueChanged;
                    parentEndpoint.NodeRemoved += parentEndpoint_NodeRemoved;

                    // Embedded streams cannot be copied.
                    this.Copyable = false;

                    // A ListenerStream becomes the endpoint's ImbeddedDanteRx, any other stream
                    // its ImbeddedDanteTx.
                    PortAlign portAlignment = this is ListenerStream
                                                  ? PortAlign.LEFT
                                                  : PortAlign.RIGHT;
                    if (portAlignment == PortAlign.LEFT)
                    {
                        parentEndpoint.ImbeddedDanteRx = this;
                    }
                    else if (portAlignment == PortAlign.RIGHT)
                    {
                        parentEndpoint.ImbeddedDanteTx = this;
                    }

                    // Marking the stream as IsDar narrows the label and moves it right to make
                    // room for the icon.
                    IsDar = true;
                }
            }
        }

        /// <summary>
        /// Fetches port labels for the endpoint's TypeNumber and applies them; a left-aligned
        /// stream (ListenerStream) gets them on its right ports and any other stream on its left
        /// ports.
        /// </summary>
        public void InitializePorts()
        {
            if (ParentEndpoint != null)
            {
                PortAlign portAlignment = this is ListenerStream
                                              ? PortAlign.LEFT
                                              : PortAlign.RIGHT;

                int numChannels;
                string[] portLabelsAmp;
                CarrierCardHelper.GetPortLabels(ParentEndpoint.TypeNumber, portAlignment, out numChannels,
                                                         out portLabelsAmp);
                InitializePorts(
                                portAlignment == PortAlign.LEFT
                                    ? GetRightPorts()
                                    : GetLeftPorts(), portLabelsAmp, true);
            }
        }

        /// <summary>
        /// Copies each label to the matching port's label text and to that port's trigger label
        /// property, and makes the property editable; ports beyond the label array keep their text.
        /// </summary>
        private void InitializePorts(NodePort[] ports, string[] portLabels, bool showPortWarning = true)
        {
            if (portLabels == null & showPortWarning)
            {
                System.Console.WriteLine("In DigitalStream.ParentEndpoint.Set - portLabels are null");
                return;
            }

            if (portLabels != null)
            {
                for (int portIndex = 0; portIndex < ports.Length; portIndex++)
                {
                    if (portLabels.Length > portIndex)
                    {
                        if (ports[portIndex].Label != null)
                        {
                            ports[portIndex].Label.Text = portLabels[portIndex];
                        }
                    }

                    // Trigger label properties are 1-based, so port index 0 uses PropTriggerLabel
                    // + 1.
                    CreatorProperty rnProp = GetProperty(PropTriggerLabel + (portIndex + 1));
                    if (rnProp != null)
                    {
                        if (portLabels.Length > portIndex)
                        {
                            rnProp.SetValue(portLabels[portIndex]);
                        }
                        rnProp.ReadOnly = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps this stream's label equal to the endpoint's label; the check skips the set when
        /// they already match.
        /// </summary>
        protected virtual void parentEndpoint_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (!this.LabelString.Equals(parentEndpoint.LabelString))
            {
                LabelString = parentEndpoint.LabelString;
            }
        }

        /// <summary>
        /// Copies any changed endpoint property whose name starts with PropTriggerState into this
        /// stream's property of the same name, if one exists.
        /// </summary>
        private void parentEndpoint_PropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            CreatorProperty rnProp;
            if (args.Property.Name.StartsWith(PropTriggerState))
            {
                if (TryGetProperty(args.Property.Name, out rnProp))
                {
                    rnProp.SetValue(args.Property.Value);
                }
            }
        }

        /// <summary>
        /// When the parent endpoint is removed, this stream removes itself from the document as
        /// well.
        /// </summary>
        private void parentEndpoint_NodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (sender == ParentEndpoint)
            {
                if (Document != null)
                {
                    if (Document.Contains(this))
                    {
                        Document.Remove(this);
                    }
                }
            }
        }

        #endregion

        #region Common

        /// <summary>
        /// Growing clones each channel-1 property into channels old+1 through new; shrinking
        /// deletes the properties for channels new+1 through old. For example, going from 2 to 4
        /// with "label" clones label1 into label3 and label4, and going back from 4 to 2 removes
        /// them.
        /// </summary>
        protected virtual void CreateMatchingProperties(int oldChannelCount, int newChannelCount, string[] propertyNames)
        {
            if (newChannelCount > oldChannelCount)
            {
                for (int channel = oldChannelCount + 1; channel <= newChannelCount; channel++)
                {
                    string newId = channel.ToString(); // 1-based identifier
                    foreach (string propName in propertyNames)
                    {
                        if (propName == null)
                        {
                            continue;
                        }

                        string channelOnePropertyName = propName + 1; // 1-based

                        // Channel 1 is the template; if it does not exist yet, the property is
                        // skipped.
                        CreatorProperty oldProp = GetProperty(propName + 1);
                        if (oldProp == null)
                        {
                            Console.WriteLine("CreateMatchingProperties: Premature call. No properties yet to clone.");
                            continue;
                        }

                        string currentPropName = propName + channel;
                        if (GetProperty(currentPropName) != null)
                        {
                            System.Console.WriteLine("CreateMatchingProperties: Attempt to clone " + currentPropName + " failed.");
                            continue;
                        }

                        CreatorPropertyInfo newInfo = oldProp.Info.Clone(channelOnePropertyName, currentPropName);
                        // The display name is made by replacing every "1" with the channel number,
                        // e.g. "Label 1" becomes "Label 3" for channel 3.
                        newInfo.DisplayName = oldProp.DisplayName.Replace("1", newId);
                        if (oldProp.NetListIndex1 != null)
                        {
                            // A netlist index of "1" follows the channel (channel 3 gets "3"); any
                            // other index is copied unchanged.
                            if (oldProp.NetListIndex1 == "1")
                            {
                                newInfo.NetListIndex1 = channel.ToString();
                            }
                            else
                            {
                                newInfo.NetListIndex1 = oldProp.NetListIndex1;
                            }
                        }

                        if (oldProp.NetListIndex2 != null)
                        {
                            newInfo.NetListIndex2 = oldProp.NetListIndex2;
                        }

                        var newProp = NodeProperty.CreateInstance(this, newInfo);
                        if (newProp == null)
                        {
                            Console.WriteLine("CreateMatchingProperties: Attempt to CreateInstance of " + currentPropName + " failed.");
                            continue;
                        }

                        AddClonedProperty(newProp);
                        RebindPropertyEvents(newProp);
                    }
                }
            }
            else
            {
                // A missing property here is skipped, so shrinking twice is harmless.
                foreach (string propName in propertyNames)
                {
                    for (int channel = newChannelCount + 1; channel <= oldChannelCount; channel++)
                    {
                        CreatorProperty prop = GetProperty(propName + channel);
                        if (prop != null)
                        {
                            Properties.Remove(prop);
                        }
                    }
                }
            }

            // StreamCount is only reassigned when it differs, because the setter resets the LED
            // and level colour arrays.
            if (StreamCount != newChannelCount)
            {
                StreamCount = newChannelCount;
            }
        }

        #endregion
     
        /// <summary>
        /// Sets StreamCount from the port info count, right side first; when that count equals the
        /// card's pins per stream, the current count is kept.
        /// </summary>
        protected override void CreatePropertyList()
        {
            base.CreatePropertyList();

            var portsPerStreamInputs = 8;

            if (this is InputStream)
            {
                // Input and output streams ask the expansion card factory how many pins an
                // ANALOG12_8 stream has on their side; other streams assume 8.
                portsPerStreamInputs = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.LEFT,
                                            NetworkNode.IOCardType.ANALOG12_8);
            }
            else if (this is OutputStream)
            {
                portsPerStreamInputs = ExpansionCardFactory.Instance.GetPinCountPerStream(PortAlign.RIGHT,
                                            NetworkNode.IOCardType.ANALOG12_8);
            }
            
            int maxNumberOfPorts = 0;
            // Right port info wins over left when both exist.
            if (Info.RightPortInfo != null) {
                maxNumberOfPorts = Info.RightPortInfo.Count;
            } else if (Info.LeftPortInfo != null) {
                maxNumberOfPorts = Info.LeftPortInfo.Count;
            }

            if (maxNumberOfPorts == 0) {
                Console.WriteLine("In DigitalStream.CreatePropertyList: no ports, thus no channels!!!");
                return;
            }

            // For example, with 8 pins per stream and 8 ports, StreamCount stays at the value set
            // by the constructor.
            if (portsPerStreamInputs == maxNumberOfPorts)
            {
                return;
            }

            StreamCount = maxNumberOfPorts;
        }

        /// <summary>
        /// A stream without the isVariableStream property counts as fixed.
        /// </summary>
        public bool IsVariable()
        {
            CreatorProperty isVariableStream = GetProperty(PROP_IS_VARIABLE);
            if (isVariableStream == null)
            {
                return false;
            }

            return ((bool)isVariableStream.GetValue());
        }

        public virtual string[] GetGenericPropertyNames()
        {
            return null;
        }

        #region Events

        /// <summary>
        /// These handlers hand the work to the owning DSP's expansion card manager.
        /// </summary>
        protected void OnAddChannels(object sender, EventArgs args)
        {
            OwnerDSP.expansionCardManager.AddChannelsToCardStream(this);
        }

        /// <summary>
        /// The flag is set around the call so that the label checks made during the change accept
        /// duplicate names.
        /// </summary>
        protected void OnChangeChannelCount(object sender, EventArgs args)
        {
            _editingChannels = true;
            OwnerDSP.expansionCardManager.ChangeChannelCountOnCardStream(this, 0, true);
            _editingChannels = false;
        }

        /// <summary>
        /// Views are invalidated before the flag clears, so the reorder is redrawn while it still
        /// counts as an edit.
        /// </summary>
        protected void OnOrderChannels(object sender, EventArgs args)
        {
            _editingChannels = true;
            OwnerDSP.expansionCardManager.ReorderCardStreamChannels(this);
            InvalidateViews();
            _editingChannels = false;
        }

        /// <summary>
        /// Returns null when the label is accepted, otherwise the "already in use" message; while
        /// channels are being edited, any label is accepted.
        /// </summary>
        public override string ValidateNewLabel(CreatorPropertyEventArgs args)
        {
            if (_editingChannels || !OwnerHasMatchingLabel(args))
            {
                return null;
            }

            return NameAlreadyInUseMessage;
        }

        /// <summary>
        /// Joins every list on the stack, oldest first, into one list, whatever the current
        /// counter.
        /// </summary>
        protected List<int> GetChannelListForVariableStreams()
        {
            List<int> orderChannel = new List<int>();
            foreach (List<int> i in channelListStack)
            {
                orderChannel.AddRange(i);
            }

            return orderChannel;
        }

        /// <summary>
        /// For example, with stack [A, B, C] and counter 1 after an undo, Push(D) drops C and
        /// leaves [A, B, D] with counter 2.
        /// </summary>
        public void Push(List<int> channelList)
        {
            // Push discards any redo entries that come after the counter, then adds the new list
            // at the end and moves the counter to it.
            int keep = Math.Max(stackCounter + 1, 0);
            // When the counter is -1, keep is 0, so the whole stack is cleared before the add.
            if (keep < channelListStack.Count)
            {
                channelListStack.RemoveRange(keep, channelListStack.Count - keep);
            }

            channelListStack.Add(channelList);
            stackCounter = channelListStack.Count - 1;

            System.Console.WriteLine("DigitalStream.Push: Counter = " + stackCounter
                        + "; Num Channels = " + channelList.Count);
        }

        /// <summary>
        /// Moves the counter forward and returns the list there, or null when there is no later
        /// entry.
        /// </summary>
        public List<int> GetChannelsOnRedo()
        {
            System.Console.WriteLine("Redo DigitalStream Channel Count");
            stackCounter++;

            if (channelListStack.Count <= stackCounter)
            {
                return null;
            }

            return channelListStack[stackCounter];
        }

        /// <summary>
        /// Moves the counter back and returns the list there; going below the first entry returns
        /// null.
        /// </summary>
        public List<int> GetChannelsOnUndo()
        {
            System.Console.WriteLine("Undo DigitalStream Channel Count");
            stackCounter--;
            if (channelListStack.Count <= stackCounter)
            {
                return null;
            }

            if (stackCounter < 0)
            {
                System.Console.WriteLine("\n$$$ WARNING $$$\n\tStack counter < 0 - must have missed a push");
                return null;
            }

            return channelListStack[(stackCounter)];
        }

        protected void OnReselectChannels(object sender, EventArgs args)
        {
            OwnerDSP.expansionCardManager.ReselectChannels(this);
        }

        /// <summary>
        /// After loading, reconnects the stream to its endpoint by looking up the node whose NodeID
        /// equals the stored "endpointNodeID".
        /// </summary>
        public override void PostLoadSetup()
        {
            base.PostLoadSetup();

            string propName = "endpointNodeID";
            CreatorProperty prop = GetProperty(propName);
            if (prop == null)
            {
                return;
            }

            string endpointNodeID = prop.GetValue().ToString();
            // An empty ID and "000000" skip the search.
            if (endpointNodeID.Equals(string.Empty) || endpointNodeID.Equals("000000"))
            {
                return; // Don't waste the time.
            }

            if (ParentEndpoint == null)
            {
                if (View != null)
                {
                    // Only a DeviceEndpoint with a matching ID is taken; the first one found ends
                    // the loop.
                    foreach (AbstractNode node in View.GraphDoc.GetNodes())
                    {
                        if (node.NodeID.Equals(endpointNodeID))
                        {
                            if (node is DeviceEndpoint)
                            {
                                ParentEndpoint = node as DeviceEndpoint;
                                string labelString = node.LabelString;
                                // The endpoint's label is first passed through AddLabelModifier,
                                // so subclasses can add to it.
                                AddLabelModifier(ref labelString);
                                LabelString = labelString;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a comma-separated list of card pins, each turned from 0-based into 1-based; for
        /// example, cardPin1 = 0 and cardPin2 = 1 give "1,2".
        /// </summary>
        public string GetSubscriptions()
        {
            string output = string.Empty;
            for (int i = 1; i <= streamCount; i++)
            {
                CreatorProperty cardPin = GetProperty("cardPin" + i);
                if (cardPin == null)
                {
                    continue;
                }

                // The pin value is parsed as a short, so its text must be a whole number in that
                // range.
                int channel = short.Parse(cardPin.GetValue().ToString());

                // + 1 hosted endpoints are 1 based.
                channel++;
                output += channel.ToString();
                if (i != streamCount)
                {
                    output += ",";
                }
            }

            return output;
        }

        /// <summary>
        /// Maps a 0-based port index to the card pin stored in property cardPin(index+1); without
        /// that property the index itself is returned. For example, port 2 reads cardPin3.
        /// </summary>
        public int GetPinFromPortIndex(int portIndex)
        {
            int pin = portIndex;
            string pinPropName = "cardPin" + (portIndex + 1);
            CreatorProperty pinProp = GetProperty(pinPropName);
            if (pinProp != null)
            {
                pin = short.Parse(pinProp.GetValue().ToString());
            }

            return pin;
        }

        /// <summary>
        /// Raises ChannelCountChanged only when a handler is attached; null lists become empty in
        /// the event args.
        /// </summary>
        public void AnnounceChannelCountChanged(IEnumerable<IONode> added, IEnumerable<IONode> removed)
        {
            if (ChannelCountChanged != null)
            {
                ChannelCountChanged(this, new ChannelCountChangedEventArgs(added, removed));
            }
        }

        #endregion

        /// <summary>
        /// Decides whether to show the icon: a DanteTx or DanteRx shows it when it is embedded in
        /// an endpoint or when the route manager reports it as a Dar stream.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            bool darIcon = false;

            if (this is DanteTx)
            {
                DanteTx tx = (DanteTx)this;
                if (tx.IsEmbeddedInDeviceEndpoint)
                {
                    darIcon = true;
                }
                else if (Norvivex.Creator.Nodes.Routes.DanteRouteManager.Instance.IsDarTx(tx))
                {
                    darIcon = true;
                }
            }
            else if (this is DanteRx)
            {
                DanteRx rx = (DanteRx)this;
                if (rx.IsEmbeddedInDeviceEndpoint)
                {
                    darIcon = true;
                }
                else if (Norvivex.Creator.Nodes.Routes.DanteRouteManager.Instance.IsDarRx(rx))
                {
                    darIcon = true;
                }
            }

            // The icon is drawn after the base paint, so it stays on top of the body.
            base.Paint(g, view);

            if (darIcon)
            {
                DrawLogo(g);
            }
        }

        /// <summary>
        /// Draws the main form's DanteImage 16x16 at 3 units in from the left and 1 below the top
        /// of the body.
        /// </summary>
        protected void DrawLogo(Graphics g)
        {
            g.DrawImage(
                        IDEForm.Instance.DanteImage,
                        new RectangleF(Body.Left + 3, Body.Top + 1, 16, 16));
        }

        /// <summary>
        /// Setting the value narrows the label by DanteIconSpacer (20) while true and gives it the
        /// full body width while false, then refits the parts; setting the same value does nothing.
        /// </summary>
        public bool IsDar
        {
            get
            {
                return isDar;
            }

            set
            {
                if (value == isDar)
                {
                    return;
                }

                isDar = value;
                if (isDar)
                {
                    if (Label.Width != (Body.Width - DanteIconSpacer))
                    {
                        Label.Width = (Body.Width - DanteIconSpacer);
                    }
                }
                else
                {
                    if (Label.Width != Body.Width)
                    {
                        Label.Width = Body.Width;
                    }
                }

                UpdateBoxObjectsBounds();
            }
        }
    
        /// <summary>
        /// Stacks title, top status, body, bottom status and label top to bottom, starting right of
        /// the first left port and below the first top port, so the ports stay outside the stacked
        /// parts.
        /// </summary>
        protected override void UpdateBoxObjectsBounds()
        {
            float nodeX = this.Left;
            float nodeY = this.Top;

            float titleWidthMargin = 0;
            float titleHeightMargin = 0;

            float topPortLabelY = TopPortLabelHeight;

            if (LeftPorts.Count > 0)
            {
                titleWidthMargin = LeftPorts[0].Width;
            }

            // The Max keeps the start at or right of the node's left edge; the same holds for the
            // top edge below.
            nodeX = Math.Max(nodeX, nodeX + titleWidthMargin);

            if (TopPorts.Count > 0)
            {
                titleHeightMargin = TopPorts[0].Height;
            }

            nodeY = Math.Max(nodeY, nodeY + titleHeightMargin);

            // Refit parts to new node size...
            PointF nextPos = new PointF(nodeX, nodeY);

            // Title, status and label sizes are rounded to the cell grid before placing; the body
            // gets its height from CalculateBodyHeight first.
            if (Title != null && Title.Visible)
            {
                Title.Size = Utility.RoundToCellSize(Title.Size);
                Title.Bounds = new RectangleF(nextPos, Title.Size);
                nextPos = new PointF(Title.Left, Title.Bottom);
            }

            if (TopStatus != null && TopStatus.Visible)
            {
                TopStatus.Size = Utility.RoundToCellSize(TopStatus.Size);
                TopStatus.Bounds = new RectangleF(nextPos, TopStatus.Size);
                nextPos = new PointF(TopStatus.Left, TopStatus.Bottom);
            }

            if (Body != null && Body.Visible)
            {
                Body.Height = CalculateBodyHeight();
                Body.Bounds
                    = new RectangleF(nextPos, Utility.RoundToCellSize(Body.Size));
                nextPos = new PointF(Body.Left, Body.Bottom);
            }

            if (BottomStatus != null && BottomStatus.Visible)
            {
                BottomStatus.Size = Utility.RoundToCellSize(BottomStatus.Size);
                BottomStatus.Bounds = new RectangleF(nextPos, BottomStatus.Size);
                nextPos = new PointF(BottomStatus.Left, BottomStatus.Bottom);
            }

            if (Label != null && Label.Visible)
            {
                if (Body != null && Body.Visible && IsLabelInside)
                {
                    // An inside label sits TopPortLabelHeight below the body top, and 20 units in
                    // while IsDar is set so it clears the icon; it is only moved when its left
                    // edge is off.
                    if (isDar)
                    {
                        if (Label.Bounds.Left != Body.Left + DanteIconSpacer)
                        {
                            Label.Bounds
                                = new RectangleF(
                                    new PointF(Body.Left + DanteIconSpacer, Body.Top + topPortLabelY),
                                    Label.Size);
                        }
                    }
                    else
                    {
                        if (Label.Bounds.Left != Body.Left)
                        {
                            Label.Bounds
                                = new RectangleF(
                                    new PointF(Body.Left, Body.Top + topPortLabelY),
                                    Label.Size);
                        }
                    }
                }
                else
                {
                    // An outside label goes below the last placed part.
                    Label.Size = Utility.RoundToCellSize(Label.Size);
                    Label.Bounds = new RectangleF(nextPos, Label.Size);
                }

                nextPos = new PointF(Label.Left, Label.Bottom);

                if (Body != null && Body.Visible && !IsLabelInside)
                {
                    // The outside label is then centred under the body; for example, body width
                    // 100 and label width 60 move it 20 right.
                    Label.Left += (Body.Width - Label.Width) / 2;
                }
            }
        }

        public bool HasChannelNames { get; protected set; }

        /// <summary>
        /// Gives each existing cardPin property its default 0-based pin: cardPin1 = 0, cardPin2 =
        /// 1, and so on.
        /// </summary>
        public void SetDefaultCardPins()
        {
            for (int i = 1; i <= StreamCount; i++)
            {
                CreatorProperty pin = GetProperty("cardPin" + i);
                if (pin == null)
                {
                    continue;
                }

                // Zero-base this list.
                pin.SetValue(i - 1);
            }
        }

        /// <summary>
        /// Hook for subclasses to change a label copied from the endpoint; the base leaves it
        /// unchanged.
        /// </summary>
        public virtual void AddLabelModifier(ref string labelString)
        {
        }

        /// <summary>Whether the stream's Properties... item may open its card settings, as for Set Properties.</summary>
        public bool CanSetPropertiesForCobraNet()
        {
            // Gives the same answer as CanSetProperties.
            return CanSetProperties();
        }

        /// <summary>Properties... of a stream's menu: the stream's network card settings (Set Properties).</summary>
        protected void OnSetPropertiesForCobraNet(object sender, EventArgs args)
        {
            // Opens the settings dialog through SetProperties.
            SetProperties();
        }
    }
}
