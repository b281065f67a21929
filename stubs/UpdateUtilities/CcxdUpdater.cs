// Stand-in for the CC-xD firmware updater of the UpdateUtilities library (CC-xD_update.dll), which
// this machine lacks; written from the designer's calls in Net/Firmware/FirmwareUpdateManager.cs.
// The CC-xD update protocol is in no file here, so the setup steps check and read the files they
// are given and the update itself reports that it cannot be done.
using System.IO;

namespace UpdateUtilities
{
    public class CcxdUpdater
    {
        private readonly object device;
        private byte[] firmware;
        private byte[] os;

        public CcxdUpdater(object device, object progress)
        {
            this.device = device;
        }

        public bool DoFirmwareSetup(string path)
        {
            firmware = File.Exists(path) ? File.ReadAllBytes(path) : null;
            return firmware != null && firmware.Length > 0;
        }

        public bool DoOsSetup(string path)
        {
            os = File.Exists(path) ? File.ReadAllBytes(path) : null;
            return os != null && os.Length > 0;
        }

        public bool DoUpdate(out string warning)
        {
            warning = "The CC-xD update library is not installed: " + device + " was not updated.";
            return false;
        }

        public void ShutDownOnFailure()
        {
            firmware = null;
            os = null;
        }
    }
}
