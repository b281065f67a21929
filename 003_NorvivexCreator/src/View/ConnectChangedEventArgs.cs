using System;

namespace Norvivex.Creator.View {
    /// <summary>
    /// The designer went online or offline; the panels enable their buttons after it.
    /// </summary>
    public class ConnectChangedEventArgs : EventArgs {
        public ConnectChangedEventArgs( ConnectEventType type ) {
            Type = type;
        }

        public ConnectEventType Type { get; private set; }
    }
}
