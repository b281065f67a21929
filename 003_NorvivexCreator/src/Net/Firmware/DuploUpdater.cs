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
	/// <summary>
	/// Drives a device update over its message channel. The steps are: enter download mode, erase
	/// flash, stage firmware in device RAM and program it into flash, write the OS, then reboot.
	/// </summary>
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

		/// <summary>
		/// DoFirmwareSetup and DoOsSetup must succeed first, because the update steps read
		/// firmwareFile and osFile. Firmware is written before the OS. Returns false with a warning
		/// text on step failure; after an exception the warning keeps whatever GetReadyToProgram
		/// left in it.
		/// </summary>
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

				// The reboot start address is the same address UpdateFirmware uses as its RAM
				// staging area.
				Reboot(2162688L);

				// Allow some time for reboot to occur before disconnecting from network
				IDEForm.Instance.WaitMsecs(1000);

				cc64.Disconnect();
				// ShutDownAfterReboot does not disconnect, so the disconnect above is the only one
				// on the success path.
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

		/// <summary>
		/// OS lines are only merged into meta-lines of up to 65536 bytes. Unlike firmware, they are
		/// not sorted, aligned or padded.
		/// </summary>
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
			List<ChunkLine> sortedLines = new List<ChunkLine>();
			// Selection sort. The strict "<" picks the earliest of equal addresses first, so lines
			// with the same address keep their file order, which the overwrite-on-merge below
			// relies on.
			while (firmwareFile.OverflowChunk.Lines.Count > 0)
			{
				ChunkLine lowest = null;
				foreach (ChunkLine candidate in firmwareFile.OverflowChunk.Lines)
				{
					if (lowest == null || candidate.Address < lowest.Address)
					{
						lowest = candidate;
					}
				}

				if (lowest != null)
				{
					sortedLines.Add(lowest);
					firmwareFile.OverflowChunk.Lines.Remove(lowest);
				}
			}

			firmwareFile.OverflowChunk.Lines = sortedLines;

			// Step 2. Determine Flash Blockmask
			long blockMask = 0L;
			bool[] blockUsed = new bool[fb.Length];
			foreach (ChunkLine line in firmwareFile.OverflowChunk.Lines)
			{
				long address = line.Address;
				long length = line.Length;

				// round address down to multiple of 128
				address &= -128L;

				// round length to 128
				length += 127L;
				length &= -128L;

				// rounded: address..address+length-1
				long lastAddress = address + length - 1L;
				// An address outside every flash block gives -1, and indexing blockUsed with it
				// then throws.
				int firstBucket = firmwareFile.GetBucketIndex(address, fb);
				int lastBucket = firmwareFile.GetBucketIndex(lastAddress, fb);
				for (int i = firstBucket; i <= lastBucket; i++)
				{
					blockUsed[i] = true;
				}
			}

			for (int j = 0; j < blockUsed.Length; j++)
			{
				if (blockUsed[j])
				{
					// Bit j marks block j. With 16 blocks the int shift fits, e.g. blocks 0 and 9
					// give 0x201.
					long blockBit = 1 << j;
					blockMask += blockBit;
				}
			}

			// Eight hex digits, so the header below is always 24 hex characters, or 12 bytes,
			// which is exactly what UpdateFirmware reads back.
			string blockMaskHex = string.Format("{0:X8}", blockMask);

			List<ChunkLine> absorbedLines = new List<ChunkLine>();
			ChunkLine previous = null;
			int lineNumber = 0;
			int previousLineNumber = 0;
			if (verbose)
			{
				Console.WriteLine("\nMerge or Absorb Lines where abutting, overlapping or subsumed");
			}

			foreach (ChunkLine line in firmwareFile.OverflowChunk.Lines)
			{
				lineNumber++;
				if (verbose)
				{
					Console.WriteLine("Process Line " + lineNumber);
				}

				// Abutting lines (start == previous end) also merge. previous is always a kept
				// line that has already been aligned and padded, so offset indexes its buffer.
				if (previous != null && line.Address <= previous.Address + previous.Length)
				{
					long offset = line.Address - previous.Address;
					long displacedLength = previous.Length - offset;
					string displaced = string.Empty;
					// The displaced bytes are collected only for the verbose log.
					for (long pos = 0L; pos < displacedLength; pos += 1L)
					{
						string hex = string.Format("{0:X2}", (int)previous.HexStr[offset + pos]);
						displaced += hex;
					}

					if (verbose)
					{
						Console.WriteLine("Displaced data [" + displacedLength + "] = " + displaced);
					}

					// Overlapping bytes take the later line's data, so later records override
					// earlier ones at the same address.
					for (int k = 0; k < line.Length; k++)
					{
						previous.HexStr[offset + k] = line.HexStr[k];
					}

					// A line wholly inside previous leaves its length unchanged. Only an extension
					// past the end needs re-padding.
					if (offset + line.Length > previous.Length)
					{
						previous.Length = offset + line.Length;
						if (verbose)
						{
							Console.WriteLine("\t\tLine " + lineNumber + " Added to line " + previousLineNumber);
						}

						// Added below for padding the entire line
						long paddedLength = previous.Length;
						paddedLength += 127L;
						paddedLength &= -128L;
						long padding = paddedLength - previous.Length;
						if (padding > 0L)
						{
							if (verbose)
							{
								Console.WriteLine("After merge, convert expanded length from " + previous.Length + " by " + padding + " to " + paddedLength);
							}

							for (long pos = previous.Length; pos < paddedLength; pos += 1L)
							{
								// Same fill value as the other padding in this method.
								previous.HexStr[pos] = 'Í';
							}

							previous.Length = paddedLength;
						}
					}

					absorbedLines.Add(line);
				}
				else
				{
					// Lengthen and Reposition chunk lines to conform to 128-byte chunks
					// round address down to multiple of 128
					long alignedAddress = line.Address;

					// round up to 128 multiple
					long paddedLength = line.Length;
					// Example: address 0x1050, length 48 gives aligned 0x1000, displacement 80,
					// padded length 128 and padding 80.
					alignedAddress &= -128L;
					paddedLength += 127L;
					paddedLength &= -128L;

					// displacement from start of line
					long displacement = line.Address - alignedAddress;
					long padding = paddedLength - line.Length;
					if (padding > 0L)
					{
						if (verbose)
						{
							Console.WriteLine("Convert expanded length from " + line.Length + " by " + padding + " to " + paddedLength);
						}
						for (long pos = line.Length; pos < paddedLength; pos += 1L)
						{
							line.HexStr[pos] = 'Í';
						}

						line.Length = paddedLength;
					}

					if (displacement > 0L)
					{
						if (verbose)
						{
							Console.WriteLine("Convert expanded address from " + line.Address + " by " + displacement + " to " + alignedAddress);
						}

						// Room for the leading displacement plus the original data, rounded up to
						// 128. Example: 80 + 48 gives 128; 100 + 48 gives 256.
						long shiftedLength = (displacement + paddedLength - padding + 127L) & -128L;
						char[] shifted = new char[shiftedLength];
						for (long pos = 0L; pos < shiftedLength; pos += 1L)
						{
							// refill
							shifted[pos] = 'Í';
						}

						for (long pos = 0L; pos < paddedLength - padding; pos += 1L)
						{
							// shift
							shifted[pos + displacement] = line.HexStr[pos];
						}

						if (verbose)
						{
							Console.WriteLine("Pad Line " + lineNumber + " Start by " + displacement + " to " + alignedAddress);
						}

						if (padding > 0L)
						{
							if (verbose)
							{
								Console.WriteLine("Pad Line " + lineNumber + "; Length by " + padding + " to " + paddedLength);
							}
						}

						line.HexStr = shifted;
						line.Address = alignedAddress;
						line.Length = shiftedLength;
					}

					if (verbose)
					{
						Console.WriteLine("\tPreserve Line " + lineNumber + "; Address Range: (" + line.Address + ", " + (line.Address + line.Length - 1L) + ")");
					}

					previous = line;
					previousLineNumber = lineNumber;
				}
			}

			// Absorbed lines are removed after the loop, because the list cannot change while
			// foreach runs over it.
			foreach (ChunkLine absorbed in absorbedLines)
			{
				firmwareFile.OverflowChunk.Lines.Remove(absorbed);
			}

			// Replace last 8 characters of header string (32 bits) with a 32-bit mask indicating the flash
			// blocks occupied by the update; These are the flash blocks to be erased before the update proceeds
			firmwareFile.FileHeader = "00000004FFAA5500" + blockMaskHex;
			firmwareFile.DumpChunks();
			return true;
		}

		#endregion

		#region Private Update

		/// <summary>
		/// Order matters. "P" reboots the device, so the link is dropped, the code waits 6 s, and
		/// then reconnects before the second "AC". Any reply text from "AC" is passed back in
		/// warning.
		/// </summary>
		private bool GetReadyToProgram(out string warning)
		{
			warning = String.Empty;
			string reply = String.Empty;

			// Display progress bar and caption, and set progress bar to zero.

			if (progressBar != null && cc64 != null)
			{
				progressBar.SetValue(0);
				progressBar.SetTitle("Firmware Update for " + cc64.LabelString);
				progressBar.SetLabel("Transferring firmware." + cc64.IPAddress);
			}

			// Tell the Phoenix to enter Firmware download mode.
			string query = "w";
			if (!cc64.SendMessageNoResponse(query, true, false))
			{
				return false;
			}

			// Disconnect init sockets.
			cc64.ConnectIndirect();

			// Tell the Phoenix to blank its LCD display.
			query = "AC";
			if (!cc64.SendMessageResponse(query, false, false, out warning))
			{
				return false;
			}

			// Update progress bar.
			progressBar.SetValue(10);

			// Tell the Phoenix to reboot into firmware download mode.
			query = "P";
			if (!cc64.SendMessageNoResponse(query, false, false))
			{
				return false;
			}

			// Disconnect.
			cc64.Disconnect();

			// Wait a few seconds for the Phoenix to reboot
			IDEForm.Instance.WaitMsecs(6000);

			// Connect to amain Phoenix port.
			cc64.ConnectIndirect();

			// Tell the Phoenix to blank its LCD display.
			query = "AC";
			if (!cc64.SendMessageResponse(query, false, false, out warning))
			{
				return false;
			}

			// Update progress bar.
			progressBarValue = 20;
			progressBar.SetValue(progressBarValue);
			return true;
		}

		public void ShutDownOnFailure()
		{
			// Release memory, close files, disconnect from hardware
			if (firmwareFile != null)
			{
				firmwareFile.Dispose();
			}

			if (osFile != null)
			{
				osFile.Dispose();
			}

			cc64.Disconnect();

			// Update progress bar.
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
				// Progress starts at 82 and rises by progressBarStep per OS line. The finally
				// block always leaves it at 100, on success too.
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

						// Update progress bar.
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

				// Clear out flash.
				progressBarValue = 30;
				progressBar.SetValue(progressBarValue);

				string reply;
				// Erases block indexes 12 to 14. Per InitFlashBlocks these span 262144 to 458751.
				// Success is judged from the reply text, not from the return value.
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
				// One staging buffer of 32768 bytes. The 12-byte file header goes in only once, at
				// the start of the first buffer. Each line then gets an 8-byte header (length,
				// address) before its data.
				char[] ramBuffer = new char[32768L];
				long bufferedCount = 0L;
				int lineNumber = 0;
				// 262144 is the start of block 12, so programming begins at the first erased
				// block. It advances by each flushed buffer, headers included.
				long dst = 262144L;

				int lineCount = firmwareFile.OverflowChunk.Lines.Cast<ChunkLine>().Count();
				foreach (ChunkLine chunkLine in firmwareFile.OverflowChunk.Lines)
				{
					bool lineHeaderInto = false;
					long lineLength = chunkLine.Length;
					long remaining = lineLength;
					long lineOffset = 0L;
					lineNumber++;
					while (remaining > 0L)
					{
						if (!headerInto)
						{
							int headerByte = 0;
							int headerPos = 0;
							while (headerByte < 12)
							{
								ramBuffer[bufferedCount++] = (char)int.Parse(this.firmwareFile.FileHeader.Substring(headerPos, 2), NumberStyles.HexNumber);
								headerByte++;
								headerPos += 2;
							}

							if (verbose)
							{
								Console.WriteLine("File Header: (" + this.firmwareFile.FileHeader + ")");
							}

							headerInto = true;
						}

						// Add metaline **before** data, so bootloader may choose to pad out as necessary
						long padLength = 0L;
						if (!lineHeaderInto)
						{
							// Only the final line is padded. Example: 1000 bytes + 16 overhead + 4
							// = 1020, rounded to 1024, giving 4 pad bytes. Lines over 32768 bytes
							// count 32 bytes of overhead instead.
							if (lineNumber == lineCount)
							{
								long overhead = 16L;
								if (remaining > 32768L)
								{
									overhead = 32L;
								}

								long totalLength = remaining + overhead + 4L;
								padLength = (totalLength + 127L & -128L) - totalLength;
								if (padLength > 0L)
								{
									long length = chunkLine.Length;
									for (long pos = length; pos < length + padLength; pos += 1L)
									{
										// termination pad
										chunkLine.HexStr[pos] = 'ÿ';
									}

									for (long pos = length; pos < length + 4L; pos += 1L)
									{
										// Ignored final CRC bytes
										chunkLine.HexStr[pos] = '\0';
									}

									remaining += padLength;
								}
							}

							// The line header records the unpadded length, taken before padLength
							// is added just below.
							string lengthHex = string.Format("{0:X8}", lineLength);
							string addressHex = string.Format("{0:X8}", chunkLine.Address + lineOffset);
							string lineHeader = lengthHex + addressHex;
							lineLength += padLength;
							int headerByte = 0;
							int headerPos = 0;
							while (headerByte < 8)
							{
								ramBuffer[bufferedCount++] = (char)int.Parse(lineHeader.Substring(headerPos, 2), NumberStyles.HexNumber);
								headerByte++;
								headerPos += 2;
							}

							if (verbose)
							{
								Console.WriteLine("Line Header: (" + lineHeader + ")");
							}

							lineHeaderInto = true;
						}

						long spaceLeft = 32768L - bufferedCount;
						long copyLength = ((remaining <= spaceLeft) ? remaining : spaceLeft);
						for (int k = 0; k < copyLength; k++)
						{
							ramBuffer[bufferedCount++] = chunkLine.HexStr[lineOffset + k];
						}

						// A full buffer is flushed. Once the last line is reached, the buffer is
						// flushed after every copy, so its tail is always sent.
						if (bufferedCount == 32768L || lineNumber == lineCount)
						{
							if (!WriteDuploMemory(cc64, 2162688L, bufferedCount, ramBuffer))
							{
								return false;
							}

							// Update progress bar.
							progressBarValue += progressBarStep;
							progressBar.SetValue(progressBarValue);

							// Copy from RAM to flash.
							ProgramDuploFlash(cc64, 2162688L, dst, bufferedCount, out reply);
							dst += bufferedCount;
							if (!reply.Equals("SUCCESSFUL"))
							{
								return false;
							}

							// Update progress bar.
							progressBarValue += 6;
							progressBar.SetValue(progressBarValue);
							bufferedCount = 0L;
						}

						lineOffset += copyLength;
						// Recomputed from lineLength, which includes any termination padding.
						remaining = lineLength - lineOffset;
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

		/// <summary>
		/// Sends "W" + 8-hex address + 4-hex length, then the payload as two hex digits per char.
		/// Example: 0x40000 and 32768 give "W000400008000". With bypassWrite set, nothing is sent
		/// and the write reports success.
		/// </summary>
		private bool WriteDuploMemory(Duplo cc64, long address, long writeLength, char[] hexPayload)
		{
			// Convert address to a hex string and build the write command.
			string addressHex = string.Format("{0:X8}", address);
			string lengthHex = string.Format("{0:X4}", writeLength);
			string query = "W" + addressHex + lengthHex;
			if (dumpWrite)
			{
				DebugStreamWrite(query);
			}

			if (!bypassWrite && !cc64.SendMessageNoResponse(query, false, false))
			{
				return false;
			}

			// Convert the write data from a byte array to a hex string.
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < writeLength; i++)
			{
				int value = hexPayload[i];
				string hex = string.Format("{0:X2}", value);
				stringBuilder.Append(hex);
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

		/// <summary>
		/// Sends "R" + 8-hex address + 4-hex length; the reply carries the data.
		/// </summary>
		private bool ReadDuploMemory(Duplo cc64, long address, long readLength, out string reply)
		{
			// Convert address to a hex string and build the read command.
			string addressHex = string.Format("{0:X8}", address);
			string lengthHex = string.Format("{0:X4}", readLength);
			string query = "R" + addressHex + lengthHex;
			if (!cc64.SendMessageResponse(query, false, false, out reply))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sends "E" + 2-hex block index, e.g. 12 gives "E0C". With bypassWrite set, it reports
		/// "SUCCESSFUL" without sending.
		/// </summary>
		private bool EraseDuploFlash(Duplo cc64, int blockIndex, out string reply)
		{
			reply = "SUCCESSFUL";

			// Convert block number to a hex string and build the erase command.
			string blockHex = string.Format("{0:X2}", blockIndex);
			string query = "E" + blockHex;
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

		/// <summary>
		/// Sends "F" + source, destination and length, each as 8 hex digits, to copy staged RAM
		/// into flash.
		/// </summary>
		private bool ProgramDuploFlash(Duplo cc64, long src, long dst, long length, out string reply)
		{
			reply = "SUCCESSFUL";

			// Convert params to hex strings and build the program flash command.
			string srcHex = string.Format("{0:X8}", src);
			string dstHex = string.Format("{0:X8}", dst);
			string lengthHex = string.Format("{0:X8}", length);
			string query = "F" + srcHex + dstHex + lengthHex;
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
			// Update progress bar.
			progressBar.SetValue(100);

			// Convert start address to a hex string and build the reboot command.
			string addressHex = string.Format("{0:X8}", startAddress);
			string query = "B" + addressHex;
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

		/// <summary>
		/// Ranges are inclusive and do not overlap. Together they cover 0 to 524287: 0 to 32767 in
		/// 4 kB blocks, then 32768 to 65535, then 64 kB blocks from 65536.
		/// </summary>
		private static FlashBlock[] InitFlashBlocks()
		{
			// 8 4kB blocks + 1 32kB block + 7 64kB blocks
			FlashBlock[] blocks = new FlashBlock[16];

			// 4kB
			int blockSize = 4096;
			for (int i = 0; i < 8; i++)
			{
				blocks[i] = new FlashBlock(i * blockSize, (i + 1) * blockSize - 1);
			}

			// 32kB
			blocks[8] = new FlashBlock(32768, 65535);

			// 64kB
			blockSize = 65536;
			int block = 1;
			// Block 1 ends at 131071. Each later block ends 65536 higher.
			int blockEnd = 2 * blockSize;
			while (block < 8)
			{
				blocks[8 + block] = new FlashBlock(block * blockSize, blockEnd - 1);
				block++;
				blockEnd += blockSize;
			}

			return blocks;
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

		/// <summary>
		/// Splits into lines of at most 128 chars. It does nothing while no stream is open.
		/// </summary>
		private void DebugStreamWrite(string str)
		{
			if (debugStream == null)
			{
				return;
			}

			int lineWidth = 128;
			for (int remaining = str.Length; remaining > lineWidth; remaining -= lineWidth)
			{
				string value = str.Substring(0, lineWidth);
				debugStream.WriteLine(value);
				str = str.Remove(0, lineWidth);
			}

			if (str.Length > 0)
			{
				debugStream.WriteLine(str);
			}
		}

		#endregion
	}
}
