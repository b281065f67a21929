/*
 * Holds a numbered snapshot of chosen node properties and groups, where each link carries a preset
 * value, and lets the IDE show, edit, save, recall and export that snapshot. Links live in the
 * inherited linksHashtable, keyed by owner object. groupSnapInfoMap keeps a parallel
 * level-and-mute snapshot for each linked group, and the link callbacks and OnGroupChanged keep
 * the two in step. Serialize writes links as per-node XML fragments built by CreateSnapMap and
 * reads them back through ConvertFrom; SerializeForNetList turns them into one device command line
 * per ESP via CreateNetListMap, and Flashback writes every preset back onto the live nodes.
 * Tree-view checks, context-menu commands and the selection form all go through the same add and
 * remove calls.
 */
namespace Norvivex.Creator.ParameterSets
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Text.RegularExpressions;
	using System.Xml;
	using System.Windows.Forms;
	using System.Drawing;
	using Northwoods.Go;

	using Norvivex.Creator.View;
	using Norvivex.Creator.General;
	using Norvivex.Creator.Nodes;
	using Norvivex.Creator.Groups;
	using Group = Norvivex.Creator.Groups.Group;
	using System.ComponentModel;

	public class ParameterSet : PanelObject
	{

		/// <summary>
		/// Start of every net-list line; SerializeForNetList appends the set's index and "=", so
		/// index 3 gives "PARAMSET3=".
		/// </summary>
		protected string PREFIX = "PARAMSET";
		/// <summary>
		/// Created on first show and recreated once disposed, so each set has at most one live
		/// form.
		/// </summary>
		private ParameterSetSelectionForm selectionForm = null;

		/// <summary>
		/// Per linked group, the level and mute snapshot plus one entry per group member. It is
		/// filled when a group link is added or read from file, trimmed when group members are
		/// removed, and written out under &lt;Groups&gt;.
		/// </summary>
		private GroupSnapInfoMap groupSnapInfoMap = new GroupSnapInfoMap();

		#region CommandEvents
		/// <summary>
		/// Static, so one subscriber hears the context-menu commands of every parameter set; the
		/// set itself is passed as the argument.
		/// </summary>
		public static event PSetContextEventHandler PSetClearContext;
		public static event PSetContextEventHandler PSetDeleteContext;
		public static event PSetContextEventHandler PSetRecallContext;
		#endregion

		#region ExternalEvents
		/// <summary>
		/// Instance events raised by the Notify methods below, each carrying a PSetEventArgs whose
		/// type names the change.
		/// </summary>
		public event PSetEventHandler PSetNodeAdded;
		public event PSetEventHandler PSetNodeChanged;
		public event PSetEventHandler PSetNodeRemoved;
		public event PSetEventHandler PSetCreated;
		public event PSetEventHandler PSetChanged;
		public event PSetEventHandler PSetDeleted;
		public event PSetEventHandler PSetRenamed;
		#endregion 

		#region Constructors
		public ParameterSet() : base()
		{
			SetRemoteEventHandler();
		}

		/// <summary>
		/// Sets the field directly, so no PSetRenamed event is raised and the IDE change flag is
		/// left alone.
		/// </summary>
		public ParameterSet(string name) : this()
		{
			this.name = name;
		}

		/// <summary>
		/// InitName goes through the Name setter, so the change flag is set; no listener can be
		/// attached yet, so PSetRenamed reaches nobody here. Example: index 4 names the set "Param.
		/// Set 4".
		/// </summary>
		public ParameterSet(int index) : this()
		{
			this.Index = index;
			InitName();
		}

		~ParameterSet()
		{
			ClearRemoteEventHandler();
		}
		#endregion

		#region Public Properties
		[CategoryAttribute("Parameter Set Properties")]
		public override string Name
		{
			get { return name; }
			set 
			{
				// Reassigning the same name raises nothing and leaves the change flag as it was.
				if (name == value) return;
				string oldName = name;
				name = value;
				if (PSetRenamed != null) 
					PSetRenamed(this, new PSetEventArgs(PSetEventType.PSET_RENAMED));
				// Marks the project as modified so the rename gets saved.
				IDEForm.SetChangeFlag(true);
			}
		}

		[BrowsableAttribute(false)]
		public override int Index
		{
			get { return base.Index; }
			set
			{
				if (this.Index == -1) base.Index = value;
				else
				{
					base.Index = value;
				}
			}
		}
		#endregion

		#region Link Manage

		/// <summary>
		/// Single-argument form used by AddNode and by tree-view checks; it always asks for a
		/// preset change.
		/// </summary>
		protected override bool AddRemoteObject(object remoteHandler)
		{
			return AddRemoteObject(remoteHandler, true);
		}

		public bool AddNode(AbstractNode node)
		{
			return AddRemoteObject(node);
		}

		/// <summary>
		/// Lets the caller choose the preset-change flag; deserialization passes false when
		/// restoring stored links.
		/// </summary>
		public bool AddLink(PropertyModel remoteHandler, bool presetChange)
		{
			return AddRemoteObject(remoteHandler, presetChange);
		}
		
		protected override bool AddRemoteObject(object remoteHandler, bool presetChange)
		{
			return base.AddRemoteObject(remoteHandler, presetChange);
		}

		/// <summary>
		/// Removes a all property element that is part of owner.
		/// If the specified owner doesn't have any properties, this method has no effect.
		/// </summary>
		/// <param name="owner">A remote object that include property</param>
		protected override void RemoveLink(ManagedObject owner)
		{
			base.RemoveLink(owner);
		}

		/// <summary>
		/// Removes a specified link of the property element that is part of owner.
		/// If no links of the owner remain (apart from its name), 
		/// the owner is going to removed from the dictionary. 
		/// If the owner out of the bound, this method has no effect.
		/// </summary>
		/// <param name="owner">A remote object that contains the link.</param>
		/// <param name="link">A property model that is contained owner.</param>
		protected override void RemoveLink(ManagedObject owner, PropertyModel link)
		{
			// A null or unknown owner leaves everything unchanged.
			if(owner==null || !linksHashtable.ContainsKey(owner)) return;
			ArrayList list = (ArrayList)linksHashtable[owner];

			int index = IndexOfLink(list, link);
			if(index < 0) return;
			list.RemoveAt(index);

			// A lone "Name" link does not keep an owner in the set. Example: links [Name, Gain];
			// removing Gain leaves only Name, so the whole owner is dropped through
			// RemoveLink(owner) instead of raising a single-link removal event.
			if(list.Count==0 || (list.Count==1 && ((PropertyModel)list[0]).PropertyName=="Name")) 
				RemoveLink(owner);
			else NotifyRemoveLinkEvent(owner, link);

			IDEForm.SetChangeFlag(true);
		}

		public override ManagedTreeNode GetTreeList(PropertyModel prop)
		{
			ManagedTreeNode mnode = base.GetTreeList(prop);
			// With no owners there is nothing to drag from the set's top node.
			if(mnode!=null && this.GetLinkOwners().Length<1) mnode.SupportsDrag = false;
			return mnode;
		}

		protected override ManagedTreeNode CreateGroupTreeNode(PropertyModel link)
		{
			// Returns null, so no tree node appears, when the link has no target, the target's
			// type is not exactly Group (subclasses are refused too), the group has no nodes, or
			// no snapshot exists for it.
			if(link==null || link.Target==null) return null;
			if(link.Target.GetType()!= typeof(Group)) return null;
			Group group = (Group)link.Target;
			if(group.Nodes.Length < 1) return null;
			string topText = group.CreateTopTreeNode().Text;
			ManagedTreeNode mtn = new ManagedTreeNode(topText, (string)link["srcProp"], link);
			mtn.SupportsDrag = false;
			mtn.SupportsDrop = false;
			// Member rows come from the snapshot rather than from group.Nodes, so they show the
			// stored entries with their stored level and mute.
			GroupSnapInfo groupInfo = groupSnapInfoMap.GetGroupSnapInfo(group);
			if(groupInfo==null) return null;
			foreach(AbstractNode node in groupInfo.Entries)
			{
				string nodeText;
				// A node with a Name property is shown as Title: "name"; others fall back to their
				// Text.
				if(node["Name"]!=null)nodeText = node.Title + ": \"" + node["Name"] + "\"";
				else 
					nodeText = node.Text;
				// Members inside an ESP get the ESP's text and a dot as a prefix; Technic nodes
				// are left unprefixed.
				if(node.ParentESP!=null && !(node is Technic))
					nodeText = nodeText.Insert(0, node.ParentESP.Text + ".");
				ManagedTreeNode child1 = new ManagedTreeNode(nodeText, (string)link["srcProp"], link);
				mtn.Nodes.Add(child1);
				child1.SetSupportPropertyAll(false);
				GroupEntrySnapInfo info = groupInfo.GetEntrySnapInfo(node);
				// Level is shown with one decimal, so 3.14 appears as "3.1".
				ManagedTreeNode child2 = new ManagedTreeNode("Level: \"" + info.Level.ToString("0.0"));
				child2.ForeColor = Color.BlueViolet;
				child2.SetSupportPropertyAll(false);
				child1.Nodes.Add(child2);
				child2 = new ManagedTreeNode("Mute: \"" + info.Mute);
				child2.ForeColor = Color.BlueViolet;
				child2.SetSupportPropertyAll(false);
				child1.Nodes.Add(child2);
			}
			// Group-wide level and mute go under a separate "Property" child placed after the
			// member rows.
			ManagedTreeNode child3 = new ManagedTreeNode("Property", null, group);
			child3.SetSupportPropertyAll(false);
			mtn.Nodes.Add(child3);
			ManagedTreeNode child4 = new ManagedTreeNode("Level: \"" + groupInfo.Level.ToString("0.0"));
			child4.ForeColor = Color.BlueViolet;
			child4.SetSupportPropertyAll(false);
			child3.Nodes.Add(child4);
			child4 = new ManagedTreeNode("Mute: \"" + groupInfo.Mute);
			child4.ForeColor = Color.BlueViolet;
			child4.SetSupportPropertyAll(false);
			child3.Nodes.Add(child4);
			return mtn;
		}
		#endregion
		#region Control utility
		private void InitName()
		{
			// Uses the index field, so index 2 gives "Param. Set 2"; through the setter this
			// raises PSetRenamed and marks the project changed when the name differs.
			this.Name = "Param. Set " + index;
		}

		/// <summary>
		/// Decides per node type and property whether an edit panel may be shown: null arguments
		/// give false, Technic and Duplo allow only "Lock", and every other type allows any
		/// property.
		/// </summary>
		public static bool CanShowEditPanel(Type nodeType, string propName)
		{
			if(nodeType==null || propName==null)return false;
			if(nodeType==typeof(SSelector)) return false; //항상 숨겨져 있어야 함.
			if(nodeType==typeof(Technic) && propName!="Lock") return false;
			if(nodeType==typeof(Duplo) && propName!="Lock") return false;
			return true;
		}

		public bool ContainsNode(AbstractNode node)
		{
			// Checks owner keys only, not individual property links.
			return linksHashtable.ContainsKey(node);
		}

		public int Count
		{
			// Number of link owners, not the number of individual property links.
			get { return this.linksHashtable.Count; }
		}

		#endregion

		#region Serializer Support
		/// <summary>
		/// Gets an index number
		/// ESP, Technic, Duplo return their own PartID. 
		/// This number is also used representing Target ID.
		/// Other nodes return the PartID of their parent ESP, or -1 if they have none.
		/// </summary>
		private int GetNetListIndex(AbstractNode anode)
		{
			if(anode is ESP || anode is Duplo || anode is Technic)
				return anode.PartID;
			if(anode.ParentESP!=null)
				return anode.ParentESP.PartID;
			else return -1;
		}
	
		public void ClearAll()
		{
			// After emptying the set, the name returns to its default "Param. Set N", which
			// RemoveAll does not do.
			foreach(ManagedObject mobj in this.GetLinkOwners())
			{
				RemoveObject(mobj);
			}
			this.InitName();
		}

		public void RemoveObject(ManagedObject owner)
		{
			if(owner==null) return;
			RemoveLink(owner);
		}

		public void RemoveObject(ManagedObject owner, PropertyModel link)
		{
			if(owner==null || link==null) return;
			RemoveLink(owner,link);
		}

		public void RemoveAll()
		{
			foreach(ManagedObject val in this.GetLinkOwners())
			{
				RemoveObject(val);
			}
		}

		public void ShowParameterSetSlectionForm()
		{
			// Without any ESP, Technic or Duplo in the project there is nothing to pick, so the
			// form is not opened; the context menu disables its entry on the same test.
			if(IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP)).Length < 1 &&
				IDEForm.App.ProjectPanel.GetDevicesList(typeof(Technic)).Length < 1 &&
				IDEForm.App.ProjectPanel.GetDevicesList(typeof(Duplo)).Length < 1)
				return;
			// Reuses the open form; a closed, disposed form is replaced by a new one.
			if(this.selectionForm==null || this.selectionForm.IsDisposed)
				selectionForm = new ParameterSetSelectionForm(this);
			this.selectionForm.Show();
			this.selectionForm.Activate();
			this.selectionForm.TopMost = true;
		}

		public void CloseParameterSetSlectionForm()
		{
			if(this.selectionForm==null || this.selectionForm.IsDisposed) return;
			this.selectionForm.Close();
			// Dropping the reference makes the next show build a fresh form.
			selectionForm = null;
		}

		public void NotifyCreated()
		{
			if(PSetCreated!=null)
			{
				PSetEventArgs args = new PSetEventArgs(PSetEventType.PSET_CREATED);
				PSetCreated(this, args);
			}
		}

		public void NotifyUpdated()
		{
			if(PSetChanged!=null)
			{
				PSetEventArgs args = new PSetEventArgs(PSetEventType.PSET_UPDATED);
				PSetChanged(this, args);
			}
		}

		public void NotifyDeleted()
		{
			if(PSetDeleted!=null)
			{
				PSetEventArgs args = new PSetEventArgs(PSetEventType.PSET_DELETED);
				PSetDeleted(this, args);
			}
		}

		public void UpdatePSet()
		{
			// Raises PSetChanged only; nothing in the set itself changes.
			NotifyUpdated();
		}
		#endregion

		#region remote module call back 
		protected override void NotifyAddLinkEvent(ManagedObject mobj, PropertyModel link)
		{
			//액티브 상태에서 Add가 발생할 경우는
			//노드가 추가 되었을 수도 있고 및 속성이 더 추가되었을 수 있다.
			if(mobj is Group) 
			{
				// A newly linked group gets a fresh snapshot, and its member events are watched so
				// that later member changes update that snapshot.
				this.groupSnapInfoMap.AddGroupSnapInfo(mobj as Group);
				AddGroupEventHandler(mobj as Group);
			}
			if(PSetNodeAdded!=null)
			{
				PSetEventArgs args = new PSetEventArgs(PSetEventType.ADD_NODE);
				args.TargetLink = link;
				args.TargetObject = mobj;
				PSetNodeAdded(this, args);
			}
		}

		protected override void NotifyRemoveLinkEvent(ManagedObject mobj, PropertyModel link)
		{
			// The group's snapshot goes away with its link, so linking the group again starts from
			// a new snapshot.
			if(mobj is Group && this.groupSnapInfoMap.Contains((Group)mobj))
				this.groupSnapInfoMap.RemoveGroupSnapInfo((Group)mobj);
			if(PSetNodeRemoved!=null)
			{
				PSetEventArgs args = new PSetEventArgs(PSetEventType.REMOVE_NODE);
				args.TargetLink = link;
				args.TargetObject = mobj;
				PSetNodeRemoved(this, args);
			}
		}

		protected override void NotifyChangeLinkEvent(ManagedObject mobj, PropertyModel link)
		{
			if(PSetNodeChanged!=null)
			{
				PSetEventArgs args = new PSetEventArgs(PSetEventType.CHANGE_NODE);
				args.TargetLink = link;
				args.TargetObject = mobj;
				PSetNodeChanged(this, args);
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

		private void AddGroupEventHandler(Group group)
		{
			if(group==null) return;
			// Unsubscribing first keeps each event at one subscription even if the group is linked
			// again; removing a delegate that is not subscribed does nothing.
			RemoveGroupEventHandler(group);
			group.GroupNodeAdded += new GroupEventHandler(OnGroupChanged);
			group.GroupNodeChanged += new GroupEventHandler(OnGroupChanged);
			group.GroupNodeRemoved += new GroupEventHandler(OnGroupChanged);
			group.GroupRenamed += new GroupEventHandler(OnGroupChanged);
			group.GroupDeleted += new GroupEventHandler(OnGroupChanged);
		}

		private void RemoveGroupEventHandler(Group group)
		{
			if(group==null) return;
			group.GroupNodeAdded -= new GroupEventHandler(OnGroupChanged);
			group.GroupNodeChanged -= new GroupEventHandler(OnGroupChanged);
			group.GroupNodeRemoved -= new GroupEventHandler(OnGroupChanged);
			group.GroupRenamed -= new GroupEventHandler(OnGroupChanged);
			group.GroupDeleted -= new GroupEventHandler(OnGroupChanged);
		}
		#endregion

		#region Connect Control Region
		/// <summary>
		/// Built once on first use and shared by all sets. Membership is by exact type, so a
		/// subclass of a listed type is not connectable.
		/// </summary>
		protected static ArrayList connectableTypeList = null;

		public static bool CanConnectableNode(Type type)
		{
			if(connectableTypeList==null) InitConnectableNodeTypes();
			return connectableTypeList.Contains(type);
		}

		private static void InitConnectableNodeTypes()
		{
			ArrayList list = new ArrayList();
			list.Add(typeof(Crossover));
			list.Add(typeof(GraphicEQ));
			list.Add(typeof(ToneCEQ));
			list.Add(typeof(ParametricEQ));
			list.Add(typeof(SpeakerEQ));
			list.Add(typeof(Router));
			list.Add(typeof(Gain));
			list.Add(typeof(Delay));
			list.Add(typeof(STDMixer));
			list.Add(typeof(MatrixMixer));
			list.Add(typeof(RCMixer));
			list.Add(typeof(SGenerator));
			list.Add(typeof(Ducker));
			list.Add(typeof(Gate));
			list.Add(typeof(Compressor));
			list.Add(typeof(AGC));
			list.Add(typeof(SSelector));
			list.Add(typeof(Input));
			list.Add(typeof(Output));
			list.Add(typeof(GPO));
			list.Add(typeof(Duplo));
			list.Add(typeof(Technic));
			list.Add(typeof(Serialout));
			list.Add(typeof(Group));
			connectableTypeList = list;
		}

		protected override ArrayList GetConnectableNodeTypes()
		{
			if(connectableTypeList==null) InitConnectableNodeTypes(); 
			return connectableTypeList;
		}

		public override bool IsConnectable(ManagedObject mobj)
		{
			bool result = base.IsConnectable(mobj);
			// A group is accepted only when its base node counts as a level node for that group.
			if(result && mobj is Group)
			{
				Group group = mobj as Group;
				if(group.IsLevelNode(group.GroupBaseNode)==false)
					result = false;
			}
			return result;
		}

		protected override ArrayList GetConnectableProperties(ManagedObject mobj)
		{
			ArrayList list = new ArrayList();
			if(mobj==null || !IsConnectable(mobj))return list;
			// Technic and Duplo expose only "Lock", an exact Group links as a whole through
			// "Group", and every other node links all its properties via "__ALL__".
			if(mobj is Technic || mobj is Duplo) list.Add("Lock");
			else if(mobj.GetType()==typeof(Group)) list.Add("Group");
			else list.Add("__ALL__");
			return list;
		}

		public override MAPTYPE GetMapType(Type nodeType)
		{
			// Every non-null type is snapshotted; only a null type is UNKNOWN.
			if(nodeType==null) return MAPTYPE.UNKNOWN;
			return MAPTYPE.SNAP;
		}

		public override string GetTopTreeText()
		{
			// Example: index 2 with name "Main" gives Param. Set 2: "Main".
			return "Param. Set " + this.Index + ": \"" + this.Name + "\"";
		}

		public override ContextMenu GetObjectContextMenu(Control frame, object item)
		{
			// No per-object menu; the set's own menu comes from CreateContextMenu.
			return null;
		}

		public override void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
		{
			// Only a double click on a tree node opens the selection form.
			if(!(item is ManagedTreeNode))return;
			this.ShowParameterSetSlectionForm();
		}

		public override void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
		{
			if(mnode.OwnerObject == null) return;
			ManagedObject mobj = mnode.OwnerObject;
			// Checking adds the owner with a preset change. Unchecking removes a whole node, or,
			// for a property row, only that one link through its node.
			if(mnode.Checked)
				AddRemoteObject(mobj);
			else
			{
				if(mobj is AbstractNode)
					RemoveObject(mobj);
				else if(mobj is PropertyModel)
					RemoveObject(((PropertyModel)mobj).Node, (PropertyModel)mobj);
			}
		}
		#endregion

		#region serialization
		/// <summary>
		/// Writes or reads the parameter set as XML.
		/// <pset name="" index="">
		///   <snap>
		///     <Groups>
		///       <Group index="" level="" mute="">
		///         <Nodes>
		///           <Node targetID="" level="" mute=""/>
		///         </Nodes>
		///       </Group>
		///     </Groups>
		///     <node TargetID="" SnapData=""/>
		///   </snap>
		/// </pset>
		/// </summary>
		public override void Serialize(CreatorSerializer serializer)
		{
			// Writing and reading share one method; which side runs depends on whether the
			// serializer carries an XmlTextWriter or an XmlTextReader.
			if(serializer.Writer is XmlTextWriter)
			{
				XmlTextWriter writer = (XmlTextWriter)serializer.Writer;
				#region writing the xml document. serializes the preset
				writer.WriteStartElement("pset");
				serializer.SerializeObject(this);
				writer.WriteAttributeString("name", this.Name);
				writer.WriteAttributeString("index", this.Index.ToString());

				writer.WriteStartElement("snap");

				// The <Groups> block is written only when at least one group snapshot exists.
				if(this.groupSnapInfoMap.Count > 0)
				{
					#region serialize the groups
					writer.WriteStartElement("Groups");
					foreach(GroupSnapInfo groupInfo in this.groupSnapInfoMap.Values)
					{
						writer.WriteStartElement("Group");
						// The group index is written as is; reading looks it up as
						// GROUPS[index-1], so it is treated as 1-based.
						writer.WriteAttributeString("index", groupInfo.OwnerGroup.Index.ToString());
						writer.WriteAttributeString("level", groupInfo.Level.ToString());
						writer.WriteAttributeString("mute", groupInfo.Mute.ToString());
						writer.WriteStartElement("Nodes");
						foreach(GroupEntrySnapInfo entryInfo in groupInfo.GetEntrySnapInfo())
						{
							writer.WriteStartElement("Node");
							// Members are identified by PartID, which the reader resolves back
							// with GetTargetObject("Node", id).
							writer.WriteAttributeString("targetID", entryInfo.OwnerNode.PartID.ToString());
							writer.WriteAttributeString("level", entryInfo.Level.ToString());
							writer.WriteAttributeString("mute", entryInfo.Mute.ToString());
							writer.WriteEndElement(); //node
						}
						writer.WriteEndElement(); //nodes
						writer.WriteEndElement(); //group
					}
					writer.WriteEndElement(); //groups
					#endregion
				}
				#region serialize the nodes
				// Each node's SnapData is the XML fragment from CreateSnapMap, stored as an
				// attribute value; ConvertFrom parses it back when reading.
				Hashtable snapMap = this.CreateSnapMap();
				foreach(AbstractNode val in snapMap.Keys)
				{
					writer.WriteStartElement("node");
					writer.WriteAttributeString("TargetID", val.PartID.ToString());
					writer.WriteAttributeString("SnapData", (string)snapMap[val]);
					writer.WriteEndElement();
				}
				writer.WriteEndElement(); // "snap"
				#endregion
				writer.WriteEndElement(); // "pset"
				#endregion
				return;
			}

			if(serializer.Reader is XmlTextReader)
			{
				XmlTextReader reader = (XmlTextReader)serializer.Reader;
				#region reading the xml document. deserializes the preset
				serializer.DeserializeObject(this);
				// Name and index are read as attributes of the current <pset> element before the
				// reader moves on, with the present values passed as fallbacks.
				this.Name = (string)serializer.ReadValue(reader, "name", typeof(string), this.Name);
				this.Index = (int)serializer.ReadValue(reader, "index", typeof(int), this.Index);
				while( reader.Read() )
				{
					switch( reader.NodeType )
					{
						case XmlNodeType.Element:
							// Only the <snap> child is processed; other elements are passed over
							// until </pset> ends reading.
							if( reader.Name == "snap" )
							{
								while( reader.Read() )
								{
									#region Groups
									// Each <Group> in the block is restored, then its <Nodes> are
									// attached to that group's snapshot until </Group>.
									if(reader.NodeType==XmlNodeType.Element && reader.Name=="Groups")
									{
										while(reader.Read())
										{
											if(reader.NodeType==XmlNodeType.Element && reader.Name=="Group")
											{
												int index = (int)serializer.ReadValue(reader, "index", typeof(int), -1);
												double level = (double)serializer.ReadValue(reader, "level", typeof(double), 0d);
												bool mute = (bool)serializer.ReadValue(reader, "mute", typeof(bool), false);
												GroupSnapInfo groupInfo = null;
												// An index of 0 or a missing one (-1) restores no
												// group, and its member entries are then skipped
												// because groupInfo stays null. Example: index 3
												// reads GROUPS[2].
												if(index>0)
												{
													Group group = AppProject.Instance.GROUPS[index-1];
													groupInfo = new GroupSnapInfo(group, false);
													groupInfo.Level = level;
													groupInfo.Mute = mute;
													// The group is linked first; then the snapshot
													// carrying the file's level and mute is put in the
													// map and the group's events are watched.
													AddRemoteObject(group);
													groupSnapInfoMap.AddGroupSnapInfo(groupInfo);
													AddGroupEventHandler(group);
												}
												while(reader.Read())
												{
													if(reader.NodeType==XmlNodeType.Element && reader.Name=="Nodes")
													{
														while(reader.Read())
														{
															if(reader.NodeType==XmlNodeType.Element && reader.Name=="Node")
															{
																index = (int)serializer.ReadValue(reader, "targetID", typeof(int), -1);
																level = (double)serializer.ReadValue(reader, "level", typeof(double), 0d);
																mute = (bool)serializer.ReadValue(reader, "mute", typeof(bool), false);
																// Member ids of 0 or below, and ids that resolve to
																// no node, are ignored.
																if(index > 0)
																{
																	AbstractNode node = AppProject.Instance.GetTargetObject("Node", index.ToString()) as AbstractNode;
																	if(node!=null && groupInfo!=null)
																	{
																		GroupEntrySnapInfo entryInfo = new GroupEntrySnapInfo(node, level, mute);
																		groupInfo.AddEntrySnapInfo(node, entryInfo);
																	}
																}
															}
															else if(reader.NodeType==XmlNodeType.EndElement && reader.Name=="Nodes")
																break;
														}
													}
													else if(reader.NodeType==XmlNodeType.EndElement && reader.Name=="Group")
														break;
												}
											}
											else if(reader.NodeType == XmlNodeType.EndElement && reader.Name=="Groups")
												break;
										}
										// Goes back to the <snap> loop so the end-element test
										// below does not see the </Groups> just consumed.
										continue;
									}
									#endregion
									#region Node
									// Any end tag here, normally </snap>, ends the snap section
									// and hands control back to the outer loop.
									if(reader.NodeType==XmlNodeType.EndElement) break;
									if(reader.Name=="node" && reader.NodeType==XmlNodeType.Element)
									{
										AbstractNode node = null;

										string node_ID = "";
										node_ID = (string)serializer.ReadValue(reader, "TargetID", typeof(string), node_ID);
										string snapData = "";
										snapData = (string)serializer.ReadValue(reader, "SnapData", typeof(string), snapData);
										// A TargetID that resolves to nothing leaves that node's
										// links unrestored.
										node = (AbstractNode)AppProject.Instance.GetTargetObject("Node", node_ID);
										if(node!=null)
										{
											// Links come back with presetChange false, so
											// restoring does not count as a preset change.
											PropertyModel[] linkList = this.ConvertFrom(node, snapData);
											foreach(PropertyModel link in linkList)
												this.AddLink(link, false);
										}
									}
									else if(reader.Name=="settings" && reader.NodeType==XmlNodeType.Element)
									{
										AbstractNode node=null;
										Group group = null;
										ParameterSet pset = null;
										// A <settings> block lists <srcProp> elements, each giving
										// a type name, property name and value text. The value is
										// converted from text with that type's converter and added
										// as a link until </settings> is reached.
										while( reader.Read() )
										{
											if(reader.NodeType==XmlNodeType.Element && reader.Name=="srcProp")
											{
												string proptype = "";
												proptype =(string)serializer.ReadValue(reader, "proptype", typeof(string), proptype);
												string name = "";
												name = (string)serializer.ReadValue(reader, "name", typeof(string), name);
												string srcValue = "";
												srcValue =(string)serializer.ReadValue(reader, "value", typeof(string), srcValue);
												Type paramType = Type.GetType(proptype);
												object presetValue = TypeDescriptor.GetConverter(Type.GetType(proptype)).ConvertFromString(srcValue);
												PropertyModel srcModel = new PropertyModel(node, name);
												srcModel.PresetValue = presetValue;
												this.AddLink(srcModel, false);
											}
											else if(reader.NodeType==XmlNodeType.EndElement && reader.Name=="settings")
											{
												break;
											}
										}
									}
									#endregion
								}
							}
							break;

						case XmlNodeType.EndElement:
							// Reaching </pset> ends reading with the reader on that end tag.
							if( reader.Name == "pset" )
								return;
							break;
					}	// switch
				}	// while
				#endregion
			}
		}

		/// <summary>
		/// Parses a SnapData fragment by string search rather than with an XML parser. It reads the
		/// bank name after &lt;bank name=", then every &lt;property .../&gt; after
		/// &lt;properties&gt;, taking propType, name and propValue in turn. Example: &lt;bank
		/// name="B"&gt;&lt;properties&gt;&lt;property name="Gain" propType="T" propValue="1"
		/// /&gt;&lt;/properties&gt;&lt;/bank&gt; yields one PropertyModel for bank B and property
		/// Gain, whose preset is "1" converted for the type Bank.ResolveType gives for T.
		/// </summary>
		private PropertyModel[] ConvertFrom(ManagedObject mobj, string xmlString)
		{
			ArrayList list = new ArrayList();
			PropertyModel[] arrResult = (PropertyModel[])list.ToArray(typeof(PropertyModel));
			// Non-node owners and null text give an empty array.
			if(!(mobj is AbstractNode) || xmlString==null) return new PropertyModel[0]; //empty array
			try
			{
				string typePrefix="<bank name=\"";
				string propertiesPrefix="<properties>";
				string propertiesPostfix=@"</properties>";
				string propertyPrefix="<property ";
				string propertyPostfix=@"/>";

				int indexStart = xmlString.IndexOf(typePrefix);
				if(indexStart < 0) return new PropertyModel[0]; //empty array
				indexStart += typePrefix.Length;
				string bankName=xmlString.Substring(indexStart, xmlString.IndexOf("\"", indexStart)-indexStart);
				indexStart = xmlString.IndexOf(propertiesPrefix, indexStart);
				if(indexStart < 0) return new PropertyModel[0]; //empty array
				indexStart += propertiesPrefix.Length;

				int indexEnd = xmlString.IndexOf(propertiesPostfix, indexStart);
				if(indexEnd < 0) return new PropertyModel[0]; //empty array
				string content = xmlString.Substring(indexStart, indexEnd-indexStart);

				int startIndex = indexStart;
				int firstIndex = indexStart;
				while(true)
				{
					// Each pass cuts out one "<property " ... "/>" span and moves past it; the
					// loop ends when no further opening or closing is found.
					firstIndex = xmlString.IndexOf(propertyPrefix, startIndex);
					if(firstIndex < 0) break;
					startIndex = xmlString.IndexOf(propertyPostfix, firstIndex);
					if(startIndex < 0) break;
					startIndex += propertyPostfix.Length;
					string prop = xmlString.Substring(firstIndex, startIndex-firstIndex);

					// retrieve the truely property descriptor
					indexStart = prop.IndexOf("propType=\"");
					// A property missing propType, name or propValue is skipped, and the scan
					// moves on to the next one.
					if(indexStart < 0) continue;
					indexStart += "propType=\"".Length;
					indexEnd = prop.IndexOf("\"", indexStart);
					string proptype = prop.Substring(indexStart, indexEnd-indexStart);

					indexStart = prop.IndexOf("name=\"");
					if(indexStart < 0) continue;
					indexStart += "name=\"".Length;
					indexEnd = prop.IndexOf("\"", indexStart);
					string name = prop.Substring(indexStart, indexEnd-indexStart);

					indexStart = prop.IndexOf("propValue=\"");
					if(indexStart < 0) continue;
					indexStart += "propValue=\"".Length;
					indexEnd = prop.IndexOf("\"", indexStart);
					string srcValue = prop.Substring(indexStart, indexEnd-indexStart);

					Type paramType = Type.GetType(proptype);
					// Conversion uses the type from Bank.ResolveType and that type's
					// TypeConverter. A failure here, or anywhere above, ends the scan, and the
					// models collected so far are returned.
					object presetValue = TypeDescriptor.GetConverter(Bank.ResolveType(proptype)).ConvertFromString(srcValue);
					PropertyModel srcModel = new PropertyModel((AbstractNode)mobj, bankName, name);
					srcModel.PresetValue = presetValue;
					list.Add(srcModel);
				}
			}
			catch(Exception e)
			{ e=null; }
			return (PropertyModel[])list.ToArray(typeof(PropertyModel));
		}
		#endregion

		#region NetList Support
		public string SerializeForNetList(SerializationProtocol protocol, ESP forEsp)
		{
			// The ESP's own PartID selects its entry in the net-list map; a PartID of -1 yields
			// null.
			int index = GetNetListIndex(forEsp);
			if(index == -1) return null;
			string result = "";
			// Uses the set's index, so index 5 gives "PARAMSET5=".
			string PrefixFmt = PREFIX + this.index.ToString() + "=";

			Hashtable snapMap = this.CreateNetListMap();
			if(snapMap[index] != null)
				result = PrefixFmt + (string)snapMap[index];
			// Duplo lock states are carried only on the main ESP's line.
			if(forEsp.IsMainESP)
			{
				AbstractNode[] duplos = IDEForm.App.ProjectPanel.GetDevicesList(typeof(Duplo)) ;
				foreach(Duplo duplo in duplos)
				{
					if(snapMap.ContainsKey(duplo.PartID))
					{
						string buff = (string)snapMap[duplo.PartID];
						if(buff.Length >= 1)
						{
							if(result.Length < 1) result = PrefixFmt + buff;
							else
							{
								// Joining turns any ';' into ':' and adds a ':' separator, so the
								// line stays one colon-separated list. Example: "PARAMSET5={a}"
								// plus "{b}" becomes "PARAMSET5={a}:{b}".
								result = result.Replace(";", ":");
								if(!result.EndsWith(":")) result +=":";
								result += buff;
							}
						}
					}
				}
			}

			// Technic lock entries are appended the same way; missing or empty entries are
			// skipped.
			AbstractNode[] technics = IDEForm.App.ProjectPanel.GetDevicesList(typeof(Technic)) ;
			foreach(Technic technic in technics)
			{
				if(snapMap.ContainsKey(technic.PartID)==false)continue;
				// A Technic is sent only to its own ESP.
				if(technic.ParentESP!=forEsp)continue;
				string buff = (string)snapMap[technic.PartID];
				if(buff.Length < 1) continue;
				string[] infoList = buff.Split(",".ToCharArray());
				if(infoList.Length < 1) continue;
				if(result.Length < 1) result = PrefixFmt + buff;
				else
				{
					result = result.Replace(";", ":");
					if(!result.EndsWith(":")) result +=":";
					result += buff;
				}
			}

			// A non-empty line is closed with ';'. With nothing linked for this ESP and no groups,
			// the result stays an empty string.
			if(result.Length > 0 && !result.EndsWith(";")) result += ";"; 

			if(groupSnapInfoMap.Count < 1) return result;
			string buff2 = "";
			foreach(Group group in groupSnapInfoMap.Keys)
			{
				GroupSnapInfo info = groupSnapInfoMap.GetGroupSnapInfo(group);
				if(info==null) continue;
				// Each group contributes a ':' followed by its own ToNetList text.
				buff2 = buff2 + ":" + info.ToNetList(this);
			}
			if(buff2 == "") return result;
			// With no node entries, the leading ':' of the group text is dropped. Example: groups
			// giving ":g1:g2" make "PARAMSET5=g1:g2;", and after "PARAMSET5={a};" they make
			// "PARAMSET5={a}:g1:g2;".
			if(result == "") result = PrefixFmt + buff2.Remove(0,1) + ";";
			else 
			{
				if(result[result.Length-1]==';') result = result.Remove(result.Length-1, 1);
				result = result + buff2 + ";"; 
			}
			return result;
		}
		#endregion

		#region Flashback 
		/// <summary>
		/// Recalls the set onto the live nodes. Group snapshots go first, then each linked node
		/// property whose preset differs from its current value.
		/// </summary>
		public void Flashback()
		{
			System.Collections.ArrayList nodeUpdateList = new System.Collections.ArrayList();
			try
			{
				AbstractNode[] nodes;
				foreach(GroupSnapInfo info in groupSnapInfoMap.Values)
				{
					nodes = info.Flashback(this);
					foreach(AbstractNode node in nodes)
					{
						// A node touched more than once is repainted only once.
						if(!nodeUpdateList.Contains(node))
							nodeUpdateList.Add(node);
					}
				}
				foreach(ManagedObject mobj in this.GetLinkOwners())
				{
					if(mobj is AbstractNode)
					{
						AbstractNode node = (AbstractNode)mobj;
						try
						{
							// BeginFlashback and EndFlashback bracket each node's writes; the
							// finally makes EndFlashback run even if a write throws.
							node.BeginFlashback();
							foreach(PropertyModel link in this.GetLinksOf(node))
							{
								// Links missing a node, bank, name or preset are skipped, as are
								// links whose Value already is the preset object.
								if(link.PresetValue==null || link.Node==null || link.Bank==null || 
									link.PropertyName==null || link.Value==link.PresetValue )
									continue;
								link.Value = link.PresetValue;
								if(link.Node!=null && !nodeUpdateList.Contains(link.Node))
									nodeUpdateList.Add(link.Node);
							}
						}
						finally
						{
							node.EndFlashback();
						}
					}
				}
			}
			finally
			{
				// Views are repainted in the outer finally, so nodes changed before a failure
				// still show their new values.
				foreach(AbstractNode node in nodeUpdateList)
					node.InvalidateViews();
			}
		}
		#endregion

		#region GUI Support
		/// <summary>
		/// Builds, for each linked node, the SnapData XML that Serialize stores, keyed by the node
		/// itself.
		/// </summary>
		protected Hashtable CreateSnapMap()
		{
			Hashtable snapMap = new Hashtable();

			foreach(ManagedObject val in this.GetLinkOwners())
			{
				if(!(val is AbstractNode)) continue;
				AbstractNode node = (AbstractNode)val;
				string[] propNames = GetLinkPropertyNames(node);
				int index = GetNetListIndex(node);
				// A node without a net-list index is left out of the saved snapshot; the scan goes
				// on with the next owner.
				if(index == -1) continue;

				Regex pattern = new Regex(@"\([0-9]{4}\)=.*?{");
				StringWriter stringWriter = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(stringWriter);
				// The linked properties in the node's bank, as ConvertFrom reads them back.
				writer.WriteStartElement("bank");
				writer.WriteAttributeString("name", AbstractNode.DefaultBankName);
				writer.WriteStartElement("properties");
				// The first pass writes each linked property with its current value; properties
				// that are missing or have a null value are left out.
				foreach(string propName in propNames)
				{
					Norvivex.Creator.Properties.CreatorProperty property = node.GetProperty(propName);
					if(property == null || property.GetValue() == null) continue;
					writer.WriteStartElement("property");
					writer.WriteAttributeString("name", propName);
					writer.WriteAttributeString("propType", property.PropertyType.FullName);
					writer.WriteAttributeString("propValue", TypeDescriptor.GetConverter(property.PropertyType).ConvertToString(property.GetValue()));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.Close();
			
				string content = stringWriter.ToString();
				// The second pass keeps only property elements whose link has a preset and swaps
				// their current value for the preset. Example: <property name="Band 1 (Hz)"
				// propType="T" propValue="100" /> with preset 200 becomes the same element with
				// propValue="200".
				Regex propAreaPattern = new Regex("<properties>.*</properties>");
				if(propAreaPattern.IsMatch(content))
				{
					string srcPropArea = "";
					string propAreaContents = propAreaPattern.Match(content).Value;
					foreach(PropertyModel prop in this.GetLinksOf(node))
					{
						if(prop.PropertyName==null || prop.PresetValue==null) continue;
						// Parentheses in the name are escaped so the name can sit inside the
						// regex.
						string name = prop.PropertyName.Replace("(", @"\(");
						name = name.Replace(")", @"\)");
						string namePortion = "name=\"" + name +  "\"";
						string typePortion = "propType=\".+\"";
						string valuePortion = "propValue=\".+\"";
						string totalPortion = namePortion + " " + typePortion + " " + valuePortion;

						Regex propAreaPattern2 = new Regex("<property " + totalPortion + " />");
						if(propAreaPattern2.IsMatch(propAreaContents))
						{
							string srcProper = propAreaPattern2.Match(propAreaContents).Value;
							// The greedy "propValue=.* " runs to the last space, just before "/>",
							// so the whole old value is replaced; the preset is written through
							// its ToString.
							srcPropArea += Regex.Replace(srcProper, "propValue=.* ", "propValue=\"" + prop.PresetValue + "\" ");
						}
					}
					// The rebuilt list replaces the original <properties> content, so a linked
					// property without a preset drops out of the fragment.
					content = propAreaPattern.Replace(content, "<properties>" + srcPropArea + "</properties>");
				}
				snapMap[node] = content;
			}
			return snapMap;
		}

		/// <summary>
		/// Builds device command text for each net-list index (ESP, Duplo or Technic PartID).
		/// Changes from nodes that share an index are joined with ':'.
		/// </summary>
		protected Hashtable CreateNetListMap()
		{
			Hashtable snapMap = new Hashtable();

			foreach(ManagedObject val in this.GetLinkOwners())
			{
				if(!(val is AbstractNode)) continue;
				AbstractNode node = (AbstractNode)val;
				int index = GetNetListIndex(node);
				Regex pattern = new Regex(@"\([0-9]{4}\)=.*?{");
				if(snapMap[index]!=null)
					snapMap[index] = ((string)snapMap[index]).TrimEnd(";".ToCharArray());
				foreach(string propName in GetLinkPropertyNames(node))
				{
					// The Name link is never sent to the device.
					if(propName=="Name") continue;
					if(node is ParametricEQ)
					{
						if(propName=="Visible Bands" || propName=="QBType") continue;
						int visibleBands = (int)((ParametricEQ)node)["Visible Bands"];
						// The band number is the single digit after "Band ". Example: "Band 3
						// Gain" with Visible Bands 2 is skipped because 2 < 3.
						int band = int.Parse(propName.Substring("Band ".Length, 1));
						if(visibleBands < band) continue;
					}
					string change = null;
					// Technic and Duplo send their Lock preset as a LOCKPUI command, and a Technic
					// needs a parent ESP for its address. Example: ESP address 1 and TechnicID 2
					// give LOCKPUI{TECHNIC,1,2,value}.
					if(node is Technic && node.ParentESP!=null)
					{
						string value = node.SerializePropertyValue(SerializationProtocol.Device, "Lock", this.GetLinkOf(node, "Lock").PresetValue);
						int espId = node.ParentESP.AddressIndex;
						int technicId = ((Technic)node).TechnicID;
						change = "LOCKPUI{TECHNIC," + espId + "," + technicId.ToString() + "," + value + "};";
					}
					else if(node is Duplo)
					{
						string value = node.SerializePropertyValue(SerializationProtocol.Device, "Lock", this.GetLinkOf(node, "Lock").PresetValue);
						string duploId = ((Duplo)node).DuploID;
						change = "LOCKPUI{DUPLO,," + duploId + "," + value + "};";
					}
					else
						change = node.SerializePropertyValueChange(SerializationProtocol.Device, propName, this.GetLinkOf(node, propName).PresetValue);
					if(change==null || change=="") continue;
					// Normalising step: semicolons are removed, a parenthesised four-digit token
					// followed by '=' and anything up to the next '{' collapse to "={", and the
					// text is wrapped in braces unless it already starts with one. Example:
					// "LOCKPUI{DUPLO,,7,1};" becomes "{LOCKPUI{DUPLO,,7,1}}".
					change = change.Replace(";", "");
					change = pattern.Replace(change, "={");
					if(!change.StartsWith("{"))
					{
						change = '{'+change;
						change +='}';
					}
					if(!change.EndsWith("}"))
						change += '}';
					if(snapMap[index] != null)
					{
						// Changes are separated by ':', so "{a}" followed by "{b}" gives
						// "{a}:{b}".
						if(((string)snapMap[index]).EndsWith("}")) change = ":" + change;
						snapMap[index] = (string)snapMap[index] + change;
					}
					else 
						snapMap[index] = change;
				}
			}
			return snapMap;
		}
		#endregion

		#region Popup Menu
		public override ContextMenu CreateContextMenu(object item)
		{
			ContextMenu popupMenu = new ContextMenu();
			// Menu items exist only for tree-node items; any other item gets an empty menu.
			if(item is ManagedTreeNode)
			{
				ManagedMenuItem rename = new ManagedMenuItem("Rename", 
					this, new EventHandler(this.OnRename), Shortcut.F2);
				ManagedMenuItem recall = new ManagedMenuItem("Recall", 
					this, new EventHandler(this.OnRecall));
				ManagedMenuItem delete = new ManagedMenuItem("Delete", 
					this, new EventHandler(this.OnDelete));
				ManagedMenuItem show = new ManagedMenuItem("Parameter Set Nodes List...", 
					this, new EventHandler(this.OnShowSellectionForm));
				ManagedMenuItem clear = new ManagedMenuItem("Clear", 
					this, new EventHandler(this.OnClear), Shortcut.Del);

				popupMenu.MenuItems.Add(rename);
				popupMenu.MenuItems.Add(recall);
				popupMenu.MenuItems.Add(clear);
				popupMenu.MenuItems.Add(delete);
				popupMenu.MenuItems.Add(show);
				// Recall and Clear need at least one linked owner.
				if(this.GetLinkOwners().Length < 1)
				{
					recall.Enabled = false;
					clear.Enabled = false;
				}
				// Delete follows the project's parameter-set collection rule.
				if(!AppProject.Instance.PSETS.CanDeletePSets) delete.Enabled = false;
				if(IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP)).Length < 1 &&
					IDEForm.App.ProjectPanel.GetDevicesList(typeof(Technic)).Length < 1 &&
					IDEForm.App.ProjectPanel.GetDevicesList(typeof(Duplo)).Length < 1)
					show.Enabled = false;
				// In online mode the set can still be recalled or listed, but not renamed, deleted
				// or cleared.
				if(IDEForm.App.m_OnlineMode)
				{
					rename.Enabled = false;
					delete.Enabled = false;
					clear.Enabled = false;
				}
			}
			return popupMenu;
		}

		#region Event Handler

		public void OnClear(object sender, EventArgs e)
		{
			// Only raises the static command event with this set as the argument; nothing is
			// cleared here.
			if(PSetClearContext!=null)PSetClearContext(this);
		}

		public void OnDelete(object sender, EventArgs e)
		{
			if(PSetDeleteContext!=null)PSetDeleteContext(this);
		}

		private void OnRecall(object sender, EventArgs e)
		{
			if(PSetRecallContext!=null)PSetRecallContext(this);
		}

		private void OnShowSellectionForm(object sender, EventArgs e)
		{
			this.ShowParameterSetSlectionForm();
		}
		#endregion
		#endregion

		#region Override Event Handler
		/// <summary>
		/// Keeps group snapshots in step with group membership and refreshes the group's tree entry
		/// by raising a change event for its first linked property. For these three cases, groups
		/// without a snapshot are ignored.
		/// </summary>
		protected override void OnGroupChanged(Group group, GroupEventArgs args)
		{
			switch(args.Type)
			{
				#region Add Node
				case GroupEventType.ADD_NODE:
					if(!this.groupSnapInfoMap.Contains(group)) return;
					AbstractNode addedNode = args.TargetObject as AbstractNode;
					if (addedNode == null) return;
					GroupSnapInfo gSnapInfo = this.groupSnapInfoMap.GetGroupSnapInfo(group);
					// The new member is added to the group's snapshot.
					gSnapInfo.AddEntrySnapInfo(addedNode);
					string[] topPropNames = GetLinkPropertyNames(group);
					if(topPropNames.Length > 0)
					{
						this.NotifyChangeLinkEvent(group, this.GetLinkOf(group, topPropNames[0]));
					}
					break;
					#endregion
				#region Remove Node
				case GroupEventType.REMOVE_NODE:
					if(!this.groupSnapInfoMap.Contains(group)) return;
					AbstractNode removedNode = args.TargetObject as AbstractNode;
					if (removedNode == null) return;
					gSnapInfo = this.groupSnapInfoMap.GetGroupSnapInfo(group);
					gSnapInfo.RemoveEntrySnapInfo(removedNode);
					topPropNames = GetLinkPropertyNames(group);
					if(topPropNames.Length > 0)
					{
						this.NotifyChangeLinkEvent(group, this.GetLinkOf(group, topPropNames[0]));
					}
					// When the last member leaves, the group is removed from the set entirely.
					if(gSnapInfo.Entries.Length==0)
					{
						this.RemoveObject(group);
					}
					break;
					#endregion
				#region Change Node
				case GroupEventType.CHANGE_NODE:
					if(!this.groupSnapInfoMap.Contains(group)) return;
					AbstractNode changedNode = args.TargetObject as AbstractNode;
					PropertyModel changedLink = args.TargetLink as PropertyModel;
					// Only renames of a member matter here, since the tree rows show member names.
					if(changedNode==null || changedLink==null || changedLink.PropertyName!="Name") return;
					topPropNames = GetLinkPropertyNames(group);
					if(topPropNames.Length > 0)
					{
						this.NotifyChangeLinkEvent(group, this.GetLinkOf(group, topPropNames[0]));
					}
					break;
					#endregion
				default:
					// Rename, delete and other group events go to the base handling.
					base.OnGroupChanged (group, args);
					break;
			}
		}
		#endregion
	}
}
