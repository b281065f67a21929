using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a loudspeaker processor: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class LoudspeakerProcessorForm : NodePropertyForm
    {
        public LoudspeakerProcessorForm(LoudspeakerProcessor ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public LoudspeakerProcessor Node
        {
            get { return OwnerNode as LoudspeakerProcessor; }
        }
    }
}
