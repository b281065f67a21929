/*
 * Adapts level metering to a USB link. Start opens a NetClient on PortId 10002 through IDEForm's
 * interface, creates and starts a monitor listener thread through NetFactory, and then writes a
 * start request built from the module IDs. Stop sends the matching end request, ends the thread
 * and closes the client. ConnectionLost does the same teardown without writing anything. The
 * module-list and interval overrides are no-ops, so the monitored modules change only through
 * Start.
 */
using System;
using System.Diagnostics;
using Norvivex.LegoLib;
using Norvivex.Creator.Nodes;

using Norvivex.Creator.Net;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net.USB
{
    class UsbLevelMonitor : LevelMonitor
    {
        public UsbLevelMonitor(NetworkNode dsp) : base(dsp)
        {
            // The client and port stay unset until Start connects.
            NetClient = null;
            PortId = 0;
        }

        public UsbClient NetClient { get; set; }

        public UInt16 PortId { get; set; }

        #region Methods
        public override void AddMonitorModule(int moduleID)
        {
        }

        public override void ConnectionLost()
        {
            // Only a connected monitor is torn down, and unlike Stop no end request is written
            // here.
            if (this.IsConnected)
            {
                this.IsConnected = false;
                if (this.ListenerThread != null)
                {
                    ApplicationLog.Debug("End USB Monitor Thread");
                    this.ListenerThread.End();
                    this.ListenerThread = null;
                }
                LevelMonitorRequest = null;
                if (NetClient != null)
                {
                    ApplicationLog.Debug("Close USB Monitor Net Client\n");
                    NetClient.Close();
                    NetClient = null;
                }
            }
        }

        public override bool ContainsMonitorModules()
        {
            // Returns true regardless of the module IDs passed to Start or to the add and remove
            // overrides.
            return true;
        }

        public override void MaximizeMeterInterval()
        {
        }
        
        public override void RemoveMonitorModule(int moduleID)
        {
        }

        public override void ResetMeterInterval()
        {
        }

        public override void Start(int[] moduleIDs)
        {
            // The connection is set up only once; later calls skip straight to sending a new start
            // request with the new module IDs over the existing client.
            if(this.IsConnected == false)
            {
                // Each early return leaves IsConnected false and sends no request; a NetClient
                // assigned before the failure stays assigned.
                if(IDEForm.Instance.m_pInterface == null)
                {
                    ApplicationLog.Debug("WARNING: UsbLevelMonitor Start failed due to null UsbInterface");
                    return;
                }

                PortId = 10002;
                NetClient = IDEForm.Instance.m_pInterface.PortObjectFactory(PortId);
                if(NetClient == null)
                {
                    ApplicationLog.Debug("WARNING: UsbLevelMonitor Start failed due to null NetClient");
                    return;
                }

                ApplicationLog.Debug("\nCreate USB Monitor Net Client");
                
                ListenerThread = NetFactory.Instance.CreateMonitorThread(this);
                if(ListenerThread == null)
                {
                    ApplicationLog.Debug("WARNING: UsbLevelMonitor Start failed due to null Monitor Thread");
                    return;
                }

                ApplicationLog.Debug("Create USB Monitor Thread");
                ApplicationLog.Debug("*** Starting UsbLevelMonitor (Direct)Thread: <" + 
                                     ListenerThread.GetHashCode() + ">\n");
                
                // The thread is started before IsConnected is set and before the first request is
                // written, so it is already polling when replies come in.
                ListenerThread.Start();
                
                IsConnected = true;
            }
            
            // Replaces any earlier request; Stop later serializes this same object as the End
            // request.
            LevelMonitorRequest = new LevelMonitorRequest(moduleIDs);
            byte[] packets = LevelMonitorRequest.Serialize(Net.LevelMonitorRequest.RequestType.Start);
            NetClient.Write(packets, (uint)packets.Length);
            ApplicationLog.Debug("SEND_MONITOR_START request\n");
        }

        public override void Stop()
        {
            if(this.IsConnected == false)
                return;
            
            // IsConnected is cleared first, so a second Stop or a later ConnectionLost returns
            // without acting.
            IsConnected = false;
            if(NetClient != null)
            {
                // The End request uses the module list from the last Start and is written before
                // the thread is ended and the client is closed.
                byte[] packets = LevelMonitorRequest.Serialize(Net.LevelMonitorRequest.RequestType.End);
                ApplicationLog.Debug("\nAttempt to SEND_MONITOR_STOP request");
                NetClient.Write(packets, (uint)packets.Length);
            }
            if(ListenerThread != null)
            {
                ApplicationLog.Debug("End USB Monitor Thread");
                ListenerThread.End();
                ListenerThread = null;
            }
            LevelMonitorRequest = null;
            if(NetClient != null)
            {
                ApplicationLog.Debug("Close USB Monitor Net Client\n");
                NetClient.Close();
                NetClient = null;
            }
        }

        public override void TemporaryStart()
        {
        }

        public override void TemporaryStop()
        {
        }

        public override void ThrottleDownMetering()
        {
        }
        #endregion
    }
}
