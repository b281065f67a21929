/*
 * Implements an OR gate whose single trigger output is true whenever any of its action inputs is
 * true. The base OnPropertyValueChanged calls EvaluateGate again when the action count or an
 * action state changes. The context menu adds a "Change input count" entry. Its handler calls
 * PromptForChannelCount, which shows the dialog built by CreatePrompt and, if it is accepted,
 * passes the chosen count to SetInOutCount.
 */
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using IDE.Menus;
using System;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    class OrGate : GateModuleNode
    {
        public override void EvaluateGate(bool fromInputStateChange = false)
        {
            // Trigger state is true if ANY action states are true
            bool state = false;
            // Action indices are 1-based. With an ActionCount of 0 the loop is skipped and the
            // output stays false.
            for(var i = 1; i <= ActionCount; i++)
            {
                if (GetActionPropState(i))
                {
                    state = true;
                    // Stops at the first true input. For example, inputs false,true,false end the
                    // loop at index 2 with state true.
                    break;
                }
            }
            SetTriggerPropState(1, state, true);
        }

        protected override void AskForLogicChannelCount(object sender, EventArgs args)
        {
            PromptForChannelCount();
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);

            contextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));
            contextMenu.MenuItems.Add(new MenuItemEx("Change input count", AskForLogicChannelCount, Shortcut.None));

            return contextMenu;
        }
        public override bool PromptForChannelCount()
        {
            
            var prompt = CreatePrompt();
            // A null dialog result counts as acceptance, the same as true. Only an explicit false
            // leaves the counts unchanged and returns false.
            if (prompt.ShowDialog() ?? true)
            {
                var actionCount = Convert.ToInt32(prompt.ViewModel.ActionCount);
                // The trigger count falls back to SetInOutCount's default of 1, so the gate keeps
                // one output.
                SetInOutCount(actionCount);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            // A custom prompt that asks users for the number of inputs
            var prompt = new LogicInfoPrompt("OR Gate", LogicInfoPrompt.PromptType.InputOnly);
            var viewmodel = new LogicInfoViewModel();

            // The dialog will not go below two inputs, and it opens showing the current count.
            viewmodel.MinActionCount = 2;
            viewmodel.ActionCount = ActionCount;
            viewmodel.TriggerCount = 1;

            prompt.ViewModel = viewmodel;
            return prompt;
        }
    }
}
