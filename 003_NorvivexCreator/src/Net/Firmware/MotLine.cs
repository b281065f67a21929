/*
 * Decodes one Motorola S-record line at a time, leaving the results in public fields that callers
 * read right after Analyze returns. Analyze returns the record type digit, or -1 for a line too
 * short for its declared byte count. Data records fill ReadAddress, ReadLength and ReadByteString,
 * termination records fill ReadLastAddress, and header records fill ReadString.
 */
using System;
using System.Text;

namespace Norvivex.Creator.Net.Firmware
{
  internal class MotLine
  {
    public long ReadAddress;

    public char[] ReadByteString;

    public int ReadChecksum;

    public long ReadLastAddress;

    public int ReadLength;

    public string ReadString;

    public int Analyze(string line)
    {
      bool logDataRecords = false;
      bool logOtherRecords = true;
      int length = line.Length;
      if (length < 4)
      {
        return -1;
      }

      int recordType = line[1] - '0';
      // The count field covers address, data and checksum bytes; subtracting 1 drops the checksum,
      // e.g. count 0x13 gives 18, and the line then needs at least 4 + 36 characters.
      this.ReadLength = int.Parse(line.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) - 1;
      if (length < 4 + this.ReadLength + this.ReadLength)
      {
        return -1;
      }

      byte[] bytes = new byte[this.ReadLength];
      int j = 0;
      int charPos = 4;
      while (j < this.ReadLength)
      {
        bytes[j] = (byte)int.Parse(line.Substring(charPos, 2), System.Globalization.NumberStyles.HexNumber);
        j++;
        charPos += 2;
      }

      // The checksum is optional here; a missing one is logged and stored as 0.
      int checksumPos = 4 + this.ReadLength + this.ReadLength;
      if (length >= 4 + this.ReadLength + this.ReadLength + 2)
      {
        this.ReadChecksum = int.Parse(line.Substring(checksumPos, 2), System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        Console.WriteLine("WARNING: in MotLine.Analyze (" + line + "); No Checksum!");
        this.ReadChecksum = 0;
      }

      StringBuilder stringBuilder = new StringBuilder();
      // A new 256-char buffer on every call, so arrays already handed to earlier ChunkLines keep
      // their contents.
      this.ReadByteString = new char[256];
      switch (recordType)
      {
        case 0:
        {
          // Header records carry a 2-byte address field, which is skipped; the remaining bytes are
          // kept as text.
          this.ReadLength -= 2;
          int offset = 2;
          for (int l = 0; l < this.ReadLength; l++)
          {
            char value = (char)bytes[l + offset];
            stringBuilder.Append(value);
          }

          if (logOtherRecords)
          {
            Console.WriteLine(string.Concat(new object[]
            {
              "Type = ",
              recordType,
              "; \tChecksum = ",
              this.ReadChecksum.ToString("000"),
              "; \tComment = ",
              stringBuilder
            }));
          }

          this.ReadString = stringBuilder.ToString();
          break;
        }

        case 1:
        case 2:
        case 3:
        {
          this.ReadAddress = 0L;
          // Address width is recordType + 1 bytes (S1 2, S2 3, S3 4), read big-endian, so S2 bytes
          // 01 23 45 give 0x012345; what remains of ReadLength is the data byte count.
          this.ReadLength -= recordType + 1;
          for (int i = 0; i < recordType + 1; i++)
          {
            this.ReadAddress <<= 8;
            this.ReadAddress |= bytes[i];
          }

          int dataStart = recordType + 1;
          for (int m = 0; m < this.ReadLength; m++)
          {
            // Each data byte is stored as a char with the same value, 0 to 255.
            this.ReadByteString[m] = (char)int.Parse(bytes[m + dataStart].ToString("000"));
          }

          if (logDataRecords)
          {
            StringBuilder dataHexBuilder = new StringBuilder();
            for (int n = 0; n < this.ReadLength; n++)
            {
              int byteValue = this.ReadByteString[n];
              string hex = string.Format("{0:X2}", byteValue);
              dataHexBuilder.Append(hex);
            }

            string dataHex = dataHexBuilder.ToString();
            int dataLength = dataHex.Length / 2;
            Console.WriteLine(string.Concat(new object[]
            {
              "Type = ",
              recordType,
              "; \tAddress = ",
              this.ReadAddress.ToString("000000"),
              "; \tLength = ",
              dataLength,
              "; \tEnd Addr = ",
              this.ReadAddress + dataLength - 1L,
              "; \t = ",
              dataHex
            }));
          }

          break;
        }

        case 7:
        case 8:
        case 9:
        {
          this.ReadLastAddress = 0L;
          this.ReadLength -= recordType + 1;
          // Termination records use the mirrored width 11 - recordType: S7 4 bytes, S8 3, S9 2.
          for (int k = 0; k < 11 - recordType; k++)
          {
            this.ReadLastAddress <<= 8;
            this.ReadLastAddress |= bytes[k];
          }

          if (logOtherRecords)
          {
            Console.WriteLine(string.Concat(new object[]
            {
              "Type = ",
              recordType,
              "; \tLastAddress = ",
              this.ReadLastAddress
            }));
          }

          break;
        }
      }
      return recordType;
    }
  }
}
