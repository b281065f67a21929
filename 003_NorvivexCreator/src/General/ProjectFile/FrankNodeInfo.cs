/*
 * Binds the name Frank to a NodeInfo subclass that adds no behavior of its own.
 */
namespace Norvivex.Creator.General.ProjectFile
{
    [ClassBinding("Frank")]
    internal class FrankNodeInfo : NodeInfo { }
}
