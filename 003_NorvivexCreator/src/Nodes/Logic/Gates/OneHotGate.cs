/*
 * Drives its single output high only when exactly one of its inputs is high, recounting every
 * input each time EvaluateGate runs. The channel count prompt changes only the number of inputs,
 * with at least two inputs and always one output.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using IDE.Menus;
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using Norvivex.Creator.Nodes.Logic.Gates.Views;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
	/// <summary>
	/// This gate triggers HIGH only when exactly one input is HIGH.
	/// </summary>
	internal class OneHotGate : GateModuleNode
	{
        /// <summary>
        /// Evaluates the gates internal logic.
        /// </summary> 
        public override void EvaluateGate(bool fromInputStateChange = false)
		{
			// Count the number of high action states.
			int highActionStates = 0;
			// Example: inputs high, low, high count as 2, so the output goes low; all inputs low
			// count as 0, which also gives low.
			for (int index = 1; index <= this.ActionCount; index++)
			{
				if (this.GetActionPropState(index))
				{
					highActionStates++;
				}
			}

			// When the number of high action states is 1, then trigger high. Otherwise, trigger low.
			this.SetTriggerPropState(1, highActionStates == 1);
		}

		public override ContextMenu CreateContextMenu(bool fromGraphView)
		{
			ContextMenu menu = base.CreateContextMenu(fromGraphView);
			menu.MenuItems.Add(new MenuItemEx("-"));
			menu.MenuItems.Add(new MenuItemEx("Change input count", new EventHandler(AskForLogicChannelCount)));
			return menu;
		}

		protected override void AskForLogicChannelCount(object sender, EventArgs args)
		{
			PromptForChannelCount();
        }

        public override bool PromptForChannelCount()
        {
            LogicInfoPrompt prompt = CreatePrompt();
            if (prompt.ShowDialog() != false)
            {
                // The output count stays at 1 whatever input count is entered.
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            LogicInfoPrompt prompt = new LogicInfoPrompt("ONEHOT Gate", LogicInfoPrompt.PromptType.InputOnly);
            LogicInfoViewModel viewModel = new LogicInfoViewModel();
            // The prompt allows no fewer than two inputs and shows a single output.
            viewModel.MinActionCount = 2;
            viewModel.ActionCount = ActionCount;
            viewModel.TriggerCount = 1;
            prompt.ViewModel = viewModel;
            return prompt;
        }
	}
}
