using System;
using System.Diagnostics;
using System.Threading;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Service used to check for updates on a property without having to overwrite the
    /// NetInterface
    /// </summary>
    internal class SpinnerService
    {
        /// <summary>
        /// Protected Field for the spinner thread.
        /// </summary>
        protected Thread SpinnerThread;

        /// <summary>
        /// Created lazily on first access, without locking.
        /// </summary>
        private static SpinnerService instance;

        /// <summary>
        /// Set just before each poll and cleared by FromUpdate, so the next setter call can tell a
        /// spinner refresh from a user edit.
        /// </summary>
        private bool doingUpdate;
        private string previousValueString = string.Empty;
        private CreatorProperty spinnerProperty;

        // Singleton
        public static SpinnerService Instance
        {
            // For singleton
            get { return instance ?? (instance = new SpinnerService()); }
        }

        /// <summary>
        /// For the sake of multiple threads, ending should be done on the same thread it is started
        /// </summary>
        public void End()
        {
            if (SpinnerThread != null)
            {
                if (SpinnerThread.IsAlive)
                {
                    try
                    {
                        // Occasionally throws an InvalidOperationException, even when on the proper thread.
                        SpinnerThread.Abort();
                        SpinnerThread.Join();
                    }
                    catch (ThreadStateException ex)
                    {
                        ex.Data.Add("Exception Filter", "ThreadStateException");
                        ApplicationLog.Error(ex);
                        ApplicationLog.Debug("SpinnerThread Suspended");
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                }
            }

            // always null the thread
            this.SpinnerThread = null;
        }

        /// <summary>
        /// Reading also clears the flag, so this returns true at most once per poll.
        /// </summary>
        public bool FromUpdate()
        {
            var isDoingUpdate = this.doingUpdate;
            this.doingUpdate = false;
            return isDoingUpdate;
        }

        public bool IsSpinning(CreatorProperty property)
        {
            return Equals(property, this.spinnerProperty);
        }

        /// <summary>
        /// To register only one thread at a time
        /// </summary>
        /// <param name="property">Creator prop</param>
        public void RegisterDevice(CreatorProperty property)
        {
            // Only one property spins at a time. A second registration is ignored until the
            // current one is unregistered.
            if (this.spinnerProperty != null)
            {
                return;
            }

            if (property == null)
            {
                return;
            }

            // The thread starts before the property is assigned. Its first poll comes only after a
            // 500 ms sleep, and UpdateProperty ignores a null property.
            this.Start();

            this.spinnerProperty = property;
        }

        public void Start()
        {
            // A thread is created only when none exists. End resets the field to null so the next
            // Start builds a fresh one.
            if (this.SpinnerThread == null)
            {
                this.SpinnerThread = new Thread(this.ListenerThreadMethod)
                                        {
                                            Name = "SpinnerThread",
                                            CurrentCulture = Thread.CurrentThread.CurrentCulture,
                                            IsBackground = true
                                        };
            }

            this.SpinnerThread.Start();
        }

        /// <summary>
        /// unregister the first time
        /// </summary>
        /// <param name="property">Creator Prop</param>
        public void UnregisterDevice(CreatorProperty property)
        {
            // only unregister the supposed device
            if (!ReferenceEquals(this.spinnerProperty, property))
            {
                return;
            }

            if (property == null)
            {
                return;
            }

            // Stopping the thread first keeps the loop from polling alongside the final check
            // below.
            this.End();

            // force a last check
            this.UpdateProperty();
            // The current value is re-applied with ForceUpdate raised, which is lowered again so
            // later SetValue calls run normally.
            this.spinnerProperty.ForceUpdate = true;
            this.spinnerProperty.SetValue(this.spinnerProperty.GetValue());
            this.spinnerProperty.ForceUpdate = false;

            this.spinnerProperty = null;
        }

        private void ListenerThreadMethod()
        {
            while (true)
            {
                // Polls twice a second.
                Thread.Sleep(500);
                this.UpdateProperty();
            }
        }

        private void UpdateProperty()
        {
            if (this.spinnerProperty == null)
            {
                return;
            }

            // hack to tell the difference of update and setvalue in DSP
            // since the DSP refreshes are indirectly set through setvalues on the UI
            this.doingUpdate = true;
            var currentValueString = this.spinnerProperty.GetValueString();
            // A send happens only when the value's string form differs from the last one sent.
            if (this.previousValueString != currentValueString)
            {
                IDEForm.Instance.SendPropertyParameter(this.spinnerProperty);
                this.previousValueString = currentValueString;
            }
        }
    }
}
