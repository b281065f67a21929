/*
 * Wraps the framework UdpClient with read-only views of the bound and connected endpoints. It
 * exposes the socket send and receive timeouts as plain integer properties and adds a direct send
 * to any endpoint. UdpCommunicator creates one per exchange, sets its timeouts, and uses the
 * shared ASCII encoding to turn text into datagrams and back.
 */
namespace Norvivex.Creator.Net.UDP
{
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// Custom UDP client that adds SocketExtensions that are used
    /// </summary>
    public class CreatorUdpClient : UdpClient
    {
        public CreatorUdpClient() : base()
        {
        }

        public CreatorUdpClient(int localPort) : base(localPort)
        {
        }

        public CreatorUdpClient(IPEndPoint localEP) : base(localEP)
        {
        }

        public CreatorUdpClient(string hostName, int port) : base(hostName, port)
        {
        }

        /// <summary>
        /// ASCII is used both to encode outgoing commands and to decode replies, so characters
        /// outside seven-bit ASCII are replaced rather than carried through.
        /// </summary>
        public static Encoding Encode
        {
            get { return Encoding.ASCII; }
        }

        public string LocalAddress
        {
            get
            {
                var tmpIp = this.Client.LocalEndPoint as IPEndPoint;

                // Yields null while the socket has no local endpoint, for example before it is
                // bound. Parsing the address back gives its plain text form.
                return tmpIp == null ? null : IPAddress.Parse(tmpIp.Address.ToString()).ToString();
            }
        }

        public int LocalPort
        {
            get
            {
                var tmpIp = this.Client.LocalEndPoint as IPEndPoint;

                return tmpIp == null ? 0 : tmpIp.Port;
            }
        }

        public int ReceiveTimeout
        {
            // Timeouts are in milliseconds. A blocking Receive that exceeds this raises a
            // SocketException, which UdpCommunicator relies on to end its read loop.
            get { return (int)this.Client.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout); }

            set { this.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, value); }
        }

        #region Properties

        public string RemoteAddress
        {
            get
            {
                var tmpIp = this.Client.RemoteEndPoint as IPEndPoint;

                return tmpIp == null ? null : IPAddress.Parse(tmpIp.Address.ToString()).ToString();
            }
        }

        public int RemotePort
        {
            get
            {
                var tmpIp = this.Client.RemoteEndPoint as IPEndPoint;

                return tmpIp == null ? 0 : tmpIp.Port;
            }
        }

        public int SendTimeout
        {
            get { return (int)this.Client.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout); }

            set { this.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, value); }
        }

        public int SendTo(byte[] buffer, EndPoint remoteEP)
        {
            return this.Client.SendTo(buffer, remoteEP);
        }

        #endregion // Properties
    }
}
