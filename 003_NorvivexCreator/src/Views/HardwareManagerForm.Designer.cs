namespace Norvivex.Creator.Views
{
    public partial class HardwareManagerForm : System.Windows.Forms.Form, IAsyncIPUpdateTask
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMACAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSubnetMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLatestCombo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnDefaultGateway = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnNetworkType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deviceListContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.bgcmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.bgcmChangeSelectedIps = new System.Windows.Forms.ToolStripMenuItem();
            this.ButtonScan = new System.Windows.Forms.Button();
            this.ButtonUpdate = new System.Windows.Forms.Button();
            this.ButtonIdentify = new System.Windows.Forms.Button();
            this.deviceListLabel = new System.Windows.Forms.Label();
            this.currentProjectNetworkSettingsGroup = new System.Windows.Forms.GroupBox();
            this.GatewayLabel = new System.Windows.Forms.Label();
            this.projectGatewayField = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.projectSubnetMaskField = new System.Windows.Forms.Label();
            this.changeProjectNetworkAddressButton = new System.Windows.Forms.Button();
            this.projectNetworkAddressField = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.NetworkSettingsTab = new System.Windows.Forms.TabPage();
            this.SerialSettingsTab = new System.Windows.Forms.TabPage();
            this.FWUpdateTab = new System.Windows.Forms.TabPage();
            this.AECUpdateTab = new System.Windows.Forms.TabPage();
            this.EQUpdateTab = new System.Windows.Forms.TabPage();
            this.DanteUpdateTab = new System.Windows.Forms.TabPage();
            this.hostNetworkInterfaceGroupBox = new System.Windows.Forms.GroupBox();
            this.CSDNetworkInterfaceComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.CSDSubnetMaskField = new System.Windows.Forms.Label();
            this.HostNICAddressField = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.DeviceLogButton = new System.Windows.Forms.Button();
            this.deviceUpdateGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBoxVoip = new System.Windows.Forms.GroupBox();
            this.buttonUpdateVoip = new System.Windows.Forms.Button();
            this.buttonVoIPSetup = new System.Windows.Forms.Button();
            this.textBoxVoipVlan = new IDE.WinControls.NumericTextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.voipGatewayOctet4 = new System.Windows.Forms.TextBox();
            this.voipGatewayOctet3 = new System.Windows.Forms.TextBox();
            this.voipGatewayOctet2 = new System.Windows.Forms.TextBox();
            this.voipGatewayOctet1 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.voipMaskOctet4 = new System.Windows.Forms.TextBox();
            this.voipMaskOctet3 = new System.Windows.Forms.TextBox();
            this.voipMaskOctet2 = new System.Windows.Forms.TextBox();
            this.voipMaskOctet1 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.voipIpOctet4 = new System.Windows.Forms.TextBox();
            this.voipIpOctet3 = new System.Windows.Forms.TextBox();
            this.voipIpOctet2 = new System.Windows.Forms.TextBox();
            this.voipIpOctet1 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.radioStaticVoip = new System.Windows.Forms.RadioButton();
            this.radioDhcpVoip = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.currentSettingsGroup = new System.Windows.Forms.GroupBox();
            this.currentDeviceGatewayLabel = new System.Windows.Forms.Label();
            this.newDeviceGateway = new System.Windows.Forms.Label();
            this.currentDeviceMaskLabel = new System.Windows.Forms.Label();
            this.newDeviceMask = new System.Windows.Forms.Label();
            this.NetworkGroupBox = new System.Windows.Forms.GroupBox();
            this.sep3 = new System.Windows.Forms.Label();
            this.sep2 = new System.Windows.Forms.Label();
            this.sep1 = new System.Windows.Forms.Label();
            this.octet4 = new System.Windows.Forms.TextBox();
            this.octet3 = new System.Windows.Forms.TextBox();
            this.octet2 = new System.Windows.Forms.TextBox();
            this.octet1 = new System.Windows.Forms.TextBox();
            this.StaticIPButton = new System.Windows.Forms.RadioButton();
            this.DHCPButton = new System.Windows.Forms.RadioButton();
            this.CurrentIPAddressField = new System.Windows.Forms.Label();
            this.newIPAddressLabel = new System.Windows.Forms.Label();
            this.currentIPAddressLabel = new System.Windows.Forms.Label();
            this.MacAddressGroupBox = new System.Windows.Forms.GroupBox();
            this.MACAddressField = new System.Windows.Forms.Label();
            this.DeviceNameGroupBox = new System.Windows.Forms.GroupBox();
            this.DeviceNameField = new System.Windows.Forms.TextBox();
            this.frontPanelEthernet = new System.Windows.Forms.CheckBox();
            this.portOrMode = new Norvivex.Creator.Views.PortOrModeSettings();
            this.batchGroupBox = new System.Windows.Forms.GroupBox();
            this.seedOctet4 = new System.Windows.Forms.TextBox();
            this.seedOctet3 = new System.Windows.Forms.TextBox();
            this.seedOctet2 = new System.Windows.Forms.TextBox();
            this.seedOctet1 = new System.Windows.Forms.TextBox();
            this.seedSep1 = new System.Windows.Forms.Label();
            this.seedSep2 = new System.Windows.Forms.Label();
            this.seedSep3 = new System.Windows.Forms.Label();
            this.seedIPLabel = new System.Windows.Forms.Label();
            this.batchGrid = new System.Windows.Forms.DataGridView();
            this.batchNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchOldIPColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchNewIPColumn = new Norvivex.Creator.Controls.DataGridViewEditableCellColumn();
            this.batchNewGatewayColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchNewMaskColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DHCPColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnBatchDeviceIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchStaticbox = new System.Windows.Forms.CheckBox();
            this.batchDHCPbox = new System.Windows.Forms.CheckBox();
            this.deviceIDUpDown = new System.Windows.Forms.NumericUpDown();
            this.deviceIDLabel = new System.Windows.Forms.Label();
            this.buttonUpdateErrors = new System.Windows.Forms.Button();
            this.labelDNS1 = new System.Windows.Forms.Label();
            this.labelDNSVaule1 = new System.Windows.Forms.Label();
            this.labelDNS2 = new System.Windows.Forms.Label();
            this.labelDNSVaule2 = new System.Windows.Forms.Label();
            this.checkBoxProxy = new System.Windows.Forms.CheckBox();
            this.labelProxyIP = new System.Windows.Forms.Label();
            this.labelProxyPort = new System.Windows.Forms.Label();
            this.labelProxyIPVaule = new System.Windows.Forms.Label();
            this.labelProxyPortVaule = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.deviceListContextMenu.SuspendLayout();
            this.currentProjectNetworkSettingsGroup.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.hostNetworkInterfaceGroupBox.SuspendLayout();
            this.deviceUpdateGroupBox.SuspendLayout();
            this.groupBoxVoip.SuspendLayout();
            this.currentSettingsGroup.SuspendLayout();
            this.NetworkGroupBox.SuspendLayout();
            this.MacAddressGroupBox.SuspendLayout();
            this.DeviceNameGroupBox.SuspendLayout();
            this.batchGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.batchGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceIDUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSelect,
            this.ColumnDeviceName,
            this.ColumnIPAddress,
            this.ColumnDeviceType,
            this.ColumnMACAddress,
            this.ColumnSubnetMask,
            this.ColumnLatestCombo,
            this.ColumnDefaultGateway,
            this.ColumnNetworkType,
            this.ColumnStatus,
            this.DeviceIndex});
            this.dataGridView1.ContextMenuStrip = this.deviceListContextMenu;
            this.dataGridView1.Location = new System.Drawing.Point(12, 162);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(710, 200);
            this.dataGridView1.TabIndex = 4;
            // 
            // ColumnSelect
            // 
            this.ColumnSelect.FalseValue = "false";
            this.ColumnSelect.Frozen = true;
            this.ColumnSelect.HeaderText = "";
            this.ColumnSelect.Name = "ColumnSelect";
            this.ColumnSelect.TrueValue = "true";
            this.ColumnSelect.Width = 30;
            // 
            // ColumnDeviceName
            // 
            this.ColumnDeviceName.Frozen = true;
            this.ColumnDeviceName.HeaderText = "Device Name";
            this.ColumnDeviceName.Name = "ColumnDeviceName";
            this.ColumnDeviceName.ReadOnly = true;
            this.ColumnDeviceName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnDeviceName.Width = 110;
            // 
            // ColumnIPAddress
            // 
            this.ColumnIPAddress.Frozen = true;
            this.ColumnIPAddress.HeaderText = "IP Address";
            this.ColumnIPAddress.Name = "ColumnIPAddress";
            this.ColumnIPAddress.ReadOnly = true;
            this.ColumnIPAddress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnIPAddress.Width = 90;
            // 
            // ColumnDeviceType
            // 
            this.ColumnDeviceType.Frozen = true;
            this.ColumnDeviceType.HeaderText = "Type";
            this.ColumnDeviceType.Name = "ColumnDeviceType";
            this.ColumnDeviceType.ReadOnly = true;
            this.ColumnDeviceType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnDeviceType.Width = 60;
            // 
            // ColumnMACAddress
            // 
            this.ColumnMACAddress.Frozen = true;
            this.ColumnMACAddress.HeaderText = "MAC Address";
            this.ColumnMACAddress.Name = "ColumnMACAddress";
            this.ColumnMACAddress.ReadOnly = true;
            this.ColumnMACAddress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnMACAddress.Width = 110;
            // 
            // ColumnSubnetMask
            // 
            this.ColumnSubnetMask.Frozen = true;
            this.ColumnSubnetMask.HeaderText = "Subnet Mask";
            this.ColumnSubnetMask.Name = "ColumnSubnetMask";
            this.ColumnSubnetMask.ReadOnly = true;
            this.ColumnSubnetMask.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnSubnetMask.Width = 95;
            // 
            // ColumnLatestCombo
            // 
            this.ColumnLatestCombo.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.ColumnLatestCombo.DisplayStyleForCurrentCellOnly = true;
            this.ColumnLatestCombo.Frozen = true;
            this.ColumnLatestCombo.HeaderText = "Latest Version";
            this.ColumnLatestCombo.Name = "ColumnLatestCombo";
            this.ColumnLatestCombo.Visible = false;
            this.ColumnLatestCombo.Width = 130;
            // 
            // ColumnDefaultGateway
            // 
            this.ColumnDefaultGateway.Frozen = true;
            this.ColumnDefaultGateway.HeaderText = "Gateway";
            this.ColumnDefaultGateway.Name = "ColumnDefaultGateway";
            this.ColumnDefaultGateway.ReadOnly = true;
            this.ColumnDefaultGateway.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnDefaultGateway.Width = 95;
            // 
            // ColumnNetworkType
            // 
            this.ColumnNetworkType.Frozen = true;
            this.ColumnNetworkType.HeaderText = DHCP;
            this.ColumnNetworkType.Name = "ColumnNetworkType";
            this.ColumnNetworkType.ReadOnly = true;
            this.ColumnNetworkType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnNetworkType.Width = 52;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.Frozen = true;
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnStatus.Width = 50;
            // 
            // DeviceIndex
            // 
            this.DeviceIndex.HeaderText = "DeviceIndex";
            this.DeviceIndex.Name = "DeviceIndex";
            this.DeviceIndex.ReadOnly = true;
            this.DeviceIndex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DeviceIndex.Visible = false;
            // 
            // deviceListContextMenu
            // 
            this.deviceListContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bgcmSelectAll,
            this.bgcmChangeSelectedIps});
            this.deviceListContextMenu.Name = "dataGridContextMenu";
            this.deviceListContextMenu.Size = new System.Drawing.Size(151, 48);
            // 
            // bgcmSelectAll
            // 
            this.bgcmSelectAll.Name = "bgcmSelectAll";
            this.bgcmSelectAll.Size = new System.Drawing.Size(150, 22);
            this.bgcmSelectAll.Text = "Select All";
            this.bgcmSelectAll.Click += new System.EventHandler(this.OnSelectAll);
            // 
            // bgcmChangeSelectedIps
            // 
            this.bgcmChangeSelectedIps.Name = "bgcmChangeSelectedIps";
            this.bgcmChangeSelectedIps.Size = new System.Drawing.Size(150, 22);
            this.bgcmChangeSelectedIps.Text = "Batch Set IPs...";
            this.bgcmChangeSelectedIps.Click += new System.EventHandler(this.OnChangeSelectedIps);
            // 
            // ButtonScan
            // 
            this.ButtonScan.Location = new System.Drawing.Point(612, 134);
            this.ButtonScan.Name = "ButtonScan";
            this.ButtonScan.Size = new System.Drawing.Size(111, 23);
            this.ButtonScan.TabIndex = 2;
            this.ButtonScan.Text = "Discover Devices";
            this.ButtonScan.UseVisualStyleBackColor = true;
            this.ButtonScan.Click += new System.EventHandler(this.ButtonScan_Click);
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Location = new System.Drawing.Point(648, 366);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new System.Drawing.Size(75, 23);
            this.ButtonUpdate.TabIndex = 6;
            this.ButtonUpdate.Text = "Update";
            this.ButtonUpdate.UseVisualStyleBackColor = true;
            this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // ButtonIdentify
            // 
            this.ButtonIdentify.Location = new System.Drawing.Point(567, 366);
            this.ButtonIdentify.Name = "ButtonIdentify";
            this.ButtonIdentify.Size = new System.Drawing.Size(75, 23);
            this.ButtonIdentify.TabIndex = 5;
            this.ButtonIdentify.Text = "Wink";
            this.ButtonIdentify.UseVisualStyleBackColor = true;
            this.ButtonIdentify.Click += new System.EventHandler(this.ButtonIdentify_Click);
            // 
            // deviceListLabel
            // 
            this.deviceListLabel.AutoSize = true;
            this.deviceListLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceListLabel.Location = new System.Drawing.Point(12, 142);
            this.deviceListLabel.Name = "deviceListLabel";
            this.deviceListLabel.Size = new System.Drawing.Size(71, 13);
            this.deviceListLabel.TabIndex = 5;
            this.deviceListLabel.Text = "Device List";
            // 
            // currentProjectNetworkSettingsGroup
            // 
            this.currentProjectNetworkSettingsGroup.Controls.Add(this.GatewayLabel);
            this.currentProjectNetworkSettingsGroup.Controls.Add(this.projectGatewayField);
            this.currentProjectNetworkSettingsGroup.Controls.Add(this.label5);
            this.currentProjectNetworkSettingsGroup.Controls.Add(this.label4);
            this.currentProjectNetworkSettingsGroup.Controls.Add(this.projectSubnetMaskField);
            this.currentProjectNetworkSettingsGroup.Controls.Add(this.changeProjectNetworkAddressButton);
            this.currentProjectNetworkSettingsGroup.Controls.Add(this.projectNetworkAddressField);
            this.currentProjectNetworkSettingsGroup.Location = new System.Drawing.Point(12, 9);
            this.currentProjectNetworkSettingsGroup.Name = "currentProjectNetworkSettingsGroup";
            this.currentProjectNetworkSettingsGroup.Size = new System.Drawing.Size(237, 118);
            this.currentProjectNetworkSettingsGroup.TabIndex = 1;
            this.currentProjectNetworkSettingsGroup.TabStop = false;
            this.currentProjectNetworkSettingsGroup.Text = "Current Project Settings";
            // 
            // GatewayLabel
            // 
            this.GatewayLabel.AutoSize = true;
            this.GatewayLabel.Location = new System.Drawing.Point(25, 71);
            this.GatewayLabel.Name = "GatewayLabel";
            this.GatewayLabel.Size = new System.Drawing.Size(93, 13);
            this.GatewayLabel.TabIndex = 22;
            this.GatewayLabel.Text = "Gateway Address:";
            // 
            // projectGatewayField
            // 
            this.projectGatewayField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.projectGatewayField.Location = new System.Drawing.Point(124, 66);
            this.projectGatewayField.Name = "projectGatewayField";
            this.projectGatewayField.Size = new System.Drawing.Size(100, 20);
            this.projectGatewayField.TabIndex = 21;
            this.projectGatewayField.Text = "255.255.255.255";
            this.projectGatewayField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(45, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "Subnet Mask:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(27, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Network Address:";
            // 
            // projectSubnetMaskField
            // 
            this.projectSubnetMaskField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.projectSubnetMaskField.Location = new System.Drawing.Point(124, 42);
            this.projectSubnetMaskField.Name = "projectSubnetMaskField";
            this.projectSubnetMaskField.Size = new System.Drawing.Size(100, 20);
            this.projectSubnetMaskField.TabIndex = 18;
            this.projectSubnetMaskField.Text = "255.255.255.255";
            this.projectSubnetMaskField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // changeProjectNetworkAddressButton
            // 
            this.changeProjectNetworkAddressButton.Location = new System.Drawing.Point(124, 89);
            this.changeProjectNetworkAddressButton.Name = "changeProjectNetworkAddressButton";
            this.changeProjectNetworkAddressButton.Size = new System.Drawing.Size(100, 22);
            this.changeProjectNetworkAddressButton.TabIndex = 16;
            this.changeProjectNetworkAddressButton.Text = "Change";
            this.changeProjectNetworkAddressButton.UseVisualStyleBackColor = true;
            this.changeProjectNetworkAddressButton.Click += new System.EventHandler(this.changeProjectNetworkAddressButton_Click);
            // 
            // projectNetworkAddressField
            // 
            this.projectNetworkAddressField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.projectNetworkAddressField.Location = new System.Drawing.Point(124, 19);
            this.projectNetworkAddressField.Name = "projectNetworkAddressField";
            this.projectNetworkAddressField.Size = new System.Drawing.Size(100, 20);
            this.projectNetworkAddressField.TabIndex = 17;
            this.projectNetworkAddressField.Text = "255.255.255.255";
            this.projectNetworkAddressField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.NetworkSettingsTab);
            this.tabControl1.Controls.Add(this.SerialSettingsTab);
            this.tabControl1.Controls.Add(this.FWUpdateTab);
            this.tabControl1.Controls.Add(this.AECUpdateTab);
            this.tabControl1.Controls.Add(this.EQUpdateTab);
            this.tabControl1.Controls.Add(this.DanteUpdateTab);
            this.tabControl1.Location = new System.Drawing.Point(90, 141);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(517, 26);
            this.tabControl1.TabIndex = 3;
            // 
            // NetworkSettingsTab
            // 
            this.NetworkSettingsTab.Location = new System.Drawing.Point(4, 22);
            this.NetworkSettingsTab.Name = "NetworkSettingsTab";
            this.NetworkSettingsTab.Padding = new System.Windows.Forms.Padding(3);
            this.NetworkSettingsTab.Size = new System.Drawing.Size(509, 0);
            this.NetworkSettingsTab.TabIndex = 0;
            this.NetworkSettingsTab.Text = "Network Settings";
            this.NetworkSettingsTab.UseVisualStyleBackColor = true;
            // 
            // SerialSettingsTab
            // 
            this.SerialSettingsTab.Location = new System.Drawing.Point(4, 22);
            this.SerialSettingsTab.Name = "SerialSettingsTab";
            this.SerialSettingsTab.Padding = new System.Windows.Forms.Padding(3);
            this.SerialSettingsTab.Size = new System.Drawing.Size(509, 0);
            this.SerialSettingsTab.TabIndex = 1;
            this.SerialSettingsTab.Text = "Serial Port Settings";
            this.SerialSettingsTab.UseVisualStyleBackColor = true;
            // 
            // FWUpdateTab
            // 
            this.FWUpdateTab.Location = new System.Drawing.Point(4, 22);
            this.FWUpdateTab.Name = "FWUpdateTab";
            this.FWUpdateTab.Size = new System.Drawing.Size(509, 0);
            this.FWUpdateTab.TabIndex = 2;
            this.FWUpdateTab.Text = "Firmware Update";
            this.FWUpdateTab.UseVisualStyleBackColor = true;
            // 
            // AECUpdateTab
            // 
            this.AECUpdateTab.Location = new System.Drawing.Point(4, 22);
            this.AECUpdateTab.Name = "AECUpdateTab";
            this.AECUpdateTab.Size = new System.Drawing.Size(509, 0);
            this.AECUpdateTab.TabIndex = 5;
            this.AECUpdateTab.Text = "AEC Update";
            this.AECUpdateTab.UseVisualStyleBackColor = true;
            // 
            // EQUpdateTab
            // 
            this.EQUpdateTab.Location = new System.Drawing.Point(4, 22);
            this.EQUpdateTab.Name = "EQUpdateTab";
            this.EQUpdateTab.Size = new System.Drawing.Size(509, 0);
            this.EQUpdateTab.TabIndex = 3;
            this.EQUpdateTab.Text = "EQ Update";
            this.EQUpdateTab.UseVisualStyleBackColor = true;
            // 
            // DanteUpdateTab
            // 
            this.DanteUpdateTab.Location = new System.Drawing.Point(4, 22);
            this.DanteUpdateTab.Name = "DanteUpdateTab";
            this.DanteUpdateTab.Size = new System.Drawing.Size(509, 0);
            this.DanteUpdateTab.TabIndex = 4;
            this.DanteUpdateTab.Text = "Dante Update";
            this.DanteUpdateTab.UseVisualStyleBackColor = true;
            // 
            // hostNetworkInterfaceGroupBox
            // 
            this.hostNetworkInterfaceGroupBox.Controls.Add(this.CSDNetworkInterfaceComboBox);
            this.hostNetworkInterfaceGroupBox.Controls.Add(this.label8);
            this.hostNetworkInterfaceGroupBox.Controls.Add(this.CSDSubnetMaskField);
            this.hostNetworkInterfaceGroupBox.Controls.Add(this.HostNICAddressField);
            this.hostNetworkInterfaceGroupBox.Controls.Add(this.label9);
            this.hostNetworkInterfaceGroupBox.Controls.Add(this.label10);
            this.hostNetworkInterfaceGroupBox.Location = new System.Drawing.Point(255, 9);
            this.hostNetworkInterfaceGroupBox.Name = "hostNetworkInterfaceGroupBox";
            this.hostNetworkInterfaceGroupBox.Size = new System.Drawing.Size(469, 72);
            this.hostNetworkInterfaceGroupBox.TabIndex = 2;
            this.hostNetworkInterfaceGroupBox.TabStop = false;
            this.hostNetworkInterfaceGroupBox.Text = "Host Network Interface";
            // 
            // CSDNetworkInterfaceComboBox
            // 
            this.CSDNetworkInterfaceComboBox.FormattingEnabled = true;
            this.CSDNetworkInterfaceComboBox.Location = new System.Drawing.Point(11, 45);
            this.CSDNetworkInterfaceComboBox.Name = "CSDNetworkInterfaceComboBox";
            this.CSDNetworkInterfaceComboBox.Size = new System.Drawing.Size(223, 21);
            this.CSDNetworkInterfaceComboBox.TabIndex = 31;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(354, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(70, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Subnet Mask";
            // 
            // CSDSubnetMaskField
            // 
            this.CSDSubnetMaskField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CSDSubnetMaskField.Location = new System.Drawing.Point(357, 44);
            this.CSDSubnetMaskField.Name = "CSDSubnetMaskField";
            this.CSDSubnetMaskField.Size = new System.Drawing.Size(100, 21);
            this.CSDSubnetMaskField.TabIndex = 0;
            this.CSDSubnetMaskField.Text = "255.255.255.255";
            this.CSDSubnetMaskField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HostNICAddressField
            // 
            this.HostNICAddressField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HostNICAddressField.Location = new System.Drawing.Point(245, 44);
            this.HostNICAddressField.Name = "HostNICAddressField";
            this.HostNICAddressField.Size = new System.Drawing.Size(100, 21);
            this.HostNICAddressField.TabIndex = 0;
            this.HostNICAddressField.Text = "255.255.255.255";
            this.HostNICAddressField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(242, 27);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 13);
            this.label9.TabIndex = 27;
            this.label9.Text = "IP Address";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 27);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 13);
            this.label10.TabIndex = 26;
            this.label10.Text = "Card Name";
            // 
            // DeviceLogButton
            // 
            this.DeviceLogButton.Location = new System.Drawing.Point(11, 366);
            this.DeviceLogButton.Name = "DeviceLogButton";
            this.DeviceLogButton.Size = new System.Drawing.Size(111, 23);
            this.DeviceLogButton.TabIndex = 28;
            this.DeviceLogButton.Text = "Change History";
            this.DeviceLogButton.UseVisualStyleBackColor = true;
            this.DeviceLogButton.Click += new System.EventHandler(this.DeviceLogButton_Click);
            // 
            // deviceUpdateGroupBox
            // 
            this.deviceUpdateGroupBox.Controls.Add(this.groupBoxVoip);
            this.deviceUpdateGroupBox.Controls.Add(this.currentSettingsGroup);
            this.deviceUpdateGroupBox.Controls.Add(this.NetworkGroupBox);
            this.deviceUpdateGroupBox.Controls.Add(this.MacAddressGroupBox);
            this.deviceUpdateGroupBox.Controls.Add(this.DeviceNameGroupBox);
            this.deviceUpdateGroupBox.Controls.Add(this.frontPanelEthernet);
            this.deviceUpdateGroupBox.Controls.Add(this.portOrMode);
            this.deviceUpdateGroupBox.Location = new System.Drawing.Point(12, 397);
            this.deviceUpdateGroupBox.Name = "deviceUpdateGroupBox";
            this.deviceUpdateGroupBox.Size = new System.Drawing.Size(696, 271);
            this.deviceUpdateGroupBox.TabIndex = 81;
            this.deviceUpdateGroupBox.TabStop = false;
            this.deviceUpdateGroupBox.Text = "Device Update";
            // 
            // groupBoxVoip
            // 
            this.groupBoxVoip.Controls.Add(this.buttonUpdateVoip);
            this.groupBoxVoip.Controls.Add(this.buttonVoIPSetup);
            this.groupBoxVoip.Controls.Add(this.textBoxVoipVlan);
            this.groupBoxVoip.Controls.Add(this.label21);
            this.groupBoxVoip.Controls.Add(this.voipGatewayOctet4);
            this.groupBoxVoip.Controls.Add(this.voipGatewayOctet3);
            this.groupBoxVoip.Controls.Add(this.voipGatewayOctet2);
            this.groupBoxVoip.Controls.Add(this.voipGatewayOctet1);
            this.groupBoxVoip.Controls.Add(this.label18);
            this.groupBoxVoip.Controls.Add(this.label19);
            this.groupBoxVoip.Controls.Add(this.label20);
            this.groupBoxVoip.Controls.Add(this.voipMaskOctet4);
            this.groupBoxVoip.Controls.Add(this.voipMaskOctet3);
            this.groupBoxVoip.Controls.Add(this.voipMaskOctet2);
            this.groupBoxVoip.Controls.Add(this.voipMaskOctet1);
            this.groupBoxVoip.Controls.Add(this.label15);
            this.groupBoxVoip.Controls.Add(this.label16);
            this.groupBoxVoip.Controls.Add(this.label17);
            this.groupBoxVoip.Controls.Add(this.label14);
            this.groupBoxVoip.Controls.Add(this.label12);
            this.groupBoxVoip.Controls.Add(this.voipIpOctet4);
            this.groupBoxVoip.Controls.Add(this.voipIpOctet3);
            this.groupBoxVoip.Controls.Add(this.voipIpOctet2);
            this.groupBoxVoip.Controls.Add(this.voipIpOctet1);
            this.groupBoxVoip.Controls.Add(this.label13);
            this.groupBoxVoip.Controls.Add(this.radioStaticVoip);
            this.groupBoxVoip.Controls.Add(this.radioDhcpVoip);
            this.groupBoxVoip.Controls.Add(this.label11);
            this.groupBoxVoip.Controls.Add(this.label3);
            this.groupBoxVoip.Controls.Add(this.label1);
            this.groupBoxVoip.Location = new System.Drawing.Point(452, 18);
            this.groupBoxVoip.Name = "groupBoxVoip";
            this.groupBoxVoip.Size = new System.Drawing.Size(233, 241);
            this.groupBoxVoip.TabIndex = 29;
            this.groupBoxVoip.TabStop = false;
            this.groupBoxVoip.Text = "VoIP";
            // 
            // buttonUpdateVoip
            // 
            this.buttonUpdateVoip.Location = new System.Drawing.Point(118, 114);
            this.buttonUpdateVoip.Name = "buttonUpdateVoip";
            this.buttonUpdateVoip.Size = new System.Drawing.Size(100, 20);
            this.buttonUpdateVoip.TabIndex = 91;
            this.buttonUpdateVoip.Text = "Update VoIP";
            this.buttonUpdateVoip.UseVisualStyleBackColor = true;
            this.buttonUpdateVoip.Click += new System.EventHandler(this.buttonUpdateVoip_Click);
            // 
            // buttonVoIPSetup
            // 
            this.buttonVoIPSetup.Location = new System.Drawing.Point(150, 19);
            this.buttonVoIPSetup.Name = "buttonVoIPSetup";
            this.buttonVoIPSetup.Size = new System.Drawing.Size(70, 20);
            this.buttonVoIPSetup.TabIndex = 92;
            this.buttonVoIPSetup.Text = "VoIP Setup";
            this.buttonVoIPSetup.UseVisualStyleBackColor = true;
            this.buttonVoIPSetup.Click += new System.EventHandler(this.buttonVoIPSetup_Click);
            // 
            // textBoxVoipVlan
            // 
            this.textBoxVoipVlan.Location = new System.Drawing.Point(72, 114);
            this.textBoxVoipVlan.MaxLength = 5;
            this.textBoxVoipVlan.Name = "textBoxVoipVlan";
            this.textBoxVoipVlan.SetRange = new System.Drawing.Size(0, 10000);
            this.textBoxVoipVlan.Size = new System.Drawing.Size(40, 20);
            this.textBoxVoipVlan.TabIndex = 128;
            this.textBoxVoipVlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxVoipVlan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 114);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(38, 13);
            this.label21.TabIndex = 127;
            this.label21.Text = "VLAN:";
            // 
            // voipGatewayOctet4
            // 
            this.voipGatewayOctet4.AllowDrop = true;
            this.voipGatewayOctet4.BackColor = System.Drawing.SystemColors.Window;
            this.voipGatewayOctet4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipGatewayOctet4.Location = new System.Drawing.Point(186, 88);
            this.voipGatewayOctet4.MaxLength = 3;
            this.voipGatewayOctet4.Name = "voipGatewayOctet4";
            this.voipGatewayOctet4.Size = new System.Drawing.Size(32, 21);
            this.voipGatewayOctet4.TabIndex = 123;
            this.voipGatewayOctet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipGatewayOctet4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipGatewayOctet3
            // 
            this.voipGatewayOctet3.AllowDrop = true;
            this.voipGatewayOctet3.BackColor = System.Drawing.SystemColors.Window;
            this.voipGatewayOctet3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipGatewayOctet3.Location = new System.Drawing.Point(148, 88);
            this.voipGatewayOctet3.MaxLength = 3;
            this.voipGatewayOctet3.Name = "voipGatewayOctet3";
            this.voipGatewayOctet3.Size = new System.Drawing.Size(32, 21);
            this.voipGatewayOctet3.TabIndex = 122;
            this.voipGatewayOctet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipGatewayOctet3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipGatewayOctet2
            // 
            this.voipGatewayOctet2.AllowDrop = true;
            this.voipGatewayOctet2.BackColor = System.Drawing.SystemColors.Window;
            this.voipGatewayOctet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipGatewayOctet2.Location = new System.Drawing.Point(110, 88);
            this.voipGatewayOctet2.MaxLength = 3;
            this.voipGatewayOctet2.Name = "voipGatewayOctet2";
            this.voipGatewayOctet2.Size = new System.Drawing.Size(32, 21);
            this.voipGatewayOctet2.TabIndex = 121;
            this.voipGatewayOctet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipGatewayOctet2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipGatewayOctet1
            // 
            this.voipGatewayOctet1.AllowDrop = true;
            this.voipGatewayOctet1.BackColor = System.Drawing.SystemColors.Window;
            this.voipGatewayOctet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipGatewayOctet1.Location = new System.Drawing.Point(72, 88);
            this.voipGatewayOctet1.MaxLength = 3;
            this.voipGatewayOctet1.Name = "voipGatewayOctet1";
            this.voipGatewayOctet1.Size = new System.Drawing.Size(32, 21);
            this.voipGatewayOctet1.TabIndex = usbDelta;
            this.voipGatewayOctet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipGatewayOctet1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(101, 91);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(13, 17);
            this.label18.TabIndex = 124;
            this.label18.Text = ".";
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(139, 91);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(13, 17);
            this.label19.TabIndex = 125;
            this.label19.Text = ".";
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(177, 91);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(13, 17);
            this.label20.TabIndex = 126;
            this.label20.Text = ".";
            // 
            // voipMaskOctet4
            // 
            this.voipMaskOctet4.AllowDrop = true;
            this.voipMaskOctet4.BackColor = System.Drawing.SystemColors.Window;
            this.voipMaskOctet4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipMaskOctet4.Location = new System.Drawing.Point(186, 65);
            this.voipMaskOctet4.MaxLength = 3;
            this.voipMaskOctet4.Name = "voipMaskOctet4";
            this.voipMaskOctet4.Size = new System.Drawing.Size(32, 21);
            this.voipMaskOctet4.TabIndex = 116;
            this.voipMaskOctet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipMaskOctet4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipMaskOctet3
            // 
            this.voipMaskOctet3.AllowDrop = true;
            this.voipMaskOctet3.BackColor = System.Drawing.SystemColors.Window;
            this.voipMaskOctet3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipMaskOctet3.Location = new System.Drawing.Point(148, 65);
            this.voipMaskOctet3.MaxLength = 3;
            this.voipMaskOctet3.Name = "voipMaskOctet3";
            this.voipMaskOctet3.Size = new System.Drawing.Size(32, 21);
            this.voipMaskOctet3.TabIndex = 115;
            this.voipMaskOctet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipMaskOctet3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipMaskOctet2
            // 
            this.voipMaskOctet2.AllowDrop = true;
            this.voipMaskOctet2.BackColor = System.Drawing.SystemColors.Window;
            this.voipMaskOctet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipMaskOctet2.Location = new System.Drawing.Point(110, 65);
            this.voipMaskOctet2.MaxLength = 3;
            this.voipMaskOctet2.Name = "voipMaskOctet2";
            this.voipMaskOctet2.Size = new System.Drawing.Size(32, 21);
            this.voipMaskOctet2.TabIndex = 114;
            this.voipMaskOctet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipMaskOctet2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipMaskOctet1
            // 
            this.voipMaskOctet1.AllowDrop = true;
            this.voipMaskOctet1.BackColor = System.Drawing.SystemColors.Window;
            this.voipMaskOctet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipMaskOctet1.Location = new System.Drawing.Point(72, 65);
            this.voipMaskOctet1.MaxLength = 3;
            this.voipMaskOctet1.Name = "voipMaskOctet1";
            this.voipMaskOctet1.Size = new System.Drawing.Size(32, 21);
            this.voipMaskOctet1.TabIndex = 113;
            this.voipMaskOctet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipMaskOctet1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(101, 68);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(13, 17);
            this.label15.TabIndex = 117;
            this.label15.Text = ".";
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(139, 68);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(13, 17);
            this.label16.TabIndex = 118;
            this.label16.Text = ".";
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(177, 68);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(13, 17);
            this.label17.TabIndex = 119;
            this.label17.Text = ".";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(2, 93);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 13);
            this.label14.TabIndex = 112;
            this.label14.Text = "Gateway:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(2, 71);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(73, 13);
            this.label12.TabIndex = 111;
            this.label12.Text = "Subnet Mask:";
            // 
            // voipIpOctet4
            // 
            this.voipIpOctet4.AllowDrop = true;
            this.voipIpOctet4.BackColor = System.Drawing.SystemColors.Window;
            this.voipIpOctet4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipIpOctet4.Location = new System.Drawing.Point(186, 42);
            this.voipIpOctet4.MaxLength = 3;
            this.voipIpOctet4.Name = "voipIpOctet4";
            this.voipIpOctet4.Size = new System.Drawing.Size(32, 21);
            this.voipIpOctet4.TabIndex = 107;
            this.voipIpOctet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipIpOctet4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipIpOctet3
            // 
            this.voipIpOctet3.AllowDrop = true;
            this.voipIpOctet3.BackColor = System.Drawing.SystemColors.Window;
            this.voipIpOctet3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipIpOctet3.Location = new System.Drawing.Point(148, 42);
            this.voipIpOctet3.MaxLength = 3;
            this.voipIpOctet3.Name = "voipIpOctet3";
            this.voipIpOctet3.Size = new System.Drawing.Size(32, 21);
            this.voipIpOctet3.TabIndex = 106;
            this.voipIpOctet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipIpOctet3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipIpOctet2
            // 
            this.voipIpOctet2.AllowDrop = true;
            this.voipIpOctet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipIpOctet2.Location = new System.Drawing.Point(110, 42);
            this.voipIpOctet2.MaxLength = 3;
            this.voipIpOctet2.Name = "voipIpOctet2";
            this.voipIpOctet2.Size = new System.Drawing.Size(32, 21);
            this.voipIpOctet2.TabIndex = 105;
            this.voipIpOctet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipIpOctet2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // voipIpOctet1
            // 
            this.voipIpOctet1.AllowDrop = true;
            this.voipIpOctet1.BackColor = System.Drawing.SystemColors.Window;
            this.voipIpOctet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voipIpOctet1.Location = new System.Drawing.Point(72, 42);
            this.voipIpOctet1.MaxLength = 3;
            this.voipIpOctet1.Name = "voipIpOctet1";
            this.voipIpOctet1.Size = new System.Drawing.Size(32, 21);
            this.voipIpOctet1.TabIndex = 104;
            this.voipIpOctet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.voipIpOctet1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OctetKeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(2, 47);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(61, 13);
            this.label13.TabIndex = 102;
            this.label13.Text = "IP Address:";
            // 
            // radioStaticVoip
            // 
            this.radioStaticVoip.AutoSize = true;
            this.radioStaticVoip.Location = new System.Drawing.Point(80, 19);
            this.radioStaticVoip.Name = "radioStaticVoip";
            this.radioStaticVoip.Size = new System.Drawing.Size(65, 17);
            this.radioStaticVoip.TabIndex = 100;
            this.radioStaticVoip.TabStop = true;
            this.radioStaticVoip.Text = "Static IP";
            this.radioStaticVoip.UseVisualStyleBackColor = true;
            this.radioStaticVoip.CheckedChanged += new System.EventHandler(this.radioStaticVoip_CheckedChanged);
            // 
            // radioDhcpVoip
            // 
            this.radioDhcpVoip.AutoSize = true;
            this.radioDhcpVoip.Location = new System.Drawing.Point(13, 19);
            this.radioDhcpVoip.Name = "radioDhcpVoip";
            this.radioDhcpVoip.Size = new System.Drawing.Size(55, 17);
            this.radioDhcpVoip.TabIndex = 99;
            this.radioDhcpVoip.TabStop = true;
            this.radioDhcpVoip.Text = DHCP;
            this.radioDhcpVoip.UseVisualStyleBackColor = true;
            this.radioDhcpVoip.CheckedChanged += new System.EventHandler(this.radioDhcpVoip_CheckedChanged);
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(101, 45);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 17);
            this.label11.TabIndex = 108;
            this.label11.Text = ".";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(139, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 17);
            this.label3.TabIndex = 109;
            this.label3.Text = ".";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(177, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 17);
            this.label1.TabIndex = 110;
            this.label1.Text = ".";
            // 
            // currentSettingsGroup
            // 
            this.currentSettingsGroup.Controls.Add(this.currentDeviceGatewayLabel);
            this.currentSettingsGroup.Controls.Add(this.newDeviceGateway);
            this.currentSettingsGroup.Controls.Add(this.currentDeviceMaskLabel);
            this.currentSettingsGroup.Controls.Add(this.newDeviceMask);
            this.currentSettingsGroup.Location = new System.Drawing.Point(214, 160);
            this.currentSettingsGroup.Name = "currentSettingsGroup";
            this.currentSettingsGroup.Size = new System.Drawing.Size(471, 71);
            this.currentSettingsGroup.TabIndex = 28;
            this.currentSettingsGroup.TabStop = false;
            this.currentSettingsGroup.Text = "New Network Settings";
            // 
            // currentDeviceGatewayLabel
            // 
            this.currentDeviceGatewayLabel.Location = new System.Drawing.Point(220, 33);
            this.currentDeviceGatewayLabel.Name = "currentDeviceGatewayLabel";
            this.currentDeviceGatewayLabel.Size = new System.Drawing.Size(132, 18);
            this.currentDeviceGatewayLabel.TabIndex = 30;
            this.currentDeviceGatewayLabel.Text = "New Gateway Address:";
            this.currentDeviceGatewayLabel.Click += new System.EventHandler(this.currentDeviceGatewayLabel_Click);
            // 
            // newDeviceGateway
            // 
            this.newDeviceGateway.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.newDeviceGateway.Location = new System.Drawing.Point(356, 31);
            this.newDeviceGateway.Name = "newDeviceGateway";
            this.newDeviceGateway.Size = new System.Drawing.Size(100, 20);
            this.newDeviceGateway.TabIndex = 29;
            this.newDeviceGateway.Text = "255.255.255.255";
            this.newDeviceGateway.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // currentDeviceMaskLabel
            // 
            this.currentDeviceMaskLabel.Location = new System.Drawing.Point(3, 33);
            this.currentDeviceMaskLabel.Name = "currentDeviceMaskLabel";
            this.currentDeviceMaskLabel.Size = new System.Drawing.Size(112, 18);
            this.currentDeviceMaskLabel.TabIndex = 28;
            this.currentDeviceMaskLabel.Text = "New Subnet Mask:";
            // 
            // newDeviceMask
            // 
            this.newDeviceMask.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.newDeviceMask.Location = new System.Drawing.Point(usbDelta, 31);
            this.newDeviceMask.Name = "newDeviceMask";
            this.newDeviceMask.Size = new System.Drawing.Size(100, 20);
            this.newDeviceMask.TabIndex = 27;
            this.newDeviceMask.Text = "255.255.255.255";
            this.newDeviceMask.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NetworkGroupBox
            // 
            this.NetworkGroupBox.Controls.Add(this.sep3);
            this.NetworkGroupBox.Controls.Add(this.sep2);
            this.NetworkGroupBox.Controls.Add(this.sep1);
            this.NetworkGroupBox.Controls.Add(this.octet4);
            this.NetworkGroupBox.Controls.Add(this.octet3);
            this.NetworkGroupBox.Controls.Add(this.octet2);
            this.NetworkGroupBox.Controls.Add(this.octet1);
            this.NetworkGroupBox.Controls.Add(this.StaticIPButton);
            this.NetworkGroupBox.Controls.Add(this.DHCPButton);
            this.NetworkGroupBox.Controls.Add(this.CurrentIPAddressField);
            this.NetworkGroupBox.Controls.Add(this.newIPAddressLabel);
            this.NetworkGroupBox.Controls.Add(this.currentIPAddressLabel);
            this.NetworkGroupBox.Controls.Add(this.labelDNS1);
            this.NetworkGroupBox.Controls.Add(this.labelDNSVaule1);
            this.NetworkGroupBox.Controls.Add(this.labelDNS2);
            this.NetworkGroupBox.Controls.Add(this.labelDNSVaule2);
            this.NetworkGroupBox.Controls.Add(this.checkBoxProxy);
            this.NetworkGroupBox.Controls.Add(this.labelProxyIP);
            this.NetworkGroupBox.Controls.Add(this.labelProxyPort);
            this.NetworkGroupBox.Controls.Add(this.labelProxyIPVaule);
            this.NetworkGroupBox.Controls.Add(this.labelProxyPortVaule);
            this.NetworkGroupBox.Location = new System.Drawing.Point(214, 18);
            this.NetworkGroupBox.Name = "NetworkGroupBox";
            this.NetworkGroupBox.Size = new System.Drawing.Size(232, 241);
            this.NetworkGroupBox.TabIndex = 25;
            this.NetworkGroupBox.TabStop = false;
            this.NetworkGroupBox.Text = "Network Connection";
            // 
            // sep3
            // 
            this.sep3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sep3.Location = new System.Drawing.Point(174, 99);
            this.sep3.Name = "sep3";
            this.sep3.Size = new System.Drawing.Size(13, 17);
            this.sep3.TabIndex = 90;
            this.sep3.Text = ".";
            // 
            // sep2
            // 
            this.sep2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sep2.Location = new System.Drawing.Point(118, 99);
            this.sep2.Name = "sep2";
            this.sep2.Size = new System.Drawing.Size(13, 17);
            this.sep2.TabIndex = 89;
            this.sep2.Text = ".";
            // 
            // sep1
            // 
            this.sep1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sep1.Location = new System.Drawing.Point(62, 99);
            this.sep1.Name = "sep1";
            this.sep1.Size = new System.Drawing.Size(13, 17);
            this.sep1.TabIndex = 88;
            this.sep1.Text = ".";
            // 
            // octet4
            // 
            this.octet4.AllowDrop = true;
            this.octet4.BackColor = System.Drawing.Color.White;
            this.octet4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet4.Location = new System.Drawing.Point(192, 96);
            this.octet4.MaxLength = 3;
            this.octet4.Name = "octet4";
            this.octet4.Size = new System.Drawing.Size(32, 21);
            this.octet4.TabIndex = 6;
            this.octet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // octet3
            // 
            this.octet3.AllowDrop = true;
            this.octet3.BackColor = System.Drawing.Color.White;
            this.octet3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet3.Location = new System.Drawing.Point(136, 96);
            this.octet3.MaxLength = 3;
            this.octet3.Name = "octet3";
            this.octet3.Size = new System.Drawing.Size(32, 21);
            this.octet3.TabIndex = 5;
            this.octet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // octet2
            // 
            this.octet2.AllowDrop = true;
            this.octet2.BackColor = System.Drawing.Color.White;
            this.octet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet2.Location = new System.Drawing.Point(80, 96);
            this.octet2.MaxLength = 3;
            this.octet2.Name = "octet2";
            this.octet2.Size = new System.Drawing.Size(32, 21);
            this.octet2.TabIndex = 4;
            this.octet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // octet1
            // 
            this.octet1.AllowDrop = true;
            this.octet1.BackColor = System.Drawing.Color.White;
            this.octet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet1.Location = new System.Drawing.Point(24, 96);
            this.octet1.MaxLength = 3;
            this.octet1.Name = "octet1";
            this.octet1.Size = new System.Drawing.Size(32, 21);
            this.octet1.TabIndex = 3;
            this.octet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelDNS1
            // 
            this.labelDNS1.Location = new System.Drawing.Point(6, 130);
            this.labelDNS1.Name = "labelDNS1";
            this.labelDNS1.Size = new System.Drawing.Size(45, 21);
            this.labelDNS1.Text = "DNS 1:";
            // 
            // labelDNSVaule1
            // 
            this.labelDNSVaule1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelDNSVaule1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDNSVaule1.Location = new System.Drawing.Point(55, 128);
            this.labelDNSVaule1.Name = "labelDNSVaule1";
            this.labelDNSVaule1.Size = new System.Drawing.Size(usbDelta, 21);
            this.labelDNSVaule1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDNS2
            // 
            this.labelDNS2.Location = new System.Drawing.Point(6, 160);
            this.labelDNS2.Name = "labelDNS2";
            this.labelDNS2.Size = new System.Drawing.Size(45, 21);
            this.labelDNS2.Text = "DNS 2:";
            // 
            // labelDNSVaule2
            // 
            this.labelDNSVaule2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelDNSVaule2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDNSVaule2.Location = new System.Drawing.Point(55, 158);
            this.labelDNSVaule2.Name = "labelDNSVaule2";
            this.labelDNSVaule2.Size = new System.Drawing.Size(usbDelta, 21);
            this.labelDNSVaule2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxProxy
            // 
            this.checkBoxProxy.Location = new System.Drawing.Point(6, 186);
            this.checkBoxProxy.Name = "checkBoxProxy";
            this.checkBoxProxy.Size = new System.Drawing.Size(ColRowIndex, 18);
            this.checkBoxProxy.Enabled = false;
            // 
            // labelProxyIP
            // 
            this.labelProxyIP.Location = new System.Drawing.Point(20, 188);
            this.labelProxyIP.Name = "labelProxyPort";
            this.labelProxyIP.Size = new System.Drawing.Size(100, 18);
            this.labelProxyIP.Text = "Proxy Server:";
            // 
            // labelProxyPort
            // 
            this.labelProxyPort.Location = new System.Drawing.Point(146, 188);
            this.labelProxyPort.Name = "labelProxyPort";
            this.labelProxyPort.Size = new System.Drawing.Size(50, 18);
            this.labelProxyPort.Text = "Port:";
            // 
            // labelProxyIPVaule
            // 
            this.labelProxyIPVaule.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelProxyIPVaule.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProxyIPVaule.Location = new System.Drawing.Point(30, 206);
            this.labelProxyIPVaule.Name = "labelProxyIPVaule";
            this.labelProxyIPVaule.Size = new System.Drawing.Size(usbDelta, 21);
            this.labelProxyIPVaule.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelProxyPortVaule
            // 
            this.labelProxyPortVaule.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelProxyPortVaule.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProxyPortVaule.Location = new System.Drawing.Point(160, 206);
            this.labelProxyPortVaule.Name = "labelProxyPortVaule";
            this.labelProxyPortVaule.Size = new System.Drawing.Size(52, 21);
            this.labelProxyPortVaule.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // StaticIPButton
            // 
            this.StaticIPButton.AutoSize = true;
            this.StaticIPButton.Location = new System.Drawing.Point(66, 22);
            this.StaticIPButton.Name = "StaticIPButton";
            this.StaticIPButton.Size = new System.Drawing.Size(65, 17);
            this.StaticIPButton.TabIndex = 2;
            this.StaticIPButton.TabStop = true;
            this.StaticIPButton.Text = "Static IP";
            this.StaticIPButton.UseVisualStyleBackColor = true;
            this.StaticIPButton.CheckedChanged += new System.EventHandler(this.StaticIPButton_CheckedChanged);
            // 
            // DHCPButton
            // 
            this.DHCPButton.AutoSize = true;
            this.DHCPButton.Location = new System.Drawing.Point(9, 22);
            this.DHCPButton.Name = "DHCPButton";
            this.DHCPButton.Size = new System.Drawing.Size(55, 17);
            this.DHCPButton.TabIndex = 1;
            this.DHCPButton.TabStop = true;
            this.DHCPButton.Text = DHCP;
            this.DHCPButton.UseVisualStyleBackColor = true;
            this.DHCPButton.CheckedChanged += new System.EventHandler(this.DHCPButton_CheckedChanged);
            // 
            // CurrentIPAddressField
            // 
            this.CurrentIPAddressField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CurrentIPAddressField.Location = new System.Drawing.Point(107, 48);
            this.CurrentIPAddressField.Name = "CurrentIPAddressField";
            this.CurrentIPAddressField.Size = new System.Drawing.Size(110, 23);
            this.CurrentIPAddressField.TabIndex = 2;
            this.CurrentIPAddressField.Text = "000 . 000 . 000 . 000";
            this.CurrentIPAddressField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // newIPAddressLabel
            // 
            this.newIPAddressLabel.AutoSize = true;
            this.newIPAddressLabel.Location = new System.Drawing.Point(6, 76);
            this.newIPAddressLabel.Name = "newIPAddressLabel";
            this.newIPAddressLabel.Size = new System.Drawing.Size(86, 13);
            this.newIPAddressLabel.TabIndex = 1;
            this.newIPAddressLabel.Text = "New IP Address:";
            // 
            // currentIPAddressLabel
            // 
            this.currentIPAddressLabel.AutoSize = true;
            this.currentIPAddressLabel.Location = new System.Drawing.Point(6, 53);
            this.currentIPAddressLabel.Name = "currentIPAddressLabel";
            this.currentIPAddressLabel.Size = new System.Drawing.Size(98, 13);
            this.currentIPAddressLabel.TabIndex = 0;
            this.currentIPAddressLabel.Text = "Current IP Address:";
            // 
            // MacAddressGroupBox
            // 
            this.MacAddressGroupBox.Controls.Add(this.MACAddressField);
            this.MacAddressGroupBox.Location = new System.Drawing.Point(ColRowIndex, 68);
            this.MacAddressGroupBox.Name = "MacAddressGroupBox";
            this.MacAddressGroupBox.Size = new System.Drawing.Size(183, 50);
            this.MacAddressGroupBox.TabIndex = 23;
            this.MacAddressGroupBox.TabStop = false;
            this.MacAddressGroupBox.Text = "MAC Address";
            // 
            // MACAddressField
            // 
            this.MACAddressField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MACAddressField.Location = new System.Drawing.Point(ColRowIndex, 19);
            this.MACAddressField.Name = "MACAddressField";
            this.MACAddressField.Size = new System.Drawing.Size(165, 23);
            this.MACAddressField.TabIndex = 3;
            this.MACAddressField.Text = "OO - OO - OO - OO - OO - OO";
            this.MACAddressField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DeviceNameGroupBox
            // 
            this.DeviceNameGroupBox.Controls.Add(this.DeviceNameField);
            this.DeviceNameGroupBox.Location = new System.Drawing.Point(ColRowIndex, 17);
            this.DeviceNameGroupBox.Name = "DeviceNameGroupBox";
            this.DeviceNameGroupBox.Size = new System.Drawing.Size(183, 50);
            this.DeviceNameGroupBox.TabIndex = 22;
            this.DeviceNameGroupBox.TabStop = false;
            this.DeviceNameGroupBox.Text = "Device Name";
            // 
            // DeviceNameField
            // 
            this.DeviceNameField.Location = new System.Drawing.Point(9, 20);
            this.DeviceNameField.Name = "DeviceNameField";
            this.DeviceNameField.Size = new System.Drawing.Size(166, 20);
            this.DeviceNameField.TabIndex = 0;
            // 
            // frontPanelEthernet
            // 
            this.frontPanelEthernet.AutoSize = true;
            this.frontPanelEthernet.Location = new System.Drawing.Point(ColRowIndex, 129);
            this.frontPanelEthernet.Name = "frontPanelEthernet";
            this.frontPanelEthernet.Size = new System.Drawing.Size(159, 17);
            this.frontPanelEthernet.TabIndex = 21;
            this.frontPanelEthernet.Text = "Enable Front Panel Ethernet";
            this.frontPanelEthernet.UseVisualStyleBackColor = true;
            this.frontPanelEthernet.Visible = false;
            // 
            // portOrMode
            // 
            this.portOrMode.AutoSize = true;
            this.portOrMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.portOrMode.Location = new System.Drawing.Point(6, 153);
            this.portOrMode.Margin = new System.Windows.Forms.Padding(0);
            this.portOrMode.Mode = Norvivex.Creator.Nodes.BetaconMode.ControlSpace;
            this.portOrMode.Name = "portOrMode";
            this.portOrMode.ShowPortSettings = true;
            this.portOrMode.Size = new System.Drawing.Size(192, 109);
            this.portOrMode.TabIndex = 30;
            this.portOrMode.UpdateModePressed += new System.EventHandler(this.OnUpdateModePressed);
            // 
            // batchGroupBox
            // 
            this.batchGroupBox.Controls.Add(this.seedOctet4);
            this.batchGroupBox.Controls.Add(this.seedOctet3);
            this.batchGroupBox.Controls.Add(this.seedOctet2);
            this.batchGroupBox.Controls.Add(this.seedOctet1);
            this.batchGroupBox.Controls.Add(this.seedSep1);
            this.batchGroupBox.Controls.Add(this.seedSep2);
            this.batchGroupBox.Controls.Add(this.seedSep3);
            this.batchGroupBox.Controls.Add(this.seedIPLabel);
            this.batchGroupBox.Controls.Add(this.batchGrid);
            this.batchGroupBox.Location = new System.Drawing.Point(11, 395);
            this.batchGroupBox.Name = "batchGroupBox";
            this.batchGroupBox.Size = new System.Drawing.Size(696, 194);
            this.batchGroupBox.TabIndex = 82;
            this.batchGroupBox.TabStop = false;
            this.batchGroupBox.Text = "Batch Update";
            // 
            // seedOctet4
            //
            this.seedOctet4.AllowDrop = true;
            this.seedOctet4.BackColor = System.Drawing.Color.White;
            this.seedOctet4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedOctet4.Location = new System.Drawing.Point(410, 16);
            this.seedOctet4.MaxLength = 3;
            this.seedOctet4.Name = "seedOctet4";
            this.seedOctet4.Size = new System.Drawing.Size(32, 21);
            this.seedOctet4.TabIndex = 83;
            this.seedOctet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.seedOctet4.TextChanged += new System.EventHandler(this.OctetTextChanged);
            this.seedOctet4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SeedIpOctetKeyPress);
            this.seedOctet4.Leave += new System.EventHandler(this.SeedIpOctetLeave);
            // 
            // seedOctet3
            // 
            this.seedOctet3.AllowDrop = true;
            this.seedOctet3.BackColor = System.Drawing.Color.White;
            this.seedOctet3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedOctet3.Location = new System.Drawing.Point(354, 16);
            this.seedOctet3.MaxLength = 3;
            this.seedOctet3.Name = "seedOctet3";
            this.seedOctet3.Size = new System.Drawing.Size(32, 21);
            this.seedOctet3.TabIndex = 82;
            this.seedOctet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.seedOctet3.TextChanged += new System.EventHandler(this.OctetTextChanged);
            this.seedOctet3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SeedIpOctetKeyPress);
            this.seedOctet3.Leave += new System.EventHandler(this.SeedIpOctetLeave);
            // 
            // seedOctet2
            // 
            this.seedOctet2.AllowDrop = true;
            this.seedOctet2.BackColor = System.Drawing.Color.White;
            this.seedOctet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedOctet2.Location = new System.Drawing.Point(298, 16);
            this.seedOctet2.MaxLength = 3;
            this.seedOctet2.Name = "seedOctet2";
            this.seedOctet2.Size = new System.Drawing.Size(32, 21);
            this.seedOctet2.TabIndex = 81;
            this.seedOctet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.seedOctet2.TextChanged += new System.EventHandler(this.OctetTextChanged);
            this.seedOctet2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SeedIpOctetKeyPress);
            this.seedOctet2.Leave += new System.EventHandler(this.SeedIpOctetLeave);
            // 
            // seedOctet1
            // 
            this.seedOctet1.AllowDrop = true;
            this.seedOctet1.BackColor = System.Drawing.Color.White;
            this.seedOctet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedOctet1.Location = new System.Drawing.Point(242, 16);
            this.seedOctet1.MaxLength = 3;
            this.seedOctet1.Name = "seedOctet1";
            this.seedOctet1.Size = new System.Drawing.Size(32, 21);
            this.seedOctet1.TabIndex = 80;
            this.seedOctet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.seedOctet1.TextChanged += new System.EventHandler(this.OctetTextChanged);
            this.seedOctet1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SeedIpOctetKeyPress);
            this.seedOctet1.Leave += new System.EventHandler(this.SeedIpOctetLeave);
            // 
            // seedSep1
            // 
            this.seedSep1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedSep1.Location = new System.Drawing.Point(394, 21);
            this.seedSep1.Name = "seedSep1";
            this.seedSep1.Size = new System.Drawing.Size(13, 17);
            this.seedSep1.TabIndex = 87;
            this.seedSep1.Text = ".";
            // 
            // seedSep2
            // 
            this.seedSep2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedSep2.Location = new System.Drawing.Point(338, 21);
            this.seedSep2.Name = "seedSep2";
            this.seedSep2.Size = new System.Drawing.Size(13, 17);
            this.seedSep2.TabIndex = 86;
            this.seedSep2.Text = ".";
            // 
            // seedSep3
            // 
            this.seedSep3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedSep3.Location = new System.Drawing.Point(282, 21);
            this.seedSep3.Name = "seedSep3";
            this.seedSep3.Size = new System.Drawing.Size(13, 17);
            this.seedSep3.TabIndex = 85;
            this.seedSep3.Text = ".";
            // 
            // seedIPLabel
            // 
            this.seedIPLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedIPLabel.Location = new System.Drawing.Point(123, 19);
            this.seedIPLabel.Name = "seedIPLabel";
            this.seedIPLabel.Size = new System.Drawing.Size(114, 18);
            this.seedIPLabel.TabIndex = 84;
            this.seedIPLabel.Text = "Starting IP Address";
            // 
            // batchGrid
            // 
            this.batchGrid.AllowUserToAddRows = false;
            this.batchGrid.AllowUserToDeleteRows = false;
            this.batchGrid.AllowUserToResizeColumns = false;
            this.batchGrid.AllowUserToResizeRows = false;
            this.batchGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.batchGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.batchGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.batchNameColumn,
            this.batchTypeColumn,
            this.batchOldIPColumn,
            this.batchNewIPColumn,
            this.batchNewGatewayColumn,
            this.batchNewMaskColumn,
            this.DHCPColumn,
            this.ColumnBatchDeviceIndex});
            this.batchGrid.Location = new System.Drawing.Point(9, 43);
            this.batchGrid.MultiSelect = false;
            this.batchGrid.Name = "batchGrid";
            this.batchGrid.RowHeadersVisible = false;
            this.batchGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.batchGrid.Size = new System.Drawing.Size(676, 138);
            this.batchGrid.TabIndex = 88;
            this.batchGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.BatchGrid_CellValueChanged);
            // 
            // batchNameColumn
            // 
            this.batchNameColumn.Frozen = true;
            this.batchNameColumn.HeaderText = "Device Name";
            this.batchNameColumn.Name = "batchNameColumn";
            this.batchNameColumn.ReadOnly = true;
            this.batchNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.batchNameColumn.Width = 125;
            // 
            // batchTypeColumn
            //
            this.batchTypeColumn.Frozen = true;
            this.batchTypeColumn.HeaderText = "Type";
            this.batchTypeColumn.Name = "batchTypeColumn";
            this.batchTypeColumn.ReadOnly = true;
            this.batchTypeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.batchTypeColumn.Width = 90;
            // 
            // batchOldIPColumn
            // 
            this.batchOldIPColumn.Frozen = true;
            this.batchOldIPColumn.HeaderText = "Old IP Address";
            this.batchOldIPColumn.Name = "batchOldIPColumn";
            this.batchOldIPColumn.ReadOnly = true;
            this.batchOldIPColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.batchOldIPColumn.Width = 115;
            // 
            // batchNewIPColumn
            // 
            this.batchNewIPColumn.Frozen = true;
            this.batchNewIPColumn.HeaderText = "New IP Address";
            this.batchNewIPColumn.Name = "batchNewIPColumn";
            this.batchNewIPColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.batchNewIPColumn.Width = 115;
            // 
            // batchNewGatewayColumn
            // 
            this.batchNewGatewayColumn.Frozen = true;
            this.batchNewGatewayColumn.HeaderText = "New Gateway";
            this.batchNewGatewayColumn.Name = "batchNewGatewayColumn";
            this.batchNewGatewayColumn.ReadOnly = true;
            this.batchNewGatewayColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.batchNewGatewayColumn.Width = 115;
            // 
            // batchNewMaskColumn
            // 
            this.batchNewMaskColumn.HeaderText = "New Mask";
            this.batchNewMaskColumn.Name = "batchNewMaskColumn";
            this.batchNewMaskColumn.ReadOnly = true;
            this.batchNewMaskColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.batchNewMaskColumn.Width = 115;
            // 
            // DHCPColumn
            // 
            this.DHCPColumn.HeaderText = "Net Config";
            this.DHCPColumn.Name = "DHCPColumn";
            this.DHCPColumn.ReadOnly = true;
            this.DHCPColumn.Visible = false;
            // 
            // ColumnBatchDeviceIndex
            // 
            this.ColumnBatchDeviceIndex.HeaderText = "Device Index";
            this.ColumnBatchDeviceIndex.Name = "ColumnBatchDeviceIndex";
            this.ColumnBatchDeviceIndex.Visible = false;
            // 
            // batchStaticbox
            // 
            this.batchStaticbox.Appearance = System.Windows.Forms.Appearance.Button;
            this.batchStaticbox.AutoSize = true;
            this.batchStaticbox.Location = new System.Drawing.Point(359, 366);
            this.batchStaticbox.Name = "batchStaticbox";
            this.batchStaticbox.Size = new System.Drawing.Size(44, 23);
            this.batchStaticbox.TabIndex = 90;
            this.batchStaticbox.Text = STATIC;
            this.batchStaticbox.UseVisualStyleBackColor = true;
            this.batchStaticbox.Visible = false;
            this.batchStaticbox.CheckedChanged += new System.EventHandler(this.Static_CheckedChanged);
            // 
            // batchDHCPbox
            // 
            this.batchDHCPbox.Appearance = System.Windows.Forms.Appearance.Button;
            this.batchDHCPbox.AutoSize = true;
            this.batchDHCPbox.Location = new System.Drawing.Point(412, 366);
            this.batchDHCPbox.Name = "batchDHCPbox";
            this.batchDHCPbox.Size = new System.Drawing.Size(47, 23);
            this.batchDHCPbox.TabIndex = 89;
            this.batchDHCPbox.Text = DHCP;
            this.batchDHCPbox.UseVisualStyleBackColor = true;
            this.batchDHCPbox.Visible = false;
            this.batchDHCPbox.CheckedChanged += new System.EventHandler(this.DHCP_CheckedChanged);
            // 
            // deviceIDUpDown
            // 
            this.deviceIDUpDown.Location = new System.Drawing.Point(522, 369);
            this.deviceIDUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.deviceIDUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.deviceIDUpDown.Name = "deviceIDUpDown";
            this.deviceIDUpDown.Size = new System.Drawing.Size(38, 20);
            this.deviceIDUpDown.TabIndex = 83;
            this.deviceIDUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.deviceIDUpDown.Visible = false;
            // 
            // deviceIDLabel
            // 
            this.deviceIDLabel.AutoSize = true;
            this.deviceIDLabel.Location = new System.Drawing.Point(460, 371);
            this.deviceIDLabel.Name = "deviceIDLabel";
            this.deviceIDLabel.Size = new System.Drawing.Size(58, 13);
            this.deviceIDLabel.TabIndex = 84;
            this.deviceIDLabel.Text = "Device ID:";
            this.deviceIDLabel.Visible = false;
            // 
            // buttonUpdateErrors
            // 
            this.buttonUpdateErrors.Location = new System.Drawing.Point(128, 366);
            this.buttonUpdateErrors.Name = "buttonUpdateErrors";
            this.buttonUpdateErrors.Size = new System.Drawing.Size(150, 23);
            this.buttonUpdateErrors.TabIndex = 91;
            this.buttonUpdateErrors.Text = "Forced Update Errors";
            this.buttonUpdateErrors.UseVisualStyleBackColor = true;
            this.buttonUpdateErrors.Visible = false;
            // 
            // HardwareManagerForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(734, 396);
            this.Controls.Add(this.buttonUpdateErrors);
            this.Controls.Add(this.batchStaticbox);
            this.Controls.Add(this.deviceIDLabel);
            this.Controls.Add(this.batchDHCPbox);
            this.Controls.Add(this.deviceIDUpDown);
            this.Controls.Add(this.deviceUpdateGroupBox);
            this.Controls.Add(this.DeviceLogButton);
            this.Controls.Add(this.hostNetworkInterfaceGroupBox);
            this.Controls.Add(this.currentProjectNetworkSettingsGroup);
            this.Controls.Add(this.deviceListLabel);
            this.Controls.Add(this.ButtonIdentify);
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonScan);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.batchGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HardwareManagerForm";
            this.Text = "Hardware Manager";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HardwareManagerForm_FormClosed);
            this.Load += new System.EventHandler(this.HardwareManagerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.deviceListContextMenu.ResumeLayout(false);
            this.currentProjectNetworkSettingsGroup.ResumeLayout(false);
            this.currentProjectNetworkSettingsGroup.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.hostNetworkInterfaceGroupBox.ResumeLayout(false);
            this.hostNetworkInterfaceGroupBox.PerformLayout();
            this.deviceUpdateGroupBox.ResumeLayout(false);
            this.deviceUpdateGroupBox.PerformLayout();
            this.groupBoxVoip.ResumeLayout(false);
            this.groupBoxVoip.PerformLayout();
            this.currentSettingsGroup.ResumeLayout(false);
            this.NetworkGroupBox.ResumeLayout(false);
            this.NetworkGroupBox.PerformLayout();
            this.MacAddressGroupBox.ResumeLayout(false);
            this.DeviceNameGroupBox.ResumeLayout(false);
            this.DeviceNameGroupBox.PerformLayout();
            this.batchGroupBox.ResumeLayout(false);
            this.batchGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.batchGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceIDUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
