using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.General;


namespace Norvivex.Creator.Net.Firmware
{
	internal class DuploUpdater
	{
		private readonly bool bypassWrite = false;

		private readonly Duplo cc64;

		private StreamWriter debugStream;

		private readonly bool dumpWrite  = false;

		private readonly FlashBlock[] fb;

		private MotHexFile firmwareFile;

		private MotHexFile osFile;

		private readonly IProgress progressBar;

		private int progressBarValue;

		private readonly int progressBarStep = 2;

		/// <summary>Constructor</summary>
		/// <param name="cc64">Device to be updated</param>
		/// <param name="progressBar">Reference to progress form defined and displayed by caller</param>
		public DuploUpdater(Duplo cc64, IProgress progressBar)
		{
			this.cc64 = cc64;
			this.progressBar = progressBar;

			fb = InitFlashBlocks();
		}

		#region Public Methods

		public bool DoUpdate(out string warning)
		{
			warning = string.Empty;
			try
			{
				if (!GetReadyToProgram(out warning))
				{
					return false;
				}

				// Update firmware
				if (!UpdateFirmware())
				{
					ShutDownOnFailure();
					warning = "Failed to update firmware.";
					return false;
				}

				if (!UpdateOs())
				{
					ShutDownOnFailure();
					warning = "Failed to update os.";
					return false;
				}

				// Update progress bar
				progressBar.SetValue(95);

				Reboot(2162688L);

				// Allow some time for reboot to occur before disconnecting from network
				IDEForm.Instance.WaitMsecs(1000);

				cc64.Disconnect();
				ShutDownAfterReboot();
			}
			catch (Exception e)
			{
				ApplicationLog.Error(e);
				ShutDownAfterReboot();
				return false;
			}
			return true;
		}

		public bool DoOsSetup(string osPath)
		{
			StreamReader streamReader = new StreamReader(osPath);
			osFile = new MotHexFile(streamReader);
			if (!osFile.ReadMotorolaFile())
			{
				return false;
			}

			osFile.CreateMetaLines(65536L);

			return true;
		}

