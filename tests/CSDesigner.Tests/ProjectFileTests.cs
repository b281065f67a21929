using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's project file commands (IDEForm.OnFileNew, DoFileSave, DoFileOpen), run on
    /// the window that AppMain.Run builds (IDEForm.Instance, InitMenusAndTools) in a Mono process of
    /// its own. The designer reads its configuration from Application.StartupPath, which is the
    /// folder of the process's first argument, so the C# script host that runs the steps is
    /// started through a link beside the designer and its data files in the test's folder.
    /// </summary>
    public class ProjectFileTests
    {
        static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;
        const string ScriptHost = "/usr/lib/mono/4.5/csharp.exe";

        static string RunInDesigner(string script, string home)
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
                var p = Process.Start(info);
                var error = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(120000)) p.Kill();
                return output + error.Result;
            }
            finally
            {
                File.Delete(host);
            }
        }

        [Fact]
        public void SavedProjectOpensWithItsBlockAndLabel()
        {
            string home = Path.Combine(Path.GetTempPath(), "csd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            string file = Path.Combine(home, "lobby.cdp");
            string output = RunInDesigner(@"
using System.IO;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
DalneDex.Logging.ApplicationLog.Initialize(Path.Combine(""" + home + @""", ""CSD.log""), Serilog.Events.LogEventLevel.Information);
var form = IDEForm.Instance;
form.InitMenusAndTools();
form.OnFileNew(null, EventArgs.Empty);
var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
block.LabelString = ""Lobby mic"";
form.ProjectView.AddGoObject(block);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
Console.WriteLine(""after new: "" + form.GetAbstractNodes<LineInput>().Count);
form.DoFileOpen(""" + file + @""");
foreach (var input in form.GetAbstractNodes<LineInput>()) Console.WriteLine(""opened: "" + input.LabelString);
Console.WriteLine(""title: "" + form.Text);
", home);

            Assert.True(File.Exists(file), output);
            Assert.Contains("after new: 0", output);
            Assert.Contains("opened: Lobby mic", output);
            Assert.Contains("title: lobby.cdp", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
