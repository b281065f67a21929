using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using Northwoods.Go;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.RCGroups
{
	/// <summary>
	/// The state of an RC group changed (busy while its rooms are being set up).
	/// </summary>
	public class StateChangeEventArgs : EventArgs
	{
		public StateChangeEventArgs(RCGroup.RCGrpState state)
		{
			State = state;
		}

		public RCGroup.RCGrpState State { get; private set; }
	}

	/// <summary>
	/// A room combining group: the room controllers (CRR or GPRC blocks) of rooms that can be
	/// combined. The group numbers the rooms of its members and shares the background music
	/// routes of its GPRCs.
	/// </summary>
	public class RCGroup : PanelObject
	{
		public static readonly string PROP_GROUPING_TYPE = "groupType";
		public static readonly string NETLIST_NODE_NAME = "RCGROUP";

		public enum RCGrpState
		{
			Idle,
			Busy
		}

		public event EventHandler<StateChangeEventArgs> StateChanged;

		private RCGrpState _state = RCGrpState.Idle;

		public RCGroup(PanelObjectInfo info, int index)
			: base(info, index)
		{
			AllowMultiControlLink = true;
		}

		public override string TitleString
		{
			get { return "RC Group"; }
		}

		public override string GetNetListNodeName()
		{
			return NETLIST_NODE_NAME;
		}

		public RCGrpState State
		{
			get { return _state; }
			set
			{
				if (_state == value)
					return;
				_state = value;
				if (StateChanged != null)
					StateChanged(this, new StateChangeEventArgs(value));
			}
		}

		/// <summary>The first member: the block whose type the other members must have.</summary>
		public AbstractNode GetGroupBaseObject()
		{
			return GetRemoteOwners().OfType<AbstractNode>().FirstOrDefault();
		}

		/// <summary>The members of one block type.</summary>
		public List<T> GetSameTypesInThisGroup<T>() where T : AbstractNode
		{
			return GetRemoteOwners().OfType<T>().ToList();
		}

		/// <summary>Only room controllers of the same type as the first member may join.</summary>
		public override bool CanLink(ICreatorObject srcObj)
		{
			if (!(srcObj is CRR) && !(srcObj is GPRC))
				return false;
			AbstractNode baseObj = GetGroupBaseObject();
			if (baseObj != null && baseObj.GetType() != srcObj.GetType())
				return false;
			return base.CanLink(srcObj);
		}

		/// <summary>
		/// A room controller joins the group with the group's number and the smallest room
		/// number (1 to 6) that no other member has.
		/// </summary>
		public override void AddRemoteObject(object srcObj)
		{
			base.AddRemoteObject(srcObj);
			AbstractNode node = srcObj as AbstractNode;
			if (node == null || !ContainsNode(node))
				return;
			node.GetProperty(CRR.PROP_RC_GROUP_NUMBER).SetValue(Index);
			int roomNumber = (int)node.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue();
			List<int> used = GetRemoteOwners().OfType<AbstractNode>().Where(n => n != node)
				.Select(n => (int)n.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue()).ToList();
			if (roomNumber < 1 || used.Contains(roomNumber))
				node.GetProperty(CRR.PROP_ROOM_NUMBER).SetValue(Enumerable.Range(1, 6).First(n => !used.Contains(n)));
		}

		/// <summary>A room controller that leaves the group keeps no group or room number.</summary>
		public override void RemoveRemoteObject(object remoteObject)
		{
			base.RemoveRemoteObject(remoteObject);
			AbstractNode node = remoteObject as AbstractNode;
			if (node != null && !ContainsNode(node))
				LeaveGroup(node);
		}

		public override void ClearRemoteObject()
		{
			AbstractNode[] members = GetRemoteOwners().OfType<AbstractNode>().ToArray();
			base.ClearRemoteObject();
			foreach (AbstractNode node in members)
				LeaveGroup(node);
		}

		private void LeaveGroup(AbstractNode node)
		{
			if (node is GPRC)
			{
				((GPRC)node).ClearRCGroupProperty();
				return;
			}
			foreach (string name in new[] { CRR.PROP_RC_GROUP_NUMBER, CRR.PROP_ROOM_NUMBER })
			{
				if (node.GetProperty(name) != null)
					node.GetProperty(name).SetValue(0);
			}
		}

		/// <summary>The entry of the RC groups panel, with its menu.</summary>
		public override CreatorTreeNode CreateTreeNode()
		{
			return new Norvivex.Creator.Tree.RCGroupTreeNode(this);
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
				dialog.ShowDialog(IDEForm.Instance);
		}

		public void DoClear(bool isQuery)
		{
			if (!CanClear())
				return;
			if (isQuery && !Ask("clear"))
				return;
			IDEForm.Instance.RCProjectGroups.Clear(this);
		}

		public void DoDelete(bool isQuery)
		{
			if (!CanDelete())
				return;
			if (isQuery && !Ask("delete"))
				return;
			ClearRemoteObject();
			IDEForm.Instance.RCProjectGroups.Remove(this);
		}

		/// <summary>Shows the new room number in a room's number control of the layout.</summary>
		public void SetNewRoomNumberForContentControl(AbstractNode roomController, ContentControl control, int roomNumber)
		{
			if (control == null)
				return;
			TextBlock text = control.Content as TextBlock;
			if (text != null)
				text.Text = roomNumber.ToString();
		}

		/// <summary>Renumbers the rooms of the member that a file left with gaps in its numbers.</summary>
		public void RenumberRoomsForDeserializer(Tuple<RCGroup, AbstractNode> item)
		{
			if (item == null)
				return;
			State = RCGrpState.Busy;
			try
			{
				if (item.Item2 is CRR)
					((CRR)item.Item2).RenumberCrrRoomsForDeserializer(this);
				else if (item.Item2 is GPRC)
					((GPRC)item.Item2).RenumberGprcRoomsForDeserializer(this);
			}
			finally
			{
				State = RCGrpState.Idle;
			}
		}

		/// <summary>
		/// Gives every GPRC of the group the background music of the first one: a GPRC without a
		/// BGM route gets a route transmitter fed by the same receiver, linked to its BGM inputs.
		/// </summary>
		public void SetBgmAudioRoutes(GPRC firstGprc)
		{
			if (firstGprc == null)
				return;
			AudioRouteTx baseTx = firstGprc.FindAudioRouteConnectedToBgmPort();
			AudioRouteRx rx = baseTx != null ? baseTx.PeerRx : null;
			if (rx == null)
				return;
			foreach (GPRC gprc in GetSameTypesInThisGroup<GPRC>())
			{
				if (gprc == firstGprc || gprc.FindAudioRouteConnectedToBgmPort() != null || gprc.OwnerDSP == null)
					continue;
				var audioRouteManager = gprc.OwnerDSP.expansionCardManager.audioRouteManager;
				if (audioRouteManager == null)
					continue;
				AudioRouteTx tx = audioRouteManager.CreateTX(rx, GPRC.LBL_BGM_INPUT + " ");
				if (tx != null)
					DoLinkTxToGprcBgm(tx, gprc);
			}
		}

		/// <summary>Links two ports in the view of a DSP with a plain orthogonal wire.</summary>
		public static void CreateLink(NodePort fromPort, NodePort toPort, CompositeView view)
		{
			if (fromPort == null || toPort == null || view == null)
				return;
			GraphLink link = new GraphLink()
			{
				Orthogonal = true,
				Style = GoStrokeStyle.RoundedLineWithJumpOvers,
				FromPort = fromPort,
				ToPort = toPort
			};
			view.GraphDoc.LinksLayer.Add(link);
		}

		/// <summary>Links the outputs of a route transmitter to the BGM inputs of a GPRC, port by port.</summary>
		public static void DoLinkTxToGprcBgm(AudioRouteTx tx, GPRC gprc)
		{
			if (tx == null || gprc == null || gprc.OwnerDSP == null)
				return;
			int bgmIndex = gprc.GetBgmInputIndex();
			if (bgmIndex < 0)
				return;
			NodePort[] txPorts = tx.GetRightPorts();
			NodePort[] gprcPorts = gprc.GetLeftPorts();
			for (int i = 0; i < txPorts.Length && bgmIndex + i < gprcPorts.Length; i++)
			{
				NodePort toPort = gprcPorts[bgmIndex + i];
				if (toPort.Links.OfType<GraphLink>().Any(l => l.FromAbstractNode == tx))
					continue;
				CreateLink(txPorts[i], toPort, gprc.OwnerDSP.CompositeView);
			}
		}

		/// <summary>Removes the background music routes that fed a GPRC that is being removed.</summary>
		public static void RemoveAudioRoutes(GPRC gprc)
		{
			if (gprc == null)
				return;
			AudioRouteTx tx = gprc.FindAudioRouteConnectedToBgmPort();
			if (tx != null)
				tx.Remove();
		}
	}
}
