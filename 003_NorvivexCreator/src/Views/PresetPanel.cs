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

		/// <summary>
		/// Shows preset number index (1-based in the tree text, the slot's place in the project's
		/// preset list): its name, or "(empty)" for a slot without a preset.
		/// </summary>
		public void UpdatePresetTreeFromOutSide(int index, Norvivex.Creator.Presets.Preset preset)
		{
			while (TreeView.Nodes.Count < index)
				TreeView.Nodes.Add("Preset " + (TreeView.Nodes.Count + 1) + ": (empty)");
			TreeView.Nodes[index - 1].Text = "Preset " + index + ": " + (preset != null ? preset.Name : "(empty)");
		}

		/// <summary>The preset of slot index (0-based) was stored.</summary>
		public void OnStorePreset(int index)
		{
			UpdatePresetTreeFromOutSide(index + 1, Norvivex.Creator.General.AppProject.Instance.GetPreset(index));
		}

		/// <summary>The preset of slot index (0-based) was cleared.</summary>
		public void OnResetPreset(int index)
		{
			UpdatePresetTreeFromOutSide(index + 1, null);
		}
	}
}