		/// <summary>Open and read contents of firmware file</summary>
		/// <param name="fwPath">Full path of firmware file</param>
		/// <returns>Return true if successful</returns>
		public bool DoFirmwareSetup(string fwPath)
		{
			bool verbose = false;
			StreamReader streamReader = new StreamReader(fwPath);
			firmwareFile = new MotHexFile(streamReader);
			if (!firmwareFile.ReadMotorolaFile())
			{
				return false;
			}

			// Merging algorithm currently intended to merge ChunkLines to a max length of 120,000 bytes;
			// Since flash sectors are 128K in length
			firmwareFile.CreateMetaLines(120000L);

			// Step1. Sort list by address
			List<ChunkLine> list = new List<ChunkLine>();
			while (firmwareFile.OverflowChunk.Lines.Count > 0)
			{
				ChunkLine chunkLine = null;
				foreach (ChunkLine chunkLine2 in firmwareFile.OverflowChunk.Lines)
				{
					if (chunkLine == null || chunkLine2.Address < chunkLine.Address)
					{
						chunkLine = chunkLine2;
					}
				}

				if (chunkLine != null)
				{
					list.Add(chunkLine);
					firmwareFile.OverflowChunk.Lines.Remove(chunkLine);
				}
			}

			firmwareFile.OverflowChunk.Lines = list;

			// Step 2. Determine Flash Blockmask
			long num = 0L;
			bool[] array = new bool[fb.Length];
			foreach (ChunkLine chunkLine3 in firmwareFile.OverflowChunk.Lines)
			{
				long address = chunkLine3.Address;
				long num2 = chunkLine3.Length;

				// round address down to multiple of 128
				address &= -128L;

				// round length to 128
				num2 += 127L;
				num2 &= -128L;

				// rounded: address..address+length-1
				long address2 = address + num2 - 1L;
				int bucketIndex = firmwareFile.GetBucketIndex(address, fb);
				int bucketIndex2 = firmwareFile.GetBucketIndex(address2, fb);
				for (int i = bucketIndex; i <= bucketIndex2; i++)
				{
					array[i] = true;
				}
			}

			for (int j = 0; j < array.Length; j++)
			{
				if (array[j])
				{
					long num3 = 1 << j;
					num += num3;
				}
			}

			string arg = string.Format("{0:X8}", num);

			List<ChunkLine> list2 = new List<ChunkLine>();
			ChunkLine chunkLine4 = null;
			int num5 = 0;
			int num6 = 0;
			if (verbose)
			{
				Console.WriteLine("\nMerge or Absorb Lines where abutting, overlapping or subsumed");
			}

			foreach (ChunkLine chunkLine5 in firmwareFile.OverflowChunk.Lines)
			{
				num5++;
				if (verbose)
				{
					Console.WriteLine("Process Line " + num5);
				}

				if (chunkLine4 != null && chunkLine5.Address <= chunkLine4.Address + chunkLine4.Length)
				{
					long num7 = chunkLine5.Address - chunkLine4.Address;
					long num8 = chunkLine4.Length - num7;
					string text = string.Empty;
					for (long num9 = 0L; num9 < num8; num9 += 1L)
					{
						string text2 = string.Format("{0:X2}", (int)chunkLine4.HexStr[num7 + num9]);
						text += text2;
					}

					if (verbose)
					{
						Console.WriteLine("Displaced data [" + num8 + "] = " + text);
					}

					for (int k = 0; k < chunkLine5.Length; k++)
					{
						chunkLine4.HexStr[num7 + k] = chunkLine5.HexStr[k];
					}

					if (num7 + chunkLine5.Length > chunkLine4.Length)
					{
						chunkLine4.Length = num7 + chunkLine5.Length;
						if (verbose)
						{
							Console.WriteLine("\t\tLine " + num5 + " Added to line " + num6);
						}

						// Added below for padding the entire line
						long num10 = chunkLine4.Length;
						num10 += 127L;
						num10 &= -128L;
						long num11 = num10 - chunkLine4.Length;
						if (num11 > 0L)
						{
							if (verbose)
							{
								Console.WriteLine("After merge, convert expanded length from " + chunkLine4.Length + " by " + num11 + " to " + num10);
							}

							for (long num12 = chunkLine4.Length; num12 < num10; num12 += 1L)
							{
								chunkLine4.HexStr[num12] = 'Í';
							}

							chunkLine4.Length = num10;
						}
					}

					list2.Add(chunkLine5);
				}
				else
				{
					// Lengthen and Reposition chunk lines to conform to 128-byte chunks
					// round address down to multiple of 128
					long num13 = chunkLine5.Address;

					// round up to 128 multiple
					long num14 = chunkLine5.Length;
					num13 &= -128L;
					num14 += 127L;
					num14 &= -128L;

					// displacement from start of line
					long num15 = chunkLine5.Address - num13;
					long num16 = num14 - chunkLine5.Length;
					if (num16 > 0L)
					{
						if (verbose)
						{
							Console.WriteLine("Convert expanded length from " + chunkLine5.Length + " by " + num16 + " to " + num14);
						}
						for (long num17 = chunkLine5.Length; num17 < num14; num17 += 1L)
						{
							chunkLine5.HexStr[num17] = 'Í';
						}

						chunkLine5.Length = num14;
					}

					if (num15 > 0L)
					{
						if (verbose)
						{
							Console.WriteLine("Convert expanded address from " + chunkLine5.Address + " by " + num15 + " to " + num13);
						}

						long num20 = (num15 + num14 - num16 + 127L) & -128L;
						char[] array2 = new char[num20];
						for (long num18 = 0L; num18 < num20; num18 += 1L)
						{
							// refill
							array2[num18] = 'Í';
						}

						for (long num19 = 0L; num19 < num14 - num16; num19 += 1L)
						{
							// shift
							array2[num19 + num15] = chunkLine5.HexStr[num19];
						}

						if (verbose)
						{
							Console.WriteLine("Pad Line " + num5 + " Start by " + num15 + " to " + num13);
						}

						if (num16 > 0L)
						{
							if (verbose)
							{
								Console.WriteLine("Pad Line " + num5 + "; Length by " + num16 + " to " + num14);
							}
						}

						chunkLine5.HexStr = array2;
						chunkLine5.Address = num13;
						chunkLine5.Length = num20;
					}

					if (verbose)
					{
						Console.WriteLine("\tPreserve Line " + num5 + "; Address Range: (" + chunkLine5.Address + ", " + (chunkLine5.Address + chunkLine5.Length - 1L) + ")");
					}

					chunkLine4 = chunkLine5;
					num6 = num5;
				}
			}

			foreach (ChunkLine chunkLine6 in list2)
			{
				firmwareFile.OverflowChunk.Lines.Remove(chunkLine6);
			}

			// Replace last 8 characters of header string (32 bits) with a 32-bit mask indicating the flash
			// blocks occupied by the update; These are the flash blocks to be erased before the update proceeds
			firmwareFile.FileHeader = "00000004FFAA5500" + arg;
			firmwareFile.DumpChunks();
			return true;
		}

