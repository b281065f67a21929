/*
 * Receives framed replies from the ESP core over the communicator's TCP connection on a background
 * thread and hands them to callers. Start creates the thread and the response queue. The thread
 * polls the socket, collects bytes from an STX byte through the next ETX byte, deserializes them
 * into an ActionMessage and stamps it with the connection's endpoints. It then either forwards the
 * message to the IDE form or enqueues it. Callers take queued messages with ReceiveResponseData,
 * which polls the queue under a lock until one arrives or the time runs out. End aborts the
 * thread, and a later Start builds a fresh thread and an empty queue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Thread per every ESP to receive data from ESP-Core
    /// </summary>
    public class ESPCommunicationListennerThread
    {
        private Thread _listennerThread;
        private ESPCommunicator _communicator;
        /// <summary>
        /// Shared between the listener thread, which enqueues, and callers of ReceiveResponseData,
        /// which dequeue; both touch it only under a lock on the queue itself. It exists only after
        /// Start, so ReceiveResponseData needs Start to have run first.
        /// </summary>
        private Queue _responseQueue;

        public ESPCommunicationListennerThread(ESPCommunicator communicator)
        {
            _communicator = communicator;
        }

        public void Start()
        {
            if (_listennerThread == null)
            {
                _listennerThread = new Thread(new ThreadStart(ListennerThreadMethod));
                _listennerThread.Name = "ESPCommunicationListenner";
                _listennerThread.IsBackground = true;
                _listennerThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                // A new queue comes with each new thread, so responses left over from a previous
                // run are dropped after End and Start.
                _responseQueue = new Queue();
            }

            _listennerThread.Start();
        }

        public void End()
        {
            if (_listennerThread != null)
            {
                _listennerThread.Abort();
                _listennerThread = null;
            }
        }

        private void ListennerThreadMethod()
        {
            if(_communicator.CreatorTcpClient == null)
            {
                return;
            }

            // Any exception, including end of stream, leaves the loop and ends the thread
            // silently; no further responses arrive, so later ReceiveResponseData calls time out.
            try
            {
                NetworkStream stream = _communicator.CreatorTcpClient.GetStream();
                if (stream == null)
                {
                    return;
                }

                while (true)
                {
                    // Polls every 5 ms instead of blocking on a read.
                    if(!stream.DataAvailable)
                    {
                        System.Threading.Thread.Sleep(5);
                        continue;
                    }

                    MemoryStream memoryStream = null;
                    string resultString = "";
                    int receivedByte;
                    try
                    {
                        receivedByte = stream.ReadByte();
                        // A byte other than STX is dropped and the loop tries the next one, so
                        // reading picks up again at the next frame start.
                        if (receivedByte == Define.STX)
                        {
                            memoryStream = new MemoryStream();
                            memoryStream.WriteByte((byte)receivedByte);

                            do
                            {
                                receivedByte = stream.ReadByte();
                                if (receivedByte < 0)
                                {
                                    throw new EndOfStreamException();
                                }
                                memoryStream.WriteByte((byte)receivedByte);
                            }
                            while (receivedByte != Define.ETX);
                        }
                    }
                    finally
                    {
                        if (memoryStream != null)
                        {
                            memoryStream.Close();
                            resultString = TCP.CreatorTcpClient.Encode.GetString(memoryStream.ToArray());
                        }
                    }

                    // Text without both markers is ignored; this covers the case where the first
                    // byte read was not STX and resultString stayed empty.
                    if (resultString.IndexOf(Define.STX) < 0 || resultString.LastIndexOf(Define.ETX) < 0)
                    {
                        continue;
                    }

                    string stx = "", etx = "";
                    stx = Define.STX+"";
                    etx = Define.ETX+"";
                    // Trims anything before the first STX and after the last ETX so the
                    // deserializer receives exactly one delimited message.
                    if (!resultString.StartsWith(stx))
                    {
                        resultString = resultString.Remove(0, resultString.IndexOf(stx));
                    }

                    if (!resultString.EndsWith(etx))
                    {
                        resultString = resultString.Remove(resultString.LastIndexOf(etx) + 1, (resultString.Length - resultString.LastIndexOf(etx) - 1));
                    }

                    ActionMessage actionMessage = ActionMessage.Deserialize(resultString);
                    if (actionMessage != null)
                    {
                        // The endpoint fields are overwritten with the socket's own addresses: the
                        // remote side becomes the sender and this side the receiver.
                        actionMessage.Sender.IPAddress = _communicator.CreatorTcpClient.RemoteAddress;
                        actionMessage.Sender.Port = _communicator.CreatorTcpClient.RemotePort;
                        actionMessage.Receiver.IPAddress = _communicator.CreatorTcpClient.LocalAddress;
                        actionMessage.Receiver.Port = _communicator.CreatorTcpClient.LocalPort;

                        // Change notifications go to the IDE form together with this
                        // communicator's ESP and are not queued, so ReceiveResponseData never
                        // returns them.
                        if (actionMessage.Command.Main == Command.SPModuleChangeNotifyReq.Main && actionMessage.Command.Sub == Command.SPModuleChangeNotifyReq.Sub)
                        {
                            IDEForm.Instance.ReceiveMessage(actionMessage, _communicator.MyESP);
                            continue;
                        }

                        if(actionMessage.Command.Main == Command.XMLFileReceiveResp.Main && actionMessage.Command.Sub == Command.XMLFileReceiveResp.Sub)
                        {
                            MemoryStream fileStream = null;
                            // The parameter text is the byte count of raw file data that follows
                            // the frame on the same stream; for example, "600" leads to reads of
                            // up to 256, 256 and 88 bytes.
                            int totalBytes = int.Parse(actionMessage.Command.Parameters);
                            try
                            {
                             
                                fileStream = new MemoryStream();
                                while (fileStream.Length < totalBytes)
                                {
                                    byte[] buffer = new byte[256];
                                    // Never requests more than the remaining count, so bytes of
                                    // the next frame stay in the stream.
                                    int n = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, totalBytes - fileStream.Length));
                                    if (n <= 0)
                                    {
                                        throw new EndOfStreamException();
                                    }
                                    fileStream.Write(buffer, 0, n);
                                }
                            }
                            finally
                            {
                                if (fileStream != null)
                                {
                                    actionMessage.Command.RecvExtensionParameters = true;
                                    actionMessage.Command.ExtensionParameters = fileStream.ToArray();
                                    fileStream.Close();
                                }
                            }
                        }

                        SetResponseData(actionMessage);
                    }

                } // while
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
            }
        }

        public ActionMessage ReceiveResponseData(int timeout)
        {
            long expire;
            DateTime curTime;
            curTime = DateTime.Now;
            // Ticks are 100 ns, so adding timeout * 100000 ticks makes timeout count in units of
            // 10 ms; for example, 300 gives 30,000,000 ticks, which is three seconds.
            expire = curTime.Ticks + timeout * 10000 * 10;
            ActionMessage actionMessage;

            // Returns the oldest queued message, checking every 5 ms; responses are matched to
            // requests only by arrival order.
            while (expire > DateTime.Now.Ticks)
            {
                lock (_responseQueue)
                {
                    if (_responseQueue.Count > 0)
                    {
                        actionMessage = _responseQueue.Dequeue() as ActionMessage;
                        return actionMessage;
                    }
                }
                System.Threading.Thread.Sleep(5);
            }//while

            throw new Exception("Receive Timeout");

        }

        private void SetResponseData(ActionMessage responseData)
        {
            lock (_responseQueue)
            {
                _responseQueue.Enqueue(responseData);
            }
        }

    }
}
