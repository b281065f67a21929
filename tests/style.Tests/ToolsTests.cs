/*
 * Checks the colour helpers and the Limit overloads against fixed inputs with exact expected
 * results.
 */
using System.Drawing;
using style.net.lib;
using Xunit;

namespace style.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void ColourHelpersScaleAverageAndClamp()
        {
            // brighter channels stop at 255 and the result is opaque
            Assert.Equal(Color.FromArgb(255, 150, 255, 30), Tools.ChangeBright(Color.FromArgb(128, 100, 200, 20), 1.5f));
            // Three-argument FromArgb is opaque, and halving gives 50, 100, 10.
            Assert.Equal(Color.FromArgb(255, 50, 100, 10), Tools.ChangeBright(Color.FromArgb(100, 200, 20), 0.5f));
            // averages round down, alpha included
            Assert.Equal(Color.FromArgb(127, 127, 0, 127), Tools.AvarageColor(Color.FromArgb(255, 255, 0, 0), Color.FromArgb(0, 0, 0, 255)));

            // Limit takes the upper bound before the lower one, and NaN yields the lower bound.
            Assert.Equal(0f, Tools.Limit(float.NaN, 1f, 0f));
            Assert.Equal(-60.0, Tools.Limit(double.NaN, 6.0, -60.0));
            // 12 clamps down to 6 and -80 up to -60.
            Assert.Equal(6.0, Tools.Limit(12.0, 6.0, -60.0));
            Assert.Equal(-60.0, Tools.Limit(-80.0, 6.0, -60.0));
            // Integer overload: 3 passes unchanged, 9 is cut to 5.
            Assert.Equal(3, Tools.Limit(3, 5, 0));
            Assert.Equal(5, Tools.Limit(9, 5, 0));
        }
    }
}
