using System;
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net.Define
{
	//This attribute marks a device as unsupported on certain hardware platforms.
	//For example, PressureSensorCards are unsupported on the ESP DIO cards, but
	//their ESP versions are supported on an ESP8x8. Therefore, when we set a
	//TreeView rendering function or something else which may need to know this,
	//we query the attribute to make that decision. It is meant to be generic
	//so that when we support new cards, we can minimize work to get the new
	//hardware functional.
	[AttributeUsage(AttributeTargets.All,
		AllowMultiple = true,
		Inherited = false)]
	public class UnsupportedOnAttribute : Attribute
	{
		//The empty array should be the default, indicating that there
		//isn't any reason to disallow a given device here.
        public static readonly IEnumerable<DeviceTypes> EMPTY = new DeviceTypes[0];

		/// <summary>
		/// One attribute instance per unsupported device; list several to exclude more than one.
		/// </summary>
		public UnsupportedOnAttribute(DeviceTypes device)
		{
			Device = device;
		}

		/// <summary>
		/// Collects every UnsupportedOn device tagged on the card-type enum member. An untagged
		/// member yields an empty sequence. Evaluation is lazy, through Select.
		/// </summary>
		public static IEnumerable<DeviceTypes> GetUnsupported(NetworkNode.IOCardType type)
		{
			Type t = typeof(NetworkNode.IOCardType);
			var attrs = t.GetField(
					t.GetEnumName(type))
				.GetCustomAttributes(typeof(UnsupportedOnAttribute), false);
			// GetCustomAttributes returns an empty array, not null, so for an untagged member the
			// empty Select result is returned rather than EMPTY.
			if (attrs != null)
			{
				return attrs
					.OfType<UnsupportedOnAttribute>()
					.Select(x => x.Device);
			}
			return EMPTY;
		}

		public DeviceTypes Device
		{
			get;
			private set;
		}
	}
}
