namespace Norvivex.Creator.Nodes
{
    public partial class AbstractNode
    {
        /// <summary>The drawing the block stands in (its document); null while it is in none.</summary>
        public Views.GraphDoc GraphDoc
        {
            get { return Document as Views.GraphDoc; }
        }
    }
}
