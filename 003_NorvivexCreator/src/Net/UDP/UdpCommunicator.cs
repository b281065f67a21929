/*
 * Sends ASCII commands or raw bytes to a device address over UDP and collects the reply datagrams
 * into one string. The instance overloads open a fresh CreatorUdpClient per call, optionally bound
 * to the local interface address from Scanner. They apply the timeouts, delegate to the static
 * overload and always close the socket, while the Busy flag turns away any call made while one is
 * in progress. The static overload can also be used with a caller's own client. Reading stops on a
 * termination string, on reaching an expected byte count, or when a receive times out.
 */
namespace Norvivex.Creator.Net.UDP
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using LegoLib;

    /// <summary>
    /// Handles the UDP connection/Client for the Net interface
    /// </summary>
    public class UdpCommunicator
    {
        #region Constants

        /// <summary>
        /// Default port for DSP interface
        /// </summary>
        public const int GroupPort = 49494;

        /// <summary>
        /// Time for seeking
        /// </summary>
        public const int Timeout = 100;

        #endregion // Constants

        #region Singleton Pattern

        private static UdpCommunicator instance;

        public UdpCommunicator()
        {
            this.Busy = false;
        }

        /// <summary>
        /// Handles singleton pattern.
        /// </summary>
        public static UdpCommunicator Instance
        {
            get
            {
                // For singleton
                if (instance == null)
                {
                    instance = new UdpCommunicator();
                }

                return instance;
            }
        }

        /// <summary>
        /// Set for the whole of an instance send, so a second call made meanwhile returns at once
        /// (null or 0) instead of opening another socket.
        /// </summary>
        public bool Busy { get; private set; }

        public void Dump()
        {
        }

        /// <summary>
        /// Encodes with ASCII and marks the data as text, so the reply comes back decoded rather
        /// than as hex.
        /// </summary>
        public string SendMessage(string projNetAddress, string message, int expectedReplyLength = -1, string terminationString = "", int receiveTimeoutOverride = Timeout, int port = GroupPort)
        {
            var sendData = CreatorUdpClient.Encode.GetBytes(message);
            return this.SendMessage(projNetAddress, sendData, true, expectedReplyLength, terminationString, false, receiveTimeoutOverride, port);
        }

        public string SendMessage(string projNetAddress, byte[] sendData, bool isText, int expectedReplyLength = -1,
            string terminationString = "", bool returnHexStringForRawData = false, int receiveTimeoutOverride = Timeout, int port = GroupPort)
        {

            // Returning null lets callers tell a refused call apart from one that ran but got
            // nothing, which returns an empty string.
            if (this.Busy)
            {
                return null;
            }

            CreatorUdpClient udp = null;
            var recievedMessage = string.Empty;

            try
            {
                this.Busy = true;
                // A non-empty address binds the socket to that local interface with port 0,
                // letting the system pick a free port. An empty one leaves the interface choice to
                // the system.
                if (Scanner.Instance.NetworkIpAddress.Equals(string.Empty))
                {
                    udp = new CreatorUdpClient();
                }
                else
                {
                    udp = new CreatorUdpClient(new IPEndPoint(IPAddress.Parse(Scanner.Instance.NetworkIpAddress), 0));
                }

                // The send timeout is always the 100 ms constant; only the receive timeout follows
                // the caller's override.
                udp.SendTimeout = Timeout;
                udp.ReceiveTimeout = receiveTimeoutOverride;

                recievedMessage = SendMessage(udp, projNetAddress, sendData, isText, expectedReplyLength, terminationString, returnHexStringForRawData, receiveTimeoutOverride, port);
            }
            finally
            {
                // Runs even if socket creation or address parsing throws, so the socket is closed
                // and Busy is cleared for the next call.
                if (udp != null)
                {
                    udp.Close();
                }

                this.Busy = false;
            }

            return recievedMessage;
        }

        /// <summary>
        /// Sends one datagram to the address on the given port, then reads datagrams until a stop
        /// condition. The collected bytes are returned as ASCII text or, for raw data with
        /// returnHexStringForRawData set, as dash-separated hex such as "01-2A-FF".
        /// </summary>
        public static string SendMessage(System.Net.Sockets.UdpClient udp, string projNetAddress, byte[] sendData, bool isText, int expectedReplyLength = -1,
            string terminationString = "", bool returnHexStringForRawData = false, int receiveTimeoutOverride = Timeout, int port = GroupPort, int localPort = 0)
        {
            var recievedMessage = string.Empty;

            try
            {
                // An unparsable address throws here and is caught and logged below, so the result
                // is an empty string.
                var destinationAddress = System.Net.IPAddress.Parse(projNetAddress);
                udp.Client.SendTo(sendData, new System.Net.IPEndPoint(destinationAddress, port));

                using (var ms = new MemoryStream())
                {
                    try
                    {
                        // Get ONE-OK and ONE-ERROR
                        do
                        {
                            System.Net.IPEndPoint tempPoint = null;
                            // Receive blocks up to the receive timeout and accepts a datagram from
                            // any sender; each datagram is appended in arrival order.
                            var recData = udp.Receive(ref tempPoint);
                            ms.Write(recData, 0, recData.Length);

                            var msgPart = isText ? CreatorUdpClient.Encode.GetString(recData) : BitConverter.ToString(recData);
                            // Text replies stop at the first datagram ending with the termination
                            // string. With no termination string and no expected length,
                            // EndsWith("") is true, so the first datagram ends the read. With no
                            // termination string but expectedReplyLength 20, this never stops
                            // early and the loop runs until 20 bytes arrive. Raw data never stops
                            // here, so with no expected length it reads until a timeout.
                            bool ed = isText && (!string.IsNullOrEmpty(terminationString) || expectedReplyLength <= 0) && msgPart.EndsWith(terminationString);
                            if (ed)
                            {
                                break;
                            }
                        }
                        while (expectedReplyLength <= 0 || ms.Length < expectedReplyLength);
                    }
                    finally
                    {
                        // This finally runs before a receive-timeout SocketException reaches the
                        // outer catch, so whatever arrived before the timeout is still returned.
                        // Raw data without the hex flag is decoded as ASCII like text.
                        if (!isText & returnHexStringForRawData)
                        {
                            recievedMessage = BitConverter.ToString(ms.ToArray());
                        }
                        else
                        {
                            recievedMessage = CreatorUdpClient.Encode.GetString(ms.ToArray());
                        }
                    }
                }
            }
            catch (SocketException)
            {
                // SEND TIMEOUT: if the use has the wrong network interface active, otherwise the address should fail immedately on the blocking send
            }
            catch (Exception ex)
            {
                // Other failures are logged, and the reply collected so far, possibly empty, is
                // returned.
                ApplicationLog.Error(ex);
            }

            return recievedMessage;
        }

        /// <summary>
        /// Fires one ASCII datagram at the given port without waiting for a reply. It returns the
        /// local port the datagram was sent from, or 0 when busy or when the send failed.
        /// </summary>
        public int SendMessageNoReply(string projNetAddress, string message, int portIndex)
        {
            var ret = 0;

            if (this.Busy)
            {
                return ret;
            }

            try
            {
                this.Busy = true;
                CreatorUdpClient udp;
                if (Scanner.Instance.NetworkIpAddress.Equals(string.Empty))
                {
                    udp = new CreatorUdpClient();
                }
                else
                {
                    udp = new CreatorUdpClient(new IPEndPoint(IPAddress.Parse(Scanner.Instance.NetworkIpAddress), 0));
                }

                udp.SendTimeout = Timeout;

                try
                {
                    var sendData = CreatorUdpClient.Encode.GetBytes(message);
                    var destinationAddress = IPAddress.Parse(projNetAddress);
                    ApplicationLog.Debug("SendUDPNoReplyData------>" + destinationAddress + "(" + projNetAddress + "): " + message);

                    udp.SendTo(sendData, new IPEndPoint(destinationAddress, portIndex));
                    // Read after the send because an unbound socket is given its local port by the
                    // system on first use.
                    ret = udp.LocalPort;
                }
                catch (SocketException)
                {
                    // SEND TIMEOUT: if the use has the wrong network interface active, otherwise the address should fail immedately on the blocking send
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
                finally
                {
                    udp.Close();
                }
            }
            finally
            {
                this.Busy = false;
            }

            return ret;
        }

        #endregion // Singleton Patern
    }
}
