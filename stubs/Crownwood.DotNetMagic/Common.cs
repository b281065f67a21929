// Stand-in for the Crownwood.DotNetMagic.Common part of the docking library used by the designer:
// the visual style given to the docking manager, and a helper that hosts a control (often a Form)
// inside a tab page or docking window.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Common
{
	/// <summary>Look of the docking windows; the designer asks for the plain (flat) one.</summary>
	public enum VisualStyle
	{
		Plain
	}

	internal static class ControlHost
	{
		/// <summary>Puts child into parent so that it fills it; a Form becomes a borderless child.</summary>
		internal static void Embed(Control parent, Control child)
		{
			if (child == null)
			{
				return;
			}
			Form form = child as Form;
			if (form != null && form.TopLevel)
			{
				form.TopLevel = false;
				form.FormBorderStyle = FormBorderStyle.None;
			}
			child.Dock = DockStyle.Fill;
			if (child.Parent != parent)
			{
				parent.Controls.Add(child);
			}
			child.Visible = true;
		}

		/// <summary>Takes child out of parent again, if it is still there.</summary>
		internal static void Remove(Control parent, Control child)
		{
			if (child != null && child.Parent == parent)
			{
				parent.Controls.Remove(child);
			}
		}
	}
}
