/*
 * A diagram node that picks one of a variable number of input channels. Each channel has one left
 * port in mono and an L and an R port in stereo. The channel count, the 1-based selector value and
 * the per-channel name properties live in the node's property collection, and most members read
 * and write through it. Changing the channel count runs UpdatePortsAndProps, then
 * UpdatePropertyCount, then the port and label refreshes. Property changes come back through
 * OnPropertyValueChanged, which re-limits the selector, rewires the triggers and redraws the port
 * that shows the selection. The netlist methods write and read the form
 * SSELECTOR{M/S,count}:{selector}.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Attributes;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.LegoLib;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public class SSelector : VariableNode, ISoIPSelector
    {
        /// <summary>
        /// Holds the number of selectable channels, not the number of ports. In stereo the left
        /// port count is twice this value.
        /// </summary>
        public const string PropChannelCount = "channelCount";
        /// <summary>
        /// Prefix of the per-channel name property, numbered from 1. In stereo it names the L port
        /// of each channel, and it is also the left label prefix set in the constructor.
        /// </summary>
        public const string PropName = "inLchName";
        /// <summary>
        /// Prefix of the stereo R-port name property. It has the same length as PropName, which
        /// UpdatePortLabelFromPropertyChange relies on when it strips either prefix with
        /// LeftPropNamePrefix.Length.
        /// </summary>
        public const string PropRchName = "inRchName";
        /// <summary>
        /// Holds the 1-based number of the selected channel, kept between 1 and ChannelCount.
        /// </summary>
        public const string PropSelector = "selector";
        // The names the older selector form uses.
        public const string PROP_SELECTOR = PropSelector;
        public const string PROP_NAME = PropName;
        public const string PropSourceType = "sourceType";
        /// <summary>
        /// Prefix of the right-side label properties; only outName1 and outName2 are used for
        /// labels in stereo.
        /// </summary>
        public const string PropOutputLabelPrefix = "outName";
        /// <summary>
        /// Suffix that marks the L port of a stereo channel, both in port labels and in the display
        /// names of cloned properties.
        /// </summary>
        public const string AppxL = " (L)";
        public const string AppxR = " (R)";

        /// <summary>
        /// Values serialized as "M" and "S" by the netlist helpers at the end of the class.
        /// </summary>
        public enum SourceType
        {
            Mono,
            Stereo
        }

        /// <summary>
        /// Contructor for new instance
        /// </summary>
        public SSelector()
        {
            // Left port labels come from the per-channel name properties and right port labels
            // from the output name properties.
            LeftPropNamePrefix = PropName;
            RightPropNamePrefix = PropOutputLabelPrefix;
        }

        /// <summary>
        /// The number of channels the selector supports
        /// </summary>
        public int ChannelCount
        {
            // The value is read through ToString and parsed. A missing or non-numeric property
            // yields 0, which makes SelectionIndicies empty and lets the SelectedIndex setter wrap
            // to 0.
            get
            {
                CreatorProperty channelCountProp;
                int channelCount;

                if (TryGetProperty(PropChannelCount, out channelCountProp) &&
                    int.TryParse(channelCountProp.GetValue().ToString(), out channelCount))
                {
                    return channelCount;
                }
                else
                {
                    return 0;
                }
            }
            // The setter does nothing when the property is absent. When the property exists,
            // ChannelsChanged is raised even if the value did not change.
            set
            {
                CreatorProperty channelCountProp;
                if (TryGetProperty(PropChannelCount, out channelCountProp))
                {
                    channelCountProp.SetValue(value);
                    RaiseChannelsChanged();
                }
            }
        }

        public event EventHandler ChannelsChanged;

        private void RaiseChannelsChanged()
        {
            if (ChannelsChanged != null)
            {
                ChannelsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps a name property to its left port index. For example, "inLchName3" with the
        /// "inLchName" prefix gives 3 and then (3-1)*2 = 4, and "inRchName3" with the "inRchName"
        /// prefix gives (3-1)*2+1 = 5. A parse failure or a number of 0 or less returns 0. A name
        /// that starts with neither prefix returns the bare parsed number.
        /// </summary>
        public int GetPortIndex(string propName, string prefix)
        {
            int index = 0;
            if (int.TryParse(propName.Replace(prefix, string.Empty), out index))
            {
                if (index <= 0)
                {
                    return index = 0;
                }

                if (propName.StartsWith(SSelector.PropName))
                {
                    index = (index - 1) * 2;
                }
                else if (propName.StartsWith(SSelector.PropRchName))
                {
                    index = ((index - 1) * 2) + 1;
                }
            }
            return index;
        }

        /// <summary>
        /// The selected SSmart input
        /// </summary>
        public int SelectedIndex
        {
            // A missing or non-numeric selector property reads as 0, which
            // UpdateSelectedPortIndicator and DisplaySelection treat as nothing selected.
            get
            {
                CreatorProperty selectorProp;
                int selectorNumber;
                if (TryGetProperty(PropSelector, out selectorProp) &&
                    int.TryParse(selectorProp.GetValue().ToString(), out selectorNumber))
                {
                    return selectorNumber;
                }
                else
                {
                    return 0;
                }
            }
            // The setter wraps around instead of clamping, so stepping past either end cycles the
            // selection. With ChannelCount 4, a value of 0 becomes 4 and a value of 5 becomes 1.
            // The property is written only when the value differs from the stored one, which
            // avoids needless change events.
            set
            {
                // Make sure value is within bounds
                if (value <= 0)
                {
                    value = ChannelCount;
                }
                else if (value > ChannelCount)
                {
                    value = 1;
                }

                CreatorProperty selectorProperty;
                if (TryGetProperty(PropSelector, out selectorProperty) && value != (int)selectorProperty.Value)
                {
                    selectorProperty.SetValue(value);
                }

            }
        }

        public SourceType SelectorType
        {
            get
            {
                // The indexer value is cast straight to SourceType, so the sourceType property
                // must exist and hold a SourceType.
                return (SourceType)this[PropSourceType];
            }
        }

        public bool IsMono
        {
            get
            {
                return SelectorType == SourceType.Mono;
            }
        }

        // Methods
        /// <summary>
        /// Creates a form to be used when the node is double clicked
        /// </summary>
        /// <returns></returns>
        protected override AbstractForm CreateNodeForm()
        {
            return new SSelectorForm(this);
        }

        /// <summary>
        /// Builds "DisplayName N" from the property's display name and the port number, or an empty
        /// string when no property is given. GetActionTooltipFromProp builds the same text.
        /// </summary>
        public override string GetTriggerTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            string labelToolTip = string.Empty;
            if (actionProp != null)
            {
                labelToolTip += actionProp.DisplayName + " " + portNumber;
            }
            return labelToolTip;
        }
        public override string GetActionTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            string labelToolTip = string.Empty;
            if (actionProp != null)
            {
                labelToolTip += actionProp.DisplayName + " " + portNumber;
            }
            return labelToolTip;
        }

        /// <summary>
        /// A property has changed. Do some validation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Runs the base handling first, so the base class has already processed the change
            // before this node adds its own rules.
            base.OnPropertyValueChanged(sender, args);

            // Keep the selector index value properly clamped when the channel count changes
            if (args.Property.Name.Equals(PropChannelCount))
            {
                // The selector's upper limit follows the channel count, so the property grid
                // cannot accept a channel number that no longer exists.
                this.Properties[PropSelector].LimitProperty.SetMaxValue(this.ChannelCount);
            }
            else if (args.Property.Name.Equals(PropTriggerCount))
            {
                // Trigger 1's condition, or EqualTo when trigger 1 is absent, becomes the shared
                // condition for all triggers.
                TriggerCondition condition = TriggerCondition.EqualTo;
                CreatorProperty prop;
                if (TryGetProperty(PropTriggerCondition + 1, out prop))
                {
                    condition = (TriggerCondition)prop.Value;
                }

                // Every trigger watches the selector property and gets the integer threshold i+1.
                // With EqualTo, trigger 1 fires when channel 1 is selected, trigger 2 when channel
                // 2 is selected, and so on.
                for (int i = 0; i < this.TriggerCount; ++i)
                {
                    // Set triggerProperty property
                    CreatorProperty triggerPropProp;
                    if (TryGetProperty(PropTriggerProperty + (i + 1), out triggerPropProp))
                    {
                        triggerPropProp.SetValue(PropSelector);
                    }

                    // Set triggerCondition property
                    CreatorProperty triggerCondProp;
                    if (TryGetProperty(PropTriggerCondition + (i + 1), out triggerCondProp))
                    {
                        triggerCondProp.SetValue(condition);
                    }

                    CreatorProperty threshIntProp;
                    if (TryGetProperty(PropTriggerThresholdInt + (i + 1), out threshIntProp))
                    {
                        threshIntProp.SetValue(i + 1);
                    }
                }
            }

            // Only the action port of the selected channel is marked active. With SelectedIndex 3,
            // port index 2 becomes active and every other port becomes inactive.
            if (args.Property.Name.StartsWith(PropSelector))
            {
                for (int i = 1; i <= ActionCount; ++i)
                {
                    SetTopLogicPortActivity(i - 1, i == SelectedIndex);
                }
                UpdateSelectedPortIndicator();
            }

            // Listeners of ChannelsChanged see name edits as well as count changes, so any
            // displayed channel list stays current.
            if (args.Property.Name.StartsWith(PropName) || args.Property.Name.StartsWith(PropRchName))
            {
                RaiseChannelsChanged();
            }
            InvalidateViews();
        }

        /// <summary>
        /// Flips the condition of every trigger based on trigger 1 alone. EqualTo becomes
        /// NotEqualTo, and any other condition becomes EqualTo. Nothing happens when trigger 1 is
        /// absent.
        /// </summary>
        public void InvertTriggerConditions()
        {
            CreatorProperty prop;
            if (TryGetProperty(PropTriggerCondition + 1, out prop))
            {
                TriggerCondition condition = ((TriggerCondition)prop.Value == TriggerCondition.EqualTo) ? TriggerCondition.NotEqualTo : TriggerCondition.EqualTo;
                SetTriggerConditions(condition);
            }
        }

        public void SetTriggerConditions(TriggerCondition condition)
        {
            for (int i = 0; i < this.TriggerCount; ++i)
            {
                CreatorProperty triggerCondProp;
                if (TryGetProperty(PropTriggerCondition + (i + 1), out triggerCondProp))
                {
                    triggerCondProp.SetValue(condition);
                }
            }
        }

        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            base.CopyPropertiesFrom(fromCol, labelCopy);
            // The copied properties may carry a different channel count, so the selector limit is
            // set again after the copy.
            this.Properties[PropSelector].LimitProperty.SetMaxValue(this.ChannelCount);
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            return CreateContextMenu(fromGraphView, true);
        }

        protected override void AskForChannelCount(object sender, EventArgs args)
        {
            PortCountRequest rq = new PortCountRequest(NodeInfo, true);
            if (rq.ShowDialog() == DialogResult.OK)
            {
                // A node used by parameter sets, groups or timers needs the user's confirmation
                // first. Choosing Cancel returns before anything changes.
                if (IDEForm.Instance.IsNodeInParameterSet(this) ||
                   IDEForm.Instance.IsNodeInGroup(this) ||
                   IDEForm.Instance.IsNodeInTimer(this))
                {
                    if (MessageBox.Show(
                        $"Changing the channel count will remove this block from parameter sets, groups, and timers. Programming in CC-16s, CC-64s, GPIO, and Serial blocks will be unaffected. Would you like to continue?",
                        "Confirm Change",
                        MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    { return; }
                }

                // The dialog's input count is a port count. UpdatePortsAndProps halves it for
                // stereo.
                UpdatePortsAndProps(rq.InputCount, rq.OutputCount);

                // when the node is added for the first time, the size is not aligned (probably because trigger/action added later), so a sync is required
                SyncSizeForcibly();
            }
        }

        /// <summary>
        /// Sets one trigger and one action per channel. Both counts must be set before the base
        /// initialization creates the logic ports.
        /// </summary>
        protected override void InitializeSubNode()
        {
            TriggerPropertyPrefix = "Selector";
            TriggerCount = ChannelCount;
            ActionCount = ChannelCount;
            for (int i = 1; i <= ActionCount; ++i)
            {
                SetTopLogicPortActivity(i - 1, i == SelectedIndex);
            }
            base.InitializeSubNode();
            // Removing the handler before adding it keeps a single subscription when the node is
            // initialized more than once.
            LogicVisibilityChanged -= OnLogicVisibilityChanged;
            LogicVisibilityChanged += OnLogicVisibilityChanged;
        }

        public override CreatorTreeNode CreateTreeNode()
        {
            // The bounds are synced before the tree node is built, so the node covers its ports at
            // that point.
            SyncSizeForcibly();

            return base.CreateTreeNode();
        }

        public override void UpdatePortsAndProps(int newChannelCount, int rightChannels)
        {
            int oldChannelCount = ChannelCount;
            // Converts a port count into a channel count. For example, a stereo request for 8
            // ports becomes 4 channels, and if the node already has 4 channels the method returns
            // early and changes nothing.
            newChannelCount = IsMono ? newChannelCount : (newChannelCount / 2);

            if (newChannelCount == oldChannelCount) { return; }

            if (NodeForm != null)
            {
                // Any open editor form is closed before the properties it shows are added or
                // removed.
                NodeForm.Close();
            }

            UpdatePropertyCount(newChannelCount, rightChannels);
            // The port count is set from ChannelCount after UpdatePropertyCount has updated it, so
            // stereo gets two left ports per channel.
            NodeInfo.LeftPortInfo.Count = IsMono ? ChannelCount : (ChannelCount * 2);
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();

            UpdatePortCount();
            UpdatePortShape();

            // The node is declared locked after its ports change.
            IDEForm.Instance.DeclareNodeLocked(this);

            // requested for backblade, refresh the bounds accordingly when the ports is modified (e.g. ports are added/removed)
            UpdateChildObjectsBounds();

            OnResized(EventArgs.Empty);
        }

        /// <summary>
        /// Grows or shrinks the numbered name properties to match the new channel count. Setting
        /// ChannelCount first also updates the trigger and action counts and, through the property
        /// change, the selector limit.
        /// </summary>
        protected override void UpdatePropertyCount(int newLeftChannels, int rightCount)
        {
            int oldChannelCount = this.ChannelCount;

            this.ChannelCount = newLeftChannels;

            this.TriggerCount = this.ChannelCount;
            this.ActionCount = this.ChannelCount;

            string leftProp;
            string rightProp;
            int i;

            // The new properties are built only when the count grows and the highest numbered name
            // does not exist yet. Every missing number from 1 upward is then filled in.
            if (newLeftChannels > oldChannelCount && GetProperty(PropName + newLeftChannels) == null)
            {
                string rootLeftProp = PropName + 1;
                CreatorProperty protoLeftProp = GetProperty(rootLeftProp);
                string rootRightProp = PropRchName + 1;
                CreatorProperty protoRightProp = GetProperty(rootRightProp);

                for (i = 1; i <= newLeftChannels; i++)
                {
                    leftProp = PropName + i;
                    if (GetProperty(leftProp) == null)
                    {
                        // Each new name property is a clone of the number-1 property with a "Name
                        // i (L)" display name and a default value of "Ch i". The number-1 property
                        // must therefore exist.
                        CreatorPropertyInfo propertyInfo = protoLeftProp.Info.Clone(rootLeftProp, leftProp);
                        propertyInfo.DisplayName = "Name " + i + AppxL;
                        propertyInfo.Value = "Ch " + i;
                        CreatorProperty newLeftCreatorProperty = NodeProperty.CreateInstance(this, propertyInfo);
                        if (newLeftCreatorProperty != null)
                        {
                            this.AddClonedProperty(newLeftCreatorProperty);
                            this.RebindPropertyEvents((NodeProperty)newLeftCreatorProperty);
                        }
                    }

                    // Mono nodes have no R name properties, so the R half of each step is skipped.
                    if (IsMono) continue;

                    rightProp = PropRchName + i;
                    if (GetProperty(rightProp) == null)
                    {
                        CreatorPropertyInfo propertyInfo = protoRightProp.Info.Clone(rootRightProp, rightProp);
                        propertyInfo.DisplayName = "Name " + i + AppxR;
                        propertyInfo.Value = "Ch " + i;
                        CreatorProperty newRightCreatorProperty = NodeProperty.CreateInstance(this, propertyInfo);
                        if (newRightCreatorProperty != null)
                        {
                            this.AddClonedProperty(newRightCreatorProperty);
                            this.RebindPropertyEvents((NodeProperty)newRightCreatorProperty);
                        }
                    }

                }
            }
            else if (newLeftChannels < oldChannelCount)
            {
                // Removes names from the highest number down to newLeftChannels+1. For example,
                // going from 6 to 4 channels removes numbers 6 and 5.
                for (i = oldChannelCount; i > newLeftChannels; --i)
                {
                    leftProp = PropName + i;
                    this.Properties.Remove(this.GetProperty(leftProp));

                    if (IsMono) continue;

                    rightProp = PropRchName + i;
                    this.Properties.Remove(this.GetProperty(rightProp));

                }

                leftProp = PropSelector;
                // A selection that points past the new count is reset to channel 1.
                if (GetProperty(leftProp) != null && (int)GetProperty(leftProp).GetValue() > newLeftChannels)
                {
                    GetProperty(leftProp).SetValue(1);
                }

                if (!IsMono)
                {
                    rightProp = PropSelector;
                    if (GetProperty(rightProp) != null && (int)GetProperty(rightProp).GetValue() > newLeftChannels)
                    {
                        GetProperty(rightProp).SetValue(1);
                    }
                }
            }

        }

        protected override void CreatePropertyList()
        {
            this.PropertiesList = MakeProperties(NodeInfo.CreatorPropertyInfoList);
        }

        protected override CreatorPropertyCollection MakeProperties(
          CreatorPropertyInfo[] nodePropertyInfoList)
        {
            // Builds the initial property list from the node description. The left port count
            // gives the channel count, and TypeNumber 0 means mono.
            int portCount = NodeInfo.LeftPortInfo.Count;
            bool mono = NodeInfo.TypeNumber == 0;

            List<CreatorPropertyInfo> newPropertyInfoList = new List<CreatorPropertyInfo>(nodePropertyInfoList);

            CreatorPropertyInfo selectorInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals(PropSelector); });
            // The selector maximum equals the channel count. For example, 8 stereo ports give a
            // maximum of 4.
            selectorInfo.Max = mono ? portCount : portCount / 2;

            //Special case CreatorPropertyInfos to copy a bunch of times
            CreatorPropertyInfo nameProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals(PropName + "1"); });
            CreatorPropertyInfo rNameProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals(PropRchName + "1"); });
            CreatorPropertyInfo triggerPropProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("triggerProperty1"); });
            CreatorPropertyInfo triggerCondProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("triggerCondition1"); });
            CreatorPropertyInfo triggerBoolProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("triggerThresholdBoolean1"); });
            CreatorPropertyInfo triggerIntProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("triggerThresholdInteger1"); });
            CreatorPropertyInfo triggerDoubleProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("triggerThresholdDouble1"); });
            CreatorPropertyInfo triggerIncrProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("triggerIncrement1"); });
            CreatorPropertyInfo triggerLabelProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("label1"); });
            CreatorPropertyInfo digitalNameProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("digital1"); });
            CreatorPropertyInfo digitalONProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("digitalON1"); });
            CreatorPropertyInfo digitalOFFProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("digitalOFF1"); });
            CreatorPropertyInfo actionPropProtoInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals("actionProperty1"); });

            // Add the singleton properties not to be copied many times
            List<CreatorPropertyInfo> propList = new List<CreatorPropertyInfo>();
            // The first ten entries of the description are taken as properties that occur only
            // once, and they are added in their own order.
            for (int i = 0; i < 10; i++)
            {
                propList.Add(nodePropertyInfoList[i]);
            }

            // The local variable is reused here for the channelCount description, whose value is
            // set to the computed channel count.
            selectorInfo = newPropertyInfoList.Find((item) => { return item.Name.Equals(PropChannelCount); });

            selectorInfo.Value = mono ? portCount : portCount / 2;
            // The number-1 prototypes are added once. The stereo R name prototype is left out for
            // mono.
            propList.Add(nameProtoInfo);
            if (!mono)
            {
                propList.Add(rNameProtoInfo);
            }
            propList.Add(triggerPropProtoInfo);
            propList.Add(triggerCondProtoInfo);
            propList.Add(triggerBoolProtoInfo);
            propList.Add(triggerIntProtoInfo);
            propList.Add(triggerDoubleProtoInfo);
            propList.Add(triggerIncrProtoInfo);
            propList.Add(triggerLabelProtoInfo);
            propList.Add(digitalNameProtoInfo);
            propList.Add(digitalONProtoInfo);
            propList.Add(digitalOFFProtoInfo);
            propList.Add(actionPropProtoInfo);

            // Add the properties to be copied many times ------------------
            // Since the first copy already added, copy to total count - 1
            int copies = mono ? portCount : (portCount / 2);
            for (int i = 0; i < (copies - 1); i++)
            {
                propList.Add(nameProtoInfo.Clone("1", (2 + i).ToString()));
                if (!mono)
                {
                    propList.Add(rNameProtoInfo.Clone("1", (2 + i).ToString()));
                }
            }

            return base.MakeProperties(propList.ToArray());
        }

        /// <summary>
        /// Takes the properties portion of a netlist and deserializes it, setting
        ///   the appropriate values to the configuration.
        /// </summary>
        /// <param name="properties">The properties to set.</param>
        /// <param name="propValuesNetList">The properties netlist.</param>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            // A null netlist leaves the properties unchanged.
            if (propValuesNetList == null) { return; }

            // Strip header off the propValueNetList -- begin at "{"
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            // The text is split on ':' and one leading '{' and one trailing '}' are stripped from
            // each piece. For example, "SSELECTOR{S,4}:{2}" becomes "{S,4}:{2}", which yields
            // "S,4" and "2".
            string[] tmp = propValuesNetList.Split(new char[] { ':' });

            // Remove all the curly braces
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i].StartsWith("{")) tmp[i] = tmp[i].Remove(0, 1);
                if (tmp[i].EndsWith("}")) tmp[i] = tmp[i].Remove(tmp[i].Length - 1, 1);
            }

            // Only the second group is used here, and only its first comma-separated value, which
            // is the selector. The source type and channel count in the first group are not
            // applied by this method.
            string[] splitTarget = tmp[1].Split(new char[] { ',' });

            CreatorProperty selProp = AbstractNode.FindProperty(properties, SSelector.PropSelector);
            selProp.SetValue(DeserializePropertyValueFromNetList(selProp, splitTarget[0]));  // Left side
        }

        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property == null || netListVal == null)
            {
                return null;
            }

            object result = null;
            // SourceType values use the M/S codes. An unknown code throws, the exception is
            // logged, and null is returned. Every other type goes to the base deserializer.
            if (property.PropertyType == typeof(SourceType))
            {
                try
                {
                    result = DeserializeSourceTypeFromNetListString(netListVal);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else
            {
                result = base.DeserializePropertyValueFromNetList(property, netListVal);
            }

            return result;
        }

        public override string GetNetListNodeName()
        {
            return "SSELECTOR";
        }

        /***********************************************************************
         * Netlist serialization methods
         * *********************************************************************/
        /// <summary>
        /// Serialize node to netlist
        /// </summary>
        /// <returns>netlist entry string</returns>
        //key=SSELECTOR{M/S,num channels}:{selector}
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // Writes the key, then "=", then SSELECTOR, then {source type,channel
            // count}:{selector}. The source type and count are read from this node's own
            // Properties, while the selector comes from the collection passed in.
            string netListKey = GetNetListKey();
            string netListEntryValuePart = GetNetListNodeName();

            netListEntryValuePart += "{";
            // M or S
            // num channels
            CreatorProperty sourceTypeProp = AbstractNode.FindProperty(Properties, SSelector.PropSourceType);
            netListEntryValuePart += SerializePropertyValueToNetList(sourceTypeProp) + ",";
            CreatorProperty channelCountProp = AbstractNode.FindProperty(Properties, SSelector.PropChannelCount);
            netListEntryValuePart += SerializePropertyValueToNetList(channelCountProp);
            netListEntryValuePart += "}:";

            netListEntryValuePart += "{";
            CreatorProperty selProp = AbstractNode.FindProperty(properties, SSelector.PropSelector);
            netListEntryValuePart += SerializePropertyValueToNetList(selProp);
            netListEntryValuePart += "}";

            return netListKey + "=" + netListEntryValuePart;
        }

        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            // A null property is written as an empty string. Every other value is passed to the
            // base serializer, except SourceType, which is written as M or S.
            if (property == null)
            {
                return "";
            }

            if (val is SourceType)
            {
                return SerializeSourceTypeToNetListString((SourceType)val);
            }
            else
            {
                return base.SerializePropertyValueToNetList(property, val);
            }
        }

        /// <summary>
        /// Deserialize source types
        /// </summary>
        /// <param name="netListVal">The netlist string</param>
        /// <returns>The SourceType</returns>
        /// throws an exception if netListVal is invalid
        private static SourceType DeserializeSourceTypeFromNetListString(string netListVal)
        {
            switch (netListVal)
            {
                case "M":
                    return SourceType.Mono;
                case "S":
                    return SourceType.Stereo;
                default:
                    // Any text other than "M" or "S" throws. DeserializePropertyValueFromNetList
                    // catches this and logs it.
                    throw new Exception();
            }
        }
        /// <summary>
        /// An enum value outside Mono and Stereo is written as an empty string.
        /// </summary>
        private static string SerializeSourceTypeToNetListString(SourceType type)
        {
            switch (type)
            {
                case SourceType.Mono:
                    return "M";
                case SourceType.Stereo:
                    return "S";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Links this node's action state for port indexRxSelf to a trigger on another node. The
        /// method returns without linking when this node has no such action state.
        /// </summary>
        protected override void AddSelfActionToOtherTrigger(LogicModuleNode otherTx, int indexTxOther, int indexRxSelf)
        {
            CreatorProperty txProp;
            CreatorProperty selfState = GetActionStateProperty(indexRxSelf);

            if (selfState == null)
            {
                return;
            }

            // Keeps the current state value so it can be restored after the link is made with the
            // state set to indexRxSelf.
            object sendValue = selfState.GetValue();
            if (otherTx is Serialin)
            {
                // A Serialin trigger links through its "input" property with the given number. A
                // missing property ends the method.
                otherTx.TryGetProperty("input" + indexTxOther, out txProp);
                if (txProp == null)
                {
                    return;
                }

                selfState.SetValue(indexRxSelf);
                txProp.AddRemoteObject(selfState);

                // Revert our value
                if (!otherTx.TriggerStates[indexTxOther - 1])
                {
                    selfState.SetValue(sendValue);
                }
            }
            else
            {
                // Other triggers must expose their digital property as a TriggerControlProperty.
                // If they do not, nothing is linked.
                otherTx.TryGetProperty(SSelector.PropDigital + indexTxOther, out txProp);
                TriggerControlProperty otherParentProperty = txProp as TriggerControlProperty;
                if (otherParentProperty == null)
                {
                    return;
                }

                CreatorProperty boolState;
                if (otherTx.TryGetProperty(SSelector.PropDigitalOn + indexTxOther, out boolState))
                {
                    // The link is added only when the other node's digitalON property does not
                    // already reference this state, so repeated calls do not create duplicate
                    // links.
                    if (!boolState.HasRemoteProperty(selfState.OwnerObject, selfState.Name))
                    {
                        selfState.SetValue(indexRxSelf);
                        otherParentProperty.AddRemoteObject(selfState, LinkType.SNAPSHOT_ON);

                        // Revert our value
                        if (!otherTx.TriggerStates[indexTxOther - 1])
                        {
                            selfState.SetValue(sendValue);
                        }
                    }
                }
            }
        }

        // Raised before the object is shown online
        // Use this to set read only on controls if you are unable to after the object is shown online
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            // Passes the online change to the open SSelectorForm, unless the form has been
            // disposed or is of another type.
            if (NodeForm != null && !NodeForm.IsDisposed)
            {
                SSelectorForm thisForm = NodeForm as SSelectorForm;
                if (thisForm != null)
                {
                    thisForm.OnOnlineStateChange(online);
                }
            }
        }

        /// <summary>
        /// Updates the control size as its logic ports are changed (e.g. actions added/removed via open mode)
        /// we don't want this to be manually done by forceSettingSize of logic port added so we hack it here
        /// reference -- LogicNode.OnPortAdded (which doesn't get invoked somehow)
        /// </summary>
        private void OnLogicVisibilityChanged(object sender, LogicVisibilityChangedEventArgs e)
        {
            // Resizes the node body whenever logic ports are shown or hidden, so the body keeps
            // covering them.
            SyncSizeForcibly();
        }

        /// <summary>
        /// In order to customize the displaying behavior for port labels, override related methods
        /// -- ImproveReadability in ProcessorPortAlign
        /// -- InitializePortLabelsFromProperties, UpdatePortLabelFromPropertyChange
        /// refer to VariableNode.OnPropertyValueChanged
        /// </summary>
        protected override void InitializePortLabelsFromProperties()
        {
            // Mono uses the base labelling. Stereo labels are built here, and in both cases the
            // selected port is highlighted afterward.
            if (IsMono)
            {
                base.InitializePortLabelsFromProperties();
            }
            else
            {
                // In stereo, each channel fills two left ports, L then R, each labelled from its own
                // name property. Labels are fixed at half the body width and trimmed with an ellipsis.
                float halfBodyWidth = CalculateBodyWidth() / 2;

                for (int i = 0; i < (LeftPorts.Count / 2); ++i)
                {
                    string prop = LeftPropNamePrefix + (i + 1);
                    if (Properties.Contains(prop))
                    {
                        for (int offset = 0; offset < 2; ++offset)
                        {
                            int portIndex = i * 2 + offset;

                            // The R port takes its own R name property when it exists. Otherwise
                            // it falls back to the channel's L name.
                            string portProp = (offset == 1 && Properties.Contains(PropRchName + (i + 1))) ? PropRchName + (i + 1) : prop;
                            LeftPorts[portIndex].Label.Text = Properties[portProp].Value + (offset == 0 ? AppxL : AppxR);
                            LeftPorts[portIndex].Label.StringTrimming = StringTrimming.EllipsisCharacter;
                            LeftPorts[portIndex].Label.AutoResizes = false;
                            LeftPorts[portIndex].Label.Width = halfBodyWidth;
                            LeftPorts[portIndex].Label.Alignment = GoObject.TopLeft;
                        }
                    }
                }

                // Only the first two right ports are labelled, from outName1 and outName2, and
                // only when they have a label.
                for (int i = 0; i < 2; ++i)
                {
                    string prop = RightPropNamePrefix + (i + 1);
                    if (Properties.Contains(prop) && RightPorts[i].Label != null)
                    {
                        RightPorts[i].Label.Text = Properties[prop].Value.ToString();
                        RightPorts[i].Label.StringTrimming = StringTrimming.EllipsisCharacter;
                        RightPorts[i].Label.AutoResizes = false;
                        RightPorts[i].Label.Width = halfBodyWidth;
                        RightPorts[i].Label.Alignment = GoObject.TopRight;
                    }
                }
            }

            UpdateSelectedPortIndicator();
        }

        protected override void UpdatePortLabelFromPropertyChange(CreatorProperty property)
        {
            if (IsMono)
            {
                base.UpdatePortLabelFromPropertyChange(property);
            }
            else
            {
                // Both the L and R name prefixes are nine characters long, so removing
                // LeftPropNamePrefix.Length leaves the channel number. For example, "inRchName2"
                // gives channel 2 and port (2-1)*2+1 = 3, which is labelled with the value plus "
                // (R)".
                if (property.Name.StartsWith(PropName) || property.Name.StartsWith(PropRchName))
                {
                    int groupIndex = int.Parse(property.Name.Remove(0, LeftPropNamePrefix.Length));

                    if (groupIndex >= 1 && groupIndex <= (LeftPorts.Count / 2))
                    {
                        int offset = property.Name.StartsWith(SSelector.PropName) ? 0 : 1;
                        int index = (groupIndex - 1) * 2 + offset;

                        LeftPorts[index].Label.Text = property.Value + (offset == 0 ? AppxL : AppxR);
                        // The tooltip shows the full label only when TrimLabel shortens it to fit
                        // half the body width. Otherwise the tooltip is empty.
                        string leftLabelTooltip = TrimLabel(LeftPorts[index].Label.Text, (int)(NodeInfo.BodyInfo.Size.Width / 2));
                        LeftPorts[index].Label.tooltipText = LeftPorts[index].Label.Text.Equals(leftLabelTooltip) ? string.Empty : LeftPorts[index].Label.Text;
                    }
                }
                else if (property.Name.StartsWith(RightPropNamePrefix))
                {
                    // Right label properties outName1 and outName2 map to right ports 0 and 1. Any
                    // other number is ignored.
                    int rightIndex = int.Parse(property.Name.Remove(0, RightPropNamePrefix.Length));

                    if (rightIndex >= 1 && rightIndex <= 2)
                    {
                        int index = rightIndex - 1;

                        RightPorts[index].Label.Text = property.Value.ToString();
                        string rightLabelTooltip = TrimLabel(RightPorts[index].Label.Text, (int)(NodeInfo.BodyInfo.Size.Width / 2));
                        RightPorts[index].Label.tooltipText = RightPorts[index].Label.Text.Equals(rightLabelTooltip) ? string.Empty : RightPorts[index].Label.Text;
                    }

                }

            }
        }

        private void UpdateSelectedPortIndicator()
        {
            // Bolds the label and sets the selected-input mark on the ports of the selected
            // channel. A SelectedIndex of 0 marks no port.
            int index = SelectedIndex;
            if (IsMono)
            {
                for (int i = 0; i < LeftPorts.Count; ++i)
                {
                    LeftPorts[i].Label.Bold = (index == i + 1);
                    LeftPorts[i].SelectedInput = (index == i + 1); //change the triangle of selected input  
                }
            }
            else
            {
                // In stereo both ports of a channel are marked. For example, SelectedIndex 2 marks
                // ports 2 and 3, since 2/2+1 and 3/2+1 both equal 2.
                for (int i = 0; i < LeftPorts.Count; ++i)
                {
                    LeftPorts[i].Label.Bold = (index == i / 2 + 1);
                    LeftPorts[i].SelectedInput = (index == i / 2 + 1);
                }

            }
        }

        #region ISoIPSelector Members

        CreatorProperty ISoIPSelector.GetNetListSelectorProp(NodeProperty selectorProperty, string propName)
        {
            return PropertyHelper.GetRemotePropertyLike(selectorProperty, propName);
        }

        object ISoIPSelector.DisplaySelection
        {
            get
            {
                // In mono this returns the port at SelectedIndex-1. In stereo it returns the
                // channel's L port at (SelectedIndex-1)*2.
                int portIndex = IsMono ? SelectedIndex - 1 : (SelectedIndex - 1) * 2;
                // An empty string is returned when nothing is selected or when the computed port
                // does not exist yet.
                if (1 <= SelectedIndex && LeftPorts.Count > portIndex)
                {
                    return LeftPorts[portIndex].Label.Text;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Writes the value to this node's property with the same name as the given one. A null
        /// property or a missing local property is ignored.
        /// </summary>
        private void SetPropLike(CreatorProperty prop, object value)
        {
            if (prop == null)
            {
                return;
            }

            CreatorProperty prop2 = GetProperty(prop.Name);
            if (prop2 == null)
            {
                return;
            }

            prop2.SetValue(value);

        }

        string ISoIPSelector.MakeCcxdNetListEntry(CreatorProperty prop, int controlCount)
        {
            return SerializeNetListHelper.SerializeNetListSelector(this, prop, controlCount);
        }

        IValueWatcher ISoIPSelector.MakeValueWatcher(CreatorPropertyCollection properties, NodeProperty sselectorProp, string attrName)
        {
            // The watcher receives a lookup of this node's local property by attribute name and
            // the remote property that matches the selector property.
            return new PropertyRemoteValueWatcher(properties, sselectorProp, (x) => PropertyHelper.TryGetLocalProp(this, x, attrName), PropertyHelper.GetRemotePropertyLike(sselectorProp, attrName));
        }

        int[] ISoIPSelector.SelectionIndicies
        {
            get
            {
                // Channels are numbered from 1, so 4 channels give {1, 2, 3, 4} and a count of 0
                // gives an empty array.
                return Enumerable.Range(1, ChannelCount).ToArray();
            }
        }

        void ISoIPSelector.SetSSelectorValue(NodeProperty selectorProperty, string attrName, object value)
        {
            // Finds the remote property that matches the attribute, then sets the local property
            // of the same name through SetPropLike.
            CreatorProperty p = ((ISoIPSelector)this).GetNetListSelectorProp(selectorProperty, attrName);
            SetPropLike(p, value);
        }

        #endregion

        #region Node sync size (when trigger/action is added without removing them later)

        /// <summary>
        /// Scale the node body's bounds to cover its ports entirely
        /// <br/>
        /// Before this, the logo label was implemented by setting "wrap label text=true" in CSDesigner.exe.config
        ///     <br/> but this will affect the appearance of other nodes, setting it to false solves them but requires manually triggering this
        ///     <br/> node resize whenever data insertion happens
        /// </summary>
        public void SyncSizeForcibly()
        {
            // Expands the frame by the first port's size on each side. For example, a 100x60 frame
            // at (10,10) with left and right ports 8 wide and top and bottom ports 6 high becomes
            // a 116x72 rectangle at (2,4).
            RectangleF bounds = GetFrameBounds();

            bounds.X -= GetLeftPort(0).Width;
            bounds.Y -= GetTopPort(0).Height;
            bounds.Width += GetLeftPort(0).Width + GetRightPort(0).Width;
            bounds.Height += GetTopPort(0).Height + GetBottomPort(0).Height;

            ChangeBoundsForcibly(bounds);
        }

        /// <summary>
        /// Appends " (L)" to the first right port label and " (R)" to the second one
        /// </summary>
        public void AddLabelSuffix(NodePort port)
        {
            // Leaves the port unchanged when it is null, not on the right side, or has an index
            // other than 0 or 1.
            if (port == null) return;

            // check right port
            if (port.PortAlign != PortAlign.RIGHT) return;

            // add suffix
            if (port.Index == 0 && !port.Label.Text.EndsWith(AppxL.Trim()))
            {
                port.Label.Text += AppxL;
            }
            else if (port.Index == 1 && !port.Label.Text.EndsWith(AppxR.Trim()))
            {
                port.Label.Text += AppxR;
            }
        }

        #endregion

        // The names the file converters use.
        public const string PROP_SOURCE_TYPE = PropSourceType;
        public const string PROP_CHANNEL_COUNT = PropChannelCount;
    }
}
