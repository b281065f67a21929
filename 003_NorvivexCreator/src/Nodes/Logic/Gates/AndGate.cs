/*
 * Evaluates an AND over every action input of the node and writes the result to trigger 1, the
 * gate's single output. The context menu opens a prompt that starts at the current input count,
 * with a minimum of 2. Accepting the prompt resizes the node to the chosen number of inputs and
 * one trigger.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using IDE.Menus;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    class AndGate : GateModuleNode
    {
        /// <summary>
        /// Evaluate the / a gate
        /// </summary>
        public override void EvaluateGate(bool fromInputStateChange = false)
        {
            // Starts at true and stops at the first false input. With zero inputs the loop never
            // runs, so the output stays true.
            bool evaluatedAnswer = true;
            for (int i = 1; i <= ActionCount; ++i)
            {
                if (!GetActionPropState(i))
                {
                    evaluatedAnswer = false;
                    break;
                }
            }
            
            SetTriggerPropState(1, evaluatedAnswer, true);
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
                // Only an explicit false from the dialog cancels, and in that case the node keeps
                // its current counts.
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            var prompt = new LogicInfoPrompt("AND Gate", LogicInfoPrompt.PromptType.InputOnly);
            // MinActionCount stops the prompt from going below two inputs, and the output count is
            // fixed at one trigger.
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
