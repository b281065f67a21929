/*
 * Turns requests to a network node into ActionMessages and sends them through Communicator,
 * covering serial output, project file download, load tests, logs, VoIP settings, firmware
 * transfer and several info queries. Each request is addressed from the node's own target type and
 * HardwareID to a CREATOR address with index 0. Most methods do nothing when the node is not
 * connected and return null, an empty string or false. When the command needs a response, a
 * missing reply throws a bare Exception and an error reply throws with its ErrorMessage. Replies
 * are returned raw or parsed by info classes. Firmware methods use SendIndirectMessage and connect
 * indirectly instead of giving up when disconnected.
 */
using System;
using System.Linq;
using System.Text;

using System.IO;
using System.IO.Compression;

using System.Drawing;

using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using static Norvivex.Creator.Net.GatewayManager;


using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;


using Microsoft.Win32;
using System.Xml.XPath;
using System.ServiceProcess;


using System.Net.Http;


namespace Norvivex.Creator.Nodes
{
    #region NetworkNode
    public abstract partial class NetworkNode : FlexibleNetworkTypeNode, INetListCitizen
    {
        /// <summary>
        /// Sends a string for serial output over TCP or UDP to the given address and port. It
        /// returns silently when disconnected or when str is null, and throws when a required reply
        /// is missing or reports an error.
        /// </summary>
        public void SendSerialoutStringEx(string str, bool isTCP, string ipAddr, string port)
        {
            if (!IsConnected) return;
            if (str == null) return;

            // The same address pair is built in every request below: the target is CREATOR index 0
            // and the source is this node's target type and HardwareID.
            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SerialOutTestExReq;

            StringBuilder sb = new StringBuilder();
            sb.Append("\"" + StringUtil.EscapeDoubleQuote(StringUtil.AsciiToNetlist(str), true) + "\"" + ",");
            sb.Append("\"" + (isTCP ? "TCP" : "UDP") + "\"" + ",");
            sb.Append("\"" + ipAddr + "\"" + ",");
            sb.Append(port + ";");

            command.Parameters = sb.ToString();
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);
            // The reply is checked only when the command expects one; otherwise whatever
            // SendMessage returned is ignored.
            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    // No reply gives an exception with no message, so callers cannot tell a
                    // timeout from other failures by the text.
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }
        }




        /// <summary>
        /// Fetches the project file from the device as raw bytes taken from the reply's
        /// ExtensionParameters rather than its text Parameters. It returns null when disconnected.
        /// </summary>
        public byte[] ReceiveProjectFile()
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.XMLFileReceiveReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);
            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return message.Command.ExtensionParameters;
        }

        /// <summary>
        /// Writes the downloaded bytes to compressFile, creating it or replacing any existing file.
        /// Nothing is written when the download is null or empty, so an existing file at that path
        /// stays untouched. Exceptions from the download pass through to the caller.
        /// </summary>
        public void ReceiveProjectFile(
            string compressFile)
        {
            byte[] fileBytes = this.ReceiveProjectFile();
            
            if (fileBytes == null || fileBytes.Length == 0) return;

            FileStream fs = null;
            try
            {
                fs = new FileStream(compressFile, FileMode.Create, FileAccess.Write);
                fs.Write(fileBytes, 0, fileBytes.Length);

            }
            finally
            {
                // Closing in finally releases the file handle even when Write throws.
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Fire-and-forget request: NeedsResponse is false, so no reply is awaited or checked.
        /// </summary>
        public void SendStopGroupChanges()
        {
            if (!IsConnected) return;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.LoadTestStopGroupChanges;
            command.NeedsResponse = false;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            Communicator.SendMessage(sendMessage);
        }

        /// <summary>
        /// Counterpart of SendStopGroupChanges, also sent without waiting for a reply.
        /// </summary>
        public void SendRestartGroupChanges()
        {
            if (!IsConnected) return;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.LoadTestRestartGroupChanges;
            command.NeedsResponse = false;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            Communicator.SendMessage(sendMessage);
        }

        /// <summary>
        /// Cancels the load test on a channel, sent as its decimal index. Unlike most requests, a
        /// reply is always required and must contain "NORMAL".
        /// </summary>
        public void CancelLoadTest(int channelIndex)
        {
            if (!IsConnected) return;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.LoadTestCancel;
            command.Parameters = channelIndex.ToString();
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);
            if (message == null)
            {
                throw new Exception();
            }
            // The "NORMAL" check runs before the IsError check, so an error reply without that
            // text throws an exception with no message instead of its ErrorMessage.
            if (message != null && !message.Command.Parameters.Contains("NORMAL"))
            {
                throw new Exception();
            }
            if (message != null && message.Command.IsError)
            {
                throw new Exception(message.Command.ErrorMessage);
            }
        }

        /// <summary>
        /// Starts a load test on the given channel and returns without waiting. The channel index
        /// is sent as decimal text and no response is expected.
        /// </summary>
        public void RequestLoadTest(int channelIndex)
        {
            if (!IsConnected) return;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.LoadTestTrigger;
            command.Parameters = channelIndex.ToString();
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            sendMessage.Command.NeedsResponse = false;
            Communicator.SendMessage(sendMessage);
        }

        /// <summary>
        /// Fetches the load test results for a channel and returns the reply's Parameters text
        /// unparsed. There is no IsConnected check here, unlike the trigger and cancel methods.
        /// </summary>
        public string RetrieveLoadTestData(int channelIndex)
        {
            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.LoadTestReq;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            // Timeouts of 30000 are set on the command before the message is rebuilt with the
            // channel parameter.
            sendMessage.Command.ReceiveTimeout = 30000;
            sendMessage.Command.SendTimeout = 30000;
            command.Parameters = channelIndex.ToString();
            sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            // The sweep state is cleared right after the send and before the reply is checked, so
            // it is reset even when this method then throws.
            Communicator.SetSweepState(false);
            if (message == null)
            {
                throw new Exception();
            }

            if (message != null && message.Command.IsError)
            {
                throw new Exception(message.Command.ErrorMessage);
            }
            
            return message.Command.Parameters;
        }




        /// <summary>
        /// Fetches the alarm log text, or "" when disconnected. receiveLogNum is used only for
        /// PowerShareX devices; other devices are sent no parameters.
        /// </summary>
        public string ReceiveAlarmLog(int receiveLogNum = 0)
        {
            if (!IsConnected) return "";

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.AlarmLogReceiveReq;

            if (IsPowerShareX)
            {
                // Capped so the count fits four digits: 25 is sent as "0025", 12345 as "9999".
                // There is no lower bound, and -5 would be formatted as "-0005".
                if (receiveLogNum > 9999)
                    receiveLogNum = 9999;
                command.Parameters = receiveLogNum.ToString("0000");
            }

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return message.Command.Parameters;
        }


        /// <summary>
        /// Returns the reply's Parameters text as the debug log, or "" when disconnected.
        /// </summary>
        public string ReceiveDebugLog()
        {
            if (!IsConnected) return "";

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.DebugLogReceiveReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return message.Command.Parameters;
        }


        /// <summary>
        /// Sends the same DebugLogReceiveReq command as ReceiveDebugLog and returns its reply text
        /// the same way.
        /// </summary>
        public string ReceiveSystemLog()
        {
            if (!IsConnected) return "";

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.DebugLogReceiveReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return message.Command.Parameters;
        }

        /// <summary>
        /// Returns the serial log text from the reply, or "" when disconnected.
        /// </summary>
        public string ReceiveSerialLog()
        {
            if (!IsConnected) return "";

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SerialLogReceiveReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return message.Command.Parameters;
        }


        /// <summary>
        /// The base class returns an empty string; derived node types can override it to query the
        /// device.
        /// </summary>
        public virtual string ReceiveIPAddressTable()
        {
            return string.Empty;
        }

        /// <summary>
        /// Empty by default; overriding node types supply the real request.
        /// </summary>
        public virtual string ReceivePMDanteSubscriptions()
        {
            return string.Empty;
        }


        /// <summary>
        /// Queries the system mute state and hands the whole reply message to SystemMuteInfo.Parse
        /// along with this node.
        /// </summary>
        public SystemMuteInfo ReceiveSystemMuteInfo()
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SystemMuteQuiryReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return SystemMuteInfo.Parse(message, this);
        }

        /// <summary>
        /// Uploads the output configuration, serialized from the net list as the command
        /// parameters. Nothing is returned; failures surface only as exceptions.
        /// </summary>
        public void SendOutputConfigInfo()
        {
            if (!IsConnected) return;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SendOutputConfigReq;
            command.Parameters = SerializeNetListForOutputConfiguration();

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }
        }


        /// <summary>
        /// Requests the output configuration and parses the reply with DSPOutputConfigInfo.Parse;
        /// returns null when disconnected.
        /// </summary>
        public DSPOutputConfigInfo ReceiveOutputConfigInfo()
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.OutputConfigInfoReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return DSPOutputConfigInfo.Parse(message, this);
        }


        /// <summary>
        /// Requests digital card details and parses the reply with DigitalCardInfo.Parse.
        /// </summary>
        public DigitalCardInfo ReceiveDigitalCardInfo()
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.DigitalCardInfoReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return DigitalCardInfo.Parse(message, this);
        }


        #region Endpoint Settings (Link Atrributes command)
        /// <summary>
        /// Sends info verbatim as the endpoint query and returns the raw reply text. It returns
        /// null, not "", when disconnected.
        /// </summary>
        public string ReceiveEndPointSettingInfo(string info)
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.EndPointReq;
            command.Parameters = info;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return message.Command.Parameters;
        }
        #endregion


        /// <summary>
        /// Reads the node's VoIP network settings from the device and stores any valid ones on this
        /// node's properties. It returns whether the last stored address field matched.
        /// </summary>
        public bool ReceiveVoIPInfo()
        {
            // Stays false when disconnected or when no IP, mask or gateway in the reply passes the
            // format check.
            bool isSuccessful = false;

            if (!IsConnected) return false;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SendVOIPReq;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            string ipText = "";
            string maskText = "";
            string gateText = "";
            string vlanVoip = "";
            string voiptype = "";

            // split and parse the string - format DHCP | static returned;VOIPIP=10.107.5.117;VOIPMASK=255.255.240.0;VOIPGATEWAY=10.107.0.1;DANTIP=10.107.0.3;DANTMASK=255.255.240.0;DANTGATEWAY=10.107.0.1\r\n
            foreach (string param in message.Command.Parameters.Replace("\r\n", "").Replace("\n", "").Split(new char[] { ';' }))
            {
                string[] parsedValue = param.Split(new char[] { '=' });

                if (parsedValue.Length == 2)
                {
                    if (parsedValue[0] == "VOIPIP") ipText = parsedValue[1];
                    if (parsedValue[0] == "VOIPMASK") maskText = parsedValue[1];
                    if (parsedValue[0] == "VOIPGATEWAY") gateText = parsedValue[1];
                    if (parsedValue[0] == "VOIPVLAN") vlanVoip = parsedValue[1];

                    //parse networktype for DHCP/ Static

                    else if (parsedValue[0] == "VOIPNETWORKTYPE") voiptype = parsedValue[1];

                }
            }

            // Each valid field overwrites isSuccessful, so the result comes from the last valid
            // field in the order IP, mask, gateway. For example, a valid IP, an invalid mask and a
            // valid gateway give the gateway comparison.
            if (Utility.IsValidIpAddressFormat(ipText))
            {
                this.IPAddressVoip = ipText;
                isSuccessful = (this.IPAddressVoip == ipText);
            }

            if (Utility.IsValidIpAddressFormat(maskText))
            {
                this.SubnetMaskVoip = maskText;
                isSuccessful = this.SubnetMaskVoip.Equals(maskText);
            }

            if (Utility.IsValidIpAddressFormat(gateText))
            {
                this.GatewayVoip = gateText;
                isSuccessful = this.GatewayVoip.Equals(gateText);
            }

            // The comparison is exact: only "DHCP" sets true, and any other non-empty value,
            // including "dhcp" or "static", sets false. A missing type leaves the property
            // unchanged.
            if (!string.IsNullOrEmpty(voiptype))
            {
                this.UsesDhcpVoip = voiptype.Equals("DHCP");
            }

            int tempVlanVoip;
            // A missing or non-numeric VLAN leaves the previous VlanVoip value in place.
            if (Int32.TryParse(vlanVoip, out tempVlanVoip))
            {
                this.VlanVoip = tempVlanVoip;
            }

            return isSuccessful;
        }


        /// <summary>
        /// Connects, applies the VoIP settings and then disconnects. Any exception is logged and
        /// swallowed, and the bool from SetVoipNetInfo is discarded, so the caller gets no sign of
        /// failure.
        /// </summary>
        public void SendVoipInfo(bool dhcp, string ipAddress, string netmaskAddress, string gatewayAddress, int vlan)
        {
            try
            {
                this.Connect();
                this.SetVoipNetInfo(dhcp, ipAddress, netmaskAddress, gatewayAddress, vlan);
                return;
            }
            catch (Exception exception)
            {
                ApplicationLog.Error(exception);
                return;
            }
            finally
            {
                // Disconnecting in finally runs on both success and failure, but only if a
                // connection is actually open.
                if (this.IsConnected)
                {
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// Pushes VoIP network settings. It returns false without sending when disconnected, true
        /// once the send passes its checks, and throws on a missing or error reply when one is
        /// required.
        /// </summary>
        public bool SetVoipNetInfo(bool dhcp, string ipAddress, string netmaskAddress, string gatewayAddress, int vlan)
        {
            if (!this.IsConnected)
            {
                return false;
            }
            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(this.GetMyTargetType(), this.HardwareID);

            string parameters = "VOIPNETWORKTYPE=" + (dhcp ? "dhcp" : "static") + ";";
            parameters += "VOIPIP=" + ipAddress + ";";
            parameters += "VOIPMASK=" + netmaskAddress + ";";
            parameters += "VOIPGATEWAY=" + gatewayAddress + ";";
            parameters += "VOIPVLAN=" + vlan;

            Command command = Command.SendVOIPSetReq;
            command.Parameters = parameters;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }
                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return true;
        }

            // read a response, ignore it because the first one is typically messed up
        public void WasteFirstBulkUSBMessage()
        {
            // OutputConfigInfoReq serves as the throwaway request, with short timeouts of 300 to
            // keep the discard quick. The reply is not checked, so a missing or error reply does
            // not throw here.
            if (!IsConnected) return;
            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.OutputConfigInfoReq;
            command.SendTimeout = 300;
            command.ReceiveTimeout = 300;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            Communicator.SendMessage(sendMessage);
        }
    }
    #endregion


    #region Network Hardware Update
    public abstract partial class NetworkNode
    {
        protected override int Reboot_WaitAfterConnect()
        {
            // Redline and Inferno devices use a fixed wait of 1000 after connecting; all other
            // devices keep the base class value.
            if (!IsRedline() && !IsInferno())
                return base.Reboot_WaitAfterConnect();
            else
                return 1000;
        }

        protected override int Reboot_WaitAfterReboot()
        {
            // Redline and Inferno devices use a fixed wait of 3000 after a reboot; other devices
            // use the base value.
            if (!IsRedline() && !IsInferno())
                return base.Reboot_WaitAfterReboot();
            else
                return 3000;
        }

        /// <summary>
        /// Empty hook that CorruptedFW calls with the full reply text when it contains "RECOVERY:
        /// "; derived nodes can override it.
        /// </summary>
        protected virtual void ParseRecoveryMessage(string recvMess)
        {
        }

        /// <summary>
        /// Asks the device, through the indirect channel with parameter "V", whether its firmware
        /// is in recovery. It returns false when disconnected and throws with a message when no
        /// reply string arrives.
        /// </summary>
        public bool CorruptedFW()
        {
            if (!IsConnected) return false;
            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SendCorruptFWReq;
            string parameters = "V";
            command.Parameters = parameters;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            String testStirng = Communicator.SendIndirectMessage(sendMessage);

            if (testStirng == null)
            {
                throw new Exception("Failed to receive a response from the device on check for valid FW");
            }

            // The hook needs "RECOVERY: " with a colon and space, but the result only needs
            // "RECOVERY". A reply with the bare word returns true without calling
            // ParseRecoveryMessage.
            if (testStirng.Contains("RECOVERY: "))
                ParseRecoveryMessage(testStirng);

            return (testStirng.Contains("RECOVERY"));
        }

        public void RequestReboot()
        {
            string str = "Successful!\n\nChanges will take effect after rebooting.\nIs it OK to reboot device?";

            // Modal dialog owned by the IDE form. Only OK sends the reboot with argument -1;
            // Cancel leaves the device running with the changes pending.
            if (System.Windows.Forms.MessageBox.Show(IDEForm.Instance, str, "Hardware Manager Reboot", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                SendRebootMsg(-1);
        }

        public void SendProcessDoneMsg()
        {
            // need connected otherwise it will time out / lose the socket
            if (!IsConnected) return;
            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            // Reuses the reboot command with parameter "D" and sends it one way through the
            // indirect channel, so no reply is read.
            Command command = Command.SendRebootReq;
            command.NeedsResponse = false;
            command.Parameters = "D";
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            Communicator.SendIndirectMessage(sendMessage);
        }

        /// <summary>
        /// Firmware methods, unlike the requests above, open an indirect connection when
        /// disconnected instead of returning. Each chunk is sent verbatim and one way, with
        /// timeouts of 6000.
        /// </summary>
        public void SendFWChunk(string data)
        {
            // need connected otherwise it will time out / lose the socket
            if (!IsConnected) ConnectIndirect();

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SendFWChunkReq;
            command.SendTimeout = 6000;
            command.ReceiveTimeout = 6000;
            command.NeedsResponse = false;
            command.Parameters = data;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            Communicator.SendIndirectMessage(sendMessage);
        }
        /// <summary>
        /// Sends one firmware process step and returns the device's reply string as is, with no
        /// error check here. A response is required, with timeouts of 6000.
        /// </summary>
        public string SendFWProcess(string cmd, Norvivex.Creator.Nodes.Devices.IProgress progressBar, double startingValue, double increment)
        {
            // need connected otherwise it will time out / lose the socket
            if (!IsConnected) ConnectIndirect();

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SendFWProcessReq;
            command.SendTimeout = 6000;
            command.ReceiveTimeout = 6000;
            command.NeedsResponse = true;
            command.Parameters = cmd;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            // Progress settings go to Communicator before the send, so they are in place while
            // this request runs.
            Communicator.SetProgressProperties(progressBar, startingValue, increment);
            return Communicator.SendIndirectMessage(sendMessage);
        }

        /// <summary>
        /// Sends checksum data and returns the raw reply string. It uses shorter timeouts of 1000
        /// than the chunk and process requests.
        /// </summary>
        public string SendFWChecksum(string cmd)
        {
            // need connected otherwise it will time out / lose the socket
            if (!IsConnected) ConnectIndirect();

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.SendFWChecksum;
            command.SendTimeout = 1000;
            command.ReceiveTimeout = 1000;
            command.NeedsResponse = true;
            command.Parameters = cmd;
            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            return Communicator.SendIndirectMessage(sendMessage);
        }

        /// <summary>
        /// Does nothing in the base class; node types that have a front panel Ethernet setting can
        /// override it.
        /// </summary>
        public virtual void SendFrontPanelEthernetEnabled()
        {
        }

        #region End Point Settings

        /// <summary>
        /// Applies endpoint settings from info. Only a missing required reply throws; an error
        /// reply is not turned into an exception here, unlike ReceiveEndPointSettingInfo.
        /// </summary>
        public void SendEndPointSettingsInfo(string info)
        {
            if (!IsConnected) return;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.EndPointSetReq;
            command.Parameters = info;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {

                if (message == null)
                {
                    throw new Exception();
                }
            }
        }




        #endregion

        #region Misc Info Recieve
        /// <summary>
        /// Requests miscellaneous device info and parses it with ESPMiscInfo.Parse; returns null
        /// when disconnected.
        /// </summary>
        public ESPMiscInfo ReceiveMiscInfo()
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.MiscInfoReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = null;
            message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }
                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return ESPMiscInfo.Parse(message, this);
        }
        #endregion

        /// <summary>
        /// Runs during a network scan while the node is connected. It fetches hardware and creator
        /// info and, only when a firmware version came back, the compatibility info.
        /// </summary>
        protected override void InternalNetworkDeviceScan_PostConnect(out ESPHardwareInfo hardwareInfo, out ESPCreatorInfo creatorInfo)
        {
            hardwareInfo = ReceiveHardwareInfo();
            creatorInfo = ReceiveCreatorInfo();

            if (hardwareInfo != null && hardwareInfo.FirmVersion != null)
            {
                ESPCompatibilityInfo compatibilityInfo = ReceiveESPCompatibilityInfo();
                if (compatibilityInfo != null)
                {
                    // The preset version is shown with three decimals, so 1.5 becomes "v1.500".
                    // Both properties keep their old values when no compatibility info is
                    // returned.
                    EQPresetVersion = "v" + compatibilityInfo.EqPresetVersion.ToString("0.000");
                    NetworkType = compatibilityInfo.NetworkType;
                }
            }
        }

        protected override void InternalNetworkDeviceScan_PostDisconnect(ESPHardwareInfo hardwareInfo, ESPCreatorInfo creatorInfo)
        {
            // After disconnecting, FirmVersion takes the scanned value even if it is null; it is
            // left alone only when no hardware info was received.
            if (hardwareInfo != null)
            {
                FirmVersion = hardwareInfo.FirmVersion;
            }
        }
    }
    #endregion

    #region WRITTEN as NEW commands because they are new to new versions of LIB

    public partial class NetworkNode
    {
        /// <summary>
        /// Requests technical details and returns the array built by ESPTechnicInfo.Parse; returns
        /// null when disconnected.
        /// </summary>
        public ESPTechnicInfo[] ReceiveTechnicInfo()
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.TechnicInfoReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return ESPTechnicInfo.Parse(message, this);
        }

        /// <summary>
        /// Request audio IO information
        /// </summary>
        /// <returns>An ESPAudioIOInfo object.</returns>
        public ESPAudioIOInfo ReceiveESPAudioIOInfo()
        {
            // Defaults to the basic AudioIOInfoReq request.
            bool useEnhancedCommand = false;
            return ReceiveESPAudioIOInfo(useEnhancedCommand);
        }

        /// <summary>
        /// useEnhancedCommand switches to AudioIOFullInfoReq; both replies are parsed by
        /// ESPAudioIOInfo.Parse.
        /// </summary>
        public ESPAudioIOInfo ReceiveESPAudioIOInfo(bool useEnhancedCommand)
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            Command command = Command.AudioIOInfoReq;
            if (useEnhancedCommand)
                command = Command.AudioIOFullInfoReq;

            ActionMessage sendMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(sendMessage);

            if (sendMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return ESPAudioIOInfo.Parse(message, this);
        }



        public Norvivex.Creator.Net.ESPModulesInfo ReceiveESPModulesInfo()
        {
            // When disconnected, SendActionMessage returns null and that null is passed straight
            // to Parse.
            return Norvivex.Creator.Net.ESPModulesInfo.Parse(SendActionMessage(Norvivex.Creator.Net.Command.SPModulesInfoReq),this);
        }

        /// <summary>
        /// Returns the unparsed reply to the change PUI request, or null when disconnected.
        /// </summary>
        public ActionMessage ReciveChangePUIData()
        {
            return SendActionMessage(Command.CurrentChangePuiReq);
        }

        /// <summary>
        /// Returns the unparsed reply to the lock PUI request, or null when disconnected.
        /// </summary>
        public ActionMessage ReciveLockPUIData()
        {
            return SendActionMessage(Command.CurrentLockPuiReq);
        }

        /// <summary>
        /// General form of the request pattern used throughout: it addresses the command from this
        /// node, sends it and applies the usual reply checks. It returns the reply message itself,
        /// which can be null when disconnected or when the command needs no response.
        /// </summary>
        public ActionMessage SendActionMessage(Command command)
        {
            if (!IsConnected) return null;

            Address toAddress = new Address(TargetType.CREATOR, 0);
            Address fromAddress = new Address(GetMyTargetType(), this.HardwareID);

            ActionMessage actionMessage = new ActionMessage(toAddress, fromAddress, command);
            ActionMessage message = Communicator.SendMessage(actionMessage);

            if (actionMessage.Command.NeedsResponse)
            {
                if (message == null)
                {
                    throw new Exception();
                }

                if (message.Command.IsError)
                {
                    throw new Exception(message.Command.ErrorMessage);
                }
            }

            return message;
        }




        #endregion

    }
}
