/*
 * Runs firmware updates for the array device, loads beam settings from configuration files, and
 * parses two kinds of status replies. An update starts in UpdateFirmware or DoThreadedUpdateBody,
 * which disable the node's windows, stop polling and start a TftpFirmwareUpdater. Its
 * UpdateFinished event leads to DoFirmwareUpdateCleanup, which blocks while a UDP listener and
 * periodic version requests wait for a COMPLETE or FAIL message, then re-reads module count and
 * versions to decide the outcome. These steps share state through fields such as the failure code,
 * the updater, the UDP client and two pairs of AutoResetEvents, which must exist before the code
 * that signals them runs. Beam configuration lines of the form key,value are converted
 * (microseconds to sample steps, dB to linear gain), stored in ActiveConfiguration and sent to the
 * device.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Net.UDP;
using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public partial class BMW : SmartNode, IBmwMessageSender, Net.Firmware.IDebugWriteLine
    {
        /// <summary>
        /// Returns true for any reply that starts with SPEQMODE, even when its value is not
        /// recognised. Only a second token of exactly 0 or 1 changes ActiveConfiguration.SpeakerEQ,
        /// so "SPEQMODE 1" selects Music and "SPEQMODE 2" is accepted but changes nothing.
        /// </summary>
        private bool ParseEQType(string response)
        {

            bool response_valid = false;
            if (response.StartsWith("SPEQMODE"))
            {
                response_valid = true;

                // Splitting on single spaces after Trim means a reply with two spaces between the
                // words yields an empty middle token, fails the length test and changes nothing.
                string[] strings = response.Trim().Split(new char[] { ' ' });
                if (strings.Length == 2)
                {
                    if (strings[1] == "0")
                    {
                        ActiveConfiguration.SpeakerEQ = SpeakerEqType.Voice;
                    }
                    else if (strings[1] == "1")
                    {
                        ActiveConfiguration.SpeakerEQ = SpeakerEqType.Music;
                    }
                }
            }

            return response_valid;
        }


        /// <summary>
        /// As in ParseEQType, the reply counts as valid as soon as it starts with SDP; the stored
        /// preset changes only for a numeric value from 0 to 9.
        /// </summary>
        private bool ParsePowerOnPreset(string response)
        {

            bool response_valid = false;
            if (response.StartsWith("SDP"))
            {
                response_valid = true;

                string[] strings = response.Trim().Split(new char[] { ' ' });
                int PowerOnPresetNumber;
                if (strings.Length == 2)
                {
                    if (Int32.TryParse(strings[1], out PowerOnPresetNumber))
                    {
                        if ((PowerOnPresetNumber >= 0) && (PowerOnPresetNumber < 10))
                        {
                            // The device counts presets from 0 while PowerOnPreset counts from 1,
                            // so "SDP 3" stores 4 and "SDP 10" is ignored.
                            PowerOnPreset = (PowerOnPresetNumber + 1);
                        }
                    }   
                }
            }

            return response_valid;
        }
        /// <summary>
        /// Handler for the updater's UpdateFinished event, subscribed in SpawnFirmwareUpdater just
        /// before the transfer starts.
        /// </summary>
        public void FirmwareUpdateFinished(object sender, Net.Firmware.TftpFirmwareUpdater.UpdateFinishedEventArgs args)
        {
            // The handler detaches itself on its first call, so each subscription made in
            // SpawnFirmwareUpdater serves one finish only, even though the cleanup below can block
            // for minutes.
            firmwareUpdater.UpdateFinished -= FirmwareUpdateFinished;

            bool updateFailed = false;

            if (args.Succeeded)
            {
                StringBuilder sb = new StringBuilder("MSA12X firmware update image transfer succeeded.");
                debugWriteLine(sb.ToString(), Net.Firmware.DebugMessageType.Nonmessage);

                // in the updater dlg and main window, we report that upload succeeded when we received the SUCCESS from the updater.
                // we then wait for the ACK message from the DSP, which indicates that it has completed its reboot, and we do cleanup
            }
            else
            {
                debugWriteLine("MSA12X firmware update has failed.", Net.Firmware.DebugMessageType.Nonmessage);
                updateFailed = true;
            }

            // A successful transfer passes true, which makes DoFirmwareUpdateCleanup wait for the
            // device to report completion; a failed one records PacketTransferFailed instead.
            // canceled is false in both cases, so the result dialogs and post-update steps still
            // run.
            DoFirmwareUpdateCleanup(!updateFailed, false, args.TargetVersion);
        }


        /// <summary>
        /// Maps the module number named in a status message to the loop index shown in the progress
        /// text. When the word is not found past the first character, the id returned is "0".
        /// </summary>
        string GetArrayIdFromMessage(string message)
        {
            int result = 0;

            // The search ignores case, so Array, ARRAY and array all match.
            int idx = message.IndexOf("array", StringComparison.InvariantCultureIgnoreCase);
            if (idx > 0)
            {
                // Takes only the first non-space character after the word "array" as the module
                // number, so "Array 2 rebooting" gives 2, which is then mapped to a loop index; a
                // message with nothing after "array" throws here.
                result = Int32.Parse(message.Substring(idx + 5).TrimStart().Substring(0, 1));
                result = GetLoopIndexFromModuleIndex(result);
            }

            return result.ToString();
        }

        /// <summary>
        /// Blocks the calling thread until the device reports COMPLETE (returns true), reports FAIL
        /// or listener setup fails (returns false), or the polling limit passes (returns false with
        /// AsyncMessageWaitTimeout).
        /// </summary>
        bool ProcessFirmwareCleanupAsyncronousMessages()
        {
            bool cleanupSucceeded = false;

            // Both events are created before ReceiveFirmwareUpdateStatusMessages, because that
            // method and its receive callback Set them, and a setup failure signals the failure
            // event synchronously.
            firmwareUpdateCleanupSuccessEvent = new AutoResetEvent(false);
            firmwareUpdateCleanupFailureEvent = new AutoResetEvent(false);


            // Order matters: WaitAny returns 0 for the success event and 1 for the failure event,
            // and the switch below relies on that mapping.
            WaitHandle[] cleanupWaitHandles = new WaitHandle[2] { firmwareUpdateCleanupSuccessEvent, firmwareUpdateCleanupFailureEvent };

            ReceiveFirmwareUpdateStatusMessages();

            int result = WaitHandle.WaitTimeout;
            int poll_count = 0;
            // Each pass waits up to 5000 ms. The loop breaks on the 37th timeout, after 36 rounds
            // of version requests, so the whole wait lasts about 185 seconds.
            int max_poll_count = 36;	// 3 minutes

            while (true)
            {
                result = WaitHandle.WaitAny(cleanupWaitHandles, 5000 /*milliseconds*/, false);
                if (result == 0 || result == 1)
                {
                    debugWriteLine("cleanup event : result = [" + result + "]", Net.Firmware.DebugMessageType.Nonmessage);
                    break;
                }
                else if (result == WaitHandle.WaitTimeout)
                {
                    if (poll_count >= max_poll_count)
                    {
                        debugWriteLine("cleanup event : timeout!!", Net.Firmware.DebugMessageType.Nonmessage);
                        result = WaitHandle.WaitTimeout;
                        break;
                    }

                    // send message
                    for (int i = 1; i <= ModuleCount; i++)
                    {
                        // Loop indices 1..ModuleCount are turned into the module numbers the
                        // device command expects before formatting GetVersionCommand.
                        int ModuleIndex = GetModuleIndexFromLoopIndex(i);
                        string command = string.Format(GetVersionCommand, ModuleIndex);

                        debugWriteLine("cleanup event : send command = [" + command.Trim() + "]", Net.Firmware.DebugMessageType.Nonmessage);

                        IPAddress firmwareUpdaterIP = System.Net.IPAddress.Parse(DanteIpAddress);
                        // Port 49494 is the same device port used by the setup socket and by
                        // WaitForModuleCountAndVersionUpdate.
                        firmwareUpdateUDPClient.SendTo(Encoding.UTF8.GetBytes(command), new IPEndPoint(firmwareUpdaterIP, 49494));
                    }
                    poll_count++;

                    debugWriteLine("cleanup event : poling count = [" + poll_count + "]", Net.Firmware.DebugMessageType.Nonmessage);
                }
            }

            switch (result)
            {
                case 0:
                    // Case 0 is the success event, set by the callback on a COMPLETE message.
                    cleanupSucceeded = true;
                    break;
                case WaitHandle.WaitTimeout:
                    firmwareUpdateFailureCode = FirmwareUpdateFailureCode.AsyncMessageWaitTimeout;
                    debugWriteLine("firmware update cleanup timeout", Net.Firmware.DebugMessageType.Nonmessage);
                    break;
                case 1:
                    // we already reported FAIL in receiveFirmwareUpdateStatusMessages(), so just exit
                    break;
            }

            // Clearing these fields marks the end of the wait. firmwareUpdateFailureCode keeps
            // whatever the callback or the timeout branch set, for the error dialog in
            // DoFirmwareUpdateCleanup.
            firmwareUpdateUDPClient = null;

            firmwareUpdateCleanupSuccessEvent = null;
            firmwareUpdateCleanupFailureEvent = null;

            return cleanupSucceeded;
        }

        /// <summary>
        /// Creates the UDP client that listens for the device's progress messages and starts the
        /// first asynchronous receive. It must run after the cleanup events exist, because a setup
        /// failure sets the failure event at once.
        /// </summary>
        void ReceiveFirmwareUpdateStatusMessages()
        {
            int localPort = 0;

            // The local port is the one the updater reports as FirmwareUpdateLocalPort, so the
            // listener binds to that number.
            localPort = firmwareUpdater.FirmwareUpdateLocalPort;

            firmwareUpdateUDPClient = null;
            try
            {
                // Connecting a UDP socket sends nothing; it only makes the operating system pick
                // the local interface address that routes to the device. That address is then
                // paired with localPort for the real client, and the temporary socket is disposed
                // right after.
                using (Socket tempSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    tempSocket.Connect(DanteIpAddress, 49494);
                    IPEndPoint endPoint = (tempSocket.LocalEndPoint as IPEndPoint);
                    firmwareUpdateUDPClient = new CreatorUdpClient(new IPEndPoint(endPoint.Address, localPort));
                }
            }
            catch (SocketException e)
            {
                try
                {
                    debugWriteLine("Socket exception caught: " + e.Message, Net.Firmware.DebugMessageType.Nonmessage);
                    debugWriteLine($"Connection to: addr = {DanteIpAddress}, port = {49494}", Net.Firmware.DebugMessageType.Nonmessage);
                    debugWriteLine("Request port = " + localPort, Net.Firmware.DebugMessageType.Nonmessage);
                    debugWriteLine("Stack Trace:\n" + e.StackTrace, Net.Firmware.DebugMessageType.Nonmessage);
                    debugWriteLine("IP Address List:", Net.Firmware.DebugMessageType.Nonmessage);
                    // Resolving the device address only serves the diagnostic listing. Any failure
                    // in this logging is caught, so it cannot replace the original socket error.
                    foreach (IPAddress ipAddress in Dns.GetHostEntry(DanteIpAddress).AddressList)
                    {
                        debugWriteLine($"IP: {ipAddress.ToString()} Family: {ipAddress.AddressFamily}", Net.Firmware.DebugMessageType.Nonmessage);
                    }
                    debugWriteLine("End of address list", Net.Firmware.DebugMessageType.Nonmessage);
                }
                catch (Exception exception)
                {
                    debugWriteLine("receiveFirmwareUpdateStatusMessages: Exception getting IP Addresses\n" + exception.Message, Net.Firmware.DebugMessageType.Nonmessage);
                }
            }

            // A null client here means the SocketException path was taken. Setting the failure
            // event makes the WaitAny in ProcessFirmwareCleanupAsyncronousMessages return 1
            // immediately.
            if (firmwareUpdateUDPClient == null)
            {
                firmwareUpdateFailureCode = FirmwareUpdateFailureCode.UdpClientSetupFailure;
                debugWriteLine("Failure setting up firmware update UDP client", Net.Firmware.DebugMessageType.Nonmessage);
                firmwareUpdateCleanupFailureEvent.Set();
                return;
            }

            try
            {
                // The callback starts a new receive after each message, so only one receive is
                // outstanding at a time. If BeginReceive throws, no event is set, and the caller
                // keeps waiting through its timeout polling.
                firmwareUpdateUDPClient.BeginReceive(ReceiveFirmwareUpdateAsyncCallback, null);
            }
            catch (Exception e)
            {
                firmwareUpdateFailureCode = FirmwareUpdateFailureCode.AsyncMessageBeginReceiveException;
                debugWriteLine("Firmware update UDP client begin receive exception: " + e.ToString(), Net.Firmware.DebugMessageType.Nonmessage);
            }
        }

        /// <summary>
        /// Runs for each datagram received. The first keyword found decides the action, checked
        /// case-insensitively in the order FAIL, COMPLETE, reboot delay, updating.
        /// </summary>
        void ReceiveFirmwareUpdateAsyncCallback(IAsyncResult result)
        {
            // Stays true throughout, so a new receive is started after every non-empty message,
            // including FAIL and COMPLETE.
            bool keepListening = true;

            debugWriteLine("in receiveFirmwareUpdateAsyncCallback", Net.Firmware.DebugMessageType.Nonmessage);
            try
            {
                IPEndPoint receiveIPEndPoint = null;


                // Get message 
                byte[] receivedBytes = firmwareUpdateUDPClient.EndReceive(result, ref receiveIPEndPoint);
                string message = Encoding.UTF8.GetString(receivedBytes);
                debugWriteLine("received message '" + message + "'", Net.Firmware.DebugMessageType.Nonmessage);

                // An empty datagram skips both handling and re-arming, which ends listening.
                if (message.Length > 0)
                {
                    // The node's label property is used as the block name in the progress text.
                    string label = Convert.ToString(GetProperty("label").GetValue());

                    if (message.IndexOf("FAIL", StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        firmwareUpdateFailureCode = FirmwareUpdateFailureCode.AsyncFailMessageReceived;
                        firmwareUpdateCleanupFailureEvent.Set();
                    }
                    else if (message.IndexOf("COMPLETE", StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        firmwareUpdateCleanupSuccessEvent.Set();
                    }
                    else if (message.IndexOf("reboot delay", StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        // Produces text such as "Speaker firmware update: Waiting for Module 2
                        // reboot...", with the label and the module id taken from the message.
                        SetModuleProgress(message, label, "{0} firmware update: Waiting for Module {1} reboot...");
                    }
                    else if (message.IndexOf("updating", StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        SetModuleProgress(message, label, "{0} firmware update: Updating Module {1}...");
                    }

                    if (keepListening)
                    {
                        firmwareUpdateUDPClient.BeginReceive(ReceiveFirmwareUpdateAsyncCallback, null);
                    }
                }
            }
            catch (Exception e)
            {
                firmwareUpdateFailureCode = FirmwareUpdateFailureCode.AsyncMessageCallbackException;
                debugWriteLine("udpClient async callback exception: " + e.Message, Net.Firmware.DebugMessageType.Nonmessage);
            }
        }

        /// <summary>
        /// Does nothing when no progress window was given to UpdateFirmware; otherwise fills {0}
        /// with the block label and {1} with the id from GetArrayIdFromMessage.
        /// </summary>
        private void SetModuleProgress(string statusMessage, string blockLabel, string format)
        {
            if (_progress != null)
            {
                string arrayNumber = GetArrayIdFromMessage(statusMessage);
                string msg = string.Format(format, blockLabel, arrayNumber);
                _progress.SetLabel(msg);
            }
        }

        /// <summary>
        /// Called only on the success path of DoFirmwareUpdateCleanup. The Elapsed handler added
        /// here is removed at the end of that method, so each update leaves at most one
        /// subscription.
        /// </summary>
        void InitializeFirmwareUpdateCleanupProgressWindow(string blockLabel)
        {
            firmwareCleanupProgressTimer.Interval = 1000;
            firmwareCleanupProgressTimer.Elapsed += OnFirmwareCleanupProgressTimerElapsed;

            if (_progress != null)
            {
                _progress.SetProgressBarStyle(ProgressBarStyle.Marquee);
                // Marquee style shows activity while the end time is unknown; the timer below also
                // advances the bar value.
                _progress.SetProgressBarMarqueeAnimationSpeed(1);
                string msg = string.Format("{0} firmware data transfer complete.  Waiting for master reboot...", blockLabel);
                _progress.SetLabel(msg);
            }

            firmwareCleanupProgressTimer.Start();
        }

        /// <summary>
        /// Advances the progress value by 10 each second and wraps at 100, so it cycles through
        /// 0..90: from 90, 90 + 10 = 100 and 100 % 100 = 0.
        /// </summary>
        public void OnFirmwareCleanupProgressTimerElapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            firmwareCleanupProgressValue += 10;
            firmwareCleanupProgressValue %= 100;
            if (_progress != null)
            {
                _progress.SetValue(firmwareCleanupProgressValue);
            }
        }

        /// <summary>
        /// Ends every update, whether the transfer succeeded, failed or was canceled. It blocks on
        /// the success path, restores the state UpdateFirmware changed, verifies modules when not
        /// canceled, shows the result, and signals DoThreadedUpdateBody when that method is
        /// waiting.
        /// </summary>
        void DoFirmwareUpdateCleanup(bool updateSuccessful, bool canceled, string targetVersion = null)
        {
            bool asyncCleanupSucceeded = false;

            debugWriteLine("Starting firmware update cleanup", Net.Firmware.DebugMessageType.Nonmessage);

            string label = Convert.ToString(GetProperty("label").GetValue());

            // Only a successful transfer waits for the device; otherwise the failure code is set
            // directly and asyncCleanupSucceeded stays false.
            if (updateSuccessful)
            {
                InitializeFirmwareUpdateCleanupProgressWindow(label);

                asyncCleanupSucceeded = ProcessFirmwareCleanupAsyncronousMessages();
                // ***** EXECUTION BLOCKS HERE UNTIL DSP REBOOT *****
            }
            else
            {
                firmwareUpdateFailureCode = FirmwareUpdateFailureCode.PacketTransferFailed;
            }

            debugWriteLine("Firmware update " + (asyncCleanupSucceeded ? "succeeded" : "failed"), Net.Firmware.DebugMessageType.Nonmessage);

            // UpdateFirmware toggled endpoint control on when it was off, so toggling again here
            // returns it to its earlier state. The two toggles must stay paired.
            if (!FirmwareUpdate_wasEndpointControlEnabled)
            {
                IDEForm.Instance.OnSystemToggleEnableEndpointControl(this, null);
            }
            // Setting this false restores the three window enable flags saved when the update
            // started.
            IsFirmwareUpdateActive = false;
            debugWriteLine("Firmware update active turned OFF", Net.Firmware.DebugMessageType.Nonmessage);
            // Cleared so that only a fresh read in WaitForModuleCountAndVersionUpdate can set it
            // again.
            haveModuleCountAndVersionBeenUpdated = false;

            ConnectionActiveDelayTimer.Start();     // restart status poll timer

            bool success = false;
            bool failure = false;

            // A canceled update skips the verification, both dialogs, the mute release and the
            // preset request.
            if (canceled == false)
            {
                if (_progress != null)
                {
                    string msg = string.Format("{0} firmware update: Checking module count and firmware version...", label);
                    _progress.SetLabel(msg);
                }

                // The module check runs only after the device reported COMPLETE. It takes at least
                // 30 seconds when the device does not answer.
                if (asyncCleanupSucceeded && WaitForModuleCountAndVersionUpdate())
                {
                    // The success dialog is suppressed in threaded updates, while the failure
                    // dialog below appears in every mode.
                    if (!suppressFirmwareUpdateDialogs)
                    {

                        MessageBox.Show(string.Format("{0} firmware update completed successfully.", label),
                                "Firmware Update",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                    }
                    success = true;
                }
                else
                {
                    // firmware update failed, display error message
                    MessageBox.Show(
                        string.Format("{0} firmware update failed. Please review your firmware version by opening the Advanced window in the {0} Device. If it shows a version older than firmware {1}, please try firmware update again until it reads {1} on all modules in your Array. (Error code {2})",
                            label,
                            targetVersion ?? "(NULL)",
                            (int)firmwareUpdateFailureCode)
                    ,
                    "Update Failed",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                    failure = true;
                }

                if (_progress != null)
                {
                    string msg = string.Format("{0} firmware update: Module count and firmware version wait complete.", label);
                    _progress.SetLabel(msg);
                }

                // Releases the mute applied in SpawnFirmwareUpdater when the image file was picked
                // by the user, then asks the device for its current preset.
                MasterMuteOff();

                Send_GetCurrentPreset();
            }

            // Clearing the image name makes the next interactive update prompt for a file again.
            firmwareUpdateFileImageName = string.Empty;
            firmwareUpdater = null;
            firmwareCleanupProgressTimer.Elapsed -= OnFirmwareCleanupProgressTimerElapsed;

            // firmwareUpdateFailureEvent is non-null only while DoThreadedUpdateBody is waiting. A
            // canceled update sets neither event, so that method waits until its own timeout.
            if (firmwareUpdateFailureEvent != null)
            {
                if (success)
                {
                    firmwareUpdateSuccessEvent.Set();
                }
                else if (failure)
                {
                    firmwareUpdateFailureEvent.Set();
                }
            }
        }

        /// <summary>
        /// Returns true only when the device acknowledges array presence within 60 tries, the last
        /// module's version parses, the module count has not dropped below the count at start, and
        /// the versions agree.
        /// </summary>
        bool WaitForModuleCountAndVersionUpdate()
        {
            bool success = false;

            debugWriteLine("Waiting for module count and version", Net.Firmware.DebugMessageType.Nonmessage);

            UdpCommunicator udpComm = new UdpCommunicator();
            string retString = "";
            int tryCount = 0;
            bool modulePresenceAcknowledged = false;
            int discoveredModuleCount = 0;


            try
            {
                // Send ARRAY command, track the number of modules
                while (tryCount < 60)		// 30 seconds
                {
                    retString = udpComm.SendMessage(DanteIpAddress, CheckArrayPresenceCommand, -1, "\r", NormalReplyDelay, 49494);

                    if (string.IsNullOrEmpty(retString) == false)
                    {
                        if (retString.StartsWith("ACK ARRAY"))
                        {
                            modulePresenceAcknowledged = true;
                            break;
                        }
                    }

                    tryCount++;
                    Thread.Sleep(500);
                }

                if (modulePresenceAcknowledged)
                {
                    // ParseArrayPresence extracts the module count from the ACK ARRAY reply. If it
                    // fails, the updated flag stays false and the timeout code is set below.
                    if (ParseArrayPresence(retString, true, out discoveredModuleCount))
                    {

                        // Get firmware version from each Module
                        for (int udpAcks = 0, moduleIndex = 1; moduleIndex <= discoveredModuleCount && udpAcks < ChannelsPerModule; moduleIndex++)
                        {
                            // This overload takes the newly discovered count rather than
                            // ModuleCount, so the mapping matches the array as it is after the
                            // reboot.
                            int furthestModuleIndex = GetModuleIndexFromLoopIndex(moduleIndex, discoveredModuleCount);
                            string command = string.Format(GetVersionCommand, furthestModuleIndex);
                            string moduleResponse = udpComm.SendMessage(DanteIpAddress, command, -1, "\r", NormalReplyDelay, 49494);
                            if (string.IsNullOrEmpty(moduleResponse) == false && ParseVersion(moduleResponse))
                            {
                                // The flag is set only when the last module's version parses, so
                                // running out of attempts earlier leaves it false.
                                if (moduleIndex == discoveredModuleCount)
                                {
                                    haveModuleCountAndVersionBeenUpdated = true;
                                }
                            }
                            else
                            {
                                moduleIndex--;
                            }

                            udpAcks++;
                            Thread.Sleep(5);
                        }
                    }
                }

                if (haveModuleCountAndVersionBeenUpdated)
                {
                    // A count below the starting count fails with ModuleCountDecreased. A count
                    // above 3 matches no case and leaves success false without a new code.
                    if (discoveredModuleCount >= FirmwareUpdate_startingModuleCount)
                    {
                        switch (discoveredModuleCount)
                        {
                            case 1:
                                success = true; // a single module
                                break;
                            case 2:
                                // With two modules the check compares FirmwareVersion1 with
                                // FirmwareVersion3, as ParseVersion fills them; FirmwareVersion2
                                // takes no part.
                                if (FirmwareVersion1 == FirmwareVersion3)
                                {
                                    success = true;
                                }
                                else
                                {
                                    firmwareUpdateFailureCode = FirmwareUpdateFailureCode.TwoModuleVersionMismatch;
                                    debugWriteLine($"Failed due to two-module version mismatch: {FirmwareVersion1} and {FirmwareVersion3}", Net.Firmware.DebugMessageType.Nonmessage);
                                }
                                break;
                            case 3:
                                if ((FirmwareVersion1 == FirmwareVersion2) && (FirmwareVersion1 == FirmwareVersion3))
                                {
                                    success = true;
                                }
                                else
                                {
                                    firmwareUpdateFailureCode = FirmwareUpdateFailureCode.ThreeModuleVersionMismatch;
                                    debugWriteLine($"Failed due to three-module version mismatch: {FirmwareVersion1}, {FirmwareVersion2}, and {FirmwareVersion3}", Net.Firmware.DebugMessageType.Nonmessage);
                                }
                                break;
                        }
                    }
                    else
                    {
                        //  This should never happen.  The firmware update process does not allow
                        //  module count increases, and it waits until it has failed or succeeded to
                        //  do this particular check.
                        firmwareUpdateFailureCode = FirmwareUpdateFailureCode.ModuleCountDecreased;
                        debugWriteLine($"Failed because module count changed from {FirmwareUpdate_startingModuleCount} to {discoveredModuleCount}.", Net.Firmware.DebugMessageType.Nonmessage);
                    }
                }

                // Covers both a missing acknowledgement and an incomplete version read. A version
                // mismatch keeps its own code, because the flag is true in that case.
                if (!success && !haveModuleCountAndVersionBeenUpdated)
                {
                    firmwareUpdateFailureCode = FirmwareUpdateFailureCode.ModuleCountAndVersionCheckTimeout;
                }
            }
            catch (SocketException)
            {
                // Only SocketException is caught here; it records its code and the method returns
                // false.
                firmwareUpdateFailureCode = FirmwareUpdateFailureCode.SocketExceptionReceived;
            }


            return success;
        }

        /// <summary>
        /// Only a change of value acts. Switching on saves, then disables, the three windows
        /// through vm; switching off restores the saved flags. Setting true twice therefore does
        /// not overwrite the saved values with the disabled state.
        /// </summary>
        bool IsFirmwareUpdateActive
        {
            get => isFirmwareUpdateActive;
            set
            {
                if (isFirmwareUpdateActive != value)
                {
                    if (value)
                    {
                        if (vm != null)
                        {
                            firmwareUpdateSavedMainWindowEnable = vm.IsBmwMainWindowEnabled;
                            firmwareUpdateSavedAdvancedWindowEnable = vm.IsBmwAdvancedWindowEnabled;
                            firmwareUpdateSavedTestWindowEnable = vm.IsBmwTestWindowEnabled;

                            vm.IsBmwMainWindowEnabled = false;
                            vm.IsBmwAdvancedWindowEnabled = false;
                            vm.IsBmwTestWindowEnabled = false;

                        }
                    }
                    else
                    {
                        if (vm != null)
                        {
                            vm.IsBmwMainWindowEnabled = firmwareUpdateSavedMainWindowEnable;
                            vm.IsBmwAdvancedWindowEnabled = firmwareUpdateSavedAdvancedWindowEnable;
                            vm.IsBmwTestWindowEnabled = firmwareUpdateSavedTestWindowEnable;
                        }
                    }

                    isFirmwareUpdateActive = value;
                }
            }
        }

        public string FirmwareUpdateFileImageName
        {
            get { return firmwareUpdateFileImageName; }
            set
            {
                firmwareUpdateFileImageName = value;
            }
        }

        /// <summary>
        /// Creates a new updater for this device and starts the transfer. The image comes from
        /// FirmwareUpdateFileImageName or, when that is empty, from a file chooser shown by the
        /// updater.
        /// </summary>
        private void SpawnFirmwareUpdater(int moduleIndex, string targetVersion)
        {
            string propertyLabelValue = Convert.ToString(GetProperty("label").GetValue());

            firmwareUpdater = new Net.Firmware.TftpFirmwareUpdater(DanteIpAddress, propertyLabelValue, _progress)
            {
                DisplayVersion = (targetVersion ?? string.Empty),
            };
            bool firmwareVersionPrompted = false;		// this is some weird code here.

            if (firmwareUpdateFileImageName == null || firmwareUpdateFileImageName == string.Empty)
            {
                firmwareUpdateFileImageName = firmwareUpdater.SelectFirmwareImageFile();
                firmwareVersionPrompted = true;
            }

            // A null or empty name after the prompt counts as a cancel and goes to
            // DoFirmwareUpdateCleanup with canceled true.
            if (firmwareUpdateFileImageName != null && firmwareUpdateFileImageName.Length > 0)
            {
                if (firmwareVersionPrompted)
                {
                    // Muting happens only when the file was chosen interactively; the threaded
                    // path supplies the path beforehand and skips it.
                    MasterMuteOn(true);		// cache the mute state for mute off after the firmware finishes
                }

                // Attached before DoFirmwareUpdate starts the transfer, so a finish raised during
                // that call still reaches a handler.
                firmwareUpdater.UpdateFinished += new EventHandler<Net.Firmware.TftpFirmwareUpdater.UpdateFinishedEventArgs>(FirmwareUpdateFinished);

                // The updater receives both the module index and the loop index mapped from it.
                firmwareUpdater.DoFirmwareUpdate(firmwareUpdateFileImageName, moduleIndex, GetLoopIndexFromModuleIndex(moduleIndex));
            }
            else
            {
                DoFirmwareUpdateCleanup(
                    false /* update not successful */,
                    true /* canceled*/,
                    firmwareUpdater.DisplayVersion);
            }
        }

        /// <summary>
        /// Entry point for an update: it prepares the node, then calls SpawnFirmwareUpdater. A null
        /// progress keeps whatever _progress already holds.
        /// </summary>
        public void UpdateFirmware(Devices.IProgress progress = null, string targetVersion = null)
        {
            ApplicationLog.Debug("BMW", $"UpdateFirmware() : progress is {((progress != null) ? "not null" : "NULL!!")}");
            ApplicationLog.Debug("BMW", $"UpdateFirmware() : targetVersion = {((targetVersion != null) ? $"'{targetVersion}'" : "NULL!!")}");

            if (progress != null)
            {
                progress.SetTitle("MSA12X Firmware Update");
                progress.SetWidth(700);
                _progress = progress;
            }

            // The count saved here is what WaitForModuleCountAndVersionUpdate compares against
            // after the reboot.
            FirmwareUpdate_startingModuleCount = ModuleCount;
            // Reset to UpdateSuccessful so each later step only overwrites it on failure.
            firmwareUpdateFailureCode = FirmwareUpdateFailureCode.UpdateSuccessful;

            IsFirmwareUpdateActive = true;
            debugWriteLine("Firmware update active turned ON", Net.Firmware.DebugMessageType.Nonmessage);
            // The status poll and audio level timers stay stopped for the whole update;
            // DoFirmwareUpdateCleanup restarts polling through ConnectionActiveDelayTimer.
            StatusPollTimer.Stop();
            StatusPollTimer.AutoReset = false;
            StatusPollTimer.Enabled = false;
            AudioLevelTimer.Stop();

            StopRecieveActiveInputSource();		// Stop the vuMeters if they are active.

            // The earlier endpoint control state is saved so cleanup can toggle it back.
            FirmwareUpdate_wasEndpointControlEnabled = IDEForm.Instance.GetIsEndpointControl();

            if (!FirmwareUpdate_wasEndpointControlEnabled)
            {
                IDEForm.Instance.OnSystemToggleEnableEndpointControl(this, null);
            }

            SpawnFirmwareUpdater(1 /* highest module index */, targetVersion);
        }

        public override bool ThreadedUpdateEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Runs an update without user prompts. It sets the image path so no file chooser appears,
        /// suppresses the success dialog, and waits for DoFirmwareUpdateCleanup to signal one of
        /// two events; it returns true only on the success event.
        /// </summary>
        protected override bool DoThreadedUpdateBody(string path, Devices.IProgress progress, FileVersion currentVersion, string targetVersion)
        {
            bool success = false;
            try
            {
                FirmwareUpdateFileImageName = path;
                suppressFirmwareUpdateDialogs = true;
                bool complete = false;
                int waitTime = 0;
                // The events must exist before UpdateFirmware, because cleanup checks
                // firmwareUpdateFailureEvent for null to decide whether to signal. An
                // AutoResetEvent set before the wait begins stays signaled, so an early result is
                // not lost.
                firmwareUpdateFailureEvent = new AutoResetEvent(false);
                firmwareUpdateSuccessEvent = new AutoResetEvent(false);

                UpdateFirmware(progress, targetVersion);

                // Here failure is index 0 and success is index 1, the reverse of the order in
                // ProcessFirmwareCleanupAsyncronousMessages.
                WaitHandle[] updateWaitHandles = new WaitHandle[2] { firmwareUpdateFailureEvent, firmwareUpdateSuccessEvent };
                do
                {
                    int result = WaitHandle.WaitAny(updateWaitHandles, 100, false);
                    switch (result)
                    {
                        case 0:
                            {
                                success = false;
                                complete = true;
                            }
                            break;
                        case 1:
                            {
                                success = true;
                                complete = true;
                            }
                            break;
                        case WaitHandle.WaitTimeout:
                            {
                                success = false;
                                // The count of 100 ms waits is compared with resultWaitTimeOut /
                                // 100, so resultWaitTimeOut acts as milliseconds. For example,
                                // 60000 gives up after 601 empty waits, about one minute, and
                                // returns false.
                                if (++waitTime > resultWaitTimeOut / 100)
                                {
                                    complete = true;
                                }
                                else
                                {
                                    // DoEvents processes pending window messages on this thread
                                    // between waits.
                                    Application.DoEvents();
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                while (!complete);

                firmwareUpdateFailureEvent = null;
                firmwareUpdateSuccessEvent = null;

                suppressFirmwareUpdateDialogs = false;
            }
            catch
            {
            }
            finally
            {
                // Runs on both paths, including after an exception swallowed above, so the window
                // states saved at start are restored.
                IsFirmwareUpdateActive = false;
            }

            return success;
        }

        /// <summary>
        /// Parses one key,value line. Keys are matched in order: NModules, then any key containing
        /// CHDelay, CHGain, MainDelay or MainGain, and a line that sets nothing is logged. Each
        /// accepted value is stored in ActiveConfiguration and, except for the module count, sent
        /// to the device.
        /// </summary>
        private void ParseConfigLine(string line)
        {
            bool success = false;

            line = line.Trim();
            // A line with no comma, or more than one, gives a token count other than 2 and is only
            // logged.
            string[] tokens = line.Split(new char[] { ',' });

            if (tokens.Length == 2)
            {
                string left = tokens[0];
                string right = tokens[1];

                if (left == "NModules")
                {
                    int moduleCount;
                    if (int.TryParse(right, out moduleCount))
                    {
                        // Only 1, 2 or 3 modules are accepted; "NModules,4" is logged as a
                        // failure.
                        if (moduleCount > 0 && moduleCount < 4)
                        {
                            ActiveConfiguration.ModuleCount = moduleCount;
                            debugWriteLine("Module count set to " + moduleCount, Net.Firmware.DebugMessageType.Nonmessage);
                            success = true;
                        }
                    }
                }
                else if (left.Contains("CHDelay"))
                {
                    // For "B1CHDelay4,12.5" the groups give beam 1 and channel 4. The value is in
                    // microseconds and is parsed with the invariant culture, so a period is the
                    // decimal separator regardless of system locale.
                    string regExp = "B([1,2])CHDelay(\\d*)";

                    Match match = Regex.Match(left, regExp);
                    if (match.Groups.Count == 3)
                    {
                        int beam = Int32.Parse(match.Groups[1].ToString());
                        int channel = Int32.Parse(match.Groups[2].ToString());
                        float channelDelayMicroseconds;
                        if (float.TryParse(right, NumberStyles.Float, CultureInfo.InvariantCulture, out channelDelayMicroseconds))
                        {
                            // Converted to sample steps rounded to half steps by GetSampleCount
                            // before being stored and sent.
                            float channelDelaySteps = (float)GetSampleCount(channelDelayMicroseconds, true /*useHalfStepRounding*/);
                            ActiveConfiguration.SetChannelDelay(beam, channel, channelDelaySteps);
                            Send_SetChannelDelay(beam, channel, channelDelaySteps);
                            debugWriteLine($"Beam {beam} channel delay {channel} = {channelDelaySteps} ({channelDelayMicroseconds} us)", Net.Firmware.DebugMessageType.Nonmessage);
                            success = true;
                        }
                    }
                }
                else if (left.Contains("CHGain"))
                {
                    string regExp = "B([1,2])CHGain(\\d*)";

                    Match match = Regex.Match(left, regExp);
                    if (match.Groups.Count == 3)
                    {
                        int beam = Int32.Parse(match.Groups[1].ToString());
                        int channel = Int32.Parse(match.Groups[2].ToString());
                        float channelGaindB;
                        if (float.TryParse(right, NumberStyles.Float, CultureInfo.InvariantCulture, out channelGaindB))
                        {
                            if (beam < 3)
                            {
                                // dB is converted to linear amplitude as 10^(dB/20), rounded to
                                // three decimals: -6 dB gives 0.501, 0 dB gives 1 and 6 dB gives
                                // 1.995.
                                float channelGain = (float)Math.Round(Math.Pow(10.0, (double)(channelGaindB / 20f)), 3);

                                ActiveConfiguration.SetChannelGain(beam, channel, channelGain);
                                Send_SetChannelGain(beam, channel, channelGain);

                                debugWriteLine($"Beam {beam} channel gain {channel} = {channelGain} (linear) : {channelGaindB} (dB)", Net.Firmware.DebugMessageType.Nonmessage);
                                success = true;
                            }
                        }
                    }
                }
                else if (left.Contains("MainDelay"))
                {
                    // Main delay stays in microseconds in ActiveConfiguration, which supplies the
                    // step value and sends the beam's main delay values itself.
                    string regExpr = "B([1,2])MainDelay";

                    Match match = Regex.Match(left, regExpr);
                    if (match.Groups.Count == 2)
                    {
                        uint beamNumber = UInt32.Parse(match.Groups[1].ToString());
                        float mainDelayMicroseconds;
                        if (float.TryParse(right, NumberStyles.Float, CultureInfo.InvariantCulture, out mainDelayMicroseconds))
                        {
                            // Beam 1 and beam 2 each have their own stored field and send call;
                            // any other parsed number leaves the line as a failure.
                            if (beamNumber == 1)
                            {
                                ActiveConfiguration.Beam1MainDelayMicroseconds = mainDelayMicroseconds;
                                debugWriteLine($"Beam 1 Main Delay = {mainDelayMicroseconds} ms, {ActiveConfiguration.Beam1MainDelaySteps} steps", Net.Firmware.DebugMessageType.Nonmessage);
                                ActiveConfiguration.SendMainDelayValues(1);
                                success = true;
                            }
                            else if (beamNumber == 2)
                            {
                                ActiveConfiguration.Beam2MainDelayMicroseconds = mainDelayMicroseconds;
                                debugWriteLine($"Beam 2 Main Delay = {mainDelayMicroseconds} ms, {ActiveConfiguration.Beam1MainDelaySteps} steps", Net.Firmware.DebugMessageType.Nonmessage);
                                ActiveConfiguration.SendMainDelayValues(2);
                                success = true;
                            }
                        }
                    }
                }
                else if (left.Contains("MainGain"))
                {
                    string regExpr = "B([1,2])MainGain";

                    Match match = Regex.Match(left, regExpr);

                    if (match.Groups.Count == 2)
                    {
                        uint beamNumber = UInt32.Parse(match.Groups[1].ToString());
                        float mainGain;
                        // Unlike channel gain, the main gain value is stored as given, with no dB
                        // conversion.
                        if (float.TryParse(right, NumberStyles.Float, CultureInfo.InvariantCulture, out mainGain))
                        {
                            if (beamNumber == 1)
                            {
                                ActiveConfiguration.Beam1MainGain = mainGain;
                                ActiveConfiguration.SendMainGainValues(1);
                                success = true;
                                debugWriteLine($"Beam 1 Main Gain = {mainGain}", Net.Firmware.DebugMessageType.Nonmessage);
                                success = true;

                            }
                            else if (beamNumber == 2)
                            {
                                ActiveConfiguration.Beam2MainGain = mainGain;
                                ActiveConfiguration.SendMainGainValues(2);
                                debugWriteLine($"Beam 2 Main Gain = {mainGain}", Net.Firmware.DebugMessageType.Nonmessage);
                                success = true;

                            }
                        }
                    }
                }
            }

            if (!success)
            {
                debugWriteLine("Parse failed for line: '" + line + "\"", Net.Firmware.DebugMessageType.Nonmessage);
            }
        }

        /// <summary>
        /// Lets the user pick a beam configuration file with the Microsoft.Win32 open dialog and
        /// routes it by extension: .xml to ReadBeamConfigurationXmlFile, .txt and .csv to the line
        /// parser. Only IOException is caught here.
        /// </summary>
        public void ReadBeamConfiguration()
        {
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

                dlg.DefaultExt = ".txt"; // Default file extension
                dlg.Filter = "XML Files (*.xml)|*.xml|Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv"; // Filter files by extension

                // Display OpenFileDialog by calling ShowDialog method
                Nullable<bool> result = dlg.ShowDialog();

                // ShowDialog returns a nullable bool; only true, meaning the user confirmed a
                // file, continues.
                if (result == true)
                {
                    if (dlg.FileName.Length > 0)
                    {
                        string extension = Path.GetExtension(dlg.FileName);

                        // Extensions compare case-insensitively, so .CSV and .Txt are accepted
                        // too.
                        if (extension.Equals(".xml", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Open document 
                            ReadBeamConfigurationXmlFile(dlg.FileName, "");
                        }
                        // text or csv file
                        else if (extension.Equals(".txt", StringComparison.CurrentCultureIgnoreCase) || extension.Equals(".csv", StringComparison.CurrentCultureIgnoreCase))
                        {
                            ReadBeamConfigurationTextFile(dlg.FileName);
                        }
                        else
                        {
                            debugWriteLine("Unsupported configuration file extension: " + dlg.FileName, Net.Firmware.DebugMessageType.Nonmessage);
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                debugWriteLine($"Exception while loading: {ex.Message}", Net.Firmware.DebugMessageType.Nonmessage);
            }
        }

        /// <summary>
        /// Feeds each line to ParseConfigLine in file order, so each setting is sent as it is read,
        /// and a key repeated later is applied again with its newer value. A line that fails to
        /// parse is logged and reading continues; an IOException, such as a missing file, stops the
        /// read.
        /// </summary>
        private void ReadBeamConfigurationTextFile(string fileName)
        {
            try
            {
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open))
                {
                    using (StreamReader reader = new StreamReader(fileStream))
                    {
                        string line = reader.ReadLine();
                        while (line != null)
                        {
                            ParseConfigLine(line);
                            line = reader.ReadLine();
                        }
                    }
                }
            }
            catch (IOException exception)
            {
                debugWriteLine($"Exception while loading beam config text file: {exception.Message}", Net.Firmware.DebugMessageType.Nonmessage);
            }
        }

        /// <summary>
        /// Converts microseconds to sample steps as usecs × SampleRateUs. With half-step rounding
        /// the product is doubled, rounded and halved, so 3.3 steps becomes 6.6, then 7, then 3.5.
        /// Math.Round rounds halves to even here, so an exact 2.25 doubles to 4.5, rounds to 4 and
        /// gives 2.
        /// </summary>
        public static double GetSampleCount(double usecs, bool useHalfStepRounding)
        {
            double stepCount = usecs * SampleRateUs;
            if (useHalfStepRounding)
            {
                stepCount *= 2;
            }
            double rounded = Math.Round(stepCount, 0);
            if (useHalfStepRounding)
            {
                rounded /= 2;
            }

            return rounded;
        }

        /// <summary>
        /// Rounds to the nearest half with the same double, round and halve steps as
        /// GetSampleCount: 2.3 becomes 4.6, then 5, then 2.5.
        /// </summary>
        private static double HalfStepRound(double value)
        {
            value *= 2;
            double rounded = Math.Round(value, 0);
            return rounded / 2;
        }
    }
}
