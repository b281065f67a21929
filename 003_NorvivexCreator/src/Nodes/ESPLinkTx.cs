using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The ESPLink output stream of a processor: a stream of channels that the processor sends
    /// over its ESPLink card to amplifiers. AmpLink is the same stream for the amplifiers' own
    /// link.
    /// </summary>
    public class ESPLinkTx : DigitalStream
    {
        public ESPLinkTx()
        {
        }

        protected override string GetSoIPChannelPrefix()
        {
            return "ESPLink";
        }

        /// <summary>Labels are shared only with other ESPLink streams.</summary>
        public override bool IsLabelCompatibleTypeTo(ICreatorObject other)
        {
            return other is ESPLinkTx && !(other is AmpLink);
        }
    }
}
