// Stands in for the AEC firmware fetch of the devices of Program.cs (processors with AEC), written
// from the designer's client code: Net/Firmware/Aec/AecUpdateManager.cs (DoUpdate sends
// UpdateAecReq, main 0x34, on the wire "52", ";<computer>;<AEC file>"; its TFTP server, Net/Firmware/TftpHost.cs,
// serves the generic name AEC.bin as the file of the client's update).
// - UpdateAecReq is answered NORMAL, and the device then reads AEC.bin from the computer's TFTP
//   server (port 69, RFC 1350 read request, octet mode, each DATA block acknowledged to the
//   server's transfer port until a short one ends the file). The file is kept as
//   DIR/<ip>/firmware/AEC.bin; the log tells what was asked and fetched.
// - The AEC card's state (InfernoEsp.GetAecFirmwareStatus, GetAecFirmwareVersion) on the scan port
//   9010: "AECS" is answered STX "status=<n>" ETX (AecFirmwareStatusInfo.AecUpdateStatus: 0 up to date,
//   1 TFTP while the file is fetched, 8 complete, 10 file not found), "AECV" STX "version=<x.y.z>" ETX:
//   1.0.0, after an update the version in the requested file's name (aec_v1.3.0.bin), kept as aec= in state.txt.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DeviceSimulator
{
	partial class Device
	{
		const string AecFile = "AEC.bin";

		string aecVersion = "1.0.0";
		int aecStatus;

		/// <summary>The answer to the AEC card's state requests on the scan port; null for other requests.</summary>
		string AecState(string request)
		{
			lock (sync)
			{
				return request == "AECS" ? "status=" + aecStatus : request == "AECV" ? "version=" + aecVersion : null;
			}
		}

		string UpdateAec(string parameters)
		{
			string[] fields = parameters.Split(';');
			IPAddress computer;
			if (fields.Length < 3 || !System.Net.IPAddress.TryParse(fields[1], out computer))
			{
				return "ERROR";
			}
			lock (sync)
			{
				aecStatus = 1;
			}
			string version = Regex.Match(fields[2], @"_v(\d+\.\d+\.\d+)").Groups[1].Value;
			new Thread(() => FetchAec(computer, version)) { IsBackground = true }.Start();
			return "NORMAL";
		}

		void FetchAec(IPAddress computer, string version)
		{
			byte[] file = FetchAecFile(computer);
			lock (sync)
			{
				aecStatus = file == null ? 10 : 8;
				if (file != null && version != "")
				{
					aecVersion = version;
					SaveState();
				}
			}
		}

		byte[] FetchAecFile(IPAddress computer)
		{
			using (var udp = new UdpClient(new IPEndPoint(System.Net.IPAddress.Parse(IPAddress), 0)))
			{
				udp.Client.ReceiveTimeout = 5000;
				byte[] name = Encoding.ASCII.GetBytes(AecFile + "\0octet\0");
				byte[] request = TftpPacket(OpReadRequest, 0, null, 0);
				Array.Resize(ref request, 2 + name.Length);
				Buffer.BlockCopy(name, 0, request, 2, name.Length);
				udp.Send(request, request.Length, new IPEndPoint(computer, TftpPort));
				var data = new MemoryStream();
				ushort expected = 1;
				while (true)
				{
					IPEndPoint server = null;
					byte[] packet;
					try
					{
						packet = udp.Receive(ref server);
					}
					catch (SocketException)
					{
						Log("AEC fetch from " + computer + " stopped: no data");
						return null;
					}
					ushort opcode = (ushort)(packet[0] << 8 | packet[1]);
					if (opcode == OpError)
					{
						Log("AEC fetch from " + computer + " refused: " + Encoding.ASCII.GetString(packet, 4, packet.Length - 4).TrimEnd('\0'));
						return null;
					}
					ushort block = (ushort)(packet[2] << 8 | packet[3]);
					if (opcode != OpData || block != expected && block != expected - 1)
					{
						continue;
					}
					if (block == expected)
					{
						data.Write(packet, 4, packet.Length - 4);
						expected++;
					}
					byte[] ack = TftpPacket(OpAck, block, null, 0);
					udp.Send(ack, ack.Length, server);
					if (packet.Length - 4 < TftpBlockSize)
					{
						break;
					}
				}
				Log("AEC file fetched from " + computer);
				KeepReceivedFile(AecFile, data.ToArray());
				return data.ToArray();
			}
		}
	}
}
