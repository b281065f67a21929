/*
 * Entry point that either manages a scheduled task or runs the launch sequence. With -add, -rel or
 * -del it registers or deletes the task through schtasks.exe and exits; -d turns on logging, and
 * any other argument is ignored. The launch sequence reads and validates netlists from the autorun
 * file, starts the service, then sends KILLALL and one LAUNCH command per netlist, each over its
 * own connection. A missing autorun file ends the run before the service starts, while an
 * unreadable one only leaves the netlist list empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Reflection;
using System.Collections.Generic;

namespace PSXServiceLauncher
{
    class Program
    {
        /// <summary>
        /// These are set at the start of Main; the directory is where the service executable and
        /// the task XML template are looked up.
        /// </summary>
        private static string EXE_PATH;
        private static string DIRECTORY_PATH;
        private static bool RunDebugCode = false;
        private static string TaskName = "ControlSpace Designer";
        static void Main(string[] args)
        {
            EXE_PATH = Assembly.GetExecutingAssembly().Location;
            DIRECTORY_PATH = Path.GetDirectoryName(EXE_PATH);

            if (args.Length > 0)
            {
                // HandleTaskFlag returns false after a task command or an exception, which ends
                // the run.
                if (!HandleTaskFlag(args[0]))
                {
                    return;
                }
            }

            // This call must come after flag handling, because -d is what sets RunDebugCode.
            LogWriter.EnableLogging(RunDebugCode);
            string netlistFilePath = Path.Combine(Global.PROGRAMDATA_PATH, Global.AUTORUN_FILENAME);

            LogWriter.Write($"Launch: {DateTime.Now}");

            if (!File.Exists(netlistFilePath))
            {
                LogWriter.Write("not exists autorun file");
                return;
            }

            // If deserialization throws, the assignment never happens and this empty list is used.
            List<string> netlists = new List<string>();
            try
            {
                netlists = NetlistDeserializer.DeserializeNetlists(netlistFilePath);
                for (int i = 0; i < netlists.Count; i++)
                {
                    LogWriter.Write($"Netlist {i+1}:");
                    LogWriter.Write(netlists[i]);
                    LogWriter.Write("-----------");
                }
            }
            catch (Exception e)
            {
                LogWriter.Write("ERROR: " + e.Message);
            }

            // The service is started even when no netlists were read, so KILLALL is still sent.
            Launcher launcher = new Launcher(DIRECTORY_PATH);
            launcher.LaunchPSXService();

            Connector connector = new Connector();

            // Main blocks until the async sequence ends; GetResult rethrows a failure such as
            // TcpTimeoutException without an AggregateException wrapper.
            Task.Run(async () =>
            {
                await SendCommandsAsync(connector, netlists);
            }).GetAwaiter().GetResult();
        }

        // killall and launch netlists
        static async Task SendCommandsAsync(Connector connector, List<string> netlists)
        {
            // KILLALL expects no reply, and a one-second pause follows before any LAUNCH command.
            await connector.ConnectPSXServiceAsync(Global.COMMAND_KILLALL + Global.COMMAND_DELIMITER);
            await Task.Delay(1000);

            foreach (string netlist in netlists)
            {
                // The message is LAUNCH, a space, the netlist text, then the NUL delimiter.
                StringBuilder message = new StringBuilder();
                message.Append(Global.COMMAND_LAUNCH + " ");
                message.Append(netlist);
                message.Append(Global.COMMAND_DELIMITER);

                // A timeout here throws out of the loop, so the remaining netlists are not sent.
                string response = await connector.ConnectPSXServiceAsync(message.ToString(), true);
                LogWriter.Write("Response for netlist launch: " + response);
            }

            // A final three-second wait runs before the process exits.
            await Task.Delay(3000);
        }

        // handle command-line flag
        static bool HandleTaskFlag(string flag)
        {
            // Only exact matches of the first argument are recognised; -d and unknown values
            // continue the launch, and each task command stops it.
            try
            {
                if (flag == "-add")
                {
                    RegisterTaskFromXmlWithSchtasks(Path.Combine(DIRECTORY_PATH, "PSXServiceLauncherTask.xml"), true);
                    return false;
                }
                else if (flag == "-del")
                {
                    RunSchtasks($"/Delete /TN \"{TaskName}\" /F", "delete task");
                    return false;
                }
                else if (flag == "-d")
                {
                    RunDebugCode = true;
                    return true;
                }
                else if (flag == "-rel")
                {
                    RegisterTaskFromXmlWithSchtasks(Path.Combine(DIRECTORY_PATH, "PSXServiceLauncherTask.xml"), false);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message);
            }
            return false;
        }
        static bool RunSchtasks(string arguments, string successMessage, bool useShellExecute = true)
        {
            // Runs schtasks.exe and waits for it, returning true only for exit code 0. The RunAs
            // verb takes effect only with shell execute. With shell execute on, the result is
            // printed and the console waits for Enter; with it off, nothing is printed.
            var psi = new ProcessStartInfo();
            psi.FileName = "schtasks.exe";
            psi.Arguments = arguments;
            psi.Verb = "RunAs";
            psi.CreateNoWindow = true;
            psi.UseShellExecute = useShellExecute;

            using (var process = Process.Start(psi))
            {
                process.WaitForExit();
                int code = process.ExitCode;

                if (code == 0)
                {
                    if (useShellExecute)
                    {
                        Console.WriteLine(successMessage);
                        Console.WriteLine("press Enter : finish task");
                        Console.ReadLine();
                    }
                    return true;
                }
                else
                {
                    if (useShellExecute)
                    {
                        Console.WriteLine($"ERROR: failed with exit code {code}");
                        Console.WriteLine("press Enter : finish task");
                        Console.ReadLine();
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Fills the XML template's {EXE_PATH} with this program's folder and {ARGUMENTS} with -d
        /// or nothing, writes the result to a temp file and registers it under TaskName, with /F
        /// replacing any existing task.
        /// </summary>
        static void RegisterTaskFromXmlWithSchtasks(string xmlFileName, bool isDebugMode = false)
        {
            string tempXmlPath = null;

            try
            {
                string xmlContent = File.ReadAllText(xmlFileName);
                xmlContent = xmlContent.Replace("{EXE_PATH}", Path.GetDirectoryName(EXE_PATH));
                xmlContent = isDebugMode ? xmlContent.Replace("{ARGUMENTS}", "-d") : xmlContent.Replace("{ARGUMENTS}", "");

                tempXmlPath = Path.GetTempFileName();
                File.WriteAllText(tempXmlPath, xmlContent);

                string schtasksArgs = $"/Create /F /TN \"{TaskName}\" /XML \"{tempXmlPath}\"";
                Console.WriteLine("Running command: schtasks.exe " + schtasksArgs);

                // isDebugMode also serves as useShellExecute, so -add runs with the RunAs verb and
                // an Enter prompt, while -rel runs without either.
                RunSchtasks(schtasksArgs, $"Task '{TaskName}' registered successfully using temporary XML.", isDebugMode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: Failed to register task using schtasks. " + ex.Message);
            }
            finally
            {
                // The temp file is removed whether or not registration succeeded.
                if (tempXmlPath != null && File.Exists(tempXmlPath))
                {
                    try
                    {
                        File.Delete(tempXmlPath);
                        Console.WriteLine($"Temporary XML file deleted.");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Warning: Could not delete temporary file {tempXmlPath}. {ex.Message}");
                    }
                }
            }
        }
    }
}
