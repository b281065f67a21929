/*
 * Sends device commands over a TCP net client and hands replies back from a listener thread that
 * runs beside the connection. Connect opens a client of kind 0 with a one-second wait, while
 * ConnectIndirect opens a client of kind 1 on the device's indirect port. Each send path shares
 * the same CreatorNetClient and ListenerThread. A send first reconnects if needed, sets timeouts,
 * writes the encoded bytes to the client's stream, and then polls the listener until it gets a
 * reply it accepts. ListenerThread.MultiReply is switched on for one indirect command and switched
 * off when a text reply returns, and progress-bar state is advanced from busy or streaming
 * replies.
 */
#define FX_NETCLIENT

using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net.TCP
{
    public class TcpCommunicator : DeviceCommunicator
    {
        /// <summary>
        /// Used as the send timeout on every delimited send, and as the receive timeout when the
        /// caller gives none.
        /// </summary>
        private const int defaultSendDelimitedTimeout = 6000;

        public TcpCommunicator( INetworkDevice dsp ) : base( dsp )
        {
        }

        /// <summary>
        /// RX-1101M 지원용으로 속성추가
        /// 2015-06-02
        /// </summary>
        public bool StoreAllResponses { get; set; }

        /// <summary>
        /// Set to true only while SendMessage(ActionMessage) is sending a command that needs a
        /// reply or waiting for it. It is set back to false on a write failure, on a receive
        /// failure and on success, so other code can see that a reply is pending.
        /// </summary>
        public bool IsSendingNeedResponseMessage { get; set; }

        /// <summary>
        /// Returns true when already connected. Otherwise a new client must connect within 1000 ms
        /// and report Connected. Only then is the listener started and IsConnected set. Any other
        /// outcome, a timeout, a false Connected or a logged exception, closes and drops the
        /// client, so the method returns false.
        /// </summary>
        public override bool Connect()
        {
            if( !IsConnected )
            {
                CreatorNetClient = NetFactory.Instance.CreateNetClient( this, 0 );

                try
                {
                    if( CreatorNetClient.ConnectAsync( IPAddress.Parse( MyDevice.IPAddress ), MyDevice.IPPort ).Wait( 1000 ) && CreatorNetClient.Connected )
                    {
                        // The listener is created only after the socket is up, because it reads
                        // from this communicator's client.
                        ListenerThread = NetFactory.Instance.CreateListenerThread( this );
                        ListenerThread.Start();

                        IsConnected = true;
                        return true;
                    }
                }
                catch( Exception ex )
                {
                    ApplicationLog.Error( ex );
                }
                // A failed or timed-out attempt falls through to here, so no half-open client is
                // left in CreatorNetClient.
                CreatorNetClient.Close();
                CreatorNetClient = null;
            }

            return IsConnected;
        }

        /// <summary>
        /// Unlike Connect, this does not wait or check the result. The socket connect runs only
        /// when the device has an IP address, yet the listener is started and IsConnected is set to
        /// true either way. There is no try block, so if Connect throws, the exception propagates
        /// before the listener starts and IsConnected stays false.
        /// </summary>
        public override void ConnectIndirect()
        {
            if( !IsConnected )
            {
                CreatorNetClient = NetFactory.Instance.CreateNetClient( this, 1 );
                if( MyDevice != null && !string.IsNullOrEmpty( MyDevice.IPAddress ) )
                {
                    CreatorNetClient.Connect( IPAddress.Parse( MyDevice.IPAddress ), MyDevice.IndirectPort );
                }

                ListenerThread = NetFactory.Instance.CreateListenerThread( this );
                ListenerThread.Start();

                IsConnected = true;
            }
        }

        /// <summary>
        /// IsConnected is cleared first. The listener is then ended before the stream and client
        /// are closed, so it is not left reading a closed socket. Each teardown step logs its own
        /// failure and carries on, so the client is always closed and set to null.
        /// </summary>
        public override void Disconnect()
        {
            if( IsConnected )
            {
                IsConnected = false;

                if( ListenerThread != null )
                {
                    try
                    {
                        ListenerThread.End();
                    }
                    catch( Exception ex )
                    {
                        ApplicationLog.Error( ex );
                    }
                }
                ListenerThread = null;

                try
                {
                    CreatorNetClient.GetStream().Close();
                }
                catch( System.InvalidOperationException ex )
                {
                    ex.Data.Add( "Exception Filter", "InvalidOperationException" );
                    ApplicationLog.Error( ex );
                    ApplicationLog.Debug( "not connected" );
                }
                catch( Exception ex )
                {
                    ApplicationLog.Error( ex );
                }

                if( CreatorNetClient != null )
                {
                    CreatorNetClient.Close();
                }
                CreatorNetClient = null;
            }
        }

        /// <summary>
        /// Uses defaultSendDelimitedTimeout as the receive timeout too.
        /// </summary>
        public override string SendDelimitedMessage( string payload, bool addLeft, bool addRight, bool needsResponse )
        {
            return SendDelimitedMessageWithTimeout( payload, addLeft, addRight, needsResponse, defaultSendDelimitedTimeout );
        }

        public string SendDelimitedMessage( string payload, bool addLeft, bool addRight, bool needsResponse, int receiveTimeout )
        {
            return SendDelimitedMessageWithTimeout( payload, addLeft, addRight, needsResponse, receiveTimeout );
        }

        /// <summary>
        /// Frames the payload with optional control characters, writes it, and, if asked, waits for
        /// a non-empty text reply. If there is no connection, it connects the indirect way. The
        /// send timeout is always the default, and only the receive timeout comes from the caller.
        /// Returns null when the stream cannot be obtained or no reply is wanted.
        /// </summary>
        public string SendDelimitedMessageWithTimeout( string payload, bool addLeft, bool addRight, bool needsResponse, int receiveTimeout )
        {
            if( !IsConnected )
            {
                ConnectIndirect();
            }

            CreatorNetClient.SendTimeout = defaultSendDelimitedTimeout;
            CreatorNetClient.ReceiveTimeout = receiveTimeout;

            NetworkStream stream;
            try
            {
                stream = CreatorNetClient.GetStream();
            }
            catch( Exception ex )
            {
                ApplicationLog.Error( ex );
                return null;
            }

            String response;

            String str = "";
            // The framing uses STX (0x02) and ETX (0x03). For example, payload "ABC" with both
            // flags set becomes "\x02ABC\x03", which is 5 characters.
            if( addLeft )
            {
                str += "\x02";
            }
            str += payload;
            if( addRight )
            {
                str += "\x03";
            }

            Byte[] bytes = CreatorNetClient.Encode.GetBytes( str );

            // Long frames are logged as their length plus the first four and last four characters.
            // A 50-character frame logs str[0..3] and str[46..49]. Frames of 40 characters or
            // fewer are logged in full.
            if( str.Length > 40 )
            {
                int strLength = str.Length;
                ApplicationLog.Debug( "SendDelimitedMessage------>" + CreatorNetClient.RemoteAddress + "(" + CreatorNetClient.RemotePort + "): " + "Length = " + strLength + "; " + "[" + str[0] + str[1] + str[2] + str[3] + "..." + str[strLength - 4] + str[strLength - 3] + str[strLength - 2] + str[strLength - 1] + "]" );
            }
            else
            {
                ApplicationLog.Debug( "SendDelimitedMessage------>" + CreatorNetClient.RemoteAddress + "(" + CreatorNetClient.RemotePort + "): " + str );
            }

            try
            {
                stream.Write( bytes, 0, bytes.Length );
            }
            catch( Exception ex )
            {
                // Write failures are rethrown as a plain Exception that keeps the original as the
                // inner exception and is tagged in Data.
                ex.Data.Add( "Exception type re-thrown", "Exception" );

                throw new Exception( ex.Message, ex );
            }

            if( !needsResponse )
            {
                return null;
            }
            else
            {
                // Loops until the listener returns a non-empty string. Empty results are polled
                // again with the same receive timeout. Any exception ends the loop, with ":
                // SendDelimitedMessage" added to the message.
                while( true )
                {
                    try
                    {
                        response = ListenerThread.ReceiveIndirectResponseData( CreatorNetClient.ReceiveTimeout );
                        if( response != "" )
                        {
                            break;
                        }
                    }
                    catch( Exception ex )
                    {
                        ex.Data.Add( "Exception type re-thrown", "Exception" );

                        // The new exception's inner is the original's inner exception if it has
                        // one, otherwise the original itself, so one wrapping level is removed.
                        throw new Exception( ex.Message + ": SendDelimitedMessage", ex.InnerException ?? ex );
                    }
                }
            }

            ListenerThread.MultiReply = false;
            return response;
        }

        /// <summary>
        /// Sends an ActionMessage in indirect form and returns the raw text reply. The connection
        /// is first checked against the endpoint values the client reports. The wire format depends
        /// on the remote port, and for command 30/2 the reply stream is read as a sequence of
        /// progress messages until a final one arrives.
        /// </summary>
        public override string SendIndirectMessage( ActionMessage sendMess )
        {
            if( !IsConnected )
            {
                ConnectIndirect();
            }

            bool scriptProgressBarAndOta = false;
            // Command Main 30 / Sub 2 puts the listener in MultiReply mode and turns on the
            // progress handling in the reply loop below.
            if( sendMess.Command.Main == 30 && sendMess.Command.Sub == 2 )
            {
                scriptProgressBarAndOta = true;
                ListenerThread.MultiReply = true;
            }

            #region -- disconnet if not connected --
            string localAddress = CreatorNetClient.LocalAddress;
            int localPort = CreatorNetClient.LocalPort;
            string remoteAddress = CreatorNetClient.RemoteAddress;
            int remotePort = CreatorNetClient.RemotePort;

            // A null address or a zero port means the socket is not really connected, even if
            // IsConnected says it is. The link is rebuilt with the direct Connect and the
            // endpoints are read again.
            if( localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0 )
            {
                Disconnect();
                Connect();

                localAddress = CreatorNetClient.LocalAddress;
                localPort = CreatorNetClient.LocalPort;
                remoteAddress = CreatorNetClient.RemoteAddress;
                remotePort = CreatorNetClient.RemotePort;
            }

            // If one rebuild still leaves no valid endpoints, the send is abandoned with the
            // command name in the message.
            if( !IsConnected || localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0 )
            {
                throw new Exception( sendMess.Command.Name + " : Send Message Error" );
            }
            #endregion

            // The message's sender and receiver are stamped with the live socket endpoints before
            // it is serialized, so the serialized text carries the current ports.
            sendMess.Sender.IPAddress = localAddress;
            sendMess.Sender.Port = localPort;

            sendMess.Receiver.IPAddress = remoteAddress;
            sendMess.Receiver.Port = remotePort;

            CreatorNetClient.SendTimeout = sendMess.Command.SendTimeout;
            CreatorNetClient.ReceiveTimeout = sendMess.Command.ReceiveTimeout;

            NetworkStream stream;
            try
            {
                stream = CreatorNetClient.GetStream();
            }
            catch( Exception ex )
            {
                ApplicationLog.Error( ex );
                return null;
            }

            String response;

            String messageAscii = "";
            // Port 9009 gets the whole message serialized, and port 9802 gets only the command.
            // Any other remote port leaves messageAscii empty, so zero bytes are written.
            if( remotePort == 9009 )
            {
                messageAscii = sendMess.SerializeIndirect();
            }
            else if( remotePort == 9802 )
            {
                messageAscii = sendMess.Command.SerializeIndirect();
            }

            Byte[] bytes = CreatorNetClient.Encode.GetBytes( messageAscii );
            ApplicationLog.Debug( "SendDataIndirect------>" + sendMess.Receiver.IPAddress + "(" + sendMess.Receiver.Port + "): " + messageAscii );

            try
            {
                stream.Write( bytes, 0, bytes.Length );
            }
            catch( Exception ex )
            {
                ex.Data.Add( "Exception type re-thrown", "Exception" );

                throw new Exception( ex.Message, ex );
            }

            // Extension parameters are raw bytes written straight after the encoded text, with no
            // encoding.
            if( sendMess.Command.SendExtensionParameters )
            {
                try
                {
                    stream.Write( sendMess.Command.ExtensionParameters, 0, sendMess.Command.ExtensionParameters.Length );
                }
                catch( Exception ex )
                {
                    ex.Data.Add( "Exception type re-thown", "Exception" );

                    throw new Exception( ex.Message, ex );
                }
            }

            if( !sendMess.Command.NeedsResponse )
            {
                return null;
            }
            else
            {
                while( true )
                {
                    try
                    {
                        response = ListenerThread.ReceiveIndirectResponseData( sendMess.Command.ReceiveTimeout );

                        // In 30/2 mode, a reply containing "FAIL" ends the wait. A non-empty reply
                        // without "POK" counts as progress and the loop continues. A reply with
                        // "POK" falls through to the normal non-empty check and ends the wait.
                        // Empty replies are polled again.
                        if( scriptProgressBarAndOta )
                        {
                            if( response != "" && response.Contains( "FAIL" ) )
                            {
                                break;
                            }
                            else
                            {
                                if( response != "" && !response.Contains( "POK" ) )
                                {
                                    // ScriptProgressBar를 여기서 보여준다. 시간이 오래걸리는 부분이다.
                                    if( ProgressBar != null )
                                    {
                                        // ProgressBarValue is a running fraction. It is turned
                                        // into a whole percentage, capped at 100, and drawn only
                                        // when it changes. With an increment of 0.25, the bar
                                        // shows 25, 50, 75 and 100, and a fifth reply computes
                                        // 125, which is clamped to 100 and not redrawn.
                                        ProgressBarValue += ProgressBarIncrement;

                                        int value = (int)( 100 * ProgressBarValue );
                                        if( value > 100 )
                                        {
                                            value = 100;
                                        }
                                        if( value != ProgressBarCurrValue )
                                        {
                                            ProgressBar.SetValue( value );
                                            ProgressBar.Refresh();

                                            ProgressBarCurrValue = value;
                                        }
                                    }

                                    continue;
                                }
                            }
                        }

                        if( response != "" )
                        {
                            break;
                        }
                    }
                    catch( Exception ex )
                    {
                        ex.Data.Add( "Exception type re-thrown", "Exception" );

                        throw new Exception( ex.Message + ": " + sendMess.Command.Name, ex.InnerException ?? ex );
                    }
                }
            }

            ListenerThread.MultiReply = false;
            return response;
        }

        /// <summary>
        /// Sends a serialized ActionMessage and returns the first reply whose Command.Main matches
        /// and that is not busy. Returns null when the stream is unavailable or no reply is wanted.
        /// Before sending, it may wait for a DDM status fetch on the node and may override the
        /// sender port after an auto-reconnect. Busy replies are shown on the progress window.
        /// </summary>
        public override ActionMessage SendMessage( ActionMessage sendMess )
        {
            if( !IsConnected )
            {
                Connect();
            }

            #region -- disconnet if not connected --
            // Only commands that need a reply wait for the fetch. DigitalCardInfoReq is exempt and
            // is sent at once.
            if( MyDevice is NetworkNode
                && sendMess != null
                && sendMess.Command != null
                && sendMess.Command.Name != null 
                && sendMess.Command.NeedsResponse 
                && !( sendMess.Command.Name.Equals( Command.DigitalCardInfoReq.Name ) ) )
            {
                int innerWaitIndex = 0;
                NetworkNode yDevice = (NetworkNode)MyDevice;

                // *** DDM status is being acquired. Sending command is postponed.
                while( yDevice.IsGettingDdmStatus )
                {
                    // The counter passes 0 through 10 and sleeps each time, so the check breaks on
                    // the twelfth pass. That is 11 sleeps of 300 ms, about 3.3 s, after which the
                    // command is logged and sent anyway.
                    if( innerWaitIndex++ > 10 )
                    {
                        ApplicationLog.Debug( "DDM status is being acquired. " + sendMess.Command.Name + " has exceeded the waiting time." );
                        break;
                    }

                    Thread.Sleep( 300 );
                }
            }
            #endregion

            // The connection is checked again because it may have dropped during the DDM wait.
            if( !IsConnected )
            {
                Connect();

                ApplicationLog.Debug( "Device is disconnected, so it reconnects before sending the message." );
            }

            #region -- disconnet if not connected --
            string localAddress = CreatorNetClient.LocalAddress;
            int localPort = CreatorNetClient.LocalPort;
            string remoteAddress = CreatorNetClient.RemoteAddress;
            int remotePort = CreatorNetClient.RemotePort;

            if( localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0 )
            {
                Disconnect();
                Connect();

                localAddress = CreatorNetClient.LocalAddress;
                localPort = CreatorNetClient.LocalPort;
                remoteAddress = CreatorNetClient.RemoteAddress;
                remotePort = CreatorNetClient.RemotePort;
            }

            if( !IsConnected || localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0 )
            {
                throw new Exception( sendMess.Command.Name + " : Send Message Error" );
            }
            #endregion

            sendMess.Sender.IPAddress = localAddress;
            sendMess.Sender.Port = localPort;

            sendMess.Receiver.IPAddress = remoteAddress;
            sendMess.Receiver.Port = remotePort;

            #region --- reSend the deathdevice with new port. ---

            var autoReconnectForm = IDEForm.Instance.AutoReconnectForm;
            if( autoReconnectForm != null && MyDevice != null )
            {
                // The override applies only when the reconnect stopwatch reads between 0 and 10
                // 000 ms, both exclusive. In that window the sender port is replaced with the
                // device's BeforePort, looked up by MAC address. A device not found in the form
                // keeps the live port.
                if( 0 < IDEForm.Instance.ReconnectElapsedTime.ElapsedMilliseconds && IDEForm.Instance.ReconnectElapsedTime.ElapsedMilliseconds < 10 * 1000 )//10초안에
                {
                    var info = autoReconnectForm.GetDeviceInfo( MyDevice.MacAddress );
                    if( info != null )
                    {
                        sendMess.Sender.Port = info.BeforePort;
                    }
                }
            }

            #endregion

            CreatorNetClient.SendTimeout = sendMess.Command.SendTimeout;
            CreatorNetClient.ReceiveTimeout = sendMess.Command.ReceiveTimeout;

            NetworkStream stream;
            try
            {
                stream = CreatorNetClient.GetStream();
            }
            catch( Exception ex )
            {
                ApplicationLog.Error( ex );
                return null;
            }

            // The flag is set before any write, so every exit after this point must clear it. The
            // three catch blocks and the final assignment do that.
            if( sendMess.Command.NeedsResponse )
            {
                // *** For OTA
                IsSendingNeedResponseMessage = true;
            }

            ActionMessage response;
            String messageAscii = sendMess.Serialize();
            Byte[] bytes = null;


            // SendNetListReq to a telemetry target is encoded as UTF-8. Every other message uses
            // the client's own encoding.
            if( sendMess.Command.Name.Equals( Command.SendNetListReq.Name ) && sendMess.Receiver.IsTelemetryTarget() )
            {
                bytes = System.Text.Encoding.UTF8.GetBytes( messageAscii );
            }
            else
            {
                bytes = CreatorNetClient.Encode.GetBytes( messageAscii );
            }
            ApplicationLog.Debug( "SendData------>" + sendMess.Receiver.IPAddress + "(" + sendMess.Receiver.Port + "): " + messageAscii );

            try
            {
                stream.Write( bytes, 0, bytes.Length );
            }
            catch( Exception ex )
            {
                if( sendMess.Command.NeedsResponse )
                {
                    // *** For OTA
                    IsSendingNeedResponseMessage = false;
                }

                ex.Data.Add( "Exception type re-thrown", "Exception" );

                throw new Exception( ex.Message, ex );
            }

            if( sendMess.Command.SendExtensionParameters )
            {
                try
                {
                    stream.Write( sendMess.Command.ExtensionParameters, 0, sendMess.Command.ExtensionParameters.Length );
                }
                catch( Exception ex )
                {
                    if( sendMess.Command.NeedsResponse )
                    {
                        // *** For OTA
                        IsSendingNeedResponseMessage = false;
                    }

                    ex.Data.Add( "Exception type re-thrown", "Exception" );

                    throw new Exception( ex.Message, ex );
                }
            }

            if( !sendMess.Command.NeedsResponse )
            {
                return null;
            }
            else
            {
                // Replies come back as parsed ActionMessages. A null reply is polled again. A
                // reply with a different Command.Main is logged and skipped. A matching busy reply
                // updates the progress window with BusyValue. A matching non-busy reply ends the
                // loop, so response is never null after it.
                while( true )
                {
                    try
                    {
                        response = ListenerThread.ReceiveResponseData( sendMess.Command.ReceiveTimeout );
                    }
                    catch( Exception ex )
                    {
                        // *** For OTA
                        IsSendingNeedResponseMessage = false;

                        ex.Data.Add( "Exception type re-thrown", "Exception" );

                        throw new Exception( ex.Message + ": " + sendMess.Command.Name, ex.InnerException ?? ex );
                    }

                    if( response != null && ( response.Command.Main != sendMess.Command.Main ) )
                    {
                        ApplicationLog.Debug( "Mismatch between message sent and latest response. sendMess.Command.Mains : " + sendMess.Command.Main + ", response.Command.Main : " + response.Command.Main );
                        continue;
                    }


                    if( response != null && response.Command.Main == sendMess.Command.Main )
                    {
                        ApplicationLog.Debug( "Match between message sent and latest response. sendMess.Command.Mains : " + sendMess.Command.Main + ", response.Command.Main : " + response.Command.Main );

                        // The progress window is drawn only when it exists and the go-online
                        // progress window is not showing.
                        bool isDrawProgressBarNeed = ( Norvivex.Creator.General.IDEForm.Instance.ProgressBarWindow != null ) && ( !Norvivex.Creator.General.IDEForm.Instance.IsShowingGoOnlineProgressBarWindow );


                        if( response.Command.IsBusy )
                        {
                            if( isDrawProgressBarNeed )
                            {
                                Norvivex.Creator.General.IDEForm.Instance.ProgressBarWindow.SetValue( response.Command.BusyValue );
                            }
                        }
                        else
                        {
                            // message is ready...
                            // ... can read message


                            break;
                        }


                    }
                }
            }

            // After the loop, the progress window gets the final reply's BusyValue under the same
            // condition used for busy replies.
            if( Norvivex.Creator.General.IDEForm.Instance.ProgressBarWindow != null && !Norvivex.Creator.General.IDEForm.Instance.IsShowingGoOnlineProgressBarWindow )
            {
                Norvivex.Creator.General.IDEForm.Instance.ProgressBarWindow.SetValue( response.Command.BusyValue );
            }



            IsSendingNeedResponseMessage = false;

            return response;
        }

        /// <summary>
        /// Writes the ASCII text exactly as given, with no framing or endpoint stamping, and
        /// optionally waits for a non-empty text reply. It uses the direct Connect and the same
        /// endpoint rebuild as the other senders. The send timeout is fixed at 3000 and the client
        /// receive timeout is set to 0, while the wait below polls with its own 500 ms interval.
        /// Returns null when the stream is unavailable or no reply is wanted.
        /// </summary>
        public string SendMessage( string asciiMessage, bool needsResponse = false )
        {
            if( !IsConnected )
            {
                Connect();
            }

            #region -- disconnet if not connected --
            string localAddress = CreatorNetClient.LocalAddress;
            int localPort = CreatorNetClient.LocalPort;
            string remoteAddress = CreatorNetClient.RemoteAddress;
            int remotePort = CreatorNetClient.RemotePort;

            if( localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0 )
            {
                Disconnect();
                Connect();

                localAddress = CreatorNetClient.LocalAddress;
                localPort = CreatorNetClient.LocalPort;
                remoteAddress = CreatorNetClient.RemoteAddress;
                remotePort = CreatorNetClient.RemotePort;
            }

            if( !IsConnected || localAddress == null || localPort == 0 || remoteAddress == null || remotePort == 0 )
            {
                throw new Exception( "Send Message Error" );
            }
            #endregion

            CreatorNetClient.SendTimeout = 3000;
            CreatorNetClient.ReceiveTimeout = 0;

            NetworkStream stream;
            try
            {
                stream = CreatorNetClient.GetStream();
            }
            catch( Exception ex )
            {
                ApplicationLog.Error( ex );
                return null;
            }

            String response;

            Byte[] bytes = CreatorNetClient.Encode.GetBytes( asciiMessage );
            try
            {
                stream.Write( bytes, 0, bytes.Length );
            }
            catch( Exception ex )
            {
                ex.Data.Add( "Exception type re-thrown", "Exception" );

                throw new Exception( ex.Message, ex );
            }

            if( !needsResponse )
            {
                return null;
            }
            else
            {
                while( true )
                {
                    try
                    {
                        // The listener is polled every 500 ms. A poll that times out is waited
                        // out; once the link is disconnected the error is rethrown, so the wait
                        // ends when a non-empty reply arrives or the listener is gone.
                        response = ListenerThread.ReceiveIndirectResponseData( 500 );
                        if( response != "" )
                        {
                            break;
                        }
                    }
                    catch( Exception ex )
                    {
                        if( IsConnected )
                        {
                            continue;
                        }

                        ex.Data.Add( "Exception type re-thrown", "Exception" );

                        throw new Exception( ex.Message + ": SendMessage", ex.InnerException ?? ex );
                    }
                }
            }

            // MultiReply is cleared here as in the other text-reply senders, so 30/2 mode set by
            // SendIndirectMessage does not remain on after a reply is read here.
            ListenerThread.MultiReply = false;
            return response;
        }
    }
}
