/*
 * Base for a Shure microphone node driven over a TCP connection. Commands may be enqueued from any
 * thread under a lock. A WinForms timer ticks every 300 ms on the UI thread: it pings the device,
 * disconnects if the ping fails, parses every queued TCP response, then sends all pending
 * commands. InitializeConnection must succeed first, because it creates the queue and timer;
 * before that, enqueued commands are dropped. Derived classes supply the initial data requests,
 * handling of non-identify replies, extra command types and the device window.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Interop;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Endpoints;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    public abstract class ShureMicBase : SmartNode
    {
        /// <summary>
        /// Wait after a successful connect before RequestInitialData runs, so the timer is already
        /// draining the queue it fills.
        /// </summary>
        protected const int InitialDataRequestDelay = 1000; // 1 second
        protected const int QueueTimerInterval = 300; // 300 milliseconds
        private const string ShureIdentify = "FLASH";

        #region Fields
        /// <summary>
        /// Null until InitializeConnection succeeds; every access goes through commandQueueLock
        /// because RequestInitialData runs on a thread-pool continuation while the timer drains on
        /// the UI thread.
        /// </summary>
        protected Queue<ShureCommand> commandQueue;
        protected Timer queueTimer;
        private readonly object commandQueueLock = new object();
        #endregion

        #region Properties
        public int ChannelCount
        {
            // Yields 0 when the node has no channel-count property; the setter then does nothing.
            get
            {
                if (TryGetProperty(PropChannelCount, out var propChannelCount))
                {
                    return Convert.ToInt32(propChannelCount.Value);
                }

                return 0;
            }
            set
            {
                if (TryGetProperty(PropChannelCount, out var propChannelCount))
                {
                    propChannelCount.SetValue(value);
                }
            }
        }
        /// <summary>
        /// The device is controlled on its own Dante interface: its control address (the link's
        /// address) follows its Dante address; another one may be entered afterwards.
        /// </summary>
        public override string DanteIpAddress
        {
            get { return base.DanteIpAddress; }
            set
            {
                base.DanteIpAddress = value;
                IPAddress = DanteIpAddress;
            }
        }
        public bool Identify
        {
            get
            {
                // False both when the property is missing and when its value converts to false.
                return TryGetProperty(Prop_Identify, out var prop) && Convert.ToBoolean(prop.Value);
            }
            set
            {
                if (TryGetProperty(Prop_Identify, out var prop))
                {
                    prop.SetValue(value);
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// The base SendCommand acts only on SetIdentify and GetIdentify; any other type is ignored
        /// unless a derived class overrides SendCommand.
        /// </summary>
        public enum ShureCommandType
        {
            SetIdentify,
            GetIdentify,
            SetPreset,
            GetPreset,
            GetPresetName,
            SetMuteDevice,
            GetMuteDevice,
            SetChannelGain,
            GetChannelGain,
            SetMuteColor,
            GetMuteColor,
            SetUnmuteColor,
            GetUnmuteColor,
            SetMuteFlashing,
            GetMuteFlashing,
            SetUnmuteFlashing,
            GetUnmuteFlashing,
            SetLedState,
            GetLedState,
            SetLedSegState,
            GetLedSegState,
            GetDeviceID,
            GetTxAvailable,
            GetTxStatus,
            SetTxStatus,
            GetTxMuteStatus,
            GetTxButtonStatus,
            GetTxLedStatus,
            SetTxLedStatus
        }

        public const string PropChannelCount = "channelCount";
        public const string PropChannelGain = "inputGain";
        public const string PropDeviceId = "deviceID";
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns Connect's result; on failure no queue or timer is created, so later
        /// EnqueueCommand calls are no-ops.
        /// </summary>
        public virtual bool InitializeConnection()
        {
            var success = Connect();

            if (success)
            {
                lock (this.commandQueueLock)
                {
                    // A fresh queue on each successful connect discards any commands left from an
                    // earlier session.
                    this.commandQueue = new Queue<ShureCommand>();
                }
                
                this.queueTimer = new Timer
                {
                    Interval = QueueTimerInterval
                };
                this.queueTimer.Tick += this.queueTimer_Elapsed;
                this.queueTimer.Start();

                //send requests to initialize UI
                Task.Delay(InitialDataRequestDelay).ContinueWith(_ => this.RequestInitialData());

                //update connected state
                NodeViewModel?.NotifyPropertyChanged("ShureConnected");
            }

            return success;
        }

        protected abstract void RequestInitialData();

        /// <summary>
        /// The silent flag only selects DisconnectSilent over Disconnect. The timer is stopped and
        /// unhooked, but the queue is kept until the next successful connect replaces it.
        /// </summary>
        public virtual void InitializeDisconnection(bool silent = false)
        {
            if (silent)
            {
                DisconnectSilent();
            }
            else
            {
                Disconnect();
            }

            if (this.queueTimer != null)
            {
                this.queueTimer.Stop();
                this.queueTimer.Tick -= this.queueTimer_Elapsed;
            }

            NodeViewModel?.NotifyPropertyChanged("ShureConnected");
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Inverse of ConvertFromShureToCsd; the cast truncates toward zero. Examples: -110 gives
        /// 0, 0 gives 1100, 20 gives 1300, and -0.05 gives 1099 (from 1099.5).
        /// </summary>
        protected static int ConvertFromCsdToShure(double csdValue)
        {
            //percentage to directive writes can have a scaling of: 0, -110 to 20, step 1.
            var value = (int)((csdValue + 110) * 10);
            return value;
        }

        /// <summary>
        /// Examples: 0 gives -110.0, 1100 gives 0.0, 1255 gives 14.5.
        /// </summary>
        protected static double ConvertFromShureToCsd(int shureValue)
        {
            //percentage from directive reads can be expected to have a scaling of: 0, 0 to 130, step .1.
            //so: 0=-110, 130=20
            var value = ((double)shureValue / 10) - 110;
            return value;
        }
        #endregion

        #region Send and Receive

        /// <summary>
        /// The null-conditional drops the command silently when no connection has been initialized.
        /// </summary>
        public void EnqueueCommand(ShureCommand cmd)
        {
            lock (this.commandQueueLock)
            {
                this.commandQueue?.Enqueue(cmd);
            }
        }

        public void EnqueueCommand(ShureCommandType type, string value = null, int index = 0)
        {
            EnqueueCommand(new ShureCommand(type, value, index));
        }

        public void EnqueueCommand(ShureCommandType type, string value, string value2, int index = 0)
        {
            EnqueueCommand(new ShureCommand(type, value, value2, index));
        }


        /// <summary>
        /// Order per tick: liveness check, then response parsing, then sending. Ping.Send is
        /// synchronous, so the tick blocks the UI thread until the reply or the ping's timeout.
        /// </summary>
        protected void queueTimer_Elapsed(object sender, EventArgs e)
        {
            if (IsConnected)
            {
                // Check if host is still responsive to auto-disconnect
                if (!PingHost(IPAddress))
                {
                    // Host is not responding, close the connection
                    Disconnect();
                    if (NodeViewModel != null)
                    {
                        NodeViewModel.NotifyPropertyChanged("ShureConnected");
                    }
                }

                // IsConnected is tested again because a failed ping above may have just
                // disconnected.
                if (IsConnected && this.TcpComm != null && this.TcpComm.ResponseQueue != null)
                {
                    lock (this.TcpComm.ResponseQueue)
                    {
                        var tempQueue = this.TcpComm.ResponseQueue;
                        while (tempQueue.Count > 0)
                        {
                            ParseShureResponse(Convert.ToString(tempQueue.Dequeue()));
                        }
                    }
                }
            }

            // Pending commands are moved to a local queue under the lock, so sending happens
            // outside it. Commands enqueued while sending, including by SendCommand itself, wait
            // for the next tick.
            var queue = new Queue<ShureCommand>();
            lock (this.commandQueueLock)
            {
                if (this.commandQueue != null)
                {
                    while (this.commandQueue.Count > 0)
                    {
                        var cmd = this.commandQueue.Dequeue();
                        queue.Enqueue(cmd);
                    }
                }
            }

            while (queue.Count > 0)
            {
                var cmd = queue.Dequeue();
                SendCommand(cmd);
            }
        }

        /// <summary>
        /// Overrides should fall back to this method so that identify commands keep working.
        /// </summary>
        protected virtual void SendCommand(ShureCommand cmd)
        {
            switch (cmd.Type)
            {
                case ShureCommandType.SetIdentify:
                    SetIdentify(cmd.Value);
                    break;

                case ShureCommandType.GetIdentify:
                    GetIdentify();
                    break;
            }
        }

        /// <summary>
        /// Tick handler for CommandTimer instances: each tick enqueues that timer's stored command.
        /// Ticks from other senders are ignored.
        /// </summary>
        protected void timer_Elapsed(object sender, EventArgs e)
        {
            if (sender is CommandTimer timer)
            {
                EnqueueCommand(timer.Command);
            }
        }

        /// <summary>
        /// Splitting on angle brackets lets one response hold several messages. Example: "&lt; REP
        /// FLASH ON &gt;" trims to "FLASH ON", giving command FLASH, values ["ON"] and index 0.
        /// "&lt; REP 2 X 50 &gt;" gives index 2, command X and values ["50"].
        /// </summary>
        protected void ParseShureResponse(string response)
        {
            var tokens = response.Split('<', '>');

            foreach (var token in tokens)
            {
                if (string.IsNullOrEmpty(token)) continue;

                // "REP" is removed anywhere in the token, not only as a prefix. Repeated spaces
                // yield empty entries that count toward the length checks.
                var ts = token.Replace("REP", string.Empty).Trim().Split(' ');

                // Single-word tokens carry no value and are skipped.
                if (ts.Length < 2) continue;

                string command;
                var values = new List<string>();

                // check for index
                if (int.TryParse(ts[0], out var index) && ts.Length >= 3)
                {
                    command = ts[1];

                    // parameters with index will always have a third part that is the value
                    values.Add(ts[2]);

                    // 4 tokens exist for preset data, capture and pass for reporting
                    if (ts.Length == 4)
                    {
                        values.Add(ts[3]);
                    }
                }
                else
                {
                    command = ts[0];

                    // set the value to the second command element
                    values.Add(ts[1]);
                }

                if (command == ShureIdentify)
                {
                    // Only the exact text "ON" sets Identify true; any other value clears it.
                    Identify = values[0].Equals("ON");
                }
                else
                {
                    // The full split token is passed along, so handlers can read values beyond the
                    // first two.
                    HandleCommand(command, values, index, ts);
                }
            }
        }

        protected abstract void HandleCommand(string command, List<string> values, int index, string[] meterValues);
        #endregion

        /// <summary>
        /// Delegates entirely to the base implementation.
        /// </summary>
        public override void Close()
        {
            //close gui
            base.Close();
        }

        public override void Open()
        {
            base.Open();
        }

        #region Windows GUI
        protected abstract NodeWindow CreateWindowForDevice();

        /// <summary>
        /// Reuses an existing NodeGui; otherwise it builds the device window and wires it up once.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null) return NodeGui;

            var nodeGui = CreateWindowForDevice();
            if (nodeGui != null)
            {
                // Subscribe to the Window Closed event.
                nodeGui.Closed += nodeGui_Closed;

                // Make IDE owner of the GUI            
                var wih = new WindowInteropHelper(nodeGui)
                {
                    Owner = IDEForm.Instance.Handle
                };

                // Enables keyboard input in this modeless WPF window hosted from a WinForms
                // application.
                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(nodeGui);
            }
            return nodeGui;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Raises a change notification for Identify whenever its property changes, so a FLASH
        /// reply parsed above reaches the view.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if (args.Property.Name.Equals(Prop_Identify) && NodeViewModel != null)
            {
                NodeViewModel.NotifyPropertyChanged(nameof(Identify));
            }
        }
        #endregion

        #region Shure Directive Methods

        /// <summary>
        /// The value is inserted as given; for example "ON" sends "&lt; SET FLASH ON &gt;".
        /// </summary>
        public void SetIdentify(string value)
        {
            SendMessage("< SET FLASH " + value + " >");
        }

        public void GetIdentify()
        {
            // The reply comes back as a FLASH response that ParseShureResponse maps onto Identify.
            SendMessage("< GET FLASH >");
        }

        /// <summary>
        /// Returns true only for a Success reply. A PingException yields false, while other
        /// exceptions from Ping.Send reach the caller.
        /// </summary>
        public static bool PingHost(string nameOrAddress)
        {
            var pingable = false;
            var pinger = new Ping();
            try
            {
                var reply = pinger.Send(nameOrAddress);
                if (reply != null)
                {
                    pingable = reply.Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
                // Discard PingExceptions and return false;
            }

            return pingable;
        }

        #endregion
    }
}
