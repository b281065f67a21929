/*
 * Plain record of one wire between two blocks, naming each end's block and port number.
 */
namespace Norvivex.Creator.Nodes.Logic
{
    public struct LogicConnectionInfo
    {
        public string FromBlock { get; set; }
        public string ToBlock { get; set; }
        public int FromPort { get; set; }
        public int ToPort { get; set; }
    }
}
