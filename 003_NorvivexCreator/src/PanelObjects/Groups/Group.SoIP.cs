using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.PanelObjects.Groups
{
	public partial class Group : ISoIPObject
	{
		/// <summary>The DSP of the group's members (of its base object); null while it has none.</summary>
		public NetworkNode OwnerDSP
		{
			get
			{
				AbstractNode baseObject = GetGroupBaseObject();
				return baseObject != null ? baseObject.OwnerDSP : null;
			}
		}

		/// <summary>How SoIP names the group: GROUPn, as in its netlist.</summary>
		public string SoIPLabel
		{
			get { return SerializeNetList(); }
		}

		/// <summary>
		/// The group's setting in a trigger or action of the netlist: GROUPn, with "=value" when a
		/// value is given (callers add a level step or a selector channel themselves). A string
		/// value such as "T" (toggle) is written as it is, a mute state as O/F. The device tells the settings apart by
		/// their value, as it does for the online GROUPn=value; commands.
		/// </summary>
		public string SerializeNetList(CreatorProperty property, object val)
		{
			if (val == null)
				return SerializeNetList();
			if (val is bool)
				return SerializeNetList() + "=" + ((bool)val ? "O" : "F");
			return SerializeNetList() + "=" + (val is string ? (string)val : SerializePropertyValueToNetList(property, val));
		}

		/// <summary>
		/// Writes into data which of the group's links reach the DSP (as the other overload returns
		/// it) and returns whether the group has programming for the DSP.
		/// </summary>
		public bool SerializeProgrammingForOwnerDSP(NetworkNode dsp, string prefix, out string data)
		{
			data = SerializeProgrammingForOwnerDSP(dsp, prefix);
			return dsp != null && DUTResultSet && DUTResult;
		}
	}
}
