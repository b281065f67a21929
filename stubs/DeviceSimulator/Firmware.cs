// Stands in for the firmware side of the devices of Program.cs, written from the designer's
// firmware update code: Net/Firmware/FirmwareUpdateManager.cs (UploadDecoderFwFile) and
// NorvivexEndpointUpdater.cs, which send the file over TFTP through Tftp.Net, and the flash request
// of Nodes/AVDecoder.cs (RequestFlash).
// - UDP port 69 on the device's address: a TFTP server (RFC 1350) that takes write requests in
//   512-byte blocks (no options) and keeps each file received as DIR/<ip>/firmware/<name>; read
//   requests are refused.
// - TCP port 9009 on the device's address, the indirect link (requests framed by STX and ETX, answers
//   raw):
//   "FWUPDATE <name>" flashes a file received before; the answer is "FWUPDATE <name> SUCCESS" and the
//   device then reports the version of the file's name (..._v1.234.bin) as its firmware, or
//   "FWUPDATE <name> FAILED: ..." when no such file came. DIR/<ip>/firmware.txt holds the firmware
//   version and the file flashed.
//   The firmware image of Nodes/NetworkNode.RepliesAndFirmware.cs (SendFWChunk, SendFWChecksum, SendFWProcess,
//   SendProcessDoneMsg), as ESP.LegacyUpdate.cs and Gonzo.PowerShareX.cs send it: "W<address:8 hex><data
//   hex><sum:2 hex>" lines (no answer), "C<byte sum:8 hex>" answered "COK" or "CNG", "P<start:8>
//   <flash address:8><length:8><sum:2>" answered "POK" when the lines since the last P hold exactly
//   that block from start (it is written as DIR/<ip>/firmware/<flash address>.bin) or "FAIL", and
//   "D" when all is sent (no answer; firmware.txt then names the blocks written). The sums are
//   those of the designer's lines: each character after the first added, the carry folded back
//   into 8 bits (an amplifier's P line adds the first too).
using System;
using System.Collections.Generic;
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
		const int TftpPort = 69;
		const int TftpBlockSize = 512;
		const ushort OpReadRequest = 1, OpWriteRequest = 2, OpData = 3, OpAck = 4, OpError = 5;

		/// <summary>The files received over TFTP, by name, until they are flashed.</summary>
		readonly Dictionary<string, byte[]> receivedFiles = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

		void StartFirmware()
		{
			var address = System.Net.IPAddress.Parse(IPAddress);
			try
			{
				var tftp = new UdpClient(new IPEndPoint(address, TftpPort));
				new Thread(() => ServeTftp(tftp, address)) { IsBackground = true }.Start();
			}
			catch (SocketException ex)
			{
				// Port 69 needs root on Linux; the rest of the device works without it.
				Log("no TFTP server: " + ex.Message);
			}
		}

		#region TFTP

		void ServeTftp(UdpClient udp, System.Net.IPAddress address)
		{
			while (true)
			{
				byte[] request = ReceiveDatagram(udp, out IPEndPoint from);
				if (request.Length < 4)
				{
					continue;
				}
				ushort opcode = (ushort)(request[0] << 8 | request[1]);
				// Filename and mode, each ended by a zero byte.
				string[] fields = Encoding.ASCII.GetString(request, 2, request.Length - 2).Split('\0');
				string filename = fields[0];
				IPEndPoint client = from;
				if (opcode == OpWriteRequest && filename.Length > 0)
				{
					new Thread(() => ReceiveFile(address, client, Path.GetFileName(filename.Replace('\\', '/')))) { IsBackground = true }.Start();
				}
				else if (opcode == OpReadRequest)
				{
					SendTftpError(udp, client, 2, "Access violation");
					Log("TFTP read request refused: " + filename);
				}
			}
		}

		/// <summary>
		/// One write request, on a port of its own (the transfer ID): ACK 0, then each DATA block is
		/// acknowledged until one shorter than a full block ends the file.
		/// </summary>
		void ReceiveFile(System.Net.IPAddress address, IPEndPoint client, string filename, int blockSize = TftpBlockSize)
		{
			using (var udp = new UdpClient(new IPEndPoint(address, 0)))
			{
				udp.Client.ReceiveTimeout = 5000;
				var data = new MemoryStream();
				ushort expected = 1;
				byte[] ack = TftpPacket(OpAck, 0, null, 0);
				Log("TFTP write request: " + filename + " from " + client);
				while (true)
				{
					udp.Send(ack, ack.Length, client);
					byte[] packet = null;
					for (int tries = 0; packet == null; tries++)
					{
						IPEndPoint from = null;
						try
						{
							byte[] received = udp.Receive(ref from);
							if (from.Equals(client) && received.Length >= 4 && (received[0] << 8 | received[1]) == OpData)
							{
								packet = received;
							}
						}
						catch (SocketException)
						{
							if (tries >= 3)
							{
								Log("TFTP transfer of " + filename + " stopped: no data");
								return;
							}
							udp.Send(ack, ack.Length, client);
						}
					}
					ushort block = (ushort)(packet[2] << 8 | packet[3]);
					if (block != expected)
					{
						// A block sent again because our ACK was late: acknowledged again, not kept twice.
						continue;
					}
					data.Write(packet, 4, packet.Length - 4);
					ack = TftpPacket(OpAck, block, null, 0);
					if (packet.Length - 4 < blockSize)
					{
						udp.Send(ack, ack.Length, client);
						break;
					}
					expected++;
				}
				KeepReceivedFile(filename, data.ToArray());
			}
		}

		/// <summary>A file received whole: kept for its flash request and in DIR/&lt;ip&gt;/firmware/.</summary>
		void KeepReceivedFile(string filename, byte[] file)
		{
			lock (sync)
			{
				receivedFiles[filename] = file;
			}
			string folder = Path.Combine(StateDir, "firmware");
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(Path.Combine(folder, filename), file);
			Log("TFTP received " + filename + " (" + file.Length + " bytes)");
		}

		static byte[] TftpPacket(ushort opcode, ushort number, byte[] payload, int count)
		{
			byte[] packet = new byte[4 + count];
			packet[0] = (byte)(opcode >> 8);
			packet[1] = (byte)opcode;
			packet[2] = (byte)(number >> 8);
			packet[3] = (byte)number;
			if (count > 0)
			{
				Buffer.BlockCopy(payload, 0, packet, 4, count);
			}
			return packet;
		}

		static void SendTftpError(UdpClient udp, IPEndPoint to, ushort code, string message)
		{
			byte[] text = Encoding.ASCII.GetBytes(message + "\0");
			byte[] packet = TftpPacket(OpError, code, text, text.Length);
			udp.Send(packet, packet.Length, to);
		}

		#endregion

		#region Indirect link: flash requests and firmware images

		/// <summary>A flash request or a firmware image line on the indirect link (Setup.cs reads the link); the answer, or null for none.</summary>
		string FirmwareRequest(string text)
		{
			if (text.StartsWith("FWUPDATE "))
			{
				Log("flash request: " + text);
				string filename = Path.GetFileName(text.Substring("FWUPDATE ".Length).Trim().Replace('\\', '/'));
				return text + " " + Flash(filename);
			}
			return ImageLine(text);
		}

		// The lines of the image block being sent: address of each line's first byte, and its data.
		readonly SortedDictionary<long, byte[]> imageLines = new SortedDictionary<long, byte[]>();
		readonly List<string> blocksWritten = new List<string>();

		/// <summary>One line of a firmware image on the indirect link; the answer, or null for none.</summary>
		string ImageLine(string line)
		{
			lock (sync)
			{
				if (line.StartsWith("W") && line.Length >= 11 && LineSumMatches(line))
				{
					long address = Convert.ToInt64(line.Substring(1, 8), 16);
					string hex = line.Substring(9, line.Length - 11);
					imageLines[address] = Hex(hex);
					return null;
				}
				if (line.StartsWith("C") && line.Length == 9)
				{
					ulong sum = 0;
					foreach (byte[] data in imageLines.Values)
						foreach (byte b in data)
							sum = (sum + b) & 0xFFFFFFFF;
					bool same = sum == Convert.ToUInt64(line.Substring(1, 8), 16);
					Log("image checksum " + (same ? "matches" : "differs"));
					return same ? "COK" : "CNG";
				}
				// P: the lines' first address, the flash address, the length; an amplifier's sum
				// (Nodes/Gonzo.PowerShareX.cs) takes in the letter too, as if it followed STX.
				if (line.StartsWith("P") && line.Length == 27 && (LineSumMatches(line) || LineSumMatches(STX + line)))
				{
					long start = Convert.ToInt64(line.Substring(1, 8), 16);
					long target = Convert.ToInt64(line.Substring(9, 8), 16);
					int length = Convert.ToInt32(line.Substring(17, 8), 16);
					var block = new MemoryStream();
					foreach (KeyValuePair<long, byte[]> data in imageLines)
					{
						if (data.Key != start + block.Length)
						{
							break;
						}
						block.Write(data.Value, 0, data.Value.Length);
					}
					imageLines.Clear();
					if (block.Length != length)
					{
						Log("image block at " + start.ToString("X8") + " incomplete: " + block.Length + " of " + length + " bytes");
						return "FAIL";
					}
					string folder = Path.Combine(StateDir, "firmware");
					Directory.CreateDirectory(folder);
					File.WriteAllBytes(Path.Combine(folder, target.ToString("X8") + ".bin"), block.ToArray());
					blocksWritten.Add(target.ToString("X8") + ":" + length);
					Log("image block written at " + target.ToString("X8") + " (" + length + " bytes)");
					return "POK";
				}
				if (line == "D")
				{
					File.WriteAllText(Path.Combine(StateDir, "firmware.txt"), "fw=" + Firmware + "\nblocks=" + string.Join(",", blocksWritten) + "\n");
					Log("image done: " + blocksWritten.Count + " block(s)");
					blocksWritten.Clear();
					return null;
				}
				Log("indirect request not understood: " + (line.Length > 40 ? line.Substring(0, 40) + "..." : line));
				return null;
			}
		}

		/// <summary>The last two characters are the folded sum of those after the first.</summary>
		static bool LineSumMatches(string line)
		{
			int sum = 0;
			for (int i = 1; i < line.Length - 2; i++)
			{
				sum += line[i];
				sum = (sum & 0xFF) ^ (sum >> 8);
			}
			return sum.ToString("X2") == line.Substring(line.Length - 2);
		}

		static byte[] Hex(string hex)
		{
			byte[] data = new byte[hex.Length / 2];
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			}
			return data;
		}

		/// <summary>
		/// Flashes a file received before: the version in its name becomes the device's firmware.
		/// </summary>
		string Flash(string filename)
		{
			lock (sync)
			{
				byte[] file;
				if (!receivedFiles.TryGetValue(filename, out file) || file.Length == 0)
				{
					return "FAILED: no file " + filename + " was received";
				}
				Match version = Regex.Match(filename, @"_v(\d+\.\d+)");
				if (version.Success)
				{
					Firmware = version.Groups[1].Value;
				}
				receivedFiles.Remove(filename);
				File.WriteAllText(Path.Combine(StateDir, "firmware.txt"), "fw=" + Firmware + "\nflashed=" + filename + "\nbytes=" + file.Length + "\n");
				Log("flashed " + filename + ": firmware " + Firmware);
				return "SUCCESS";
			}
		}

		#endregion
	}
}
