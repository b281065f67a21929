using System.Collections.Generic;

using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// The settings that EQ blocks of different kinds share through PEQ settings files: the
    /// bands, whether the bands give Q or bandwidth, and the bypass of all bands.
    /// </summary>
    public class SharedPeqSettings
    {
        public SharedPeqSettings(AbstractNode block, List<PeqBand> bands, int numBands, bool qbw, bool bypassAll)
        {
            Block = block;
            Bands = bands ?? new List<PeqBand>();
            NumBands = numBands;
            Qbw = qbw;
            BypassAll = bypassAll;
        }

        /// <summary>Empty settings for the block, to be filled from a file.</summary>
        public static SharedPeqSettings MakeNewSettings(AbstractNode block, int numBands)
        {
            return new SharedPeqSettings(block, new List<PeqBand>(), numBands, false, false);
        }

        /// <summary>The block the settings come from or go to.</summary>
        public AbstractNode Block { get; private set; }
        public List<PeqBand> Bands { get; private set; }
        public int NumBands { get; private set; }
        public bool Qbw { get; set; }
        public bool BypassAll { get; set; }
    }
}
