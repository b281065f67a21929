/*
 * Shows and edits the settings of one Gonzo device node through a fixed form. Each bound control
 * holds a property name in its Tag: the tree walk fills enum lists, attaches change handlers and
 * copies each value in from the model. User edits go out through SyncToNodeProperty, which then
 * reads the stored value back into the control. Model change events come in through FindControls,
 * which finds controls by tag and caches the result, and are copied into those controls.
 * Output-configuration combos take a separate path that may warn about limiter changes, guarded by
 * the from_user_action flag. The owner-event subscriptions made in the constructor are removed in
 * Dispose.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;


using Norvivex.Creator.Properties;
using Norvivex.Creator.General;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{

    public partial class GonzoPropertyDialog : System.Windows.Forms.Form
    {
        # region WinDev Defined variables
        private System.Windows.Forms.GroupBox groupCommon;
		private System.Windows.Forms.Label labelFirmwareVerion;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.GroupBox groupOutputConfig;
        private System.Windows.Forms.ComboBox comboSlot7;
        private System.Windows.Forms.ComboBox comboSlot5;
        private System.Windows.Forms.Label labelSlot7;
        private System.Windows.Forms.Label labelSlot5;
        private System.Windows.Forms.ComboBox comboSlot3;
        private System.Windows.Forms.ComboBox comboSlot1;
        private System.Windows.Forms.Label labelSlot3;
        private System.Windows.Forms.Label labelSlot1;
		private System.Windows.Forms.Label labelFirmwareVersionValue;
		/// <summary>
		/// Designer component container; Dispose releases it only when called with disposing set.
		/// </summary>
		private System.ComponentModel.Container components;
        private System.Windows.Forms.Button OutputConfigApplyButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox NetworkTypeComboBox;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Shares the tag "address" with numericUpDown1, so both controls bind to one property;
        /// which of them shows is chosen by the visibility of groupBox2 or groupBox3 in the
        /// constructor.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericIPAddress;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox brightnessComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox digitalCardComboBox;
        private System.Windows.Forms.CheckBox alarmsEnable;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button DigitalCardSetupButton;
        private System.Windows.Forms.Button WinkButton;
        private System.Windows.Forms.Button NetworkSetupButton;
        /// <summary>
        /// The tag, not the field name, picks the bound property, and the numbering runs in
        /// reverse: lockDigit1 binds to "lockDigit5" and lockDigit5 binds to "lockDigit1".
        /// </summary>
        private System.Windows.Forms.NumericUpDown lockDigit1;
        private System.Windows.Forms.NumericUpDown lockDigit2;
        private System.Windows.Forms.NumericUpDown lockDigit3;
        private System.Windows.Forms.NumericUpDown lockDigit4;
        private System.Windows.Forms.NumericUpDown lockDigit5;
        private System.Windows.Forms.CheckBox panelLockEnable;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelIPAddressPrefix;
        private System.Windows.Forms.Button setupAlarms;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox usePowerOnState;
        private System.Windows.Forms.ComboBox digitalSensitivityComboBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button setupAutoStandby;
        private System.Windows.Forms.CheckBox autoStandbyEnable;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox digitalRangeComboBox;
        private System.Windows.Forms.Label digitalRangeLabel;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label1;
		# endregion

		#region UserDefinedField
		private System.Windows.Forms.Label label6;

        /// <summary>
        /// Maps a property name to the Control[] found for it. It is filled on first lookup and
        /// kept for the dialog's life, so it assumes tags and the control tree never change after
        /// construction. Empty results are cached as well.
        /// </summary>
        Hashtable _controlsCache = new Hashtable();
		/// <summary>
		/// The node whose properties the dialog edits. It is set only by the Gonzo constructor; the
		/// OwnerGonzo getter returns it.
		/// </summary>
		private Gonzo	_ownerGonzo;

        // to disable actions from program itself
        bool from_user_action = true;
		#endregion
		/// <summary>
		/// Builds the designer layout, then replaces the icon loaded from resources with the
		/// application icon and wires Escape to close. It binds no properties; the Gonzo overload
		/// chains here first so that every control exists before binding.
		/// </summary>
		public GonzoPropertyDialog()
		{
			InitializeComponent();

			Icon = Global.GetAppIcon();

            KeyDown += new KeyEventHandler(OnKeyDown);
		}

		/// <summary>
		/// Binds the controls to ownerGonzo, then adjusts which controls show for the channel count
		/// and network state. The owner events are subscribed last, so property changes raised
		/// while the controls are first filled are not routed back into this dialog.
		/// </summary>
		public GonzoPropertyDialog(Gonzo ownerGonzo) : this()
        {
            _ownerGonzo = ownerGonzo;

            // populate property dialog controls;
            InitializeGUIComponents(this);

            // if 4 channel amps
            if (ownerGonzo.NumChannels == 4)
            {
                // A 4-channel unit has only pairs 1-2 and 3-4, so the combos and labels for pairs
                // 5-6 and 7-8 are hidden. Other channel counts keep them and hide the digital
                // range setting instead.
                labelSlot5.Visible = false;
                labelSlot7.Visible = false;
                comboSlot5.Visible = false;
                comboSlot7.Visible = false;
            }
            else
            {
                digitalRangeComboBox.Visible = false;
                digitalRangeLabel.Visible = false;
            }
            
            populateListsFromModel();
            
            // For example, with TitleString "Amp" and LabelString "Left", the caption reads "Amp:
            // Left Properties".
            Text = ownerGonzo.TitleString + ": " + ownerGonzo.LabelString + " Properties";

            bool networkConnected = ownerGonzo.IsConnected;
            bool inUsbMode = ownerGonzo.InUsbMode;

            OutputConfigApplyButton.Enabled = false;
            WinkButton.Enabled = networkConnected;
            // Network setup is offered while the unit is not connected, or while it is connected
            // in USB mode.
            NetworkSetupButton.Enabled = !networkConnected || (inUsbMode == true);

            // Casts the digital card property's value straight to the enum, so that property must
            // hold a DigitalCardType.
            NetworkNode.DigitalCardType digitalCardType = (NetworkNode.DigitalCardType)ownerGonzo.GetProperty(NetworkNode.PROP_DIGITAL_CARD).GetValue();
            bool  digitalCardConnected = (digitalCardType != NetworkNode.DigitalCardType.None);
            
            DigitalCardSetupButton.Enabled = digitalCardConnected;
            bool networked = _ownerGonzo.IsNetworked;
            if (!networked)
            {
                // The non-networked layout swaps the network group for the identification group.
                // Both groups hold a control tagged "address", so only the visible one is edited.
                groupBox2.Visible = false;
                groupBox3.Visible = true;       // '1' address only
            }
            else
            {
                groupBox2.Visible = true;
                groupBox3.Visible = false;
            }
            DigitalCardSetupButton.Enabled = false; // ignore previous init of value - v4.0.3
            // only programmable when offline
            usePowerOnState.Enabled = !networkConnected;

            // The handlers receive changes made to the node anywhere in the program, not just in
            // this dialog.
            OwnerGonzo.PropertyValueChanged += new CreatorPropertyEventHandler(OnPropertyChanged);
            OwnerGonzo.PropertyReadOnlyChanged += new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);
            OwnerGonzo.GoOnlineUSB += new EventHandler(OnGoOnlineUSB);
            OwnerGonzo.CloseForms += new EventHandler(OnCloseForm);
		}

        protected override void Dispose(bool disposing)
        {
            // Removing with a new delegate works because delegates that share the same target and
            // method compare equal. Unsubscribing stops the node from calling into a disposed
            // form.
            OwnerGonzo.PropertyValueChanged -= new CreatorPropertyEventHandler(OnPropertyChanged);
            OwnerGonzo.PropertyReadOnlyChanged -= new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);
            OwnerGonzo.GoOnlineUSB -= new EventHandler(OnGoOnlineUSB);
            OwnerGonzo.CloseForms -= new EventHandler(OnCloseForm);
            
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
		}

		#region VS.NET Design Required Method
		/// <summary>
		/// Designer-built layout. The Tag strings set here are the property names every binding
		/// method looks up. Where a control is configured twice, as digitalCardComboBox is, the
		/// later assignments are the ones that stay.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GonzoPropertyDialog));
            this.groupCommon = new System.Windows.Forms.GroupBox();
            this.labelFirmwareVersionValue = new System.Windows.Forms.Label();
            this.labelFirmwareVerion = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.groupOutputConfig = new System.Windows.Forms.GroupBox();
            this.OutputConfigApplyButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboSlot7 = new System.Windows.Forms.ComboBox();
            this.comboSlot5 = new System.Windows.Forms.ComboBox();
            this.labelSlot7 = new System.Windows.Forms.Label();
            this.labelSlot5 = new System.Windows.Forms.Label();
            this.comboSlot3 = new System.Windows.Forms.ComboBox();
            this.comboSlot1 = new System.Windows.Forms.ComboBox();
            this.labelSlot3 = new System.Windows.Forms.Label();
            this.labelSlot1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.digitalRangeLabel = new System.Windows.Forms.Label();
            this.digitalRangeComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.digitalSensitivityComboBox = new System.Windows.Forms.ComboBox();
            this.digitalCardComboBox = new System.Windows.Forms.ComboBox();
            this.DigitalCardSetupButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.setupAutoStandby = new System.Windows.Forms.Button();
            this.autoStandbyEnable = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.usePowerOnState = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.setupAlarms = new System.Windows.Forms.Button();
            this.lockDigit1 = new System.Windows.Forms.NumericUpDown();
            this.lockDigit2 = new System.Windows.Forms.NumericUpDown();
            this.lockDigit3 = new System.Windows.Forms.NumericUpDown();
            this.lockDigit4 = new System.Windows.Forms.NumericUpDown();
            this.lockDigit5 = new System.Windows.Forms.NumericUpDown();
            this.panelLockEnable = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.alarmsEnable = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.brightnessComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelIPAddressPrefix = new System.Windows.Forms.Label();
            this.WinkButton = new System.Windows.Forms.Button();
            this.NetworkSetupButton = new System.Windows.Forms.Button();
            this.NetworkTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numericIPAddress = new System.Windows.Forms.NumericUpDown();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupCommon.SuspendLayout();
            this.groupOutputConfig.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit5)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericIPAddress)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupCommon
            // 
            this.groupCommon.Controls.Add(this.labelFirmwareVersionValue);
            this.groupCommon.Controls.Add(this.labelFirmwareVerion);
            this.groupCommon.Controls.Add(this.textBoxName);
            this.groupCommon.Controls.Add(this.labelName);
            this.groupCommon.Location = new System.Drawing.Point(6, 8);
            this.groupCommon.Name = "groupCommon";
            this.groupCommon.Size = new System.Drawing.Size(257, 87);
            this.groupCommon.TabIndex = 1;
            this.groupCommon.TabStop = false;
            this.groupCommon.Text = "Common";
            // 
            // labelFirmwareVersionValue
            // 
            this.labelFirmwareVersionValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFirmwareVersionValue.Location = new System.Drawing.Point(108, 56);
            this.labelFirmwareVersionValue.Name = "labelFirmwareVersionValue";
            this.labelFirmwareVersionValue.Size = new System.Drawing.Size(141, 18);
            this.labelFirmwareVersionValue.TabIndex = 8;
            this.labelFirmwareVersionValue.Tag = "firmwareViersion";
            // 
            // labelFirmwareVerion
            // 
            this.labelFirmwareVerion.AutoSize = true;
            this.labelFirmwareVerion.Location = new System.Drawing.Point(9, 58);
            this.labelFirmwareVerion.Name = "labelFirmwareVerion";
            this.labelFirmwareVerion.Size = new System.Drawing.Size(93, 15);
            this.labelFirmwareVerion.TabIndex = 7;
            this.labelFirmwareVerion.Text = "Firmware Vers :";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(108, 24);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(141, 21);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.Tag = "label";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(9, 30);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(90, 15);
            this.labelName.TabIndex = 5;
            this.labelName.Text = "Device Name : ";
            // 
            // groupOutputConfig
            // 
            this.groupOutputConfig.Controls.Add(this.OutputConfigApplyButton);
            this.groupOutputConfig.Controls.Add(this.label6);
            this.groupOutputConfig.Controls.Add(this.label1);
            this.groupOutputConfig.Controls.Add(this.comboSlot7);
            this.groupOutputConfig.Controls.Add(this.comboSlot5);
            this.groupOutputConfig.Controls.Add(this.labelSlot7);
            this.groupOutputConfig.Controls.Add(this.labelSlot5);
            this.groupOutputConfig.Controls.Add(this.comboSlot3);
            this.groupOutputConfig.Controls.Add(this.comboSlot1);
            this.groupOutputConfig.Controls.Add(this.labelSlot3);
            this.groupOutputConfig.Controls.Add(this.labelSlot1);
            this.groupOutputConfig.Location = new System.Drawing.Point(330, 101);
            this.groupOutputConfig.Name = "groupOutputConfig";
            this.groupOutputConfig.Size = new System.Drawing.Size(239, 164);
            this.groupOutputConfig.TabIndex = 4;
            this.groupOutputConfig.TabStop = false;
            this.groupOutputConfig.Text = "Output Configuration";
            // 
            // OutputConfigApplyButton
            // 
            this.OutputConfigApplyButton.Location = new System.Drawing.Point(141, 161);
            this.OutputConfigApplyButton.Name = "OutputConfigApplyButton";
            this.OutputConfigApplyButton.Size = new System.Drawing.Size(80, 25);
            this.OutputConfigApplyButton.TabIndex = 5;
            this.OutputConfigApplyButton.Text = "Apply";
            this.OutputConfigApplyButton.UseVisualStyleBackColor = true;
            this.OutputConfigApplyButton.Visible = false;
            this.OutputConfigApplyButton.Click += new System.EventHandler(this.OutputConfigApplyButton_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(136, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 15);
            this.label6.TabIndex = 9;
            this.label6.Text = "Mode";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "Channels";
            // 
            // comboSlot7
            // 
            this.comboSlot7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSlot7.Location = new System.Drawing.Point(94, 132);
            this.comboSlot7.Name = "comboSlot7";
            this.comboSlot7.Size = new System.Drawing.Size(127, 23);
            this.comboSlot7.TabIndex = 4;
            this.comboSlot7.Tag = "outputConfig7";
            // 
            // comboSlot5
            // 
            this.comboSlot5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSlot5.Location = new System.Drawing.Point(94, 103);
            this.comboSlot5.Name = "comboSlot5";
            this.comboSlot5.Size = new System.Drawing.Size(127, 23);
            this.comboSlot5.TabIndex = 3;
            this.comboSlot5.Tag = "outputConfig5";
            // 
            // labelSlot7
            // 
            this.labelSlot7.AutoSize = true;
            this.labelSlot7.Location = new System.Drawing.Point(25, 138);
            this.labelSlot7.Name = "labelSlot7";
            this.labelSlot7.Size = new System.Drawing.Size(48, 15);
            this.labelSlot7.TabIndex = 7;
            this.labelSlot7.Text = "7 and 8";
            // 
            // labelSlot5
            // 
            this.labelSlot5.AutoSize = true;
            this.labelSlot5.Location = new System.Drawing.Point(25, 109);
            this.labelSlot5.Name = "labelSlot5";
            this.labelSlot5.Size = new System.Drawing.Size(48, 15);
            this.labelSlot5.TabIndex = 5;
            this.labelSlot5.Text = "5 and 6";
            // 
            // comboSlot3
            // 
            this.comboSlot3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSlot3.Location = new System.Drawing.Point(94, 74);
            this.comboSlot3.Name = "comboSlot3";
            this.comboSlot3.Size = new System.Drawing.Size(127, 23);
            this.comboSlot3.TabIndex = 2;
            this.comboSlot3.Tag = "outputConfig3";
            // 
            // comboSlot1
            // 
            this.comboSlot1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSlot1.Location = new System.Drawing.Point(94, 45);
            this.comboSlot1.Name = "comboSlot1";
            this.comboSlot1.Size = new System.Drawing.Size(127, 23);
            this.comboSlot1.TabIndex = 1;
            this.comboSlot1.Tag = "outputConfig1";
            // 
            // labelSlot3
            // 
            this.labelSlot3.AutoSize = true;
            this.labelSlot3.Location = new System.Drawing.Point(25, 80);
            this.labelSlot3.Name = "labelSlot3";
            this.labelSlot3.Size = new System.Drawing.Size(48, 15);
            this.labelSlot3.TabIndex = 3;
            this.labelSlot3.Text = "3 and 4";
            // 
            // labelSlot1
            // 
            this.labelSlot1.AutoSize = true;
            this.labelSlot1.Location = new System.Drawing.Point(25, 51);
            this.labelSlot1.Name = "labelSlot1";
            this.labelSlot1.Size = new System.Drawing.Size(48, 15);
            this.labelSlot1.TabIndex = 1;
            this.labelSlot1.Text = "1 and 2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.digitalRangeLabel);
            this.groupBox1.Controls.Add(this.digitalRangeComboBox);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.digitalSensitivityComboBox);
            this.groupBox1.Controls.Add(this.digitalCardComboBox);
            this.groupBox1.Controls.Add(this.DigitalCardSetupButton);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(6, 101);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(316, 164);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Digital Input";
            // 
            // digitalRangeLabel
            // 
            this.digitalRangeLabel.AutoSize = true;
            this.digitalRangeLabel.Location = new System.Drawing.Point(9, 111);
            this.digitalRangeLabel.Name = "digitalRangeLabel";
            this.digitalRangeLabel.Size = new System.Drawing.Size(97, 15);
            this.digitalRangeLabel.TabIndex = 43;
            this.digitalRangeLabel.Text = "Channel Range:";
            // 
            // digitalRangeComboBox
            // 
            this.digitalRangeComboBox.FormattingEnabled = true;
            this.digitalRangeComboBox.Location = new System.Drawing.Point(109, 106);
            this.digitalRangeComboBox.MaxDropDownItems = 3;
            this.digitalRangeComboBox.Name = "digitalRangeComboBox";
            this.digitalRangeComboBox.Size = new System.Drawing.Size(96, 23);
            this.digitalRangeComboBox.TabIndex = 4;
            this.digitalRangeComboBox.Tag = "digitalRange";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 15);
            this.label11.TabIndex = 39;
            this.label11.Text = "Sensitivity:";
            // 
            // digitalSensitivityComboBox
            // 
            this.digitalSensitivityComboBox.FormattingEnabled = true;
            this.digitalSensitivityComboBox.Location = new System.Drawing.Point(109, 68);
            this.digitalSensitivityComboBox.MaxDropDownItems = 4;
            this.digitalSensitivityComboBox.Name = "digitalSensitivityComboBox";
            this.digitalSensitivityComboBox.Size = new System.Drawing.Size(96, 23);
            this.digitalSensitivityComboBox.TabIndex = 2;
            this.digitalSensitivityComboBox.Tag = "digitalSensitivity";
            // 
            // digitalCardComboBox
            // 
            this.digitalCardComboBox.FormattingEnabled = true;
            this.digitalCardComboBox.Location = new System.Drawing.Point(109, 29);
            this.digitalCardComboBox.MaxDropDownItems = 3;
            this.digitalCardComboBox.Name = "digitalCardComboBox";
            this.digitalCardComboBox.Size = new System.Drawing.Size(96, 23);
            this.digitalCardComboBox.TabIndex = 1;
            this.digitalCardComboBox.Tag = "digitalCard";
            // 
            // DigitalCardSetupButton
            // 
            this.DigitalCardSetupButton.Location = new System.Drawing.Point(214, 106);
            this.DigitalCardSetupButton.Name = "DigitalCardSetupButton";
            this.DigitalCardSetupButton.Size = new System.Drawing.Size(80, 25);
            this.DigitalCardSetupButton.TabIndex = 4;
            this.DigitalCardSetupButton.Text = "Setup";
            this.DigitalCardSetupButton.UseVisualStyleBackColor = true;
            this.DigitalCardSetupButton.Visible = false;
            this.DigitalCardSetupButton.Click += new System.EventHandler(this.DigitalCardSetupButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "Type:";
            // 
            // setupAutoStandby
            // 
            this.setupAutoStandby.Location = new System.Drawing.Point(423, 40);
            this.setupAutoStandby.Name = "setupAutoStandby";
            this.setupAutoStandby.Size = new System.Drawing.Size(74, 24);
            this.setupAutoStandby.TabIndex = 11;
            this.setupAutoStandby.Text = "Setup";
            this.setupAutoStandby.UseVisualStyleBackColor = true;
            this.setupAutoStandby.Click += new System.EventHandler(this.setupAutoStandby_Click);
            // 
            // autoStandbyEnable
            // 
            this.autoStandbyEnable.AutoSize = true;
            this.autoStandbyEnable.Location = new System.Drawing.Point(401, 46);
            this.autoStandbyEnable.Name = "autoStandbyEnable";
            this.autoStandbyEnable.Size = new System.Drawing.Size(15, 14);
            this.autoStandbyEnable.TabIndex = 10;
            this.autoStandbyEnable.Tag = "autoStandbyEnabled";
            this.autoStandbyEnable.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(305, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(82, 15);
            this.label12.TabIndex = 42;
            this.label12.Text = "Auto-Standby:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(422, 69);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(126, 15);
            this.label10.TabIndex = 38;
            this.label10.Text = "Restore Last Settings";
            // 
            // usePowerOnState
            // 
            this.usePowerOnState.AutoSize = true;
            this.usePowerOnState.Location = new System.Drawing.Point(401, 71);
            this.usePowerOnState.Name = "usePowerOnState";
            this.usePowerOnState.Size = new System.Drawing.Size(15, 14);
            this.usePowerOnState.TabIndex = 12;
            this.usePowerOnState.Tag = "usePowerOnState";
            this.usePowerOnState.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(305, 69);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(95, 15);
            this.label9.TabIndex = 36;
            this.label9.Text = "Power Up State:";
            // 
            // setupAlarms
            // 
            this.setupAlarms.Location = new System.Drawing.Point(423, 16);
            this.setupAlarms.Name = "setupAlarms";
            this.setupAlarms.Size = new System.Drawing.Size(74, 24);
            this.setupAlarms.TabIndex = 9;
            this.setupAlarms.Text = "Setup";
            this.setupAlarms.UseVisualStyleBackColor = true;
            this.setupAlarms.Click += new System.EventHandler(this.setupAlarms_Click);
            // 
            // lockDigit1
            // 
            this.lockDigit1.Location = new System.Drawing.Point(249, 69);
            this.lockDigit1.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.lockDigit1.Name = "lockDigit1";
            this.lockDigit1.Size = new System.Drawing.Size(32, 21);
            this.lockDigit1.TabIndex = 7;
            this.lockDigit1.Tag = "lockDigit5";
            this.lockDigit1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lockDigit2
            // 
            this.lockDigit2.Location = new System.Drawing.Point(214, 69);
            this.lockDigit2.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.lockDigit2.Name = "lockDigit2";
            this.lockDigit2.Size = new System.Drawing.Size(32, 21);
            this.lockDigit2.TabIndex = 6;
            this.lockDigit2.Tag = "lockDigit4";
            this.lockDigit2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lockDigit3
            // 
            this.lockDigit3.Location = new System.Drawing.Point(179, 69);
            this.lockDigit3.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.lockDigit3.Name = "lockDigit3";
            this.lockDigit3.Size = new System.Drawing.Size(32, 21);
            this.lockDigit3.TabIndex = 5;
            this.lockDigit3.Tag = "lockDigit3";
            this.lockDigit3.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lockDigit4
            // 
            this.lockDigit4.Location = new System.Drawing.Point(144, 69);
            this.lockDigit4.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.lockDigit4.Name = "lockDigit4";
            this.lockDigit4.Size = new System.Drawing.Size(32, 21);
            this.lockDigit4.TabIndex = 4;
            this.lockDigit4.Tag = "lockDigit2";
            this.lockDigit4.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lockDigit5
            // 
            this.lockDigit5.Location = new System.Drawing.Point(109, 69);
            this.lockDigit5.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.lockDigit5.Name = "lockDigit5";
            this.lockDigit5.Size = new System.Drawing.Size(32, 21);
            this.lockDigit5.TabIndex = 3;
            this.lockDigit5.Tag = "lockDigit1";
            this.lockDigit5.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // panelLockEnable
            // 
            this.panelLockEnable.AutoSize = true;
            this.panelLockEnable.Location = new System.Drawing.Point(109, 50);
            this.panelLockEnable.Name = "panelLockEnable";
            this.panelLockEnable.Size = new System.Drawing.Size(15, 14);
            this.panelLockEnable.TabIndex = 2;
            this.panelLockEnable.Tag = "panelLockEnabled";
            this.panelLockEnable.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 15);
            this.label7.TabIndex = 28;
            this.label7.Text = "Panel Lock:";
            // 
            // digitalCardComboBox
            // 
            this.digitalCardComboBox.FormattingEnabled = true;
            this.digitalCardComboBox.Location = new System.Drawing.Point(109, 24);
            this.digitalCardComboBox.MaxDropDownItems = 5;
            this.digitalCardComboBox.Name = "digitalCardComboBox";
            this.digitalCardComboBox.Size = new System.Drawing.Size(96, 23);
            this.digitalCardComboBox.TabIndex = 1;
            this.digitalCardComboBox.Tag = "digitalCard";
            // 
            // alarmsEnable
            // 
            this.alarmsEnable.AutoSize = true;
            this.alarmsEnable.Location = new System.Drawing.Point(401, 22);
            this.alarmsEnable.Name = "alarmsEnable";
            this.alarmsEnable.Size = new System.Drawing.Size(15, 14);
            this.alarmsEnable.TabIndex = 8;
            this.alarmsEnable.Tag = "alarmsEnabled";
            this.alarmsEnable.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(305, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 15);
            this.label3.TabIndex = 25;
            this.label3.Text = "Alarms:";
            // 
            // brightnessComboBox
            // 
            this.brightnessComboBox.FormattingEnabled = true;
            this.brightnessComboBox.Location = new System.Drawing.Point(108, 19);
            this.brightnessComboBox.MaxDropDownItems = 3;
            this.brightnessComboBox.Name = "brightnessComboBox";
            this.brightnessComboBox.Size = new System.Drawing.Size(96, 23);
            this.brightnessComboBox.TabIndex = 1;
            this.brightnessComboBox.Tag = "panelBrightness";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 15);
            this.label2.TabIndex = 14;
            this.label2.Text = "Display:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelIPAddressPrefix);
            this.groupBox2.Controls.Add(this.WinkButton);
            this.groupBox2.Controls.Add(this.NetworkSetupButton);
            this.groupBox2.Controls.Add(this.NetworkTypeComboBox);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.numericIPAddress);
            this.groupBox2.Controls.Add(this.labelIPAddress);
            this.groupBox2.Location = new System.Drawing.Point(269, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(300, 87);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Network";
            // 
            // labelIPAddressPrefix
            // 
            this.labelIPAddressPrefix.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelIPAddressPrefix.Location = new System.Drawing.Point(77, 56);
            this.labelIPAddressPrefix.Name = "labelIPAddressPrefix";
            this.labelIPAddressPrefix.Size = new System.Drawing.Size(75, 18);
            this.labelIPAddressPrefix.TabIndex = 25;
            this.labelIPAddressPrefix.Tag = "ipAddress";
            // 
            // WinkButton
            // 
            this.WinkButton.Location = new System.Drawing.Point(209, 51);
            this.WinkButton.Name = "WinkButton";
            this.WinkButton.Size = new System.Drawing.Size(80, 25);
            this.WinkButton.TabIndex = 24;
            this.WinkButton.Text = "Wink";
            this.WinkButton.UseVisualStyleBackColor = true;
            this.WinkButton.Click += new System.EventHandler(this.WinkButton_Click);
            // 
            // NetworkSetupButton
            // 
            this.NetworkSetupButton.Location = new System.Drawing.Point(209, 19);
            this.NetworkSetupButton.Name = "NetworkSetupButton";
            this.NetworkSetupButton.Size = new System.Drawing.Size(80, 25);
            this.NetworkSetupButton.TabIndex = 23;
            this.NetworkSetupButton.Text = "Setup";
            this.NetworkSetupButton.UseVisualStyleBackColor = true;
            this.NetworkSetupButton.Click += new System.EventHandler(this.NetworkSetupButton_Click);
            // 
            // NetworkTypeComboBox
            // 
            this.NetworkTypeComboBox.FormattingEnabled = true;
            this.NetworkTypeComboBox.Items.AddRange(new object[] {
            ""});
            this.NetworkTypeComboBox.Location = new System.Drawing.Point(102, 22);
            this.NetworkTypeComboBox.MaxDropDownItems = 2;
            this.NetworkTypeComboBox.Name = "NetworkTypeComboBox";
            this.NetworkTypeComboBox.Size = new System.Drawing.Size(97, 23);
            this.NetworkTypeComboBox.TabIndex = 22;
            this.NetworkTypeComboBox.Tag = "networkType";
            this.NetworkTypeComboBox.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 15);
            this.label5.TabIndex = 21;
            this.label5.Text = "Network Type : ";
            this.label5.Visible = false;
            // 
            // numericIPAddress
            // 
            this.numericIPAddress.Location = new System.Drawing.Point(155, 52);
            this.numericIPAddress.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.numericIPAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericIPAddress.Name = "numericIPAddress";
            this.numericIPAddress.Size = new System.Drawing.Size(44, 21);
            this.numericIPAddress.TabIndex = 7;
            this.numericIPAddress.Tag = "address";
            this.numericIPAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.AutoSize = true;
            this.labelIPAddress.Location = new System.Drawing.Point(6, 56);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(76, 15);
            this.labelIPAddress.TabIndex = 6;
            this.labelIPAddress.Text = "IP Address : ";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.numericUpDown1);
            this.groupBox3.Location = new System.Drawing.Point(269, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(300, 87);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Device Identification";
            this.groupBox3.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(113, 15);
            this.label8.TabIndex = 9;
            this.label8.Text = "Device ID Number :";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(155, 52);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(44, 21);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.Tag = "address";
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.brightnessComboBox);
            this.groupBox4.Controls.Add(this.setupAutoStandby);
            this.groupBox4.Controls.Add(this.autoStandbyEnable);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.usePowerOnState);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.panelLockEnable);
            this.groupBox4.Controls.Add(this.lockDigit5);
            this.groupBox4.Controls.Add(this.lockDigit4);
            this.groupBox4.Controls.Add(this.lockDigit3);
            this.groupBox4.Controls.Add(this.lockDigit2);
            this.groupBox4.Controls.Add(this.lockDigit1);
            this.groupBox4.Controls.Add(this.setupAlarms);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.alarmsEnable);
            this.groupBox4.Location = new System.Drawing.Point(6, 271);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(563, 100);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Misc.";
            // 
            // GonzoPropertyDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(580, 379);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupCommon);
            this.Controls.Add(this.groupOutputConfig);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GonzoPropertyDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Properties";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.groupCommon.ResumeLayout(false);
            this.groupCommon.PerformLayout();
            this.groupOutputConfig.ResumeLayout(false);
            this.groupOutputConfig.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lockDigit5)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericIPAddress)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        // populate dialog
        private void InitializeGUIComponents(Control control)
        {
            // Recursion reaches null only if a caller passes it; the walk itself visits only real
            // child controls.
            if (control == null)
            {
                return;
            }

            // Only controls whose Tag is a string take part in binding. A tag that names no
            // property leaves the control unbound, but its children are still walked below.
            if (control.Tag is string)
            {
                CreatorProperty Property = OwnerGonzo.GetProperty((control.Tag).ToString());

                if (Property != null)
                {
                    if (control as TextBox != null)
                    {
                        TextBox	tb = (control as TextBox);
                        tb.LostFocus += new EventHandler(OnControlValueChanged);
                        tb.KeyDown += new KeyEventHandler(OnKeyDownTextBox);
                    }
                    else if (control as ComboBox != null)
                    {
                        ComboBox cb = (control as ComboBox);

                        if (Property.PropertyType.IsEnum)
                        {
                            // Enum properties get their list from the converter's standard labels.
                            // The combo then holds display strings, and selection and write-back
                            // both work on those strings.
                            foreach (string strEnumValue in LabeledEnumConverter.StandardLabels(Property.Converter))
                            {
                                cb.Items.Add(strEnumValue);
                            }
                        }

                        // Tags outputConfig1, 3, 5 and 7 all contain this text, so the four pair
                        // combos go through the limiter-checking handler rather than the plain
                        // write-back.
                        if (((string)control.Tag).Contains("outputConfig"))
                        {
                            cb.SelectedIndexChanged += new EventHandler(OnOutputConfigChanged);
                        }
                        else
                        {
                            cb.SelectedIndexChanged += new EventHandler(OnControlValueChanged);
                        }
                        if (Property.IsReadOnly)
                        {
                            cb.Enabled = false;
                        }
                    }
                    else if (control as NumericUpDown != null)
                    {
                        // Limits are applied only when the property supplies max, min and step
                        // together. Without all three, the control keeps its designer range and
                        // gets no ValueChanged handler, so its edits are not written to the
                        // property.
                        if ((Property.LimitProperty != null) &&
                            (Property.LimitProperty.Max != null) &&
                            (Property.LimitProperty.Min != null) &&
                            (Property.LimitProperty.Step != null))
                        {
                            decimal dMax = new decimal(double.Parse(Property.LimitProperty.Max.ToString()));
                            decimal dMin = new decimal(double.Parse(Property.LimitProperty.Min.ToString()));
                            decimal dStep = new decimal(double.Parse(Property.LimitProperty.Step.ToString()));

                            NumericUpDown ud = control as NumericUpDown;
                            ud.Maximum = dMax;
                            ud.Minimum = dMin;
                            ud.Increment = dStep;

                            ud.ValueChanged += new EventHandler(OnControlValueChanged);
                        }
                    }
                    else if (control as CheckBox != null)
                    {
                        CheckBox chb = (control as CheckBox);
                        chb.CheckedChanged += new EventHandler(OnControlValueChanged);
                    }
                    else if (control as RadioButton != null)
                    {
                        RadioButton rb = (control as RadioButton);
                        rb.CheckedChanged += new EventHandler(OnControlValueChanged);
                    }
                    
                    // Handlers are attached before this first copy. For a combo, setting the
                    // selection raises SelectedIndexChanged, which writes the same value back
                    // once. The repeat stops because reassigning the same item leaves the index
                    // unchanged.
                    SyncFromNodeProperty(control);
                }
            }

            // Every NumericUpDown gets the commit-on-leave handler, whether or not it is bound.
            if (control as NumericUpDown != null)
            {
                control.LostFocus += new EventHandler(OnUpDownLostFocus);
            }

            foreach (Control child in control.Controls)
            {
                InitializeGUIComponents(child);
            }
        }

        /// <summary>
        /// Copies the model value into a control, converting it to the form that control type
        /// needs. It also sets the enabled state from the property's read-only flag for everything
        /// except labels.
        /// </summary>
        private void SyncFromNodeProperty(Control control)
        {
            if (control == null)
            {
                return;
            }

            if ((control.Tag is string) == false)
            {
                return;
            }

            // An empty tag is treated as unbound.
            if (((string)control.Tag).Length == 0)
            {
                return;
            }

            CreatorProperty Property = OwnerGonzo.GetProperty((string)control.Tag);

            if (Property == null)
            {
                return;
            }

            if (control as TextBox != null)
            {
                TextBox tb = (control as TextBox);
                string value = Property.Converter.ConvertToString(Property.GetValue());
                tb.Text = value;
                tb.Refresh();
            }
            else if (control as ComboBox != null)
            {
                ComboBox cb = (control as ComboBox);
                // Selection matches by the converter's display string, the same strings the enum
                // labels put in Items.
                cb.SelectedItem = Property.Converter.ConvertToString(Property.GetValue());
            }
            else if (control as NumericUpDown != null)
            {
                NumericUpDown ud = (control as NumericUpDown);
                // The value passes through the converter as a double and then becomes a decimal.
                // The assignment throws if the result lies outside the Minimum and Maximum set
                // during binding.
                double value = double.Parse(Property.Converter.ConvertTo(Property.GetValue(), typeof(double)).ToString());
               
                decimal decValue = new decimal(value);

                    ud.Value = decValue;
            }
            else if (control as Label != null)
            {
                Label lb = (control as Label);

                // The IP label shows only the first three parts of the address, and the numeric
                // box beside it edits the last part. For "a.b.c.d", the label becomes "a.b.c." and
                // the box moves to 2 pixels past the label's right edge. A string that does not
                // split into exactly four parts leaves the label unchanged.
                if (lb == this.labelIPAddressPrefix)
                {
                    string s = Property.Converter.ConvertToString(Property.GetValue());
                    string[] addressBytes = s.Split('.');
                    if (addressBytes.Length == 4)
                    {
                        this.labelIPAddressPrefix.Text = addressBytes[0] + "." + addressBytes[1] + "." + addressBytes[2] + ".";
                        this.numericIPAddress.Left = this.labelIPAddressPrefix.Right + 2;
                    }
                }
                else
                {
                    string s = Property.Converter.ConvertToString(Property.GetValue());
                    lb.Text = s;
                }
            }
            else if (control as CheckBox != null)
            {
                CheckBox chb = (control as CheckBox);
                // bool.Parse accepts only "True" or "False", ignoring case, so the converter must
                // yield one of those or a FormatException is thrown.
                bool value = bool.Parse(Property.Converter.ConvertToString(Property.GetValue()));
                chb.Checked = value;
            }
            if (control as Label == null)
            {
                control.Enabled = Property.ReadOnly == false;
            }
        }

        /// <summary>
        /// Writes a control's value to its bound property: text for TextBox, the selected item for
        /// ComboBox, Value for NumericUpDown and Checked for CheckBox. Labels are never written. It
        /// ends by reading the property back, so the control shows what the property holds after
        /// SetValue rather than the raw input.
        /// </summary>
        private void SyncToNodeProperty(Control control)
        {
            if (control == null)
            {
                return;
            }

            if ((control.Tag is string) == false)
            {
                return;
            }

            if (((string)control.Tag).Length == 0)
            {
                return;
            }

            CreatorProperty Property = OwnerGonzo.GetProperty((string)control.Tag);

            if (Property == null)
            {
                return;
            }

            if (control as TextBox != null)
            {
                TextBox tb = (control as TextBox);
                Property.SetValue(tb.Text);
            }
            else if (control as ComboBox != null)
            {
                ComboBox cb = (control as ComboBox);
                
                // With no selection, nothing is written, for example while a list is cleared and
                // refilled.
                if (cb.SelectedItem != null)
                {
                    
                    // Let converter do this
                    Property.SetValue(cb.SelectedItem);
                }
            }
            else if (control as NumericUpDown != null)
            {
                NumericUpDown ud = (control as NumericUpDown);
                Property.SetValue(ud.Value);
            }
            else if (control as CheckBox != null)
            {
                CheckBox chb = (control as CheckBox);
                Property.SetValue(chb.Checked);
            }

			// update the Control from the Model
			SyncFromNodeProperty(control);
		}

        /// <summary>
        /// Handles a selection change in one output-pair combo. A user change may first warn about
        /// limiter programming and be cancelled. Changes made while the flag is false, such as the
        /// reselection done by populateListsFromModel, skip the checks and are only written
        /// through.
        /// </summary>
        private void OnOutputConfigChanged(object sender, EventArgs args)
        {
            if (!from_user_action)
            {
                SyncToNodeProperty(sender as Control);
                return;
            }
            // Clearing the flag routes the SelectedIndexChanged events raised by the refresh below
            // into the short path above, so the user is not prompted again.
            from_user_action = false;

            // Pairs are identified by TabIndex, so the combos' tab order must stay 1 to 4.
            // comboSlot1 (TabIndex 1) gives base channel 0, comboSlot3 (2) gives 2, comboSlot5 (3)
            // gives 4 and comboSlot7 (4) gives 6.
            ComboBox _cbSource = sender as ComboBox;
            // new proposed selection
            object newValue = _cbSource.SelectedItem;

            // for Output Config mode control
            int ocIndex_base = (_cbSource.TabIndex - 1) * 2;

            // The amplifier reports the pair's mode as an object (a Summit D unit may report a PowerShare mode).
            object oldMode = OwnerGonzo.GetChannelOutputMode(ocIndex_base);
            // A mode that is not an OutputConfigType is treated as Independent for this comparison
            // only.
            NetworkNode.OutputConfigType oldValue = oldMode is NetworkNode.OutputConfigType ? (NetworkNode.OutputConfigType)oldMode : NetworkNode.OutputConfigType.Independent;
            OutputConfigTypeConverter converter = new OutputConfigTypeConverter(typeof(NetworkNode.OutputConfigType));
            string oldValueString = converter.ConvertToString(oldValue);

            bool cancel = false;
            bool removedLimiter = false;
            // Reselecting the current mode skips every warning and goes straight to write-back.
            if (!oldValueString.Equals((string) newValue))
            {
                // ensure we catch any change to or from CV mode.
                NetworkNode.OutputConfigType newValueConvert = (NetworkNode.OutputConfigType)converter.ConvertTo((string)newValue, typeof(NetworkNode.OutputConfigType));
                // Moving into CV mode asks before the limiter is stripped from programming. The
                // removal itself waits until the check below, after OK is confirmed.
                if (OwnerGonzo.IsCVMode(newValueConvert))
                {                  
                    bool warnChangingLimiterThreshold = false;

                    // ensure Limiter is removed from both sides of pairing.
                    bool limiterInProgramming = OwnerGonzo.LimiterInProgramming(ocIndex_base);
                    if (warnChangingLimiterThreshold || limiterInProgramming)
                    {                      
                        String warningMessage = "";
                        if (warnChangingLimiterThreshold)
                        {
                            warningMessage += "Non-default Limiter threshold values will be overwritten.\n";
                        }
                        if (limiterInProgramming)
                        {
                            removedLimiter = true;
                            warningMessage += "To ensure correct operation, the limiter on this channel will be removed from Parameter Set and Group programming.\n";
                        }

                        DialogResult result = MessageBox.Show(warningMessage, "Changes to Limiter will result", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (result == DialogResult.Cancel)
                        {
                            cancel = true;
                        }
                    }

                }

                // Or changing between incompatible DSP modes? remove limiter
                else if (!OwnerGonzo.modesAreCompatible(ocIndex_base, newValueConvert) &&
                    OwnerGonzo.LimiterInProgramming(ocIndex_base))
                {
                    
                    // For a move between incompatible modes, the limiter is removed from groups at
                    // once when the user confirms, rather than from all programming.
                    String warningMessage = "The limiter on this channel will be removed from incompatible Groups.\n";

                    DialogResult result = MessageBox.Show(warningMessage, "Changes to Limiter programming will result", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.Cancel)
                    {
                        cancel = true;
                    }
                    if (!cancel)
                    {
                        OwnerGonzo.removeLimiterFromGroupsIfNotCompatible(ocIndex_base, newValueConvert);
                    }
                }
            }

            if (removedLimiter && !cancel)
            {
                OwnerGonzo.RemoveLimiterFromProgramming(ocIndex_base);
            }

            // On cancel the property is not written, so the refresh below reselects the model's
            // old mode in the combo.
            if (!cancel)
            {
                SyncToNodeProperty(sender as Control);
            }

        	// Rebuilds every pair list, because the options allowed for one pair can depend on the
        	// modes of the others.
        	populateListsFromModel();

			// syncing value from the model will re-sort the combo box and typically deselect the cbo's item
			if (_cbSource.SelectedItem == null)
			{
				_cbSource.SelectedItem = newValue;
			}
            // Restores user handling only after every programmatic change above has finished.
            from_user_action = true;                    
        }

        // refresh the output config lists when the device goes online over USB
        private void OnGoOnlineUSB(object sender, EventArgs args)
        {
            // Runs on the node's USB online event; only the output lists are refreshed, and other
            // controls follow their own property events.
            populateListsFromModel();
        }

        // updating node property values from controls after user changes it.
        private void OnControlValueChanged(object sender, EventArgs args)
        {
            // Shared handler for text boxes (on leave or Enter), plain combos, numeric boxes,
            // checkboxes and radio buttons.
            SyncToNodeProperty(sender as Control);
        }

        // update control properties when node's Readonly value changes
        private void OnPropertyReadOnlyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if ((args == null) || (args.OwnerObject == null))
            {
                return;
            }

            // Events about other nodes, or without a property, are ignored.
            if ((args.OwnerObject != OwnerGonzo) || (args.Property == null))
            {
                return;
            }

            Control[] targetControls = FindControls(args.Property.Name);

            if (targetControls == null)
            {
                return;
            }

            foreach (Control control in targetControls)
            {
                // Unlike SyncFromNodeProperty, this also enables or disables labels that carry the
                // property's tag.
                control.Enabled = (args.Property.IsReadOnly == false);
            }
        }

        // update controls when node property values change
        private void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if ((args == null) || (args.OwnerObject == null))
            {
                return;
            }

            if ((args.OwnerObject != OwnerGonzo) || (args.Property == null))
            {
                return;
            }

            Control[] targetControls = FindControls(args.Property.Name);

            if (targetControls == null)
            {
                return;
            }

            foreach (Control control in targetControls)
            {
                // Every control bound to the property is refreshed, for example both "address"
                // boxes.
                SyncFromNodeProperty(control);
            }
        }

        // close this form
        private void OnCloseForm(object sender, EventArgs args)
        {
            // The node asks all its forms to close; disposing also removes this form's event
            // subscriptions.
            Dispose();
        }

        #region helper

        // populate control from Gonzo model node
        private void populateListsFromModel()
        {
            // Checks properties outputConfig1 through outputConfig8; a name with no tagged control
            // yields an empty array, and nothing is done for it.
            string _searchString = "outputConfig";
            for (int index = 1; index < 9; index++)
            {
                string targetName = _searchString + index;
                CreatorProperty Property = OwnerGonzo.GetProperty((targetName));

                if (Property != null)
                {
                    Control[] targetControls = FindControls(targetName);

                    foreach (Control control in targetControls)
                    {
                        ComboBox cb = (control as ComboBox);

                        if (cb != null)
                        {
                            // The flags run parallel to the converter's labels: entry z allows the
                            // z-th label. The current value is always kept, so the present mode
                            // stays visible. For example, flags [true, false, true] with the
                            // second label current still list all three.
                            bool[] ocOptionsList = _ownerGonzo.getOCOptionsList(index);

                            int z = 0;
                            // Clearing and refilling the list drops its selection, so the current
                            // value is reselected below.
                            cb.Items.Clear();
                            foreach (string strEnumValue in LabeledEnumConverter.StandardLabels(Property.Converter))
                            {
                                if (ocOptionsList[z++] || strEnumValue == Property.GetValueString())
                                {
                                    cb.Items.Add(strEnumValue);
                                }
                            }

                            NetworkNode.OutputConfigType value = (NetworkNode.OutputConfigType)Property.GetValue();
                            cb.SelectedItem = Property.Converter.ConvertToString(Property.GetValue());
                        }
                    }
                }
            }
        }

        // commit the text box value when Enter/Return key is pressed
        private void OnKeyDownTextBox(object sender, KeyEventArgs args)
        {
            // Ensure the argument is a TextBox
            TextBox source = (sender as TextBox);

            if ((source == null) || (args == null))
            {
                return;
            }

            // Ensure the key pressed was Enter/Return
            Keys KeysValue = args.KeyData;

            // KeyData includes modifier keys, so only a plain Enter commits; Shift+Enter does not.
            if (KeysValue != Keys.Return)
            {
                return;
            }

            OnControlValueChanged(source, EventArgs.Empty);
        }

        // on upDown controls, keep numeric value
        private void OnUpDownLostFocus(object sender, EventArgs args)
        {
            NumericUpDown ud = sender as NumericUpDown;

            if (ud == null)
            {
                return;
            }

            // Reading Value makes the control validate any typed text and clamp it to its range.
            // Assigning it back commits typed digits even if the user leaves without using the
            // arrows.
            ud.Value = ud.Value;
        }

        // find controls based on control tag value
        protected Control[] FindControls(string targetPropName)
        {
            // Returns every control tagged with the name, walking the form only on the first
            // request for each name. The result is never null, but it may be empty.
            Control[] targetControls;

            if (_controlsCache.ContainsKey(targetPropName))
            {
                targetControls = _controlsCache[targetPropName] as Control[];
            }
            else
            {
                targetControls = FindControls(this, targetPropName, new ArrayList());

                // cache our findings
                _controlsCache[targetPropName] = targetControls;
            }

            return targetControls;
        }

        // helper recursive find controls method
        private Control[] FindControls(Control targetControl, string targetPropName, ArrayList returnList)
        {
            if (targetControl != null)
            {
                // Matching is exact and case-sensitive on the whole tag string.
                string tag = targetControl.Tag as string;

                if (tag != null)
                {
                    if (tag == targetPropName)
                    {
                        returnList.Add(targetControl);
                    }
                }

                foreach (Control child in targetControl.Controls)
                {
                    // Every level adds to the same list; only the top-level call's returned array
                    // is used.
                    FindControls(child, targetPropName, returnList);
                }
            }

            return (returnList.ToArray(typeof(Control)) as Control[]);
        }

        #endregion

        // close the form when ESC key is pressed
        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            Keys KeysValue = args.KeyData;

            // Only a plain Escape closes the form; KeyData must match with no modifiers.
            if (KeysValue != Keys.Escape)
            {
                return;
            }

            Close();
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        // property
        private Gonzo OwnerGonzo
        {
            get
            {
                return _ownerGonzo;
            }
        }

        private void OutputConfigApplyButton_Click(object sender, EventArgs e)
        {
            // Sends the pair configuration to the device; the button starts hidden and is disabled
            // in the constructor.
            OwnerGonzo.SendOutputConfigInfo();
        }

        private void DigitalCardSetupButton_Click(object sender, EventArgs e)
        {
            // bring up digital card firmware updater
            General.IDEForm.Instance.ExecuteFirmUpdater();
        }

        private void NetworkSetupButton_Click(object sender, EventArgs e)
        {
            // issue setup command to system net node
            General.IDEForm.Instance.OnSystemNetworkSetup(sender, e);
        }

        private void WinkButton_Click(object sender, EventArgs e)
        {
            // The button is enabled only when the node reported a network connection at
            // construction.
            OwnerGonzo.SendWinkReq();
        }

        private void setupAlarms_Click(object sender, EventArgs e)
        {
            // force fault ocv output form closed if opened
            OwnerGonzo.ForceCloseFaultOutputForm();
            // The order matters: any open fault-output form is closed before it is shown again, so
            // each click opens the form anew.
            OwnerGonzo.ShowFaultOutputForm();
        }

        private void setupAutoStandby_Click(object sender, EventArgs e)
        {
            // force auto standby form closed if opened
            OwnerGonzo.ForceCloseAutoStandbyForm();
            // As with alarms, any open auto-standby form is closed before it is shown.
            OwnerGonzo.ShowAutoStandbyForm();
        }

	}   // end of Property page
}
