using Norvivex.LegoLib;
using Norvivex.LegoLib.Parameter;

namespace Norvivex.Creator.Nodes.Logic
{
    /// <summary>
    /// RoutableLogicType can be None, GPI, LB or SP
    /// </summary>
    public enum RoutableLogicType { None, GPI, LB, SP }
}