		#endregion

		#region Private Update

		private bool GetReadyToProgram(out string warning)
		{
			warning = String.Empty;
			string reply = String.Empty;

			// PC-125 Display progress bar and caption, and set progress bar to zero.

			if (progressBar != null && cc64 != null)
			{
				progressBar.SetValue(0);
				progressBar.SetTitle("Firmware Update for " + cc64.LabelString);
				progressBar.SetLabel("Transferring firmware." + cc64.IPAddress);
			}

			// PC-125 Tell the Phoenix to enter Firmware download mode.
			string query = "w";
			if (!cc64.SendMessageNoResponse(query, true, false))
			{
				return false;
			}

			// PC-125 Disconnect init sockets.
			cc64.ConnectIndirect();

			// PC-125 Tell the Phoenix to blank its LCD display.
			query = "AC";
			if (!cc64.SendMessageResponse(query, false, false, out warning))
			{
				return false;
			}

			// PC-125 Update progress bar.
			progressBar.SetValue(10);

			// PC-125 Tell the Phoenix to reboot into firmware download mode.
			query = "P";
			if (!cc64.SendMessageNoResponse(query, false, false))
			{
				return false;
			}

			// PC-125 Disconnect.
			cc64.Disconnect();

			// PC-125 Wait a few seconds for the Phoenix to reboot
			IDEForm.Instance.WaitMsecs(6000);

			// PC-125 Connect to amain Phoenix port.
			cc64.ConnectIndirect();

			// PC-125 Tell the Phoenix to blank its LCD display.
			query = "AC";
			if (!cc64.SendMessageResponse(query, false, false, out warning))
			{
				return false;
			}

			// PC-125 Update progress bar.
			progressBarValue = 20;
			progressBar.SetValue(progressBarValue);
			return true;
		}

		public void ShutDownOnFailure()
		{
			// PC-125 Release memory, close files, disconnect from hardware
			if (firmwareFile != null)
			{
				firmwareFile.Dispose();
			}

			if (osFile != null)
			{
				osFile.Dispose();
			}

			cc64.Disconnect();

			// PC-125 Update progress bar.
			progressBar.SetValue(100);

			// Force a real update of the progress bar.
			Thread.Sleep(100);
		}

		// Release memory, close files; But don't disconnect because socket has already been lost
		public void ShutDownAfterReboot()
		{
			if (firmwareFile != null)
			{
				firmwareFile.Dispose();
			}

			if (osFile != null)
			{
				osFile.Dispose();
			}

			progressBar.SetValue(100);
		}

		/// <summary>Write OS file lines to device memory</summary>
		/// <returns>Return true if successful</returns>
		private bool UpdateOs()
		{
			try
			{
				progressBarValue = 80;
				progressBarValue += progressBarStep;
				progressBar.SetValue(progressBarValue);

				if (dumpWrite)
				{
					// Open debug stream
					string path = Application.StartupPath + "\\debugOSStream.txt";
					DebugStreamOpen(path);
				}

				if (osFile.OverflowChunk != null)
				{
					foreach (ChunkLine chunkLine in osFile.OverflowChunk.Lines)
					{
						if (!WriteDuploMemory(cc64, chunkLine.Address, chunkLine.Length, chunkLine.HexStr))
						{
							return false;
						}

						// PC-125 Update progress bar.
						progressBarValue += progressBarStep;
						progressBar.SetValue(progressBarValue);
					}
				}

				if (dumpWrite)
				{
					// Close debug stream
					DebugStreamClose();
				}
			}
			catch (Exception e)
			{
				ApplicationLog.Error(e);
				return false;
			}
			finally
			{
				// Reset progress bar.
				progressBar.SetValue(100);
			}

			return true;
		}

