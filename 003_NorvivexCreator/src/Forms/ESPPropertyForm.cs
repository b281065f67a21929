/*
 * Edits one ESP node's settings in a fixed dialog: the node constructor copies the node's indexer
 * values (name, IP address, build version, TECHNIC flags, DSP type, GPIO slots and eight audio
 * card slots) into the controls, and each change handler writes straight back to the node through
 * the same string keys, so there is no separate apply step. Because the handlers are wired in
 * InitializeComponent before setProperties runs, filling the controls also fires them and can
 * write to the node. Audio slots follow a pairing rule: a 4x4 card chosen in slot N also fills
 * slot N+1, whose combo box shows index 1 and is disabled while the node stores NOCARD for it.
 * Card types are snapshotted on open and compared on closing, and the node's slot and IO card
 * update methods run only if one differs. In online mode every control except labels is disabled.
 */
namespace Norvivex.Creator.Forms
{
	using System;
	using System.Windows.Forms;
	using System.Resources;
	using System.Drawing;
	using GoControl = Northwoods.Go.GoControl;
	using GoObject = Northwoods.Go.GoObject;
	using GoView = Northwoods.Go.GoView;
	using Norvivex.Creator.Nodes;
	using Norvivex.Creator.General;
	using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;
	using GPIOCardType = Norvivex.Creator.Nodes.NetworkNode.GPIOCardType;

	/// <summary>
	/// Common properties
	/// </summary>
	public class ESPPropertyForm : Norvivex.Creator.Forms.BasePositionCenter
	{
		#region Windows Form Designer generated code

