/*
 * Listens for TCP connections on a system-chosen port and passes received data to the owner's
 * callback. Start keeps one accept pending at a time on a background task. AcceptCallback starts
 * receiving on each new socket, and ReceiveCallback re-arms itself per connection.
 */
using DalneDex.Logging;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace DalneDex
{
	public class StateObject
	{
		public Socket workSocket = null;
		public const int BufferSize = 1024;
		public byte[] buffer = new byte[BufferSize];
		public bool first = true;
		public MemoryStream ms = new MemoryStream();
	}
	class ProxyMonitor
	{
		Socket TcpServer;
		/// <summary>
		/// AcceptCallback sets this event so the loop posts the next accept only after the previous
		/// one completes.
		/// </summary>
		ManualResetEvent allDone = new ManualResetEvent(false);

		public delegate void OnMsg(byte[] msg, Socket from);
		OnMsg onMsg;
		public ProxyMonitor(OnMsg cb)
		{
			onMsg = cb;
		}
		public async Task<bool> Start()
		{
			// Port 0 lets the operating system choose a free port, and GetServerPort reads it back
			// after Start has bound the socket.
			IPEndPoint serverEndpoint = new IPEndPoint(IPAddress.Any, 0);
			TcpServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				TcpServer.Bind(serverEndpoint);
				TcpServer.Listen(10);

				await Task.Run(() =>
				{
					while (true)
					{
						allDone.Reset();
						TcpServer.BeginAccept(new AsyncCallback(AcceptCallback), TcpServer);
						allDone.WaitOne();
					}
				});
			}
			catch (Exception ex) { ApplicationLog.Error(ex); }
			return false;
		}
		public int GetServerPort()
		{
			return ((IPEndPoint)TcpServer.LocalEndPoint).Port;
		}
		public void Stop()
		{
			TcpServer.Close();
		}

		private void AcceptCallback(IAsyncResult ar)
		{
			allDone.Set();
			var listener = (Socket)ar.AsyncState;
			Socket sock = listener.EndAccept(ar);

			StateObject state = new StateObject();
			state.workSocket = sock;
			sock.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
		}
		private void ReceiveCallback(IAsyncResult ar)
		{
			try
			{
				StateObject state = (StateObject)ar.AsyncState;
				Socket sock = state.workSocket;
				int bytesRead = sock.EndReceive(ar);
				// A zero-byte read means the peer closed its side, so no further receive is
				// posted.
				if (bytesRead > 0)
				{
					state.ms.Write(state.buffer, 0, bytesRead);
					// The stream is never cleared, so the callback gets every byte of the
					// connection so far: after reads of 10 and 5 bytes it receives 10, then 15.
					onMsg.Invoke(state.ms.ToArray(), sock);

					sock.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
				}
			}
			catch (Exception ex) { ApplicationLog.Error(ex); }
		}
		private static void SendCallback(IAsyncResult ar)
		{
			try { ((Socket)ar.AsyncState).EndSend(ar); }
			catch (Exception ex) { ApplicationLog.Error(ex); }
		}
	}
}
