using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.ExpansionCards
{
    /// <summary>
    /// Represents one independent audio processing path of the AEC expansion module.
    /// </summary>
    public class AECStream : SPModuleNode
    {
        #region Private Data

        AECProxy       block;
        AECRefProxy blockRef;

        #endregion

        #region Construction

        /// <summary>
        /// The reference proxy is attached afterwards through AssignRef, so it is null until then.
        /// </summary>
        public AECStream( AECProxy node )
        {
            this.block = node;
        }

        public void AssignRef( AECRefProxy nodeRef )
        {
            this.blockRef = nodeRef;
        }

        #endregion

        /// <summary>
        /// Verifies that the node corresponds to this processing path
        /// </summary>
        public bool Matches( AbstractNode node )
        {
            // Compared by reference; any other node type, or a reference proxy before AssignRef,
            // never matches.
            if ( node is AECProxy )
                return this.block == node;
            if ( node is AECRefProxy )
                return this.blockRef == node;
            return false;
        }

        public AECProxy GetBlock()
        {
            return this.block;
        }

        public AECRefProxy GetRef()
        {
            return this.blockRef;
        }
    }
}
