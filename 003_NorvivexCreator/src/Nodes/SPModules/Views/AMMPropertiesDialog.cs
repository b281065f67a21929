/*
 * Shows a fixed-size dialog of six numeric spinners that edit properties of an AMM node in place.
 * Each spinner's Tag holds a property key. InitializeValues uses those keys to load each
 * property's current value and its Min, Max and Step limits. SpinnerValueChanged writes every
 * later change straight back to the matching property, so edits reach the node as soon as a value
 * changes, not when the dialog closes.
 */
using System;
using System.Linq;
using Norvivex.Creator.Properties;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules;
using System.Windows.Forms;
using System.Drawing;
using Norvivex.Creator.Nodes.SPModules.Views;
using Xceed.Wpf.Toolkit.Primitives;
using Newtonsoft.Json;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// Summary description for AMMPropertiesDialog.
    /// </summary>
    public class AMMPropertiesDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Node whose properties the dialog reads and writes; it is set once in the constructor and
        /// used by both InitializeValues and SpinnerValueChanged.
        /// </summary>
        private readonly AMM owner;
        #region UI

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.GroupBox TimeConstantsGroup;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown inputRmsAvgSpinner;
        private System.Windows.Forms.NumericUpDown outputRmsAvgSpinner;
        private System.Windows.Forms.NumericUpDown attackSpinner;
        private System.Windows.Forms.NumericUpDown holdSpinner;
        private System.Windows.Forms.NumericUpDown decaySpinner;
        private System.Windows.Forms.NumericUpDown outputSlopeSpinner;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;

        #endregion


        /// <summary>
        /// Order matters here: owner must be set before InitializeValues runs, and
        /// InitializeComponent must come first because it creates the spinners and assigns the Tag
        /// keys that InitializeValues looks up.
        /// </summary>
        public AMMPropertiesDialog(AMM ownerNode) : base()
        {
            owner = ownerNode;
            this.Icon = Norvivex.Creator.General.Global.GetAppIcon();
            InitializeComponent();
            InitializeValues();
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }



        public void InitializeValues()
        {
            // get values from nodeprops

            CreatorProperty worknode;
            // A spinner is paired with its property only through the Tag string set in
            // InitializeComponent, so renaming a Tag breaks the pairing.
            owner.TryGetProperty(outputSlopeSpinner.Tag.ToString(), out worknode);
            CreatorProperty worknode2;
            owner.TryGetProperty(inputRmsAvgSpinner.Tag.ToString(), out worknode2);
            CreatorProperty worknode3;
            owner.TryGetProperty(outputRmsAvgSpinner.Tag.ToString(), out worknode3);
            CreatorProperty worknode4;
            owner.TryGetProperty(attackSpinner.Tag.ToString(), out worknode4);
            CreatorProperty worknode5;
            owner.TryGetProperty(holdSpinner.Tag.ToString(), out worknode5);
            CreatorProperty worknode6;
            owner.TryGetProperty(decaySpinner.Tag.ToString(), out worknode6);

            // Update control values
            outputSlopeSpinner.Value = (decimal)(double)worknode.GetValue();
            inputRmsAvgSpinner.Value = (decimal)(double)worknode2.GetValue();
            outputRmsAvgSpinner.Value = (decimal)(double)worknode3.GetValue();
            attackSpinner.Value = (decimal)(double)worknode4.GetValue();
            holdSpinner.Value = (decimal)(double)worknode5.GetValue();
            decaySpinner.Value = (decimal)(double)worknode6.GetValue();

            // Set limits
            outputSlopeSpinner.Minimum = (decimal)(double)worknode.LimitProperty.Min;
            inputRmsAvgSpinner.Minimum = (decimal)(double)worknode2.LimitProperty.Min;
            outputRmsAvgSpinner.Minimum = (decimal)(double)worknode3.LimitProperty.Min;
            attackSpinner.Minimum =(decimal)(double)worknode4.LimitProperty.Min;
            holdSpinner.Minimum = (decimal)(double)worknode5.LimitProperty.Min;
            decaySpinner.Minimum = (decimal)(double)worknode6.LimitProperty.Min;
            outputSlopeSpinner.Maximum = (decimal)(double)worknode.LimitProperty.Max;
            inputRmsAvgSpinner.Maximum = (decimal)(double)worknode2.LimitProperty.Max;
            outputRmsAvgSpinner.Maximum = (decimal)(double)worknode3.LimitProperty.Max;
            attackSpinner.Maximum = (decimal)(double)worknode4.LimitProperty.Max;
            holdSpinner.Maximum = (decimal)(double)worknode5.LimitProperty.Max;
            decaySpinner.Maximum = (decimal)(double)worknode6.LimitProperty.Max;
            // Step becomes the amount one arrow click adds or subtracts.
            outputSlopeSpinner.Increment = (decimal)(double)worknode.LimitProperty.Step;
            inputRmsAvgSpinner.Increment = (decimal)(double)worknode2.LimitProperty.Step;
            outputRmsAvgSpinner.Increment = (decimal)(double)worknode3.LimitProperty.Step;
            attackSpinner.Increment = (decimal)(double)worknode4.LimitProperty.Step;
            holdSpinner.Increment = (decimal)(double)worknode5.LimitProperty.Step;
            decaySpinner.Increment = (decimal)(double)worknode6.LimitProperty.Step;
            

        }


        /// <summary>
        /// Shared ValueChanged handler for all six spinners. The sender's Tag picks the property,
        /// and the decimal value is converted to double before SetValue. A sender that is not a
        /// NumericUpDown, or a key the owner does not have, is ignored.
        /// </summary>
        private void SpinnerValueChanged(object sender, System.EventArgs e)
        {
            NumericUpDown spinner = sender as NumericUpDown;
            if (spinner != null)
            {
                CreatorProperty worknode;
                if (owner.TryGetProperty(spinner.Tag.ToString(), out worknode))
                {
                    worknode.SetValue((double)spinner.Value);
                }
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and the null
            // check keeps disposal from throwing.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label52 = new System.Windows.Forms.Label();
            this.TimeConstantsGroup = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.inputRmsAvgSpinner = new System.Windows.Forms.NumericUpDown();
            this.outputRmsAvgSpinner = new System.Windows.Forms.NumericUpDown();
            this.attackSpinner = new System.Windows.Forms.NumericUpDown();
            this.holdSpinner = new System.Windows.Forms.NumericUpDown();
            this.decaySpinner = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.outputSlopeSpinner = new System.Windows.Forms.NumericUpDown();
            this.TimeConstantsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inputRmsAvgSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputRmsAvgSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attackSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.holdSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decaySpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputSlopeSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(19, 12);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(67, 13);
            this.label52.TabIndex = 55;
            this.label52.Text = "Output slope";
            // 
            // TimeConstantsGroup
            // 
            this.TimeConstantsGroup.Controls.Add(this.label10);
            this.TimeConstantsGroup.Controls.Add(this.label9);
            this.TimeConstantsGroup.Controls.Add(this.label8);
            this.TimeConstantsGroup.Controls.Add(this.label4);
            this.TimeConstantsGroup.Controls.Add(this.label3);
            this.TimeConstantsGroup.Controls.Add(this.inputRmsAvgSpinner);
            this.TimeConstantsGroup.Controls.Add(this.outputRmsAvgSpinner);
            this.TimeConstantsGroup.Controls.Add(this.attackSpinner);
            this.TimeConstantsGroup.Controls.Add(this.holdSpinner);
            this.TimeConstantsGroup.Controls.Add(this.decaySpinner);
            this.TimeConstantsGroup.Controls.Add(this.label7);
            this.TimeConstantsGroup.Controls.Add(this.label6);
            this.TimeConstantsGroup.Controls.Add(this.label5);
            this.TimeConstantsGroup.Controls.Add(this.label2);
            this.TimeConstantsGroup.Controls.Add(this.label1);
            this.TimeConstantsGroup.Location = new System.Drawing.Point(12, 38);
            this.TimeConstantsGroup.Name = "TimeConstantsGroup";
            this.TimeConstantsGroup.Size = new System.Drawing.Size(234, 153);
            this.TimeConstantsGroup.TabIndex = 61;
            this.TimeConstantsGroup.TabStop = false;
            this.TimeConstantsGroup.Text = "Time Constants";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(209, 126);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(20, 13);
            this.label10.TabIndex = 15;
            this.label10.Text = "ms";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(209, 101);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(20, 13);
            this.label9.TabIndex = 14;
            this.label9.Text = "ms";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(209, 76);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(20, 13);
            this.label8.TabIndex = 13;
            this.label8.Text = "ms";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(209, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "ms";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(209, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "ms";
            // 
            // inputRmsAvgSpinner
            // 
            this.inputRmsAvgSpinner.Location = new System.Drawing.Point(141, 22);
            this.inputRmsAvgSpinner.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.inputRmsAvgSpinner.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.inputRmsAvgSpinner.Name = "inputRmsAvgSpinner";
            this.inputRmsAvgSpinner.Size = new System.Drawing.Size(63, 20);
            this.inputRmsAvgSpinner.TabIndex = 10;
            this.inputRmsAvgSpinner.Tag = "inputRmsAvg";
            this.inputRmsAvgSpinner.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.inputRmsAvgSpinner.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.inputRmsAvgSpinner.ValueChanged += new System.EventHandler(this.SpinnerValueChanged);
            // 
            // outputRmsAvgSpinner
            // 
            this.outputRmsAvgSpinner.Location = new System.Drawing.Point(141, 47);
            this.outputRmsAvgSpinner.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.outputRmsAvgSpinner.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.outputRmsAvgSpinner.Name = "outputRmsAvgSpinner";
            this.outputRmsAvgSpinner.Size = new System.Drawing.Size(63, 20);
            this.outputRmsAvgSpinner.TabIndex = 9;
            this.outputRmsAvgSpinner.Tag = "outputRmsAvg";
            this.outputRmsAvgSpinner.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.outputRmsAvgSpinner.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.outputRmsAvgSpinner.ValueChanged += new System.EventHandler(this.SpinnerValueChanged);
            // 
            // attackSpinner
            // 
            this.attackSpinner.DecimalPlaces = 1;
            this.attackSpinner.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.attackSpinner.Location = new System.Drawing.Point(141, 72);
            this.attackSpinner.Name = "attackSpinner";
            this.attackSpinner.Size = new System.Drawing.Size(63, 20);
            this.attackSpinner.TabIndex = 8;
            this.attackSpinner.Tag = "attack";
            this.attackSpinner.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.attackSpinner.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.attackSpinner.ValueChanged += new System.EventHandler(this.SpinnerValueChanged);
            // 
            // holdSpinner
            // 
            this.holdSpinner.Location = new System.Drawing.Point(142, 97);
            this.holdSpinner.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.holdSpinner.Name = "holdSpinner";
            this.holdSpinner.Size = new System.Drawing.Size(62, 20);
            this.holdSpinner.TabIndex = 7;
            this.holdSpinner.Tag = "hold";
            this.holdSpinner.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.holdSpinner.ValueChanged += new System.EventHandler(this.SpinnerValueChanged);
            // 
            // decaySpinner
            // 
            this.decaySpinner.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.decaySpinner.Location = new System.Drawing.Point(142, 122);
            this.decaySpinner.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.decaySpinner.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.decaySpinner.Name = "decaySpinner";
            this.decaySpinner.Size = new System.Drawing.Size(62, 20);
            this.decaySpinner.TabIndex = 6;
            this.decaySpinner.Tag = "decay";
            this.decaySpinner.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.decaySpinner.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.decaySpinner.ValueChanged += new System.EventHandler(this.SpinnerValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Hold:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 125);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Decay:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Attack:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Output RMS average:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Input RMS average:";
            // 
            // outputSlopeSpinner
            // 
            this.outputSlopeSpinner.DecimalPlaces = 2;
            this.outputSlopeSpinner.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.outputSlopeSpinner.Location = new System.Drawing.Point(153, 12);
            this.outputSlopeSpinner.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.outputSlopeSpinner.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.outputSlopeSpinner.Name = "outputSlopeSpinner";
            this.outputSlopeSpinner.Size = new System.Drawing.Size(63, 20);
            this.outputSlopeSpinner.TabIndex = 62;
            this.outputSlopeSpinner.Tag = "outputSlope";
            this.outputSlopeSpinner.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.outputSlopeSpinner.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.outputSlopeSpinner.ValueChanged += new System.EventHandler(this.SpinnerValueChanged);
            // 
            // AMMPropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(257, 204);
            this.Controls.Add(this.outputSlopeSpinner);
            this.Controls.Add(this.TimeConstantsGroup);
            this.Controls.Add(this.label52);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AMMPropertiesDialog";
            this.Text = "Advanced Properties";
            this.TimeConstantsGroup.ResumeLayout(false);
            this.TimeConstantsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inputRmsAvgSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputRmsAvgSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attackSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.holdSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decaySpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outputSlopeSpinner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }


}
