/*
 * Keeps one preset: a snapshot of the memorized top-level nodes (Duplo, Technic, DeviceNode) and
 * processors (ESP), the recallable data of each processor's modules, group level and mute values,
 * and the netlist text and trigger/action link tables built from them for each processor.
 * Memorize, SingleAdd and updatePreset fill the snap table and rebuild netlist slots, either
 * through MakeNetList or through the NLEdit helpers, while m_MapTreeNode keeps the preset's tree
 * view in step. GetNetListIndex gives each processor a slot, in the order processors are first
 * seen, and Flashback writes the stored data back into the live nodes. Serialize writes and reads
 * the whole snapshot as XML, while LoadSnap reads an element-per-node layout whose references are
 * resolved by the Solver callbacks through the shared currentESP field. The update*ID methods
 * rewrite the stored text when a device's or processor's address changes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Xml;
using Northwoods.Go;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Groups;
using Norvivex.Creator.General;
using Norvivex.Creator.View;
using System.Collections.Generic;
using Group = Norvivex.Creator.Groups.Group;

namespace Norvivex.Creator.Presets
{
	public partial class Preset : ManagedObject, IContextMenu
	{
		/// <summary>
		/// Fills each of the MAX_ESP netlist slots with the bare link-table header built from the
		/// index field as it stands, and creates the tree map. Unlike the other constructor, it
		/// neither registers with AppProject nor memorizes any node.
		/// </summary>
		public Preset()
		{
			name = "Preset " + index;
			// initialize netlist info
			for (int i = 0; i < MAX_ESP; i++)
			{
				netList[i] = PREFIX + index + "={LINKTABLE={" + index + "=O}}:";
			}
			this.index = index;
			m_MapTreeNode = new Hashtable();
		}

        /// <summary>
        /// Registers this preset with AppProject, sets the name field directly (so PresetRenamed is
        /// not raised), seeds every slot and then memorizes the given nodes, which also creates
        /// their tree entries and netlist slots.
        /// </summary>
        public Preset(int index, AbstractNode[] aNodes)
		{
            AppProject.Instance.AddPresetEventHandler(this);
			name = "Preset " + index;
			// initialize netlist info
			for (int i = 0; i < MAX_ESP; i++)
			{
				// Each slot starts as only the header, e.g. index 3 gives
				// "PRESET3={LINKTABLE={3=O}}:". MakeNetList later replaces a slot as a whole.
				netList[i] = PREFIX + index + "={LINKTABLE={" + index + "=O}}:";
			}
			this.index = index;
			m_MapTreeNode = new Hashtable();
			// Must run after index and the map are set, because Memorize builds netlist headers
			// and tree entries from them.
			Memorize(aNodes);
		}

		#region group
		
		/// <summary>
		/// Unsubscribing before subscribing keeps a single subscription even when this is called
		/// more than once for the same group.
		/// </summary>
		private void AddGroupEventHandler(Group group)
		{
			if (group == null)
			{
				return;
			}

			group.GroupNodeRemoved -= new GroupEventHandler(GroupEvent);
			group.GroupNodeRemoved += new GroupEventHandler(GroupEvent);
		}

		private void RemoveGroupEventHandler(Group group)
		{
			if (group == null)
			{
				return;
			}

			group.GroupNodeRemoved -= new GroupEventHandler(GroupEvent);
		}

		/// <summary>
		/// Acts only on REMOVE_NODE, and only once the group has no nodes left. It then drops the
		/// group's level/mute snapshot, its tree node and mapping, and its subscription, so a group
		/// that still has members keeps its preset values.
		/// </summary>
		private void GroupEvent(Group group, GroupEventArgs args)
		{
			if (group == null || args == null)
			{
				return;
			}
			
			GroupEventType type = args.Type;
			switch (type)
			{
				case GroupEventType.REMOVE_NODE:
					if (group.Nodes.Length > 0)
					{
						return;
					}

					groupSnapInfoMap.RemoveGroupSnapInfo(group);

					if (m_MapTreeNode.ContainsKey(group))
					{
						ManagedTreeNode groupTreeNode = m_MapTreeNode[group] as ManagedTreeNode;
						m_MapTreeNode.Remove(group);
						if (groupTreeNode != null)
						{
							groupTreeNode.Remove();
						}
					}
					RemoveGroupEventHandler(group);
			        break;
			}
				
		}
		
		#endregion
		/// <summary>
		/// Counts snap entries. A processor takes two entries, its module map and its PartID data,
		/// so one processor plus one Duplo gives 3.
		/// </summary>
		public int Count { get { return snap.Count; } }
		/// <summary>Memorizes each of the nodes, as Memorize(node, true) does.</summary>
		public virtual void Memorize(AbstractNode[] nodes)
		{
			foreach (AbstractNode node in nodes)
			{
				this.Memorize(node, true);
			}
		}
		/// <summary>
		/// Records (isAdd true) or deletes (false) the node with no property-name filter, so every
		/// property goes into its netlist block.
		/// </summary>
		public virtual void Memorize(AbstractNode node, bool isAdd)
		{
			this.Memorize(node, isAdd, null);
		}

		// Update the AbstractNode's Tree node only
		public bool UpdateTargetTreeNode(AbstractNode ANode)
		{
			if (m_MapTreeNode.Contains(ANode) == false)
				return false;

			ManagedTreeNode childTreeNode, parentTreeNode;
			// A processor also has an entry under its PartID key, which is rebuilt the same way;
			// this branch expects that entry to exist in the map.
			if (ANode is ESP)
			{
				childTreeNode = (ManagedTreeNode)m_MapTreeNode[ANode];
				var parentTree = (ManagedTreeView)childTreeNode.TreeView;
				parentTreeNode = (ManagedTreeNode)childTreeNode.Parent;
				if (parentTreeNode == null)
					return false;	// handling special case
				childTreeNode.Remove();
				childTreeNode = ANode.GetTreeList(new PropertyModel());
				if (childTreeNode != null)
				{
					NotSupportSubTree(childTreeNode);
				}
				parentTreeNode.Nodes.Add(childTreeNode);
				m_MapTreeNode[ANode] = childTreeNode;
				childTreeNode = (ManagedTreeNode)m_MapTreeNode[ANode.PartID];
				parentTree = (ManagedTreeView)childTreeNode.TreeView;
				parentTreeNode = (ManagedTreeNode)childTreeNode.Parent;
				if (parentTreeNode == null)
					return false;	// handling special case
				childTreeNode.Remove();
				childTreeNode = ANode.GetTreeList(new PropertyModel());
				if (childTreeNode != null)
				{
					NotSupportSubTree(childTreeNode);
				}
				parentTreeNode.Nodes.Add(childTreeNode);
				m_MapTreeNode[ANode.PartID] = childTreeNode;
			}
			else
			{
				childTreeNode = (ManagedTreeNode)m_MapTreeNode[ANode];
				var parentTree = (ManagedTreeView)childTreeNode.TreeView;
				parentTreeNode = (ManagedTreeNode)childTreeNode.Parent;
				if (parentTreeNode == null)
					return false;	// handling special case
				childTreeNode.Remove();
				childTreeNode = ANode.GetTreeList(new PropertyModel());
				if (childTreeNode != null)
				{
					NotSupportSubTree(childTreeNode);
				}
				parentTreeNode.Nodes.Add(childTreeNode);
				m_MapTreeNode[ANode] = childTreeNode;
			}
			
			return true;
		}

		// Remove the AbstractNode's Tree node only
		public bool RemoveTargetTreeNode(AbstractNode ANode)
		{
			if (m_MapTreeNode.Contains(ANode) == false)
				return false;
			ManagedTreeNode childTreeNode;

			if (ANode is ESP)
			{
                childTreeNode = (ManagedTreeNode)m_MapTreeNode[ANode.PartID];
				m_MapTreeNode.Remove(childTreeNode);
				childTreeNode.Remove();
				childTreeNode = (ManagedTreeNode)m_MapTreeNode[ANode];
				m_MapTreeNode.Remove(childTreeNode);
				childTreeNode.Remove();
				m_MapTreeNode.Remove(ANode);
				m_MapTreeNode.Remove(ANode.PartID.ToString());
			}
			else
			{
				childTreeNode = (ManagedTreeNode)m_MapTreeNode[ANode];
				m_MapTreeNode.Remove(ANode);
				childTreeNode.Remove();
			}
			
			return true;
		}
		// Add the AbstractNode's Tree node only
		public void AddTargetTreeNode(Object UpperNode, AbstractNode ANode)
		{
			ManagedTreeNode childTreeNode, parentTreeNode;

			childTreeNode = ANode.GetTreeList(new PropertyModel());
			if (childTreeNode != null)
			{
				NotSupportSubTree(childTreeNode);
			}

			// Connect with Master Tree node
			if ((ANode is ESP || ANode is Duplo || ANode is Technic || ANode is DeviceNode))
			{
				if (m_MasterTree == null)
					this.CreateTopTreeNode();
				m_MasterTree.Nodes.Add(childTreeNode);
				m_MapTreeNode[ANode] = childTreeNode;
				// For a processor, the PartID key points at the first child of its subtree;
				// UpdateTargetTreeNode and RemoveTargetTreeNode handle that entry separately.
				if (ANode is ESP)
				{
					// Removed first because Hashtable.Add throws when the key already exists.
					m_MapTreeNode.Remove(ANode.PartID);
					m_MapTreeNode.Add(ANode.PartID, childTreeNode.FirstNode);
				}
			}
			// Connect with Other Tree node
			else
			{
				if (UpperNode != null && m_MapTreeNode.Contains(UpperNode))
				{
					parentTreeNode = (ManagedTreeNode)m_MapTreeNode[UpperNode];
					// Add to Parent
					parentTreeNode.Nodes.Add(childTreeNode);
					// Add to mapping table
					m_MapTreeNode[ANode] = childTreeNode;
				}
			}
		}

		/// <summary>
		/// Goes through the full deletion path of Memorize and always reports true.
		/// </summary>
		public bool SingleDelete(AbstractNode ANode)
		{
			this.Memorize(ANode, false, null);
			return true;
		}

		/// <summary>
		/// Top-level kinds are memorized whole. Any other node is updated only when its processor
		/// already has a module map containing it, and false is returned otherwise. Its XML
		/// snapshot is replaced, and then its tree node, the processor's netlist slot and the link
		/// table are refreshed.
		/// </summary>
		public bool SingleAdd(AbstractNode ANode, bool bDefault)
		{
			if( (ANode is ESP || ANode is Duplo || ANode is Technic) )
			{
				this.Memorize(ANode, true, null);
			}
			else
			{
				// Called for its side effect: the processor gets a netlist slot if it has none
				// yet.
				GetNetListIndex(ANode.ParentESP);
				if (!snap.Contains(ANode.ParentESP))
				{
					return false;
				}
				Hashtable espMap = (Hashtable)snap[ANode.ParentESP];
				if (!espMap.Contains(ANode))
				{
					return false;
				}
				// The stored value here is XML written in preset-call mode with IsProp off, rather
				// than the SerializeForRecalAbleData text that Memorize stores.
				StringWriter sw = new StringWriter();
				XmlTextWriter xmlWriter = new XmlTextWriter(sw);
				CreatorSerializer serializer = new CreatorSerializer(xmlWriter);
				serializer.IsProp = false;
				serializer.SetTypePreset(CreatorSerializer.RunModeforPreset.MODE_PRESET_CALL);
				ANode.Serialize(serializer);
				xmlWriter.Close();
				espMap[ANode] = sw.ToString();
				snap[ANode.ParentESP] = espMap;
				// The update fails when the node has no tree node yet, so it is then attached
				// under its processor instead.
				if (!UpdateTargetTreeNode(ANode))
				{
					AddTargetTreeNode(ANode.ParentESP, ANode);
				}
				// Null names put every property of this node into its block.
				MakeNetList(ANode.ParentESP, null);
				try
				{
					// Link-table generation can throw for a processor that has not been compiled
					// yet. The exception is swallowed and any earlier table stays in place.
					String[] arr = ANode.ParentESP.SerializeNetListTriggerActionLinktable(ANode.ParentESP, Index);
					TriggersActionsLinktable[ANode.ParentESP] = arr;
				}
				catch (Exception)
				{
					// ignore; The ESP hasn't been compiled yet.
				}
			}
			return true;
		}

		/// <summary>
		/// With bIsAdd false, drops the node's snapshot, tree node and link table and cuts its
		/// blocks out of the processor's netlist slot. With bIsAdd true, stores recallable data
		/// (for a processor, also that of each non-GPI module), ensures tree nodes and rebuilds the
		/// slot through MakeNetList. strPropertyNames limits only this node's own block. Trailing
		/// ';' characters are trimmed from the slot at the end in both cases.
		/// </summary>
		public virtual void Memorize(AbstractNode ANode, bool bIsAdd, String[] strPropertyNames)
		{
			bool bFlagChangeAdd = true;
			bool bFlagChangeDel = false;
			// Matches a four-digit number in parentheses, then "=", then the shortest text up to
			// the next "{". Replacing the match with "={" strips that tag from a key, e.g.
			// "K(1234)=x{" becomes "K={".
			Regex aReg = new Regex("\\([0-9]{4}\\)=.*?{");			

			// Get the NetList Index for this node
			int nIndex = GetNetListIndex(ANode);

			// Make sure the Hashtable to store mapping data has been created.
			if (m_MapTreeNode == null)
			{
				m_MapTreeNode = new Hashtable();
			}

			// Net list update
			if (bIsAdd == bFlagChangeDel) //Deletion case
			{
				// Delete the managed module contents in NETLIST
				if (nIndex != -1)
				{
					// Reached only when the node maps to a slot. A node with no processor is not
					// deleted at all.
					if (snap.Contains(ANode))
					{
						snap.Remove(ANode);
					}
					if (ANode is ESP)
					{
						// The processor's own data lives under its PartID key, separate from its
						// module map.
						snap.Remove(ANode.PartID);
					}
					RemoveTargetTreeNode(ANode);
					if (TriggersActionsLinktable.Contains(ANode))
					{
						TriggersActionsLinktable.Remove(ANode);
					}

					// Parse Property for Snap
					StringWriter sw = new StringWriter();
					sw = new StringWriter();
					CreatorSerializer serializer = new CreatorSerializer(sw);
					sw.Write(ANode.SerializeNetList());
					
					string TempStr = sw.ToString();
					// The node's own netlist is split on ':' into parts. Each part holding "="
					// names one block to cut from the slot.
					String[] SingleParam = TempStr.Split(":".ToCharArray());
					foreach (String param in SingleParam)
					{
						if (!param.Equals(";") && param.IndexOf("=") != -1)
						{
							// The key is the text before the first "=" once the tag is stripped.
							// It is prefixed with "{" so that it matches the block opening ":{key"
							// in the slot.
							String SearchString = aReg.Replace(param, "={");

							SearchString = SearchString.Substring(0, SearchString.IndexOf("="));

							if( !SearchString.StartsWith("{") )
							{
								SearchString = "{" + SearchString;
							}
							// Only the first occurrence in the slot is removed for each part.
							int nIndexofUnit = netList[nIndex].IndexOf(SearchString);
							int nStart  = nIndexofUnit;
							int nEnd = nIndexofUnit;

							if (nIndexofUnit != -1)
							{
								int nFromIndex = 0;
								int nTempIndex = 0;
		
								int nFirstCount = 0;
								int nSecondCount = 0;
								int nSameCount = 1;
								
								// Brace matching starts at depth 1 just after the key: each "{"
								// adds a level and each "}" closes one. Example: in slot
								// "P={L}:{A={x}}:{B={y}}" with key "{A", the depth reaches 2 at
								// "{x", drops to 1 after "x}", and reaches 0 at the next "}".
								nIndexofUnit = nIndexofUnit + SearchString.Length;

								while (nIndexofUnit < netList[nIndex].Length)
								{
									nFirstCount = netList[nIndex].IndexOf("{", nIndexofUnit);
									nSecondCount = netList[nIndex].IndexOf("}", nIndexofUnit);
			
									if (nFirstCount == -1 || nSecondCount < nFirstCount)
									{
										nIndexofUnit = nSecondCount + 1;
										if ((--nSameCount)==0)
											break;
										continue;
									}
									else
									{
										++nSameCount;
										nIndexofUnit = nFirstCount + 1;
									}
								}
								// nEnd is one past the closing brace, so the character after the
								// block goes too. In the example the ':' before "{B" is removed,
								// giving "P={L}:{B={y}}". When the block is last the tail is
								// empty, and the ':' before the block stays.
								nEnd = nIndexofUnit + 1;
								
								netList[nIndex] = netList[nIndex].Substring(0, nStart) + ((nEnd >= netList[nIndex].Length) ? "" : netList[nIndex].Substring(nEnd, netList[nIndex].Length-nEnd) );
							}
						}
					}
				}
			}
			else if( bIsAdd == bFlagChangeAdd ) // Add case
			{
				// Every AbstractNode in the processor's graph except GPI is snapshotted into its
				// module map. Existing entries are updated in place, and entries for modules no
				// longer in the graph are kept. Module tree nodes attach only if the processor
				// already has one, since this branch does not create it.
				if (ANode is ESP)
				{
					bool newSnapCreated = false;
					Hashtable nodeMap = (Hashtable) snap[ANode];
					// Taken before the modules are walked; stored under the PartID key.
					String espRecallAbleData = ANode.SerializeForRecalAbleData();
					if (nodeMap == null)
					{
						nodeMap = new Hashtable();
						newSnapCreated = true;
					}
					foreach(GoObject obj in ((ESP)ANode).CompositeView.GraphDoc.Nodes)
					{
						if (obj != null && !(obj is GPI))
						{
							if (obj is AbstractNode)
							{
								AbstractNode absObj = (AbstractNode) obj;
								nodeMap[absObj] = absObj.SerializeForRecalAbleData();
								if (!m_MapTreeNode.Contains(absObj))
								{
									this.AddTargetTreeNode(absObj.ParentESP, absObj);
								}
								continue;
							}
						}
					}
					if(newSnapCreated)
					{
						snap.Add(ANode, nodeMap);
						snap.Add(ANode.PartID, espRecallAbleData);
					}
					else
					{
						snap[ANode]=nodeMap;
						snap[ANode.PartID] = espRecallAbleData;
					}
				}
				else
				{
					bool newSnapCreated = false;
					if (snap[ANode] == null)
					{
						newSnapCreated = true;
					}
					String recallAbleData = ANode.SerializeForRecalAbleData();
					if (newSnapCreated)
					{
						snap.Add(ANode,recallAbleData);
					}
					else
					{
						snap[ANode] = recallAbleData;
					}
					// AddTargetTreeNode with no parent attaches only top-level kinds, so a module
					// memorized on its own gets no tree node here.
					if (!m_MapTreeNode.Contains(ANode))
					{
						this.AddTargetTreeNode(null, ANode);
					}
				}
				// The processor itself never gets a block, only its memorized modules and the
				// Technics in the same slot.
				MakeNetList(ANode, strPropertyNames);
				if (ANode is ESP)
				{
					try
					{
						String[] arr = ((ESP)ANode).SerializeNetListTriggerActionLinktable((ESP)ANode, Index);
						TriggersActionsLinktable[ANode] = arr;
					}
					catch (Exception)
					{
						// ignore; The ESP hasn't been compiled yet.
					}
				}
			}
			// TrimEnd removes every trailing ';', so after Memorize a slot rebuilt by MakeNetList
			// no longer ends in ';'.
			if (nIndex != -1)
				netList[nIndex] = netList[nIndex].TrimEnd(";".ToCharArray());
		}

		/// <summary>
		/// Returns the stored snapshot string. A processor itself always gives null. Technic and
		/// Duplo give their top-level entry, and any other node gives its entry in its processor's
		/// module map. Null when nothing is stored.
		/// </summary>
		public string GetSingleNodeXml(AbstractNode ANode)
		{
			string retString = null;
			if( ANode is ESP )
			{
				retString=null;
			}
			else if( (ANode is Technic) || (ANode is Duplo))
			{
				if( snap.Contains(ANode) )
					retString = (string) snap[ANode];
			}
			else
			{
				if( snap.Contains(ANode.ParentESP))
				{
					Hashtable temp = (Hashtable) snap[ANode.ParentESP];
					if( temp != null && temp.Contains(ANode))
						retString = (string) temp[ANode];
				}
			}
			return retString;
		}

		/// <summary>
		/// Recall. Group level and mute are replayed first. Then each stored snapshot is written
		/// back into its node between BeginFlashback and EndFlashback, with a processor's own data
		/// before its modules. Finally the views of each restored node are invalidated once, and
		/// the current data is pushed to the main form.
		/// </summary>
		public void Flashback()
		{
			foreach (GroupSnapInfo groupSnapInfo in groupSnapInfoMap.Values)
			{
				groupSnapInfo.Flashback();
			}
			
			ArrayList storedNodes = new ArrayList();
			try
			{
				foreach(Object pair in snap.Keys)
				{
					if (pair is AbstractNode)
					{
						AbstractNode theObject = (AbstractNode)pair;
						try
						{
							theObject.BeginFlashback();
							// A continue inside the try still runs the finally, so every
							// BeginFlashback is paired with an EndFlashback.
							if (snap[theObject]==null) continue;

							if (theObject is ESP)
							{
								Hashtable espMap = (Hashtable)snap[theObject];
								// The processor's own data sits under its PartID key, next to the
								// module map.
								String espData = (String)snap[theObject.PartID];
								theObject.DeserializeForRecalAbleData(espData);
								foreach (AbstractNode subNode in espMap.Keys)
								{
									if (espMap[subNode] != null)
									{
										try
										{
											subNode.BeginFlashback();
											String subNodeData = (String)espMap[subNode];
											subNode.DeserializeForRecalAbleData(subNodeData);
											// For a GPI whose form is visible, assigning "Input 1"
											// to itself runs the indexer's setter again with the
											// restored value.
											if (subNode is GPI && subNode.absForm != null && subNode.absForm.Visible == true)
											{
												subNode["Input 1"] = subNode["Input 1"];
											}
			                                if (subNode != null && storedNodes.Contains(subNode) == false)
			                                {
			                                    storedNodes.Add(subNode);
			                                }
		                            		IDEForm.SetChangeFlag(true);
	
										}
										finally
										{
											subNode.EndFlashback();
										}
									}
								}
							}
							else
							{
								if (snap[theObject] == null) continue;
								String theObjectData = (String)snap[theObject];
								// An empty string is skipped just like null, leaving that node
								// unchanged.
								if (theObjectData.Length == 0) continue;
								theObject.DeserializeForRecalAbleData(theObjectData);
							}
		                    // storedNodes holds each node at most once, so each node's views are
		                    // invalidated only once.
		                    if (theObject != null && storedNodes.Contains(theObject) == false)
		                    {
		                        storedNodes.Add(theObject);
		                    }	
						}
						finally
						{
							theObject.EndFlashback();
						}
					}
				}
			}
			finally
			{
				// Runs even when a restore throws, so the nodes restored so far are still redrawn.
				// PushNowData below is reached only when every restore succeeds.
				foreach(AbstractNode node in storedNodes)
				{
					node.InvalidateViews();
				}
			}
			AppMain.GetMainForm().PushNowData();
		}

		/// <summary>
		/// Three items bound to AppProject's StorePreset, RecallPreset and ClearPreset handlers,
		/// each carrying this preset as its object.
		/// </summary>
		public virtual ContextMenu GetObjectContextMenu(Control frame, Object item)
		{
			ContextMenu cm = new ContextMenu();

			cm.MenuItems.Add( new ManagedMenuItem("Restore Preset", this, new EventHandler(AppProject.Instance.StorePreset)));
			cm.MenuItems.Add( new ManagedMenuItem("Recall Preset", this, new EventHandler(AppProject.Instance.RecallPreset)));
			cm.MenuItems.Add( new ManagedMenuItem("Clear Preset", this, new EventHandler(AppProject.Instance.ClearPreset)));

			return cm;
		}

		public virtual void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
		{
		}
		public virtual void OnObjectChildDoublClick(Control frame, ManagedObjectContainer item, ManagedTreeNode[] children)
		{
		}
		public virtual void OnObjectSelect(Control frame, ManagedObjectContainer item)
		{
			// Selecting the preset shows its own properties in the panel.
			IDEForm.App.PropertiesPanel.ShowManagedObject(this);
		}
		public virtual void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
		{
		}

		/// <summary>
		/// Creates the root tree node once, labelled e.g. `Preset 2: "Live"`, with Index as its
		/// Tag. Creation clears m_MapTreeNode, so earlier node mappings are lost and GetTreeList
		/// rebuilds them. Later calls return the same node.
		/// </summary>
		public virtual ManagedTreeNode CreateTopTreeNode()
		{
			if (m_MasterTree == null)
			{
				ManagedTreeNode node;
				node = new ManagedTreeNode("Preset " + Index + ": \"" + Name + "\"", null, this);
				node.Tag = Index;

				m_MasterTree = node;
				m_MapTreeNode.Clear();
			}
			return m_MasterTree;
		}

		/// <summary>
		/// Recursively calls SetSupportPropertyAll(false) on every ManagedTreeNode in the subtree.
		/// Plain TreeNodes are walked but left unchanged.
		/// </summary>
		private static void NotSupportSubTree(TreeNode treeNode)
		{
			if (treeNode is ManagedTreeNode)
			{
				ManagedTreeNode node = (ManagedTreeNode)treeNode;
				node.SetSupportPropertyAll(false);
			}

			foreach (TreeNode child in treeNode.Nodes)
			{
				NotSupportSubTree(child);
			}
		}

		/// <summary>
		/// Returns the root node after adding a subtree for each memorized node and each
		/// snapshotted group that has no tree node yet. Mapped entries are left alone, so a
		/// repeated call adds only what is new.
		/// </summary>
		public virtual ManagedTreeNode GetTreeList(PropertyModel prop)
		{
			ManagedTreeNode node;
			ManagedTreeNode childNode;

			node = this.CreateTopTreeNode();

			foreach (Object obj in snap.Keys)
			{
				if (obj is AbstractNode)
				{
					AbstractNode ANode = (AbstractNode)obj;

					if (!m_MapTreeNode.Contains(ANode))
					{
						childNode = ANode.GetTreeList(prop);
						if (childNode != null)
						{
							NotSupportSubTree(childNode);
						}

						// Each top-level child is tagged with its node's PartID.
						childNode.Tag = ANode.PartID;
						node.Nodes.Add(childNode);

						if (ANode is ESP)
						{
							if (m_MapTreeNode.Contains(ANode))
							{
								m_MapTreeNode[ANode] = childNode;
							}
							else
							{
								m_MapTreeNode.Add(ANode, childNode);
							}

							// Iterates over a copy because GPI children are removed during the
							// walk. Children owned by a processor are mapped under its PartID,
							// matching AddTargetTreeNode; other modules are mapped under
							// themselves.
							foreach (ManagedTreeNode child in new ArrayList(childNode.Nodes))
							{
								if (child.OwnerObject is AbstractNode)
								{
									if (child.OwnerObject is GPI)
									{
										child.Remove();
									}
									else if (m_MapTreeNode.Contains(child.OwnerObject))
									{
										if (child.OwnerObject is ESP)
										{
											m_MapTreeNode[((ESP)child.OwnerObject).PartID] = child;
										}
										else
										{
											m_MapTreeNode[child.OwnerObject] = child;
										}
									}
									else
									{
										m_MapTreeNode.Add(child.OwnerObject, child);
									}
								}
							}
						}
						else
						{
							if (m_MapTreeNode.Contains(ANode))
							{
								m_MapTreeNode[ANode] = childNode;
							}
							else
							{
								m_MapTreeNode.Add(ANode, childNode);
							}
						}
					}
				}
			}
			
			#region group treenodes
			// Each group with snapshot values gets one node under the root, unless it is already
			// mapped.
			if (groupSnapInfoMap.Count > 0)
			{
				foreach (GroupSnapInfo groupSnapInfo in groupSnapInfoMap.Values)
				{
					if (!m_MapTreeNode.Contains(groupSnapInfo.OwnerGroup))
					{
						ManagedTreeNode group = CreateGroupTreeNode(groupSnapInfo);
						if (group != null)
						{
							m_MapTreeNode[groupSnapInfo.OwnerGroup] = group;
							node.Nodes.Add(group);
						}
					}
				}
			}

			#endregion

			return node;
		}

		/// <summary>
		/// Builds a group node with the group's own label and a Property child holding Level with
		/// one decimal (2.5 shows "2.5", 12 shows "12.0") and Mute, both in blue-violet. Null input
		/// gives null.
		/// </summary>
		private ManagedTreeNode CreateGroupTreeNode(GroupSnapInfo groupSnapInfo)
		{
			if (groupSnapInfo == null)
			{
				return null;
			}

			Group group = groupSnapInfo.OwnerGroup;

			ManagedTreeNode result = new ManagedTreeNode(group.CreateTopTreeNode().Text);
			result.SetSupportPropertyAll(false);

			ManagedTreeNode propertyNode = new ManagedTreeNode("Property");
			propertyNode.SetSupportPropertyAll(false);
			result.Nodes.Add(propertyNode);

			ManagedTreeNode itemNode = new ManagedTreeNode("Level: \"" + groupSnapInfo.Level.ToString("0.0"));
			itemNode.ForeColor = System.Drawing.Color.BlueViolet;
			itemNode.SetSupportPropertyAll(false);
			propertyNode.Nodes.Add(itemNode);

			itemNode = new ManagedTreeNode("Mute: \"" + groupSnapInfo.Mute);
			itemNode.ForeColor = System.Drawing.Color.BlueViolet;
			itemNode.SetSupportPropertyAll(false);
			propertyNode.Nodes.Add(itemNode);

			return result;
		}

		public virtual void OnDropObject(Control frame, ManagedObjectContainer item, Object droppedObj)
		{
		}

		public virtual void UpdateDefaultTreeOnObjectChange(ManagedTreeNode targetTree, ManagedObjectEventArgs args)
		{
		}
		public virtual ManagedObject GetManagedObjectCopy()
		{
			return null;
		}
		public virtual bool CanDropData(IDataObject dragObject, ManagedTreeNode targetTreeNode)
		{
			return false;
		}

		/// <summary>
		/// Replaces the string keys of snap with live nodes. String values are resolved as "Node";
		/// map values are resolved as "ESPNode", with each inner key resolved as "Node" into a new
		/// table. Every key must be a string, because the loop casts each one.
		/// </summary>
		public void RefreshSnapData()
		{
			Hashtable tempSnap = new Hashtable();
			foreach (String refStr in snap.Keys)
			{
				if (snap[refStr] is Hashtable == false)
				{
					AbstractNode node = (AbstractNode)AppProject.Instance.GetTargetObject("Node", refStr);
					tempSnap.Add(node, snap[refStr]);
					continue;
				}
				AbstractNode espNode = (AbstractNode)AppProject.Instance.GetTargetObject("ESPNode", refStr);
				Hashtable innerHash = (Hashtable)snap[refStr];
				Hashtable tempInnerHash = new Hashtable();
				foreach(String subStr in innerHash.Keys)
				{
					AbstractNode subNode = (AbstractNode)AppProject.Instance.GetTargetObject("Node", subStr);
					tempInnerHash.Add(subNode, innerHash[subStr]);
				}
				tempSnap.Add(espNode,tempInnerHash);
			}
			snap = tempSnap;
		}

		/// <summary>
		/// Direction is chosen by the serializer. An XmlTextWriter emits the preset/snap layout,
		/// and a StringWriter produces nothing. Otherwise an XmlTextReader fills snap and the group
		/// map back from that same layout.
		/// </summary>
		public void Serialize(CreatorSerializer Serializer)
		{
			if (Serializer.Writer is XmlTextWriter)
			{
				XmlTextWriter writer = (XmlTextWriter)Serializer.Writer;

				writer.WriteStartElement("preset");
				// name and index must go out before the first child element, since XmlWriter
				// accepts attributes only right after a start tag.
				Serializer.SerializeObject(this);
				writer.WriteAttributeString("name", this.Name);	
				writer.WriteAttributeString("index", Index.ToString());

				writer.WriteStartElement("snap");
				// The Groups section is written only when some group has snapshot values. Each
				// Group element carries the group's index, level and mute, and is closed with a
				// full end tag.
				if (groupSnapInfoMap.Count > 0)
				{
					writer.WriteStartElement("Groups");
					foreach (GroupSnapInfo groupSnapInfo in groupSnapInfoMap.Values)
					{
						writer.WriteStartElement("Group");
						writer.WriteAttributeString("index", groupSnapInfo.OwnerGroup.Index.ToString());
						writer.WriteAttributeString("level", groupSnapInfo.Level.ToString());
						writer.WriteAttributeString("mute", groupSnapInfo.Mute.ToString());
						writer.WriteFullEndElement();
					}
					writer.WriteFullEndElement();
				}
				
				
				// Only AbstractNode keys are written. A processor's PartID entry travels as the
				// RecallAbleData attribute of its ESPNode element.
				foreach(Object theObjectObj in snap.Keys)
				{
					if (theObjectObj is AbstractNode)
					{
						AbstractNode theObject = (AbstractNode) theObjectObj;
						if (theObject is ESP)
						{
							writer.WriteStartElement("ESPNode");
							writer.WriteAttributeString("TargetID", theObject.PartID.ToString());
							writer.WriteAttributeString("RecallAbleData", (String) snap[theObject.PartID]);

							Hashtable nodeMap = (Hashtable) snap[theObject];
							foreach(AbstractNode subNode in nodeMap.Keys)
							{
								if (theObject != null)
								{
									// node elements have attributes only, so WriteEndElement
									// writes them self-closing. The reader depends on that,
									// because it stops at the first end tag inside ESPNode.
									writer.WriteStartElement("node");
									writer.WriteAttributeString("TargetID", subNode.PartID.ToString());
									writer.WriteAttributeString("SnapData", (String) nodeMap[subNode]);
									writer.WriteEndElement();
								}
							}
							writer.WriteEndElement();
						}
						else
						{
							// Each non-processor node gets its own DeviceNode wrapper with a
							// single node child.
							writer.WriteStartElement("DeviceNode");
							writer.WriteStartElement("node");
							writer.WriteAttributeString("TargetID", theObject.PartID.ToString());
							writer.WriteAttributeString("SnapData", (String) snap[theObject]);
							writer.WriteEndElement();
							writer.WriteEndElement();
						}
					}
				}

				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			else if (Serializer.Writer is StringWriter)
			{
			}
			else
			{
				if (Serializer.Reader is XmlTextReader)
				{
					XmlTextReader reader = (XmlTextReader)Serializer.Reader;
					Serializer.DeserializeObject(this);
					// The current Name and Index are the defaults when an attribute is missing.
					// Assigning Name goes through its setter and can raise PresetRenamed.
					Name = (String) Serializer.ReadValue(reader, "name", typeof(string), Name);
					Index = (int) Serializer.ReadValue(reader, "index", typeof(int), Index);	
											
					// Reads up to the preset end tag. The snap end tag falls through the switch
					// without stopping the loop.
					while(reader.Read())
					{
						switch(reader.NodeType)
						{
						    case XmlNodeType.Element:
							    if (reader.Name == "Groups")
								{
									// wait until reach end of node
						            while (reader.Read())
						            {
			                            if (reader.NodeType == XmlNodeType.Element)
					                    {
			                                if (reader.Name == "Group")
			                                {
                                                Int32 index = (Int32)Serializer.ReadValue(reader, "index", typeof(Int32), -1);
                                                Double level = (Double)Serializer.ReadValue(reader, "level", typeof(Double), (Double)0);
                                                Boolean mute = (Boolean)Serializer.ReadValue(reader, "mute", typeof(Boolean), false);
                                                // The group index is 1-based into
                                                // AppProject.Instance.GROUPS, e.g. index 3 takes
                                                // GROUPS[2]. A missing index gives -1 and, like 0,
                                                // skips the entry.
                                                if(index > 0)
			                                    {
                                                    Group group = AppProject.Instance.GROUPS[index - 1];
			                                        GroupSnapInfo groupSnapInfo = new GroupSnapInfo(group);
			                                        groupSnapInfo.Level = level;
			                                        groupSnapInfo.Mute = mute;
			                                        groupSnapInfoMap.AddGroupSnapInfo(groupSnapInfo);
                                                    AddGroupEventHandler(group);    // remove group if there are no nodes anymore
			                                    }
			                                }                                        
					                    }
						                else if (reader.NodeType == XmlNodeType.EndElement)
						                {
						                    if (reader.Name == ("Groups"))
						                    {
						                        break;
						                    }
						                }
                                    }
								}
							    else if( reader.Name == "ESPnode" || reader.Name == "ESPNode")
							    {
								    Hashtable espNode=null;
								    String innerNodeID = "";
								    innerNodeID = (String) Serializer.ReadValue(reader, "TargetID", typeof(String), innerNodeID);
								    // If the processor ID does not resolve, its child elements are
								    // not consumed here, and the processor is not stored.
								    AbstractNode innerNode = ((AbstractNode)AppProject.Instance.GetTargetObject("ESPNode", innerNodeID));
								    String strTest = "";
								    strTest = (String) Serializer.ReadValue(reader, "RecallAbleData", typeof(String), strTest);
								    if (innerNode != null)
								    {
									    espNode = new Hashtable();
									    // Reads node children up to the first end tag, which is
									    // ESPNode's own because the node elements are
									    // self-closing. An entry that fails to resolve or read is
									    // skipped on its own, and a repeated ID keeps the last
									    // data.
									    while(reader.Read())
									    {
										    if (reader.NodeType == XmlNodeType.EndElement)
										    {
											    break;
										    }
										    else if (reader.NodeType == XmlNodeType.Element && reader.Name == ("node"))
										    {
											    try
											    {
												    innerNodeID = "";
												    innerNodeID = (String) Serializer.ReadValue(reader, "TargetID", typeof(String), innerNodeID);		
												    AbstractNode subNode = (AbstractNode)AppProject.Instance.GetTargetObject("Node", innerNodeID);

												    String strTestData = "";
												    strTestData = (String) Serializer.ReadValue(reader, "SnapData", typeof(String), strTestData);
											
											        if (!espNode.Contains(subNode))
											        {
											            espNode.Add(subNode, strTestData);
											        }
		                                            else
											        {
		                                                espNode[subNode] = strTestData;
											        }
											    }
											    catch (Exception)
											    {
												    // ignore
											    }
										    }
									    }
									    // The module map goes under the processor and its own data
									    // under its PartID, replacing any earlier entries.
									    if (!snap.Contains(innerNode))
									    {
									        snap.Add(innerNode,espNode);
									        snap.Add(innerNode.PartID, strTest);
									    }		
									    else
									    {
									        snap[innerNode]=espNode;
									        snap[innerNode.PartID]=strTest;
									    }
								    }
							    }
							    else if (reader.Name == "DeviceNode")
							    {
								    // Reads up to the DeviceNode end tag. The node is looked up
								    // with the "ESPNode" kind and its data is stored as a plain
								    // string; a failing entry is skipped.
								    while(reader.Read())
								    {
									    if (reader.NodeType == XmlNodeType.EndElement)
									    {
										    break;
									    }
									    else if (reader.NodeType == XmlNodeType.Element && reader.Name == ("node"))
									    {
										    try
										    {
											    String innerID = "";
											    innerID = (String) Serializer.ReadValue(reader, "TargetID", typeof(String), innerID);
											    AbstractNode subNode = (AbstractNode)AppProject.Instance.GetTargetObject("ESPNode", innerID);

											    String strTestData = "";
											    strTestData = (String) Serializer.ReadValue(reader, "SnapData", typeof(String), strTestData);
											
											    if (!snap.Contains(subNode))
											    {
											        snap.Add(subNode, strTestData);
											    }
		                                        else
											    {
		                                            snap[subNode] = strTestData;
											    }
										    }
										    catch (Exception)
										    {
											    // ignore
										    }
									    }
								    }
							    }
							    break;
						    case XmlNodeType.EndElement:
							    if (reader.Name == "preset")
								    return;
							    break;
						}
					}
					return;
				}
				else
				{
					if (Serializer.Writer is StringWriter)
					{
						return;
					}
					if (Serializer.Reader is StringReader)
					{
					}
				}
			}
		}

		/// <summary>
		/// Returns the processor's slot with group values inserted: each group's non-empty
		/// ToNetList text goes in as ":text" just before the slot's last ';'. E.g. "P={L}:{A={x}};"
		/// with texts g1 and g2 gives "P={L}:{A={x}}:g1:g2;". A slot with no ';' comes back without
		/// group values. Asking about a new processor assigns it a slot.
		/// </summary>
		public string SerializeForNetList(SerializationProtocol protocol, ESP forESP)
		{
			int nIndex = GetNetListIndex(forESP);
			if (nIndex == -1)
			{
				return null;
			}

			String strRetVal = netList[nIndex];

			#region Level and Mute Value of GroupSnapInfo
			if (groupSnapInfoMap.Count > 0)
			{
				String strGroupMute = "";
				foreach (GroupSnapInfo groupSnapInfo in groupSnapInfoMap.Values)
				{
					String groupSnapString = groupSnapInfo.ToNetList();
					if (groupSnapString == null || groupSnapString.Length < 1)
					{
						continue;
					}
					strGroupMute += ":" + groupSnapString;
				}
				if (strGroupMute.Length > 0)
				{
					int closingSCIndex = strRetVal.LastIndexOf(';');
					if (closingSCIndex > -1)
					{
						strRetVal = strRetVal.Insert(closingSCIndex, strGroupMute);
					}
				}
			}
			#endregion
			
			return strRetVal;
		}

		public string[] SerializeForTriggersActionsLinktable(ESP forESP)
		{
			// Null when no link table has been stored for that processor.
			string[] retVal = (string[])TriggersActionsLinktable[forESP];
			return retVal;
		}

		/// <summary>
		/// Solver callbacks for LoadSnap, each keeping the resolved node in currentESP. This one
		/// gives the processor a fresh, empty module map, replacing any earlier one.
		/// </summary>
		public void SolverESP(OBJREF refpoint, Object val)
		{
			Hashtable hash = new Hashtable();
			currentESP = (AbstractNode) val;
			this.snap[currentESP] = hash;
		}

		public void SolverDUPLO(OBJREF refpoint, Object val)
		{
			// Duplo and Technic store their element text directly as a string.
			currentESP = (AbstractNode) val;
			this.snap[currentESP] = (String) refpoint["contents"];
		}

		public void SolverTECHNIC(OBJREF refpoint, Object val)
		{
			currentESP = (AbstractNode) val;
			this.snap[currentESP] = (String) refpoint["contents"];
		}
	
		/// <summary>
		/// Adds the module's text to the map of the processor most recently set by a solver.
		/// Nothing is stored once currentESP has been cleared, and the entry must be a map.
		/// </summary>
		public void SolverNODE(OBJREF refpoint, object val)
		{
			if (currentESP != null)
			{
				Hashtable hash = (Hashtable)this.snap[currentESP];
				hash[(AbstractNode)val] = (String) refpoint["contents"];
			}
		}

		/// <summary>
		/// Reads a snap element with one child element per node. Each child is resolved through an
		/// OBJREF whose solver stores the element text. An empty snap element returns at once;
		/// otherwise Read would move past it into the content that follows.
		/// </summary>
		public void LoadSnap(CreatorSerializer serializer)
		{
			XmlTextReader reader = (XmlTextReader)serializer.Reader;

			if (reader.IsEmptyElement)
			{
				return;
			}
			while (reader.Read())
			{
				switch(reader.NodeType)
				{
					case XmlNodeType.Element:
						if (reader.Name == "ESPnode")
						{
							// Order matters: ReadRef opens the reference, the solver is attached,
							// Read moves onto the text whose Value becomes "contents", and
							// ReadRef(refpoint) completes it. The reader then sits on the text
							// node, so the later name checks do not match this element again.
							OBJREF refpoint = serializer.ReadRef();
							refpoint.Solver += new SOLVER(SolverESP);
							reader.Read();
							refpoint["contents"] = reader.Value;
							serializer.ReadRef(refpoint);
						}
						if (reader.Name == "DUPLOnode")
						{
							OBJREF refpoint = serializer.ReadRef();
							refpoint.Solver += new SOLVER(SolverDUPLO);
							reader.Read();
							refpoint["contents"] = reader.Value;
							serializer.ReadRef(refpoint);
						}
						if (reader.Name == "TECHNICnode")
						{
							OBJREF refpoint = serializer.ReadRef();
							refpoint.Solver += new SOLVER(SolverTECHNIC);
							reader.Read();
							refpoint["contents"] = reader.Value;
							serializer.ReadRef(refpoint);
						}
						if (reader.Name == "node")
						{
							OBJREF refpoint = serializer.ReadRef();
							refpoint.Solver += new SOLVER(SolverNODE);
							reader.Read();
							refpoint["contents"] = reader.Value;
							serializer.ReadRef(refpoint);
						}
						break;
					case XmlNodeType.EndElement:
						// Leaving a processor, Duplo or Technic element clears currentESP, so a
						// node element outside one is not stored.
						if (reader.Name == ("ESPnode") 
							   ||reader.Name == ("DUPLOnode") 
							   || reader.Name == ("TECHNICnode"))
							currentESP=null;
						if (reader.Name == ("snap"))
						{
							return;
						}
						break;
				}
			}
		}

        #region private members
        /// <summary>
        /// Rebuilds with every property of the node.
        /// </summary>
        protected virtual void MakeNetList(AbstractNode node)
        {
            this.MakeNetList(node, null);
        }
		/// <summary>
		/// Rebuilds the netlist slot of the node's processor from what is memorized: the preset's
		/// link table entry, then one ":{...}" block per memorized module of that processor and
		/// its Technic panels (the node itself with the named properties only, all when the names
		/// are null), closed by ";". Input, output, GPI and serial blocks carry no preset values.
		/// </summary>
		protected virtual void MakeNetList(AbstractNode node, String[] strPropertyNames)
		{
			// Builds text as described above and stores it in the slot. Modules are visited in
			// Hashtable order, which does not follow insertion order.
			int nIndex = GetNetListIndex(node);
			if (nIndex == -1)
				return;
			ArrayList modules = new ArrayList();
			foreach (object key in snap.Keys)
			{
				if (key is ESP && snap[key] is Hashtable && GetNetListIndex((AbstractNode)key) == nIndex)
					modules.AddRange(((Hashtable)snap[key]).Keys);
				else if (key is Technic && GetNetListIndex((AbstractNode)key) == nIndex)
					modules.Add(key);
			}
			if (!(node is ESP) && !modules.Contains(node))
				modules.Add(node);

			String strNetList = PREFIX + index + "={LINKTABLE={" + index + "=O}}";
			foreach (AbstractNode module in modules)
			{
				if (module is Input || module is Output || module is GPI
						|| module is Serialin || module is Serialout)
					continue;
				Norvivex.Creator.Properties.CreatorPropertyCollection props = module.Properties;
				if (module == node && strPropertyNames != null)
				{
					props = new Norvivex.Creator.Properties.CreatorPropertyCollection();
					foreach (String strName in strPropertyNames)
						props.Add(module.GetProperty(strName));
				}
				strNetList += ":{" + module.SerializeNetList(props) + "}";
			}
			netList[nIndex] = strNetList + ";";
		}
		/// <summary>
		/// Maps a node to its processor's slot. A processor uses its own PartID and any other node
		/// its ParentESP's; no processor, or PartID -1, gives -1. Slots are handed out in order of
		/// first request and never released: the first processor seen gets 0, the second 1.
		/// </summary>
		protected int GetNetListIndex(AbstractNode node)
		{
			int PartID = -1;
			if (node is ESP)
			{
				PartID = ((ESP)node).PartID;
			}
			else if (node is Technic)
			{
				// A Technic takes the slot of the processor it belongs to.
				if(((Technic)node).ParentESP == null)
				    return -1;
				PartID = ((Technic)node).ParentESP.PartID;
			}
			else if( node.ParentESP != null)
			{
				PartID = node.ParentESP.PartID;
			}

			if (PartID == -1)
			{
				return -1;
			}

			// ArrayList.IndexOf compares the boxed PartIDs by value.
			int index = this.netListIndex.IndexOf(PartID);
			if (index == -1)
			{
				index = this.netListIndex.Add(PartID);
			}
			return index;
		}
		/// <summary>
		/// Spreads a Technic address change. First the stored XML Address property is rewritten;
		/// then, when the Technic has a processor with an AddressIndex, the LOCKPUI and TECHNIC
		/// references in every netlist slot and every link-table string are rewritten too. Null
		/// arguments or equal IDs change nothing.
		/// </summary>
		public void updatePresetTechnicID(Technic technic, string oldID, string newID)
		{
			if (technic == null || oldID == null || newID == null)
			{
				return;
			}
			if (oldID == newID)
			{
				return;
			}

			if (this.snap.ContainsKey(technic))
			{
				String nodeData = this.snap[technic] as String;
				if (nodeData != null)
				{
					// Only this exact Address property of type System.Int32 is rewritten; any
					// other occurrence of the ID stays as it is.
					String oldString = "<property name=\"Address\" propType=\"System.Int32\" propValue=\"" + oldID + "\"";
					String newString = "<property name=\"Address\" propType=\"System.Int32\" propValue=\"" + newID + "\"";

					if (oldString != newString)
					{
						// Replace rewrites every occurrence in one pass. The loop repeats only if
						// a replacement produces the old text again.
						while(nodeData.IndexOf(oldString) > -1)
						{
							nodeData = nodeData.Replace(oldString, newString);
						}
						this.snap[technic] = nodeData;
					}
				}
			}
			// Without a processor only the stored XML is updated and the netlist and link tables
			// are left untouched.
			int espID = -1;
			if (technic.ParentESP == null)
				return;
			espID = technic.ParentESP.AddressIndex;
			if (espID == -1)
				return;
			for (int i = 0; i < this.netList.Length; ++i)
			{
				string nodeNetlist = this.netList[i];
				if (nodeNetlist == null)
					continue;

				// Each reference is tried with the processor ID both plain and padded to four
				// digits. For processor 7 and old ID 2 that is "LOCKPUI{TECHNIC,7,2," and
				// "LOCKPUI{TECHNIC,0007,2,". From 1000 upward both forms are equal, and the second
				// pass finds nothing.
				string oldString = "LOCKPUI{TECHNIC," + espID + "," + oldID + ",";
				string newString = "LOCKPUI{TECHNIC," + espID + "," + newID + ",";

				if (oldString != newString)
				{
					while(nodeNetlist.IndexOf(oldString) > -1)
					{
						nodeNetlist = nodeNetlist.Replace(oldString, newString);
					}
					this.netList[i] = nodeNetlist;
				}

				oldString = "LOCKPUI{TECHNIC," + espID.ToString("0000") + "," + oldID + ",";
				newString = "LOCKPUI{TECHNIC," + espID.ToString("0000") + "," + newID + ",";

				if (oldString != newString)
				{
					while(nodeNetlist.IndexOf(oldString) > -1)
					{
						nodeNetlist = nodeNetlist.Replace(oldString, newString);
					}
					this.netList[i] = nodeNetlist;
				}

				// This form carries no processor ID, so it is replaced in every slot.
				oldString = "TECHNIC={" + oldID + "}";
				newString = "TECHNIC={" + newID + "}";

				if (oldString != newString)
				{
					while(nodeNetlist.IndexOf(oldString) > -1)
					{
						nodeNetlist = nodeNetlist.Replace(oldString, newString);
					}
					this.netList[i] = nodeNetlist;
				}
			}

			// The link-table arrays are edited in place, so the stored tables change without being
			// assigned back.
			foreach (Object espKey in this.TriggersActionsLinktable.Keys)
			{
				String[] arrOfLinktables = this.TriggersActionsLinktable[espKey] as string[];
				if (arrOfLinktables != null)
				{
					
					for(int i = 0 ; i < arrOfLinktables.Length ; i++)
					{
						String tempString = arrOfLinktables[i];
						if (tempString != null)
						{
							String oldString = "LOCKPUI{TECHNIC," + espID + "," + oldID + ",";
							String newString = "LOCKPUI{TECHNIC," + espID + "," + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
							oldString = "LOCKPUI{TECHNIC," + espID.ToString("0000") + "," + oldID + ",";
							newString = "LOCKPUI{TECHNIC," + espID.ToString("0000") + "," + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
						}
						tempString = arrOfLinktables[i];
						if (tempString != null)
						{
							String oldString = "TECHNIC{" + espID + "," + oldID + ",";
							String newString = "TECHNIC{" + espID + "," + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
							oldString = "TECHNIC{" + espID.ToString("0000") + "," + oldID + ",";
							newString = "TECHNIC{" + espID.ToString("0000") + "," + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Processor ID change. Both IDs must parse as ints, and -1 on either side stops the
		/// method. It rewrites LOCKPUI prefixes in the netlist slots, and in the link tables the
		/// DUP/TE_V references (by regex) plus the LOCKPUI, TECHNIC{ and SERIALIN{ prefixes, each
		/// plain and padded. Finally it rebuilds the processor's tree node.
		/// </summary>
		public void updatePresetEspID(ESP esp, string oldEspID, string newEspID)
		{
			if (oldEspID == null || newEspID == null)
			{
				return;
			}

			if (oldEspID == newEspID)
			{
				return;
			}
			int oldID = -1;
			int newID = -1;
			try
			{
				oldID = int.Parse(oldEspID);
				newID = int.Parse(newEspID);
			}
			catch
			{
				return;
			}
			if (oldID == -1 || newID == -1)
				return;
			
			
			for (int i = 0; i < this.netList.Length; ++i)
			{
				string nodeNetlist = this.netList[i];
				if (nodeNetlist == null)
					continue;

				// In the slots only the LOCKPUI prefix changes; e.g. old 7 and new 9 turn
				// "LOCKPUI{TECHNIC,7," and "LOCKPUI{TECHNIC,0007," into the 9 and 0009 forms.
				string oldString = "LOCKPUI{TECHNIC," + oldID + ",";
				string newString = "LOCKPUI{TECHNIC," + newID + ",";

				if (oldString != newString)
				{
					while(nodeNetlist.IndexOf(oldString) > -1)
					{
						nodeNetlist = nodeNetlist.Replace(oldString, newString);
					}
					this.netList[i] = nodeNetlist;
				}

				oldString = "LOCKPUI{TECHNIC," + oldID.ToString("0000") + ",";
				newString = "LOCKPUI{TECHNIC," + newID.ToString("0000") + ",";

				if (oldString != newString)
				{
					while(nodeNetlist.IndexOf(oldString) > -1)
					{
						nodeNetlist = nodeNetlist.Replace(oldString, newString);
					}
					this.netList[i] = nodeNetlist;
				}
			}

			foreach (Object espKey in this.TriggersActionsLinktable.Keys)
			{
				String[] arrOfLinktables = this.TriggersActionsLinktable[espKey] as string[];
				if (arrOfLinktables != null)
				{
					
					for(int i = 0 ; i < arrOfLinktables.Length ; i++)
					{
						String tempString = arrOfLinktables[i];
						if (tempString != null)
						{
							// Only the ID at the end of each DUP or TE_V reference that the
							// pattern matches is replaced; other "oldID=" or "oldID}" text in
							// the string is left alone.
							while (Regex.IsMatch(tempString,
								"DUP[0-9]+_[0-9]+_[0-9]+_" + oldID + "="))
							{
								// ${1} keeps the matched prefix, so with old 5 and new 9
								// "DUP1_2_3_5=" becomes "DUP1_2_3_9=".
								tempString = Regex.Replace(tempString, "(DUP[0-9]+_[0-9]+_[0-9]+_)" + oldID + "=", "${1}" + newID + "=");
							}
							while (Regex.IsMatch(tempString,
								"DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_" + oldID + "="))
							{
								tempString = Regex.Replace(tempString, "(DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_)" + oldID + "=", "${1}" + newID + "=");
							}
							while (Regex.IsMatch(tempString,
								"{DUP[0-9]+_[0-9]+_[0-9]+_" + oldID + "}"))
							{
								tempString = Regex.Replace(tempString, "({DUP[0-9]+_[0-9]+_[0-9]+_)" + oldID + "}", "${1}" + newID + "}");
							}
							while (Regex.IsMatch(tempString,
								"{DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_" + oldID + "}"))
							{
								tempString = Regex.Replace(tempString, "({DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_)" + oldID + "}", "${1}" + newID + "}");
							}

							while (Regex.IsMatch(tempString,
								"TE_V[0-9]+_.+_" + oldID + "="))
							{
								tempString = Regex.Replace(tempString, "(TE_V[0-9]+_.+_)" + oldID + "=", "${1}" + newID + "=");
							}
							while (Regex.IsMatch(tempString,
								"TE_V[0-9]+_.+_.+_" + oldID + "="))
							{
								tempString = Regex.Replace(tempString, "(TE_V[0-9]+_.+_.+_)" + oldID + "=", "${1}" + newID + "=");
							}
							while (Regex.IsMatch(tempString,
								"{TE_V[0-9]+_.+_" + oldID + "}"))
							{
								tempString = Regex.Replace(tempString, "({TE_V[0-9]+_.+_)" + oldID + "}", "${1}" + newID + "}");
							}
							while (Regex.IsMatch(tempString,
								"{TE_V[0-9]+_.+_.+_" + oldID + "}"))
							{
								tempString = Regex.Replace(tempString, "({TE_V[0-9]+_.+_.+_)" + oldID + "}", "${1}" + newID + "}");
							}

							// The same eight patterns again with both IDs padded, e.g. old 5
							// becomes "0005".
							while (Regex.IsMatch(tempString,
								"DUP[0-9]+_[0-9]+_[0-9]+_" + oldID.ToString("0000") + "="))
							{
								tempString = Regex.Replace(tempString, "(DUP[0-9]+_[0-9]+_[0-9]+_)" + oldID.ToString("0000") + "=", "${1}" + newID.ToString("0000") + "=");
							}
							while (Regex.IsMatch(tempString,
								"DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_" + oldID.ToString("0000") + "="))
							{
								tempString = Regex.Replace(tempString, "(DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_)" + oldID.ToString("0000") + "=", "${1}" + newID.ToString("0000") + "=");
							}
							while (Regex.IsMatch(tempString,
								"{DUP[0-9]+_[0-9]+_[0-9]+_" + oldID.ToString("0000") + "}"))
							{
								tempString = Regex.Replace(tempString, "({DUP[0-9]+_[0-9]+_[0-9]+_)" + oldID.ToString("0000") + "}", "${1}" + newID.ToString("0000") + "}");
							}
							while (Regex.IsMatch(tempString,
								"{DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_" + oldID.ToString("0000") + "}"))
							{
								tempString = Regex.Replace(tempString, "({DUP[0-9]+_[0-9]+_[0-9]+_[0-9]+_)" + oldID.ToString("0000") + "}", "${1}" + newID.ToString("0000") + "}");
							}

							// These padded TE_V "=" patterns are anchored with ^, so they match
							// only a reference at the very start of the string.
							while (Regex.IsMatch(tempString,
								"^TE_V[0-9]+_.+_" + oldID.ToString("0000") + "="))
							{
								tempString = Regex.Replace(tempString, "(^TE_V[0-9]+_.+_)" + oldID.ToString("0000") + "=", "${1}" + newID.ToString("0000") + "=");
							}
							while (Regex.IsMatch(tempString,
								"^TE_V[0-9]+_.+_.+_" + oldID.ToString("0000") + "="))
							{
								tempString = Regex.Replace(tempString, "(^TE_V[0-9]+_.+_.+_)" + oldID.ToString("0000") + "=", "${1}" + newID.ToString("0000") + "=");
							}
							while (Regex.IsMatch(tempString,
								"{TE_V[0-9]+_.+_" + oldID.ToString("0000") + "}"))
							{
								tempString = Regex.Replace(tempString, "({TE_V[0-9]+_.+_)" + oldID.ToString("0000") + "}", "${1}" + newID.ToString("0000") + "}");
							}
							while (Regex.IsMatch(tempString,
								"{TE_V[0-9]+_.+_.+_" + oldID.ToString("0000") + "}"))
							{
								tempString = Regex.Replace(tempString, "({TE_V[0-9]+_.+_.+_)" + oldID.ToString("0000") + "}", "${1}" + newID.ToString("0000") + "}");
							}

							arrOfLinktables[i] = tempString;

							String oldString = "LOCKPUI{TECHNIC," + oldID + ",";
							String newString = "LOCKPUI{TECHNIC," + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
							oldString = "LOCKPUI{TECHNIC," + oldID.ToString("0000") + ",";
							newString = "LOCKPUI{TECHNIC," + newID.ToString("0000") + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
						}
						// Each group of passes rereads the element, so it builds on the edits made
						// before it.
						tempString = arrOfLinktables[i];
						if (tempString != null)
						{
							String oldString = "TECHNIC{" + oldID + ",";
							String newString = "TECHNIC{" + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
							oldString = "TECHNIC{" + oldID.ToString("0000") + ",";
							newString = "TECHNIC{" + newID.ToString("0000") + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
						}
						tempString = arrOfLinktables[i];
						if (tempString != null)
						{
							String oldString = "SERIALIN{" + oldID + ",";
							String newString = "SERIALIN{" + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
							oldString = "SERIALIN{" + oldID.ToString("0000") + ",";
							newString = "SERIALIN{" + newID.ToString("0000") + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
						}
					}
				}
			}
			// Redraws the processor's entry with its new ID.
			this.UpdateTargetTreeNode(esp);

		}
		/// <summary>
		/// Duplo address change. Each quoted occurrence of the old address in the stored string is
		/// replaced, with inner quotes escaped as \". The netlist and link-table references are
		/// updated only when both addresses have four dot-separated parts.
		/// </summary>
		public void updatePresetDuploID(Duplo duplo, string oldAddress, string newAddress)
		{
			if (duplo == null || oldAddress == null || newAddress == null)
			{
				return;
			}
			if (oldAddress == newAddress)
			{
				return;
			}

			if(this.snap.ContainsKey(duplo))
			{
				String nodeData = this.snap[duplo] as String;
				if (nodeData != null)
				{
					// Wrapping in quotes matches the whole attribute value, not a substring of
					// another value.
					String oldString = "\"" + oldAddress.Replace("\"", "\\\"") + "\"";
					String newString = "\"" + newAddress.Replace("\"", "\\\"") + "\"";

					if (oldString != newString)
					{
						while(nodeData.IndexOf(oldString) > -1)
						{
							nodeData = nodeData.Replace(oldString, newString);
						}
						this.snap[duplo] = nodeData;
					}
				}
			}

			String[] arrOldID = oldAddress.Split(".".ToCharArray());
			String[] arrNewID = newAddress.Split(".".ToCharArray());

			if (arrOldID.Length != 4 || arrNewID.Length != 4)
				return;

			int oldID = -1;
			int newID = -1;
			try
			{
				// The last part is the ID; e.g. old and new addresses ending in 12 and 20 turn
				// "LOCKPUI{DUPLO,,12," into "LOCKPUI{DUPLO,,20," and "0012" into "0020", and the
				// same for "DUPLO{12,".
				oldID = int.Parse(arrOldID[3]);
				newID = int.Parse(arrNewID[3]);
			}
			catch
			{
				return;
			}
			if (oldID == -1 || newID == -1)
				return;

			for (int i = 0; i < this.netList.Length; ++i)
			{
				string nodeNetlist = this.netList[i];
				if (nodeNetlist == null)
					continue;

				string oldString = "LOCKPUI{DUPLO,," + oldID + ",";
				string newString = "LOCKPUI{DUPLO,," + newID + ",";

				if (oldString != newString)
				{
					while(nodeNetlist.IndexOf(oldString) > -1)
					{
						nodeNetlist = nodeNetlist.Replace(oldString, newString);
					}
					this.netList[i] = nodeNetlist;
				}

				oldString = "LOCKPUI{DUPLO,," + oldID.ToString("0000") + ",";
				newString = "LOCKPUI{DUPLO,," + newID.ToString("0000") + ",";

				if (oldString != newString)
				{
					while(nodeNetlist.IndexOf(oldString) > -1)
					{
						nodeNetlist = nodeNetlist.Replace(oldString, newString);
					}
					this.netList[i] = nodeNetlist;
				}
			}

			foreach (Object espKey in this.TriggersActionsLinktable.Keys)
			{
				String[] arrOfLinktables = this.TriggersActionsLinktable[espKey] as string[];
				if (arrOfLinktables != null)
				{
					
					for(int i = 0 ; i < arrOfLinktables.Length ; i++)
					{
						String tempString = arrOfLinktables[i];
						if (tempString != null)
						{
							String oldString = "LOCKPUI{DUPLO,," + oldID + ",";
							String newString = "LOCKPUI{DUPLO,," + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
							oldString = "LOCKPUI{DUPLO,," + oldID.ToString("0000") + ",";
							newString = "LOCKPUI{DUPLO,," + newID.ToString("0000") + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
						}
						tempString = arrOfLinktables[i];
						if (tempString != null)
						{
							String oldString = "DUPLO{" + oldID + ",";
							String newString = "DUPLO{" + newID + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
							oldString = "DUPLO{" + oldID.ToString("0000") + ",";
							newString = "DUPLO{" + newID.ToString("0000") + ",";
		
							if (oldString != newString)
							{
								while(tempString.IndexOf(oldString) > -1)
								{
									tempString = tempString.Replace(oldString, newString);
								}
								arrOfLinktables[i] = tempString;
							}
						}
					}
				}
			}
			// Redraws the Duplo's entry after its data changed.
			this.UpdateTargetTreeNode(duplo);
		}
		
		/// <summary>
		/// Reconciles the preset with the current node list. New processor modules are snapshotted
		/// and appended to the slot and tree, while modules gone from a processor's graph are cut
		/// out. Non-processor nodes are added if missing, and top-level entries whose node is no
		/// longer in aNodes are removed. Always returns true.
		/// </summary>
		public bool updatePreset(AbstractNode[] aNodes)
		{
			Hashtable nowNodeTable = new Hashtable();
			Hashtable snapNodeTable = new Hashtable();
			ArrayList deviceNodeTable = new ArrayList();
			ArrayList deleteSubNodeTable = new ArrayList();

			bool bNewSnap = false;
			foreach(AbstractNode ANode in aNodes)
			{
				bNewSnap = false;
				if (ANode is ESP)
				{
					Hashtable espNode = (Hashtable) snap[ANode];
					if (espNode == null)
					{
						espNode = new Hashtable();
						bNewSnap = true;
					}
					
					foreach (GoObject objECSubNode in ((ESP)ANode).CompositeView.GraphDoc)
					{
						if (objECSubNode is AbstractNode && !(objECSubNode is GPI))
						{
							AbstractNode ECSubNode = (AbstractNode)objECSubNode;
							// Only modules without a snapshot are added; existing snapshots are
							// not refreshed here.
							if (espNode[ECSubNode] == null)
							{
								espNode[ECSubNode] = ECSubNode.SerializeForRecalAbleData();
								int netIndex = this.GetNetListIndex(ANode);
								if (netIndex == -1)
									continue;
								// Appends the module block directly instead of rebuilding the
								// whole slot.
								netList[netIndex] = NLEdit_AddModule(netList[netIndex], ECSubNode);
								this.AddTargetTreeNode(ECSubNode.ParentESP, ECSubNode);
								this.UpdateTargetTreeNode(ECSubNode);
							
							}
							snapNodeTable[ECSubNode] = 1;
						}
					}

					if (bNewSnap == true)
					{
						snap.Add(ANode,espNode);
						snap.Add(ANode.PartID, ANode.SerializeForRecalAbleData());
						
						this.UpdateTargetTreeNode(ANode);
	                    // Not inside a try, so an exception for an uncompiled processor leaves
	                    // updatePreset with the remaining nodes unprocessed.
	                    String[] arr = ((ESP)ANode).SerializeNetListTriggerActionLinktable((ESP)ANode, Index);
	                    TriggersActionsLinktable[ANode] = arr;
					}

					// Removed modules are collected first and deleted afterwards, because a
					// Hashtable cannot change while its Keys are being enumerated.
					deleteSubNodeTable.Clear();
					foreach (AbstractNode ECNode in espNode.Keys)
					{
						if (snapNodeTable[ECNode] == null)
						{
							deleteSubNodeTable.Add(ECNode);
							this.RemoveTargetTreeNode(ECNode);
						}
					}
					foreach (AbstractNode ECNode in deleteSubNodeTable)
					{
						espNode.Remove(ECNode);
						int netIndex = this.GetNetListIndex(ANode);
						if (netIndex != -1)
						{
							netList[netIndex] = NLEdit_DeleteModule(netList[netIndex],ECNode);
							try
							{
								if (TriggersActionsLinktable.Contains(ANode))
								{
									String[] arr = ((ESP)ANode).SerializeNetListTriggerActionLinktable((ESP)ANode, Index);
									TriggersActionsLinktable[ANode] = arr;
								}
							}
							catch (Exception)
							{
								// ignore; The ESP hasn't been compiled yet.
							}
						}
					}

				}
				else
				{
					// An existing snapshot of a non-processor node is kept as it is.
					if (!snap.ContainsKey(ANode))
					{
						snap.Add(ANode, ANode.SerializeForRecalAbleData());
					}
					if (!m_MapTreeNode.Contains(ANode))
					{
						this.AddTargetTreeNode(null, ANode);
						this.UpdateTargetTreeNode(ANode);
					}

					nowNodeTable[ANode] = 1;
				}
			}

			foreach (Object obj in snap.Keys)
			{
				if (obj is AbstractNode)
				{
					AbstractNode PResetNode = (AbstractNode)obj;
					bool bFindNode = false;

					if (PResetNode is Duplo || PResetNode is Technic ||
						PResetNode is ESP || PResetNode is DeviceNode)
					{
						foreach (AbstractNode aNode in aNodes)
						{
							// Matching is by reference, so an equal but different node object
							// counts as gone.
							if (object.ReferenceEquals(aNode, PResetNode))
								bFindNode = true;
						}
						if (bFindNode == false)
						{
							deviceNodeTable.Add(PResetNode);
							this.RemoveTargetTreeNode(PResetNode);
						}
					}
				}
			}

			foreach (Object obj in deviceNodeTable)
			{
				if (obj is ESP)
				{
					Hashtable espNode = (Hashtable)snap[obj];
					espNode.Clear();
				}
				// The PartID key is removed for every removed node, not only processors.
				snap.Remove(obj);
				snap.Remove(((AbstractNode)obj).PartID);
			}
			return true;
		}
		/// <summary>
		/// Appends one module block to a slot, skipping processors and I/O, GPI and serial nodes.
		/// E.g. slot "P={L}:{A={x}};" and module text "M(1234)=k{v=1};" become "M={v=1}" and give
		/// "P={L}:{A={x}}:{M={v=1}};". Assumes the last character of NetList is the closing ';',
		/// which is dropped and added back.
		/// </summary>
		public string NLEdit_AddModule(String NetList, object node)
		{
			if (!(node is AbstractNode) || node is ESP)
			{
				return NetList;
			}
			AbstractNode absNode = (AbstractNode) node;
			if (absNode is Input || absNode is Output || absNode is GPI
					|| absNode is Serialin || absNode is Serialout)
			{
				return NetList;
			}
			
			Regex aReg = new Regex("\\([0-9]{4}\\)=.*?{");

			// Delete the last character from Netlist in order to append a new Module netlist.
			NetList = NetList.Remove(NetList.Length-1, 1);
			String SearchString = absNode.SerializeNetList();
			// An older netlist line ends with "};". That terminator is folded into "}" so that only the
			// outer ";" remains at the end of the netlist.
			SearchString = SearchString.Replace("};", "}");
			SearchString = aReg.Replace(SearchString, "={");
			
			// Adding Module netlist
			NetList+= ":{" + SearchString + "};";

			return NetList;
		}

		public string NLEdit_DeleteModule(String NetList, object node)
		{
			if (!(node is AbstractNode) || node is ESP)
			{
				return NetList;
			}
			AbstractNode absNode = (AbstractNode) node;
			if (absNode is Input || absNode is Output || absNode is GPI
					|| absNode is Serialin || absNode is Serialout)
			{
				return NetList;
			}

			String ManagedName = absNode.GetNodeNetListID();
			// A module block starts with ":{" plus the key of the block's netlist line, as
			// NLEdit_AddModule and MakeNetList write it. Everything through the first
			// "}}" after it is removed, including both braces.
			int StartFrom = NetList.IndexOf(":{"+ManagedName);
			if (StartFrom < 0)
			{
				return NetList;
			}
			int EndTo = NetList.IndexOf("}}", StartFrom);
			if (EndTo < 0)
			{
				return NetList;
			}

			// E.g. "P={L}:{M={a}}:{N={b}};" with key M loses ":{M={a}}" and becomes
			// "P={L}:{N={b}};". The cut ends at the first "}}", so the block is expected to nest
			// no deeper.
			NetList = NetList.Remove(StartFrom, EndTo+2-StartFrom);

			return NetList;
		}

		#endregion
		
		/// <summary>
		/// Moves the group snapshots of fromPreset into this preset. This preset's group tree nodes
		/// and snapshots are removed and unsubscribed, then fromPreset's are added and subscribed,
		/// and fromPreset's map is cleared. New group tree nodes are added only when this preset
		/// showed at least one before, under that node's parent.
		/// </summary>
		public void CopyGroupSnapInfoTo(Preset fromPreset)
		{
			TreeNode groupNodeFather = null;
			
			// Keys are copied to an array so the map and tree can change during the loop.
			foreach (Group group in new ArrayList(this.groupSnapInfoMap.Keys).ToArray(typeof(Group)))
			{
				if (m_MapTreeNode.ContainsKey(group))
				{
					ManagedTreeNode groupTreeNode = m_MapTreeNode[group] as ManagedTreeNode;
					m_MapTreeNode.Remove(group);
					if (groupTreeNode != null)
					{
						groupNodeFather = groupTreeNode.Parent;
						groupTreeNode.Remove();
					}
				}
			}
	
			foreach (Group group in new ArrayList(this.groupSnapInfoMap.Keys).ToArray(typeof(Group)))
			{
				this.groupSnapInfoMap.RemoveGroupSnapInfo(group);
				RemoveGroupEventHandler(group);
			}
			
			foreach (Group fromGroup in fromPreset.groupSnapInfoMap.Keys)
			{
				GroupSnapInfo groupSnapInfo = fromPreset.groupSnapInfoMap.GetGroupSnapInfo(fromGroup);
				this.groupSnapInfoMap.AddGroupSnapInfo(groupSnapInfo);
				AddGroupEventHandler(fromGroup);
				if (groupNodeFather != null)
				{
					ManagedTreeNode newNode = CreateGroupTreeNode(groupSnapInfo);
					groupNodeFather.Nodes.Add(newNode);
					m_MapTreeNode[fromGroup] = newNode;
				}
			}
			
			fromPreset.groupSnapInfoMap.Clear();
		}
		
		/// <summary>
		/// Rename, Store, Recall and Clear. In online mode Rename and Clear are disabled.
		/// </summary>
		public virtual ContextMenu CreateContextMenu(Object item)
		{
			ContextMenu rootMenu = new ContextMenu();
	
			ManagedMenuItem miRename = new ManagedMenuItem("Rename", this, new EventHandler(OnRename), Shortcut.F2);
			ManagedMenuItem miStore = new ManagedMenuItem("Store", this, new EventHandler(AppProject.Instance.StorePreset));
			ManagedMenuItem miRecall = new ManagedMenuItem("Recall", this, new EventHandler(AppProject.Instance.RecallPreset));
			ManagedMenuItem miClear = new ManagedMenuItem("Clear", this, new EventHandler(AppProject.Instance.ClearPreset));
			rootMenu.MenuItems.Add(miRename);
			rootMenu.MenuItems.Add(miStore);
			rootMenu.MenuItems.Add(miRecall);
			rootMenu.MenuItems.Add(miClear);
			if (IDEForm.App.m_OnlineMode)
			{
			    miRename.Enabled = false;
                miClear.Enabled = false;
			}
			return rootMenu;
		}	
		
		/// <summary>
		/// One dialog instance is created on first use and reused for later renames.
		/// </summary>
		public virtual void OnRename(System.Object sender, System.EventArgs e)
		{
			if (setNameForm == null)
			{
				setNameForm = new SetNameForm(this);
			}
			
			setNameForm.ShowDialog(IDEForm.App);
		}

        #region attributes
        #region events
        private PresetEventHandler PresetRenamedHandler;
        /// <summary>
        /// Synchronized accessors lock on this instance while adding or removing handlers.
        /// </summary>
        public event PresetEventHandler PresetRenamed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                PresetRenamedHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                PresetRenamedHandler -= value;
            }
        }
        #endregion
        /// <summary>
        /// An unchanged name does nothing. Without subscribers, only the field changes: the tree
        /// label, the event and the change flag are handled only when a handler is attached.
        /// </summary>
        public virtual String Name
		{
			set
		    {
				if (this.name == value)
				{
					return;
				}
				
				String tempString = this.name;
				this.name = value;
				if (this.PresetRenamedHandler != null)
				{
					PresetEventArgs eventargs = new PresetEventArgs(PresetEventType.RENAME_PRESET);
					eventargs.OldName = tempString;
					eventargs.NewName = this.name;
					if (this.m_MasterTree != null)
						this.m_MasterTree.Text = "Preset " + Index + ": \"" + Name + "\""; 
					this.PresetRenamedHandler(this, eventargs);
					IDEForm.SetChangeFlag(true);
				}
			}
			get{return this.name;}
		}
		/// <summary>
		/// Setting Index neither relabels the tree node nor rewrites the netlist headers.
		/// </summary>
		public virtual int Index
		{
			set{this.index = value;}
			get{return this.index;}
		}

		/// <summary>
		/// Number of netlist slots, i.e. processors one preset can hold.
		/// </summary>
		static protected int MAX_ESP = 254;
		/// <summary>
		/// Keys are memorized nodes plus processor PartIDs. A processor maps to a Hashtable of
		/// module → data string, and its PartID maps to the processor's own data string; any other
		/// node maps to a string.
		/// </summary>
		protected Hashtable snap = new Hashtable();
		protected String PREFIX = "PRESET";
		/// <summary>
		/// Netlist text per slot, indexed by GetNetListIndex.
		/// </summary>
		protected String[] netList = new String[MAX_ESP];
		/// <summary>
		/// PartID per slot position; a processor's position here is its slot number.
		/// </summary>
		protected ArrayList netListIndex = new ArrayList();
		/// <summary>
		/// Processor → string[] of trigger/action link tables.
		/// </summary>
		protected Hashtable TriggersActionsLinktable = new Hashtable();

		/// <summary>
		/// Node, processor PartID or group → tree node.
		/// </summary>
		public Hashtable m_MapTreeNode;

		protected string name = null;
		protected int index = -1;

		private GroupSnapInfoMap groupSnapInfoMap = new GroupSnapInfoMap();
		
		private ManagedTreeNode m_MasterTree = null;
		/// <summary>
		/// Processor, Duplo or Technic whose element LoadSnap is currently inside; shared by the
		/// Solver callbacks.
		/// </summary>
		private AbstractNode currentESP = null;
		private SetNameForm setNameForm = null;
        #endregion
    }
}
