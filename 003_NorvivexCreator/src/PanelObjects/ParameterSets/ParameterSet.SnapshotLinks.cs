using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.PanelObjects.ParameterSets
{
	/// <summary>
	/// The stored links of one snapshot source property (a node property that links further
	/// objects, as a control center's selector or volume), asked as the live links of the property
	/// are asked, for the netlist of a parameter set's recall.
	/// </summary>
	public partial class ParameterSet
	{
		/// <summary>
		/// A parameter set keeps the values of the blocks it is given (a snapshot, written back on
		/// recall); other panel objects link as their definition says.
		/// </summary>
		protected override LinkType GetLinkType(ICreatorObject obj)
		{
			if (!(obj is PanelObject) && GetLinkablePropNames(obj, LinkType.SNAPSHOT).Length > 0)
				return LinkType.SNAPSHOT;
			return base.GetLinkType(obj);
		}

		/// <summary>The objects linked to the property in the snapshot, each once.</summary>
		public ICreatorObject[] GetSnapshotSrcRemoteOwnerObjects(CreatorProperty srcProperty)
		{
			object[] stored = GetSnapshotRemoteObjects(srcProperty) ?? new object[0];
			return stored.Select(o => o is RemoteProperty ? (((RemoteProperty)o).SrcProperty != null ? ((RemoteProperty)o).SrcProperty.OwnerObject : null)
					: o is RemotePanelObject ? ((RemotePanelObject)o).SrcPanelObject : null)
				.Where(o => o != null).Distinct().ToArray();
		}

		/// <summary>The snapshot's links of the property to one panel object.</summary>
		public RemotePanelObject[] GetSnapshotRemotePanelObjects(PanelObject srcPanelObject, CreatorProperty srcProperty)
		{
			object[] stored = GetSnapshotRemoteObjects(srcProperty) ?? new object[0];
			return stored.OfType<RemotePanelObject>().Where(r => r.SrcPanelObject == srcPanelObject).ToArray();
		}

		/// <summary>The snapshot's links of the property to the properties of one object.</summary>
		public RemoteProperty[] GetSnapshotRemoteProperties(ICreatorObject srcOwner, CreatorProperty srcProperty)
		{
			object[] stored = GetSnapshotRemoteObjects(srcProperty) ?? new object[0];
			return stored.OfType<RemoteProperty>().Where(r => r.SrcProperty != null && r.SrcProperty.OwnerObject == srcOwner).ToArray();
		}
	}
}
