/*
 * Inverts each input i onto its own output i, so the node is a bank of independent inverters. The
 * output count always follows the input count: this class's SetInOutCount ignores the trigger
 * count it is given. Choosing n inputs in the prompt therefore yields n outputs, with at least one
 * allowed.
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
	//     Logical NOT gate module node.
	internal class NotGate : GateModuleNode
	{
		public override void EvaluateGate(bool fromInputStateChange = false)
		{
			// Channels are independent; inputs 1,0 give outputs 0,1.
			for (int i = 1; i <= ActionCount; i++)
			{
				bool input = GetActionPropState(i);
				SetTriggerPropState(i, !input, true);
			}
		}

		public override ContextMenu CreateContextMenu(bool fromGraphView)
		{
			var cm = base.CreateContextMenu(fromGraphView);
			cm.MenuItems.Add(new IDE.Menus.MenuItemEx("-"));
			cm.MenuItems.Add(new IDE.Menus.MenuItemEx("Change I/O count", AskForLogicChannelCount));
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
			if (result == null || result == true)
			{
				// The 1 passed here is discarded by the override below, which sets the trigger
				// count from the action count instead.
				SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
				return true;
			}
			return false;
		}

		public override LogicInfoPrompt CreatePrompt()
		{
			var prompt = new LogicInfoPrompt("NOT Gate", LogicInfoPrompt.PromptType.InputOnly);
			var viewModel = new LogicInfoViewModel();
			// Unlike the multi-input gates, a single channel is accepted.
			viewModel.MinActionCount = 1;
			viewModel.ActionCount = ActionCount;
			viewModel.TriggerCount = ActionCount;
			prompt.ViewModel = viewModel;
			return prompt;
		}

		public override void SetInOutCount(int actionCount, int triggerCount = 1)
		{
			ActionCount = actionCount;
			// This reads the action count after it has been assigned, so the trigger count matches
			// the new input count.
			TriggerCount = ActionCount;
		}
	}
}
