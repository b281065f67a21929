// Stands in for the speaker EQ preset side of the devices of Program.cs, written from the designer's
// EQ update code: Forms/EQUpdateForm.cs and General/IDEForm.DeviceMessages.cs (UploadEQPresetFile), which send
// the Speakers element of the designer's Speakers.xml with SendEQPresetFileReq of
// Nodes/NetworkNode.LevelMonitorAndRequests.cs (command 0x17 0x00, framed as "2300", the file's length as parameters and
// the file's bytes after the request), and the EQ_PRESET_VERSION field of the compatibility reply
// that Net/ESPCompatibilityInfo.cs reads back when the form scans.
// - The received file is kept as DIR/<ip>/speakers.xml; its root's version attribute is the version
//   the device reports (none while it holds no file, which the designer reads as 0).
using System.Globalization;
using System.IO;
using System.Xml;

namespace DeviceSimulator
{
	partial class Device
	{
		string SpeakersFile
		{
			get { return Path.Combine(StateDir, "speakers.xml"); }
		}

		/// <summary>SendEQPresetFileReq: keeps the file when it is a Speakers file.</summary>
		string ReceiveEQFile(byte[] file)
		{
			string version = SpeakersVersion(file);
			if (version == null)
			{
				Log("EQ file refused");
				return "ERROR";
			}
			WriteAtomically(SpeakersFile, file);
			Log("EQ file received: version " + version + ", " + file.Length + " bytes");
			return "NORMAL";
		}

		/// <summary>The compatibility reply's field for the EQ file held, or nothing.</summary>
		string EQPresetVersionField()
		{
			string version = File.Exists(SpeakersFile) ? SpeakersVersion(File.ReadAllBytes(SpeakersFile)) : null;
			return version == null ? "" : "EQ_PRESET_VERSION=" + version + ";";
		}

		/// <summary>The version attribute of a Speakers root element, or null.</summary>
		static string SpeakersVersion(byte[] file)
		{
			if (file == null || file.Length == 0)
			{
				return null;
			}
			var document = new XmlDocument { XmlResolver = null };
			try
			{
				using (var stream = new MemoryStream(file))
				{
					document.Load(stream);
				}
			}
			catch (XmlException)
			{
				return null;
			}
			XmlElement root = document.DocumentElement;
			if (root == null || root.Name != "Speakers")
			{
				return null;
			}
			double version;
			string text = root.GetAttribute("version");
			return double.TryParse(text.Replace("v", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out version)
				? version.ToString("0.000", CultureInfo.InvariantCulture) : null;
		}
	}
}
