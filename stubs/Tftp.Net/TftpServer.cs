// Stand-in for the Tftp.Net library's TftpServer: listens for RFC 1350 read and write requests on
// one local address and hands each to the OnReadRequest / OnWriteRequest handlers as a transfer
// with its own port, which the handler starts with a stream or cancels with an error.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tftp.Net
{
    public class TftpServer : IDisposable
    {
        private readonly IPEndPoint localEndPoint;
        private UdpClient listener;
        private volatile bool disposed;

        public event Action<ITftpTransfer, EndPoint> OnReadRequest;
        public event Action<ITftpTransfer, EndPoint> OnWriteRequest;

        public TftpServer(IPAddress localAddress, int port = 69)
        {
            this.localEndPoint = new IPEndPoint(localAddress, port);
        }

        /// <summary>Binds the port (a SocketException when it is taken) and listens on a background thread.</summary>
        public void Start()
        {
            this.listener = new UdpClient(this.localEndPoint);
            Thread thread = new Thread(this.Listen);
            thread.IsBackground = true;
            thread.Name = "TFTP server";
            thread.Start();
        }

        public void Dispose()
        {
            this.disposed = true;
            if (this.listener != null)
            {
                this.listener.Close();
            }
        }

        private void Listen()
        {
            while (!this.disposed)
            {
                IPEndPoint client = new IPEndPoint(this.localEndPoint.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                byte[] packet;
                try
                {
                    packet = this.listener.Receive(ref client);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    if (this.disposed)
                    {
                        return;
                    }
                    continue;
                }

                ushort opcode = packet.Length >= 2 ? TftpTransfer.Opcode(packet) : (ushort)0;
                if (opcode != TftpTransfer.OpReadRequest && opcode != TftpTransfer.OpWriteRequest)
                {
                    // Only requests belong on this port; DATA, ACK and ERROR go to the transfers' own ports.
                    continue;
                }
                this.HandleRequest(opcode, packet, client);
            }
        }

        private void HandleRequest(ushort opcode, byte[] packet, IPEndPoint client)
        {
            // Request: opcode, file name, 0, mode, 0.
            string[] fields = Encoding.UTF8.GetString(packet, 2, packet.Length - 2).Split('\0');
            string modeName = fields.Length > 1 ? fields[1].ToLowerInvariant() : string.Empty;
            if (fields[0].Length == 0 || (modeName != "octet" && modeName != "netascii"))
            {
                this.Refuse(client, new TftpErrorPacket(4, "Illegal TFTP operation"));
                return;
            }
            TftpTransferMode mode = modeName == "octet" ? TftpTransferMode.octet : TftpTransferMode.netascii;

            bool read = opcode == TftpTransfer.OpReadRequest;
            UdpClient socket = new UdpClient(new IPEndPoint(this.localEndPoint.Address, 0));
            TftpTransfer transfer = new TftpTransfer(fields[0], mode, socket, client, false, read);
            try
            {
                (read ? this.OnReadRequest : this.OnWriteRequest)?.Invoke(transfer, client);
            }
            catch (Exception ex)
            {
                transfer.Cancel(new TftpErrorPacket(0, ex.Message));
            }
        }

        private void Refuse(IPEndPoint client, TftpErrorPacket error)
        {
            byte[] reply = TftpTransfer.ErrorPacket(error);
            this.listener.Send(reply, reply.Length, client);
        }
    }
}
