/*
 * Carries device commands over one TCP link to a fixed host, on the port of the attached device.
 * SendMessage(ActionMessage) opens the link through Connect(int) when needed and reopens it once
 * when an endpoint reads as null or zero. It then stamps both endpoints into the message, writes
 * the serialized text and any extension bytes, and takes replies from the listener thread until
 * one matches the command. The string overload sends raw text over an already open link and polls
 * for an indirect reply. ObserveIto4Proxy judges link health from recent device traffic or from
 * the operating system's TCP table.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.LegoLib;
using System.Linq;
using System.Collections.Generic;

namespace Norvivex.Creator.Net.TCP
{
	public class TcpLocalCommunicator : DeviceCommunicator
	{
		/// <summary>
		/// Host name or address dialed by Connect(int); it is set only by the constructors.
		/// </summary>
		private string host;

		public TcpLocalCommunicator(string host)
		{         
			this.host = host;
		}

		public TcpLocalCommunicator(INetworkDevice dsp, string host) : base (dsp)
		{
			this.host = host;
		}

		/// <summary>
		/// Returns false without connecting; links of this class are opened by Connect(int), which
		/// takes a port.
		/// </summary>
		public override bool Connect()
		{
			return false;
		}

        public bool StoreAllResponses { get; set; }

        /// <summary>
        /// Returns true at once when already connected. Otherwise a fresh client from NetFactory
        /// gets one second to connect, and only then is the listener thread created and started and
        /// IsConnected set. On a timeout or a thrown error the client is closed and dropped,
        /// leaving CreatorNetClient null, and false is returned.
        /// </summary>
        public bool Connect(int port)
        {
            string localHost = host;

            if (IsConnected ) return true;

            CreatorNetClient = NetFactory.Instance.CreateNetClient(this, 0);

            try
            {
                ApplicationLog.Debug("Ito4 : Connect to : " + port);

                // Wait throws an AggregateException when the connect task faults, for example on a
                // refused connection. The catch below logs it and the failure path runs.
                if (CreatorNetClient.ConnectAsync( localHost, port).Wait(1000)  &&  CreatorNetClient.Connected)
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
        /// Does nothing here.
        /// </summary>
        public override void ConnectIndirect()
		{
        }


		/// <summary>
		/// IsConnected is cleared first, then the listener thread is ended and the stream and
		/// client are closed. Errors in each step are logged rather than thrown, so the object
		/// always ends with CreatorNetClient null. Calling it while not connected does nothing.
		/// </summary>
		public override void Disconnect()
		{
			if (IsConnected)
			{
				IsConnected = false;
                try
                {
                    if (ListenerThread != null)
                    {
                        ListenerThread.End();
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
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
                if (CreatorNetClient != null) CreatorNetClient.Close();
                CreatorNetClient = null;
			}
		}


        /// <summary>
        /// Nothing is sent; this method and SendIndirectMessage both answer with String.Empty.
        /// </summary>
        public override string SendDelimitedMessage(string payload, bool addLeft, bool addRight, bool needsResponse)
        {
            return String.Empty;
        }

        public override string SendIndirectMessage( ActionMessage sendMess )
		{
			return String.Empty;
		}

		public override ActionMessage SendMessage(ActionMessage sendMess)
		{
            string host = this.host;
            // The port is MyDevice.IPPort, or 0 when the message or its command is null.
            int port = GetPortNumber(sendMess);

			if (!IsConnected)
			{
				if (!Connect(port)) throw new Exception(sendMess.Command.Name + " : Send Message Error");
			}

            string localAddress = CreatorNetClient.LocalAddress;
            int localPort = CreatorNetClient.LocalPort;
            string remoteAddress = CreatorNetClient.RemoteAddress;
            int remotePort = CreatorNetClient.RemotePort;
            // A null address or a zero port is taken as a stale link. The link is dropped and
            // redialed once and the endpoints are read again; if they are still unusable, the
            // check below throws.
            if ( localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0)
			{
                Disconnect();
                if (!Connect(port)) throw new Exception(sendMess.Command.Name + " : Send Message Error");
                localAddress  = CreatorNetClient.LocalAddress;
                localPort  = CreatorNetClient.LocalPort;
                remoteAddress  = CreatorNetClient.RemoteAddress;
                remotePort  = CreatorNetClient.RemotePort;
            }
            if (!IsConnected  ||  localAddress == null || localPort == 0 ||  remoteAddress == null || remotePort == 0)
            {
                throw new Exception(sendMess.Command.Name + " : Send Message Error");
            }

            // The endpoints are written into the message before it is serialized, and the
            // command's own timeouts replace any earlier ones on the client.
            sendMess.Sender.IPAddress = localAddress;
            sendMess.Sender.Port = localPort;
            sendMess.Receiver.IPAddress = remoteAddress;
            sendMess.Receiver.Port = remotePort;
            CreatorNetClient.SendTimeout = sendMess.Command.SendTimeout;
            CreatorNetClient.ReceiveTimeout = sendMess.Command.ReceiveTimeout;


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

			string messageData = sendMess.Serialize();
            byte[] data = CreatorNetClient.Encode.GetBytes(messageData);
            ApplicationLog.Debug("SendData------>" + sendMess.Receiver.IPAddress + "(" + sendMess.Receiver.Port + ")" + ": " + messageData);
            try
            {
                stream.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                ex.Data.Add("Exception type re-thrown", "Exception");
                throw new Exception(ex.Message, ex);
            }


            // The extension bytes follow the text directly on the same stream, with no separator
            // between them.
            if (sendMess.Command.SendExtensionParameters)
            {
                // Add the extension
                try
                {
                    stream.Write(sendMess.Command.ExtensionParameters, 0, sendMess.Command.ExtensionParameters.Length);
                }
                catch (Exception ex)
                {
                    ex.Data.Add("Exception type re-thrown", "Exception");
                    throw new Exception(ex.Message, ex);
                }
            }

            // When the command's NeedsResponse is false, the method returns null right after the
            // write and leaves any replies for the caller to take.
            if (!sendMess.Command.NeedsResponse)
            {
                return null;
            }

            // This while loop exists just because of the ITO4 MULTIREPLY command for List Directory.
            ActionMessage responseMess;
            while (true)
            {
                try
                {
                    responseMess = this.ListenerThread.ReceiveResponseData(sendMess.Command.ReceiveTimeout );
                }
                catch (Exception ex)
                {
                    ex.Data.Add("Exception type re-thrown", "Exception");
                    // Reply errors are rethrown with the command name added to the message,
                    // keeping the original inner exception where there is one.
                    throw new Exception(ex.Message + ": " + sendMess.Command.Name, ex.InnerException ?? ex);
                }

                // Replies for another main command are dropped, and a null reply starts another
                // wait. The loop therefore ends only on a reply with the same Main or on an
                // exception from the receive call. For example, a reply for some other command
                // that arrives first is discarded and the wait restarts.
                if ((responseMess != null)  &&  (responseMess.Command.Main != sendMess.Command.Main))
                {
                    continue;
                }

                if ((responseMess != null)  &&   (responseMess.Command.Main == sendMess.Command.Main))
                {
                    break;
                }
            }

            return responseMess;
		}

		/// <summary>
		/// Sends raw text over the open link, encoded as UTF-8 when utf8Encode is set and with
		/// CreatorNetClient.Encode otherwise. It does not dial on its own, because Connect() in
		/// this class returns false. With no client it returns an empty string, and a stale link
		/// that needs redialing ends in the exception. With needsResponse false it returns null
		/// after the write.
		/// </summary>
		public string SendMessage(string asciiMessage, bool needsResponse = false, bool utf8Encode = false)
		{
			if (!IsConnected)
			{
				Connect();
			}

            if (this.CreatorNetClient == null)
            {
                ApplicationLog.Debug("CreatorNetClient is null");
                return string.Empty;
            }

            string localAddress = this.CreatorNetClient.LocalAddress;
            int localPort = this.CreatorNetClient.LocalPort;
            string remoteAddress = this.CreatorNetClient.RemoteAddress;
            int remotePort = this.CreatorNetClient.RemotePort;
            
            if (localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0)
            {
                this.Disconnect();
                if (!this.Connect()) throw new Exception("Send Message Error");
                localAddress = this.CreatorNetClient.LocalAddress;
                localPort = this.CreatorNetClient.LocalPort;
                remoteAddress = this.CreatorNetClient.RemoteAddress;
                remotePort = this.CreatorNetClient.RemotePort;
            }
            if (!IsConnected || localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0)
            {
                throw new Exception("Send Message Error");
            }

            this.CreatorNetClient.SendTimeout = 3000;
            this.CreatorNetClient.ReceiveTimeout = 0;       // read without timing out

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

            string responseMessage = "";

            byte[] data = null;
            if (utf8Encode)
            {
                data = Encoding.UTF8.GetBytes(asciiMessage);
            }
            else
            {
                data = CreatorNetClient.Encode.GetBytes(asciiMessage);
            }

            try
            {
                stream.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                ex.Data.Add("Exception type re-thrown", "Exception");
                throw new Exception(ex.Message, ex);
            }

            if (!needsResponse)
            {
                return null;
            }

            // This for loop tries to grab a response.  A response may not be available in the first call.  If you get a response on an early attempt, then set up to receive
            // responses in subsequent attempts, but do no more waiting in the loop.  This setup is necessary for commands like List Directory on ITO4, where there are multiple
            // responses coming back, and we only want to wait until we've received the entire response to a command like List Directory.
            int waitIterations = 4;

            // At most four receive calls are made, each given 500, and an exception also uses up
            // an attempt because the increment sits in finally. The first non-empty reply ends the
            // loop. If none comes, the result is the empty string.
            for (int waitIterationNumber = 1; waitIterationNumber <= waitIterations; )
            {
                try
                {
                    responseMessage = this.ListenerThread.ReceiveIndirectResponseData(500);

                    if (!(responseMessage == ""))
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    ex.Data.Add("Exception type re-thrown", "Exception");
                    continue;
                }
                finally
                {
                    waitIterationNumber++;
                }
            }

            // MultiReply is cleared after every response wait, whether or not a reply came.
            this.ListenerThread.MultiReply = false;
            return responseMessage;
        }


        private int GetPortNumber(ActionMessage sendMess)
        {
            int port = 0;

            if (sendMess != null)
            {
                if (sendMess.Command != null)
                {
                    port = this.MyDevice.IPPort;
                }
            }

            return port;
        }


        /// <summary>
        /// Returns true at once when meter or parameter traffic from the device is stamped at or
        /// after pingStartTicks; for example, pingStartTicks 1000 with a meter stamp of 1200
        /// passes. Otherwise it finds the operating system's active TCP connection with the same
        /// local and remote endpoints as this client. It returns true only when that connection is
        /// Established, and false when there is no match.
        /// </summary>
        public bool ObserveIto4Proxy(NetworkNode device, long pingStartTicks)
        {
            // If we've received any communications back from the ice 4 proxy since the time at which
            // we initiated this ping, then we definitely have a successful ping.

            var mostRecentMeterCommunication = device.MostRecentMeterCommunication;
            if (mostRecentMeterCommunication >= pingStartTicks)
            {
                return true;
            }

            var mostRecentParameterCommunication = device.MostRecentParameterCommunication;
            if (mostRecentParameterCommunication >= pingStartTicks)
            {
                return true;
            }

            // If no communications received back from the proxy since the time we started the
            // ping, then use netstat capabilities to determine whether the TCP connection is
            // still up and running.

            TcpClient client = this.CreatorNetClient;

            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpConnections = ipGlobalProperties.GetActiveTcpConnections()
                .Where(x => x.LocalEndPoint.Equals(client.Client.LocalEndPoint) &&
                            x.RemoteEndPoint.Equals(client.Client.RemoteEndPoint)).ToArray();

            if (tcpConnections != null && tcpConnections.Length > 0)
            {
                // At least one of the connections is up and running!

                TcpState stateOfConnection = tcpConnections.First().State;
                if (stateOfConnection == System.Net.NetworkInformation.TcpState.Established)
                {
                    return true;
                }
                else
                {
                    // The connection is in some state other than "up"...
                    return false;
                }
            }

            return false;
        }

    }
}
