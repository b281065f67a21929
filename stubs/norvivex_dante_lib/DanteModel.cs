// Stands in for norvivex_dante_lib.exe, the Dante IPC helper process; written from the designer's
// client code (Net/Dante/DanteListenerThread.cs: the DANTE_* and DDM_* request functions, the
// listener's Process* methods that build their arguments, and DanteNetworkController, which reads
// the texts). The function numbers are the ones those request functions send.
// This machine has no Dante network and no Dante domain manager. The Dante devices that discovery
// finds are the ones listed in the files *.txt of the folder norvivex_dante_lib in the temporary
// folder, read anew at each discovery: one device a line, "name=...,product=...,ip=...,mac=..."
// (optionally model=..., version=...; the product is the tag the device reports, e.g. MXA310).
// Asked for a listed device's interface or manufacturer information, the stand-in reports them
// (GetConMonInfo hands the reports over once); requests that only a device on the network can
// answer otherwise fail, and a domain manager login (a user and password checked by a server that
// does not run here) fails. What the
// designer sets for a device name (channel names and labels, subscriptions, transmit flows,
// latency, clock, interface, metering, switch and GPIO settings) is kept, so a later query for
// that name reflects it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorvivexDanteLib
{
	class DanteModel
	{
		const char RS = '\u001E';   // separates list entries and records
		const char US = '\u001F';   // separates the fields of a record
		const int Ok = 0;
		const int Failed = -1;
		// The ad-hoc (unmanaged) domain, sent without its curly brackets.
		const string UnmanagedUuid = "00000000-0000-0000-0000-000000000000";

		// Devices found on the network in the ad-hoc domain (from the device lists), their fields by
		// name, and the ConMon reports not yet handed over, by client (each designer gets the reports
		// it asked for), with the client of the request being answered.
		readonly List<string> discovered = new List<string>();
		readonly Dictionary<string, Dictionary<string, string>> listed = new Dictionary<string, Dictionary<string, string>>();
		readonly Dictionary<string, StringBuilder> conMon = new Dictionary<string, StringBuilder>();
		string client = "";
		// Domain manager servers found ("name<US>ip<US>port") and the domains of the logged-in user
		// ("uuid<RS>name"): none, since no domain manager runs here.
		readonly List<string> ddmServers = new List<string>();
		readonly List<string> domains = new List<string>();
		bool loggedIn;
		string currentDomain = UnmanagedUuid;
		bool globalStatus;
		readonly Dictionary<string, Device> devices = new Dictionary<string, Device>();

		class BadRequest : Exception
		{
		}

		class Subscription
		{
			public string TxDevice;
			public int TxChannel;     // from 1
		}

		class Flow
		{
			public string Name;
			public int[] Slots;       // transmit channel per slot, 0 = empty
		}

		class Device
		{
			public readonly SortedDictionary<int, string> RxNames = new SortedDictionary<int, string>();               // index from 0
			public readonly SortedDictionary<int, Subscription> Subscriptions = new SortedDictionary<int, Subscription>(); // receive channel from 1
			public readonly SortedDictionary<int, string> TxLabels = new SortedDictionary<int, string>();              // index from 0
			public readonly SortedDictionary<int, Flow> Flows = new SortedDictionary<int, Flow>();                     // by flow id
			public readonly HashSet<int> StaleComponents = new HashSet<int>();
			public readonly Dictionary<int, string> Interfaces = new Dictionary<int, string>();
			public int Latency = -1;
			public int MeteringRate;
			public bool Metering;
			public bool StatusSubscribed;
			public int PreferredMaster;
			public int SwitchConfig;
			public int SwitchRedundant;
			public int Gpio;
			public DateTime LastKeepAlive;

			public int RxCount
			{
				get
				{
					int names = RxNames.Count == 0 ? 0 : RxNames.Keys.Max() + 1;
					int subs = Subscriptions.Count == 0 ? 0 : Subscriptions.Keys.Max();
					return Math.Max(names, subs);
				}
			}

			public int TxCount
			{
				get
				{
					int labels = TxLabels.Count == 0 ? 0 : TxLabels.Keys.Max() + 1;
					int inFlows = Flows.Values.SelectMany(f => f.Slots).DefaultIfEmpty(0).Max();
					return Math.Max(labels, inFlows);
				}
			}

			// A transmit channel is known by its label, else by its number.
			public string TxName(int index)
			{
				return TxLabels.TryGetValue(index, out var label) ? label : (index + 1).ToString();
			}
		}

		public int Handle(int number, string[] a, StringBuilder text, string from)
		{
			client = from;
			if (!conMon.ContainsKey(client)) conMon[client] = new StringBuilder();
			try
			{
				return Dispatch(number, a, text);
			}
			catch (BadRequest)
			{
				text.Clear();
				return Failed;
			}
		}

		int Dispatch(int number, string[] a, StringBuilder text)
		{
			Device d;
			switch (number)
			{
				case 1:     // GetDeviceName: index, domain uuid
					{
						var list = DevicesIn(Arg(a, 1));
						int index = Int(a, 0);
						if (index < 0 || index >= list.Count) return Failed;
						text.Append(list[index]);
						return Ok;
					}
				case 15:    // GetNumDevices: [domain uuid]
					ReadDeviceLists();
					return DevicesIn(a.Length > 0 ? a[0] : UnmanagedUuid).Count;

				case 2:     // GetConMonInfo: buffer size; the pending reports, each starting with GS
					if (Int(a, 0) <= 0) return Failed;
					text.Append(conMon[client]);
					conMon[client].Clear();
					return Ok;
				case 4:     // GetMonitorInfo: buffer size
					// Monitor events come from devices on the network; there are none, so nothing is
					// pending.
					if (Int(a, 0) <= 0) return Failed;
					return Ok;
				case 3:     // SubscribeToGlobalStatus
					globalStatus = true;
					return Ok;
				case 23:    // ProcessData: one processing pass over the (empty) network
				case 34:    // ResetMonitorInfo
					return Ok;
				case 25:    // ReconfirmDevices: every discovered device (none)
					return Ok;

				case 9:     // GetChannelSampleRate: device, index
				case 13:    // GetMaxFlows: device
				case 14:    // GetMaxSlots: device
				case 24:    // ReconfirmDevice: device
				case 30:    // RequestClockInfo: device
				case 31:    // RequestConfigInfo: device
				case 63:    // GetDeviceLatencyMin: device
				case 71:    // RequestVersionInfo: device
					// Only the device itself can tell these, and it is not on the network.
					return discovered.Contains(Arg(a, 0)) ? Ok : Failed;
				case 32:    // RequestInterfaceInfo: device; reported as "type=if"
					{
						if (!listed.TryGetValue(Arg(a, 0), out var f)) return Failed;
						Report("if", a[0], "mac=" + Field(f, "mac"), "ip=" + Field(f, "ip"), "netmask=255.255.255.0", "gateway=0.0.0.0", "dhcp=0");
						return Ok;
					}
				case 33:    // RequestManfInfo: device; reported as "type=if_aux"
					{
						if (!listed.TryGetValue(Arg(a, 0), out var f)) return Failed;
						Report("if_aux", a[0], "product=" + Field(f, "product"), "product_version=" + Field(f, "version"), "model=" + Field(f, "model"));
						return Ok;
					}

				case 10:    // GetDeviceChannelNum: device
					return devices.TryGetValue(Arg(a, 0), out d) ? Math.Max(d.RxCount, d.TxCount) : 0;
				case 11:    // GetDeviceNumTxChannels: device
					return devices.TryGetValue(Arg(a, 0), out d) ? d.TxCount : 0;
				case 12:    // GetDeviceNumRxChannels: device
					return devices.TryGetValue(Arg(a, 0), out d) ? d.RxCount : 0;

				case 16:    // GetRxChannelNames: device
					if (!devices.TryGetValue(Arg(a, 0), out d)) return Failed;
					AppendList(text, d.RxCount, i => d.RxNames.TryGetValue(i, out var name) ? name : "");
					return Ok;
				case 17:    // GetRxChannelStatuses: device
					if (!devices.TryGetValue(Arg(a, 0), out d)) return Failed;
					// A subscription stays unresolved while its transmitter is not on the network.
					AppendList(text, d.RxCount, i => d.Subscriptions.ContainsKey(i + 1) ? "unresolved" : "none");
					return Ok;
				case 18:    // GetRxChannelSubscriptions: device
					if (!devices.TryGetValue(Arg(a, 0), out d)) return Failed;
					AppendList(text, d.RxCount, i => d.Subscriptions.TryGetValue(i + 1, out var s) ? SubscriptionText(s) : "");
					return Ok;
				case 19:    // GetTxChannelName: device (the channel names, by number)
					if (!devices.TryGetValue(Arg(a, 0), out d)) return Failed;
					AppendList(text, d.TxCount, i => (i + 1).ToString());
					return Ok;
				case 20:    // GetTxChannelNames: device (the names in use: label, else number)
					if (!devices.TryGetValue(Arg(a, 0), out d)) return Failed;
					AppendList(text, d.TxCount, d.TxName);
					return Ok;
				case 21:    // N_GetRxFlowInfo: device, first channel index
					{
						if (!devices.TryGetValue(Arg(a, 0), out d)) return Failed;
						int first = Int(a, 1);
						if (first < 0) return Failed;
						var rx = d;
						AppendList(text, Math.Max(0, rx.RxCount - first), i => RxFlow(rx, first + i + 1));
						return Ok;
					}
				case 22:    // N_GetTxFlowInfo: device, first flow index; "id<US>name<US>slots<US>ch,ch,..." per flow
					{
						if (!devices.TryGetValue(Arg(a, 0), out d)) return Failed;
						int first = Int(a, 1);
						if (first < 0) return Failed;
						var flows = d.Flows.Skip(first).ToList();
						AppendList(text, flows.Count, i => flows[i].Key.ToString() + US + flows[i].Value.Name + US
							+ flows[i].Value.Slots.Length + US + string.Join(",", flows[i].Value.Slots));
						return Ok;
					}
				case 62:    // GetDeviceLatency: device
					return devices.TryGetValue(Arg(a, 0), out d) && d.Latency > 0 ? d.Latency : Failed;

				case 5:     // AddChannelToTxFlow: device, flow id, channel, slot
					{
						d = Dev(a);
						int channel = Int(a, 2), slot = Int(a, 3);
						if (!d.Flows.TryGetValue(Int(a, 1), out var flow) || channel <= 0 || slot < 0 || slot >= flow.Slots.Length) return Failed;
						flow.Slots[slot] = channel;
						return Ok;
					}
				case 6:     // AddTxFlow: device, flow name, flow id, number of slots
					{
						d = Dev(a);
						int id = Int(a, 2), slots = Int(a, 3);
						if (d.Flows.ContainsKey(id) || slots <= 0) return Failed;
						d.Flows[id] = new Flow { Name = Arg(a, 1), Slots = new int[slots] };
						return Ok;
					}
				case 7:     // DeleteTxChannelLabel: device, index, label
					{
						d = Dev(a);
						int index = Int(a, 1);
						string label = Arg(a, 2);
						if (d.TxLabels.TryGetValue(index, out var current))
						{
							if (current != label) return Failed;
							d.TxLabels.Remove(index);
							return Ok;
						}
						// A channel without a label is known by its number; nothing to delete.
						return label == "" || label == (index + 1).ToString() ? Ok : Failed;
					}
				case 8:     // DeleteTxFlow: device, flow id
					return Dev(a).Flows.Remove(Int(a, 1)) ? Ok : Failed;
				case 26:    // RemoveChannelFromTxFlow: device, flow id, channel
					{
						d = Dev(a);
						int channel = Int(a, 2);
						if (!d.Flows.TryGetValue(Int(a, 1), out var flow)) return Failed;
						int slot = Array.IndexOf(flow.Slots, channel);
						if (channel <= 0 || slot < 0) return Failed;
						flow.Slots[slot] = 0;
						return Ok;
					}
				case 48:    // SetTxFlowName: device, flow id, name
					{
						if (!Dev(a).Flows.TryGetValue(Int(a, 1), out var flow)) return Failed;
						flow.Name = Arg(a, 2);
						return Ok;
					}
				case 43:    // SetRxChannelName: device, index, name
					{
						d = Dev(a);
						int index = Int(a, 1);
						if (index < 0) return Failed;
						d.RxNames[index] = Arg(a, 2);
						return Ok;
					}
				case 47:    // SetTxChannelLabel: device, index, label
					{
						d = Dev(a);
						int index = Int(a, 1);
						string label = Arg(a, 2);
						if (index < 0 || label.Length == 0) return Failed;
						d.TxLabels[index] = label;
						return Ok;
					}
				case 29:    // RenameDevice: device, new name (letters, digits and '-')
					{
						string oldName = Arg(a, 0), newName = Arg(a, 1);
						if (newName.Length == 0 || newName.Any(c => !(char.IsLetterOrDigit(c) && c < 128) && c != '-')) return Failed;
						if (newName == oldName) return Ok;
						if (devices.ContainsKey(newName) || discovered.Contains(newName)) return Failed;
						d = Dev(a);
						devices.Remove(oldName);
						devices[newName] = d;
						return Ok;
					}

				case 51:    // SubscribeChannel: rx device, tx device, rx channel, tx channel (from 1)
					{
						d = Dev(a);
						string tx = Arg(a, 1);
						int rxCh = Int(a, 2), txCh = Int(a, 3);
						if (tx.Length == 0 || rxCh < 1 || txCh < 1) return Failed;
						d.Subscriptions[rxCh] = new Subscription { TxDevice = tx, TxChannel = txCh };
						return Ok;
					}
				case 50:    // SubscribeBulk: rx device, tx device, "rx,tx;rx,tx;..."
					{
						d = Dev(a);
						string tx = Arg(a, 1);
						var pairs = new List<int[]>();
						foreach (var entry in Arg(a, 2).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
						{
							var p = entry.Split(',');
							if (p.Length != 2 || !int.TryParse(p[0], out var rxCh) || !int.TryParse(p[1], out var txCh) || rxCh < 1 || txCh < 1) return Failed;
							pairs.Add(new[] { rxCh, txCh });
						}
						if (tx.Length == 0 || pairs.Count == 0) return Failed;
						foreach (var p in pairs)
						{
							d.Subscriptions[p[0]] = new Subscription { TxDevice = tx, TxChannel = p[1] };
						}
						return Ok;
					}
				case 52:    // SubscribeOneToOne: rx device, tx device (rx channel n takes tx channel n)
					{
						d = Dev(a);
						string tx = Arg(a, 1);
						if (tx.Length == 0) return Failed;
						for (int ch = 1, n = d.RxCount; ch <= n; ch++)
						{
							d.Subscriptions[ch] = new Subscription { TxDevice = tx, TxChannel = ch };
						}
						return Ok;
					}
				case 49:    // SubscribeAllToOne: rx device, tx device, tx channel index (from 0)
					{
						d = Dev(a);
						string tx = Arg(a, 1);
						int txIndex = Int(a, 2);
						if (tx.Length == 0 || txIndex < 0) return Failed;
						for (int ch = 1, n = d.RxCount; ch <= n; ch++)
						{
							d.Subscriptions[ch] = new Subscription { TxDevice = tx, TxChannel = txIndex + 1 };
						}
						return Ok;
					}
				case 27:    // RemoveSubscription: rx device, rx channel (from 1)
					{
						d = Dev(a);
						int rxCh = Int(a, 1);
						if (rxCh < 1) return Failed;
						d.Subscriptions.Remove(rxCh);
						return Ok;
					}
				case 28:    // RemoveSubscriptions: rx device
					Dev(a).Subscriptions.Clear();
					return Ok;
				case 55:    // UnsubscribeBulk: rx device, "rx;rx;..."
					{
						d = Dev(a);
						var channels = new List<int>();
						foreach (var entry in Arg(a, 1).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
						{
							if (!int.TryParse(entry, out var rxCh) || rxCh < 1) return Failed;
							channels.Add(rxCh);
						}
						if (channels.Count == 0) return Failed;
						foreach (var rxCh in channels) d.Subscriptions.Remove(rxCh);
						return Ok;
					}

				case 35:    // UpdateStale: device
					Dev(a).StaleComponents.Clear();
					return Ok;
				case 36:    // MarkStale: device, component id
					Dev(a).StaleComponents.Add(Int(a, 1));
					return Ok;
				case 37:    // SetDeviceLatency: device, latency
					{
						d = Dev(a);
						int latency = Int(a, 1);
						if (latency <= 0) return Failed;
						d.Latency = latency;
						return Ok;
					}
				case 38:    // SetInterfaceDynamic: device, interface index
					{
						d = Dev(a);
						int index = Int(a, 1);
						if (index < 0) return Failed;
						d.Interfaces[index] = "dhcp";
						return Ok;
					}
				case 39:    // SetInterfaceStatic: device, interface index, ip, netmask, dns, gateway (numbers)
					{
						d = Dev(a);
						int index = Int(a, 1);
						var addresses = new[] { UInt(a, 2), UInt(a, 3), UInt(a, 4), UInt(a, 5) };
						if (index < 0 || addresses[0] == 0 || addresses[1] == 0) return Failed;
						d.Interfaces[index] = string.Join(",", addresses);
						return Ok;
					}
				case 40:    // SetKeepAlive: device
					Dev(a).LastKeepAlive = DateTime.UtcNow;
					return Ok;
				case 41:    // SetMeteringRate: device, rate
					{
						d = Dev(a);
						int rate = Int(a, 1);
						if (rate <= 0) return Failed;
						d.MeteringRate = rate;
						return Ok;
					}
				case 53:    // SubscribeToMetering: device
					Dev(a).Metering = true;
					return Ok;
				case 56:    // UnsubscribeFromMetering: device
					Dev(a).Metering = false;
					return Ok;
				case 54:    // SubscribeToStatus: device
					Dev(a).StatusSubscribed = true;
					return Ok;
				case 42:    // SetPreferredMaster: device, preferred
					Dev(a).PreferredMaster = Int(a, 1);
					return Ok;
				case 44:    // SetSwitchConfig: device, configuration
					Dev(a).SwitchConfig = Int(a, 1);
					return Ok;
				case 45:    // SetSwitchRedundant: device, redundant
					Dev(a).SwitchRedundant = Int(a, 1);
					return Ok;
				case 46:    // SetGpioValue: device, mask, value
					{
						d = Dev(a);
						int mask = Int(a, 1), value = Int(a, 2);
						d.Gpio = (d.Gpio & ~mask) | (value & mask);
						return Ok;
					}

				case 78:    // DDM_GetDDMList: the servers found, RS-separated
					text.Append(string.Join(RS.ToString(), ddmServers));
					return Ok;
				case 79:    // DDM_DDMLogin: server address, port, user, password
					{
						string server = Arg(a, 0), port = Arg(a, 1);
						Arg(a, 3);
						bool known = ddmServers.Select(s => s.Split(US)).Any(f => (f[0] == server || f[1] == server) && f[2] == port);
						// No domain manager runs here, so the list is empty and every login fails.
						loggedIn = known;
						return known ? Ok : Failed;
					}
				case 80:    // DDM_DDMLogout
					loggedIn = false;
					domains.Clear();
					currentDomain = UnmanagedUuid;
					return Ok;
				case 81:    // DDM_GetState: 1 while logged in to a running domain manager
					return loggedIn ? 1 : 0;
				case 82:    // DDM_GetDDMNumDomains
					return loggedIn ? domains.Count : 0;
				case 83:    // DDM_GetDDMDomainName: index; "uuid<RS>name"
					{
						int index = Int(a, 0);
						if (!loggedIn || index < 0 || index >= domains.Count) return Failed;
						text.Append(domains[index]);
						return Ok;
					}
				case 84:    // DDM_SetCurrentDomain: domain uuid or name
					{
						string wanted = Arg(a, 0).Trim('{', '}');
						if (wanted == UnmanagedUuid)
						{
							currentDomain = UnmanagedUuid;
							return Ok;
						}
						var match = domains.Select(x => x.Split(RS)).FirstOrDefault(f => f[0] == wanted || f[1] == wanted);
						if (match == null) return Failed;
						currentDomain = match[0];
						return Ok;
					}

				default:
					return Failed;
			}
		}

		// Reads the device lists: the names found, in order, and each device's fields.
		void ReadDeviceLists()
		{
			discovered.Clear();
			listed.Clear();
			var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "norvivex_dante_lib");
			if (!System.IO.Directory.Exists(folder)) return;
			foreach (var file in System.IO.Directory.GetFiles(folder, "*.txt").OrderBy(x => x))
			{
				string[] lines;
				try
				{
					lines = System.IO.File.ReadAllLines(file);
				}
				catch (System.IO.IOException)
				{
					continue;
				}
				foreach (var line in lines)
				{
					var fields = line.Split(',').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2)
						.ToDictionary(x => x[0].Trim(), x => x[1].Trim());
					if (!fields.TryGetValue("name", out var name) || name.Length == 0 || listed.ContainsKey(name)) continue;
					listed[name] = fields;
					discovered.Add(name);
				}
			}
		}

		static string Field(Dictionary<string, string> fields, string key)
		{
			return fields.TryGetValue(key, out var value) ? value : "";
		}

		// One ConMon report: GS, "type=...", then "name=..." and the fields, each after RS.
		void Report(string type, string name, params string[] fields)
		{
			conMon[client].Append('\u001D').Append("type=").Append(type).Append(RS).Append("name=").Append(name);
			foreach (var field in fields) conMon[client].Append(RS).Append(field);
		}

		// The devices of one domain: the discovered ones in the ad-hoc domain (current or named),
		// none in a managed domain nobody is logged in to.
		List<string> DevicesIn(string uuid)
		{
			uuid = uuid.Trim('{', '}');
			if (uuid.Length == 0) uuid = currentDomain;
			return uuid == UnmanagedUuid ? discovered : new List<string>();
		}

		string SubscriptionText(Subscription s)
		{
			string channel = devices.TryGetValue(s.TxDevice, out var tx) ? tx.TxName(s.TxChannel - 1) : s.TxChannel.ToString();
			return channel + "@" + s.TxDevice;
		}

		// "multicast" when the transmitter's channel sits in one of its transmit flows, else "none".
		string RxFlow(Device rx, int rxChannel)
		{
			if (!rx.Subscriptions.TryGetValue(rxChannel, out var s)) return "none";
			if (devices.TryGetValue(s.TxDevice, out var tx) && tx.Flows.Values.Any(f => f.Slots.Contains(s.TxChannel))) return "multicast";
			return "none";
		}

		static void AppendList(StringBuilder text, int count, Func<int, string> entry)
		{
			for (int i = 0; i < count; i++)
			{
				if (i > 0) text.Append(RS);
				text.Append(entry(i));
			}
		}

		Device Dev(string[] a)
		{
			string name = Arg(a, 0);
			if (name.Length == 0) throw new BadRequest();
			if (!devices.TryGetValue(name, out var d))
			{
				d = new Device();
				devices[name] = d;
			}
			return d;
		}

		static string Arg(string[] a, int i)
		{
			if (i >= a.Length) throw new BadRequest();
			return a[i];
		}

		static int Int(string[] a, int i)
		{
			if (!int.TryParse(Arg(a, i), out var v)) throw new BadRequest();
			return v;
		}

		static uint UInt(string[] a, int i)
		{
			if (!uint.TryParse(Arg(a, i), out var v)) throw new BadRequest();
			return v;
		}
	}
}
