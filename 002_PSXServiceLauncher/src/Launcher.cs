/*
 * Starts the service executable found in the given folder, hidden and with that folder as working
 * directory, then logs its process name and start time.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace PSXServiceLauncher
{
    public class Launcher
    {
        private readonly string directoryPath;

        public Launcher(string dirPath)
        {
            directoryPath = dirPath;
        }

        public void LaunchPSXService()
        {
            try
            {
                string psxServicePath = Path.Combine(directoryPath, Global.PSXSERVICE_EXE);

                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    WorkingDirectory = directoryPath,
                    FileName = psxServicePath,
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                Process process = Process.Start(startInfo);
                // Waits one second after start before reading process details; any failure,
                // including a missing executable, is logged as one error line and is not thrown.
                Thread.Sleep(1000);
                LogWriter.Write("process name: " + process.ProcessName);
                LogWriter.Write($"time: {process.StartTime}");
            }
            catch
            {
                LogWriter.Write("ERROR: not launch PSXService");
            }
        }
    }
}
