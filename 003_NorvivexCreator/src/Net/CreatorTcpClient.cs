using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Nodes;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net
{
	/// <summary>
	/// Reports endpoints as address strings and ports. They come back as null or 0 once the socket
	/// is disposed, and senders use those values to detect a dead connection.
	/// </summary>
	public class CreatorTcpClient : CreatorNetClient
	{
        public CreatorTcpClient() { }
        public CreatorTcpClient( IPEndPoint localEp ) : base (localEp) { }

		/// <summary>The device link whose socket this client is (set by NetFactory); commands sent through the client go over it.</summary>
		public DeviceCommunicator Communicator { get; set; }

		private volatile bool sendEventCanceled;

		/// <summary>Sends a command to the device of the link and waits for its reply (busy replies are waited through).</summary>
		public ActionMessage Send(Command command)
		{
			return Communicator.SendMessage(CreateMessage(command));
		}

		/// <summary>
		/// Sends a command that the device works on for a while: each busy reply (its progress, as
		/// "ERROR=WORKING%nn") goes to the handler, and the first other reply is returned.
		/// OnSendEventCancel ends the wait with a CANCEL reply.
		/// </summary>
		public ActionMessage Send(Command command, SendEventHandler handler)
		{
			sendEventCanceled = false;
			bool needsResponse = command.NeedsResponse;
			ActionMessage message = CreateMessage(command);
			// The link only writes the request; the replies are read here.
			command.NeedsResponse = false;
			Communicator.SendMessage(message);
			command.NeedsResponse = needsResponse;
			if (!needsResponse)
			{
				return null;
			}

			DateTime expire = DateTime.Now.AddMilliseconds(command.ReceiveTimeout);
			while (!sendEventCanceled)
			{
				ActionMessage response = null;
				Queue queue = Communicator.ResponseQueue;
				if (queue != null)
				{
					lock (queue)
					{
						if (queue.Count > 0)
						{
							response = queue.Dequeue() as ActionMessage;
						}
					}
				}
				if (response == null)
				{
					if (DateTime.Now > expire)
					{
						throw new Exception("Receive Timeout: " + command.Name);
					}
					Thread.Sleep(5);
				}
				else if (response.Command.Main == command.Main)
				{
					if (!response.Command.IsBusy)
					{
						return response;
					}
					// Each progress report restarts the wait for the next one.
					expire = DateTime.Now.AddMilliseconds(command.ReceiveTimeout);
					if (handler != null)
					{
						handler(response.Command.Parameters);
					}
				}
			}
			return new ActionMessage(message.Receiver, message.Sender, new Command(command.Main, command.Sub + 1, "CANCEL", command.Name));
		}

		/// <summary>Ends the wait of a running Send(Command, SendEventHandler); the device keeps working until it is told to stop.</summary>
		public void OnSendEventCancel()
		{
			sendEventCanceled = true;
		}

		/// <summary>Pauses the level meters of the link's device (their link stays).</summary>
		public void SuspendMonitoring()
		{
			NetworkNode device = Communicator.MyDevice as NetworkNode;
			if (device != null)
			{
				device.TemporaryLevelMonitorStop();
			}
		}

		/// <summary>Starts the level meters of the link's device again.</summary>
		public void ResumeMonitoring()
		{
			NetworkNode device = Communicator.MyDevice as NetworkNode;
			if (device != null)
			{
				device.TemporaryLevelMonitorStart();
			}
		}

		private ActionMessage CreateMessage(Command command)
		{
			VersionedNetworkDevice device = Communicator.MyDevice as VersionedNetworkDevice;
			return new ActionMessage(new Address(TargetType.CREATOR, 0), device != null ? device.DeviceAddress : new Address(TargetType.UNKNOWN, 0), command);
		}
		

		protected override string GetLocalAddress()
		{
			IPEndPoint ipep = null;

			try
			{
				ipep = this.Client.LocalEndPoint as IPEndPoint;
			}
			catch (ObjectDisposedException e)
			{
				e.Data.Add("Exception Filter", "ObjectDisposedException");
				ApplicationLog.Error(e);
				ApplicationLog.Debug("Socket Closed");
			}

		    // Reading the endpoint can throw on a disposed socket. That is logged and turned into
		    // null, which callers take as a reason to reconnect.
		    return ipep == null ? null : IPAddress.Parse(ipep.Address.ToString()).ToString();
		}

		protected override int GetLocalPort()
		{
			IPEndPoint ipep = null;

			try
			{
				ipep = this.Client.LocalEndPoint as IPEndPoint;
			}
			catch (ObjectDisposedException e)
			{
				e.Data.Add("Exception Filter", "ObjectDisposedException");
				ApplicationLog.Error(e);
				ApplicationLog.Debug("Socket Closed");
			}

			return ipep == null ? 0 : ipep.Port;
		}

		protected override string GetRemoteAddress()
		{
			IPEndPoint ipep = null;

			try
			{
				ipep = this.Client.RemoteEndPoint as IPEndPoint;
			}
			catch (ObjectDisposedException e)
			{
				e.Data.Add("Exception Filter", "ObjectDisposedException");
				ApplicationLog.Error(e);
				ApplicationLog.Debug("Socket Closed");
			}

		    return ipep == null ? null : IPAddress.Parse(ipep.Address.ToString()).ToString();
		}

		protected override int GetRemotePort()
		{
			IPEndPoint ipep = null;

			try
			{
				ipep = this.Client.RemoteEndPoint as IPEndPoint;
			}
			catch (ObjectDisposedException e)
			{
				e.Data.Add("Exception Filter", "ObjectDisposedException");
				ApplicationLog.Error(e);
				ApplicationLog.Debug("Socket Closed");
			}

		    return ipep != null ? ipep.Port : 0;
		}
	}
}
