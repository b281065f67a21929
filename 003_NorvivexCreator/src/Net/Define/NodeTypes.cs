using System;

namespace Norvivex.Creator.Net.Define
{
	//Type numbers of the amplifier nodes, as IDEForm.GetAbstractNodes takes them; the same numbers
	//that Gonzo.GetTypeNumberFromDeviceType gives for each device type.
	public enum NodeTypes
	{
		TX_PM8500 = 0,
		TX_PM4500 = 1,
		TX_GONZO8x8 = 2,
		TX_GONZO4x4 = 3,
		TX_PS604DS = 4,
		TX_PS404DS = 5,
		TX_PSX1204DS = 6,
		TX_PSX2404DS = 7,
		TX_PSX4804DS = 8,
	}
}
