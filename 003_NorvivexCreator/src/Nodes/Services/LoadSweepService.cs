/*
 * Runs a background thread for the one registered load monitor form. Every interval milliseconds
 * it either fetches the sweep data, when the form reports it ready, or sends the form a progress
 * tick count. Once ticks times interval exceeds timeout, every later tick reports a timeout to the
 * form, unless IDEForm says the sweep is being cancelled, which ends the thread. Otherwise the
 * thread keeps looping until End aborts it. Registering a form restarts the thread, and only the
 * registered form can unregister.
 */
namespace Norvivex.Creator.Nodes.Services
{
    using System;
    using System.Threading;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Nodes.Devices.Views;
    using Norvivex.LegoLib;

    class LoadSweepService
    {
        private static LoadSweepService instance;
        private LoadMonitorForm form;
        private int interval = 500;
        private int progress;
        private int timeout = 20000;

        protected Thread Thread;

        public static LoadSweepService Instance
        {
            get { return instance ?? (instance = new LoadSweepService()); }
        }

        public int Interval
        {
            set { this.interval = value; }
            get { return this.interval; }
        }

        public int Timeout
        {
            set { this.timeout = value; }
            get { return this.timeout; }
        }

        public void End()
        {
            ApplicationLog.Debug(">>> LoadSweepService: End Thread");
            // Abort followed by Join waits for the thread to stop; a ThreadStateException is
            // logged. The reference is cleared in every case.
            if (this.Thread != null && this.Thread.IsAlive)
            {
                try
                {
                    this.Thread.Abort();
                    this.Thread.Join();
                }
                catch (ThreadStateException ex)
                {
                    ex.Data.Add("Exception Filter", "ThreadStateException");
                    ApplicationLog.Error(ex);
                    ApplicationLog.Debug("LoadSweepServiceThread Suspended");
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }

            this.Thread = null;
        }

        /// <summary>
        /// Replaces any earlier form and restarts the sweep from zero progress; a null form is
        /// ignored.
        /// </summary>
        public void RegisterDevice(LoadMonitorForm form)
        {
            if (form == null)
            {
                return;
            }

            this.form = form;

            ApplicationLog.Debug(">>> LoadSweepService: RegisterDevice [" + form.OwnerGonzo.LabelString + "]");
            this.Start();
        }

        public void Start()
        {
            ApplicationLog.Debug(">>> LoadSweepService: Start Thread");
            if (this.Thread != null && this.Thread.IsAlive)
            {
                this.End();
            }

            if (this.Thread == null || !this.Thread.IsAlive)
            {
                this.Thread = new Thread(this.ListenerThreadMethod);
                this.Thread.Name = "LoadSweepThread";
                this.Thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                this.Thread.IsBackground = true;
            }

            // A running sweep is ended first and a finished Thread object is replaced, so each
            // start runs on a fresh Thread.
            this.Thread.Start();
        }

        public void UnregisterDevice(LoadMonitorForm form)
        {
            // Only the form currently registered can stop the sweep; the form reference is left in
            // place.
            if (this.form != form)
            {
                return;
            }

            ApplicationLog.Debug(">>> LoadSweepService: UnregisterDevice [" + form.OwnerGonzo.LabelString + "]");
            this.End();
        }

        private void CheckForDone()
        {
            if (this.form == null)
            {
                return;
            }

            if (this.form.LoadSweepDataReady)
            {
                // The flag is cleared before fetching, so one ready signal triggers one fetch.
                this.form.LoadSweepDataReady = false;

                ApplicationLog.Debug(">>> LoadSweepService: CheckForDone - DONE");
                this.form.GetLoadSweepData();
            }
            else
            {
                ApplicationLog.Debug(">>> LoadSweepService: CheckForDone - Not Ready Yet");
                this.form.UpdateLoadSweepProgress(this.progress);
            }
        }

        private void ListenerThreadMethod()
        {
            // Reset on every start, since the thread is created anew each time.
            this.progress = 0;

            while (true)
            {
                Thread.Sleep(this.interval);

                this.progress++;

                this.CheckForDone();

                // Interval and timeout are read on every tick. With the defaults of 500 and 20000,
                // the first timeout report comes at tick 41 (20500 ms).
                if ((this.progress * this.interval) > this.timeout)
                {
                    ApplicationLog.Debug(">>> LoadSweepService: LoadSweepTimeoutReached");
                    if (IDEForm.Instance.isCancellingSweep)
                    {
                        ApplicationLog.Debug(">>> LoadSweepService: Ignore LoadSweepTimeoutReached since sweep already cancelled");
                        return;
                    }

                    this.form.LoadSweepTimeoutReached();
                }
            }
        }
    }
}
