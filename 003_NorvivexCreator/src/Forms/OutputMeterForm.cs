/*
 * Shows a meter window for an Output node. The constructor builds the designer layout, brings the
 * level meter to the front, fills the mode label from the node's mode property and attaches a
 * right-click menu. UpdateLevelMeter copies the node's level and limiting flag into the meter and
 * the V lim indicator, and GoOffline resets both. The menu is rebuilt each time it opens, and its
 * two alarm entries are passed on to the node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using style.net.lib;
using Timer = System.Windows.Forms.Timer;

namespace Norvivex.Creator.Forms
{
	public class OutputMeterForm : AbstractForm
	{
		public OutputMeterForm(Output ownerNode) : base(ownerNode)
		{
			this.InitializeComponent();
			this.InitializeGUIComponents();
			if (this.levelMeter1 != null)
			{
				// Keeps the meter in front of pictureBoxOneMeter, whose bounds enclose the
				// meter's.
				this.levelMeter1.BringToFront();
				this.levelMeter1.Visible = true;
			}
			CreatorProperty property = ownerNode.GetProperty(Output.PROP_MODE);
			// The mode text comes from the property's own Converter rather than ToString, so it
			// matches that converter's formatting.
			this.SetMode(property.Converter.ConvertToString(property.GetValue()));
			this.contextMenuStrip = new ContextMenuStrip();
			this.contextMenuStrip.Opening += this.ContextMenuStripOpening;
			this.contextMenuStrip.ItemClicked += this.ContextMenuStripItemClicked;
			this.ContextMenuStrip = this.contextMenuStrip;
		}

		public Output Node
		{
			get
			{
				return this.OwnerNode as Output;
			}
		}

		/// <summary>
		/// Changes only the displayed label, not the node's property.
		/// </summary>
		public void SetMode(string mode)
		{
			this.modeTextBox.Text = mode;
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Norvivex.Creator.Forms.OutputMeterForm));
            this.levelMeter1 = new style.net.lib.LevelMeter();
            this.pictureBoxOneMeter = new System.Windows.Forms.PictureBox();
            this.buttonMute = new System.Windows.Forms.Button();
            this.textBoxLeval = new System.Windows.Forms.TextBox();
            this.buttonPolarity = new System.Windows.Forms.Button();
            this.labelDb = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.labelZero = new System.Windows.Forms.Label();
            this.labelMax = new System.Windows.Forms.Label();
            this.trackBarLevel = new System.Windows.Forms.TrackBar();
            this.VLimIndicator = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.faultIndicator = new System.Windows.Forms.Button();
            this.modeTextBox = new System.Windows.Forms.Label();
            this.faultTextBox = new System.Windows.Forms.Label();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOneMeter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(204, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.faultTextBox);
            this.panelBody.Controls.Add(this.modeTextBox);
            this.panelBody.Controls.Add(this.faultIndicator);
            this.panelBody.Controls.Add(this.label2);
            this.panelBody.Controls.Add(this.label1);
            this.panelBody.Controls.Add(this.VLimIndicator);
            this.panelBody.Controls.Add(this.trackBarLevel);
            this.panelBody.Controls.Add(this.labelDb);
            this.panelBody.Controls.Add(this.labelMin);
            this.panelBody.Controls.Add(this.labelZero);
            this.panelBody.Controls.Add(this.labelMax);
            this.panelBody.Controls.Add(this.buttonPolarity);
            this.panelBody.Controls.Add(this.levelMeter1);
            this.panelBody.Controls.Add(this.textBoxLeval);
            this.panelBody.Controls.Add(this.pictureBoxOneMeter);
            this.panelBody.Controls.Add(this.buttonMute);
            this.panelBody.Size = new System.Drawing.Size(204, 363);
            this.buttonMaximum2.Location = new System.Drawing.Point(184, 8);
            this.buttonClose2.Location = new System.Drawing.Point(200, 8);
            this.buttonClose1.Location = new System.Drawing.Point(200, 8);
            this.buttonMinimum2.Location = new System.Drawing.Point(184, 8);
            this.buttonMinimum1.Location = new System.Drawing.Point(184, 8);
            this.buttonMaximum1.Location = new System.Drawing.Point(184, 8);
            this.labelText.Size = new System.Drawing.Size(218, 16);
            this.labelTitle.Size = new System.Drawing.Size(180, 18);
            // 
            // levelMeter1
            // 
            this.levelMeter1.BackgroundImage = ((System.Drawing.Image)(componentResourceManager.GetObject("levelMeter1.BackgroundImage")));
            this.levelMeter1.ColorPeak = System.Drawing.Color.Red;
            this.levelMeter1.Level = -60D;
            this.levelMeter1.Location = new System.Drawing.Point(169, 124);
            this.levelMeter1.Name = "levelMeter1";
            this.levelMeter1.PeakHold = false;
            this.levelMeter1.PeakLevel = -60D;
            this.levelMeter1.Size = new System.Drawing.Size(12, 190);
            this.levelMeter1.TabIndex = 1009;
            this.levelMeter1.Tag = "levelMeter";
            // 
            // pictureBoxOneMeter
            // 
            this.pictureBoxOneMeter.BackgroundImage = ((System.Drawing.Image)(componentResourceManager.GetObject("pictureBoxOneMeter.BackgroundImage")));
            this.pictureBoxOneMeter.Location = new System.Drawing.Point(106, 111);
            this.pictureBoxOneMeter.Name = "pictureBoxOneMeter";
            this.pictureBoxOneMeter.Size = new System.Drawing.Size(86, 220);
            this.pictureBoxOneMeter.TabIndex = 1008;
            this.pictureBoxOneMeter.TabStop = false;
            // 
            // buttonMute
            // 
            this.buttonMute.BackgroundImage = ((System.Drawing.Image)(componentResourceManager.GetObject("buttonMute.BackgroundImage")));
            this.buttonMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMute.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMute.ForeColor = System.Drawing.Color.White;
            this.buttonMute.Location = new System.Drawing.Point(10, 338);
            this.buttonMute.Name = "buttonMute";
            this.buttonMute.Size = new System.Drawing.Size(90, 19);
            this.buttonMute.TabIndex = 1008;
            this.buttonMute.Tag = "mute";
            // 
            // textBoxLeval
            // 
            this.textBoxLeval.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLeval.Location = new System.Drawing.Point(18, 85);
            this.textBoxLeval.Name = "textBoxLeval";
            this.textBoxLeval.Size = new System.Drawing.Size(42, 20);
            this.textBoxLeval.TabIndex = 1009;
            this.textBoxLeval.Tag = "level";
            this.textBoxLeval.Text = "0.0";
            this.textBoxLeval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buttonPolarity
            // 
            this.buttonPolarity.BackgroundImage = ((System.Drawing.Image)(componentResourceManager.GetObject("buttonPolarity.BackgroundImage")));
            this.buttonPolarity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPolarity.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPolarity.ForeColor = System.Drawing.Color.White;
            this.buttonPolarity.Location = new System.Drawing.Point(106, 337);
            this.buttonPolarity.Name = "buttonPolarity";
            this.buttonPolarity.Size = new System.Drawing.Size(90, 20);
            this.buttonPolarity.TabIndex = 1011;
            this.buttonPolarity.Tag = "polarity";
            // 
            // labelDb
            // 
            this.labelDb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelDb.Location = new System.Drawing.Point(68, 85);
            this.labelDb.Name = "labelDb";
            this.labelDb.Size = new System.Drawing.Size(32, 18);
            this.labelDb.TabIndex = 1014;
            this.labelDb.Text = "(dB)";
            this.labelDb.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelMin
            // 
            this.labelMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelMin.Location = new System.Drawing.Point(48, 300);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size(40, 26);
            this.labelMin.TabIndex = 1015;
            this.labelMin.Text = "-∞";
            this.labelMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelZero
            // 
            this.labelZero.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelZero.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelZero.Location = new System.Drawing.Point(60, 142);
            this.labelZero.Name = "labelZero";
            this.labelZero.Size = new System.Drawing.Size(28, 26);
            this.labelZero.TabIndex = 1012;
            this.labelZero.Text = "0";
            this.labelZero.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMax
            // 
            this.labelMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelMax.Location = new System.Drawing.Point(60, 111);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(28, 26);
            this.labelMax.TabIndex = 1013;
            this.labelMax.Text = "+12";
            this.labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trackBarLevel
            // 
            this.trackBarLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
            this.trackBarLevel.LargeChange = 250;
            this.trackBarLevel.Location = new System.Drawing.Point(18, 111);
            this.trackBarLevel.Maximum = 1200;
            this.trackBarLevel.Minimum = -6050;
            this.trackBarLevel.Name = "trackBarLevel";
            this.trackBarLevel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarLevel.Size = new System.Drawing.Size(45, 220);
            this.trackBarLevel.SmallChange = 50;
            this.trackBarLevel.TabIndex = 1016;
            this.trackBarLevel.Tag = "level";
            this.trackBarLevel.TickFrequency = 600;
            // 
            // VLimIndicator
            // 
            this.VLimIndicator.Location = new System.Drawing.Point(166, 85);
            this.VLimIndicator.Name = "VLimIndicator";
            this.VLimIndicator.Size = new System.Drawing.Size(17, 17);
            this.VLimIndicator.TabIndex = 1017;
            this.VLimIndicator.Tag = "vLim";
            this.VLimIndicator.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(125, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 14);
            this.label1.TabIndex = 1018;
            this.label1.Text = "V lim";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(21, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 14);
            this.label2.TabIndex = 1019;
            this.label2.Text = "Mode:";
            // 
            // faultIndicator
            // 
            this.faultIndicator.Location = new System.Drawing.Point(17, 43);
            this.faultIndicator.Name = "faultIndicator";
            this.faultIndicator.Size = new System.Drawing.Size(48, 20);
            this.faultIndicator.TabIndex = 1021;
            this.faultIndicator.Text = "FAULT";
            this.faultIndicator.UseVisualStyleBackColor = true;
            // 
            // modeTextBox
            // 
            this.modeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.modeTextBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.modeTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.modeTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.modeTextBox.Location = new System.Drawing.Point(75, 18);
            this.modeTextBox.Name = "modeTextBox";
            this.modeTextBox.Size = new System.Drawing.Size(117, 19);
            this.modeTextBox.TabIndex = 1023;
            this.modeTextBox.Text = "Mode State";
            this.modeTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // faultTextBox
            // 
            this.faultTextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.faultTextBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.faultTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.faultTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.faultTextBox.Location = new System.Drawing.Point(75, 44);
            this.faultTextBox.Name = "faultTextBox";
            this.faultTextBox.Size = new System.Drawing.Size(117, 19);
            this.faultTextBox.TabIndex = 1024;
            this.faultTextBox.Text = "Fault Status";
            this.faultTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OutputMeterForm
            // 
            this.ClientSize = new System.Drawing.Size(204, 407);
            this.Name = "OutputMeterForm";
            this.Text = "OutputMeterForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOneMeter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).EndInit();
            this.ResumeLayout(false);

		}

		public void GoOffline()
		{
			// Drops the meter below its designer starting level of -60 and turns the limit
			// indicator grey.
			this.levelMeter1.Level = -100.0;
			this.VLimIndicator.BackColor = Color.LightGray;
		}

		/// <summary>
		/// Reads LevelValue and IsLimiting from Node; the indicator stays red only while the node
		/// reports limiting.
		/// </summary>
		public override void UpdateLevelMeter()
		{
			this.levelMeter1.Level = (double)this.Node.LevelValue;
			if (this.Node.IsLimiting)
			{
				this.VLimIndicator.BackColor = Color.Red;
				return;
			}
			this.VLimIndicator.BackColor = Color.LightGray;
		}

		private void ContextMenuStripOpening(object sender, CancelEventArgs e)
		{
			// The items are cleared before they are added, so repeated openings never pile up
			// duplicate entries.
			this.contextMenuStrip.Items.Clear();
			this.contextMenuStrip.Items.Add("View Alarms");
			this.contextMenuStrip.Items.Add("Clear Alarms");
		}

		/// <summary>
		/// Chooses the action by item text, so these strings must match those added in
		/// ContextMenuStripOpening; an owner that is not an Output makes both entries do nothing.
		/// </summary>
		private void ContextMenuStripItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == null)
			{
				return;
			}
			string text = e.ClickedItem.Text;
			Output output = this.OwnerNode as Output;
			if (text == "View Alarms")
			{
				if (output != null)
				{
					output.ViewAlarms();
					return;
				}
			}
			else if (text == "Clear Alarms" && output != null)
			{
				output.ClearAlarms();
			}
		}

		private LevelMeter levelMeter1;

		private Button buttonMute;

		private TextBox textBoxLeval;

		private Button buttonPolarity;

		private Label labelDb;

		private Label labelMin;

		private Label labelZero;

		private Label labelMax;

		private TrackBar trackBarLevel;

		private Label label1;

		private Button VLimIndicator;

		private Label label2;

		private Button faultIndicator;

		private Label modeTextBox;

		private Label faultTextBox;

		private PictureBox pictureBoxOneMeter;

		private ContextMenuStrip contextMenuStrip;
	}
}
