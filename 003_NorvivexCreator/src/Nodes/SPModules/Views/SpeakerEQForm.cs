using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a speaker equalizer: its bands and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class SpeakerEQForm : NodePropertyForm
    {
        public SpeakerEQForm(SpeakerEQ ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public SpeakerEQ Node
        {
            get { return OwnerNode as SpeakerEQ; }
        }
    }
}
