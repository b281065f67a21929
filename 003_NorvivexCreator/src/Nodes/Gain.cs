using System;
using System.Collections.Generic;
using System.Linq;

using Northwoods.Go;

using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes { 
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Northwoods.Go;

    using Norvivex.Creator.Config;
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.Properties;

    /// <summary>
    /// Gain block whose channel count tracks the left port count; every channel shares one level
    /// and one mute value, and only the label properties are per channel ("label1", "label2", ...).
    /// </summary>
    public class Gain : Norvivex.Creator.Nodes.VariableNode
    {
        public const String PropChannelLabel = "label";

        public const String PropChannelLevel = "level";

        public const String PropChannelMute = "mute";

        /// <summary>
        /// Throws if the mute property is missing or holds a non-bool, because the cast is unboxed
        /// without a check.
        /// </summary>
        public bool Muted {
            get {
                return (bool)this[PropChannelMute];
            }
        }

        public Gain()
        {
            LeftPropNamePrefix = PropChannelLabel;
            RightPropNamePrefix = PropChannelLabel;
        }

        /// <summary>
        /// Determines is the supplied node is compatible for grouping with the current node.
        /// </summary>
        /// <param name="otherNode"></param>
        /// <returns></returns>
        public override bool IsGroupCompatible(AbstractNode otherNode)
        {
            // Only nodes of exactly the same runtime type group together, so a subclass of Gain
            // never groups with a plain Gain.
            return this.GetType() == otherNode.GetType();
        }

        /// <summary>
        /// Catches property events to update the port colors when the mute changes
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">Event arguments, which include the original property & the proposed new value</param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // The base handler runs first, so a null argument or property only skips the port
            // recolouring here.
            if(args == null || args.Property == null) {
                return;
            }

            if(args.Property.Name.Equals(PropChannelMute)) {
                UpdatePortColors();
            }
        }

        /// <summary>
        /// Updates the port shape when node visibility changes. (or with new port counts)
        /// </summary>
        public override void UpdatePortShape()
        {
            UpdatePortColors();
        }

        /// <summary>
        /// Updates the port colors to mute color if muted
        /// </summary>
        private void UpdatePortColors()
        {
            // Only output ports are recoloured; every right port gets the same single mute state.
            for(int x = 0; x < NodeInfo.RightPortInfo.Count; x++) {
                ChangePortMute(Shared.PortAlign.RIGHT, x, Muted);
            }
        }

        /// <summary>
        /// Clones the property info for any new propertyies so the are not dependent
        /// on the original 1. ie changing the type of the channle 1
        /// </summary>
        /// <param name="nodePropertyInfoList"></param>
        /// <returns></returns>
        protected override CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            // When the port count differs from the template's original count, label properties for
            // the extra channels must be generated. For example, original 1 and current 4 adds
            // label2, label3 and label4.
            int origCount = this.NodeInfo.OriginalLeftCount;
            int endCount = this.NodeInfo.LeftPortInfo.Count;
            if(origCount != endCount) {
                // Throws if the template has no "label1" property, because First is used rather
                // than FirstOrDefault.
                CreatorPropertyInfo firstChannelInfo = nodePropertyInfoList.First(p => p.Name.Equals("label1"));
                List<CreatorPropertyInfo> propList = new List<CreatorPropertyInfo>(nodePropertyInfoList);

                for(int x = origCount + 1; x <= endCount; x++) {
                    // clone it and add it
                    CreatorPropertyInfo cloneProp = CloneChannelLabelPropertyInfo(firstChannelInfo, x);

                    propList.Add(cloneProp);
                }

                return base.MakeProperties(propList.ToArray());
            }

            return base.MakeProperties(nodePropertyInfoList);
        }

        /// <summary>
        /// For this type of node the label properties need to be cloned.
        ///  Gets input and output count from the forms and updates all necessary data.
        /// </summary>
        /// <param name="newLeft">The updated input count</param>
        /// <param name="newRight">The updated output count</param>
        public override void UpdatePortsAndProps(int newLeft, int newRight)
        {
            // These counts are read before the port infos are overwritten below, and the unchanged
            // case returns early so no form is closed and nothing is rebuilt.
            int oldLeft = NodeInfo.LeftPortInfo.Count;
            int oldRight = NodeInfo.RightPortInfo.Count;

            if (newLeft == oldLeft && newRight == oldRight)
            {
                return;
            }

            if (NodeForm != null)
            {
                // The open editor is closed because it was built for the old channel count.
                this.NodeForm.Close();
            }

            // Both calls compare against the current port count, so they must run before
            // LeftPortInfo.Count is assigned, or they would see no change at all.
            UpdatePropertyCount(newLeft, newRight);
            UpdateFirstChannel(newLeft);

            // Update port infos
            this.NodeInfo.LeftPortInfo.Count = newLeft;
            // The port infos are updated before the ports are rebuilt from them below.
            this.NodeInfo.RightPortInfo.Count = newRight;

            // Tell property editor to refresh visible properties from correct lists.
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();

            // Update Port Counts and Shapes
            this.UpdatePortCount();
            this.UpdatePortShape();
            this.UpdateChildObjectsBounds();
            ESP espDSP = OwnerDSP as ESP;
            // The default label map is not refreshed while label propagation is already running,
            // so an update does not re-enter a propagation in progress.
            if(espDSP != null && espDSP.LabelPropagationManager != null && !espDSP.LabelPropagationManager.IsPropagating) {
                espDSP.LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
        }

        /// <summary>
        /// Gets the correct clones and removes them until the count fits the new amount.
        /// </summary>
        /// <param name="newLeftCount">The channel count to use.</param>
        /// <param name="newRightCount">Useless for this node. We will call UpdatePortCount() automatically.</param>
        protected override void UpdatePropertyCount(int newLeftCount, int newRightCount)
        {
            // The count is only read after the base call, and it still holds the old left count
            // because the caller updates it later.
            base.UpdatePropertyCount(newLeftCount, newRightCount);

            int currLeftCount = this.NodeInfo.LeftPortInfo.Count;

            if(currLeftCount > newLeftCount) {
                for(int x = newLeftCount + 1; x <= currLeftCount; x++) {
                    // Shrinking removes label(newLeft+1) through label(old). For example, going
                    // from 4 to 2 removes label3 and label4.
                    Properties.Remove(GetProperty(PropChannelLabel + x));
                }
            } else if(currLeftCount < newLeftCount) {
                // adding
                CreatorProperty firstChannelProp = GetProperty(PropChannelLabel + "1");
                // New labels are cloned from label1; without it, growing silently adds nothing.
                if(firstChannelProp == null) {
                    return;
                }

                for(int x = currLeftCount + 1; x <= newLeftCount; x++) {
                    // A label that already exists is kept rather than duplicated, which covers a
                    // channel that was added earlier.
                    if(GetProperty(PropChannelLabel + x) == null) {
                        CreatorPropertyInfo channelLabelClone = CloneChannelLabelPropertyInfo(firstChannelProp.Info, x);

                        NodeProperty cloneCreat = NodeProperty.CreateInstance(this, channelLabelClone);
                        if(cloneCreat != null) {
                            AddClonedProperty(cloneCreat);
                            RebindPropertyEvents(cloneCreat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the first channel based on visibility preference, regardless of previous or next states.
        /// </summary>
        /// <param name="newLeftCount"></param>
        private void UpdateFirstChannel(int newLeftCount)
        {
            int currLeftCount = this.NodeInfo.LeftPortInfo.Count;

            if(GetProperty(PropChannelLabel + "1") == null) {
                return;
            }

            // When the preference keeps the single-channel label visible, it stays visible
            // whatever the count. Otherwise the label is hidden only when shrinking down to one
            // channel, and an unchanged count leaves it as it is.
            if(IDEForm.Instance.VisibleCurrSingleChannelLabel()) {
                SetVisibleForFirstChannel(true);
            } else if(currLeftCount < newLeftCount) {
                SetVisibleForFirstChannel(true);
            } else if(currLeftCount > newLeftCount) {
                if(newLeftCount == 1) {
                    SetVisibleForFirstChannel(false);
                } else {
                    SetVisibleForFirstChannel(true);
                }
            }
        }

        /// <summary>
        /// When initializing all we want to do is set the visibility.
        /// </summary>
        /// <param name="newLeftCount"></param>
        private void InitializeFirstChannel(int newLeftCount)
        {
            CreatorProperty firstProp = GetProperty(PropChannelLabel + "1");

            if(firstProp == null) {
                return;
            }

            if(IDEForm.Instance.VisibleCurrSingleChannelLabel()) {
                // A lone channel whose label still holds the default "1" takes the node's label
                // text instead.
                if(newLeftCount == 1 && firstProp.GetValueString().Equals("1")) {
                    firstProp.SetValue(LabelString);
                }
                SetVisibleForFirstChannel(true);
                return;
            }

            if(newLeftCount == 1) {
                if(firstProp.GetValueString().Equals("1")) {
                    firstProp.SetValue(LabelString);
                }
                SetVisibleForFirstChannel(false);
            } else {
                // Going back to several channels restores the default "1" if the label still
                // mirrors the node label, keeping the two states reversible.
                if(firstProp.GetValueString().Equals(LabelString)) {
                    firstProp.SetValue("1");
                }

                SetVisibleForFirstChannel(true);
            }
        }

        /// <summary>
        /// Sets the visibile for the first channel so when it toggles changes for all objects that need updating.
        /// </summary>
        /// <param name="visible"></param>
        private void SetVisibleForFirstChannel(bool visible)
        {
            CreatorProperty firstProp = GetProperty(PropChannelLabel + "1");
            if(firstProp != null) {
                firstProp.Browsable = visible;
            }

            // Indexing [0] assumes there is at least one port on each side.
            if(LeftPorts[0].Label != null) {
                LeftPorts[0].Label.Visible = visible;
            }

            if(RightPorts[0].Label != null) {
                RightPorts[0].Label.Visible = visible;
            }
        }

        /// <summary>
        /// Takes an existing channel label 1 info and clones it for a new channel
        /// </summary>
        /// <param name="propInfo">Original node info</param>
        /// <param name="channelNumber">The number of the new channel</param>
        /// <returns></returns>
        private static CreatorPropertyInfo CloneChannelLabelPropertyInfo(CreatorPropertyInfo propInfo, int channelNumber)
        {
            // The clone is renamed from label1 to labelN, then given its own display name and a
            // default value equal to its number. For example, channel 3 becomes "Channel 3 Label"
            // with the value "3".
            CreatorPropertyInfo info = propInfo.Clone(PropChannelLabel + "1", PropChannelLabel + channelNumber);

            info.DisplayName = String.Format("Channel {0} Label", channelNumber);
            info.Value = channelNumber.ToString();

            return info;
        }

        /// <summary>
        /// Updates the double channel label - removing it if there are not two channels.
        /// </summary>
        private new void UpdateLabels()
        {
            // A single-channel node drops every port label object; otherwise, if the labels are
            // missing, they are recreated from label1's value.
            if(LeftPorts.Count == 1) {
                System.Collections.IEnumerator port = GetEnumerator();
                while(port.MoveNext()) {
                    GoObject obj = port.Current as GoObject;
                    if(obj != null && obj is NodePortLabel) {
                        Remove(obj);
                    }
                }

                Remove(LeftPorts[0].Label);
                Remove(RightPorts[0].Label);

                LeftPorts[0].Label = null;
                RightPorts[0].Label = null;
            } else if(LeftPorts[0].Label == null) {
                // This throws if label1 does not exist.
                string text = GetProperty(PropChannelLabel + "1").Value.ToString();

                LeftPorts[0].Label = new NodePortLabel();
                RightPorts[0].Label = new NodePortLabel();

                LeftPorts[0].Label.Text = text;
                RightPorts[0].Label.Text = text;

                Add(LeftPorts[0].Label);
                Add(RightPorts[0].Label);

                InitializePortLabelsFromProperties();
            }

            this.Height = this.CalculateBodyHeight();
        }

        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            // Visibility is set from the port count at load time, after the base class has built
            // the ports.
            InitializeFirstChannel(LeftPorts.Count);
        }

        /// <summary>
        /// Asks the user for the new count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void AskForChannelCount(object sender, EventArgs args)
        {
            using(PortCountRequest form = new PortCountRequest(this.NodeInfo, true)) {
                if(form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    UpdatePortsAndProps(form.InputCount, form.OutputCount);
                }
            }
        }

        /// <summary>
        /// Creates the custom forms for the node
        /// </summary>
        /// <returns></returns>
        protected override AbstractForm CreateNodeForm()
        {
            return new GainForm(this);
        }

        /// <summary>
        /// Updates online status in GainForm.
        /// </summary>
        /// <param name="online"></param>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            if(NodeForm != null && !NodeForm.IsDisposed) {
                var gainForm = NodeForm as GainForm;
                if(gainForm != null) {
                    gainForm.UpdateInputModeControls();
                }
            }
        }

        /// <summary>
        /// Returns the name of the node for the netlist key value.
        /// </summary>
        public override string GetNetListNodeName()
        {
            return "GAIN";
        }

        /// <summary>
        /// Serializes all this nodes properties to a netlist array of (number and) {prop1, prop2, ....}
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            String key = GetNetListKey();

            String netListObject = GetNetListNodeName();
            // The channel count is written only when it is above 1. For example, 1 channel gives
            // GAIN{-95,0}, and 2 channels give GAIN{2}:{-95,0}.
            if(this.NodeInfo.LeftPortInfo.Count > 1) {
                netListObject += "{";
                netListObject += this.NodeInfo.LeftPortInfo.Count.ToString();
                netListObject += "}:";
            }

            netListObject += "{";

            netListObject = netListObject + SerializePropertyValueToNetList(FindProperty(properties, PropChannelLevel)) + ",";
            netListObject += SerializePropertyValueToNetList(FindProperty(properties, PropChannelMute));
            netListObject += "}";

            // The serialized text is immediately parsed back into the same properties, so the
            // stored values are normalized through the parser.
            DeserializeNetList(properties, netListObject);

            return key + "=" + netListObject;
        }

        /// <summary>
        ///  Extracts values from the property value array (e.g. {level, mute}) for this object
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="propValuesNetList"></param>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            // Limit property value extraction search to this nodes property array (below)
            //  [NodeKey={NodeType{instances}:{level, mute}:{prop3...}:...}]
            if(propValuesNetList == null) {
                return;
            }

            // Removes all characters BEFORE (not including) the first '{'.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            String[] propValues = propValuesNetList.Split(':');

            // takes out all of the {} that we don't need. Everything else is a value we want to keep => {2}:{-95,0,1}} => 2 : -95, 0, 1 
            for(int i = 0; i < propValues.Length; i++) {
                if(propValues[i].StartsWith("{")) {
                    propValues[i] = propValues[i].Remove(0, 1);
                }
                if(propValues[i].EndsWith("}")) {
                    propValues[i] = propValues[i].Remove(propValues[i].Length - 1, 1);
                }
            }

            CreatorProperty currProperty;

            // Because we don't know how it was serialized, we need to decide if the values that are originally serialized {{instanceCount} : {-95, 0, 2}}
            // were serialized as one behavior or many instances. This done with propValues (without the brackets) as always a string => (think 2 : -95, 0, 2)
            // SINGLE INSTANCE
            string[] behaviorArguments = propValues[0].Split(',');

            // Exactly two comma-separated fields in the first group means the form without a
            // count. Any other shape is read as an instance count, and int.Parse throws if it is
            // not numeric.
            if(behaviorArguments.Length == 2) {
                currProperty = FindProperty(properties, PropChannelLevel);
                currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[0]));

                currProperty = FindProperty(properties, PropChannelMute);
                currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[1]));
            } else {
                // MULTIPLE Instances                           
                int instances = int.Parse(propValues[0]);

                // The ports and labels are resized to match the count before the shared level and
                // mute values are applied.
                UpdatePortsAndProps(instances, instances);

                // now we deserialize the new property values
                // Since this is a  {2}:{-95,0} the {2} being the number of instances.
                behaviorArguments = propValues[1].Split(',');

                currProperty = FindProperty(properties, PropChannelLevel);

                currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[0]));

                currProperty = FindProperty(properties, PropChannelMute);
                currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[1]));
            }
        }

        // The names the file converters use for the channel properties.
        public const String PROP_LEVEL = PropChannelLevel;
        public const String PROP_MUTE = PropChannelMute;
    }
}
