/*
 * Pins down the text helpers that configuration reading, netlist writing and the serial forms use,
 * with exact outputs for edge cases such as null, empty, cut-off and unclosed input.
 */
using System.Drawing;
using Norvivex.Creator.General;
using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;
using Xunit;

namespace LegoLib.Tests
{
    // The configuration readers, the netlist writers and the serial forms rest on these.
    public class StringHelperTests
    {
        [Fact]
        public void NamesCompareWithoutCaseAndNullsAreSafe()
        {
            Assert.True("className".EqualsIgnoreCase("CLASSNAME"));
            // Two nulls count as equal, and a null against a name gives false rather than an
            // exception.
            Assert.True(StringUtil.EqualsIgnoreCase(null, null));
            Assert.False(StringUtil.EqualsIgnoreCase(null, "name"));
        }

        [Theory]
        [InlineData("192.168.0.1", true)]
        [InlineData("0.0.0.0", true)]
        [InlineData("10.1", false)]
        [InlineData("256.1.1.1", false)]
        [InlineData(" 10.0.0.1", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void OnlyDottedQuadsAreAddresses(string text, bool valid)
        {
            // The extension and Utility forms must agree; an octet above 255, a missing octet, a
            // leading space, empty text and null are all refused.
            Assert.Equal(valid, text.IsValidIpAddressFormat());
            Assert.Equal(valid, Utility.IsValidIpAddressFormat(text));
        }

        [Fact]
        public void SerialTextIsCutToTheHexAndAsciiLimits()
        {
            // The serial forms turn typed text into hex and back; the hex limit cuts whole bytes.
            string hex = StringUtil.AsciiToHex("ABCD", 5);
            // ABCD would be 41424344; a limit of 5 hex digits keeps only two whole bytes, 4142,
            // and drops the half byte.
            Assert.Equal("4142", hex);
            Assert.Equal("AB", StringUtil.HexToAscii(hex, 10));
            // A CR typed in hex is kept as an escape, which the netlist writes as \x0D.
            string ascii = StringUtil.HexToAscii("410D", 10);
            Assert.Equal("A\\x0D", StringUtil.AsciiToNetlist(ascii));
        }

        [Fact]
        public void QuotesAreEscapedAndSemicolonsOnlyWhenAsked()
        {
            Assert.Equal("say \\\"hi\\\";", StringUtil.EscapeDoubleQuote("say \"hi\";"));
            // With the flag set, a semicolon becomes the escape \x3B.
            Assert.Equal("a\\x3Bb", StringUtil.EscapeDoubleQuote("a;b", true));
            // Quotes that AsciiToNetlist escaped are escaped once more.
            Assert.Equal("\\\\\"", StringUtil.EscapeDoubleQuote(StringUtil.AsciiToNetlist("\""), true));
        }

        [Fact]
        public void ColoursAndSizesReadFromConfigurationText()
        {
            Assert.Equal(Color.Red.ToArgb(), "Red".ToColor().ToArgb());
            Assert.Equal(Color.FromArgb(255, 16, 32, 48), "#102030".ToColor());
            Assert.Equal(Color.FromArgb(10, 20, 30), "10, 20, 30".ToColor());
            // Text that is no colour name, hex form or number list gives Color.Empty.
            Assert.Equal(Color.Empty, StringUtil.ToColor("no colour"));

            Assert.Equal(new SizeF(64, 32.5f), "64,32.5".ToSizeF(new SizeF(48, 48)));
            // A single number is not a width,height pair, so the given default comes back.
            Assert.Equal(new SizeF(48, 48), "64".ToSizeF(new SizeF(48, 48)));
        }

        [Theory]
        [InlineData("v1.119", 1.119)]
        [InlineData("v1.119.2.7", 1.119)]
        [InlineData("4.51", 4.51)]
        [InlineData("Unknown", 0.0)]
        [InlineData(null, 0.0)]
        public void FirmwareVersionIsMajorDotMinor(string text, double version)
        {
            Assert.Equal(version, Utility.GetFwVersionFromString(text));
        }

        [Fact]
        public void MeterBytesAreSignedLevels()
        {
            // The byte is read as signed: 0xB0 is 176, and 176 - 256 = -80, while 0x0C stays 12.
            Assert.Equal(-80, Utility.ByteToInt(0xB0));
            Assert.Equal(12, Utility.ByteToInt(0x0C));
        }

        [Fact]
        public void NodeIdsKeepTheirWidth()
        {
            // 010002 plus 5 is 010007, with the leading zero kept so the id stays six digits;
            // decrementing undoes it.
            Assert.Equal("010007", Utility.IncrementNodeID("010002", 5));
            Assert.Equal("010002", Utility.DecrementNodeID("010007", 5));
        }

        [Fact]
        public void BracketContentsAreTopLevelAndClosed()
        {
            Assert.Equal(new[] { "1+2", "2|3" }, "[1+2][2|3]".GetStringEnclosedInBrackets("[", "]"));
            // Only top-level pairs count: the inner {2} stays in the first item, the x between
            // pairs is skipped, and the unclosed {4 gives nothing.
            Assert.Equal(new[] { "1,{2}", "3" }, Utility.GetStringEnclosedInBrackets("{1,{2}}x{3}{4", "{", "}"));
            // A netlist section: an empty list in braces is one empty field.
            Assert.Equal(new[] { "2", "", "S,M", "[1+2][3|4]", "N" }, Utility.SplitWithBrackets("2,{},{S,M},{[1+2][3|4]},N"));
        }

        [Fact]
        public void ProjectFileTextLosesCharactersXmlCannotHold()
        {
            // Control characters below 0x20 are removed, but the tab is kept.
            Assert.Equal("AB\tC", Utility.SanitizeOutputString("A\u0001B\tC\u001F"));
        }
    }
}
