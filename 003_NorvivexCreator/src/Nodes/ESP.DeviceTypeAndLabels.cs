/*
 * Reads a device node's stored device type from project-file XML, then brings type-dependent state
 * in line with it: title and label text, read-only or hidden properties, and the expansion-card
 * manager. It checks the audio card slots a connected device reports against the project's slot
 * properties. It uploads network settings (network type, IP address, mask, gateway, front-panel
 * Ethernet), with the confirmation and reboot steps that differ by platform. It forwards edits on
 * output, input and link-transmit nodes into this node's own indexed properties, and paints two
 * signal dots under the body. Platform checks compare TypeNumber or DeviceType with fixed enum
 * values. The expansion card manager is shared state: it is created on demand in
 * SetUpDeviceTypeInfo, and slot population, stream-node layout and kernel construction go through
 * it only once it exists.
 */
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes
{
    public partial class ESP : Norvivex.Creator.Nodes.NetworkNode, ISoIPIOCommunication
    {
        public void FileDeserialize(XmlNode xmlNode)
        {
            // Raised here before reading; ConstructSPKernel sets WithinTransaction back to false
            // once the expansion card manager has rebuilt the kernel.
            WithinTransaction = true;

            // For versions 4.0045 and later, we are storing the device type as a property. Look for it and use it.  
            // If not present, use the ESP type.
            if (xmlNode["Properties"] != null)
            {
                // Wrote this class because the default type converter would return invalid enum values if
                // the value couldn't be resolved by the enum.
                DeviceTypeConverter converter = new DeviceTypeConverter(typeof(DeviceTypes));
                // Starts at UNKNOWN so that a missing device-type property, or a string the
                // converter turns into null, falls through to the ESP default below.
                DeviceTypes type = DeviceTypes.UNKNOWN;
                foreach (XmlNode child in xmlNode["Properties"])
                {
                    if (child.Name == "Property")
                    {
                        // Each Property child is expected to carry both name and value attributes;
                        // the attribute indexer yields null for a missing one, and dereferencing
                        // it throws.
                        if (child.Attributes["name"].Value == PROP_DEVICE_TYPE)
                        {
                            string s = child.Attributes["value"].Value;
                            object o = converter.ConvertFrom(s);
                            if (o != null)
                                type = (DeviceTypes)o;
                            // Stops at the first device-type property, so any later duplicate in
                            // the same Properties element is ignored.
                            break;
                        }
                    }
                }

                // When the file has no Properties element at all, DeviceType is left as it was
                // rather than being reset to ESP.
                if (type != DeviceTypes.UNKNOWN)
                    DeviceType = type;
                else
                {
                    DeviceType = DeviceTypes.ESP;
                }
            }
            // This check runs whether or not a type was read from the file, using whatever
            // DeviceType now holds. Outside debug mode, a CSP type makes the read fail with
            // FileReadException once the user acknowledges the message.
            if (!General.AppMain.DebugMode && IsCspDevice())
            {
                if (MessageBox.Show("This file cannot be opened because it contains an unknown device.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK)
                    throw new General.FileReadException();
            }
        }

        public void CreateExpansionCardManager()
        {
            // When the factory says this node uses no manager, expansionCardManager stays null,
            // and the methods below that test it turn into no-ops.
            if (ExpansionCards.ExpansionCardFactory.Instance.UsesExpansionCardManager(this))
            {
                expansionCardManager = new ExpansionCards.ExpansionCardManager(this);
            }
        }

        public void SetUpDeviceTypeInfo()
        {
            // Be sure the expansion card manager is created before we attempt to change DeviceType, because
            // it'll trigger SetUpDeviceTypeInfo.  We've gotten into infinite recursion if not.
            if (expansionCardManager == null)
            {
                // UpdateIOSlots needs the manager; it returns early while expansionCardManager is
                // null or slot updates are locked, so slots are populated only after creation
                // succeeds.
                CreateExpansionCardManager();
                UpdateIOSlots();
            }
            else
                ApplicationLog.Debug("In Set.DeviceType: expansionCardManager already exists");

            // Writes the property only when it differs from the deviceType field, so an unchanged
            // value is not written again.
            if ((DeviceTypes)GetProperty(PROP_DEVICE_TYPE).GetValue() != deviceType)
            {
                GetProperty(PROP_DEVICE_TYPE).SetValue(deviceType);
            }

            string titleText = TitleString;
            string labelText = LabelString;
            string devicename = GetDeviceTypeString();
            // The default device name expected in the title and label text is "ESP-88", or
            // "ESP-88F" on the Redline platform.
            string origDeviceName = "ESP-88";
            if (TypeNumber == (int)DevicePlatformType.Redline)
            {
                origDeviceName = "ESP-88F";
            }


            // The title is rewritten whenever it lacks the current device name. For a title
            // "ESP-88 Main" and device name D, the result is "D Main". If the original name is not
            // in the title, Replace changes nothing but the same text is still assigned back.
            if (!titleText.Contains(devicename))
            {
                titleText = titleText.Replace(origDeviceName, devicename);
                TitleString = titleText;
            }
            if (labelText.Contains(origDeviceName) && !labelText.Contains(devicename))
            {
                // The trailing space limits the swap to the original name followed by a space. A
                // label that ends in "ESP-88" with nothing after it passes the check above but is
                // not altered.
                labelText = labelText.Replace(origDeviceName + " ", devicename + " ");
                LabelString = labelText;
            }

            //special handling for ECS426-400-58 has some restrics properties compared to other ESP00 devices, use type to change some properites on IDE level only
            //FF tool already read back device type so it shouldn't be read only from FF side
            if (DeviceType == DeviceTypes.ESP00)
            {
                // Both properties are null-checked because the node may not define them. Nothing
                // in this method sets them writable again for other device types.
                CreatorProperty prop = GetProperty(PROP_DSPTYPE);
                if (prop != null)
                {
                    prop.ReadOnly = true;
                }
                prop = GetProperty(PROP_EQ_OPTIMIZATION);
                if (prop != null)
                {
                    prop.ReadOnly = true;
                }
            }

            //Telemetry feature (capturing performance metrics on an ESP5 device) was first authorized for ESP7 (and later 
            //released on ESP5 as well).  We don't want to show the telemetry properties unless it's an ES88FA, so use that.
            if (this.TypeNumber == (int)DevicePlatformType.Redline)
            {
                // Only on the Redline platform are the telemetry and cloud ID properties shown or
                // hidden in the grid and tree. There, IsTelemetryDevice is true only for
                // DeviceType ES88FA.
                CreatorProperty prop = GetProperty(PROP_TELEMETRY_ENABLED);
                if (prop != null)
                {
                    prop.Browsable = IsTelemetryDevice;
                    prop.BrowsableTree = IsTelemetryDevice;
                }
                prop = GetProperty(PROP_CLOUD_ID);
                if (prop != null)
                {
                    prop.Browsable = IsTelemetryDevice;
                    prop.BrowsableTree = IsTelemetryDevice;
                }
            }

        }


        public void SetNewRedlineExpansionCard()
        {
            //If the processor is the new Redline CPU, lock down the expansion card to Dante 32, only option.
            if ((DeviceType == DeviceTypes.ES88FA) || (DeviceType == DeviceTypes.ES124A))
            {
                // ES88FA and ES124A keep whatever expansion card is set but lock it. Device types
                // outside both branches leave the property's ReadOnly state untouched.
                CreatorProperty prop = GetProperty(PROP_EXPANSION_CARD);
                if (prop != null)
                {
                    prop.ReadOnly = true;
                }
            }
            else if ((DeviceType == DeviceTypes.E88FAD) || (DeviceType == DeviceTypes.E124AD))
            {
                // For E88FAD and E124AD the card is forced to Redline_Dante_32 before locking.
                // Unlike the branch above, the property is used without a null check, so it must
                // exist for these types.
                CreatorProperty prop = GetProperty(PROP_EXPANSION_CARD);
                prop.SetValue(ExpansionCardType.Redline_Dante_32);
                prop.ReadOnly = true;
            }
        }

        public override bool ValidateCabData(byte[] cabData, long fileLength)
        {
            // Only the file length is checked; cabData itself is not examined. Inferno devices
            // skip the limit. The comparison is strict: a length of exactly 655360 passes, while
            // 700000 on a non-Inferno device shows the warning and returns false.
            if (!IsInferno() && fileLength > 655360L)
            {
                const string caption = "Project file exceeds maximum size";
                const string warning = "Warning: File exceeds maximum size for uploading to ESP Processor.\nReduce complexity, remove sweep data or select an EX processor as the main device.";
                MessageBox.Show(IDEForm.Instance, warning, caption);
                return false;
            }

            return true;
        }

        public override double MinRequiredESPVersion
        {
            get
            {
                // CSP devices need no minimum version (0). Otherwise the compatible version comes
                // from the application info for Redline, then Inferno, and for any other platform
                // the ESP value.
                if (IsCspDevice())
                    return 0;
                var appInfo = General.IDEForm.Instance.ProjectConfiguration.ApplicationInfo;

                if (IsRedline())
                    return appInfo.RedlineCompatible;

                if (IsInferno())
                    return appInfo.InfCompatible;

                return appInfo.ESPCompatible;
            }
        }

        public override string GetDanteFwDeviceType()
        {
            // Inferno and ESP00 report their own device-type string, Redline reports a fixed
            // description, and every other platform reports "unknown".
            if (IsInferno() || IsESP00())
                return GetDeviceTypeString();
            if (IsRedline())
                return "Fixed I/O DSP";
            return "unknown";
        }

        protected virtual bool ValidateInputsOutputs(ESPAudioIOInfo info)
        {
            if (IsRedline())
            {
                // CardSlotIndex is one-based (6), so the expansion card shim sits at index 5 of
                // the zero-based IOCardTypes array.
                int redlineExpansionCardShimSlotIndex = CardSlotIndex() - 1;

                // The variable-analog test is made for the ANALOG8_8 card type, not this node's
                // slot. When it passes, the slot-1 property must hold the analog card implied by
                // DeviceType, e.g. ESP124 requires ANALOG12_4. ESP00 and any type not listed
                // accept any card.
                if (ExpansionCards.ExpansionCardFactory.Instance.IsVariableAnalog(IOCardType.ANALOG8_8))
                {
                    NetworkNode.IOCardType ioc = (NetworkNode.IOCardType)this[PROP_IOSLOT + 1];

                    switch (DeviceType)
                    {
                        case DeviceTypes.ESP00:
                            break;
                        case DeviceTypes.ESP88F:
                            if (ioc != NetworkNode.IOCardType.ANALOG8_8)
                                return false;
                            break;
                        case DeviceTypes.ESP124:
                            if (ioc != NetworkNode.IOCardType.ANALOG12_4)
                                return false;
                            break;
                        case DeviceTypes.ESP160:
                            if (ioc != NetworkNode.IOCardType.ANALOG16_0)
                                return false;
                            break;
                        case DeviceTypes.ESP412:
                            if (ioc != NetworkNode.IOCardType.ANALOG4_12)
                                return false;
                            break;
                    }
                }

                // With the CSN expansion card selected, the device must report CNC_MODULE in the
                // shim slot, whatever the project's slot property says.
                if ((ExpansionCardType)GetProperty(PROP_EXPANSION_CARD).GetValue() == ExpansionCardType.Redline_CSN)
                {
                    if (info.IOCardTypes[redlineExpansionCardShimSlotIndex] != IOCardType.CNC_MODULE)
                    {
                        return false;
                    }
                }
                else
                {
                    // Otherwise the project's one-based slot 6 property must equal the reported
                    // card. The one exception is two different types whose enum names both contain
                    // "AEC", which count as a match.
                    IOCardType myType = (NetworkNode.IOCardType)this[PROP_IOSLOT + (redlineExpansionCardShimSlotIndex + 1)];
                    IOCardType reportedType = info.IOCardTypes[redlineExpansionCardShimSlotIndex];

                    if (myType != reportedType)
                    {
                        // if the plugged in is AEC but missing the ethernet we still want this to read as a match
                        if (!myType.ToString().Contains("AEC") || !reportedType.ToString().Contains("AEC"))
                        {
                            return false;
                        }
                    }
                }
            }

            // Non-Redline platforms pass this check unconditionally; their slots are compared only
            // in AudioSlotsMatch.
            return true;
        }

        protected virtual bool AudioSlotMatches(int slotIndex, NetworkNode.IOCardType currentVal, NetworkNode.IOCardType newVal)
        {
            // Strict equality by default. The slot number passed in is one-based, so overrides can
            // apply per-slot rules.
            return currentVal == newVal;
        }

        /// <summary>
        /// Empty here. Overrides may rewrite the project's slot types in place before
        /// AudioSlotsMatch compares them with the device report.
        /// </summary>
        protected virtual void translateAnalogCardTypes(List<NetworkNode.IOCardType> cardTypeList)
        {

        }

        private bool AudioSlotsMatch(ESPAudioIOInfo info)
        {
            // Builds the project's slot types for slots 1 to IO_SLOT_COUNT and lets
            // translateAnalogCardTypes adjust them. Each is then compared with the same zero-based
            // index of the report, so info.IOCardTypes needs at least IO_SLOT_COUNT entries.
            int redlineExpansionCardShimSlotIndex = CardSlotIndex() - 1;

            List<NetworkNode.IOCardType> mySlotTypes = new List<NetworkNode.IOCardType>();
            for (int i = 0; i < IO_SLOT_COUNT; ++i)
            {
                mySlotTypes.Add((IOCardType)this[PROP_IOSLOT + (i + 1)]);
            }
            translateAnalogCardTypes(mySlotTypes);

            for (int i = 0; i < IO_SLOT_COUNT; ++i)
            {
                // On Redline the shim slot at index 5 is skipped because ValidateInputsOutputs
                // already judged it under its own rules.
                if (IsRedline() && i == redlineExpansionCardShimSlotIndex)
                    continue;

                NetworkNode.IOCardType myVal = mySlotTypes[i];
                NetworkNode.IOCardType newVal = info.IOCardTypes[i];
                if (!AudioSlotMatches(i + 1, myVal, newVal))
                    return false;
            }
            return true;
        }

        public override bool IsMatchAudioInfo(ESPAudioIOInfo info)
        {
            // A missing report counts as a mismatch. The platform-specific checks must pass before
            // the slot-by-slot comparison is made.
            if (info == null)
                return false;

            if (!ValidateInputsOutputs(info))
                return false;

            return AudioSlotsMatch(info);
        }

        public override bool UsesIpAddress()
        {
            return true;
        }

        public override bool IsESP00()
        {
            // Each platform predicate compares TypeNumber with one DevicePlatformType value.
            // IsInferno matches only Blueline_Inferno, whereas IsTelemetryDevice below accepts the
            // whole Inferno range.
            return TypeNumber == (int)DevicePlatformType.ESP00;
        }

        public override bool IsRedline()
        {
            return TypeNumber == (int)DevicePlatformType.Redline;
        }

        public override bool IsBlueline()
        {
            return TypeNumber == (int)DevicePlatformType.Blueline;
        }

        public override bool IsInferno()
        {
            return TypeNumber == (int)DevicePlatformType.Blueline_Inferno;
        }

        public virtual bool IsEx12AEC
        {
            // The base class always returns false; derived device classes can override it.
            get { return false; }
        }
        public bool IsNewRedline()
        {
            // These four device types decide, in RectifyExpansionCardToSlotCardType, whether the
            // expansion card property is locked.
            return DeviceType == DeviceTypes.ES88FA || DeviceType == DeviceTypes.E88FAD ||
                DeviceType == DeviceTypes.ES124A || DeviceType == DeviceTypes.E124AD;
        }

        public bool IsCspDevice()
        {
            // These two types block opening a project outside debug mode and report a minimum ESP
            // version of 0.
            return (DeviceType == DeviceTypes.CSP124 ||
                    DeviceType == DeviceTypes.CSP428);
        }

        public override bool IsTelemetryDevice
        {
            get
            {
                // The range test depends on the enum order from Blueline_Inferno up to
                // Blueline_Inferno_High_Power. For example, Redline with ES88FA is true, Redline
                // with ESP88F is false, and any TypeNumber in that range is true whatever
                // DeviceType holds.
                return (TypeNumber == (int)DevicePlatformType.Redline && DeviceType == DeviceTypes.ES88FA)
                    // include all inferno platform types here
                    || (this.TypeNumber >= (int)DevicePlatformType.Blueline_Inferno && this.TypeNumber <= (int)DevicePlatformType.Blueline_Inferno_High_Power);
            }
        }

        public override void SendDeviceName()
        {
            // Some CreatorDevice messages are intentionally not implemented in ESP00, Redline or Inferno FW.
            MessageBox.Show("Command.SendDeviceNameReq not supported in FW");
        }
        protected override bool DoRebootAfterSend()
        {
            // Blueline and other platforms not listed return false here.
            return IsRedline() || IsInferno() || IsESP00();
        }

        // Creation and deletion go to presenter, but
        // il can't change, we need to catch the property change events here
        // register all properties of output ports to meta update function
        public void RegisterForMetaChanges()
        {
            // Each handler is removed before it is added, so repeated calls leave exactly one
            // subscription per event. Removing a delegate that was never attached does nothing,
            // and a new delegate for the same target and method compares equal for removal.
            if (dspOutput != null)
            {
                for (int i = 0; i < dspOutput.Length; i++)
                {
                    dspOutput[i].PropertyValueChanged -= new
                        CreatorPropertyEventHandler(MetaPropertyValueChanged);
                    dspOutput[i].LabelValueChanged -= new
                        CreatorPropertyEventHandler(IOLabelValueChanged);
                    dspOutput[i].PropertyValueChanged += new
                        CreatorPropertyEventHandler(MetaPropertyValueChanged);
                    dspOutput[i].LabelValueChanged += new
                        CreatorPropertyEventHandler(IOLabelValueChanged);
                }
            }
            // The link-transmit node subscribes only to property changes, not label changes.
            if (redlineESPLinkTx != null)
            {
                redlineESPLinkTx.PropertyValueChanged -= new
                    CreatorPropertyEventHandler(MetaPropertyValueChanged);
                redlineESPLinkTx.PropertyValueChanged += new
                    CreatorPropertyEventHandler(MetaPropertyValueChanged);
            }
            if (dspInput != null)
            {
                for (int i = 0; i < dspInput.Length; i++)
                {
                    dspInput[i].PropertyValueChanged -= new
                        CreatorPropertyEventHandler(MetaPropertyValueChanged);
                    dspInput[i].LabelValueChanged -= new
                        CreatorPropertyEventHandler(IOLabelValueChanged);
                    dspInput[i].PropertyValueChanged += new
                        CreatorPropertyEventHandler(MetaPropertyValueChanged);
                    dspInput[i].LabelValueChanged += new
                        CreatorPropertyEventHandler(IOLabelValueChanged);

                }
            }
        }

        public void DoPostReadInitialization()
        {
            // Run after a file read: the manager finishes its own initialization first, then a
            // Redline node syncs its expansion card property to the card in slot 6.
            if (expansionCardManager != null)
                expansionCardManager.DoPostReadInitialization();

            if (IsRedline())
                RectifyExpansionCardToSlotCardType();
        }

        protected override bool SendNetworkType_DoReboot()
        {
            // Sending the network type triggers a reboot on every platform except Inferno.
            return !this.IsInferno();
        }

        public override bool UploadNetworkInfo(VersionedNetworkDevice.UploadNetworkInfoParams parms, IList<AbstractNode> devicesToReboot, ref bool abort)
        {
            // Becomes true only when an IP address send is issued, with or without reboot. Early
            // returns on a cancelled confirmation return its value at that moment.
            bool uploadedSomething = false;
            bool isRedlineOrInferno = this.IsRedline() || this.IsInferno();

            // True only when switching from DHCP to fixed IP. It forces the mask and gateway to be
            // sent below even when neither was modified.
            bool shouldSendNetworkType = NetworkType == NetworkTypeType.DHCP && parms.newNetworkType == NetworkTypeType.Fixed_IP;

            bool ipAddrModified = !parms.newDeviceIp.Equals(IPAddress);
            // Address, mask and gateway changes are combined. Together with a front-panel change,
            // this decides whether the final gateway and IP step runs.
            bool ipChange = ipAddrModified || parms.maskModified || parms.gatewayModified;

            bool frontPanelEnetModified = false;
            bool infernoNetTypeChange = false;
            if (!parms.batchProcessing)
            {
                // The interactive path: only Redline and Inferno handle front-panel Ethernet and
                // network type changes. The front-panel flag is updated locally here and sent to
                // the device further down.
                bool frontPanelEnetEnabled = parms.usingFrontPanelEthernet;

                // network type (if supported... returns false if type == unknown and stays false)
                if (isRedlineOrInferno && this.FrontPanelEthernetEnabled != frontPanelEnetEnabled)
                {
                    frontPanelEnetModified = true;
                    this.FrontPanelEthernetEnabled = frontPanelEnetEnabled;
                }

                if (isRedlineOrInferno && this.NetworkType != parms.newNetworkType)
                {
                    if (this.IsInferno())
                    {
                        const string caption = "Confirm Update and Reboot";
                        const string warning = "This change will cause the device to re-boot.";
                        // On Cancel the method returns false before NetworkType is changed and
                        // before any network command is sent.
                        if (MessageBox.Show(IDEForm.Instance, warning, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                        {
                            return uploadedSomething;
                        }
                        // Records that the user already confirmed a reboot, so the IP send at the
                        // end does not ask again.
                        infernoNetTypeChange = true;
                    }

                    this.NetworkType = parms.newNetworkType;
                    if (parms.newNetworkType == NetworkTypeType.DHCP)
                    {
                        this.IpInLimbo = true;
                    }

                    // When no IP or front-panel change is pending, the network type change is
                    // followed by an IP address send right here. Otherwise the IP send is left to
                    // the final step, so the address is sent only once.
                    bool doNetTypeReboot = !(ipChange || frontPanelEnetModified);
                    General.IDEForm.Instance.SendNetworkType(this, false);

                    if (doNetTypeReboot)
                    {
                        if (parms.silentRebootMode)
                        {
                            // In silent mode the address is sent without reboot, and the node is
                            // queued in devicesToReboot for the caller to reboot later.
                            General.IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, this.MacAddress);
                            devicesToReboot.Add(this);
                        }
                        else
                        {
                            General.IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, this.MacAddress, parms.silentRebootMode);
                        }
                        uploadedSomething = true;
                    }
                }

                // this MUST be a separate step, for bit-level constraint in Inferno firmware for read
                if (frontPanelEnetModified)
                {
                    General.IDEForm.Instance.SendFrontPanelEthernetEnabled(this);
                }
            }
            else if (isRedlineOrInferno && this.NetworkType != parms.newNetworkType)
            {
                // The batch path makes the same network type change without prompts and ignores
                // front-panel Ethernet. When an IP change is pending, the address send is left to
                // the final step.
                this.NetworkType = parms.newNetworkType;
                if (parms.newNetworkType == NetworkTypeType.DHCP)
                {
                    this.IpInLimbo = true;
                }
                if (ipChange)
                {
                    General.IDEForm.Instance.SendNetworkType(this, false);
                }
                else
                {
                    General.IDEForm.Instance.SendNetworkType(this, false);
                    if (parms.silentRebootMode)
                    {
                        General.IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, this.MacAddress);
                        devicesToReboot.Add(this);
                    }
                    else
                    {
                        General.IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, this.MacAddress, parms.silentRebootMode);
                    }
                    uploadedSomething = true;
                }
            }

            // gateway/subnet upload, to occur with ip address send
            if (ipChange || frontPanelEnetModified)
            {
                // check that DHCP detected devices FW is high enough for new gateway network calls
                var fwDouble = Creator.General.Utility.GetFwVersionFromString(FirmVersion);
                // Mask and gateway commands need firmware at least the minimum for this device. If
                // 2.5 is required and the device reports 2.4, nothing is sent and the callback
                // receives "v2.5" with the device's version string.
                var fwVersionRequired = GetMinFWVersionForESP(this);
                var canSendGateway = fwDouble >= fwVersionRequired;

                bool sentGatewayMask = false;
                bool sentGatewayAddress = false;
                // Mask and gateway are each sent when modified, and both are sent when
                // shouldSendNetworkType is set, all within one indirect connection.
                if ((parms.maskModified || parms.gatewayModified) || shouldSendNetworkType)
                {
                    if (canSendGateway)
                    {
                        ConnectIndirect();
                        if (parms.maskModified || shouldSendNetworkType)
                        {
                            sentGatewayMask = SendGatewayMask(parms.projectMaskAddress);
                        }
                        if (parms.gatewayModified || shouldSendNetworkType)
                        {
                            sentGatewayAddress = SendGatewayAddress(parms.projectGateway);
                        }
                        Disconnect();
                    }
                    else
                    {
                        var sfw = string.Concat("v", fwVersionRequired);
                        // The callback can set abort by reference, which skips the IP address send
                        // below.
                        parms.warnAlertCallback(ipAddrModified || frontPanelEnetModified, sfw, this.FirmVersion, ref abort);
                    }
                }
                // The address is sent when not aborted and at least one thing changed: a mask or
                // gateway that was sent, a new IP, or front-panel Ethernet. A mask-only change on
                // firmware that is too old, without abort, ends with nothing sent.
                if (!abort && (sentGatewayMask || sentGatewayAddress ||
                               ipAddrModified || frontPanelEnetModified))
                {
                    if (parms.silentRebootMode)
                    {
                        General.IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, this.MacAddress);
                        devicesToReboot.Add(this);
                    }
                    else
                    {
                        // Inferno asks for confirmation here unless the network type step already
                        // did. uploadedSomething is still false at this point, since the earlier
                        // IP sends run only when there is no IP or front-panel change.
                        if (IsInferno() && !infernoNetTypeChange)
                        {
                            string caption = "Confirm Update and Reboot";
                            string warning = "This change will cause the device to re-boot.";
                            if (MessageBox.Show(IDEForm.Instance, warning, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                            {
                                return uploadedSomething;
                            }
                        }

                        General.IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, this.MacAddress, parms.silentRebootMode);
                    }
                    uploadedSomething = true;
                }
            }

            return uploadedSomething;
        }
        public void ResetStreamNodeLocationsToDefault()
        {
            if (expansionCardManager == null)
            {
                return;
            }
            // alreadyOnTheMove is true only while the manager repositions stream nodes.
            alreadyOnTheMove = true;
            expansionCardManager.ResetStreamNodeLocationsToDefault();
            alreadyOnTheMove = false;
        }

        public void AlignChannelNodesToMaster()
        {
            if (expansionCardManager == null)
            {
                return;
            }
            alreadyOnTheMove = true;
            expansionCardManager.AlignChannelNodesToMaster();
            alreadyOnTheMove = false;
        }

        public void ResetGPSerialToDefault()
        {
            // There is no null check here, so the expansion card manager must already exist when
            // this is called.
            expansionCardManager.ResetGPSerialToDefault();
        }

        public int CardSlotIndex()
        {
            // One-based slot number of the expansion card; callers subtract one to index
            // zero-based card arrays.
            return 6;//Now serial slot is slot6
        }

        /// <summary>
        /// This is needed here because the device form has no knowledge of expansion cards, so it cannot determine if
        /// the property is coming from an expansion card or not.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void IOLabelValueChanged(Object sender, CreatorPropertyEventArgs args)
        {
            // index is the sender's one-based position in its chain, or 0 when the sender is
            // neither an Input nor an Output.
            string label = args.Property.GetValue().ToString();
            int index = 0;
            bool isForInputs = true;
            if (sender is Input)
            {
                index = GetInputChainIndex(sender as Input);
            }
            else if (sender is Output)
            {
                index = GetOutputChainIndex(sender as Output);
                isForInputs = false;
            }

            int formIndex = 0;

            // Counts the full forms before the channel. With 8 channels per form, index 8 gives
            // form 0, 9 gives form 1, 16 gives form 1 and 17 gives form 2.
            int counter = index;
            while (counter > _channelsPerForm)
            {
                counter -= _channelsPerForm;
                formIndex++;
            }


            AbstractForm formToUpdate = isForInputs ? _inputCompositeForms[formIndex] : _outputCompositeForms[formIndex];
            if (formToUpdate != null)
            {
                // Group boxes are named "groupBox" plus the one-based channel index and are
                // searched for recursively through the form's child controls.
                string groupBoxName = "groupBox" + index;

                Control[] foundcontrols = formToUpdate.Controls.Find(groupBoxName, true);

                // The label is trimmed to fit the group box width minus 14 pixels in the box's own
                // font.
                int pixelOffset = 14;
                foreach (Control c in foundcontrols)
                {
                    c.Text = General.IDEForm.Instance.TrimLabelToPixels(label, c.Width - pixelOffset,
                                                                        c.Font);
                }
            }
        }

        public string GetInputLabel(int index)
        {
            // These indexes are zero-based, unlike the chain indexes used by the event handlers.
            // Any out-of-range index yields an empty string.
            if (index < 0 || index >= dspInput.Length)
                return string.Empty;
            return dspInput[index].LabelString;
        }

        public string GetOutputLabel(int index)
        {
            if (index < 0 || index >= dspOutput.Length)
                return string.Empty;
            return dspOutput[index].LabelString;
        }

        public void SetGPIValues(bool[] GpiValues)
        {
            if (redlineGPI == null)
                return;

            // The indicator turns DodgerBlue when any input is active, and white when all are
            // inactive or the array is empty.
            bool isActive = GpiValues.Any(t => t);

            redlineGPI.LevelColor = isActive ? Color.DodgerBlue : Color.White;

            // And show representation
            if (redlineGPI.NodeForm != null && !redlineGPI.NodeForm.IsDisposed)
            {
                GPIO.Views.GpiForm gpiForm = redlineGPI.NodeForm as GPIO.Views.GpiForm;
                if (gpiForm != null)
                    gpiForm.SetActivityValues(GpiValues);
            }
        }

        public void SetGPOValues(bool[] GpoValues)
        {
            if (redlineGPO == null)
                return;

            bool isActive = GpoValues.Any(t => t);

            // Output activity changes only the indicator color; no form is updated.
            redlineGPO.LevelColor = isActive ? Color.DodgerBlue : Color.White;
        }

        public void SetNetworkValues(bool[] NetworkValues)
        {
            if (redlineSerialIn == null)
                return;
            // Index 0 drives the serial-in indicator and index 1 the serial-out indicator, so the
            // array needs at least two entries. Only redlineSerialIn is null-checked, so
            // redlineSerialOut must exist alongside it.
            redlineSerialIn.LevelColor = NetworkValues[0] ? Color.DodgerBlue : Color.White;
            redlineSerialOut.LevelColor = NetworkValues[1] ? Color.DodgerBlue : Color.White;
        }

        /// <summary>
        /// Basically all meta events fiered from inside the output nodes
        /// they are controlls the ESP device  so we need to sedn it to the ESP futher
        /// Do not handle  MetaPropertyValueChanged for those events 
        /// 
        /// Level, MUTE and polarity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void MetaPropertyValueChanged(Object sender, CreatorPropertyEventArgs args)
        {
            if (sender is Output)
            {
                Output sndOutput = (Output)sender;
                int index = GetOutputChainIndex(sndOutput);

                // Output changes are routed by display name into numbered properties. Changing
                // Mute on the third output sets this["out3Mute"]. Display names not listed here
                // are ignored.
                if (args.Property.DisplayName == "Mute")
                {
                    this["out" + index + "Mute"] = args.Property.GetValue();
                }
                else if (args.Property.DisplayName == "Polarity")
                {
                    this["out" + index + "Polarity"] = args.Property.GetValue();
                }
                else if (args.Property.DisplayName == "Level")
                {
                    this["out" + index + "Level"] = args.Property.GetValue();
                }
            }
            else if (sender is ESPLinkTx)
            {
                if (args.Property.Name.Contains("mute"))
                {
                    // The link output number is whatever remains of the property name once the
                    // word is removed, so "mute2" becomes ESPLinkOut2Mute. A remainder that is not
                    // an integer makes Int32.Parse throw FormatException.
                    int linkOutNo = Int32.Parse(args.Property.Name.Replace("mute", ""));

                    this["ESPLinkOut" + linkOutNo + "Mute"] = args.Property.GetValue();
                }
                else if (args.Property.Name.Contains("polarity"))
                {
                    int linkOutNo = Int32.Parse(args.Property.Name.Replace("polarity", ""));

                    this["ESPLinkOut" + linkOutNo + "Polarity"] = args.Property.GetValue();
                }
                else if (args.Property.Name.Contains("level"))
                {
                    int linkOutNo = Int32.Parse(args.Property.Name.Replace("level", ""));

                    this["ESPLinkOut" + linkOutNo + "Level"] = args.Property.GetValue();
                }
            }
            else if (sender is Input)
            {
                Input sndInput = (Input)sender;
                int index = GetInputChainIndex(sndInput);

                // Input changes are routed the same way, but the key puts the property word first,
                // e.g. this["gain3"] for the gain of the third input.
                if (args.Property.DisplayName == "Mute")
                {
                    this["mute" + index] = args.Property.GetValue();
                }
                else if (args.Property.DisplayName == "Phantom Pwr.")
                {
                    this["phantomPwr" + index] = args.Property.GetValue();
                }
                else if (args.Property.DisplayName == "Gain")
                {
                    this["gain" + index] = args.Property.GetValue();
                }
                else if (args.Property.DisplayName == "Input Source")
                {
                    this["inputSource" + index] = args.Property.GetValue();
                }
                else if (args.Property.DisplayName == "Level")
                {
                    this["level" + index] = args.Property.GetValue();
                }
            }
        }

        private int GetInputChainIndex(Input inputNode)
        {
            // Returns the one-based position found by reference comparison, or 0 when the node is
            // not in the list. The output version below works the same way.
            IONode[] inputs = GetInputNodes();
            for (int i = 0; i < inputs.Length; ++i)
            {
                if (inputNode == inputs[i])
                {
                    return i + 1;
                }
            }
            return 0;
        }

        private int GetOutputChainIndex(Output outputNode)
        {
            IONode[] outputs = GetOutputNodes();

            for (int i = 0; i < outputs.Length; ++i)
            {
                if (outputs[i] == outputNode)
                {
                    return i + 1;
                }
            }
            return 0;
        }

        public int NumRedlineInputForms()
        {
            // Integer division: 20 inputs with 8 channels per form give 2 forms, and the 4
            // leftover channels do not add a form.
            if (dspInput != null)
                return dspInput.Length / _channelsPerForm;
            return 0;
        }

        public int NumRedlineOutputForms()
        {
            if (dspOutput != null)
                return dspOutput.Length / _channelsPerForm;
            return 0;
        }

        public bool DeviceFaultState
        {
            get { return _deviceFaultState; }
            set
            {
                // Acts only when the value changes. A fault paints the title background red, and
                // clearing it restores the back color from the node's title info.
                if (_deviceFaultState != value)
                {
                    _deviceFaultState = value;
                    if (value)
                    {
                        Title.BackgroundColor = Color.FromArgb(255, 51, 51);
                    }
                    else
                    {
                        Title.BackgroundColor = this.NodeInfo.TitleInfo.BackColor;
                    }
                }
            }
        }


        public void ClearDevicePorts()
        {
            // Ports are collected first and removed afterwards, because removing items while
            // enumerating the node would break the enumeration. Only left- and right-aligned ports
            // are removed, each after its label.
            List<NodePort> removeList = new List<NodePort>();
            foreach (Object nodeObject in this)
            {
                NodePort p = nodeObject as NodePort;
                if (p != null)
                {
                    if (p.PortAlign == Nodes.Shared.PortAlign.LEFT || p.PortAlign == Nodes.Shared.PortAlign.RIGHT)
                    {
                        removeList.Add(p);
                    }
                }
            }

            foreach (NodePort item in removeList)
            {
                Remove(item.Label);
                Remove(item);
            }
        }

        public override void PostDeleteUndoAction()
        {
            // After a deletion is undone, the following steps run in order: port indexes are
            // rebuilt, stream nodes return to default places, drag-drop follow-up runs, the
            // manager reinitializes the design view, and property events are rebound.
            ReindexAllPorts();
            ResetStreamNodeLocationsToDefault();
            DoPostDragDrop();
            if (expansionCardManager != null)
                expansionCardManager.DoDesignViewInitializations();
            RebindAllPropertyEvents();
        }

        protected override void UpdateIOSlots()
        {
            if (_lockedUpdateESPSlots)
                return;

            // On an initial file read, we potentially get unwanted auto-matching (to the prototype
            // base structure) behavior and throw off our ability to properly position all of the TD stream
            // nodes.  When that condition is detected via within-file-read transaction, we will effect this as
            // a separate step AFTER the file read has completed.
            if (expansionCardManager == null)
                return;

            // The order matters: slots are populated before ports are indexed, and the kernel,
            // port shapes and child bounds are rebuilt from the updated slots.
            expansionCardManager.PopulateSlots();

            IndexAllPorts();

            ConstructSPKernel();
            UpdatePortShape();
            UpdateChildObjectsBounds();
        }


        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);


            //draw live signal indication if it is ESP device
            float bodyLeft = this.Body.Left;
            float bodyRight = this.Body.Right;
            float bodyBottom = this.Body.Bottom;


            //input code
            Pen p = new Pen(Color.White, 7f);
            // Two dots are drawn below the body, input at left + 6 and output at right - 13. Each
            // is a 6x6 circle outlined with a 7-pixel white pen.
            SizeF s = new SizeF(6, 6); // little circle
            float yOffset = bodyBottom + 3f;
            float xOffset = bodyLeft + 6f;
            PointF startPoint = new PointF(xOffset, yOffset);
            g.DrawEllipse(p, new RectangleF(startPoint, s));

            //output code
            xOffset = bodyRight - 13f;
            PointF endPoint = new PointF(xOffset, yOffset);
            g.DrawEllipse(p, new RectangleF(endPoint, s));

            //small correction from white color border as it should be,
            //after this correction color will be the same on each hardware platform
            s = new SizeF(s.Width - 2, s.Height - 2);

            //intput signal
            p = new Pen(this.InputSignalColor, 5f);
            // The colored signal circle is shrunk by 2 pixels, moved in by 1 pixel and drawn with
            // a 5-pixel pen, so the white ring stays visible around it.
            startPoint = new PointF(startPoint.X + 1f, startPoint.Y + 1f);
            g.DrawEllipse(p, new RectangleF(startPoint, s));
            //output signal
            p = new Pen(this.OutputSignalColor, 5f);
            endPoint = new PointF(endPoint.X + 1f, endPoint.Y + 1f);
            g.DrawEllipse(p, new RectangleF(endPoint, s));
        }

        public Color InputSignalColor
        {
            get
            {
                // While the node is disconnected, DarkGray is shown whatever color is stored.
                // Setting the same color again does not invalidate the views; the output color
                // below behaves the same way.
                if (this.IsConnected)
                    return inputSignalColor;
                else
                    return Color.DarkGray;
            }
            set
            {
                if (inputSignalColor == value)
                {
                    return;
                }
                this.inputSignalColor = value;
                this.InvalidateViews();
            }
        }

        public Color OutputSignalColor
        {
            get
            {
                if (this.IsConnected)
                    return outputSignalColor;
                else
                    return Color.DarkGray;
            }
            set
            {
                if (outputSignalColor == value)
                {
                    return;
                }
                outputSignalColor = value;
                this.InvalidateViews();
            }
        }

        public bool OutOfDateIOCardVersions(ESPAudioIOInfo info)
        {
            // Redline and Inferno are never reported as out of date. On other platforms, any card
            // whose type name starts with "DANTE" and whose version is above 0 but below
            // DNCCompatible makes the result true.
            if (this.IsRedline() || this.IsInferno())
                return false;
            if (info == null)
                return false;
            for (int i = 0; i < info.IOCardTypes.Length; ++i)
            {
                if (info.IOCardTypes[i].ToString().StartsWith("DANTE"))
                {
                    var fw = info.IOCardVersions[i];
                    if (fw > 0 && fw < General.IDEForm.Instance.ProjectConfiguration.ApplicationInfo.DNCCompatible)
                        return true;
                }
            }
            return false;
        }

        public void RectifyExpansionCardToSlotCardType()
        {
            if (!IsRedline())
                return;

            var expansionProperty = GetProperty(PROP_EXPANSION_CARD);
            // The property is locked for the four newer Redline types and unlocked otherwise,
            // before its value is synced.
            expansionProperty.ReadOnly = IsNewRedline();

            ExpansionCardType expansionType = (ExpansionCardType)expansionProperty.GetValue();

            var slot = (IOCardType)GetProperty("slot6").GetValue();

            // The card in slot 6 decides the expansion card type: both Dante modules map to
            // Redline_Dante, DANTE32_32 to Redline_Dante_32, and CNC_MODULE to Redline_CSN. Any
            // other card maps to None. The property is written only when it differs.
            switch (slot)
            {
                case IOCardType.DANTE_MODULE:
                    if (expansionType != ExpansionCardType.Redline_Dante)
                    {
                        expansionProperty.SetValue(ExpansionCardType.Redline_Dante);
                    }
                    break;
                case IOCardType.DANTE16_16:
                    if (expansionType != ExpansionCardType.Redline_Dante)
                    {
                        expansionProperty.SetValue(ExpansionCardType.Redline_Dante);
                    }
                    break;
                case IOCardType.DANTE32_32:
                    if (expansionType != ExpansionCardType.Redline_Dante_32)
                    {
                        expansionProperty.SetValue(ExpansionCardType.Redline_Dante_32);
                    }
                    break;
                case IOCardType.CNC_MODULE:
                    if (expansionType != ExpansionCardType.Redline_CSN)
                    {
                        expansionProperty.SetValue(ExpansionCardType.Redline_CSN);
                    }
                    break;
                default:
                    if (expansionType != ExpansionCardType.None)
                    {
                        expansionProperty.SetValue(ExpansionCardType.None);
                    }
                    break;
            }
        }

        public void ConstructSPKernel()
        {
            if (expansionCardManager != null)
            {
                // ESP00 270696 - KERNEL didn't get outputted in readback order
                // 
                // updating the IO Slots calls ConstructSPKernel which messes up the order of the ESP KERNEL
                expansionCardManager.SetGPSerialKernel();
                // The GP serial kernel is set before WithinTransaction is cleared and the design
                // view is initialized; the existing note ties this order to the kernel's output
                // order.
                WithinTransaction = false;
                expansionCardManager.DoDesignViewInitializations();
            }

            if (this.CompositeView == null)
                return;
            if (this.CompositeView.Document == null)
                return;
            // The undo stack is cleared whenever the node sits in a composite view with a
            // document, even when no expansion card manager exists.
            this.ClearUndoStack();
        }


    }
}
