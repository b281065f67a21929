/*
 * Base class for editor panel objects that link to properties of graph nodes, presets, parameter
 * sets and groups, and show those links in a tree. Links are kept in linksHashtable: each key is
 * the owning object, and each value is an ArrayList of PropertyModel entries, unique by Target and
 * PropertyName. A drop is checked by CanDropData, then OnDropObject passes it to AddRemoteObject.
 * That method resolves the owner and property, checks them against the subclass's connectable
 * types and properties, and stores the result through AddRemoteObjectList. Handlers on the project
 * document remove or refresh links as nodes, presets, parameter sets and groups change.
 * GetTreeList rebuilds the tree from the table, and adding or removing links sets the IDE change
 * flag and calls the subclass Notify hooks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Northwoods.Go;

using Norvivex.Creator.View;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Groups;
using Norvivex.Creator.Presets;
using Norvivex.Creator.ParameterSets;

namespace Norvivex.Creator.General
{
	public abstract class PanelObject : ManagedObject, IContextMenu
	{
		protected string name;
		/// <summary>
		/// Position of this object, starting at -1; CreateTopTreeNode stores it in the top tree
		/// node's Tag.
		/// </summary>
		[Browsable(false)]
		public virtual int Index
		{
			get { return index; }
			set { index = value; }
		}
		protected int index = -1;

		/// <summary>
		/// Maps each linked owner object to an ArrayList of PropertyModel links; a key exists only
		/// while its list is non-empty, because RemoveLink drops the key when the last link goes.
		/// </summary>
		protected Hashtable linksHashtable = new Hashtable();

		public abstract MAPTYPE GetMapType(Type nodeType);
		public abstract void Serialize(CreatorSerializer serializer);
		public virtual string Name
		{
			get {return name;}
			// Assigning the same value does nothing, so a no-op rename does not mark the project
			// as changed.
			set
			{
				if(name == value)
				{
					return;
				}

				name = value;
				IDEForm.SetChangeFlag(true);
			}
		}
		public abstract string GetTopTreeText();
		public abstract ContextMenu CreateContextMenu(object item);

		public virtual ContextMenu GetObjectContextMenu(System.Windows.Forms.Control frame, object item)
		{
			ContextMenu menu = new ContextMenu();

			return menu;
		}
		public virtual void OnObjectDoubleClick(System.Windows.Forms.Control frame, ManagedObjectContainer item)
		{
		}
		public virtual void OnObjectChildDoublClick(System.Windows.Forms.Control frame, ManagedObjectContainer item, ManagedTreeNode[] children)
		{
		}
		public virtual void OnObjectSelect(System.Windows.Forms.Control frame, ManagedObjectContainer item)
		{
			IDEForm.App.PropertiesPanel.ShowManagedObject(this);
		}
		public virtual void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
		{
		}
		/// <summary>
		/// Adds the dropped object with presetChange true, so a single-property link snapshots its
		/// current value; if AddRemoteObject returns false, an error dialog is shown instead.
		/// </summary>
		public virtual void OnDropObject(System.Windows.Forms.Control frame, ManagedObjectContainer item, object droppedObj)
		{
			bool sucs = false;

			sucs = AddRemoteObject(droppedObj);
			if(sucs != true)
			{
				string s = "Failure to add: (" + droppedObj + ") to: (" + GetType().Name + ").";
				IDEForm.App.ShowErrorData(-1, "Link Failure", "Failed to link node to " + GetType().Name + ".", s);
			}
		}
		public virtual void UpdateDefaultTreeOnObjectChange(ManagedTreeNode targetTree, ManagedObjectEventArgs args)
		{
		}
		public virtual ManagedObject GetManagedObjectCopy()
		{
			return null;
		}
		/// <summary>
		/// For a Go selection, every AbstractNode in it must be connectable and other items are
		/// ignored; a selection with no AbstractNode yields false. For a dragged property, the
		/// owning node must list either that property name or the "__ALL__" marker.
		/// </summary>
		public virtual bool CanDropData(IDataObject dragObject, ManagedTreeNode targetTreeNode)
		{
			if(dragObject == null || targetTreeNode == null || targetTreeNode.SupportsDrop == false)
			{
				return false;
			}

			bool res;
			if(dragObject.GetDataPresent(typeof(GoSelection)) == true)
			{
				res = false;
				GoSelection selection = (GoSelection)dragObject.GetData(typeof(GoSelection));
				// For example, with two nodes selected where the second is not connectable, the
				// loop returns false at the second even though the first passed.
				foreach(object item in selection)
				{
					if(item is AbstractNode)
					{
						AbstractNode anode = (AbstractNode)item;
						res = IsConnectable(anode);
						if(res == false)
						{
							return false;
						}
					}
				}
				return res;
			}
			else if(dragObject.GetDataPresent(typeof(ManagedTreeNode)) == true)
			{
				res = false;
				ManagedTreeNode treeNode = (ManagedTreeNode)dragObject.GetData(typeof(ManagedTreeNode));
				// The Preset test is an exact type match, so subclasses of Preset fall through to
				// the PropertyModel branch or to false.
				if(treeNode.OwnerObject is AbstractNode || treeNode.OwnerObject is PanelObject || treeNode.OwnerObject.GetType() == typeof(Preset))
				{
					res = IsConnectable(treeNode.OwnerObject);
				}
				else if(treeNode.OwnerObject is PropertyModel)
				{
					PropertyModel prop = (PropertyModel)treeNode.OwnerObject;
					if(prop.Node == null || prop.PropertyName == null)
					{
						return false;
					}
					ArrayList names = GetConnectableProperties(prop.Node);
					if(names.Contains("__ALL__") == true)
					{
						res = true;
					}
					else
					{
						res = names.Contains(prop.PropertyName);
					}
				}
				return res;
			}
			return false;
		}
		/// <summary>
		/// Hashtable enumeration order is not insertion order, so the first element here is not
		/// necessarily the first owner that was linked.
		/// </summary>
		public virtual ManagedObject[] GetLinkOwners()
		{
			ArrayList list = new ArrayList(linksHashtable.Keys);

			return (ManagedObject[])list.ToArray(typeof(ManagedObject));
		}
		/// <summary>
		/// Returns an empty array rather than null when the owner is null or unlinked, so callers
		/// can iterate without checking.
		/// </summary>
		public virtual PropertyModel[] GetLinksOf(ManagedObject mobj)
		{
			if(mobj == null || linksHashtable.ContainsKey(mobj) == false)
			{
				return new PropertyModel[0]; 
			}

			return (PropertyModel[])((ArrayList)(linksHashtable[mobj])).ToArray(typeof(PropertyModel));
		}
		/// <summary>
		/// Returns the first link of the owner whose PropertyName matches exactly, or null.
		/// </summary>
		public virtual PropertyModel GetLinkOf(ManagedObject mobj, string propName)
		{
			if(mobj == null || linksHashtable.ContainsKey(mobj) == false || propName == null)
			{
				return null;
			}

			foreach(PropertyModel node in ((ArrayList)(linksHashtable[mobj])))
			{
				if(node.PropertyName == propName)
				{
					return node;
				}
			}
			return null;
		}
		public virtual string[] GetLinkPropertyNames(ManagedObject mobj)
		{
			ArrayList list = new ArrayList();
			PropertyModel[] models = GetLinksOf(mobj);

			foreach(PropertyModel prop in models)
			{
				list.Add(prop.PropertyName);
			}

			return (string[])list.ToArray(typeof(string));
		}
		/// <summary>
		/// Upserts the link under mobj: a link with the same Target and PropertyName replaces the
		/// existing entry at its position, otherwise it is appended. For example, linking Gain on
		/// node A twice leaves one Gain entry, holding the newer link. A new owner gets an empty
		/// list in the table before the link is added.
		/// </summary>
		protected virtual void AddRemoteObjectList(ManagedObject mobj, PropertyModel link)
		{
			// Tags the link with this panel as its source node before it is stored.
			link["srcNode"] = this;

			if(mobj == null || link == null)
			{
				return;
			}

			ArrayList itemList = new ArrayList();
			if(linksHashtable.ContainsKey(mobj) == true)
			{
				itemList = (ArrayList)linksHashtable[mobj];
			}
			else
			{
				linksHashtable.Add(mobj, itemList);
			}

			int idx = IndexOfLink(itemList, link);
			if(idx < 0)
			{
				itemList.Add(link);
			}
			else
			{
				itemList[idx] = link;
			}
			IDEForm.SetChangeFlag(true);
		}
		/// <summary>
		/// A match needs the same Target reference and the same PropertyName; list entries with a
		/// null Target never match.
		/// </summary>
		protected virtual int IndexOfLink(ArrayList list, PropertyModel link)
		{
			if(list == null || link == null)
			{
				return -1;
			}

			for(int i=0; i<list.Count; i++)
			{
				PropertyModel model = (PropertyModel)list[i];
				if(model.Target != null && model.Target == link.Target && model.PropertyName == link.PropertyName)
				{
					return i;
				}
			}
			return -1;
		}
		protected virtual bool AddRemoteObject(object remoteHandler)
		{
			return AddRemoteObject(remoteHandler, true);
		}
		/// <summary>
		/// Accepts a tree node, a PropertyModel or a bare ManagedObject; any other type leaves mobj
		/// null and fails. A PropertyModel selects one property, while a bare object links every
		/// connectable property. The wait cursor is reset in the finally block even on the early
		/// false returns.
		/// </summary>
		protected virtual bool AddRemoteObject(object remoteHandler, bool presetChange)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				if(remoteHandler == null)
				{
					return false;
				}

				ManagedObject mobj = null;
				PropertyModel prop = null;
				if(remoteHandler is ManagedTreeNode)
				{
					mobj = ((ManagedTreeNode)remoteHandler).OwnerObject;
					if(mobj is PropertyModel)
					{
						prop = (PropertyModel)mobj;// with index
						mobj = prop.Node;
					}
				}
				else if(remoteHandler is PropertyModel)
				{
					prop = (PropertyModel)remoteHandler;// with index
					mobj = ((PropertyModel)remoteHandler).Node;// with index
					// A PropertyModel without a Node falls back to its Target as the owner.
					if(mobj == null)// Check instance of node copy calling index changes.
					{
						mobj = (ManagedObject)((PropertyModel)remoteHandler).Target;
					}
				}
				else if(remoteHandler is ManagedObject)
				{
					mobj = (ManagedObject)remoteHandler;
				}

				if(mobj == null)
				{
					return false;
				}

				// Works on a clone, so the stored link is a separate object from the dragged or
				// passed model.
				if(prop != null)
				{
					prop = (PropertyModel)prop.Clone();
				}

				ArrayList connectable = GetConnectableProperties(mobj);
				MAPTYPE mapType = GetMapType(mobj.GetType());
				// Fails unless the subclass maps this type and lists at least one connectable
				// property.
				if(mapType == MAPTYPE.UNKNOWN || connectable == null || connectable.Count == 0)
				{
					return false;
				}

				// "__ALL__" expands to every property name the AbstractNode exposes; for any other
				// owner type the marker is not accepted.
				if(connectable.Contains("__ALL__") == true)
				{
					connectable.Remove("__ALL__");
					if(mobj is AbstractNode)
					{
						AbstractNode anode = (AbstractNode)mobj;
						string[] names = anode.PropertyNames;
						if(names != null)
						{
							connectable.AddRange(names);
						}
					}
					else
					{
						return false;
					}
				}

				if(prop != null)
				{
					if(prop.PropertyName == null || connectable.Contains(prop.PropertyName) == false)
					{
						return false;
					}
				}

				// With no specific property, a link is created for each connectable name in the
				// default bank, and a single add event with a null link covers them all.
				if(prop == null)
				{
					foreach(string item in connectable)
					{
						if(mobj is AbstractNode)
						{
							prop = new PropertyModel((AbstractNode)mobj, AbstractNode.DefaultBankName, item);
							// For nodes, the current value is snapshotted as the preset value when
							// the link is created.
							prop.PresetValue = prop.Value;
						}
						else
						{
							prop = new PropertyModel(mobj);
							prop.PropertyName = item;
							prop.Bank = AbstractNode.DefaultBankName;
						}
						prop.MapType = mapType;

						AddRemoteObjectList(mobj, prop);
					}
					NotifyAddLinkEvent(mobj, null);
				}
				else
				{
					if(prop.PropertyName == null || connectable.Contains(prop.PropertyName) == false)
					{
						return false;
					}

					prop.MapType = mapType;
					// presetChange false keeps the PresetValue carried by the cloned model instead
					// of overwriting it with the current value.
					if(presetChange == true)
					{
						prop.PresetValue = prop.Value;
					}
					AddRemoteObjectList(mobj, prop);

					NotifyAddLinkEvent(mobj, prop);
				}
				return true;
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// Notifies and sets the change flag only when there was at least one link, so clearing an
		/// empty panel is silent.
		/// </summary>
		protected virtual void RemoveRemoteObjectAll()
		{
			if(linksHashtable.Count > 0)
			{
				linksHashtable.Clear();
				NotifyRemoveLinkEvent(null, null);
				IDEForm.SetChangeFlag(true);
			}
		}
		/// <summary>
		/// Removes every link of the owner at once; the remove event gets a null link to mean the
		/// whole owner.
		/// </summary>
		protected virtual void RemoveLink(ManagedObject owner)
		{
			if(owner == null || linksHashtable.ContainsKey(owner) == false)
			{
				return;
			}

			linksHashtable.Remove(owner);

			NotifyRemoveLinkEvent(owner, null);
			IDEForm.SetChangeFlag(true);
		}
		/// <summary>
		/// Removes one link matched by Target and PropertyName. If it was the owner's last link,
		/// the call goes through RemoveLink(owner), which drops the key and sends the owner-wide
		/// event; otherwise it sends an event for just that link.
		/// </summary>
		protected virtual void RemoveLink(ManagedObject owner, PropertyModel link)
		{
			if(owner == null || linksHashtable.ContainsKey(owner) == false)
			{
				return;
			}

			ArrayList list = (ArrayList)linksHashtable[owner];
			int idx = IndexOfLink(list, link);
			if(idx < 0)
			{
				return;
			}

			list.RemoveAt(idx);
			if(list.Count == 0)
			{
				RemoveLink(owner);
			}
			else
			{
				NotifyRemoveLinkEvent(owner, link);
			}

			IDEForm.SetChangeFlag(true);
		}
		/// <summary>
		/// A Preset cannot share the panel with another owner: once links exist, a different object
		/// is refused if either it or the first owner is a Preset. For example, a panel linked to
		/// node A refuses Preset P. The final check is an exact type match against the subclass
		/// list, so derived types are not accepted.
		/// </summary>
		public virtual bool IsConnectable(ManagedObject mobj)
		{
			if(mobj == null)
			{
				return false;
			}

			ManagedObject[] owners = GetLinkOwners();
			if(owners.Length > 0 && (owners[0] != mobj))
			{
				if(mobj is Preset || owners[0] is Preset)
				{
					return false;
				}
			}

			return GetConnectableNodeTypes().Contains(mobj.GetType());
		}
		protected abstract ArrayList GetConnectableNodeTypes();
		protected abstract ArrayList GetConnectableProperties(ManagedObject mobj);

		protected abstract void NotifyAddLinkEvent(ManagedObject mobj, PropertyModel link);
		protected abstract void NotifyRemoveLinkEvent(ManagedObject mobj, PropertyModel link);
		protected abstract void NotifyChangeLinkEvent(ManagedObject mobj, PropertyModel link);
		/// <summary>
		/// Subscribes to node add and remove events on the root document and on each ESP's inner
		/// document, and to property changes of ESP children and of Technic and Duplo nodes. Every
		/// call adds another set of handlers, so it should be paired once with
		/// ClearRemoteEventHandler.
		/// </summary>
		protected virtual void SetRemoteEventHandler()
		{
			if(IDEForm.App.ProjectPanel != null && IDEForm.App.ProjectPanel.Doc != null)
			{
				IDEForm.App.ProjectPanel.Doc.NodeAdded   += new Views.GraphDocEventHandler(OnNodeAdded);
				IDEForm.App.ProjectPanel.Doc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);
				foreach(AbstractNode node in IDEForm.App.ProjectPanel.Doc.Nodes)
				{
					if(node is ESP)
					{
						((ESP)node).CompositeView.GraphDoc.NodeAdded += new Views.GraphDocEventHandler(OnNodeAdded);
						((ESP)node).CompositeView.GraphDoc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);
						foreach(AbstractNode child in ((ESP)node).CompositeView.GraphDoc.Nodes)
						{
							child.NodePropertyValueChanged += new NodeEventHandler(OnNodeChanged);
						}
					}
					else if(node is Technic || node is Duplo)
					{
						node.NodePropertyValueChanged += new NodeEventHandler(OnNodeChanged);
					}
				}
			}
		}
		/// <summary>
		/// Unsubscribes the same handlers; new delegates compare equal by target and method, so the
		/// -= calls remove the ones added earlier.
		/// </summary>
		protected virtual void ClearRemoteEventHandler()
		{
			if(IDEForm.App.ProjectPanel != null && IDEForm.App.ProjectPanel.Doc != null)
			{
				IDEForm.App.ProjectPanel.Doc.NodeAdded   -= new Views.GraphDocEventHandler(OnNodeAdded);
				IDEForm.App.ProjectPanel.Doc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved);
				foreach(AbstractNode node in IDEForm.App.ProjectPanel.Doc.Nodes)
				{
					if(node is ESP)
					{
						((ESP)node).CompositeView.GraphDoc.NodeAdded -= new Views.GraphDocEventHandler(OnNodeAdded);
						((ESP)node).CompositeView.GraphDoc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved);
						foreach(AbstractNode child in ((ESP)node).CompositeView.GraphDoc.Nodes)
						{
							child.NodePropertyValueChanged -= new NodeEventHandler(OnNodeChanged);
						}
					}
					else if(node is Technic || node is Duplo)
					{
						node.NodePropertyValueChanged -= new NodeEventHandler(OnNodeChanged);
					}
				}
			}
		}

		/// <summary>
		/// A newly added node always gets a property-change subscription. An added ESP also gets
		/// its inner document and existing children subscribed, so nodes later added inside it are
		/// tracked too.
		/// </summary>
		protected virtual void OnNodeAdded(object sender, Views.GraphDocEventArgs args)
		{
			AbstractNode anode = args.Node;
			if(anode is ESP)
			{
				((ESP)anode).CompositeView.GraphDoc.NodeAdded += new Views.GraphDocEventHandler(OnNodeAdded);
				((ESP)anode).CompositeView.GraphDoc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);
				foreach(AbstractNode child in ((ESP)anode).CompositeView.GraphDoc.Nodes)
				{
					child.NodePropertyValueChanged += new NodeEventHandler(OnNodeChanged);
				}
			}
			anode.NodePropertyValueChanged += new NodeEventHandler(OnNodeChanged);
		}
		/// <summary>
		/// Links to the removed node, and to each child of a removed ESP, are dropped before its
		/// handlers are detached.
		/// </summary>
		protected virtual void OnNodeRemoved(object sender, Views.GraphDocEventArgs args)
		{
			AbstractNode anode = args.Node;
			DisconnectNodeLinkedWithTarget(anode);
			if(anode is ESP)
			{
				((ESP)anode).CompositeView.GraphDoc.NodeAdded -= new Views.GraphDocEventHandler(OnNodeAdded);
				((ESP)anode).CompositeView.GraphDoc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved);
				foreach(AbstractNode child in ((ESP)anode).CompositeView.GraphDoc.Nodes)
				{
					DisconnectNodeLinkedWithTarget(child);
					child.NodePropertyValueChanged -= new NodeEventHandler(OnNodeChanged);
				}
			}
			anode.NodePropertyValueChanged -= new NodeEventHandler(OnNodeChanged);

		}
		protected virtual void OnNodeChanged(AbstractNode anode, NodeEventArgs args)
		{
			ChangeNodeLinkedWithTarget(anode, args);
		}

		/// <summary>
		/// On rename, the change is reported through the preset's first linked property so the
		/// subclass can refresh its label; clearing the preset removes all links to it.
		/// </summary>
		protected virtual void OnPresetChanged(Preset preset, PresetEventArgs args)
		{
			switch(args.Type)
			{
			case(PresetEventType.RENAME_PRESET):
				{
					string[] names = GetLinkPropertyNames(preset);
					if(names.Length > 0)
					{
						NotifyChangeLinkEvent(preset, GetLinkOf(preset, names[0]));
					}
				}
				break;
			case(PresetEventType.CLEAR_PRESET):
				DisconnectNodeLinkedWithTarget(preset);
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Parameter-set rename and delete are handled the same way as preset rename and clear.
		/// </summary>
		protected virtual void OnPSetChanged(ParameterSet pset, PSetEventArgs args)
		{
			switch(args.Type)
			{
			case(PSetEventType.PSET_RENAMED):
				{
					string[] names = GetLinkPropertyNames(pset);
					if(names.Length > 0)
					{
						NotifyChangeLinkEvent(pset, GetLinkOf(pset, names[0]));
					}
				}
				break;
			case(PSetEventType.PSET_DELETED):
				DisconnectNodeLinkedWithTarget(pset);
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Group rename and delete are handled the same way as preset rename and clear.
		/// </summary>
		protected virtual void OnGroupChanged(Group group, GroupEventArgs args)
		{
			switch(args.Type)
			{
			case(GroupEventType.GROUP_RENAMED):
				{
					string[] names = GetLinkPropertyNames(group);
					if(names.Length > 0)
					{
						NotifyChangeLinkEvent(group, GetLinkOf(group, names[0]));
					}
				}
				break;
			case(GroupEventType.GROUP_DELETED):
				DisconnectNodeLinkedWithTarget(group);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Decides whether a node property change should be reported for one of this panel's links.
		/// </summary>
		private void ChangeNodeLinkedWithTarget(AbstractNode targetObject, NodeEventArgs eventArgs)
		{
			if(targetObject == null || eventArgs == null || eventArgs.EventTarget == null)
			{
				return;
			}

			// An ESP rename is reported whenever the panel has any links at all, since nodes
			// inside the ESP are shown under its name in the tree.
			if( targetObject is ESP && eventArgs.EventTarget.PropertyName == "Name" )
			{
				if(GetLinkOwners().Length > 0)
				{
					NotifyChangeLinkEvent(targetObject, eventArgs.EventTarget);
				}
				return;
			}

			if(linksHashtable.ContainsKey(targetObject) == false)
			{
				return;
			}

			ArrayList list = (ArrayList)linksHashtable[targetObject];
			int idx = IndexOfLink(list, eventArgs.EventTarget);
			if(idx < 0)
			{
				return;
			}

			PropertyModel node = null;
			PropertyModel link = (PropertyModel)list[idx];
			// A rename of a linked Name property refreshes the stored PresetValue from the node's
			// current Name, so even snapshot links show the new name.
			if(eventArgs.Type == NodeEventType.PROP_CHANGED && eventArgs.EventTarget.PropertyName == "Name" && link.PropertyName == "Name")
			{
				link.PresetValue = targetObject["Name"];
				node = link;
			}

			// Links that are not SNAP follow live values, so any change to them is reported. A
			// SNAP link keeps its snapshot and is reported only for the Name case above.
			if(link.MapType != MAPTYPE.SNAP)
			{
				node = link;
			}

			if(node != null)
			{
				NotifyChangeLinkEvent(targetObject, node);
			}
		}
		/// <summary>
		/// Drops all links owned by the target; non-ManagedObject or unlinked targets are ignored.
		/// </summary>
		private void DisconnectNodeLinkedWithTarget(object targetObject)
		{
			if(	targetObject == null ||
				targetObject is ManagedObject == false)
			{
				return;
			}

			ManagedObject mobj = (ManagedObject)targetObject;
			if(linksHashtable.ContainsKey(mobj) == false)
			{
				return;
			}

			RemoveLink(mobj);
		}
		public virtual ManagedTreeNode CreateTopTreeNode()
		{
			ManagedTreeNode node = new ManagedTreeNode(GetTopTreeText(), null, this);
			node.Tag = Index;
			return node;
		}
		/// <summary>
		/// Builds a fresh subtree from the whole link table. Node links are nested by ESP and owner
		/// node, presets, parameter sets and groups get one child each, and links with a null
		/// Target are skipped. Child order follows Hashtable enumeration.
		/// </summary>
		public virtual ManagedTreeNode GetTreeList(PropertyModel prop)
		{
			ManagedTreeNode node = CreateTopTreeNode();

			foreach(ManagedObject mobj in linksHashtable.Keys)
			{
				foreach(PropertyModel link in((ArrayList)(linksHashtable[mobj])))
				{
					if(link.Target == null)
					{
						continue;
					}
					else if(link.Target is AbstractNode)
					{
						AddAbstractTreeNode(node, link);
						continue;
					}
					else if(link.Target.GetType() == typeof(Preset))
					{
						ManagedTreeNode presetNode = CreatePresetTreeNode(link);
						if(presetNode != null)
						{
							node.Nodes.Add(presetNode);
						}
						continue;
					}
					else if(link.Target.GetType() == typeof(ParameterSet))
					{
						ManagedTreeNode psetNode = CreatePsetTreeNode(link);
						if(psetNode != null)
						{
							node.Nodes.Add(psetNode);
						}
						continue;
					}
					else if(link.Target.GetType() == typeof(Group))
					{
						ManagedTreeNode groupNode = CreateGroupTreeNode(link);
						if(groupNode != null)
						{
							node.Nodes.Add(groupNode);
						}
						continue;
					}
				}
			}
			return node;
		}
		/// <summary>
		/// Nodes inside an ESP, other than Technic nodes, are grouped under an ESP tree node.
		/// Existing ESP and node entries under the target are reused, so several properties of one
		/// node share a single parent entry, and each call adds one property leaf.
		/// </summary>
		protected virtual void AddAbstractTreeNode(ManagedTreeNode targetTree, PropertyModel link)
		{
			if(targetTree == null || link == null) return;
			if(link.Target == null || (link.Target is AbstractNode) == false) return;

			AbstractNode anode = (AbstractNode)link.Target;
			if(anode.ParentESP != null && (anode is Technic) == false)
			{
				ManagedTreeNode espTreeNode = null;
				ManagedObject espObj = null;

				ManagedTreeNode[] espTreeNodes = ManagedTreeView.FindTreeNodesWithTarget(targetTree.Nodes, anode.ParentESP);
				if(espTreeNodes.Length > 0)
				{
					espTreeNode = espTreeNodes[0];
				}

				// A fresh PropertyModel wrapper tagged with this panel is built on every call; it
				// is only used when a new ESP entry has to be created.
				espObj = new PropertyModel(anode.ParentESP);
				((PropertyModel)espObj)["srcNode"] = this;

				if(espTreeNode == null)
				{
					espTreeNode = CreateESPTreeNode(anode.ParentESP, espObj);
					if(espTreeNode != null)
					{
						targetTree.Nodes.Add(espTreeNode);
					}
				}
				if(espTreeNode == null) return;	

				targetTree = espTreeNode;
			}

			ManagedTreeNode abstractTreeNode = null;
			ManagedObject abstractObj = null;

			ManagedTreeNode[] abstractTreeNodes = ManagedTreeView.FindTreeNodesWithTarget(targetTree.Nodes, anode);
			if(abstractTreeNodes.Length > 0)
			{
				abstractTreeNode = abstractTreeNodes[0];
			}

			abstractObj = new PropertyModel(anode);
			((PropertyModel)abstractObj)["srcNode"] = this;

			if(abstractTreeNode == null)
			{
				abstractTreeNode = CreateAbstractTreeNode(anode, abstractObj, link);
				if(abstractTreeNode != null)
				{
					targetTree.Nodes.Add(abstractTreeNode);
				}
			}
			if(abstractTreeNode == null) return;	

			ManagedTreeNode propTreeNode = CreatePropertyTreeNode(link);
			if(propTreeNode != null)
			{
				abstractTreeNode.Nodes.Add(propTreeNode);
			}
		}
		/// <summary>
		/// The ESP grouping row is display-only: context menu, double-click, delete, open, rename
		/// and drag-and-drop are all disabled.
		/// </summary>
		protected virtual ManagedTreeNode CreateESPTreeNode(NetworkNode esp, ManagedObject ownerObject)
		{
			if(esp == null || ownerObject == null)
			{
				return null;
			}

			string text;
			// Named nodes show as Title: "Name"; unnamed ones fall back to their Text.
			if(esp["Name"] != null)
			{
				text = esp.Title + ": \"" + esp["Name"] + "\"";
			}
			else
			{
				text = esp.Text;
			}

			ManagedTreeNode tnode = new ManagedTreeNode(text, null, ownerObject);
			tnode.SupportsContextMenu = false;
			tnode.SupportsDoubleClick = false;
			tnode.SupportsDelete      = false;
			tnode.SupportsOpen        = false;
			tnode.SupportsRename      = false;
			tnode.SupportsDrag        = false;
			tnode.SupportsDrop        = false;

			return tnode;
		}
		protected virtual ManagedTreeNode CreateAbstractTreeNode(AbstractNode node, ManagedObject ownerObject, PropertyModel link)
		{
			if(node == null || ownerObject == null)
			{
				return null;
			}

			string text;
			if(node["Name"] != null)
			{
				text = node.Title + ": \"" + node["Name"] + "\"";
			}
			else
			{
				text = node.Text;
			}

			ManagedTreeNode tnode = new ManagedTreeNode(text, null, ownerObject);
			tnode.SupportsDrag        = false;
			tnode.SupportsDrop        = false;

			return tnode;
		}
		/// <summary>
		/// Returns null, so nothing is shown, for non-node targets and for properties whose
		/// configuration hides them from trees.
		/// </summary>
		protected virtual ManagedTreeNode CreatePropertyTreeNode(PropertyModel link)
		{
			if(link == null || link.Target == null || (link.Target is AbstractNode) == false )
			{
				return null;
			}

			PropertyConfig config = ((AbstractNode)(link.Target)).GetPropertyConfig(AbstractNode.DefaultBankName, link.PropertyName);
			if(config != null && config.TreeBrowsable == false)
			{
				return null;
			}

			// NODE links show the live value and SNAP links the stored preset value; other map
			// types, and any exception while reading, leave an empty string.
			object nodeVal = "";
			try
			{
				if(link.MapType == MAPTYPE.NODE)
				{
					nodeVal = link.Value;
				}
				else if(link.MapType == MAPTYPE.SNAP)
				{
					nodeVal = link.PresetValue;
				}
			}
			catch(Exception) { }

			// Doubles are shown with one decimal, so a Gain of 3.14159 is shown as Gain:"3.1".
			if(nodeVal is double)
			{
				double val = (double)nodeVal;
				nodeVal = val.ToString("0.0");
			}
			else if(nodeVal == null)
			{
				nodeVal = "";
			}
			ManagedTreeNode tnode = new ManagedTreeNode(link.PropertyName + ":\"" + nodeVal + "\"", (string)link["srcProp"], link);
			tnode.SupportsDrag   = false;
			tnode.SupportsDrop   = false;
			tnode.ForeColor      = Color.BlueViolet;
			return tnode;
		}
		protected virtual ManagedTreeNode CreatePresetTreeNode(PropertyModel link)
		{
			if(link == null || link.Target == null || link.Target.GetType() != typeof(Preset))
			{
				return null;
			}

			Preset preset = (Preset)link.Target;
			string presetVal = preset.CreateTopTreeNode().Text;
			ManagedTreeNode presetNode = new ManagedTreeNode(presetVal, (string)link["srcProp"], link);
			presetNode.SupportsDoubleClick = false;
			presetNode.SupportsDrag        = false;
			presetNode.SupportsDrop        = false;
			return presetNode;
		}
		protected virtual ManagedTreeNode CreatePsetTreeNode(PropertyModel link)
		{
			if(link == null || link.Target == null || link.Target.GetType() != typeof(ParameterSet))
			{
				return null;
			}

			ParameterSet pset = (ParameterSet)link.Target;
			string psetVal = pset.CreateTopTreeNode().Text;
			ManagedTreeNode psetNode = new ManagedTreeNode(psetVal, (string)link["srcProp"], link);
			psetNode.SupportsDrag =	false;
			psetNode.SupportsDrop =	false;
			return psetNode;
		}
		/// <summary>
		/// Empty groups return null and are left out of the tree. Each member becomes a
		/// display-only child, prefixed with its ESP's text when it sits inside an ESP and is not a
		/// Technic.
		/// </summary>
		protected virtual ManagedTreeNode CreateGroupTreeNode(PropertyModel link)
		{
			if(link == null || link.Target == null || link.Target.GetType() != typeof(Group))
			{
				return null;
			}

			Group group = (Group)link.Target;
			if(group.Nodes.Length < 1)
			{
				return null;
			}
			string gVal = group.CreateTopTreeNode().Text;
			ManagedTreeNode gNode = new ManagedTreeNode(gVal, (string)link["srcProp"], link);
			gNode.SupportsDrag        =	false;
			gNode.SupportsDrop        =	false;

			foreach(AbstractNode node in group.Nodes)
			{
				string text;
				if(node["Name"] != null)
				{
					text = node.Title + ": \"" + node["Name"] + "\"";
				}
				else
				{
					text = node.Text;
				}
				if(node.ParentESP != null && (node is Technic) == false)
				{
					text = text.Insert(0, node.ParentESP.Text + ".");
				}

				ManagedTreeNode abstractNode = new ManagedTreeNode(text, (string)link["srcProp"], link);
				gNode.Nodes.Add(abstractNode);
				abstractNode.SupportsContextMenu = false;
				abstractNode.SupportsDelete      = false;
				abstractNode.SupportsOpen        = false;
				abstractNode.SupportsRename      = false;
				abstractNode.SupportsDrag        = false;
				abstractNode.SupportsDrop        = false;
			}
			return gNode;
		}

		/// <summary>
		/// Rebuilds this panel's whole subtree and either appends it under the target or swaps it
		/// for the existing child owned by this object. The disposed-view check guards only the
		/// replace path.
		/// </summary>
		public void UpdateTreeView(ManagedTreeNode targetTree)
		{
			ManagedTreeNode newNode = GetTreeList(new PropertyModel()); // for empty

			ManagedTreeNode oldNode = ManagedTreeView.FindTreeNodeWithOwnerObject(targetTree.Nodes, this);
			if(oldNode == null)
			{
				targetTree.Nodes.Add(newNode);
			}
			else
			{
				if(targetTree.TreeView == null || targetTree.TreeView.IsDisposed == true)
				{
					return;
				}
				ManagedTreeView.ReplaceTreeNode((ManagedTreeView)targetTree.TreeView, targetTree, oldNode, newNode);
			}
		}
		/// <summary>
		/// Same as the node overload, but for a tree view's root collection; a disposed view is
		/// left untouched.
		/// </summary>
		public void UpdateTreeView(ManagedTreeView targetTree)
		{
			if(targetTree.IsDisposed)
			{
				return;
			}

			ManagedTreeNode newNode = GetTreeList(new PropertyModel());// for empty
			ManagedTreeNode oldNode = ManagedTreeView.FindTreeNodeWithOwnerObject(targetTree.Nodes, this);

			if(oldNode == null)
			{
				targetTree.Nodes.Add(newNode);
			}
			else
			{
				ManagedTreeView.ReplaceTreeNode(targetTree, oldNode, newNode);
			}
		}
		/// <summary>
		/// Created on the first rename and reused, so later renames show the same dialog instance.
		/// </summary>
		private SetNameForm setNameForm = null;

		public virtual void OnRename(object sender, EventArgs e)
		{
			int idx = this.Index;
			if(setNameForm == null)
			{
				setNameForm = new SetNameForm(this);
			}
			setNameForm.ShowDialog(IDEForm.App);
		}
	}
}
