/*
 * Outputs on trigger 1 the NOR of all its inputs, and lets the user change the input count from
 * the context menu. The prompt is seeded with the current count, a minimum of 2 and one output. If
 * the dialog result is null or true, the chosen count is applied with a single trigger.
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
	//     Logical NOR gate module node.
	internal class NorGate : GateModuleNode
	{
		public override void EvaluateGate(bool fromInputStateChange = false)
		{
			// res becomes true at the first high input, and the output is its inverse. Inputs
			// 0,0,1 give false, all-low inputs give true, and with no inputs the output is true.
			bool res = false;
			for (int i = 1; i <= ActionCount; i++)
			{
				if (GetActionPropState(i))
				{
					res = true;
					break;
				}
			}
			SetTriggerPropState(1, !res, true);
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
			var prompt = new LogicInfoPrompt("NOR Gate", LogicInfoPrompt.PromptType.InputOnly);
			var viewModel = new LogicInfoViewModel();
			viewModel.MinActionCount = 2;
			viewModel.ActionCount = ActionCount;
			viewModel.TriggerCount = 1;
			prompt.ViewModel = viewModel;
			return prompt;
		}
	}
}
