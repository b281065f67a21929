using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets.Views;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.ParameterSets
{
	public delegate void SnapshotRemoteObjectEventHandler(object sender, SnapshotRemoteObjectEventArgs args);

	/// <summary>
	/// A snapshot object (a stored property value or a stored panel object link) added to or
	/// removed from a parameter set.
	/// </summary>
	public class SnapshotRemoteObjectEventArgs : EventArgs
	{
		public SnapshotRemoteObjectEventArgs(ICreatorObject ownerObject, object snapshotRemoteObject)
		{
			OwnerObject = ownerObject;
			SnapshotRemoteObject = snapshotRemoteObject;
		}

		public ICreatorObject OwnerObject { get; private set; }
		public object SnapshotRemoteObject { get; private set; }
	}

	/// <summary>
	/// A parameter set: the snapshot of the values of the node properties linked to it, recalled
	/// all at once. Linked groups and RC groups keep their own snapshot (grouping type, level,
	/// mute and member values); properties of linked nodes that link further objects (selectors,
	/// controls) keep snapshots of those links.
	/// </summary>
	public partial class ParameterSet : PanelObject
	{
		#region Static Members

		public static readonly string NETLIST_NODE_NAME = "PSET";

		/// <summary>The parameter set whose links DoCopy took, for DoPaste.</summary>
		private static ParameterSet _copySource;

		#endregion

		#region Events

		public event EventHandler Recalled;
		public event SnapshotRemoteObjectEventHandler SnapshotRemoteObjectAdded;
		public event SnapshotRemoteObjectEventHandler SnapshotRemoteObjectRemoved;

		#endregion

		#region Private Members

		private readonly Dictionary<CreatorProperty, List<object>> _snapshotRemoteObjects = new Dictionary<CreatorProperty, List<object>>();
		private readonly Dictionary<Group, GroupSnapshotObject> _groupSnapshots = new Dictionary<Group, GroupSnapshotObject>();
		private readonly Dictionary<RCGroup, RCGroupSnapshotObject> _rcGroupSnapshots = new Dictionary<RCGroup, RCGroupSnapshotObject>();
		private readonly List<AbstractNode> _ccsWithDspProgramming = new List<AbstractNode>();

		#endregion

		#region Constructors

		public ParameterSet(PanelObjectInfo info, int index)
			: base(info, index)
		{
			AllowMultiControlLink = true;
			RemotePanelObjectAdded += OnRemotePanelObjectAdded;
			RemotePanelObjectRemoved += OnRemotePanelObjectRemoved;
		}

		#endregion

		#region Properties

		public override string TitleString
		{
			get { return "Parameter Set"; }
		}

		/// <summary>The text the selection lists show: index and label.</summary>
		public string DisplayName
		{
			get { return Index + ": " + LabelString; }
		}

		/// <summary>Whether the user was already asked about room combining for this set.</summary>
		public bool HasAlreadyAskedPSetDlg { get; set; }

		/// <summary>The user's answer: whether room combine values go into this set.</summary>
		public bool CheckedRoomCombine { get; set; }

		/// <summary>The control centers (CC16, CC64, custom controllers) linked to this set.</summary>
		public List<AbstractNode> CcList
		{
			get
			{
				return GetRemoteOwners().OfType<AbstractNode>().Where(IsCc).ToList();
			}
		}

		/// <summary>The linked control centers found by the last programming check for a DSP.</summary>
		public List<AbstractNode> CcsWithDspProgramming
		{
			get { return _ccsWithDspProgramming; }
		}

		private static bool IsCc(AbstractNode node)
		{
			return node is Technic || node is Duplo || node is Ccxd;
		}

		#endregion

		#region Actions

		public bool CanRename()
		{
			return !IDEForm.Instance.IsOnline;
		}

		public bool CanRecall()
		{
			return HasRemote();
		}

		public bool CanClear()
		{
			return HasRemote() && !IDEForm.Instance.IsOnline;
		}

		public bool CanDelete()
		{
			return !IDEForm.Instance.IsOnline;
		}

		public bool CanCopy()
		{
			return HasRemote();
		}

		public bool CanPaste()
		{
			return _copySource != null && _copySource != this && !_copySource.IsDisposed && !IDEForm.Instance.IsOnline;
		}

		public bool CanShowSelectDialog()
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

		public void DoRecall()
		{
			DoRecall(false);
		}

		/// <summary>
		/// Writes the stored values back: the group snapshots first (grouping type, level, mute,
		/// then the members' values), the RC group snapshots, the linked properties, and the
		/// stored links of the snapshot sources. fromDsp: the device recalled the set itself, so
		/// the values are taken without sending them back.
		/// </summary>
		public void DoRecall(bool fromDsp)
		{
			if (!CanRecall())
				return;

			bool send = !fromDsp;
			foreach (GroupSnapshotObject snapshot in _groupSnapshots.Values)
			{
				Group group = snapshot.OwnerGroup;
				if (snapshot.GroupingType != null)
					group.GetProperty(Group.PROP_GROUPING_TYPE).SetValue(null, snapshot.GroupingType.GetValue(), send, true, true);
				if (snapshot.Level != null)
					group.GetProperty(Group.PROP_LEVEL).SetValue(null, snapshot.Level.GetValue(), send, true, true);
				if (snapshot.Mute != null)
					group.GetProperty(Group.PROP_MUTE).SetValue(null, snapshot.Mute.GetValue(), send, true, true);
				foreach (SnapshotRemoteProperty prop in snapshot.GetSnapshotRemoteProperties())
					prop.Flushback(true, false, false, group);
			}
			foreach (RCGroupSnapshotObject snapshot in _rcGroupSnapshots.Values)
			{
				foreach (SnapshotRemoteProperty prop in snapshot.GetSnapshotRemoteProperties())
					prop.Flushback(true, false, false, snapshot.OwnerGroup);
			}
			foreach (RemoteProperty remote in GetRemoteProperties())
			{
				if (remote.LinkType.IsSnapshot())
					remote.Flushback(true, false, false);
			}
			foreach (KeyValuePair<CreatorProperty, List<object>> pair in _snapshotRemoteObjects)
			{
				foreach (object obj in pair.Value)
				{
					SnapshotRemoteProperty snapshotProp = obj as SnapshotRemoteProperty;
					if (snapshotProp != null)
						snapshotProp.Flushback(true, false, false);
				}
			}

			if (Recalled != null)
				Recalled(this, EventArgs.Empty);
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

			IDEForm.Instance.ProjectParamSets.Remove(this);
		}

		/// <summary>Remembers this set as the source of the next paste.</summary>
		public void DoCopy()
		{
			if (CanCopy())
				_copySource = this;
		}

		/// <summary>
		/// Links the properties and panel objects of the copied set to this one. With
		/// defaultParams the pasted links take the properties' current values instead of the
		/// values stored in the copied set.
		/// </summary>
		public void DoPaste(bool defaultParams)
		{
			if (!CanPaste())
				return;

			foreach (RemoteProperty remote in _copySource.GetRemoteProperties())
			{
				RemoteProperty copy = RemoteProperty.CreateInstance(this, remote.SrcPanelProperty, remote.LinkType);
				if (copy == null)
					continue;
				if (!defaultParams)
					copy.SetValue(null, remote.GetValue(), false, false, false, true);
				AddRemoteProperty(copy);
			}
			foreach (RemotePanelObject remote in _copySource.GetRemotePanelObjects())
				AddRemotePanelObject(remote.SrcPanelObject, remote.LinkType);
		}

		/// <summary>
		/// Lists the items of the set (linked properties and panel objects); those that the user
		/// unchecks are taken out of the set.
		/// </summary>
		public void ShowSelectDialog()
		{
			if (!CanShowSelectDialog())
				return;

			List<object> items = new List<object>();
			List<string> names = new List<string>();
			foreach (RemoteProperty remote in GetRemoteProperties())
			{
				items.Add(remote);
				names.Add((remote.SrcPanelProperty.OwnerObject != null ? remote.SrcPanelProperty.OwnerObject.LabelString : "") + ": " + remote.DisplayName);
			}
			foreach (RemotePanelObject remote in GetRemotePanelObjects())
			{
				items.Add(remote);
				names.Add(remote.SrcPanelObject.ToString());
			}

			using (SelectPSetItemsDialog dialog = new SelectPSetItemsDialog(names.ToArray(), names.Select(n => true).ToArray()))
			{
				dialog.Text = TitleString + " " + Index + ": " + LabelString;
				if (dialog.ShowDialog(IDEForm.Instance) != DialogResult.OK)
					return;
				int[] kept = dialog.GetPSetItemsIndexList(false);
				for (int i = 0; i < items.Count; i++)
				{
					if (!kept.Contains(i))
						RemoveRemoteObject(items[i]);
				}
			}
		}

		/// <summary>Whether this set may not go into the panel list (it is there already).</summary>
		public bool ShouldExclude(PanelList panelList)
		{
			return panelList == null || panelList.ShouldExclude(this);
		}

		/// <summary>Stores the room combining that the node has now in this set's link to it.</summary>
		public void SetCurrentCombineValue(AbstractNode node)
		{
			if (node == null)
				return;
			foreach (RemoteProperty remote in GetRemoteProperties(node))
			{
				if (remote.Name.StartsWith("roomCombine"))
					remote.SetValue(null, remote.SrcProperty.GetValue(), false, false, false, true);
			}
		}

		#endregion

		#region Snapshots

		public void AddSnapshotRemoteObject(CreatorProperty srcProperty, object snapshotRemoteObject)
		{
			if (srcProperty == null || snapshotRemoteObject == null)
				return;
			List<object> list;
			if (!_snapshotRemoteObjects.TryGetValue(srcProperty, out list))
			{
				list = new List<object>();
				_snapshotRemoteObjects[srcProperty] = list;
			}
			list.Add(snapshotRemoteObject);
			if (SnapshotRemoteObjectAdded != null)
				SnapshotRemoteObjectAdded(this, new SnapshotRemoteObjectEventArgs(this, snapshotRemoteObject));
		}

		public void RemoveSnapshotRemoteObject(CreatorProperty srcProperty, object snapshotRemoteObject)
		{
			List<object> list;
			if (srcProperty == null || !_snapshotRemoteObjects.TryGetValue(srcProperty, out list) || !list.Remove(snapshotRemoteObject))
				return;
			if (list.Count == 0)
				_snapshotRemoteObjects.Remove(srcProperty);
			DisposeSnapshotObject(snapshotRemoteObject);
			if (SnapshotRemoteObjectRemoved != null)
				SnapshotRemoteObjectRemoved(this, new SnapshotRemoteObjectEventArgs(this, snapshotRemoteObject));
		}

		/// <summary>The stored links of one snapshot source property, or null when it has none.</summary>
		public object[] GetSnapshotRemoteObjects(CreatorProperty srcProperty)
		{
			List<object> list;
			if (srcProperty == null || !_snapshotRemoteObjects.TryGetValue(srcProperty, out list))
				return null;
			return list.ToArray();
		}

		public CreatorProperty[] GetSnapshotSrcProperties()
		{
			return _snapshotRemoteObjects.Keys.ToArray();
		}

		public ICreatorObject[] GetSnapshotSrcRemoteOwnerObjects()
		{
			return _snapshotRemoteObjects.Keys.Select(p => p.OwnerObject).Where(o => o != null).Distinct().ToArray();
		}

		public SnapshotRemoteProperty[] GetSnapshotRemoteProperties()
		{
			return _snapshotRemoteObjects.Values.SelectMany(l => l).OfType<SnapshotRemoteProperty>().ToArray();
		}

		public RemotePanelObject[] GetSnapshotRemotePanelObjects()
		{
			return _snapshotRemoteObjects.Values.SelectMany(l => l).OfType<RemotePanelObject>().ToArray();
		}

		public Group[] GetSnapshotSrcGroupObjects()
		{
			return _groupSnapshots.Keys.ToArray();
		}

		public RCGroup[] GetSnapshotSrcRCGroupObjects()
		{
			return _rcGroupSnapshots.Keys.ToArray();
		}

		public GroupSnapshotObject GetGroupSnapshotObject(Group group)
		{
			GroupSnapshotObject snapshot;
			if (group == null || !_groupSnapshots.TryGetValue(group, out snapshot))
				return null;
			return snapshot;
		}

		public RCGroupSnapshotObject GetRCGroupSnapshotObject(RCGroup rcGroup)
		{
			RCGroupSnapshotObject snapshot;
			if (rcGroup == null || !_rcGroupSnapshots.TryGetValue(rcGroup, out snapshot))
				return null;
			return snapshot;
		}

		public void AddSnapshotRemoteGroup(Group group, SnapshotRemoteProperty snapshotRemoteProp)
		{
			GroupSnapshotObject snapshot = GetGroupSnapshotObject(group);
			if (snapshot == null || snapshotRemoteProp == null)
				return;
			// A stored value of the same member (taken when the group was linked) is replaced.
			snapshot.RemoveSnapshotProperty(snapshotRemoteProp);
			snapshot.AddSnapshotProperty(snapshotRemoteProp);
			if (SnapshotRemoteObjectAdded != null)
				SnapshotRemoteObjectAdded(this, new SnapshotRemoteObjectEventArgs(this, snapshotRemoteProp));
		}

		public void AddSnapshotRemoteRCGroup(RCGroup rcGroup, SnapshotRemoteProperty snapshotRemoteProp)
		{
			RCGroupSnapshotObject snapshot = GetRCGroupSnapshotObject(rcGroup);
			if (snapshot == null || snapshotRemoteProp == null)
				return;
			// A stored value of the same member (taken when the group was linked) is replaced.
			snapshot.RemoveSnapshotProperty(snapshotRemoteProp);
			snapshot.AddSnapshotProperty(snapshotRemoteProp);
			if (SnapshotRemoteObjectAdded != null)
				SnapshotRemoteObjectAdded(this, new SnapshotRemoteObjectEventArgs(this, snapshotRemoteProp));
		}

		/// <summary>
		/// A group or RC group linked as a snapshot gets its snapshot object, which stores the
		/// group's settings and the values of its members as they are now.
		/// </summary>
		private void OnRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
		{
			if (args == null || args.RemotePanelObject == null)
				return;
			PanelObject src = args.RemotePanelObject.SrcPanelObject;
			if (src is Group && !_groupSnapshots.ContainsKey((Group)src))
			{
				Group group = (Group)src;
				GroupSnapshotObject snapshot = new GroupSnapshotObject(this, group);
				_groupSnapshots[group] = snapshot;
				foreach (RemoteProperty member in group.GetRemoteProperties())
					AddSnapshotRemoteGroup(group, TakeValueNow(member));
			}
			else if (src is RCGroup && !_rcGroupSnapshots.ContainsKey((RCGroup)src))
			{
				RCGroup rcGroup = (RCGroup)src;
				RCGroupSnapshotObject snapshot = new RCGroupSnapshotObject(this, rcGroup);
				_rcGroupSnapshots[rcGroup] = snapshot;
				foreach (RemoteProperty member in rcGroup.GetRemoteProperties())
					AddSnapshotRemoteRCGroup(rcGroup, TakeValueNow(member));
			}
			// A panel list is stored with its selection, which the recall writes back.
			else if (src is PanelList && GetRemoteProperties(src).Length == 0)
				AddRemoteProperty(RemoteProperty.CreateInstance(this, src.GetProperty(PROP_SELECTION), LinkType.SNAPSHOT));
		}

		/// <summary>
		/// A stored copy of a group member's link with the member's value as it is now: the group's
		/// link keeps the value of the time the member joined (before the group's level or the RC
		/// group's room numbers reached it).
		/// </summary>
		private static SnapshotRemoteProperty TakeValueNow(RemoteProperty member)
		{
			SnapshotRemoteProperty stored = SnapshotRemoteProperty.CreateInstance(member);
			stored.SetValue(null, member.SrcProperty.GetValue(), false, false, false, true);
			return stored;
		}

		private void OnRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
		{
			if (args == null || args.RemotePanelObject == null)
				return;
			PanelObject src = args.RemotePanelObject.SrcPanelObject;
			GroupSnapshotObject groupSnapshot = src is Group ? GetGroupSnapshotObject((Group)src) : null;
			if (groupSnapshot != null)
			{
				_groupSnapshots.Remove((Group)src);
				foreach (SnapshotRemoteProperty prop in groupSnapshot.GetSnapshotRemoteProperties())
				{
					if (SnapshotRemoteObjectRemoved != null)
						SnapshotRemoteObjectRemoved(this, new SnapshotRemoteObjectEventArgs(this, prop));
				}
				groupSnapshot.Dispose();
			}
			RCGroupSnapshotObject rcSnapshot = src is RCGroup ? GetRCGroupSnapshotObject((RCGroup)src) : null;
			if (rcSnapshot != null)
			{
				_rcGroupSnapshots.Remove((RCGroup)src);
				foreach (SnapshotRemoteProperty prop in rcSnapshot.GetSnapshotRemoteProperties())
				{
					if (SnapshotRemoteObjectRemoved != null)
						SnapshotRemoteObjectRemoved(this, new SnapshotRemoteObjectEventArgs(this, prop));
				}
				rcSnapshot.Dispose();
			}
			if (src is PanelList)
				RemoveRemoteObject(src.GetProperty(PROP_SELECTION));
		}

		private static void DisposeSnapshotObject(object snapshotRemoteObject)
		{
			if (snapshotRemoteObject is RemoteProperty)
				((RemoteProperty)snapshotRemoteObject).Dispose();
			else if (snapshotRemoteObject is RemotePanelObject)
				((RemotePanelObject)snapshotRemoteObject).Dispose();
		}

		public override void ClearRemoteObject()
		{
			foreach (CreatorProperty srcProperty in _snapshotRemoteObjects.Keys.ToArray())
			{
				foreach (object obj in _snapshotRemoteObjects[srcProperty].ToArray())
					RemoveSnapshotRemoteObject(srcProperty, obj);
			}
			base.ClearRemoteObject();
		}

		public override void RemoveRemoteObject(object remoteObject)
		{
			base.RemoveRemoteObject(remoteObject);
			// The snapshots of a node's properties go with the node's links.
			if (remoteObject is AbstractNode)
			{
				foreach (CreatorProperty srcProperty in _snapshotRemoteObjects.Keys.Where(p => p.OwnerObject == remoteObject).ToArray())
				{
					foreach (object obj in _snapshotRemoteObjects[srcProperty].ToArray())
						RemoveSnapshotRemoteObject(srcProperty, obj);
				}
			}
		}

		public override void Dispose()
		{
			if (IsDisposed)
				return;
			if (_copySource == this)
				_copySource = null;
			base.Dispose();
		}

		#endregion

		#region Programming and NetList

		public override string GetNetListNodeName()
		{
			return NETLIST_NODE_NAME;
		}

		public override bool ProgrammingIncludesDSP(NetworkNode dsp)
		{
			if (dsp == null)
				return false;

			// The answer for the DSP under test is cached, as for groups.
			if (dsp.NodeID == DeviceUnderTest)
				return DUTResultSet && DUTResult;
			DeviceUnderTest = dsp.NodeID;

			bool result = base.ProgrammingIncludesDSP(dsp)
				|| _groupSnapshots.Keys.Any(g => g.ProgrammingIncludesDSP(dsp))
				|| _rcGroupSnapshots.Keys.Any(g => g.ProgrammingIncludesDSP(dsp));
			SetDUTResult(result);
			return result;
		}

		/// <summary>
		/// Writes which of the set's links reach the DSP, and notes the control centers among the
		/// linked objects. Returns whether the set has programming for the DSP.
		/// </summary>
		public bool SerializeProgrammingForOwnerDSP(NetworkNode dsp, string prefix, out string data)
		{
			data = string.Empty;
			_ccsWithDspProgramming.Clear();
			if (dsp == null)
				return false;

			StringBuilder outStr = new StringBuilder();
			foreach (ICreatorObject owner in GetRemoteOwners())
			{
				AbstractNode node = owner as AbstractNode;
				if (owner == dsp)
				{
					outStr.AppendLine(prefix + "Parameter Set \"" + LabelString + "\" property is owned by \"" + dsp.LabelString + "\"");
				}
				else if (node != null && node.OwnerDSP == dsp)
				{
					outStr.AppendLine(prefix + "Parameter Set \"" + LabelString + "\" property is owned by block \"" + node.LabelString + "\" within dsp \"" + dsp.LabelString + "\"");
					if (IsCc(node))
						_ccsWithDspProgramming.Add(node);
				}
			}
			foreach (Group group in _groupSnapshots.Keys)
			{
				if (group.BasicProgrammingIncludesDSP(dsp))
					outStr.AppendLine(prefix + "Parameter Set \"" + LabelString + "\" recalls Group " + group.Index + " within dsp \"" + dsp.LabelString + "\"");
			}
			data = outStr.ToString();
			bool result = data.Length > 0;
			SetDUTResult(result);
			return result;
		}

		/// <summary>
		/// The set's entries of the trigger/action/link tables of the DSP: those of the network
		/// nodes that the set reaches, asked with the set's link number (2000 + index).
		/// </summary>
		public string[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDSP)
		{
			string[] result = { "", "", "" };
			if (ownerDSP == null || !HasRemote())
				return result;
			List<NetworkNode> networkNodes = new List<NetworkNode>();
			foreach (AbstractNode node in GetRemoteOwners().OfType<AbstractNode>())
			{
				NetworkNode networkNode = node as NetworkNode ?? node.OwnerDSP;
				if (networkNode != null && !networkNodes.Contains(networkNode))
					networkNodes.Add(networkNode);
			}
			foreach (NetworkNode networkNode in networkNodes)
			{
				string[] entries = networkNode.SerializeNetListTriggerActionLinktable(ownerDSP, 2000 + Index);
				for (int i = 0; i < result.Length && i < entries.Length; i++)
					result[i] += entries[i];
			}
			return result;
		}

		/// <summary>Whether the set holds blocks of a Summit D device.</summary>
		public bool HasSummitDPset()
		{
			foreach (AbstractNode node in GetRemoteOwners().OfType<AbstractNode>())
			{
				NetworkNode networkNode = node as NetworkNode ?? node.OwnerDSP;
				if (networkNode != null && networkNode.IsSummitD)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The set's netlist line for the DSP: the stored values of the linked properties of the
		/// blocks on that DSP, PSETn={addr:BLOCKid.prop=value,...};
		/// </summary>
		public override string SerializeNetList(NetworkNode ownerDSP)
		{
			if (ownerDSP == null || !HasRemote())
				return string.Empty;

			List<string> entries = new List<string>();
			foreach (RemoteProperty remote in GetRemoteProperties())
			{
				AbstractNode node = remote.SrcProperty != null ? remote.SrcProperty.OwnerNode : null;
				if (node == null || node.NetworkNode == null || (node.OwnerDSP != ownerDSP && node != ownerDSP))
					continue;
				entries.Add(node.NetworkNode.AddressIndex + ":" + node.GetNetListNodeName() + node.GetNetListID()
					+ "." + remote.SrcProperty.Name + "=" + node.SerializeNetList(remote.SrcProperty, remote.GetValue()));
			}
			if (entries.Count == 0)
				return string.Empty;
			return SerializeNetList() + "={" + string.Join(",", entries.ToArray()) + "};";
		}

		#endregion

		#region Tree

		public override CreatorTreeNode CreateTreeNode()
		{
			return new ParameterSetTreeNode(this);
		}

		#endregion
	}
}
