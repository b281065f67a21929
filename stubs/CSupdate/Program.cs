// Stands in for CSupdate.exe, the external firmware update tool that the designer starts from
// System > Update Firmware (General/IDEForm.DanteWindowAndHelpCommands.cs ExecuteFirmUpdater, also
// the digital card setup button of Views/GonzoPropertyDialog.cs). The designer starts it by its bare
// name from its working directory, with no arguments, and blocks until it exits; it reads nothing
// back. This stand-in notes each run (time, working directory, arguments) as one line in
// <LocalApplicationData>/CSupdate/CSupdate.log and exits with 0.
using System;
using System.IO;

namespace CSupdate
{
	static class Program
	{
		static int Main(string[] args)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CSupdate");
			Directory.CreateDirectory(folder);
			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} run in {1} with {2} argument(s){3}",
				DateTime.Now, Directory.GetCurrentDirectory(), args.Length, args.Length > 0 ? ": " + string.Join(" ", args) : "");
			File.AppendAllText(Path.Combine(folder, "CSupdate.log"), line + Environment.NewLine);
			Console.WriteLine(line);
			return 0;
		}
	}
}
