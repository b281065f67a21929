/*
 * Keeps a TCP link to a device's telemetry service on a fixed port and exchanges JSON text with
 * it. Connect turns on TCP keep-alive, dials the device address and starts a
 * TcpTelemetryCommunicatorListenerThread that reads everything the device sends. SendMessage
 * raises IsSending for the length of a request, which makes the listener queue incoming text as
 * the reply instead of passing it on as telemetry. Outside a request, each incoming block is
 * treated as telemetry. Disconnect tears the link down and refreshes the telemetry view of an ESP
 * device.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using System.Linq;
using System.Collections.Generic;

namespace Norvivex.Creator.Net.TCP
{
    public class TcpTelemetryCommunicator
    {
        public const int TELEMETRY_IP_PORT = 10066;
        /// <summary>
        /// The three requests are sent as they stand with SendMessage; they differ only in the
        /// telemetry value.
        /// </summary>
        public const string REQ_QUERY = "{\"protocol\": 1,\"telemetry\":\"query\"}";
        public const string REQ_ENABLE = "{\"protocol\": 1,\"telemetry\":\"enable\"}";
        public const string REQ_DISABLE = "{\"protocol\": 1,\"telemetry\":\"disable\"}";

        public CreatorNetClient CreatorNetClient { get; protected set; }
        protected TcpTelemetryCommunicatorListenerThread ListenerThread;
        public bool IsConnected { get; protected set; }
        public INetworkDevice MyDevice { get; protected set; }
        public bool IsSending { get; protected set; }

        public TcpTelemetryCommunicator(INetworkDevice dsp)
        {
            IsConnected = false;
            MyDevice = dsp;
        }

        public bool Connect()
        {
            if (IsConnected)
            {
                return IsConnected;
            }

            CreatorNetClient = NetFactory.Instance.CreateNetClient(this);
            if (CreatorNetClient == null)
            {
                return false;
            }

            try
            {
                CreatorNetClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                // The 12 bytes are three 32-bit integers in the layout the KeepAliveValues control
                // expects: on (1), 1000 ms of idle time before the first probe, and 500 ms between
                // probes. Probing therefore starts after one idle second instead of the system
                // default.
                byte[] inOptionValues = new byte[12];

                BitConverter.GetBytes(1).CopyTo(inOptionValues, 0);
                BitConverter.GetBytes(1000).CopyTo(inOptionValues, 4);
                BitConverter.GetBytes(500).CopyTo(inOptionValues, 8);

                CreatorNetClient.Client.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);

                // MyDevice.IPAddress must be a literal address, since it is parsed rather than
                // resolved. A parse error, or a connect that does not finish within one second,
                // leads to the failure path below, which closes and drops the client.
                if (CreatorNetClient.ConnectAsync(IPAddress.Parse(MyDevice.IPAddress), TELEMETRY_IP_PORT).Wait(1000) && CreatorNetClient.Connected)
                {
                    ListenerThread = NetFactory.Instance.CreateListenerThread(this);
                    ListenerThread.Start();
                    IsConnected = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }

            CreatorNetClient.Close();
            CreatorNetClient = null;

            return IsConnected;

        }

        /// <summary>
        /// Clears IsConnected before ending the listener and closing the stream and client, logging
        /// errors along the way, and then tells an ESP device to update its telemetry display. Does
        /// nothing when not connected.
        /// </summary>
        public void Disconnect()
        {
            if (IsConnected)
            {
                IsConnected = false;
                if (ListenerThread != null)
                {
                    try
                    {
                        ListenerThread.End();
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                }
                ListenerThread = null;
                try
                {
                    CreatorNetClient.GetStream().Close();
                }
                catch (InvalidOperationException e)
                {
                    e.Data.Add("Exception Filter", "InvalidOperationException");
                    ApplicationLog.Error(e);
                    ApplicationLog.Debug("not connected");
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }

                if (CreatorNetClient != null)  CreatorNetClient.Close();
                CreatorNetClient = null;

                if (MyDevice is ESP)
                {
                    (MyDevice as ESP).UpdateTelemetryGUIState();
                }
            }
        }

        /// <summary>
        /// Opens the link when needed and redials once when an endpoint reads as null or zero. A
        /// failed connect throws, but write and reply errors are logged and turn into a null
        /// result.
        /// </summary>
        public string SendMessage(string asciiMessage, bool needsResponse = false)
        {
            if (!IsConnected)
            {
                if (!Connect()) throw new Exception("Send Message Error");
            }

            string localAddress = CreatorNetClient.LocalAddress;
            int localPort = CreatorNetClient.LocalPort;
            string remoteAddress = CreatorNetClient.RemoteAddress;
            int remotePort = CreatorNetClient.RemotePort;

            if (localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0)
            {
                Disconnect();
                if (!Connect()) throw new Exception("Send Message Error");
                localAddress = CreatorNetClient.LocalAddress;
                localPort = CreatorNetClient.LocalPort;
                remoteAddress = CreatorNetClient.RemoteAddress;
                remotePort = CreatorNetClient.RemotePort;
            }
            if (!IsConnected || localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0)
            {
                throw new Exception("Send Message Error");
            }

            CreatorNetClient.SendTimeout = 3000;
            CreatorNetClient.ReceiveTimeout = 0;

            NetworkStream stream;
            try
            {
                stream = CreatorNetClient.GetStream();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return null;
            }

            byte[] data = CreatorNetClient.Encode.GetBytes(asciiMessage);
            try
            {
                // IsSending must be true before the bytes go out, so that a reply arriving at once
                // is already routed to the response queue.
                IsSending = true;
                stream.Write(data, 0, data.Length);
            }
            catch (Exception)
            {
                IsSending = false;
                ApplicationLog.Debug($"An error occurred in the send message to telemetry App.");
                return null;
            }

            if (!needsResponse)
            {
                IsSending = false;
                return null;
            }

            string responseMessage;
            // Each receive call waits 500 times ten milliseconds, five seconds in all, and a
            // timeout throws, which ends the wait with null. Empty replies are skipped and the
            // wait goes on. IsSending is cleared on each exit.
            while (true)
            {
                try
                {
                    responseMessage = ListenerThread.ReceiveResponseData(500);
                    if (responseMessage != "")
                    {
                        IsSending = false;
                        return responseMessage;
                    }
                }
                catch (Exception)
                {
                    ApplicationLog.Debug($"An error occurred in the response from telemetry App.");
                    IsSending = false;
                    return null;
                }
            }
        }

        /// <summary>
        /// True only when the operating system lists a TCP connection with this client's local and
        /// remote endpoints in the Established state. No client, no match or any error gives false.
        /// </summary>
        public bool ObserveConnect()
        {
            try
            {
                TcpClient client = CreatorNetClient;
                if (client == null)
                {
                    return false;
                }
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                TcpConnectionInformation[] tcpConnections = ipGlobalProperties.GetActiveTcpConnections()
                    .Where(x => x.LocalEndPoint.Equals(client.Client.LocalEndPoint) && x.RemoteEndPoint.Equals(client.Client.RemoteEndPoint)).ToArray();
                if (tcpConnections != null && tcpConnections.Length > 0)
                {
                    // At least one of the connections is up and running!
                    TcpState stateOfConnection = tcpConnections.First().State;
                    return stateOfConnection == TcpState.Established;
                }
                return false;
            }
            catch (Exception)
            {
                ApplicationLog.Debug($"An error occurred in the connection with telemetry App.");
                return false;
            }
        }
    }
}
