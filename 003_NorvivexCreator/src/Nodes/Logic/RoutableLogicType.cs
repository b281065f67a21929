using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes.Logic
{
    /// <summary>
    /// RoutableLogicType can be None, GPI, LB or SP
    /// </summary>
    public enum RoutableLogicType { None, GPI, LB, SP }
}
