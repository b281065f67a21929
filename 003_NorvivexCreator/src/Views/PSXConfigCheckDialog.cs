/*
 * Shows a side-by-side table of a device's project settings and its found hardware settings,
 * selects rows that differ, and returns the user's choice as the DialogResult. Rows are written
 * into eleven prefilled blank ListView items rather than added, so all filled rows must fit within
 * them. The parameterised constructor picks whether OK or Continue is shown and sets the
 * explanatory text. Initialize then fills the table from the output configuration info, the
 * hardware configuration info, or both. OK, Continue and Cancel give DialogResult.OK, Ignore and
 * Cancel.
 */
#region Using Directives

using Norvivex.Creator.Converters;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion Using Directives

namespace Norvivex.Creator.Views
{
    public class PSXConfigCheckDialog : Form
    {
        private ListView listView1;
        private Panel panelButtons;
        private Button buttonCancel;
        private Button buttonContinue;
        private Button buttonOK;
        private ColumnHeader column1;
        private ColumnHeader column2;
        private ColumnHeader column3;
        private Label label2;
        private Label label1;
        private Container components;

        public PSXConfigCheckDialog()
        {
            InitializeComponent();
            this.Icon = Global.GetAppIcon();

            // The first column holds row labels such as "Output 3". It is widened by 20 pixels (56
            // to 76) at the second column's expense (154 to 134), which keeps the total width.
            column1.TextAlign = HorizontalAlignment.Right;
            column1.Width += 20;
            column2.Width -= 20;
            column2.Text = "Project View Device";
            column3.Text = "Found Hardware Device";

            this.KeyDown += OnKeyDown;
        }

        public PSXConfigCheckDialog(DSPOutputConfigInfo outConfInfo, PsxHwConfigInfo psxHwConfInfo, bool fromGoOnline, bool onlyBridgeUnmatched = false)
            : this()
        {
            // OK and Continue share one location, so exactly one of them is visible, depending on
            // fromGoOnline.
            buttonOK.Visible = !fromGoOnline;
            buttonContinue.Visible = fromGoOnline;

            if (onlyBridgeUnmatched)
            {
                // Doubling the height lets the longer message wrap to two lines. The taller label
                // overlaps label2, which is therefore hidden.
                label1.Size = new System.Drawing.Size(label1.Size.Width, label1.Size.Height * 2);
                label1.Text = "Configuration mismatch detected. " +
                    "Confirm output wiring and DIP switches match settings displayed in amplifier properties window.";
                label2.Visible = false;
            }
            else if (fromGoOnline)
            {
                label1.Size = new System.Drawing.Size(label1.Size.Width, label1.Size.Height * 2);
                label1.Text = "Hardware mismatch was detected. " +
                    "Configure DIP switches to match settings displayed in amplifier properties window.";
                label2.Visible = false;
            }
            else
            {
                label1.Text = "OK to change Project View DSP to match hardware.";
                label2.Text = "Cancel to leave Project View DSP as-is.";
            }

            Initialize(outConfInfo, psxHwConfInfo);
        }

        /// <summary>
        /// These setters overwrite the text chosen by the constructor, so they take effect only
        /// when called after construction.
        /// </summary>
        public void SetContinueMessage(string msg)
        {
            label1.Text = msg;
        }

