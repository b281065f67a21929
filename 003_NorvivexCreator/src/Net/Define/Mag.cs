using System;

namespace Norvivex.Creator.Net.Define
{
	//The frame markers of the text messages that the devices exchange: STX opens a frame, ETX ends it.
	public enum Mag
	{
		MAG_STX = 0x02,
		MAG_ETX = 0x03,
	}
}
