using Northwoods.Go;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// What the port link rules ask of any port of the drawing: the block it belongs to, and
    /// whether it is one of its device's AmpLink inputs.
    /// </summary>
    public static class GoPortExtensions
    {
        public static AbstractNode GetParentNode(this IGoPort port)
        {
            return NodePort.GetParentNode(port);
        }

        public static bool IsAmpLinkPort(this IGoPort port)
        {
            return DeviceNode.DeviceOwnsAmpLinkPort(NodePort.GetParentNode(port) as DeviceNode, port);
        }
    }
}
