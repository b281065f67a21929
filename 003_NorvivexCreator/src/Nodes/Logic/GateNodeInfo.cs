/*
 * Plain record of one gate read from a logic XML element: identifier, class name, port counts and
 * position.
 */
namespace Norvivex.Creator.Nodes.Logic
{
    public struct GateNodeInfo
    {
        public string Id { get; set; }
        public string GateClassName { get; set; }
        public int InputCount { get; set; }
        public int OutputCount { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}
