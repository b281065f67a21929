using System;
using System.Windows.Threading;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.VOIP.ViewModels
{
    /// <summary>
    /// The state of a VoIP receive channel's dialer and account status windows: the call status,
    /// the caller ID lines, the call time (counted in seconds while a call is active) and the
    /// channel's account status history.
    /// </summary>
    public class VoipDialerViewModel : SpViewModel
    {
        private readonly DispatcherTimer timer;
        private string processingStatus;
        private string processingOutput;
        private string acctStatus;
        private int elapsedTime;
        private bool isTimerVisible;

        public VoipDialerViewModel(VoipRx node)
            : base(node)
        {
            // Ticks every second while a call is active and adds one to ElapsedCallTime.
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += timer_Tick;
        }

        /// <summary>The device and channel that the dialer's calls go through.</summary>
        public VoipCaller Caller { get; set; }

        /// <summary>The channel number (from 1).</summary>
        public int Index { get; set; }

        /// <summary>The label of the VoIP receive block (the account status history is kept by it).</summary>
        public string LabelString
        {
            get { return Node != null ? Node.LabelString : string.Empty; }
        }

        /// <summary>The channel's account status history, one line each.</summary>
        public string AcctStatus
        {
            get { return acctStatus; }
            set
            {
                if (acctStatus != value)
                {
                    acctStatus = value;
                    NotifyPropertyChanged("AcctStatus");
                }
            }
        }

        public string ProcessingStatus
        {
            get { return processingStatus; }
            set
            {
                if (processingStatus != value)
                {
                    processingStatus = value;
                    NotifyPropertyChanged("ProcessingStatus");
                }
            }
        }

        public string ProcessingOutput
        {
            get { return processingOutput; }
            set
            {
                if (processingOutput != value)
                {
                    processingOutput = value;
                    NotifyPropertyChanged("ProcessingOutput");
                }
            }
        }

        public int ElapsedCallTime
        {
            get { return elapsedTime; }
            set
            {
                if (elapsedTime != value)
                {
                    elapsedTime = value;
                    NotifyPropertyChanged("ElapsedCallTime");
                }
            }
        }

        public bool IsTimerVisible
        {
            get { return isTimerVisible; }
            set
            {
                if (isTimerVisible != value)
                {
                    isTimerVisible = value;
                    NotifyPropertyChanged("IsTimerVisible");
                }
            }
        }

        /// <summary>Starts counting the call time from zero.</summary>
        public void StartTimer()
        {
            IsTimerVisible = true;
            ElapsedCallTime = 0;
            timer.Start();
        }

        /// <summary>Stops counting; the last call time stays shown until the next start.</summary>
        public void StopTimer()
        {
            IsTimerVisible = false;
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            ElapsedCallTime++;
        }

        /// <summary>A property of the block changed: the bindings to it read it again.</summary>
        public void NotifyPropertyChanged(CreatorPropertyEventArgs args)
        {
            if (args != null && args.Property != null)
            {
                NotifyPropertyChanged(args.Property.Name);
            }
        }

        /// <summary>Replaces the output with one line.</summary>
        public void UpdateCallStatus(string str)
        {
            ProcessingOutput = str + "\r\n";
        }

        /// <summary>Replaces the output with one line per argument, in order.</summary>
        public void UpdateCallStatus(params string[] str)
        {
            string output = string.Empty;
            foreach (string single in str)
            {
                output += single + "\r\n";
            }
            ProcessingOutput = output;
        }

        /// <summary>
        /// The caller ID value is "a&amp;b&amp;c": its first three parts show in reverse order, one
        /// per line. A value with fewer parts leaves the output as it is.
        /// </summary>
        public void ReportCallerId(CreatorPropertyEventArgs args)
        {
            string[] caller = Convert.ToString(args.Property.Value).Split('&');
            if (caller.Length >= 3)
            {
                UpdateCallStatus(caller[2], caller[1], caller[0]);
            }
        }

        /// <summary>Shows the call status the device reported, ending in a line break.</summary>
        public void UpdateProcessingStatus(string str)
        {
            ProcessingStatus = str + "\r\n";
        }
    }
}
