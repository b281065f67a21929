using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Norvivex.LegoLib;
using Norvivex.Creator;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using LegoLib.Streams.Obfuscation;
using Norvivex.Creator.Nodes.Devices;
using Tftp.Net;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// Singleton class to manage a TftpHost instance.
    /// </summary>
    public class TftpManager
    {
        #region Singleton

        private static TftpManager _instance;

        private TftpManager()
        {
        }

        /// <summary>
        /// Singleton instance of the TftpManager class.
        /// </summary>
        public static TftpManager Instance
        {
            get { return (_instance ?? (_instance = new TftpManager())); }
        }

        #endregion

        #region Events

        /// <summary>
        /// Event fired when a download is starting.
        /// </summary>
        public event EventHandler<DownloadStartingEventArgs> DownloadStarting;

        /// <summary>
        /// Event fired when a download has started.
        /// </summary>
        public event EventHandler<DownloadStartedEventArgs> DownloadStarted;

        /// <summary>
        /// Event fired when a download is complete.
        /// </summary>
        public event EventHandler<DownloadCompletedEventArgs> DownloadCompleted;

        /// <summary>
        /// Event fired for progress reporting.
        /// </summary>
        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressReported;
       
        #endregion

        #region Fields

        private NetworkAddress _networkAddress;
        private TftpHost _tftpServer;
        private Thread _tftpServerThread;
        /// <summary>
        /// Guards _networkAddress, _tftpServer, _tftpServerThread and LocalAddress, so that a stop
        /// and the start after it happen as one step.
        /// </summary>
        private readonly object _lock = new object();

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true if the TFTP server is running; else false.
        /// </summary>
        public bool IsRunning()
        {
            lock (_lock)
            {
                // Both checks run under the lock, so a concurrent Stop cannot null _tftpServer
                // between them.
                return (_tftpServer != null) && (_tftpServer.IsRunning());
            }
        }

        /// <summary>
        /// Starts the TFTP server. 
        /// </summary>
        /// <param name="projectNetworkAddress">NetworkAddress for the project.</param>
        /// <exception cref="AdapterNotFoundException">Thrown if the local machine does not have a valid network adapter for the project.</exception>
        public void Start(NetworkAddress projectNetworkAddress)
        {
            // A null address is accepted only when an earlier call saved one. The server then
            // restarts on the saved address.
            if ((projectNetworkAddress == null) &&
                (_networkAddress == null))
            {
                throw new ArgumentNullException("projectNetworkAddress");
            }

            // Stopping first means that calling Start on a running server rebinds it instead of
            // creating a second host. If StartInternal throws, the server is left stopped.
            lock (_lock)
            {
                //Save this new network address if not null
                if (projectNetworkAddress != null)
                {
                    _networkAddress = projectNetworkAddress;
                }

                //Stop the server if its running
                StopInternal();

                //Start the server
                StartInternal();
            }
        }

        /// <summary>
        /// Stops the TFTP server.  Shuts down the server thread and sockets.
        /// </summary>
        public void Stop()
        {
            lock (_lock)
            {
                StopInternal();
            }
        }

        /// <summary>
        /// Called when the ProjectNetworkAddress changes.
        /// This will cause the TFTP server to shut down, and if it was running, it starts it on a 
        /// new address.
        /// </summary>
        /// <param name="projectNetworkAddress">New project network address.</param>
        public void ProjectNetworkAddressChanged(NetworkAddress projectNetworkAddress)
        {
            if (projectNetworkAddress == null)
            {
                return;
            }

            // ReferenceEquals means a new instance with equal values still restarts the server.
            // The restart happens only while a host exists, so a stopped server stays stopped.
            lock (_lock)
            {
                //If network addresses are different, save it and change the tftp running state if required
                if (!ReferenceEquals(projectNetworkAddress, _networkAddress))
                {
                    //Set it
                    _networkAddress = projectNetworkAddress;

                    //If the server is currently running, shut it down and start back up
                    if (_tftpServer != null)
                    {
                        StopInternal();

                        // If no adapter matches the new address, this throws out of the lock and
                        // leaves the server stopped.
                        StartInternal();
                    }
                }
            }
        }

        /// <summary>
        /// Returns this machine's IP address that is bound to the TFTP server.
        /// </summary>
        public IPAddress LocalAddress { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called internally to start the TFTP server and Event handlers.
        /// </summary>
        private void StartInternal()
        {
            //Get the address we want to bind to
            LocalAddress = GetAddressToBind(_networkAddress);

            //If its null, abort - there is not a valid network adapter
            if (LocalAddress == null)
            {
                // StopInternal has already run, so throwing here leaves no host and LocalAddress
                // null.
                throw new AdapterNotFoundException(
                    "Unable to start TFTP server.  Unable to find a network adapter that supports the project network address.",
                    _networkAddress);
            }

            //Create TFTP server
            _tftpServer = new TftpHost(LocalAddress);

            //Create thread
            _tftpServerThread = new Thread(RunTftpHost);
            _tftpServerThread.Name = "TFTP Manager";
            _tftpServerThread.Priority = ThreadPriority.Highest;
            // As a background thread, a host that is still running does not keep the process alive
            // at exit.
            _tftpServerThread.IsBackground = true;
            _tftpServerThread.Start();
        }

        /// <summary>
        /// Called by TFTP host thread - runs the host.
        /// </summary>
        private void RunTftpHost()
        {
            // Take a local reference to the server
            TftpHost server = _tftpServer;

            // register for some events
            server.DownloadStarting += OnDownloadStarting;
            server.DownloadStarted += OnDownloadStarted;
            server.DownloadProgressReported += OnDownloadProgressReported;
            server.DownloadCompleted += OnDownloadCompleted;

            // run the server synchronously
            server.Run();

            // unregister any events
            server.DownloadStarting -= OnDownloadStarting;
            // Run returns once StopInternal aborts the host. The local copy makes sure these
            // handlers detach from that same host, even though _tftpServer is already null by
            // then.
            server.DownloadStarted -= OnDownloadStarted;
            server.DownloadProgressReported -= OnDownloadProgressReported;
            server.DownloadCompleted -= OnDownloadCompleted;
        }

        /// <summary>
        /// Stops the server socket and thread.
        /// </summary>
        private void StopInternal()
        {
            //Shut down the socket if its running
            if (_tftpServer != null)
            {
                // The host is aborted first so that Run can return on its own. Thread.Abort below
                // then ends the thread only if it has not returned yet.
                _tftpServer.Abort();
                _tftpServer = null;
                LocalAddress = null;
            }

            //Emergency stop the thread if its still running for some reason
            if (_tftpServerThread != null)
            {
                _tftpServerThread.Abort();
                _tftpServerThread = null;
            }
        }

        /// <summary>
        /// Handles when a download is starting.
        /// </summary>
        private void OnDownloadStarting(object sender, DownloadStartingEventArgs e)
        {
            // raise this event
            RaiseEvent(DownloadStarting, e);
        }

        /// <summary>
        /// Handles when a download has started.
        /// </summary>
        private void OnDownloadStarted(object sender, DownloadStartedEventArgs e)
        {
            // raise this event
            RaiseEvent(DownloadStarted, e);
        }

        /// <summary>
        /// Handles progress reporting.
        /// </summary>
        private void OnDownloadProgressReported(object sender, DownloadProgressChangedEventArgs e)
        {
            RaiseEvent(DownloadProgressReported, e);
        }

        /// <summary>
        /// Handles when a download is complete.
        /// </summary>
        private void OnDownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            RaiseEvent(DownloadCompleted, e);
        }

        /// <summary>
        /// Helper method to raises a specified event handler.
        /// </summary>
        protected void RaiseEvent<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                // handler is a copy of the event's delegate taken at the call, so a subscriber
                // removed meanwhile cannot make it null between the check and the call. The sender
                // is this manager, not the host.
                handler(this, args);
            }
        }

        /// <summary>
        /// Returns the IP address to bind the server.
        /// </summary>
        protected static IPAddress GetAddressToBind(NetworkAddress networkAddress)
        {
            // Local network for the project
            IPAddress projectNet = IPAddress.Parse(networkAddress.NetworkAddressPrefix);

            // Convert the project's mask
            IPAddress projectMask = SubnetMask.CreateByNetworkBitCount(networkAddress.GatewayMask);

            // Determine local address from the project's network and mask
            return (LocalNetwork.GetLocalIpAddress(projectNet, projectMask));
        }
        #endregion
    }
}
