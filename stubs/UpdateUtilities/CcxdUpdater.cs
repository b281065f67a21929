// Stand-in for the CC-xD firmware updater of the UpdateUtilities library (CC-xD_update.dll), which
// this machine lacks; written from the designer's calls in Net/Firmware/FirmwareUpdateManager.cs.
// The CC-xD update protocol is in no file here: the setup steps check and read the files they are
// given, and the update sends the firmware, then the OS image, over TFTP (the Tftp.Net stand-in,
// port 69, octet mode, as the designer's other updaters send firmware) to the CC-xD's address
// (its IPAddress property), each under its file's name; it succeeds when both transfers finish.
using System;
using System.IO;
using System.Net;
using System.Threading;
using Tftp.Net;

namespace UpdateUtilities
{
    public class CcxdUpdater
    {
        /// <summary>How long one file's transfer may take.</summary>
        private const int TransferTimeout = 60000;

        private readonly object device;
        private string firmwareName, osName;
        private byte[] firmware;
        private byte[] os;

        public CcxdUpdater(object device, object progress)
        {
            this.device = device;
        }

        public bool DoFirmwareSetup(string path)
        {
            firmware = File.Exists(path) ? File.ReadAllBytes(path) : null;
            firmwareName = Path.GetFileName(path);
            return firmware != null && firmware.Length > 0;
        }

        public bool DoOsSetup(string path)
        {
            os = File.Exists(path) ? File.ReadAllBytes(path) : null;
            osName = Path.GetFileName(path);
            return os != null && os.Length > 0;
        }

        public bool DoUpdate(out string warning)
        {
            IPAddress address;
            var property = device == null ? null : device.GetType().GetProperty("IPAddress");
            if (property == null || !IPAddress.TryParse(property.GetValue(device, null) as string, out address))
            {
                warning = device + " has no IP address.";
                return false;
            }
            warning = Send(address, firmwareName, firmware) ?? Send(address, osName, os);
            if (warning != null)
            {
                ShutDownOnFailure();
                return false;
            }
            warning = string.Empty;
            return true;
        }

        public void ShutDownOnFailure()
        {
            firmware = null;
            os = null;
        }

        /// <summary>One file to the device; null when it arrived, else why not.</summary>
        private static string Send(IPAddress address, string name, byte[] data)
        {
            if (data == null)
            {
                return "No " + name + " to send.";
            }
            string error = "No answer from " + address + " to the transfer of " + name + ".";
            var done = new ManualResetEvent(false);
            ITftpTransfer transfer = new TftpClient(address).Upload(name);
            transfer.OnFinished += t => { error = null; done.Set(); };
            transfer.OnError += (t, e) => { error = "The transfer of " + name + " to " + address + " failed: " + e; done.Set(); };
            transfer.Start(new MemoryStream(data));
            done.WaitOne(TransferTimeout);
            return error;
        }
    }
}
