using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Background reader of a device link. The TCP form below reads the communicator's socket:
    /// on the direct port each STX..ETX frame is an ActionMessage that goes to the reply queue
    /// (change notices go to the message processor); on the indirect ports (9009, 9802, and 10004 of the local PSXService) the text
    /// that arrives is a reply string for SendIndirectMessage/SendDelimitedMessage. The USB link
    /// replaces ListenerThreadMethod.
    /// </summary>
    public class DeviceCommunicationListenerThread
    {
        protected DeviceCommunicator Communicator;
        protected volatile bool EndThread;
        protected Thread ListenerThread;

        /// <summary>
        /// Replies of the indirect ports, as strings.
        /// </summary>
        private readonly Queue _responseStrings = new Queue();

        public DeviceCommunicationListenerThread(DeviceCommunicator communicator)
        {
            Communicator = communicator;
            InMsgProcessor = new ReceivedMessageProcessor();
            ResponseQueue = new Queue();
        }

        public ReceivedMessageProcessor InMsgProcessor { get; set; }

        /// <summary>
        /// Structured replies (ActionMessage) in arrival order.
        /// </summary>
        public Queue ResponseQueue { get; set; }

        /// <summary>
        /// Set while a reply is answered by several strings (script upload); replies are then
        /// handed out one by one.
        /// </summary>
        public bool MultiReply { get; set; }

        /// <summary>
        /// While a load sweep runs, the module change notices that it causes are dropped.
        /// </summary>
        protected bool IgnoreSweepSideEffects { get; private set; }

        public void SetSweepState(bool isOn)
        {
            IgnoreSweepSideEffects = isOn;
        }

        public void Start()
        {
            if (ListenerThread == null)
            {
                EndThread = false;
                ListenerThread = new Thread(ListenerThreadMethod)
                {
                    Name = "DeviceCommunicationListener",
                    IsBackground = true,
                    CurrentCulture = Thread.CurrentThread.CurrentCulture
                };
            }

            ListenerThread.Start();
        }

        public void End()
        {
            // Only a flag: the loop sees it on its next pass.
            EndThread = true;
            ListenerThread = null;
        }

        protected virtual void ListenerThreadMethod()
        {
            var client = Communicator.CreatorNetClient;
            if (client == null)
            {
                return;
            }

            try
            {
                NetworkStream stream = client.GetStream();
                int remotePort = client.RemotePort;
                bool indirect = remotePort == 9009 || remotePort == 9802 || remotePort == 10004 ||
                                (Communicator.MyDevice != null && remotePort == Communicator.MyDevice.IndirectPort);
                var frame = new MemoryStream();

                while (!EndThread)
                {
                    if (!stream.DataAvailable)
                    {
                        Thread.Sleep(5);
                        continue;
                    }

                    if (indirect)
                    {
                        // Whatever arrives back to back is one reply.
                        var chunk = new MemoryStream();
                        while (stream.DataAvailable)
                        {
                            var buffer = new byte[4096];
                            int n = stream.Read(buffer, 0, buffer.Length);
                            if (n <= 0) break;
                            chunk.Write(buffer, 0, n);
                            if (!stream.DataAvailable) Thread.Sleep(2);
                        }
                        SetResponseString(CreatorNetClient.Encode.GetString(chunk.ToArray()));
                        continue;
                    }

                    int b = stream.ReadByte();
                    if (b < 0)
                    {
                        break;
                    }
                    if (b == (int)Define.Mag.MAG_STX)
                    {
                        frame.SetLength(0);
                    }
                    frame.WriteByte((byte)b);
                    // Text outside a frame (a Shure device's "< REP ... >") is a reply of its own,
                    // queued as a string.
                    if (frame.GetBuffer()[0] != (byte)Define.Mag.MAG_STX)
                    {
                        if (b == '>')
                        {
                            lock (ResponseQueue)
                            {
                                ResponseQueue.Enqueue(CreatorNetClient.Encode.GetString(frame.ToArray()));
                            }
                            frame.SetLength(0);
                        }
                        continue;
                    }
                    if (b != (int)Define.Mag.MAG_ETX)
                    {
                        continue;
                    }

                    string text = CreatorNetClient.Encode.GetString(frame.ToArray());
                    frame.SetLength(0);
                    ActionMessage message = ActionMessage.Deserialize(text);
                    if (message == null)
                    {
                        SetResponseString(text);
                        continue;
                    }

                    if (message.Command.Main == Command.SPModuleChangeNotifyReq.Main &&
                        message.Command.Sub == Command.SPModuleChangeNotifyReq.Sub)
                    {
                        if (!IgnoreSweepSideEffects)
                        {
                            InMsgProcessor.ReceiveMessage(message, Communicator.MyDevice);
                        }
                        continue;
                    }

                    if ((message.Command.Main == Command.StandbyStateResp.Main && message.Command.Sub == Command.StandbyStateResp.Sub) ||
                        (message.Command.Main == Command.OutputFaultChangeNotifyReq.Main && message.Command.Sub == Command.OutputFaultChangeNotifyReq.Sub))
                    {
                        InMsgProcessor.ReceiveDeviceLevelMessage(message, Communicator.MyDevice);
                        continue;
                    }

                    if (message.Command.Main == Command.LoadTestTriggerResp.Main && message.Command.Sub == Command.LoadTestTriggerResp.Sub)
                    {
                        // The amplifier's load test is done; a cancelled sweep ignores it.
                        if (message.Command.Parameters.Contains("NORMAL") && !Norvivex.Creator.General.IDEForm.Instance.isCancellingSweep)
                        {
                            InMsgProcessor.ReceiveDeviceLevelMessage(message, Communicator.MyDevice);
                        }
                        continue;
                    }

                    if (message.Command.Main == Command.XMLFileReceiveResp.Main &&
                        message.Command.Sub == Command.XMLFileReceiveResp.Sub)
                    {
                        // The file follows the reply as raw bytes; the reply gives its length.
                        int total = int.Parse(message.Command.Parameters);
                        var file = new MemoryStream();
                        var buffer = new byte[4096];
                        while (file.Length < total)
                        {
                            int n = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, total - file.Length));
                            if (n <= 0)
                            {
                                throw new EndOfStreamException();
                            }
                            file.Write(buffer, 0, n);
                        }
                        message.Command.RecvExtensionParameters = true;
                        message.Command.ExtensionParameters = file.ToArray();
                    }

                    SetResponseData(message);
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
        /// Waits for the next structured reply, timeout milliseconds at most (the command's
        /// receive timeout); 0 or less waits without limit, as a socket does. A timeout throws.
        /// </summary>
        public ActionMessage ReceiveResponseData(int timeout)
        {
            DateTime expire = timeout > 0 ? DateTime.Now.AddMilliseconds(timeout) : DateTime.MaxValue;
            do
            {
                lock (ResponseQueue)
                {
                    if (ResponseQueue.Count > 0)
                    {
                        return ResponseQueue.Dequeue() as ActionMessage;
                    }
                }
                Thread.Sleep(5);
            }
            while (expire > DateTime.Now);

            throw new Exception("Receive Timeout");
        }

        /// <summary>
        /// Waits for the next reply string of an indirect port, timeout milliseconds at most (0 or
        /// less: without limit); a timeout throws.
        /// </summary>
        public string ReceiveIndirectResponseData(int timeout)
        {
            DateTime expire = timeout > 0 ? DateTime.Now.AddMilliseconds(timeout) : DateTime.MaxValue;
            do
            {
                lock (_responseStrings)
                {
                    if (_responseStrings.Count > 0)
                    {
                        return _responseStrings.Dequeue() as string;
                    }
                }
                Thread.Sleep(5);
            }
            while (expire > DateTime.Now);

            throw new Exception("Receive Timeout");
        }

        protected void SetResponseData(ActionMessage message)
        {
            lock (ResponseQueue)
            {
                ResponseQueue.Enqueue(message);
            }
        }

        protected void SetResponseString(string response)
        {
            lock (_responseStrings)
            {
                _responseStrings.Enqueue(response);
            }
        }
    }
}