        public void SetCancelMessage(string msg)
        {
            label2.Text = msg;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Initialize(DSPOutputConfigInfo outConfInfo, PsxHwConfigInfo psxHwConfInfo)
        {
            // Modes are displayed via the converter's string form. i is the next free row and is
            // shared by both halves of the method.
            OutputConfigTypeConverter modeConverter = new OutputConfigTypeConverter(typeof(NetworkNode.OutputConfigType));
            Gonzo targetGonzo;
            int i = 0;

            if (outConfInfo != null)
            {
                targetGonzo = outConfInfo.OwnerDSP as Gonzo;
                NetworkNode.OutputConfigType[] outputTypes = outConfInfo.OutputConfigTypes;

                // Both value columns show the same IP, since a single device is being compared.
                listView1.Items[i].SubItems[0].Text = "IP:";
                listView1.Items[i].SubItems[1].Text = outConfInfo.OwnerDSP.IPAddress;
                listView1.Items[i++].SubItems[2].Text = outConfInfo.OwnerDSP.IPAddress;

                for (int j = 0; j < targetGonzo.NumChannels; j++)
                {
                    listView1.Items[i].SubItems[0].Text = "Output " + (j + 1);
                    object configVal = targetGonzo.GetChannelOutputMode(j);
                    NetworkNode.OutputConfigType mode = outputTypes[j];
                    listView1.Items[i].SubItems[1].Text = modeConverter.ConvertToString(configVal);
                    listView1.Items[i].SubItems[2].Text = modeConverter.ConvertToString(mode);

                    // Only a project value that really is an OutputConfigType can be compared. The
                    // row is selected to mark a mismatch, and because HideSelection is false the
                    // mark stays visible without focus.
                    if (configVal is NetworkNode.OutputConfigType && (NetworkNode.OutputConfigType)configVal != mode)
                    {
                        listView1.Items[i].Selected = true;
                    }

                    ++i;
                }

                // Without hardware info, the 2Ω and auto-standby rows simply echo the project
                // values in both columns. With hardware info, the second half writes these rows
                // with real comparisons instead.
                if (psxHwConfInfo == null)
                {
                    if (targetGonzo.Supports2Ohm)
                    {
                        listView1.Items[i].SubItems[0].Text = "2Ω Load";
                        bool targetOptimized = (bool)targetGonzo.GetProperty("twoOhmOptimized").Value;
                        listView1.Items[i].SubItems[1].Text = targetOptimized ? "On" : "Off";
                        listView1.Items[i++].SubItems[2].Text = targetOptimized ? "On" : "Off";
                    }

                    listView1.Items[i].SubItems[0].Text = "Auto Stby.";
                    bool targetEnergySave = (bool)targetGonzo.GetProperty("autoStandbyEnabled").Value;
                    listView1.Items[i].SubItems[1].Text = targetEnergySave ? "On" : "Off";
                    listView1.Items[i].SubItems[2].Text = targetEnergySave ? "On" : "Off";
                }
            }

            if (psxHwConfInfo != null)
            {
                // targetGonzo is re-read from the hardware info's owner, replacing any value from
                // the first half.
                targetGonzo = psxHwConfInfo.OwnerDSP as Gonzo;
                if (targetGonzo != null)
                {
                    // i is still zero only when there was no output configuration info, so the IP
                    // row is written exactly once.
                    if (i == 0)
                    {
                        listView1.Items[i].SubItems[0].Text = "IP:";
                        listView1.Items[i].SubItems[1].Text = psxHwConfInfo.OwnerDSP.IPAddress;
                        listView1.Items[i++].SubItems[2].Text = psxHwConfInfo.OwnerDSP.IPAddress;
                    }

                    if (outConfInfo == null)
                    {
                        for (int j = 0; j < targetGonzo.NumChannels; j++)
                        {
                            listView1.Items[i].SubItems[0].Text = "Output " + (j + 1);
                            object configVal = targetGonzo.GetChannelOutputMode(j);
                            listView1.Items[i].SubItems[1].Text = modeConverter.ConvertToString(configVal);
                            listView1.Items[i].SubItems[2].Text = modeConverter.ConvertToString(configVal);
                            ++i;
                        }
                    }

                    // Example: with both infos and a four-channel device, the first half fills the
                    // IP row and four output rows (i = 5). This half then writes the 2Ω row at 5
                    // if supported, and auto standby at 6 (or at 5 if not).
                    bool hwOptimized = psxHwConfInfo.Optimized2Ohm;
                    bool hwEnergySave = psxHwConfInfo.EnergySave;

                    if (targetGonzo.Supports2Ohm)
                    {
                        listView1.Items[i].SubItems[0].Text = "2Ω Load";
                        bool targetOptimized = (bool)targetGonzo.GetProperty("twoOhmOptimized").Value;
                        listView1.Items[i].SubItems[1].Text = targetOptimized ? "On" : "Off";
                        listView1.Items[i].SubItems[2].Text = hwOptimized ? "On" : "Off";

                        if (targetOptimized != hwOptimized)
                        {
                            listView1.Items[i].Selected = true;
                        }

                        ++i;
                    }

                    // Auto standby is always the last row, so i is not advanced after it.
                    listView1.Items[i].SubItems[0].Text = "Auto Stby.";
                    bool targetEnergySave = (bool)targetGonzo.GetProperty("autoStandbyEnabled").Value;
                    listView1.Items[i].SubItems[1].Text = targetEnergySave ? "On" : "Off";
                    listView1.Items[i].SubItems[2].Text = hwEnergySave ? "On" : "Off";

                    if (targetEnergySave != hwEnergySave)
                    {
                        listView1.Items[i].Selected = true;
                    }
                }
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonContinue_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Ignore;
            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Escape closes the dialog without setting DialogResult explicitly.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            Keys data = args.KeyData;

            switch (data)
            {
                case Keys.Escape:
                    {
                        Close();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.column2 = new System.Windows.Forms.ColumnHeader();
            this.column3 = new System.Windows.Forms.ColumnHeader();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonContinue = new System.Windows.Forms.Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1,
            this.column2,
            this.column3});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            ""}, -1)});
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(370, 209);
            this.listView1.TabIndex = 0;
            this.listView1.TabStop = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // column1
            // 
            this.column1.Text = "";
            this.column1.Width = 56;
            // 
            // column2
            // 
            this.column2.Text = "Project View DSP";
            this.column2.Width = 154;
            // 
            // column3
            // 
            this.column3.Text = "Found hardware DSP";
            this.column3.Width = 154;
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.SystemColors.Window;
            this.panelButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelButtons.Controls.Add(this.label2);
            this.panelButtons.Controls.Add(this.label1);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonContinue);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 209);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(370, 108);
            this.panelButtons.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(2, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(362, 18);
            this.label2.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(362, 18);
            this.label1.TabIndex = 13;
            this.label1.Text = "Press Continue to change Project View DSP to match hardware.";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new System.Drawing.Point(206, 62);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 28);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.Location = new System.Drawing.Point(74, 62);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(86, 28);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(ButtonOK_Click);
            // 
            // buttonContinue
            // 
            this.buttonContinue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonContinue.BackColor = System.Drawing.SystemColors.Control;
            this.buttonContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonContinue.Location = new System.Drawing.Point(74, 62);
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.Size = new System.Drawing.Size(86, 28);
            this.buttonContinue.TabIndex = 1;
            this.buttonContinue.Text = "Continue";
            this.buttonContinue.Click += new System.EventHandler(ButtonContinue_Click);
            // 
            // PSXConfigCheckDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(370, 317);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panelButtons);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutputConfigDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Output Configuration";
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
