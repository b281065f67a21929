using static Norvivex.Creator.Nodes.ShureMicBase;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// One directive queued for a Shure microphone: its kind, up to two values and the channel
    /// index it applies to (0 when the directive is for the whole device).
    /// </summary>
    public class ShureCommand
    {
        public ShureCommand()
        { }

        public ShureCommand(ShureCommandType type, string value = null, int index = 0)
            : this(type, value, null, index)
        { }

        public ShureCommand(ShureCommandType type, string value, string value2, int index = 0)
        {
            this.Type = type;
            this.Value = value;
            this.Value2 = value2;
            this.Index = index;
        }

        public ShureCommandType Type { get; set; }

        public string Value { get; set; }

        public string Value2 { get; set; }

        public int Index { get; set; }
    }
}
