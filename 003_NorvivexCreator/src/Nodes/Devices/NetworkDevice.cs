/*
 * Abstract base for nodes that stand for devices on the network: it holds address settings (IP,
 * gateway mask, MAC, ports), connect and disconnect hooks and events, and scan sequences that
 * connect, call an overridable hook, disconnect and call another. Firmware updates run on a new
 * thread handed to a ThreadedUpdateSequencer, with context objects carrying the worker's arguments
 * and a callback that always reports the thread's end to the sequencer. It also draws device state
 * on the node: a red frame while the device is lost and a lazily made Dante domain line under the
 * bottom status text.
 */
using System;
using System.ComponentModel;

using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Define;
using System.IO;
using Norvivex.LegoLib;
using Newtonsoft.Json;

namespace Norvivex.Creator.Nodes.Devices
{
    public abstract class NetworkDevice : AbstractNode, INetworkDevice
    {
        public abstract DeviceCommunicator CreateCommunicator();
        public abstract DeviceTypes DeviceType { get; protected set; }

        /// <summary>
        /// The argument is not used; uniqueness is judged from the device's IP address and gateway
        /// mask.
        /// </summary>
        public override AbstractNode.UniqueCommonAddress ResolveUniquePropCommonAddress(object val)
        {
            return AbstractNode.GenericResolveUniquePropCommonAddress(IPAddress, GatewayMask);
        }

        /// <summary>
        /// Uses the DeviceType to get the string representation (description) of
        /// the type enum.
        /// Used to get the user version of the string.
        /// </summary>
        /// <remarks>
        /// Does reflection! Don't call this in time-critical sections.
        /// </remarks>
        public string GetDeviceTypeString()
        {
            // Looks up the enum member for the current DeviceType and returns its
            // DescriptionAttribute text; a member without one falls back to its name from
            // ToString.
            var curType = typeof(DeviceTypes);
            var enumName = curType.GetField(Enum.GetName(curType, DeviceType));
            var attributes = enumName.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

            return (attributes != null && attributes.Length > 0) ? attributes[0].Description : DeviceType.ToString();
        }

        #region Threaded Update Functionality

        private class DoThreadedUpdateContext
        {
            public DoThreadedUpdateContext(ThreadedUpdateSequencer threadManager, System.Threading.Thread owner, string path, Norvivex.Creator.General.FileVersion currentVersion, string targetVersion, IProgress progress, DoThreadedUpdateComplete callback)
            {
                // Wraps the caller's callback so that ThreadEnded on the sequencer runs after it
                // even if the callback throws.
                Callback = new DoThreadedUpdateComplete((success) =>
                {
                    try
                    {
                        callback(success);
                    }
                    finally
                    {
                        threadManager.ThreadEnded(owner);
                    }
                });
                CurrentVersion = currentVersion;
                Path = path;
                Progress = progress;
                TargetVersion = targetVersion;
            }

            public DoThreadedUpdateComplete Callback { get; private set; }
            public Norvivex.Creator.General.FileVersion CurrentVersion { get; private set; }
            public string Path { get; private set; }
            public IProgress Progress { get; private set; }
            public string TargetVersion { get; private set; }
        }

        /// <summary>
        /// Carries the device with its context, since the thread entry point is static and receives
        /// a single object.
        /// </summary>
        private class SelfDoThreadedUpdateContext
        {
            public SelfDoThreadedUpdateContext(NetworkDevice self, DoThreadedUpdateContext context)
            {
                Context = context;
                Self = self;
            }

            public DoThreadedUpdateContext Context { get; private set; }
            public NetworkDevice Self { get; private set; }
        }

        public delegate void DoThreadedUpdateComplete(bool succeeded);

        /// <summary>
        /// Defaults to off, matching DoThreadedUpdateBody, which returns false until a subclass
        /// supplies the update.
        /// </summary>
        public virtual bool ThreadedUpdateEnabled => false;

        protected virtual bool DoThreadedUpdateBody(string path, IProgress progress, Norvivex.Creator.General.FileVersion currentVersion, string targetVersion)
        {
            return false;
        }

        /// <summary>
        /// Thread entry point; any argument that is not a SelfDoThreadedUpdateContext ends the
        /// thread without doing anything or running the callback.
        /// </summary>
        private static void CallDoThreadedUpdateWorker(object context)
        {
            var selfContext = context as SelfDoThreadedUpdateContext;
            if (selfContext == null) return;
            selfContext.Self.DoThreadedUpdateWorker(selfContext.Context);
        }

