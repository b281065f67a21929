/*
 * Reacts to changes of the node's stored properties, exposes device state such as module count,
 * firmware, DSP and boot versions and audio status, and turns user actions into text commands for
 * the device. OnPropertyValueChanged dispatches on the property name. Connection changes reset or
 * clear device state, preset properties are decoded from Base64 gzip data into BmwConfigurations,
 * and most other cases notify vm. Outgoing commands are built by the Send_ methods with
 * String.Format and passed to EnqueueBmwCommand, often grouped between StartBatchMessage and
 * EndBatchMessage. Preset uploads are not sent at once but scheduled through
 * SendAllPresetsAfterDelay, and slot 0 of BmwConfigurations is the ActiveConfiguration.
 */
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Properties;
using Microsoft.Win32;
using Northwoods.Go;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Timers;

namespace Norvivex.Creator.Nodes
{
    public partial class BMW : SmartNode, IBmwMessageSender, IDebugWriteLine
    {
        /// <summary>
        /// The base handler runs first, then the switch acts on the property name. Whatever case
        /// matches, the event args are passed on to vm at the end when vm exists, so cases that
        /// raise their own named notification also produce this general one.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            switch (args.Property.Name)
            {
                case Prop_OnNetwork:
                    {
                        // The value is cast straight to bool, so this property must hold a
                        // boolean. WasNetworkConnectionActive is set to true here but is not
                        // cleared anywhere in this handler.
                        IsNetworkConnectionActive = (bool)args.Property.Value;
                        if (IsNetworkConnectionActive)
                        {
                            WasNetworkConnectionActive = true;
                            debugWriteLine("Dante Net connection is ON", DebugMessageType.Nonmessage);

                            // During a firmware update the counters, timer and preset scheduling
                            // are left alone, and reconnecting only records the connection state.
                            if (!IsFirmwareUpdateActive)
                            {
                                // Resetting ModuleCount to 0 makes FirmwareVersion and DSPVersion
                                // show "-" until a new count is set. The ModuleCount setter only
                                // requests versions and schedules presets for counts above zero.
                                ModuleCount = 0;
                                maxArrayCount = 0;
                                LostSlaveModule = false;
                                TimeOfLastNack = null;
                                TimeOfLastTimeout = null;

                                // The interval is given in milliseconds, so the connection delay
                                // timer runs two seconds after each connect.
                                ConnectionActiveDelayTimer.Interval = 2000; 
                                ConnectionActiveDelayTimer.Start();
                                // Presets are marked dirty and the overwrite prompt is requested,
                                // so a delayed preset run follows every fresh connection outside a
                                // firmware update.
                                SendAllPresetsAfterDelay(true, true);
                            }
                        }
                        else
                        {
                            // The audio-level timer is stopped, queued messages are flushed and
                            // status polling is stopped before any status field below is reset.
                            AudioLevelTimer.Stop();
                            FlushMessageQueue();
                            StatusPollTimer.Stop();

                            IsLimitingActive = false;
                            IsClippingActive = false;
                            // -100.0 is the low end of the -100 to 0 scale described for
                            // SignalLevel.
                            AudioLevel = -100.0;
                            Standby = false;

                            // All three module statuses go back to Unknown, so no status from the
                            // lost connection stays on display.
                            Module1Status = ModuleStatus.Unknown;
                            Module2Status = ModuleStatus.Unknown;
                            Module3Status = ModuleStatus.Unknown;

                            ClearTemperatureErrorModules();
                            ClearTemperatureWarningModules();
                            ClearDriverErrorChannels();

                            Temperature1 = "-";
                            Temperature2 = "-";
                            Temperature3 = "-";

                            // ChannelsWithDriverErrors is cleared directly here in addition to the
                            // ClearDriverErrorChannels call above.
                            ChannelsWithDriverErrors.Clear();
                            StopRecieveActiveInputSource();

                            debugWriteLine("Dante Net connection is OFF", DebugMessageType.Nonmessage);

                            // These calls notify vm of the module statuses and the error summaries
                            // that the clearing steps above changed.
                            if (vm != null)
                            {
                                vm.ModelPropertyChanged("Module1Status");
                                vm.ModelPropertyChanged("Module2Status");
                                vm.ModelPropertyChanged("Module3Status");
                                vm.ModelPropertyChanged("IsTemperatureErrorActive");
                                vm.ModelPropertyChanged("IsTemperatureWarningActive");
                                vm.ModelPropertyChanged("AreDriverErrorsActive");
                            }

                            // Only DriverCheckMode changes here. UpdateDriverCheck is not called,
                            // so no unmute, delay, gain or sinewave commands are queued, and the
                            // message box tells the user the check ended.
                            if (DriverCheckMode != DriverCheckModes.Off)
                            {
                                DriverCheckMode = DriverCheckModes.Off;
                                System.Windows.Forms.MessageBox.Show("Audio Check has been turned off. The loudspeaker was disconnected.", "ControlSpace Designer");
                            }
                        }
                        break;
                    }
                // A name change needs nothing beyond redrawing the node's views.
                case "arrayName":
                    InvalidateViews();
                    break;

                case "currentPreset":
                    InvalidateViews();
                    // disablePresetLoad is true while the ActivePreset setter writes this value,
                    // so a change made through that setter skips LoadPreset. A preset index of
                    // zero or below never loads.
                    if (!disablePresetLoad)
                    {
                        int presetIndex = ActivePreset;
                        if (presetIndex > 0)
                        {
                            this.LoadPreset(presetIndex, false, true);
                        }
                    }
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("ActivePreset");
                    }
                    break;
                // The inverseArray, standbyDelay, moduleCount and powerOnPreset cases only forward
                // a notification under the public property name. Their sending is done by the
                // matching property setters.
                case "inverseArray":
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("InverseOrder");
                    }                    
                    break;
                case "standbyDelay":
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("StandbyDelay");
                    }
                    break;
                case "moduleCount":
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("ModuleCount");
                    }
                    break;
                case "powerOnPreset":
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("PowerOnPreset");
                    }
                    break;
                case "standbyState":
                    // The current Standby value is queued to the device unless disableSendStandby
                    // is set, so the value can be written without producing a command.
                    if (!disableSendStandby)
                    {
                        Send_SetStandbyState(Standby);
                    }
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("Standby");
                    }
                    break;

                // Preset properties are named PresetPropPrefix followed by an index. For example,
                // the prefix followed by 3 targets BmwConfigurations[3]. Int32.Parse throws
                // FormatException when the remainder is not a number. ignorePresetPropChange turns
                // this whole path off while it is set.
                default:
                    // Detect any change for preset configuration changes from properties.
                    if (args.Property.Name.StartsWith(PresetPropPrefix) && !ignorePresetPropChange)
                    {
                        // Parse index number from end of prefix
                        int index = Int32.Parse(args.Property.Name.Replace(PresetPropPrefix, ""));

                        // byte array from the property value
                        byte[] byteArray = Convert.FromBase64String(args.Property.Value.ToString());

                        // The value is Base64 text of gzip-compressed BinaryFormatter data. An
                        // empty payload skips decoding. For index 0 it then leaves the active
                        // configuration untouched, and for any other index it replaces the slot
                        // with a new default BmwConfiguration.
                        if (byteArray.Length > 0)
                        {
                            using (var memStream = new MemoryStream(byteArray))
                            {
                                using (var memOut = new MemoryStream())
                                {
                                    // The gzip stream is disposed before memOut is rewound, so
                                    // every decompressed byte is already in memOut when
                                    // Deserialize reads it.
                                    using (var gzipStream = new GZipStream(memStream, CompressionMode.Decompress))
                                    {
                                        gzipStream.CopyTo(memOut);
                                    }
                                    // CopyTo leaves the position at the end of memOut, so it is
                                    // rewound before reading.
                                    memOut.Seek(0, SeekOrigin.Begin);
                                    // Type lookups during Deserialize go through
                                    // StoredTypesBinder. The cast throws InvalidCastException if
                                    // the stored root object is not a BmwConfiguration.
                                    var formatter = new BinaryFormatter { Binder = new BmwConfiguration.StoredTypesBinder() };
                                    var bmwConfig = (BmwConfiguration)formatter.Deserialize(memOut);

                                    // Slot 0 is what ActiveConfiguration returns, so the handler
                                    // is detached from the old object before the slot is
                                    // overwritten. Otherwise the replaced object would keep
                                    // calling ActiveConfiguration_PropertyChanged.
                                    if (index == 0)
                                    {
                                        // Need to do this so the property changed function doesn't get set higher up
                                        ActiveConfiguration.PropertyChanged -= ActiveConfiguration_PropertyChanged;
                                    }

                                    // The decoded configuration is linked back to this node
                                    // through Sender before it replaces the slot.
                                    bmwConfig.Sender = this;
                                    BmwConfigurations[index] = bmwConfig;

                                    // After the swap ActiveConfiguration returns the new object,
                                    // so the handler is attached to it. The old object was
                                    // detached above, so the subscription moves with the slot.
                                    if (index == 0)
                                    {
                                        // Need to do this so the property changed function doesn't get set higher up
                                        ActiveConfiguration.PropertyChanged += ActiveConfiguration_PropertyChanged;

                                        if (vm != null)
                                        {
                                            vm.ModelPropertyChanged("ActiveConfiguration");
                                        }
                                    }
                                    else if (vm != null)
                                    {
                                        vm.ModelPropertyChanged("BmwConfigurations");
                                    }

                                    // Any successfully decoded preset marks presets dirty and
                                    // schedules a send with the overwrite prompt.
                                    SendAllPresetsAfterDelay(true, true);
                                }
                            }
                        }
                        else if (index > 0)
                        {
                            // Generate a new configuration except for active configuration
                            BmwConfigurations[index] = new BmwConfiguration(index, this);

                            // Only the collection as a whole is announced to vm for a non-active
                            // slot.
                            if (vm != null)
                            {
                                vm.ModelPropertyChanged("BmwConfigurations");
                            }

                            SendAllPresetsAfterDelay(true, true);
                        }
                    }
                    break;
            }

            if (vm != null)
            {
                vm.NotifyPropertyChanged(args);
            }
        }
        
        /// <summary>
        /// setDirty can only raise presetsDirty and never clears it, so a call with false keeps an
        /// earlier dirty mark. The prompt and retrieval flags are overwritten by every call, so the
        /// last caller before the timer fires decides them. forceRetrieval defaults to false and no
        /// caller in this file passes it.
        /// </summary>
        private void SendAllPresetsAfterDelay(bool setDirty = true, bool promptUser = true, bool forceRetrieval = false)
        {
            if (setDirty)
            {
                presetsDirty = true; // "Dirty" means that it has not yet been sent to the QP
            }

            promptUserForPresetOverwrite = promptUser;
            forcePresetRetrieval = forceRetrieval;

            // Start timer to process updates after short delay
            sendPresetDelayTimer.Stop();
            // Stop followed by Start restarts the countdown. Calls arriving within the interval
            // therefore push back a single run instead of producing several.
            sendPresetDelayTimer.Start();
        }

        /// <summary>
        /// Trigger re-render when things are changed in configuration
        /// </summary>
        /// <param name="sender">The object that triggered the change</param>
        /// <param name="e">Event arguments</param>
        private void ActiveConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only InputSelection changes are acted on. InputType.Analog shows "Analog" in the
            // footer and every other input type shows the other label, then UpdateBottomStatus
            // redraws it.
            switch (e.PropertyName)
            {
                case "InputSelection" :
                    // The footer text is taken from ActiveConfiguration, not from the sender. This
                    // relies on the handler being attached only to the object in slot 0.
                    BottomStatusFooter = ActiveConfiguration.InputSelection == InputType.Analog ? "Analog" : "Dante";
                    UpdateBottomStatus();
                    break;
            }
        }

        #region Audio Level Properties
        /// <summary>
        /// Signal level of the incoming signal, scaled from -100dB (-100) to 0dB (0). Values from -20 to 0 dB
        /// are typical
        /// 
        /// NOTE: SignalLevel is not stored in properties, since we want to overwrite the value on
        /// every load.
        /// </summary>
        public double SignalLevel
        {
            get
            {
                return signalLevel;
            }

            set
            {
                // The value is only cached in signalLevel and announced to vm. No property is
                // stored and no device command follows.
                signalLevel = value;
                
                if (vm != null)
                {
                    vm.ModelPropertyChanged("SignalLevel");
                }
            }
        }
        #endregion

        #region Firmware Version Properties
        /// <summary>
        /// String representation of current firmware versions
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                string version;

                // With two modules the first and third fields are joined, skipping
                // FirmwareVersion2. For example, ModuleCount 2 with versions 1.002 and 1.003 gives
                // "1.002,1.003". Counts below 0 or above 3 produce an invalid-ID text.
                switch (ModuleCount)
                {
                    case 0:
                        version = "-";
                        break;
                    case 1:
                        version = FirmwareVersion1;
                        break;
                    case 2:
                        version = String.Format("{0},{1}", FirmwareVersion1, FirmwareVersion3);
                        break;
                    case 3:
                        version = String.Format("{0},{1},{2}", FirmwareVersion1, FirmwareVersion2, FirmwareVersion3);
                        break;
                    default:
                        version = String.Format("Invalid ID: {0}", ModuleCount);
                        break;
                }
                // Any occurrence of InputGainZerodBString in the joined text is shown as
                // "Unknown". GetMinVersionInStack returns that same string when ModuleCount is not
                // 1 to 3.
                return version.Replace(InputGainZerodBString, "Unknown");
            }
        }

        /// <summary>
        /// The minor number is left-padded with zeros to three digits: (1, 5) gives "1.005" and
        /// (63, 1) gives "63.1" padded to "63.001". A minor of 1000 or more is kept whole, so (2,
        /// 1234) gives "2.1234".
        /// </summary>
        private string GetVersionString(int major, int minor)
        {
            major.ToString();
            string minorString = minor.ToString();
            while (minorString.Length < 3)
            {
                minorString = "0" + minorString;
            }
            return major + "." + minorString;
        }

        /// <summary>
        /// Both outputs default to 0 and change only when the text has exactly one dot. "1.001"
        /// yields 1 and 1, while "1.2.3" or "abc" yield 0 and 0. A part that fails TryParse also
        /// comes back as 0, and a null version throws at Split.
        /// </summary>
        private void GetMajorAndMinorFromVersion(string version, out int major, out int minor)
        {
            // 1.001

            string majorString = "0";
            major = 0;
            minor = 0;

            string[] parts = version.Split('.');
            if (parts.Length == 2)
            {
                majorString = parts[0];
                string minorString = parts[1];
                Int32.TryParse(majorString, out major);
                Int32.TryParse(minorString, out minor);
            }
        }

        /// <summary>
        /// Majors are compared first, and minors matter only on a tie. (1,9) against (2,0) gives
        /// (1,9), and (1,5) against (1,3) gives (1,3). The initial zeros are overwritten on every
        /// path.
        /// </summary>
        private void GetMinimumVersion(int major1, int minor1, int major2, int minor2, out int combinedMajor, out int combinedMinor)
        {
            combinedMajor = 0;
            combinedMinor = 0;

            if (major1 < major2)
            {
                combinedMajor = major1;
                combinedMinor = minor1;
            }
            else if (major1 > major2)
            {
                combinedMajor = major2;
                combinedMinor = minor2;
            }
            else
            {
                combinedMajor = major1;
                combinedMinor = minor1 <= minor2 ? minor1 : minor2;
            }
        }

        // The following function does not handle non-standard versions
        // 063.001
        public string GetMinVersionInStack()
        {
            int major1, minor1, major2, minor2, major3, minor3, combinedMajor, combinedMinor;
            string minVersion;

            // Versions are reduced pairwise. With three modules the first two are compared, then
            // the winner is compared against the third: 1.005, 1.003 and 2.000 give 1.003. Two
            // modules use FirmwareVersion1 and FirmwareVersion3, as FirmwareVersion does.
            // Unparsable text becomes "0.000" through the helpers and so wins every comparison.
            switch (ModuleCount)
            {
                case 1:
                    GetMajorAndMinorFromVersion(FirmwareVersion1, out major1, out minor1);
                    minVersion = GetVersionString(major1, minor1);
                    break;
                case 2:
                    GetMajorAndMinorFromVersion(FirmwareVersion1, out major1, out minor1);
                    GetMajorAndMinorFromVersion(FirmwareVersion3, out major2, out minor2);
                    GetMinimumVersion(major1, minor1, major2, minor2, out combinedMajor, out combinedMinor);
                    minVersion = GetVersionString(combinedMajor, combinedMinor);
                    break;
                case 3:
                    GetMajorAndMinorFromVersion(FirmwareVersion1, out major1, out minor1);
                    GetMajorAndMinorFromVersion(FirmwareVersion2, out major2, out minor2);
                    GetMajorAndMinorFromVersion(FirmwareVersion3, out major3, out minor3);
                    GetMinimumVersion(major1, minor1, major2, minor2, out combinedMajor, out combinedMinor);
                    GetMinimumVersion(combinedMajor, combinedMinor, major3, minor3, out combinedMajor, out combinedMinor);
                    minVersion = GetVersionString(combinedMajor, combinedMinor);
                    break;
                default:
                    minVersion = InputGainZerodBString;
                    break;
            }
            return minVersion;
        }

        public string FirmwareFileName
        {
            get
            {
                // The file name embeds the stack minimum, so with ModuleCount outside 1 to 3 the
                // name carries InputGainZerodBString instead of a number.
                return "MSA12X_v" + GetMinVersionInStack() + ".bin";
            }
        }
        /// <summary>
        /// Firmware version of the module 1
        /// </summary>
        public string FirmwareVersion1
        {
            get
            {
                return firmwareVersion1;
            }

            // Each per-module setter is private and raises the joined FirmwareVersion name rather
            // than its own, so the combined text refreshes whenever any module's value changes.
            private set
            {
                firmwareVersion1 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("FirmwareVersion");
                }            
            }
        }

        /// <summary>
        /// Firmware version of the module 2
        /// </summary>
        public string FirmwareVersion2
        {
            get
            {
                return firmwareVersion2;
            }

            private set
            {
                firmwareVersion2 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("FirmwareVersion");
                }
            }
        }

        /// <summary>
        /// Firmware version of the module 3
        /// </summary>
        public string FirmwareVersion3
        {
            get
            {
                return firmwareVersion3;
            }

            private set
            {
                firmwareVersion3 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("FirmwareVersion");
                }
            }
        }
        #endregion
        #region DSP Version Properties
        /// <summary>
        /// String representation of current DSP versions
        /// </summary>
        public string DSPVersion
        {
            get
            {
                string version;

                // Same module selection as FirmwareVersion (1 and 3 for two modules), but without
                // the "Unknown" substitution.
                switch (ModuleCount)
                {
                    case 0:
                        version = "-";
                        break;
                    case 1:
                        version = DSPVersion1;
                        break;
                    case 2:
                        version = String.Format("{0},{1}", DSPVersion1, DSPVersion3);
                        break;
                    case 3:
                        version = String.Format("{0},{1},{2}", DSPVersion1, DSPVersion2, DSPVersion3);
                        break;
                    default:
                        version = String.Format("Invalid ID: {0}", ModuleCount);
                        break;
                }
                return version;
            }
        }

        /// <summary>
        /// DSP version of the module 1
        /// </summary>
        public string DSPVersion1
        {
            get
            {
                return dspVersion1;
            }

            private set
            {
                // As with the firmware fields, each DSP setter announces only the joined
                // DSPVersion name.
                dspVersion1 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("DSPVersion");
                }
            }
        }

        /// <summary>
        /// DSP version of the module 2
        /// </summary>
        public string DSPVersion2
        {
            get
            {
                return dspVersion2;
            }

            private set
            {
                dspVersion2 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("DSPVersion");
                }
            }
        }

        /// <summary>
        /// DSP version of the module 3
        /// </summary>
        public string DSPVersion3
        {
            get
            {
                return dspVersion3;
            }

            private set
            {
                dspVersion3 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("DSPVersion");
                }
            }
        }
        #endregion

        /// <summary>
        /// Get the value for the amount of time in minutes
        /// after there is no audio, until the device goes
        /// into standby
        /// </summary>
        public int StandbyDelay
        {
            get
            {
                // The value is read back from the stored standbyDelay property. Convert.ToInt32
                // turns a null value into 0 and throws FormatException on non-numeric text.
                return Convert.ToInt32(GetProperty("standbyDelay").GetValue());
            }

            set
            {
                // Assigning the current value does nothing. Otherwise the property is stored
                // first, then the minutes are queued by Send_SetStandbyTime unless
                // disableSendStandby is set.
                if (StandbyDelay != value)
                {
                    GetProperty("standbyDelay").SetValue(value);

                    if (!disableSendStandby)
                    {
                        Send_SetStandbyTime(value);
                    }

                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("StandbyDelay");
                    }
                }
            }
        }

        #region Boot Version Properties
        /// <summary>
        /// Boot version of the module 1
        /// </summary>
        public string BootVersion1
        {
            get
            {
                return bootVersion1;
            }

            private set
            {
                // Boot setters announce the joined BootVersion name, like the firmware and DSP
                // setters.
                bootVersion1 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("BootVersion");
                }
            }
        }

        /// <summary>
        /// Boot version of the module 2
        /// </summary>
        public string BootVersion2
        {
            get
            {
                return bootVersion2;
            }

            private set
            {
                bootVersion2 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("BootVersion");
                }
            }
        }

        /// <summary>
        /// Boot version of the module 3
        /// </summary>
        public string BootVersion3
        {
            get
            {
                return bootVersion3;
            }

            private set
            {
                bootVersion3 = value;

                if (vm != null)
                {
                    vm.ModelPropertyChanged("BootVersion");
                }
            }
        }

        /// <summary>
        /// String representation of collective boot version
        /// </summary>
        public string BootVersion
        {
            get
            {
                string version;

                // Unlike FirmwareVersion and DSPVersion, a ModuleCount of 0 shows BootVersion1
                // instead of "-".
                switch (ModuleCount)
                {
                    case 0:
                    case 1:
                        version = BootVersion1;
                        break;
                    case 2:
                        version = String.Format("{0},{1}", BootVersion1, BootVersion3);
                        break;
                    case 3:
                        version = String.Format("{0},{1},{2}", BootVersion1, BootVersion2, BootVersion3);
                        break;
                    default:
                        version = String.Format("Invalid module count: {0}", ModuleCount);
                        break;
                }
                return version;
            }
        }
        #endregion

        /// <summary>
        /// Get the count of active modules
        /// </summary>
        public int ModuleCount
        {
            get
            {
                return Convert.ToInt32(GetProperty("moduleCount").GetValue());
            }

            set
            {
                // Only a real change is acted on. The count is stored, mirrored into
                // ActiveConfiguration when slot 0 is populated, and then announced to vm.
                if (value != ModuleCount)
                {
                    GetProperty("moduleCount").SetValue(value);

                    if (ActiveConfiguration != null)
                    {
                        ActiveConfiguration.ModuleCount = ModuleCount;
                    }

                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("ModuleCount");
                    }

                    if (value > 0)
                    {
                        // For counts above zero, the firmware and boot version requests are queued
                        // together in one batch.
                        StartBatchMessage();
                        GetFirmwareVersion();
                        GetBootVersion();
                        EndBatchMessage();

                        // setDirty is false here, so presetsDirty keeps its earlier value while a
                        // preset run with the overwrite prompt is still scheduled.
                        SendAllPresetsAfterDelay(false, true);
                    }
                }
            }
        }

        public string ArrayName
        {
            get
            {
                return Convert.ToString(GetProperty("arrayName").GetValue());
            }

            set
            {
                // In this setter InvalidateViews runs only when vm exists, whereas the arrayName
                // case of OnPropertyValueChanged calls it regardless of vm.
                if (ArrayName != value)
                {
                    GetProperty("arrayName").SetValue(value);

                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("ArrayName");
                        InvalidateViews();
                    }
                }
            }
        }

        public int PowerOnPreset
        {
            get
            {
                return Convert.ToInt32(GetProperty("powerOnPreset").GetValue());
            }

            set
            {
                if (PowerOnPreset != value)
                {
                    GetProperty("powerOnPreset").SetValue(value);
                    // The stored value is one above the index sent: PowerOnPreset 1 sends 0 and 3
                    // sends 2. Unlike StandbyDelay, no flag suppresses this command.
                    Send_SetPowerOnPreset(value - 1);

                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("PowerOnPreset");
                    }
                }
            }
        }

        public BmwConfiguration ActiveConfiguration
        {
            get
            {
                // Slot 0 of BmwConfigurations is the active configuration. The preset slots are
                // the indexes above zero, which receive default configurations in
                // OnPropertyValueChanged.
                return BmwConfigurations[0];
            }
        }

        public int ActivePreset
        {
            get
            {
                return Convert.ToInt32(GetProperty("currentPreset").GetValue());
            }

            set
            {
                if (ActivePreset != value)
                {
                    var prop = GetProperty("currentPreset");
                    // disablePresetLoad is raised only around SetValue. If the currentPreset case
                    // of OnPropertyValueChanged is reached during the write, it records the preset
                    // without calling LoadPreset.
                    disablePresetLoad = true;

                    prop.SetValue(value);

                    disablePresetLoad = false;
                    InvalidateViews();
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("ActivePreset");
                    }
                }
            }
        }


        public bool InverseOrder
        {
            get
            {
                return Convert.ToBoolean(GetProperty("inverseArray").GetValue());
            }

            set
            {
                if (InverseOrder != value)
                {
                    GetProperty("inverseArray").SetValue(value);

                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("InverseOrder");
                    }

                    // Send_SetChannelMute reads InverseOrder when mapping channels, so presets are
                    // marked dirty and resent, this time without the overwrite prompt.
                    SendAllPresetsAfterDelay(true, false);
                }
            }
        }

        public DriverCheckModes DriverCheckMode
        {
            get
            {
                return driverCheckMode;
            }

            set
            {
                // The setter only stores and notifies. Commands for a mode change come from
                // UpdateDriverCheck, which needs the previous mode passed in.
                if (driverCheckMode != value)
                {
                    driverCheckMode = value;
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("DriverCheckMode");
                    }
                }
            }
        }

        public DriverCheckEntity DriverCheckEntityType
        {
            get 
            { 
                return driverCheckEntityType; 
            }

            set 
            { 
                // The entity type and instance are only stored here. UpdateDriverCheck reads them
                // to build the set of channels left unmuted.
                if (driverCheckEntityType != value)
                {
                    driverCheckEntityType = value;
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("DriverCheckEntityType");
                    }
                }
            }
        }

        public int DriverCheckEntityInstance
        {
            get 
            { 
                return driverCheckEntityInstance; 
            }

            set 
            { 
                if (driverCheckEntityInstance != value)
                {
                    driverCheckEntityInstance = value;
                    if (vm != null)
                    {
                        vm.ModelPropertyChanged("DriverCheckEntityInstance");
                    }
                }
            }
        }

        public void ClearDriverCheckMode()
        {
            // Turn off driver check mode, because we are switching over
            // from an internal/external source.
            var prevMode = DriverCheckMode;
            // The previous mode is captured before Off is written, because UpdateDriverCheck
            // decides what to send by comparing the current mode with the one passed in. Calling
            // it with the old value after the write runs the restore path.
            DriverCheckMode = DriverCheckModes.Off;
            this.UpdateDriverCheck(prevMode);

            // Item 0 of the check tree, its module children and their channel children are all
            // unchecked and disabled. Then the three mode flags are announced again.
            if (vm != null && vm.DriverCheckItems != null)
            {
                vm.DriverCheckItems[0].IsChecked = false;
                vm.DriverCheckItems[0].IsEnabled = false;
                foreach (CheckableItem moduleItem in vm.DriverCheckItems[0].Children)
                {
                    moduleItem.IsChecked = false;
                    moduleItem.IsEnabled = false;
                    foreach (CheckableItem channelItem in moduleItem.Children)
                    {
                        channelItem.IsChecked = false;
                        channelItem.IsEnabled = false;
                    }
                }

                vm.NotifyPropertyChanged("IsDriverCheckOff");
                vm.NotifyPropertyChanged("IsDriverCheckInternal");
                vm.NotifyPropertyChanged("IsDriverCheckExternal");
            }
        }

        /// <summary>
        /// Apply changes to driver check mode
        /// </summary>
        public void UpdateDriverCheck(DriverCheckModes prevMode)
        {
            // Leaving Internal stops the sinewave before anything else is changed. Switching to
            // Off restores beam, delay, EQ and mute state, while switching away from Off sets a
            // neutral test state. While any check is active, only the selected channels stay
            // unmuted. Entering Internal starts the sinewave last, after the mutes are in place.
            // Repeating the same non-Off mode only resends the mutes.
            if (DriverCheckMode != DriverCheckModes.Internal && prevMode == DriverCheckModes.Internal)
            {
                Send_SinewaveCommand(false);
            }

            // On the restore path, beam-2 mutes and the beam configuration are resent from
            // ActiveConfiguration. The beam 1 array EQ bypass and gain values are resent, and then
            // every channel is unmuted with one batch per module.
            if (DriverCheckMode == DriverCheckModes.Off && prevMode != DriverCheckModes.Off)
            {
                // turn on all the beam 2 mutes
                ActiveConfiguration.SendBeam2MuteActive();

                // Turn on all delays
                SendBeamConfiguration();

                // Turn off eq's
                ActiveConfiguration.SendIndividualArrayEqValue(1, ArrayEqK.bypass);
                ActiveConfiguration.SendIndividualArrayEqValue(1, ArrayEqK.gain);
  
                // turn off mute on all module's channels
                for (int module = 0; module < ModuleCount; module++)
                {
                    // Start Batch mode
                    StartBatchMessage();
 
                    // For each channel, unmute
                    for (int channelIndex = 1; channelIndex <= ChannelsPerModule; channelIndex++)
                    {
                        // Channel numbers are 1-based and continue across modules. With
                        // ChannelsPerModule of 4, module 0 covers 1 to 4 and module 1 covers 5 to
                        // 8. Send_SetChannelMute then applies its own mirroring.
                        Send_SetChannelMute((channelIndex) + (module * ChannelsPerModule), false);
                    }

                    // End Batch mode
                    EndBatchMessage();
                }
            }
            else if (DriverCheckMode != DriverCheckModes.Off && prevMode == DriverCheckModes.Off)
            {
                // mute all the beam 2 channels
                StartBatchMessage();
                // Beam-2 mutes use three DSP indexes per module, independent of ChannelsPerModule,
                // so two modules mute DSPs 1 to 6 in a single batch.
                for (int dspIndex = 1; dspIndex <= (ModuleCount * 3); dspIndex++)
                {
                    Send_SetBeam2Mute(dspIndex, true);
                }

                EndBatchMessage();
                
                // Turn off arrayEq gain and bypass eq
                for (int module = 0; module < ModuleCount; module++)
                {
                    // Start Batch mode
                    StartBatchMessage();

                    // Array EQ also counts three entries per module, so module 1 covers 4 to 6.
                    // Each entry gets bypass on and gain 0 on beam 1, batched per module.
                    for (int i = 1; i <= 3; i++)
                    {
                        int channelInd = (module * 3) + i;
                        Send_SetArrayEqBypass(1, channelInd, true);
                        Send_SetArrayEqGain(1, channelInd, 0);
                    }

                    // End Batch mode
                    EndBatchMessage();
                }

                // Zero all delays
                for (int module = 0; module < ModuleCount; module++)
                {
                    // Start Batch mode
                    StartBatchMessage();
                    // Delays are set to 0 and, in the next loop, channel gains to 1.0 on beam 1
                    // for every channel, each loop batched per module. Both go through setters
                    // that remap channels with AdjustChannelForInverse.
                    for (int channelIndex = 1; channelIndex <= ChannelsPerModule; channelIndex++)
                    {
                        int channel = channelIndex + (module * ChannelsPerModule);
                        Send_SetChannelDelay(1, channel, 0);
                    }

                    // End Batch mode
                    EndBatchMessage();
                }

                // Set all Channel Gain to unity
                for (int module = 0; module < ModuleCount; module++)
                {
                    // Start Batch mode
                    StartBatchMessage();
                
                    for (int channelIndex = 1; channelIndex <= ChannelsPerModule; channelIndex++)
                    {
                        int channel = channelIndex + (module * ChannelsPerModule);
                        Send_SetChannelGain(1, channel, 1.0f);
                    }
                    
                    // End Batch mode
                    EndBatchMessage();

                }
            }

            if (DriverCheckMode != DriverCheckModes.Off)
            {
                // Determine Channels to turn mute off on.
                List<int> channelsToUnmute = new List<int>();
                // An instance of 0 leaves the list empty, so every channel ends up muted. Array
                // selects all channels. Module n selects (n-1)*ChannelsPerModule+1 to
                // n*ChannelsPerModule, so module 2 with 4 per module gives 5 to 8. Driver selects
                // the single channel equal to the instance.
                if (DriverCheckEntityInstance != 0)
                {
                    switch (DriverCheckEntityType)
                    {
                        case DriverCheckEntity.Array:
                            {
                                for (int arrayInd = 1; arrayInd <= (ModuleCount * ChannelsPerModule); arrayInd++)
                                {
                                    channelsToUnmute.Add(arrayInd);
                                }
                                break;
                            }
                        case DriverCheckEntity.Module:
                            {
                                for (int moduleInd = ((DriverCheckEntityInstance - 1) * ChannelsPerModule) + 1; moduleInd <= (DriverCheckEntityInstance * ChannelsPerModule); moduleInd++)
                                {
                                    channelsToUnmute.Add(moduleInd);
                                }
                                break;
                            }
                        case DriverCheckEntity.Driver:
                            {
                                channelsToUnmute.Add(DriverCheckEntityInstance);
                                break;
                            }
                    }
                }

                // Every channel receives an explicit state, muted unless it is in
                // channelsToUnmute, with one batch per module.
                for (int module = 0; module < ModuleCount; module++)
                {
                    // Start Batch mode
                    StartBatchMessage();

                    for (int i = 1; i <= ChannelsPerModule; i++)
                    {
                        int channel = i + (module * ChannelsPerModule);

                        Send_SetChannelMute(channel, !channelsToUnmute.Contains(channel));
                    }

                    // End Batch mode
                    EndBatchMessage();
                }
            }

            if (DriverCheckMode == DriverCheckModes.Internal && prevMode != DriverCheckModes.Internal)
            {
                Send_SinewaveCommand(true);
            }
        }

        public void StoreActiveConfigAsPreset(byte presetIndex)
        {
        }

        /// <summary>
        /// Retrieve the name of the configuration at the given index
        /// 
        /// This function can't be done from within the Presets class,
        /// as they don't have easy access to the configurations list.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetPresetName(int index)
        {
            // The index goes straight into BmwConfigurations, so index 0 returns the name of
            // ActiveConfiguration.
            return BmwConfigurations[index].Name;
        }

        /// <summary>
        /// Opens endpoint window when this node is opened
        /// </summary>
        public override void Open()
        {
            // After the base open, vm receives the parameterless NotifyPropertyChanged when it has
            // been created.
            base.Open();

            if (vm != null)
            {
                // Update properties to current values
                vm.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Creates the ViewModel for this node
        /// </summary>
        public void CreateBmwViewModel()
        {
            // vm is created only once. Later calls keep the existing instance, so CreateNodeWindow
            // reuses it.
            if (vm == null)
            {
                vm = new BmwViewModel(this);
            }
        }

        protected override Norvivex.Creator.Nodes.Shared.NodeWindow CreateNodeWindow()
        {
            // An existing NodeGui is returned, so opening again does not build a second window.
            if (NodeGui != null)
            {
                return NodeGui;
            }

            // Create view model
            CreateBmwViewModel();

            // Create window to display in designer
            var win = new BmwWindow(vm);
            // The window takes its subtitle from the node label and its title from TitleString,
            // and closing it closes the node.
            win.Subtitle = Label.Text;
            win.Title = TitleString;
            win.Closed += EndpointWindow_Closed;

            // Ensures windows stay infront of parent
            WindowInteropHelper helper = new WindowInteropHelper(win);
            // Setting Owner to the IDEForm handle ties this WPF window to the Windows Forms main
            // window so it stays in front of it. EnableModelessKeyboardInterop lets keyboard input
            // reach the modeless WPF window.
            helper.Owner = IDEForm.Instance.Handle;
            ElementHost.EnableModelessKeyboardInterop(win);

            return win;
        }

        /// <summary>
        /// Called when user closes endpoint window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EndpointWindow_Closed(object sender, EventArgs e)
        {
            // Closing the endpoint window calls Close on the node itself.
            Close();
        }

        #region Audio Level
        public bool IsLimitingActive
        { 
            get
            {
                return isLimitingActive;
            }

            private set
            {
                // These setters are private, so only this class changes the limiting, clipping and
                // level values, as the disconnect path does when it resets them.
                isLimitingActive = value;
                if (vm != null)
                {
                    vm.ModelPropertyChanged("IsLimitingActive");
                }
            }
        }

        public bool IsClippingActive
        { 
            get
            {
                return isClippingActive;
            }

            private set
            {
                isClippingActive = value;
                if (vm != null)
                {
                    vm.ModelPropertyChanged("IsClippingActive");
                }
            }
        }

        public double AudioLevel
        { 
            get
            {
                return audioLevel;
            }

            private set
            {
                audioLevel = value;
                if (vm != null)
                {
                    vm.ModelPropertyChanged("AudioLevel");
                }
            }
        }

        private void InitializeAudioLevelTimer()
        {
            // This only configures the timer: a 200 ms interval that repeats because AutoReset is
            // true. The disconnect path stops it, and starting it is left to other callers.
            AudioLevelTimer.Interval = 200;
            AudioLevelTimer.AutoReset = true;
            AudioLevelTimer.Elapsed += OnAudioLevelTimerElapsed;
        }

        private void OnAudioLevelTimerElapsed(Object source, System.Timers.ElapsedEventArgs e)
        {
            // The elapsed handler does no polling itself. It sets up the thread culture and sets
            // audioStatusPollEvent, leaving the work to whatever waits on that event.
            SetupThreadCulture();
            audioStatusPollEvent.Set();
        }

        #endregion

        #region Send Commands
        public void Send_SetMainDelay(int beam, int index, uint delay)
        {
            // Each Send_ method formats one command template with its arguments and queues it
            // through EnqueueBmwCommand, so callers group commands with StartBatchMessage and
            // EndBatchMessage. Main delay and main gain pass beam and index through without
            // channel remapping.
            string command = String.Format(SetMainDelay, beam, index, delay);
            EnqueueBmwCommand(command);
        }

        public void Send_GetMainDelay(int beam, int index)
        {
            string command = String.Format(GetMainDelay, beam, index);
            EnqueueBmwCommand(command);
        }

        public void Send_SetChannelDelay(int beam, int channel, float delay)
        {
            // Delay and gain channels are remapped with AdjustChannelForInverse, while
            // Send_SetChannelMute does its own mirroring based on InverseOrder.
            int adjustedChannel = AdjustChannelForInverse(channel);
            // String.Format renders the float delay and gain values using the current thread's
            // culture.
            string command = String.Format(SetChannelDelay, beam, adjustedChannel, delay);
            EnqueueBmwCommand(command);
        }

        public void Send_GetChannelDelay(int beam, int channel, int presetInd)
        {
            int adjustedChannel = AdjustChannelForInverse(channel);
            string command = String.Format(GetChannelDelay, beam, adjustedChannel, presetInd);
            EnqueueBmwCommand(command);
        }

        public void Send_SetBackupStrategyMode(BackupStrategyType backupStrategyType)
        {
            string command;
            // Force selects the force-mode command, and every other strategy value selects the
            // signal-presence command. String.Format without arguments only turns doubled braces
            // in the template into single ones.
            if (backupStrategyType == BackupStrategyType.Force)
            {
                command = String.Format(SetForceMode);
            }
            else
            {
                command = String.Format(SetSignalPresenceMode);
            }
            EnqueueBmwCommand(command);
        }

        public void Send_GetBackupStrategyMode()
        {
            string command = String.Format(GetBackupStrategyMode);
            EnqueueBmwCommand(command);
        }

        public void Send_SetSignalPresencePriority()
        {
            string command = String.Format(SetSignalPresencePriority);
            EnqueueBmwCommand(command);
        }

        public void Send_GetSignalPresencePriority()
        {
            string command = String.Format(GetSignalPresencePriority);
            EnqueueBmwCommand(command);
        }

        public void Send_GetActiveInput()
        {
            string command = String.Format(GetActiveInput);
            EnqueueBmwCommand(command);
        }

        public void Send_SetMainGain(int beam, int index, float gain)
        {
            string command = String.Format(SetMainGain, beam, index, gain);
            EnqueueBmwCommand(command);
        }

        public void Send_GetMainGain(int beam, int index)
        {
            string command = String.Format(GetMainGain, beam, index);
            EnqueueBmwCommand(command);
        }

        public void Send_SetChannelGain(int beam, int index, float gain)
        {
            int adjustedChannel = AdjustChannelForInverse(index);
            string command = String.Format(SetChannelGain, beam, adjustedChannel, gain);
            EnqueueBmwCommand(command);
        }

        public void Send_GetChannelGain(int beam, int index, int presetInd)
        {
            int adjustedChannel = AdjustChannelForInverse(index);
            string command = String.Format(GetChannelGain, beam, adjustedChannel, presetInd);
            EnqueueBmwCommand(command);
        }

        public void Send_SetChannelMute(int index, bool turnOn)
        {
            int channel = index;
            // When InverseOrder is false, the channel is mirrored inside its module. With
            // ChannelsPerModule of 4, index 1 gives module 1, last channel 4, and 8+1-1-4 = 4.
            // Index 6 gives module 2, last channel 8, and 16+1-6-4 = 7. When InverseOrder is true,
            // the index is sent unchanged.
            if (!InverseOrder)
            {
                // Mirror the channel within its module
                int module = (index - 1) / ChannelsPerModule + 1;
                int lastChannelOfModule = ChannelsPerModule * module;
                channel = 2 * lastChannelOfModule + 1 - index - ChannelsPerModule;
            }
            // turnOn is sent as 1 or 0.
            string command = String.Format(SetChannelMute, channel, turnOn ? 1 : 0);
            EnqueueBmwCommand(command);
        }

        public void Send_SetBeam2Mute(int index, bool turnOn)
        {
            string command = String.Format(SetBeam2Mute, index, turnOn ? 1 : 0);
            EnqueueBmwCommand(command);
        }

        public void Send_SetPowerOnPreset(int index)
        {
            // The index is sent as given. PowerOnPreset passes its stored value minus one.
            string command = String.Format(SetPowerOnPreset, index);
            EnqueueBmwCommand(command);
        }

        public void Send_GetPowerOnPreset()
        {
            // The get-preset templates are queued as they are, without formatting.
            EnqueueBmwCommand(GetPowerOnPreset);
        }

        public void Send_GetCurrentPreset()
        {
            EnqueueBmwCommand(GetCurrentPreset);
        }

        public void Send_SetStandbyTime(int minutes)
        {
            EnqueueBmwCommand(String.Format(SetStandbyTime, minutes));
        }

        public void Send_SinewaveCommand(bool enable)
        {
            // enable becomes 1 or 0. UpdateDriverCheck sends 0 when leaving Internal and 1 when
            // entering it.
            EnqueueBmwCommand(String.Format(SinewaveCommand, enable ? 1 : 0));
        }

        public void Send_LimiterCommand(int dspIndex, LimiterTestOptions option)
        {
            // The option is sent as its integer enum value, as is the temperature option below.
            EnqueueBmwCommand(String.Format(LimiterCommand, dspIndex, (int)option));
        }

        public void Send_TemperatureCommand(int moduleIndex, TemperatureCommandOptions option)
        {
            EnqueueBmwCommand(String.Format(TemperatureCommand, moduleIndex, (int)option));
        }

        public void RequestTemperatures()
        {
            // Loop indexes 1 to ModuleCount are mapped through GetModuleIndexFromLoopIndex, and
            // all temperature requests share one batch. With ModuleCount 0 the batch is opened and
            // closed empty.
            StartBatchMessage();
            for (int loopIndex = 1; loopIndex <= ModuleCount; loopIndex++)
            {
                int moduleIndex = GetModuleIndexFromLoopIndex(loopIndex);
                Send_TemperatureCommand(moduleIndex, TemperatureCommandOptions.NTCTemp0_DAE2);
            }
            EndBatchMessage();
        }

        public void Send_DriverFaultsCommand(int moduleIndex)
        {
            EnqueueBmwCommand(String.Format(DriverFaultsCommand, moduleIndex));
        }

        public void RequestDriverFaults()
        {
            // Uses the same loop-to-module mapping as RequestTemperatures, but each fault request
            // is queued on its own without StartBatchMessage.
            for (int loopIndex = 1; loopIndex <= ModuleCount; loopIndex++)
            {
                int moduleIndex = GetModuleIndexFromLoopIndex(loopIndex);
                Send_DriverFaultsCommand(moduleIndex);
            }
        }

        public void Send_SetDescriptionStringCommand(int moduleIndex, int presetNumber, string description)
        {
            EnqueueBmwCommand(String.Format(SetDescriptionStringCommand, moduleIndex, presetNumber, description));
        }

        public void SendSetDescriptionStringMessages(int presetNumber, string description)
        {
            // Every module receives the same description under the same preset number, one command
            // per module.
            for (int loopIndex = 1; loopIndex <= ModuleCount; loopIndex++)
            {
                int moduleIndex = GetModuleIndexFromLoopIndex(loopIndex);
                Send_SetDescriptionStringCommand(moduleIndex, presetNumber, description);
            }
        }

        public void Send_GetDescriptionStringCommand(int moduleIndex, int presetNumber)
        {
            EnqueueBmwCommand(String.Format(GetDescriptionStringCommand, moduleIndex, presetNumber));
        }

        public void Send_SetDataStringCommand(int moduleIndex, int presetNumber, string dataString)
        {
            EnqueueBmwCommand(String.Format(SetDataStringCommand, moduleIndex, presetNumber, dataString));
        }

        public void SetDataString(int presetNumber)
        {
            // The configuration read is BmwConfigurations[presetNumber + 1], so presetNumber 0
            // uses slot 1, while the command carries presetNumber itself. Each module's data
            // string is built from loopIndex, and the mapped moduleIndex only addresses the
            // command.
            for (int loopIndex = 1; loopIndex <= ModuleCount; loopIndex++)
            {
                int moduleIndex = GetModuleIndexFromLoopIndex(loopIndex);
                string dataString = GetPresetDataString(BmwConfigurations[presetNumber + 1], loopIndex);
                Send_SetDataStringCommand(moduleIndex, presetNumber, dataString);
            }
        }
        #endregion
    }

}
