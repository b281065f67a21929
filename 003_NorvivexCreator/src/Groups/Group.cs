/*
 * Collects audio nodes into a numbered group and keeps their settings in step. Input, Output and
 * Gain nodes share one group level and mute: each stores its offset from the group level in
 * m_TableDifference, and changing Level or Mute rewrites every linked property, raises
 * GroupChanged and, when online, sends one command through the main ESP. For other node types, a
 * property change on one member is copied to the other members of the same type through
 * OnNodePropertyChanged. The same class saves the group to the XML project, writes and parses the
 * net-list line for devices, and drives the tree view, drag-and-drop, context menu and dialogs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Runtime.CompilerServices;
using Northwoods.Go;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;
using Norvivex.Creator.View;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;

namespace Norvivex.Creator.Groups
{
	public class Group : PanelObject
	{

		#region Enumerations

		/// <summary>
		/// The numeric values are written by Serialize and SerializeForNetList and read back by
		/// DeserializeProp, so reordering the members changes what saved files and net lists mean.
		/// </summary>
		public enum GROUPING_TYPE
		{
			Both,
			Fader,
			Mute,
			None
		}

		#endregion //Enumerations

		#region Events

		/// <summary>
		/// Static handlers shared by every group; they are raised only from the context menu
		/// handlers OnClear and OnDelete, which leave the actual work to the subscribers.
		/// </summary>
		private static GroupContextEventHandler groupClearContext;
		private static GroupContextEventHandler groupDeleteContext;
		private GroupEventHandler groupNodeAdded;
		private GroupEventHandler groupNodeChanged;
		private GroupEventHandler groupNodeRemoved;
		private GroupEventHandler groupCreated;
		private GroupEventHandler groupChanged;
		private GroupEventHandler groupDeleted;
		private GroupEventHandler groupRenamed;

		#endregion //Events

		#region Variables
		/// <summary>
		/// Lazily built type lists, shared by all Group instances once created.
		/// </summary>
		private static ArrayList levelNodeList = null;
		private static ArrayList strictTypeList = null;
		protected static ArrayList connectableTypeList = null;
		/// <summary>
		/// Combined with the group index to name the group in device strings, e.g. index 3 gives
		/// "GROUP3=".
		/// </summary>
		protected string PREFIX = "GROUP";
		/// <summary>
		/// While true, NotifyChangeLinkEvent does not recompute node offsets, so level writes made
		/// by the group itself keep the offsets stored in m_TableDifference.
		/// </summary>
		private bool m_bLockUpdateDifference = false;
		/// <summary>
		/// Maps each level node to its own level minus the group level, as recorded when the node
		/// was added or last changed on its own.
		/// </summary>
		private Hashtable m_TableDifference = null;
		/// <summary>
		/// Guard that makes nested calls of SetPropertyValue return while one copy pass is running.
		/// </summary>
		private bool isUpdating = false;
		/// <summary>
		/// These four defaults are restored by the GroupBaseNode setter when the base node's range
		/// cannot be parsed.
		/// </summary>
		private double viewMinimum = -60;
		private double viewMaximum = 12;
		private double minimum = -999;
		private double maximum = 12;

		/// <summary>
		/// First node of the group; it decides which nodes are compatible and supplies the level
		/// range.
		/// </summary>
		private AbstractNode groupBaseNode = null;
		private GROUPING_TYPE groupingType = GROUPING_TYPE.None;
		private double stepSize = 0.5;
		private double level = 0;
		private bool mute = false;
		private GroupSelectionForm selectionForm = null;
		private SetPropertiesDlg setPropDlg = null;
		private MasterFader masterFader = null;
		#endregion //Variables

		#region Constructors/Destructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public Group() : base()
		{
			SetRemoteEventHandler();
			m_TableDifference = new Hashtable();
		}

		/// <summary>
		/// Sets the name field directly, so unlike the Name setter it raises no rename event and
		/// does not set the change flag.
		/// </summary>
		public Group(string name):this()
		{
			this.name = name;
		}

		/// <summary>
		/// InitName goes through the Name setter, so this constructor also sets the change flag;
		/// index 3 yields "Group 3".
		/// </summary>
		public Group(int index):this()
		{
			this.Index = index;
			InitName();
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~Group()
		{
			ClearRemoteEventHandler();
		}
		#endregion //Constructors/Destructors

		/// <summary>
		/// Synchronized accessors lock on the type for the static events and on the instance for
		/// the instance events, so concurrent subscriptions cannot lose a delegate.
		/// </summary>
		public static event GroupContextEventHandler GroupClearContext
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{ groupClearContext = (GroupContextEventHandler)System.Delegate.Combine(groupClearContext, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupClearContext = (GroupContextEventHandler)System.Delegate.Remove(groupClearContext, value); }
		}
		public static event GroupContextEventHandler GroupDeleteContext
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupDeleteContext = (GroupContextEventHandler)System.Delegate.Combine(groupDeleteContext, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupDeleteContext = (GroupContextEventHandler)System.Delegate.Remove(groupDeleteContext, value); }
		}
		public event GroupEventHandler GroupNodeAdded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupNodeAdded = (GroupEventHandler)System.Delegate.Combine(groupNodeAdded, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupNodeAdded = (GroupEventHandler)System.Delegate.Remove(groupNodeAdded, value); }
		}
		public event GroupEventHandler GroupNodeChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupNodeChanged = (GroupEventHandler)System.Delegate.Combine(groupNodeChanged, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupNodeChanged = (GroupEventHandler)System.Delegate.Remove(groupNodeChanged, value); }
		}
		public event GroupEventHandler GroupNodeRemoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupNodeRemoved = (GroupEventHandler)System.Delegate.Combine(groupNodeRemoved, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupNodeRemoved = (GroupEventHandler)System.Delegate.Remove(groupNodeRemoved, value); }
		}
		public event GroupEventHandler GroupCreated
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupCreated = (GroupEventHandler)System.Delegate.Combine(groupCreated, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupCreated = (GroupEventHandler)System.Delegate.Remove(groupCreated, value); }
		}
		public event GroupEventHandler GroupChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupChanged = (GroupEventHandler)System.Delegate.Combine(groupChanged, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupChanged = (GroupEventHandler)System.Delegate.Remove(groupChanged, value); }
		}
		public event GroupEventHandler GroupDeleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupDeleted = (GroupEventHandler)System.Delegate.Combine(groupDeleted, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupDeleted = (GroupEventHandler)System.Delegate.Remove(groupDeleted, value); }
		}
		public event GroupEventHandler GroupRenamed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { groupRenamed = (GroupEventHandler)System.Delegate.Combine(groupRenamed, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { groupRenamed = (GroupEventHandler)System.Delegate.Remove(groupRenamed, value); }
		}


		/// <summary>
		/// Only Both and Fader get display names; Mute and None fall back to the enum name.
		/// </summary>
		public static string TypeToString(GROUPING_TYPE type)
		{
			switch (type)
			{
				case GROUPING_TYPE.Both:
					return "Level + Mute";
				case GROUPING_TYPE.Fader:
					return "Level";
				default:
					return type.ToString();
			}
		}

		/// <summary>
		/// Inverse of TypeToString; any other string must be an exact enum name, or Enum.Parse
		/// throws.
		/// </summary>
		public static GROUPING_TYPE StringToType(string str)
		{
			switch (str)
			{
				case "Level + Mute":
					return GROUPING_TYPE.Both;
				case "Level":
					return GROUPING_TYPE.Fader;
				default:
					return (GROUPING_TYPE) Enum.Parse(typeof(GROUPING_TYPE), str);
			}
		}

		/// <summary>
		/// Used in pairs around SetLevelValueForLinks, see m_bLockUpdateDifference.
		/// </summary>
		public void LockUpdateDifference()
		{
			m_bLockUpdateDifference = true;
		}

		public void UnLockUpdateDifference()
		{
			m_bLockUpdateDifference = false;
		}
		#region Accessor Methods

		/// <summary>
		/// Copies one changed property from srcNode to every other member of exactly the same type.
		/// Name is skipped so each node keeps its own name. The isUpdating flag, reset in finally
		/// even on exceptions, makes any change events raised by these writes return immediately
		/// instead of cascading through the group.
		/// </summary>
		private void SetPropertyValue(AbstractNode srcNode, string bankName, string propName, object propValue)
		{
			if (isUpdating) return;
			if (srcNode == null || bankName == null || propName == null || propName == "Name") return;
			try
			{
				isUpdating = true;
				foreach (AbstractNode node in Nodes)
				{
					if (node == null || srcNode == node || node.GetType() != srcNode.GetType()) continue;
					if (node[bankName, propName] != propValue)
						node[bankName, propName] = propValue;
				}
			}
			finally
			{
				isUpdating = false;
			}
		}

		/// <summary>
		/// Scans every group in the project and returns the first one holding the node, or null;
		/// callers use it so a non-level node can belong to only one group.
		/// </summary>
		private static Group HasNodeInGroups(AbstractNode anode)
		{
			for (int i = 0; i < AppProject.Instance.GROUPS.Count; i++)
			{
				Group group = AppProject.Instance.GROUPS[i];
				if (group != null && group.ContainsNode(anode)) return group;
			}
			return null;
		}
		/// <summary>
		/// The view range cannot invert: with ViewMaximum 12, setting 20 stores 12.
		/// </summary>
		[BrowsableAttribute(false)]
		public double ViewMinimum
		{
			get
			{
				return this.viewMinimum;
			}
			set
			{
				if (this.viewMinimum == value) return;
				if (viewMaximum < value) { this.viewMinimum = viewMaximum; return; }
				this.viewMinimum = value;
			}
		}

		[BrowsableAttribute(false)]
		public double ViewMaximum
		{
			get
			{
				return this.viewMaximum;
			}
			set
			{
				if (this.viewMaximum == value) return;
				if (viewMinimum > value) { this.viewMaximum = viewMinimum; return; }
				this.viewMaximum = value;
			}
		}

		/// <summary>
		/// Minimum is clamped to Maximum and Level is raised to the new minimum; that goes through
		/// the Level setter, so linked nodes move with it unless the group is mute-only.
		/// </summary>
		[BrowsableAttribute(false)]
		public double Minimum
		{
			get
			{
				return this.minimum;
			}
			set
			{
				if (this.minimum == value) return;
				if (maximum < value) this.minimum = maximum; else this.minimum = value;
				if (this.Level < this.minimum) this.Level = this.minimum;
			}
		}

		/// <summary>
		/// Mirror of Minimum: clamped to at least Minimum, and Level is lowered when above the new
		/// maximum.
		/// </summary>
		[BrowsableAttribute(false)]
		public double Maximum
		{
			get
			{
				return this.maximum;
			}
			set
			{
				if (this.maximum == value) return;
				if (minimum > value) this.maximum = minimum; else this.maximum = value;
				if (this.Level > this.maximum) this.Level = this.maximum;
			}
		}

		/// <summary>
		/// Rebuilt on every read from the link owners, keeping only AbstractNode instances, so
		/// callers get a fresh array each time.
		/// </summary>
		[BrowsableAttribute(false)]
		public AbstractNode[] Nodes
		{
			get
			{

				ArrayList list = new ArrayList();
				ManagedObject[] mobjs = GetLinkOwners();
				foreach (ManagedObject mobj in mobjs)
				{
					if (mobj is AbstractNode)
						list.Add(mobj);
				}
				return (AbstractNode[])list.ToArray(typeof(AbstractNode));
			}
		}

		/// <summary>
		/// Setting a base node reads the range of its first LEVEL-kind linked property. Minimum is
		/// set before Maximum, so clamping applies in that order: with the current maximum at 12, a
		/// config range of 15 to 30 stores a Minimum of 12, then a Maximum of 30. If any of the
		/// five values fails to parse, all five return to the defaults.
		/// </summary>
		[BrowsableAttribute(false)]
		public AbstractNode GroupBaseNode
		{
			get
			{
				return this.groupBaseNode;
			}
			set
			{
				if (GroupBaseNode == value) return;
				this.groupBaseNode = value;
				PropertyModel[] modleArray;
				modleArray = GetLinksOf(value);

				foreach (PropertyModel model in modleArray)
				{
					if (model.Target is AbstractNode && model.Bank != null && model.PropertyName != null)
					{
						AbstractNode node = (AbstractNode)model.Target;
						if (node.GetPropertyValueKind(model.Bank, model.PropertyName) == AbstractNode.VALUE_KIND.LEVEL)
						{
							PropertyConfig config = node.GetPropertyConfig(model.Bank, model.PropertyName);
							try
							{
								this.Minimum = Double.Parse(config.MinValue);
								this.Maximum = Double.Parse(config.MaxValue);
								this.ViewMinimum = Double.Parse(config.ViewMinValue);
								this.ViewMaximum = Double.Parse(config.ViewMaxValue);
								this.StepSize = Double.Parse(config.ValueStep);
							}
							catch (Exception)
							{
								this.Minimum = -999;
								this.Maximum = 12;
								this.ViewMinimum = -60;
								this.ViewMaximum = 12;
								this.StepSize = 0.5;
							}
							// Only the first level property is used.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// GROUP_CHANGED is raised only when the value really changes.
		/// </summary>
		[ReadOnly(true), CategoryAttribute("Group Properties")]
		public GROUPING_TYPE GroupingType
		{
			get
			{
				return this.groupingType;
			}
			set
			{
				if (this.groupingType == value) return;
				this.groupingType = value;
				if (this.groupChanged != null)
					groupChanged(this, new GroupEventArgs(GroupEventType.GROUP_CHANGED));
			}
		}

		/// <summary>
		/// Unlike GroupingType, every assignment raises GROUP_CHANGED, even with an unchanged
		/// value.
		/// </summary>
		[ReadOnly(true), CategoryAttribute("Group Properties")]
		public double StepSize
		{
			get
			{
				return this.stepSize;
			}
			set
			{
				this.stepSize = value;
				if (this.groupChanged != null)
					groupChanged(this, new GroupEventArgs(GroupEventType.GROUP_CHANGED));
			}
		}

		[CategoryAttribute("Group Properties")]
		public double Level
		{
			get
			{
				return this.level;
			}
			set
			{
				SetMasterFaderLevel(value, false);
			}
		}

		/// <summary>
		/// With force set, the value is only stored and announced: no clamping, nothing written to
		/// linked nodes and nothing sent to devices. Otherwise a mute-only group ignores level
		/// changes, and the value is clamped to Minimum..Maximum before the offset is applied.
		/// </summary>
		public void SetMasterFaderLevel(double value, bool force)
		{
			if (force)
			{
				if (this.level == value) return;
				this.level = value;
				if (this.groupChanged != null)
					groupChanged(this, new GroupEventArgs(GroupEventType.GROUP_LEVEL_CHANGED));
				return;
			}
			if (this.GroupingType == GROUPING_TYPE.Mute) return;

			if (this.level == value) return;
			if (value > Maximum) value = Maximum; else if (value < Minimum) value = Minimum;

			// While online, one group command goes out from the main device once all linked
			// values are updated.
			// The offset is applied to every linked level, so each node keeps its own distance
			// from the group level. Example: group at 0, new value -6 gives offset -6; a node
			// stored 3 above the group lands at -3.
			double offset = value - level;
			// The lock keeps the writes below from rebuilding the offsets through
			// NotifyChangeLinkEvent; without it each node's offset would be recomputed against the
			// old group level.
			LockUpdateDifference();
			SetLevelValueForLinks(offset);
			UnLockUpdateDifference();
			if (this.groupChanged != null)
				groupChanged(this, new GroupEventArgs(GroupEventType.GROUP_LEVEL_CHANGED));
			// Group Command Send per each esp connected.
			if (General.IDEForm.App.m_OnlineMode)
			{
				// The message uses the updated level with invariant culture, so the separator is
				// always a dot: index 3 and level -6.25 give "GROUP3=-6.25;".
				AbstractNode[] esps = General.IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP));
				foreach (AbstractNode anode in esps)
				{
					ESP wesp = (ESP)anode;
					// Only main esp can send, as "GROUPn=value;"
					if (wesp.IsMainESP)
						wesp.SendModuleParameterReq(PREFIX + index + "=" + level.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture) + ";");
				}
			}

		}

		[CategoryAttribute("Group Properties")]
		public bool Mute
		{
			get
			{
				return this.mute;
			}
			set
			{
				SetMasterFaderMute(value, false);
			}
		}

		/// <summary>
		/// With force set, the value is only stored and announced. Otherwise a level-only group
		/// ignores mute, and the non-forced path has no equality check, so every call rewrites
		/// linked nodes and raises the event. Online, the main ESP sends "O" for muted and "F" for
		/// unmuted, e.g. "GROUP3=O;".
		/// </summary>
		public void SetMasterFaderMute(bool value, bool force)
		{
			if (force)
			{
				if (this.mute == value) return;
				this.mute = value;
				if (this.groupChanged != null)
					groupChanged(this, new GroupEventArgs(GroupEventType.GROUP_MUTE_CHANGED));
				return;
			}
			if (this.GroupingType == GROUPING_TYPE.Fader) return;
			this.mute = value;
			SetMuteValueForLinks(value);
			if (this.groupChanged != null)
				groupChanged(this, new GroupEventArgs(GroupEventType.GROUP_MUTE_CHANGED));
			// Group Command Send per each esp connected.
			if (General.IDEForm.App.m_OnlineMode)
			{
				AbstractNode[] esps = General.IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP));
				foreach (AbstractNode anode in esps)
				{
					ESP wesp = (ESP)anode;
					// Only main esp can send, as "GROUPn=value;"
					if (wesp.IsMainESP)
						wesp.SendModuleParameterReq(PREFIX + index + "=" + (this.Mute ? "O" : "F") + ";");
				}
			}

		}

		/// <summary>
		/// Adds the increment to the group level, then sets every linked LEVEL property to group
		/// level plus that node's stored offset, clamped to the property's own range. Example:
		/// group level -6, offset +3, maximum 12 gives -3; an offset of +20 gives 14, clamped to
		/// 12. Nodes with no stored offset get the group level itself.
		/// </summary>
		public void SetLevelValueForLinks(double incrementValue)
		{

			this.level += incrementValue;

			foreach (AbstractNode node in Nodes)
			{
				PropertyModel[] modleArray;
				modleArray = GetLinksOf(node);

				foreach (PropertyModel model in modleArray)
				{
					if (model.Target is AbstractNode && model.Bank != null && model.PropertyName != null)
					{
						AbstractNode targetNode = (AbstractNode)model.Target;
						if (targetNode.GetPropertyValueKind(model.Bank, model.PropertyName) == AbstractNode.VALUE_KIND.LEVEL)
						{
							if (targetNode[model.PropertyName] is string || targetNode[model.PropertyName] is Double)
							{
								PropertyConfig config = null;
								Double maxValue;
								Double minValue;
								double levelValue;

								// The range is read from the node's active bank, not from the bank
								// named in the link.
								config = targetNode.GetPropertyConfig(targetNode.ActiveBank.Name, model.PropertyName);				//Find Min/Max Value for Level Property
								if (config != null)
								{
									try
									{
										minValue = Double.Parse(config.MinValue);
									}
									catch (Exception)
									{
										minValue = -999;
									}
									// A minimum of -999, whether configured or used after a parse
									// failure, is replaced by -60 for clamping.
									if (minValue == -999)
										minValue = -60;
									maxValue = Double.Parse(config.MaxValue);
								}
								else
								{
									maxValue = 12;
									minValue = -60;
								}
								levelValue = this.Level;
								if (m_TableDifference[targetNode] != null)
									levelValue += (double)m_TableDifference[targetNode];
								if (levelValue > maxValue)
									levelValue = maxValue;
								else if (levelValue < minValue)
									levelValue = minValue;
								if (targetNode[model.PropertyName] is Double)
									targetNode[model.PropertyName] = levelValue;
								else
									targetNode[model.PropertyName] = String.Format("{0:F1}", levelValue);        //!!Note: String value should be formated for passing the serliaztion step!!
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only bool-valued MUTE properties are written; other kinds are left unchanged.
		/// </summary>
		public void SetMuteValueForLinks(bool muteValue)
		{
			foreach (AbstractNode node in Nodes)
			{
				PropertyModel[] modleArray;
				modleArray = GetLinksOf(node);

				foreach (PropertyModel model in modleArray)
				{
					if (model.Target is AbstractNode && model.Bank != null && model.PropertyName != null)
					{
						AbstractNode targetNode = (AbstractNode)model.Target;
						if (targetNode.GetPropertyValueKind(model.Bank, model.PropertyName) == AbstractNode.VALUE_KIND.MUTE)
						{
							if (targetNode[model.PropertyName] is bool)
								targetNode[model.PropertyName] = muteValue;
						}
					}
				}
			}
		}


		/// <summary>
		/// Renaming is announced as GROUP_RENAMED on the GroupChanged event and marks the project
		/// as changed.
		/// </summary>
		[CategoryAttribute("Group Properties")]
		public override string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				if (this.name == value)
					return;
				this.name = value;			//PanelObject::Name
				if (groupChanged != null)
					groupChanged(this, new GroupEventArgs(GroupEventType.GROUP_RENAMED));

				IDEForm.SetChangeFlag(true);
			}
		}
		#endregion //Accessor Methods

		#region Public Methods
		/// <summary>
		/// An empty group's tree node cannot be dragged; the read-only Property branch is added
		/// only when the base node is a level type.
		/// </summary>
		public override ManagedTreeNode GetTreeList(PropertyModel prop)
		{
			ManagedTreeNode result = base.GetTreeList(prop);
			if (result == null || GetLinkOwners().Length < 1)
			{
				if (result != null) result.SupportsDrag = false;
				return result;
			}
			if (GroupBaseNode != null && IsLevelNode(GroupBaseNode))
			{
				// Create Property Node
				ManagedTreeNode propNode = CreateGroupPropertyTreeNode();
				if (propNode == null)
					return result;
				// Add Property Node
				result.Nodes.Add(propNode);
			}
			return result;
		}

		/// <summary>
		/// Nodes that sit inside an ESP, except Technic nodes, are placed under a tree node for
		/// that ESP, which is reused if already present. Every created tree node's model carries
		/// this group as "srcNode", and a node already shown under the target is not added twice.
		/// </summary>
		protected override void AddAbstractTreeNode(ManagedTreeNode targetTree, PropertyModel link)
		{
			if (targetTree == null || link == null || link.Target == null || !(link.Target is AbstractNode)) return;
			AbstractNode targetNode = (AbstractNode)link.Target;

			if (targetNode.ParentESP != null && !(targetNode is Technic))
			{
				ManagedTreeNode targetESPNode = null;
				ManagedObject espProperties = null;
				ManagedTreeNode[] nodeArray = ManagedTreeView.FindTreeNodesWithTarget(targetTree.Nodes, targetNode.ParentESP);

				if (nodeArray.Length > 0)
					targetESPNode = nodeArray[0];
				espProperties = new PropertyModel(targetNode.ParentESP);
				((PropertyModel)espProperties)["srcNode"] = this;
				if (targetESPNode == null)
				{
					targetESPNode = CreateESPTreeNode(targetNode.ParentESP, espProperties);
					if (targetESPNode != null)
						targetTree.Nodes.Add(targetESPNode);
				}
				if (targetESPNode == null) return;
				targetTree = targetESPNode;
			}
			ManagedTreeNode abstractNode = null;
			ManagedObject properties = null;
			ManagedTreeNode[] abstractArray = ManagedTreeView.FindTreeNodesWithTarget(targetTree.Nodes, targetNode);

			if (abstractArray.Length > 0)
				abstractNode = abstractArray[0];
			properties = new PropertyModel(targetNode);
			((PropertyModel)properties)["srcNode"] = this;
			if (abstractNode == null)
			{
				abstractNode = CreateAbstractTreeNode(targetNode, properties, link);
				if (abstractNode != null)
					targetTree.Nodes.Add(abstractNode);
			}
		}

		protected override bool AddRemoteObject(object remoteHandler)
		{
			return AddRemoteObjectWithDlg(remoteHandler, true);
		}

		/// <summary>
		/// Accepts a tree node or a node. The checks run in this order: type compatibility with the
		/// base node; a non-level node already in any group, this one included, is refused; and for
		/// the first level node, with withDlg set, the properties dialog must return OK. The base
		/// node is set before the base add and restored if that add fails.
		/// </summary>
		bool AddRemoteObjectWithDlg(object remoteHandler, bool withDlg)
		{
			AbstractNode anode = null;

			if (remoteHandler is ManagedTreeNode)
			{
				ManagedTreeNode mnode = (ManagedTreeNode)remoteHandler;
				if (mnode.OwnerObject is AbstractNode)
					anode = (AbstractNode)mnode.OwnerObject;
			}
			else if (remoteHandler is AbstractNode)
				anode = (AbstractNode)remoteHandler;

			if (anode == null) return false;
			// check compatiblity
			if (!IsCompatible(GroupBaseNode, anode)) return false;
			// check if the node is already in another group
			if (!IsLevelNode(anode) && HasNodeInGroups(anode) != null) return false;

			// if first node added, create master fader
			if (withDlg && GroupBaseNode == null && IsLevelNode(anode) && ShowEditPropertiesDlg() != DialogResult.OK)
				return false;
			AbstractNode temp = GroupBaseNode;
			// set GroupBaseNode, if it is not set. This works when AddNode is called
			if (GroupBaseNode == null) GroupBaseNode = anode;

			if (!base.AddRemoteObject(remoteHandler))
			{
				GroupBaseNode = temp;
				return false;
			}
			if (IsLevelNode(anode))
			{
				PropertyModel[] links = GetLinksOf(anode);

				foreach (PropertyModel link in links)
				{
					if (link.PropertyName == "Level")
					{
						// Records the offset from the group level: node level -10 with group level
						// -4 stores -6.
						Double dLevel = (double)Double.Parse(anode["Level"].ToString());
						dLevel -= this.Level;
						this.m_TableDifference[anode] = dLevel;
					}
				}
			}
			else
			{
				// A new non-level member first takes every property of the base node except Name,
				// then is subscribed so later changes are copied to the group.
				if (GroupBaseNode != anode)
				{
					foreach (string strPropertyName in GroupBaseNode.PropertyNames)
					{
						if (strPropertyName == null || strPropertyName == "Name") continue;
						anode[strPropertyName] = GroupBaseNode[strPropertyName];
					}
				}
				anode.NodePropertyValueChanged += new NodeEventHandler(OnNodePropertyChanged);
			}
			return true;
		}

		/// <summary>
		/// Refreshes the stored offset of an Input, Output or Gain node whose Level changed on its
		/// own; nodes without a stored offset are left untouched.
		/// </summary>
		public void OnChangeLinkedValue(AbstractNode ANode, string strPropertyName)
		{
			if((ANode is Input) || (ANode is Output) || (ANode is Gain))
			{
				PropertyModel[] linkArray = GetLinksOf(ANode);
				foreach(PropertyModel prop in linkArray)
				{
					if(prop.PropertyName == "Level"  && this.m_TableDifference[ANode] != null)
					{
						Double fLevel = Double.Parse(ANode["Level"].ToString());
						fLevel -= this.Level;
						this.m_TableDifference[ANode] = fLevel;
					}
				}
			}
		}
		private void InitName()
		{
			this.Name = "Group " + this.index;
		}

		/// <summary>
		/// Returns whether this group contains the node or not.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public bool ContainsNode(AbstractNode node)
		{
			// Membership is a key lookup in the base class link table.
			return linksHashtable.ContainsKey(node);
		}

		/// <summary>
		/// Exact type match, so subclasses of Input, Output or Gain do not count as level nodes.
		/// </summary>
		public bool IsLevelNode(AbstractNode node)
		{
			if (node == null) return false;
			Type type = node.GetType();

			ArrayList nodeList = GetLevelNodeList();

			if (nodeList.Contains(type))
				return true;
			else
				return false;
		}

		private ArrayList GetLevelNodeList()
		{
			if (levelNodeList != null) return levelNodeList;

			ArrayList nList = new ArrayList();
			nList.Add(typeof(Input));
			nList.Add(typeof(Output));
			nList.Add(typeof(Norvivex.Creator.Nodes.Gain));
			levelNodeList = nList;
			return levelNodeList;
		}

		/// <summary>
		/// For these types, being the same class is not enough; StrictEqualsType also requires an
		/// equal type_number.
		/// </summary>
		private ArrayList GetStrictTypeList()
		{
			if (strictTypeList != null) return strictTypeList;

			ArrayList nList = new ArrayList();
			nList.Add(typeof(Crossover));
			nList.Add(typeof(SpeakerEQ));
			nList.Add(typeof(ParametricEQ));
			nList.Add(typeof(Norvivex.Creator.Nodes.Router));
			nList.Add(typeof(Delay));
			nList.Add(typeof(STDMixer));
			nList.Add(typeof(MatrixMixer));
			nList.Add(typeof(SGenerator));
			nList.Add(typeof(Compressor));
			nList.Add(typeof(Meter));
			nList.Add(typeof(Ducker));
			nList.Add(typeof(AGC));
			nList.Add(typeof(Gate));
			nList.Add(typeof(Norvivex.Creator.Nodes.SSelector));

			strictTypeList = nList;
			return strictTypeList;
		}

		private bool StrictEqualsType(AbstractNode baseNode, AbstractNode node)
		{
			if (baseNode == null || node == null) return false;

			if (node.GetType() == baseNode.GetType())
			{
				if (!GetStrictTypeList().Contains(node.GetType()))
					return true;
				else
				{
					if (node.type_number == baseNode.type_number)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Any node is compatible with a group that has no base node yet.
		/// </summary>
		public bool IsCompatible(AbstractNode baseNode, AbstractNode node)
		{
			if (baseNode == null) return true;
			return (this.StrictEqualsType(baseNode, node));
		}

		/// <summary>
		/// Removes every member one at a time through RemoveLink, then resets the name to "Group
		/// n".
		/// </summary>
		public void ClearAll()
		{
			ManagedObject[] mobjs = GetLinkOwners();
			foreach (ManagedObject mobj in mobjs)
			{
				AbstractNode anode = (AbstractNode)mobj;
				RemoveNode(anode);
			}
			this.InitName();
		}

		public bool AddNode(AbstractNode node)
		{
			return AddRemoteObject(node);
		}

		public void RemoveNode(AbstractNode node)
		{
			RemoveLink(node);
		}

		/// <summary>
		/// Offsets are cleared first, then all links go at once through RemoveRemoteObjectAll.
		/// </summary>
		public void RemoveAll()
		{
			m_TableDifference.Clear();
			RemoveRemoteObjectAll();
		}

		/// <summary>
		/// Non-level nodes are unsubscribed before the base removes the links; afterwards the
		/// master fader is closed and the base node and grouping type are reset.
		/// </summary>
		protected override void RemoveRemoteObjectAll()
		{
			ManagedObject[] mobjs = GetLinkOwners();
			foreach (ManagedObject mobj in mobjs)
			{
				if (!(mobj is AbstractNode)) continue;
				AbstractNode anode = (AbstractNode)mobj;
				if (!IsLevelNode(anode))
				{
					anode.NodePropertyValueChanged -= new NodeEventHandler(OnNodePropertyChanged);
				}
			}
			base.RemoveRemoteObjectAll();
			if (masterFader != null)
				masterFader.Close();
			this.GroupBaseNode = null;
			this.GroupingType = GROUPING_TYPE.None;
		}

		/// <summary>
		/// Drops the node's offset and subscription before unlinking. If the base node leaves, the
		/// first remaining node becomes the base, which reloads the level range from its config; if
		/// none remain, the group returns to type None and the master fader closes.
		/// </summary>
		protected override void RemoveLink(ManagedObject mobj)
		{
			m_TableDifference.Remove(mobj);
			if (mobj is AbstractNode)
			{
				AbstractNode anode = (AbstractNode)mobj;
				if (!IsLevelNode(anode))
					anode.NodePropertyValueChanged -= new NodeEventHandler(OnNodePropertyChanged);
			}

			base.RemoveLink(mobj);

			if (mobj == GroupBaseNode)
			{
				AbstractNode[] nodes = this.Nodes;
				if (nodes.Length > 0)
				{
					this.GroupBaseNode = nodes[0];
				}
				else
				{
					this.GroupBaseNode = null;
					this.GroupingType = GROUPING_TYPE.None;
					if (masterFader != null)
						masterFader.Close();
				}
			}
		}

		protected override void RemoveLink(ManagedObject owner, PropertyModel link)
		{
			base.RemoveLink(owner, link);
		}

		/// <summary>
		/// Forwards a member's property change so it is copied to the other members of the same
		/// type.
		/// </summary>
		public void OnNodePropertyChanged(AbstractNode node, NodeEventArgs args)
		{
			SetPropertyValue(node, args.EventTarget.Bank, args.EventTarget.PropertyName, args.EventTarget.Value);
		}

		/// <summary>
		/// Reuses the open form unless it was disposed, and keeps it on top.
		/// </summary>
		public void ShowGroupSlectionForm()
		{
			if (selectionForm == null || selectionForm.IsDisposed)
				selectionForm = new GroupSelectionForm(this);
			selectionForm.Show();
			selectionForm.Activate();
			selectionForm.TopMost = true;
		}

		public void CloseGruopSlectionForm()
		{
			if (selectionForm == null || selectionForm.IsDisposed) return;
			selectionForm.Close();
			selectionForm = null;
		}

		/// <summary>
		/// Modal; its result decides whether the first level node is accepted in
		/// AddRemoteObjectWithDlg.
		/// </summary>
		public DialogResult ShowEditPropertiesDlg()
		{
			if (setPropDlg == null || setPropDlg.IsDisposed)
				setPropDlg = new SetPropertiesDlg(this);
			return setPropDlg.ShowDialog();
		}

		/// <summary>
		/// Opens only for a non-empty group whose base node is a level type, reusing the window
		/// unless disposed.
		/// </summary>
		public void ShowMasterFaderDlg()
		{
			if (this.Nodes.Length < 1) return;

			// check if grouping type includes level
			if (!IsLevelNode(this.GroupBaseNode)) return;

			if (masterFader == null || masterFader.IsDisposed)
				masterFader = new MasterFader(this);
			masterFader.Show();
			masterFader.Activate();
		}

		public void CloseMasterFaderDlg()
		{
			if (masterFader == null || masterFader.IsDisposed) return;
			masterFader.Close();
			masterFader = null;
		}

		/// <summary>
		/// Builds read-only info rows for the tree: the type, the Level row only for Both or Fader
		/// (one decimal, e.g. "Level: \"-6.0\""), and the Mute row only for Both or Mute.
		/// </summary>
		public ManagedTreeNode CreateGroupPropertyTreeNode()
		{
			ManagedTreeNode propNode = new ManagedTreeNode("Property", null, this);
			propNode.SupportsContextMenu = false;
			propNode.SupportsDoubleClick = false;
			propNode.SupportsDelete = false;
			propNode.SupportsOpen = false;
			propNode.SupportsRename = false;
			propNode.SupportsDrag = false;
			propNode.SupportsDrop = false;

			// Add type info
			propNode.Nodes.Add(new ManagedTreeNode("GroupingType: \"" + TypeToString(this.GroupingType) + "\"", null, this));
			if (this.GroupingType == GROUPING_TYPE.Both || this.GroupingType == GROUPING_TYPE.Fader)
			{
				propNode.Nodes.Add(new ManagedTreeNode("Level: \"" + this.Level.ToString("0.0") + "\"", null, this));
			}
			if (this.GroupingType == GROUPING_TYPE.Both || this.GroupingType == GROUPING_TYPE.Mute)
			{
				propNode.Nodes.Add(new ManagedTreeNode("Mute: \"" + this.Mute + "\"", null, this));
			}

			foreach (ManagedTreeNode mnode in propNode.Nodes)
			{
				mnode.SupportsContextMenu = false;
				mnode.SupportsDoubleClick = false;
				mnode.SupportsDelete = false;
				mnode.SupportsOpen = false;
				mnode.SupportsRename = false;
				mnode.SupportsDrag = false;
				mnode.SupportsDrop = false;
				mnode.ForeColor = Color.BlueViolet;
			}

			return propNode;
		}

		public void NotifyCreated()
		{
			if (this.groupCreated != null)
			{
				GroupEventArgs args = new GroupEventArgs(GroupEventType.GROUP_CREATED);
				groupCreated(this, args);
			}
		}

		public void NotifyUpdated()
		{
			if (this.groupChanged != null)
			{
				GroupEventArgs args = new GroupEventArgs(GroupEventType.GROUP_UPDATED);
				groupChanged(this, args);
			}
		}

		public void NotifyDeleted()
		{
			if (this.groupDeleted != null)
			{
				GroupEventArgs args = new GroupEventArgs(GroupEventType.GROUP_DELETED);
				groupDeleted(this, args);
			}
		}

		public void UpdateGroup()
		{
			NotifyUpdated();
		}

		protected override void NotifyAddLinkEvent(ManagedObject mobj, PropertyModel link)
		{
			if (this.groupNodeAdded != null)
			{
				GroupEventArgs args = new GroupEventArgs(GroupEventType.ADD_NODE);
				args.TargetLink = link;
				args.TargetObject = mobj;
				groupNodeAdded(this, args);
			}
		}

		protected override void NotifyRemoveLinkEvent(ManagedObject mobj, PropertyModel link)
		{
			if (this.groupNodeRemoved != null)
			{
				GroupEventArgs args = new GroupEventArgs(GroupEventType.REMOVE_NODE);
				args.TargetLink = link;
				args.TargetObject = mobj;
				groupNodeRemoved(this, args);
			}
		}

		/// <summary>
		/// Offsets are refreshed only when GroupNodeChanged has a subscriber and the lock from
		/// LockUpdateDifference is off.
		/// </summary>
		protected override void NotifyChangeLinkEvent(ManagedObject mobj, PropertyModel link)
		{
			if (this.groupNodeChanged != null)
			{
				GroupEventArgs args = new GroupEventArgs(GroupEventType.CHANGE_NODE);
				args.TargetLink = link;
				args.TargetObject = mobj;
				groupNodeChanged(this, args);
				if ((link.Target is AbstractNode) && (!m_bLockUpdateDifference) )
					OnChangeLinkedValue((AbstractNode)link.Target, link.PropertyName);
			}
		}

		protected override void SetRemoteEventHandler()
		{
			base.SetRemoteEventHandler();
		}

		protected override void ClearRemoteEventHandler()
		{
			base.ClearRemoteEventHandler();
		}
		#endregion //Public Methods

		#region Static Methods
		/// <summary>
		/// This list differs from the strict list: it adds GraphicEQ, ToneCEQ, RCMixer, Input,
		/// Output and Gain, and leaves out Meter.
		/// </summary>
		public static bool CanConnectableNode(Type type)
		{
			if (connectableTypeList == null)
				InitConnectableNodeTypes();

			return connectableTypeList.Contains(type);
		}

		private static void InitConnectableNodeTypes()
		{
			ArrayList nList = new ArrayList();
			nList.Add(typeof(Crossover));
			nList.Add(typeof(GraphicEQ));
			nList.Add(typeof(ToneCEQ));
			nList.Add(typeof(ParametricEQ));
			nList.Add(typeof(SpeakerEQ));
			nList.Add(typeof(Norvivex.Creator.Nodes.Router));
			nList.Add(typeof(Norvivex.Creator.Nodes.Gain));
			nList.Add(typeof(Delay));
			nList.Add(typeof(STDMixer));
			nList.Add(typeof(MatrixMixer));
			nList.Add(typeof(RCMixer));
			nList.Add(typeof(SGenerator));
			nList.Add(typeof(Ducker));
			nList.Add(typeof(Gate));
			nList.Add(typeof(Compressor));
			nList.Add(typeof(AGC));
			nList.Add(typeof(SSelector));
			nList.Add(typeof(Input));
			nList.Add(typeof(Output));

			connectableTypeList = nList;
		}

		protected override ArrayList GetConnectableNodeTypes()
		{
			if (connectableTypeList == null)
				InitConnectableNodeTypes();

			return connectableTypeList;
		}

		/// <summary>
		/// "__ALL__" stands for every property of a connectable node; a null or unconnectable
		/// object gets an empty list.
		/// </summary>
		protected override ArrayList GetConnectableProperties(ManagedObject mobj)
		{
			ArrayList list = new ArrayList();
			if (mobj == null || !this.IsConnectable(mobj)) return list;
			// return all properties
			list.Add("__ALL__");
			return list;
		}

		public override MAPTYPE GetMapType(Type nodeType)
		{
			if (nodeType == null) return MAPTYPE.UNKNOWN;
			return MAPTYPE.NODE;
		}

		#endregion //Static Methods

		#region abstract methods
		/// <summary>
		/// Example: index 2 named Mixes gives Group 2: "Mixes".
		/// </summary>
		public override string GetTopTreeText()
		{
			return "Group " + this.Index + ": \"" + this.Name + "\"";
		}

		/// <summary>
		/// Writing puts name, index, level, mute and the grouping type as an int on the group
		/// element, then member references inside a nodes element. Reading stores level and mute
		/// straight into the fields, so nothing is pushed to nodes, while Name goes through its
		/// setter and sets the change flag. Child elements are then handed to InvokeLoader until
		/// the closing group tag.
		/// </summary>
		public override void Serialize(CreatorSerializer serializer)
		{
			if (serializer.Writer is XmlTextWriter)
			{
				XmlTextWriter writer = (XmlTextWriter)serializer.Writer;
				writer.WriteStartElement("group");
				serializer.SerializeObject(this);
				writer.WriteAttributeString("name", this.Name);
				writer.WriteAttributeString("index", XmlConvert.ToString(this.Index));
				writer.WriteAttributeString("level", XmlConvert.ToString(this.Level));
				writer.WriteAttributeString("mute", XmlConvert.ToString(this.Mute));
				writer.WriteAttributeString("groupingType", XmlConvert.ToString((int)this.GroupingType));

				if (this.Nodes.Length > 0)
				{
					writer.WriteStartElement("nodes");
					foreach (AbstractNode node in this.Nodes)
					{
						serializer.WriteReference(writer, "node", node);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			else if (serializer.Reader is XmlTextReader)
			{
				XmlTextReader reader = (XmlTextReader)serializer.Reader;
				serializer.DeserializeObject(this);
				this.Name = (String)serializer.ReadValue(reader, "name", typeof(String), this.Name);
				this.Index = (int)serializer.ReadValue(reader, "index", typeof(int), this.Index);
				this.level = (double)serializer.ReadValue(reader, "level", typeof(double), this.level);
				this.mute = (bool)serializer.ReadValue(reader, "mute", typeof(bool), this.mute);
				this.GroupingType = (GROUPING_TYPE)serializer.ReadValue(reader, "groupingType", typeof(int), this.GroupingType);

				// A self-closing group element has no children to load.
				if (reader.IsEmptyElement) return;
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							serializer.InvokeLoader(this);
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == "group")
								return;
							break;
					}
				}
			}
		}

		public override ContextMenu GetObjectContextMenu(Control frame, object item)
		{
			return null;
		}

		/// <summary>
		/// Any tree node other than the Property branch opens the master fader.
		/// </summary>
		public override void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
		{
			if (!(item is ManagedTreeNode)) return;
			ManagedTreeNode tnode = (ManagedTreeNode)item;
			if (tnode.Text != "Property")
				ShowMasterFaderDlg();
		}

		public override void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
		{
			if (mnode.OwnerObject == null) return;
			if (!(mnode.OwnerObject is AbstractNode)) return;
			bool isChecked = mnode.Checked;
			AbstractNode anode = (AbstractNode)mnode.OwnerObject;

			// add node
			if (isChecked)
			{ // node was checked
				// A refused add unticks the box again so the tree matches the group.
				if (!AddNode(anode))
					mnode.Checked = false;
			}
			else
			{ // node was unchecked
				RemoveNode(anode);
			}
		}
		/// <summary>
		/// For a canvas selection, links are skipped, every node must be connectable, free of other
		/// groups unless it is a level node, and compatible with the first node; that first node
		/// must then match the group's base node. A selection holding only links is accepted. A
		/// dragged tree node gets the same checks on its own.
		/// </summary>
		public override bool CanDropData(IDataObject dragObject, ManagedTreeNode targetTreeNode)
		{
			if (dragObject == null || targetTreeNode == null || !targetTreeNode.SupportsDrop) return false;
			if (dragObject.GetDataPresent(typeof(GoSelection)))
			{
				GoSelection selection;
				AbstractNode baseNode = null;

				selection = (GoSelection)dragObject.GetData(typeof(GoSelection));
				baseNode = null;
				// check if the node type is acceptable
				GoCollectionEnumerator selectionEnum = selection.GetEnumerator();
				while (selectionEnum.MoveNext())
				{
					object obj = selectionEnum.Current;
					if (obj is Views.GraphLink) continue;
					if (!(obj is AbstractNode)) return false;
					AbstractNode anode = (AbstractNode)obj;
					if (!IsConnectable(anode)) return false;
					if (!IsLevelNode(anode) && HasNodeInGroups(anode) != null) return false;
					if (baseNode == null) baseNode = anode;
					if (!IsCompatible(baseNode, anode)) return false;
				}
				return (GroupBaseNode == null || baseNode == null) ? true : IsCompatible(GroupBaseNode, baseNode);
			}
			else if (dragObject.GetDataPresent(typeof(ManagedTreeNode)))
			{
				ManagedTreeNode tnode = (ManagedTreeNode)dragObject.GetData(typeof(ManagedTreeNode));
				if (tnode.OwnerObject is AbstractNode)
				{
					AbstractNode anode = (AbstractNode)tnode.OwnerObject;
					if (!IsConnectable(anode)) return false;
					if (GroupBaseNode != null && !IsCompatible(GroupBaseNode, anode)) return false;
					if (!IsLevelNode(anode) && HasNodeInGroups(anode) != null) return false;
					return true;
				}
			}
			return false;
		}
		#endregion //abstract methods


		#region serialization

		/// <summary>
		/// Runs when a saved node reference is resolved: the node is added without the dialog, and
		/// if the group still has no base node it becomes the base anyway.
		/// </summary>
		public void Solver(OBJREF refpoint, object val)
		{
			if (!(val is AbstractNode)) return;

			AddRemoteObjectWithDlg(val, false);
			if (GroupBaseNode == null)
				GroupBaseNode = (AbstractNode)val;
		}

		/// <summary>
		/// Reads node references until the closing nodes tag, registering Solver on each so the
		/// node is added once resolved.
		/// </summary>
		public void LoadNodes(CreatorSerializer serializer)
		{
			XmlTextReader reader = (XmlTextReader)serializer.Reader;
			if (reader.IsEmptyElement) return;
			while (reader.Read())
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						if (reader.Name == "node")
						{
							OBJREF refpoint = serializer.ReadRef();
							refpoint.Solver += new SOLVER(Solver);
							serializer.ReadRef(refpoint);
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == "nodes") return;
						break;
				}
		}

		#endregion //serialization

		/// <summary>
		/// Builds "GROUP&lt;index&gt;=&lt;type&gt;{...}" followed by ";". Non-I/O groups list
		/// "espAddress:NameForDevice" pairs, e.g. "1:a,2:b". IN and OUT groups list each ESP's
		/// slots through SerializeForNetListIOSlot. Input, Output and Gain groups append
		/// ":{max,min,type}:{level,O|F}", e.g. ":{12,-999,0}:{-6,F}" for Both, unmuted, at -6;
		/// these numbers are concatenated with current culture formatting.
		/// </summary>
		public string SerializeForNetList()
		{
			if (GroupBaseNode == null) return null;
			
			if (this.Nodes.Length == 0)	return null;
			
			String str = "";
			string strNetListType = Configuration.Instance.NodesConfigs[GroupBaseNode.GetType().FullName, 0].NetListType;
			string strNodeID = "";
						
			// Array(256): esp number.
			// Item: esp name
			if(strNetListType != "IN" && strNetListType != "OUT")
			{
				foreach(AbstractNode node in this.Nodes)
				{
					if (node.ParentESP != null)
					{
					// The device number is the ESP's address index.
					int iESPNum = node.ParentESP.AddressIndex;
					strNodeID = iESPNum.ToString();
						str += String.Format("{0}:{1},",strNodeID, node.NameForDevice);
					}
				}
				// Returns null when no member has a parent ESP.
				if(str.Length == 0 )
					return null;
				if ( str.EndsWith(","))
					str = str.Substring(0, str.Length - 1);
			}
			else
			{
				// Array(256) : esp
				// Item : INPUT/OUTPUT. Array(8):8 slot
				// Item : INPUT/OUTPUT. List(32) : nodes.
				ArrayList[] aIoNodelist = new ArrayList[256];
				// Maps each parent ESP to a bucket index, numbered in the order ESPs are first
				// seen.
				Hashtable htespnode = new Hashtable();
				foreach(AbstractNode node in this.Nodes)
				{
					if(htespnode.Count == 0 || !htespnode.ContainsKey(node.ParentESP))
					{
						htespnode.Add(node.ParentESP, htespnode.Count);
						aIoNodelist[(int)htespnode[node.ParentESP]] = new ArrayList();
					}
					aIoNodelist[(int)htespnode[node.ParentESP]].Add(node);
				}
				foreach(int nHashValue in htespnode.Values)
				{
					str += (str.Length > 0 ? "," : "") + SerializeForNetListIOSlot(aIoNodelist[nHashValue]);
					if(str.Length == 0 )
						return null;
					// Each slot string ends in "},", so the trailing comma is removed before the
					// next ESP's part is appended.
					if ( str.EndsWith(","))
						str = str.Substring(0, str.Length - 1);
				}
			}
			str = PREFIX + index + "=" + strNetListType + "{" + str + "}";

			if( GroupBaseNode.GetType() == typeof(Input) || 
				GroupBaseNode.GetType() == typeof(Output) ||
				GroupBaseNode.GetType() == typeof(Norvivex.Creator.Nodes.Gain)
				)
			{
					string strGroupType = ((int)GroupingType).ToString();
					str += ":{" + Maximum + "," + Minimum  +  "," + strGroupType + "}";

					string strMute = "F";
					if (Mute)
						strMute = "O";
					str += ":{" + Level + "," + strMute  + "}";
			}

			str += ";";
			return str;
		}
		/// <summary>
		/// Groups nodes by slot 1 to 8 and sorts them by pin. Outputs on an IN4OUT4 card are
		/// shifted by 4, so their pins 1 to 4 become 5 to 8. Each slot becomes
		/// "espAddress:netListId{pins}," e.g. pins 3 and 1 give "{1,3},". Two nodes on the same
		/// slot and pin make SortedList.Add throw.
		/// </summary>
		public string SerializeForNetListIOSlot(ArrayList IoNodeList)
		{
			string str = "";
			SortedList lsTemp = new SortedList();
			// 8 slot scan
			for(int i=1; i<9 ; i++)
			{
				SortedList ly = new SortedList();
				// Pin number sort.
				foreach(AbstractNode node in IoNodeList)
				{
					if (node.ParentESP != null && node.slotNumber == i)
					{
						// Output 4/4: 5 ~ 8 Pin
						if(node is Norvivex.Creator.Nodes.Output &&
							((Norvivex.Creator.Nodes.Output)node).cardType == IOCardType.IN4OUT4)
						{
							ly.Add(node.slotPinIndex + 4, node);
						}
						else
						{
							ly.Add(node.slotPinIndex, node);
						}
					}
				}
				if(ly.Count > 0)
				{
					lsTemp.Add(i, ly);
				}
			}

			foreach(int nkey in lsTemp.Keys)
			{
				SortedList lyPin = lsTemp[nkey] as SortedList;
				AbstractNode node = (AbstractNode)lyPin.GetByIndex(0);
				int iNum = node.ParentESP.AddressIndex;
				str += iNum.ToString() + ":"  + node.GetNodeNetListID() + "{";
				foreach(int npin in lyPin.Keys)
				{
					str += npin + ",";
				}
				if(str.Length == 0 )
					return null;
				if ( str.EndsWith(","))
					str = str.Substring(0, str.Length - 1);
				str += "},";
			}
			return str;
		}
	
		/// <summary>
		/// Level gives "GROUP{GROUP3&gt;1}" and Mute "GROUP{GROUP3&gt;2&gt;=T}" for index 3; other
		/// names return only "GROUP{GROUP3".
		/// </summary>
		public virtual string SerializePropertyValueChange(SerializationProtocol protocol, string propName)
		{
			string str = "GROUP{" + PREFIX + index;
			if (propName == "Level")
			{
				str += ">1}";
			}
			else if(propName == "Mute")
			{
				str += ">2>=T}";
			}

			return str;
		}

		/// <summary>
		/// The type is the text between the first "=" and the first "{". For IN and OUT, the ESP's
		/// input or output nodes are gathered per slot, sized 4 or 8 by card type, before the slot
		/// and pin lists are resolved. IN reads the range before adding nodes, so the first added
		/// node, which becomes the base, then replaces that range with its own config; OUT reads it
		/// afterwards, so the line's values remain.
		/// </summary>
		public void Deserialize(string line, ESP forESP)
		{
			string strType = line.Substring(line.IndexOf("=") + 1, line.IndexOf("{") - line.IndexOf("=") - 1);

			if( strType == "IN" )
			{
				string[][] aslot = new string[8][];

				int npinCount = 0;
				foreach(AbstractNode node in forESP.CompositeView.GraphDoc.Nodes)
				{
					if(node is Input)
					{
						if(aslot[((Input)node).slotNumber-1] == null )
						{
							int nslotSize = 0;
							switch( ((Input)node).cardType)
							{
								case IOCardType.IN4OUT4:
								case IOCardType.IN4:
									nslotSize = 4;
									break;
								case IOCardType.IN8:
									nslotSize = 8;
									break;
							}
							aslot[((Input)node).slotNumber-1] = new string[nslotSize];
							npinCount = 0;
						}
						aslot[((Input)node).slotNumber-1][npinCount] = node.Text;
						npinCount++;
					}
				}
				// Deserialize Properites
				DeserializeProp(line);
				// Deserialize elements
				DeserializeAddNode(line, aslot, forESP);
			}
			else if(strType == "OUT")
			{
				string[][] aslot = new string[8][];

				int npinCount = 0;
				foreach(AbstractNode node in forESP.CompositeView.GraphDoc.Nodes)
				{
					if(node is Output)
					{
						if(aslot[((Output)node).slotNumber-1] == null )
						{
							int nslotSize = 0;
							switch( ((Output)node).cardType)
							{
								case IOCardType.IN4OUT4:
								case IOCardType.OUT4:
									nslotSize = 4;
									break;
								case IOCardType.OUT8:
									nslotSize = 8;
									break;
							}
							aslot[((Output)node).slotNumber-1] = new string[nslotSize];
							npinCount = 0;
						}

						aslot[((Output)node).slotNumber-1][npinCount] = node.Text;
						npinCount++;
					}
				}
				// Deserialize elements
				DeserializeAddNode(line, aslot, forESP);
				// Deserialize Properites
				DeserializeProp(line);
			}
			else
			{
				// Other types list node ids; the last four characters of each id are its number,
				// e.g. an id ending in 0012 finds node 12.
				string strNodeIds = line.Substring(line.IndexOf("{") + 1, line.IndexOf("}") - line.IndexOf("{") - 1);
				string[] strids = strNodeIds.Split(',');
				foreach(string strid in strids)
				{
					// Look for target
					int iNodeID = Int32.Parse(strid.Substring(strid.Length - 4));
					AbstractNode targetNode = forESP.CompositeView.GraphDoc.SearchAbstractNode(iNodeID);
					if( targetNode != null )
						this.AddNode(targetNode);
				}
				if( strType == "GAIN" )
					DeserializeProp(line);
			}
		}

		/// <summary>
		/// Walks every "SLOT&lt;n&gt;{pin,pin}" segment in turn: "SLOT2{1,3}" adds the nodes on
		/// slot 2, pins 1 and 3. The first node found becomes the base when none is set, and the
		/// search resumes at the closing brace.
		/// </summary>
		protected void DeserializeAddNode(string line, string[][] list, ESP forESP)
		{
			int sIndex = 0;
			while(true)
			{
				if(line.IndexOf("SLOT",sIndex) == -1 )
					break;

				int nslotValue = line.IndexOf("SLOT",sIndex) + "SLOT".Length;
				int nLength = line.IndexOf("{", nslotValue) - nslotValue;
				int nSlotNumber = Int32.Parse(line.Substring(nslotValue, nLength));
				nslotValue = line.IndexOf("{", line.IndexOf("SLOT",sIndex)) + 1;
				nLength = line.IndexOf("}", nslotValue);
				sIndex = nLength;
				string strNodeIds = line.Substring(nslotValue, nLength - nslotValue);
				string[] strids = strNodeIds.Split(',');
				foreach(string strid in strids)
				{
					// Look for target
					int nPinNumber = Int32.Parse(strid);
					AbstractNode targetnode = forESP.CompositeView.GraphDoc.SearchInputOutputNode(nSlotNumber, nPinNumber);
					if( targetnode != null )
					{
						// set base node.
						if(GroupBaseNode == null)
							this.GroupBaseNode = targetnode;
						this.AddNode(targetnode);
					}
				}
			}
		}

		/// <summary>
		/// Reads max, min and grouping type from the {...} before the last one in the line; each must parse as an
		/// integer.
		/// </summary>
		protected void DeserializeProp(string line)
		{
			// The second-to-last "{" starts the range part: in "...{...}:{12,-60,0}:{-6,F};" it
			// yields "12,-60,0".
			int propindex = line.LastIndexOf("{", line.LastIndexOf("{") - 1) + 1;
			int length = line.IndexOf("}", propindex);
			if( propindex > length) return;
			char[] splitter = {','};
			string str = line.Substring(propindex , length-propindex);
			string[] vars = str.Split(splitter,3);
			Maximum = Int32.Parse(vars[0]);
			Minimum = Int32.Parse(vars[1]);
			GroupingType = (GROUPING_TYPE) Int32.Parse(vars[2]);
		}
		#region Context Menu Event Handlers
		public void OnGroupSelection(object sender, EventArgs e)
		{
			this.ShowGroupSlectionForm();
		}

		public void OnEditProperties(object sender, EventArgs e)
		{
			this.ShowEditPropertiesDlg();
		}

		/// <summary>
		/// Tree items get Rename, Master Fader, Clear, Delete and Group Nodes List. Master Fader
		/// needs members and a level-type base node, Clear needs members, Delete needs the project
		/// to allow deleting groups, and the node list needs at least one ESP device.
		/// </summary>
		public override ContextMenu CreateContextMenu(object item)
		{
			ContextMenu menu = new ContextMenu();
			if (item is ManagedTreeNode)
			{
				ManagedMenuItem renameMenu = new ManagedMenuItem("Rename", this, new EventHandler(OnRename), Shortcut.F2);
				ManagedMenuItem mfaderMenu = new ManagedMenuItem("Master Fader...", this, new EventHandler(OnShowMasterFaderDlg));
				ManagedMenuItem deleteMenu = new ManagedMenuItem("Delete", this, new EventHandler(OnDelete));
				ManagedMenuItem sellectionMenu = new ManagedMenuItem("Group Nodes List...", this, new EventHandler(OnShowSellectionForm));
				ManagedMenuItem clearMenu = new ManagedMenuItem("Clear", this, new EventHandler(OnClear), Shortcut.Del);

				menu.MenuItems.Add(renameMenu);
				menu.MenuItems.Add(mfaderMenu);
				menu.MenuItems.Add(clearMenu);
				menu.MenuItems.Add(deleteMenu);
				menu.MenuItems.Add(sellectionMenu);

				if (this.GetLinkOwners().Length < 1)
				{
					mfaderMenu.Enabled = false;
					clearMenu.Enabled = false;
				}
				if (!this.IsLevelNode(this.GroupBaseNode))
				{
					mfaderMenu.Enabled = false;
				}
				if (AppProject.Instance.GROUPS.CanDeleteGroups == false)
				{
					deleteMenu.Enabled = false;
				}
				if (General.IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP)).Length < 1)
				{
					sellectionMenu.Enabled = false;
				}
				// if online : 'Clear', 'Rename', 'Delete','Group Nodes List' are disabled.
				if (General.IDEForm.App.m_OnlineMode)
				{
					renameMenu.Enabled = false;
					deleteMenu.Enabled = false;
					sellectionMenu.Enabled = false;
					clearMenu.Enabled = false;
				}
			}
			return menu;
		}
		#endregion //Context Menu Event Handlers


		/// <summary>
		/// Only raises the static clear event; subscribers do the clearing.
		/// </summary>
		public void OnClear(object sender, EventArgs e)
		{
			if (groupClearContext != null)
				groupClearContext(this);
		}

		public void OnDelete(object sender, EventArgs e)
		{
			if (groupDeleteContext != null)
				groupDeleteContext(this);
		}

		private void OnShowMasterFaderDlg(object sender, EventArgs e)
		{
			this.ShowMasterFaderDlg();
		}

		private void OnShowSellectionForm(object sender, EventArgs e)
		{
			this.ShowGroupSlectionForm();
		}

	}
}
