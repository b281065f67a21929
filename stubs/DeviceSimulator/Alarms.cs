// Stands in for the alarm side of the amplifiers of a design, written from the designer's client
// code: the requests of Nodes/NetworkNode.LevelMonitorAndRequests.cs (SendClearAlarms, SendClearAlarmLog) and
// Nodes/NetworkNode.RepliesAndFirmware.cs (ReceiveAlarmLog), commands 0x1C 0x00, 0x02 and 0x03 of
// Net/NetworkUtility.cs (framed as "2800", "2802", "2803"), sent from the amplifier's context
// menu (Nodes/Gonzo.MenuAndOutputs.cs, Gonzo.AlarmsAndForms.cs: Clear Alarms, View Alarm Log) and its alarm log form
// (Nodes/Devices/Views/AlarmLogForm.cs: Refresh, Erase Log).
//
// The amplifier keeps its state in DIR/<ip>/: alarms.txt holds the alarms that are active (one
// "FAULT:..." text a line) and alarmlog.txt its alarm log, one entry a line in the form the
// designer reads ("HH:mm:ss,MM/dd/yyA:FAULT:text", Gonzo.AlarmsAndForms.cs).
// - "2800" clears the active alarms: each gets a "CLEAR:" entry in the log; no reply.
// - "2802" erases the log; no reply.
// - "2803" is answered with the log; a PowerShare-X amplifier is asked for a count ("0042") and
//   sends that many of the newest entries (0: all).
// The load test of an output, from the amplifier's load monitor (Nodes/Devices/Views/
// LoadMonitorForm.cs: Sweep) through Nodes/NetworkNode.RepliesAndFirmware.cs (SendStopGroupChanges,
// RequestLoadTest, RetrieveLoadTestData, CancelLoadTest, SendRestartGroupChanges), commands 0x20
// 0x01 to 0x09 ("3201" to "3209"): DIR/<ip>/loads.txt holds the load on each output (a line an
// output, from output 1), which the test measures.
// - "3201" and the output's index starts the test; the reply (LoadTestTriggerResp) "NORMAL" tells
//   that it is done, or "NG" for an output that the amplifier lacks.
// - "3203" and the index is answered with the load measured on that output.
// - "3205" and "3207" stop and restart the group changes around a test; no reply.
// - "3209" cancels a test: "NORMAL".
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DeviceSimulator
{
	partial class Device
	{
		string AlarmRequest(int request, string parameters)
		{
			string alarms = Path.Combine(StateDir, "alarms.txt");
			string log = Path.Combine(StateDir, "alarmlog.txt");
			string[] entries = File.Exists(log) ? File.ReadAllLines(log).Where(line => line.Length > 0).ToArray() : new string[0];
			switch (request)
			{
				case 2800:
					if (File.Exists(alarms))
					{
						string stamp = DateTime.Now.ToString("HH:mm:ss,MM/dd/yy", CultureInfo.InvariantCulture) + "A:";
						string[] cleared = File.ReadAllLines(alarms).Where(line => line.StartsWith("FAULT:", StringComparison.Ordinal)).ToArray();
						File.AppendAllText(log, string.Concat(cleared.Select(alarm => stamp + "CLEAR:" + alarm.Substring(6) + "\r\n")));
						WriteAtomically(alarms, new byte[0]);
					}
					return null;
				case 2802:
					WriteAtomically(log, new byte[0]);
					return null;
				case 3201:
				case 3203:
					string loads = Path.Combine(StateDir, "loads.txt");
					string[] outputs = File.Exists(loads) ? File.ReadAllLines(loads) : new string[0];
					int output;
					if (!int.TryParse(parameters, NumberStyles.None, CultureInfo.InvariantCulture, out output) || output >= outputs.Length)
					{
						return "NG";
					}
					return request == 3201 ? "NORMAL" : outputs[output];
				case 3205:
				case 3207:
					return null;
				case 3209:
					return "NORMAL";
				default:
					int count;
					if (int.TryParse(parameters, NumberStyles.None, CultureInfo.InvariantCulture, out count) && count > 0 && count < entries.Length)
					{
						entries = entries.Skip(entries.Length - count).ToArray();
					}
					return string.Concat(entries.Select(entry => entry + "\r\n"));
			}
		}
	}
}
