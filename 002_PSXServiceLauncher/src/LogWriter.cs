/*
 * Appends UTF-8 lines to a log file in the program-data folder, but Write does nothing until
 * EnableLogging(true) has been called.
 */
using System;
using System.IO;
using System.Text;

namespace PSXServiceLauncher
{
    public static class LogWriter
    {
        private static readonly string LogFilePath;
        private static bool IsEnabled = false;

        static LogWriter()
        {
            LogFilePath = Path.Combine(Global.PROGRAMDATA_PATH, Global.LOG_FILENAME);
        }

        public static void EnableLogging(bool enabled)
        {
            IsEnabled = enabled;
        }

        public static void Write(string text)
        {
            if (!IsEnabled) return;

            try
            {
                // The folder is created on first write when it is missing; any exception from the
                // folder or file calls is swallowed, so Write never throws to its caller.
                if (!Directory.Exists(Global.PROGRAMDATA_PATH))
                {
                    Directory.CreateDirectory(Global.PROGRAMDATA_PATH);
                }

                File.AppendAllText(LogFilePath, text + Environment.NewLine, Encoding.UTF8);
            }
            catch
            {
                // ignore
            }
        }
    }
}
