/*
 * Represents one logical port on the USB link. It turns the asynchronous notifications that
 * UsbInterface routes to Callback into a blocking write and a polled read. Write splits data into
 * chunks, starts a transaction for each and blocks on an event until Callback reports the reply.
 * Incoming data packets are copied into a queue that Read drains in one piece. Clients come from
 * UsbInterface.PortObjectFactory, and Close removes the port from that interface's map.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net.USB
{
    public class UsbClient
    {
        private readonly ushort port;
        private readonly List<byte[]> receiveQueue;
        private readonly AutoResetEvent resetEvent;
        private readonly UsbInterface pUsbInstance;

        /// <summary>
        /// True while Write is sending or waiting, which tells Close that it must release the
        /// waiter.
        /// </summary>
        private bool inWrite;
        private int writeErrorCode;

        public UsbClient(ushort port, UsbInterface pUsbInstance)
        {
            this.port = port;
            this.pUsbInstance = pUsbInstance;
            this.receiveQueue = new List<byte[]>();
            this.resetEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Called by UsbInterface for this port's packets and notifications. The error arrives
        /// already converted to 0 for success or a negative value for failure.
        /// </summary>
        public void Callback(uint message, int error, byte[] data, uint len)
        {
            switch (message)
            {
                case UsbInterface.USB_REPLY_PACKET:
                    this.writeErrorCode = error;
                    this.resetEvent.Set();
                    break;

                case UsbInterface.USB_DATA_PACKET:
                    if (error == 0)
                    {
                        // Only the first len bytes of the caller's larger buffer are valid, so
                        // just those are copied. Data packets carrying an error are dropped.
                        byte[] datCopy = new byte[len];
                        Buffer.BlockCopy(data, 0, datCopy, 0, (int)len);
                        lock (this)
                        {
                            this.receiveQueue.Add(datCopy);
                        }
                    }
                    break;

                case UsbInterface.USB_NOTIFY_DISCONNECTED:
                    // A disconnect is reported as an aborted reply, so a Write blocked on the
                    // event wakes up and returns EAborted.
                    this.writeErrorCode = UsbInterface.EAborted;
                    this.resetEvent.Set();
                    break;
            }
        }

        public void Close()
        {
            ApplicationLog.Debug("UsbCommunicate: Close (" + this.port + ")");
            if (this.inWrite)
            {
                // A synthetic aborted reply releases a blocked Write. Close then polls for up to
                // 200 short sleeps for it to finish before unregistering the port.
                Callback(UsbInterface.USB_REPLY_PACKET, UsbInterface.EAborted, null, 0);
                int count = 0;
                while (this.inWrite && count++ < 200)
                {
                    Thread.Sleep(1);
                }
            }
            this.pUsbInstance.DestroyPortObject(this.port);
        }

        public bool IsDataReady()
        {
            return this.receiveQueue.Count != 0;
        }

        /// <summary>
        /// Concatenates every queued chunk in arrival order and empties the queue. For chunks of 3
        /// and 5 bytes it returns 8 bytes with len 8; with nothing queued it returns an empty array
        /// with len 0.
        /// </summary>
        public byte[] Read(ref uint len)
        {
            int totlen = 0;
            byte[] result;

            lock (this)
            {
                int i, n = this.receiveQueue.Count;
                for (i = 0; i < n; i++)
                {
                    byte[] item = this.receiveQueue[i];
                    totlen += item.Length;
                }
                result = new byte[totlen];
                totlen = 0;
                for (i = 0; i < n; i++)
                {
                    byte[] item = this.receiveQueue[i];
                    Buffer.BlockCopy(item, 0, result, totlen, item.Length);
                    totlen += item.Length;
                }
                len = (uint)totlen;

                this.receiveQueue.Clear();
            }

            return result;
        }

        public int Write(byte[] data, uint len)
        {
            uint offset = 0;

            this.inWrite = true;
            do
            {
                // Chunks are at most 4096 bytes, and those of 52 bytes or fewer use the
                // simple-send opcode. For example, 10000 bytes go out as 4096, 4096 and 1808, all
                // bulk, while len 0 still sends one empty simple chunk.
                uint writelen = len;
                if (writelen > 4096)
                {
                    writelen = 4096;
                }

                uint opcode = (writelen <= 52 ? UsbInterface.PKT_OP_SIMPLE_SEND : UsbInterface.PKT_OP_BULK_SEND);
                byte[] tdata = new byte[writelen];

                Buffer.BlockCopy(data, (int)offset, tdata, 0, (int)writelen);
                // A negative result means the transaction never started, for example
                // ENotConnected, so there is no reply to wait for.
                int result = this.pUsbInstance.StartTransaction(opcode, this.port, tdata, writelen, 1000);
                if (result < 0)
                {
                    ApplicationLog.Debug("USBCommunicate::Write: StartTransaction failed with " + result);
                    this.inWrite = false;
                    return result;
                }

                // Waits with no timeout for the reply, a disconnect or Close. The auto-reset event
                // rearms itself after releasing this wait.
                this.resetEvent.WaitOne();

                // A failed delivery is logged and its error code returned. No further chunks are
                // sent.
                int replyCode = this.writeErrorCode;
                if (replyCode < 0)
                {
                    ApplicationLog.Debug("USBCommunicate::Write: packet delivery failed with " + replyCode);
                    this.inWrite = false;
                    return replyCode;
                }

                offset += writelen;
                len -= writelen;
            }
            while (len > 0);
            this.inWrite = false;

            // On success this is the total number of bytes sent, equal to the original len.
            return (int)offset;
        }
    }
}
