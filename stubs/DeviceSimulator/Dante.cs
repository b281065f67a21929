// Stands in for the Dante side of a networked device (DSP processors and amplifiers) that this
// machine lacks; written from the designer's client code: IDEForm.OnSystemToggleEnableEndpointControl
// and SendEndPointControlFlag, which send every network node NetworkNode.SendEndPointSettingsInfo's
// EndPointSetReq (main 0x32, on the wire "50", sub "01"; the parameters "O" when the designer may control the
// device's Dante endpoints, "F" when it may not).
namespace DeviceSimulator
{
	partial class Device
	{
		// The endpoint control flag last sent: "O", "F", or "" before any was sent.
		string endpointControl = "";

		string SetEndpointControl(string parameters)
		{
			endpointControl = parameters;
			SaveState();
			return "NORMAL";
		}
	}
}
