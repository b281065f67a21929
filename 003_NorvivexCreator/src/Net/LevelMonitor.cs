using System;
using System.Net;
using Norvivex.Creator.Nodes;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Meter link of one DSP. Start connects a TCP client to the DSP's level monitor port, starts
    /// the listener and sends the request (module ids and interval); the DSP then sends level
    /// packets, which the listener keeps as response bundles in a ring and announces to the main
    /// window by index. The USB link overrides the members.
    /// </summary>
    public class LevelMonitor
    {
        /// <summary>
        /// Number of response bundles kept; the listener's index wraps at this count.
        /// </summary>
        public const int BundleCount = 16;

        /// <summary>
        /// Length of the input and output pin level blocks in a level packet.
        /// </summary>
        public const int PinInfoLength = 64;

        private readonly LevelMonitorResponse[] _bundles = new LevelMonitorResponse[BundleCount];

        public LevelMonitor(NetworkNode dsp)
        {
            MyDsp = dsp;
        }

        public NetworkNode MyDsp { get; private set; }

        public NetworkNode MyESP { get { return MyDsp; } }

        public bool IsConnected { get; protected set; }

        public CreatorTcpClient CreatorTcpClient { get; protected set; }

        protected LevelMonitorListenerThread ListenerThread { get; set; }

        protected LevelMonitorRequest LevelMonitorRequest { get; set; }

        public LevelMonitorResponse GetResponseBundle(int index)
        {
            lock (_bundles)
            {
                return _bundles[((index % BundleCount) + BundleCount) % BundleCount];
            }
        }

        public void SetResponseBundle(LevelMonitorResponse response, int index)
        {
            lock (_bundles)
            {
                _bundles[((index % BundleCount) + BundleCount) % BundleCount] = response;
            }
        }

        /// <summary>
        /// The interval of the running request in milliseconds; the normal one with no request.
        /// </summary>
        public int MeteringInterval()
        {
            var request = LevelMonitorRequest;
            return request == null ? LevelMonitorRequest.NormalMeteringInterval : request.Interval;
        }

        public virtual void Start(int[] moduleIDs)
        {
            if (!IsConnected)
            {
                CreatorTcpClient = new CreatorTcpClient();
                try
                {
                    if (!CreatorTcpClient.ConnectAsync(IPAddress.Parse(MyDsp.IPAddress), MyDsp.LevelMonitorPort).Wait(1000) || !CreatorTcpClient.Connected)
                    {
                        CloseClient();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                    CloseClient();
                    return;
                }

                ListenerThread = NetFactory.Instance.CreateMonitorThread(this);
                ListenerThread.Start();
                IsConnected = true;
            }

            LevelMonitorRequest = new LevelMonitorRequest(moduleIDs);
            Send(LevelMonitorRequest.RequestType.Start);
        }

        public virtual void Stop()
        {
            if (!IsConnected)
            {
                return;
            }

            Send(LevelMonitorRequest.RequestType.End);
            ConnectionLost();
        }

        /// <summary>
        /// Drops the link without asking the DSP to stop.
        /// </summary>
        public virtual void ConnectionLost()
        {
            IsConnected = false;
            if (ListenerThread != null)
            {
                ListenerThread.End();
                ListenerThread = null;
            }
            LevelMonitorRequest = null;
            CloseClient();
        }

        public virtual void AddMonitorModule(int moduleID)
        {
            if (LevelMonitorRequest == null || LevelMonitorRequest.ContainsID(moduleID))
            {
                return;
            }
            LevelMonitorRequest.AddModuleID(moduleID);
            Send(LevelMonitorRequest.RequestType.Start);
        }

        public virtual void RemoveMonitorModule(int moduleID)
        {
            if (LevelMonitorRequest == null || !LevelMonitorRequest.ContainsID(moduleID))
            {
                return;
            }
            LevelMonitorRequest.RemoveModuleID(moduleID);
            Send(LevelMonitorRequest.RequestType.Start);
        }

        public virtual bool ContainsMonitorModules()
        {
            return LevelMonitorRequest != null && LevelMonitorRequest.ContainsAnyIDs();
        }

        public virtual void MaximizeMeterInterval()
        {
            SetInterval(LevelMonitorRequest.MaxMeteringInterval);
        }

        public virtual void ResetMeterInterval()
        {
            SetInterval(LevelMonitorRequest.NormalMeteringInterval);
        }

        /// <summary>
        /// Doubles the interval (the request caps it at the maximum).
        /// </summary>
        public virtual void ThrottleDownMetering()
        {
            if (LevelMonitorRequest != null)
            {
                SetInterval(LevelMonitorRequest.Interval * 2);
            }
        }

        /// <summary>
        /// Pauses the packets but keeps the link.
        /// </summary>
        public virtual void TemporaryStop()
        {
            Send(LevelMonitorRequest.RequestType.End);
        }

        public virtual void TemporaryStart()
        {
            Send(LevelMonitorRequest.RequestType.Start);
        }

        private void SetInterval(int interval)
        {
            if (LevelMonitorRequest == null || LevelMonitorRequest.Interval == interval)
            {
                return;
            }
            LevelMonitorRequest.Interval = interval;
            Send(LevelMonitorRequest.RequestType.Start);
        }

        private void Send(LevelMonitorRequest.RequestType type)
        {
            var request = LevelMonitorRequest;
            var client = CreatorTcpClient;
            if (request == null || client == null || !client.Connected)
            {
                return;
            }

            try
            {
                byte[] packet = request.Serialize(type);
                client.GetStream().Write(packet, 0, packet.Length);
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        private void CloseClient()
        {
            if (CreatorTcpClient != null)
            {
                CreatorTcpClient.Close();
                CreatorTcpClient = null;
            }
        }
    }
}
