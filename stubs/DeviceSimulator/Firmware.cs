// Stands in for the firmware side of the devices of Program.cs, written from the designer's
// firmware update code: Net/Firmware/FirmwareUpdateManager.cs (UploadDecoderFwFile) and
// NorvivexEndpointUpdater.cs, which send the file over TFTP through Tftp.Net, and the flash request
// of Nodes/AVDecoder.cs (RequestFlash).
// - UDP port 69 on the device's address: a TFTP server (RFC 1350) that takes write requests in
//   512-byte blocks (no options) and keeps each file received as DIR/<ip>/firmware/<name>; read
//   requests are refused.
// - TCP port 9009 on the device's address: "FWUPDATE <name>" (framed by STX and ETX) flashes a file
//   received before; the answer, raw, is "FWUPDATE <name> SUCCESS" and the device then reports the
//   version of the file's name (..._v1.234.bin) as its firmware, or "FWUPDATE <name> FAILED: ..."
//   when no such file came. DIR/<ip>/firmware.txt holds the firmware version and the file flashed.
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
		const int FlashPort = 9009;
		const int TftpBlockSize = 512;
		const ushort OpReadRequest = 1, OpWriteRequest = 2, OpData = 3, OpAck = 4, OpError = 5;

		/// <summary>The files received over TFTP, by name, until they are flashed.</summary>
		readonly Dictionary<string, byte[]> receivedFiles = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

		void StartFirmware()
		{
			var address = System.Net.IPAddress.Parse(IPAddress);
			var tftp = new UdpClient(new IPEndPoint(address, TftpPort));
			new Thread(() => ServeTftp(tftp, address)) { IsBackground = true }.Start();
			var flash = new TcpListener(address, FlashPort);
			flash.Start();
			new Thread(() => AcceptLoop(flash, ServeFlash)) { IsBackground = true }.Start();
		}

		#region TFTP

		void ServeTftp(UdpClient udp, System.Net.IPAddress address)
		{
			while (true)
			{
				IPEndPoint from = null;
				byte[] request;
				try
				{
					request = udp.Receive(ref from);
				}
				catch (SocketException)
				{
					continue;
				}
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
		void ReceiveFile(System.Net.IPAddress address, IPEndPoint client, string filename)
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
					if (packet.Length - 4 < TftpBlockSize)
					{
						udp.Send(ack, ack.Length, client);
						break;
					}
					expected++;
				}
				byte[] file = data.ToArray();
				lock (sync)
				{
					receivedFiles[filename] = file;
				}
				string folder = Path.Combine(StateDir, "firmware");
				Directory.CreateDirectory(folder);
				File.WriteAllBytes(Path.Combine(folder, filename), file);
				Log("TFTP received " + filename + " (" + file.Length + " bytes)");
			}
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

		#region Flash

		void ServeFlash(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			var request = new StringBuilder();
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					return;
				}
				if (b == STX)
				{
					request.Clear();
					continue;
				}
				if (b != ETX)
				{
					request.Append((char)b);
					continue;
				}
				string text = request.ToString();
				Log("flash request: " + text);
				if (!text.StartsWith("FWUPDATE "))
				{
					continue;
				}
				string filename = Path.GetFileName(text.Substring("FWUPDATE ".Length).Trim().Replace('\\', '/'));
				byte[] reply = Wire.GetBytes(text + " " + Flash(filename));
				stream.Write(reply, 0, reply.Length);
			}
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
