using System;

namespace Norvivex.Creator.Net.Define
{
	//Describes NetList fragments which are intended to take over a particular device's control channel.
    //For example "psm29:RTP_MAIN_GROUP..,RTP_ZONE_GROUP.."
	[AttributeUsage(AttributeTargets.All,
		AllowMultiple = true,
		Inherited = false)]
	public class NetListPatchAttribute : Attribute
	{
		/// <summary>
		/// -1 means the patch applies to any slot.
		/// </summary>
		private int _slotRestriction = -1;
		public NetListPatchAttribute(
			string targetDevice,
			string fragment,
			int slotsUsed,
			int slotRestriction = -1)
		{
			_slotRestriction = slotRestriction;
			Fragment = fragment;
			SlotsUsed = slotsUsed;
			TargetDevice = targetDevice;
		}

		/// <summary>
		/// True when the patch has no slot restriction or the given slot equals the restricted
		/// slot.
		/// </summary>
		public bool SlotsMatch(int slot)
		{
			return -1 == _slotRestriction || slot == _slotRestriction;
		}

		//A net list fragment identifying a group of controls for a given device type
		public string Fragment { get; private set; }
		//The number or slots the fragment occupies
		public int SlotsUsed { get; private set; }
		//The target network device type name, for example "psm29"
		public string TargetDevice { get; private set; }
	}

	/// <summary>
	/// Maps a value to its netlist text for one target device. Several instances are allowed, one
	/// per device.
	/// </summary>
	[AttributeUsage(AttributeTargets.All,
		AllowMultiple = true,
		Inherited = false)]
	public class NetListValueAttribute : Attribute
	{
		public NetListValueAttribute(string targetDevice, string value)
		{
			TargetDevice = targetDevice;
			Value = value;
		}

		public string TargetDevice { get; private set; }
		public string Value { get; private set; }
	}
}
