namespace Norvivex.Creator.Nodes
{
    public abstract partial class NetworkNode
    {
        /// <summary>
        /// The device was put into its own view (dropped or its view assigned): the cards of its
        /// slots show their outlines and port nodes there.
        /// </summary>
        protected virtual void DoPostDragDrop()
        {
            AddSlotModelComponentsToView();
        }

        /// <summary>The I/O nodes of a slot join the device's view (each once).</summary>
        protected void AddSlotPortNodes(int slotIndex)
        {
            if (CompositeView == null || CompositeView.GraphDoc == null)
                return;
            IONode[] nodes = GetIONodes(slotIndex);
            if (nodes == null)
                return;
            foreach (IONode node in nodes)
            {
                if (node != null && node.Document != CompositeView.GraphDoc)
                    CompositeView.GraphDoc.Add(node);
            }
        }

        /// <summary>A copy of the device takes this one's property values (not its label).</summary>
        protected void CopyPropertiesTo(AbstractNode copy)
        {
            if (copy != null)
                copy.CopyPropertiesFrom(Properties, false);
        }
    }
}
