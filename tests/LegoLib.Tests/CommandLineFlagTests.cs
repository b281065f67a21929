using Norvivex.Creator.General;
using Xunit;

namespace LegoLib.Tests
{
    // The designer's start (AppMain.Start/Run) reads its flags with these two rules.
    public class CommandLineFlagTests
    {
        [Theory]
        [InlineData("-v", true)]
        [InlineData("/v", true)]
        [InlineData("--v", true)]
        [InlineData("-V", false)]
        [InlineData("-vd", false)]
        [InlineData(@"C:\projects\v.csd", false)]
        public void VerboseIsFoundByItsLettersAlone(string arg, bool verbose)
        {
            Assert.Equal(verbose, Utility.AlphabetCharsMatch(arg, "v"));
        }

        [Fact]
        public void FlagsLoseTheirDashesAndTheRestIsTheProjectFile()
        {
            string argument;
            Assert.True(Utility.StartWithFlag("-use-psxemu", out argument));
            Assert.Equal("use-psxemu", argument);
            Assert.True(Utility.StartWithFlag("--logging", out argument));
            Assert.Equal("logging", argument);

            Assert.False(Utility.StartWithFlag("MyProject.csd", out argument));
            Assert.Null(argument);
            // Absolute paths on Mono start with '/', and must still open as the project file.
            Assert.False(Utility.StartWithFlag("/home/user/MyProject.csd", out argument));
        }
    }
}
