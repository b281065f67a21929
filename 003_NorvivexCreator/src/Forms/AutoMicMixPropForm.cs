/*
 * Edits the settings of one channel of an auto mic mix node and pushes each edit back into the
 * node's properties. Property names are built by appending the channel number to a control's Tag,
 * so the text box tagged "hold" on channel 3 edits "hold3". The constructor builds the controls,
 * wires handlers by control type, then reads the node's current values and creates one hidden
 * vertical track bar per text box, which a right click shows. Text edits are committed on lost
 * focus or Enter, and node changes come back through OnPropertyChanged. Picking another channel in
 * the combo box copies that channel's nine settings into this one, and the owner form's map of
 * open forms is used to lock or unlock the other forms' combo boxes.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

#endregion

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// property form of one channel of the auto mic mix node
	/// </summary>
	public class AutoMicMixPropForm : AbstractForm
	{
		#region UI components

		private System.Windows.Forms.TextBox txtThreshold;
		private System.Windows.Forms.Label lblThreshold;
		private System.Windows.Forms.Label lblGateDepth;
		private System.Windows.Forms.Label lblHold;
		private System.Windows.Forms.Label lblDuckerDepth;
		private System.Windows.Forms.Label lblDecay;
		private System.Windows.Forms.TextBox txtGateDepth;
		private System.Windows.Forms.TextBox txtDecay;
		private System.Windows.Forms.TextBox txtDuckerDepth;
		private System.Windows.Forms.TextBox txtHold;
		private System.Windows.Forms.TextBox txtAttack;
		private System.Windows.Forms.TextBox txtRMSAvg;
		private System.Windows.Forms.TextBox txtHiFreq;
		private System.Windows.Forms.TextBox txtLowFreq;

		private System.Windows.Forms.Label lblAttack;
		private System.Windows.Forms.Label lblRMSAvg;
		private System.Windows.Forms.Label lblHiFreq;
		private System.Windows.Forms.Label lblLowFreq;

		#endregion

		private System.Windows.Forms.CheckBox chkAdvanced;
		/// <summary>
		/// Stays 1 when the button id does not parse as an integer.
		/// </summary>
		private int _channel = 1;

		private System.Windows.Forms.Label lblHiFreqType;
		private System.Windows.Forms.Label lblAttackType;
		private System.Windows.Forms.Label lblRMSAvgType;
		private System.Windows.Forms.Label lblLowFreqType;
		private System.Windows.Forms.Label lblGateDepthType;
		private System.Windows.Forms.Label lblDecayType;
		private System.Windows.Forms.Label lblDuckerDepthType;
		private System.Windows.Forms.Label lblHoldType;
		private System.Windows.Forms.Label lblThresholdType;

		private System.Windows.Forms.Panel line1;
		private System.Windows.Forms.ComboBox cboUseChannelSetting;
		private System.Windows.Forms.Label lblUseChannelSettings;
		private System.Windows.Forms.Panel line2;
		private System.Windows.Forms.Label lblDetectionSettings;
		private System.Windows.Forms.Label lblPriorityDucking;
		private System.Windows.Forms.Panel line3;
		private System.Windows.Forms.Label lblGateSettings;
		
		/// <summary>
		/// Filled with every TextBox as the per-control setup visits it; InitTrackBars walks this
		/// container to make one track bar per text box.
		/// </summary>
		private System.ComponentModel.Container txtContainer = new System.ComponentModel.Container();
		private System.Windows.Forms.GroupBox grpProps;
		/// <summary>
		/// Taken from Owner in OnLoad and null before that; ChangeUseChannelSetting does nothing
		/// while it is null.
		/// </summary>
		private AutoMicMixForm _ownerForm;
		/// <summary>
		/// Updated with the screen position of a left-button press or drag over a text box.
		/// </summary>
		private Point _screenMousePoint = Point.Empty;
	
		/// <summary>
		/// The one track bar currently shown, or null; hiding it also clears this reference.
		/// </summary>
		private TrackBar _currentTrackBar;
		/// <summary>
		/// Maps a full property name such as "decay2" to its track bar, for the right-click lookup.
		/// </summary>
		private Hashtable _trackBarMap = new Hashtable();
		/// <summary>
		/// Holds this channel's own nine values while it borrows another channel's settings; an
		/// empty table means nothing is saved and no borrowing is in effect.
		/// </summary>
		private Hashtable backupProps = new Hashtable(9);

		public AutoMicMixPropForm(AutoMicMix ownerNode, string btnID)
			: base(ownerNode)
		{
			// A non-numeric btnID is ignored and the channel stays at its default of 1.
			try
			{
				_channel = Int32.Parse(btnID);
			}
			catch(System.Exception) {}

			InitializeComponent();

			// GUI wiring comes before InitTypeList because InitTrackBars reads txtContainer, which
			// the per-control overload fills.
			InitializeGUIComponents();
			InitTypeList();

			// Removing before adding keeps exactly one subscription; a press on the header or body
			// hides any open track bar.
			panelHeader.MouseDown -= new MouseEventHandler(OnControlMouseUp);
			panelHeader.MouseDown += new MouseEventHandler(OnControlMouseUp);

			panelBody.MouseDown -= new MouseEventHandler(OnControlMouseUp);
			panelBody.MouseDown += new MouseEventHandler(OnControlMouseUp);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Each text box Tag is a property-name prefix without the channel number; the channel is
		/// appended wherever a property is looked up.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpProps = new System.Windows.Forms.GroupBox();
			this.line3 = new System.Windows.Forms.Panel();
			this.lblGateSettings = new System.Windows.Forms.Label();
			this.line2 = new System.Windows.Forms.Panel();
			this.lblUseChannelSettings = new System.Windows.Forms.Label();
			this.cboUseChannelSetting = new System.Windows.Forms.ComboBox();
			this.line1 = new System.Windows.Forms.Panel();
			this.txtAttack = new System.Windows.Forms.TextBox();
			this.txtRMSAvg = new System.Windows.Forms.TextBox();
			this.txtHiFreq = new System.Windows.Forms.TextBox();
			this.txtLowFreq = new System.Windows.Forms.TextBox();
			this.lblAttack = new System.Windows.Forms.Label();
			this.lblRMSAvg = new System.Windows.Forms.Label();
			this.lblHiFreq = new System.Windows.Forms.Label();
			this.lblLowFreq = new System.Windows.Forms.Label();
			this.lblHiFreqType = new System.Windows.Forms.Label();
			this.lblAttackType = new System.Windows.Forms.Label();
			this.lblRMSAvgType = new System.Windows.Forms.Label();
			this.lblLowFreqType = new System.Windows.Forms.Label();
			this.txtDecay = new System.Windows.Forms.TextBox();
			this.txtDuckerDepth = new System.Windows.Forms.TextBox();
			this.txtHold = new System.Windows.Forms.TextBox();
			this.txtGateDepth = new System.Windows.Forms.TextBox();
			this.txtThreshold = new System.Windows.Forms.TextBox();
			this.lblDecay = new System.Windows.Forms.Label();
			this.lblDuckerDepth = new System.Windows.Forms.Label();
			this.lblHold = new System.Windows.Forms.Label();
			this.lblGateDepth = new System.Windows.Forms.Label();
			this.lblThreshold = new System.Windows.Forms.Label();
			this.lblGateDepthType = new System.Windows.Forms.Label();
			this.lblDecayType = new System.Windows.Forms.Label();
			this.lblDuckerDepthType = new System.Windows.Forms.Label();
			this.lblHoldType = new System.Windows.Forms.Label();
			this.lblThresholdType = new System.Windows.Forms.Label();
			this.lblDetectionSettings = new System.Windows.Forms.Label();
			this.lblPriorityDucking = new System.Windows.Forms.Label();
			this.chkAdvanced = new System.Windows.Forms.CheckBox();
			this.panelHeader.SuspendLayout();
			this.panelBody.SuspendLayout();
			this.grpProps.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.Size = new System.Drawing.Size(216, 44);
			// 
			// panelBody
			// 
			this.panelBody.Controls.Add(this.chkAdvanced);
			this.panelBody.Controls.Add(this.grpProps);
			this.panelBody.Size = new System.Drawing.Size(216, 442);
			// 
			// buttonMaximum2
			// 
			this.buttonMaximum2.Location = new System.Drawing.Point(2974, 8);
			// 
			// buttonClose2
			// 
			this.buttonClose2.Location = new System.Drawing.Point(2974, 8);
			this.buttonClose2.Size = new System.Drawing.Size(17, 18);
			// 
			// buttonClose1
			// 
			this.buttonClose1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose1.Location = new System.Drawing.Point(2974, 8);
			this.buttonClose1.Size = new System.Drawing.Size(17, 18);
			// 
			// buttonMinimum2
			// 
			this.buttonMinimum2.Location = new System.Drawing.Point(2974, 8);
			// 
			// buttonMinimum1
			// 
			this.buttonMinimum1.Location = new System.Drawing.Point(2974, 8);
			// 
			// buttonMaximum1
			// 
			this.buttonMaximum1.Location = new System.Drawing.Point(2974, 8);
			// 
			// labelText
			// 
			this.labelText.Size = new System.Drawing.Size(2992, 16);
			// 
			// labelTitle
			// 
			this.labelTitle.Size = new System.Drawing.Size(2954, 18);
			// 
			// grpProps
			// 
			this.grpProps.Controls.Add(this.line3);
			this.grpProps.Controls.Add(this.lblGateSettings);
			this.grpProps.Controls.Add(this.line2);
			this.grpProps.Controls.Add(this.lblUseChannelSettings);
			this.grpProps.Controls.Add(this.cboUseChannelSetting);
			this.grpProps.Controls.Add(this.line1);
			this.grpProps.Controls.Add(this.txtAttack);
			this.grpProps.Controls.Add(this.txtRMSAvg);
			this.grpProps.Controls.Add(this.txtHiFreq);
			this.grpProps.Controls.Add(this.txtLowFreq);
			this.grpProps.Controls.Add(this.lblAttack);
			this.grpProps.Controls.Add(this.lblRMSAvg);
			this.grpProps.Controls.Add(this.lblHiFreq);
			this.grpProps.Controls.Add(this.lblLowFreq);
			this.grpProps.Controls.Add(this.lblHiFreqType);
			this.grpProps.Controls.Add(this.lblAttackType);
			this.grpProps.Controls.Add(this.lblRMSAvgType);
			this.grpProps.Controls.Add(this.lblLowFreqType);
			this.grpProps.Controls.Add(this.txtDecay);
			this.grpProps.Controls.Add(this.txtDuckerDepth);
			this.grpProps.Controls.Add(this.txtHold);
			this.grpProps.Controls.Add(this.txtGateDepth);
			this.grpProps.Controls.Add(this.txtThreshold);
			this.grpProps.Controls.Add(this.lblDecay);
			this.grpProps.Controls.Add(this.lblDuckerDepth);
			this.grpProps.Controls.Add(this.lblHold);
			this.grpProps.Controls.Add(this.lblGateDepth);
			this.grpProps.Controls.Add(this.lblThreshold);
			this.grpProps.Controls.Add(this.lblGateDepthType);
			this.grpProps.Controls.Add(this.lblDecayType);
			this.grpProps.Controls.Add(this.lblDuckerDepthType);
			this.grpProps.Controls.Add(this.lblHoldType);
			this.grpProps.Controls.Add(this.lblThresholdType);
			this.grpProps.Controls.Add(this.lblDetectionSettings);
			this.grpProps.Controls.Add(this.lblPriorityDucking);
			this.grpProps.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpProps.ForeColor = System.Drawing.Color.Black;
			this.grpProps.Location = new System.Drawing.Point(16, 16);
			this.grpProps.Name = "grpProps";
			this.grpProps.Size = new System.Drawing.Size(184, 414);
			this.grpProps.TabIndex = 0;
			this.grpProps.TabStop = false;
			this.grpProps.Tag = "";
			this.grpProps.Text = "Ch. 1";
			// 
			// line3
			// 
			this.line3.BackColor = System.Drawing.Color.Black;
			this.line3.Location = new System.Drawing.Point(9, 274);
			this.line3.Name = "line3";
			this.line3.Size = new System.Drawing.Size(166, 1);
			this.line3.TabIndex = 172;
			// 
			// lblGateSettings
			// 
			this.lblGateSettings.BackColor = System.Drawing.Color.Transparent;
			this.lblGateSettings.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblGateSettings.ForeColor = System.Drawing.Color.Black;
			this.lblGateSettings.Location = new System.Drawing.Point(8, 282);
			this.lblGateSettings.Name = "lblGateSettings";
			this.lblGateSettings.Size = new System.Drawing.Size(168, 24);
			this.lblGateSettings.TabIndex = 173;
			this.lblGateSettings.Text = "Gate Settings";
			this.lblGateSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// line2
			// 
			this.line2.BackColor = System.Drawing.Color.Black;
			this.line2.Location = new System.Drawing.Point(9, 210);
			this.line2.Name = "line2";
			this.line2.Size = new System.Drawing.Size(166, 1);
			this.line2.TabIndex = 169;
			// 
			// lblUseChannelSettings
			// 
			this.lblUseChannelSettings.BackColor = System.Drawing.Color.Transparent;
			this.lblUseChannelSettings.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUseChannelSettings.ForeColor = System.Drawing.Color.Black;
			this.lblUseChannelSettings.Location = new System.Drawing.Point(8, 18);
			this.lblUseChannelSettings.Name = "lblUseChannelSettings";
			this.lblUseChannelSettings.Size = new System.Drawing.Size(168, 24);
			this.lblUseChannelSettings.TabIndex = 168;
			this.lblUseChannelSettings.Text = "Use Channel Settings";
			this.lblUseChannelSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cboUseChannelSetting
			// 
			this.cboUseChannelSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUseChannelSetting.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboUseChannelSetting.Location = new System.Drawing.Point(40, 42);
			this.cboUseChannelSetting.Name = "cboUseChannelSetting";
			this.cboUseChannelSetting.Size = new System.Drawing.Size(104, 22);
			this.cboUseChannelSetting.TabIndex = 1;
			this.cboUseChannelSetting.Tag = "";
			this.cboUseChannelSetting.DropDown += new System.EventHandler(this.OnComboBoxDropDown);
			// 
			// line1
			// 
			this.line1.BackColor = System.Drawing.Color.Black;
			this.line1.Location = new System.Drawing.Point(8, 74);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(166, 1);
			this.line1.TabIndex = 166;
			// 
			// txtAttack
			// 
			this.txtAttack.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtAttack.ForeColor = System.Drawing.Color.Black;
			this.txtAttack.Location = new System.Drawing.Point(86, 332);
			this.txtAttack.Name = "txtAttack";
			this.txtAttack.Size = new System.Drawing.Size(44, 20);
			this.txtAttack.TabIndex = 8;
			this.txtAttack.Tag = "attack";
			this.txtAttack.Text = "0";
			this.txtAttack.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtRMSAvg
			// 
			this.txtRMSAvg.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtRMSAvg.ForeColor = System.Drawing.Color.Black;
			this.txtRMSAvg.Location = new System.Drawing.Point(86, 178);
			this.txtRMSAvg.Name = "txtRMSAvg";
			this.txtRMSAvg.Size = new System.Drawing.Size(44, 20);
			this.txtRMSAvg.TabIndex = 5;
			this.txtRMSAvg.Tag = "rmsAvg";
			this.txtRMSAvg.Text = "0";
			this.txtRMSAvg.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtHiFreq
			// 
			this.txtHiFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtHiFreq.ForeColor = System.Drawing.Color.Black;
			this.txtHiFreq.Location = new System.Drawing.Point(86, 130);
			this.txtHiFreq.Name = "txtHiFreq";
			this.txtHiFreq.Size = new System.Drawing.Size(44, 20);
			this.txtHiFreq.TabIndex = 3;
			this.txtHiFreq.Tag = "hiFreq";
			this.txtHiFreq.Text = "0";
			this.txtHiFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtLowFreq
			// 
			this.txtLowFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtLowFreq.ForeColor = System.Drawing.Color.Black;
			this.txtLowFreq.Location = new System.Drawing.Point(86, 154);
			this.txtLowFreq.Name = "txtLowFreq";
			this.txtLowFreq.Size = new System.Drawing.Size(44, 20);
			this.txtLowFreq.TabIndex = 4;
			this.txtLowFreq.Tag = "lowFreq";
			this.txtLowFreq.Text = "0";
			this.txtLowFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblAttack
			// 
			this.lblAttack.BackColor = System.Drawing.Color.Transparent;
			this.lblAttack.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAttack.ForeColor = System.Drawing.Color.Black;
			this.lblAttack.Location = new System.Drawing.Point(4, 332);
			this.lblAttack.Name = "lblAttack";
			this.lblAttack.Size = new System.Drawing.Size(72, 24);
			this.lblAttack.TabIndex = 161;
			this.lblAttack.Text = "Attack";
			this.lblAttack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblRMSAvg
			// 
			this.lblRMSAvg.BackColor = System.Drawing.Color.Transparent;
			this.lblRMSAvg.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRMSAvg.ForeColor = System.Drawing.Color.Black;
			this.lblRMSAvg.Location = new System.Drawing.Point(4, 178);
			this.lblRMSAvg.Name = "lblRMSAvg";
			this.lblRMSAvg.Size = new System.Drawing.Size(72, 24);
			this.lblRMSAvg.TabIndex = 160;
			this.lblRMSAvg.Text = "RMS Avg";
			this.lblRMSAvg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblHiFreq
			// 
			this.lblHiFreq.BackColor = System.Drawing.Color.Transparent;
			this.lblHiFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHiFreq.ForeColor = System.Drawing.Color.Black;
			this.lblHiFreq.Location = new System.Drawing.Point(4, 130);
			this.lblHiFreq.Name = "lblHiFreq";
			this.lblHiFreq.Size = new System.Drawing.Size(72, 24);
			this.lblHiFreq.TabIndex = 159;
			this.lblHiFreq.Text = "Low Pass";
			this.lblHiFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblLowFreq
			// 
			this.lblLowFreq.BackColor = System.Drawing.Color.Transparent;
			this.lblLowFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLowFreq.ForeColor = System.Drawing.Color.Black;
			this.lblLowFreq.Location = new System.Drawing.Point(4, 154);
			this.lblLowFreq.Name = "lblLowFreq";
			this.lblLowFreq.Size = new System.Drawing.Size(72, 24);
			this.lblLowFreq.TabIndex = 158;
			this.lblLowFreq.Text = "High Pass";
			this.lblLowFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblHiFreqType
			// 
			this.lblHiFreqType.BackColor = System.Drawing.Color.Transparent;
			this.lblHiFreqType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHiFreqType.ForeColor = System.Drawing.Color.Black;
			this.lblHiFreqType.Location = new System.Drawing.Point(134, 130);
			this.lblHiFreqType.Name = "lblHiFreqType";
			this.lblHiFreqType.Size = new System.Drawing.Size(40, 24);
			this.lblHiFreqType.TabIndex = 165;
			this.lblHiFreqType.Text = "Hz";
			this.lblHiFreqType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAttackType
			// 
			this.lblAttackType.BackColor = System.Drawing.Color.Transparent;
			this.lblAttackType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAttackType.ForeColor = System.Drawing.Color.Black;
			this.lblAttackType.Location = new System.Drawing.Point(134, 332);
			this.lblAttackType.Name = "lblAttackType";
			this.lblAttackType.Size = new System.Drawing.Size(40, 24);
			this.lblAttackType.TabIndex = 164;
			this.lblAttackType.Text = "ms";
			this.lblAttackType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRMSAvgType
			// 
			this.lblRMSAvgType.BackColor = System.Drawing.Color.Transparent;
			this.lblRMSAvgType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRMSAvgType.ForeColor = System.Drawing.Color.Black;
			this.lblRMSAvgType.Location = new System.Drawing.Point(134, 178);
			this.lblRMSAvgType.Name = "lblRMSAvgType";
			this.lblRMSAvgType.Size = new System.Drawing.Size(40, 24);
			this.lblRMSAvgType.TabIndex = 163;
			this.lblRMSAvgType.Text = "ms";
			this.lblRMSAvgType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLowFreqType
			// 
			this.lblLowFreqType.BackColor = System.Drawing.Color.Transparent;
			this.lblLowFreqType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLowFreqType.ForeColor = System.Drawing.Color.Black;
			this.lblLowFreqType.Location = new System.Drawing.Point(134, 154);
			this.lblLowFreqType.Name = "lblLowFreqType";
			this.lblLowFreqType.Size = new System.Drawing.Size(40, 24);
			this.lblLowFreqType.TabIndex = 162;
			this.lblLowFreqType.Text = "Hz";
			this.lblLowFreqType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDecay
			// 
			this.txtDecay.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtDecay.ForeColor = System.Drawing.Color.Black;
			this.txtDecay.Location = new System.Drawing.Point(86, 380);
			this.txtDecay.Name = "txtDecay";
			this.txtDecay.Size = new System.Drawing.Size(44, 20);
			this.txtDecay.TabIndex = 10;
			this.txtDecay.Tag = "decay";
			this.txtDecay.Text = "0";
			this.txtDecay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtDuckerDepth
			// 
			this.txtDuckerDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtDuckerDepth.ForeColor = System.Drawing.Color.Black;
			this.txtDuckerDepth.Location = new System.Drawing.Point(86, 242);
			this.txtDuckerDepth.Name = "txtDuckerDepth";
			this.txtDuckerDepth.Size = new System.Drawing.Size(44, 20);
			this.txtDuckerDepth.TabIndex = 6;
			this.txtDuckerDepth.Tag = "duckerDepth";
			this.txtDuckerDepth.Text = "0.0";
			this.txtDuckerDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtHold
			// 
			this.txtHold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtHold.ForeColor = System.Drawing.Color.Black;
			this.txtHold.Location = new System.Drawing.Point(86, 356);
			this.txtHold.Name = "txtHold";
			this.txtHold.Size = new System.Drawing.Size(44, 20);
			this.txtHold.TabIndex = 9;
			this.txtHold.Tag = "hold";
			this.txtHold.Text = "0";
			this.txtHold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtGateDepth
			// 
			this.txtGateDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtGateDepth.ForeColor = System.Drawing.Color.Black;
			this.txtGateDepth.Location = new System.Drawing.Point(86, 308);
			this.txtGateDepth.Name = "txtGateDepth";
			this.txtGateDepth.Size = new System.Drawing.Size(44, 20);
			this.txtGateDepth.TabIndex = 7;
			this.txtGateDepth.Tag = "gateDepth";
			this.txtGateDepth.Text = "0.0";
			this.txtGateDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtThreshold
			// 
			this.txtThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtThreshold.ForeColor = System.Drawing.Color.Black;
			this.txtThreshold.Location = new System.Drawing.Point(86, 106);
			this.txtThreshold.Name = "txtThreshold";
			this.txtThreshold.Size = new System.Drawing.Size(44, 20);
			this.txtThreshold.TabIndex = 2;
			this.txtThreshold.Tag = "threshold";
			this.txtThreshold.Text = "0.0";
			this.txtThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblDecay
			// 
			this.lblDecay.BackColor = System.Drawing.Color.Transparent;
			this.lblDecay.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDecay.ForeColor = System.Drawing.Color.Black;
			this.lblDecay.Location = new System.Drawing.Point(4, 380);
			this.lblDecay.Name = "lblDecay";
			this.lblDecay.Size = new System.Drawing.Size(72, 24);
			this.lblDecay.TabIndex = 140;
			this.lblDecay.Text = "Decay";
			this.lblDecay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDuckerDepth
			// 
			this.lblDuckerDepth.BackColor = System.Drawing.Color.Transparent;
			this.lblDuckerDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDuckerDepth.ForeColor = System.Drawing.Color.Black;
			this.lblDuckerDepth.Location = new System.Drawing.Point(4, 242);
			this.lblDuckerDepth.Name = "lblDuckerDepth";
			this.lblDuckerDepth.Size = new System.Drawing.Size(72, 24);
			this.lblDuckerDepth.TabIndex = 139;
			this.lblDuckerDepth.Text = "Depth";
			this.lblDuckerDepth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblHold
			// 
			this.lblHold.BackColor = System.Drawing.Color.Transparent;
			this.lblHold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHold.ForeColor = System.Drawing.Color.Black;
			this.lblHold.Location = new System.Drawing.Point(4, 356);
			this.lblHold.Name = "lblHold";
			this.lblHold.Size = new System.Drawing.Size(72, 24);
			this.lblHold.TabIndex = 138;
			this.lblHold.Text = "Hold";
			this.lblHold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblGateDepth
			// 
			this.lblGateDepth.BackColor = System.Drawing.Color.Transparent;
			this.lblGateDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblGateDepth.ForeColor = System.Drawing.Color.Black;
			this.lblGateDepth.Location = new System.Drawing.Point(4, 308);
			this.lblGateDepth.Name = "lblGateDepth";
			this.lblGateDepth.Size = new System.Drawing.Size(72, 24);
			this.lblGateDepth.TabIndex = 137;
			this.lblGateDepth.Text = "Depth";
			this.lblGateDepth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblThreshold
			// 
			this.lblThreshold.BackColor = System.Drawing.Color.Transparent;
			this.lblThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblThreshold.ForeColor = System.Drawing.Color.Black;
			this.lblThreshold.Location = new System.Drawing.Point(4, 106);
			this.lblThreshold.Name = "lblThreshold";
			this.lblThreshold.Size = new System.Drawing.Size(72, 24);
			this.lblThreshold.TabIndex = 136;
			this.lblThreshold.Text = "Threshold";
			this.lblThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblGateDepthType
			// 
			this.lblGateDepthType.BackColor = System.Drawing.Color.Transparent;
			this.lblGateDepthType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblGateDepthType.ForeColor = System.Drawing.Color.Black;
			this.lblGateDepthType.Location = new System.Drawing.Point(134, 308);
			this.lblGateDepthType.Name = "lblGateDepthType";
			this.lblGateDepthType.Size = new System.Drawing.Size(40, 24);
			this.lblGateDepthType.TabIndex = 152;
			this.lblGateDepthType.Text = "dB";
			this.lblGateDepthType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDecayType
			// 
			this.lblDecayType.BackColor = System.Drawing.Color.Transparent;
			this.lblDecayType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDecayType.ForeColor = System.Drawing.Color.Black;
			this.lblDecayType.Location = new System.Drawing.Point(134, 380);
			this.lblDecayType.Name = "lblDecayType";
			this.lblDecayType.Size = new System.Drawing.Size(40, 24);
			this.lblDecayType.TabIndex = 151;
			this.lblDecayType.Text = "ms";
			this.lblDecayType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDuckerDepthType
			// 
			this.lblDuckerDepthType.BackColor = System.Drawing.Color.Transparent;
			this.lblDuckerDepthType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDuckerDepthType.ForeColor = System.Drawing.Color.Black;
			this.lblDuckerDepthType.Location = new System.Drawing.Point(134, 242);
			this.lblDuckerDepthType.Name = "lblDuckerDepthType";
			this.lblDuckerDepthType.Size = new System.Drawing.Size(40, 24);
			this.lblDuckerDepthType.TabIndex = 150;
			this.lblDuckerDepthType.Text = "dB";
			this.lblDuckerDepthType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHoldType
			// 
			this.lblHoldType.BackColor = System.Drawing.Color.Transparent;
			this.lblHoldType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHoldType.ForeColor = System.Drawing.Color.Black;
			this.lblHoldType.Location = new System.Drawing.Point(134, 356);
			this.lblHoldType.Name = "lblHoldType";
			this.lblHoldType.Size = new System.Drawing.Size(40, 24);
			this.lblHoldType.TabIndex = 149;
			this.lblHoldType.Text = "ms";
			this.lblHoldType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblThresholdType
			// 
			this.lblThresholdType.BackColor = System.Drawing.Color.Transparent;
			this.lblThresholdType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblThresholdType.ForeColor = System.Drawing.Color.Black;
			this.lblThresholdType.Location = new System.Drawing.Point(134, 106);
			this.lblThresholdType.Name = "lblThresholdType";
			this.lblThresholdType.Size = new System.Drawing.Size(40, 24);
			this.lblThresholdType.TabIndex = 148;
			this.lblThresholdType.Text = "dBFS";
			this.lblThresholdType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDetectionSettings
			// 
			this.lblDetectionSettings.BackColor = System.Drawing.Color.Transparent;
			this.lblDetectionSettings.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDetectionSettings.ForeColor = System.Drawing.Color.Black;
			this.lblDetectionSettings.Location = new System.Drawing.Point(8, 80);
			this.lblDetectionSettings.Name = "lblDetectionSettings";
			this.lblDetectionSettings.Size = new System.Drawing.Size(168, 24);
			this.lblDetectionSettings.TabIndex = 170;
			this.lblDetectionSettings.Text = "Detection Settings";
			this.lblDetectionSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPriorityDucking
			// 
			this.lblPriorityDucking.BackColor = System.Drawing.Color.Transparent;
			this.lblPriorityDucking.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPriorityDucking.ForeColor = System.Drawing.Color.Black;
			this.lblPriorityDucking.Location = new System.Drawing.Point(8, 216);
			this.lblPriorityDucking.Name = "lblPriorityDucking";
			this.lblPriorityDucking.Size = new System.Drawing.Size(168, 24);
			this.lblPriorityDucking.TabIndex = 171;
			this.lblPriorityDucking.Text = "Priority Ducking";
			this.lblPriorityDucking.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkAdvanced
			// 
			this.chkAdvanced.Location = new System.Drawing.Point(119, 12);
			this.chkAdvanced.Name = "chkAdvanced";
			this.chkAdvanced.Size = new System.Drawing.Size(74, 24);
			this.chkAdvanced.TabIndex = 0;
			this.chkAdvanced.Tag = "advanced";
			this.chkAdvanced.Text = "Advanced";
			// 
			// AutoMicMixPropForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(216, 486);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AutoMicMixPropForm";
			this.Text = "AutoMicMixPropForm";
			this.Load += new System.EventHandler(this.OnLoad);
			this.panelHeader.ResumeLayout(false);
			this.panelBody.ResumeLayout(false);
			this.grpProps.ResumeLayout(false);
			this.grpProps.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Called once per control; attaches the handlers that match the control's type.
		/// </summary>
		protected override void InitializeGUIComponents(Control control)
		{
			base.InitializeGUIComponents(control);

			if (control is TrackBar)
			{
				// Track bars start hidden and are shown only by a right-button release over their
				// text box.
				control.Visible = false;
			}
			else if (control is GroupBox) // grpProps
			{
				control.Text = "Ch. " + _channel.ToString();
			}
			else if (control is TextBox)
			{
				this.txtContainer.Add(control);
				// An empty context menu replaces the default edit menu, so a right click is free
				// to show the track bar instead.
				control.ContextMenu = new ContextMenu();

				// Each handler is detached before it is attached, so a repeated call for the same
				// control leaves one subscription.
				control.MouseDown -= new MouseEventHandler(OnTextBoxMouseDown);
				control.MouseDown += new MouseEventHandler(OnTextBoxMouseDown);

				control.MouseUp -= new MouseEventHandler(OnTextBoxMouseUp);
				control.MouseUp += new MouseEventHandler(OnTextBoxMouseUp);

				control.MouseMove -= new MouseEventHandler(OnTextBoxMouseMove);
				control.MouseMove += new MouseEventHandler(OnTextBoxMouseMove);

				// Values are committed when focus leaves the box and, through OnKeyDownTextBox, on
				// Enter.
				control.LostFocus -= new EventHandler(this.OnControlValueChanged);
				control.KeyDown -= new KeyEventHandler(this.OnKeyDownTextBox);
				control.LostFocus += new EventHandler(this.OnControlValueChanged);
				control.KeyDown += new KeyEventHandler(this.OnKeyDownTextBox);
			}
			else if (control is Label)
			{
				// Pressing a label hides any open track bar, the same as pressing the header or
				// body.
				control.MouseDown -= new MouseEventHandler(OnControlMouseUp);
				control.MouseDown += new MouseEventHandler(OnControlMouseUp);
			}
			else if (control is CheckBox) // chkAdvanced
			{
				CheckBox checkBox = control as CheckBox;

				// Toggling the box writes the advanced property and redoes the layout through
				// OnControlValueChanged.
				checkBox.CheckedChanged -= new EventHandler(this.OnControlValueChanged);
				checkBox.CheckedChanged += new EventHandler(this.OnControlValueChanged);
			}
			else if (control is ComboBox) // cboUseChannelSetting
			{
				ComboBox comboBox = control as ComboBox;

				comboBox.SelectedIndexChanged -= new EventHandler(this.OnComboBoxValueChanged);
				comboBox.SelectedIndexChanged += new EventHandler(this.OnComboBoxValueChanged);
			}

			// Runs for every visited control with the same result, pinning both close buttons 23
			// pixels left of the body's right edge.
			buttonClose1.Location = new Point(panelBody.Right - 23, 8);
			buttonClose2.Location = new Point(panelBody.Right - 23, 8);
		}


		private void InitTypeList()
		{
			// In push-to-talk or forced mode, threshold and hold cannot be edited.
			string detectedModePropName = AutoMicMix.PROP_DETECT_MODE + _channel.ToString();
			// The stored detect mode is cast directly to DetectMode; push-to-talk and forced modes
			// lock threshold and hold.
			AutoMicMix.DetectMode currentMode = (AutoMicMix.DetectMode)Node[detectedModePropName];
			if (currentMode == AutoMicMix.DetectMode.PUSH_TO_TALK ||
				currentMode == AutoMicMix.DetectMode.FORCED)
			{
				txtThreshold.Enabled = false;
				txtHold.Enabled = false;
			}

			bool currentAdvanced = (bool)Node[AutoMicMix.PROP_ADVANCED + _channel.ToString()];
			this.chkAdvanced.Checked = currentAdvanced;
			// Setting Checked raises CheckedChanged only when the value changes, so the explicit
			// call makes sure the layout is set even when the stored value is false.
			ChangeAdvancedMode(currentAdvanced);

			cboUseChannelSetting.Items.Clear();
			// Items run "Channel 1" to "Channel N", so an item's index is its channel number minus
			// one.
			for (int i = 1; i <= Node.InputCount; i++)
			{
				cboUseChannelSetting.Items.Add("Channel " + i.ToString());
			}
			// Unlike the text boxes, the combo Tag already holds the full property name including
			// the channel.
			cboUseChannelSetting.Tag = AutoMicMix.PROP_USE_CHANNEL_SETTING + _channel.ToString();

			string useChannelSetting = (string)Node[AutoMicMix.PROP_USE_CHANNEL_SETTING + _channel.ToString()];
			// A stored "Channel 3" becomes 3 and index 2; setting the index raises
			// SelectedIndexChanged while _ownerForm is still null.
			int selectIndex = Int32.Parse(useChannelSetting.Replace("Channel ", ""));
			cboUseChannelSetting.SelectedIndex = (selectIndex - 1);

			this.InitTrackBars(this._channel);
		}

		/// <summary>
		/// Hiding also forgets the bar, so showing one again needs _currentTrackBar to be set
		/// first.
		/// </summary>
		private void VisibleCurrentTrackBar(bool visible)
		{
			if (_currentTrackBar != null)
				this._currentTrackBar.Visible = visible;

			if (!visible)
				_currentTrackBar = null;
		}

		/// <summary>
		/// Owner is first available here, so cross-form combo locking runs now with fromOnload set
		/// to true.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			this._ownerForm = this.Owner as AutoMicMixForm;
			this.ChangeUseChannelSetting(cboUseChannelSetting.SelectedIndex, true);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Tells the owner form this channel's window is no longer open.
			_ownerForm.RemoveChannelFormShowingList(_channel.ToString());
			base.OnClosed (e);
		}

		/// <summary>
		/// Despite its name, this handler is attached to MouseDown events.
		/// </summary>
		private void OnControlMouseUp(object sender, MouseEventArgs args)
		{
			VisibleCurrentTrackBar(false);
		}

		private void OnTrackBarLostFocus(object sender, EventArgs args)
		{
			VisibleCurrentTrackBar(false);
		}

		private void OnTextBoxMouseDown(object sender, MouseEventArgs args)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
				return;

			if (args.Button == MouseButtons.Left)
			{
				this._screenMousePoint = textBox.PointToScreen(new Point(args.X, args.Y));
				textBox.Refresh();
			}
		}

		/// <summary>
		/// Any open bar is hidden first; a right-button release then shows the bar for this box,
		/// found by Tag plus channel, such as "attack1".
		/// </summary>
		private void OnTextBoxMouseUp(object sender, MouseEventArgs args)
		{
			if (_currentTrackBar != null)
				VisibleCurrentTrackBar(false);

			if (args.Button == MouseButtons.Right)
			{
				string controlId = ((Control)sender).Tag.ToString() + _channel;
				TrackBar trackBar = this._trackBarMap[controlId] as TrackBar;
				if (trackBar != null)
				{
					this._currentTrackBar = trackBar;
					this.VisibleCurrentTrackBar(true);
				}
			}
		}

		private void OnTextBoxMouseMove(object sender, MouseEventArgs args)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
				return;

			if (args.Button == MouseButtons.Left)
			{
				this._screenMousePoint = textBox.PointToScreen(new Point(args.X, args.Y));
				textBox.Refresh();
			}
		}

		private void InitTrackBars(int channelNo)
		{
			foreach (TextBox textBox in this.txtContainer.Components)
			{
				// For example, the Tag "threshold" on channel 1 gives "threshold1".
				string propName = textBox.Tag.ToString() + channelNo.ToString();
				TrackBar trackBar = CreateTrackBar(channelNo, propName);

				// The bar is added to the form, not to grpProps, so CreateTrackBar places it in
				// form coordinates, and BringToFront draws it over the group box.
				this.Controls.Add(trackBar);
				trackBar.BringToFront();
				// Running the per-control overload on the new bar hides it.
				this.InitializeGUIComponents(trackBar);

				string fullPropName = trackBar.Tag as string;
				CreatorProperty property = OwnerObject.GetProperty(fullPropName);
				// Steps are set only when Max, Min and Step are all present; otherwise the bar
				// keeps its defaults.
				if (property.LimitProperty != null
					&& property.LimitProperty.Max != null
					&& property.LimitProperty.Min != null
					&& property.LimitProperty.Step != null)
				{
					double nMax = double.Parse(property.LimitProperty.Max.ToString()) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
					double nMin = double.Parse(property.LimitProperty.Min.ToString()) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
					double nStep = double.Parse(property.LimitProperty.Step.ToString()) * CreatorObjectForm.TRACKBAR_VALUE_SCALE;
					trackBar.SmallChange = (int)nStep;
					// With a scale S and limits Min -80, Max 20 and Step 1: SmallChange is S,
					// TickFrequency is (100*S)/10 = 10*S, and LargeChange is 5*S.
					trackBar.TickFrequency = ((int) (Math.Abs(nMax)+Math.Abs(nMin)))/10;
					trackBar.LargeChange = trackBar.SmallChange*5;
				}

				this._trackBarMap[trackBar.Tag.ToString()] = trackBar;
			}
		}

		private TrackBar CreateTrackBar(int channelNo, string propName)
		{
			TrackBar trackBar = new TrackBar();
			trackBar.Tag = propName;
			trackBar.BackColor = System.Drawing.Color.Lavender;
			trackBar.Orientation = Orientation.Vertical;
			trackBar.AutoSize = false;
			trackBar.Visible = false;

			// Removing the channel digits gives back the text box Tag, so "hold3" finds the box
			// tagged "hold".
			TextBox targetTextBox = FindTargetTextBox(propName.Replace(channelNo.ToString(), ""));
			if (targetTextBox != null)
			{
				trackBar.Width = targetTextBox.Width;
				trackBar.Height = 86;
				// With the designer sizes for txtThreshold (group at 16,16, box at 86,106, 44 by
				// 20, header 44 high): Left = 16+86+44 = 146 and Top = 44+16+106-(86-20) = 100, so
				// the bar's bottom lines up with the box's bottom.
				trackBar.Left = targetTextBox.Parent.Left + targetTextBox.Left + targetTextBox.Width;
				trackBar.Top = panelHeader.Height + targetTextBox.Parent.Top + targetTextBox.Top
					- (trackBar.Height - targetTextBox.Height);

				CreatorProperty property = this.OwnerNode.GetProperty(propName);
				// The text box is filled with the property's current value as formatted by its
				// converter.
				string strValue = property.Converter.ConvertToString(property.GetValue());
				targetTextBox.Text = strValue;
			}

			trackBar.LostFocus -= new EventHandler(OnTrackBarLostFocus);
			trackBar.LostFocus += new EventHandler(OnTrackBarLostFocus);

			return trackBar;
		}

		private TextBox FindTargetTextBox(string propName)
		{
			// Returns the first TextBox among the controls matching the Tag, or null.
			foreach (Control control in this.FindControls(propName))
			{
				if (control is TextBox)
					return control as TextBox;
			}

			return null;
		}

		private TrackBar FindTargetTrackBar(string propName)
		{
			// Searches only the form's direct child controls, where the track bars are added,
			// comparing against the full property name.
			foreach (Control control in this.Controls)
			{
				if (control is TrackBar && propName.Equals(control.Tag.ToString()))
					return control as TrackBar;
			}

			return null;
		}

		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			if (args == null || args.Property == null)
				return;
			if (args.OwnerObject != this.OwnerNode || args.Property == null)
				return;
			// The channel comes from the digits after "detectMode", such as 3 from "detectMode3";
			// only this form's channel changes the lock on threshold and hold.
			if (args.Property.Name.StartsWith("detectMode"))
			{
				int channel = int.Parse(args.Property.Name.Replace("detectMode", ""));
				if (channel == this._channel)
				{
					AutoMicMix.DetectMode currentMode = (AutoMicMix.DetectMode)args.Property.GetValue();
					if (currentMode == AutoMicMix.DetectMode.PUSH_TO_TALK ||
						currentMode == AutoMicMix.DetectMode.FORCED)
					{
						txtThreshold.Enabled = false;
						txtHold.Enabled = false;
					}
					else
					{
						txtThreshold.Enabled = true;
						txtHold.Enabled = true;
					}
				}
			}

			// Removing this channel's digits from the property name gives the Tag to match; each
			// matching control then re-reads its value as Tag plus channel.
			Control[] controls = this.FindControls(args.Property.Name.Replace(this._channel.ToString(), ""));
			foreach (Control control in controls)
			{
				if (control.Tag is string && ((string) control.Tag).Length > 0)
				{
					string qualifiedPropName = control.Tag.ToString() + this._channel;
					CreatorProperty property = OwnerObject.GetProperty(qualifiedPropName);
					if (property != null)
					{
						if (control is TextBox)
						{
							TextBox TextBox = control as TextBox;

							string strValue = property.Converter.ConvertToString(property.GetValue());
							if (qualifiedPropName.StartsWith(AutoMicMix.PROP_LOW_FREQ))
							{
								// Keeps the high-pass value at or below the low-pass value:
								// lowFreq 5000 against a txtHiFreq of "4000" sets lowFreq to 4000
								// and shows that.
								if (Double.Parse(strValue) > Double.Parse(txtHiFreq.Text))
								{
									property.SetValue(txtHiFreq.Text);
									strValue = property.Converter.ConvertToString(property.GetValue());
								}
							}
							else if (qualifiedPropName.StartsWith(AutoMicMix.PROP_HIGH_FREQ))
							{
								// Mirror rule: a low-pass value below the current high-pass text
								// is raised to it.
								if (Double.Parse(strValue) < Double.Parse(txtLowFreq.Text))
								{
									property.SetValue(txtLowFreq.Text);
									strValue = property.Converter.ConvertToString(property.GetValue());
								}
							}

							TextBox.Text = strValue;
							TextBox.Refresh();
						}
						else if (control is TrackBar)
						{
							TrackBar TrackBar = control as TrackBar;
							// The value is converted to double and multiplied by the same scale
							// used for the track bar limits.
							double nValue = Double.Parse(property.Converter.ConvertTo(property.GetValue() , typeof(double)).ToString());
							TrackBar.Value = (int)(nValue*CreatorObjectForm.TRACKBAR_VALUE_SCALE);
						}

						// Read-only and browsable flags are applied to every matched control after
						// its value is refreshed.
						control.Enabled = !property.IsReadOnly;
						control.Visible = property.IsBrowsable;
					}
				}
			}
		}

		protected override void OnControlValueChanged(object sender, EventArgs args)
		{
			TextBox TextBox = sender as TextBox;
			if (TextBox != null)
			{
				CreatorProperty property = this.Node.GetProperty(TextBox.Tag.ToString() + this._channel);
				// The raw text goes through the property's converter before SetValue; a text box
				// Tag with no matching property is not checked here.
				string strValue = property.Converter.ConvertToString(TextBox.Text);
				property.SetValue(strValue);
				return;
			}

			CheckBox checkBox = sender as CheckBox;
			if (checkBox != null)
			{
				CreatorProperty property = this.Node.GetProperty(checkBox.Tag.ToString() + this._channel);
				property.SetValue(checkBox.Checked);

				ChangeAdvancedMode(checkBox.Checked);

				return;
			}

			// Only senders that are neither a TextBox nor a CheckBox fall through to the base
			// handling.
			base.OnControlValueChanged (sender, args);
		}

		private void OnComboBoxValueChanged(object sender, EventArgs args)
		{
			//
			// change use-channel-setting doesn't mean change 
			// downstream chain, but it should be change of the settings of this channel.
			//
			ComboBox ComboBox = sender as ComboBox;
			if (ComboBox == null)
				return;

			// The combo Tag already carries the channel, so it is used as it stands.
			CreatorProperty property = this.Node.GetProperty(ComboBox.Tag.ToString());
			if (property != null)
			{
				property.SetValue(ComboBox.Text);
			}

			string selectedChannel = (ComboBox.SelectedIndex + 1).ToString();
			string currentChannel = _channel.ToString();
			// Choosing this form's own channel restores the saved values, then clears the backup
			// so a later borrow saves afresh.
			if (selectedChannel.Equals(currentChannel))
			{
				// go to default settings
				if (backupProps.Count > 0)
				{
					(this.Node)[AutoMicMix.PROP_THRESHOLD+currentChannel] = this.backupProps[AutoMicMix.PROP_THRESHOLD+currentChannel];
					(this.Node)[AutoMicMix.PROP_HIGH_FREQ+currentChannel]  = this.backupProps[AutoMicMix.PROP_HIGH_FREQ+currentChannel] ;
					(this.Node)[AutoMicMix.PROP_LOW_FREQ+currentChannel]  = this.backupProps[AutoMicMix.PROP_LOW_FREQ+currentChannel];
					(this.Node)[AutoMicMix.PROP_RMS_AVG +currentChannel]  = this.backupProps[AutoMicMix.PROP_RMS_AVG +currentChannel];
					(this.Node)[AutoMicMix.PROP_DUCKER_DEPTH +currentChannel]  = this.backupProps[AutoMicMix.PROP_DUCKER_DEPTH +currentChannel];
					(this.Node)[AutoMicMix.PROP_GATE_DEPTH +currentChannel]  = this.backupProps[AutoMicMix.PROP_GATE_DEPTH +currentChannel];
					(this.Node)[AutoMicMix.PROP_ATTACK+currentChannel]  = this.backupProps[AutoMicMix.PROP_ATTACK+currentChannel];
					(this.Node)[AutoMicMix.PROP_HOLD+currentChannel]  = this.backupProps[AutoMicMix.PROP_HOLD+currentChannel];
					(this.Node)[AutoMicMix.PROP_DECAY+currentChannel]  = this.backupProps[AutoMicMix.PROP_DECAY+currentChannel];
					this.backupProps.Clear();
				}
			}
			else
			{
				// go to shared settings
				if (backupProps.Count == 0)
				{
					backupProps[AutoMicMix.PROP_THRESHOLD +currentChannel] = (this.Node)[AutoMicMix.PROP_THRESHOLD +currentChannel];
					backupProps[AutoMicMix.PROP_HIGH_FREQ +currentChannel] = (this.Node)[AutoMicMix.PROP_HIGH_FREQ +currentChannel];
					backupProps[AutoMicMix.PROP_LOW_FREQ +currentChannel] = (this.Node)[AutoMicMix.PROP_LOW_FREQ +currentChannel];
					backupProps[AutoMicMix.PROP_RMS_AVG +currentChannel] = (this.Node)[AutoMicMix.PROP_RMS_AVG +currentChannel];
					backupProps[AutoMicMix.PROP_DUCKER_DEPTH +currentChannel] = (this.Node)[AutoMicMix.PROP_DUCKER_DEPTH +currentChannel];
					backupProps[AutoMicMix.PROP_GATE_DEPTH +currentChannel] = (this.Node)[AutoMicMix.PROP_GATE_DEPTH +currentChannel];
					backupProps[AutoMicMix.PROP_ATTACK +currentChannel] = (this.Node)[AutoMicMix.PROP_ATTACK +currentChannel];
					backupProps[AutoMicMix.PROP_HOLD +currentChannel] = (this.Node)[AutoMicMix.PROP_HOLD +currentChannel];
					backupProps[AutoMicMix.PROP_DECAY +currentChannel] = (this.Node)[AutoMicMix.PROP_DECAY +currentChannel];
				}

				(this.Node)[AutoMicMix.PROP_THRESHOLD +currentChannel] = (this.Node)[AutoMicMix.PROP_THRESHOLD +selectedChannel];
				(this.Node)[AutoMicMix.PROP_HIGH_FREQ +currentChannel] = (this.Node)[AutoMicMix.PROP_HIGH_FREQ +selectedChannel];
				(this.Node)[AutoMicMix.PROP_LOW_FREQ +currentChannel] = (this.Node)[AutoMicMix.PROP_LOW_FREQ +selectedChannel];
				(this.Node)[AutoMicMix.PROP_RMS_AVG +currentChannel] = (this.Node)[AutoMicMix.PROP_RMS_AVG +selectedChannel];
				(this.Node)[AutoMicMix.PROP_DUCKER_DEPTH +currentChannel] = (this.Node)[AutoMicMix.PROP_DUCKER_DEPTH +selectedChannel];
				(this.Node)[AutoMicMix.PROP_GATE_DEPTH +currentChannel] = (this.Node)[AutoMicMix.PROP_GATE_DEPTH +selectedChannel];
				(this.Node)[AutoMicMix.PROP_ATTACK +currentChannel] = (this.Node)[AutoMicMix.PROP_ATTACK +selectedChannel];
				(this.Node)[AutoMicMix.PROP_HOLD +currentChannel] = (this.Node)[AutoMicMix.PROP_HOLD +selectedChannel];
				(this.Node)[AutoMicMix.PROP_DECAY +currentChannel] = (this.Node)[AutoMicMix.PROP_DECAY +selectedChannel];
			}

			// Here threshold and hold are editable only in OFF or THRESHOLD_W_LAST_ON mode.
			string propDetectMode = AutoMicMix.PROP_DETECT_MODE + currentChannel;
			AutoMicMix.DetectMode detectMode = (AutoMicMix.DetectMode)(this.Node)[propDetectMode];
			bool bThreshold = (detectMode == AutoMicMix.DetectMode.OFF
				|| detectMode == AutoMicMix.DetectMode.THRESHOLD_W_LAST_ON);
			this.txtThreshold.Enabled = bThreshold;
			this.txtHold.Enabled = bThreshold;
			
			// fromOnload is false, so the other forms' combo boxes are relocked and unlocked.
			ChangeUseChannelSetting(ComboBox.SelectedIndex, false);
		}

		private void OnComboBoxDropDown(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null)
				return;

			// Records the channel shown before the new pick, such as 4 from "Channel 4", so
			// ChangeUseChannelSetting can tell what was given up.
			_usePreviousChannel = int.Parse(comboBox.Text.Replace("Channel ", ""));
		}

		private void OnKeyDownTextBox(object sender, KeyEventArgs args)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null || args == null)
				return;

			// KeyData equals Keys.Return only when no modifier key is held.
			if (args.KeyData != Keys.Return)
				return;

			OnControlValueChanged(textBox, EventArgs.Empty);
		}


		/// <summary>
		/// Stays -1 until the combo box is first dropped down.
		/// </summary>
		private int _usePreviousChannel = -1;

		/// <summary>
		/// When "Use Channel Setting" of AutoMicMix channel is changed,
		/// this.Node must be changed accordingly.
		/// And, Disable specific channel number option from other
		/// "Use Channel Setting" menu items.
		/// </summary>
		private void ChangeUseChannelSetting(int selectedIndex, bool fromOnload)
		{
			if (_ownerForm != null)
			{
				// When the combo text still ends with the channel it showed at drop-down time,
				// nothing changed and the method returns.
				if (this.cboUseChannelSetting.Text.EndsWith(_usePreviousChannel.ToString()))
					return;

				string figureSelectedChannel = (selectedIndex+1).ToString();
				string figureCurrentChannel = this._channel.ToString();
				Hashtable propFormMap = _ownerForm.PropFormInstanceMap;

				// change detailed settings when a "Use Channel Setting" is changed.
				if (!fromOnload)
				{
					// First pass disables the combo box of the form whose channel is now being
					// borrowed, so a lending channel cannot borrow in turn.
					foreach (AutoMicMixPropForm propForm in propFormMap.Values)
					{
						if (propForm.Channel != int.Parse(figureCurrentChannel))
						{
							if (propForm.Channel == int.Parse(figureSelectedChannel))
							{
								propForm.cboUseChannelSetting.Enabled = false;
							}
						}
					}

					// check whether previous channel can be enabled
					foreach (AutoMicMixPropForm propForm in propFormMap.Values)
					{
						if (propForm.Channel != int.Parse(figureCurrentChannel))
						{
							if (propForm.Channel == _usePreviousChannel)
							{
								// The flag becomes true when the previously borrowed channel is
								// still in use, either picked again or shown in another form's
								// combo; the combo is re-enabled only while it stays false.
								bool bEnableChannerl = false;
								foreach (AutoMicMixPropForm otherPropForm in propFormMap.Values)
								{
										if (otherPropForm.Channel != int.Parse(figureCurrentChannel)
										 && otherPropForm.Channel != (_usePreviousChannel))
									{
										int useChannelSetting = int.Parse(otherPropForm.cboUseChannelSetting.Text.Replace("Channel ", ""));
										if (_usePreviousChannel == int.Parse(figureSelectedChannel) ||
											_usePreviousChannel == useChannelSetting)
										{
											bEnableChannerl = true;
											break;
										}
									}
								}// end of foreach
								if (bEnableChannerl == false)
								{
									propForm.cboUseChannelSetting.Enabled = true;
								}
							}
						}
					}
				}
				else
				{
					// start setting. this.Node should not have duplications.

					foreach (AutoMicMixPropForm propForm in propFormMap.Values)
					{
						int useChannelSetting = int.Parse(propForm.cboUseChannelSetting.Text.Replace("Channel ", ""));
						if (propForm.Channel != useChannelSetting)
						{
							foreach (AutoMicMixPropForm otherPropForm in propFormMap.Values)
							{
								if (otherPropForm.Channel == useChannelSetting)
								{
									otherPropForm.cboUseChannelSetting.Enabled = false;
								}
							}
						}
					}
				}
			}
		}


		private void ChangeAdvancedMode(bool advanced)
		{
			// The group is hidden while rows move; the basic layout lifts the ducking rows 24
			// pixels (242 to 218) into the space left by the hidden RMS row.
			this.grpProps.Visible = false;
			if (!advanced)
			{
				lblRMSAvg.Visible = false;
				txtRMSAvg.Visible= false;
				lblRMSAvgType.Visible = false;

				line2.Top = 186;

				lblPriorityDucking.Top = 192;
				lblDuckerDepth.Top = 218;
				txtDuckerDepth.Top = 218;
				lblDuckerDepthType.Top = 218;

				this.line3.Visible = false;
				this.lblGateSettings.Visible = false;
				this.lblGateDepth.Visible = false;
				this.txtGateDepth.Visible = false;
				this.lblGateDepthType.Visible = false;
				this.lblAttack.Visible = false;
				this.txtAttack.Visible = false;
				this.lblAttackType.Visible = false;
				this.lblHold.Visible = false;
				this.txtHold.Visible = false;
				this.lblHoldType.Visible = false;
				this.lblDecay.Visible = false;
				this.txtDecay.Visible = false;
				this.lblDecayType.Visible = false;

				// Both heights shrink by 162 pixels in basic mode (414 to 252 and 488 to 326),
				// removing the gate section's space.
				this.grpProps.Height = 252;
				this.Height = 326;
			}
			else
			{
				lblRMSAvg.Visible = true;
				txtRMSAvg.Visible= true;
				lblRMSAvgType.Visible = true;

				line2.Top = 210;

				lblPriorityDucking.Top = 216;
				lblDuckerDepth.Top = 242;
				txtDuckerDepth.Top = 242;
				lblDuckerDepthType.Top = 242;

				this.line3.Visible = true;
				this.lblGateSettings.Visible = true;
				this.lblGateDepth.Visible = true;
				this.txtGateDepth.Visible = true;
				this.lblGateDepthType.Visible = true;
				this.lblAttack.Visible = true;
				this.txtAttack.Visible = true;
				this.lblAttackType.Visible = true;
				this.lblHold.Visible = true;
				this.txtHold.Visible = true;
				this.lblHoldType.Visible = true;
				this.lblDecay.Visible = true;
				this.txtDecay.Visible = true;
				this.lblDecayType.Visible = true;
				this.grpProps.Height = 414;
				this.Height = 488;
			}
			this.grpProps.Visible = true;
			this.chkAdvanced.Visible= true;

			this.Refresh();
		}


		/// <summary>
		/// Gets the OwnerNode property.
		/// </summary>
		/// <value>The Node.</value>
		public AutoMicMix Node
		{
			// Returns null if the owner node is not an AutoMicMix.
			get { return this.OwnerNode as AutoMicMix; }
		}

		public int Channel
		{
			// Read by the other channel forms when they decide which combo boxes to lock.
			get{return this._channel; }
		}
	}
}
