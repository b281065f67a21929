using System;

namespace Norvivex.Creator.Net.Define
{
	//The device types of the design. The attributes mark the families that the code asks about
	//(ESP and Inferno processors), the firmware file of a type: <prefix>_<version><extension>
	//in the program folder, the names that the hardware manager looks for, and the model name
	//that GetDeviceTypeString gives (Description), where the code compares it with one.
	public enum DeviceTypes
	{
		UNKNOWN = 0,
		INVALID,

		// ESP processors
		[IsEsp, FirmwareFilePrefix("espii")] ESP00,
		[IsEsp, FirmwareFilePrefix("esp")] ESP,
		[IsEsp, FirmwareFilePrefix("esp")] ESP412,
		[IsEsp, FirmwareFilePrefix("esp")] ESP124,
		[IsEsp, FirmwareFilePrefix("espf")] ESP88F,
		[IsEsp, FirmwareFilePrefix("esp")] ESP160,
		[IsEsp, FirmwareFilePrefix("esp")] ESP1024,
		[IsEsp, FirmwareFilePrefix("esp")] ESP1280_125,
		[IsEsp, FirmwareFilePrefix("esp")] ES124A,
		[IsEsp, FirmwareFilePrefix("esp")] E124AD,
		[IsEsp, FirmwareFilePrefix("espf")] ES88FA,
		[IsEsp, FirmwareFilePrefix("espf")] E88FAD,
		[IsEsp, FirmwareFilePrefix("betacon")] CSP124,
		[IsEsp, FirmwareFilePrefix("betacon")] CSP428,

		// Inferno processors
		[IsInferno, FirmwareFilePrefix("espi"), System.ComponentModel.Description("EX-1280C")] INF128,
		[IsInferno, FirmwareFilePrefix("espi"), System.ComponentModel.Description("EX-1280")] IN1280,
		[IsInferno, FirmwareFilePrefix("espi"), System.ComponentModel.Description("EX-12AEC")] IN12AE,
		[IsInferno, FirmwareFilePrefix("espi"), System.ComponentModel.Description("EX-440C")] IN440C,

		// amplifiers
		[FirmwareFilePrefix("pm8500")] GONZO8x8,
		[FirmwareFilePrefix("pm4500")] GONZO4x4,
		[FirmwareFilePrefix("pm8500")] PM8500,
		[FirmwareFilePrefix("pm4500")] PM4500,
		[FirmwareFilePrefix("pm8250")] PM8250,
		[FirmwareFilePrefix("pm8250")] PM8250N,
		[FirmwareFilePrefix("pm4250")] PM4250,
		[FirmwareFilePrefix("pm4250")] PM4250N,
		[FirmwareFilePrefix("psx4d")] PS404D,
		[FirmwareFilePrefix("psx4d")] PS604D,
		[FirmwareFilePrefix("psx1204d-2404d-4804d"), FirmwareFileExtension(".zip")] PSX1204D,
		[FirmwareFilePrefix("psx1204d-2404d-4804d"), FirmwareFileExtension(".zip")] PSX2404D,
		[FirmwareFilePrefix("psx1204d-2404d-4804d"), FirmwareFileExtension(".zip")] PSX4804D,
		NAC3000Di,
		NAC3000Di_DMK,
		NAC6000Di,
		NAC6000Di_DMK,
		NAC3120,
		NAC3120_WARP,
		NAC6220,
		NAC6220_WARP,
		NAC2300,
		NAC1200,
		MA206D,
		MA406D,
		MA106Di,

		// controllers, endpoints and other devices
		CC1D,
		CC2D,
		CC3D,
		DUPLO,
		TECHNIC,
		[FirmwareFilePrefix("exuc"), FirmwareFileExtension(".bin")] EXUC,
		EXUH,
		[FirmwareFilePrefix("exuhdrx"), FirmwareFileExtension(".bin")] EXUHDRX,
		EX4ML,
		EX8ML,
		EP22D,
		EP40D,
		WP22BD,
		WP22BUD,
		[FirmwareFilePrefix("MSA12X"), FirmwareFileExtension(".bin")] MSA12X,
		SenTCC2,
	}
}
