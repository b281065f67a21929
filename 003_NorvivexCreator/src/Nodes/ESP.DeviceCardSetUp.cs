/*
 * Configures this network node for a given hardware model and handles its scan, firmware and
 * SoIP-label work. Each Custom…DeviceCardSetUp method sets DeviceType, writes a card type into
 * each IO slot through the node's indexer, usually recomputes RoutingSlotsUsed, and then, if an
 * expansion card manager exists, has it set expected card locations. For the Inferno family, the
 * slot contents come from per-slot switch tables keyed on device type. Redline and Inferno units
 * use the standard firmware paths and version thresholds, while other units use the legacy ones.
 * After a scan connects, it reads hardware, compatibility, gateway and VoIP information, and some
 * of these reads depend on the firmware version.
 */
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media.TextFormatting;
using System.Xml.Serialization;

namespace Norvivex.Creator.Nodes
{
    public partial class ESP : NetworkNode, ISoIPIOCommunication
    {
        #region IO Cards

        /// <summary>
        /// Blanks slots 1–4 and selects the four-DSP variant. It sets no transaction flag and does
        /// not call the expansion card manager, so only the slot properties, type and routing count
        /// change.
        /// </summary>
        private void CustomESP_00_II_DeviceCardSetUp()
        {
            this[PROP_IOSLOT + "1"] = IOCardType.NOCARD;
            this[PROP_IOSLOT + "2"] = IOCardType.NOCARD;
            this[PROP_IOSLOT + "3"] = IOCardType.NOCARD;
            this[PROP_IOSLOT + "4"] = IOCardType.NOCARD;

            DeviceType = DeviceTypes.ESP00;
            DspType = DSPType.DSPx4;
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
        }

        private void CustomCSP1248_DeviceCardSetUp()
        {
            DeviceType = DeviceTypes.CSP124;
            // The slot writes and the routing-slot count happen while WithinTransaction is set.
            // The flag is cleared before the expansion card manager runs, and this bracketing is
            // repeated in each model setup below.
            WithinTransaction = true;
            this[PROP_IOSLOT + "1"] = IOCardType.IN4;
            this[PROP_IOSLOT + "2"] = IOCardType.IN4_STD;
            this[PROP_IOSLOT + "3"] = IOCardType.IN4_STD;
            this[PROP_IOSLOT + "4"] = IOCardType.OUT4;
            this[PROP_IOSLOT + "5"] = IOCardType.OUT8_ADAT;
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                // alreadyOnTheMove is raised only for the duration of SetExpectedCardLocations, so
                // code reached from that call can see it is in progress. It is reset straight
                // afterwards.
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }

            // The GPIO state is cleared and then rebuilt only after the new card layout and
            // expected locations are in place. The CSP setups are the only ones here that do this.
            ClearGPIO();
            UpdateGPIO();
        }

        private void CustomCSP0428_DeviceCardSetUp()
        {
            // This uses the same sequence as the CSP124 setup, but with two-channel input and
            // output cards, and slot 3 is written explicitly as empty rather than left at its
            // previous value.
            DeviceType = DeviceTypes.CSP428;
            WithinTransaction = true;
            this[PROP_IOSLOT + "1"] = IOCardType.IN2;
            this[PROP_IOSLOT + "2"] = IOCardType.IN2_STD;
            // Slot 3 is left empty on this model.
            this[PROP_IOSLOT + "3"] = IOCardType.NOCARD;
            this[PROP_IOSLOT + "4"] = IOCardType.OUT2;
            this[PROP_IOSLOT + "5"] = IOCardType.OUT8_ADAT;
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }

