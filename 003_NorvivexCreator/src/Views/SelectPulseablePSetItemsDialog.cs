/*
 * Lets the user choose, for each channel, a snapshot preset, a pulse preset, or neither. Two hash
 * sets of channel numbers hold the choices, and all channels start in the snapshot set. The radio
 * buttons pick which set the checked list view shows and edits. Checking a channel moves it into
 * the shown set and out of the other, so a channel is never in both. The select-all box and the
 * item checkboxes drive each other, and eventLocked stops programmatic updates from re-entering
 * the handlers. Presets turns the two sets into the result, in the order of the given channels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    public class SelectPulseablePSetItemsDialog : Form
    {
        /// <summary>
        /// The given list fixes both the row order in the list view and the order of Presets.
        /// </summary>
        private readonly IList<ChannelInfo> channels;
        private readonly string defaultLabel;
        /// <summary>
        /// True while code changes checkboxes itself, so the check handlers ignore the events this
        /// raises.
        /// </summary>
        private bool eventLocked;
        private Mode mode;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private RadioButton rdoPulse;
        private RadioButton rdoSnapshot;
        private ListView listView1;
        private ColumnHeader ColumnSelection;
        private Button buttonOK;
        private CheckBox cboSelectAll;
        
        /// <summary>
        /// Rebuilt on every get from the current sets. A channel in neither set is omitted.
        /// Example: channels 1, 2, 3 with snapshot {1} and pulse {3} give a preset for 1 with
        /// IsPulsePreset false and one for 3 with it true.
        /// </summary>
        public IList<PresetInfo> Presets
        {
            get
            {
                List<PresetInfo> presetInfos = new List<PresetInfo>();
                foreach (ChannelInfo channel in channels)
                {
                    bool wantsSnapshotEntry = snapshotChannels.Contains(channel.Number);
                    bool wantsPulseEntry = pulseChannels.Contains(channel.Number);

                    if (wantsSnapshotEntry || wantsPulseEntry)
                    {
                        presetInfos.Add (new PresetInfo(channel){IsPulsePreset = wantsPulseEntry});
                    }
                }

                return presetInfos;
            }
        }

        /// <summary>
        /// Invariant kept by ItemCheckChanged: a channel number is in at most one of these two
        /// sets.
        /// </summary>
        private readonly HashSet<int> pulseChannels = new HashSet<int>();
        private readonly HashSet<int> snapshotChannels = new HashSet<int>();

        public SelectPulseablePSetItemsDialog (
            string title, IList<ChannelInfo> channels, string defaultLabel = "Input", bool allowPulse = true)
        {
            InitializeComponent();

            Text = title;

            this.channels = channels;
            this.defaultLabel = defaultLabel;
            mode = Mode.Snapshot;

            // With allowPulse false the Pulse option cannot be chosen, so every choice made in the
            // dialog stays a snapshot.
            rdoPulse.Enabled = allowPulse;

            // Every channel starts as a selected snapshot entry; duplicate channel numbers
            // collapse into one set entry.
            foreach (ChannelInfo channelInfo in channels)
            {
                snapshotChannels.Add(channelInfo.Number);
            }

            // Setting Checked raises rdoSnapshot_CheckedChanged, which fills the list. The
            // snapshot set must already be filled at this point so that every row appears checked.
            rdoSnapshot.Checked = true;
        }
        
        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad(e);

            // Subscribed only here, so the rows added from the constructor never reach
            // listView1_ItemChecked.
            listView1.ItemChecked += listView1_ItemChecked;
            UpdateSelectAllCheckbox();
        }

        private void rdoSnapshot_CheckedChanged (object sender, EventArgs e)
        {
            // CheckedChanged also fires on the radio button being unchecked; returning early means
            // only the newly selected mode repopulates the list.
            if (!rdoSnapshot.Checked)
            {
                return;
            }

            mode = Mode.Snapshot;
            PopulateListView();
        }

        private void rdoPulse_CheckedChanged (object sender, EventArgs e)
        {
            if (!rdoPulse.Checked)
            {
                return;
            }

            mode = Mode.Pulse;
            PopulateListView();
        }

        private void PopulateListView ()
        {
            listView1.Items.Clear();

            Func<ChannelInfo, string> valueGenerator =
                mode == Mode.Snapshot ? GetSnapshotChannelValue : GetPulseChannelValue;

            // This is the live set for the current mode, not a copy; it is only read here.
            HashSet<int> selectedItems = GetChannelState();

            // Prevent OnItemChecked event from doing its job while we synch the UI with the underlying data.
            eventLocked = true;
            // Tag stores the channel number, which listView1_ItemChecked casts back to int.
            listView1.Items.AddRange(channels.Select(
                c => new ListViewItem
                {
                    Text = GenerateChannelLabel(c, valueGenerator(c), defaultLabel),
                    Checked = selectedItems.Contains(c.Number),
                    Tag = c.Number
                }).ToArray());
            eventLocked = false;

            UpdateSelectAllCheckbox();
        }

        private static string GetPulseChannelValue (ChannelInfo channel)
        {
            return "PULSE";
        }

        private static string GetSnapshotChannelValue (ChannelInfo channel)
        {
            // A snapshot row shows the channel's current trigger state.
            if (!channel.TriggerState)
            {
                return "OFF";
            }

            return "ON";
        }

        /// <summary>
        /// Example: Label null, Number 5, value "ON" and defaultLabel "Input" give "Input (5): ON".
        /// </summary>
        private static string GenerateChannelLabel (ChannelInfo channel, string value, string defaultLabel)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.IsNullOrWhiteSpace(channel.Label) ? defaultLabel : channel.Label);
            sb.Append(' ');
            sb.AppendFormat("({0})", channel.Number);
            sb.Append(':');
            sb.Append(' ');
            sb.Append(value);
            return sb.ToString();
        }

        private void listView1_ItemChecked (object sender, ItemCheckedEventArgs e)
        {
            if (eventLocked)
            {
                return;
            }

            int channelNumber = (int)e.Item.Tag;
            bool isChecked = e.Item.Checked;

            // Updates the sets first, so the select-all check that follows sees the new state.
            ItemCheckChanged(channelNumber, isChecked);

            // Locked so that flipping the select-all box does not run cboSelectAll_CheckedChanged,
            // which would re-check or uncheck every row.
            eventLocked = true;
            UpdateSelectAllCheckbox();
            eventLocked = false;
        }

        private void ItemCheckChanged (int channelNumber, bool isChecked)
        {
            // Example: in Pulse mode, checking channel 2 removes it from the snapshot set and adds
            // it to the pulse set. Unchecking only removes it from the pulse set, so the channel
            // ends up in neither.
            HashSet<int> currentChannels = mode == Mode.Snapshot ? snapshotChannels : pulseChannels;
            HashSet<int> otherChannels = mode == Mode.Snapshot ? pulseChannels : snapshotChannels;

            if (isChecked)
            {
                otherChannels.Remove (channelNumber);
                currentChannels.Add(channelNumber);
            }
            else
            {
                currentChannels.Remove(channelNumber);
            }
        }

        private void UpdateSelectAllCheckbox ()
        {
            HashSet<int> selectedChannels = GetChannelState();
            // All returns true for an empty channel list, so the select-all box is checked when
            // there are no channels.
            bool allChecked = channels.All(c => selectedChannels.Contains(c.Number));

            // Assigning only on a change avoids raising CheckedChanged needlessly.
            if (allChecked != cboSelectAll.Checked)
            {
                eventLocked = true;
                cboSelectAll.Checked = allChecked;
                eventLocked = false;
            }
        }

        private void cboSelectAll_CheckedChanged (object sender, EventArgs e)
        {
            if (eventLocked)
            {
                return;
            }

            bool checkAll = cboSelectAll.Checked;

            // Each assignment raises listView1_ItemChecked, which updates the sets one row at a
            // time. In Pulse mode, checking all therefore moves every channel out of the snapshot
            // set.
            foreach (ListViewItem item in listView1.Items)
            {
                item.Checked = checkAll;
            }
        }

        private HashSet<int> GetChannelState ()
        {
            return mode == Mode.Snapshot ? snapshotChannels : pulseChannels;
        }

        private void listView1_KeyUp (object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Escape in the list closes the dialog with Cancel, leaving the sets as they
                    // were edited.
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        private void buttonOK_Click (object sender, EventArgs e)
        {
            // buttonOK has no designer DialogResult, so the result is set here before closing.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent ()
        {
            panel1 = new Panel();
            rdoPulse = new RadioButton();
            rdoSnapshot = new RadioButton();
            listView1 = new ListView();
            ColumnSelection = new ColumnHeader();
            buttonOK = new Button();
            cboSelectAll = new CheckBox();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(rdoPulse);
            panel1.Controls.Add(rdoSnapshot);
            panel1.Location = new Point(20, 218);
            panel1.Name = "panel1";
            panel1.Size = new Size(230, 25);
            panel1.TabIndex = 3;
            // 
            // rdoPulse
            // 
            rdoPulse.AutoSize = true;
            rdoPulse.Location = new Point(106, 4);
            rdoPulse.Name = "rdoPulse";
            rdoPulse.Size = new Size(51, 17);
            rdoPulse.TabIndex = 5;
            rdoPulse.TabStop = true;
            rdoPulse.Text = "Pulse";
            rdoPulse.UseVisualStyleBackColor = true;
            rdoPulse.CheckedChanged += new EventHandler(rdoPulse_CheckedChanged);
            // 
            // rdoSnapshot
            // 
            rdoSnapshot.AutoSize = true;
            rdoSnapshot.Location = new Point(3, 4);
            rdoSnapshot.Name = "rdoSnapshot";
            rdoSnapshot.Size = new Size(70, 17);
            rdoSnapshot.TabIndex = 4;
            rdoSnapshot.TabStop = true;
            rdoSnapshot.Text = "Snapshot";
            rdoSnapshot.UseVisualStyleBackColor = true;
            rdoSnapshot.CheckedChanged += new EventHandler(rdoSnapshot_CheckedChanged);
            // 
            // listView1
            // 
            listView1.Anchor = AnchorStyles.None;
            listView1.CheckBoxes = true;
            listView1.Columns.AddRange(new ColumnHeader[] { ColumnSelection });
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.Location = new Point(20, 16);
            listView1.Name = "listView1";
            listView1.Size = new Size(311, 190);
            listView1.TabIndex = 1;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = System.Windows.Forms.View.Details;
            listView1.KeyUp += new KeyEventHandler(listView1_KeyUp);
            // 
            // ColumnSelection
            // 
            ColumnSelection.Text = "    Select/Deselect ALL";
            ColumnSelection.Width = 306;
            // 
            // buttonOK
            // 
            buttonOK.Location = new Point(256, 218);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 25);
            buttonOK.TabIndex = 6;
            buttonOK.Text = "Assign";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // cboSelectAll
            // 
            cboSelectAll.AutoSize = true;
            // Placed over the list view's top-left corner, beside the column header text, which
            // begins with spaces.
            cboSelectAll.Location = new Point(25, 23);
            cboSelectAll.Name = "cboSelectAll";
            cboSelectAll.Size = new Size(15, 14);
            cboSelectAll.TabIndex = 2;
            cboSelectAll.UseVisualStyleBackColor = true;
            cboSelectAll.CheckedChanged += new EventHandler(cboSelectAll_CheckedChanged);
            // 
            // SelectPulseablePSetItemsDialog
            // 
            ClientSize = new Size(351, 259);
            Controls.Add(cboSelectAll);
            Controls.Add(listView1);
            Controls.Add(buttonOK);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectPulseablePSetItemsDialog";
            StartPosition = FormStartPosition.CenterParent;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// PropName and PulsePropName are not read by the dialog; they are only carried into
        /// PresetInfo.
        /// </summary>
        public class ChannelInfo
        {
            public int Number { get; set; }
            public string Label { get; set; }
            public bool TriggerState { get; set; }
            public string PropName { get; set; }
            public string PulsePropName { get; set; }
        }

        public class PresetInfo : ChannelInfo
        {
            public bool IsPulsePreset { get; set; }

            public PresetInfo ()
            {
            }
            
            /// <summary>
            /// Copies every ChannelInfo property so a preset keeps the channel's data alongside
            /// IsPulsePreset.
            /// </summary>
            public PresetInfo (ChannelInfo channelInfo)
            {
                Number = channelInfo.Number;
                Label = channelInfo.Label;
                TriggerState = channelInfo.TriggerState;
                PropName = channelInfo.PropName;
                PulsePropName = channelInfo.PulsePropName;
            }
        }

        /// <summary>
        /// Selects which hash set the list view shows and edits.
        /// </summary>
        private enum Mode
        {
            Snapshot,
            Pulse
        }
    }
}
