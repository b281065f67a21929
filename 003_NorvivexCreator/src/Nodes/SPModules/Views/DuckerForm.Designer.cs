namespace Norvivex.Creator.Nodes.SPModules.Views
{
    partial class DuckerForm
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (Components != null))
            {
                Components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuckerForm));
            this.buttonBypass = new System.Windows.Forms.Button();
            this.labelHoldMax = new System.Windows.Forms.Label();
            this.labelHoldMin = new System.Windows.Forms.Label();
            this.labelReductionDb = new System.Windows.Forms.Label();
            this.reductionMeter = new style.net.lib.ReductionMeter();
            this.textBoxHold = new System.Windows.Forms.TextBox();
            this.textBoxAttack = new System.Windows.Forms.TextBox();
            this.textBoxRange = new System.Windows.Forms.TextBox();
            this.textBoxThreshold = new System.Windows.Forms.TextBox();
            this.trackBarHold = new System.Windows.Forms.TrackBar();
            this.trackBarAttack = new System.Windows.Forms.TrackBar();
            this.trackBarRange = new System.Windows.Forms.TrackBar();
            this.trackBarThreshold = new System.Windows.Forms.TrackBar();
            this.pictureBoxReduction = new System.Windows.Forms.PictureBox();
            this.labelAttackMax = new System.Windows.Forms.Label();
            this.labelAttackMin = new System.Windows.Forms.Label();
            this.labelRangeMax = new System.Windows.Forms.Label();
            this.labelRangeMin = new System.Windows.Forms.Label();
            this.labelThresholdMax = new System.Windows.Forms.Label();
            this.labelThresholdMin = new System.Windows.Forms.Label();
            this.labelReduction = new System.Windows.Forms.Label();
            this.labelHold = new System.Windows.Forms.Label();
            this.labelAttack = new System.Windows.Forms.Label();
            this.labelRange = new System.Windows.Forms.Label();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.labelHoldMsec = new System.Windows.Forms.Label();
            this.labelAttackMsec = new System.Windows.Forms.Label();
            this.labelThresholdDbfs = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelDecayMax = new System.Windows.Forms.Label();
            this.labelDecayMin = new System.Windows.Forms.Label();
            this.textBoxDecay = new System.Windows.Forms.TextBox();
            this.trackBarDecay = new System.Windows.Forms.TrackBar();
            this.labelDecay = new System.Windows.Forms.Label();
            this.labelDecayMsec = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dataPlotter = new style.net.lib.DuckerPlotter();
            this.labelActivity1 = new System.Windows.Forms.Label();
            this.buttonTestB1 = new System.Windows.Forms.Button();
            this.buttonTestA1 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.logicGroupBox = new System.Windows.Forms.GroupBox();
            this.buttonInvert = new System.Windows.Forms.Button();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAttack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxReduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDecay)).BeginInit();
            this.logicGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.logicGroupBox);
            this.panelBody.Controls.Add(this.label5);
            this.panelBody.Controls.Add(this.labelDecayMax);
            this.panelBody.Controls.Add(this.labelDecayMin);
            this.panelBody.Controls.Add(this.textBoxDecay);
            this.panelBody.Controls.Add(this.trackBarDecay);
            this.panelBody.Controls.Add(this.reductionMeter);
            this.panelBody.Controls.Add(this.textBoxHold);
            this.panelBody.Controls.Add(this.textBoxAttack);
            this.panelBody.Controls.Add(this.textBoxRange);
            this.panelBody.Controls.Add(this.textBoxThreshold);
            this.panelBody.Controls.Add(this.trackBarHold);
            this.panelBody.Controls.Add(this.trackBarAttack);
            this.panelBody.Controls.Add(this.trackBarRange);
            this.panelBody.Controls.Add(this.trackBarThreshold);
            this.panelBody.Controls.Add(this.labelDecay);
            this.panelBody.Controls.Add(this.labelDecayMsec);
            this.panelBody.Controls.Add(this.label3);
            this.panelBody.Controls.Add(this.label4);
            this.panelBody.Controls.Add(this.label2);
            this.panelBody.Controls.Add(this.label1);
            this.panelBody.Controls.Add(this.buttonBypass);
            this.panelBody.Controls.Add(this.labelHoldMax);
            this.panelBody.Controls.Add(this.labelHoldMin);
            this.panelBody.Controls.Add(this.labelReductionDb);
            this.panelBody.Controls.Add(this.pictureBoxReduction);
            this.panelBody.Controls.Add(this.labelAttackMax);
            this.panelBody.Controls.Add(this.labelAttackMin);
            this.panelBody.Controls.Add(this.labelRangeMax);
            this.panelBody.Controls.Add(this.labelRangeMin);
            this.panelBody.Controls.Add(this.labelThresholdMax);
            this.panelBody.Controls.Add(this.labelThresholdMin);
            this.panelBody.Controls.Add(this.labelReduction);
            this.panelBody.Controls.Add(this.labelHold);
            this.panelBody.Controls.Add(this.labelAttack);
            this.panelBody.Controls.Add(this.labelRange);
            this.panelBody.Controls.Add(this.labelThreshold);
            this.panelBody.Controls.Add(this.labelHoldMsec);
            this.panelBody.Controls.Add(this.labelAttackMsec);
            this.panelBody.Controls.Add(this.labelThresholdDbfs);
            this.panelBody.Controls.Add(this.dataPlotter);
            // 
            // buttonBypass
            // 
            this.buttonBypass.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass.BackgroundImage")));
            this.buttonBypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass.Location = new System.Drawing.Point(442, 258);
            this.buttonBypass.Name = "buttonBypass";
            this.buttonBypass.Size = new System.Drawing.Size(90, 20);
            this.buttonBypass.TabIndex = 62;
            this.buttonBypass.Tag = "bypass";
            this.buttonBypass.UseVisualStyleBackColor = false;
            // 
            // labelHoldMax
            // 
            this.labelHoldMax.BackColor = System.Drawing.Color.Transparent;
            this.labelHoldMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHoldMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelHoldMax.Location = new System.Drawing.Point(314, 42);
            this.labelHoldMax.Name = "labelHoldMax";
            this.labelHoldMax.Size = new System.Drawing.Size(30, 26);
            this.labelHoldMax.TabIndex = 0;
            this.labelHoldMax.Text = "1000";
            this.labelHoldMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHoldMin
            // 
            this.labelHoldMin.BackColor = System.Drawing.Color.Transparent;
            this.labelHoldMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHoldMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelHoldMin.Location = new System.Drawing.Point(314, 210);
            this.labelHoldMin.Name = "labelHoldMin";
            this.labelHoldMin.Size = new System.Drawing.Size(26, 26);
            this.labelHoldMin.TabIndex = 0;
            this.labelHoldMin.Text = "0";
            this.labelHoldMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelReductionDb
            // 
            this.labelReductionDb.BackColor = System.Drawing.Color.Transparent;
            this.labelReductionDb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReductionDb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelReductionDb.Location = new System.Drawing.Point(464, 238);
            this.labelReductionDb.Name = "labelReductionDb";
            this.labelReductionDb.Size = new System.Drawing.Size(44, 15);
            this.labelReductionDb.TabIndex = 0;
            this.labelReductionDb.Text = "(dB)";
            this.labelReductionDb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // reductionMeter
            // 
            this.reductionMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("reductionMeter.BackgroundImage")));
            this.reductionMeter.Level = 0D;
            this.reductionMeter.Location = new System.Drawing.Point(468, 56);
            this.reductionMeter.Name = "reductionMeter";
            this.reductionMeter.Size = new System.Drawing.Size(10, 164);
            this.reductionMeter.TabIndex = 0;
            this.reductionMeter.TabStop = false;
            this.reductionMeter.Tag = "reductionMeter";
            // 
            // textBoxHold
            // 
            this.textBoxHold.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxHold.Location = new System.Drawing.Point(270, 238);
            this.textBoxHold.Name = "textBoxHold";
            this.textBoxHold.Size = new System.Drawing.Size(42, 19);
            this.textBoxHold.TabIndex = 14;
            this.textBoxHold.Tag = "hold";
            this.textBoxHold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxAttack
            // 
            this.textBoxAttack.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxAttack.Location = new System.Drawing.Point(186, 238);
            this.textBoxAttack.Name = "textBoxAttack";
            this.textBoxAttack.Size = new System.Drawing.Size(41, 19);
            this.textBoxAttack.TabIndex = 13;
            this.textBoxAttack.Tag = "attack";
            this.textBoxAttack.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxRange
            // 
            this.textBoxRange.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxRange.Location = new System.Drawing.Point(100, 238);
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.Size = new System.Drawing.Size(42, 19);
            this.textBoxRange.TabIndex = 12;
            this.textBoxRange.Tag = "range";
            this.textBoxRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxThreshold
            // 
            this.textBoxThreshold.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxThreshold.Location = new System.Drawing.Point(18, 238);
            this.textBoxThreshold.Name = "textBoxThreshold";
            this.textBoxThreshold.Size = new System.Drawing.Size(42, 19);
            this.textBoxThreshold.TabIndex = 11;
            this.textBoxThreshold.Tag = "threshold";
            this.textBoxThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // trackBarHold
            // 
            this.trackBarHold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarHold.LargeChange = 500;
            this.trackBarHold.Location = new System.Drawing.Point(270, 42);
            this.trackBarHold.Maximum = 100000;
            this.trackBarHold.Name = "trackBarHold";
            this.trackBarHold.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarHold.Size = new System.Drawing.Size(45, 194);
            this.trackBarHold.SmallChange = 100;
            this.trackBarHold.TabIndex = 4;
            this.trackBarHold.Tag = "hold";
            this.trackBarHold.TickFrequency = 10000;
            this.trackBarHold.Value = 10;
            // 
            // trackBarAttack
            // 
            this.trackBarAttack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarAttack.LargeChange = 250;
            this.trackBarAttack.Location = new System.Drawing.Point(184, 42);
            this.trackBarAttack.Maximum = 10000;
            this.trackBarAttack.Minimum = 50;
            this.trackBarAttack.Name = "trackBarAttack";
            this.trackBarAttack.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarAttack.Size = new System.Drawing.Size(45, 194);
            this.trackBarAttack.SmallChange = 50;
            this.trackBarAttack.TabIndex = 3;
            this.trackBarAttack.Tag = "attack";
            this.trackBarAttack.TickFrequency = 2500;
            this.trackBarAttack.Value = 50;
            // 
            // trackBarRange
            // 
            this.trackBarRange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarRange.LargeChange = 250;
            this.trackBarRange.Location = new System.Drawing.Point(100, 42);
            this.trackBarRange.Maximum = 0;
            this.trackBarRange.Minimum = -6000;
            this.trackBarRange.Name = "trackBarRange";
            this.trackBarRange.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarRange.Size = new System.Drawing.Size(45, 194);
            this.trackBarRange.SmallChange = 50;
            this.trackBarRange.TabIndex = 2;
            this.trackBarRange.Tag = "range";
            this.trackBarRange.TickFrequency = 1000;
            // 
            // trackBarThreshold
            // 
            this.trackBarThreshold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarThreshold.LargeChange = 250;
            this.trackBarThreshold.Location = new System.Drawing.Point(18, 42);
            this.trackBarThreshold.Maximum = 0;
            this.trackBarThreshold.Minimum = -4000;
            this.trackBarThreshold.Name = "trackBarThreshold";
            this.trackBarThreshold.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarThreshold.Size = new System.Drawing.Size(45, 194);
            this.trackBarThreshold.SmallChange = 50;
            this.trackBarThreshold.TabIndex = 1;
            this.trackBarThreshold.Tag = "threshold";
            this.trackBarThreshold.TickFrequency = 1000;
            // 
            // pictureBoxReduction
            // 
            this.pictureBoxReduction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxReduction.BackgroundImage")));
            this.pictureBoxReduction.Location = new System.Drawing.Point(454, 42);
            this.pictureBoxReduction.Name = "pictureBoxReduction";
            this.pictureBoxReduction.Size = new System.Drawing.Size(66, 190);
            this.pictureBoxReduction.TabIndex = 57;
            this.pictureBoxReduction.TabStop = false;
            // 
            // labelAttackMax
            // 
            this.labelAttackMax.BackColor = System.Drawing.Color.Transparent;
            this.labelAttackMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAttackMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelAttackMax.Location = new System.Drawing.Point(228, 42);
            this.labelAttackMax.Name = "labelAttackMax";
            this.labelAttackMax.Size = new System.Drawing.Size(34, 26);
            this.labelAttackMax.TabIndex = 0;
            this.labelAttackMax.Text = "100.0";
            this.labelAttackMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAttackMin
            // 
            this.labelAttackMin.BackColor = System.Drawing.Color.Transparent;
            this.labelAttackMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAttackMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelAttackMin.Location = new System.Drawing.Point(228, 210);
            this.labelAttackMin.Name = "labelAttackMin";
            this.labelAttackMin.Size = new System.Drawing.Size(26, 26);
            this.labelAttackMin.TabIndex = 0;
            this.labelAttackMin.Text = "0.5";
            this.labelAttackMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelRangeMax
            // 
            this.labelRangeMax.BackColor = System.Drawing.Color.Transparent;
            this.labelRangeMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRangeMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelRangeMax.Location = new System.Drawing.Point(144, 42);
            this.labelRangeMax.Name = "labelRangeMax";
            this.labelRangeMax.Size = new System.Drawing.Size(26, 26);
            this.labelRangeMax.TabIndex = 0;
            this.labelRangeMax.Text = "0";
            this.labelRangeMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelRangeMin
            // 
            this.labelRangeMin.BackColor = System.Drawing.Color.Transparent;
            this.labelRangeMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRangeMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelRangeMin.Location = new System.Drawing.Point(144, 210);
            this.labelRangeMin.Name = "labelRangeMin";
            this.labelRangeMin.Size = new System.Drawing.Size(26, 26);
            this.labelRangeMin.TabIndex = 0;
            this.labelRangeMin.Text = "-60";
            this.labelRangeMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelThresholdMax
            // 
            this.labelThresholdMax.BackColor = System.Drawing.Color.Transparent;
            this.labelThresholdMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThresholdMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThresholdMax.Location = new System.Drawing.Point(62, 42);
            this.labelThresholdMax.Name = "labelThresholdMax";
            this.labelThresholdMax.Size = new System.Drawing.Size(26, 26);
            this.labelThresholdMax.TabIndex = 0;
            this.labelThresholdMax.Text = "0";
            this.labelThresholdMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelThresholdMin
            // 
            this.labelThresholdMin.BackColor = System.Drawing.Color.Transparent;
            this.labelThresholdMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThresholdMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThresholdMin.Location = new System.Drawing.Point(62, 210);
            this.labelThresholdMin.Name = "labelThresholdMin";
            this.labelThresholdMin.Size = new System.Drawing.Size(26, 26);
            this.labelThresholdMin.TabIndex = 0;
            this.labelThresholdMin.Text = "-40";
            this.labelThresholdMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelReduction
            // 
            this.labelReduction.BackColor = System.Drawing.Color.Transparent;
            this.labelReduction.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReduction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelReduction.Location = new System.Drawing.Point(450, 24);
            this.labelReduction.Name = "labelReduction";
            this.labelReduction.Size = new System.Drawing.Size(73, 15);
            this.labelReduction.TabIndex = 0;
            this.labelReduction.Text = "Reduction";
            this.labelReduction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHold
            // 
            this.labelHold.BackColor = System.Drawing.Color.Transparent;
            this.labelHold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelHold.Location = new System.Drawing.Point(264, 24);
            this.labelHold.Name = "labelHold";
            this.labelHold.Size = new System.Drawing.Size(57, 15);
            this.labelHold.TabIndex = 0;
            this.labelHold.Text = "Hold";
            this.labelHold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelAttack
            // 
            this.labelAttack.BackColor = System.Drawing.Color.Transparent;
            this.labelAttack.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAttack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelAttack.Location = new System.Drawing.Point(180, 24);
            this.labelAttack.Name = "labelAttack";
            this.labelAttack.Size = new System.Drawing.Size(52, 15);
            this.labelAttack.TabIndex = 0;
            this.labelAttack.Text = "Attack";
            this.labelAttack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRange
            // 
            this.labelRange.BackColor = System.Drawing.Color.Transparent;
            this.labelRange.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelRange.Location = new System.Drawing.Point(102, 24);
            this.labelRange.Name = "labelRange";
            this.labelRange.Size = new System.Drawing.Size(41, 15);
            this.labelRange.TabIndex = 0;
            this.labelRange.Text = "Range";
            this.labelRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelThreshold
            // 
            this.labelThreshold.BackColor = System.Drawing.Color.Transparent;
            this.labelThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThreshold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThreshold.Location = new System.Drawing.Point(12, 24);
            this.labelThreshold.Name = "labelThreshold";
            this.labelThreshold.Size = new System.Drawing.Size(65, 15);
            this.labelThreshold.TabIndex = 0;
            this.labelThreshold.Text = "Threshold";
            this.labelThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHoldMsec
            // 
            this.labelHoldMsec.BackColor = System.Drawing.Color.Transparent;
            this.labelHoldMsec.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHoldMsec.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelHoldMsec.Location = new System.Drawing.Point(270, 258);
            this.labelHoldMsec.Name = "labelHoldMsec";
            this.labelHoldMsec.Size = new System.Drawing.Size(44, 15);
            this.labelHoldMsec.TabIndex = 0;
            this.labelHoldMsec.Text = "(msec)";
            this.labelHoldMsec.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelAttackMsec
            // 
            this.labelAttackMsec.BackColor = System.Drawing.Color.Transparent;
            this.labelAttackMsec.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAttackMsec.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelAttackMsec.Location = new System.Drawing.Point(184, 258);
            this.labelAttackMsec.Name = "labelAttackMsec";
            this.labelAttackMsec.Size = new System.Drawing.Size(42, 15);
            this.labelAttackMsec.TabIndex = 0;
            this.labelAttackMsec.Text = "(msec)";
            this.labelAttackMsec.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelThresholdDbfs
            // 
            this.labelThresholdDbfs.BackColor = System.Drawing.Color.Transparent;
            this.labelThresholdDbfs.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThresholdDbfs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThresholdDbfs.Location = new System.Drawing.Point(20, 258);
            this.labelThresholdDbfs.Name = "labelThresholdDbfs";
            this.labelThresholdDbfs.Size = new System.Drawing.Size(42, 15);
            this.labelThresholdDbfs.TabIndex = 0;
            this.labelThresholdDbfs.Text = "(dBFS)";
            this.labelThresholdDbfs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(642, 222);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "(dBFS)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(642, 210);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "In";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(536, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "Out";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(536, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 14);
            this.label4.TabIndex = 0;
            this.label4.Text = "(dBFS)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDecayMax
            // 
            this.labelDecayMax.BackColor = System.Drawing.Color.Transparent;
            this.labelDecayMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecayMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelDecayMax.Location = new System.Drawing.Point(400, 42);
            this.labelDecayMax.Name = "labelDecayMax";
            this.labelDecayMax.Size = new System.Drawing.Size(36, 26);
            this.labelDecayMax.TabIndex = 0;
            this.labelDecayMax.Text = "50000";
            this.labelDecayMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDecayMin
            // 
            this.labelDecayMin.BackColor = System.Drawing.Color.Transparent;
            this.labelDecayMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecayMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelDecayMin.Location = new System.Drawing.Point(400, 210);
            this.labelDecayMin.Name = "labelDecayMin";
            this.labelDecayMin.Size = new System.Drawing.Size(26, 26);
            this.labelDecayMin.TabIndex = 0;
            this.labelDecayMin.Text = "5";
            this.labelDecayMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDecay
            // 
            this.textBoxDecay.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxDecay.Location = new System.Drawing.Point(356, 238);
            this.textBoxDecay.Name = "textBoxDecay";
            this.textBoxDecay.Size = new System.Drawing.Size(42, 19);
            this.textBoxDecay.TabIndex = 15;
            this.textBoxDecay.Tag = "decay";
            this.textBoxDecay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // trackBarDecay
            // 
            this.trackBarDecay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarDecay.LargeChange = 500;
            this.trackBarDecay.Location = new System.Drawing.Point(356, 42);
            this.trackBarDecay.Maximum = 5000000;
            this.trackBarDecay.Minimum = 500;
            this.trackBarDecay.Name = "trackBarDecay";
            this.trackBarDecay.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarDecay.Size = new System.Drawing.Size(45, 194);
            this.trackBarDecay.SmallChange = 100;
            this.trackBarDecay.TabIndex = 5;
            this.trackBarDecay.Tag = "decay";
            this.trackBarDecay.TickFrequency = 500000;
            this.trackBarDecay.Value = 500;
            // 
            // labelDecay
            // 
            this.labelDecay.BackColor = System.Drawing.Color.Transparent;
            this.labelDecay.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelDecay.Location = new System.Drawing.Point(350, 24);
            this.labelDecay.Name = "labelDecay";
            this.labelDecay.Size = new System.Drawing.Size(57, 15);
            this.labelDecay.TabIndex = 0;
            this.labelDecay.Text = "Decay";
            this.labelDecay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDecayMsec
            // 
            this.labelDecayMsec.BackColor = System.Drawing.Color.Transparent;
            this.labelDecayMsec.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecayMsec.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelDecayMsec.Location = new System.Drawing.Point(356, 258);
            this.labelDecayMsec.Name = "labelDecayMsec";
            this.labelDecayMsec.Size = new System.Drawing.Size(44, 15);
            this.labelDecayMsec.TabIndex = 0;
            this.labelDecayMsec.Text = "(msec)";
            this.labelDecayMsec.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label5.Location = new System.Drawing.Point(100, 258);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 15);
            this.label5.TabIndex = 0;
            this.label5.Text = "(dB)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataPlotter
            // 
            this.dataPlotter.BorderBottom = 50;
            this.dataPlotter.BorderLeft = 50;
            this.dataPlotter.BorderRight = 30;
            this.dataPlotter.BorderTop = 30;
            this.dataPlotter.ColorAxis = System.Drawing.Color.Black;
            this.dataPlotter.ColorBg = System.Drawing.Color.White;
            this.dataPlotter.ColorDraw = System.Drawing.Color.DarkBlue;
            this.dataPlotter.ColorDrawRef = System.Drawing.Color.LightSteelBlue;
            this.dataPlotter.ColorDrawTemp = System.Drawing.Color.Green;
            this.dataPlotter.ColorGrid = System.Drawing.Color.Black;
            this.dataPlotter.DisplayUnit = false;
            this.dataPlotter.DrawMode = style.net.lib.DataPlotter.DrawModeType.LINE;
            this.dataPlotter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataPlotter.FontAxis = new System.Drawing.Font("Arial", 8F);
            this.dataPlotter.InvertGraph = false;
            this.dataPlotter.Location = new System.Drawing.Point(536, 12);
            this.dataPlotter.Name = "dataPlotter";
            this.dataPlotter.PenWidth = 2;
            this.dataPlotter.PlotNumber = 0;
            this.dataPlotter.RefLineLoad = true;
            this.dataPlotter.Size = new System.Drawing.Size(236, 228);
            this.dataPlotter.TabIndex = 0;
            this.dataPlotter.TabStop = false;
            this.dataPlotter.VisibleRef = false;
            this.dataPlotter.XData = null;
            this.dataPlotter.XData1 = null;
            this.dataPlotter.XData2 = null;
            this.dataPlotter.XDataRef = null;
            this.dataPlotter.XGrid = 20;
            this.dataPlotter.XHData = null;
            this.dataPlotter.XLData = null;
            this.dataPlotter.XLogBase = 0;
            this.dataPlotter.XM1Data = null;
            this.dataPlotter.XM2Data = null;
            this.dataPlotter.XRangeEnd = 0;
            this.dataPlotter.XRangeStart = -80;
            this.dataPlotter.YData = null;
            this.dataPlotter.YData1 = null;
            this.dataPlotter.YData2 = null;
            this.dataPlotter.YDataRef = null;
            this.dataPlotter.YGrid = 20;
            this.dataPlotter.YHData = null;
            this.dataPlotter.YLData = null;
            this.dataPlotter.YLogBase = 0;
            this.dataPlotter.YM1Data = null;
            this.dataPlotter.YM2Data = null;
            this.dataPlotter.YRangeEnd = 0;
            this.dataPlotter.YRangeStart = -80;
            // 
            // labelActivity1
            // 
            this.labelActivity1.BackColor = System.Drawing.Color.Lavender;
            this.labelActivity1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelActivity1.Location = new System.Drawing.Point(20, 25);
            this.labelActivity1.Name = "labelActivity1";
            this.labelActivity1.Size = new System.Drawing.Size(28, 20);
            this.labelActivity1.TabIndex = 206;
            // 
            // buttonTestB1
            // 
            this.buttonTestB1.BackColor = System.Drawing.Color.Transparent;
            this.buttonTestB1.Font = new System.Drawing.Font("Arial", 7F);
            this.buttonTestB1.Location = new System.Drawing.Point(124, 24);
            this.buttonTestB1.Name = "buttonTestB1";
            this.buttonTestB1.Size = new System.Drawing.Size(32, 22);
            this.buttonTestB1.TabIndex = 205;
            this.buttonTestB1.Tag = "";
            this.buttonTestB1.Text = "OFF";
            this.buttonTestB1.UseVisualStyleBackColor = false;
            this.buttonTestB1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTestBMouseDown);
            // 
            // buttonTestA1
            // 
            this.buttonTestA1.BackColor = System.Drawing.Color.Transparent;
            this.buttonTestA1.Font = new System.Drawing.Font("Arial", 7F);
            this.buttonTestA1.Location = new System.Drawing.Point(89, 24);
            this.buttonTestA1.Name = "buttonTestA1";
            this.buttonTestA1.Size = new System.Drawing.Size(32, 22);
            this.buttonTestA1.TabIndex = 204;
            this.buttonTestA1.Tag = "";
            this.buttonTestA1.Text = "ON";
            this.buttonTestA1.UseVisualStyleBackColor = false;
            this.buttonTestA1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTestAMouseDown);
            this.buttonTestA1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTestAMouseUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(56, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 14);
            this.label8.TabIndex = 210;
            this.label8.Text = "Test";
            // 
            // logicGroupBox
            // 
            this.logicGroupBox.Controls.Add(this.buttonInvert);
            this.logicGroupBox.Controls.Add(this.label8);
            this.logicGroupBox.Controls.Add(this.buttonTestA1);
            this.logicGroupBox.Controls.Add(this.buttonTestB1);
            this.logicGroupBox.Controls.Add(this.labelActivity1);
            this.logicGroupBox.Location = new System.Drawing.Point(538, 246);
            this.logicGroupBox.Name = "logicGroupBox";
            this.logicGroupBox.Size = new System.Drawing.Size(233, 54);
            this.logicGroupBox.TabIndex = 222;
            this.logicGroupBox.TabStop = false;
            this.logicGroupBox.Text = "Logic Output";
            // 
            // buttonInvert
            // 
            this.buttonInvert.Font = new System.Drawing.Font("Arial", 7F);
            this.buttonInvert.Location = new System.Drawing.Point(159, 24);
            this.buttonInvert.Name = "buttonInvert";
            this.buttonInvert.Size = new System.Drawing.Size(60, 22);
            this.buttonInvert.TabIndex = 211;
            this.buttonInvert.Tag = "";
            this.buttonInvert.Text = "INVERT";
            this.buttonInvert.UseVisualStyleBackColor = true;
            this.buttonInvert.Click += new System.EventHandler(this.buttonInvert_Click);
            // 
            // DuckerForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(783, 353);
            this.Name = "DuckerForm";
            this.Text = "DuckerForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAttack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxReduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDecay)).EndInit();
            this.logicGroupBox.ResumeLayout(false);
            this.logicGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelAttackMax;
        private System.Windows.Forms.Label labelAttackMin;
        private System.Windows.Forms.Label labelThresholdMax;
        private System.Windows.Forms.Label labelThresholdMin;
        private System.Windows.Forms.Label labelReduction;
        private System.Windows.Forms.Label labelAttack;
        private System.Windows.Forms.Label labelThreshold;
        private System.Windows.Forms.Button buttonBypass;
        private System.Windows.Forms.Label labelReductionDb;
        private style.net.lib.ReductionMeter reductionMeter;
        private System.Windows.Forms.TextBox textBoxAttack;
        private System.Windows.Forms.TextBox textBoxThreshold;
        private System.Windows.Forms.TrackBar trackBarAttack;
        private System.Windows.Forms.TrackBar trackBarThreshold;
        private System.Windows.Forms.PictureBox pictureBoxReduction;
        private System.Windows.Forms.Label labelAttackMsec;
        private System.Windows.Forms.Label labelThresholdDbfs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelRangeMax;
        private System.Windows.Forms.Label labelRangeMin;
        private System.Windows.Forms.Label labelRange;
        private System.Windows.Forms.Label labelHoldMax;
        private System.Windows.Forms.Label labelHoldMin;
        private System.Windows.Forms.TextBox textBoxHold;
        private System.Windows.Forms.TextBox textBoxRange;
        private System.Windows.Forms.TrackBar trackBarHold;
        private System.Windows.Forms.TrackBar trackBarRange;
        private System.Windows.Forms.Label labelHold;
        private System.Windows.Forms.Label labelHoldMsec;
        private System.Windows.Forms.Label labelDecayMax;
        private System.Windows.Forms.Label labelDecayMin;
        private System.Windows.Forms.TextBox textBoxDecay;
        private System.Windows.Forms.TrackBar trackBarDecay;
        private System.Windows.Forms.Label labelDecay;
        private System.Windows.Forms.Label labelDecayMsec;
        private style.net.lib.DuckerPlotter dataPlotter;
        private System.Windows.Forms.Label labelActivity1;
        private System.Windows.Forms.Button buttonTestB1;
        private System.Windows.Forms.Button buttonTestA1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox logicGroupBox;
        private System.Windows.Forms.Button buttonInvert;
    }
}
