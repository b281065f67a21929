using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The main window's online work: going online (a scan that matches the project's devices and
    /// checks their compatibility, then each device's netlist, the project file for the main
    /// device, the PowerShare-X netlists and project file through PSXService, metering and the
    /// premature death watch), going offline, retrieving the design stored in a device, system
    /// mute and the Dante subscriptions.
    /// </summary>
    public partial class IDEForm : Form
    {
        #region PSXService link

        /// <summary>
        /// The control port of PSXService, the local service that runs a PSXProxy for each
        /// PowerShare-X netlist it is given.
        /// </summary>
        private const int PSXServicePort = 10004;

        /// <summary>
        /// The host of the PowerShare-X devices proxied by this PC.
        /// </summary>
        private const string LocalProxyHost = "localhost";

        private TcpLocalCommunicator psxServiceLink;

        /// <summary>
        /// The PowerShare-X amplifiers whose proxy runs on this PC (through PSXService).
        /// </summary>
        private List<Gonzo> GetLocallyProxiedPsx()
        {
            return GetAbstractNodes<Gonzo>().Where(gonzo => gonzo.IsPowerShareX && LocalProxyHost.Equals(gonzo.ProxyHost)).ToList();
        }

        /// <summary>
        /// Restarts PSXService's proxies for the given devices: KILLALL, then one LAUNCH with each
        /// device's netlist, then the project file (PROJECTFILE and the COBS-coded bytes, which
        /// hold no zero byte, ending in the zero that ends every command).
        /// </summary>
        private bool LaunchPsxProxies(IList<Gonzo> devices, byte[] projectFile)
        {
            if (psxServiceLink == null || !psxServiceLink.IsConnected)
            {
                psxServiceLink = new TcpLocalCommunicator(LocalProxyHost);
                if (!psxServiceLink.Connect(PSXServicePort))
                {
                    psxServiceLink = null;
                    return false;
                }
            }

            psxServiceLink.SendMessage("KILLALL\0");
            foreach (Gonzo gonzo in devices)
            {
                psxServiceLink.SendMessage(gonzo.GetCommandLaunchWithNetlist());
            }
            if (projectFile != null && projectFile.Length > 0)
            {
                byte[] command = CreatorNetClient.Encode.GetBytes("PROJECTFILE").Concat(CobsEncode(projectFile)).ToArray();
                psxServiceLink.CreatorNetClient.GetStream().Write(command, 0, command.Length);
            }
            return true;
        }

        /// <summary>
        /// Consistent overhead byte stuffing: each run of up to 254 non-zero bytes is preceded by
        /// its length plus one, a zero byte ends the run, and a final zero ends the data. For
        /// example 11 22 00 33 gives 03 11 22 02 33 00.
        /// </summary>
        private static byte[] CobsEncode(byte[] data)
        {
            var output = new List<byte>(data.Length + data.Length / 254 + 2) { 0 };
            int codeIndex = 0;
            byte code = 1;
            foreach (byte b in data)
            {
                if (b != 0)
                {
                    output.Add(b);
                    code++;
                }
                if (b == 0 || code == 0xFF)
                {
                    output[codeIndex] = code;
                    codeIndex = output.Count;
                    output.Add(0);
                    code = 1;
                }
            }
            output[codeIndex] = code;
            output.Add(0);
            return output.ToArray();
        }

        /// <summary>
        /// The project file that PSXService keeps for the PowerShare-X devices of this PC: the
        /// reply to GETPROJECTFILE is that word and the COBS-coded bytes up to their final zero.
        /// Read on a connection of its own, since the reply is not a device message.
        /// </summary>
        private byte[] ReceiveProjectFileFromPsxService()
        {
            using (var client = new System.Net.Sockets.TcpClient())
            {
                if (!client.ConnectAsync(LocalProxyHost, PSXServicePort).Wait(1000))
                {
                    return null;
                }
                var stream = client.GetStream();
                stream.ReadTimeout = 5000;
                byte[] request = CreatorNetClient.Encode.GetBytes("GETPROJECTFILE\0");
                stream.Write(request, 0, request.Length);
                var reply = new List<byte>();
                for (int b = stream.ReadByte(); b > 0; b = stream.ReadByte())
                {
                    reply.Add((byte)b);
                }
                return CobsDecode(reply.Skip("GETPROJECTFILE".Length).ToList());
            }
        }

        /// <summary>
        /// The reverse of CobsEncode, for the bytes before the final zero.
        /// </summary>
        private static byte[] CobsDecode(IList<byte> coded)
        {
            var output = new List<byte>(coded.Count);
            for (int i = 0; i < coded.Count; )
            {
                int code = coded[i++];
                for (int j = 1; j < code && i < coded.Count; j++)
                {
                    output.Add(coded[i++]);
                }
                if (code < 0xFF && i < coded.Count)
                {
                    output.Add(0);
                }
            }
            return output.ToArray();
        }

        /// <summary>
        /// A PowerShare-X device is reached through its proxy (on this PC or on a processor), at
        /// the device's port; a proxy takes a moment to start after LAUNCH.
        /// </summary>
        private bool ConnectThroughProxy(Gonzo gonzo)
        {
            var communicator = new TcpLocalCommunicator(gonzo, gonzo.ProxyHost);
            for (int attempt = 0; attempt < 5; attempt++)
            {
                if (communicator.Connect(gonzo.IPPort))
                {
                    gonzo.Communicator = communicator;
                    return true;
                }
                WaitMsecs(500);
            }
            return false;
        }

        #endregion

        #region Project file for the devices

        /// <summary>
        /// The project file as the devices keep it: the project XML, GZip-compressed.
        /// </summary>
        private byte[] GetCompressedProjectFile()
        {
            using (var memory = new MemoryStream())
            {
                using (var gzip = new GZipStream(memory, CompressionMode.Compress, true))
                using (var writer = new XmlTextWriter(gzip, Encoding))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    ProjectFileSerializer.SerializeProject(writer);
                    writer.WriteEndDocument();
                }
                return memory.ToArray();
            }
        }

        private static byte[] DecompressProjectFile(byte[] data)
        {
            using (var gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }

        #endregion

        #region Going online and offline

        /// <summary>
        /// Scans for the project's devices; FinishGoOnline brings the matched ones online when the
        /// scan is done.
        /// </summary>
        private void GoOnline()
        {
            if (IsOnline || IsGoingOnline)
            {
                return;
            }

            Guid key = AddIsGoingOnlineFlagInstance(nameof(GoOnline));
            try
            {
                ShowGoOnlineProgressBarWindow("Go Online");
                new ScanInfoController().ScanNetwork(true, getProjectAddresses(), scanInfo => FinishGoOnline(scanInfo, key));
            }
            catch
            {
                RemoveIsGoingOnlineFlagInstance(key);
                CloseProgressBarWindow();
                throw;
            }
        }

        private void ShowGoOnlineProgressBarWindow(string title)
        {
            CloseProgressBarWindow();
            ProgressBarWindow = new ProgressBarWindow { CanClose = false };
            ProgressBarWindow.SetTitle(title);
            ProgressBarWindow.ShowDialog(this, true);
            IsShowingGoOnlineProgressBarWindow = true;
        }

        /// <summary>
        /// What a device's compatibility check compared: a device that refused (UNMATCHED) checked
        /// this designer's version; otherwise its firmware was below the version the device
        /// needs.
        /// </summary>
        private static string IncompatibilityText(ESPCompatibilityInfo info)
        {
            string device = info.OwnerDSP.LabelString + " (" + info.OwnerDSP.IPAddress + "): ";
            if (info.Result != ESPCompatibilityInfo.ResultValues.MATCHED)
            {
                return device + "firmware " + info.ESPVersion.ToString("0.000", CultureInfo.InvariantCulture) + " does not accept this designer's version " + info.CreatorVersion.ToString("0.000", CultureInfo.InvariantCulture);
            }
            return device + "firmware " + info.ESPVersion.ToString("0.000", CultureInfo.InvariantCulture) + ", needs " + info.MinRequiredESPVersion.ToString("0.000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Devices whose firmware the scan found incompatible keep the project offline. Otherwise
        /// each matched device gets its netlist, the main device the project file, the
        /// PowerShare-X devices proxied here their netlists and the project file through
        /// PSXService, and every device that answered is metered and watched.
        /// </summary>
        private void FinishGoOnline(ScanInfo scanInfo, Guid key)
        {
            try
            {
                if (scanInfo == null)
                {
                    return;
                }

                ESPCompatibilityInfo[] incompatible = scanInfo.UnmatchedCompatibilityInfoList;
                if (incompatible.Length > 0)
                {
                    CloseProgressBarWindow();
                    MessageBox.Show(this, "The firmware of these devices does not match this version of the program:\n\n" +
                        string.Join("\n", incompatible.Select(IncompatibilityText)),
                        "Go Online", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A processor without output cards cannot go online (it says so itself).
                List<NetworkNode> devices = scanInfo.GetMatched().OfType<NetworkNode>()
                    .Where(device => !device.IsPowerShareX && !scanInfo.IsDuplicatedAddress(device.IPAddress) && (!(device is ESP esp) || esp.HasOutputs())).ToList();
                CheckRTCDevicePSXProxyValidESP(true);
                List<Gonzo> psx = scanInfo.MatchedGonzoList.Where(gonzo => gonzo.IsPowerShareX && !string.IsNullOrEmpty(gonzo.ProxyHost)).ToList();
                if (devices.Count == 0 && psx.Count == 0)
                {
                    CloseProgressBarWindow();
                    MessageBox.Show(this, "None of the project's devices was found on the network.", "Go Online", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                GatewayManager.Instance.PushNetlistIDs();
                byte[] projectFile = _disableProjectFileUpload ? null : GetCompressedProjectFile();
                var online = new List<NetworkNode>();
                int step = 0;
                foreach (NetworkNode device in devices)
                {
                    ProgressBarWindow?.SetLabel("Sending " + device.LabelString);
                    ProgressBarWindow?.SetValue(60 + 30 * step++ / Math.Max(1, devices.Count));
                    try
                    {
                        device.Connect();
                        device.SendCurrentTime();
                        device.SendNetListReq();
                        if (device.IsMainESP && projectFile != null)
                        {
                            device.SendProjectFileReq(projectFile);
                        }
                        // The check opens and closes its own connection.
                        if (device.HasNetListError())
                        {
                            throw new Exception("The device reports an error in the netlist it was sent.");
                        }
                        if (!device.IsConnected)
                        {
                            device.Connect();
                        }
                        online.Add(device);
                    }
                    catch (Exception e)
                    {
                        device.Disconnect();
                        DeviceConnectExceptionReport(new Exception(device.LabelString + " (" + device.IPAddress + "): " + e.Message, e), false);
                    }
                }

                List<Gonzo> localPsx = psx.Where(gonzo => LocalProxyHost.Equals(gonzo.ProxyHost)).ToList();
                if (localPsx.Count > 0 && !LaunchPsxProxies(localPsx, projectFile))
                {
                    ApplicationLog.Debug("PSXService", "No PSXService on port " + PSXServicePort);
                    psx = psx.Except(localPsx).ToList();
                }
                online.AddRange(psx.Where(ConnectThroughProxy));

                if (online.Count == 0)
                {
                    return;
                }

                IsOnline = true;
                // The system mute state is the main device's.
                NetworkNode main = online.FirstOrDefault(device => device.IsMainESP) ?? online[0];
                try
                {
                    IsSystemMute = main.ReceiveSystemMuteInfo()?.SystemMute ?? false;
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
                foreach (NetworkNode device in online)
                {
                    BringDeviceOnline(device);
                }
                foreach (AbstractNode node in GetAbstractNodes().Where(node => !(node is NetworkNode)))
                {
                    node.OnOnlineStateChange(true);
                }
                // End clears a watch thread that stopped itself after the last device was lost.
                PrematureDeathService.Instance.End();
                PrematureDeathService.Instance.Start();
                UpdateAllCommandState();
                UpdateStatusBarOfConnect();
            }
            finally
            {
                RemoveIsGoingOnlineFlagInstance(key);
                CloseProgressBarWindow();
            }
        }

        /// <summary>
        /// A connected device starts metering, is watched by the premature death service and shows
        /// online.
        /// </summary>
        private void BringDeviceOnline(NetworkNode device)
        {
            device.IsCommunicationLost = false;
            device.ResetPingTime();
            device.OnOnlineStateChange(true);
            try
            {
                device.LevelMonitorStart();
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }
            PrematureDeathService.Instance.RegisterDevice(device);
            DeviceStatusPanel?.UpdateRow(device);
        }

        /// <summary>
        /// Stops the death watch, metering and every link, and puts the nodes back offline.
        /// notifyDevices: the devices are still there and are told that metering ends.
        /// </summary>
        private void GoOffline(bool notifyDevices)
        {
            if (!IsOnline || IsGoingOffline)
            {
                return;
            }

            IsGoingOffline = true;
            try
            {
                PrematureDeathService.Instance.End();
                SpinnerService.Instance.End();
                IsOnline = false;
                IsSystemMute = false;
                foreach (NetworkNode device in GetAbstractNodes<NetworkNode>())
                {
                    PrematureDeathService.Instance.UnregisterDevice(device);
                    if (device.IsConnected)
                    {
                        try
                        {
                            if (notifyDevices)
                            {
                                device.SendMonitorEndReq(false);
                            }
                        }
                        catch (Exception e)
                        {
                            ApplicationLog.Error(e);
                        }
                        device.LevelMonitorAbort();
                        device.Disconnect();
                    }
                    device.IsCommunicationLost = false;
                    DeviceStatusPanel?.UpdateRow(device);
                }
                foreach (AbstractNode node in GetAbstractNodes())
                {
                    node.OnOnlineStateChange(false);
                }
                psxServiceLink?.Disconnect();
                psxServiceLink = null;
                DeadDevices.Clear();
                UpdateAllCommandState();
                UpdateStatusBarOfConnect();
            }
            finally
            {
                IsGoingOffline = false;
            }
        }

        /// <summary>
        /// The last device was lost and auto-reconnect was cancelled: nothing is left to tell.
        /// </summary>
        public void GoOfflineForAllDevicesDisconnected()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(GoOfflineForAllDevicesDisconnected));
                return;
            }
            GoOffline(false);
        }

        /// <summary>
        /// An amplifier on USB comes back online after a firmware update over USB stopped.
        /// </summary>
        public void finishGoOnlineUSB(NetworkNode device)
        {
            if (!device.IsConnected)
            {
                device.Connect();
            }
            IsOnline = true;
            BringDeviceOnline(device);
            UpdateAllCommandState();
            UpdateStatusBarOfConnect();
        }

        #endregion

        #region Retrieving the design stored in a device

        /// <summary>
        /// Fetches the project file kept by the chosen device. It is saved to a file
        /// (ExtractToFileOnly) or opened as the project, and then, unless only the file was asked
        /// for, the project goes online with the devices found.
        /// </summary>
        private void GoDownload(NetworkNode targetESP, ScanInfo scanInfo, string[] projectAddresses, FindDownloadDelegate onComplete)
        {
            byte[] stored = null;
            try
            {
                if (targetESP.IsPowerShareX)
                {
                    stored = ReceiveProjectFileFromPsxService();
                }
                else
                {
                    targetESP.Connect();
                    stored = targetESP.ReceiveProjectFile();
                }
            }
            catch (Exception e)
            {
                DeviceConnectExceptionReport(e, false);
            }
            finally
            {
                targetESP.Disconnect();
            }

            if (stored == null || stored.Length == 0)
            {
                MessageBox.Show(this, "No design is stored in " + targetESP.LabelString + " (" + targetESP.IPAddress + ").", "Retrieve Design", MessageBoxButtons.OK, MessageBoxIcon.Information);
                onComplete(false, scanInfo);
                return;
            }

            byte[] project = DecompressProjectFile(stored);
            if (ExtractToFileOnly)
            {
                using (var dialog = new SaveFileDialog { Filter = ProjectFileFilter, DefaultExt = "cdp", Title = "Save Retrieved Design" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        File.WriteAllBytes(dialog.FileName, project);
                    }
                }
                onComplete(true, scanInfo);
                return;
            }

            string tempFile = Path.Combine(Path.GetTempPath(), "RetrievedDesign.cdp");
            File.WriteAllBytes(tempFile, project);
            IsProjectDownload = true;
            try
            {
                // A design whose password is not given leaves the open project as it is.
                if (!DoFileOpen(tempFile))
                {
                    onComplete(false, scanInfo);
                    return;
                }
                ProjectFileFullName = null;
                UpdateTitle();
                DirtyFlag = true;
            }
            finally
            {
                IsProjectDownload = false;
                File.Delete(tempFile);
            }

            if (!ExtractFileOnly)
            {
                // After the caller's going-online flag is gone.
                BeginInvoke(new Action(GoOnline));
            }
            onComplete(true, scanInfo);
        }

        #endregion

        #region System mute and Dante

        /// <summary>
        /// Mutes or unmutes every connected device.
        /// </summary>
        public void SystemMute(bool mute)
        {
            foreach (NetworkNode device in GetConnectedDSP())
            {
                try
                {
                    device.SendSystemMute(mute);
                }
                catch (Exception e)
                {
                    DeviceConnectExceptionReport(e, false);
                }
            }
            IsSystemMute = mute;
            UpdateToolsCommandState();
        }

        /// <summary>
        /// Stores the Dante routing of the design in each device with a Dante card, as the
        /// subscriptions it makes at power-on.
        /// </summary>
        private void TransferDanteSubscriptions()
        {
            foreach (NetworkNode device in GetAbstractNodes<NetworkNode>().Where(device => device.HasDanteDigitalCard()))
            {
                device.TransferDanteCardSubscriptions();
            }
        }

        /// <summary>
        /// Maps each project device's MAC address to it, for the Dante model to pair cards with
        /// devices; onComplete is told whether any device has one.
        /// </summary>
        private void PopulateMacToDeviceTable(Action<bool> onComplete)
        {
            MacToDeviceTable.Clear();
            foreach (NetworkNode device in GetAbstractNodes<NetworkNode>().Where(device => !string.IsNullOrEmpty(device.MacAddress)))
            {
                MacToDeviceTable[device.MacAddress] = device;
            }
            onComplete?.Invoke(MacToDeviceTable.Count > 0);
        }

        #endregion
    }
}
