using System.Collections.Generic;
using System.Linq;

using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Hands out node IDs that no node of the project uses. IDs handed out since the pool was
    /// last cleared stay taken, so nodes made in one go (a file being read) get distinct IDs
    /// before they are added to a graph.
    /// </summary>
    public class NodeIDService
    {
        private readonly HashSet<int> pool = new HashSet<int>();

        public int GetNextID()
        {
            var used = new HashSet<int>();
            foreach (AbstractNode node in IDEForm.Instance.GetAbstractNodesUnsorted())
            {
                int id;
                if (int.TryParse(node.NodeID, out id))
                {
                    used.Add(id);
                }
            }

            int next = 1;
            while (used.Contains(next) || pool.Contains(next))
            {
                next++;
            }
            pool.Add(next);
            return next;
        }

        public void ClearThePool()
        {
            pool.Clear();
        }

        /// <summary>
        /// Begins adding or deleting blocks: IDs handed out before and left unused go back to the
        /// pool; IDs in use stay taken as the nodes hold them.
        /// </summary>
        public void StartTransaction(int transactionType)
        {
            ClearThePool();
        }

        public void StartTransaction(UndoManager.TransactionType transactionType)
        {
            StartTransaction((int)transactionType);
        }
    }
}
