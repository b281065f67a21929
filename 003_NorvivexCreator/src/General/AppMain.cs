using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using Northwoods.Go;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Application = System.Windows.Forms.Application;
using Splasher = Norvivex.Creator.View.Splasher;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Startup entry for the designer: holds the single-instance lock, the command-line flags and
    /// the launch of the Dante IPC and PSXService helper processes.
    /// </summary>
    public class AppMain
    {
        // When the process name is extended with ".exe" it is the file name of the Dante IPC executable.
        public const string DanteIpcProcessName = "norvivex_dante_lib";

        /// <summary>
        /// Captured when the type initializes, before Run swaps in en-US number and date formats,
        /// so it keeps the user's original formats.
        /// </summary>
        private static readonly CultureInfo _systemCulture = Thread.CurrentThread.CurrentCulture;

        public static CultureInfo SystemCulture
        {
            get { return _systemCulture; }
        }

        /// <summary>
        /// The main window (older callers reach it through here).
        /// </summary>
        public static IDEForm GetMainForm()
        {
            return IDEForm.Instance;
        }

        /// <summary>
        /// Milliseconds to wait for the instance lock before treating another instance as running.
        /// </summary>
        private const int MutexWaitTime = 2000; // Two seconds

        /// <summary>
        /// These flags are set while Run parses the arguments, so anything that reads them earlier
        /// sees false.
        /// </summary>
        public static bool DebugMode;	// Set in program arg.
        public static bool EngDebugMode;	// Set in program arg.
        public static bool FIRModeAtStartup = false;	// Set in program arg.

        /// <summary>
        /// Application entry point.
        /// </summary>
        /// <param name="args"></param>
        public static void Start(string[] args)
        {
            // Throws if the assembly has no GuidAttribute. The doubled braces are literal, so a
            // GUID g gives "Global\{g}"; the Global prefix makes the name shared across all
            // sessions on the machine.
            var guidAttribute = (GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), false).GetValue(0);
            string mutexId = string.Format("Global\\{{{0}}}", guidAttribute.Value);

            bool createdNew;
            var securitySettings = new MutexSecurity();
            // Full control for the Everyone SID lets instances running under other accounts or
            // elevation open the same named mutex instead of failing on access.
            var rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            securitySettings.AddAccessRule(rule);

            // Created unowned; ownership comes only from the WaitOne below, so createdNew plays no
            // part in the instance check.
            using (var appMutex = new Mutex(false, mutexId, out createdNew, securitySettings))
            {
                /*
                 * Acquire the application process global lock.
                 * If another process has claimed it then exit the program.
                 * This is to prevent multiple instances of the CS Designer running at the same time.
                 */
                bool hasMutex = false;
                try
                {
                    try
                    {
                        // Check if the debug mode is set up.
                        bool isDebugMode = args.Length != 0 && Utility.AlphabetCharsMatch(args[0], "d");
                        // The wait happens in debug mode too, so the lock is still taken if it is
                        // free. Only args[0] is checked for "d" here, while the argument loop in
                        // Run accepts it anywhere.
                        hasMutex = appMutex.WaitOne(MutexWaitTime, false);
                        if (!isDebugMode && !hasMutex)
                        {
                            ApplicationLog.Debug("CheckInstance");
                            MessageBox.Show(@"Another instance of ControlSpace Designer is already running.",
                                @"ControlSpace Designer", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            // Exits with code 1; nothing was acquired, so there is nothing to
                            // release.
                            Environment.Exit(1);
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        /*
                         * This error occurs when the process that owned this lock closed
                         * without properly releasing it. This is not an error for this application
                         * because the system will automatically give ownership of this lock to the
                         * next application that requests it.
                         * More info for this exception: https://msdn.microsoft.com/en-us/library/system.threading.abandonedmutexexception.aspx
                         */
                        hasMutex = true;
                    }

                    // Run returns only after the main form closes, so the lock is held for the
                    // whole session.
                    Run(args);
                }
                finally
                {
                    // Release the application process lock.
                    if (hasMutex)
                    {
                        // ReleaseMutex throws if this thread does not own the mutex, hence the
                        // hasMutex guard.
                        appMutex.ReleaseMutex();
                    }
                }
            }
        }

        /// <summary>
        /// Kick-starts dante IPC to communicate with Dante devices
        /// </summary>
        /// <param name="path">path to where the IDE is located</param>
        private static void DanteIpcThreadMethod(string path)
        {
            // To support Dante debugging, if we're IDE in debug mode
            // and there is more than one instance of the Dante IPC process
            // then we don't launch another instance of the API (it's an API,
            // not a 'service', the API is hosted by our process)
            if (DebugMode)
            {
                // Run has already set the current directory to the executable's folder, so this is
                // the install folder.
                var programExePath = Directory.GetCurrentDirectory();
                try
                {
                    // Returns early, leaving every copy running, when any Dante IPC process runs
                    // from outside this folder. The name match is a substring match.
                    if (Process.GetProcesses().Any(process => ProcessNameOf(process).Contains(DanteIpcProcessName) &&
                                                              !process.MainModule.FileName.StartsWith(programExePath, StringComparison.OrdinalIgnoreCase)))
                        return;
                }
                catch (Win32Exception ex)
                {
                    // Note that when vs.exe has been run as administrator we can not access it's MainModule.FileName
                    // from outside of vs.exe process, so norvivex_dante_lib.exe spawned by vs.exe(admin) will not be restarted.
                    ApplicationLog.Error(ex);
                    // After logging, execution falls through to the kill-and-restart below.
                    ApplicationLog.Debug("WARNING", $"[{DanteIpcProcessName}] This process is run with administrative privileges.");

                }
            }

            // Whole scans repeat until one finds no match, so copies that appear mid-scan are
            // killed too. The 500 ms pause after each Kill gives the process time to exit. Any
            // exception ends the method after logging, so no new copy is started.
            var foundProcess = true;
            try
            {
                while (foundProcess)
                {
                    foundProcess = false;
                    foreach (Process p in Process.GetProcesses())
                    {
                        if (ProcessNameOf(p).Contains(DanteIpcProcessName))
                        {
                            // Kill the process which has the same name as DanteIpcProcessName
                            p.Kill(); foundProcess = true;
                            Thread.Sleep(500);
                        }
                    }
                }
                if (!foundProcess)
                {
                    Process[] processes = Process.GetProcessesByName(DanteIpcProcessName);
                    // With UseShellExecute true, the executable is looked up in WorkingDirectory.
                    // CreateNoWindow has no effect in that mode, so the hidden window comes from
                    // WindowStyle.
                    ProcessStartInfo pi = new ProcessStartInfo
                    {
                        WorkingDirectory = path,
                        FileName = "norvivex_dante_lib.exe",
                        CreateNoWindow = true,
                        UseShellExecute = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                    };

                    // Not waited on; startup continues at once.
                    Process.Start(pi);
                }
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }
        }

        /// <summary>
        /// The name of a process of the list, or an empty one when it has ended since the list was
        /// read (its name can no longer be asked for then).
        /// </summary>
        private static string ProcessNameOf(Process process)
        {
            try
            {
                return process.ProcessName;
            }
            catch (InvalidOperationException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Kick-starts PSXService to communicate with our DSPs
        /// </summary>
        /// <param name="path">path to where the IDE is located</param>
        private static void DalneDexThreadMethod(string path)
        {
            // Unlike Dante IPC, an already running PSXService is reused, not restarted. The match
            // is a substring match.
            bool foundProcess = false;
            try
            {
                foreach (Process p in Process.GetProcesses())
                {
                    if (ProcessNameOf(p).Contains("PSXService"))
                    {
                        // The process we wanted is already running
                        foundProcess = true;
                    }
                }

                if (!foundProcess)
                {
                    // Create and start the DalneDex
                    ProcessStartInfo pi = new ProcessStartInfo
                    {
                        WorkingDirectory = path,
                        FileName = "PSXService.exe",
                        CreateNoWindow = true,
                        UseShellExecute = true,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };

                    // Run sets IsVerboseLogging before calling this, so the flag reflects the -v
                    // argument.
                    if (IDEForm.Instance.IsVerboseLogging)
                    {
                        // the '-v' parameter used to log to the console, but now it
                        // instead causes PSXService to log DEBUG and above to the log file
                        pi.Arguments = "-v";
                    }

                    Process.Start(pi);
                    // A fixed 500 ms pause after starting; it does not confirm that the service is
                    // ready.
                    Thread.Sleep(500);
                }
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }
        }

        /// <summary>
        /// Starts an application.
        /// Checks it a particular process is already running and if so stops the application
        /// </summary>
        /// <param name="args">command-line arguments.</param>
        [STAThread]
        public static void Run(String[] args)
        {
            try
            {
                GoView.LicenseKey = "YOUR_GODIAGRAM_LICENSE_KEY";

                // useUserOverride false keeps Control Panel changes out of the en-US formats. The
                // clone keeps the user's culture for everything except numbers and dates; for
                // example, 1.5 formats as "1.5", not "1,5".
                var EnUSCulture = new CultureInfo("en-US", false);
                var newCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone(); // Preserve user culture info.
                newCultureInfo.NumberFormat = EnUSCulture.NumberFormat;
                newCultureInfo.DateTimeFormat = EnUSCulture.DateTimeFormat;
                // DefaultThreadCurrentCulture covers threads created later; the next line covers
                // this thread, which already exists.
                CultureInfo.DefaultThreadCurrentCulture = newCultureInfo;
                Thread.CurrentThread.CurrentCulture = newCultureInfo;

                var exePath = Path.GetDirectoryName(Application.ExecutablePath);
                if (exePath != null)
                {
                    // Relative paths depend on this: the helper process start-ups and the
                    // debug-mode path check in DanteIpcThreadMethod.
                    Directory.SetCurrentDirectory(exePath);
                }

                var argIndex = 0;
                var logLevel = Serilog.Events.LogEventLevel.Information;

                // A "v" anywhere turns on verbose logging for both logs.
                if (args.Any(arg => Utility.AlphabetCharsMatch(arg, "v")))
                {
                    logLevel = Serilog.Events.LogEventLevel.Verbose;
                }


                // Only a leading "v" is skipped here; parsing below starts after it.
                if (args.Length != 0 && Utility.AlphabetCharsMatch(args[0], "v"))
                {
                    argIndex = 1;   // skip the '-v', it has already been evaluated
                }

                // For example, %LOCALAPPDATA%\Norvivex Professional\ControlSpace\Logs\CSD.log.
                string loggingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Norvivex Professional\ControlSpace\Logs\CSD.log");
                ApplicationLog.Initialize(loggingFile, logLevel);

                string productVersion = IDEForm.Instance.ProjectConfiguration.ApplicationInfo.ProductVersion;
                ApplicationLog.Log.Information("Starting ControlSpace Designer {0}", productVersion);

                String danteLoggingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Norvivex Professional\ControlSpace\Logs\Dante.log");
                DanteLog.Initialize(danteLoggingFile, logLevel);

                // Must be set before DalneDexThreadMethod, which reads it to pass -v to
                // PSXService.
                IDEForm.Instance.IsVerboseLogging = (logLevel == Serilog.Events.LogEventLevel.Verbose);

                try
                {
                    string caseFilePath = null;

                    // Get the remaining parameters!

                    while (argIndex < args.Length)
                    {
                        // Flags compare exactly and are case-sensitive. Unrecognized flags are
                        // skipped. Any non-flag argument is taken as the project file, and the
                        // last one wins. "d", "de", "c" and "n" all turn on DebugMode.
                        if (Utility.StartWithFlag(args[argIndex], out string argument))
                        {
                            if (argument == "d")
                            {
                                DebugMode = true;
                            }
                            else if (argument == "de")
                            {
                                DebugMode = true;
                                EngDebugMode = true;
                            }
                            else if (argument == "c")
                            {
                                // System Monitor
                                DebugMode = true;
                                IDEForm.Instance.IsSystemMonitorMode = true;
                            }
                            else if (argument == "n")
                            {
                                // Network Monitor
                                DebugMode = true;
                                IDEForm.Instance.IsNetworkMonitorMode = true;
                            }
                            else if (argument == "adv")
                            {
                                IDEForm.Instance.IsAdvancedMode = true;
                            }
                            else if (argument == "m")
                            {
                                IDEForm.Instance.IsMonitorMode = true;
                            }
                            else if (argument == "xf")
                            {
                                IDEForm.Instance.IsUpgradeESPMode = true;
                            }
                            else if (argument == "fx")
                            {
                                IDEForm.Instance.IsDowngradeESPMode = true;
                            }
                            else if (argument == "l" || argument == "logging")
                            {
                                IDEForm.Instance.IsLoggingMode = true;
                            }
                            else if (argument == "pcproxyonly")
                            {
                                IDEForm.Instance.PsxProxy = IDEForm.PSXProxyType.PCProxyOnly;
                                IDEForm.Instance.IsPsxProxySetByCommandLine = true;
                            }
                            else if (argument == "devproxyonly")
                            {
                                IDEForm.Instance.PsxProxy = IDEForm.PSXProxyType.DeviceProxyOnly;
                                IDEForm.Instance.IsPsxProxySetByCommandLine = true;
                            }
                            else if (argument == "use-psxemu")
                            {
                                IDEForm.Instance.UsePsxEmu = true;
                            }
                            else if (argument == "f")
                            {
                                IDEForm.Instance.IsFIRMode = true;
                                FIRModeAtStartup = true;
                            }

                            ++argIndex;
                        }
                        else
                        {
                            caseFilePath = args[argIndex];
                            ++argIndex;
                        }
                    }

                    // Start threads that we need to run independently of the IDE lifecycle
                    DanteIpcThreadMethod(exePath);  // Kick-start Dante IPC - We need this for both -d and normal application

                    // PSXService is not started when -devproxyonly is given.
                    if (IDEForm.Instance.PsxProxy != IDEForm.PSXProxyType.DeviceProxyOnly)
                    {
                        DalneDexThreadMethod(exePath); // Kick-start DalneDex - We need this for both -d and normal application
                    }

                    Splasher.Show();

                    if (!DebugMode)
                    {
                        // Outside debug mode, unhandled UI-thread exceptions propagate instead of
                        // showing the Windows Forms error dialog.
                        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                    }

                    IDEForm.Instance.InitMenusAndTools();
                    Splasher.Close();

                    IDEForm.Instance.ProjectFileFullName = caseFilePath;

                    // Major version 6 and above covers Windows Vista and later.
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        Application.EnableVisualStyles();
                    }

                    // Start the IDE!
                    IDEForm.Instance.DeclareProjectContentChanged();
                    if (IDEForm.Instance.IsMonitorMode)
                    {
                        IDEForm.Instance.DoMonitorModeInitialization();
                    }

                    IDEForm.Instance.UpdateAllCommandState();
                    IDEForm.Instance.SetDantePowerOnPropertyVisibility(IDEForm.Instance.IsDynamicRoutingMode); // hide or show TSE properties for routed switch

                    var rect = Screen.FromControl(IDEForm.Instance).Bounds;
                    // The size is set before maximizing, so restoring gives 75% of the screen; for
                    // example, 1920x1080 gives 1440x810.
                    IDEForm.Instance.Size = new Size(rect.Width * 75 / 100, rect.Height * 75 / 100);
                    IDEForm.Instance.WindowState = FormWindowState.Maximized;

                    // The Dante link starts once the window is up (the listener's answers are invoked
                    // onto it) and has opened the command-line project, which may turn Dante control off.
                    IDEForm.Instance.Shown += (sender, e) => { if (!IDEForm.Instance.IsNetworkIgnoreMode) IDEForm.Instance.ReviveDanteSubsystem(false); };

                    // Blocks until the main form closes.
                    Application.Run(IDEForm.Instance);
                }
                catch (UsbConnectionLostTypeException ex)
                {
                    // Only this exception type is caught here; others leave Run after the finally
                    // logs the end.
                    ex.Data.Add("Exception Filter", "USBConnectionLostTypeException");
                    ApplicationLog.Error(ex);
                }
            }
            finally
            {
                ApplicationLog.Debug("Application End");
            }
        }
    }
}
