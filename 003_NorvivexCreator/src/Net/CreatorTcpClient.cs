using System;
using System.Net;
using System.Net.Sockets;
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
