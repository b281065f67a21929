/*
 * Links a group's grouping type, level, mute, selector and label properties into an owner object
 * as snapshot remote properties, keeps a list of further snapshot remote properties, and writes
 * the group as one net-list entry. The constructor creates the five linked properties and Dispose
 * releases them. The properties added through AddSnapshotProperty decide which nodes the net list
 * names: GetRemoteOwnerNodes picks, for one network node, the distinct owners of their source
 * properties on that node. SerializeNetList walks every network node held by IDEForm.Instance and
 * writes "groupName=nodes", adding level and mute for most grouping types.
 */
using System;
using System.Collections;
using System.Text;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.PanelObjects
{
	public class GroupSnapshotObject
	{
		#region Private Members
		private Group _ownerGroup;
		private RemotePanelObjectProperty _level;
		private RemotePanelObjectProperty _mute;
		private RemotePanelObjectProperty _selector;
		private RemotePanelObjectProperty _label;
		private RemotePanelObjectProperty _groupingType;

		/// <summary>
		/// Holds SnapshotRemoteProperty entries; its order is the order owners are found in
		/// GetRemoteOwnerNodes.
		/// </summary>
		private ArrayList _snapshotProperties = new ArrayList();
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public GroupSnapshotObject( CreatorObject ownerObject, Group ownerGroup )
		{
			_ownerGroup = ownerGroup;
			// Each property is looked up on the group and cast with as, so a missing or
			// non-PanelObjectProperty value reaches CreateInstance as null.
			GroupingType = RemotePanelObjectProperty.CreateInstance( ownerObject, ownerGroup.GetProperty( Group.PROP_GROUPING_TYPE ) as PanelObjectProperty, LinkType.SNAPSHOT );
			Level = RemotePanelObjectProperty.CreateInstance( ownerObject, ownerGroup.GetProperty( Group.PROP_LEVEL ) as PanelObjectProperty, LinkType.SNAPSHOT );
			Mute = RemotePanelObjectProperty.CreateInstance( ownerObject, ownerGroup.GetProperty( Group.PROP_MUTE ) as PanelObjectProperty, LinkType.SNAPSHOT );
			Selector = RemotePanelObjectProperty.CreateInstance( ownerObject, ownerGroup.GetProperty( Group.PROP_SELECTOR ) as PanelObjectProperty, LinkType.SNAPSHOT );
			Label = RemotePanelObjectProperty.CreateInstance( ownerObject, ownerGroup.GetProperty( Global.PROP_COMMON_LABEL ) as PanelObjectProperty, LinkType.SNAPSHOT );
		}

		#region Public Operations
		/// <summary>
		/// Dispose method
		/// </summary>
		public void Dispose()
		{
			// Each property is checked for null because the setters let callers replace or clear
			// them after construction.
			if(GroupingType != null ) GroupingType.Dispose();
			if(Level != null ) Level.Dispose();
			if(Mute != null ) Mute.Dispose();
			if(Selector != null ) Selector.Dispose();
			if(Label != null ) Label.Dispose();
		}

		public void AddSnapshotProperty( SnapshotRemoteProperty snapshotRemoteProp )
		{
			if(null == snapshotRemoteProp ) return;
			_snapshotProperties.Add(snapshotRemoteProp );
		}

		public void RemoveSnapshotProperty( SnapshotRemoteProperty snapshotRemoteProp )
		{
			// The passed object must itself be in the list, yet the entry removed is the first one
			// with the same SrcProperty, which may be a different entry.
			if(null == snapshotRemoteProp  || !_snapshotProperties.Contains( snapshotRemoteProp)) return;
			for(int i=0; i<_snapshotProperties.Count; i++ )
			{
				if(((SnapshotRemoteProperty)_snapshotProperties[i]).SrcProperty == snapshotRemoteProp.SrcProperty)
				{
					_snapshotProperties.RemoveAt(i);
					break;
				}
			}
		}

		public AbstractNode[] GetRemoteOwnerNodes( NetworkNode ownerDSP )
		{
			// Returns an empty array rather than null, so SerializeNetList can test Length without
			// a null check.
			if(null == ownerDSP) return new AbstractNode [0];
			ArrayList owners = new ArrayList();
			foreach(SnapshotRemoteProperty acProp in GetSnapshotRemoteProperties())
			{
				AbstractNode owner = acProp.SrcProperty.OwnerNode;
				// The Contains check keeps each owner once, even when several of its properties
				// are in the list.
				if(null != owner && null != owner.OwnerDSP && owner.OwnerDSP == ownerDSP && !owners.Contains( owner ))
					owners.Add( owner );
			}
			return owners.ToArray( typeof( AbstractNode ) ) as AbstractNode [];
		}

		/// <summary>
		/// Get the Array list of snapshotRemote Property
		/// </summary>
		/// <returns></returns>
		public SnapshotRemoteProperty[] GetSnapshotRemoteProperties()
		{
			return _snapshotProperties.ToArray( typeof( SnapshotRemoteProperty ) ) as SnapshotRemoteProperty[];
		}

		#endregion

		#region Public Properties
		public Group OwnerGroup
		{
			get { return _ownerGroup; }
		}
		public RemotePanelObjectProperty Level
		{
			get{ return _level; }
			set{ _level = value; }
		}

		public RemotePanelObjectProperty Mute
		{
			get{ return _mute; }
			set{ _mute = value; }
		}

		public RemotePanelObjectProperty Selector
		{
			get{ return _selector; }
			set{ _selector = value; }
		}

		public RemotePanelObjectProperty Label
		{
			get{ return _label; }
			set{ _label = value; }
		}

		public RemotePanelObjectProperty GroupingType
		{
			get{ return _groupingType; }
			set{ _groupingType = value; }
		}

		/// <summary>
		/// Casts the linked grouping-type value to the enum.
		/// </summary>
		private Group.GroupType GetGroupingType()
		{
			return (Group.GroupType)_groupingType.GetValue();
		}
		#endregion

		#region NetList Serialization
		public string SerializeNetList()
		{
			System.IO.StringWriter writer = null;
			try
			{
				writer = new System.IO.StringWriter( new StringBuilder() );
				string groupName = OwnerGroup.SerializeNetList();
				string groupNodes = "";

				AbstractNode groupBaseObject = OwnerGroup.GetGroupBaseObject();
				// A group with no base object yields an empty string, not a partial entry; the
				// finally block still closes the writer.
				if( null == groupBaseObject ) return "";

				if( groupBaseObject.GetType().IsSubclassOf( typeof( IONode ) ) )
				{
					//This is a group with input or output per slot of IO card
					if( groupBaseObject is Input )
					{
						groupNodes += "IN{";
					}
					else
					{
						groupNodes += "OUT{";
					}

					// Counts the non-null network nodes visited, so the last one can be recognised
					// at the slot step below.
					int syscounter=0;
					foreach( NetworkNode _node in IDEForm.Instance.GetAbstractNodes<NetworkNode>() )
					{
						NetworkNode node = _node;
						if( null != node )
						{
							syscounter++; //To track system
							AbstractNode[] ownerNodes = GetRemoteOwnerNodes( node );
							if( 0 != ownerNodes.Length )
							{
								// Groups the owner IO nodes by slot index, so each slot is written
								// once with all its pins.
								Hashtable table = new Hashtable();
								foreach( AbstractNode ownerNode in ownerNodes )
								{
									IONode ioNode = ownerNode as IONode;
									//get or create array list for IO nodes being on the same slot
									ArrayList childNodes = table[ ioNode.SlotIndex ] as ArrayList;
									if( null == childNodes ) childNodes = new ArrayList();
									childNodes.Add( ioNode );
									table[ ioNode.SlotIndex ] = childNodes;
								}
								ArrayList slots = new ArrayList( table.Keys );
								slots.Sort();
								foreach( int slot in slots )
								{
									string slotGroup = "";
									// Slots go in ascending order and pins within a slot by pin
									// index, so the output does not depend on the list order.
									ArrayList ioNodes = new ArrayList( table[ slot ] as ArrayList ); ioNodes.Sort( Comparators.IONodePinIndex );
									foreach( IONode ioNode in ioNodes )
									{
										if( "".Equals( slotGroup ) )
										{
											// Outputs on IN4OUT4 or IN4OUT4_NEW cards keep the
											// slot number as is and add 5 to the pin; all other IO
											// nodes add 1 to both. E.g. address 2, inputs on slot
											// 0 pins 0 and 1 give "2:SLOT1{1,2},"; an IN4OUT4
											// output on slot 3 pin 0 gives "2:SLOT3{5},".
											if( ioNode is Output && (ioNode.IoCardType == NetworkNode.IOCardType.IN4OUT4 || ioNode.IoCardType == NetworkNode.IOCardType.IN4OUT4_NEW) )
											{
												slotGroup = node.AddressIndex.ToString() + ":SLOT" + slot + "{";
											}
											else
											{
												slotGroup = node.AddressIndex.ToString() + ":SLOT" + (slot+1) + "{";
											}
										}
										if( ioNode is Output && (ioNode.IoCardType == NetworkNode.IOCardType.IN4OUT4 || ioNode.IoCardType == NetworkNode.IOCardType.IN4OUT4_NEW) )
										{
											slotGroup += ( ioNode.PinIndex + 5 ) + ",";
										}
										else
										{
											slotGroup += ( ioNode.PinIndex + 1 ) + ",";
										}
									}
									// Drops the comma after the last pin before closing the slot
									// with "},".
									if( slotGroup.EndsWith( "," ) ) slotGroup = slotGroup.Remove( slotGroup.Length-1, 1 );
									if( slotGroup.Length > 0 ) slotGroup += "},";
									// For the last counted network node the trailing comma is
									// removed from each of its slot groups.
									if( syscounter == IDEForm.Instance.GetAbstractNodes<NetworkNode>().Count)
										slotGroup = slotGroup.Remove(  slotGroup.Length-1, 1 );
									groupNodes += slotGroup;
								}
							}
						}
					}
					groupNodes += "}";
				}
				else
				{
					foreach( AbstractNode _node in IDEForm.Instance.GetAbstractNodes<NetworkNode>() )
					{
						NetworkNode node = _node as NetworkNode;
						if( null != node )
						{
							AbstractNode[] ownerNodes = GetRemoteOwnerNodes( node );
							if( 0 != ownerNodes.Length )
							{
								// The first node with owners opens the list with the base object's
								// net-list name and "{"; later ones add a separator. E.g. node 1
								// owning a and b, then node 2 owning c, gives "Name{1:a,1:b,2:c}".
								groupNodes += groupNodes.Length==0? groupBaseObject.GetNetListNodeName() + "{" : ",";
								foreach(AbstractNode an in ownerNodes)
									groupNodes += node.AddressIndex + ":" + an.GetNetListID() + ",";
								if(groupNodes.EndsWith(","))
									groupNodes = groupNodes.Remove(groupNodes.Length-1, 1);
							}
						}
					}
					groupNodes += "}";
				}

				// Selector and Message groups end after the node list; all other types get the
				// fixed pair, the type's integer value, and the level and mute.
				if( GetGroupingType() != Group.GroupType.Selector && GetGroupingType() != Group.GroupType.Message )
				{
					groupNodes += ":{12.0,-999.0," + (int)GetGroupingType() + "}";
				
					// Falls back to "0.0" and "F" when the level or mute link is null.
					string levelString = Level != null? OwnerGroup.SerializePropertyValueToNetList( Level, Level.GetValue() ) : "0.0";
					string muteString = Mute != null? OwnerGroup.SerializePropertyValueToNetList( Mute, Mute.GetValue() ) : "F";
					groupNodes += ":{"+levelString+","+muteString+"}";
				}
				writer.Write( groupName + "=" + groupNodes );

				return writer.ToString();
			}
			catch(Exception ex)
			{
				// Any exception, including one from reading the grouping type, is logged and the
				// group is written as an empty string.
				ApplicationLog.Error( ex );
				return "";
			}
			finally
			{
				if( null != writer ) writer.Close();
			}
		}
		#endregion
	}
}
