using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Ports
{
    /// <summary>
    /// Asks which channels of a card a new or changed group of channels takes: a list of the
    /// card's pins (number and name) to check; pins that another group holds cannot be chosen,
    /// and a limit (when set) bounds how many may be chosen.
    /// </summary>
    public class CompositeChannelEditor : Form
    {
        private readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, Dock = DockStyle.Fill };
        private readonly List<int> numbers = new List<int>();
        private readonly List<bool> used = new List<bool>();
        private int channelLimit = int.MaxValue;

        public CompositeChannelEditor()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(280, 360);

            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(104, 8) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(188, 8) };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(list);
            Controls.Add(buttons);
            list.ItemCheck += OnItemCheck;
        }

        /// <summary>Readies the list for count pins.</summary>
        public void SetCapacity(int count)
        {
            list.Items.Clear();
            numbers.Clear();
            used.Clear();
            numbers.Capacity = count;
            used.Capacity = count;
        }

        /// <summary>At most limit channels may be chosen.</summary>
        public void SetChannelLimit(int limit)
        {
            channelLimit = limit;
        }

        /// <summary>Adds a pin (number from 1); a pin that another group holds is shown but cannot be chosen.</summary>
        public void AddItem(int number, string name, bool isUsed)
        {
            numbers.Add(number);
            used.Add(isUsed);
            list.Items.Add(number + ": " + name + (isUsed ? " (used)" : string.Empty));
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue != CheckState.Checked)
                return;
            if (used[e.Index] || list.CheckedIndices.Count >= channelLimit)
                e.NewValue = e.CurrentValue;
        }

        /// <summary>The chosen pins (from 0), in order.</summary>
        public int[] GetSelectionList()
        {
            return list.CheckedIndices.Cast<int>().Select(index => numbers[index] - 1).OrderBy(pin => pin).ToArray();
        }

        /// <summary>The chosen pins when no more than limit were chosen, else null.</summary>
        public int[] GetLimitedSelectionList(int limit)
        {
            int[] selection = GetSelectionList();
            return selection.Length <= limit ? selection : null;
        }
    }
}
