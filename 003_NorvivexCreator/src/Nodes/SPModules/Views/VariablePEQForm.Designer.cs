namespace Norvivex.Creator.Nodes.SPModules.Views
{
	partial class VariablePEQForm
	{
		private void InitializeComponent()
		{
			labelQBW = new System.Windows.Forms.Label();
			upDownBand9Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand8Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand7Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand6Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand5Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand4Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand3Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand2Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand1Gain = new System.Windows.Forms.NumericUpDown();
			upDownBand9QW = new System.Windows.Forms.NumericUpDown();
			upDownBand8QW = new System.Windows.Forms.NumericUpDown();
			upDownBand7QW = new System.Windows.Forms.NumericUpDown();
			upDownBand6QW = new System.Windows.Forms.NumericUpDown();
			upDownBand5QW = new System.Windows.Forms.NumericUpDown();
			upDownBand4QW = new System.Windows.Forms.NumericUpDown();
			upDownBand3QW = new System.Windows.Forms.NumericUpDown();
			upDownBand2QW = new System.Windows.Forms.NumericUpDown();
			upDownBand1QW = new System.Windows.Forms.NumericUpDown();
			upDownBand9Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand8Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand7Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand6Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand5Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand4Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand3Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand2Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand1Freq = new System.Windows.Forms.NumericUpDown();
			comboBoxBand9Type = new System.Windows.Forms.ComboBox();
			labelCounter9 = new System.Windows.Forms.Label();
			labelCounter1 = new System.Windows.Forms.Label();
			labelType = new System.Windows.Forms.Label();
			comboBoxSnapshots = new System.Windows.Forms.ComboBox();
			comboBoxBand1Type = new System.Windows.Forms.ComboBox();
			comboBoxBand2Type = new System.Windows.Forms.ComboBox();
			comboBoxBand3Type = new System.Windows.Forms.ComboBox();
			comboBoxBand4Type = new System.Windows.Forms.ComboBox();
			comboBoxBand5Type = new System.Windows.Forms.ComboBox();
			comboBoxBand7Type = new System.Windows.Forms.ComboBox();
			comboBoxBand8Type = new System.Windows.Forms.ComboBox();
			comboBoxBand6Type = new System.Windows.Forms.ComboBox();
			labelFreq = new System.Windows.Forms.Label();
			labelGain = new System.Windows.Forms.Label();
			labelBypass = new System.Windows.Forms.Label();
			labelCounter2 = new System.Windows.Forms.Label();
			labelCounter3 = new System.Windows.Forms.Label();
			labelCounter4 = new System.Windows.Forms.Label();
			labelCounter5 = new System.Windows.Forms.Label();
			labelCounter6 = new System.Windows.Forms.Label();
			labelCounter7 = new System.Windows.Forms.Label();
			labelCounter8 = new System.Windows.Forms.Label();
			comboBoxBand9Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand8Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand7Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand6Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand5Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand4Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand3Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand2Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand1Cut = new System.Windows.Forms.ComboBox();
			panelGroupBand1 = new System.Windows.Forms.Panel();
			buttonband1Bypass = new System.Windows.Forms.Button();
			upDownBand1BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand4 = new System.Windows.Forms.Panel();
			buttonband4Bypass = new System.Windows.Forms.Button();
			upDownBand4BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand6 = new System.Windows.Forms.Panel();
			buttonband6Bypass = new System.Windows.Forms.Button();
			upDownBand6BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand8 = new System.Windows.Forms.Panel();
			buttonband8Bypass = new System.Windows.Forms.Button();
			upDownBand8BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand2 = new System.Windows.Forms.Panel();
			buttonband2Bypass = new System.Windows.Forms.Button();
			upDownBand2BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand3 = new System.Windows.Forms.Panel();
			buttonband3Bypass = new System.Windows.Forms.Button();
			upDownBand3BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand5 = new System.Windows.Forms.Panel();
			buttonband5Bypass = new System.Windows.Forms.Button();
			upDownBand5BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand7 = new System.Windows.Forms.Panel();
			buttonband7Bypass = new System.Windows.Forms.Button();
			upDownBand7BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand9 = new System.Windows.Forms.Panel();
			buttonband9Bypass = new System.Windows.Forms.Button();
			upDownBand9BW = new System.Windows.Forms.NumericUpDown();
			dataPlotter = new style.net.lib.ParametricEQPlotter();
			panel1 = new System.Windows.Forms.Panel();
			DumpGraphData = new System.Windows.Forms.Button();
			buttonAddFilter = new System.Windows.Forms.Button();
			buttonDeleteFilter = new System.Windows.Forms.Button();
			buttonLoad = new System.Windows.Forms.Button();
			buttonSave = new System.Windows.Forms.Button();
			buttonDelete = new System.Windows.Forms.Button();
			buttonStore = new System.Windows.Forms.Button();
			buttonBypassAll = new System.Windows.Forms.Button();
			buttonSort = new System.Windows.Forms.Button();
			buttonQBW = new System.Windows.Forms.Button();
			panelGroup = new System.Windows.Forms.Panel();
			panelGroupBand16 = new System.Windows.Forms.Panel();
			upDownBand16QW = new System.Windows.Forms.NumericUpDown();
			buttonband16Bypass = new System.Windows.Forms.Button();
			upDownBand16Gain = new System.Windows.Forms.NumericUpDown();
			comboBoxBand16Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand16Type = new System.Windows.Forms.ComboBox();
			labelCounter16 = new System.Windows.Forms.Label();
			upDownBand16Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand16BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand15 = new System.Windows.Forms.Panel();
			upDownBand15QW = new System.Windows.Forms.NumericUpDown();
			buttonband15Bypass = new System.Windows.Forms.Button();
			upDownBand15Gain = new System.Windows.Forms.NumericUpDown();
			comboBoxBand15Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand15Type = new System.Windows.Forms.ComboBox();
			labelCounter15 = new System.Windows.Forms.Label();
			upDownBand15Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand15BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand14 = new System.Windows.Forms.Panel();
			upDownBand14QW = new System.Windows.Forms.NumericUpDown();
			buttonband14Bypass = new System.Windows.Forms.Button();
			upDownBand14Gain = new System.Windows.Forms.NumericUpDown();
			comboBoxBand14Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand14Type = new System.Windows.Forms.ComboBox();
			labelCounter14 = new System.Windows.Forms.Label();
			upDownBand14Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand14BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand13 = new System.Windows.Forms.Panel();
			upDownBand13QW = new System.Windows.Forms.NumericUpDown();
			buttonband13Bypass = new System.Windows.Forms.Button();
			upDownBand13Gain = new System.Windows.Forms.NumericUpDown();
			comboBoxBand13Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand13Type = new System.Windows.Forms.ComboBox();
			labelCounter13 = new System.Windows.Forms.Label();
			upDownBand13Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand13BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand12 = new System.Windows.Forms.Panel();
			upDownBand12QW = new System.Windows.Forms.NumericUpDown();
			buttonband12Bypass = new System.Windows.Forms.Button();
			upDownBand12Gain = new System.Windows.Forms.NumericUpDown();
			comboBoxBand12Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand12Type = new System.Windows.Forms.ComboBox();
			labelCounter12 = new System.Windows.Forms.Label();
			upDownBand12Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand12BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand11 = new System.Windows.Forms.Panel();
			upDownBand11QW = new System.Windows.Forms.NumericUpDown();
			buttonband11Bypass = new System.Windows.Forms.Button();
			upDownBand11Gain = new System.Windows.Forms.NumericUpDown();
			comboBoxBand11Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand11Type = new System.Windows.Forms.ComboBox();
			labelCounter11 = new System.Windows.Forms.Label();
			upDownBand11Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand11BW = new System.Windows.Forms.NumericUpDown();
			panelGroupBand10 = new System.Windows.Forms.Panel();
			upDownBand10QW = new System.Windows.Forms.NumericUpDown();
			buttonband10Bypass = new System.Windows.Forms.Button();
			upDownBand10Gain = new System.Windows.Forms.NumericUpDown();
			comboBoxBand10Cut = new System.Windows.Forms.ComboBox();
			comboBoxBand10Type = new System.Windows.Forms.ComboBox();
			labelCounter10 = new System.Windows.Forms.Label();
			upDownBand10Freq = new System.Windows.Forms.NumericUpDown();
			upDownBand10BW = new System.Windows.Forms.NumericUpDown();
			panelHeader.SuspendLayout();
			panelBody.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand9Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand8Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand7Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand6Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand5Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand4Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand3Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand2Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand1Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand9QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand8QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand7QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand6QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand5QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand4QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand3QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand2QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand1QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand9Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand8Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand7Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand6Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand5Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand4Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand3Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand2Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand1Freq).BeginInit();
			panelGroupBand1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand1BW).BeginInit();
			panelGroupBand4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand4BW).BeginInit();
			panelGroupBand6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand6BW).BeginInit();
			panelGroupBand8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand8BW).BeginInit();
			panelGroupBand2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand2BW).BeginInit();
			panelGroupBand3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand3BW).BeginInit();
			panelGroupBand5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand5BW).BeginInit();
			panelGroupBand7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand7BW).BeginInit();
			panelGroupBand9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand9BW).BeginInit();
			panel1.SuspendLayout();
			panelGroup.SuspendLayout();
			panelGroupBand16.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand16QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand16Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand16Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand16BW).BeginInit();
			panelGroupBand15.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand15QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand15Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand15Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand15BW).BeginInit();
			panelGroupBand14.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand14QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand14Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand14Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand14BW).BeginInit();
			panelGroupBand13.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand13QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand13Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand13Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand13BW).BeginInit();
			panelGroupBand12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand12QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand12Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand12Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand12BW).BeginInit();
			panelGroupBand11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand11QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand11Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand11Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand11BW).BeginInit();
			panelGroupBand10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)upDownBand10QW).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand10Gain).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand10Freq).BeginInit();
			((System.ComponentModel.ISupportInitialize)upDownBand10BW).BeginInit();
			SuspendLayout();
			// 
			// panelBody
			// 
			panelBody.Controls.Add(panelGroup);
			panelBody.Controls.Add(buttonBypassAll);
			panelBody.Controls.Add(buttonSort);
			panelBody.Controls.Add(buttonQBW);
			panelBody.Controls.Add(buttonDelete);
			panelBody.Controls.Add(buttonStore);
			panelBody.Controls.Add(buttonSave);
			panelBody.Controls.Add(buttonLoad);
			panelBody.Controls.Add(buttonDeleteFilter);
			panelBody.Controls.Add(buttonAddFilter);
			panelBody.Controls.Add(DumpGraphData);
			panelBody.Controls.Add(panel1);
			panelBody.Controls.Add(labelQBW);
			panelBody.Controls.Add(labelType);
			panelBody.Controls.Add(labelFreq);
			panelBody.Controls.Add(labelGain);
			panelBody.Controls.Add(labelBypass);
			panelBody.Controls.Add(dataPlotter);
			// 
			// labelQBW
			// 
			labelQBW.BackColor = System.Drawing.Color.Transparent;
			labelQBW.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			labelQBW.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelQBW.Location = new System.Drawing.Point(596, 30);
			labelQBW.Name = "labelQBW";
			labelQBW.Size = new System.Drawing.Size(58, 16);
			labelQBW.TabIndex = 0;
			labelQBW.Text = "Q";
			labelQBW.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand9Gain
			// 
			upDownBand9Gain.DecimalPlaces = 1;
			upDownBand9Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand9Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand9Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand9Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand9Gain.Name = "upDownBand9Gain";
			upDownBand9Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand9Gain.TabIndex = 4;
			upDownBand9Gain.Tag = "gain9";
			upDownBand9Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand8Gain
			// 
			upDownBand8Gain.DecimalPlaces = 1;
			upDownBand8Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand8Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand8Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand8Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand8Gain.Name = "upDownBand8Gain";
			upDownBand8Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand8Gain.TabIndex = 4;
			upDownBand8Gain.Tag = "gain8";
			upDownBand8Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand7Gain
			// 
			upDownBand7Gain.DecimalPlaces = 1;
			upDownBand7Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand7Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand7Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand7Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand7Gain.Name = "upDownBand7Gain";
			upDownBand7Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand7Gain.TabIndex = 4;
			upDownBand7Gain.Tag = "gain7";
			upDownBand7Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand6Gain
			// 
			upDownBand6Gain.DecimalPlaces = 1;
			upDownBand6Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand6Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand6Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand6Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand6Gain.Name = "upDownBand6Gain";
			upDownBand6Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand6Gain.TabIndex = 4;
			upDownBand6Gain.Tag = "gain6";
			upDownBand6Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand5Gain
			// 
			upDownBand5Gain.DecimalPlaces = 1;
			upDownBand5Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand5Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand5Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand5Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand5Gain.Name = "upDownBand5Gain";
			upDownBand5Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand5Gain.TabIndex = 4;
			upDownBand5Gain.Tag = "gain5";
			upDownBand5Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand4Gain
			// 
			upDownBand4Gain.DecimalPlaces = 1;
			upDownBand4Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand4Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand4Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand4Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand4Gain.Name = "upDownBand4Gain";
			upDownBand4Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand4Gain.TabIndex = 4;
			upDownBand4Gain.Tag = "gain4";
			upDownBand4Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand3Gain
			// 
			upDownBand3Gain.DecimalPlaces = 1;
			upDownBand3Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand3Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand3Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand3Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand3Gain.Name = "upDownBand3Gain";
			upDownBand3Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand3Gain.TabIndex = 4;
			upDownBand3Gain.Tag = "gain3";
			upDownBand3Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand2Gain
			// 
			upDownBand2Gain.DecimalPlaces = 1;
			upDownBand2Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand2Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand2Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand2Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand2Gain.Name = "upDownBand2Gain";
			upDownBand2Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand2Gain.TabIndex = 4;
			upDownBand2Gain.Tag = "gain2";
			upDownBand2Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand1Gain
			// 
			upDownBand1Gain.DecimalPlaces = 1;
			upDownBand1Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand1Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand1Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand1Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand1Gain.Name = "upDownBand1Gain";
			upDownBand1Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand1Gain.TabIndex = 4;
			upDownBand1Gain.Tag = "gain1";
			upDownBand1Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// upDownBand9QW
			// 
			upDownBand9QW.DecimalPlaces = 3;
			upDownBand9QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand9QW.Location = new System.Drawing.Point(168, 1);
			upDownBand9QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand9QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand9QW.Name = "upDownBand9QW";
			upDownBand9QW.Size = new System.Drawing.Size(60, 20);
			upDownBand9QW.TabIndex = 3;
			upDownBand9QW.Tag = "QBW9";
			upDownBand9QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand9QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand8QW
			// 
			upDownBand8QW.DecimalPlaces = 3;
			upDownBand8QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand8QW.Location = new System.Drawing.Point(168, 1);
			upDownBand8QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand8QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand8QW.Name = "upDownBand8QW";
			upDownBand8QW.Size = new System.Drawing.Size(60, 20);
			upDownBand8QW.TabIndex = 3;
			upDownBand8QW.Tag = "QBW8";
			upDownBand8QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand8QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand7QW
			// 
			upDownBand7QW.DecimalPlaces = 3;
			upDownBand7QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand7QW.Location = new System.Drawing.Point(168, 1);
			upDownBand7QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand7QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand7QW.Name = "upDownBand7QW";
			upDownBand7QW.Size = new System.Drawing.Size(60, 20);
			upDownBand7QW.TabIndex = 3;
			upDownBand7QW.Tag = "QBW7";
			upDownBand7QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand7QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand6QW
			// 
			upDownBand6QW.DecimalPlaces = 3;
			upDownBand6QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand6QW.Location = new System.Drawing.Point(168, 1);
			upDownBand6QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand6QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand6QW.Name = "upDownBand6QW";
			upDownBand6QW.Size = new System.Drawing.Size(60, 20);
			upDownBand6QW.TabIndex = 3;
			upDownBand6QW.Tag = "QBW6";
			upDownBand6QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand6QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand5QW
			// 
			upDownBand5QW.DecimalPlaces = 3;
			upDownBand5QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand5QW.Location = new System.Drawing.Point(168, 1);
			upDownBand5QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand5QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand5QW.Name = "upDownBand5QW";
			upDownBand5QW.Size = new System.Drawing.Size(60, 20);
			upDownBand5QW.TabIndex = 3;
			upDownBand5QW.Tag = "QBW5";
			upDownBand5QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand5QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand4QW
			// 
			upDownBand4QW.DecimalPlaces = 3;
			upDownBand4QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand4QW.Location = new System.Drawing.Point(168, 1);
			upDownBand4QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand4QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand4QW.Name = "upDownBand4QW";
			upDownBand4QW.Size = new System.Drawing.Size(60, 20);
			upDownBand4QW.TabIndex = 3;
			upDownBand4QW.Tag = "QBW4";
			upDownBand4QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand4QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand3QW
			// 
			upDownBand3QW.DecimalPlaces = 3;
			upDownBand3QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand3QW.Location = new System.Drawing.Point(168, 1);
			upDownBand3QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand3QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand3QW.Name = "upDownBand3QW";
			upDownBand3QW.Size = new System.Drawing.Size(60, 20);
			upDownBand3QW.TabIndex = 3;
			upDownBand3QW.Tag = "QBW3";
			upDownBand3QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand3QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand2QW
			// 
			upDownBand2QW.DecimalPlaces = 3;
			upDownBand2QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand2QW.Location = new System.Drawing.Point(168, 1);
			upDownBand2QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand2QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand2QW.Name = "upDownBand2QW";
			upDownBand2QW.Size = new System.Drawing.Size(60, 20);
			upDownBand2QW.TabIndex = 3;
			upDownBand2QW.Tag = "QBW2";
			upDownBand2QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand2QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand1QW
			// 
			upDownBand1QW.DecimalPlaces = 3;
			upDownBand1QW.Font = new System.Drawing.Font("Arial", 8.25F);
			upDownBand1QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand1QW.Location = new System.Drawing.Point(168, 1);
			upDownBand1QW.Maximum = new decimal(new int[] { 1442, 0, 0, 131072 });
			upDownBand1QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand1QW.Name = "upDownBand1QW";
			upDownBand1QW.Size = new System.Drawing.Size(60, 20);
			upDownBand1QW.TabIndex = 3;
			upDownBand1QW.Tag = "QBW1";
			upDownBand1QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand1QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// upDownBand9Freq
			// 
			upDownBand9Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand9Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand9Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand9Freq.Name = "upDownBand9Freq";
			upDownBand9Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand9Freq.TabIndex = 2;
			upDownBand9Freq.Tag = "freq9";
			upDownBand9Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand9Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand8Freq
			// 
			upDownBand8Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand8Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand8Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand8Freq.Name = "upDownBand8Freq";
			upDownBand8Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand8Freq.TabIndex = 2;
			upDownBand8Freq.Tag = "freq8";
			upDownBand8Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand8Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand7Freq
			// 
			upDownBand7Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand7Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand7Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand7Freq.Name = "upDownBand7Freq";
			upDownBand7Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand7Freq.TabIndex = 2;
			upDownBand7Freq.Tag = "freq7";
			upDownBand7Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand7Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand6Freq
			// 
			upDownBand6Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand6Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand6Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand6Freq.Name = "upDownBand6Freq";
			upDownBand6Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand6Freq.TabIndex = 2;
			upDownBand6Freq.Tag = "freq6";
			upDownBand6Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand6Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand5Freq
			// 
			upDownBand5Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand5Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand5Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand5Freq.Name = "upDownBand5Freq";
			upDownBand5Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand5Freq.TabIndex = 2;
			upDownBand5Freq.Tag = "freq5";
			upDownBand5Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand5Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand4Freq
			// 
			upDownBand4Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand4Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand4Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand4Freq.Name = "upDownBand4Freq";
			upDownBand4Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand4Freq.TabIndex = 2;
			upDownBand4Freq.Tag = "freq4";
			upDownBand4Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand4Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand3Freq
			// 
			upDownBand3Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand3Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand3Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand3Freq.Name = "upDownBand3Freq";
			upDownBand3Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand3Freq.TabIndex = 2;
			upDownBand3Freq.Tag = "freq3";
			upDownBand3Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand3Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand2Freq
			// 
			upDownBand2Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand2Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand2Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand2Freq.Name = "upDownBand2Freq";
			upDownBand2Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand2Freq.TabIndex = 2;
			upDownBand2Freq.Tag = "freq2";
			upDownBand2Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand2Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand1Freq
			// 
			upDownBand1Freq.Font = new System.Drawing.Font("Arial", 8.25F);
			upDownBand1Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand1Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand1Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand1Freq.Name = "upDownBand1Freq";
			upDownBand1Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand1Freq.TabIndex = 2;
			upDownBand1Freq.Tag = "freq1";
			upDownBand1Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand1Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// comboBoxBand9Type
			// 
			comboBoxBand9Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand9Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand9Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand9Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand9Type.Name = "comboBoxBand9Type";
			comboBoxBand9Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand9Type.TabIndex = 1;
			comboBoxBand9Type.Tag = "type9";
			// 
			// labelCounter9
			// 
			labelCounter9.BackColor = System.Drawing.Color.Transparent;
			labelCounter9.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter9.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter9.Location = new System.Drawing.Point(2, 2);
			labelCounter9.Name = "labelCounter9";
			labelCounter9.Size = new System.Drawing.Size(20, 19);
			labelCounter9.TabIndex = 0;
			labelCounter9.Text = "9";
			labelCounter9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter1
			// 
			labelCounter1.BackColor = System.Drawing.Color.Transparent;
			labelCounter1.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter1.Location = new System.Drawing.Point(2, 2);
			labelCounter1.Name = "labelCounter1";
			labelCounter1.Size = new System.Drawing.Size(20, 19);
			labelCounter1.TabIndex = 0;
			labelCounter1.Text = "1";
			labelCounter1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelType
			// 
			labelType.BackColor = System.Drawing.Color.Transparent;
			labelType.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			labelType.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelType.Location = new System.Drawing.Point(454, 30);
			labelType.Name = "labelType";
			labelType.Size = new System.Drawing.Size(76, 16);
			labelType.TabIndex = 0;
			labelType.Text = "Type";
			labelType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// comboBoxSnapshots
			// 
			comboBoxSnapshots.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxSnapshots.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxSnapshots.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxSnapshots.Location = new System.Drawing.Point(2, -2);
			comboBoxSnapshots.Name = "comboBoxSnapshots";
			comboBoxSnapshots.Size = new System.Drawing.Size(116, 22);
			comboBoxSnapshots.TabIndex = 1001;
			// 
			// comboBoxBand1Type
			// 
			comboBoxBand1Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand1Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand1Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand1Type.ItemHeight = 14;
			comboBoxBand1Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand1Type.Name = "comboBoxBand1Type";
			comboBoxBand1Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand1Type.TabIndex = 1;
			comboBoxBand1Type.Tag = "type1";
			// 
			// comboBoxBand2Type
			// 
			comboBoxBand2Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand2Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand2Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand2Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand2Type.Name = "comboBoxBand2Type";
			comboBoxBand2Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand2Type.TabIndex = 1;
			comboBoxBand2Type.Tag = "type2";
			// 
			// comboBoxBand3Type
			// 
			comboBoxBand3Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand3Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand3Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand3Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand3Type.Name = "comboBoxBand3Type";
			comboBoxBand3Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand3Type.TabIndex = 1;
			comboBoxBand3Type.Tag = "type3";
			// 
			// comboBoxBand4Type
			// 
			comboBoxBand4Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand4Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand4Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand4Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand4Type.Name = "comboBoxBand4Type";
			comboBoxBand4Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand4Type.TabIndex = 1;
			comboBoxBand4Type.Tag = "type4";
			// 
			// comboBoxBand5Type
			// 
			comboBoxBand5Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand5Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand5Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand5Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand5Type.Name = "comboBoxBand5Type";
			comboBoxBand5Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand5Type.TabIndex = 1;
			comboBoxBand5Type.Tag = "type5";
			// 
			// comboBoxBand7Type
			// 
			comboBoxBand7Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand7Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand7Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand7Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand7Type.Name = "comboBoxBand7Type";
			comboBoxBand7Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand7Type.TabIndex = 1;
			comboBoxBand7Type.Tag = "type7";
			// 
			// comboBoxBand8Type
			// 
			comboBoxBand8Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand8Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand8Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand8Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand8Type.Name = "comboBoxBand8Type";
			comboBoxBand8Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand8Type.TabIndex = 1;
			comboBoxBand8Type.Tag = "type8";
			// 
			// comboBoxBand6Type
			// 
			comboBoxBand6Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand6Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand6Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand6Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand6Type.Name = "comboBoxBand6Type";
			comboBoxBand6Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand6Type.TabIndex = 1;
			comboBoxBand6Type.Tag = "type6";
			// 
			// labelFreq
			// 
			labelFreq.BackColor = System.Drawing.Color.Transparent;
			labelFreq.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			labelFreq.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelFreq.Location = new System.Drawing.Point(534, 30);
			labelFreq.Name = "labelFreq";
			labelFreq.Size = new System.Drawing.Size(58, 16);
			labelFreq.TabIndex = 0;
			labelFreq.Text = "Freq (Hz)";
			labelFreq.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelGain
			// 
			labelGain.BackColor = System.Drawing.Color.Transparent;
			labelGain.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			labelGain.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelGain.Location = new System.Drawing.Point(658, 30);
			labelGain.Name = "labelGain";
			labelGain.Size = new System.Drawing.Size(78, 16);
			labelGain.TabIndex = 0;
			labelGain.Text = "  Gain (dB)";
			labelGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBypass
			// 
			labelBypass.BackColor = System.Drawing.Color.Transparent;
			labelBypass.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			labelBypass.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelBypass.Location = new System.Drawing.Point(740, 30);
			labelBypass.Name = "labelBypass";
			labelBypass.Size = new System.Drawing.Size(90, 16);
			labelBypass.TabIndex = 0;
			labelBypass.Text = "Bypass";
			labelBypass.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter2
			// 
			labelCounter2.BackColor = System.Drawing.Color.Transparent;
			labelCounter2.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter2.Location = new System.Drawing.Point(2, 2);
			labelCounter2.Name = "labelCounter2";
			labelCounter2.Size = new System.Drawing.Size(20, 19);
			labelCounter2.TabIndex = 0;
			labelCounter2.Text = "2";
			labelCounter2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter3
			// 
			labelCounter3.BackColor = System.Drawing.Color.Transparent;
			labelCounter3.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter3.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter3.Location = new System.Drawing.Point(2, 2);
			labelCounter3.Name = "labelCounter3";
			labelCounter3.Size = new System.Drawing.Size(20, 19);
			labelCounter3.TabIndex = 0;
			labelCounter3.Text = "3";
			labelCounter3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter4
			// 
			labelCounter4.BackColor = System.Drawing.Color.Transparent;
			labelCounter4.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter4.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter4.Location = new System.Drawing.Point(2, 2);
			labelCounter4.Name = "labelCounter4";
			labelCounter4.Size = new System.Drawing.Size(20, 19);
			labelCounter4.TabIndex = 0;
			labelCounter4.Text = "4";
			labelCounter4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter5
			// 
			labelCounter5.BackColor = System.Drawing.Color.Transparent;
			labelCounter5.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter5.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter5.Location = new System.Drawing.Point(2, 2);
			labelCounter5.Name = "labelCounter5";
			labelCounter5.Size = new System.Drawing.Size(20, 19);
			labelCounter5.TabIndex = 0;
			labelCounter5.Text = "5";
			labelCounter5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter6
			// 
			labelCounter6.BackColor = System.Drawing.Color.Transparent;
			labelCounter6.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter6.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter6.Location = new System.Drawing.Point(2, 2);
			labelCounter6.Name = "labelCounter6";
			labelCounter6.Size = new System.Drawing.Size(20, 19);
			labelCounter6.TabIndex = 0;
			labelCounter6.Text = "6";
			labelCounter6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter7
			// 
			labelCounter7.BackColor = System.Drawing.Color.Transparent;
			labelCounter7.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter7.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter7.Location = new System.Drawing.Point(2, 2);
			labelCounter7.Name = "labelCounter7";
			labelCounter7.Size = new System.Drawing.Size(20, 19);
			labelCounter7.TabIndex = 0;
			labelCounter7.Text = "7";
			labelCounter7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCounter8
			// 
			labelCounter8.BackColor = System.Drawing.Color.Transparent;
			labelCounter8.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter8.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter8.Location = new System.Drawing.Point(2, 2);
			labelCounter8.Name = "labelCounter8";
			labelCounter8.Size = new System.Drawing.Size(20, 19);
			labelCounter8.TabIndex = 0;
			labelCounter8.Text = "8";
			labelCounter8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// comboBoxBand9Cut
			// 
			comboBoxBand9Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand9Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand9Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand9Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand9Cut.Name = "comboBoxBand9Cut";
			comboBoxBand9Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand9Cut.TabIndex = 4;
			comboBoxBand9Cut.Tag = "cut9";
			comboBoxBand9Cut.Visible = false;
			// 
			// comboBoxBand8Cut
			// 
			comboBoxBand8Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand8Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand8Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand8Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand8Cut.Name = "comboBoxBand8Cut";
			comboBoxBand8Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand8Cut.TabIndex = 4;
			comboBoxBand8Cut.Tag = "cut8";
			comboBoxBand8Cut.Visible = false;
			// 
			// comboBoxBand7Cut
			// 
			comboBoxBand7Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand7Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand7Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand7Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand7Cut.Name = "comboBoxBand7Cut";
			comboBoxBand7Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand7Cut.TabIndex = 4;
			comboBoxBand7Cut.Tag = "cut7";
			comboBoxBand7Cut.Visible = false;
			// 
			// comboBoxBand6Cut
			// 
			comboBoxBand6Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand6Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand6Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand6Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand6Cut.Name = "comboBoxBand6Cut";
			comboBoxBand6Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand6Cut.TabIndex = 4;
			comboBoxBand6Cut.Tag = "cut6";
			comboBoxBand6Cut.Visible = false;
			// 
			// comboBoxBand5Cut
			// 
			comboBoxBand5Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand5Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand5Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand5Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand5Cut.Name = "comboBoxBand5Cut";
			comboBoxBand5Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand5Cut.TabIndex = 4;
			comboBoxBand5Cut.Tag = "cut5";
			comboBoxBand5Cut.Visible = false;
			// 
			// comboBoxBand4Cut
			// 
			comboBoxBand4Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand4Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand4Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand4Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand4Cut.Name = "comboBoxBand4Cut";
			comboBoxBand4Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand4Cut.TabIndex = 4;
			comboBoxBand4Cut.Tag = "cut4";
			comboBoxBand4Cut.Visible = false;
			// 
			// comboBoxBand3Cut
			// 
			comboBoxBand3Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand3Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand3Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand3Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand3Cut.Name = "comboBoxBand3Cut";
			comboBoxBand3Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand3Cut.TabIndex = 4;
			comboBoxBand3Cut.Tag = "cut3";
			comboBoxBand3Cut.Visible = false;
			// 
			// comboBoxBand2Cut
			// 
			comboBoxBand2Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand2Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand2Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand2Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand2Cut.Name = "comboBoxBand2Cut";
			comboBoxBand2Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand2Cut.TabIndex = 4;
			comboBoxBand2Cut.Tag = "cut2";
			comboBoxBand2Cut.Visible = false;
			// 
			// comboBoxBand1Cut
			// 
			comboBoxBand1Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand1Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand1Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand1Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand1Cut.Name = "comboBoxBand1Cut";
			comboBoxBand1Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand1Cut.TabIndex = 4;
			comboBoxBand1Cut.Tag = "cut1";
			comboBoxBand1Cut.Visible = false;
			// 
			// panelGroupBand1
			// 
			panelGroupBand1.Controls.Add(buttonband1Bypass);
			panelGroupBand1.Controls.Add(upDownBand1Freq);
			panelGroupBand1.Controls.Add(labelCounter1);
			panelGroupBand1.Controls.Add(comboBoxBand1Type);
			panelGroupBand1.Controls.Add(upDownBand1Gain);
			panelGroupBand1.Controls.Add(upDownBand1QW);
			panelGroupBand1.Controls.Add(comboBoxBand1Cut);
			panelGroupBand1.Controls.Add(upDownBand1BW);
			panelGroupBand1.Location = new System.Drawing.Point(0, 0);
			panelGroupBand1.Name = "panelGroupBand1";
			panelGroupBand1.Size = new System.Drawing.Size(404, 24);
			panelGroupBand1.TabIndex = 101;
			panelGroupBand1.TabStop = true;
			// 
			// buttonband1Bypass
			// 
			buttonband1Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband1Bypass.Name = "buttonband1Bypass";
			buttonband1Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband1Bypass.TabIndex = 1016;
			buttonband1Bypass.Tag = "bypass1";
			buttonband1Bypass.Text = "Bypass";
			// 
			// upDownBand1BW
			// 
			upDownBand1BW.DecimalPlaces = 3;
			upDownBand1BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand1BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand1BW.Location = new System.Drawing.Point(168, 1);
			upDownBand1BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand1BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand1BW.Name = "upDownBand1BW";
			upDownBand1BW.Size = new System.Drawing.Size(60, 20);
			upDownBand1BW.TabIndex = 3;
			upDownBand1BW.Tag = "BW1";
			upDownBand1BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand1BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand4
			// 
			panelGroupBand4.Controls.Add(buttonband4Bypass);
			panelGroupBand4.Controls.Add(upDownBand4Freq);
			panelGroupBand4.Controls.Add(comboBoxBand4Type);
			panelGroupBand4.Controls.Add(labelCounter4);
			panelGroupBand4.Controls.Add(upDownBand4Gain);
			panelGroupBand4.Controls.Add(upDownBand4QW);
			panelGroupBand4.Controls.Add(comboBoxBand4Cut);
			panelGroupBand4.Controls.Add(upDownBand4BW);
			panelGroupBand4.Location = new System.Drawing.Point(0, 72);
			panelGroupBand4.Name = "panelGroupBand4";
			panelGroupBand4.Size = new System.Drawing.Size(404, 24);
			panelGroupBand4.TabIndex = 104;
			panelGroupBand4.TabStop = true;
			// 
			// buttonband4Bypass
			// 
			buttonband4Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband4Bypass.Name = "buttonband4Bypass";
			buttonband4Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband4Bypass.TabIndex = 1019;
			buttonband4Bypass.Tag = "bypass4";
			buttonband4Bypass.Text = "Bypass";
			// 
			// upDownBand4BW
			// 
			upDownBand4BW.DecimalPlaces = 3;
			upDownBand4BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand4BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand4BW.Location = new System.Drawing.Point(168, 1);
			upDownBand4BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand4BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand4BW.Name = "upDownBand4BW";
			upDownBand4BW.Size = new System.Drawing.Size(60, 20);
			upDownBand4BW.TabIndex = 3;
			upDownBand4BW.Tag = "BW4";
			upDownBand4BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand4BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand6
			// 
			panelGroupBand6.Controls.Add(buttonband6Bypass);
			panelGroupBand6.Controls.Add(upDownBand6Freq);
			panelGroupBand6.Controls.Add(comboBoxBand6Type);
			panelGroupBand6.Controls.Add(labelCounter6);
			panelGroupBand6.Controls.Add(upDownBand6Gain);
			panelGroupBand6.Controls.Add(upDownBand6QW);
			panelGroupBand6.Controls.Add(comboBoxBand6Cut);
			panelGroupBand6.Controls.Add(upDownBand6BW);
			panelGroupBand6.Location = new System.Drawing.Point(0, 120);
			panelGroupBand6.Name = "panelGroupBand6";
			panelGroupBand6.Size = new System.Drawing.Size(404, 24);
			panelGroupBand6.TabIndex = 106;
			panelGroupBand6.TabStop = true;
			// 
			// buttonband6Bypass
			// 
			buttonband6Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband6Bypass.Name = "buttonband6Bypass";
			buttonband6Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband6Bypass.TabIndex = 1021;
			buttonband6Bypass.Tag = "bypass6";
			buttonband6Bypass.Text = "Bypass";
			// 
			// upDownBand6BW
			// 
			upDownBand6BW.DecimalPlaces = 3;
			upDownBand6BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand6BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand6BW.Location = new System.Drawing.Point(168, 1);
			upDownBand6BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand6BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand6BW.Name = "upDownBand6BW";
			upDownBand6BW.Size = new System.Drawing.Size(60, 20);
			upDownBand6BW.TabIndex = 3;
			upDownBand6BW.Tag = "BW6";
			upDownBand6BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand6BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand8
			// 
			panelGroupBand8.Controls.Add(buttonband8Bypass);
			panelGroupBand8.Controls.Add(comboBoxBand8Type);
			panelGroupBand8.Controls.Add(labelCounter8);
			panelGroupBand8.Controls.Add(upDownBand8Gain);
			panelGroupBand8.Controls.Add(upDownBand8QW);
			panelGroupBand8.Controls.Add(upDownBand8Freq);
			panelGroupBand8.Controls.Add(comboBoxBand8Cut);
			panelGroupBand8.Controls.Add(upDownBand8BW);
			panelGroupBand8.Location = new System.Drawing.Point(0, 168);
			panelGroupBand8.Name = "panelGroupBand8";
			panelGroupBand8.Size = new System.Drawing.Size(404, 24);
			panelGroupBand8.TabIndex = 108;
			panelGroupBand8.TabStop = true;
			// 
			// buttonband8Bypass
			// 
			buttonband8Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband8Bypass.Name = "buttonband8Bypass";
			buttonband8Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband8Bypass.TabIndex = 1023;
			buttonband8Bypass.Tag = "bypass8";
			buttonband8Bypass.Text = "Bypass";
			// 
			// upDownBand8BW
			// 
			upDownBand8BW.DecimalPlaces = 3;
			upDownBand8BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand8BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand8BW.Location = new System.Drawing.Point(168, 1);
			upDownBand8BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand8BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand8BW.Name = "upDownBand8BW";
			upDownBand8BW.Size = new System.Drawing.Size(60, 20);
			upDownBand8BW.TabIndex = 3;
			upDownBand8BW.Tag = "BW8";
			upDownBand8BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand8BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand2
			// 
			panelGroupBand2.Controls.Add(buttonband2Bypass);
			panelGroupBand2.Controls.Add(upDownBand2QW);
			panelGroupBand2.Controls.Add(upDownBand2Freq);
			panelGroupBand2.Controls.Add(comboBoxBand2Type);
			panelGroupBand2.Controls.Add(labelCounter2);
			panelGroupBand2.Controls.Add(upDownBand2Gain);
			panelGroupBand2.Controls.Add(comboBoxBand2Cut);
			panelGroupBand2.Controls.Add(upDownBand2BW);
			panelGroupBand2.Location = new System.Drawing.Point(0, 24);
			panelGroupBand2.Name = "panelGroupBand2";
			panelGroupBand2.Size = new System.Drawing.Size(404, 24);
			panelGroupBand2.TabIndex = 102;
			// 
			// buttonband2Bypass
			// 
			buttonband2Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband2Bypass.Name = "buttonband2Bypass";
			buttonband2Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband2Bypass.TabIndex = 1017;
			buttonband2Bypass.Tag = "bypass2";
			buttonband2Bypass.Text = "Bypass";
			// 
			// upDownBand2BW
			// 
			upDownBand2BW.DecimalPlaces = 3;
			upDownBand2BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand2BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand2BW.Location = new System.Drawing.Point(168, 1);
			upDownBand2BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand2BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand2BW.Name = "upDownBand2BW";
			upDownBand2BW.Size = new System.Drawing.Size(60, 20);
			upDownBand2BW.TabIndex = 3;
			upDownBand2BW.Tag = "BW2";
			upDownBand2BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand2BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand3
			// 
			panelGroupBand3.Controls.Add(buttonband3Bypass);
			panelGroupBand3.Controls.Add(upDownBand3Freq);
			panelGroupBand3.Controls.Add(upDownBand3Gain);
			panelGroupBand3.Controls.Add(upDownBand3QW);
			panelGroupBand3.Controls.Add(comboBoxBand3Type);
			panelGroupBand3.Controls.Add(labelCounter3);
			panelGroupBand3.Controls.Add(comboBoxBand3Cut);
			panelGroupBand3.Controls.Add(upDownBand3BW);
			panelGroupBand3.Location = new System.Drawing.Point(0, 48);
			panelGroupBand3.Name = "panelGroupBand3";
			panelGroupBand3.Size = new System.Drawing.Size(404, 24);
			panelGroupBand3.TabIndex = 103;
			// 
			// buttonband3Bypass
			// 
			buttonband3Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband3Bypass.Name = "buttonband3Bypass";
			buttonband3Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband3Bypass.TabIndex = 1018;
			buttonband3Bypass.Tag = "bypass3";
			buttonband3Bypass.Text = "Bypass";
			// 
			// upDownBand3BW
			// 
			upDownBand3BW.DecimalPlaces = 3;
			upDownBand3BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand3BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand3BW.Location = new System.Drawing.Point(168, 1);
			upDownBand3BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand3BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand3BW.Name = "upDownBand3BW";
			upDownBand3BW.Size = new System.Drawing.Size(60, 20);
			upDownBand3BW.TabIndex = 3;
			upDownBand3BW.Tag = "BW3";
			upDownBand3BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand3BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand5
			// 
			panelGroupBand5.Controls.Add(buttonband5Bypass);
			panelGroupBand5.Controls.Add(upDownBand5Freq);
			panelGroupBand5.Controls.Add(upDownBand5QW);
			panelGroupBand5.Controls.Add(upDownBand5Gain);
			panelGroupBand5.Controls.Add(comboBoxBand5Cut);
			panelGroupBand5.Controls.Add(comboBoxBand5Type);
			panelGroupBand5.Controls.Add(labelCounter5);
			panelGroupBand5.Controls.Add(upDownBand5BW);
			panelGroupBand5.Location = new System.Drawing.Point(0, 96);
			panelGroupBand5.Name = "panelGroupBand5";
			panelGroupBand5.Size = new System.Drawing.Size(404, 24);
			panelGroupBand5.TabIndex = 105;
			// 
			// buttonband5Bypass
			// 
			buttonband5Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband5Bypass.Name = "buttonband5Bypass";
			buttonband5Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband5Bypass.TabIndex = 1020;
			buttonband5Bypass.Tag = "bypass5";
			buttonband5Bypass.Text = "Bypass";
			// 
			// upDownBand5BW
			// 
			upDownBand5BW.DecimalPlaces = 3;
			upDownBand5BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand5BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand5BW.Location = new System.Drawing.Point(168, 1);
			upDownBand5BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand5BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand5BW.Name = "upDownBand5BW";
			upDownBand5BW.Size = new System.Drawing.Size(60, 20);
			upDownBand5BW.TabIndex = 3;
			upDownBand5BW.Tag = "BW5";
			upDownBand5BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand5BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand7
			// 
			panelGroupBand7.Controls.Add(buttonband7Bypass);
			panelGroupBand7.Controls.Add(labelCounter7);
			panelGroupBand7.Controls.Add(upDownBand7QW);
			panelGroupBand7.Controls.Add(upDownBand7Gain);
			panelGroupBand7.Controls.Add(comboBoxBand7Cut);
			panelGroupBand7.Controls.Add(comboBoxBand7Type);
			panelGroupBand7.Controls.Add(upDownBand7Freq);
			panelGroupBand7.Controls.Add(upDownBand7BW);
			panelGroupBand7.Location = new System.Drawing.Point(0, 144);
			panelGroupBand7.Name = "panelGroupBand7";
			panelGroupBand7.Size = new System.Drawing.Size(404, 24);
			panelGroupBand7.TabIndex = 107;
			// 
			// buttonband7Bypass
			// 
			buttonband7Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband7Bypass.Name = "buttonband7Bypass";
			buttonband7Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband7Bypass.TabIndex = 1022;
			buttonband7Bypass.Tag = "bypass7";
			buttonband7Bypass.Text = "Bypass";
			// 
			// upDownBand7BW
			// 
			upDownBand7BW.DecimalPlaces = 3;
			upDownBand7BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand7BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand7BW.Location = new System.Drawing.Point(168, 1);
			upDownBand7BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand7BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand7BW.Name = "upDownBand7BW";
			upDownBand7BW.Size = new System.Drawing.Size(60, 20);
			upDownBand7BW.TabIndex = 3;
			upDownBand7BW.Tag = "BW7";
			upDownBand7BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand7BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand9
			// 
			panelGroupBand9.Controls.Add(buttonband9Bypass);
			panelGroupBand9.Controls.Add(upDownBand9Gain);
			panelGroupBand9.Controls.Add(comboBoxBand9Cut);
			panelGroupBand9.Controls.Add(comboBoxBand9Type);
			panelGroupBand9.Controls.Add(labelCounter9);
			panelGroupBand9.Controls.Add(upDownBand9Freq);
			panelGroupBand9.Controls.Add(upDownBand9QW);
			panelGroupBand9.Controls.Add(upDownBand9BW);
			panelGroupBand9.Location = new System.Drawing.Point(0, 192);
			panelGroupBand9.Name = "panelGroupBand9";
			panelGroupBand9.Size = new System.Drawing.Size(404, 24);
			panelGroupBand9.TabIndex = 109;
			// 
			// buttonband9Bypass
			// 
			buttonband9Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband9Bypass.Name = "buttonband9Bypass";
			buttonband9Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband9Bypass.TabIndex = 1024;
			buttonband9Bypass.Tag = "bypass9";
			buttonband9Bypass.Text = "Bypass";
			// 
			// upDownBand9BW
			// 
			upDownBand9BW.DecimalPlaces = 3;
			upDownBand9BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand9BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand9BW.Location = new System.Drawing.Point(168, 1);
			upDownBand9BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand9BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand9BW.Name = "upDownBand9BW";
			upDownBand9BW.Size = new System.Drawing.Size(60, 20);
			upDownBand9BW.TabIndex = 3;
			upDownBand9BW.Tag = "BW9";
			upDownBand9BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand9BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// dataPlotter
			// 
			dataPlotter.BackColor = System.Drawing.SystemColors.Control;
			dataPlotter.BandData = null;
			dataPlotter.BorderBottom = 28;
			dataPlotter.BorderLeft = 55;
			dataPlotter.BorderRight = 19;
			dataPlotter.BorderTop = 22;
			dataPlotter.ColorAxis = System.Drawing.Color.DimGray;
			dataPlotter.ColorBg = System.Drawing.Color.Gainsboro;
			dataPlotter.ColorDraw = System.Drawing.Color.DarkSlateBlue;
			dataPlotter.ColorDrawRef = System.Drawing.Color.RosyBrown;
			dataPlotter.ColorDrawTemp = System.Drawing.Color.Green;
			dataPlotter.ColorGrid = System.Drawing.Color.Silver;
			dataPlotter.DisplayUnit = true;
			dataPlotter.DrawMode = style.net.lib.DataPlotter.DrawModeType.LINE;
			dataPlotter.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataPlotter.FontAxis = new System.Drawing.Font("Arial", 8F);
			dataPlotter.HandlesLocked = false;
			dataPlotter.InvertGraph = false;
			dataPlotter.Location = new System.Drawing.Point(12, 54);
			dataPlotter.Name = "dataPlotter";
			dataPlotter.PenWidth = 2;
			dataPlotter.PlotNumber = 0;
			dataPlotter.RefLineLoad = false;
			dataPlotter.Size = new System.Drawing.Size(413, 170);
			dataPlotter.TabIndex = 0;
			dataPlotter.TabStop = false;
			dataPlotter.VisibleRef = false;
			dataPlotter.XData = null;
			dataPlotter.XData1 = null;
			dataPlotter.XData2 = null;
			dataPlotter.XDataRef = null;
			dataPlotter.XGrid = 200;
			dataPlotter.XHData = null;
			dataPlotter.XLData = null;
			dataPlotter.XLogBase = 10;
			dataPlotter.XM1Data = null;
			dataPlotter.XM2Data = null;
			dataPlotter.XRangeEnd = 20000;
			dataPlotter.XRangeStart = 20;
			dataPlotter.YData = null;
			dataPlotter.YData1 = null;
			dataPlotter.YData2 = null;
			dataPlotter.YDataRef = null;
			dataPlotter.YGrid = 6;
			dataPlotter.YHData = null;
			dataPlotter.YLData = null;
			dataPlotter.YLogBase = 0;
			dataPlotter.YM1Data = null;
			dataPlotter.YM2Data = null;
			dataPlotter.YRangeEnd = 24;
			dataPlotter.YRangeStart = -24;
			// 
			// panel1
			// 
			panel1.Controls.Add(comboBoxSnapshots);
			panel1.Location = new System.Drawing.Point(12, 24);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(118, 22);
			panel1.TabIndex = 1001;
			// 
			// DumpGraphData
			// 
			DumpGraphData.Location = new System.Drawing.Point(323, 24);
			DumpGraphData.Name = "DumpGraphData";
			DumpGraphData.Size = new System.Drawing.Size(75, 23);
			DumpGraphData.TabIndex = 1006;
			DumpGraphData.Text = "Dump Graph Data";
			DumpGraphData.UseVisualStyleBackColor = true;
			DumpGraphData.Visible = false;
			DumpGraphData.Click += DumpGraphData_Click;
			// 
			// buttonAddFilter
			// 
			buttonAddFilter.Location = new System.Drawing.Point(243, 240);
			buttonAddFilter.Name = "buttonAddFilter";
			buttonAddFilter.Size = new System.Drawing.Size(90, 22);
			buttonAddFilter.TabIndex = 1007;
			buttonAddFilter.Text = "Add Band";
			buttonAddFilter.UseVisualStyleBackColor = true;
			buttonAddFilter.Click += buttonAddFilter_Click;
			// 
			// buttonDeleteFilter
			// 
			buttonDeleteFilter.Location = new System.Drawing.Point(334, 240);
			buttonDeleteFilter.Name = "buttonDeleteFilter";
			buttonDeleteFilter.Size = new System.Drawing.Size(90, 22);
			buttonDeleteFilter.TabIndex = 1008;
			buttonDeleteFilter.Text = "Delete Band";
			buttonDeleteFilter.UseVisualStyleBackColor = true;
			buttonDeleteFilter.Click += buttonDeleteFilter_Click;
			// 
			// buttonLoad
			// 
			buttonLoad.Location = new System.Drawing.Point(12, 240);
			buttonLoad.Name = "buttonLoad";
			buttonLoad.Size = new System.Drawing.Size(91, 22);
			buttonLoad.TabIndex = 1009;
			buttonLoad.Text = "Load Settings";
			buttonSave.ForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// buttonSave
			// 
			buttonSave.Location = new System.Drawing.Point(104, 240);
			buttonSave.Name = "buttonSave";
			buttonSave.Size = new System.Drawing.Size(90, 22);
			buttonSave.TabIndex = 1010;
			buttonSave.Text = "Save Settings";
			// 
			// buttonDelete
			// 
			buttonDelete.Location = new System.Drawing.Point(227, 23);
			buttonDelete.Name = "buttonDelete";
			buttonDelete.Size = new System.Drawing.Size(90, 22);
			buttonDelete.TabIndex = 1012;
			buttonDelete.Text = "Delete";
			// 
			// buttonStore
			// 
			buttonStore.Location = new System.Drawing.Point(136, 23);
			buttonStore.Name = "buttonStore";
			buttonStore.Size = new System.Drawing.Size(90, 22);
			buttonStore.TabIndex = 1011;
			buttonStore.Text = "Store";
			// 
			// buttonBypassAll
			// 
			buttonBypassAll.BackColor = System.Drawing.Color.Transparent;
			buttonBypassAll.ImageIndex = 0;
			buttonBypassAll.Location = new System.Drawing.Point(739, 6);
			buttonBypassAll.Name = "buttonBypassAll";
			buttonBypassAll.Size = new System.Drawing.Size(90, 22);
			buttonBypassAll.TabIndex = 1015;
			buttonBypassAll.Tag = "bypassAll";
			buttonBypassAll.Text = "Bypass All";
			buttonBypassAll.UseVisualStyleBackColor = false;
			// 
			// buttonSort
			// 
			buttonSort.ImageIndex = 0;
			buttonSort.Location = new System.Drawing.Point(531, 6);
			buttonSort.Name = "buttonSort";
			buttonSort.Size = new System.Drawing.Size(60, 22);
			buttonSort.TabIndex = 1013;
			buttonSort.Text = "Sort";
			// 
			// buttonQBW
			// 
			buttonQBW.ImageIndex = 0;
			buttonQBW.Location = new System.Drawing.Point(593, 6);
			buttonQBW.Name = "buttonQBW";
			buttonQBW.Size = new System.Drawing.Size(60, 22);
			buttonQBW.TabIndex = 1014;
			buttonQBW.Tag = "QBW";
			buttonQBW.Text = "Q/BW";
			// 
			// panelGroup
			// 
			panelGroup.AutoScroll = true;
			panelGroup.Controls.Add(panelGroupBand16);
			panelGroup.Controls.Add(panelGroupBand15);
			panelGroup.Controls.Add(panelGroupBand14);
			panelGroup.Controls.Add(panelGroupBand13);
			panelGroup.Controls.Add(panelGroupBand12);
			panelGroup.Controls.Add(panelGroupBand11);
			panelGroup.Controls.Add(panelGroupBand10);
			panelGroup.Controls.Add(panelGroupBand9);
			panelGroup.Controls.Add(panelGroupBand7);
			panelGroup.Controls.Add(panelGroupBand5);
			panelGroup.Controls.Add(panelGroupBand3);
			panelGroup.Controls.Add(panelGroupBand2);
			panelGroup.Controls.Add(panelGroupBand6);
			panelGroup.Controls.Add(panelGroupBand8);
			panelGroup.Controls.Add(panelGroupBand4);
			panelGroup.Controls.Add(panelGroupBand1);
			panelGroup.Location = new System.Drawing.Point(428, 50);
			panelGroup.Name = "panelGroup";
			panelGroup.Size = new System.Drawing.Size(421, 216);
			panelGroup.TabIndex = 1016;
			// 
			// panelGroupBand16
			// 
			panelGroupBand16.Controls.Add(upDownBand16QW);
			panelGroupBand16.Controls.Add(buttonband16Bypass);
			panelGroupBand16.Controls.Add(upDownBand16Gain);
			panelGroupBand16.Controls.Add(comboBoxBand16Cut);
			panelGroupBand16.Controls.Add(comboBoxBand16Type);
			panelGroupBand16.Controls.Add(labelCounter16);
			panelGroupBand16.Controls.Add(upDownBand16Freq);
			panelGroupBand16.Controls.Add(upDownBand16BW);
			panelGroupBand16.Location = new System.Drawing.Point(0, 360);
			panelGroupBand16.Name = "panelGroupBand16";
			panelGroupBand16.Size = new System.Drawing.Size(404, 24);
			panelGroupBand16.TabIndex = 116;
			// 
			// upDownBand16QW
			// 
			upDownBand16QW.DecimalPlaces = 3;
			upDownBand16QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand16QW.Location = new System.Drawing.Point(168, 1);
			upDownBand16QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand16QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand16QW.Name = "upDownBand16QW";
			upDownBand16QW.Size = new System.Drawing.Size(60, 20);
			upDownBand16QW.TabIndex = 3;
			upDownBand16QW.Tag = "QBW16";
			upDownBand16QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand16QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// buttonband16Bypass
			// 
			buttonband16Bypass.Font = new System.Drawing.Font("Arial", 8.25F);
			buttonband16Bypass.Location = new System.Drawing.Point(311, 1);
			buttonband16Bypass.Name = "buttonband16Bypass";
			buttonband16Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband16Bypass.TabIndex = 1024;
			buttonband16Bypass.Tag = "bypass16";
			buttonband16Bypass.Text = "Bypass";
			// 
			// upDownBand16Gain
			// 
			upDownBand16Gain.DecimalPlaces = 1;
			upDownBand16Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand16Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand16Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand16Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand16Gain.Name = "upDownBand16Gain";
			upDownBand16Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand16Gain.TabIndex = 4;
			upDownBand16Gain.Tag = "gain16";
			upDownBand16Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxBand16Cut
			// 
			comboBoxBand16Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand16Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand16Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand16Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand16Cut.Name = "comboBoxBand16Cut";
			comboBoxBand16Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand16Cut.TabIndex = 4;
			comboBoxBand16Cut.Tag = "cut16";
			comboBoxBand16Cut.Visible = false;
			// 
			// comboBoxBand16Type
			// 
			comboBoxBand16Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand16Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand16Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand16Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand16Type.Name = "comboBoxBand16Type";
			comboBoxBand16Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand16Type.TabIndex = 1;
			comboBoxBand16Type.Tag = "type16";
			// 
			// labelCounter16
			// 
			labelCounter16.BackColor = System.Drawing.Color.Transparent;
			labelCounter16.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter16.Location = new System.Drawing.Point(2, 2);
			labelCounter16.Name = "labelCounter16";
			labelCounter16.Size = new System.Drawing.Size(20, 19);
			labelCounter16.TabIndex = 0;
			labelCounter16.Text = "16";
			labelCounter16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand16Freq
			// 
			upDownBand16Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand16Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand16Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand16Freq.Name = "upDownBand16Freq";
			upDownBand16Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand16Freq.TabIndex = 2;
			upDownBand16Freq.Tag = "freq16";
			upDownBand16Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand16Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand16BW
			// 
			upDownBand16BW.DecimalPlaces = 3;
			upDownBand16BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand16BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand16BW.Location = new System.Drawing.Point(168, 1);
			upDownBand16BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand16BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand16BW.Name = "upDownBand16BW";
			upDownBand16BW.Size = new System.Drawing.Size(60, 20);
			upDownBand16BW.TabIndex = 3;
			upDownBand16BW.Tag = "BW16";
			upDownBand16BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand16BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand15
			// 
			panelGroupBand15.Controls.Add(upDownBand15QW);
			panelGroupBand15.Controls.Add(buttonband15Bypass);
			panelGroupBand15.Controls.Add(upDownBand15Gain);
			panelGroupBand15.Controls.Add(comboBoxBand15Cut);
			panelGroupBand15.Controls.Add(comboBoxBand15Type);
			panelGroupBand15.Controls.Add(labelCounter15);
			panelGroupBand15.Controls.Add(upDownBand15Freq);
			panelGroupBand15.Controls.Add(upDownBand15BW);
			panelGroupBand15.Location = new System.Drawing.Point(0, 336);
			panelGroupBand15.Name = "panelGroupBand15";
			panelGroupBand15.Size = new System.Drawing.Size(404, 24);
			panelGroupBand15.TabIndex = 115;
			// 
			// upDownBand15QW
			// 
			upDownBand15QW.DecimalPlaces = 3;
			upDownBand15QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand15QW.Location = new System.Drawing.Point(168, 1);
			upDownBand15QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand15QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand15QW.Name = "upDownBand15QW";
			upDownBand15QW.Size = new System.Drawing.Size(60, 20);
			upDownBand15QW.TabIndex = 3;
			upDownBand15QW.Tag = "QBW15";
			upDownBand15QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand15QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// buttonband15Bypass
			// 
			buttonband15Bypass.Font = new System.Drawing.Font("Arial", 8.25F);
			buttonband15Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband15Bypass.Name = "buttonband15Bypass";
			buttonband15Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband15Bypass.TabIndex = 1024;
			buttonband15Bypass.Tag = "bypass15";
			buttonband15Bypass.Text = "Bypass";
			// 
			// upDownBand15Gain
			// 
			upDownBand15Gain.DecimalPlaces = 1;
			upDownBand15Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand15Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand15Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand15Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand15Gain.Name = "upDownBand15Gain";
			upDownBand15Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand15Gain.TabIndex = 4;
			upDownBand15Gain.Tag = "gain15";
			upDownBand15Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxBand15Cut
			// 
			comboBoxBand15Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand15Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand15Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand15Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand15Cut.Name = "comboBoxBand15Cut";
			comboBoxBand15Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand15Cut.TabIndex = 4;
			comboBoxBand15Cut.Tag = "cut15";
			comboBoxBand15Cut.Visible = false;
			// 
			// comboBoxBand15Type
			// 
			comboBoxBand15Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand15Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand15Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand15Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand15Type.Name = "comboBoxBand15Type";
			comboBoxBand15Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand15Type.TabIndex = 1;
			comboBoxBand15Type.Tag = "type15";
			// 
			// labelCounter15
			// 
			labelCounter15.BackColor = System.Drawing.Color.Transparent;
			labelCounter15.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter15.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter15.Location = new System.Drawing.Point(2, 2);
			labelCounter15.Name = "labelCounter15";
			labelCounter15.Size = new System.Drawing.Size(20, 19);
			labelCounter15.TabIndex = 0;
			labelCounter15.Text = "15";
			labelCounter15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand15Freq
			// 
			upDownBand15Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand15Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand15Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand15Freq.Name = "upDownBand15Freq";
			upDownBand15Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand15Freq.TabIndex = 2;
			upDownBand15Freq.Tag = "freq15";
			upDownBand15Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand15Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand15BW
			// 
			upDownBand15BW.DecimalPlaces = 3;
			upDownBand15BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand15BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand15BW.Location = new System.Drawing.Point(168, 1);
			upDownBand15BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand15BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand15BW.Name = "upDownBand15BW";
			upDownBand15BW.Size = new System.Drawing.Size(60, 20);
			upDownBand15BW.TabIndex = 3;
			upDownBand15BW.Tag = "BW15";
			upDownBand15BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand15BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand14
			// 
			panelGroupBand14.Controls.Add(upDownBand14QW);
			panelGroupBand14.Controls.Add(buttonband14Bypass);
			panelGroupBand14.Controls.Add(upDownBand14Gain);
			panelGroupBand14.Controls.Add(comboBoxBand14Cut);
			panelGroupBand14.Controls.Add(comboBoxBand14Type);
			panelGroupBand14.Controls.Add(labelCounter14);
			panelGroupBand14.Controls.Add(upDownBand14Freq);
			panelGroupBand14.Controls.Add(upDownBand14BW);
			panelGroupBand14.Location = new System.Drawing.Point(0, 312);
			panelGroupBand14.Name = "panelGroupBand14";
			panelGroupBand14.Size = new System.Drawing.Size(404, 24);
			panelGroupBand14.TabIndex = 114;
			// 
			// upDownBand14QW
			// 
			upDownBand14QW.DecimalPlaces = 3;
			upDownBand14QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand14QW.Location = new System.Drawing.Point(168, 1);
			upDownBand14QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand14QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand14QW.Name = "upDownBand14QW";
			upDownBand14QW.Size = new System.Drawing.Size(60, 20);
			upDownBand14QW.TabIndex = 3;
			upDownBand14QW.Tag = "QBW14";
			upDownBand14QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand14QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// buttonband14Bypass
			// 
			buttonband14Bypass.Font = new System.Drawing.Font("Arial", 8.25F);
			buttonband14Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband14Bypass.Name = "buttonband14Bypass";
			buttonband14Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband14Bypass.TabIndex = 1024;
			buttonband14Bypass.Tag = "bypass14";
			buttonband14Bypass.Text = "Bypass";
			// 
			// upDownBand14Gain
			// 
			upDownBand14Gain.DecimalPlaces = 1;
			upDownBand14Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand14Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand14Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand14Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand14Gain.Name = "upDownBand14Gain";
			upDownBand14Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand14Gain.TabIndex = 4;
			upDownBand14Gain.Tag = "gain14";
			upDownBand14Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxBand14Cut
			// 
			comboBoxBand14Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand14Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand14Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand14Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand14Cut.Name = "comboBoxBand14Cut";
			comboBoxBand14Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand14Cut.TabIndex = 4;
			comboBoxBand14Cut.Tag = "cut14";
			comboBoxBand14Cut.Visible = false;
			// 
			// comboBoxBand14Type
			// 
			comboBoxBand14Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand14Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand14Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand14Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand14Type.Name = "comboBoxBand14Type";
			comboBoxBand14Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand14Type.TabIndex = 1;
			comboBoxBand14Type.Tag = "type14";
			// 
			// labelCounter14
			// 
			labelCounter14.BackColor = System.Drawing.Color.Transparent;
			labelCounter14.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter14.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter14.Location = new System.Drawing.Point(2, 2);
			labelCounter14.Name = "labelCounter14";
			labelCounter14.Size = new System.Drawing.Size(20, 19);
			labelCounter14.TabIndex = 0;
			labelCounter14.Text = "14";
			labelCounter14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand14Freq
			// 
			upDownBand14Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand14Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand14Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand14Freq.Name = "upDownBand14Freq";
			upDownBand14Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand14Freq.TabIndex = 2;
			upDownBand14Freq.Tag = "freq14";
			upDownBand14Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand14Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand14BW
			// 
			upDownBand14BW.DecimalPlaces = 3;
			upDownBand14BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand14BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand14BW.Location = new System.Drawing.Point(168, 1);
			upDownBand14BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand14BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand14BW.Name = "upDownBand14BW";
			upDownBand14BW.Size = new System.Drawing.Size(60, 20);
			upDownBand14BW.TabIndex = 3;
			upDownBand14BW.Tag = "BW14";
			upDownBand14BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand14BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand13
			// 
			panelGroupBand13.Controls.Add(upDownBand13QW);
			panelGroupBand13.Controls.Add(buttonband13Bypass);
			panelGroupBand13.Controls.Add(upDownBand13Gain);
			panelGroupBand13.Controls.Add(comboBoxBand13Cut);
			panelGroupBand13.Controls.Add(comboBoxBand13Type);
			panelGroupBand13.Controls.Add(labelCounter13);
			panelGroupBand13.Controls.Add(upDownBand13Freq);
			panelGroupBand13.Controls.Add(upDownBand13BW);
			panelGroupBand13.Location = new System.Drawing.Point(0, 288);
			panelGroupBand13.Name = "panelGroupBand13";
			panelGroupBand13.Size = new System.Drawing.Size(404, 24);
			panelGroupBand13.TabIndex = 113;
			// 
			// upDownBand13QW
			// 
			upDownBand13QW.DecimalPlaces = 3;
			upDownBand13QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand13QW.Location = new System.Drawing.Point(168, 1);
			upDownBand13QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand13QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand13QW.Name = "upDownBand13QW";
			upDownBand13QW.Size = new System.Drawing.Size(60, 20);
			upDownBand13QW.TabIndex = 3;
			upDownBand13QW.Tag = "QBW13";
			upDownBand13QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand13QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// buttonband13Bypass
			// 
			buttonband13Bypass.Font = new System.Drawing.Font("Arial", 8.25F);
			buttonband13Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband13Bypass.Name = "buttonband13Bypass";
			buttonband13Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband13Bypass.TabIndex = 1024;
			buttonband13Bypass.Tag = "bypass13";
			buttonband13Bypass.Text = "Bypass";
			// 
			// upDownBand13Gain
			// 
			upDownBand13Gain.DecimalPlaces = 1;
			upDownBand13Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand13Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand13Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand13Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand13Gain.Name = "upDownBand13Gain";
			upDownBand13Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand13Gain.TabIndex = 4;
			upDownBand13Gain.Tag = "gain13";
			upDownBand13Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxBand13Cut
			// 
			comboBoxBand13Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand13Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand13Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand13Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand13Cut.Name = "comboBoxBand13Cut";
			comboBoxBand13Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand13Cut.TabIndex = 4;
			comboBoxBand13Cut.Tag = "cut13";
			comboBoxBand13Cut.Visible = false;
			// 
			// comboBoxBand13Type
			// 
			comboBoxBand13Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand13Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand13Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand13Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand13Type.Name = "comboBoxBand13Type";
			comboBoxBand13Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand13Type.TabIndex = 1;
			comboBoxBand13Type.Tag = "type13";
			// 
			// labelCounter13
			// 
			labelCounter13.BackColor = System.Drawing.Color.Transparent;
			labelCounter13.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter13.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter13.Location = new System.Drawing.Point(2, 2);
			labelCounter13.Name = "labelCounter13";
			labelCounter13.Size = new System.Drawing.Size(20, 19);
			labelCounter13.TabIndex = 0;
			labelCounter13.Text = "13";
			labelCounter13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand13Freq
			// 
			upDownBand13Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand13Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand13Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand13Freq.Name = "upDownBand13Freq";
			upDownBand13Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand13Freq.TabIndex = 2;
			upDownBand13Freq.Tag = "freq13";
			upDownBand13Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand13Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand13BW
			// 
			upDownBand13BW.DecimalPlaces = 3;
			upDownBand13BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand13BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand13BW.Location = new System.Drawing.Point(168, 1);
			upDownBand13BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand13BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand13BW.Name = "upDownBand13BW";
			upDownBand13BW.Size = new System.Drawing.Size(60, 20);
			upDownBand13BW.TabIndex = 3;
			upDownBand13BW.Tag = "BW13";
			upDownBand13BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand13BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand12
			// 
			panelGroupBand12.Controls.Add(upDownBand12QW);
			panelGroupBand12.Controls.Add(buttonband12Bypass);
			panelGroupBand12.Controls.Add(upDownBand12Gain);
			panelGroupBand12.Controls.Add(comboBoxBand12Cut);
			panelGroupBand12.Controls.Add(comboBoxBand12Type);
			panelGroupBand12.Controls.Add(labelCounter12);
			panelGroupBand12.Controls.Add(upDownBand12Freq);
			panelGroupBand12.Controls.Add(upDownBand12BW);
			panelGroupBand12.Location = new System.Drawing.Point(0, 264);
			panelGroupBand12.Name = "panelGroupBand12";
			panelGroupBand12.Size = new System.Drawing.Size(404, 24);
			panelGroupBand12.TabIndex = 112;
			// 
			// upDownBand12QW
			// 
			upDownBand12QW.DecimalPlaces = 3;
			upDownBand12QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand12QW.Location = new System.Drawing.Point(168, 1);
			upDownBand12QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand12QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand12QW.Name = "upDownBand12QW";
			upDownBand12QW.Size = new System.Drawing.Size(60, 20);
			upDownBand12QW.TabIndex = 3;
			upDownBand12QW.Tag = "QBW12";
			upDownBand12QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand12QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// buttonband12Bypass
			// 
			buttonband12Bypass.Font = new System.Drawing.Font("Arial", 8.25F);
			buttonband12Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband12Bypass.Name = "buttonband12Bypass";
			buttonband12Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband12Bypass.TabIndex = 1024;
			buttonband12Bypass.Tag = "bypass12";
			buttonband12Bypass.Text = "Bypass";
			// 
			// upDownBand12Gain
			// 
			upDownBand12Gain.DecimalPlaces = 1;
			upDownBand12Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand12Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand12Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand12Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand12Gain.Name = "upDownBand12Gain";
			upDownBand12Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand12Gain.TabIndex = 4;
			upDownBand12Gain.Tag = "gain12";
			upDownBand12Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxBand12Cut
			// 
			comboBoxBand12Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand12Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand12Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand12Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand12Cut.Name = "comboBoxBand12Cut";
			comboBoxBand12Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand12Cut.TabIndex = 4;
			comboBoxBand12Cut.Tag = "cut12";
			comboBoxBand12Cut.Visible = false;
			// 
			// comboBoxBand12Type
			// 
			comboBoxBand12Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand12Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand12Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand12Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand12Type.Name = "comboBoxBand12Type";
			comboBoxBand12Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand12Type.TabIndex = 1;
			comboBoxBand12Type.Tag = "type12";
			// 
			// labelCounter12
			// 
			labelCounter12.BackColor = System.Drawing.Color.Transparent;
			labelCounter12.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter12.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter12.Location = new System.Drawing.Point(2, 2);
			labelCounter12.Name = "labelCounter12";
			labelCounter12.Size = new System.Drawing.Size(20, 19);
			labelCounter12.TabIndex = 0;
			labelCounter12.Text = "12";
			labelCounter12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand12Freq
			// 
			upDownBand12Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand12Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand12Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand12Freq.Name = "upDownBand12Freq";
			upDownBand12Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand12Freq.TabIndex = 2;
			upDownBand12Freq.Tag = "freq12";
			upDownBand12Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand12Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand12BW
			// 
			upDownBand12BW.DecimalPlaces = 3;
			upDownBand12BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand12BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand12BW.Location = new System.Drawing.Point(168, 1);
			upDownBand12BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand12BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand12BW.Name = "upDownBand12BW";
			upDownBand12BW.Size = new System.Drawing.Size(60, 20);
			upDownBand12BW.TabIndex = 3;
			upDownBand12BW.Tag = "BW12";
			upDownBand12BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand12BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand11
			// 
			panelGroupBand11.Controls.Add(upDownBand11QW);
			panelGroupBand11.Controls.Add(buttonband11Bypass);
			panelGroupBand11.Controls.Add(upDownBand11Gain);
			panelGroupBand11.Controls.Add(comboBoxBand11Cut);
			panelGroupBand11.Controls.Add(comboBoxBand11Type);
			panelGroupBand11.Controls.Add(labelCounter11);
			panelGroupBand11.Controls.Add(upDownBand11Freq);
			panelGroupBand11.Controls.Add(upDownBand11BW);
			panelGroupBand11.Location = new System.Drawing.Point(0, 240);
			panelGroupBand11.Name = "panelGroupBand11";
			panelGroupBand11.Size = new System.Drawing.Size(404, 24);
			panelGroupBand11.TabIndex = 111;
			// 
			// upDownBand11QW
			// 
			upDownBand11QW.DecimalPlaces = 3;
			upDownBand11QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand11QW.Location = new System.Drawing.Point(168, 1);
			upDownBand11QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand11QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand11QW.Name = "upDownBand11QW";
			upDownBand11QW.Size = new System.Drawing.Size(60, 20);
			upDownBand11QW.TabIndex = 3;
			upDownBand11QW.Tag = "QBW11";
			upDownBand11QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand11QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// buttonband11Bypass
			// 
			buttonband11Bypass.Font = new System.Drawing.Font("Arial", 8.25F);
			buttonband11Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband11Bypass.Name = "buttonband11Bypass";
			buttonband11Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband11Bypass.TabIndex = 1024;
			buttonband11Bypass.Tag = "bypass11";
			buttonband11Bypass.Text = "Bypass";
			// 
			// upDownBand11Gain
			// 
			upDownBand11Gain.DecimalPlaces = 1;
			upDownBand11Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand11Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand11Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand11Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand11Gain.Name = "upDownBand11Gain";
			upDownBand11Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand11Gain.TabIndex = 4;
			upDownBand11Gain.Tag = "gain11";
			upDownBand11Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxBand11Cut
			// 
			comboBoxBand11Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand11Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand11Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand11Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand11Cut.Name = "comboBoxBand11Cut";
			comboBoxBand11Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand11Cut.TabIndex = 4;
			comboBoxBand11Cut.Tag = "cut11";
			comboBoxBand11Cut.Visible = false;
			// 
			// comboBoxBand11Type
			// 
			comboBoxBand11Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand11Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand11Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand11Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand11Type.Name = "comboBoxBand11Type";
			comboBoxBand11Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand11Type.TabIndex = 1;
			comboBoxBand11Type.Tag = "type11";
			// 
			// labelCounter11
			// 
			labelCounter11.BackColor = System.Drawing.Color.Transparent;
			labelCounter11.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter11.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter11.Location = new System.Drawing.Point(2, 2);
			labelCounter11.Name = "labelCounter11";
			labelCounter11.Size = new System.Drawing.Size(20, 19);
			labelCounter11.TabIndex = 0;
			labelCounter11.Text = "11";
			labelCounter11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand11Freq
			// 
			upDownBand11Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand11Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand11Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand11Freq.Name = "upDownBand11Freq";
			upDownBand11Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand11Freq.TabIndex = 2;
			upDownBand11Freq.Tag = "freq11";
			upDownBand11Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand11Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand11BW
			// 
			upDownBand11BW.DecimalPlaces = 3;
			upDownBand11BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand11BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand11BW.Location = new System.Drawing.Point(168, 1);
			upDownBand11BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand11BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand11BW.Name = "upDownBand11BW";
			upDownBand11BW.Size = new System.Drawing.Size(60, 20);
			upDownBand11BW.TabIndex = 3;
			upDownBand11BW.Tag = "BW11";
			upDownBand11BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand11BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// panelGroupBand10
			// 
			panelGroupBand10.Controls.Add(upDownBand10QW);
			panelGroupBand10.Controls.Add(buttonband10Bypass);
			panelGroupBand10.Controls.Add(upDownBand10Gain);
			panelGroupBand10.Controls.Add(comboBoxBand10Cut);
			panelGroupBand10.Controls.Add(comboBoxBand10Type);
			panelGroupBand10.Controls.Add(labelCounter10);
			panelGroupBand10.Controls.Add(upDownBand10Freq);
			panelGroupBand10.Controls.Add(upDownBand10BW);
			panelGroupBand10.Location = new System.Drawing.Point(0, 216);
			panelGroupBand10.Name = "panelGroupBand10";
			panelGroupBand10.Size = new System.Drawing.Size(404, 24);
			panelGroupBand10.TabIndex = 110;
			// 
			// upDownBand10QW
			// 
			upDownBand10QW.DecimalPlaces = 3;
			upDownBand10QW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand10QW.Location = new System.Drawing.Point(168, 1);
			upDownBand10QW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand10QW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand10QW.Name = "upDownBand10QW";
			upDownBand10QW.Size = new System.Drawing.Size(60, 20);
			upDownBand10QW.TabIndex = 3;
			upDownBand10QW.Tag = "QBW10";
			upDownBand10QW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand10QW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// buttonband10Bypass
			// 
			buttonband10Bypass.Font = new System.Drawing.Font("Arial", 8.25F);
			buttonband10Bypass.Location = new System.Drawing.Point(311, 0);
			buttonband10Bypass.Name = "buttonband10Bypass";
			buttonband10Bypass.Size = new System.Drawing.Size(90, 22);
			buttonband10Bypass.TabIndex = 1024;
			buttonband10Bypass.Tag = "bypass10";
			buttonband10Bypass.Text = "Bypass";
			// 
			// upDownBand10Gain
			// 
			upDownBand10Gain.DecimalPlaces = 1;
			upDownBand10Gain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand10Gain.Location = new System.Drawing.Point(230, 1);
			upDownBand10Gain.Maximum = new decimal(new int[] { 200, 0, 0, 65536 });
			upDownBand10Gain.Minimum = new decimal(new int[] { 200, 0, 0, -2147418112 });
			upDownBand10Gain.Name = "upDownBand10Gain";
			upDownBand10Gain.Size = new System.Drawing.Size(60, 20);
			upDownBand10Gain.TabIndex = 4;
			upDownBand10Gain.Tag = "gain10";
			upDownBand10Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxBand10Cut
			// 
			comboBoxBand10Cut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand10Cut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand10Cut.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand10Cut.Location = new System.Drawing.Point(232, 0);
			comboBoxBand10Cut.Name = "comboBoxBand10Cut";
			comboBoxBand10Cut.Size = new System.Drawing.Size(76, 22);
			comboBoxBand10Cut.TabIndex = 4;
			comboBoxBand10Cut.Tag = "cut10";
			comboBoxBand10Cut.Visible = false;
			// 
			// comboBoxBand10Type
			// 
			comboBoxBand10Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxBand10Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			comboBoxBand10Type.Font = new System.Drawing.Font("Arial", 8F);
			comboBoxBand10Type.Location = new System.Drawing.Point(24, 0);
			comboBoxBand10Type.Name = "comboBoxBand10Type";
			comboBoxBand10Type.Size = new System.Drawing.Size(78, 22);
			comboBoxBand10Type.TabIndex = 1;
			comboBoxBand10Type.Tag = "type10";
			// 
			// labelCounter10
			// 
			labelCounter10.BackColor = System.Drawing.Color.Transparent;
			labelCounter10.Font = new System.Drawing.Font("Arial", 8.25F);
			labelCounter10.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			labelCounter10.Location = new System.Drawing.Point(2, 2);
			labelCounter10.Name = "labelCounter10";
			labelCounter10.Size = new System.Drawing.Size(20, 19);
			labelCounter10.TabIndex = 0;
			labelCounter10.Text = "10";
			labelCounter10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// upDownBand10Freq
			// 
			upDownBand10Freq.Location = new System.Drawing.Point(106, 1);
			upDownBand10Freq.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			upDownBand10Freq.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			upDownBand10Freq.Name = "upDownBand10Freq";
			upDownBand10Freq.Size = new System.Drawing.Size(60, 20);
			upDownBand10Freq.TabIndex = 2;
			upDownBand10Freq.Tag = "freq10";
			upDownBand10Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand10Freq.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// upDownBand10BW
			// 
			upDownBand10BW.DecimalPlaces = 3;
			upDownBand10BW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			upDownBand10BW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand10BW.Location = new System.Drawing.Point(168, 1);
			upDownBand10BW.Maximum = new decimal(new int[] { 100, 0, 0, 65536 });
			upDownBand10BW.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			upDownBand10BW.Name = "upDownBand10BW";
			upDownBand10BW.Size = new System.Drawing.Size(60, 20);
			upDownBand10BW.TabIndex = 3;
			upDownBand10BW.Tag = "BW10";
			upDownBand10BW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			upDownBand10BW.Value = new decimal(new int[] { 10, 0, 0, 65536 });
			// 
			// VariablePEQForm
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			ClientSize = new System.Drawing.Size(854, 316);
			Name = "VariablePEQForm";
			Text = "VariablePEQForm";
			panelHeader.ResumeLayout(false);
			panelBody.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand9Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand8Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand7Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand6Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand5Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand4Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand3Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand2Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand1Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand9QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand8QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand7QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand6QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand5QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand4QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand3QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand2QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand1QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand9Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand8Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand7Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand6Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand5Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand4Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand3Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand2Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand1Freq).EndInit();
			panelGroupBand1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand1BW).EndInit();
			panelGroupBand4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand4BW).EndInit();
			panelGroupBand6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand6BW).EndInit();
			panelGroupBand8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand8BW).EndInit();
			panelGroupBand2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand2BW).EndInit();
			panelGroupBand3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand3BW).EndInit();
			panelGroupBand5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand5BW).EndInit();
			panelGroupBand7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand7BW).EndInit();
			panelGroupBand9.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand9BW).EndInit();
			panel1.ResumeLayout(false);
			panelGroup.ResumeLayout(false);
			panelGroupBand16.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand16QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand16Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand16Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand16BW).EndInit();
			panelGroupBand15.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand15QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand15Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand15Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand15BW).EndInit();
			panelGroupBand14.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand14QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand14Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand14Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand14BW).EndInit();
			panelGroupBand13.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand13QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand13Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand13Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand13BW).EndInit();
			panelGroupBand12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand12QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand12Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand12Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand12BW).EndInit();
			panelGroupBand11.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand11QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand11Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand11Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand11BW).EndInit();
			panelGroupBand10.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)upDownBand10QW).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand10Gain).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand10Freq).EndInit();
			((System.ComponentModel.ISupportInitialize)upDownBand10BW).EndInit();
			ResumeLayout(false);
		}
	}
}
