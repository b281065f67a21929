using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Starts bin/CSDesigner.exe under the X display the tests run in (xvfb-run), with its own
    /// home folder, and looks at what a user sees: the main window, the log, the helper processes.
    /// </summary>
    [Collection("PSXService")]
    public class StartTests
    {
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "bin"));

        static string Run(string file, string args)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        [Fact]
        public void StartOpensTheMainWindowAndItsHelpers()
        {
            string home = Path.Combine(Path.GetTempPath(), "csd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var info = new ProcessStartInfo("mono", "CSDesigner.exe") { WorkingDirectory = Bin, UseShellExecute = false };
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, "data");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            var designer = Process.Start(info);
            try
            {
                // Other tests' designers may show their windows on the same display: this one's
                // window counts once its own log is there.
                string log = Path.Combine(home, "data", "Norvivex Professional", "ControlSpace", "Logs", "CSD.log");
                string windows = "";
                for (int i = 0; i < 120 && !(windows.Contains("ControlSpace Designer") && File.Exists(log)); i++)
                {
                    Thread.Sleep(1000);
                    Assert.False(designer.HasExited, "the designer ended at start");
                    windows = Run("xwininfo", "-root -tree");
                }
                Assert.Contains("ControlSpace Designer", windows);
                Assert.True(File.Exists(log), "no CSD.log");
                string psx = "";
                for (int i = 0; i < 60 && string.IsNullOrWhiteSpace(psx); i++)
                {
                    psx = Run("pgrep", "-P " + designer.Id + " -f PSXService.exe");
                    if (string.IsNullOrWhiteSpace(psx)) Thread.Sleep(1000);
                }
                Assert.False(string.IsNullOrWhiteSpace(psx), "PSXService.exe was not started");
            }
            finally
            {
                // Only this designer's helpers: other tests run theirs at the same time.
                Run("pkill", "-P " + designer.Id);
                if (!designer.HasExited) designer.Kill();
            }
        }
    }
}
