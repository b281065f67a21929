/*
 * Uploads firmware to several kinds of devices from the IDE, choosing the transport by device type
 * and connection state. Some uploads are handed to the device node itself or to per-type updater
 * objects, which run firmware setup, then OS setup, then the update. Network endpoints and
 * decoders share one TFTP-based path that turns updater progress events into progress bar values.
 * Gonzo units on a USB link have their file streamed here as hex-text write commands, with a
 * program command after each block. Every network update is bracketed by ShutdownDante and
 * ReviveDante, which share a counter so the subsystem is revived only when the last overlapping
 * update ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Norvivex.LegoLib;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using UpdateUtilities;
using Norvivex.Creator.Views;
using System.IO;
using Norvivex.Creator.General;
using Tftp.Net;


namespace Norvivex.Creator.Net.Firmware
{
    public class FirmwareUpdateManager
    {
        /// <summary>
        /// Created lazily by the Instance getter on first access and reused after that; the
        /// constructor is private, so this is the only instance.
        /// </summary>
        static FirmwareUpdateManager instance = null;

        private FirmwareUpdateManager()
        {
        }

        static public FirmwareUpdateManager Instance
        {
            get
            {
                return instance ?? (instance = new FirmwareUpdateManager());
            }
        }



        /// <summary>
        /// Returns false without a warning when the node is null, or when the IDE is online and the
        /// USB route does not apply. A missing file is reported to the user and then thrown as an
        /// exception rather than returned as false.
        /// </summary>
        public bool UploadFwFile(FlexibleNetworkTypeNode dsp, string fwPath, ProgressBarWindow progressBar, out string warning)
        {
            warning = String.Empty;

            if (dsp == null)
            {
                return false;
            }

            // The USB check comes before the online check because UploadUsbFwFile does its own
            // online test, which still allows online USB sessions.
            if (IDEForm.Instance.IsUSBConnectionPresent && dsp is Gonzo)
            {
                return UploadUsbFwFile((Gonzo)dsp, fwPath, progressBar);
            }

            // Not supported in online mode
            if (IDEForm.Instance.IsOnline)
            {
                return false;
            }

            if (progressBar == null)
            {
                Console.WriteLine("In UploadTcpFWFile: ProgressBar is null, abort");
                return false;
            }

            if (!File.Exists(fwPath))
            {
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "FWFileLoadError", "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.None, false, dsp.LabelString, false);
                throw new Exception("Error locating firmware file");
            }

            // Only the title is set here; the node's own UploadFwFile sets the label, the bar
            // value and the warning.
            string fwLabel = "Updating Firmware for " + dsp.GetDeviceTypeString() + ".";
            progressBar.SetTitle(fwLabel);

            return dsp.UploadFwFile(fwPath, progressBar, out warning);
        }

        /// <summary>
        /// The steps must run in order: firmware setup, OS setup, then DoUpdate. ShutDownOnFailure
        /// is called only when a setup step fails; if DoUpdate fails, its own warning is returned
        /// unchanged. In online mode this returns false with an empty warning.
        /// </summary>
        public bool UploadDuploFwFile(Duplo cc64, string fwPath, string osPath, IProgress progressBar, out string warning)
        {
            warning = String.Empty;

            // Not supported in online mode
            if (IDEForm.Instance.IsOnline)
            {
                return false;
            }

            if (cc64 == null)
            {
                warning = "CC64 is null.";
                return false;
            }

            if (progressBar == null)
            {
                warning = "ProgressBar is null";
                return false;
            }

            DuploUpdater updater = new DuploUpdater(cc64, progressBar);

            // Starts the setup
            if (!updater.DoFirmwareSetup(fwPath))
            {
                warning = "Cannot load firmware file for CC64.";

                // Undoes whatever the failed setup left in place before returning.
                updater.ShutDownOnFailure();
                return false;
            }

            if (updater.DoOsSetup(osPath))
            {
                // The warning comes from DoUpdate alone, so a successful update may still return a
                // non-empty warning.
                if (updater.DoUpdate(out warning))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                warning = "Cannot load os file for CC64.";

                updater.ShutDownOnFailure();
                return false;
            }
        }

        /// <summary>
        /// Follows the same sequence as UploadDuploFwFile, but uses CcxdUpdater and the CCXD
        /// wording in its warnings.
        /// </summary>
        public bool UploadCcxdFwFile(Ccxd ccxd, string fwPath, string osPath, ProgressBarWindow progressBar, out string warning)
        {
            warning = String.Empty;

            // Not supported in online mode
            if (IDEForm.Instance.IsOnline)
            {
                return false;
            }

            if (ccxd == null)
            {
                warning = "CCXD is null.";
                return false;
            }

            if (progressBar == null)
            {
                warning = "ProgressBar is null";
                return false;
            }

            CcxdUpdater updater = new CcxdUpdater(ccxd, progressBar);

            // Starts the setup
            if (!updater.DoFirmwareSetup(fwPath))
            {
                warning = "Cannot load firmware file for CCXD.";

                updater.ShutDownOnFailure();
                return false;
            }

            if (updater.DoOsSetup(osPath))
            {
                if (updater.DoUpdate(out warning))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                warning = "Cannot load os file for CCXD.";

                updater.ShutDownOnFailure();
                return false;
            }
        }


        /// <summary>
        /// Only the file name is forwarded, not the full path. The start-update step is skipped and
        /// no wait follows the transfer. Port 69, 512-byte blocks and octet mode are fixed here.
        /// </summary>
        public bool UploadDecoderFwFile(AVDecoder decoder, FileVersion currentVersion , string firmwarePath, IProgress progress, ref string message)
        {
            try
            {
                string filename = Path.GetFileName(firmwarePath);
                return (UploadNetworkDeviceFwFile(decoder, currentVersion, filename, progress,
                                                  69, 512, TftpTransferMode.octet,
                                                  NorvivexEndpointUpdater.DefaultTimeout, true, false, ref message));
            }
            catch (ArgumentNullException ex)
            {
                // Must match the parameter name thrown in UploadNetworkDeviceFwFile, so that
                // callers see norvivexEndpoint instead.
                if (ex.ParamName == "INetworkDevice")
                {
                    // Any other ArgumentNullException, such as the one for a null progress object,
                    // is rethrown as it is.
                    throw new ArgumentNullException("norvivexEndpoint");
                }
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the decoder path, this sends the full firmware path. It uses port 49494, 256-byte
        /// blocks and netascii mode, runs the start-update step and waits afterwards.
        /// </summary>
        public bool UploadNorvivexEndpointFwFile(NorvivexEndpoint norvivexEndpoint, FileVersion currentVersion, string firmwarePath, IProgress progress, ref string message)
        {
            try
            {
                return (UploadNetworkDeviceFwFile(norvivexEndpoint, currentVersion, firmwarePath, progress,
                                                  49494, 256, TftpTransferMode.netascii,
                                                  NorvivexEndpointUpdater.DefaultTimeout, false, true, ref message));
            }
            catch (ArgumentNullException ex)
            {
                if (ex.ParamName == "INetworkDevice")
                {
                    throw new ArgumentNullException("norvivexEndpoint");
                }
                throw ex;
            }
        }

        /// <summary>
        /// Argument checks run before the guarded block, so their exceptions reach the caller. A
        /// null version or an empty path returns false with an empty message. Once the update
        /// starts, any exception is logged and false is returned, and the revive step still runs.
        /// </summary>
        private bool UploadNetworkDeviceFwFile(INetworkDevice networkDevice, FileVersion currentVersion,
                                               string firmwarePath, IProgress progress, int port, int blockSize,
                                               TftpTransferMode transferMode, int timeout, bool skipStartFirmwareUpdate, bool isWaitAfterRequired, ref string message)
        {
            message = "";

            if (networkDevice == null)
            {
                throw new ArgumentNullException("INetworkDevice");
            }

            if (currentVersion == null)
            {
                return false;
            }

            if (String.IsNullOrEmpty(firmwarePath))
            {
                return false;
            }

            if (progress == null)
            {
                throw new ArgumentNullException("progressBar");
            }

            Boolean success = false;

            var updater = new NorvivexEndpointUpdater(networkDevice, port, blockSize, transferMode, timeout);

            // Maps each state to its own part of the bar: Starting covers 0 to 0.1, Sending covers
            // 0.1 to 0.9 and Rebooting covers 0.9 to 1.0. For example, Sending at 50 percent gives
            // 50 × 0.008 + 0.1 = 0.5, so the bar shows 50. Any other state leaves progressValue at
            // 0 and resets the bar.
            updater.ProgressChanged += new FirmwareUpdateProgressChangedEventHandler(delegate(object sender, FirmwareUpdateProgressChangedEventArgs e)
                {
                    double progressValue = 0.0;
                    try
                    {
                        if (e.State == FirmwareUpdateState.Starting)
                        {
                            progress.SetLabel(string.Format("Preparing firmware transfer to {0}.", networkDevice.IPAddress));
                            progressValue = (e.ProgressPercentage * 0.001);
                        }
                        else if (e.State == FirmwareUpdateState.Sending)
                        {
                            progress.SetLabel(string.Format("Transferring firmware to {0}.", networkDevice.IPAddress));
                            progressValue = (e.ProgressPercentage * 0.008) + .1;
                        }
                        else if (e.State == FirmwareUpdateState.Rebooting)
                        {
                            progress.SetLabel(string.Format("Flashing firmware on {0}.", networkDevice.IPAddress));
                            progressValue = (e.ProgressPercentage * 0.001) + .9;
                        }

                        progress.SetValue((int)(progressValue * 100));
                    }
                    catch (Exception exception)
                    {
                        // Errors while updating the bar are shown here and not passed back into
                        // the updater, so a failing bar does not stop the transfer.
                        MessageBox.Show("Progress bar exception: " + exception.ToString());
                    }

                });

            try
            {
                progress.SetTitle("Firmware Update for " + networkDevice.LabelString);
                progress.SetValue(0);

                // Must be paired with ReviveDante. The finally block below makes sure the revive
                // happens even when UpdateFirmware throws.
                ShutdownDante();

                try
                {
                    success = updater.UpdateFirmware(currentVersion, firmwarePath, skipStartFirmwareUpdate, networkDevice, isWaitAfterRequired, progress, ref message);
                }
                finally
                {
                    ReviveDante();
                }
                // Reached only when UpdateFirmware returns without throwing; on an exception the
                // bar keeps its last value.
                progress.SetValue(100);
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }

            return success;
        }

        /// <summary>
        /// Makes two passes over the file. Each block starts with a 4-byte length and a 4-byte
        /// block size; in newer files, the first block also has a 4-byte firmware type. The first
        /// pass checks that type and adds up the sizes. The second pass sends each block as 'W'
        /// lines, then an optional checksum, then a 'P' program command. Errors are reported and
        /// the method returns false. On success it sends a done message and offers to reboot.
        /// </summary>
        static private bool UploadUsbFwFile(Gonzo dsp, string fwPath, ProgressBarWindow progressBar)
        {
            // Not supported in online mode - null is for online tcm indirect
            if ((IDEForm.Instance.IsOnline) && (IDEForm.Instance.IsOnlineUSB == false))
            {
                return false;
            }

            if (progressBar == null)
            {
                Console.WriteLine("In UploadFWFile: ProgressBar is null, abort");
                return false;
            }

            if (!IDEForm.Instance.IsUSBConnectionPresent)
            {
                return false;
            }

            if (!File.Exists(fwPath))
            {
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "FWFileLoadError", "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.None, false, dsp.LabelString, false);
                throw new Exception("Error Locating FW file");
            }

            int percentcomplete = 0;

            // An online USB session is disconnected before sending starts; on failure,
            // finishGoOnlineUSB is called with the device.
            if (IDEForm.Instance.IsOnlineUSB)
            {
                dsp.Disconnect();
            }

            try
            {
                progressBar.SetValue(0);
                progressBar.SetLabel("USB FW File Send to " + dsp.LabelString);
                FileStream stream = new FileStream(fwPath, FileMode.Open, FileAccess.Read);

                int size = 0;
                byte[] header = new byte[4];
                String rootFileName = Application.StartupPath + '\\';
                String devFileName = Gonzo.GetFwStringFromDeviceType(dsp.DeviceType);

                // Removes the startup folder, the device prefix plus "_v", ".frm" and "_build"
                // from the path, leaving the version number. For example, a path ending in
                // "_v1.25.frm" becomes 1.25. A path with any other shape fails to parse, and the
                // outer catch returns false.
                double filenameVersion = double.Parse(fwPath.Replace(rootFileName + devFileName + "_v", String.Empty).Replace(".frm", String.Empty).Replace("_build", String.Empty), CultureInfo.InvariantCulture);
                // Versions above 1.23 carry the extra type field. Because deviceTypeValid starts
                // as its negation, that field is read only for the first block.
                bool skipFirstValue = (filenameVersion > 1.23);

                try
                {
                    bool deviceTypeValid = !skipFirstValue;
                    while (true)
                    {
                        // A short read or a zero length ends the block list.
                        if (stream.Read(header, 0, 4) < 4)
                        {
                            break;
                        }

                        int length = BitConverter.ToInt32(header, 0);
                        if (length == 0)
                        {
                            break;
                        }

                        stream.Read(header, 0, 4);
                        // Counts both header words and the data; the type word is not counted. The
                        // total is later used as the progress denominator.
                        size += 4 + 4 + length;

                        if (deviceTypeValid == false)
                        {
                            deviceTypeValid = true;
                            stream.Read(header, 0, 4);
                            int firmwareType = BitConverter.ToInt32(header, 0);

                            bool isValid = false;
                            int deviceType = (int)dsp.DeviceType;

                            // Each accepted type code matches two device types. Any code not
                            // listed leaves isValid false, so the update is refused before any
                            // data is sent.
                            switch (firmwareType)
                            {
                                case 3:
                                    isValid = (deviceType == (int)DeviceType.Gonzo || deviceType == (int)DeviceType.ES210);
                                    break;
                                case 4:
                                    isValid = (deviceType == (int)DeviceType.Rage || deviceType == (int)DeviceType.ES100);
                                    break;
                                case 7:
                                    isValid = (deviceType == (int)DeviceType.SAVI || deviceType == (int)DeviceType.ES110);
                                    break;
                                case 8:
                                    isValid = (deviceType == (int)DeviceType.EX1260 || deviceType == (int)DeviceType.ES120);
                                    break;
                            }

                            if (isValid == false)
                            {
                                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "FWFileLoadError", "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.None, false, dsp.LabelString, false);
                                throw new Exception("Error Loading FW file");
                            }
                        }

                        // Skips the block data so the next header can be read. After the loop, the
                        // stream is rewound for the sending pass.
                        stream.Seek(length, SeekOrigin.Current);
                    }

                    stream.Seek(0, SeekOrigin.Begin);

                    bool blockChecksumSupported = false;
                    String currentFirmVersionString = dsp.FirmVersion;
                    double firmwareVersion = 0;
                    // FirmVersion is expected to look like "v1.050". Stripping the v gives 1.050,
                    // which is at least 1.049, so block checksums are enabled. An unknown version,
                    // or one without a v, leaves firmwareVersion at 0 and checksums off.
                    if (currentFirmVersionString.Equals("unknown") == false && currentFirmVersionString.Equals("Unknown") == false && currentFirmVersionString.Contains("v"))
                    {
                        currentFirmVersionString = dsp.FirmVersion.Replace("v", String.Empty);
                        firmwareVersion = double.Parse(currentFirmVersionString);
                        blockChecksumSupported = (firmwareVersion >= 1.049);
                    }


                    long firmwareStartAddress = Gonzo.GetFirmwareStartAddress(false, filenameVersion, firmwareVersion);

                    int sizeSoFar = 0;
                    deviceTypeValid = !skipFirstValue;
                    while (true)
                    {
                        if (stream.Read(header, 0, 4) < 4)
                        {
                            break;
                        }

                        int dataSize = BitConverter.ToInt32(header, 0);
                        if (dataSize == 0)
                        {
                            break;
                        }

                        stream.Read(header, 0, 4);

                        //Block size from the file
                        int fileBlockSize = BitConverter.ToInt32(header, 0);
                        
                        //Skip the device type
                        if (deviceTypeValid == false)
                        {
                            deviceTypeValid = true;
                            stream.Read(header, 0, 4);
                        }

                        // Sized for 'W', 8 address characters, 2037 data bytes as 4074 hex
                        // characters, and 2 checksum characters, which totals 4085. It is then
                        // rounded up to an even 4086.
                        int chunkAllocSize = 4085;
                        if (((chunkAllocSize / 2) * 2) != chunkAllocSize)
                        {
                            chunkAllocSize++;
                        }
                        byte[] chunk = new byte[2037];
                        byte[] output = new byte[chunkAllocSize];

                        int dataSent = 0;
                        ulong blockChecksumAccumulated = 0;
                        while (dataSent < dataSize)
                        {
                            // Each line's address is the block start plus the bytes already sent.
                            // Every block's address counts from the same firmwareStartAddress.
                            string firmwareAddress = string.Format("{0:X8}", firmwareStartAddress + dataSent);

                            int amountToSend = 0;

                            output[amountToSend++] = (byte)'W';

                            string s = firmwareAddress;
                            for (int i = 0; i < s.Length; i++)
                            {
                                char ch = s[i];
                                output[amountToSend++] = (byte)ch;
                            }

                            int diff = dataSize - dataSent;

                            if (2037 < diff)
                            {
                                diff = 2037;
                            }

                            stream.Read(chunk, 0, diff);

                            if (blockChecksumSupported)
                            {
                                for (int i = 0; i < diff; i++)
                                {
                                    // Adds up the raw data bytes, not the hex text, and keeps the
                                    // total to 32 bits. This is the value sent later in the 'C'
                                    // command.
                                    blockChecksumAccumulated += chunk[i];
                                    blockChecksumAccumulated &= 4294967295;
                                }
                            }

                            for (int i = 0; i < diff; i++)
                            {
                                string charOutput = string.Format("{0:X2}", chunk[i]);
                                output[amountToSend++] = (byte)charOutput[0];
                                output[amountToSend++] = (byte)charOutput[1];
                            }

                            int rollingSum = 0;
                            // Starts at index 1, so the leading 'W' is not included. Each step
                            // adds one byte and folds any carry back in with XOR: 0xF0 + 0x20 =
                            // 0x110 becomes 0x10 ^ 0x1 = 0x11.
                            for (int i = 1; i < amountToSend; i++)
                            {
                                rollingSum += output[i];
                                rollingSum = ((rollingSum & 0xFF) ^ (rollingSum >> 8));
                            }

                            string sum = string.Format("{0:X2}", rollingSum);
                            output[amountToSend++] = (byte)sum[0];
                            output[amountToSend++] = (byte)sum[1];

                            string chunkConvert = Encoding.ASCII.GetString(output, 0, amountToSend);
                            IDEForm.Instance.SendFWChunk(dsp, chunkConvert);
                            IDEForm.Instance.WaitMsecs(5);

                            dataSent += diff;


                            // The denominator is twice the summed block sizes. sizeSoFar grows by
                            // dataSent once after the write lines and again after the program
                            // command, so the bar covers both phases.
                            int percent = ((100 * (sizeSoFar + dataSent)) /
                                           (4 * size/2));
                            if (percent != percentcomplete)
                            {
                                // The whole IDE form is repainted only when the bar first passes
                                // 25 and 55 percent.
                                if (percentcomplete < 25 && percent >= 25) IDEForm.Instance.Refresh();
                                if (percentcomplete < 55 && percent >= 55) IDEForm.Instance.Refresh();

                                progressBar.SetValue(percent);
                                percentcomplete = percent;
                            }
                        }
                        sizeSoFar += dataSent;

                        if (blockChecksumSupported)
                        {
                            string checksumString = 'C' + string.Format("{0:X8}", blockChecksumAccumulated);
                            string ackNak = IDEForm.Instance.SendFWChecksum(dsp, checksumString);
                            // Both failure replies disconnect the device and show their own
                            // message before throwing. The catch below recognises the shared
                            // message text and does not show a second dialog.
                            if (ackNak.Contains("CNG"))
                            {
                                dsp.Disconnect();
                                const string failedMessage = "Firmware Update failed.\nRebooting the hardware before successfully updating FW may disable the unit.\nPlease try again.";
                                MessageBox.Show(IDEForm.Instance, failedMessage, "CSUpdate", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                throw new Exception("FW Block Write Failure. Abort Update.");
                            }
                            if (ackNak.Contains("ExceptionThrown"))
                            {
                                dsp.Disconnect();
                                const string timedOutMessage = "Firmware Update operation timed out. Try again";
                                MessageBox.Show(IDEForm.Instance, timedOutMessage, "CSUpdate", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                throw new Exception("FW Block Write Failure. Abort Update.");
                            }
                        }
                        
                        String message = "Processing. Do not turn off " + dsp.GetDeviceTypeString() + ".";
                        progressBar.SetTitle(message);

                        // Builds a frame with 0x02 at the start and 0x03 at the end. The checksum
                        // covers only the command characters between those two bytes.
                        int cptr = 0;
                        output[cptr++] = 0x02;

                        string startAddresssAsString = string.Format("{0:X8}", firmwareStartAddress);
                        string bytesToWriteString = string.Format("{0:X8}", dataSize);
                        string fileChunkSizeString = string.Format("{0:X8}", fileBlockSize);
                        // "P" is followed by three 8-digit hex fields: start address, block size
                        // from the file, and data byte count.
                        string programCommand = "P" + startAddresssAsString + fileChunkSizeString + bytesToWriteString;
                        for (int i = 0; i < programCommand.Length; i++)
                        {
                            char ch = programCommand[i];
                            output[cptr++] = (byte)ch;
                        }

                        int programSum = 0;
                        for (int i = 1; i < cptr; i++)
                        {
                            programSum += output[i];
                            programSum = ((programSum & 0xFF) ^ (programSum >> 8));
                        }
                        string programSumHex = string.Format("{0:X2}", programSum);
                        output[cptr++] = (byte)programSumHex[0];
                        output[cptr++] = (byte)programSumHex[1];

                        output[cptr++] = 0x03;

                        // Leaves out both framing bytes. The string sent is the 25 command
                        // characters plus the 2 checksum characters, which is 27 characters (cptr
                        // - 2).
                        string programLine = Encoding.ASCII.GetString(output, 1, cptr - 2);

                        // The starting fraction and step size handed to SendFWProcess, which moves
                        // the bar while the device programs the block.
                        double progVal = ((double)sizeSoFar / (size * 2));
                        int numUpdates = 2 * (size / 2037);
                        double timeInterval = ((1.0 / (numUpdates)));
                        timeInterval = (timeInterval / 10);

                        String reply = IDEForm.Instance.SendFWProcess(dsp, programLine, progressBar, progVal, timeInterval);
                        sizeSoFar += dataSent;

                        if (reply.Contains("FAIL"))
                        {
                            dsp.Disconnect();
                            ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "UpdateFailure",
                                                                     "CSUpdate", MessageBoxButtons.OK,
                                                                     MessageBoxIcon.Error, false, null, false);
                            throw new Exception("FW Block Write Failure. Abort Update.");
                        }

                        // A reply without "POK" returns false with no message. The finally block
                        // still closes the stream.
                        if (!reply.Contains("POK"))
                        {
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions carrying this exact text have already shown their own dialog.
                    if (!e.Message.Contains("FW Block Write Failure. Abort Update."))
                    {
                        ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "UpdateFailure", "CSUpdate",
                                                                 MessageBoxButtons.OK, MessageBoxIcon.Error, false, null, false);
                    }

                    IDEForm.Instance.finishGoOnlineUSB(dsp);
                    ApplicationLog.Error(e);
                    return false;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
                progressBar.SetValue(100);
                Thread.Sleep(100);
            }
            catch (Exception exception)
            {
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "UpdateFailure", "CSUpdate",
                                                         MessageBoxButtons.OK, MessageBoxIcon.Error, false, null, false);
                IDEForm.Instance.finishGoOnlineUSB(dsp);
                ApplicationLog.Error(exception);
                return false;
            }

            // Sends the done message on a fresh indirect connection, then disconnects again before
            // the reboot prompt.
            dsp.Disconnect();
            dsp.ConnectIndirect();
            dsp.SendProcessDoneMsg();
            dsp.Disconnect();
            progressBar.CanClose = true;
            progressBar.DoClose();

            IDEForm.Instance.Activate();
            // The reboot message is sent only if the device is disconnected at this point. True is
            // returned whichever button the user picks.
            if (MessageBox.Show(IDEForm.Instance, "Successful!\n\nChanges will take effect after rebooting.\nIs it OK to reboot device?", "CSUpdate", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                if (dsp.IsConnected == false)
                {
                    dsp.ConnectIndirect();
                    dsp.SendRebootMsg(-1);
                    dsp.Disconnect();
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Counts ShutdownDante calls that have not yet been matched by ReviveDante. It is changed
        /// only through Interlocked calls, so overlapping updates can share it.
        /// </summary>
        private int _danteUpdatesInProgress = 0; //use an atomic var

        public void ShutdownDante()
        {
            // Every call increments the counter and then calls the shutdown, even if the subsystem
            // is already down.
            System.Threading.Interlocked.Increment(ref _danteUpdatesInProgress);

            IDEForm.Instance.ShutdownDanteSubsystem();
        }

        public void ReviveDante()
        {
            int valueOfDanteUpdatesInProgress = System.Threading.Interlocked.Decrement(ref _danteUpdatesInProgress);//this returns the value after the decrement
            // A result of zero or less means no update still needs the subsystem stopped.
            if (valueOfDanteUpdatesInProgress <= 0)
            {
                IDEForm.Instance.ReviveDanteSubsystem(true);
            }

            //the counter must not stay below zero - restore it
            while (valueOfDanteUpdatesInProgress < 0)
            {
                // CompareExchange returns the old value. After a successful exchange from -1 to 0
                // it returns -1, so the loop runs once more, sees 0 and stops. The counter ends at
                // 0, not below it.
                valueOfDanteUpdatesInProgress = System.Threading.Interlocked.CompareExchange(ref _danteUpdatesInProgress, valueOfDanteUpdatesInProgress + 1, valueOfDanteUpdatesInProgress);
            }
        }
    }
}
