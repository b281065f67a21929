using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// The hardware settings that a PowerShare-X amplifier reports besides its output modes:
    /// whether its outputs are optimized for 2 ohm loads and whether auto standby (energy save) is
    /// on. The configuration check compares them with the project's Gonzo properties.
    /// </summary>
    public class PsxHwConfigInfo : GonzoConfigInfo
    {
        public PsxHwConfigInfo(NetworkNode ownerDSP, bool optimized2Ohm, bool energySave)
            : base(ownerDSP)
        {
            Optimized2Ohm = optimized2Ohm;
            EnergySave = energySave;
        }

        public bool Optimized2Ohm { get; private set; }

        public bool EnergySave { get; private set; }
    }
}