            ClearGPIO();
            UpdateGPIO();
        }

        private void CustomESP880_DeviceCardSetUp()
        {
            DeviceType = DeviceTypes.ESP88F;

            WithinTransaction = true;
            // If the factory reports ANALOG8_8 as a Redline variable-analog card, slot 1 takes
            // that one card and slots 2–4 are not written. Otherwise the same I/O is split across
            // four separate four-channel cards. Slot 5 gets the ADAT output card in both cases.
            if (ExpansionCards.ExpansionCardFactory.Instance.IsRedlineVariableAnalog(IOCardType.ANALOG8_8))
                this[PROP_IOSLOT + "1"] = IOCardType.ANALOG8_8;
            else
            {
                this[PROP_IOSLOT + "1"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "2"] = IOCardType.OUT4;
                this[PROP_IOSLOT + "3"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "4"] = IOCardType.OUT4;
            }
            this[PROP_IOSLOT + "5"] = IOCardType.OUT8_ADAT;
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }
        }

        private void CustomESP88_DeviceCardSetUp()
        {
            // All four slots get the combined four-in/four-out card, and no slot 5 is assigned.
            DeviceType = DeviceTypes.ESP;

            WithinTransaction = true;
            this[PROP_IOSLOT + "1"] = IOCardType.IN4OUT4;
            this[PROP_IOSLOT + "2"] = IOCardType.IN4OUT4;
            this[PROP_IOSLOT + "3"] = IOCardType.IN4OUT4;
            this[PROP_IOSLOT + "4"] = IOCardType.IN4OUT4;
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }
        }

        private void CustomESP1240A_DeviceCardSetUp()
        {
            DeviceType = DeviceTypes.ES124A;
            // SetUpDeviceTypeInfo runs right after DeviceType is set and before any slot is
            // written, so the slot writes see the new type's info. SetNewRedlineExpansionCard runs
            // last, after expected card locations are set.
            SetUpDeviceTypeInfo();
            WithinTransaction = true;

            // If ANALOG12_4 is a Redline variable-analog card, it fills slot 1 alone. Otherwise
            // slots 1–4 receive three IN4_STD cards and one OUT4 card, in the order in, out, in,
            // in.
            if(ExpansionCards.ExpansionCardFactory.Instance.IsRedlineVariableAnalog(IOCardType.ANALOG12_4))                      
                this[PROP_IOSLOT + "1"] = IOCardType.ANALOG12_4;
            else
            {
                this[PROP_IOSLOT + "1"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "2"] = IOCardType.OUT4;
                this[PROP_IOSLOT + "3"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "4"] = IOCardType.IN4_STD;
            }
            
            this[PROP_IOSLOT + "5"] = IOCardType.OUT8_ADAT;
            WithinTransaction = false;
            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }
            SetNewRedlineExpansionCard();
        }

        private void CustomESP1240AD_DeviceCardSetUp()
        {
            // This is identical in steps and card choice to the ES124A setup, and only the
            // DeviceType differs.
            DeviceType = DeviceTypes.E124AD;
            SetUpDeviceTypeInfo();

            WithinTransaction = true;
            if (ExpansionCards.ExpansionCardFactory.Instance.IsRedlineVariableAnalog(IOCardType.ANALOG12_4))
                this[PROP_IOSLOT + "1"] = IOCardType.ANALOG12_4;
            else
            {
                this[PROP_IOSLOT + "1"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "2"] = IOCardType.OUT4;
                this[PROP_IOSLOT + "3"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "4"] = IOCardType.IN4_STD;
            }
             
            this[PROP_IOSLOT + "5"] = IOCardType.OUT8_ADAT;
            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }
            SetNewRedlineExpansionCard();
        }

        private void CustomESP880A_DeviceCardSetUp()
        {
            // This follows the ESP88F card layout but adds SetUpDeviceTypeInfo first and
            // SetNewRedlineExpansionCard at the end, as the other Redline analog variants do.
            DeviceType = DeviceTypes.ES88FA;
            SetUpDeviceTypeInfo();

            WithinTransaction = true;
            if (ExpansionCards.ExpansionCardFactory.Instance.IsRedlineVariableAnalog(IOCardType.ANALOG8_8))
                this[PROP_IOSLOT + "1"] = IOCardType.ANALOG8_8;
            else
            {
                this[PROP_IOSLOT + "1"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "2"] = IOCardType.OUT4;
                this[PROP_IOSLOT + "3"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "4"] = IOCardType.OUT4;
            }

            this[PROP_IOSLOT + "5"] = IOCardType.OUT8_ADAT;
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }
            SetNewRedlineExpansionCard();
        }

        private void CustomESP880AD_DeviceCardSetUp()
        {
            // This is the same sequence as ES88FA with a different DeviceType.
            DeviceType = DeviceTypes.E88FAD;
            SetUpDeviceTypeInfo();

            WithinTransaction = true;
            if (ExpansionCards.ExpansionCardFactory.Instance.IsRedlineVariableAnalog(IOCardType.ANALOG8_8))
                this[PROP_IOSLOT + "1"] = IOCardType.ANALOG8_8;
            else
            {
                this[PROP_IOSLOT + "1"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "2"] = IOCardType.OUT4;
                this[PROP_IOSLOT + "3"] = IOCardType.IN4_STD;
                this[PROP_IOSLOT + "4"] = IOCardType.OUT4;
            }

            this[PROP_IOSLOT + "5"] = IOCardType.OUT8_ADAT;
            RoutingSlotsUsed = CalculateRoutingSlotsUsed();
            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }
            SetNewRedlineExpansionCard();
        }

        #endregion

        /// <summary>
        /// Redline is tested first and returns 1.51, Inferno returns 0.001, and any other ESP
        /// returns 4.51. The Redline and legacy thresholds match the ones used below to decide
        /// whether gateway info is fetched.
        /// </summary>
        public static double GetMinFWVersionForESP(ESP esp)
        {
            if (esp.IsRedline())
                return 1.51;
            else if (esp.IsInferno())
                return 0.001;
            else
                return 4.51;
        }

        #region SoIP
        /// <summary>
        /// Nodes that have both inputs and outputs are skipped. Output-only nodes write into
        /// InputLabels. Any other node, including one with no channels, writes into OutputLabels.
        /// </summary>
        private static void BuildSoipLabelsFromProperties(IONode ionode, InputOutputLabels labels)
        {
            bool isOutput = ionode.OutputCount != 0;
            bool isInput = ionode.InputCount != 0;
            if (isOutput && isInput)
                return;

            var cards = isOutput ? labels.InputLabels : labels.OutputLabels;

            // card pin numbers are used as zero-based array index to
            // get the proper label for that card type / soip position and io direction:
            // read the label properties of the IO node, then place each name
            // at its card pin (zero based array index) in the label array
            {
                // The properties are numbered from 1, and the loop stops at the first missing
                // labelN. A label without a matching cardPinN is skipped, but the scan moves on to
                // the next number. For example, with LabelString "Mic", label1 "L" and cardPin1 3,
                // entry 3 becomes "Mic-L".
                int index = 1;
                CreatorProperty lprop;
                while (ionode.Properties.TryGet("label" + index, out lprop))
                {
                    CreatorProperty cppin;
                    if (ionode.Properties.TryGet("cardPin" + index, out cppin))
                    {
                        short slotindex = (short)cppin.Value;
                        cards[slotindex] = string.Format("{0}-{1}", ionode.LabelString, lprop.Value);
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Returns null when GetDanteCard yields nothing or something that isn't a
        /// CompositeAudioCard. Otherwise it starts from the default Dante labels for that card type
        /// and lets each IO node overwrite the entries its properties name.
        /// </summary>
        private InputOutputLabels MakeDanteSoipSlotLabels()
        {
            var dante = GetDanteCard() as ExpansionCards.CompositeAudioCard;
            if (dante == null)
                return null;

            InputOutputLabels labels = MakeDefaultDanteSoipLabels(dante.card_type);

            foreach (var ionode in dante.GetIONodes())
                BuildSoipLabelsFromProperties(ionode, labels);
            return labels;
        }
        /// <summary>
        /// Only slot indices 6 and 7 try Dante-derived labels. When no composite Dante card is
        /// present, they fall back to the base labels, as every other slot does.
        /// </summary>
        public override InputOutputLabels GetSoipSlotLabels(int slotIndex)
        {
            switch (slotIndex)
            {
                case 6:
                case 7:
                    var danteSoipLabels = MakeDanteSoipSlotLabels();
                    if (danteSoipLabels != null)
                        return danteSoipLabels;
                    else
                        return base.GetSoipSlotLabels(slotIndex);

                default:
                    return base.GetSoipSlotLabels(slotIndex);
            }
        }
        #endregion

        #region IO Cards

        /// <summary>
        /// For slot 1, IN440C gets a 4x4 analog card and IN12AE gets none. Every other Inferno
        /// type, including INF128 and IN1280, gets ANALOG12_8.
        /// </summary>
        private static IOCardType GetSlot1(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.IN440C:
                    return IOCardType.ANALOG4_4;
                case DeviceTypes.IN12AE:
                    return IOCardType.NOCARD;
                default:
                     return IOCardType.ANALOG12_8;
            }
        }

        /// <summary>
        /// Returns NOCARD for every device type, and the parameter is not read.
        /// </summary>
        private static IOCardType GetSlot3(DeviceTypes deviceType)
        {
            return IOCardType.NOCARD;
        }

        private static IOCardType GetSlot6(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.IN440C:
                    return IOCardType.OUT4_ADAT;
                case DeviceTypes.INF128:
                case DeviceTypes.IN1280:
                    return IOCardType.OUT8_ADAT;
                default:
                    return IOCardType.NOCARD;
            }
        }

        /// <summary>
        /// IN440C and IN12AE get the 16x16 Dante card, and all other types get 64x64. INF128 is
        /// listed explicitly but returns the same value as the default.
        /// </summary>
        private static IOCardType GetSlot7(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.IN440C:
                    return IOCardType.DANTE16_16;
                case DeviceTypes.INF128:
                    return IOCardType.DANTE64_64;
                case DeviceTypes.IN12AE:
                    return IOCardType.DANTE16_16;
                default:
                    return IOCardType.DANTE64_64;
            }
        }

        /// <summary>
        /// For example, IN440C gets AEC8, IN1280 gets no AEC card, and INF128 and IN12AE fall to
        /// AEC12.
        /// </summary>
        private static IOCardType GetSlot8(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.IN440C:
                    return IOCardType.AEC8;
                case DeviceTypes.IN1280:
                    return IOCardType.NOCARD;
                default:
                    return IOCardType.AEC12;
            }
        }

        private static IOCardType GetSlot9(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.INF128:
                    return IOCardType.VOIP;
                case DeviceTypes.IN440C:
                    return IOCardType.VOIP1Channel;
                default:
                    return IOCardType.NOCARD;
            }
        }

        private static IOCardType GetSlot10(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.IN12AE:
                    return IOCardType.NOCARD;
                default:
                    return IOCardType.USB;
            }
        }
        
        private static IOCardType GetSlot11(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.INF128:
                case DeviceTypes.IN440C:
                    return IOCardType.PSTN;
                default:
                    return IOCardType.NOCARD;
            }
        }

        /// <summary>
        /// This fills slots 1, 3 and 6–11 from the GetSlot tables. For example, IN440C resolves to
        /// ANALOG4_4, NOCARD, OUT4_ADAT, DANTE16_16, AEC8, VOIP1Channel, USB and PSTN. Unlike the
        /// Redline setups, it does not recompute RoutingSlotsUsed.
        /// </summary>
        private void CustomInfernoDeviceCardSet(DeviceTypes deviceType)
        {
            DeviceType = deviceType;
            WithinTransaction = true;

            this[PROP_IOSLOT + 1] = GetSlot1(deviceType);
            this[PROP_IOSLOT + 3] = GetSlot3(deviceType);
            this[PROP_IOSLOT + 6] = GetSlot6(deviceType);
            this[PROP_IOSLOT + 7] = GetSlot7(deviceType);
            this[PROP_IOSLOT + 8] = GetSlot8(deviceType);
            this[PROP_IOSLOT + 9] = GetSlot9(deviceType);
            // The GetSlot10 value is stored under the key built from INFERNO_PSTN_SLOT rather than
            // a literal number.
            this[PROP_IOSLOT + INFERNO_PSTN_SLOT] = GetSlot10(deviceType);
            this[PROP_IOSLOT + 11] = GetSlot11(deviceType);

            WithinTransaction = false;

            if (expansionCardManager != null)
            {
                alreadyOnTheMove = true;
                expansionCardManager.SetExpectedCardLocations();
                alreadyOnTheMove = false;
            }
        }

        #endregion

        protected override bool InternalDeviceScanNetwork_PostConnect(Net.ScanInfo scanInfo)
        {
            //Get the HardwareInfo and check for the FirmVersion
            Net.ESPHardwareInfo hardwareInfo = ReceiveHardwareInfo();
            if (hardwareInfo != null && hardwareInfo.FirmVersion != null)
            {
                // The reported version string has its "v" characters removed before parsing.
                // FirmVersion is overwritten for Inferno units, and for other units only when the
                // parsed version is above 0.903.
                double hardwareFirmVersion = General.Utility.GetFwVersionFromString(hardwareInfo.FirmVersion.Replace("v", ""));
                if (IsInferno() || hardwareFirmVersion > 0.903)
                    FirmVersion = hardwareInfo.FirmVersion;
            }

            // Network type and front-panel Ethernet state are read only for the Redline and
            // Inferno families, and only when the compatibility query returns an object.
            if (IsRedline() || IsInferno())
            {
                Net.ESPCompatibilityInfo espCompatibilityInfo = ReceiveESPCompatibilityInfo();
                if (espCompatibilityInfo != null)
                {
                    NetworkType = espCompatibilityInfo.NetworkType;
                    FrontPanelEthernetEnabled = espCompatibilityInfo.FrontPanelEthernetEnabled;
                }
            }

            //Check here for the GatewayMask
            double firmVersion = General.Utility.GetFwVersionFromString(FirmVersion);
            // This parses FirmVersion, which may have just been updated above. Inferno units
            // always fetch gateway info. Redline units need 1.51 or later, so for example 1.50
            // skips the fetch, and other units need 4.51 or later.
            if (IsInferno() || (IsRedline() ? firmVersion >= 1.51 : firmVersion >= 4.51))
            {
                ReceiveGatewayInfo();
            }

            if (IsInferno())
            {
                try
                {
                    // Any exception from the VoIP query is caught and discarded, so the scan still
                    // reports success.
                    ReceiveVoIPInfo();
                }
                catch (Exception)
                {
                    
                }
                
            }

            return true;
        }

        protected override bool InternalDeviceScanNetwork_PostDisconnect(Net.ScanInfo scanInfo)
        {
            // The ESP is dropped from the scan's new-device list when its GatewayMask differs from
            // the project's. The method returns true either way.
            if(GatewayMask != General.IDEForm.Instance.ProjectGatewayMask)
                scanInfo.RemoveNewESP(this);

            return true;
        }

        public override bool UploadFwFile(string fwPath, ProgressBarWindow progressBar, out string warning)
        {
            // Inferno and Redline units take the standard upload path, and all others take the
            // legacy path, which is given this node explicitly.
            if (IsInferno() || IsRedline())
                return UploadStandardFwFile(fwPath, progressBar, out warning);
            else
                return UploadLegacyFwFile(this, fwPath, progressBar, out warning);
        }

        /// <summary>
        /// Only Redline units proceed. Any other type returns false with an empty warning and
        /// without connecting or disconnecting.
        /// </summary>
        public bool CreateHWVersionFile(out string warning)
        {
            warning = string.Empty;

            if (!IsRedline())
                return false;

            try
            {
                // create command line to create marker file
                string resp;

                // Sends a JSON message of type script through SendMessageResponseWithTimeout with
                // a timeout value of 500. A false return means sending failed, and no response is
                // inspected.
                if (!SendMessageResponseWithTimeout("s{\"data\":\"#!\\/bin\\/sh\\n\\nTARGET_FN=\\\"\\/etc\\/HW_VERSION\\\"\\nTEMP_FN=\\\"\\/tmp\\/HW_VERSION\\\"\\n\\ncheck_kernel_version () {\\n  ver_str=`cat \\/etc\\/NORVIVEX_INT_VER | awk '{match($0, \\/[0-9]+\\\\.[0-9]+\\/); print substr($0, RSTART, RLENGTH) }'`\\n#  echo \\\"ver_str='$ver_str'\\\"\\n  ver=`echo $ver_str | awk '{print int($0*10)}'`\\n#  echo \\\"ver=$((ver))\\\"\\n  if [ $ver -lt 13 ]; then\\n    ver_lt_13=1\\n  else\\n    ver_lt_13=0\\n  fi\\n}\\n\\nget_cur_value () {\\n  fn=$1\\n  entry=$2\\n  \\n  cmd_file=\\/tmp\\/cmd123456\\n  echo \\\"\\/^ *${entry} *=\\/ { match(\\\\$0, \\\\\\\"=\\\\\\\"); print substr(\\\\$0,RSTART+RLENGTH) }\\\" > ${cmd_file}\\n  cur_value=`cat ${fn} | awk -f ${cmd_file}`\\n  rm ${cmd_file}\\n}\\n\\nreplace () {\\n  from=$1\\n  to=$2\\n\\n  mount -o remount,rw \\/\\n  if [ -f $to ]; then\\n    mv ${to} ${to}.old\\n  fi\\n  mv $from $to\\n  mount -o remount,ro \\/\\n  sync\\n}\\n\\nadd_marker () {\\n  entry=$1\\n  value=$2\\n  \\n  check_kernel_version\\n  if [ $ver_lt_13 -ne 1 ]; then\\n    echo \\\"Kernel version is $ver_str. No need to update HW_VERSION.\\\"\\n    return 0\\n  fi  \\n\\n  if [ -f $TARGET_FN ]; then\\n    get_cur_value $TARGET_FN $entry\\n#    echo \\\"cur_value=$cur_value\\\"\\n    if [ \\\"$cur_value\\\" = \\\"$value\\\" ]; then\\n      echo \\\"Marker file '$TARGET_FN' already contains entry '$entry=$value'. No changes.\\\"\\n      return 1\\n    fi\\n    \\n    cmd_file=\\/tmp\\/cmd123456\\n    echo \\\"\\/^ *${entry} *\\/d\\\" > $cmd_file\\n    cat < $TARGET_FN | sed -f ${cmd_file} > $TEMP_FN\\n    rm ${cmd_file}\\n    echo \\\"$entry=$value\\\" >> $TEMP_FN\\n    replace $TEMP_FN $TARGET_FN\\n  else\\n    echo \\\"$entry=$value\\\" > $TEMP_FN\\n    replace $TEMP_FN $TARGET_FN\\n    echo \\\"Generated new marker file '$TARGET_FN' that contains:\\\"\\n  fi\\n\\n  echo\\n  echo \\\"## New marker file:\\\"\\n  cat < $TARGET_FN\\n  echo \\\"------------\\\"\\n}\\n\\nadd_marker ADC_DAC_MANF TI\\n\\n\\n\",\"hash\":\"62A8A5A03B5EAE452D09D897F152E7C67256E4D0\",\"type\":\"script\"}", true, true, out resp, 500))
                {
                    warning = "Failed to send message.";
                    return false;
                }

                // Success requires the exact response text "sOK". Anything else is returned to the
                // caller inside the warning and is also written to the debug log.
                if (!resp.Equals("sOK"))
                {
                    warning = "Failed to create HW_Version file. reason : " + resp;

                    ApplicationLog.Debug("Failed to create HW_Version file!!\nreason=" + resp);
                    return false;
                }
            }
            catch (Exception ex)
            {
                warning = "Exception occured. message : " + ex.Message;

                ApplicationLog.Error(ex);
                return false;
            }
            finally
            {
                // Disconnect runs on every path through the try, whether it succeeds, returns
                // false or throws.
                Disconnect();
            }

            // The 100 ms pause happens only after a successful script send, just before returning
            // true.
            Thread.Sleep(100);

            return true;
        }
        /// <summary>
        /// This always enables threaded updates for ESP nodes, so DoThreadedUpdateBody below is the
        /// update path.
        /// </summary>
        public override bool ThreadedUpdateEnabled => true;
        protected override bool DoThreadedUpdateBody(string path, Devices.IProgress progress, General.FileVersion currentVersion, string targetVersion)
        {
            // Redline and Inferno units use the standard threaded update, and others use the
            // legacy one. The AEC update manager is notified, with the current version and the
            // parsed target version, only when the update succeeds.
            bool success = IsInferno() || IsRedline() ? DoStandardThreadedUpdate(path, progress) : DoLegacyThreadedUpdate(path, progress);
            if (success)
                Net.Firmware.Aec.AecUpdateManager.Instance.DeviceFirmwareUpdated(this, currentVersion, General.FileVersion.Parse(targetVersion));
            return success;
        }
    }
}
