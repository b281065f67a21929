using System;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Properties
{
	/// <summary>
	/// Property for a single control of a CC-xD controller (like GPIControlProperty for a GPI).
	/// The properties that the control is linked to are its remote properties; a link between
	/// two CC-xD controls is always a control link, never a snapshot (see Ccxd).
	/// </summary>
	public class CcxdControlProperty : NodeProperty
	{
		public CcxdControlProperty(Attribute[] attrs, Ccxd ownerCcxd, CreatorPropertyInfo info)
			: base(attrs, ownerCcxd, info)
		{
		}
	}
}
