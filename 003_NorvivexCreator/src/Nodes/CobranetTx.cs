namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A CobraNet transmit stream of a CobraNet card: the channels of a bundle that the processor
    /// sends to the network. Its bit depth is shared with the receivers of the same bundle.
    /// </summary>
    public class CobranetTx : TalkerStream
    {
        public CobranetTx() : base()
        {
        }
    }
}
