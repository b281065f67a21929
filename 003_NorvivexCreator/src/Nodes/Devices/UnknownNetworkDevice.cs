/*
 * Represents a network device of no recognised kind, optionally given an address and port. It
 * always reports UNKNOWN as its type and talks to the device through a TCP communicator bound to
 * itself.
 */
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.TCP;

namespace Norvivex.Creator.Nodes.Devices {
  public class UnknownNetworkDevice: NetworkDevice {
    #region Constructors

    public UnknownNetworkDevice() {
    }
    public UnknownNetworkDevice( string ip, int port ) {
      IPAddress = ip;
      IPPort = port;
    }
    #endregion Constructors

    #region Properties

    public override DeviceTypes DeviceType {
      get { return DeviceTypes.UNKNOWN; }
      // The setter discards its value, so the type stays UNKNOWN whatever a caller assigns.
      protected set {}
    }
    #endregion Properties

    public override DeviceCommunicator CreateCommunicator() {
      return new TcpCommunicator( this );
    }
  }
}
