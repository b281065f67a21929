/*
 * Defines the handler signature for connection changes, plus two enums with fixed numeric values.
 */
namespace Norvivex.Creator.View {
    public delegate void ConnectChangedEventHandler(object sender, ConnectChangedEventArgs args);

    /// <summary>
    /// Values start at one, so a default zero matches neither ONLINE nor OFFLINE.
    /// </summary>
    public enum ConnectEventType {
        ONLINE = 1,
        OFFLINE = 2
    }

    public enum LinkKind {
        SoundCable = 0,
        NetworkCable = 1,
        Other = 2
    }
}
