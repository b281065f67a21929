/*
 * Builds the switch's child controls, then creates a fading tooltip shown while the pointer is
 * over the toggle.
 */
using System.Windows.Forms;

namespace style.net.lib {
    /// <summary>
    /// ON/OFFの上下を記載し、切り替えを行うスイッチを構成する。
    /// </summary>
    public partial class DIPSwitch : UserControl {
        //----------------------------------------------------------------------. 
        public DIPSwitch() {
            this.InitializeComponent();
            
            // ToolTip
            DipSwitchTooltip           = new System.Windows.Forms.ToolTip();
            DipSwitchTooltip.UseFading = true;

            // Subscribed only after the tooltip exists, because both handlers call it.
            toggleButton.MouseEnter    += OnDipSwitchTooltipMouseEnter;
            toggleButton.MouseLeave    += OnDipSwitchTooltipMouseLeave;
        }
    }
}
