/*
 * Builds one shared Serilog logger that sends every event to the debug output and, through a
 * sub-logger gated by a level switch, to a file that rolls by size. The static helpers then log
 * through it, so Initialize must run before any of them.
 */
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;

namespace DalneDex.Logging
{
    public static class ApplicationLog
    {
        public static Serilog.Core.Logger Log { get; private set; }
        private static Serilog.Core.LoggingLevelSwitch loggingLevelSwitch = new LoggingLevelSwitch(Serilog.Events.LogEventLevel.Information);

        /// <summary>
        ///  Must be called first.
        /// </summary>
        public static void Initialize(string logPath, LogEventLevel loggingLevel)
        {
            loggingLevelSwitch.MinimumLevel = loggingLevel;

            // The root level is Verbose so the debug sink gets everything. Only the file branch
            // follows the switch, with files rolling at 104857600 bytes (100 MiB) and 31 kept.
            Log = new LoggerConfiguration()
                .MinimumLevel.Verbose()
                .WriteTo.Debug()
                .WriteTo.Logger(n => n.MinimumLevel.ControlledBy(loggingLevelSwitch).WriteTo.File(logPath,
                        rollingInterval: RollingInterval.Infinite,
                        rollOnFileSizeLimit: true, shared: false, retainedFileCountLimit: 31,
                        fileSizeLimitBytes: (104857600L),
                        outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}"))
                .CreateLogger();
        }

        [STAThread]
        public static void Debug(string component, string message)
        {
            Log.Debug("({0}) {1}", component, message);
        }

        public static void Debug(string message)
        {
            // Passes the component "General", so the file shows "(General) text".
            Debug("General", message);
        }

        public static void Error(Exception ex)
        {
            Log.Error(ex, "An exception occurred");
        }
    }
}
