using System;
using System.IO;
using System.Text;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Firmware update of the processors that are neither Inferno nor Redline, with the chunk and
    /// process messages of the amplifiers' firmware update. The image is a list of records (4-byte
    /// little-endian length, 4-byte flash address, the data; a length of 0 ends it). A record goes
    /// as "W" lines (8 hex digits of address, the data as hex, 2 digits of folding checksum), then
    /// a "P" line (address, address, length) has the device write it; it answers POK or FAIL.
    /// </summary>
    public partial class ESP
    {
        private const int LegacyChunkSize = 2037;

        private static bool UploadLegacyFwFile(ESP esp, string fwPath, ProgressBarWindow progressBar, out string warning)
        {
            warning = string.Empty;
            return esp.SendLegacyFwFile(fwPath, progressBar.SetValue, progressBar as IProgress);
        }

        private bool DoLegacyThreadedUpdate(string fwPath, IProgress progress)
        {
            return SendLegacyFwFile(fwPath, progress.SetValue, progress);
        }

        /// <summary>Sending fills the first half of the bar, the device's writing the second.</summary>
        private bool SendLegacyFwFile(string fwPath, Action<int> setProgress, IProgress progress)
        {
            try
            {
                byte[] image = File.ReadAllBytes(fwPath);
                int total = 0;
                for (int pos = 0; pos + 8 <= image.Length && BitConverter.ToInt32(image, pos) > 0; pos += 8 + BitConverter.ToInt32(image, pos))
                    total += BitConverter.ToInt32(image, pos);
                if (total == 0)
                    return false;

                int done = 0;
                for (int pos = 0; pos + 8 <= image.Length && BitConverter.ToInt32(image, pos) > 0; )
                {
                    int length = BitConverter.ToInt32(image, pos);
                    uint address = BitConverter.ToUInt32(image, pos + 4);
                    pos += 8;
                    for (int offset = 0; offset < length; offset += LegacyChunkSize)
                    {
                        int count = Math.Min(LegacyChunkSize, length - offset);
                        StringBuilder line = new StringBuilder("W").Append(((uint)(address + offset)).ToString("X8"));
                        for (int i = 0; i < count; i++)
                            line.Append(image[pos + offset + i].ToString("X2"));
                        SendFWChunk(WithLegacyChecksum(line.ToString()));
                        IDEForm.Instance.WaitMsecs(5);
                        setProgress(100 * (done + offset + count) / (2 * total));
                    }
                    pos += length;
                    done += length;

                    string reply = SendFWProcess(WithLegacyChecksum("P" + address.ToString("X8") + address.ToString("X8") + length.ToString("X8")),
                        progress, (double)done / (2 * total), 1.0 / (20 * Math.Max(1, total / LegacyChunkSize)));
                    if (reply == null || !reply.Contains("POK"))
                        return false;
                    setProgress(50 + 100 * done / (2 * total));
                }

                Disconnect();
                ConnectIndirect();
                SendProcessDoneMsg();
                Disconnect();
                return true;
            }
            catch (Exception exc)
            {
                ApplicationLog.Error(exc);
                return false;
            }
        }

        /// <summary>The line and two hex digits of the sum of its characters after the first, with the carry folded back in at each step.</summary>
        private static string WithLegacyChecksum(string line)
        {
            int sum = 0;
            for (int i = 1; i < line.Length; i++)
            {
                sum += line[i];
                sum = (sum & 0xFF) ^ (sum >> 8);
            }
            return line + sum.ToString("X2");
        }
    }
}
