/*
 * Abstract base for the links that talk to a network device. Subclasses supply connecting,
 * disconnecting and the three ways of sending messages. The base holds the connection flag, the
 * target device, progress-reporting values and an optional listener thread. Response access and
 * sweep control are passed through to that thread when it exists.
 */
using System.Collections;

namespace Norvivex.Creator.Net
{
    public abstract class DeviceCommunicator
    {
        public abstract bool Connect();

        public abstract void ConnectIndirect();

        public abstract void Disconnect();

        public abstract string SendIndirectMessage(ActionMessage sendMess);

        public abstract ActionMessage SendMessage(ActionMessage sendMess);

        public abstract string SendDelimitedMessage(string payload, bool addLeft, bool addRight, bool needsResponse);

        /// <summary>
        /// ResponseQueue and SetSweepState both go through this thread, and both do nothing harmful
        /// when it is null.
        /// </summary>
        protected DeviceCommunicationListenerThread ListenerThread;

        protected Nodes.Devices.IProgress ProgressBar;

        protected int ProgressBarCurrValue;

        protected double ProgressBarIncrement;

        protected double ProgressBarValue;

        protected DeviceCommunicator(Nodes.Devices.INetworkDevice dsp)
        {
            this.IsConnected = false;
            this.MyDevice = dsp;
        }

        /// <summary>
        /// With this constructor MyDevice stays null until a subclass sets it.
        /// </summary>
        protected DeviceCommunicator()
        {
            this.IsConnected = false;
        }

        /// <summary>
        /// Returns null when there is no listener thread or when the thread has no queue.
        /// </summary>
        public Queue ResponseQueue
        {
            get
            {
                if (this.ListenerThread != null && this.ListenerThread.ResponseQueue != null)
                {
                    return this.ListenerThread.ResponseQueue;
                }
                else
                {
                    return null;
                }
            }
        }

        public CreatorNetClient CreatorNetClient { get; protected set; }

        public bool IsConnected { get; protected set; }

        public Nodes.Devices.INetworkDevice MyDevice { get; protected set; }

        /// <summary>
        /// Only stores the values; any subclass that reports progress advances ProgressBarValue by
        /// ProgressBarIncrement.
        /// </summary>
        public void SetProgressProperties(Nodes.Devices.IProgress progressBar, double startingValue, double increment)
        {
            this.ProgressBar = progressBar;
            this.ProgressBarValue = startingValue;
            this.ProgressBarIncrement = increment;
        }

        /// <summary>
        /// Does nothing when no listener thread has been set.
        /// </summary>
        public void SetSweepState(bool isOn)
        {
            if (this.ListenerThread != null)
            {
                this.ListenerThread.SetSweepState(isOn);
            }
        }
    }
}
