using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The system status of an amplifier in system monitor mode: the 14 status values of its
    /// latest fault bundle (AC current, the board temperatures, the fan PWM values and the four
    /// two-byte values), refreshed as the amplifier reports them.
    /// </summary>
    public class GonzoSystemStatusForm : Form
    {
        private static readonly string[] Names =
        {
            "AC Current", "Status 1", "Status 2", "Status 3", "Status 4", "Status 5", "AC Digital Board Temperature",
            "Fan 1 PWM value (0-99%)", "Fan 2 PWM value (0-99%)", "Fan 3, 4 PWM value (0-99%)",
            "Value 10", "Value 11", "Value 12", "Value 13"
        };

        private readonly ListView listStatus = new ListView { View = System.Windows.Forms.View.Details, Dock = DockStyle.Fill, FullRowSelect = true };

        public GonzoSystemStatusForm(Gonzo gonzo)
        {
            OwnerGonzo = gonzo;
            Text = "System Status - " + gonzo.LabelString;
            Size = new Size(360, 380);
            ShowInTaskbar = false;
            listStatus.Columns.Add("Status", 220);
            listStatus.Columns.Add("Value", 90);
            foreach (string name in Names)
                listStatus.Items.Add(new ListViewItem(new[] { name, string.Empty }));
            Controls.Add(listStatus);
        }

        public Gonzo OwnerGonzo { get; private set; }

        /// <summary>Shows the status values (at most 14, in the order of the fault bundle).</summary>
        public void UpdateStatus(int[] statusValues)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action(() => UpdateStatus(statusValues)));
                return;
            }
            for (int i = 0; i < Names.Length && statusValues != null && i < statusValues.Length; i++)
                listStatus.Items[i].SubItems[1].Text = statusValues[i].ToString();
        }
    }
}
