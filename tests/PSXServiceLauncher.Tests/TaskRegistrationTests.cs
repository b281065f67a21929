/*
 * Runs the launcher with -add, -rel and -del through LauncherProcess and reads the task XML file
 * that schtasks.exe from bin/ keeps under the test's HOME. -add must register a boot task that
 * starts the launcher with -d, and -rel one with no arguments. -del removes the task and reports a
 * failure once none is left. Each test gets a fresh HOME from the field initialiser, and Dispose
 * deletes it, so registrations do not carry over between tests.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace PSXServiceLauncher.Tests
{
    /// <summary>
    /// -add / -rel / -del run from the install folder, as a user does, with the schtasks.exe stand-in in bin/.
    /// </summary>
    public class TaskRegistrationTests : IDisposable
    {
        const string TaskName = "ControlSpace Designer";
        readonly string home = LauncherProcess.NewHome();

        public void Dispose() => Directory.Delete(home, true);

        /// <summary>
        /// The registered task is stored as ~/.local/share/schtasks/&lt;task name&gt;.xml under the
        /// given HOME.
        /// </summary>
        static string RegisteredTaskFile(string home) => Path.Combine(home, ".local", "share", "schtasks", TaskName + ".xml");

        /// <summary>
        /// The task elements are in the Task Scheduler XML namespace, so XPath needs the "t" prefix
        /// bound to it; unprefixed names would match nothing. A task without a BootTrigger fails
        /// here, before the Exec action is returned.
        /// </summary>
        static XmlNode Exec(string taskFile)
        {
            var doc = new XmlDocument();
            doc.Load(taskFile);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("t", "http://schemas.microsoft.com/windows/2004/02/mit/task");
            Assert.NotNull(doc.SelectSingleNode("/t:Task/t:Triggers/t:BootTrigger", ns));
            return doc.SelectSingleNode("/t:Task/t:Actions/t:Exec", ns);
        }

        [Fact]
        public void Add_RegistersBootTaskStartingLauncherWithDebugFlag()
        {
            var (code, output) = LauncherProcess.Run("-add", home, stdin: "\n");

            Assert.Equal(0, code);
            Assert.Contains($"Task '{TaskName}' registered successfully", output);
            var exec = Exec(RegisteredTaskFile(home));
            // The command is the install folder joined with a backslash and quoted, in Windows
            // form.
            Assert.Equal($"\"{LauncherProcess.InstallDir}\\PSXServiceLauncher.exe\"", exec["Command"].InnerText);
            Assert.Equal("-d", exec["Arguments"].InnerText);
            Assert.Equal(LauncherProcess.InstallDir, exec["WorkingDirectory"].InnerText);
        }

        [Fact]
        public void Rel_RegistersBootTaskWithoutArguments()
        {
            var (code, output) = LauncherProcess.Run("-rel", home);

            Assert.Equal(0, code);
            Assert.Contains("successfully been created", output);
            var exec = Exec(RegisteredTaskFile(home));
            Assert.Equal("", exec["Arguments"].InnerText);
            Assert.DoesNotContain("{", File.ReadAllText(RegisteredTaskFile(home)));
        }

        [Fact]
        public void Del_DeletesRegisteredTask_AndReportsFailureWhenNoneIsLeft()
        {
            // The -rel run only prepares a task for the two -del runs; its own result is not
            // checked.
            LauncherProcess.Run("-rel", home);
            Assert.True(File.Exists(RegisteredTaskFile(home)));

            var (code, output) = LauncherProcess.Run("-del", home, stdin: "\n");
            Assert.Equal(0, code);
            Assert.Contains("delete task", output);
            Assert.False(File.Exists(RegisteredTaskFile(home)));

            (code, output) = LauncherProcess.Run("-del", home, stdin: "\n");
            // The second -del finds no task, and the failure shows up in the output; its exit code
            // is not checked.
            Assert.Contains("ERROR: failed with exit code 1", output);
        }
    }
}
