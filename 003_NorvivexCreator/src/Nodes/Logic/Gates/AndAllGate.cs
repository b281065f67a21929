/*
 * Implements a gate whose last action port is a shared input that is ANDed with each of the other
 * inputs. Each of those inputs drives its own trigger. When the node is sized through
 * SetInOutCount it has one more action port than it has channels. ChannelCount, CreatePrompt and
 * SetInOutCount convert between channels and action ports by subtracting or adding that one port.
 * The context menu opens a channel-count prompt, and accepting it resizes the node through
 * SetInOutCount.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using IDE.Menus;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    class AndAllGate : GateModuleNode
    {
        public override int ChannelCount => ActionCount - 1;

        /// <summary>
        /// Evaluate the / a gate
        /// </summary>
        public override void EvaluateGate(bool fromInputStateChange = false)
        {
            for (int i = 1; i <= ActionCount - 1; ++i)
            {
                // Example: with ActionCount 4, ports 1 to 3 are channels and port 4 is the shared
                // input. Trigger 2 becomes input 2 AND input 4.
                SetTriggerPropState(i, GetActionPropState(ActionCount) && GetActionPropState(i), true);
            }
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            var contextMenu = base.CreateContextMenu(fromGraphView);
            contextMenu.MenuItems.Add(new MenuItemEx("-", null));
            contextMenu.MenuItems.Add(new MenuItemEx("Change channel count", AskForLogicChannelCount));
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
                // The prompt edits the channel count, not the port count, so SetInOutCount adds
                // the shared input back. Only an explicit false from the dialog cancels.
                SetInOutCount(Convert.ToInt32(prompt.ViewModel.ActionCount), 1);
                return true;
            }
            return false;
        }

        public override LogicInfoPrompt CreatePrompt()
        {

            var prompt = new LogicInfoPrompt("AND_ALL Gate", LogicInfoPrompt.PromptType.InputOnly);
            var viewModel = new LogicInfoViewModel
            {
                ActionCount = ActionCount - 1                
            };
            prompt.ViewModel = viewModel;
            return prompt;
        }

        public override void SetInOutCount(int actionCount, int triggerCount = 1)
        {
            /* the Gate module has 1 Primary output Trigger. 
             * Each channel has a Trigger which evaluates the corresponding And between that Channel and the Primary output
             * Hence TriggerCount is always equal to = ActionCount - 1
             */ 
            ActionCount = actionCount + 1;
            // Example: 3 channels give ActionCount 4 and TriggerCount 3.
            TriggerCount = actionCount;
        }
    }
}
