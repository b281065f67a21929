using Norvivex.Creator.General;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Net.USB;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Makes the pieces of a device link: the TCP clients, the communicators and their listener
    /// threads, and the level monitors. An amplifier reached over USB gets the USB forms.
    /// </summary>
    public class NetFactory
    {
        private static readonly NetFactory _instance = new NetFactory();

        public static NetFactory Instance { get { return _instance; } }

        private static bool OverUsb(INetworkDevice device)
        {
            return IDEForm.Instance != null && IDEForm.Instance.m_bUSBMode && device is Gonzo gonzo && gonzo.InUsbMode;
        }

        /// <summary>
        /// The client of a communicator; index 0 is the direct link, 1 the indirect one.
        /// </summary>
        public CreatorNetClient CreateNetClient(DeviceCommunicator communicator, int index)
        {
            return new CreatorTcpClient { Communicator = communicator };
        }

        public CreatorNetClient CreateNetClient(TcpTelemetryCommunicator communicator)
        {
            return new CreatorTcpClient();
        }

        public DeviceCommunicationListenerThread CreateListenerThread(DeviceCommunicator communicator)
        {
            if (communicator is UsbCommunicator)
            {
                return new UsbCommunicatorListenerThread(communicator);
            }
            return new DeviceCommunicationListenerThread(communicator);
        }

        public TcpTelemetryCommunicatorListenerThread CreateListenerThread(TcpTelemetryCommunicator communicator)
        {
            return new TcpTelemetryCommunicatorListenerThread(communicator);
        }

        public LevelMonitorListenerThread CreateMonitorThread(LevelMonitor levelMonitor)
        {
            if (levelMonitor is UsbLevelMonitor)
            {
                return new UsbMonitorListenerThread(levelMonitor);
            }
            return new LevelMonitorListenerThread(levelMonitor);
        }

        /// <summary>
        /// The device's own communicator, or the USB one for an amplifier on USB.
        /// </summary>
        public DeviceCommunicator CreateCommunicator(INetworkDevice device)
        {
            if (OverUsb(device))
            {
                return new UsbCommunicator(device);
            }
            return device.CreateCommunicator();
        }

        public LevelMonitor CreateLevelMonitor(NetworkNode dsp)
        {
            if (OverUsb(dsp))
            {
                return new UsbLevelMonitor(dsp);
            }
            return new LevelMonitor(dsp);
        }
    }
}
