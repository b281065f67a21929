namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// State of one channel of a Shure receiver or microphone, as the channel lists show it.
    /// </summary>
    public enum ShureChannelState
    {
        Unknown,
        Unavailable,
        Off,
        Active,
        Mute,
        Charging,
    }
}
