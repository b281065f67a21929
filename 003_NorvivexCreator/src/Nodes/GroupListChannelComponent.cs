/*
 * Declares a group list component subclass whose only member passes straight to the base
 * constructor.
 */
using Norvivex.Creator.General;
using Newtonsoft.Json;
using Northwoods.Go;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public class GroupListChannelComponent : GroupListComponent
    {
        public GroupListChannelComponent() : base()
        {
        }
    }
}
