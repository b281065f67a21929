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
        /// Starts the launcher in bin/ (with bin/ on PATH, where schtasks.exe is found), feeds stdin, and waits
        /// for it to exit. With startedChildren, the processes it starts are collected while it runs, and it
        /// writes to the test's own output: they inherit it and must keep writing after the launcher ends.
        /// </summary>
        public static (int ExitCode, string Output) Run(string args, string home, string stdin = "", List<int> startedChildren = null, int timeoutMs = 60000)
        {
            bool redirect = startedChildren == null;
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(InstallDir, "PSXServiceLauncher.exe") + "\" " + args)
            {
                WorkingDirectory = InstallDir,
                UseShellExecute = false,
                RedirectStandardInput = redirect,
                RedirectStandardOutput = redirect,
                RedirectStandardError = redirect,
            };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables.Remove("XDG_DATA_HOME");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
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

                var deadline = DateTime.Now.AddMilliseconds(timeoutMs);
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
                if (redirect) p.WaitForExit();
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
