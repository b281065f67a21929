/*
 * Runs a TCP server that takes text blocks pushed by peers and hands each one to an
 * ITcpIpReceiveStringBlock. The constructor resolves the receiver's host name, binds a listener to
 * the chosen address and port, and starts a background thread. That thread accepts one connection
 * at a time and reads until the receiver reports a complete block or the peer closes, then closes
 * the socket. StopListening ends the accept loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net.TCP
{
    public class TcpIpServerReceiver
    {
        private Thread listenerThread;
        public IPAddress IpAddress { get; private set; }
        private readonly TcpListener listener;
        public ITcpIpReceiveStringBlock Receiver { get; private set; }

        public TcpIpServerReceiver(ITcpIpReceiveStringBlock receiver)
        {
            Receiver = receiver;
            try
            {
                IpAddress = null;
                // The loop keeps the last address whose family matches, not the first. If none
                // matches, IpAddress stays null and the TcpListener constructor throws; the catch
                // below logs that, listener stays null and no thread is started.
                IPAddress[] addresses = Dns.GetHostEntry(Receiver.HostName).AddressList;

                foreach (IPAddress address in addresses)
                {
                    if (address.AddressFamily == Receiver.IPAddressFamily)
                    {
                        IpAddress = address;
                    }
                }
                listener = new TcpListener(IpAddress, Receiver.ReceivePort);
                listenerThread = new Thread(Listen)
                {
                    Name = "TcpIpServerReceiverThread",
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    IsBackground = true,
                    Priority = ThreadPriority.Lowest
                };
                listener.Start();
                listenerThread.Start();
            }
            catch (SocketException ex)
            {
                ApplicationLog.Error(ex);
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        /// <summary>
        /// Stopping the listener makes the blocking AcceptSocket in Listen throw a SocketException,
        /// which Listen swallows, so the thread ends. A constructor that failed leaves listener
        /// null, hence the check.
        /// </summary>
        public void StopListening()
        {
            if (listener != null)
            {
                listener.Stop();
            }
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    // Connections are served one after another on this thread, so a second peer
                    // waits in the listen backlog until the current socket is closed.
                    Socket sock = listener.AcceptSocket();
                    try
                    {
                        byte[] bytes = new byte[Receiver.MaxMessageSize];
                        // A Receive that returns 0 means the peer closed. If that happens before
                        // the end check succeeds, the gathered text is never passed to the
                        // receiver.
                        int numBytesRead = sock.Receive(bytes);
                    
                        StringBuilder sb = new StringBuilder();
                        // 	Obtain as much as we can, concatenating as we go
                        while (numBytesRead > 0)
                        {
                            string inString = Receiver.Encoding.GetString(bytes, 0, numBytesRead);
                            Console.WriteLine(inString);
                            sb.Append(inString);
                            // The end check looks at the whole accumulated text, so a terminator
                            // split across two reads is still found.
                            if (Receiver.CheckForStringBlockEnd(sb.ToString()))
                            {
                                Receiver.ReceiveStringBlock(sb.ToString());
                                break;
                            }

                            numBytesRead = sock.Receive(bytes);
                        }
                    }
                    catch (SocketException ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                    finally
                    {
                        sock.Close();
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }
    }
}
