using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes.Devices
{
    /// <summary>
    /// Looks for the control panels (CC-xD) among the given devices: each panel that answers a
    /// connection is reported through the callback (with the scan data filled in) and becomes a
    /// scan result. It runs in the background; allDone receives the results at the end.
    /// </summary>
    public class BetaconScan
    {
        public Task Start(IEnumerable<NetworkDevice> devices, bool fromList, bool fromOnline, Action<DeviceScannedData> callback,
            DeviceScannedData data, Action<IEnumerable<ScanResult>> allDone)
        {
            var panels = devices == null ? new List<Ccxd>() : devices.OfType<Ccxd>().ToList();
            return Task.Run(() =>
            {
                var results = new List<ScanResult>();
                uint index = 0;
                foreach (Ccxd panel in panels)
                {
                    index++;
                    bool wasConnected = panel.IsConnected;
                    try
                    {
                        if (!wasConnected && !panel.Connect())
                        {
                            continue;
                        }
                        data.SetDeviceData(index, panel, fromList);
                        callback?.Invoke(data);
                        results.Add(ScanResult.CreateFrom(panel));
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                    finally
                    {
                        if (!wasConnected && panel.IsConnected)
                        {
                            panel.Disconnect();
                        }
                    }
                }
                allDone?.Invoke(results);
            });
        }
    }
}
