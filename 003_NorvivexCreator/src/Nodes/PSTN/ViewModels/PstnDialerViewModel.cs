/*
 * Backs the PSTN dialer window. Its commands forward make, answer, ignore, end and single-digit
 * dial actions to a PstnCaller, and its properties expose numbers, caller name, status text and a
 * call timer for binding. Caller is assigned from outside after construction, and each caller
 * action does nothing while it is null. Two DispatcherTimers run on the UI thread: one counts call
 * seconds while the display is shown, the other hides that display four seconds after
 * ClearAfterHangup starts it. Caller-ID strings and status updates become CRLF-terminated text in
 * ProcessingOutput and ProcessingStatus.
 */
using System.Windows.Input;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using System.Collections.Generic;
using System;
using Norvivex.Creator.General.ViewModels;
using System.Windows.Threading;

namespace Norvivex.Creator.Nodes.PSTN.ViewModels
{
    public class PstnDialerViewModel : SpViewModel
    {
        ICommand answerCallCommand;
        ICommand ignoreCallCommand;
        ICommand endCallCommand;
        ICommand makeCallCommand;
        ICommand holdCallCommand;
        ICommand singleDigitDialCommand;


        /// <summary>
        /// Each flag is handed by value to its CommandHandler when the command is first read, so a
        /// later change to the field cannot reach an existing command. Only Hold starts out false.
        /// </summary>
        bool canExecuteAnswer = true;
        bool canExecuteIgnore = true;
        bool canExecuteCall = true;
        bool canExecuteEnd = true;
        bool canExecuteHold = false;
        bool canExecutesingleDigitDialCommand = true;

        /// <summary>
        /// Ticks every second to advance ElapsedCallTime while a call is timed.
        /// </summary>
        private DispatcherTimer timer
        {
            get;
            set;
        }
        
        /// <summary>
        /// Fires four seconds after ClearAfterHangup starts it, then stops itself in its tick
        /// handler.
        /// </summary>
        private DispatcherTimer intTM
        {
            get;
            set;
        }

        private string phoneNumFrom;
        private string phoneNumTo;
        private string callerName;
        private DateTime runNow;
        private string processingStatus;
        private string processingOutput;
        private string status;
        /// <summary>
        /// Whole seconds, advanced by one on each tick of timer.
        /// </summary>
        private int elapsedTime;
        private bool isTimerVisible;

        public string DialKey
        {
            get;
            set;
        }

        public DateTime CurrentDateTime
        {
            get { return runNow; }
            private set
            {
                runNow = value;
                NotifyPropertyChanged("CurrentDateTime");
            }
        }

        /// <summary>
        /// Filled by the constructor with four "_" placeholder entries.
        /// </summary>
        public List<string> CallersStatuses
        {
            get;
            set;
        }

