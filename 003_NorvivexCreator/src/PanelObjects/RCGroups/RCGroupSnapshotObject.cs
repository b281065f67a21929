/*
 * Holds one RC group's stored state: a snapshot link to its grouping-type property, made at
 * construction, and a list of snapshot links to its members' properties. Dispose releases the
 * grouping link and every listed link, then empties the list.
 */
using System.Collections.Generic;

using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.PanelObjects.RCGroups
{
	/// <summary>
	/// What a parameter set stores of an RC group: its grouping type and the values of its
	/// members' properties.
	/// </summary>
	public class RCGroupSnapshotObject
	{
		private readonly List<SnapshotRemoteProperty> _snapshotProperties = new List<SnapshotRemoteProperty>();

		public RCGroupSnapshotObject(ICreatorObject ownerObject, RCGroup ownerGroup)
		{
			OwnerGroup = ownerGroup;
			GroupingType = RemotePanelObjectProperty.CreateInstance(ownerObject, ownerGroup.GetProperty(RCGroup.PROP_GROUPING_TYPE), LinkType.SNAPSHOT);
		}

		public RCGroup OwnerGroup { get; private set; }

		public RemotePanelObjectProperty GroupingType { get; private set; }

		public void AddSnapshotProperty(SnapshotRemoteProperty snapshotRemoteProp)
		{
			if (snapshotRemoteProp == null)
				return;
			// Duplicates are not checked, so one source property can be listed twice.
			_snapshotProperties.Add(snapshotRemoteProp);
		}

		public void RemoveSnapshotProperty(SnapshotRemoteProperty snapshotRemoteProp)
		{
			if (snapshotRemoteProp == null)
				return;
			// Matches by source property, not by instance, so another link to the same source
			// removes the stored one; only the first match goes.
			int index = _snapshotProperties.FindIndex(p => p.SrcProperty == snapshotRemoteProp.SrcProperty);
			if (index >= 0)
				_snapshotProperties.RemoveAt(index);
		}

		public SnapshotRemoteProperty[] GetSnapshotRemoteProperties()
		{
			return _snapshotProperties.ToArray();
		}

		public void Dispose()
		{
			if (GroupingType != null)
				GroupingType.Dispose();
			foreach (SnapshotRemoteProperty prop in _snapshotProperties)
				prop.Dispose();
			_snapshotProperties.Clear();
		}
	}
}
