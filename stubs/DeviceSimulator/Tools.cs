// Stands in for what the devices of a design answer to the designer's Tools commands, read from the
// designer's client code:
// - the PSXProxiesStatus request of Nodes/ESP.IONodesAndCards.cs (SendPSXProxyListReq, command 0x38 0x00 in
//   Net/NetworkUtility.cs, framed as "5600"), whose JSON reply Views/PSXProxiesDialog.cs
//   (ParsePSXProxyList, PSXProxyStatus.Parse) reads as a ProxyList of DeviceName, IPaddress, Type
//   and Status entries;
// - TCP port 10001 on the device's address: the scan request of Net/Scanner.cs TcpScan, which
//   remote connection mode (ExternalScan) sends to a design address whose UDP scan got no answer
//   in time; served as the command port is;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceSimulator
{
	partial class Device
	{
		const int TcpScanPort = 10001;

		void StartTcpScan(IPAddress address)
		{
			// A device whose command port is this one (a decoder) answers there already.
			if (Port != TcpScanPort)
			{
				var listener = new TcpListener(address, TcpScanPort);
				listener.Start();
				new Thread(() => AcceptLoop(listener, ServeCommands)) { IsBackground = true }.Start();
			}
		}

		/// <summary>
		/// The PowerShare-X proxies this processor runs: the designer starts none on a processor
		/// (it only connects to one there), so the list is empty.
		/// </summary>
		string PSXProxiesStatus()
		{
			return "{\"ProxyList\":[]}";
		}
	}
}
