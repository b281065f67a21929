// Stands in for what a DSP processor answers to the designer's Tools commands, read from the
// designer's client code: the PSXProxiesStatus request of Nodes/ESP.5.cs (SendPSXProxyListReq,
// command 0x38 0x00 in Net/NetworkUtility.cs, framed as "5600"), whose JSON reply Views/PSXProxiesDialog.cs
// (ParsePSXProxyList, PSXProxyStatus.Parse) reads as a ProxyList of DeviceName, IPaddress, Type
// and Status entries.
namespace DeviceSimulator
{
	partial class Device
	{
		/// <summary>
		/// The PowerShare-X proxies this processor runs: the designer starts none on it (its
		/// amplifiers are not simulated), so the list is empty.
		/// </summary>
		string PSXProxiesStatus()
		{
			return "{\"ProxyList\":[]}";
		}
	}
}
