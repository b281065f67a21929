/*
 * Models a USB output node in the graph editor that runs with two or four audio channels. Each
 * channel has a level property, a mute property, a port on the node and a meter LED drawn by
 * Paint. Changing ChannelCount, from the context-menu dialog or a property edit, drives the main
 * chain: the setter updates TriggerCount and ActionCount, then UpdatePortsAndProps resizes the
 * level, mute and label properties, the left ports and their spacing, redraws port shapes and
 * raises NodeResized. Net-list serialization writes one {level,mute} group per channel, and
 * DeserializeNetList reads the groups back by position. In four-channel mode, offline edits to one
 * channel are copied to its paired channel, and the StillSynching flag limits this to the
 * outermost change event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.USB.Views;
using Norvivex.Creator.Nodes.USB.ViewModels;
using Norvivex.Creator.Properties;
using System.Drawing;

namespace Norvivex.Creator.Nodes
{
    public class UsbTx : Output
    {
        /// <summary>
        /// Prefix of the per-channel mute properties. Appending a channel number gives mute1 to
        /// mute4, and SerializeNetList and SyncValues strip the prefix off again to get that number
        /// back.
        /// </summary>
        private const string PropMute = "mute";
        public delegate void ResizedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised through OnResized as the last step of UpdatePortsAndProps, after the port count
        /// and child bounds have changed.
        /// </summary>
        public event ResizedEventHandler NodeResized;

        /// <summary>
        /// Name of the property that holds the channel count. The ChannelCount property reads and
        /// writes it, and OnPropertyValueChanged reacts when a property with this name is edited.
        /// </summary>
        public const string PropChannelCount = "channelCount";
        /// <summary>
        /// Prefix of the channel label properties (label1, label2, ...). The constructor also sets
        /// it as LeftPropNamePrefix, and UpdatePropertyCount rebuilds these labels either as L/R or
        /// as Ch 1 to Ch 4.
        /// </summary>
        public const string PropLeftChannelLabelPrefix = "label";

        /// <summary>
        /// Call-state property names. PropMSTeams_OffHook is set to false when the node goes
        /// offline, and it is the value of the last trigger slot in UpdateTriggerProperties.
        /// </summary>
        public const string PropMSTeams_OffHook = "offHook";
        public const string PropMSTeams_Ring = "ring";
        public const string PropMSTeams_NoCall = "noCall";
        public const string PropMSTeams_CallConnectedMicMute = "callConnectedMicMute";
        public const string PropMSTeams_CallConnected = "callConnected";
        public const string PropMSTeams_TwoWayActive = "twowayActive";

        /// <summary>
        /// Set while SyncValues runs from OnPropertyValueChanged. Setting the paired property
        /// raises the change event again, and the flag keeps that nested call from starting another
        /// sync.
        /// </summary>
        private bool StillSynching = false;

        /// <summary>
        /// Matches if AdjustedPinIndex = pinIndex.
        /// If AdjustedPinIndex + 1 = pinIndex, it is right lable pin, should consider link status of AdjustedPinIndex.
        /// If pinIndex = 0, it is a global pin. Must consider link status of all pins. 
        /// </summary>
        public bool MatchesAdjustedIndex(int pinIndex)
        {
            // In four-channel mode, pins 1 to 4 all belong to this node, whatever PinIndex is.
            if (this.ChannelCount == 4)
            {
                return (pinIndex >= 1 && pinIndex <= 4) || pinIndex == 0;
            }

            // Example: PinIndex 1 gives AdjustedPinIndex 5, so pins 5 and 6 and the global pin 0
            // match.
            return pinIndex == AdjustedPinIndex || (pinIndex == AdjustedPinIndex + 1) || pinIndex == 0;
        }

        public int AdjustedPinIndex
        {
            get
            {
                // Example: PinIndex 0 maps to pin 3 and PinIndex 1 to pin 5, so each node takes a
                // pair of pin numbers.
                return PinIndex * 2 + 3; // 0 for global pin, 1 for left pin, and 2 for right pin in MicMixer, 3rd offset for 5-port version
            }
        }

        /// <summary>
        /// channelCount 2 - two pairs of pins will show on node; 4 - four pins will show on node.
        /// channelCount 4 valid for 3.2 firmware code update
        /// </summary>

        public bool Available4OutChannel
        {
            get
            {
                // The as-cast gives null for an owner that is not an ESP, and the result is then
                // false. Four-channel features are offered only for ESP type numbers 3 and 6.
                ESP esp = OwnerDSP as ESP;
                return esp != null && (esp.TypeNumber == 3 || esp.TypeNumber == 6); /* 300r or 300r sport esp */
            }
        }

        public int ChannelCount
        {
            get
            {
                CreatorProperty channelCount;
                if (TryGetProperty(UsbTx.PropChannelCount, out channelCount))
                {
                    // Returns 0 when the property is missing, and Paint then draws no meters.
                    return Convert.ToInt32(channelCount.Value);
                }
                return 0;
            }
            set
            {
                CreatorProperty channelCount;
                // Acts only when the property exists. On a node without it, setting a count
                // changes nothing.
                if (TryGetProperty(UsbTx.PropChannelCount, out channelCount))
                {
                    channelCount.Value = value;
                    // One trigger per channel plus one more, and one action per channel. Four
                    // channels give TriggerCount 5 and ActionCount 4; two give 3 and 2. These are
                    // the counts 5 and 3 that UpdateTriggerProperties handles in its own way.
                    TriggerCount = value + 1;
                    ActionCount = value;
                    // Must run after the value is stored, because UpdatePortsAndProps reads
                    // ChannelCount back as the new count.
                    UpdatePortsAndProps();
                }
            }
        }

        /// <summary>
        /// Mute1 to Mute4 are false when the matching muteN property is missing, so UpdatePortShape
        /// can query them on any node.
        /// </summary>
        public bool Mute1
        {
            get
            {
                CreatorProperty mute;
                return TryGetProperty("mute1", out mute) && Convert.ToBoolean(mute.Value);
            }
        }

        public bool Mute2
        {
            get
            {
                CreatorProperty mute;
                return TryGetProperty("mute2", out mute) && Convert.ToBoolean(mute.Value);
            }
        }

        public bool Mute3
        {
            get
            {
                CreatorProperty mute;
                return TryGetProperty("mute3", out mute) && Convert.ToBoolean(mute.Value);
            }
        }
        public bool Mute4
        {
            get
            {
                CreatorProperty mute;
                return TryGetProperty("mute4", out mute) && Convert.ToBoolean(mute.Value);
            }
        }

        /// <summary>
        /// Linked1 to Linked4 report whether the Nth left port has any link. They are false when
        /// that port does not exist.
        /// </summary>
        public bool Linked1
        {
            get
            {
                if (LeftPorts.Count > 0)
                {
                    return LeftPorts[0].LinksCount > 0;
                }
                return false;
            }
        }

        public bool Linked2
        {
            get
            {
                if (LeftPorts.Count > 1)
                {
                    return LeftPorts[1].LinksCount > 0;
                }
                return false;
            }
        }

        public bool Linked3
        {
            get
            {
                if (LeftPorts.Count > 2)
                {
                    return LeftPorts[2].LinksCount > 0;
                }
                return false;
            }
        }

        public bool Linked4
        {
            get
            {
                if (LeftPorts.Count > 3)
                {
                    return LeftPorts[3].LinksCount > 0;
                }
                return false;
            }
        }

        public UsbTxViewModel NodeViewModel
        {
            get
            {
                // The as-cast returns null when the shared nodeViewModel field holds a view model
                // of another type.
                return this.nodeViewModel as UsbTxViewModel;
            }

            set
            {
                this.nodeViewModel = value;
            }

        }

        public UsbTx() : base()
        {
            // Levels on this node are in dBFS rather than dBu, so the LED thresholds below come
            // from dBFSThresholds.
            this.usesDbu = false;
            SupportsLogicHiding = true;

            RedLedThreshold = dBFSThresholds.Red;
            YellowLedThreshold = dBFSThresholds.Yellow;
            GreenLedThreshold = dBFSThresholds.Green;
            // Makes the left port labels read their text from the label1, label2, ... properties.
            LeftPropNamePrefix = PropLeftChannelLabelPrefix;
        }

        public override void UpdatePortShape()
        {
            // Right-side port n shows the link state of left port n and the mute state of channel
            // n+1; for example, right port 0 uses Linked1 and Mute1.
            ChangePortLinked(PortAlign.RIGHT, 0, Linked1);
            ChangePortLinked(PortAlign.RIGHT, 1, Linked2);
            ChangePortMute(PortAlign.RIGHT, 0, Mute1);
            ChangePortMute(PortAlign.RIGHT, 1, Mute2);

            // 4 channels valid only for ESP300R
            if (this.ChannelCount == 4)
            {
                // Ports 2 and 3 exist only on a four-channel node, so they are updated only in
                // that mode.
                ChangePortLinked(PortAlign.RIGHT, 2, Linked3);
                ChangePortLinked(PortAlign.RIGHT, 3, Linked4);
                ChangePortMute(PortAlign.RIGHT, 2, Mute3);
                ChangePortMute(PortAlign.RIGHT, 3, Mute4);
            }

            if (NetworkNode != null)
            {
                // The linked network node, when present, redraws its own port shapes after this
                // node's.
                NetworkNode.UpdatePortShape();
            }
        }

        /// <summary>
        /// After the base drawing, Paint draws one meter LED per channel in a column near the right
        /// edge of the port area. Each LED is a white 13-pixel disc with a 9-pixel disc inside it,
        /// inset by 2 pixels and coloured with the channel's MeterLevelColors entry.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            RectangleF bounds = GetPortBaseBounds();
            float top = bounds.Top;
            // Placing the LED column 18 pixels in from the right edge leaves room for the 13-pixel
            // disc.
            float right = bounds.Right - 18f;

            int diameter = 13;
            int mDiameter = 9;
            int[] portSpacingArray = GetPortSpacingArray(Shared.PortAlign.LEFT);
            int index = 0;
            // Gaps from the left port spacing array add up, so each LED moves down 16 pixels per
            // step, plus all the gaps up to and including its own. Example: spacing {0,1} puts LED
            // 0 at top and LED 1 at top + 16 * (1 + 1), which is top + 32.
            if (portSpacingArray != null) // Create port for diferent height
            {
                for (int i = 0; i < ChannelCount; ++i)
                {
                    // Channels beyond the end of the array add no gap of their own but keep the
                    // gaps already summed.
                    if (portSpacingArray.Length > i)
                    {
                        index += portSpacingArray[i];
                    }
                    Brush brush = new SolidBrush(Color.White);
                    SizeF size = new SizeF(diameter, diameter);
                    PointF point = new PointF(right, top + 16 * (i + index));
                    g.FillEllipse(brush, new RectangleF(point, size));

                    // The coloured inner disc is skipped for channels with no colour entry.
                    // InitializeSubNode sizes MeterLevelColors to 2 or 4.
                    if (MeterLevelColors.Length > i)
                    {
                        brush = new SolidBrush(MeterLevelColors[i]);
                        size = new SizeF(mDiameter, mDiameter);
                        point = new System.Drawing.Point((int)(point.X + 2f), (int)(point.Y + 2f));
                        g.FillEllipse(brush, new RectangleF(point, size));
                    }
                }
            }
            else
            {
                // With no spacing array, the LEDs sit 16 pixels apart.
                for (int i = 0; i < ChannelCount; ++i)
                {
                    Brush brush = new SolidBrush(Color.White);
                    SizeF size = new SizeF(diameter, diameter);
                    PointF point = new PointF(right, top + 16 * i);
                    g.FillEllipse(brush, new RectangleF(point, size));

                    if (MeterLevelColors.Length > i)
                    {
                        brush = new SolidBrush(MeterLevelColors[i]);
                        size = new SizeF(mDiameter, mDiameter);
                        point = new System.Drawing.Point((int)(point.X + 2f), (int)(point.Y + 2f));
                        g.FillEllipse(brush, new RectangleF(point, size));
                    }
                }
            }
        }

        public override void Open()
        {
            base.Open();
            // After the base class has opened the node, its NodeGui window is registered as a
            // composite form with the owner DSP's expansion card manager.
            OwnerDSP.expansionCardManager.RegisterCompositeForm(NodeGui);
        }

        /// <summary>
        /// Builds the property part of the net list as colon-separated {level,mute} groups, for
        /// example "{0.0,F}:{0.0,F}" for two channels. Groups 3 and 4 are appended only when the
        /// device supports four channels and the node is set to four. Values are read from the
        /// passed collection, not from the node's own properties.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string retval = "{";

            retval += SerializePropertyValueToNetList(FindProperty(properties, "level1")) + ",";
            retval += SerializePropertyValueToNetList(FindProperty(properties, "mute1")) + "}";

            retval += ":";

            retval += "{";
            retval += SerializePropertyValueToNetList(FindProperty(properties, "level2")) + ",";
            retval += SerializePropertyValueToNetList(FindProperty(properties, "mute2")) + "}";

            if (this.Available4OutChannel && this.ChannelCount == 4)
            {
                retval += ":";

                retval += "{";
                retval += SerializePropertyValueToNetList(FindProperty(properties, "level3")) + ",";
                retval += SerializePropertyValueToNetList(FindProperty(properties, "mute3")) + "}";

                retval += ":";

                retval += "{";
                retval += SerializePropertyValueToNetList(FindProperty(properties, "level4")) + ",";
                retval += SerializePropertyValueToNetList(FindProperty(properties, "mute4")) + "}";
            }

            if (retval.EndsWith(","))
            {
                retval = retval.Remove(retval.Length - 1, 1);
            }

            return retval;
        }

        public static string DefaultNetList()
        {
            // Two groups, matching the two-channel layout that DeserializeNetList reads back.
            return "{0.0,F}:{0.0,F}";
        }

        public override string SerializeNetList()
        {
            // This overload writes only the node's slot. Slot indexes start at zero, so SlotIndex
            // 0 gives "SLOT1".
            return "SLOT" + (SlotIndex + 1).ToString();
        }

        public override string SerializeNetList(CreatorProperty property, Object val)
        {
            // A hidden node with an audio stream lets that stream serialize the property change.
            if (!Visible && AudioStream != null)
            {
                return AudioStream.SerializeNetList(property, val, this);
            }
            else
            {
                // For a muteN property, the net-list index is recomputed from N before
                // serializing: N with four channels, otherwise N + 2. For example, mute1 on a
                // two-channel node goes out as index 3. A name whose suffix is not a number keeps
                // its current index.
                if (property.Name.StartsWith(PropMute))
                {
                    int mutePropIndex = 0;
                    if (int.TryParse(property.Name.Replace(PropMute, ""), out mutePropIndex))
                    {
                        property.NetListIndex1 = this.ChannelCount == 4 ? mutePropIndex.ToString() : (mutePropIndex + 2).ToString();
                    }
                }
                return base.SerializeNetList(property, val);
            }
        }

        protected override NodeWindow CreateNodeWindow()
        {
            // Returns the existing window when there is one. Otherwise it builds the view model
            // and WPF window, stores the view model in NodeViewModel and hooks Closed to
            // nodeGui_Closed.
            if (NodeGui != null)
            {
                return NodeGui;
            }

            NodeViewModel = new UsbTxViewModel(this);
            UsbTxWindow newNodeGui = new UsbTxWindow(NodeViewModel);
            newNodeGui.Closed += nodeGui_Closed;
            // Making the IDE main form the owner keeps the WPF window above it. Enabling modeless
            // keyboard interop lets the window get keyboard input while the Windows Forms message
            // loop runs.
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(newNodeGui);
            helper.Owner = IDEForm.Instance.Handle;
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(newNodeGui);
            return newNodeGui;
        }

        protected override void InitializeSubNode()
        {
            // Resets the meter colours and the net-list indexes of the levelN and muteN
            // properties. UpdatePropertyCount calls this again after it adds or removes
            // properties.
            base.InitializeSubNode();

            // Uses four meter slots when set to four channels or when the device can run four;
            // otherwise two.
            int channelCount = ChannelCount == 4 || Available4OutChannel ? 4 : 2;
            this.MeterLevelColors = new Color[channelCount];
            // Two-channel nodes shift indexes by 2, so level1/mute1 get index 3 and level2/mute2
            // get index 4, the same numbers SerializeNetList gives mute properties. Four-channel
            // nodes use 1 to 4.
            int offset = ChannelCount == 4 ? 0 : 2;

            for (int i = 1; i <= channelCount; ++i)
            {
                this.MeterLevelColors[i - 1] = Color.White;

                CreatorProperty level;
                // Missing properties are skipped, so a four-slot loop on a node that has only two
                // channels' properties sets just the ones that exist.
                if (TryGetProperty(UsbTx.PROP_LEVEL + i, out level))
                {
                    level.NetListIndex1 = (i + offset).ToString();
                }

                CreatorProperty mute;
                if (TryGetProperty(PropMute + i, out mute))
                {
                    mute.NetListIndex1 = (i + offset).ToString();
                }
            }
        }

        /// <summary>
        /// Reverses SerializeNetList. It splits the text on ':' into one group per channel, strips
        /// the braces and splits each group on ','. Group k (counting from 0) sets level{k+1} from
        /// its first value and mute{k+1} from its second, so "{0.0,F}:{0.0,F}" sets level1, mute1,
        /// level2 and mute2. The number of groups sets how many channels are read, so each group
        /// needs both values and the matching properties must be in the collection.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            string[] propertyGroup = propValuesNetList.Split(':');

            for (int groupIdx = 0; groupIdx < propertyGroup.Length; groupIdx++)
            {
                propertyGroup[groupIdx] = propertyGroup[groupIdx].Replace("{", string.Empty);
                propertyGroup[groupIdx] = propertyGroup[groupIdx].Replace("}", string.Empty);
                string[] parameters = propertyGroup[groupIdx].Split(',');

                CreatorProperty levelProp = FindProperty(properties, UsbTx.PROP_LEVEL + (groupIdx + 1));
                levelProp.SetValue(DeserializePropertyValueFromNetList(levelProp, parameters[0]));

                CreatorProperty muteProp = FindProperty(properties, PropMute + (groupIdx + 1));
                muteProp.SetValue(DeserializePropertyValueFromNetList(muteProp, parameters[1]));
            }
        }

        public override string CreateTitleText()
        {
            return "USB Out";
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            // Change events not tied to a property stop after the base handling.
            if (args.Property == null) return;

            // Only the outermost change event syncs the paired channel. The nested event raised by
            // SyncValues's own SetValue sees the flag already set.
            if (!StillSynching)
            {
                StillSynching = true;
                SyncValues(args);
            }

            // With init true, UpdatePropertyCount takes the current count as 2. When the count
            // changes to 4, it therefore clones the channel 3 and 4 properties from level1 and
            // mute1.
            if (args.Property.Name.Equals(PropChannelCount))
            {
                UpdatePropertyCount((int)args.NewValue, true);
            }

            StillSynching = false;
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            // Going offline sets the offHook property back to false.
            if (!online)
            {
                SetPropertyValue(UsbTx.PropMSTeams_OffHook, false);
            }
        }

        public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
        {
            var cm = base.CreateContextMenu(fromGraphView);

            // The channel count item is added only on four-channel-capable devices. It is enabled
            // only when no UsbRx node exists on the same DSP, the IDE is offline and exactly one
            // item is selected.
            if (this.Available4OutChannel)
            {
                cm.MenuItems.Add(new IDE.Menus.MenuItemEx("-"));

                var miChannelCount = new IDE.Menus.MenuItemEx("Change Channel Count", new EventHandler(AskForChannelCount));
                cm.MenuItems.Add(miChannelCount);
                bool usbRxExist = this.OwnerDSP.GetAbstractNodes<SPModuleNode>().Any(sp => sp is UsbRx);
                miChannelCount.Enabled = !usbRxExist && !IDEForm.Instance.IsOnline && this.View.Selection.Count == 1;
            }
            return cm;
        }

        protected override void SyncValues(CreatorPropertyEventArgs args)
        {
            // ChannelCount 2 uses the base sync. With any other count, and only while offline, a
            // change to levelN or muteN is copied to its pair: odd N goes to N+1 and even N to
            // N-1. So level3 updates level4, and mute2 updates mute1. While online, nothing is
            // copied here.
            if (this.ChannelCount == 2)
            {
                base.SyncValues(args);
                return;
            }

            string levelPrefix = UsbTx.PROP_LEVEL;
            string mutePrefix = PropMute;

            if (!IDEForm.Instance.IsOnline)
            {
                if (args.Property.Name.StartsWith(levelPrefix))
                {
                    int propIndex = 0;
                    if (int.TryParse(args.Property.Name.Replace(levelPrefix, ""), out propIndex))
                    {
                        int index = propIndex % 2 == 0 ? propIndex - 1 : propIndex + 1;
                        CreatorProperty level = GetProperty(levelPrefix + index);
                        // A partner index with no property behind it is ignored.
                        if (level != null)
                        {
                            level.SetValue(args.NewValue);
                        }
                    }
                }
                else if (args.Property.Name.StartsWith(mutePrefix))
                {

                    int propIndex = 0;
                    if (int.TryParse(args.Property.Name.Replace(mutePrefix, ""), out propIndex))
                    {
                        int index = propIndex % 2 == 0 ? propIndex - 1 : propIndex + 1;
                        CreatorProperty mute = GetProperty(mutePrefix + index);
                        if (mute != null)
                        {
                            mute.SetValue(args.NewValue);
                        }
                    }
                }
            }
        }

        private void UpdatePortsAndProps()
        {
            // Applies a changed ChannelCount to the node, and returns at once when the left port
            // count already equals it. Order matters: UpdatePropertyCount reads the old count from
            // NodeInfo.LeftPortInfo.Count, so it must run before that count is overwritten, and
            // UpdatePortCount reads the new count from it afterwards.
            int newChannelCount = ChannelCount;
            int currentChannelCount = NodeInfo.LeftPortInfo.Count;
            if (newChannelCount == currentChannelCount)
            {
                return;
            }

            // close style.net
            if (NodeForm != null)
            {
                // The open node form is closed before its properties are added or removed.
                NodeForm.Close();
            }

            UpdatePropertyCount(newChannelCount);

            NodeInfo.LeftPortInfo.Count = newChannelCount;
            // The property grid is refreshed so the added or removed level, mute and label entries
            // appear.
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();

            UpdatePortCount();
            UpdatePortShape();

            IDEForm.Instance.DeclareNodeLocked(this);

            UpdateChildObjectsBounds();

            // Listeners are told only after the child bounds are recomputed, so they see the new
            // size.
            OnResized(EventArgs.Empty);
        }

        protected void UpdatePortCount()
        {
            // Grows or shrinks LeftPorts to NodeInfo.LeftPortInfo.Count. New ports are created
            // from the port info and added as children together with their labels. Removal starts
            // at the last port and works backwards, taking each port and its label out of the
            // node.
            int currentPortCount = LeftPorts.Count;
            int newPortCount = NodeInfo.LeftPortInfo.Count;
            var point = this.Location;
            if (newPortCount > currentPortCount)
            {
                for (int i = currentPortCount; i < newPortCount; ++i)
                {
                    NodePort port = CreatePort(NodeInfo.LeftPortInfo, i);

                    // CreatePort can return null, and that index is then skipped.
                    if (port != null)
                    {
                        LeftPorts.Add(port);
                        Add(port);
                        if (port.Label != null)
                        {
                            Add(port.Label);
                        }
                    }
                }
            }
            else if (newPortCount < currentPortCount)
            {
                for (int i = currentPortCount; i > newPortCount; --i)
                {
                    Remove(LeftPorts[i - 1]);
                    Remove(LeftPorts[i - 1].Label);
                    LeftPorts.RemoveAt(i - 1);
                }

                // Shrinking also trims LeftPortSpacingArray to the new count by copying its first
                // entries. With no old array, the new one is all zeros. Example: old {0,0,1,0}
                // with 2 ports gives {0,0}.
                int[] portSpacingArray = new int[newPortCount];
                if (LeftPortSpacingArray != null)
                {
                    for (int i = 0; i < newPortCount; ++i)
                    {
                        if (LeftPortSpacingArray.Length > i)
                        {
                            portSpacingArray[i] = LeftPortSpacingArray[i];
                        }
                    }
                }
                LeftPortSpacingArray = portSpacingArray;
            }

            // The node's location is saved before the changes and restored here, so adding or
            // removing children does not move the node.
            this.Location = point;

            if (newPortCount > currentPortCount)
            {
                // New ports take their label text from the label properties. After a shrink, the
                // remaining ports keep their labels.
                InitializePortLabelsFromProperties();
            }
        }

        protected override void UpdateActionProperties(int oldActionCount, int newActionCount)
        {
            // Lets the base overload (called with 1 as its extra argument) add or remove action
            // properties. Each newly added action port label is then named "M" plus its number, so
            // going from 2 to 4 actions names ports 3 and 4 "M3" and "M4".
            base.UpdateActionProperties(oldActionCount, newActionCount, 1);
            if (oldActionCount < newActionCount)
            {
                for (int i = oldActionCount + 1; i <= newActionCount; ++i)
                {
                    CreatorProperty property = GetProperty(PropActionPortLabel + i);
                    if (property != null)
                    {
                        property.SetValue("M" + i);
                    }
                }
            }
        }

        protected override void UpdateTriggerProperties(int oldTriggerCount, int newTriggerCount, int baseline = 1)
        {
            // Equal counts need no change. Devices without four-channel support fall back to the
            // base behaviour, provided the node has an owner.
            if (oldTriggerCount == newTriggerCount)
            {
                return;
            }

            if (!Available4OutChannel && OwnerDSP != null)
            {
                // ESP100R doesn't need to change offhook port
                base.UpdateTriggerProperties(oldTriggerCount, newTriggerCount);
                return;
            }

            // The label and trigger property of the baseline slot are the templates for the clones
            // below.
            string portLabelPrefix = PropTriggerPortLabel + baseline;
            CreatorProperty baseTriggerPortLabel = GetProperty(portLabelPrefix);
            string triggerPropertyPrefix = PropTriggerProperty + baseline;
            CreatorProperty baseTriggerProperty = GetProperty(triggerPropertyPrefix);

            // 5: odd number - add it in the middle
            // 3: odd number - remove it in the middle
            if (newTriggerCount == 5)
            {
                this.Properties.Remove(this.GetProperty(PropTriggerPortLabel + 3));
                this.Properties.Remove(this.GetProperty(PropTriggerProperty + 3));

                for (int i = oldTriggerCount; i <= newTriggerCount; i++)
                {
                    String name = PropTriggerPortLabel + i;
                    if (GetProperty(name) == null)
                    {
                        var info = baseTriggerPortLabel.Info.Clone(portLabelPrefix, name);
                        info.Value = i == 5 ? "S" : "M" + i;
                        var property = NodeProperty.CreateInstance(this, info);
                        if (property != null)
                        {
                            AddClonedProperty(property);
                            RebindPropertyEvents(property);
                        }
                    }

                    name = PropTriggerProperty + i;
                    if (GetProperty(name) == null)
                    {
                        var info = baseTriggerProperty.Info.Clone(triggerPropertyPrefix, name);
                        info.Value = i == 5 ? PropMSTeams_OffHook : PropMute + i;
                        var property = NodeProperty.CreateInstance(this, info);
                        if (property != null)
                        {
                            AddClonedProperty(property);
                            RebindPropertyEvents(property);
                        }
                    }
                }
            }
            else if (newTriggerCount == 3)
            {
                // Going to 3, slots 3 up to the old count are removed, then slot 3 is recreated as
                // S/offHook.
                for (int i = newTriggerCount; i <= oldTriggerCount; i++)
                {
                    this.Properties.Remove(this.GetProperty(PropTriggerPortLabel + i));
                    this.Properties.Remove(this.GetProperty(PropTriggerProperty + i));
                }

                String name = PropTriggerPortLabel + 3;
                if (GetProperty(name) == null)
                {
                    var info = baseTriggerPortLabel.Info.Clone(portLabelPrefix, name);
                    info.Value = "S";
                    var property = NodeProperty.CreateInstance(this, info);
                    if (property != null)
                    {
                        AddClonedProperty(property);
                        RebindPropertyEvents(property);
                    }
                }

                name = PropTriggerProperty + 3;
                if (GetProperty(name) == null)
                {
                    var info = baseTriggerProperty.Info.Clone(triggerPropertyPrefix, name);
                    info.Value = PropMSTeams_OffHook;
                    var property = NodeProperty.CreateInstance(this, info);
                    if (property != null)
                    {
                        AddClonedProperty(property);
                        RebindPropertyEvents(property);
                    }
                }
            }

            // On a shrink, every per-slot property above the new count is removed, including the
            // channel label. The On and Off properties are unsubscribed before removal. Example: 5
            // to 3 removes slots 5 and 4.
            if (oldTriggerCount > newTriggerCount)
            {
                for (int i = oldTriggerCount; i > newTriggerCount; i--)
                {
                    CreatorProperty property;
                    if (this.TryGetProperty(PropDigital + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropDigitalOn + i, out property))
                    {
                        UnsubscribeProperty(property);
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropDigitalOff + i, out property))
                    {
                        UnsubscribeProperty(property);
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(UsbTx.PropTriggerProperty + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerCondition + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerThresholdBool + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerThresholdInt + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerThresholdDouble + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerIncrement + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerOverride + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerState + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropLeftChannelLabelPrefix + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                    if (this.TryGetProperty(PropTriggerPortLabel + i, out property))
                    {
                        this.Properties.Remove(property);
                    }
                }
            }
            else
            {
                // On a growth, the baseline slot's properties are the templates. Each slot from 1
                // to the new count gets any missing property cloned from them, and templates that
                // are missing are skipped.
                var tempDigital = GetProperty(PropDigital + baseline);
                var tempDigitalOn = GetProperty(PropDigitalOn + baseline);
                var tempDigitalOff = GetProperty(PropDigitalOff + baseline);
                var tempCondition = GetProperty(PropTriggerCondition + baseline);
                var tempThresholdBool = GetProperty(PropTriggerThresholdBool + baseline);
                var tempThresholdDouble = GetProperty(PropTriggerThresholdDouble + baseline);
                var tempThresholdInt = GetProperty(PropTriggerThresholdInt + baseline);
                var tempIncrement = GetProperty(PropTriggerIncrement + baseline);
                var tempOverride = GetProperty(PropTriggerOverride + baseline);
                var tempLabel = GetProperty(PropLeftChannelLabelPrefix + baseline);

                for (int i = 1; i <= newTriggerCount; i++)
                {
                    string name;
                    if (tempDigital != null)
                    {
                        name = PropDigital + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempDigital.Info.Clone(PropDigital + baseline, name);
                            info.DisplayName = TriggerPropertyPrefix + " Active " + i;

                            var p = TriggerControlProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                            }
                        }
                    }

                    if (tempDigitalOn != null)
                    {
                        name = PropDigitalOn + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempDigitalOn.Info.Clone(PropDigitalOn + baseline, name);
                            info.DisplayName = TriggerPropertyPrefix + " Active ON " + i;
                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                                // The On and Off properties are subscribed here, the counterpart
                                // of the unsubscribe on shrink.
                                SubscribeProperty(p);
                            }
                        }
                    }

                    if (tempDigitalOff != null)
                    {
                        name = PropDigitalOff + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempDigitalOff.Info.Clone(PropDigitalOff + baseline, name);
                            info.DisplayName = TriggerPropertyPrefix + " Active OFF " + i;

                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                                SubscribeProperty(p);
                            }
                        }
                    }

                    if (tempCondition != null)
                    {
                        name = PropTriggerCondition + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempCondition.Info.Clone(PropTriggerCondition + baseline, name);
                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                            }
                        }
                    }

                    if (tempThresholdBool != null)
                    {
                        name = PropTriggerThresholdBool + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempThresholdBool.Info.Clone(PropTriggerThresholdBool + baseline, name);
                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                            }
                        }
                    }

                    if (tempThresholdDouble != null)
                    {
                        name = PropTriggerThresholdDouble + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempThresholdDouble.Info.Clone(PropTriggerThresholdDouble + baseline, name);
                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                            }
                        }
                    }

                    if (tempThresholdInt != null)
                    {
                        name = PropTriggerThresholdInt + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempThresholdInt.Info.Clone(PropTriggerThresholdInt + baseline, name);
                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                            }
                        }
                    }

                    if (tempIncrement != null)
                    {
                        name = PropTriggerIncrement + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempIncrement.Info.Clone(PropTriggerIncrement + baseline, name);
                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                            }
                        }
                    }

                    if (tempOverride != null)
                    {
                        name = PropTriggerOverride + i;
                        if (this.GetProperty(name) == null)
                        {
                            var info = tempOverride.Info.Clone(PropTriggerOverride + baseline, name);
                            var p = NodeProperty.CreateInstance(this, info);
                            if (p != null)
                            {
                                AddClonedProperty(p);
                                RebindPropertyEvents(p);
                            }
                        }
                    }
                }
            }
        }

        public void UpdatePropertyCount(int newLeftCount, bool init = false)
        {
            // Brings the levelN, muteN and labelN properties in line with newLeftCount. The
            // current count comes from NodeInfo.LeftPortInfo.Count, or is taken as 2 when init is
            // set, and equal counts return early. Extra levels and mutes are removed from the top.
            // Missing ones are cloned from level1 and mute1, with display names "Level N" and
            // "Mute N" and net-list index N.
            int currentPropertyCount = NodeInfo.LeftPortInfo.Count;
            if (init)
            {
                currentPropertyCount = 2;
            }

            if (newLeftCount == currentPropertyCount)
            {
                return;
            }

            if (currentPropertyCount > newLeftCount)
            {
                for (int i = newLeftCount + 1; i <= currentPropertyCount; ++i)
                {
                    this.Properties.Remove(GetProperty(UsbTx.PROP_LEVEL + i));
                    this.Properties.Remove(GetProperty(PropMute + i));
                }
            }
            else if (currentPropertyCount < newLeftCount)
            {
                string levelPrefix = UsbTx.PROP_LEVEL + "1";
                CreatorProperty levelProp = GetProperty(levelPrefix);
                string mutePrefix = PropMute + "1";
                CreatorProperty muteProp = GetProperty(mutePrefix);
                // Without level1 or mute1 there is no template, so the method returns before the
                // labels are rebuilt and before InitializeSubNode runs.
                if (levelProp == null || muteProp == null)
                {
                    return;
                }
                for (int i = currentPropertyCount + 1; i <= newLeftCount; ++i)
                {
                    string propName = UsbTx.PROP_LEVEL + i;
                    if (GetProperty(propName) == null)
                    {
                        CreatorPropertyInfo info = levelProp.Info.Clone(levelPrefix, propName);
                        info.DisplayName = "Level " + i;
                        info.NetListIndex1 = i.ToString();
                        CreatorProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }

                    propName = PropMute + i;
                    if (GetProperty(propName) == null)
                    {
                        CreatorPropertyInfo info = muteProp.Info.Clone(mutePrefix, propName);
                        info.DisplayName = "Mute " + i;
                        info.NetListIndex1 = i.ToString();
                        CreatorProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }
            }

            string channelPrefix = PropLeftChannelLabelPrefix + "1";
            // label1's info is held here before the loops below remove label1, so it can still
            // serve as the template for every label.
            CreatorProperty channelProp = GetProperty(channelPrefix);

            // With four channels, all four labels are rebuilt with display names "Label (N)" and
            // values "Ch 1" to "Ch 4", replacing any earlier text.
            if (newLeftCount == 4)
            {
                for (int i = 1; i <= newLeftCount; ++i)
                {
                    string propName = UsbTx.PropLeftChannelLabelPrefix + i;

                    if (GetProperty(propName) != null)
                    { 
                        this.Properties.Remove(GetProperty(propName));
                    }

                    if (GetProperty(propName) == null)
                    {
                        CreatorPropertyInfo info = channelProp.Info.Clone(channelPrefix, propName);
                        info.DisplayName =  "Label" + " (" + i + ")";

                        info.Value = "Ch " + i;
                        CreatorProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }
            }
            else if ((newLeftCount == 2))
            {
                // With two channels, labels up to the old count are removed, then label1 and
                // label2 are recreated as "L" and "R" with left and right display names.
                for (int i = 1; i <= currentPropertyCount; ++i)
                {
                    this.Properties.Remove(GetProperty(UsbTx.PropLeftChannelLabelPrefix + i));
                }

                for (int i = 1; i <= newLeftCount; ++i)
                {
                    string propName = UsbTx.PropLeftChannelLabelPrefix + i;

                    if (GetProperty(propName) == null)
                    {
                        CreatorPropertyInfo info = channelProp.Info.Clone(channelPrefix, propName);
                        info.DisplayName = i == 1 ? "Left Channel Label" : "Right Channel Label";
                        info.Value = i == 1 ? "L" : "R";
                        CreatorProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }
            }

            // InitializeSubNode resets the net-list indexes of the new properties, and
            // LogicVisible is saved before it runs and restored after.
            var logicVisible = LogicVisible;
            InitializeSubNode();  // To make addition property shown in Grid.
            LogicVisible = logicVisible;
        }

        private void AskForChannelCount(object sender, EventArgs args)
        {
            using (var frmPortCountRequest = new PortCountRequest(NodeInfo, false))
            {
                // On OK, the dialog's OutputCount goes through the ChannelCount setter, which
                // updates triggers, actions, properties and ports.
                if (frmPortCountRequest.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.ChannelCount = frmPortCountRequest.OutputCount;
                }
            }
        }

        private void OnResized(EventArgs e)
        {
            // The event is raised only when it has subscribers.
            if (NodeResized != null)
            {
                NodeResized(this, e);
            }
        }
    }
}
