/*
 * Runs a background thread that reads length-prefixed packets from the monitor's TCP stream, turns
 * each into a level response and stores responses of packet type 100 in a ring of bundles, then
 * reports the slot used to the main window. End only raises the flag that the loop checks between
 * packets, so the thread stops after the read it is in.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Norvivex.Creator.General;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Reader of a DSP's level packets. Each packet is an int32 length (counting itself) followed
    /// by a level response; a normal response is stored as the next bundle of the monitor and the
    /// main window is told its index.
    /// </summary>
    public class LevelMonitorListenerThread
    {
        private Thread _thread;
        /// <summary>
        /// Starts at -1 so that the first NextIndex read yields slot 0.
        /// </summary>
        private int _index = -1;
        protected volatile bool EndThread;

        public LevelMonitorListenerThread(LevelMonitor levelMonitor)
        {
            LevelMonitor = levelMonitor;
        }

        public LevelMonitor LevelMonitor { get; private set; }

        /// <summary>
        /// The next bundle index, wrapping at the monitor's bundle count.
        /// </summary>
        protected int NextIndex
        {
            get
            {
                // With BundleCount 3 the reads give 0, 1, 2, 0, 1 and so on; BundleCount must be
                // above zero because it is the divisor.
                _index = (_index + 1) % LevelMonitor.BundleCount;
                return _index;
            }
        }

        public void Start()
        {
            if (_thread == null)
            {
                // Cleared before the thread is built, so a flag left set by End does not stop the
                // new loop at once.
                EndThread = false;
                _thread = new Thread(ListenerThreadMethod)
                {
                    Name = "LevelMonitorListener",
                    IsBackground = true,
                    CurrentCulture = Thread.CurrentThread.CurrentCulture
                };
            }
            _thread.Start();
        }

        public void End()
        {
            EndThread = true;
            // Dropping the reference lets the next Start build a fresh thread.
            _thread = null;
        }

        protected virtual void ListenerThreadMethod()
        {
            var client = LevelMonitor.CreatorTcpClient;
            if (client == null)
            {
                return;
            }

            try
            {
                NetworkStream stream = client.GetStream();
                while (!EndThread)
                {
                    // Polling keeps the loop out of a blocking Read while nothing waits, so a
                    // raised EndThread is seen soon after when the link is idle.
                    if (!stream.DataAvailable)
                    {
                        Thread.Sleep(1);
                        continue;
                    }

                    byte[] lengthBytes = ReadExactly(stream, 4);
                    if (lengthBytes == null)
                    {
                        break;
                    }
                    // The length counts its own four bytes and BitConverter reads it in the
                    // machine's byte order: a value of 20 is followed by 16 payload bytes.
                    int length = BitConverter.ToInt32(lengthBytes, 0);
                    // A length under 4 leaves no payload to read, so the loop goes straight back
                    // to reading a length.
                    if (length < 4)
                    {
                        continue;
                    }
                    byte[] data = ReadExactly(stream, length - 4);
                    if (data == null)
                    {
                        // Null means the stream closed before the packet was complete, which ends
                        // the thread.
                        break;
                    }

                    LevelMonitorResponse response = LevelMonitorResponse.Deserialize(data, LevelMonitor.PinInfoLength, LevelMonitor.PinInfoLength);
                    if (response != null && response.PacketType == 100)
                    {
                        DateTime timeStamp = DateTime.Now;
                        // The slot is taken once, so the store and the notice to the window name
                        // the same bundle.
                        int index = NextIndex;
                        LevelMonitor.SetResponseBundle(response, index);
                        IDEForm.Instance.ReceiveLevelInfo(LevelMonitor.MyDsp, timeStamp, LevelMonitor.MeteringInterval(), index);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        /// <summary>
        /// NetworkStream.Read may return fewer bytes than asked, so this loops until count bytes
        /// are in; a read of zero means the stream closed and yields null, and a count of 0 returns
        /// an empty array without reading.
        /// </summary>
        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0)
                {
                    return null;
                }
                offset += n;
            }
            return buffer;
        }
    }
}
