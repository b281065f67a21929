using System;
using Norvivex.LegoLib;
using System.Windows.Forms;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices
{
    public interface INetworkDevice
    {
        /// <summary>
        /// Network identity of the device as text; GatewayMask is held as an int, not a dotted
        /// string.
        /// </summary>
        string LabelString { get; set; }
        string IPAddress { get; set; }
        int GatewayMask { get; set; }
        string Gateway { get; set; }
        string MacAddress { get; set; }
        int IPPort { get; }
        bool IsConnected { get; }
        /// <summary>
        /// CreateCommunicator builds the communicator; this property holds the one in use, and a
        /// firmware updater uses it.
        /// </summary>
        DeviceCommunicator Communicator { get; set; }
        int IndirectPort { get; set; }

        /// <summary>
        /// Connect reports success as bool; ConnectIndirect returns nothing and uses IndirectPort.
        /// </summary>
        bool Connect();
        void Disconnect();
        void ConnectIndirect();
        /// <summary>
        /// Flashes the named file, reporting through progressDisplay, and returns a message string.
        /// </summary>
        string RequestFlash(string fileName, IProgress progressDisplay);
        string GetDeviceTypeString();


        /// <summary>
        /// Create DeviceCommunicator
        /// </summary>
        /// <returns>
        /// concrete instance of DeviceCommunicator that can be used for networking device
        ///   by an instance of FirmwareUpdater
        /// </returns>
        DeviceCommunicator CreateCommunicator();

        /// <summary>
        /// Raised when the device connects or disconnects.
        /// </summary>
        event EventHandler OnConnect;
        event EventHandler OnDisconnect;
    }

    /// <summary>
    /// interface for DanteDevice's log progress display
    /// </summary>
    public interface IProgress
    {
        /// <summary>
        /// Set updates the label and the progress value in one call.
        /// </summary>
        void Set(string label, int progress);
        void SetLabel(string label);
        void SetProgressBarStyle(ProgressBarStyle style);
        void SetValue(int progress);
        void SetProgressBarMarqueeAnimationSpeed(int speed);
        void Reset();
        void SetWidth(int width);
        void SetTitle(string text);
        void Refresh();
    }
}