        /// <summary>
        /// Exceptions from the update body are swallowed and count as failure. Progress is reset
        /// before the callback runs, so the callback sees a cleared progress display.
        /// </summary>
        private void DoThreadedUpdateWorker(DoThreadedUpdateContext c)
        {
            var success = false;
            try
            {
                success = DoThreadedUpdateBody(c.Path, c.Progress, c.CurrentVersion, c.TargetVersion);
            }
            catch
            {
                success = false;
            }
            finally
            {
                c.Progress.Reset();
                c.Callback(success);
            }
        }

        public void DoThreadedUpdate(ThreadedUpdateSequencer threadManager, string path, Norvivex.Creator.General.FileVersion currentVersion, string targetVersion, IProgress progress, DoThreadedUpdateComplete callback)
        {
            // The method takes an object parameter, so the thread is built with a parameterised
            // start; it is created first because its own context needs the thread to report it
            // ended.
            var thread = new System.Threading.Thread(CallDoThreadedUpdateWorker);
            threadManager.Start(thread, new SelfDoThreadedUpdateContext(this, new DoThreadedUpdateContext(threadManager, thread, path, currentVersion, targetVersion, progress, callback)));
        }

        /// <summary>
        /// Most forms of flashing only allow for a single concurrent flash process.  For those, this method is available which, if 
        /// another flash process is currently executing this will fail.  The flash needs to be initiated at the UI level so that the error condition can
        /// be communicated
        /// </summary>
        public void DoThreadedSingleUpdate(ThreadedUpdateSequencer threadManager, string path, Norvivex.Creator.General.FileVersion currentVersion, string targetVersion, IProgress progress, DoThreadedUpdateComplete callback)
        {
            var thread = new System.Threading.Thread(CallDoThreadedUpdateWorker);
            threadManager.StartSingle(thread, new SelfDoThreadedUpdateContext(this, new DoThreadedUpdateContext(threadManager, thread, path, currentVersion, targetVersion, progress, callback)));
        }

        public class DhcpDisplayConfiguration
        {
            /// <summary>
            /// Shared default with empty labels, returned by every device that does not override
            /// GetDhcpDisplayConfiguration.
            /// </summary>
            public static DhcpDisplayConfiguration Default = new DhcpDisplayConfiguration(string.Empty, string.Empty);

            public DhcpDisplayConfiguration(string dhcp, string ip)
            {
                Dhcp = dhcp;
                Ip = ip;
            }

            public string Dhcp { get; private set; }
            public string Ip { get; private set; }
        }

        /// <summary>
        /// Devices are allowed to specify specific localized names for how they should display their IP information
        /// on the UI and for whether their IP is DHCP or Static
        /// </summary>
        public virtual NetworkDevice.DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
        {
            return DhcpDisplayConfiguration.Default;
        }
        #endregion

        /// <summary>
        /// Both scan methods skip connecting when this returns false.
        /// </summary>
        public virtual bool CanTryConnect()
        {
            return true;
        }

        public virtual ESPAudioIOInfo GetAudioIOInfo(string firmwareVersion)
        {
            return null;
        }

        protected virtual bool InternalDeviceScanNetwork_PostConnect(ScanInfo scanInfo)
        {
            return true;
        }

        protected virtual bool InternalDeviceScanNetwork_PostDisconnect(ScanInfo scanInfo)
        {
            return true;
        }

        /// <summary>
        /// A device that cannot connect counts as scanned (true). Connect's result is not checked;
        /// the post-connect hook decides success, and a false from it returns at once, skipping
        /// Disconnect and the post-disconnect hook.
        /// </summary>
        public bool InternalDeviceScanNetwork(ScanInfo scanInfo)
        {
            if (!CanTryConnect())
            {
                return true;
            }

            Connect();
            if (!InternalDeviceScanNetwork_PostConnect(scanInfo))
            {
                return false;
            }

            Disconnect();
            return InternalDeviceScanNetwork_PostDisconnect(scanInfo);
        }

        protected virtual void InternalNetworkDeviceScan_PostConnect(out ESPHardwareInfo hardwareInfo, out ESPCreatorInfo creatorInfo)
        {
            creatorInfo = null;
            hardwareInfo = null;
        }

        protected virtual void InternalNetworkDeviceScan_PostDisconnect(ESPHardwareInfo hardwareInfo, ESPCreatorInfo creatorInfo)
        {
        }

        /// <summary>
        /// Unlike InternalDeviceScanNetwork, a device that cannot connect returns false here, with
        /// both outputs null.
        /// </summary>
        public bool InternalNetworkDeviceScan(out ESPHardwareInfo hardwareInfo, out ESPCreatorInfo creatorInfo)
        {
            if (!CanTryConnect())
            {
                creatorInfo = null;
                hardwareInfo = null;
                return false;
            }

            Connect();
            InternalNetworkDeviceScan_PostConnect(out hardwareInfo, out creatorInfo);
            // Called while still connected, with an empty firmware string when the hook gave no
            // hardware info; the returned info is not kept, so only what an override does during
            // the call has effect.
            GetAudioIOInfo(hardwareInfo == null ? string.Empty : hardwareInfo.FirmVersion);
            Disconnect();
            InternalNetworkDeviceScan_PostDisconnect(hardwareInfo, creatorInfo);

            // The node label takes the device's own name only when the scan supplied one.
            if (creatorInfo != null && creatorInfo.ESPName != null)
            {
                LabelString = creatorInfo.ESPName;
            }

            return true;
        }

