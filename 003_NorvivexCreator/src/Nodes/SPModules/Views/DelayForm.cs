/*
 * A Windows Forms editor for a Delay node shows up to eight rows, each with a numeric box, a unit
 * label and a bypass button, and keeps each box in step with the node's "timeN" sample-count
 * property. The node's TypeNumber decides how many rows stay visible, and its "unitType" property
 * sets each box's label, step, range and decimals. Box edits go through UpdateDelayTimePropValue,
 * which writes "nonsampleN" in units and "timeN" in samples. Property changes come back through
 * OnPropertyChanged, which converts samples to units and refills the box. The _freezeSamples flag
 * stops the form's own refills from being written back to the node.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public class DelayForm : AbstractForm
    {
        /// <summary>
        /// Static, so one flag is shared by every open DelayForm. Callers save the old value, set
        /// it, and then restore it, so that nested freezes unwind correctly.
        /// </summary>
        private static bool _freezeSamples = false;
        private readonly bool _scaleSamples = false;
        /// <summary>
        /// Starts at 144000 and is replaced in the constructor by the node's GetMaxSamples. It is
        /// also the fallback sample-unit maximum when the time property has no limits.
        /// </summary>
        private readonly int  _maxSamples   = 144000;
        /// <summary>
        /// The ratio of _maxSamples to 144000, used to scale every unit maximum. For example,
        /// 288000 samples gives 2.0, so the millisecond maximum becomes 6000.
        /// </summary>
        private readonly double _sampleScale= 1.0;

        #region UI Control Declarations
        private NumericUpDown upDownDelayTime8;
        private NumericUpDown upDownDelayTime7;
        private NumericUpDown upDownDelayTime6;
        private NumericUpDown upDownDelayTime5;
        private NumericUpDown upDownDelayTime4;
        private NumericUpDown upDownDelayTime3;
        private NumericUpDown upDownDelayTime2;
        private NumericUpDown upDownDelayTime1;
        private Button buttonBypass5;
        private Label labelUnit5;
        private Label labelCounter5;
        private Button buttonBypass8;
        private Label labelUnit8;
        private Label labelCounter8;
        private Button buttonBypass7;
        private Label labelUnit7;
        private Label labelCounter7;
        private Button buttonBypass6;
        private Label labelUnit6;
        private Label labelCounter6;
        private Button buttonBypass4;
        private Label labelUnit4;
        private Label labelCounter4;
        private Button buttonBypass3;
        private Label labelUnit3;
        private Label labelCounter3;
        private Button buttonBypass2;
        private Label labelUnit2;
        private Label labelCounter2;
        private Button buttonBypass1;
        private Label labelUnit1;
        private Label labelCounter1;
        private System.Windows.Forms.ComboBox comboBoxUnitType;
        private System.Windows.Forms.Label labelUnitType;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private Panel panel7;
        private Panel panel8;
        #endregion
        /// <summary>
        /// Lays out eight rows in the inherited panelBody under a unit combo box. The decimal
        /// arrays give each box a maximum of 3000.000 and a step of 0.001 (scale 3), and
        /// UpdateDelayTimeControlState replaces both for visible rows.
        /// </summary>
        private void InitializeComponent() {
 			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DelayForm));
            this.upDownDelayTime8 = new System.Windows.Forms.NumericUpDown();
            this.upDownDelayTime7 = new System.Windows.Forms.NumericUpDown();
            this.upDownDelayTime6 = new System.Windows.Forms.NumericUpDown();
            this.upDownDelayTime5 = new System.Windows.Forms.NumericUpDown();
            this.upDownDelayTime4 = new System.Windows.Forms.NumericUpDown();
            this.upDownDelayTime3 = new System.Windows.Forms.NumericUpDown();
            this.upDownDelayTime2 = new System.Windows.Forms.NumericUpDown();
            this.upDownDelayTime1 = new System.Windows.Forms.NumericUpDown();
            this.buttonBypass5 = new System.Windows.Forms.Button();
            this.labelUnit5 = new System.Windows.Forms.Label();
            this.labelCounter5 = new System.Windows.Forms.Label();
            this.buttonBypass8 = new System.Windows.Forms.Button();
            this.labelUnit8 = new System.Windows.Forms.Label();
            this.labelCounter8 = new System.Windows.Forms.Label();
            this.buttonBypass7 = new System.Windows.Forms.Button();
            this.labelUnit7 = new System.Windows.Forms.Label();
            this.labelCounter7 = new System.Windows.Forms.Label();
            this.buttonBypass6 = new System.Windows.Forms.Button();
            this.labelUnit6 = new System.Windows.Forms.Label();
            this.labelCounter6 = new System.Windows.Forms.Label();
            this.buttonBypass4 = new System.Windows.Forms.Button();
            this.labelUnit4 = new System.Windows.Forms.Label();
            this.labelCounter4 = new System.Windows.Forms.Label();
            this.buttonBypass3 = new System.Windows.Forms.Button();
            this.labelUnit3 = new System.Windows.Forms.Label();
            this.labelCounter3 = new System.Windows.Forms.Label();
            this.buttonBypass2 = new System.Windows.Forms.Button();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.labelCounter2 = new System.Windows.Forms.Label();
            this.buttonBypass1 = new System.Windows.Forms.Button();
            this.labelUnit1 = new System.Windows.Forms.Label();
            this.labelCounter1 = new System.Windows.Forms.Label();
            this.comboBoxUnitType = new System.Windows.Forms.ComboBox();
            this.labelUnitType = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panel8);
            this.panelBody.Controls.Add(this.panel7);
            this.panelBody.Controls.Add(this.panel6);
            this.panelBody.Controls.Add(this.panel5);
            this.panelBody.Controls.Add(this.panel4);
            this.panelBody.Controls.Add(this.panel3);
            this.panelBody.Controls.Add(this.panel2);
            this.panelBody.Controls.Add(this.panel1);
            this.panelBody.Controls.Add(this.comboBoxUnitType);
            this.panelBody.Controls.Add(this.labelUnitType);
            // 
            // upDownDelayTime8
            // 
            this.upDownDelayTime8.DecimalPlaces = 3;
            this.upDownDelayTime8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime8.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime8.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime8.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime8.Name = "upDownDelayTime8";
            this.upDownDelayTime8.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime8.TabIndex = 81;
            this.upDownDelayTime8.Tag = "";
            this.upDownDelayTime8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownDelayTime7
            // 
            this.upDownDelayTime7.DecimalPlaces = 3;
            this.upDownDelayTime7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime7.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime7.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime7.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime7.Name = "upDownDelayTime7";
            this.upDownDelayTime7.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime7.TabIndex = 71;
            this.upDownDelayTime7.Tag = "";
            this.upDownDelayTime7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownDelayTime6
            // 
            this.upDownDelayTime6.DecimalPlaces = 3;
            this.upDownDelayTime6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime6.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime6.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime6.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime6.Name = "upDownDelayTime6";
            this.upDownDelayTime6.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime6.TabIndex = 61;
            this.upDownDelayTime6.Tag = "";
            this.upDownDelayTime6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownDelayTime5
            // 
            this.upDownDelayTime5.DecimalPlaces = 3;
            this.upDownDelayTime5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime5.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime5.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime5.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime5.Name = "upDownDelayTime5";
            this.upDownDelayTime5.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime5.TabIndex = 51;
            this.upDownDelayTime5.Tag = "";
            this.upDownDelayTime5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownDelayTime4
            // 
            this.upDownDelayTime4.DecimalPlaces = 3;
            this.upDownDelayTime4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime4.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime4.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime4.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime4.Name = "upDownDelayTime4";
            this.upDownDelayTime4.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime4.TabIndex = 41;
            this.upDownDelayTime4.Tag = "";
            this.upDownDelayTime4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownDelayTime3
            // 
            this.upDownDelayTime3.DecimalPlaces = 3;
            this.upDownDelayTime3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime3.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime3.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime3.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime3.Name = "upDownDelayTime3";
            this.upDownDelayTime3.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime3.TabIndex = 31;
            this.upDownDelayTime3.Tag = "";
            this.upDownDelayTime3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownDelayTime2
            // 
            this.upDownDelayTime2.DecimalPlaces = 3;
            this.upDownDelayTime2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime2.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime2.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime2.Name = "upDownDelayTime2";
            this.upDownDelayTime2.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime2.TabIndex = 21;
            this.upDownDelayTime2.Tag = "";
            this.upDownDelayTime2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownDelayTime1
            // 
            this.upDownDelayTime1.DecimalPlaces = 3;
            this.upDownDelayTime1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownDelayTime1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.upDownDelayTime1.Location = new System.Drawing.Point(42, 0);
            this.upDownDelayTime1.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            196608});
            this.upDownDelayTime1.Name = "upDownDelayTime1";
            this.upDownDelayTime1.Size = new System.Drawing.Size(90, 20);
            this.upDownDelayTime1.TabIndex = 11;
            this.upDownDelayTime1.Tag = "";
            this.upDownDelayTime1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buttonBypass5
            // 
            this.buttonBypass5.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass5.BackgroundImage")));
            this.buttonBypass5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass5.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass5.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass5.Name = "buttonBypass5";
            this.buttonBypass5.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass5.TabIndex = 52;
            this.buttonBypass5.Tag = "bypass5";
            this.buttonBypass5.UseVisualStyleBackColor = false;
            // 
            // labelUnit5
            // 
            this.labelUnit5.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit5.Location = new System.Drawing.Point(138, 2);
            this.labelUnit5.Name = "labelUnit5";
            this.labelUnit5.Size = new System.Drawing.Size(48, 18);
            this.labelUnit5.TabIndex = 0;
            this.labelUnit5.Text = "msec";
            this.labelUnit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter5
            // 
            this.labelCounter5.AccessibleName = "";
            this.labelCounter5.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter5.Location = new System.Drawing.Point(2, 2);
            this.labelCounter5.Name = "labelCounter5";
            this.labelCounter5.Size = new System.Drawing.Size(32, 18);
            this.labelCounter5.TabIndex = 0;
            this.labelCounter5.Text = "5.";
            this.labelCounter5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonBypass8
            // 
            this.buttonBypass8.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass8.BackgroundImage")));
            this.buttonBypass8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass8.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass8.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass8.Name = "buttonBypass8";
            this.buttonBypass8.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass8.TabIndex = 82;
            this.buttonBypass8.Tag = "bypass8";
            this.buttonBypass8.UseVisualStyleBackColor = false;
            // 
            // labelUnit8
            // 
            this.labelUnit8.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit8.Location = new System.Drawing.Point(138, 2);
            this.labelUnit8.Name = "labelUnit8";
            this.labelUnit8.Size = new System.Drawing.Size(48, 18);
            this.labelUnit8.TabIndex = 0;
            this.labelUnit8.Text = "msec";
            this.labelUnit8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter8
            // 
            this.labelCounter8.AccessibleName = "";
            this.labelCounter8.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter8.Location = new System.Drawing.Point(2, 2);
            this.labelCounter8.Name = "labelCounter8";
            this.labelCounter8.Size = new System.Drawing.Size(32, 18);
            this.labelCounter8.TabIndex = 0;
            this.labelCounter8.Text = "8.";
            this.labelCounter8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonBypass7
            // 
            this.buttonBypass7.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass7.BackgroundImage")));
            this.buttonBypass7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass7.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass7.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass7.Name = "buttonBypass7";
            this.buttonBypass7.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass7.TabIndex = 72;
            this.buttonBypass7.Tag = "bypass7";
            this.buttonBypass7.UseVisualStyleBackColor = false;
            // 
            // labelUnit7
            // 
            this.labelUnit7.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit7.Location = new System.Drawing.Point(138, 2);
            this.labelUnit7.Name = "labelUnit7";
            this.labelUnit7.Size = new System.Drawing.Size(48, 18);
            this.labelUnit7.TabIndex = 0;
            this.labelUnit7.Text = "msec";
            this.labelUnit7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter7
            // 
            this.labelCounter7.AccessibleName = "";
            this.labelCounter7.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter7.Location = new System.Drawing.Point(2, 2);
            this.labelCounter7.Name = "labelCounter7";
            this.labelCounter7.Size = new System.Drawing.Size(32, 18);
            this.labelCounter7.TabIndex = 0;
            this.labelCounter7.Text = "7.";
            this.labelCounter7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonBypass6
            // 
            this.buttonBypass6.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass6.BackgroundImage")));
            this.buttonBypass6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass6.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass6.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass6.Name = "buttonBypass6";
            this.buttonBypass6.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass6.TabIndex = 62;
            this.buttonBypass6.Tag = "bypass6";
            this.buttonBypass6.UseVisualStyleBackColor = false;
            // 
            // labelUnit6
            // 
            this.labelUnit6.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit6.Location = new System.Drawing.Point(138, 2);
            this.labelUnit6.Name = "labelUnit6";
            this.labelUnit6.Size = new System.Drawing.Size(48, 18);
            this.labelUnit6.TabIndex = 0;
            this.labelUnit6.Text = "msec";
            this.labelUnit6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter6
            // 
            this.labelCounter6.AccessibleName = "";
            this.labelCounter6.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter6.Location = new System.Drawing.Point(2, 2);
            this.labelCounter6.Name = "labelCounter6";
            this.labelCounter6.Size = new System.Drawing.Size(32, 18);
            this.labelCounter6.TabIndex = 0;
            this.labelCounter6.Text = "6.";
            this.labelCounter6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonBypass4
            // 
            this.buttonBypass4.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass4.BackgroundImage")));
            this.buttonBypass4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass4.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass4.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass4.Name = "buttonBypass4";
            this.buttonBypass4.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass4.TabIndex = 42;
            this.buttonBypass4.Tag = "bypass4";
            this.buttonBypass4.UseVisualStyleBackColor = false;
            // 
            // labelUnit4
            // 
            this.labelUnit4.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit4.Location = new System.Drawing.Point(138, 2);
            this.labelUnit4.Name = "labelUnit4";
            this.labelUnit4.Size = new System.Drawing.Size(48, 18);
            this.labelUnit4.TabIndex = 0;
            this.labelUnit4.Text = "msec";
            this.labelUnit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter4
            // 
            this.labelCounter4.AccessibleName = "";
            this.labelCounter4.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter4.Location = new System.Drawing.Point(2, 2);
            this.labelCounter4.Name = "labelCounter4";
            this.labelCounter4.Size = new System.Drawing.Size(32, 18);
            this.labelCounter4.TabIndex = 0;
            this.labelCounter4.Text = "4.";
            this.labelCounter4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonBypass3
            // 
            this.buttonBypass3.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass3.BackgroundImage")));
            this.buttonBypass3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass3.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass3.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass3.Name = "buttonBypass3";
            this.buttonBypass3.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass3.TabIndex = 32;
            this.buttonBypass3.Tag = "bypass3";
            this.buttonBypass3.UseVisualStyleBackColor = false;
            // 
            // labelUnit3
            // 
            this.labelUnit3.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit3.Location = new System.Drawing.Point(138, 2);
            this.labelUnit3.Name = "labelUnit3";
            this.labelUnit3.Size = new System.Drawing.Size(48, 18);
            this.labelUnit3.TabIndex = 0;
            this.labelUnit3.Text = "msec";
            this.labelUnit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter3
            // 
            this.labelCounter3.AccessibleName = "";
            this.labelCounter3.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter3.Location = new System.Drawing.Point(2, 2);
            this.labelCounter3.Name = "labelCounter3";
            this.labelCounter3.Size = new System.Drawing.Size(32, 18);
            this.labelCounter3.TabIndex = 0;
            this.labelCounter3.Text = "3.";
            this.labelCounter3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonBypass2
            // 
            this.buttonBypass2.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass2.BackgroundImage")));
            this.buttonBypass2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass2.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass2.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass2.Name = "buttonBypass2";
            this.buttonBypass2.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass2.TabIndex = 22;
            this.buttonBypass2.Tag = "bypass2";
            this.buttonBypass2.UseVisualStyleBackColor = false;
            // 
            // labelUnit2
            // 
            this.labelUnit2.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit2.Location = new System.Drawing.Point(138, 2);
            this.labelUnit2.Name = "labelUnit2";
            this.labelUnit2.Size = new System.Drawing.Size(48, 18);
            this.labelUnit2.TabIndex = 0;
            this.labelUnit2.Text = "msec";
            this.labelUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter2
            // 
            this.labelCounter2.AccessibleName = "";
            this.labelCounter2.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter2.Location = new System.Drawing.Point(2, 2);
            this.labelCounter2.Name = "labelCounter2";
            this.labelCounter2.Size = new System.Drawing.Size(32, 18);
            this.labelCounter2.TabIndex = 0;
            this.labelCounter2.Text = "2.";
            this.labelCounter2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonBypass1
            // 
            this.buttonBypass1.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass1.BackgroundImage")));
            this.buttonBypass1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass1.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass1.Location = new System.Drawing.Point(196, 0);
            this.buttonBypass1.Name = "buttonBypass1";
            this.buttonBypass1.Size = new System.Drawing.Size(89, 20);
            this.buttonBypass1.TabIndex = 12;
            this.buttonBypass1.Tag = "bypass1";
            this.buttonBypass1.UseVisualStyleBackColor = false;
            // 
            // labelUnit1
            // 
            this.labelUnit1.BackColor = System.Drawing.Color.Transparent;
            this.labelUnit1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnit1.Location = new System.Drawing.Point(138, 2);
            this.labelUnit1.Name = "labelUnit1";
            this.labelUnit1.Size = new System.Drawing.Size(48, 18);
            this.labelUnit1.TabIndex = 0;
            this.labelUnit1.Text = "msec";
            this.labelUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCounter1
            // 
            this.labelCounter1.AccessibleName = "";
            this.labelCounter1.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCounter1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter1.Location = new System.Drawing.Point(2, 2);
            this.labelCounter1.Name = "labelCounter1";
            this.labelCounter1.Size = new System.Drawing.Size(32, 18);
            this.labelCounter1.TabIndex = 0;
            this.labelCounter1.Text = "1.";
            this.labelCounter1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxUnitType
            // 
            this.comboBoxUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitType.Location = new System.Drawing.Point(48, 6);
            this.comboBoxUnitType.Name = "comboBoxUnitType";
            this.comboBoxUnitType.Size = new System.Drawing.Size(90, 22);
            this.comboBoxUnitType.TabIndex = 1;
            this.comboBoxUnitType.Tag = "unitType";

            // 
            // labelUnitType
            // 
            this.labelUnitType.BackColor = System.Drawing.Color.Transparent;
            this.labelUnitType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnitType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelUnitType.Location = new System.Drawing.Point(8, 8);
            this.labelUnitType.Name = "labelUnitType";
            this.labelUnitType.Size = new System.Drawing.Size(32, 16);
            this.labelUnitType.TabIndex = 0;
            this.labelUnitType.Text = "Units";
            this.labelUnitType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.upDownDelayTime1);
            this.panel1.Controls.Add(this.buttonBypass1);
            this.panel1.Controls.Add(this.labelUnit1);
            this.panel1.Controls.Add(this.labelCounter1);
            this.panel1.Location = new System.Drawing.Point(6, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(286, 22);
            this.panel1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.upDownDelayTime2);
            this.panel2.Controls.Add(this.buttonBypass2);
            this.panel2.Controls.Add(this.labelUnit2);
            this.panel2.Controls.Add(this.labelCounter2);
            this.panel2.Location = new System.Drawing.Point(6, 56);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(286, 22);
            this.panel2.TabIndex = 20;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonBypass3);
            this.panel3.Controls.Add(this.labelUnit3);
            this.panel3.Controls.Add(this.upDownDelayTime3);
            this.panel3.Controls.Add(this.labelCounter3);
            this.panel3.Location = new System.Drawing.Point(6, 80);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(286, 22);
            this.panel3.TabIndex = 30;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.upDownDelayTime4);
            this.panel4.Controls.Add(this.buttonBypass4);
            this.panel4.Controls.Add(this.labelUnit4);
            this.panel4.Controls.Add(this.labelCounter4);
            this.panel4.Location = new System.Drawing.Point(6, 104);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(286, 22);
            this.panel4.TabIndex = 40;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.upDownDelayTime5);
            this.panel5.Controls.Add(this.buttonBypass5);
            this.panel5.Controls.Add(this.labelUnit5);
            this.panel5.Controls.Add(this.labelCounter5);
            this.panel5.Location = new System.Drawing.Point(6, 128);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(286, 22);
            this.panel5.TabIndex = 50;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.upDownDelayTime6);
            this.panel6.Controls.Add(this.buttonBypass6);
            this.panel6.Controls.Add(this.labelUnit6);
            this.panel6.Controls.Add(this.labelCounter6);
            this.panel6.Location = new System.Drawing.Point(6, 152);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(286, 22);
            this.panel6.TabIndex = 60;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.upDownDelayTime7);
            this.panel7.Controls.Add(this.buttonBypass7);
            this.panel7.Controls.Add(this.labelUnit7);
            this.panel7.Controls.Add(this.labelCounter7);
            this.panel7.Location = new System.Drawing.Point(6, 174);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(286, 22);
            this.panel7.TabIndex = 70;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.upDownDelayTime8);
            this.panel8.Controls.Add(this.buttonBypass8);
            this.panel8.Controls.Add(this.labelUnit8);
            this.panel8.Controls.Add(this.labelCounter8);
            this.panel8.Location = new System.Drawing.Point(6, 198);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(286, 22);
            this.panel8.TabIndex = 80;
            // 
            // DelayForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(298, 268);
            this.Name = "DelayForm";
            this.Text = "DelayForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDelayTime1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The sample limits are set before InitializeComponent; readonly fields can only be
        /// assigned here. With 48000 samples, _scaleSamples is true and _sampleScale is 1/3.
        /// </summary>
        public DelayForm(Delay ownerNode) : base(ownerNode, true) {
            _maxSamples = ownerNode.GetMaxSamples();
            _scaleSamples = _maxSamples != 144000;
            if (_scaleSamples) {
                _sampleScale = _maxSamples / 144000.0;
            }
			InitializeComponent();
			InitializeGUIComponents();

            // Hides the unused rows and shrinks the form first. After that, UpdateDelayTimeState
            // sets ranges and values only for rows that are still shown.
            // Frozen meanwhile, so that the values put into the controls are not written back.
            bool prevFreeze = _freezeSamples;
            _freezeSamples = true;
            InitTypeControls();
            UpdateDelayTimeState();
            _freezeSamples = prevFreeze;
		}

        #region Properties
        /// <summary>
        /// Is null when the owner is not a Delay, and most methods below use Node without checking
        /// it.
        /// </summary>
        public Delay Node
        {
            get { return OwnerNode as Delay; }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Maps a box to its 1-based row number, which builds the "timeN" and "nonsampleN" property
        /// names. Any other control gives -1, which callers treat as "ignore".
        /// </summary>
        public int GetDelayTimeIndex(NumericUpDown delayTime)
        {
            if (delayTime == upDownDelayTime1) { return 1; }
            if (delayTime == upDownDelayTime2) { return 2; }
            if (delayTime == upDownDelayTime3) { return 3; }
            if (delayTime == upDownDelayTime4) { return 4; }
            if (delayTime == upDownDelayTime5) { return 5; }
            if (delayTime == upDownDelayTime6) { return 6; }
            if (delayTime == upDownDelayTime7) { return 7; }
            if (delayTime == upDownDelayTime8) { return 8; }

            return -1;
        }

        /// <summary>
        /// Removing each handler before adding it keeps a single subscription even if a control is
        /// initialized more than once.
        /// </summary>
        protected override void InitializeGUIComponents(Control control) {
            base.InitializeGUIComponents(control);
            if (control is NumericUpDown) {
                (control as NumericUpDown).ValueChanged -= OnDelayTimeControlChanged;
                (control as NumericUpDown).ValueChanged += OnDelayTimeControlChanged;
            }

            else if (control is ComboBox) {
                (control as ComboBox).MouseWheel -= OnUnitTypeMouseWheel;
                (control as ComboBox).MouseWheel += OnUnitTypeMouseWheel;
            }
        }

        /// <summary>
        /// Only handles changes on this form's own node.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args) {
            base.OnPropertyChanged(sender, args);

            if (args == null) { return; }
            if (args.OwnerObject == null) { return; }
            if (!Equals(args.OwnerObject, OwnerNode)) { return; }

            if (args.Property == null) { return; }

            // Updates labels first, then ranges and values. It is frozen so the rewritten box
            // values are not saved back as new sample counts.
            if (args.Property.Name == "unitType") {
                bool prevFreeze = _freezeSamples;
                _freezeSamples = true;

                UpdateUnitLabel();
                UpdateDelayTimeState();

                _freezeSamples = prevFreeze;
            }
            else if (Regex.IsMatch(args.Property.Name, @"^time[0-9]+$")) {
                if (_freezeSamples) { return; }
                
                // "time3" gives row 3. A number above 8, such as "time12", finds no box and is
                // ignored further down.
                int index = int.Parse(args.Property.Name.Replace("time", ""));
                UpdateDelayTimeControlValue(index);
            }
            else if (Regex.IsMatch(args.Property.Name, @"^nonsample[0-9]+$")) {
                if (_freezeSamples) { return; }
                if (Node.SamplesFrozen()) { return; }

                int index = int.Parse(args.Property.Name.Replace("nonsample", ""));
                CreatorProperty timeProp = Node.GetProperty("time" + index);
                if (timeProp == null) { return; }
                
                // The unboxing cast needs the new value to be a boxed double.
                double newValue = (double)args.NewValue;

                // The surrogate property is written through the five-argument SetValue overload;
                // every other time property uses the plain one.
                if (Equals(timeProp, Node.SurrogateProperty)) {
                    timeProp.SetValue(Node.UnitsToSamples(newValue), false, true, true, false);
                }
                else {
                    timeProp.SetValue(Node.UnitsToSamples(newValue));
                }

                // Refills the box from the sample count just stored, so it shows the value after
                // converting to samples and back.
                UpdateDelayTimeControlValue(index);
            }
        }

        /// <summary>
        /// The reverse of GetDelayTimeIndex: returns null outside 1 to 8.
        /// </summary>
        private NumericUpDown GetDelayTimeControl(int index) {
            if (index == 1) { return upDownDelayTime1; }
            if (index == 2) { return upDownDelayTime2; }
            if (index == 3) { return upDownDelayTime3; }
            if (index == 4) { return upDownDelayTime4; }
            if (index == 5) { return upDownDelayTime5; }
            if (index == 6) { return upDownDelayTime6; }
            if (index == 7) { return upDownDelayTime7; }
            if (index == 8) { return upDownDelayTime8; }

            return null;
        }

        /// <summary>
        /// The checks add up, so a lower type hides more rows. Height shrinks by the span of each
        /// hidden group: 220−128=92 for rows 5–8, 126−80=46 for rows 3–4 and 22 for row 2. Type 0
        /// therefore loses 160 pixels, and a type of 3 or more keeps all eight rows.
        /// </summary>
        private void InitTypeControls()  {

            if (Node.TypeNumber < 3) { // type 0, 1 or 2
                panel8.Visible = false;
                panel7.Visible = false;
                panel6.Visible = false;
                panel5.Visible = false;

                Height -= panel8.Bottom - panel5.Top;
            }

            if (Node.TypeNumber < 2) { // type 0, 1
                panel4.Visible = false; 
                panel3.Visible = false;

                Height -= panel4.Bottom - panel3.Top;
            }

            if (Node.TypeNumber < 1) { //type 0
                panel2.Visible = false;

                Height -= panel2.Bottom - panel2.Top;
            }

            UpdateUnitLabel(); // all types
        }

        /// <summary>
        /// Runs on every Value change, including the form's own, so UpdateDelayTimePropValue relies
        /// on _freezeSamples to skip those.
        /// </summary>
        private void OnDelayTimeControlChanged(object sender, EventArgs args) {
            NumericUpDown upDown = sender as NumericUpDown;
            if (upDown == null) { return; }

            UpdateDelayTimePropValue(upDown);
        }

		/// <summary>
		/// Selecting the combo box before the grid refresh routes wheel scrolling to it.
		/// </summary>
		private void OnUnitTypeMouseWheel(object sender, MouseEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null)
				return;
		
			comboBox.Select();

			IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
		}

        /// <summary>
        /// Maximum is first raised to decimal.MaxValue so writing the converted value cannot fall
        /// outside the old range and throw. Setting the unit's maximum afterwards clamps Value if
        /// it is higher.
        /// </summary>
        private void UpdateDelayTimeControlState(int index) {
            NumericUpDown numCtrl = GetDelayTimeControl(index);
            if (numCtrl == null) { return; }

            numCtrl.Maximum = decimal.MaxValue;
            UpdateDelayTimeControlValue(index);

             Delay.UnitType unitType = (Delay.UnitType) Node["unitType"];

            switch (unitType) {
                case Delay.UnitType.Feet:

                    numCtrl.Increment = 0.0251599375m;
                    // Each unit maximum is scaled by _sampleScale. For example, a scale of 0.5
                    // limits milliseconds to 1500.
                    if (_scaleSamples) {
                        numCtrl.Maximum = (decimal)(3382.874 * _sampleScale);
                    } else {
                        numCtrl.Maximum = 3382.874m;
                    }
                    numCtrl.DecimalPlaces = 3;
                    break;

                case Delay.UnitType.Inch:

                    numCtrl.Increment = 0.301919291666m;
                    if (_scaleSamples) {
                        numCtrl.Maximum = (decimal)(40594.488 * _sampleScale);
                    } else {
                        numCtrl.Maximum = 40594.488m;
                    }
                    numCtrl.DecimalPlaces = 3;
                    break;

                case Delay.UnitType.Meter:

                    numCtrl.Increment = 0.00766875m;
                    if (_scaleSamples) {
                        numCtrl.Maximum = (decimal)(1031.1 * _sampleScale);
                    } else {
                        numCtrl.Maximum = 1031.100m;
                    }
                    numCtrl.DecimalPlaces = 3;
                    break;

                case Delay.UnitType.Millimeter:

                    numCtrl.Increment = 7.66875m;
                    if (_scaleSamples) {
                        numCtrl.Maximum = (decimal)(1031100 * _sampleScale);
                    } else {
                        numCtrl.Maximum = 1031100.000m;
                    }
                    numCtrl.DecimalPlaces = 3;
                    break;

                case Delay.UnitType.Milliseconds:

                    numCtrl.Increment = 0.02083333m;
                    if (_scaleSamples) {
                        numCtrl.Maximum = (decimal)(3000.0 * _sampleScale);
                    } else {
                        numCtrl.Maximum = 3000.000m;
                    }
                    numCtrl.DecimalPlaces = 3;
                    break;

                case Delay.UnitType.Sample:

                    // Limits come from the property named by the box's Tag when it has a
                    // LimitProperty. Otherwise the range is 0 to _maxSamples in steps of 1.
                    CreatorProperty timeProp = Node.GetProperty(numCtrl.Tag as string);
                    if (timeProp != null && timeProp.LimitProperty != null) {

                        numCtrl.DecimalPlaces = 0;
                        numCtrl.Increment = (int)timeProp.LimitProperty.Step;
                        numCtrl.Maximum = (int)timeProp.LimitProperty.Max;
                        numCtrl.Minimum = (int)timeProp.LimitProperty.Min;

                    } else {

                        numCtrl.DecimalPlaces = 0;
                        numCtrl.Increment = 1;
                        numCtrl.Maximum = _maxSamples;
                        numCtrl.Minimum = 0;
                    }
                    break;

                default:
                    break;
            }
        }

        private void UpdateDelayTimeControlValue(int index) {
            if (index == -1) { return; }

            NumericUpDown numCtrl = GetDelayTimeControl(index);

            if (numCtrl == null) { return; }

            CreatorProperty prop = Node.GetProperty("time" + index);
            if (prop == null) { return; }

            // The stored value is parsed from its text, so any boxed numeric type works. It is
            // then cut to an int sample count before conversion.
            double currentVal = double.Parse(Node["time" + index].ToString());

            // Setting Value raises ValueChanged, which writes back unless _freezeSamples is set.
            numCtrl.Value = (decimal)Node.SamplesToUnits((int)currentVal);
        }

        private void UpdateDelayTimePropValue(NumericUpDown delayTime) {
            if (_freezeSamples) { return; }
            if (delayTime == null) { return; }

            int index = GetDelayTimeIndex(delayTime);
            if (index == -1) { return; }

            CreatorProperty prop = Node.GetProperty("time" + index);
            if (prop == null) { return; }

            // Rounds to three decimals by formatting and re-parsing. For example, 12.34567 becomes
            // "12.346" and then 12.346. Both steps use the current culture, so they agree.
            double units = double.Parse(delayTime.Value.ToString("0.000"));
            CreatorProperty nonSampleProp = Node.GetProperty("nonsample" + index);

            // The unit value is stored before the sample count, and "nonsampleN" is optional.
            if (nonSampleProp != null) {
                nonSampleProp.SetValue(double.Parse(delayTime.Value.ToString("0.000")));
            }

            prop.SetValue(Node.UnitsToSamples(units));
        }

        /// <summary>
        /// Refreshes exactly the rows InitTypeControls leaves visible: 1 row for type 0, 2 for type
        /// 1, 4 for type 2 and 8 for type 3 or more.
        /// </summary>
        private void UpdateDelayTimeState() {
            if (Node.TypeNumber >= 0) { UpdateDelayTimeControlState(1); }
            if (Node.TypeNumber >= 1) { UpdateDelayTimeControlState(2); }
            if (Node.TypeNumber >= 2) { UpdateDelayTimeControlState(3);
                UpdateDelayTimeControlState(4); }
            if (Node.TypeNumber >= 3) { UpdateDelayTimeControlState(5);
                UpdateDelayTimeControlState(6); UpdateDelayTimeControlState(7);
                UpdateDelayTimeControlState(8); }
        }

        /// <summary>
        /// Uses the same row-per-type rule as UpdateDelayTimeState.
        /// </summary>
        private void UpdateUnitLabel() {
            if (Node.TypeNumber >= 0) { UpdateUnitLabel(1); }
            if (Node.TypeNumber >= 1) { UpdateUnitLabel(2); }
            if (Node.TypeNumber >= 2) { UpdateUnitLabel(3);
                UpdateUnitLabel(4); }
            if (Node.TypeNumber >= 3) { UpdateUnitLabel(5);
                UpdateUnitLabel(6); UpdateUnitLabel(7);
                UpdateUnitLabel(8); }
        }

        private void UpdateUnitLabel(int index) {
            Label unitLbl = null;

            if (index == 1) { unitLbl = labelUnit1; }
            if (index == 2) { unitLbl = labelUnit2; }
            if (index == 3) { unitLbl = labelUnit3; }
            if (index == 4) { unitLbl = labelUnit4; }
            if (index == 5) { unitLbl = labelUnit5; }
            if (index == 6) { unitLbl = labelUnit6; }
            if (index == 7) { unitLbl = labelUnit7; }
            if (index == 8) { unitLbl = labelUnit8; }

            if (unitLbl == null) { return; }

            switch ((Delay.UnitType)Node["unitType"]) {
                case Delay.UnitType.Feet:
                    unitLbl.Text = "ft."; break;

                case Delay.UnitType.Inch:
                    unitLbl.Text = "inch"; break;

                case Delay.UnitType.Meter:
                    unitLbl.Text = "m"; break;

                case Delay.UnitType.Millimeter:
                    unitLbl.Text = "mm"; break;

                case Delay.UnitType.Milliseconds:
                    unitLbl.Text = "msec"; break;

                case Delay.UnitType.Sample:
                    unitLbl.Text = "sample"; break;

                // An unknown unit type leaves the label text as it is, which is "msec" from the
                // designer on first use.
                default:
                    break;
            }
        }
		#endregion
    }
}
