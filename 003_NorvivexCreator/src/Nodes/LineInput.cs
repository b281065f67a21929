/*
 * Defines a line input node that cannot be opened or added to parameter sets, groups or timers,
 * and that has no editor form.
 */
namespace Norvivex.Creator.Nodes
{
    public class LineInput : AbstractNode
    {
        public LineInput()
        {
            AllowOpen = false;
            AllowAddToParameterSet = false;
            AllowAddToGroup = false;
            AllowAddToTimer = false;
        }

        protected override Forms.AbstractForm CreateNodeForm()
        {
            return null;  // No form
        }

        public override void Open()
        {
        }
    }
}
