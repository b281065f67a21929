/*
 * Reads a telemetry link on a background thread and sorts what arrives. The thread polls the
 * stream every 5 ms and gathers each burst of available bytes into one text. Depending on the
 * communicator's IsSending flag, it either queues that text for the sender waiting on a reply or
 * hands it to ReceivedMessageProcessor as telemetry. ReceiveResponseData lets SendMessage poll
 * that queue with a timeout, and End stops the loop through a shared volatile flag.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Norvivex.Creator.General;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net.TCP
{
    public class TcpTelemetryCommunicatorListenerThread
    {
        protected TcpTelemetryCommunicator Communicator;
        protected volatile bool EndThread;
        public ReceivedMessageProcessor InMsgProcessor { get; set; }
        protected Thread ListenerThread;
        public Queue ResponseQueue { get; set; }


        /// <summary>
        /// Verbose constructor
        /// </summary>
        public TcpTelemetryCommunicatorListenerThread(TcpTelemetryCommunicator communicator)
        {
            Communicator = communicator;
            InMsgProcessor = new ReceivedMessageProcessor();
        }

        /// <summary>
        /// Runs on the listener thread, and returns at once without reading when the communicator
        /// has no client.
        /// </summary>
        protected void ListenerThreadMethod()
        {
            if (Communicator.CreatorNetClient == null)
            {
                return;
            }

            try
            {
                NetworkStream stream = Communicator.CreatorNetClient.GetStream();
                while (true)
                {
                    if (EndThread)
                    {
                        break;
                    }

                    if (!stream.DataAvailable)
                    {
                        Thread.Sleep(5);
                    }
                    else
                    {
                        MemoryStream msOut = null;
                        string responseData = string.Empty;
                        try
                        {
                            int i = stream.ReadByte();
                            msOut = new MemoryStream();
                            msOut.WriteByte((byte) i);
                            ApplicationLog.Debug("Byte: " + (byte) i);

                            // A message ends wherever no more bytes are already buffered. One
                            // reply split across two arrivals therefore becomes two texts, and two
                            // replies that arrive together become one.
                            while (true)
                            {
                                try
                                {
                                    if (stream.DataAvailable)
                                    {
                                        i = stream.ReadByte();
                                        msOut.WriteByte((byte) i);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ApplicationLog.Error(ex);
                                    break;
                                }
                            }
                        }
                        finally
                        {
                            if (msOut != null)
                            {
                                msOut.Close();
                                responseData = CreatorNetClient.Encode.GetString(msOut.ToArray());
                            }
                        }

                        // IsSending is read once the text is complete, so any text that arrives
                        // while a request is pending goes to the queue, even if it is telemetry.
                        if (Communicator.IsSending)
                        {
                            SetResponseData(responseData);
                        }
                        else if (responseData != null)
                        {
                            InMsgProcessor.ReceiveTelemetryMessage(responseData, Communicator.MyDevice);
                        }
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
        /// Creates the thread and the response queue together. The queue exists only after Start,
        /// so Start must run before ReceiveResponseData or SetResponseData.
        /// </summary>
        public void Start()
        {
            if (ListenerThread == null)
            {
                ListenerThread = new Thread(ListenerThreadMethod)
                {
                    Name = "TelemetryCommunicationListener",
                    IsBackground = true,
                    CurrentCulture = Thread.CurrentThread.CurrentCulture
                };
                ResponseQueue = new Queue();
            }

            ListenerThread.Start();
        }

        /// <summary>
        /// Only sets the stop flag and drops the thread reference; it does not wait for the thread.
        /// The loop may still finish a read after End returns, and it exits at its next flag check.
        /// </summary>
        public void End()
        {
            if (ListenerThread == null)
            {
                return;
            }
            try
            {
                EndThread = true;
            }
            catch (ThreadStateException e)
            {
                e.Data.Add("Exception Filter", "ThreadStateException");
                ApplicationLog.Error(e);
                ApplicationLog.Debug("Thread Suspended");
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            ListenerThread = null;
        }

        /// <summary>
        /// The timeout is scaled by ten: 500 gives a wait of 5000 ms, checked every 15 ms, after
        /// which "Receive Timeout" is thrown. Queued items are returned oldest first, and access is
        /// locked because the listener thread enqueues concurrently.
        /// </summary>
        public string ReceiveResponseData(int timeout)
        {
            DateTime start = DateTime.Now;
            DateTime elapsed = start.AddMilliseconds(timeout*10d);
            while (elapsed.Ticks > DateTime.Now.Ticks)
            {
                lock (ResponseQueue)
                {
                    if (ResponseQueue.Count > 0)
                    {
                        return ResponseQueue.Dequeue() as string;
                    }
                }
                Thread.Sleep(15);
            }

            throw new Exception("Receive Timeout");
        }

        /// <summary>
        /// Called on the listener thread; the lock pairs with the one in ReceiveResponseData.
        /// </summary>
        protected void SetResponseData(string responseData)
        {
            lock (ResponseQueue)
            {
                ResponseQueue.Enqueue(responseData);
            }
            ApplicationLog.Debug("Response Queue: Adding " + responseData);
        }
    }
}
