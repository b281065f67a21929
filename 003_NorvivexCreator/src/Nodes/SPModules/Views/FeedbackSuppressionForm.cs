using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a feedback suppressor: its filters and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class FeedbackSuppressionForm : NodePropertyForm
    {
        public FeedbackSuppressionForm(FeedbackSuppression ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public FeedbackSuppression Node
        {
            get { return OwnerNode as FeedbackSuppression; }
        }
    }
}
