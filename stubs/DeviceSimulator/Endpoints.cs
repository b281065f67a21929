// Stands in for the maker's own Dante endpoints (wall plates and I/O boxes: the Dante product tags
// WP22B-D, WP22BU-D, EP22-D, EP40-D, EP40G-D/EX-4ML, EPUH-D/EX-UH, EP80G-D/EX-8ML as type=) that
// this machine lacks; written from the designer's client code: the queries of General/IDEForm.cs
// (GetFirmwareString, SendQueryToEndpoint, QueryEndpointGpi/Gpo, SendSettingQueryToEndpoint,
// SendSignalQueryToEndpoint) sent through Net/UDP/UdpCommunicator.cs with the reply parsers of
// Net/NorvivexEndpoint.cs, and the endpoint firmware update of
// Net/Firmware/NorvivexEndpointUpdater.cs (FirmwareUpdateManager.UploadNorvivexEndpointFwFile).
// - UDP port 49494 on the endpoint's own address (the designer sends each request to that address
//   from a new port and reads the datagrams that come back to it); each answer is one datagram:
//   "QUERY\r"    -> "ACK QUERY CHANNELS=<n>\r"
//   "VERSION\r"  -> "ACK VERSION <firmware>\r"
//   "RLI 0\r"    -> "ACK RLI 0\r" then "ACK RLI <i> <0|1>\r" for each input i (one per channel)
//   "RLO 0\r"    -> "ACK RLO 0\r" then "ACK RLO <i> <0|1>\r" for each output i (two per channel)
//   "RSL\r"      -> "ACK RSL <level 1> ... <level n>\r" (the channels' signal levels)
//   "FWUPDATE 1\r" or "FWUPDATE\r" -> no answer; the endpoint waits for its firmware file.
//   A TFTP write request (RFC 1350, 256-byte blocks, no options) on the same port, after a
//   FWUPDATE: the file is taken as Firmware.cs takes files (DIR/<ip>/firmware/<name>) and flashed
//   (the version in its name, ..._v1.234.bin, becomes the firmware; DIR/<ip>/firmware.txt).
// type=MSA12X: a beam-steering loudspeaker array of one module, written from Nodes/BMW.ResponseParsing.cs
// (ParseArrayPresence, ParseVersion), Nodes/BMW.FirmwareUpdateAndBeamTextConfig.cs (UpdateFirmware, the cleanup's status
// messages and WaitForModuleCountAndVersionUpdate) and Net/Firmware/TftpFirmwareUpdater.cs, on the
// same port:
//   "ARRAY\r" -> "ACK ARRAY 1\r";  "VERSION <module>\r" -> "ACK VERSION <module> <firmware>\r"
//   "FWUPDATE <module>\r" -> no answer; the port it came from gets the update's status messages.
//   The image then comes as TFTP packets each sent to port 49494 from a new port: a write request
//   (00 02 00 00 <name> 00 00) answered ACK 0, DATA blocks of 256 bytes answered ACK n, a shorter
//   block ends the file. It is kept as DIR/<ip>/firmware/<name> and flashed; two seconds later
//   (the reboot) "ARRAY 1 FIRMWARE UPDATE COMPLETE\r" goes to the status port, and again in answer
//   to each later request from that port.
// The contacts of the inputs are read from DIR/<ip>/gpi.txt ("0101": one character per input) at
// each request, the outputs from DIR/<ip>/gpo.txt; DIR/<ip>/endpoint.txt holds the endpoint's
// state and log.txt a line per request.
using System;
using System.Collections.Generic;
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
		const int EndpointPort = 49494;
		const int EndpointTftpBlockSize = 256;

		// Audio channels of each endpoint type.
		static readonly Dictionary<string, int> EndpointChannels = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
		{
			{ "WP22B-D", 2 }, { "WP22BU-D", 2 }, { "EP22-D", 2 }, { "EP40-D", 4 }, { "EP40G-D", 4 }, { "EX-4ML", 4 },
			{ "EPUH-D", 4 }, { "EX-UH", 4 }, { "EP80G-D", 8 }, { "EX-8ML", 8 }, { "MSA12X", 12 },
		};

		bool awaitingFirmware;
		int firmwareUpdates;

		void StartEndpoint(System.Net.IPAddress address)
		{
			if (!EndpointChannels.ContainsKey(Type))
			{
				return;
			}
			var udp = new UdpClient(new IPEndPoint(address, EndpointPort));
			new Thread(() => ServeEndpoint(udp, address)) { IsBackground = true }.Start();
			SaveEndpointState();
		}

		void ServeEndpoint(UdpClient udp, System.Net.IPAddress address)
		{
			while (true)
			{
				byte[] request = ReceiveDatagram(udp, out IPEndPoint from);
				if (IsBeamArray && request.Length >= 4 && request[0] == 0)
				{
					byte[] ack = BeamArrayTftp(request, from);
					if (ack != null)
					{
						udp.Send(ack, ack.Length, from);
					}
					continue;
				}
				if (request.Length >= 4 && request[0] == 0 && (request[0] << 8 | request[1]) == OpWriteRequest)
				{
					string filename = Path.GetFileName(Encoding.ASCII.GetString(request, 2, request.Length - 2).Split('\0')[0].Replace('\\', '/'));
					IPEndPoint client = from;
					new Thread(() => ReceiveEndpointFirmware(address, client, filename)) { IsBackground = true }.Start();
					continue;
				}
				string text = Wire.GetString(request);
				Log("endpoint " + text.TrimEnd('\r', '\n'));
				string command = text.TrimEnd('\r', '\n', '\0').Trim();
				string reply = IsBeamArray ? AnswerBeamArray(command, from) : AnswerEndpoint(command);
				if (reply != null)
				{
					byte[] bytes = Wire.GetBytes(reply);
					udp.Send(bytes, bytes.Length, from);
				}
				if (IsBeamArray && from.Equals(statusPort) && beamArrayFlashed)
				{
					SendStatus(udp);
				}
			}
		}

		/// <summary>The answer to one request, or null for none.</summary>
		string AnswerEndpoint(string command)
		{
			int channels = EndpointChannels[Type];
			lock (sync)
			{
				switch (command)
				{
					case "QUERY":
						return "ACK QUERY CHANNELS=" + channels + "\r";
					case "VERSION":
						return "ACK VERSION " + Firmware + "\r";
					case "RLI 0":
						return "ACK RLI 0\r" + Contacts("gpi.txt", "RLI", channels);
					case "RLO 0":
						return "ACK RLO 0\r" + Contacts("gpo.txt", "RLO", channels * 2);
					case "RSL":
						return "ACK RSL " + string.Join(" ", Enumerable.Repeat(systemMute ? "-100" : "-20", channels)) + "\r";
					case "FWUPDATE 1":
					case "FWUPDATE":
						awaitingFirmware = true;
						SaveEndpointState();
						return null;
					default:
						return "NAK " + command + "\r";
				}
			}
		}

		/// <summary>"ACK RLI i v\r" for each contact i, from the contacts file (missing ones are open).</summary>
		string Contacts(string file, string command, int count)
		{
			string path = Path.Combine(StateDir, file);
			string states = File.Exists(path) ? File.ReadAllText(path).Trim() : "";
			var text = new StringBuilder();
			for (int i = 1; i <= count; i++)
			{
				text.Append("ACK " + command + " " + i + " " + (i <= states.Length && states[i - 1] == '1' ? 1 : 0) + "\r");
			}
			return text.ToString();
		}

		/// <summary>
		/// A firmware file over TFTP: taken only in update mode (after FWUPDATE), then flashed.
		/// </summary>
		void ReceiveEndpointFirmware(System.Net.IPAddress address, IPEndPoint client, string filename)
		{
			lock (sync)
			{
				if (!awaitingFirmware)
				{
					Log("TFTP write request refused (no FWUPDATE): " + filename);
					return;
				}
			}
			ReceiveFile(address, client, filename, EndpointTftpBlockSize);
			lock (sync)
			{
				string result = Flash(filename);
				awaitingFirmware = false;
				if (result == "SUCCESS")
				{
					firmwareUpdates++;
				}
				SaveEndpointState();
			}
		}

		#region Beam array

		bool IsBeamArray => Type.Equals("MSA12X", StringComparison.OrdinalIgnoreCase);

		// The port that asked for the update (its status messages go there), the image coming in,
		// and whether it was flashed.
		IPEndPoint statusPort;
		MemoryStream beamArrayImage;
		string beamArrayImageName;
		ushort beamArrayBlock;
		bool beamArrayFlashed;

		string AnswerBeamArray(string command, IPEndPoint from)
		{
			lock (sync)
			{
				string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				switch (words.Length > 0 ? words[0] : "")
				{
					case "ARRAY":
						return "ACK ARRAY 1\r";
					case "VERSION":
						return words.Length > 1 ? "ACK VERSION " + words[1] + " " + Firmware + "\r" : "ACK VERSION " + Firmware + "\r";
					case "FWUPDATE":
						statusPort = from;
						awaitingFirmware = true;
						beamArrayFlashed = false;
						beamArrayImage = null;
						SaveEndpointState();
						return null;
					default:
						return "NAK " + command + "\r";
				}
			}
		}

		/// <summary>A write request or DATA block of the image; the ACK to send back, or null.</summary>
		byte[] BeamArrayTftp(byte[] packet, IPEndPoint from)
		{
			lock (sync)
			{
				ushort opcode = (ushort)(packet[0] << 8 | packet[1]);
				if (opcode == OpWriteRequest && awaitingFirmware)
				{
					beamArrayImageName = Path.GetFileName(Encoding.ASCII.GetString(packet, 4, packet.Length - 4).Split('\0')[0].Replace('\\', '/'));
					beamArrayImage = new MemoryStream();
					beamArrayBlock = 0;
					Log("image write request: " + beamArrayImageName);
					return TftpPacket(OpAck, 0, null, 0);
				}
				if (opcode != OpData || beamArrayImage == null)
				{
					return null;
				}
				ushort block = (ushort)(packet[2] << 8 | packet[3]);
				Log("image block " + block + " (" + (packet.Length - 4) + " bytes) from " + from);
				if (block == beamArrayBlock + 1)
				{
					beamArrayImage.Write(packet, 4, packet.Length - 4);
					beamArrayBlock = block;
					if (packet.Length - 4 < EndpointTftpBlockSize)
					{
						FlashBeamArray();
					}
				}
				return block <= beamArrayBlock ? TftpPacket(OpAck, block, null, 0) : null;
			}
		}

		/// <summary>The image is flashed (Firmware.cs's Flash); after the reboot the status port hears of it.</summary>
		void FlashBeamArray()
		{
			KeepReceivedFile(beamArrayImageName, beamArrayImage.ToArray());
			beamArrayImage = null;
			if (Flash(beamArrayImageName) == "SUCCESS")
			{
				firmwareUpdates++;
			}
			awaitingFirmware = false;
			SaveEndpointState();
			new Thread(() =>
			{
				Thread.Sleep(2000);
				lock (sync)
				{
					beamArrayFlashed = true;
				}
				using (var udp = new UdpClient(new IPEndPoint(System.Net.IPAddress.Parse(IPAddress), 0)))
				{
					SendStatus(udp);
				}
			}) { IsBackground = true }.Start();
		}

		void SendStatus(UdpClient udp)
		{
			byte[] status = Wire.GetBytes("ARRAY 1 FIRMWARE UPDATE COMPLETE\r");
			udp.Send(status, status.Length, statusPort);
			Log("status to " + statusPort + ": update complete");
		}

		#endregion

		void SaveEndpointState()
		{
			WriteAtomically(Path.Combine(StateDir, "endpoint.txt"), Encoding.UTF8.GetBytes(
				"type=" + Type + "\nfw=" + Firmware + "\nchannels=" + EndpointChannels[Type] +
				"\nawaitingFirmware=" + awaitingFirmware + "\nfirmwareUpdates=" + firmwareUpdates + "\n"));
		}
	}
}
