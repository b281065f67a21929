/*
 * Copies each input to the output with the same number, except that while the last input, the
 * override, is high, every output is high. The override is an extra action beyond the channels, so
 * ActionCount is the channel count plus one. The prompt and SetInOutCount convert between the two
 * counts.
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
	/// Each output follows its input. While the last input is high, all outputs go high.
	/// </summary>
	internal class OrAllGate : GateModuleNode
	{
		/// <summary>
		/// The override input is not counted as a channel.
		/// </summary>
		public override int ChannelCount
		{
			get
			{
				return this.ActionCount - 1;
			}
		}

        /// <summary>
        /// Evaluates the gates internal logic.
        /// </summary> 
        public override void EvaluateGate(bool fromInputStateChange = false)
		{
			// Example: with ActionCount 4, inputs 1 to 3 drive outputs 1 to 3. While input 4 is
			// high, all three outputs are high; while it is low, output 2 copies input 2.
			for (int index = 1; index <= this.ActionCount - 1; index++)
			{
				if (this.GetActionPropState(this.ActionCount))
				{
					this.SetTriggerPropState(index, true);
				}
				else
				{
					this.SetTriggerPropState(index, this.GetActionPropState(index));
				}
			}
		}

		public override ContextMenu CreateContextMenu(bool fromGraphView)
		{
			ContextMenu menu = base.CreateContextMenu(fromGraphView);
			menu.MenuItems.Add(new MenuItemEx("-"));
			menu.MenuItems.Add(new MenuItemEx("Change channel count", new EventHandler(AskForLogicChannelCount)));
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
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {
            LogicInfoPrompt prompt = new LogicInfoPrompt("OR_ALL Gate", LogicInfoPrompt.PromptType.InputOnly);
            LogicInfoViewModel viewModel = new LogicInfoViewModel();
            // The prompt shows the channel count without the override; SetInOutCount adds it back,
            // so entering 3 gives ActionCount 4 and TriggerCount 3.
            viewModel.ActionCount = this.ActionCount - 1;
            prompt.ViewModel = viewModel;
            return prompt;
        }

		public override void SetInOutCount(int actionCount, int triggerCount = 1)
		{
			// triggerCount is ignored; there is one output per channel.
			this.ActionCount = actionCount + 1;
			this.TriggerCount = actionCount ;
		}
	}
}
