using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Views
{
	 /// <summary>
	 /// The PresetPanel is a placeholder for PresetPanel Widgets that govern the 
	 /// top layer of the Custom Panel.
	 /// </summary>
	public class PresetPanel : PanelObjectPanel
	{
		/// <summary>
		/// Adds no behaviour of its own beyond PanelObjectPanel.
		/// </summary>
		public PresetPanel()
		{
		}
	}
}
