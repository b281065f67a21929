/*
 * Reads length-prefixed level packets from the level monitor's TCP connection on a background
 * thread and forwards level updates to the IDE form. Each packet starts with a 4-byte length that
 * counts itself, followed by a body that LevelMonitorResponse deserializes. Only packets of type
 * 100 are passed on, together with the monitor's ESP. Start and End create and stop the thread.
 */
using System;
using System.Threading;
using System.Net.Sockets;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Thread per every ESP to receive data from LevelMonitor
    /// </summary>
    public class LevelMonitorListennerThread
    {
        private Thread _listennerThread;
        private LevelMonitor _levelMonitor;
        public LevelMonitorListennerThread(LevelMonitor levelMonitor)
        {
            _levelMonitor = levelMonitor;
        }

        public void Start()
        {
            if (_listennerThread == null)
            {
                _listennerThread = new System.Threading.Thread(new ThreadStart(ListennerThreadMethod));
                _listennerThread.Name = "LevelMonitorListennerThread";
                _listennerThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                _listennerThread.IsBackground = true;
             }

            _listennerThread.Start();
        }

        public void End()
        {
            // Abort followed by Join waits until the thread has actually exited; the field is
            // cleared whether or not the thread was running.
            if ((_listennerThread != null) && (_listennerThread.IsAlive))
            {
                try
                {
                    _listennerThread.Abort();
                    _listennerThread.Join();
                }
                catch (System.Threading.ThreadStateException)
                {
                    Logger.Info("Thread Suspended");
                }
                catch (Exception ee)
                {
                    Logger.Info(ee.Message);
                }
            }

            _listennerThread = null;
        }

        /// <summary>
        /// NetworkStream.Read may return fewer bytes than asked for, so this loops until the buffer
        /// is full and treats a zero return, meaning a closed connection, as end of stream.
        /// </summary>
        private static void ReadFully(NetworkStream stream, byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int read = stream.Read(buffer, offset, buffer.Length - offset);
                if (read <= 0)
                {
                    throw new System.IO.EndOfStreamException();
                }
                offset += read;
            }
        }

        private void ListennerThreadMethod()
        {
            if (_levelMonitor.CreatorTcpClient == null)
            {
                return;
            }

            try
            {
                NetworkStream stream = _levelMonitor.CreatorTcpClient.GetStream();
                if (stream == null)
                {
                    return;
                }

                while (true)
                {
                    if (!stream.DataAvailable)
                    {
                        System.Threading.Thread.Sleep(1);
                        continue;
                    }
                    byte[] dataLength = new byte[4];
                    ReadFully(stream, dataLength);
                    // BitConverter uses the machine's byte order, which is little-endian on usual
                    // PCs. The value includes the 4 prefix bytes, so a prefix of 20 leaves a
                    // 16-byte body.
                    int length = int.Parse(BitConverter.ToInt32(dataLength, 0).ToString());
                    // A length under 4 cannot cover its own prefix, so the packet is skipped and
                    // the next 4 bytes are read as a new prefix.
                    if (length < 4)
                    {
                        continue;
                    }
                    dataLength = new byte[length-4];
                    ReadFully(stream, dataLength);
                    LevelMonitorResponse levelMonitorResponse = LevelMonitorResponse.Deserialize(dataLength);
                    if (levelMonitorResponse != null)
                    {
                        // Packets of any other type are read and discarded.
                        if (levelMonitorResponse.PacketType == 100)
                        {
                            General.IDEForm.Instance.ReceiveLevelInfo(levelMonitorResponse, _levelMonitor.MyESP);
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception )
            {
            }
        }
    }
}
