// Stands in for CalcEspResources.exe and, copied under those names after the build,
// CalcEspfResources.exe and CalcEspiResources.exe: the maker's DSP resource calculators that the
// designer runs on a processor's netlist (Nodes/ESP.cs ExcecuteCalcEspResources for Tools > DSP
// Resources and the CPU resources dialog, ExecCalcEspResources for a netlist's preprocessed info).
// The real tools and their per-module cost tables are not to be had: the numbers this program
// reports are a plain stand-in's, not the real tool's.
//
// Arguments: netlist result trace addressIndex (the designer's order).
// Rule: DSP use = the module lines of the netlist's [MODULE] section against a fixed capacity of
// 32 modules (128 when the netlist has a line DSP=4), in percent. Delay use = the whole numbers in
// the braces of the DELAY module lines, taken as sample counts, against 1,440,000 samples (ten
// delays of 3 s at 48 kHz; four times that with DSP=4), in percent.
// Result file: two lines "DSP=<percent>" and "Delay=<percent>", exit code 0 (the designer joins
// the lines with ';' and DSPPowerInfo.Deserialize reads them).
// A netlist that cannot be read or has no [MODULE] section: the reason goes to the trace file,
// exit code 1 (the designer then shows the trace).
// The dependency map (dep-map.txt) that the designer also looks for beside the result is not
// written: its content is the real tool's own, so netlists get no preprocessed info block.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalcEspResources
{
	static class Program
	{
		const int ModuleCapacity = 32;
		const int DelayCapacity = 1440000;

		static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: CalcEspResources netlist result trace [addressIndex]");
				return 1;
			}
			string[] lines;
			try
			{
				lines = File.ReadAllLines(args[0]);
			}
			catch (Exception ex)
			{
				return Trace(args[2], "The netlist " + args[0] + " cannot be read: " + ex.Message);
			}

			string section = null;
			bool hasModules = false;
			int modules = 0, factor = 1;
			long delaySamples = 0;
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					section = line.Substring(1, line.Length - 2);
					hasModules |= section == "MODULE";
					continue;
				}
				if (line == "DSP=4" || line == "DSP=4;")
					factor = 4;
				if (section != "MODULE" || line.IndexOf('=') < 0)
					continue;
				modules++;
				Match delay = Regex.Match(line, @"^\w+=DELAY\b[^:]*:(.*)$");
				if (delay.Success)
					delaySamples += Regex.Matches(delay.Groups[1].Value, @"(?<![\d.])\d+(?![\d.])").Cast<Match>().Sum(m => long.Parse(m.Value, CultureInfo.InvariantCulture));
			}
			if (!hasModules)
				return Trace(args[2], "The netlist " + args[0] + " has no [MODULE] section.");

			double dsp = 100.0 * modules / (ModuleCapacity * factor);
			double delayUse = 100.0 * delaySamples / ((double)DelayCapacity * factor);
			File.WriteAllLines(args[1], new[]
			{
				"DSP=" + dsp.ToString("0.0##", CultureInfo.InvariantCulture),
				"Delay=" + delayUse.ToString("0.0##", CultureInfo.InvariantCulture),
			});
			return 0;
		}

		static int Trace(string trace, string text)
		{
			Console.Error.WriteLine(text);
			try
			{
				File.WriteAllText(trace, text + Environment.NewLine);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);
			}
			return 1;
		}
	}
}
