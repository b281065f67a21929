using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Logic;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    /// <summary>
    /// The programming window of a logic module: its triggers, each with a test button (pressed:
    /// the trigger goes on, released: off), the labels of its actions, and the module's shown
    /// properties bound to the node (NodePropertyForm).
    /// </summary>
    public class LogicTreeForm : NodePropertyForm
    {
        public LogicTreeForm(LogicModuleNode ownerNode)
            : base(ownerNode)
        {
            for (int trigger = 1; trigger <= ownerNode.TriggerCount; trigger++)
            {
                int controlIndex = trigger;
                Button test = new Button { Text = "Test" };
                test.MouseDown += (sender, args) => Node.TestTriggerOnDown(controlIndex);
                test.MouseUp += (sender, args) => Node.TestTriggerOnUp(controlIndex);
                AddRow("Trigger " + ownerNode.GetTriggerLabelFromProp(trigger), test);
            }
            for (int action = 1; action <= ownerNode.ActionCount; action++)
                AddRow("Action " + action, new Label { AutoSize = true, Text = ownerNode.GetActionLabelFromProp(action) });
            AddPropertyRows();
        }

        public LogicModuleNode Node
        {
            get { return OwnerNode as LogicModuleNode; }
        }
    }
}
