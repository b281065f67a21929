/*
 * Models a bank of set/reset flip-flops. Action ports are taken in pairs: the odd port of each
 * pair sets and the even port resets, and trigger k holds the state of pair k. Outputs change in
 * OnPropertyValueChanged when an action-state property changes; the port number is parsed from the
 * property name. Labels of the form kS/kR are rewritten on initialization and whenever the action
 * count changes, and tooltips use the same pairing. SetInOutCount rounds an odd input count up so
 * every pair is complete.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using IDE.Menus;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    class FlipFlopGate : GateModuleNode
    {
        /// <summary>
        /// Two action ports make one channel, so 4 actions give 2 channels.
        /// </summary>
        public override int ChannelCount => ActionCount / 2;

        /// <summary>
        /// Evaluate the FLIP-FLOP gate
        /// </summary>
        public override void EvaluateGate(bool fromInputStateChange = false)
        {
            
        }

        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();
            UpdateTogglePortLabels();
        }

        /// <summary>
        /// Given either port of a pair, reads both halves of that pair. Index 3 (odd, a set port)
        /// reads ports 3 and 4, and index 4 reads the same two ports. Both indices map to trigger
        /// (index + 1) / 2 = 2, because integer division drops the half.
        /// </summary>
        private void EvaluateGate(int index)
        {
            bool set, reset;

            if (index % 2 == 1)
            {
                set = GetActionPropState(index);
                reset = GetActionPropState(index + 1);
            }
            else
            {
                set = GetActionPropState(index - 1);
                reset = GetActionPropState(index);
            }

            // Equal inputs leave the stored trigger as it was, which is how the gate keeps its
            // previous state.
            if (set == reset)
            {
                return;//either   0, 0 (undefined) or 1, 1 (would set and reset simultaneously)
            }

            if (set == true)
            {
                SetTriggerPropState((index + 1) / 2, true, true);
            }

            if (reset == true)
            {
                SetTriggerPropState((index + 1) / 2, false, true);
            }
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            string property = args.Property.Name;

            if (property.StartsWith(PropActionState))
            {
                // Property names are the PropActionState prefix followed by the port number. A
                // name whose remainder is not an integer is ignored.
                if (int.TryParse(property.Replace(PropActionState, string.Empty), out int index))
                {
                    EvaluateGate(index);
                }
            }
            else if (property.Equals(PropActionCount))
            {
                // A change in action count renumbers the ports, so every label is rebuilt.
                UpdateTogglePortLabels();
            }
        }

        public void UpdateTogglePortLabels()
        {
            for (var count = 1; count <= ActionCount; count++)
            {
                bool isSetPort = count % 2 == 1;
                // Example: ports 5 and 6 both map to pair 3 and get the labels 3S and 3R.
                int index = (count + 1) / 2;
                if (TryGetProperty(PropActionPortLabel + count, out CreatorProperty prop))
                {
                    if (isSetPort)
                    {
                        prop.Value = index + "S";
                    }
                    else
                    {
                        prop.Value = index + "R";
                    }
                }
            }
            // Runs once, after every label value has been written.
            SyncActionPortLabels();
        }

        public override string GetActionTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            string tooltip = string.Empty;
            bool isSetPort = portNumber % 2 == 1;
            int index = (portNumber + 1) / 2;

            // A tooltip is produced only when a label property exists for the port. Otherwise the
            // method returns an empty string.
            if (TryGetProperty(PropActionPortLabel + portNumber, out CreatorProperty prop))
            {
                if (isSetPort)
                {
                    tooltip = "Set " + index;
                }
                else
                {
                    tooltip = "Reset " + index;
                }                
            }
            return tooltip;
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            var contextMenu = base.CreateContextMenu(fromGraphView);
            contextMenu.MenuItems.Add(new MenuItemEx("-", null));
            contextMenu.MenuItems.Add(new MenuItemEx("Change channel count", AskForLogicChannelCount));
            return contextMenu;
        }

        protected override void AskForLogicChannelCount(object sender, EventArgs args)
        {
            PromptForChannelCount();
        }
        
        public override bool PromptForChannelCount()
        {
            var prompt = CreatePrompt();
            if (prompt.ShowDialog() != false)
            {
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            var prompt = new LogicInfoPrompt("FLIPFLOP Gate", LogicInfoPrompt.PromptType.InputOnly);
            var viewModel = new LogicInfoViewModel
            {
                ActionCount = ActionCount
            };
            prompt.ViewModel = viewModel;
            return prompt;
        }

        public override void SetInOutCount(int actionCount, int triggerCount = 1)
        {
            // An odd count is increased by one so every set port has a reset partner. Example: 5
            // becomes 6, which gives 3 triggers.
            if (actionCount % 2 == 1)
            {
                actionCount++;
            }

            ActionCount = actionCount;
            //SR FlipFlop has 2 ActionCounteds (1 Set, 1 Reset) and 1 Trigger (representing the actual state of the flipflop
            TriggerCount = actionCount/2;
        }
    }
}
