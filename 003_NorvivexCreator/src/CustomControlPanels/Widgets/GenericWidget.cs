/*
 * Plain widget that keeps all base behaviour, except that SetControlValue ignores the value it is
 * given.
 */
using System.Windows.Forms;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	public class GenericWidget:AbstractWidget, Widget
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public GenericWidget()
		{

		}
		#endregion

		public override void SetControlValue(object value)
		{
		}
	}
}