		/// <summary>Write firmware file to flash</summary>
		/// <returns>Return true if successful</returns>
		private bool UpdateFirmware()
		{
			bool verbose = false;
			try
			{
				// Allow this time before download process to ensure that dialog box has
				// been updated and avoid spurious dialog box
				IDEForm.Instance.WaitMsecs(3000);

				if (dumpWrite)
				{
					// Open debug stream
					string path = Application.StartupPath + "\\debugFirmwareStream.txt";
					DebugStreamOpen(path);
				}

				// PC-125 Clear out flash.
				progressBarValue = 30;
				progressBar.SetValue(progressBarValue);

				string reply;
				for (int q = 12; q < 15; q++)
				{
					EraseDuploFlash(cc64, q, out reply);
					if (!reply.Equals("SUCCESSFUL"))
					{
						return false;
					}

					// Update progress bar.
					progressBarValue += 3;
					progressBar.SetValue(progressBarValue);
				}

				// Write data to RAM.
				bool headerInto = false;
				char[] array = new char[32768L];
				long num = 0L;
				int count = 0;
				long dst = 262144L;

				int j = firmwareFile.OverflowChunk.Lines.Cast<ChunkLine>().Count();
				foreach (ChunkLine chunkLine in firmwareFile.OverflowChunk.Lines)
				{
					bool lineHeaderInto = false;
					long num2 = chunkLine.Length;
					long num3 = num2;
					long num4 = 0L;
					count++;
					while (num3 > 0L)
					{
						if (!headerInto)
						{
							int j2 = 0;
							int num5 = 0;
							while (j2 < 12)
							{
								array[num++] = (char)int.Parse(this.firmwareFile.FileHeader.Substring(num5, 2), NumberStyles.HexNumber);
								j2++;
								num5 += 2;
							}

							if (verbose)
							{
								Console.WriteLine("File Header: (" + this.firmwareFile.FileHeader + ")");
							}

							headerInto = true;
						}

						// Add metaline **before** data, so bootloader may choose to pad out as necessary
						long num6 = 0L;
						if (!lineHeaderInto)
						{
							if (count == j)
							{
								long num7 = 16L;
								if (num3 > 32768L)
								{
									num7 = 32L;
								}

								long num8 = num3 + num7 + 4L;
								num6 = (num8 + 127L & -128L) - num8;
								if (num6 > 0L)
								{
									long length = chunkLine.Length;
									for (long num9 = length; num9 < length + num6; num9 += 1L)
									{
										// termination pad
										chunkLine.HexStr[num9] = 'ÿ';
									}

									for (long num10 = length; num10 < length + 4L; num10 += 1L)
									{
										// Ignored final CRC bytes
										chunkLine.HexStr[num10] = '\0';
									}

									num3 += num6;
								}
							}

							string text = string.Format("{0:X8}", num2);
							string text2 = string.Format("{0:X8}", chunkLine.Address + num4);
							string text3 = text + text2;
							num2 += num6;
							int j3 = 0;
							int num11 = 0;
							while (j3 < 8)
							{
								array[num++] = (char)int.Parse(text3.Substring(num11, 2), NumberStyles.HexNumber);
								j3++;
								num11 += 2;
							}

							if (verbose)
							{
								Console.WriteLine("Line Header: (" + text3 + ")");
							}

							lineHeaderInto = true;
						}

						long num12 = 32768L - num;
						long num13 = ((num3 <= num12) ? num3 : num12);
						for (int k2 = 0; k2 < num13; k2++)
						{
							array[num++] = chunkLine.HexStr[num4 + k2];
						}

						if (num == 32768L || count == j)
						{
							if (!WriteDuploMemory(cc64, 2162688L, num, array))
							{
								return false;
							}

							// PC-125 Update progress bar.
							progressBarValue += progressBarStep;
							progressBar.SetValue(progressBarValue);

							// PC-125 Copy from RAM to flash.
							ProgramDuploFlash(cc64, 2162688L, dst, num, out reply);
							dst += num;
							if (!reply.Equals("SUCCESSFUL"))
							{
								return false;
							}

							// PC-125 Update progress bar.
							progressBarValue += 6;
							progressBar.SetValue(progressBarValue);
							num = 0L;
						}

						num4 += num13;
						num3 = num2 - num4;
					}
				}
			}
			catch (Exception e)
			{
				ApplicationLog.Error(e);
				progressBar.SetValue(100);
				return false;
			}
			finally
			{
				if (dumpWrite)
				{
					// Close debug stream
					DebugStreamClose();
				}
			}

			return true;
		}

		#endregion

		#region Private Helpers

