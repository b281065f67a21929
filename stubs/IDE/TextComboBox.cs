// Stand-in for IDE.WinControls.TextComboBox of the control library used by the designer: the
// combo box that its tool bars host (zoom, label propagation direction, Dante domain). It is a
// plain WinForms ComboBox; the designer's calls use only ComboBox members.
using System.Windows.Forms;

namespace IDE.WinControls
{
	public class TextComboBox : ComboBox
	{
		public TextComboBox()
		{
		}

		/// <summary>The designer passes true for all its tool bar boxes; none of its calls shows a
		/// behaviour that depends on the flag, so the box is the same either way.</summary>
		public TextComboBox(bool forDomain)
		{
		}
	}
}
