using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Net.Dante
{
    // **********************************************************************************************
    // Dante Domain Management information.
    // **********************************************************************************************
    public class DanteDomainOverviewInfo
    {
        /// <summary>
        /// Shown in place of a domain name whenever the controller reports the domain UUID as
        /// unmanaged; DanteDomainInfo uses the same literal for its starting state.
        /// </summary>
        private const string TEXT_ADHOC = "Ad-hoc";

        /// <summary>
        /// A NetworkNode supplies its Dante IP and name through DigitalCardInfo. The two update
        /// calls run last so they can compare against the fields set above.
        /// </summary>
        public DanteDomainOverviewInfo(NetworkNode node)
        {
            this.NodeID = node.NodeID;
            this.CurrentUuid = node.CurrentDanteDomainUuid;
            this.DanteIp = node.DigitalCardInfo.IpAddress;
            this.DanteName = node.DigitalCardInfo.Name;
            this.DeviceName = node.LabelString;
            this.DeviceType = node.GetDeviceTypeString();
            this.UpdateDomainName(node);
            this.UpdateDeviceStatus(node);
        }

        /// <summary>
        /// The Dante name comes from the separate DanteDevice. CurrentUuid must be assigned before
        /// the update calls, because their SmartNode branches read this.CurrentUuid rather than the
        /// node's value.
        /// </summary>
        public DanteDomainOverviewInfo(SmartNode node, DanteDevice danteDevice)
        {
            this.NodeID = node.NodeID;
            this.CurrentUuid = node.CurrentDanteDomainUuid;
            this.DanteIp = node.DanteIpAddress;
            this.DanteName = danteDevice.DeviceName;
            this.DeviceName = node.LabelString;
            this.DeviceType = node.GetDeviceTypeString();
            this.UpdateDomainName(node);
            this.UpdateDeviceStatus(node);
        }

        // Nodes IDE Node ID
        public string NodeID { get; set; }

        // Current domain UUID
        public string CurrentUuid { get; set; }

        // Current domain name
        public string DomainName { get; set; }

        // Dante Card IP
        public string DanteIp { get; set; }

        // Dante Card Device Name
        public string DanteName { get; set; }

        // Device Name (LabelString)
        public string DeviceName { get; set; }

        // Device Type
        public string DeviceType { get; set; }

        // Device Status
        public DeviceStatus DeviceStatus { get; set; }

        /// <summary>
        /// Both casts are tried, and each matching branch sets DomainName. An object that is
        /// neither type leaves the name unchanged.
        /// </summary>
        public void UpdateDomainName(NetworkDevice nwDevice)
        {
            String oldDomainName = this.DomainName;
            NetworkNode currNode = nwDevice as NetworkNode;

            if (currNode != null)
            {
                // An empty or null UUID skips the controller query and takes the node's own domain
                // name. The SmartNode branch below passes this.CurrentUuid to the controller
                // without that check.
                if (!String.IsNullOrEmpty(currNode.CurrentDanteDomainUuid) && DanteNetworkController.Instance.IsDdmUnmanaged(currNode.CurrentDanteDomainUuid))
                {
                    this.DomainName = TEXT_ADHOC;
                }
                else
                {
                    this.DomainName = currNode.CurrentDanteDomainName;
                }

                // On the constructor's call the old name is null, so only later changes are
                // logged.
                if (oldDomainName != null && oldDomainName != this.DomainName)
                {
                    System.Console.WriteLine("[DDO] Domain Name Changed (" + currNode.LabelString + ") : " + oldDomainName.ToString() + " -> " + this.DomainName.ToString());
                }
            }

            SmartNode smartNode = nwDevice as SmartNode;
            if (smartNode != null)
            {
                if (DanteNetworkController.Instance.IsDdmUnmanaged(this.CurrentUuid))
                {
                    this.DomainName = TEXT_ADHOC;
                }
                else
                {
                    this.DomainName = smartNode.CurrentDanteDomainName;
                }

                if (oldDomainName != null && oldDomainName != this.DomainName)
                {
                    System.Console.WriteLine("[DDO] Domain Name Changed (" + smartNode.LabelString + ") : " + oldDomainName.ToString() + " -> " + this.DomainName.ToString());
                }
            }
        }

        /// <summary>
        /// For a NetworkNode the checks run in priority order. Unmanaged means CONNECTED even when
        /// DDM is stopped. Otherwise a false DdmConnectionStatus or a DDM state other than
        /// IsRunning means NOTCONNECTED, and only then does authorization decide between CONNECTED
        /// and NOTAUTHORIZED.
        /// </summary>
        public void UpdateDeviceStatus(NetworkDevice nwDevice)
        {
            // On the first call this is the enum's default value, so the constructor logs a change
            // whenever the derived status differs from that default.
            DeviceStatus oldStatus = this.DeviceStatus;
            NetworkNode currNode = nwDevice as NetworkNode;

            if (currNode != null)
            {
                if (DanteNetworkController.Instance.IsDdmUnmanaged(currNode.CurrentDanteDomainUuid))
                {
                    this.DeviceStatus = DeviceStatus.CONNECTED;
                }
                else if (currNode.DdmConnectionStatus == false || DanteNetworkController.Instance.DdmState != DDM_States.IsRunning)
                {
                    this.DeviceStatus = DeviceStatus.NOTCONNECTED;
                }
                else
                {
                    this.DeviceStatus = DanteNetworkController.Instance.IsUserAuthorized(currNode.CurrentDanteDomainUuid) ? DeviceStatus.CONNECTED : DeviceStatus.NOTAUTHORIZED;
                }

                if (oldStatus != this.DeviceStatus)
                {
                    System.Console.WriteLine("[DDO] Status Changed (" + currNode.LabelString + ") : " + oldStatus.ToString() + " -> " + this.DeviceStatus.ToString());
                }
            }

            SmartNode smartNode = nwDevice as SmartNode;
            
            if (smartNode != null)
            {
                // A SmartNode counts as reachable only when DDM is running and its ping is valid.
                if (DanteNetworkController.Instance.DdmState != DDM_States.IsRunning || smartNode.IsPingValid == false)
                {
                    this.DeviceStatus = DeviceStatus.NOTCONNECTED;
                }
                else
                {
                    this.DeviceStatus = DeviceStatus.CONNECTED; // It must be CONNECTED initially.
                }
                // This override runs after the reachability check. For example, with DDM stopped,
                // a managed domain and an unauthorized user, the result is NOTAUTHORIZED, not
                // NOTCONNECTED.
                if (!DanteNetworkController.Instance.IsDdmUnmanaged(this.CurrentUuid) && !DanteNetworkController.Instance.IsUserAuthorized(this.CurrentUuid))
                {
                    this.DeviceStatus = DeviceStatus.NOTAUTHORIZED;
                }

                if (oldStatus != this.DeviceStatus)
                {
                    System.Console.WriteLine("[DDO] Status Changed (" + smartNode.LabelString + ") : " + oldStatus.ToString() + " -> " + this.DeviceStatus.ToString());
                }
            }
        }
    }

    // **********************************************************************************************
    // DDM server information.
    // **********************************************************************************************
    public class DdmServerInfo
    {
        public DdmServerInfo(string serverName, string ipAddress, string portNumber)
        {
            this.ServerName = serverName;
            this.IpAddress = ipAddress;
            this.PortNumber = portNumber;
            this.DisplayValue = serverName + "." + ipAddress + ".:" + portNumber;
        }
        public string ServerName { get; set; }
        public string IpAddress { get; set; }
        public string PortNumber { get; set; }
        public string DisplayValue { get; private set; }
    }

    public class DanteDomainInfo
    {
        /// <summary>
        /// A new instance starts in the ad-hoc state, using the first entry of
        /// Global.UnmanagedUuids and the same "Ad-hoc" label as the overview rows.
        /// </summary>
        public DanteDomainInfo(DdmServerInfo dmmServerInfo, string userName, string password, bool isUserActive, bool isAutodisCovery)
        {
            this.DmmServerInfo = dmmServerInfo;
            this.UserName = userName;
            this.Password = password;
            this.IsUserActive = isUserActive;
            this.IsAutoDiscovery = isAutodisCovery;
            this.CurrentDomainUuid = Global.UnmanagedUuids[0];
            this.CurrentDomainName = "Ad-hoc";
        }
        public DdmServerInfo DmmServerInfo { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsUserActive { get; set; }
        public bool IsAutoDiscovery { get; set; }
        public string CurrentDomainUuid { get; set; }
        public string CurrentDomainName { get; set; }
    }

    // **********************************************************************************************
    // Dante IPC contoller.
    // **********************************************************************************************
    public class DanteIPC
    {
        /// <summary>
        /// Set true only by a successful Connect. Cleared by Close or after NoReplayWaitCount
        /// consecutive empty replies. SendCmd checks the udp field, not this flag.
        /// </summary>
        public bool UdpConnected = false;

        private const int Port = 5555;                // IPC Rx/Tx Port
        private const int TxTimeout = 100;            // IPC send timeout in ms
        /// <summary>
        /// SendCmd's wait loop compares these limits in whole seconds. It exits once silence
        /// exceeds 5 s here, or 10 s for DDM login.
        /// </summary>
        private const int RxTimeout = 5000;           // IPC rx timeout in ms
        private const int DdmLoginTimeout = 10000;    // IPC rx timeout in ms (Extended for DDM Login)
        private DateTime rxTimerStart;                // IPC rx timer start for counting the timeout

        /// <summary>
        /// Counts consecutive empty replies while connected; any non-empty reply resets it to zero.
        /// </summary>
        private const int NoReplayWaitCount = 5;
        private int noReplyCnt = 0;

        /// <summary>
        /// Replies are split on this character. The termination string must end a datagram for it
        /// to count as a REP reply.
        /// </summary>
        private const char LineSeparator = '\n';          // Line separator in IPC messages
        private const string TerminationString = "\r";    // Attached after the end of a message

        private static DanteIPC instance = null;          // Singleton instance
        /// <summary>
        /// Static, so every DanteIPC object shares one socket; Connect replaces it.
        /// </summary>
        private static UdpClient udp = null;              // UDP instance

        public DanteIPC()
        {
            Busy = false;
        }
        /// <summary>
        /// UdpClient.Connect on a UDP socket only fixes the default remote endpoint and sends
        /// nothing, so a true result does not show that the helper process is listening. On an
        /// exception the error is logged and the current flag is returned.
        /// </summary>
        public bool Connect()
        {
            try
            {
                udp = new UdpClient();
                if (udp != null)
                {
                    udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, TxTimeout);  // Tx TIMEOUT
                    udp.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), Port));
                    UdpConnected = true;
                }
            }
            catch (Exception ex)
            {
                Norvivex.LegoLib.DanteLog.Log.Error(ex, "An exception occurred");
            }

            return UdpConnected;
        }

        /// <summary>
        /// Closes the shared socket and clears the flag; the field still refers to the closed
        /// client until Connect creates a new one.
        /// </summary>
        public void Close()
        {
            if (udp != null)
            {
                udp.Close();
                UdpConnected = false;
            }
        }

        public bool IsConnected()
        {
            return UdpConnected;
        }

        public static DanteIPC Instance
        {
            // Created lazily on first access; the socket itself lives in the static udp field.
            get { return instance ?? (instance = new DanteIPC()); }
        }

        /// <summary>
        /// Set for the whole of a send. A call made while it is set returns at once instead of
        /// waiting.
        /// </summary>
        public bool Busy { get; private set; }

        /// <summary>
        /// Returns null when busy or when no client exists. Otherwise it returns the buffered reply
        /// text, which is empty when nothing arrived or when sending threw before any data was
        /// received.
        /// </summary>
        public string SendCmd(int cmdId, string msg, int receiveTimeoutOverride = RxTimeout, int expectedReplyLength = -1)
        {
            if (Busy || udp == null)
            {
                return null;
            }

            try
            {
                Busy = true;
                // The override sets only the socket's blocking-receive timeout. The loop below
                // decides when to stop using the RxTimeout and DdmLoginTimeout constants.
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveTimeoutOverride); // RX TIMEOUT
                string reply = "";
                try
                {
                    byte[] sendBytes = Encoding.ASCII.GetBytes(msg);
                    udp.Send(sendBytes, sendBytes.Length);

                    using (MemoryStream buffer = new MemoryStream())
                    {
                        IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                        try
                        {
                            rxTimerStart = DateTime.Now;

                            while (true)
                            {
                                // The cast truncates to whole seconds, so with RxTimeout at 5000
                                // the loop ends on the first check after six full seconds without
                                // data.
                                int rx_elapse_time = (int)(DateTime.Now - rxTimerStart).TotalSeconds;

                                // Only DDM_DDMLogin gets the 10-second limit; every other command
                                // id uses RxTimeout.
                                if (cmdId == (int)CMD_ID.DDM_DDMLogin)
                                {
                                    // Extended timeout for DDM Login
                                    if (udp.Available == 0 && rx_elapse_time > (DdmLoginTimeout / 1000))
                                    {
                                        break;
                                    }
                                }
                                else if (udp.Available == 0 && rx_elapse_time > (RxTimeout / 1000))
                                {
                                    break;
                                }

                                if (udp.Available > 0)
                                {
                                    byte[] reply2 = udp.Receive(ref ep);
                                    buffer.Write(reply2, 0, reply2.Length);
                                    string response = Encoding.ASCII.GetString(reply2);

                                    // A datagram ends the wait only if it starts with REP, ends
                                    // with the termination string, and its second line minus 1000
                                    // equals cmdId. For example, GetDeviceName (1) is answered by
                                    // id 1001. Datagrams that are not REP stay in the buffer.
                                    if (response.StartsWith("REP") && response.EndsWith(TerminationString))
                                    {
                                        // Process reply tag after message read
                                        string[] parts = response.Split(LineSeparator);
                                        if (parts.Length > 1)
                                        {
                                            if (cmdId == Convert.ToInt32(parts[1]) - 1000)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                // A REP reply for another command discards
                                                // everything buffered so far, including earlier
                                                // non-REP datagrams, and the wait continues.
                                                buffer.SetLength(0L);
                                            }
                                        }
                                    }
                                    // Resetting after each datagram makes the timeout measure
                                    // silence since the last packet, not total time.
                                    rxTimerStart = DateTime.Now; // to be a bit conservative let reset the timer 
                                }
                            }
                        }
                        finally
                        {
                            // On timeout the buffer may still hold unmatched datagrams, and those
                            // become the returned reply.
                            if (buffer.Length != 0)
                            {
                                reply = Encoding.ASCII.GetString(buffer.ToArray());
                            }

                            if (reply.Length == 0 && IsConnected())
                            {
                                // Counting happens only while connected. On the fifth consecutive
                                // empty reply the flag drops, which stops further counting, and an
                                // error dialog owned by IDEForm.Instance opens on the calling
                                // thread.
                                if (++noReplyCnt >= NoReplayWaitCount)
                                {                                    
                                    UdpConnected = false;
                                    Norvivex.LegoLib.DanteLog.Log.Error("An error occurred when attempting to communicate with the Dante Network.");
                                    System.Windows.Forms.MessageBox.Show(IDEForm.Instance, "An error occurred when attempting to communicate with the Dante Network.", "Error", MessageBoxButtons.OK);
                                }
                            }
                            else
                            {
                                // Any non-empty reply resets the counter, as does an empty reply
                                // once the flag is already false.
                                noReplyCnt = 0;
                            }
                        }
                    }
                }
                catch (SocketException)
                {
                    // socket exception occurred, we can't recover from a socket exception
                    // no need to log, it is currently hidden from end users anyway
                }
                catch (Exception ex)
                {
                    Norvivex.LegoLib.DanteLog.Log.Error(ex, "An exception occurred");
                }

                return reply.ToString();
            }
            finally
            {
                Busy = false;
            }
        }

        /// <summary>
        /// Send-only path: it uses the same Busy guard but never reads from the socket and does not
        /// touch the no-reply counter.
        /// </summary>
        public void SendCmdNoReply(int cmdId, string msg)
        {
            if (Busy || udp == null)
            {
                return;
            }
            try
            {
                Busy = true;

                try
                {
                    byte[] sendBytes = Encoding.ASCII.GetBytes(msg);
                    udp.Send(sendBytes, sendBytes.Length);
                }
                catch (SocketException)
                {
                    // socket exception occurred, we can't recover from a socket exception
                    // no need to log, it is currently hidden from end users anyway
                }
                catch (Exception ex)
                {
                    Norvivex.LegoLib.DanteLog.Log.Error(ex, "An exception occurred");
                }
            }
            finally
            {
                Busy = false;
            }
        }

        /// <summary>
        /// Returns -1 unless the first line is REP, the reply id minus 1000 equals id, and a third
        /// line exists; in that case it returns the parsed error code. For example,
        /// "REP\n1001\n0\nDevA" with id 1 and size 4 returns 0 and appends "DevA".
        /// </summary>
        public int ParseMessage(int id, string msg, StringBuilder output = null, int size = 0)
        {
            int errorFlag = -1; // -1 => No parsing or error
            string[] parts = msg.Split(LineSeparator);
            // The format of a return message from IPC:
            // 0. "REP" // Indicating an IPC reply message
            // 1. Command Id
            // 2. Error code
            // 3. ("" | Return Value) 
            // 4. LineSeparator
            
            if (parts.Length > 0 && parts[0] == "REP" && parts.Length > 1)
            {
                // Convert.ToInt32 throws on a non-numeric id line, and nothing here catches that
                // exception.
                int replyId = Convert.ToInt32(parts[1]);
                if (id == (replyId - 1000))
                {
                    if (parts.Length > 2)
                    {
                        errorFlag = Convert.ToInt32(parts[2]);

                        if (output != null && parts.Length > 3)
                        {
                            string txt = parts[3];
                            // The value is appended only when it is non-empty and no longer than
                            // size. With the default size of 0, nothing is ever appended.
                            if (txt.Length <= size && !string.IsNullOrEmpty(txt))
                            {
                                output.Append(txt);
                            }
                        }
                    }
                }
            }

            return errorFlag;
        }

        /// <summary>
        /// Members count up from 1, and each numeric value is what SendCmd and ParseMessage match
        /// against the reply id minus 1000. Inserting or reordering members therefore shifts the id
        /// of every member after that point.
        /// </summary>
        public enum CMD_ID
        {
            GetDeviceName = 1,
            GetConMonInfo,
            SubscribeToGlobalStatus,
            GetMonitorInfo,
            AddChannelToTxFlow,
            AddTxFlow,
            DeleteTxChannelLabel,
            DeleteTxFlow,
            GetChannelSampleRate,
            GetDeviceChannelNum,
            GetDeviceNumTxChannels,
            GetDeviceNumRxChannels,
            GetMaxFlows,
            GetMaxSlots,
            GetNumDevices,
            GetRxChannelNames,
            GetRxChannelStatuses,
            GetRxChannelSubscriptions,
            GetTxChannelName,
            GetTxChannelNames,
            N_GetRxFlowInfo,
            N_GetTxFlowInfo,
            ProcessData,
            ReconfirmDevice,
            ReconfirmDevices,
            RemoveChannelFromTxFlow,
            RemoveSubscription,
            RemoveSubscriptions,
            RenameDevice,
            RequestClockInfo,
            RequestConfigInfo,
            RequestInterfaceInfo,
            RequestManfInfo,
            ResetMonitorInfo,
            UpdateStale,
            MarkStale,
            SetDeviceLatency,
            SetInterfaceDynamic,
            SetInterfaceStatic,
            SetKeepAlive,
            SetMeteringRate,
            SetPreferredMaster,
            SetRxChannelName,
            SetSwitchConfig,
            SetSwitchRedundant,
            SetGpioValue,
            SetTxChannelLabel,
            SetTxFlowName,
            SubscribeAllToOne,
            SubscribeBulk,
            SubscribeChannel,
            SubscribeOneToOne,
            SubscribeToMetering,
            SubscribeToStatus,
            UnsubscribeBulk,
            UnsubscribeFromMetering,
            Setup,
            SetNetworkInterfaceIndex,
            SetupWithInterface,
            AppClose,
            DanteClose,
            GetDeviceLatency,
            GetDeviceLatencyMin,
            DeleteTxChannellabel,
            GetTxFLowInfo,
            GetRxFlowInfo,
            GetDeviceNumFlows,
            GetTxChannelNumLabel,
            GetManfInfo,
            GetInterfaceInfo,
            RequestVersionInfo,
            GetVersionInfo,
            GerClockInfo,
            ClearCommonInfo,
            GetConfigInfo,
            GetMeteringInfo,
            App_StartTime,

            // Dante Domain Management (DDM)
            DDM_GetDDMList,
            /// <summary>
            /// SendCmd gives this id the extended DdmLoginTimeout wait.
            /// </summary>
            DDM_DDMLogin,
            DDM_DDMLogout,
            DDM_GetState,
            DDM_GetDDMNumDomains,
            DDM_GetDDMDomainName,
            DDM_SetCurrentDomain,

            /// <summary>
            /// Sits after the last command, so its value is one more than DDM_SetCurrentDomain.
            /// </summary>
            END_OF_IPC_CMD
        }
    }
}
