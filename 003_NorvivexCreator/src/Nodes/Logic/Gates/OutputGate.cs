/*
 * Forwards the state of its single input to the owning logic group's output at ChannelIndex, but
 * only while the IDE is not online. ChannelIndex is stored in a node property and sets Id to "out"
 * plus the index.
 */
using Norvivex;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using System;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
	//
	// Summary:
	//     Output channel node placed inside a logic group node.
	public class OutputGate : GateModuleNode
	{
		public OutputGate() : base()
		{
			Deletable = false;
			Copyable = false;
		}

		private const string PropChannelIndex = "channelIndex";

		public int ChannelIndex
		{
			get
			{
				// With no channelIndex property, the index reads as 0.
				if (!TryGetProperty(PropChannelIndex, out CreatorProperty prop))
					return 0;
				return Convert.ToInt32(prop.Value);
			}
			set
			{
				if (TryGetProperty(PropChannelIndex, out CreatorProperty prop))
				{
					prop.Value = value;
					Id = "out" + value;
				}
			}
		}

		public override void EvaluateGate(bool fromInputStateChange = false)
		{
			CreatorProperty prop = GetActionStateProperty(1);
			// Nothing is forwarded if the input-1 state property is missing, the node has no
			// owner, or the IDE is online.
			if (prop != null && OwnerLogicNode != null &&
				!IDEForm.Instance.IsOnline)
			{
				bool state = Convert.ToBoolean(prop.Value);
				OwnerLogicNode.SetTriggerPropState(ChannelIndex, state, true);
			}
		}

		public override string GetActionLabelFromProp(int portNumber)
		{
			return string.Empty;
		}
	}
}
