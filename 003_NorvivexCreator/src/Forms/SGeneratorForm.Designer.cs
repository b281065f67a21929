using System.Drawing;
using System.Windows.Forms;

//=============================================================================
namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// Summary description for SGeneratorForm.
	/// </summary>
	partial class SGeneratorForm : AbstractForm
	{
        //---------------------------------------------------------------------
        #region Windows Form Designer designed code

		/// <summary>
		/// This method is required for Windows Form Designer support - do not change
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SGeneratorForm));
            this.labelGain = new System.Windows.Forms.Label();
            this.trackBarGain = new System.Windows.Forms.TrackBar();
            this.textBoxGain = new System.Windows.Forms.TextBox();
            this.labelMax = new System.Windows.Forms.Label();
            this.labelZero = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.buttonMute = new System.Windows.Forms.Button();
            this.labelFreq = new System.Windows.Forms.Label();
            this.upDownFreq = new System.Windows.Forms.NumericUpDown();
            this.comboBoxSpeedType = new System.Windows.Forms.ComboBox();
            this.comboBoxNoiseType = new System.Windows.Forms.ComboBox();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownFreq)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(115, 44);
            // 
            // panelBody
            // 
            
            this.panelBody.Controls.Add(this.labelFreq);
            this.panelBody.Controls.Add(this.upDownFreq);
            this.panelBody.Controls.Add(this.comboBoxSpeedType);
            this.panelBody.Controls.Add(this.comboBoxNoiseType);
            this.panelBody.Controls.Add(this.buttonMute);
            this.panelBody.Controls.Add(this.textBoxGain);
            this.panelBody.Controls.Add(this.trackBarGain);
            this.panelBody.Controls.Add(this.labelGain);
            this.panelBody.Controls.Add(this.labelMin);
            this.panelBody.Controls.Add(this.labelZero);
            this.panelBody.Controls.Add(this.labelMax);
            this.panelBody.Size = new System.Drawing.Size(115, 301);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(-10, 8);
            this.buttonMaximum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(6, 8);
            this.buttonClose2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(6, 8);
            this.buttonClose1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(-10, 8);
            this.buttonMinimum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(-10, 8);
            this.buttonMinimum1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(-10, 8);
            this.buttonMaximum1.Size = new System.Drawing.Size(17, 18);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(24, 16);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(0, 18);
            // 
            // labelGain
            // 
            this.labelGain.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelGain.Location = new System.Drawing.Point(74, 10);
            this.labelGain.Name = "labelGain";
            this.labelGain.Size = new System.Drawing.Size(32, 17);
            this.labelGain.TabIndex = 0;
            this.labelGain.Text = "(dB)";
            this.labelGain.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // trackBarGain
            // 
            this.trackBarGain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarGain.LargeChange = 250;
            this.trackBarGain.Location = new System.Drawing.Point(24, 34);
            this.trackBarGain.Maximum = 1200;
            this.trackBarGain.Minimum = -6050;
            this.trackBarGain.Name = "trackBarGain";
            this.trackBarGain.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarGain.Size = new System.Drawing.Size(45, 204);
            this.trackBarGain.SmallChange = 50;
            this.trackBarGain.TabIndex = 2;
            this.trackBarGain.Tag = "level";
            this.trackBarGain.TickFrequency = 600;
            // 
            // textBoxGain
            // 
            this.textBoxGain.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxGain.Location = new System.Drawing.Point(24, 8);
            this.textBoxGain.Name = "textBoxGain";
            this.textBoxGain.Size = new System.Drawing.Size(42, 20);
            this.textBoxGain.TabIndex = 1;
            this.textBoxGain.Tag = "level";
            this.textBoxGain.Text = "0.0";
            this.textBoxGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelMax
            // 
            this.labelMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelMax.Location = new System.Drawing.Point(64, 34);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(28, 26);
            this.labelMax.TabIndex = 0;
            this.labelMax.Text = "+12";
            this.labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelZero
            // 
            this.labelZero.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelZero.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelZero.Location = new System.Drawing.Point(64, 64);
            this.labelZero.Name = "labelZero";
            this.labelZero.Size = new System.Drawing.Size(28, 26);
            this.labelZero.TabIndex = 0;
            this.labelZero.Text = "0";
            this.labelZero.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMin
            // 
            this.labelMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelMin.Location = new System.Drawing.Point(64, 212);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size(24, 26);
            this.labelMin.TabIndex = 0;
            this.labelMin.Text = "-∞";
            this.labelMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonMute
            // 
            this.buttonMute.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMute.BackgroundImage")));
            this.buttonMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMute.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMute.ForeColor = System.Drawing.Color.White;
            this.buttonMute.Location = new System.Drawing.Point(12, 274);
            this.buttonMute.Name = "buttonMute";
            this.buttonMute.Size = new System.Drawing.Size(90, 19);
            this.buttonMute.TabIndex = 6;
            this.buttonMute.Tag = "mute";
            // 
            // labelFreq
            // 
            this.labelFreq.BackColor = System.Drawing.Color.Transparent;
            this.labelFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelFreq.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelFreq.Location = new System.Drawing.Point(76, 252);
            this.labelFreq.Name = "labelFreq";
            this.labelFreq.Size = new System.Drawing.Size(26, 14);
            this.labelFreq.TabIndex = 16;
            this.labelFreq.Tag = "";
            this.labelFreq.Text = "(Hz)";
            this.labelFreq.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // upDownFreq
            // 
            this.upDownFreq.Location = new System.Drawing.Point(12, 246);
            this.upDownFreq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.upDownFreq.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownFreq.Name = "upDownFreq";
            this.upDownFreq.Size = new System.Drawing.Size(64, 20);
            this.upDownFreq.TabIndex = 13;
            this.upDownFreq.Tag = "freq";
            this.upDownFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownFreq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // comboBoxSpeedType
            // 
            this.comboBoxSpeedType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeedType.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxSpeedType.Location = new System.Drawing.Point(12, 246);
            this.comboBoxSpeedType.Name = "comboBoxSpeedType";
            this.comboBoxSpeedType.Size = new System.Drawing.Size(90, 21);
            this.comboBoxSpeedType.TabIndex = 15;
            this.comboBoxSpeedType.Tag = "speedType";
            // 
            // comboBoxNoiseType
            // 
            this.comboBoxNoiseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNoiseType.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxNoiseType.Location = new System.Drawing.Point(12, 246);
            this.comboBoxNoiseType.Name = "comboBoxNoiseType";
            this.comboBoxNoiseType.Size = new System.Drawing.Size(90, 21);
            this.comboBoxNoiseType.TabIndex = 14;
            this.comboBoxNoiseType.Tag = "noiseType";
            // 
            // SGeneratorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(115, 345);
            this.Name = "SGeneratorForm";
            this.Text = "SGeneratorForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownFreq)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

        //---------------------------------------------------------------------
        #region Variables

        /// <summary>
        /// Управляемые контролы визуального отображения.
        /// </summary>
        private Label labelGain;
        private TrackBar trackBarGain;
        private TextBox textBoxGain;
        private Label labelMax;
        private Label labelZero;
        private Label labelMin;
        private Button buttonMute;
        private Label labelFreq;
        private NumericUpDown upDownFreq;
        private ComboBox comboBoxNoiseType;
        private ComboBox comboBoxSpeedType;

		#endregion
	}
}
