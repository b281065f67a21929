/*
 * VoIP call states numbered 0 to 8, converted to and from text by the standard EnumConverter.
 */
using System.ComponentModel;

namespace Norvivex.Creator.Nodes {
  /// <summary>
  /// Enumeration of valid call states
  /// </summary>
  [TypeConverter(typeof(EnumConverter))]
  public enum VoipCallState {
    Unregistered = 0,
    Disconnected = 1,
    Dialing = 2,
    Connected = 3,
    IncomingRinging = 4,
    OutgoingRinging = 5,
    Busy = 6,
    OffHook = 7,
    OnHold = 8
  }
}
