/*
 * Runs the receive loop for a USB device connection. It polls the communicator's NetClient,
 * decodes each read as ASCII, reassembles and trims STX/ETX frames, and hands each frame to
 * ProcessMessage. ProcessMessage either stores the raw text as a response when PortId is 9009, or
 * deserializes an ActionMessage and routes it by command. Depending on the command, the message is
 * dropped, passed to the ReceivedMessageProcessor for main-thread event handling, or turned into
 * response data through SetResponseData. The loop ends when EndThread is set or when the
 * communicator or its NetClient becomes null, and an exception outside the per-frame handlers also
 * ends it.
 */
using System.Threading;
using Norvivex.LegoLib;
using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Norvivex.Creator.Net.USB
{
    class UsbCommunicatorListenerThread : DeviceCommunicationListenerThread
    {
		#region Constructors
		/// <summary>
		/// Keeps a typed reference to the communicator for NetClient and PortId access; the cast
		/// gives null when the communicator is not a UsbCommunicator.
		/// </summary>
		public UsbCommunicatorListenerThread(DeviceCommunicator communicator) : base(communicator)
        {
            this.usbCommunicator = communicator as UsbCommunicator;
            
            // This will trigger the EventHandling in Main Thread.
            this.InMsgProcessor = new ReceivedMessageProcessor();
        }
		#endregion

		#region Listener Function
		protected override void ListenerThreadMethod()
        {
			// Isolate NetClient, so that the code can be released by user, or wait for connection to happen...
			if (usbCommunicator.NetClient == null)
				return;

			// Special Code added to process multiple Frame Packets delimited by STX/ETX:
			string strStx = ((char) 2).ToString();
            string strEtx = ((char) 3).ToString();

			try
			{
                // Holds text from reads that had no ETX yet; it lives across loop iterations so
                // that a frame split over several reads is joined before it is processed.
                string unfinishedPacket = "";
				while(true)
				{
					// Repeat until Thread is killed.
					if (this.EndThread || usbCommunicator == null || usbCommunicator.NetClient == null)
						break;

					// Sleeping 5 ms when nothing is pending keeps the loop from spinning and lets
					// the exit check above run regularly.
					if(usbCommunicator.NetClient.IsDataReady() == false)
					{
						Thread.Sleep(5);
						continue;
					}

                    uint  iReceivedDataSize = 0;
                    byte[] buffer = usbCommunicator.NetClient.Read(ref iReceivedDataSize);
                    // Only the reported byte count is decoded, capped at the buffer length so an
                    // oversized count cannot index past the array.
                    string results = Encoding.ASCII.GetString(buffer, 0, (int) Math.Min(iReceivedDataSize, (uint) buffer.Length));
                    
					ApplicationLog.Debug("MESSAGE_REPLY_PACKET <" + results + ">, len = " + iReceivedDataSize);

                    // Until 2.1.3 FW is released in CREATOR 5.13 update, we still need to have this router-related code:
                    if (usbCommunicator.PortId != 9009)
                    {
                        // For every port except 9009, a read with no ETX is buffered and the loop
                        // waits for more data; a read containing ETX is prefixed with the buffered
                        // text, so "<STX>AB" followed by "C<ETX>" becomes "<STX>ABC<ETX>".
                        if (results.IndexOf(strEtx) < 0)
                        {
                            unfinishedPacket += results;
                            continue;
                        }
                        else if (unfinishedPacket.Length > 0)
                        {
                            results = unfinishedPacket + results;
                            unfinishedPacket = "";
                        }
                    }
                   
                    
                    // 10/10/2014
					// If received Data does have a corrupted Head, cut it out and Push it to the new Head of String.
					if (results.StartsWith(strStx) == false)
                    {
                        // Bytes before the first STX are dropped, so "xx<STX>A<ETX>" becomes
                        // "<STX>A<ETX>"; a read with no STX at all is kept as it is.
                        if (results.IndexOf(strStx) > 0)
                        {
						    results = results.Remove(0, results.IndexOf(strStx));
                        }
                    }

                    // If received Data does have a corrupted Tail, cut it out and trim the end of String.
                    if (results.EndsWith(strEtx) == false)
                    {
                        if (results.IndexOf(strEtx) > 0)
                        {
                            // Cuts everything after the last ETX: for "<STX>A<ETX>xx" LastIndexOf
                            // gives 2, so Remove(3, 5 - 2 - 1) drops the two trailing bytes.
                            results = results.Remove(results.LastIndexOf(strEtx) + 1, results.Length - results.LastIndexOf(strEtx) - 1);
                        }
                    }

                    // The received data may contain more than one Frame Packet delimitered by STX/ETX:
					int iEtxIndex = results.IndexOf(strEtx);
					// An ETX before the last position means more than one frame. After the tail
					// trim the string ends in ETX, so Split leaves an empty last element, which is
					// why only Length - 1 entries are used. For example, "<STX>A<ETX><STX>B<ETX>"
					// splits into "<STX>A", "<STX>B" and "", giving two frames, each without its
					// ETX.
					if (iEtxIndex > 0 && iEtxIndex != (results.Length - 1))
					{
                        string[] arrPacket = results.Split(new char[] {'\x3'});
						int iMultipleArraySize = arrPacket.Length - 1;
						ApplicationLog.Debug("\nMultiple (" + iMultipleArraySize + ") Segments received:");
						for(int i = 0; i < iMultipleArraySize; i++)
						{
							ApplicationLog.Debug("\t[" + (i + 1) + "]\t" + arrPacket[i]);
						}
						for(int i = 0; i < iMultipleArraySize; i++)
						{
							// Each frame has its own try, so a failing frame is logged without
							// losing the frames after it or stopping the loop.
							try
							{
								ProcessMessage(arrPacket[i]);
							}
							catch(Exception ex)
							{
								ApplicationLog.Error(ex);
							}
						}
					}
					else
					{
						try
						{
							// A single frame is passed whole, with its STX and ETX still attached.
							ProcessMessage(results);
						}
						catch(Exception ex)
						{
							ApplicationLog.Error(ex);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Errors that escape the per-frame handlers, such as a failing Read, are logged
				// here and end the listener.
				ApplicationLog.Error(ex);
			}
        }

        /// <summary>
        /// Runs on the listener thread. On port 9009 the raw text is stored as the response string
        /// without parsing. Otherwise a null deserialization result drops the frame, and the
        /// command checks below either drop the message, forward it to InMsgProcessor, or fall
        /// through to SetResponseData.
        /// </summary>
        private void ProcessMessage(string results)
        {
            // Process each Frame sent from the child device.
            if (usbCommunicator.PortId == 9009)
            {
                SetResponseString(results); // 07/29/2014
                return;
            }

            // Receives the byte count from each extra Read in the XMLFileReceiveResp branch.
            uint iReceivedDataSize = 0; // 1 / 3 / 2015
            ActionMessage message = ActionMessage.Deserialize(results);
            if(message != null)
            {
				// Ignore All Intermediate Result messages in SPModuleChangeNotifyReq:
				if(message.Command.Main == Command.SPModuleChangeNotifyReq.Main && 
					message.Command.Sub == Command.SPModuleChangeNotifyReq.Sub)
				{
					// IgnoreSweepSideEffects decides whether module-change notices are dropped;
					// notices that are kept go to the main-thread processor and never reach the
					// response data.
					if(IgnoreSweepSideEffects == true)
					{
						ApplicationLog.Debug("\t*** Data Ignored during Load Sweep");
                        return;
					}
					else
					{
						InMsgProcessor.ReceiveMessage(message, Communicator.MyDevice);
                        return;
					}
				}
				else if(message.Command.Main == Command.SPModuleChangeNotifyReq.Main && 
					message.Command.Sub == (Command.SPModuleChangeNotifyReq.Sub - 1))
				{
					// The sub-command one below the module-change notice is only logged and
					// dropped, as are ClearAlarmLogReq sub 1 and LoadTestStopGroupChanges subs 6
					// and 8 below.
					ApplicationLog.Debug("Ignoring ReceiveData<--- for (" + 
						message.Command.Main + ", " + message.Command.Sub + ");");
                    return;
				}
                else if(message.Command.Main == Command.ClearAlarmLogReq.Main && 
                        message.Command.Sub == 1)
                {
                    ApplicationLog.Debug("Ignoring ReceiveData<--- for (" + 
                                         message.Command.Main + ", " + message.Command.Sub + ");");
                    return;
                }
                // 10/10/2014: Added also ignore for 2 Special Load Test StopGroup->System Main Messages during Load Test.
                else if(message.Command.Main == Command.LoadTestStopGroupChanges.Main &&
                        (message.Command.Sub == 6 || message.Command.Sub == 8))
                {
                    ApplicationLog.Debug("Ignoring ReceiveData<--- for (" + 
                                         message.Command.Main + ", " + message.Command.Sub + ");");
                    return;
                }
				else if(message.Command.Main == Command.StandbyStateResp.Main &&
					message.Command.Sub == Command.StandbyStateResp.Sub)
				{
                    // Standby state and output fault notices go to the processor as device-level
                    // messages and never reach SetResponseData.
                    InMsgProcessor.ReceiveDeviceLevelMessage(message, Communicator.MyDevice);
                    return;
				}
				else if(message.Command.Main == Command.OutputFaultChangeNotifyReq.Main && 
					message.Command.Sub == Command.OutputFaultChangeNotifyReq.Sub)
				{
                    InMsgProcessor.ReceiveDeviceLevelMessage(message, Communicator.MyDevice);
                    return;
				}
				else if(message.Command.Main == Command.LoadTestTriggerResp.Main && 
					message.Command.Sub == Command.LoadTestTriggerResp.Sub)
				{
					// A trigger response is forwarded only when its parameters contain "NORMAL"
					// and IDEForm is not cancelling a sweep; any other trigger response is
					// dropped.
					if(message.Command.Parameters.Contains("NORMAL") == true && IDEForm.Instance.isCancellingSweep == false)
						InMsgProcessor.ReceiveDeviceLevelMessage(message, Communicator.MyDevice);
					else
						ApplicationLog.Debug("Ignoring ReceiveData<--- for (" + 
							message.Command.Main + ", " + message.Command.Sub + ");");
                    return;
				}
				else if(message.Command.Main == Command.LoadTestCancelResp.Main && 
					message.Command.Sub == Command.LoadTestCancelResp.Sub)
				{
					SetResponseData(message);
                    return;
				}
                else if (message.Command.Main == Command.XMLFileReceiveResp.Main &&
                    message.Command.Sub == Command.XMLFileReceiveResp.Sub)
                {
                    MemoryStream mStream = null;
                    // The parameters carry the byte count of the file that follows; a non-numeric
                    // value throws here, and the caller's per-frame catch logs it.
                    int iSiz = int.Parse(message.Command.Parameters);
                    try
                    {
                        mStream = new MemoryStream();
                        // The extra data is read straight from NetClient on this thread, so the
                        // main loop never sees it. Reading continues until at least iSiz bytes are
                        // collected: with iSiz 1000 and 600-byte reads, it stops at 1200 bytes. A
                        // zero or negative count attaches an empty array.
                        while (mStream.Length < iSiz)
                        {
                            byte[] extdata = usbCommunicator.NetClient.Read(ref iReceivedDataSize);
                            mStream.Write(extdata, 0, (int)Math.Min(iReceivedDataSize, (uint)extdata.Length));
                        }
                    }
                    finally
                    {
                        // The finally block attaches whatever bytes were collected even when a
                        // Read throws; the exception then propagates and SetResponseData below is
                        // skipped.
                        if (mStream != null)
                        {
                            message.Command.RecvExtensionParameters = true;
                            message.Command.ExtensionParameters = mStream.ToArray();
                            mStream.Close();
                        }
                    }
                }

                // XMLFileReceiveResp falls through to here with its extension data attached, as
                // does every command not handled above.
                SetResponseData(message);
			}
        }
		#endregion

		#region Class Properties & Data Members
		/// <summary>
		/// Typed view of the base communicator, set once in the constructor.
		/// </summary>
		private readonly UsbCommunicator usbCommunicator;
		#endregion
    }
}
