/*
 * Parses a Motorola S-record text stream into address-tagged ChunkLines held in OverflowChunk.
 * ReadMotorolaFile calls GetLine repeatedly; GetLine reads one text line and lets the shared
 * MotLine parse it. Each data record (types 1 to 3) is then copied from MotLine's fields into a
 * new ChunkLine before the next line overwrites them. A type 7, 8 or 9 record, or two blank lines
 * in a row, ends reading, and CreateMetaLines and DumpChunks act on whatever lines have been
 * collected.
 */
using Norvivex.LegoLib;
using System;
using System.IO;

namespace Norvivex.Creator.Net.Firmware
{
  /// <summary>Represents any Motorola hex file, including firmware and i2c files</summary>
  internal class MotHexFile
  {
    public string FileHeader;

    public long StartAddress;

    public StreamReader Stream;

    private MotLine motLine = new MotLine();

    public DataChunk OverflowChunk = new DataChunk();

    public MotHexFile(StreamReader stream)
    {
      Stream = stream;
    }

    /// <summary>
    /// Returns false if the stream ends without a termination record or a line fails to parse;
    /// header records (type 0) are parsed but not stored.
    /// </summary>
    public bool ReadMotorolaFile()
    {
      bool done;
      int lineType;
      while (true)
      {
        if (!GetLine(out done, out lineType))
        {
          return false;
        }

        if (done)
        {
          break;
        }

        if (lineType != 0)
        {
          ChunkLine chunkLine = new ChunkLine(motLine.ReadAddress, motLine.ReadLength, motLine.ReadByteString);
          OverflowChunk.AddLine(chunkLine);
        }
      }
      return true;
    }

    /// <summary>
    /// Linear search for the first block whose inclusive range holds addr, e.g. 5000 falls in a
    /// 4096–8191 block; returns -1 if no block does.
    /// </summary>
    public int GetBucketIndex(long addr, FlashBlock[] flashBlocks)
    {
      for (int i = 0; i < flashBlocks.Length; i++)
      {
        if (addr >= flashBlocks[i].StartAddress && addr <= flashBlocks[i].EndAddress)
        {
          return i;
        }
      }

      return -1;
    }

    public bool GetLine(out bool done, out int lineType)
    {
      done = false;
      lineType = -1;
      string text = Stream.ReadLine();
      if (text == null)
      {
        return false;
      }

      // if we encounter a blank line, read the next.
      // the second empty line marks the end of the firmware file.
      if (text.Length == 0)
      {
        text = Stream.ReadLine();
        if (text != null && text.Length == 0)
        {
          done = true;
          return true;
        }
      }
      lineType = motLine.Analyze(text);
      switch (lineType)
      {
        case 0:
          return true;
        case 1:
        case 2:
        case 3:
          return true;
        case 7:
        case 8:
        case 9:
          StartAddress = motLine.ReadLastAddress;
          done = true;
          return true;
        case 4:
        case 5:
        case 6:
        default:
          return false;
      }
    }

    public void DumpChunks()
    {
      if (OverflowChunk == null)
      {
        return;
      }

      long lineCount = OverflowChunk.NumLines();
      if (lineCount <= 0L)
      {
        return;
      }

      Console.WriteLine("Number of lines: " + lineCount);
      // Per-line details are printed only when there are at most 10 lines.
      if (lineCount > 10L)
      {
        return;
      }

      foreach (ChunkLine chunkLine in OverflowChunk.Lines)
      {
        Console.WriteLine("Address: " + chunkLine.Address + "; Length: " + chunkLine.Length + "; End: " + (chunkLine.Address + chunkLine.Length - 1L));
      }
    }

    public void CreateMetaLines(long maxLen)
    {
      if (OverflowChunk != null)
      {
        OverflowChunk.CreateMetaLines(maxLen);
      }
    }

    public void Dispose()
    {
      if (Stream != null)
      {
        Stream.Close();
      }
    }
  }
}
