/*
 * Sends text commands to a speaker unit over UDP, then parses its replies into this node's state
 * and its active configuration. SendBmwCommand sends a command, retries until a reply arrives, and
 * passes each acknowledged reply line to ProcessResponse. The Parse methods each test one ACK
 * prefix and return true when it matches, even if the rest of the reply is malformed.
 * RequestDescriptionString and GetDataString block for up to five seconds on wait events that
 * ParseGetDescriptionString and ParseGetDataString signal. GDATA payloads are split into a shared
 * section and one or two beam sections, then decoded by three-letter abbreviation into a
 * BmwConfiguration.
 */
using Norvivex.Creator.Net;
using System;
using System.Collections.Generic;
using Norvivex.LegoLib;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.ServiceProcess;
using System.Diagnostics;
using System.Net.NetworkInformation;
using Norvivex.Creator.Net.Firmware;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Globalization;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes
{
    public partial class BMW : SmartNode, IBmwMessageSender, IDebugWriteLine
    {
        /// <summary>
        /// Returns true when at least one reply line is an ACK. A reply that holds only NACK lines
        /// still ends the retries and returns false. With no DanteIpAddress the method returns
        /// false without sending anything.
        /// </summary>
        private bool SendBmwCommand(string message, bool allowDuringFirmwareUpdate = false)
        {
            int check = 0;
            bool retval = false;

            if(this.DanteIpAddress.Length > 0)
            {
                // Sets the number of send attempts. A NACK BUSY reply raises it to 10, so a busy
                // unit gets more tries than a silent one.
                int bailoutCheck = 5;

                // The post-increment gives attempts numbered 1 to bailoutCheck. When every attempt
                // is used, check ends at bailoutCheck + 1. For example, with bailoutCheck 5 the
                // test fails at check 5 and leaves it at 6.
                while(check++ < bailoutCheck)
                {
                    // Checked on every attempt, so a firmware update that starts during the
                    // retries also stops them.
                    if(this.IsFirmwareUpdateActive && !allowDuringFirmwareUpdate)
                    {
                        debugWriteLine("Dropped out of SendBmwCommand because firmware update is active", DebugMessageType.Nonmessage);
                        break;
                    }

                    // The first attempt is logged without a counter. Retries add the attempt
                    // number, such as "(2)", so repeated sends stand out in the debug log.
                    string checkDisplay = check == 1 ? "" : string.Format("        ({0})", check);
                    this.debugWriteLine(string.Format("-->, {0}{1}", message.Trim(), checkDisplay), DebugMessageType.Sent);

                    // The reply wait depends on the command. The same value is reused below as the
                    // pause after a NACK BUSY.
                    int timeout = this.GetCommandReplyDelay(message);
                    string reply = udpComm.SendMessage(this.DanteIpAddress, message, -1, "\r", timeout, 49494);
                    if((reply != null) && (reply.Length > 0))
                    {
                        this.debugWriteLine(string.Format("<--,, {0}", reply.Trim()), DebugMessageType.Received);

                        // A message may carry several '\r'-separated commands. Reply line i is
                        // matched against sent command i, so the unit is expected to answer in the
                        // order the commands were sent.
                        string[] replyMessages = reply.Split('\r');
                        string[] messages = message.Split('\r');
                        bool canWait = false;
                        for(int i = 0; i < replyMessages.Length; i++)
                        {
                            string r = replyMessages[i];

                            // An exact echo is "ACK " followed by the trimmed command. For
                            // example, sending "VERSION\r" expects a line starting with "ACK
                            // VERSION".
                            if((i < messages.Length) && r.StartsWith("ACK " + messages[i].Trim()))
                            {
                                retval = true;
                                ProcessResponse(r);
                            }
                            else if(r.StartsWith("ACK"))
                            {
                                // This is a success case, but the first string should always contain the matching reply. The unit has a defect where for some commands, the sent message is not
                                // copied to the echo message.
                                this.debugWriteLine("Received ACK with incorrect sent message echo: " + r, DebugMessageType.Nonmessage);
                                retval = true;
                                ProcessResponse(r);
                            }
                            else if(r.StartsWith("NACK BUSY"))
                            {
                                // canWait keeps the loop going after this reply, and the sleep
                                // spaces out the next attempt. Lines after a NACK BUSY in the same
                                // reply are still examined.
                                canWait = true;
                                bailoutCheck = 10;
                                Thread.Sleep(timeout);
                            }
                            else if(r.StartsWith("NACK"))
                            {
                                this.TimeOfLastNack = DateTime.Now;
                            }
                        }

                        // Any reply without NACK BUSY ends the retries, whether it was an ACK or a
                        // plain NACK.
                        if(!canWait)
                        {
                            break;
                        }
                    }

                    // Runs only when there was no reply or the unit answered BUSY, because every
                    // other case breaks out first.
                    Thread.Sleep(TextOffset);
                }

                // An exhausted loop leaves check past bailoutCheck, which records the time of the
                // timeout. A firmware-update break on the first attempt leaves check at 1 and
                // records nothing.
                if(check >= bailoutCheck)
                {
                    this.TimeOfLastTimeout = DateTime.Now;
                }
            }

            return retval;
        }

        /// <summary>
        /// Expects "ACK ARRAY n". Returns true for any ARRAY acknowledgement. numberOfModules is
        /// set only when n parses, and otherwise stays 0.
        /// </summary>
        private bool ParseArrayPresence(string response, bool fromFirmwareUpdateDirectCall, out int numberOfModules)
        {
            numberOfModules = 0;
            bool retval = false;
            if(response.StartsWith("ACK ARRAY"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');
                if(tokens.Length == 3)
                {
                    int count = 0;
                    if(Int32.TryParse(tokens[2], out count))
                    {
                        // maxArrayCount holds the largest count seen so far. If it is 3 and the
                        // unit now reports 2, LostSlaveModule becomes true while maxArrayCount
                        // stays 3. A later report of 3 clears the flag.
                        if(count < maxArrayCount)
                        {
                            LostSlaveModule = true;
                        }
                        else
                        {
                            LostSlaveModule = false;
                        }
                        maxArrayCount = Math.Max(maxArrayCount, count);
                        numberOfModules = count;

                        // Added guard. When doing firmware updates, we shouldn't let the UI threads play with the module count. It may randomly change
                        // and mess up some timing.
                        if(!fromFirmwareUpdateDirectCall)
                        {
                            // ModuleCount is assigned on the application dispatcher thread, and
                            // Invoke blocks this thread until the assignment has run.
                            Application.Current.Dispatcher.Invoke(new Func<int>(
                                () => this.ModuleCount = count));
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Accepts both the "ACK VERSION" and "ACK FW VERSION" forms. The form is chosen by token
        /// count, not by prefix.
        /// </summary>
        private bool ParseVersion(string response)
        {
            bool retval = false;

            ApplicationLog.Debug("BMW", "Version info response:" + response);

            if(response.StartsWith("ACK VERSION") || response.StartsWith("ACK FW VERSION"))
            {
                retval = true;

                char[] charsToTrim = { '\0', '\r' };
                // Trimming NUL and carriage return, and dropping empty entries, keeps extra
                // padding from changing the token count that selects the format.
                string[] tokens = response.Trim(charsToTrim).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Three tokens mean a version reply with no module and no value, so all three
                // firmware slots are shown as "-".
                if(tokens.Length == 3)
                {
                    this.firmwareVersion3 = "-";
                    this.firmwareVersion2 = "-";
                    this.FirmwareVersion1 = "-";
                }
                else if(tokens.Length == 4)
                {
                    // Four tokens read as "ACK VERSION module version". Module numbers other than
                    // 1, 2 or 3 change nothing.
                    uint module;
                    if(UInt32.TryParse(tokens[2], out module))
                    {
                        switch(module)
                        {
                            case 1: FirmwareVersion1 = tokens[3]; break;
                            case 2: this.FirmwareVersion2 = tokens[3]; break;
                            case 3: this.FirmwareVersion3 = tokens[3]; break;
                        }
                    }
                }
                else if(tokens.Length == 8)
                {// Array module Firmware version can be passed by array master.
                    // In the eight-token form, the module number is token 3, the firmware version
                    // is token 4 and the DSP version is token 7. An example is "ACK FW VERSION 2 a
                    // b c d", which fills FirmwareVersion2 with "a" and DSPVersion2 with "d".
                    uint module;
                    if(UInt32.TryParse(tokens[3], out module))
                    {
                        switch(module)
                        {
                            case 1:
                                FirmwareVersion1 = tokens[4];
                                DSPVersion1 = tokens[7];
                                break;
                            case 2:
                                FirmwareVersion2 = tokens[4];
                                DSPVersion2 = tokens[7];
                                break;
                            case 3:
                                FirmwareVersion3 = tokens[4];
                                DSPVersion3 = tokens[7];
                                break;
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// The unit reports presets 0 to 9, and this code stores them shifted by one. For example,
        /// "ACK GCP 4" selects BmwConfigurations[5] and ActivePreset 5.
        /// </summary>
        private bool ParseGetCurrentPreset(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK GCP"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                int presetIndex;
                if((tokens.Length == 3) && (Int32.TryParse(tokens[2], out presetIndex)) && (presetIndex >= 0) && (presetIndex < 10))
                {
                    // The active configuration is reloaded only when the reported preset differs
                    // from the last one loaded and presets are not being sent. Repeated polling of
                    // the same preset therefore does not copy its values again.
                    if(!this.IsSendingPresets && ((presetIndex + 1) != this.lastLoadedPreset))
                    {
                        // A preset slot with no name is treated as not stored. ActivePreset then
                        // becomes 0 instead of pointing at an empty configuration.
                        if(!string.IsNullOrEmpty(this.BmwConfigurations[presetIndex + 1].Name))
                        {
                            this.ActiveConfiguration.CopyPresetValues(this.BmwConfigurations[presetIndex + 1]);
                            this.ActivePreset = presetIndex + 1;
                        }
                        else
                        {
                            this.ActivePreset = 0;
                        }

                        if(this.vm != null)
                        {
                            vm.PresetChangedFromExternal = true;
                        }

                        this.lastLoadedPreset = presetIndex + 1;
                    }
                    // Updated for every valid reply, unlike lastLoadedPreset, which changes only
                    // when a reload happens.
                    this.lastReceivedPreset = presetIndex + 1;
                }
            }

            return retval;
        }

        private bool ParseGetPowerOnPreset(string response)
        {
            bool retval = false;

            if (response.StartsWith("ACK GDP"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                int presetIndex;
                // Same range check and +1 shift as GCP. For example, "ACK GDP 0" gives
                // PowerOnPreset 1. Values outside 0 to 9 are acknowledged but ignored.
                if ((tokens.Length == 3) && (Int32.TryParse(tokens[2], out presetIndex)) && (presetIndex >= 0) && (presetIndex < 10))
                {
                    this.PowerOnPreset = presetIndex + 1;                   
                }
               
            }

            return retval;
        }

        private bool ParseBootVersion(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK BVERSION"))
            {
                retval = true;

                char[] charsToTrim = { '\0', '\r' };
                // Unlike ParseVersion, the split keeps empty entries, so a double space changes
                // the token count and the reply is ignored.
                string[] tokens = response.Trim(charsToTrim).Split(' ');

                if(tokens.Length == 4)
                {
                    uint module;
                    if(UInt32.TryParse(tokens[2], out module))
                    {
                        switch(module)
                        {
                            case 1: BootVersion1 = tokens[3]; break;
                            case 2: this.BootVersion2 = tokens[3]; break;
                            case 3: this.BootVersion3 = tokens[3]; break;
                        }
                    }
                }
                else if(tokens.Length == 3)
                {
                    // The three-token form carries no module number, so the version is taken as
                    // module 1's.
                    this.BootVersion1 = tokens[2];
                }
            }

            return retval;
        }

        /// <summary>
        /// Each temperature setter notifies the view model by property name when one is attached.
        /// Before that, only the backing field changes.
        /// </summary>
        public string Temperature1
        {
            get { return this.temperature1; }
            set
            {
                this.temperature1 = value;
                if(this.vm != null)
                {
                    this.vm.ModelPropertyChanged("Temperature1");
                }
            }
        }

        public string Temperature2
        {
            get { return this.temperature2; }
            set
            {
                this.temperature2 = value;
                if(this.vm != null)
                {
                    this.vm.ModelPropertyChanged("Temperature2");
                }
            }
        }

        public string Temperature3
        {
            get { return this.temperature3; }
            set
            {
                this.temperature3 = value;
                if(this.vm != null)
                {
                    this.vm.ModelPropertyChanged("Temperature3");
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see later additions and clears.
        /// </summary>
        public List<int> ModulesWithTemperatureWarnings
        {
            get { return modulesWithTemperatureWarnings; }
        }

        private void AddTemperatureWarningModule(int module)
        {
            // No duplicate check is made, so adding the same module twice lists it twice.
            this.modulesWithTemperatureWarnings.Add(module);
        }

        private void ClearTemperatureWarningModules()
        {
            this.modulesWithTemperatureWarnings.Clear();
        }

        /// <summary>
        /// True while at least one module is listed. It becomes false only after the matching Clear
        /// method runs.
        /// </summary>
        public bool IsTemperatureWarningActive
        {
            get { return this.modulesWithTemperatureWarnings.Count > 0; }
        }
        public List<int> ModulesWithTemperatureErrors
        {
            get { return modulesWithTemperatureErrors; }
        }

        private void AddTemperatureErrorModule(int module)
        {
            this.modulesWithTemperatureErrors.Add(module);
        }

        private void ClearTemperatureErrorModules()
        {
            this.modulesWithTemperatureErrors.Clear();
        }

        public bool IsTemperatureErrorActive
        {
            get { return this.modulesWithTemperatureErrors.Count > 0; }
        }


        public List<int> ChannelsWithDriverErrors
        {
            get { return channelsWithDriverErrors; }
        }

        private void AddDriverErrorChannel(int channel)
        {
            this.channelsWithDriverErrors.Add(channel);
        }

        private void ClearDriverErrorChannels()
        {
            this.channelsWithDriverErrors.Clear();
        }

        private bool ParseTemperature(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK TEMPERATURE"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                if(tokens.Length == 5)
                {
                    // The 4th token is a flag that indicates the temperature scale of the data. Only Celsius values (2) are used.

                    // ACK TEMPERATURE 1 X XX.X  <- the first is the first column of modules, X is the scale flag
                    // ACK TEMPERATURE 2 X XX.X  <- second column data
                    // ACK TEMPERATURE 3 X XX.X  <- third column data

                    if (tokens[3] == "2")
                    {
                        // Column numbers other than 1, 2 or 3 are ignored. A reply with another
                        // scale flag leaves the previous reading in place.
                        switch (tokens[2])
                        {
                            case "1": this.Temperature1 = tokens[4]; break;
                            case "2": this.Temperature2 = tokens[4]; break;
                            case "3": this.Temperature3 = tokens[4]; break;
                        }
                    }
                }
            }

            return retval;
        }

        #region Details about description string

        /// <summary>
        /// Stores the results of the most recent GDESC command.
        /// </summary>
        public string ReceivedDescriptionString
        {
            get { return this.receivedDescriptionString; }
            private set { this.receivedDescriptionString = value; }
        }

        /// <summary>
        /// Request the description string from the speaker.
        /// </summary>
        /// <param name="presetIndex">Number of the preset. 0-base. 0 is the first preset.</param>
        /// <returns>Description string</returns>
        /// <remarks>
        /// If any error occurs while getting the description, return an empty string.
        /// </remarks>
        public string RequestDescriptionString(int moduleIndex, int presetIndex)
        {
            // Clearing first means a timeout returns null. A reply that is parsed but empty or
            // rejected returns "", because the parser sets that before it checks anything else.
            this.ReceivedDescriptionString = null;
            // The events are created before the command is sent, so a reply parsed at once
            // signals the events that the wait below uses.
            this.receivedDescriptionStringEvent = new AutoResetEvent(false);
            this.getDescriptionStringFailedEvent = new AutoResetEvent(false);
            this.descriptionStringEmptyEvent = new AutoResetEvent(false);
            this.Send_GetDescriptionStringCommand(moduleIndex, presetIndex);

            // Wait up to 5 seconds for a response.
            const int timeout = 5000;
            // WaitAny returns the index of the first signaled handle, so the array order gives the
            // switch its meaning: 0 is received, 1 is failed and 2 is empty.
            int eventIndex = WaitHandle.WaitAny(new WaitHandle[] { this.receivedDescriptionStringEvent, this.getDescriptionStringFailedEvent, this.descriptionStringEmptyEvent }, timeout);
            string description;
            switch (eventIndex)
            {
                case 0: description = string.Format("Received module {0} preset {1} description\n{2}", moduleIndex, this.receivedGetDescriptionPreset, this.ReceivedDescriptionString); break;
                case 1: description = string.Format("Failed to get module {0} preset {1} description.\n{2}", moduleIndex, presetIndex, this.receivedGetDescriptionErrorMessage); break;
                case 2: description = string.Format("Module {0} preset {1} description is empty.", moduleIndex, presetIndex); break;
                case WaitHandle.WaitTimeout: description = string.Format("Timeout occurred getting module {0} preset {1} description", moduleIndex, presetIndex); break;
                default: description = "Unexpected wait handle detected: " + eventIndex; break;
            }
            this.debugWriteLine(description, DebugMessageType.Nonmessage);

            // The debug line above only reports the outcome. Callers must check the returned
            // string, which may be null, empty or the description text.
            return this.ReceivedDescriptionString;
        }

        /// <summary>
        /// Expects "ACK GDESC module preset text...". Returns true for any GDESC acknowledgement,
        /// including failed ones, and signals one of the three events that RequestDescriptionString
        /// is waiting on.
        /// </summary>
        private bool ParseGetDescriptionString(string response)
        {
            // Receiving the description and finding an empty string means success.
            bool success = false;

            if(response.StartsWith("ACK GDESC"))
            {
                success = true;
                string description = response.Trim();
                string[] tokens = description.Split(' ');
                this.ReceivedDescriptionString = "";
                this.receivedGetDescriptionPreset = -100;
                // The preset is written straight into the field, so on a parse failure it holds
                // the value TryParse leaves there, not -100.
                if(Int32.TryParse(tokens[3], out this.receivedGetDescriptionPreset))
                {
                    if(tokens.Length > 4)
                    {
                        // The fixed prefix length fits single-character module and preset tokens.
                        // For example, "ACK GDESC 0 3 Lobby left" yields "Lobby left".
                        this.ReceivedDescriptionString = description.Substring("ACK GDESC i p ".Length);
                        // A description starting with eight question marks is treated as unset and
                        // reported as empty.
                        if(this.ReceivedDescriptionString.StartsWith("????????"))
                        {
                            this.ReceivedDescriptionString = "";
                        }

                        if(string.IsNullOrEmpty(this.ReceivedDescriptionString) || this.ReceivedDescriptionString.StartsWith("????????"))
                        {
                            this.descriptionStringEmptyEvent.Set();
                        }
                        else
                        {
                            this.receivedDescriptionStringEvent.Set();
                        }
                    }
                    else if(tokens.Length == 4)
                    {
                        // Exactly four tokens means the unit sent the module and preset with no
                        // text, which counts as an empty description, not a failure.
                        this.descriptionStringEmptyEvent.Set();
                    }
                    else
                    {
                        this.receivedGetDescriptionErrorMessage = string.Format("Not enough tokens in the GDESC response. Expected at least 4 but got {0}", tokens.Length);
                        this.getDescriptionStringFailedEvent.Set();
                    }
                }
                else
                {
                    // A non-numeric preset token is reported through the failure event and its
                    // message, so the waiting caller logs the bad value.
                    this.receivedGetDescriptionErrorMessage = string.Format("Invalid preset index: {0}", tokens[3]);
                    this.getDescriptionStringFailedEvent.Set();
                }
            }

            return success;
        }

        #endregion

        #region Details about data string

        /// <summary>
        /// Converts a string such as "12.3" to a double value using the invariant culture; returns 0 if it cannot be parsed.
        /// </summary>
        /// <param name="s">A string representation of a floating point number.</param>
        /// <returns></returns>
        private static double GetDoubleValue(string s)
        {
            double result;
            // NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
            // separators. With the invariant culture, "12.3" parses to 12.3 under any system
            // locale.
            if(Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0.0;
        }

        /// <summary>
        /// Request the data string from the speaker.
        /// </summary>
        /// <param name="moduleIndex"> Number of the BMW module. 0-base. 0 is the first module.</param>
        /// <param name="presetIndex"> Number of the preset. 0-base. 0 is the first preset.</param>
        /// <returns>Data string</returns>
        /// <remarks>
        /// If any error occurs while getting the request, return null.
        /// </remarks>
        public string GetDataString(int moduleIndex, int presetIndex)
        {
            // The same ordering applies as in RequestDescriptionString. The old result is cleared,
            // and the events are created before the command is sent.
            this.receivedGetDataString = null;
            // Each call creates new events, so a signal left from an earlier request cannot end
            // this wait early.
            this.receivedDataStringEvent = new AutoResetEvent(false);
            this.getDataStringFailedEvent = new AutoResetEvent(false);
            this.dataStringEmptyEvent = new AutoResetEvent(false);
            this.Send_GetDataStringCommand(moduleIndex, presetIndex);

            // Wait up to 5 seconds for a response.
            const int timeout = 5000;
            // The same index mapping applies as in RequestDescriptionString: received, failed,
            // empty, or WaitHandle.WaitTimeout after 5000 ms.
            int eventIndex = WaitHandle.WaitAny(new WaitHandle[] { this.receivedDataStringEvent, this.getDataStringFailedEvent, this.dataStringEmptyEvent }, timeout);
            string data;
            switch (eventIndex)
            {
                case 0: data = string.Format("Received module {0} preset {1} information\n{2}", moduleIndex, this.receivedGetDataPreset, this.receivedGetDataString); break;
                case 1: data = string.Format("Failed to get module {0} preset {1} information.\n{2}", moduleIndex, presetIndex, this.receivedGetDataErrorMessage); break;
                case 2: data = string.Format("Module {0} preset {1} data string is empty.", moduleIndex, presetIndex); break;
                case WaitHandle.WaitTimeout: data = string.Format("Timeout occurred getting module {0} preset {1} information", moduleIndex, presetIndex); break;
                default: data = "Unexpected wait handle detected: " + eventIndex; break;
            }
            this.debugWriteLine(data, DebugMessageType.Nonmessage);

            // The returned string is null after a timeout, a failure or a four-token reply. When
            // the data lacks '|' or ':', it holds the raw text even though the empty event fired.
            return this.receivedGetDataString;
        }

        /// <summary>
        /// Builds a new configuration from one GDATA payload. moduleIndex comes from the
        /// module-number entry in the shared section and stays 0 when none is present.
        /// </summary>
        BmwConfiguration ParsePresetDataIntoConfig(string dataString, out int moduleIndex, out bool parsedOk)
        {
            parsedOk = false;
            BmwConfiguration config = new BmwConfiguration(-99, this);
            moduleIndex = 0;

            if(!string.IsNullOrEmpty(dataString))
            {
                string[] commentsSeparator = new string[] { CommentsSeparator };
                // The split is limited to two parts, so only the first comments separator divides
                // data from comments. Any later separator stays in the comments text.
                string[] commentsParts = dataString.Split(commentsSeparator, 2, StringSplitOptions.None);

                if(commentsParts.Length > 1)
                    config.Comments = commentsParts[1];
                else
                    config.Comments = "";

                string[] beamSeparator = { "|" };
                // Section 0 holds settings shared by all beams, section 1 holds beam 1 and section
                // 2 holds beam 2. Sections after the third are ignored.
                string[] beamParts = commentsParts[0].Split(beamSeparator, StringSplitOptions.None);

                parsedOk = true;
                // With fewer than two sections, nothing is parsed and BeamCount keeps its default,
                // yet parsedOk stays true.
                if(beamParts.Length >= 2)
                {
                    if(!this.ParseInfoStrings(beamParts[0], 0, config, ref moduleIndex))
                        parsedOk = false;
                    if(!this.ParseInfoStrings(beamParts[1], 1, config, ref moduleIndex))
                        parsedOk = false;
                    // BeamCount counts the beam sections after the shared one. For example,
                    // "shared|beam1|beam2" gives 2, and "shared|beam1" gives 1.
                    if(beamParts.Length > 2)
                    {
                        config.BeamCount = 2;
                        if(!this.ParseInfoStrings(beamParts[2], 2, config, ref moduleIndex))
                            parsedOk = false;
                    }
                    else
                    {
                        config.BeamCount = 1;
                    }
                }

                if(parsedOk == false)
                    this.debugWriteLine(string.Format("Error parsing GDATA data: {0}", dataString), DebugMessageType.Nonmessage);
            }

            return config;
        }
        /// <summary>
        /// Returns false for null input or when any entry in the section fails. The remaining
        /// entries are still applied, so a partly bad section still fills every field it can.
        /// </summary>
        private bool ParseInfoStrings(string info, int beam, BmwConfiguration receivedGetDataStringInfo, ref int moduleIndex)
        {
            bool retval = false;

            if(info != null)
            {
                // ':' separates entries, which is why values carry no colon. The stored time uses
                // '^' in its place and is restored in ParseNonbeamValue.
                string[] abbreviationValues = info.Split(':');

                // String.Split always returns at least one element, so any non-null section
                // reaches this point.
                if(abbreviationValues.Length > 0)
                {
                    retval = true;

                    foreach(string abbreviationValue in abbreviationValues)
                    {
                        // Each entry is a three-character abbreviation followed by its value. For
                        // example, "ABC12" splits into "ABC" and "12". Entries shorter than three
                        // characters, such as the empty piece between "::", are skipped.
                        if(abbreviationValue.Length >= 3)
                        {
                            string abbreviation = abbreviationValue.Substring(0, 3);
                            string value = abbreviationValue.Substring(3);

                            switch(beam)
                            {
                                // Contains all configuration data that is common to all beams.
                                case 0:
                                    if(!this.ParseNonbeamValue(abbreviation, value, receivedGetDataStringInfo, ref moduleIndex))
                                    {
                                        retval = false;
                                    }
                                    break;

                                // Contains configuration data for the first beam.
                                case 1:
                                    if(!this.ParseBeam1Value(abbreviation, value, receivedGetDataStringInfo))
                                    {
                                        retval = false;
                                    }
                                    break;

                                // Contains configuration data for the second beam.
                                case 2:
                                    if(!this.ParseBeam2Value(abbreviation, value, receivedGetDataStringInfo))
                                    {
                                        retval = false;
                                    }
                                    break;

                                default:
                                    // Nothing to do
                                    break;
                            }
                        }
                    }
                }
            }

            return retval;
        }

        private bool ParseNonbeamValue(string abbreviation, string sValue, BmwConfiguration receivedGetDataStringInfo, ref int moduleIndex)
        {
            bool retval = true;

            switch(abbreviation)
            {
                case BMW.DS_StoredDateTime:
                    // The specification of F9 <Stored> Date and Time says it will be a time like "12:03" to indicate it will be 12:03 am in the format "HH:MM" and a date like "9/29/2006" in the format "MM/DD/YYYY"
                    // but in the example we have the value is "MM/DD/YYYY^HH:MM" even so, we are allowing any DateTime format that can be parsed by the DateTime class.
                    DateTime storedDateTime;
                    // Converting '^' back to ':' turns a value like "09/29/2006^12:03" into a
                    // string DateTime.TryParse accepts. The parse uses the current culture.
                    if(DateTime.TryParse(sValue.Replace('^', ':'), out storedDateTime))
                    {
                        receivedGetDataStringInfo.StoredDateTime = storedDateTime;
                    }
                    else
                    {
                        receivedGetDataStringInfo.StoredDateTime = null; // Force default for missing or unparsable value.
                    }
                    break;

                case BMW.DS_InputSelection:
                    int test1;
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.InputSelection = (InputType)test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_BackupStrategy:
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.BackupStrategy = (BackupStrategyType)test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_InputSelectionSPPriorty1:
                    if(Int32.TryParse(sValue, out test1))
                    {
                        // Priorities are stored only if the backup strategy is already
                        // SignalPresence. That requires the strategy entry to come earlier in the
                        // string, or to already be set on the configuration. Otherwise the value
                        // is dropped, and the entry still counts as parsed.
                        if(receivedGetDataStringInfo.BackupStrategy == BackupStrategyType.SignalPresence)
                        {
                            receivedGetDataStringInfo.InputSelectionSPPriorty1 = (InputType)test1;
                        }
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_InputSelectionSPPriorty2:
                    if(Int32.TryParse(sValue, out test1))
                    {
                        if(receivedGetDataStringInfo.BackupStrategy == BackupStrategyType.SignalPresence)
                        {
                            receivedGetDataStringInfo.InputSelectionSPPriorty2 = (InputType)test1;
                        }
                    }
                    else
                    {
                        retval = false;
                    }
                    break;


                case BMW.DS_DanteInputGain:
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.DanteInputGain = (InputGainOption)test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_AnalogInputGain:
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.AnalogInputGain = (InputGainOption)test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_SpeakerEQ:
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.SpeakerEQ = (SpeakerEqType)test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_ArrayControls:
                    // Only the exact value "T" sets inverse order. Every other value, including
                    // "t" or empty, clears it.
                    receivedGetDataStringInfo.InverseOrder = (sValue == "T");
                    break;

                case BMW.DS_ModuleNumber:
                    // Writes straight into the caller's moduleIndex. On failure TryParse leaves it
                    // at 0 and the section is marked as failed.
                    if(!Int32.TryParse(sValue, out moduleIndex))
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_ModuleCount:
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.ModuleCount = test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_ArrayPitch:
                    // The pitch is kept as raw text with no numeric parsing, so any value is
                    // accepted.
                    receivedGetDataStringInfo.ArrayPitch = sValue;
                    break;

                // An unknown abbreviation fails the section, but it is logged and skipped, so
                // later entries are still applied.
                default:
                    this.debugWriteLine(string.Format("Unrecognized data string abbreviation: {0} = {1}", abbreviation, sValue), DebugMessageType.Nonmessage);
                    retval = false;
                    break;
            }

            return retval;
        }

        /// <summary>
        /// Float fields go through GetDoubleValue, which cannot fail, so a bad number becomes 0 and
        /// still returns true. Only the integer fields can mark the section as failed.
        /// </summary>
        private bool ParseBeam1Value(string abbreviation, string sValue, BmwConfiguration receivedGetDataStringInfo)
        {
            bool retval = true;

            switch(abbreviation)
            {
                case BMW.DS_Beam1MainGain:
                    receivedGetDataStringInfo.Beam1MainGain = (float)GetDoubleValue(sValue);
                    break;
                case BMW.DS_Beam1MainDelay:
                    uint test2;
                    // Delay is an unsigned step count, so a negative or fractional value fails the
                    // entry and leaves the old delay in place.
                    if(UInt32.TryParse(sValue, out test2))
                    {
                        receivedGetDataStringInfo.Beam1MainDelaySteps = test2;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam1ArrayEqBypass:           // int
                    int test1;
                    if(Int32.TryParse(sValue, out test1))
                    {
                        // Any positive integer means bypass is on. Zero or a negative value means
                        // it is off.
                        receivedGetDataStringInfo.Beam1ArrayEqBypass = (test1 > 0);
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam1ArrayEqFrequency:        // int
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.Beam1ArrayEqFrequency = test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam1ArrayEqGain:             // float
                    receivedGetDataStringInfo.Beam1ArrayEqGain = (float)GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam1ArrayEqQ:                // float
                    receivedGetDataStringInfo.Beam1ArrayEqQ = (float)GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam1Algorithm:
                    receivedGetDataStringInfo.Beam1Algorithm = sValue;
                    break;

                case BMW.DS_Beam1SteerAngle:
                    receivedGetDataStringInfo.Beam1SteerAngle = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam1SpreadAngle:
                    receivedGetDataStringInfo.Beam1SpreadAngle = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam1GainShade:                // int
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.Beam1GainShade = (test1 > 0);
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam1TopThrowDistance:             
                    receivedGetDataStringInfo.Beam1TopThrowDistance = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam1TopThrowPitch:            
                    receivedGetDataStringInfo.Beam1TopThrowPitch = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam1BottomThrowDistance:            
                    receivedGetDataStringInfo.Beam1BottomThrowDistance = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam1BottomThrowPitch:          
                    receivedGetDataStringInfo.Beam1BottomThrowPitch = GetDoubleValue(sValue);
                    break;


                default:
                    this.debugWriteLine(string.Format("Unrecognized data string abbreviation: {0} = {1}", abbreviation, sValue), DebugMessageType.Nonmessage);
                    retval = false;
                    break;
            }

            return retval;
        }

        /// <summary>
        /// Mirrors ParseBeam1Value field for field for the second beam. It follows the same rules:
        /// float fields never fail, and the delay and flag fields fail on non-integers.
        /// </summary>
        private bool ParseBeam2Value(string abbreviation, string sValue, BmwConfiguration receivedGetDataStringInfo)
        {
            bool retval = true;

            switch(abbreviation)
            {

                case BMW.DS_Beam2MainGain:          // float
                    receivedGetDataStringInfo.Beam2MainGain = (float)GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2MainDelay:
                    uint test2;
                    if(UInt32.TryParse(sValue, out test2))
                    {
                        receivedGetDataStringInfo.Beam2MainDelaySteps = test2;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam2ArrayEqBypass:        // int
                    int test1;
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.Beam2ArrayEqBypass = (test1 > 0);
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam2ArrayEqFrequency:     // int
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.Beam2ArrayEqFrequency = test1;
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam2ArrayEqGain:          // float
                    receivedGetDataStringInfo.Beam2ArrayEqGain = (float)GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2ArrayEqQ:             // float
                    receivedGetDataStringInfo.Beam2ArrayEqQ = (float)GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2Algorithm:
                    receivedGetDataStringInfo.Beam2Algorithm = sValue;
                    break;

                case BMW.DS_Beam2SteerAngle:
                    receivedGetDataStringInfo.Beam2SteerAngle = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2SpreadAngle:
                    receivedGetDataStringInfo.Beam2SpreadAngle = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2GainShade:         // int
                    if(Int32.TryParse(sValue, out test1))
                    {
                        receivedGetDataStringInfo.Beam2GainShade = (test1 > 0);
                    }
                    else
                    {
                        retval = false;
                    }
                    break;

                case BMW.DS_Beam2TopThrowDistance:
                    receivedGetDataStringInfo.Beam2TopThrowDistance = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2TopThrowPitch:    
                    receivedGetDataStringInfo.Beam2TopThrowPitch = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2BottomThrowDistance:
                    receivedGetDataStringInfo.Beam2BottomThrowDistance = GetDoubleValue(sValue);
                    break;

                case BMW.DS_Beam2BottomThrowPitch:  
                    receivedGetDataStringInfo.Beam2BottomThrowPitch = GetDoubleValue(sValue);
                    break;

                default:
                    this.debugWriteLine(string.Format("Unrecognized data string abbreviation: {0} = {1}", abbreviation, sValue), DebugMessageType.Nonmessage);
                    retval = false;
                    break;
            }

            return retval;
        }

        #endregion

        #region Parsers for various actions
        /// <summary>
        /// Expects "ACK GDATA module preset data". Returns true for any GDATA acknowledgement and
        /// signals the received, empty or failed event that GetDataString is waiting on.
        /// </summary>
        private bool ParseGetDataString(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK GDATA"))
            {
                retval = true;

                // These resets mean a reply that fails, or comes back empty, leaves no preset or
                // data from an earlier request behind.
                this.receivedGetDataPreset = -100;
                this.receivedGetDataString = null;

                string dataString = response.Trim();
                string[] tokens = dataString.Split(' ');

                try
                {

                    // The exception only carries a message to the catch below, which turns it into
                    // the failure event. It never leaves this method.
                    if(tokens.Length < 4)
                    {
                        throw new ReceivedGetDataException(string.Format("Not enough tokens in the GDATA response. Expected 5 but got {0}", tokens.Length));
                    }
                    else if(tokens.Length == 4)
                    {
                        dataStringEmptyEvent.Set();
                    }
                    else if(Int32.TryParse(tokens[3], out this.receivedGetDataPreset) && (receivedGetDataPreset >= 0 && receivedGetDataPreset <= 9))
                    {
                        // The same fixed-length cut as GDESC, sized for single-character module
                        // and preset tokens. For example, "ACK GDATA 0 2 X|Y" gives "X|Y".
                        this.receivedGetDataString = dataString.Substring("ACK GDATA i p ".Length);
                        if(!string.IsNullOrEmpty(this.receivedGetDataString))
                        {
                            // Data without both a section separator and an entry separator cannot
                            // hold any settings, so it is reported as empty.
                            if(this.receivedGetDataString.Contains("|") &&
                               this.receivedGetDataString.Contains(":"))
                            {
                                int moduleIndex;
                                bool parsedOk;
                                BmwConfiguration receivedConfig = ParsePresetDataIntoConfig(this.receivedGetDataString, out moduleIndex, out parsedOk);
                                // While presets are being gathered, the parsed configuration is
                                // discarded here and the active configuration is left alone. The
                                // raw string stays available through GetDataString.
                                if(!this.gatheringPresetsData)
                                    this.ActiveConfiguration.CopyPresetValues(receivedConfig);

                                receivedDataStringEvent.Set();
                            }
                            else
                            {
                                dataStringEmptyEvent.Set();
                            }
                        }
                        else
                        {
                            dataStringEmptyEvent.Set();
                        }
                    }
                    else
                    {
                        throw new ReceivedGetDataException(string.Format("Invalid preset index: {0}", tokens[3]));
                    }
                }
                catch(ReceivedGetDataException ex)
                {
                    // The message reaches the caller through GetDataString's failure branch. GDATA
                    // replies that arrive with no request pending signal events that nothing waits
                    // on.
                    this.receivedGetDataErrorMessage = ex.Message;
                    getDataStringFailedEvent.Set();
                }
            }

            return retval;
        }
        private bool ParseQueryInputMode(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK QINMODE"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                if(tokens.Length == 3)
                {
                    // Any value other than "DANTE" is taken as analog input.
                    if(tokens[2] == "DANTE")
                    {
                        this.ActiveConfiguration.InputSelection = InputType.Dante;
                    }
                    else
                    {
                        this.ActiveConfiguration.InputSelection = InputType.Analog;
                    }
                }
            }

            return retval;
        }

        private bool ParseGetBackupStrategyMode(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK GBKSTG"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                if(tokens.Length == 3)
                {
                    // Only "FORCE" and "SP" are recognized. Any other value leaves the backup
                    // strategy unchanged.
                    if(tokens[2] == "FORCE")
                    {
                        this.ActiveConfiguration.BackupStrategy = BackupStrategyType.Force;
                    }
                    else if(tokens[2] == "SP")
                    {
                        this.ActiveConfiguration.BackupStrategy = BackupStrategyType.SignalPresence;
                    }
                }
            }

            return retval;
        }

        private bool ParseGetSPPriorty(string response)
        {
            bool retval = false;

            // Only the prefix is checked. The reply is acknowledged but no priority state is
            // updated.
            if(response.StartsWith("ACK GPRI"))
            {
                retval = true;
                int numTokens = response.Trim().Split(' ').Length;
            }
            return retval;
        }

        /// <summary>
        /// We have a response from the query "what source is active"
        /// </summary>
        /// <param name="response">acknowledge line from query</param>
        /// <returns></returns>
        private bool ParseGetActiveInput(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK GINPUT"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                if(tokens.Length == 3)
                {
                    if(tokens[2] == "DANTE")
                    {
                        this.ActiveConfiguration.ActiveInputSelection = InputType.Dante;
                    }
                    else
                    {
                        this.ActiveConfiguration.ActiveInputSelection = InputType.Analog;
                    }
                }
                // The view model is refreshed for every GINPUT acknowledgement, even when the
                // token count did not allow the input to be updated.
                if(this.vm != null)
                {
                    vm.UpdatePriortyLabelActive();
                }
            }
            return retval;
        }

        private bool ParseGetStandbyStatus(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK GETSBST"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                if(tokens.Length == 3)
                {
                    // disableSendStandby is raised only while Standby takes the value from this
                    // reply and is lowered right after, so anything that checks it sees it set
                    // only during that assignment.
                    disableSendStandby = true;
                    // Only "1" means standby. Any other value, such as "0" or "2", means not in
                    // standby.
                    Standby = (tokens[2] == "1") ? true : false;
                    disableSendStandby = false;
                }
            }
            return retval;
        }
        private bool ParseGetStandbyTime(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK GETSBTIME"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                if(tokens.Length == 3)
                {
                    // The TryParse result is not checked, so a non-numeric value sets StandbyDelay
                    // to 0.
                    Int32.TryParse(tokens[2], out var test);
                    StandbyDelay = test;
                }
            }
            return retval;
        }
        private bool ParseQueryResponse(string response)
        {
            bool retval = false;

            if(response.StartsWith("ACK QUERY"))
            {
                retval = true;

                string[] tokens = response.Trim().Split(' ');

                // The eight-token form carries four key=value pairs in tokens 3 to 6. Only their
                // values are used, in order.
                if(tokens.Length == 8)
                {
                    string flags = "";
                    // Each pair adds "O" for ON and "F" for anything else. Pairs without exactly
                    // one '=' add nothing, so the flag string comes out shorter and matches no
                    // case below. For example, "A=ON B=OFF C=OFF D=OFF" gives "OFFF".
                    for(int i = 0; i < 4; i++)
                    {
                        string[] keyValue = tokens[i + 3].Split('=');
                        if(keyValue.Length == 2)
                        {
                            flags += ((keyValue[1] == "ON") ? "O" : "F");
                        }
                    }

                    // The gain is written to the Dante or analog slot according to the current
                    // InputSelection, so QINMODE should be parsed before QUERY. Flag patterns
                    // other than the three listed leave the gain unchanged.
                    if(this.ActiveConfiguration.InputSelection == InputType.Dante)
                    {
                        switch(flags)
                        {
                            case "FFFF":
                                this.ActiveConfiguration.DanteInputGain = InputGainOption.Zero_dB;
                                break;

                            case "OFFF":
                                this.ActiveConfiguration.DanteInputGain = InputGainOption.Plus14dB;
                                break;

                            case "FOFF":
                                this.ActiveConfiguration.DanteInputGain = InputGainOption.Plus24dB;
                                break;
                        }
                    }
                    else
                    {
                        switch(flags)
                        {
                            case "FFFF":
                                this.ActiveConfiguration.AnalogInputGain = InputGainOption.Zero_dB;
                                break;

                            case "OFFF":
                                this.ActiveConfiguration.AnalogInputGain = InputGainOption.Plus14dB;
                                break;

                            case "FOFF":
                                this.ActiveConfiguration.AnalogInputGain = InputGainOption.Plus24dB;
                                break;
                        }
                    }
                }
            }

            return retval;
        }
        #endregion
    }
}
