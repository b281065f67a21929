/*
 * A fixed node that cannot be deleted, copied, renamed, or added to timers, groups or parameter
 * sets; its net-list entry is "SLOT" followed by the AEC expansion-card slot value.
 */
using Norvivex.Creator.ExpansionCards;
using System.Text;

namespace Norvivex.Creator.Nodes
{
    public class AECRefProxy : SPModuleNode
    {
        public AECRefProxy()
        {
            Deletable = false;
            Copyable = false;
            AllowCopyParameter = false;
            AllowPasteParameter = false;
            AllowRename = false;
            AllowAddToTimer = false;
            AllowAddToGroup = false;
            AllowAddToParameterSet = false;
        }

        public override string SerializeNetList()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SLOT");
            stringBuilder.Append(ExpansionCardFactory.AECSlot);
            return stringBuilder.ToString();
        }
    }
}
