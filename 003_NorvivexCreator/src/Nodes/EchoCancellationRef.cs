namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A dummy Target Reference for Echo Cancellation.
    /// Is not displayed.
    /// </summary>
    public class EchoCancellationRef : SPModuleNode
    {
        /// <summary>
        /// The node is fixed in the graph: it cannot be deleted, copied, grouped, timed or stored
        /// in parameter sets, and it is neither shown nor printed.
        /// </summary>
        public EchoCancellationRef()
        {
            Deletable = false;
            Copyable = false;

            AllowCopyParameter = false;
            AllowPasteParameter = false;
            AllowAddToTimer = false;
            AllowAddToGroup = false;
            AllowAddToParameterSet = false;            
            Visible = false;
            Printable = false;  // Must not be printable
        }

        public override string SerializeNetList()
        {
            // The netlist entry is only the word SLOT followed by the expansion card slot number,
            // with no key or property values.
            return "SLOT" + ExpansionCards.ExpansionCardFactory.AECSlot;
        }
    }
}
