/*
 * Holds the shared settings: the program-data folder for the autorun and log files, the local
 * service host, port and connect timeout in milliseconds, the service executable name, and the
 * command words that callers end with the NUL delimiter.
 */
using System;
using System.IO;

namespace PSXServiceLauncher
{
    internal static class Global
    {
        public static string PROGRAMDATA_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Norvivex Professional", "ControlSpace");
        public static string AUTORUN_FILENAME = "autorun";
        public static string LOG_FILENAME = "log";
        public static string SERVER_NAME = "localhost";
        public static int PORT_NUMBER = 10004;
        public static int TCP_TIMEOUT = 5000;
        public static string PSXSERVICE_EXE = "PSXService.exe";
        public static string COMMAND_KILLALL = "KILLALL";
        public static string COMMAND_LAUNCH = "LAUNCH";
        public static string COMMAND_EXIT = "EXIT";
        public static string COMMAND_DELIMITER = "\0";
    }
}
