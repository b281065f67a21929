/*
 * Models one networked audio DSP device node in the Creator design canvas and handles its link
 * with the physical unit. Tools, messages and netlist layouts are chosen per hardware family
 * through IsRedline, IsInferno, TypeNumber and DeviceType. DSP resource usage comes from running
 * an external calculator tool on a netlist written to a temporary directory, then reading back the
 * files the tool writes. Device requests (wink, front-panel Ethernet, DNS/proxy settings, netlist
 * error query) are built as ActionMessages from the CREATOR address to this device's HardwareID.
 * Per-slot netlist strings are split onto the USB, PSTN, VoIP, Dante and Amplink IO nodes found on
 * the node's left and right ports. The composite editor forms and the remote log manager are owned
 * here and released in Dispose.
 */
using Norvivex.Creator.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
//
using Northwoods.Go;
//
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Net;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Views;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Nodes.IO;
using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Nodes
{
    public partial class ESP : NetworkNode, ISoIPIOCommunication
    {
        /// <summary>
        /// Base height, in canvas units, used when sizing IO nodes drawn on this device.
        /// </summary>
        protected const float BASE_HEIGHT_IONODE = 48;
        /// <summary>
        /// Digital channel offsets per hardware family: a Redline with 32 or 16 digital channels,
        /// an ESP, and an Inferno.
        /// </summary>
        protected const int REDLINE_32_DIGITAL_OFFSET = 32;
        protected const int REDLINE_16_DIGITAL_OFFSET = 16;
        protected const int ESP_DIGITAL_OFFSET = 16;
        protected const int INFERNO_DIGITAL_OFFSET = 64;

        public const bool MASTER_AEC_VISIBLE = false;

        /// <summary>
        /// Expansion slot indices for the Amplink and Dante cards on a Redline; the Inferno
        /// constants below give its slots for the same cards plus VoIP, USB and PSTN.
        /// </summary>
        public const int REDLINE_AMPLINK_SLOT = 4;
        public const int REDLINE_DANTE_SLOT = 5;

        public const int INFERNO_AMPLINK_SLOT = 5;
        public const int INFERNO_DANTE_SLOT = 6;
        public const int INFERNO_VOIP_SLOT = 8;
        public const int INFERNO_USB_SLOT = 9;
        public const int INFERNO_PSTN_SLOT = 10;
        public const string ORIGINAL_CLOUD_ID = "";
        
        /// <summary>
        /// Per-pass flag for added transmit channels; it stays false until other members of this
        /// partial class set it.
        /// </summary>
        private bool newCnTxAddedThisPass = false;
        /// <summary>
        /// Proxy lists assigned to this device, shown and edited through the PSX proxies dialog
        /// held in the next field.
        /// </summary>
        public List<Gonzo> AssignedPSXProxyLists = new List<Gonzo>();

        private Norvivex.Creator.Views.PSXProxiesDialog _psxProxiesListForm;

        private bool usePortIONodes = false;

        /// <summary>
        /// Hardware type of the device; set from the scan result in InitializeNetworkDevice. The
        /// flags after it record whether the type and the cloning option have been set.
        /// </summary>
        private Net.Define.DeviceTypes deviceType;
        private bool isDeviceTypeSet = false;
        private bool isCloningSet = false;

        /// <summary>
        /// DSP input and output blocks, plus the Redline GPI/GPO, serial and ESPLink transmit
        /// blocks and the echo cancellation blocks, shared with the other parts of this class.
        /// </summary>
        public Input[] dspInput;
        public Output[] dspOutput;
        public GPI redlineGPI;
        public GPO redlineGPO;
        public Serialin redlineSerialIn;
        public Serialout redlineSerialOut;
        public ESPLinkTx redlineESPLinkTx;
        public EchoCancellation echoCancellationBlock;
        public EchoCancellationRef echoCancellationRefBlock;

        bool _deviceFaultState = false;

        /// <summary>
        /// Colours of the input and output signal LEDs in the project view, set by
        /// SetProjectViewLEDs; both start dark grey, meaning no signal.
        /// </summary>
        private Color inputSignalColor = Color.DarkGray;

        private Color outputSignalColor = Color.DarkGray;

        private TelemetrySetupForm _telemetryForm;
        /// <summary>
        /// Outlines drawn around each input and output expansion card in the composite view.
        /// </summary>
        private GoDrawing[] inputCardOutlines;
        private GoDrawing[] outputCardOutlines;

        private string _telemetryErrorMessage = string.Empty;

        public bool alreadyOnTheMove = false;
        public List<IONode> IONodesToIgnoreOnMove = new List<IONode>();
        /// <summary>
        /// Open composite editor forms, one slot per input and output card; a null entry means that
        /// card has no open form. SetCompositeFormState and Dispose both walk these arrays.
        /// </summary>
        private AbstractForm[] _inputCompositeForms = null;
        private AbstractForm[] _outputCompositeForms = null;
        private ModularOutputForm _espLinkCompositeForm = null;

        private const int RedlineDanteChannels = 32;
        /// <summary>
        /// Channels shown on each composite form; Redline Dante cards carry the 32 channels given
        /// in the constant above.
        /// </summary>
        private int _channelsPerForm = 4;

        /// <summary>
        /// Polls the remote debug logging status of the unit at the current IP address; it is
        /// rebuilt each time the address changes and released in Dispose.
        /// </summary>
        private RemoteDebugLoggingStatusManager _remoteLogManager;

        /// <summary>
        /// Turns off adding this node to parameter sets, groups and timers but keeps the property
        /// editor on. UsedDanteChannels is sized from ExpectedDanteChannels, so that value must be
        /// ready before the constructor body runs.
        /// </summary>
        public ESP()
        {
            AllowAddToParameterSet = false;
            AllowAddToGroup = false;
            AllowAddToTimer = false;
            AllowSetProperties = true;
            UsedDanteChannels = new ESP.DanteSubInfo[ExpectedDanteChannels];
        }

        protected override void OnIPAddressChanged()
        {
            // The old manager is disposed before a new one is made, so no more than one status
            // manager is ever tied to this node.
            ClearRemoteLogManager();
            _remoteLogManager = RemoteDebugLoggingStatusManager.TryCreate(this);
        }


        public override void InitializeNetworkDevice(int projectMask, ScanResult newHardware)
        {
            // The base class sets up the shared network state first; the device type is then
            // copied from the scan, which lets IsRedline, IsInferno and the other type checks
            // answer correctly for the new hardware.
            base.InitializeNetworkDevice(projectMask, newHardware);
            DeviceType = newHardware.DeviceType;
        }


        /// <summary>
        /// called by the NetWalker
        /// </summary>
        public override void SetCompositeFormState()
        {
            // Any non-null entry in either form array, or an open ESPLink form, marks the node as
            // having composite forms open. The arrays are read as ModularInputForm and
            // ModularOutputForm, so each element must be of those types.
            if ((_inputCompositeForms.Cast<ModularInputForm>().Any(form => form != null)) ||
                _outputCompositeForms.Cast<ModularOutputForm>().Any(form => form != null) ||
                _espLinkCompositeForm != null)
                AnyCompositeFormsOpen = true;
            else
                AnyCompositeFormsOpen = false;
        }

        public override void dumpCompositeFormState()
        {
            // Logging runs only when CanUseSlowestRate allows it, which keeps this dump out of the
            // log at other rates.
            if (!CanUseSlowestRate())
                return;

            ApplicationLog.Debug("\n" + this.LabelString + " Composite Form State");
            int i = 0;

            // The loop variable is not used; the counter i reads the same array element by
            // element, so each entry is logged in slot order.
            foreach (ModularInputForm form in _inputCompositeForms)
                ApplicationLog.Debug("Input: " + formStatus(_inputCompositeForms[i++]));
            i = 0;
            foreach (ModularOutputForm form in _outputCompositeForms)
                ApplicationLog.Debug("Output: " + formStatus(_outputCompositeForms[i++]));
            ApplicationLog.Debug("ESPLink: " + formStatus(_espLinkCompositeForm));
        }

        /// <summary>
        /// Maps peak levels to LED colours with strict comparisons tested from the top down: above
        /// -2 is red, above -20 yellow, above -60 green, anything else grey. For example -10 is
        /// yellow, while exactly -2 is yellow and exactly -60 is grey. Input and output are mapped
        /// separately with the same thresholds.
        /// </summary>
        public void SetProjectViewLEDs(int maxInputSignal, int maxOutputSignal)
        {
            if (maxInputSignal > -2)
            {
                InputSignalColor = Utility.BlockLedRed;
            }
            else if (maxInputSignal > -20)
            {
                InputSignalColor = Utility.BlockLedYellow;
            }
            else if (maxInputSignal > -60)
            {
                InputSignalColor = Utility.BlockLedGreen;
            }
            else
            {
                InputSignalColor = Color.DarkGray;
            }

            if (maxOutputSignal > -2)
            {
                OutputSignalColor = Utility.BlockLedRed;
            }
            else if (maxOutputSignal > -20)
            {
                OutputSignalColor = Utility.BlockLedYellow;
            }
            else if (maxOutputSignal > -60)
            {
                OutputSignalColor = Utility.BlockLedGreen;
            }
            else
            {
                OutputSignalColor = Color.DarkGray;
            }
        }

        /// <summary>
        /// Chooses the DHCP column text from TypeNumber: 0 shows "Static", 1 and 3 to 6 show the
        /// display name of the current NetworkType, and any other value, 2 included, shows an empty
        /// string.
        /// </summary>
        private string ComputeDhcpDisplay()
        {
            switch (TypeNumber)
            {
                case 0:
                    return "Static";

                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                    return FlexibleNetworkTypeNode.ToDisplayString(NetworkType);

                default:
                   return string.Empty;
            }
        }
            
        public override NetworkDevice.DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
        {
            // While the IP address is in limbo the unknown-version text is shown in place of an
            // address, so a possibly stale IP is never displayed.
            return new NetworkDevice.DhcpDisplayConfiguration(ComputeDhcpDisplay(), IpInLimbo ? UnkownFirmVersion : IPAddress);
        }

        private void ClearRemoteLogManager()
        {
            if (_remoteLogManager != null)
            {
                _remoteLogManager.Dispose();
                _remoteLogManager = null;
            }
        }

        /// <summary>
        /// Releases the owned resources in order: remote log manager, open input and output forms,
        /// the ESPLink form, then the telemetry connection, and only after that the base node.
        /// Forms already disposed are skipped, so a second call does not dispose them again.
        /// </summary>
        public override void Dispose()
        {
            ClearRemoteLogManager();
            if (_inputCompositeForms != null)
            {
                foreach (ModularInputForm modInputForm in _inputCompositeForms)
                {
                    if (modInputForm != null && !modInputForm.IsDisposed)
                        modInputForm.Dispose();
                }
            }
            if (_outputCompositeForms != null)
            {
                foreach (ModularOutputForm modOutputForm in _outputCompositeForms)
                {
                    if (modOutputForm != null && !modOutputForm.IsDisposed)
                        modOutputForm.Dispose();
                }
            }
            if (_espLinkCompositeForm != null && !_espLinkCompositeForm.IsDisposed)
                _espLinkCompositeForm.Dispose();
            if (TelemetryCommunicator != null)
                TelemetryCommunicator.Disconnect();
            base.Dispose();
        }

        /// <summary>
        /// Called when the user double-clicks on this node.
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="view"></param>
        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            // The base handler runs first and its result is returned unchanged; the switch to the
            // composite edit view is added on top of it and happens only outside monitor mode.
            bool result = base.OnDoubleClick(evt, view);

            if (!IDEForm.Instance.IsMonitorMode)
                IDEForm.Instance.ChangeCurrentView(this.CompositeView);//show editview

            return result;

        }// end OnDoubleClick



        /// <summary>
        /// Defaults to false if not Redline or Inferno
        /// </summary>
        /// <returns></returns>
        public override bool HasNetListError()
        {
            bool hasError = false;
            // Only Redline and Inferno units are asked; for every other type no connection is made
            // and false is returned.
            if (!IsRedline() && !IsInferno())
                return false;

            try
            {
                // The query opens its own connection and closes it after. If anything throws, the
                // error is logged, the connection is closed again and the last value of hasError,
                // false unless the query already returned, is given back.
                Connect();
                hasError = SendNetListErrorReq();
                Disconnect();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                Disconnect();
            }
            return hasError;
        }//end of HasNetListError()

        public override int CalcNetlistLoadWait()
        {
            // Only devices with TypeNumber 0 wait. Each Crossover module adds (its TypeNumber + 1)
            // * 500, so two crossovers of types 0 and 2 give 500 + 1500 = 2000.
            if (TypeNumber != 0)
                return 0;
            return GetSpModuleNodes().OfType<Crossover>().Sum(xover => (xover.TypeNumber + 1) * 500);
        }

        /// <summary>
        /// Runs the DSP resource calculator and returns a code: -1 for any failure, 0 when within
        /// limits, 1 when the tool exits with 1 and its trace is shown, 2 when the DSP meter is
        /// over 100, 3 when the delay meter is over 100, and any other exit code passed through as
        /// is. When showForm is true the meters are also shown in a modal dialog.
        /// </summary>
        public int ExcecuteCalcEspResources(bool showForm)
        {
            // dumps the netlist out to a temp file, calls calcEspResources and then reads the result file
            string calcName;

            // Each hardware family has its own calculator executable, chosen here with the same
            // checks ExecCalcEspResources uses.
            if (IsRedline())
                calcName = "CalcEspfResources.exe";
            else if (IsInferno())
                calcName = "CalcEspiResources.exe";
            else
                calcName = "CalcEspResources.exe";

            // A unique temporary name is reserved first; it is then turned into a directory that
            // holds the netlist, result and trace files for this one run.
            string temppath = Path.GetTempFileName();


            // Path.GetTempFileName() creates a zero length file
            // we want to change it into a directory so we'll first delete it....
            DeleteFile(temppath);

            string tempNetList, tempResultList, tempTraceDump;

            try
            {
                // create a directory that's named after the result of GetTempFileName()
                Directory.CreateDirectory(temppath);
                // convert to 8.3 path, which removes the spaces from e.g. c:\Documents and Settings... etc..
                // The system's separator: Mono splits the tool's command line as a shell does, where a backslash escapes.
                string shortpath = temppath.ConvertToShortPathName() + Path.DirectorySeparatorChar;

                // The three paths are joined into the tool's command line with plain spaces, so
                // they rely on the short path holding no spaces.
                tempNetList = shortpath + "LegoDSPNetList.txt";
                tempResultList = shortpath + "LegoDSPResult.txt";
                tempTraceDump = shortpath + "LegoDSPTrace.txt";

                // The netlist must be written and present before the tool starts; either failure
                // returns -1 with the tool never run.
                if (!CreateNetListFileForDSP(tempNetList))
                    return -1; // CreateNetListFileForDSP failed
                if (!System.IO.File.Exists(tempNetList))
                    return -1; // cant have non-existent result
               
                string errorText = string.Empty;
                ProcessStartInfo psi;
                Process calcEspResourcesProcess;
                try
                {
                    psi = new ProcessStartInfo();
                    psi.UseShellExecute = false;
                    psi.RedirectStandardError = true;
                    psi.FileName = calcName;
                    // Arguments, in order: netlist file, result file, trace file, then this
                    // device's AddressIndex.
                    psi.Arguments = tempNetList + " " + tempResultList + " " + tempTraceDump + " " + AddressIndex;

                    //
                    // start
                    //
                    calcEspResourcesProcess = System.Diagnostics.Process.Start(psi);
                    if (calcEspResourcesProcess != null)
                    {
                        // Standard error is read to the end before WaitForExit, the usual order
                        // for redirected output; waiting first could block if the tool fills the
                        // pipe.
                        errorText = calcEspResourcesProcess.StandardError.ReadToEnd();
                        calcEspResourcesProcess.WaitForExit();
                    }
                }
                catch (Exception err)
                {
                    ApplicationLog.Error(err);
                    return -1; // calc ESP Resources but aborted (exception encountered) 
                }
                // Tool error output is only logged at debug level; it does not by itself make the
                // run fail.
                if (!errorText.Equals(string.Empty))
                    ApplicationLog.Debug(errorText);
                if (calcEspResourcesProcess == null)
                    return -1; // failed process.Start?
                int status = calcEspResourcesProcess.ExitCode;
                switch (status)
                {
                    case 0:
                        #region in-line
                        {
                            // read the temporary file into the resultBuilder
                            if (!System.IO.File.Exists(tempResultList))
                                return -1; // cant have non-existent result
                            System.IO.StreamReader readStream = null;
                            string resultBuilder = string.Empty;
                            try
                            {
                                readStream = new System.IO.StreamReader(tempResultList);
                                string readLine;
                                while ((readLine = readStream.ReadLine()) != null)
                                    resultBuilder += readLine + ";";
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.Error(ex);
                                return -1; // calc ESP Resources but aborted (exception encountered? - bad 1st/2nd line?) 
                            }
                            finally
                            {
                                if (readStream != null)
                                    readStream.Close();
                            }
                            DSPPowerInfo powerInfo = DSPPowerInfo.Deserialize(resultBuilder);
                            // A null result from Deserialize means the result text could not be
                            // read, and is reported as -1.
                            if (powerInfo == null)
                                return -1; // calc ESP Resources but aborted (exception encountered? - bad 1st/2nd line?) 
                            if (showForm)
                            {
                                // show dialog
                                DSPMeterDialog dspMeterDiag = new DSPMeterDialog();
                                dspMeterDiag.Text = "[" + LabelString + "] DSP Resources";
                                dspMeterDiag.DspType = this.DspType;
                                dspMeterDiag.DspVal = powerInfo.DspMeter;
                                dspMeterDiag.DelayVal = powerInfo.DelayMeter;

                                // The DSP type label is hidden for Redline, Inferno and ESP00
                                // devices.
                                if (IsRedline() || IsInferno() || (DeviceType == DeviceTypes.ESP00))
                                    dspMeterDiag.HideDspTypeLabel();

                                dspMeterDiag.ShowDialog(IDEForm.Instance);
                            }
                            // The DSP meter is checked before the delay meter, so a run with both
                            // over 100 returns 2.
                            if (powerInfo.DspMeter > 100)
                                return 2;
                            if (powerInfo.DelayMeter > 100)
                                return 3;
                            return 0;
                        }
                        #endregion
                        #region inline
                    case 1:
                        {
                            // read the temporary file into the debugString
                            System.IO.StreamReader readStream = null;
                            string debugString = string.Empty;
                            try
                            {
                                // Exit code 1 means the tool wrote a trace; it is read line by
                                // line, kept with line breaks, and shown in a non-modal debug
                                // window.
                                readStream = new System.IO.StreamReader(tempTraceDump);
                                string readLine;
                                while ((readLine = readStream.ReadLine()) != null)
                                    debugString += readLine + System.Environment.NewLine;
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.Error(ex);
                                return -1; // calc ESP Resources but aborted (exception encountered? - bad 1st/2nd line?) 
                            }
                            finally
                            {
                                if (readStream != null)
                                    readStream.Close();
                            }
                            //
                            // show debug
                            DebugWindow debugWindow = new DebugWindow();
                            debugWindow.Text = debugWindow.Text + " [" + LabelString + "\"]";
                            debugWindow.DebugString = debugString;
                            debugWindow.Show();
                            return 1;
                        }
                        #endregion
                    default:
                        return status;
                }//end switch
            } //end try  ----------------------------------
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return -1; // calc ESP Resources but aborted (exception encountered? - bad 1st/2nd line?) 
            }
            finally
            {
                // The finally block runs on every return path. Files are deleted before the
                // directory because Directory.Delete without the recursive flag needs an empty
                // directory.
                if (Directory.Exists(temppath))
                {
                    // delete any files created in the directory
                    foreach (string file in Directory.GetFiles(temppath))
                        DeleteFile(file);
                    // delete the directory
                    Directory.Delete(temppath);
                }
            } //end finally                            
        }// end public int ExcecuteCalcEspResources(bool showForm)

        /// <summary>
        /// Deletes a file only if it exists, so a missing file raises no exception.
        /// </summary>
        private static void DeleteFile(string fn)
        {
            if (File.Exists(fn))
                File.Delete(fn);
        }

        /// <summary>
        /// called by GetPreprocessedInfo
        /// </summary>
        /// <returns></returns>
        private bool ExecCalcEspResources(string net, string res, string trace, string depmap)
        {
            // calls calcEspResources on the dumped netlist

            string calcName;
            if (IsRedline())
                calcName = "CalcEspfResources.exe";
            else if (IsInferno())
                calcName = "CalcEspiResources.exe";
            else
                calcName = "CalcEspResources.exe";

            Process calcEspResources;
            string errorText = string.Empty;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.UseShellExecute = false;
                psi.RedirectStandardError = true;
                psi.FileName = calcName;
                // The dependency map path is not on the command line; it is only checked for
                // existence after the tool exits, so callers must pass the name the tool writes
                // into the same directory.
                psi.Arguments = net + " " + res + " " + trace + " " + AddressIndex;
                //
                // start
                //
                calcEspResources = System.Diagnostics.Process.Start(psi);
                if (calcEspResources != null)
                {
                    errorText = calcEspResources.StandardError.ReadToEnd();
                    calcEspResources.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
            if (!errorText.Equals(string.Empty))
                ApplicationLog.Debug(errorText);
            if (calcEspResources == null)
                return false;
            return (0 == calcEspResources.ExitCode) &&
                   (File.Exists(res) && File.Exists(depmap));
        }//end of ExecCalcEspResources(string net, string res, string trace, string depmap)


        //-------------------------------------------------------------------------
        /// <summary>
        ///   Reads the DSP Resources.
        /// </summary>
        /// <param name="core_netlist"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        //-------------------------------------------------------------------------
        public override bool GetPreprocessedInfo(string core_netlist, out string info)
        {
            // info starts empty so callers get a defined value even when the method returns false
            // early.
            info = string.Empty;

            string temppath = Path.GetTempFileName();

            // Path.GetTempFileName() creates a zero length file
            // we want to change it into a directory so we'll first delete it....
            DeleteFile(temppath);

            try
            {
                // create a directory that's named after the result of GetTempFileName()
                Directory.CreateDirectory(temppath);

                // convert to 8.3 path, which removes the spaces from e.g. c:\Documents and Settings... etc..
                // The system's separator: Mono splits the tool's command line as a shell does, where a backslash escapes.
                string shortpath = temppath.ConvertToShortPathName() + Path.DirectorySeparatorChar;

                string tempNetList = shortpath + "LegoDSPNetList.txt";
                string tempResultList = shortpath + "LegoDSPResult.txt";
                string tempTraceDump = shortpath + "LegoDSPTrace.txt";
                string tempDepMap = shortpath + "dep-map.txt";

                // dump net list, followed by core netlist
                TextWriter file = null;
                try
                {
                    // The file is written with the IDE's project encoding and replaced if it
                    // exists.
                    file = new StreamWriter(tempNetList, false, IDEForm.Instance.Encoding);
                    file.WriteLine("[MISC]");
                    // The [MISC] header must come before the core netlist. DSPx1 writes DSP=1
                    // and DSPx4 DSP=4.
                    if (DspType == DSPType.DSPx1)
                        file.WriteLine("DSP=1");
                    else if (DspType == DSPType.DSPx4)
                        file.WriteLine("DSP=4");
                    file.WriteLine(core_netlist);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                    return false; // could not append to coreNetList
                }
                finally
                {
                    if (file != null)
                        file.Close();
                }

                // execute CalcESPResources
                if (!ExecCalcEspResources(tempNetList, tempResultList, tempTraceDump, tempDepMap))
                    return false; // something funky happend with CalcEspResources

                // read the dependency map file into info
                StreamReader readStream = null;
                try
                {
                    readStream = new StreamReader(tempDepMap);
                    string readLine;
                    while ((readLine = readStream.ReadLine()) != null)
                        info += readLine;
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                    return false; // calc ESP Resources but aborted (exception encountered? - bad 1st/2nd line?) 
                }
                finally
                {
                    if (readStream != null)
                        readStream.Close();
                }
            }
            catch (Exception astae)
            {
                ApplicationLog.Error(astae);
                return false; // calc ESP Resources but aborted (exception encountered) - mostly due to Directory.Create(temppath) 
            }
            finally // delete stuff that we're done with (no return clause)
            {
                if (Directory.Exists(temppath))
                {
                    // delete any files created in the directory
                    foreach (string file in Directory.GetFiles(temppath))
                        DeleteFile(file);

                    // delete the directory
                    Directory.Delete(temppath);
                }
            } // end finally

            // mission appears accomplished
            return true;
        } //end of GetPreprocessedInfo()

        /// <summary>
        /// Returns silently when not connected, and shows a message for non-Redline devices or
        /// firmware compatibility below 0.0901.
        /// </summary>
        public override void SendWinkReq()
        {
            if (!IsConnected)
                return;

            if (!IsRedline())
            {
                MessageBox.Show("Wink function not supported by ESP device.");
                return;
            }

            if (IDEForm.Instance.ProjectConfiguration.ApplicationInfo.RedlineCompatible < 0.0901)
            {
                MessageBox.Show("Wink function not supported by Redline device until after FW version 0.900");
                return;
            }

            Address from = new Address(TargetType.CREATOR, 0);
            Address to = new Address(GetMyTargetType(), this.HardwareID);
            Command command = Command.WinkReq;
            ActionMessage message = new ActionMessage(from, to, command);
            ActionMessage resp = this.Communicator.SendMessage(message);

            // When the command expects a reply, a missing reply or an error reply raises an
            // exception for the caller to handle; commands without a reply return after sending.
            if (message.Command.NeedsResponse)
            {
                if (resp == null)
                    throw new Exception();
                if (resp.Command.IsError)
                    throw new Exception(resp.Command.ErrorMessage);
            }
        } //end of SendWinkReq()

        /// <summary>
        /// Sends the front-panel Ethernet setting to a connected Redline as "TRUE" or "FALSE";
        /// other devices are skipped with no message.
        /// </summary>
        public override void SendFrontPanelEthernetEnabled()
        {
            if (!IsConnected)
                return;

            if (!IsRedline())
                return;

            Address from = new Address(TargetType.CREATOR, 0);
            Address to = new Address(GetMyTargetType(), this.HardwareID);
            Command command = Command.SendFrontPanelEthernetEnabledReq;
            // NeedsResponse is cleared so SendMessage does not wait for a reply, and no reply is
            // checked.
            command.NeedsResponse = false; // don't wait for response
            command.Parameters = this.FrontPanelEthernetEnabled ? "TRUE" : "FALSE";
            ActionMessage message = new ActionMessage(from, to, command);
            Communicator.SendMessage(message);
        }

        /// <summary>
        /// Sends the project's DNS and proxy settings to the device. Values that fail the format
        /// checks are sent as empty strings, not skipped.
        /// </summary>
        public void SendProxyServerSettings()
        {
            string dns1 = IDEForm.Instance.ProjectDNS1IPAddress;
            string dns2 = IDEForm.Instance.ProjectDNS2IPAddress;
            string proxyAddress = IDEForm.Instance.ProjectProxyServerIPAddress;
            string proxyPort    = IDEForm.Instance.ProjectProxyServerPort;
            bool   useProxy     = IDEForm.Instance.ProjectUseProxyServer;

            if (string.IsNullOrEmpty(dns1) || !Utility.IsValidIpAddressFormat(dns1))
                dns1 = string.Empty;
            if (string.IsNullOrEmpty(dns2) || !Utility.IsValidIpAddressFormat(dns2))
                dns2 = string.Empty;

            // The proxy is sent as address and port joined by a colon, and is cleared unless
            // use-proxy is on, the address is a valid IP and the port is non-empty.
            string serverAndPort = proxyAddress + ":" + proxyPort;
            if (!useProxy || string.IsNullOrEmpty(proxyAddress) || !Utility.IsValidIpAddressFormat(proxyAddress) || string.IsNullOrEmpty(proxyPort))
                serverAndPort = string.Empty;

            try
            {
                // This method opens its own connection and closes it in finally; if the connect
                // attempt fails the method returns and nothing is sent.
                Connect();
                if (!IsConnected)
                    return;

                Address from = new Address(TargetType.CREATOR, 0);
                Address to = new Address(GetMyTargetType(), HardwareID);
                Command command = Command.SendDNSProxyInfo;
                // The payload is three "key = value" lines, each ended with CRLF, for DNS1, DNS2
                // and Proxy.
                command.Parameters = "DNS1 = " + dns1 + "\r\n" +
                                     "DNS2 = " + dns2 + "\r\n" +
                                     "Proxy = " + serverAndPort + "\r\n";
                ActionMessage message = new ActionMessage(from, to, command);
                Communicator.SendMessage(message);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged at debug level and not rethrown, so callers cannot
                // tell that the send failed.
                ApplicationLog.Debug(ex.ToString());
            }
            finally
            {
                if (IsConnected)
                    Disconnect();
            }

        } // end SendProxyServerSettings

        protected override int RoutingSlotLimit()
        {
            // Routing slots on this device are limited to 9.
            return 9;
        } //end of RoutingSlotLimit()

        protected override void OnShowDebugLog(object sender, EventArgs asrs)
        {
            // Devices with TypeNumber 0 get a message, and no log request is made.
            if (TypeNumber == 0)
            {
                MessageBox.Show("DebugLogReceiveReq (34, 03) not supported in ESP FW at this time.");
                return;
            }

            //Needs to create a seperate window for debug log
            DebugWindow debugWindow = new DebugWindow();
            debugWindow.Text = debugWindow.Text + " [\"" + LabelString + "\"]";  // add device label for debugging
            debugWindow.DebugString = GetDebugLog();
            // The window opens only when the log text is non-empty; the serial log handler below
            // opens it even when empty.
            if (debugWindow.DebugString.Length > 0)
                debugWindow.Show();
        }//end of OnShowDebugLog()

        protected override void OnDownloadSystemLog(object sender, EventArgs asrs)
        {
            if (TypeNumber == 0)
            {
                MessageBox.Show("DebugLogReceiveReq (34, 03) not supported in ESP FW at this time.");
                return;
            }

            //Needs to create a seperate window for debug log
            DebugWindow debugWindow = new DebugWindow();
            debugWindow.Text = debugWindow.Text + " [\"" + LabelString + "\"]";  // add device label for debugging
            debugWindow.DebugString = GetSystemLog();
            if (debugWindow.DebugString.Length > 0)
                debugWindow.Show();
        }//end of OnDownloadSystemLog()


        protected override void OnShowSerialLog(object sender, EventArgs asrs)
        {
            if (TypeNumber == 0)
            {
                MessageBox.Show("SerialLogReceiveReq (37, 03) not supported in ESP FW at this time.");
                return;
            }

            DebugWindow debugWindow = new DebugWindow();
            debugWindow.Text = debugWindow.Text + " [\"" + LabelString + "\"]";  // add device label for debugging
            debugWindow.DebugString = GetSerialLog();
            debugWindow.Show();
        }//end of OnShowSerialLog()

        /// <summary>
        /// Flips the serial logging property between true and false; nothing happens if the node
        /// has no such property. The value must be a bool for the cast to succeed.
        /// </summary>
        protected void OnEnableSerialLogging(object sender, EventArgs asrs)
        {
            CreatorProperty property;
            if (TryGetProperty(PROP_SERIAL_LOGGING_ENABLED, out property))
            {
                bool currentValue = (bool)property.GetValue();
                property.SetValue(!currentValue); //invert current value
            }
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// Called from netlist node's DeserializeNetlist, set the values to the custom IO node.
        /// </summary>
        /// <param name="slotIndex">slot index</param>
        /// <param name="netlist">values</param>
        /// <returns></returns>
        //-------------------------------------------------------------------------
        public void DeserializeUsbNetlist(int slotIndex, string[] netlist, string key)
        {
            // Slot sub-index 0 is used on both sides: the left port carries the USB receive node
            // and the right port the USB transmit node.
            NodePort leftIONodePort = FindIOPort(PortAlign.LEFT, slotIndex, 0);
            NodePort rightIONodePort = FindIOPort(PortAlign.RIGHT, slotIndex, 0);

            bool hasLeftDante = false;

            // The text from the last "(" in key is compared with "(10,4)"; a "(" at index 0 or no
            // "(" leaves hasLeftDante false.
            int p = key.LastIndexOf("(");
            if (p > 0)
            {
                string sub = key.Substring(p);
                hasLeftDante = sub.Equals("(10,4)");
            }

            // When hasLeftDante is set the receive side is skipped and all four netlist fields go
            // to the transmit node; otherwise fields 0 and 1 go to receive and 2 and 3 to
            // transmit. For example {"a","b","c","d"} gives "a:b" and "c:d", or "a:b:c:d" when the
            // key ends in "(10,4)".
            if (leftIONodePort != null && !hasLeftDante)
            {
                UsbRx inputDantesIONode = leftIONodePort.IONode as UsbRx;
                if (inputDantesIONode != null)
                {
                    string listValue = netlist[0] + ":" + netlist[1];
                    inputDantesIONode.DeserializeNetList(inputDantesIONode.Properties, listValue);
                }
            }
            //
            if (rightIONodePort != null)
            {
                UsbTx outputDantesIONode = rightIONodePort.IONode as UsbTx;
                if (outputDantesIONode != null)
                {
                    String listValue = string.Empty;
                    if (hasLeftDante)
                    {
                        //because there is no input
                        listValue = netlist[0] + ":" + netlist[1] + ":" + netlist[2] + ":" + netlist[3];
                    }
                    else
                    {
                        listValue = netlist[2] + ":" + netlist[3];
                    }
                    outputDantesIONode.DeserializeNetList(outputDantesIONode.Properties, listValue);
                }
            }
        }//end of DeserializeUsbNetlist()

        /// <summary>
        /// Fields 0 and 1 are joined for the PSTN receive node on the left port, and field 2 alone
        /// goes to the transmit node on the right port.
        /// </summary>
        private void DeserializePstnNetlist(int slotIndex, string[] netlist)
        {
            NodePort leftIONodePort = FindIOPort(PortAlign.LEFT, slotIndex, 0);
            NodePort rightIONodePort = FindIOPort(PortAlign.RIGHT, slotIndex, 0);

            if (leftIONodePort != null)
            {
                PstnRx inputDantesIONode = leftIONodePort.IONode as PstnRx;
                if (inputDantesIONode != null)
                {
                    string listValue = netlist[0] + ":" + netlist[1];
                    inputDantesIONode.DeserializeNetList(inputDantesIONode.Properties, listValue);
                }
            }

            if (rightIONodePort != null)
            {
                PstnTx outputDantesIONode = rightIONodePort.IONode as PstnTx;
                if (outputDantesIONode != null)
                {
                    string listValue = netlist[2];
                    outputDantesIONode.DeserializeNetList(outputDantesIONode.Properties, listValue);
                }
            }
        }//end of DeserializePstnNetlist()

        //-------------------------------------------------------------------------
        /// <summary>
        /// Called from netlist node's DeserializeNetlist, set the values to the custom IO node.
        /// </summary>
        /// <param name="slotIndex">slot index</param>
        /// <param name="netlist">values</param>
        /// <returns></returns>
        //-------------------------------------------------------------------------
        public void DeserializeVoipNetlist(int slotIndex, string[] netlist)
        {
            // VoIP slots can have two receive and two transmit nodes, found at sub-indices 0 and 1
            // on each side.
            NodePort leftAIONodePort = FindIOPort(PortAlign.LEFT, slotIndex, 0);
            NodePort leftBIONodePort = FindIOPort(PortAlign.LEFT, slotIndex, 1);

            NodePort rightAIONodePort = FindIOPort(PortAlign.RIGHT, slotIndex, 0);
            NodePort rightBIONodePort = FindIOPort(PortAlign.RIGHT, slotIndex, 1);

            // Default field layout for six entries: receive A uses 0 and 2, receive B uses 1 and
            // 3, transmit A uses 4 and transmit B uses 5.
            int lar = 0;
            int lbr = 1;

            int lac = 2;
            int lbc = 3;

            int pa = 4;
            int pb = 5;

            // With no second receive node the layout shifts: receive A uses fields 0 and 1 and
            // transmit A uses field 2. Transmit B still reads field 5.
            if (leftBIONodePort == null)
            {
                lac = 1;
                pa = 2;
            }

            if (leftAIONodePort != null)
            {
                VoipRx inputIONode = leftAIONodePort.IONode as VoipRx;
                if (inputIONode != null)
                {
                    string listValue = netlist[lar] + ":" + netlist[lac];
                    inputIONode.DeserializeNetList(inputIONode.Properties, listValue);
                }
            }

            if (leftBIONodePort != null)
            {
                VoipRx inputIONode = leftBIONodePort.IONode as VoipRx;
                if (inputIONode != null)
                {
                    string listValue = netlist[lbr] + ":" + netlist[lbc];
                    inputIONode.DeserializeNetList(inputIONode.Properties, listValue);
                }
            }

            if (rightAIONodePort != null)
            {
                VoipTx outputOneIONode = rightAIONodePort.IONode as VoipTx;
                if (outputOneIONode != null)
                {
                    string listValue = netlist[pa];
                    outputOneIONode.DeserializeNetList(outputOneIONode.Properties, listValue);
                }
            }

            if (rightBIONodePort != null)
            {
                VoipTx outputOneIONode = rightBIONodePort.IONode as VoipTx;
                if (outputOneIONode != null)
                {
                    string listValue = netlist[pb];
                    outputOneIONode.DeserializeNetList(outputOneIONode.Properties, listValue);
                }
            }
        }//end of DeserializeVoipNetlist()

        //-------------------------------------------------------------------------
        /// <summary>
        /// Called from netlist node's DeserializeNetlist, set the values to the custom IO node.
        /// </summary>
        /// <param name="slotIndex">slot index</param>
        /// <param name="netlist">values</param>
        /// <returns></returns>
        //-------------------------------------------------------------------------
        public void DeserializeVariableDanteNetlist(int slotIndex, string[] netlist)
        {
            // Field 0 is skipped; each later field i+1 is matched through the expansion card
            // manager to an IO node and that node's own pin number.
            for (int i = 0; i < netlist.Length - 1; i++)
            {
                IONode ioNode = expansionCardManager.GetIONodeByPinIndex(slotIndex, i + 1, out int pin);
                // Fields whose position maps to no node, or to a negative pin, are skipped.
                if (ioNode != null && pin >= 0)
                {
                    string strPin = pin.ToString();
                    CreatorPropertyCollection properties = new CreatorPropertyCollection();
                    // Only properties whose names end with level, mute, stream status or polarity
                    // plus the pin number are passed on, so each field updates just that pin's
                    // settings.
                    foreach (CreatorProperty p in ioNode.Properties)
                    {
                        if (p.Name.EndsWith("level" + strPin))
                            properties.Add(p);
                        else if (p.Name.EndsWith("mute" + strPin))
                            properties.Add(p);
                        else if (p.Name.EndsWith(ListenerStream.PROP_STATUS + strPin))
                            properties.Add(p);
                        else if (p.Name.EndsWith(TalkerStream.PROP_POLARITY + strPin))
                            properties.Add(p);
                    }

                    string listValue = netlist[i + 1];
                    // One leading "{" and one trailing "}" are removed, so "{x}" becomes "x"; a
                    // field without braces is passed unchanged.
                    if (listValue.StartsWith("{"))
                        listValue = listValue.Remove(0, 1);
                    if (listValue.EndsWith("}"))
                        listValue = listValue.Remove(listValue.Length - 1, 1);
                    ioNode.DeserializeNetList(properties, listValue);
                }
            }
        }//end of DeserializeVariableDanteNetlist()

        //-------------------------------------------------------------------------
        /// <summary>
        /// Called from netlist node's DeserializeNetlist, set the values to the custom IO node.
        /// </summary>
        /// <param name="slotIndex">slot index</param>
        /// <param name="netlist">values</param>
        /// <returns></returns>
        //-------------------------------------------------------------------------
        public void DeserializeVariableAmplinkNetlist(int slotIndex, string[] netlist)
        {
                // Same mapping as the variable Dante case, but stream status properties are not
                // included.
                for (int i = 0; i < netlist.Length - 1; i++)
                {
                    IONode ioNode = expansionCardManager.GetIONodeByPinIndex(slotIndex, i + 1, out int pin);
                    if (ioNode != null && pin >= 0)
                    {
                        string strPin = pin.ToString();
                        CreatorPropertyCollection properties = new CreatorPropertyCollection();
                        foreach (CreatorProperty p in ioNode.Properties)
                        {
                            if (p.Name.EndsWith("level" + strPin))
                                properties.Add(p);
                            else if (p.Name.EndsWith("mute" + strPin))
                                properties.Add(p);
                            else if (p.Name.EndsWith(TalkerStream.PROP_POLARITY + strPin))
                                properties.Add(p);
                        }

                        string listValue = netlist[i + 1];
                        if (listValue.StartsWith("{"))
                            listValue = listValue.Remove(0, 1);
                        if (listValue.EndsWith("}"))
                            listValue = listValue.Remove(listValue.Length - 1, 1);
                        ioNode.DeserializeNetList(properties, listValue);
                    }
                }
        }//end of DeserializeVariableAmplinkNetlist()

        //-------------------------------------------------------------------------
        /// <summary>
        /// Called from netlist node's DeserializeNetlist, set the values to the custom IO node.
        /// </summary>
        /// <param name="slotIndex">slot index</param>
        /// <param name="netlist">values</param>
        /// <returns></returns>
        //-------------------------------------------------------------------------
        public void DeserializeNonVariableAmplinkNetlist(int slotIndex, string[] netlist)
        {
            // All channels are read from the single IO node on the right-side port at sub-index 0,
            // and it must be a DigitalStream; otherwise the method returns with nothing changed.
            NodePort leftIONodePort = FindIOPort(PortAlign.RIGHT, slotIndex, 0);

            if (leftIONodePort == null)
                return;

            IONode ioNode = leftIONodePort.IONode as DigitalStream;

            if (ioNode == null)
                return;

            for (int i = 0; i < netlist.Length - 1; i++)
            {
                // Pin numbers here are the field positions themselves: field 1 goes to pin 1,
                // field 2 to pin 2, with field 0 skipped.
                string strPin = (i + 1).ToString();

                CreatorPropertyCollection properties = new CreatorPropertyCollection();
                foreach (CreatorProperty p in ioNode.Properties)
                {
                    if (p.Name.EndsWith("level" + strPin))
                        properties.Add(p);
                    else if (p.Name.EndsWith("mute" + strPin))
                        properties.Add(p);
                    else if (p.Name.EndsWith(TalkerStream.PROP_POLARITY + strPin))
                        properties.Add(p);
                }

                string listValue = netlist[i + 1];
                if (listValue.StartsWith("{"))
                    listValue = listValue.Remove(0, 1);
                if (listValue.EndsWith("}"))
                    listValue = listValue.Remove(listValue.Length - 1, 1);
                ioNode.DeserializeNetList(properties, listValue);
            }
        }//end of DeserializeNonVariableAmplinkNetlist()

        public override bool EnableDHCP
        {
            // DHCP settings are offered only for Redline and Inferno devices.
            get
            {
                return (IsRedline() || IsInferno());
            }
        }

        public override bool EnableVoipControls
        {
            get
            {
                // IN12AE and IN1280 are excluded first; otherwise VoIP controls follow IsInferno.
                if (DeviceType == DeviceTypes.IN12AE || DeviceType == DeviceTypes.IN1280)
                    return false;
                return IsInferno();
            }
        }

    } // end class ESP
} // end namespace
