/*
 * Edits one parametric EQ node through up to nine rows of band controls, with a plot of the summed
 * magnitude response, named snapshots, and load and save of settings files. The constructor builds
 * the controls, puts each kind of band control into a list ordered by band, hides the rows the
 * node's TypeNumber does not use, wires the handlers and draws the first graph. UpdateGraph reads
 * each band's properties from the node, gets a per-band dB curve from CalculateGraph (a biquad
 * evaluated at 48 kHz) and sums the curves into the plotter. _lockedGraphUpdate holds back redraws
 * while many properties change at once: snapshot recall, file load and a Q/BW mode switch. Each of
 * those clears it and then redraws once.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using style.net.lib;
using Norvivex.Creator.Controls;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Summary description for ParametricEQForm.
    /// </summary>
    public class ParametricEQForm : AbstractForm
    {
        private Button buttonSave;
        private Label labelQBW;
        private Label labelCounter9;
        private Button buttonLoad;
        private Button buttonDelete;
        private Label labelCounter1;
        private Label labelType;
        private ComboBox comboBoxSnapshots;
        private Button buttonStore;
        private Label labelFreq;
        private Label labelGain;
        private Label labelBypass;
        private Label labelCounter2;
        private Label labelCounter3;
        private Label labelCounter4;
        private Label labelCounter5;
        private Label labelCounter6;
        private Label labelCounter7;
        private Label labelCounter8;
        private Button buttonBypassAll;
        private Button buttonSort;
        private Button buttonQBW;
        private style.net.lib.ParametricEQPlotter dataPlotter;
        private Button buttonband9Bypass;
        private Button buttonband8Bypass;
        private Button buttonband7Bypass;
        private Button buttonband6Bypass;
        private Button buttonband5Bypass;
        private Button buttonband4Bypass;
        private Button buttonband3Bypass;
        private Button buttonband2Bypass;
        private Button buttonband1Bypass;
        private NumericUpDown upDownBand9Gain;
        private NumericUpDown upDownBand8Gain;
        private NumericUpDown upDownBand7Gain;
        private NumericUpDown upDownBand6Gain;
        private NumericUpDown upDownBand5Gain;
        private NumericUpDown upDownBand4Gain;
        private NumericUpDown upDownBand3Gain;
        private NumericUpDown upDownBand2Gain;
        private NumericUpDown upDownBand1Gain;
        private NumericUpDown upDownBand9Freq;
        private NumericUpDown upDownBand8Freq;
        private NumericUpDown upDownBand7Freq;
        private NumericUpDown upDownBand6Freq;
        private NumericUpDown upDownBand5Freq;
        private NumericUpDown upDownBand4Freq;
        private NumericUpDown upDownBand3Freq;
        private NumericUpDown upDownBand2Freq;
        private NumericUpDown upDownBand1Freq;
        private ComboBox comboBoxBand9Type;
        private ComboBox comboBoxBand1Type;
        private ComboBox comboBoxBand2Type;
        private ComboBox comboBoxBand3Type;
        private ComboBox comboBoxBand4Type;
        private ComboBox comboBoxBand5Type;
        private ComboBox comboBoxBand7Type;
        private ComboBox comboBoxBand8Type;
        private ComboBox comboBoxBand6Type;
        private Panel panelGroupBand1;
        private Panel panelGroupBand4;
        private Panel panelGroupBand6;
        private Panel panelGroupBand8;
        private Panel panelGroupBand2;
        private Panel panelGroupBand3;
        private Panel panelGroupBand5;
        private Panel panelGroupBand7;
        private ComboBox comboBoxBand9Cut;
        private ComboBox comboBoxBand8Cut;
        private ComboBox comboBoxBand7Cut;
        private ComboBox comboBoxBand6Cut;
        private ComboBox comboBoxBand5Cut;
        private ComboBox comboBoxBand4Cut;
        private ComboBox comboBoxBand3Cut;
        private ComboBox comboBoxBand2Cut;
        private ComboBox comboBoxBand1Cut;
        private NumericUpDown upDownBand9QW;
        private NumericUpDown upDownBand8QW;
        private NumericUpDown upDownBand7QW;
        private NumericUpDown upDownBand6QW;
        private NumericUpDown upDownBand5QW;
        private NumericUpDown upDownBand4QW;
        private NumericUpDown upDownBand3QW;
        private NumericUpDown upDownBand2QW;
        private NumericUpDown upDownBand1QW;
        private NumericUpDown upDownBand1BW;
        private NumericUpDown upDownBand4BW;
        private NumericUpDown upDownBand6BW;
        private NumericUpDown upDownBand8BW;
        private NumericUpDown upDownBand2BW;
        private NumericUpDown upDownBand3BW;
        private NumericUpDown upDownBand5BW;
        private NumericUpDown upDownBand7BW;
        private NumericUpDown upDownBand9BW;
        private Panel panel1;
        private Button DumpGraphData;
        private Panel panelGroupBand9;

        /// <summary>
        /// Shared by every instance of this form. The constructor sets it from
        /// Node.GetSnapshotNextIndex, and SnapshotStoreClick increments it each time it makes up a
        /// default "Snapshot N" name.
        /// </summary>
        private static int _snapshotNameMaxIndexForDefault;

        /// <summary>
        /// The number of points on each curve. The constructor copies it to dataPlotter.PlotNumber,
        /// and UpdateGraph() uses it as the array length, so the plotter and the data always agree
        /// on size.
        /// </summary>
        private int PLOT_NUMBER = 339;

        // Lower limit of the displayed gain range
        private double DISP_Y_MIN = -18;

        /// <summary>
        /// In each of these lists, index i holds the control for band i+1. InitBandControlList
        /// fills them in band order, 1 to 9.
        /// </summary>
        private ArrayList _bandTypeList = new ArrayList();    // Contains band type combobox controls.
        private ArrayList _bandFreqList = new ArrayList();    // Contains band freq updown controls.
        private ArrayList _bandQWList = new ArrayList();      // Contains band Q factor updown controls.
        private ArrayList _bandBWList = new ArrayList();      // Contains band bandwidth updown controls.
        private ArrayList _bandGainList = new ArrayList();    // Contains band gain updown controls.
        private ArrayList _bandCutList = new ArrayList();     // Contains band Cut combobox controls.
        private ArrayList _bandBypassList = new ArrayList();  // Contains band bypass chekboxes.

        /// <summary>
        /// Static, so every form shares it. Any control edit clears it. The next ParametricEQ whose
        /// property change reaches OnPropertyChanged is then stored here and flagged FirstPEQ =
        /// true, and any other node is flagged false until the next control edit.
        /// </summary>
        private static ParametricEQ _firstPEQ;
        /// <summary>
        /// When true, UpdateGraph() returns without drawing. Every path that sets it clears it in a
        /// finally block or at the end, then calls UpdateGraph so the skipped changes appear in one
        /// redraw.
        /// </summary>
        bool _lockedGraphUpdate;

        /// <summary>
        /// Designer layout. The decimal int arrays are {lo, mid, hi, flags}; 65536 in flags means
        /// one decimal place and the high bit means negative. So gain runs from -20.0 to 20.0 in
        /// steps of 0.1, Q and BW run from 0.1 to 10.0 with a default of 1.0, and frequency runs
        /// from 20 to 20000 with a default of 1000. The Q and BW boxes of a row share location
        /// (168,2), and each band panel is 24 px high, stacked from (428,50). SortClick relies on
        /// that geometry.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametricEQForm));
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelQBW = new System.Windows.Forms.Label();
            this.buttonband9Bypass = new System.Windows.Forms.Button();
            this.buttonband8Bypass = new System.Windows.Forms.Button();
            this.buttonband7Bypass = new System.Windows.Forms.Button();
            this.buttonband6Bypass = new System.Windows.Forms.Button();
            this.buttonband5Bypass = new System.Windows.Forms.Button();
            this.buttonband4Bypass = new System.Windows.Forms.Button();
            this.buttonband3Bypass = new System.Windows.Forms.Button();
            this.buttonband2Bypass = new System.Windows.Forms.Button();
            this.buttonband1Bypass = new System.Windows.Forms.Button();
            this.upDownBand9Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand8Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand7Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand6Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand5Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand4Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand3Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand2Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand1Gain = new System.Windows.Forms.NumericUpDown();
            this.upDownBand9QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand8QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand7QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand6QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand5QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand4QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand3QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand2QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand1QW = new System.Windows.Forms.NumericUpDown();
            this.upDownBand9Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand8Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand7Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand6Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand5Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand4Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand3Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand2Freq = new System.Windows.Forms.NumericUpDown();
            this.upDownBand1Freq = new System.Windows.Forms.NumericUpDown();
            this.comboBoxBand9Type = new System.Windows.Forms.ComboBox();
            this.labelCounter9 = new System.Windows.Forms.Label();
            this.buttonBypassAll = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelCounter1 = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxSnapshots = new System.Windows.Forms.ComboBox();
            this.buttonStore = new System.Windows.Forms.Button();
            this.comboBoxBand1Type = new System.Windows.Forms.ComboBox();
            this.comboBoxBand2Type = new System.Windows.Forms.ComboBox();
            this.comboBoxBand3Type = new System.Windows.Forms.ComboBox();
            this.comboBoxBand4Type = new System.Windows.Forms.ComboBox();
            this.comboBoxBand5Type = new System.Windows.Forms.ComboBox();
            this.comboBoxBand7Type = new System.Windows.Forms.ComboBox();
            this.comboBoxBand8Type = new System.Windows.Forms.ComboBox();
            this.comboBoxBand6Type = new System.Windows.Forms.ComboBox();
            this.buttonSort = new System.Windows.Forms.Button();
            this.buttonQBW = new System.Windows.Forms.Button();
            this.labelFreq = new System.Windows.Forms.Label();
            this.labelGain = new System.Windows.Forms.Label();
            this.labelBypass = new System.Windows.Forms.Label();
            this.labelCounter2 = new System.Windows.Forms.Label();
            this.labelCounter3 = new System.Windows.Forms.Label();
            this.labelCounter4 = new System.Windows.Forms.Label();
            this.labelCounter5 = new System.Windows.Forms.Label();
            this.labelCounter6 = new System.Windows.Forms.Label();
            this.labelCounter7 = new System.Windows.Forms.Label();
            this.labelCounter8 = new System.Windows.Forms.Label();
            this.comboBoxBand9Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand8Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand7Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand6Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand5Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand4Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand3Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand2Cut = new System.Windows.Forms.ComboBox();
            this.comboBoxBand1Cut = new System.Windows.Forms.ComboBox();
            this.panelGroupBand1 = new System.Windows.Forms.Panel();
            this.upDownBand1BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand4 = new System.Windows.Forms.Panel();
            this.upDownBand4BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand6 = new System.Windows.Forms.Panel();
            this.upDownBand6BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand8 = new System.Windows.Forms.Panel();
            this.upDownBand8BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand2 = new System.Windows.Forms.Panel();
            this.upDownBand2BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand3 = new System.Windows.Forms.Panel();
            this.upDownBand3BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand5 = new System.Windows.Forms.Panel();
            this.upDownBand5BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand7 = new System.Windows.Forms.Panel();
            this.upDownBand7BW = new System.Windows.Forms.NumericUpDown();
            this.panelGroupBand9 = new System.Windows.Forms.Panel();
            this.upDownBand9BW = new System.Windows.Forms.NumericUpDown();
            this.dataPlotter = new style.net.lib.ParametricEQPlotter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DumpGraphData = new System.Windows.Forms.Button();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1Gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1QW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2Freq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1Freq)).BeginInit();
            this.panelGroupBand1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1BW)).BeginInit();
            this.panelGroupBand4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4BW)).BeginInit();
            this.panelGroupBand6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6BW)).BeginInit();
            this.panelGroupBand8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8BW)).BeginInit();
            this.panelGroupBand2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2BW)).BeginInit();
            this.panelGroupBand3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3BW)).BeginInit();
            this.panelGroupBand5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5BW)).BeginInit();
            this.panelGroupBand7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7BW)).BeginInit();
            this.panelGroupBand9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9BW)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(840, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.DumpGraphData);
            this.panelBody.Controls.Add(this.panel1);
            this.panelBody.Controls.Add(this.panelGroupBand9);
            this.panelBody.Controls.Add(this.panelGroupBand7);
            this.panelBody.Controls.Add(this.panelGroupBand5);
            this.panelBody.Controls.Add(this.panelGroupBand3);
            this.panelBody.Controls.Add(this.panelGroupBand2);
            this.panelBody.Controls.Add(this.panelGroupBand6);
            this.panelBody.Controls.Add(this.panelGroupBand8);
            this.panelBody.Controls.Add(this.panelGroupBand4);
            this.panelBody.Controls.Add(this.panelGroupBand1);
            this.panelBody.Controls.Add(this.buttonSave);
            this.panelBody.Controls.Add(this.labelQBW);
            this.panelBody.Controls.Add(this.buttonBypassAll);
            this.panelBody.Controls.Add(this.buttonLoad);
            this.panelBody.Controls.Add(this.buttonDelete);
            this.panelBody.Controls.Add(this.labelType);
            this.panelBody.Controls.Add(this.buttonStore);
            this.panelBody.Controls.Add(this.buttonSort);
            this.panelBody.Controls.Add(this.buttonQBW);
            this.panelBody.Controls.Add(this.labelFreq);
            this.panelBody.Controls.Add(this.labelGain);
            this.panelBody.Controls.Add(this.labelBypass);
            this.panelBody.Controls.Add(this.dataPlotter);
            this.panelBody.Size = new System.Drawing.Size(840, 272);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(520, 8);
            this.buttonMaximum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(536, 8);
            this.buttonClose2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(536, 8);
            this.buttonClose1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(520, 8);
            this.buttonMinimum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(520, 8);
            this.buttonMinimum1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(520, 8);
            this.buttonMaximum1.Size = new System.Drawing.Size(17, 18);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(554, 16);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(516, 18);
            // 
            // buttonSave
            // 
            this.buttonSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSave.BackgroundImage")));
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonSave.Location = new System.Drawing.Point(102, 240);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(90, 18);
            this.buttonSave.TabIndex = 1005;
            // 
            // labelQBW
            // 
            this.labelQBW.BackColor = System.Drawing.Color.Transparent;
            this.labelQBW.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelQBW.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelQBW.Location = new System.Drawing.Point(596, 30);
            this.labelQBW.Name = "labelQBW";
            this.labelQBW.Size = new System.Drawing.Size(58, 16);
            this.labelQBW.TabIndex = 0;
            this.labelQBW.Text = "Q";
            this.labelQBW.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonband9Bypass
            // 
            this.buttonband9Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband9Bypass.BackgroundImage")));
            this.buttonband9Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband9Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband9Bypass.Name = "buttonband9Bypass";
            this.buttonband9Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband9Bypass.TabIndex = 5;
            this.buttonband9Bypass.Tag = "bypass9";
            // 
            // buttonband8Bypass
            // 
            this.buttonband8Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband8Bypass.BackgroundImage")));
            this.buttonband8Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband8Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband8Bypass.Name = "buttonband8Bypass";
            this.buttonband8Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband8Bypass.TabIndex = 5;
            this.buttonband8Bypass.Tag = "bypass8";
            // 
            // buttonband7Bypass
            // 
            this.buttonband7Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband7Bypass.BackgroundImage")));
            this.buttonband7Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband7Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband7Bypass.Name = "buttonband7Bypass";
            this.buttonband7Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband7Bypass.TabIndex = 5;
            this.buttonband7Bypass.Tag = "bypass7";
            // 
            // buttonband6Bypass
            // 
            this.buttonband6Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband6Bypass.BackgroundImage")));
            this.buttonband6Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband6Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband6Bypass.Name = "buttonband6Bypass";
            this.buttonband6Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband6Bypass.TabIndex = 5;
            this.buttonband6Bypass.Tag = "bypass6";
            // 
            // buttonband5Bypass
            // 
            this.buttonband5Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband5Bypass.BackgroundImage")));
            this.buttonband5Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband5Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband5Bypass.Name = "buttonband5Bypass";
            this.buttonband5Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband5Bypass.TabIndex = 5;
            this.buttonband5Bypass.Tag = "bypass5";
            // 
            // buttonband4Bypass
            // 
            this.buttonband4Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband4Bypass.BackgroundImage")));
            this.buttonband4Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband4Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband4Bypass.Name = "buttonband4Bypass";
            this.buttonband4Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband4Bypass.TabIndex = 5;
            this.buttonband4Bypass.Tag = "bypass4";
            // 
            // buttonband3Bypass
            // 
            this.buttonband3Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband3Bypass.BackgroundImage")));
            this.buttonband3Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband3Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband3Bypass.Name = "buttonband3Bypass";
            this.buttonband3Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband3Bypass.TabIndex = 5;
            this.buttonband3Bypass.Tag = "bypass3";
            // 
            // buttonband2Bypass
            // 
            this.buttonband2Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband2Bypass.BackgroundImage")));
            this.buttonband2Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband2Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband2Bypass.Name = "buttonband2Bypass";
            this.buttonband2Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband2Bypass.TabIndex = 5;
            this.buttonband2Bypass.Tag = "bypass2";
            // 
            // buttonband1Bypass
            // 
            this.buttonband1Bypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonband1Bypass.BackgroundImage")));
            this.buttonband1Bypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonband1Bypass.Location = new System.Drawing.Point(312, 2);
            this.buttonband1Bypass.Name = "buttonband1Bypass";
            this.buttonband1Bypass.Size = new System.Drawing.Size(90, 18);
            this.buttonband1Bypass.TabIndex = 5;
            this.buttonband1Bypass.Tag = "bypass1";
            // 
            // upDownBand9Gain
            // 
            this.upDownBand9Gain.DecimalPlaces = 1;
            this.upDownBand9Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand9Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand9Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand9Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand9Gain.Name = "upDownBand9Gain";
            this.upDownBand9Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand9Gain.TabIndex = 4;
            this.upDownBand9Gain.Tag = "gain9";
            this.upDownBand9Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand8Gain
            // 
            this.upDownBand8Gain.DecimalPlaces = 1;
            this.upDownBand8Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand8Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand8Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand8Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand8Gain.Name = "upDownBand8Gain";
            this.upDownBand8Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand8Gain.TabIndex = 4;
            this.upDownBand8Gain.Tag = "gain8";
            this.upDownBand8Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand7Gain
            // 
            this.upDownBand7Gain.DecimalPlaces = 1;
            this.upDownBand7Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand7Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand7Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand7Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand7Gain.Name = "upDownBand7Gain";
            this.upDownBand7Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand7Gain.TabIndex = 4;
            this.upDownBand7Gain.Tag = "gain7";
            this.upDownBand7Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand6Gain
            // 
            this.upDownBand6Gain.DecimalPlaces = 1;
            this.upDownBand6Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand6Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand6Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand6Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand6Gain.Name = "upDownBand6Gain";
            this.upDownBand6Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand6Gain.TabIndex = 4;
            this.upDownBand6Gain.Tag = "gain6";
            this.upDownBand6Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand5Gain
            // 
            this.upDownBand5Gain.DecimalPlaces = 1;
            this.upDownBand5Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand5Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand5Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand5Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand5Gain.Name = "upDownBand5Gain";
            this.upDownBand5Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand5Gain.TabIndex = 4;
            this.upDownBand5Gain.Tag = "gain5";
            this.upDownBand5Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand4Gain
            // 
            this.upDownBand4Gain.DecimalPlaces = 1;
            this.upDownBand4Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand4Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand4Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand4Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand4Gain.Name = "upDownBand4Gain";
            this.upDownBand4Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand4Gain.TabIndex = 4;
            this.upDownBand4Gain.Tag = "gain4";
            this.upDownBand4Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand3Gain
            // 
            this.upDownBand3Gain.DecimalPlaces = 1;
            this.upDownBand3Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand3Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand3Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand3Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand3Gain.Name = "upDownBand3Gain";
            this.upDownBand3Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand3Gain.TabIndex = 4;
            this.upDownBand3Gain.Tag = "gain3";
            this.upDownBand3Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand2Gain
            // 
            this.upDownBand2Gain.DecimalPlaces = 1;
            this.upDownBand2Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand2Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand2Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand2Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand2Gain.Name = "upDownBand2Gain";
            this.upDownBand2Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand2Gain.TabIndex = 4;
            this.upDownBand2Gain.Tag = "gain2";
            this.upDownBand2Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand1Gain
            // 
            this.upDownBand1Gain.DecimalPlaces = 1;
            this.upDownBand1Gain.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand1Gain.Location = new System.Drawing.Point(230, 2);
            this.upDownBand1Gain.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            65536});
            this.upDownBand1Gain.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147418112});
            this.upDownBand1Gain.Name = "upDownBand1Gain";
            this.upDownBand1Gain.Size = new System.Drawing.Size(60, 20);
            this.upDownBand1Gain.TabIndex = 4;
            this.upDownBand1Gain.Tag = "gain1";
            this.upDownBand1Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // upDownBand9QW
            // 
            this.upDownBand9QW.DecimalPlaces = 3;
            this.upDownBand9QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand9QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand9QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand9QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand9QW.Name = "upDownBand9QW";
            this.upDownBand9QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand9QW.TabIndex = 3;
            this.upDownBand9QW.Tag = "QBW9";
            this.upDownBand9QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand9QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand8QW
            // 
            this.upDownBand8QW.DecimalPlaces = 3;
            this.upDownBand8QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand8QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand8QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand8QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand8QW.Name = "upDownBand8QW";
            this.upDownBand8QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand8QW.TabIndex = 3;
            this.upDownBand8QW.Tag = "QBW8";
            this.upDownBand8QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand8QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand7QW
            // 
            this.upDownBand7QW.DecimalPlaces = 3;
            this.upDownBand7QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand7QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand7QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand7QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand7QW.Name = "upDownBand7QW";
            this.upDownBand7QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand7QW.TabIndex = 3;
            this.upDownBand7QW.Tag = "QBW7";
            this.upDownBand7QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand7QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand6QW
            // 
            this.upDownBand6QW.DecimalPlaces = 3;
            this.upDownBand6QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand6QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand6QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand6QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand6QW.Name = "upDownBand6QW";
            this.upDownBand6QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand6QW.TabIndex = 3;
            this.upDownBand6QW.Tag = "QBW6";
            this.upDownBand6QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand6QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand5QW
            // 
            this.upDownBand5QW.DecimalPlaces = 3;
            this.upDownBand5QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand5QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand5QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand5QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand5QW.Name = "upDownBand5QW";
            this.upDownBand5QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand5QW.TabIndex = 3;
            this.upDownBand5QW.Tag = "QBW5";
            this.upDownBand5QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand5QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand4QW
            // 
            this.upDownBand4QW.DecimalPlaces = 3;
            this.upDownBand4QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand4QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand4QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand4QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand4QW.Name = "upDownBand4QW";
            this.upDownBand4QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand4QW.TabIndex = 3;
            this.upDownBand4QW.Tag = "QBW4";
            this.upDownBand4QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand4QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand3QW
            // 
            this.upDownBand3QW.DecimalPlaces = 3;
            this.upDownBand3QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand3QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand3QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand3QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand3QW.Name = "upDownBand3QW";
            this.upDownBand3QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand3QW.TabIndex = 3;
            this.upDownBand3QW.Tag = "QBW3";
            this.upDownBand3QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand3QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand2QW
            // 
            this.upDownBand2QW.DecimalPlaces = 3;
            this.upDownBand2QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand2QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand2QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand2QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand2QW.Name = "upDownBand2QW";
            this.upDownBand2QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand2QW.TabIndex = 3;
            this.upDownBand2QW.Tag = "QBW2";
            this.upDownBand2QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand2QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand1QW
            // 
            this.upDownBand1QW.DecimalPlaces = 3;
            this.upDownBand1QW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand1QW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand1QW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand1QW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand1QW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand1QW.Name = "upDownBand1QW";
            this.upDownBand1QW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand1QW.TabIndex = 3;
            this.upDownBand1QW.Tag = "QBW1";
            this.upDownBand1QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand1QW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // upDownBand9Freq
            // 
            this.upDownBand9Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand9Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand9Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand9Freq.Name = "upDownBand9Freq";
            this.upDownBand9Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand9Freq.TabIndex = 2;
            this.upDownBand9Freq.Tag = "freq9";
            this.upDownBand9Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand9Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand8Freq
            // 
            this.upDownBand8Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand8Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand8Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand8Freq.Name = "upDownBand8Freq";
            this.upDownBand8Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand8Freq.TabIndex = 2;
            this.upDownBand8Freq.Tag = "freq8";
            this.upDownBand8Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand8Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand7Freq
            // 
            this.upDownBand7Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand7Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand7Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand7Freq.Name = "upDownBand7Freq";
            this.upDownBand7Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand7Freq.TabIndex = 2;
            this.upDownBand7Freq.Tag = "freq7";
            this.upDownBand7Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand7Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand6Freq
            // 
            this.upDownBand6Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand6Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand6Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand6Freq.Name = "upDownBand6Freq";
            this.upDownBand6Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand6Freq.TabIndex = 2;
            this.upDownBand6Freq.Tag = "freq6";
            this.upDownBand6Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand6Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand5Freq
            // 
            this.upDownBand5Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand5Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand5Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand5Freq.Name = "upDownBand5Freq";
            this.upDownBand5Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand5Freq.TabIndex = 2;
            this.upDownBand5Freq.Tag = "freq5";
            this.upDownBand5Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand5Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand4Freq
            // 
            this.upDownBand4Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand4Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand4Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand4Freq.Name = "upDownBand4Freq";
            this.upDownBand4Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand4Freq.TabIndex = 2;
            this.upDownBand4Freq.Tag = "freq4";
            this.upDownBand4Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand4Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand3Freq
            // 
            this.upDownBand3Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand3Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand3Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand3Freq.Name = "upDownBand3Freq";
            this.upDownBand3Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand3Freq.TabIndex = 2;
            this.upDownBand3Freq.Tag = "freq3";
            this.upDownBand3Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand3Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand2Freq
            // 
            this.upDownBand2Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand2Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand2Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand2Freq.Name = "upDownBand2Freq";
            this.upDownBand2Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand2Freq.TabIndex = 2;
            this.upDownBand2Freq.Tag = "freq2";
            this.upDownBand2Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand2Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // upDownBand1Freq
            // 
            this.upDownBand1Freq.Location = new System.Drawing.Point(106, 2);
            this.upDownBand1Freq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownBand1Freq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownBand1Freq.Name = "upDownBand1Freq";
            this.upDownBand1Freq.Size = new System.Drawing.Size(60, 20);
            this.upDownBand1Freq.TabIndex = 2;
            this.upDownBand1Freq.Tag = "freq1";
            this.upDownBand1Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand1Freq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // comboBoxBand9Type
            // 
            this.comboBoxBand9Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand9Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand9Type.Name = "comboBoxBand9Type";
            this.comboBoxBand9Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand9Type.TabIndex = 1;
            this.comboBoxBand9Type.Tag = "type9";
            // 
            // labelCounter9
            // 
            this.labelCounter9.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter9.Location = new System.Drawing.Point(2, 2);
            this.labelCounter9.Name = "labelCounter9";
            this.labelCounter9.Size = new System.Drawing.Size(20, 19);
            this.labelCounter9.TabIndex = 0;
            this.labelCounter9.Text = "9";
            this.labelCounter9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonBypassAll
            // 
            this.buttonBypassAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypassAll.BackgroundImage")));
            this.buttonBypassAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypassAll.ImageIndex = 0;
            this.buttonBypassAll.Location = new System.Drawing.Point(740, 6);
            this.buttonBypassAll.Name = "buttonBypassAll";
            this.buttonBypassAll.Size = new System.Drawing.Size(90, 19);
            this.buttonBypassAll.TabIndex = 3;
            this.buttonBypassAll.Tag = "bypassAll";
            // 
            // buttonLoad
            // 
            this.buttonLoad.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLoad.BackgroundImage")));
            this.buttonLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLoad.Location = new System.Drawing.Point(12, 240);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(90, 18);
            this.buttonLoad.TabIndex = 1004;
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDelete.BackgroundImage")));
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.Location = new System.Drawing.Point(226, 26);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(90, 18);
            this.buttonDelete.TabIndex = 1003;
            // 
            // labelCounter1
            // 
            this.labelCounter1.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter1.Location = new System.Drawing.Point(2, 2);
            this.labelCounter1.Name = "labelCounter1";
            this.labelCounter1.Size = new System.Drawing.Size(20, 19);
            this.labelCounter1.TabIndex = 0;
            this.labelCounter1.Text = "1";
            this.labelCounter1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelType
            // 
            this.labelType.BackColor = System.Drawing.Color.Transparent;
            this.labelType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelType.Location = new System.Drawing.Point(454, 30);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(76, 16);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxSnapshots
            // 
            this.comboBoxSnapshots.Location = new System.Drawing.Point(0, 0);
            this.comboBoxSnapshots.Name = "comboBoxSnapshots";
            this.comboBoxSnapshots.Size = new System.Drawing.Size(116, 22);
            this.comboBoxSnapshots.TabIndex = 1001;
            // 
            // buttonStore
            // 
            this.buttonStore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonStore.BackgroundImage")));
            this.buttonStore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStore.Location = new System.Drawing.Point(136, 26);
            this.buttonStore.Name = "buttonStore";
            this.buttonStore.Size = new System.Drawing.Size(90, 18);
            this.buttonStore.TabIndex = 1002;
            // 
            // comboBoxBand1Type
            // 
            this.comboBoxBand1Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand1Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand1Type.Name = "comboBoxBand1Type";
            this.comboBoxBand1Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand1Type.TabIndex = 1;
            this.comboBoxBand1Type.Tag = "type1";
            // 
            // comboBoxBand2Type
            // 
            this.comboBoxBand2Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand2Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand2Type.Name = "comboBoxBand2Type";
            this.comboBoxBand2Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand2Type.TabIndex = 1;
            this.comboBoxBand2Type.Tag = "type2";
            // 
            // comboBoxBand3Type
            // 
            this.comboBoxBand3Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand3Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand3Type.Name = "comboBoxBand3Type";
            this.comboBoxBand3Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand3Type.TabIndex = 1;
            this.comboBoxBand3Type.Tag = "type3";
            // 
            // comboBoxBand4Type
            // 
            this.comboBoxBand4Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand4Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand4Type.Name = "comboBoxBand4Type";
            this.comboBoxBand4Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand4Type.TabIndex = 1;
            this.comboBoxBand4Type.Tag = "type4";
            // 
            // comboBoxBand5Type
            // 
            this.comboBoxBand5Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand5Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand5Type.Name = "comboBoxBand5Type";
            this.comboBoxBand5Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand5Type.TabIndex = 1;
            this.comboBoxBand5Type.Tag = "type5";
            // 
            // comboBoxBand7Type
            // 
            this.comboBoxBand7Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand7Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand7Type.Name = "comboBoxBand7Type";
            this.comboBoxBand7Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand7Type.TabIndex = 1;
            this.comboBoxBand7Type.Tag = "type7";
            // 
            // comboBoxBand8Type
            // 
            this.comboBoxBand8Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand8Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand8Type.Name = "comboBoxBand8Type";
            this.comboBoxBand8Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand8Type.TabIndex = 1;
            this.comboBoxBand8Type.Tag = "type8";
            // 
            // comboBoxBand6Type
            // 
            this.comboBoxBand6Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand6Type.Location = new System.Drawing.Point(24, 0);
            this.comboBoxBand6Type.Name = "comboBoxBand6Type";
            this.comboBoxBand6Type.Size = new System.Drawing.Size(80, 22);
            this.comboBoxBand6Type.TabIndex = 1;
            this.comboBoxBand6Type.Tag = "type6";
            // 
            // buttonSort
            // 
            this.buttonSort.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSort.BackgroundImage")));
            this.buttonSort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSort.ImageIndex = 0;
            this.buttonSort.Location = new System.Drawing.Point(532, 6);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new System.Drawing.Size(60, 19);
            this.buttonSort.TabIndex = 1;
            // 
            // buttonQBW
            // 
            this.buttonQBW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonQBW.BackgroundImage")));
            this.buttonQBW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonQBW.ImageIndex = 0;
            this.buttonQBW.Location = new System.Drawing.Point(594, 6);
            this.buttonQBW.Name = "buttonQBW";
            this.buttonQBW.Size = new System.Drawing.Size(60, 19);
            this.buttonQBW.TabIndex = 2;
            this.buttonQBW.Tag = "QBW";
            // 
            // labelFreq
            // 
            this.labelFreq.BackColor = System.Drawing.Color.Transparent;
            this.labelFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelFreq.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelFreq.Location = new System.Drawing.Point(534, 30);
            this.labelFreq.Name = "labelFreq";
            this.labelFreq.Size = new System.Drawing.Size(58, 16);
            this.labelFreq.TabIndex = 0;
            this.labelFreq.Text = "Freq(Hz)";
            this.labelFreq.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelGain
            // 
            this.labelGain.BackColor = System.Drawing.Color.Transparent;
            this.labelGain.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelGain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelGain.Location = new System.Drawing.Point(658, 30);
            this.labelGain.Name = "labelGain";
            this.labelGain.Size = new System.Drawing.Size(78, 16);
            this.labelGain.TabIndex = 0;
            this.labelGain.Text = "  Gain(dB)";
            this.labelGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBypass
            // 
            this.labelBypass.BackColor = System.Drawing.Color.Transparent;
            this.labelBypass.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelBypass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelBypass.Location = new System.Drawing.Point(740, 30);
            this.labelBypass.Name = "labelBypass";
            this.labelBypass.Size = new System.Drawing.Size(90, 16);
            this.labelBypass.TabIndex = 0;
            this.labelBypass.Text = "Bypass";
            this.labelBypass.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCounter2
            // 
            this.labelCounter2.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter2.Location = new System.Drawing.Point(2, 2);
            this.labelCounter2.Name = "labelCounter2";
            this.labelCounter2.Size = new System.Drawing.Size(20, 19);
            this.labelCounter2.TabIndex = 0;
            this.labelCounter2.Text = "2";
            this.labelCounter2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCounter3
            // 
            this.labelCounter3.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter3.Location = new System.Drawing.Point(2, 2);
            this.labelCounter3.Name = "labelCounter3";
            this.labelCounter3.Size = new System.Drawing.Size(20, 19);
            this.labelCounter3.TabIndex = 0;
            this.labelCounter3.Text = "3";
            this.labelCounter3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCounter4
            // 
            this.labelCounter4.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter4.Location = new System.Drawing.Point(2, 2);
            this.labelCounter4.Name = "labelCounter4";
            this.labelCounter4.Size = new System.Drawing.Size(20, 19);
            this.labelCounter4.TabIndex = 0;
            this.labelCounter4.Text = "4";
            this.labelCounter4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCounter5
            // 
            this.labelCounter5.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter5.Location = new System.Drawing.Point(2, 2);
            this.labelCounter5.Name = "labelCounter5";
            this.labelCounter5.Size = new System.Drawing.Size(20, 19);
            this.labelCounter5.TabIndex = 0;
            this.labelCounter5.Text = "5";
            this.labelCounter5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCounter6
            // 
            this.labelCounter6.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter6.Location = new System.Drawing.Point(2, 2);
            this.labelCounter6.Name = "labelCounter6";
            this.labelCounter6.Size = new System.Drawing.Size(20, 19);
            this.labelCounter6.TabIndex = 0;
            this.labelCounter6.Text = "6";
            this.labelCounter6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCounter7
            // 
            this.labelCounter7.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter7.Location = new System.Drawing.Point(2, 2);
            this.labelCounter7.Name = "labelCounter7";
            this.labelCounter7.Size = new System.Drawing.Size(20, 19);
            this.labelCounter7.TabIndex = 0;
            this.labelCounter7.Text = "7";
            this.labelCounter7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCounter8
            // 
            this.labelCounter8.BackColor = System.Drawing.Color.Transparent;
            this.labelCounter8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCounter8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelCounter8.Location = new System.Drawing.Point(2, 2);
            this.labelCounter8.Name = "labelCounter8";
            this.labelCounter8.Size = new System.Drawing.Size(20, 19);
            this.labelCounter8.TabIndex = 0;
            this.labelCounter8.Text = "8";
            this.labelCounter8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxBand9Cut
            // 
            this.comboBoxBand9Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand9Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand9Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand9Cut.Name = "comboBoxBand9Cut";
            this.comboBoxBand9Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand9Cut.TabIndex = 4;
            this.comboBoxBand9Cut.Tag = "cut9";
            // 
            // comboBoxBand8Cut
            // 
            this.comboBoxBand8Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand8Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand8Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand8Cut.Name = "comboBoxBand8Cut";
            this.comboBoxBand8Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand8Cut.TabIndex = 4;
            this.comboBoxBand8Cut.Tag = "cut8";
            // 
            // comboBoxBand7Cut
            // 
            this.comboBoxBand7Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand7Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand7Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand7Cut.Name = "comboBoxBand7Cut";
            this.comboBoxBand7Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand7Cut.TabIndex = 4;
            this.comboBoxBand7Cut.Tag = "cut7";
            // 
            // comboBoxBand6Cut
            // 
            this.comboBoxBand6Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand6Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand6Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand6Cut.Name = "comboBoxBand6Cut";
            this.comboBoxBand6Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand6Cut.TabIndex = 4;
            this.comboBoxBand6Cut.Tag = "cut6";
            // 
            // comboBoxBand5Cut
            // 
            this.comboBoxBand5Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand5Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand5Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand5Cut.Name = "comboBoxBand5Cut";
            this.comboBoxBand5Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand5Cut.TabIndex = 4;
            this.comboBoxBand5Cut.Tag = "cut5";
            // 
            // comboBoxBand4Cut
            // 
            this.comboBoxBand4Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand4Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand4Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand4Cut.Name = "comboBoxBand4Cut";
            this.comboBoxBand4Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand4Cut.TabIndex = 4;
            this.comboBoxBand4Cut.Tag = "cut4";
            // 
            // comboBoxBand3Cut
            // 
            this.comboBoxBand3Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand3Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand3Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand3Cut.Name = "comboBoxBand3Cut";
            this.comboBoxBand3Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand3Cut.TabIndex = 4;
            this.comboBoxBand3Cut.Tag = "cut3";
            // 
            // comboBoxBand2Cut
            // 
            this.comboBoxBand2Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand2Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.comboBoxBand2Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand2Cut.Name = "comboBoxBand2Cut";
            this.comboBoxBand2Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand2Cut.TabIndex = 4;
            this.comboBoxBand2Cut.Tag = "cut2";
            // 
            // comboBoxBand1Cut
            // 
            this.comboBoxBand1Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBand1Cut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxBand1Cut.Location = new System.Drawing.Point(230, 0);
            this.comboBoxBand1Cut.Name = "comboBoxBand1Cut";
            this.comboBoxBand1Cut.Size = new System.Drawing.Size(78, 21);
            this.comboBoxBand1Cut.TabIndex = 4;
            this.comboBoxBand1Cut.Tag = "cut1";
            // 
            // panelGroupBand1
            // 
            this.panelGroupBand1.Controls.Add(this.upDownBand1Freq);
            this.panelGroupBand1.Controls.Add(this.labelCounter1);
            this.panelGroupBand1.Controls.Add(this.comboBoxBand1Type);
            this.panelGroupBand1.Controls.Add(this.buttonband1Bypass);
            this.panelGroupBand1.Controls.Add(this.upDownBand1Gain);
            this.panelGroupBand1.Controls.Add(this.upDownBand1QW);
            this.panelGroupBand1.Controls.Add(this.comboBoxBand1Cut);
            this.panelGroupBand1.Controls.Add(this.upDownBand1BW);
            this.panelGroupBand1.Location = new System.Drawing.Point(428, 50);
            this.panelGroupBand1.Name = "panelGroupBand1";
            this.panelGroupBand1.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand1.TabIndex = 101;
            this.panelGroupBand1.TabStop = true;
            // 
            // upDownBand1BW
            // 
            this.upDownBand1BW.DecimalPlaces = 3;
            this.upDownBand1BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand1BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand1BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand1BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand1BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand1BW.Name = "upDownBand1BW";
            this.upDownBand1BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand1BW.TabIndex = 3;
            this.upDownBand1BW.Tag = "BW1";
            this.upDownBand1BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand1BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand4
            // 
            this.panelGroupBand4.Controls.Add(this.upDownBand4Freq);
            this.panelGroupBand4.Controls.Add(this.comboBoxBand4Type);
            this.panelGroupBand4.Controls.Add(this.labelCounter4);
            this.panelGroupBand4.Controls.Add(this.buttonband4Bypass);
            this.panelGroupBand4.Controls.Add(this.upDownBand4Gain);
            this.panelGroupBand4.Controls.Add(this.upDownBand4QW);
            this.panelGroupBand4.Controls.Add(this.comboBoxBand4Cut);
            this.panelGroupBand4.Controls.Add(this.upDownBand4BW);
            this.panelGroupBand4.Location = new System.Drawing.Point(428, 122);
            this.panelGroupBand4.Name = "panelGroupBand4";
            this.panelGroupBand4.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand4.TabIndex = 104;
            this.panelGroupBand4.TabStop = true;
            // 
            // upDownBand4BW
            // 
            this.upDownBand4BW.DecimalPlaces = 3;
            this.upDownBand4BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand4BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand4BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand4BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand4BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand4BW.Name = "upDownBand4BW";
            this.upDownBand4BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand4BW.TabIndex = 3;
            this.upDownBand4BW.Tag = "BW4";
            this.upDownBand4BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand4BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand6
            // 
            this.panelGroupBand6.Controls.Add(this.upDownBand6Freq);
            this.panelGroupBand6.Controls.Add(this.comboBoxBand6Type);
            this.panelGroupBand6.Controls.Add(this.labelCounter6);
            this.panelGroupBand6.Controls.Add(this.buttonband6Bypass);
            this.panelGroupBand6.Controls.Add(this.upDownBand6Gain);
            this.panelGroupBand6.Controls.Add(this.upDownBand6QW);
            this.panelGroupBand6.Controls.Add(this.comboBoxBand6Cut);
            this.panelGroupBand6.Controls.Add(this.upDownBand6BW);
            this.panelGroupBand6.Location = new System.Drawing.Point(428, 170);
            this.panelGroupBand6.Name = "panelGroupBand6";
            this.panelGroupBand6.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand6.TabIndex = 106;
            this.panelGroupBand6.TabStop = true;
            // 
            // upDownBand6BW
            // 
            this.upDownBand6BW.DecimalPlaces = 3;
            this.upDownBand6BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand6BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand6BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand6BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand6BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand6BW.Name = "upDownBand6BW";
            this.upDownBand6BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand6BW.TabIndex = 3;
            this.upDownBand6BW.Tag = "BW6";
            this.upDownBand6BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand6BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand8
            // 
            this.panelGroupBand8.Controls.Add(this.comboBoxBand8Type);
            this.panelGroupBand8.Controls.Add(this.labelCounter8);
            this.panelGroupBand8.Controls.Add(this.buttonband8Bypass);
            this.panelGroupBand8.Controls.Add(this.upDownBand8Gain);
            this.panelGroupBand8.Controls.Add(this.upDownBand8QW);
            this.panelGroupBand8.Controls.Add(this.upDownBand8Freq);
            this.panelGroupBand8.Controls.Add(this.comboBoxBand8Cut);
            this.panelGroupBand8.Controls.Add(this.upDownBand8BW);
            this.panelGroupBand8.Location = new System.Drawing.Point(428, 218);
            this.panelGroupBand8.Name = "panelGroupBand8";
            this.panelGroupBand8.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand8.TabIndex = 108;
            this.panelGroupBand8.TabStop = true;
            // 
            // upDownBand8BW
            // 
            this.upDownBand8BW.DecimalPlaces = 3;
            this.upDownBand8BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand8BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand8BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand8BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand8BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand8BW.Name = "upDownBand8BW";
            this.upDownBand8BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand8BW.TabIndex = 3;
            this.upDownBand8BW.Tag = "BW8";
            this.upDownBand8BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand8BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand2
            // 
            this.panelGroupBand2.Controls.Add(this.upDownBand2QW);
            this.panelGroupBand2.Controls.Add(this.upDownBand2Freq);
            this.panelGroupBand2.Controls.Add(this.comboBoxBand2Type);
            this.panelGroupBand2.Controls.Add(this.labelCounter2);
            this.panelGroupBand2.Controls.Add(this.upDownBand2Gain);
            this.panelGroupBand2.Controls.Add(this.buttonband2Bypass);
            this.panelGroupBand2.Controls.Add(this.comboBoxBand2Cut);
            this.panelGroupBand2.Controls.Add(this.upDownBand2BW);
            this.panelGroupBand2.Location = new System.Drawing.Point(428, 74);
            this.panelGroupBand2.Name = "panelGroupBand2";
            this.panelGroupBand2.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand2.TabIndex = 102;
            // 
            // upDownBand2BW
            // 
            this.upDownBand2BW.DecimalPlaces = 3;
            this.upDownBand2BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand2BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand2BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand2BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand2BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand2BW.Name = "upDownBand2BW";
            this.upDownBand2BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand2BW.TabIndex = 3;
            this.upDownBand2BW.Tag = "BW2";
            this.upDownBand2BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand2BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand3
            // 
            this.panelGroupBand3.Controls.Add(this.upDownBand3Freq);
            this.panelGroupBand3.Controls.Add(this.upDownBand3Gain);
            this.panelGroupBand3.Controls.Add(this.upDownBand3QW);
            this.panelGroupBand3.Controls.Add(this.comboBoxBand3Type);
            this.panelGroupBand3.Controls.Add(this.labelCounter3);
            this.panelGroupBand3.Controls.Add(this.comboBoxBand3Cut);
            this.panelGroupBand3.Controls.Add(this.buttonband3Bypass);
            this.panelGroupBand3.Controls.Add(this.upDownBand3BW);
            this.panelGroupBand3.Location = new System.Drawing.Point(428, 98);
            this.panelGroupBand3.Name = "panelGroupBand3";
            this.panelGroupBand3.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand3.TabIndex = 103;
            // 
            // upDownBand3BW
            // 
            this.upDownBand3BW.DecimalPlaces = 3;
            this.upDownBand3BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand3BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand3BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand3BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand3BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand3BW.Name = "upDownBand3BW";
            this.upDownBand3BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand3BW.TabIndex = 3;
            this.upDownBand3BW.Tag = "BW3";
            this.upDownBand3BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand3BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand5
            // 
            this.panelGroupBand5.Controls.Add(this.upDownBand5Freq);
            this.panelGroupBand5.Controls.Add(this.upDownBand5QW);
            this.panelGroupBand5.Controls.Add(this.upDownBand5Gain);
            this.panelGroupBand5.Controls.Add(this.comboBoxBand5Cut);
            this.panelGroupBand5.Controls.Add(this.buttonband5Bypass);
            this.panelGroupBand5.Controls.Add(this.comboBoxBand5Type);
            this.panelGroupBand5.Controls.Add(this.labelCounter5);
            this.panelGroupBand5.Controls.Add(this.upDownBand5BW);
            this.panelGroupBand5.Location = new System.Drawing.Point(428, 146);
            this.panelGroupBand5.Name = "panelGroupBand5";
            this.panelGroupBand5.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand5.TabIndex = 105;
            // 
            // upDownBand5BW
            // 
            this.upDownBand5BW.DecimalPlaces = 3;
            this.upDownBand5BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand5BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand5BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand5BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand5BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand5BW.Name = "upDownBand5BW";
            this.upDownBand5BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand5BW.TabIndex = 3;
            this.upDownBand5BW.Tag = "BW5";
            this.upDownBand5BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand5BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand7
            // 
            this.panelGroupBand7.Controls.Add(this.labelCounter7);
            this.panelGroupBand7.Controls.Add(this.upDownBand7QW);
            this.panelGroupBand7.Controls.Add(this.upDownBand7Gain);
            this.panelGroupBand7.Controls.Add(this.comboBoxBand7Cut);
            this.panelGroupBand7.Controls.Add(this.buttonband7Bypass);
            this.panelGroupBand7.Controls.Add(this.comboBoxBand7Type);
            this.panelGroupBand7.Controls.Add(this.upDownBand7Freq);
            this.panelGroupBand7.Controls.Add(this.upDownBand7BW);
            this.panelGroupBand7.Location = new System.Drawing.Point(428, 194);
            this.panelGroupBand7.Name = "panelGroupBand7";
            this.panelGroupBand7.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand7.TabIndex = 107;
            // 
            // upDownBand7BW
            // 
            this.upDownBand7BW.DecimalPlaces = 3;
            this.upDownBand7BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand7BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand7BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand7BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand7BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand7BW.Name = "upDownBand7BW";
            this.upDownBand7BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand7BW.TabIndex = 3;
            this.upDownBand7BW.Tag = "BW7";
            this.upDownBand7BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand7BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // panelGroupBand9
            // 
            this.panelGroupBand9.Controls.Add(this.upDownBand9Gain);
            this.panelGroupBand9.Controls.Add(this.comboBoxBand9Cut);
            this.panelGroupBand9.Controls.Add(this.buttonband9Bypass);
            this.panelGroupBand9.Controls.Add(this.comboBoxBand9Type);
            this.panelGroupBand9.Controls.Add(this.labelCounter9);
            this.panelGroupBand9.Controls.Add(this.upDownBand9Freq);
            this.panelGroupBand9.Controls.Add(this.upDownBand9QW);
            this.panelGroupBand9.Controls.Add(this.upDownBand9BW);
            this.panelGroupBand9.Location = new System.Drawing.Point(428, 242);
            this.panelGroupBand9.Name = "panelGroupBand9";
            this.panelGroupBand9.Size = new System.Drawing.Size(404, 24);
            this.panelGroupBand9.TabIndex = 109;
            // 
            // upDownBand9BW
            // 
            this.upDownBand9BW.DecimalPlaces = 3;
            this.upDownBand9BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownBand9BW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand9BW.Location = new System.Drawing.Point(168, 2);
            this.upDownBand9BW.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.upDownBand9BW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upDownBand9BW.Name = "upDownBand9BW";
            this.upDownBand9BW.Size = new System.Drawing.Size(60, 20);
            this.upDownBand9BW.TabIndex = 3;
            this.upDownBand9BW.Tag = "BW9";
            this.upDownBand9BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownBand9BW.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // dataPlotter
            // 
            this.dataPlotter.BackColor = System.Drawing.SystemColors.Control;
            this.dataPlotter.BandData = null;
            this.dataPlotter.BorderBottom = 28;
            this.dataPlotter.BorderLeft = 55;
            this.dataPlotter.BorderRight = 19;
            this.dataPlotter.BorderTop = 15;
            this.dataPlotter.ColorAxis = System.Drawing.Color.DimGray;
            this.dataPlotter.ColorBg = System.Drawing.Color.Gainsboro;
            this.dataPlotter.ColorDraw = System.Drawing.Color.DarkSlateBlue;
            this.dataPlotter.ColorDrawRef = System.Drawing.Color.RosyBrown;
            this.dataPlotter.ColorDrawTemp = System.Drawing.Color.Green;
            this.dataPlotter.ColorGrid = System.Drawing.Color.Silver;
            this.dataPlotter.DisplayUnit = true;
            this.dataPlotter.DrawMode = style.net.lib.DataPlotter.DrawModeType.LINE;
            this.dataPlotter.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataPlotter.FontAxis = new System.Drawing.Font("Arial", 8F);
            this.dataPlotter.HandlesLocked = false;
            this.dataPlotter.InvertGraph = false;
            this.dataPlotter.Location = new System.Drawing.Point(12, 54);
            this.dataPlotter.Name = "dataPlotter";
            this.dataPlotter.PenWidth = 2;
            this.dataPlotter.PlotNumber = 0;
            this.dataPlotter.RefLineLoad = false;
            this.dataPlotter.Size = new System.Drawing.Size(413, 170);
            this.dataPlotter.TabIndex = 0;
            this.dataPlotter.TabStop = false;
            this.dataPlotter.VisibleRef = false;
            this.dataPlotter.XData = null;
            this.dataPlotter.XData1 = null;
            this.dataPlotter.XData2 = null;
            this.dataPlotter.XDataRef = null;
            this.dataPlotter.XGrid = 200;
            this.dataPlotter.XHData = null;
            this.dataPlotter.XLData = null;
            this.dataPlotter.XLogBase = 10;
            this.dataPlotter.XM1Data = null;
            this.dataPlotter.XM2Data = null;
            this.dataPlotter.XRangeEnd = 20000;
            this.dataPlotter.XRangeStart = 20;
            this.dataPlotter.YData = null;
            this.dataPlotter.YData1 = null;
            this.dataPlotter.YData2 = null;
            this.dataPlotter.YDataRef = null;
            this.dataPlotter.YGrid = 6;
            this.dataPlotter.YHData = null;
            this.dataPlotter.YLData = null;
            this.dataPlotter.YLogBase = 0;
            this.dataPlotter.YM1Data = null;
            this.dataPlotter.YM2Data = null;
            this.dataPlotter.YRangeEnd = 18;
            this.dataPlotter.YRangeStart = -18;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxSnapshots);
            this.panel1.Location = new System.Drawing.Point(12, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(118, 22);
            this.panel1.TabIndex = 1001;
            // 
            // DumpGraphData
            // 
            this.DumpGraphData.Location = new System.Drawing.Point(260, 242);
            this.DumpGraphData.Name = "DumpGraphData";
            this.DumpGraphData.Size = new System.Drawing.Size(75, 23);
            this.DumpGraphData.TabIndex = 1006;
            this.DumpGraphData.Text = "Dump Graph Data";
            this.DumpGraphData.UseVisualStyleBackColor = true;
            this.DumpGraphData.Visible = false;
            this.DumpGraphData.Click += new System.EventHandler(this.DumpGraphData_Click);
            // 
            // ParametricEQForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(840, 316);
            this.Name = "ParametricEQForm";
            this.Text = "ParametricEQForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1Gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1QW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2Freq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1Freq)).EndInit();
            this.panelGroupBand1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand1BW)).EndInit();
            this.panelGroupBand4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand4BW)).EndInit();
            this.panelGroupBand6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand6BW)).EndInit();
            this.panelGroupBand8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand8BW)).EndInit();
            this.panelGroupBand2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand2BW)).EndInit();
            this.panelGroupBand3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand3BW)).EndInit();
            this.panelGroupBand5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand5BW)).EndInit();
            this.panelGroupBand7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand7BW)).EndInit();
            this.panelGroupBand9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownBand9BW)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Must run after InitializeComponent, because it reads the control fields, which are null
        /// before then. Every list gets exactly nine entries, in band order 1 to 9.
        /// </summary>
        private void InitBandControlList()
        {
            // Type
            _bandTypeList.AddRange(new Control[]
                {
                    comboBoxBand1Type,
                    comboBoxBand2Type,
                    comboBoxBand3Type,
                    comboBoxBand4Type,
                    comboBoxBand5Type,
                    comboBoxBand6Type,
                    comboBoxBand7Type,
                    comboBoxBand8Type,
                    comboBoxBand9Type
                });
            // Freq
            _bandFreqList.AddRange(new Control[]
                {
                    upDownBand1Freq,
                    upDownBand2Freq,
                    upDownBand3Freq,
                    upDownBand4Freq,
                    upDownBand5Freq,
                    upDownBand6Freq,
                    upDownBand7Freq,
                    upDownBand8Freq,
                    upDownBand9Freq
                });
            // QW
            _bandQWList.AddRange(new Control[]
                {
                    upDownBand1QW,
                    upDownBand2QW,
                    upDownBand3QW,
                    upDownBand4QW,
                    upDownBand5QW,
                    upDownBand6QW,
                    upDownBand7QW,
                    upDownBand8QW,
                    upDownBand9QW
                });
            // BW
            _bandBWList.AddRange(new Control[]
                {
                    upDownBand1BW,
                    upDownBand2BW,
                    upDownBand3BW,
                    upDownBand4BW,
                    upDownBand5BW,
                    upDownBand6BW,
                    upDownBand7BW,
                    upDownBand8BW,
                    upDownBand9BW
                });
            // Gain
            _bandGainList.AddRange(new Control[]
                {
                    upDownBand1Gain,
                    upDownBand2Gain,
                    upDownBand3Gain,
                    upDownBand4Gain,
                    upDownBand5Gain,
                    upDownBand6Gain,
                    upDownBand7Gain,
                    upDownBand8Gain,
                    upDownBand9Gain
                });
            // Cut
            _bandCutList.AddRange(new Control[]
                {
                    comboBoxBand1Cut,
                    comboBoxBand2Cut,
                    comboBoxBand3Cut,
                    comboBoxBand4Cut,
                    comboBoxBand5Cut,
                    comboBoxBand6Cut,
                    comboBoxBand7Cut,
                    comboBoxBand8Cut,
                    comboBoxBand9Cut
                });
            // Bypass
            _bandBypassList.AddRange(new Control[]
                {
                    buttonband1Bypass,
                    buttonband2Bypass,
                    buttonband3Bypass,
                    buttonband4Bypass,
                    buttonband5Bypass,
                    buttonband6Bypass,
                    buttonband7Bypass,
                    buttonband8Bypass,
                    buttonband9Bypass,
                });
        }

        public ParametricEQForm(ParametricEQ ownerNode)
            : base(ownerNode)
        {
            // Creates the controls before anything below touches them.
            InitializeComponent();
            // Builds the per-band lists. The frequency-step loop below iterates one of them.
            InitBandControlList();

            // Overrides the designer's plot settings with the class fields, so changing DISP_Y_MIN
            // or PLOT_NUMBER needs no edit to the designer code.
            dataPlotter.YRangeStart = DISP_Y_MIN;
            dataPlotter.PlotNumber = PLOT_NUMBER;

            this.InitializeGUIComponents();
            // Hides the unused band rows before the first draw.
            this.InitTypeControls();

            // ITEM - Register Losen EQ Point Handlers
			dataPlotter.BandPointChange += new style.net.lib.ParametricEQPlotter.BandPointChangeEventHandler(this.OnBandPointChange);
            // ITEM - Register Freq Sort Handlers
            buttonSort.Click +=new EventHandler(SortClick);

            // ITEM - Init QBW
			if ((bool)Node[ParametricEQ.PROP_QBW])
            {
                // Shows the header label in the mode the node already holds. After this,
                // ChangedQBW keeps it in step.
                labelQBW.Text = "BW";
            }

            // ITEM - Init Freq Step
            foreach (NumericUpDown freqUpDown in _bandFreqList)
            {
                // Sets each frequency box's arrow step to match its current value, for example
                // 1000 Hz gives a step of 20.
                UpdateFreqStep(freqUpDown);
            }

            // ITEM - Snapshot & Settings
            comboBoxSnapshots.DropDownStyle = ComboBoxStyle.DropDown;
            // Fills the list before the handler is attached, so adding the items does not trigger
            // a snapshot recall.
            comboBoxSnapshots.Items.AddRange(Node.GetSnapshotNames());
            comboBoxSnapshots.SelectedIndexChanged += new EventHandler(this.SnapshotSelectedItemChanged);
            buttonStore.Click += new EventHandler(this.SnapshotStoreClick);
            buttonDelete.Click += new EventHandler(this.SnapshotDeleteClick);
            buttonLoad.Click += new EventHandler(this.LoadSettingsClick);
            buttonSave.Click += new EventHandler(this.SaveSettingsClick);

            // ITEM - Init Graph Panel
            this.UpdateGraph();
            // Set after the snapshot list is built. Because the field is static, opening another
            // form resets the shared counter from that form's node.
            _snapshotNameMaxIndexForDefault = Node.GetSnapshotNextIndex();

            // For debug
            if (IDEForm.Instance.IsDebugMode)
            {
                // Only in debug mode does the dump button become visible and large enough to read.
                DumpGraphData.Visible = true;
                DumpGraphData.Size = new Size(120, 22);
            }

            return;
        }

        /// <summary>
        /// Shows 3, 5, 7 or 9 band rows. TypeNumber 0 keeps bands 1 to 3, 1 keeps bands 1 to 5, 2
        /// keeps bands 1 to 7, and any other value leaves all nine visible. SortClick uses the same
        /// tiers.
        /// </summary>
        private void InitTypeControls()
        {
            switch (Node.TypeNumber)
            {
                case 0:
                    panelGroupBand4.Visible = false;
                    panelGroupBand5.Visible = false;
                    panelGroupBand6.Visible = false;
                    panelGroupBand7.Visible = false;
                    panelGroupBand8.Visible = false;
                    panelGroupBand9.Visible = false;
                    break;
                case 1:
                    panelGroupBand6.Visible = false;
                    panelGroupBand7.Visible = false;
                    panelGroupBand8.Visible = false;
                    panelGroupBand9.Visible = false;
                    break;
                case 2:
                    panelGroupBand8.Visible = false;
                    panelGroupBand9.Visible = false;
                    break;
            }
            return;
        }

        /// <summary>
        /// Wraps the base handling of a control edit. When the sender is the Q/BW toggle (Tag
        /// "QBW"), the graph and the property panel are locked before the base call and unlocked
        /// after it. The property changes caused by the switch therefore produce a single redraw,
        /// which SetGraphLock(false) performs.
        /// </summary>
        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            // Starts a new round of FirstPEQ flagging for the property changes this edit causes.
            _firstPEQ = null;
            bool changeQBWMode = false;
            Control ctrl = sender as Control;
            if (ctrl != null && ctrl.Tag != null && (string)ctrl.Tag == "QBW")
            {
                // ITEM - Stop graph update
                changeQBWMode = true;
                this.SetGraphLock(true);
                IDEForm.Instance.PropertyPanel.SetPanelLock(this.OwnerNode, true);
            }

            // Pushes the control value into the node, which may call OnPropertyChanged while the
            // lock is still set.
            base.OnControlValueChanged(sender, args);

            if (_bandFreqList.Contains(sender))
            {
                // Runs after the base call, so the step is chosen from the value just entered. For
                // example, typing 250 switches the step to 5.
                UpdateFreqStep(sender as NumericUpDown);
            }

            if (changeQBWMode)
            {
                // ITEM - Start graph update
                this.SetGraphLock(false);
                IDEForm.Instance.PropertyPanel.SetPanelLock(this.OwnerNode, false);
            }
        }

        /// <summary>
        /// Reacts only to property changes on this form's own node, and ignores events that lack an
        /// owner or a property. Tags the changed ParametricEQ as the first or a later one (see
        /// _firstPEQ), updates the Q/BW label on a mode change, and then redraws. The redraw is
        /// skipped while the graph is locked.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyChanged(sender, args);

            if (args == null || args.OwnerObject == null)
            {
                return;
            }

            if (args.OwnerObject != this.OwnerNode || args.Property == null)
            {
                return;
            }

            ParametricEQ peq = (ParametricEQ)args.Property.OwnerObject;

            // Also true when the same node changes again, so repeated edits on one node keep it
            // flagged first.
            if (_firstPEQ == null || peq.Equals(_firstPEQ))
            {
                _firstPEQ = peq;
                peq.FirstPEQ = true;
            }
            else
            {
                peq.FirstPEQ = false;
            }

            if (args.Property.Name == ParametricEQ.PROP_QBW)
            {
                ChangedQBW((bool)args.Property.GetValue());
            }

            UpdateGraph();
            return;
        }

        /// <summary>
        /// Chooses the arrow-key step from the current frequency, coarser as the value rises: 20 to
        /// 99 Hz gives 1, 150 Hz gives 2, 700 Hz gives 10, 3000 Hz gives 50, and 20000 Hz gives
        /// 200. A value above 20000 leaves the step unchanged, but the control's Maximum does not
        /// allow one. A null argument does nothing.
        /// </summary>
        private void UpdateFreqStep(NumericUpDown upDown)
        {
            if (upDown == null)
            {
                return;
            }

            // Goes through double so that the range checks below can compare with plain numeric
            // literals.
            double freq = double.Parse(upDown.Value.ToString());
            if(freq<100)
            {
                upDown.Increment=new Decimal(1);
            }
            else if (freq < 200 && freq >= 100)
            {
                upDown.Increment = new Decimal(2);
            }
            else if (freq < 500 && freq >= 200)
            {
                upDown.Increment = new Decimal(5);
            }
            else if (freq < 1000 && freq >= 500)
            {
                upDown.Increment = new Decimal(10);
            }
            else if (freq < 2000 && freq >= 1000)
            {
                upDown.Increment = new Decimal(20);
            }
            else if (freq < 5000 && freq >= 2000)
            {
                upDown.Increment = new Decimal(50);
            }
            else if (freq < 10000 && freq >= 5000)
            {
                upDown.Increment = new Decimal(100);
            }
            else if (freq <= 20000 && freq >= 10000)
            {
                upDown.Increment = new Decimal(200);
            }
        }

        /// <summary>
        /// Only relabels the shared Q/BW column header. True means bandwidth mode.
        /// </summary>
        private void ChangedQBW(bool QtoBW)
        {
            if (QtoBW)
            {
                labelQBW.Text = "BW";
            }
            else
            {
                labelQBW.Text = "Q";
            }
        }

        /// <summary>
        /// Recalls the chosen snapshot into the node. SelectedItem is null when nothing in the list
        /// is selected, so text typed into the box alone does not trigger a recall.
        /// </summary>
        private void SnapshotSelectedItemChanged(object sender, EventArgs args)
        {
            string itemName = comboBoxSnapshots.SelectedItem as string;

            if (itemName == null)
            {
                return;
            }

            try
            {
                // Stops the redraws that each recalled property would otherwise cause. The finally
                // block clears the flag and draws once, even if the recall throws.
                _lockedGraphUpdate = true;
                Node.RecallSnapshot(itemName);
            }
            finally
            {
                _lockedGraphUpdate = false;
                UpdateGraph();
            }
        }

        /// <summary>
        /// Locking only sets the flag. Unlocking also redraws, because changes made while locked
        /// were never drawn.
        /// </summary>
        private void SetGraphLock(bool lockGraph)
        {
            if (lockGraph == true)
            {
                _lockedGraphUpdate = true;
            }
            else
            {
                _lockedGraphUpdate = false;
                UpdateGraph();
            }
        }

        /// <summary>
        /// Stores the node's current settings under the name typed in the box. If that name is
        /// empty or already in the list, it generates "Snapshot N" from the shared counter and
        /// keeps incrementing until the name is unique. For example, with the counter at 3 and
        /// "Snapshot 3" already present, it stores "Snapshot 4" and leaves the counter at 5.
        /// </summary>
        private void SnapshotStoreClick(object sender, EventArgs args)
        {
            string itemName = comboBoxSnapshots.Text;

            comboBoxSnapshots.BeginUpdate();

            if (comboBoxSnapshots.Items.Contains(itemName) || itemName.Length < 1)
            {
                do
                {
                    itemName = "Snapshot " + _snapshotNameMaxIndexForDefault++;
                }
                while (comboBoxSnapshots.Items.Contains(itemName));
            }

            Node.StoreSnapshot(itemName);

            comboBoxSnapshots.Items.Add(itemName);
            // Setting SelectedIndex raises SelectedIndexChanged. SnapshotSelectedItemChanged
            // therefore recalls the snapshot just stored and redraws the graph.
            comboBoxSnapshots.SelectedIndex = comboBoxSnapshots.Items.Count - 1;
            comboBoxSnapshots.EndUpdate();
        }

        private void SnapshotDeleteClick(object sender, EventArgs args)
        {
            string itemName = comboBoxSnapshots.SelectedItem as string;

            // "Default Setting" can never be deleted. Pressing Delete with nothing selected also
            // does nothing.
            if (itemName == null || itemName == "Default Setting")
            {
                return;
            }

            Node.DeleteSnapshot(itemName);

            comboBoxSnapshots.BeginUpdate();
            comboBoxSnapshots.Items.Remove(itemName);
            comboBoxSnapshots.EndUpdate();
        }

        /// <summary>
        /// Clears only the editable text. The stored snapshots and the list items stay as they are.
        /// </summary>
        public void BlankSnapshotName()
        {
            comboBoxSnapshots.Text = "";
        }

        /// <summary>
        /// Asks for a .peq file and applies it to the node through the shared settings object.
        /// Errors are shown to the user and logged. The graph is unlocked and redrawn in every
        /// case, including cancel-free failures.
        /// </summary>
        private void LoadSettingsClick(Object sender, EventArgs e)
        {
            OpenFileDialog oDialog = new OpenFileDialog();
            string fileName = "";

            oDialog.RestoreDirectory = true;
            oDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            oDialog.Filter = "SettingFiles (*.peq)|*.peq";

            if (oDialog.ShowDialog(IDEForm.Instance) != DialogResult.OK)
            {
                return;
            }

            fileName = oDialog.FileName;

            try
            {
                // Deserialize the settings
                XmlDocument xDoc = new XmlDocument();
                // With external resolution turned off, this load is a plain XML check: a file that
                // is not well-formed throws here, before any settings are applied.
                xDoc.XmlResolver = null;
                xDoc.Load(fileName);
                // Set after the XML check, so it covers only the bulk property changes made by
                // LoadFromFile. The finally block clears it in either case.
                _lockedGraphUpdate = true;
                Util.FileSerializableHelper.LoadFromFile(Node.MakeSharedPeqSettings(), null, oDialog.Filter, "LoadSettingsError", "Load Settings", fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(IDEForm.Instance, ex.Message, "Load Settings");
                ApplicationLog.Error(ex);
            }
            finally
            {
                // unlock the Graph panel
                _lockedGraphUpdate = false;
                UpdateGraph();
            }
        }

        /// <summary>
        /// Writes the node's shared settings to the chosen .peq file. Cancelling the dialog does
        /// nothing, and a write error is shown to the user and logged.
        /// </summary>
        private void SaveSettingsClick(Object sender, EventArgs e)
        {
            SaveFileDialog sDialog = new SaveFileDialog();
            XmlTextWriter xtw = null;

            sDialog.RestoreDirectory = true;
            sDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sDialog.Filter = "SettingFiles (*.peq)|*.peq";

            if (sDialog.ShowDialog(IDEForm.Instance) != DialogResult.OK)
            {
                return;
            }

            string fileName = sDialog.FileName;

            try
            {
                Util.FileSerializableHelper.WriteSettings(Node.MakeSharedPeqSettings(), fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(IDEForm.Instance, ex.Message, "Save Settings");
                if (xtw != null)
                    xtw.Close();
                ApplicationLog.Error(ex);
            }
        }

        /// <summary>
        /// The owner node typed as ParametricEQ. It is null if the owner is of another type.
        /// </summary>
        public ParametricEQ Node
        {
            get { return this.OwnerNode as ParametricEQ; }
        }

        /// <summary>
        /// Update the graph by calculated datas
        /// </summary>
        public void UpdateGraph()
        {
            // Set during snapshot recall, file load and Q/BW switches. In those cases the caller
            // redraws after clearing the flag.
            if (_lockedGraphUpdate == true)
            {
                return;
            }

            // Matches the plotter's X range and the Min and Max of the frequency boxes.
            float startFreq = 20;
			float endFreq = 20000;
            
            // This value must be consistent with the PlotNumber setted to dataPloter Panel.
            int numberOfPoints = PLOT_NUMBER;
            // Asks GenerateFreqs for log-spaced frequencies, which suits the plotter's XLogBase of
            // 10.
            bool logScale = true;
            bool inputVoltages = false;
            double[] freqDataArray = new double[numberOfPoints];

            ParametricEQ.GenerateFreqs(startFreq, endFreq, logScale, numberOfPoints, freqDataArray);
            // Passing false draws to the plotter, so the null levels array is never read.
            UpdateGraph(freqDataArray, null, inputVoltages);
        }

        /// <summary>
        /// Update the graph by calculated datas
        /// </summary>
        /// <param name="freqs">The frequencies which DSP component will generate the levels. </param>
        /// <param name="levels">The levels will be generated by the DSP component. </param>
        /// <param name="generateDataOnly">
        /// If true, then this method calculates only, else - This method recalculates and 
        /// also update the property panel.
        /// </param>
        public void UpdateGraph(double[] freqs, double[] levels, bool generateDataOnly)
        {
            // Sums the dB curves of all bands that are not bypassed over the given frequencies.
            // Cascaded filters multiply their magnitudes, so their dB values add. With
            // generateDataOnly true, the sum is copied into levels, which must be non-null and no
            // longer than freqs. Otherwise the sum, the band markers and index-based X values go
            // to the plotter.
            int numberOfPoints = freqs.Length;
            // levels can be null when generateDataOnly is false.
            double[] sumlevels = new double[numberOfPoints];
            double[] xdata = new double[numberOfPoints];
            
            // Reset
            for (int i = 0; i < numberOfPoints; i++)
            {
                // The plotter receives point indices 0 to n-1 as X, not Hz. Point i lines up with
                // freqs[i] only because both use the same count.
                xdata[i] = i;
                sumlevels[i] = 0;
            }

            // One marker entry per band. A bypassed band leaves its entry at its default value.
            ParametricEQPlotter.ParamEQData[] bandData = new ParametricEQPlotter.ParamEQData[Node.BandCount];
            for (int bandIdx = 1; bandIdx <= Node.BandCount; bandIdx++)
            {
                // A bypassed band adds nothing to the sum, so with all bands bypassed the curve is
                // flat at 0 dB.
                if ((bool)Node[ParametricEQ.PROP_BYPASS + bandIdx] == false)
                {
                    ParametricEQ.BandType bandType = 
                        (ParametricEQ.BandType)Node[ParametricEQ.PROP_TYPE + bandIdx];
                    // The values go through ToString and Parse, so they come out as doubles
                    // whatever numeric type the node stores.
                    double freq = 
                        double.Parse(Node[ParametricEQ.PROP_FREQ + bandIdx].ToString());
                    double q = 
                        double.Parse(Node[ParametricEQ.PROP_QW + bandIdx].ToString());
                    double gain = 
                        double.Parse(Node[ParametricEQ.PROP_GAIN + bandIdx].ToString());
                    ParametricEQ.CutType cutType = 
                        (ParametricEQ.CutType)Node[ParametricEQ.PROP_CUT + bandIdx];
                    // Q is passed as read from PROP_QW. CalculateGraph turns it into the filter's
                    // effective Q.
                    double[] gainLevel = CalculateGraph(bandIdx, bandType, freq, q, gain, cutType, freqs);
                    for (int j = 0; j < numberOfPoints; j++)
                    {
                        sumlevels[j] += gainLevel[j];
                    }
                    if (generateDataOnly == false)
                    {
                        bandData[bandIdx-1].freq = freq;
                        bandData[bandIdx-1].gain = gain;
                        bandData[bandIdx - 1].bandtype = (int)bandType;
                    }
                }
            }

            if (generateDataOnly == true)
            {
                // Copies levels.Length points. A levels array longer than freqs would run past the
                // end of sumlevels.
                for (int i = 0; i < levels.Length; i++)
                {
                    levels[i] = sumlevels[i];
                }
            }
            else
            {
                this.dataPlotter.XData = xdata;
                this.dataPlotter.YData = sumlevels;
				// The markers let the plotter draw a draggable point per band. Dragging one comes
				// back through OnBandPointChange.
				this.dataPlotter.SetBandsData(bandData);
                this.dataPlotter.Refresh();
            }
        }

        /// <summary>
        /// Calculate the calculated_graph data that will DSP component generate
        /// </summary>
        private double[] CalculateGraph(
            int bandIdx,
            ParametricEQ.BandType bandType,
            double bandFreq,
            double bandQ,
            double bandGain,
            ParametricEQ.CutType bandCut,
            double[] freqs)
        {
            // Returns the magnitude response in dB of one band's biquad, evaluated at each
            // frequency in freqs for a sample rate of 48000 Hz. The coefficients come from
            // bilinear-transform prewarping of the band parameters.
            int numberOfPoints = freqs.Length;
            double[] gainLevel = new double[numberOfPoints];

            double fs = 48000;

            // Intermediate values for the band filter coefficients
            double T1 = 0, T2 = 0, T3 = 0, T4 = 0, K = 0, V0 = 0;
            double gammaInv = 0;
            double omega0 = 0, sinW0 = 0, cosW0 = 0, alpha = 0, shelfFactor = 0;

            switch (bandType)
            {
                case ParametricEQ.BandType.PEQ:
                case ParametricEQ.BandType.HighShelf:
                case ParametricEQ.BandType.LowShelf:
                case ParametricEQ.BandType.Notch:
                    // Converts Q into an effective Q after prewarping. The lower band edge is
                    // f·(sqrt(1/Q²+4) − 1/Q)/2, and K is the matching upper edge in the tan
                    // domain. Example: f = 1000 and Q = 1 give a lower edge of 618 Hz, T1 ≈
                    // 0.06554, T2 ≈ 0.04047, K ≈ 0.1061, and gammaInv ≈ 0.999.
                    T1 = Math.Tan(Math.PI * bandFreq / fs);
                    T2 = Math.Tan(Math.PI * 0.5 * bandFreq / fs * (Math.Sqrt((1.0 / bandQ / bandQ) + 4) - 1.0 / bandQ));
                    K = (T1 * T1) / T2;
                    gammaInv = T1 / (K - T2);
                    T3 = Math.Tan(Math.PI * bandFreq / fs);
                    // V0 is 10^(gain/40), the square root of the linear gain. At the centre
                    // frequency the peaking filter reaches V0², so a gain of 6 gives V0 ≈ 1.413
                    // and a peak of 6 dB.
                    V0 = Math.Pow(10.0, 0.025 * bandGain);
                    omega0 = 2 * Math.PI * bandFreq / fs;
                    sinW0 = Math.Sin(omega0);
                    cosW0 = Math.Cos(omega0);
                    alpha = sinW0 / (2 * gammaInv);
                    // This simplifies to sqrt(2·V0). The shelf filters use it in place of an alpha
                    // term, so their slope does not depend on Q.
                    shelfFactor = Math.Sqrt(V0 * V0 + 1 - (V0 - 1) * (V0 - 1));
                    break;
                case ParametricEQ.BandType.LowPass:
                case ParametricEQ.BandType.HighPass:
                    // Prewarped cutoff for the pass filters. With the first-order forms below, the
                    // response at bandFreq is −3.01 dB.
                    T4 = Math.Tan(Math.PI * bandFreq / fs);
                    break;
            }

            // a1, a2 and a3 are the denominator terms for z⁰, z⁻¹ and z⁻², and b0, b1 and b2 are
            // the numerator terms. Note that the leading denominator term is named a1.
            double a1 = 0, a2 = 0, a3 = 0, b0 = 0, b1 = 0, b2 = 0;
            switch (bandType)
            {
                case ParametricEQ.BandType.PEQ:
                    // Dividing by V0 in the denominator and multiplying by V0 in the numerator
                    // gives a cut for a negative gain and a boost for a positive one, with the
                    // same bandwidth either way.
                    a1 = 1 + alpha / V0;
                    a2 = -2 * cosW0;
                    a3 = 1 - alpha / V0;
                    b0 = 1 + alpha * V0;
                    b1 = a2;
                    b2 = 1 - alpha * V0;
                    break;
                case ParametricEQ.BandType.HighShelf:
                    a1 = V0 + 1 - (V0 - 1) * cosW0 + shelfFactor * sinW0;
                    a2 = 2 * (V0 - 1 - (V0 + 1) * cosW0);
                    a3 = V0 + 1 - (V0 - 1) * cosW0 - shelfFactor * sinW0;
                    b0 = V0 * (V0 + 1 + (V0 - 1) * cosW0 + shelfFactor * sinW0);
                    b1 = -2 * V0 * (V0 - 1 + (V0 + 1) * cosW0);
                    b2 = V0 * (V0 + 1 + (V0 - 1) * cosW0 - shelfFactor * sinW0);
                    break;
                case ParametricEQ.BandType.LowShelf:
                    a1 = V0 + 1 + (V0 - 1) * cosW0 + shelfFactor * sinW0;
                    a2 = -2 * (V0 - 1 + (V0 + 1) * cosW0);
                    a3 = V0 + 1 + (V0 - 1) * cosW0 - shelfFactor * sinW0;
                    b0 = V0 * (V0 + 1 - (V0 - 1) * cosW0 + shelfFactor * sinW0);
                    b1 = 2 * V0 * (V0 - 1 - (V0 + 1) * cosW0);
                    b2 = V0 * (V0 + 1 - (V0 - 1) * cosW0 - shelfFactor * sinW0);
                    break;

                case ParametricEQ.BandType.Notch:
                    // The numerator has its zeros on the unit circle at the centre frequency, so
                    // the response there is a deep notch whatever the gain.
                    a1 = 1 + alpha;
                    a2 = -2 * cosW0;
                    a3 = 1 - alpha;
                    b0 = 1;
                    b1 = -2 * cosW0;
                    b2 = 1;
                    break;

                case ParametricEQ.BandType.LowPass:
                    switch (bandCut)
                    {
                        case ParametricEQ.CutType._6dBOct:
                            a1 = 1 + T4;
                            a2 = T4 - 1;
                            b0 = T4;
                            b1 = T4;
                            break;
                        case ParametricEQ.CutType._12dBOct:
                            // A second-order Butterworth low-pass. The √2 damping gives −3 dB at
                            // the cutoff with no peaking.
                            a1 = 1 + Math.Sqrt(2) * T4 + T4 * T4;
                            a2 = 2 * T4 * T4 - 2;
                            a3 = 1 - Math.Sqrt(2) * T4 + T4 * T4;
                            b0 = T4 * T4;
                            b1 = 2 * T4 * T4;
                            b2 = T4 * T4;
                            break;
                    }
                    break;

                case ParametricEQ.BandType.HighPass:
                    switch (bandCut)
                    {
                        case ParametricEQ.CutType._6dBOct:
                            a1 = 1 + T4;
                            a2 = T4 - 1;
                            // Numerator 1 − z⁻¹, which puts a zero at DC. The denominator is the
                            // same as the 6 dB low-pass.
                            b0 = 1;
                            b1 = -1;
                            break;
                        case ParametricEQ.CutType._12dBOct:
                            a1 = 1 + Math.Sqrt(2) * T4 + T4 * T4;
                            a2 = 2 * T4 * T4 - 2;
                            a3 = 1 - Math.Sqrt(2) * T4 + T4 * T4;
                            b0 = 1;
                            b1 = -2;
                            b2 = 1;
                            break;
                    }
                    break;

            }

            for (int i = 0; i < numberOfPoints; i++)
            {
                // Evaluates the numerator and denominator at e^{jω}, where ω = 2π·f/48000. The
                // signs of the imaginary parts do not matter, because only magnitudes are used.
                double omega = 2 * Math.PI * freqs[i] / fs;
                double Ck = Math.Cos(omega);
                double C2k = Math.Cos(2 * omega);
                double Sk = Math.Sin(omega);
                double S2k = Math.Sin(2 * omega);

                double Ldr_real = 0;
                double Ldr_imag = 0;
                double Ln_real = 0;
                double Ln_imag = 0;


                // The first-order cuts use only the first two terms. Their a3 and b2 are zero in
                // any case.
                if ((bandType == ParametricEQ.BandType.LowPass && bandCut == ParametricEQ.CutType._6dBOct) ||
                    (bandType == ParametricEQ.BandType.HighPass && bandCut == ParametricEQ.CutType._6dBOct))
                {
                    Ldr_real = (a1 + a2 * Ck);
                    Ldr_imag = (a2 * Sk);
                    Ln_real = (b0 + b1 * Ck);
                    Ln_imag = (b1 * Sk);
                }
                else
                {
                    Ldr_real = (a1 + a2 * Ck + a3 * C2k);
                    Ldr_imag = (a2 * Sk + a3 * S2k);
                    Ln_real = (b0 + b1 * Ck + b2 * C2k);
                    Ln_imag = (b1 * Sk + b2 * S2k);
                }

                double DrAbs = Math.Sqrt(Ldr_real * Ldr_real + Ldr_imag * Ldr_imag);
                double NAbs = Math.Sqrt(Ln_real * Ln_real + Ln_imag * Ln_imag);

                // The ratio of magnitudes in dB. For example, the 6 dB/oct low-pass at its cutoff
                // gives 20·log10(1/√2) ≈ −3.01.
                gainLevel[i] = 20 * Math.Log10(NAbs / DrAbs);
            }

            return gainLevel;
        }

        /// <summary>
        /// Called when a handle is dragged on the plot. The id is zero-based, so id 0 writes to
        /// band 1. Only frequency and gain change. Type, Q and bypass stay as they were.
        /// </summary>
        private void OnBandPointChange(int id, style.net.lib.ParametricEQPlotter.ParamEQData data)
        {    
            Node[ParametricEQ.PROP_FREQ + (id + 1)] = data.freq;
            Node[ParametricEQ.PROP_GAIN + (id + 1)] = data.gain;
        }

        /// <summary>
        /// Reorders only the visible band rows on screen with the PanelSorter.Freq comparer, then
        /// renumbers their labels 1 to n. It writes nothing to the node, so each row still edits
        /// the same band it edited before.
        /// </summary>
        private void SortClick(Object sender, EventArgs args)
        {
            Point panel1Point = new Point(428, 50);
            Size panelSize = new Size(0, 24);
            ArrayList arr = new ArrayList();

            arr.Add(panelGroupBand1);
            arr.Add(panelGroupBand2);
            arr.Add(panelGroupBand3);
            // These tiers match InitTypeControls, so hidden rows are never moved or renumbered.
            if (Node.TypeNumber > 0)
            {
                arr.Add(panelGroupBand4);
                arr.Add(panelGroupBand5);
            }
            if (Node.TypeNumber > 1)
            {
                arr.Add(panelGroupBand6);
                arr.Add(panelGroupBand7);
            }
            if (Node.TypeNumber > 2)
            {
                arr.Add(panelGroupBand8);
                arr.Add(panelGroupBand9);
            }

            arr.Sort(PanelSorter.Freq);
            // Restacks from the designer's first-row position at the 24 px row height. For
            // example, the third sorted panel lands at y = 98.
            Point newPlace = panel1Point;
            for (int i = 1; i <= arr.Count; i++)
            {
                Panel pn = arr[i - 1] as Panel;
                Label lbl = PanelSorter.FindLabelControl(
                    new ArrayList(pn.Controls).ToArray(typeof(Control)) as Control[])
                    as Label;
                lbl.Text = i.ToString();
                pn.Location = newPlace;
                newPlace.Y += panelSize.Height;
            }
        }

        private void DumpGraphData_Click(object sender, EventArgs e)
        {
            // The flag is fixed to false, so the node's DumpCalculatedData runs and is passed this
            // form.
            bool useJavaScriptData = false;
            if (useJavaScriptData)
            {
                ParametricEQ.DumpGraphData(dataPlotter.YData);
            }
            else
            {
                Node.DumpCalculatedData(this);
            }
        }
    }
}
