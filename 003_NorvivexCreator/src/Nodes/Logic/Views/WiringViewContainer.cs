using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    /// <summary>
    /// The window in which a logic block's wiring (its LogicView of gates) is edited. The view
    /// fills viewContainer; the block takes the view out of it when the window closes, so the view
    /// outlives the window.
    /// </summary>
    public class WiringViewContainer : Form
    {
        public readonly Panel viewContainer = new Panel();

        public WiringViewContainer(LogicNode node)
        {
            Text = node != null ? "Logic Wiring - " + node.LabelString : "Logic Wiring";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(900, 600);
            viewContainer.Dock = DockStyle.Fill;
            Controls.Add(viewContainer);
        }

        /// <summary>Shows the view in the window.</summary>
        public void SetLogicView(LogicView view)
        {
            viewContainer.Controls.Clear();
            if (view == null)
                return;
            view.Dock = DockStyle.Fill;
            viewContainer.Controls.Add(view);
        }
    }
}
