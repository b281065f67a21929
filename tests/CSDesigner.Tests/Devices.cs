/*
 * Starts DeviceSimulator.exe under mono with a state folder, an optional scan address and one
 * device per spec, and blocks until it prints "ready". The helpers then read and write per-device
 * files under state/<ip>/, and Dispose ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The device stand-in (stubs/DeviceSimulator) with the given devices, its state in
    /// home/devices/IP/; without a scan address the devices answer no broadcast scan.
    /// </summary>
    sealed class Devices : IDisposable
    {
        readonly Process process;
        readonly string state;

        public Devices(string home, string scanAddress, params string[] specs)
        {
            state = Path.Combine(home, "devices");
            // For specs "a" and "b" with no scan address the arguments end in " --device a
            // --device b"; a null scanAddress drops the --scan option.
            string args = "\"" + Path.Combine(Designer.Here, "DeviceSimulator.exe") + "\" --state \"" + state + "\"" +
                (scanAddress != null ? " --scan " + scanAddress : "") + string.Concat(specs.Select(spec => " --device " + spec));
            process = Process.Start(new ProcessStartInfo("mono", args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            });
            // Blocks until the first output line arrives; any other line fails the test and adds
            // the error output.
            string line = process.StandardOutput.ReadLine();
            if (line != "ready")
            {
                Assert.Fail("the device stand-in did not start: " + line + process.StandardError.ReadToEnd());
            }
        }

        public string StateFile(string ip) => Path.Combine(state, ip, "state.txt");

        public string Text(string ip, string file)
        {
            string path = Path.Combine(state, ip, file);
            // A file not yet written reads as empty, so tests can assert on it without catching
            // exceptions.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public byte[] Bytes(string ip, string file)
        {
            string path = Path.Combine(state, ip, file);
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        public string Log(string ip) => Text(ip, "log.txt");

        public void Write(string ip, string file, string text)
        {
            // Makes the device folder so input files can be written before the process creates it.
            Directory.CreateDirectory(Path.Combine(state, ip));
            File.WriteAllText(Path.Combine(state, ip, file), text);
        }

        public void Dispose()
        {
            // Standard input is closed first; the process is killed only if it is still running
            // after 5000 ms.
            process.StandardInput.Close();
            if (!process.WaitForExit(5000))
            {
                process.Kill();
            }
        }
    }
}
