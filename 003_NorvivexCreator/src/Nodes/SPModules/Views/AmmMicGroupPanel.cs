/*
 * Lays out sixteen AmmMicPanel columns side by side, 58 px apart, which is each column's 56 px
 * width plus a 2 px gap. Setting Group gives each column its one-based channel index within that
 * group. UpdateVisibility shows the panel only when its group matches the requested one, so
 * several group panels can share one spot.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views
{
    using System.Windows.Forms;

    public sealed class AmmMicGroupPanel : Panel
    {
        private int group;

        public AmmMicGroupPanel()
        {
            for (int i = 0; i < MicPanels.Length; i++)
            {
                // MicPanels is created by its property initializer before this body runs, so the
                // array is ready to fill here.
                this.Controls.Add(
                    this.MicPanels[i] = new AmmMicPanel
                                            {
                                                Location = new System.Drawing.Point(i * 58, 0)
                                            });
            }
        }

        public int Group
        {
            get
            {
                return group;
            }

            set
            {
                group = value;

                for (int i = 0; i < MicPanels.Length; i++)
                {
                    // For example, Group = 2 gives indexes 17–32, because 1 + 0 + 16 = 17 for the
                    // first column.
                    MicPanels[i].MicIndex = 1 + i + ((Group - 1) * MicPanels.Length);
                }
            }
        }

        public int NumChannelsActual
        {
            set
            {
                // Hides the columns at array positions from value upward. Positions below value
                // are left as they are.
                for (int i = value; i < MicPanels.Length; i++)
                {
                    this.MicPanels[i].Visible = false;
                }
            }
        }

        public AmmMicPanel[] MicPanels { get; } = new AmmMicPanel[16];

        public void UpdateVisibility(int visibleGroup)
        {
            // Compares with the field directly; group stays 0 until Group is set.
            this.Visible = visibleGroup == this.group;
        }
    }
}
