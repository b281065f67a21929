using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a peak/RMS limiter: threshold, attack, release and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class PeakRMSLimiterForm : NodePropertyForm
    {
        public PeakRMSLimiterForm(PeakRMSLimiter ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public PeakRMSLimiter Node
        {
            get { return OwnerNode as PeakRMSLimiter; }
        }
    }
}
