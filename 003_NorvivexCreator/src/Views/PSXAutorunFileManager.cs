using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The autorun file from which the PSX service launcher starts the PSX proxies of this PC at
	/// startup: a CSPFILENAME="name" line naming the project file, then the netlists of the
	/// project's PowerShareX devices that run on this PC, one after the other, each after a
	/// separator line.
	/// </summary>
	public static class PSXAutorunFileManager
	{
		private const string CspFileNameKey = "CSPFILENAME=";
		private const string Separator = "### NETLIST SEPARATOR ###";

		/// <summary>The project file that the autorun file was written from, or null when there is none.</summary>
		public static string GetCspFileName()
		{
			if (!File.Exists(PSXAutorunManager.AUTORUN_PATH))
				return null;
			foreach (string line in File.ReadAllLines(PSXAutorunManager.AUTORUN_PATH))
			{
				string trimmed = line.Trim();
				if (trimmed.StartsWith(CspFileNameKey, StringComparison.OrdinalIgnoreCase))
					return trimmed.Substring(CspFileNameKey.Length).Trim('"');
			}
			return null;
		}

		public static void DeleteAutorunFile()
		{
			if (File.Exists(PSXAutorunManager.AUTORUN_PATH))
				File.Delete(PSXAutorunManager.AUTORUN_PATH);
		}

		/// <summary>Writes the netlists of the open project's local PowerShareX devices to the autorun file.</summary>
		public static void SaveNetlists()
		{
			List<string> netlists = IDEForm.Instance.GetAbstractNodes<Gonzo>(-1)
				.Where(g => g.IsPowerShareX && "localhost".Equals(g.ProxyHost))
				.Select(g => g.SerializeNetList(g.Properties))
				.Where(n => !string.IsNullOrEmpty(n))
				.ToList();

			StringBuilder content = new StringBuilder();
			content.Append(CspFileNameKey).Append('"').Append(Path.GetFileName(IDEForm.Instance.ProjectFileFullName)).Append('"').Append("\r\n");
			for (int i = 0; i < netlists.Count; i++)
			{
				if (i > 0)
					content.Append("\r\n").Append(Separator).Append("\r\n");
				content.Append(netlists[i]);
			}

			Directory.CreateDirectory(PSXAutorunManager.AUTORUN_FOLDER_PATH);
			File.WriteAllText(PSXAutorunManager.AUTORUN_PATH, content.ToString());
		}
	}
}
