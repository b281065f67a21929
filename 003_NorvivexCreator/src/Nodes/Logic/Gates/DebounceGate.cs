/*
 * Delays each input's state change by a per-channel time before copying it to the output with the
 * same number, so a change that is reversed before its delay runs out never reaches the output.
 * Each channel N owns onDelayN and offDelayN properties, which UpdateActionProperties adds or
 * removes as the action count changes. Each channel up to sixteen also gets one preallocated
 * timer. OnPropertyValueChanged parses the index of a changed action state and hands it to
 * EvaluateGate, which arms that channel's timer or applies the state at once. The Tick handlers
 * then set the trigger state and stop the timer, and GetUapNetlist writes the delays and trigger
 * states for each channel.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic.Gates.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using IDE.Menus;
using System;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    /// <summary>
    /// The debounce logic gate waits the specified time in milliseconds
    /// before setting the state of the output property/properties.
    /// </summary>
    public class DebounceGate : GateModuleNode
    {
        /// <summary>
        /// Number of timers the constructor allocates, one each for channel indices 1 to 16.
        /// </summary>
        private const int MaxPortCount = 16;
        /// <summary>
        /// The channel number is appended to these prefixes, so channel 3 uses "onDelay3" and
        /// "offDelay3".
        /// </summary>
        private const string OnDelayProp = "onDelay";
        private const string OffDelayProp = "offDelay";
        /// <summary>
        /// Indexed by channel minus one; each timer's Tag holds its 1-based channel so the shared
        /// Tick handlers can tell which channel fired.
        /// </summary>
        private readonly Timer[] debounceTimers;
        /// <summary>
        /// GetUapNetlist writes these three values for every channel in this order, and
        /// SetupNetlistIndices points each trigger state at slot "3" to match.
        /// </summary>
        public override int ChannelUapCount
        {
            get
            {
                // onDelay, offDelay and State
                return 3;
            }
        }

        /// <summary>
        /// The timers start disabled and with no Tick handler; EvaluateGate attaches the matching
        /// handler each time it arms one.
        /// </summary>
        public DebounceGate()
        {
            debounceTimers = new Timer[MaxPortCount];
            for (int i = 0; i < MaxPortCount; ++i)
            {
                // A 1-based tag matches the property suffixes, so timer 0 serves onDelay1 and
                // offDelay1.
                debounceTimers[i] = new Timer
                {
                    Tag = i + 1,
                };
            }
        }


        /// <summary>
        /// Updates the action properties by adding additional onDelay/offDelay properties for each new action/trigger property.
        /// </summary>
        /// <param name="oldActionCount"></param>
        /// <param name="newActionCount"></param>
        protected override void UpdateActionProperties(int oldActionCount, int newActionCount)
        {
            // The base class handles the action and trigger properties; this override only adds or
            // removes the paired delay properties.
            base.UpdateActionProperties(oldActionCount, newActionCount);
            
            if (oldActionCount == newActionCount)
            {
                return;
            }

            // If the port count is decreased, then we need to remove the extra Delay properties.
            if (oldActionCount > newActionCount)
            {
                // Walks down from the old count to one above the new count, so going from 5 to 3
                // removes the delay properties of channels 5 and 4; a property that is not found
                // is skipped.
                for (int i = oldActionCount; i > newActionCount; --i)
                {
                    CreatorProperty prop;
                    if (TryGetProperty(OnDelayProp + i, out prop))
                    {
                        Properties.Remove(prop);
                    }

                    if (TryGetProperty(OffDelayProp + i, out prop))
                    {
                        Properties.Remove(prop);
                    }
                }

                return;
            }

            // While the port count is increased, we need to add Delay properties for each new Action/Trigger property.
            int baseIndex = 1;
            // Channel 1's delay properties are the templates for every new channel; if a template
            // is missing, no properties of that kind are created.
            string sampleStateProperty = OnDelayProp + baseIndex;
            CreatorProperty onDelayProperty = GetProperty(sampleStateProperty);
            string sampleHoldProperty = OffDelayProp + baseIndex;
            CreatorProperty offDelayProperty = GetProperty(sampleHoldProperty);
            // The loop starts at 1 rather than at the old count, but the null check means only
            // channels without the property get one, so gaps below the old count are filled as
            // well.
            for (int i = 1; i <= newActionCount; ++i)
            {
                string name;

                if (onDelayProperty != null)
                {
                    name = OnDelayProp + i;
                    if (GetProperty(name) == null)
                    {
                        // The clone gets the new name, and its display name is passed through
                        // replaceNumericSuffix with the template index and the new index.
                        CreatorPropertyInfo info = onDelayProperty.Info.Clone(sampleStateProperty, name);
                        info.DisplayName = this.replaceNumericSuffix(info.DisplayName, baseIndex, i);
                        CreatorProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            // NetListIndex1 ties the new property to channel i in the netlist.
                            prop.NetListIndex1 = i.ToString();
                            AddClonedProperty(prop);
                            RebindPropertyEvents((NodeProperty) prop);
                        }
                    }
                }

                if (offDelayProperty != null)
                {
                    name = OffDelayProp + i;
                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = offDelayProperty.Info.Clone(sampleHoldProperty, name);
                        info.DisplayName = this.replaceNumericSuffix(info.DisplayName, baseIndex, i);
                        CreatorProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            prop.NetListIndex1 = i.ToString();
                            AddClonedProperty(prop);
                            RebindPropertyEvents((NodeProperty) prop);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the channel's on delay in milliseconds, or 0 when the index has no onDelay
        /// property; EvaluateGate treats 0 as no delay.
        /// </summary>
        public int GetOnDelay(int index)
        {
            CreatorProperty prop;
            if (TryGetProperty(OnDelayProp + index, out prop))
            {
                return Convert.ToInt32(prop.Value);
            }
            return 0;
        }

        /// <summary>
        /// Does nothing when the index has no onDelay property.
        /// </summary>
        public void SetOnDelay(int index, int value)
        {
            CreatorProperty prop;
            if (TryGetProperty(OnDelayProp + index, out prop))
            {
                prop.SetValue(value);
            }
        }

        public int GetOffDelay(int index)
        {
            CreatorProperty prop;
            if (TryGetProperty(OffDelayProp + index, out prop))
            {
                return Convert.ToInt32(prop.Value);
            }
            return 0;
        }

        public void SetOffDelay(int index, int value)
        {
            CreatorProperty prop;
            if (TryGetProperty(OffDelayProp + index, out prop))
            {
                prop.SetValue(value);
            }
        }

        /// <summary>
        /// Runs once per arming: it sets the channel's output high and then disables the timer, so
        /// the delay does not repeat.
        /// </summary>
        private void DebounceGate_TickOn(object sender, EventArgs e)
        {
            Timer timer = sender as Timer;
            if (timer != null)
            {
                int index = Convert.ToInt32(timer.Tag);
                SetTriggerPropState(index, true);
                timer.Enabled = false;
            }
        }

        private void DebounceGate_TickOff(object sender, EventArgs e)
        {
            Timer timer = sender as Timer;
            if (timer != null)
            {
                int index = Convert.ToInt32(timer.Tag);
                SetTriggerPropState(index, false);
                timer.Enabled = false;
            }
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            ContextMenu menu = base.CreateContextMenu(fromGraphView);
            menu.MenuItems.Add(new MenuItemEx("-"));
            menu.MenuItems.Add(new MenuItemEx("Change I/O count", AskForLogicChannelCount));
            return menu;
        }

        /// <summary>
        /// Example: with ActionCount 2, delays 100/50 and 0/0, trigger 1 high and trigger 2 low,
        /// the result is GateLevelUapCount followed by ",3,100,50,O,0,0,F". Commas separate
        /// channels and none follows the last one. If a channel has no trigger state property, its
        /// state field is left empty.
        /// </summary>
        public override string GetUapNetlist()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"{this.GateLevelUapCount},{this.ChannelUapCount},");

            for (int index = 1; index <= ActionCount; ++index)
            {
                sb.Append($"{GetOnDelay(index)},");
                sb.Append($"{GetOffDelay(index)},");

                CreatorProperty statePropertyActual;
                if (TryGetProperty(PropTriggerState + index, out statePropertyActual))
                {
                    // "O" encodes high and "F" encodes low.
                    sb.Append(Convert.ToBoolean(statePropertyActual.Value) ? "O" : "F");
                }

                if (index < ActionCount)
                {
                    sb.Append(",");
                }
            }
            
            return sb.ToString();
        }
        
        protected override void AskForLogicChannelCount(object sender, EventArgs args)
        {
            PromptForChannelCount();
        }

        /// <summary>
        /// Any dialog result other than false applies the entered count; SetInOutCount ignores the
        /// second argument.
        /// </summary>
        public override bool PromptForChannelCount()
        {
            LogicInfoPrompt prompt = CreatePrompt();
            if (prompt.ShowDialog() != false)
            {
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            // TriggerCount mirrors ActionCount because every input has its own output; at least
            // one channel is allowed.
            LogicInfoPrompt prompt = new LogicInfoPrompt("DEBOUNCE Gate", LogicInfoPrompt.PromptType.InputOnly);
            LogicInfoViewModel viewModel = new LogicInfoViewModel();
            viewModel.MinActionCount = 1;
            viewModel.ActionCount = this.ActionCount;
            viewModel.TriggerCount = this.ActionCount;
            prompt.ViewModel = viewModel;
            return prompt;
        }

        /// <summary>
        /// triggerCount is ignored, so the output count always follows the input count.
        /// </summary>
        public override void SetInOutCount(int actionCount, int triggerCount = 1)
        {
            ActionCount = actionCount;
            TriggerCount = ActionCount;
        }

        /// <summary>
        /// Returns early while this node or its owner is setting triggers, so changes made during
        /// that work are not evaluated again.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if (this.SettingTriggers
                || (this.OwnerLogicNode != null && this.OwnerLogicNode.SettingTriggers))
            {
                return;
            }

            // Action state changes are debounced only while the IDE is not online; when it is
            // online, nothing further happens here.
            if (args.Property.Name.StartsWith(PropActionState) && !IDEForm.Instance.IsOnline)
            {
                bool state = Convert.ToBoolean(args.NewValue);
                int index;
                // The index is the name with the prefix removed, so PropActionState + "4" gives
                // channel 4; if the remainder is not a number, the change is ignored.
                if (int.TryParse(args.Property.Name.Replace(PropActionState, string.Empty), out index))
                {
                    this.EvaluateGate(index, state);
                    return;
                }
            }
            else if (args.Property.Name.Equals(PropTriggerCount))
            {
                // A trigger count change re-runs SetupNetlistIndices so that new trigger states
                // get their indices.
                this.SetupNetlistIndices();
            }
        }

        /// <summary>
        /// This sets the correct gate-level netlist indices for each channel.
        /// </summary>
        public void SetupNetlistIndices()
        {
            // For example, channel 2's trigger state gets indices "2" and "3": channel 2, third
            // value, which matches the order GetUapNetlist writes.
            for (int i = 0; i < ActionCount; i++)
            {
                CreatorProperty triggerProp;
                if (TryGetProperty(PropTriggerState + (i + 1), out triggerProp))
                {
                    triggerProp.NetListIndex1 = (i + 1).ToString();
                    triggerProp.NetListIndex2 = "3";
                }
            }
        }

        private void EvaluateGate(int index, bool isOn)
        {
            // index is 1-based; a channel above MaxPortCount has no timer and applies the state at once.
            if (index < 1 || index > debounceTimers.Length)
            {
                SetTriggerPropState(index, isOn);
                return;
            }

            // Timers are indexed from 0, while channels are numbered from 1.
            Timer timer = debounceTimers[index - 1];

            int delayMs = isOn ? GetOnDelay(index) : GetOffDelay(index);
            // Stopping the timer and removing both handlers cancels any pending change on this
            // channel. Removing a handler that is not attached has no effect in C#, so afterwards
            // no handler is attached. Example: with onDelay 200 and offDelay 0, an input that goes
            // high and then low after 100 ms cancels the pending on tick, so the output goes low
            // at once and never goes high.
            timer.Stop();
            timer.Tick -= new EventHandler(DebounceGate_TickOn);
            timer.Tick -= new EventHandler(DebounceGate_TickOff);
            // A Windows Forms Timer interval must be at least 1, so zero or negative delays take
            // the immediate path below.
            if (delayMs > 0)
            {
                if (isOn)
                {
                    timer.Tick += new EventHandler(DebounceGate_TickOn);
                }
                else
                {
                    timer.Tick += new EventHandler(DebounceGate_TickOff);
                }
                timer.Interval = delayMs;
                timer.Start();
            }
            else
            {
                SetTriggerPropState(index, isOn);
            }
        }

        /// <summary>The view model of the gate's window.</summary>
        public SpViewModel NodeViewModel
        {
            // The as cast returns null when nodeViewModel holds some other type.
            get { return nodeViewModel as SpViewModel; }
            set { nodeViewModel = value; }
        }

        protected override NodeWindow CreateNodeWindow()
        {
            // Reuses the existing window instead of opening a second one.
            if (this.NodeGui != null)
            {
                return this.NodeGui;
            }

            this.NodeViewModel = new SpViewModel(this);
            DebounceGateWindow nodeGui = new DebounceGateWindow(this.NodeViewModel);
            nodeGui.Closed += new EventHandler(this.nodeGui_Closed);
            // Setting the owner to the IDE form's handle makes that form own the WPF window, and
            // EnableModelessKeyboardInterop lets keyboard input reach a modeless WPF window opened
            // from Windows Forms.
            WindowInteropHelper helper = new WindowInteropHelper(nodeGui);
            helper.Owner = IDEForm.Instance.Handle;
            ElementHost.EnableModelessKeyboardInterop(nodeGui);

            return nodeGui;
        }
    }
}