		internal System.Windows.Forms.GroupBox GroupBox1;
		/// <summary>
		/// Holds only the last octet, from 0 to 255; IPAddressabel beside it shows the first three
		/// octets with their trailing dot, and the two are joined to form the stored address.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown IPAddressNumericUpDown;
		internal System.Windows.Forms.Label FirmWareVersionLabel;
		internal System.Windows.Forms.Label Label5;
		internal System.Windows.Forms.TextBox ESPNameTextBox;
		internal System.Windows.Forms.Label Label4;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.GroupBox GroupBox5;
		internal System.Windows.Forms.GroupBox GroupBox4;
		internal System.Windows.Forms.GroupBox GroupBox2;
		internal System.Windows.Forms.GroupBox GroupBox6;
		internal System.Windows.Forms.Label Label11;
		internal System.Windows.Forms.Label Label12;
		internal System.Windows.Forms.Label Label13;
		internal System.Windows.Forms.Label Label14;
		/// <summary>
		/// ComboBox1 to ComboBox8 pick the card for audio slots 1 to 8, each with the same six
		/// entries in the same order.
		/// </summary>
		internal System.Windows.Forms.ComboBox ComboBox1;
		internal System.Windows.Forms.ComboBox ComboBox2;
		internal System.Windows.Forms.ComboBox ComboBox3;
		internal System.Windows.Forms.ComboBox ComboBox4;
		internal System.Windows.Forms.Label Label10;
		internal System.Windows.Forms.Label Label9;
		internal System.Windows.Forms.Label Label8;
		internal System.Windows.Forms.Label Label7;
		internal System.Windows.Forms.ComboBox ComboBox8;
		internal System.Windows.Forms.ComboBox ComboBox7;
		internal System.Windows.Forms.ComboBox ComboBox6;
		internal System.Windows.Forms.ComboBox ComboBox5;
		/// <summary>
		/// TechnicIDCheckBox1 to 15 mirror the node's TECHNIC1 to TECHNIC15 flags; the designer
		/// disables them and wires no handlers, so they only display.
		/// </summary>
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox8;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox7;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox6;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox5;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox3;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox2;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox1;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox4;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox11;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox10;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox9;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox12;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox13;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox14;
		internal System.Windows.Forms.CheckBox TechnicIDCheckBox15;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.Label IPAddressabel;
		internal System.Windows.Forms.RadioButton DSPTypeRadioButton2;
		internal System.Windows.Forms.RadioButton DSPTypeRadioButton1;
		internal System.Windows.Forms.CheckBox GPIOCheckBox2;
		internal System.Windows.Forms.CheckBox GPIOCheckBox1;
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Necessary to be able to design this form.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(ESPPropertyForm));
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.IPAddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.IPAddressabel = new System.Windows.Forms.Label();
			this.FirmWareVersionLabel = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.ESPNameTextBox = new System.Windows.Forms.TextBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.GroupBox5 = new System.Windows.Forms.GroupBox();
			this.GPIOCheckBox2 = new System.Windows.Forms.CheckBox();
			this.GPIOCheckBox1 = new System.Windows.Forms.CheckBox();
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.DSPTypeRadioButton2 = new System.Windows.Forms.RadioButton();
			this.DSPTypeRadioButton1 = new System.Windows.Forms.RadioButton();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TechnicIDCheckBox8 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox7 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox6 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox5 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox3 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox2 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox1 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox4 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox11 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox10 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox9 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox12 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox13 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox14 = new System.Windows.Forms.CheckBox();
			this.TechnicIDCheckBox15 = new System.Windows.Forms.CheckBox();
			this.GroupBox6 = new System.Windows.Forms.GroupBox();
			this.ComboBox8 = new System.Windows.Forms.ComboBox();
			this.ComboBox7 = new System.Windows.Forms.ComboBox();
			this.ComboBox6 = new System.Windows.Forms.ComboBox();
			this.ComboBox5 = new System.Windows.Forms.ComboBox();
			this.Label11 = new System.Windows.Forms.Label();
			this.Label12 = new System.Windows.Forms.Label();
			this.Label13 = new System.Windows.Forms.Label();
			this.Label14 = new System.Windows.Forms.Label();
			this.ComboBox4 = new System.Windows.Forms.ComboBox();
			this.ComboBox3 = new System.Windows.Forms.ComboBox();
			this.ComboBox2 = new System.Windows.Forms.ComboBox();
			this.ComboBox1 = new System.Windows.Forms.ComboBox();
			this.Label10 = new System.Windows.Forms.Label();
			this.Label9 = new System.Windows.Forms.Label();
			this.Label8 = new System.Windows.Forms.Label();
			this.Label7 = new System.Windows.Forms.Label();
			this.GroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.IPAddressNumericUpDown)).BeginInit();
			this.GroupBox5.SuspendLayout();
			this.GroupBox4.SuspendLayout();
			this.GroupBox2.SuspendLayout();
			this.GroupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBox1
			// 
			this.GroupBox1.Controls.Add(this.IPAddressNumericUpDown);
			this.GroupBox1.Controls.Add(this.IPAddressabel);
			this.GroupBox1.Controls.Add(this.FirmWareVersionLabel);
			this.GroupBox1.Controls.Add(this.Label5);
			this.GroupBox1.Controls.Add(this.ESPNameTextBox);
			this.GroupBox1.Controls.Add(this.Label4);
			this.GroupBox1.Controls.Add(this.Label3);
			this.GroupBox1.Location = new System.Drawing.Point(8, 8);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(248, 96);
			this.GroupBox1.TabIndex = 0;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "Common";
			// 
			// IPAddressNumericUpDown
			// 
			this.IPAddressNumericUpDown.Location = new System.Drawing.Point(192, 48);
			this.IPAddressNumericUpDown.Maximum = new System.Decimal(new int[] {
																				   255,
																				   0,
																				   0,
																				   0});
			this.IPAddressNumericUpDown.Name = "IPAddressNumericUpDown";
			this.IPAddressNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.IPAddressNumericUpDown.TabIndex = 1;
			this.IPAddressNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IPAddressNumericUpDown_KeyUp);
			this.IPAddressNumericUpDown.ValueChanged += new System.EventHandler(this.IPAddressNumericUpDown_ValueChanged);
			// 
			// IPAddressabel
			// 
			this.IPAddressabel.Location = new System.Drawing.Point(128, 50);
			this.IPAddressabel.Name = "IPAddressabel";
			this.IPAddressabel.Size = new System.Drawing.Size(60, 16);
			this.IPAddressabel.TabIndex = 9;
			// 
			// FirmWareVersionLabel
			// 
			this.FirmWareVersionLabel.Location = new System.Drawing.Point(128, 72);
			this.FirmWareVersionLabel.Name = "FirmWareVersionLabel";
			this.FirmWareVersionLabel.Size = new System.Drawing.Size(104, 16);
			this.FirmWareVersionLabel.TabIndex = 8;
			this.FirmWareVersionLabel.Text = "Unknown";
			// 
			// Label5
			// 
			this.Label5.Location = new System.Drawing.Point(16, 72);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(96, 16);
			this.Label5.TabIndex = 7;
			this.Label5.Text = "Firmware Version";
			// 
			// ESPNameTextBox
			// 
			this.ESPNameTextBox.Location = new System.Drawing.Point(128, 24);
			this.ESPNameTextBox.Name = "ESPNameTextBox";
			this.ESPNameTextBox.Size = new System.Drawing.Size(104, 20);
			this.ESPNameTextBox.TabIndex = 0;
			this.ESPNameTextBox.Text = "";
			this.ESPNameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESPNameTextBox_KeyDown);
			this.ESPNameTextBox.Leave += new System.EventHandler(this.ESPNameTextBox_Leave);
			this.ESPNameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ESPNameTextBox_KeyUp);
			// 
			// Label4
			// 
			this.Label4.Location = new System.Drawing.Point(16, 24);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(88, 16);
			this.Label4.TabIndex = 5;
			this.Label4.Text = "Name : ";
			// 
			// Label3
			// 
			this.Label3.Location = new System.Drawing.Point(16, 48);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(88, 16);
			this.Label3.TabIndex = 3;
			this.Label3.Text = "IP Address : ";
			// 
			// GroupBox5
			// 
			this.GroupBox5.Controls.Add(this.GPIOCheckBox2);
			this.GroupBox5.Controls.Add(this.GPIOCheckBox1);
			this.GroupBox5.Location = new System.Drawing.Point(176, 240);
			this.GroupBox5.Name = "GroupBox5";
			this.GroupBox5.Size = new System.Drawing.Size(152, 40);
			this.GroupBox5.TabIndex = 2;
			this.GroupBox5.TabStop = false;
			this.GroupBox5.Text = "GPIO Usage";
			// 
			// GPIOCheckBox2
			// 
			this.GPIOCheckBox2.Location = new System.Drawing.Point(72, 16);
			this.GPIOCheckBox2.Name = "GPIOCheckBox2";
			this.GPIOCheckBox2.Size = new System.Drawing.Size(64, 16);
			this.GPIOCheckBox2.TabIndex = 1;
			this.GPIOCheckBox2.Text = "SLOT2";
			this.GPIOCheckBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GPIOCheckBox2_KeyUp);
			this.GPIOCheckBox2.CheckedChanged += new System.EventHandler(this.GPIOCheckBox2_CheckedChanged);
			// 
			// GPIOCheckBox1
			// 
			this.GPIOCheckBox1.Location = new System.Drawing.Point(8, 16);
			this.GPIOCheckBox1.Name = "GPIOCheckBox1";
			this.GPIOCheckBox1.Size = new System.Drawing.Size(64, 16);
			this.GPIOCheckBox1.TabIndex = 0;
			this.GPIOCheckBox1.Text = "SLOT1";
			this.GPIOCheckBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GPIOCheckBox1_KeyUp);
			this.GPIOCheckBox1.CheckedChanged += new System.EventHandler(this.GPIOCheckBox1_CheckedChanged);
			// 
			// GroupBox4
			// 
			this.GroupBox4.Controls.Add(this.DSPTypeRadioButton2);
			this.GroupBox4.Controls.Add(this.DSPTypeRadioButton1);
			this.GroupBox4.Location = new System.Drawing.Point(8, 240);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(152, 40);
			this.GroupBox4.TabIndex = 1;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "DSP Type";
			// 
			// DSPTypeRadioButton2
			// 
			this.DSPTypeRadioButton2.Location = new System.Drawing.Point(72, 16);
			this.DSPTypeRadioButton2.Name = "DSPTypeRadioButton2";
			this.DSPTypeRadioButton2.Size = new System.Drawing.Size(64, 16);
			this.DSPTypeRadioButton2.TabIndex = 1;
			this.DSPTypeRadioButton2.Text = "DSPx4";
			this.DSPTypeRadioButton2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DSPTypeRadioButton2_KeyUp);
			this.DSPTypeRadioButton2.CheckedChanged += new System.EventHandler(this.DSPTypeRadioButton2_CheckedChanged);
			// 
			// DSPTypeRadioButton1
			// 
			this.DSPTypeRadioButton1.Location = new System.Drawing.Point(8, 16);
			this.DSPTypeRadioButton1.Name = "DSPTypeRadioButton1";
			this.DSPTypeRadioButton1.Size = new System.Drawing.Size(64, 16);
			this.DSPTypeRadioButton1.TabIndex = 0;
			this.DSPTypeRadioButton1.Text = "DSPx1";
			this.DSPTypeRadioButton1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DSPTypeRadioButton1_KeyUp);
			this.DSPTypeRadioButton1.CheckedChanged += new System.EventHandler(this.DSPTypeRadioButton1_CheckedChanged);
			// 
			// GroupBox2
			// 
			this.GroupBox2.Controls.Add(this.label1);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox8);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox7);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox6);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox5);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox3);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox2);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox1);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox4);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox11);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox10);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox9);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox12);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox13);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox14);
			this.GroupBox2.Controls.Add(this.TechnicIDCheckBox15);
			this.GroupBox2.Location = new System.Drawing.Point(8, 112);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(248, 120);
			this.GroupBox2.TabIndex = 5;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "CC-16 Connection";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 16;
			this.label1.Text = "0:ESP";
			// 
			// TechnicIDCheckBox8
			// 
			this.TechnicIDCheckBox8.Enabled = false;
			this.TechnicIDCheckBox8.Location = new System.Drawing.Point(24, 72);
			this.TechnicIDCheckBox8.Name = "TechnicIDCheckBox8";
			this.TechnicIDCheckBox8.Size = new System.Drawing.Size(40, 16);
			this.TechnicIDCheckBox8.TabIndex = 15;
			this.TechnicIDCheckBox8.Text = "8";
			// 
			// TechnicIDCheckBox7
			// 
			this.TechnicIDCheckBox7.Enabled = false;
			this.TechnicIDCheckBox7.Location = new System.Drawing.Point(176, 48);
			this.TechnicIDCheckBox7.Name = "TechnicIDCheckBox7";
			this.TechnicIDCheckBox7.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox7.TabIndex = 7;
			this.TechnicIDCheckBox7.Text = "7";
			// 
			// TechnicIDCheckBox6
			// 
			this.TechnicIDCheckBox6.Enabled = false;
			this.TechnicIDCheckBox6.Location = new System.Drawing.Point(128, 48);
			this.TechnicIDCheckBox6.Name = "TechnicIDCheckBox6";
			this.TechnicIDCheckBox6.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox6.TabIndex = 6;
			this.TechnicIDCheckBox6.Text = "6";
			// 
			// TechnicIDCheckBox5
			// 
			this.TechnicIDCheckBox5.Enabled = false;
			this.TechnicIDCheckBox5.Location = new System.Drawing.Point(80, 48);
			this.TechnicIDCheckBox5.Name = "TechnicIDCheckBox5";
			this.TechnicIDCheckBox5.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox5.TabIndex = 5;
			this.TechnicIDCheckBox5.Text = "5";
			// 
			// TechnicIDCheckBox3
			// 
			this.TechnicIDCheckBox3.Enabled = false;
			this.TechnicIDCheckBox3.Location = new System.Drawing.Point(176, 24);
			this.TechnicIDCheckBox3.Name = "TechnicIDCheckBox3";
			this.TechnicIDCheckBox3.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox3.TabIndex = 3;
			this.TechnicIDCheckBox3.Text = "3";
			// 
			// TechnicIDCheckBox2
			// 
			this.TechnicIDCheckBox2.Enabled = false;
			this.TechnicIDCheckBox2.Location = new System.Drawing.Point(128, 24);
			this.TechnicIDCheckBox2.Name = "TechnicIDCheckBox2";
			this.TechnicIDCheckBox2.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox2.TabIndex = 2;
			this.TechnicIDCheckBox2.Text = "2";
			// 
			// TechnicIDCheckBox1
			// 
			this.TechnicIDCheckBox1.Enabled = false;
			this.TechnicIDCheckBox1.Location = new System.Drawing.Point(80, 24);
			this.TechnicIDCheckBox1.Name = "TechnicIDCheckBox1";
			this.TechnicIDCheckBox1.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox1.TabIndex = 1;
			this.TechnicIDCheckBox1.Text = "1";
			// 
			// TechnicIDCheckBox4
			// 
			this.TechnicIDCheckBox4.Enabled = false;
			this.TechnicIDCheckBox4.Location = new System.Drawing.Point(24, 48);
			this.TechnicIDCheckBox4.Name = "TechnicIDCheckBox4";
			this.TechnicIDCheckBox4.Size = new System.Drawing.Size(40, 16);
			this.TechnicIDCheckBox4.TabIndex = 4;
			this.TechnicIDCheckBox4.Text = "4";
			// 
			// TechnicIDCheckBox11
			// 
			this.TechnicIDCheckBox11.Enabled = false;
			this.TechnicIDCheckBox11.Location = new System.Drawing.Point(176, 72);
			this.TechnicIDCheckBox11.Name = "TechnicIDCheckBox11";
			this.TechnicIDCheckBox11.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox11.TabIndex = 12;
			this.TechnicIDCheckBox11.Text = "11";
			// 
			// TechnicIDCheckBox10
			// 
			this.TechnicIDCheckBox10.Enabled = false;
			this.TechnicIDCheckBox10.Location = new System.Drawing.Point(128, 72);
			this.TechnicIDCheckBox10.Name = "TechnicIDCheckBox10";
			this.TechnicIDCheckBox10.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox10.TabIndex = 13;
			this.TechnicIDCheckBox10.Text = "10";
			// 
			// TechnicIDCheckBox9
			// 
			this.TechnicIDCheckBox9.Enabled = false;
			this.TechnicIDCheckBox9.Location = new System.Drawing.Point(80, 72);
			this.TechnicIDCheckBox9.Name = "TechnicIDCheckBox9";
			this.TechnicIDCheckBox9.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox9.TabIndex = 14;
			this.TechnicIDCheckBox9.Text = "9";
			// 
			// TechnicIDCheckBox12
			// 
			this.TechnicIDCheckBox12.Enabled = false;
			this.TechnicIDCheckBox12.Location = new System.Drawing.Point(24, 96);
			this.TechnicIDCheckBox12.Name = "TechnicIDCheckBox12";
			this.TechnicIDCheckBox12.Size = new System.Drawing.Size(40, 16);
			this.TechnicIDCheckBox12.TabIndex = 11;
			this.TechnicIDCheckBox12.Text = "12";
			// 
			// TechnicIDCheckBox13
			// 
			this.TechnicIDCheckBox13.Enabled = false;
			this.TechnicIDCheckBox13.Location = new System.Drawing.Point(80, 96);
			this.TechnicIDCheckBox13.Name = "TechnicIDCheckBox13";
			this.TechnicIDCheckBox13.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox13.TabIndex = 10;
			this.TechnicIDCheckBox13.Text = "13";
			// 
			// TechnicIDCheckBox14
			// 
			this.TechnicIDCheckBox14.Enabled = false;
			this.TechnicIDCheckBox14.Location = new System.Drawing.Point(128, 96);
			this.TechnicIDCheckBox14.Name = "TechnicIDCheckBox14";
			this.TechnicIDCheckBox14.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox14.TabIndex = 9;
			this.TechnicIDCheckBox14.Text = "14";
			// 
			// TechnicIDCheckBox15
			// 
			this.TechnicIDCheckBox15.Enabled = false;
			this.TechnicIDCheckBox15.Location = new System.Drawing.Point(176, 96);
			this.TechnicIDCheckBox15.Name = "TechnicIDCheckBox15";
			this.TechnicIDCheckBox15.Size = new System.Drawing.Size(48, 16);
			this.TechnicIDCheckBox15.TabIndex = 8;
			this.TechnicIDCheckBox15.Text = "15";
			// 
			// GroupBox6
			// 
			this.GroupBox6.Controls.Add(this.ComboBox8);
			this.GroupBox6.Controls.Add(this.ComboBox7);
			this.GroupBox6.Controls.Add(this.ComboBox6);
			this.GroupBox6.Controls.Add(this.ComboBox5);
			this.GroupBox6.Controls.Add(this.Label11);
			this.GroupBox6.Controls.Add(this.Label12);
			this.GroupBox6.Controls.Add(this.Label13);
			this.GroupBox6.Controls.Add(this.Label14);
			this.GroupBox6.Controls.Add(this.ComboBox4);
			this.GroupBox6.Controls.Add(this.ComboBox3);
			this.GroupBox6.Controls.Add(this.ComboBox2);
			this.GroupBox6.Controls.Add(this.ComboBox1);
			this.GroupBox6.Controls.Add(this.Label10);
			this.GroupBox6.Controls.Add(this.Label9);
			this.GroupBox6.Controls.Add(this.Label8);
			this.GroupBox6.Controls.Add(this.Label7);
			this.GroupBox6.Location = new System.Drawing.Point(264, 8);
			this.GroupBox6.Name = "GroupBox6";
			this.GroupBox6.Size = new System.Drawing.Size(168, 224);
			this.GroupBox6.TabIndex = 3;
			this.GroupBox6.TabStop = false;
			this.GroupBox6.Text = "Audio Cards";
			// 
			// ComboBox8
			// 
			this.ComboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox8.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox8.Location = new System.Drawing.Point(64, 192);
			this.ComboBox8.Name = "ComboBox8";
			this.ComboBox8.Size = new System.Drawing.Size(96, 21);
			this.ComboBox8.TabIndex = 7;
			this.ComboBox8.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox8_KeyUp);
			this.ComboBox8.SelectedIndexChanged += new System.EventHandler(this.ComboBox8_SelectedIndexChanged);
			// 
			// ComboBox7
			// 
			this.ComboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox7.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox7.Location = new System.Drawing.Point(64, 168);
			this.ComboBox7.Name = "ComboBox7";
			this.ComboBox7.Size = new System.Drawing.Size(96, 21);
			this.ComboBox7.TabIndex = 6;
			this.ComboBox7.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox7_KeyUp);
			this.ComboBox7.SelectedIndexChanged += new System.EventHandler(this.ComboBox7_SelectedIndexChanged);
			// 
			// ComboBox6
			// 
			this.ComboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox6.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox6.Location = new System.Drawing.Point(64, 144);
			this.ComboBox6.Name = "ComboBox6";
			this.ComboBox6.Size = new System.Drawing.Size(96, 21);
			this.ComboBox6.TabIndex = 5;
			this.ComboBox6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox6_KeyUp);
			this.ComboBox6.SelectedIndexChanged += new System.EventHandler(this.ComboBox6_SelectedIndexChanged);
			// 
			// ComboBox5
			// 
			this.ComboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox5.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox5.Location = new System.Drawing.Point(64, 120);
			this.ComboBox5.Name = "ComboBox5";
			this.ComboBox5.Size = new System.Drawing.Size(96, 21);
			this.ComboBox5.TabIndex = 4;
			this.ComboBox5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox5_KeyUp);
			this.ComboBox5.SelectedIndexChanged += new System.EventHandler(this.ComboBox5_SelectedIndexChanged);
			// 
			// Label11
			// 
			this.Label11.Location = new System.Drawing.Point(8, 194);
			this.Label11.Name = "Label11";
			this.Label11.Size = new System.Drawing.Size(48, 16);
			this.Label11.TabIndex = 11;
			this.Label11.Text = "SLOT8";
			// 
			// Label12
			// 
			this.Label12.Location = new System.Drawing.Point(8, 170);
			this.Label12.Name = "Label12";
			this.Label12.Size = new System.Drawing.Size(48, 16);
			this.Label12.TabIndex = 10;
			this.Label12.Text = "SLOT7";
			// 
			// Label13
			// 
			this.Label13.Location = new System.Drawing.Point(8, 146);
			this.Label13.Name = "Label13";
			this.Label13.Size = new System.Drawing.Size(48, 16);
			this.Label13.TabIndex = 9;
			this.Label13.Text = "SLOT6";
			// 
			// Label14
			// 
			this.Label14.Location = new System.Drawing.Point(8, 122);
			this.Label14.Name = "Label14";
			this.Label14.Size = new System.Drawing.Size(48, 16);
			this.Label14.TabIndex = 8;
			this.Label14.Text = "SLOT5";
			// 
			// ComboBox4
			// 
			this.ComboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox4.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox4.Location = new System.Drawing.Point(64, 96);
			this.ComboBox4.Name = "ComboBox4";
			this.ComboBox4.Size = new System.Drawing.Size(96, 21);
			this.ComboBox4.TabIndex = 3;
			this.ComboBox4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox4_KeyUp);
			this.ComboBox4.SelectedIndexChanged += new System.EventHandler(this.ComboBox4_SelectedIndexChanged);
			// 
			// ComboBox3
			// 
			this.ComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox3.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox3.Location = new System.Drawing.Point(64, 72);
			this.ComboBox3.Name = "ComboBox3";
			this.ComboBox3.Size = new System.Drawing.Size(96, 21);
			this.ComboBox3.TabIndex = 2;
			this.ComboBox3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox3_KeyUp);
			this.ComboBox3.SelectedIndexChanged += new System.EventHandler(this.ComboBox3_SelectedIndexChanged);
			// 
			// ComboBox2
			// 
			this.ComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox2.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox2.Location = new System.Drawing.Point(64, 48);
			this.ComboBox2.Name = "ComboBox2";
			this.ComboBox2.Size = new System.Drawing.Size(96, 21);
			this.ComboBox2.TabIndex = 1;
			this.ComboBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox2_KeyUp);
			this.ComboBox2.SelectedIndexChanged += new System.EventHandler(this.ComboBox2_SelectedIndexChanged);
			// 
			// ComboBox1
			// 
			this.ComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox1.Items.AddRange(new object[] {
														   "Empty",
														   "4x4 Mic/Line",
														   "4Ch EDR Input",
														   "4Ch EDR Output",
														   "8Ch AES3 In",
														   "8Ch AES3 Out"});
			this.ComboBox1.Location = new System.Drawing.Point(64, 24);
			this.ComboBox1.Name = "ComboBox1";
			this.ComboBox1.Size = new System.Drawing.Size(96, 21);
			this.ComboBox1.TabIndex = 0;
			this.ComboBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox1_KeyUp);
			this.ComboBox1.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
			// 
			// Label10
			// 
			this.Label10.Location = new System.Drawing.Point(8, 98);
			this.Label10.Name = "Label10";
			this.Label10.Size = new System.Drawing.Size(48, 16);
			this.Label10.TabIndex = 3;
			this.Label10.Text = "SLOT4";
			// 
			// Label9
			// 
			this.Label9.Location = new System.Drawing.Point(8, 74);
			this.Label9.Name = "Label9";
			this.Label9.Size = new System.Drawing.Size(48, 16);
			this.Label9.TabIndex = 2;
			this.Label9.Text = "SLOT3";
			// 
			// Label8
			// 
			this.Label8.Location = new System.Drawing.Point(8, 50);
			this.Label8.Name = "Label8";
			this.Label8.Size = new System.Drawing.Size(48, 16);
			this.Label8.TabIndex = 1;
			this.Label8.Text = "SLOT2";
			// 
			// Label7
			// 
			this.Label7.Location = new System.Drawing.Point(8, 26);
			this.Label7.Name = "Label7";
			this.Label7.Size = new System.Drawing.Size(48, 16);
			this.Label7.TabIndex = 0;
			this.Label7.Text = "SLOT1";
			// 
			// ESPPropertyForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(442, 294);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.GroupBox5);
			this.Controls.Add(this.GroupBox4);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.GroupBox6);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ESPPropertyForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Properties";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ESPPropertyForm_Closing);
			this.GroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.IPAddressNumericUpDown)).EndInit();
			this.GroupBox5.ResumeLayout(false);
			this.GroupBox4.ResumeLayout(false);
			this.GroupBox2.ResumeLayout(false);
			this.GroupBox6.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Snapshot of the GPIO slot types taken on open, indexed by GPIO slot number, so only
		/// elements 1 and 2 are written and compared.
		/// </summary>
		private Norvivex.Creator.Nodes.NetworkNode.GPIOCardType[] m_oldGOIOCardType = new Norvivex.Creator.Nodes.NetworkNode.GPIOCardType[3];
		/// <summary>
		/// The node being edited; every handler reads and writes it through its string indexer, so
		/// it must be set before any handler runs.
		/// </summary>
		private Norvivex.Creator.Nodes.ESP myesp;
		/// <summary>
		/// Snapshot of the eight audio slot types taken on open, indexed by slot number 1 to 8 to
		/// match the "SLOT" + i keys.
		/// </summary>
		private Norvivex.Creator.Nodes.NetworkNode.IOCardType[] m_oldIOCardType = new IOCardType[9];

		/// <summary>
		/// Builds the dialog without a node: controls are not filled, no snapshot is taken and
		/// LostFocus on the octet box is not hooked, so setESP must supply the node before the user
		/// changes anything.
		/// </summary>
		public ESPPropertyForm()
		{
			InitializeComponent();
			this.KeyUp += new KeyEventHandler( this.Form_KeyUp );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ESPPropertyForm(Norvivex.Creator.Nodes.ESP esp)
		{
			// Assigned before InitializeComponent and setProperties, because the change handlers
			// wired there write into the node as soon as setProperties sets control values.
			myesp = esp;

			InitializeComponent();

			// Must follow InitializeComponent, since it sets values on the controls created there.
			setProperties();

			// Disabling comes after filling, so the values still show but cannot be edited.
			if ( IDEForm.App.m_OnlineMode )
				disableControl( this.Controls );
		
			// Hooked only here, so the address is written again when the octet box loses focus;
			// the default constructor does not add it.
			this.IPAddressNumericUpDown.LostFocus += new EventHandler( IPAddressNumericUpDown_LostFocus );
			this.KeyUp += new KeyEventHandler( this.Form_KeyUp );
		}
		/// <summary>
		/// Walks a control tree, descending into group boxes, tab controls and tab pages, and
		/// disables every other control except labels.
		/// </summary>
		private void disableControl(Control.ControlCollection cnts )
		{
			try
			{
				for( int i=0; i<cnts.Count; i++)
				{
					if ( cnts[i] != null )
					{
						if (cnts[i] is GroupBox || cnts[i] is TabControl || cnts[i] is TabPage )
						{
							// Recursion reaches controls nested inside containers, such as the
							// combo boxes in the audio card group.
							disableControl( cnts[i].Controls );
						}
						else if(!(cnts[i] is Label))
							cnts[i].Enabled = false;
					}
				}
			}
			catch(Exception ex)
			{
				// An exception ends the walk of this collection only; outer calls carry on with
				// their remaining controls.
				System.Console.WriteLine( ex );
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a managed dispose releases the designer container, which stays null here unless
			// assigned elsewhere.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Connect ESP Node
		/// </summary>
		public void setESP(Norvivex.Creator.Nodes.ESP node)
		{
			// Only swaps the node; it neither refreshes the controls nor takes a new snapshot, so
			// the closing comparison still uses the arrays as they were.
			myesp = node;
		}

		/// <summary>
		/// Loads every control from the node and first snapshots the card types, so the baseline is
		/// the node as it was before the handlers fired here write anything back.
		/// </summary>
		private void setProperties()
		{
			// Save CardType for MessageBox when CardType is changed
			saveCardType();

			this.ESPNameTextBox.Text = (string)myesp["Name"];

			string ipaddr;
			ipaddr = (string)myesp["IPAddress"];
			char[] delimiter = ".".ToCharArray();
			string[] splited = null;
			splited = ipaddr.Split( delimiter, 4 );
			ipaddr = splited[0] + "." + splited[1] + "." + splited[2] + ".";
			this.IPAddressabel.Text = ipaddr;
			// Setting Value fires ValueChanged, which writes the joined address back to the node;
			// if the octet equals the box's current value no event fires.
			this.IPAddressNumericUpDown.Value = Convert.ToDecimal( splited[3] );

			// Display only; nothing in this form writes BuildVersion back.
			this.FirmWareVersionLabel.Text = (string)myesp["BuildVersion"];

			// Technic ID
			this.TechnicIDCheckBox1.Checked = (bool)myesp["TECHNIC1"];
			this.TechnicIDCheckBox2.Checked = (bool)myesp["TECHNIC2"];
			this.TechnicIDCheckBox3.Checked = (bool)myesp["TECHNIC3"];
			this.TechnicIDCheckBox4.Checked = (bool)myesp["TECHNIC4"];
			this.TechnicIDCheckBox5.Checked = (bool)myesp["TECHNIC5"];
			this.TechnicIDCheckBox6.Checked = (bool)myesp["TECHNIC6"];
			this.TechnicIDCheckBox7.Checked = (bool)myesp["TECHNIC7"];
			this.TechnicIDCheckBox8.Checked = (bool)myesp["TECHNIC8"];
			this.TechnicIDCheckBox9.Checked = (bool)myesp["TECHNIC9"];
			this.TechnicIDCheckBox10.Checked = (bool)myesp["TECHNIC10"];
			this.TechnicIDCheckBox11.Checked = (bool)myesp["TECHNIC11"];
			this.TechnicIDCheckBox12.Checked = (bool)myesp["TECHNIC12"];
			this.TechnicIDCheckBox13.Checked = (bool)myesp["TECHNIC13"];
			this.TechnicIDCheckBox14.Checked = (bool)myesp["TECHNIC14"];
			this.TechnicIDCheckBox15.Checked = (bool)myesp["TECHNIC15"];

			// DSP Type
			if ( (DSPType)myesp["dspType"] == DSPType.DSPx1 )
			{
				// Both buttons are set explicitly, and each change fires its CheckedChanged
				// handler, which writes the matching dspType back.
				this.DSPTypeRadioButton1.Checked = true;
				this.DSPTypeRadioButton2.Checked = false;
			}
			else
			{
				this.DSPTypeRadioButton1.Checked = false;
				this.DSPTypeRadioButton2.Checked = true;
			}

			// The checkbox is ticked only for the GPIO type; any other stored type shows unticked,
			// and a later user toggle writes NOCARD.
			if ((GPIOCardType)(myesp["GPSLOT1"]) == GPIOCardType.GPIO)
			{
				this.GPIOCheckBox1.Checked = true;
			}
			else
			{
				this.GPIOCheckBox1.Checked = false;
			}

			if ((GPIOCardType)(myesp["GPSLOT2"]) == GPIOCardType.GPIO)
			{
				this.GPIOCheckBox2.Checked = true;
			}
			else
			{
				this.GPIOCheckBox2.Checked = false;
			}

			// SLOT1
			switch( (IOCardType)myesp["SLOT1"] )
			{
				// The enum maps to list positions NOCARD 0, IN4OUT4 1, IN4 2, OUT4 3, IN8 4, OUT8
				// 5; any other value leaves the combo unselected. Setting index 1 here fires the
				// slot handler, which already puts ComboBox2 at index 1, disables it and writes
				// NOCARD to SLOT2.
				case IOCardType.NOCARD:
					this.ComboBox1.SelectedIndex = 0;
					break;
				case IOCardType.IN4OUT4:
					this.ComboBox1.SelectedIndex = 1;
					break;
				case IOCardType.IN4:
					this.ComboBox1.SelectedIndex = 2;
					break;
				case IOCardType.OUT4:
					this.ComboBox1.SelectedIndex = 3;
					break;
				case IOCardType.IN8:
					this.ComboBox1.SelectedIndex = 4;
					break;
				case IOCardType.OUT8:
					this.ComboBox1.SelectedIndex = 5;
					break;
			}
			// When slot 1 holds a 4x4 card, slot 2 is its second half and was set by the handler
			// above, so it is not loaded from the node.
			if( (IOCardType)myesp["SLOT1"] != IOCardType.IN4OUT4 )
			{
				// SLOT2
				switch( (IOCardType)myesp["SLOT2"] )
				{
					case IOCardType.NOCARD:
						this.ComboBox2.SelectedIndex = 0;
						break;
					case IOCardType.IN4OUT4:
						this.ComboBox2.SelectedIndex = 1;
						break;
					case IOCardType.IN4:
						this.ComboBox2.SelectedIndex = 2;
						break;
					case IOCardType.OUT4:
						this.ComboBox2.SelectedIndex = 3;
						break;
					case IOCardType.IN8:
						this.ComboBox2.SelectedIndex = 4;
						break;
					case IOCardType.OUT8:
						this.ComboBox2.SelectedIndex = 5;
						break;
				}
			}
			// Reads the node after the handlers may have written it: with SLOT1 = IN4OUT4, SLOT2
			// now holds NOCARD, so this test passes and ComboBox3 loads normally.
			if( (IOCardType)myesp["SLOT2"] != IOCardType.IN4OUT4 )
			{
				// SLOT3
				switch( (IOCardType)myesp["SLOT3"] )
				{
					case IOCardType.NOCARD:
						this.ComboBox3.SelectedIndex = 0;
						break;
					case IOCardType.IN4OUT4:
						this.ComboBox3.SelectedIndex = 1;
						break;
					case IOCardType.IN4:
						this.ComboBox3.SelectedIndex = 2;
						break;
					case IOCardType.OUT4:
						this.ComboBox3.SelectedIndex = 3;
						break;
					case IOCardType.IN8:
						this.ComboBox3.SelectedIndex = 4;
						break;
					case IOCardType.OUT8:
						this.ComboBox3.SelectedIndex = 5;
						break;
				}
			}
			if( (IOCardType)myesp["SLOT3"] != IOCardType.IN4OUT4 )
			{
				// SLOT4
				switch( (IOCardType)myesp["SLOT4"] )
				{
					case IOCardType.NOCARD:
						this.ComboBox4.SelectedIndex = 0;
						break;
					case IOCardType.IN4OUT4:
						this.ComboBox4.SelectedIndex = 1;
						break;
					case IOCardType.IN4:
						this.ComboBox4.SelectedIndex = 2;
						break;
					case IOCardType.OUT4:
						this.ComboBox4.SelectedIndex = 3;
						break;
					case IOCardType.IN8:
						this.ComboBox4.SelectedIndex = 4;
						break;
					case IOCardType.OUT8:
						this.ComboBox4.SelectedIndex = 5;
						break;
				}
			}
			if( (IOCardType)myesp["SLOT4"] != IOCardType.IN4OUT4 )
			{
				// SLOT5
				switch( (IOCardType)myesp["SLOT5"] )
				{
					case IOCardType.NOCARD:
						this.ComboBox5.SelectedIndex = 0;
						break;
					case IOCardType.IN4OUT4:
						this.ComboBox5.SelectedIndex = 1;
						break;
					case IOCardType.IN4:
						this.ComboBox5.SelectedIndex = 2;
						break;
					case IOCardType.OUT4:
						this.ComboBox5.SelectedIndex = 3;
						break;
					case IOCardType.IN8:
						this.ComboBox5.SelectedIndex = 4;
						break;
					case IOCardType.OUT8:
						this.ComboBox5.SelectedIndex = 5;
						break;
				}
			}
			if( (IOCardType)myesp["SLOT5"] != IOCardType.IN4OUT4 )
			{
				// SLOT6
				switch( (IOCardType)myesp["SLOT6"] )
				{
					case IOCardType.NOCARD:
						this.ComboBox6.SelectedIndex = 0;
						break;
					case IOCardType.IN4OUT4:
						this.ComboBox6.SelectedIndex = 1;
						break;
					case IOCardType.IN4:
						this.ComboBox6.SelectedIndex = 2;
						break;
					case IOCardType.OUT4:
						this.ComboBox6.SelectedIndex = 3;
						break;
					case IOCardType.IN8:
						this.ComboBox6.SelectedIndex = 4;
						break;
					case IOCardType.OUT8:
						this.ComboBox6.SelectedIndex = 5;
						break;
				}
			}
			if( (IOCardType)myesp["SLOT6"] != IOCardType.IN4OUT4 )
			{
				// SLOT7
				switch( (IOCardType)myesp["SLOT7"] )
				{
					case IOCardType.NOCARD:
						this.ComboBox7.SelectedIndex = 0;
						break;
					case IOCardType.IN4OUT4:
						this.ComboBox7.SelectedIndex = 1;
						break;
					case IOCardType.IN4:
						this.ComboBox7.SelectedIndex = 2;
						break;
					case IOCardType.OUT4:
						this.ComboBox7.SelectedIndex = 3;
						break;
					case IOCardType.IN8:
						this.ComboBox7.SelectedIndex = 4;
						break;
					case IOCardType.OUT8:
						this.ComboBox7.SelectedIndex = 5;
						break;
				}
			}
			// The same pattern reaches slot 8; SLOT8 is skipped when SLOT7 holds a 4x4 card.
			if( (IOCardType)myesp["SLOT7"] != IOCardType.IN4OUT4 )
			{
				// SLOT8
				switch( (IOCardType)myesp["SLOT8"] )
				{
					case IOCardType.NOCARD:
						this.ComboBox8.SelectedIndex = 0;
						break;
					case IOCardType.IN4OUT4:
						this.ComboBox8.SelectedIndex = 1;
						break;
					case IOCardType.IN4:
						this.ComboBox8.SelectedIndex = 2;
						break;
					case IOCardType.OUT4:
						this.ComboBox8.SelectedIndex = 3;
						break;
					case IOCardType.IN8:
						this.ComboBox8.SelectedIndex = 4;
						break;
					case IOCardType.OUT8:
						this.ComboBox8.SelectedIndex = 5;
						break;
				}
			}
		}

		/// <summary>
		/// Applies a slot 1 choice and keeps the pairing rule: index 1 claims slot 2 as the card's
		/// second half, and any other index frees slot 2 if slot 1 had claimed it.
		/// </summary>
		private void ComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox1.SelectedIndex == 1 )
			{
				myesp["SLOT1"] = IOCardType.IN4OUT4;
				// If slot 2 held its own 4x4 card (index 1 and enabled, with slot 3 as its
				// disabled half), that card is dropped: slot 2 becomes slot 1's half and slot 3 is
				// freed to Empty.
				if( ( this.ComboBox2.SelectedIndex == 1 && this.ComboBox2.Enabled == true )
					&&
					( this.ComboBox3.SelectedIndex == 1 && this.ComboBox3.Enabled == false ) )
				{
					this.ComboBox2.Enabled = false;
					myesp["SLOT2"] = IOCardType.NOCARD;

					this.ComboBox3.SelectedIndex = 0;
					this.ComboBox3.Enabled = true;
					myesp["SLOT3"] = IOCardType.NOCARD;
				}
				else
				{
					// Setting index 1 before disabling re-enters ComboBox2's handler, which sees
					// ComboBox1 at index 1 and so does not treat it as a new 4x4 card; the node
					// stores NOCARD for the half slot.
					this.ComboBox2.SelectedIndex = 1;
					this.ComboBox2.Enabled = false;
					myesp["SLOT2"] = IOCardType.NOCARD;
				}
				return;
			}

			// A disabled index 1 in slot 2 can only be slot 1's former half; resetting it to 0
			// re-enters ComboBox2's handler, which writes NOCARD.
			if( this.ComboBox2.SelectedIndex == 1 && this.ComboBox2.Enabled == false )
			{
				this.ComboBox2.SelectedIndex = 0;
				this.ComboBox2.Enabled = true;
				myesp["SLOT2"] = IOCardType.NOCARD;
			}
			// Index 1 never reaches this switch because of the early return above.
			switch( this.ComboBox1.SelectedIndex )
			{
				case 0:
					myesp["SLOT1"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT1"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT1"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT1"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT1"] = IOCardType.OUT8;
					break;
			}
		}

		/// <summary>
		/// Same rule shifted by one slot; ComboBox1 is never disabled, so index 1 in slot 1 alone
		/// shows that this index 1 is slot 1's half rather than a new card.
		/// </summary>
		private void ComboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox2.SelectedIndex == 1 && this.ComboBox1.SelectedIndex != 1 )
			{
				myesp["SLOT2"] = IOCardType.IN4OUT4;
				if( ( this.ComboBox3.SelectedIndex == 1 && this.ComboBox3.Enabled == true )
					&&
					( this.ComboBox4.SelectedIndex == 1 && this.ComboBox4.Enabled == false ) )
				{
					// Slot 3 becomes slot 2's half and slot 4, the half of the dropped card, is
					// freed.
					this.ComboBox3.Enabled = false;
					myesp["SLOT3"] = IOCardType.NOCARD;

					this.ComboBox4.SelectedIndex = 0;
					this.ComboBox4.Enabled = true;
					myesp["SLOT4"] = IOCardType.NOCARD;
				}
				else
				{
					this.ComboBox3.SelectedIndex = 1;
					this.ComboBox3.Enabled = false;
					myesp["SLOT3"] = IOCardType.NOCARD;
				}
				return;
			}

			// Frees slot 3 if it was the half of a 4x4 card previously chosen in slot 2.
			if( this.ComboBox3.SelectedIndex == 1 && this.ComboBox3.Enabled == false )
			{
				this.ComboBox3.SelectedIndex = 0;
				this.ComboBox3.Enabled = true;
				myesp["SLOT3"] = IOCardType.NOCARD;
			}
			switch( this.ComboBox2.SelectedIndex )
			{
				case 0:
					myesp["SLOT2"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT2"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT2"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT2"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT2"] = IOCardType.OUT8;
					break;
			}
		}

		/// <summary>
		/// Handles slot 3 with the pattern shared by slots 3 to 6: an index 1 is first tested as
		/// the half of the previous slot's card, and only otherwise starts a new 4x4 card here.
		/// </summary>
		private void ComboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox3.SelectedIndex == 1 )
			{
				// The previous slot holds a 4x4 card of its own, so this index 1 was set as its
				// half; the slot keeps NOCARD and only slot 4 is freed if it was this slot's
				// earlier half.
				if( this.ComboBox2.SelectedIndex == 1 && this.ComboBox2.Enabled == true )
				{
					if( this.ComboBox4.SelectedIndex == 1 && this.ComboBox4.Enabled == false )
					{
						this.ComboBox4.SelectedIndex = 0;
						this.ComboBox4.Enabled = true;
						myesp["SLOT4"] = IOCardType.NOCARD;
					}
					return;
				}
				// A new 4x4 card in slot 3, claiming slot 4 as its half in the same two ways as
				// slot 1.
				myesp["SLOT3"] = IOCardType.IN4OUT4;
				if( ( this.ComboBox4.SelectedIndex == 1 && this.ComboBox4.Enabled == true )
					&&
					( this.ComboBox5.SelectedIndex == 1 && this.ComboBox5.Enabled == false ) )
				{
					this.ComboBox4.Enabled = false;
					myesp["SLOT4"] = IOCardType.NOCARD;

					this.ComboBox5.SelectedIndex = 0;
					this.ComboBox5.Enabled = true;
					myesp["SLOT5"] = IOCardType.NOCARD;
				}
				else
				{
					this.ComboBox4.SelectedIndex = 1;
					this.ComboBox4.Enabled = false;
					myesp["SLOT4"] = IOCardType.NOCARD;
				}
				return;
			}

			// Any choice other than 4x4 frees slot 4 if it was this slot's half; index 1 was fully
			// handled above.
			if( this.ComboBox4.SelectedIndex == 1 && this.ComboBox4.Enabled == false )
			{
				this.ComboBox4.SelectedIndex = 0;
				this.ComboBox4.Enabled = true;
				myesp["SLOT4"] = IOCardType.NOCARD;
			}
			switch( this.ComboBox3.SelectedIndex )
			{
				case 0:
					myesp["SLOT3"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT3"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT3"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT3"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT3"] = IOCardType.OUT8;
					break;
			}
		}

		/// <summary>
		/// Slot 4 version of the slot 3 pattern, reading slot 3 as the previous slot and claiming
		/// or freeing slots 5 and 6.
		/// </summary>
		private void ComboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox4.SelectedIndex == 1 )
			{
				if( this.ComboBox3.SelectedIndex == 1 && this.ComboBox3.Enabled == true )
				{
					if( this.ComboBox5.SelectedIndex == 1 && this.ComboBox5.Enabled == false )
					{
						this.ComboBox5.SelectedIndex = 0;
						this.ComboBox5.Enabled = true;
						myesp["SLOT5"] = IOCardType.NOCARD;
					}
					return;
				}
				myesp["SLOT4"] = IOCardType.IN4OUT4;
				if( ( this.ComboBox5.SelectedIndex == 1 && this.ComboBox5.Enabled == true )
					&&
					( this.ComboBox6.SelectedIndex == 1 && this.ComboBox6.Enabled == false ) )
				{
					this.ComboBox5.Enabled = false;
					myesp["SLOT5"] = IOCardType.NOCARD;

					this.ComboBox6.SelectedIndex = 0;
					this.ComboBox6.Enabled = true;
					myesp["SLOT6"] = IOCardType.NOCARD;
				}
				else
				{
					this.ComboBox5.SelectedIndex = 1;
					this.ComboBox5.Enabled = false;
					myesp["SLOT5"] = IOCardType.NOCARD;
				}
				return;
			}

			if( this.ComboBox5.SelectedIndex == 1 && this.ComboBox5.Enabled == false )
			{
				this.ComboBox5.SelectedIndex = 0;
				this.ComboBox5.Enabled = true;
				myesp["SLOT5"] = IOCardType.NOCARD;
			}
			switch( this.ComboBox4.SelectedIndex )
			{
				case 0:
					myesp["SLOT4"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT4"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT4"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT4"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT4"] = IOCardType.OUT8;
					break;
			}
		}

		/// <summary>
		/// Slot 5 version of the same pattern, reading slot 4 and claiming or freeing slots 6 and
		/// 7.
		/// </summary>
		private void ComboBox5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox5.SelectedIndex == 1 )
			{
				if( this.ComboBox4.SelectedIndex == 1 && this.ComboBox4.Enabled == true )
				{
					if( this.ComboBox6.SelectedIndex == 1 && this.ComboBox6.Enabled == false )
					{
						this.ComboBox6.SelectedIndex = 0;
						this.ComboBox6.Enabled = true;
						myesp["SLOT6"] = IOCardType.NOCARD;
					}
					return;
				}
				myesp["SLOT5"] = IOCardType.IN4OUT4;
				if( ( this.ComboBox6.SelectedIndex == 1 && this.ComboBox6.Enabled == true )
					&&
					( this.ComboBox7.SelectedIndex == 1 && this.ComboBox7.Enabled == false ) )
				{
					this.ComboBox6.Enabled = false;
					myesp["SLOT6"] = IOCardType.NOCARD;

					this.ComboBox7.SelectedIndex = 0;
					this.ComboBox7.Enabled = true;
					myesp["SLOT7"] = IOCardType.NOCARD;
				}
				else
				{
					this.ComboBox6.SelectedIndex = 1;
					this.ComboBox6.Enabled = false;
					myesp["SLOT6"] = IOCardType.NOCARD;
				}
				return;
			}

			if( this.ComboBox6.SelectedIndex == 1 && this.ComboBox6.Enabled == false )
			{
				this.ComboBox6.SelectedIndex = 0;
				this.ComboBox6.Enabled = true;
				myesp["SLOT6"] = IOCardType.NOCARD;
			}
			switch( this.ComboBox5.SelectedIndex )
			{
				case 0:
					myesp["SLOT5"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT5"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT5"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT5"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT5"] = IOCardType.OUT8;
					break;
			}
		}

		/// <summary>
		/// Slot 6 version of the same pattern, reading slot 5 and claiming or freeing slots 7 and
		/// 8.
		/// </summary>
		private void ComboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox6.SelectedIndex == 1 )
			{
				if( this.ComboBox5.SelectedIndex == 1 && this.ComboBox5.Enabled == true )
				{
					if( this.ComboBox7.SelectedIndex == 1 && this.ComboBox7.Enabled == false )
					{
						this.ComboBox7.SelectedIndex = 0;
						this.ComboBox7.Enabled = true;
						myesp["SLOT7"] = IOCardType.NOCARD;
					}
					return;
				}
				myesp["SLOT6"] = IOCardType.IN4OUT4;
				if( ( this.ComboBox7.SelectedIndex == 1 && this.ComboBox7.Enabled == true )
					&&
					( this.ComboBox8.SelectedIndex == 1 && this.ComboBox8.Enabled == false ) )
				{
					this.ComboBox7.Enabled = false;
					myesp["SLOT7"] = IOCardType.NOCARD;

					this.ComboBox8.SelectedIndex = 0;
					this.ComboBox8.Enabled = true;
					myesp["SLOT8"] = IOCardType.NOCARD;
				}
				else
				{
					this.ComboBox7.SelectedIndex = 1;
					this.ComboBox7.Enabled = false;
					myesp["SLOT7"] = IOCardType.NOCARD;
				}
				return;
			}

			if( this.ComboBox7.SelectedIndex == 1 && this.ComboBox7.Enabled == false )
			{
				this.ComboBox7.SelectedIndex = 0;
				this.ComboBox7.Enabled = true;
				myesp["SLOT7"] = IOCardType.NOCARD;
			}
			switch( this.ComboBox6.SelectedIndex )
			{
				case 0:
					myesp["SLOT6"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT6"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT6"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT6"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT6"] = IOCardType.OUT8;
					break;
			}
		}

		/// <summary>
		/// Slot 7 has only slot 8 after it, so a new 4x4 card here always claims slot 8 without the
		/// chained check of the earlier slots.
		/// </summary>
		private void ComboBox7_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox7.SelectedIndex == 1 )
			{
				if( this.ComboBox6.SelectedIndex == 1 && this.ComboBox6.Enabled == true )
				{
					if( this.ComboBox8.SelectedIndex == 1 && this.ComboBox8.Enabled == false )
					{
						this.ComboBox8.SelectedIndex = 0;
						this.ComboBox8.Enabled = true;
						myesp["SLOT8"] = IOCardType.NOCARD;
					}
					return;
				}
				myesp["SLOT7"] = IOCardType.IN4OUT4;
				// Set before disabling, while ComboBox7 is index 1 and enabled, so ComboBox8's
				// handler accepts the index 1 without an error.
				this.ComboBox8.SelectedIndex = 1;
				this.ComboBox8.Enabled = false;
				myesp["SLOT8"] = IOCardType.NOCARD;
				return;
			}

			if( this.ComboBox8.SelectedIndex == 1 && this.ComboBox8.Enabled == false )
			{
				this.ComboBox8.SelectedIndex = 0;
				this.ComboBox8.Enabled = true;
				myesp["SLOT8"] = IOCardType.NOCARD;
			}
			switch( this.ComboBox7.SelectedIndex )
			{
				case 0:
					myesp["SLOT7"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT7"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT7"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT7"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT7"] = IOCardType.OUT8;
					break;
			}
		}

		/// <summary>
		/// Slot 8 cannot start a 4x4 card; index 1 is accepted only as the half of slot 7's card
		/// and is stored as NOCARD either way.
		/// </summary>
		private void ComboBox8_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ComboBox8.SelectedIndex == 1 )
			{
				// Accepts index 1 only while ComboBox7 is index 1 and enabled, the state slot 7's
				// handler holds while claiming slot 8; a user choice of index 1 is refused with a
				// message.
				if( this.ComboBox7.SelectedIndex != 1 || this.ComboBox7.Enabled == false )
				{
					string msg = "Cannot select 4In4Out";
					MessageBox.Show(msg, "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.Error );
					// Resetting to 0 re-enters this handler with index 0 before the switch below
					// runs with the reset index.
					this.ComboBox8.SelectedIndex = 0;
					myesp["SLOT8"] = IOCardType.NOCARD;
				}
			}
			switch( this.ComboBox8.SelectedIndex )
			{
				case 0:
					myesp["SLOT8"] = IOCardType.NOCARD;
					break;
				// Index 1 maps to NOCARD here, so the node never holds IN4OUT4 for slot 8.
				case 1:
					myesp["SLOT8"] = IOCardType.NOCARD;
					break;
				case 2:
					myesp["SLOT8"] = IOCardType.IN4;
					break;
				case 3:
					myesp["SLOT8"] = IOCardType.OUT4;
					break;
				case 4:
					myesp["SLOT8"] = IOCardType.IN8;
					break;
				case 5:
					myesp["SLOT8"] = IOCardType.OUT8;
					break;
			}
		}

		private void ESPNameTextBox_Leave(object sender, System.EventArgs e)
		{
			// Commits the name when focus leaves the text box; it is also written on key value 13
			// and on closing.
			myesp["Name"] = this.ESPNameTextBox.Text;
		}

		private void ESPNameTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyValue == 13 )
			{
				myesp["Name"] = this.ESPNameTextBox.Text;
			}
		}

		private void IPAddressNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			string ipaddr = this.IPAddressabel.Text + this.IPAddressNumericUpDown.Value.ToString();
			myesp["IPAddress"] = ipaddr;
		}

		private void DSPTypeRadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio buttons' handlers fire when the selection moves between them, and each
			// writes the same resulting value, so the order does not matter.
			if( this.DSPTypeRadioButton1.Checked == true )
				myesp["dspType"] = DSPType.DSPx1;
			else
				myesp["dspType"] = DSPType.DSPx4;
		}

		private void DSPTypeRadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.DSPTypeRadioButton2.Checked == true )
				myesp["dspType"] = DSPType.DSPx4;
			else
				myesp["dspType"] = DSPType.DSPx1;
		}

		private void GPIOCheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticked means GPIO, unticked NOCARD; the pair of GPIO slots is compared with the
			// snapshot on closing.
			if (this.GPIOCheckBox1.Checked == true)
				myesp["GPSLOT1"] = GPIOCardType.GPIO;
			else
				myesp["GPSLOT1"] = GPIOCardType.NOCARD;
		}

		private void GPIOCheckBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.GPIOCheckBox2.Checked == true)
				myesp["GPSLOT2"] = GPIOCardType.GPIO;
			else
				myesp["GPSLOT2"] = GPIOCardType.NOCARD;
		}

		/// <summary>
		/// Runs for every close, including those started by the key handlers below, so it performs
		/// the only commit step this dialog has.
		/// </summary>
		private void ESPPropertyForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Written again in case the text changed without the box losing focus or receiving key
			// value 13.
			myesp["Name"] = this.ESPNameTextBox.Text;

			// check if CardType has been changed
			if( IsChangedCardType() )
			{
				// Runs only when a slot type differs from the snapshot, so the node's update
				// methods are skipped when card types did not change.
				ChangeCardType();
			}
		}

		private void IPAddressNumericUpDown_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key value 27 closes the dialog; closing still runs ESPPropertyForm_Closing, so edits
			// are kept rather than discarded.
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void DSPTypeRadioButton1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void DSPTypeRadioButton2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void GPIOCheckBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void GPIOCheckBox2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}
		private void ComboBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void ComboBox2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void ComboBox3_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void ComboBox4_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void ComboBox5_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void ComboBox6_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void ComboBox7_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void ComboBox8_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}
		// save CardType for MessageBox when CardType is changed
		private void saveCardType()
		{
			// Reads keys "SLOT1" to "SLOT8" built by concatenation, the same keys
			// IsChangedCardType compares later.
			for(int i = 1 ; i <= 8 ; i ++ )
			{
				m_oldIOCardType[i] = (IOCardType)myesp["SLOT" + i];
			}

			m_oldGOIOCardType[1] = (GPIOCardType)(myesp["GPSLOT1"]);
			m_oldGOIOCardType[2] = (GPIOCardType)(myesp["GPSLOT2"]);
		}

		// check if CardType has been changed
		private bool IsChangedCardType()
		{
			for(int i = 1 ; i <= 8 ; i ++ )
			{
				// Returns at the first difference; a slot changed and then set back to its
				// original type counts as unchanged.
				if( m_oldIOCardType[i] != (IOCardType)myesp["SLOT" + i] )
				{
					// Changed
					return true;
				}
			}

			if (m_oldGOIOCardType[1] != (GPIOCardType)(myesp["GPSLOT1"]))
			{
				// Changed
				return true;
			}

			if (m_oldGOIOCardType[2] != (GPIOCardType)(myesp["GPSLOT2"]))
			{
				// Changed
				return true;
			}

			return false;
		}

		private void ChangeCardType()
		{

			// Called in this order: UpdateSLOTtoESP runs before UpdateIOCard.
			myesp.UpdateSLOTtoESP();

			myesp.UpdateIOCard();
		}



		private void ESPNameTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == 27)
			{
				this.Close();
			}
		}

		private void IPAddressNumericUpDown_LostFocus( object sender,EventArgs e )
		{
			// Rewrites the address from the current value on focus loss; passing nulls is fine
			// because that handler reads only the controls.
			IPAddressNumericUpDown_ValueChanged( null, null );
		}

		private void Form_KeyUp( object sender, KeyEventArgs e )
		{
			// Form-level key handling, added in both constructors after InitializeComponent,
			// closes through the same path as the per-control handlers.
			if( e.KeyCode == Keys.Escape )
				this.Close();
		}

	}
}
