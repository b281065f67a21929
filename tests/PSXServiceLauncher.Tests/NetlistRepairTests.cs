/*
 * Tests the netlist repair rules at the string level. NetlistValidation.Validate collapses runs of
 * semicolons at line ends and drops malformed IP table lines.
 * NetlistDeserializer.DeserializeNetlists reads a file, splits it on the separator line, trims
 * each part, skips empty ones and repairs the rest. Expected strings are compared exactly, so
 * every "\r\n" matters.
 */
using System;
using System.IO;
using Xunit;

namespace PSXServiceLauncher.Tests
{
    /// <summary>
    /// The repair rules the boot run applies to each netlist of the autorun file.
    /// </summary>
    public class NetlistRepairTests
    {
        const string Separator = "### NETLIST SEPARATOR ###";

        [Fact]
        public void Validate_CollapsesDoubledSemicolonsAtLineEnds()
        {
            // "SELF_ID=1;;" and "PASSWORD=x;;;" end in runs that collapse to one semicolon; in
            // "A=1;;B=2;" the pair is mid-line, so the expected text keeps it.
            string netlist = "[MISC]\r\nSELF_ID=1;;\r\nPASSWORD=x;;;\r\nA=1;;B=2;\r\n[XML]\r\n";

            Assert.Equal("[MISC]\r\nSELF_ID=1;\r\nPASSWORD=x;\r\nA=1;;B=2;\r\n[XML]\r\n", NetlistValidation.Validate(netlist));
        }

        [Fact]
        public void Validate_DropsMalformedIpTableLines_AndKeepsWellFormedEntriesAndTheRest()
        {
            // In the table, "{2,127.0.0}" has three octets, "broken" is no entry and "{x,...}" has
            // a non-numeric id, so all three go; "{9,bad};" stays because it comes after [XML],
            // outside the table.
            string netlist = "[MISC]\r\nSELF_ID=1;\r\n[IP_ADDRESS_TABLE]\r\n{1,127.0.0.1};\r\n{2,127.0.0};\r\n{3,127.0.0.3,ME=5000};\r\nbroken\r\n{x,127.0.0.4};\r\n\r\n[XML]\r\n{9,bad};\r\n";

            Assert.Equal("[MISC]\r\nSELF_ID=1;\r\n[IP_ADDRESS_TABLE]\r\n{1,127.0.0.1};\r\n{3,127.0.0.3,ME=5000};\r\n\r\n[XML]\r\n{9,bad};\r\n",
                NetlistValidation.Validate(netlist));
            // A well-formed table is left as it is.
            string good = "[IP_ADDRESS_TABLE]\r\n{1,127.0.0.1};\r\n\r\n[XML]\r\n";
            Assert.Equal(good, NetlistValidation.Validate(good));
        }

        [Fact]
        public void Deserialize_SplitsOnSeparator_TrimsSkipsEmptyPartsAndRepairsEachNetlist()
        {
            string file = Path.GetTempFileName();
            // There is an empty part between the two separators, and the second netlist has
            // leading spaces and a two-part address. The expected array shows the trimmed ends,
            // the skipped empty part and the removed "{2,1.2};".
            File.WriteAllText(file,
                "CSPFILENAME=\"Boot.csp\"\r\n[MISC]\r\nSELF_ID=1;;\r\n[XML]\r\n\r\n" + Separator + "\r\n\r\n" + Separator + "\r\n" +
                "  [MISC]\r\nSELF_ID=2;\r\n[IP_ADDRESS_TABLE]\r\n{1,127.0.0.2};\r\n{2,1.2};\r\n\r\n[XML]\r\n");

            var netlists = NetlistDeserializer.DeserializeNetlists(file);
            File.Delete(file);

            Assert.Equal(new[]
            {
                "CSPFILENAME=\"Boot.csp\"\r\n[MISC]\r\nSELF_ID=1;\r\n[XML]",
                "[MISC]\r\nSELF_ID=2;\r\n[IP_ADDRESS_TABLE]\r\n{1,127.0.0.2};\r\n\r\n[XML]",
            }, netlists);
        }

        [Fact]
        public void Deserialize_MissingFileIsNotFound_AndFileWithoutNetlistsFails()
        {
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // A missing path raises FileNotFoundException rather than giving an empty result.
            Assert.Throws<FileNotFoundException>(() => NetlistDeserializer.DeserializeNetlists(missing));

            string file = Path.GetTempFileName();
            // Only the separator leaves no netlist once empty parts are skipped, which raises
            // ApplicationException.
            File.WriteAllText(file, Separator);
            Assert.Throws<ApplicationException>(() => NetlistDeserializer.DeserializeNetlists(file));
            File.Delete(file);
        }
    }
}
