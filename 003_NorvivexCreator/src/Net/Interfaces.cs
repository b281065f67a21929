/*
 * Declares the contract for a network audio controller: connecting, discovering devices, reading
 * device and stream names and counts, routing talker streams to listener streams, and metering.
 * Most operations return an int status and hand their results back through out parameters.
 */
using Newtonsoft.Json;

namespace Norvivex.Creator.Net {
  /// <summary>
  /// Callback that sets a target's on-network flag; generic, so any target type can be passed.
  /// </summary>
  public delegate void IsOnNetworkSetterDelegate<T>(T target, bool isOnNetwork);

  public interface INetworkController {
    bool IsConnected { get; }
    NetworkModel Model { get; }
    CreatorNetClient CreatorNetClient { get; }
    bool IsConMonMonitoring { get; }

    int Connect();
    /// <summary>
    /// Routing calls identify devices by untyped object handles, and each gives back a ushort
    /// sequence number through seqid.
    /// </summary>
    int ConnectTalkerToListener(object talkerGuid, int talkerStreamIndex, object listenerGuid, int listenerStreamIndex, out ushort seqid);
    /// <summary>
    /// Bulk variants take the streams as one subscription list string instead of a single stream
    /// index.
    /// </summary>
    int ConnectTalkerToListenerBulk(object talkerGuid, object listenerGuid, string subscriptionList, out ushort seqid);
    int ConnectTalkerToListenerDiagonal(object talkerGuid, object listenerGuid, out ushort seqid);
    int ConnectTalkerToListenerRow(object talkerGuid, object listenerGuid, int talkerStreamIndex, out ushort seqid);
    int Disconnect();
    int DisconnectListener(object listenerGuid, int listenerStreamIndex, out ushort seqid);
    int DisconnectListenerAll(object listenerGuid, out ushort seqid);
    int DisconnectListenerBulk(object listenerGuid, string subscriptionList, out ushort seqid);
    int Discover();
    int GetDeviceCount(out int deviceCount);
    int GetDeviceName(object guid, out string name);
    int GetListenerStreamCount(object guid, out int streamCount);
    int GetListenerStreamName(object guid, int streamIndex, out string name);
    int GetTalkerStreamCount(object guid, out int streamCount);
    int GetTalkerStreamName(object guid, int streamIndex, out string name);
    void Initialize(bool showErrors);
    void ReceiveMessage(string message);
    int SelectNetworkDevice(object guid);
    void SendNetworkPropertyParameter(string deviceName, string deviceProperty, string propertyValue);
    void SendNetworkTransaction(string deviceName, string deviceTransaction);
    /// <summary>
    /// Metering subscription reports success as a bool, unlike the int-returning calls above.
    /// </summary>
    bool SubscribeToMetering(object guid);
    bool UnsubscribeFromMetering(object guid);
  }

  public delegate void NetworkConnectionEventHandler(object sender, NetworkConnectionEventArgs args);
}
