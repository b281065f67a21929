namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The output stream of an ESPLink (ADAT output) card: the channels that a DSP sends over its
    /// link to the amplifiers. On the newer DSPs the same stream is shown as AmpLink.
    /// </summary>
    public class ESPLinkTx : TalkerStream
    {
        public ESPLinkTx() : base()
        {
        }

        public override NetworkNode.IOCardType GetCardType()
        {
            return NetworkNode.IOCardType.OUT8_ADAT;
        }

        /// <summary>Prefix of the names of the channels that the link carries.</summary>
        protected virtual string GetSoIPChannelPrefix()
        {
            return "ESPLink";
        }
    }
}
