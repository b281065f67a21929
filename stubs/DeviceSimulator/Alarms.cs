// Stands in for the alarm side of the amplifiers of a design, written from the designer's client
// code: the requests of Nodes/NetworkNode.2.cs (SendClearAlarms, SendClearAlarmLog) and
// Nodes/NetworkNode.3.cs (ReceiveAlarmLog), commands 0x1C 0x00, 0x02 and 0x03 of
// Net/NetworkUtility.cs (framed as "2800", "2802", "2803"), sent from the amplifier's context
// menu (Nodes/Gonzo.6.cs, Gonzo.10.cs: Clear Alarms, View Alarm Log) and its alarm log form
// (Nodes/Devices/Views/AlarmLogForm.cs: Refresh, Erase Log).
//
// The amplifier keeps its state in DIR/<ip>/: alarms.txt holds the alarms that are active (one
// "FAULT:..." text a line) and alarmlog.txt its alarm log, one entry a line in the form the
// designer reads ("HH:mm:ss,MM/dd/yyA:FAULT:text", Gonzo.10.cs).
// - "2800" clears the active alarms: each gets a "CLEAR:" entry in the log; no reply.
// - "2802" erases the log; no reply.
// - "2803" is answered with the log; a PowerShare-X amplifier is asked for a count ("0042") and
//   sends that many of the newest entries (0: all).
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
