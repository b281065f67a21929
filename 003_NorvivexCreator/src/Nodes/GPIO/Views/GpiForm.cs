using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.GPIO.Views
{
    /// <summary>
    /// The form of a GPI block: its shown properties (NodePropertyForm) and the activity of its
    /// inputs (one mark per input, filled while the input is active).
    /// </summary>
    public class GpiForm : NodePropertyForm
    {
        private readonly Label labelActivity = new Label { AutoSize = true };

        public GpiForm(GPI ownerNode)
            : base(ownerNode)
        {
            AddRow("Activity", labelActivity);
            AddPropertyRows();
        }

        public GPI Node
        {
            get { return OwnerNode as GPI; }
        }

        /// <summary>Shows the states of the inputs, first input first.</summary>
        public void SetActivityValues(bool[] states)
        {
            labelActivity.Text = states == null ? string.Empty : string.Join(" ", Array.ConvertAll(states, active => active ? "\u25CF" : "\u25CB"));
        }

        /// <summary>Shows the node's values again (the block went on- or offline).</summary>
        public void UpdateFromNode()
        {
            RefreshValues();
        }
    }
}
