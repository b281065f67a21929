using System;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Properties
{
	/// <summary>
	/// Property for one control of a bank of a Duplo controller (Duplo.GetBankControlProperty).
	/// The properties and panel objects that the control is linked to are its remote properties
	/// and remote panel objects.
	/// </summary>
	public class DuploControlProperty : NodeProperty
	{
		public DuploControlProperty(Attribute[] attrs, Duplo ownerDuplo, CreatorPropertyInfo info)
			: base(attrs, ownerDuplo, info)
		{
		}
	}
}