		private bool WriteDuploMemory(Duplo cc64, long address, long writeLength, char[] hexPayload)
		{
			// PC-125 Convert address to a hex string and build the write command.
			string arg = string.Format("{0:X8}", address);
			string arg2 = string.Format("{0:X4}", writeLength);
			string query = "W" + arg + arg2;
			if (dumpWrite)
			{
				DebugStreamWrite(query);
			}

			if (!bypassWrite && !cc64.SendMessageNoResponse(query, false, false))
			{
				return false;
			}

			// PC-125 Convert the write data from a byte array to a hex string.
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < writeLength; i++)
			{
				int num = hexPayload[i];
				string text = string.Format("{0:X2}", num);
				stringBuilder.Append(text);
			}

			query = stringBuilder.ToString();
			if (dumpWrite)
			{
				DebugStreamWrite(query);
			}

			if (!bypassWrite && !cc64.SendMessageNoResponse(query, false, false))
			{
				return false;
			}

			return true;
		}

		private bool ReadDuploMemory(Duplo cc64, long address, long readLength, out string reply)
		{
			// PC-125 Convert address to a hex string and build the read command.
			string arg = string.Format("{0:X8}", address);
			string arg2 = string.Format("{0:X4}", readLength);
			string query = "R" + arg + arg2;
			if (!cc64.SendMessageResponse(query, false, false, out reply))
			{
				return false;
			}

			return true;
		}

		private bool EraseDuploFlash(Duplo cc64, int blockIndex, out string reply)
		{
			reply = "SUCCESSFUL";

			// PC-125 Convert block number to a hex string and build the erase command.
			string text = string.Format("{0:X2}", blockIndex);
			string query = "E" + text;
			if (!bypassWrite)
			{
				if (!cc64.SendMessageResponse(query, false, false, out reply))
				{
					return false;
				}

				if (!reply.Equals("SUCCESSFUL"))
				{
					return false;
				}
			}
			return true;
		}

		private bool ProgramDuploFlash(Duplo cc64, long src, long dst, long length, out string reply)
		{
			reply = "SUCCESSFUL";

			// PC-125 Convert params to hex strings and build the program flash command.
			string arg = string.Format("{0:X8}", src);
			string arg2 = string.Format("{0:X8}", dst);
			string arg3 = string.Format("{0:X8}", length);
			string query = "F" + arg + arg2 + arg3;
			if (dumpWrite)
			{
				DebugStreamWrite(query);
			}

			if (!bypassWrite)
			{
				if (!cc64.SendMessageResponse(query, false, false, out reply))
				{
					return false;
				}

				if (!reply.Equals("SUCCESSFUL"))
				{
					return false;
				}
			}
			return true;
		}

		private void Reboot(long startAddress)
		{
			// PC-125 Update progress bar.
			progressBar.SetValue(100);

			// PC-125 Convert start address to a hex string and build the reboot command.
			string arg = string.Format("{0:X8}", startAddress);
			string query = "B" + arg;
			if (dumpWrite)
			{
				DebugStreamWrite(query);
			}

			if (!bypassWrite)
			{
				// Message is not acknowledged, so don't expect any response
				cc64.SendMessageNoResponse(query, false, false);
			}

			// Reset progress bar.
			progressBar.SetValue(0);
		}

		private static FlashBlock[] InitFlashBlocks()
		{
			// 8 4kB blocks + 1 32kB block + 7 64kB blocks
			FlashBlock[] array = new FlashBlock[16];

			// 4kB
			int num = 4096;
			for (int i = 0; i < 8; i++)
			{
				array[i] = new FlashBlock(i * num, (i + 1) * num - 1);
			}

			// 32kB
			array[8] = new FlashBlock(32768, 65535);

			// 64kB
			num = 65536;
			int num2 = 1;
			int num3 = 2 * num;
			while (num2 < 8)
			{
				array[8 + num2] = new FlashBlock(num2 * num, num3 - 1);
				num2++;
				num3 += num;
			}

			return array;
		}

		private void DebugStreamOpen(string path)
		{
			debugStream = new StreamWriter(path, false, IDEForm.Instance.Encoding);
		}

		private void DebugStreamClose()
		{
			debugStream.Close();
			debugStream = null;
		}

		private void DebugStreamWrite(string str)
		{
			if (debugStream == null)
			{
				return;
			}

			int num = 128;
			for (int num2 = str.Length; num2 > num; num2 -= num)
			{
				string value = str.Substring(0, num);
				debugStream.WriteLine(value);
				str = str.Remove(0, num);
			}

			if (str.Length > 0)
			{
				debugStream.WriteLine(str);
			}
		}

		#endregion
	}
}
