// Stands in for the auto volume calibration of a processor, written from the designer's client
// code: Nodes/AutoVolume.cs (its calibration dialog Forms/Calibration.cs: Play/Analyze,
// Proofreading, Cancel) through Net/CreatorTcpClient.cs (Send, Send with a progress handler),
// commands 0x39 0x00 to 0x06 of Net/NetworkUtility.cs (framed as "5700" to "5706"). Each request
// names its block by "MODULE=<label>;". The processor has no room and no microphone here: a step
// measures nothing, it runs a tenth of its TIME (given in seconds; step 2, which gives none: a
// tenth of a second), reporting its progress as busy replies, and what it keeps of a step is the
// settings that it ran with.
// - "5702" runs a calibration step ("STEP=1;TIME=10;" plays and analyses, "STEP=2;MAX=..;MIN=..;"
//   proofreads within the limits): busy replies "ERROR=WORKING%nn" while it runs, then "NORMAL".
//   When it ends, DIR/<ip>/autovolume.txt holds a line "<module>|STEP=n;<settings>" for it.
// - "5704" and "STEP=n;" is answered with the settings that step n of the module last ran with
//   ("" before it ran).
// - "5700" is answered with the steps that the module has run ("STEP=1;...STEP=2;...").
// - "5706" stops a running step of the module (it reports nothing more): "NORMAL".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace DeviceSimulator
{
	partial class Device
	{
		readonly HashSet<string> runningSteps = new HashSet<string>();

		static string Field(string parameters, string key)
		{
			foreach (string token in parameters.Split(';'))
			{
				if (token.StartsWith(key + "=", StringComparison.Ordinal))
				{
					return token.Substring(key.Length + 1);
				}
			}
			return "";
		}

		string AutoVolumeFile => Path.Combine(StateDir, "autovolume.txt");

		/// <summary>The module's steps that have run, "module|STEP=n;settings" lines.</summary>
		IEnumerable<string> AutoVolumeSteps(string module)
		{
			return File.Exists(AutoVolumeFile) ? File.ReadAllLines(AutoVolumeFile).Where(line => line.StartsWith(module + "|", StringComparison.Ordinal)) : new string[0];
		}

		/// <summary>Runs a calibration step beside the link; reply sends each of its replies.</summary>
		void RunAutoVolumeStep(string parameters, Action<string> reply)
		{
			string module = Field(parameters, "MODULE");
			string step = Field(parameters, "STEP");
			int seconds;
			if (!int.TryParse(Field(parameters, "TIME"), out seconds) || seconds < 1)
			{
				seconds = 1;
			}
			lock (sync)
			{
				runningSteps.Add(module);
			}
			new Thread(() =>
			{
				try
				{
					for (int percent = 10; percent < 100; percent += 10)
					{
						Thread.Sleep(seconds * 10);
						lock (sync)
						{
							if (!runningSteps.Contains(module))
							{
								Log("auto volume " + module + " step " + step + " stopped at " + percent + "%");
								return;
							}
						}
						reply("ERROR=WORKING%" + percent);
					}
					lock (sync)
					{
						if (!runningSteps.Remove(module))
						{
							return;
						}
						string settings = "STEP=" + step + ";" + string.Concat(parameters.Split(';').Where(token => token.Length > 0 && !token.StartsWith("MODULE=", StringComparison.Ordinal) && !token.StartsWith("STEP=", StringComparison.Ordinal)).Select(token => token + ";"));
						var lines = File.Exists(AutoVolumeFile) ? File.ReadAllLines(AutoVolumeFile).Where(line => !line.StartsWith(module + "|STEP=" + step + ";", StringComparison.Ordinal)).ToList() : new List<string>();
						lines.Add(module + "|" + settings);
						File.WriteAllLines(AutoVolumeFile, lines);
						Log("auto volume " + module + " " + settings);
					}
					reply("NORMAL");
				}
				catch (IOException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}) { IsBackground = true }.Start();
		}

		string AutoVolumeRequest(int request, string parameters)
		{
			string module = Field(parameters, "MODULE");
			switch (request)
			{
				case 5700:
					return string.Concat(AutoVolumeSteps(module).Select(line => line.Substring(module.Length + 1)));
				case 5704:
					string step = AutoVolumeSteps(module).FirstOrDefault(line => line.StartsWith(module + "|STEP=" + Field(parameters, "STEP") + ";", StringComparison.Ordinal));
					return step != null ? step.Substring(step.IndexOf(';') + 1) : "";
				default:
					runningSteps.Remove(module);
					return "NORMAL";
			}
		}
	}
}
