
/*
 * A Go rectangle shape that users cannot select and that keeps its size instead of rescaling
 * automatically.
 */
namespace Norvivex.Creator.Nodes
{
    public class NodeRectangle : Northwoods.Go.GoRectangle
    {
        #region Construction

        public NodeRectangle() : base()
        {
            // Don't allow selection
            Selectable = false;

            // Don't automatically rescale
            AutoRescales = false;
        }

        #endregion
    }
}
