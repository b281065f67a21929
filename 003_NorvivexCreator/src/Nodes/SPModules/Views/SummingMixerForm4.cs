using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of an amplifier's four-channel summing mixer: its crosspoints and the other shown
    /// properties, a row per property bound to the mixer (NodePropertyForm).
    /// </summary>
    public class SummingMixerForm4 : NodePropertyForm
    {
        public SummingMixerForm4(SummingMixer summingMixer)
            : base(summingMixer)
        {
            AddPropertyRows();
        }

        /// <summary>
        /// On PowerShare-X the signal generator of an output beyond the mixer's outputs changed:
        /// the form shows the mixer's values again.
        /// </summary>
        public void UpdateSgenIndicatorForPSX(int channel)
        {
            RefreshValues();
        }
    }
}
