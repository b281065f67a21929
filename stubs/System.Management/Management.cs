// Stand-in for Windows Management Instrumentation (the System.Management assembly), which Mono only
// carries as members that throw NotImplementedException. It holds just the members that PSXService
// calls. Win32_Process instances come from this machine's process table (/proc); an event watcher
// polls that table and raises __InstanceDeletionEvent when a matching process has ended.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
	/// <summary>
	/// Answers WQL queries from /proc rather than from WMI. WqlQuery.Parse gives the class, the
	/// WITHIN seconds and the conditions. ProcessTable.Select keeps the processes whose equality
	/// conditions match, looking only at keys that start with its prefix: the searcher passes none,
	/// and the watcher passes "TargetInstance.". ManagementEventWatcher.Start takes a first
	/// snapshot, then a background thread compares each new snapshot with the last one, every
	/// WITHIN seconds or every second.
	/// </summary>
	public class ManagementBaseObject
	{
		readonly Dictionary<string, object> properties;

		internal ManagementBaseObject(Dictionary<string, object> properties)
		{
			this.properties = properties;
		}

		public object this[string propertyName]
		{
			get
			{
				// An unknown property throws ArgumentException in this stub, where
				// System.Management throws ManagementException; only four Win32_Process properties
				// exist here.
				if (!properties.TryGetValue(propertyName, out var value)) throw new ArgumentException("Not found", nameof(propertyName));
				return value;
			}
		}
	}

	public class ManagementObjectCollection
	{
		readonly List<ManagementBaseObject> items;

		internal ManagementObjectCollection(List<ManagementBaseObject> items)
		{
			this.items = items;
		}

		public ManagementObjectEnumerator GetEnumerator()
		{
			return new ManagementObjectEnumerator(items);
		}

		public class ManagementObjectEnumerator : IDisposable
		{
			readonly List<ManagementBaseObject> items;
			int index = -1;

			internal ManagementObjectEnumerator(List<ManagementBaseObject> items)
			{
				this.items = items;
			}

			public ManagementBaseObject Current => items[index];

			public bool MoveNext()
			{
				return ++index < items.Count;
			}

			public void Dispose() { }
		}
	}

	public class ManagementObjectSearcher : IDisposable
	{
		readonly WqlQuery query;

		/// <summary>
		/// The scope is ignored and this machine's /proc is always read, unlike System.Management,
		/// which queries the namespace and machine that the scope names.
		/// </summary>
		public ManagementObjectSearcher(string scope, string queryString)
		{
			query = WqlQuery.Parse(queryString);
		}

		public ManagementObjectCollection Get()
		{
			return new ManagementObjectCollection(ProcessTable.Select(query.ClassName, query, ""));
		}

		public void Dispose() { }
	}

	public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

	public class EventArrivedEventArgs : EventArgs
	{
		internal EventArrivedEventArgs(ManagementBaseObject newEvent)
		{
			NewEvent = newEvent;
		}

		public ManagementBaseObject NewEvent { get; }
	}

	public class ManagementEventWatcher : IDisposable
	{
		const string TargetPrefix = "TargetInstance.";
		readonly WqlQuery query;
		volatile bool running;

		public event EventArrivedEventHandler EventArrived;

		public ManagementEventWatcher(string scope, string query)
		{
			this.query = WqlQuery.Parse(query);
			// System.Management watches any event query; this stub throws NotSupportedException
			// for classes other than __InstanceDeletionEvent.
			if (!this.query.ClassName.Equals("__InstanceDeletionEvent", StringComparison.OrdinalIgnoreCase))
				throw new NotSupportedException("Only __InstanceDeletionEvent is watched: " + this.query.ClassName);
		}

		public void Start()
		{
			running = true;
			var seen = ProcessTable.Select(query.IsaClass, query, TargetPrefix);
			var interval = TimeSpan.FromSeconds(query.Within > 0 ? query.Within : 1);
			new Thread(() =>
			{
				while (running)
				{
					Thread.Sleep(interval);
					var now = ProcessTable.Select(query.IsaClass, query, TargetPrefix);
					var alive = new HashSet<uint>(now.Select(p => (uint)p["ProcessId"]));
					foreach (var ended in seen.Where(p => !alive.Contains((uint)p["ProcessId"])))
					{
						if (!running) break;
						var deletion = new Dictionary<string, object> { { "TargetInstance", ended } };
						EventArrived?.Invoke(this, new EventArrivedEventArgs(new ManagementBaseObject(deletion)));
					}
					seen = now;
				}
			}) { IsBackground = true, Name = "ManagementEventWatcher" }.Start();
		}

		public void Stop()
		{
			running = false;
		}

		// Leaves a started watch running: the service disposes its watcher right after Start and
		// still waits for the events that follow.
		public void Dispose() { }
	}

	// The parts of a WQL query that the service writes: SELECT ... FROM class [WITHIN seconds]
	// [WHERE a = 'x' AND TargetInstance ISA 'class' AND ...].
	class WqlQuery
	{
		static readonly Regex Pattern = new Regex(@"^\s*SELECT\s+.+?\s+FROM\s+(\w+)(?:\s+WITHIN\s+([\d.]+))?(?:\s+WHERE\s+(.+?))?\s*$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);
		static readonly Regex Condition = new Regex(@"^\s*([\w.]+)\s+(ISA)\s+'([^']*)'\s*$|^\s*([\w.]+)\s*=\s*(?:'([^']*)'|(\S+))\s*$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);

		public string ClassName;
		public string IsaClass;
		public double Within;
		public List<KeyValuePair<string, string>> Equalities = new List<KeyValuePair<string, string>>();

		public static WqlQuery Parse(string text)
		{
			var m = Pattern.Match(text);
			if (!m.Success) throw new ArgumentException("Unsupported query: " + text);
			var query = new WqlQuery { ClassName = m.Groups[1].Value };
			if (m.Groups[2].Success) query.Within = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
			if (!m.Groups[3].Success) return query;
			foreach (var part in Regex.Split(m.Groups[3].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
			{
				var c = Condition.Match(part);
				if (!c.Success) throw new ArgumentException("Unsupported condition: " + part);
				if (c.Groups[2].Success) query.IsaClass = c.Groups[3].Value;
				else query.Equalities.Add(new KeyValuePair<string, string>(c.Groups[4].Value, c.Groups[5].Success ? c.Groups[5].Value : c.Groups[6].Value));
			}
			return query;
		}
	}

	// Win32_Process read from /proc: ProcessId, ParentProcessId, Name and ExecutablePath.
	static class ProcessTable
	{
		[DllImport("libc", SetLastError = true)]
		static extern IntPtr readlink(string path, byte[] buf, IntPtr bufsiz);

		public static List<ManagementBaseObject> Select(string className, WqlQuery query, string prefix)
		{
			if (!"Win32_Process".Equals(className, StringComparison.OrdinalIgnoreCase))
				throw new NotSupportedException("Only Win32_Process is answered: " + className);
			var result = new List<ManagementBaseObject>();
			foreach (var dir in Directory.GetDirectories("/proc"))
			{
				if (!uint.TryParse(Path.GetFileName(dir), out var pid)) continue;
				var process = Read(pid);
				if (process == null) continue;
				var matches = query.Equalities.All(e => !e.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
					|| (process.TryGetValue(e.Key.Substring(prefix.Length), out var value)
						&& string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture), e.Value, StringComparison.OrdinalIgnoreCase)));
				if (matches) result.Add(new ManagementBaseObject(process));
			}
			return result;
		}

		static Dictionary<string, object> Read(uint pid)
		{
			string stat;
			try { stat = File.ReadAllText("/proc/" + pid + "/stat"); }
			catch (Exception) { return null; }
			// "pid (comm) state ppid ...": comm may itself hold spaces and parentheses.
			int open = stat.IndexOf('('), close = stat.LastIndexOf(')');
			if (open < 0 || close < open) return null;
			var comm = stat.Substring(open + 1, close - open - 1);
			var fields = stat.Substring(close + 1).Trim().Split(' ');
			if (fields.Length < 2 || !uint.TryParse(fields[1], out var ppid)) return null;
			var path = ExecutablePath(pid);
			return new Dictionary<string, object>
			{
				{ "ProcessId", pid },
				{ "ParentProcessId", ppid },
				{ "Name", path != null ? Path.GetFileName(path) : comm },
				{ "ExecutablePath", path },
			};
		}

		static string ExecutablePath(uint pid)
		{
			var exe = ReadLink("/proc/" + pid + "/exe");
			if (exe == null || !Path.GetFileName(exe).StartsWith("mono", StringComparison.Ordinal)) return exe;
			// A program that Mono runs is the assembly named on Mono's command line.
			string[] args;
			try { args = File.ReadAllText("/proc/" + pid + "/cmdline").Split('\0'); }
			catch (Exception) { return exe; }
			var assembly = args.Skip(1).FirstOrDefault(a => a.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
			if (assembly == null) return exe;
			return Path.Combine(ReadLink("/proc/" + pid + "/cwd") ?? "/", assembly);
		}

		static string ReadLink(string path)
		{
			var buf = new byte[4096];
			var n = (long)readlink(path, buf, (IntPtr)buf.Length);
			return n < 0 ? null : Encoding.UTF8.GetString(buf, 0, (int)n);
		}
	}
}
