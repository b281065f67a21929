using System;

namespace Norvivex.Creator.Net.Define
{
	//The below attributes do nothing by themselves, but they are designed to function
	//as directions for things like whether or not we should try to pick up a connection
	//or render information or the like. This allows us to have a universally accessible
	//set of flags for control, such as whether or not to treat a card as Amp Link or not.
	public class IsAmpLinkAttribute : Attribute { }
	public class IsDanteAttribute : Attribute { }
	public class IsAECAttribute : Attribute { }
	public class IsESPLinkAttribute : Attribute { }

	public static class EnumHelper
	{
		/// <summary>
		/// Looks up the enum member's field by its name and checks for an EType attribute. A
		/// combined flags value or an undefined value has no field of that name, so GetField
		/// returns null and IsDefined throws.
		/// </summary>
		public static bool HasAttr<EType>(Enum en)
		{
			System.Reflection.FieldInfo fi = en.GetType().GetField(en.ToString());
			return Attribute.IsDefined(fi, typeof(EType));
		}
	}
}
