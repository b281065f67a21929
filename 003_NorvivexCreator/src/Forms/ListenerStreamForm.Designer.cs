namespace Norvivex.Creator.Forms
{
	partial class ListenerStreamForm
	{
        #region Windows Form Designer generated code

        private System.Drawing.Color offColor = System.Drawing.Color.LightGray;
        private System.Drawing.Color muteOnColor = System.Drawing.Color.Crimson;
        private System.Drawing.Point _screenMousePoint = System.Drawing.Point.Empty;
        private System.Windows.Forms.Label labelDb;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDb = new System.Windows.Forms.Label();
            this.txtLevel1 = new System.Windows.Forms.TextBox();
            this.lblRx1 = new System.Windows.Forms.Label();
            this.btnMute1 = new System.Windows.Forms.Button();
            this.btnMute2 = new System.Windows.Forms.Button();
            this.lblRx2 = new System.Windows.Forms.Label();
            this.txtLevel2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnMute3 = new System.Windows.Forms.Button();
            this.lblRx3 = new System.Windows.Forms.Label();
            this.txtLevel3 = new System.Windows.Forms.TextBox();
            this.btnMute4 = new System.Windows.Forms.Button();
            this.lblRx4 = new System.Windows.Forms.Label();
            this.txtLevel4 = new System.Windows.Forms.TextBox();
            this.btnMute5 = new System.Windows.Forms.Button();
            this.lblRx5 = new System.Windows.Forms.Label();
            this.txtLevel5 = new System.Windows.Forms.TextBox();
            this.btnMute6 = new System.Windows.Forms.Button();
            this.lblRx6 = new System.Windows.Forms.Label();
            this.txtLevel6 = new System.Windows.Forms.TextBox();
            this.btnMute7 = new System.Windows.Forms.Button();
            this.lblRx7 = new System.Windows.Forms.Label();
            this.txtLevel7 = new System.Windows.Forms.TextBox();
            this.btnMute8 = new System.Windows.Forms.Button();
            this.lblRx8 = new System.Windows.Forms.Label();
            this.txtLevel8 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericBundle = new System.Windows.Forms.NumericUpDown();
            this.lblBitDepth = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.LED_1 = new System.Windows.Forms.Label();
            this.LED_8 = new System.Windows.Forms.Label();
            this.LED_7 = new System.Windows.Forms.Label();
            this.LED_6 = new System.Windows.Forms.Label();
            this.LED_5 = new System.Windows.Forms.Label();
            this.LED_4 = new System.Windows.Forms.Label();
            this.LED_3 = new System.Windows.Forms.Label();
            this.LED_2 = new System.Windows.Forms.Label();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericBundle)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(253, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.LED_8);
            this.panelBody.Controls.Add(this.LED_7);
            this.panelBody.Controls.Add(this.LED_6);
            this.panelBody.Controls.Add(this.LED_5);
            this.panelBody.Controls.Add(this.LED_4);
            this.panelBody.Controls.Add(this.LED_3);
            this.panelBody.Controls.Add(this.LED_2);
            this.panelBody.Controls.Add(this.LED_1);
            this.panelBody.Controls.Add(this.groupBox1);
            this.panelBody.Controls.Add(this.btnMute8);
            this.panelBody.Controls.Add(this.txtLevel8);
            this.panelBody.Controls.Add(this.btnMute7);
            this.panelBody.Controls.Add(this.txtLevel7);
            this.panelBody.Controls.Add(this.btnMute6);
            this.panelBody.Controls.Add(this.txtLevel6);
            this.panelBody.Controls.Add(this.btnMute5);
            this.panelBody.Controls.Add(this.txtLevel5);
            this.panelBody.Controls.Add(this.btnMute4);
            this.panelBody.Controls.Add(this.txtLevel4);
            this.panelBody.Controls.Add(this.btnMute3);
            this.panelBody.Controls.Add(this.txtLevel3);
            this.panelBody.Controls.Add(this.btnMute2);
            this.panelBody.Controls.Add(this.txtLevel2);
            this.panelBody.Controls.Add(this.label3);
            this.panelBody.Controls.Add(this.btnMute1);
            this.panelBody.Controls.Add(this.txtLevel1);
            this.panelBody.Controls.Add(this.labelDb);
            this.panelBody.Controls.Add(this.lblRx8);
            this.panelBody.Controls.Add(this.lblRx7);
            this.panelBody.Controls.Add(this.lblRx6);
            this.panelBody.Controls.Add(this.lblRx5);
            this.panelBody.Controls.Add(this.lblRx4);
            this.panelBody.Controls.Add(this.lblRx3);
            this.panelBody.Controls.Add(this.lblRx2);
            this.panelBody.Controls.Add(this.lblRx1);
            this.panelBody.Size = new System.Drawing.Size(253, 370);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(281, 8);
            this.buttonMaximum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(281, 8);
            this.buttonClose2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(271, 8);
            this.buttonClose1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(281, 8);
            this.buttonMinimum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(281, 8);
            this.buttonMinimum1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(281, 8);
            this.buttonMaximum1.Size = new System.Drawing.Size(17, 18);
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(4, 22);
            this.labelText.Size = new System.Drawing.Size(232, 20);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(232, 18);
            // 
            // labelDb
            // 
            this.labelDb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelDb.Location = new System.Drawing.Point(50, 11);
            this.labelDb.Name = "labelDb";
            this.labelDb.Size = new System.Drawing.Size(104, 17);
            this.labelDb.TabIndex = 0;
            this.labelDb.Text = "Input Level (dB)";
            this.labelDb.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel1
            // 
            this.txtLevel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel1.Location = new System.Drawing.Point(69, 36);
            this.txtLevel1.Name = "txtLevel1";
            this.txtLevel1.Size = new System.Drawing.Size(42, 20);
            this.txtLevel1.TabIndex = 0;
            this.txtLevel1.Tag = "level1";
            this.txtLevel1.Text = "0.0";
            this.txtLevel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblRx1
            // 
            this.lblRx1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx1.Location = new System.Drawing.Point(18, 37);
            this.lblRx1.Name = "lblRx1";
            this.lblRx1.Size = new System.Drawing.Size(36, 17);
            this.lblRx1.TabIndex = 7;
            this.lblRx1.Text = "Rx1-1";
            this.lblRx1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btnMute1
            // 
            this.btnMute1.BackColor = System.Drawing.Color.LightGray;
            this.btnMute1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute1.Location = new System.Drawing.Point(132, 36);
            this.btnMute1.Name = "btnMute1";
            this.btnMute1.Size = new System.Drawing.Size(73, 20);
            this.btnMute1.TabIndex = 2;
            this.btnMute1.Tag = "mute1";
            this.btnMute1.Text = "Mute";
            this.btnMute1.UseVisualStyleBackColor = false;
            // 
            // btnMute2
            // 
            this.btnMute2.BackColor = System.Drawing.Color.LightGray;
            this.btnMute2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute2.Location = new System.Drawing.Point(132, 66);
            this.btnMute2.Name = "btnMute2";
            this.btnMute2.Size = new System.Drawing.Size(73, 20);
            this.btnMute2.TabIndex = 5;
            this.btnMute2.Tag = "mute2";
            this.btnMute2.Text = "Mute";
            this.btnMute2.UseVisualStyleBackColor = false;
            // 
            // lblRx2
            // 
            this.lblRx2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx2.Location = new System.Drawing.Point(18, 66);
            this.lblRx2.Name = "lblRx2";
            this.lblRx2.Size = new System.Drawing.Size(36, 17);
            this.lblRx2.TabIndex = 15;
            this.lblRx2.Text = "Rx1-2";
            this.lblRx2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel2
            // 
            this.txtLevel2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel2.Location = new System.Drawing.Point(69, 66);
            this.txtLevel2.Name = "txtLevel2";
            this.txtLevel2.Size = new System.Drawing.Size(42, 20);
            this.txtLevel2.TabIndex = 3;
            this.txtLevel2.Tag = "level2";
            this.txtLevel2.Text = "0.0";
            this.txtLevel2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(204, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 17);
            this.label3.TabIndex = 9;
            this.label3.Text = "Status";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btnMute3
            // 
            this.btnMute3.BackColor = System.Drawing.Color.LightGray;
            this.btnMute3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute3.Location = new System.Drawing.Point(132, 96);
            this.btnMute3.Name = "btnMute3";
            this.btnMute3.Size = new System.Drawing.Size(73, 20);
            this.btnMute3.TabIndex = 8;
            this.btnMute3.Tag = "mute3";
            this.btnMute3.Text = "Mute";
            this.btnMute3.UseVisualStyleBackColor = false;
            // 
            // lblRx3
            // 
            this.lblRx3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx3.Location = new System.Drawing.Point(18, 96);
            this.lblRx3.Name = "lblRx3";
            this.lblRx3.Size = new System.Drawing.Size(36, 17);
            this.lblRx3.TabIndex = 23;
            this.lblRx3.Text = "Rx1-3";
            this.lblRx3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel3
            // 
            this.txtLevel3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel3.Location = new System.Drawing.Point(69, 96);
            this.txtLevel3.Name = "txtLevel3";
            this.txtLevel3.Size = new System.Drawing.Size(42, 20);
            this.txtLevel3.TabIndex = 6;
            this.txtLevel3.Tag = "level3";
            this.txtLevel3.Text = "0.0";
            this.txtLevel3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute4
            // 
            this.btnMute4.BackColor = System.Drawing.Color.LightGray;
            this.btnMute4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute4.Location = new System.Drawing.Point(132, 126);
            this.btnMute4.Name = "btnMute4";
            this.btnMute4.Size = new System.Drawing.Size(73, 20);
            this.btnMute4.TabIndex = 11;
            this.btnMute4.Tag = "mute4";
            this.btnMute4.Text = "Mute";
            this.btnMute4.UseVisualStyleBackColor = false;
            // 
            // lblRx4
            // 
            this.lblRx4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx4.Location = new System.Drawing.Point(18, 126);
            this.lblRx4.Name = "lblRx4";
            this.lblRx4.Size = new System.Drawing.Size(36, 17);
            this.lblRx4.TabIndex = 31;
            this.lblRx4.Text = "Rx1-4";
            this.lblRx4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel4
            // 
            this.txtLevel4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel4.Location = new System.Drawing.Point(69, 126);
            this.txtLevel4.Name = "txtLevel4";
            this.txtLevel4.Size = new System.Drawing.Size(42, 20);
            this.txtLevel4.TabIndex = 9;
            this.txtLevel4.Tag = "level4";
            this.txtLevel4.Text = "0.0";
            this.txtLevel4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute5
            // 
            this.btnMute5.BackColor = System.Drawing.Color.LightGray;
            this.btnMute5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute5.Location = new System.Drawing.Point(132, 156);
            this.btnMute5.Name = "btnMute5";
            this.btnMute5.Size = new System.Drawing.Size(73, 20);
            this.btnMute5.TabIndex = 14;
            this.btnMute5.Tag = "mute5";
            this.btnMute5.Text = "Mute";
            this.btnMute5.UseVisualStyleBackColor = false;
            // 
            // lblRx5
            // 
            this.lblRx5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx5.Location = new System.Drawing.Point(18, 156);
            this.lblRx5.Name = "lblRx5";
            this.lblRx5.Size = new System.Drawing.Size(36, 17);
            this.lblRx5.TabIndex = 39;
            this.lblRx5.Text = "Rx1-5";
            this.lblRx5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel5
            // 
            this.txtLevel5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel5.Location = new System.Drawing.Point(69, 156);
            this.txtLevel5.Name = "txtLevel5";
            this.txtLevel5.Size = new System.Drawing.Size(42, 20);
            this.txtLevel5.TabIndex = 12;
            this.txtLevel5.Tag = "level5";
            this.txtLevel5.Text = "0.0";
            this.txtLevel5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute6
            // 
            this.btnMute6.BackColor = System.Drawing.Color.LightGray;
            this.btnMute6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute6.Location = new System.Drawing.Point(132, 186);
            this.btnMute6.Name = "btnMute6";
            this.btnMute6.Size = new System.Drawing.Size(73, 20);
            this.btnMute6.TabIndex = 17;
            this.btnMute6.Tag = "mute6";
            this.btnMute6.Text = "Mute";
            this.btnMute6.UseVisualStyleBackColor = false;
            // 
            // lblRx6
            // 
            this.lblRx6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx6.Location = new System.Drawing.Point(18, 186);
            this.lblRx6.Name = "lblRx6";
            this.lblRx6.Size = new System.Drawing.Size(36, 17);
            this.lblRx6.TabIndex = 47;
            this.lblRx6.Text = "Rx1-6";
            this.lblRx6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel6
            // 
            this.txtLevel6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel6.Location = new System.Drawing.Point(69, 186);
            this.txtLevel6.Name = "txtLevel6";
            this.txtLevel6.Size = new System.Drawing.Size(42, 20);
            this.txtLevel6.TabIndex = 15;
            this.txtLevel6.Tag = "level6";
            this.txtLevel6.Text = "0.0";
            this.txtLevel6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute7
            // 
            this.btnMute7.BackColor = System.Drawing.Color.LightGray;
            this.btnMute7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute7.Location = new System.Drawing.Point(132, 216);
            this.btnMute7.Name = "btnMute7";
            this.btnMute7.Size = new System.Drawing.Size(73, 20);
            this.btnMute7.TabIndex = 20;
            this.btnMute7.Tag = "mute7";
            this.btnMute7.Text = "Mute";
            this.btnMute7.UseVisualStyleBackColor = false;
            // 
            // lblRx7
            // 
            this.lblRx7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx7.Location = new System.Drawing.Point(18, 216);
            this.lblRx7.Name = "lblRx7";
            this.lblRx7.Size = new System.Drawing.Size(36, 17);
            this.lblRx7.TabIndex = 55;
            this.lblRx7.Text = "Rx1-7";
            this.lblRx7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel7
            // 
            this.txtLevel7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel7.Location = new System.Drawing.Point(69, 216);
            this.txtLevel7.Name = "txtLevel7";
            this.txtLevel7.Size = new System.Drawing.Size(42, 20);
            this.txtLevel7.TabIndex = 18;
            this.txtLevel7.Tag = "level7";
            this.txtLevel7.Text = "0.0";
            this.txtLevel7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnMute8
            // 
            this.btnMute8.BackColor = System.Drawing.Color.LightGray;
            this.btnMute8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMute8.Location = new System.Drawing.Point(132, 246);
            this.btnMute8.Name = "btnMute8";
            this.btnMute8.Size = new System.Drawing.Size(73, 20);
            this.btnMute8.TabIndex = 23;
            this.btnMute8.Tag = "mute8";
            this.btnMute8.Text = "Mute";
            this.btnMute8.UseVisualStyleBackColor = false;
            // 
            // lblRx8
            // 
            this.lblRx8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRx8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblRx8.Location = new System.Drawing.Point(18, 246);
            this.lblRx8.Name = "lblRx8";
            this.lblRx8.Size = new System.Drawing.Size(36, 17);
            this.lblRx8.TabIndex = 63;
            this.lblRx8.Text = "Rx1-8";
            this.lblRx8.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtLevel8
            // 
            this.txtLevel8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLevel8.Location = new System.Drawing.Point(69, 246);
            this.txtLevel8.Name = "txtLevel8";
            this.txtLevel8.Size = new System.Drawing.Size(42, 20);
            this.txtLevel8.TabIndex = 21;
            this.txtLevel8.Tag = "level8";
            this.txtLevel8.Text = "0.0";
            this.txtLevel8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericBundle);
            this.groupBox1.Controls.Add(this.lblBitDepth);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.groupBox1.Location = new System.Drawing.Point(12, 283);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(227, 75);
            this.groupBox1.TabIndex = 168;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Properties";
            // 
            // numericBundle
            // 
            this.numericBundle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericBundle.Location = new System.Drawing.Point(109, 19);
            this.numericBundle.Maximum = new decimal(new int[] {
            65279,
            0,
            0,
            0});
            this.numericBundle.Name = "numericBundle";
            this.numericBundle.Size = new System.Drawing.Size(62, 20);
            this.numericBundle.TabIndex = 169;
            this.numericBundle.Tag = "bundle";
            this.numericBundle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblBitDepth
            // 
            this.lblBitDepth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblBitDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBitDepth.ForeColor = System.Drawing.Color.Black;
            this.lblBitDepth.Location = new System.Drawing.Point(109, 45);
            this.lblBitDepth.Name = "lblBitDepth";
            this.lblBitDepth.Size = new System.Drawing.Size(112, 16);
            this.lblBitDepth.TabIndex = 168;
            this.lblBitDepth.Tag = "bitDepth";
            this.lblBitDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label4.Location = new System.Drawing.Point(23, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 15);
            this.label4.TabIndex = 141;
            this.label4.Tag = "";
            this.label4.Text = "Bit Depth";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label6.Location = new System.Drawing.Point(24, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 15);
            this.label6.TabIndex = 138;
            this.label6.Text = "Bundle";
            // 
            // LED_1
            // 
            this.LED_1.BackColor = System.Drawing.Color.Red;
            this.LED_1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_1.Location = new System.Drawing.Point(220, 38);
            this.LED_1.Name = "LED_1";
            this.LED_1.Size = new System.Drawing.Size(14, 13);
            this.LED_1.TabIndex = 0;
            // 
            // LED_2
            // 
            this.LED_2.BackColor = System.Drawing.Color.Red;
            this.LED_2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_2.Location = new System.Drawing.Point(220, 68);
            this.LED_2.Name = "LED_2";
            this.LED_2.Size = new System.Drawing.Size(14, 13);
            this.LED_2.TabIndex = 169;
            // 
            // LED_3
            // 
            this.LED_3.BackColor = System.Drawing.Color.Red;
            this.LED_3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_3.Location = new System.Drawing.Point(220, 98);
            this.LED_3.Name = "LED_3";
            this.LED_3.Size = new System.Drawing.Size(14, 13);
            this.LED_3.TabIndex = 170;
            // 
            // LED_4
            // 
            this.LED_4.BackColor = System.Drawing.Color.Red;
            this.LED_4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_4.Location = new System.Drawing.Point(220, 128);
            this.LED_4.Name = "LED_4";
            this.LED_4.Size = new System.Drawing.Size(14, 13);
            this.LED_4.TabIndex = 171;
            // 
            // LED_5
            // 
            this.LED_5.BackColor = System.Drawing.Color.Red;
            this.LED_5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_5.Location = new System.Drawing.Point(220, 158);
            this.LED_5.Name = "LED_5";
            this.LED_5.Size = new System.Drawing.Size(14, 13);
            this.LED_5.TabIndex = 172;
            // 
            // LED_6
            // 
            this.LED_6.BackColor = System.Drawing.Color.Red;
            this.LED_6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_6.Location = new System.Drawing.Point(220, 188);
            this.LED_6.Name = "LED_6";
            this.LED_6.Size = new System.Drawing.Size(14, 13);
            this.LED_6.TabIndex = 173;
            // 
            // LED_7
            // 
            this.LED_7.BackColor = System.Drawing.Color.Red;
            this.LED_7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_7.Location = new System.Drawing.Point(220, 218);
            this.LED_7.Name = "LED_7";
            this.LED_7.Size = new System.Drawing.Size(14, 13);
            this.LED_7.TabIndex = 174;
            // 
            // LED_8
            // 
            this.LED_8.BackColor = System.Drawing.Color.Red;
            this.LED_8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LED_8.Location = new System.Drawing.Point(220, 248);
            this.LED_8.Name = "LED_8";
            this.LED_8.Size = new System.Drawing.Size(14, 13);
            this.LED_8.TabIndex = 175;
            // 
            // ListenerStreamForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(253, 414);
            this.Name = "ListenerStreamForm";
            this.Text = "ListenerStreamForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericBundle)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TextBox txtLevel1;
        private System.Windows.Forms.Label lblRx1;
        private System.Windows.Forms.Button btnMute1;
        private System.Windows.Forms.Button btnMute2;
        private System.Windows.Forms.Label lblRx2;
        private System.Windows.Forms.TextBox txtLevel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnMute3;
        private System.Windows.Forms.Label lblRx3;
        private System.Windows.Forms.TextBox txtLevel3;
        private System.Windows.Forms.Button btnMute4;
        private System.Windows.Forms.Label lblRx4;
        private System.Windows.Forms.TextBox txtLevel4;
        private System.Windows.Forms.Button btnMute5;
        private System.Windows.Forms.Label lblRx5;
        private System.Windows.Forms.TextBox txtLevel5;
        private System.Windows.Forms.Button btnMute6;
        private System.Windows.Forms.Label lblRx6;
        private System.Windows.Forms.TextBox txtLevel6;
        private System.Windows.Forms.Button btnMute7;
        private System.Windows.Forms.Label lblRx7;
        private System.Windows.Forms.TextBox txtLevel7;
        private System.Windows.Forms.Button btnMute8;
        private System.Windows.Forms.Label lblRx8;
        private System.Windows.Forms.TextBox txtLevel8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numericBundle;
        private System.Windows.Forms.Label lblBitDepth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label LED_8;
        private System.Windows.Forms.Label LED_7;
        private System.Windows.Forms.Label LED_6;
        private System.Windows.Forms.Label LED_5;
        private System.Windows.Forms.Label LED_4;
        private System.Windows.Forms.Label LED_3;
        private System.Windows.Forms.Label LED_2;
        private System.Windows.Forms.Label LED_1;
    }
}
