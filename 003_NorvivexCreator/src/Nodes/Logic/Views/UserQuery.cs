using System.Windows.Forms;
using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    /// <summary>
    /// Questions the logic blocks ask the user before they are made or changed.
    /// </summary>
    public static class UserQuery
    {
        /// <summary>The most inputs a parameter set recall block is offered.</summary>
        public const int MaxParameterSetRecallCount = PortCountRequest.MaxPortCount;

        /// <summary>
        /// Asks how many parameter sets a recall block recalls (its inputs), starting at current.
        /// Returns -1 when the user cancels.
        /// </summary>
        public static int GetParameterSetRecallCount(int current)
        {
            using (VariableCountRequest dialog = new VariableCountRequest())
            {
                dialog.Text = "Parameter Set Recall";
                dialog.SetLabelLocation(14, 32);
                dialog.SetSpinnerLocation(135, 28);
                dialog.SetSpinnerNumeric(1, MaxParameterSetRecallCount, current);
                dialog.SetMessage("Number of inputs");
                if (dialog.ShowDialog() != DialogResult.OK)
                    return -1;
                return dialog.GetCount;
            }
        }
    }
}
