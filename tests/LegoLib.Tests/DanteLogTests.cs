/*
 * Checks that DanteLog.Initialize sets up a file log that keeps events from the chosen level up:
 * at Information, Debug is dropped and Error is written tagged [ERR].
 */
using System.IO;
using Norvivex.LegoLib;
using Serilog.Events;
using Xunit;

namespace LegoLib.Tests
{
    public class DanteLogTests
    {
        [Fact]
        public void FileGetsEventsFromTheChosenLevelUp()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Dante.log");
            DanteLog.Initialize(path, LogEventLevel.Information);
            DanteLog.Log.Debug("not written");
            DanteLog.Log.Error("An error occurred when attempting to communicate with the Dante Network.");
            // Disposing first flushes the log and frees the file for reading.
            DanteLog.Log.Dispose();

            string text = File.ReadAllText(path);
            Assert.Contains("[ERR] An error occurred", text);
            Assert.DoesNotContain("not written", text);
        }
    }
}
