using System;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Hands the messages that a device sends on its own (module change notices, standby and
    /// output fault notices, telemetry) from a listener thread to the main window's thread.
    /// </summary>
    public class ReceivedMessageProcessor
    {
        public void ReceiveMessage(ActionMessage message, INetworkDevice device)
        {
            Post(() => IDEForm.Instance.ReceiveMessage(message, device));
        }

        /// <summary>
        /// Notices about the whole unit (standby, output faults, load test) rather than a module.
        /// </summary>
        public void ReceiveDeviceLevelMessage(ActionMessage message, INetworkDevice device)
        {
            Post(() => IDEForm.Instance.ReceiveMessage(message, device));
        }

        public void ReceiveTelemetryMessage(string message, INetworkDevice device)
        {
            Post(() => IDEForm.Instance.ReceiveTelemetryMessage(message, device));
        }

        private static void Post(Action action)
        {
            var form = IDEForm.Instance;
            if (form == null || form.IsDisposed)
            {
                return;
            }
            if (form.InvokeRequired)
            {
                form.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
