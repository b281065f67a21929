// Stand-in for the Tftp.Net library: the RFC 1350 engine behind ITftpTransfer. Each transfer has
// its own UDP port (its transfer ID) and talks only to one peer: the address the caller gave, or
// the client that sent the request. DATA blocks are acknowledged one by one (lock step); a block
// shorter than the block size ends the transfer. Data goes over unchanged in both modes (no
// netascii line-end translation).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tftp.Net
{
    internal class TftpTransfer : ITftpTransfer
    {
        internal const ushort OpReadRequest = 1;
        internal const ushort OpWriteRequest = 2;
        internal const ushort OpData = 3;
        internal const ushort OpAck = 4;
        internal const ushort OpError = 5;

        private const int DefaultBlockSize = 512;

        /// <summary>Milliseconds to wait for the peer's answer before sending again.</summary>
        private const int ReplyTimeout = 5000;

        private readonly UdpClient socket;
        private readonly bool isClient;
        private readonly bool sending;
        private IPEndPoint peer;
        private bool peerKnown;
        private Stream stream;
        private int ended;

        public event TftpProgressHandler OnProgress;
        public event TftpEventHandler OnFinished;
        public event TftpErrorHandler OnError;

        /// <param name="peer">For a client, the server's request port; for a server, the client that asked.</param>
        /// <param name="sending">True when this side sends the DATA blocks.</param>
        internal TftpTransfer(string filename, TftpTransferMode mode, UdpClient socket, IPEndPoint peer, bool isClient, bool sending)
        {
            this.Filename = filename;
            this.TransferMode = mode;
            this.socket = socket;
            this.peer = peer;
            this.isClient = isClient;
            this.sending = sending;
            // A server already knows the client's port; a client learns the server's from its first answer.
            this.peerKnown = !isClient;
        }

        public string Filename { get; }

        public object UserContext { get; set; }

        public TftpTransferMode TransferMode { get; set; }

        public int BlockSize { get; set; } = DefaultBlockSize;

        public bool ForceProposedOptions { get; set; }

        public int RetryCount { get; set; } = 5;

        private int UsedBlockSize => this.ForceProposedOptions ? this.BlockSize : DefaultBlockSize;

        public void Start(Stream data)
        {
            this.stream = data;
            Thread thread = new Thread(this.Run);
            thread.IsBackground = true;
            thread.Name = "TFTP " + this.Filename;
            thread.Start();
        }

        public void Cancel(TftpErrorPacket reason)
        {
            if (Interlocked.Exchange(ref this.ended, 1) != 0)
            {
                return;
            }
            try
            {
                this.Send(ErrorPacket(reason));
            }
            catch (Exception)
            {
                // The peer is told when possible; the transfer stops either way.
            }
            this.Close();
            this.OnError?.Invoke(this, reason);
        }

        /// <summary>Stops the transfer and closes its socket and stream; no event is raised.</summary>
        public void Dispose()
        {
            if (Interlocked.Exchange(ref this.ended, 1) == 0)
            {
                this.Close();
            }
        }

        private void Run()
        {
            try
            {
                if (this.sending)
                {
                    this.SendData();
                }
                else
                {
                    this.ReceiveData();
                }
                if (Interlocked.Exchange(ref this.ended, 1) == 0)
                {
                    this.Close();
                    this.OnFinished?.Invoke(this);
                }
            }
            catch (Exception ex)
            {
                // After Cancel the socket is closed under this thread; that is no new error.
                if (Interlocked.Exchange(ref this.ended, 1) == 0)
                {
                    this.Close();
                    TftpTransferError error = ex is PeerErrorException peerError ? peerError.Packet
                        : ex is NoReplyException ? new TftpTransferError(ex.Message)
                        : new TftpTransferError(ex);
                    this.OnError?.Invoke(this, error);
                }
            }
        }

        /// <summary>Client upload (after WRQ and ACK 0) or server answer to RRQ: blocks 1, 2, ... each acknowledged.</summary>
        private void SendData()
        {
            int blockSize = this.UsedBlockSize;
            long total = this.stream.CanSeek ? this.stream.Length : -1;
            long sent = 0;
            ushort block = 0;
            if (this.isClient)
            {
                this.SendAndWaitForAck(this.RequestPacket(OpWriteRequest), block);
            }

            byte[] buffer = new byte[blockSize];
            while (true)
            {
                int count = ReadBlock(this.stream, buffer);
                block++;
                byte[] packet = new byte[4 + count];
                WriteUInt16(packet, 0, OpData);
                WriteUInt16(packet, 2, block);
                Buffer.BlockCopy(buffer, 0, packet, 4, count);
                this.SendAndWaitForAck(packet, block);
                sent += count;
                this.OnProgress?.Invoke(this, new TftpTransferProgress((int)sent, (int)total));
                if (count < blockSize)
                {
                    return;
                }
            }
        }

        /// <summary>Server answer to WRQ: ACK 0, then each DATA block is written and acknowledged.</summary>
        private void ReceiveData()
        {
            int blockSize = this.UsedBlockSize;
            long received = 0;
            ushort expected = 1;
            byte[] ack = AckPacket(0);
            while (true)
            {
                byte[] data = this.SendAndWaitForData(ack, expected);
                int count = data.Length - 4;
                this.stream.Write(data, 4, count);
                received += count;
                ack = AckPacket(expected);
                this.OnProgress?.Invoke(this, new TftpTransferProgress((int)received, -1));
                if (count < blockSize)
                {
                    this.stream.Flush();
                    this.Send(ack);
                    return;
                }
                expected++;
            }
        }

        private void SendAndWaitForAck(byte[] packet, ushort block)
        {
            for (int attempt = 0; attempt <= this.RetryCount; attempt++)
            {
                this.Send(packet);
                byte[] reply;
                while ((reply = this.ReceiveFromPeer()) != null)
                {
                    // An ACK of an earlier block is a late duplicate: wait on, do not send again.
                    if (Opcode(reply) == OpAck && ReadUInt16(reply, 2) == block)
                    {
                        return;
                    }
                }
            }
            throw new NoReplyException(this.peer, this.RetryCount);
        }

        private byte[] SendAndWaitForData(byte[] ack, ushort block)
        {
            for (int attempt = 0; attempt <= this.RetryCount; attempt++)
            {
                this.Send(ack);
                byte[] reply;
                while ((reply = this.ReceiveFromPeer()) != null)
                {
                    if (Opcode(reply) == OpData)
                    {
                        ushort number = ReadUInt16(reply, 2);
                        if (number == block)
                        {
                            return reply;
                        }
                        if (number == (ushort)(block - 1))
                        {
                            // Our ACK was lost: the sender repeats the block it already gave.
                            this.Send(ack);
                        }
                    }
                }
            }
            throw new NoReplyException(this.peer, this.RetryCount);
        }

        /// <summary>
        /// The next packet from the peer, or null when none came within ReplyTimeout. Packets from
        /// other addresses or ports are dropped; an ERROR packet ends the transfer.
        /// </summary>
        private byte[] ReceiveFromPeer()
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(ReplyTimeout);
            while (true)
            {
                int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                if (left <= 0 || !this.socket.Client.Poll(left * 1000, SelectMode.SelectRead))
                {
                    return null;
                }
                IPEndPoint from = new IPEndPoint(this.peer.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                byte[] packet;
                try
                {
                    packet = this.socket.Receive(ref from);
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    // An ICMP "port unreachable" for an earlier packet: treat as no answer yet.
                    continue;
                }
                if (packet.Length < 4 || !from.Address.Equals(this.peer.Address))
                {
                    continue;
                }
                if (this.peerKnown && from.Port != this.peer.Port)
                {
                    continue;
                }
                if (!this.peerKnown)
                {
                    // The server answers from a new port, which is its transfer ID from now on.
                    this.peer = from;
                    this.peerKnown = true;
                }
                if (Opcode(packet) == OpError)
                {
                    string message = packet.Length > 4 ? Encoding.UTF8.GetString(packet, 4, packet.Length - 4).TrimEnd('\0') : string.Empty;
                    throw new PeerErrorException(new TftpErrorPacket(ReadUInt16(packet, 2), message));
                }
                return packet;
            }
        }

        private void Send(byte[] packet)
        {
            this.socket.Send(packet, packet.Length, this.peer);
        }

        private void Close()
        {
            this.socket.Close();
            if (this.stream != null)
            {
                this.stream.Dispose();
            }
        }

        private byte[] RequestPacket(ushort opcode)
        {
            byte[] name = Encoding.UTF8.GetBytes(this.Filename);
            byte[] mode = Encoding.ASCII.GetBytes(this.TransferMode.ToString());
            byte[] packet = new byte[2 + name.Length + 1 + mode.Length + 1];
            WriteUInt16(packet, 0, opcode);
            Buffer.BlockCopy(name, 0, packet, 2, name.Length);
            Buffer.BlockCopy(mode, 0, packet, 3 + name.Length, mode.Length);
            return packet;
        }

        private static byte[] AckPacket(ushort block)
        {
            byte[] packet = new byte[4];
            WriteUInt16(packet, 0, OpAck);
            WriteUInt16(packet, 2, block);
            return packet;
        }

        internal static byte[] ErrorPacket(TftpErrorPacket error)
        {
            byte[] message = Encoding.UTF8.GetBytes(error.ErrorMessage ?? string.Empty);
            byte[] packet = new byte[4 + message.Length + 1];
            WriteUInt16(packet, 0, OpError);
            WriteUInt16(packet, 2, error.ErrorCode);
            Buffer.BlockCopy(message, 0, packet, 4, message.Length);
            return packet;
        }

        /// <summary>Fills the buffer unless the stream ends first; returns the bytes read.</summary>
        private static int ReadBlock(Stream source, byte[] buffer)
        {
            int count = 0;
            int read;
            while (count < buffer.Length && (read = source.Read(buffer, count, buffer.Length - count)) > 0)
            {
                count += read;
            }
            return count;
        }

        internal static ushort Opcode(byte[] packet)
        {
            return ReadUInt16(packet, 0);
        }

        internal static ushort ReadUInt16(byte[] packet, int offset)
        {
            return (ushort)((packet[offset] << 8) | packet[offset + 1]);
        }

        private static void WriteUInt16(byte[] packet, int offset, ushort value)
        {
            packet[offset] = (byte)(value >> 8);
            packet[offset + 1] = (byte)value;
        }

        private class PeerErrorException : Exception
        {
            public PeerErrorException(TftpErrorPacket packet)
                : base(packet.ToString())
            {
                this.Packet = packet;
            }

            public TftpErrorPacket Packet { get; }
        }

        private class NoReplyException : Exception
        {
            public NoReplyException(IPEndPoint peer, int retries)
                : base(string.Format("No answer from {0} after {1} retries", peer, retries))
            {
            }
        }
    }
}
