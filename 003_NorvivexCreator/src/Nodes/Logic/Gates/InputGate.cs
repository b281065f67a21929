/*
 * Mirrors one input channel of the owning logic group into the group's inner graph. On evaluation
 * it reads the owner's input state at ChannelIndex and writes it to its own trigger 1. The index
 * is stored in a node property and also sets the node Id, so index 2 gives Id "in2".
 */
using Norvivex;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using System;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
	//
	// Summary:
	//     Input node existing inside a logic group node. 
	public class InputGate : GateModuleNode
	{
		public InputGate() : base()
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
				// When the property is absent, the setter changes neither the value nor Id.
				if (TryGetProperty(PropChannelIndex, out CreatorProperty prop))
				{
					prop.Value = value;
					Id = "in" + value;
				}
			}
		}

		public override void EvaluateGate(bool fromInputStateChange = false)
		{
			if (OwnerLogicNode != null)
			{
				SetTriggerPropState(1, OwnerLogicNode.GetActionPropState(ChannelIndex), true);
			}
		}

		public override string GetTriggerLabelFromProp(int portNumber)
		{
			return string.Empty;
		}
	}
}
