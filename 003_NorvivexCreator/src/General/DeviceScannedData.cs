/*
 * Holds one scan result: the ScanInfo and whether it came from an online scan are set at
 * construction, while the device value, Ccxd and list flag keep their defaults until SetDeviceData
 * fills them in.
 */
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.General
{
    public class DeviceScannedData
    {
        public Ccxd Ccxd { get; private set; }
        public uint Dev { get; private set; }

        public DeviceScannedData(ScanInfo scanInfo, bool fromOnline)
        {
            FromOnline = fromOnline;
            ScanInfo = scanInfo;
        }

        public bool FromOnline { get; private set; }

        public bool FromList { get; private set; }

        public ScanInfo ScanInfo { get; private set; }
        public void SetDeviceData(uint dev, Ccxd ccxd, bool fromList)
        {
            Ccxd = ccxd;
            Dev = dev;
            FromList = fromList;
        }
    }
}
