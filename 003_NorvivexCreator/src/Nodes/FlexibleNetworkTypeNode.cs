/*
 * Abstract base for network device nodes whose addressing mode, DHCP or fixed IP, is kept as a
 * node property. It manages one shared Communicator, uploads firmware over it, and reads or writes
 * network settings: IP address, gateway, mask, network type and serial port settings, plus reboot
 * requests. Connect and ConnectIndirect create a new communicator only when none is connected.
 * Disconnect always sets it to null, and the raw SendMessage helpers reconnect indirectly when the
 * node is offline. Structured requests build an ActionMessage from a creator address to this
 * device's target type and hardware ID. They throw when a required reply is missing or flagged as
 * an error.
 */
using System;
using System.Linq;
using System.Text;

using Northwoods.Go;

using Norvivex.LegoLib;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.General;
using Norvivex.Creator.Views;
using System.Windows;
using System.IO;

using System.Net;

using System.Drawing;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Subclasses provide the firmware upload entry point and the DoRebootAfterSend hook, which
    /// controls whether network changes lead to a reboot.
    /// </summary>
    public abstract class FlexibleNetworkTypeNode : VersionedNetworkDevice
    {
        /// <summary>
        /// Key into the node's property indexer under which NetworkType stores its value.
        /// </summary>
        public const string PROP_NETWORK_TYPE = "networkType";
        public bool IpInLimbo;

        /// <summary>
        /// Set by SendRebootMsg just before a reboot request goes out; nothing in this class clears
        /// it again.
        /// </summary>
        public bool recentRebootAttempt { get; set; } = false;
        #region OLD, COMMON FIRMWARE UPGRADE METHODS
        /// <summary>
        /// Encodes only the first length bytes of payload, because the read buffer is reused and
        /// its tail can hold bytes from an earlier, longer read. The output is always twice length
        /// characters; for example, bytes 0x0A and 0xFF give "0AFF".
        /// </summary>
        private static string ConvertToHex(byte[] payload, int length)
        {
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < length; index++)
            {
                byte _byte = payload[index];
                // The X2 format always gives exactly two uppercase digits for a byte, so appending
                // both characters appends the whole string.
                String hex = String.Format("{0:X2}", _byte);
                builder.Append(hex[0]);
                builder.Append(hex[1]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Streams the firmware file to the device in hex chunks, then polls it with "q" through
        /// the unpack, verify, copy and done stages. It returns true only if every stage answers
        /// with its success code. Each stage also fails when its matching FirmwareUpdateForcedError
        /// is active. Progress runs 0–75 during transfer, then 77, 80, 82 and up during copy, and
        /// 100 at the end.
        /// </summary>
        protected bool DoStandardThreadedUpdate(string fwPath, IProgress progressBar)
        {
            #region VARIABLES

            int previousValue = 0;
            System.IO.FileStream fs = null;
            // Chunk size of 0x8000 (32768) bytes, so each full chunk goes out as 65536 hex
            // characters.
            byte[] buffer = new byte[0x8000];
            long fileSizeSent = 0;

            #endregion

            // Any exception, from file access or from the device exchange, is logged and turns
            // into a false result.
            try
            {
                #region OPEN BIN FILE

                // The file is opened before anything is sent, so a missing or locked file fails
                // the update before the device is told to start.
                fs = new FileStream(fwPath, FileMode.Open, FileAccess.Read);
                long fileLength = fs.Length;
                progressBar.SetValue(0);

                progressBar.SetTitle("Firmware Update for " + this.LabelString);
                progressBar.SetLabel("Transferring firmware." + this.IPAddress);
                #endregion

                #region TRANSFER BIN FILE

                #region START

                // start data
                if (!this.SendMessageNoResponse("w", true, false) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoUploadResponse))
                {
                    // Reached when the "w" start message, sent with only the left delimiter and no
                    // reply expected, could not be sent. It is also reached when the
                    // NoUploadResponse forced error is active. No file data has been sent at this
                    // point.
                    return false;
                }
                #endregion

                #region TRANSFER

                int length = 0;

                // Read may return fewer bytes than requested. fileSizeSent adds up the actual
                // counts, so the last chunk is found by comparing the running total against the
                // file length.
                while ((length = fs.Read(buffer, 0, 0x8000)) > 0)
                {
                    if (FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.ZeroLengthFile))
                    {
                        // The simulated empty-file error zeroes length and leaves the loop with
                        // nothing transferred, so the check after the loop fails the update.
                        length = 0;
                        break;
                    }

                    fileSizeSent += length;
                    string hexString = ConvertToHex(buffer, length);

                    string response;
                    // The chunk that brings the total up to the file length is the only one sent
                    // with the right delimiter, which marks the end of the data. Earlier chunks go
                    // out with no delimiters.
                    if (fileSizeSent == fileLength)
                    {
                        // done
                        if (!this.SendMessageResponse(hexString, false, true, out response))
                            return false;

                        // Every chunk, last or not, must be answered with exactly "wOK"; any other
                        // reply stops the update.
                        if (!response.Equals("wOK"))
                            return false;
                        // everything OK
                        break;
                    }
                    else
                    {
                        // transfer next part of file
                        if (!this.SendMessageResponse(hexString, false, false, out response))
                            return false;

                        if (!response.Equals("wOK"))
                            return false;

                        // Maps bytes sent onto 0–75 with long arithmetic, multiplying before
                        // dividing. For example, 32768 of 131072 bytes gives 75*32768/131072 = 18.
                        // The bar is only touched when the whole-number value changes.
                        int value = (int)((75 * fileSizeSent) / fileLength);
                        if (value != previousValue)
                        {
                            progressBar.SetValue(value);
                            previousValue = value;
                        }

                    }
                }

                // The transfer counts as complete only when every byte of the file was sent and
                // acknowledged; any other exit from the loop fails the update.
                if (fileSizeSent != fileLength)
                    return false;

                #endregion

                #endregion

                #region UNPACK

                progressBar.SetLabel("Unpacking firmware." + this.IPAddress);

                // After the transfer the bar jumps to 77 while unpacking is polled.
                int val = 77;
                progressBar.SetValue(val);
            // The same "q" message is sent at every stage, and the stage is told apart only by the
            // expected reply. Here "qUO" moves on, "qUD" sends the poll again at once, and any
            // other reply fails the update.
            te:
                string result;
                // unpack
                if (!this.SendMessageResponse("q", false, false, out result) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoUnpackResponse))
                {
                    // A failed send, or the NoUnpackResponse forced error, ends the update here.
                    return false;
                }

                if (!result.Equals("qUO"))
                {
                    if (result.Equals("qUD") && !FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.UnpackingFailed))
                    {
                        // Retries the unpack poll with no pause between sends. The loop ends only
                        // when the device answers something other than "qUD" or a send fails.
                        goto te;
                    }
                    else
                    {
                        return false;
                    }
                }
                #endregion

                #region VERIFY 

                // Verification is polled the same way: "qCO" continues, "qCD" polls again,
                // anything else fails.
                progressBar.SetLabel("Verifying content of firmware." + this.IPAddress);
                val = 80;
                progressBar.SetValue(val);
            ved:
                // verify
                if (!this.SendMessageResponse("q", false, false, out result) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoVerifyResponse))
                {
                    return false;
                }

                if (!result.Equals("qCO"))
                {
                    if (result.Equals("qCD") && !FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.VerifyFailed))
                    {
                        // Repeats the verify poll immediately, exactly like the unpack retry.
                        goto ved;
                    }
                    else
                    {
                        return false;
                    }
                }
                #endregion

                #region COPY

                // Copying is polled with "q" as well: "qIO" finishes the stage, "qID" polls again
                // and advances the bar, and anything else fails.
                progressBar.SetLabel("Copying content of firmware." + this.IPAddress);
                val = 82;
                // Counts the "qID" replies and drives copy progress.
                int c = 0;
                progressBar.SetValue(val);

                // copy
            ce:
                if (!this.SendMessageResponse("q", false, false, out result) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoCopyResponse))
                {
                    return false;
                }

                if (result.Equals("qIO"))
                {
                    // done
                }
                else if (result.Equals("qID") && !FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.CopyFailed))
                {
                    // Copy progress is 82 plus 18 times c/25, truncated. For example, c = 1 gives
                    // 82.72, shown as 82; c = 5 gives 85.6, shown as 85; c = 25 gives exactly 100.
                    val = (int)(82 + (18 * ((float)++c / 25)));
                    progressBar.SetValue(val);

                    goto ce;
                }
                else
                {
                    return false;
                }
                #endregion

                #region DONE

                // done
                if (!this.SendMessageResponse("q", false, false, out result) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoDoneResponse))
                {
                    // The final "q" must be sent successfully, otherwise the update fails before
                    // the completion reply is checked.
                    return false;
                }

                // The last reply must be "qAO". Unlike the earlier stages, there is no retry here,
                // and the DoneFailed forced error also fails it.
                if (!result.Equals("qAO") || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.DoneFailed))
                {
                    return false;
                }
                #endregion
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

                // Runs on every exit path, including the early returns, so the node is always left
                // with a null Communicator after an update attempt.
                this.Disconnect();
            }

            // Reached only on success, because every failure inside the try returns early. The
            // short sleep leaves the 100% value on screen briefly before returning.
            progressBar.SetValue(100);
            System.Threading.Thread.Sleep(100);
            return true;
        }

        /// <summary>
        /// Runs the same upload and polling protocol as DoStandardThreadedUpdate, but without the
        /// forced-error checks and against a ProgressBarWindow, whose Text holds the title. The
        /// warning out value is always left empty here.
        /// </summary>
        protected bool UploadStandardFwFile(string fwPath, ProgressBarWindow progressBar, out string warning)
        {
            // The warning is set before anything else, so callers always receive an empty string,
            // even when the method returns false or logs an exception.
            warning = String.Empty;
            #region VARIABLES

            int previousValue = 0;
            System.IO.FileStream fs = null;
            byte[] buffer = new byte[0x8000];
            long fileSizeSent = 0;

            #endregion

            try
            {
                #region OPEN BIN FILE

                // Opening the file first means a bad path fails before the "w" start message is
                // sent.
                fs = new FileStream(fwPath, FileMode.Open, FileAccess.Read);
                long fileLength = fs.Length;
                progressBar.SetValue(0);

                progressBar.Text = "Firmware Update for " + this.LabelString;
                progressBar.SetLabel("Transferring firmware." + this.IPAddress);
                #endregion

                #region TRANSFER BIN FILE

                #region START

                // start data
                if (!this.SendMessageNoResponse("w", true, false))
                {
                    // Nothing has been transferred yet when the start message fails.
                    return false;
                }
                #endregion

                #region TRANSFER

                int length = 0;

                // Same chunk loop as the threaded update: 32 KiB reads, hex encoded, with the
                // right delimiter only on the chunk that completes the file.
                while ((length = fs.Read(buffer, 0, 0x8000)) > 0)
                {
                    fileSizeSent += length;
                    string hexString = ConvertToHex(buffer, length);

                    string response;
                    // The final chunk and each earlier chunk must be acknowledged with "wOK"; any
                    // other reply, or a failed send, returns false.
                    if (fileSizeSent == fileLength)
                    {
                        // done
                        if (!this.SendMessageResponse(hexString, false, true, out response))
                            return false;

                        if (!response.Equals("wOK"))
                            return false;
                        // everything OK
                        break;
                    }
                    else
                    {
                        // transfer next part of file
                        if (!this.SendMessageResponse(hexString, false, false, out response))
                            return false;

                        if (!response.Equals("wOK"))
                            return false;

                        // Same 0–75 mapping as the threaded update; for example, 98304 of 131072
                        // bytes gives 56.
                        int value = (int)((75 * fileSizeSent) / fileLength);
                        if (value != previousValue)
                        {
                            // Refreshes the main form once when progress first reaches 25 and once
                            // when it reaches 55. For example, going from 24 to 26 triggers the
                            // first refresh. Because bytes sent only grow, previousValue only
                            // rises, so each threshold fires at most once per upload.
                            if (previousValue < 25 && value >= 25)
                                IDEForm.Instance.Refresh();

                            if (previousValue < 55 && value >= 55)
                                IDEForm.Instance.Refresh();

                            progressBar.SetValue(value);
                            previousValue = value;
                        }

                    }
                }

                // Any exit from the loop before every byte was sent and acknowledged fails the
                // upload.
                if (fileSizeSent != fileLength)
                    return false;

                #endregion

                #endregion

                #region UNPACK

                progressBar.SetLabel("Unpacking firmware." + this.IPAddress);

                int val = 77;
                progressBar.SetValue(val);
            // Unpack polling: "qUO" continues, "qUD" repeats the poll immediately, and anything
            // else fails.
            te:
                string result;
                // unpack
                if (!this.SendMessageResponse("q", false, false, out result))
                {
                    return false;
                }

                if (!result.Equals("qUO"))
                {
                    if (result.Equals("qUD"))
                    {
                        goto te;
                    }
                    else
                    {
                        return false;
                    }
                }
                #endregion

                #region VERIFY 

                progressBar.SetLabel("Verifying content of firmware." + this.IPAddress);
                val = 80;
                progressBar.SetValue(val);
            // Verify polling: "qCO" continues, "qCD" repeats, and anything else fails.
            ved:
                // verify
                if (!this.SendMessageResponse("q", false, false, out result))
                {
                    return false;
                }

                if (!result.Equals("qCO"))
                {
                    if (result.Equals("qCD"))
                    {
                        goto ved;
                    }
                    else
                    {
                        return false;
                    }
                }
                #endregion

                #region COPY

                progressBar.SetLabel("Copying content of firmware." + this.IPAddress);
                val = 82;
                // Counts "qID" replies for the copy progress formula below.
                int c = 0;
                progressBar.SetValue(val);

                // copy
            ce:
                if (!this.SendMessageResponse("q", false, false, out result))
                {
                    return false;
                }

                if (result.Equals("qIO"))
                {
                    // done
                }
                else if (result.Equals("qID"))
                {
                    // Same copy progress formula as the threaded update: 82 + 18*c/25, so c = 10
                    // gives 89.
                    val = (int)(82 + (18 * ((float)++c / 25)));
                    progressBar.SetValue(val);

                    goto ce;
                }
                else
                {
                    return false;
                }
                #endregion

                #region DONE

                // done
                if (!this.SendMessageResponse("q", false, false, out result))
                {
                    return false;
                }

                // The completion reply must be exactly "qAO", with no retry.
                if (!result.Equals("qAO"))
                {
                    return false;
                }
                #endregion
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

                // The file is closed and the device disconnected whatever the outcome, so the
                // Communicator is null afterwards.
                this.Disconnect();
            }

            // Reached only when every stage succeeded.
            progressBar.SetValue(100);
            System.Threading.Thread.Sleep(100);
            return true;
        }
        #endregion
        #region NORVIVEX_CASPAPI_CHANGE

        /// <summary>
        /// Subclass hook. When it returns false, SendIPAddress stops after a successful send
        /// without asking to reboot, and SendNetworkType sends nothing at all.
        /// </summary>
        protected abstract bool DoRebootAfterSend();
        public abstract bool UploadFwFile(string fwPath, ProgressBarWindow progressBar, out string warning);

        /// <summary>
        /// Returns false without touching the connection when already connected, so false means
        /// either "already connected" or "the new connection failed". Otherwise a fresh
        /// communicator from NetFactory replaces any previous one.
        /// </summary>
        public override bool Connect()
        {
            if (Communicator != null && Communicator.IsConnected)
                return false;

            Communicator = NetFactory.Instance.CreateCommunicator(this);
            return Communicator.Connect();
        }
        /// <summary>
        /// Same guard as Connect: an existing live connection is kept and nothing is reported back.
        /// </summary>
        public override void ConnectIndirect()
        {
            if (Communicator != null && Communicator.IsConnected)
                return;

            Communicator = NetFactory.Instance.CreateCommunicator(this);
            Communicator.ConnectIndirect();
        }
        /// <summary>
        /// Always builds a TcpCommunicator bound to this node.
        /// </summary>
        public override DeviceCommunicator CreateCommunicator()
        {
            return new TcpCommunicator(this);
        }
        
        /// <summary>
        /// Raises OnCommunicatorDisconnecting before closing, and only when a live connection
        /// exists. Exceptions from the hook or from the close are swallowed, and Communicator is
        /// always nulled, so IsConnected turns false and the next connect builds a new
        /// communicator.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (Communicator != null && Communicator.IsConnected)
                {
                    OnCommunicatorDisconnecting();
                    Communicator.Disconnect();
                }
            }
            catch (Exception)
            {
            }

            Communicator = null;
        }
        /// <summary>
        /// Status text such as "Online: " followed by VisibleID; the first word follows
        /// IsConnected.
        /// </summary>
        protected virtual String BasicBottomStatus
        {
            get
            {
                return (IsConnected ? "Online" : "Offline") + ": " + VisibleID;
            }
        }
        /// <summary>
        /// Blue while connected and gray otherwise, matching the Online/Offline word in
        /// BasicBottomStatus.
        /// </summary>
        protected virtual System.Drawing.Color BasicBottomStatusColor
        {
            get
            {
                return IsConnected ? System.Drawing.Color.Blue : System.Drawing.Color.Gray;
            }
        }
        /// <summary>
        /// Does nothing when the node has no BottomStatus label. Without an extra line the label is
        /// single-line at height 16; with one, the extra text goes on a second line and the height
        /// becomes 32.
        /// </summary>
        protected virtual void SetBottomStatus(string extraLine = null)
        {
            if (this.BottomStatus == null)
                return;

            string text = this.BasicBottomStatus;

            if (extraLine == null)
            {
                this.BottomStatus.Multiline = false;
                this.BottomStatus.Height = 16;
            }
            else
            {
                text += "\n";
                text += extraLine;
                this.BottomStatus.Multiline = true;
                this.BottomStatus.Height = 32;

            }

            this.BottomStatus.Text = text;
            this.BottomStatus.TextColor = this.BasicBottomStatusColor;
        }
        
        /// <summary>
        /// After a scan connects, only the handshake is read. creatorInfo is always null from this
        /// class, and ReceiveHardwareInfo returns null if the node is not connected.
        /// </summary>
        protected override void InternalNetworkDeviceScan_PostConnect(out ESPHardwareInfo hardwareInfo, out ESPCreatorInfo creatorInfo)
        {
            hardwareInfo = ReceiveHardwareInfo();
            creatorInfo = null;
        }

        /// <summary>
        /// Copies the firmware version reported by the handshake onto the node, and only when
        /// hardware info was received.
        /// </summary>
        protected override void InternalNetworkDeviceScan_PostDisconnect(ESPHardwareInfo hardwareInfo, ESPCreatorInfo creatorInfo)
        {
            if (hardwareInfo != null)
            {
                FirmVersion = hardwareInfo.FirmVersion;
            }
        }
        protected virtual void OnCommunicatorDisconnecting() { }


        /// <summary>
        /// By default no firmware is treated as supporting a mask; subclasses can override this
        /// from the handshake data.
        /// </summary>
        public virtual bool FWSupportsMask(ESPHardwareInfo hardwareInfo)
        {
            return false;
        }

        /// <summary>
        /// Connected only while a communicator exists and reports itself connected; Disconnect
        /// nulls it, which makes this false.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                return Communicator != null && Communicator.IsConnected;
            }
        }

        /// <summary>
        /// Reads and writes the property bag under PROP_NETWORK_TYPE. The getter casts, so the
        /// stored value must be a NetworkTypeType.
        /// </summary>
        public NetworkTypeType NetworkType
        {
            get
            {
                return (NetworkTypeType)this[PROP_NETWORK_TYPE];
            }
            set
            {
                this[PROP_NETWORK_TYPE] = value;
            }
        }


        /// <summary>
        /// Sends the application's version with three decimals, so version 2.5 becomes
        /// "CREATOR=2.500;". It returns null when offline, and throws when a reply is required but
        /// missing or flagged as an error.
        /// </summary>
        public ESPCompatibilityInfo ReceiveESPCompatibilityInfo()
        {
            if (!IsConnected) return null;

            var creatorVersion = IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Version;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.CheckCompatibilityReq;
            command.Parameters = "CREATOR=" + creatorVersion.ToString("0.000")+";";
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            ActionMessage response = Communicator.SendMessage(msg);

            // The reply is checked only when the command needs a response; otherwise whatever
            // SendMessage returned is passed straight to Parse.
            if (msg.Command.NeedsResponse)
            {
                if (response == null)
                    throw new Exception();

                if (response.Command.IsError)
                {
                    throw new Exception(response.Command.ErrorMessage);
                }

            }
            return ESPCompatibilityInfo.Parse(response, this);
        }
        
        /// <summary>
        /// Requests the device's gateway settings and applies any valid mask and gateway found in
        /// the reply. It returns false when offline or when neither value passes the IP format
        /// check.
        /// </summary>
        public override bool ReceiveGatewayInfo()
        {
            bool updated = false;
            if (!IsConnected) return updated;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.GatewayInfoReq;
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            ActionMessage response = Communicator.SendMessage(msg);

            if (msg.Command.NeedsResponse)
            {
                if (response == null)
                    throw new Exception();

                if (response.Command.IsError)
                {
                    throw new Exception(response.Command.ErrorMessage);
                }

            }
            string maskString = "";
            string gatewayString = "";
            foreach (string s in response.Command.Parameters.Replace("\r\n", "").Replace("\n", "").Split(';'))
            {
                var barString = s.Split('=');
                if (barString.Length == 2)
                {
                    switch (barString[0])
                    {
                        case "MASK":
                            maskString = barString[1];
                            break;
                        case "GATEWAY":
                            gatewayString = barString[1];
                            break;
                    }
                }
            }
            // The mask is stored as the value GatewayManager derives from the dotted address, not
            // as the text itself.
            if (Utility.IsValidIpAddressFormat(maskString))
            {
                var _gatewayMask = GatewayManager.Instance.GetMaskFromAddress(maskString);
                GatewayMask = _gatewayMask;
                updated = (GatewayMask == _gatewayMask);
            }
            // When a valid gateway is present, its comparison overwrites the mask result, so the
            // returned flag reflects the last value applied.
            if (Utility.IsValidIpAddressFormat(gatewayString))
            {
                Gateway = gatewayString;
                updated = (Gateway.Equals(gatewayString));

            }
            return updated;
        }

        /// <summary>
        /// Sends "V" with both delimiters and rebuilds the version from a reply of the form "AvB"
        /// as "B.A". For example, "05v2" becomes "2.05", and parts after a second 'v' are ignored.
        /// An empty reply, one without 'v', or a failed parse falls back to the stored FirmVersion.
        /// Errors are logged and may leave the result null.
        /// </summary>
        public override FileVersion ReceiveFirmVersion(bool usbMode)
        {
            FileVersion fileVersion = null;

            try
            {
                string response;
                // The send result is ignored. On failure the response is still the empty string
                // set by SendMessageResponse, which leads to the FirmVersion fallback.
                SendMessageResponse("V", true, true, out response);

                if (!response.Equals(String.Empty))
                {
                    string[] splitVersion = response.Split('v');

                    if (splitVersion.Length > 1)
                    {
                        string versionString = String.Join(".", new String[] { splitVersion[1], splitVersion[0] });

                        fileVersion = FileVersion.Parse(versionString);
                    }
                }

                if (fileVersion == null)
                {
                    fileVersion = FileVersion.Parse(FirmVersion);
                }
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }
            finally
            {
                // Outside USB mode the device is always disconnected after the query, even when it
                // failed.
                if (!usbMode)
                {
                    this.Disconnect();
                }
            }

            return fileVersion;
        }

        /// <summary>
        /// Sends the handshake request and parses the reply into hardware info. It returns null
        /// when offline and throws on a missing or error reply when one is required.
        /// </summary>
        public ESPHardwareInfo ReceiveHardwareInfo()
        {
            if (!IsConnected) return null;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.HandShakeReq;
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            ActionMessage response = Communicator.SendMessage(msg);

            if (msg.Command.NeedsResponse)
            {
                if (response == null)
                    throw new Exception();

                if (response.Command.IsError)
                {
                    throw new Exception(response.Command.ErrorMessage);
                }

            }
            return ESPHardwareInfo.Parse(response, this);
        }

        /// <summary>
        /// Uses the indirect channel, which returns raw reply text, so only a null reply is checked
        /// before parsing. It returns null when offline.
        /// </summary>
        public SerialPortSettingsInfo ReceiveSerialPortSettingsInfo()
        {
            if (!IsConnected) return null;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.SerialPortSettingsInfoReq;
            command.Parameters = "GSer";
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            string response = Communicator.SendIndirectMessage(msg);

            if (msg.Command.NeedsResponse)
            {
                if (response == null)
                    throw new Exception();
            }
            return SerialPortSettingsInfo.Parse(response, this);
        }

        protected override bool SendIPAddressCore(bool advancedMode, string newIPAddress, string newMacAddress)
        {
            if (!this.IsConnected) return false;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.SendIPAddressReq;
            string addressString;
            if (advancedMode)
            {
                addressString = "N" + newMacAddress;
                addressString = addressString.Replace("-", "");
            }
            else
            {
                addressString = "n";
            }
            var hexString = "";
            foreach (string str in newIPAddress.Split('.'))
            {
                // Octets must parse as integers; a value of 0–255 keeps each octet to exactly two
                // digits.
                hexString = hexString + string.Format("{0:X2}", int.Parse(str));
            }
            addressString = addressString + hexString;
            command.Parameters = addressString;
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            string response = Communicator.SendIndirectMessage(msg);

            // A null reply throws instead of returning false, so callers see a missing reply and a
            // rejected one differently.
            if (response == null)
                throw new Exception("Failed to receive a response from the device on Set IP Address");

            // Success requires the reply that matches the mode: "NOK" for advanced, "nOK" for
            // simple.
            return advancedMode ? response.Equals("NOK") : response.Equals("nOK");
        }

        /// <summary>
        /// Nothing further happens when the send fails. In silent mode the reboot is sent at once
        /// without the hook or a prompt. Otherwise DoRebootAfterSend must allow a reboot, and the
        /// user must confirm with OK.
        /// </summary>
        public void SendIPAddress(bool advancedMode, string newIPAddress, string newMacAddress, bool silentMode)
        {
            if (!SendIPAddressCore(advancedMode, newIPAddress, newMacAddress))
                return;

            if (silentMode)
            {
                this.SendRebootMsg();
                return;
            }

            if (!DoRebootAfterSend())
            {
                return;
            }

            var result = MessageBox.Show("Successful!\n\nChanges will take effect after rebooting.\nIs it OK to reboot device?", "Hardware Manager Reboot", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            Console.WriteLine("* In NetworkNode.SendIPAddress(); Rebooting");
            if (result == MessageBoxResult.OK)
            {
                this.SendRebootMsg();
            }
        }

        /// <summary>
        /// Overrides the base reboot timings: no wait after connecting and 2000 after the reboot
        /// request.
        /// </summary>
        protected override int Reboot_WaitAfterConnect()
        {
            return 0;
        }
        protected override int Reboot_WaitAfterReboot()
        {
            return 2000;
        }

        /// <summary>
        /// Subclass hook: returning false sends the network type but skips the reboot prompt.
        /// </summary>
        protected virtual bool SendNetworkType_DoReboot()
        {
            return true;
        }
        /// <summary>
        /// Does nothing when offline or when DoRebootAfterSend is false. Otherwise it sends "DHCP"
        /// or "Fixed_IP" based on UsesDHCP, which comes from the stored NetworkType. A missing or
        /// error reply throws before any reboot is offered.
        /// </summary>
        public virtual void SendNetworkType(bool reboot)
        {
            if (!IsConnected) return;

            if (!DoRebootAfterSend()) return;

            var srcAddress = new Address(TargetType.CREATOR, 0);

            var destAddress = new Address(this.GetMyTargetType(), HardwareID);
            Command command = Command.SendNetworkTypeReq;
            command.Parameters = UsesDHCP ? "DHCP" : "Fixed_IP";
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            ActionMessage response = Communicator.SendMessage(msg);

            if (msg.Command.NeedsResponse)
            {
                if (response == null)
                    throw new Exception();

                if (response.Command.IsError)
                {
                    throw new Exception(response.Command.ErrorMessage);
                }
            }
            if (reboot)
            {
                if (!SendNetworkType_DoReboot()) return;

                var result = MessageBox.Show("Successful!\n\nChanges will take effect after rebooting.\nIs it OK to reboot device?", "Hardware Manager Reboot", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.OK)
                {
                    // Drops the current connection and reconnects indirectly, so the reboot goes
                    // over a new communicator. SendRebootMsg checks IsConnected, so if the
                    // reconnect fails no reboot is sent.
                    Disconnect();
                    ConnectIndirect();
                    SendRebootMsg(-1);
                }
            }
        }


        /// <summary>
        /// Does nothing when offline. The parameter is "reboot" unless rebootDelay is positive: -1
        /// or 0 give "reboot", 500 gives "reboot=500". No response is requested and the reply is
        /// ignored.
        /// </summary>
        public override void SendRebootMsg(int rebootDelay = -1)
        {
            if (!IsConnected) return;
            recentRebootAttempt = true;
            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.SendRebootReq;
            command.NeedsResponse = false;
            command.Parameters = $"reboot{(0 < rebootDelay ? $"={rebootDelay}" : String.Empty)}";

            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);
            Communicator.SendIndirectMessage(msg);
        }
        /// <summary>
        /// Sends "SSer" followed by baud, bit length and parity character; for example, 9600, 8 and
        /// 'N' give "SSer9600,8,N". The reply content is not checked, and only a null reply throws
        /// when a response is needed.
        /// </summary>
        public void SendSerialPortSettingsInfo(SerialPortSettingsInfo info)
        {
            if (!IsConnected) return;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), HardwareID);
            var command = Command.SendSerialPortSettingsReq;
            command.Parameters = "SSer" + SerializeNetListForSerialPortSettings(info);
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            String response = Communicator.SendIndirectMessage(msg);

            if (msg.Command.NeedsResponse)
            {
                if (response == null)
                    throw new Exception();
            }
        }
        public bool SendGatewayAddress(string gatewayAddress)
        {
            if (!this.IsConnected) return false;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.SendGatewayReq;
            var addressString = "ng";
            var hexString = "";
            foreach (string str in gatewayAddress.Split('.'))
            {
                hexString = hexString + string.Format("{0:X2}", int.Parse(str));
            }
            addressString = addressString + hexString;
            command.Parameters = addressString;
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            string response = Communicator.SendIndirectMessage(msg);

            if (response == null)
                throw new Exception("Failed to receive a response from the device on Set Gateway Address");

            if (!response.Equals("ngOK")) return false;
            /*
             * Address Update
             */
            if (Gateway != gatewayAddress)
                Gateway = gatewayAddress;

            return true;
        }
        public bool SendGatewayMask(string gatewayMask)
        {
            if (!this.IsConnected) return false;

            /*
             * Send ESP Mask
             */
            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(this.GetMyTargetType(), this.HardwareID);
            var command = Command.SendGatewayMaskReq;
            var addressString = "nm";
            var hexString = "";
            foreach (string str in gatewayMask.Split('.'))
            {
                hexString = hexString + string.Format("{0:X2}", int.Parse(str));
            }
            addressString = addressString + hexString;
            command.Parameters = addressString;
            ActionMessage msg = new ActionMessage(srcAddress, destAddress, command);

            string response = Communicator.SendIndirectMessage(msg);

            if (response == null)
                throw new Exception("Failed to receive a response from the device on Set Gateway Mask");

            if (!response.Equals("nmOK")) return false;

            /*
             * Mask Update
             */
            var _gatewayMask = GatewayManager.Instance.GetMaskFromAddress(gatewayMask);
            if (GatewayMask != _gatewayMask)
                GatewayMask = _gatewayMask;

            return true;
        }

        /// <summary>
        /// Reconnects indirectly when offline. It sends only when the communicator is a
        /// TcpCommunicator, and returns true whenever no exception occurs, including when there was
        /// nothing to send through. Exceptions are logged and return false.
        /// </summary>
        public bool SendMessageNoResponse(string data, bool useLeft, bool useRight)
        {
            try
            {
                if (!this.IsConnected)
                {
                    this.ConnectIndirect();
                }
                TcpCommunicator tcpCommunicator = this.Communicator as TcpCommunicator;
                bool receiveTimeout = false;
                if (tcpCommunicator != null)
                {
                    tcpCommunicator.SendDelimitedMessage(data, useLeft, useRight, receiveTimeout);
                }
                return true;
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Sets response to the empty string first, so callers get "" on any failure. It returns
        /// true when a communicator existed and the send did not throw; the reply text itself is
        /// left to the caller to check.
        /// </summary>
        public bool SendMessageResponse(string data, bool useLeft, bool useRight, out string response)
        {
            response = "";
            try
            {
                if (!this.IsConnected)
                {
                    this.ConnectIndirect();
                }

                if (this.Communicator != null)
                {
                    response = this.Communicator.SendDelimitedMessage(data, useLeft, useRight, true);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
                return false;
            }
        }
        /// <summary>
        /// Like SendMessageResponse, but it needs a TcpCommunicator and passes receiveTimeout
        /// through. Any other communicator type returns false with an empty response.
        /// </summary>
        public bool SendMessageResponseWithTimeout(string data, bool useLeft, bool useRight, out string response, int receiveTimeout)
        {
            response = "";
            try
            {
                if (!this.IsConnected)
                {
                    this.ConnectIndirect();
                }

                if (this.Communicator != null && this.Communicator is TcpCommunicator)
                {
                    response = ((TcpCommunicator)this.Communicator).SendDelimitedMessageWithTimeout(data, useLeft, useRight, true, receiveTimeout);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Comma-joined settings in the order baud rate, bit length, parity character, sent after
        /// the "SSer" prefix.
        /// </summary>
        private static string SerializeNetListForSerialPortSettings(SerialPortSettingsInfo info)
        {
            return $"{info.BaudRate},{info.BitLength},{info.ParityChar.ToString()}";
        }

        /// <summary>
        /// Maps Fixed_IP to "Static" and DHCP to "DHCP". Any other value throws
        /// NotImplementedException.
        /// </summary>
        public static string ToDisplayString(NetworkTypeType type)
        {
            switch (type)
            {
                case NetworkTypeType.Fixed_IP: return "Static";
                case NetworkTypeType.DHCP: return "DHCP";
            }

            throw new NotImplementedException("Unexpected NetworkTypeType:  " +
                                              type);
        }

        /// <summary>
        /// Derived from NetworkType, so SendNetworkType always sends the mode currently stored on
        /// the node.
        /// </summary>
        public override bool UsesDHCP
        {
            get { return NetworkTypeType.DHCP == NetworkType; }
        }

    }
}
