using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Norvivex.Creator.Net
{
	/// <summary>
	/// TCP client of the device links. The endpoints are given as address strings and ports by the
	/// subclass, which turns a disposed socket into null or 0.
	/// </summary>
	public abstract class CreatorNetClient : TcpClient
	{
		protected CreatorNetClient() { }

		protected CreatorNetClient( IPEndPoint localEp ) : base( localEp ) { }

		/// <summary>
		/// The text messages are ASCII both ways, as on the UDP side.
		/// </summary>
		public static Encoding Encode
		{
			get { return Encoding.ASCII; }
		}

		protected abstract string GetLocalAddress();

		protected abstract int GetLocalPort();

		protected abstract string GetRemoteAddress();

		protected abstract int GetRemotePort();

		public string LocalAddress { get { return GetLocalAddress(); } }

		public int LocalPort { get { return GetLocalPort(); } }

		public string RemoteAddress { get { return GetRemoteAddress(); } }

		public int RemotePort { get { return GetRemotePort(); } }
	}
}
