using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
    public partial class ListenerStreamForm
    {
        /// <summary>This form shows all its eight channels at once: it is always on page 1.</summary>
        public int CurrentPage
        {
            get { return 1; }
        }

        /// <summary>
        /// Readies the level boxes of a stream form (tags "level" + channel): an empty context
        /// menu, so that a right click opens the level slider and not the edit menu.
        /// </summary>
        public static void InitializeLevelTextBox(Control panel)
        {
            foreach (Control control in panel.Controls)
            {
                string tag = control.Tag as string;
                if (control is TextBox && tag != null && tag.StartsWith(DigitalStream.PROP_LEVEL))
                    control.ContextMenu = new ContextMenu();
                else if (control.HasChildren)
                    InitializeLevelTextBox(control);
            }
        }
    }
}
