namespace Norvivex.Creator.Nodes
{
    using System;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Net;
    using Norvivex.Creator.Net.Define;
    using static Norvivex.Creator.Nodes.Devices.NetworkDevice;
    using Norvivex.Creator.Nodes.Devices.Views;
    using Norvivex.Creator.Properties;
    using Norvivex.Creator.Views;

    /// <summary>
    /// Panel node with no numeric type mapping; target and device type both report UNKNOWN, so
    /// behaviour comes from the overrides below rather than a type table.
    /// </summary>
    [CanAddToProject]
    public class Frank : FlexibleNetworkTypeNode
    {
        protected override bool DoRebootAfterSend() { return true; }
        protected override Forms.AbstractForm CreateNodeForm() { return new FrankForm(this); }
        protected override TargetType GetMyTargetType() {
            return TargetType.UNKNOWN;
        }

        /// <summary>
        /// Reads hardware info, compatibility info and gateway info in this order after connecting;
        /// each reply has to be consumed so the next receive lines up with its own response.
        /// </summary>
        protected override bool InternalDeviceScanNetwork_PostConnect(ScanInfo scanInfo) {
            ESPHardwareInfo esphi = ReceiveHardwareInfo();
            // A null reply or null version leaves the stored FirmVersion untouched rather than
            // clearing it.
            if (esphi != null && esphi.FirmVersion != null) {
                FirmVersion = esphi.FirmVersion;
            }

            ESPCompatibilityInfo espci = ReceiveESPCompatibilityInfo();
            if (espci != null) {
                NetworkType = espci.NetworkType;
            }

            // these are placeholders to get the responses to be eaten up properly, but gateway information is not used yet
            ReceiveGatewayInfo();

            return true;
        }

        /// <summary>
        /// With no USB link, a newly found panel whose gateway mask differs from the project's is
        /// dropped from the scan results.
        /// </summary>
        protected override bool InternalDeviceScanNetwork_PostDisconnect(ScanInfo scanInfo) {
            if(IDEForm.Instance.m_bUSBConnectionPresent == false) {
                if(GatewayMask != IDEForm.Instance.ProjectGatewayMask) {
                    scanInfo.RemoveNewFrank(this);
                }
            }
            return true;
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args) {
            base.OnPropertyValueChanged(sender, args);
            switch (args.Property.Name) {
                case "gateway":
                    Gateway = args.NewValue.ToString();
                    break;

                case "ipAddress":
                    IPAddress = args.NewValue.ToString();
                    UpdateBottomStatus();
                    break;
            }
        }

        /// <summary>
        /// Only mask and address are adopted; the title argument is ignored.
        /// </summary>
        public override void AdoptGatewaySettings(string address, int mask, string actualTitle) {
            GatewayMask = mask;
            Gateway = address;
        }

        #region Abstract Members from BaseNetworkType

        public override DeviceTypes DeviceType {
            get {
                return DeviceTypes.UNKNOWN;
            }
            protected set {
                // placeholder. no reason to set.
            }
        }

        #endregion

#region Destructor

        public override void Dispose() {
            base.Dispose();
        }

#endregion Destructor

        #region Constructors

        /// <summary>
        /// Property-bag keys; renaming them changes how stored settings are looked up.
        /// </summary>
        const string PROP_LCD_BACKLIGHT_TIMEOUT = "lcdBacklightTO";
        const string PROP_PANEL_BRIGHTNESS = "panelBrightness";
        const string PROP_PASSCODE = "passcode";

        /// <summary>
        /// Panels are kept out of parameter sets, groups and timers but can have their properties
        /// edited.
        /// </summary>
        public Frank() {
            AllowAddToParameterSet = false;
            AllowAddToGroup = false;
            AllowAddToTimer = false;
            AllowSetProperties = true;
            IndirectPort = 9009;
            IPPort = 10001;
            Passcode = "1234";
    }

        #endregion

        /// <summary>
        /// In milliseconds; the property keeps seconds, so a stored 30 reads back as 30000 and
        /// 30000 is stored as 30. An unset value reads as 0.
        /// </summary>
        public int LCDBackLightTO {
            get {
                object v = this[PROP_LCD_BACKLIGHT_TIMEOUT];
                if (v != null) {
                    return ((int)v) * 1000;
                }
                return 0;
            }
            set {
                if (LCDBackLightTO != value) {
                    this[PROP_LCD_BACKLIGHT_TIMEOUT] = value / 1000;
                }
            }
        }

        /// <summary>
        /// Decimal wrapper for numeric editors; the cast to int truncates fractions.
        /// </summary>
        public decimal LCDBackLightTODecimal
        {
            get { return LCDBackLightTO; }
            set { LCDBackLightTO = (int)value; }
        }

        /// <summary>
        /// An unset value reads as 0, so the setter's comparison also works on a new panel.
        /// </summary>
        public int PanelBrightness {
            get {	object v = this[PROP_PANEL_BRIGHTNESS]; return v != null ? (int)v : 0; }
            set { if(PanelBrightness != value) this[PROP_PANEL_BRIGHTNESS] = value; }
        }

        public decimal PanelBrightnessDecimal
        {
            get { return PanelBrightness; }
            set { PanelBrightness = (int)value; }
        }

        public string Passcode {
            get { return this[PROP_PASSCODE] as string; }
            set { if(Passcode != value) this[PROP_PASSCODE] = value; }
        }

        /// <summary>
        /// Always reports the failed device as resolved; no recovery is attempted.
        /// </summary>
        public override bool ResolveFailedDevice(ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment)
        {
            return true;
        }

        #region Soft Firmware
        public override bool UploadFwFile(string fwPath, ProgressBarWindow progressBar, out string warning) {
            return UploadStandardFwFile(fwPath, progressBar, out warning);
        }
        #endregion