        public virtual bool UsesDHCP
        {
            get { return false; }
        }

        public virtual bool EnableDHCP
        {
            get { return false; }
        }

        public virtual bool EnableVoipControls
        {
            get { return false; }
        }

        public virtual int IndirectPort { get; set; }

        private string __ipaddress;
        public virtual string IPAddress
        {
            get { return __ipaddress; }
            set { __ipaddress = value; }
        }

        public virtual int GatewayMask { get; set; }
        public virtual string Gateway { get; set; }
        public virtual string MacAddress { get; set; }
        public virtual int IPPort { get; set; }
        public virtual bool IsConnected { get; set; }

        public virtual DeviceCommunicator Communicator { get; set; }

        public virtual bool Connect()
        {
            return false;
        }

        public virtual void Disconnect() { }

        public virtual void ConnectIndirect() { }

        /// <summary>
        /// Sets the mask and MAC before the IP address, which goes through SetOutOfNetworkIP so the
        /// out-of-network copy is recorded too.
        /// </summary>
        public virtual void InitializeNetworkDevice(int projectMask, ScanResult newHardware)
        {
            GatewayMask = projectMask;
            MacAddress = newHardware.MacAddress;
            SetOutOfNetworkIP(newHardware.IPAddress);
        }

        public event EventHandler OnConnect;
        public void NotifyConnect()
        {
            if (OnConnect != null)
            {
                OnConnect(this, new EventArgs());
            }
        }

        public event EventHandler OnDisconnect;
        public void NotifyDisconnect()
        {
            if (OnDisconnect != null)
            {
                OnDisconnect(this, new EventArgs());
            }
        }

        protected string OutOfNetworkAddress { get; private set; }

        /// <summary>
        /// IPAddress is virtual, so an override may keep a different value; OutOfNetworkAddress
        /// still holds what was passed, and a mismatch is written to the console.
        /// </summary>
        public void SetOutOfNetworkIP(string outOfNetworkIPAddress)
        {
            OutOfNetworkAddress = outOfNetworkIPAddress;
            IPAddress = outOfNetworkIPAddress;

            if (IPAddress.Equals(outOfNetworkIPAddress) == false)
            {
                Console.WriteLine("In NetworkNode.SetOutOfNetworkIP: Failed to force IP");
            }
        }

        /// <summary>
        /// The default reports "success" without sending anything.
        /// </summary>
        public virtual String RequestFlash(String fileName, IProgress progressDisplay) { return "success"; }

        /// <summary>
        /// Marks the node's frame red while the device is lost on the network, and gives it back
        /// its normal frame colour otherwise.
        /// </summary>
        public void UpdateRectangleColor(bool lost)
        {
            if (Body == null)
            {
                return;
            }
            System.Drawing.Color normal = NodeInfo != null && NodeInfo.FrameInfo != null && NodeInfo.FrameInfo.NormalColor != System.Drawing.Color.Empty
                ? NodeInfo.FrameInfo.NormalColor
                : System.Drawing.Color.Black;
            Body.Pen = new System.Drawing.Pen(lost ? System.Drawing.Color.Red : normal, lost ? 2f : 1f);
        }

        private NodeText danteDomainStatus;

        /// <summary>
        /// The Dante domain line under the bottom status (the footer and, in a managed domain, the
        /// domain name). Made with the bottom status, hidden until the status shows it.
        /// </summary>
        public NodeText DanteDomainStatus
        {
            get
            {
                // Made only once BottomStatus exists, using its font size; before that the
                // property returns null.
                if (danteDomainStatus == null && BottomStatus != null)
                {
                    danteDomainStatus = new NodeText(BottomStatus.FontSize);
                    danteDomainStatus.Visible = false;
                    Add(danteDomainStatus);
                }
                return danteDomainStatus;
            }
        }

        protected override void UpdateBoxObjectsBounds()
        {
            base.UpdateBoxObjectsBounds();
            // Once made, the domain line is placed with its top middle at the bottom status's
            // centre X and bottom edge, so it sits directly below it.
            if (danteDomainStatus != null && BottomStatus != null)
            {
                danteDomainStatus.SetSpotLocation(MiddleTop, new System.Drawing.PointF(BottomStatus.Center.X, BottomStatus.Bottom));
            }
        }
    }
}
