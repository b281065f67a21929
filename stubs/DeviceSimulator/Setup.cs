// Stands in for the network setup side of the devices of a design (their address, mask and
// gateway); written from the designer's client code: the indirect link of
// Net/TCP/TcpCommunicator.cs (ConnectIndirect, SendIndirectMessage: STX parameters ETX on the
// device's indirect port, replies read as plain text by Net/DeviceCommunicationListenerThread.cs)
// and the requests of Nodes/FlexibleNetworkTypeNode.cs (SendIPAddressCore, SendGatewayMask,
// SendGatewayAddress, SendRebootMsg) and Nodes/NetworkNode.RepliesAndFirmware.cs (CorruptedFW).
//
// - TCP port 9009 on the device's address: "V" is answered with the firmware version; "n" and
//   the new address as hex octets ("n7F000509" for 127.0.5.9; "N" MAC hex address in advanced
//   mode) is answered "nOK" ("NOK"), "nm" mask is answered "nmOK", "ng" gateway "ngOK"; "reboot"
//   (or "reboot=ms") restarts the device: a new address takes effect, the device's sockets move
//   there and its state goes to DIR/<new ip>/. The firmware requests on the same link are
//   answered by Firmware.cs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceSimulator
{
	partial class Device
	{
		const int IndirectPort = 9009;

		// The sockets of the device's present address, closed when it restarts on another.
		TcpListener[] listeners = new TcpListener[0];
		string gatewayMask = "";
		string gateway = "";

		void StartIndirect(IPAddress address, params TcpListener[] others)
		{
			var indirect = new TcpListener(address, IndirectPort);
			indirect.Start();
			listeners = others.Concat(new[] { indirect }).ToArray();
			new Thread(() => AcceptLoop(indirect, ServeIndirect)) { IsBackground = true }.Start();
		}

		void ServeIndirect(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			while (true)
			{
				string text = ReadFrame(stream);
				if (text == null)
				{
					return;
				}
				Log("indirect " + text);
				string reply = HandleIndirect(text);
				if (reply != null)
				{
					byte[] bytes = Wire.GetBytes(reply);
					stream.Write(bytes, 0, bytes.Length);
				}
			}
		}

		/// <summary>
		/// The device's answer to one indirect request, or null for requests that get none.
		/// </summary>
		string HandleIndirect(string text)
		{
			if (text.StartsWith("reboot", StringComparison.Ordinal))
			{
				// The device restarts after the link that asked for it is answered.
				new Thread(Restart) { IsBackground = true }.Start();
				return null;
			}
			lock (sync)
			{
				if (text == "V")
				{
					// The firmware check (NetworkNode.CorruptedFW): a device that runs its
					// firmware, not in recovery, reports the version.
					return Firmware;
				}
				if (text.StartsWith("nm", StringComparison.Ordinal) && text.Length == 10)
				{
					gatewayMask = Dotted(text.Substring(2));
					SaveSetup();
					return "nmOK";
				}
				if (text.StartsWith("ng", StringComparison.Ordinal) && text.Length == 10)
				{
					gateway = Dotted(text.Substring(2));
					SaveSetup();
					return "ngOK";
				}
				if (text.StartsWith("n", StringComparison.Ordinal) && text.Length == 9)
				{
					pendingAddress = Dotted(text.Substring(1));
					SaveSetup();
					return "nOK";
				}
				if (text.StartsWith("N", StringComparison.Ordinal) && text.Length == 21)
				{
					// Advanced mode names the device by its MAC address; another device's request
					// is refused.
					if (!string.Equals(text.Substring(1, 12), MacAddress.Replace("-", ""), StringComparison.OrdinalIgnoreCase))
					{
						return "NNG";
					}
					pendingAddress = Dotted(text.Substring(13));
					SaveSetup();
					return "NOK";
				}
			}
			if (text.StartsWith("FWUPDATE ", StringComparison.Ordinal) || text.Length > 0 && "WCPD".IndexOf(text[0]) >= 0)
			{
				return FirmwareRequest(text);
			}
			return "NG";
		}

		/// <summary>"7F000509" gives "127.0.5.9".</summary>
		static string Dotted(string hex)
		{
			return string.Join(".", Enumerable.Range(0, 4).Select(i => int.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber).ToString(CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// A restart: the address sent before takes effect (on loopback only), the sockets of the
		/// old address close and the device listens on the new one.
		/// </summary>
		void Restart()
		{
			Thread.Sleep(200);
			lock (sync)
			{
				reboots++;
				string next = pendingAddress;
				pendingAddress = null;
				if (next != null && next != IPAddress && System.Net.IPAddress.IsLoopback(System.Net.IPAddress.Parse(next)))
				{
					Log("restart on " + next);
					scanSocket.Close();
					foreach (TcpListener listener in listeners)
					{
						listener.Stop();
					}
					IPAddress = next;
					StateDir = Path.Combine(Path.GetDirectoryName(StateDir), IPAddress);
					Start();
				}
				SaveState();
				SaveSetup();
			}
		}

		/// <summary>The mask and gateway the device was given: DIR/ip/setup.txt.</summary>
		void SaveSetup()
		{
			WriteAtomically(Path.Combine(StateDir, "setup.txt"), Encoding.UTF8.GetBytes("mask=" + gatewayMask + "\ngateway=" + gateway + "\npendingAddress=" + (pendingAddress ?? "") + "\n"));
		}
	}
}
