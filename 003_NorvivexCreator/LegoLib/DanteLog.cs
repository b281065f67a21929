using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Norvivex.LegoLib
{
    /// <summary>
    /// The log of the Dante network traffic, kept apart from the application log (Dante.log beside
    /// CSD.log). Null until Initialize runs.
    /// </summary>
    public static class DanteLog
    {
        public static Logger Log { get; private set; }

        /// <summary>
        /// Opens the log file; only events at loggingLevel or above reach it.
        /// </summary>
        public static void Initialize(string logPath, LogEventLevel loggingLevel)
        {
            Log = new LoggerConfiguration()
                .MinimumLevel.Is(loggingLevel)
                .WriteTo.Debug()
                .WriteTo.File(logPath,
                        rollOnFileSizeLimit: true, retainedFileCountLimit: 31,
                        fileSizeLimitBytes: 104857600L,
                        outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}")
                .CreateLogger();
        }
    }
}
