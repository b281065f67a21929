/*
 * Receives level meter data for a UsbLevelMonitor. It polls the monitor's NetClient every
 * millisecond, strips a 4-byte header from each read, and deserializes the rest as a
 * LevelMonitorResponse. For packet type 100 it stores the response under the next index and
 * notifies IDEForm with the time and metering interval. The loop ends when the monitor or its
 * NetClient becomes null, or on any exception.
 */
using System.Threading;
using Norvivex.LegoLib;
using Norvivex.Creator.General;
using System;

namespace Norvivex.Creator.Net.USB
{
    class UsbMonitorListenerThread : LevelMonitorListenerThread
    {
        #region Constructors
        public UsbMonitorListenerThread(LevelMonitor levelMonitor) : base(levelMonitor)
        {
            // Null when the monitor passed in is not a UsbLevelMonitor.
            this.UsbLevelMonitor1 = levelMonitor as UsbLevelMonitor;
        }
		#endregion

        #region Listener Function
        protected override void ListenerThreadMethod()
		{
            try
            {
				// Break out if the Socket is detached somehow...
				if(UsbLevelMonitor1.NetClient == null)
					return;
				
				while(true)
				{
					// Repeat until Thread is killed.
					if(this.UsbLevelMonitor1 == null || UsbLevelMonitor1.NetClient == null)
						break;
				
					if(UsbLevelMonitor1.NetClient.IsDataReady() == false)
					{
						Thread.Sleep(1);
						continue;
					}

                    uint iReceivedDataSize = 0;
                    byte[] Data = UsbLevelMonitor1.NetClient.Read(ref iReceivedDataSize);
                    // Reads that are null, shorter than the header, or that report more bytes than
                    // the buffer holds are skipped; for a 20-byte read, the 16 bytes from offset 4
                    // are copied.
                    if (Data == null || iReceivedDataSize < 4 || iReceivedDataSize > Data.Length)
                        continue;
                    // Skip the same 4-Byte-Header as SP MONITOR
                    byte[] zeroFourHeader = new byte[iReceivedDataSize - 4];
                    System.Buffer.BlockCopy(Data, 4, zeroFourHeader, 0, (int)iReceivedDataSize - 4);
                    LevelMonitorResponse response = LevelMonitorResponse.Deserialize(zeroFourHeader,
                                                                                     64,
                                                                                     64);
                    if (response != null)
                    {
                        // Only packet type 100 is published; other types and null results are
                        // dropped without logging.
                        if (response.PacketType == 100)
                        {
                            DateTime dateTime = DateTime.Now;
                            // The index is taken once and used both to store the bundle and to
                            // tell IDEForm where it is.
                            int index = NextIndex;
                            LevelMonitor.SetResponseBundle(response, index);
                            int timerInterval = LevelMonitor.MeteringInterval();
                            IDEForm.Instance.ReceiveLevelInfo(LevelMonitor.MyDsp, dateTime, timerInterval, index);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }
		#endregion

		#region Class Properties & Data Members
        public UsbLevelMonitor UsbLevelMonitor1 { get; set; }
        #endregion
    }
}
