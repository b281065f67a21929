/*
 * Updates a device's firmware through one of three routes. The first is a USB upload. The second
 * is an HTTP upload for PowerShareX units. The third is a chunked protocol of hex-encoded text
 * lines sent through IDEForm.Instance. On the chunked route, the file is read twice: a first pass
 * checks the chunk records and the device type and totals the sizes for progress, then a second
 * pass sends "W" write lines, an optional "C" checksum, and a "P" program command per chunk. The
 * PowerShareX route posts a cached copy of the file, then repeats UDP discovery until the unit
 * with this node's MAC reports the target build. Three small builders return NUL-terminated LAUNCH
 * and GETIPADDRESSTABLE command strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.UDP;
using Norvivex.Creator.Nodes.Devices;
using static Norvivex.Creator.Views.HardwareManagerForm;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes
{
    public partial class Gonzo : NetworkNode
    {
        protected override bool DoThreadedUpdateBody(string fwPath, IProgress progressBar, FileVersion currentVersion, string targetVersion)
        {
            string statusString = string.Empty;
            // The EQ file is updated before any route is chosen, so the USB route gets it as well.
            this.UpdateEQFile(progressBar);

            try
            {
                if(IDEForm.Instance.IsUSBConnectionPresent)
                {
                    // The USB route returns straight away, so the reconnect and done message at
                    // the end of this method are skipped.
                    return this.UploadUsbFwFile(fwPath, progressBar);
                }

                progressBar.SetValue(0);
                progressBar.SetLabel("FW File Send to " + LabelString + " [" + IPAddress + "]");
                progressBar.SetTitle("Firmware Update for " + LabelString);
                // The given path is kept so the inner finally can tell a cached PowerShareX copy
                // (which it deletes) from the caller's file (which it keeps).
                string givenFwPath = fwPath;

                if (IsPowerShareX)
                {
                    // CopyPsxFwFile returns the path of a copy in a per-IP cache folder. If the
                    // copy fails, it returns the same path it was given.
                    fwPath = this.CopyPsxFwFile(fwPath);
                }

                FileStream fs = new FileStream(fwPath, FileMode.Open, FileAccess.Read);
                int totalDataSize = 0;
                int sentSize = 0;
                int newValue = 0;
                bool isGONZO = false;
                bool isLITTLETON = false;

                byte[] byteLen = new byte[4];

                string iniPath = Application.StartupPath + @"\";
                string fwString = GetFwStringFromDeviceType(DeviceType);
                // These three replacements strip the folder, the firmware string with "_v", ".frm"
                // and "_build", leaving only the version text. For example, startup folder +
                // firmware string + "_v1.25.frm" becomes "1.25".
                string binFileName = fwPath.Replace(iniPath + fwString + "_v", string.Empty);
                binFileName = binFileName.Replace(".frm", string.Empty);
                binFileName = binFileName.Replace("_build", string.Empty); //PSX

                bool useRamAddress = false;
                double firmVer = 0; //Not upgraded

                // These device types always use the RAM layout, so their file name is never parsed
                // as a version.
                if (DeviceType == DeviceTypes.PS404D || DeviceType == DeviceTypes.PS604D) //PMK
                {
                    useRamAddress = true;
                }
                else if (DeviceType == DeviceTypes.PSX1204D || DeviceType == DeviceTypes.PSX2404D || DeviceType == DeviceTypes.PSX4804D)
                {
                    useRamAddress = true;
                }
                else
                {
                    // The invariant culture makes "1.25" parse with a dot whatever the machine
                    // locale. A name that is not a number throws here, before either pass runs.
                    firmVer = double.Parse(binFileName, CultureInfo.InvariantCulture);  
                    
                    // With 1.23 the layout stays off, while with 1.24 it is on. The flag decides
                    // whether the first chunk carries a device type word and which start address
                    // is used.
                    if (firmVer > 1.23) //Greater than user upgraded newest environment
                    {
                        //useRamAddress == true if v1.24 or greater.
                        useRamAddress = true;
                    }
                }

                try
                {
                    if (IsPowerShareX)
                    {
                       // Blocks on the async upload. The inner finally still runs after this
                       // return, so the cached copy is deleted once the upload has finished.
                       return UploadFwFileForPowerShareX(fwPath, progressBar, currentVersion, targetVersion).Result;
                    }

                    // First pass over the file. It adds up the chunk sizes for the progress math
                    // and checks the device type word, without sending anything. A chunk record is
                    // a 4-byte size, a 4-byte address, then the data. Under the RAM layout, the
                    // first chunk also has a 4-byte device type word. A file that ends before the
                    // zero size is rejected here, before anything is sent.
                    bool firmStarted = !useRamAddress;
                    int chunkSize;
                    while(true)
                    {
                        if (fs.Read(byteLen, 0, 4) < 4)
                            throw new EndOfStreamException("Error Loading FW file");
                        // Little-endian 32-bit decode: bytes 00 40 00 00 give 0x4000, which is
                        // 16384.
                        chunkSize = (byteLen[3] << 24) + (byteLen[2] << 16) + (byteLen[1] << 8) + byteLen[0];

                        if (chunkSize == 0 || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.ZeroLengthFile))
                            break;
                        // The chunk's address word is read only to move past it. The first pass
                        // needs just the sizes.
                        fs.Read(byteLen, 0, 4);
                        totalDataSize += chunkSize;

                        if (!firmStarted)
                        {
                            firmStarted = true; //once firmware header is corrected, it will be checked at once even if retry is needed.
                            // The type word comes after the address and is not counted in
                            // chunkSize. This is why the Seek below still lands on the next
                            // record.
                            fs.Read(byteLen, 0, 4);
                            int deviceType = (byteLen[3] << 24) + (byteLen[2] << 16) + (byteLen[1] << 8) + byteLen[0];
                            
                            bool isMatchedDevice = false;
                            // Maps the file's type code to the device types that accept it. Any
                            // other code leaves isMatchedDevice false. Codes 9 and 10 also set
                            // flags that later turn off checksum support and change the start
                            // address.
                            switch (deviceType)
                            {
                                //TypeCode of Demeter
                                case 3://Expected NAC-3000Di
                                    {
                                        isMatchedDevice = (DeviceType == DeviceTypes.NAC3000Di || //3
                                                            DeviceType == DeviceTypes.NAC3000Di_DMK); //5
                                        break;
                                    }
                                case 4://Expected NAC-6000Di
                                    {
                                        isMatchedDevice = (DeviceType == DeviceTypes.NAC6000Di || //4
                                                            DeviceType == DeviceTypes.NAC6000Di_DMK); //6
                                        break;
                                    }
                                case 7://Expected NAC-3120
                                    {
                                        isMatchedDevice = (DeviceType == DeviceTypes.NAC3120 || //8
                                                                DeviceType == DeviceTypes.NAC3120_WARP); //10
                                        break;
                                    }
                                case 8://Expected NAC-6220
                                    {
                                        isMatchedDevice = (DeviceType == DeviceTypes.NAC6220 || //9
                                                                DeviceType == DeviceTypes.NAC6220_WARP); //11
                                        break;
                                    }
                                case 9://Expected Gonzo
                                    {
                                        isMatchedDevice = (DeviceType == DeviceTypes.NAC2300 || //18
                                                            DeviceType == DeviceTypes.NAC1200); //17
                                        isGONZO = true;
                                        break;
                                    }
                                case 10://Expected Littleton
                                    {
                                        isMatchedDevice = (
                                                            DeviceType == DeviceTypes.MA206D || //19
                                                            DeviceType == DeviceTypes.MA406D || //20
                                                            DeviceType == DeviceTypes.MA106Di); //21
                                        isLITTLETON = true;
                                        break;
                                    }
                            }
                            // A mismatch shows the load error and throws. The inner catch then
                            // returns false before any data is sent.
                            if(!isMatchedDevice || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.DeviceTypeMismatch))
                            {
                                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "FWFileLoadError", "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.None, false, this.LabelString, false);
                                throw new Exception("Error Loading FW file");
                            }
                        }

                        // Skips the chunk data to reach the next size word.
                        fs.Seek(chunkSize, SeekOrigin.Current);
                    }

                    // Rewinds the file so the sending pass starts again at the first record.
                    fs.Seek(0, SeekOrigin.Begin);

                    int maxDataSize = 16 * 1024;
                    bool supportsChecksum = false;
                    string firmVerString = FirmVersion;
                    double deviceFirmVer = 0;
                    // A device version is parsed only from text such as "v1.050". Unknown versions
                    // leave deviceFirmVer at 0, so there is no checksum and the start address gets
                    // a zero version.
                    if (!firmVerString.Equals("unknown") && !firmVerString.Equals(UnkownFirmVersion) && firmVerString.Contains("v"))
                    {
                        firmVerString = FirmVersion.Replace("v", string.Empty);
                        deviceFirmVer = double.Parse(firmVerString, CultureInfo.InvariantCulture);
                        if (!isGONZO && !isLITTLETON)
                        {
                            // For example, "v1.050" parses to 1.05, which is at least 1.049, so
                            // each chunk ends with a "C" checksum exchange. Gonzo and Littleton
                            // images never do.
                            supportsChecksum = deviceFirmVer >= 1.049;
                        }
                    }

                    // 16384 - 14 leaves 16370 raw bytes per W line.
                    maxDataSize -= 14;
                    // writeAddress never changes. Each chunk or bank is written into the same area
                    // from offset 0, and the P command then tells the device the real header
                    // address.
                    long writeAddress = GetFirmwareStartAddress(isGONZO, firmVer, deviceFirmVer);

                    // Reset so the sending pass skips the first chunk's type word just as the
                    // first pass did.
                    firmStarted = !useRamAddress;
                    int bankSize = 5 * 1024 * 1024;
                    bool overMaxBankSize = false;
                    if (IsPowerMatch)
                    {
                        // bankSize is used only by PowerMatch units: 5 MiB (5242880) below device
                        // version 2.9, otherwise 6 MiB (6291456).
                        bankSize = deviceFirmVer < 2.9 ? 5 * 1024 * 1024 : 6 * 1024 * 1024;
                    }

                    int writeHeaderAddress = 0;
                    int chunkOffset = 0;
                    bool allChunksSent = false;
                    string inEvtStr;
                    do
                    {
                        // While a large chunk is being split into banks, the next loop keeps the
                        // same chunk and reads no new record header.
                        if (!overMaxBankSize)
                        {
                            chunkOffset = 0;
                            fs.Read(byteLen, 0, 4);
                            chunkSize = (byteLen[3] << 24) + (byteLen[2] << 16) + (byteLen[1] << 8) + byteLen[0];

                            if (chunkSize == 0 || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.ZeroLengthFile))
                            {
                                // The zero size word is the normal end of the file, and only this
                                // path marks the update as fully sent.
                                allChunksSent = true;
                                break;
                            }

                            fs.Read(byteLen, 0, 4);
                            writeHeaderAddress = (byteLen[3] << 24) + (byteLen[2] << 16) + (byteLen[1] << 8) + byteLen[0];
                        }

                        if (!firmStarted)
                        {
                            firmStarted = true;
                            // Throws away the first chunk's device type word, which was already
                            // checked in the first pass.
                            fs.Read(byteLen, 0, 4);
                        }
                        int leftSize = chunkSize;

                        if (IsPowerMatch)
                        {
                            if (!overMaxBankSize)
                            {
                                // The split is decided once, when a chunk's header is read, and
                                // stays on until the last bank of that chunk.
                                overMaxBankSize = chunkSize > bankSize;
                            }
                            if (overMaxBankSize)
                            {
                                if (chunkOffset > 0)
                                {
                                    // Worked case: a 12 MiB chunk with 5 MiB banks is sent as 5
                                    // MiB at header H, then 5 MiB at H+5 MiB, then 2 MiB at H+10
                                    // MiB. The last bank clears the flag so the next loop reads a
                                    // new header.
                                    writeHeaderAddress += bankSize;
                                }
                                if (chunkSize - chunkOffset > bankSize)
                                {
                                    leftSize = bankSize;
                                    ApplicationLog.Debug("PM:FWUpdate", "The size of FWImg exceeds the maximum size of Ram.");
                                }
                                else
                                {
                                    leftSize = chunkSize - chunkOffset;
                                    overMaxBankSize = false;
                                }
                            }
                        }

                        // Each piece's share of the whole bar: 100 percent in total, with 90 of it
                        // spread over the W lines. For example, totalDataSize 1,000,000 and
                        // leftSize 250,000 give chunkProgress 25, itemProgress 22, lastProgress =
                        // sentSize + 22, and sentSize then grows by 25.
                        int chunkProgress = leftSize * 100 / totalDataSize;
                        int itemProgress = leftSize * 90 / totalDataSize;
                        int oldSentSize = sentSize;
                        int lastProgress = sentSize + itemProgress;
                        sentSize += chunkProgress;

                        // Buffer for one W line: 1 command byte, 8 address characters, 2 hex
                        // characters per data byte and 2 checksum characters. With 16370 bytes
                        // that is 32751, rounded up to 32752.
                        int extraSize = 9 + 2 * maxDataSize + 2;
                        if (extraSize % 2 != 0) extraSize++; // Includes StartChar and Checksum + Escape char.
                        byte[] data = new byte[maxDataSize];
                        byte[] composedData = new byte[extraSize];

                        int loop_curr = 0;

                        // The data sum covers the whole piece, across all of its W lines, and
                        // starts again for each piece.
                        ulong checksum = 0;

                        while (loop_curr < leftSize)
                        {

                            // Each line names its target as eight uppercase hex digits: the fixed
                            // start address plus the offset inside this piece.
                            string addrStr = string.Format("{0:X8}", writeAddress + loop_curr);

                             int idx = 0;
                            composedData[idx++] = 0x57; //W
                            
                            foreach (char c in addrStr)
                            {
                                composedData[idx++] = (byte)c;
                            }

                            int sizeLeft = leftSize - loop_curr; //chunkSize
                            // Caps each line at 16370 bytes. A 250,000-byte piece therefore goes
                            // out as 16 lines, the last one holding 4,450 bytes.
                            if (maxDataSize < sizeLeft)
                                sizeLeft = maxDataSize;

                            fs.Read(data, 0, sizeLeft);

                            if (supportsChecksum)
                            {
                                for (int i = 0; i < sizeLeft; i++)
                                {
                                    // A 32-bit running sum of the raw bytes, sent later as the "C"
                                    // value. Bytes FF and 01 add up to 0x100.
                                    checksum += data[i];
                                    checksum = checksum & 0xFFFFFFFF;
                                }
                            }

                            // Each byte becomes two uppercase hex characters, so the text line is
                            // about twice the size of its data.
                            for (int j = 0; j < sizeLeft; j++)
                            {
                                string byteHex = string.Format("{0:X2}", data[j]);
                                composedData[idx++] = (byte)byteHex[0];
                                composedData[idx++] = (byte)byteHex[1];
                            }
                            int cc = 0;

                            // The line checksum starts after the 'W'. Each byte is added and the
                            // carry is folded back into the low byte, so cc stays within 0..255.
                            // For example, 0xF0 plus '1' (0x31) gives 0x121, and 0x21 ^ 0x01 gives
                            // 0x20.
                            for (int k = 1; k < idx; k++)
                            {
                                cc += composedData[k];
                                cc = (cc & 0xff) ^ (cc >> 8);
                            }

                            string checksumHex = string.Format("{0:X2}", cc);
                            composedData[idx++] = (byte)checksumHex[0];
                            composedData[idx++] = (byte)checksumHex[1];


                            string sendCommand = Encoding.ASCII.GetString(composedData, 0, idx);

                            // A forced test error raises a SocketException here. The inner catch
                            // turns it into a false result.
                            if(FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.WriteBlockFailed))
                            {
                                throw new SocketException(10060);
                            }

                            IDEForm.Instance.SendFWChunk(this, sendCommand);

                            loop_curr += sizeLeft;

                            // Moves the bar within this piece's 90 percent share. For example, 0 +
                            // 22 * 16370 / 250000 gives 1 after the first line of the worked case.
                            int nv = oldSentSize + itemProgress * loop_curr / chunkSize;

                            // The bar is touched only when the whole-percent value changes.
                            if (nv != newValue)
                            {
                                newValue = nv;
                                progressBar.SetValue(nv);
                            }
                             // A 200 ms pause after every line, so a 16-line piece spends about
                             // 3.2 s sleeping.
                             Thread.Sleep(200);
                        }

                        // The offset sent so far inside a split chunk. The next bank's header
                        // address is moved on from it.
                        chunkOffset += loop_curr;
                        // Waits the node's Timeout after the last W line and before the checksum
                        // or program command.
                        IDEForm.Instance.WaitMsecs(Timeout);

                        if (supportsChecksum)
                        {
                            //send checksum command
                            string chkStr = "C" + string.Format("{0:X8}", checksum);

                            // A reply containing "CNG" or "ExceptionThrown" drops the connection
                            // and throws. The inner catch returns false.
                            string chkRes = IDEForm.Instance.SendFWChecksum(this, chkStr);

                            if (chkRes.Contains("CNG") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.ChecksumFailed))
                            {
                                base.Disconnect();
                                throw new Exception("CNG: FW Block Write Failure. Abort Update.");
                            }

                            if (chkRes.Contains("ExceptionThrown") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoChecksumResponse))
                            {
                                base.Disconnect();
                                throw new Exception("FW Block Write Failure. Abort Update.");
                            }
                        }

                        statusString = "Processing. Do not turn off " + GetDeviceTypeString() + ".";
                        progressBar.SetTitle(statusString);

                        int loopIdx = 0;

                        //This command should take a while to complete
                        //Need to loop extra time to wait...
                        //0x02 + P + hhhhhhhh + hhhhhhhh (data_addr) + hhhhhhhh (data_size) + cs + 0x03 
                        composedData[loopIdx++] = 0x02; 
                        // The program command holds three eight-digit hex fields: the RAM start
                        // address, the header address and the piece size.
                        string strAddr = string.Format("{0:X8}", writeAddress);
                        string strSize = string.Format("{0:X8}", leftSize);
                        string strHeaderAddress = string.Format("{0:X8}", writeHeaderAddress);
                        
                        
                        string sendStr = "P" + strAddr + strHeaderAddress + strSize;

                        foreach (char c in sendStr)
                        {
                            composedData[loopIdx++] = (byte)c;
                        }

                        int csc = 0;

                        // The same carry-folding checksum as the W lines, taken from index 1, so
                        // the 0x02 start byte is left out.
                        for (int i = 1; i < loopIdx; i++)
                        {
                            csc += composedData[i];
                            csc = (csc & 0xff) ^ (csc >> 8);
                        }

                        string strCheck = string.Format("{0:X2}", csc);
                        composedData[loopIdx++] = (byte)strCheck[0];
                        composedData[loopIdx++] = (byte)strCheck[1];

                        composedData[loopIdx++] = 0x03;

                        // Takes the text from index 1 with length loopIdx - 2. This drops the 0x02
                        // and 0x03 framing bytes, so cmd is "P", the three fields and the two
                        // checksum characters.
                        string cmd = Encoding.ASCII.GetString(composedData, 1, loopIdx - 2);
                        // For chunkProgress 25 and lastProgress 22, this gives wait 0.000025 and
                        // progressPoint 0.22. The assignment also moves newValue up to the end of
                        // this piece's W-line share.
                        double wait = chunkProgress * 0.000001;
                        double progressPoint = (newValue = lastProgress) * 0.01;

                        if (FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoVerifyResponse))
                        {
                            throw new SocketException(10060);
                        }

                        // The reply decides what happens next. The loop goes on only while it
                        // contains "POK".
                        inEvtStr = SendFWProcess(cmd, progressBar, progressPoint, wait); //point0-100.

                        // A "FAIL" reply drops the connection and is logged without throwing. The
                        // loop condition then ends the run unless the reply also holds "POK".
                        if (inEvtStr.Contains("FAIL") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.VerifyFailed))
                        {
                            base.Disconnect();
                            ApplicationLog.Debug("FW Block Write Failure. Abort Update.");
                        }

                    } while (inEvtStr.Contains("POK") && !FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.DoneFailed)); //end of while

                    // The loop stopped on a reply without "POK" before the zero size word was
                    // reached, so the update counts as failed.
                    if (!allChunksSent)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                    return false;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }

                    // Only the cached copy made by CopyPsxFwFile is deleted, with its per-IP cache
                    // directory. When the copy failed, fwPath is the given file, which is kept.
                    if(IsPowerShareX && File.Exists(fwPath) && fwPath != givenFwPath)
                    {
                        // Also deletes the per-IP cache folder, by taking the file name off the
                        // end of the path.
                        File.Delete(fwPath);
                        Directory.Delete(fwPath.Replace(Path.GetFileName(fwPath), ""), true);
                    }
                }
                // Reached only after every chunk has been sent and accepted.
                progressBar.SetValue(100);
                Thread.Sleep(100);
            }//end of try

            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }

            // The node reconnects so the done message can be sent, and then drops the connection
            // again. The early returns above skip this.
            base.Disconnect();
            base.ConnectIndirect();

            SendProcessDoneMsg();
            base.Disconnect();
            return true;
        }

        /// <summary>
        /// Posts the image over HTTP, then polls UDP discovery until this unit reports the target
        /// build. The discovery deadline is 300000 ms, which is five minutes.
        /// </summary>
        private async Task<bool> UploadFwFileForPowerShareX(string fwPath, IProgress progressBar, FileVersion currentVersion, string targetVersion)
        {
            bool result = false;
            ApplicationLog.Debug("PSX : Fw Update", "Process Start -----------------------------------");
            System.Timers.Timer discoverTimer = new System.Timers.Timer(300000);
            
            //Simulated percent
            System.Timers.Timer progressBarTimer = new System.Timers.Timer(6000);
            int progressBarValue = 0; // simulated value

            HttpClient httpClient = new HttpClient();

            // This route needs a multi-part progress bar. With any other kind it returns false and
            // sends nothing.
            MultiProgressBarWrapper multiProgressBar = progressBar as MultiProgressBarWrapper;
            if (multiProgressBar == null)
            {
                    return false;
            }

            string msg = " (Sending)";
            multiProgressBar.SetValue(progressBarValue, msg);

            // The handler runs on a timer thread, and it shares progressBarValue and msg with the
            // code below, which also changes them.
            progressBarTimer.Elapsed += (sender, args) =>
            {
                if (progressBarValue < 90)
                {
                    progressBarValue++;
                    multiProgressBar.SetValue(progressBarValue, msg);
                }
            };
            progressBarTimer.Start();
            try
            {
                var requestContent = new MultipartFormDataContent();
                var contentUpload = new StreamContent(File.OpenRead(fwPath));
                // The file is sent as a single form-data part named "Upload", under the name of
                // the cached copy.
                contentUpload.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data")
                {
                    Name = "Upload",
                    FileName = Path.GetFileName(fwPath),
                };
                requestContent.Add(contentUpload);
                //http://x.x.x.x/upload
                string uri = string.Format("http://{0}/upload/update", this.IPAddress);
                ApplicationLog.Debug("PSX : Fw Update", "[REQ] FW File Post Uri -> " + uri + " File Path -> " + fwPath);

                var response = await httpClient.PostAsync(uri, requestContent);
                ApplicationLog.Debug("PSX : Fw Update", "[RES] IsSuccessStatusCode:" + response.IsSuccessStatusCode.ToString() + " ReasonPhrase:" + response.ReasonPhrase + " StatusCode:" + response.StatusCode);
                ApplicationLog.Debug("PSX : Fw Update", "[RES] RequestMessage " + response.RequestMessage);
                // Only an HTTP 200 counts as sent. The bar then jumps 10 points, the label changes
                // to " (Flashing)", and the method waits 120 s before discovery starts.
                if(response.StatusCode == HttpStatusCode.OK)
                {
                    ApplicationLog.Debug("PSX : Fw Update", "FW File Post Successful");
                    progressBarValue = progressBarValue + 10;
                    msg = " (Flashing)";
                    multiProgressBar.SetValue(progressBarValue, msg);
                    await Task.Delay(120000); // 120 seconds - wait a moment for the warm reboot.
                }
                else
                {
                    ApplicationLog.Debug("PSX : Fw Update", "FW File Post Error");
                    // A status other than 200 reports the failure and returns false. The finally
                    // still stops both timers.
                    HandleUpdateFailed("Unable to transfer firmware. Please try again.", "Failed to send FW file.", "Update Error");
                    return false;
                }

                bool timeout = false;
                // The flag is checked only at the top of each loop, so a discovery pass that has
                // already started runs to its end after the deadline.
                discoverTimer.Elapsed += (sender, args) =>
                {
                    discoverTimer.Stop();
                    timeout = true;
                };
                discoverTimer.Start();

                ScanResult[] scanResults = null;
                ScanResult device = null;
                // The MAC is turned into lower-case colon form, for example "AA-BB-..." becomes
                // "aa:bb:...". It is compared with ScanResult.MacAddress by plain equality.
                var macAddress = this.MacAddress.Replace("-", ":").ToLower();
                while(true)
                {
                    if(timeout)
                    {
                        ApplicationLog.Debug("PSX : Fw Update", "Discovery Timeout occured");
                        HandleUpdateFailed("Unable to connect to the device for firmware update.\nPlease confirm the device is connected the network,\npowered on, and try again.", "Discovery Timeout occured", "Connection Error");
                        break;
                    }
                    ApplicationLog.Debug("PSX : Fw Update", "Discovery Start");
                    scanResults = await Task.Run(() => DiscoverPSX());
                    ApplicationLog.Debug("PSX : Fw Update", "Discovery End");
                    if (scanResults == null || scanResults.Count() <= 0)
                    {
                        ApplicationLog.Debug("PSX : Fw Update", "Discovery Device is null continue");
                        // An empty scan waits 30 s before trying again. A scan that finds other
                        // units but not this one tries again at once.
                        await Task.Delay(30000);
                        continue;
                    }
                    if (scanResults.Count() > 0)
                    {
                        device = scanResults.FirstOrDefault(x => x.MacAddress == macAddress);
                        if(device != null)
                        {
                            break;
                        }
                    }
                }
                // device is null only when the loop ended on the deadline.
                if (device == null)
                {
                    result = false;
                }
                else if(device.BuildVersion.Equals(targetVersion.Replace("v", "")))
                {
                    ApplicationLog.Debug("PSX : Fw Update", "PSX FW Update Successful");
                    this.FirmVersion = targetVersion;
                    //UPDATE GHOST DEVICE FW
                    Gonzo ghostPsxDev = IDEForm.Instance.GetAbstractNodes<Gonzo>().FirstOrDefault(x => x.MacAddress == this.MacAddress);
                    if (ghostPsxDev != null)
                    {
                        ghostPsxDev.FirmVersion = targetVersion;
                    }

                    if (IDEForm.Instance.DiscoveredPsxDevices != null && IDEForm.Instance.DiscoveredPsxDevices.Length > 0)
                    {
                        ScanResult sr = IDEForm.Instance.DiscoveredPsxDevices.FirstOrDefault(x => x.MacAddress == macAddress);
                        if (sr != null)
                        {
                            sr.SetBuildVersionAfterFwUpdate(targetVersion.Replace("v", ""));
                        }
                    }
                    // The timer is stopped first so it cannot overwrite the final 100.
                    progressBarTimer.Stop();
                    progressBarValue = 100;
                    multiProgressBar.SetValue(progressBarValue, msg);
                    await Task.Delay(3000);
                    result = true;
                }
                else
                {
                    ApplicationLog.Debug("PSX : Fw Update", "Current version is different from target version");
                    HandleUpdateFailed("Unable to complete firmware update. Please try again.", "Discovery Device", "Update Error");
                    result = false;
                }
            }
            catch (HttpRequestException ex)
            {
                ApplicationLog.Debug("PSX : Fw Update", "Error " + ex.Message);
                HandleUpdateFailed("Unable to transfer firmware. Please try again.", "Failed to send FW file.", "Update Error");
                result = false;
            }
            catch (Exception ex)
            {
                ApplicationLog.Debug("PSX : Fw Update", "Error " + ex.Message);
                result = false;
            }
            finally
            {
                progressBarTimer.Stop();
                progressBarTimer.Dispose();
                discoverTimer.Stop();
                discoverTimer.Dispose();
            }
            ApplicationLog.Debug("PSX : Fw Update", "Process End -----------------------------------");

            return result;
        }

        private string CopyPsxFwFile(string fwPath)
        {
            // A null, empty or missing path comes back unchanged, so nothing is copied and nothing
            // is deleted later.
            if (string.IsNullOrEmpty(fwPath) || !File.Exists(fwPath)) return fwPath;

            string CopyFwPath = string.Empty; 

            try
            {
                string file = Path.GetFileName(fwPath);
                string versionPrefix = string.Empty;
                string copyFileName = string.Empty;

                // The part of the name before the first "v" is replaced with
                // ACTUAL_FIRMWARE_PREFIX. For example, "abc_v1.2.frm" becomes
                // ACTUAL_FIRMWARE_PREFIX + "v1.2.frm".
                if (file.IndexOf("v") >= 0)
                {
                    versionPrefix = file.Substring(0, file.IndexOf("v"));
                    copyFileName = file.Replace(versionPrefix, ACTUAL_FIRMWARE_PREFIX);
                }

                // One cache folder per node IP. DoThreadedUpdateBody deletes it, with its
                // contents, after the update.
                string cachePath = this.LocalApplicationDataPath + this.IPAddress + "\\";
                if (!Directory.Exists(cachePath))
                {
                    Directory.CreateDirectory(cachePath);
                }

                CopyFwPath = cachePath + copyFileName;

                ApplicationLog.Debug("PSX : Fw Update", "FwFile copy start!");

                // Overwrite is on, so a copy left over from an earlier run is replaced.
                File.Copy(fwPath, CopyFwPath, true);

                ApplicationLog.Debug("PSX : Fw Update", "FwFile copy successful!");
                return CopyFwPath;
            }
            catch (Exception e)
            {
                ApplicationLog.Debug("PSX : Fw Update", "FwFile copy Error! CopyFwPath -> " + CopyFwPath);
                ApplicationLog.Error(e);

            }

            // After a failure the original path is returned, so the caller sends the given file
            // and does not delete it.
            return fwPath;
        }

        /// <summary>
        /// Sends one unicast discovery request to this node's IP and collects replies for about 5
        /// s. The result can be empty but is never null.
        /// </summary>
        private ScanResult[] DiscoverPSX()
        {
            List<ScanResult> ret = new List<ScanResult>();
            NetworkInterface nic = Scanner.Instance.GetProjectNic();
            string ipAddrString = Scanner.Instance.GetProjectNicMacAddress(nic);
            string macAddress = this.MacAddress.Replace("-", ":").ToLower();

            // The receive timeout is 2000 ms. When 2 s pass with no datagram, Receive throws a
            // SocketException, which the catch below treats as the end of the replies.
            CreatorUdpClient cuc = new CreatorUdpClient { SendTimeout = 1000, ReceiveTimeout = 2000 };
            // The request has four newline-separated fields and ends in NUL: the value from
            // GetProjectNicMacAddress, this node's MAC in lower-case colon form, the request type,
            // and 0.
            string strDiscover = string.Format("{0}\n{1}\n{2}\n{3}\0", ipAddrString, macAddress, MSG_TYPE_DISCOVERY_REQ, 0);

            Byte[] byteDiscover = Encoding.ASCII.GetBytes(strDiscover);
            ApplicationLog.Debug("PSX:Discovery [REQ] " + strDiscover.Replace("\n", " ").TrimEnd('\0'));

            // ReuseAddress and binding to the project NIC on PSX_UDP_PORT let replies come back to
            // the same port the request was sent from.
            cuc.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            cuc.Client.Bind(new IPEndPoint(Scanner.GetNicIpAddress(nic), PSX_UDP_PORT)); //receive port
            cuc.Send(byteDiscover, byteDiscover.Length, new IPEndPoint(System.Net.IPAddress.Parse(this.IPAddress), PSX_UDP_PORT)); //send port

            List<string> from = new List<string>();
            string strRet = string.Empty;
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                // The 5 s flag is read only between Receive calls, so a blocked Receive can push
                // the end past 5 s by up to its 2 s timeout.
                var timer = new System.Timers.Timer(5000);
                var timeout = false;
                try
                {
                    timer.Elapsed += new ElapsedEventHandler((s, ee) =>
                    {
                        timer.Stop();
                        timer.Dispose();
                        timeout = true;
                    });
                    timer.Start();
                    List<string> details = new List<string>();
                    while (true)
                    {
                        if (timeout)
                        {
                            break;
                        }
                        IPEndPoint ep = null;
                        byte[] retArray = cuc.Receive(ref ep);
                        string strReceived = CreatorUdpClient.Encode.GetString(retArray);

                        // Only replies that contain the response type and the same first-field
                        // value as the request are kept. Everything else is logged and skipped.
                        if(!strReceived.Contains(MSG_TYPE_DISCOVERY_RES) || !strReceived.Contains(ipAddrString) || ep == null)
                        {
                            ApplicationLog.Debug("PSX:Discovery Not Target : [" + strReceived.Replace("\n", " ").TrimEnd('\0') + "] -> SKIP");
                            continue;
                        }

                        // A reply identical to one already kept, or a second reply from the same
                        // sender IP, ends the collection.
                        if (details.Contains(strReceived))
                        {
                            ApplicationLog.Debug("PSX: Discovery(DBG) -> res string duplicate!! (BREAK)");
                            break;
                        }

                        details.Add(strReceived);
                        IPAddress ip = System.Net.IPAddress.Parse(ep.Address.ToString());
                        var fromString = ip.ToString();
                        ApplicationLog.Debug("PSX:Discovery ReceiveUDPData<---" + fromString + "(" + ep.Port + "): ");
                        ApplicationLog.Debug("PSX:Discovery [RES] " + strReceived.Replace("\n", " ").TrimEnd('\0'));

                        if (from.Contains(fromString))
                        {
                            break;
                        }

                        from.Add(fromString);
                        // Raw replies are appended in the same order as their sender IPs in from,
                        // so the two can be paired by index later.
                        memoryStream.Write(retArray, 0, retArray.Length);

                        continue;
                    }
                }
                catch (SocketException)
                {
                    ApplicationLog.Debug("PSX:Discovery --> End of data.");
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
                finally
                {
                    timer.Stop();
                    timer.Dispose();
                    cuc.Close();
                    cuc = null;

                    strRet = CreatorUdpClient.Encode.GetString(memoryStream.ToArray());
                    if (!string.IsNullOrEmpty(strRet) && from.Count > 0)
                    {
                        //PSX return device info array format : "info1 \n info2 \n info3 \n info4 \n\0"
                        string[] strDevices = strRet.Trim('\0').Split('\0');

                        if (strDevices.Count() == from.Count)
                        {
                            for (int i = 0; i < from.Count; i++)
                            {
                                ScanResult sr = ScanResult.ParsePSX(strDevices[i], from[i]);
                                //for F/W unmatached scenario: Also it should has chance to update fw if devices get connecteds afterward. 
                                if (!ret.Select(r => r.MacAddress).Contains(sr.MacAddress))
                                {
                                    ret.Add(sr);
                                }
                            }
                        }
                    }
                    ApplicationLog.Debug("PSX:Discovery", "PSX discovery complete");
                }
            }
            return ret.ToArray();
        }

        public string GetCommandLaunchWithNetlist()
        {
            // Builds "LAUNCH " followed by the serialized net list of Properties and a closing
            // NUL.
            string netlist_string = this.SerializeNetList(Properties);
            StringBuilder cmd = new StringBuilder();
            cmd.Append("LAUNCH ");
            cmd.Append(netlist_string);
            cmd.Append("\0");
            ApplicationLog.Debug("Ito4Proxy command -> Run GetCommandLaunchWithNetlist()");
            return cmd.ToString();
        }

        public string GetCommandLaunchWithIpAddressTable()
        {
            // Same framing as GetCommandLaunchWithNetlist, but the payload is the serialized IP
            // address table.
            string ipAddressTableLIst_string = this.SerializeNetListForIpAddressTable();
            StringBuilder cmd = new StringBuilder();
            cmd.Append("LAUNCH ");
            cmd.Append(ipAddressTableLIst_string);
            cmd.Append("\0");
            ApplicationLog.Debug("Ito4Proxy command -> Run GetCommandLaunchWithIpAddressTable()");
            return cmd.ToString();
        }

        public string GetCommandIpAddressTable()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("GETIPADDRESSTABLE");
            // The IP address follows the keyword with no separator, and the command ends in NUL.
            cmd.Append(IPAddress);
            cmd.Append("\0");
            ApplicationLog.Debug("Ito4Proxy command -> Run GetCommandIpAddressTable()");
            return cmd.ToString();
        }
    }
}
