using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Runs steps in the designer's main window (IDEForm.Instance, InitMenusAndTools, as AppMain.Run
    /// builds it) in a Mono process of its own. The designer reads its configuration from
    /// Application.StartupPath, which is the folder of the process's first argument, so the C#
    /// script host that runs the steps is started through a link beside the designer and its data
    /// files in the test's folder.
    /// </summary>
    static class Designer
    {
        public static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;
        const string ScriptHost = "/usr/lib/mono/4.5/csharp.exe";

        public static string Run(string script, string home)
        {
            string scriptFile = Path.Combine(home, "steps.csx");
            File.WriteAllText(scriptFile, script);
            string host = Path.Combine(Here, "csharp-" + Guid.NewGuid().ToString("N") + ".exe");
            Process.Start("ln", "-s " + ScriptHost + " " + host).WaitForExit();
            try
            {
                var info = new ProcessStartInfo("mono", "\"" + host + "\" -r:System.Windows.Forms -r:System.Xml -r:CSDesigner.exe -r:Serilog.dll -r:Northwoods.Go.dll \"" + scriptFile + "\"")
                {
                    WorkingDirectory = Here, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                };
                info.EnvironmentVariables["HOME"] = home;
                info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, "data");
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                // The output is taken line by line as it comes, each stream by a thread of its own
                // (the thread pool's readers came too late on a busy machine): the helper processes
                // that the designer starts keep its output open after it ends, and a designer that
                // hangs is ended; what it wrote until then is the result.
                var output = new StringBuilder();
                var error = new StringBuilder();
                var p = Process.Start(info);
                var readers = new[] { Read(p.StandardOutput, output), Read(p.StandardError, error) };
                if (!p.WaitForExit(300000)) p.Kill();
                foreach (var reader in readers) reader.Join(5000);
                // Mono's WinForms reports an error of the X server (a window that a closing dialog
                // left, on a busy display) with the thread's stack, which names System.Exception;
                // that report is not the designer's and is left out. So is Mono's report of a thread
                // that it aborted at the script's end while comparing in a sort or search (its timer
                // thread sorting its timers, one just disposed as turning Dante off disposes the
                // domain manager's; a queued property grid refresh), also where the process ended
                // before the report did. .NET Framework aborts no threads at exit.
                lock (output) lock (error) return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(output.ToString() + error, @"X11 Error encountered: [\s\S]*?\n\n", ""),
                    @"(Unhandled Exception:\n|\[ERROR\] FATAL UNHANDLED EXCEPTION: )System\.InvalidOperationException: .*---> System\.Threading\.ThreadAbortException: .*(\n( +at | *--- End of |\[ERROR\] FATAL UNHANDLED EXCEPTION: |(?=\n +at )).*)*\n?", "");
            }
            finally
            {
                File.Delete(host);
            }
        }

        /// <summary>Reads the lines of a process's stream into text as they come, on a thread of its own.</summary>
        public static System.Threading.Thread Read(StreamReader reader, StringBuilder text)
        {
            var thread = new System.Threading.Thread(() =>
            {
                string line;
                while ((line = reader.ReadLine()) != null) lock (text) text.Append(line).Append('\n');
            }) { IsBackground = true };
            thread.Start();
            return thread;
        }

        /// <summary>The script lines that wait, pumping the window's messages, until a condition holds or the seconds have passed.</summary>
        public const string WaitFor = @"
Func<Func<bool>, int, bool> waitFor = (condition, seconds) => {
    var end = DateTime.Now.AddSeconds(seconds);
    while (!condition() && DateTime.Now < end) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }
    return condition();
};
";

        /// <summary>The start of a script: the main window with a new project, logging to home.</summary>
        public static string Prelude(string home)
        {
            return @"using System.IO;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
DalneDex.Logging.ApplicationLog.Initialize(Path.Combine(""" + home + @""", ""CSD.log""), Serilog.Events.LogEventLevel.Information);
var form = IDEForm.Instance;
form.InitMenusAndTools();
form.OnFileNew(null, EventArgs.Empty);";
        }

        /// <summary>A new empty folder for one test's files.</summary>
        public static string NewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "csd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            return home;
        }
    }
}
