/*
 * Provides the editing window for a Compressor node. The designer-built controls carry node
 * property names in their Tag values. The constructor draws a three-point transfer curve from the
 * node's threshold and ratio, and every property change redraws that curve and can feed the
 * reduction meter. Opening the window registers the node for level monitoring, and closing it
 * unregisters the node. The Logic Output buttons drive trigger 1 on the node.
 */
using Norvivex.Creator.Nodes.SPModules;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
	public class CompressorForm : Forms.AbstractForm
	{
		private System.Windows.Forms.Label labelReleaseMax;
		private System.Windows.Forms.Label labelReleaseMin;
		private System.Windows.Forms.Label labelAttackMax;
		private System.Windows.Forms.Label labelAttackMin;
		private System.Windows.Forms.Label labelThresholdMax;
		private System.Windows.Forms.Label labelThresholdMin;
		private System.Windows.Forms.Label labelReduction;
		private System.Windows.Forms.Label labelRelease;
		private System.Windows.Forms.Label labelAttack;
		private System.Windows.Forms.Label labelRatio;
		private System.Windows.Forms.Label labelThreshold;
		private System.Windows.Forms.Button buttonBypass;
		private System.Windows.Forms.Label labelReductionDb;
		private style.net.lib.ReductionMeter reductionMeter;
		private System.Windows.Forms.TextBox textBoxRelease;
		private System.Windows.Forms.TextBox textBoxAttack;
		private System.Windows.Forms.TextBox textBoxRatio;
		private System.Windows.Forms.TextBox textBoxThreshold;
		private System.Windows.Forms.TrackBar trackBarRelease;
		private System.Windows.Forms.TrackBar trackBarAttack;
		private System.Windows.Forms.TrackBar trackBarRatio;
		private System.Windows.Forms.TrackBar trackBarThreshold;
		private System.Windows.Forms.PictureBox pictureBoxReduction;
		private System.Windows.Forms.Label labelReleaseMsec;
		private System.Windows.Forms.Label labelAttackMsec;
		private System.Windows.Forms.Label labelThresholdDbfs;
		private style.net.lib.DynamicsPlotter dataPlotter;
		private System.Windows.Forms.ComboBox comboBoxDetectorType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelRatioMax;
		private System.Windows.Forms.Label labelRatioMin;
		private System.Windows.Forms.Label labelDetector;
		private System.Windows.Forms.GroupBox logicGroupBox;
		private System.Windows.Forms.Button buttonInvert;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button buttonTestA1;
		private System.Windows.Forms.Button buttonTestB1;
		private System.Windows.Forms.Label labelActivity1;
		/// <summary>
		/// Background colours that SetActivityValue uses for the activity indicator.
		/// </summary>
		private static readonly System.Drawing.Color OnColor = System.Drawing.Color.DodgerBlue;
		private static readonly System.Drawing.Color OffColor = System.Drawing.Color.LightGray;

		/// <summary>
		/// InitializeComponent must run first, because InitializeGUIComponents and UpdateGraph use
		/// reductionMeter and dataPlotter, which it creates.
		/// </summary>
		public CompressorForm(Compressor ownerNode) : base(ownerNode, true) {
			this.InitializeComponent();
			this.reductionMeter.BringToFront();

			this.InitializeGUIComponents();
			this.UpdateGraph();
			if (!this.Node.OwnerSupportsLogic) {
				logicGroupBox.Visible = false;
			}
		}

		protected override void InitializeGUIComponents() {
			base.InitializeGUIComponents();

			this.reductionMeter.BringToFront();
			this.reductionMeter.Visible = true;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			if (this.Node.NetworkNode != null) {
				// NodeID is parsed as an int, so an ID that is not numeric throws here.
				this.Node.NetworkNode.AddLevelMonitorModule(int.Parse(this.Node.NodeID));
			}
		}

		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);
			if (this.Node.NetworkNode != null) {
				// Removes the same registration that OnLoad added, using the same parsed ID.
				this.Node.NetworkNode.RemoveLevelMonitorModule(int.Parse(this.Node.NodeID));
			}
		}

		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args) {
			base.OnPropertyChanged(sender, args);

			if (args == null || args.Property == null) {
				return;
			}

			// The value passes through its string form, so it must parse as a double.
			if (args.Property.Name == "reductionMeter") {
				this.reductionMeter.Level = Double.Parse(args.Property.GetValue().ToString());
			}
			// The graph is redrawn on every property change, not only on threshold or ratio
			// changes.
			UpdateGraph();
			UpdatePropertyControl(args.Property.Name);
		}

		private void UpdatePropertyControl(string propName) {
			// Matches any name with this prefix, such as triggerCondition1.
			if (propName.StartsWith("triggerCondition")) {
				UpdateInvertButton();
				return;
			}
		}

		public override void UpdateLevelMeter() {
			if (this.Node.ModuleLevelInfo == null || this.Node.ModuleLevelInfo.LevelValues == null) {
				reductionMeter.Level = 0.0;
				return;
			}
			// Each value overwrites the last, so only the final one stays on the meter. A value of
			// 0.5 gives 20·log10(0.5) ≈ -6.02, and 0 gives negative infinity.
			foreach (float value in this.Node.ModuleLevelInfo.LevelValues) {
				reductionMeter.Level = 20 * Math.Log10(value);
			}
		}

		private void UpdateGraph() {
			Compressor node = this.Node;

			double threshold = (double)node["threshold"];
			double ratio = (double)node["ratio"];
			double start = this.dataPlotter.XRangeStart;
			double end = this.dataPlotter.XRangeEnd;
			double left = this.dataPlotter.YRangeStart;

			// With the designer ranges (X from -60 to 0, Y starting at -60), threshold -20 and
			// ratio 4 give the points (-60,-60), (-20,-20) and (0,-15), since -20 + 20/4 = -15.
			// The curve rises at slope 1 below the threshold and at 1/ratio above it.
			// Abs(threshold) equals the span to the X end only while XRangeEnd is 0.
			double[] XData = { start, threshold, end };

			// transfer function
			double[] YData = { left, threshold, threshold + (Math.Abs(threshold) / ratio) };

			this.dataPlotter.XData = XData;
			this.dataPlotter.YData = YData;
			this.dataPlotter.Refresh();
		}

		/// <summary>
		/// The cast yields null when OwnerNode is not a Compressor, so callers would then fail.
		/// </summary>
		public Compressor Node {
			get {
				return this.OwnerNode as Compressor;
			}
		}

		/// <summary>
		/// Sets the override on trigger 1 before the down event, and OnTestAMouseUp sends the
		/// matching up event.
		/// </summary>
		private void OnTestAMouseDown(object sender, MouseEventArgs args) {
			this.Node.SetTriggerOverride(1, true);
			Node.TestTriggerOnDown(1);
		}

		private void OnTestAMouseUp(object sender, MouseEventArgs args) {
			Node.TestTriggerOnUp(1);
		}

		/// <summary>
		/// Acts on mouse down only, since the OFF button has no up handler.
		/// </summary>
		private void OnTestBMouseDown(object sender, MouseEventArgs args) {
			Node.TestTriggerOff(1);
		}

		public void UpdateInputModeControls() {

		}

		public void SetActivityValue(bool value) {
			labelActivity1.BackColor = (value) ? OnColor : OffColor;
		}

		private void UpdateInvertButton() {
		}

		private void buttonInvert_Click(object sender, EventArgs e) {
			CreatorProperty property;

			// Toggles triggerCondition1: Below becomes Above, and any other value becomes Below.
			// Nothing happens if the property is absent.
			if (this.Node.TryGetProperty("triggerCondition1", out property)) {
				Logic.TriggerCondition mode = (Logic.TriggerCondition)property.GetValue();
				property.SetValue((mode == Logic.TriggerCondition.Below) ? Logic.TriggerCondition.Above : Logic.TriggerCondition.Below);
			}
		}

		/// <summary>
		/// Track bar integers are 100 times the range labels: threshold runs -4000..0 for
		/// -40.0..0.0, ratio 100..2000 for 1.0..20.0, and attack and release start at 50 for 0.5.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
				typeof(CompressorForm));
			this.buttonBypass = new System.Windows.Forms.Button();
			this.labelReleaseMax = new System.Windows.Forms.Label();
			this.labelReleaseMin = new System.Windows.Forms.Label();
			this.labelReductionDb = new System.Windows.Forms.Label();
			this.reductionMeter = new style.net.lib.ReductionMeter();
			this.textBoxRelease = new System.Windows.Forms.TextBox();
			this.textBoxAttack = new System.Windows.Forms.TextBox();
			this.textBoxRatio = new System.Windows.Forms.TextBox();
			this.textBoxThreshold = new System.Windows.Forms.TextBox();
			this.trackBarRelease = new System.Windows.Forms.TrackBar();
			this.trackBarAttack = new System.Windows.Forms.TrackBar();
			this.trackBarRatio = new System.Windows.Forms.TrackBar();
			this.trackBarThreshold = new System.Windows.Forms.TrackBar();
			this.pictureBoxReduction = new System.Windows.Forms.PictureBox();
			this.labelAttackMax = new System.Windows.Forms.Label();
			this.labelAttackMin = new System.Windows.Forms.Label();
			this.labelRatioMax = new System.Windows.Forms.Label();
			this.labelRatioMin = new System.Windows.Forms.Label();
			this.labelThresholdMax = new System.Windows.Forms.Label();
			this.labelThresholdMin = new System.Windows.Forms.Label();
			this.labelReduction = new System.Windows.Forms.Label();
			this.labelRelease = new System.Windows.Forms.Label();
			this.labelAttack = new System.Windows.Forms.Label();
			this.labelRatio = new System.Windows.Forms.Label();
			this.labelThreshold = new System.Windows.Forms.Label();
			this.labelReleaseMsec = new System.Windows.Forms.Label();
			this.labelAttackMsec = new System.Windows.Forms.Label();
			this.labelThresholdDbfs = new System.Windows.Forms.Label();
			this.dataPlotter = new style.net.lib.DynamicsPlotter();
			this.labelDetector = new System.Windows.Forms.Label();
			this.comboBoxDetectorType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.logicGroupBox = new System.Windows.Forms.GroupBox();
			this.buttonInvert = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.buttonTestA1 = new System.Windows.Forms.Button();
			this.buttonTestB1 = new System.Windows.Forms.Button();
			this.labelActivity1 = new System.Windows.Forms.Label();
			this.panelHeader.SuspendLayout();
			this.panelBody.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRelease)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarAttack)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRatio)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReduction)).BeginInit();
			this.logicGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBody
			// 
			this.panelBody.Controls.Add(this.logicGroupBox);
			this.panelBody.Controls.Add(this.label3);
			this.panelBody.Controls.Add(this.label4);
			this.panelBody.Controls.Add(this.label2);
			this.panelBody.Controls.Add(this.label1);
			this.panelBody.Controls.Add(this.comboBoxDetectorType);
			this.panelBody.Controls.Add(this.buttonBypass);
			this.panelBody.Controls.Add(this.labelReleaseMax);
			this.panelBody.Controls.Add(this.labelReleaseMin);
			this.panelBody.Controls.Add(this.labelReductionDb);
			this.panelBody.Controls.Add(this.reductionMeter);
			this.panelBody.Controls.Add(this.textBoxRelease);
			this.panelBody.Controls.Add(this.textBoxAttack);
			this.panelBody.Controls.Add(this.textBoxRatio);
			this.panelBody.Controls.Add(this.textBoxThreshold);
			this.panelBody.Controls.Add(this.trackBarRelease);
			this.panelBody.Controls.Add(this.trackBarAttack);
			this.panelBody.Controls.Add(this.trackBarRatio);
			this.panelBody.Controls.Add(this.trackBarThreshold);
			this.panelBody.Controls.Add(this.pictureBoxReduction);
			this.panelBody.Controls.Add(this.labelAttackMax);
			this.panelBody.Controls.Add(this.labelAttackMin);
			this.panelBody.Controls.Add(this.labelRatioMax);
			this.panelBody.Controls.Add(this.labelRatioMin);
			this.panelBody.Controls.Add(this.labelThresholdMax);
			this.panelBody.Controls.Add(this.labelThresholdMin);
			this.panelBody.Controls.Add(this.labelReduction);
			this.panelBody.Controls.Add(this.labelRelease);
			this.panelBody.Controls.Add(this.labelAttack);
			this.panelBody.Controls.Add(this.labelRatio);
			this.panelBody.Controls.Add(this.labelThreshold);
			this.panelBody.Controls.Add(this.labelReleaseMsec);
			this.panelBody.Controls.Add(this.labelAttackMsec);
			this.panelBody.Controls.Add(this.labelThresholdDbfs);
			this.panelBody.Controls.Add(this.dataPlotter);
			this.panelBody.Controls.Add(this.labelDetector);
			// 
			// buttonBypass
			// 
			this.buttonBypass.BackColor = System.Drawing.Color.Transparent;
			this.buttonBypass.BackgroundImage = (System.Drawing.Image)resources.GetObject("buttonBypass.BackgroundImage");
			this.buttonBypass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonBypass.ForeColor = System.Drawing.Color.Transparent;
			this.buttonBypass.Location = new System.Drawing.Point(346, 274);
			this.buttonBypass.Name = "buttonBypass";
			this.buttonBypass.Size = new System.Drawing.Size(90, 20);
			this.buttonBypass.TabIndex = 31;
			this.buttonBypass.Tag = "bypass";
			this.buttonBypass.UseVisualStyleBackColor = false;
			// 
			// labelReleaseMax
			// 
			this.labelReleaseMax.BackColor = System.Drawing.Color.Transparent;
			this.labelReleaseMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelReleaseMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelReleaseMax.Location = new System.Drawing.Point(314, 58);
			this.labelReleaseMax.Name = "labelReleaseMax";
			this.labelReleaseMax.Size = new System.Drawing.Size(40, 26);
			this.labelReleaseMax.TabIndex = 0;
			this.labelReleaseMax.Text = "1000.0";
			this.labelReleaseMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelReleaseMin
			// 
			this.labelReleaseMin.BackColor = System.Drawing.Color.Transparent;
			this.labelReleaseMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelReleaseMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelReleaseMin.Location = new System.Drawing.Point(314, 226);
			this.labelReleaseMin.Name = "labelReleaseMin";
			this.labelReleaseMin.Size = new System.Drawing.Size(20, 26);
			this.labelReleaseMin.TabIndex = 0;
			this.labelReleaseMin.Text = "0.5";
			this.labelReleaseMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelReductionDb
			// 
			this.labelReductionDb.BackColor = System.Drawing.Color.Transparent;
			this.labelReductionDb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelReductionDb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelReductionDb.Location = new System.Drawing.Point(368, 254);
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
			this.reductionMeter.Location = new System.Drawing.Point(374, 72);
			this.reductionMeter.Name = "reductionMeter";
			this.reductionMeter.Size = new System.Drawing.Size(10, 164);
			this.reductionMeter.TabIndex = 0;
			this.reductionMeter.TabStop = false;
			this.reductionMeter.Tag = "reductionMeter";
			// 
			// textBoxRelease
			// 
			this.textBoxRelease.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBoxRelease.Location = new System.Drawing.Point(270, 254);
			this.textBoxRelease.Name = "textBoxRelease";
			this.textBoxRelease.Size = new System.Drawing.Size(42, 19);
			this.textBoxRelease.TabIndex = 24;
			this.textBoxRelease.Tag = "release";
			this.textBoxRelease.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBoxAttack
			// 
			this.textBoxAttack.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxAttack.Location = new System.Drawing.Point(186, 254);
			this.textBoxAttack.Name = "textBoxAttack";
			this.textBoxAttack.Size = new System.Drawing.Size(41, 19);
			this.textBoxAttack.TabIndex = 23;
			this.textBoxAttack.Tag = "attack";
			this.textBoxAttack.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBoxRatio
			// 
			this.textBoxRatio.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxRatio.Location = new System.Drawing.Point(100, 254);
			this.textBoxRatio.Name = "textBoxRatio";
			this.textBoxRatio.Size = new System.Drawing.Size(42, 19);
			this.textBoxRatio.TabIndex = 22;
			this.textBoxRatio.Tag = "ratio";
			this.textBoxRatio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBoxThreshold
			// 
			this.textBoxThreshold.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBoxThreshold.Location = new System.Drawing.Point(18, 254);
			this.textBoxThreshold.Name = "textBoxThreshold";
			this.textBoxThreshold.Size = new System.Drawing.Size(42, 19);
			this.textBoxThreshold.TabIndex = 21;
			this.textBoxThreshold.Tag = "threshold";
			this.textBoxThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// trackBarRelease
			// 
			this.trackBarRelease.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
			this.trackBarRelease.LargeChange = 250;
			this.trackBarRelease.Location = new System.Drawing.Point(270, 58);
			this.trackBarRelease.Maximum = 100000;
			this.trackBarRelease.Minimum = 50;
			this.trackBarRelease.Name = "trackBarRelease";
			this.trackBarRelease.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarRelease.Size = new System.Drawing.Size(45, 194);
			this.trackBarRelease.SmallChange = 50;
			this.trackBarRelease.TabIndex = 14;
			this.trackBarRelease.Tag = "release";
			this.trackBarRelease.TickFrequency = 20000;
			this.trackBarRelease.Value = 50;
			// 
			// trackBarAttack
			// 
			this.trackBarAttack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
			this.trackBarAttack.LargeChange = 250;
			this.trackBarAttack.Location = new System.Drawing.Point(184, 58);
			this.trackBarAttack.Maximum = 10000;
			this.trackBarAttack.Minimum = 50;
			this.trackBarAttack.Name = "trackBarAttack";
			this.trackBarAttack.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarAttack.Size = new System.Drawing.Size(45, 194);
			this.trackBarAttack.SmallChange = 50;
			this.trackBarAttack.TabIndex = 13;
			this.trackBarAttack.Tag = "attack";
			this.trackBarAttack.TickFrequency = 2500;
			this.trackBarAttack.Value = 50;
			// 
			// trackBarRatio
			// 
			this.trackBarRatio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
			this.trackBarRatio.LargeChange = 50;
			this.trackBarRatio.Location = new System.Drawing.Point(100, 58);
			this.trackBarRatio.Maximum = 2000;
			this.trackBarRatio.Minimum = 100;
			this.trackBarRatio.Name = "trackBarRatio";
			this.trackBarRatio.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarRatio.Size = new System.Drawing.Size(45, 194);
			this.trackBarRatio.SmallChange = 10;
			this.trackBarRatio.TabIndex = 12;
			this.trackBarRatio.Tag = "ratio";
			this.trackBarRatio.TickFrequency = 100;
			this.trackBarRatio.Value = 100;
			// 
			// trackBarThreshold
			// 
			this.trackBarThreshold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(231)))));
			this.trackBarThreshold.LargeChange = 250;
			this.trackBarThreshold.Location = new System.Drawing.Point(18, 58);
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
			this.pictureBoxReduction.Location = new System.Drawing.Point(358, 58);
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
			this.labelAttackMax.Location = new System.Drawing.Point(228, 58);
			this.labelAttackMax.Name = "labelAttackMax";
			this.labelAttackMax.Size = new System.Drawing.Size(36, 26);
			this.labelAttackMax.TabIndex = 0;
			this.labelAttackMax.Text = "100.0";
			this.labelAttackMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelAttackMin
			// 
			this.labelAttackMin.BackColor = System.Drawing.Color.Transparent;
			this.labelAttackMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelAttackMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelAttackMin.Location = new System.Drawing.Point(228, 226);
			this.labelAttackMin.Name = "labelAttackMin";
			this.labelAttackMin.Size = new System.Drawing.Size(22, 26);
			this.labelAttackMin.TabIndex = 0;
			this.labelAttackMin.Text = "0.5";
			this.labelAttackMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRatioMax
			// 
			this.labelRatioMax.BackColor = System.Drawing.Color.Transparent;
			this.labelRatioMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelRatioMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelRatioMax.Location = new System.Drawing.Point(144, 58);
			this.labelRatioMax.Name = "labelRatioMax";
			this.labelRatioMax.Size = new System.Drawing.Size(26, 26);
			this.labelRatioMax.TabIndex = 0;
			this.labelRatioMax.Text = "20.0";
			this.labelRatioMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRatioMin
			// 
			this.labelRatioMin.BackColor = System.Drawing.Color.Transparent;
			this.labelRatioMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelRatioMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelRatioMin.Location = new System.Drawing.Point(144, 226);
			this.labelRatioMin.Name = "labelRatioMin";
			this.labelRatioMin.Size = new System.Drawing.Size(20, 26);
			this.labelRatioMin.TabIndex = 0;
			this.labelRatioMin.Text = "1.0";
			this.labelRatioMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelThresholdMax
			// 
			this.labelThresholdMax.BackColor = System.Drawing.Color.Transparent;
			this.labelThresholdMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelThresholdMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelThresholdMax.Location = new System.Drawing.Point(62, 58);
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
			this.labelThresholdMin.Location = new System.Drawing.Point(62, 226);
			this.labelThresholdMin.Name = "labelThresholdMin";
			this.labelThresholdMin.Size = new System.Drawing.Size(30, 26);
			this.labelThresholdMin.TabIndex = 0;
			this.labelThresholdMin.Text = "-40.0";
			this.labelThresholdMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelReduction
			// 
			this.labelReduction.BackColor = System.Drawing.Color.Transparent;
			this.labelReduction.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelReduction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelReduction.Location = new System.Drawing.Point(354, 40);
			this.labelReduction.Name = "labelReduction";
			this.labelReduction.Size = new System.Drawing.Size(73, 15);
			this.labelReduction.TabIndex = 0;
			this.labelReduction.Text = "Reduction";
			this.labelReduction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelRelease
			// 
			this.labelRelease.BackColor = System.Drawing.Color.Transparent;
			this.labelRelease.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelRelease.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelRelease.Location = new System.Drawing.Point(264, 40);
			this.labelRelease.Name = "labelRelease";
			this.labelRelease.Size = new System.Drawing.Size(57, 15);
			this.labelRelease.TabIndex = 0;
			this.labelRelease.Text = "Release";
			this.labelRelease.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelAttack
			// 
			this.labelAttack.BackColor = System.Drawing.Color.Transparent;
			this.labelAttack.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelAttack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelAttack.Location = new System.Drawing.Point(180, 40);
			this.labelAttack.Name = "labelAttack";
			this.labelAttack.Size = new System.Drawing.Size(52, 15);
			this.labelAttack.TabIndex = 0;
			this.labelAttack.Text = "Attack";
			this.labelAttack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelRatio
			// 
			this.labelRatio.BackColor = System.Drawing.Color.Transparent;
			this.labelRatio.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelRatio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelRatio.Location = new System.Drawing.Point(102, 40);
			this.labelRatio.Name = "labelRatio";
			this.labelRatio.Size = new System.Drawing.Size(41, 15);
			this.labelRatio.TabIndex = 0;
			this.labelRatio.Text = "Ratio";
			this.labelRatio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelThreshold
			// 
			this.labelThreshold.BackColor = System.Drawing.Color.Transparent;
			this.labelThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelThreshold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelThreshold.Location = new System.Drawing.Point(12, 40);
			this.labelThreshold.Name = "labelThreshold";
			this.labelThreshold.Size = new System.Drawing.Size(65, 15);
			this.labelThreshold.TabIndex = 0;
			this.labelThreshold.Text = "Threshold";
			this.labelThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelReleaseMsec
			// 
			this.labelReleaseMsec.BackColor = System.Drawing.Color.Transparent;
			this.labelReleaseMsec.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelReleaseMsec.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelReleaseMsec.Location = new System.Drawing.Point(270, 274);
			this.labelReleaseMsec.Name = "labelReleaseMsec";
			this.labelReleaseMsec.Size = new System.Drawing.Size(44, 15);
			this.labelReleaseMsec.TabIndex = 0;
			this.labelReleaseMsec.Text = "(msec)";
			this.labelReleaseMsec.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelAttackMsec
			// 
			this.labelAttackMsec.BackColor = System.Drawing.Color.Transparent;
			this.labelAttackMsec.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelAttackMsec.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelAttackMsec.Location = new System.Drawing.Point(184, 274);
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
			this.labelThresholdDbfs.Location = new System.Drawing.Point(20, 274);
			this.labelThresholdDbfs.Name = "labelThresholdDbfs";
			this.labelThresholdDbfs.Size = new System.Drawing.Size(42, 15);
			this.labelThresholdDbfs.TabIndex = 0;
			this.labelThresholdDbfs.Text = "(dBFS)";
			this.labelThresholdDbfs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
			this.dataPlotter.FontAxis = new System.Drawing.Font("Arial", 8F);
			this.dataPlotter.InvertGraph = false;
			this.dataPlotter.Location = new System.Drawing.Point(446, 26);
			this.dataPlotter.Name = "dataPlotter";
			this.dataPlotter.PenWidth = 2;
			this.dataPlotter.PlotNumber = 0;
			this.dataPlotter.RefLineLoad = false;
			this.dataPlotter.Size = new System.Drawing.Size(236, 230);
			this.dataPlotter.TabIndex = 0;
			this.dataPlotter.TabStop = false;
			this.dataPlotter.VisibleRef = false;
			this.dataPlotter.XData = null;
			this.dataPlotter.XData1 = null;
			this.dataPlotter.XData2 = null;
			this.dataPlotter.XDataRef = null;
			this.dataPlotter.XGrid = 10D;
			this.dataPlotter.XHData = null;
			this.dataPlotter.XLData = null;
			this.dataPlotter.XLogBase = 0;
			this.dataPlotter.XM1Data = null;
			this.dataPlotter.XM2Data = null;
			this.dataPlotter.XRangeEnd = 0D;
			this.dataPlotter.XRangeStart = -60D;
			this.dataPlotter.YData = null;
			this.dataPlotter.YData1 = null;
			this.dataPlotter.YData2 = null;
			this.dataPlotter.YDataRef = null;
			this.dataPlotter.YGrid = 10D;
			this.dataPlotter.YHData = null;
			this.dataPlotter.YLData = null;
			this.dataPlotter.YLogBase = 0;
			this.dataPlotter.YM1Data = null;
			this.dataPlotter.YM2Data = null;
			this.dataPlotter.YRangeEnd = 0D;
			this.dataPlotter.YRangeStart = -60D;
			// 
			// labelDetector
			// 
			this.labelDetector.BackColor = System.Drawing.Color.Transparent;
			this.labelDetector.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDetector.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.labelDetector.Location = new System.Drawing.Point(10, 12);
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
			this.comboBoxDetectorType.Location = new System.Drawing.Point(74, 8);
			this.comboBoxDetectorType.Name = "comboBoxDetectorType";
			this.comboBoxDetectorType.Size = new System.Drawing.Size(117, 21);
			this.comboBoxDetectorType.TabIndex = 1;
			this.comboBoxDetectorType.Tag = "detectorType";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(552, 240);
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
			this.label2.Location = new System.Drawing.Point(552, 228);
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
			this.label3.Location = new System.Drawing.Point(446, 126);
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
			this.label4.Location = new System.Drawing.Point(446, 138);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 14);
			this.label4.TabIndex = 0;
			this.label4.Text = "(dBFS)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// logicGroupBox
			// 
			this.logicGroupBox.Controls.Add(this.buttonInvert);
			this.logicGroupBox.Controls.Add(this.label8);
			this.logicGroupBox.Controls.Add(this.buttonTestA1);
			this.logicGroupBox.Controls.Add(this.buttonTestB1);
			this.logicGroupBox.Controls.Add(this.labelActivity1);
			this.logicGroupBox.Location = new System.Drawing.Point(456, 266);
			this.logicGroupBox.Name = "logicGroupBox";
			this.logicGroupBox.Size = new System.Drawing.Size(220, 54);
			this.logicGroupBox.TabIndex = 223;
			this.logicGroupBox.TabStop = false;
			this.logicGroupBox.Text = "Logic Output";
			this.logicGroupBox.Visible = false;
			// 
			// buttonInvert
			// 
			this.buttonInvert.Font = new System.Drawing.Font("Arial", 7F);
			this.buttonInvert.Location = new System.Drawing.Point(153, 24);
			this.buttonInvert.Name = "buttonInvert";
			this.buttonInvert.Size = new System.Drawing.Size(60, 22);
			this.buttonInvert.TabIndex = 211;
			this.buttonInvert.Tag = "";
			this.buttonInvert.Text = "INVERT";
			this.buttonInvert.UseVisualStyleBackColor = true;
			this.buttonInvert.Click += new System.EventHandler(this.buttonInvert_Click);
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
			// buttonTestA1
			// 
			this.buttonTestA1.BackColor = System.Drawing.Color.Transparent;
			this.buttonTestA1.Font = new System.Drawing.Font("Arial", 7F);
			this.buttonTestA1.Location = new System.Drawing.Point(84, 24);
			this.buttonTestA1.Name = "buttonTestA1";
			this.buttonTestA1.Size = new System.Drawing.Size(32, 22);
			this.buttonTestA1.TabIndex = 204;
			this.buttonTestA1.Tag = "";
			this.buttonTestA1.Text = "ON";
			this.buttonTestA1.UseVisualStyleBackColor = false;
			this.buttonTestA1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTestAMouseDown);
			this.buttonTestA1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTestAMouseUp);
			// 
			// buttonTestB1
			// 
			this.buttonTestB1.BackColor = System.Drawing.Color.Transparent;
			this.buttonTestB1.Font = new System.Drawing.Font("Arial", 7F);
			this.buttonTestB1.Location = new System.Drawing.Point(119, 24);
			this.buttonTestB1.Name = "buttonTestB1";
			this.buttonTestB1.Size = new System.Drawing.Size(32, 22);
			this.buttonTestB1.TabIndex = 205;
			this.buttonTestB1.Tag = "";
			this.buttonTestB1.Text = "OFF";
			this.buttonTestB1.UseVisualStyleBackColor = false;
			this.buttonTestB1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTestBMouseDown);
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
			// CompressorForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(694, 380);
			this.Name = "CompressorForm";
			this.Text = "CompressorForm";
			this.panelHeader.ResumeLayout(false);
			this.panelBody.ResumeLayout(false);
			this.panelBody.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRelease)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarAttack)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRatio)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReduction)).EndInit();
			this.logicGroupBox.ResumeLayout(false);
			this.logicGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

	}
}
