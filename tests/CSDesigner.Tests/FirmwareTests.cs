using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The firmware jobs of the main window, run in the designer's process (see Designer.Run):
    /// System > Update Firmware starting the external update tool (stubs/CSupdate), and the device
    /// updates that the designer sends over TFTP to the device stand-in (stubs/DeviceSimulator) on
    /// loopback addresses 127.0.9.x to 127.0.12.x.
    /// </summary>
    public class FirmwareTests
    {
        [Fact]
        public void UpdateFirmwareRunsTheUpdateToolAndWaitsForIt()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
var started = DateTime.Now;
form.OnSystemUpdateFirmware(null, EventArgs.Empty);
string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ""CSupdate"", ""CSupdate.log"");
Console.WriteLine(""tool log after return: "" + (File.Exists(log) ? File.ReadAllText(log).Trim() : ""none""));
", home);

            // The tool ran from the designer's folder, with no arguments, before the command returned.
            Assert.Contains("tool log after return: ", output);
            Assert.Contains(" run in " + Designer.Here.TrimEnd('/') + " with 0 argument(s)", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
