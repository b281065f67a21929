using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.Timers
{
	/// <summary>
	/// A timer: at the time its repeat gives (once, daily or on days of the week) the device
	/// recalls the parameter sets (and sets the properties) linked to it.
	/// </summary>
	public class Timer : PanelObject
	{
		public static readonly string NETLIST_NODE_NAME = "TIMER";

		private TimerRepeat _timerRepeat = new TimerRepeat();

		public Timer(PanelObjectInfo info, int index)
			: base(info, index)
		{
			AllowMultiControlLink = true;
		}

		public override string TitleString
		{
			get { return "Timer"; }
		}

		/// <summary>When the timer fires.</summary>
		public TimerRepeat TimerRepeat
		{
			get { return _timerRepeat; }
			set
			{
				if (value == null || value.EqualsEx(_timerRepeat))
					return;
				_timerRepeat = value;
				IDEForm.Instance.DeclareProjectContentChanged();
			}
		}

		public override string GetNetListNodeName()
		{
			return NETLIST_NODE_NAME;
		}

		public bool CanRecall()
		{
			return HasRemote();
		}

		/// <summary>Does what the timer does when it fires: recalls its parameter sets and writes its properties.</summary>
		public void DoRecall()
		{
			if (!CanRecall())
				return;
			foreach (ParameterSet pset in GetRemotePanelObjects().Select(r => r.SrcPanelObject).OfType<ParameterSet>())
				pset.DoRecall();
			foreach (var remote in GetRemoteProperties())
				remote.Flushback(true, false, false);
		}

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

		/// <summary>Drops the parameter sets and properties of the timer (asking first when query is set).</summary>
		public void DoClear(bool isQuery)
		{
			if (!CanClear())
				return;
			if (isQuery && !Ask("clear"))
				return;
			ClearRemoteObject();
		}

		public void DoDelete(bool isQuery)
		{
			if (!CanDelete())
				return;
			if (isQuery && !Ask("delete"))
				return;
			IDEForm.Instance.ProjectTimers.Remove(this);
		}

		public override CreatorTreeNode CreateTreeNode()
		{
			return new TimerTreeNode(this);
		}

		/// <summary>Opens the setting of the timer's repeat and time.</summary>
		public void ShowSettingDialog()
		{
			if (IDEForm.Instance.IsOnline)
				return;
			using (TimerSettingDialog dialog = new TimerSettingDialog(this))
			{
				dialog.ShowDialog(IDEForm.Instance);
			}
		}

		/// <summary>
		/// Writes what of the timer reaches the DSP (its parameter sets that program it, its
		/// properties of blocks on it); the parameter sets it recalls go into
		/// parameterSetsReferenced. Returns whether the timer has programming for the DSP.
		/// </summary>
		public bool SerializeProgrammingForOwnerDsp(NetworkNode dsp, string prefix, out string data, List<ParameterSet> parameterSetsReferenced)
		{
			data = string.Empty;
			if (dsp == null || !HasRemote())
				return false;
			StringBuilder outStr = new StringBuilder();
			foreach (ParameterSet pset in GetRemotePanelObjects().Select(r => r.SrcPanelObject).OfType<ParameterSet>())
			{
				outStr.AppendLine(prefix + "Timer \"" + LabelString + "\" recalls Parameter Set " + pset.Index + ": \"" + pset.LabelString + "\"");
				if (parameterSetsReferenced != null && !parameterSetsReferenced.Contains(pset))
					parameterSetsReferenced.Add(pset);
			}
			foreach (AbstractNode node in GetRemoteOwners().OfType<AbstractNode>())
			{
				if (node == dsp || node.OwnerDSP == dsp)
					outStr.AppendLine(prefix + "Timer \"" + LabelString + "\" property is owned by \"" + node.LabelString + "\" within dsp \"" + dsp.LabelString + "\"");
			}
			data = outStr.ToString();
			bool result = data.Length > 0;
			SetDUTResult(result);
			return result;
		}

		/// <summary>
		/// The timer's part of the trigger/action link table: the trigger (its repeat and time),
		/// no device invocation, and one action line for each linked parameter set.
		/// </summary>
		public string[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDSP, int linkNumber)
		{
			if (ownerDSP == null || !HasRemote())
				return new[] { "", "", "" };

			string name = SerializeNetList();
			string trigger = name + "=" + TimerRepeat.SerializeNetList() + ";\r\n";
			StringBuilder actions = new StringBuilder();
			foreach (ParameterSet pset in GetRemotePanelObjects().Select(r => r.SrcPanelObject).OfType<ParameterSet>())
				actions.Append(name + ":" + pset.SerializeNetList() + ";\r\n");
			return new[] { trigger, "", actions.ToString() };
		}
	}
}
