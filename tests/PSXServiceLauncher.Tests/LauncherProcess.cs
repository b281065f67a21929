using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace PSXServiceLauncher.Tests
{
    /// <summary>
    /// Runs bin/PSXServiceLauncher.exe under Mono as a user does, with its own HOME.
    /// </summary>
    internal static class LauncherProcess
    {
        public static readonly string InstallDir = FindInstallDir();

        static string FindInstallDir()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Norvivex.sln")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "bin");
        }

        /// <summary>
        /// Starts the launcher in workingDir, by default bin/ (then with bin/ on PATH too, where schtasks.exe
        /// is found), feeds stdin, and waits for it to exit; the processes it starts are collected into
        /// startedChildren. Without captureOutput it writes to the test's own output: what it starts inherits
        /// that and must keep writing after the launcher ends.
        /// </summary>
        public static (int ExitCode, string Output) Run(string args, string home, string stdin = "", List<int> startedChildren = null, string workingDir = null, bool captureOutput = true)
        {
            bool redirect = captureOutput;
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(InstallDir, "PSXServiceLauncher.exe") + "\" " + args)
            {
                WorkingDirectory = workingDir ?? InstallDir,
                UseShellExecute = false,
                RedirectStandardInput = redirect,
                RedirectStandardOutput = redirect,
                RedirectStandardError = redirect,
            };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables.Remove("XDG_DATA_HOME");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (workingDir == null)
                psi.EnvironmentVariables["PATH"] = InstallDir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");

            var output = new StringBuilder();
            using (var p = new Process { StartInfo = psi })
            {
                p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                p.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                p.Start();
                if (redirect)
                {
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();
                    p.StandardInput.Write(stdin);
                    p.StandardInput.Close();
                }

                var deadline = DateTime.Now.AddMinutes(1);
                while (!p.WaitForExit(200))
                {
                    if (startedChildren != null)
                        foreach (int pid in ChildrenOf(p.Id).Where(c => !startedChildren.Contains(c)))
                            startedChildren.Add(pid);
                    if (DateTime.Now > deadline)
                    {
                        p.Kill();
                        throw new TimeoutException("PSXServiceLauncher did not exit: " + output);
                    }
                }
                if (redirect) p.WaitForExit(5000);
                lock (output) return (p.ExitCode, output.ToString());
            }
        }

        /// <summary>Ids of the live processes whose parent is pid (from /proc).</summary>
        public static IEnumerable<int> ChildrenOf(int pid)
        {
            foreach (var dir in Directory.GetDirectories("/proc"))
            {
                if (!int.TryParse(Path.GetFileName(dir), out int id)) continue;
                string stat;
                try { stat = File.ReadAllText(Path.Combine(dir, "stat")); }
                catch (IOException) { continue; }
                catch (UnauthorizedAccessException) { continue; }
                var fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                if (int.Parse(fields[1]) == pid) yield return id;
            }
        }

        public static string NewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "psxlauncher-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            return home;
        }
    }
}
