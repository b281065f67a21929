/*
 * Dialog that edits a node's auto-standby settings: a signal threshold in dB, a standby absence
 * time, a wake signal-present time and eight input-channel wake check boxes. Each control's Tag
 * string names a CreatorProperty found through Node.GetProperty. At construction,
 * InitializeGUIComponents copies property values, read-only state and limits into the controls,
 * and the change handlers write edits back through SetValue. Because every lookup goes through
 * Node, _owner must be set before InitializeGUIComponents runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Forms
{
    public class AutoStandbyForm : Form
    {
        /// <summary>
        /// Node whose properties this form reads and writes; all Tag lookups resolve against it.
        /// </summary>
        private Gonzo _owner;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Each check box and spinner's Tag is the property name passed to GetProperty.
        /// </summary>
        private System.Windows.Forms.CheckBox autoStandbyMask8;
        private System.Windows.Forms.CheckBox autoStandbyMask7;
        private System.Windows.Forms.CheckBox autoStandbyMask6;
        private System.Windows.Forms.CheckBox autoStandbyMask5;
        private System.Windows.Forms.CheckBox autoStandbyMask4;
        private System.Windows.Forms.CheckBox autoStandbyMask3;
        private System.Windows.Forms.CheckBox autoStandbyMask2;
        private System.Windows.Forms.CheckBox autoStandbyMask1;
        private System.Windows.Forms.NumericUpDown autoStandbyThresholdSpinner;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown autoStandbyDebounceSpinner;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown autoStandbyTimeoutSpinner;
        private System.Windows.Forms.Label label4;

        #region Constructors, Initialization, and Destruction
        public AutoStandbyForm(Gonzo ownerNode)
        {
            _owner = ownerNode;

            Icon = Global.GetAppIcon();

            // Controls must exist before InitializeGUIComponents walks them, and updatePanelLabel
            // runs afterwards so its title replaces the designer's Text.
            InitializeComponent();

            InitializeGUIComponents(this);

            updatePanelLabel();

            // Spinners are editable only while the node is not connected; InitializeGUIComponents
            // never sets their Enabled state, so this is the only rule for them.
            bool enable = !ownerNode.IsConnected;
            autoStandbyTimeoutSpinner.Enabled = enable;
            autoStandbyThresholdSpinner.Enabled = enable;
            autoStandbyDebounceSpinner.Enabled = enable;
        }

        protected void spinnerPropertyChanged(object sender, EventArgs args)
        {
            Control control = sender as Control;
            if (control == null)
            {
                return;
            }

            string Tag = control.Tag as string;
            if (Tag == null)
            {
                return;
            }

            // An untagged control or an unknown property name leaves the property unchanged.
            CreatorProperty property = Node.GetProperty(Tag);
            if (property == null)
            {
                return;
            }

            NumericUpDown spinner = control as NumericUpDown;

            property.SetValue(spinner.Value);
        }

        private void autoStandbyPropertyChanged(object sender, System.EventArgs e)
        {
            Control control = sender as Control;
            if (control == null)
            {
                return;
            }

            string Tag = control.Tag as string;
            if (Tag == null || Tag.Length == 0)
            {
                return;
            }

            CreatorProperty property = Node.GetProperty(Tag);
            if (property == null)
            {
                return;
            }

            // The write happens only for check boxes; any other sender is ignored after the
            // lookup.
            if (control is CheckBox)
            {
                CheckBox checkBox = control as CheckBox;
                property.SetValue(checkBox.Checked);
            }
        }

        private void InitializeGUIComponents(Control control)
        {
            if (control == null)
            {
                return;
            }

            CreatorProperty property = null;

            // Each pass of the outer loop recurses into all children before handling the control
            // itself, and the outer loop runs once per top-level control of the form, so a control
            // can be visited several times.
            foreach (Control child in Controls)
            {
                foreach (Control c in control.Controls)
                {
                    InitializeGUIComponents(c);
                }

                if (control is CheckBox)
                {
                    string Tag = control.Tag as string;

                    if (Tag != null && Tag.Length != 0)
                    {
                        property = Node.GetProperty(Tag);
                        // A check box with no matching property is hidden rather than left to edit
                        // nothing.
                        if (property == null)
                        {
                            (control as CheckBox).Visible = false;
                            continue;
                        }

                        // A read-only property gives a disabled box, and the (bool) cast below
                        // needs GetValue to return a boxed bool.
                        control.Enabled = !property.IsReadOnly;

                        (control as CheckBox).Checked = (bool)property.GetValue();
                    }
                }

                else if (control is NumericUpDown)
                {
                    string Tag = control.Tag as string;

                    if (Tag != null && Tag.Length != 0)
                    {
                        property = Node.GetProperty(Tag);
                        if (property == null)
                        {
                            continue;
                        }

                        NumericUpDown spinner = control as NumericUpDown;

                        // Limits apply only when all four parts are non-null; otherwise the
                        // designer's Minimum, Maximum and Increment stay.
                        if (property.LimitProperty != null &&
                            property.LimitProperty.Max   != null &&
                            property.LimitProperty.Min   != null &&
                            property.LimitProperty.Step  != null)
                        {
                            // Each limit goes through ToString and double.Parse, so a Max of 720
                            // becomes "720", then 720.0, then 720m.
                            decimal max  = new decimal(double.Parse(property.LimitProperty.Max.ToString()));
                            decimal min  = new decimal(double.Parse(property.LimitProperty.Min.ToString()));
                            decimal inc  = new decimal(double.Parse(property.LimitProperty.Step.ToString()));

                            // Detaching stops Value clamping, caused by changing Maximum or
                            // Minimum, from being written back. The following += leaves exactly
                            // one subscription whether or not one existed, even on repeated
                            // visits. Spinners with no designer-wired handler gain one here.
                            spinner.ValueChanged -= new EventHandler(spinnerPropertyChanged);
                            spinner.Maximum = max;
                            spinner.Minimum = min;
                            spinner.Increment = inc;
                            spinner.ValueChanged += new EventHandler(spinnerPropertyChanged);
                        }

                        // The stored value is converted to double through the property's
                        // Converter; for example, 15 becomes 15.0 and then 15m.
                        double val = double.Parse(property.Converter.ConvertTo(property.GetValue(), typeof(double)).ToString());
                        decimal d = new decimal(val);

                        // The value must lie within Minimum and Maximum or NumericUpDown throws.
                        // If the handler is attached, this raises ValueChanged and the value goes
                        // back through SetValue.
                        spinner.Value  = d;
                    }
                }
            }
        }
        #endregion

        #region Accessors
        public void updatePanelLabel()
        {
            // Builds a title of the form "<device type>: <label> Auto-Standby Properties" from the
            // owner node.
            this.Text = _owner.GetDeviceTypeString() + ": " + _owner.LabelString + " Auto-Standby Properties"; 
        }

        public Gonzo Node
        {
            get { return _owner; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Resolves the property from the sender's Tag the same way as autoStandbyPropertyChanged
        /// and stores the box's Checked state.
        /// </summary>
        private void maskStateChanged(object sender, System.EventArgs e)
        {
            Control control = sender as Control;
            if (control == null)
            {
                return;
            }

            string Tag = control.Tag as string;
            if (Tag == null || Tag.Length == 0)
            {
                return;
            }

            CreatorProperty property = Node.GetProperty(Tag);
            if (property == null)
            {
                return;
            }

            CheckBox checkBox = control as CheckBox;

            property.SetValue(checkBox.Checked);        
        }
        #endregion

        #region Destruction
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoStandbyForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.autoStandbyDebounceSpinner = new System.Windows.Forms.NumericUpDown();
            this.autoStandbyMask8 = new System.Windows.Forms.CheckBox();
            this.autoStandbyMask7 = new System.Windows.Forms.CheckBox();
            this.autoStandbyMask6 = new System.Windows.Forms.CheckBox();
            this.autoStandbyMask5 = new System.Windows.Forms.CheckBox();
            this.autoStandbyMask4 = new System.Windows.Forms.CheckBox();
            this.autoStandbyMask3 = new System.Windows.Forms.CheckBox();
            this.autoStandbyMask2 = new System.Windows.Forms.CheckBox();
            this.autoStandbyMask1 = new System.Windows.Forms.CheckBox();
            this.autoStandbyThresholdSpinner = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.autoStandbyTimeoutSpinner = new System.Windows.Forms.NumericUpDown();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoStandbyDebounceSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoStandbyThresholdSpinner)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoStandbyTimeoutSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.autoStandbyDebounceSpinner);
            this.groupBox1.Controls.Add(this.autoStandbyMask8);
            this.groupBox1.Controls.Add(this.autoStandbyMask7);
            this.groupBox1.Controls.Add(this.autoStandbyMask6);
            this.groupBox1.Controls.Add(this.autoStandbyMask5);
            this.groupBox1.Controls.Add(this.autoStandbyMask4);
            this.groupBox1.Controls.Add(this.autoStandbyMask3);
            this.groupBox1.Controls.Add(this.autoStandbyMask2);
            this.groupBox1.Controls.Add(this.autoStandbyMask1);
            this.groupBox1.Location = new System.Drawing.Point(242, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(241, 177);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wake";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(137, 15);
            this.label4.TabIndex = 17;
            this.label4.Text = "Monitor Input Channels:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(153, 15);
            this.label3.TabIndex = 16;
            this.label3.Text = "Signal Present Time (sec.)";
            // 
            // autoStandbyDebounceSpinner
            // 
            this.autoStandbyDebounceSpinner.DecimalPlaces = 1;
            this.autoStandbyDebounceSpinner.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.autoStandbyDebounceSpinner.Location = new System.Drawing.Point(170, 23);
            this.autoStandbyDebounceSpinner.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            65536});
            this.autoStandbyDebounceSpinner.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.autoStandbyDebounceSpinner.Name = "autoStandbyDebounceSpinner";
            this.autoStandbyDebounceSpinner.Size = new System.Drawing.Size(55, 21);
            this.autoStandbyDebounceSpinner.TabIndex = 9;
            this.autoStandbyDebounceSpinner.Tag = "autoStandbyDebounce";
            this.autoStandbyDebounceSpinner.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.autoStandbyDebounceSpinner.Value = new decimal(new int[] {
            50,
            0,
            0,
            65536});
            // 
            // autoStandbyMask8
            // 
            this.autoStandbyMask8.AutoSize = true;
            this.autoStandbyMask8.Location = new System.Drawing.Point(135, 151);
            this.autoStandbyMask8.Name = "autoStandbyMask8";
            this.autoStandbyMask8.Size = new System.Drawing.Size(65, 19);
            this.autoStandbyMask8.TabIndex = 8;
            this.autoStandbyMask8.Tag = "autoStandbyMask8";
            this.autoStandbyMask8.Text = "Input H";
            this.autoStandbyMask8.UseVisualStyleBackColor = true;
            this.autoStandbyMask8.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyMask7
            // 
            this.autoStandbyMask7.AutoSize = true;
            this.autoStandbyMask7.Location = new System.Drawing.Point(135, 128);
            this.autoStandbyMask7.Name = "autoStandbyMask7";
            this.autoStandbyMask7.Size = new System.Drawing.Size(65, 19);
            this.autoStandbyMask7.TabIndex = 7;
            this.autoStandbyMask7.Tag = "autoStandbyMask7";
            this.autoStandbyMask7.Text = "Input G";
            this.autoStandbyMask7.UseVisualStyleBackColor = true;
            this.autoStandbyMask7.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyMask6
            // 
            this.autoStandbyMask6.AutoSize = true;
            this.autoStandbyMask6.Location = new System.Drawing.Point(135, 105);
            this.autoStandbyMask6.Name = "autoStandbyMask6";
            this.autoStandbyMask6.Size = new System.Drawing.Size(63, 19);
            this.autoStandbyMask6.TabIndex = 6;
            this.autoStandbyMask6.Tag = "autoStandbyMask6";
            this.autoStandbyMask6.Text = "Input F";
            this.autoStandbyMask6.UseVisualStyleBackColor = true;
            this.autoStandbyMask6.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyMask5
            // 
            this.autoStandbyMask5.AutoSize = true;
            this.autoStandbyMask5.Location = new System.Drawing.Point(135, 82);
            this.autoStandbyMask5.Name = "autoStandbyMask5";
            this.autoStandbyMask5.Size = new System.Drawing.Size(64, 19);
            this.autoStandbyMask5.TabIndex = 5;
            this.autoStandbyMask5.Tag = "autoStandbyMask5";
            this.autoStandbyMask5.Text = "Input E";
            this.autoStandbyMask5.UseVisualStyleBackColor = true;
            this.autoStandbyMask5.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyMask4
            // 
            this.autoStandbyMask4.AutoSize = true;
            this.autoStandbyMask4.Location = new System.Drawing.Point(29, 151);
            this.autoStandbyMask4.Name = "autoStandbyMask4";
            this.autoStandbyMask4.Size = new System.Drawing.Size(65, 19);
            this.autoStandbyMask4.TabIndex = 4;
            this.autoStandbyMask4.Tag = "autoStandbyMask4";
            this.autoStandbyMask4.Text = "Input D";
            this.autoStandbyMask4.UseVisualStyleBackColor = true;
            this.autoStandbyMask4.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyMask3
            // 
            this.autoStandbyMask3.AutoSize = true;
            this.autoStandbyMask3.Location = new System.Drawing.Point(29, 128);
            this.autoStandbyMask3.Name = "autoStandbyMask3";
            this.autoStandbyMask3.Size = new System.Drawing.Size(65, 19);
            this.autoStandbyMask3.TabIndex = 3;
            this.autoStandbyMask3.Tag = "autoStandbyMask3";
            this.autoStandbyMask3.Text = "Input C";
            this.autoStandbyMask3.UseVisualStyleBackColor = true;
            this.autoStandbyMask3.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyMask2
            // 
            this.autoStandbyMask2.AutoSize = true;
            this.autoStandbyMask2.Location = new System.Drawing.Point(29, 105);
            this.autoStandbyMask2.Name = "autoStandbyMask2";
            this.autoStandbyMask2.Size = new System.Drawing.Size(64, 19);
            this.autoStandbyMask2.TabIndex = 2;
            this.autoStandbyMask2.Tag = "autoStandbyMask2";
            this.autoStandbyMask2.Text = "Input B";
            this.autoStandbyMask2.UseVisualStyleBackColor = true;
            this.autoStandbyMask2.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyMask1
            // 
            this.autoStandbyMask1.AutoSize = true;
            this.autoStandbyMask1.Location = new System.Drawing.Point(29, 82);
            this.autoStandbyMask1.Name = "autoStandbyMask1";
            this.autoStandbyMask1.Size = new System.Drawing.Size(63, 19);
            this.autoStandbyMask1.TabIndex = 1;
            this.autoStandbyMask1.Tag = "autoStandbyMask1";
            this.autoStandbyMask1.Text = "Input A";
            this.autoStandbyMask1.UseVisualStyleBackColor = true;
            this.autoStandbyMask1.CheckedChanged += new System.EventHandler(this.autoStandbyPropertyChanged);
            // 
            // autoStandbyThresholdSpinner
            // 
            this.autoStandbyThresholdSpinner.Location = new System.Drawing.Point(308, 13);
            this.autoStandbyThresholdSpinner.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            -2147483648});
            this.autoStandbyThresholdSpinner.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            this.autoStandbyThresholdSpinner.Name = "autoStandbyThresholdSpinner";
            this.autoStandbyThresholdSpinner.Size = new System.Drawing.Size(47, 21);
            this.autoStandbyThresholdSpinner.TabIndex = 1;
            this.autoStandbyThresholdSpinner.Tag = "autoStandbyThreshold";
            this.autoStandbyThresholdSpinner.Value = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            this.autoStandbyThresholdSpinner.ValueChanged += new System.EventHandler(this.spinnerPropertyChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(113, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 15);
            this.label1.TabIndex = 12;
            this.label1.Text = "Input Signal Threshold Level (dB):";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.autoStandbyTimeoutSpinner);
            this.groupBox2.Location = new System.Drawing.Point(6, 45);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(222, 62);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Standby";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(159, 15);
            this.label2.TabIndex = 15;
            this.label2.Text = "Signal Absence Time (min.)";
            // 
            // autoStandbyTimeoutSpinner
            // 
            this.autoStandbyTimeoutSpinner.Increment = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.autoStandbyTimeoutSpinner.Location = new System.Drawing.Point(165, 23);
            this.autoStandbyTimeoutSpinner.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.autoStandbyTimeoutSpinner.Minimum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.autoStandbyTimeoutSpinner.Name = "autoStandbyTimeoutSpinner";
            this.autoStandbyTimeoutSpinner.Size = new System.Drawing.Size(50, 21);
            this.autoStandbyTimeoutSpinner.TabIndex = 1;
            this.autoStandbyTimeoutSpinner.Tag = "autoStandbyTimeout";
            this.autoStandbyTimeoutSpinner.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // AutoStandbyForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(491, 228);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.autoStandbyThresholdSpinner);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoStandbyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Auto-Standby Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoStandbyDebounceSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoStandbyThresholdSpinner)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoStandbyTimeoutSpinner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
