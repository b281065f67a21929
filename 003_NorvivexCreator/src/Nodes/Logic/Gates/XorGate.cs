/*
 * Outputs on trigger 1 the XOR of all its inputs, meaning high when an odd number of inputs are
 * high. The user can change the input count from the context menu; a prompt seeded with a minimum
 * of 2 and one output applies the chosen count when the dialog result is null or true.
 */
using Norvivex;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using System;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
	//
	// Summary:
	//     Logical XOR gate module node.
	internal class XorGate : GateModuleNode
	{
		public override void EvaluateGate(bool fromInputStateChange = false)
		{
			// Counts the high inputs and tests the count for odd parity. Inputs 1,1,1 give 3 and a
			// true output, inputs 1,1 give 2 and false, and no inputs give false.
			int highCounter = 0;
			for (int i = 1; i <= ActionCount; i++)
			{
				if (GetActionPropState(i))
				{
					highCounter++;
				}
			}
			SetTriggerPropState(1, highCounter % 2 == 1, true);
		}

		public override ContextMenu CreateContextMenu(bool fromGraphView)
		{
			var cm = base.CreateContextMenu(fromGraphView);
			cm.MenuItems.Add(new IDE.Menus.MenuItemEx("-"));
			cm.MenuItems.Add(new IDE.Menus.MenuItemEx("Change input count", AskForLogicChannelCount));
			return cm;
		}

		protected override void AskForLogicChannelCount(object sender, EventArgs args)
		{
			PromptForChannelCount();
		}

		public override bool PromptForChannelCount()
		{
			var prompt = CreatePrompt();
			var result = prompt.ShowDialog();
			// A null dialog result counts as acceptance, so only an explicit false leaves the
			// counts unchanged and returns false.
			if (result == null || result == true)
			{
				SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
				return true;
			}
			return false;
		}

		public override LogicInfoPrompt CreatePrompt()
		{
			var prompt = new LogicInfoPrompt("XOR Gate", LogicInfoPrompt.PromptType.InputOnly);
			var viewModel = new LogicInfoViewModel();
			viewModel.MinActionCount = 2;
			viewModel.ActionCount = ActionCount;
			viewModel.TriggerCount = 1;
			prompt.ViewModel = viewModel;
			return prompt;
		}

	}
}
