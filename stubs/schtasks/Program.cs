// Stands in for schtasks.exe, the Windows task scheduler command line, which these machines lack.
// It handles the two calls PSXServiceLauncher makes:
//   schtasks /Create /F /TN <name> /XML <file>   registers (or with /F replaces) a task from its XML
//   schtasks /Delete /TN <name> /F               removes a registered task
// Each registered task is kept as <name>.xml in the "schtasks" folder under the user's local
// application data folder (Mono: $XDG_DATA_HOME or $HOME/.local/share). Exit code 0 on success,
// 1 on failure, as schtasks does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SchtasksStandIn
{
    class Program
    {
        static int Main(string[] args)
        {
            try
            {
                var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < args.Length; i++)
                {
                    string key = args[i];
                    if (!key.StartsWith("/"))
                        return Fail($"Invalid argument/option - '{key}'.");
                    // /TN and /XML take the next argument as their value (a path may start with "/").
                    bool hasValue = (key.Equals("/TN", StringComparison.OrdinalIgnoreCase) || key.Equals("/XML", StringComparison.OrdinalIgnoreCase)) && i + 1 < args.Length;
                    options[key] = hasValue ? args[++i] : null;
                }

                string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "schtasks");
                if (!options.TryGetValue("/TN", out string name) || string.IsNullOrEmpty(name))
                    return Fail("Missing /TN task name.");
                string taskFile = Path.Combine(store, name + ".xml");

                if (options.ContainsKey("/Create"))
                {
                    if (!options.TryGetValue("/XML", out string xmlFile) || string.IsNullOrEmpty(xmlFile))
                        return Fail("This stand-in creates tasks only from /XML <file>.");
                    if (File.Exists(taskFile) && !options.ContainsKey("/F"))
                        return Fail($"The task \"{name}\" already exists; use /F to replace it.");
                    var doc = new XmlDocument();
                    doc.Load(xmlFile);
                    if (doc.DocumentElement.LocalName != "Task" || doc.DocumentElement["Actions"] == null)
                        return Fail("The task XML has no <Task> root with <Actions>.");
                    Directory.CreateDirectory(store);
                    File.Copy(xmlFile, taskFile, true);
                    Console.WriteLine($"SUCCESS: The scheduled task \"{name}\" has successfully been created.");
                    return 0;
                }
                if (options.ContainsKey("/Delete"))
                {
                    if (!File.Exists(taskFile))
                        return Fail("The system cannot find the file specified.");
                    File.Delete(taskFile);
                    Console.WriteLine($"SUCCESS: The scheduled task \"{name}\" was successfully deleted.");
                    return 0;
                }
                return Fail("This stand-in handles only /Create and /Delete.");
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        static int Fail(string message)
        {
            Console.Error.WriteLine("ERROR: " + message);
            return 1;
        }
    }
}