        /// <summary>
        ///  Based on network settings indicated by NetworkTypeNode derivative, block until user has opted to upload 
        ///  network settings to our focused device. This function may also upload the mask to devices which can accept it.
        /// </summary>
        /// <param name="parms">
        /// Parameters affecting decision to upload device network settings.
        /// parms.batchProcessing -- User is prompted to Upload for each device. False implies bulk upload style which will
        ///                      force an upload for each device. In bulk upload style, the activeGateway flag
        ///                      in parms controls the uploading of the gateway setting.
        /// parms.slientRebootMode -- Add device to rebootList to be rebooted after all new settings are uploaded.
        /// parms.newDeviceIp -- new ip address if devices network type is static
        /// parms.newNetworkType -- new newtork type of device
        /// parms.maskModified -- When true, an upload without prompting the user will be initiated to write the new mask to the device.
        /// parms.gatewayModified -- When true, an upload without prompting the user will be initiated to write the new gatway to the device.
        /// parms.projectMaskAddress -- The new mask address to send.
        /// parms.projectGateway -- The new gateway address to send.
        /// </param>
        /// <param name="devicesToReboot">
        /// Adds device to this list if there is to be a subsequent upload after reboot.
        /// </param>
        /// <param name="abort">In/Out parameter - When true, prompt the user to abort the upload. Abort affects UploadNetworkChanges logic.</param>
        public override bool UploadNetworkInfo(VersionedNetworkDevice.UploadNetworkInfoParams parms, System.Collections.Generic.IList<AbstractNode> devicesToReboot, ref bool abort) {
            // Network type is handled first, then a separate pass handles address, mask and
            // gateway; the IP is sent in the first pass only when none of those changed, so it is
            // never sent twice.
            bool bUploadChanges = false;

            // Throws if newDeviceIp is null.
            bool ipAddrChanged = !parms.newDeviceIp.Equals(IPAddress);
            bool ipAddrMaskOrGatewayModified = ipAddrChanged || parms.maskModified || parms.gatewayModified;

            // Interactive path: network type changes are sent whenever the type differs; in bulk
            // mode they are sent only when the user selected the network type.
            if (!parms.batchProcessing) {
                if (NetworkType != parms.newNetworkType) {
                    NetworkType = parms.newNetworkType;

                    // Switching to DHCP marks the address as unknown until the device reports a
                    // new one.
                    if (parms.newNetworkType == NetworkTypeType.DHCP) {
                        IpInLimbo = true;
                    }

                    IDEForm.Instance.SendNetworkType(this, false);

                    if (ipAddrMaskOrGatewayModified == false) {
                        // In silent mode the IP is sent without reboot and the device is queued so
                        // all devices reboot after every upload finishes.
                        if (parms.silentRebootMode) {
                            IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
                            devicesToReboot.Add(this);
                        }
                        else {
                            IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);
                        }
                        bUploadChanges = true;
                    }
                }
            } else {
                if (parms.netTypeSelected) {
                    if (NetworkType != parms.newNetworkType) {
                        NetworkType = parms.newNetworkType;

                        if (parms.newNetworkType == NetworkTypeType.DHCP) {
                            IpInLimbo = true;
                        }

                        if (ipAddrMaskOrGatewayModified) {
                            IDEForm.Instance.SendNetworkType(this, false);
                        }
                        else {
                            IDEForm.Instance.SendNetworkType(this, false);
                            if (parms.silentRebootMode) {
                                IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
                                devicesToReboot.Add(this);
                            }
                            else {
                                IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);
                            }
                            bUploadChanges = true;
                        }
                    }
                }
            }
            // don't refactor this into the above conditional blocks; relationship between NetworkType, ipAddrChanged, mask and
            // gateway are order dependent in an odd way.
            if(ipAddrMaskOrGatewayModified) {
                // The returned version is discarded.
                Utility.GetFwVersionFromString(FirmVersion);
                bool maskUpdated = false;
                bool gatewayUpdated = false;
                // Mask and gateway go over an indirect connection that is closed before the IP
                // address is sent.
                if(parms.maskModified || parms.gatewayModified) {
                    ConnectIndirect();

                    if (parms.maskModified) {
                        maskUpdated = SendGatewayMask(parms.projectMaskAddress);
                    }
                    if (parms.gatewayModified) {
                        gatewayUpdated = SendGatewayAddress(parms.projectGateway);
                    }
                    Disconnect();
                }

                // The IP is sent last, and only when not aborted and something actually changed; a
                // failed mask or gateway send alone does not trigger it.
                if ((abort == false) && (maskUpdated || gatewayUpdated || ipAddrChanged)) {
                    if (parms.silentRebootMode) {
                        IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
                        devicesToReboot.Add(this);
                    }
                    else {
                        IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);
                    }
                    bUploadChanges = true;
                }
            }

            return bUploadChanges;
        }

        public override void UpdateBottomStatus() {
            SetBottomStatus(null);
        }

        public override bool UsesIpAddress() {return true;}

        public override bool EnableDHCP {
            get {
                return true;
            }
        }

        public override bool FWSupportsMask(ESPHardwareInfo hardwareInfo) {
            return true;
        }
        /// <summary>
        /// While the address is in limbo the display shows the unknown-version text instead of a
        /// stale IP.
        /// </summary>
        public override DhcpDisplayConfiguration GetDhcpDisplayConfiguration() {
            return new DhcpDisplayConfiguration(
                                                            ToDisplayString(NetworkType),
                                                            (IpInLimbo ? UnkownFirmVersion : IPAddress));
        }

        /// <summary>
        /// Every device type maps to 0.
        /// </summary>
        public static int GetTypeNumberFromDeviceType(DeviceTypes deviceType) {
            return 0;
        }
    }
}
