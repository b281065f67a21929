/*
 * Stores, for each source owner object, an ordered list of RemoteProperty entries, plus a separate
 * list of owners in the order they were first added. AddProperty fills both collections. The
 * flattened GetRemoteProperties() walks the owner list and reads each owner's entries, so the
 * result is grouped by owner in insertion order. The two-argument RemoveProperty edits only the
 * table, so an emptied owner stays in the owner list and yields an empty array.
 */
using System;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.General;
using System.Collections;

namespace Norvivex.Creator.Properties
{
	/// <summary>
	/// RemotePropertyMap used for tracking property values we are going to 
	/// apply to a diagram object that aren't on the same diagram instance.
	/// </summary>
	public class RemotePropertyMap
	{
		// Variables //
		private Hashtable _propertyMap = new Hashtable();
		/// <summary>
		/// Keeps the owners' first-insertion order, which the Hashtable does not preserve.
		/// </summary>
		private ArrayList _ownerList = new ArrayList();

		// Constructor //
		public RemotePropertyMap(){}
		
		// Methods //
		public void AddProperty(CreatorObject srcOwnerObject, RemoteProperty remoteProperty)
		{
			if(srcOwnerObject == null || remoteProperty == null)return;
			ArrayList props = _propertyMap[srcOwnerObject] as ArrayList;
			if(props == null)props = new ArrayList();

			// An entry that is already present by Equals is replaced at the same index, so its
			// position holds while the stored reference becomes the new argument.
			int index = props.IndexOf(remoteProperty);
			if(index > -1)
			{
				props.Remove(remoteProperty);
				props.Insert(index, remoteProperty);
			}
			else props.Add(remoteProperty);

			// This write-back is what stores a newly created list in the table.
			_propertyMap[srcOwnerObject] = props;
			if(!_ownerList.Contains(srcOwnerObject))
				_ownerList.Add(srcOwnerObject);
		}

		public void RemoveProperty(CreatorObject srcOwnerObject)
		{
			if(_propertyMap.ContainsKey(srcOwnerObject))
				_propertyMap.Remove(srcOwnerObject);
			if(_ownerList.Contains(srcOwnerObject))
				_ownerList.Remove(srcOwnerObject);
		}

		public void RemoveProperty(CreatorObject srcOwnerObject, CreatorObject srcProperty)
		{
			ArrayList properties = _propertyMap[srcOwnerObject] as ArrayList;
			if(properties != null)
			{
				if(properties.Contains(srcProperty))
					properties.Remove(srcProperty);
				// Dropping the key when the list becomes empty makes ContainsRemoteProperties and
				// HasRemoteProperty report false for that owner.
				if(properties.Count < 1)
					_propertyMap.Remove(srcOwnerObject);
			}
		}

		public CreatorObject[] GetSrcOwnerObjects()
		{return _ownerList.ToArray(typeof(CreatorObject)) as CreatorObject[];}

		public RemoteProperty[] GetRemoteProperties(CreatorObject ownerObject)
		{
			ArrayList properties = _propertyMap[ownerObject] as ArrayList;
			if(properties != null)
				return properties.ToArray(typeof(RemoteProperty)) as RemoteProperty[];
			// An owner with no entries gets an empty array rather than null.
			return new RemoteProperty[0];
		}
		
		public RemoteProperty[] GetRemoteProperties()
		{
			ArrayList properties = new ArrayList();
			foreach(CreatorObject owner in GetSrcOwnerObjects())
				properties.AddRange(GetRemoteProperties(owner));
			return properties.ToArray(typeof(RemoteProperty)) as RemoteProperty[];
		}

		/// <summary>
		/// Scans the owner's entries for an exact, case-sensitive name and returns the first match,
		/// or null.
		/// </summary>
		public RemoteProperty GetRemoteProperty(CreatorObject srcOwnerObject, string propName)
		{
			RemoteProperty[] props = GetRemoteProperties(srcOwnerObject);
			foreach(RemoteProperty prop in props)
				if(prop.Name == propName)
					return prop;
			return null;
		}

		public bool ContainsRemoteProperties(CreatorObject srcOwnerObject)
		{return _propertyMap.ContainsKey(srcOwnerObject);}

		public bool ContainsRemoteProperty(CreatorObject srcOwnerObject, string propName)
		{return (GetRemoteProperty(srcOwnerObject, propName) != null);}

		public bool HasRemoteProperty()
		{return _propertyMap.Count > 0;}
		
	}//end class RemotePropertyMap.

}//end namespace Norvivex.Creator.Properties.
