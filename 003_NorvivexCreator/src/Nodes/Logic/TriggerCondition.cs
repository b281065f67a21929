/*
 * Comparison a logic trigger applies: equal to, above, below or not equal to.
 */
namespace Norvivex.Creator.Nodes.Logic
{
    public enum TriggerCondition { EqualTo, Above, Below, NotEqualTo }
}
