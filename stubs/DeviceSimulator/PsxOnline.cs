// Stands in for what a PowerShare-X amplifier (type PSX1204D, PSX2404D or PSX4804D) answers when the
// designer finds it and takes it online, read from the designer's client code:
// - UDP port 12345 on the device's address: the discovery request of Net/Scanner.cs DiscoverPSX
//   (and Nodes/Gonzo.13.cs DiscoverPSX): "<requester MAC>\n<MAC>\nDISCOVERYREQ\n0\0", answered to
//   its sender with the lines that Net/NetworkUtility.cs ScanResult.ParsePSX reads: the device's
//   MAC (lower case, colons), the requester's MAC, DISCOVERYRESP, the model id (line 6), the OEM
//   model code (line 8) and the firmware version (line 9). A PowerShare-X answers no "Scan" on port
//   9010 (the designer discovers it this way only).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceSimulator
{
	partial class Device
	{
		const int PsxDiscoveryPort = 12345;

		bool IsPsx
		{
			get { return Type.StartsWith("PSX"); }
		}

		void StartPsxOnline(IPAddress address)
		{
			if (IsPsx)
			{
				var discovery = new UdpClient(new IPEndPoint(address, PsxDiscoveryPort));
				new Thread(() => AnswerPsxDiscovery(discovery)) { IsBackground = true }.Start();
			}
		}

		void AnswerPsxDiscovery(UdpClient udp)
		{
			while (true)
			{
				IPEndPoint from = null;
				string[] request;
				try
				{
					request = Wire.GetString(udp.Receive(ref from)).TrimEnd('\0').Split('\n');
				}
				catch (SocketException)
				{
					continue;
				}
				if (request.Length < 3 || request[2] != "DISCOVERYREQ")
				{
					continue;
				}
				string model, oem;
				switch (Type)
				{
					case "PSX1204D": model = "DQ1204-2404"; oem = "343_7E0E4384"; break;
					case "PSX4804D": model = "DQ4804-4804"; oem = "343_7CE7437A"; break;
					default: model = "DQ2404-2404"; oem = "343_5F49437E"; break;
				}
				string[] reply = { MacAddress.Replace('-', ':').ToLowerInvariant(), request[0], "DISCOVERYRESP", "0", "", "", model, "", oem, Firmware };
				byte[] bytes = Wire.GetBytes(string.Join("\n", reply) + "\0");
				udp.Send(bytes, bytes.Length, from);
				Log("PSX discovery from " + from);
			}
		}
	}
}
