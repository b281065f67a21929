/*
 * Declares a composite group list component that only calls its base constructor.
 */
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes
{
    public class GroupListComposite : GroupListComponent
    {
        public GroupListComposite() : base()
        {
        }
    }
}
