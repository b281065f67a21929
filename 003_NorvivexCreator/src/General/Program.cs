using System;
using System.Runtime.InteropServices;

// AppMain.Start reads this GUID for its single-instance lock (mutex "Global\{guid}").
[assembly: Guid("6f3b2a8e-4c1d-4e7a-9b52-3d8e0f1a7c64")]

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Process entry: hands the command line to AppMain.Start.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            AppMain.Start(args);
        }
    }
}
