namespace Norvivex.Creator.Nodes
{
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.Nodes.SPModules.Views;

    /// <summary>
    /// An amplifier's summing mixer: its inputs (the channels after the backup strategy) mixed to
    /// its outputs through the crossPointN_M switches, edited in SummingMixerForm4. On a
    /// PowerShare-X an input shows the source that the backup strategy has made active for its
    /// channel.
    /// </summary>
    public class SummingMixer : SPModuleNode
    {
        public SummingMixer()
        {
        }

        protected override Forms.AbstractForm CreateNodeForm()
        {
            return new SummingMixerForm4(this);
        }

        /// <summary>
        /// Input N is labelled with the source the owner's backup strategy has made active for
        /// channel N (its number while none is active).
        /// </summary>
        public void SetInputLabelStrings()
        {
            Gonzo gonzo = OwnerDSP as Gonzo;
            BackupStrategy backupStrategy = gonzo != null ? gonzo.backupStrategy : null;
            if (backupStrategy == null)
                return;

            BackupStrategy.PriorityType[] active = backupStrategy.GetActivePriorities();
            NodePort[] ports = GetLeftPorts();
            for (int i = 0; i < ports.Length; i++)
            {
                if (ports[i].Label == null)
                    continue;
                bool hasSource = i < active.Length && active[i] != BackupStrategy.PriorityType.None;
                ports[i].Label.Text = hasSource ? active[i].ToString() : (i + 1).ToString();
            }
            UpdatePortShape();
        }

        /// <summary>After the block is placed on a PowerShare-X: its body fits its ports again.</summary>
        public void UpdateBlockBoundsForPSX()
        {
            if (Body == null)
                return;
            Body.Height = CalculateBodyHeight();
            LayoutChildren(null);
        }
    }
}
