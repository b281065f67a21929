using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Groups;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.ParameterSets
{
	/// <summary>
	/// GroupSnapInfoMap is a Group-GroupSnapInfo map, so that we can 
	/// quickly get GroupSnapInfo from a specific Group instance.
	/// </summary>
	internal class GroupSnapInfoMap 
	{
		//This hashtable contains all of the mappings (pairs) from Group to GroupSnapInfo
		private Hashtable groupSnapInfoMap = new Hashtable();

		/// <summary>
		/// Returns the count of the the group ---> GroupSnapInfo count
		/// </summary>
		public int Count { get { return this.groupSnapInfoMap.Count; } }
		public ICollection Keys { get { return this.groupSnapInfoMap.Keys; } }
		public ICollection Values { get { return this.groupSnapInfoMap.Values; } }

		public GroupSnapInfoMap() { }

		/// <summary>
		/// Verifies whether specific Group has a GroupSnapInfo pair
		/// </summary>
		/// <param name="group">The specific group instance</param>
		public bool Contains(Group group) 
		{
			return this.groupSnapInfoMap.ContainsKey(group);
		}

		/// <summary>
		/// Adds group ---> GroupSnapInfo to the current map
		/// The current group entry will be save as an entry
		/// </summary>
		public void AddGroupSnapInfo(Group group)
		{
			// Replaces any earlier snapshot for this group with one taken from its current level,
			// mute and linked entries.
			this.groupSnapInfoMap[group] = new GroupSnapInfo(group);
		}

		/// <summary>
		/// Adds group ---> GroupSnapInfo to the current map
		/// </summary>
		public void AddGroupSnapInfo(GroupSnapInfo groupSnapInfo) 
		{
			// Keyed by the snapshot's own OwnerGroup, so a second snapshot for the same group
			// overwrites the first.
			this.groupSnapInfoMap[groupSnapInfo.OwnerGroup] = groupSnapInfo;
		}

		/// <summary>
		/// Removes the specific group's GroupSnapInfo from the current map
		/// </summary>
		/// <param name="group">The specific group instance</param>
		public void RemoveGroupSnapInfo(Group group) 
		{
			this.groupSnapInfoMap.Remove(group);
		}

		/// <summary>
		/// Returns the specific group's GroupSnapInfo
		/// </summary>
		/// <param name="group">The specific group instance</param>
		public GroupSnapInfo GetGroupSnapInfo(Group group) 
		{
			// Returns null when the group has no snapshot, since the hashtable indexer yields null
			// for a missing key.
			return this.groupSnapInfoMap[group] as GroupSnapInfo;
		}

		/// <summary>
		/// Clear all the contents in this map
		/// </summary>
		public void Clear()
		{
			// Keys are copied into a new list first, because removing from the hashtable while
			// enumerating its live key collection would invalidate the enumerator.
			ArrayList list = new ArrayList(this.groupSnapInfoMap.Keys);
			foreach (Group group in list)
			{
				this.RemoveGroupSnapInfo(group);
			}
		}
	}

	/// <summary>
	/// This class contains the snap data of a specific Group instance
	/// </summary>
	internal class GroupSnapInfo 
	{
		//owner Group instance of this GroupSnapInfo
		private Group group;

		// The current level of the group. Default to 0db.
		private double level = 0.0;

		// Turns on the Mute or not
		private bool mute = false;

		//This hashtable contains the entrySnapInfo, the key is an AbstractNode
		private Hashtable entrySnapInfoMap = new Hashtable();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="group">The specific group to be stored</param>
		/// <param name="autoEntry">If true, it will store all of the group's current entries</param>
		public GroupSnapInfo(Group group, bool autoEntry)
		{
			entrySnapInfoMap.Clear();

			this.group = group;
			this.level = group.Level;
			this.mute = group.Mute;
			if (autoEntry) 
			{
				AbstractNode node;
				// Only link owners that are AbstractNode instances become entries; others leave
				// node null, which AddEntrySnapInfo ignores.
				foreach (ManagedObject link in group.GetLinkOwners()) 
				{
					node = link as AbstractNode;
					if (link == null)
						continue;
					AddEntrySnapInfo(node);
				}
			}
		}

		public GroupSnapInfo(Group group) : this(group, true)
		{
		}

		//The owner's Group of the current instance
		public Group OwnerGroup { get { return this.group; } }

		//This is the specific group level
		public double Level 
		{
			get 
			{
				return this.level;
			}
			set 
			{
				this.level = value;
			}
		}

		//Whether the group is muted
		public bool Mute 
		{
			get 
			{
				return this.mute;
			}
			set 
			{
				this.mute = value;
			}
		}

		/// <summary>
		/// Return the the group's entries which are stored
		/// </summary>
		public AbstractNode[] Entries 
		{
			get 
			{
				return (AbstractNode[]) (new ArrayList(this.entrySnapInfoMap.Keys)).ToArray(typeof(AbstractNode));
			}
		}

		/// <summary>
		/// Verifies whether the entry has been stored
		/// </summary>
		public bool ContainsEntry(AbstractNode entry)
		{
			return this.entrySnapInfoMap.Contains(entry);
		}

		/// <summary>
		/// Returns the specific entry  GroupEntrySnapInfo
		/// </summary>
		public GroupEntrySnapInfo GetEntrySnapInfo(AbstractNode owner)
		{
			if (this.entrySnapInfoMap.Contains(owner))
				return (GroupEntrySnapInfo) this.entrySnapInfoMap[owner];
			else
				return null;
		}

		/// <summary>
		/// Returns all of the Entry apSnapInfos
		/// </summary>
		public GroupEntrySnapInfo[] GetEntrySnapInfo()
		{
			return (GroupEntrySnapInfo[]) (new ArrayList(this.entrySnapInfoMap.Values)).ToArray(typeof(GroupEntrySnapInfo));
		}

		/// <summary>
		/// Adds an entry into the current group
		/// </summary>
		public void AddEntrySnapInfo(AbstractNode owner)
		{
			if (owner == null)
				return;

			// Level and Mute are read through their string forms, so a value whose text is not a
			// valid double or "True"/"False" throws FormatException here.
			double level = double.Parse(owner["Level"].ToString());
			bool mute = bool.Parse(owner["Mute"].ToString());
			// Assigning through the indexer overwrites an existing snapshot for the same node
			// instead of throwing on a duplicate key.
			this.entrySnapInfoMap[owner] = new GroupEntrySnapInfo(owner, level, mute);
		}

		/// <summary>
		/// Adds an entry into the current group
		/// </summary>
		public void AddEntrySnapInfo(AbstractNode owner, GroupEntrySnapInfo entrySnapInfo)
		{
			if (owner == null)
				return;
			this.entrySnapInfoMap[owner] = entrySnapInfo;
		}
		
		public void UpdateEntrySnapInfo(AbstractNode owner)
		{
			// Only refreshes nodes already stored; an unknown node is not added.
			if (this.entrySnapInfoMap.Contains(owner))
				AddEntrySnapInfo(owner);
		}
		
		public void RemoveEntrySnapInfo(AbstractNode owner)
		{
			if (this.entrySnapInfoMap.Contains(owner))
				this.entrySnapInfoMap.Remove(owner);
		}
		
		/// <summary>
		/// Restore all the cotent
		/// </summary>
		public AbstractNode[] Flashback(ParameterSet pset) 
		{
			// A snapshot without an owner group restores nothing and returns an empty array.
			if (this.OwnerGroup == null)
				return new AbstractNode[] {};

			// The master level and mute are always restored, whatever links the parameter set
			// holds for the group.
			this.OwnerGroup.SetMasterFaderLevel(this.Level, true);
			this.OwnerGroup.SetMasterFaderMute(this.Mute, true);
			ArrayList arrUpdated = new ArrayList();

			GroupEntrySnapInfo entrySnapInfo;
			foreach (AbstractNode entry in Entries)
			{
				entrySnapInfo = GetEntrySnapInfo(entry);

				// A member property driven by a link in this parameter set is left alone, so the
				// link keeps control of it.
				if (pset.GetLinkOf(entry, "Level") == null)
				{
					entry["Level"] = entrySnapInfo.Level;
					// A node whose Level and Mute are both restored is still listed once in the
					// returned array.
					if (!arrUpdated.Contains(entry))
						arrUpdated.Add(entry);
				}

				if (pset.GetLinkOf(entry, "Mute") == null)
				{
					entry["Mute"] = entrySnapInfo.Mute;
					if (!arrUpdated.Contains(entry))
						arrUpdated.Add(entry);
				}
			}

			return (AbstractNode[]) arrUpdated.ToArray(typeof(AbstractNode));
		}

		/// <summary>
		/// Builds one string of device commands: each unlinked member change wrapped in braces and
		/// followed by a colon, then the group's own master values last.
		/// </summary>
		public string ToNetList(ParameterSet pset)
		{
			string n = "";
			GroupEntrySnapInfo entrySnapInfo;
			string level = "", mute = "";
			foreach (AbstractNode entry in Entries)
			{
				entrySnapInfo = GetEntrySnapInfo(entry);

				if (pset.GetLinkOf(entry, "Level") == null)
				{
					level = entry.SerializePropertyValueChange(SerializationProtocol.Device, "Level", entrySnapInfo.Level);
					if (level != null && level.Length > 0)
					{
						// A trailing semicolon is dropped so the command sits cleanly inside its
						// braces.
						if (level[level.Length-1] == ';')
							level = level.Remove(level.Length - 1, 1);
						n += "{" + level + "}:";
					}
				}

				if (pset.GetLinkOf(entry, "Mute") == null)
				{
					mute = entry.SerializePropertyValueChange(SerializationProtocol.Device, "Mute", entrySnapInfo.Mute);
					if (mute != null && mute.Length > 0)
					{
						if (mute[mute.Length-1] == ';')
							mute = mute.Remove(mute.Length - 1, 1);
						n += "{" + mute + "}:";
					}
				}
			}
			n += "{GROUP" + this.group.Index + "={";
			// Level keeps one decimal place, e.g. -6.25 becomes "-6.3"; the format uses the
			// invariant culture, so the separator is always a dot.
			n += this.level.ToString("0.0", CultureInfo.InvariantCulture) + ",";
			// Mute is written as "O" when on and "F" when off, e.g. "{GROUP2={-6.0,O}}".
			n += (this.mute == true ? "O" : "F");
			n += "}}";
			return n;
		}
	}

	/// <summary>
	/// This class contains an entry snapshot info
	/// </summary>
	internal class GroupEntrySnapInfo 
	{
		//the entry's owner node
		private AbstractNode ownerNode;

		//the current value of the entry'owner node Level
		private double level = 0.0;
	
		// the current value of the entry's owner node Mute
		private bool mute = false;

		/// <summary>
		/// Holds a fixed copy of one member's level and mute; the values cannot be changed after
		/// construction.
		/// </summary>
		public GroupEntrySnapInfo(AbstractNode ownerNode, double level, bool mute)
		{
			this.ownerNode = ownerNode;
			this.level = level;
			this.mute = mute;
		}

		public AbstractNode OwnerNode { get { return this.ownerNode; } }
		public double Level { get { return level; } }
		public bool Mute { get { return mute; } }
	}
}
