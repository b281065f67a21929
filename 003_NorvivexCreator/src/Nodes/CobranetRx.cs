using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A CobraNet receive stream of a CobraNet card: the channels of a bundle that the processor
    /// takes from the network (bundle and bit depth as properties).
    /// </summary>
    public class CobranetRx : ListenerStream
    {
        public CobranetRx() : base()
        {
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new CobranetRxForm(this);
        }
    }
}
