// Stand-in for the Tftp.Net library's TftpClient: starts uploads (write requests, RFC 1350) to
// the one server address and port it is given.
using System.Net;
using System.Net.Sockets;

namespace Tftp.Net
{
    public class TftpClient
    {
        private readonly IPEndPoint server;

        public TftpClient(IPAddress address, int port = 69)
        {
            this.server = new IPEndPoint(address, port);
        }

        /// <summary>
        /// A transfer that, once started, asks the server to write a file of this name and sends
        /// it the stream's bytes. Mode octet unless TransferMode is set.
        /// </summary>
        public ITftpTransfer Upload(string filename)
        {
            UdpClient socket = new UdpClient(0, this.server.AddressFamily);
            return new TftpTransfer(filename, TftpTransferMode.octet, socket, this.server, true, true);
        }
    }
}
