namespace Norvivex.Creator.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Norvivex.Creator.Properties;
	using Norvivex.Creator.Nodes;
	using Norvivex.Creator.General;
	using style.net.lib;

	/// <summary>
	/// Output control panel for a Gonzo amplifier node.
	/// </summary>
	public class GonzoOutputForm : Forms.AbstractForm
	{
		#region private members

		/// <summary>
		/// Controls made by the designer. A control's Tag string, such as "out1Mute", names the
		/// node property it stands for, and OnControlValueChanged reads the channel number out of
		/// that tag.
		/// </summary>
		private System.Windows.Forms.TextBox out1LevelField;
		private System.Windows.Forms.Label Out1FaultIndicator;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button out1Mute;
		private System.Windows.Forms.Button out1Polarity;
		private System.Windows.Forms.GroupBox groupBoxOut2;
		private System.Windows.Forms.Button out2Polarity;
		private System.Windows.Forms.Button out2Mute;
		/// <summary>
		/// The sliders for channels 3 to 8 are named trackBar2 to trackBar7, so go by each slider's
		/// Tag, not its name, to find its channel.
		/// </summary>
		private System.Windows.Forms.TrackBar out2Level;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label Out2FaultIndicator;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.GroupBox groupBoxOut8;
		private System.Windows.Forms.Button out8Polarity;
		private System.Windows.Forms.Button out8Mute;
		private System.Windows.Forms.TrackBar trackBar7;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Label Out8FaultIndicator;
		private System.Windows.Forms.TextBox textBox7;
		private System.Windows.Forms.GroupBox groupBoxOut7;
		private System.Windows.Forms.Button out7Polarity;
		private System.Windows.Forms.Button out7Mute;
		private System.Windows.Forms.TrackBar trackBar6;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label Out7FaultIndicator;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.GroupBox groupBoxOut6;
		private System.Windows.Forms.Button out6Polarity;
		private System.Windows.Forms.Button out6Mute;
		private System.Windows.Forms.TrackBar trackBar5;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label Out6FaultIndicator;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.GroupBox groupBoxOut5;
		private System.Windows.Forms.Button out5Polarity;
		private System.Windows.Forms.Button out5Mute;
		private System.Windows.Forms.TrackBar trackBar4;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label Out5FaultIndicator;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.GroupBox groupBoxOut4;
		private System.Windows.Forms.Button out4Polarity;
		private System.Windows.Forms.Button out4Mute;
		private System.Windows.Forms.TrackBar trackBar3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label Out4FaultIndicator;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.GroupBox groupBoxOut3;
		private System.Windows.Forms.Button out3Polarity;
		private System.Windows.Forms.Button out3Mute;
		private System.Windows.Forms.TrackBar trackBar2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label Out3FaultIndicator;
		private System.Windows.Forms.TextBox textBox2;
		/// <summary>
		/// Per-channel limit lights. They are reached through limitIndicator, colored by
		/// SetLimitIndicators, and set back to gray by BlankOutIOIndicators.
		/// </summary>
		private System.Windows.Forms.Label Out1VLim;
		private System.Windows.Forms.Label Out8VLim;
		private System.Windows.Forms.Label Out7VLim;
		private System.Windows.Forms.Label Out6VLim;
		private System.Windows.Forms.Label Out5VLim;
		private System.Windows.Forms.Label Out4VLim;
		private System.Windows.Forms.Label Out3VLim;
		private System.Windows.Forms.Label Out2VLim;
		private System.Windows.Forms.TrackBar out1Level;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label31;
		/// <summary>
		/// Configuration-mode lights: Mono, Bridge and Share for each output pair, and a Quad light
		/// for each group of four. SetConfig colors them, and four-channel devices hide the 5-8
		/// set.
		/// </summary>
		private System.Windows.Forms.Label Mode5678Quad;
		private System.Windows.Forms.Label Mode78Shr;
		private System.Windows.Forms.Label Mode78Brg;
		private System.Windows.Forms.Label Mode78Mono;
		private System.Windows.Forms.Label Mode56Shr;
		private System.Windows.Forms.Label Mode56Brg;
		private System.Windows.Forms.Label Mode56Mono;
		private System.Windows.Forms.Label Mode34Shr;
		private System.Windows.Forms.Label Mode34Brg;
		private System.Windows.Forms.Label Mode34Mono;
		private System.Windows.Forms.Label Mode1234Quad;
		private System.Windows.Forms.Label Mode12Shr;
		private System.Windows.Forms.Label Mode12Brg;
		private System.Windows.Forms.Label Mode12Mono;
		/// <summary>
		/// Per-channel voltage boxes. The constructor makes them read-only and blank, and only
		/// UpdateVoltageValues writes them.
		/// </summary>
		private System.Windows.Forms.TextBox out1VoltsField;
		private System.Windows.Forms.TextBox out8VoltsField;
		private System.Windows.Forms.Label label56;
		private System.Windows.Forms.TextBox out7VoltsField;
		private System.Windows.Forms.Label label55;
		private System.Windows.Forms.TextBox out6VoltsField;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.TextBox out5VoltsField;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.TextBox out4VoltsField;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.TextBox out3VoltsField;
		private System.Windows.Forms.Label label57;
		private System.Windows.Forms.Label label58;
		private System.Windows.Forms.Label label59;
		private System.Windows.Forms.TextBox out2VoltsField;
		/// <summary>
		/// Per-channel level meters. They are reached through the meter array once InitTypeControls
		/// has filled it.
		/// </summary>
		private style.net.lib.CompositeLevelMeter out8LevelMeter;
		private System.Windows.Forms.Label label94;
		private System.Windows.Forms.Label label95;
		private System.Windows.Forms.Label label96;
		private System.Windows.Forms.Label label97;
		private System.Windows.Forms.Label label98;
		private System.Windows.Forms.Label label99;
		private System.Windows.Forms.Label label100;
		private System.Windows.Forms.Label label101;
		private System.Windows.Forms.Label label102;
		private style.net.lib.CompositeLevelMeter out7LevelMeter;
		private System.Windows.Forms.Label label85;
		private System.Windows.Forms.Label label86;
		private System.Windows.Forms.Label label87;
		private System.Windows.Forms.Label label88;
		private System.Windows.Forms.Label label89;
		private System.Windows.Forms.Label label90;
		private System.Windows.Forms.Label label91;
		private System.Windows.Forms.Label label92;
		private System.Windows.Forms.Label label93;
		private style.net.lib.CompositeLevelMeter out6LevelMeter;
		private System.Windows.Forms.Label label76;
		private System.Windows.Forms.Label label77;
		private System.Windows.Forms.Label label78;
		private System.Windows.Forms.Label label79;
		private System.Windows.Forms.Label label80;
		private System.Windows.Forms.Label label81;
		private System.Windows.Forms.Label label82;
		private System.Windows.Forms.Label label83;
		private System.Windows.Forms.Label label84;
		private style.net.lib.CompositeLevelMeter out5LevelMeter;
		private System.Windows.Forms.Label label65;
		private System.Windows.Forms.Label label66;
		private System.Windows.Forms.Label label67;
		private System.Windows.Forms.Label label68;
		private System.Windows.Forms.Label label69;
		private System.Windows.Forms.Label label70;
		private System.Windows.Forms.Label label71;
		private System.Windows.Forms.Label label72;
		private System.Windows.Forms.Label label73;
		private style.net.lib.CompositeLevelMeter out4LevelMeter;
		private System.Windows.Forms.Label label48;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.Label label50;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.Label label60;
		private System.Windows.Forms.Label label61;
		private System.Windows.Forms.Label label62;
		private System.Windows.Forms.Label label63;
		private System.Windows.Forms.Label label64;
		private style.net.lib.CompositeLevelMeter out3LevelMeter;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.Label label47;
		private style.net.lib.CompositeLevelMeter out2LevelMeter;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label26;
		private style.net.lib.CompositeLevelMeter out1LevelMeter;
		private System.Windows.Forms.Label label75;
		private System.Windows.Forms.Label label74;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox groupBoxOut1;

		/// <summary>
		/// Per-channel views of the designer controls, indexed from 0 for channel 1. Each has
		/// length 8 or 4, chosen by device type in InitTypeControls. They stay null if the owner is
		/// not a Gonzo or its type is neither kind.
		/// </summary>
		private style.net.lib.CompositeLevelMeter[] meter;
		private System.Windows.Forms.TextBox[] volts;
		private System.Windows.Forms.Control[] faultIndicator;
		private System.Windows.Forms.Control[] limitIndicator;
		private System.Windows.Forms.Control[] polarityButton;
		private System.Windows.Forms.Control[] muteButton;

		/// <summary>
		/// Indicator colors. Crimson marks an active mute or an inverted polarity, yellow marks
		/// limiting, red marks a fault, light green marks the active configuration mode, and light
		/// gray marks any light that is off.
		/// </summary>
		private Color muteOnColor = Color.Crimson;
		private Color polarityOnColor = Color.Crimson;
		private Color polarityOffColor = Color.Green;
		private Color polarityOnTextColor = Color.Black;
		private Color polarityOffTextColor = Color.White;
		private Color limitOnColor = Color.Yellow;
		private Color faultOnColor = Color.Red;
		private Color ocModeColor = Color.LightGreen;
		private Color offColor = Color.LightGray;
		private Color offTextColor = Color.DarkGray;

		/// <summary>
		/// One menu with two alarm actions. It is rebuilt every time it opens.
		/// </summary>
		private ContextMenuStrip alarmContextMenuStrip = null;

		// Determines if a channel is an independent channel, or slaved to another master channel
		private bool[] isSlave = new bool[8];

		#endregion

		#region constructors 

		/// <summary>
		/// GonzoOutputForm Constructor
		/// </summary>
		/// <param name="ownerNode"></param>
		public GonzoOutputForm(Nodes.Gonzo ownerNode) : base(ownerNode)
        {
			// Required for Win Form Designer support
			InitializeComponent();

            // This base-class setup runs after the designer controls exist and before the
            // per-channel arrays are built.
            InitializeGUIComponents();

            // InitTypeControls must run first, because SetPeakHold and the volts loop below both
            // go through the arrays it creates.
            InitTypeControls();
            SetPeakHold();

            // The handlers are wired before the menu is assigned to the form, so the first
            // right-click already gets the two alarm items.
            alarmContextMenuStrip = new ContextMenuStrip();
            alarmContextMenuStrip.Opening += new CancelEventHandler(this.contextMenuOpening);
            alarmContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuItemClicked);
            this.ContextMenuStrip = alarmContextMenuStrip;

            // Only channels held in volts are cleared, which is four on four-channel types. Their
            // boxes stay read-only and blank until UpdateVoltageValues writes them.
            for (int i = 0; i < volts.Length; i++)
            {
                volts[i].ReadOnly = true;
                volts[i].Text = "";
            }

            // The title is set only here, because the UpdateTitleText override below does nothing.
            this.updatePanelLabel();
        }
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout for all eight channel strips, whatever the device type. Each slider runs
		/// from -6050 to 0, moves 50 per small step and 250 per large step, and has a tick every
		/// 500. Each meter starts at -60 with PeakHold off until SetPeakHold turns it on, and every
		/// fault light's Click goes to FaultIndicator_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GonzoOutputForm));
			this.groupBoxOut1 = new System.Windows.Forms.GroupBox();
			this.out1LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label75 = new System.Windows.Forms.Label();
			this.label74 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label59 = new System.Windows.Forms.Label();
			this.out1VoltsField = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.out1Level = new System.Windows.Forms.TrackBar();
			this.Out1VLim = new System.Windows.Forms.Label();
			this.out1Polarity = new System.Windows.Forms.Button();
			this.out1Mute = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.Out1FaultIndicator = new System.Windows.Forms.Label();
			this.out1LevelField = new System.Windows.Forms.TextBox();
			this.groupBoxOut2 = new System.Windows.Forms.GroupBox();
			this.out2LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.out2VoltsField = new System.Windows.Forms.TextBox();
			this.label58 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.out2Level = new System.Windows.Forms.TrackBar();
			this.Out2VLim = new System.Windows.Forms.Label();
			this.out2Polarity = new System.Windows.Forms.Button();
			this.out2Mute = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.Out2FaultIndicator = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.groupBoxOut3 = new System.Windows.Forms.GroupBox();
			this.out3LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label38 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.label44 = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.label46 = new System.Windows.Forms.Label();
			this.label47 = new System.Windows.Forms.Label();
			this.out3VoltsField = new System.Windows.Forms.TextBox();
			this.label57 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.trackBar2 = new System.Windows.Forms.TrackBar();
			this.Out3VLim = new System.Windows.Forms.Label();
			this.out3Polarity = new System.Windows.Forms.Button();
			this.out3Mute = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.Out3FaultIndicator = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.groupBoxOut4 = new System.Windows.Forms.GroupBox();
			this.out4LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label48 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.label50 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.label60 = new System.Windows.Forms.Label();
			this.label61 = new System.Windows.Forms.Label();
			this.label62 = new System.Windows.Forms.Label();
			this.label63 = new System.Windows.Forms.Label();
			this.label64 = new System.Windows.Forms.Label();
			this.out4VoltsField = new System.Windows.Forms.TextBox();
			this.label52 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.trackBar3 = new System.Windows.Forms.TrackBar();
			this.Out4VLim = new System.Windows.Forms.Label();
			this.out4Polarity = new System.Windows.Forms.Button();
			this.out4Mute = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.Out4FaultIndicator = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.groupBoxOut5 = new System.Windows.Forms.GroupBox();
			this.out5LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label65 = new System.Windows.Forms.Label();
			this.label66 = new System.Windows.Forms.Label();
			this.label67 = new System.Windows.Forms.Label();
			this.label68 = new System.Windows.Forms.Label();
			this.label69 = new System.Windows.Forms.Label();
			this.label70 = new System.Windows.Forms.Label();
			this.label71 = new System.Windows.Forms.Label();
			this.label72 = new System.Windows.Forms.Label();
			this.label73 = new System.Windows.Forms.Label();
			this.out5VoltsField = new System.Windows.Forms.TextBox();
			this.label53 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.trackBar4 = new System.Windows.Forms.TrackBar();
			this.Out5VLim = new System.Windows.Forms.Label();
			this.out5Polarity = new System.Windows.Forms.Button();
			this.out5Mute = new System.Windows.Forms.Button();
			this.label20 = new System.Windows.Forms.Label();
			this.Out5FaultIndicator = new System.Windows.Forms.Label();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.groupBoxOut6 = new System.Windows.Forms.GroupBox();
			this.out6LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label76 = new System.Windows.Forms.Label();
			this.label77 = new System.Windows.Forms.Label();
			this.label78 = new System.Windows.Forms.Label();
			this.label79 = new System.Windows.Forms.Label();
			this.label80 = new System.Windows.Forms.Label();
			this.label81 = new System.Windows.Forms.Label();
			this.label82 = new System.Windows.Forms.Label();
			this.label83 = new System.Windows.Forms.Label();
			this.label84 = new System.Windows.Forms.Label();
			this.out6VoltsField = new System.Windows.Forms.TextBox();
			this.label54 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.trackBar5 = new System.Windows.Forms.TrackBar();
			this.Out6VLim = new System.Windows.Forms.Label();
			this.out6Polarity = new System.Windows.Forms.Button();
			this.out6Mute = new System.Windows.Forms.Button();
			this.label27 = new System.Windows.Forms.Label();
			this.Out6FaultIndicator = new System.Windows.Forms.Label();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.groupBoxOut7 = new System.Windows.Forms.GroupBox();
			this.out7LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label85 = new System.Windows.Forms.Label();
			this.label86 = new System.Windows.Forms.Label();
			this.label87 = new System.Windows.Forms.Label();
			this.label88 = new System.Windows.Forms.Label();
			this.label89 = new System.Windows.Forms.Label();
			this.label90 = new System.Windows.Forms.Label();
			this.label91 = new System.Windows.Forms.Label();
			this.label92 = new System.Windows.Forms.Label();
			this.label93 = new System.Windows.Forms.Label();
			this.out7VoltsField = new System.Windows.Forms.TextBox();
			this.label55 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.trackBar6 = new System.Windows.Forms.TrackBar();
			this.Out7VLim = new System.Windows.Forms.Label();
			this.out7Polarity = new System.Windows.Forms.Button();
			this.out7Mute = new System.Windows.Forms.Button();
			this.label34 = new System.Windows.Forms.Label();
			this.Out7FaultIndicator = new System.Windows.Forms.Label();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.groupBoxOut8 = new System.Windows.Forms.GroupBox();
			this.out8LevelMeter = new style.net.lib.CompositeLevelMeter();
			this.label94 = new System.Windows.Forms.Label();
			this.label95 = new System.Windows.Forms.Label();
			this.label96 = new System.Windows.Forms.Label();
			this.label97 = new System.Windows.Forms.Label();
			this.label98 = new System.Windows.Forms.Label();
			this.label99 = new System.Windows.Forms.Label();
			this.label100 = new System.Windows.Forms.Label();
			this.label101 = new System.Windows.Forms.Label();
			this.label102 = new System.Windows.Forms.Label();
			this.out8VoltsField = new System.Windows.Forms.TextBox();
			this.label56 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.trackBar7 = new System.Windows.Forms.TrackBar();
			this.Out8VLim = new System.Windows.Forms.Label();
			this.out8Polarity = new System.Windows.Forms.Button();
			this.out8Mute = new System.Windows.Forms.Button();
			this.label41 = new System.Windows.Forms.Label();
			this.Out8FaultIndicator = new System.Windows.Forms.Label();
			this.textBox7 = new System.Windows.Forms.TextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.Mode12Mono = new System.Windows.Forms.Label();
			this.Mode12Brg = new System.Windows.Forms.Label();
			this.Mode12Shr = new System.Windows.Forms.Label();
			this.Mode1234Quad = new System.Windows.Forms.Label();
			this.Mode34Shr = new System.Windows.Forms.Label();
			this.Mode34Brg = new System.Windows.Forms.Label();
			this.Mode34Mono = new System.Windows.Forms.Label();
			this.Mode56Shr = new System.Windows.Forms.Label();
			this.Mode56Brg = new System.Windows.Forms.Label();
			this.Mode56Mono = new System.Windows.Forms.Label();
			this.Mode78Shr = new System.Windows.Forms.Label();
			this.Mode78Brg = new System.Windows.Forms.Label();
			this.Mode78Mono = new System.Windows.Forms.Label();
			this.Mode5678Quad = new System.Windows.Forms.Label();
			this.panelHeader.SuspendLayout();
			this.panelBody.SuspendLayout();
			this.groupBoxOut1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.out1Level)).BeginInit();
			this.groupBoxOut2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.out2Level)).BeginInit();
			this.groupBoxOut3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
			this.groupBoxOut4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar3)).BeginInit();
			this.groupBoxOut5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar4)).BeginInit();
			this.groupBoxOut6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar5)).BeginInit();
			this.groupBoxOut7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar6)).BeginInit();
			this.groupBoxOut8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar7)).BeginInit();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.Size = new System.Drawing.Size(925, 44);
			// 
			// panelBody
			// 
			this.panelBody.Controls.Add(this.Mode5678Quad);
			this.panelBody.Controls.Add(this.Mode78Shr);
			this.panelBody.Controls.Add(this.Mode78Brg);
			this.panelBody.Controls.Add(this.Mode78Mono);
			this.panelBody.Controls.Add(this.Mode56Shr);
			this.panelBody.Controls.Add(this.Mode56Brg);
			this.panelBody.Controls.Add(this.Mode56Mono);
			this.panelBody.Controls.Add(this.Mode34Shr);
			this.panelBody.Controls.Add(this.Mode34Brg);
			this.panelBody.Controls.Add(this.Mode34Mono);
			this.panelBody.Controls.Add(this.Mode1234Quad);
			this.panelBody.Controls.Add(this.Mode12Shr);
			this.panelBody.Controls.Add(this.Mode12Brg);
			this.panelBody.Controls.Add(this.Mode12Mono);
			this.panelBody.Controls.Add(this.label30);
			this.panelBody.Controls.Add(this.label32);
			this.panelBody.Controls.Add(this.label35);
			this.panelBody.Controls.Add(this.label29);
			this.panelBody.Controls.Add(this.label31);
			this.panelBody.Controls.Add(this.label28);
			this.panelBody.Controls.Add(this.groupBoxOut8);
			this.panelBody.Controls.Add(this.groupBoxOut7);
			this.panelBody.Controls.Add(this.groupBoxOut6);
			this.panelBody.Controls.Add(this.groupBoxOut5);
			this.panelBody.Controls.Add(this.groupBoxOut4);
			this.panelBody.Controls.Add(this.groupBoxOut3);
			this.panelBody.Controls.Add(this.groupBoxOut2);
			this.panelBody.Controls.Add(this.groupBoxOut1);
			this.panelBody.Size = new System.Drawing.Size(925, 363);
			// 
			// title bar buttons and labels
			// 
			this.buttonMaximum2.Location = new System.Drawing.Point(442, 8);
			this.buttonClose2.Location = new System.Drawing.Point(443, 8);
			this.buttonClose1.Location = new System.Drawing.Point(443, 8);
			this.buttonMinimum2.Location = new System.Drawing.Point(442, 8);
			this.buttonMinimum1.Location = new System.Drawing.Point(442, 8);
			this.buttonMaximum1.Location = new System.Drawing.Point(442, 8);
			this.labelText.Size = new System.Drawing.Size(427, 16);
			this.labelTitle.Size = new System.Drawing.Size(427, 18);
			// 
			// groupBoxOut1
			// 
			this.groupBoxOut1.Controls.Add(this.out1LevelMeter);
			this.groupBoxOut1.Controls.Add(this.label75);
			this.groupBoxOut1.Controls.Add(this.label74);
			this.groupBoxOut1.Controls.Add(this.label37);
			this.groupBoxOut1.Controls.Add(this.label36);
			this.groupBoxOut1.Controls.Add(this.label2);
			this.groupBoxOut1.Controls.Add(this.label5);
			this.groupBoxOut1.Controls.Add(this.label33);
			this.groupBoxOut1.Controls.Add(this.label8);
			this.groupBoxOut1.Controls.Add(this.label9);
			this.groupBoxOut1.Controls.Add(this.label59);
			this.groupBoxOut1.Controls.Add(this.out1VoltsField);
			this.groupBoxOut1.Controls.Add(this.label4);
			this.groupBoxOut1.Controls.Add(this.out1Level);
			this.groupBoxOut1.Controls.Add(this.Out1VLim);
			this.groupBoxOut1.Controls.Add(this.out1Polarity);
			this.groupBoxOut1.Controls.Add(this.out1Mute);
			this.groupBoxOut1.Controls.Add(this.label1);
			this.groupBoxOut1.Controls.Add(this.Out1FaultIndicator);
			this.groupBoxOut1.Controls.Add(this.out1LevelField);
			this.groupBoxOut1.Location = new System.Drawing.Point(11, 55);
			this.groupBoxOut1.Name = "groupBoxOut1";
			this.groupBoxOut1.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut1.TabIndex = 1;
			this.groupBoxOut1.TabStop = false;
			this.groupBoxOut1.Text = "Output 1";
			// 
			// out1LevelMeter
			// 
			this.out1LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out1LevelMeter.BackgroundImage")));
			this.out1LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out1LevelMeter.IsSlave = false;
			this.out1LevelMeter.Level = -60D;
			this.out1LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out1LevelMeter.Name = "out1LevelMeter";
			this.out1LevelMeter.PeakHold = false;
			this.out1LevelMeter.PeakLevel = -60D;
			this.out1LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out1LevelMeter.TabIndex = 1051;
			this.out1LevelMeter.TabStop = false;
			this.out1LevelMeter.Tag = "out1LevelMeter";
			// 
			// label75
			// 
			this.label75.AutoSize = true;
			this.label75.Location = new System.Drawing.Point(51, 193);
			this.label75.Name = "label75";
			this.label75.Size = new System.Drawing.Size(30, 14);
			this.label75.TabIndex = 1050;
			this.label75.Text = "-36 -";
			this.label75.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label74
			// 
			this.label74.AutoSize = true;
			this.label74.Location = new System.Drawing.Point(50, 124);
			this.label74.Name = "label74";
			this.label74.Size = new System.Drawing.Size(30, 14);
			this.label74.TabIndex = 1049;
			this.label74.Text = "-18 -";
			this.label74.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(51, 216);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(30, 14);
			this.label37.TabIndex = 1048;
			this.label37.Text = "-42 -";
			this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(51, 170);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(30, 14);
			this.label36.TabIndex = 1047;
			this.label36.Text = "-30 -";
			this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(57, 77);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 14);
			this.label2.TabIndex = 1046;
			this.label2.Text = "-6 -";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(51, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(30, 14);
			this.label5.TabIndex = 1045;
			this.label5.Text = "-12 -";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(50, 147);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(30, 14);
			this.label33.TabIndex = 1044;
			this.label33.Text = "-24 -";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(51, 240);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(30, 14);
			this.label8.TabIndex = 1043;
			this.label8.Text = "-60 -";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(61, 54);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(20, 14);
			this.label9.TabIndex = 1042;
			this.label9.Text = "0 -";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label59
			// 
			this.label59.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label59.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label59.Location = new System.Drawing.Point(92, 266);
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size(14, 18);
			this.label59.TabIndex = 1041;
			this.label59.Text = "V";
			this.label59.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// out1VoltsField
			// 
			this.out1VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out1VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out1VoltsField.Name = "out1VoltsField";
			this.out1VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out1VoltsField.TabIndex = 0;
			this.out1VoltsField.TabStop = false;
			this.out1VoltsField.Tag = "out1Volts";
			this.out1VoltsField.Text = "0.0";
			this.out1VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label4.Location = new System.Drawing.Point(52, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(31, 18);
			this.label4.TabIndex = 1038;
			this.label4.Text = "Fault";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// out1Level
			// 
			this.out1Level.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.out1Level.LargeChange = 250;
			this.out1Level.Location = new System.Drawing.Point(6, 54);
			this.out1Level.Maximum = 0;
			this.out1Level.Minimum = -6050;
			this.out1Level.Name = "out1Level";
			this.out1Level.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.out1Level.Size = new System.Drawing.Size(45, 200);
			this.out1Level.SmallChange = 50;
			this.out1Level.TabIndex = 11;
			this.out1Level.Tag = "out1Level";
			this.out1Level.TickFrequency = 500;
			// 
			// Out1VLim
			// 
			this.Out1VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out1VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out1VLim.Location = new System.Drawing.Point(83, 33);
			this.Out1VLim.Name = "Out1VLim";
			this.Out1VLim.Size = new System.Drawing.Size(14, 12);
			this.Out1VLim.TabIndex = 0;
			this.Out1VLim.Tag = "out1VLim";
			// 
			// out1Polarity
			// 
			this.out1Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out1Polarity.Location = new System.Drawing.Point(27, 263);
			this.out1Polarity.Name = "out1Polarity";
			this.out1Polarity.Size = new System.Drawing.Size(20, 23);
			this.out1Polarity.TabIndex = 13;
			this.out1Polarity.Tag = "out1Polarity";
			this.out1Polarity.Text = "P";
			this.out1Polarity.UseVisualStyleBackColor = false;
			// 
			// out1Mute
			// 
			this.out1Mute.BackColor = System.Drawing.Color.LightGray;
			this.out1Mute.Location = new System.Drawing.Point(6, 263);
			this.out1Mute.Name = "out1Mute";
			this.out1Mute.Size = new System.Drawing.Size(20, 23);
			this.out1Mute.TabIndex = 12;
			this.out1Mute.Tag = "out1Mute";
			this.out1Mute.Text = "M";
			this.out1Mute.UseVisualStyleBackColor = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label1.Location = new System.Drawing.Point(52, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 18);
			this.label1.TabIndex = 1030;
			this.label1.Text = "Limit";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out1FaultIndicator
			// 
			this.Out1FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out1FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out1FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out1FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out1FaultIndicator.Name = "Out1FaultIndicator";
			this.Out1FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out1FaultIndicator.TabIndex = 0;
			this.Out1FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// out1LevelField
			// 
			this.out1LevelField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out1LevelField.Location = new System.Drawing.Point(6, 19);
			this.out1LevelField.Name = "out1LevelField";
			this.out1LevelField.Size = new System.Drawing.Size(39, 20);
			this.out1LevelField.TabIndex = 10;
			this.out1LevelField.Tag = "out1Level";
			this.out1LevelField.Text = "0.0";
			this.out1LevelField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxOut2
			// 
			this.groupBoxOut2.Controls.Add(this.out2LevelMeter);
			this.groupBoxOut2.Controls.Add(this.label10);
			this.groupBoxOut2.Controls.Add(this.label11);
			this.groupBoxOut2.Controls.Add(this.label12);
			this.groupBoxOut2.Controls.Add(this.label15);
			this.groupBoxOut2.Controls.Add(this.label16);
			this.groupBoxOut2.Controls.Add(this.label17);
			this.groupBoxOut2.Controls.Add(this.label18);
			this.groupBoxOut2.Controls.Add(this.label19);
			this.groupBoxOut2.Controls.Add(this.label26);
			this.groupBoxOut2.Controls.Add(this.out2VoltsField);
			this.groupBoxOut2.Controls.Add(this.label58);
			this.groupBoxOut2.Controls.Add(this.label7);
			this.groupBoxOut2.Controls.Add(this.out2Level);
			this.groupBoxOut2.Controls.Add(this.Out2VLim);
			this.groupBoxOut2.Controls.Add(this.out2Polarity);
			this.groupBoxOut2.Controls.Add(this.out2Mute);
			this.groupBoxOut2.Controls.Add(this.label3);
			this.groupBoxOut2.Controls.Add(this.Out2FaultIndicator);
			this.groupBoxOut2.Controls.Add(this.textBox1);
			this.groupBoxOut2.Location = new System.Drawing.Point(119, 55);
			this.groupBoxOut2.Name = "groupBoxOut2";
			this.groupBoxOut2.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut2.TabIndex = 2;
			this.groupBoxOut2.TabStop = false;
			this.groupBoxOut2.Text = "Output 2";
			// 
			// out2LevelMeter
			// 
			this.out2LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out2LevelMeter.BackgroundImage")));
			this.out2LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out2LevelMeter.IsSlave = false;
			this.out2LevelMeter.Level = -60D;
			this.out2LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out2LevelMeter.Name = "out2LevelMeter";
			this.out2LevelMeter.PeakHold = false;
			this.out2LevelMeter.PeakLevel = -60D;
			this.out2LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out2LevelMeter.TabIndex = 1051;
			this.out2LevelMeter.TabStop = false;
			this.out2LevelMeter.Tag = "out1LevelMeter";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(51, 193);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(30, 14);
			this.label10.TabIndex = 1050;
			this.label10.Text = "-36 -";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(50, 124);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(30, 14);
			this.label11.TabIndex = 1049;
			this.label11.Text = "-18 -";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(51, 216);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(30, 14);
			this.label12.TabIndex = 1048;
			this.label12.Text = "-42 -";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(51, 170);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(30, 14);
			this.label15.TabIndex = 1047;
			this.label15.Text = "-30 -";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(57, 77);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(24, 14);
			this.label16.TabIndex = 1046;
			this.label16.Text = "-6 -";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(51, 100);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(30, 14);
			this.label17.TabIndex = 1045;
			this.label17.Text = "-12 -";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(50, 147);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(30, 14);
			this.label18.TabIndex = 1044;
			this.label18.Text = "-24 -";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(51, 240);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(30, 14);
			this.label19.TabIndex = 1043;
			this.label19.Text = "-60 -";
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(61, 54);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(20, 14);
			this.label26.TabIndex = 1042;
			this.label26.Text = "0 -";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// out2VoltsField
			// 
			this.out2VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out2VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out2VoltsField.Name = "out2VoltsField";
			this.out2VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out2VoltsField.TabIndex = 0;
			this.out2VoltsField.TabStop = false;
			this.out2VoltsField.Tag = "out2Volts";
			this.out2VoltsField.Text = "0.0";
			this.out2VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label58
			// 
			this.label58.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label58.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label58.Location = new System.Drawing.Point(92, 266);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(14, 18);
			this.label58.TabIndex = 1041;
			this.label58.Text = "V";
			this.label58.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label7.Location = new System.Drawing.Point(52, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(31, 18);
			this.label7.TabIndex = 1039;
			this.label7.Text = "Fault";
			this.label7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// out2Level
			// 
			this.out2Level.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.out2Level.LargeChange = 250;
			this.out2Level.Location = new System.Drawing.Point(6, 54);
			this.out2Level.Maximum = 0;
			this.out2Level.Minimum = -6050;
			this.out2Level.Name = "out2Level";
			this.out2Level.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.out2Level.Size = new System.Drawing.Size(45, 200);
			this.out2Level.SmallChange = 50;
			this.out2Level.TabIndex = 15;
			this.out2Level.Tag = "out2Level";
			this.out2Level.TickFrequency = 500;
			// 
			// Out2VLim
			// 
			this.Out2VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out2VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out2VLim.Location = new System.Drawing.Point(83, 33);
			this.Out2VLim.Name = "Out2VLim";
			this.Out2VLim.Size = new System.Drawing.Size(14, 12);
			this.Out2VLim.TabIndex = 0;
			this.Out2VLim.Tag = "out2VLim";
			// 
			// out2Polarity
			// 
			this.out2Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out2Polarity.Location = new System.Drawing.Point(27, 263);
			this.out2Polarity.Name = "out2Polarity";
			this.out2Polarity.Size = new System.Drawing.Size(20, 23);
			this.out2Polarity.TabIndex = 17;
			this.out2Polarity.Tag = "out2Polarity";
			this.out2Polarity.Text = "P";
			this.out2Polarity.UseVisualStyleBackColor = false;
			// 
			// out2Mute
			// 
			this.out2Mute.BackColor = System.Drawing.Color.LightGray;
			this.out2Mute.Location = new System.Drawing.Point(6, 263);
			this.out2Mute.Name = "out2Mute";
			this.out2Mute.Size = new System.Drawing.Size(20, 23);
			this.out2Mute.TabIndex = 16;
			this.out2Mute.Tag = "out2Mute";
			this.out2Mute.Text = "M";
			this.out2Mute.UseVisualStyleBackColor = false;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label3.Location = new System.Drawing.Point(52, 28);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 18);
			this.label3.TabIndex = 1030;
			this.label3.Text = "Limit";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out2FaultIndicator
			// 
			this.Out2FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out2FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out2FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out2FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out2FaultIndicator.Name = "Out2FaultIndicator";
			this.Out2FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out2FaultIndicator.TabIndex = 0;
			this.Out2FaultIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Out2FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox1.Location = new System.Drawing.Point(6, 19);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(39, 20);
			this.textBox1.TabIndex = 14;
			this.textBox1.Tag = "out2Level";
			this.textBox1.Text = "0.0";
			this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxOut3
			// 
			this.groupBoxOut3.Controls.Add(this.out3LevelMeter);
			this.groupBoxOut3.Controls.Add(this.label38);
			this.groupBoxOut3.Controls.Add(this.label39);
			this.groupBoxOut3.Controls.Add(this.label40);
			this.groupBoxOut3.Controls.Add(this.label42);
			this.groupBoxOut3.Controls.Add(this.label43);
			this.groupBoxOut3.Controls.Add(this.label44);
			this.groupBoxOut3.Controls.Add(this.label45);
			this.groupBoxOut3.Controls.Add(this.label46);
			this.groupBoxOut3.Controls.Add(this.label47);
			this.groupBoxOut3.Controls.Add(this.out3VoltsField);
			this.groupBoxOut3.Controls.Add(this.label57);
			this.groupBoxOut3.Controls.Add(this.label14);
			this.groupBoxOut3.Controls.Add(this.trackBar2);
			this.groupBoxOut3.Controls.Add(this.Out3VLim);
			this.groupBoxOut3.Controls.Add(this.out3Polarity);
			this.groupBoxOut3.Controls.Add(this.out3Mute);
			this.groupBoxOut3.Controls.Add(this.label6);
			this.groupBoxOut3.Controls.Add(this.Out3FaultIndicator);
			this.groupBoxOut3.Controls.Add(this.textBox2);
			this.groupBoxOut3.Location = new System.Drawing.Point(239, 55);
			this.groupBoxOut3.Name = "groupBoxOut3";
			this.groupBoxOut3.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut3.TabIndex = 3;
			this.groupBoxOut3.TabStop = false;
			this.groupBoxOut3.Text = "Output 3";
			// 
			// out3LevelMeter
			// 
			this.out3LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out3LevelMeter.BackgroundImage")));
			this.out3LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out3LevelMeter.IsSlave = false;
			this.out3LevelMeter.Level = -60D;
			this.out3LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out3LevelMeter.Name = "out3LevelMeter";
			this.out3LevelMeter.PeakHold = false;
			this.out3LevelMeter.PeakLevel = -60D;
			this.out3LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out3LevelMeter.TabIndex = 1051;
			this.out3LevelMeter.TabStop = false;
			this.out3LevelMeter.Tag = "out1LevelMeter";
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(51, 193);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(30, 14);
			this.label38.TabIndex = 1050;
			this.label38.Text = "-36 -";
			this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(50, 124);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(30, 14);
			this.label39.TabIndex = 1049;
			this.label39.Text = "-18 -";
			this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(51, 216);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(30, 14);
			this.label40.TabIndex = 1048;
			this.label40.Text = "-42 -";
			this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label42
			// 
			this.label42.AutoSize = true;
			this.label42.Location = new System.Drawing.Point(51, 170);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(30, 14);
			this.label42.TabIndex = 1047;
			this.label42.Text = "-30 -";
			this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label43
			// 
			this.label43.AutoSize = true;
			this.label43.Location = new System.Drawing.Point(57, 77);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(24, 14);
			this.label43.TabIndex = 1046;
			this.label43.Text = "-6 -";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label44
			// 
			this.label44.AutoSize = true;
			this.label44.Location = new System.Drawing.Point(51, 100);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(30, 14);
			this.label44.TabIndex = 1045;
			this.label44.Text = "-12 -";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label45
			// 
			this.label45.AutoSize = true;
			this.label45.Location = new System.Drawing.Point(50, 147);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(30, 14);
			this.label45.TabIndex = 1044;
			this.label45.Text = "-24 -";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label46
			// 
			this.label46.AutoSize = true;
			this.label46.Location = new System.Drawing.Point(51, 240);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(30, 14);
			this.label46.TabIndex = 1043;
			this.label46.Text = "-60 -";
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Location = new System.Drawing.Point(61, 54);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(20, 14);
			this.label47.TabIndex = 1042;
			this.label47.Text = "0 -";
			this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// out3VoltsField
			// 
			this.out3VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out3VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out3VoltsField.Name = "out3VoltsField";
			this.out3VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out3VoltsField.TabIndex = 0;
			this.out3VoltsField.TabStop = false;
			this.out3VoltsField.Tag = "out3Volts";
			this.out3VoltsField.Text = "0.0";
			this.out3VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label57
			// 
			this.label57.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label57.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label57.Location = new System.Drawing.Point(92, 266);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(14, 18);
			this.label57.TabIndex = 1041;
			this.label57.Text = "V";
			this.label57.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label14.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label14.Location = new System.Drawing.Point(52, 10);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(31, 18);
			this.label14.TabIndex = 1039;
			this.label14.Text = "Fault";
			this.label14.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// trackBar2
			// 
			this.trackBar2.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.trackBar2.LargeChange = 250;
			this.trackBar2.Location = new System.Drawing.Point(6, 54);
			this.trackBar2.Maximum = 0;
			this.trackBar2.Minimum = -6050;
			this.trackBar2.Name = "trackBar2";
			this.trackBar2.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar2.Size = new System.Drawing.Size(45, 200);
			this.trackBar2.SmallChange = 50;
			this.trackBar2.TabIndex = 19;
			this.trackBar2.Tag = "out3Level";
			this.trackBar2.TickFrequency = 500;
			// 
			// Out3VLim
			// 
			this.Out3VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out3VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out3VLim.Location = new System.Drawing.Point(83, 33);
			this.Out3VLim.Name = "Out3VLim";
			this.Out3VLim.Size = new System.Drawing.Size(14, 12);
			this.Out3VLim.TabIndex = 0;
			this.Out3VLim.Tag = "out3VLim";
			// 
			// out3Polarity
			// 
			this.out3Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out3Polarity.Location = new System.Drawing.Point(27, 263);
			this.out3Polarity.Name = "out3Polarity";
			this.out3Polarity.Size = new System.Drawing.Size(20, 23);
			this.out3Polarity.TabIndex = 21;
			this.out3Polarity.Tag = "out3Polarity";
			this.out3Polarity.Text = "P";
			this.out3Polarity.UseVisualStyleBackColor = false;
			// 
			// out3Mute
			// 
			this.out3Mute.BackColor = System.Drawing.Color.LightGray;
			this.out3Mute.Location = new System.Drawing.Point(6, 263);
			this.out3Mute.Name = "out3Mute";
			this.out3Mute.Size = new System.Drawing.Size(20, 23);
			this.out3Mute.TabIndex = 20;
			this.out3Mute.Tag = "out3Mute";
			this.out3Mute.Text = "M";
			this.out3Mute.UseVisualStyleBackColor = false;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label6.Location = new System.Drawing.Point(52, 28);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 18);
			this.label6.TabIndex = 1030;
			this.label6.Text = "Limit";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out3FaultIndicator
			// 
			this.Out3FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out3FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out3FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out3FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out3FaultIndicator.Name = "Out3FaultIndicator";
			this.Out3FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out3FaultIndicator.TabIndex = 0;
			this.Out3FaultIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Out3FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// textBox2
			// 
			this.textBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox2.Location = new System.Drawing.Point(6, 19);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(39, 20);
			this.textBox2.TabIndex = 18;
			this.textBox2.Tag = "out3Level";
			this.textBox2.Text = "0.0";
			this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxOut4
			// 
			this.groupBoxOut4.Controls.Add(this.out4LevelMeter);
			this.groupBoxOut4.Controls.Add(this.label48);
			this.groupBoxOut4.Controls.Add(this.label49);
			this.groupBoxOut4.Controls.Add(this.label50);
			this.groupBoxOut4.Controls.Add(this.label51);
			this.groupBoxOut4.Controls.Add(this.label60);
			this.groupBoxOut4.Controls.Add(this.label61);
			this.groupBoxOut4.Controls.Add(this.label62);
			this.groupBoxOut4.Controls.Add(this.label63);
			this.groupBoxOut4.Controls.Add(this.label64);
			this.groupBoxOut4.Controls.Add(this.out4VoltsField);
			this.groupBoxOut4.Controls.Add(this.label52);
			this.groupBoxOut4.Controls.Add(this.label21);
			this.groupBoxOut4.Controls.Add(this.trackBar3);
			this.groupBoxOut4.Controls.Add(this.Out4VLim);
			this.groupBoxOut4.Controls.Add(this.out4Polarity);
			this.groupBoxOut4.Controls.Add(this.out4Mute);
			this.groupBoxOut4.Controls.Add(this.label13);
			this.groupBoxOut4.Controls.Add(this.Out4FaultIndicator);
			this.groupBoxOut4.Controls.Add(this.textBox3);
			this.groupBoxOut4.Location = new System.Drawing.Point(347, 55);
			this.groupBoxOut4.Name = "groupBoxOut4";
			this.groupBoxOut4.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut4.TabIndex = 4;
			this.groupBoxOut4.TabStop = false;
			this.groupBoxOut4.Text = "Output 4";
			// 
			// out4LevelMeter
			// 
			this.out4LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out4LevelMeter.BackgroundImage")));
			this.out4LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out4LevelMeter.IsSlave = false;
			this.out4LevelMeter.Level = -60D;
			this.out4LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out4LevelMeter.Name = "out4LevelMeter";
			this.out4LevelMeter.PeakHold = false;
			this.out4LevelMeter.PeakLevel = -60D;
			this.out4LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out4LevelMeter.TabIndex = 1050;
			this.out4LevelMeter.TabStop = false;
			this.out4LevelMeter.Tag = "out1LevelMeter";
			// 
			// label48
			// 
			this.label48.AutoSize = true;
			this.label48.Location = new System.Drawing.Point(51, 193);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(30, 14);
			this.label48.TabIndex = 1049;
			this.label48.Text = "-36 -";
			this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label49
			// 
			this.label49.AutoSize = true;
			this.label49.Location = new System.Drawing.Point(50, 124);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(30, 14);
			this.label49.TabIndex = 1048;
			this.label49.Text = "-18 -";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label50
			// 
			this.label50.AutoSize = true;
			this.label50.Location = new System.Drawing.Point(51, 216);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(30, 14);
			this.label50.TabIndex = 1047;
			this.label50.Text = "-42 -";
			this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label51
			// 
			this.label51.AutoSize = true;
			this.label51.Location = new System.Drawing.Point(51, 170);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(30, 14);
			this.label51.TabIndex = 1046;
			this.label51.Text = "-30 -";
			this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label60
			// 
			this.label60.AutoSize = true;
			this.label60.Location = new System.Drawing.Point(57, 77);
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size(24, 14);
			this.label60.TabIndex = 1045;
			this.label60.Text = "-6 -";
			this.label60.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label61
			// 
			this.label61.AutoSize = true;
			this.label61.Location = new System.Drawing.Point(51, 100);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(30, 14);
			this.label61.TabIndex = 1044;
			this.label61.Text = "-12 -";
			this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label62
			// 
			this.label62.AutoSize = true;
			this.label62.Location = new System.Drawing.Point(50, 147);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(30, 14);
			this.label62.TabIndex = 1043;
			this.label62.Text = "-24 -";
			this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label63
			// 
			this.label63.AutoSize = true;
			this.label63.Location = new System.Drawing.Point(51, 240);
			this.label63.Name = "label63";
			this.label63.Size = new System.Drawing.Size(30, 14);
			this.label63.TabIndex = 1042;
			this.label63.Text = "-60 -";
			// 
			// label64
			// 
			this.label64.AutoSize = true;
			this.label64.Location = new System.Drawing.Point(61, 54);
			this.label64.Name = "label64";
			this.label64.Size = new System.Drawing.Size(20, 14);
			this.label64.TabIndex = 1041;
			this.label64.Text = "0 -";
			this.label64.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// out4VoltsField
			// 
			this.out4VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out4VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out4VoltsField.Name = "out4VoltsField";
			this.out4VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out4VoltsField.TabIndex = 0;
			this.out4VoltsField.TabStop = false;
			this.out4VoltsField.Tag = "out4Volts";
			this.out4VoltsField.Text = "0.0";
			this.out4VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label52
			// 
			this.label52.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label52.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label52.Location = new System.Drawing.Point(92, 266);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(14, 18);
			this.label52.TabIndex = 1040;
			this.label52.Text = "V";
			this.label52.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label21
			// 
			this.label21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label21.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label21.Location = new System.Drawing.Point(52, 10);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(31, 18);
			this.label21.TabIndex = 1039;
			this.label21.Text = "Fault";
			this.label21.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// trackBar3
			// 
			this.trackBar3.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.trackBar3.LargeChange = 250;
			this.trackBar3.Location = new System.Drawing.Point(6, 54);
			this.trackBar3.Maximum = 0;
			this.trackBar3.Minimum = -6050;
			this.trackBar3.Name = "trackBar3";
			this.trackBar3.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar3.Size = new System.Drawing.Size(45, 200);
			this.trackBar3.SmallChange = 50;
			this.trackBar3.TabIndex = 23;
			this.trackBar3.Tag = "out4Level";
			this.trackBar3.TickFrequency = 500;
			// 
			// Out4VLim
			// 
			this.Out4VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out4VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out4VLim.Location = new System.Drawing.Point(83, 33);
			this.Out4VLim.Name = "Out4VLim";
			this.Out4VLim.Size = new System.Drawing.Size(14, 12);
			this.Out4VLim.TabIndex = 0;
			this.Out4VLim.Tag = "out4VLim";
			// 
			// out4Polarity
			// 
			this.out4Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out4Polarity.Location = new System.Drawing.Point(27, 263);
			this.out4Polarity.Name = "out4Polarity";
			this.out4Polarity.Size = new System.Drawing.Size(20, 23);
			this.out4Polarity.TabIndex = 25;
			this.out4Polarity.Tag = "out4Polarity";
			this.out4Polarity.Text = "P";
			this.out4Polarity.UseVisualStyleBackColor = false;
			// 
			// out4Mute
			// 
			this.out4Mute.BackColor = System.Drawing.Color.LightGray;
			this.out4Mute.Location = new System.Drawing.Point(6, 263);
			this.out4Mute.Name = "out4Mute";
			this.out4Mute.Size = new System.Drawing.Size(20, 23);
			this.out4Mute.TabIndex = 24;
			this.out4Mute.Tag = "out4Mute";
			this.out4Mute.Text = "M";
			this.out4Mute.UseVisualStyleBackColor = false;
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label13.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label13.Location = new System.Drawing.Point(52, 28);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(29, 18);
			this.label13.TabIndex = 1030;
			this.label13.Text = "Limit";
			this.label13.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out4FaultIndicator
			// 
			this.Out4FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out4FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out4FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out4FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out4FaultIndicator.Name = "Out4FaultIndicator";
			this.Out4FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out4FaultIndicator.TabIndex = 0;
			this.Out4FaultIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Out4FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// textBox3
			// 
			this.textBox3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox3.Location = new System.Drawing.Point(6, 19);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(39, 20);
			this.textBox3.TabIndex = 22;
			this.textBox3.Tag = "out4Level";
			this.textBox3.Text = "0.0";
			this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxOut5
			// 
			this.groupBoxOut5.Controls.Add(this.out5LevelMeter);
			this.groupBoxOut5.Controls.Add(this.label65);
			this.groupBoxOut5.Controls.Add(this.label66);
			this.groupBoxOut5.Controls.Add(this.label67);
			this.groupBoxOut5.Controls.Add(this.label68);
			this.groupBoxOut5.Controls.Add(this.label69);
			this.groupBoxOut5.Controls.Add(this.label70);
			this.groupBoxOut5.Controls.Add(this.label71);
			this.groupBoxOut5.Controls.Add(this.label72);
			this.groupBoxOut5.Controls.Add(this.label73);
			this.groupBoxOut5.Controls.Add(this.out5VoltsField);
			this.groupBoxOut5.Controls.Add(this.label53);
			this.groupBoxOut5.Controls.Add(this.label22);
			this.groupBoxOut5.Controls.Add(this.trackBar4);
			this.groupBoxOut5.Controls.Add(this.Out5VLim);
			this.groupBoxOut5.Controls.Add(this.out5Polarity);
			this.groupBoxOut5.Controls.Add(this.out5Mute);
			this.groupBoxOut5.Controls.Add(this.label20);
			this.groupBoxOut5.Controls.Add(this.Out5FaultIndicator);
			this.groupBoxOut5.Controls.Add(this.textBox4);
			this.groupBoxOut5.Location = new System.Drawing.Point(474, 55);
			this.groupBoxOut5.Name = "groupBoxOut5";
			this.groupBoxOut5.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut5.TabIndex = 5;
			this.groupBoxOut5.TabStop = false;
			this.groupBoxOut5.Text = "Output 5";
			// 
			// out5LevelMeter
			// 
			this.out5LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out5LevelMeter.BackgroundImage")));
			this.out5LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out5LevelMeter.IsSlave = false;
			this.out5LevelMeter.Level = -60D;
			this.out5LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out5LevelMeter.Name = "out5LevelMeter";
			this.out5LevelMeter.PeakHold = false;
			this.out5LevelMeter.PeakLevel = -60D;
			this.out5LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out5LevelMeter.TabIndex = 1051;
			this.out5LevelMeter.TabStop = false;
			this.out5LevelMeter.Tag = "out1LevelMeter";
			// 
			// label65
			// 
			this.label65.AutoSize = true;
			this.label65.Location = new System.Drawing.Point(52, 193);
			this.label65.Name = "label65";
			this.label65.Size = new System.Drawing.Size(30, 14);
			this.label65.TabIndex = 1050;
			this.label65.Text = "-36 -";
			this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label66
			// 
			this.label66.AutoSize = true;
			this.label66.Location = new System.Drawing.Point(51, 124);
			this.label66.Name = "label66";
			this.label66.Size = new System.Drawing.Size(30, 14);
			this.label66.TabIndex = 1049;
			this.label66.Text = "-18 -";
			this.label66.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label67
			// 
			this.label67.AutoSize = true;
			this.label67.Location = new System.Drawing.Point(52, 216);
			this.label67.Name = "label67";
			this.label67.Size = new System.Drawing.Size(30, 14);
			this.label67.TabIndex = 1048;
			this.label67.Text = "-42 -";
			this.label67.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label68
			// 
			this.label68.AutoSize = true;
			this.label68.Location = new System.Drawing.Point(52, 170);
			this.label68.Name = "label68";
			this.label68.Size = new System.Drawing.Size(30, 14);
			this.label68.TabIndex = 1047;
			this.label68.Text = "-30 -";
			this.label68.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label69
			// 
			this.label69.AutoSize = true;
			this.label69.Location = new System.Drawing.Point(58, 77);
			this.label69.Name = "label69";
			this.label69.Size = new System.Drawing.Size(24, 14);
			this.label69.TabIndex = 1046;
			this.label69.Text = "-6 -";
			this.label69.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label70
			// 
			this.label70.AutoSize = true;
			this.label70.Location = new System.Drawing.Point(52, 100);
			this.label70.Name = "label70";
			this.label70.Size = new System.Drawing.Size(30, 14);
			this.label70.TabIndex = 1045;
			this.label70.Text = "-12 -";
			this.label70.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label71
			// 
			this.label71.AutoSize = true;
			this.label71.Location = new System.Drawing.Point(51, 147);
			this.label71.Name = "label71";
			this.label71.Size = new System.Drawing.Size(30, 14);
			this.label71.TabIndex = 1044;
			this.label71.Text = "-24 -";
			this.label71.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label72
			// 
			this.label72.AutoSize = true;
			this.label72.Location = new System.Drawing.Point(52, 240);
			this.label72.Name = "label72";
			this.label72.Size = new System.Drawing.Size(30, 14);
			this.label72.TabIndex = 1043;
			this.label72.Text = "-60 -";
			// 
			// label73
			// 
			this.label73.AutoSize = true;
			this.label73.Location = new System.Drawing.Point(62, 54);
			this.label73.Name = "label73";
			this.label73.Size = new System.Drawing.Size(20, 14);
			this.label73.TabIndex = 1042;
			this.label73.Text = "0 -";
			this.label73.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// out5VoltsField
			// 
			this.out5VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out5VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out5VoltsField.Name = "out5VoltsField";
			this.out5VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out5VoltsField.TabIndex = 0;
			this.out5VoltsField.TabStop = false;
			this.out5VoltsField.Tag = "out5Volts";
			this.out5VoltsField.Text = "0.0";
			this.out5VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label53
			// 
			this.label53.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label53.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label53.Location = new System.Drawing.Point(92, 266);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(14, 18);
			this.label53.TabIndex = 1041;
			this.label53.Text = "V";
			this.label53.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label22
			// 
			this.label22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label22.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label22.Location = new System.Drawing.Point(52, 10);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(31, 18);
			this.label22.TabIndex = 1039;
			this.label22.Text = "Fault";
			this.label22.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// trackBar4
			// 
			this.trackBar4.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.trackBar4.LargeChange = 250;
			this.trackBar4.Location = new System.Drawing.Point(6, 54);
			this.trackBar4.Maximum = 0;
			this.trackBar4.Minimum = -6050;
			this.trackBar4.Name = "trackBar4";
			this.trackBar4.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar4.Size = new System.Drawing.Size(45, 200);
			this.trackBar4.SmallChange = 50;
			this.trackBar4.TabIndex = 27;
			this.trackBar4.Tag = "out5Level";
			this.trackBar4.TickFrequency = 500;
			// 
			// Out5VLim
			// 
			this.Out5VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out5VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out5VLim.Location = new System.Drawing.Point(83, 33);
			this.Out5VLim.Name = "Out5VLim";
			this.Out5VLim.Size = new System.Drawing.Size(14, 12);
			this.Out5VLim.TabIndex = 0;
			this.Out5VLim.Tag = "out5VLim";
			// 
			// out5Polarity
			// 
			this.out5Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out5Polarity.Location = new System.Drawing.Point(27, 263);
			this.out5Polarity.Name = "out5Polarity";
			this.out5Polarity.Size = new System.Drawing.Size(20, 23);
			this.out5Polarity.TabIndex = 29;
			this.out5Polarity.Tag = "out5Polarity";
			this.out5Polarity.Text = "P";
			this.out5Polarity.UseVisualStyleBackColor = false;
			// 
			// out5Mute
			// 
			this.out5Mute.BackColor = System.Drawing.Color.LightGray;
			this.out5Mute.Location = new System.Drawing.Point(6, 263);
			this.out5Mute.Name = "out5Mute";
			this.out5Mute.Size = new System.Drawing.Size(20, 23);
			this.out5Mute.TabIndex = 28;
			this.out5Mute.Tag = "out5Mute";
			this.out5Mute.Text = "M";
			this.out5Mute.UseVisualStyleBackColor = false;
			// 
			// label20
			// 
			this.label20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label20.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label20.Location = new System.Drawing.Point(52, 28);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(29, 18);
			this.label20.TabIndex = 1030;
			this.label20.Text = "Limit";
			this.label20.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out5FaultIndicator
			// 
			this.Out5FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out5FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out5FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out5FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out5FaultIndicator.Name = "Out5FaultIndicator";
			this.Out5FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out5FaultIndicator.TabIndex = 0;
			this.Out5FaultIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Out5FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// textBox4
			// 
			this.textBox4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox4.Location = new System.Drawing.Point(6, 19);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(39, 20);
			this.textBox4.TabIndex = 26;
			this.textBox4.Tag = "out5Level";
			this.textBox4.Text = "0.0";
			this.textBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxOut6
			// 
			this.groupBoxOut6.Controls.Add(this.out6LevelMeter);
			this.groupBoxOut6.Controls.Add(this.label76);
			this.groupBoxOut6.Controls.Add(this.label77);
			this.groupBoxOut6.Controls.Add(this.label78);
			this.groupBoxOut6.Controls.Add(this.label79);
			this.groupBoxOut6.Controls.Add(this.label80);
			this.groupBoxOut6.Controls.Add(this.label81);
			this.groupBoxOut6.Controls.Add(this.label82);
			this.groupBoxOut6.Controls.Add(this.label83);
			this.groupBoxOut6.Controls.Add(this.label84);
			this.groupBoxOut6.Controls.Add(this.out6VoltsField);
			this.groupBoxOut6.Controls.Add(this.label54);
			this.groupBoxOut6.Controls.Add(this.label23);
			this.groupBoxOut6.Controls.Add(this.trackBar5);
			this.groupBoxOut6.Controls.Add(this.Out6VLim);
			this.groupBoxOut6.Controls.Add(this.out6Polarity);
			this.groupBoxOut6.Controls.Add(this.out6Mute);
			this.groupBoxOut6.Controls.Add(this.label27);
			this.groupBoxOut6.Controls.Add(this.Out6FaultIndicator);
			this.groupBoxOut6.Controls.Add(this.textBox5);
			this.groupBoxOut6.Location = new System.Drawing.Point(582, 55);
			this.groupBoxOut6.Name = "groupBoxOut6";
			this.groupBoxOut6.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut6.TabIndex = 6;
			this.groupBoxOut6.TabStop = false;
			this.groupBoxOut6.Text = "Output 6";
			// 
			// out6LevelMeter
			// 
			this.out6LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out6LevelMeter.BackgroundImage")));
			this.out6LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out6LevelMeter.IsSlave = false;
			this.out6LevelMeter.Level = -60D;
			this.out6LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out6LevelMeter.Name = "out6LevelMeter";
			this.out6LevelMeter.PeakHold = false;
			this.out6LevelMeter.PeakLevel = -60D;
			this.out6LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out6LevelMeter.TabIndex = 1051;
			this.out6LevelMeter.TabStop = false;
			this.out6LevelMeter.Tag = "out1LevelMeter";
			// 
			// label76
			// 
			this.label76.AutoSize = true;
			this.label76.Location = new System.Drawing.Point(51, 193);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(30, 14);
			this.label76.TabIndex = 1050;
			this.label76.Text = "-36 -";
			this.label76.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label77
			// 
			this.label77.AutoSize = true;
			this.label77.Location = new System.Drawing.Point(50, 124);
			this.label77.Name = "label77";
			this.label77.Size = new System.Drawing.Size(30, 14);
			this.label77.TabIndex = 1049;
			this.label77.Text = "-18 -";
			this.label77.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label78
			// 
			this.label78.AutoSize = true;
			this.label78.Location = new System.Drawing.Point(51, 216);
			this.label78.Name = "label78";
			this.label78.Size = new System.Drawing.Size(30, 14);
			this.label78.TabIndex = 1048;
			this.label78.Text = "-42 -";
			this.label78.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label79
			// 
			this.label79.AutoSize = true;
			this.label79.Location = new System.Drawing.Point(51, 170);
			this.label79.Name = "label79";
			this.label79.Size = new System.Drawing.Size(30, 14);
			this.label79.TabIndex = 1047;
			this.label79.Text = "-30 -";
			this.label79.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label80
			// 
			this.label80.AutoSize = true;
			this.label80.Location = new System.Drawing.Point(57, 77);
			this.label80.Name = "label80";
			this.label80.Size = new System.Drawing.Size(24, 14);
			this.label80.TabIndex = 1046;
			this.label80.Text = "-6 -";
			this.label80.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label81
			// 
			this.label81.AutoSize = true;
			this.label81.Location = new System.Drawing.Point(51, 100);
			this.label81.Name = "label81";
			this.label81.Size = new System.Drawing.Size(30, 14);
			this.label81.TabIndex = 1045;
			this.label81.Text = "-12 -";
			this.label81.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label82
			// 
			this.label82.AutoSize = true;
			this.label82.Location = new System.Drawing.Point(50, 147);
			this.label82.Name = "label82";
			this.label82.Size = new System.Drawing.Size(30, 14);
			this.label82.TabIndex = 1044;
			this.label82.Text = "-24 -";
			this.label82.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label83
			// 
			this.label83.AutoSize = true;
			this.label83.Location = new System.Drawing.Point(51, 240);
			this.label83.Name = "label83";
			this.label83.Size = new System.Drawing.Size(30, 14);
			this.label83.TabIndex = 1043;
			this.label83.Text = "-60 -";
			// 
			// label84
			// 
			this.label84.AutoSize = true;
			this.label84.Location = new System.Drawing.Point(61, 54);
			this.label84.Name = "label84";
			this.label84.Size = new System.Drawing.Size(20, 14);
			this.label84.TabIndex = 1042;
			this.label84.Text = "0 -";
			this.label84.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// out6VoltsField
			// 
			this.out6VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out6VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out6VoltsField.Name = "out6VoltsField";
			this.out6VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out6VoltsField.TabIndex = 0;
			this.out6VoltsField.TabStop = false;
			this.out6VoltsField.Tag = "out6Volts";
			this.out6VoltsField.Text = "0.0";
			this.out6VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label54
			// 
			this.label54.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label54.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label54.Location = new System.Drawing.Point(92, 266);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(14, 18);
			this.label54.TabIndex = 1041;
			this.label54.Text = "V";
			this.label54.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label23
			// 
			this.label23.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label23.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label23.Location = new System.Drawing.Point(52, 10);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(31, 18);
			this.label23.TabIndex = 1039;
			this.label23.Text = "Fault";
			this.label23.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// trackBar5
			// 
			this.trackBar5.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.trackBar5.LargeChange = 250;
			this.trackBar5.Location = new System.Drawing.Point(6, 54);
			this.trackBar5.Maximum = 0;
			this.trackBar5.Minimum = -6050;
			this.trackBar5.Name = "trackBar5";
			this.trackBar5.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar5.Size = new System.Drawing.Size(45, 200);
			this.trackBar5.SmallChange = 50;
			this.trackBar5.TabIndex = 31;
			this.trackBar5.Tag = "out6Level";
			this.trackBar5.TickFrequency = 500;
			// 
			// Out6VLim
			// 
			this.Out6VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out6VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out6VLim.Location = new System.Drawing.Point(83, 33);
			this.Out6VLim.Name = "Out6VLim";
			this.Out6VLim.Size = new System.Drawing.Size(14, 12);
			this.Out6VLim.TabIndex = 0;
			this.Out6VLim.Tag = "out6VLim";
			// 
			// out6Polarity
			// 
			this.out6Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out6Polarity.Location = new System.Drawing.Point(27, 263);
			this.out6Polarity.Name = "out6Polarity";
			this.out6Polarity.Size = new System.Drawing.Size(20, 23);
			this.out6Polarity.TabIndex = 33;
			this.out6Polarity.Tag = "out6Polarity";
			this.out6Polarity.Text = "P";
			this.out6Polarity.UseVisualStyleBackColor = false;
			// 
			// out6Mute
			// 
			this.out6Mute.BackColor = System.Drawing.Color.LightGray;
			this.out6Mute.Location = new System.Drawing.Point(6, 263);
			this.out6Mute.Name = "out6Mute";
			this.out6Mute.Size = new System.Drawing.Size(20, 23);
			this.out6Mute.TabIndex = 32;
			this.out6Mute.Tag = "out6Mute";
			this.out6Mute.Text = "M";
			this.out6Mute.UseVisualStyleBackColor = false;
			// 
			// label27
			// 
			this.label27.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label27.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label27.Location = new System.Drawing.Point(52, 28);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(29, 18);
			this.label27.TabIndex = 1030;
			this.label27.Text = "Limit";
			this.label27.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out6FaultIndicator
			// 
			this.Out6FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out6FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out6FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out6FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out6FaultIndicator.Name = "Out6FaultIndicator";
			this.Out6FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out6FaultIndicator.TabIndex = 0;
			this.Out6FaultIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Out6FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// textBox5
			// 
			this.textBox5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox5.Location = new System.Drawing.Point(6, 19);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(39, 20);
			this.textBox5.TabIndex = 30;
			this.textBox5.Tag = "out6Level";
			this.textBox5.Text = "0.0";
			this.textBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxOut7
			// 
			this.groupBoxOut7.Controls.Add(this.out7LevelMeter);
			this.groupBoxOut7.Controls.Add(this.label85);
			this.groupBoxOut7.Controls.Add(this.label86);
			this.groupBoxOut7.Controls.Add(this.label87);
			this.groupBoxOut7.Controls.Add(this.label88);
			this.groupBoxOut7.Controls.Add(this.label89);
			this.groupBoxOut7.Controls.Add(this.label90);
			this.groupBoxOut7.Controls.Add(this.label91);
			this.groupBoxOut7.Controls.Add(this.label92);
			this.groupBoxOut7.Controls.Add(this.label93);
			this.groupBoxOut7.Controls.Add(this.out7VoltsField);
			this.groupBoxOut7.Controls.Add(this.label55);
			this.groupBoxOut7.Controls.Add(this.label24);
			this.groupBoxOut7.Controls.Add(this.trackBar6);
			this.groupBoxOut7.Controls.Add(this.Out7VLim);
			this.groupBoxOut7.Controls.Add(this.out7Polarity);
			this.groupBoxOut7.Controls.Add(this.out7Mute);
			this.groupBoxOut7.Controls.Add(this.label34);
			this.groupBoxOut7.Controls.Add(this.Out7FaultIndicator);
			this.groupBoxOut7.Controls.Add(this.textBox6);
			this.groupBoxOut7.Location = new System.Drawing.Point(702, 55);
			this.groupBoxOut7.Name = "groupBoxOut7";
			this.groupBoxOut7.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut7.TabIndex = 7;
			this.groupBoxOut7.TabStop = false;
			this.groupBoxOut7.Text = "Output 7";
			// 
			// out7LevelMeter
			// 
			this.out7LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out7LevelMeter.BackgroundImage")));
			this.out7LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out7LevelMeter.IsSlave = false;
			this.out7LevelMeter.Level = -60D;
			this.out7LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out7LevelMeter.Name = "out7LevelMeter";
			this.out7LevelMeter.PeakHold = false;
			this.out7LevelMeter.PeakLevel = -60D;
			this.out7LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out7LevelMeter.TabIndex = 1051;
			this.out7LevelMeter.TabStop = false;
			this.out7LevelMeter.Tag = "out1LevelMeter";
			// 
			// label85
			// 
			this.label85.AutoSize = true;
			this.label85.Location = new System.Drawing.Point(50, 193);
			this.label85.Name = "label85";
			this.label85.Size = new System.Drawing.Size(30, 14);
			this.label85.TabIndex = 1050;
			this.label85.Text = "-36 -";
			this.label85.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label86
			// 
			this.label86.AutoSize = true;
			this.label86.Location = new System.Drawing.Point(49, 124);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(30, 14);
			this.label86.TabIndex = 1049;
			this.label86.Text = "-18 -";
			this.label86.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label87
			// 
			this.label87.AutoSize = true;
			this.label87.Location = new System.Drawing.Point(50, 216);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(30, 14);
			this.label87.TabIndex = 1048;
			this.label87.Text = "-42 -";
			this.label87.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label88
			// 
			this.label88.AutoSize = true;
			this.label88.Location = new System.Drawing.Point(50, 170);
			this.label88.Name = "label88";
			this.label88.Size = new System.Drawing.Size(30, 14);
			this.label88.TabIndex = 1047;
			this.label88.Text = "-30 -";
			this.label88.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label89
			// 
			this.label89.AutoSize = true;
			this.label89.Location = new System.Drawing.Point(56, 77);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(24, 14);
			this.label89.TabIndex = 1046;
			this.label89.Text = "-6 -";
			this.label89.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label90
			// 
			this.label90.AutoSize = true;
			this.label90.Location = new System.Drawing.Point(50, 100);
			this.label90.Name = "label90";
			this.label90.Size = new System.Drawing.Size(30, 14);
			this.label90.TabIndex = 1045;
			this.label90.Text = "-12 -";
			this.label90.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label91
			// 
			this.label91.AutoSize = true;
			this.label91.Location = new System.Drawing.Point(49, 147);
			this.label91.Name = "label91";
			this.label91.Size = new System.Drawing.Size(30, 14);
			this.label91.TabIndex = 1044;
			this.label91.Text = "-24 -";
			this.label91.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label92
			// 
			this.label92.AutoSize = true;
			this.label92.Location = new System.Drawing.Point(50, 240);
			this.label92.Name = "label92";
			this.label92.Size = new System.Drawing.Size(30, 14);
			this.label92.TabIndex = 1043;
			this.label92.Text = "-60 -";
			// 
			// label93
			// 
			this.label93.AutoSize = true;
			this.label93.Location = new System.Drawing.Point(60, 54);
			this.label93.Name = "label93";
			this.label93.Size = new System.Drawing.Size(20, 14);
			this.label93.TabIndex = 1042;
			this.label93.Text = "0 -";
			this.label93.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// out7VoltsField
			// 
			this.out7VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out7VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out7VoltsField.Name = "out7VoltsField";
			this.out7VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out7VoltsField.TabIndex = 0;
			this.out7VoltsField.TabStop = false;
			this.out7VoltsField.Tag = "out7Volts";
			this.out7VoltsField.Text = "0.0";
			this.out7VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label55
			// 
			this.label55.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label55.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label55.Location = new System.Drawing.Point(92, 266);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(14, 18);
			this.label55.TabIndex = 1041;
			this.label55.Text = "V";
			this.label55.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label24
			// 
			this.label24.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label24.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label24.Location = new System.Drawing.Point(52, 10);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(31, 18);
			this.label24.TabIndex = 1039;
			this.label24.Text = "Fault";
			this.label24.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// trackBar6
			// 
			this.trackBar6.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.trackBar6.LargeChange = 250;
			this.trackBar6.Location = new System.Drawing.Point(6, 54);
			this.trackBar6.Maximum = 0;
			this.trackBar6.Minimum = -6050;
			this.trackBar6.Name = "trackBar6";
			this.trackBar6.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar6.Size = new System.Drawing.Size(45, 200);
			this.trackBar6.SmallChange = 50;
			this.trackBar6.TabIndex = 35;
			this.trackBar6.Tag = "out7Level";
			this.trackBar6.TickFrequency = 500;
			// 
			// Out7VLim
			// 
			this.Out7VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out7VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out7VLim.Location = new System.Drawing.Point(83, 33);
			this.Out7VLim.Name = "Out7VLim";
			this.Out7VLim.Size = new System.Drawing.Size(14, 12);
			this.Out7VLim.TabIndex = 0;
			this.Out7VLim.Tag = "out7VLim";
			// 
			// out7Polarity
			// 
			this.out7Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out7Polarity.Location = new System.Drawing.Point(27, 263);
			this.out7Polarity.Name = "out7Polarity";
			this.out7Polarity.Size = new System.Drawing.Size(20, 23);
			this.out7Polarity.TabIndex = 37;
			this.out7Polarity.Tag = "out7Polarity";
			this.out7Polarity.Text = "P";
			this.out7Polarity.UseVisualStyleBackColor = false;
			// 
			// out7Mute
			// 
			this.out7Mute.BackColor = System.Drawing.Color.LightGray;
			this.out7Mute.Location = new System.Drawing.Point(6, 263);
			this.out7Mute.Name = "out7Mute";
			this.out7Mute.Size = new System.Drawing.Size(20, 23);
			this.out7Mute.TabIndex = 36;
			this.out7Mute.Tag = "out7Mute";
			this.out7Mute.Text = "M";
			this.out7Mute.UseVisualStyleBackColor = false;
			// 
			// label34
			// 
			this.label34.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label34.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label34.Location = new System.Drawing.Point(52, 28);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(29, 18);
			this.label34.TabIndex = 1030;
			this.label34.Text = "Limit";
			this.label34.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out7FaultIndicator
			// 
			this.Out7FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out7FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out7FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out7FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out7FaultIndicator.Name = "Out7FaultIndicator";
			this.Out7FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out7FaultIndicator.TabIndex = 0;
			this.Out7FaultIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Out7FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// textBox6
			// 
			this.textBox6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox6.Location = new System.Drawing.Point(6, 19);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(39, 20);
			this.textBox6.TabIndex = 34;
			this.textBox6.Tag = "out7Level";
			this.textBox6.Text = "0.0";
			this.textBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxOut8
			// 
			this.groupBoxOut8.Controls.Add(this.out8LevelMeter);
			this.groupBoxOut8.Controls.Add(this.label94);
			this.groupBoxOut8.Controls.Add(this.label95);
			this.groupBoxOut8.Controls.Add(this.label96);
			this.groupBoxOut8.Controls.Add(this.label97);
			this.groupBoxOut8.Controls.Add(this.label98);
			this.groupBoxOut8.Controls.Add(this.label99);
			this.groupBoxOut8.Controls.Add(this.label100);
			this.groupBoxOut8.Controls.Add(this.label101);
			this.groupBoxOut8.Controls.Add(this.label102);
			this.groupBoxOut8.Controls.Add(this.out8VoltsField);
			this.groupBoxOut8.Controls.Add(this.label56);
			this.groupBoxOut8.Controls.Add(this.label25);
			this.groupBoxOut8.Controls.Add(this.trackBar7);
			this.groupBoxOut8.Controls.Add(this.Out8VLim);
			this.groupBoxOut8.Controls.Add(this.out8Polarity);
			this.groupBoxOut8.Controls.Add(this.out8Mute);
			this.groupBoxOut8.Controls.Add(this.label41);
			this.groupBoxOut8.Controls.Add(this.Out8FaultIndicator);
			this.groupBoxOut8.Controls.Add(this.textBox7);
			this.groupBoxOut8.Location = new System.Drawing.Point(810, 55);
			this.groupBoxOut8.Name = "groupBoxOut8";
			this.groupBoxOut8.Size = new System.Drawing.Size(106, 298);
			this.groupBoxOut8.TabIndex = 8;
			this.groupBoxOut8.TabStop = false;
			this.groupBoxOut8.Text = "Output 8";
			// 
			// out8LevelMeter
			// 
			this.out8LevelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("out8LevelMeter.BackgroundImage")));
			this.out8LevelMeter.ColorPeak = System.Drawing.Color.Red;
			this.out8LevelMeter.IsSlave = false;
			this.out8LevelMeter.Level = -60D;
			this.out8LevelMeter.Location = new System.Drawing.Point(76, 64);
			this.out8LevelMeter.Name = "out8LevelMeter";
			this.out8LevelMeter.PeakHold = false;
			this.out8LevelMeter.PeakLevel = -60D;
			this.out8LevelMeter.Size = new System.Drawing.Size(12, 190);
			this.out8LevelMeter.TabIndex = 1051;
			this.out8LevelMeter.TabStop = false;
			this.out8LevelMeter.Tag = "out1LevelMeter";
			// 
			// label94
			// 
			this.label94.AutoSize = true;
			this.label94.Location = new System.Drawing.Point(50, 193);
			this.label94.Name = "label94";
			this.label94.Size = new System.Drawing.Size(30, 14);
			this.label94.TabIndex = 1050;
			this.label94.Text = "-36 -";
			this.label94.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label95
			// 
			this.label95.AutoSize = true;
			this.label95.Location = new System.Drawing.Point(49, 124);
			this.label95.Name = "label95";
			this.label95.Size = new System.Drawing.Size(30, 14);
			this.label95.TabIndex = 1049;
			this.label95.Text = "-18 -";
			this.label95.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label96
			// 
			this.label96.AutoSize = true;
			this.label96.Location = new System.Drawing.Point(50, 216);
			this.label96.Name = "label96";
			this.label96.Size = new System.Drawing.Size(30, 14);
			this.label96.TabIndex = 1048;
			this.label96.Text = "-42 -";
			this.label96.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label97
			// 
			this.label97.AutoSize = true;
			this.label97.Location = new System.Drawing.Point(50, 170);
			this.label97.Name = "label97";
			this.label97.Size = new System.Drawing.Size(30, 14);
			this.label97.TabIndex = 1047;
			this.label97.Text = "-30 -";
			this.label97.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label98
			// 
			this.label98.AutoSize = true;
			this.label98.Location = new System.Drawing.Point(56, 77);
			this.label98.Name = "label98";
			this.label98.Size = new System.Drawing.Size(24, 14);
			this.label98.TabIndex = 1046;
			this.label98.Text = "-6 -";
			this.label98.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label99
			// 
			this.label99.AutoSize = true;
			this.label99.Location = new System.Drawing.Point(50, 100);
			this.label99.Name = "label99";
			this.label99.Size = new System.Drawing.Size(30, 14);
			this.label99.TabIndex = 1045;
			this.label99.Text = "-12 -";
			this.label99.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label100
			// 
			this.label100.AutoSize = true;
			this.label100.Location = new System.Drawing.Point(49, 147);
			this.label100.Name = "label100";
			this.label100.Size = new System.Drawing.Size(30, 14);
			this.label100.TabIndex = 1044;
			this.label100.Text = "-24 -";
			this.label100.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label101
			// 
			this.label101.AutoSize = true;
			this.label101.Location = new System.Drawing.Point(50, 240);
			this.label101.Name = "label101";
			this.label101.Size = new System.Drawing.Size(30, 14);
			this.label101.TabIndex = 1043;
			this.label101.Text = "-60 -";
			// 
			// label102
			// 
			this.label102.AutoSize = true;
			this.label102.Location = new System.Drawing.Point(60, 54);
			this.label102.Name = "label102";
			this.label102.Size = new System.Drawing.Size(20, 14);
			this.label102.TabIndex = 1042;
			this.label102.Text = "0 -";
			this.label102.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// out8VoltsField
			// 
			this.out8VoltsField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.out8VoltsField.Location = new System.Drawing.Point(52, 266);
			this.out8VoltsField.Name = "out8VoltsField";
			this.out8VoltsField.Size = new System.Drawing.Size(39, 20);
			this.out8VoltsField.TabIndex = 0;
			this.out8VoltsField.TabStop = false;
			this.out8VoltsField.Tag = "out8Volts";
			this.out8VoltsField.Text = "0.0";
			this.out8VoltsField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label56
			// 
			this.label56.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label56.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label56.Location = new System.Drawing.Point(92, 266);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(14, 18);
			this.label56.TabIndex = 1041;
			this.label56.Text = "V";
			this.label56.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label25
			// 
			this.label25.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label25.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label25.Location = new System.Drawing.Point(52, 10);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(31, 18);
			this.label25.TabIndex = 1039;
			this.label25.Text = "Fault";
			this.label25.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// trackBar7
			// 
			this.trackBar7.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.trackBar7.LargeChange = 250;
			this.trackBar7.Location = new System.Drawing.Point(6, 54);
			this.trackBar7.Maximum = 0;
			this.trackBar7.Minimum = -6050;
			this.trackBar7.Name = "trackBar7";
			this.trackBar7.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar7.Size = new System.Drawing.Size(45, 200);
			this.trackBar7.SmallChange = 50;
			this.trackBar7.TabIndex = 39;
			this.trackBar7.Tag = "out8Level";
			this.trackBar7.TickFrequency = 500;
			// 
			// Out8VLim
			// 
			this.Out8VLim.BackColor = System.Drawing.Color.LightGray;
			this.Out8VLim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out8VLim.Location = new System.Drawing.Point(81, 33);
			this.Out8VLim.Name = "Out8VLim";
			this.Out8VLim.Size = new System.Drawing.Size(14, 12);
			this.Out8VLim.TabIndex = 0;
			this.Out8VLim.Tag = "out8VLim";
			// 
			// out8Polarity
			// 
			this.out8Polarity.BackColor = System.Drawing.Color.LightGray;
			this.out8Polarity.Location = new System.Drawing.Point(27, 263);
			this.out8Polarity.Name = "out8Polarity";
			this.out8Polarity.Size = new System.Drawing.Size(20, 23);
			this.out8Polarity.TabIndex = 41;
			this.out8Polarity.Tag = "out8Polarity";
			this.out8Polarity.Text = "P";
			this.out8Polarity.UseVisualStyleBackColor = false;
			// 
			// out8Mute
			// 
			this.out8Mute.BackColor = System.Drawing.Color.LightGray;
			this.out8Mute.Location = new System.Drawing.Point(6, 263);
			this.out8Mute.Name = "out8Mute";
			this.out8Mute.Size = new System.Drawing.Size(20, 23);
			this.out8Mute.TabIndex = 40;
			this.out8Mute.Tag = "out8Mute";
			this.out8Mute.Text = "M";
			this.out8Mute.UseVisualStyleBackColor = false;
			// 
			// label41
			// 
			this.label41.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label41.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label41.Location = new System.Drawing.Point(52, 28);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(29, 18);
			this.label41.TabIndex = 1030;
			this.label41.Text = "Limit";
			this.label41.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Out8FaultIndicator
			// 
			this.Out8FaultIndicator.BackColor = System.Drawing.Color.LightGray;
			this.Out8FaultIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Out8FaultIndicator.ForeColor = System.Drawing.Color.Black;
			this.Out8FaultIndicator.Location = new System.Drawing.Point(83, 14);
			this.Out8FaultIndicator.Name = "Out8FaultIndicator";
			this.Out8FaultIndicator.Size = new System.Drawing.Size(14, 12);
			this.Out8FaultIndicator.TabIndex = 0;
			this.Out8FaultIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Out8FaultIndicator.Click += new System.EventHandler(this.FaultIndicator_Click);
			// 
			// textBox7
			// 
			this.textBox7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox7.Location = new System.Drawing.Point(6, 19);
			this.textBox7.Name = "textBox7";
			this.textBox7.Size = new System.Drawing.Size(39, 20);
			this.textBox7.TabIndex = 38;
			this.textBox7.Tag = "out8Level";
			this.textBox7.Text = "0.0";
			this.textBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label28
			// 
			this.label28.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label28.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label28.Location = new System.Drawing.Point(58, 3);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(127, 18);
			this.label28.TabIndex = 1040;
			this.label28.Text = "Mono  V-Bridge  I-Share";
			this.label28.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label31
			// 
			this.label31.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label31.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label31.Location = new System.Drawing.Point(215, 3);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(41, 18);
			this.label31.TabIndex = 1043;
			this.label31.Text = "Quad";
			this.label31.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label29
			// 
			this.label29.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label29.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label29.Location = new System.Drawing.Point(290, 3);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(127, 18);
			this.label29.TabIndex = 1044;
			this.label29.Text = "Mono  V-Bridge  I-Share";
			this.label29.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label30
			// 
			this.label30.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label30.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label30.Location = new System.Drawing.Point(754, 3);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(127, 18);
			this.label30.TabIndex = 1047;
			this.label30.Text = "Mono  V-Bridge  I-Share";
			this.label30.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label32
			// 
			this.label32.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label32.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label32.Location = new System.Drawing.Point(680, 3);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(35, 18);
			this.label32.TabIndex = 1046;
			this.label32.Text = "Quad";
			this.label32.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label35
			// 
			this.label35.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label35.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.label35.Location = new System.Drawing.Point(522, 3);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(127, 18);
			this.label35.TabIndex = 1045;
			this.label35.Text = "Mono  V-Bridge  I-Share";
			this.label35.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Mode12Mono
			// 
			this.Mode12Mono.BackColor = System.Drawing.Color.LightGray;
			this.Mode12Mono.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode12Mono.ForeColor = System.Drawing.Color.Black;
			this.Mode12Mono.Location = new System.Drawing.Point(75, 31);
			this.Mode12Mono.Name = "Mode12Mono";
			this.Mode12Mono.Size = new System.Drawing.Size(14, 12);
			this.Mode12Mono.TabIndex = 0;
			// 
			// Mode12Brg
			// 
			this.Mode12Brg.BackColor = System.Drawing.Color.LightGray;
			this.Mode12Brg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode12Brg.ForeColor = System.Drawing.Color.Black;
			this.Mode12Brg.Location = new System.Drawing.Point(111, 31);
			this.Mode12Brg.Name = "Mode12Brg";
			this.Mode12Brg.Size = new System.Drawing.Size(14, 12);
			this.Mode12Brg.TabIndex = 0;
			// 
			// Mode12Shr
			// 
			this.Mode12Shr.BackColor = System.Drawing.Color.LightGray;
			this.Mode12Shr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode12Shr.ForeColor = System.Drawing.Color.Black;
			this.Mode12Shr.Location = new System.Drawing.Point(147, 31);
			this.Mode12Shr.Name = "Mode12Shr";
			this.Mode12Shr.Size = new System.Drawing.Size(14, 12);
			this.Mode12Shr.TabIndex = 0;
			// 
			// Mode1234Quad
			// 
			this.Mode1234Quad.BackColor = System.Drawing.Color.LightGray;
			this.Mode1234Quad.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode1234Quad.ForeColor = System.Drawing.Color.Black;
			this.Mode1234Quad.Location = new System.Drawing.Point(224, 31);
			this.Mode1234Quad.Name = "Mode1234Quad";
			this.Mode1234Quad.Size = new System.Drawing.Size(14, 12);
			this.Mode1234Quad.TabIndex = 0;
			// 
			// Mode34Shr
			// 
			this.Mode34Shr.BackColor = System.Drawing.Color.LightGray;
			this.Mode34Shr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode34Shr.ForeColor = System.Drawing.Color.Black;
			this.Mode34Shr.Location = new System.Drawing.Point(375, 31);
			this.Mode34Shr.Name = "Mode34Shr";
			this.Mode34Shr.Size = new System.Drawing.Size(14, 12);
			this.Mode34Shr.TabIndex = 0;
			// 
			// Mode34Brg
			// 
			this.Mode34Brg.BackColor = System.Drawing.Color.LightGray;
			this.Mode34Brg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode34Brg.ForeColor = System.Drawing.Color.Black;
			this.Mode34Brg.Location = new System.Drawing.Point(339, 31);
			this.Mode34Brg.Name = "Mode34Brg";
			this.Mode34Brg.Size = new System.Drawing.Size(14, 12);
			this.Mode34Brg.TabIndex = 0;
			// 
			// Mode34Mono
			// 
			this.Mode34Mono.BackColor = System.Drawing.Color.LightGray;
			this.Mode34Mono.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode34Mono.ForeColor = System.Drawing.Color.Black;
			this.Mode34Mono.Location = new System.Drawing.Point(303, 31);
			this.Mode34Mono.Name = "Mode34Mono";
			this.Mode34Mono.Size = new System.Drawing.Size(14, 12);
			this.Mode34Mono.TabIndex = 0;
			// 
			// Mode56Shr
			// 
			this.Mode56Shr.BackColor = System.Drawing.Color.LightGray;
			this.Mode56Shr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode56Shr.ForeColor = System.Drawing.Color.Black;
			this.Mode56Shr.Location = new System.Drawing.Point(611, 31);
			this.Mode56Shr.Name = "Mode56Shr";
			this.Mode56Shr.Size = new System.Drawing.Size(14, 12);
			this.Mode56Shr.TabIndex = 0;
			// 
			// Mode56Brg
			// 
			this.Mode56Brg.BackColor = System.Drawing.Color.LightGray;
			this.Mode56Brg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode56Brg.ForeColor = System.Drawing.Color.Black;
			this.Mode56Brg.Location = new System.Drawing.Point(575, 31);
			this.Mode56Brg.Name = "Mode56Brg";
			this.Mode56Brg.Size = new System.Drawing.Size(14, 12);
			this.Mode56Brg.TabIndex = 0;
			// 
			// Mode56Mono
			// 
			this.Mode56Mono.BackColor = System.Drawing.Color.LightGray;
			this.Mode56Mono.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode56Mono.ForeColor = System.Drawing.Color.Black;
			this.Mode56Mono.Location = new System.Drawing.Point(539, 31);
			this.Mode56Mono.Name = "Mode56Mono";
			this.Mode56Mono.Size = new System.Drawing.Size(14, 12);
			this.Mode56Mono.TabIndex = 0;
			// 
			// Mode78Shr
			// 
			this.Mode78Shr.BackColor = System.Drawing.Color.LightGray;
			this.Mode78Shr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode78Shr.ForeColor = System.Drawing.Color.Black;
			this.Mode78Shr.Location = new System.Drawing.Point(839, 31);
			this.Mode78Shr.Name = "Mode78Shr";
			this.Mode78Shr.Size = new System.Drawing.Size(14, 12);
			this.Mode78Shr.TabIndex = 0;
			// 
			// Mode78Brg
			// 
			this.Mode78Brg.BackColor = System.Drawing.Color.LightGray;
			this.Mode78Brg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode78Brg.ForeColor = System.Drawing.Color.Black;
			this.Mode78Brg.Location = new System.Drawing.Point(803, 31);
			this.Mode78Brg.Name = "Mode78Brg";
			this.Mode78Brg.Size = new System.Drawing.Size(14, 12);
			this.Mode78Brg.TabIndex = 0;
			// 
			// Mode78Mono
			// 
			this.Mode78Mono.BackColor = System.Drawing.Color.LightGray;
			this.Mode78Mono.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode78Mono.ForeColor = System.Drawing.Color.Black;
			this.Mode78Mono.Location = new System.Drawing.Point(767, 31);
			this.Mode78Mono.Name = "Mode78Mono";
			this.Mode78Mono.Size = new System.Drawing.Size(14, 12);
			this.Mode78Mono.TabIndex = 0;
			// 
			// Mode5678Quad
			// 
			this.Mode5678Quad.BackColor = System.Drawing.Color.LightGray;
			this.Mode5678Quad.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Mode5678Quad.ForeColor = System.Drawing.Color.Black;
			this.Mode5678Quad.Location = new System.Drawing.Point(689, 31);
			this.Mode5678Quad.Name = "Mode5678Quad";
			this.Mode5678Quad.Size = new System.Drawing.Size(14, 12);
			this.Mode5678Quad.TabIndex = 0;
			// 
			// GonzoOutputForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(925, 407);
			this.Name = "GonzoOutputForm";
			this.Text = "GonzoOutputForm";
			this.panelHeader.ResumeLayout(false);
			this.panelBody.ResumeLayout(false);
			this.groupBoxOut1.ResumeLayout(false);
			this.groupBoxOut1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.out1Level)).EndInit();
			this.groupBoxOut2.ResumeLayout(false);
			this.groupBoxOut2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.out2Level)).EndInit();
			this.groupBoxOut3.ResumeLayout(false);
			this.groupBoxOut3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
			this.groupBoxOut4.ResumeLayout(false);
			this.groupBoxOut4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar3)).EndInit();
			this.groupBoxOut5.ResumeLayout(false);
			this.groupBoxOut5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar4)).EndInit();
			this.groupBoxOut6.ResumeLayout(false);
			this.groupBoxOut6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar5)).EndInit();
			this.groupBoxOut7.ResumeLayout(false);
			this.groupBoxOut7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar6)).EndInit();
			this.groupBoxOut8.ResumeLayout(false);
			this.groupBoxOut8.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar7)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

        /// <summary>
        /// Update the Panel's Label to reflect the device type (e.g. XMA or XLA)
        /// </summary>
        public void updatePanelLabel()
        {
            // The title is the node's device-type string followed by a fixed suffix, so it changes
            // only when this method is called again.
            labelTitle.Text = (OwnerNode as Norvivex.Creator.Nodes.Gonzo).GetDeviceTypeString() + " Output Control Panel";
        }

		/// <summary>
		/// Refills the alarm menu each time it opens, so it always shows exactly the two alarm
		/// actions, whichever control was right-clicked.
		/// </summary>
		private void contextMenuOpening(object sender, CancelEventArgs e)
		{
			Control source = alarmContextMenuStrip.SourceControl;

			object obj = alarmContextMenuStrip.OwnerItem;

			// Without this Clear, every opening would add two more copies of the items.
			alarmContextMenuStrip.Items.Clear();

			// This item text is also the key that contextMenuItemClicked compares against, so the
			// two must be changed together.
			alarmContextMenuStrip.Items.Add("View Alarm Log...");
			alarmContextMenuStrip.Items.Add("Clear Alarms");
		}

		/// <summary>
		/// Sends the clicked menu item to the node by comparing its text. Any text other than the
		/// two known labels does nothing.
		/// </summary>
		private void contextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			Control source = alarmContextMenuStrip.SourceControl;

			object obj = alarmContextMenuStrip.OwnerItem;

			// A click with no item is ignored, so reading Text below cannot fail on null.
			if (e.ClickedItem == null)
				return;

			string item = e.ClickedItem.Text;

			if (item == "View Alarm Log...")
			{
				// Does the same as clicking any fault light (see FaultIndicator_Click).
				this.Node.ShowAlarmLogForm();
			}
			else if(item == "Clear Alarms")
			{
				// Clears the alarms on the node itself. The fault lights change only when the
				// node's fault properties change.
				this.Node.ClearAlarms(true, true);
			}
		}



        /// <summary>
        /// Sets the colors on Configuration Mode buttons according to the selected configuration type
        /// </summary>
        /// <param name="ocType"> The configuration type selected </param>
        /// <param name="i"> The output pair ID number to which the configuration applies </param>
        public void SetConfig(NetworkNode.OutputConfigType ocType, int i)
        {
            // Only the first channel of each pair (1, 3, 5, 7) is handled; 2, 4, 6, 8 and any
            // other value fall to default and change nothing. A config type not named in a pair's
            // inner switch also changes nothing, so earlier colors stay.
            int cfg = i;
            switch (cfg)
            {
                // Pair 1 also controls the 1-4 Quad light, turning it off for the plain modes. For
                // example, Bridged_Parallel_70V here lights Mode12Shr, Mode34Shr and Mode1234Quad
                // and grays the Mono and Bridge lights of both pairs.
                case 1:
                    switch (ocType)
                    {
                        case NetworkNode.OutputConfigType.Independent:
                            Mode12Mono.BackColor = ocModeColor;
                            Mode12Brg.BackColor = offColor;
                            Mode12Shr.BackColor = offColor;
                            Mode1234Quad.BackColor = offColor;
                            break;
                        case NetworkNode.OutputConfigType.Parallel:
                            Mode12Mono.BackColor = offColor;
                            Mode12Brg.BackColor = offColor;
                            Mode12Shr.BackColor = ocModeColor;
                            Mode1234Quad.BackColor = offColor;
                            break;
                        case NetworkNode.OutputConfigType.Bridged:
                        // The 70V and 100V bridged variants show the same Bridge light as plain
                        // Bridged.
                        case NetworkNode.OutputConfigType.Bridged_70V:
                        case NetworkNode.OutputConfigType.Bridged_100V:
                            Mode12Mono.BackColor = offColor;
                            Mode12Brg.BackColor = ocModeColor;
                            Mode12Shr.BackColor = offColor;
                            Mode1234Quad.BackColor = offColor;
                            break;
                        // This choice also sets the 3-4 pair lights, so a later SetConfig call for
                        // pair 3 can overwrite them.
                        case NetworkNode.OutputConfigType.Bridged_Parallel:
                        case NetworkNode.OutputConfigType.Bridged_Parallel_70V:
                        case NetworkNode.OutputConfigType.Bridged_Parallel_100V:
                            Mode12Mono.BackColor = offColor;
                            Mode12Brg.BackColor = offColor;
                            Mode12Shr.BackColor = ocModeColor;
                            Mode34Mono.BackColor = offColor;
                            Mode34Brg.BackColor = offColor;
                            Mode34Shr.BackColor = ocModeColor;
                            Mode1234Quad.BackColor = ocModeColor;
                            break;
                    }
                    break;

                // Pairs 3 and 7 never touch the Quad lights, and a Bridged_Parallel type sent for
                // them changes nothing.
                case 3:
                    switch (ocType)
                    {
                        case NetworkNode.OutputConfigType.Independent:
                            Mode34Mono.BackColor = ocModeColor;
                            Mode34Brg.BackColor = offColor;
                            Mode34Shr.BackColor = offColor;
                            break;
                        case NetworkNode.OutputConfigType.Parallel:
                            Mode34Mono.BackColor = offColor;
                            Mode34Brg.BackColor = offColor;
                            Mode34Shr.BackColor = ocModeColor;
                            break;
                        case NetworkNode.OutputConfigType.Bridged:
                        case NetworkNode.OutputConfigType.Bridged_70V:
                        case NetworkNode.OutputConfigType.Bridged_100V:
                            Mode34Mono.BackColor = offColor;
                            Mode34Brg.BackColor = ocModeColor;
                            Mode34Shr.BackColor = offColor;
                            break;
                    }
                    break;

                // Same as pair 1, but for the 5-6 and 7-8 lights and the 5-8 Quad light.
                case 5:
                    switch (ocType)
                    {
                        case NetworkNode.OutputConfigType.Independent:
                            Mode56Mono.BackColor = ocModeColor;
                            Mode56Brg.BackColor = offColor;
                            Mode56Shr.BackColor = offColor;
                            Mode5678Quad.BackColor = offColor;
                            break;
                        case NetworkNode.OutputConfigType.Parallel:
                            Mode56Mono.BackColor = offColor;
                            Mode56Brg.BackColor = offColor;
                            Mode56Shr.BackColor = ocModeColor;
                            Mode5678Quad.BackColor = offColor;
                            break;
                        case NetworkNode.OutputConfigType.Bridged:
                        case NetworkNode.OutputConfigType.Bridged_70V:
                        case NetworkNode.OutputConfigType.Bridged_100V:
                            Mode56Mono.BackColor = offColor;
                            Mode56Brg.BackColor = ocModeColor;
                            Mode56Shr.BackColor = offColor;
                            Mode5678Quad.BackColor = offColor;
                            break;
                        case NetworkNode.OutputConfigType.Bridged_Parallel:
                        case NetworkNode.OutputConfigType.Bridged_Parallel_70V:
                        case NetworkNode.OutputConfigType.Bridged_Parallel_100V:
                            Mode56Mono.BackColor = offColor;
                            Mode56Brg.BackColor = offColor;
                            Mode56Shr.BackColor = ocModeColor;
                            Mode78Mono.BackColor = offColor;
                            Mode78Brg.BackColor = offColor;
                            Mode78Shr.BackColor = ocModeColor;
                            Mode5678Quad.BackColor = ocModeColor;
                            break;
                    }
                    break;

                case 7:
                    switch (ocType)
                    {
                        case NetworkNode.OutputConfigType.Independent:
                            Mode78Mono.BackColor = ocModeColor;
                            Mode78Brg.BackColor = offColor;
                            Mode78Shr.BackColor = offColor;
                            break;
                        case NetworkNode.OutputConfigType.Parallel:
                            Mode78Mono.BackColor = offColor;
                            Mode78Brg.BackColor = offColor;
                            Mode78Shr.BackColor = ocModeColor;
                            break;
                        case NetworkNode.OutputConfigType.Bridged:
                        case NetworkNode.OutputConfigType.Bridged_70V:
                        case NetworkNode.OutputConfigType.Bridged_100V:
                            Mode78Mono.BackColor = offColor;
                            Mode78Brg.BackColor = ocModeColor;
                            Mode78Shr.BackColor = offColor;
                            break;
                    }
                    break;

                case 2:
                case 4:
                case 6:
                case 8:
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the visibility/master-slave status of an output channel
        /// </summary>
        /// <param name="val">true to set channel as a master channel, false to set as a slave</param>
        /// <param name="channel">the channel to which the status applies</param>
        public void SetChannelVisibility(bool val, int channel)
        {
            // channel counts from 1, so c must lie inside the meter array: 0-3 on four-channel
            // types, 0-7 on eight-channel types.
            int c = channel - 1;
            this.meter[c].Enabled = val;
            // isSlave is what makes UpdateLevelValues and UpdateVoltageValues skip this channel.
            this.isSlave[c] = !val;
            if (!val)
            {
                // -100 lies below the -60 bottom mark of the printed scale, so a slave meter shows
                // nothing.
                this.meter[c].Level = -100;
                this.meter[c].IsSlave = true;
                this.faultIndicator[c].BackColor = this.offColor;
                this.limitIndicator[c].BackColor = this.offColor;
                // The fault and limit lights go gray here but are not restored when the channel
                // becomes a master again. They get their colors back only from the next fault or
                // limit update.
                this.volts[c].BackColor = this.offColor;
                this.volts[c].ForeColor = this.offTextColor;
            }
            else
            {
                // Making a channel a master restores only the voltage box colors and the meter's
                // IsSlave flag.
                this.volts[c].BackColor = System.Drawing.Color.White;
                this.volts[c].ForeColor = System.Drawing.Color.Black;
                this.meter[c].IsSlave = false;
            }
        }

        /// <summary>
        /// Refreshes channel meter levels and capped-at-zero levels (peak levels) based on new values from the DSP
        /// </summary>
        /// <param name="LevelValues">Array which holds the new level values for each of the channels, where the first value
        /// corresponds to channel 1, the second value corresponds to channel 2, etc.
        /// </param>
        public void UpdateLevelValues(float[] LevelValues)
        {
            // LevelValues must hold at least meter.Length entries, in channel order. Slave
            // channels are skipped, so their meters stay at whatever SetChannelVisibility set.
            for (int i = 0; i < this.meter.Length; i++)
            {
                if (!this.isSlave[i])
                {
                    double a = this.meter[i].PeakLevel;
                    // The held peak falls 0.05 per call while it is above both -59.70 and the new
                    // level. For example, a peak of -10 with a level of -20 becomes -10.05, and
                    // reaches -20 after 200 calls. Once it is at or below -59.70 it stops moving
                    // here.
                    if (a > -59.70 && a > LevelValues[i])
                    {
                        this.meter[i].PeakLevel -= .05;
                        // 1/2 .1 dB
                    }

                    // The float level is widened to double and compared exactly. When it is
                    // unchanged, Refresh still redraws the meter so that a peak lowered above can
                    // show.
                    if (this.meter[i].Level == LevelValues[i])
                        this.meter[i].Refresh();
                    else
                        this.meter[i].Level = LevelValues[i];
                }
            }
        }

        /// <summary>
        /// Updates the channel volts fields with new values from the DSP
        /// </summary>
        /// <param name="VoltageValues">Array which holds the new voltage values for each of the channels, where the first value
        /// corresponds to channel 1, the second value corresponds to channel 2, etc.
        /// </param>
        public void UpdateVoltageValues(float[] VoltageValues)
        {
            // VoltageValues must hold at least volts.Length entries. Slave channels are skipped
            // and keep their current text.
            for (int i = 0; i < this.volts.Length; i++)
            {
                if (!this.isSlave[i])
                {
                    // The value is shown with one decimal place, so 12.345 shows as "12.3" and
                    // -0.04 as "-0.0".
                    this.volts[i].Text = VoltageValues[i].ToString("0.0");
                }
            }
        }

        /// <summary>
        /// Clears Fault indicators on the GUI
        /// </summary>
        public void ClearAlarmIndicators()
        {
            // Only grays the fault lights. It does not change the node's fault properties, so the
            // next fault update can light them again.
            for (int i = 0; i < this.faultIndicator.Length; i++)
            {
                this.faultIndicator[i].BackColor = this.offColor;
            }
        }

        /// <summary>
        /// Resets level meters to -100dB, clears output voltages and blanks the limit indicators
        /// </summary>
        public void GoOffline()
        {
            // Every meter is pushed below the scale and every voltage box is blanked, whatever the
            // channel's slave state.
            for (int i = 0; i < this.meter.Length; i++)
            {
                this.meter[i].Level = -100;
                // Only meters already in peak-hold mode get this off-then-on toggle, and PeakHold
                // ends up true either way.
                if (this.meter[i].PeakHold)
                {
                    this.meter[i].PeakHold = false;
                    this.meter[i].PeakHold = true;
                }
            }
            for (int i = 0; i < this.volts.Length; i++)
            {
                this.volts[i].Text = "";
            }

            // The limit lights are grayed. The fault lights, mute buttons and polarity buttons
            // keep their colors.
            this.BlankOutIOIndicators();
        }

        /// <summary>
        /// Going online the mute and polarity buttons and the fault lights show the node's values
        /// again; the limit lights stay blank until the device reports them.
        /// </summary>
        public void GoOnline()
        {
            // faultIndicator is null when InitTypeControls returned early, and then there is
            // nothing to update.
            if (this.faultIndicator == null)
                return;
            // The channel count follows the fault light array, so this is 4 or 8. TryGetProperty
            // skips any missing property, where InitTypeControls would require it to exist.
            for (int c = 1; c <= this.faultIndicator.Length; c++)
            {
                CreatorProperty l;
                if (OwnerNode.TryGetProperty("out" + c + "Mute", out l))
                    this.UpdateMuteButton(c, (bool)l.GetValue());
                if (OwnerNode.TryGetProperty("out" + c + "Polarity", out l))
                    this.UpdatePolarityButton(c, (bool)l.GetValue());
            }
            // Recolors every fault light from both the fault property and the advanced alarm
            // flags, so this must come after the loop.
            this.UpdateFaultFormAdvancedAlarm();
        }

        /// <summary>
        /// A PowerShare-X lights a channel's fault light for its fault state or for an advanced
        /// alarm of the channel (Gonzo.AdvancedAlarmState, by channel).
        /// </summary>
        public void UpdateFaultFormAdvancedAlarm()
        {
            // Does nothing if the owner is not a Gonzo or the arrays were never built.
            Nodes.Gonzo gonzo = this.OwnerNode as Nodes.Gonzo;
            if (gonzo == null || this.faultIndicator == null)
                return;
            // A null AdvancedAlarmState acts as an empty array, so only the fault properties
            // count.
            bool[] advanced = gonzo.AdvancedAlarmState ?? new bool[0];
            for (int c = 1; c <= this.faultIndicator.Length; c++)
            {
                CreatorProperty l;
                // A missing FaultState property counts as no fault, and any value other than
                // NoAlarm counts as a fault.
                bool fault = OwnerNode.TryGetProperty("out" + c + "FaultState", out l)
                    && (NetworkNode.FaultStateType)l.GetValue() != NetworkNode.FaultStateType.NoAlarm;
                // For example, with advanced = {false, true}, channel 2 goes red even if its
                // property is NoAlarm, and channel 3 and above are judged by the property alone
                // because the array is shorter.
                if (c <= advanced.Length && advanced[c - 1])
                    fault = true;
                this.faultIndicator[c - 1].BackColor = fault ? this.faultOnColor : this.offColor;
            }
        }

        /// <summary>
        /// Initializes the output panel type based on the op-combo type selected
        /// </summary>
        protected void InitTypeControls()
        {
            // If the owner is not a Gonzo, this returns with every per-channel array still null.
            Nodes.Gonzo ownerNode = this.OwnerNode as Nodes.Gonzo;
            if (ownerNode == null)
                return;

            IONode[] o = null;
            o = (OwnerNode as NetworkNode).GetOutputNodes();
            // outNodesCount is limited to NumChannels and sets how many channels get their buttons
            // and fault lights seeded below.
            int outNodesCount = o.Length;
            if (outNodesCount > ownerNode.NumChannels)
                outNodesCount = ownerNode.NumChannels;

            // Eight-channel types use every strip, and each box title is an output label trimmed
            // to the box width minus 16 pixels. This branch reads o[0] to o[7], so the node must
            // report at least eight output nodes.
            if (Nodes.Gonzo.IsEightChannelDeviceType(ownerNode.DeviceType))
            {
                this.meter = new style.net.lib.CompositeLevelMeter[8];
                this.meter[0] = this.out1LevelMeter;
                this.meter[1] = this.out2LevelMeter;
                this.meter[2] = this.out3LevelMeter;
                this.meter[3] = this.out4LevelMeter;
                this.meter[4] = this.out5LevelMeter;
                this.meter[5] = this.out6LevelMeter;
                this.meter[6] = this.out7LevelMeter;
                this.meter[7] = this.out8LevelMeter;

                this.volts = new System.Windows.Forms.TextBox[8];
                this.volts[0] = this.out1VoltsField;
                this.volts[1] = this.out2VoltsField;
                this.volts[2] = this.out3VoltsField;
                this.volts[3] = this.out4VoltsField;
                this.volts[4] = this.out5VoltsField;
                this.volts[5] = this.out6VoltsField;
                this.volts[6] = this.out7VoltsField;
                this.volts[7] = this.out8VoltsField;

                this.faultIndicator = new System.Windows.Forms.Control[8];
                this.faultIndicator[0] = this.Out1FaultIndicator;
                this.faultIndicator[1] = this.Out2FaultIndicator;
                this.faultIndicator[2] = this.Out3FaultIndicator;
                this.faultIndicator[3] = this.Out4FaultIndicator;
                this.faultIndicator[4] = this.Out5FaultIndicator;
                this.faultIndicator[5] = this.Out6FaultIndicator;
                this.faultIndicator[6] = this.Out7FaultIndicator;
                this.faultIndicator[7] = this.Out8FaultIndicator;

                this.limitIndicator = new System.Windows.Forms.Control[8];
                this.limitIndicator[0] = this.Out1VLim;
                this.limitIndicator[1] = this.Out2VLim;
                this.limitIndicator[2] = this.Out3VLim;
                this.limitIndicator[3] = this.Out4VLim;
                this.limitIndicator[4] = this.Out5VLim;
                this.limitIndicator[5] = this.Out6VLim;
                this.limitIndicator[6] = this.Out7VLim;
                this.limitIndicator[7] = this.Out8VLim;

                this.polarityButton = new System.Windows.Forms.Control[8];
                this.polarityButton[0] = this.out1Polarity;
                this.polarityButton[1] = this.out2Polarity;
                this.polarityButton[2] = this.out3Polarity;
                this.polarityButton[3] = this.out4Polarity;
                this.polarityButton[4] = this.out5Polarity;
                this.polarityButton[5] = this.out6Polarity;
                this.polarityButton[6] = this.out7Polarity;
                this.polarityButton[7] = this.out8Polarity;

                this.muteButton = new System.Windows.Forms.Control[8];
                this.muteButton[0] = this.out1Mute;
                this.muteButton[1] = this.out2Mute;
                this.muteButton[2] = this.out3Mute;
                this.muteButton[3] = this.out4Mute;
                this.muteButton[4] = this.out5Mute;
                this.muteButton[5] = this.out6Mute;
                this.muteButton[6] = this.out7Mute;
                this.muteButton[7] = this.out8Mute;

                const int trimSize = 16;
                groupBoxOut1.Text = IDEForm.Instance.TrimLabelToPixels(o[0].LabelString, groupBoxOut1.Width - trimSize, groupBoxOut1.Font);
                groupBoxOut2.Text = IDEForm.Instance.TrimLabelToPixels(o[1].LabelString, groupBoxOut2.Width - trimSize, groupBoxOut2.Font);
                groupBoxOut3.Text = IDEForm.Instance.TrimLabelToPixels(o[2].LabelString, groupBoxOut3.Width - trimSize, groupBoxOut3.Font);
                groupBoxOut4.Text = IDEForm.Instance.TrimLabelToPixels(o[3].LabelString, groupBoxOut4.Width - trimSize, groupBoxOut4.Font);
                groupBoxOut5.Text = IDEForm.Instance.TrimLabelToPixels(o[4].LabelString, groupBoxOut5.Width - trimSize, groupBoxOut5.Font);
                groupBoxOut6.Text = IDEForm.Instance.TrimLabelToPixels(o[5].LabelString, groupBoxOut6.Width - trimSize, groupBoxOut6.Font);
                groupBoxOut7.Text = IDEForm.Instance.TrimLabelToPixels(o[6].LabelString, groupBoxOut7.Width - trimSize, groupBoxOut7.Font);
                groupBoxOut8.Text = IDEForm.Instance.TrimLabelToPixels(o[7].LabelString, groupBoxOut8.Width - trimSize, groupBoxOut8.Font);
            }
            else if (Nodes.Gonzo.IsFourChannelDeviceType(ownerNode.DeviceType))
            {
                this.meter = new style.net.lib.CompositeLevelMeter[4];
                this.meter[0] = this.out1LevelMeter;
                this.meter[1] = this.out2LevelMeter;
                this.meter[2] = this.out3LevelMeter;
                this.meter[3] = this.out4LevelMeter;

                this.volts = new System.Windows.Forms.TextBox[4];
                this.volts[0] = this.out1VoltsField;
                this.volts[1] = this.out2VoltsField;
                this.volts[2] = this.out3VoltsField;
                this.volts[3] = this.out4VoltsField;

                this.faultIndicator = new System.Windows.Forms.Control[4];
                this.faultIndicator[0] = this.Out1FaultIndicator;
                this.faultIndicator[1] = this.Out2FaultIndicator;
                this.faultIndicator[2] = this.Out3FaultIndicator;
                this.faultIndicator[3] = this.Out4FaultIndicator;

                this.limitIndicator = new System.Windows.Forms.Control[4];
                this.limitIndicator[0] = this.Out1VLim;
                this.limitIndicator[1] = this.Out2VLim;
                this.limitIndicator[2] = this.Out3VLim;
                this.limitIndicator[3] = this.Out4VLim;

                this.polarityButton = new System.Windows.Forms.Control[4];
                this.polarityButton[0] = this.out1Polarity;
                this.polarityButton[1] = this.out2Polarity;
                this.polarityButton[2] = this.out3Polarity;
                this.polarityButton[3] = this.out4Polarity;

                this.muteButton = new System.Windows.Forms.Control[4];
                this.muteButton[0] = this.out1Mute;
                this.muteButton[1] = this.out2Mute;
                this.muteButton[2] = this.out3Mute;
                this.muteButton[3] = this.out4Mute;

                this.groupBoxOut1.Text = o[0].LabelString;
                this.groupBoxOut2.Text = o[1].LabelString;
                this.groupBoxOut3.Text = o[2].LabelString;
                this.groupBoxOut4.Text = o[3].LabelString;
                this.groupBoxOut5.Visible = false;
                this.groupBoxOut6.Visible = false;
                this.groupBoxOut7.Visible = false;
                this.groupBoxOut8.Visible = false;
                this.Mode56Mono.Visible = false;
                this.Mode56Brg.Visible = false;
                this.Mode56Shr.Visible = false;
                this.Mode78Mono.Visible = false;
                this.Mode78Brg.Visible = false;
                this.Mode78Shr.Visible = false;
                this.Mode5678Quad.Visible = false;
                // Strips 3-4 and their mode lights move about 10 pixels right, the Quad label and
                // light move 6 to 8 pixels, and the form narrows to 472 to fit four strips.
                this.Mode34Mono.Location = new System.Drawing.Point(313, 31);
                this.Mode34Brg.Location = new System.Drawing.Point(349, 31);
                this.Mode34Shr.Location = new System.Drawing.Point(385, 31);
                this.groupBoxOut3.Location = new System.Drawing.Point(249, 55);
                this.groupBoxOut4.Location = new System.Drawing.Point(357, 55);
                this.label31.Location = new System.Drawing.Point(223, 3);
                this.Mode1234Quad.Location = new System.Drawing.Point(230, 31);
                this.label29.Location = new System.Drawing.Point(296, 3);
                this.Width = 472;
            }

            // Copies each channel's mute, polarity and fault state from the node onto the buttons
            // and lights. GetProperty is used without a check, so each property must exist and
            // hold a bool or a FaultStateType.
            for (int c = 1; c <= outNodesCount; c++)
            {
                string ch = c.ToString();
                CreatorProperty l = OwnerNode.GetProperty("out" + ch + "Mute");
                bool value = (bool)l.GetValue();
                this.UpdateMuteButton(c, value);
                l = OwnerNode.GetProperty("out" + ch + "Polarity");
                value = (bool)l.GetValue();
                this.UpdatePolarityButton(c, value);
                l = OwnerNode.GetProperty("out" + ch + "FaultState");
                NetworkNode.FaultStateType fsValue = (NetworkNode.FaultStateType)l.GetValue();
                this.UpdateFaultStateField(c, fsValue);
            }

            // Limit lights start gray until SetLimitIndicators reports limiting.
            this.BlankOutIOIndicators();
        }

        /// <summary>
        /// Update the GUI refelecting new limitter redux values
        /// </summary>
        /// <param name="redux">New limitter redux values to reflect</param>
        public void SetLimitIndicators(float[] redux)
        {
            // An array longer than 8 is ignored and leaves every light unchanged. A shorter array
            // updates only the first redux.Length channels, and it must not be longer than
            // limitIndicator, which has 4 entries on four-channel types.
            int len = redux.Length;
            if (len > 8)
                return;

            for (int i = 0; i < redux.Length; i++)
            {
                // Any nonzero value, positive or negative, lights the channel yellow, and exactly
                // 0 turns it gray.
                if (redux[i] != 0)
                {
                    this.limitIndicator[i].BackColor = limitOnColor;
                }
                else
                {
                    this.limitIndicator[i].BackColor = offColor;
                }
            }
         }

        /// <summary>
        /// Clears limitter redux indicators on the GUI
        /// </summary>
        private void BlankOutIOIndicators()
        {
            // Only the limit lights are grayed here, not the fault lights.
            for (int i = 0; i < this.limitIndicator.Length; i++)
            {
                this.limitIndicator[i].BackColor = this.offColor;
            }
        }

		/// <summary>
		/// Handle GUI control value changes by setting new property values based
		/// on the control that was changed.
		/// OnControlValueChanged is called when DSP property values change.  We need to update
		/// our GUI reflect the new values.
		/// </summary>
		/// <param name="sender">The control that changed</param>
		/// <param name="args">event args</param>
		protected override void OnControlValueChanged(object sender, System.EventArgs args)
		{
            // The base handler runs first. After that, only controls whose Tag is a string are
            // handled.
            base.OnControlValueChanged(sender, args);

            Control c = sender as Control;
			if (c == null)
				return;

			string tag = c.Tag as string;
			if (tag == null)
				return;

            //
            // Handle Mute
            //
            string tagEdited = tag;
            // For a mute tag built as "out", a channel number and the PROP_MUTE text, removing
            // that text and then "out" leaves just the number; for example "out3" plus the suffix
            // becomes "3". int.Parse throws if anything else is left over.
            if (tag.Contains(Output.PROP_MUTE))
            {
                tagEdited = tagEdited.Replace(Output.PROP_MUTE, "");
                tagEdited = tagEdited.Replace("out", "");
                // The button color comes from the node's property value read back after the
                // change, not from the control itself.
                bool value = (bool)Node.GetProperty(tag).GetValue();
                this.UpdateMuteButton(int.Parse(tagEdited), value);
            }


            //
            // Polarity toggle buttons
            //
            if (tag.Contains(Output.PROP_POLARITY))
            {
                // Works like the mute branch, but for polarity tags. It uses the same tagEdited
                // variable.
                tagEdited = tagEdited.Replace(Output.PROP_POLARITY, "");
                tagEdited = tagEdited.Replace("out", "");
                bool value = (bool)Node.GetProperty(tag).GetValue();
                this.UpdatePolarityButton(int.Parse(tagEdited), value);
            }
        }

        /// <summary>
        /// Handle GUI control value changes by setting new property values based
        /// on the control that was changed.
        /// OnPropertyChanged is called when a property value in the GUI itself changes.  We need to update the actual node
        /// properties to reflect this new value.
        /// </summary>
        /// <param name="sender">The control that changed</param>
        /// <param name="args">event args</param>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
            // Recolors buttons and lights from the new value carried in the event, without reading
            // the property again.
            base.OnPropertyChanged(sender, args);
			if (args == null || args.Property == null)
				return;

			string tag = args.Property.Name;


            //
            // Mute buttons
            //
            string prop = tag;
            // For example, "out7Mute" becomes "7". The mute-all property reduces to "All" and is
            // skipped because it has no button of its own.
            if (tag.Contains("Mute"))
            {
                prop = prop.Replace("Mute", "");
                prop = prop.Replace("out", "");
                bool value = (bool)args.NewValue;
                if (prop != "All")
                {
                    this.UpdateMuteButton(int.Parse(prop), value);
                }
            }


            //
            // Polarity buttons
            //
            if (tag.Contains("Polarity"))
            {
                // "out2Polarity" becomes "2". No "All" check is made here, so the name must end in
                // a channel number.
                prop = prop.Replace("Polarity", "");
                prop = prop.Replace("out", "");
                bool value = (bool)args.NewValue;
                this.UpdatePolarityButton(int.Parse(prop), value);
            }


            //
            // Fault State
            //
            if (tag.Contains("FaultState"))
            {
                // "out7FaultState" becomes "7". The light then follows only this fault state,
                // until UpdateFaultFormAdvancedAlarm next adds the advanced alarms back in.
                prop = prop.Replace("FaultState", "");
                prop = prop.Replace("out", "");
                NetworkNode.FaultStateType value = (NetworkNode.FaultStateType)args.NewValue;
                this.UpdateFaultStateField(int.Parse(prop), value);
            }
        }

		/// <summary>
		/// Refreshes the mute button color (on|off)
		/// </summary>
		/// <param name="channelIndex">
		/// Index of the channel to which the refreshed mute button values apply
		/// </param>
		/// <param name="muteValue">
		/// True if the mute status is on
		/// </param>
        private void UpdateMuteButton(int channelIndex, bool muteValue)
        {
            // channelIndex counts from 1. Muted is crimson, unmuted is light gray.
            Color backcolor = this.offColor;
            if (muteValue)
                backcolor = this.muteOnColor;
            muteButton[channelIndex - 1].BackColor = backcolor;
        }


        /// <summary>
        /// Refreshes the polarity value button (pos|neg) for a channel
        /// </summary>
        /// <param name="channelIndex">
        /// Index of the channel to which the refresh is applied
        /// </param>
        /// <param name="polarityValue">
        /// True if the polarity is inverted
        /// </param>
        private void UpdatePolarityButton(int channelIndex, bool polarityValue)
        {
            // Normal polarity shows white text on green, and inverted shows black text on crimson,
            // so the button is never gray once it has been set.
            Color backcolor;
            Color textcolor;
            if (!polarityValue)
            {
                backcolor = this.polarityOffColor;
                textcolor = this.polarityOffTextColor;
            }
            else
            {
                backcolor = this.polarityOnColor;
                textcolor = this.polarityOnTextColor;
            }
            this.polarityButton[channelIndex - 1].BackColor = backcolor;
            this.polarityButton[channelIndex - 1].ForeColor = textcolor;
        }

        /// <summary>
        /// Refreshes the fault status indicator (normal|fault) for a channel
        /// </summary>
        /// <param name="channelIndex">
        /// Index of the channel to which the refresh applies
        /// </param>
        /// <param name="faultStateValue">
        /// The channel's fault state; anything other than NonFault lights the indicator
        /// </param>
        private void UpdateFaultStateField(int channelIndex, NetworkNode.FaultStateType faultStateValue)
        {
            // channelIndex counts from 1. Advanced alarms are not checked here.
            Color backcolor = this.offColor;
            // Any state other than NoAlarm lights the indicator red.
            if (faultStateValue != NetworkNode.FaultStateType.NoAlarm)
                backcolor = this.faultOnColor;
            faultIndicator[channelIndex - 1].BackColor = backcolor;
        }

        /// <summary>
        /// A convenience that returns the OwnerNode as a gonzo node
        /// </summary>
        public Nodes.Gonzo Node
        {
            // Returns null when the owner is not a Gonzo, and callers such as the menu handlers
            // use it without checking.
            get { return this.OwnerNode as Nodes.Gonzo; }
        }

        /// <summary>
        /// Updates the 'title' of the Gonzo panel on the GUI
        /// </summary>
        protected override void UpdateTitleText()
        {
            // Let this be a no-op, since we set this once in the constructor.
        }

        /// <summary>
        /// Wired to the Click of all eight fault lights, so any of them opens the node's alarm log.
        /// </summary>
        private void FaultIndicator_Click(object sender, EventArgs e)
        {
            this.Node.ShowAlarmLogForm();
        }

        /// <summary>
        /// Turns peak hold on only for meters in the array, so on four-channel types meters 5-8
        /// keep the designer default of off. It must run after InitTypeControls has filled meter.
        /// </summary>
        private void SetPeakHold() 
        {
            for (int i = 0; i < this.meter.Length; i++)
            {
                this.meter[i].PeakHold = true;
            }
        }
    }
}
