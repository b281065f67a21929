/*
 * Declares handler signatures for node port and node text events, plus port kind and port side
 * enums shared by nodes.
 */
using Northwoods.Go;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
	public delegate void NodePortEventHandler(Object sender, NodePortEventArgs args);

	public delegate void NodeTextEventHandler(Object sender, NodeTextEventArgs args);
}

namespace Norvivex.Creator.Nodes.Shared
{
	public enum PortKind
	{
		UNKNOWN = 0,
		SOUND = 1,
		NETWORK = 2,
		SELECTOR = 3,
		DIGITAL_NETWORK = 4,
		LogicIn = 5,
		LogicOut = 6,
		// names of the older port (Nodes/AbstractNodePort.cs)
		SoundPort = SOUND,
		NetworkPort = NETWORK
	}

	public enum PortAlign
	{
		UNKNOWN = 0,
		TOP = 1,
		LEFT = 2,
		RIGHT = 3,
		BOTTOM = 4
	}
}
