using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The way a link goes as seen from the node that is asked: Sending when the node's port is
    /// the link's source, Receiving when it is the link's destination. Input and Output are the
    /// names the module classes use for the same two ways.
    /// </summary>
    public enum PortCommunicationDirection
    {
        Sending,
        Receiving,
        Output = Sending,
        Input = Receiving,
    }

    /// <summary>
    /// A node that decides itself which ports its ports may be wired to.
    /// </summary>
    public interface IRestrictsPortLinks
    {
        /// <summary>
        /// Whether fromPort (a port of this node) may be linked with toPort; to is the node of
        /// toPort when that node restricts links too, else null.
        /// </summary>
        bool AllowsConnection(IGoPort fromPort, IRestrictsPortLinks to, IGoPort toPort, PortCommunicationDirection direction);
    }
}
