/*
 * Carries device messages over a port object of the main window's USB interface instead of a
 * network socket. Open asks the interface for a port object keyed by a port number, then starts a
 * listener thread that the send methods read replies from. Each send method opens a connection on
 * demand before writing. Direct messages use the device's IP port and are matched to their request
 * by main command. Indirect and delimited messages use the indirect port and take the listener's
 * next indirect reply. Disconnect ends the listener, closes the port object and returns it to the
 * interface.
 */
using System;
using System.Text;
using Norvivex.LegoLib;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Net.USB
{
    /// <summary>
    /// Device link over the USB interface of the main window: a port object of the interface
    /// takes the place of the TCP client. The direct link uses the device's IP port number as USB
    /// port, the indirect link its indirect port (9009), as on the network.
    /// </summary>
    public class UsbCommunicator : DeviceCommunicator
    {
        public UsbCommunicator(INetworkDevice device) : base(device)
        {
        }

        public UsbClient NetClient { get; private set; }

        public ushort PortId { get; private set; }

        private bool Open(int port)
        {
            if (IsConnected)
            {
                return true;
            }
            if (IDEForm.Instance.m_pInterface == null)
            {
                ApplicationLog.Debug("WARNING: UsbCommunicator connect failed due to null UsbInterface");
                return false;
            }

            // PortId is set before the factory call, so Disconnect later destroys the port object
            // under the same ID it was created with.
            PortId = (ushort)port;
            NetClient = IDEForm.Instance.m_pInterface.PortObjectFactory(PortId);
            if (NetClient == null)
            {
                return false;
            }

            ListenerThread = NetFactory.Instance.CreateListenerThread(this);
            ListenerThread.Start();
            // The link is marked connected only once a port object exists and its listener runs; a
            // failed Open leaves IsConnected false, so the next send tries again.
            IsConnected = true;
            return true;
        }

        public override bool Connect()
        {
            return Open(MyDevice.IPPort);
        }

        public override void ConnectIndirect()
        {
            Open(MyDevice.IndirectPort);
        }

        public override void Disconnect()
        {
            if (!IsConnected)
            {
                return;
            }
            // Cleared first, so a second call returns at once.
            IsConnected = false;
            if (ListenerThread != null)
            {
                ListenerThread.End();
                ListenerThread = null;
            }
            if (NetClient != null)
            {
                NetClient.Close();
                if (IDEForm.Instance.m_pInterface != null)
                {
                    IDEForm.Instance.m_pInterface.DestroyPortObject(PortId);
                }
                NetClient = null;
            }
        }

        private void Write(string text, byte[] extension)
        {
            // The text goes out as ASCII; the extension bytes, when sent, follow in a second
            // write, and a negative result from either write throws.
            byte[] data = Encoding.ASCII.GetBytes(text);
            if (NetClient.Write(data, (uint)data.Length) < 0)
            {
                throw new Exception("USB write failed");
            }
            if (extension != null && NetClient.Write(extension, (uint)extension.Length) < 0)
            {
                throw new Exception("USB write failed");
            }
        }

        public override ActionMessage SendMessage(ActionMessage sendMess)
        {
            if (!IsConnected && !Connect())
            {
                throw new Exception(sendMess.Command.Name + " : Send Message Error");
            }

            Write(sendMess.Serialize(), sendMess.Command.SendExtensionParameters ? sendMess.Command.ExtensionParameters : null);
            if (!sendMess.Command.NeedsResponse)
            {
                return null;
            }

            // Replies of another main command (late answers) are skipped.
            while (true)
            {
                // Null results and replies whose main command differs from the request are
                // dropped, and the wait starts again with the same timeout.
                ActionMessage response = ListenerThread.ReceiveResponseData(sendMess.Command.ReceiveTimeout);
                if (response != null && response.Command.Main == sendMess.Command.Main)
                {
                    return response;
                }
            }
        }

        public override string SendIndirectMessage(ActionMessage sendMess)
        {
            if (!IsConnected)
            {
                ConnectIndirect();
            }

            Write(sendMess.SerializeIndirect(), sendMess.Command.SendExtensionParameters ? sendMess.Command.ExtensionParameters : null);
            if (!sendMess.Command.NeedsResponse)
            {
                return null;
            }
            string response = ListenerThread.ReceiveIndirectResponseData(sendMess.Command.ReceiveTimeout);
            // Reset after each indirect reply so the listener's multi-reply mode does not carry
            // into the next request.
            ListenerThread.MultiReply = false;
            return response;
        }

        public override string SendDelimitedMessage(string payload, bool addLeft, bool addRight, bool needsResponse)
        {
            if (!IsConnected)
            {
                ConnectIndirect();
            }

            // 0x02 and 0x03 are the STX and ETX frame markers. For example, payload "A" with both
            // flags set is written as the three bytes 02 41 03.
            Write((addLeft ? "\x02" : "") + payload + (addRight ? "\x03" : ""), null);
            return needsResponse ? ListenerThread.ReceiveIndirectResponseData(600) : null;
        }
    }
}
