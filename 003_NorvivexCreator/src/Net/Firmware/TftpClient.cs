/*
 * Sends a byte array to a device as a minimal TFTP write over UdpCommunicator. A write request
 * must first be answered with the ACK for block 0. Then 256-byte DATA packets go out one at a
 * time, each resent until its ACK arrives or the retry allowance runs out. Replies are matched as
 * hyphenated hex text, and ProgressChanged reports a percentage after each acknowledged block.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Text;

namespace Norvivex.Creator.Net.Firmware
{
    using Creator.Net.UDP;

    internal class TftpClient
    {
        /// <summary>
        /// TFTP write-request opcode 2; the buffer is sent exactly as it is, with no file name.
        /// </summary>
        private readonly byte[] TftpWriteRequest = { 0x00, 0x02, 0x00, 0x00 };

        private const int HeaderSize = 4;
        private const int BlockSize = 256;
        /// <summary>
        /// Replies are compared as hyphenated hex text; this ACK opcode 4 prefix is extended by
        /// GetTftpAckString with the block number.
        /// </summary>
        private const string TftpAck = "00-04";
        /// <summary>
        /// Checked with &lt;=, so each block is sent at most six times.
        /// </summary>
        private const int MaxBlockSendRetries = 5;

        public TftpClient(IPAddress ipAddress)
        {
            if(ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }

            IPAddress = ipAddress;
        }

        public IPAddress IPAddress { get; private set; }

        public event ProgressChangedEventHandler ProgressChanged;

        public bool SendData(Byte[] data)
        {
            if(data == null)
            {
                throw new ArgumentNullException("data");
            }

            // The write request must be answered with the block-0 ACK, 00-04-00-00, before any
            // data goes out. No reply, or any other reply, returns false.
            var ack = Norvivex.Creator.Net.UDP.UdpCommunicator.Instance.SendMessage(this.IPAddress.ToString(), TftpWriteRequest, false, 5, string.Empty, true, 2000, 49494);
            if (!string.IsNullOrEmpty(ack))
            {
                var ackString = GetTftpAckString(0);
                if (ack.StartsWith(ackString))
                {
                    return this.SendDataBlocks(data);
                }
            }

            return false;
        }

        private bool SendDataBlocks(Byte[] data)
        {
            var success = false;
            UInt16 dataBlock;
            // Integer division plus one: 600 bytes gives 3 blocks (256, 256, 88). 512 bytes also
            // gives 3, and the last block carries no data, so its short packet ends the transfer.
            var totalBlocks = (UInt16)((data.Length / BlockSize) + 1);

            for(dataBlock = 1; dataBlock <= totalBlocks; dataBlock++)
            {
                var blockBuffer = BuildTftpDataMessage(data, dataBlock);

                success = false;
                int retry = 0;
                // A null reply and a reply for the wrong block each use up one retry.
                while (!success && retry <= MaxBlockSendRetries)
                {
                    var ack = Norvivex.Creator.Net.UDP.UdpCommunicator.Instance.SendMessage(this.IPAddress.ToString(), blockBuffer, false, 5, string.Empty, true, 2000, 49494);
                    if (ack != null)
                    {
                        var ackString = GetTftpAckString(dataBlock);
                        if (ack.StartsWith(ackString))
                        {
                            // The percentage is taken from the block after the one acknowledged:
                            // block 1 of 4 gives 2/4, or 50 percent.
                            this.UpdateProgress((int)Math.Round((dataBlock + 1) / (double)totalBlocks * 100, 0));
                            success = true;
                        }
                        else
                        {
                            retry++;
                        }
                    }
                    else
                    {
                        retry++;
                    }
                }

                if (!success)
                {
                    return false;
                }
            }

            // A block that runs out of retries ends the run, and the method then returns false.
            return ((dataBlock == totalBlocks + 1) && (success == true));
        }
        
        private static string GetTftpAckString(ushort block)
        {
            // The block number goes high byte first: block 300 (0x012C) gives 00-04-01-2C.
            var low  = (byte)block;
            var high = (byte)(block >> 8);

            var sb = new StringBuilder();
            sb.Append(TftpAck);
            sb.AppendFormat("-{0:X2}-{1:X2}", high, low);
            return sb.ToString();
        }

        private static byte[] BuildTftpDataMessage(byte[] data, int blockNumber)
        {
            byte[] blockBuffer;
            // Byte offset of the block: block 3 starts at 512, so with 600 bytes 88 remain and the
            // packet is 92 bytes.
            var dataSize = (blockNumber - 1) * BlockSize;
            var remainingBytes = data.Length - dataSize;
            if (remainingBytes >= BlockSize)
            {
                blockBuffer = new byte[HeaderSize + BlockSize];

                Buffer.BlockCopy(data, dataSize, blockBuffer, HeaderSize, BlockSize);
            }
            else
            {
                blockBuffer = new byte[HeaderSize + remainingBytes];

                Buffer.BlockCopy(data, dataSize, blockBuffer, HeaderSize, remainingBytes);
            }

            // DATA opcode 3, then the block number high byte first, matching the order the ACK
            // check expects.
            blockBuffer[0] = 0x00;  // pkt_type[0]
            blockBuffer[1] = 0x03;  // pkt_type[1]
            blockBuffer[2] = (byte)(blockNumber >> 8);  // block num [0]
            blockBuffer[3] = (byte)blockNumber;         // block num [1]

            return blockBuffer;
        }
        
        private void UpdateProgress(int progressPercentage)
        {
            if (ProgressChanged != null)
            {
                // Raised on the thread that called SendData, since the block loop runs there; with
                // no subscribers nothing happens.
                this.ProgressChanged(this, new ProgressChangedEventArgs(progressPercentage, null));
            }
        }
    }
}
