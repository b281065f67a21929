using System;
using System.Collections.Generic;
using System.Threading;
using Norvivex.LegoLib;
using System.Collections;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Base for a background listener; a subclass supplies the loop in ListenerThreadMethod and
    /// should check endThread to stop.
    /// </summary>
    public abstract class NetworkListenerThread
    {
        protected Thread listenerThread;
        protected INetworkController networkController;
        protected Queue responseQueue;

        //Internal object for the thread to determine when to shutdown
        protected volatile bool endThread;

        protected abstract void ListenerThreadMethod();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="networkController"></param>
        protected NetworkListenerThread(INetworkController networkController)
        {
            this.networkController = networkController;
        }

        /// <summary>
        /// Readonly boolean to determine if the thread is still running
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Start the Network Thread
        /// </summary>
        public void Start()
        {
            //Check to make sure the thread is not already running. If it is running then it should be killed first.
            if (listenerThread == null)
            {
                //Start up a new thread
                listenerThread = new Thread(ListenerThreadMethod);
                // Running as a background thread means it does not keep the process alive on exit.
                listenerThread.Name = "NetworkListener";
                listenerThread.IsBackground = true;
                // Copies the caller's culture so parsing and formatting on the listener match the
                // thread that started it.
                listenerThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                // A new queue is made only when a new thread is made, so a restart begins with no
                // old responses.
                responseQueue = new Queue();
            }

            //Start the thread
            listenerThread.Start();
            // Set after Start, so a failed start leaves IsRunning false.
            this.IsRunning = true;
        }

        /// <summary>
        /// Kill the network thread (This needs to be done before the application is ended)
        /// </summary>
        public void End()
        {
            // Calling End twice, or before Start, does nothing.
            if (listenerThread != null)
            {
                try
                {
                    // Abort raises ThreadAbortException inside the listener, so its loop may stop
                    // partway through a receive.
                    listenerThread.Abort();
                }
                catch (ThreadStateException tExpt)
                {
                    tExpt.Data.Add("Exception Filter", "ThreadStateException");
                    ApplicationLog.Error(tExpt);
                    ApplicationLog.Debug("Thread Suspended");
                }
                catch (Exception expt)
                {
                    ApplicationLog.Error(expt);
                }

                // Cleared even if Abort threw, so Start can always build a new thread afterwards.
                this.IsRunning = false;
                //Get rid of the refrence to the thread to it can be started again.
                listenerThread = null;
            }
        }

    }
}
