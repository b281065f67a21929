/*
 * Keeps a Gonzo node's port properties, right-edge group outlines and USB firmware upload in step
 * with its device and its diagram. A comma-separated netlist from the unit updates its port
 * properties and re-initialises other PowerShareX nodes that end up with a clashing value. The
 * outline methods turn the output configuration into vertical lines beside bridged or paired
 * channels, and they are redrawn whenever the node moves or its port spacing changes. The firmware
 * upload reads the .frm file twice: once to check device type and total size, then to stream each
 * record as hex write commands, verify it, and finish with a process/done exchange.
 */
using Norvivex.LegoLib;
using Norvivex.Creator;
using Norvivex.Creator.General;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Net.Define;
using System.Threading;
using Northwoods.Go;
using System.Management;
using System.Drawing;
using System.Runtime.CompilerServices;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Devices;
using System.Diagnostics.Tracing;

namespace Norvivex.Creator.Nodes
{
    public partial class Gonzo : NetworkNode
    {
        /// <summary>
        /// Parses replies of the form "{KEY=value,KEY=value};\0" and applies only the keys ME, MA
        /// and IP, all matched exactly and case-sensitively; any other key, or a part without
        /// exactly one '=', is ignored.
        /// </summary>
        public void DeserializeNetListForIpAddressTable(String netlist)
        {
            // Only PowerShareX units carry this table, so on any other node the netlist is
            // ignored.
            if (!this.IsPowerShareX)
            {
                return;
            }

            try
            {
                string sanitizedCommalist = netlist;
                // Only the opening brace and the exact "};\0" terminator are removed; a bare "};"
                // with no trailing NUL stays in the last value and reaches int.Parse as it is.
                if (sanitizedCommalist.Contains("{"))
                {
                    sanitizedCommalist = netlist.Replace("{", "");
                }
                if (sanitizedCommalist.Contains("};"))
                {
                    sanitizedCommalist = sanitizedCommalist.Replace("};\0", "");
                }
                string[] parts = sanitizedCommalist.Split(',');
                foreach (string part in parts)
                {
                    if (part.Contains("="))
                    {
                        string[] fields = part.Split('=');

                        // A part such as "MA=5=6" splits into three fields and is skipped rather
                        // than half-applied.
                        if (fields.Length == 2)
                        {
                            CreatorProperty prop = null;

                            if (fields[0] == "ME")
                            {
                                prop = GetProperty(PROP_MONITOR_PORT);

                                if (prop != null)
                                {
                                    prop.SetValue(fields[1]);
                                }
                            }
                            else if (fields[0] == "MA")
                            {
                                prop = GetProperty(PROP_IP_PORT);

                                if (prop != null)
                                {
                                    // The clash list is fetched before this node's own value
                                    // changes. Matches that share this node's IPAddress, including
                                    // this node itself, are skipped below. A non-numeric value
                                    // makes int.Parse throw into the outer catch, so the remaining
                                    // parts of the netlist are not applied.
                                    IEnumerable<Gonzo> conflictingPsxs = IDEForm.Instance.GetPsxWithDuplicatePorts(int.Parse(fields[1]));

                                    prop.SetValue(fields[1]);

                                    foreach (Gonzo psx in conflictingPsxs)
                                    {
                                        if (psx.IPAddress != IPAddress)
                                        {
                                            // Each clashing node with a different address is given
                                            // a new port number, so the value read from this
                                            // device wins.
                                            psx.InitializePortNumber();
                                        }
                                    }
                                }

                            }
                            else if (fields[0] == "IP")
                            {
                                // The IP key writes PROP_SERIAL_PORT_NUMBER and checks for clashes
                                // in the serial-port list, using the same rules as the MA branch.
                                prop = GetProperty(PROP_SERIAL_PORT_NUMBER);

                                if (prop != null)
                                {
                                    IEnumerable<Gonzo> conflictingPsxs = IDEForm.Instance.GetPsxWithDuplicateSerialPorts(int.Parse(fields[1]));
                                    prop.SetValue(fields[1]);

                                    foreach (Gonzo psx in conflictingPsxs)
                                    {
                                        if (psx.IPAddress != IPAddress)
                                        {
                                            psx.InitializePortNumber();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A bad netlist is only logged; properties already set from earlier parts keep
                // their new values.
                ApplicationLog.Error(ex);
            }
        }


        /////////////////////////////// Gonzo-specific drawing of graphic outlines

        private GoDrawing CreateGraphicOutline(int index, int numLinks)
        {
            // Builds one unselectable vertical line just right of the node. It starts beside right
            // port index-1 (zero-based) and covers numLinks ports.
            GoDrawing rtn = new GoDrawing();
            rtn.Pen = solidPen;

            float xr = this.Bounds.Right;
            if (IsPowerShareX)
            {
                xr += 6;
            }
            // Port bounds and spacing must be current before the first and last ports are read
            // below; otherwise the line length would come from stale positions.
            this.UpdateRightPorts();
            // Need to update the port gaps before getting the last port's bounds.
            float yt = this.Bounds.Top + 40 + (index - 1) * 16;
            // With index 5 and numLinks 2, firstPort is 4 and lastPort is 5, so the line runs from
            // port 4 to port 5.
            int firstPort = index - 1;
            int lastPort = firstPort + numLinks - 1;
            NodePort firstRightPort = this.RightPorts[firstPort];
            NodePort lastRightPort = this.RightPorts[lastPort];
            if (this.RightPortSpacingArray != null)
            {
                var portGap = RightPortSpacingArray.Take(index).ToArray().Sum();
                // The gaps in the first index entries of the spacing array are added as extra
                // 16-unit rows. With index 3 and spacing [0,1,0,…], portGap is 1 and yt = Top + 40
                // + (1 + 2) * 16 = Top + 88.
                yt = this.Bounds.Top + 40 + (portGap + index - 1) * 16;
            }
            float yb = 0;
            if (lastRightPort != null && firstRightPort != null)
            {
                // The length is the distance between the bottoms of the first and last port, so a
                // one-port group gives a zero-length line.
                yb = lastRightPort.Bounds.Bottom - firstRightPort.Bounds.Bottom;
            }

            rtn.StartAt(xr, yt);
            rtn.LineTo(xr, yt + yb);
            rtn.Selectable = false;

            return rtn;
        }


        // Parameter should be 1, 3, 5 or 7
        public void SetGroupOutlineVisibility(int groupIndex, int range, bool visible)
        {
            // With no view or document there is nothing to add to or remove from, so the call has
            // no effect.
            if (base.View == null || base.View.Document == null)
            {
                return;
            }

            // Group indices are the 1-based first channel of a pair; any value other than 1, 3, 5
            // or 7 does nothing. Each case removes the old line before optionally adding a freshly
            // built one, so no group ever has two outlines in the document.
            switch (groupIndex)
            {
                case 1:
                    if (base.View.Document.Contains(this.outLine1))
                    {
                        base.View.Document.Remove(this.outLine1);
                    }

                    if (visible)
                    {
                        outLine1 = CreateGraphicOutline(1, range);
                        base.View.Document.Add(this.outLine1);
                    }
                    break;

                case 3:
                    if (base.View.Document.Contains(this.outLine3))
                    {
                        base.View.Document.Remove(this.outLine3);
                    }

                    if (visible)
                    {
                        outLine3 = CreateGraphicOutline(3, range);
                        base.View.Document.Add(this.outLine3);
                    }
                    break;

                case 5:
                    if (base.View.Document.Contains(this.outLine5))
                    {
                        base.View.Document.Remove(this.outLine5);
                    }

                    if (visible)
                    {
                        outLine5 = CreateGraphicOutline(5, range);
                        base.View.Document.Add(this.outLine5);
                    }
                    break;

                case 7:
                    if (base.View.Document.Contains(this.outLine7))
                    {
                        base.View.Document.Remove(this.outLine7);
                    }

                    if (visible)
                    {
                        outLine7 = CreateGraphicOutline(7, range);
                        base.View.Document.Add(this.outLine7);
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes all four group outlines from the document. The fields keep their references, so
        /// SetGroupOutlineVisibility can still check and remove them later.
        /// </summary>
        public void UndrawProjViewAuxLines()
        {
            if (base.View == null || base.View.Document == null)
            {
                return;
            }
            if (outLine1 != null && base.View.Document.Contains(this.outLine1))
            {
                base.View.Document.Remove(this.outLine1);
            }
            if (outLine3 != null && base.View.Document.Contains(this.outLine3))
            {
                base.View.Document.Remove(this.outLine3);
            }
            if (outLine5 != null && base.View.Document.Contains(this.outLine5))
            {
                base.View.Document.Remove(this.outLine5);
            }
            if (outLine7 != null && base.View.Document.Contains(this.outLine7))
            {
                base.View.Document.Remove(this.outLine7);
            }

        }
        /// <summary>
        /// Rebuilds every outline from the current output configuration. Moved, the port-gap menu
        /// handlers and ModifyPortSpacing call it, because outline positions depend on node
        /// position and port spacing.
        /// </summary>
        public void ReDrawGroupOutline()
        {
            // Update outlines. 
            if (gonzoOutput == null || gonzoOutput.Length == 0)
            {
                return;
            }

            // Existing lines are cleared first, so a pair switched back to Independent loses its
            // outline.
            UndrawProjViewAuxLines();

            InitOutputConfig();
            if (_outputConfigList == null) return;

            int l = gonzoOutput.Length;

            // Only channels that both have output entries and exist on the device are considered.
            if (l > NumChannels) l = NumChannels;

            // Walks channels in pairs. With 8 channels, if entry 0 is Bridged_Parallel, group 1
            // spans 4 ports and the extra i += 2 makes the next check entry 4. If entry 4 is any
            // other non-Independent type, group 5 spans 2 ports, and entry 6 is checked last.
            // Independent pairs get no outline.
            for (int i = 0; i < l; i += 2)
            {
                if (_outputConfigList[i] == OutputConfigType.Bridged_Parallel ||
                    _outputConfigList[i] == OutputConfigType.Bridged_Parallel_70V ||
                    _outputConfigList[i] == OutputConfigType.Bridged_Parallel_100V)
                {
                    SetGroupOutlineVisibility(i + 1, 4, true);
                    i += 2;
                }
                else if (_outputConfigList[i] != OutputConfigType.Independent &&
                    _outputConfigList[i] != OutputConfigType.Independent_70V &&
                    _outputConfigList[i] != OutputConfigType.Independent_100V)
                {
                    SetGroupOutlineVisibility(i + 1, 2, true);
                }

            }
        }

        public void Moved()
        {
            // A disposed node has no view left to redraw into.
            if (IsDisposed)
                return;

            ReDrawGroupOutline();
        }

        protected override void OnMenuSetPortGap(object sender, EventArgs args)
        {
            base.OnMenuSetPortGap(sender, args);
            ReDrawGroupOutline();
        }

        protected override void OnMenuClearPortGap(object sender, EventArgs args)
        {
            base.OnMenuClearPortGap(sender, args);
            ReDrawGroupOutline();
        }


        public override bool ModifyPortSpacing(PortAlign portAlign, int portIndex, int delta, bool allowPinch)
        {
            // Outlines are redrawn only when the base call reports that the spacing actually
            // changed.
            bool rtn = base.ModifyPortSpacing(portAlign, portIndex, delta, allowPinch);
            if (rtn)
            {
                ReDrawGroupOutline();
            }

            return rtn;
        }

        public override void AdoptGatewaySettings(string address, int mask, string actualTitle)
        {
            // Only the mask and gateway address are stored; actualTitle is not used here.
            GatewayMask = mask;
            Gateway = address;
        }

        public override bool ThreadedUpdateEnabled => true;

        /// <summary>
        /// Returns true only when the whole file has been sent and the closing reconnect/done
        /// sequence has run. Early returns inside the upload skip that closing sequence.
        /// </summary>
        private bool UploadUsbFwFile(string fwPath, IProgress progressBar)
        {

            // A network (non-USB) online session cannot be used for a USB upload.
            if (IDEForm.Instance.IsOnline && !IDEForm.Instance.IsOnlineUSB)
            {
                return false;
            }

            if (progressBar == null)
            {
                Console.WriteLine("In UploadFWFile: ProgressBar is null, abort");
                return false;
            }

            int percentComplete = 0;

            if (!IDEForm.Instance.IsUSBConnectionPresent || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.UsbDisconnected))
            {
                return false;
            }


            // HandleUpdateFailed throws, and this call sits outside both try blocks, so a missing
            // file ends the method with an exception to the caller.
            if (!File.Exists(fwPath) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.FileMissingUsb))
            {
                HandleUpdateFailed(ErrorMessageFactory.Instance.GetMessage("FWFileLoadError"),
                    "Error Locating FW file");
            }

            int totalSize = 0;
            bool succeeded = true;


            if (IDEForm.Instance.IsOnlineUSB)
            {
                // The USB online session is closed before raw firmware commands are sent over the
                // same link.
                Disconnect();
            }

            try
            {

                progressBar.SetValue(0);
                progressBar.SetLabel("USB FW File Send to " + LabelString);

                FileStream fs = new FileStream(fwPath, FileMode.Open, FileAccess.Read);
                byte[] lenBytes = new byte[4];;
                byte[] flashStartBytes = new byte[4];

                string p = Application.StartupPath + "\\";
                string boardType = GetFwStringFromDeviceType(DeviceType);
                // The file version is taken from the file name, which is expected to be
                // StartupPath + board + "_v" + version + optional "_build" + ".frm".
                // "<board>_v1.25_build.frm" gives 1.25. A name in any other shape fails
                // double.Parse and lands in the outer catch.
                double fileVersion = double.Parse(fwPath.Replace(p + boardType + "_v", string.Empty).Replace(".frm", string.Empty).Replace("_build", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
                // Files newer than 1.23 carry an extra 4-byte device-type word after the first
                // record's header; older files have none.
                bool IsMinPlus = fileVersion > 1.23;
                try
                {
                    // When first is false, the device-type word of the current record still has to
                    // be read. Setting it to !IsMinPlus means older files never read one.
                    bool first = !IsMinPlus;

                    bool zeroLengthFile = FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.ZeroLengthFile);

                    // The first pass only validates the device type and totals the size for
                    // progress, then rewinds. Each record is a 4-byte little-endian length, a
                    // 4-byte write-block address and len payload bytes.
                    while (true)
                    {
                        if (fs.Read(lenBytes, 0, 4) < 4)
                        {
                            break;
                        }
                        // Little-endian assembly: bytes 10 27 00 00 give 0x2710 = 10000.
                        int len = (lenBytes[3] << 24) + (lenBytes[2] << 16) + (lenBytes[1] << 8) + lenBytes[0];
                        if (len == 0)
                        { 
                            break;
                        }
                        // The forced zero-length error ends the loop before any record is counted
                        // or sent.
                        if (zeroLengthFile)
                        {
                            break;
                        }

                        fs.Read(flashStartBytes, 0, 4);

                        // The size includes the 8 header bytes, but not the device-type word.
                        totalSize += 8 + len;

                        if (!first)
                        {
                            first = true;

                            // Read device type
                            fs.Read(flashStartBytes, 0, 4);
                            int fileDeviceType = (flashStartBytes[3] << 24) + (flashStartBytes[2] << 16) + (flashStartBytes[1] << 8) + flashStartBytes[0];

                            bool VersionMatches = false;
                            // Only type codes 3, 4, 7 and 8 are accepted, each for two specific
                            // device types; any other code leaves VersionMatches false and fails
                            // the update.
                            switch (fileDeviceType)
                            {
                                case 3:
                                    VersionMatches = (DeviceType == DeviceTypes.GONZO8x8 || DeviceType == DeviceTypes.PM8500);
                                    break;
                                case 4:
                                    VersionMatches = (DeviceType == DeviceTypes.PM8250 || DeviceType == DeviceTypes.PM8250N);
                                    break;
                                case 7:
                                    VersionMatches = (DeviceType == DeviceTypes.GONZO4x4 || DeviceType == DeviceTypes.PM4500);
                                    break;
                                case 8:
                                    VersionMatches = (DeviceType == DeviceTypes.PM4250 || DeviceType == DeviceTypes.PM4250N);
                                    break;
                            }

                            if (!VersionMatches || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.DeviceTypeMismatch))
                            {
                                HandleUpdateFailed(ErrorMessageFactory.Instance.GetMessage("FWFileLoadError"),
                                    "Error Loading FW file");
                            }
                        }
                        fs.Seek(len, SeekOrigin.Current);
                    }
                    // The file is rewound so the sending pass starts again at the first record.
                    fs.Seek(0, SeekOrigin.Begin);

                    bool addCheckSum = false;

                    var fwString = FirmVersion;
                    double fwVersion = 0;
                    // The running payload checksum is only sent when the unit's current firmware
                    // parses as 1.049 or later. "v1.050" becomes 1.05, which enables it.
                    // "unknown", the unknown marker, or a string without "v" leaves fwVersion at 0
                    // and skips checksums.
                    if (!fwString.Equals("unknown") &&
                        !fwString.Equals(UnkownFirmVersion) &&
                        fwString.Contains("v"))
                    {
                        fwString = FirmVersion.Replace("v", string.Empty);

                        fwVersion = double.Parse(fwString, System.Globalization.CultureInfo.InvariantCulture);

                        addCheckSum = (fwVersion >= 1.049);
                    }


                    // Every chunk address below is this start address plus the offset within the
                    // current record, so each record is written from the same base address.
                    long flashStartAddress = GetFirmwareStartAddress(false, fileVersion, fwVersion);

                    int current = 0;
                    first = !IsMinPlus;
                    while (true)
                    {
                        if (fs.Read(lenBytes, 0, 4) < 4)
                        {
                            break;
                        }
                        int len = (lenBytes[3] << 24) + (lenBytes[2] << 16) + (lenBytes[1] << 8) + lenBytes[0];
                        // Go over zero size len or null file.
                        if (len == 0)
                        {
                            break;
                        }
                        if (zeroLengthFile)
                        {
                            break;
                        }
                        fs.Read(flashStartBytes, 0, 4);

                        int writeBlockAddress = (flashStartBytes[3] << 24) + (flashStartBytes[2] << 16) + (flashStartBytes[1] << 8) + flashStartBytes[0];

                        if (!first)
                        {
                            first = true;

                            // Skip the device type; it was already checked.
                            fs.Read(flashStartBytes, 0, 4);
                        }

                        // 4085 is one 'W', 8 address characters, 2 × 2037 hex characters and 2
                        // checksum characters. Being odd, it is rounded up to 4086.
                        int size = 4085;
                        if (size / 2 * 2 != size)
                        {
                            size++;
                        }


                        byte[] buf = new byte[2037];
                        byte[] msg = new byte[size];
                        int index;
                        // The 32-bit payload checksum is declared inside the loop, so it covers
                        // only the current record.
                        ulong checkSum = 0;

                        // Each pass sends one "W" + 8-hex-digit address + hex payload +
                        // 2-hex-digit checksum command of at most 2037 raw bytes.
                        for (index = 0; index < len; )
                        {
                            var addrStr = string.Format("{0:X8}", flashStartAddress + index);
                            int j = 0;

                            msg[j++] = (byte)'W';

                            foreach (var c in addrStr)
                            {
                                msg[j++] = (byte)c;
                            }

                            int chunkLength = len - index;
                            if (2037 < chunkLength)
                            {
                                chunkLength = 2037;
                            }

                            fs.Read(buf, 0, chunkLength);

                            if (addCheckSum)
                            {
                                for (int i1 = 0; i1 < chunkLength; i1++)
                                {
                                    checkSum += buf[i1];
                                    checkSum &= 0xFFFFFFFF;
                                }
                            }

                            for (int i = 0; i < chunkLength; i++)
                            {
                                string byteHex = string.Format("{0:X2}", buf[i]);
                                msg[j++] = (byte)byteHex[0];
                                msg[j++] = (byte)byteHex[1];
                            }

                            int chkSum = 0;

                            // The checksum skips the leading 'W' and folds the carry back into the
                            // low byte after each add. A running value of 0x1A3 becomes 0xA3 ^
                            // 0x01 = 0xA2, so it always stays within one byte.
                            for (int i = 1; i < j; i++)
                            {
                                chkSum += msg[i];
                                chkSum = ((chkSum & 0xff) ^ (chkSum >> 8));
                            }

                            var chkSumStr = string.Format("{0:X2}", chkSum);
                            msg[j++] = (byte)chkSumStr[0];
                            msg[j++] = (byte)chkSumStr[1];
                            string sendCommand = System.Text.Encoding.ASCII.GetString(msg, 0, j);


                            if (FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.WriteBlockFailed))
                            {
                                throw new System.Net.Sockets.SocketException(10060);
                            }

                            IDEForm.Instance.SendFWChunk(this, sendCommand);
                            IDEForm.Instance.WaitMsecs(5); // milliseconds delay to allow the arm9 to catchup

                            index += chunkLength;


                            // Writing fills the first half of the bar, because each record is
                            // counted twice in 2 * totalSize. With totalSize 10000 and 9992 bytes
                            // written, newValue is 49.
                            int newValue = (100 * (current + index) / (2 * totalSize));

                            if (newValue != percentComplete)
                            {
                                progressBar.SetValue(newValue);
                                percentComplete = newValue;
                            }
                        }
                        // current is advanced here for the write half and again after
                        // SendFWProcess for the processing half.
                        current = current + index;

                        if (addCheckSum)
                        {
                            string checkSumString = "C" + string.Format("{0:X8}", checkSum);
                            string checksumReply = IDEForm.Instance.SendFWChecksum(this, checkSumString);
                            // A "CNG" reply means the unit's checksum differs; "ExceptionThrown"
                            // means the exchange timed out. Both throw the block-write failure
                            // handled by the inner catch.
                            if (checksumReply.Contains("CNG") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.ChecksumFailed))
                            {
                                HandleUpdateFailed("Firmware Update failed.\nRebooting the hardware before successfully updating FW may disable the unit.\nPlease try again.",
                                    "FW Block Write Failure. Abort Update.");
                            }
                            else if (checksumReply.Contains("ExceptionThrown") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoChecksumResponse))
                            {
                                HandleUpdateFailed("Firmware Update operation timed out. Try again",
                                    "FW Block Write Failure. Abort Update.");
                            }
                        }

                        var deviceText = "Processing. Do not turn off " + GetDeviceTypeString() + ".";
                        progressBar.SetTitle(deviceText);

                        // Done command
                        int msgIndex = 0;
                        // The done command reuses msg: STX, "P" + base address + write-block
                        // address + length in 8 hex digits each, a folded checksum from 'P'
                        // onward, then ETX.
                        msg[msgIndex++] = 0x02; // start of header

                        String hxStartAddress = string.Format("{0:X8}", flashStartAddress);
                        String hxLen = string.Format("{0:X8}", len);
                        String hxWriteBlockAddress = string.Format("{0:X8}", writeBlockAddress);

                        var doneString = "P" + hxStartAddress + hxWriteBlockAddress + hxLen;

                        foreach (var c in doneString)
                        {
                            msg[msgIndex++] = (byte)c;
                        }


                        int chkSum2 = 0;
                        for (int i = 1; i < msgIndex; i++)
                        {
                            chkSum2 += msg[i];
                            chkSum2 = ((chkSum2 & 0xff) ^ (chkSum2 >> 8));
                        }


                        var chkSum2String = string.Format("{0:X2}", chkSum2);
                        msg[msgIndex++] = (byte)chkSum2String[0];
                        msg[msgIndex++] = (byte)chkSum2String[1];
                        msg[msgIndex++] = 0x03; // end of message
                        // Offset 1 and length msgIndex - 2 drop the STX and ETX, so only "P…" plus
                        // the checksum is sent.
                        string sendCommand2 = System.Text.Encoding.ASCII.GetString(msg, 1, msgIndex - 2);

                        // Progress during processing starts where the write half ended. With
                        // totalSize 10000, chunkAmount is 2 * 4 = 8, and each step is 1/8/10 =
                        // 0.0125 of the bar.
                        double start = current / (double)(totalSize * 2);

                        int chunkAmount = 2 * (totalSize / 2037);
                        double stepAmount = (1d / chunkAmount);
                        stepAmount = stepAmount / 10;

                        if (FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoVerifyResponse))
                        {
                            throw new System.Net.Sockets.SocketException(10060);
                        }

                        var result = SendFWProcess(sendCommand2, progressBar, start, stepAmount);

                        current = current + index;

                        // These returns leave through the finally, which closes the file, so the
                        // closing reconnect and done messages below are not sent.
                        if (result.Contains("FAIL") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.VerifyFailed))
                        {
                            progressBar.SetLabel("Block Write Failure");
                            return false;
                        }

                        if (!result.Contains("POK") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.DoneFailed))
                        {
                            // failure
                            return false;
                        }
                    }

                }
                catch (Exception ex2)
                {
                    // Only failures raised by HandleUpdateFailed with the block-write message
                    // return the UI to the USB online state and are logged. Every other exception
                    // here, including a device-type mismatch, just returns false.
                    if (ex2.Message.Contains("FW Block Write Failure. Abort Update."))
                    {
                        // Ensure we revert back to online state and display error
                        IDEForm.Instance.BeginInvoke((Action)(() =>
                        {
                            IDEForm.Instance.finishGoOnlineUSB(this);
                        }));
                        ApplicationLog.Error(ex2);
                    }
                    return false;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }

                progressBar.SetValue(100);
                Thread.Sleep(100);
            }
            catch (Exception ex1)
            {
                // Failures outside the inner try, such as opening the file or parsing its version,
                // still run the reconnect and done sequence below, with the result false.
                ApplicationLog.Error(ex1);
                succeeded = false;
            }

            // A fresh indirect connection is opened only to send the process-done message, then
            // closed again.
            Disconnect();
            ConnectIndirect();
            SendProcessDoneMsg();
            Disconnect();

            return succeeded;
        }

        public void RebootAfterUsbFirmwareUpdate()
        {
            DialogResult f = MessageBox.Show("Successful!\n\nChanges will take effect after rebooting.\nIs it OK to reboot device?", "CSUpdate", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

            if (f == DialogResult.OK)
            {
                // An already connected node returns here without sending a reboot.
                if (this.IsConnected)
                    return;
                this.ConnectIndirect();
                // -1 asks for the default reboot delay.
                this.SendRebootMsg(-1);	//Use default reboot time
                this.Disconnect();
            }
        }

        //need to ensure code calling this is running in another thread
        void ShowMessageBoxFromBackgroundThread(string message, string caption)
        {
            // BeginInvoke queues the box on the form's UI thread and returns at once, so the
            // caller does not wait for the user to close it.
            IDEForm.Instance.BeginInvoke((Action)(() =>
            {
                MessageBox.Show(IDEForm.Instance, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }

        /// <summary>
        /// Disconnects, shows the message on the UI thread and then always throws. Callers in
        /// UploadUsbFwFile rely on the exception text to tell block-write failures from other
        /// errors.
        /// </summary>
        void HandleUpdateFailed(string message, string exceptionMessage, string caption = "CSUpdate")
        {
            this.Disconnect();
            ShowMessageBoxFromBackgroundThread(message, caption);
            throw new Exception(exceptionMessage);
        }
    }
}
