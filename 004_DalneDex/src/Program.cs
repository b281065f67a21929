using DalneDex.Logging;
using Serilog.Events;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace DalneDex
{
    class Program
    {
		const string csdName = "CSDesigner";
		const int pollingTime = 1; // in seconds
		static Mutex mutex;
		static string mutexName = @"Global\DalneDex{61799698-5657-48c5-ADCC-0142A18586A8}";
		static uint parentProcessId;
		static void Main(string[] args)
		{
			var verbosity = LogEventLevel.Information;
#if DEBUG
			verbosity = LogEventLevel.Debug;
#endif
			var logFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Norvivex Professional\\ControlSpace\\Logs\\PSXService.log");
			ApplicationLog.Initialize(logFilename, verbosity);

			string verboseOption;
			if ( args.Length > 0) verboseOption = args[0].Equals("-v") ? args[0] : "-n";
			else verboseOption = "-n";

			ApplicationLog.Log.Information("Starting PSXService");
			ApplicationLog.Log.Information("Verbosity is \""+verboseOption+"\"");

			if ( !IsFirstInstance() ) {
				ApplicationLog.Log.Information("[SVC] Another instance of DalneDex is already running");
				Console.WriteLine("[SVC] Another instance of DalneDex is already running");
				return;
			}

			if (IsBootFromCSD())
			{
				// CSD.exe から起動された場合は CSD 終了を監視し、CSD が終了していれば、
				// service を終了する。
				MonitorCSDTermination();
			}

			var svc = new Service(GetBinDirectory(), GetIto4MachinesDirectory(), verboseOption);
			svc.Start();
		}

		private static string GetBinDirectory()
		{
			return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
		}
		private static string GetIto4MachinesDirectory()
		{
			var bindir = GetBinDirectory();
			var dirname = "";
			for (/**/; bindir != null; bindir = Path.GetDirectoryName(bindir))
			{
				dirname = Path.GetFileName(bindir);
				if (dirname.Contains("Program Files")) break;
			}

			var path = "";
			if (dirname.Equals(""))
			{
				// Program Files 以下にインストールされていない場合は開発環境に展開されているものとして、
				// netlist.bin ファイルを store する場所として。ビルドディレクトリを仮の値として使用する。
				bindir = GetBinDirectory();
				if (Path.GetFileName(bindir).Equals("Debug"))
				{
					bindir = Path.GetDirectoryName(bindir);
					bindir = Path.GetDirectoryName(bindir);
					bindir = Path.GetDirectoryName(bindir);
				}
				path = bindir;
			}
			else
			{
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Norvivex Professional");
				path = Path.Combine(path, "ControlSpace");
			}
			path = Path.Combine(path, "PSXMachines");
			Console.WriteLine("[SVC] PSXMachines directory is @" + path);
			ApplicationLog.Debug("[SVC] PSXMachines directory is @" + path);
			Directory.CreateDirectory(path);
			return path;
		}

		static bool IsFirstInstance()
		{
			try
			{
				var mSec = new MutexSecurity();
				mSec.AddAccessRule(new MutexAccessRule(
					new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow));
				bool doesNotExist;
				mutex = new System.Threading.Mutex(false, mutexName, out doesNotExist, mSec);
				return mutex.WaitOne(0, false);
			}
			catch ( Exception ex )
			{
				ApplicationLog.Error(ex);
				return false;
			}
		}

		static bool IsBootFromCSD()
		{
			parentProcessId = GetParentProcessId();
			if ( GetParentModuleName() == csdName ) return true;
			return false;
		}
		static void MonitorCSDTermination()
		{
			const string wmiNamespace = @"root\CIMV2";
			const string processClassName = "Win32_Process";

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("SELECT")
				.AppendLine("*")
				.AppendLine("FROM")
				.AppendLine("__InstanceDeletionEvent")
				.AppendFormat("WITHIN {0}", pollingTime)
				.AppendLine()
				.AppendLine("WHERE")
				.AppendLine($"TargetInstance ISA '{processClassName}'")
				.AppendFormat("AND TargetInstance.Name = '{0}'", csdName + ".exe");

			using ( var watcher = new ManagementEventWatcher(wmiNamespace, sb.ToString()) )
			{
				watcher.EventArrived += ( (sender, e) => {
					var targetInstance = (ManagementBaseObject)e.NewEvent["TargetInstance"];
					var pid = (uint)targetInstance["ProcessId"];
					if ( pid == parentProcessId )
					{
						watcher.Stop();
						Environment.Exit(0);
					}
					return;
				} );
				watcher.Start();
			}
		}

		static string GetParentModuleName()
		{
			return Path.GetFileNameWithoutExtension((string)Search(GetParentProcessId(), "ExecutablePath"));
		}
		static uint GetParentProcessId()
		{
			return (uint)Search(Process.GetCurrentProcess().Id, "ParentProcessId");
		}

		static object Search(int PID, string property)
		{
			const string wmiNamespace = @"root\CIMV2";
			var query = string.Format($"SELECT {property} FROM Win32_Process WHERE ProcessId = {PID}");
			using ( var processSearcher = new ManagementObjectSearcher(wmiNamespace, query) )
			{
				using ( var result = processSearcher.Get().GetEnumerator() )
				{
					if ( result.MoveNext() == false )
						throw new ApplicationException(string.Format($"Couldn't Get {property}."));
					return result.Current[property];
				}
			}
		}

		static object Search(uint PID, string property)
		{
			return Search((int)PID, property);
		}
	}
}
