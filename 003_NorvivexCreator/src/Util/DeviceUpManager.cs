namespace Norvivex.Creator.Util
{
    /// <summary>
    /// The states of a device that was asked to restart (a mode change or recovery), as the
    /// hardware manager keeps them while it waits for the device to answer again.
    /// </summary>
    public static class DeviceUpManager
    {
        public enum UpResult
        {
            /// <summary>Not heard from since the restart.</summary>
            Unknown = 0,
            /// <summary>Answers again.</summary>
            Up,
            /// <summary>Did not answer in time.</summary>
            TimedOut
        }
    }
}
