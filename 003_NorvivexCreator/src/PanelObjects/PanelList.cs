using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.ParameterSets.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects
{
	/// <summary>
	/// A parameter set list (PSL): an ordered list of parameter sets of which one is selected;
	/// selecting an entry recalls its parameter set. Panels and control centers step through it.
	/// </summary>
	public class PanelList : PanelObject
	{
		/// <summary>
		/// Writes the netlist module line of a panel list: the standard form names the list in
		/// its value, the optimized form (for devices that keep no names) gives numbers only.
		/// </summary>
		public interface INetListModuleOutput
		{
			string SerializeModule(PanelList panelList, CreatorPropertyCollection properties);
		}

		/// <summary>PSL1{"Main"}(1)=PSL:{2,"Main"}{1,4,2}</summary>
		public class NetListModuleOutputStandard : INetListModuleOutput
		{
			public string SerializeModule(PanelList panelList, CreatorPropertyCollection properties)
			{
				return panelList.GetNetListKey() + "=" + NETLIST_NODE_NAME + ":{" + panelList.SelectedPsetId
					+ ",\"" + panelList.LabelString + "\"}" + panelList.SerializePsetIds();
			}
		}

		/// <summary>PSL1{"Main"}(1)=PSL:{2}{1,4,2}</summary>
		public class NetListModuleOutputOptimized_NoNames : INetListModuleOutput
		{
			public string SerializeModule(PanelList panelList, CreatorPropertyCollection properties)
			{
				return panelList.GetNetListKey() + "=" + NETLIST_NODE_NAME + ":{" + panelList.SelectedPsetId + "}"
					+ panelList.SerializePsetIds();
			}
		}

		public static readonly string NETLIST_NODE_NAME = "PSL";

		/// <summary>The list of parameter sets changed.</summary>
		public event EventHandler PsetsChanged;

		public PanelList(PanelObjectInfo info, int index)
			: base(info, index)
		{
			AllowMultiControlLink = true;
			RemotePanelObjectAdded += OnPsetsChanged;
			RemotePanelObjectRemoved += OnPsetsChanged;
		}

		public override string TitleString
		{
			get { return "Parameter Set List"; }
		}

		/// <summary>
		/// While set, changing the selection does not recall the selected parameter set (the
		/// device reported a selection that it recalled itself).
		/// </summary>
		public bool SkipDoRecallParameterSet { get; set; }

		/// <summary>The parameter sets of the list, in their order.</summary>
		public ParameterSet[] Psets
		{
			get { return GetRemotePanelObjects().Select(r => r.SrcPanelObject).OfType<ParameterSet>().ToArray(); }
		}

		public int Count()
		{
			return Psets.Length;
		}

		/// <summary>The index (1-based project number) of the selected parameter set, 0 for none.</summary>
		public int SelectedPsetId
		{
			get
			{
				object value = this[PROP_SELECTION];
				return value is int ? (int)value : 0;
			}
		}

		private void OnPsetsChanged(object sender, RemotePanelObjectEventArgs args)
		{
			if (PsetsChanged != null)
				PsetsChanged(this, EventArgs.Empty);
		}

		/// <summary>Only parameter sets go into the list, each once.</summary>
		public override bool CanLink(ICreatorObject srcObj)
		{
			ParameterSet pset = srcObj as ParameterSet;
			return pset != null && !ShouldExclude(pset);
		}

		public override void AddRemoteObject(object srcObj)
		{
			if (srcObj is ParameterSet)
			{
				if (!ShouldExclude((ParameterSet)srcObj))
					AddRemotePanelObject((ParameterSet)srcObj, LinkType.CONTROL);
				return;
			}
			base.AddRemoteObject(srcObj);
		}

		/// <summary>Whether the parameter set may not go into the list (it is there already).</summary>
		public bool ShouldExclude(ParameterSet pset)
		{
			return pset == null || Psets.Contains(pset);
		}

		/// <summary>
		/// Selects the entry of the list (0-based), and recalls its parameter set unless
		/// SkipDoRecallParameterSet is set. fromDevice: the device made the selection, so it is
		/// not sent back.
		/// </summary>
		public void SetSelectedListIndex(int listIndex, bool fromDevice)
		{
			ParameterSet[] psets = Psets;
			if (listIndex < 0 || listIndex >= psets.Length)
				return;
			ParameterSet pset = psets[listIndex];
			CreatorProperty prop = GetProperty(PROP_SELECTION);
			if (prop != null)
				prop.SetValue(null, pset.Index, !fromDevice, true, false);
			if (!SkipDoRecallParameterSet)
				pset.DoRecall(fromDevice);
		}

		/// <summary>Puts every parameter set of the project that has links and is not in the list yet into it.</summary>
		public void AddPsets()
		{
			foreach (ParameterSet pset in IDEForm.Instance.ProjectParamSets)
			{
				if (pset.HasRemote() && !ShouldExclude(pset))
					AddRemotePanelObject(pset, LinkType.CONTROL);
			}
		}

		/// <summary>Stores the list (its selection) in the parameter set.</summary>
		public void AddToPset(ParameterSet pset)
		{
			if (pset != null)
				pset.AddRemoteObject(this);
		}

		#region Actions

		public bool CanRename()
		{
			return !IDEForm.Instance.IsOnline;
		}

		public bool CanClear()
		{
			return HasRemote() && !IDEForm.Instance.IsOnline;
		}

		public bool CanDelete()
		{
			return !IDEForm.Instance.IsOnline;
		}

		public void DoRename()
		{
			if (!CanRename())
				return;
			using (LabelSettingDialog dialog = new LabelSettingDialog(this))
			{
				dialog.ShowDialog(IDEForm.Instance);
			}
		}

		public void DoClear(bool isQuery)
		{
			if (!CanClear())
				return;
			if (isQuery)
			{
				string message = "Would you like to clear the " + TitleString + " " + Index + ": " + LabelString + "?";
				if (MessageBox.Show(message, "Clear " + TitleString, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
					return;
			}
			ClearRemoteObject();
		}

		public void DoDelete(bool isQuery)
		{
			if (!CanDelete())
				return;
			if (isQuery)
			{
				string message = "Would you like to delete the " + TitleString + " " + Index + ": " + LabelString + "?";
				if (MessageBox.Show(message, "Delete " + TitleString, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
					return;
			}
			IDEForm.Instance.ProjectPanelLists.Remove(this);
		}

		/// <summary>Lets the user pick the parameter sets of the list from those of the project.</summary>
		public void ShowSelectDialog()
		{
			if (IDEForm.Instance.IsOnline)
				return;
			ParameterSet[] all = IDEForm.Instance.ProjectParamSets.Cast<ParameterSet>().ToArray();
			ParameterSet[] current = Psets;
			using (SelectPSetItemsDialog dialog = new SelectPSetItemsDialog(all.Select(p => p.DisplayName).ToArray(), all.Select(p => current.Contains(p)).ToArray()))
			{
				dialog.Text = TitleString + " " + Index + ": " + LabelString;
				if (dialog.ShowDialog(IDEForm.Instance) != DialogResult.OK)
					return;
				ParameterSet[] chosen = dialog.GetPSetItemsIndexList(false).Select(i => all[i]).ToArray();
				foreach (ParameterSet pset in current.Where(p => !chosen.Contains(p)))
					RemoveRemoteObject(pset);
				foreach (ParameterSet pset in chosen)
					AddRemoteObject(pset);
			}
		}

		/// <summary>Asks the user for one parameter set of the list; null when none is chosen.</summary>
		public ParameterSet UserSelectOnePset()
		{
			ParameterSet[] psets = Psets;
			if (psets.Length == 0)
				return null;
			if (psets.Length == 1)
				return psets[0];
			using (SelectPSetItemsDialog dialog = new SelectPSetItemsDialog(psets.Select(p => p.DisplayName).ToArray()))
			{
				dialog.Text = "Select a parameter set from " + LabelString;
				dialog.AllowOnlyOneSelection = true;
				if (dialog.ShowDialog(IDEForm.Instance) != DialogResult.OK)
					return null;
				int[] chosen = dialog.GetPSetItemsIndexList(false);
				return chosen.Length > 0 ? psets[chosen[0]] : null;
			}
		}

		/// <summary>Opening a list shows its parameter sets to choose.</summary>
		public void Open()
		{
			ShowSelectDialog();
		}

		#endregion

		#region NetList and Tree

		public override string GetNetListNodeName()
		{
			return NETLIST_NODE_NAME;
		}

		/// <summary>PSL&lt;index&gt;{"&lt;label&gt;"}(&lt;index&gt;), the key that the device reports back.</summary>
		public string GetNetListKey()
		{
			string id = Index.ToString(CultureInfo.InvariantCulture);
			return NETLIST_NODE_NAME + id + "{\"" + LabelString + "\"}(" + id + ")";
		}

		private string SerializePsetIds()
		{
			return "{" + string.Join(",", Psets.Select(p => p.Index.ToString(CultureInfo.InvariantCulture)).ToArray()) + "}";
		}

		public string SerializeNetListModule(CreatorPropertyCollection properties, INetListModuleOutput compiler)
		{
			if (compiler == null)
				compiler = new NetListModuleOutputStandard();
			return compiler.SerializeModule(this, properties);
		}

		public override CreatorTreeNode CreateTreeNode()
		{
			return new PanelListTreeNode(this);
		}

		#endregion
	}
}
