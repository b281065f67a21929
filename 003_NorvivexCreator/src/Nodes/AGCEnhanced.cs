/*
 * Models an automatic gain control block with a variable number of channels, where the
 * controlCount property drives the rest of the node's state. A channel-count change comes from the
 * AskForChannelCount dialog or a property edit. For TypeNumber 0 nodes it is first checked against
 * a 32-channel total per DSP. OnPropertyValueChanged then grows the per-channel properties by
 * cloning the channel 1 set, or removes the highest-numbered sets, and shows or hides ports to
 * match. The netlist string holds a header group (count and type letter), a master gain group and
 * one thirteen-field group per channel, and DeserializeNetList reads that same layout back.
 * Opening the node registers it for level monitoring, and its editor is a WPF window owned by the
 * IDE form.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels.AGC;
using Norvivex.Creator.Nodes.SPModules.Views.AGC;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using AGCEnhancedView = Norvivex.Creator.Nodes.SPModules.Views.AGC.AGCEnhanced;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;

namespace Norvivex.Creator.Nodes
{
    public class AGCEnhanced : VariableNode
    {
        /// <summary>
        /// When true, OnBeforePropertyValueChange skips the per-DSP channel limit check for
        /// controlCount changes.
        /// </summary>
        public bool IsCopy;

        /// <summary>
        /// Per-channel properties are named by appending the channel number to one of these
        /// prefixes, so channel 3's cut rate is "cutRate3". The change handler and the netlist code
        /// rebuild these names the same way. "label" is matched both bare and as a prefix of
        /// "label1", "label2" and so on.
        /// </summary>
        public const string PROP_CHANNEL_LABEL = "label";
        public const string PROP_INPUT_METER = "inputMeter";
        public const string PROP_GAIN_METER = "gainMeter";
        public const string PROP_ACTIVITY_THRESHOLD = "activityThreshold";
        public const string PROP_TARGET_MIN = "targetMin";
        public const string PROP_TARGET_MAX = "targetMax";
        public const string PROP_CUT_RATE = "cutRate";
        public const string PROP_CUT_RANGE = "cutRange";
        public const string PROP_CUT_HOLD = "cutHold";
        public const string PROP_BOOST_RATE = "boostRate";
        public const string PROP_BOOST_RANGE = "boostRange";
        public const string PROP_BOOST_HOLD = "boostHold";
        public const string PROP_BYPASS = "bypass";
        public const string PROP_TRIGGER = "trigger";
        public const string PROP_SPEECH_MODE = "speechMode";
        public const string PROP_SNR_THRESHOLD = "snrThreshold";
        public const string PROP_SNR = "snr";
        /// <summary>
        /// The master total-gain properties and controlCount are single, unnumbered properties
        /// shared by all channels.
        /// </summary>
        public const string PROP_MASTER_GAIN_METER = "totalGainMeter";
        public const string PROP_MASTER_TOTAL_GAIN = "totalGainMax";
        public const string PROP_CONTROL_COUNT = "controlCount";
        /// <summary>
        /// Both port-label prefixes are "label", so left and right ports take their captions from
        /// the same per-channel label properties.
        /// </summary>
        public AGCEnhanced() : base()
        {
            LeftPropNamePrefix = PROP_CHANNEL_LABEL;
            RightPropNamePrefix = PROP_CHANNEL_LABEL;
            SkipTriggerActionTest = true;
            AllowAddToTimer = false;
            SupportsTreeForm = false;
            SupportsLogicHiding = false; 
        }

        /// <summary>
        /// Reads and writes the controlCount property. OnPropertyValueChanged's controlCount branch
        /// is where channel properties and ports are resized to match.
        /// </summary>
        public int ChannelCount
        {
            get
            {
                if (TryGetProperty(PROP_CONTROL_COUNT, out CreatorProperty prop))
                {
                    return Convert.ToInt32(prop.Value);
                }

                // A node without a controlCount property reports zero channels, so all ports are
                // hidden and the netlist loops write no channel groups.
                return 0;
            }
            set
            {
                // A write is silently dropped when the property does not exist.
                if (TryGetProperty(PROP_CONTROL_COUNT, out CreatorProperty prop))
                {
                    prop.Value = value;
                }
            }
        }

        /// <summary>
        /// Vetoes a controlCount change that would push this DSP over its channel total. The vetoed
        /// change is cancelled after the user sees the warning.
        /// </summary>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);

            // NewValue is unboxed straight to int, so this branch needs the pending value to be a
            // boxed int. Copies (IsCopy) bypass the limit.
            if (args.Property.Name.Equals(PROP_CONTROL_COUNT) && !IsCopy &&
              ExceedsChannelTotalLimit(this, (int)args.NewValue))
            {
                ShowLimitDialog();
                args.Cancel = true;
            }
        }
        /// <summary>
        /// Dispatches on the changed property's name. Channel-count changes rebuild the node, rate
        /// changes refresh the open editor, target changes keep min at or below max, and a bare
        /// label change refreshes the view model's device label.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args.Property.Name.Equals(PROP_CONTROL_COUNT))
            {
                // Close the node window if open since the control count is changing
                NodeGui?.Close();

                // OldValue is the count before the change. Together with the new count it decides
                // whether channel properties are added or removed.
                int previousChannelCount = Convert.ToInt32(args.OldValue);
                int newLeftChannels = Convert.ToInt32(args.NewValue);

                // Properties are created or removed before port visibility is recomputed, and the
                // grid is refreshed afterwards so it lists the new channel categories. OnResized
                // then reflects the new body height.
                UpdateChannelProperties(previousChannelCount, newLeftChannels);
                InitializePortVisibility();
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
                OnResized(EventArgs.Empty);
            }
            else if (args.Property.Name.StartsWith(PROP_CUT_RATE) && int.TryParse(args.Property.Name.Replace(PROP_CUT_RATE, string.Empty), out int index) &&
                TryGetProperty(PROP_CUT_RATE + index, out CreatorProperty rateProp) && NodeGui is AGCEnhancedView agc)
            {
                // For a name such as "cutRate3", removing the prefix leaves "3", and that index
                // selects the property and the view's rate control. Nothing happens when no editor
                // window is open.
                agc.UpdateRateUpDown(rateProp, index);
            }
            else if (args.Property.Name.StartsWith(PROP_BOOST_RATE) && int.TryParse(args.Property.Name.Replace(PROP_BOOST_RATE, string.Empty), out index) &&
                TryGetProperty(PROP_BOOST_RATE + index, out rateProp) && NodeGui is AGCEnhancedView agc2)
            {
                // Same index extraction for boost rates, for example "boostRate12" gives index 12.
                agc2.UpdateRateUpDown(rateProp, index);
            }
            else if (args.Property.Name.StartsWith(PROP_TARGET_MIN) && int.TryParse(args.Property.Name.Replace(PROP_TARGET_MIN, string.Empty), out index))
            {
                // Target min may not exceed the same channel's target max. With max 10 and a new
                // min of 12, the min is written back as 10 and the handler returns.
                double targetMax = (double)GetProperty(PROP_TARGET_MAX + index).Value;
                double targetMin = (double)args.NewValue;
                if (targetMin > targetMax)
                {
                    // Reassigns the property from the max value rather than cancelling the change.
                    args.Property.Value = GetProperty(PROP_TARGET_MAX + index).Value;
                    return;
                }
            }
            else if (args.Property.Name.StartsWith(PROP_TARGET_MAX) && int.TryParse(args.Property.Name.Replace(PROP_TARGET_MAX, string.Empty), out index))
            {
                // Mirror rule for target max: with min 5 and a new max of 3, the max is written
                // back as 5.
                double targetMing = (double)GetProperty(PROP_TARGET_MIN + index).Value;
                double targetMax = (double)args.NewValue;
                if (targetMax < targetMing)
                {
                    args.Property.Value = GetProperty(PROP_TARGET_MIN + index).Value;
                    return;
                }
            }
            else if (args.Property.Name.Equals(PROP_CHANNEL_LABEL))
            {
                // Only the bare "label" property matches here, not the numbered channel labels.
                // The view model is told to re-read its DeviceLabelString.
                if (NodeViewModel != null)
                {
                    NodeViewModel.NotifyPropertyChanged("DeviceLabelString");
                }
            }
        }

        /// <summary>
        /// Pasting is allowed only when the clipboard's copied parameter source is another
        /// AGCEnhanced node with the same channel count. The base result is not used.
        /// </summary>
        public override bool CanPasteParameter()
        {
            base.CanPasteParameter();
            if (IDEForm.Instance.EditClipboard.GetCopyParameterBase() is AGCEnhanced copyParam && copyParam.ChannelCount == ChannelCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds a channel-count rule on top of the base check. All AGCEnhanced nodes in the current
        /// selection must share one count before this node may join a group.
        /// </summary>
        public override bool CanAddToGroup(Group group)
        {
            bool result = base.CanAddToGroup(group);

            if (result == true)
            {
                // Selected objects of other types are ignored by OfType, so a selection without
                // AGCEnhanced nodes falls back to the base result.
                var monitors = IDEForm.Instance.CurrentView.Selection.OfType<AGCEnhanced>().ToArray();

                if (monitors.Length < 1) { return result; }

                AGCEnhanced firstSel = monitors[0];
                if (firstSel == null)
                {
                    return result;
                }
                // The first selected node's count is the reference. A selection with counts 4, 4
                // and 8 returns false at the third node.
                int selectionIntegrity = firstSel.ChannelCount;

                foreach (AGCEnhanced aGC in monitors)
                {
                    if (aGC.ChannelCount != selectionIntegrity)
                        return false;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns whether giving targetAgc addChannelCount channels would exceed 32 in total for
        /// its DSP. addChannelCount is the node's proposed full count, not an increment, since
        /// targetAgc itself is left out of the sum.
        /// </summary>
        public static bool ExceedsChannelTotalLimit(AGCEnhanced targetAgc, int addChannelCount)
        {
            // Only TypeNumber 0 nodes are limited, and only other TypeNumber 0 nodes on the same
            // OwnerDSP count toward the total. Any other type returns false.
            if(targetAgc.TypeNumber == 0)
            {
                int numOtherChannelsOnDsp = IDEForm.Instance.GetAbstractNodes<AGCEnhanced>().Where(agcEnhanced => agcEnhanced != targetAgc
                && agcEnhanced.OwnerDSP == targetAgc.OwnerDSP && agcEnhanced.TypeNumber == 0).ToList().Sum(agcEnhanced => agcEnhanced.ChannelCount);

                // With 20 channels on other nodes, a request of 12 gives 32 and passes, while 13
                // gives 33 and is refused.
                if (addChannelCount + numOtherChannelsOnDsp > 32)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Shared warning shown both by the property-change veto and by the count dialog loop.
        /// </summary>
        public static void ShowLimitDialog() =>
            MessageBox.Show("Total number of channels of \"enhanced with VAD\" is limited to 32 in this device. Reduce the number of channels.",
                                    "Caution",
                                    MessageBoxButtons.OK);

        /// <summary>
        /// Label-related nodes for this type come from RelatedNodes_Labels.
        /// </summary>
        protected override List<AbstractNode> GetRelatedNodes_Labels(GraphDoc graphDoc)
        {
            return RelatedNodes_Labels(graphDoc);
        }

        public List<AbstractNode> RelatedNodes_Labels(GraphDoc graphDoc)
        {
            // Gathers every AGC node and every AGCEnhanced node in graphDoc into one list, AGC
            // nodes first.
            return new[] { graphDoc.GetNodes(typeof(AGC)), graphDoc.GetNodes(typeof(AGCEnhanced)) }.SelectMany((IEnumerable<AbstractNode> x) => x).ToList();
        }

        /// <summary>
        /// Typed view over the base nodeViewModel field. The getter yields null when the field
        /// holds another view model type.
        /// </summary>
        public AGCEnhancedViewModel? NodeViewModel
        {
            get => nodeViewModel as AGCEnhancedViewModel;
            set => nodeViewModel = value;
        }
        /// <summary>
        /// Reuses an existing editor window. Otherwise it builds a new view model and WPF window
        /// bound to this node.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null) return NodeGui;

            NodeViewModel = new AGCEnhancedViewModel(this);
            AGCEnhancedView guiWindow = new(NodeViewModel);

            // Lets the base class react when the user closes the window.
            guiWindow.Closed += nodeGui_Closed;

            // Sets the IDE form's window handle as the Win32 owner of the WPF window, so it stays
            // tied to the main form.
            WindowInteropHelper interopHelper = new(guiWindow)
            {
                Owner = IDEForm.Instance.Handle
            };
            // Needed so keyboard input reaches a modeless WPF window opened from a Windows Forms
            // host.
            ElementHost.EnableModelessKeyboardInterop(guiWindow);
            return guiWindow;
        }

        /// <summary>
        /// Registers the node with level monitoring after the base open. NodeID must parse as an
        /// integer, or int.Parse throws.
        /// </summary>
        public override void Open()
        {
            base.Open();
            NetworkNode.AddLevelMonitorModule(int.Parse(NodeID));
        }

        /// <summary>
        /// Unregisters from level monitoring with the same integer NodeID used in Open.
        /// </summary>
        public override void Close()
        {
            base.Close();
            NetworkNode.RemoveLevelMonitorModule(int.Parse(NodeID));
        }
        /// <summary>
        /// Asks the user for a new channel count, enforces the DSP limit, confirms side effects,
        /// then applies the count as one undoable step.
        /// </summary>
        protected override void AskForChannelCount(object sender, EventArgs args)
        {
            // The dialog is seeded with the current count. The two location calls position its
            // label and spinner.
            PortCountRequest request = new(NodeInfo, true);
            request.InputCount = ChannelCount;
            request.SetLabelInputLocation(14, 32);
            request.SetSpinnerInputLocation(135, 28);

            // The dialog is shown again after each over-limit answer until the count fits or the
            // user cancels. Cancelling leaves the node unchanged.
            while (true)
            {
                if (request.ShowDialog() != DialogResult.OK)
                    return;
                if (!ExceedsChannelTotalLimit(this, request.InputCount))
                    break;
                ShowLimitDialog();
            }
            
            // A node that belongs to a parameter set, group or timer needs explicit confirmation,
            // because a count change removes it from those.
            if (IDEForm.Instance.IsNodeInParameterSet(this) || IDEForm.Instance.IsNodeInGroup(this) || IDEForm.Instance.IsNodeInTimer(this))
            {
                if (MessageBox.Show("Changing the channel count will remove this block from parameter sets, groups, and timers. Would you like to continue?", "Confirm Change", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            // Keeps the request's output count equal to the input count, since each channel has
            // one input and one output port.
            request.OutputCount = request.InputCount;

            // The count change and everything OnPropertyValueChanged does for it fall inside one
            // undo transaction named "Change Channel Count".
            IDEForm.Instance.ProjectView.GraphDoc.UndoManager.StartTransaction();
            ChannelCount = request.InputCount;
            if (IDEForm.Instance.ProjectView.GraphDoc.UndoManager != null)
            {
                IDEForm.Instance.ProjectView.GraphDoc.UndoManager.FinishTransaction("Change Channel Count");
            }
        }

        /// <summary>
        /// Shows the first ChannelCount ports on each side and hides the rest, then resizes the
        /// node body. Undo recording is turned off while this runs.
        /// </summary>
        public void InitializePortVisibility()
        {
            // Port and label visibility changes are not recorded as undo steps.
            if (Document != null)
            {
                Document.SkipsUndoManager = true;
            }
            if (LeftPorts == null || RightPorts == null)
                return;

            for (int i = 0; i < LeftPorts.Count; i++)
            {
                // Port index i is zero-based, so with ChannelCount 3 ports 0, 1 and 2 are shown
                // and port 3 onward is hidden.
                bool visible = i < ChannelCount;

                NodePort port = LeftPorts[i];
                NodePortLabel label = LeftPorts[i].Label;
                
                port.Visible = visible;
                port.Printable = visible;
                label.Visible = visible;
                label.Printable = visible;

                // Hidden ports lose their links, so no wire stays attached to a channel that no
                // longer exists.
                if (!visible)
                    port.ClearLinks();
            }

            // Same rule for the output side.
            for (int i = 0; i < RightPorts.Count; i++)
            {
                bool visible = i < ChannelCount;

                NodePort port = RightPorts[i];
                NodePortLabel label = RightPorts[i].Label;
                
                port.Visible = visible;
                port.Printable = visible;
                label.Visible = visible;
                label.Printable = visible;

                if (!visible)
                    port.ClearLinks();
            }

            // Port bounds are updated before the height is recalculated from them.
            UpdatePortObjectsBounds();
            Height = CalculateBodyHeight();
            if (Document != null)
            {
                Document.SkipsUndoManager = false;
            }
        }

        /// <summary>
        /// Brings the per-channel property sets in line with the new count. Growing clones the
        /// channel 1 templates; shrinking removes sets from the top down; an equal count changes no
        /// properties.
        /// </summary>
        private void UpdateChannelProperties(int previousChannelCount, int newLeftChannels)
        {
            if (newLeftChannels > previousChannelCount)
            {
                // Channel 1's properties serve as templates for every new channel, so they must
                // exist whenever the count grows.
                string baseLabelPropName = PROP_CHANNEL_LABEL + "1";
                CreatorProperty? channelLabelPropInfo = GetProperty(baseLabelPropName);
                string baseInputMeterPropName = PROP_INPUT_METER + "1";
                CreatorProperty? inputMeterPropInfo = GetProperty(baseInputMeterPropName);
                string baseGainMeterPropName = PROP_GAIN_METER + "1";
                CreatorProperty? gainMeterPropInfo = GetProperty(baseGainMeterPropName);
                string baseActivityThresholdPropName = PROP_ACTIVITY_THRESHOLD + "1";
                CreatorProperty? activityThresholdPropInfo = GetProperty(baseActivityThresholdPropName);
                string baseTargetPropMinName = PROP_TARGET_MIN + "1";
                CreatorProperty? targetMinPropInfo = GetProperty(baseTargetPropMinName);
                string baseTargetPropMaxName = PROP_TARGET_MAX + "1";
                CreatorProperty? targetMaxPropInfo = GetProperty(baseTargetPropMaxName);
                string baseCutRatePropName = PROP_CUT_RATE + "1";
                CreatorProperty? cutRatePropInfo = GetProperty(baseCutRatePropName);
                string baseCutRangePropName = PROP_CUT_RANGE + "1";
                CreatorProperty? cutRangePropInfo = GetProperty(baseCutRangePropName);
                string baseCutHoldPropName = PROP_CUT_HOLD + "1";
                CreatorProperty? cutHoldPropInfo = GetProperty(baseCutHoldPropName);
                string baseBoostRatePropName = PROP_BOOST_RATE + "1";
                CreatorProperty? boostRatePropInfo = GetProperty(baseBoostRatePropName);
                string baseBoostRangePropName = PROP_BOOST_RANGE + "1";
                CreatorProperty? boostRangePropInfo = GetProperty(baseBoostRangePropName);
                string baseBoostHoldPropName = PROP_BOOST_HOLD + "1";
                CreatorProperty? boostHoldPropInfo = GetProperty(baseBoostHoldPropName);
                string baseBoostBypassName = PROP_BYPASS + "1";
                CreatorProperty? boostBypassPropInfo = GetProperty(baseBoostBypassName);
                string baseTriggerPropName = PROP_TRIGGER + "1";
                CreatorProperty? triggerPropInfo = GetProperty(baseTriggerPropName);
                string baseSpeechModePropName = PROP_SPEECH_MODE + "1";
                CreatorProperty? speechModePropInfo = GetProperty(baseSpeechModePropName);
                string baseSnrThresholdPropName = PROP_SNR_THRESHOLD + "1";
                CreatorProperty? snrThresholdPropInfo = GetProperty(baseSnrThresholdPropName);
                string baseSnrPropName = PROP_SNR + "1";
                CreatorProperty? snrPropInfo = GetProperty(baseSnrPropName);

                // The loop runs from channel 1 but only creates missing names. Growing from 2 to 4
                // channels creates only channels 3 and 4.
                for (int channelNumber = 1; channelNumber <= newLeftChannels; channelNumber++)
                {
                    string labelPropName = PROP_CHANNEL_LABEL + channelNumber;
                    // Each property kind follows the same steps: clone the template info under the
                    // new name, set its display name and "Channel n" category, create the
                    // property, add it and hook its events.
                    if (GetProperty(labelPropName) == null)
                    {
                        // Channel labels go through CloneChannelLabelPropertyInfo, which also
                        // gives the new label a default value.
                        CreatorPropertyInfo newChannelLabelPropInfo = CloneChannelLabelPropertyInfo(channelLabelPropInfo.Info, channelNumber);
                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newChannelLabelPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                            // Port labels are re-read after each new label property, so the new
                            // port shows its caption.
                            InitializePortLabelsFromProperties();
                        }
                    }

                    labelPropName = PROP_INPUT_METER + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        // The meter clones set no NetListIndex1, unlike the parameter properties
                        // below.
                        CreatorPropertyInfo newPropInfo = inputMeterPropInfo.Info.Clone(baseInputMeterPropName, labelPropName);
                        newPropInfo.DisplayName = "Input Meter " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }
                    
                    labelPropName = PROP_GAIN_METER + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = gainMeterPropInfo.Info.Clone(baseGainMeterPropName, labelPropName);
                        newPropInfo.DisplayName = "Gain Meter " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_ACTIVITY_THRESHOLD + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = activityThresholdPropInfo.Info.Clone(baseActivityThresholdPropName, labelPropName);
                        newPropInfo.DisplayName = "Activity Threshold " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        // NetListIndex1 carries the channel number into the single-property
                        // netlist string built by SerializeNetList(property, val).
                        newPropInfo.NetListIndex1 = channelNumber.ToString();
                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }


                    labelPropName = PROP_TARGET_MIN + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = targetMinPropInfo.Info.Clone(baseTargetPropMinName, labelPropName);
                        newPropInfo.DisplayName = "Target Min " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();
                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_TARGET_MAX + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = targetMaxPropInfo.Info.Clone(baseTargetPropMaxName, labelPropName);
                        newPropInfo.DisplayName = "Target Max " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();
                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_CUT_RATE + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = cutRatePropInfo.Info.Clone(baseCutRatePropName, labelPropName);
                        newPropInfo.DisplayName = "Cut Rate " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_CUT_RANGE + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = cutRangePropInfo.Info.Clone(baseCutRangePropName, labelPropName);
                        newPropInfo.DisplayName = "Cut Range " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_CUT_HOLD + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = cutHoldPropInfo.Info.Clone(baseCutHoldPropName, labelPropName);
                        newPropInfo.DisplayName = "Cut Hold " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_BOOST_RATE + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = boostRatePropInfo.Info.Clone(baseBoostRatePropName, labelPropName);
                        newPropInfo.DisplayName = "Boost Rate " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_BOOST_RANGE + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = boostRangePropInfo.Info.Clone(baseBoostRangePropName, labelPropName);
                        newPropInfo.DisplayName = "Boost Range " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_BOOST_HOLD + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = boostHoldPropInfo.Info.Clone(baseBoostHoldPropName, labelPropName);
                        newPropInfo.DisplayName = "Boost Hold " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_BYPASS + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = boostBypassPropInfo.Info.Clone(baseBoostBypassName, labelPropName);
                        newPropInfo.DisplayName = "Bypass " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_TRIGGER + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = triggerPropInfo.Info.Clone(baseTriggerPropName, labelPropName);
                        newPropInfo.DisplayName = "Trigger " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_SPEECH_MODE + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = speechModePropInfo.Info.Clone(baseSpeechModePropName, labelPropName);
                        newPropInfo.DisplayName = "Speech Mode " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_SNR_THRESHOLD + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        CreatorPropertyInfo newPropInfo = snrThresholdPropInfo.Info.Clone(baseSnrThresholdPropName, labelPropName);
                        newPropInfo.DisplayName = "SNR Threshold " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;
                        newPropInfo.NetListIndex1 = channelNumber.ToString();

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    labelPropName = PROP_SNR + channelNumber;
                    if (GetProperty(labelPropName) == null)
                    {
                        // SNR clones take a display name and category but no NetListIndex1.
                        CreatorPropertyInfo newPropInfo = snrPropInfo.Info.Clone(baseSnrPropName, labelPropName);
                        newPropInfo.DisplayName = "SNR " + channelNumber;
                        newPropInfo.Category = "Channel " + channelNumber;

                        CreatorProperty? newProp = NodeProperty.CreateInstance(this, newPropInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }
                }
            }
            else if (newLeftChannels < previousChannelCount)
            {
                // Removes the highest channels first. Shrinking from 4 to 2 removes channel 4's
                // set and then channel 3's.
                for (int channelNumber = previousChannelCount; channelNumber > newLeftChannels; channelNumber--)
                {
                    Properties.Remove(GetProperty(PROP_CHANNEL_LABEL + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_INPUT_METER + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_GAIN_METER + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_ACTIVITY_THRESHOLD + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_TARGET_MIN + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_TARGET_MAX + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_CUT_RATE + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_CUT_RANGE + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_CUT_HOLD + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_BOOST_RATE + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_BOOST_RANGE + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_BOOST_HOLD + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_BYPASS + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_TRIGGER + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_SPEECH_MODE + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_SNR_THRESHOLD + channelNumber)!);
                    Properties.Remove(GetProperty(PROP_SNR + channelNumber)!);
                }            
            }

            // Update the default label map to reflect the change in the number of channels on the DSP
            if (OwnerDSP is ESP esp && esp.LabelPropagationManager is not null && !esp.LabelPropagationManager.IsPropagating)
            {
                // Refreshes the DSP's default label map after any count change. It is skipped
                // while the manager is already propagating labels, so this update does not start
                // inside an ongoing propagation.
                esp.LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
        }

        /// <summary>
        /// Builds label info for a channel from channel 1's. For channel 3 this gives name
        /// "label3", category "Channel 3", display name "Channel 3 Label" and default value "3".
        /// </summary>
        private static CreatorPropertyInfo CloneChannelLabelPropertyInfo(CreatorPropertyInfo channelLabelPropInfo, int channelNumber)
        {
            CreatorPropertyInfo newChannelLabelPropInfo = channelLabelPropInfo.Clone(PROP_CHANNEL_LABEL + "1", PROP_CHANNEL_LABEL + channelNumber);
            newChannelLabelPropInfo.Category = "Channel " + channelNumber;
            newChannelLabelPropInfo.DisplayName = string.Format("Channel {0} Label", channelNumber);
            newChannelLabelPropInfo.Value = channelNumber.ToString();

            return newChannelLabelPropInfo;
        }

        /// <summary>
        /// Name token that opens this node's netlist value and precedes the header group.
        /// </summary>
        public override string GetNetListNodeName()
        {
            return "AGCEnhanced";
        }

        /// <summary>
        /// Builds "key=AGCEnhanced{count,O|F}:{totalGainMax}:{ch1}:{ch2}..." with thirteen
        /// comma-separated fields per channel. Two channels give four colon-separated groups.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string netListKey = GetNetListKey();
            string netList = GetNetListNodeName();
            netList += "{";
            // The header holds the channel count and a type letter: "O" for TypeNumber 0, the type
            // counted by the 32-channel limit, and "F" otherwise.
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_CONTROL_COUNT))+",";
            netList += TypeNumber == 0 ? "O" : "F";
            netList += "}";
            netList += ":{";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_MASTER_TOTAL_GAIN));
            netList += "}";

            // Channel groups are written in channel order, and the field order here must match the
            // order DeserializeNetList reads them in.
            for (int channel = 1; channel <= ChannelCount; channel++)
            {
                netList += ":{";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_ACTIVITY_THRESHOLD + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_TARGET_MIN + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_TARGET_MAX + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_CUT_RATE + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_CUT_RANGE + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_CUT_HOLD + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_BOOST_RATE + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_BOOST_RANGE + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_BOOST_HOLD + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_TRIGGER + channel)) + ",";
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_SPEECH_MODE + channel)) + ",";
                // The thirteenth field ends the group. The meters, labels and SNR are not written.
                netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_SNR_THRESHOLD + channel));
                netList += "}";
            }

            // Parses the string just built back into the same collection, so each property takes
            // the value of its serialized form before the key is returned.
            DeserializeNetList(properties, netList);
            return netListKey + "=" + netList;
        }

        /// <summary>
        /// Builds the netlist string for a single property: the parameterless netlist prefix, then
        /// "&gt;index1", "&gt;index2" and "=value" when each is present. A property with no indexes
        /// yields an empty string.
        /// </summary>
        public override string SerializeNetList(CreatorProperty? property, object val)
        {
            if (property == null) return "";
            if (property.NetListIndex1 == null && property.NetListIndex2 == null) return "";
            string netList = SerializeNetList();

            // Matches numbered per-channel parameter names, such as "cutRate2" but not "cutRate",
            // plus totalGainMax.
            if (Regex.IsMatch(property.Name, @"^activityThreshold[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^targetMin[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^targetMax[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^cutRate[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^cutRange[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^cutHold[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^boostRate[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^boostRange[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^boostHold[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^bypass[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^trigger[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^speechMode[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^snrThreshold[0-9]+$") ||
                property.Name.Equals(PROP_MASTER_TOTAL_GAIN)
               
                )
            {
                // For cutRate2 with NetListIndex1 "2" and a value, the suffix is ">2=" followed by
                // the serialized value.
                if (property.NetListIndex1 != null)
                {
                    netList += ">" + property.NetListIndex1;
                }
                if (property.NetListIndex2 != null)
                {
                    netList += ">" + property.NetListIndex2;
                }
                if(val != null)
                {
                    netList += "=" + SerializePropertyValueToNetList(property, val);
                }
            }
            else
            {
                // Properties outside the matched names get the same index and value suffix.
                if (property.NetListIndex1 != null)
                {
                    netList += ">" + property.NetListIndex1;
                }
                if (property.NetListIndex2 != null)
                {
                    netList += ">" + property.NetListIndex2;
                }
                if(val != null)
                {
                    netList += "=" + SerializePropertyValueToNetList(property, val);
                }
            }
            return netList;
        }

        /// <summary>
        /// Turns one property value into its netlist token. Detector types become letters, trigger
        /// properties always become "M" whatever their value, and everything else uses the base
        /// conversion.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty? property, object val)
        {
            if (property == null) return "";
            string name = property.Name;
            string result;
            if (val is DetectorTypeMono)
            {
                result = DetectorTypeMonoToNetListString((DetectorTypeMono)val);
            }
            else if (val is DetectorTypeStereo)
            {
                result = DetectorTypeStereoToNetListString((DetectorTypeStereo)val);
            }
            else if (name.StartsWith(PROP_TRIGGER))
            {
                result = "M";
            }
            else
            {
                result = base.SerializePropertyValueToNetList(property, val);
            }

            return result;
        }

        /// <summary>
        /// Reads the layout SerializeNetList writes. Text before the first "{" is dropped, the rest
        /// is split on ':', and outer braces are stripped from each group.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) { return; }

            // Removes the node name, so "AGCEnhanced{2,O}:{g}:{...}:{...}" becomes
            // "{2,O}:{g}:{...}:{...}".
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string[] vals = propValuesNetList.Split(':');

            // A count mismatch is only written to the console. Parsing then continues using
            // ChannelCount channels.
            if (vals.Length != ChannelCount + 2)
            {
                Console.WriteLine("Mismatch channel count in Enhanced AGC NetList");
            }
            // After this loop, "{2,O}" becomes "2,O" and each channel group becomes its bare
            // comma-separated fields.
            for (int i = 0; i < vals.Length; i++)
            {
                if (vals[i].StartsWith("{"))
                    vals[i] = vals[i].Remove(0,1);
                if (vals[i].EndsWith("}"))
                    vals[i] = vals[i].Remove(vals[i].Length-1, 1);
            }
            int valsIndex = 0;
            string[] fields = vals[valsIndex].Split(',');
            CreatorProperty prop = FindProperty(properties, PROP_CONTROL_COUNT);
            // Only the first header field, the count, is read back. The type letter is ignored.
            prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[0]));
            valsIndex++;
            fields = vals[valsIndex].Split(',');
            // The second group's first field is the master total gain.
            prop = FindProperty(properties, PROP_MASTER_TOTAL_GAIN);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[0]));

            // Channel n's fields are at vals[1 + n], since vals[0] is the header and vals[1] the
            // master gain group.
            for (int channel = 1; channel <= ChannelCount; channel++)
            {
                int fieldsIndex = 0;
                // Fields are read by position in the same thirteen-field order SerializeNetList
                // writes.
                fields = vals[valsIndex + channel].Split(',');
                prop = FindProperty(properties, PROP_ACTIVITY_THRESHOLD + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_TARGET_MIN + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_TARGET_MAX + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_CUT_RATE + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_CUT_RANGE + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_CUT_HOLD + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_BOOST_RATE + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_BOOST_RANGE + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_BOOST_HOLD + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_BYPASS + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_TRIGGER + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_SPEECH_MODE + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
                prop = FindProperty(properties, PROP_SNR_THRESHOLD + channel);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, fields[fieldsIndex]));
                fieldsIndex++;
            }
        }

        /// <summary>
        /// Reverse of SerializePropertyValueToNetList. A null property or null text gives null.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty? property, string netListVal)
        {
            if (property == null || netListVal == null) return null;
            object val = null;
            var name = property.Name;
            if (property.PropertyType == typeof(DetectorTypeMono))
            {
                // Bad detector text is logged rather than thrown, leaving the result null.
                try
                {
                    val = DeserializeDetectorTypeMonoFromNetListString(netListVal);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else if (property.PropertyType == typeof(DetectorTypeStereo))
            {
                try
                {
                    val = DeserializeDetectorTypeStereoFromNetListString(netListVal);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else if (name.StartsWith(PROP_TRIGGER))
            {
                // The only accepted trigger token is "M", which maps to 0. Any other text throws,
                // since this branch has no catch.
                if (netListVal == "M")
                {
                    return 0;
                }
                else 
                {
                    throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }
            else
            {
                // Other property types use the base parser.
                val = base.DeserializePropertyValueFromNetList(property, netListVal);
            }

            return val;
        }
        /// <summary>
        /// The mono detector has a single token: "L" maps to Input, and anything else throws.
        /// </summary>
        private static DetectorTypeMono DeserializeDetectorTypeMonoFromNetListString(string netListVal)
        {
            if (netListVal == "L")
            {
                return DetectorTypeMono.Input;
            }

            throw new Exception("Deserialize error: " + netListVal);
        }
        /// <summary>
        /// Stereo detector tokens: "L" Left, "R" Right, "M" Mix. Any other text throws.
        /// </summary>
        private static DetectorTypeStereo DeserializeDetectorTypeStereoFromNetListString(string netListVal)
        {
            return netListVal switch
            {
                "L" => DetectorTypeStereo.Left,
                "R" => DetectorTypeStereo.Right,
                "M" => DetectorTypeStereo.Mix,
                _ => throw new Exception("Deserialize error: " + netListVal)
            };
        }
        /// <summary>
        /// Only Input has a token here. Other values produce an empty string.
        /// </summary>
        private static string DetectorTypeMonoToNetListString(DetectorTypeMono type)
        {
            if (type == DetectorTypeMono.Input)
            {
                return "L";
            }
            return "";
        }
        /// <summary>
        /// Inverse of the stereo parser. Values outside the three named ones produce an empty
        /// string.
        /// </summary>
        private static string DetectorTypeStereoToNetListString(DetectorTypeStereo type)
        {
            return type switch
            {
                DetectorTypeStereo.Left => "L",
                DetectorTypeStereo.Right => "R",
                DetectorTypeStereo.Mix => "M",
                _ => "",
            };
        }
    }
}
