using System;
using System.Collections.Generic;

namespace Norvivex.Creator.Net.Firmware
{
	/// <summary>
	/// One data line: a start address, a length in hex characters, and those characters.
	/// </summary>
	internal class ChunkLine
	{
		public ChunkLine(long address, long length, char[] hexStr)
		{
			Address = address;
			Length = length;
			HexStr = hexStr;
		}
		
		public long Address;
		public long Length;
		public char[] HexStr;
    }
	
	
	/// <summary>
	/// Holds data lines and can merge runs of adjacent ones into fewer, longer lines.
	/// </summary>
	internal class DataChunk
	{
		public DataChunk()
		{
			this.Lines = new List<ChunkLine>();
		}
		
		public List<ChunkLine> Lines;
		
		public void AddLine(ChunkLine line)
		{
			Lines.Add(line);
		}
		
		/// <summary>
		/// Merges lines whose addresses follow on directly, in list order and without sorting. Each
		/// merged line's text must fit in maxLen characters or the copy overruns the array. For
		/// example, lines at 0x10 of length 4 and 0x14 of length 2 become one line at 0x10 of
		/// length 6.
		/// </summary>
		public void CreateMetaLines(long maxLen)
		{
			bool doLog = false;
			
			if(Lines.Count <= 0)
				return;
			
			
			List<ChunkLine> _tmpList = new List<ChunkLine>();
			
			ChunkLine[] lines = Lines.ToArray();
			
			ChunkLine curr_chunk = null;
			ChunkLine sub_chunk = lines[0];
			long start_address = lines[0].Address;
			long end_address = lines[0].Address + lines[0].Length - 1;
			long total_length = lines[0].Length;
			// Each merged line gets a buffer of maxLen; positions past Length stay as null
			// characters.
			char[] newHex = new char[maxLen];
			for(int i= 0; i<total_length; ++i)
				newHex[i] = sub_chunk.HexStr[i];
			
			long last_index = 0;
			for(long i = 1; i<lines.Length; ++i)
			{
				sub_chunk = lines[i];
				long curr_line_length = sub_chunk.Length;
				long curr_line_address = sub_chunk.Address;
				long curr_line_end_address = curr_line_address + curr_line_length - 1;
				
				// if these are NOT contiguous, make a new line out of what we've accumulated
				if(end_address != curr_line_address - 1)
				{
					if(doLog)
					{
						Console.WriteLine("Combining [" + (i - last_index) + "] lines from index " + (last_index + 1) + " to " + i + ") into a megaLine");
	            		Console.WriteLine("\tAddress Range: (" + start_address + ", " + (start_address + total_length - 1) + ")");
					}
					
					// make a big line and add it to the temp list
					last_index = i;
					curr_chunk = new ChunkLine(
												start_address, 
												total_length,
												newHex
											    );
					_tmpList.Add(curr_chunk);
					
					// start over
					start_address = curr_line_address;
					end_address = curr_line_end_address;
					total_length = curr_line_length;
					
					newHex = new char[maxLen];
					// note -- you've finshed off the chunk at i, so sub_chunk can be primed from here!!!
					for(long j=0; j<curr_line_length; ++j)
						newHex[j] = sub_chunk.HexStr[j];
				}
				else // append to an existing block
				{
					long cIndex = 0;
					long sIndex = total_length;
					while(cIndex < curr_line_length)
					{
						newHex[sIndex++] = sub_chunk.HexStr[cIndex++];
					}
					
					end_address = curr_line_end_address;
					total_length += curr_line_length;
				}
			}
			
			// describe the last group of lines
			long count = lines.Length;
			if(doLog)
			{
				Console.WriteLine("Combining [" + (count - last_index) + "] lines from index " + last_index + 1 + " to " + count + ") into a megaLine");
				Console.WriteLine("\tAddress Range: (" + start_address + ", " + (start_address + total_length - 1) + ")");
			}

			curr_chunk = new ChunkLine(
											start_address, 
											total_length,
											newHex
										   );
			// The last group is never added inside the loop, so it is added here.
			_tmpList.Add(curr_chunk);
							
			// delete all the old ones and replaced with the new one
			Lines = _tmpList;
		}
		
		public long NumLines()
		{
           return Lines.Count;
        }
    }
}
