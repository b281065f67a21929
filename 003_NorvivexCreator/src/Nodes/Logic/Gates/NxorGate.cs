/*
 * Computes even parity (XNOR) over every action input and writes the result to trigger 1. The
 * context menu opens a prompt that starts at the current input count, with a minimum of 2.
 * Accepting the prompt resizes the node to that many inputs and one output.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using IDE.Menus;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    class NxorGate : GateModuleNode
    {
        /// <summary>
        /// Evaluate the XNOR gate.
        /// The Output is True if there are an even number of inputs set to 1 including zero inputs set to 1.
        /// </summary>
        public override void EvaluateGate(bool fromInputStateChange = false)
        {
            // Counts the true inputs. Example: true, true, false gives 2, which is even, so the
            // output is true. With no true inputs the count is 0, which is also even, so the
            // output is true as well.
            int countOfInputs = 0;
            for (int i = 1; i <= ActionCount; ++i)
            {
                if (GetActionPropState(i))
                {
                    ++countOfInputs;
                }
            }

            SetTriggerPropState(1, countOfInputs % 2 == 0, true);
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            var contextMenu = base.CreateContextMenu(fromGraphView);
            contextMenu.MenuItems.Add(new MenuItemEx("-", null));
            contextMenu.MenuItems.Add(new MenuItemEx("Change input count", AskForLogicChannelCount));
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
                // Only an explicit false from the dialog cancels, and in that case the counts are
                // left unchanged.
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            var prompt = new LogicInfoPrompt("NXOR Gate", LogicInfoPrompt.PromptType.InputOnly);
            var viewModel = new LogicInfoViewModel
            {
                MinActionCount = 2,
                ActionCount = ActionCount,
                TriggerCount = 1
            };
            prompt.ViewModel = viewModel;
            return prompt;
        }
    }
}
