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
      bool flag = false;
      bool flag2 = true;
      int length = line.Length;
      if (length < 4)
      {
        return -1;
      }

      int num = line[1] - '0';
      this.ReadLength = int.Parse(line.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) - 1;
      if (length < 4 + this.ReadLength + this.ReadLength)
      {
        return -1;
      }

      byte[] array = new byte[this.ReadLength];
      int j = 0;
      int num2 = 4;
      while (j < this.ReadLength)
      {
        array[j] = (byte)int.Parse(line.Substring(num2, 2), System.Globalization.NumberStyles.HexNumber);
        j++;
        num2 += 2;
      }

      int num3 = 4 + this.ReadLength + this.ReadLength;
      if (length >= 4 + this.ReadLength + this.ReadLength + 2)
      {
        this.ReadChecksum = int.Parse(line.Substring(num3, 2), System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        Console.WriteLine("WARNING: in MotLine.Analyze (" + line + "); No Checksum!");
        this.ReadChecksum = 0;
      }

      StringBuilder stringBuilder = new StringBuilder();
      this.ReadByteString = new char[256];
      switch (num)
      {
        case 0:
        {
          this.ReadLength -= 2;
          int offset = 2;
          for (int l = 0; l < this.ReadLength; l++)
          {
            char value = (char)array[l + offset];
            stringBuilder.Append(value);
          }

          if (flag2)
          {
            Console.WriteLine(string.Concat(new object[]
            {
              "Type = ",
              num,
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
          this.ReadLength -= num + 1;
          for (int i = 0; i < num + 1; i++)
          {
            this.ReadAddress <<= 8;
            this.ReadAddress |= array[i];
          }

          int num4 = num + 1;
          for (int m = 0; m < this.ReadLength; m++)
          {
            this.ReadByteString[m] = (char)int.Parse(array[m + num4].ToString("000"));
          }

          if (flag)
          {
            StringBuilder stringBuilder2 = new StringBuilder();
            for (int n = 0; n < this.ReadLength; n++)
            {
              int num5 = (int)this.ReadByteString[n];
              string value2 = string.Format("{0:X2}", num5);
              stringBuilder2.Append(value2);
            }

            string arg = stringBuilder2.ToString();
            int num6 = arg.Length / 2;
            Console.WriteLine(string.Concat(new object[]
            {
              "Type = ",
              num,
              "; \tAddress = ",
              this.ReadAddress.ToString("000000"),
              "; \tLength = ",
              num6,
              "; \tEnd Addr = ",
              this.ReadAddress + num6 - 1L,
              "; \t = ",
              arg
            }));
          }

          break;
        }

        case 7:
        case 8:
        case 9:
        {
          this.ReadLastAddress = 0L;
          this.ReadLength -= num + 1;
          for (int k = 0; k < 11 - num; k++)
          {
            this.ReadLastAddress <<= 8;
            this.ReadLastAddress |= array[k];
          }

          if (flag2)
          {
            Console.WriteLine(string.Concat(new object[]
            {
              "Type = ",
              num,
              "; \tLastAddress = ",
              this.ReadLastAddress
            }));
          }

          break;
        }
      }
      return num;
    }
  }
}
