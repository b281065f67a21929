/*
 * Gives logic modules their shared behaviour on the node graph: trigger outputs on the bottom
 * ports and action inputs on the top ports. Each trigger and action is backed by indexed
 * properties that are cloned from the index-1 template when a count grows and removed when it
 * shrinks. OnPropertyValueChanged evaluates triggers into TriggerStates, lights port indicators,
 * notifies linked recall and route nodes and, while offline, replays snapshot and discrete links.
 * Wiring logic ports becomes remote links on the digital, ON and OFF trigger properties, and the
 * netlist serializer walks those links to emit trigger, action and link-table text.
 * InitializeSubNode must run first, because it allocates TriggerStates.
 */
using System.Drawing;
using Northwoods.Go;

using Norvivex.Creator.Config;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes.Logic.Gates;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;
using IDE.Menus;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using MenuItem = System.Windows.Forms.MenuItem;
using Timer = System.Windows.Forms.Timer;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.Timers;
using Norvivex.Creator.General.ProjectFile;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes.Logic
{
    /// <summary>
    /// The base logic module type, has a number of input triggers that do out actions
    /// Each type of logic module implements GetTriggerProperty, GetActionProperty,
    /// SetTriggerState, EvaluteTrigger, and the Initialize sub method.
    /// BouncingCTLNode is a good example of a simple logic node
    /// Also note that most child classes of LogicModuleNode may want to override PropertyChangeClonedHandler
    /// </summary>
    public abstract class LogicModuleNode : RoutableLogicNode
    {
        /// <summary>
        /// Reports the same flag that gates the Open Programming Window menu item. That flag turns
        /// false when the owner DSP is found not to be an Inferno device, either in
        /// InitializeSubNode or when the owner changes.
        /// </summary>
        public bool HasProgrammingWindow()
        {
            return this.SupportsTreeForm;
        }

        /// <summary>
        /// The property-name prefixes below are joined with a 1-based index, so trigger 3's pulse
        /// property is triggerPulse3. Pulse properties get ForceUpdate. A change to one sets the
        /// matching trigger state and sends a pulse command.
        /// </summary>
        public const string PropTriggerPulse = "triggerPulse";

        /// <summary>
        /// Prefix of the per-trigger override flag. An override only forces a trigger on when that
        /// trigger watches a metering value, as InitializePortActivity and the override branch of
        /// OnPropertyValueChanged check.
        /// </summary>
        public const string PropTriggerOverride = "triggerOverride";

        /// <summary>
        /// Name of the property holding the number of top action ports. The trigger count lives
        /// under controlCount below, not under a trigger-named property.
        /// </summary>
        public const string PropActionCount = "actionCount";
        /// <summary>
        /// Per-action label and state prefixes. Each actionState, actionProperty, actionLabel and
        /// actionPortLabel entry is removed and cloned together with the other three.
        /// </summary>
        public const string PropActionLabel = "actionLabel";
        public const string PropActionState = "actionState";

        /// <summary>
        /// Prefix of the per-trigger discrete control. Only names of this prefix plus digits become
        /// TriggerControlProperty objects in MakeProperty. CreateTreeNode skips every property
        /// whose name merely contains this text.
        /// </summary>
        public const string PropDigital = "digital";

        /// <summary>
        /// Holds a TriggerCondition stored as an integer. GetTriggerCondition reads a missing
        /// property as EqualTo.
        /// </summary>
        public const string PropTriggerCondition = "triggerCondition";
        /// <summary>
        /// The increment sets the hysteresis band that EvaluateTrigger and the OFF-side netlist
        /// threshold use for Above and Below conditions.
        /// </summary>
        public const string PropTriggerCount = "controlCount";
        public const string PropTriggerIncrement = "triggerIncrement";
        /// <summary>
        /// Trigger labels are therefore named label1, label2 and so on. MakeProperty compares a
        /// property name against this bare constant.
        /// </summary>
        public const string PropTriggerLabel = "label";
        // label for AED, VF and simpleDCF
        
        public const string PropActionProperty = "actionProperty";
        /// <summary>
        /// Port-label properties supply the text beside each logic port. An empty or missing value
        /// makes the port show its 1-based number.
        /// </summary>
        public const string PropTriggerPortLabel = "triggerPortLabel";
        public const string PropActionPortLabel = "actionPortLabel";

        /// <summary>
        /// There is one threshold property per value type. EvaluateTrigger and the netlist code
        /// pick the one that matches the watched property's type.
        /// </summary>
        public const string PropTriggerThresholdBool = "triggerThresholdBoolean";
        public const string PropTriggerThresholdDouble = "triggerThresholdDouble";
        public const string PropTriggerThresholdInt = "triggerThresholdInteger";

        /// <summary>
        /// Band used for double EqualTo and NotEqualTo. With threshold 5.0, a value of 5.005 counts
        /// as equal and 5.02 as not equal. A difference of exactly 0.01 satisfies neither
        /// condition.
        /// </summary>
        private const double DoubleComparisonTolerance = 0.01;

        /// <summary>
        /// Prefixes used in cloned display names and tooltips. With the defaults, action 3 is shown
        /// as Input 3 and a metering trigger 2 tooltip reads Metering 2. Subclasses can reassign
        /// them before counts change.
        /// </summary>
        protected string ActionPropertyPrefix = "Input";
        protected string MeteringLabelString = "Metering";
        /// <summary>
        /// Milliseconds the offline pulse timer waits before PulseTimer_Tick clears the trigger
        /// state.
        /// </summary>
        public const int PulseDuration = 200;

        /// <summary>
        /// Set only around the parameter-set swap in PsetRecallNode_ParamsetIndexChanged. It stops
        /// the removal handler from deleting the very wire that is being rebound.
        /// </summary>
        private bool _bypassWireRemoval = false;

        /// <summary>
        /// Both flags start true and are cleared for non-Inferno owners. RefreshLogicPortVisibility
        /// treats a cleared SupportsLogicHiding as hidden logic ports. The context menu omits the
        /// item of each cleared flag.
        /// </summary>
        protected bool SupportsLogicHiding      = true;
        protected bool SupportsTreeForm         = true;

        /// <summary>
        /// Backing field for LogicVisible. Only the property setter writes it.
        /// </summary>
        private bool _logicVisible;

        /// <summary>
        /// Prefix for trigger display names, for example Logic Active ON 2 or Logic Trigger State 2
        /// with the default value.
        /// </summary>
        protected string TriggerPropertyPrefix  = "Logic";

        /// <summary>
        /// Raised after the logic ports have been refreshed for a LogicVisible value. Nothing is
        /// raised while a project is being deserialized.
        /// </summary>
        public event EventHandler<LogicVisibilityChangedEventArgs> LogicVisibilityChanged;


        /// <summary>
        /// Holds at most one programming window per node. TreeForm_Closed sets it back to null so
        /// that OpenLogicTree builds a fresh form next time.
        /// </summary>
        private LogicTreeForm _treeForm;

        /// <summary>
        /// Forwarded after this class has handled a remote property being added to or removed from
        /// one of the subscribed trigger properties.
        /// </summary>
        protected RemotePropertyEventHandler RemotePropertyAdded;
        protected RemotePropertyEventHandler RemotePropertyRemoved;

        /// <summary>
        /// Set to true on both nodes for the duration of an action-to-trigger link call made while
        /// wiring, then set back to false. Nothing in this class reads it.
        /// </summary>
        public bool SettingTriggers;

        #region Events

        /// <summary>
        /// Raised through OnTriggerStateChanged only when SetTriggerState stores a state that
        /// differs from the previous one. The arguments carry the 1-based trigger index.
        /// </summary>
        public event EventHandler<TriggerStateChangedEventArgs> TriggerStateChanged;

        #endregion

        /// <summary>
        /// Subscribes at construction, before any owner is set, so that every later owner change
        /// can switch off logic hiding and the programming window for non-Inferno DSPs.
        /// </summary>
        protected LogicModuleNode()
        {
            OwnerDspChanged += LogicModuleNode_OwnerDspChanged;
        }

        #region Properties

        /// <summary>
        /// The setter raises the change every time, even when the value is the same, so assigning
        /// the current value still refreshes the ports.
        /// </summary>
        public virtual bool LogicVisible
        {
            get => _logicVisible;
            set 
            {
                _logicVisible = value;

                RaiseLogicVisibilityChanged();
            }
        }

        /// <summary>
        /// During deserialization this returns without refreshing ports or raising the event.
        /// PostLoadSetup refreshes port visibility once loading is done.
        /// </summary>
        protected void RaiseLogicVisibilityChanged()
        {
            if (ProjectFileDeserializer.IsDeserializing)
            {
                return;
            }

            RefreshLogicPortVisibility();

            var handler = LogicVisibilityChanged;
            handler?.Invoke(this, new LogicVisibilityChangedEventArgs(_logicVisible));
        }

        /// <summary>
        /// False when there is no owner DSP. InitializeSubNode requires this, together with the
        /// IDE's per-type setting, before logic starts visible.
        /// </summary>
        public bool OwnerSupportsLogic => OwnerDSP != null && OwnerDSP.SupportsLogic;

        #endregion

        #region Action/Trigger Count

        /// <summary>
        /// Backed by the actionCount property: it reads 0 and ignores writes when that property is
        /// absent. OnPropertyValueChanged has a branch for this name that adds or removes top ports
        /// and action properties.
        /// </summary>
        public virtual int ActionCount
        {
            get
            {
                CreatorProperty actionCount;
                return TryGetProperty(PropActionCount, out actionCount) ? (int)actionCount.GetValue() : 0;
            }
            set
            {
                CreatorProperty actionCount;
                if(TryGetProperty(PropActionCount, out actionCount))
                    actionCount.SetValue(value);
            }
        }

        /// <summary>
        /// Backed by the controlCount property: it reads 0 and ignores writes when that property is
        /// absent. OnPropertyValueChanged has a branch for this name that resets TriggerStates and
        /// rebuilds bottom ports and trigger properties.
        /// </summary>
        public virtual int TriggerCount
        {
            get
            {
                CreatorProperty triggerCount;
                return TryGetProperty(PropTriggerCount, out triggerCount) ? (int)triggerCount.GetValue() : 0;
            }
            set
            {
                CreatorProperty triggerCount;
                if(TryGetProperty(PropTriggerCount, out triggerCount))
                    triggerCount.SetValue(value);
            }
        }

        #endregion

        #region Trigger States

        /// <summary>
        /// Holds one entry per trigger, with index 0 for trigger 1. InitializeSubNode allocates it,
        /// and it is rebuilt all false when the trigger count changes. It is null before
        /// InitializeSubNode, so SetTriggerState and EvaluateTrigger must not run earlier.
        /// </summary>
        public List<bool> TriggerStates { get; protected set; }

        #endregion

        /// <summary>
        /// Indicates whether TriggerStateProp should be set
        /// This is used by LogicRouteTx nodes to act like a well, a route.
        /// </summary>
        public bool SkipTriggerActionTest { get; set; } = false;

        #region Checks

        /// <summary>
        /// Returns true as soon as any trigger's digital, ON or OFF property has a remote link. A
        /// trigger count of 0 gives false.
        /// </summary>
        public bool TriggersContainActions()
        {
            // Trigger properties are 1-based, so indices 1 to TriggerCount are checked.
            for(var i = 1; i <= TriggerCount; i++)
            {
                var digital = this.GetProperty(PropDigital + i).HasRemote();
                var on = this.GetProperty(PropDigitalOn + i).HasRemote();
                var off = this.GetProperty(PropDigitalOff + i).HasRemote();

                if (digital || on || off)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the parameter set is among the source owners of any trigger's digital, ON or
        /// OFF property. The loop index is made 1-based with 1 + i to build each property name.
        /// </summary>
        public bool TriggersPSet(ParameterSet paramSet)
        {
            for (var i = 0; i < TriggerCount; i++)
            {
                if (TriggersPSet(PropDigital + (1 + i), paramSet))
                    return true;

                if (TriggersPSet(PropDigitalOn + (1 + i), paramSet))
                    return true;

                if (TriggersPSet(PropDigitalOff + (1 + i), paramSet))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A missing property counts as not linked. Sets are matched with Equals against every
        /// ParameterSet among the property's source owner objects.
        /// </summary>
        private bool TriggersPSet(string prop_name, ParameterSet paramSet)
        {
            var prop = GetProperty(prop_name);
            if (prop == null)
                return false;

            var psets = GetSrcOwnerObjects(prop, null).OfType<ParameterSet>();
            return psets.Any(block => block.Equals(paramSet));
        }

        #endregion

        #region SyncPortLabels

        /// <summary>
        /// Bottom ports carry triggers, so port i gets the label and tooltip of trigger i + 1.
        /// CreatePort sets labels only once, so this must run after label properties change or
        /// ports are added.
        /// </summary>
        public void SyncTriggerPortLabels()
        {
            for (var i = 0; i < BottomPorts.Count; i++)
            {
                var port = this.BottomPorts[i];
                var portNumber = i + 1;

                // sync the label text
                port.Label.Text = GetTriggerLabelFromProp(portNumber);
                var triggerProp = GetTriggerProperty(portNumber);
                port.TooltipText = GetTriggerTooltipFromProp(triggerProp, portNumber);
            }
        }

        /// <summary>
        /// Should be overridden in any logic module requiring specialized triggers, ie name 
        /// i/o port after logic name, etc.
        /// </summary>
        /// <param name="actionProp"></param>
        /// <param name="portNumber"></param>
        /// <returns></returns>
        public virtual string GetTriggerTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            // Prefers the watched property's display name. With no watched property but a metering
            // selection, port 2 reads Metering 2; otherwise the tooltip is empty.
            var returnString = string.Empty;
            if (actionProp != null)
            {
                returnString = actionProp.DisplayName;
            }
            else if (TriggerPropertyIsMetering(portNumber))
            {
                returnString = string.Concat(MeteringLabelString, " ", portNumber);
            }

            return returnString;
        }

        /// <summary>
        /// Top ports carry actions, so port i shows action i + 1. Its tooltip comes from the state
        /// property that the action's actionProperty names.
        /// </summary>
        public void SyncActionPortLabels()
        {
            for (var i = 0; i < TopPorts.Count; i++)
            {
                var port = TopPorts[i];
                var portNumber = i + 1;

                // sync the label text
                port.Label.Text = GetActionLabelFromProp(portNumber);
                var actionProp = GetActionStateProperty(portNumber);
                port.TooltipText = GetActionTooltipFromProp(actionProp, portNumber);
            }
        }

        /// <summary>
        /// Should be overridden in any logic module requiring specialized triggers, ie name 
        /// i/o port after logic name, etc.
        /// </summary>
        /// <param name="actionProp"></param>
        /// <param name="portNumber"></param>
        /// <returns></returns>
        public virtual string GetActionTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            // Empty when the action's state property cannot be resolved.
            var returnString = string.Empty;
            if (actionProp != null)
            {
                returnString = actionProp.DisplayName;
            }
            return returnString;
        }

        /// <summary>
        /// Uses the stored action port label when one is set. An empty or missing label shows the
        /// 1-based number, so port 3 reads 3.
        /// </summary>
        public virtual string GetActionLabelFromProp(int portNumber)
        {
            var returnString = GetActionPortLabel(portNumber);
            if (string.IsNullOrEmpty(returnString))
            {
                returnString = portNumber.ToString();
            }
            return returnString;
        }

        /// <summary>
        /// Uses the stored trigger port label when one is set. An empty or missing label shows the
        /// 1-based number.
        /// </summary>
        public virtual string GetTriggerLabelFromProp(int portNumber)
        {
            var returnString = GetTriggerPortLabel(portNumber);
            if (string.IsNullOrEmpty(returnString))
            {
                returnString = portNumber.ToString();
            }
            return returnString;
        }

        /// <summary>
        /// Returns null instead of throwing when there is no label list or the index falls outside
        /// it, such as index 2 of a two-entry list.
        /// </summary>
        private static string GetPortLabelFromLabelList(PortInfo info, int index)
        {
            if (info.LabelList == null || 0 > index || index >= info.LabelList.Length)
                return null;
            return info.LabelList[index];
        }

        #endregion

        #region GraphNode Overrides

        /// <summary>
        /// Wraps the base port with a logic label and tooltip. The index arrives zero-based, so the
        /// lookups use index + 1. LogicIn ports take action labels and LogicOut ports take trigger
        /// labels. Other port kinds, and a null base port, pass through unchanged.
        /// </summary>
        public override NodePort CreatePort(PortInfo info, int index)
        {
            var port = base.CreatePort(info, index);

            if (port == null) 
                return null;

            if (info.Kind == PortKind.LogicIn || info.Kind == PortKind.LogicOut)
            {
                // One based index:
                var portNumber = index + 1;

                if (info.Kind == PortKind.LogicIn)
                {
                    var portName = GetActionLabelFromProp(portNumber);

                    port.Label = new NodePortLabel
                        {
                            Text = portName,
                            FontSize = 8,
                            TextColor = NodePort.LogicLabelColor
                        };

                    var actionProp = GetActionStateProperty(portNumber);

                    port.TooltipText = GetActionTooltipFromProp(actionProp, portNumber);
                }

                if (info.Kind == PortKind.LogicOut)
                {
                    var portName = GetTriggerLabelFromProp(portNumber);

                    port.Label = new NodePortLabel
                        {
                            Text = portName,
                            FontSize = 8,
                            TextColor = NodePort.LogicLabelColor
                        };

                    var triggerProp = GetTriggerProperty(portNumber);
                    port.TooltipText = GetTriggerTooltipFromProp(triggerProp, portNumber);
                }
            }

            return port;
        }

        /// <summary>
        /// Applies the effective visibility (logic hiding supported and LogicVisible) to every
        /// logic port on both sides. It then makes each wire visible and printable only when both
        /// of its ends are visible, so hidden ports show no dangling wires. Where the far port's
        /// link list lacks the wire, the wire is added back.
        /// </summary>
        public void RefreshLogicPortVisibility()
        {
            var logicVisible = SupportsLogicHiding && LogicVisible;

            foreach (var logicPort in TopPorts)
            {
                if (logicPort.PortKind != PortKind.LogicIn && logicPort.PortKind != PortKind.LogicOut)
                    continue;

                ShowHidePort(logicPort, logicVisible);

                // Make sure hidden ports are not still connected to links
                foreach (GraphLink link in logicPort.SourceLinks)
                {
                    var port = link.FromNodePort;

                    if (port == null || link.ToNodePort == null)
                        continue;

                    var destinationVisible = port.Visible;
                    var sourceVisible = link.ToNodePort.Visible;

                    // The far port may lack its record of this wire. Re-adding it keeps both ends'
                    // link lists consistent before visibility is decided.
                    if (!port.DestinationLinks.Contains(link))
                        link.FromNodePort.AddDestinationLink(link);

                    //If one of the nodes is hidden, do not show the link
                    link.Visible = destinationVisible && sourceVisible;
                    // Printing follows the same both-ends rule, so a wire hidden on screen is also
                    // left out of prints.
                    link.Printable = destinationVisible && sourceVisible;
                }

                foreach (GraphLink link in logicPort.DestinationLinks)
                {
                    var port = link.ToNodePort;

                    if (port == null || link.FromNodePort == null)
                        continue;

                    var sourceVisible = link.FromNodePort.Visible;
                    var destinationVisible = port.Visible;

                    if (!port.SourceLinks.Contains(link))
                        link.ToNodePort.AddSourceLink(link);

                    //If one of the nodes is hidden, do not show the link
                    link.Visible = sourceVisible && destinationVisible;
                    link.Printable = sourceVisible && destinationVisible;
                }
            }

            // The bottom side applies the same rules and skips any wire that has a missing end.
            foreach (var logicPort in BottomPorts)
            {
                if (logicPort.PortKind != PortKind.LogicOut && logicPort.PortKind != PortKind.LogicIn)
                    continue;

                ShowHidePort(logicPort, logicVisible);

                #region New Mode Code (Faithfully Displays Link Visibility)

                foreach (GraphLink link in logicPort.SourceLinks)
                {
                    if (link.FromNodePort != null && link.ToNodePort != null)
                    {
                        var port = link.FromNodePort;

                        var destinationVisible = port.Visible;
                        var sourceVisible = link.ToNodePort.Visible;

                        if (!port.DestinationLinks.Contains(link))
                            link.FromNodePort.AddDestinationLink(link);


                        //If one of the nodes is hidden, do not show the link
                        link.Visible = destinationVisible && sourceVisible;
                        link.Printable = destinationVisible && sourceVisible;
                    }
                }

                // Make sure deleted ports are not still connected to links
                foreach (GraphLink link in logicPort.DestinationLinks)
                {
                    if (link.FromNodePort != null && link.ToNodePort != null)
                    {
                        var port = link.ToNodePort;

                        var sourceVisible = link.FromNodePort.Visible;
                        var destinationVisible = port.Visible;

                        // The far port is made visible while the wire is added back to it, then
                        // set back to the visibility it had before.
                        if (!port.SourceLinks.Contains(link))
                        {
                            link.ToNodePort.Visible = true;
                            link.ToNodePort.AddSourceLink(link);
                            link.ToNodePort.Visible = destinationVisible;
                        }

                        //If one of the nodes is hidden, do not show the link
                        link.Visible = sourceVisible && destinationVisible;
                        link.Printable = sourceVisible && destinationVisible;
                    }
                }

                #endregion
            }

            // Showing or hiding ports can change the node's width and child layout, so both are
            // recomputed once after every port has been processed.
            SetBodyWidth();
            UpdateChildObjectsBounds();
        }

        /// <summary>
        /// Non-Inferno owners turn off logic hiding and the programming window. Nothing in this
        /// class sets these flags back to true, so a later move to an Inferno owner keeps them off.
        /// A null owner leaves them unchanged.
        /// </summary>
        private void LogicModuleNode_OwnerDspChanged(object sender, EventArgs e)
        {
            if (OwnerDSP == null || OwnerDSP.IsInferno())
            {
                return;
            }

            this.SupportsLogicHiding = false;
            this.SupportsTreeForm = false;

        }

        #endregion

        #region PropertyChanged Handler



        /// <summary>
        /// Sends the pulse property of the 1-based trigger when that property exists. Offline, it
        /// also starts a 200 ms WinForms timer tagged with the index, whose tick clears the trigger
        /// state so the pulse acts like a momentary press.
        /// </summary>
        public void SendPulseCommand(int triggerIndex)
        {
            // find the state property of the action that this trigger is linked to
            CreatorProperty triggerStateProperty;
            if (TryGetProperty(PropTriggerPulse + triggerIndex, out triggerStateProperty))
            {
                IDEForm.Instance.SendPropertyParameter(triggerStateProperty);
            }

            // if we are offline, schedule a trigger state reset
            if (!IDEForm.Instance.IsOnline)
            {
                // set the state back to false
                var pulseTimer = new Timer {Interval = PulseDuration, Enabled = true, Tag = triggerIndex};
                pulseTimer.Tick += PulseTimer_Tick;
            }
        }

        /// <summary>
        /// Event-handler adapter that ignores its arguments and the prompt's result.
        /// </summary>
        protected virtual void AskForLogicChannelCount(object sender, EventArgs args)
        {
            PromptForChannelCount();
        }

        /// <summary>
        /// Shows the count dialog prefilled with the current counts. On acceptance it writes
        /// ActionCount first and TriggerCount second, so each change runs its own rebuild branch in
        /// OnPropertyValueChanged. Returns whether the counts were written.
        /// </summary>
        public virtual bool PromptForChannelCount()
        {
            var promptDialog = new LogicInfoPrompt("Logic", LogicInfoPrompt.PromptType.Both);
            promptDialog.ViewModel.ActionCount = ActionCount;
            promptDialog.ViewModel.TriggerCount = TriggerCount;
            var dialogResult = promptDialog.ShowDialog();

            // A dialog result of null is treated as OK. The counts are those bound to the boxes;
            // text that is no number leaves them unchanged.
            if (dialogResult.HasValue ? dialogResult.Value : true)
            {
                var newActionCount = promptDialog.ViewModel.ActionCount;
                var newTriggerCount = promptDialog.ViewModel.TriggerCount;

                ActionCount = newActionCount;
                TriggerCount = newTriggerCount;
                return true;
            }

            return false;
        }

        #endregion

        #region Pulse Timer

        /// <summary>
        ///     Tries to reset the trigger state.
        ///     If the trigger is connected to a parameter set, it may do nothing because the parameter sample rate is slow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PulseTimer_Tick(object sender, EventArgs e)
        {
            // The sender must be a Timer started by SendPulseCommand, whose Tag holds the 1-based
            // trigger index. The timer disables and disposes itself so it fires only once.
            var triggerPulseTimer = sender as Timer;
            if (triggerPulseTimer == null)
                return;

            var triggerIndex = Convert.ToInt32(triggerPulseTimer.Tag);

            // find the state property of the action that this trigger is linked to
            CreatorProperty triggerStateProperty;
            if (TryGetProperty(PropTriggerState + triggerIndex, out triggerStateProperty))
            {
                triggerStateProperty.SetValue(false);
            }

            triggerPulseTimer.Enabled = false;
            triggerPulseTimer.Dispose();
        }

        #endregion

        /// <summary>
        /// Maps a control property name to its 1-based index and gives -1 for any other name. For
        /// example, digital12 gives 12 and inputOff3 gives 3. Every pattern is anchored, so analog5
        /// does not match analogNegative, and analogNegative5 does not match analog.
        /// </summary>
        public static int ParseControlIndex(string propName)
        {
            if (Regex.IsMatch(propName, "^digital[0-9]+$"))
            {
                return ParseControlIndex(propName, PropDigital);
            }

            if (Regex.IsMatch(propName, "^digitalON[0-9]+$"))
            {
                return ParseControlIndex(propName, PropDigitalOn);
            }

            if (Regex.IsMatch(propName, "^digitalOFF[0-9]+$"))
            {
                return ParseControlIndex(propName, PropDigitalOff);
            }

            if (Regex.IsMatch(propName, "^digitalUpDown[0-9]+$"))
            {
                return ParseControlIndex(propName, "digitalUpDown");
            }

            if (Regex.IsMatch(propName, "^analogNegative[0-9]+$"))
            {
                return ParseControlIndex(propName, "analogNegative");
            }

            if (Regex.IsMatch(propName, "^analog[0-9]+$"))
            {
                return ParseControlIndex(propName, "analog");
            }

            if (Regex.IsMatch(propName, "^inputMode[0-9]+$"))
            {
                return ParseControlIndex(propName, "inputMode");
            }

            if (Regex.IsMatch(propName, "^input[0-9]+$"))
            {
                return ParseControlIndex(propName, "input");
            }

            if (Regex.IsMatch(propName, "^inputOff[0-9]+$"))
            {
                return ParseControlIndex(propName, "inputOff");
            }

            return -1;
        }

        /// <summary>
        /// Returns -1 unless the name is exactly the prefix followed by digits. Otherwise it strips
        /// the prefix with Replace and parses the rest, so input007 with prefix input gives 7. A
        /// digit run too large for an int makes int.Parse throw.
        /// </summary>
        public static int ParseControlIndex(string propName, string archaicPropName)
        {
            if (!Regex.IsMatch(propName, "^" + archaicPropName + "[0-9]+$"))
            {
                return -1;
            }

            var index = int.Parse(propName.Replace(archaicPropName, string.Empty));

            return index;
        }

        #region Property Management

        /// <summary>
        /// Builds the property tree. Each property whose name does not contain digital becomes a
        /// leaf, so digitalUpDown2 is left out. Then one trigger-control leaf is added per trigger,
        /// in digital input mode.
        /// </summary>
        public override CreatorTreeNode CreateTreeNode()
        {
            var tn = new NodeTreeNode(this);

            // if the property is not a control, create a leaf
            foreach (var property in Properties)
            {
                // skip the digital controls
                if (property.Name.Contains(PropDigital))
                {
                    continue;
                }

                // A property can decline to appear by returning a null leaf.
                var leaf = property.CreateTreeNode((AbstractNode)null);
                if (leaf != null)
                {
                    tn.Nodes.Add(leaf);
                }
            }

            // add the I/O ports
            var iPortCount = TriggerCount;
            for (var x = 0; x < iPortCount; x++)
            {
                var nIndex = x + 1;

                if (nIndex > iPortCount)
                    continue;

                var leaf = TriggerControlPropertyTreeNode.CreateInstance(this, nIndex, GPI.InputMode.Digital);
                if (leaf != null)
                {
                    tn.Nodes.Add(leaf);
                }
            }

            return tn;
        }

        /// <summary>
        /// Builds the same trigger leaves as CreateTreeNode, without the other property leaves.
        /// </summary>
        public CreatorTreeNode CreateTriggerTreeNode()
        {
            var tn = new NodeTreeNode(this);

            // add the I/O ports
            var iPortCount = TriggerCount;
            for (var x = 0; x < iPortCount; x++)
            {
                var nIndex = x + 1;

                if (nIndex > iPortCount)
                    continue;

                var leaf = TriggerControlPropertyTreeNode.CreateInstance(this, nIndex, GPI.InputMode.Digital);
                if (leaf != null)
                {
                    tn.Nodes.Add(leaf);
                }
            }

            return tn;
        }

        /// <summary>
        /// Rebinds ON links when a linked recall node changes its selected parameter set. It acts
        /// only when this node is the event's target. For each trigger whose ON property holds the
        /// previous set, every wire on that trigger's bottom port that reaches the sender has its
        /// link moved to the new set. Both indices are 1-based positions in the project list, so
        /// each must be at least 1.
        /// </summary>
        public virtual void PsetRecallNode_ParamsetIndexChanged(object sender, PsetRecallArgs args)
        {
            if (!args.Target.Equals(this))
                return;

            for (var i = 0; i < TriggerCount; i++)
            {
                var portNumber = i + 1;
                CreatorProperty onProp;
                if (!TryGetProperty(PropDigitalOn + portNumber, out onProp)) continue;

                var paramSet = IDEForm.Instance.ProjectParamSets[args.PreviousIndex - 1];
                if (!onProp.HasRemotePanelObject(paramSet)) continue;

                var portWires = BottomPorts[i].Links;
                foreach (IGoLink goLink in portWires)
                {
                    if (goLink is GraphLink graphLink)
                    {
                        var fromNode = graphLink.FromAbstractNode;
                        var toNode = graphLink.ToAbstractNode;
                        // The far node is the to-node when this node is the from-node or the
                        // from-node is missing. Otherwise it is the from-node.
                        if ((fromNode == null ? toNode : (fromNode.Equals(this) ? toNode : fromNode)).Equals(sender))
                        {
                            var newParamSet = IDEForm.Instance.ProjectParamSets[args.NewIndex - 1];
                            try
                            {
                                // Without this flag, onProperty_RemotePanelObjectRemoved would
                                // delete this very wire when the old set is removed.
                                _bypassWireRemoval = true;

                                onProp.RemoveRemoteObject(paramSet);
                                onProp.AddRemotePanelObject(newParamSet, LinkType.SNAPSHOT_ON);
                            }
                            finally
                            {
                                _bypassWireRemoval = false;
                            }

                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The order of steps matters. Visibility is set first, then base initialisation runs.
        /// TriggerStates is sized before InitializePortActivity indexes it. Labels are synced
        /// before the final visibility refresh.
        /// </summary>
        protected override void InitializeSubNode()
        {
            // Logic starts visible only when the IDE enables logic for this node type and the
            // owner supports logic.
            LogicVisible = IDEForm.Instance.GetLogicForType(GetType()) && OwnerSupportsLogic;

            base.InitializeSubNode();

            if (OwnerDSP != null && !OwnerDSP.IsInferno())
            {
                SupportsLogicHiding = false;
                this.SupportsTreeForm = false;
            }

            // Every trigger starts inactive. InitializePortActivity below replaces these values
            // with evaluated states.
            TriggerStates = new List<bool>(TriggerCount);

            for (var i = 0; i < TriggerCount; i++)
            {
                TriggerStates.Add(false);

                // logic properties
                var portNumber = i + 1;

                CreatorProperty round;
                // ON and OFF properties are subscribed so that remote links added to or removed
                // from them reach the onProperty_ handlers. Properties cloned later are subscribed
                // in UpdateTriggerProperties.
                if (TryGetProperty(PropDigitalOn + portNumber, out round))
                {
                    SubscribeProperty(round);
                }

                CreatorProperty flat;
                if (TryGetProperty(PropDigitalOff + portNumber, out flat))
                {
                    SubscribeProperty(flat);
                }

                CreatorProperty pulse;
                if (TryGetProperty(PropTriggerPulse + portNumber, out pulse))
                {
                    // always set properties that have pulse icons to force update
                    // this makes the logic editor load faster by accounting for the recallNode default index issue
                    pulse.ForceUpdate = true;
                }
            }
            // Evaluates every trigger with recall disabled, so initialisation does not replay
            // snapshots or discrete links.
            InitializePortActivity();
            // Sync port labels:
            SyncTriggerPortLabels();
            SyncActionPortLabels();
            RefreshLogicPortVisibility();
        }

        /// <summary>
        /// Counterpart of SubscribeProperty, used when ON and OFF properties are removed. Removing
        /// a handler that was never added has no effect.
        /// </summary>
        public void UnsubscribeProperty(CreatorProperty property)
        {
            property.RemotePropertyAdded -= onProperty_RemotePropertyAdded;
            property.RemotePropertyRemoved -= onProperty_RemotePropertyRemoved;
            property.RemotePanelObjectAdded -= onProperty_RemotePanelObjectAdded;
            property.RemotePanelObjectRemoved -= onProperty_RemotePanelObjectRemoved;
        }

        /// <summary>
        /// Attaches the four remote-link handlers. Subscribing the same property twice makes each
        /// handler run twice per event.
        /// </summary>
        public void SubscribeProperty(CreatorProperty property)
        {
            property.RemotePropertyAdded += onProperty_RemotePropertyAdded;
            property.RemotePropertyRemoved += onProperty_RemotePropertyRemoved;
            property.RemotePanelObjectAdded += onProperty_RemotePanelObjectAdded;
            property.RemotePanelObjectRemoved += onProperty_RemotePanelObjectRemoved;
        }
        /// <summary>
        /// Performs the same subscriptions as SubscribeProperty for every ON and OFF trigger
        /// property. Called after InitializeSubNode, it subscribes them a second time.
        /// </summary>
        public void InitializeTriggerPropertyEvents()
        {
            for (var i = 0; i < TriggerCount; i++)
            {
                // logic properties
                var portNumber = i + 1;

                CreatorProperty p;
                if (TryGetProperty(PropDigitalOn + portNumber, out p))
                {
                    p.RemotePropertyAdded   += onProperty_RemotePropertyAdded;
                    p.RemotePropertyRemoved += onProperty_RemotePropertyRemoved;
                    p.RemotePanelObjectAdded += onProperty_RemotePanelObjectAdded;
                    p.RemotePanelObjectRemoved += onProperty_RemotePanelObjectRemoved;
                }

                CreatorProperty p1;
                if (TryGetProperty(PropDigitalOff + portNumber, out p1))
                {
                    p1.RemotePropertyAdded += onProperty_RemotePropertyAdded;
                    p1.RemotePropertyRemoved += onProperty_RemotePropertyRemoved;
                    p1.RemotePanelObjectAdded += onProperty_RemotePanelObjectAdded;
                    p1.RemotePanelObjectRemoved += onProperty_RemotePanelObjectRemoved;
                }
            }
        }

        /// <summary>
        /// Only names of the form digital plus digits become TriggerControlProperty objects, with
        /// the node's read-only, before-change and value-changed handlers wired here. The base
        /// class builds every other property. A null from CreateInstance drops the property.
        /// </summary>
        protected override NodeProperty MakeProperty(CreatorPropertyInfo info)
        {
            // make a trigger control if it is one; otherwise, a simple node property
            if (!Regex.IsMatch(info.Name, "^digital[0-9]+$"))
            {
                return base.MakeProperty(info);
            }
            var prop = TriggerControlProperty.CreateInstance(this, info);
            if (prop == null)
            {
                return null;
            }

            prop.ReadOnlyChanged += OnPropertyReadOnlyChanged;
            prop.BeforeValueChange += OnBeforePropertyValueChange;
            prop.ValueChanged += OnPropertyValueChanged;

            if (prop.Name == "title")
            {
                prop.ValueChanged += OnTitleValueChanged;
            }

            if (prop.Name == PropTriggerLabel)
            {
                prop.ValueChanged += OnLabelValueChanged;
            }

            return prop;
        }

        /// <summary>
        /// Undoes one nesting step, but only when the caller bumped the depth, and never below
        /// zero.
        /// </summary>
        private void decrementPropertyChangeDepth(bool doIt)
        {
            if (doIt && statePropertyChangeDepth > 0)
            {
                statePropertyChangeDepth--;
            }
        }

        /// <summary>
        /// Cap on nested boolean state changes within one chain of OnPropertyValueChanged calls.
        /// The 251st nested change shows an error and stops the chain.
        /// </summary>
        private const int MaxStatePropertyChangeDepth = 250;
        private int statePropertyChangeDepth = 0;

        /// <summary>
        /// Guards the nesting depth for boolean action and trigger properties, then hands the
        /// change to the base class. It then dispatches on the property name: rebuilding ports and
        /// properties, applying overrides, states and pulses, or re-evaluating triggers. Finally it
        /// recomputes trigger states and action port indicators tied to the property. Every exit
        /// after a bump decrements the depth again.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            bool depthBumped = false;
            if (args.Property.PropertyType.Name == "Boolean" && args.OldValue != args.NewValue)
            {
                if (args.Property.Name.StartsWith(PropActionState) || PropertyIsTriggerProperty(args.Property))
                {
                    statePropertyChangeDepth++;
                    depthBumped = true;
                    // Past the cap, the loop is reported, the counter is reset to 0, and the
                    // method returns before the base handler and the dispatch below run.
                    if (statePropertyChangeDepth > MaxStatePropertyChangeDepth)
                    {
                        MessageBox.Show(string.Format("The logic module evaluation depth has exceeded {0}, indicating an infinite logic loop.", MaxStatePropertyChangeDepth), "Logic Module Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        statePropertyChangeDepth = 0;
                        return;
                    }
                }
            }

            base.OnPropertyValueChanged(sender, args);


            // Route nodes set this flag to pass values through. The base handler has already run,
            // but no trigger or action handling follows.
            if (SkipTriggerActionTest)
            {
                decrementPropertyChangeDepth(depthBumped);
                return;
            }

            // Because this method is called for the ordinal action count and trigger count properties, 
            //  we can make this method pretty long:
            var name = args.Property.Name;
            // A trigger count change discards all trigger states, then updates ports before
            // properties. Labels are synced again afterwards: the new ports were labelled before
            // their port-label properties existed, so they showed plain numbers.
            if (args.Property.Name.Equals(PropTriggerCount))
            {
                TriggerStates = new List<bool>(TriggerCount);
                for (var i = 0; i < TriggerCount; i++)
				{
                    TriggerStates.Add(false);
				}

                // New logic I/O
                var oldTriggerCount = (int)args.OldValue;
                // Both the old and new values must be boxed ints. Comparing them decides whether
                // ports and properties are added or removed.
                var newTriggerCount = (int)args.NewValue;
				UpdateTriggerPorts(oldTriggerCount, newTriggerCount);
                UpdateTriggerProperties(oldTriggerCount, newTriggerCount);
                SyncTriggerPortLabels();

                // Trigger(s) have been added or deleted, so we need to close the open m1 form and lock gravity.
                if (NodeForm != null)
                    NodeForm.Close();
                if (NodeGui != null)
                    NodeGui.Close();

                // After the node's ports change, the IDE is told the node is locked, and the
                // property grid is rebuilt so it lists the new indexed properties.
                IDEForm.Instance.DeclareNodeLocked(this);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            else if (args.Property.Name.Equals(PropActionCount))
            {
                // New logic I/O
                var oldActionCount = (int)args.OldValue;
                // Action count changes leave TriggerStates alone. Otherwise they follow the same
                // order as trigger count changes.
                var newActionCount = (int)args.NewValue;
                UpdateActionPorts(oldActionCount, newActionCount);
                UpdateActionProperties(oldActionCount, newActionCount);
                SyncActionPortLabels();

                // Action(s) have been added or deleted, so we need to close the open m1 form and lock gravity.
                if (NodeForm != null)
                    NodeForm.Close();
                if (NodeGui != null)
                    NodeGui.Close();

                IDEForm.Instance.DeclareNodeLocked(this);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            else if (args.Property.Name.StartsWith(PropTriggerOverride))
            {
                // The override is applied only to metering triggers; for other triggers it is
                // stored but has no effect here. The index is whatever follows the prefix, so
                // triggerOverride4 gives 4.
                var triggerOverride = (bool)args.Property.GetValue();

                int triggerIndex;
                if (int.TryParse(name.Replace(PropTriggerOverride, string.Empty), out triggerIndex))
                {
                    if (TriggerPropertyIsMetering(triggerIndex))
                        SetTriggerState(triggerIndex, triggerOverride, args.SendParameter);
                }
            }
            else if (args.Property.Name.StartsWith(PropTriggerState))
            {
                // A direct write to a trigger state property is mirrored into TriggerStates and
                // the port indicator. Recall follows the change's SendParameter flag.
                var newState = (bool)args.Property.GetValue();

                int triggerIndex;
                if (int.TryParse(name.Replace(PropTriggerState, string.Empty), out triggerIndex))
                {
                    SetTriggerState(triggerIndex, newState, args.SendParameter);
                }

            }
            else if (args.Property.Name.StartsWith(PropTriggerPulse))
            {
                // New logic I/O
                if (ProjectFileDeserializer.IsDeserializing)
                {
                    // Pulse values restored from a project file must not fire. The depth bump is
                    // still undone before returning.
                    decrementPropertyChangeDepth(depthBumped);
                    return;
                }

                // Only trigger inputs will have state checkboxes
                int triggerIndex;
                if (int.TryParse(name.Replace(PropTriggerPulse, string.Empty), out triggerIndex))
                {
                    // The pulse sets the trigger state property to true and sends it.
                    // SendPulseCommand then sends the pulse property and, offline, schedules the
                    // reset to false.
                    SetTriggerPropState(triggerIndex, true, true);

                    // Send the value to the machine to prevent Qt from choking
                    SendPulseCommand(triggerIndex);
                }
            }
            else if (args.Property.Name.StartsWith(PropTriggerCondition) ||
                     args.Property.Name.StartsWith(PropTriggerThresholdBool) ||
                     args.Property.Name.StartsWith(PropTriggerThresholdDouble) ||
                     args.Property.Name.StartsWith(PropTriggerThresholdInt))
            {
                // Editing a condition or threshold re-evaluates every trigger with recall enabled.
                // An offline trigger that changes state therefore replays its ON or OFF links.
                InitializePortActivity(true);
            }

            //If this is a trigger property, update relevant port information for trigger ports
            if (PropertyIsTriggerProperty(args.Property))
            {
                // The changed property may be watched by several triggers, and each is
                // re-evaluated. A metering trigger with its override set stays on whatever the
                // comparison gives.
                var triggerIndices = GetIndicesOfTriggersWithProperty(args.Property);

                foreach (var index in triggerIndices)
                {
                    if (GetTriggerProperty(index) != null)
                    {
                        // Example: an Above 10 trigger whose value moves from 9 to 11 evaluates
                        // true. SetTriggerState then lights its port and, offline, runs its ON
                        // links.
                        var triggerState = EvaluateTrigger(index) ||
                                         GetTriggerOverrideState(index) && TriggerPropertyIsMetering(index);
                        SetTriggerState(index, triggerState);
                    }
                }
            }

            //If this is an action property, update relevant port information for action ports
            if (PropertyIsActionProperty(args.Property))
            {
                // Several actions may share one state property. Each matching top port's indicator
                // follows the new boolean value, at index - 1 because ports are zero-based.
                var actionIndices = GetIndicesOfActionsWithProperty(args.Property);

                foreach (var index in actionIndices)
                {
                    var statePropForIndex = GetActionStateProperty(index);

                    if (statePropForIndex != null && statePropForIndex.PropertyType == typeof(bool))
                    {
                        var actionState = (bool)args.Property.GetValue();
                        SetTopLogicPortActivity(index - 1, actionState);
                    }
                }
            }

            decrementPropertyChangeDepth(depthBumped);
        }

        /// <summary>
        /// Grows or shrinks the top port list. Shrinking removes ports from the end and keeps the
        /// leading spacing entries: going from 4 to 2 removes ports 4 and 3 and keeps spacing[0]
        /// and spacing[1]. Growing creates ports at zero-based indices old through new - 1 and adds
        /// each port and its label to the node.
        /// </summary>
        protected void UpdateActionPorts(int oldActionCount, int newActionCount)
        {
            if(oldActionCount == newActionCount)
                return; 

            if (oldActionCount > newActionCount)
            {
                // Remove excess ports
                for (var i = oldActionCount; i > newActionCount; i--)
                {
                    RemoveTopPort(TopPorts[i - 1]);
                }

                // Resize TopPortSpacingArray:
                var newSpacingArray = new int[newActionCount];
                // A missing spacing array becomes all zeros. A shorter array leaves zeros at the
                // end.
                if (TopPortSpacingArray != null)
                {
                    for (var i = 0; i < newActionCount; i++)
                    {
                        if (TopPortSpacingArray.Length > i)
                        {
                            newSpacingArray[i] = TopPortSpacingArray[i];
                        }
                    }
                }
                TopPortSpacingArray = newSpacingArray;
            }
            else
            {
                // Add additional ports
                var info = NodeInfo.TopPortInfo;

                for (var i = oldActionCount; i < newActionCount; i++)
                {
                    // CreatePort labels the port from the index, so the new port shows action i +
                    // 1.
                    var port = CreatePort(info, i);
                    if (port != null)
                    {
                        TopPorts.Add(port);
                        Add(port);

                        if(port.Label != null)
                            Add(port.Label);
                    }
                }
            }

            // Visibility is refreshed last so that new ports obey the current logic hiding
            // setting.
            SyncActionPortLabels();
            SetBodyWidth();
            InvalidateViews();
            RefreshLogicPortVisibility();
        }

        /// <summary>
        /// Clones new actions from action 1.
        /// </summary>
        protected virtual void UpdateActionProperties(int oldActionCount, int newActionCount)
        {
            UpdateActionProperties(oldActionCount, newActionCount, 1);
        }

        /// <summary>
        /// Shrinking removes the state, property, label and port-label entries of every action
        /// above the new count, highest index first. Growing clones each of those four kinds from
        /// the baseline action for every index 1 through new that lacks one. A kind with no
        /// baseline template is not created. Cloned properties are added and their events rebound.
        /// </summary>
        protected virtual void UpdateActionProperties(int oldActionCount, int newActionCount, int baseline = 1)
        {
            if (oldActionCount == newActionCount)
                return;

            if (oldActionCount > newActionCount)
            {
                for (var i = oldActionCount; i > newActionCount; i--)
                {
                    CreatorProperty p;
                    if (TryGetProperty(PropActionState + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropActionProperty + i, out p))
                    {
                        Properties.Remove(p);
                    }


                    if(TryGetProperty(PropActionLabel + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if(TryGetProperty(PropActionPortLabel + i, out p))
                    {
                        Properties.Remove(p);
                    }
                }
                return;
            }

            var actionPropertyName = PropActionProperty + baseline;
            var actionProperty = GetProperty(actionPropertyName);

            var actionStateName = PropActionState + baseline;
            var actionStateProperty = GetProperty(actionStateName);

            var actionLabelName = PropActionLabel + baseline;
            var actionLabelProperty = GetProperty(actionLabelName);

            var actionPortLabelName = PropActionPortLabel + baseline;
            var actionPortLabelProperty = GetProperty(actionPortLabelName);

            for (var i = 1; i <= newActionCount; i++)
            {
                if (actionProperty != null)
                {
                    var newActionPropertyName = PropActionProperty + i;
                    if (GetProperty(newActionPropertyName) == null)
                    {
                        var actionPropertyInfo = actionProperty.Info.Clone(actionPropertyName, newActionPropertyName);
                        // Every occurrence of the baseline's digits is replaced. For action 3, a
                        // value x1 becomes x3, and any other 1 in the text also becomes 3.
                        actionPropertyInfo.Value = actionProperty.Value.ToString().Replace(baseline.ToString(), i.ToString());
                        // With the default prefix this reads Input 3. The second netlist index is
                        // the action number.
                        actionPropertyInfo.DisplayName = string.Concat(ActionPropertyPrefix, " ", i);
                        actionPropertyInfo.NetListIndex2 = i.ToString();

                        var prop = NodeProperty.CreateInstance(this, actionPropertyInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (actionLabelProperty != null)
                {
                    var newActionLabelName = PropActionLabel + i;
                    if (GetProperty(newActionLabelName) == null)
                    {
                        var actionLabelInfo = actionLabelProperty.Info.Clone(actionLabelName, newActionLabelName);
                        // The template display name's last character is swapped for the index, so
                        // Label 1 becomes Label 3. This relies on the template name ending in a
                        // single digit.
                        actionLabelInfo.DisplayName = actionLabelProperty.DisplayName.Remove(actionLabelProperty.DisplayName.Length - 1) + i;

                        var prop = NodeProperty.CreateInstance(this, actionLabelInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (actionPortLabelProperty != null)
                {
                    var newActionPortLabelName = PropActionPortLabel + i;
                    if (GetProperty(newActionPortLabelName) == null)
                    {
                        var actionPortLabelInfo = actionPortLabelProperty.Info.Clone(actionPortLabelName, newActionPortLabelName);

                        var prop = NodeProperty.CreateInstance(this, actionPortLabelInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (actionStateProperty != null)
                {
                    var newActionStateName = PropActionState + i;
                    if (GetProperty(newActionStateName) == null)
                    {
                        var actionStateInfo = actionStateProperty.Info.Clone(actionStateName, newActionStateName);
                        // Same last-character swap as for labels, applied to the action state's
                        // display name.
                        actionStateInfo.DisplayName = actionStateProperty.DisplayName.Remove(actionStateProperty.DisplayName.Length - 1) + i;

                        //For action state property, inverters act as receivers, but everything else acts as a sender:
                        if (this is VirtualGPO)
                        {
                            actionStateInfo.NetListIndex1 = i.ToString();
                            actionStateInfo.NetListIndex2 = "1";
                        }
                        else
                        {
                            // Index 1 is fixed at 1 and index 2 is the action number, so action 4
                            // writes 1 and 4.
                            actionStateInfo.NetListIndex1 = "1";
                            actionStateInfo.NetListIndex2 = i.ToString();
                        }
                        

                        var prop = NodeProperty.CreateInstance(this, actionStateInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Does for the bottom trigger ports what UpdateActionPorts does for the top: going from 3
        /// to 1 removes ports 3 and 2. Growing creates ports at zero-based indices starting from
        /// the old count. Here visibility is refreshed before the width is recomputed.
        /// </summary>
        protected void UpdateTriggerPorts(int oldTriggerCount, int newTriggerCount)
        {
            if(oldTriggerCount == newTriggerCount)
                return; 

            if (oldTriggerCount > newTriggerCount)
            {
                // Remove excess ports
                for (var i = oldTriggerCount; i > newTriggerCount; i--)
                {
                    RemoveBottomPort(BottomPorts[i - 1]);
                }

                // Resize BottomPortSpacingArray:
                var newSpacingArray = new int[newTriggerCount];

                if (BottomPortSpacingArray != null)
                {
                    for (var i = 0; i < newTriggerCount; i++)
                    {
                        if(BottomPortSpacingArray.Length > i)
                            newSpacingArray[i] = BottomPortSpacingArray[i];
                    }
                }

                BottomPortSpacingArray = newSpacingArray;
            }
            else
            {
                // Add additional ports
                var info = NodeInfo.BottomPortInfo;

                for (var i = oldTriggerCount; i < newTriggerCount; i++)
                {
                    var port = CreatePort(info, i);

                    if (port != null)
                    {
                        BottomPorts.Add(port);
                        Add(port);

                        if (port.Label != null)
                            Add(port.Label);
                    }
                }
            }

            SyncTriggerPortLabels();
            RefreshLogicPortVisibility();
            SetBodyWidth();
            InvalidateViews();
        }

        protected virtual void UpdateTriggerProperties(int oldTriggerCount, int newTriggerCount)
        {
            UpdateTriggerProperties(oldTriggerCount, newTriggerCount, 1);
        }

        /// <summary>
        /// Shrinking removes all fourteen indexed kinds of every trigger above the new count,
        /// unsubscribing ON and OFF first. Growing clones each kind from the baseline trigger for
        /// every index that lacks it. Digital controls are created as TriggerControlProperty, and
        /// new ON and OFF properties are subscribed.
        /// </summary>
        protected virtual void UpdateTriggerProperties(int oldTriggerCount, int newTriggerCount, int baseline = 1)
        {
            if (oldTriggerCount == newTriggerCount)
                return;

            if (oldTriggerCount > newTriggerCount)
            {
                for (var i = oldTriggerCount; i > newTriggerCount; i--)
                {
                    CreatorProperty p;
                    if (TryGetProperty(PropDigital + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropDigitalOn + i, out p))
                    {
                        // Handlers are detached before removal so the node stops listening to a
                        // property it no longer holds.
                        UnsubscribeProperty(p);
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropDigitalOff + i, out p))
                    {
                        UnsubscribeProperty(p);
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerProperty + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerCondition + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerThresholdBool + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerThresholdInt + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerThresholdDouble + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerIncrement + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerOverride + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerState + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerPulse + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerLabel + i, out p))
                    {
                        Properties.Remove(p);
                    }

                    if (TryGetProperty(PropTriggerPortLabel + i, out p))
                    {
                        Properties.Remove(p);
                    }
                }

                return;
            }

            // Templates are read once, before the loop. A missing template kind means that kind is
            // not created for any new trigger.
            var discreteName = PropDigital + baseline;
            var discreteProperty = GetProperty(discreteName);

            var discreteOnName = PropDigitalOn + baseline;
            var discreteOnProperty = GetProperty(discreteOnName);

            var discreteOffName = PropDigitalOff + baseline;
            var discreteOffProperty = GetProperty(discreteOffName);

            var triggerPropertyName = PropTriggerProperty + baseline;
            var triggerProperty = GetProperty(triggerPropertyName);

            var triggerConditionName = PropTriggerCondition + baseline;
            var triggerConditionProperty = GetProperty(triggerConditionName);

            var triggerBoolThresholdName = PropTriggerThresholdBool + baseline;
            var triggerBoolThresholdProperty = GetProperty(triggerBoolThresholdName);

            var triggerDoubleThresholdName = PropTriggerThresholdDouble + baseline;
            var triggerDoubleThresholdProperty = GetProperty(triggerDoubleThresholdName);

            var triggerIntThresholdName = PropTriggerThresholdInt + baseline;
            var triggerIntThresholdProperty = GetProperty(triggerIntThresholdName);

            var triggerIncrementName = PropTriggerIncrement + baseline;
            var triggerIncrementProperty = GetProperty(triggerIncrementName);

            var triggerOverrideName = PropTriggerOverride + baseline;
            var triggerOverrideProperty = GetProperty(triggerOverrideName);

            var triggerStateName = PropTriggerState + baseline;
            var triggerStateProperty = GetProperty(triggerStateName);

            var triggerPulseName = PropTriggerPulse + baseline;
            var triggerPulseProperty = GetProperty(triggerPulseName);

            var triggerLabelName = PropTriggerLabel + baseline;
            var triggerLabelProperty = GetProperty(triggerLabelName);

            var triggerPortLabelName = PropTriggerPortLabel + baseline;
            var triggerPortLabelProperty = GetProperty(triggerPortLabelName);

            for (var i = 1; i <= newTriggerCount; i++)
            {
                if (discreteProperty != null)
                {
                    var newDiscretePropName = PropDigital + i;
                    if (GetProperty(newDiscretePropName) == null)
                    {
                        var discretePropInfo = discreteProperty.Info.Clone(discreteName, newDiscretePropName);
                        // With the default prefix, trigger 3 reads Logic Active 3.
                        discretePropInfo.DisplayName = string.Concat(TriggerPropertyPrefix, " Active ", i);

                        var triggerControl = TriggerControlProperty.CreateInstance(this, discretePropInfo);
                        if (triggerControl != null)
                        {
                            AddClonedProperty(triggerControl);
                            RebindPropertyEvents(triggerControl);
                        }
                    }
                }

                if (discreteOnProperty != null)
                {
                    var newDiscreteToPropName = PropDigitalOn + i;
                    if (GetProperty(newDiscreteToPropName) == null)
                    {
                        // Create a new bool property based on the info for the old one
                        var discreteOnInfo = discreteOnProperty.Info.Clone(discreteOnName, newDiscreteToPropName);
                        discreteOnInfo.DisplayName = string.Concat(TriggerPropertyPrefix, " Active ON ", i);

                        var prop = NodeProperty.CreateInstance(this, discreteOnInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                            // New ON and OFF properties need the same remote-link handlers that
                            // InitializeSubNode attached to the loaded ones.
                            SubscribeProperty(prop);
                        }
                    }
                }

                if (discreteOffProperty != null)
                {
                    var newDiscreteFromPropName = PropDigitalOff + i;
                    if (GetProperty(newDiscreteFromPropName) == null)
                    {
                        // Create a new bool property based on the info for the old one
                        var discreteOffInfo = discreteOffProperty.Info.Clone(discreteOffName, newDiscreteFromPropName);
                        discreteOffInfo.DisplayName = string.Concat(TriggerPropertyPrefix, " Active OFF ", i);

                        var prop = NodeProperty.CreateInstance(this, discreteOffInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                            SubscribeProperty(prop);
                        }
                    }
                }

                if (triggerProperty != null)
                {
                    var newTriggerPropertyName = PropTriggerProperty + i;
                    if (GetProperty(newTriggerPropertyName) == null)
                    {
                        var triggerPropertyInfo = triggerProperty.Info.Clone(triggerPropertyName, newTriggerPropertyName);
                        // Same digit replacement as for action properties, so the stored selection
                        // text follows the trigger index.
                        triggerPropertyInfo.Value = triggerProperty.Value.ToString().Replace(baseline.ToString(), i.ToString());

                        var prop = NodeProperty.CreateInstance(this, triggerPropertyInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerConditionProperty != null)
                {
                    var newTriggerConditionName = PropTriggerCondition + i;
                    if (GetProperty(newTriggerConditionName) == null)
                    {
                        var triggerConditionInfo = triggerConditionProperty.Info.Clone(triggerConditionName, newTriggerConditionName);

                        var prop = NodeProperty.CreateInstance(this, triggerConditionInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerBoolThresholdProperty != null)
                {
                    var newTriggerBoolThresholdName = PropTriggerThresholdBool + i;
                    if (GetProperty(newTriggerBoolThresholdName) == null)
                    {
                        var triggerBoolThresholdInfo = triggerBoolThresholdProperty.Info.Clone(triggerBoolThresholdName, newTriggerBoolThresholdName);

                        var prop = NodeProperty.CreateInstance(this, triggerBoolThresholdInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerDoubleThresholdProperty != null)
                {
                    var newTriggerDoubleThresholdName = PropTriggerThresholdDouble + i;
                    if (GetProperty(newTriggerDoubleThresholdName) == null)
                    {
                        var triggerDoubleThresholdInfo = triggerDoubleThresholdProperty.Info.Clone(triggerDoubleThresholdName, newTriggerDoubleThresholdName);

                        var prop = NodeProperty.CreateInstance(this, triggerDoubleThresholdInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerIntThresholdProperty != null)
                {
                    var newTriggerIntThresholdName = PropTriggerThresholdInt + i;
                    if (GetProperty(newTriggerIntThresholdName) == null)
                    {
                        var triggerIntThresholdInfo = triggerIntThresholdProperty.Info.Clone(triggerIntThresholdName,
                                                                                             newTriggerIntThresholdName);

                        var prop = NodeProperty.CreateInstance(this, triggerIntThresholdInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerIncrementProperty != null)
                {
                    var newTriggerIncrementName = PropTriggerIncrement + i;
                    if (GetProperty(newTriggerIncrementName) == null)
                    {
                        var triggerIncrementInfo = triggerIncrementProperty.Info.Clone(triggerIncrementName, newTriggerIncrementName);

                        var prop = NodeProperty.CreateInstance(this, triggerIncrementInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerOverrideProperty != null)
                {
                    var newTriggerOverrideName = PropTriggerOverride + i;
                    if (GetProperty(newTriggerOverrideName) == null)
                    {
                        var triggerOverrideInfo = triggerOverrideProperty.Info.Clone(triggerOverrideName, newTriggerOverrideName);

                        // Create a new trigger override property based on the info for the old one
                        var prop = NodeProperty.CreateInstance(this, triggerOverrideInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerLabelProperty != null)
                {
                    var newTriggerPropertyLabelName = PropTriggerLabel + i;
                    if (GetProperty(newTriggerPropertyLabelName) == null)
                    {
                        var labelPropertyInfo = triggerLabelProperty.Info.Clone(triggerLabelName, newTriggerPropertyLabelName);
                        // Drops the template display name's last character and appends the index.
                        labelPropertyInfo.DisplayName = triggerLabelProperty.DisplayName.Remove(triggerLabelProperty.DisplayName.Length - 1) + i;

                        var prop = NodeProperty.CreateInstance(this, labelPropertyInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            //Rebind so that the property changed event fires
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerPortLabelProperty != null)
                {
                    var newTriggerPortLabelName = PropTriggerPortLabel + i;
                    if(GetProperty(newTriggerPortLabelName) == null)
                    {
                        var portLabelPropertyInfo = triggerPortLabelProperty.Info.Clone(triggerPortLabelName, newTriggerPortLabelName);
                        var prop = NodeProperty.CreateInstance(this, portLabelPropertyInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                        
                    }
                }

                if (triggerStateProperty != null)
                {
                    var newTriggerStateName = PropTriggerState + i;
                    if (GetProperty(newTriggerStateName) == null)
                    {
                        var triggerStateInfo = triggerStateProperty.Info.Clone(triggerStateName, newTriggerStateName);
                        triggerStateInfo.DisplayName = string.Concat(TriggerPropertyPrefix, " Trigger State ", i);

                        //For trigger state property, inverters act as senders, but everything else acts as a receiver:
                        if (this is VirtualGPI) {
                            // VirtualGPI gets index 1 set to the trigger number and index 2 set to
                            // 1. Logic and gate modules get 2 and the trigger number. Any other
                            // type keeps the template's netlist indices.
                            triggerStateInfo.NetListIndex1 = i.ToString();
                            triggerStateInfo.NetListIndex2 = "1";
                        }

                        //But for logic gates, which will be considered either for this change, the logic visual editor needs
                        //updating too and will be a separate change
                        if (this is LogicNode ||
                            this is GateModuleNode)
                        {
                            triggerStateInfo.NetListIndex1 = "2";
                            triggerStateInfo.NetListIndex2 = i.ToString();
                        }

                        var prop = NodeProperty.CreateInstance(this, triggerStateInfo);
                        if (prop != null)
                        {
                            AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (triggerPulseProperty != null)
                {
                    var newTriggerPulseName = PropTriggerPulse + i;
                    if (GetProperty(newTriggerPulseName) == null)
                    {
                        var triggerPulseInfo = triggerPulseProperty.Info.Clone(triggerPulseName, newTriggerPulseName);
                        // The pulse clone reuses the trigger-state display name and the same
                        // netlist index rules.
                        triggerPulseInfo.DisplayName = string.Concat(TriggerPropertyPrefix, " Trigger State ", i);

                        //For trigger state property, inverters act as senders, but everything else acts as a receiver:
                        if (this is VirtualGPI)
                        {
                            triggerPulseInfo.NetListIndex1 = i.ToString();
                            triggerPulseInfo.NetListIndex2 = "1";
                        }

                        //But for logic gates, which will be considered either for this change, the logic visual editor needs
                        //updating too and will be a separate change
                        if (this is LogicNode ||
                            this is GateModuleNode)
                        {
                            triggerPulseInfo.NetListIndex1 = "2";
                            triggerPulseInfo.NetListIndex2 = i.ToString();
                        }

                        var triggerPulseProp = NodeProperty.CreateInstance(this, triggerPulseInfo);
                        if (triggerPulseProp != null)
                        {
                            // ForceUpdate is set before the property is added, as
                            // InitializeSubNode does for loaded pulse properties.
                            triggerPulseProp.ForceUpdate = true;
                            AddClonedProperty(triggerPulseProp);
                            RebindPropertyEvents(triggerPulseProp);
                        }
                    }
                }
            }
        }

        #region Calculations

        #region Tests

        /// <summary>
        /// Update state of trigger to change GPO Off property and trigger Recall for dsp
        /// </summary>
        /// <param name="controlIndex">1-based control index</param>
        public void TestTriggerOnDown(int controlIndex)
        {
            // A press always sets the trigger state property to true and sends it.
            SetTriggerPropState(controlIndex, true, true);
        }

        /// <summary>
        /// Clear trigger state so that GPO On property is disabled and updated.
        /// ON state activates off snapshot again.
        /// </summary>
        /// <param name="controlIndex">1-based control index</param>
        public void TestTriggerOnUp(int controlIndex)
        {
            // Release clears the trigger only when its digital control has discrete properties and
            // a remote link. Otherwise the trigger stays on until TestTriggerOff.
            CreatorProperty controlProperty;
            if (!TryGetProperty(PropDigital + controlIndex, out controlProperty))
            {
                return;
            }

            // A button with discrete on/off will not reset on up.
            if (controlProperty.HasDiscreteProperties() && controlProperty.HasRemote())
            {
                // Also reset the trigger state so the off isnt reactivated when on is pressed again
                SetTriggerOverride(controlIndex, false);
                SetTriggerPropState(controlIndex, false, true);
            }
        }
        /// <summary>
        /// Reset trigger state so the GPO Off property is disabled
        /// </summary>
        /// <param name="controlIndex">1-based control index</param>
        public void TestTriggerOff(int controlIndex)
        {
            // Reset the trigger state so the off isnt reactivated when on is pressed again
            SetTriggerOverride(controlIndex, false);
            // Clearing the override before the state means a metering override no longer keeps the
            // trigger on at the next evaluation.
            SetTriggerPropState(controlIndex, false, true);
        }
        

        #endregion

        #region DSP Actions

        /// <summary>
        /// Applies discrete links locally. For each boolean remote property, DISCRETE_HI sets the
        /// opposite of isDown, DISCRETE_LO sets isDown, and DISCRETE_TOGGLE flips the value on
        /// press only. Linked groups follow the same rules on their mute value, and other links and
        /// objects are ignored. Example: on a HI link a press writes false and the release writes
        /// true.
        /// </summary>
        public static void DoDigitalDiscrete(ICreatorObject property, bool isDown)
        {
            if (property == null)
                return;

            // Non-changing Links:
            var remoteProps = property.GetRemoteProperties();
            foreach (var remoteProp in remoteProps)
            {
                if (remoteProp.SrcProperty.PropertyType != typeof (bool))
                    continue;

                if (remoteProp.LinkType == LinkType.DISCRETE_HI)
                {
                    remoteProp.SrcProperty.SetValue(!isDown);
                }
                else if (remoteProp.LinkType == LinkType.DISCRETE_LO)
                {
                    remoteProp.SrcProperty.SetValue(isDown);
                }
                else if (remoteProp.LinkType == LinkType.DISCRETE_TOGGLE)
                {
                    var oldValue = (bool)remoteProp.SrcProperty.GetValue();

                    if (isDown)
                    {
                        remoteProp.SrcProperty.SetValue(!oldValue);
                    }
                }
            }

            // Panel Objects:
            var paramSets = property.GetRemotePanelObjects();
            foreach (var remote in paramSets)
            {
                var group = remote.SrcPanelObject as Group;

                if (group == null)
                {
                    continue;
                }

                switch (remote.LinkType)
                {
                    case LinkType.DISCRETE_HI:
                        group["mute"] = !isDown;
                        break;
                    case LinkType.DISCRETE_LO:
                        group["mute"] = isDown;
                        break;
                    case LinkType.DISCRETE_TOGGLE:
                        if (!isDown)
                            break;
                        // Switch
                        var oldValue = (bool)group["mute"];
                        group["mute"] = !oldValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Replays snapshot links. Each remote property is flushed back, and each distinct owner
        /// node then redraws its port shape once. After the property grid is refreshed, linked
        /// parameter sets and timers are recalled; other panel object types are ignored.
        /// </summary>
        public static void DoDigitalSnapshot(ICreatorObject property)
        {
            if (property == null)
                return;

            // Non-changing Links:
            var remoteProps = property.GetRemoteProperties();
            // Owner nodes are gathered without duplicates, so a node linked through several
            // properties is redrawn only once.
            var nodes = new List<AbstractNode>();

            foreach (var remoteProp in remoteProps)
            {
                remoteProp.Flushback(true, false, false, null);
                if (!nodes.Contains(remoteProp.SrcProperty.OwnerNode))
                {
                    nodes.Add(remoteProp.SrcProperty.OwnerNode);
                }
            }

            foreach (var node in nodes)
            {
                node.UpdatePortShape();
            }

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();


            // Panel Objects:
            var remPanObjs = property.GetRemotePanelObjects();
            foreach (var remPanObj in remPanObjs)
            {
                var panelObject = remPanObj.SrcPanelObject;
                if (panelObject is ParameterSet)
                    ((ParameterSet)panelObject).DoRecall();
                else if (panelObject is PanelObjects.Timers.Timer)
                    ((PanelObjects.Timers.Timer)panelObject).DoRecall();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Re-evaluates triggers 1 through TriggerCount. A trigger is on when its comparison holds,
        /// or when it watches metering and its override is set. Recall is off by default so that
        /// initialisation does not replay links.
        /// </summary>
        protected void InitializePortActivity(bool enableRecall = false)
        {
            for (var i = 1; i <= TriggerCount; i++)
            {
                var shouldActiveTrigger = EvaluateTrigger(i) || GetTriggerOverrideState(i) && TriggerPropertyIsMetering(i);
                SetTriggerState(i, shouldActiveTrigger, enableRecall);
            }
        }

        #region Link Management Routines
        #region Event Handlers

        /// <summary>
        /// Empty here, so subclasses can react when a panel object is linked.
        /// </summary>
        protected virtual void onProperty_RemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
        }

        /// <summary>
        /// When a parameter set is unlinked from a trigger property, this deletes the matching wire
        /// to a recall node. The property's index picks the bottom port. A wire is detached from
        /// both ports and removed when its far end is a recall node whose set at that port
        /// (1-based) is the removed one. Selected links are kept, and nothing is removed while the
        /// rebinding flag is set.
        /// </summary>
        protected virtual void onProperty_RemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            var property = args.OwnerObject as NodeProperty;
            if (property == null)
                return;

            // Control names are 1-based and ports zero-based. The count check skips indices past
            // the last port.
            var portIndex = ParseControlIndex(property.Name)-1;
            
            if (BottomPorts.Count <= portIndex)
                return;
            var port = BottomPorts[portIndex];

            var links = port.Links;
            foreach (IGoLink goLink in links)
            {
                if (!(goLink is GraphLink link)) continue;

                var fromNode = link.FromAbstractNode;
                var toNode = link.ToAbstractNode;
                var otherNode = (fromNode == null ? toNode : (fromNode.Equals(this) ? toNode : fromNode));
                if (!(otherNode is PsetRecallNode recallNode)) continue;

                // The far port is the to-port when this node is the from-node.
                var otherPort = fromNode.Equals(this) ? link.ToNodePort : link.FromNodePort;
                var paramSet = recallNode.GetParameterSetAtIndex(otherPort.Index + 1);

                if (!(paramSet != null && paramSet == args.RemotePanelObject.SrcPanelObject)) continue;

                if (!link.IsSelectedGraphLink && !_bypassWireRemoval)
                {
                    link.FromNodePort.RemoveLink(link);
                    link.ToNodePort.RemoveLink(link);

                    port.RemoveLink(link);

                    link.Remove();
                }
            }
        }

        /// <summary>
        /// Outside deserialization, when a boolean action of another logic module is linked to one
        /// of these trigger properties, the action is set at once to the trigger's current state
        /// from TriggerStates. The event is forwarded afterwards in every case.
        /// </summary>
        protected virtual void onProperty_RemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            var property = sender as CreatorProperty;
            var logicModule = args.RemoteNode as LogicModuleNode;

            if (property != null && logicModule != null)
            {
                // The index comes from the sender's name, so a name ending in 3 reads
                // TriggerStates[2].
                var controlIndex = ParseControlIndex(property.Name);
                var remoteProperty = args.RemoteProperty.SrcProperty;

                var isActionProperty = logicModule.PropertyIsActionProperty(remoteProperty);
                if (isActionProperty && remoteProperty.PropertyType == typeof (bool) && !ProjectFileDeserializer.IsDeserializing)
                {
                    // On bool actions, remotely sync the value on property added:
                    remoteProperty.SetValue(TriggerStates[controlIndex - 1]);
                }
            }

            if (RemotePropertyAdded != null)
            {
                RemotePropertyAdded(this, args);
            }
        }

        /// <summary>
        /// When another module's action state is unlinked, the wires on that module's top port for
        /// the action are cleared, unless the route manager is suppressing link removal. A boolean
        /// action is also dropped back to false. The action index here is zero-based.
        /// </summary>
        protected virtual void onProperty_RemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            var remoteProperty = args.RemoteProperty.SrcProperty;
            var logicModule = args.RemoteNode as LogicModuleNode;

            int propIndex;
            if (remoteProperty != null && logicModule != null && logicModule.PropertyIsActionProperty(remoteProperty, out propIndex))
            {
                // When we remove an event (action, not trigger), it removes the port link in rx graphview :)
                if (logicModule.TopPorts != null && logicModule.TopPorts.Count > propIndex &&
                    !LogicRouteManager.Instance.TempSuppressLinkRemovalFromLogicOut)
                    logicModule.TopPorts[propIndex].ClearLinks();

                // Also, boolean actions send an off if their action is dropped
                if (remoteProperty.PropertyType == typeof(bool))
                {
                    remoteProperty.SetValue(false);
                }
            }

            if (RemotePropertyRemoved != null)
            {
                RemotePropertyRemoved(this, args);
            }
        }

        #endregion

        #region Property Indexing

        /// <summary>
        /// A property counts as a trigger property when its name starts with the trigger-state
        /// prefix, or when any trigger 1 through TriggerCount watches it.
        /// </summary>
        public bool PropertyIsTriggerProperty(CreatorProperty property)
        {
            if (property.Name.StartsWith(PropTriggerState))
                return true;

            for (var i = 0; i < TriggerCount; i++)
            {
                var triggerProp = GetTriggerProperty(i + 1);

                if (triggerProp != null && triggerProp.Equals(property))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches with Equals against each action's resolved state property.
        /// </summary>
        public bool PropertyIsActionProperty(CreatorProperty property)
        {
            for (var i = 0; i < ActionCount; i++)
            {
                var actProp = GetActionStateProperty(i + 1);
                if (actProp != null && actProp.Equals(property))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// index is zero-based and -1 when nothing matches. It is assigned before each comparison,
        /// so a match returns its own position.
        /// </summary>
        public bool PropertyIsActionProperty(CreatorProperty property, out int index)
        {
            for (var i = 0; i < ActionCount; i++)
            {
                index = i;
                var actProp = GetActionStateProperty(i + 1);
                if (actProp != null && actProp.Equals(property))
                {
                    return true;
                }
            }

            index = -1;
            return false;
        }

        #endregion

        #region Port Activity Management



        /// <summary>
        /// Skips indices past the last bottom port and indicators already in that state, so
        /// downstream recalls only fire on a real transition.
        /// </summary>
        protected void SetBottomLogicPortActivity(int index, bool active)
        {
            if (index >= BottomPorts.Count || BottomPorts[index].IndicatorActive == active)
                return;

            BottomPorts[index].IndicatorActive = active;
            UpdateDownstreamLogicRoutePorts(index, active);
        }

        /// <summary>
        /// Unlike the bottom version, this propagates upstream even when the indicator already has
        /// the value.
        /// </summary>
        protected void SetTopLogicPortActivity(int index, bool active)
        {
            if (index >= TopPorts.Count)
                return;

            TopPorts[index].IndicatorActive = active;
            UpdateUpstreamLogicRoutePorts(index, active);
        }

        /// <summary>
        /// Searches for linked node/property, if node is a presetrecall set, update presetrecall port indicator and check if
        /// linked node is a logic route, also update indicator and link port. Check if lineked node is a logic metering trigger
        /// and if so check set the port indicator
        /// </summary>
        protected void UpdateDownstreamLogicRoutePorts(int index, bool active)
        {
            // index is zero-based. Each wire is checked for a recall node at either end, the
            // to-end first. On activation that node recalls the set at its port's 1-based index,
            // and the port indicator follows the state. Route receivers at either end, and a
            // serial output at the to-end, get their port activity updated.
            var portWires = BottomPorts[index].Links;
            foreach (GraphLink goLink in portWires)
            {
                var node = goLink.ToAbstractNode as PsetRecallNode;
                if (node != null)
                {
                    var port = (NodePort)goLink.ToPort;

                    if (active)
                        node.RecallParameterSet(port.Index + 1);

                    port.IndicatorActive = active;
                }
                else
                {
                    node = goLink.FromAbstractNode as PsetRecallNode;
                    if (node != null)
                    {
                        var port = (NodePort)goLink.FromPort;

                        if (active)
                            node.RecallParameterSet(port.Index + 1);

                        port.IndicatorActive = active;
                    }
                }

                var logicPsetNode = goLink.ToAbstractNode as LogicRouteRx;
                if (logicPsetNode != null)
                {
                    var port = (NodePort)goLink.ToPort;
                    var logicPortIndex = port.Index;

                    logicPsetNode.SetLogicPortActivity(logicPortIndex, active);
                }
                else
                {
                    logicPsetNode = goLink.FromAbstractNode as LogicRouteRx;
                    if (logicPsetNode != null)
                    {
                        var port = (NodePort)goLink.FromPort;
                        var logicPortIndex = port.Index;

                        logicPsetNode.SetLogicPortActivity(logicPortIndex, active);
                    }
                }

                var serialOutNode = goLink.ToAbstractNode as Serialout;

                if (serialOutNode != null)
                {
                    var port = (NodePort)goLink.ToPort;
                    var logicPortIndex = port.Index;

                    serialOutNode.SetLogicPortActivity(logicPortIndex, active);
                }
            }
        }

        /// <summary>
        /// Searches for linked node/property, if node is a  logic route, also update  indicator and link port
        /// check if linked node is a logic action and if so check set the port indicator
        /// </summary>
        protected void UpdateUpstreamLogicRoutePorts(int index, bool active)
        {
            // Trigger this port if it is a no-meter 
            var portWires = TopPorts[index].Links;
            // Mirrors action activity to route transmitters at either end and to serial inputs at
            // the from-end, using their zero-based port index.
            foreach (GraphLink goLink in portWires)
            {
                var logicPsetNode = goLink.FromAbstractNode as LogicRouteTx;

                if (logicPsetNode != null)
                {
                    var port = (NodePort)goLink.FromPort;
                    var logicPortIndex = port.Index;

                    logicPsetNode.SetLogicPortActivity(logicPortIndex, active);
                }
                else
                {
                    logicPsetNode = goLink.ToAbstractNode as LogicRouteTx;
                    if (logicPsetNode != null)
                    {
                        var port = (NodePort)goLink.ToPort;
                        var logicPortIndex = port.Index;

                        logicPsetNode.SetLogicPortActivity(logicPortIndex, active);
                    }
                }

                var serialInNode = goLink.FromAbstractNode as Serialin;

                if (serialInNode != null)
                {
                    var port = (NodePort)goLink.FromPort;
                    var logicPortIndex = port.Index;

                    serialInNode.SetLogicPortActivity(logicPortIndex, active);
                }
            }
        }

        #endregion

        #endregion

        #region Calculations

        /// <summary>
        /// index is 1-based. The port indicator and stored state are written even when unchanged.
        /// Only a real change raises TriggerStateChanged and, offline with recall enabled, replays
        /// links: turning on runs the ON snapshot and a discrete press, turning off runs the OFF
        /// snapshot and a discrete release.
        /// </summary>
        protected virtual void SetTriggerState(int index, bool newState, bool enableRecall = true)
        { 
            var oldState = TriggerStates[index - 1]; // Subtract one for zero-based lists
            SetBottomLogicPortActivity(index - 1, newState);
            TriggerStates[index - 1] = newState;

            if (oldState == newState)
                return;

            // For the event:
            OnTriggerStateChanged(index, TriggerStates[index - 1]);

            if (!IDEForm.Instance.IsOnline && enableRecall)
            {
                // Do it:
                CreatorProperty controlProperty;

                if (TriggerStates[index - 1])
                {
                    if (TryGetProperty(PropDigitalOn + index, out controlProperty))
                        DoDigitalSnapshot(controlProperty);

                    // Discrete
                    if (TryGetProperty(PropDigital + index, out controlProperty))
                        DoDigitalDiscrete(controlProperty, true);
                }
                else if (!TriggerStates[index - 1])
                {
                    if (TryGetProperty(PropDigitalOff + index, out controlProperty))
                        DoDigitalSnapshot(controlProperty);

                    // Discrete
                    if (TryGetProperty(PropDigital + index, out controlProperty))
                        DoDigitalDiscrete(controlProperty, false);
                }
            }
        }

        /// <summary>
        /// The handler is copied to a local before the null check, the usual pattern for raising an
        /// event.
        /// </summary>
        protected virtual void OnTriggerStateChanged(int triggerIndex, bool newState)
        {
            var handler = TriggerStateChanged;

            if (handler != null)
            {
                handler(this, new TriggerStateChangedEventArgs(triggerIndex, newState));
            }
        }

        /// <summary>
        /// Every trigger reports digital input mode unless a subclass overrides this.
        /// </summary>
        public virtual GPI.InputMode GetInputMode(int controlIndex)
        {
            // Input
            return GPI.InputMode.Digital;
        }

        /// <summary>
        /// After loading, triggers whose state property is true are marked on directly in
        /// TriggerStates, without SetTriggerState, so no event or recall happens. Triggers are
        /// skipped when the list is missing or too short. Port visibility is refreshed because
        /// deserialization skipped it.
        /// </summary>
        public override void PostLoadSetup()
        {
            base.PostLoadSetup();
            // Initialize logic port activities
            for (var i = 0; i < TriggerCount; i++)
            {
                //if trigger state is on and TriggerStates list exists, set port active indicator to true
                if (GetTriggerPropState(i + 1) && TriggerStates != null && TriggerStates.Count > i)
                    TriggerStates[i] = true;
            }

            RefreshLogicPortVisibility();
        }

        #region Copy/Paste Features

        /// <summary>
        /// The copy takes this node's logic visibility. A base copy that is not a logic module
        /// yields null.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            var copyRecallNode = base.CreateCopyNode() as LogicModuleNode;
            if (copyRecallNode == null)
                return null;

            copyRecallNode.LogicVisible = LogicVisible;

            return copyRecallNode;

        }

        #endregion

        #region Logic Utils

        /// <summary>
        /// Returns empty text when the port-label property is missing, which the label getters turn
        /// into the port number.
        /// </summary>
        public string GetTriggerPortLabel(int index)
        {
            CreatorProperty triggerPortLabel;
            return TryGetProperty(PropTriggerPortLabel + index, out triggerPortLabel) ? triggerPortLabel.GetValueString() : string.Empty;
        }

        public string GetActionPortLabel(int index)
        {
            CreatorProperty actionPortLabel;
            return TryGetProperty(PropActionPortLabel + index, out actionPortLabel) ? actionPortLabel.GetValueString() : string.Empty;
        }

        /// <summary>
        /// Looks the state up in two steps: actionProperty N holds the name of another property,
        /// and that property is the action's state. If actionProperty2 holds the text X, the
        /// property named X is returned. Null when either step fails or the result is not a
        /// NodeProperty.
        /// </summary>
        public NodeProperty GetActionStateProperty(int index)
        {
            CreatorProperty actionProperty;
            if (TryGetProperty(PropActionProperty + index, out actionProperty))
            {
                var actionName = actionProperty.GetValueString();

                CreatorProperty statePorp;
                if (TryGetProperty(actionName, out statePorp))
                {
                    return statePorp as NodeProperty;
                }
            }

            return null;
        }

        /// <summary>
        /// A missing trigger property reads as false.
        /// </summary>
        public bool GetTriggerPropState(int index)
        {
            var triggerProp = GetTriggerProp(index);

            return triggerProp != null && (bool) triggerProp.GetValue();
        }

        /// <summary>
        /// Reads actionState N directly, without GetActionStateProperty's indirection. A missing
        /// property reads as false.
        /// </summary>
        public bool GetActionPropState(int index)
        {
            CreatorProperty actionProperty;
            return TryGetProperty(PropActionState + index, out actionProperty) && (bool)actionProperty.GetValue();
        }

        /// <summary>
        /// Returns false when no actionState property exists for the index.
        /// </summary>
        public bool SetActionPropState(int index, bool value, bool sendParameter = true)
        {
            CreatorProperty actionProperty;
            if (TryGetProperty(PropActionState + index, out actionProperty))
            {
                actionProperty.SetValue(value, sendParameter, true, true, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whether a trigger state property exists for the index.
        /// </summary>
        public bool SetTriggerPropState(int index, bool value, bool sendParameter = true)
        {
            CreatorProperty triggerState;
            if (TryGetProperty(PropTriggerState + index, out triggerState))
            {
                triggerState.SetValue(value, sendParameter, true, true, true);
                return true;
            }
            return false;
        }

        public bool GetTriggerOverrideState(int index)
        {
            CreatorProperty triggerStateOverride;

            return TryGetProperty(PropTriggerOverride + index, out triggerStateOverride) &&
                   (bool)triggerStateOverride.GetValue();
        }

        public void SetTriggerOverride(int index, bool value)
        {
            CreatorProperty triggerStateOverride;
            if (TryGetProperty(PropTriggerOverride + index, out triggerStateOverride))
            {
                triggerStateOverride.SetValue(value);
            }
        }

        /// <summary>
        /// Compares the watched value with its threshold. Booleans support only EqualTo and
        /// NotEqualTo. Integers and doubles use hysteresis for Above: with threshold 10 and
        /// increment 2, a value of 10 turns an off trigger on, 9 keeps it on, and 8 turns it off.
        /// Below mirrors this: on at 10 or less, off at 12 or more. Other types, or no watched
        /// property, give false.
        /// </summary>
        protected virtual bool EvaluateTrigger(int triggerIndex)
        {
            var triggerProperty = GetTriggerProperty(triggerIndex);
            if (triggerProperty == null)
                return false;

            var propertyType = GetTriggerPropertyType(triggerIndex);
            var triggerCondition = GetTriggerCondition(triggerIndex);

            var triggerCurrentValue = triggerProperty.GetValue();
            var triggerThresholdValue = GetTriggerThresholdValue(triggerIndex);
            var triggerIncrement = GetTriggerIncrement(triggerIndex);

            if (propertyType == typeof(bool))
            {
                var boolCurrentValue = (bool)triggerCurrentValue;
                var boolThresholdValue = (bool)triggerThresholdValue;

                //Can't really have above or below for bools
                switch (triggerCondition)
                {
                    case TriggerCondition.EqualTo:
                        return (boolCurrentValue == boolThresholdValue);
                    case TriggerCondition.NotEqualTo:
                        return (boolCurrentValue != boolThresholdValue);
                    default:
                        return false;
                }
            }
            else if (propertyType == typeof(int))
            {
                // Above and Below start from the stored state, so inside the band the previous
                // result holds. TriggerStates must already be allocated.
                var currentState = TriggerStates[triggerIndex - 1];
                var intCurrentValue = Convert.ToInt32(triggerCurrentValue);
                var intThresholdValue = Convert.ToInt32(triggerThresholdValue);

                var newState = currentState;

                switch (triggerCondition)
                {
                    case TriggerCondition.EqualTo:
                        newState = (intCurrentValue == intThresholdValue);
                        break;
                    case TriggerCondition.NotEqualTo:
                        newState = (intCurrentValue != intThresholdValue);
                        break;
                    case TriggerCondition.Above:
                        {
                            var unStateLimit = (intThresholdValue - (int)triggerIncrement);

                            if (!currentState && intCurrentValue >= intThresholdValue)
                            {
                                newState = true;
                            }
                            if (intCurrentValue <= unStateLimit)
                            {
                                newState = false;
                            }

                        }
                        break;
                    case TriggerCondition.Below:
                        {
                            var unStateLimit = (intThresholdValue + (int)triggerIncrement);

                            if (!currentState && intCurrentValue <= intThresholdValue)
                            {
                                newState = true;
                            }
                            if (intCurrentValue >= unStateLimit)
                            {
                                newState = false;
                            }
                        }
                        break;
                }
                return newState;

            }
            else if (propertyType == typeof(double))
            {
                var currentState = TriggerStates[triggerIndex - 1];
                var doubleCurrentValue= Convert.ToDouble(triggerCurrentValue);
                var doubleThresholdValue = Convert.ToDouble(triggerThresholdValue);

                var newState = currentState;
                

                switch (triggerCondition)
                {
                    case TriggerCondition.EqualTo:
                        // Equality uses DoubleComparisonTolerance instead of an exact comparison.
                        newState =  Math.Abs(doubleCurrentValue - doubleThresholdValue) < DoubleComparisonTolerance;
                        break;
                    case TriggerCondition.NotEqualTo:
                        newState = Math.Abs(doubleCurrentValue - doubleThresholdValue) > DoubleComparisonTolerance;
                        break;
                    case TriggerCondition.Above:
                        {
                            var unStateLimit = doubleThresholdValue - triggerIncrement;

                            if (!currentState && doubleCurrentValue >= doubleThresholdValue)
                            {
                                newState = true;
                            }

                            if (doubleCurrentValue <= unStateLimit)
                            {
                                newState = false;
                            }
                        }
                        break;
                    case TriggerCondition.Below:
                        {
                            var unStateLimit = (doubleThresholdValue + (double)triggerIncrement);

                            if (!currentState && doubleCurrentValue <= doubleThresholdValue)
                            {
                                newState = true;
                            }

                            if (doubleCurrentValue >= unStateLimit)
                            {
                                newState = false;
                            }
                        }
                        break;
                }

                return newState;
            }
            return false;
        }

        /// <summary>
        /// Returns the ordinal metering index with a negative so M1 can pass it on to the 
        /// dsp
        /// </summary>
        /// <param name="index">Index of the trigger</param>
        /// <returns></returns>
        private int GetIndexOfMeteringTrigger(int index)
        {
            // A selection such as metering3 yields -3. Anything else, including metering with no
            // number, yields 0.
            CreatorProperty triggerProperty;
            if (TryGetProperty(PropTriggerProperty + index, out triggerProperty))
            {
                string propValue = triggerProperty.GetValue().ToString();
                if (propValue.StartsWith("metering"))
                {
                    propValue = propValue.Replace("metering", string.Empty);
                    int meteringIndex;
                    if (int.TryParse(propValue, out meteringIndex))
                    {
                        return meteringIndex *-1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Collects every 1-based trigger index that watches this property, since several triggers
        /// can watch the same one.
        /// </summary>
        private int[] GetIndicesOfTriggersWithProperty(CreatorProperty property)
        {
            var indices = new List<int>();
            for (var i = 1; i <= TriggerCount; ++i)
            {
                var triggerProp = GetTriggerProperty(i);

                if (triggerProp != null && triggerProp.Equals(property))
                {
                    indices.Add(i);
                }
            }

            return indices.ToArray();
        }

        /// <summary>
        /// Collects every 1-based action index whose resolved state property is this one.
        /// </summary>
        private int[] GetIndicesOfActionsWithProperty(CreatorProperty property)
        {
            var indices = new List<int>();
            for (var i = 1; i <= ActionCount; ++i)
            {
                var statePorp = GetActionStateProperty(i);

                if (statePorp != null && statePorp.Equals(property))
                {
                    indices.Add(i);
                }
            }

            return indices.ToArray();
        }

        /// <summary>
        /// Any property with a first netlist index may be offered as a trigger source.
        /// </summary>
        public List<CreatorProperty> GetAvailableTriggerProperties()
        {
            return Properties.Where(prop => !string.IsNullOrEmpty(prop.NetListIndex1)).ToList();
        }

        /// <summary>
        /// A missing condition property reads as EqualTo. The stored value is converted to int and
        /// cast to TriggerCondition.
        /// </summary>
        public TriggerCondition GetTriggerCondition(int index)
        {
            CreatorProperty triggerProperty;
            return TryGetProperty(PropTriggerCondition + index, out triggerProperty) ? (TriggerCondition)Convert.ToInt32(triggerProperty.GetValue()) : TriggerCondition.EqualTo;
        }

        /// <summary>
        /// Netlist letters are A for above, B for below, E for equal and N for not equal, with E as
        /// the fallback. For the OFF side of non-boolean triggers the condition is inverted, so an
        /// Above trigger's OFF side is written as B and EqualTo becomes N.
        /// </summary>
        public char GetTriggerConditionForNetlist(int index, bool off = false)
        {
            var value = GetTriggerCondition(index);

            // Invert Off trigger conditions (from above to below), except for boolean triggers
            if (off && GetTriggerPropertyType(index) != typeof(bool))
            {
                switch (value)
                {
                    case TriggerCondition.Above:
                        value = TriggerCondition.Below;
                        break;
                    case TriggerCondition.Below:
                        value = TriggerCondition.Above;
                        break;
                    case TriggerCondition.EqualTo:
                        value = TriggerCondition.NotEqualTo;
                        break;
                    case TriggerCondition.NotEqualTo:
                        value = TriggerCondition.EqualTo;
                        break;
                }
            } 

            switch (value)
            {
                case TriggerCondition.Above:
                    return 'A';
                case TriggerCondition.Below:
                    return 'B';
                case TriggerCondition.EqualTo:
                    return 'E';
                case TriggerCondition.NotEqualTo:
                    return 'N';
                default:
                    return 'E';
            }
        }

        /// <summary>
        /// Metering triggers always use 0.25. Others use the stored increment, or 0.0 when it is
        /// missing.
        /// </summary>
        public virtual double GetTriggerIncrement(int index)
        {
            if (TriggerPropertyIsMetering(index))
                return 0.25;

            CreatorProperty increment;
            return TryGetProperty(PropTriggerIncrement + index, out increment)
                       ? (double)increment.GetValue()
                       : 0.0;
        }

        /// <summary>
        /// Writes the same increment to every trigger that has an increment property.
        /// </summary>
        public void SetAllTriggerIncrementValues(double value)
        {
            for (int i = 0; i < TriggerCount; i++)
            {
                CreatorProperty increment;
                if (TryGetProperty(PropTriggerIncrement + (i+1), out increment))
                {
                    increment.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Null when the trigger watches no property.
        /// </summary>
        public Type GetTriggerPropertyType(int index)
        {
            var property = GetTriggerProperty(index);
            return property?.PropertyType;
        }

        public bool GetTriggerThresholdBool(int index)
        {
            CreatorProperty threshholdProperty;

            return TryGetProperty(PropTriggerThresholdBool + index, out threshholdProperty) && (bool)threshholdProperty.GetValue();
        }

        /// <summary>
        /// Netlist letters for the boolean threshold are O for true and F for false. The OFF side
        /// inverts the value first, so a true threshold writes F. A missing property writes F in
        /// both cases.
        /// </summary>
        public char GetTriggerThresholdBoolForNetlist(int index, bool off = false)
        {
            CreatorProperty threshholdProperty;
            
            if (!TryGetProperty(PropTriggerThresholdBool + index, out threshholdProperty))
                return 'F';

            var value = (bool)threshholdProperty.GetValue();

            if (off)
            {
                value = !value;
            }

            if (!value)
                return 'F';

            return 'O';
        }

        public double GetTriggerThresholdDouble(int index)
        {
            CreatorProperty threshholdProperty;

            return TryGetProperty(PropTriggerThresholdDouble + index, out threshholdProperty) ? (double)threshholdProperty.GetValue() : 0.0;
        }

        /// <summary>
        /// Metering triggers always write the string 0.5. For doubles the OFF side moves by the
        /// increment: Above 10 with increment 2 writes 8, Below 10 writes 12, and other conditions
        /// keep 10. Booleans give O or F, ints the stored threshold, and any other type null.
        /// </summary>
        public virtual object GetTriggerThresholdForNetlist(int index, bool off = false)
        {
            var propertyType = GetTriggerPropertyType(index);

            //Metering values go here too
            if (TriggerPropertyIsMetering(index))
            {
                return "0.5";
            }

            if (propertyType == typeof(double))
            {
                var doubleThreshold = GetTriggerThresholdDouble(index);
                if (off)
                {
                    var increment = GetTriggerIncrement(index);
                    switch (GetTriggerCondition(index))
                    {
                        case TriggerCondition.Above:
                            doubleThreshold -= increment;
                            break;
                        case TriggerCondition.Below:
                            doubleThreshold += increment;
                            break;
                    }
                }
                return doubleThreshold;
            }

            if (propertyType == typeof(bool))
            {
                return GetTriggerThresholdBoolForNetlist(index, off);
            }

            if (propertyType == typeof(int))
            {
                return GetTriggerThresholdInt(index);
            }

            return null;
        }

        public int GetTriggerThresholdInt(int index)
        {
            CreatorProperty threshholdProperty;

            return TryGetProperty(PropTriggerThresholdInt + index, out threshholdProperty) ? (int)threshholdProperty.GetValue() : 0;
        }

        /// <summary>
        /// Same dispatch for runtime evaluation, without the OFF adjustment. Metering again gives
        /// the string 0.5.
        /// </summary>
        public virtual object GetTriggerThresholdValue(int index)
        {
            var propertyType = GetTriggerPropertyType(index);

            //Metering values go here too
            if (TriggerPropertyIsMetering(index))
            {
                return "0.5";
            }

            if (propertyType == typeof(double))
            {
                return GetTriggerThresholdDouble(index);
            }

            if (propertyType == typeof(bool))
            {
                return GetTriggerThresholdBool(index);
            }

            if (propertyType == typeof(int))
            {
                return GetTriggerThresholdInt(index);
            }

            return null;
        }

        /// <summary>
        /// A trigger watches metering when its trigger property's value text begins with metering.
        /// </summary>
        public bool TriggerPropertyIsMetering(int index)
        {
            CreatorProperty triggerProperty;
            if (!TryGetProperty(PropTriggerProperty + index, out triggerProperty))
                return false;

            return triggerProperty.GetValue().ToString().StartsWith("metering");
        }

        #endregion

        /// <summary>
        /// Turns a new logic wire into links. Outside deserialization it runs for every node;
        /// during it, only for gate modules and serial nodes. A recall node's set is linked to this
        /// trigger. Route transmitters and receivers are followed through the route manager to the
        /// recall node or module feeding them. Two directly wired modules get the origin's action
        /// linked to the destination's trigger. The base handler runs every time.
        /// </summary>
        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            // Note: New Link -> Node Graph is now responsible for Old Link -> New Link mapping
            if (!ProjectFileDeserializer.IsDeserializing || this is GateModuleNode || this is Serialout || this is Serialin)
            {
                // Setting input metering to an input trigger (old logic link mode)
                var port = args.OwnerPort;
                var destPort = args.ToPort;
                var originPort = args.FromPort;

                if (port.IsLogicPort)
                {
                    var originNode = args.Link.FromAbstractNode;
                    var destinationNode = args.Link.ToAbstractNode;

                    if (originNode == null || destinationNode == null)
                        return;

                    var otherNode = originNode.Equals(this) ? destinationNode : originNode;

                    // guestPort is the far node's port on the wire, and hostPort is this node's
                    // port.
                    var guestPort = originNode.Equals(this) ? destPort : originPort;
                    var hostPort = originNode.Equals(this) ? originPort : destPort;

                    if (otherNode is PsetRecallNode)
                    {
                        var node = otherNode as PsetRecallNode;

                        // I am the trigger, process the action set, notify for others to find me
                        int indexSelf = port.Index+1;
                        // This port's 1-based number picks the digital property, and the recall
                        // port's 1-based number picks the set.
                        int indexOther = guestPort.Index+1;
                        AddParamSetToSelfTrigger(node.GetParameterSetAtIndex(indexOther), indexSelf);
                        // The far port's indicator copies this port's, so a set that is already
                        // active shows as such.
                        if (guestPort != null)
                            guestPort.IndicatorActive = hostPort.IndicatorActive;

                        node.AddDelegate(this);
                    }
                    else if (otherNode is LogicRouteTx)
                    {

                        var logicPsetNode = otherNode as LogicRouteTx;

                        int portIndex = guestPort.Index;
                        int indexSelf = port.Index + 1;

                        AbstractNode tempNode;
                        int tempIndex;

                        // A transmitter resolves to a single source. Its zero-based port index is
                        // made 1-based for the set lookup or for the other module's action or
                        // trigger.
                        LogicRouteManager.Instance.GetSourceNodeAndPortIndex(logicPsetNode, portIndex, out tempNode,
                                                                             out tempIndex);

                        //Does something similar to a recall with a Pset, but instead uses the logic route manager to get port linked objs:
                        if(tempNode is PsetRecallNode)
                        {
                            var recallNode = tempNode as PsetRecallNode;
                            AddParamSetToSelfTrigger(recallNode.GetParameterSetAtIndex(tempIndex + 1), indexSelf); // convert to 1-based
                            if (guestPort != null)
                                guestPort.IndicatorActive = hostPort.IndicatorActive;

                            recallNode.AddDelegate(this);
                        }
                        else if(tempNode is LogicModuleNode)
                        {
                            var otherLogicModuleNode = tempNode as LogicModuleNode;
                            var indexTxSelf = hostPort.Index + 1;
                            var indexOther = tempIndex + 1;

                            // Both nodes are flagged while the link is made and unflagged right
                            // after.
                            otherLogicModuleNode.SettingTriggers = true;
                            SettingTriggers = true;
                            AddSelfActionToOtherTrigger(otherLogicModuleNode, indexOther, indexTxSelf);
                            otherLogicModuleNode.SettingTriggers = false;
                            SettingTriggers = false;

                        }
                    }
                    else if (otherNode is LogicRouteRx)
                    {

                        var logicPsetNode = otherNode as LogicRouteRx;

                        int portIndex = guestPort.Index;
                        int indexSelf = port.Index + 1;

                        // Get all items going into this routing port:
                        List<AbstractNode> tempNodes;
                        List<int> tempIndices;
                        // A receiver may have several sources. Each resolved recall node or logic
                        // module is linked in turn, with the same rules as for a transmitter.
                        LogicRouteManager.Instance.GetSourceNodesAndPortIndices(logicPsetNode, portIndex, out tempNodes,
                                                                                out tempIndices);

                        if (tempNodes != null)
                        {
                            //Does something similar to a recall with a Pset, but instead uses the logic route manager to get port linked objs:
                            for (var i = 0; i < tempNodes.Count; i++)
                            {
                                var tempNode = tempNodes[i];
                                var tempIndex = tempIndices[i];

                                if (tempNode is PsetRecallNode)
                                {
                                    var recallNode = tempNode as PsetRecallNode;
                                    AddParamSetToSelfTrigger(recallNode.GetParameterSetAtIndex(tempIndex + 1), indexSelf); // convert to 1-based
                                    if (guestPort != null)
                                        guestPort.IndicatorActive = hostPort.IndicatorActive;

                                    recallNode.AddDelegate(this);
                                }
                                else if (tempNode is LogicModuleNode)
                                {
                                    var otherLogicModuleNode = tempNode as LogicModuleNode;
                                    var indexRxSelf = hostPort.Index + 1;
                                    var indexTxOther = tempIndex + 1;

                                    otherLogicModuleNode.SettingTriggers = true;
                                    SettingTriggers = true;
                                    AddOtherActionToSelfTrigger(otherLogicModuleNode, indexTxOther, indexRxSelf);
                                    otherLogicModuleNode.SettingTriggers = false;
                                    SettingTriggers = false;
                                }
                            }
                        }
                    }
                    else if (otherNode is LogicModuleNode)
                    {
                        // On a direct wire the origin port is the action side and the destination
                        // port the trigger side, whichever node this handler belongs to.
                        var indexSelf = (((args.Link.Origin as NodePort).Index)+1);

                        var indexOther = (((args.Link.Destination as NodePort).Index)+1);

                        var actionOutNode = args.Link.OriginNode as LogicModuleNode;

                        var triggerInNode = args.Link.DestinationNode as LogicModuleNode;

                        triggerInNode.SettingTriggers = true;
                        SettingTriggers = true;
                        actionOutNode.AddSelfActionToOtherTrigger(triggerInNode, indexOther, indexSelf);
                        triggerInNode.SettingTriggers = false;
                        SettingTriggers = false;

                    }
                }
            }

            base.Port_OnLinkConnected(sender, args);
        }

        /// <summary>
        /// Returns a for a LogicIn port on top or a LogicOut port on the bottom, and b for the
        /// other two combinations. Non-logic ports throw ArgumentException.
        /// </summary>
        private static PortAction PickLogicPortAction(NodePort port, PortAction a, PortAction b)
        {
            if (PortKind.LogicIn != port.PortKind && PortKind.LogicOut != port.PortKind)
            {
                throw new ArgumentException("PickLogicPortAction() expects Logic type PortKind");
            }

            bool actionState = PortKind.LogicIn == port.PortKind;
            if (PortAlign.BOTTOM == port.PortAlign)
            {
                actionState = !actionState;
            }

            if (actionState)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Reverses Port_OnLinkConnected for a removed logic wire. Sets are unlinked from this
        /// trigger and recall indicators are reset; action links between logic modules are removed,
        /// following routes through the route manager. It also runs during deserialization, and it
        /// does not call the base handler.
        /// </summary>
        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            if (args.OwnerPort.IsLogicPort)
            {
                var port = args.OwnerPort;
                var destPort = args.ToPort;
                var originPort = args.FromPort;

                // portIndex is this node's 1-based port number.
                int portIndex = port.Index + 1;

                var originNode = args.Link.FromAbstractNode;
                var destinationNode = args.Link.ToAbstractNode;

                if (originNode == null || destinationNode == null)
                    return;

                var otherNode = originNode.Equals(this) ? destinationNode : originNode;

                if (otherNode is PsetRecallNode)
                {
                    PsetRecallNode node = (PsetRecallNode)otherNode;

                    var guestPort = originNode.Equals(this) ? destPort : originPort;
                    int otherPortIndex = guestPort.Index + 1;

                    RemoveParamSetFromSelfTrigger(node.GetParameterSetAtIndex(otherPortIndex), portIndex);

                    // Reset port activity
                    if (guestPort != null)
                        guestPort.IndicatorActive = false;

                    // Remove event listener
                    node.ParamsetIndexChanged -= PsetRecallNode_ParamsetIndexChanged;
                }
                else if (otherNode is LogicRouteTx)
                {
                    var logicPsetNode = otherNode as LogicRouteTx;

                    // Get the source node and port from the logic route node and port is connected to
                    var guestPort = originNode.Equals(this) ? destPort : originPort;
                    
                    int otherPortIndex;
                    AbstractNode otherNodeSource;
                    LogicRouteManager.Instance.GetSourceNodeAndPortIndex(logicPsetNode, guestPort.Index,
                                                                         out otherNodeSource, out otherPortIndex);

                    //Does something similar to a recall with a Pset, but instead uses the logic route manager to get port linked objs:
                    otherPortIndex++; // Convert to 1-based

                    if (otherNodeSource is PsetRecallNode)
                    {
                        var recallNode = otherNodeSource as PsetRecallNode;

                        RemoveParamSetFromSelfTrigger(recallNode.GetParameterSetAtIndex(otherPortIndex), portIndex);

                        // Reset port activity
                        if (guestPort != null)
                            guestPort.IndicatorActive = false;

                        // Remove event listener
                        recallNode.ParamsetIndexChanged -= PsetRecallNode_ParamsetIndexChanged;
                    }
                    else if (otherNodeSource is LogicModuleNode)
                    {

                        var otherLogicModuleNode = otherNodeSource as LogicModuleNode;

                        //Remove to-from links
                        RemoveSelfActionFromOtherTrigger(otherLogicModuleNode, otherPortIndex, portIndex);
                        // Removal is requested in both directions, once from each node's side.
                        otherLogicModuleNode.RemoveOtherActionFromSelfTrigger(this, portIndex, otherPortIndex);

                    }
                }
                else if (otherNode is LogicRouteRx)
                {
                    var logicPsetNode = otherNode as LogicRouteRx;

                    // Get the source node and port from the logic route nodes that are connected to this port
                    var guestPort = originNode.Equals(this) ? destPort : originPort;
                    int portNumber = guestPort.Index;

                    List<AbstractNode> otherNodeSources;
                    List<int> otherPortIndices;
                    LogicRouteManager.Instance.GetSourceNodesAndPortIndices(logicPsetNode, portNumber,
                                                                    out otherNodeSources, out otherPortIndices);

                    if (otherNodeSources == null) 
                        return;

                    // Need to do this to prevent lingering logic links that normally disappear via route deletion (when you are
                    //in logic programming window)
                    LogicRouteManager.Instance.TempSuppressLinkRemovalFromLogicOut = true;
                    for (var i = 0; i < otherNodeSources.Count; i++)
                    {
                        var otherNodeSource =  otherNodeSources[i];
                        var otherPortIndex = otherPortIndices[i] + 1;
                        if (otherNodeSource is PsetRecallNode)
                        {
                            var recallNode = otherNodeSource as PsetRecallNode;

                            RemoveParamSetFromSelfTrigger(recallNode.GetParameterSetAtIndex(otherPortIndex), portIndex);

                            // Remove event listener
                            recallNode.ParamsetIndexChanged -= PsetRecallNode_ParamsetIndexChanged;

                            // Reset port activity
                            if (guestPort != null)
                                guestPort.IndicatorActive = false;

                        }
                        else if (otherNodeSource is LogicModuleNode)
                        {

                            var otherLogicModuleNode = otherNodeSource as LogicModuleNode;

                            //Remove to-from links
                            otherLogicModuleNode.RemoveSelfActionFromOtherTrigger(this, portIndex, otherPortIndex);
                            RemoveOtherActionFromSelfTrigger(otherLogicModuleNode, otherPortIndex, portIndex);
                        }
                    }
                    // Back to normal:
                    LogicRouteManager.Instance.TempSuppressLinkRemovalFromLogicOut = false;

                }
                else if (otherNode is LogicModuleNode)
                {
                    // On a direct wire the origin node holds the action and the destination node
                    // the trigger. Both port numbers are made 1-based.
                    var actionOutNode = args.Link.OriginNode as LogicModuleNode;

                    var triggerInNode = args.Link.DestinationNode as LogicModuleNode;

                    actionOutNode.RemoveSelfActionFromOtherTrigger(
                        triggerInNode, (((args.Link.Destination as NodePort).Index)+1), (((args.Link.Origin as NodePort).Index)+1));

                }
            }
        }

        /// <summary>
        /// Links the set as an ON snapshot to this node's digital control. Nothing happens when the
        /// set is already linked or the property is not a TriggerControlProperty.
        /// </summary>
        protected virtual void AddParamSetToSelfTrigger(ParameterSet paramSet, int indexSelf)
        {
            CreatorProperty trigger;
            if (!TryGetProperty(PropDigital + indexSelf, out trigger))
                return;

            var controlFeedback = trigger as TriggerControlProperty;
            if (controlFeedback != null && !controlFeedback.HasRemotePanelObject(paramSet))
            {
                // For the control, just make the link to the localprop
                controlFeedback.AddRemoteObject(paramSet, LinkType.SNAPSHOT_ON);
            }
        }

        /// <summary>
        /// Links another module's action to this trigger's control. Boolean actions get an ON
        /// snapshot after being set true and an OFF snapshot after being set false, each only when
        /// this trigger's matching ON or OFF property is not yet linked to that action. During
        /// deserialization the action's earlier value is restored. String actions link the other
        /// module's outputOff as the OFF side.
        /// </summary>
        protected virtual void AddOtherActionToSelfTrigger(LogicModuleNode otherRx, int indexRxOther, int indexTxSelf)
        {
            CreatorProperty actionProp;

            //Gets the action properties:
            CreatorProperty action = otherRx.GetActionStateProperty(indexRxOther);
            TryGetProperty(PropDigital + indexTxSelf, out actionProp);
            var controlFeedback = actionProp as TriggerControlProperty;

            if (controlFeedback == null || action == null)
                return;

            controlFeedback.AllowMultiObjectLink = true;
            var modifiedAction = action as NodeProperty;

            if (action.PropertyType == typeof(bool))
            {
                var wasDeserializing = ProjectFileDeserializer.IsDeserializing;
               
                var currentActionState = Convert.ToBoolean(modifiedAction.Value);

                if (TryGetProperty(PropDigitalOn + indexTxSelf, out actionProp) && !actionProp.HasRemoteProperty(action.OwnerObject, action.Name))
                {
                    // The action is set to true just before the ON link is added, and to false
                    // before the OFF link below.
                    modifiedAction.SetValue(true);

                    // For the control, just make the link to the localprop
                    controlFeedback.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_ON);
                }

                if (TryGetProperty(PropDigitalOff + indexTxSelf, out actionProp) && !actionProp.HasRemoteProperty(action.OwnerObject, action.Name))
                {
                    modifiedAction.SetValue(false);

                    // For the control, just make the link to the localprop
                    controlFeedback.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_OFF);
                }

                //Reset state of action once deserializing is complete, which is set in SetValue calls in this method
                if (wasDeserializing)
                    modifiedAction.SetValue(currentActionState);

            }
            else if (action.PropertyType == typeof(string))
            {
                //Logic Router String Props:
                if (TryGetProperty(PropDigitalOn + indexTxSelf, out actionProp) && !actionProp.HasRemoteProperty(action.OwnerObject, action.Name))
                {
                    controlFeedback.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_ON);
                }

                if (otherRx.TryGetProperty("outputOff" + indexRxOther, out action) &&
                    (TryGetProperty(PropDigitalOff + indexTxSelf, out actionProp) && !actionProp.HasRemoteProperty(action.OwnerObject, action.Name)))
                {
                    controlFeedback.AddRemoteObject(action, LinkType.SNAPSHOT_OFF);
                }

            }
            else if (action.PropertyType == typeof(int))
            {
                //Audio Follower:
                if (TryGetProperty(PropDigitalOn + indexTxSelf, out actionProp) && !actionProp.HasRemoteProperty(action.OwnerObject, action.Name))
                {
                    // The control keeps the action index as its value after linking. When this
                    // trigger is off, the action is set to the control's former value.
                    var controlOriginalValue = controlFeedback.Value;
                    controlFeedback.Value = indexRxOther;
                    controlFeedback.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_ON);
                    if(TriggerStates[indexTxSelf-1] == false)
                        action.SetValue(controlOriginalValue);
                }
            }
        }

        /// <summary>
        /// Links this node's action to another module's trigger. A serial input uses its input and
        /// inputOff properties as the ON and OFF sides. Other modules link to their digital control
        /// after checking their ON and OFF properties for an existing link. Boolean actions get
        /// ON-true and OFF-false snapshots with the deserialization restore; other types get only
        /// an ON snapshot.
        /// </summary>
        protected virtual void AddSelfActionToOtherTrigger(
            LogicModuleNode otherTx, int indexTxOther, int indexRxSelf)
        {
            var action = GetActionStateProperty(indexRxSelf);

            //Serial In special case (has custom strings)
            if (otherTx is Serialin)
            {
                // Note: Indexing here is diferent for serial in and out ops
                CreatorProperty inputProp, inputOffProp;
                if (!otherTx.TryGetProperty("input" + indexTxOther, out inputProp) ||
                    !otherTx.TryGetProperty("inputOff" + indexTxOther, out inputOffProp))
                {
                    return;
                }

                // Both serial properties must exist and the action must resolve before anything is
                // linked.
                if (inputProp == null || action == null)
                    return;

                var modifiedAction = action;

                if (action.PropertyType == typeof(bool))
                {
                    var wasDeserializing = ProjectFileDeserializer.IsDeserializing;

                    var currentActionState = Convert.ToBoolean(modifiedAction.Value);
                    if (!inputProp.HasRemoteProperty(action.OwnerObject, action.Name))
                    {
                        modifiedAction.SetValue(true);

                        // For the control, just make the link to the localprop
                        inputProp.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_ON);
                    }

                    if (!inputOffProp.HasRemoteProperty(action.OwnerObject, action.Name))
                    {
                        modifiedAction.SetValue(false);

                        // For the control, just make the link to the localprop
                        inputOffProp.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_OFF);
                    }

                    //Reset state of action once deserializing is complete, which is set in SetValue calls in this method
                    if (wasDeserializing)
                        modifiedAction.SetValue(currentActionState);
                }
                else if (!inputProp.HasRemoteProperty(action.OwnerObject, action.Name))
                {
                    inputProp.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_ON);
                }
            }
            else 
            {
                CreatorProperty tx;
                otherTx.TryGetProperty(PropDigital + indexTxOther, out tx);
                var controlFeedback = tx as TriggerControlProperty;

                if (controlFeedback == null || action == null)
                    return;


                CreatorProperty otherTxTrigger;
                controlFeedback.AllowMultiObjectLink = true;
                var modifiedAction = action;

                if (action.PropertyType == typeof(bool))
                {
                    var wasDeserializing = ProjectFileDeserializer.IsDeserializing;

                    var currentActionState = Convert.ToBoolean(modifiedAction.Value);
                    if (otherTx.TryGetProperty(PropDigitalOn + indexTxOther, out otherTxTrigger) && !otherTxTrigger.HasRemoteProperty(action.OwnerObject, action.Name))
                    {
                        modifiedAction.SetValue(true);

                        // For the control, just make the link to the localprop
                        controlFeedback.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_ON);
                    }

                    if (otherTx.TryGetProperty(PropDigitalOff + indexTxOther, out otherTxTrigger) && !otherTxTrigger.HasRemoteProperty(action.OwnerObject, action.Name))
                    {
                        modifiedAction.SetValue(false);

                        // For the control, just make the link to the localprop
                        controlFeedback.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_OFF);
                    }

                    //Reset state of whatever action was connected to once deserializing is complete, which is set in SetValue
                    //calls in this method
                    if (wasDeserializing)
                        modifiedAction.SetValue(currentActionState);

                }
                else if (otherTx.TryGetProperty(PropDigitalOn + indexTxOther, out otherTxTrigger) && !otherTxTrigger.HasRemoteProperty(action.OwnerObject, action.Name))
                {
                    controlFeedback.AddRemoteObject(modifiedAction, LinkType.SNAPSHOT_ON);
                }
            }
        }

        /// <summary>
        /// Removes the set from this trigger's ON property. A null set or a missing property does
        /// nothing.
        /// </summary>
        protected virtual void RemoveParamSetFromSelfTrigger(ParameterSet paramSet, int indexSelf)
        {
            CreatorProperty actionProp;
            if (paramSet != null && TryGetProperty(PropDigitalOn + indexSelf, out actionProp))
            {
                actionProp.RemoveRemoteObject(paramSet);
            }
        }

        /// <summary>
        /// Unlinks another module's action from both the ON and OFF sides of this trigger. For a
        /// serial output, its OFF string property is unlinked too. Nothing happens unless the
        /// action and both properties exist.
        /// </summary>
        protected virtual void RemoveOtherActionFromSelfTrigger(LogicModuleNode otherRx, int indexRxOther, int indexTxSelf)
        {
            var controlFromFeedback = GetProperty(PropDigitalOn + indexTxSelf);
            var controlToFeedback = GetProperty(PropDigitalOff + indexTxSelf);
            CreatorProperty action = otherRx.GetActionStateProperty(indexRxOther);

            if (action != null && controlFromFeedback != null && controlToFeedback != null)
            {
                controlFromFeedback.RemoveRemoteObject(action);
                controlToFeedback.RemoveRemoteObject(action);

                // Test for Serialout
                var outBool = (otherRx as Serialout);
                if (outBool != null)
                {
                    action = outBool.GetOffStringProperty(indexRxOther);
                    if (action != null)
                    {
                        controlFromFeedback.RemoveRemoteObject(action);
                        controlToFeedback.RemoveRemoteObject(action);
                    }
                }
            }
        }

        /// <summary>
        /// Unlinks this node's action from another module's trigger, using input and inputOff for
        /// serial inputs and the ON and OFF properties otherwise.
        /// </summary>
        protected virtual void RemoveSelfActionFromOtherTrigger(LogicModuleNode otherTx, int indexTxOther, int indexRxSelf)
        {
            //Serial In special case (custom strings)
            CreatorProperty valueUpdateCtrl;
            CreatorProperty bitTrueCtrl;

            if (otherTx is Serialin)
            {
                // Note: indexing here is different for serial in vs serial out
                valueUpdateCtrl = otherTx.GetProperty("input" + indexTxOther);
                bitTrueCtrl = otherTx.GetProperty("inputOff" + indexTxOther);
            }
            else
            {
                valueUpdateCtrl = otherTx.GetProperty(PropDigitalOn + indexTxOther);
                bitTrueCtrl = otherTx.GetProperty(PropDigitalOff + indexTxOther);
            }

            var action = GetActionStateProperty(indexRxSelf);

            if (action != null && valueUpdateCtrl != null && bitTrueCtrl != null)
            {
                valueUpdateCtrl.RemoveRemoteObject(action);
                bitTrueCtrl.RemoveRemoteObject(action);
            }
        }

        /// <summary>
        /// Writes the netlist entries for one control property. The trigger string is built from
        /// the watched value, threshold and condition letter, and given an ID made of the node's
        /// netlist ID, the link number and the running trigger number. Each linked action on the
        /// target DSP is serialized under its own ID, and the IDs are collected into the link
        /// table. A discrete digital link runs a second pass for the OFF side.
        /// </summary>
        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber,
            CreatorProperty property, IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet,
            bool noMT, AddStringItemDelegate action, AddStringItemDelegate linktable, AddStringItemDelegate trigger,
            ref int triggerCount, ref int triggerNumber)
        {
            var linkType = LinkType.UNKNOWN;
            var offState = false;

            do
            {
                var triggerStringToAppend = string.Empty;

                // Get trigger definition string:
                var secondParam = string.Empty;
                // ON and OFF properties describe the trigger directly: ON writes the normal
                // condition and threshold, OFF the inverted ones.
                if (Regex.IsMatch(property.Name, "^digitalON[0-9]+$") || Regex.IsMatch(property.Name, "^digitalOFF[0-9]+$"))
                {
                    var logicTriggerNumber = 0;
                    var onOrOff = false;
                    if (Regex.IsMatch(property.Name, "^digitalON[0-9]+$"))
                    {
                        logicTriggerNumber = Int32.Parse(property.Name.Replace(PropDigitalOn, string.Empty));
                        onOrOff = false;
                    }
                    else
                    {
                        logicTriggerNumber = Int32.Parse(property.Name.Replace(PropDigitalOff, string.Empty));
                        onOrOff = true;
                    }

                    //Try to set additional metering details here
                    var meteringDefParams =  string.Empty;
                    // Metering example: a trigger watching metering2 writes -2=0.5 with second
                    // parameter {0.25}.
                    if (TriggerPropertyIsMetering(logicTriggerNumber))
                    {
                        meteringDefParams = GetIndexOfMeteringTrigger(logicTriggerNumber) + "=" + GetTriggerThresholdForNetlist(logicTriggerNumber, onOrOff);
                        secondParam = "{" + GetTriggerIncrement(logicTriggerNumber) + "}";
                    }
                    else
                    {
                        var triggerProp = GetTriggerProperty(logicTriggerNumber);

                        if (triggerProp != null)
                        {
                            // Non-metering example: netlist indices a, b and c with threshold 10
                            // give a>b>c=10. Only double values add the {increment} part.
                            meteringDefParams = triggerProp.NetListIndex1;

                            if (triggerProp.NetListIndex2 != null)
                            {
                                meteringDefParams += ">" + triggerProp.NetListIndex2;
                            }

                            if (triggerProp.NetListIndex3 != null)
                            {
                                meteringDefParams += ">" + triggerProp.NetListIndex3;
                            }

                            //Logic that checks conditions and comparisons:
                            meteringDefParams += "=" + GetTriggerThresholdForNetlist(logicTriggerNumber, onOrOff);

                            var propertyType = GetTriggerPropertyType(logicTriggerNumber);

                            if (propertyType != null && propertyType == typeof(double))
                            {
                                var increment = GetTriggerIncrement(logicTriggerNumber);
                                secondParam = "{" + increment + "}";
                            }
                        }
                    }

                    // triggerCount advances each time a trigger string is built, and the ref
                    // argument carries it across properties.
                    triggerStringToAppend = MakeTriggerParam(noMT, GetNetListID(), meteringDefParams, triggerCount,
                                                             GetTriggerConditionForNetlist(logicTriggerNumber, onOrOff));
                    triggerCount++;
                }
                //GPI is a not a channel/component so using property here is not an option
                else if (Regex.IsMatch(property.Name, "^digital[0-9]+$"))
                {
                    // Determine the link type from the first linked property or panel object
                    if (linkType == LinkType.UNKNOWN)
                    {
                        var remoteProps = property.GetRemoteProperties();
                        if (remoteProps.Length > 0)
                        {
                            linkType = remoteProps[0].LinkType;
                        }
                    }

                    if (linkType == LinkType.UNKNOWN)
                    {
                        var remotePanelObjects = property.GetRemotePanelObjects();
                        if (remotePanelObjects.Length > 0)
                        {
                            linkType = remotePanelObjects[0].LinkType;
                        }
                    }

                    // With no linked property or panel object there is nothing to trigger, so
                    // nothing is written.
                    if (linkType == LinkType.UNKNOWN)
                    {
                        return;
                    }

                    // Avoid running toggles twice
                    if (offState && linkType == LinkType.DISCRETE_TOGGLE)
                    {
                        return;
                    }

                    var logicTriggerNumber = Int32.Parse(property.Name.Replace(PropDigital, string.Empty));

                    // On the second pass offState is true, so the threshold and condition are
                    // written for the OFF side.
                    var onOrOff = offState;
                    var meteringDefParams = string.Empty;

                    //Try to set additional metering details here
                    if (TriggerPropertyIsMetering(logicTriggerNumber))
                    {
                        meteringDefParams = GetIndexOfMeteringTrigger(logicTriggerNumber) + "=" + GetTriggerThresholdForNetlist(logicTriggerNumber, onOrOff);
                        secondParam = "{" + GetTriggerIncrement(logicTriggerNumber) + "}";
                    }
                    else
                    {
                        var triggerProp = GetTriggerProperty(logicTriggerNumber);

                        if (triggerProp != null)
                        {
                            meteringDefParams = triggerProp.NetListIndex1;

                            if (triggerProp.NetListIndex2 != null)
                            {
                                meteringDefParams += ">" + triggerProp.NetListIndex2;
                            }

                            if (triggerProp.NetListIndex3 != null)
                            {
                                meteringDefParams += ">" + triggerProp.NetListIndex3;
                            }

                            //Logic that checks conditions and comparisons:
                            meteringDefParams += "=" + GetTriggerThresholdForNetlist(logicTriggerNumber, onOrOff);

                            var propertyType = GetTriggerPropertyType(logicTriggerNumber);

                            if (propertyType != null && propertyType == typeof(double))
                            {
                                var increment = GetTriggerIncrement(logicTriggerNumber);
                                secondParam = "{" + increment + "}";
                            }
                        }
                    }

                    triggerStringToAppend = MakeTriggerParam(noMT, GetNetListID(), meteringDefParams, triggerCount,
                                                             GetTriggerConditionForNetlist(logicTriggerNumber, onOrOff));
                    triggerCount++;
                }
                else
                {
                    // Not a trigger
                    return;
                }

                // Make sure only go once
                var triggerAlreadyAppended = false;
                // Example: link number 12 with trigger number 3 gives the suffix _001203 after the
                // netlist ID.
                triggerNumber++;
                var triggerID = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
                // The letter is O when this node is on the DSP being written and either some
                // source node is on another DSP, or MT is allowed and a parameter set is among the
                // sources. Otherwise it is F.
                var cond = (OwnerDSP.Equals(ownerDsp) && (srcOwnerObjects.OfType<AbstractNode>().Any(block => !block.OwnerDSP.Equals(OwnerDSP)) || (!noMT && srcOwnerObjects.OfType<ParameterSet>().Any()))) ? "O" : "F";

                var operation = MakeMTTriggerVal(noMT, cond, triggerStringToAppend, secondParam);
                var linktableKey = triggerID;
                var linktableVal = string.Empty;
                // Get action values, add to storage:
                var iOpCount = 0;
                // Actions come from remote properties on source nodes and from remote panel
                // objects.
                foreach (var item in srcOwnerObjects)
                {
                    if (item is AbstractNode)
                    {
                        var rems = property.GetRemoteProperties(item);
                        if (rems.Length > 0)
                        {
                            // A simple property sync
                            foreach (var rem in rems)
                            {
                                // A remote property is considered when either its node or this
                                // node is on the DSP being written. The trigger line is written at
                                // most once per pass, just before the first action.
                                if (rem.SrcProperty.OwnerNode.OwnerDSP == ownerDsp ||
                                    OwnerDSP == ownerDsp)
                                {
                                    if (!triggerAlreadyAppended)
                                    {
                                        trigger(triggerID, operation);
                                        triggerAlreadyAppended = true;
                                    }

                                    // Actions are only written for targets on the DSP being
                                    // written, plus one node type that is accepted from any DSP.
                                    if (rem.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || rem.SrcProperty.OwnerNode is Duplo)
                                    {
                                        // Processing
                                        var actionString = "";
                                        // HI links write false on the ON pass and true on the OFF
                                        // pass, LO links the reverse, and toggles write T. These
                                        // are the same rules DoDigitalDiscrete applies offline.
                                        if (rem.LinkType == LinkType.DISCRETE_HI && rem.PropertyType == typeof(bool))
                                        {
                                            actionString += rem.SrcProperty.OwnerNode.SerializeNetList(rem, offState);
                                        }
                                        else if (rem.LinkType == LinkType.DISCRETE_LO && rem.PropertyType == typeof(bool))
                                        {
                                            actionString += rem.SrcProperty.OwnerNode.SerializeNetList(rem, !offState);
                                        }
                                        else if (rem.LinkType == LinkType.DISCRETE_TOGGLE && rem.PropertyType == typeof(bool))
                                        {
                                            actionString += rem.SrcProperty.OwnerNode.SerializeNetList(rem, "T");
                                        }
                                        else if(Global.IsSnapshot(rem.LinkType) && rem.Name == "level") {
                                           
                                            //Faders have mandatory on linking for trigger output to targets supported as part of the link, because they have unique run rules (since they don't work as discretes):
                                            actionString += rem.SrcProperty.OwnerNode.SerializeNetList(rem, rem.GetValue()) + "(A)";

                                        }
                                        else if (rem.SrcProperty.OwnerNode is Serialout &&
                                                 (Regex.IsMatch(rem.SrcProperty.Name, "^output[0-9]+$") ||
                                                  Regex.IsMatch(rem.SrcProperty.Name, "^outputOff[0-9]+$")))
                                        {
                                            //Special case for serialout and level updates due to name conflicts:
                                            actionString += rem.SrcProperty.OwnerNode.SerializePropertyValueToNetList(rem, rem.GetValue());
                                        }
                                        else
                                        {
                                            //Default:
                                            actionString += rem.SrcProperty.OwnerNode.SerializeNetList(rem, rem.GetValue());
                                        }

                                        if (actionString.Length > 0)
                                        {
                                            // Add it
                                            iOpCount++;
                                            // Action IDs are numbered per pass from 1, giving the
                                            // trigger ID followed by _1, _2 and so on.
                                            var ID = triggerID + "_" + iOpCount;
                                            string toAppend;
                                            // Two node types write the action string bare. All
                                            // others wrap it as their parameter node name followed
                                            // by the string in braces.
                                            if (rem.SrcProperty.OwnerNode is Duplo || rem.SrcProperty.OwnerNode is Technic)
                                            {
                                                toAppend = actionString;
                                            }
                                            else
                                            {
                                                toAppend = rem.SrcProperty.OwnerNode.GetNetListParamNodeName() +
                                                    "{" + actionString + "}";
                                            }

                                            action(ID, toAppend);

                                            if (linktableVal.Length > 0)
                                            {
                                                linktableVal += ",";
                                            }

                                            linktableVal += ID;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (item is PanelObject)
                    {
                        var rems = property.GetRemotePanelObjects(item as PanelObject);
                        if (rems.Length > 0)
                        {
                            foreach (var rem in rems)
                            {
                                // Verify that the panel object lives on MY dsp
                                if (parameterSet == null)
                                {
                                    // Without a specific parameter set, sets and groups that are
                                    // not on the DSP being written are skipped.
                                    var panelObject = rem.SrcPanelObject;
                                    if (panelObject is ParameterSet)
                                    {
                                        if (!ownerDsp.PSetList.Contains(panelObject))
                                        {
                                            continue;
                                        }
                                    }
                                    else if (panelObject is Group)

                                    {
                                        if (!ownerDsp.GroupList.Contains(panelObject))
                                        {
                                            continue;
                                        }
                                    }
                                }

                                // Done, get the panel object in:
                                var actionString = "";
                                if (rem.SrcPanelObject is Group)
                                {
                                    // Special case for discrete mute connectors and faders. Put in parentheses because they record as discretes
                                    var group = rem.SrcPanelObject as Group;
                                    // Discrete group links write GROUP{...} on the mute value,
                                    // with the same HI, LO and toggle rules as properties.
                                    if (Global.IsDiscrete(rem.LinkType))
                                    {
                                        actionString += "GROUP{";
                                        if (rem.LinkType == LinkType.DISCRETE_HI)
                                        {
                                            actionString += group.SerializeNetList(group.GetProperty("mute"), offState);
                                        }
                                        else if (rem.LinkType == LinkType.DISCRETE_LO)
                                        {
                                            actionString += group.SerializeNetList(group.GetProperty("mute"), !offState);
                                        }
                                        else if (rem.LinkType == LinkType.DISCRETE_TOGGLE)
                                        {
                                            actionString += group.SerializeNetList(group.GetProperty("mute"), "T");
                                        }
                                        actionString += "}";
                                    }
                                    else if (group.GroupingType == Group.GroupType.Both || group.GroupingType == Group.GroupType.Fader)
                                    {
                                        //Faders have mandatory on linking for trigger output to targets supported as part of the link, because they have unique run rules (since they don't work as discretes):
                                        actionString += "GROUP{";
                                        actionString += group.SerializeNetList(group.GetProperty("level"), null);
                                        // Up/down controls add the step, signed by pass, and a D
                                        // marker: step 1 writes =1.0(D) on the ON pass and
                                        // =-1.0(D) on the OFF pass.
                                        if (Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$"))
                                        {
                                            if (!offState)
                                            {
                                                actionString += "=" + ((double)property.LimitProperty.Step).ToString("0.0");
                                            }
                                            else
                                            {
                                                actionString += "=" + ((double)property.LimitProperty.Step * -1).ToString("0.0");
                                            }
                                            actionString += "(D)";
                                        }
                                        actionString += "}";
                                    }
                                }
                                else
                                {
                                    actionString += rem.SerializeNetList();
                                }

                                if (actionString.Length > 0)
                                {
                                    if (!triggerAlreadyAppended)
                                    {
                                        trigger(triggerID, operation);
                                        triggerAlreadyAppended = true;
                                    }

                                    // Add it
                                    iOpCount++;
                                    var idString = triggerID + "_" + iOpCount;
                                    var actionCommandString = actionString;
                                    action(idString, actionCommandString);
                                    if (linktableVal.Length > 0)
                                    {
                                        linktableVal += ",";
                                    }
                                    linktableVal += idString;
                                }
                            }
                        }
                    }
                }

                // Without MT the trigger line is written even when no action was.
                if (noMT && !triggerAlreadyAppended)
                {
                    trigger(triggerID, operation);
                }

                // The link-table entry lists this pass's action IDs in braces, such as {X_1,X_2}.
                if (linktableVal.Length > 0)
                {
                    linktableVal = "{" + linktableVal + "}";
                    linktable(linktableKey, linktableVal);
                }

                // Only discrete link types get the second, OFF pass. linkType is only set in the
                // digital branch.
                if (Global.IsDiscrete(linkType) && !offState)
                {
                    //For discretes, set action to "false" or off on second run:
                    offState = true;
                }
                else
                {
                    //default, we don't run twice
                    break;
                }

            } while (true);
        }

        /// <summary>
        /// Used by subclasses to offset trigger count from first generation
        /// </summary>
        /// <param name="linkNumber"></param>
        /// <returns></returns>
        protected virtual bool LinkNumberOutOfRange(int linkNumber)
        {
            // Link numbers strictly between 2000 and 3000 are skipped: 2000 is kept and 2001 is
            // skipped.
            return linkNumber > 2000 && linkNumber < 3000;
        }

        /// <summary>
        /// Starting values for serialization are trigger count 1 and trigger number 0. Subclasses
        /// can carry the counters across calls through the Update hooks, which do nothing here.
        /// </summary>
        protected virtual int GetCurrentTriggerCount()
        {
            return 1;
        }

        protected virtual int GetCurrentTriggerNumber()
        {
            return 0;
        }

        protected virtual void UpdateTriggerCount(int count)
        {
        }

        protected virtual void UpdateTriggerNumber(int number)
        {
        }

        /// <summary>
        /// Builds the trigger, action and link-table text for this node on one DSP and returns them
        /// in that order. Two ESP device types get three empty strings unless this is a GPIO or
        /// serial node, and so does an out-of-range link number. Every property with a source owner
        /// object is serialized in property order, sharing the trigger counters.
        /// </summary>
        public string[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDsp, int linkNumber)
        {
            // Old ESP models can not deal with logic- strip it out
            var dsp = ownerDsp as ESP;
            if (   dsp != null
                && !(this is GPIONode)
                && !(this is SerialNode))
            {
                if (dsp.DeviceType == DeviceTypes.ESP00 || dsp.DeviceType == DeviceTypes.ESP)
                {
                    //old ESPs didn't support logic nor sending IR from logic
                    return new string[3] { "", "", "" };
                }
            }

            // Do this in order for logic routes where the build order is different.
            var recallNode = this as PsetRecallNode;
            // Recall nodes reconnect their links before anything is written.
            if (recallNode != null)
            {
                recallNode.ReConnectLink();
            }

            var triggerNumber = GetCurrentTriggerNumber();
            if (LinkNumberOutOfRange(linkNumber))
                return new string[3] { String.Empty, String.Empty, String.Empty };

            var triggerCount = GetCurrentTriggerCount();

            var trigger = new StringBuilder();
            var action = new StringBuilder();
            var linktable = new StringBuilder();

            var parameterSet = GetParameterSet(linkNumber);

            // Write triggers ON (done first):
            foreach (var property in Properties)
            {
                var srcOwnerObjects = GetSrcOwnerObjects(property, parameterSet);

                if (srcOwnerObjects.FirstOrDefault() != null)
                {
                    SerializeNetListTriggerActionLink(ownerDsp, linkNumber, property, srcOwnerObjects, parameterSet, false,
                                                      (k, v) => AppendTo(action, k, v),
                                                      (k, v) => AppendTo(linktable, k, v),
                                                      (k, v) => AppendTo(trigger, k, v),
                                                      ref triggerCount, ref triggerNumber);
                }
            }

            UpdateTriggerNumber(triggerNumber);
            UpdateTriggerCount(triggerCount);

            return new string[3] {trigger.ToString(), action.ToString(), linktable.ToString()};
        }

        /// <summary>
        /// Each entry becomes one line of the form key=value followed by a semicolon.
        /// </summary>
        private static void AppendTo(StringBuilder builder, string k, string v)
        {
            builder.AppendLine(string.Format("{0}={1};", k, v));
        }


        #endregion

        #region Node UI Events

        /// <summary>
        /// After a separator, adds the programming-window item and the show/hide item. Each is
        /// added only when the owner DSP supports logic and its flag is still set.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            var menu = base.CreateContextMenu(fromGraphView);

            if(SupportsTreeForm || SupportsLogicHiding)
            {
                if(this.OwnerDSP.SupportsLogic)
                {
                    AddSeparatorMenuItem(menu);

                    if(SupportsTreeForm)
                        menu.MenuItems.Add(new MenuItemEx("Open Programming Window", OpenLogicTree, Shortcut.None));

                    if(SupportsLogicHiding)
                        AddShowHideLogicMenuOption(LogicVisible, menu, ToggleLogic);
                }
            }

            return menu;
        }

        public static readonly Color InvertColor = Color.FromArgb(0, 143, 239);
        /// <summary>
        /// Shared by all logic modules rather than kept per node.
        /// </summary>
        private static int toggleCount = 0;
        private static bool isToggleCheckActive = false;

        public static int ToggleCount
        {
            get => toggleCount;
            set => toggleCount = value;
        }

        /// <summary>
        /// Setting this value also resets ToggleCount to zero.
        /// </summary>
        public static bool IsToggleCheckActive
        {
            get => isToggleCheckActive;
            set
            {
                ToggleCount = 0;
                isToggleCheckActive = value;
            }
        }

        /// <summary>
        /// The caption names what the click will do, based on the current visibility. The method
        /// returns true.
        /// </summary>
        public static bool AddShowHideLogicMenuOption(bool logicVisible, ContextMenu contextMenu, EventHandler clickHandler)
        {
            var menuOpt = logicVisible ? "Hide Logic I/O" : "Show Logic I/O";
            contextMenu.MenuItems.Add(new MenuItemEx(menuOpt, clickHandler, Shortcut.None));
            return true;
        }

        /// <summary>
        /// Flipping the property refreshes the ports and raises LogicVisibilityChanged through the
        /// setter.
        /// </summary>
        protected void ToggleLogic(object sender, EventArgs eventArgs)
        {
            LogicVisible = !LogicVisible;
        }

        /// <summary>
        /// Reuses the open programming window, or creates one owned by the IDE main form. A
        /// minimized window is restored with Maximum before it is activated.
        /// </summary>
        protected void OpenLogicTree(object sender, EventArgs eventArgs)
        {
            if(_treeForm == null || _treeForm.IsDisposed)
            {
                _treeForm = new LogicTreeForm(this);
                _treeForm.Owner = IDEForm.Instance;
                _treeForm.Closed += TreeForm_Closed;
            }

            _treeForm.Show();

            if(_treeForm.IsMinimum)
                _treeForm.Maximum();

            _treeForm.Activate();
        }

        /// <summary>
        /// Clearing the field lets the next OpenLogicTree create a new form.
        /// </summary>
        private void TreeForm_Closed(object sender, EventArgs e)
        {
            _treeForm = null;
        }
        /// <summary>
        /// Closes the node's programming window along with the node.
        /// </summary>
        public override void Close()
        {
            base.Close();

            if (_treeForm != null && !_treeForm.IsDisposed)
            {
                _treeForm.Close();
            }
        }
        #endregion

        #region Node Helper Enum
        /// <summary>
        /// Delegate shape for an action taking the other logic node, its port index and this node's
        /// port index.
        /// </summary>
        private delegate void PortAction(LogicModuleNode otherNode, int otherIndex, int thisIndex);
        #endregion
    }
}
