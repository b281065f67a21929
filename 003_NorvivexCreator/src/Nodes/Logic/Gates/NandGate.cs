/*
 * Outputs on trigger 1 the NAND of all its inputs, and lets the user change the input count from
 * the context menu. The prompt's view model is seeded with the current count, a minimum of 2 and
 * one output. If the dialog is accepted, the chosen count is applied with a single trigger.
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
	//     Logical NAND gate module node.
	internal class NandGate : GateModuleNode
	{
		public override void EvaluateGate(bool fromInputStateChange = false)
		{
			// res starts true and drops to false at the first low input, so the output is high
			// unless every input is high. For example, inputs 1,1,0 give res false and output
			// true. With no inputs, the output is false.
			bool res = true;
			for (int i = 1; i <= ActionCount; i++)
			{
				if (!GetActionPropState(i))
				{
					res = false;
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
			var prompt = new LogicInfoPrompt("NAND Gate", LogicInfoPrompt.PromptType.InputOnly);
			var viewModel = new LogicInfoViewModel();
			viewModel.MinActionCount = 2;
			viewModel.ActionCount = ActionCount;
			viewModel.TriggerCount = 1;
			prompt.ViewModel = viewModel;
			return prompt;
		}
	}
}
