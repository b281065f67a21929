using Norvivex.Creator.Net.Define;

namespace UpdateUtilities
{
	//The amplifier kinds that a USB firmware file names by its firmware type (3, 4, 7, 8), two kinds
	//a type. Each kind is the designer's device type of the same firmware file (FirmwareFilePrefix):
	//the two types of a pair share one file, so a file is checked against the amplifier it is sent to.
	public enum DeviceType
	{
		Gonzo = DeviceTypes.GONZO8x8,
		ES210 = DeviceTypes.PM8500,
		Rage = DeviceTypes.PM8250,
		ES100 = DeviceTypes.PM8250N,
		SAVI = DeviceTypes.GONZO4x4,
		ES110 = DeviceTypes.PM4500,
		EX1260 = DeviceTypes.PM4250,
		ES120 = DeviceTypes.PM4250N,
	}
}
