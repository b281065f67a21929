namespace Norvivex.Creator.Nodes.SPModules.Views
{
    partial class AGCForm
    {
        private System.Windows.Forms.Label labelThresholdMax;
        private System.Windows.Forms.Label labelThresholdMin;
        private System.Windows.Forms.Label labelReduction;
        private System.Windows.Forms.Label labelThreshold;
        private System.Windows.Forms.Button buttonBypass;
        private System.Windows.Forms.Label labelReductionDb;
        private style.net.lib.ReductionMeter reductionMeter;
        private System.Windows.Forms.TextBox textBoxThreshold;
        private System.Windows.Forms.TrackBar trackBarThreshold;
        private System.Windows.Forms.PictureBox pictureBoxReduction;
        private System.Windows.Forms.Label labelThresholdDbfs;
        private System.Windows.Forms.ComboBox comboBoxDetectorType;
        private System.Windows.Forms.Label labelDetector;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGCForm));
            this.buttonBypass = new System.Windows.Forms.Button();
            this.labelReductionDb = new System.Windows.Forms.Label();
            this.reductionMeter = new style.net.lib.ReductionMeter();
            this.textBoxThreshold = new System.Windows.Forms.TextBox();
            this.trackBarThreshold = new System.Windows.Forms.TrackBar();
            this.pictureBoxReduction = new System.Windows.Forms.PictureBox();
            this.labelThresholdMax = new System.Windows.Forms.Label();
            this.labelThresholdMin = new System.Windows.Forms.Label();
            this.labelReduction = new System.Windows.Forms.Label();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.labelThresholdDbfs = new System.Windows.Forms.Label();
            this.labelDetector = new System.Windows.Forms.Label();
            this.comboBoxDetectorType = new System.Windows.Forms.ComboBox();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxReduction)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.comboBoxDetectorType);
            this.panelBody.Controls.Add(this.buttonBypass);
            this.panelBody.Controls.Add(this.labelReductionDb);
            this.panelBody.Controls.Add(this.reductionMeter);
            this.panelBody.Controls.Add(this.textBoxThreshold);
            this.panelBody.Controls.Add(this.trackBarThreshold);
            this.panelBody.Controls.Add(this.pictureBoxReduction);
            this.panelBody.Controls.Add(this.labelThresholdMax);
            this.panelBody.Controls.Add(this.labelThresholdMin);
            this.panelBody.Controls.Add(this.labelReduction);
            this.panelBody.Controls.Add(this.labelThreshold);
            this.panelBody.Controls.Add(this.labelThresholdDbfs);
            this.panelBody.Controls.Add(this.labelDetector);
            // 
            // buttonBypass
            // 
            this.buttonBypass.BackColor = System.Drawing.Color.Transparent;
            this.buttonBypass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBypass.BackgroundImage")));
            this.buttonBypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBypass.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBypass.Location = new System.Drawing.Point(98, 266);
            this.buttonBypass.Name = "buttonBypass";
            this.buttonBypass.Size = new System.Drawing.Size(90, 20);
            this.buttonBypass.TabIndex = 31;
            this.buttonBypass.Tag = "bypass";
            this.buttonBypass.UseVisualStyleBackColor = false;
            // 
            // labelReductionDb
            // 
            this.labelReductionDb.BackColor = System.Drawing.Color.Transparent;
            this.labelReductionDb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReductionDb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelReductionDb.Location = new System.Drawing.Point(120, 246);
            this.labelReductionDb.Name = "labelReductionDb";
            this.labelReductionDb.Size = new System.Drawing.Size(44, 15);
            this.labelReductionDb.TabIndex = 0;
            this.labelReductionDb.Text = "(dB)";
            this.labelReductionDb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // reductionMeter
            // 
            this.reductionMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("reductionMeter.BackgroundImage")));
            this.reductionMeter.Level = 0;
            this.reductionMeter.Location = new System.Drawing.Point(124, 64);
            this.reductionMeter.Name = "reductionMeter";
            this.reductionMeter.Size = new System.Drawing.Size(10, 164);
            this.reductionMeter.TabIndex = 0;
            this.reductionMeter.TabStop = false;
            this.reductionMeter.Tag = "reductionMeter";
            // 
            // textBoxThreshold
            // 
            this.textBoxThreshold.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxThreshold.Location = new System.Drawing.Point(18, 246);
            this.textBoxThreshold.Name = "textBoxThreshold";
            this.textBoxThreshold.Size = new System.Drawing.Size(42, 19);
            this.textBoxThreshold.TabIndex = 21;
            this.textBoxThreshold.Tag = "threshold";
            this.textBoxThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // trackBarThreshold
            // 
            this.trackBarThreshold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarThreshold.LargeChange = 250;
            this.trackBarThreshold.Location = new System.Drawing.Point(18, 50);
            this.trackBarThreshold.Maximum = 0;
            this.trackBarThreshold.Minimum = -4000;
            this.trackBarThreshold.Name = "trackBarThreshold";
            this.trackBarThreshold.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarThreshold.Size = new System.Drawing.Size(45, 194);
            this.trackBarThreshold.SmallChange = 50;
            this.trackBarThreshold.TabIndex = 11;
            this.trackBarThreshold.Tag = "threshold";
            this.trackBarThreshold.TickFrequency = 1000;
            // 
            // pictureBoxReduction
            // 
            this.pictureBoxReduction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxReduction.BackgroundImage")));
            this.pictureBoxReduction.Location = new System.Drawing.Point(110, 50);
            this.pictureBoxReduction.Name = "pictureBoxReduction";
            this.pictureBoxReduction.Size = new System.Drawing.Size(66, 190);
            this.pictureBoxReduction.TabIndex = 57;
            this.pictureBoxReduction.TabStop = false;
            // 
            // labelThresholdMax
            // 
            this.labelThresholdMax.BackColor = System.Drawing.Color.Transparent;
            this.labelThresholdMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThresholdMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThresholdMax.Location = new System.Drawing.Point(62, 50);
            this.labelThresholdMax.Name = "labelThresholdMax";
            this.labelThresholdMax.Size = new System.Drawing.Size(26, 26);
            this.labelThresholdMax.TabIndex = 0;
            this.labelThresholdMax.Text = "0.0";
            this.labelThresholdMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelThresholdMin
            // 
            this.labelThresholdMin.BackColor = System.Drawing.Color.Transparent;
            this.labelThresholdMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThresholdMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThresholdMin.Location = new System.Drawing.Point(62, 218);
            this.labelThresholdMin.Name = "labelThresholdMin";
            this.labelThresholdMin.Size = new System.Drawing.Size(32, 26);
            this.labelThresholdMin.TabIndex = 0;
            this.labelThresholdMin.Text = "-40.0";
            this.labelThresholdMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelReduction
            // 
            this.labelReduction.BackColor = System.Drawing.Color.Transparent;
            this.labelReduction.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReduction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelReduction.Location = new System.Drawing.Point(106, 32);
            this.labelReduction.Name = "labelReduction";
            this.labelReduction.Size = new System.Drawing.Size(73, 15);
            this.labelReduction.TabIndex = 0;
            this.labelReduction.Text = "Reduction";
            this.labelReduction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelThreshold
            // 
            this.labelThreshold.BackColor = System.Drawing.Color.Transparent;
            this.labelThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThreshold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThreshold.Location = new System.Drawing.Point(12, 32);
            this.labelThreshold.Name = "labelThreshold";
            this.labelThreshold.Size = new System.Drawing.Size(65, 15);
            this.labelThreshold.TabIndex = 0;
            this.labelThreshold.Text = "Threshold";
            this.labelThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelThresholdDbfs
            // 
            this.labelThresholdDbfs.BackColor = System.Drawing.Color.Transparent;
            this.labelThresholdDbfs.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThresholdDbfs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelThresholdDbfs.Location = new System.Drawing.Point(20, 266);
            this.labelThresholdDbfs.Name = "labelThresholdDbfs";
            this.labelThresholdDbfs.Size = new System.Drawing.Size(42, 15);
            this.labelThresholdDbfs.TabIndex = 0;
            this.labelThresholdDbfs.Text = "(dBFS)";
            this.labelThresholdDbfs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDetector
            // 
            this.labelDetector.BackColor = System.Drawing.Color.Transparent;
            this.labelDetector.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDetector.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelDetector.Location = new System.Drawing.Point(10, 8);
            this.labelDetector.Name = "labelDetector";
            this.labelDetector.Size = new System.Drawing.Size(58, 15);
            this.labelDetector.TabIndex = 0;
            this.labelDetector.Text = "Detector";
            this.labelDetector.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxDetectorType
            // 
            this.comboBoxDetectorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDetectorType.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxDetectorType.Location = new System.Drawing.Point(74, 4);
            this.comboBoxDetectorType.Name = "comboBoxDetectorType";
            this.comboBoxDetectorType.Size = new System.Drawing.Size(117, 21);
            this.comboBoxDetectorType.TabIndex = 1;
            this.comboBoxDetectorType.Tag = "detectorType";
            //
            // AGCForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(204, 342);
            this.Name = "AGCForm";
            this.Text = "AGCForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxReduction)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
