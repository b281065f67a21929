/*
 * Flips output i whenever a change event for input i leaves that input high. The parameterless
 * EvaluateGate is empty, so all switching comes from the property-change handler. The output count
 * always follows the input count.
 */
using Norvivex;
using Norvivex.Creator.Config;
using Norvivex.Creator.General.ProjectFile;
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
	//     Toggle gate module node.
	internal class ToggleGate : GateModuleNode
	{
		public override void EvaluateGate(bool fromInputStateChange = false)
		{

		}

		void EvaluateGate(int index)
		{
			// Nothing happens while triggers are being set by this node or its owner, or while a
			// project file is being loaded.
			if (SettingTriggers || (OwnerLogicNode != null && OwnerLogicNode.SettingTriggers))
			{
				return;
			}

			if (ProjectFileDeserializer.IsDeserializing)
			{
				return;
			}

			bool actionOn = GetActionPropState(index);
			bool triggerOn = GetTriggerPropState(index);

			// Edge low -> high
			if (actionOn)
			{
				SetTriggerPropState(index, !triggerOn, true);
			}
		}

		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged(sender, args);

			string propName = args.Property.Name;
			// Only input-state properties with a numeric suffix are acted on, and that suffix is
			// the channel index.
			if (propName.StartsWith(PropActionState) &&
				int.TryParse(propName.Replace(PropActionState, string.Empty), out var index))
			{
				EvaluateGate(index);
			}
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
			if (result == null || result == true)
			{
				SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
				return true;
			}
			return false;
		}

		public override LogicInfoPrompt CreatePrompt()
		{
			var prompt = new LogicInfoPrompt("Toggle Gate", LogicInfoPrompt.PromptType.InputOnly);
			var viewModel = new LogicInfoViewModel();
			// Only the action count is seeded; the minimum and the trigger count keep the view
			// model's defaults.
			viewModel.ActionCount = ActionCount;
			prompt.ViewModel = viewModel;
			return prompt;
		}

		public override void SetInOutCount(int actionCount, int triggerCount = 1)
		{
			// The triggerCount argument is ignored, so each input gets its own output.
			ActionCount = actionCount;
			TriggerCount = ActionCount;
		}
	}
}
