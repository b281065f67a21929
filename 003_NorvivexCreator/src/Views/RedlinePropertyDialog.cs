/*
 * Shows a properties dialog whose controls are bound to named properties of one ESP object through
 * each control's Tag string. The ESP constructor runs the designer layout, then
 * InitializeGUIComponents walks the whole control tree, hooks change events on tagged controls
 * whose property exists and loads their current values through SyncFromNodeProperty. User edits
 * travel through OnControlValueChanged into SyncToNodeProperty, which writes the property and
 * reads it back. ESP change events travel the other way through FindControls, which caches tag
 * lookups. Serial baud rate, bit length and parity are fetched from IDEForm when the dialog is
 * built and written back on closing only when one of them differs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.Views
{
    public class RedlinePropertyDialog : System.Windows.Forms.Form
    {

        /// <summary>
        /// Builds the designer layout, sets the application icon and hooks the form's own KeyDown
        /// so Escape closes the dialog.
        /// </summary>
        public RedlinePropertyDialog()
        {
            InitializeComponent();
            this.Icon = Global.GetAppIcon();
            this.KeyDown += new KeyEventHandler(OnKeyDown);
        }

        /// <summary>
        /// The chained this() call runs first, so every control exists before
        /// InitializeGUIComponents walks them. _ownerESP must be assigned before that walk because
        /// binding calls OwnerESP.GetProperty.
        /// </summary>
        public RedlinePropertyDialog(ESP ownerESP)
            : this()
        {
            _ownerESP = ownerESP;
            InitializeGUIComponents(this);
            // These three ESP subscriptions are the ones Dispose removes, so the ESP keeps no
            // reference to a disposed dialog.
            OwnerESP.PropertyValueChanged += new CreatorPropertyEventHandler(OnPropertyChanged);
            OwnerESP.PropertyReadOnlyChanged += new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);
            OwnerESP.CloseForms += new EventHandler(OnCloseForm);
            bool isConnected = ownerESP.IsConnected;
            // Network setup is only offered while the ESP is not connected.
            this.NetworkSetupButton.Enabled = !isConnected;
            // Runs last; it fills the RS 232 combo boxes and stores the settings object that
            // UpdateSettings compares against when the dialog closes.
            PopulateSerial();
        }

        /// <summary>
        /// Detaching with fresh delegate instances works because delegate removal matches on target
        /// and method. This runs before the base dispose on every path, including the ESP's
        /// CloseForms event.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            OwnerESP.PropertyValueChanged -= new CreatorPropertyEventHandler(OnPropertyChanged);
            OwnerESP.PropertyReadOnlyChanged -= new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);
            OwnerESP.CloseForms -= new EventHandler(OnCloseForm);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupConnection = new System.Windows.Forms.GroupBox();
            this.labelTechnicID0 = new System.Windows.Forms.Label();
            this.checkTechnicID8 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID7 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID6 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID5 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID3 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID2 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID1 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID4 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID11 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID10 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID9 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID12 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID13 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID14 = new System.Windows.Forms.CheckBox();
            this.checkTechnicID15 = new System.Windows.Forms.CheckBox();
            this.groupCommon = new System.Windows.Forms.GroupBox();
            this.labelFirmwareVersionValue = new System.Windows.Forms.Label();
            this.labelFirmwareVerion = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.expansionCardComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.serialPortNumber = new System.Windows.Forms.NumericUpDown();
            this.serialEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ComboBoxParity = new System.Windows.Forms.ComboBox();
            this.ComboBoxBitLength = new System.Windows.Forms.ComboBox();
            this.ComboBoxBaudrate = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.NetworkSetupButton = new System.Windows.Forms.Button();
            this.numericFrontIPAddress = new System.Windows.Forms.NumericUpDown();
            this.labelFrontIPAddressPrefix = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupConnection.SuspendLayout();
            this.groupCommon.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serialPortNumber)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericFrontIPAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // groupConnection
            // 
            this.groupConnection.Controls.Add(this.labelTechnicID0);
            this.groupConnection.Controls.Add(this.checkTechnicID8);
            this.groupConnection.Controls.Add(this.checkTechnicID7);
            this.groupConnection.Controls.Add(this.checkTechnicID6);
            this.groupConnection.Controls.Add(this.checkTechnicID5);
            this.groupConnection.Controls.Add(this.checkTechnicID3);
            this.groupConnection.Controls.Add(this.checkTechnicID2);
            this.groupConnection.Controls.Add(this.checkTechnicID1);
            this.groupConnection.Controls.Add(this.checkTechnicID4);
            this.groupConnection.Controls.Add(this.checkTechnicID11);
            this.groupConnection.Controls.Add(this.checkTechnicID10);
            this.groupConnection.Controls.Add(this.checkTechnicID9);
            this.groupConnection.Controls.Add(this.checkTechnicID12);
            this.groupConnection.Controls.Add(this.checkTechnicID13);
            this.groupConnection.Controls.Add(this.checkTechnicID14);
            this.groupConnection.Controls.Add(this.checkTechnicID15);
            this.groupConnection.Location = new System.Drawing.Point(7, 155);
            this.groupConnection.Name = "groupConnection";
            this.groupConnection.Size = new System.Drawing.Size(284, 149);
            this.groupConnection.TabIndex = 2;
            this.groupConnection.TabStop = false;
            this.groupConnection.Text = "CC-16 Connections";
            // 
            // labelTechnicID0
            // 
            this.labelTechnicID0.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelTechnicID0.Location = new System.Drawing.Point(35, 29);
            this.labelTechnicID0.Name = "labelTechnicID0";
            this.labelTechnicID0.Size = new System.Drawing.Size(48, 16);
            this.labelTechnicID0.TabIndex = 0;
            this.labelTechnicID0.Text = "0:ESP";
            // 
            // checkTechnicID8
            // 
            this.checkTechnicID8.Enabled = false;
            this.checkTechnicID8.Location = new System.Drawing.Point(35, 83);
            this.checkTechnicID8.Name = "checkTechnicID8";
            this.checkTechnicID8.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID8.TabIndex = 8;
            this.checkTechnicID8.Tag = "technicID8";
            this.checkTechnicID8.Text = "8";
            // 
            // checkTechnicID7
            // 
            this.checkTechnicID7.Enabled = false;
            this.checkTechnicID7.Location = new System.Drawing.Point(214, 56);
            this.checkTechnicID7.Name = "checkTechnicID7";
            this.checkTechnicID7.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID7.TabIndex = 7;
            this.checkTechnicID7.Tag = "technicID7";
            this.checkTechnicID7.Text = "7";
            // 
            // checkTechnicID6
            // 
            this.checkTechnicID6.Enabled = false;
            this.checkTechnicID6.Location = new System.Drawing.Point(153, 56);
            this.checkTechnicID6.Name = "checkTechnicID6";
            this.checkTechnicID6.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID6.TabIndex = 6;
            this.checkTechnicID6.Tag = "technicID6";
            this.checkTechnicID6.Text = "6";
            // 
            // checkTechnicID5
            // 
            this.checkTechnicID5.Enabled = false;
            this.checkTechnicID5.Location = new System.Drawing.Point(94, 56);
            this.checkTechnicID5.Name = "checkTechnicID5";
            this.checkTechnicID5.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID5.TabIndex = 5;
            this.checkTechnicID5.Tag = "technicID5";
            this.checkTechnicID5.Text = "5";
            // 
            // checkTechnicID3
            // 
            this.checkTechnicID3.Enabled = false;
            this.checkTechnicID3.Location = new System.Drawing.Point(214, 29);
            this.checkTechnicID3.Name = "checkTechnicID3";
            this.checkTechnicID3.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID3.TabIndex = 3;
            this.checkTechnicID3.Tag = "technicID3";
            this.checkTechnicID3.Text = "3";
            // 
            // checkTechnicID2
            // 
            this.checkTechnicID2.Enabled = false;
            this.checkTechnicID2.Location = new System.Drawing.Point(153, 29);
            this.checkTechnicID2.Name = "checkTechnicID2";
            this.checkTechnicID2.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID2.TabIndex = 2;
            this.checkTechnicID2.Tag = "technicID2";
            this.checkTechnicID2.Text = "2";
            // 
            // checkTechnicID1
            // 
            this.checkTechnicID1.Enabled = false;
            this.checkTechnicID1.Location = new System.Drawing.Point(94, 29);
            this.checkTechnicID1.Name = "checkTechnicID1";
            this.checkTechnicID1.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID1.TabIndex = 1;
            this.checkTechnicID1.Tag = "technicID1";
            this.checkTechnicID1.Text = "1";
            // 
            // checkTechnicID4
            // 
            this.checkTechnicID4.Enabled = false;
            this.checkTechnicID4.Location = new System.Drawing.Point(35, 56);
            this.checkTechnicID4.Name = "checkTechnicID4";
            this.checkTechnicID4.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID4.TabIndex = 4;
            this.checkTechnicID4.Tag = "technicID4";
            this.checkTechnicID4.Text = "4";
            // 
            // checkTechnicID11
            // 
            this.checkTechnicID11.Enabled = false;
            this.checkTechnicID11.Location = new System.Drawing.Point(214, 83);
            this.checkTechnicID11.Name = "checkTechnicID11";
            this.checkTechnicID11.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID11.TabIndex = 11;
            this.checkTechnicID11.Tag = "technicID11";
            this.checkTechnicID11.Text = "11";
            // 
            // checkTechnicID10
            // 
            this.checkTechnicID10.Enabled = false;
            this.checkTechnicID10.Location = new System.Drawing.Point(153, 83);
            this.checkTechnicID10.Name = "checkTechnicID10";
            this.checkTechnicID10.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID10.TabIndex = 10;
            this.checkTechnicID10.Tag = "technicID10";
            this.checkTechnicID10.Text = "10";
            // 
            // checkTechnicID9
            // 
            this.checkTechnicID9.Enabled = false;
            this.checkTechnicID9.Location = new System.Drawing.Point(94, 83);
            this.checkTechnicID9.Name = "checkTechnicID9";
            this.checkTechnicID9.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID9.TabIndex = 9;
            this.checkTechnicID9.Tag = "technicID9";
            this.checkTechnicID9.Text = "9";
            // 
            // checkTechnicID12
            // 
            this.checkTechnicID12.Enabled = false;
            this.checkTechnicID12.Location = new System.Drawing.Point(35, 111);
            this.checkTechnicID12.Name = "checkTechnicID12";
            this.checkTechnicID12.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID12.TabIndex = 12;
            this.checkTechnicID12.Tag = "technicID12";
            this.checkTechnicID12.Text = "12";
            // 
            // checkTechnicID13
            // 
            this.checkTechnicID13.Enabled = false;
            this.checkTechnicID13.Location = new System.Drawing.Point(94, 111);
            this.checkTechnicID13.Name = "checkTechnicID13";
            this.checkTechnicID13.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID13.TabIndex = 13;
            this.checkTechnicID13.Tag = "technicID13";
            this.checkTechnicID13.Text = "13";
            // 
            // checkTechnicID14
            // 
            this.checkTechnicID14.Enabled = false;
            this.checkTechnicID14.Location = new System.Drawing.Point(153, 111);
            this.checkTechnicID14.Name = "checkTechnicID14";
            this.checkTechnicID14.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID14.TabIndex = 14;
            this.checkTechnicID14.Tag = "technicID14";
            this.checkTechnicID14.Text = "14";
            // 
            // checkTechnicID15
            // 
            this.checkTechnicID15.Enabled = false;
            this.checkTechnicID15.Location = new System.Drawing.Point(214, 111);
            this.checkTechnicID15.Name = "checkTechnicID15";
            this.checkTechnicID15.Size = new System.Drawing.Size(48, 16);
            this.checkTechnicID15.TabIndex = 15;
            this.checkTechnicID15.Tag = "technicID15";
            this.checkTechnicID15.Text = "15";
            // 
            // groupCommon
            // 
            this.groupCommon.Controls.Add(this.labelFirmwareVersionValue);
            this.groupCommon.Controls.Add(this.labelFirmwareVerion);
            this.groupCommon.Controls.Add(this.textBoxName);
            this.groupCommon.Controls.Add(this.labelName);
            this.groupCommon.Controls.Add(this.labelIPAddress);
            this.groupCommon.Location = new System.Drawing.Point(6, 8);
            this.groupCommon.Name = "groupCommon";
            this.groupCommon.Size = new System.Drawing.Size(285, 78);
            this.groupCommon.TabIndex = 0;
            this.groupCommon.TabStop = false;
            this.groupCommon.Text = "Common";
            // 
            // labelFirmwareVersionValue
            // 
            this.labelFirmwareVersionValue.BackColor = System.Drawing.SystemColors.Control;
            this.labelFirmwareVersionValue.Location = new System.Drawing.Point(153, 51);
            this.labelFirmwareVersionValue.Name = "labelFirmwareVersionValue";
            this.labelFirmwareVersionValue.Size = new System.Drawing.Size(114, 15);
            this.labelFirmwareVersionValue.TabIndex = 8;
            this.labelFirmwareVersionValue.Tag = "firmwareViersion";
            // 
            // labelFirmwareVerion
            // 
            this.labelFirmwareVerion.Location = new System.Drawing.Point(20, 51);
            this.labelFirmwareVerion.Name = "labelFirmwareVerion";
            this.labelFirmwareVerion.Size = new System.Drawing.Size(110, 15);
            this.labelFirmwareVerion.TabIndex = 7;
            this.labelFirmwareVerion.Text = "Firmware Version :";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(147, 18);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(123, 21);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.Tag = "label";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(20, 21);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(88, 15);
            this.labelName.TabIndex = 5;
            this.labelName.Text = "Device Name : ";
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.Location = new System.Drawing.Point(20, 46);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(88, 15);
            this.labelIPAddress.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.expansionCardComboBox);
            this.groupBox1.Location = new System.Drawing.Point(6, 92);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(285, 56);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Expansion Card";
            // 
            // expansionCardComboBox
            // 
            this.expansionCardComboBox.FormattingEnabled = true;
            this.expansionCardComboBox.Location = new System.Drawing.Point(68, 23);
            this.expansionCardComboBox.MaxDropDownItems = 5;
            this.expansionCardComboBox.Name = "expansionCardComboBox";
            this.expansionCardComboBox.Size = new System.Drawing.Size(195, 23);
            this.expansionCardComboBox.TabIndex = 0;
            this.expansionCardComboBox.Tag = "expansionCard";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.serialPortNumber);
            this.groupBox3.Controls.Add(this.serialEnabledCheckBox);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Location = new System.Drawing.Point(298, 116);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(264, 188);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Serial Communications";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(170, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "Port Number:";
            // 
            // serialPortNumber
            // 
            this.serialPortNumber.Location = new System.Drawing.Point(173, 32);
            this.serialPortNumber.Maximum = new decimal(new int[] {
            10099,
            0,
            0,
            0});
            this.serialPortNumber.Minimum = new decimal(new int[] {
            10003,
            0,
            0,
            0});
            this.serialPortNumber.Name = "serialPortNumber";
            this.serialPortNumber.Size = new System.Drawing.Size(76, 21);
            this.serialPortNumber.TabIndex = 1;
            this.serialPortNumber.Tag = "serialPortNumber";
            this.serialPortNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.serialPortNumber.Value = new decimal(new int[] {
            10055,
            0,
            0,
            0});
            // 
            // serialEnabledCheckBox
            // 
            this.serialEnabledCheckBox.AutoSize = true;
            this.serialEnabledCheckBox.Location = new System.Drawing.Point(23, 21);
            this.serialEnabledCheckBox.Name = "serialEnabledCheckBox";
            this.serialEnabledCheckBox.Size = new System.Drawing.Size(140, 19);
            this.serialEnabledCheckBox.TabIndex = 0;
            this.serialEnabledCheckBox.Tag = "serialCommunicationEnabled";
            this.serialEnabledCheckBox.Text = "Enable Serial over IP";
            this.serialEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ComboBoxParity);
            this.groupBox4.Controls.Add(this.ComboBoxBitLength);
            this.groupBox4.Controls.Add(this.ComboBoxBaudrate);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Location = new System.Drawing.Point(10, 62);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(244, 117);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "RS 232 Settings";
            this.groupBox4.Visible = false;
            // 
            // ComboBoxParity
            // 
            this.ComboBoxParity.FormattingEnabled = true;
            this.ComboBoxParity.Items.AddRange(new object[] {
            "None",
            "Even",
            "Odd"});
            this.ComboBoxParity.Location = new System.Drawing.Point(109, 82);
            this.ComboBoxParity.Name = "ComboBoxParity";
            this.ComboBoxParity.Size = new System.Drawing.Size(121, 23);
            this.ComboBoxParity.TabIndex = 2;
            // 
            // ComboBoxBitLength
            // 
            this.ComboBoxBitLength.FormattingEnabled = true;
            this.ComboBoxBitLength.Items.AddRange(new object[] {
            "8",
            "7"});
            this.ComboBoxBitLength.Location = new System.Drawing.Point(109, 55);
            this.ComboBoxBitLength.Name = "ComboBoxBitLength";
            this.ComboBoxBitLength.Size = new System.Drawing.Size(121, 23);
            this.ComboBoxBitLength.TabIndex = 1;
            // 
            // ComboBoxBaudrate
            // 
            this.ComboBoxBaudrate.FormattingEnabled = true;
            this.ComboBoxBaudrate.Items.AddRange(new object[] {
            "115200",
            "57600",
            "38400",
            "19200",
            "9600",
            "4800",
            "2400"});
            this.ComboBoxBaudrate.Location = new System.Drawing.Point(109, 29);
            this.ComboBoxBaudrate.Name = "ComboBoxBaudrate";
            this.ComboBoxBaudrate.Size = new System.Drawing.Size(121, 23);
            this.ComboBoxBaudrate.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(43, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 15);
            this.label5.TabIndex = 8;
            this.label5.Text = "Parity:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(43, 58);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 15);
            this.label6.TabIndex = 7;
            this.label6.Text = "Bit Length:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(43, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 15);
            this.label7.TabIndex = 6;
            this.label7.Text = "Baud Rate:";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.NetworkSetupButton);
            this.groupBox5.Controls.Add(this.numericFrontIPAddress);
            this.groupBox5.Controls.Add(this.labelFrontIPAddressPrefix);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Location = new System.Drawing.Point(298, 8);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(263, 102);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "ControlSpace Network";
            // 
            // NetworkSetupButton
            // 
            this.NetworkSetupButton.Location = new System.Drawing.Point(149, 59);
            this.NetworkSetupButton.Name = "NetworkSetupButton";
            this.NetworkSetupButton.Size = new System.Drawing.Size(97, 25);
            this.NetworkSetupButton.TabIndex = 1;
            this.NetworkSetupButton.Text = "Network Setup";
            this.NetworkSetupButton.UseVisualStyleBackColor = true;
            this.NetworkSetupButton.Click += new System.EventHandler(this.NetworkSetupButton_Click);
            // 
            // numericFrontIPAddress
            // 
            this.numericFrontIPAddress.Location = new System.Drawing.Point(202, 23);
            this.numericFrontIPAddress.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.numericFrontIPAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericFrontIPAddress.Name = "numericFrontIPAddress";
            this.numericFrontIPAddress.Size = new System.Drawing.Size(44, 21);
            this.numericFrontIPAddress.TabIndex = 0;
            this.numericFrontIPAddress.Tag = "address";
            this.numericFrontIPAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelFrontIPAddressPrefix
            // 
            this.labelFrontIPAddressPrefix.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFrontIPAddressPrefix.Location = new System.Drawing.Point(120, 24);
            this.labelFrontIPAddressPrefix.Name = "labelFrontIPAddressPrefix";
            this.labelFrontIPAddressPrefix.Size = new System.Drawing.Size(75, 18);
            this.labelFrontIPAddressPrefix.TabIndex = 26;
            this.labelFrontIPAddressPrefix.Tag = "ipAddress";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(25, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "IP Address: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RedlinePropertyDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(570, 308);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupConnection);
            this.Controls.Add(this.groupCommon);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RedlinePropertyDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Properties";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.groupConnection.ResumeLayout(false);
            this.groupCommon.ResumeLayout(false);
            this.groupCommon.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serialPortNumber)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericFrontIPAddress)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region NetworkPropertySheet Helpers

        /// <summary>
        /// Recursively binds a control and all of its descendants. A control is bound only if its
        /// Tag is a string naming a property the ESP returns. Untagged or unknown controls are
        /// skipped, but their children are still visited. For example, textBoxName carries the Tag
        /// "label", so it binds to the ESP property of that name if one exists.
        /// </summary>
        private void InitializeGUIComponents(Control control)
        {
            if (control == null) { return; }

            // Check to see if this is a creatorProperty
            string targetPropName = control.Tag as string;
            if (targetPropName != null)
            {
                CreatorProperty targetProp = OwnerESP.GetProperty(targetPropName);
                if (targetProp != null)
                {
                    if (control is TextBox)
                    {
                        // control.Tag already contains targetPropName

                        TextBox textBox = control as TextBox;
                        // A text box commits on losing focus or on Enter, not on each keystroke,
                        // so half-typed text is never written to the property.
                        textBox.LostFocus += new EventHandler(OnControlValueChanged);
                        textBox.KeyDown += new KeyEventHandler(OnKeyDownTextBox);

                    }
                    else if (control is ComboBox)
                    {
                        // control.Tag already contains targetPropName

                        ComboBox comboBox = control as ComboBox;
                        // fill list of enumeration items
                        if (targetProp.PropertyType.IsEnum)
                        {
                            // Enum properties list the converter's labels. SyncFromNodeProperty
                            // later selects by these same strings, so the labels and the
                            // converter's ConvertToString output must match exactly.
                            foreach (string value in Norvivex.Creator.Converters.LabeledEnumConverter.StandardLabels(targetProp.Converter))
                            {
                                comboBox.Items.Add(value);
                            }
                        }
                        comboBox.SelectedIndexChanged += new EventHandler(OnControlValueChanged);
                        comboBox.Enter += new EventHandler(OnComboBoxEnter);

                    }
                    else if (control is NumericUpDown)
                    {
                        // control.Tag already contains targetPropName

                        if (targetProp.LimitProperty != null &&
                            targetProp.LimitProperty.Max != null &&
                            targetProp.LimitProperty.Min != null &&
                            targetProp.LimitProperty.Step != null)
                        {
                            // Limits arrive as objects and pass through their string form to
                            // double and then to decimal. For example, a Max of 254 becomes "254",
                            // then 254.0, then 254m. ValueChanged is hooked only when Max, Min and
                            // Step are all present; otherwise edits in that box are never written
                            // back.
                            decimal max = new decimal(double.Parse(targetProp.LimitProperty.Max.ToString()));
                            decimal min = new decimal(double.Parse(targetProp.LimitProperty.Min.ToString()));
                            decimal step = new decimal(double.Parse(targetProp.LimitProperty.Step.ToString()));
                            NumericUpDown inputControl = control as NumericUpDown;
                            inputControl.Maximum = max;
                            inputControl.Minimum = min;
                            inputControl.Increment = step;
                            inputControl.ValueChanged += new EventHandler(OnControlValueChanged);
                        }

                    }
                    else if (control is CheckBox)
                    {
                        // control.Tag already contains targetPropName
                        CheckBox checkBox = control as CheckBox;
                        checkBox.CheckedChanged += new EventHandler(OnControlValueChanged);
                    }
                    else if (control is RadioButton)
                    {
                        // control.Tag already contains targetPropName
                        RadioButton radioButton = control as RadioButton;
                        radioButton.CheckedChanged += new EventHandler(OnControlValueChanged);
                    }

                    // The value is loaded after the change handlers are attached. Loading a
                    // ComboBox, NumericUpDown or CheckBox can therefore raise its change event and
                    // write the same value straight back to the property.
                    SyncFromNodeProperty(control);

                } // if (targetProp != null)
            }

            // Every NumericUpDown gets this handler, tagged or not, including serialPortNumber.
            if (control is NumericUpDown)
            {
                ((NumericUpDown)control).LostFocus += new EventHandler(OnUpDownLostFocus);
            }

            // Iterate through child controls
            foreach (Control childControl in control.Controls)
            {
                InitializeGUIComponents(childControl);
            }
        }

        private void UpdateRoutingSlotsUsed(int point)
        {
        }

        /// <summary>
        /// Copies a property's current value into one control, choosing the conversion by control
        /// type, and then sets Enabled from the property's ReadOnly flag. It returns quietly for
        /// controls with no tag, an empty tag or no matching property.
        /// </summary>
        private void SyncFromNodeProperty(Control control)
        {
            if (control == null) { return; }

            string targetPropName = control.Tag as string;
            if (targetPropName == null || (targetPropName.Length == 0))
            {
                // Don't bother if this is not a creatorProperty
                return;
            }

            CreatorProperty targetProp = OwnerESP.GetProperty(targetPropName);
            if (targetProp == null)
            {
                // Don't bother if this control does not have a corresponding CreatorProperty
                return;
            }

            if (control is TextBox)
            {
                TextBox textBox = control as TextBox;
                string str = targetProp.Converter.ConvertToString(targetProp.GetValue());
                textBox.Text = str;
                textBox.Refresh();

            }
            else if (control is ComboBox)
            {
                ComboBox comboBox = control as ComboBox;
                // An IN4OUT4_NEW value is shown under the IN4OUT4 label. The change handler is
                // detached around the assignment so that showing the older label does not write
                // IN4OUT4 back into the property.
                if (targetProp.GetValue().Equals(NetworkNode.IOCardType.IN4OUT4_NEW))		//when set to 4&4, much show previous legacy value for override
                {
                    comboBox.SelectedIndexChanged -= new EventHandler(OnControlValueChanged);
                    comboBox.SelectedItem = targetProp.Converter.ConvertToString(NetworkNode.IOCardType.IN4OUT4);
                    comboBox.SelectedIndexChanged += new EventHandler(OnControlValueChanged);
                }
                else
                {
                    comboBox.SelectedItem = targetProp.Converter.ConvertToString(targetProp.GetValue());
                }
                // Runs on every combo box sync, so the routing slot count is recomputed each time
                // a card selection is displayed.
                UpdateRoutingSlotsUsed(OwnerESP.CalculateRoutingSlotsUsed());

            }
            else if (control is NumericUpDown)
            {
                NumericUpDown upDownBox = control as NumericUpDown;
                // The value passes through the converter to double, then through its string form
                // to decimal. A value outside the box's Minimum and Maximum makes the Value setter
                // throw ArgumentOutOfRangeException.
                double value = double.Parse(targetProp.Converter.ConvertTo(targetProp.GetValue(), typeof(double)).ToString());
                decimal newValue = new decimal(value);
                upDownBox.Value = newValue;

            }
            else if (control is Label)
            {
                Label Label = control as Label;
                // FrontIPAddress (label) is sync-ed here
                if (Label == labelFrontIPAddressPrefix)
                {
                    // Only the first three octets go into the prefix label; the last octet comes
                    // from the separate "address" property in numericFrontIPAddress. For example,
                    // a value of the form a.b.c.d becomes the text "a.b.c.". A value without
                    // exactly four parts leaves the label unchanged.
                    string ipAddress = targetProp.Converter.ConvertToString(targetProp.GetValue());
                    string[] ipAddressParts = ipAddress.Split(new char[] { '.' });
                    if (ipAddressParts.Length == 4)
                    {
                        Label.Text = ipAddressParts[0] + "." +
                                              ipAddressParts[1] + "." +
                                              ipAddressParts[2] + ".";
                        // Keeps the octet box 2 pixels to the right of the prefix label, whatever
                        // width the prefix text has.
                        numericFrontIPAddress.Left = Label.Right + 2;
                    }

                }

                // Other labels are sync-ed here
                else
                {
                    // Any other bound label, such as the firmware version value, simply shows the
                    // converter's string.
                    string port = targetProp.Converter.ConvertToString(targetProp.GetValue());
                    Label.Text = port;
                }
            }
            else if (control is CheckBox)
            {
                CheckBox checkBox = control as CheckBox;
                // The converter's string is parsed as a bool. Boolean.Parse accepts "True" or
                // "False" in any case and throws FormatException on anything else.
                bool destinationCfgFlag = Boolean.Parse(targetProp.Converter.ConvertToString(targetProp.GetValue()));
                checkBox.Checked = destinationCfgFlag;
            }

            // Labels are left enabled here so that read-only values stay readable instead of
            // greyed out.
            if (!(control is Label))
            {
                control.Enabled = !targetProp.ReadOnly;
            }

        }

        /// <summary>
        /// Writes one control's value into its property and then reads it back, so the control
        /// shows the value as the property stored or converted it. TextBox passes its raw string,
        /// ComboBox its selected label, NumericUpDown a decimal and CheckBox a bool. Labels and
        /// radio buttons have no branch here and write nothing.
        /// </summary>
        private void SyncToNodeProperty(Control control)
        {
            if (control == null) { return; }

            string targetPropName = control.Tag as string;
            if (targetPropName == null || (targetPropName.Length == 0))
            {
                // Don't bother if this is not a creatorProperty
                return;
            }

            CreatorProperty targetProp = OwnerESP.GetProperty(targetPropName);
            if (targetProp == null)
            {
                // Don't bother if this control does not have a corresponding CreatorProperty
                return;
            }

            // Control forces sync to the ESP
            if (control is TextBox)
            {
                TextBox textBox = control as TextBox;
                targetProp.SetValue(textBox.Text) ;

            }
            else if (control is ComboBox)
            {
                ComboBox comboBox = control as ComboBox;
                // A combo box with no selection, for example one whose typed text matches no item,
                // writes nothing.
                if (comboBox.SelectedItem != null)
                {
                    targetProp.SetValue(comboBox.SelectedItem);
                }

            }
            else if (control is NumericUpDown)
            {

                NumericUpDown upDownBox = control as NumericUpDown;
                targetProp.SetValue(upDownBox.Value);

            }
            else if (control is CheckBox)
            {
                CheckBox checkBox = control as CheckBox;
                targetProp.SetValue(checkBox.Checked);
            }

            // The read-back also re-applies Enabled from the property's ReadOnly flag.
            SyncFromNodeProperty(control);


        }

        #endregion

        #region UI Event Handlers

        // ----------------------------------------------------
        // -- Control generated events
        // ----------------------------------------------------

        private void OnControlValueChanged(object sender, EventArgs args)
        {
            // This one handler serves every bound control; the sender's Tag decides which property
            // is written.
            SyncToNodeProperty(sender as Control);
        }

        // ----------------------------------------------------
        // -- Node generated Events
        // ----------------------------------------------------

        private void OnPropertyReadOnlyChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Events that belong to another owner object are ignored. Unlike SyncFromNodeProperty,
            // this also enables or disables labels bound to the property.
            if (args == null) { return; }
            if (args.OwnerObject == null) { return; }
            if (args.OwnerObject != OwnerESP) { return; }
            if (args.Property == null) { return; }

            // Sync with UI
            Control[] controlsList = FindControls(args.Property.Name);
            foreach (Control control in controlsList)
            {
                control.Enabled = !args.Property.IsReadOnly;
            }

        }

        /// <summary>
        /// Every control bound to the changed property is refreshed. The lookup is cached, so
        /// repeated events for the same name do not walk the form again.
        /// </summary>
        private void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null) { return; }
            if (args.OwnerObject == null) { return; }
            if (args.OwnerObject != OwnerESP) { return; }
            if (args.Property == null) { return; }
            // Sync with UI
            Control[] controlsList = FindControls(args.Property.Name);
            foreach (Control control in controlsList)
            {
                SyncFromNodeProperty(control);
            }
        }

        private void OnCloseForm(object sender, System.EventArgs args)
        {
            Dispose();
        }

        // ----------------------------------------------------
        // -- Win32 generated events
        // ----------------------------------------------------

        private void OnKeyDownTextBox(object sender, KeyEventArgs args)
        {

            // KeyData includes modifier keys, so only a plain Enter counts; Shift+Enter, for
            // example, is ignored.
            if (sender == null) { return; }
            TextBox eventSender = sender as TextBox;
            if (eventSender == null) { return; }
            if (args == null) { return; }
            Keys KeyData = args.KeyData;
            if (KeyData != Keys.Return)
            {
                return;
            }

            OnControlValueChanged(eventSender, EventArgs.Empty);
        }

        private void OnUpDownLostFocus(object sender, EventArgs args)
        {
            NumericUpDown eventSender = sender as NumericUpDown;
            if (eventSender == null) { return; }
            // The self-assignment goes through the Value getter and setter, so text typed into the
            // box is turned into Value and shown again in the control's own format.
            eventSender.Value = eventSender.Value;
        }

        /// <summary>
        /// Trims CobraNet entries from a card combo box each time it gains focus. It first counts
        /// how many of slots 1 to 8 hold a type whose name starts with COBRANET. If the count is
        /// above zero, each CobraNet label other than the current text is removed until the current
        /// text matches one. A match rebuilds the full list, and later CobraNet labels are then
        /// kept. If the count is zero, any missing CobraNet labels are appended. For example, if
        /// slot 3 holds a CobraNet card and this box shows a non-CobraNet card, every CobraNet
        /// label is removed.
        /// </summary>
        private void OnComboBoxEnter(object sender, System.EventArgs args) {
            ComboBox comboBox = sender as ComboBox;
            if(comboBox == null) { return; }
            // count the number of CobraNet cards (count is variable)
            int l_count = 0;
            for (int i = 1; i <= 8; i++) {
                // The indexer value must be an IOCardType; a value of any other type makes this
                // cast throw InvalidCastException.
                NetworkNode.IOCardType type = (NetworkNode.IOCardType)OwnerESP["slot" + i];
                if (type.ToString().StartsWith("COBRANET")) {
                    l_count++;
                }
            }
            // Only bound combo boxes get this handler, so Tag is a property name here.
            CreatorProperty creatorPropertyItem = OwnerESP.GetProperty(comboBox.Tag.ToString());
            bool matchFound = false;
            foreach (object obj in Enum.GetValues(creatorPropertyItem.PropertyType)) {
                if (obj.ToString().StartsWith("COBRANET")) {
                    string sObj = creatorPropertyItem.Converter.ConvertToString(obj);
                    if (l_count > 0) {
                        if (comboBox.Text != sObj) {
                            if (!matchFound && comboBox.Items.Contains(sObj)) {
                                comboBox.Items.Remove(sObj);
                            }
                        }
                        else {
                            // the currently selected item
                            // we found a match, rebuild the dropdown list so this item is included
                            object selectedItem = comboBox.SelectedItem;	// capture, because Clear() operation will clear selection
                            comboBox.Items.Clear();
                            foreach (string value in Norvivex.Creator.Converters.LabeledEnumConverter.StandardLabels(creatorPropertyItem.Converter)) {
                                comboBox.Items.Add(value);
                            }
                            comboBox.SelectedItem = selectedItem;	// restore previous selection
                            matchFound = true;
                        }
                    }
                    else {
                        // re-add the list value if it was removed
                        if (!comboBox.Items.Contains(sObj)) {
                            // A re-added label goes to the end, so the list order can differ from
                            // the enum order.
                            comboBox.Items.Add(sObj);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// This method searches through all controls for the given targetPropName,
        /// looking at controls whose tag holds a property name.
        /// </summary>
        /// <param name="targetPropName"></param>
        /// <returns></returns>
        protected Control[] FindControls(string targetPropName)
        {

            // Lookups are cached per property name, including empty results. The cache assumes the
            // control tree stays the same after the first lookup, so controls added later are
            // never found.
            Control[] returnControls;

            // Make sure that the found controls is cached.
            if (_controlsCache.ContainsKey(targetPropName))
            {
                returnControls = _controlsCache[targetPropName] as Control[];
            }
            else
            {
                returnControls = FindControls(this, targetPropName, new ArrayList());
                _controlsCache[targetPropName] = returnControls;
            }

            return returnControls;
        }

        private Control[] FindControls(Control targetControl, string targetPropName, ArrayList returnList)
        {

            if (targetControl != null)
            {
                string tagString = targetControl.Tag as string;
                if (tagString != null && tagString == targetPropName)
                {
                    returnList.Add(targetControl);
                }
                foreach (Control childControl in targetControl.Controls)
                {
                    FindControls(childControl, targetPropName, returnList);
                }
            }

            // Each recursive level builds an array from the shared list; only the outermost array
            // is returned to the caller.
            return returnList.ToArray(typeof(Control)) as Control[];

        }

        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            Keys KeyData = args.KeyData;
            if (KeyData != Keys.Escape)
            {
                return;
            }

            // Close raises Closing, so pressing Escape also goes through UpdateSettings.
            Close();
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Serial settings are saved whenever the dialog closes through Close, whether by
            // Escape or by the window's close box.
            UpdateSettings();
        }


        private void NetworkSetupButton_Click(object sender, EventArgs e)
        {
            // Hands the request to the IDEForm singleton along with this button's sender and event
            // arguments.
            IDEForm.Instance.OnSystemNetworkSetup(sender, e);
        }

        #region Private/Protected Properties

        private ESP OwnerESP
        {
            get { return _ownerESP; }
        }

        #endregion

        #region Serial

        private void PopulateSerial()
        {

            // When the IDE is offline the combo boxes show "unknown" and settings stays null.
            // Because "unknown" matches no item, SelectedItem stays null, and UpdateSettings then
            // returns before touching settings.
            if (!IDEForm.Instance.IsOnline)
            {
                ComboBoxBaudrate.Text = "unknown";
                ComboBoxBitLength.Text = "unknown";
                ComboBoxParity.Text = "unknown";
                ComboBoxBaudrate.Enabled = false;
                ComboBoxBitLength.Enabled = false;
                ComboBoxParity.Enabled = false;
                return;
            }
            // The device is online but not found on the network: the boxes are disabled and keep
            // whatever they already show.
            if (!IDEForm.Instance.OnTheNetwork(OwnerESP))
            {
                ComboBoxBaudrate.Enabled = false;
                ComboBoxBitLength.Enabled = false;
                ComboBoxParity.Enabled = false;
                return;
            }
            // The fetched object is kept so that UpdateSettings can compare against it and send
            // the same object back after changing it.
            settings = IDEForm.Instance.GetSerialPortSettings(OwnerESP);
            if (settings == null)
            {
                return;
            }
            // if serial port cfg allows, update settings
            ComboBoxBaudrate.Text = settings.BaudRate.ToString();
            // Setting Text to a string equal to an item selects that item. For example, a baud
            // rate of 9600 selects the "9600" entry, which UpdateSettings later reads back through
            // SelectedItem.
            ComboBoxBitLength.Text = settings.BitLength.ToString();
            ComboBoxParity.Text = settings.Parity.ToString();

        }

        /// <summary>
        /// Runs on closing. It needs a selection in all three serial boxes and the device on the
        /// network. It parses each selection as an int, updates only the fields that differ from
        /// the cached settings, and sends them only if at least one field changed.
        /// </summary>
        private void UpdateSettings()
        {
            if (ComboBoxBaudrate.SelectedItem == null || ComboBoxBitLength.SelectedItem == null || ComboBoxParity.SelectedItem == null)
            {
                return;
            }
            if (!IDEForm.Instance.OnTheNetwork(OwnerESP))
            {
                return;
            }
            int newBaudrate = int.Parse(ComboBoxBaudrate.SelectedItem.ToString());
            int newBitLength = int.Parse(ComboBoxBitLength.SelectedItem.ToString());
            int newParity = int.Parse(ComboBoxParity.SelectedItem.ToString());
            // One flag covers all three fields, so a single call sends every change together.
            bool changed = false;
            if (newBaudrate != settings.BaudRate)
            {
                changed = true;
                settings.BaudRate = newBaudrate;
            }
            if (newBitLength != settings.BitLength)
            {
                changed = true;
                settings.BitLength = newBitLength;
            }
            if (newParity != settings.Parity)
            {
                changed = true;
                settings.Parity = newParity;
            }
            if (changed)
            {
                IDEForm.Instance.SetSerialPortSettings(OwnerESP, settings);
            }
        }
        #endregion

        #region Private Member Variables

        private ESP _ownerESP;
        /// <summary>
        /// Maps a property name to its Control[] of bound controls; an entry is added on the first
        /// FindControls call for that name.
        /// </summary>
        private Hashtable _controlsCache = new Hashtable(); // key == propertyName, Value == Control
        /// <summary>
        /// Stays null until PopulateSerial gets a result from IDEForm.
        /// </summary>
        private SerialPortSettingsInfo settings;

        #endregion

        #region Private Controls

        private System.Windows.Forms.GroupBox groupConnection;
        private System.Windows.Forms.GroupBox groupCommon;

        private System.Windows.Forms.Label labelFirmwareVerion;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelIPAddress;

        private System.Windows.Forms.Label labelTechnicID0;
        private System.Windows.Forms.CheckBox checkTechnicID8;
        private System.Windows.Forms.CheckBox checkTechnicID7;
        private System.Windows.Forms.CheckBox checkTechnicID6;
        private System.Windows.Forms.CheckBox checkTechnicID5;
        private System.Windows.Forms.CheckBox checkTechnicID3;
        private System.Windows.Forms.CheckBox checkTechnicID2;
        private System.Windows.Forms.CheckBox checkTechnicID1;
        private System.Windows.Forms.CheckBox checkTechnicID4;
        private System.Windows.Forms.CheckBox checkTechnicID11;
        private System.Windows.Forms.CheckBox checkTechnicID10;
        private System.Windows.Forms.CheckBox checkTechnicID9;
        private System.Windows.Forms.CheckBox checkTechnicID12;
        private System.Windows.Forms.CheckBox checkTechnicID13;
        private System.Windows.Forms.CheckBox checkTechnicID14;
        private System.Windows.Forms.CheckBox checkTechnicID15;
        private System.Windows.Forms.Label labelFirmwareVersionValue;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox expansionCardComboBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox serialEnabledCheckBox;
        private System.Windows.Forms.ComboBox ComboBoxParity;
        private System.Windows.Forms.ComboBox ComboBoxBitLength;
        private System.Windows.Forms.ComboBox ComboBoxBaudrate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button NetworkSetupButton;
        private System.Windows.Forms.NumericUpDown numericFrontIPAddress;
        private System.Windows.Forms.Label labelFrontIPAddressPrefix;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown serialPortNumber;

        #endregion

    }
}
