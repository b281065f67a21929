/*
 * Edits one receive stream node in a small window of eight channel rows, each with a level text
 * box, a mute button and a status LED, plus a bundle number and a bit-depth readout. The
 * constructor picks receiver 1 or 2 from the node's pin index. The per-control initializer then
 * relabels the rows and, for receiver 2, shifts the numeric suffix of matching tags up by eight.
 * Each level box gets a hidden vertical track bar, kept in a map by tag; a right-click opens it,
 * and a press on the header, body or another box hides it again. LEDs are drawn straight onto
 * their panels on every form paint from the node's status colors. The bit-depth label is only
 * filled in while the IDE reports it is online.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Property reads go through Node, OwnerNode or OwnerObject from the base form.
    /// </summary>
    public class CobranetRxForm : AbstractForm
    {
        private Label labelDb;

        private TextBox txtLevel1;

        private Label lblRx1;

        private Label lblRx2;

        private TextBox txtLevel2;

        private Label label3;

        private Label lblRx3;

        private TextBox txtLevel3;

        private Label lblRx4;

        private TextBox txtLevel4;

        private Label lblRx5;

        private TextBox txtLevel5;

        private Label lblRx6;

        private TextBox txtLevel6;

        private Label lblRx7;

        private TextBox txtLevel7;

        private Label lblRx8;

        private TextBox txtLevel8;

        private Button btnMute2;

        private Button btnMute3;

        private Button btnMute4;

        private Button btnMute5;

        private Button btnMute6;

        private Button btnMute7;

        private Button btnMute8;

        private GroupBox groupBox1;

        private NumericUpDown numericBundle;

        private Label lblBitDepth;

        private Label label4;

        private Label label6;

        private Panel panelIndicator1;

        private Panel panelIndicator5;

        private Panel panelIndicator4;

        private Panel panelIndicator3;

        private Panel panelIndicator2;

        private Panel panelIndicator8;

        private Panel panelIndicator7;

        private Panel panelIndicator6;

        private Button btnMute1;

        /// <summary>
        /// 1 when the node's pin index is 0, 2 when it equals the owner's stream count, and
        /// otherwise left at 0; it drives label text and tag shifting.
        /// </summary>
        private int _rxIndex;

        /// <summary>
        /// Track bar now shown; set by a right-click on a level box and cleared whenever it is
        /// hidden.
        /// </summary>
        private TrackBar _currentTrackBar = null;

        /// <summary>
        /// Lays out eight rows 30 pixels apart starting at y 36, with columns for label, level box,
        /// mute button and LED panel, and the Properties group below; the header and body panels
        /// come from the base form and are only resized here.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CobranetRxForm));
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
            this.panelIndicator1 = new System.Windows.Forms.Panel();
            this.panelIndicator2 = new System.Windows.Forms.Panel();
            this.panelIndicator3 = new System.Windows.Forms.Panel();
            this.panelIndicator4 = new System.Windows.Forms.Panel();
            this.panelIndicator5 = new System.Windows.Forms.Panel();
            this.panelIndicator6 = new System.Windows.Forms.Panel();
            this.panelIndicator7 = new System.Windows.Forms.Panel();
            this.panelIndicator8 = new System.Windows.Forms.Panel();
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
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(202, 18);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(222, 8);
            this.buttonMaximum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(222, 8);
            this.buttonClose2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(212, 8);
            this.buttonClose1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(222, 8);
            this.buttonMinimum2.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(222, 8);
            this.buttonMinimum1.Size = new System.Drawing.Size(17, 18);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(222, 8);
            this.buttonMaximum1.Size = new System.Drawing.Size(17, 18);
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(4, 22);
            this.labelText.Size = new System.Drawing.Size(242, 20);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panelIndicator8);
            this.panelBody.Controls.Add(this.panelIndicator7);
            this.panelBody.Controls.Add(this.panelIndicator6);
            this.panelBody.Controls.Add(this.panelIndicator5);
            this.panelBody.Controls.Add(this.panelIndicator4);
            this.panelBody.Controls.Add(this.panelIndicator3);
            this.panelBody.Controls.Add(this.panelIndicator2);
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
            this.panelBody.Controls.Add(this.panelIndicator1);
            this.panelBody.Size = new System.Drawing.Size(253, 370);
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
            this.btnMute1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute1.BackgroundImage")));
            this.btnMute1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute1.ForeColor = System.Drawing.Color.White;
            this.btnMute1.Location = new System.Drawing.Point(132, 36);
            this.btnMute1.Name = "btnMute1";
            this.btnMute1.Size = new System.Drawing.Size(73, 20);
            this.btnMute1.TabIndex = 2;
            this.btnMute1.Tag = "mute1";
            // 
            // btnMute2
            // 
            this.btnMute2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute2.BackgroundImage")));
            this.btnMute2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute2.ForeColor = System.Drawing.Color.White;
            this.btnMute2.Location = new System.Drawing.Point(132, 66);
            this.btnMute2.Name = "btnMute2";
            this.btnMute2.Size = new System.Drawing.Size(73, 20);
            this.btnMute2.TabIndex = 5;
            this.btnMute2.Tag = "mute2";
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
            this.btnMute3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute3.BackgroundImage")));
            this.btnMute3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute3.ForeColor = System.Drawing.Color.White;
            this.btnMute3.Location = new System.Drawing.Point(132, 96);
            this.btnMute3.Name = "btnMute3";
            this.btnMute3.Size = new System.Drawing.Size(73, 20);
            this.btnMute3.TabIndex = 8;
            this.btnMute3.Tag = "mute3";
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
            this.btnMute4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute4.BackgroundImage")));
            this.btnMute4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute4.ForeColor = System.Drawing.Color.White;
            this.btnMute4.Location = new System.Drawing.Point(132, 126);
            this.btnMute4.Name = "btnMute4";
            this.btnMute4.Size = new System.Drawing.Size(73, 20);
            this.btnMute4.TabIndex = 11;
            this.btnMute4.Tag = "mute4";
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
            this.btnMute5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute5.BackgroundImage")));
            this.btnMute5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute5.ForeColor = System.Drawing.Color.White;
            this.btnMute5.Location = new System.Drawing.Point(132, 156);
            this.btnMute5.Name = "btnMute5";
            this.btnMute5.Size = new System.Drawing.Size(73, 20);
            this.btnMute5.TabIndex = 14;
            this.btnMute5.Tag = "mute5";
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
            this.btnMute6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute6.BackgroundImage")));
            this.btnMute6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute6.ForeColor = System.Drawing.Color.White;
            this.btnMute6.Location = new System.Drawing.Point(132, 186);
            this.btnMute6.Name = "btnMute6";
            this.btnMute6.Size = new System.Drawing.Size(73, 20);
            this.btnMute6.TabIndex = 17;
            this.btnMute6.Tag = "mute6";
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
            this.btnMute7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute7.BackgroundImage")));
            this.btnMute7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute7.ForeColor = System.Drawing.Color.White;
            this.btnMute7.Location = new System.Drawing.Point(132, 216);
            this.btnMute7.Name = "btnMute7";
            this.btnMute7.Size = new System.Drawing.Size(73, 20);
            this.btnMute7.TabIndex = 20;
            this.btnMute7.Tag = "mute7";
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
            this.btnMute8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMute8.BackgroundImage")));
            this.btnMute8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMute8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMute8.ForeColor = System.Drawing.Color.White;
            this.btnMute8.Location = new System.Drawing.Point(132, 246);
            this.btnMute8.Name = "btnMute8";
            this.btnMute8.Size = new System.Drawing.Size(73, 20);
            this.btnMute8.TabIndex = 23;
            this.btnMute8.Tag = "mute8";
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
            // panelIndicator1
            // 
            this.panelIndicator1.Location = new System.Drawing.Point(207, 31);
            this.panelIndicator1.Name = "panelIndicator1";
            this.panelIndicator1.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator1.TabIndex = 169;
            // 
            // panelIndicator2
            // 
            this.panelIndicator2.Location = new System.Drawing.Point(207, 61);
            this.panelIndicator2.Name = "panelIndicator2";
            this.panelIndicator2.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator2.TabIndex = 170;
            // 
            // panelIndicator3
            // 
            this.panelIndicator3.Location = new System.Drawing.Point(207, 91);
            this.panelIndicator3.Name = "panelIndicator3";
            this.panelIndicator3.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator3.TabIndex = 1001;
            // 
            // panelIndicator4
            // 
            this.panelIndicator4.Location = new System.Drawing.Point(207, 121);
            this.panelIndicator4.Name = "panelIndicator4";
            this.panelIndicator4.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator4.TabIndex = 1001;
            // 
            // panelIndicator5
            // 
            this.panelIndicator5.Location = new System.Drawing.Point(207, 151);
            this.panelIndicator5.Name = "panelIndicator5";
            this.panelIndicator5.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator5.TabIndex = 1002;
            // 
            // panelIndicator6
            // 
            this.panelIndicator6.Location = new System.Drawing.Point(207, 181);
            this.panelIndicator6.Name = "panelIndicator6";
            this.panelIndicator6.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator6.TabIndex = 1003;
            // 
            // panelIndicator7
            // 
            this.panelIndicator7.Location = new System.Drawing.Point(207, 211);
            this.panelIndicator7.Name = "panelIndicator7";
            this.panelIndicator7.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator7.TabIndex = 1004;
            // 
            // panelIndicator8
            // 
            this.panelIndicator8.Location = new System.Drawing.Point(207, 241);
            this.panelIndicator8.Name = "panelIndicator8";
            this.panelIndicator8.Size = new System.Drawing.Size(36, 30);
            this.panelIndicator8.TabIndex = 1005;
            // 
            // CobranetRxForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(253, 414);
            this.Name = "CobranetRxForm";
            this.Text = "CobranetRxForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericBundle)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Screen position of the last left-button press or drag over a level text box.
        /// </summary>
        private Point _screenMousePoint = Point.Empty;

        /// <summary>
        /// Track bars keyed by their tag string as it stands after InitializeGUIComponents, so a
        /// lookup by a text box's tag finds the matching bar.
        /// </summary>
        private Hashtable _trackBarMap = new Hashtable();

        public CobranetRxForm(ListenerStream ownerNode)
            : base(ownerNode) {
            InitializeComponent();

            if (Node.PinIndex == 0) {
                _rxIndex = 1;
            }
            else if (Node.PinIndex == ownerNode.StreamCount) {
                _rxIndex = 2;
            }
            // Must run after _rxIndex is set, because the per-control override reads it to rename
            // labels and shift tags.
            InitializeGUIComponents();

            // init trackbar
            InitTrackBars(8, DigitalStream.PROP_LEVEL, true);

            // Removing before adding keeps a single subscription; a press anywhere on the header
            // or body hides an open track bar.
            panelHeader.MouseDown -= OnControlMouseUp;
            panelHeader.MouseDown += OnControlMouseUp;

            panelBody.MouseDown -= OnControlMouseUp;
            panelBody.MouseDown += OnControlMouseUp;
        }

        /// <summary>
        /// Runs base setup first, then label renaming, text box tag shifting and the event wiring
        /// in onInitialize. With _rxIndex 2, "Rx1-3" keeps its last character and becomes "Rx2-3".
        /// A text box tagged "level3" under receiver 2 gets PROP_LEVEL + 11; only the last
        /// character is parsed, so suffixes must be one digit.
        /// </summary>
        protected override void InitializeGUIComponents(Control control) {
            base.InitializeGUIComponents(control);

            // init label.
            if (control is Label && control.Name.StartsWith("lblRx")) {
                Label lbl = control as Label;
                if (lbl.Text.Length > 0) {
                    lbl.Text = "Rx" + _rxIndex + "-" + lbl.Text.Substring(lbl.Text.Length - 1, 1);
                }
            }

            if (control is TextBox) {
                TextBox txt = control as TextBox;
                if (_rxIndex == 2 && txt.Name.StartsWith(DigitalStream.PROP_LEVEL)) {
                    int t = int.Parse(txt.Tag.ToString().Substring(txt.Tag.ToString().Length - 1, 1));
                    txt.Tag = DigitalStream.PROP_LEVEL + (t + 8);
                }
            }

            onInitialize(control);


        }

        /// <summary>
        /// Wires each control by type. Text boxes get an empty context menu, replacing the default
        /// edit menu so a right-click can open the track bar, plus mouse handlers. Track bars are
        /// hidden and, like mute buttons, retagged for receiver 2. The bundle number and labels
        /// feed OnControlValueChanged, and labels are filled from the node at once.
        /// </summary>
        private void onInitialize(Control control) {
            // attach event handler.
            if (control is TextBox) {
                control.ContextMenu = new System.Windows.Forms.ContextMenu();
                control.MouseDown -= OnTextBoxMouseDown;
                control.MouseDown += OnTextBoxMouseDown;
                control.MouseUp -= OnTextBoxMouseUp;
                control.MouseUp += OnTextBoxMouseUp;
                control.MouseMove -= OnTextBoxMouseMove;
                control.MouseMove += OnTextBoxMouseMove;
            }
            else if (control is TrackBar) {
                control.Visible = false;
                var tb = control as TrackBar;
                if (_rxIndex == 2 && tb.Name.StartsWith(DigitalStream.PROP_LEVEL)) {
                    int t = int.Parse(tb.Tag.ToString().Substring(tb.Tag.ToString().Length - 1, 1));
                    tb.Tag = DigitalStream.PROP_LEVEL + (t + 8);
                }
            }
            else if (control is Button) {
                var btn = control as Button;
                if (_rxIndex == 2 && btn.Name.StartsWith(DigitalStream.PROP_MUTE)) {
                    int t = int.Parse(btn.Tag.ToString().Substring(btn.Tag.ToString().Length - 1, 1));
                    btn.Tag = DigitalStream.PROP_MUTE + (t + 8);
                }
            }
            else if (control is NumericUpDown) {
                var num = control as NumericUpDown;
                num.ValueChanged -= OnControlValueChanged;
                num.ValueChanged += OnControlValueChanged;

            }
            else if (control is Label) {
                var lbl = control as Label;
                lbl.TextChanged -= OnControlValueChanged;
                lbl.TextChanged += OnControlValueChanged;
                SyncFromNodeProperty(control);
            }

        }


        /// <summary>
        /// Copies a property value into a label. Returns quietly when the control has no tag, the
        /// node has no such property, or the value's text is empty. Labels change only while the
        /// IDE is online; lblBitDepth shows 16bit, 20bit or 24bit for the matching enum name and
        /// keeps its old text for any other value.
        /// </summary>
        private void SyncFromNodeProperty(Control control) {
            if (control == null) {
                return;
            }
            string propertyName = control.Tag as string;
            if (propertyName == null || propertyName.Length == 0) {
                return;
            }
            CreatorProperty prop = OwnerNode.GetProperty(propertyName);
            if (prop == null) {
                return;
            }

            if (prop.GetValue().ToString().Length == 0) {
                return;
            }

            if (control is Label) {
                if (!IDEForm.Instance.IsOnline) {
                    return;
                }
                Label lbl = control as Label;
                if (control.Name.Equals("lblBitDepth")) {
                    string tempS = prop.GetValue().ToString();
                    if (tempS.Equals(DigitalStream.BitDepth.Bit16.ToString())) {
                        lbl.Text = "16bit";
                    }
                    else if (tempS.Equals(DigitalStream.BitDepth.Bit20.ToString())) {
                        lbl.Text = "20bit";
                    }
                    else if (tempS.Equals(DigitalStream.BitDepth.Bit24.ToString())) {
                        lbl.Text = "24bit";
                    }

                }
                else {
                    lbl.Text = prop.GetValue().ToString();
                }
                lbl.Refresh();


            }
            // Non-label controls follow the property's read-only flag.
            if (!(control is Label)) {
                control.Enabled = !prop.ReadOnly;
            }

        }


        /// <summary>
        /// Hiding also forgets the current bar, so only a new right-click can show one again;
        /// showing with no current bar does nothing.
        /// </summary>
        private void VisibleCurrentTrackBar(bool visible) {
            if (_currentTrackBar != null) {
                _currentTrackBar.Visible = visible;
            }
            if (!visible)
                _currentTrackBar = null;
        }

        private void OnControlMouseUp(object sender, MouseEventArgs args) {
            VisibleCurrentTrackBar(false);
        }

        private void OnTrackBarLostFocus(object sender, EventArgs args) {
            VisibleCurrentTrackBar(false);
        }

        private void OnTextBoxMouseDown(object sender, MouseEventArgs args) {
            TextBox txt = sender as TextBox;
            if (txt == null) {
                return;
            }
            string propName = txt.Tag.ToString();
            // Only level boxes sync their track bar: the bar is loaded with the box's value while
            // hidden and then raised above the other controls.
            if (propName.StartsWith(DigitalStream.PROP_LEVEL)) {
                TrackBar tb = _trackBarMap[propName] as TrackBar;
                if (tb == null)
                    return;
                tb.SendToBack();
                CreatorProperty prop = Node.GetProperty(propName);
                if (prop == null)
                    return;
                // The "-∞" text maps to -60.5; any other text is parsed through the property's
                // converter. Either value is then scaled by TRACKBAR_VALUE_SCALE, so at a scale of
                // 10, "-12.5" becomes -125.
                double value = -60.5d;
                if (!txt.Text.Equals("-∞")) {
                    value = double.Parse(prop.Converter.ConvertTo(txt.Text, typeof(double)).ToString());
                }
                tb.Value = (int)(value * CreatorObjectForm.TRACKBAR_VALUE_SCALE);
                tb.Visible = false;
                tb.BringToFront();
            }
            // A left press records where the pointer is in screen coordinates.
            if (args.Button == MouseButtons.Left) {
                _screenMousePoint = txt.PointToScreen(new Point(args.X, args.Y));
                txt.Refresh();
            }

        }

        /// <summary>
        /// Any open bar is hidden first, then a right-click opens the bar mapped to this box's tag,
        /// so right-clicking another box moves the open bar there.
        /// </summary>
        private void OnTextBoxMouseUp(object sender, MouseEventArgs args) {
            if (_currentTrackBar != null) {
                VisibleCurrentTrackBar(false);
            }

            if (args.Button == MouseButtons.Right) {
                string propName = ((Control)sender).Tag.ToString();
                TrackBar tb = _trackBarMap[propName] as TrackBar;
                if (tb != null) {
                    _currentTrackBar = tb;
                    VisibleCurrentTrackBar(true);
                }
            }
        }


        private void OnTextBoxMouseMove(object sender, MouseEventArgs args) {
            TextBox txt = sender as TextBox;
            if (txt == null) {
                return;
            }
            // Keeps the recorded screen position current while the left button is held.
            if (args.Button == MouseButtons.Left) {
                _screenMousePoint = txt.PointToScreen(new Point(args.X, args.Y));
                txt.Refresh();
            }
        }


        /// <summary>
        /// Gives every bar the same property name, with no numeric suffix.
        /// </summary>
        private void InitTrackBars(int count, string propertyName) {
            InitTrackBars(count, propertyName, false);
        }

        /// <summary>
        /// Creates bars for suffixes 1 to count and adds them to the form itself rather than the
        /// body panel. Step sizes come from the property's limits. The tag is read back after
        /// InitializeGUIComponents, so the property lookup and the map key reflect any retagging;
        /// that property must exist, since it is used without a null check.
        /// </summary>
        private void InitTrackBars(int count, string propertyName, bool increment) {
            for (int i = 1; i <= count; i++) {
                string propName = increment ? propertyName + i : propertyName;
                TrackBar trackBar = CreateTrackBar(i, propName);
                Controls.Add(trackBar);
                trackBar.BringToFront();
                InitializeGUIComponents(trackBar);

                string tag = trackBar.Tag as string;
                CreatorProperty prop = OwnerObject.GetProperty(tag);
                if (prop.LimitProperty != null &&
                    prop.LimitProperty.Max != null &&
                    prop.LimitProperty.Min != null &&
                    prop.LimitProperty.Step != null) {
                    double max = double.Parse(prop.LimitProperty.Max.ToString());
                    double min = double.Parse(prop.LimitProperty.Min.ToString());
                    double step = double.Parse(prop.LimitProperty.Step.ToString());
                    max *= CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    min *= CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    step *= CreatorObjectForm.TRACKBAR_VALUE_SCALE;
                    trackBar.SmallChange = (int)step;
                    trackBar.LargeChange = trackBar.SmallChange * 5;

                    // The cast binds before the division, so this is integer division of the
                    // summed magnitudes. Limits of 10 and -60 with step 0.5 at a scale of 10 give
                    // SmallChange 5, LargeChange 25 and TickFrequency 70.
                    trackBar.TickFrequency = (int)(Math.Abs(max) + Math.Abs(min)) / 10;
                }
                _trackBarMap[trackBar.Tag.ToString()] = trackBar;
            }
        }



        /// <summary>
        /// Builds a hidden vertical bar for propName and places it just right of the matching text
        /// box, in form coordinates made from the header height and the parent offset. It also
        /// writes the property's current value into that text box, replacing the designer's 0.0.
        /// </summary>
        private TrackBar CreateTrackBar(int index, string propName) {
            TrackBar tb = new TrackBar();
            tb.Tag = propName;
            tb.BackColor = Color.Lavender;
            tb.Orientation = Orientation.Vertical;
            tb.AutoSize = false;
            tb.Visible = false;

            TextBox txt = FindTargetTextBox(propName);
            if (txt != null) {
                tb.Width = txt.Width;

                tb.Height = 86;
                tb.Left = txt.Parent.Left + txt.Left + txt.Width;
                // The terms reduce to header height + parent top + box top - 44, since
                // -(86-20)+20+2 is -44. The 86-pixel bar therefore ends 42 pixels below the box's
                // top.
                tb.Top = panelHeader.Height + txt.Parent.Top + txt.Top - (tb.Height - txt.Height) + txt.Height + 2;

                CreatorProperty prop = OwnerNode.GetProperty(propName);
                string value = prop.Converter.ConvertToString(prop.GetValue());
                txt.Text = value;
            }


            tb.LostFocus -= OnTrackBarLostFocus;
            tb.LostFocus += OnTrackBarLostFocus;

            return tb;
        }

        /// <summary>
        /// Returns the first text box among the controls FindControls returns for the name, or
        /// null.
        /// </summary>
        private TextBox FindTargetTextBox(string propName) {
            foreach (Control control in FindControls(propName)) {
                if (control is TextBox) {
                    return control as TextBox;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans only the form's direct children, where InitTrackBars puts the bars; the Tag check
        /// runs only for track bars.
        /// </summary>
        private TrackBar FindTargetTrackBar(string propName) {
            foreach (Control control in Controls) {
                if (control is TrackBar && propName.Equals(control.Tag.ToString())) {
                    return control as TrackBar;
                }
            }
            return null;
        }

        /// <summary>
        /// A bit-depth change goes to the base handler first. While online it is then written into
        /// lblBitDepth, whose TextChanged reapplies the channel-8 rule; offline the label keeps its
        /// text. Other properties go straight to the base handler.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args) {
            if (args == null || args.Property == null) {
                return;
            }
            if (args.Property.Name.Equals(DigitalStream.PROP_BIT_DEPTH)) {
                base.OnPropertyChanged(sender, args);
                if (IDEForm.Instance.IsOnline) {
                    this.lblBitDepth.Text = BitDepthText(args.Property.GetValue());
                    return;
                }
            }
            else {
                base.OnPropertyChanged(sender, args);
            }
        }


        /// <summary>
        /// Reached from the bundle box and from label TextChanged; untagged senders such as the Rx
        /// labels stop at the null check.
        /// </summary>
        protected override void OnControlValueChanged(object sender, EventArgs args) {
            Control target = sender as Control;
            if (target == null) {
                return;
            }
            string propName = target.Tag as string;
            if (propName == null) {
                return;
            }
            // The bit-depth tag is handled entirely here and never reaches the base handler.
            if (propName.Equals(DigitalStream.PROP_BIT_DEPTH)) {
                // Channel 8 is switched off only when the latency is Lowest and the label reads
                // "24bit" together. Any other mix turns it back on.
                var latency = (DigitalStream.Latency)Node[Global.PROP_COBRANET_LATENCY];
                bool isZero = latency == DigitalStream.Latency.Lowest;
                bool disable = isZero && lblBitDepth.Text.Equals("24bit");
                txtLevel8.Enabled = !disable;
                btnMute8.Enabled = !disable;
                panelIndicator8.Visible = !disable;
            }
            else {
                base.OnControlValueChanged(sender, args);
            }
        }

        /// <summary>
        /// The LEDs are redrawn after every form paint because CreateGraphics drawing is not
        /// retained by the panels.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            UpdateRxStatusIndicator();
        }

        /// <summary>
        /// Left empty so the default handler does not paint the form's background.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent) {
        }

        /// <summary>
        /// Needs at least eight status colors; color i goes to panel i+1, and every LED sits at
        /// 13,10 inside its 36x30 panel.
        /// </summary>
        private void UpdateRxStatusIndicator() {
            Color[] colorArray = Node.StatusColors;

            DrawLED(panelIndicator1, new PointF(13f, 10f), colorArray[0]);
            DrawLED(panelIndicator2, new PointF(13f, 10f), colorArray[1]);
            DrawLED(panelIndicator3, new PointF(13f, 10f), colorArray[2]);
            DrawLED(panelIndicator4, new PointF(13f, 10f), colorArray[3]);
            DrawLED(panelIndicator5, new PointF(13f, 10f), colorArray[4]);
            DrawLED(panelIndicator6, new PointF(13f, 10f), colorArray[5]);
            DrawLED(panelIndicator7, new PointF(13f, 10f), colorArray[6]);
            DrawLED(panelIndicator8, new PointF(13f, 10f), colorArray[7]);
        }

        /// <summary>
        /// A wide pen on a small ellipse paints a filled dot. The 8-pixel white stroke around a 7x7
        /// box at 13,10 covers about 9 to 24 across. The 6-pixel colored stroke around a 5x5 box
        /// one pixel in covers about 11 to 22, leaving a white rim.
        /// </summary>
        private void DrawLED(Panel targetPanel, PointF location, Color color) {
            using (Graphics graphics = targetPanel.CreateGraphics()) {
                Pen pen = new Pen(Brushes.White, 8f);
                SizeF size = new SizeF(7f, 7f);

                graphics.DrawEllipse(pen, new RectangleF(location, size));

                pen = new Pen(color, 6f);
                size = new SizeF(5f, 5f);
                location = new PointF(location.X + 1f, location.Y + 1f);

                graphics.DrawEllipse(pen, new RectangleF(location, size));
            }
        }

        /// <summary>
        /// Numbers 1 to 8 pick a panel; anything else is ignored.
        /// </summary>
        public void RefreshIndicatorPanel(int panelNo) {
            Panel panel = null;
            switch (panelNo) {
                case 1:
                    panel = panelIndicator1;
                    break;
                case 2:
                    panel = panelIndicator2;
                    break;
                case 3:
                    panel = panelIndicator3;
                    break;
                case 4:
                    panel = panelIndicator4;
                    break;
                case 5:
                    panel = panelIndicator5;
                    break;
                case 6:
                    panel = panelIndicator6;
                    break;
                case 7:
                    panel = panelIndicator7;
                    break;
                case 8:
                    panel = panelIndicator8;
                    break;
            }
            if (panel == null) {
                return;
            }
            panel.Refresh();
        }


        /// <summary>
        /// Going online fills the bit-depth label from the node; going offline leaves it unchanged.
        /// </summary>
        public void ChangeOnLineState(bool online) {
            if (online) {
                lblBitDepth.Text = BitDepthText(Node[DigitalStream.PROP_BIT_DEPTH]);
            }
        }

        /// <summary>
        /// Enum names map to display text; anything else, including the empty string Convert gives
        /// for null, is returned unchanged.
        /// </summary>
        private string BitDepthText(object value) {
            string bitDepth = Convert.ToString(value);
            if (bitDepth.Equals(DigitalStream.BitDepth.Bit16.ToString())) {
                return "16bit";
            }
            if (bitDepth.Equals(DigitalStream.BitDepth.Bit20.ToString())) {
                return "20bit";
            }
            if (bitDepth.Equals(DigitalStream.BitDepth.Bit24.ToString())) {
                return "24bit";
            }
            return bitDepth;
        }

        /// <summary>
        /// The owner node as a ListenerStream, or null if it is some other type.
        /// </summary>
        public ListenerStream Node {
            get {
                return OwnerNode as ListenerStream;
            }

        }
    }
}