        public string ProcessingStatus
        {
            get
            {   return processingStatus;
            }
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
        /// <summary>
        /// A new Status also replaces ProcessingOutput with that text plus CRLF, through the
        /// single-string UpdateCallStatus.
        /// </summary>
        public string Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    NotifyPropertyChanged("Status");
                    this.UpdateCallStatus(status);
                }
            }
        }

        public bool IsTimerVisible
        {
            get
            {
                return isTimerVisible;
            }

            set
            {
                if(isTimerVisible != value)
                {
                    isTimerVisible = value;
                    NotifyPropertyChanged("IsTimerVisible");
                }
            }
        }

        public int IsOnCall
        {
            get;
            set;
        }

        /// <summary>
        /// Sets flags, counter and placeholders before any command is read. Neither timer is
        /// started here.
        /// </summary>
        public PstnDialerViewModel(PstnRx node)
            : base(node)
        {
          
            canExecuteAnswer = true;
            canExecuteIgnore = true;
            canExecuteEnd = true;
            canExecuteCall = true;
            canExecutesingleDigitDialCommand = true;

            this.ElapsedCallTime = 0;

            this.CallersStatuses = new List<string>();
            for (int i = 0; i < 4; i++)
            {
                this.CallersStatuses.Add("_");
            }

            this.IsTimerVisible = false;

            // The field is set directly, so no CurrentDateTime change notice is raised at
            // construction.
            runNow = DateTime.Now;

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += new EventHandler(timer_Tick);

            IsOnCall = 0;

            intTM = new DispatcherTimer();
            intTM.Interval = TimeSpan.FromMilliseconds(4000);
            intTM.Tick += new EventHandler(intTM_Tick);
        }

        /// <summary>
        /// Starts intTM so that the elapsed-time display is hidden four seconds later rather than
        /// at once.
        /// </summary>
        public void ClearAfterHangup(int nSec)
        {
            intTM.Start();
        }

        /// <summary>
        /// Hides the display, then stops so the timer does not fire again every four seconds.
        /// </summary>
        private void intTM_Tick(object sender, EventArgs e)
        {
            this.IsTimerVisible = false;
            intTM.Stop();
        }

        /// <summary>
        /// Cancels a pending hide started by ClearAfterHangup. The elapsed counter timer is left
        /// running or stopped as it was.
        /// </summary>
        public void StopCleanupTimer()
        {
            intTM.Stop();
        }

        /// <summary>
        /// Resets the counter to 0 and shows it. The first increment arrives one second after
        /// Start.
        /// </summary>
        public void StartTimer()
        {
            IsTimerVisible = true;
            this.ElapsedCallTime = 0;

            timer.Start();
        }

        /// <summary>
        /// Hides the display and stops counting, but keeps the last ElapsedCallTime value.
        /// </summary>
        public void StopTimer()
        {
            IsTimerVisible = false;
            timer.Stop();
        }

        /// <summary>
        /// Runs on the dispatcher thread, so the bound property changes there. After 65 ticks the
        /// value is 65.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            this.ElapsedCallTime++;
        }

        /// <summary>
        /// Each command getter builds its CommandHandler on first read and returns the same
        /// instance afterwards.
        /// </summary>
        public ICommand AnswerCallCommand
        {
            get
            {
                if (answerCallCommand == null)
                {
                    answerCallCommand = new CommandHandler(() => this.AnswerCall(),
                    canExecuteAnswer);
                }
                return answerCallCommand;
            }
        }

        public ICommand IgnoreCallCommand
        {
            get
            {
                if (ignoreCallCommand == null)
                {
                    ignoreCallCommand = new CommandHandler(() => this.IgnoreCall(),
                    canExecuteIgnore);
                }
                return ignoreCallCommand;
            }
        }

        public ICommand HoldCallCommand
        {
            get
            {
                if (holdCallCommand == null)
                {
                    holdCallCommand = new CommandHandler(() => this.HoldCall(),
                    canExecuteHold);
                }
                return holdCallCommand;
            }
        }

        /// <summary>
        /// While this is null, every caller action below returns without doing anything.
        /// </summary>
        public PstnCaller Caller
        {
            get;
            set;
        }

        public ICommand EndCallCommand
        {
            get
            {
                if (endCallCommand == null)
                {
                    endCallCommand = new CommandHandler(() => this.EndCall(),
                    canExecuteEnd);
                }
                return endCallCommand;
            }
        }

        public ICommand MakeCallCommand
        {
            get
            {
                if (makeCallCommand == null)
                {
                    makeCallCommand = new CommandHandler(() => this.MakeCall(),
                    canExecuteCall);
                }
                return makeCallCommand;
            }
        }

        public ICommand SingleDigitDialCommand
        {
            get
            {
                if (singleDigitDialCommand == null)
                {
                    this.singleDigitDialCommand = new CommandHandler(() => this.SingleDigitDial(),
                        this.canExecutesingleDigitDialCommand);
                }
                return this.singleDigitDialCommand;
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

        public string CallerName
        {
            get { return callerName; }
            set
            {
                if (callerName != value)
                {
                    callerName = value;
                    NotifyPropertyChanged("CallerName");
                }
            }
        }

        public string PhoneNumFrom
        {
            get { return phoneNumFrom; }
            set
            {
                if (phoneNumFrom != value)
                {
                    phoneNumFrom = value;
                    NotifyPropertyChanged("PhoneNumFrom");
                }
            }
        }

        public string PhoneNumTo
        {
            get { return phoneNumTo; }
            set
            {
                if (phoneNumTo != value)
                {
                    phoneNumTo = value;
                    NotifyPropertyChanged("PhoneNumTo");
                }
            }
        }

        /// <summary>
        /// Writes the dialled number to ProcessingOutput first, then asks the caller to dial it.
        /// The text returned by the caller is not shown.
        /// </summary>
        public void MakeCall()
        {
            if (this.Caller != null)
            {
                this.UpdateCallStatus(this.PhoneNumTo);
                this.Caller.MakePstnCall(this.PhoneNumTo);
            }
        }

        void AnswerCall()
        {
            if (this.Caller != null)
            {
                this.Caller.AnswerPstnCall();
            }
        }

        void IgnoreCall()
        {
            if (this.Caller != null)
            {
                this.Caller.IgnorePstnCall();
            }
        }

        /// <summary>
        /// Stops and hides the elapsed counter only when a caller exists.
        /// </summary>
        void EndCall()
        {
            if (this.Caller != null)
            {
                this.Caller.EndPstnCall();
                this.StopTimer();
            }
        }

        void HoldCall()
        {
        }

        /// <summary>
        /// Sends whatever DialKey holds. The window sets it to a keypad key or "!" just before
        /// calling.
        /// </summary>
        public void SingleDigitDial()
        {
            if (this.Caller != null)
            {
                this.Caller.SendSingleDigitKey(this.DialKey);
            }
        }

        /// <summary>
        /// Replaces the whole output. For example, "123" becomes "123\r\n".
        /// </summary>
        public void UpdateCallStatus(string str)
        {
            this.ProcessingOutput = str + "\r\n";     
        }

        /// <summary>
        /// Rebuilds the output one line per argument, raising a change notice at each step. With no
        /// arguments the output ends empty. A call with three strings resolves to this overload.
        /// </summary>
        public void UpdateCallStatus(params string[] str)
        {
            this.ProcessingOutput = "";

            foreach (string single in str)
            {
                this.ProcessingOutput = this.ProcessingOutput + single + "\r\n";
            }
        }

        /// <summary>
        /// Splits the value on '&amp;' and needs at least three parts. It shows the first three
        /// parts in reverse order, ignores any extra parts, and leaves the output unchanged when
        /// there are fewer than three. For example, "a&amp;b&amp;c" shows c, b and a on three
        /// lines.
        /// </summary>
        public void ReportCallerId(CreatorPropertyEventArgs args)
        {

            string[] caller = args.Property.Value.ToString().Split("&".ToCharArray());
            if (caller.Length >= 3)
            {
                this.UpdateCallStatus(caller[2], caller[1], caller[0]);
            }
        }


        /// <summary>
        /// Same parsing as the event-args overload, applied to a raw string.
        /// </summary>
        public void ReportCallerId(string callerIDString)
        {

            string[] caller = callerIDString.Split("&".ToCharArray());
            if (caller.Length >= 3)
            {
                this.UpdateCallStatus(caller[2], caller[1], caller[0]);
            }
        }

        /// <summary>
        /// Only the exact text "IN CALL" is mapped to "ACTIVE". Any other text, including other
        /// letter case, is kept as given, and every result gets CRLF appended.
        /// </summary>
        public void UpdateProcessingStatus(string str)
        {
            if (str == "IN CALL")
            {
                str = "ACTIVE";
            }

            this.ProcessingStatus = str + "\r\n";
        }

    }
}
